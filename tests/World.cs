using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
		NewPlayer();
		Time.timeScale = 1;
		Host.Start();
	}

	static Dictionary<FieldInfo, object> newPlayer;

	// UserPrefs is read once a process, so each test puts back the new player's values.
	static void NewPlayer() {
		FieldInfo[] fields = typeof(UserPrefs).GetFields(BindingFlags.Public | BindingFlags.Static);
		if(newPlayer == null)
			newPlayer = fields.ToDictionary(f => f, f => f.GetValue(null));
		foreach(FieldInfo f in fields) {
			object value = newPlayer[f];
			f.SetValue(null, value is Array ? ((Array)value).Clone() : value);
		}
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
