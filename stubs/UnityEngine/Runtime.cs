// Plain stand-in for Unity's static services: Time, Input (set by the host), PlayerPrefs (a file in
// a save folder the host names), Resources (what the host registers), Debug, Application, Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static float scaledDelta, scaledTime, realTime;
		internal static bool inFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : scaledDelta; } }
		public static float time { get { return scaledTime; } }
		/// <summary>The host's game clock, unscaled (the host runs frames of fixed length).</summary>
		public static float realtimeSinceStartup { get { return realTime; } }
		internal static void Advance(float dt)
		{
			realTime += dt;
			scaledDelta = dt * timeScale;
			scaledTime += scaledDelta;
		}
	}

	public enum KeyCode
	{
		Escape = 27, C = 99, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, P = 112,
		S = 115, T = 116, X = 120, Z = 122,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool held, wasHeld, mouseDown, mouseUp;
		static Vector3 mouse;

		/// <summary>Host: the key is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }
		/// <summary>Host: mouse button 0 state and pointer position from the next frame on.</summary>
		public static void SetMouse(Vector3 position, bool buttonHeld) { mouse = position; held = buttonHeld; }

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
			mouseDown = held && !wasHeld;
			mouseUp = !held && wasHeld;
			wasHeld = held;
		}
		internal static void EndFrame() { down.Clear(); mouseDown = mouseUp = false; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static Vector3 mousePosition { get { return mouse; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> data = new Dictionary<string, string[]>();
		static string file;
		static bool dirty;

		/// <summary>Host: the save folder; what it holds is loaded, and later changes are written there.</summary>
		public static void UseFolder(string folder)
		{
			Directory.CreateDirectory(folder);
			file = Path.Combine(folder, "playerprefs.json");
			data = File.Exists(file)
				? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file))
				: new Dictionary<string, string[]>();
			dirty = false;
		}

		internal static void Flush()
		{
			if (!dirty || file == null) return;
			File.WriteAllText(file, JsonSerializer.Serialize(data));
			dirty = false;
		}
		public static void Save() { Flush(); }

		static void Set(string key, string type, string value) { data[key] = new[] { type, value }; dirty = true; }
		static string Get(string key, string type)
		{
			string[] v;
			return data.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
		}

		public static bool HasKey(string key) { return data.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, "int", value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value); }
		/// <summary>A key stored as another type reads as the default, as in Unity.</summary>
		public static int GetInt(string key, int defaultValue = 0)
		{
			var v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v);
		}
		public static float GetFloat(string key, float defaultValue = 0)
		{
			var v = Get(key, "float");
			return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, "string") ?? defaultValue;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>Host: what Resources.Load hands out under that path.</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path)
		{
			Object o;
			if (assets.TryGetValue(path, out o)) return o;
			Debug.Log("Resources.Load: nothing at " + path);
			return null;
		}
		/// <summary>Every component of that type on the loaded scene objects, inactive ones included.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var list = new List<Object>();
			foreach (var go in Engine.SceneObjects())
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			return list.ToArray();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { Chinese, English }

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>Settings the host may change.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName = "GameScene";
		public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit(); }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}
}
