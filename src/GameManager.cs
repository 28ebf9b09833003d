using UnityEngine;

/// <summary>
/// Keeps the game state and plays the sound states; a state change switches the menu screens.
/// Starts the menus at launch and again when the menu scene is loaded after a mission.
/// </summary>
public class GameManager : SingeltonBase<GameManager> {

	public enum GameState
	{
		MAINMENU,
		LOADING,
		MISSIONSSCREEN,
		LEVELSETTINGS,
		STORE,
		UNLOCKMISSION,
		OUTOFCASH,
		GAMEPLAY,
		THANKYOU,
		RATEUS,
		BUYWEAPON,
		LEVELUP,
		LEVELCOMPLETE,
		LEVELFAIL,
		PAUSED,
		BANKSCREEN,
		BUYEQUIPMENT,
		BUYPACKAGE,
		BUYCASH,
		MISSIONSTART,
		REWARDEDVIDEO,
		NOREWARD,
		LEVELEXIT,
		REFILLENERGY,
		INVENTORYSCREEN,
		LASTBULLETANIMATION
	};

	public enum SoundState
	{
		BUTTONCLICKSOUND,
		GAMEPLAYSOUND,
		LEVELSUCCESSSOUND,
		LEVELFAILSOUND,
		ARROW_BLINK,
		ENEMYDEATHSOUND
	};

	public static bool isGameOver = false;

	/// <summary>
	/// One clip per SoundState, in the enum's order; a state without a clip plays nothing.
	/// </summary>
	public AudioClip[] sounds = new AudioClip[0];

	public int RateUsCount = 0;

	GameState currentGameState = GameState.MAINMENU;
	GameState previousGameState = GameState.MAINMENU;

	void Start() {
		// A copy brought by a reloaded menu scene is destroyed by Awake and starts nothing.
		if(Instance != this)
			return;

		SingeltonBase<MenuManager>.Instance.StartMenu();
	}

	void OnLevelWasLoaded(int level) {
		if(Instance != this || Application.loadedLevelName != Constants.SCENE_MENU)
			return;

		// Back from a mission or a menu screen that reloads the scene: the screens registered went
		// with the scene, and the missions screen opens, sliding on when the mission was won.
		SetCurrentGameState(GameState.MISSIONSSCREEN);
		SingeltonBase<MenuManager>.Instance.Deregister(GameState.MISSIONSSCREEN);
		SingeltonBase<MenuManager>.Instance.destroysAllScreensIfMajor(GameState.MISSIONSSCREEN);
		UserPrefs.animateMissionScreen = UserPrefs.isMissionCompleted;
		SingeltonBase<MenuManager>.Instance.StartMenu();
	}

	public GameState GetCurrentGameState() {
		return currentGameState;
	}

	public GameState GetPreviousGameState() {
		return previousGameState;
	}

	/// <summary>
	/// Sets the state without switching any screen.
	/// </summary>
	public void SetCurrentGameState(GameState state) {
		currentGameState = state;
	}

	public void ChangeState(GameState state) {
		// Asking again for the current state keeps the previous one, so the screen of the current
		// state stays registered and is not opened twice.
		if(state != currentGameState) {
			previousGameState = currentGameState;
			currentGameState = state;
		}

		SingeltonBase<MenuManager>.Instance.destroysAllScreensIfMajor(state);
		SingeltonBase<MenuManager>.Instance.SwitchMenu(state);
	}

	public void ChangeState(SoundState state) {
		if(UserPrefs.isSoundEnabled && (int)state < sounds.Length && sounds[(int)state] != null) {
			GetComponent<AudioSource>().PlayOneShot(sounds[(int)state]);
		}
	}

	public void ChangeState(SoundState soundState, GameState state) {
		ChangeState(soundState);
		ChangeState(state);
	}

	/// <summary>
	/// Spends the energy and saves it when there is enough; returns whether it did.
	/// </summary>
	public bool SubtractEnergy(int cost) {
		if(UserPrefs.energy < cost)
			return false;

		UserPrefs.energy -= cost;
		UserPrefs.Save();
		return true;
	}

	public void SubmitAchievement() {
		Social.ReportProgress(Constants.ACIDSUPPORTER, 100.0, (bool success) => {
			Debug.Log("Achievement " + Constants.ACIDSUPPORTER + " reported: " + success);
		});
	}
}
