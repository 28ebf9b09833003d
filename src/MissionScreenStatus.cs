using UnityEngine;

/// <summary>
/// Status of the missions on the missions screen: played and unlocked missions, and the label of
/// each mission's recommended item.
/// </summary>
public class MissionScreenStatus : MonoBehaviour {

	/// <summary>
	/// The panel opens on the current mission's page; each page is 1260 wide.
	/// </summary>
	void Start() {
		SetGunsStatus();
		transform.Find("MissionScreenPanel").GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(-1260f * (UserPrefs.currentMissionNo - 1), 0f, 0f));
	}

	public static bool LevelIsPlayed(int levelNo) {
		return System.Array.IndexOf(UserPrefs.playedLevels, levelNo, 0, UserPrefs.playedLevelsCount) >= 0;
	}

	public static bool LevelIsUnlocked(int levelNo) {
		return System.Array.IndexOf(UserPrefs.unlockedLevels, levelNo, 0, UserPrefs.unlockedLevelsCount) >= 0;
	}

	/// <summary>
	/// Every mission page's BuyGun button reads the status of the mission's recommended item.
	/// </summary>
	public void SetGunsStatus() {
		for(int i = 1; i <= UserPrefs.totalMissions; i++) {
			Transform buyGun = transform.Find("MissionScreenPanel/Mission" + i + "/Items/Item/BuyGun");
			buyGun.GetComponentInChildren<UILabel>().text = StoreMenuStatus.WeaponStatus(MissionManager.mission[i - 1].recommendedItems[0]);
		}
	}
}
