// Level builders: the loading screen, the transformation and the versus intro.
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// Each level builds its own camera. The tag is set on the object before the Camera is added.
	/// </summary>
	static Camera MainCamera(Vector3 position) {
		GameObject go = Obj("Main Camera", null, position);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	/// <summary>A Loading text that moves on to the level once it can stream, and its spinner.</summary>
	static void LoadingText(string level) {
		GameObject text = Obj("Loading");
		text.AddComponent<TextMesh>();
		text.AddComponent<Loading>().levelName = level;
		// The spinner sits one unit below the text.
		Shape("LoadingAnim", null, new Vector3(0, -1, 0)).AddComponent<LoadingAnim>().levelName = level;
	}

	/// <summary>
	/// After this screen the next level is TheEscape.
	/// </summary>
	public static void Loading() {
		MainCamera(new Vector3(0, 0, -10));
		LoadingText("TheEscape");
		Obj("PlayMusic").AddComponent<PlayMusic>();
		// The scene is laid out before the start image wakes and reads its size.
		GameObject image = Shape("StartImage");
		RandomStartImage start = image.AddComponent<RandomStartImage>();
		// Three language strings are given for the start image.
		start.esp = "StartEsp";
		start.eng = "StartEng";
		start.por = "StartPor";
		start.rescale = true;
		// The HUD sits at (-4, 2, 0), and its reconfigure direction is +x.
		Obj("HUD", null, new Vector3(-4, 2, 0)).AddComponent<Reconfigure>().positionDirection = Vector3.right;
	}

	public static void Transform() {
		MainCamera(new Vector3(0, 0, -10));
		Obj("Transformation").AddComponent<Transformation>();
		// After the transformation the next level is TheBatle01.
		LoadingText("TheBatle01");
	}

	public static void TheBatle01() {
		// The camera is 5 up and 10 back. Ben is at (-3, 0, 5), and Way is at (5, 0, 20) with his
		// head 20 above him.
		Camera cam = MainCamera(new Vector3(0, 5, -10));
		GameObject ben = Obj("Ben", null, new Vector3(-3, 0, 5));
		Clips(ben, "Jump", "Idle");
		GameObject way = Obj("Way", null, new Vector3(5, 0, 20));
		GameObject play = Obj("PlayButton");
		TheBatle01Scene scene = Obj("TheBatle01Scene").AddComponent<TheBatle01Scene>();
		scene.cam = cam.transform;
		scene.ben = ben;
		scene.way = way;
		scene.wayHead = Obj("WayHead", way.transform, new Vector3(0, 20, 0)).transform;
		scene.fade = Shape("Fade");
		// Point is behind and above the camera's start. PointB01 and PointB02 sit near the origin.
		scene.point = Obj("Point", null, new Vector3(0, 8, -20)).transform;
		scene.pointB01 = Obj("PointB01", null, new Vector3(-6, 0, 0)).transform;
		scene.pointB02 = Obj("PointB02", null, new Vector3(-2, 0, 2)).transform;
		scene.music = new AudioClip("Versus", 30);
		scene.marcoLogo = Shape("MarcoLogo");
		scene.wayBygCam = Obj("WayBigCam").AddComponent<Camera>();
		scene.stinflyCam = Obj("StinflyCam").AddComponent<Camera>();
		scene.camFace = Shape("CamFace").renderer;
		scene.divisionVersus = Shape("DivisionVersus").renderer;
		scene.playButton = play;
		scene.buttonOn = Shape("ButtonOn", play.transform);
		scene.buttonOff = Shape("ButtonOff", play.transform);
		// The two lines flank the play button, 2 units to each side.
		scene.line01 = Shape("Line01", play.transform, new Vector3(-2, 0, 0));
		scene.line02 = Shape("Line02", play.transform, new Vector3(2, 0, 0));
		scene.playButtonSound = Sound(play, "PlayButton");
		// The logo's 1 s LogoIn source is on MarcoLogo itself.
		scene.logoInSound = Sound(scene.marcoLogo, "LogoIn");
	}
}
