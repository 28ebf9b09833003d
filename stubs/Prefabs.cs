// Stand-in for the Unity engine: prefabs (Resources.Load of the project's plain text prefabs) and Instantiate's copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		// A prefab from Resources/<path>.prefab beside the build, loaded once; null when missing.
		public static Object Load(string path) { return Prefabs.Load(path); }

		/// <summary>
		/// Does nothing here, unlike Unity, where this unloads assets that nothing references any
		/// more.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	static class Prefabs
	{
		internal static bool loading;
		static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject Load(string path)
		{
			GameObject root;
			if (loaded.TryGetValue(path, out root)) return root;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
			if (File.Exists(file))
			{
				bool was = loading;
				loading = true;
				try { root = Parse(path, File.ReadAllLines(file)); }
				finally { loading = was; }
			}
			return loaded[path] = root;
		}

		// One object a line, two spaces of indent a level: name, #Tag, then components, each followed
		// by its field=value settings; position=x,y,z sets the object's local position.
		static GameObject Parse(string path, string[] lines)
		{
			List<GameObject> objects = new List<GameObject>();
			List<Action> settings = new List<Action>();
			GameObject[] chain = new GameObject[64];
			foreach (string line in lines)
			{
				string[] tokens = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (tokens.Length == 0) continue;
				int depth = (line.Length - line.TrimStart(' ').Length) / 2;
				GameObject go = chain[depth] = new GameObject(tokens[0]);
				if (depth > 0)
				{
					go.transform.parent = chain[depth - 1].transform;
					go.transform.localPosition = Vector3.zero;
				}
				objects.Add(go);
				Component component = null;
				foreach (string token in tokens.Skip(1))
				{
					int eq = token.IndexOf('=');
					if (token[0] == '#') go.tag = token.Substring(1);
					else if (eq < 0) component = go.AddComponent(TypeNamed(token));
					else
					{
						string key = token.Substring(0, eq), value = token.Substring(eq + 1);
						FieldInfo field = component == null ? null : FieldNamed(component.GetType(), key);
						if (field == null && key == "position") go.transform.localPosition = (Vector3)Convert(typeof(Vector3), value, objects);
						else if (field == null) throw new FormatException(path + ".prefab: no field " + key + " at " + go.name);
						else
						{
							Component target = component;
							settings.Add(() => field.SetValue(target, Convert(field.FieldType, value, objects)));
						}
					}
				}
			}
			// Values are set once every object exists, so a setting may name any object of the prefab.
			foreach (Action set in settings) set();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					{
						// A public scene field still null after the settings is bound to the
						// object of the prefab with the same name as the field. Unity never fills
						// fields by name.
						if (!IsSceneType(f.FieldType) || f.GetValue(c) != null) continue;
						GameObject named = objects.Find(o => o.name == f.Name);
						if (named != null) f.SetValue(c, Reference(named, f.FieldType));
					}
			return objects[0];
		}

		static bool IsSceneType(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		static object Reference(GameObject go, Type t) { return go == null || t == typeof(GameObject) ? go : (object)go.GetComponent(t); }

		static object Convert(Type t, string value, List<GameObject> objects)
		{
			Type element = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (element != null)
			{
				string[] items = value.Length == 0 ? new string[0] : value.Split(',');
				IList list = t.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < items.Length; i++)
				{
					object item = Convert(element, items[i], objects);
					if (t.IsArray) list[i] = item;
					else list.Add(item);
				}
				return list;
			}
			if (value.StartsWith("@")) return Reference(Load(value.Substring(1)), t);
			if (IsSceneType(t)) return Reference(objects.Find(o => o.name == value) ?? throw new FormatException("no object " + value), t);
			if (typeof(Object).IsAssignableFrom(t))
			{
				Object asset = (Object)Activator.CreateInstance(t, true);
				asset.name = value;
				return asset;
			}
			if (t == typeof(Vector3))
			{
				float[] v = value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(v[0], v[1], v[2]);
			}
			if (t.IsEnum) return Enum.Parse(t, value);
			return System.Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
		}

		static FieldInfo FieldNamed(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Declared);
				if (f != null) return f;
			}
			return null;
		}

		// A component class by its simple name, in any assembly beside the build.
		static Type TypeNamed(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			for (int pass = 0; pass < 2 && found == null; pass++)
			{
				if (pass == 1)
					foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
						try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
				found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
					.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
			}
			return types[name] = found ?? throw new FormatException("no component class " + name);
		}

		static Type[] Types(Assembly a)
		{
			try { return a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
		}

		// Instantiate: every object and component of the hierarchy is copied field by field, and what
		// points inside the hierarchy points at the copy (also inside arrays and lists, which are new).
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			Component component = original as Component;
			GameObject source = component ? component.gameObject : original as GameObject;
			if (!source) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			Gather(source, map, made);
			// Every field declared along the class chain is copied, private and non-serialized
			// ones included. Unity's Instantiate copies only serialized fields and leaves the
			// others at the values their initializers give.
			foreach (KeyValuePair<Object, Object> pair in map)
				for (Type t = pair.Key.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Declared)) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			GameObject root = (GameObject)map[source];
			root.name = source.name + "(Clone)";
			foreach (GameObject go in made) go.prefab = true;
			root.transform.parent = null;
			if (position != null)
			{
				root.transform.position = position.Value;
				root.transform.rotation = rotation;
			}
			foreach (GameObject go in made)
			{
				go.prefab = go.kept = false;
				Engine.scene.Add(go);
				foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>())
				{
					m.awoken = m.started = false;
					Engine.behaviours.Add(m);
				}
			}
			if (root.activeInHierarchy) Engine.Broadcast(root, true);
			return component ? map[component] : root;
		}

		static void Gather(GameObject go, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject copy = (GameObject)RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
			map[go] = copy;
			made.Add(copy);
			foreach (Component c in go.components) map[c] = (Object)RuntimeHelpers.GetUninitializedObject(c.GetType());
			foreach (Transform t in go.transform.children) Gather(t.gameObject, map, made);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (o != null) return map.TryGetValue(o, out mapped) ? mapped : o;
			Type t = value == null ? null : value.GetType();
			if (value is Array && t.GetArrayRank() == 1)
			{
				Array copy = (Array)((Array)value).Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (t == null || !t.IsGenericType) return value;
			if (t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) copy.Add(Remap(item, map));
				return copy;
			}
			// A dictionary is copied too, so that a copy never shares the original's state.
			return t.GetGenericTypeDefinition() == typeof(Dictionary<,>) ? Activator.CreateInstance(t, value) : value;
		}
	}
}
