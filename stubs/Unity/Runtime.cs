// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): time, input, log,
// application, screen, PlayerPrefs (kept in a file under persistentDataPath) and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly one sixtieth of a second here, unlike Unity, where deltaTime
		/// follows the real frame time.
		/// </summary>
		public static float deltaTime => 1f / 60f;
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public int fingerId; public TouchPhase phase; }

	/// <summary>No touch screen here: one left click (the player's tap) and the Escape key.</summary>
	public static class Input
	{
		public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && Engine.escapeDown;
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message?.ToString() ?? "Null"); }
		/// <summary>
		/// Warnings and errors print as plain logs in this stub, unlike Unity, which marks each
		/// with its own severity.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
	}

	public static class Application
	{
		public static int targetFrameRate = 60;
		/// <summary>The PERSISTENT_DATA_PATH environment variable points it at another folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-standin");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit(); }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		/// <summary>0 means unknown, as on a screen that does not report it; a test may set it.</summary>
		public static float dpi = 0;
		public static void SetResolution(int w, int h, bool fullscreen, int refreshRate)
		{
			width = w;
			height = h;
			Debug.Log("Screen.SetResolution " + w + "x" + h);
		}
	}

	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints = new(); public Dictionary<string, float> floats = new(); public Dictionary<string, string> strings = new(); }
		static Store store;
		static bool dirty;
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Store Data
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : new Store();
				return store;
			}
		}

		internal static void Reload() { store = null; dirty = false; }
		internal static void Flush() { if (dirty) Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, options)); dirty = false; }

		public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; dirty = true; }
		public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; dirty = true; }
		public static void DeleteKey(string key) { Remove(key); dirty = true; }
		static void Remove(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
	}

	public static class Shader
	{
		/// <summary>
		/// Does nothing here, unlike Unity, which compiles the shaders.
		/// </summary>
		public static void WarmupAllShaders() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		/// <summary>
		/// The scene is loaded at once and the operation is already done, unlike Unity, which loads
		/// it over later frames.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.LoadScene(sceneName); return new AsyncOperation { isDone = true }; }
	}
}
