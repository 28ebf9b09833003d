using UnityEngine;

using Brilaro.XMLConfigModels;

/// <summary>
/// The main menu; PLAY steps on to the next menu, the missions screen.
/// </summary>
public class MainMenuManager : IMenuManager {

	void Start() {
		sendReferenceToMenuManager();
	}

	private void sendReferenceToMenuManager() {
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MainMenuManager, this.gameObject);
	}

	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn) {
		switch (btnName) {
		case ButtonNames.ButtonName.PLAY:
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
			break;
		}
	}
}
