// Stand-in for UnityEngine.PlayerPrefs: int, float and string values kept in PlayerPrefs.json under
// Application.persistentDataPath, written on each change and on Save, so they survive a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string storePath;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Values
		{
			get
			{
				if (store == null || storePath != FilePath)
				{
					storePath = FilePath;
					store = File.Exists(storePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(storePath)) : new Store();
				}
				return store;
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		/// <summary>
		/// The file is written at once here; Unity keeps changes in memory and writes them on Save
		/// or when the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Remove(key); Values.Strings[key] = value; Save(); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key) { return GetString(key, ""); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.Ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			float value;
			return Values.Floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Values.Strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values.Ints.ContainsKey(key) || Values.Floats.ContainsKey(key) || Values.Strings.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}

		static void Remove(string key)
		{
			Values.Ints.Remove(key);
			Values.Floats.Remove(key);
			Values.Strings.Remove(key);
		}
	}
}
