/*
 * Checks how the game starts. The menus scene opens the main menu. Program.Main is then fed a
 * command script on standard input while standard output is captured, and it must print the HUD
 * labels and finish back on the main menu.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTest : World {

	[Fact]
	public void LoadingTheMenusSceneOpensTheMainMenu() {
		Assert.Equal(GameManager.GameState.MAINMENU, Game.GetCurrentGameState());
		Assert.Equal("MainMenu(Clone)", Host.Screens()["MAINMENU"].name);
		Assert.Equal(0, Menus.currentMenu);
	}

	[Fact]
	public void TheStartPrintsTheLabelsAndEndsWhenTheScriptsQuit() {
		Engine.Reset();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The script plays into a mission and prints its labels. It then aborts to the menu, goes
		// home, and ends with Escape and state, so the last printed line reports the main menu.
		Console.SetIn(new StringReader("click PLAY\nclick PLAY\nwait 2\nclick TAP\nlabels\nkey Escape\nclick ABORT\nwait 0.1\nclick HOME\nkey Escape\nstate\n"));
		try {
			Program.Main();
		} finally {
			// Restored in finally so a throwing Main leaves later tests writing to the real
			// console.
			Console.SetOut(console);
		}
		Assert.Contains("HUD(Clone)/enemiesLabel = 4\n", output.ToString());
		Assert.Contains("HUD(Clone)/Timer = 9:59\n", output.ToString());
		Assert.EndsWith("> key Escape: state MAINMENU; screens: MAINMENU=MainMenu(Clone)\n", output.ToString());
	}
}
