// Engine stand-in: time, input, GUI events, the screen, the application (level loading and the
// page call), Resources and Debug. The host sets input, the screen and the system language.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		internal static float delta;
		public static float deltaTime => delta;
		public static float fixedDeltaTime => 0.02f;
	}

	public enum KeyCode { None, C, X, Z, UpArrow, DownArrow }

	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static Vector3 mouse;

		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetButtonUp(string name) => up.Contains(name);
		public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		/// <summary>Pixels from the bottom-left.</summary>
		public static Vector3 mousePosition => mouse;

		/// <summary>A button or key changes from the next frame on; a key also queues its GUI event.</summary>
		internal static void Set(string name, bool pressed) {
			if (pressed == held.Contains(name)) return;
			if (pressed) { held.Add(name); down.Add(name); } else { held.Remove(name); up.Add(name); }
			if (Enum.TryParse(name, out KeyCode key))
				Engine.guiEvents.Add(new Event { type = pressed ? EventType.KeyDown : EventType.KeyUp, keyCode = key });
		}

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
		}

		internal static void Reset() {
			axes.Clear();
			held.Clear();
			EndFrame();
			mouse = Vector3.zero;
		}
	}

	public enum EventType { MouseUp, KeyDown, KeyUp, Repaint }

	public class Event {
		public static Event current;
		public EventType type;
		/// <summary>GUI pixels from the top-left.</summary>
		public Vector2 mousePosition;
		public KeyCode keyCode;
	}

	public static class GUI {
		public static bool enabled = true;
	}

	public static class GUILayout {
		internal static readonly HashSet<string> shown = new HashSet<string>();
		public static void Label(string text) {
			if (shown.Add(text)) Host.Trace("label", text);
		}
	}

	public static class Screen {
		internal static int windowWidth = 945, windowHeight = 550, displayWidth = 1920, displayHeight = 1080;
		static bool full;
		public static int width => full ? displayWidth : windowWidth;
		public static int height => full ? displayHeight : windowHeight;
		/// <summary>Full screen takes the display's size; leaving it gives the window back.</summary>
		public static bool fullScreen {
			get { return full; }
			set {
				if (full == value) return;
				full = value;
				Host.Trace("screen", width + "x" + height + (full ? " full" : " window"));
			}
		}
		internal static void Reset() {
			full = false;
			windowWidth = 945;
			windowHeight = 550;
		}
	}

	public enum SystemLanguage { English, Spanish, Portuguese }

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>At the end of the frame: every root not kept goes, then the host builds the level.</summary>
		public static void LoadLevel(string name) {
			if (!Host.levels.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.pendingLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			AsyncOperation op = new AsyncOperation();
			LoadLevel(name);
			if (Engine.pendingLevel == name) Engine.pendingOperation = op;
			return op;
		}

		public static bool CanStreamedLevelBeLoaded(string name) => name != null && Host.levels.ContainsKey(name);
		public static float GetStreamProgressForLevel(string name) => CanStreamedLevelBeLoaded(name) ? 1 : 0;

		/// <summary>Hands the call to the host's page, which may answer through SendMessage.</summary>
		public static void ExternalCall(string functionName, params object[] args) {
			Host.Trace("page", functionName + (args.Length > 0 ? " " + string.Join(" ", args) : string.Empty));
			Host.page?.Invoke(functionName, args);
		}
	}

	public static class Resources {
		/// <summary>A PNG from Resources/ beside the program, as a Texture of the file's size; null when missing.</summary>
		public static Object Load(string path, Type type) {
			Host.Trace("load", path);
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (string.IsNullOrEmpty(path) || !File.Exists(file)) return null;
			byte[] head = new byte[24];
			using (FileStream s = File.OpenRead(file)) s.ReadExactly(head, 0, 24);
			return new Texture { name = path, width = BigEndian(head, 16), height = BigEndian(head, 20) };
		}
		static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
	}

	public static class Debug {
		public static void Log(object message) => Host.Trace("log", message?.ToString());
		public static void LogError(object message) => Host.Trace("error", message?.ToString());
	}
}
