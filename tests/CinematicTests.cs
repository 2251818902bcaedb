/*
 * Plays the three cinematic scenes and checks that the Follow point rides the named iTweenPath
 * paths shot by shot, the camera and text fades along the way, and, in HeadLook, where the look
 * point, eye, neck and camera target go under mouse and key input. Near asserts two points lie
 * within a distance and prints both when they don't.
 */
using UnityEngine;
using Xunit;

public class CinematicTests {
	static void Near(Vector3 expected, Vector3 actual, float within) =>
		Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + " got " + actual);

	[Fact]
	public void ForestFliesItsThreeShotsOnTheirPathsAndLoops() {
		Play play = new Play("Forest01").Until(13.9f);
		Transform follow = GameObject.Find("Follow").transform, target = GameObject.Find("Target").transform;
		// At 13.9 s Follow ends the F02 shot at node 2 with the title text shown; it starts F01 at
		// 14 s, F03 at 28 s and F02 again at 53 s.
		Near(iTweenPath.GetPath("F02F")[2], follow.position, 0.1f);
		Near(iTweenPath.GetPath("F02T")[2], target.position, 0.1f);
		Assert.Equal(0, Play.Get<Renderer>("Fade").material.color.a, 2);
		Assert.Equal(1, Play.Get<Renderer>("TextPresents").material.color.a, 2);
		play.Until(14.1f);
		Near(iTweenPath.GetPath("F01F")[0], follow.position, 0.1f);
		Near(follow.position, Camera.main.transform.position, 0.5f);
		play.Until(28.1f);
		Near(iTweenPath.GetPath("F03F")[0], follow.position, 0.1f);
		play.Until(53.1f);
		Near(iTweenPath.GetPath("F02F")[0], follow.position, 0.1f);
	}

	[Fact]
	public void RunFliesItsThreeShotsTracksBenLastAndLoops() {
		Play play = new Play("TheRun01").Until(6.9f);
		CineCam cam = Camera.main.GetComponent<CineCam>();
		Transform follow = GameObject.Find("Follow").transform, ben = GameObject.Find("Ben").transform;
		// Shots change at 7 and 14 s; from 14 s the camera aims at BenHead, and at 24 s it aims at
		// TargetSmooth again as Ben moves about 67 units along z.
		Near(iTweenPath.GetPath("R01F")[2], follow.position, 0.1f);
		// The aim point trails Target along R01T.
		Transform aim = GameObject.Find("TargetSmooth").transform;
		Near(GameObject.Find("Target").transform.position, aim.position, 1);
		Assert.True(Vector3.Distance(iTweenPath.GetPath("R01T")[0], aim.position) > 20);
		Assert.Equal(0, Play.Get<Renderer>("TextPresents").material.color.a, 2);
		play.Until(7.1f);
		Near(iTweenPath.GetPath("R02F")[0], follow.position, 0.1f);
		play.Until(14.1f);
		Assert.Same(GameObject.Find("BenHead").transform, cam.target);
		Near(iTweenPath.GetPath("R03F")[0], follow.position, 0.1f);
		play.Until(23.9f);
		Near(new Vector3(-137.5398f, 0.009497643f, 16.9695f), ben.position, 0.5f);
		play.Until(24.1f);
		Assert.Same(GameObject.Find("TargetSmooth").transform, cam.target);
		Near(new Vector3(-136.2084f, 0.009497643f, -50.4202f), ben.position, 0.5f);
	}

	[Fact]
	public void HeadLookFollowsMouseAndArrowsTurnsTheHeadAndSwitchesCameraTargets() {
		Play play = new Play("HeadLook").Input("0.1 mouse 200 150", "1 press UpArrow", "2 release UpArrow", "3 tap X", "6 tap C");
		Play.Get<Aim>("Figure").effect = 0.5f;
		play.Run(0.9f);
		Assert.Equal(4, play.Lines("label").Count);
		Transform point = GameObject.Find("LookPoint").transform, neck = GameObject.Find("Neck").transform;
		Assert.Equal(1.5f, point.position.y, 3);
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(200, 150, 0));
		// The point lies where the ray through screen point 200, 150 meets y = 0, raised by 1.5;
		// UpArrow held from 1 to 2 s lifts it to 2.5.
		Near(ray.origin + ray.direction * (-ray.origin.y / ray.direction.y) + Vector3.up * 1.5f, point.position, 0.01f);
		// The eye turns half of the look's yaw, here a negative one, toward the point mirrored in z.
		Transform eye = GameObject.Find("Eye").transform;
		Quaternion look = Quaternion.LookRotation(eye.position - new Vector3(point.position.x, eye.position.y, -point.position.z));
		Assert.True(look.eulerAngles.y > 180);
		Assert.Equal(Quaternion.Angle(Quaternion.identity, look) / 2, Quaternion.Angle(Quaternion.identity, eye.rotation), 0);
		play.Until(2.1f);
		Assert.Equal(2.5f, point.position.y, 1);
		float turned = Vector3.Angle(neck.forward, point.position - neck.position);
		Play.Get<HeadLookController>("Figure").enabled = false;
		neck.localRotation = Quaternion.identity;
		GameObject.Find("Spine").transform.localRotation = Quaternion.identity;
		// The neck's angle to the point must be at least 10 degrees less than once the controller
		// is off and neck and spine are back at rest.
		Assert.True(turned < Vector3.Angle(neck.forward, point.position - neck.position) - 10, "the neck turned " + turned);
		play.Until(5.9f);
		// X at 3 s moves CameraTarget to the spine and C at 6 s to the feet.
		Near(GameObject.Find("Spine").transform.position, GameObject.Find("CameraTarget").transform.position, 0.1f);
		play.Until(9);
		Near(GameObject.Find("Feet").transform.position, GameObject.Find("CameraTarget").transform.position, 0.1f);
	}
}
