/*
 * Walks through each menu and in-mission screen: the missions screen's sliding, energy and gun
 * buttons, the briefing, mission-complete scoring, mission-failed choices, pause, the settings,
 * cash and rate popups, and the medical kit prompt. Screen finds a screen by its state key in
 * Host.Screens, Child finds a descendant by transform path, and Text reads a descendant's UILabel.
 * Play, Complete and Fail bundle the common flows: reaching gameplay of an unlocked mission,
 * ending it, and then AssertBackInMissionsScreen checks that the menu scene is back with time
 * running. Flow values are compared through GetHashCode, which for an enum is its underlying
 * integer.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;
using Flow = TutorialFlowController.FLOW_STATE;

public class ScreenTests : World {

	/// <summary>
	/// xUnit builds a new instance per test, so this clears the static flag that the no-energy test
	/// sets.
	/// </summary>
	public ScreenTests() { MissionsMenuManager.refillEnergy = false; }

	static State Now { get { return Game.GetCurrentGameState(); } }
	static GameObject Screen(string state) { return Host.Screens()[state]; }
	static GameObject Child(string state, string path) { return Screen(state).transform.Find(path).gameObject; }
	static string Text(string state, string path) { return Child(state, path).GetComponent<UILabel>().text; }
	/// <summary>
	/// Path to the buy button in a given mission's item slot on the sliding panel.
	/// </summary>
	static string Gun(int mission) { return "MissionScreenPanel/Mission" + mission + "/Items/Item/BuyGun"; }
	/// <summary>
	/// The dot of the current mission has alpha 1; the others are dimmer.
	/// </summary>
	static float Dot(int n) { return Child("MISSIONSSCREEN", "SliderIndicator/Dot" + n).GetComponent<UISprite>().alpha; }
	static bool ControlsOn { get { return (Object.FindObjectOfType(typeof(TouchController)) as TouchController).enabled; } }
	static HealthManager Health { get { return Object.FindObjectOfType(typeof(HealthManager)) as HealthManager; } }

	static void Unlock(int mission) {
		// Writes the mission number into the next free slot and advances the count, so the mission
		// must not already be unlocked.
		UserPrefs.unlockedLevels[UserPrefs.unlockedLevelsCount++] = mission;
	}

	// From the start to the gameplay of an unlocked mission, past its briefing.
	static void Play(int mission) {
		UserPrefs.currentMissionNo = mission;
		// The mission must already be unlocked; the waits cover the load and the briefing until
		// its TAP is active.
		Do("click PLAY", "click PLAY", "wait 1", "wait 1", "click TAP");
		Assert.Equal(State.GAMEPLAY, Now);
	}

	static void Complete() {
		// Completion lands about 2 s after this call, hence the wait of 2.1 s.
		GameObject.Find("MissionManager").GetComponent<MissionManager>().waitBeforeCompleteMission();
		Do("wait 2.1");
		Assert.Equal(State.LEVELCOMPLETE, Now);
	}

	static void Fail() {
		// The reason is set before the state change so that the failure screen shows it.
		MissionManager.missionFailedReason = Constants.MISSION_FAIL_TIMEUP;
		Game.ChangeState(State.LEVELFAIL);
		Do("wait 0.02");
	}

	static void AssertBackInMissionsScreen() {
		Do("wait 0.02");
		Assert.Equal(Constants.SCENE_MENU, Application.loadedLevelName);
		Assert.Equal(State.MISSIONSSCREEN, Now);
		Assert.Equal("MissionsScreen(Clone)", Screen("MISSIONSSCREEN").name);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MissionsScreenSlidesBetweenMissionsWithinTheEnds() {
		Do("click PLAY");
		MissionsMenuManager missions = Screen("MISSIONSSCREEN").GetComponent<MissionsMenuManager>();
		Transform panel = Child("MISSIONSSCREEN", "MissionScreenPanel").transform;
		Assert.False(Child("MISSIONSSCREEN", "MOVEBACKWARD").activeSelf);
		// At mission 1 the backward button is hidden and SlideLeft has no effect.
		missions.SlideLeft();
		Assert.Equal(1, UserPrefs.currentMissionNo);

		Do("click MOVEFORWARD");
		Assert.Equal(2, UserPrefs.currentMissionNo);
		Assert.Equal(2, PlayerPrefs.GetInt("currentMissionNo"));
		// Each step moves the panel by -1260, so mission 2 sits at -1260 and mission 3 at -2520.
		Assert.Equal(-1260f, panel.localPosition.x);
		Assert.True(Dot(2) == 1f && Dot(1) < 1f);
		Assert.True(Child("MISSIONSSCREEN", "MOVEBACKWARD").activeSelf);

		Do("click MOVEBACKWARD");
		Assert.Equal(1, UserPrefs.currentMissionNo);
		Assert.Equal(0f, panel.localPosition.x);
		Assert.True(Dot(1) == 1f && Dot(2) < 1f);

		// At the last mission the refresh hides the forward button, and SlideRight keeps the
		// number.
		UserPrefs.currentMissionNo = UserPrefs.totalMissions;
		Do("wait 0.02");
		Assert.False(Child("MISSIONSSCREEN", "MOVEFORWARD").activeSelf);
		missions.SlideRight();
		Assert.Equal(UserPrefs.totalMissions, UserPrefs.currentMissionNo);
	}

	[Fact]
	public void MissionsScreenPlayPaysEnergyAndLoadsTheBriefing() {
		Unlock(3);
		UserPrefs.unlockedWeapons = new int[] { 1, 2 };
		UserPrefs.selectedWeapons = new int[] { 2 };
		UserPrefs.currentMissionNo = 3;
		MissionManager.headShots = 3;
		Do("click PLAY", "click PLAY");
		// Mission 3 is index 2 of MissionManager.mission; its energy cost comes off a full 100.
		Assert.Equal(100 - MissionManager.mission[2].energyToConsume, UserPrefs.energy);
		Assert.Equal(0f, MissionManager.headShots);
		// Selected weapon 2 becomes currentWeaponId 1, and only that entry of weaponsList is
		// active.
		Assert.Equal(1, WeaponController.currentWeaponId);
		Assert.True(WeaponController.weaponsList[1].Active && !WeaponController.weaponsList[0].Active);
		Assert.Equal(3, UserPrefs.lastPlayedLevel);
		Assert.Equal(State.LOADING, Now);
		Assert.Equal(Flow.NONE.GetHashCode(), UserPrefs.TutorialFlowState);
		Do("wait 1");
		Assert.Equal("MissionStart(Clone)", Screen("MISSIONSTART").name);
	}

	[Fact]
	public void MissionsScreenPlayWithoutEnergyOrOnALockedMissionDoesNotStart() {
		UserPrefs.energy = 2;
		Do("click PLAY", "click PLAY");
		// With 2 energy PLAY only raises the refill flag and spends nothing.
		Assert.True(MissionsMenuManager.refillEnergy);
		Assert.Equal(2, UserPrefs.energy);

		// Mission 2 is locked here, so its PLAY opens the unlock screen; Back leaves through
		// Loading to a missions screen that stands alone.
		Do("click MOVEFORWARD", "click PLAY");
		Assert.Equal(State.UNLOCKMISSION, Now);
		Assert.NotNull(GameObject.Find("UnlockMissionScreen(Clone)"));
		Menus.BackButtonHandling();
		Assert.NotNull(GameObject.Find("Loading(Clone)"));
		Do("wait 0.02");
		AssertBackInMissionsScreen();
		Assert.Equal(new[] { "MISSIONSSCREEN" }, Host.Screens().Keys);
	}

	[Fact]
	public void MissionsScreenButtonsOpenTheirScreens() {
		Do("click PLAY", "click HOME");
		Assert.Equal(State.MAINMENU, Now);
		Do("click PLAY", "click STORE");
		Assert.Equal(State.STORE, Now);
		// Escape from the store returns to the main menu, so PLAY is clicked again before ADDCASH.
		Do("key Escape", "click PLAY", "click ADDCASH");
		Assert.Equal(State.BANKSCREEN, Now);
		Do("key Escape");
		Assert.Equal(State.MAINMENU, Now);
		Assert.Equal(new[] { "MAINMENU" }, Host.Screens().Keys);
	}

	[Fact]
	public void MissionsScreenBuyGunEquipsOrOpensThePurchase() {
		Do("click PLAY");
		// Mission 1's gun is already owned, so clicking it opens no purchase.
		Do("click " + Gun(1));
		Assert.Equal(State.MISSIONSSCREEN, Now);

		Do("click " + Gun(3));
		Assert.Equal(State.BUYWEAPON, Now);
		// Mission 3's gun, weapon 2, isn't owned, so the purchase opens with its id.
		Assert.Equal(new object[] { 2 }, Menus.getValues());
		UserPrefs.unlockedWeapons = new int[] { 1, 2 };
		// Once weapon 2 is unlocked, updateStatus relabels its button EQUIP.
		Menus.updateStatus();
		Assert.Equal("EQUIP", Text("MISSIONSSCREEN", Gun(3) + "/Label"));

		Game.ChangeState(State.MISSIONSSCREEN);
		// Equipping saves the selection to PlayerPrefs as "2"; mission 5's slot also reads
		// EQUIPPED, while mission 1's reads EQUIP.
		Do("click " + Gun(3));
		Assert.Equal(2, UserPrefs.selectedWeapons[0]);
		Assert.Equal("2", PlayerPrefs.GetString("selectedWeapons"));
		Assert.Equal("EQUIPPED", Text("MISSIONSSCREEN", Gun(5) + "/Label"));
		Assert.Equal("EQUIP", Text("MISSIONSSCREEN", Gun(1) + "/Label"));

		GameObject kit = Child("MISSIONSSCREEN", Gun(4));
		Do("click " + Gun(4));
		Assert.Equal(State.BUYEQUIPMENT, Now);
		// Mission 4's slot holds equipment, so the purchase receives id 4, the slot object, its
		// sprite and 1.
		Assert.Equal(new object[] { 4, kit, kit.GetComponentInChildren<UISprite>(), 1 }, Menus.getValues());

		Game.ChangeState(State.MISSIONSSCREEN);
		Do("click " + Gun(6));
		// Mission 6's slot passes id 7 first and the first shield price fourth.
		Assert.Equal(new object[] { 7, Constants.sheildPrices[0] }, new[] { Menus.getValues()[0], Menus.getValues()[3] });

		Game.ChangeState(State.STORE);
		Do("wait 0.02");
		Game.ChangeState(State.BUYWEAPON);
		UserPrefs.selectedWeapons[0] = 1;
		Menus.updateStatus();
		// updateStatus also refreshes the store's weapon labels when the store is open.
		Assert.Equal("EQUIPPED", Text("STORE", "Weapon1/Label"));
	}

	[Fact]
	public void BriefingWaitsForItsTapThenStartsTheMission() {
		Do("click PLAY", "click PLAY", "wait 1");
		GameObject tap = Child("MISSIONSTART", "tapToContnue");
		string description = MissionManager.mission[0].missionDescription;
		// One second in, the description is still being typed out, so the label holds only its
		// beginning.
		Assert.StartsWith(Text("MISSIONSTART", "label"), description);
		Assert.NotEqual(description, Text("MISSIONSTART", "label"));
		Assert.False((Object.FindObjectOfType(typeof(DemoFppGameCS)) as DemoFppGameCS).enabled);
		Assert.False(tap.activeSelf);
		// A TAP before the tap prompt appears is ignored, and the mission timer stays frozen.
		Do("click TAP");
		Assert.Equal(State.MISSIONSTART, Now);
		Assert.True(TimerControl.isTimeFroozen);

		Do("wait 1");
		// The prompt appears 1 s later and the full text by 1.5 s; the next TAP starts play.
		Assert.True(tap.activeSelf);
		Do("wait 0.5");
		Assert.Equal(description, Text("MISSIONSTART", "label"));
		Do("click TAP");
		Assert.Equal(State.GAMEPLAY, Now);
		Assert.True(ControlsOn);
		Assert.True((Object.FindObjectOfType(typeof(DemoFppGameCS)) as DemoFppGameCS).enabled);
		Assert.False(TimerControl.isTimeFroozen);
		Assert.Equal(TutorialControl.TutorialState.AIM_SHOOTING_TARGET, TutorialControl.Instance.currentState);
	}

	[Fact]
	public void BriefingTapOfMissionFourOpensTheRadarTutorialBlinksTheArrowAndStartsTheBomb() {
		Unlock(4);
		UserPrefs.currentMissionNo = 4;
		Do("click PLAY", "click PLAY", "wait 1");
		// The bomb's own object serves as its core, so it stays active and goes off 0.5 s after
		// the TAP.
		DetonatorController bomb = new GameObject("Bomb").AddComponent<DetonatorController>();
		bomb.isMissionTimedBomb = true;
		bomb.bomb = bomb.gameObject;
		bomb.timeToExplode = 0.5f;
		Do("wait 1", "click TAP");
		Assert.NotNull(GameObject.Find("RadarTutorialDialog(Clone)"));
		// The radar tutorial opens and the arrow's renderer starts hidden.
		Assert.False(GameObject.Find("Arrow3D/arrow").GetComponent<Renderer>().enabled);
		Do("wait 0.5");
		Assert.Equal(State.LEVELFAIL, Now);
		Assert.Equal(Constants.MISSION_FAIL_BOMB_EXPLODED, MissionManager.missionFailedReason);
	}

	[Fact]
	public void MissionCompleteScoresTheRunWhileTimeIsFrozen() {
		Unlock(5);
		Play(5);
		UserPrefs.currentShieldType = 1;
		UserPrefs.shield = 30f;
		MissionManager.headShots = 4;
		MissionManager.totalHits = 10;
		Game.ChangeState(State.LEVELCOMPLETE);
		Do("wait 1.1");
		Assert.Equal(0f, Time.timeScale);
		int cash = MissionManager.mission[4].cashToEarn + 78;
		// With four head shots out of ten hits the labels read 60 and 4/10, and cash is the
		// mission's reward plus 78.
		Assert.Equal(new[] { "60", cash.ToString(), "4", "10" }, new[] { "accuracyLabel", "cashLabel", "headShotsLabel", "hitsLabel" }.Select(l => Text("LEVELCOMPLETE", l)));
		Assert.Equal(cash, UserPrefs.totalCash);
		Assert.Equal(78, UserPrefs.totalXp);
		// The run also awards 2 stars and 78 XP, marks mission 5 played, unlocks mission 6, turns
		// the head shots into 2 skulls and refills the shield.
		Assert.Equal(2, UserPrefs.starsOnMissions[4]);
		Assert.True(MissionScreenStatus.LevelIsPlayed(5));
		Assert.True(MissionScreenStatus.LevelIsUnlocked(6));
		Assert.Equal(2, UserPrefs.totalSkulls);
		Assert.Equal(100f, UserPrefs.shield);
	}

	[Fact]
	public void MissionCompleteGivesTheTutorialFullMarksAndAHitlessRunOnlyTheMissionCash() {
		Play(1);
		MissionManager.totalHits = 3;
		Game.ChangeState(State.LEVELCOMPLETE);
		Do("wait 1.1");
		// Mission 1 scores full accuracy and 3 stars whatever the hits, plus 110 cash above the
		// reward.
		Assert.Equal("100", Text("LEVELCOMPLETE", "accuracyLabel"));
		Assert.Equal(3, UserPrefs.starsOnMissions[0]);
		Assert.Equal(MissionManager.mission[0].cashToEarn + 110, UserPrefs.totalCash);

		Game.ChangeState(State.GAMEPLAY);
		UserPrefs.currentMissionNo = 5;
		UserPrefs.starsOnMissions[4] = 3;
		UserPrefs.totalCash = 0;
		MissionManager.totalHits = 0;
		// With no hits accuracy reads 0 and only the mission cash is paid; the stored 3 stars
		// survive the run.
		Game.ChangeState(State.LEVELCOMPLETE);
		Do("wait 1.1");
		Assert.Equal("0", Text("LEVELCOMPLETE", "accuracyLabel"));
		Assert.Equal(MissionManager.mission[4].cashToEarn, UserPrefs.totalCash);
		Assert.Equal(3, UserPrefs.starsOnMissions[4]);
	}

	[Fact]
	public void MissionCompleteOkLoadsTheMissionsScreenThatSlidesToTheNextMission() {
		Unlock(2);
		Play(2);
		Complete();
		Do("click OK");
		AssertBackInMissionsScreen();
		Assert.Equal(Flow.MISSION_3_STORE.GetHashCode(), UserPrefs.TutorialFlowState);
		// The panel slides to the next mission: the number changes between 1.4 and 1.6 s, and the
		// panel rests at -2520 by 2.4 s.
		Do("wait 1.4");
		Assert.Equal(2, UserPrefs.currentMissionNo);
		Do("wait 0.2");
		Assert.Equal(3, UserPrefs.currentMissionNo);
		Do("wait 0.8");
		Assert.Equal(-2520f, Child("MISSIONSSCREEN", "MissionScreenPanel").transform.localPosition.x);
		Assert.False(UserPrefs.isMissionCompleted);
	}

	[Fact]
	public void EveryFourthMissionCompleteOkOpensTheRatePromptWhoseCancelReturnsToTheMissions() {
		Play(1);
		Complete();
		// With the count at 3, this OK opens the rate prompt before the menu scene loads.
		Game.RateUsCount = 3;
		Do("click OK", "wait 0.1");
		Assert.Equal(State.RATEUS, Now);
		Assert.Equal("RateUsScreen(Clone)", Screen("RATEUS").name);
		Assert.NotEqual(Constants.SCENE_MENU, Application.loadedLevelName);
		Assert.Equal(Flow.MISSION_2_START.GetHashCode(), UserPrefs.TutorialFlowState);

		Do("click CANCEL");
		AssertBackInMissionsScreen();
		Assert.True(UserPrefs.isRatesUS);
	}

	[Fact]
	public void MissionFailedShowsTheReasonAndNextOnlyWhenTheNextMissionIsUnlocked() {
		Play(1);
		MissionManager.headShots = 3;
		Fail();
		Assert.Equal(Constants.MISSION_FAIL_TIMEUP, Text("LEVELFAIL", "reasonLabel"));
		Assert.Equal("SKIP", Text("LEVELFAIL", "skipLabel"));
		// The three head shots are added to the skulls even on failure.
		Assert.Equal(3, UserPrefs.totalSkulls);
		// Mission 2 is still locked, so the label reads SKIP and NEXT opens the unlock screen.
		Do("click NEXT");
		Assert.Equal(State.UNLOCKMISSION, Now);

		// With mission 15 unlocked after 14, the label reads NEXT and goes straight back to the
		// missions screen.
		UserPrefs.currentMissionNo = 14;
		Unlock(15);
		Fail();
		Assert.Equal("NEXT", Text("LEVELFAIL", "skipLabel"));
		Do("click NEXT");
		AssertBackInMissionsScreen();
	}

	[Fact]
	public void MissionFailedBuysRetriesOrReturnsToTheMissions() {
		Play(1);
		Fail();
		Do("click BUYPACKAGE");
		Assert.Equal(State.BUYPACKAGE, Now);
		Assert.NotNull(GameObject.Find("BuyPackageScreen(Clone)"));

		Fail();
		// RETRY reloads the mission scene, closes the failure screen and clears these counters
		// before the briefing returns.
		MissionManager.headShots = MissionManager.totalHits = MissionManager.totalShots = 1;
		Do("click RETRY");
		Assert.Equal("SubWay", Application.loadedLevelName);
		Assert.Null(GameObject.Find("MissionFailed(Clone)"));
		Do("wait 0.1");
		Assert.Equal(State.MISSIONSTART, Now);
		Assert.Equal(0f, MissionManager.headShots + MissionManager.totalHits + MissionManager.totalShots);

		Do("wait 1.1", "click TAP");
		Fail();
		Do("click OK");
		AssertBackInMissionsScreen();
	}

	[Fact]
	public void TheClockStopsWhenTheMissionFails() {
		Unlock(10);
		Play(10);
		Fail();
		// The med-kit prompt is opened and cancelled, which resumes time; the clock must still not
		// move.
		Do("click medKitButton", "click cancelBtn");
		string clock = Text("GAMEPLAY", "Timer");
		Do("wait 1.1");
		Assert.Equal(clock, Text("GAMEPLAY", "Timer"));
	}

	[Fact]
	public void PauseFreezesTheMissionUntilResumeOrAbort() {
		Play(1);
		MissionManager.headShots = 2;
		Do("key Escape");
		Assert.Equal(State.PAUSED, Now);
		Assert.Equal(0f, Time.timeScale);
		// The pause screen shows the mission's target text and disables the touch controls.
		Assert.Equal("Hit the targets, then take out the enemy.", Text("PAUSED", "missionTarget"));
		Assert.False(ControlsOn);

		Do("click RESUME");
		Assert.Equal(State.GAMEPLAY, Now);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(ControlsOn);

		// Abort adds the head shots to the skulls, leaves the mission uncompleted, and doesn't
		// slide to another mission.
		Do("key Escape", "click ABORT");
		Assert.Equal(2, UserPrefs.totalSkulls);
		Assert.False(UserPrefs.isMissionCompleted);
		AssertBackInMissionsScreen();
		Do("wait 1.6");
		Assert.Equal(1, UserPrefs.currentMissionNo);
	}

	[Fact]
	public void SettingsAndOutOfCashDialogsReturnOrOpenTheBank() {
		Do("click PLAY");
		Game.ChangeState(State.LEVELSETTINGS);
		// Settings OK and out-of-cash CANCEL return to the missions screen; out-of-cash OK opens
		// the bank.
		Do("wait 0.02", "click OK");
		Assert.Equal(State.MISSIONSSCREEN, Now);
		Assert.Null(GameObject.Find("SettingsScreen(Clone)"));

		Game.ChangeState(State.OUTOFCASH);
		Do("wait 0.02", "click CANCEL");
		Assert.Equal(State.MISSIONSSCREEN, Now);
		Assert.Null(GameObject.Find("OutOfCashScreen(Clone)"));

		Game.ChangeState(State.OUTOFCASH);
		Do("wait 0.02", "click OK");
		Assert.Equal(State.BANKSCREEN, Now);
	}

	[Fact]
	public void RatePromptOpensTheStoreLinkThenTheMissions() {
		Do("click PLAY");
		Game.ChangeState(State.RATEUS);
		Do("wait 0.02");
		// No object is named after the state key; the prompt is a RateUsScreen clone.
		Assert.Null(GameObject.Find("RATEUS"));
		Do("click OK");
		Assert.Null(GameObject.Find("step1UI"));
		// RATEUS logs an OpenURL to the store page, reports the ACIDSUPPORTER achievement, sets
		// isRatesUS and returns to the missions.
		Do("click RATEUS");
		Assert.Contains(Engine.Log, l => l.StartsWith("OpenURL https://play.google.com/store/apps/details?id="));
		Assert.Contains("Achievement " + Constants.ACIDSUPPORTER + " reported: False", Engine.Log);
		Assert.True(UserPrefs.isRatesUS);
		AssertBackInMissionsScreen();
	}

	/// <summary>
	/// Found by tag, so it is null once the prompt has closed.
	/// </summary>
	static GameObject MedKitScreen { get { return GameObject.FindWithTag("MedicalKitScreen"); } }
	static string MedKitText(string label) { return MedKitScreen.transform.Find(label).GetComponent<UILabel>().text; }

	[Fact]
	public void MedKitPromptUsesAKitAndItsRetryClearsTheBlood() {
		UserPrefs.totalHealthKits = 2;
		Play(1);
		Health.health = 40;
		// With kits in stock the prompt asks to use one, freezes time, disables controls and hides
		// the price.
		Do("click medKitButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(ControlsOn);
		Assert.Equal("Do you want to use a Med-Kit?", MedKitText("label"));
		Assert.False(MedKitScreen.transform.Find("cash").gameObject.activeSelf);
		Do("click okBtn");
		Assert.Equal(100f, Health.health);
		Assert.Equal(1, UserPrefs.totalHealthKits);
		Assert.Equal("1", Text("GAMEPLAY", "healthKitLabel"));
		Assert.Null(MedKitScreen);

		Health.health = 40;
		Menus.bloodAnimation();
		// okRetry uses the last kit; the label shows "+" once none are left, and the blood sprites
		// are cleared.
		Do("click medKitButton", "click okRetry");
		Assert.Equal(100f, Health.health);
		Assert.Equal("+", Text("GAMEPLAY", "healthKitLabel"));
		Assert.All(GameObject.Find("bloodSprites").GetComponentsInChildren<UISprite>(), b => Assert.Equal(0f, b.alpha));
	}

	[Fact]
	public void MedKitPromptSellsAKitForCashAndItsCancelResumes() {
		Unlock(4);
		Play(4);
		Health.health = 40;
		UserPrefs.totalCash = 1000;
		// Opened directly with no kits in stock, the prompt offers a kit for 1500 cash.
		Menus.MedicalKitTutorial(true);
		Do("wait 0.02");
		Assert.Equal("Do you want to buy a Medi-Kit for ", MedKitText("label"));
		Assert.Equal("1500?", MedKitText("lablePrice"));
		Assert.True(MedKitScreen.transform.Find("cash").gameObject.activeSelf);
		// 1000 cash is not enough, so OK changes neither cash nor health.
		Do("click okBtn");
		Assert.Equal(1000, UserPrefs.totalCash);
		Assert.Equal(40f, Health.health);

		UserPrefs.totalCash = 2000;
		// With 2000 cash the kit is bought, leaving 500 and full health.
		Do("click medKitButton", "click okBtn");
		Assert.Equal(500, UserPrefs.totalCash);
		Assert.Equal(100f, Health.health);

		// Cancel resumes time and controls, closes the prompt and logs a design event for mission
		// 4.
		Do("click medKitButton", "click cancelBtn");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(ControlsOn);
		Assert.Null(MedKitScreen);
		Assert.Contains("GA design event: Tutorial:Menus:Mission4:CancelMedKit", Engine.Log);
	}
}
