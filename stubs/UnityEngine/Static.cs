// Stand-ins for the engine's static services: clock, saved settings, application, screen, log and
// pointer. Time is simulated by Engine; PlayerPrefs are kept in the JSON file that the
// environment variable GAME_PREFS names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - Engine.levelloadtime; } }
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		/// <summary>The file named by GAME_PREFS, else one in the user's data folder.</summary>
		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_PREFS");
				if (!string.IsNullOrEmpty(path)) return path;
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "escape-game", "prefs.json");
			}
		}

		/// <summary>Reads the file again (a new run of the game).</summary>
		public static void Load()
		{
			string path = FilePath;
			store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
		}

		static Store Data { get { if (store == null) Load(); return store; } }

		static void Save()
		{
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, JsonSerializer.Serialize(Data, new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) }));
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Data.ints[key] = value; Save(); }

		public static float GetFloat(string key, float defaultValue)
		{
			return Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static void SetString(string key, string value) { Data.strings[key] = value; Save(); }

		public static string GetString(string key, string defaultValue)
		{
			return Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Asks Engine to build the named scene at the end of this frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingload = name; }

		/// <summary>There is no browser or mailer: the address is printed.</summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public static class Input
	{
		/// <summary>Where the last touch is, in screen pixels.</summary>
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log("Debug.Log: " + message); }
		public static void LogWarning(object message) { Engine.Log("Debug.LogWarning: " + message); }
		public static void LogError(object message) { Engine.Error("Debug.LogError: " + message); }
	}
}
