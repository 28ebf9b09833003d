/*
 * Holds the entry points, destinations and spawned enemies that child markers and spawners
 * register, and adds to the current mission's kill total. It can keep its enemies inactive until
 * the active player has stayed inside its trigger for timeToEnable seconds. On each kill it either
 * recycles the enemy from a random hidden entry point toward a random destination, while reserves
 * remain, or removes and destroys it. It then updates navigation, the tutorial steps for missions
 * 2 and 3, and analytics. The lists are created in Awake and filled through the add methods.
 */
using UnityEngine;
using System.Collections;
using MissionControler;
using AnimationController;
using System.Collections.Generic;

public class MiniMission : MonoBehaviour 
{

	
	public GameObject invisibleObstacle;
	public GameObject objectiveOnMissionComplete;
	private List<GameObject> destinationPosList;
	public List<GameObject> enemyVisibleList;
	private List<GameObject> enemyInVisiblePosList;
	/// <summary>
	/// Reserve count: each recycle in respawnRemainingEnemies uses up one, and Start adds the count
	/// to the mission's kill total.
	/// </summary>
	public int totalInvisibleEnemy=0;
	public bool isToActiveOnTrigger=false;
	public float timeToEnable=0.01f;
	/// <summary>
	/// Index of the last chosen destination. The respawn, backup and cover routines all try to
	/// avoid picking it again.
	/// </summary>
	private int lastDestPosition;
	public GameObject nextMissionIndicator;
	public GameObject missionGroupIndicator;

	public GameObject boss;
	private ModeController modeController;
	private NavigationController navigationController;
	public int bossCount=0;

	private float time;
	/// <summary>
	/// Spawned enemies flagged as backup, waiting for SendBackup to send them running.
	/// </summary>
	List<SoldierController> BackupEnemies;
	public StoryTellingCameraController storyTellingCameraController;



	void Awake()
	{
		destinationPosList = new List<GameObject>();
		enemyVisibleList = new List<GameObject>();
		enemyInVisiblePosList = new  List<GameObject>();
		BackupEnemies = new List<SoldierController>();

		if(!modeController)
		{
			modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		}

		if(!navigationController)
		{
			navigationController = FindObjectOfType(typeof(NavigationController)) as NavigationController;
		}


		if(UserPrefs.currentMissionNo == 2)
		{
			Invoke("SendBackup",2f);
		}
	}

	/// <summary>
	/// Recycled enemies stay in enemyVisibleList, so the mission cannot count as cleared while
	/// reserves remain.
	/// </summary>
	public bool isMissionCleard()
	{
		if(enemyVisibleList.Count>0)
		{
			return false;
		}
		return true;
	}


	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("ActivePlayer"))
		{
			// Entering or leaving resets the timer, so the delay counts from the most recent
			// entry.
			time = Time.time;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.CompareTag("ActivePlayer"))
		{
			time = Time.time;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.CompareTag("ActivePlayer"))
		{
			// For example, with entry at 10.0 s and timeToEnable 0.01, the first stay callback at
			// 10.01 s or later activates the enemies.
			if(Time.time>= time + timeToEnable)
			{
				if(isToActiveOnTrigger)
				{
					// The flag is cleared first, so activation happens once.
					isToActiveOnTrigger = false;
					for(int i=0;i<enemyVisibleList.Count;i++)
					{
						enemyVisibleList[i].SetActive(true);
					}
				
					if(boss)
					{
						boss.SetActive(true);
					}
					
				}
			}
		}
	}




	// Use this for initialization
	void Start () 
	{
		// Start adds the reserve and boss counts, and addEnemy adds one for each spawned enemy.
		MissionManager.currentMission.TotalEnemiesToKill = MissionManager.currentMission.TotalEnemiesToKill + totalInvisibleEnemy+bossCount;
	}

	public void addDestinationPOs(GameObject pos)
	{
		destinationPosList.Add(pos);
	}

	public void addInVisiblePos(GameObject pos)
	{
		enemyInVisiblePosList.Add(pos);
	}

	public void addEnemy(GameObject goEnemy)
	{
		SoldierController soldierController = goEnemy.GetComponent<SoldierController>(); 
		
		if(soldierController.isHighValueTarget)
		{
			ModeController.HIGH_VALUE_TARGET_COUNT ++;
			Debug.Log("High Value Target ----------"+ModeController.HIGH_VALUE_TARGET_COUNT);
		}
		enemyVisibleList.Add(goEnemy);


		MissionManager.currentMission.TotalEnemiesToKill = MissionManager.currentMission.TotalEnemiesToKill+1;
		
		if(isToActiveOnTrigger)
		{
			// Held inactive until OnTriggerStay activates the whole list.
			goEnemy.SetActive(false);
		}

		MissionManager.displayEnemyKill();

		if(soldierController.isBackUpEnemy)
		{
			BackupEnemies.Add(soldierController);

		}

	}

	public void removeEnemy(GameObject goEnemy)
	{
		Debug.Log("Total Enemies +"+totalInvisibleEnemy);
		SoldierController soldierController = goEnemy.GetComponent<SoldierController>(); 
		// The high-value count is a static on ModeController, shared by every MiniMission. When it
		// reaches zero, the last-bullet animation plays.
		if(soldierController.isHighValueTarget)
		{
			ModeController.HIGH_VALUE_TARGET_COUNT --;
			if(ModeController.HIGH_VALUE_TARGET_COUNT <=0)
			{
				MissionManager.LastBulletAnimation();
			}
		}

		// Kills that are not high-value targets are recycled while reserves remain. Otherwise the
		// enemy leaves the list and is destroyed after three seconds, except in mission 1.
		if(totalInvisibleEnemy> 0 && !soldierController.isHighValueTarget)
		{
			respawnRemainingEnemies(goEnemy);

		}
		else
		{
			enemyVisibleList.Remove(goEnemy);
			if(UserPrefs.currentMissionNo != 1)
				Destroy(goEnemy,3f);
		}

		if(isMissionCleard() && storyTellingCameraController)
		{
			storyTellingCameraController.ShowFlashBack();
		}
		
	
		if(!navigationController)
		{
			navigationController = FindObjectOfType(typeof(NavigationController)) as NavigationController;
		}
		if(navigationController)
		{
			navigationController.setNewEnemyCheckPoint();
		}

		if(UserPrefs.currentMissionNo == 2)
		{
			modeController.MovePlayer();
		}

		if(UserPrefs.currentMissionNo == 3 && isMissionCleard())
		{
			TutorialControl.Instance.SetState(TutorialControl.TutorialState.DISABLE_ENEMY);
			if(invisibleObstacle)
			{
				invisibleObstacle.SetActive(false);
				objectiveOnMissionComplete.SetActive(true);
			}
		}
		MissionManager.currentMission.respawnRemainingEnemies(goEnemy);
		MissionManager.displayEnemyKill();

		// The analytics event fires only when this zone is cleared on the last bullet in missions
		// 2 or 3.
		if(isMissionCleard() && MissionManager.LastBullet)
		{
			if(UserPrefs.currentMissionNo ==2 || UserPrefs.currentMissionNo==3)
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Mission"+UserPrefs.currentMissionNo+":Fired2");
			}
		}

	}


	/// <summary>
	/// Reuses the dead enemy's object instead of spawning a new one: it is teleported to a random
	/// hidden entry point and sent running, with attack off, toward a random destination.
	/// Stand-alone enemies are removed and destroyed instead, and the reserve is not reduced.
	/// </summary>
	public void respawnRemainingEnemies(GameObject diedEnemy)
	{
		try
		{
		SoldierController diedEnemyController = diedEnemy.GetComponent<SoldierController>(); 
		if(!diedEnemyController.isStandAlone )
		{
			totalInvisibleEnemy-- ;
			// Random.Range with ints excludes the maximum: for 4 points the index is 0–3.
			int entryPos = Random.Range(0,enemyInVisiblePosList.Count);
			int destinationPos = Random.Range(0,destinationPosList.Count);
			
			int count=0;
			// The retries are capped at twice the list size. With a single destination the loop
			// runs twice and then accepts the repeat.
			while(destinationPos == lastDestPosition && count< destinationPosList.Count*2)
			{
				destinationPos = Random.Range(0,destinationPosList.Count);
				count++;
			}
			
			lastDestPosition = destinationPos; 
			
			diedEnemyController.isRunning = true;
			diedEnemyController.inRange = false;
			diedEnemyController.isAttackEnabled = false;
			diedEnemyController.setDestination(destinationPosList[destinationPos].transform);
			diedEnemyController.reposition(enemyInVisiblePosList[entryPos]);
			diedEnemyController.rotate(destinationPosList[destinationPos].transform);
			diedEnemyController.IsVisible = true;
		}
		else
		{
			enemyVisibleList.Remove(diedEnemy);
			Destroy(diedEnemy,3f);
		}
		}
		catch(System.Exception ex)
		{
			Debug.Log("Exception caught"+ex.ToString());
		}
	}

	public IEnumerator SendBackup(float time)
	{
		yield return new WaitForSeconds(time);
		SendBackup();
	}

	/// <summary>
	/// Sends one random backup enemy running to a random destination. An enemy is removed from
	/// BackupEnemies only when it is sent, so a stand-alone pick stays in the list and does
	/// nothing.
	/// </summary>
	public void SendBackup()
	{

		if(BackupEnemies.Count<=0)
			return;
		try
		{
		SoldierController Enemy = BackupEnemies[Random.Range(0,BackupEnemies.Count)] ;
		if(!Enemy.isStandAlone )
		{
			int destinationPos = Random.Range(0,destinationPosList.Count);
			
			int count=0;
			while(destinationPos == lastDestPosition && count< destinationPosList.Count*2)
			{
				destinationPos = Random.Range(0,destinationPosList.Count);
				count++;
			}
			
			lastDestPosition = destinationPos; 
			
			Enemy.isRunning = true;
			Enemy.inRange = false;
			Enemy.isAttackEnabled = false;
			Enemy.setDestination(destinationPosList[destinationPos].transform);
			Enemy.animate(CharacterAnimationEnum.RUNANDATTACK);
			Enemy.IsVisible = true;
			BackupEnemies.Remove(Enemy);
		}

		}
		catch(System.Exception ex)
		{
			Debug.Log("Exception caught"+ex.ToString());
		}
	}

	public void shouldITakeCover(GameObject enemy,Transform destination, bool isForceMovement)
	{
		
		// The range gives 0 to 74. Because && binds tighter than ||, the call returns when the
		// roll is 61 to 74 with no destination and no forcing, or in missions up to 3, or on the
		// last bullet.
		int takeCoverChance = Random.Range(0,75);
		if(takeCoverChance>60 && destination == null && !isForceMovement || UserPrefs.currentMissionNo <=3 || MissionManager.LastBullet)
			return;
		
		try
		{
			SoldierController enemyController = enemy.GetComponent<SoldierController>(); 
			if(!enemyController.isStandAlone )
			{
				int destinationPos = Random.Range(0,destinationPosList.Count);
			
				int count=0;
				if(destination == null)
				{
					while(destinationPos == lastDestPosition && count< destinationPosList.Count*2)
					{
						destinationPos = Random.Range(0,destinationPosList.Count);
						count++;
					}
					// If the pick equals the current destination, forced movement takes another
					// one and an unforced call abandons the move.
					if(destinationPosList[destinationPos].transform.Equals(enemyController.getDestination()))
					{
						Debug.Log(" Destination... Same");
						if(isForceMovement)
						{
							destinationPos = getOtherDestination(enemyController);
						}
						else
						{
							return;
						}
					}
				
					lastDestPosition = destinationPos; 
				}
			
				
				enemyController.isRunning = true;
				enemyController.inRange = false;
				enemyController.isAttackEnabled = false;
				// An explicit destination overrides the random pick and leaves lastDestPosition
				// unchanged.
				if(destination)
				{
					enemyController.setDestination(destination);
				}
				else
				{
					enemyController.setDestination(destinationPosList[destinationPos].transform);
				}
				enemyController.animate(CharacterAnimationEnum.RUNANDATTACK);
				enemyController.IsVisible = true;
			}
			else
			{
				// Stand-alone enemies are destroyed after three seconds instead of moving, but
				// they stay in enemyVisibleList here.
				Destroy(enemy,3f);
			}
		}
		catch(System.Exception ex)
		{
			Debug.Log("Exception caught"+ex.ToString());
		}
	}

	private int getDestinationId()
	{
		return 0;
	}

	/// <summary>
	/// Returns the first index whose transform differs from the enemy's current destination. It
	/// returns 0 if none differs or the list is empty.
	/// </summary>
	public int getOtherDestination(SoldierController enemyController)
	{
		int destination=0 ;
		for(int i=0;i<destinationPosList.Count;i++)
		{
			if(!destinationPosList[i].transform.Equals(enemyController.getDestination()))
				{
					destination = i;
					break;
				}
		}
		return destination;
	}

}
