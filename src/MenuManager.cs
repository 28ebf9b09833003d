/*
 * Keeps one screen object per game state and drives menu screens from GameManager's state changes.
 * The dictionary is keyed by the state's name, and each value list holds a MenuManagerEnums value
 * at index 0 and the screen GameObject at index 1. register files a screen under whatever state is
 * current. SwitchMenu destroys the previous screen unless it belongs to a major state, then loads
 * the prefab for the new state from Resources only when nothing is registered for the current
 * state. The Escape key goes through BackButtonHandling, and most remaining methods fetch the
 * GAMEPLAY entry and forward calls to its HudMenuManager, so a HUD must be registered before they
 * run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base class gives the static Instance used everywhere as
/// SingeltonBase&lt;MenuManager&gt;.Instance, and its Awake calls DontDestroyOnLoad, so this object
/// and its dictionary outlive the loads of "MenusScene", "SubWay" and "cop_simulator_01".
/// </summary>
public class MenuManager : SingeltonBase<MenuManager> {

	/// <summary>
	/// Holds the scene load started in LoadScene so the coroutine can yield on it until loading
	/// finishes.
	/// </summary>
	AsyncOperation async;
	/// <summary>
	/// Index into MenusArray, read by ChangeState, SwitchNextMenu, SwitchPreviousMenu and
	/// ReloadCurrentMenu, and set to 0 or 1 by StartMenu and to 0 when SwitchMenu enters MAINMENU.
	/// </summary>
	public int currentMenu;

	/// <summary>
	/// Indexed by mission number minus one in LoadScene, so mission 1 reads element 0; a true entry
	/// loads the "SubWay" scene instead of "cop_simulator_01".
	/// </summary>
	public bool[] IsLevelInSubWay;

	/// <summary>
	/// The array of all the menu prefabs
	/// </summary>
	public GameObject[] MenusArray;

	/// <summary>
	/// Key is GameState.ToString(), such as "GAMEPLAY"; a state holds at most one entry at a time.
	/// </summary>
	Dictionary<string,List<object>> dictionary = new Dictionary<string, List<object>>();

	/// <summary>
	/// UNITY ADS status
	/// </summary>
	public enum UnityAdStatus
	{
		LOADED,
		DISPLAYED,
		FINISHED,
		SKIPPED,
		FAILED
	};

	/***
   * Start: Initialization 
  */
	void Start() {

	}

	/// <summary>
	/// Polls Escape once per frame, which Unity also raises for the Android back button.
	/// </summary>
	void Update() {

		if(Input.GetKeyDown(KeyCode.Escape)) {

			BackButtonHandling();
		}
	}

	/***
   * Start the Menus screen
  */

	public void StartMenu() {

		//Check if the game state is in the main menu screen state
		if( SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU) {

			//Instantiate the Main menu prefab
			Instantiate(Resources.Load("Menus_/MainMenu"));
			// This index has to match the MainMenu prefab's slot in MenusArray, because
			// ChangeState parses the name stored at that slot.
			currentMenu = 0; // MainMenu
		}
		else if( SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.MISSIONSSCREEN) {

			//Instantiate the mission selection menu
			Instantiate(Resources.Load("Menus_/MissionsScreen"));
			currentMenu = 1; // MissionScreen
		}

	}

	/// <summary>
	/// The index moves forward before ChangeState so the state is parsed from the next prefab's
	/// name; the old menu is then found by a tag equal to the previous prefab's name. From 0 this
	/// parses MenusArray[1].name and destroys the object tagged MenusArray[0].name.
	/// FindGameObjectWithTag throws when the tag is not defined in the project, so each prefab name
	/// must also exist as a tag.
	/// </summary>
	public void SwitchNextMenu() {

		currentMenu++;
		ChangeState();
		GameObject.Destroy(GameObject.FindGameObjectWithTag(MenusArray[currentMenu-1].name));
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// At index 0 the index stays at 0, ChangeState sets the same state again, and the object
	/// tagged MenusArray[1].name is still destroyed.
	/// </summary>
	public void SwitchPreviousMenu() {

		if(currentMenu > 0)
			currentMenu--;

		ChangeState();
		GameObject.Destroy(GameObject.FindGameObjectWithTag(MenusArray[currentMenu+1].name));
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Destroy only takes effect at the end of the frame, so for that frame the old copy and the
	/// new instance exist together.
	/// </summary>
	public void ReloadCurrentMenu() {

		// Destroys the current menu, found by its tag, and builds it again.
		GameObject.Destroy(GameObject.FindGameObjectWithTag(MenusArray[currentMenu].name));
		Resources.UnloadUnusedAssets();
		GameObject.Instantiate(MenusArray[currentMenu]);
	}

	public void ChangeState() {

		// Turns the prefab name into a state by upper-casing it, for example "MissionsScreen"
		// becomes MISSIONSSCREEN. A name that matches no GameState member makes Enum.Parse throw
		// ArgumentException.
		GameManager.GameState state = (GameManager.GameState)GameManager.GameState.Parse(typeof(GameManager.GameState), MenusArray[currentMenu].name.ToUpper());

		//Updates the current menu state in the Game manager
		switch(state) {

			case GameManager.GameState.MAINMENU :
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				break;
			case GameManager.GameState.LOADING :
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
				break;
			case GameManager.GameState.MISSIONSSCREEN :
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MISSIONSSCREEN);
				break;
		}
	}

	/// <summary>
	/// Forwards the state change without naming a sound.
	/// </summary>
	public void ChangeState(GameManager.GameState state) {

		SingeltonBase<GameManager>.Instance.ChangeState(state);
	}

	public void PurchaseProductResult(string package, bool result) {

		Debug.Log("enter in purchase " + result);
		// Only a successful purchase moves to THANKYOU; a failed one is only logged.
		if(result) {

			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.THANKYOU);
		}
	}

	/// <summary>
	/// Coroutine started by SwitchMenu on entering LOADING, with a wait of 0.5 seconds. It shows
	/// the Loading prefab, waits in scaled time, and sets GAMEPLAY before it starts loading the
	/// level scene.
	/// </summary>
	public IEnumerator LoadScene(float waitTime) {

		Instantiate(Resources.Load("Menus_/Loading"));

		yield return new WaitForSeconds(waitTime);

		//Set the game state to Gameplay state
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.GAMEPLAYSOUND, GameManager.GameState.GAMEPLAY);

		//Proceed to the actual game playing part
		if(IsLevelInSubWay[UserPrefs.currentMissionNo - 1])
		{
			// UserPrefs.currentMissionNo must lie between 1 and the array length. For example,
			// mission 3 reads IsLevelInSubWay[2].
			async = Application.LoadLevelAsync("SubWay");
		}
		else
		 async = Application.LoadLevelAsync("cop_simulator_01");

		// Yielding the AsyncOperation pauses the coroutine until the scene has finished loading;
		// nothing runs after it.
		yield return async;
	}

	/// <summary>
	/// Back buttons the handling.
	/// </summary>
	public void BackButtonHandling() {

		// Requires a screen registered for the current state. Without one, the indexer throws
		// KeyNotFoundException before the switch, so that back press does nothing else.
		List<object> screenItems = dictionary[SingeltonBase<GameManager>.Instance.GetCurrentGameState().ToString()];
		// Only the cases that close their own screen use this reference.
		GameObject screen = screenItems[1] as GameObject;
		
		//Updates the current menu state in the Game manager
		switch( SingeltonBase<GameManager>.Instance.GetCurrentGameState()) {

			case GameManager.GameState.LEVELSETTINGS :
				// The state is set to itself only to play the click; this case destroys the
				// settings screen directly.
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
				GameObject.Destroy(screen);
				break;

			case GameManager.GameState.MISSIONSSCREEN :
				// Goes back one step through MenusArray and destroys the missions menu by tag.
				SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
				break;

			case GameManager.GameState.MAINMENU :
				// Application.Quit has no effect inside the Unity Editor.
				Application.Quit();
				break;

			case GameManager.GameState.STORE :
				// The store and bank screens both lead back to the main menu.
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				break;

			case GameManager.GameState.UNLOCKMISSION :
				// Loaded directly: this state's screen is still registered, so InstantiateMenuScreen
				// would skip it. The scene load result is not kept, so nothing waits on it.
				Instantiate(Resources.Load("Menus_/Loading"));
				Application.LoadLevelAsync("MenusScene");
				break;
			
			case GameManager.GameState.OUTOFCASH :
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.OUTOFCASH);
				GameObject.Destroy(screen);
				break;

			case GameManager.GameState.GAMEPLAY :
				// During play, back pauses the game; SwitchMenu then freezes time and shows the
				// pause screen.
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSED);
				break;


			case GameManager.GameState.THANKYOU :
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.THANKYOU);
				GameObject.Destroy(screen);
				break;

			case GameManager.GameState.RATEUS:
				GameObject.Destroy(screen);
				Instantiate(Resources.Load("Menus_/Loading"));
				Application.LoadLevelAsync("MenusScene");
				// Result screens are shown with Time.timeScale at 0, so the scale is reset to 1
				// before the menus scene runs.
				Time.timeScale = 1.0f;
				break;

			case GameManager.GameState.BUYWEAPON :
				GameObject.Destroy(screen);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				// The earlier state is restored with SetCurrentGameState instead of ChangeState,
				// after a click played through the sound-only overload.
				SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				break;

			case GameManager.GameState.LEVELUP :
				GameObject.Destroy(screen);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				SingeltonBase<GameManager>.Instance.SetCurrentGameState(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				break;

			case GameManager.GameState.LEVELCOMPLETE:

				//to fix nevigation issue when pauses are closed
				// The GAMEPLAY entry's screen (the HUD) is destroyed with the result screen.
				GameObject.Destroy(dictionary[GameManager.GameState.GAMEPLAY.ToString()][1] as GameObject);

				// The counter rises on every back press from the level-complete screen. Counts 3,
				// 6, 9 and so on go to RATEUS while UserPrefs.isRatesUS is false; other counts
				// return to the menus scene. For example, counts 1 and 2 return, and count 3 asks
				// for a rating.
				SingeltonBase<GameManager>.Instance.RateUsCount++;
				if(SingeltonBase<GameManager>.Instance.RateUsCount % 3 == 0 && UserPrefs.isRatesUS == false)
				{
				     SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.RATEUS);
				}else
				{
				//Load the Menu Scene which contains all the menu prefabs
					GameObject.Destroy(screen);
				    Instantiate(Resources.Load("Menus_/Loading"));
				    Application.LoadLevelAsync("MenusScene");
				     Time.timeScale = 1.0f;
			    }

				Resources.UnloadUnusedAssets();
				// Set in both branches, including when the rating screen is shown.
				UserPrefs.isMissionCompleted = true;
				break;

			case GameManager.GameState.LEVELFAIL:
				GameObject.Destroy(screen);

				//to fix nevigation issue when pauses are closed
				// As in LEVELCOMPLETE, the GAMEPLAY entry's screen (the HUD) goes too.
				GameObject.Destroy(dictionary[GameManager.GameState.GAMEPLAY.ToString()][1] as GameObject);

				//Load the Menu Scene which contains all the menu prefabs
				Instantiate(Resources.Load("Menus_/Loading"));
				Application.LoadLevelAsync("MenusScene");
				Time.timeScale = 1.0f;
				break;

			case GameManager.GameState.PAUSED:
				// Returns to the state that was active before pausing and restores normal time,
				// undoing the 0 set by SwitchMenu.
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
				Time.timeScale = 1.0f;
				break;

			case GameManager.GameState.BANKSCREEN:
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				break;
		}

		// Runs after every back press, including states no case handles.
		Resources.UnloadUnusedAssets ();

	}

	//This function will be used to register gameobjects to the Menu Manager
	//----------------------------------------------------------------------
	public void register(MenuManagerEnums.MenuManager manager, GameObject reference) {
		
		// Index 0 holds the enum value and index 1 the screen; every reader casts index 1, so this
		// order must stay. The key is GameManager's current state, so call this only while that
		// state belongs to this screen.
		List<object> objects = new List<object>();
		objects.Add(manager);
		objects.Add(reference);

		if(!dictionary.ContainsKey(SingeltonBase<GameManager>.Instance.GetCurrentGameState().ToString())) 
		{
			dictionary.Add(SingeltonBase<GameManager>.Instance.GetCurrentGameState().ToString(), objects);
		}else {
			
			// Replaces an existing entry for the state; the object held by the old entry is not
			// destroyed here.
			dictionary.Remove(SingeltonBase<GameManager>.Instance.GetCurrentGameState().ToString());
			dictionary.Add(SingeltonBase<GameManager>.Instance.GetCurrentGameState().ToString(),objects);
		}
	}

	/// <summary>
	/// The only HUD forwarder that catches every exception, so a missing GAMEPLAY entry or
	/// HudMenuManager is ignored here while the other forwarders throw.
	/// </summary>
	public void displayEnemykillCount() {
		
		try  {
			
			List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
			
			GameObject screen = screenItems[1] as GameObject;
			
			//Call the function on the script
			
			screen.GetComponent<HudMenuManager>().UpdateEnemyCountText();
			
		}
		catch(Exception) {
		}
	}
	
	/// <summary>
	/// Same pattern as the other HUD forwarders: GAMEPLAY entry, index 1 as GameObject, then a call
	/// on its HudMenuManager. A missing entry throws KeyNotFoundException.
	/// </summary>
	public void BloodAnimation(BloodSpritesEnum.BloodSprites bloodSprite, float maxAlphaValue) {

		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		//Call the function on the script
		
		screen.GetComponent<HudMenuManager>().displayDamageIndicatorSprite(bloodSprite, maxAlphaValue);
	}

	/// <summary>
	/// Reads the static MissionManager.LastBullet and does not touch the dictionary.
	/// </summary>
	public bool isLastbullet() {
		return MissionManager.LastBullet;
	}

	public void setShieldSprite() {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		//Call the function on the script
		
		screen.GetComponent<HudMenuManager>().setShieldSprite();
	}
	
	public void levelEnd() {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		//Call the function on the script
		
		screen.GetComponent<HudMenuManager>().levelEnd();
	}
	
	public void displayDeathSprite() {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		//Call the function on the script
		
		screen.GetComponent<HudMenuManager>().displayDeathSprite();
	}
	
	/// <summary>
	/// The flag chooses between showing and hiding the medical kit tutorial on the HUD.
	/// </summary>
	public void MedicalKitTutorial(bool show) {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		//Call the function on the script
		
		if(show) {
			screen.GetComponent<HudMenuManager>().showMedicalKitTutorial();
		}else
		{
			screen.GetComponent<HudMenuManager>().hideMedicalKitTutorial();
			
		}
	}

	public void bloodAnimation () {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		//Call the function on the script
		
		screen.GetComponent<HudMenuManager>().bloodAnimate();
	}
	
	/// <summary>
	/// Passes the kit number through to the HUD's RefillHealth.
	/// </summary>
	public void RefelHealth(int healthKitNo) {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		//Call the function on the script
		
		screen.GetComponent<HudMenuManager>().RefillHealth(healthKitNo);
	}
	
	public void setHealthBar(float healthDif) {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		//Call the function on the script
		
		screen.GetComponent<HudMenuManager>().setHealthBar(healthDif);
	}
	
	/// <summary>
	/// Both counts go to the HUD unchanged; this method does no arithmetic on them.
	/// </summary>
	public void updateBulletCountText(int totalBullets, int remainingBullets) {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		//Call the function on the script
		
		screen.GetComponent<HudMenuManager>().UpdateBulletCountText(totalBullets,remainingBullets);
	}

	public void showHeadShot() {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().ShowHeadShot();
	}
	
	public void DisablePlayerControls(bool isDisableCamera) {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;

		screen.GetComponent<HudMenuManager>().DisablePlayerControls(isDisableCamera);
	}

	public void HideInstructionLabelText(float time) {

		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().HideInstructionLabelText(time);

	}
	
	/// <summary>
	/// The text and the visibility flag go to the HUD together in one call.
	/// </summary>
	public void showObjectiveComplete(string ObjectiveCompeletionText, bool isShow) {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().ShowObjectiveComplete(ObjectiveCompeletionText, isShow);
	}
	
	public void showText(string text) {
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().showText(text);
	}
	
	public void activeActionButton(TriggerSuccessFailureController triggerSuccessFailureController) {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().ActiveActionButton(triggerSuccessFailureController);
	}
	
	public void disableControlsOnLevelEnd() {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().DisableControlsOnLevelEnd();
	}
	
	public void deactivateBloodSprites() {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().deactivateBloodSprites();
	}

	public void releasePlayerTouches() {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().ReleasePlayerTouches();
	}

	public void showHideFlashBackTimer(bool isShow) {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().ShowHideFlashBackTimer(isShow);
	}

	public void hideTriggerStatusDialog() {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().HideTriggerStatusDialog();
	}

	public void showTriggerStatusDialog() {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().showTriggerStatusDialog();
	}

	public void showHideAimTarget(bool isShow) {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().ShowHideAimTarget(isShow);
	}

	public void deactivateSkipButton() {
		
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		
		GameObject screen = screenItems[1] as GameObject;
		
		screen.GetComponent<HudMenuManager>().deactivateSkipButton();
	}

	//THis function destroys the menu screen corresponding to the specific game state
	public void destroyScreen(GameManager.GameState menu) {

		// A state with no entry is ignored. DestroyImmediate removes the screen at once instead of
		// at the end of the frame, and Deregister then clears the key so InstantiateMenuScreen
		// will load that screen again.
		if(dictionary.ContainsKey(menu.ToString())) 
		{

			List<object> screenItems = dictionary[menu.ToString()];
			
			GameObject screen = screenItems[1] as GameObject;
			
			GameObject.DestroyImmediate(screen,true);

			Deregister(menu);
			
			Debug.Log("screen destroyed:   " + menu);
		}
	}

	/// <summary>
	/// Refreshes the screen of the previous state: store weapons for STORE, gun status for
	/// MISSIONSSCREEN. Any other previous state only needs an entry to exist and changes nothing.
	/// </summary>
	public void updateStatus() {

		List<object> screenItems = dictionary[SingeltonBase<GameManager>.Instance.GetPreviousGameState().ToString()];
		GameObject screen = screenItems[1] as GameObject;

		if(SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.STORE) {
			screen.GetComponent<StoreMenuStatus>().SetStatusOfWeapons();
		} else if(SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.MISSIONSSCREEN) {
			screen.GetComponent<MissionScreenStatus>().SetGunsStatus();
		}
	}

	/// <summary>
	/// STORE reads from StoreMenuManager; every other previous state is assumed to carry a
	/// MissionsMenuManager on its screen.
	/// </summary>
	public List<object> getValues() {

		List<object> screenItems = dictionary[SingeltonBase<GameManager>.Instance.GetPreviousGameState().ToString()];
		GameObject screen = screenItems[1] as GameObject;

		if(SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.STORE) {
			
			return screen.GetComponent<StoreMenuManager>().getValues();
		} 
		return screen.GetComponent<MissionsMenuManager>().getValues();
	}

	/// <summary>
	/// Only drops the dictionary entry; the screen object is left alone.
	/// </summary>
	public void Deregister(GameManager.GameState state) {

		if(dictionary.ContainsKey(state.ToString())) {

			Debug.Log("unregistered state:  " + state);
			dictionary.Remove(state.ToString());
		}
	}

	/// <summary>
	/// The check uses the current state, not menuName, so a state that already has a registered
	/// screen gets no second copy. For example, in STORE with an entry present, "StoreMenu" is not
	/// loaded again.
	/// </summary>
	public void InstantiateMenuScreen(string menuName) {

		if(!dictionary.ContainsKey(SingeltonBase<GameManager>.Instance.GetCurrentGameState().ToString())) 
		{
			Instantiate(Resources.Load("Menus_/" + menuName));
		}
	}

	/// <summary>
	/// Removes the previous state's screen unless that state is major, then opens the screen for
	/// the new state. Going from GAMEPLAY to PAUSED keeps the HUD, freezes time and loads
	/// PauseScreen; going from PAUSED back to GAMEPLAY destroys the pause screen.
	/// </summary>
	public void SwitchMenu(GameManager.GameState currentGameState) {

		GameManager.GameState menuToDestroy = SingeltonBase<GameManager>.Instance.GetPreviousGameState();
		
		Debug.Log("previous state "+SingeltonBase<GameManager>.Instance.GetPreviousGameState());
		Debug.Log("current state "+currentGameState);

		if(!isMajorScreen(SingeltonBase<GameManager>.Instance.GetPreviousGameState())) {
		  destroyScreen(menuToDestroy);
		  SingeltonBase<MenuManager>.Instance.Deregister(SingeltonBase<GameManager>.Instance.GetPreviousGameState());
		}

		switch(currentGameState) {

			case GameManager.GameState.MAINMENU :
				InstantiateMenuScreen("MainMenu");
				// Resetting to 0 lets SwitchNextMenu step from the main menu to index 1 again.
				currentMenu = 0; // MainMenu, so its PLAY steps to the missions screen again
				break;

			case GameManager.GameState.MISSIONSSCREEN :
				InstantiateMenuScreen("MissionsScreen");
				break;

			case GameManager.GameState.LEVELCOMPLETE :
				Debug.Log("LEVELCOMPLETE.................");
				ModeController.levelCompleteMenu = true;
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND);
				InstantiateMenuScreen("MissionComplete");
				// Scaled time stops while the result screen is shown; BackButtonHandling sets it
				// back to 1.
				Time.timeScale = 0;
				break;

			case GameManager.GameState.LEVELFAIL:
				InstantiateMenuScreen("MissionFailed");
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND);
				Time.timeScale = 0;
				break;
				

			case GameManager.GameState.RATEUS :
				InstantiateMenuScreen("RateUsScreen");
				break;


			case GameManager.GameState.LEVELSETTINGS :
				InstantiateMenuScreen("SettingsScreen");
				break;



			case GameManager.GameState.LEVELUP :
				InstantiateMenuScreen("LevelUpScreen");
				break;

			case GameManager.GameState.BUYEQUIPMENT :
				InstantiateMenuScreen("BuyEquipmentScreen");
				break;

			case GameManager.GameState.UNLOCKMISSION :
				InstantiateMenuScreen("UnlockMissionScreen");
				break;

			case GameManager.GameState.THANKYOU :
				InstantiateMenuScreen("ThankYouScreen");
				break;

			case GameManager.GameState.STORE :
				InstantiateMenuScreen("StoreMenu");
				break;

			case GameManager.GameState.BANKSCREEN:
				InstantiateMenuScreen("BankScreen");
				break;

			case GameManager.GameState.GAMEPLAY:
				ModeController.levelCompleteMenu = false;
				break;

			case GameManager.GameState.PAUSED :
				Time.timeScale = 0;
				InstantiateMenuScreen("PauseScreen");
				break;

			case GameManager.GameState.OUTOFCASH :
				InstantiateMenuScreen("OutOfCashScreen");
				break;

			case GameManager.GameState.BUYWEAPON:
				InstantiateMenuScreen("BuyWeaponScreen");
				break;

			case GameManager.GameState.BUYPACKAGE:
				InstantiateMenuScreen("BuyPackageScreen");
				break;

			case GameManager.GameState.BUYCASH :
				InstantiateMenuScreen("BuyCashScreen");
				break;
			
			case GameManager.GameState.LOADING:

				StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0.5f));
				// Missions 1 and 2 mark the tutorial as not completed, and mission 3 and later
				// mark it completed.
				if(UserPrefs.currentMissionNo < 3) {
					UserPrefs.isTutorialCompleted = false;
				}else {

					UserPrefs.isTutorialCompleted = true;
				}
				break;

			case GameManager.GameState.MISSIONSTART :
				// Calls into the GAMEPLAY HUD, so a HUD must already be registered when
				// MISSIONSTART is entered.
				SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
				InstantiateMenuScreen("MissionStart");
				break;

			case GameManager.GameState.REWARDEDVIDEO :
				InstantiateMenuScreen("RewardPopup");
				break;

			case GameManager.GameState.NOREWARD :
				InstantiateMenuScreen("NoRewardPopup"); 
				break;
		}
	}
	// This mean if the screen is the head etc.. MainMenu, Mission, Items, Characters
	public bool isMajorScreen(GameManager.GameState state) {
		// GAMEPLAY, BANKSCREEN, MAINMENU, MISSIONSSCREEN and STORE are major; every other state
		// returns false.
		bool major = false;
		switch(state) {
		case GameManager.GameState.GAMEPLAY:
			major = true;
			break;
		case GameManager.GameState.BANKSCREEN:
			major = true;
			break;
		case GameManager.GameState.MAINMENU:
			major = true;
			break;
		case GameManager.GameState.MISSIONSSCREEN:
			major = true;
			break;
		case GameManager.GameState.STORE:
			major = true;
			break;
		}
		return major;
	}
	
	public void destroysAllScreensIfMajor(GameManager.GameState state) {
		// Acts only for a major state that has no screen yet. It destroys every registered screen
		// with Destroy, which waits until the end of the frame, and clears the dictionary after
		// the loop so the collection is not changed while it is being enumerated.
		if(isMajorScreen(state) && !dictionary.ContainsKey(state.ToString()))
		{
			foreach(KeyValuePair<string, List<object>> item in dictionary) {
				List<object> screenItems = item.Value;
				GameObject screen = screenItems[1] as GameObject;
				Destroy(screen);
			}
			dictionary.Clear();
		}
	}
	
	public void setAutoManualFire(bool isDown) {
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		GameObject screen = screenItems[1] as GameObject;
		// Writes the HUD's isDown field directly instead of calling a method.
		screen.GetComponent<HudMenuManager>().isDown = isDown;
    }
	public void enablePlayerControles() {
		List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
		GameObject screen = screenItems[1] as GameObject;
		screen.GetComponent<HudMenuManager>().enablePlayerControles();
	}

	public void enableJoyStick() {
		// Unlike most forwarders, the joystick calls first check for a GAMEPLAY entry and do
		// nothing without one.
		if(dictionary.ContainsKey(GameManager.GameState.GAMEPLAY.ToString())) {
			List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
			GameObject screen = screenItems[1] as GameObject;
			screen.GetComponent<HudMenuManager>().enableJoyStick();
		}
	}

	public void disableJoyStick() {
		if(dictionary.ContainsKey(GameManager.GameState.GAMEPLAY.ToString())) {
			List<object> screenItems = dictionary[GameManager.GameState.GAMEPLAY.ToString()];
			GameObject screen = screenItems[1] as GameObject;
			screen.GetComponent<HudMenuManager>().disableJoyStick();
		}
	}

	/// <summary>
	/// Only FAILED and FINISHED are acted on; LOADED, DISPLAYED and SKIPPED are just logged.
	/// </summary>
	public void UpdateUnityAdStatus(UnityAdStatus status) {
		Debug.Log("Unity Ads: Status = " + status);
		switch(status) {
			case UnityAdStatus.FAILED :

				SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedVideos:Failed");
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.NOREWARD);
				break;

			case UnityAdStatus.FINISHED :

				//Add reward cash
				SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedVideos:Success");
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.REWARDEDVIDEO);
				// The reward cash is added after the REWARDEDVIDEO popup has been requested, and
				// only for a finished video.
				UserPrefs.totalCash += Constants.rewardedCashAmount;
				break;
		}
	}
}
