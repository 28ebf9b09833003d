using Xunit;

public class StartTest : World {

	[Fact]
	public void LoadingTheMenusSceneOpensTheMainMenu() {
		Assert.Equal(GameManager.GameState.MAINMENU, Game.GetCurrentGameState());
		Assert.Equal("MainMenu(Clone)", Host.Screens()["MAINMENU"].name);
		Assert.Equal(0, Menus.currentMenu);
	}
}
