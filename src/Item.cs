/*
 * Abstract shop entry requiring price, name and sprite name properties.
 */
using UnityEngine;

public abstract class Item  {
	public abstract int Price{get;set;}
	public abstract string Name{get;set;}
	public abstract string SpriteName { get; set; }
	
	
}
