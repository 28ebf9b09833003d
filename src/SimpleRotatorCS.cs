//
// A simple script that automatically rotates the gameObject it is attached to on each frame
// You can alter the rotation speed by changing the exposed Rot Speed vector
//

using UnityEngine;

[AddComponentMenu("ControlFreak-Demos-CS/SimpleRotatorCS")]
public class SimpleRotatorCS: MonoBehaviour
{
	public Vector3 rotSpeed = new Vector3(0,90,0);
	
	private Quaternion initialRot;
	private Vector3 curRot;
	
	void Start()
	{
		initialRot = transform.localRotation;
	}
	
	void Update()
	{
		curRot += rotSpeed*Time.deltaTime;
		// Angles keep adding up, and the result is applied on top of the starting rotation; the
		// default 90 on Y gives a quarter turn each second.
		transform.localRotation = Quaternion.Euler(curRot) * initialRot;
	}
	
}
