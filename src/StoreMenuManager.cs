using UnityEngine;
using System.Collections.Generic;

using Brilaro.XMLConfigModels;

/// <summary>
/// The store screen; registers under STORE and keeps the values passed to the next purchase state.
/// </summary>
public class StoreMenuManager : IMenuManager {

	// Values that we pass to next state
	public List<System.Object> ParameterValues;

	void Start() {
		sendReferenceToMenuManager();
	}

	private void sendReferenceToMenuManager() {
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.StoreMenuManager, this.gameObject);
	}

	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn) {
	}

	public List<System.Object> getValues() {
		return ParameterValues;
	}
}
