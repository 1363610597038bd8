/*
 * Runs Facebook login, server calls and progress sync end to end against Game.Web, an in-process
 * server whose State the tests fill and read under a lock. SignIn starts an online game from a
 * temporary JSON prefs file, can register player Id with coins and played levels, and then presses
 * the login button. Tests then compare PlayerPrefs, CoinManager and the server's State. One test
 * stops Game.Web and starts a new one on the same port, to see progress held while the server is
 * down and sent once it is back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// Facebook sign-in, the game's server (the web stand-in) and progress sync, each job as a player runs it.
public class ServerTests
{
	/// <summary>
	/// Id keys the player and progress tables of Game.Web.State, and English prefs already hold a
	/// chosen language, so SignIn never clicks _en.
	/// </summary>
	const string Id = "100001", English = "{\"choosenLanguage\":\"_en\"}";

	static string Prefs(string json)
	{
		// Each call writes a new temporary file, and the path is handed to Game.Start.
		var prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, json);
		return prefs;
	}

	/// Starts online on these prefs; a server coins of 0 or more makes the server know the player,
	/// with the (level, stars, score) rows given; then the login button.
	static void SignIn(string prefs, int serverCoins = -1, params int[] rows)
	{
		Game.Start(online: true, prefs: Prefs(prefs));
		// With the default of -1 the server does not know the player, so login registers a new
		// one.
		if (serverCoins >= 0)
			lock (Game.Web.State)
			{
				Game.Web.State.Players[Id] = new WebStandIn.Player { FirstName = "Ana", LastName = "B", Username = "ana", Country = "Serbia", Birthday = "1990-05-17", Coins = serverCoins };
				var played = Game.Web.State.Progress[Id] = new();
				// Rows are flat triples: 1, 3, 9000 means level 1, 3 stars, score 9000.
				for (int i = 0; i < rows.Length; i += 3)
					played[rows[i]] = new WebStandIn.LevelResult { Stars = rows[i + 1], Score = rows[i + 2] };
			}
		Game.Run("wait 2", "click ButtonFBLogin", "wait 3");
	}

	static int ServerCoins() { lock (Game.Web.State) return Game.Web.State.Players[Id].Coins; }
	static bool Shown(string screen, string state) => Game.Get<Animator>(screen).GetCurrentAnimatorStateInfo(0).IsName(state);

	[Fact]
	public void LoginRegistersANewPlayerSendsTheLocalProgressAndTheNextStartSignsIn()
	{
		// The returned prefs path is used again below, to start a second time as the same device.
		var prefs = Game.Start(online: true);
		Game.Run("wait 2", "click _en", "wait 1", "click ButtonFBLogin", "wait 3");
		lock (Game.Web.State)
		{
			Assert.Equal("Test", Game.Web.State.Players[Id].FirstName);
			// A new registration stores 300 coins and no played levels on the server.
			Assert.Equal(300, Game.Web.State.Players[Id].Coins);
			Assert.Empty(Game.Web.State.Progress[Id]);
		}
		var shown = Game.Run("show FBLog");
		Assert.Contains("ButtonFBLogOut/ButtonFBLogOutText", shown);
		Assert.DoesNotContain("ButtonFBLogin/ButtonFBLoginText", shown);
		Assert.Equal(1, PlayerPrefs.GetInt("autoLogin"));

		// With autoLogin stored as 1, this start signs in without any click.
		Game.Start(online: true, prefs: prefs);
		Game.Run("wait 3");
		Assert.True(FB.IsLoggedIn);
		Assert.True(ServerManager.serverReady);
		Assert.Contains("ButtonFBLogOut/ButtonFBLogOutText", Game.Run("show FBLog"));
	}

	[Fact]
	public void AKnownPlayerWithLocalProgressKeepsTheLocalOrTakesTheServers()
	{
		const string local = "{\"choosenLanguage\":\"_en\",\"coins\":450,\"world1star1\":2,\"HighScoreW1L1\":5000}";
		// Local has 450 coins and level 1 at 2 stars, and the server has 900 coins and levels 1
		// and 2, so the game asks which to keep.
		SignIn(local, 900, 1, 3, 9000, 2, 3, 9100);
		Assert.True(Shown("keepProgres", "Inapp izlazi"));
		Game.Run("click LocalProgres", "wait 3");
		Assert.Equal(450, ServerCoins());
		lock (Game.Web.State)
		{
			// Keeping the local progress replaces the server rows, so level 2 is dropped and level
			// 1 takes the local 2 stars and 5000.
			Assert.Equal(new[] { 1 }, Game.Web.State.Progress[Id].Keys);
			Assert.Equal(2, Game.Web.State.Progress[Id][1].Stars);
			Assert.Equal(5000, Game.Web.State.Progress[Id][1].Score);
		}

		SignIn(local, 900, 1, 3, 9000, 2, 3, 9100);
		// The same start again, this time taking the server's coins, stars and scores into the
		// local prefs.
		Game.Run("click cloudProgres", "wait 3");
		Assert.Equal(900, CoinManager.coins);
		Assert.Equal(3, PlayerPrefs.GetInt("world1star1"));
		Assert.Equal(9100, PlayerPrefs.GetInt("HighScoreW1L2"));
	}

	[Fact]
	public void TheServersRowsBecomeStarsOnTheMap()
	{
		// Level 21 maps to world2star1 = 2, and level 4, the one after the last won, gets 0 so
		// that it is open.
		SignIn(English, 900, 1, 3, 9000, 2, 3, 9100, 3, 1, 3000, 21, 2, 700);
		Assert.Equal(3, PlayerPrefs.GetInt("world1star2"));
		Assert.Equal(3000, PlayerPrefs.GetInt("HighScoreW1L3"));
		Assert.Equal(0, PlayerPrefs.GetInt("world1star4", -1));
		Assert.Equal(2, PlayerPrefs.GetInt("world2star1"));
		Game.Run("click ButtonPlay", "wait 5");
		// 3 + 3 + 1 stars in world 1 make 7 of 20.
		Assert.Contains("skupljeneZvezde1 (0, 0) \"7/20\"", Game.Run("show skupljeneZvezde1"));

		// Every level of the first two worlds won: both open their further stars.
		SignIn(English, 900, Enumerable.Range(1, 40).SelectMany(level => new[] { level, 1, 1000 }).ToArray());
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("world1UnlockedMoreStars"), PlayerPrefs.GetInt("world2UnlockedMoreStars")));
	}

	[Fact]
	public void AWonLevelIsSentOrKeptUntilTheServerIsBack()
	{
		SignIn(English);
		Game.Run("click ButtonPlay", "wait 5", "click Mapa Svetovi_1", "wait 2", "click nivo1", "wait 2", "click Interfejs Mapa_0/ButtonPlay", "wait 6");
		// The win message ends the level, and the result reaches the server within the 30-second
		// wait.
		Game.Find("_Root_").SendMessage("AnimiranjeKrajaPobeda");
		Game.Run("wait 30");
		lock (Game.Web.State)
			Assert.Equal(1, Game.Web.State.Progress[Id][1].Stars);

		int port = Game.Web.Port;
		Game.Web.Dispose();
		ServerManager.activeObject.SetProgress(1, 1, 2, 9000);
		Game.Run("wait 1");
		// With the server gone, the failed send is kept in oldProgress as a form string.
		Assert.Equal("level=1&star=2&score=9000", PlayerPrefs.GetString("oldProgress"));

		Game.Web = new WebStandIn(port);
		Game.Web.Start();
		// After the restart, one call sends both the held level 1 result and the new level 2 one,
		// and then clears oldProgress.
		ServerManager.activeObject.SetProgress(1, 2, 1, 800);
		Game.Run("wait 1");
		lock (Game.Web.State)
		{
			Assert.Equal(2, Game.Web.State.Progress[Id][1].Stars);
			Assert.Equal(800, Game.Web.State.Progress[Id][2].Score);
		}
		Assert.False(PlayerPrefs.HasKey("oldProgress"));
	}

	[Fact]
	public void CoinsFollowTheServer()
	{
		SignIn(English, 1000);
		Assert.Equal(1000, CoinManager.coins);
		// The server's coins are changed behind the game, and AddCoins(50) yields 2050 on both
		// sides, not the 1050 it would give from the local 1000.
		lock (Game.Web.State) Game.Web.State.Players[Id].Coins = 2000;
		CoinManager.AddCoins(50);
		Game.Run("wait 1");
		Assert.Equal(2050, ServerCoins());
		Assert.Equal(2050, CoinManager.coins);
	}

	[Fact]
	public void LogoutForgetsTheLoginAndSignsOut()
	{
		SignIn(English);
		Game.Run("click ButtonFBLogOut", "wait 1");
		Assert.False(FB.IsLoggedIn);
		Assert.False(PlayerPrefs.HasKey("autoLogin"));
		Assert.False(PlayerPrefs.HasKey("registered"));
		Assert.Contains("ButtonFBLogin/ButtonFBLoginText", Game.Run("show FBLog"));
	}

	[Fact]
	public void TheDailyRewardClockIsTheServersOrTheDevicesWhenItIsDown()
	{
		Game.Start(online: true, prefs: Prefs(English));
		Game.Run("wait 1");
		var server = DateTime.Parse(NotificationManager.help, CultureInfo.InvariantCulture);
		Assert.InRange(NotificationManager.serverNow, server, server.AddSeconds(2));
		// A resume while the time is still asked for: the clock keeps one second a second.
		Game.Find("LifeManager").SendMessage("OnApplicationPause", false);
		Game.Find("LifeManager").SendMessage("OnApplicationPause", false);
		Game.Run("wait 10");
		server = DateTime.Parse(NotificationManager.help, CultureInfo.InvariantCulture);
		Assert.InRange(NotificationManager.serverNow, server.AddSeconds(8), server.AddSeconds(12));

		// Offline, no server time is fetched, so help stays null and serverNow follows the device
		// clock.
		Game.Start(prefs: Prefs(English));
		Game.Run("wait 1");
		Assert.Null(NotificationManager.help);
		Assert.InRange(NotificationManager.serverNow, DateTime.Now.AddSeconds(-10), DateTime.Now.AddSeconds(10));
	}

	[Fact]
	public void TheShopOpensWhenTheConnectivityCheckPasses()
	{
		Game.Start(online: true, prefs: Prefs(English));
		// In an online start the connectivity check passes, so AddCoins opens the shop.
		Game.Run("wait 2", "click AddCoins");
		Assert.True(Shown("inAppScreen", "Inapp izlazi"));
	}
}
