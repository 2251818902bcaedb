// Level builders: the forest and run cinematics, and the head-look test level.
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// Each shot index has a follow path (F) and a target path (T) of three nodes. CineCam and
	/// Forest01Scene share the Follow and Target objects, so moving them steers the camera, which
	/// starts at the origin.
	/// </summary>
	public static void Forest01() {
		Path("F01F", new Vector3(0, 5, -30), new Vector3(10, 6, -10), new Vector3(20, 5, 0));
		Path("F01T", new Vector3(0, 2, 0), new Vector3(10, 2, 10), new Vector3(20, 2, 20));
		Path("F02F", new Vector3(-20, 8, -20), new Vector3(-10, 6, -25), new Vector3(0, 4, -30));
		Path("F02T", new Vector3(-20, 0, 0), new Vector3(-10, 0, 0), new Vector3(0, 0, 0));
		Path("F03F", new Vector3(30, 3, 0), new Vector3(40, 10, 20), new Vector3(30, 20, 40));
		Path("F03T", new Vector3(30, 0, 30), new Vector3(35, 5, 40), new Vector3(30, 10, 50));
		GameObject follow = Obj("Follow"), target = Obj("Target");
		Camera cam = MainCamera(Vector3.zero);
		CineCam cine = cam.gameObject.AddComponent<CineCam>();
		cine.follow = follow.transform;
		cine.target = target.transform;
		Forest01Scene scene = cam.gameObject.AddComponent<Forest01Scene>();
		scene.follow = follow;
		scene.target = target;
		scene.fade = Shape("Fade");
		scene.textPresents = Shape("TextPresents");
	}

	/// <summary>
	/// R02F and R02T have only two nodes, and R03 has only a follow path.
	/// </summary>
	public static void TheRun01() {
		Path("R01F", new Vector3(-130, 3, -60), new Vector3(-133, 4, -40), new Vector3(-136, 3, -20));
		Path("R01T", new Vector3(-136, 1, -50), new Vector3(-137, 1, -35), new Vector3(-137, 1, -20));
		Path("R02F", new Vector3(-145, 6, -20), new Vector3(-142, 5, -5));
		Path("R02T", new Vector3(-137, 1, -15), new Vector3(-137, 1, 0));
		Path("R03F", new Vector3(-134, 2, 0), new Vector3(-136, 2, 10), new Vector3(-138, 2, 20));
		GameObject follow = Obj("Follow"), target = Obj("Target");
		GameObject ben = Obj("Ben");
		Camera cam = MainCamera(Vector3.zero);
		CineCam cine = cam.gameObject.AddComponent<CineCam>();
		TheRun01Scene1 scene = cam.gameObject.AddComponent<TheRun01Scene1>();
		scene.cam = cine;
		scene.follow = follow;
		scene.target = target;
		scene.ben = ben;
		scene.benHead = Obj("BenHead", ben.transform, new Vector3(0, 1.6f, 0)).transform;
		// TargetSmooth trails Target at maxSpeed 0.5. The camera aims at this smoothed object, not
		// at Target itself.
		CameraTarget smooth = Obj("TargetSmooth").AddComponent<CameraTarget>();
		smooth.target = target.transform;
		smooth.maxSpeed = 0.5f;
		// scene.targetSmooth is set before cine.target reads it just below.
		scene.targetSmooth = smooth.transform;
		scene.textPresents = Shape("TextPresents");
		cine.follow = follow.transform;
		cine.target = scene.targetSmooth;
	}

	/// <summary>
	/// The figure is at the origin, so the chained local offsets put the spine at height 1, the
	/// neck at 1.5, the head at 1.7 and the arm at (0.3, 1.4, 0).
	/// </summary>
	public static void HeadLook() {
		GameObject figure = Obj("Figure");
		Transform spine = Obj("Spine", figure.transform, new Vector3(0, 1, 0)).transform;
		Transform neck = Obj("Neck", spine, new Vector3(0, 0.5f, 0)).transform;
		Transform head = Obj("Head", neck, new Vector3(0, 0.2f, 0)).transform;
		Transform arm = Obj("Arm", spine, new Vector3(0.3f, 0.4f, 0)).transform;
		HeadLookController look = figure.AddComponent<HeadLookController>();
		// The first segment spans spine to neck, and the second is the head alone, with both
		// capped at 90.
		look.segments = new[] {
			new BendingSegment { firstTransform = spine, lastTransform = neck, maxAngleDifference = 90 },
			new BendingSegment { firstTransform = head, lastTransform = head, maxAngleDifference = 90, bendingMultiplier = 1 }
		};
		// The arm is listed as a joint with effect 0.5.
		look.nonAffectedJoints = new[] { new NonAffectedJoints { joint = arm, effect = 0.5f } };

		// LookPoint sits at (0, 1.5, 2), 2 ahead of the figure at about head height.
		CursorHit cursor = Obj("LookPoint", null, new Vector3(0, 1.5f, 2)).AddComponent<CursorHit>();
		cursor.headLook = look;
		Aim aim = figure.AddComponent<Aim>();
		aim.target = cursor.transform;
		// The eye is 0.1 up and 0.1 forward of the head, and Aim points it at LookPoint.
		aim.joint = Obj("Eye", head, new Vector3(0, 0.1f, 0.1f)).transform;
		Obj("HelpText").AddComponent<HelpText>();

		GameObject cameraTarget = Obj("CameraTarget", null, new Vector3(0, 1.5f, 0));
		CameraTarget camTarget = cameraTarget.AddComponent<CameraTarget>();
		camTarget.maxSpeed = 0.5f;
		TestChangeCamtarget change = cameraTarget.AddComponent<TestChangeCamtarget>();
		change.camTarget = camTarget;
		// The camera target's candidates are the head, the spine and a Feet object at the figure's
		// origin.
		change.targets = new[] { head, spine, Obj("Feet", figure.transform).transform };
		// The camera starts at (0, 2, 5), the same place as its CameraPoint follow.
		CineCam cine = MainCamera(new Vector3(0, 2, 5)).gameObject.AddComponent<CineCam>();
		cine.follow = Obj("CameraPoint", null, new Vector3(0, 2, 5)).transform;
		cine.target = cameraTarget.transform;
	}
}
