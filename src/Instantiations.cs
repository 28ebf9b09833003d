using UnityEngine;

public class Instantiations : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Enemies are activated only when they don't start standing.
		if (MissionManager.currentMission.enemyStartingStance != PersonEnum.StanceEnum.STANDING) 
		{
			MissionManager.activateAll();
		}

		// Every tagged character is grounded, enemies and allies alike.
		foreach (GameObject soldier in GameObject.FindGameObjectsWithTag("Character"))
		{
			soldier.GetComponent<AnimationController.SoldierController>().allignWithGround();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
