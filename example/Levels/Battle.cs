// The battle level "Scene": the boss at the origin facing +z, the camera rig pivoting on it with the
// player in front of the chosen camera, the HUD, the weather, the managers and their prefabs.
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// Order matters here: the prefabs come first because the boss stores the beam and the wave,
	/// the boss's body exists before the rig looks at it, and the chosen camera exists before the
	/// player, which is its child. The player's transform pt is then handed to the boss's targets,
	/// arms, capture, the end camera and both end managers.
	/// </summary>
	public static void Scene() {
		// Gameplay hosts the level-wide components added further down: ClimateManager,
		// BattleMusic, BonusLifeManager, Capture, WinManager and LoseManager.
		GameObject game = Obj("Gameplay");
		game.AddComponent<Gameplay>();
		// Prefabs: projectile, splat, charge tail effect, jump wave, beam with its end piece, life bonus
		GameObject projectile = Host.Prefab(Ball("Projectile", 0.5f));
		PlayerProjectile shot = projectile.AddComponent<PlayerProjectile>();
		// The splat is a plain Shape, so it has a renderer and no collider.
		shot.splat = Host.Prefab(Shape("Splat"));
		shot.damage = 0.05f;
		projectile.AddComponent<Rigidbody>();
		GameObject tailHit = Host.Prefab(Obj("TailDamage"));
		tailHit.AddComponent<ParticleEmitter>();
		GameObject wave = Host.Prefab(Ball("JumpWave", 0.5f));
		GameObject beam = Host.Prefab(Obj("Beam"));
		// All five emitters and the light are added to the one Beam object, and each field keeps
		// the instance its own AddComponent call returned.
		BossSpecialAttack ray = beam.AddComponent<BossSpecialAttack>();
		ray.inAnim = beam.AddComponent<ParticleEmitter>();
		ray.emit01 = beam.AddComponent<ParticleEmitter>();
		ray.emit02 = beam.AddComponent<ParticleEmitter>();
		ray.beam01 = beam.AddComponent<ParticleEmitter>();
		ray.beam02 = beam.AddComponent<ParticleEmitter>();
		ray.inLight = beam.AddComponent<Light>();
		// The end piece is a child of the beam at its origin with a radius 3 collider, so it moves
		// with the beam.
		ray.end = Ball("End", 3, beam.transform);
		ray.end.AddComponent<ParticleEmitter>();
		// The bonus prefab gives 0.2 life and plays a 1 s LifeUp clip from its own source.
		GameObject bonus = Host.Prefab(Ball("LifeItem", 2));
		bonus.AddComponent<LifeItem>().lifePlus = 0.2f;
		Sound(bonus, "LifeUp");

		// The boss: body and head parts, hands moved by the IK arms, clips and sounds
		GameObject way = Obj("WayBig");
		Boss boss = way.AddComponent<Boss>();
		Transform body = Ball("Bip001 Spine", 6, way.transform, new Vector3(0, 12, 0)).transform;
		Transform head = Ball("Bip001 Head", 2.5f, way.transform, new Vector3(0, 21, 1)).transform;
		Transform rHand = Ball("Bip001 R Hand", 1.5f, way.transform, new Vector3(8, 10, 4)).transform;
		Transform lHand = Ball("Bip001 L Hand", 1.5f, way.transform, new Vector3(-8, 10, 4)).transform;
		// Clips reuses the object's Animation if it already has one, so every name lands on one
		// component.
		Clips(way, "Idle", "Aplastar", "Aplastar UP", "Aplastar Down", "Ataque", "Capture", "OpenCloseHand", "StinflyLose", "StinflyWin",
			"Puch", "Punch UP", "Punch Down", "Defensa", "Defensa V2", "Defensa Down", "Defensa Head", "Defensa Head UP", "Defensa Left Head",
			"Defensa Left Head UP", "Defensa Ledt Down", "Defensa Right Head", "Defensa Right Head UP", "Defensa Right Down", "Golpe suave",
			"Golpe Head", "Golpe Fuerte", "Golpe Fuerte Down", "Turn Left", "Turn Rigth", "Aturdido", "Grito", "Grito UP", "Grito Down",
			"Cansado Low", "Cansado Hard", "Vencido", "Rayo", "Levantarse v1", "Levantarse V2", "Jump", "Walk", "FinalStage");
		way.AddComponent<BossAnimations>();
		// Ball built the body through Shape, which is why body.renderer exists here.
		way.AddComponent<DamageColorAnim>().mesh = body.renderer;
		// Each Sound call adds its own AudioSource with a 1 s clip. boss.audioSource is one more
		// source with no clip set, and the scream clips are given separately.
		boss.defenseSound = Sound(way, "BossDefense");
		boss.punchRight = Sound(way, "PunchRight");
		boss.punchLeft = Sound(way, "PunchLeft");
		boss.audioSource = way.AddComponent<AudioSource>();
		boss.scream01 = new AudioClip("Scream01");
		boss.scream02 = new AudioClip("Scream02");
		// The two arrays are read as pairs by index, (4, 6), (3, 5) and (2, 4), so keep them the
		// same length.
		boss.cooldownMin = new float[] { 4, 3, 2 };
		boss.cooldownMax = new float[] { 6, 5, 4 };
		boss.defenseChance = 25;
		// Both fields take the prefabs built above, which is why those come first.
		boss.specialAttack = beam;
		boss.jumpWave = wave;

		// The camera rig on the boss: the alternative camera and the CameraControl one; the chosen one holds the player
		bool control = Example.options.controlRig;
		// The rig sits unparented at the origin, orbits way and looks at the body. Both cameras
		// are its children, so they turn with it.
		GameObject rig = Obj("CameraRig");
		CameraOrbitate orbit = rig.AddComponent<CameraOrbitate>();
		rig.AddComponent<ShakeCamera>();
		orbit.target = way.transform;
		orbit.lookAtTarget = body;
		orbit.yRotationSpeed = 40;
		GameObject alt = Obj("Main Camera", rig.transform, new Vector3(0, 15, 26));
		Camera altCam = alt.AddComponent<Camera>();
		// The chained assignment stores the same component in orbit.cam2 and in orbitCam.
		// height.cam uses it later whichever camera is chosen.
		CameraAlternativeControl orbitCam = orbit.cam2 = alt.AddComponent<CameraAlternativeControl>();
		orbitCam.min = 20;
		orbitCam.max = 100;
		orbitCam.percentage = 60;
		orbitCam.distance = 30;
		orbitCam.speed = 30;
		// DistanceCharge, SunShafts and GlowEffect stay on the alternative camera in both rig
		// modes. The charge is filled in after the player exists, the shafts go to the climate and
		// the glow goes to the flash light.
		DistanceCharge charge = alt.AddComponent<DistanceCharge>();
		SunShafts shafts = alt.AddComponent<SunShafts>();
		GlowEffect glow = alt.AddComponent<GlowEffect>();
		GameObject ctl = Obj("CameraControl", rig.transform, new Vector3(0, 10.5f, 23));
		CameraControl steer = orbit.cam = ctl.AddComponent<CameraControl>();
		// Both ranges hold the camera's starting local position: 10.5 lies within 4–30 for y and
		// 23 within 22–30 for z.
		steer.minY = 4;
		steer.maxY = 30;
		steer.minZ = 22;
		steer.maxZ = 30;
		ctl.GetComponent<BackOfDamage>().targetPercentage = 0.5f;
		// With control true, the CameraControl object's camera becomes main and the alternative
		// camera is disabled and its object deactivated. With control false it is the other way
		// round. mainCam is reused by the player, the weather and the end managers.
		Camera mainCam = control ? ctl.camera : altCam;
		(control ? altCam : ctl.camera).enabled = false;
		(control ? alt : ctl).active = false;
		mainCam.tag = "MainCamera";

		// The player in front of the chosen camera
		GameObject player = Ball("Stinkfly", 1, mainCam.transform, new Vector3(-1.2f, 0, 5));
		Transform pt = player.transform;
		// Ball added the renderer, and it is disabled right away.
		player.renderer.enabled = false;
		player.AddComponent<Rigidbody>();
		player.AddComponent<StinkFlyEnable>();
		Damage damage = player.AddComponent<Damage>();
		damage.partivclesTailDamage = tailHit;
		damage.damage01 = Sound(player, "Hit");
		player.AddComponent<Defense>().defense = Sound(player, "Defense");
		Clips(player, "Idle", "Left-loop", "Right-loop", "Front-loop", "back-Loop", "Left-Turbo-Loop", "Right-Turbo-Loop", "Front-Turbo-Loop",
			"Back-Turbo-Loop", "Antenas-Shoot", "Mouth-Shoot", "Attack", "Hit-Low", "Hit-Mid", "Hit-Hard", "Exausted-Loop", "Defense", "AttackNew", "FinalStage");
		player.AddComponent<PlayerAnimations>();
		player.AddComponent<PlayerAnim>();
		ProjectileManager gun = player.AddComponent<ProjectileManager>();
		// Both muzzles sit 2 units ahead of the player, the antennas 0.5 up and the mouth 0.3
		// down. Shots aim at the body, the head and body serve as hit parents, and both hands are
		// ignored.
		gun.origins = new[] { Obj("Antennas", pt, new Vector3(0, 0.5f, 2)).transform, Obj("Mouth", pt, new Vector3(0, -0.3f, 2)).transform };
		gun.target = body;
		gun.projectiles = new[] { projectile };
		gun.hitHightFather = head;
		gun.hitLowFather = body;
		gun.hitIgnore = new[] { rHand, lHand };
		gun.attackAudioSource = Sound(player, "Shoot");
		gun.cadency = 0.5f;
		gun.speed = 60;
		player.AddComponent<SpecialAttack>();
		// The trail is a child of the player at its origin but is owned by the DistanceCharge on
		// the alternative camera, so it is set only now that the player exists.
		charge.tail = Obj("Tail", pt).AddComponent<TrailRenderer>();
		charge.stingAudio = Sound(player, "Sting");
		charge.minSpeed = 2;
		charge.maxSpeed = 3;
		charge.damage = 0.1f;
		charge.cooldown = 1.5f;
		// steer.player is set here rather than with the other CameraControl fields because the
		// player did not exist then.
		steer.player = pt;
		// LookAt runs after the player is parented, so when each camera turns toward the body, the
		// player keeps its offset in front of it.
		alt.transform.LookAt(body);
		ctl.transform.LookAt(body);

		// The boss's targets
		AngleTarget angle = way.GetComponent<AngleTarget>();
		RangeTarget range = way.GetComponent<RangeTarget>();
		HeadLookController look = way.GetComponent<HeadLookController>();
		// The chained assignment makes all three components aim at the player's transform.
		angle.target = range.target = look.target = pt;
		angle.front = 30;
		angle.side = 90;
		range.closeRange = 15;
		range.farRange = 40;
		// The only bending segment starts and ends at the head.
		look.segments = new[] { new BendingSegment { firstTransform = head, lastTransform = head } };
		FaceTarget face = way.AddComponent<FaceTarget>();
		face.target = pt;
		face.speed = 2;
		// height.cam is the alternative camera's control even when the CameraControl camera is the
		// main one.
		HeightTarget height = way.AddComponent<HeightTarget>();
		height.target = pt;
		height.cam = orbitCam;
		height.up = 40;
		height.down = 80;
		// Arm adds a separate ikLimb per call to way, each one driving one hand toward the player.
		boss.rightArm = Arm(way, rHand, pt);
		boss.leftArm = Arm(way, lHand, pt);

		// The HUD: life bars, live score, and the end score with the play-again button (inactive until the end)
		GameObject hud = Obj("HUD");
		ScoreManager score = hud.AddComponent<ScoreManager>();
		// Each bar lists itself in blinkDamage, so the bar that blinks is the one that shows that
		// life.
		GameObject lifeBar = Shape("LifeBar", hud.transform), bossBar = Shape("BossLifeBar", hud.transform);
		PlayerLife life = lifeBar.AddComponent<PlayerLife>();
		life.blinkDamage = new[] { lifeBar };
		life.flashDamage = Shape("DamageFlash", hud.transform);
		bossBar.AddComponent<BossLife>().blinkDamage = new[] { bossBar };
		// The live score text sits on the HUD. The final score and the play-again buttons sit
		// under ScoreHUD.
		score.textC = Obj("Score", hud.transform).AddComponent<TextMesh>();
		GameObject endHud = Obj("ScoreHUD");
		score.text = Obj("FinalScore", endHud.transform).AddComponent<TextMesh>();
		PlayAgain again = endHud.AddComponent<PlayAgain>();
		again.buttonOn = Shape("ButtonOn", endHud.transform);
		Sound(again.buttonOn, "Click");
		again.buttonoff = Shape("ButtonOff", endHud.transform);
		// ScoreHUD is deactivated only after its children and PlayAgain fields are set. The win
		// and lose managers receive it as scoreHUD.
		endHud.active = false;

		// The weather and its cutscene
		GameObject sky = Obj("Climate01");
		Climate01 climate = sky.AddComponent<Climate01>();
		climate.dome = Shape("Dome", sky.transform);
		climate.clounds = new[] { Shape("Clouds01", sky.transform), Shape("Clouds02", sky.transform), Shape("Clouds03", sky.transform) };
		climate.rain = Obj("Rain", sky.transform).AddComponent<ParticleEmitter>();
		climate.cloundsEffect = Obj("CloudsEffect", sky.transform).AddComponent<ParticleEmitter>();
		// The two flames mirror each other at x = ±20, 10 behind the boss, and each has its own
		// Flames source.
		GameObject fire1 = Obj("Flames01", sky.transform, new Vector3(20, 0, -10)), fire2 = Obj("Flames02", sky.transform, new Vector3(-20, 0, -10));
		climate.flames = new[] { fire1.AddComponent<ParticleEmitter>(), fire2.AddComponent<ParticleEmitter>() };
		climate.flamesAudio = new[] { Sound(fire1, "Flames"), Sound(fire2, "Flames") };
		climate.lightning = new[] { Shape("Lightning01", sky.transform, new Vector3(30, 40, -30)), Shape("Lightning02", sky.transform, new Vector3(-30, 40, -30)) };
		// Every lightning shape gets a Lightning component. They sit at x = ±30, 40 up and 30
		// behind.
		foreach (GameObject bolt in climate.lightning) bolt.AddComponent<Lightning>();
		GameObject flash = Obj("FlashLight", sky.transform, new Vector3(0, 50, 0));
		climate.lightningLight = flash.AddComponent<Light>();
		climate.lightningLight.intensity = 8;
		Sound(flash, "Thunder");
		// The flash light's LighttingLight drives the GlowEffect from the alternative camera.
		flash.AddComponent<LighttingLight>().glow = glow;
		flash.AddComponent<Thunder>();
		climate.mainLight = Obj("MainLight", sky.transform).AddComponent<Light>();
		climate.shaft = shafts;
		climate.rainSound = Obj("RainSound", sky.transform);
		// Sound returns the new source, so looping is set on the rain source itself.
		Sound(climate.rainSound, "Rain").loop = true;
		ClimateManager weather = game.AddComponent<ClimateManager>();
		weather.climate01 = sky;
		weather.climageAnim = Obj("ClimateAnim");
		weather.mainCam = mainCam;
		// ClimateCam is a child of ClimateAnim, 25 up and 60 ahead. body.position is read once
		// here, so it faces where the body is at build time.
		LookingCamera("ClimateCam", weather.climageAnim.transform, new Vector3(0, 25, 60), body.position);

		// Music, bonus lives (on the player's orbit), capture
		Transform points = Obj("Points").transform;
		// Point parents each named point under Points, which sits at the origin, so these
		// coordinates are also world positions.
		Transform Point(string name, float x, float y, float z) => Obj(name, points, new Vector3(x, y, z)).transform;
		BattleMusic music = game.AddComponent<BattleMusic>();
		music.battle01 = new AudioClip("Battle01");
		music.battle02 = new AudioClip("Battle02");
		music.battle03 = new AudioClip("Battle03");
		BonusLifeManager lives = game.AddComponent<BonusLifeManager>();
		lives.lifeBonus01 = bonus;
		// The three life points lie on a circle of radius 21 at height 14, at +x, -z and -x. None
		// is at +z.
		lives.positions = new[] { Point("LifePoint01", 21, 14, 0), Point("LifePoint02", 0, 14, -21), Point("LifePoint03", -21, 14, 0) };
		lives.inicialTime = 8;
		lives.time = 12;
		Capture capture = game.AddComponent<Capture>();
		capture.stin = player;
		capture.way = way;

		// The end cutscenes: one camera, ben, the points and path "goto4"
		GameObject endCam = LookingCamera("EndCam", null, new Vector3(0, 15, 45), body.position);
		CineCam cine = endCam.AddComponent<CineCam>();
		// BenSpot is at (0, 0, 40) and Ben sits 0.04 above it, so Ben's world position is (0,
		// 0.04, 40).
		GameObject ben = Obj("Ben", Obj("BenSpot", null, new Vector3(0, 0, 40)).transform, new Vector3(0, 0.04f, 0));
		Clips(ben, "landing", "win", "idleToLose", "loseLoop");
		again.ben = ben;
		// The chained assignment makes stinflyPoint, at (0, 15, 40), the end camera's follow
		// point. The camera targets the player.
		Transform stinflyPoint = cine.follow = Point("StinflyPoint", 0, 15, 40), benPoint = Point("BenPoint", 0, 3, 48);
		cine.target = pt;
		WinManager win = game.AddComponent<WinManager>();
		LoseManager lose = game.AddComponent<LoseManager>();
		// The chained assignments give both managers the same objects. Only the win manager
		// receives the boss, its clips, the go-to points, the splashes and the death effects.
		win.gameCam = lose.gameCam = mainCam;
		win.animCamO = lose.animCamO = endCam;
		win.animCam = lose.animCam = cine;
		win.ben = lose.ben = ben;
		win.benTarget = lose.benTarget = ben.transform;
		win.stinfly = lose.stinfly = pt;
		win.benPoint = lose.benPoint = benPoint;
		win.stinflyPoint = lose.stinflyPoint = stinflyPoint;
		win.stinflyObj = lose.stinflyObj = player;
		win.scoreHUD = lose.scoreHUD = endHud;
		// score here is the live score text's object, not ScoreHUD.
		win.score = lose.score = score.textC.gameObject;
		win.waybigObj = way;
		win.win01 = new AudioClip("Win01");
		win.win02 = new AudioClip("Win02");
		lose.lose = new AudioClip("Lose");
		win.wayBigLastScream = Sound(way, "LastScream");
		// The points are paired by number, with each gotoNN matched by an fgotoNN.
		win.sGoto01 = Point("sGoto01", 0, 14, 30);
		win.goto01 = Point("goto01", 6, 15, 36);
		win.fgoto01 = Point("fgoto01", 0, 16, 24);
		win.goto02 = Point("goto02", -8, 20, 20);
		win.fgoto02 = Point("fgoto02", 0, 18, 15);
		win.goto03 = Point("goto03", 10, 25, 10);
		win.fgoto03 = Point("fgoto03", 0, 20, 12);
		win.goto04 = Point("goto04", 8, 22, -10);
		win.fgoto04 = Point("fgoto04", 0, 30, 20);
		win.goto05 = Point("goto05", 0, 12, 45);
		win.fgoto05 = Point("fgoto05", 0, 40, 30);
		win.goto06 = Point("goto06", 0, 5, 50);
		win.fgoto06 = Point("fgoto06", 0, 2, 40);
		// Path goto4 copies plain vectors: goto03's (10, 25, 10) and goto04's (8, 22, -10) with
		// (12, 24, 0) between them. Moving those point objects does not move the path.
		iTweenPath path = points.gameObject.AddComponent<iTweenPath>();
		path.pathName = "goto4";
		path.nodes.AddRange(new[] { new Vector3(10, 25, 10), new Vector3(12, 24, 0), new Vector3(8, 22, -10) });
		// The splashes and flash effects are children of EndCam at its origin, so they follow that
		// camera.
		win.spash01 = Shape("Splash01", endCam.transform).renderer;
		win.spash02 = Shape("Splash02", endCam.transform).renderer;
		win.spash03 = Shape("Splash03", endCam.transform).renderer;
		win.flashEffect = Shape("FlashEffect", endCam.transform);
		win.flashEffect02 = Shape("FlashEffect02", endCam.transform);
		// DeathEffects sits 12 up under way, at the body's height.
		GameObject death = Obj("DeathEffects", way.transform, new Vector3(0, 12, 0));
		win.deathEffects = new[] { death.AddComponent<ParticleEmitter>(), death.AddComponent<ParticleEmitter>() };
	}

	/// <summary>A shape with a sphere collider of that radius.</summary>
	static GameObject Ball(string name, float radius, Transform parent = null, Vector3 position = default(Vector3)) {
		// position is local to parent, or a world position when parent is null.
		GameObject go = Shape(name, parent, position);
		go.AddComponent<SphereCollider>().radius = radius;
		return go;
	}

	static ikLimb Arm(GameObject go, Transform hand, Transform target) {
		// Each call adds another ikLimb to the same object, so the boss gets one per hand.
		ikLimb arm = go.AddComponent<ikLimb>();
		arm.hand = hand;
		arm.target = target;
		return arm;
	}

	/// <summary>A cutscene camera tagged MainCamera, turned toward a point.</summary>
	static GameObject LookingCamera(string name, Transform parent, Vector3 position, Vector3 look) {
		// position is set locally first, then LookAt turns the camera toward the world point look.
		GameObject go = Obj(name, parent, position);
		go.AddComponent<Camera>();
		go.tag = "MainCamera";
		go.transform.LookAt(look);
		return go;
	}
}
