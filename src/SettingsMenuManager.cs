/*
 * Shows the settings screen and registers it with MenuManager; OK returns to whatever game state
 * was active before it.
 */
using UnityEngine;

using Brilaro.XMLConfigModels;

public class SettingsMenuManager : IMenuManager {

	void Start() {
		sendReferenceToMenuManager();
	}
	
	void Update() {
		
	}
	
	private void sendReferenceToMenuManager() {
		SingeltonBase<MenuManager>.Instance.register (MenuManagerEnums.MenuManager.SettingsMenuManager, this.gameObject);
	}
	
	public override void onClickFunction (ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch (btnName) {
		case ButtonNames.ButtonName.OK:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
			break;
		}
	}
}
