using UnityEngine;

/// <summary>
/// A gun of the shop: its magazine, the seconds between shots, its range and the seconds a reload
/// takes. Active marks the one taken into the mission.
/// </summary>
public class Weapon : Item {
	public override int Price { get; set; }
	public override string Name { get; set; }
	public override string SpriteName { get; set; }
	public int AmmoCapacity { get; set; }
	public float FireRate { get; set; }
	public float FireRange { get; set; }
	public float ReloadSpeed { get; set; }
	public bool Active { get; set; }

	public Weapon(int price, string name, string spriteName, int ammoCapacity, float fireRate, float fireRange, float reloadSpeed) {
		Price = price;
		Name = name;
		SpriteName = spriteName;
		AmmoCapacity = ammoCapacity;
		FireRate = fireRate;
		FireRange = fireRange;
		ReloadSpeed = reloadSpeed;
	}
}
