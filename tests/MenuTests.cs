/*
 * Drives the game's menu flow through scripted steps passed to Do (clicks, key presses, waits in
 * seconds), then checks the GameManager state, the screen that Host.Screens holds for each state
 * name, and how many clones of each screen prefab are alive in Engine.Objects. Screen changes land
 * a short while after the state change, so most checks follow a wait of 0.02 to 0.1 s. Tests start
 * at the main menu, where PLAY opens the missions screen. The Back-button tests share
 * BackToTheMenus, and the tests that need a running mission share Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : World {

	/// <summary>
	/// Matches the exact object name, so callers must include the "(Clone)" suffix; 0 means that
	/// screen has been destroyed.
	/// </summary>
	static int Count(string name) {
		return Engine.Objects.Count(o => o.name == name);
	}

	static GameManager.GameState State { get { return Game.GetCurrentGameState(); } }

	// Back on a screen that returns to the menus: the loading screen shows until the load, a frame later.
	static void BackToTheMenus() {
		Menus.BackButtonHandling();
		Assert.Equal(1, Count("Loading(Clone)"));
		Do("wait 0.02");
	}

	// From the start to a running mission: the missions screen, its PLAY, the briefing's TAP.
	static void Play() {
		// The wait of 2 s covers the half-second load checked in
		// LoadingLoadsTheMissionsSceneHalfASecondLater and the briefing's delay before its TAP is
		// active.
		Do("click PLAY", "click PLAY", "wait 2", "click TAP");
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
	}

	[Fact]
	public void MenusStepForwardReloadAndStepBack() {
		Assert.Equal(0, Menus.currentMenu);
		Do("click PLAY");
		Assert.Equal(1, Menus.currentMenu);
		Assert.Equal(GameManager.GameState.MISSIONSSCREEN, State);
		Assert.Equal("MissionsScreen(Clone)", Host.Screens()["MISSIONSSCREEN"].name);
		Assert.Equal(0, Count("MainMenu(Clone)"));

		// After the reload exactly one missions screen remains, so the old instance is destroyed
		// rather than stacked under the new one.
		Menus.ReloadCurrentMenu();
		Do("wait 0.1");
		Assert.Equal(1, Count("MissionsScreen(Clone)"));
		Assert.True(Host.Screens()["MISSIONSSCREEN"]);

		// From menu 1 this steps back to the main menu and destroys the missions screen.
		Menus.SwitchPreviousMenu();
		Do("wait 0.1");
		Assert.Equal(GameManager.GameState.MAINMENU, State);
		Assert.True(Host.Screens()["MAINMENU"]);
		Assert.Equal(0, Count("MissionsScreen(Clone)"));
	}

	[Fact]
	public void StateChangesOpenPopupsOnceAndCloseThemOnLeaving() {
		Do("click PLAY");
		Game.ChangeState(GameManager.GameState.LEVELSETTINGS);
		Do("wait 0.1");
		// Entering the same popup state a second time must not open a second copy, hence the count
		// of 1 below.
		Game.ChangeState(GameManager.GameState.LEVELSETTINGS);
		Do("wait 0.1");
		Assert.Equal(1, Count("SettingsScreen(Clone)"));
		Assert.Equal("SettingsScreen(Clone)", Host.Screens()["LEVELSETTINGS"].name);

		// One popup replaces another: settings leaves Host.Screens while the missions screen
		// beneath it stays.
		Game.ChangeState(GameManager.GameState.OUTOFCASH);
		Do("wait 0.1");
		Assert.Equal(0, Count("SettingsScreen(Clone)"));
		Assert.False(Host.Screens().ContainsKey("LEVELSETTINGS"));
		Assert.True(Host.Screens()["MISSIONSSCREEN"]);

		// STORE is a full screen, so it clears everything, the missions screen included, and
		// leaves STORE as the only key.
		Game.ChangeState(GameManager.GameState.STORE);
		Do("wait 0.1");
		Assert.Equal(new[] { "STORE" }, Host.Screens().Keys.ToArray());
		Assert.Equal(0, Count("MissionsScreen(Clone)") + Count("OutOfCashScreen(Clone)"));

		// A failed purchase keeps the store open; only a successful "cash" purchase moves to
		// THANKYOU.
		Menus.PurchaseProductResult("cash", false);
		Assert.Equal(GameManager.GameState.STORE, State);
		Menus.PurchaseProductResult("cash", true);
		Do("wait 0.1");
		Assert.Equal(GameManager.GameState.THANKYOU, State);
		Assert.Equal(1, Count("ThankYouScreen(Clone)"));
	}

	[Fact]
	public void ResultStatesFreezeTimeAndPlayTheirSound() {
		Play();
		AudioSource source = Game.gameObject.AddComponent<AudioSource>();
		// Six clips, so every SoundState index used below falls inside the array.
		Game.sounds = new AudioClip[6];
		for(int i = 0; i < 6; i++)
			Game.sounds[i] = new AudioClip();
		// Set before entering GAMEPLAY to show that the change to GAMEPLAY clears it.
		ModeController.levelCompleteMenu = true;
		Game.ChangeState(GameManager.GameState.GAMEPLAY);
		Assert.False(ModeController.levelCompleteMenu);

		// No wait is needed: the freeze and the one-shot sound happen inside ChangeState itself.
		Game.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		Assert.Equal(0, Time.timeScale);
		Assert.Same(Game.sounds[(int)GameManager.SoundState.LEVELSUCCESSSOUND], source.lastOneShot);
		// Restored so that the LEVELFAIL check proves time is frozen again, not merely left at 0.
		Time.timeScale = 1;
		Game.ChangeState(GameManager.GameState.LEVELFAIL);
		Assert.Equal(0, Time.timeScale);
		Assert.Same(Game.sounds[(int)GameManager.SoundState.LEVELFAILSOUND], source.lastOneShot);
	}

	[Fact]
	public void LoadingLoadsTheMissionsSceneHalfASecondLater() {
		Do("click PLAY", "click PLAY");
		Assert.Equal(1, Count("Loading(Clone)"));
		Assert.False(UserPrefs.isTutorialCompleted);
		// Still LOADING at 0.4 s and the scene loaded by 0.6 s, which brackets the half-second
		// delay.
		Do("wait 0.4");
		Assert.Equal(GameManager.GameState.LOADING, State);
		Do("wait 0.2");
		Assert.Equal("SubWay", Application.loadedLevelName);

		// Loading mission 4 marks the tutorial completed as soon as the state changes, and it
		// loads a different scene after its delay.
		UserPrefs.currentMissionNo = 4;
		Game.ChangeState(GameManager.GameState.LOADING);
		Assert.True(UserPrefs.isTutorialCompleted);
		Do("wait 0.6");
		Assert.Equal("cop_simulator_01", Application.loadedLevelName);
	}

	[Fact]
	public void BackButtonInTheMenus() {
		Do("click PLAY", "key Escape");
		Assert.Equal(GameManager.GameState.MAINMENU, State);
		Assert.Equal(1, Count("MainMenu(Clone)"));
		// Escape from the store goes to the main menu, not back to the missions screen, so PLAY is
		// needed again.
		Do("click PLAY", "click STORE", "key Escape");
		Assert.Equal(GameManager.GameState.MAINMENU, State);
		Assert.Equal(0, Count("StoreMenu(Clone)"));

		Do("click PLAY");
		Assert.Equal(GameManager.GameState.MISSIONSSCREEN, State);
		Game.ChangeState(GameManager.GameState.LEVELSETTINGS);
		Do("wait 0.1", "key Escape");
		Assert.Equal(0, Count("SettingsScreen(Clone)"));
		Game.ChangeState(GameManager.GameState.OUTOFCASH);
		Do("wait 0.1", "key Escape");
		Assert.Equal(0, Count("OutOfCashScreen(Clone)"));

		// On the main menu Escape has no screen to return to and requests a quit instead.
		Game.ChangeState(GameManager.GameState.MAINMENU);
		Assert.False(Engine.QuitRequested);
		Do("key Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void BackButtonPausesResumesAndLeavesAFailedMission() {
		Play();
		Do("key Escape");
		Assert.Equal(GameManager.GameState.PAUSED, State);
		Assert.Equal(0, Time.timeScale);
		Do("key Escape");
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Assert.Equal(1, Time.timeScale);

		// Back from the failure screen loads the menu scene, leaves no HUD or failure clone
		// behind, lands on the missions screen and restores time.
		Game.ChangeState(GameManager.GameState.LEVELFAIL);
		Do("wait 0.1");
		BackToTheMenus();
		Assert.Equal(Constants.SCENE_MENU, Application.loadedLevelName);
		Assert.Equal(0, Count("HUD(Clone)") + Count("MissionFailed(Clone)"));
		Assert.Equal(GameManager.GameState.MISSIONSSCREEN, State);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BackButtonAfterAMissionOpensTheRatePromptEveryThirdTime() {
		Play();
		Game.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		Do("wait 0.1");
		BackToTheMenus();
		Assert.Equal(1, Game.RateUsCount);
		Assert.Equal(Constants.SCENE_MENU, Application.loadedLevelName);
		Assert.Equal(0, Count("HUD(Clone)") + Count("MissionComplete(Clone)"));
		Assert.Equal(1, Time.timeScale);

		// Already on the missions screen, so a single PLAY starts loading.
		Do("click PLAY", "wait 2", "click TAP");
		// With the count at 2 the next back is the third one, which opens RATEUS after the
		// gameplay screens close, rather than the menus; a further back then reaches them.
		Game.RateUsCount = 2;
		Game.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		Do("wait 0.1", "key Escape", "wait 0.1");
		Assert.Equal(GameManager.GameState.RATEUS, State);
		Assert.Equal(0, Count("HUD(Clone)") + Count("MissionComplete(Clone)"));
		Assert.Equal(1, Count("RateUsScreen(Clone)"));
		BackToTheMenus();
		Assert.Equal(Constants.SCENE_MENU, Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SubMenuManagerSwitchesDestroysAndShowsTheBackground() {
		SubMenuManager subMenus = SingeltonBase<SubMenuManager>.Instance;
		subMenus.SwitchMenu(GameManager.GameState.STORE);
		Assert.False(Host.Screens().ContainsKey("MAINMENU"));
		Do("wait 0.1");
		Assert.Equal(0, Count("MainMenu(Clone)"));
		Assert.Equal(1, Count("StoreMenu(Clone)"));

		// A state with no open screen is accepted without effect; only the STORE call removes the
		// store.
		subMenus.DestoryPreviousMenu(GameManager.GameState.RATEUS);
		subMenus.DestoryPreviousMenu(GameManager.GameState.STORE);
		Do("wait 0.1");
		Assert.Equal(0, Count("StoreMenu(Clone)"));

		// Asking twice for LEVELFAIL still leaves one failure screen, and it freezes time.
		subMenus.SwitchMenu(GameManager.GameState.LEVELFAIL);
		Do("wait 0.1");
		subMenus.SwitchMenu(GameManager.GameState.LEVELFAIL);
		Do("wait 0.1");
		Assert.Equal(1, Count("MissionFailed(Clone)"));
		Assert.Equal(0, Time.timeScale);

		// EnableBackground finds this object by its tag, enables its UITexture and flattens its z,
		// so (1, 2, 3) becomes (1, 2, 0).
		GameObject background = new GameObject("Background");
		background.tag = "SubMenuBackground";
		background.transform.position = new Vector3(1, 2, 3);
		UITexture texture = background.AddComponent<UITexture>();
		texture.enabled = false;
		subMenus.EnableBackground();
		Assert.True(texture.enabled);
		Assert.Equal(new Vector3(1, 2, 0), background.transform.position);
	}

	[Fact]
	public void RewardedAdResultsPayOrOpenThePopups() {
		Do("click PLAY");
		int cash = UserPrefs.totalCash;
		Advertisement.nextResult = ShowResult.Skipped;
		// This first FREECASH leaves the missions screen in place; only the next click shows the
		// Skipped result.
		Do("click FREECASH");
		Assert.Equal(GameManager.GameState.MISSIONSSCREEN, State);

		// Cleared so the log checks below see only the ad events that follow.
		Engine.Log.Clear();
		Do("click FREECASH");
		Assert.Equal(GameManager.GameState.NOREWARD, State);
		Assert.Equal(1, Count("NoRewardPopup(Clone)"));
		Assert.Contains("GA design event: RewardedVideos:Failed", Engine.Log);
		Assert.Equal(cash, UserPrefs.totalCash);

		Advertisement.nextResult = ShowResult.Finished;
		// A Finished result shown directly through the helper pays rewardedCashAmount on top of
		// the earlier cash and opens RewardPopup.
		UnityAdsHelper.ShowAd("rewardedVideoZone");
		Assert.Equal(GameManager.GameState.REWARDEDVIDEO, State);
		Assert.Equal(1, Count("RewardPopup(Clone)"));
		Assert.Contains("GA design event: RewardedVideos:Success", Engine.Log);
		Assert.Equal(cash + Constants.rewardedCashAmount, UserPrefs.totalCash);
	}
}
