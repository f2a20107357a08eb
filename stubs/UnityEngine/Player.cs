// A stand-in for the Unity engine, written from this project's calls: not the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public sealed class Time
	{
		public static float time;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		internal static void Reset() { time = 0f; deltaTime = 0f; timeScale = 1f; }
	}

	public sealed class Screen
	{
		/// <summary>
		/// These are fixed defaults that the host may change, unlike Unity, where width and height
		/// report the real screen and cannot be assigned.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static float dpi = 160;
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape, Alpha1, Alpha2, Alpha3, Alpha4 }

	public sealed class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		static bool mouseHeld, mouseWasHeld;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();

		// Hooks for the host: the state of the pointer, the keys and the touches for the coming frame.
		public static void SetMouse(Vector3 position, bool held) { mousePosition = position; mouseHeld = held; }
		public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }

		internal static void NextFrame()
		{
			mouseWasHeld = mouseHeld;
			lastKeys = new HashSet<KeyCode>(keys);
		}

		internal static void Reset()
		{
			mouseHeld = mouseWasHeld = false;
			keys.Clear();
			lastKeys.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}

		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// Only button 0 is ever held; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
		public static bool anyKeyDown { get { return GetMouseButtonDown(0) || !keys.IsSubsetOf(lastKeys); } }

		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "SpellOne": return keys.Contains(KeyCode.Alpha1) ? 1f : 0f;
				case "SpellTwo": return keys.Contains(KeyCode.Alpha2) ? 1f : 0f;
				case "SpellThree": return keys.Contains(KeyCode.Alpha3) ? 1f : 0f;
				case "SpellFour": return keys.Contains(KeyCode.Alpha4) ? 1f : 0f;
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

	public sealed class Application
	{
		public static int loadedLevel;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// The URL is only logged to the host's output, not opened.
		/// </summary>
		public static void OpenURL(string url) { Engine.output.Add("opened URL " + url); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quit = true;
			Engine.output.Add("quit");
		}
	}

	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		// Hook for the host: the file the prefs are read from and written to.
		public static string path;

		public static void Load(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split(' ');
				if (parts.Length != 3) continue;
				if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
			}
		}

		public static void Save()
		{
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
				lines.Add(kv.Key + (kv.Value is int ? " int " : " float ") + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
		}

		internal static void Clear() { values.Clear(); path = null; }
		// Hook for the host's prefs command: every key, type and value, one a line.
		public static IEnumerable<string> Lines()
		{
			List<string> keys = new List<string>(values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string k in keys)
				yield return k + (values[k] is int ? " int " : " float ") + Convert.ToString(values[k], CultureInfo.InvariantCulture);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class Resources
	{
		/// <summary>
		/// The type argument is ignored: only .xml or .txt files on disk are read, always as a
		/// TextAsset, unlike Unity, which loads assets of the asked type from the build.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
			}
			return null;
		}

		/// <summary>
		/// Nothing is unloaded.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Engine.output.Add(Convert.ToString(message, CultureInfo.InvariantCulture)); }
		public static void LogError(object message) { Engine.output.Add("Error: " + message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
