// Stand-in for the Unity engine: PlayerPrefs, kept in one plain text file, playerprefs.txt, in the folder
// named by the environment variable PLAYERPREFS_DIR (else the current folder), one "key=value" a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath
		{
			get { return Path.Combine(Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ?? Directory.GetCurrentDirectory(), "playerprefs.txt"); }
		}

		// Read when first used, and again when the folder changes (each test points it at its own).
		static Dictionary<string, string> Values
		{
			get
			{
				string file = FilePath;
				if (values != null && file == loadedFrom) return values;
				loadedFrom = file;
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key) { int v; return Values.ContainsKey(key) && int.TryParse(Values[key], out v) ? v : 0; }
		public static float GetFloat(string key) { float v; return Values.ContainsKey(key) && float.TryParse(Values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; }
		public static string GetString(string key) { return Values.ContainsKey(key) ? Values[key] : ""; }

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }
	}
}
