using UnityEngine;
using MissionControler;
using AnimationController;
/// <summary>
/// Holds a pose set in the inspector; nothing here changes it.
/// </summary>
public class Flags : MonoBehaviour {


	public ActionPose pose;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public ActionPose getPose()
	{
		return pose;
	}
}
