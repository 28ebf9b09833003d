using UnityEngine;

/// <summary>
/// A shield of the shop; Damage is what it costs.
/// </summary>
public class Shield : Item {
	public override int Price { get; set; }
	public override string Name { get; set; }
	public override string SpriteName { get; set; }
	public int Damage { get; set; }

	public Shield(int price, string name, string spriteName) {
		Price = price;
		Name = name;
		SpriteName = spriteName;
		Damage = price;
	}
}
