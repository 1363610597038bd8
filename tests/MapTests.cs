/*
 * Drives the world map through Game's scripted commands, as a new player would reach and use it.
 * Map starts a fresh game, writes the given PlayerPrefs integers, goes through the start screen,
 * and returns the LevelSelectionScript, so tests can read its star arrays and totals. Each test
 * then clicks, drags or presses keys, waits for the animations, and checks the "show" dump, UI
 * texts, animation states, colliders, coins and PlayerPrefs. Most steps are followed by a wait,
 * because planets scroll and panels animate over time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// The world map ("MAPA scena"), each job as a new user plays it: start screen, ButtonPlay, map.
public class MapTests
{
	/// A new user on the map; `prefs` are set before the map is built (key, value pairs).
	static LevelSelectionScript Map(params (string key, int value)[] prefs)
	{
		Game.Start();
		// The prefs are written after Game.Start and before the scripted clicks, so they are
		// already stored when ButtonPlay loads the map and it reads its stars.
		foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v);
		Game.Run("wait 2", "click _en", "wait 1", "click ButtonPlay", "wait 3");
		// The camera is looked up only after the three-second wait, so Camera.main belongs to the
		// map scene and not to the start screen.
		return Camera.main.GetComponent<LevelSelectionScript>();
	}

	/// <summary>
	/// The map scrolls the Svetovi container in steps of 6 units, one per world, so world 1 sits at
	/// 0, world 2 at -6 and world 3 at -12.
	/// </summary>
	static float WorldsX() => Game.Find("Svetovi").transform.position.x;

	[Fact]
	public void MapShowsTheWorldsAndTheStarsGathered()
	{
		// Stars 3 and 2 make 5, which shows in the all-worlds counter "5/660" and in world 1's
		// "5/20", while world 2 still shows "0/20".
		var map = Map(("world1star1", 3), ("world1star2", 2));
		var shown = Game.Run("show");
		Assert.StartsWith("scene MAPA scena", shown);
		Assert.Contains("Svetovi/Mapa Svetovi_1 (-50, 0) [planet 1]", shown);
		Assert.Contains("Svetovi/Mapa Svetovi_11 (-50, 0) [planet 11]", shown);
		Assert.Contains("zvezdceUkupnoL (0, 0) \"5/660\"", shown);
		Assert.Contains("skupljeneZvezde1 (0, 0) \"5/20\"", shown);
		Assert.Contains("skupljeneZvezde2 (0, 0) \"0/20\"", shown);
		// Level 3 has no stored stars and reads -1, as does world 2's first level while that world
		// is closed.
		Assert.Equal(new[] { 3, 2, -1 }, map.starsWorld1[..3]);
		Assert.Equal(-1, map.starsWorld2[0]);
	}

	[Fact]
	public void ArrowsAndADragMoveBetweenWorldsAndSnap()
	{
		Map();
		// Two right arrows from 0 move the worlds through -6 to -12, and one left arrow goes back
		// to -6.
		Game.Run("click ButtonRight", "wait 1", "click ButtonRight", "wait 1");
		Assert.Equal(-12, WorldsX());
		Game.Run("click ButtonLeft", "wait 1");
		Assert.Equal(-6, WorldsX());
		// A slow drag under 0.7 units snaps back, a longer one to the next world; a fast flick
		// (over 30 pixels in its last frame) goes one world on.
		Game.Run("press 0 0", "move 0.5 0", "move 0.5 0", "release 0.5 0", "wait 1");
		// Half a unit in total, and the last frame before release does not move, so the drag snaps
		// back to the same world.
		Assert.Equal(-6, WorldsX());
		// At 1.5 units the drag is past 0.7, so it settles on the next world to the left, at 0.
		Game.Run("press 0 0", "move 0.5 0", "move 1.5 0", "move 1.5 0", "release 1.5 0", "wait 1");
		Assert.Equal(0, WorldsX());
		// This is the same half unit, but it is made in the frame just before release, so it
		// counts as a flick and goes on to -6.
		Game.Run("press 0 0", "move -0.5 0", "release -0.5 0", "wait 1");
		Assert.Equal(-6, WorldsX());
		// The first left arrow returns to 0, and the second keeps it there because no world lies
		// further left.
		Game.Run("click ButtonLeft", "wait 1", "click ButtonLeft", "wait 1");
		Assert.Equal(0, WorldsX());
	}

	[Fact]
	public void AWorldShowsItsLevelsStarsAndALockedLevelCannotBePicked()
	{
		// Level 2 is stored with 0 stars, which still counts as played and opens level 3.
		Map(("world1star1", 3), ("world1star2", 0));
		Game.Run("click Mapa Svetovi_1", "wait 1");
		var shown = Game.Run("show Nivoi/");
		// The shown "zvezde" value is the stored stars plus one: 3 shows as 4, 0 as 1, and level 3
		// with nothing stored shows as 0 with no game sign.
		Assert.Contains("Nivoi/nivo1 (-50, 0) [zvezde 4]", shown);
		Assert.Contains("Nivoi/nivo1/signGame (-50, 0) [tip igre 0]", shown);
		Assert.Contains("Nivoi/nivo2 (-50, 0) [zvezde 1]", shown);
		Assert.Contains("Nivoi/nivo2/signGame (-50, 0) [tip igre 2]", shown);
		Assert.Contains("Nivoi/nivo3 (-50, 0) [zvezde 0]", shown);
		Assert.DoesNotContain("nivo3/signGame", shown);
		Assert.Contains("Nivoi/nivo20/textnivo (-50, 0) \"20\"", shown);
		// A level showing 0 does not open the info panel, so the Level text stays empty.
		Game.Run("click nivo3", "wait 0.5");
		Assert.Equal("", Game.Text("Level"));
		Assert.False(Game.Get<Animation>("Interfejs Mapa_0").IsPlaying("IzlaziInfo"));
	}

	[Fact]
	public void PickingALevelShowsItsInfoAndCancelClosesIt()
	{
		// HighScoreW1L1 is the key for the best score of world 1, level 1, and it is shown as it
		// stands in the panel.
		Map(("HighScoreW1L1", 1234));
		var info = Game.Get<Animation>("Interfejs Mapa_0");
		Game.Run("click Mapa Svetovi_1", "wait 1", "click nivo1");
		Assert.True(info.IsPlaying("IzlaziInfo"));
		Assert.Equal("1", Game.Text("Level"));
		Assert.Equal("1234", Game.Text("HighScore"));
		// Levels 1-6 of world 1 show the tutorial until it has been played.
		Assert.Equal(LanguageManager.passText, Game.Text("TypeOfGame"));
		// While the tutorial is shown, the Goal text is left empty.
		Assert.Equal("", Game.Text("Goal"));
		Game.Run("click ButtonCancel");
		Assert.True(info.IsPlaying("OdlaziInfo"));

		// The flag is set after the map is loaded, and the next pick already honours it, so the
		// tutorial state is read on each pick.
		PlayerPrefs.SetInt("tutorijalNivo1", 1);
		Game.Run("wait 1", "click nivo1");
		Assert.Equal(LanguageManager.scoreText, Game.Text("TypeOfGame"));
		// The goal takes pointsInMovesText with "#" replaced by the points (1500) and "$" by the
		// moves (25).
		Assert.Equal(LanguageManager.scoreText + " " + LanguageManager.pointsInMovesText.Replace("#", "1500").Replace("$", "25"), Game.Text("Goal"));
	}

	[Fact]
	public void PlayLoadsTheLevelPicked()
	{
		Map();
		// The button is named with its panel path because the start screen's play button is also
		// called ButtonPlay.
		Game.Run("click Mapa Svetovi_1", "wait 1", "click nivo1", "wait 1", "click Interfejs Mapa_0/ButtonPlay");
		Assert.Equal(1, InGameManager.LoadWorld);
		Assert.Equal(1, InGameManager.LoadLevel);
		Assert.StartsWith("scene GameScene", Game.Run("wait 2", "show"));
	}

	[Fact]
	public void ALevelOfAnotherWorldPlaysItsOwnTable()
	{
		Map(("coins", 800));
		Game.Run("click otkljucaj2", "wait 3", "click Mapa Svetovi_2", "wait 2", "click nivo1", "wait 1");
		// Level labels count on across worlds: world 2's first two levels read 21 and 22.
		Assert.Equal(("21", "22"), (Game.Text("Level"), Game.Text("nivo2/textnivo")));
		Assert.Equal(LanguageManager.scoreText + " " + LanguageManager.pointsInMovesText.Replace("#", "1650").Replace("$", "25"), Game.Text("Goal"));
		Game.Run("click Interfejs Mapa_0/ButtonPlay", "wait 4");
		// LoadLevel stays 1 inside world 2, but the goal shown in game is global level 21's 1650.
		Assert.Equal((2, 1), (InGameManager.LoadWorld, InGameManager.LoadLevel));
		// TableLevel21's goal, not TableLevel1's 1500.
		Assert.Equal("1650", Game.Text("timeText"));
	}

	[Fact]
	public void WithNoLivesAPickOpensTheNoLivesPanel()
	{
		Map();
		Game.Run("click Mapa Svetovi_1", "wait 1");
		// Five ReduceLife messages spend the lives before the pick.
		for (int i = 0; i < 5; i++) Game.Find("LifeManager").SendMessage("ReduceLife");
		Game.Run("wait 0.1", "click nivo1");
		Assert.True(Game.Get<Animation>("nolife").IsPlaying("IzlaziInfo"));
		Assert.False(Game.Get<Animation>("Interfejs Mapa_0").IsPlaying("IzlaziInfo"));
		Assert.Equal("", Game.Text("Level"));
		Game.Run("wait 0.5");
		// Half a second after it opens, the panel's lifeText copies the lifeTimer text, which
		// reads minutes:seconds with two-digit seconds.
		Assert.Equal(Game.Text("lifeTimer"), Game.Text("nolife/lifeText"));
		Assert.Matches(@"^\d+:\d\d$", Game.Text("lifeText"));
	}

	[Fact]
	public void APlanetIsBoughtFor500CoinsOrTheShopOpens()
	{
		var map = Map();
		Game.Run("click otkljucaj2", "wait 1");
		// A new player holds 300 coins, less than the 500 the planet costs, so the coins stay at
		// 300 and the shop opens.
		Assert.Equal(300, CoinManager.coins);
		Assert.True(Game.Get<Animator>("inAppScreen").GetCurrentAnimatorStateInfo(0).IsName("Inapp izlazi"));
		Assert.False(PlayerPrefs.HasKey("world2Unlocked"));

		Game.Run("click inAppScreen/cancel", "wait 1");
		// From 800 coins the purchase takes 500 and leaves 300.
		CoinManager.coins = 800;
		Game.Run("click otkljucaj2");
		Assert.Equal(300, CoinManager.coins);
		Assert.Equal(2, PlayerPrefs.GetInt("SvetOtkljucan2"));
		Assert.Equal(3, PlayerPrefs.GetInt("world2Unlocked"));
		// The purchase also stores world2star1 = 0 and puts 0 into starsWorld2 at once, without
		// reloading the map, so world 2's first level can be played right away.
		Assert.Equal(0, PlayerPrefs.GetInt("world2star1", -1));
		Assert.Equal(0, map.starsWorld2[0]);
		Game.Run("wait 2");
		// After the wait, the map has scrolled to the bought planet at -6.
		Assert.Equal(-6, WorldsX());
		Assert.True(Game.Get<Collider>("Mapa Svetovi_2").enabled);
		Assert.Equal(Color.white, Game.Get<SpriteRenderer>("Mapa Svetovi_2").color);
		Assert.Equal(1, PlayerPrefs.GetInt("world2UnlockedAnim"));
	}

	[Fact]
	public void TwentyStarsOpenTheSecondWorld()
	{
		// Seven levels at 3 stars each give 21, which passes the 20 that world 2 needs.
		var stars = new (string, int)[7];
		for (int l = 0; l < 7; l++) stars[l] = ("world1star" + (l + 1), 3);
		var map = Map(stars);
		Assert.Equal(21, map.totalStars);
		// A world opened by stars is stored as 2, while the bought one was stored as 3.
		Assert.Equal(2, PlayerPrefs.GetInt("world2Unlocked"));
		Assert.Equal(0, map.starsWorld2[0]);
		Assert.Equal(3, PlayerPrefs.GetInt("world1UnlockedMoreStars"));
		// World 1's counter goes from /20 to /60 once world1UnlockedMoreStars is set.
		Assert.Equal("21/60", Game.Text("skupljeneZvezde1"));
		Assert.False(PlayerPrefs.HasKey("world3Unlocked"));
		Game.Run("wait 2");
		Assert.True(Game.Get<Collider>("Mapa Svetovi_2").enabled);
		Assert.False(Game.Get<Collider>("Mapa Svetovi_3").enabled);
	}

	[Fact]
	public void BackLeavesTheWorldThenTheMap()
	{
		Map();
		var planet = Game.Get<Collider>("Mapa Svetovi_1");
		Game.Run("click Mapa Svetovi_1", "wait 1");
		// The chosen planet's collider stays off while its world is open.
		Assert.False(planet.enabled);
		Game.Run("click ButtonBack");
		Assert.True(planet.enabled);
		Assert.True(Game.Get<Animation>("Mapa Svetovi_1").IsPlaying("Svet se vraca"));
		Game.Run("wait 1");
		// Escape inside a world leaves it like ButtonBack, and the second Escape leaves the map
		// for Intro.
		Game.Run("click Mapa Svetovi_1", "wait 1", "key Escape", "wait 1");
		Assert.True(planet.enabled);
		Assert.StartsWith("scene MAPA scena", Game.Run("show"));
		Game.Run("key Escape", "wait 1.5");
		Assert.StartsWith("scene Intro", Game.Run("show"));

		Map();
		Game.Run("click ButtonBackNesto", "wait 1.5");
		Assert.StartsWith("scene Intro", Game.Run("show"));

		// Another open planet tapped from inside a world leaves it, and the world opens again.
		Map(("world2Unlocked", 3), ("SvetOtkljucan2", 2), ("world2UnlockedAnim", 1));
		Game.Run("click Mapa Svetovi_1", "wait 1", "click Mapa Svetovi_2", "wait 1");
		Assert.True(Game.Get<Collider>("Mapa Svetovi_1").enabled);
	}

	[Fact]
	public void RateOpensTheStoreAndMoreAppsReachesTheDevice()
	{
		Map();
		var was = Console.Out;
		var output = new StringWriter();
		// Console output is captured so the platform calls can be read from it, and it is restored
		// in finally even if a click throws.
		Console.SetOut(output);
		try { Game.Run("click RateScreen/RateButton", "click MORE Apps"); }
		finally { Console.SetOut(was); }
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output.ToString());
		Assert.Contains("Android MoreApps", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
	}
}
