/*
 * Runs the mission-select screen. It slides between missions and keeps the arrow buttons in line
 * with the current mission number. PLAY spends energy and loads the chosen mission. BUYGUN sends
 * the mission's recommended item to the right purchase flow. The static fields and ParameterValues
 * carry data to the screen that opens next: refillEnergy signals a lack of energy,
 * isMissionScreenBuy marks a purchase made from this screen, and getValues hands out the purchase
 * parameters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Brilaro.XMLConfigModels;

public class MissionsMenuManager: IMenuManager {

	public static GameManager.GameState state;
	public static bool refillEnergy = false;
	public GameObject MissionScreenPanel;
	public GameObject backwardButton;
	public GameObject forwardButton;
	

	// Use this fliter to check which type of  IMenuManager is passing via buygun button
	public static bool isMissionScreenBuy = false;

	// Values that we pass to next state
	public List<System.Object> ParameterValues;

	void Start() {
		Time.timeScale = 1f;
		// Clears the state flags of the store, bank and inventory listeners each time this screen
		// starts.
		StoreMenuEventListner.isStateSet = false;
		BankScreenEventListner.isStateSet = false;
		InventoryScreenEventListner.isStateSet = false;
		isMissionScreenBuy = false;
		
		sendReferenceToMenuManager();
	}
	
	void Update() {
		disableFirstLastButton();
		
		// The flags are cleared in the same frame, so the slide animation starts only once for
		// each completed mission.
		if (UserPrefs.animateMissionScreen) {
			StartCoroutine (AnimateToNextMissionAfterMissionComplete ());
			UserPrefs.animateMissionScreen = false;
			UserPrefs.isMissionCompleted = false;
		}
	}

	
	
	
	private void sendReferenceToMenuManager ()
	{
		SingeltonBase<MenuManager>.Instance.register(MenuManagerEnums.MenuManager.MissionsMenuManager, this.gameObject);
	}
	
	public override void onClickFunction(ButtonNames.ButtonName btnName, GameObject btn) {
		//this is to avoid multiple mission play button register.
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.MISSIONSSCREEN) {
			switch (btnName) {
			case ButtonNames.ButtonName.HOME:
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				break;
			case ButtonNames.ButtonName.ADDCASH:
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BANKSCREEN);
				break;
			case ButtonNames.ButtonName.MOVEBACKWARD:
				SlideLeft ();
				break;
			case ButtonNames.ButtonName.MOVEFORWARD:
				SlideRight ();
				break;
			case ButtonNames.ButtonName.PLAY:

				// Selected weapon ids start at 1 and list indexes start at 0. Only the primary
				// selected weapon is marked active.
				WeaponController.currentWeaponId = UserPrefs.selectedWeapons [0] - 1;
				
				for (int i = 0; i < WeaponController.weaponsList.Length; i++) {
					if (i + 1 == UserPrefs.selectedWeapons [0]) {
						WeaponController.weaponsList [i].Active = true;
					} else {
						WeaponController.weaponsList [i].Active = false;
					}
				}

				if (MissionScreenStatus.LevelIsUnlocked (UserPrefs.currentMissionNo)) {
					// SubtractEnergy returns false when there is not enough energy. The mission
					// then does not start, and refillEnergy is set for the refill prompt to use.
					if (SingeltonBase<GameManager>.Instance.SubtractEnergy (MissionManager.mission [UserPrefs.currentMissionNo - 1].energyToConsume)) {
						MissionManager.ResetCurrentMissionStats ();

						SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
						UserPrefs.lastPlayedLevel = UserPrefs.currentMissionNo;
					} else {
						refillEnergy = true;
					}
					
				} else {
					SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.UNLOCKMISSION);
				}

				if (UserPrefs.TutorialFlowState != TutorialFlowController.FLOW_STATE.NONE.GetHashCode ()) {
					GAManager.Instance.LogDesignEvent ("Tutorial:Menus:Mission" + UserPrefs.currentMissionNo + ":Start");
					// The tutorial flow ends for good once mission 3 is launched from this screen.
					if (UserPrefs.currentMissionNo == 3) {
						UserPrefs.TutorialFlowState = TutorialFlowController.FLOW_STATE.NONE.GetHashCode ();
						UserPrefs.Save ();
					}
				}

				break;
			case ButtonNames.ButtonName.STORE:
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
				break;
			case ButtonNames.ButtonName.BUYGUN:
	
				if (btn.transform.GetComponentInChildren<UILabel> ().text == "EQUIPPED") {
					return ;
				}

				isMissionScreenBuy = true;

				// The mission number comes from the button's great-grandparent object, read after
				// its first seven characters. For example, "Mission3" gives 3.
				int id = int.Parse (btn.transform.parent.parent.parent.name.Substring (7));
				int weaponId = MissionManager.mission [id - 1].recommendedItems [0];

				// If selected weapon is gun.
				if (weaponId <= WeaponController.weaponsCount) {
					if (!StoreMenuStatus.IsWeaponUnlocked (weaponId) && !StoreMenuStatus.IsWeaponSelected (weaponId)) {

						ParameterValues = new System.Collections.Generic.List<object> ();
						ParameterValues.Add (weaponId);

						SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,
		                                                        GameManager.GameState.BUYWEAPON);
					} else {
						// A gun that is already unlocked or selected is equipped at once as the
						// primary weapon, with no purchase.
						UserPrefs.selectedWeapons [0] = weaponId;
						UserPrefs.Save ();
						gameObject.GetComponent<MissionScreenStatus> ().SetGunsStatus ();
					}
				} else if (weaponId <= WeaponController.weaponsCount + WeaponController.healthKitCount) {
					// If selected weapon is MedKit.
	
					UISprite sprite = btn.GetComponentInChildren<UISprite> ();

					ParameterValues = new System.Collections.Generic.List<object> ();
					ParameterValues.Add (weaponId - 1);
					ParameterValues.Add (btn);
					ParameterValues.Add (sprite);
					// The last value is the price passed to the equipment purchase: a fixed 1 for
					// med kits, and the shield's Damage value for shields.
					ParameterValues.Add (1);

					SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYEQUIPMENT);
				} else {
					// If selected weapon is shield

					UILabel label = btn.GetComponentInChildren<UILabel> ();
					UISprite sprite = btn.GetComponentInChildren<UISprite> ();
					// Items in itemsList start at index 0 and ids start at 1, so the item at
					// weaponId - 1 must be a Shield for this cast to work.
					Shield shield = (Shield)WeaponController.itemsList [weaponId - 1];
					int cost = shield.Damage;
					// Remembers the state before this screen for the shield purchase flow.
					state = SingeltonBase<GameManager>.Instance.GetPreviousGameState ();

					ParameterValues = new System.Collections.Generic.List<object> ();
					ParameterValues.Add (weaponId - 1);
					ParameterValues.Add (btn);
					ParameterValues.Add (sprite);
					ParameterValues.Add (cost);

					SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYEQUIPMENT);
					
				}

				break;
			case ButtonNames.ButtonName.FREECASH:
				UnityAdsHelper.ShowAd ("rewardedVideoZone");
				GAManager.Instance.LogDesignEvent("RewardedVideos:MissionScreens:FreeCash");
				break;
			}
		}
	}
	public void BackActionListner() {
		SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
	}

	public void SlideRight() {
		UnityEngine.Debug.Log("SlideRight" + UserPrefs.currentMissionNo);
		if (UserPrefs.currentMissionNo == UserPrefs.totalMissions) {			
			return;
		}
		
		// The indicator moves before currentMissionNo changes, so it gets both the old and the new
		// mission number.
		SingeltonBase<SliderIndicator>.Instance.Set (UserPrefs.currentMissionNo, UserPrefs.currentMissionNo + 1);
		
		UserPrefs.currentMissionNo++;
		UserPrefs.Save();
		
		// Each mission page is 1260 units wide. Moving the panel left shows the next mission.
		MissionScreenPanel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(-1260f,0f,0f));
		UnityEngine.Debug.Log("SlideRight" + UserPrefs.currentMissionNo);
	}
	
	public void SlideLeft() {
		if (UserPrefs.currentMissionNo == 1) {
			return;
		}

		SingeltonBase<SliderIndicator>.Instance.Set (UserPrefs.currentMissionNo, UserPrefs.currentMissionNo - 1);		
		
		UserPrefs.currentMissionNo--;
		UserPrefs.Save();
		MissionScreenPanel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(1260f,0f,0f));
	}
	
	IEnumerator AnimateToNextMissionAfterMissionComplete() {
		yield return new WaitForSeconds(1.5f);
		SlideRight();
		
		// MoveFrom starts the panel at x = -1 and animates it back over 0.8 seconds to the
		// position SlideRight just set.
		iTween.MoveFrom(MissionScreenPanel,
		iTween.Hash(
		"x", -1f,
		"time", 0.8f));
	}
	
	/// <summary>
	/// Hides the forward arrow on the last mission and the back arrow on the first. Update calls
	/// this every frame.
	/// </summary>
	public void disableFirstLastButton(){
		if(UserPrefs.currentMissionNo == UserPrefs.totalMissions) {
			forwardButton.SetActive(false);
		}
		else {
			forwardButton.SetActive(true);
		}
		
		if(UserPrefs.currentMissionNo == 1) {
			backwardButton.SetActive(false);
		}
		else {
			backwardButton.SetActive(true);
		}
	}

	public void updateStatus (){
		gameObject.GetComponent<MissionScreenStatus>().SetGunsStatus();
	}

	public List<System.Object> getValues ()
	{
		return ParameterValues;
	}
}
