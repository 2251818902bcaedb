using System.Linq;
using UnityEngine;
using Xunit;

public class EscapeTests {
	// The level loads at 0.04 s; the intro ends and pushing opens 15 s later.
	static string[] Taps(float from, int count) =>
		Enumerable.Range(0, count).Select(i => (from + i * 0.2f).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " tap Z").ToArray();

	[Fact]
	public void ZPressesPushTheTreeThenTheEndPlaysAndTransformLoads() {
		// Z during the intro counts for nothing.
		Play play = new Play("TheEscape").Input(Taps(5, 20).Concat(Taps(15.5f, 40)).ToArray()).Run(14);
		Assert.Equal(new[] { "anim Ben runWoodFall" }, play.Lines("anim"));
		OpeningMiniGame game = Play.Get<OpeningMiniGame>("OpeningMiniGame");
		Assert.Equal(0, Play.Field<float>(game, "count"));
		play.Until(16);
		Assert.True(Play.Field<float>(game, "count") > 0);
		play.Until(25);
		// The forty taps from 15.5 s last until 23.3 s and are enough to topple the tree, after
		// which Ben's end clips play and Transform loads before 25 s.
		Assert.Equal(new[] { "anim Ben runWoodFall", "anim Ben pushStart", "anim Ben push", "anim Way Idle", "anim Ben pushFinal", "anim Ben up", "anim Ben ominitrix" }, play.Lines("anim"));
		Assert.Contains("sound TreeOver HufBen", play.Lines("sound"));
		Assert.Equal("Transform", Application.loadedLevelName);
	}

	[Fact]
	public void PushDecaysEachFixedStep() {
		Play play = new Play("TheEscape").Input(Taps(15.5f, 1)).Until(15.56f);
		OpeningMiniGame game = Play.Get<OpeningMiniGame>("OpeningMiniGame");
		float count = Play.Field<float>(game, "count");
		// A tap counts once, on key-down.
		Assert.InRange(count, game.upSpeed - 4 * game.downSpeed, game.upSpeed);
		play.Run(0.1f);
		// A further 0.1 s takes five steps of downSpeed off count, so the fixed step here is 0.02
		// s.
		Assert.Equal(count - 5 * game.downSpeed, Play.Field<float>(game, "count"), 4);
	}

	[Fact]
	public void WaitingShowsTheFailScreenWhichReloadsTheEscapeOnlyOnceReady() {
		// With no input the fail screen is up by 34.5 s; the clicks at 33 s and at 100, 300 change
		// nothing, and the one at 36.5 s reloads the escape, adding a second level line to the
		// first load's.
		Play play = new Play("TheEscape").Input("33 click 400 300", "36 click 100 300", "36.5 click 400 300").Until(34.5f);
		Assert.Equal(0.9f, Play.Get<Renderer>("Fade").material.color.a, 2);
		play.Until(36.4f);
		Assert.Single(play.Lines("level"));
		play.Until(36.6f);
		Assert.Equal(new[] { "level TheEscape", "level TheEscape" }, play.Lines("level"));
	}
}
