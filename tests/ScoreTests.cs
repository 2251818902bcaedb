using UnityEngine;
using Xunit;

// The score in the battle level "Scene" as the example builds it.
public class ScoreTests {
	[Fact]
	public void ComboWindowLastsASecondFiveHitsInARowAdd50AndAPlayerHitResetsBoth() {
		Play play = new Play("Scene", new Options { seed = 1 });
		Boss boss = Play.Get<Boss>("WayBig");
		boss.cooldownMin = boss.cooldownMax = new float[] { 1000, 1000, 1000 };
		play.Run(1);
		// Each hit as Boss reports it, or a particle hitting the player as the engine sends it; the gain that frame.
		float Hit(Boss.DamageType type, float wait = 0) {
			play.Run(wait);
			float before = ScoreManager.score;
			Gameplay.bossDamage(type, 1);
			play.Run(0.02f);
			return ScoreManager.score - before;
		}
		void Hurt() => GameObject.Find("Stinkfly").SendMessage("OnParticleCollision", GameObject.Find("WayBig"));
		const Boss.DamageType shot = Boss.DamageType.projectile01, charge = Boss.DamageType.charge01;

		Assert.Equal(10, Hit(shot));
		Assert.Equal(50, Hit(charge, 0.9f));
		Assert.Equal(20, Hit(charge));
		Hurt();
		Assert.Equal(10, Hit(shot));
		Assert.Equal(20, Hit(charge, 1));
		Hurt();
		Hit(shot);
		Hurt();
		Assert.Equal(20, Hit(charge));
		Assert.Equal(30, Hit(shot) + Hit(shot) + Hit(shot));
		Assert.Equal(60, Hit(shot));
		Assert.Equal(40, Hit(shot) + Hit(shot) + Hit(shot) + Hit(shot));
		Hurt();
		Assert.Equal(10, Hit(shot));
	}
}
