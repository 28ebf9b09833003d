using UnityEngine;

/// <summary>
/// Status of the weapons in the store: unlocked, selected, and the label of each Weapon button.
/// </summary>
public class StoreMenuStatus : MonoBehaviour {

	void Start() {
		SetStatusOfWeapons();
	}

	public static bool IsWeaponUnlocked(int weaponId) {
		return System.Array.IndexOf(UserPrefs.unlockedWeapons, weaponId) >= 0;
	}

	public static bool IsWeaponSelected(int weaponId) {
		return System.Array.IndexOf(UserPrefs.selectedWeapons, weaponId) >= 0;
	}

	/// <summary>
	/// The text of an item's button, on the store and on the missions screen alike.
	/// </summary>
	public static string WeaponStatus(int weaponId) {
		if(IsWeaponSelected(weaponId))
			return "EQUIPPED";
		if(IsWeaponUnlocked(weaponId))
			return "EQUIP";
		return "BUY";
	}

	public void SetStatusOfWeapons() {
		for(int i = 1; i <= WeaponController.weaponsCount; i++) {
			transform.Find("Weapon" + i).GetComponentInChildren<UILabel>().text = WeaponStatus(i);
		}
	}
}
