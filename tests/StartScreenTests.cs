/*
 * Drives the game through Game.Start and script lines for Game.Run ("wait" seconds, "click" a
 * named object, "show" objects and their texts). The tests then check animations, the static
 * sound, coin, language and life managers, and the saved prefs file. Chosen makes a first run and
 * returns its prefs path, and passing that path back to Game.Start plays a later launch with the
 * same saved state.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// The start screen ("Intro"), each job as a new user plays it.
public class StartScreenTests
{
	/// <summary>
	/// Starts with fresh prefs, waits 2 s for the language list to come in, clicks the given flag
	/// and hands back the prefs path.
	/// </summary>
	static string Chosen(string flag = "_en")
	{
		var prefs = Game.Start();
		Game.Run("wait 2", "click " + flag, "wait 1");
		return prefs;
	}

	[Fact]
	public void StartShowsTheTextsAndOpensTheLanguageListOnAFirstRun()
	{
		Game.Start();
		Game.Run("wait 1.8");
		// With no language saved yet, the list's entry animation is running at 1.8 s.
		Assert.True(Game.Get<Animation>("Languages_0").IsPlaying("Language ulazi"));
		var shown = Game.Run("show");
		Assert.StartsWith("scene Intro", shown);
		foreach (var text in new[] { "lifes (0, 0) \"5\"", "lifeTimer (0, 0) \"max\"", "ButtonFBLoginText (-50, 0) \"Login\"", "\"Daily Reward!\"", "\"Free Coins\"" })
			Assert.Contains(text, shown);
	}

	[Fact]
	public void AFlagLoadsItsLanguageAndTheChoiceStays()
	{
		var prefs = Chosen("_srb");
		Assert.Contains("\"Prijava\"", Game.Run("show ButtonFBLoginText"));
		// A second start with the same prefs file must keep the language chosen before and must
		// not bring the list in again.
		Game.Start(prefs: prefs);
		Game.Run("wait 1");
		Assert.Equal("_srb", LanguageManager.chosenLanguage);
		Assert.Contains("\"Prijava\"", Game.Run("show ButtonFBLoginText"));
		Assert.False(Game.Get<Animation>("Languages_0").IsPlaying("Language ulazi"));
	}

	[Fact]
	public void SoundAndMusicButtonsFlip()
	{
		Chosen();
		Game.Run("click ButtonSound", "click ButtonMusic");
		Assert.False(SoundManager.soundOn);
		Assert.False(SoundManager.musicOn);
		Assert.Contains("ButtonSound (-52.81, -5) [soundOff]", Game.Run("show ButtonSound"));
		Assert.Contains("[musicOff]", Game.Run("show ButtonMusic"));
		// Each click flips its flag, so a second click on ButtonSound turns sound back on.
		Game.Run("click ButtonSound");
		Assert.True(SoundManager.soundOn);
	}

	[Fact]
	public void OptionsOpensAndCloses()
	{
		Chosen();
		var holder = Game.Get<Animation>("ButtonsBotomLeftHolder");
		Game.Run("click Options");
		Assert.True(holder.IsPlaying("Options pretisnut sound"));
		// Speed 1 plays the holder's clip forward to open Options, and speed -1 plays it backward
		// to close them after the 1.5 s wait.
		Assert.Equal(1, holder["Options pretisnut sound"].speed);
		Game.Run("wait 1.5", "click Options");
		Assert.Equal(-1, holder["Options pretisnut sound"].speed);
	}

	[Fact]
	public void LivesCountDownAreBoughtAndComeBack()
	{
		Chosen();
		var life = Game.Find("LifeManager");
		life.SendMessage("ReduceLife");
		Game.Run("wait 2.1");
		Assert.Equal("4", Game.Text("lifes"));
		// One life is lost and the 30 min refill timer has run 2.1 s, so it shows 29:58.
		Assert.Equal("29:58", Game.Text("lifeTimer"));

		Game.Run("click addLife");
		Assert.True(Game.Get<Animation>("zivot kupovina").IsPlaying("Srce shop izlazi"));
		Game.Run("wait 1", "click buyLife", "wait 0.1");
		Assert.Equal("5", Game.Text("lifes"));
		// The coins started at 300 and were lowered by one life's price.
		Assert.Equal(300 - LifeManager.lifePrice, CoinManager.coins);

		life.SendMessage("ReduceLife");
		// One coin short of the price, the purchase fails, the in-app screen comes in and both
		// coins and lives stay as they were.
		CoinManager.SetCoins(LifeManager.lifePrice - 1, false);
		var printed = new StringWriter();
		var stdout = System.Console.Out;
		System.Console.SetOut(printed);
		Game.Run("wait 1.1", "click addLife", "click buyLife");
		System.Console.SetOut(stdout);
		Assert.Contains("Tapjoy", printed.ToString());
		Assert.True(Game.Get<Animator>("inAppScreen").GetCurrentAnimatorStateInfo(0).IsName("Inapp izlazi"));
		Assert.Equal(LifeManager.lifePrice - 1, CoinManager.coins);
		Assert.Equal("4", Game.Text("lifes"));

		// 1800 s is one full timer, so the fifth life returns and is saved under LIVES.
		Game.Run("wait 1800");
		Assert.Equal("5", Game.Text("lifes"));
		Assert.Equal(5, PlayerPrefs.GetInt("LIVES"));

		// Away 2500 s with 100 s left on the timer: that life and one more came back, and 600 s of
		// the next have passed.
		var prefs = Path.GetTempFileName();
		// The 2500 s split as 100 + 1800 + 600, so LIVES goes from 1 to 3, and the timer shows
		// 1800 − 600 = 1200 s less the 1.1 s wait, that is 19:5x.
		System.DateTime full = System.DateTime.Now.AddHours(2), left = System.DateTime.Now.AddSeconds(-2500);
		File.WriteAllText(prefs, "{\"choosenLanguage\":\"_en\",\"LIVES\":1,\"count\":100," + Time(full, "") + "," + Time(left, "M") + "}");
		Game.Start(prefs: prefs);
		Game.Run("wait 1.1");
		Assert.Equal("3", Game.Text("lifes"));
		Assert.StartsWith("19:5", Game.Text("lifeTimer"));
	}

	/// <summary>
	/// Writes the six date fields, each name followed by the suffix.
	/// </summary>
	static string Time(System.DateTime t, string suffix) =>
		$"\"year{suffix}\":{t.Year},\"month{suffix}\":{t.Month},\"day{suffix}\":{t.Day},\"hours{suffix}\":{t.Hour},\"minutes{suffix}\":{t.Minute},\"seconds{suffix}\":{t.Second}";

	[Fact]
	public void DailyRewardAddsTheDueDaysCoins()
	{
		// Day 3 of the streak is due: day 2 was collected some 30 hours ago.
		var prefs = Path.GetTempFileName();
		// The last collection time is written with DateTime's default string form.
		File.WriteAllText(prefs, "{\"choosenLanguage\":\"_en\",\"DailyRewadsLevel-1\":2,\"LastDailyRewards-1\":\"" + System.DateTime.Now.AddHours(-30) + "\"}");
		Game.Start(prefs: prefs);
		Assert.Contains("DailyScreen/day3/mediumText (0, 0) \"Collect\"", Game.Run("wait 2", "show day3"));
		// Both days are clicked, and the coins end at 360.
		Game.Run("click day1/collectDaily", "click day3/collectDaily");
		Assert.Equal(360, CoinManager.coins);
		// On the next start no reward is due and no screen is shown: the day collected pays no more.
		Game.Start(prefs: prefs);
		Game.Run("wait 2", "click day3/collectDaily");
		Assert.Equal(360, CoinManager.coins);
	}

	[Fact]
	public void PlayLoadsTheMapOnlyAfterTheIntrosFirstSeconds()
	{
		Game.Start(prefs: Chosen());
		// A click on Play at 0.5 s does nothing, and only a later click loads the map.
		Game.Run("wait 0.5", "click ButtonPlay", "wait 3");
		Assert.Equal("Intro", Application.loadedLevelName);
		Game.Run("click ButtonPlay", "wait 3");
		Assert.Equal("MAPA scena", Application.loadedLevelName);
	}

	[Fact]
	public void ExitSavesTheLivesStateAndQuits()
	{
		var prefs = Chosen();
		Game.Find("LifeManager").SendMessage("ReduceLife");
		// Exit writes the lives, the suffixed time fields and count to prefs before it quits.
		Game.Run("wait 1", "click ButtonExit");
		Assert.True(Host.Quit);
		var saved = File.ReadAllText(prefs);
		foreach (var key in new[] { "\"LIVES\": 4", "\"yearM\"", "\"dayM\"", "\"hoursM\"", "\"minutesM\"", "\"secondsM\"", "\"count\"" })
			Assert.Contains(key, saved);
	}
}
