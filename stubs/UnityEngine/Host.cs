// Host side of the engine stand-in (not engine API): what the program that runs the scripts does.
// It registers level builders, builds objects, advances frames, sets input, queues GUI clicks,
// resets everything between runs, and hears the trace the stand-ins report.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		/// <summary>One frame's game time; one fixed step runs each frame.</summary>
		public const float dt = 0.02f;
		internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		/// <summary>Hears "KIND DETAILS" for level loads, logs, errors, sounds, clips, texts, labels, page calls, loads, hits and the screen.</summary>
		public static Action<string> trace;
		/// <summary>The page that answers Application.ExternalCall.</summary>
		public static Action<string, object[]> page;

		public static float time => (float)Engine.now;

		public static void Level(string name, Action builder) { levels[name] = builder; }

		/// <summary>Messages wait while the builder runs; then every new script wakes, in creation order.</summary>
		public static void Build(Action builder) { Engine.Build(builder); }

		/// <summary>Keeps a template object out of the loop; its copies run.</summary>
		public static GameObject Prefab(GameObject go) {
			go.prefab = true;
			return go;
		}

		public static void Frame() { Engine.Frame(dt); }

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / dt); i > 0; i--) Frame();
		}

		/// <summary>A button (Fire1, Jump, ...) or a key (Z, UpArrow, ...).</summary>
		public static void Press(string name) { Input.Set(name, true); }
		public static void Release(string name) { Input.Set(name, false); }
		public static void Axis(string name, float value) { Input.axes[name] = value; }
		/// <summary>Pixels from the bottom-left.</summary>
		public static void Mouse(float x, float y) { Input.mouse = new Vector3(x, y, 0); }

		/// <summary>A GUI mouse-up at pixels from the top-left; the mouse moves there too.</summary>
		public static void Click(float x, float y) {
			Mouse(x, Screen.height - y);
			Engine.guiEvents.Add(new Event { type = EventType.MouseUp, mousePosition = new Vector2(x, y) });
		}

		/// <summary>Destroys every object (OnDestroy runs) and puts the engine back as it starts.</summary>
		public static void Reset() {
			Engine.Clear();
			levels.Clear();
			Input.Reset();
			Screen.Reset();
			RenderSettings.Reset();
			GUILayout.shown.Clear();
			Random.seed = 0;
			Application.loadedLevelName = string.Empty;
			Application.systemLanguage = SystemLanguage.English;
			Time.delta = 0;
			trace = null;
			page = null;
		}

		internal static void Trace(string kind, string text) { trace?.Invoke(kind + " " + text); }
	}
}
