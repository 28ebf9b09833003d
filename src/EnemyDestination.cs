/*
 * Hides this marker's renderer on wake. Unless it is a diversion marker, it registers itself with
 * the nearest parent MiniMission as either a hidden entry point or a visible destination.
 */
using UnityEngine;

public  class EnemyDestination : MonoBehaviour {


	public bool isItForDivertion = false;
	public GameObject  divertDestination;
	public Transform hitDestination;
	public enum DestinationType{INVISIBLE, VISIBLE_DESTINATION}
	public DestinationType destinationType;
	void Awake()
	{
		if(GetComponent<Renderer>())
		{
			GetComponent<Renderer>().enabled =false;
		}

		// Diversion markers stay hidden but are never registered with a mission.
		if(isItForDivertion)return;

		if(destinationType == DestinationType.INVISIBLE)
		{
			gameObject.GetComponentInParent<MiniMission>().addInVisiblePos(gameObject);
		}
		else
		{
			gameObject.GetComponentInParent<MiniMission>().addDestinationPOs(gameObject);
		}
	}
	
}
