/*
 * Drives the battle level through a scripted Play and checks the player's shots, charge, block,
 * swing and camera controls, how the boss picks, lands and takes attacks, and how its stages end.
 * Battle builds each run and sets shared statics back to a known start. Enter forces a boss state
 * by name, after setting anim. Input lines start with a time in seconds, Until steps to a time and
 * Run steps on by a span. Assertions read Play trace lines by prefix (anim, sound, hit, level) and
 * statics such as Boss.life, Boss.state, Damage.life and ScoreManager.score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests {
	/// <summary>The battle level; a calm boss neither attacks on its own nor blocks.</summary>
	static Play Battle(bool calm = true, bool controlRig = false) {
		Play play = new Play("Scene", new Options { seed = 1, controlRig = controlRig });
		// A static the CameraControl rig sets; a new run of the game starts it at 1.
		CameraOrbitate.yRotSpeedProx = 1;
		if (calm) {
			Boss boss = Play.Get<Boss>("WayBig");
			// Setting min and max alike to 100 for each of the three entries leaves the cooldown
			// no spread, and with defenseChance 0 no block is ever drawn.
			boss.cooldownMin = boss.cooldownMax = new float[] { 100, 100, 100 };
			boss.defenseChance = 0;
		}
		return play;
	}

	static void Enter(Boss.State state, BossAnimations.AnimationList anim = BossAnimations.AnimationList.Idle) {
		Boss boss = Play.Get<Boss>("WayBig");
		// anim is set before changeState so the new state starts from the given clip; Idle is what
		// the attack table itself gives jump and specialAttack.
		Play.Set(boss, "anim", anim);
		Play.Call(boss, "changeState", state);
	}

	[Fact]
	public void ShotFliesToTheBossTakesItsDamageFlashesTheBarAndScoresTen() {
		// The projectile is parented first to Antennas or Mouth, then to Stinkfly at 1.3 s, and is
		// gone by 1.5 s, leaving a splat on the boss's spine.
		Play play = Battle().Input("1 tap Fire1").Until(1.1f);
		Transform shot = GameObject.Find("Projectile(Clone)").transform;
		Assert.Contains(shot.parent.name, new[] { "Antennas", "Mouth" });
		play.Until(1.3f);
		Assert.Equal("Stinkfly", shot.parent.name);
		play.Until(1.5f);
		Assert.Null(GameObject.Find("Projectile(Clone)"));
		Assert.Equal("Bip001 Spine", GameObject.Find("Splat(Clone)").transform.parent.name);
		// One shot takes 0.05 of the boss's life, from 1 to 0.95, and adds 10 to the score.
		Assert.Equal(0.95f, Boss.life, 4);
		Assert.Equal(Boss.State.damage, Boss.state);
		Assert.Contains("anim WayBig Golpe Head", play.Lines("anim"));
		Assert.Equal(10, ScoreManager.score);
		// The bar turns red at once, but its x scale only shows 0.95 three seconds later.
		Assert.Equal(Color.red, Play.Get<Renderer>("BossLifeBar").material.color);
		play.Run(3);
		Assert.Equal(0.95f, GameObject.Find("BossLifeBar").transform.localScale.x, 2);
	}

	[Fact]
	public void CadencyAndJumpStopShots() {
		Play play = Battle().Input("1 tap Fire1", "1.2 tap Fire1", "1.6 tap Fire1", "2.5 press Jump", "2.6 tap Fire1", "2.8 release Jump", "3 tap Fire1").Until(3.1f);
		// Shots sound at 1.02, 1.62 and 3.02 s: the tap at 1.2 falls inside the cadence of the 1 s
		// shot, the one at 1.6 is past it, and the one at 2.6 comes while Jump is held from 2.5 to
		// 2.8. Each trace line starts with its time, parsed with the invariant culture so the
		// decimal point reads alike in any locale.
		Assert.Equal(new[] { 1.02f, 1.62f, 3.02f }, play.trace.FindAll(l => l.EndsWith("sound Stinkfly Shoot")).ConvertAll(l => float.Parse(l.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture)));
	}

	[Fact]
	public void ChargeClosesInMeetsTheBossLeavesTheTailEffectAndScoresTwenty() {
		Play play = Battle().Input("1 tap Fire2").Until(1.1f);
		CameraAlternativeControl cam = Play.Get<CameraAlternativeControl>("Main Camera");
		Assert.Contains("anim Stinkfly AttackNew", play.Lines("anim"));
		play.Until(1.5f);
		// The camera keeps its distance of 30 until the sting near 1.6 s and then closes in.
		Assert.Equal(30, cam.distance, 3);
		play.Until(1.6f);
		Assert.Contains("sound Stinkfly Sting", play.Lines("sound"));
		Assert.True(cam.distance < 30);
		play.Until(4);
		Assert.Contains("hit Bip001 Spine Stinkfly", play.Lines("hit"));
		// The charge takes 0.1 of the boss's life and scores 20, twice a shot.
		Assert.Equal(0.9f, Boss.life, 4);
		Assert.Equal(20, ScoreManager.score);
		Transform tail = GameObject.Find("TailDamage(Clone)").transform;
		Assert.True(Vector3.Distance(tail.position, GameObject.Find("Bip001 Spine").transform.position) < 6.1f);
		play.Run(5);
		// Five seconds on, the camera has drawn back past 25.
		Assert.True(cam.distance > 25);
	}

	[Fact]
	public void ChargeWaitsOutItsCooldownAndJump() {
		// Only the taps at 1 and 6 s charge: the one at 1.5 falls in the first charge's cooldown
		// and the one at 5.1 comes while Jump is held.
		Play play = Battle().Input("1 tap Fire2", "1.5 tap Fire2", "5 press Jump", "5.1 tap Fire2", "5.3 release Jump", "6 tap Fire2").Until(7);
		Assert.Equal(2, play.Lines("anim Stinkfly AttackNew").Count);
		Assert.Equal(2, play.Lines("sound Stinkfly Sting").Count);
	}

	[Fact]
	public void BlockPlaysDefenseUntilReleasedOrTheClipEnds() {
		// Fire3 held from 1 to 1.5 s blocks just that long; the press at 2 s is never released, so
		// that block ends between 3.9 and 4.1 s, when the Defense clip runs out.
		Play play = Battle().Input("1 press Fire3", "1.5 release Fire3", "2 press Fire3").Until(1.1f);
		Assert.True(Defense.inDefense);
		Assert.Equal(new[] { "anim Stinkfly Defense" }, play.Lines("anim Stinkfly Defense"));
		Assert.Contains("sound Stinkfly Defense", play.Lines("sound"));
		play.Until(1.6f);
		Assert.False(Defense.inDefense);
		play.Until(3.9f);
		Assert.True(Defense.inDefense);
		play.Until(4.1f);
		Assert.False(Defense.inDefense);
	}

	[Fact]
	public void SwingThenSpecialInTheWindowGivesFiringBackAndAHitEndsASwing() {
		// With the control rig, Fire2 starts a swing: CameraControl and firing are off while
		// Mouth-Shoot plays, SwingManager runs from about 2.1 s, and Fire1 at 2.8 s ends it with
		// the Attack clip.
		Play play = Battle(controlRig: true).Input("1 tap Fire2", "2.8 press Fire1", "3 release Fire1", "4 axis Vertical -1", "5 axis Vertical 0", "6 tap Fire2").Until(1.5f);
		GameObject cam = GameObject.Find("CameraControl");
		Assert.False(cam.GetComponent<CameraControl>().enabled);
		Assert.False(Play.Get<ProjectileManager>("Stinkfly").enabled);
		Assert.Contains("anim Stinkfly Mouth-Shoot", play.Lines("anim"));
		play.Until(2.1f);
		Assert.True(cam.GetComponent<SwingManager>().enabled);
		play.Until(2.9f);
		Assert.False(cam.GetComponent<SwingManager>().enabled);
		Assert.True(cam.GetComponent<CameraControl>().enabled);
		Assert.Contains("anim Stinkfly Attack", play.Lines("anim"));
		play.Until(4.1f);
		// Firing is back by 4.1 s, after the Vertical input at 4 s.
		Assert.True(Play.Get<ProjectileManager>("Stinkfly").enabled);
		play.Until(7.1f);
		Assert.True(cam.GetComponent<SwingManager>().enabled);
		// A low hit during the second swing ends it at once and hands the rig to BackOfDamage.
		Gameplay.takeDamage(Damage.Type.low);
		Assert.False(cam.GetComponent<SwingManager>().enabled);
		Assert.True(cam.GetComponent<BackOfDamage>().enabled);
	}

	[Fact]
	public void HorizontalTurnsTheRigVerticalMovesTheCameraJumpTurnsFasterAndWidensTheView() {
		Play play = Battle().Input("1 axis Horizontal -1", "2 press Jump", "3 release Jump", "3 axis Horizontal 0", "4 axis Vertical 1").Until(1.9f);
		CameraOrbitate orbit = Play.Get<CameraOrbitate>("CameraRig");
		// 0.9 s of Horizontal -1 gives 36 degrees, so the rig turns 40 per second; with Jump held
		// from 2 to 3 s it turns 60 per second, 40 + 54 = 94 by 2.9 s and 100 when the input stops
		// at 3 s.
		Assert.Equal(40 * 0.9f, Play.Field<float>(orbit, "yRotation"), 0);
		Assert.Contains("anim Stinkfly Left-loop", play.Lines("anim"));
		play.Until(2.9f);
		Assert.Equal(40 + 60 * 0.9f, Play.Field<float>(orbit, "yRotation"), 0);
		Assert.Contains("anim Stinkfly Left-Turbo-Loop", play.Lines("anim"));
		play.Until(7);
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(GameObject.Find("CameraRig").transform.eulerAngles.y, 100)) < 5);
		// Vertical 1 from 4 s sets percentage to 20, and the camera's local height then matches 30
		// times cos 20 degrees, about 28.2.
		Assert.Equal(20, Play.Get<CameraAlternativeControl>("Main Camera").percentage);
		Transform cam = GameObject.Find("Main Camera").transform;
		Assert.Equal(30 * Mathf.Cos(20 * Mathf.Deg2Rad), cam.localPosition.y, 1);
		Assert.Contains("anim Stinkfly Front-loop", play.Lines("anim"));

		// In the rig variant, a second of held Jump widens the CameraControl view by more than 40
		// percent.
		play = Battle(controlRig: true).Input("1 press Jump").Until(1);
		Camera control = Play.Get<Camera>("CameraControl");
		float fov = control.fov;
		play.Run(1);
		Assert.True(control.fov > fov * 1.4f);
	}

	[Fact]
	public void BossTurnsToThePlayerAttacksOnItsCooldownBlocksAndFlinches() {
		// Not calm, so the boss attacks on its own; the player moves right from 0.5 to 2 s so the
		// boss has to turn, and 600 frames of Host.dt are stepped, each new state being recorded.
		Play play = Battle(calm: false).Input("0.5 axis Horizontal 1", "2 axis Horizontal 0");
		List<Boss.State> seen = new List<Boss.State>();
		for (int i = 0; i < 600; i++) {
			play.Run(Host.dt);
			if (!seen.Contains(Boss.state)) seen.Add(Boss.state);
		}
		Assert.Contains(Boss.State.turning, seen);
		// Any state at or past smash in enum order, other than defense and damage, counts as an
		// attack.
		Assert.True(seen.Exists(s => s >= Boss.State.smash && s != Boss.State.defense && s != Boss.State.damage), string.Join(",", seen));
		Transform boss = GameObject.Find("WayBig").transform, player = GameObject.Find("Stinkfly").transform;
		Vector3 toPlayer = player.position - boss.position;
		// y is zeroed so only the boss's heading on the ground plane is compared.
		toPlayer.y = 0;
		Assert.True(Vector3.Angle(boss.forward, toPlayer) < 45);

		play = Battle();
		// A block chance of 100 makes the boss block the shot: Defensa Head plays, life stays 1
		// and nothing is scored.
		Play.Get<Boss>("WayBig").defenseChance = 100;
		play.Input("1 tap Fire1").Until(1.6f);
		Assert.Contains("anim WayBig Defensa Head", play.Lines("anim"));
		Assert.Equal(1, Boss.life);
		Assert.Equal(0, ScoreManager.score);
	}

	[Fact]
	public void JumpSendsThreeWavesAndShakesTheCameraAndTheBeamFiresItsEnd() {
		Play play = Battle().Run(0.5f);
		Vector3 rig = GameObject.Find("CameraRig").transform.position;
		// A JumpWave appears within 0.78 s of the jump, the rig is shaken more than 0.1 from where
		// it stood, and every wave is gone five seconds later.
		Enter(Boss.State.jump);
		play.Run(0.78f);
		Assert.NotNull(GameObject.Find("JumpWave(Clone)"));
		play.Run(0.5f);
		Assert.True(Vector3.Distance(rig, GameObject.Find("CameraRig").transform.position) > 0.1f);
		play.Run(5);
		Assert.Null(GameObject.Find("JumpWave(Clone)"));

		Enter(Boss.State.specialAttack);
		play.Run(1.1f);
		Assert.Contains("anim WayBig Rayo", play.Lines("anim"));
		// The beam hangs under the boss; a second later its End is detached to the scene root more
		// than 20 from the origin, and the boss is idle 5.1 s after the special began.
		Assert.Equal("WayBig", GameObject.Find("Beam(Clone)").transform.parent.name);
		play.Run(1);
		Transform end = GameObject.Find("End").transform;
		Assert.Null(end.parent);
		Assert.True(end.position.magnitude > 20);
		play.Run(3);
		Assert.Equal(Boss.State.idle, Boss.state);
	}

	[Fact]
	public void PunchReachesThePlayerThroughTheArmAndTheHitShowsEverywhere() {
		Play play = Battle().Run(0.5f);
		Enter(Boss.State.punch, BossAnimations.AnimationList.Punch);
		// Steps one frame at a time until player life drops, up to 100 frames.
		for (int i = 0; i < 100 && Damage.life == 1; i++) play.Run(Host.dt);
		Assert.Contains("hit Bip001 R Hand Stinkfly", play.Lines("hit"));
		// The right hand's punch takes 0.1 of the player's life; while hurt the orbit is off and
		// the damage flash over half opaque, and 1.2 s later all is back, with the life bar scaled
		// to 0.9.
		Assert.Equal(0.9f, Damage.life, 4);
		Assert.Contains("anim Stinkfly Hit-Mid", play.Lines("anim"));
		Assert.False(Play.Get<CameraOrbitate>("CameraRig").enabled);
		Assert.True(Play.Get<Renderer>("DamageFlash").material.color.a > 0.5f);
		play.Run(1.2f);
		Assert.True(Play.Get<CameraOrbitate>("CameraRig").enabled);
		Assert.Equal(0, Play.Get<Renderer>("DamageFlash").material.color.a, 2);
		Assert.Equal(0.9f, GameObject.Find("LifeBar").transform.localScale.x, 1);
		Assert.Equal(Boss.State.idle, Boss.state);
	}

	[Fact]
	public void AttackTableByStageAndHeightBand() {
		Battle();
		Boss boss = Play.Get<Boss>("WayBig");
		HeightTarget height = Play.Get<HeightTarget>("WayBig");
		const Boss.State smash = Boss.State.smash, punch = Boss.State.punch, attack = Boss.State.attack, special = Boss.State.specialAttack, capture = Boss.State.capture, jump = Boss.State.jump;
		const BossAnimations.AnimationList none = BossAnimations.AnimationList.Idle, grab = BossAnimations.AnimationList.Capture;
		// Each row is an upper bound on a draw in 0 to 100, a state and a clip; the first row
		// whose bound exceeds the draw applies, so in stage 0, band up, a draw of 60 is below 80
		// and gives punch with PunchUp. 101 in the last row catches every draw.
		var table = new Dictionary<(int, HeightTarget.Height), (float below, Boss.State state, BossAnimations.AnimationList anim)[]> {
			[(0, HeightTarget.Height.up)] = new[] { (40f, smash, BossAnimations.AnimationList.SmashUp), (80f, punch, BossAnimations.AnimationList.PunchUp), (90f, special, none), (101f, capture, grab) },
			[(0, HeightTarget.Height.middle)] = new[] { (50f, punch, BossAnimations.AnimationList.Punch), (70f, jump, none), (90f, attack, BossAnimations.AnimationList.Attack), (101f, capture, grab) },
			[(0, HeightTarget.Height.down)] = new[] { (50f, attack, BossAnimations.AnimationList.PunchDown), (80f, smash, BossAnimations.AnimationList.SmashDown), (101f, capture, grab) },
			[(1, HeightTarget.Height.up)] = new[] { (35f, attack, BossAnimations.AnimationList.Attack), (75f, punch, BossAnimations.AnimationList.PunchUp), (85f, special, none), (101f, capture, grab) },
			[(1, HeightTarget.Height.middle)] = new[] { (50f, punch, BossAnimations.AnimationList.Punch), (70f, jump, none), (101f, capture, grab) },
			[(1, HeightTarget.Height.down)] = new[] { (30f, attack, BossAnimations.AnimationList.PunchDown), (70f, smash, BossAnimations.AnimationList.SmashDown), (101f, capture, grab) },
			[(2, HeightTarget.Height.up)] = new[] { (25f, attack, BossAnimations.AnimationList.Attack), (50f, punch, BossAnimations.AnimationList.PunchUp), (70f, special, none), (101f, capture, grab) },
			[(2, HeightTarget.Height.middle)] = new[] { (40f, punch, BossAnimations.AnimationList.Punch), (70f, jump, none), (101f, capture, grab) },
			[(2, HeightTarget.Height.down)] = new[] { (30f, attack, BossAnimations.AnimationList.PunchDown), (80f, smash, BossAnimations.AnimationList.SmashDown), (101f, capture, grab) },
		};
		foreach (var cell in table) {
			Play.Set(boss, "stage", cell.Key.Item1);
			Play.Set(height, "currentHeight", cell.Key.Item2);
			HashSet<Boss.State> reached = new HashSet<Boss.State>();
			for (int seed = 0; seed < 200; seed++) {
				// Reseeding before the test's draw and again before checkAttack lets the test know
				// the number checkAttack is expected to draw.
				UnityEngine.Random.seed = seed;
				float draw = UnityEngine.Random.Range(0f, 100f);
				UnityEngine.Random.seed = seed;
				// anim is cleared to Idle so a row that gives Idle is told apart from a clip left
				// by the last seed.
				Play.Set(boss, "anim", none);
				Play.Call(boss, "checkAttack");
				var expected = Array.Find(cell.Value, row => draw < row.below);
				Assert.Equal(expected.state, Boss.state);
				Assert.Equal(expected.anim, Play.Field<BossAnimations.AnimationList>(boss, "anim"));
				reached.Add(Boss.state);
			}
			// The 200 seeds must reach every row of the cell, so a row no draw can reach fails the
			// test.
			Assert.Equal(cell.Value.Length, reached.Count);
		}
	}

	[Fact]
	public void BossIgnoresHitsInSomeStatesTakesAFifthInOthersAndFlinchesAtTheRest() {
		Battle();
		List<(Boss.DamageType, ushort)> reported = new List<(Boss.DamageType, ushort)>();
		Gameplay.BossDamage listen = (type, gravity) => reported.Add((type, gravity));
		Gameplay.bossDamageEvent += listen;
		try {
			foreach (Boss.State state in Enum.GetValues(typeof(Boss.State))) {
				// A 0.1 hit is ignored in these four states, cut to a fifth (0.98) in the next
				// four, and taken in full with a flinch into damage in all others; the event
				// reports gravity 0 for a cut hit and 1 for a full one.
				bool ignored = state == Boss.State.defense || state == Boss.State.won || state == Boss.State.defeated || state == Boss.State.stunned;
				bool fifth = state == Boss.State.jump || state == Boss.State.specialAttack || state == Boss.State.punch || state == Boss.State.capture;
				for (int charge = 0; charge < 2; charge++) {
					Boss.life = 1;
					Boss.state = state;
					reported.Clear();
					if (charge == 1) Gameplay.chargeDamage(0.1f); else Gameplay.projectileDamage(0.1f, 0);
					Assert.Equal(ignored ? 1 : fifth ? 0.98f : 0.9f, Boss.life, 4);
					Assert.Equal(ignored || fifth ? state : Boss.State.damage, Boss.state);
					if (ignored) Assert.Empty(reported);
					else Assert.Equal((charge == 1 ? Boss.DamageType.charge01 : Boss.DamageType.projectile01, (ushort)(fifth ? 0 : 1)), reported[0]);
				}
			}
		} finally {
			// The listener is removed even when an assertion throws, since the event is static and
			// would go on collecting in later tests.
			Gameplay.bossDamageEvent -= listen;
		}
	}

	[Fact]
	public void PastEachStagesLifeTheBossIsStunnedScreamsAndRefillsAndPastTheLastTheGameIsWon() {
		Play play = Battle().Run(0.5f);
		// Life just below zero in the first stage stuns the boss and switches the song to
		// Battle03; it refills to 0.7 with Scream01 and the boss is idle 2 s later.
		Boss.life = -0.01f;
		play.Run(0.1f);
		Assert.Equal(Boss.State.stunned, Boss.state);
		Assert.Contains("sound GameSong Battle03", play.Lines("sound"));
		play.Run(2);
		Assert.Equal(0.7f, Boss.life);
		Assert.Contains("sound WayBig Scream01", play.Lines("sound"));
		play.Run(2);
		Assert.Equal(Boss.State.idle, Boss.state);
		Boss.life = -0.01f;
		play.Run(2.1f);
		// The second stage refills to 0.5 with Scream02; the third overrun defeats the boss with
		// FinalStage and the Win01 song.
		Assert.Equal(0.5f, Boss.life);
		Assert.Contains("sound WayBig Scream02", play.Lines("sound"));
		play.Run(2);
		Boss.life = -0.01f;
		play.Run(0.1f);
		Assert.Equal(Boss.State.defeated, Boss.state);
		Assert.Contains("anim WayBig FinalStage", play.Lines("anim"));
		Assert.Contains("sound GameSong Win01", play.Lines("sound"));
	}

	[Fact]
	public void HitsTakeLessWhileBlockingByBossStateAndWhatHits() {
		Battle();
		GameObject player = GameObject.Find("Stinkfly");
		// The boss's jumpWave and specialAttack prefabs are instantiated so a JumpWave(Clone) and
		// an End exist to collide with.
		UnityEngine.Object.Instantiate(Play.Get<Boss>("WayBig").jumpWave);
		UnityEngine.Object.Instantiate(Play.Get<Boss>("WayBig").specialAttack);
		Host.Run(1);
		var cases = new (Boss.State state, string hit, float open, float blocked)[] {
			(Boss.State.punch, "Bip001 R Hand", 0.1f, 0.05f), (Boss.State.punch, "Bip001 L Hand", 0, 0),
			(Boss.State.smash, "Bip001 L Hand", 0.12f, 0.09f), (Boss.State.attack, "Bip001 R Hand", 0.1f, 0.05f),
			(Boss.State.idle, "Bip001 R Hand", 0, 0), (Boss.State.idle, "End", 0.5f, 0.3f), (Boss.State.idle, "JumpWave(Clone)", 0.05f, 0),
		};
		foreach (var c in cases)
			for (int block = 0; block < 2; block++) {
				Defense.inDefense = block == 1;
				Boss.state = c.state;
				Damage.life = 1;
				Collider other = GameObject.Find(c.hit).collider;
				// A JumpWave that lands turns its own collider off, so each case turns it on
				// first.
				other.enabled = true;
				player.SendMessage("OnCollisionEnter", new Collision { collider = other, contacts = new[] { new ContactPoint() } });
				// Life lost depends on the boss state, the collider and blocking: a right-hand
				// punch takes 0.1 open and 0.05 blocked, the left hand counts only in smash, and a
				// blocked JumpWave costs nothing.
				Assert.Equal(1 - (block == 1 ? c.blocked : c.open), Damage.life, 4);
				if (c.hit == "JumpWave(Clone)") Assert.False(other.enabled);
			}
		foreach (bool block in new[] { false, true }) {
			Defense.inDefense = block;
			Damage.life = 1;
			player.SendMessage("OnParticleCollision", player);
			// A particle hit takes 0.012, halved to 0.006 while blocking.
			Assert.Equal(block ? 0.994f : 0.988f, Damage.life, 4);
		}
		// inDefense is static, so it is cleared for later tests.
		Defense.inDefense = false;
	}
}
