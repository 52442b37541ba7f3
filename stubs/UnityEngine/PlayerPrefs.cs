// Stand-in for Unity's PlayerPrefs: kept in memory, written to playerprefs.json in persistentDataPath on Save and on quit, read back at start.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static Store s_store = new Store();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		internal static void Load()
		{
			s_store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
		}

		public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_store, Formatting.Indented)); }

		public static int GetInt(string key, int defaultValue = 0) { return s_store.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { s_store.ints[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return s_store.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { s_store.strings[key] = value; }
	}
}
