/*
 * Shows the mission-failed screen: it marks the game as over, shows the failure reason and adds
 * every headshot to the skull total. It sets the first button to "next" if the following mission
 * is unlocked, and to "skip" if not. Each button then either returns to the menus scene, reloads
 * the level, or switches GameManager state to unlock a mission or buy a package.
 */
using UnityEngine;
using Brilaro.XMLConfigModels;


public class MissionFailMenuManager : IMenuManager
{

	public GameObject skipLabel;
	public UILabel reasonLabel;

	void Start ()
	{
		GameManager.isGameOver = true;
		GAManager.Instance.LogDesignEvent("MissionFail::Mission" + UserPrefs.currentMissionNo);
		reasonLabel.text = MissionManager.missionFailedReason;
		UILocalize label = skipLabel.GetComponent<UILocalize> ();
		// The modulo wraps the last mission back to the first instead of asking past the end.
		if (MissionScreenStatus.LevelIsUnlocked (UserPrefs.currentMissionNo % UserPrefs.totalMissions + 1)) {
			label.key = "next";
		} else {
			label.key = "skip";
		}
		
		// Unlike a completed mission, a failed one credits one skull for each headshot, not one
		// for every two.
		UserPrefs.totalSkulls += Mathf.FloorToInt (MissionManager.headShots);
		UserPrefs.Save ();
		SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
		sendReferenceToMenuManager ();
	}

	void Update ()
	{
	}
	
	private void sendReferenceToMenuManager ()
	{
		SingeltonBase<MenuManager>.Instance.register (MenuManagerEnums.MenuManager.MissionFailMenuManager, this.gameObject);
	}
	
	public override void onClickFunction (ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch (btnName) {
		case ButtonNames.ButtonName.NEXT:
			string label = skipLabel.GetComponent<UILabel>().text;
			// This tests the label's displayed text and not its localization key. Any other text
			// opens the unlock-mission flow.
			if(label == "NEXT")
			{
				Application.LoadLevelAsync ("MenusScene");
				Time.timeScale = 1f;
				UserPrefs.isMissionCompleted = true;
			}
			else
			{
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.UNLOCKMISSION);
			}
			
			break;
		case ButtonNames.ButtonName.OK:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MISSIONSSCREEN);
			Application.LoadLevelAsync ("MenusScene");
			Time.timeScale = 1f;
			break;
		case ButtonNames.ButtonName.RETRY:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			// Reloads the current scene to restart the mission from the beginning.
			Application.LoadLevel (Application.loadedLevel);
			Time.timeScale = 1f;
			break;
		case ButtonNames.ButtonName.BUYPACKAGE:
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYPACKAGE);
			break;
		}
	}
}
