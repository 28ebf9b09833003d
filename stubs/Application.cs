// Stand-in for the Unity engine: time, input, levels, coroutine waits and the log (Time, Input, Application, Debug).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		// Scaled seconds; in FixedUpdate deltaTime is the fixed step.
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		// Unscaled, for code that runs while the game is frozen.
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		// True in the frame in which the host pressed the key.
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index) { Engine.RequestLoad(null, index, null); }
		public static void LoadLevel(string name) { Engine.RequestLoad(name, -1, null); }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation operation = new AsyncOperation();
			return Engine.RequestLoad(levelName, -1, operation) ? operation : null;
		}

		public static void Quit() { Engine.QuitRequested = true; }

		// There is no browser here: the address is logged.
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public class YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;

		internal bool Ready()
		{
			if (wait is WaitForSeconds) return Time.time >= resumeAt - 1e-4f;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Console.WriteLine(line);
			Engine.Log.Add(line);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
