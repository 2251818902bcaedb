/*
 * Runs the loading, transformation and versus scenes and checks the theme song and progress text,
 * the start image's language, the music fading out, the full-screen toggle moving HUD items, and
 * the versus button's hover and click.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void LoadingPlaysThemeShowsProgressAndLoadsTheEscapeAfterFivePlusTwoSeconds() {
		// Progress reads 100 within a second, and the level changes between 6.9 and 7.2 s.
		Play play = new Play("Loading").Run(1);
		Assert.Contains("sound GameSong Theme", play.Lines("sound"));
		Assert.Equal("100", Play.Get<TextMesh>("Loading").text);
		Assert.False(Play.Get<Renderer>("LoadingAnim").enabled);
		play.Until(6.9f);
		Assert.Equal("Loading", Application.loadedLevelName);
		play.Until(7.2f);
		Assert.Equal("TheEscape", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingWaitsAtZeroForALevelTheHostLacks() {
		Play play = new Play("Loading");
		Play.Get<Loading>("Loading").levelName = "Nowhere";
		Play.Get<LoadingAnim>("LoadingAnim").levelName = "Nowhere";
		// For a level the host lacks, progress stays at 0, the loading animation stays shown and
		// no level loads in 12 s.
		play.Run(12);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("0", Play.Get<TextMesh>("Loading").text);
		Assert.True(Play.Get<Renderer>("LoadingAnim").enabled);
	}

	[Fact]
	public void StartImageFollowsSystemLanguageThenThePagesAnswerAndFallsBackToEnglish() {
		// With no lang option, the system language picks the image: Spanish gives StartEsp.
		new Play("Loading", new Options { systemLanguage = SystemLanguage.Spanish }).Run(0.1f);
		Texture image = Play.Get<Renderer>("StartImage").material.mainTexture;
		Assert.Equal("StartEsp", image.name);
		Assert.Equal(new Vector3(0.48f, 0.32f, 1), GameObject.Find("StartImage").transform.localScale);

		// A lang option wins over the system language, and the page is asked for setLanguage once;
		// fr has no image of its own, so English is shown.
		Play pt = new Play("Loading", new Options { lang = "pt", systemLanguage = SystemLanguage.Spanish }).Run(0.1f);
		Assert.Equal(new[] { "page setLanguage" }, pt.Lines("page"));
		Assert.Equal("StartPor", Play.Get<Renderer>("StartImage").material.mainTexture.name);

		new Play("Loading", new Options { lang = "fr", systemLanguage = SystemLanguage.Portuguese }).Run(0.1f);
		Assert.Equal("StartEng", Play.Get<Renderer>("StartImage").material.mainTexture.name);
	}

	[Fact]
	public void TransformationFadesTheLogoInAndTheMusicOutThenLoadsTheBatle01() {
		Play play = new Play("Loading").Run(1);
		Assert.True(Play.Get<AudioSource>("GameSong").isPlaying);
		// Transform is loaded straight away; within 3 s the logo is fully shown and the song is
		// silenced and stopped, and TheBatle01 has loaded 5 s later.
		Application.LoadLevel("Transform");
		play.Run(3);
		Assert.Equal(1, Play.Get<Renderer>("BenLogo").material.color.a, 2);
		Assert.Equal(0, Play.Get<AudioSource>("GameSong").volume);
		Assert.False(Play.Get<AudioSource>("GameSong").isPlaying);
		play.Run(5);
		Assert.Equal("TheBatle01", Application.loadedLevelName);
	}

	[Fact]
	public void FullScreenButtonTogglesFullScreenHidesItselfAndMovesEachReconfigureObject() {
		Play play = new Play("Loading").Input("1 click 20 530", "3 click 20 1040").Run(2);
		Assert.True(Screen.fullScreen);
		Assert.False(Play.Get<Renderer>("FullScreenButton").enabled);
		// HUD's x moves from -4 by the window's 945/550 = 1.7181818 less the full screen's
		// 1920/1080 = 1.7777778, about -0.06.
		Assert.Equal(-4 + 1.7181818f - 1920f / 1080, GameObject.Find("HUD").transform.position.x, 4);
		play.Run(2);
		Assert.False(Screen.fullScreen);
		Assert.True(Play.Get<Renderer>("FullScreenButton").enabled);
		Assert.Equal(-4, GameObject.Find("HUD").transform.position.x, 4);
		Assert.Equal(new[] { "screen 1920x1080 full", "screen 945x550 window" }, play.Lines("screen"));
	}

	[Fact]
	public void VersusButtonLightsOnHoverIgnoresAClickBesideItAndLoadsSceneOnAClick() {
		// By 13.6 s there is no main camera and both versus cameras are on; hovering at 14 s
		// lights the button fully and moving away at 15 s dims it again.
		Play play = new Play("TheBatle01").Input("10 click 475 290", "14 mouse 475 260", "15 mouse 100 100", "16 click 100 100", "17 click 475 290").Until(13.6f);
		Assert.Equal(new[] { "anim Ben Jump", "anim Ben Idle" }, play.Lines("anim"));
		Assert.Null(Camera.main);
		Assert.True(Play.Get<Camera>("WayBigCam").enabled && Play.Get<Camera>("StinflyCam").enabled);
		play.Until(14.9f);
		Renderer on = Play.Get<Renderer>("ButtonOn");
		Assert.Equal(1, on.material.color.a, 2);
		play.Until(16.9f);
		Assert.Equal(0, on.material.color.a, 2);
		// The clicks at 10 s and, beside the button, at 16 s play nothing; the click at 17 s plays
		// the sound and Scene loads between 18.4 and 18.6 s.
		Assert.Empty(play.Lines("sound PlayButton"));
		play.Until(18.4f);
		Assert.Equal(new[] { "sound PlayButton PlayButton" }, play.Lines("sound PlayButton"));
		Assert.Equal("TheBatle01", Application.loadedLevelName);
		play.Until(18.6f);
		Assert.Equal("Scene", Application.loadedLevelName);
	}
}
