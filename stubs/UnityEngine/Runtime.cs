// Stands in for the Unity engine (not the engine's code): time, input, the application and the log,
// all set or read by the host (Host.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { Space, Escape }

	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();

		public static float GetAxis(string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
	}

	// nothing to load or quit here: what is asked is recorded for the host to read
	public static class Application {
		public static int loadedLevel { get; }

		public static void LoadLevel(int index) {
			Host.levelAsked = index.ToString();
		}

		public static void LoadLevel(string name) {
			Host.levelAsked = name;
		}

		public static void Quit() {
			Host.quitAsked = true;
		}
	}

	public static class Debug {
		public static void Log(object message) { Write("log", message); }
		public static void LogWarning(object message) { Write("warning", message); }
		public static void LogError(object message) { Write("error", message); }

		static void Write(string kind, object message) {
			string line = kind + ": " + message;
			Host.log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Screen {
		public static readonly int width = 1024, height = 768;
	}
}
