using UnityEngine;
using Xunit;

public class ScoreTests {
	[Fact]
	public void ProjectileHitThenChargeWithinComboWindowGives60() {
		new Play();
		ScoreManager score = null;
		Host.Build(() => {
			new GameObject("Gameplay").AddComponent<Gameplay>();
			score = new GameObject("HUD").AddComponent<ScoreManager>();
			score.text = new GameObject("Score").AddComponent<TextMesh>();
			score.textC = new GameObject("ScoreC").AddComponent<TextMesh>();
		});
		Gameplay.bossDamage(Boss.DamageType.projectile01, 1);
		Host.Run(0.5f);
		Gameplay.bossDamage(Boss.DamageType.charge01, 1);
		Host.Frame();
		Assert.Equal(60, ScoreManager.score);
		Assert.Equal("60", score.textC.text);
	}
}
