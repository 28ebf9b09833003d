using UnityEngine;

public class GernadeThrow : MonoBehaviour {
	public float speed;
	
	public GameObject smallGernadePrefab;
	public GameObject LargeGernadePrefab;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	}
	
	public void ThrowGernade(){
		// AddForce uses ForceMode.Force, so speed acts as a force and the launch velocity depends
		// on the prefab's Rigidbody mass.
		Transform gernadeClone = Instantiate(smallGernadePrefab.transform,transform.position,Quaternion.identity)as Transform;
		gernadeClone.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward*speed);
		
		
	}
}
