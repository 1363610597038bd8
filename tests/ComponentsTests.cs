/*
 * Checks small components, either by reaching them through normal play or by adding them to a new
 * GameObject the way a scene would. Level boots offline with sound and music on and walks from the
 * language list to level 1. Most checks sample state after fixed waits, so the timings in the
 * tests are part of what they assert. Plays reads the state of layer 0 of an Animator.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The small components: the system message, the thief, the alien, the intro curtain, and those
/// that no scene of the code places, added to an object as a scene would.
public class ComponentsTests
{
	// Level 1 from a new user's start: the map's info panel, then the level's own.
	static InGameManager Level()
	{
		// Set before Game.Start so the booted game sees both on; later tests listen to sounds or
		// switch them off with buttons.
		SoundManager.soundOn = SoundManager.musicOn = true;
		Game.Start();
		Game.Run("wait 2", "click _en", "wait 1", "click ButtonPlay", "wait 3", "click nivo1", "wait 2", "click Interfejs Mapa_0/ButtonPlay", "wait 1.5", "click Interfejs Mapa_0/ButtonPlay", "wait 1");
		return Game.Get<InGameManager>("_Root_");
	}

	static bool Plays(GameObject go, string clip) => go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(clip);

	[Fact]
	public void NoConnectionShowsOnEveryScreenAndASecondMessageWaits()
	{
		SoundManager.soundOn = SoundManager.musicOn = true;
		Game.Start();
		Game.Run("wait 2", "click _en", "wait 1", "click AddCoins", "wait 0.1");
		// Run("show systemText") returns the printed line, which includes the position and the
		// quoted text.
		Assert.Contains("systemText (0, 0) \"No Connection\"", Game.Run("show systemText"));
		// A second message raised while the first is still shown waits: after 0.6 s the first is
		// still up, and 1 s later the second has replaced it.
		SystemMessaging.Show.RegularMessage("Second");
		Game.Run("wait 0.6");
		Assert.Equal("No Connection", Game.Text("systemText"));
		Game.Run("wait 1");
		Assert.Equal("Second", Game.Text("systemText"));
		Game.Run("click ButtonPlay", "wait 3", "click AddCoins", "wait 0.1");
		Assert.StartsWith("scene MAPA scena", Game.Run("show"));
		Assert.Equal("No Connection", Game.Text("systemText"));
		PlayerPrefs.SetInt("tutorijalNivo1", 1); // the level's menu buttons are off during its tutorial
		Game.Run("click nivo1", "wait 2", "click Interfejs Mapa_0/ButtonPlay", "wait 1.5", "click AddCoins", "wait 0.1");
		Assert.StartsWith("scene GameScene", Game.Run("show"));
		Assert.Equal("No Connection", Game.Text("systemText"));
	}

	[Fact]
	public void TheThiefComesInIdlesAndRunsOffWithTheLoot()
	{
		var g = Level();
		// From the restart the thief objects follow a timeline: Lopov at 0.6 s, Lopov2 and dim at
		// 1.6 s, Lopov3 at 2.7 s.
		Game.Run("click ButtonPause", "wait 1", "click Interfejs Gameplay_pauza/ButtonRestart", "wait 0.6");
		Assert.True(g.Lopov.activeSelf);
		Game.Run("wait 1");
		Assert.True(g.Lopov2.activeSelf && g.dim.activeSelf);
		Assert.False(g.Lopov.activeSelf);
		Game.Run("wait 1.1");
		Assert.True(g.Lopov3.activeSelf);
		Assert.False(g.Lopov2.activeSelf || g.dim.activeSelf);
		Game.Run("wait 3");
		Assert.True(Plays(g.Lopov3, "Lopov naginjanje na desno 2"));
		Game.Run("wait 1");
		Assert.True(Plays(g.Lopov3, "Novi LOPOV TEST !"));
		Game.Run("wait 2.7");
		Assert.True(Plays(g.Lopov3, "Lopov Nerviranje"));
		// idleCounte is back to 0 once the "Lopov Nerviranje" clip has been reached.
		Assert.Equal(0, g.Lopov3.GetComponent<LopovScript>().idleCounte);

		// The win message sent to "_Root_" hands the thief over to Lopov4, then to Lopov5 with
		// dim2, and after that to nothing.
		g.SendMessage("AnimiranjeKrajaPobeda");
		Assert.True(g.Lopov4.activeSelf);
		Assert.False(g.Lopov3.activeSelf);
		Game.Run("wait 1.1");
		Assert.True(g.Lopov5.activeSelf && g.dim2.activeSelf);
		Assert.False(g.Lopov4.activeSelf);
		Game.Run("wait 1.1");
		Assert.False(g.Lopov5.activeSelf || g.dim2.activeSelf);
	}

	[Fact]
	public void AFailWhileTheThiefSlidesInKeepsHimOut()
	{
		var g = Level();
		// 1.6 s is the point at which Lopov2 stands, going by the timeline above.
		Game.Run("click ButtonPause", "wait 1", "click Interfejs Gameplay_pauza/ButtonRestart", "wait 1.6");
		Assert.True(g.Lopov2.activeSelf);
		g.SendMessage("AnimiranjeKrajaFail");
		Assert.True(g.Lopov6.activeSelf);
		Game.Run("wait 1");
		Assert.False(g.Lopov2.activeSelf || g.Lopov3.activeSelf);
	}

	[Fact]
	public void TheAlienIdlesLooksAroundAndChillsWithoutSound()
	{
		Level();
		var malecki = Game.Find("MALECKIp");
		var m = malecki.GetComponent<MaleckiAnimator>();
		// Polls for at most 40 × 0.1 s = 4 s until the alien leaves its idle clip.
		for (int i = 0; i < 40 && Plays(malecki, "Malecki idle"); i++)
			Game.Run("wait 0.1");
		Assert.True(Plays(malecki, "Malecki trepnuo") || Plays(malecki, "Malecki gledagore"));
		Assert.Equal(0, m.idleCounter);
		Game.Run("wait 1");
		Assert.True(Plays(malecki, "Malecki idle"));
		Game.Run("click ButtonSound", "click ButtonMusic");
		Assert.True(Plays(malecki, "Malecki kulira"));

		// A piece brought down leaves the board with its alien, which goes when its clip ends.
		Board.Level(Board.LevelOf("BringDownInTurns"), 1000);
		// Plays at most 40 moves, stopping as soon as one piece has been brought down.
		for (int i = 0; i < 40 && Board.G.bringDownNumber == Board.G.startBringDown; i++)
			Board.PlayBest();
		// The count of live alien clones must equal bringDownOnScreen.
		Assert.Equal((1, Board.G.bringDownOnScreen), (Board.G.bringDownNumber, Host.Live().Count(a => a.name == "MALECKI HOLDER ELEMENT 1(Clone)")));
	}

	[Fact]
	public void TheStartScreenAlienEatsUntilPlay()
	{
		SoundManager.soundOn = SoundManager.musicOn = true;
		// A static value, so it is set here rather than left from an earlier test.
		StartScreenScript.stopJede = false;
		Game.Start();
		Game.Run("wait 2", "click _en", "wait 1");
		var jede = Game.Find("soundMaliJede").GetComponent<AudioSource>();
		Assert.True(jede.isPlaying);
		Game.Run("click ButtonPlay", "wait 1.1");
		Assert.False(jede.isPlaying);
	}

	[Fact]
	public void TheCurtainReloadsTheLevelAndEveryTenthTimeAsksForARating()
	{
		Level();
		// brojac is static, so each case seeds it: 0 becomes 1 after one curtain, while 10 is
		// reset to 0 and brings up RateScreen.
		IntroAnimationManager.brojac = 0;
		Game.Find("Intro2(Clone)").GetComponent<Animator>().Play("Intro Prelaz");
		Game.Run("wait 1.1");
		Assert.Equal(1, IntroAnimationManager.brojac);
		Game.Run("wait 1");
		Assert.True(Plays(Game.Find("Intro2(Clone)"), "Intro izlaz"));
		Game.Run("wait 1");
		Assert.True(Game.Find("soundIntroOdlazi").GetComponent<AudioSource>().isPlaying);

		IntroAnimationManager.brojac = 10;
		Game.Find("Intro2(Clone)").GetComponent<Animator>().Play("Intro Prelaz");
		Game.Run("wait 1.1");
		Assert.Equal(0, IntroAnimationManager.brojac);
		Assert.True(Plays(Game.Find("RateScreen"), "Inapp izlazi"));
	}

	[Fact]
	public void HudShowsTheFramesPerSecondInColour()
	{
		Game.Start();
		var hud = new GameObject("fps");
		var text = hud.AddComponent<GUIText>();
		hud.AddComponent<HUDFPS>();
		Game.Run("wait 0.6");
		// The text shows the frame rate after 0.6 s, coloured green at this rate.
		Assert.Equal("50.00 FPS", text.text);
		Assert.Equal(Color.green, text.material.color);
		// This is integer division of the screen height by 20.
		Assert.Equal(Screen.height / 20, text.fontSize);
	}

	[Fact]
	public void BlurComesOnAfterFiveSecondsAndRisesToFour()
	{
		Game.Start();
		var cam = new GameObject("blur camera");
		var blur = cam.AddComponent<Blur>();
		// Blur starts disabled so that Zabluruj enabling it can be seen between 4.9 s and 5.1 s.
		blur.enabled = false;
		cam.AddComponent<Zabluruj>();
		Game.Run("wait 4.9");
		Assert.False(blur.enabled);
		Game.Run("wait 0.2");
		Assert.True(blur.enabled);
		Game.Run("wait 1");
		Assert.InRange(blur.blurSize, 3.85f, 4f);
	}

	[Fact]
	public void JumperJumpsInAnArc()
	{
		Game.Start();
		var j = new GameObject("jumper");
		j.transform.position = new Vector3(2, 2, 0);
		j.AddComponent<JumperTest>();
		Game.Run("wait 0.9");
		// The object has not moved at 0.9 s; at 2.25 s it is near (1, 2), and at 4.25 s it is
		// within 0.05 of (0, 0, -1).
		Assert.Equal(new Vector3(2, 2, 0), j.transform.position);
		Game.Run("wait 1.35");
		Assert.InRange(j.transform.position.y, 1.9f, 2.1f);
		Assert.InRange(j.transform.position.x, 0.9f, 1.1f);
		Game.Run("wait 2");
		Assert.InRange((j.transform.position - new Vector3(0, 0, -1)).magnitude, 0f, 0.05f);
	}

	[Fact]
	public void StartAndAwakeSettingsApply()
	{
		Game.Start();
		// The start screen's edges go behind the screen, then off, as the game runs on Android.
		var edges = Host.Live().Single(g => g.name == "Ivice za Windows");
		Assert.Equal(-1, edges.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(-1, edges.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder);
		Assert.False(edges.activeSelf);
		var web = new GameObject("webplayer camera");
		web.AddComponent<webplayerCamera>();
		// The component turns its own object off as soon as it is added.
		Assert.False(web.activeSelf);
	}

	[Fact]
	public void GoBackToIdlePlaysTheIdleClip()
	{
		Game.Start();
		var go = new GameObject("waving");
		var anim = go.AddComponent<Animation>();
		var back = go.AddComponent<GoBackToIdleScript>();
		back.idleAnimationName = "idle";
		back.currentAnimationName = "wave";
		back.idleOnReverse = true;
		// With idleOnReverse set and "wave" running forward, endAnim leaves idle unplayed; with
		// "wave" reversed it plays idle, and once the flag is cleared it plays idle either way.
		go.SendMessage("endAnim");
		Assert.False(anim.IsPlaying("idle"));
		anim["wave"].speed = -1;
		go.SendMessage("endAnim");
		Assert.True(anim.IsPlaying("idle"));
		anim.Stop();
		back.idleOnReverse = false;
		anim["wave"].speed = 1;
		go.SendMessage("endAnim");
		Assert.True(anim.IsPlaying("idle"));
	}
}
