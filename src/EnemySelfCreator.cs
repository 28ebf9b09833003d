/*
 * Spawns one enemy at this placeholder through the current mission and sets up its movement,
 * stance and role flags on its SoldierController. It then registers the enemy with the parent
 * MiniMission and hides the placeholder. WALK and RUN starts get their destination and facing at
 * once, but their animation is applied one second later by setWalk or setRun. Those methods clear
 * the controller reference, so each runs once.
 */
using UnityEngine;
using MissionControler;
using AnimationController;
using AnimationEnums;
public class EnemySelfCreator : MonoBehaviour {

	public Transform preferedDestination;
	public EnemyStartingStance enemyStartingStance; 
	
	private SoldierController soldierController;
	public bool isBoss =false;
	public bool isHighValueTarget=false;
	public string TextToDisplayUponDeath;
	public ActionPose actionPose;
	public EscapeDestination escapeDestination;
	public bool isBackUpEnemy=false;
	public float waitToReloacteTime=5f;
	
	// Use this for initialization
	void Start () 
	{
		MissionInfo missionInfo = MissionManager.currentMission.missionInfo;


		GameObject goEnemy = null;
		// Boss and high-value flags both use the boss spawner with very high health, ignoring the
		// mission's health setting.
		if(isBoss || isHighValueTarget)
			{
				goEnemy = MissionManager.currentMission.instantiateBoss(gameObject, missionInfo.speed,  EnemyHealth.VERYHIGH);
			}
		else
			{
				goEnemy = MissionManager.currentMission.instantiateRandomEnemy(gameObject, missionInfo.speed, missionInfo.health);
			}

		soldierController = goEnemy.GetComponent<SoldierController>();
		
		if(enemyStartingStance == EnemyStartingStance.WALK)
		{
			soldierController.setDestination(preferedDestination);
			soldierController.rotate(preferedDestination);
			soldierController.animate(CharacterAnimationEnum.WALK);
			Invoke("setWalk",1f);
		}
		else if(enemyStartingStance == EnemyStartingStance.RUN)
		{
			soldierController.setDestination(preferedDestination);
			soldierController.rotate(preferedDestination);
			Invoke("setRun",1f);
		}
		else
		{
			// Any stance other than WALK or RUN holds position at the placeholder. The preferred
			// destination is only stored on the controller, not made the current target.
			soldierController.setDestination(transform);
			soldierController.preferedDestination = preferedDestination;
			soldierController.rotate(transform);
		}
		
		// Only ATTACK enables the attack stance. WALK, RUN and IDLE all enable as idle, with the
		// safe pose added when actionPose is SAFE.
		if(enemyStartingStance == EnemyStartingStance.ATTACK)
		{
			soldierController.enable(EnemyStartingStance.ATTACK);
		}
		else
		{
			soldierController.enable(EnemyStartingStance.IDLE);
			if(actionPose==ActionPose.SAFE)
			{
				soldierController.safePose();
			}
		}


		soldierController.isHighValueTarget = isHighValueTarget;
		soldierController.escapeDestination = escapeDestination;
		soldierController.isBackUpEnemy = isBackUpEnemy;
		soldierController.isBoss = isBoss;
		soldierController.waitToReloacteTime = waitToReloacteTime;

		// addEnemy reads isHighValueTarget and isBackUpEnemy, so these flags must be copied onto
		// the controller before this call.
		transform.GetComponentInParent<MiniMission>().addEnemy(goEnemy);
		soldierController.miniMission = transform.GetComponentInParent<MiniMission>();
		if(GetComponent<Renderer>())
		{
			GetComponent<Renderer>().enabled =false;
		}
		// This runs inside Start, before the one-second Invoke clears soldierController, so the
		// reference is still set here.
		setDeathText();


	}

	/// <summary>
	/// Runs one second after Start. Clearing the reference makes any later call do nothing.
	/// </summary>
	public void setWalk()
	{
		if(soldierController)
		{
			soldierController.animate(CharacterAnimationEnum.WALK);
			soldierController = null;
		}
	}

	public void setRun()
	{
		if(soldierController)
		{
			soldierController.animate(CharacterAnimationEnum.RUNANDATTACK);
			soldierController = null;
		}
	}

	public void setDeathText()
	{
		soldierController.setDisplayText(TextToDisplayUponDeath);

	}
}
