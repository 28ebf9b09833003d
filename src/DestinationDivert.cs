/*
 * When any collider enters this trigger, its root object's soldier is sent to the assigned
 * destination.
 */
using UnityEngine;

public class DestinationDivert : MonoBehaviour 
{

	public static bool isRelocate=true;
	public GameObject destination;

	void OnTriggerEnter(Collider other) 
	{
		// Going through the root lets a soldier's child colliders also redirect it.
		other.GetComponent<Collider> ().gameObject.transform.root.GetComponent<AnimationController.SoldierController> ().setDestination (destination.transform);
	}
}
