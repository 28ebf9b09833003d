/*
 * Runs the two-step rate prompt that the mission-complete screen opens. OK moves from the first
 * step to the second, and RATEUS opens the store page. Both RATEUS and CANCEL set isRatesUS, so
 * the prompt does not appear again, and both return to the menus scene on the missions screen.
 */
using UnityEngine;

using Brilaro.XMLConfigModels;

public class RateUsMenuManager : IMenuManager {

	public GameObject step1UI;
	public GameObject step2UI;
	
	void Start() {
		// step2UI is only toggled when step1UI is assigned, so the two must be assigned together.
		if (step1UI) {
			step1UI.SetActive (true);
			step2UI.SetActive (false);
		}
		sendReferenceToMenuManager();
	}
	
	void Update() {
		
	}
	
	private void sendReferenceToMenuManager() {
		SingeltonBase<MenuManager>.Instance.register (MenuManagerEnums.MenuManager.RateUsMenuManager, this.gameObject);
	}
	
	public override void onClickFunction (ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch (btnName) {
		case ButtonNames.ButtonName.RATEUS:
			RateUs ();
			GAManager.Instance.LogDesignEvent("RateUs:RateNow");
			break;
		case ButtonNames.ButtonName.CANCEL:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MISSIONSSCREEN);
			Application.LoadLevelAsync("MenusScene");
			Time.timeScale = 1f;
			UserPrefs.isRatesUS = true;
			break;
		case ButtonNames.ButtonName.OK:
			if (step1UI) {
				step1UI.SetActive (false);
				step2UI.SetActive (true);
			}
			GAManager.Instance.LogDesignEvent("RateUs:Yes");
			break;
		}
	}

	private void RateUs ()
	{
		// UserPrefs.isAmazonBuild chooses which store page opens.
		if (UserPrefs.isAmazonBuild) {
			Application.OpenURL ("amzn://apps/android?p=com.brilaro.hero.swat");
		} else {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.brilaro.hero.swat");
		}
		UserPrefs.isRatesUS = true;
		GameManager.Instance.SubmitAchievement ();
		// Destroys this prompt before going back to the menus scene.
		Destroy (this.gameObject);
		Resources.UnloadUnusedAssets ();
		Application.LoadLevelAsync ("MenusScene");
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MISSIONSSCREEN);
	}
	
	private void sendRateUsCall() {
		Debug.Log("sendRateUsCall");
	}
}
