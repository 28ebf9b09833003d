/*
 * Shows the mission-complete rewards and saves the player's progress. Start first works out
 * accuracy, XP and cash from the MissionManager hit counters. Stars, the next unlock and the saved
 * totals all use those fields, so that work must run first. It then starts the label counters and
 * records stars and unlocks. It adds the rewards to the saved totals and registers the screen with
 * MenuManager. The OK button either opens the rate prompt or returns to the menus scene, and then
 * moves the tutorial flow forward.
 */
using UnityEngine;
using Brilaro.XMLConfigModels;


public class MissionCompleteMenuManager : IMenuManager
{
	
	/// <summary>
	/// Left at 0 when no hits were recorded, so a hitless run earns only the mission's base cash
	/// and no XP.
	/// </summary>
	private int xp;
	private int accuracy;
	private int cash;
	public GameObject accuracyLabel;
	public GameObject cashLabel;
	public GameObject headShotsLabel;
	public GameObject hitsLabel;

	void Start ()
	{
		// Mission 1 is the tutorial: it always counts as 10 hits from 10 shots, so the hit branch
		// below runs.
		if (UserPrefs.currentMissionNo == 1) {
			MissionManager.totalHits = 10f;
			MissionManager.totalShots = 10f;
		}
		if (MissionManager.totalHits != 0) {
			//Formula for Accuracy calculation
			accuracy = Mathf.RoundToInt((MissionManager.headShots * 75 / MissionManager.totalHits) + (((MissionManager.totalHits - MissionManager.headShots) * 50 / MissionManager.totalHits)));
			if (accuracy > 100 || UserPrefs.currentMissionNo == 1) {
				accuracy = 100;
			}
			// With the example above, 60 + 10 + 4*2 = 78 XP, and that XP is also added on top of
			// the mission's cashToEarn.
			xp = Mathf.RoundToInt(accuracy + 10 + MissionManager.headShots * 2);
			// Missions are numbered from 1, while the mission array starts at 0.
			cash = MissionManager.mission[UserPrefs.currentMissionNo-1].cashToEarn + xp;
		} else {
			cash = MissionManager.mission[UserPrefs.currentMissionNo-1].cashToEarn;
		}
		
		//reload shield energy for this mission to full amount if we used a shield
		if (UserPrefs.currentShieldType != 0) {
			UserPrefs.shield = 100f;
			UserPrefs.Save();
		}
		
		// Each counter animates its label up to the computed value; the label must carry a
		// CounterAnimation component.
		startLabelCounter(accuracyLabel, accuracy);
		startLabelCounter(cashLabel, cash);
		startLabelCounter(headShotsLabel, MissionManager.headShots);
		startLabelCounter(hitsLabel, MissionManager.totalHits);
		
		setMissionsStatus ();
		saveTotalValues ();
		sendReferenceToMenuManager();
		// Passing false to DisablePlayerControls keeps the player's input turned off while this
		// screen is shown.
		SingeltonBase<MenuManager>.Instance.DisablePlayerControls (false);
		
		if(UserPrefs.currentMissionNo <= 3)
		{
			GAManager.Instance.LogDesignEvent("Tutorial:Mission" + UserPrefs.currentMissionNo + ":End");
		}
	}

	private void sendReferenceToMenuManager ()
	{
		SingeltonBase<MenuManager>.Instance.register (MenuManagerEnums.MenuManager.MissionCompleteMenuManager, this.gameObject);
	}

	public override void onClickFunction (ButtonNames.ButtonName btnName, GameObject btn)
	{
		switch (btnName) {
		case ButtonNames.ButtonName.OK:
			GameManager.Instance.RateUsCount++;
			// Every fourth press of OK, counted across missions, opens the rate prompt instead of
			// loading the menus, until the player has rated. The rate screen then loads the menus
			// itself.
			if (GameManager.Instance.RateUsCount % 4 == 0 && !UserPrefs.isRatesUS) { 
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
			} else {				

				if (UserPrefs.currentMissionNo == 2 && UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode ()) {
					SingeltonBase<MenuManager>.Instance.destroyScreen(SingeltonBase<GameManager>.Instance.GetCurrentGameState());
				}
				Time.timeScale = 1f;
				Application.LoadLevelAsync ("MenusScene");
			}
			// These lines run on both paths, so the mission is flagged complete and the tutorial
			// state moves forward even when the rate prompt is shown.
			Resources.UnloadUnusedAssets ();
			UserPrefs.isMissionCompleted = true;
			setTutorialStatus ();
			break;
		}
	}
	
	/// <summary>
	/// Only missions 1 and 2 change tutorial state, and the flow only moves forward while it is not
	/// NONE: 1 goes to MISSION_2_START, and 2 goes to MISSION_3_STORE.
	/// </summary>
	public void setTutorialStatus(){
		if (UserPrefs.currentMissionNo == 1 && UserPrefs.isFirstTutorialCompleted == false) {
			UserPrefs.isFirstTutorialCompleted = true;
			UserPrefs.Save ();
		}
		if (UserPrefs.currentMissionNo == 1 && UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode()) {
			UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.MISSION_2_START.GetHashCode();
		} 
		else if (UserPrefs.currentMissionNo == 2 && UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode()){
			UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.MISSION_3_STORE.GetHashCode();
		}
	}


	public void setMissionsStatus ()
	{
		if (!MissionScreenStatus.LevelIsPlayed (UserPrefs.currentMissionNo)) {
			// The played mission is added at the end of the played list only the first time, so
			// replays add no duplicate.
			UserPrefs.playedLevels [UserPrefs.playedLevelsCount] = UserPrefs.currentMissionNo;
			UserPrefs.playedLevelsCount++;
		} 
		
		//formula to get star out of accuracy
		int starsCollected = accuracy/25;
		
		if (starsCollected >= 4) {
			starsCollected = 3;
		}
		if (starsCollected <= 0) {
			starsCollected = 1;
		}
		
		//snippet to give stars to tutorial
		if(UserPrefs.currentMissionNo == 1)
			starsCollected = 3;
		
		
		// The stored star count only ever goes up, so a worse replay keeps the earlier best.
		UserPrefs.starsOnMissions [UserPrefs.currentMissionNo - 1] = (UserPrefs.starsOnMissions [UserPrefs.currentMissionNo - 1] < starsCollected ? starsCollected : UserPrefs.starsOnMissions [UserPrefs.currentMissionNo - 1]);
		
		//Checks if the next level is unlocked or not
		if (!MissionScreenStatus.LevelIsUnlocked(UserPrefs.currentMissionNo + 1) && UserPrefs.currentMissionNo != UserPrefs.totalMissions) {
			UserPrefs.unlockedLevels [UserPrefs.unlockedLevelsCount] = UserPrefs.currentMissionNo + 1;
			UserPrefs.unlockedLevelsCount++;
		}
	}

	private void startLabelCounter (GameObject label, float value)
	{
		label.GetComponent<CounterAnimation>().StartCounter(value);
	}

	private void saveTotalValues ()
	{
		UserPrefs.totalCash += cash;
		GAManager.Instance.LogDesignEvent ("MissionSuccess:Mission" + UserPrefs.currentMissionNo);
		UserPrefs.totalXp += xp;
		// Every two headshots earn one skull, rounded down; for example, 5 headshots give 2.
		UserPrefs.totalSkulls += Mathf.FloorToInt (MissionManager.headShots / 2);
		UserPrefs.Save ();
	}
}
