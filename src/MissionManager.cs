using UnityEngine;
using MissionControler;
using AnimationEnums;

/// <summary>
/// Holds the game's missions and the one being played, with its statistics, and ends it: the
/// object named "MissionManager" of the gameplay scene.
/// </summary>
public class MissionManager : MonoBehaviour {

	/// <summary>
	/// The 15 missions, indexed by mission number minus one. Missions 1 to 3 are the tutorial.
	/// recommendedItems[0] is a weapon id (1-4), a med-kit item (5-7) or a shield item (8-11).
	/// </summary>
	public static MissionInfo[] mission = new MissionInfo[] {
		new MissionInfo("Shooting Range", 600, MissionType.ELIMINATE, EnemySpeed.SLOW, EnemyHealth.LOW, EnemyFireRateLevel.LOW, false, MissionTime.DAY, false, 0, 500, 5, new int[]{1}, 50, "mission1", false, "Aim at the targets, then take out the enemy.", MISSION_DIFFICULTY.EASY) { enemyStartingStance = EnemyStartingStance.IDLE },
		new MissionInfo("Backup", 600, MissionType.ELIMINATE, EnemySpeed.SLOW, EnemyHealth.LOW, EnemyFireRateLevel.LOW, false, MissionTime.DAY, false, 0, 750, 5, new int[]{1}, 60, "mission2", false, "Enemy backup is on its way. Hold the platform.", MISSION_DIFFICULTY.EASY) { enemyStartingStance = EnemyStartingStance.IDLE },
		new MissionInfo("Clear The Way", 600, MissionType.ELIMINATE, EnemySpeed.SLOW, EnemyHealth.MEDIUM, EnemyFireRateLevel.LOW, true, MissionTime.DAY, false, 0, 1000, 5, new int[]{2}, 70, "mission3", true, "Clear the area and reach the objective.", MISSION_DIFFICULTY.EASY) { enemyStartingStance = EnemyStartingStance.WALK },
		new MissionInfo("Night Patrol", 300, MissionType.ELIMINATE, EnemySpeed.MEDIUM, EnemyHealth.MEDIUM, EnemyFireRateLevel.LOW, true, MissionTime.NIGHT, false, 2, 1250, 6, new int[]{5}, 80, "mission4", false, "Eliminate the night patrol.", MISSION_DIFFICULTY.EASY) { enemyStartingStance = EnemyStartingStance.IDLE },
		new MissionInfo("Supply Line", 300, MissionType.ELIMINATE, EnemySpeed.MEDIUM, EnemyHealth.MEDIUM, EnemyFireRateLevel.MEDIUM, true, MissionTime.DAY, false, 4, 1500, 6, new int[]{2}, 90, "mission5", false, "Cut the enemy supply line.", MISSION_DIFFICULTY.MEDIUM) { enemyStartingStance = EnemyStartingStance.WALK },
		new MissionInfo("Radio Tower", 300, MissionType.DEFUSE, EnemySpeed.MEDIUM, EnemyHealth.MEDIUM, EnemyFireRateLevel.MEDIUM, true, MissionTime.DAY, false, 6, 1750, 7, new int[]{8}, 100, "mission6", true, "Take the radio tower and destroy the equipment.", MISSION_DIFFICULTY.MEDIUM) { enemyStartingStance = EnemyStartingStance.RUN },
		new MissionInfo("Ambush", 240, MissionType.ELIMINATE, EnemySpeed.FAST, EnemyHealth.MEDIUM, EnemyFireRateLevel.MEDIUM, true, MissionTime.NIGHT, false, 8, 2000, 7, new int[]{3}, 110, "mission7", false, "You walked into an ambush. Fight your way out.", MISSION_DIFFICULTY.MEDIUM) { enemyStartingStance = EnemyStartingStance.ATTACK },
		new MissionInfo("The Officer", 240, MissionType.ASSASSINATE, EnemySpeed.MEDIUM, EnemyHealth.HIGH, EnemyFireRateLevel.MEDIUM, true, MissionTime.DAY, false, 10, 2250, 8, new int[]{6}, 120, "mission8", false, "Find the enemy officer and take him down.", MISSION_DIFFICULTY.MEDIUM) { enemyStartingStance = EnemyStartingStance.WALK },
		new MissionInfo("Bomb Squad", 180, MissionType.DEFUSE, EnemySpeed.MEDIUM, EnemyHealth.HIGH, EnemyFireRateLevel.MEDIUM, true, MissionTime.DAY, false, 12, 2500, 8, new int[]{9}, 130, "mission9", true, "Reach the bomb before it goes off.", MISSION_DIFFICULTY.HARD) { enemyStartingStance = EnemyStartingStance.IDLE },
		new MissionInfo("Hold The Line", 120, MissionType.SURVIVE, EnemySpeed.FAST, EnemyHealth.HIGH, EnemyFireRateLevel.HIGH, true, MissionTime.NIGHT, true, 14, 2750, 9, new int[]{3}, 140, "mission10", false, "Hold the line until the time runs out.", MISSION_DIFFICULTY.HARD) { enemyStartingStance = EnemyStartingStance.RUN },
		new MissionInfo("Hostage", 240, MissionType.RESCUE, EnemySpeed.FAST, EnemyHealth.HIGH, EnemyFireRateLevel.HIGH, true, MissionTime.DAY, false, 16, 3000, 9, new int[]{4}, 150, "mission11", true, "Free the hostage without harming him.", MISSION_DIFFICULTY.HARD) { enemyStartingStance = EnemyStartingStance.ATTACK },
		new MissionInfo("Convoy", 240, MissionType.ELIMINATE, EnemySpeed.FAST, EnemyHealth.HIGH, EnemyFireRateLevel.HIGH, true, MissionTime.NIGHT, false, 18, 3250, 10, new int[]{10}, 160, "mission12", false, "Stop the enemy convoy.", MISSION_DIFFICULTY.HARD) { enemyStartingStance = EnemyStartingStance.WALK },
		new MissionInfo("Headquarters", 240, MissionType.ELIMINATE, EnemySpeed.FAST, EnemyHealth.VERYHIGH, EnemyFireRateLevel.HIGH, true, MissionTime.DAY, false, 20, 3500, 10, new int[]{7}, 170, "mission13", true, "Storm the enemy headquarters.", MISSION_DIFFICULTY.HARD) { enemyStartingStance = EnemyStartingStance.RUN },
		new MissionInfo("The General", 240, MissionType.ASSASSINATE, EnemySpeed.FAST, EnemyHealth.VERYHIGH, EnemyFireRateLevel.HIGH, true, MissionTime.NIGHT, false, 22, 3750, 10, new int[]{4}, 180, "mission14", false, "Their general is here. End this war.", MISSION_DIFFICULTY.HARD) { enemyStartingStance = EnemyStartingStance.ATTACK },
		new MissionInfo("Last Stand", 300, MissionType.DEFUSE, EnemySpeed.FAST, EnemyHealth.VERYHIGH, EnemyFireRateLevel.HIGH, true, MissionTime.NIGHT, false, 25, 4000, 10, new int[]{11}, 200, "mission15", true, "Destroy the last enemy base.", MISSION_DIFFICULTY.HARD) { enemyStartingStance = EnemyStartingStance.ATTACK },
	};

	public static Mission currentMission;
	public static bool LastBullet = false;
	public static float headShots, totalHits, totalShots;
	public static string missionFailedReason;
	private bool isMissionEnding = false;

	/// <summary>
	/// Each attempt, a retry too, starts from scratch.
	/// </summary>
	void Awake() {
		ResetCurrentMissionStats();
		currentMission = new Mission(mission[UserPrefs.currentMissionNo - 1]);
	}

	/// <summary>
	/// The briefing opens first; the mission clock stays frozen until its tap.
	/// </summary>
	void Start() {
		TimerControl.isTimeFroozen = true;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.MISSIONSTART);
	}

	public static void ResetCurrentMissionStats() {
		headShots = 0;
		totalHits = 0;
		totalShots = 0;
	}

	public static void IncrimentTotalHits() {
		totalHits++;
	}

	/// <summary>
	/// Shows the enemies left to kill.
	/// </summary>
	public static void displayEnemyKill() {
		SingeltonBase<MenuManager>.Instance.displayEnemykillCount();
		ModeController modeController = FindObjectOfType(typeof(ModeController)) as ModeController;
		if(modeController)
			modeController.setMissionTotalKills(currentMission.TotalEnemiesToKill - currentMission.enemyKilled);
	}

	public static void activateAll() {
		foreach(MiniMission miniMission in FindObjectsOfType(typeof(MiniMission)) as MiniMission[]) {
			foreach(GameObject enemy in miniMission.enemyVisibleList)
				enemy.SetActive(true);
		}
	}

	/// <summary>
	/// The kill that ends the fight. A mission with an objective not yet reached completes only
	/// when the objective is reached.
	/// </summary>
	public static void LastBulletAnimation() {
		LastBullet = true;
		if(!currentMission.missionInfo.isObjective || currentMission.IsObjectiveAciveDone)
			GameObject.Find("MissionManager").GetComponent<MissionManager>().waitBeforeCompleteMission();
	}

	/// <summary>
	/// The final objective completes the mission once the fight is over or no enemy is left.
	/// </summary>
	public void ObjectiveAcived() {
		currentMission.IsObjectiveAciveDone = true;
		if(LastBullet || currentMission.TotalEnemiesToKill - currentMission.enemyKilled <= 0)
			waitBeforeCompleteMission();
	}

	/// <summary>
	/// Several endings may ask in the same fight (the last high-value target and the last kill);
	/// the mission completes once, and its clock stops.
	/// </summary>
	public void waitBeforeCompleteMission() {
		if(isMissionEnding)
			return;
		isMissionEnding = true;
		TimerControl.isTimeFroozen = true;
		Invoke("completeMission", 2f);
	}

	void completeMission() {
		SingeltonBase<MenuManager>.Instance.disableControlsOnLevelEnd();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELCOMPLETE);
	}
}
