/*
 * Medical kit shop entry: the constructor fills count, price, name, pack size and sprite name, and
 * each property reads or writes its field directly.
 */
using UnityEngine;

public class HealthKit : Item {
	int Count;
	int price;
	string name;
	int packCount;
	string spriteName;
	
	/// <summary>
	/// Stores every argument as given, with no range checks, so a zero or negative count or price
	/// is kept unchanged.
	/// </summary>
	public HealthKit(int count,int price_,string name_,int packCount_,string spriteName_)
	{
		Count=count;
		price=price_;
		name=name_;
		packCount=packCount_;
		spriteName=spriteName_;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public int HealthKitCount
	{
		
		get{return Count;}
		set{Count=value;}
	}
	
	public override int Price
	{
		get{return price;}
		set{price=value;}
	}
	public override string Name
	{
		get{return name;}
		set{name=value;}
	}
	
	public int PackCount
	{
		
		get{return packCount;}
		set{packCount=value;}
	}
	
	public override string SpriteName
	{
			get{return spriteName;}
		set{spriteName=value;}

	}
	
}
