/*
 * Tests drive the battle level "Scene" through Play, which sets up the example, loads the level
 * and stamps each trace line with the game time. Each test builds its own Play, runs frames with
 * optional scripted input, and then checks trace lines, component flags and the statics Boss.life,
 * Boss.state and Damage.life, which tests also set directly. The assembly attribute in Play.cs
 * turns off parallel runs, so the tests run one at a time. Battle and Fall are used together to
 * pass stages on demand. Because Until counts from Host.time, each check depends on how much time
 * earlier calls have already run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The battle level "Scene" as the example builds it. Battle() makes the boss's cooldowns long so it
// only attacks when a test wants it; Fall() takes Boss.life below 0 so Boss.lifeCheck passes the stage.
public class StageTests {
	static Play Battle(int seed) {
		Play play = new Play("Scene", new Options { seed = seed });
		Boss boss = Play.Get<Boss>("WayBig");
		// One array is assigned to both fields, so the minimum and maximum cooldowns are the same
		// object.
		boss.cooldownMin = boss.cooldownMax = new float[] { 1000, 1000, 1000 };
		return play;
	}

	/// <summary>
	/// Each call passes one stage. Three calls, as in Win, end in Boss.State.defeated.
	/// </summary>
	static void Fall(Play play) {
		Boss.life = -0.01f;
		// The 0.1 s run lets the level's own frames react to the low life before the caller checks
		// anything.
		play.Run(0.1f);
	}

	/// <summary>The scripts a climate cutscene turns off and its end turns back on.</summary>
	static Behaviour[] Controls() => new Behaviour[] { Play.Get<ProjectileManager>("Stinkfly"), Play.Get<DistanceCharge>("Main Camera"),
		Play.Get<Defense>("Stinkfly"), Play.Get<CameraAlternativeControl>("Main Camera"), Play.Get<CameraOrbitate>("CameraRig"),
		Play.Get<PlayerAnim>("Stinkfly"), Play.Get<PlayerAnimations>("Stinkfly") };

	/// <summary>When the trace line ending so was printed.</summary>
	static float When(Play play, string text) =>
		float.Parse(play.trace.First(l => l.EndsWith(text)).Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture);

	/// <summary>
	/// This reads the alpha of the object's material colour. GameObject.Find returns null for a
	/// missing name, so this throws instead of returning 0.
	/// </summary>
	static float Alpha(string name) => Play.Get<Renderer>(name).material.color.a;

	[Fact]
	public void WeatherStagesFadeCloudsInThenRainAndDarknessThenLightningAndFlamesWithTheControlsOffInEachCutscene() {
		// Seed 1 with long cooldowns gives a battle in which the boss stays passive.
		Play play = Battle(1);
		Renderer[] bolts = { Play.Get<Renderer>("Lightning01"), Play.Get<Renderer>("Lightning02") };
		play.Run(1);
		// The ambient light is captured after a second of play, so the later ratios of 0.4 and
		// 0.15 are measured against it.
		float ambient = RenderSettings.ambientLight.r;
		Light flash = Play.Get<Light>("FlashLight");
		ParticleEmitter rain = Play.Get<ParticleEmitter>("Rain"), flames = Play.Get<ParticleEmitter>("Flames01");
		// Life is lowered first, so the 0.15 gain at the cutscene's end is visible: 0.5 + 0.15 =
		// 0.65.
		Damage.life = 0.5f;
		Fall(play);
		play.Until(2);
		Assert.Equal("sound GameSong Battle03", play.Lines("sound GameSong").Last());
		Assert.InRange(Alpha("Clouds01"), 0.1f, 0.9f);
		Assert.Equal("ClimateCam", Camera.main.name);
		// The cutscene keeps the controls off at 10.9 s and gives them back by 11.1 s.
		play.Until(10.9f);
		Assert.All(Controls(), c => Assert.False(c.enabled));
		Assert.False(rain.emit);
		play.Until(11.1f);
		Assert.All(Controls(), c => Assert.True(c.enabled));
		Assert.Equal("Main Camera", Camera.main.name);
		Assert.Equal(0.65f, Damage.life, 4);
		Assert.True(rain.emit);
		Assert.NotNull(GameObject.Find("RainSound"));
		Assert.Equal(1, Alpha("Clouds01"));
		play.Until(16);
		Assert.Equal(ambient * 0.4f, RenderSettings.ambientLight.r, 3);

		// The second Fall comes after the first cutscene is over, so it starts a new cutscene with
		// its own song.
		Fall(play);
		Assert.Equal("sound GameSong Battle02", play.Lines("sound GameSong").Last());
		Assert.Equal("ClimateCam", Camera.main.name);
		play.Until(21);
		Assert.False(flames.emit);
		play.Until(21.2f);
		Assert.True(flames.emit);
		Assert.Contains("sound Flames01 Flames", play.Lines("sound"));
		Assert.Equal(ambient * 0.15f, RenderSettings.ambientLight.r, 3);
		while (!play.Lines("sound FlashLight").Any() && Host.time < 27) play.Run(0.02f);
		// The loop before this stops on the first FlashLight sound, or at 27 s if none plays. At
		// that moment one bolt is fully opaque.
		Assert.Equal(1, bolts.Max(b => b.material.color.a));
		Assert.True(flash.enabled && flash.intensity > 7 && Play.Get<GlowEffect>("Main Camera").enabled);
		play.Run(1);
		Assert.True(flash.intensity < 1 && !Play.Get<GlowEffect>("Main Camera").enabled);
	}

	[Fact]
	public void TouchingTheBonusItemAddsLifeAndStopsNewOnesUntilTheNextClimateEnd() {
		// Seed 3 puts the first item at LifePoint01 (21,14,0): holding left turns the player there.
		Play play = Battle(3).Input("0.1 axis Horizontal -1", "2.4 axis Horizontal 0").Run(0.1f);
		// The first item already exists after 0.1 s, at the spot the seed picks.
		Assert.Equal(new Vector3(21, 14, 0), GameObject.Find("LifeItem(Clone)").transform.position);
		Damage.life = 0.5f;
		play.Until(6);
		Assert.Equal(new[] { "sound LifeItem(Clone) LifeUp" }, play.Lines("sound LifeItem"));
		// Touching the item adds 0.2: 0.5 becomes 0.7.
		Assert.Equal(0.7f, Damage.life, 4);
		play.Until(30);
		Assert.Null(GameObject.Find("LifeItem(Clone)"));
		// No item is left at 30 s. After this stage change none appears by 40 s, but one does by
		// 46 s.
		Fall(play);
		play.Until(40);
		Assert.Null(GameObject.Find("LifeItem(Clone)"));
		play.Until(46);
		Assert.NotNull(GameObject.Find("LifeItem(Clone)"));
	}

	[Fact]
	public void CaptureGrabsThePlayerWithTheControlsOffThenReleasesItAndTheBossIdles() {
		// Seed 15: the boss's first attack, at 4.64 s, is a capture; a charge and a shot land during the grab.
		Play play = new Play("Scene", new Options { seed = 15 }).Input("4.7 tap Fire2", "5 tap Fire1").Until(4.7f);
		CameraOrbitate rig = Play.Get<CameraOrbitate>("CameraRig");
		Behaviour[] held = { Play.Get<CameraAlternativeControl>("Main Camera"), Play.Get<DistanceCharge>("Main Camera"),
			Play.Get<PlayerAnim>("Stinkfly"), Play.Get<PlayerAnimations>("Stinkfly") };
		// At 4.7 s the grab has started but the listed controls are still on.
		Assert.Equal(Boss.State.capture, Boss.state);
		Assert.True(Play.Get<Capture>("Gameplay").enabled);
		Assert.Equal("anim WayBig Capture", play.Lines("anim WayBig").Last());
		Assert.All(held, c => Assert.True(c.enabled));
		play.Until(5.6f);
		Assert.Empty(play.Lines("log"));
		Assert.Equal(new[] { "hit Bip001 Spine Projectile(Clone)", "hit Bip001 Spine Stinkfly" }, play.Lines("hit Bip001 Spine"));
		Assert.Equal(Boss.State.capture, Boss.state);
		// The two hits on "Bip001 Spine" during the grab take the boss from 1 to 0.97 without
		// ending the capture.
		Assert.Equal(0.97f, Boss.life, 4);
		Assert.Empty(play.Lines("anim WayBig Golpe"));
		play.Until(5.7f);
		// By 5.7 s the grab holds the player, so the controls and the rig's input are off.
		Assert.Equal(new[] { "log Got Captureed", "log Capture" }, play.Lines("log"));
		Assert.Equal("anim WayBig StinflyWin", play.Lines("anim WayBig").Last());
		Assert.All(held, c => Assert.False(c.enabled));
		Assert.False(Play.Field<bool>(rig, "useInput"));
		Assert.Equal(Boss.State.capture, Boss.state);
		play.Until(6.7f);
		// About a second later the player is released, the boss idles, and everything the grab
		// turned off is on again.
		Assert.Equal("log Got Released", play.Lines("log").Last());
		Assert.Equal(Boss.State.idle, Boss.state);
		Assert.Equal("anim WayBig Idle", play.Lines("anim WayBig").Last());
		Assert.All(held, c => Assert.True(c.enabled));
		Assert.True(Play.Field<bool>(rig, "useInput"));
		Assert.False(Play.Get<Capture>("Gameplay").enabled);
	}

	[Fact]
	public void ScoreAddsShotsChargesTheComboAndTheStreakAndTheEndHudShowsTheTotal() {
		// As in example/inputs/score.txt: twice a charge, then two shots.
		Play play = new Play("Scene", new Options { seed = 6 })
			.Input("0.04 tap Fire2", "0.34 tap Fire1", "0.94 tap Fire1", "3.14 tap Fire2", "3.44 tap Fire1", "4.04 tap Fire1").Until(4.5f);
		// The score after each hit gives gains of 10, 50, 10, 10, 100 and 10, for a total of 190.
		Assert.Equal(new[] { 0, 10, 60, 70, 80, 180, 190 }.Select(n => "text Score " + n), play.Lines("text Score"));
		// A life of 0 ends the battle. The final score is printed once, and the battle HUD is
		// gone.
		Damage.life = 0;
		play.Run(0.1f);
		Assert.Equal("text FinalScore 190", play.Lines("text FinalScore").Single());
		Assert.Null(GameObject.Find("ScoreHUD"));
		play.Run(7.1f);
		Assert.Equal("190", Play.Get<TextMesh>("FinalScore").text);
	}

	[Fact]
	public void WinPlaysTheCutsceneAndThePlayAgainButtonLightsOnHoverAndReloadsSceneElseLoadingFollowsAMinuteLater() {
		// Stage 1, stage 2 inside its cutscene, and past the last stage once that cutscene is over.
		(Play, float) Win() {
			// Falls at about 1 s, 5.5 s and 11.2 s pass all three stages, the last one during the
			// second stage's cutscene.
			Play play = Battle(1).Run(1);
			Fall(play);
			play.Until(5.5f);
			Fall(play);
			play.Until(11.2f);
			Fall(play);
			Assert.Equal(Boss.State.defeated, Boss.state);
			Assert.Equal("sound GameSong Win01", play.Lines("sound GameSong").Last());
			Assert.Equal("EndCam", Camera.main.name);
			// Later times are counted from the game time stamped on the win song's trace line.
			return (play, When(play, "sound GameSong Win01"));
		}
		(Play win, float won) = Win();
		win.Until(won + 23.3f);
		Assert.Null(GameObject.Find("ScoreHUD"));
		win.Until(won + 23.5f);
		Assert.Equal("anim Ben landing", win.Lines("anim Ben").Single());
		// Win calls no hits, so the final score shows 0.
		Assert.Equal("0", Play.Get<TextMesh>("FinalScore").text);
		// The end HUD shows at 34.6 s.
		win.Input("36 mouse 720 100", "37 mouse 300 300", "38 click 500 450", "40 click 720 450").Until(36.3f);
		// Hovering lights the button, and moving the mouse away at 37 s clears it again.
		Assert.Equal(1, Alpha("ButtonOn"));
		win.Until(37.3f);
		Assert.Equal(0, Alpha("ButtonOn"));
		win.Until(39.9f);
		// The click at 38 s, away from the button, plays no sound.
		Assert.Empty(win.Lines("sound ButtonOn"));
		win.Until(41.1f);
		Assert.Equal(new[] { "sound ButtonOn Click" }, win.Lines("sound ButtonOn"));
		// One "level Scene" line comes from the first load and one from the reload. The reload
		// restarts Battle01 and sets Boss.life back to 1.
		Assert.Equal(new[] { "level Scene", "level Scene" }, win.Lines("level"));
		Assert.Equal(2, win.Lines("sound GameSong Battle01").Count);
		Assert.Equal(1, Boss.life);

		(win, won) = Win();
		// Without a click, the level stays "Scene" at won + 84.8 s and has switched to "Loading"
		// by won + 85 s.
		win.Until(won + 84.8f);
		Assert.Equal("Scene", Application.loadedLevelName);
		win.Until(won + 85);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void LosePlaysTheCutsceneAndLoadingFollowsAMinuteLater() {
		// Seed 2: the boss's first punch takes the last of the life.
		Play play = new Play("Scene", new Options { seed = 2 });
		// The first punch, with this seed, takes the 0.05 left, and the life stops at 0.
		Damage.life = 0.05f;
		play.Until(8);
		Assert.Equal(0, Damage.life);
		float lost = When(play, "sound GameSong Lose");
		Assert.Contains("anim Stinkfly Exausted-Loop", play.Lines("anim"));
		Assert.Equal("EndCam", Camera.main.name);
		Assert.False(Play.Get<Boss>("WayBig").enabled);
		play.Until(lost + 7.1f);
		Assert.NotNull(GameObject.Find("ScoreHUD"));
		Assert.Equal("anim Ben landing", play.Lines("anim Ben").Single());
		// The lose sequence plays three of Ben's clips in order, and then "Loading" follows
		// between lost + 69.4 s and lost + 69.6 s.
		play.Until(lost + 69.4f);
		Assert.Equal(new[] { "anim Ben landing", "anim Ben idleToLose", "anim Ben loseLoop" }, play.Lines("anim Ben"));
		Assert.Equal("Scene", Application.loadedLevelName);
		play.Until(lost + 69.6f);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void AStageChangeInsideTheCutscenePlaysItsClipAndTheOneCutsceneEndGivesBackLifeOnceAndEveryControl() {
		Play play = Battle(1).Run(1);
		Assert.Equal(new[] { "sound GameSong Battle01" }, play.Lines("sound GameSong"));
		Fall(play);
		play.Until(5.5f);
		// This Fall lands inside the first cutscene, so Battle02 follows Battle03 and becomes the
		// playing clip.
		Fall(play);
		Assert.Equal(new[] { "sound GameSong Battle01", "sound GameSong Battle03", "sound GameSong Battle02" }, play.Lines("sound GameSong"));
		Assert.Equal("Battle02", Play.Get<AudioSource>("GameSong").clip.name);
		play.Until(10.9f);
		Assert.All(Controls(), c => Assert.False(c.enabled));
		Assert.Equal("ClimateCam", Camera.main.name);
		play.Until(11.1f);
		Assert.All(Controls(), c => Assert.True(c.enabled));
		Assert.Equal("Main Camera", Camera.main.name);
		// The one cutscene end restores life to 1. Setting 0.5 and still reading 0.5 at 20 s shows
		// no second gain.
		Assert.Equal(1, Damage.life);
		Damage.life = 0.5f;
		play.Until(20);
		Assert.Equal(0.5f, Damage.life);
	}

	[Fact]
	public void BonusItemsSpawnAtALifePointForEightSecondsThenEveryTwelveAndAClimateEndMakesTheNextAFirstOneAgain() {
		Play play = Battle(1);
		Vector3[] points = { new Vector3(21, 14, 0), new Vector3(0, 14, -21), new Vector3(-21, 14, 0) };
		GameObject last = null;
		System.Collections.Generic.List<float> spawns = new System.Collections.Generic.List<float>();
		// Each new item: the one before is gone, and it stands at a life point.
		void Watch(float until) {
			// The loop checks the time before each 0.02 s step, so it stops at the first frame at
			// or past `until`.
			for (; Host.time < until; play.Run(0.02f)) {
				GameObject item = GameObject.Find("LifeItem(Clone)");
				if (item == null || item == last) continue;
				// Unity's overloaded == treats a destroyed object as null, so this holds only if
				// the previous item is gone.
				Assert.True(last == null);
				Assert.Contains(item.transform.position, points);
				spawns.Add(Host.time);
				last = item;
			}
		}
		Watch(21);
		Fall(play);
		Watch(50);
		Assert.Equal(0.06f, spawns[0], 3);
		// Each gap is a spawn time minus the one before. For example, 0.06 and 8.06 give 8.0. The
		// last gap is 8 again, after the climate end at 21 s.
		Assert.Equal(new[] { 8.0, 12, 12, 8 }, spawns.Skip(1).Select((t, i) => System.Math.Round(t - spawns[i], 1)));
	}
}
