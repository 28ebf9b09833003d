using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The weapons and the shop's items, and, on the player rig, the muzzle and the point where
/// objectives deploy their objects.
/// </summary>
public class WeaponController : MonoBehaviour {
	/// <summary>
	/// Weapon ids are 1-based: id 1 is weaponsList[0].
	/// </summary>
	public static Weapon[] weaponsList = new Weapon[] {
		new Weapon(0, "M4", "weapon1", 30, 0.175f, 40, 2f),
		new Weapon(2500, "AK47", "weapon2", 35, 0.15f, 45, 2f),
		new Weapon(6000, "MP5", "weapon3", 40, 0.1f, 40, 1.5f),
		new Weapon(12000, "M249", "weapon4", 100, 0.1f, 50, 3f),
	};
	public static int weaponsCount = weaponsList.Length;
	public static int healthKitCount = Constants.medicalKitPacks.Length;
	/// <summary>
	/// The weapons, then one HealthKit per med-kit pack, then one Shield per shield price.
	/// </summary>
	public static Item[] itemsList = createItems();
	public static int currentWeaponId;
	public static Transform mainPivotPoint;
	public Transform muzzle;
	public GameObject objectDeployPoint;

	public static Weapon currentWeapon {
		get { return weaponsList[currentWeaponId]; }
	}

	void Awake() {
		mainPivotPoint = muzzle;
	}

	static Item[] createItems() {
		List<Item> items = new List<Item>(weaponsList);
		for(int i = 0; i < Constants.medicalKitPacks.Length; i++)
			items.Add(new HealthKit(Constants.medicalKitPacks[i], Constants.medicalKitPacksPrice[i], "Med-Kit x" + Constants.medicalKitPacks[i], Constants.medicalKitPacks[i], "medkit" + (i + 1)));
		for(int i = 0; i < Constants.sheildPrices.Length; i++)
			items.Add(new Shield(Constants.sheildPrices[i], "Shield " + (i + 1), "shield" + (i + 1)));
		return items.ToArray();
	}
}
