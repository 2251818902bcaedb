// The host's level builders: each level's objects, with every field its scripts dereference set,
// placeholder art (1 s clips and sounds, blank materials) and the objects kept across levels.
using UnityEngine;

public static partial class Levels {
	public static void Register() {
		Host.Level("Loading", Loading);
		Host.Level("TheEscape", TheEscape);
		Host.Level("Transform", Transform);
		Host.Level("TheBatle01", TheBatle01);
		Host.Level("Forest01", Forest01);
		Host.Level("TheRun01", TheRun01);
		Host.Level("HeadLook", HeadLook);
		Host.Level("Scene", Scene);
	}

	/// <summary>What the game's first level creates and keeps: the music, the logo, the full screen button and the page's language.</summary>
	public static void Persistent() {
		GameObject song = Obj("GameSong");
		song.AddComponent<AudioSource>();
		song.AddComponent<GameSong>().clips.Add(new AudioClip("Theme", 60));
		Shape("BenLogo").AddComponent<BenLogo>().renderer.material.color = new Color(1, 1, 1, 0);
		Shape("FullScreenButton").AddComponent<FullScreenButton>();
		Obj("SetLanguage").AddComponent<SetLanguage>();
	}

	static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3)) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>An object with a renderer and its blank material.</summary>
	static GameObject Shape(string name, Transform parent = null, Vector3 position = default(Vector3)) {
		GameObject go = Obj(name, parent, position);
		go.AddComponent<Renderer>();
		return go;
	}

	static AudioSource Sound(GameObject go, string clip, float length = 1) {
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, length);
		return source;
	}

	static Animation Clips(GameObject go, params string[] names) {
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string name in names) animation.AddClip(name);
		return animation;
	}
}
