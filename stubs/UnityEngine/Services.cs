// Stand-in for the Unity engine's static services: Time, Input, Screen, Application, Resources,
// PlayerPrefs and Debug, with the enums the scripts use. The host part (UnityPlayer) sets the input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// A frame is 0.02 s of real time, times timeScale.
	/// </summary>
	public static class Time
	{
		internal static double s_time;

		public static float timeScale = 1;
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float time { get { return (float)s_time; } }
	}

	public static class Input
	{
		internal static bool s_button, s_down, s_up;
		internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get; internal set; }

		public static bool GetMouseButton(int button) { return button == 0 && s_button; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_keysUp.Contains(key); }

		/// <summary>
		/// The one-frame flags last until the end of the frame.
		/// </summary>
		internal static void EndFrame()
		{
			s_down = s_up = false;
			s_keysDown.Clear();
			s_keysUp.Clear();
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width = 320;
		public static int height = 480;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability { get; set; }

		public static void LoadLevel(string name)
		{
			UnityPlayer.RequestLevel(name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application] open " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[Application] quit");
			UnityPlayer.isQuitting = true;
		}
	}

	/// <summary>
	/// Reads Resources/ in the program's folder: path.txt is a TextAsset, path.prefab a prefab
	/// GameObject (scene format, kept out of the scene), path.wav an AudioClip; null when there is no
	/// such file.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (s_loaded.TryGetValue(path, out Object asset) && asset)
				return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".txt"))
				asset = new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
			else if (File.Exists(file + ".prefab"))
				asset = UnityPlayer.LoadPrefab(file + ".prefab");
			else if (File.Exists(file + ".wav"))
				asset = new AudioClip { name = name };
			else
				return null;
			return s_loaded[path] = asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value) { s_values[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			return s_values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString(string key, string value) { s_values[key] = value; }
		public static void DeleteAll() { s_values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
}
