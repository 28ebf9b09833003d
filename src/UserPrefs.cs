using System;
using UnityEngine;

/// <summary>
/// The player's progress and settings. Save writes them to PlayerPrefs; they are read back when
/// the class is first used, and a new player starts with the values below.
/// </summary>
public static class UserPrefs {

	public static int totalMissions = Constants.totalLevels;
	public static int currentMissionNo = 1;
	public static int lastPlayedLevel = 0;
	public static int[] unlockedLevels = new int[Constants.totalLevels];
	public static int unlockedLevelsCount = 1;
	public static int[] playedLevels = new int[Constants.totalLevels];
	public static int playedLevelsCount = 0;
	public static int[] starsOnMissions = new int[Constants.totalLevels];
	public static bool isMissionCompleted = false;
	public static bool animateMissionScreen = false;

	/// <summary>
	/// Weapon ids, from 1; selectedWeapons[0] is the weapon taken into a mission.
	/// </summary>
	public static int[] unlockedWeapons = new int[]{1};
	public static int[] selectedWeapons = new int[]{1};

	public static int totalCash = 0;
	public static int totalXp = 0;
	public static int totalSkulls = 0;
	public static int energy = 100;
	public static int totalHealthKits = 0;
	public static float shield = 100f;
	public static int currentShieldType = 0;

	public static bool isSoundEnabled = true;
	public static bool isAutoFire = true;
	public static bool isRatesUS = false;
	public static bool isTutorialCompleted = false;
	public static bool isFirstTutorialCompleted = false;
	public static int TutorialFlowState = TutorialFlowController.FLOW_STATE.MISSION_1_START.GetHashCode();

	/// <summary>
	/// Set by the build, not by the player, so it is not saved.
	/// </summary>
	public static bool isAmazonBuild = false;

	/// <summary>
	/// The point the gun's last ray hit; kept for the frame, not saved.
	/// </summary>
	public static Vector3 hitRaycastPoint;

	static UserPrefs() {
		unlockedLevels[0] = 1;

		// Save writes every key at once, so one key tells whether anything was saved.
		if(!PlayerPrefs.HasKey("currentMissionNo"))
			return;

		totalMissions = PlayerPrefs.GetInt("totalMissions");
		currentMissionNo = PlayerPrefs.GetInt("currentMissionNo");
		lastPlayedLevel = PlayerPrefs.GetInt("lastPlayedLevel");
		unlockedLevels = GetArray("unlockedLevels");
		unlockedLevelsCount = PlayerPrefs.GetInt("unlockedLevelsCount");
		playedLevels = GetArray("playedLevels");
		playedLevelsCount = PlayerPrefs.GetInt("playedLevelsCount");
		starsOnMissions = GetArray("starsOnMissions");
		isMissionCompleted = PlayerPrefs.GetInt("isMissionCompleted") == 1;
		animateMissionScreen = PlayerPrefs.GetInt("animateMissionScreen") == 1;
		unlockedWeapons = GetArray("unlockedWeapons");
		selectedWeapons = GetArray("selectedWeapons");
		totalCash = PlayerPrefs.GetInt("totalCash");
		totalXp = PlayerPrefs.GetInt("totalXp");
		totalSkulls = PlayerPrefs.GetInt("totalSkulls");
		energy = PlayerPrefs.GetInt("energy");
		totalHealthKits = PlayerPrefs.GetInt("totalHealthKits");
		shield = PlayerPrefs.GetFloat("shield");
		currentShieldType = PlayerPrefs.GetInt("currentShieldType");
		isSoundEnabled = PlayerPrefs.GetInt("isSoundEnabled") == 1;
		isAutoFire = PlayerPrefs.GetInt("isAutoFire") == 1;
		isRatesUS = PlayerPrefs.GetInt("isRatesUS") == 1;
		isTutorialCompleted = PlayerPrefs.GetInt("isTutorialCompleted") == 1;
		isFirstTutorialCompleted = PlayerPrefs.GetInt("isFirstTutorialCompleted") == 1;
		TutorialFlowState = PlayerPrefs.GetInt("TutorialFlowState");
	}

	public static void Save() {
		PlayerPrefs.SetInt("totalMissions", totalMissions);
		PlayerPrefs.SetInt("currentMissionNo", currentMissionNo);
		PlayerPrefs.SetInt("lastPlayedLevel", lastPlayedLevel);
		SetArray("unlockedLevels", unlockedLevels);
		PlayerPrefs.SetInt("unlockedLevelsCount", unlockedLevelsCount);
		SetArray("playedLevels", playedLevels);
		PlayerPrefs.SetInt("playedLevelsCount", playedLevelsCount);
		SetArray("starsOnMissions", starsOnMissions);
		PlayerPrefs.SetInt("isMissionCompleted", isMissionCompleted ? 1 : 0);
		PlayerPrefs.SetInt("animateMissionScreen", animateMissionScreen ? 1 : 0);
		SetArray("unlockedWeapons", unlockedWeapons);
		SetArray("selectedWeapons", selectedWeapons);
		PlayerPrefs.SetInt("totalCash", totalCash);
		PlayerPrefs.SetInt("totalXp", totalXp);
		PlayerPrefs.SetInt("totalSkulls", totalSkulls);
		PlayerPrefs.SetInt("energy", energy);
		PlayerPrefs.SetInt("totalHealthKits", totalHealthKits);
		PlayerPrefs.SetFloat("shield", shield);
		PlayerPrefs.SetInt("currentShieldType", currentShieldType);
		PlayerPrefs.SetInt("isSoundEnabled", isSoundEnabled ? 1 : 0);
		PlayerPrefs.SetInt("isAutoFire", isAutoFire ? 1 : 0);
		PlayerPrefs.SetInt("isRatesUS", isRatesUS ? 1 : 0);
		PlayerPrefs.SetInt("isTutorialCompleted", isTutorialCompleted ? 1 : 0);
		PlayerPrefs.SetInt("isFirstTutorialCompleted", isFirstTutorialCompleted ? 1 : 0);
		PlayerPrefs.SetInt("TutorialFlowState", TutorialFlowState);
		PlayerPrefs.Save();
	}

	// An array is kept as one string, its values separated by commas.
	static void SetArray(string key, int[] values) {
		PlayerPrefs.SetString(key, string.Join(",", values));
	}

	static int[] GetArray(string key) {
		return Array.ConvertAll(PlayerPrefs.GetString(key).Split(','), int.Parse);
	}
}
