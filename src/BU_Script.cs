using UnityEngine;

/// <summary>
/// Holds a Transform reference; moveRight has no body.
/// </summary>
public class BU_Script : MonoBehaviour {

	public Transform script;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void moveRight(){
	}
}
