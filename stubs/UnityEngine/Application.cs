// Stands in for the engine's Time, Input, Application, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Every frame lasts exactly this long, unlike the engine, which measures the real time
		/// since the last frame.
		/// </summary>
		internal const float FrameTime = 1f / 60f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void BeginFrame() {
			frameCount++;
			unscaledDeltaTime = FrameTime;
			deltaTime = FrameTime * timeScale;
			unscaledTime += unscaledDeltaTime;
			time += deltaTime;
		}

		internal static void Reset() {
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public enum KeyCode {
		Escape = 27,
		Mouse0 = 323
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }

		internal static void BeginFrame() {
			down.UnionWith(pending);
			pending.Clear();
		}

		internal static void EndFrame() { down.Clear(); }

		internal static void Reset() {
			pending.Clear();
			down.Clear();
		}
	}

	public static class Application {
		/// <summary>
		/// It is settable here and lies under the system temp folder; in the engine it is read-only
		/// and chosen per platform.
		/// </summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-standin");
		public static int targetFrameRate { get; set; } = -1;
		public static string identifier { get; set; } = "local.game";
		public static string version { get; set; } = "1.0";
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message ?? "Null")); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message ?? "Null")); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		/// <summary>
		/// This only logs, where the engine pauses the editor.
		/// </summary>
		public static void Break() { Log("Debug.Break"); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string loadedFrom;

		/// <summary>
		/// Prefs are kept as a JSON file in the data folder, where the engine uses the platform's
		/// own store.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Store {
			get {
				if (values == null || loadedFrom != FilePath) Load();
				return values;
			}
		}

		internal static void Load() {
			values = new Dictionary<string, object>();
			loadedFrom = FilePath;
			if (!File.Exists(loadedFrom)) return;
			foreach (var p in JObject.Parse(File.ReadAllText(loadedFrom)).Properties()) {
				JToken v = p.Value;
				if (v.Type == JTokenType.Integer) values[p.Name] = (int)v;
				else if (v.Type == JTokenType.Float) values[p.Name] = (float)v;
				else values[p.Name] = (string)v;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Store.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Store.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Store[key] = value; }
		public static void SetString(string key, string value) { Store[key] = value ?? ""; }
		public static void DeleteAll() { Store.Clear(); }

		public static void Save() {
			var o = new JObject();
			foreach (var p in Store) o[p.Key] = JToken.FromObject(p.Value);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, o.ToString());
		}
	}
}
