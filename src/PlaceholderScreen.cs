using UnityEngine;

/// <summary>
/// A screen whose own manager is not in the project (a blank placeholder): it registers under the
/// current state, as the menu managers do, so the back button finds it.
/// </summary>
public class PlaceholderScreen : MonoBehaviour {

	void Start() {
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.PlaceholderScreen, gameObject);
	}
}
