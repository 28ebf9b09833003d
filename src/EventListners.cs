using UnityEngine;

/// <summary>
/// Set once its screen has taken its state; the missions screen clears it.
/// </summary>
public class StoreMenuEventListner : MonoBehaviour {

	public static bool isStateSet = false;
}

public class BankScreenEventListner : MonoBehaviour {

	public static bool isStateSet = false;
}

public class InventoryScreenEventListner : MonoBehaviour {

	public static bool isStateSet = false;
}
