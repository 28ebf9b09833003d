/*
 * Runs the pause screen during a mission. It shows the current mission's target text and keeps
 * player input off. Resume returns to the previous state and restores controls and time. Abort
 * removes any tutorial dialog, credits headshot skulls and returns to the menus scene.
 */
using UnityEngine;


using Brilaro.XMLConfigModels;

public class PauseMenuManager : IMenuManager {
	
	public GameObject missionTarget;

	void Start() {
		// Builds a localization key from the mission number; for example, mission 3 gives
		// "mission3Target1".
		missionTarget.GetComponent<UILocalize> ().key = "mission" + UserPrefs.currentMissionNo + "Target1";
		sendReferenceToMenuManager();
		SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
	}
	
	void Update() {
		
	}
	
	private void sendReferenceToMenuManager() {
		SingeltonBase<MenuManager>.Instance.register (MenuManagerEnums.MenuManager.PauseMenuManager, this.gameObject);

	}
	
	public override void onClickFunction (ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch (btnName) {
		case ButtonNames.ButtonName.RESUME:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.Instance.GetPreviousGameState ());
			
			SingeltonBase<MenuManager>.Instance.enablePlayerControles();
			
			Time.timeScale = 1f;
			break;
		case ButtonNames.ButtonName.ABORT:
			if(GameObject.FindWithTag("TutorialDialog") != null)
			{
				Destroy(GameObject.FindWithTag("TutorialDialog"));
			}
			// An aborted mission is not counted as complete, but it still adds a skull for each
			// headshot, just as a failure does.
			UserPrefs.isMissionCompleted = false;
			UserPrefs.Save();
			UserPrefs.totalSkulls += Mathf.FloorToInt (MissionManager.headShots);
			UserPrefs.Save ();
			Application.LoadLevelAsync ("MenusScene");
			Time.timeScale = 1f;
			break;
		}
	}

}
