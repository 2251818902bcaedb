// Level builder: the escape minigame (TheEscape).
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// The object is named "Path " plus the name, while pathName is the bare name. Nodes keep their
	/// argument order, and each call makes a new object.
	/// </summary>
	static void Path(string name, params Vector3[] nodes) {
		iTweenPath path = Obj("Path " + name).AddComponent<iTweenPath>();
		path.pathName = name;
		path.nodes.AddRange(nodes);
	}

	public static void TheEscape() {
		Path("E01F", new Vector3(-120, 3, -20), new Vector3(-130, 4, 0), new Vector3(-138, 3, 15));
		Path("E01T", new Vector3(-140, 1, 20), new Vector3(-142, 1, 24), new Vector3(-143, 1, 25));
		Path("E03F", new Vector3(-138, 2, 22), new Vector3(-140, 2, 23));
		Path("E04F", new Vector3(-130, 2, 30), new Vector3(-135, 3, 28), new Vector3(-138, 2, 26));

		// The camera target is a child of CameraShake, so moving CameraShake also moves the
		// target.
		GameObject shake = Obj("CameraShake");
		// The target starts at (-140, 1, 20), E01T's first node. The follow object and camera
		// start at (-120, 3, -20), E01F's first node.
		CameraTarget target = Obj("CameraTarget", shake.transform, new Vector3(-140, 1, 20)).AddComponent<CameraTarget>();
		GameObject follow = Obj("Follow", null, new Vector3(-120, 3, -20));
		CineCam cine = MainCamera(new Vector3(-120, 3, -20)).gameObject.AddComponent<CineCam>();
		cine.follow = follow.transform;
		cine.target = target.transform;

		// Ben stands at (-143, 0, 25), one unit below E01T's last node.
		GameObject ben = Obj("Ben", null, new Vector3(-143, 0, 25));
		// Clips returns the Animation, so runWoodFall is added to it separately with 8 passed.
		Clips(ben, "pushStart", "push", "pushFinal", "up", "ominitrix").AddClip("runWoodFall", 8);
		GameObject way = Obj("Way", null, new Vector3(-143, 0, -60));
		Clips(way, "Walk", "Idle");

		GameObject failScreen = Obj("MiniGameFailScreen");
		MiniGameFailScreen fail = failScreen.AddComponent<MiniGameFailScreen>();
		fail.fade = Shape("Fade", failScreen.transform);
		// The bars sit 2 below and 2 above the fail screen's origin.
		fail.downBar = Shape("DownBar", failScreen.transform, new Vector3(0, -2, 0));
		fail.upperBar = Shape("UpperBar", failScreen.transform, new Vector3(0, 2, 0));
		fail.circle = Shape("Circle", failScreen.transform);

		GameObject press = Obj("PressZ");
		OpeningMiniGame game = Obj("OpeningMiniGame").AddComponent<OpeningMiniGame>();
		// The up speed is 20 times the down speed: 0.1 against 0.005.
		game.downSpeed = 0.005f;
		game.upSpeed = 0.1f;
		game.ben = ben;
		game.benRoot = Obj("BenRoot", ben.transform).transform;
		game.benHead = Obj("BenHead", ben.transform, new Vector3(0, 1.6f, 0)).transform;
		game.way = way;
		game.wayHead = Obj("WayHead", way.transform, new Vector3(0, 20, 0)).transform;
		// The tree stands at (-142, 0, 22), and its TreeFalling source is on the tree itself.
		game.tree = Shape("Tree", null, new Vector3(-142, 0, 22));
		game.target = target;
		game.follow = follow;
		game.music = new AudioClip("Escape", 60);
		game.pressButton = press;
		// ZButton is a child of PressZ, and its renderer is paired with the PressZOn and PressZOff
		// textures.
		game.zButoon = Shape("ZButton", press.transform).renderer;
		game.pressZOn = new Texture { name = "PressZOn" };
		game.pressZOff = new Texture { name = "PressZOff" };
		game.treeFalling = Sound(game.tree, "TreeFalling");
		game.treeOver = Sound(Obj("TreeOver"), "TreeOver");
		game.treeEnd = Sound(Obj("TreeEnd"), "TreeEnd");
		game.hufBen = new AudioClip("HufBen");
		game.tranfromBen = new AudioClip("TransformBen");
		game.actoveOminitrixEffect = Obj("TransformEffect", ben.transform).AddComponent<ParticleEmitter>();
		game.fail = fail;
		game.wayBigSteps = Sound(way, "WayBigSteps");
	}
}
