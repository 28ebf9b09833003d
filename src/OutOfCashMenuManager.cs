/*
 * Shows the out-of-cash prompt and registers it with MenuManager. Cancel returns to the previous
 * game state, and OK opens the bank screen.
 */
using UnityEngine;

using Brilaro.XMLConfigModels;

public class OutOfCashMenuManager : IMenuManager {

	public static GameManager.GameState state;


	void Start() {
		sendReferenceToMenuManager();
	}
	
	void Update() {
		
	}
	
	private void sendReferenceToMenuManager() {
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.OutOfCashMenuManager, this.gameObject);
	}
	
	public override void onClickFunction (ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch (btnName) {
		case ButtonNames.ButtonName.CANCEL:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
			break;
		case ButtonNames.ButtonName.OK:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
			break;
		}
	}
}
