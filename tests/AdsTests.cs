/*
 * Drives the game through Game's commands the way a new user would, and checks which ad requests,
 * CMS actions, billing calls and free-coin offers each step causes or holds back. Started writes a
 * prefs JSON and boots online unless told otherwise. ToLevel seeds PlayerPrefs so that the map
 * opens a given level with its tutorial already seen. LastMove ends that level by playing the
 * hinted swap with one move left. Cms pulls the actions out of what ZenvirixCMS.StartCMSAction
 * prints, so each test compares an ordered list of actions. Purchases stay pending until a test
 * calls CompletePurchase itself.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// Ads, offers, free coins and purchases, each job as a new user plays it.
public class AdsTests
{
	/// <summary>
	/// Each name is both a shop button and the suffix of the expected "jewel" SKU in the billing
	/// log, e.g. "medium" gives "jewelmedium".
	/// </summary>
	static readonly string[] packs = { "small", "medium", "large", "mega", "giga", "tera" };

	/// The start screen after the language is chosen.
	static void Started(bool online = true, string prefs = "{}")
	{
		// GetTempFileName creates an empty file, and Game.Start deletes a zero-length prefs file;
		// writing even the default "{}" (two characters) keeps the file, so these prefs are
		// loaded.
		var file = System.IO.Path.GetTempFileName();
		System.IO.File.WriteAllText(file, prefs);
		Game.Start(online, file);
		Game.Run("wait 2", "click _en", "wait 1");
	}

	/// From the start screen or the map through world 1 into a level (levels before it passed, its
	/// tutorial seen).
	static void ToLevel(int level)
	{
		// ToLevel(7) sets world1star1 to world1star6 to 1, then world1star7 to 0, so level 7 is
		// open but not yet passed.
		for (int l = 1; l < level; l++) PlayerPrefs.SetInt("world1star" + l, 1);
		PlayerPrefs.SetInt("world1star" + level, 0);
		PlayerPrefs.SetInt("tutorijalNivo" + level, 1);
		// Only the start screen needs Play to reach the map; called from the map, this step is
		// skipped.
		if (Application.loadedLevelName == "Intro") Game.Run("click ButtonPlay", "wait 3");
		Game.Run("click Mapa Svetovi_1", "wait 2", "click nivo" + level, "wait 1", "click ButtonPlay", "wait 4");
	}

	/// Plays the move the level hints at after a pause, with one move left: the level ends.
	static void LastMove()
	{
		InGameManager.movesSoFar = 1;
		// This pause is what makes the level show its hint before the fields are read.
		Game.Run("wait 4");
		// Every private instance field of InGameManager whose name starts with "animirana" is read
		// as a Vector2 from the live "_Root_" object; the first two serve as the drag's start and
		// end cells.
		var hint = typeof(InGameManager).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.Name.StartsWith("animirana"))
			.Select(f => (Vector2)f.GetValue(Game.Get<InGameManager>("_Root_"))).ToArray();
		// The long wait lets the level end and its end screen come up before the next click.
		Game.Run($"press {hint[0].x} {hint[0].y}", $"move {hint[1].x} {hint[1].y}", $"release {hint[1].x} {hint[1].y}", "wait 8");
	}

	/// The actions the CMS was asked for, in order.
	static string[] Cms(string printed) => printed.Split('\n').Where(l => l.StartsWith("ZenvirixCMS: ")).Select(l => l.Substring(13).Trim()).ToArray();

	[Fact]
	public void TheBannerIsAskedForShownAndAClickOpensItsLink()
	{
		Started();
		// Single() fails unless starting made exactly one ad request.
		var asked = Game.Web.State.AdRequests.Single();
		Assert.Equal(("fullscreen", "android", "9", "US"), (asked["banner_size"], asked["os"], asked["os_version"], asked["country"]));
		var image = Game.Find("PlayAdsImage");
		Assert.Equal(Game.Web.Address + "/ads/blank.png", image.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(3.919508f, image.transform.localScale.x);
		// Passing a country code back to the ad object leads to a further request, so Last() is
		// expected to carry the new code.
		Game.Find("CydaRioAdsAds").SendMessage("ReturnedCC", "RS");
		Assert.Equal("RS", Game.Web.State.AdRequests.Last()["country"]);

		CydaRioAdsAds.activeObject.PlayAd(false);
		Assert.True(CydaRioAdsAds.activeObject.animOut);
		// The click prints an OpenURL to the address Game.Web serves, counts one beacon hit, and
		// clears animOut.
		Assert.Contains("OpenURL " + Game.Web.Address + "/", Game.Printed(() => Game.Run("click PlayAdsImage")));
		Assert.Equal(1, Game.Web.State.BeaconHits);
		Assert.False(CydaRioAdsAds.activeObject.animOut);
	}

	[Fact]
	public void CancelOrEscapeHidesTheBannerAndWithNoReplyNothingShows()
	{
		Game.Start(online: true);
		Game.Run("wait 3");
		var panel = Game.Get<Animation>("CydaRioAdsAds");
		CydaRioAdsAds.activeObject.PlayAd(false);
		Game.Run("click Dugmici okrugli_cancel");
		Assert.False(CydaRioAdsAds.activeObject.animOut);
		// A speed of -1 means the clip "Izlazi reklama" runs backwards as the banner leaves.
		Assert.True(panel.IsPlaying("Izlazi reklama") && panel["Izlazi reklama"].speed == -1);
		Game.Run("wait 1");
		CydaRioAdsAds.activeObject.PlayAd(false);
		Assert.True(CydaRioAdsAds.activeObject.animOut);
		Game.Run("key Escape");
		Assert.False(CydaRioAdsAds.activeObject.animOut);
		// No click reached the banner, so no beacon was hit.
		Assert.Equal(0, Game.Web.State.BeaconHits);

		// Offline by default, so Game.Web is null and no ad answer can arrive; the texture stays
		// null and the language list still takes the click.
		Game.Start();
		Game.Run("wait 3");
		CydaRioAdsAds.activeObject.PlayAd(false);
		Game.Run("wait 1", "click _en");
		Assert.False(CydaRioAdsAds.activeObject.animOut);
		Assert.Null(Game.Find("PlayAdsImage").GetComponent<Renderer>().material.mainTexture);
		Assert.Equal("_en", LanguageManager.chosenLanguage);
	}

	[Fact]
	public void AdActionsGoToTheCms()
	{
		var printed = Game.Printed(() =>
		{
			Started(prefs: "{\"LIVES\": 0}");
			Game.Run("click AddCoins", "click SponsorPayCoins", "click ButtonPlay", "wait 3", "click Mapa Svetovi_1", "wait 2",
				"click nivo1", "wait 1", "click WatchVideo", "wait 1", "click nivo1", "wait 1", "click nolife", "wait 1");
		});
		// Any missing, extra or reordered CMS action fails this comparison.
		Assert.Equal(new[] { "Start", "SponsorPay", "Reward", "NoLives" }, Cms(printed));
	}

	[Fact]
	public void InALevelPauseAndTheEndGoToTheCms()
	{
		// Started runs outside Printed here, so the start screen's own CMS action is not in the
		// captured list, unlike the previous test.
		Started();
		var printed = Game.Printed(() =>
		{
			ToLevel(7);
			Game.Run("click ButtonPause", "wait 1", "key Escape", "wait 1");
			LastMove();
			Game.Run("click Interfejs Gameplay_Kraj fail/ButtonMenu", "wait 6", "click nivo7", "wait 1", "click ButtonPlay", "wait 4");
			LastMove();
			Game.Run("click Interfejs Gameplay_Kraj fail/ButtonRestart", "wait 2");
		});
		Assert.Equal(new[] { "Pause", "Back", "Level" }, Cms(printed));
	}

	[Fact]
	public void RemoveAdsStopsEveryAdAction()
	{
		const string removed = "{\"RemoveAds\": 1}";
		var printed = Game.Printed(() =>
		{
			Started(prefs: removed);
			Game.Run("click AddCoins", "click SponsorPayCoins");
			ToLevel(7);
			Game.Run("click ButtonPause", "wait 1", "key Escape", "wait 1");
			LastMove();
			Game.Run("click Interfejs Gameplay_Kraj fail/ButtonRestart", "wait 2");
		});
		// The level number proves that the fail screen's Restart went through even with no CMS
		// action.
		Assert.Equal(7, InGameManager.LoadLevel);
		Assert.DoesNotContain("ZenvirixCMS", printed);

		Started(prefs: removed);
		// Quitting through ZenvirixCMS would also set Host.Quit, so the missing CMS line shows
		// that Exit quit by another path.
		Assert.DoesNotContain("ZenvirixCMS", Game.Printed(() => Game.Run("click ButtonExit")));
		Assert.True(Host.Quit);
	}

	[Fact]
	public void EveryPackRestoreAndRemoveAdsReachBillingUnpaidOnEveryScreen()
	{
		Started();
		// Coins are taken once, up front; any grant on any of the three screens would break the
		// later equality.
		int coins = CoinManager.coins;
		foreach (var screen in new[] { "Intro", "MAPA scena", "GameScene" })
		{
			if (screen == "MAPA scena") Game.Run("click ButtonPlay", "wait 3");
			if (screen == "GameScene") ToLevel(1);
			Assert.Equal(screen, Application.loadedLevelName);
			// For each of the eight buttons (six packs, Restore, removeads) the shop is reopened
			// with AddCoins, which makes 24 commands per screen.
			var printed = Game.Printed(() => Game.Run(packs.Concat(new[] { "ButtonRestore", "Buttonremoveads" }).SelectMany(b => new[] { "click AddCoins", "wait 1", "click " + b }).ToArray()));
			var bought = printed.Split('\n').Where(l => l.StartsWith("OpenIAB purchase ")).Select(l => l.Trim());
			Assert.Equal(packs.Select(p => "OpenIAB purchase jewel" + p + " (unpaid)"), bought);
			Assert.Contains("ZenvirixBinding.sendInApp: Buy Restore (unpaid)", printed);
			Assert.Contains("ZenvirixBinding.sendInApp: Buy RemoveAds (unpaid)", printed);
			Assert.Equal(coins, CoinManager.coins);
		}
		// No purchase was completed, so RemoveAds was never written.
		Assert.False(PlayerPrefs.HasKey("RemoveAds"));
	}

	[Fact]
	public void ACompletedPurchaseIsGrantedAndReported()
	{
		Started();
		// The user signs in first; the purchase record checked below is read from Game.Web.
		Game.Run("click ButtonFBLogin", "wait 3");
		int coins = CoinManager.coins;
		Game.Run("click AddCoins", "click medium");
		OpenIABGoogleInappManager.activeObject.CompletePurchase();
		Game.Run("wait 1");
		Assert.Equal(coins + 1800, CoinManager.coins);
		Assert.Equal(10, Game.Find("coins partikli").GetComponent<ParticleSystem>().particleCount);
		var bought = Game.Web.State.Purchases.Single();
		Assert.Equal(("jewelmedium", 1800, "4.99", "Android"), (bought.NameInApp, bought.Coins, bought.Money, bought.Platform));

		Game.Run("click ButtonPlay", "wait 3", "click AddCoins", "click Buttonremoveads");
		// The removeads click left a pending sendInApp, so this call goes through; the scene is
		// the map, not GameScene, so AnimInApp goes to the main camera's object.
		ZenvirixBinding.CompletePurchase("RemoveAds");
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		ToLevel(1);
		Game.Run("click AddCoins", "click ButtonRestore");
		// Now in GameScene, the "Levels" restore reaches "_Root_"; it sets Unlocked and removes
		// the ButtonRestore object.
		ZenvirixBinding.CompletePurchase("Levels");
		Assert.Equal(1, PlayerPrefs.GetInt("Unlocked"));
		Assert.False(Game.Find("ButtonRestore"));
	}

	[Fact]
	public void FreeCoinsComeFromTheDeviceAndTheOfferWalls()
	{
		Started();
		int coins = CoinManager.coins;
		Game.Find("GetJarReciverManager").SendMessage("ReciveZenvirixFreeCoins", "5");
		Assert.Equal(coins + 350, CoinManager.coins);
		Assert.Equal(10, Game.Find("coins partikli").GetComponent<ParticleSystem>().particleCount);
		var printed = Game.Printed(() => Game.Run("click AddCoins", "click tapJoyCoins", "click AddCoins", "click getJarCoins", "wait 1", "click AddCoins", "click freeCoinsCms", "wait 1"));
		foreach (var call in new[] { "TapjoyPlugin.ShowOffers", "AndroidExtension.CallMethod: GetJar", "AndroidExtension.CallMethod: GetZenvirixFreeCoins 70" })
			Assert.Contains(call, printed);

		// The connection drops while the shop is open.
		Game.Run("click AddCoins");
		// Disposing Game.Web while the shop is open makes the next offer wall click show the
		// no-connection message instead of calling out to the device.
		Game.Web.Dispose();
		printed = Game.Printed(() => Game.Run("click getJarCoins", "wait 1"));
		Assert.DoesNotContain("AndroidExtension.CallMethod", printed);
		Assert.Equal("No Connection!", Game.Text("systemText"));
	}
}
