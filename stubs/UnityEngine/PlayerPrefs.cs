// Stands in for the Unity engine: PlayerPrefs, kept as JSON in a file under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		private static Dictionary<string, object> values;

		private static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		/// <summary>Whole numbers are ints, the rest strings, as they were set.</summary>
		private static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath)) {
						foreach (KeyValuePair<string, JToken> pair in JObject.Parse(File.ReadAllText(FilePath))) {
							values[pair.Key] = pair.Value.Type == JTokenType.Integer ? (object)pair.Value.Value<int>() : pair.Value.Value<string>();
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		/// <summary>The int set under the key, else 0.</summary>
		public static int GetInt(string key) {
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		/// <summary>The string set under the key, else "".</summary>
		public static string GetString(string key) {
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : "";
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static void DeleteAll() {
			Values.Clear();
		}

		/// <summary>Saves what was changed since the file was read (the player does so on quit).</summary>
		internal static void SaveIfLoaded() {
			if (values != null) {
				Save();
			}
		}

		/// <summary>Writes the values to the file.</summary>
		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
		}
	}
}
