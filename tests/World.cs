using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does, with a new player's progress in a fresh folder.
/// </summary>
public abstract class World : IDisposable {

	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());

	protected World() {
		Directory.CreateDirectory(prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefs);
		Engine.Reset();
		typeof(UserPrefs).TypeInitializer.Invoke(null, null);
		Time.timeScale = 1;
		Host.Start();
	}

	protected static GameManager Game { get { return SingeltonBase<GameManager>.Instance; } }
	protected static MenuManager Menus { get { return SingeltonBase<MenuManager>.Instance; } }

	protected static void Do(params string[] events) {
		foreach(string e in events)
			Assert.True(Host.Event(e), e);
	}

	public void Dispose() {
		Engine.Reset();
		Directory.Delete(prefs, true);
	}
}
