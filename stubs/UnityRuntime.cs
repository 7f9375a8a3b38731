// Stand-in for Unity's runtime services (UnityEngine is not here): time, application, screen,
// input, player prefs kept in a file, resources from the data folder and the debug log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public const float fixedDeltaTime = 0.02f;
		// A frame lasts a hair over 0.02 s, as real frames never last an exact step: countdowns
		// that test for crossing zero then cross it instead of landing on it.
		const float frame = 0.0200001f;
		internal static double timeAsDouble;
		internal static double levelLoadTime;
		public static float timeScale = 1;
		public static float deltaTime { get { return frame * timeScale; } }
		public static float time { get { return (float)timeAsDouble; } }
		public static float timeSinceLevelLoad { get { return (float)(timeAsDouble - levelLoadTime); } }
		// Real time runs on whatever timeScale is.
		internal static double realtime;
		public static float realtimeSinceStartup { get { return (float)realtime; } }
		internal static void Advance() { timeAsDouble += deltaTime; realtime += frame; }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 576;
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape, T, U }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Touches and keys of the current frame, as the host fed them; touch positions have their origin bottom-left.</summary>
	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	/// <summary>Integer prefs kept in a file (a line each: the key, a tab and the value), so progress survives a restart.</summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("SEABATTLE_PREFS")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".seabattle", "prefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, int>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.LastIndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
					}
			}
			return values;
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values()[key] = value; Save(); }
		public static void DeleteAll() { values = new Dictionary<string, int>(); Save(); }
		internal static void Reload() { values = null; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A text asset from the Resources folder beside the build, found by name without extension.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
			if (file == null || typeof(T) != typeof(TextAsset)) return null;
			return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write(message + ""); }
		public static void LogWarning(object message) { Host.Write("Warning: " + message); }
		public static void LogError(object message) { Host.Write("Error: " + message); }
		public static void LogException(Exception exception) { Host.Write("Exception: " + exception); }
	}
}
