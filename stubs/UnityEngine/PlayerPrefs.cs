// Stand-in for the game engine (Unity 3/4 API): saved preferences, kept in one plain text file
// whose path is the PLAYERPREFS_PATH environment variable (default: playerprefs.txt in the working
// directory). Read on first use, written by Save() and when the app quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] part = line.Split('\t');
							if (part.Length != 3)
								continue;
							string key = Uri.UnescapeDataString(part[1]), text = Uri.UnescapeDataString(part[2]);
							values[key] = part[0] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
								: part[0] == "float" ? (object)float.Parse(text, CultureInfo.InvariantCulture) : text;
						}
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => string.Join("\t",
				p.Value is int ? "int" : p.Value is float ? "float" : "string",
				Uri.EscapeDataString(p.Key),
				Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture)))));
		}

		// For the host's reset: what is in memory is dropped and the file is read again on next use.
		internal static void Forget() { values = null; }
	}
}
