namespace MenuManagerEnums
{
	/// <summary>
	/// The managers that register their screens with MenuManager.register.
	/// </summary>
	public enum MenuManager
	{
		MainMenuManager,
		MissionsMenuManager,
		StoreMenuManager,
		MissionStartMenuManager,
		MissionCompleteMenuManager,
		MissionFailMenuManager,
		PauseMenuManager,
		RateUsMenuManager,
		SettingsMenuManager,
		OutOfCashMenuManager,
		HUDMENUMANAGER,
		PlaceholderScreen
	};
}
