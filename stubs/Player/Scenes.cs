// Stand-in for the game's three Unity scenes and the prefabs they use (what the .unity and .prefab
// files held): only the objects that carry the game's code or that the code needs set up (a
// component, a layer, a collider for clicks, a text that must be there, an array of set length).
// Everything else is a blank placeholder made on first use.
using System;
using System.Linq;
using UnityEngine;

static class Scenes
{
	// The language screen's flags, named by their suffixes (Resources xmls/inGameText/Language + suffix).
	public static readonly string[] Jezici = { "_en", "_srb", "_rus", "_gre", "_pol", "_tur", "_ar", "_zh", "_jp", "_kor", "_alien" };

	static GameObject intro1, intro2, soundManager, loadingStuff, loptica, killerBomb, dropDownAlien, jumper, scoreText;

	public static void Register()
	{
		Host.Prefab("ZenvirixCMS", typeof(ZenvirixCMS));
		Host.Prefab("LanguageManager", typeof(LanguageManager));
		Host.Prefab("AnalyticsManager", typeof(AnalyticsManager));
		var life = Host.Prefab("LifeManagerAndroid", typeof(LifeManager), typeof(NotificationManager));
		Text("lifes", life);
		Obj("lifeTimer", life, typeof(TextMesh), typeof(Animation));
		Obj("ServerManager", life, typeof(ServerManager), typeof(FacebookManager));
		Obj("GetJarReciverManager", life, typeof(GetJarReciverManager));
		soundManager = Host.Prefab("SoundManager", typeof(SoundManager));
		intro1 = Host.Prefab("Intro 1", typeof(IntroAnimationManager), typeof(Animator));
		intro2 = Host.Prefab("Intro2", typeof(IntroAnimationManager), typeof(Animator));
		loadingStuff = Host.Prefab("loadingStuff", typeof(Camera));
		loadingStuff.transform.position = new Vector3(0, 0, -10);
		Obj("LOADING", loadingStuff);
		loptica = Host.Prefab("Loptica", typeof(GemScript), typeof(BoxCollider));
		Obj("Sprite", loptica, typeof(SpriteRenderer));
		killerBomb = Host.Prefab("killerBomb", typeof(TextMesh));
		dropDownAlien = Host.Prefab("MALECKI HOLDER ELEMENT 1");
		Obj("Malecki", dropDownAlien, typeof(Animation), typeof(MaleckiAnimator)).GetComponent<Animation>().clip = new AnimationClip { name = "Malecki odlazi" };
		jumper = Host.Prefab("MALECKI HOLDER ELEMENT 2");
		scoreText = Host.Prefab("ScoreText", typeof(TextMesh), typeof(ScoreTextScript));
		scoreText.GetComponent<ScoreTextScript>().enabled = false;

		Host.AddScene("Intro", BuildIntro);
		Host.AddScene("MAPA scena", BuildMap);
		Host.AddScene("GameScene", BuildGame);

		Host.AnimationEvent("Intro Prelaz", "funkOdlazi");
		Host.AnimationEvent("Intro izlaz", "OdlaziAnim");
		Host.AnimationEvent("Novi LOPOV TEST !", "addToIdle");
		Host.AnimationEvent("Lopov naginjanje na desno 2", "backtoIdle");
		Host.AnimationEvent("Lopov Nerviranje", "backtoIdle");
		Host.AnimationEvent("Malecki idle", "idleDodavanje");
		Host.AnimationEvent("Malecki trepnuo", "resetIdle");
		Host.AnimationEvent("Malecki gledagore", "resetIdle");
		Host.AnimationEvent("Malecki jede", "playSound");
		Host.AnimationEvent("Malecki odlazi", "kill");
		// The thief's own clips, which no code names: each object plays its clip when it comes on
		// (Lopov with the scene, the others when the code turns them on), and the clip's end hands
		// on to the next one.
		Host.AnimationEvent("Lopov pada", "PustiLopov2");
		Host.AnimationEvent("Lopov klize", "PustiLopov3");
		Host.AnimationEvent("Lopov uzima", "PustiLopov5");
		Host.AnimationEvent("Lopov bezi", "PustDimBezanje");
		Host.AnimationEvent("Dim", "ugasiodlozen");
	}

	static void BuildIntro()
	{
		var s = Cam("Main Camera", typeof(StartScreenScript)).GetComponent<StartScreenScript>();
		s.introUno = intro1;
		s.soundManager = soundManager;
		s.soundOnSprite = Spr("soundOn"); s.soundOffSprite = Spr("soundOff");
		s.musicOnSprite = Spr("musicOn"); s.musicOffSprite = Spr("musicOff");
		Cam("Cameralanguage");
		Common();
		var jezici = Obj("Jezici slajder", Obj("Languages_0", null, typeof(Animation)));
		foreach (var j in Jezici)
			Btn(j, jezici, 11).AddComponent<SpriteRenderer>().sprite = Spr(j);
		Btn("ButtonLanguage").AddComponent<SpriteRenderer>();
		s.fbLoginDugme = Btn("ButtonFBLogin");
		Text("ButtonFBLoginText", s.fbLoginDugme);
		var opcije = Obj("ButtonsBotomLeftHolder", null, typeof(Animation));
		Btn("Options", opcije).AddComponent<Animation>();
		s.fbLogOutDugme = Btn("ButtonFBLogOut", opcije);
		s.fbLogOutDugme.AddComponent<Animation>();
		Text("ButtonFBLogOutText", s.fbLogOutDugme);
		Btn("ButtonSound", opcije).AddComponent<SpriteRenderer>().sprite = s.soundOnSprite;
		Btn("ButtonMusic", opcije).AddComponent<SpriteRenderer>().sprite = s.musicOnSprite;
		var fb = Obj("FacebookScreen", null, typeof(Animator));
		Text("facebookText", fb);
		Btn("cancel", fb);
		Text("ButtonFBLoginText2", Btn("ButtonFBLogin2", fb));
		var keep = Obj("keepProgres", null, typeof(Animator));
		Text("progresText", keep);
		Btn("cancel", keep);
		Text("serverProgresText", Btn("cloudProgres", keep));
		Text("localProgresText", Btn("LocalProgres", keep));
		Btns(null, "ButtonPlay", "ButtonExit");
		Entry(Obj("MALECKI", null, typeof(Animator), typeof(MaleckiAnimator)), "Malecki jede", true);
	}

	static void BuildMap()
	{
		var l = Cam("Main Camera", typeof(LevelSelectionScript)).GetComponent<LevelSelectionScript>();
		l.starsSprites = Sprs("zvezde", 6);
		l.tipoviIgara = Sprs("tip igre", 8);
		l.selectedIndicator = Spr("selected");
		l.notSelectedIndicator = Spr("not selected");
		l.introUno = intro1;
		l.loadingStuff = loadingStuff;
		Common();
		var svetovi = Obj("Svetovi");
		for (int w = 1; w <= 11; w++)
		{
			var svet = Btn("Mapa Svetovi_" + w, svetovi);
			svet.AddComponent<SpriteRenderer>().sprite = Spr("planet " + w);
			svet.GetComponent<Collider>().enabled = w == 1;
			if (w > 1) Btn("otkljucaj" + w, Obj("1Mapa zakljucana planeta", svet));
		}
		var nivoi = Obj("Nivoi", null, typeof(Animation));
		for (int i = 1; i <= 20; i++)
		{
			var nivo = Btn("nivo" + i, nivoi);
			nivo.AddComponent<SpriteRenderer>();
			Obj("signGame", nivo, typeof(SpriteRenderer));
			Text("textnivo", nivo);
		}
		Text("zvezdceUkupnoL");
		for (int w = 1; w <= 11; w++) Text("skupljeneZvezde" + w);
		Btns(null, "ButtonBack", "ButtonBackNesto", "ButtonLeft", "ButtonRight", "NextWorld", "MORE Apps", "Mapa Svetovi_12");
		Btn("ButtonCancel", Info());
		var nolife = Obj("nolife", null, typeof(Animation));
		Btns(nolife, "GetButton", "WatchVideo", "ButtonCancelR");
		Text("lifeText", nolife);
		Obj("Mapa leteci tanjirBobby", Obj("Mapa leteci tanjir holder"), typeof(SpriteRenderer), typeof(Animation));
		Entry(Obj("MALECKI", null, typeof(Animator), typeof(MaleckiAnimator)), "Malecki idle", true);
	}

	static void BuildGame()
	{
		Cam("Main Camera", typeof(Animation));
		var g = Obj("_Root_", null, typeof(InGameManager)).GetComponent<InGameManager>();
		g.lopticaObjekat = loptica;
		g.loadingStuff = loadingStuff;
		g.intro2 = intro2;
		g.killerBomb = killerBomb;
		g.dropDownAlien = dropDownAlien;
		g.jumperPrefab = jumper;
		g.ScoreText = scoreText;
		// Sprite index = colour + 6 * type (GemScript.OfarbajSe); the last nine are the stones,
		// dead cells and the like, taken as Sprites[Length - k].
		int n = 6 * (Enum.GetValues(typeof(GemTypeEnum)).Cast<int>().Max() + 1) + 9;
		// With GemTypeEnum's largest value 21, n is 6 × 22 + 9 = 141: index 20 is named "Green 3"
		// (20 % 6 = 2, 20 / 6 = 3), index 131 is the last colour-and-row name, and index 140 is
		// "special 1". These names stand where the scene's art would be, so Show prints which
		// sprite a gem was given.
		g.Sprites = Enumerable.Range(0, n).Select(i => Spr(i < n - 9 ? (GemColorEnum)(i % 6) + " " + i / 6 : "special " + (n - i))).ToArray();
		g.jelly = Spr("jelly");
		g.jelly2 = Spr("jelly2");
		g.comboSprites = Sprs("combo", 8);
		g.ikoneZaMisije = Sprs("misija", 6);
		g.soundOnSprite = Spr("soundOn"); g.soundOffSprite = Spr("soundOff");
		g.musicOnSprite = Spr("musicOn"); g.musicOffSprite = Spr("musicOff");
		// The rows a dig level pushes up from below: a type character and two bomb digits a column.
		g.digPrefabs = Enumerable.Range(0, g.brojVrsta).Select(k => string.Concat(Enumerable.Range(0, g.brojKolona).Select(i => (i + k) % 3 == 0 ? "100" : "R00"))).ToArray();
		g.HolderKill = Obj("HolderKill"); Btn("KillOneButton", g.HolderKill);
		g.HolderMake = Obj("HolderMake"); Btn("MakeButton", g.HolderMake);
		g.HolderShuffle = Obj("HolderShuffle"); Btn("ShuffleButton", g.HolderShuffle);
		g.Lopov = Obj("Lopov", null, typeof(LopovAnimacija), typeof(Animator));
		g.Lopov2 = Off("Lopov2", typeof(LopovAnimacija));
		g.Lopov3 = Off("Lopov3", typeof(LopovScript));
		g.Lopov4 = Off("Lopov4", typeof(LopovAnimacija));
		g.Lopov5 = Off("Lopov5", typeof(LopovAnimacija));
		g.Lopov6 = Off("Lopov6", typeof(LopovAnimacija));
		g.dim = Off("dim", typeof(LopovAnimacija));
		g.dim2 = Off("dim2", typeof(LopovAnimacija));
		Entry(g.Lopov, "Lopov pada");
		Entry(g.Lopov2, "Lopov klize");
		Entry(g.Lopov3, "Novi LOPOV TEST !", true);
		Entry(g.Lopov4, "Lopov uzima");
		Entry(g.Lopov5, "Lopov bezi");
		Entry(g.dim, "Dim");
		Entry(g.dim2, "Dim");
		Entry(Obj("MALECKIp", null, typeof(Animator), typeof(MaleckiAnimator)), "Malecki idle", true);
		Obj("lopticeHolder");
		Common();
		Text("HighScoreST", Info());
		Btns(Obj("Interfejs Gameplay_pauza", null, typeof(Animation)), "ButtonRestart", "ButtonMenu", "ButtonCancel");
		var win = Obj("Interfejs Gameplay_Kraj win", null, typeof(Animation));
		var fail = Obj("Interfejs Gameplay_Kraj fail", null, typeof(Animation));
		var time = Obj("Interfejs Gameplay_time", null, typeof(Animation));
		Btns(time, "GetButton", "WatchVideo", "ButtonCancelR", "buyThisLife", "back");
		Text("lifeText", time);
		Btns(null, "ButtonPause");
		Btns(fail, "ButtonRestart", "ButtonMenu");
		// The pass screen's buttons and the fail screen's Continue and End wait switched off until
		// the code shows them.
		foreach (var b in new[] { Btn("ButtonRestart", win), Btn("ButtonMenu", win), Btn("ButtonNext", win), Btn("ButtonNextStar", win), Btn("ContinueButton"), Btn("EndButton") })
			b.GetComponent<Collider>().enabled = false;
		Btn("ButtonSound").AddComponent<SpriteRenderer>().sprite = g.soundOnSprite;
		Btn("ButtonMusic").AddComponent<SpriteRenderer>().sprite = g.musicOnSprite;
		foreach (var t in new[] { "scoreText", "movesText", "timeText", "timeText2", "timeText3", "timeText4", "ScorePass", "HighScorePass", "LEVELPass", "ScoreFail", "HighScoreFail", "LEVELFail" })
			Text(t);
	}

	// What every scene holds: the screen's edges (off on Android), the system message, the ad
	// panel, the billing manager, the coin shop, the daily reward, rate and life screens.
	static void Common()
	{
		var edges = Obj("Ivice za Windows", null, typeof(EdgesScript), typeof(DisablePlatform));
		edges.GetComponent<DisablePlatform>().Android = true;
		foreach (var e in new[] { "left", "right" }) Obj(e, edges, typeof(SpriteRenderer));
		Obj("OpenIABGoogleInappManager", null, typeof(OpenIABGoogleInappManager));
		var message = Obj("SystemMessage", Obj("SystemMessaging", null, typeof(SystemMessaging)), typeof(Animator));
		Entry(message, "New State");
		Text("systemText", message);
		Btns(Obj("CydaRioAdsAds", null, typeof(CydaRioAdsAds), typeof(Animation)), "PlayAdsImage", "Dugmici okrugli_cancel");
		var shop = Obj("inAppScreen", null, typeof(Animator));
		Btns(shop, "small", "medium", "large", "mega", "giga", "tera", "fortumo", "fortumoAndroid", "getJarCoins", "SponsorPayCoins", "freeCoinsCms", "Buttonremoveads", "cancel");
		Text("tapJoyFreeText", Btn("tapJoyCoins", shop));
		Text("restoreText", Btn("ButtonRestore", shop));
		var daily = Obj("DailyScreen", null, typeof(Animator));
		Text("dailyText", daily);
		for (int d = 1; d <= 5; d++)
		{
			var day = Obj("day" + d, daily);
			Btn("collectDaily", day).GetComponent<Collider>().enabled = false;
			foreach (var t in new[] { "dayText", "CollectedText", d < 3 ? "largeText" : d < 5 ? "mediumText" : "smallText" })
				Text(t, day);
		}
		Btns(Obj("RateScreen", null, typeof(Animator)), "RateButton", "cancel");
		Btns(Obj("ConfirmScreen", null, typeof(Animation)), "ButtonConfirm", "cancelLife");
		Btns(Obj("zivot kupovina", null, typeof(Animation)), "buyLife");
		Btns(null, "addLife", "AddCoins");
	}

	// The level's information panel, on the map and at the start of a level.
	static GameObject Info()
	{
		var info = Obj("Interfejs Mapa_0", null, typeof(Animation));
		Btn("ButtonPlay", info);
		foreach (var t in new[] { "Level", "HighScore", "Goal", "Goal2", "TypeOfGame", "TypeOfGame2" })
			Text(t, info);
		return info;
	}

	static GameObject Obj(string name, GameObject parent = null, params Type[] comps)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		foreach (var t in comps) go.AddComponent(t);
		return go;
	}

	static GameObject Cam(string name, params Type[] comps)
	{
		var go = Obj(name, null, new[] { typeof(Camera) }.Concat(comps).ToArray());
		go.transform.position = new Vector3(0, 0, -10);
		if (name == "Main Camera") go.tag = "MainCamera";
		return go;
	}

	static GameObject Off(string name, Type script)
	{
		var go = Obj(name, null, script, typeof(Animator));
		go.SetActive(false);
		return go;
	}

	// The object's Animator controller: its default state, played whenever the object is turned on.
	static void Entry(GameObject go, string clip, bool loop = false) =>
		go.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = clip, wrapMode = loop ? WrapMode.Loop : WrapMode.Once } } };

	static TextMesh Text(string name, GameObject parent = null) => Obj(name, parent, typeof(TextMesh)).GetComponent<TextMesh>();

	// A clickable button, off the board so that a press on a gem never lands on it.
	static GameObject Btn(string name, GameObject parent = null, int layer = 0)
	{
		var go = Obj(name, parent, typeof(BoxCollider));
		go.layer = layer;
		go.transform.localPosition = new Vector3(-50, 0, 0);
		return go;
	}

	static void Btns(GameObject parent, params string[] names)
	{
		foreach (var n in names) Btn(n, parent);
	}

	static Sprite Spr(string name)
	{
		// Every sprite is a blank 1 × 1 texture that carries only a name, unlike the scenes' art;
		// that name is what Show prints for a SpriteRenderer.
		var s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		s.name = name;
		return s;
	}

	static Sprite[] Sprs(string name, int count) => Enumerable.Range(0, count).Select(i => Spr(name + " " + i)).ToArray();
}
