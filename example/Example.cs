// The host's part of the game: what the engine does before and around the scripts. It creates the
// persistent objects the first level would, registers each level's builder, and loads levels.
// The game's behaviour stays in src/.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>How a run starts: the page's language, the system language, the seed and the battle rig.</summary>
public class Options {
	public string lang;
	public SystemLanguage systemLanguage = SystemLanguage.English;
	public int seed;
	public bool controlRig;
}

public static class Example {
	public static Options options = new Options();

	/// <summary>Resets the engine (keeping the trace hook), registers the levels, creates the persistent objects and runs one frame.</summary>
	public static void Setup(Options run = null) {
		options = run ?? new Options();
		System.Action<string> trace = Host.trace;
		Host.Reset();
		Host.trace = trace;
		RandomStartImage.overrideLanguage = string.Empty;
		Application.systemLanguage = options.systemLanguage;
		Random.seed = options.seed;
		if (options.lang != null)
			Host.page = (call, args) => {
				if (call == "setLanguage") GameObject.Find("SetLanguage").SendMessage("setSessionId", options.lang);
			};
		Levels.Register();
		Host.Build(Levels.Persistent);
		Host.Frame();
	}

	/// <summary>Loads the level at the end of the next frame, as the game's own loads do.</summary>
	public static void Start(string level) {
		Application.LoadLevel(level);
		Host.Frame();
	}

	/// <summary>
	/// The once-a-second state line: the main camera's position; in the battle the boss's state and
	/// life, the player's life, the score and the block; then each watched object (a camera's field of view, hidden while its renderer is off).
	/// </summary>
	public static string State(IEnumerable<string> watch) {
		Camera cam = Camera.main;
		string line = "camera=" + (cam != null ? Show(cam.transform.position) : "none");
		if (Application.loadedLevelName == "Scene")
			line += " boss=" + Boss.state + " bossLife=" + Show(Boss.life) + " life=" + Show(Damage.life) +
				" score=" + ScoreManager.score + " block=" + (Defense.inDefense ? 1 : 0);
		foreach (string name in watch) {
			GameObject go = GameObject.Find(name);
			if (go == null) { line += " " + name + "=none"; continue; }
			line += " " + name + "=" + Show(go.transform.position) + " scale=" + Show(go.transform.localScale);
			if (go.renderer != null) line += " alpha=" + Show(go.renderer.material.color.a) + (go.renderer.enabled ? "" : " hidden");
			if (go.camera != null) line += " fov=" + Show(go.camera.fov);
			if (go.audio != null) line += " volume=" + Show(go.audio.volume);
		}
		return line;
	}

	static string Show(float f) => f.ToString("0.00", CultureInfo.InvariantCulture);
	static string Show(Vector3 v) => "(" + Show(v.x) + "," + Show(v.y) + "," + Show(v.z) + ")";
}
