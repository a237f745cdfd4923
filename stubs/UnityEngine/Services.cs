// Stand-in for the Unity engine's static services (time, screen, input, application, log, saved preferences, resources),
// its attributes, enums and coroutines. Members named Host* are the host's part: the program or test that plays the device sets them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	/// <summary>
	/// Static services hold plain values set by the Host* members or internally; a coroutine
	/// resumes on a later frame, and after a WaitForSeconds only once scaled time has passed the
	/// delay.
	/// </summary>
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Screen {
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static float dpi { get; private set; } = 96;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; }

		public static void HostSetScreen(int width, int height, float dpi) { Screen.width = width; Screen.height = height; Screen.dpi = dpi; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input {
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static readonly bool[] buttons = new bool[3], buttonsBefore = new bool[3];
		static float scroll, scrollNow;

		public static DeviceOrientation deviceOrientation { get; private set; }
		public static Vector3 mousePosition { get; private set; }
		public static Vector2 mouseScrollDelta { get { return new Vector2(0, scrollNow); } }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return buttons[button] && !buttonsBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !buttons[button] && buttonsBefore[button]; }

		public static void HostSetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void HostSetMouse(Vector3 position, bool leftButtonDown) { mousePosition = position; buttons[0] = leftButtonDown; }
		public static void HostScroll(float delta) { scroll += delta; }
		public static void HostSetDeviceOrientation(DeviceOrientation o) { deviceOrientation = o; }

		internal static void BeginFrame() { scrollNow = scroll; scroll = 0; }
		internal static void EndFrame() {
			keysBefore.Clear();
			keysBefore.UnionWith(keys);
			Array.Copy(buttons, buttonsBefore, buttons.Length);
			scrollNow = 0;
		}
	}

	public static class Application {
		/// <summary>
		/// Always "game" in this stub; Unity returns the application identifier from the player
		/// settings.
		/// </summary>
		public static string identifier { get { return "game"; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool HostQuitRequested { get; private set; }
		public static string HostLastOpenedUrl { get; private set; }
		public static void Quit() { HostQuitRequested = true; }
		public static void OpenURL(string url) { HostLastOpenedUrl = url; }
	}

	public static class Debug {
		/// <summary>
		/// Messages go to EngineLoop.Logged instead of the console, and errors get an "Error: "
		/// prefix.
		/// </summary>
		public static void Log(object message) { EngineLoop.Logged.Add(Convert.ToString(message)); }
		public static void LogError(object message) { EngineLoop.Logged.Add("Error: " + message); }
	}

	// Preferences kept for the process, written to a file on Save.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int v) { values[key] = v; }
		public static void SetFloat(string key, float v) { values[key] = v; }
		public static void SetString(string key, string v) { values[key] = v; }
		public static int GetInt(string key, int fallback = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : fallback; }
		public static float GetFloat(string key, float fallback = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : fallback; }
		public static string GetString(string key, string fallback = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : fallback; }

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in values) lines.Add(p.Key + "\t" + p.Value);
			// Writes one tab-separated line per key, but nothing in this stub reads the file back,
			// unlike Unity, which keeps preferences between runs.
			File.WriteAllLines(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"), lines);
		}
	}

	// Loads from the game's Resources folder beside the program: a text file gives a TextAsset,
	// an empty file (missing art) a blank placeholder of the type its extension names.
	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) return null;
			string text = File.ReadAllText(files[0]);
			string ext = Path.GetExtension(files[0]).ToLowerInvariant();
			if (text.Length > 0 || ext == ".txt") o = new TextAsset { text = text };
			else if (ext == ".mat") o = new Material();
			else if (ext == ".png") o = new Texture2D(1, 1);
			else return null;
			o.name = Path.GetFileName(path);
			loaded[path] = o;
			return o;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		float resumeTime;
		int resumeFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Ready { get { return !done && Time.frameCount >= resumeFrame && Time.time >= resumeTime; } }

		internal void Step() {
			if (!routine.MoveNext()) { done = true; owner.coroutines.Remove(this); return; }
			// Any yield other than WaitForSeconds, a nested Coroutine included, waits only one
			// frame here; Unity waits for a nested coroutine to finish.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeFrame = Time.frameCount + 1;
			resumeTime = wait != null ? Time.time + wait.seconds : 0;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) { EngineLoop.sceneToLoad = sceneName; }
	}
}

namespace UnityEngine.Analytics {
	public static class PerformanceReporting {
		public static bool enabled { get { return false; } }
	}
}

namespace UnityEngine.UI {
	// Placeholder so that `using UnityEngine.UI;` resolves.
	internal class Placeholder { }
}
