// Stand-in for the Unity engine: the frame loop, the scene list, script messages and the host's controls (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		const float FixedStep = 0.02f, Epsilon = 1e-4f;

		public static bool QuitRequested;
		public static List<string> Log = new List<string>();
		public static IEnumerable<GameObject> Objects { get { return scene.ToArray(); } }

		internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static Dictionary<Tuple<Type, string, bool>, MethodInfo> methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();
		static int frameCount, pendingLevel = -1;
		static AsyncOperation pendingOperation;
		static bool loadedOnce;
		static float fixedTime;

		public static void Reset()
		{
			foreach (GameObject go in scene)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			scene.Clear();
			behaviours.Clear();
			destroys.Clear();
			invokes.Clear();
			coroutines.Clear();
			keys.Clear();
			nextKeys.Clear();
			scenes.Clear();
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = fixedTime = 0;
			Time.timeScale = 1;
			QuitRequested = loadedOnce = false;
			Application.loadedLevel = pendingLevel = -1;
			Application.loadedLevelName = null;
			pendingOperation = null;
		}

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void PressKey(KeyCode key) { nextKeys.Add(key); }

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - Epsilon));
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			try { Loop(); }
			finally { keys = new HashSet<KeyCode>(); }
		}

		static void Loop()
		{
			frameCount++;
			keys = nextKeys;
			nextKeys = new HashSet<KeyCode>();
			Time.unscaledDeltaTime = FrameTime;
			Time.realtimeSinceStartup += FrameTime;
			float delta = Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += delta;

			foreach (MonoBehaviour m in behaviours.ToArray()) if (Running(m)) Begin(m);

			for (fixedTime += delta; fixedTime >= FixedStep - Epsilon; fixedTime -= FixedStep)
			{
				Time.deltaTime = FixedStep;
				Each("FixedUpdate");
				Physics.Step(FixedStep);
			}
			Time.deltaTime = delta;
			Each("Update");

			foreach (Invocation i in invokes.OrderBy(i => i.due).ToArray())
			{
				if (i.owner && i.due > Time.time + Epsilon) continue;
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method, null, false);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (c.frame != frameCount && c.Ready()) Step(c);
			}

			Each("LateUpdate");

			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value > Time.time + Epsilon) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level, pendingOperation);
			}
		}

		static bool Running(MonoBehaviour m) { return m && m.enabled && m.gameObject.activeInHierarchy; }

		static void Begin(MonoBehaviour m)
		{
			if (m.started) return;
			m.started = true;
			Call(m, "Start", null, false);
		}

		// Start runs once before a behaviour's first message of the frame loop.
		static void Each(string message)
		{
			foreach (MonoBehaviour m in behaviours.ToArray())
			{
				if (!Running(m)) continue;
				Begin(m);
				if (Running(m)) Call(m, message, null, false);
			}
		}

		// A method of the script (public or not, its own or a base class's), found once per type.
		static MethodInfo Method(Type type, string name, bool hasValue)
		{
			var key = Tuple.Create(type, name, hasValue);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name != name || count > (hasValue ? 1 : 0)) continue;
					if (found == null || count == 1) found = m;
				}
			}
			return methods[key] = found;
		}

		// Calls a script's message; an exception is logged and the frame goes on, as in Unity.
		internal static void Call(MonoBehaviour m, string name, object value, bool hasValue)
		{
			MethodInfo method = Method(m.GetType(), name, hasValue);
			if (method == null) return;
			try
			{
				object result = method.Invoke(m, method.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator) m.StartCoroutine((IEnumerator)result);
			}
			catch (Exception e)
			{
				Report(e is TargetInvocationException ? e.InnerException : e, m, name);
			}
		}

		static void Report(Exception e, MonoBehaviour m, string where)
		{
			Debug.Log(e.GetType().Name + ": " + e.Message + " (" + m.GetType().Name + "." + where + ")");
		}

		// Runs a coroutine until it waits: null for the next frame, WaitForSeconds, an AsyncOperation,
		// another Coroutine; a nested IEnumerator runs as a part of it.
		internal static void Step(Coroutine c)
		{
			c.frame = frameCount;
			while (c.stack.Count > 0)
			{
				IEnumerator routine = c.stack.Peek();
				try
				{
					if (!routine.MoveNext()) { c.stack.Pop(); continue; }
				}
				catch (Exception e)
				{
					Report(e, c.owner, "coroutine");
					break;
				}
				if (routine.Current is IEnumerator) { c.stack.Push((IEnumerator)routine.Current); continue; }
				c.wait = routine.Current;
				if (c.wait is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.wait).seconds;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null) return;
			if (!m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake", null, false);
			}
			if (Running(m)) Call(m, "OnEnable", null, false);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (!go.prefab && go && go.activeInHierarchy != was) Broadcast(go, !was);
		}

		// Awake/OnEnable or OnDisable through a hierarchy that became active or inactive; an inactive
		// object's coroutines stop.
		internal static void Broadcast(GameObject go, bool on)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || !m) continue;
				if (on) Wake(m);
				else
				{
					coroutines.RemoveAll(r => r.owner == m);
					if (m.enabled && m.awoken) Call(m, "OnDisable", null, false);
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) Broadcast(t.gameObject, on);
		}

		/// <summary>
		/// Unlike Unity, this stub sends no OnDestroy, only OnDisable when the behaviour was
		/// enabled and active. A Transform is skipped silently here, while Unity logs an error.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (!o || c is Transform || go != null && go.prefab) return;
			if (c != null)
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.enabled && m.awoken && c.gameObject.activeInHierarchy) Call(m, "OnDisable", null, false);
				c.gameObject.components.Remove(c);
				Forget(c);
				return;
			}
			if (go == null) { o.destroyed = true; return; }
			if (go.activeInHierarchy) Broadcast(go, false);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			Forget(go);
		}

		static void Forget(GameObject go)
		{
			go.destroyed = true;
			scene.Remove(go);
			foreach (Component c in go.components) Forget(c);
			foreach (Transform t in go.transform.children) Forget(t.gameObject);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
		}

		// A load happens at the end of the frame (from the host, at the end of the next one).
		internal static bool RequestLoad(string name, int index, AsyncOperation operation)
		{
			if (name != null) index = scenes.FindIndex(s => s.Key == name);
			if (index < 0 || index >= scenes.Count)
			{
				Debug.Log("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			pendingLevel = index;
			pendingOperation = operation;
			return true;
		}

		static void Load(int index, AsyncOperation operation)
		{
			foreach (GameObject go in scene.ToArray())
				if (go && go.transform.parent == null && !go.kept && (go.hideFlags & HideFlags.DontSave) == 0) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			scenes[index].Value();
			if (operation != null) operation.isDone = true;
			if (loadedOnce)
				foreach (MonoBehaviour m in behaviours.ToArray())
					if (m && m.gameObject.activeInHierarchy) Call(m, "OnLevelWasLoaded", index, true);
			loadedOnce = true;
		}
	}
}
