/*
 * Runs the game's start screen as a Unity MonoBehaviour. Awake makes sure the shared manager
 * objects exist, gives the scene's TextMesh labels their fonts and localized texts, restores the
 * sound and music button states, and decides whether the language picker or a login prompt shows
 * first. Update then runs in one of three exclusive modes: while languageActive it scrolls and
 * picks from the language slider through its own camera; while pricaAktivna a tap or Escape skips
 * the intro; otherwise it handles taps on named buttons and an Escape chain. A tap counts only
 * when the object hit on mouse-down is also hit on release, and AnimateButton shrinks it in
 * between. The bool fields inAppOut, faceOut, keepProgresOut, kupovinaSrca and optionsOut record
 * which panel is open and must stay in step with the animations that open and close those panels.
 */
using UnityEngine;
using System.Collections;
using System;


/// <summary>
/// Must sit on an object that also has a Camera component, because Awake reads that camera's
/// orthographicSize to compute aspectRatio.
/// </summary>
public class StartScreenScript : MonoBehaviour
{
    /// <summary>
    /// Set when the inAppScreen panel is played in and cleared whenever it is played out. The
    /// Escape chain in Update reads it to decide which panel to close first.
    /// </summary>
    bool inAppOut = false;
    bool faceOut = false;
	/// <summary>
	/// Prefab instantiated by Awake only when no object named "Intro 1" exists in the scene yet.
	/// </summary>
	public GameObject introUno;
	public Sprite soundOnSprite,soundOffSprite,musicOnSprite,musicOffSprite;
	/// <summary>
	/// Object hit by the raycast on mouse-down. On release it is compared with a second raycast, so
	/// a press that ends on a different object does nothing except restore the button's scale.
	/// </summary>
	GameObject clickedOn;
	/// <summary>
	/// Single saved scale shared by all buttons. AnimateButton with 1 must run before AnimateButton
	/// with 2 on the same button, or the release restores some other object's scale.
	/// </summary>
	Vector3 scaleSave;
	/// <summary>
	/// Static flag that this class only ever sets to true, when Play is accepted. It is never reset
	/// here, so it stays true for the rest of the run.
	/// </summary>
	public static bool stopJede = false;
	float aspectRatio;
	/// <summary>
	/// Static and set to the loaded level's name in Awake, so other code can read which scene was
	/// last shown.
	/// </summary>
	public static string previousLevel = null;
	public GameObject soundManager;
	public GameObject introPrica;
	/// <summary>
	/// While true, Update handles only the language slider: scrolling, choosing a flag, or Escape.
	/// The main screen's buttons ignore input during that time.
	/// </summary>
	bool languageActive = false;
	GameObject planetaZaObrt;
	public GameObject fbLoginDugme,fbLogOutDugme;
	bool optionsOut;
	/// <summary>
	/// Static, so it survives scene reloads. Once set, neither Awake nor closeLanguages plays the
	/// FacebookScreen prompt again during this run.
	/// </summary>
	public static bool firstClose = false;
	bool keepProgresOut = false;
	/// <summary>
	/// Static guard that lets Awake's one-time CMS "Start" action run only on the first Awake of
	/// the application run.
	/// </summary>
	public static bool firstThingStart = false;
    /// <summary>
    /// Credits a completed purchase identified by its product id string. Each matching id reports
    /// the purchase through ServerManager.AddInApp with a coin count, a price and a platform label,
    /// emits coin particles, and adds the same coins locally through AddCoinsNoServer. An id that
    /// matches no case changes nothing. Several ids share the same amounts: for example
    /// "jewelsmall", "small", "JewelSmall" and "SamsungSmall" all give 600 coins at 1.99, and only
    /// the platform label differs.
    /// </summary>
    void AnimInApp(string what)
	{
		// Platform label used for the ids that do not pass their own literal label.
		string platform = "Android";
		// Stores RemoveAds=1 and hides smallBack2 and ButtonRestore. GameObject.Find only returns
		// active objects, so both must still be active when this id arrives.
		if (what == "RemoveAds") {
			PlayerPrefs.SetInt ("RemoveAds", 1);
			PlayerPrefs.Save ();
			GameObject.Find ("smallBack2").SetActive (false);
			GameObject.Find("ButtonRestore").SetActive(false);
		}
		// Pattern shared by the coin cases: report the purchase to the server, play the particle
		// burst, then add coins locally. Burst sizes are 5, 10 or 20 particles depending on the
		// case.
		if (what == "jewelsmall") {
			ServerManager.activeObject.AddInApp (what, 600, 1.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer (600);
		}
		if (what == "jewelmedium") {
			ServerManager.activeObject.AddInApp (what, 1800, 4.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer (1800);
		}
		// From this package upward in the "jewel" series, the purchase also stores RemoveAds=1 and
		// saves it, so the checks on the RemoveAds key elsewhere in this class no longer start CMS
		// actions.
		if (what == "jewellarge") {
			ServerManager.activeObject.AddInApp (what, 4200, 9.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer (4200);
			PlayerPrefs.SetInt ("RemoveAds", 1);
			PlayerPrefs.Save ();
		}
		if (what == "jewelmega") {
			ServerManager.activeObject.AddInApp (what, 8500, 19.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer (8500);
			PlayerPrefs.SetInt ("RemoveAds", 1);
			PlayerPrefs.Save ();
		}
		if (what == "jewelgiga") {
			ServerManager.activeObject.AddInApp (what, 23000, 49.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer (23000);
			PlayerPrefs.SetInt ("RemoveAds", 1);
			PlayerPrefs.Save ();
		}
		if (what == "jeweltera") {
			ServerManager.activeObject.AddInApp (what, 46500, 99.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer (46500);
			PlayerPrefs.SetInt ("RemoveAds", 1);
			PlayerPrefs.Save();
		}
		// Stores Unlocked=1 and hides ButtonRestore. As with "RemoveAds", ButtonRestore has to be
		// active for GameObject.Find to return it.
		if (what == "Levels") {
			PlayerPrefs.SetInt ("Unlocked",1);
			PlayerPrefs.Save ();
			GameObject.Find("ButtonRestore").SetActive(false);
		}
		// These ids and the later store-specific ids pass a literal platform label instead of the
		// platform variable, with the same coin amounts as the matching sizes.
		if (what == "JewelsBlast.Small") {
			ServerManager.activeObject.AddInApp (what, 600, 1.99f, "WS");
			CoinManager.AddCoinsNoServer (600);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
		}
		if (what == "JewelsBlast.Medium") {
			ServerManager.activeObject.AddInApp (what, 1800, 4.99f, "WS");
			CoinManager.AddCoinsNoServer (1800);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
		}
		if (what == "JewelsBlast.Large") {
			ServerManager.activeObject.AddInApp (what, 4200, 9.99f, "WS");
			CoinManager.AddCoinsNoServer (4200);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
		}
		if (what == "JewelsBlastSaga.Small") {
			ServerManager.activeObject.AddInApp (what, 600, 1.99f, "WP8");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer (600);
		}
		if (what == "JewelsBlastSaga.Medium") {
			ServerManager.activeObject.AddInApp (what, 1800, 4.99f, "WP8");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer (1800);
		}
		if (what == "JewelsBlastSaga.Large") {
			ServerManager.activeObject.AddInApp (what, 4200, 9.99f, "WP8");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer (4200);
		}
		// These ids match the purchase button names in Update ("small" through "tera"), which pass
		// the same coin counts to MakePurchase.
		if (what == "small") {
			ServerManager.activeObject.AddInApp (what, 600, 1.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer (600);
		}
		if (what == "medium") {
			ServerManager.activeObject.AddInApp (what, 1800, 4.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer (1800);
		}
		if (what == "large") {
			ServerManager.activeObject.AddInApp (what, 4200, 9.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer (4200);
		}
		if (what == "mega") {
			ServerManager.activeObject.AddInApp (what, 8500, 19.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer (8500);
		}
		if (what == "giga") {
			ServerManager.activeObject.AddInApp (what, 23000, 49.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer (23000);
		}
		if (what == "tera") {
			ServerManager.activeObject.AddInApp (what, 46500, 99.99f, platform);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer (46500);
		}
		if (what == "JewelSmall") {
			ServerManager.activeObject.AddInApp (what, 600, 1.99f, "Amazon");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer (600);
		}
		if (what == "JewelMedium") {
			ServerManager.activeObject.AddInApp (what, 1800, 4.99f, "Amazon");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer (1800);
		}
		if (what == "JewelLarge") {
			ServerManager.activeObject.AddInApp (what, 4200, 9.99f, "Amazon");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer (4200);
		}
		if (what == "sweets.small") {
			ServerManager.activeObject.AddInApp (what, 600, 1.99f, "Yandex");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer (600);
		}
		if (what == "sweets.medium") {
			ServerManager.activeObject.AddInApp (what, 1800, 4.99f, "Yandex");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer (1800);
		}
		if (what == "sweets.large") {
			ServerManager.activeObject.AddInApp (what, 4200, 9.99f, "Yandex");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer (4200);
		}
		if (what == "SamsungSmall") {
			ServerManager.activeObject.AddInApp (what, 600, 1.99f, "Samsung");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer (600);
		}
		if (what == "SamsungMedium") {
			ServerManager.activeObject.AddInApp (what, 1800, 4.99f, "Samsung");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer (1800);
		}
		if (what == "SamsungLarge") {
			ServerManager.activeObject.AddInApp (what, 4200, 9.99f, "Samsung");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer (4200);
		}

	}
    /// <summary>
    /// Shows the login button and hides the logout button. It copies the font and material from
    /// ButtonFBLogOutText to ButtonFBLoginText, then from ButtonFBLoginText to ButtonFBLoginText2,
    /// so both login labels look like the logout label before their texts are set.
    /// ButtonFBLogOutText must be findable whenever ButtonFBLoginText is, because the copy reads
    /// from it without a check.
    /// </summary>
    void UpaliLogin()
    {
		fbLoginDugme.SetActive (true);
        // Whatever the indentation suggests, each if here guards only the single statement that
        // follows it. The nested-looking lines are separate checks.
        if (GameObject.Find("ButtonFBLoginText"))
            GameObject.Find("ButtonFBLoginText").TextMesh().font = GameObject.Find("ButtonFBLogOutText").TextMesh().font;
        if (GameObject.Find("ButtonFBLoginText"))
            GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material;
            if (GameObject.Find("ButtonFBLoginText2"))
                GameObject.Find("ButtonFBLoginText2").TextMesh().font = GameObject.Find("ButtonFBLoginText").TextMesh().font;
        if (GameObject.Find("ButtonFBLoginText2"))
            GameObject.Find("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material;
            // Sets the localized login text, then calls AdjustFontSize with false as its second
            // argument only when the chosen language is "_jp".
            if (GameObject.Find("ButtonFBLoginText"))
                GameObject.Find("ButtonFBLoginText").TextMesh().text = LanguageManager.facebookLoginText; if (GameObject.Find("ButtonFBLoginText"))
                    GameObject.Find("ButtonFBLoginText").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
                if (GameObject.Find("ButtonFBLoginText2"))
                    GameObject.Find("ButtonFBLoginText2").TextMesh().text = LanguageManager.facebookLoginText; if (GameObject.Find("ButtonFBLoginText"))
                        GameObject.Find("ButtonFBLoginText2").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
        // Only one of the login/logout pair stays active after this call.
        fbLogOutDugme.SetActive(false);
    }
    /// <summary>
    /// Waits one second, then plays the Animation on "animacija holder tanjir". After that the loop
    /// only waits five seconds at a time, so the coroutine keeps running until it is stopped or its
    /// MonoBehaviour is disabled or destroyed.
    /// </summary>
    IEnumerator BrodicPodize()
    {
        yield return new WaitForSeconds(1);
        GameObject.Find("animacija holder tanjir").GetComponent<Animation>().Play();
        while (true)
        {
            yield return new WaitForSeconds(5);
        }
    }
	/// <summary>
	/// Plays the "Language ulazi" clip forward from its start, which shows the language panel.
	/// closeLanguages plays the same clip in reverse, so this one clip is used both to open and to
	/// close.
	/// </summary>
	void openLanguages()
	{
		GameObject.Find ("Languages_0").GetComponent<Animation> () ["Language ulazi"].speed = 1;
		GameObject.Find ("Languages_0").GetComponent<Animation> () ["Language ulazi"].normalizedTime = 0;
		GameObject.Find ("Languages_0").GetComponent<Animation> ().Play ("Language ulazi");

	}
	/// <summary>
	/// Vertical scroll velocity of the language slider in world units per frame. Dragging sets it
	/// and a decay in Update shrinks it each frame.
	/// </summary>
	float forceY = 0;
	/// <summary>
	/// Mouse y, in pixels, of the last drag sample. Update uses it both for the 40-pixel drag
	/// threshold and for the frame-to-frame movement.
	/// </summary>
	float startY;
	/// <summary>
	/// True once a press has moved far enough to count as a drag. Hitting a scroll limit clears it
	/// so the bounce is not overwritten.
	/// </summary>
	bool moving = false;
	/// <summary>
	/// True from mouse-down until the press moves more than 40 pixels. A release while it is still
	/// true is treated as a tap on a flag, and a release after a drag selects nothing.
	/// </summary>
	bool startMov = false;
	/// <summary>
	/// Reverses "Language ulazi" from its end to hide the language panel. The first time the panel
	/// closes in a run without an "autoLogin" key, it also brings in the FacebookScreen and sets
	/// faceOut so Escape or cancel can close that screen.
	/// </summary>
	void closeLanguages()
	{		
		GameObject.Find ("Languages_0").GetComponent<Animation> () ["Language ulazi"].speed = -1;
		GameObject.Find ("Languages_0").GetComponent<Animation> () ["Language ulazi"].normalizedTime = 1;
		GameObject.Find ("Languages_0").GetComponent<Animation> ().Play ("Language ulazi");
		// Same condition as in Awake's else branch: both paths show this prompt at most once per
		// run because of the static firstClose.
		if(!PlayerPrefs.HasKey("autoLogin") && !firstClose)
		{
			GameObject.Find("FacebookScreen").Animator().Play("Inapp izlazi");
			faceOut = true;
		}
		firstClose = true;
		

	}
	/// <summary>
	/// Only sets the flag. It does not play the keepProgres panel's animation, so the caller is
	/// expected to have shown that panel.
	/// </summary>
	void keepProgressOut()
	{
		keepProgresOut = true;

	}
	/// <summary>
	/// Runs before the screen is used. It creates missing singletons from Resources, chooses fonts
	/// and texts for the current language, resets the fade quad, restores sound, music and login
	/// buttons, and either opens the language picker or shows the login prompt. Many lines call
	/// GameObject.Find without a null check, so the scene must contain those named objects, active,
	/// or Awake throws at that line.
	/// </summary>
	void Awake()
	{
		// Each manager is created only when no object with that name exists, so returning to this
		// scene does not make duplicates of managers that are still present.
		if(!GameObject.Find("ZenvirixCMS"))
		{
			Instantiate(Resources.Load("ZenvirixCMS") as GameObject);
		}
		
		if(!GameObject.Find("LifeManager"))
		{
			Instantiate(Resources.Load("LifeManagerAndroid") as GameObject);
		}
		// The CMS "Start" action fires once per application run, and only while the RemoveAds key
		// is absent.
		if(!firstThingStart)
		{
			firstThingStart = true;
			
			if(!PlayerPrefs.HasKey("RemoveAds"))
			{
				ZenvirixCMS.Instance.StartCMSAction("Start");
			}
		}
		Debug.Log("Verzija: 3 nadam se  \n\n");
		// SystemInfo.systemMemorySize is in megabytes. Below 650 MB, masterTextureLimit 2 drops
		// two mip levels, so a 1024-pixel texture is drawn at 256 pixels.
		if(SystemInfo.systemMemorySize<650)
			QualitySettings.masterTextureLimit = 2;
		
		// Pixels per world unit of this orthographic camera. With a 1280-pixel-high screen and
		// orthographicSize 5, this gives 1280 / 10 = 128, which Update uses to turn drag pixels
		// into slider movement.
		aspectRatio = Screen.height/(GetComponent<Camera>().orthographicSize * 2);
		// The slider moved by the scroll code in Update. It must exist, since Update translates it
		// without a null check.
		languageHolder = GameObject.Find ("Jezici slajder");
		
		if(!GameObject.Find("LanguageManager"))
			Instantiate(Resources.Load("LanguageManager") as GameObject);
		// Moves ButtonSignUp to (15, 15, 15) instead of deactivating it, so it stays active and
		// GameObject.Find can still locate it.
		if(PlayerPrefs.HasKey("Login"))
		{
			GameObject.Find("ButtonSignUp").transform.position = Vector3.one*15;
		}
		if(!GameObject.Find("AnalyticsManager"))
			Instantiate(Resources.Load("AnalyticsManager") as GameObject);
		if(GameObject.Find("LanguageManager"))
		{
			// Font choice, in order: a language in badLanguages gets fallBackFont, one in
			// badLanguages2 gets koreanFont, "_alien" gets ludFont, and any other gets
			// regularFont. Update repeats the same four branches when a language is tapped.
			if(LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
			{
				// A TextMesh is drawn with its renderer's material, so each font change is paired
				// with assigning that font's material. Otherwise the label would keep sampling the
				// old font's texture.
				GameObject.Find ("lifeTimer").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find ("lifeTimer").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				GameObject.Find ("lifeTimer").TextMesh ().text = GameObject.Find ("lifeTimer").TextMesh ().text;

				if(GameObject.Find("restoreText"))
					GameObject.Find ("restoreText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				if(GameObject.Find("restoreText"))
					GameObject.Find ("restoreText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				GameObject.Find ("tapJoyFreeText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find ("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				
				if(GameObject.Find("ButtonFBLogOutText"))
					GameObject.Find ("ButtonFBLogOutText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				if(GameObject.Find("ButtonFBLogOutText"))
					GameObject.Find ("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; 
				
				if(GameObject.Find("ButtonFBLoginText"))
					GameObject.Find ("ButtonFBLoginText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				if(GameObject.Find("ButtonFBLoginText"))
					GameObject.Find ("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				if(GameObject.Find("ButtonFBLoginText2"))
					if(GameObject.Find("ButtonFBLoginText2"))
						GameObject.Find ("ButtonFBLoginText2").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				if(GameObject.Find("ButtonFBLoginText2"))
					if(GameObject.Find("ButtonFBLoginText2"))
						GameObject.Find ("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				GameObject.Find ("ButtonFBLoginText3").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find ("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				GameObject.Find ("ButtonFBLoginText4").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find ("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				
				
				GameObject.Find ("facebookText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find ("facebookText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find ("serverProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find ("serverProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				GameObject.Find ("localProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find ("localProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				GameObject.Find ("progresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find ("progresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				if(GameObject.Find("PayByMobiletext"))
				GameObject.Find ("PayByMobiletext").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				if(GameObject.Find("PayByMobiletext"))
					GameObject.Find ("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				if(GameObject.Find("fortumoBuyText"))
					GameObject.Find ("fortumoBuyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				if(GameObject.Find("fortumoBuyText"))
					GameObject.Find ("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			}
			else
				if(LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
			{
				// Same set of labels as the previous branch, switched to koreanFont and its
				// material.
				GameObject.Find ("lifeTimer").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find ("lifeTimer").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				GameObject.Find ("lifeTimer").TextMesh ().text = GameObject.Find ("lifeTimer").TextMesh ().text;
				
				if(GameObject.Find("restoreText"))
					GameObject.Find ("restoreText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				if(GameObject.Find("restoreText"))
					GameObject.Find ("restoreText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				GameObject.Find ("tapJoyFreeText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find ("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				
				if(GameObject.Find("ButtonFBLogOutText"))
					GameObject.Find ("ButtonFBLogOutText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				if(GameObject.Find("ButtonFBLogOutText"))
					GameObject.Find ("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; 
				
				if(GameObject.Find("ButtonFBLoginText"))
					GameObject.Find ("ButtonFBLoginText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				if(GameObject.Find("ButtonFBLoginText"))
					GameObject.Find ("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				if(GameObject.Find("ButtonFBLoginText2"))
					GameObject.Find ("ButtonFBLoginText2").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				if(GameObject.Find("ButtonFBLoginText2"))
					GameObject.Find ("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				GameObject.Find ("ButtonFBLoginText3").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find ("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				GameObject.Find ("ButtonFBLoginText4").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find ("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				
				
				GameObject.Find ("facebookText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find ("facebookText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find ("serverProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find ("serverProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				GameObject.Find ("localProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find ("localProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				GameObject.Find ("progresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find ("progresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;


				if(GameObject.Find("fortumoBuyText"))
					GameObject.Find ("fortumoBuyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				if(GameObject.Find("fortumoBuyText"))
					GameObject.Find ("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				if(GameObject.Find("PayByMobiletext"))
					GameObject.Find ("PayByMobiletext").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				if(GameObject.Find("PayByMobiletext"))
					GameObject.Find ("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			}
			else
				if(LanguageManager.chosenLanguage=="_alien")
			{

				// The "_alien" branch applies ludFont to the same labels, except lifeTimer, whose
				// font is left unchanged here.
				if(GameObject.Find("restoreText"))
					GameObject.Find ("restoreText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				if(GameObject.Find("restoreText"))
					GameObject.Find ("restoreText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find ("tapJoyFreeText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find ("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				
				if(GameObject.Find("ButtonFBLogOutText"))
					GameObject.Find ("ButtonFBLogOutText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				if(GameObject.Find("ButtonFBLogOutText"))
					GameObject.Find ("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material; 
				
				if(GameObject.Find("ButtonFBLoginText"))
					GameObject.Find ("ButtonFBLoginText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				if(GameObject.Find("ButtonFBLoginText"))
					GameObject.Find ("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				if(GameObject.Find("ButtonFBLoginText2"))
					GameObject.Find ("ButtonFBLoginText2").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				if(GameObject.Find("ButtonFBLoginText2"))
					GameObject.Find ("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find ("ButtonFBLoginText3").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find ("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find ("ButtonFBLoginText4").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find ("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				
				
				GameObject.Find ("facebookText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find ("facebookText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

				GameObject.Find ("serverProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find ("serverProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find ("localProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find ("localProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find ("progresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find ("progresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;



				if(GameObject.Find("fortumoBuyText"))
					GameObject.Find ("fortumoBuyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				if(GameObject.Find("fortumoBuyText"))
					GameObject.Find ("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				if(GameObject.Find("PayByMobiletext"))
					GameObject.Find ("PayByMobiletext").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
				if(GameObject.Find("PayByMobiletext"))
					GameObject.Find ("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			}
			else
			{
				// Default branch for every language not caught above. Here restoreText gets the
				// regular font but its material is not reassigned.
				GameObject.Find ("lifeTimer").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				GameObject.Find ("lifeTimer").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
				if(GameObject.Find("restoreText"))
					GameObject.Find ("restoreText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				GameObject.Find ("tapJoyFreeText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				GameObject.Find ("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
				
				if(GameObject.Find("ButtonFBLogOutText"))
					GameObject.Find ("ButtonFBLogOutText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				if(GameObject.Find("ButtonFBLogOutText"))
					GameObject.Find ("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material; 
				
				if(GameObject.Find("ButtonFBLoginText"))
					GameObject.Find ("ButtonFBLoginText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				if(GameObject.Find("ButtonFBLoginText"))
					GameObject.Find ("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
				if(GameObject.Find("ButtonFBLoginText2"))
					GameObject.Find ("ButtonFBLoginText2").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				if(GameObject.Find("ButtonFBLoginText2"))
					GameObject.Find ("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
				GameObject.Find ("ButtonFBLoginText3").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				GameObject.Find ("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
				GameObject.Find ("ButtonFBLoginText4").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				GameObject.Find ("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
				
				
				GameObject.Find ("facebookText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				GameObject.Find ("facebookText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

                GameObject.Find ("dailyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find ("dailyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                
                GameObject.Find ("serverProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find ("serverProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                GameObject.Find ("localProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find ("localProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                GameObject.Find ("progresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find ("progresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

				
				if(GameObject.Find("PayByMobiletext"))
					GameObject.Find ("PayByMobiletext").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				if(GameObject.Find("PayByMobiletext"))
					GameObject.Find ("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
				if(GameObject.Find("fortumoBuyText"))
					GameObject.Find ("fortumoBuyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
				if(GameObject.Find("fortumoBuyText"))
					GameObject.Find ("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
			}
		}
		// After fonts are set, each label gets its localized string, a size adjustment, and a
		// SendMessage("Awake"). SendMessage calls Awake on every component of that object that
		// defines it, so their setup runs again against the new text.
		if(GameObject.Find("restoreText"))
		{
			GameObject.Find ("restoreText").TextMesh ().text = LanguageManager.restoreText;
			GameObject.Find ("restoreText").TextMesh ().AdjustFontSize(true,LanguageManager.chosenLanguage=="_jp"?false:true);
			GameObject.Find("restoreText").SendMessage("Awake");
		}
		if(GameObject.Find("fortumoBuyText"))
			GameObject.Find ("fortumoBuyText").TextMesh ().text = LanguageManager.buyCoinsText;
		if(GameObject.Find("fortumoBuyText"))
			GameObject.Find ("fortumoBuyText").TextMesh ().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		if(GameObject.Find("fortumoBuyText"))
			GameObject.Find("fortumoBuyText").SendMessage("Awake");
		if(GameObject.Find("PayByMobiletext"))
			GameObject.Find ("PayByMobiletext").TextMesh ().text = LanguageManager.fortumoText;
		if(GameObject.Find("PayByMobiletext"))
			GameObject.Find ("PayByMobiletext").TextMesh ().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		if(GameObject.Find("PayByMobiletext"))
			GameObject.Find("PayByMobiletext").SendMessage("Awake");
        // Each AdjustFontSize call passes false as its second argument for "_jp" and true for
        // every other language. The first argument is true only for restoreText, progresText and
        // facebookText.
        GameObject.Find("dailyText").TextMesh().text = LanguageManager.dailyRewardText;
        GameObject.Find("dailyText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("serverProgresText").TextMesh().text = LanguageManager.severText;
        GameObject.Find("serverProgresText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("localProgresText").TextMesh().text = LanguageManager.flocalText;
        GameObject.Find("localProgresText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("progresText").TextMesh().text = LanguageManager.progresText;
        GameObject.Find("progresText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("serverProgresText").SendMessage("Awake");
        GameObject.Find("localProgresText").SendMessage("Awake");
        GameObject.Find("progresText").SendMessage("Awake");
        GameObject.Find("tapJoyFreeText").TextMesh().text = LanguageManager.freeCoinsText;
        GameObject.Find("tapJoyFreeText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
		GameObject.Find("facebookText").TextMesh().text = LanguageManager.facebookText;
		GameObject.Find("facebookText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage=="_jp"?false:true);
		if(GameObject.Find("ButtonFBLoginText"))
			GameObject.Find("ButtonFBLoginText").TextMesh().text = LanguageManager.facebookLoginText;
		if(GameObject.Find("ButtonFBLoginText"))
			GameObject.Find("ButtonFBLoginText").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		if(GameObject.Find("ButtonFBLogOutText"))
			GameObject.Find("ButtonFBLogOutText").TextMesh().text = LanguageManager.facebookLogOut;
		if(GameObject.Find("ButtonFBLogOutText"))
			GameObject.Find("ButtonFBLogOutText").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		if(GameObject.Find("ButtonFBLoginText2"))
			GameObject.Find("ButtonFBLoginText2").TextMesh().text = LanguageManager.facebookLoginText;
		if(GameObject.Find("ButtonFBLoginText2"))
			GameObject.Find("ButtonFBLoginText2").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		if(GameObject.Find("ButtonFBLoginText3"))
			GameObject.Find("ButtonFBLoginText3").TextMesh().text = LanguageManager.facebookLoginText;
		if(GameObject.Find("ButtonFBLoginText3"))
			GameObject.Find("ButtonFBLoginText3").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		// ButtonFBLogOutText2 copies the text, font and material of ButtonFBLogOutText instead of
		// reading LanguageManager, so it must come after ButtonFBLogOutText has been set above.
		if(GameObject.Find("ButtonFBLogOutText2"))
			GameObject.Find("ButtonFBLogOutText2").TextMesh().text = GameObject.Find("ButtonFBLogOutText").TextMesh().text;
		if(GameObject.Find("ButtonFBLogOutText2"))
			GameObject.Find("ButtonFBLogOutText2").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		if(GameObject.Find("ButtonFBLogOutText2"))
			GameObject.Find("ButtonFBLogOutText2").TextMesh().font = GameObject.Find("ButtonFBLogOutText").TextMesh().font;
		if(GameObject.Find("ButtonFBLogOutText2"))
			GameObject.Find("ButtonFBLogOutText2").GetComponent<Renderer>().material = GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material;
		if(GameObject.Find("ButtonFBLoginText4"))
			GameObject.Find("ButtonFBLoginText4").TextMesh().text = LanguageManager.facebookLoginText;
		if(GameObject.Find("ButtonFBLoginText4"))
			GameObject.Find("ButtonFBLoginText4").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		if(GameObject.Find("ButtonFBLoginText3"))
			GameObject.Find("ButtonFBLoginText3").SendMessage("Awake");
		if(GameObject.Find("ButtonFBLoginText4"))
			GameObject.Find("ButtonFBLoginText4").SendMessage("Awake");
		GameObject.Find("facebookText").SendMessage("Awake");
		GameObject.Find("dailyText").SendMessage("Awake");
		GameObject.Find("tapJoyFreeText").SendMessage("Awake");
		// Saves the PlayerPrefs now, as Awake itself may have written them through the CMS or
		// other managers.
		PlayerPrefs.Save();
			
		// Caps rendering at 60 frames per second. The fade coroutines step once every two frames,
		// so their speed depends on this rate.
		Application.targetFrameRate=60;
		// Makes the shared fade material fully transparent black. Changes made through
		// sharedMaterial apply to the shared material rather than a per-renderer copy, so the
		// darkness left by startAlphaBlack on an earlier visit would otherwise still show.
		GameObject.Find ("Quad").GetComponent<Renderer>().sharedMaterial.color = new Color (0, 0, 0, 0);
		introPrica.SetActive (false);
		// Recorded on every Awake, so previousLevel names this scene once the screen has loaded.
		previousLevel = Application.loadedLevelName;
		
		// The soundManager prefab is instantiated only when no "SoundManager" object exists. The
		// static soundOn and musicOn are read right after.
		if(!GameObject.Find("SoundManager"))
			Instantiate(soundManager);
		
		// Button sprites start in the "on" state, so only the off states need setting here. The
		// toggle handlers in Update later pick either sprite.
		if (!SoundManager.soundOn) {
			GameObject.Find ("ButtonSound").GetComponent<SpriteRenderer>().sprite = soundOffSprite;
		}
		if (!SoundManager.musicOn) {
			GameObject.Find ("ButtonMusic").GetComponent<SpriteRenderer>().sprite = musicOffSprite;	
		}
		// With no "Intro 1" present, the intro prefab is created. Otherwise the existing intro
		// plays "Intro izlaz" instead, after the intro sound has been stopped if sound is on.
		if (!GameObject.Find ("Intro 1"))
			Instantiate(introUno);
		else
		{
			if(SoundManager.soundOn)
			GameObject.Find("soundIntroOdlazi").GetComponent<AudioSource>().Stop();
			GameObject.Find ("Intro 1").Animator().Play ("Intro izlaz");
		}
		if (SoundManager.musicOn) {
			GameObject.Find("musicIntro").GetComponent<AudioSource>().Play();
		}
		
		// Anchors the button holders to the corners of the main camera's view. The half-width is
		// aspect × orthographicSize, so with aspect 1.78 and size 5 the left holder lands at
		// (-8.9, -5, 0) and the right one at (8.9, -5, 6).
		GameObject.Find ("ButtonsBotomLeftHolder").transform.position = new Vector3 (-Camera.main.aspect * Camera.main.orthographicSize, -Camera.main.orthographicSize,0);
		GameObject.Find ("ButtonsBotomRightHolder").transform.position = new Vector3 (+Camera.main.aspect * Camera.main.orthographicSize, -Camera.main.orthographicSize, 6);
		// When FB.IsLoggedIn is true, ButtonFBLogin is deactivated and the logout button shown.
		// The check at the end of Awake then keeps only one of the pair active.
		if(FB.IsLoggedIn){
			GameObject.Find("ButtonFBLogin").SetActive(false);
			fbLogOutDugme.SetActive(true);
		}
		// With no stored language, the picker opens 1.7 seconds later through Invoke.
		// languageActive is set now, so Update ignores the main buttons in the meantime.
		if (!PlayerPrefs.HasKey ("choosenLanguage")) {
			languageActive = true;
			Invoke ("openLanguages", 1.7f);
		}
		else
		{
			// The stored language value is also the name of a flag object in the picker, whose
			// sprite is copied onto ButtonLanguage. That flag object must exist and be active.
			GameObject.Find ("ButtonLanguage").SpriteRenderer ().sprite = GameObject.Find (PlayerPrefs.GetString ("choosenLanguage")).SpriteRenderer ().sprite;
			// Shows the FacebookScreen prompt once per run for players who already picked a
			// language, unless an "autoLogin" key is stored.
			if(!PlayerPrefs.HasKey("autoLogin") && !firstClose)
			{
				GameObject.Find("FacebookScreen").Animator().Play("Inapp izlazi");
				faceOut = true;
			}
				firstClose = true;
		}
		// If the login button is active, the logout button is hidden, so at most one of them shows
		// once Awake ends.
		if(fbLoginDugme.activeSelf)
			fbLogOutDugme.SetActive(false);
	}

    /// <summary>
    /// Only activates the logout button. It does not hide the login button, unlike UpaliLogin,
    /// which does both for its pair.
    /// </summary>
    void UpaliLogout()
    {
		fbLogOutDugme.SetActive(true);
    }
    /// <summary>
    /// Logs, then calls ServerManager.Login with a label that includes the current Time.time. The
    /// login buttons in Update use the same label pattern.
    /// </summary>
    void pozovi() {
        Debug.Log("Pozovi");
        ServerManager.activeObject.Login("Pozvao Pozovi: " + Time.time);
    }

    /// <summary>
    /// Skip path of the intro. It removes the component returned by introPrica.Animator(), stops
    /// the slower goToAlpha fades, and starts faster fades on seven child sprites and on the black
    /// quad. It then waits for the fade counter before loading "MAPA scena".
    /// </summary>
    IEnumerator PustiPricu2()
    {
		// The check avoids calling Destroy when introPrica.Animator() returns nothing. PustiPricu
		// may already have destroyed it if its 0.3 s step passed.
		if(introPrica.Animator())
			Destroy(introPrica.Animator());
		// introPrica must have at least eight children. Indices 1 to 7 are faded, and child 0 is
		// left untouched.
		SpriteRenderer d1 = introPrica.transform.GetChild(1).gameObject.SpriteRenderer();
		SpriteRenderer d2 = introPrica.transform.GetChild(2).gameObject.SpriteRenderer();
		SpriteRenderer d3 = introPrica.transform.GetChild(3).gameObject.SpriteRenderer();
		SpriteRenderer d4 = introPrica.transform.GetChild(4).gameObject.SpriteRenderer();
		SpriteRenderer d5 = introPrica.transform.GetChild(5).gameObject.SpriteRenderer();
		SpriteRenderer d6 = introPrica.transform.GetChild(6).gameObject.SpriteRenderer();
		SpriteRenderer d7 = introPrica.transform.GetChild(7).gameObject.SpriteRenderer();
		// Stopping by name ends any running goToAlpha coroutines on this behaviour, so they cannot
		// keep changing the same sprites while goToAlpha2 runs.
		StopCoroutine ("goToAlpha"); 
		StopCoroutine ("goToAlpha"); 
		StopCoroutine ("goToAlpha"); 
		StopCoroutine ("goToAlpha"); 
		StopCoroutine ("goToAlpha"); 
		StopCoroutine ("goToAlpha"); 
		StopCoroutine ("goToAlpha"); 
		// Coroutines started by string name can later be stopped with StopCoroutine by that same
		// name.
		StartCoroutine ("goToAlpha2", d1);
		StartCoroutine ("goToAlpha2", d2);
		StartCoroutine ("goToAlpha2", d3);
		StartCoroutine ("goToAlpha2", d4); 
		StartCoroutine ("goToAlpha2", d5); 
		StartCoroutine ("goToAlpha2", d6); 
		StartCoroutine ("goToAlpha2", d7);
		StartCoroutine ("goToAlphaBlack2");
		// Eight fades are started and each raises cekanje by one when it finishes, so this loop
		// ends once any seven of them are done. It checks once every two frames.
		while(cekanje<7)
		{
			yield return null;
			yield return null;
		}
		// Short pause after the fades before the map scene is loaded.
		yield return new WaitForSeconds (0.2f);
		Application.LoadLevel ("MAPA scena");
	}
	/// <summary>
	/// Completion counter shared by every fade coroutine. PustiPricu resets it to 0 when the intro
	/// starts, and PustiPricu2 reads it to know when to leave the scene.
	/// </summary>
	int cekanje;
	string user;
	string mail;
	string whatToBe;
	/// <summary>
	/// Darkens the black quad after 0.65 s, adding 0.04 alpha every two frames until alpha reaches
	/// 0.75. Starting from Awake's alpha of 0, the 19th step gives 0.76 and ends the loop, about 38
	/// frames later.
	/// </summary>
	IEnumerator startAlphaBlack()
	{
		yield return new WaitForSeconds (0.65f);
		Renderer d = GameObject.Find ("Quad").GetComponent<Renderer>();
		while(d.sharedMaterial.color.a<0.75f)
		{
			d.sharedMaterial.color = new Color (0, 0, 0, d.sharedMaterial.color.a+0.04f);
			yield return null;
			yield return null;
		}

	}
	/// <summary>
	/// Fades one sprite to transparent, taking 0.06 alpha every two frames. From alpha 1, step 16
	/// leaves 0.04 and step 17 goes below zero, which ends the loop and counts the fade in cekanje.
	/// The colour is set to white, so any tint on the sprite is replaced.
	/// </summary>
	IEnumerator goToAlpha2(SpriteRenderer d)
	{
		yield return null;
		while(d.color.a>=0)
		{
			d.color = new Color(1,1,1,d.color.a-0.06f);
			yield return null;
			yield return null;
		}
		cekanje++;
	}
	/// <summary>
	/// Same 0.06 step as goToAlpha2, applied to the quad's shared material. It therefore lightens
	/// the darkening left by startAlphaBlack, which PustiPricu2 stops before this runs.
	/// </summary>
	IEnumerator goToAlphaBlack2()
	{
		Renderer d = GameObject.Find ("Quad").GetComponent<Renderer>();
		yield return null;
		while(d.sharedMaterial.color.a>=0)
		{
			d.sharedMaterial.color = new Color (0,0,0,d.sharedMaterial.color.a-0.06f);
			yield return null;
			yield return null;
		}
		cekanje++;
	}
	/// <summary>
	/// Fades the quad by 0.03 every two frames. From 0.76, step 26 takes it below zero and then
	/// cekanje is raised.
	/// </summary>
	IEnumerator goToAlphaBlack()
	{
		Renderer d = GameObject.Find ("Quad").GetComponent<Renderer>();
		yield return null;
		// Reading Renderer.material gives this renderer its own copy of the material. The fade
		// therefore starts from the shared material's current alpha but never changes the shared
		// material.
		while(d.material.color.a>=0)
		{
			d.material.color = new Color (0,0,0,d.material.color.a-0.03f);
			yield return null;
			yield return null;
		}
		cekanje++;
	}
	/// <summary>
	/// Slower sprite fade, 0.03 alpha every two frames: from alpha 1 it ends after 34 steps.
	/// PustiPricu2 stops any of these that are still running before it starts goToAlpha2.
	/// </summary>
	IEnumerator goToAlpha(SpriteRenderer d)
	{
		yield return null;
		while(d.color.a>=0)
		{
			d.color = new Color(1,1,1,d.color.a-0.03f);
			yield return null;
			yield return null;
		}
		cekanje++;
	}
	/// <summary>
	/// True only during the first second of PustiPricu. While it is set, Update's second mode lets
	/// a release or Escape skip the intro.
	/// </summary>
	bool pricaAktivna;
	/// <summary>
	/// True while the heart-shop panel is open. RaycastFunct closes that panel on any press that
	/// does not hit buyLife, and Escape closes it too.
	/// </summary>
	bool kupovinaSrca;
    /// <summary>
    /// Normal intro after Play is tapped. It allows a skip for one second, removes the component
    /// returned by introPrica.Animator() 0.3 s later, fades the quad with goToAlphaBlack 0.4 s
    /// after that, and loads "MAPA scena" 0.2 s later. The load does not wait for the fade to
    /// finish.
    /// </summary>
    IEnumerator PustiPricu()
    {
		pricaAktivna = true;
		cekanje = 0;
		// cekanje is reset before the wait so that a skip into PustiPricu2 counts its fades from
		// zero.
		yield return new WaitForSeconds(1);
		pricaAktivna = false;
		yield return new WaitForSeconds (0.3f);
		// From here on the skip is closed (pricaAktivna was cleared 0.3 s earlier), so PustiPricu2
		// can no longer run alongside this removal.
		Destroy (introPrica.Animator ());
		yield return new WaitForSeconds (0.4f);
		StartCoroutine ("goToAlphaBlack");
		yield return new WaitForSeconds (0.2f);
		Application.LoadLevel ("MAPA scena");
        
    }
	/// <summary>
	/// Found once in Awake by the name "Jezici slajder" and moved by the scroll code in Update.
	/// </summary>
	GameObject languageHolder;
    /// <summary>
    /// Called every frame. The three modes are checked in order, language picker first, then intro
    /// skip, then the main screen, and only one mode handles input in a given frame.
    /// </summary>
    void Update()
	{
			// While the language picker is open, all of the picker's input is handled inside this
			// branch.
			if(languageActive)
			{
				// Escape closes the picker without changing the language. Like a tap on a flag, it
				// schedules the first daily-reward notification if none was recorded for this
				// user.
				if(Input.GetKeyUp(KeyCode.Escape))
				{
					languageActive = false;
					closeLanguages();
					// The key includes ServerManager.userID, so the first-reward time is stored
					// once per user id. Later openings of the picker do not schedule the
					// notification again.
					if (!PlayerPrefs.HasKey ("LastDailyRewards" + ServerManager.userID)) {
						PlayerPrefs.SetString ("LastDailyRewards" + ServerManager.userID, NotificationManager.serverNow.ToString ());
						PlayerPrefs.Save ();
						// The delay is (serverNow + 1 day + 1 minute) − serverNow, that is 86,400
						// + 60 = 86,460 seconds, passed as an int.
						GameObject.Find ("LifeManager").GetComponent<NotificationManager> ().SendNotification (LanguageManager.dailyRewardText, (int)((NotificationManager.serverNow.AddDays (1).AddMinutes (1) - NotificationManager.serverNow).TotalSeconds));
					}
				}
					// Mouse-down on the picker uses RaycastFunct2 through the "Cameralanguage"
					// camera, and only objects on layer 11 count as flags.
					if (Input.GetMouseButtonDown (0)) {
						startMov = true;
						clickedOn = RaycastFunct2(Input.mousePosition);
						if(clickedOn!=null)
						{
							// A hit on any layer other than 11 is discarded, so neither the shrink
							// nor a later selection happens for it.
							if(clickedOn.layer != 11)
								clickedOn = null;
							else
								AnimateButton(clickedOn, 1);
						}
						// Starting point for both the tap-or-drag decision and the first scroll
						// delta.
						startY = Input.mousePosition.y;
					} else if (Input.GetMouseButtonUp (0)) {
						startY = 0;

						// Raycast again at release. The choice happens only if this hit is the
						// same flag that was pressed and the press never became a drag.
						GameObject clickButton2 = RaycastFunct2(Input.mousePosition);
                	if(clickedOn!=null)
	               		AnimateButton(clickedOn, 2);
						// startMov was cleared once the press moved more than 40 pixels, so a drag
						// that ends on the pressed flag still selects nothing.
						if(!startMov)
							clickButton2 = null;
                	if(clickButton2!=null && clickButton2==clickedOn){
						if (SoundManager.soundOn)
							GameObject.Find ("soundClick").GetComponent<AudioSource> ().Play ();
							languageActive = false;
							closeLanguages();
						// The tapped flag's sprite becomes ButtonLanguage's icon, and the flag's
						// object name becomes the language code. Flag objects therefore have to be
						// named with the codes that LanguageManager expects, such as "_jp" or
						// "_alien".
						GameObject.Find ("ButtonLanguage").SpriteRenderer ().sprite = clickButton2.SpriteRenderer ().sprite;
						// The same name is used again in Awake to find this flag, so renaming a
						// flag object leaves a stored choice that can no longer be found.
						PlayerPrefs.SetString("choosenLanguage",clickedOn.name);
						LanguageManager.chosenLanguage = clickedOn.name;
							// LanguageManager refreshes its strings before the labels below read
							// them, so the new texts use the new language.
							LanguageManager.RefreshTexts();
						if(!PlayerPrefs.HasKey("LastDailyRewards"+ServerManager.userID))
						{
							PlayerPrefs.SetString("LastDailyRewards"+ServerManager.userID,NotificationManager.serverNow.ToString());
							PlayerPrefs.Save();
							GameObject.Find ("LifeManager").GetComponent<NotificationManager> ().SendNotification (LanguageManager.dailyRewardText, (int)((NotificationManager.serverNow.AddDays (1).AddMinutes (1) - NotificationManager.serverNow).TotalSeconds));
						}
						// Same four-way font choice as in Awake, repeated so the labels change at
						// once without reloading the scene.
						if(LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
						{
							GameObject.Find ("lifeTimer").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							GameObject.Find ("lifeTimer").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							GameObject.Find ("tapJoyFreeText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							GameObject.Find ("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							
							if(GameObject.Find("ButtonFBLogOutText"))
								GameObject.Find ("ButtonFBLogOutText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							if(GameObject.Find("ButtonFBLogOutText"))
								GameObject.Find ("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; 
							
							if(GameObject.Find("ButtonFBLoginText"))
								GameObject.Find ("ButtonFBLoginText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							if(GameObject.Find("ButtonFBLoginText"))
								GameObject.Find ("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							if(GameObject.Find("ButtonFBLoginText2"))
								GameObject.Find ("ButtonFBLoginText2").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							if(GameObject.Find("ButtonFBLoginText2"))
								GameObject.Find ("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							GameObject.Find ("ButtonFBLoginText3").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							GameObject.Find ("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							GameObject.Find ("ButtonFBLoginText4").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							GameObject.Find ("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							
							
							GameObject.Find ("facebookText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							GameObject.Find ("facebookText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							if(GameObject.Find("restoreText"))
							{
								GameObject.Find ("restoreText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
								GameObject.Find ("restoreText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							}
							GameObject.Find ("dailyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							GameObject.Find ("dailyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							GameObject.Find ("serverProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							GameObject.Find ("serverProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							GameObject.Find ("localProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							GameObject.Find ("localProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							GameObject.Find ("progresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							GameObject.Find ("progresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							if(GameObject.Find("fortumoBuyText"))
								GameObject.Find ("fortumoBuyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							if(GameObject.Find("fortumoBuyText"))
								GameObject.Find ("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
							if(GameObject.Find("PayByMobiletext"))
								GameObject.Find ("PayByMobiletext").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
							if(GameObject.Find("PayByMobiletext"))
								GameObject.Find ("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
						}
						else
							if(LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
						{
							GameObject.Find ("lifeTimer").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							GameObject.Find ("lifeTimer").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							GameObject.Find ("tapJoyFreeText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							GameObject.Find ("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							
							if(GameObject.Find("ButtonFBLogOutText"))
								GameObject.Find ("ButtonFBLogOutText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							if(GameObject.Find("ButtonFBLogOutText"))
								GameObject.Find ("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; 
							
							if(GameObject.Find("ButtonFBLoginText"))
								GameObject.Find ("ButtonFBLoginText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							if(GameObject.Find("ButtonFBLoginText"))
								GameObject.Find ("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							if(GameObject.Find("ButtonFBLoginText2"))
								GameObject.Find ("ButtonFBLoginText2").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							if(GameObject.Find("ButtonFBLoginText2"))
								GameObject.Find ("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							GameObject.Find ("ButtonFBLoginText3").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							GameObject.Find ("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							GameObject.Find ("ButtonFBLoginText4").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							GameObject.Find ("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							
							
							GameObject.Find ("facebookText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							GameObject.Find ("facebookText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							if(GameObject.Find("restoreText"))
							{
								GameObject.Find ("restoreText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
								GameObject.Find ("restoreText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							}

							GameObject.Find ("dailyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							GameObject.Find ("dailyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							GameObject.Find ("serverProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							GameObject.Find ("serverProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							GameObject.Find ("localProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							GameObject.Find ("localProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							GameObject.Find ("progresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							GameObject.Find ("progresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							if(GameObject.Find("fortumoBuyText"))
								GameObject.Find ("fortumoBuyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							if(GameObject.Find("fortumoBuyText"))
								GameObject.Find ("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
							
							if(GameObject.Find("PayByMobiletext"))
								GameObject.Find ("PayByMobiletext").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont;
							if(GameObject.Find("PayByMobiletext"))
								GameObject.Find ("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

						}
						else if(LanguageManager.chosenLanguage=="_alien")
						{	
							
							GameObject.Find ("tapJoyFreeText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							GameObject.Find ("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							
							if(GameObject.Find("ButtonFBLogOutText"))
								GameObject.Find ("ButtonFBLogOutText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							if(GameObject.Find("ButtonFBLogOutText"))
								GameObject.Find ("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material; 
							
							if(GameObject.Find("ButtonFBLoginText"))
								GameObject.Find ("ButtonFBLoginText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							if(GameObject.Find("ButtonFBLoginText"))
								GameObject.Find ("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							if(GameObject.Find("ButtonFBLoginText2"))
								GameObject.Find ("ButtonFBLoginText2").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							if(GameObject.Find("ButtonFBLoginText2"))
								GameObject.Find ("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							GameObject.Find ("ButtonFBLoginText3").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							GameObject.Find ("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							GameObject.Find ("ButtonFBLoginText4").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							GameObject.Find ("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							
							
							GameObject.Find ("facebookText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							GameObject.Find ("facebookText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							if(GameObject.Find("restoreText"))
							{
								GameObject.Find ("restoreText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
								GameObject.Find ("restoreText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							}
							GameObject.Find ("dailyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							GameObject.Find ("dailyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							GameObject.Find ("serverProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							GameObject.Find ("serverProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							GameObject.Find ("localProgresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							GameObject.Find ("localProgresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							GameObject.Find ("progresText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							GameObject.Find ("progresText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							if(GameObject.Find("fortumoBuyText"))
								GameObject.Find ("fortumoBuyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							if(GameObject.Find("fortumoBuyText"))
								GameObject.Find ("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
							
							if(GameObject.Find("PayByMobiletext"))
								GameObject.Find ("PayByMobiletext").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont;
							if(GameObject.Find("PayByMobiletext"))
								GameObject.Find ("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
						}
						else
						{
							GameObject.Find ("lifeTimer").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							GameObject.Find ("lifeTimer").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
							GameObject.Find ("lifeTimer").TextMesh ().text = GameObject.Find ("lifeTimer").TextMesh ().text;
							GameObject.Find ("tapJoyFreeText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							GameObject.Find ("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
							
							if(GameObject.Find("ButtonFBLogOutText"))
								GameObject.Find ("ButtonFBLogOutText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							if(GameObject.Find("ButtonFBLogOutText"))
								GameObject.Find ("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material; 
							
							if(GameObject.Find("ButtonFBLoginText"))
								GameObject.Find ("ButtonFBLoginText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							if(GameObject.Find("ButtonFBLoginText"))
								GameObject.Find ("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
							if(GameObject.Find("ButtonFBLoginText2"))
								GameObject.Find ("ButtonFBLoginText2").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							if(GameObject.Find("ButtonFBLoginText2"))
								GameObject.Find ("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
							GameObject.Find ("ButtonFBLoginText3").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							GameObject.Find ("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
							GameObject.Find ("ButtonFBLoginText4").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							GameObject.Find ("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
							
							
							GameObject.Find ("facebookText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							GameObject.Find ("facebookText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

							GameObject.Find ("dailyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							GameObject.Find ("dailyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                            GameObject.Find("serverProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                            GameObject.Find("serverProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                            GameObject.Find("localProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                            GameObject.Find("localProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                            GameObject.Find("progresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                            GameObject.Find("progresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;


							if(GameObject.Find("restoreText"))
							{
								GameObject.Find ("restoreText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
								GameObject.Find ("restoreText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
							}
							if(GameObject.Find("PayByMobiletext"))
								GameObject.Find ("PayByMobiletext").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							if(GameObject.Find("PayByMobiletext"))
								GameObject.Find ("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
							if(GameObject.Find("fortumoBuyText"))
								GameObject.Find ("fortumoBuyText").TextMesh ().font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont;
							if(GameObject.Find("fortumoBuyText"))
								GameObject.Find ("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
						} 
						if(GameObject.Find("restoreText"))
						{
							// restoreText alone has its characterSize reset to 0.21 before the new
							// text and size adjustment are applied.
							GameObject.Find ("restoreText").TextMesh ().characterSize = 0.21f;
							GameObject.Find ("restoreText").TextMesh ().text = LanguageManager.restoreText;
							GameObject.Find ("restoreText").TextMesh ().AdjustFontSize(true,LanguageManager.chosenLanguage=="_jp"?false:true);
							GameObject.Find("restoreText").SendMessage("Awake");
						}
						if(GameObject.Find("fortumoBuyText"))
							GameObject.Find ("fortumoBuyText").TextMesh ().text = LanguageManager.buyCoinsText;
						if(GameObject.Find("fortumoBuyText"))
							GameObject.Find ("fortumoBuyText").TextMesh ().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
						if(GameObject.Find("fortumoBuyText"))
							GameObject.Find("fortumoBuyText").SendMessage("Awake");
						if(GameObject.Find("PayByMobiletext"))
							GameObject.Find ("PayByMobiletext").TextMesh ().text = LanguageManager.fortumoText;
						if(GameObject.Find("PayByMobiletext"))
							GameObject.Find ("PayByMobiletext").TextMesh ().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
						if(GameObject.Find("PayByMobiletext"))
							GameObject.Find("PayByMobiletext").SendMessage("Awake");
                        GameObject.Find("dailyText").TextMesh().text = LanguageManager.dailyRewardText;
                        GameObject.Find("dailyText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
                        GameObject.Find("serverProgresText").TextMesh().text = LanguageManager.severText;
                        GameObject.Find("serverProgresText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
                        GameObject.Find("localProgresText").TextMesh().text = LanguageManager.flocalText;
                        GameObject.Find("localProgresText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
                        GameObject.Find("progresText").TextMesh().text = LanguageManager.progresText;
                        GameObject.Find("progresText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
                        GameObject.Find("serverProgresText").SendMessage("Awake");
                        GameObject.Find("localProgresText").SendMessage("Awake");
                        GameObject.Find("progresText").SendMessage("Awake");
						GameObject.Find("tapJoyFreeText").TextMesh().text = LanguageManager.freeCoinsText;
						GameObject.Find("tapJoyFreeText").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
                        GameObject.Find("facebookText").TextMesh().text = LanguageManager.facebookText;
						GameObject.Find("facebookText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage=="_jp"?false:true);
						if(GameObject.Find("ButtonFBLoginText"))
							GameObject.Find("ButtonFBLoginText").TextMesh().text = LanguageManager.facebookLoginText;
						if(GameObject.Find("ButtonFBLoginText"))
							GameObject.Find("ButtonFBLoginText").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
						if(GameObject.Find("ButtonFBLogOutText"))
							GameObject.Find("ButtonFBLogOutText").TextMesh().text = LanguageManager.facebookLogOut;
						if(GameObject.Find("ButtonFBLogOutText"))
							GameObject.Find("ButtonFBLogOutText").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
						if(GameObject.Find("ButtonFBLoginText2"))
							GameObject.Find("ButtonFBLoginText2").TextMesh().text = LanguageManager.facebookLoginText;
						if(GameObject.Find("ButtonFBLoginText"))
							GameObject.Find("ButtonFBLoginText2").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
						if(GameObject.Find("ButtonFBLoginText3"))
							GameObject.Find("ButtonFBLoginText3").TextMesh().text = LanguageManager.facebookLoginText;
						if(GameObject.Find("ButtonFBLoginText3"))
							GameObject.Find("ButtonFBLoginText3").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
						if(GameObject.Find("ButtonFBLogOutText2"))
							GameObject.Find("ButtonFBLogOutText2").TextMesh().text = GameObject.Find("ButtonFBLogOutText").TextMesh().text;
						if(GameObject.Find("ButtonFBLogOutText2"))
							GameObject.Find("ButtonFBLogOutText2").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
						if(GameObject.Find("ButtonFBLogOutText2"))
							GameObject.Find("ButtonFBLogOutText2").TextMesh().font = GameObject.Find("ButtonFBLogOutText").TextMesh().font;
						if(GameObject.Find("ButtonFBLogOutText2"))
							GameObject.Find("ButtonFBLogOutText2").GetComponent<Renderer>().material = GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material;
						if(GameObject.Find("ButtonFBLoginText4"))
							GameObject.Find("ButtonFBLoginText4").TextMesh().text = LanguageManager.facebookLoginText;
						if(GameObject.Find("ButtonFBLoginText4"))
							GameObject.Find("ButtonFBLoginText4").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
						GameObject.Find("facebookText").SendMessage("Awake");
						GameObject.Find("ButtonFBLoginText3").SendMessage("Awake");
						GameObject.Find("ButtonFBLoginText4").SendMessage("Awake");
						GameObject.Find("tapJoyFreeText").SendMessage("Awake");
						// With 5 lives, lifeTimer shows the localized full-lives text. Otherwise
						// its current text is kept as it is.
						if(LifeManager.lifeLeft==5)
							GameObject.Find ("lifeTimer").TextMesh ().text = LanguageManager.fullHpText;
						PlayerPrefs.Save();
					}
				}	
				else if(Input.GetMouseButton(0))
				{
					// A press turns into a drag only after moving more than 40 pixels vertically.
					// Before that, the slider does not move at all.
					if(startMov)
					{
						if(Mathf.Abs(startY-Input.mousePosition.y)>40)
						{
							startMov = false;
							moving = true;
							startY = Input.mousePosition.y;
						}
					}
					else if(moving)
					{	
						// Converts the pixel delta to world units at half speed. With aspectRatio
						// 128, moving the finger up 64 pixels gives forceY = −64 / 256 = −0.25,
						// and Translate(0, +0.25, 0) moves the slider up with the finger.
						forceY = (startY - Input.mousePosition.y)/(aspectRatio*2);
						startY = Input.mousePosition.y;
					}
				}
				if(forceY!=0)
				{
					// Limits are y above 23 (11.5 × 2) or below −2, checked against the next
					// position. Crossing one replaces forceY with a 0.1 push back the other way
					// and ends the drag, so the slider bounces off.
					if(languageHolder.transform.position.y-forceY>11.5f*2 || languageHolder.transform.position.y-forceY<-2f)
					{
						forceY = -Mathf.Sign(forceY)*0.1f;
						moving = false;
					}
					// Runs on every frame while forceY is not zero, including after release, which
					// keeps the slider gliding.
					languageHolder.transform.Translate(0,-forceY,0);
					// Friction: each frame keeps 92% of the speed, so 0.25 becomes 0.23, then
					// about 0.212.
					forceY = forceY*0.92f;
				}
			}
			else if(pricaAktivna)
			{
				// A release or Escape during the first second of PustiPricu stops it and the
				// darkening, then runs the faster PustiPricu2 fades instead.
				if(Input.GetMouseButtonUp(0))
				{
					pricaAktivna = false;
					StopCoroutine ("PustiPricu");
					StopCoroutine("startAlphaBlack");
					StartCoroutine ("PustiPricu2");
				}
				if(Input.GetKeyUp(KeyCode.Escape))
				{
					pricaAktivna = false;
					StopCoroutine ("PustiPricu");
					StopCoroutine("startAlphaBlack");
					StartCoroutine ("PustiPricu2");
				}
			}
			else
			{
			
				// Escape on the main screen first closes the heart shop if it is open; that check
				// is separate from the chain that follows. The chain then closes at most one
				// panel, in this order: daily reward, in-app, Facebook, keep-progress. When none
				// is open, it saves the exit state.
				if (Input.GetKeyUp (KeyCode.Escape)) {
				if(kupovinaSrca)
				{
					// Playing "Srce shop izlazi" backwards from its end closes the heart shop. The
					// same three lines appear wherever that panel is closed.
					GameObject.Find ("zivot kupovina").GetComponent<Animation> ()["Srce shop izlazi"].speed = -1;
					GameObject.Find ("zivot kupovina").GetComponent<Animation> ()["Srce shop izlazi"].normalizedTime = 1;
					GameObject.Find ("zivot kupovina").GetComponent<Animation> ().Play ("Srce shop izlazi");
					kupovinaSrca = false;
				}
				// dailyOut is a static on NotificationManager, so the daily screen's open state is
				// shared with that class instead of being kept here.
				if(NotificationManager.dailyOut)
				{
					GameObject.Find("DailyScreen").Animator ().Play ("Inapp izlazi 0");
					NotificationManager.dailyOut = false;
				}
					else
					if (inAppOut) {
					GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
					inAppOut = false;
				} else if (faceOut) {
					faceOut = false;
					GameObject.Find ("FacebookScreen").Animator ().Play ("Inapp izlazi 0");
					if (SoundManager.soundOn)
						GameObject.Find ("soundInappOut").GetComponent<AudioSource> ().Play ();
				}
				else if(keepProgresOut)
				{
					keepProgresOut = false;
					GameObject.Find ("keepProgres").Animator ().Play ("Inapp izlazi 0");
					// Closing the keep-progress panel with Escape keeps the server progress, the
					// same outcome as its cancel button.
					ServerManager.activeObject.KeepServerProgres();
				}
				else
				{
					// No panel was open. The current local time is stored field by field, together
					// with the life counter and lives, so they can be read back later; without
					// RemoveAds, the CMS "Exit" action is started.
					Debug.Log("quit");
					// Each DateTime.Now property reads the clock again, so the stored fields could
					// in rare cases straddle a second or minute boundary.
					PlayerPrefs.SetInt("dayM",DateTime.Now.Day);
					PlayerPrefs.SetInt("yearM",DateTime.Now.Year);
					PlayerPrefs.SetInt("hoursM",DateTime.Now.Hour);
					PlayerPrefs.SetInt("minutesM",DateTime.Now.Minute);
					PlayerPrefs.SetInt("monthM",DateTime.Now.Month);
					PlayerPrefs.SetInt("secondsM",DateTime.Now.Second);
					PlayerPrefs.SetFloat("count",LifeManager.startCount);
					PlayerPrefs.Save();
					PlayerPrefs.SetInt("LIVES",LifeManager.lifeLeft);
					PlayerPrefs.Save();
					if(!PlayerPrefs.HasKey("RemoveAds"))
					{
						ZenvirixCMS.Instance.StartCMSAction("Exit");
					}
				}
			}
			// Main-screen taps use RaycastFunct, which ignores some layers and named overlays.
			// This runs only when neither the picker nor the intro skip is active.
			if (Input.GetMouseButtonDown (0)) {
				clickedOn = RaycastFunct(Input.mousePosition);
				if(clickedOn!=null)
				AnimateButton(clickedOn, 1);
			}
			if (Input.GetMouseButtonUp (0)) {
				if(clickedOn!=null)
					AnimateButton(clickedOn, 2);
				
				GameObject clickButton = RaycastFunct(Input.mousePosition);
				
				// Buttons are told apart by GameObject name, so renaming one in the scene quietly
				// stops its branch from running.
				if (clickButton==clickedOn && clickButton!=null){
					// With fewer than 5 lives and enough coins for one, this opens the heart shop.
					// Without enough coins it opens the free-coins offers instead. With 5 lives it
					// only plays lifeTimer's animation.
					if(clickButton.name == "addLife")
					{
						if(LifeManager.lifeLeft<5)
						{
						// Only checks the balance here. The coins are taken later, by the buyLife
						// branch.
						if(CoinManager.coins>=LifeManager.lifePrice)
						{
							// Puts "Srce Kupovna" back at a fixed local position each time before
							// the shop opens.
							GameObject.Find ("Srce Kupovna").transform.localPosition = new Vector3 (3.226477f, 0.105469f, -11);
							if (SoundManager.soundOn)
								GameObject.Find ("soundOutLifeBuy").GetComponent<AudioSource> ().Play ();
							
							GameObject.Find ("zivot kupovina").GetComponent<Animation> () ["Srce shop izlazi"].speed = 1;
							GameObject.Find ("zivot kupovina").GetComponent<Animation> () ["Srce shop izlazi"].normalizedTime = 0;
							GameObject.Find ("zivot kupovina").GetComponent<Animation> ().Play ("Srce shop izlazi");
							kupovinaSrca = true;
						}
						else {
							// Logs an analytics event labelled TapJoy before the offer wall is
							// shown.
							ZenvirixBinding.FlurryAnalyticsEvent ("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
								TapjoyPlugin.ShowOffers ();
							}
						}
						else if(LifeManager.lifeLeft == 5)
						{
							GameObject.Find("lifeTimer").GetComponent<Animation>().Play();
						}
						
					}
					else if(clickButton.name == "buyLife" && LifeManager.lifeLeft<5)
					{
						// ReduceCoins decides whether the purchase goes through. When it fails,
						// the in-app screen opens and the heart shop closes instead.
						if(CoinManager.ReduceCoins(LifeManager.lifePrice))
						{
							// With 4 lives this purchase makes 5, so the heart shop closes because
							// no further life can be bought. With fewer, only the buy animation
							// plays and the shop stays open.
							if(LifeManager.lifeLeft==4)
							{
								kupovinaSrca = false;
								GameObject.Find ("zivot kupovina").GetComponent<Animation> () ["Srce shop izlazi"].speed = -1;
								GameObject.Find ("zivot kupovina").GetComponent<Animation> () ["Srce shop izlazi"].normalizedTime = 1;
								GameObject.Find ("zivot kupovina").GetComponent<Animation> ().Play ("Srce shop izlazi");
							}
							else
							{
								GameObject.Find ("zivot kupovina").GetComponent<Animation> ().Play ("zivot kupovina");
							}
							// The life itself is added through SendMessage to the LifeManager
							// object, after the coins have been taken.
							GameObject.Find("LifeManager").SendMessage("AddLife");
						}
						else
						{
							GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi");
							inAppOut = true;
							if (SoundManager.soundOn)
								GameObject.Find ("soundInappIn").GetComponent<AudioSource> ().Play ();
							GameObject.Find ("zivot kupovina").GetComponent<Animation> () ["Srce shop izlazi"].speed = -1;
							GameObject.Find ("zivot kupovina").GetComponent<Animation> () ["Srce shop izlazi"].normalizedTime = 1;
							GameObject.Find ("zivot kupovina").GetComponent<Animation> ().Play ("Srce shop izlazi");
						}

					}
					else if(clickButton.name == "AddCoins")
					{
						// Stores the "fistAppOpen" key the first time this button is tapped.
						if(!PlayerPrefs.HasKey("fistAppOpen"))
						{
							PlayerPrefs.SetInt("fistAppOpen",1);
							PlayerPrefs.Save();		
						}
						// The in-app screen opens only when ServerManager reports a connection.
						// Otherwise a "No Connection" message is shown and no panel flag changes.
						if (ServerManager.CheckForInternetConnection ()) {
							GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi");
							inAppOut = true;
							if (SoundManager.soundOn)
								GameObject.Find ("soundInappIn").GetComponent<AudioSource> ().Play ();
							ZenvirixBinding.FlurryAnalyticsEvent ("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
						}
						else
						{
							SystemMessaging.Show.RegularMessage ("No Connection");
						}
						
						
					}
					else if(clickButton.name == "cancel")
					{
						// One button name, "cancel", serves three panels, and its parent's name
						// decides which one it closes. Parents are matched by substring,
						// "FacebookScree" and "keepProgres"; any other parent falls back to the
						// in-app screen.
						if(clickButton.transform.parent.name.Contains("FacebookScree"))
						{
							faceOut = false;
							GameObject.Find ("FacebookScreen").Animator ().Play ("Inapp izlazi 0");
							if (SoundManager.soundOn)
								GameObject.Find ("soundInappOut").GetComponent<AudioSource> ().Play ();
						} 
						else
							if(clickButton.transform.parent.name.Contains("keepProgres"))
						{
							keepProgresOut = false;
							GameObject.Find ("keepProgres").Animator ().Play ("Inapp izlazi 0");
							ServerManager.activeObject.KeepServerProgres();
						}
						else	
						{
							GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
							inAppOut = false;
							if (SoundManager.soundOn)
								GameObject.Find ("soundInappOut").GetComponent<AudioSource> ().Play ();
						}
					}
					
						else
						if(clickButton.name == "LocalProgres")
					{
						// Keeps local progress, while cloudProgres, cancel and Escape on this
						// panel keep server progress.
						keepProgresOut = false;
						GameObject.Find ("keepProgres").Animator ().Play ("Inapp izlazi 0");
						ServerManager.activeObject.KeepLocalProgres();
					}
					else if(clickButton.name == "fortumo")
					{
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
					}
					else if(clickButton.name == "cloudProgres")
					{
						keepProgresOut = false;
						GameObject.Find ("keepProgres").Animator ().Play ("Inapp izlazi 0");
						ServerManager.activeObject.KeepServerProgres();
					}
					else if(clickButton.name == "ButtonConfirm")
					{
						// Adds a life, then plays "CoinsbuY" backwards from its end on
						// ConfirmScreen to close it.
						GameObject.Find("LifeManager").SendMessage("AddLife");
						GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
						GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime =1;
						GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
					}
					else if(clickButton.name == "getJarCoins")
					{
						ZenvirixBinding.FlurryAnalyticsEvent ("OpenFreeCoins", new string[] { "Method" }, new string[] { "GetJar" });
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						if (SoundManager.soundOn)
							GameObject.Find ("soundInappOut").GetComponent<AudioSource> ().Play ();
						ServerManager.activeObject.checkForConnectionAndCallAndroid ("GetJar");
					}
					else if(clickButton.name == "small")
					{
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						// Closes the store, then asks for the package by its coin count: 600,
						// 1800, 4200, 8500, 23000 or 46500. AnimInApp has cases with the same
						// names and amounts.
						OpenIABGoogleInappManager.activeObject.MakePurchase (600);
					}
					else if(clickButton.name == "medium")
					{
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						OpenIABGoogleInappManager.activeObject.MakePurchase (1800);
					}
					else if(clickButton.name == "large")
					{
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						OpenIABGoogleInappManager.activeObject.MakePurchase (4200);
					} 
					else if(clickButton.name == "mega")
					{
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						OpenIABGoogleInappManager.activeObject.MakePurchase (8500);
					}
					else if(clickButton.name == "giga")
					{
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						OpenIABGoogleInappManager.activeObject.MakePurchase (23000);
					}
					else if(clickButton.name == "tera")
					{
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						OpenIABGoogleInappManager.activeObject.MakePurchase (46500);
					}
					else if(clickButton.name == "SponsorPayCoins")
					{
						ZenvirixBinding.FlurryAnalyticsEvent ("OpenFreeCoins", new string[] { "Method" }, new string[] { "SponsorPay" });
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						if (SoundManager.soundOn)
							GameObject.Find ("soundInappOut").GetComponent<AudioSource> ().Play ();
						
						// This button closes the store in every case but starts the CMS
						// "SponsorPay" action only while RemoveAds is absent.
						if(!PlayerPrefs.HasKey("RemoveAds"))
						{
							ZenvirixCMS.Instance.StartCMSAction("SponsorPay");
						}
					}
					else if(clickButton.name == "tapJoyCoins" )
					{
						ZenvirixBinding.FlurryAnalyticsEvent ("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						if (SoundManager.soundOn)
							GameObject.Find ("soundInappOut").GetComponent<AudioSource> ().Play ();
						
						TapjoyPlugin.ShowOffers ();
					}
					else if(clickButton.name == "freeCoinsCms" )
					{
						ZenvirixBinding.FlurryAnalyticsEvent ("OpenFreeCoins", new string[] { "Method" }, new string[] { "CmsWall" });
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						if (SoundManager.soundOn)
							GameObject.Find ("soundInappOut").GetComponent<AudioSource> ().Play ();
						
						// Closes the store, then asks ServerManager to check the connection and
						// call "GetZenvirixFreeCoins" with the argument 70.
						ServerManager.activeObject.checkForConnectionAndCallAndroid ("GetZenvirixFreeCoins", 70);
					}
                    else if (clickButton.name == "collectDaily")
                    {
                        GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                        if (SoundManager.soundOn)
                            GameObject.Find("soundDailyOut").GetComponent<AudioSource>().Play();
                        // The reward depends on the parent's name, checked in order from "2" to
                        // "5" with later matches winning. A parent named "Day3" gives 60, "Day25"
                        // gives 100, and a name containing none of those digits gives 20.
                        int added = 20;
                        if (clickButton.transform.parent.name.Contains("2"))
                            added = 40;
                        if (clickButton.transform.parent.name.Contains("3"))
                            added = 60;
                        if (clickButton.transform.parent.name.Contains("4"))
                            added = 80;
                        if (clickButton.transform.parent.name.Contains("5"))
                            added = 100;
                        CoinManager.AddCoins(added);
                    }
					else if(clickButton.name == "ButtonPlay")
					{
						// Time.time counts from the start of the application, so taps on Play in
						// the first 1.2 seconds of the run are ignored.
						if(Time.time>1.2f)
						{
							// The intro sounds and music are stopped before "Intro Prelaz" plays,
							// so they do not run into the story sequence.
							stopJede = true;
							GameObject.Find("soundBrodicPodize").GetComponent<AudioSource>().Stop();
							GameObject.Find("soundMaliJede").GetComponent<AudioSource>().Stop();
							GameObject.Find("musicIntro").GetComponent<AudioSource>().Stop();
							if(SoundManager.soundOn)
								GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
							GameObject.Find("Intro 1").Animator().Play("Intro Prelaz");
							if(SoundManager.soundOn)
								GameObject.Find("soundIntroPojavljuje").GetComponent<AudioSource>().Play();
							// Both coroutines are started by name so that a skip in Update can
							// stop them with StopCoroutine.
							StartCoroutine("startAlphaBlack");
							StartCoroutine("PustiPricu");
						}
					}
					else if(clickButton.name == "ButtonLanguage")
					{
						// Opens the picker and switches Update into its language mode at once, so
						// main-screen taps stop working right away.
						languageActive = true;
						openLanguages();
						if(SoundManager.soundOn)
							GameObject.Find ("soundClick").GetComponent<AudioSource> ().Play ();
					}
					
					else if(clickButton.name == "ButtonRestore")
					{
				
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						if(SoundManager.soundOn)
							GameObject.Find ("soundClick").GetComponent<AudioSource> ().Play ();
						// Closes the store and sends a "Buy"/"Restore" request through
						// ZenvirixBinding.sendInApp.
						ZenvirixBinding.sendInApp ("Buy", "Restore");
					}
					else if(clickButton.name == "ButtonFBLogin" || clickButton.name == "ButtonFBLogin2")
					{
						if(SoundManager.soundOn)
							GameObject.Find ("soundClick").GetComponent<AudioSource> ().Play ();
						// Both login buttons log in with their own name in the label. Afterwards
						// ButtonFBLogin closes the FacebookScreen only if faceOut is set, while
						// ButtonFBLogin2 always closes it.
						ServerManager.activeObject.Login("Pozvao "+clickButton.name +": " + Time.time);
						if(faceOut)
						{
							faceOut = false;
							GameObject.Find ("FacebookScreen").Animator ().Play ("Inapp izlazi 0");
							if(SoundManager.soundOn)
								GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
						}
						else
						if(clickButton.name == "ButtonFBLogin2")
						{
							// Plays the close animation whatever faceOut was and leaves faceOut
							// false.
							faceOut = false;
							GameObject.Find ("FacebookScreen").Animator ().Play ("Inapp izlazi 0");
							if(SoundManager.soundOn)
								GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
						}
					
					}
					else if(clickButton.name == "ButtonFBLogOut")
					{
						// Only asks ServerManager to log out. Changing between the login and
						// logout buttons is left to other code.
						ServerManager.activeObject.LogOut();
						if(SoundManager.soundOn)
							GameObject.Find ("soundClick").GetComponent<AudioSource>().Play();
					}
					else if(clickButton.name=="Buttonremoveads")
					{
						GameObject.Find ("inAppScreen").Animator ().Play ("Inapp izlazi 0");
						inAppOut = false;
						if(SoundManager.soundOn)
							GameObject.Find ("soundClick").GetComponent<AudioSource> ().Play ();
						ZenvirixBinding.sendInApp("Buy", "RemoveAds");
					}
					else if(clickButton.name == "ButtonExit")
					{
						if(SoundManager.soundOn)
							GameObject.Find ("soundClick").GetComponent<AudioSource>().Play();
						// Same exit-state save as the Escape path. Here the app quits directly
						// when RemoveAds is present; otherwise the CMS "Exit" action is started
						// instead.
						PlayerPrefs.SetInt("dayM",DateTime.Now.Day);
						PlayerPrefs.SetInt("yearM",DateTime.Now.Year);
						PlayerPrefs.SetInt("hoursM",DateTime.Now.Hour);
						PlayerPrefs.SetInt("minutesM",DateTime.Now.Minute);
						PlayerPrefs.SetInt("monthM",DateTime.Now.Month);
						PlayerPrefs.SetInt("secondsM",DateTime.Now.Second);
						PlayerPrefs.SetFloat("count",LifeManager.startCount);
						PlayerPrefs.Save();
						PlayerPrefs.SetInt("LIVES",LifeManager.lifeLeft);
						PlayerPrefs.Save();
						if(!PlayerPrefs.HasKey("RemoveAds"))
						{
							ZenvirixCMS.Instance.StartCMSAction("Exit");
						}
						else
						{
							Application.Quit();
						}
					}
					else if(clickButton.name=="Options")
					{
						// Plays the press clip and queues the idle clip, whose speed gives its
						// direction: 1 when the options are being closed and −1 when they are
						// being opened.
						clickButton.GetComponent<Animation>().Play("Options pretisnut");
						AnimationState animState = clickButton.GetComponent<Animation>().PlayQueued("Options idle");
						// optionsOut is read before it is flipped at the end of this branch: true
						// means the options are open and this tap closes them.
						if(optionsOut)
						{
							animState.speed = 1;
							if(FacebookManager.activeObject.IsUserLoggedIn())
							{
								// The logout button's clip moves with the options panel only for a
								// logged-in user, per
								// FacebookManager.activeObject.IsUserLoggedIn().
								GameObject.Find("ButtonFBLogOut").GetComponent<Animation>()["Options Logout"].speed=-1;
								GameObject.Find("ButtonFBLogOut").GetComponent<Animation>()["Options Logout"].normalizedTime=1;
								GameObject.Find("ButtonFBLogOut").GetComponent<Animation>().Play("Options Logout");
							}
							// The parent's "Options pretisnut sound" clip plays backwards from its
							// end to close and forwards from its start to open.
							clickButton.transform.parent.GetComponent<Animation>()["Options pretisnut sound"].speed = -1;
							clickButton.transform.parent.GetComponent<Animation>()["Options pretisnut sound"].normalizedTime = 1;
							clickButton.transform.parent.GetComponent<Animation>().Play("Options pretisnut sound");
						}
						else
						{
							animState.speed = -1;
							if(FacebookManager.activeObject.IsUserLoggedIn())
							{
								GameObject.Find("ButtonFBLogOut").GetComponent<Animation>()["Options Logout"].speed=1;
								GameObject.Find("ButtonFBLogOut").GetComponent<Animation>()["Options Logout"].normalizedTime=0;
								GameObject.Find("ButtonFBLogOut").GetComponent<Animation>().Play("Options Logout");
							}
							clickButton.transform.parent.GetComponent<Animation>()["Options pretisnut sound"].speed = 1;
							clickButton.transform.parent.GetComponent<Animation>()["Options pretisnut sound"].normalizedTime = 0;
							clickButton.transform.parent.GetComponent<Animation>().Play("Options pretisnut sound");
						}
						// Flipped only after both clips are set, so the next tap takes the other
						// direction.
						optionsOut = !optionsOut;
					}
					else if(clickButton.name == "ButtonSound")
					{
						// Flips the static soundOn, plays the click only when sound has just been
						// turned on, and sets the sprite to match.
						SoundManager.soundOn = !SoundManager.soundOn;
						if(SoundManager.soundOn)
							GameObject.Find ("soundClickSoundOrMusic").GetComponent<AudioSource>().Play();
						GameObject.Find ("ButtonSound").GetComponent<SpriteRenderer>().sprite = SoundManager.soundOn?soundOnSprite:soundOffSprite;
						// Plays "soundMaliPeva" when music is off and sound has just been turned
						// on.
						if(!SoundManager.musicOn && SoundManager.soundOn && SoundManager.soundOn)
							GameObject.Find("soundMaliPeva").GetComponent<AudioSource>().Play();
					}
				else if(clickButton.name == "ButtonMusic")
					{
						// The click plays according to the sound setting before the toggle. The
						// music state then flips, and musicIntro starts or stops to match.
						if(SoundManager.soundOn)
							GameObject.Find ("soundClickSoundOrMusic").GetComponent<AudioSource>().Play();
						SoundManager.musicOn = !SoundManager.musicOn;
						
						if(SoundManager.musicOn)
							GameObject.Find("musicIntro").GetComponent<AudioSource>().Play();
						else 
							GameObject.Find("musicIntro").GetComponent<AudioSource>().Stop();
						
						GameObject.Find ("ButtonMusic").GetComponent<SpriteRenderer>().sprite = SoundManager.musicOn?musicOnSprite:musicOffSprite;
					}	
			}
			}
		}
	}


    /// <summary>
    /// Shrinks a pressed button to 80% of its scale, for example (1, 1, 1) to (0.8, 0.8, 0.8), and
    /// restores the saved scale on release. Onoff 1 means press and any other value means release.
    /// Objects named "Ivice za Windows" never change scale.
    /// </summary>
    void AnimateButton(GameObject btn, int Onoff)
    {
		if(btn.name != "Ivice za Windows")
        {
            if (Onoff == 1)
            {
                // The scale is saved on every press, so two presses in a row without a release
                // would save the already-shrunk scale.
                scaleSave = btn.transform.localScale;
				btn.transform.localScale = scaleSave*0.8f;
            }
            else
            {
                btn.transform.localScale = scaleSave;
            }
        }
    }
    /// <summary>
    /// Raycast for the main screen. It returns the object under the screen point, or null while
    /// CydaRioAdsAds.activeObject.animOut is set, on a miss, or when the hit is an overlay or a
    /// blocked layer. It also closes the heart shop on any press that does not hit buyLife,
    /// including presses on nothing.
    /// </summary>
    GameObject RaycastFunct(Vector3 v)
    {
        if (CydaRioAdsAds.activeObject.animOut)
            return null;
        // The ray comes from the camera named "Main Camera", looked up by name on each call.
        Ray ray = GameObject.Find("Main Camera").GetComponent<Camera> ().ScreenPointToRay (v+Vector3.forward*10);
		RaycastHit rayHitInfo;
		// The mask is ~(4 + 32768), which lets the ray hit every layer except 2 and 15, and it
		// only reaches 500 units.
		if(Physics.Raycast(ray, out rayHitInfo, 500, ~((1 << 2) + (1 << 15))))
		{
			// Hits on the inAppScreen or busyScreen objects themselves return null, so pressing
			// those backgrounds triggers no button.
			if(rayHitInfo.transform.name == "inAppScreen")
				return null;
            if (rayHitInfo.transform.name == "busyScreen")
                return null;
			// Objects on layer 12 can stop the ray but are never returned as buttons.
			if(rayHitInfo.transform.gameObject.layer == 12)
				return null;
            if (rayHitInfo.transform.gameObject.layer==15)
                return null;
			
			// Any hit other than buyLife closes an open heart shop. Because this runs on both
			// press and release, tapping outside the shop closes it.
			if(kupovinaSrca && rayHitInfo.transform.name != "buyLife")
			{
				GameObject.Find ("zivot kupovina").GetComponent<Animation> ()["Srce shop izlazi"].speed = -1;
				GameObject.Find ("zivot kupovina").GetComponent<Animation> ()["Srce shop izlazi"].normalizedTime = 1;
				GameObject.Find ("zivot kupovina").GetComponent<Animation> ().Play ("Srce shop izlazi");
				kupovinaSrca = false;
			}
			
			return rayHitInfo.transform.gameObject;
		}
		
			// A press that hits nothing also closes an open heart shop.
			if(kupovinaSrca)
			{
				kupovinaSrca = false;
				GameObject.Find ("zivot kupovina").GetComponent<Animation> ()["Srce shop izlazi"].speed = -1;
				GameObject.Find ("zivot kupovina").GetComponent<Animation> ()["Srce shop izlazi"].normalizedTime = 1;
				GameObject.Find ("zivot kupovina").GetComponent<Animation> ().Play ("Srce shop izlazi");
			}
		
		return null;
    }
	/// <summary>
	/// Raycast for the language picker through the "Cameralanguage" camera, over 500 units and with
	/// no layer mask. Update then keeps only hits on layer 11. It returns null while
	/// CydaRioAdsAds.activeObject.animOut is set.
	/// </summary>
	GameObject RaycastFunct2(Vector3 v)
	{
		if (CydaRioAdsAds.activeObject.animOut)
			return null;
		Ray ray = GameObject.Find("Cameralanguage").GetComponent<Camera>().ScreenPointToRay (v+Vector3.forward*10);
		RaycastHit rayHitInfo;
		if(Physics.Raycast(ray, out rayHitInfo, 500))
		{
			
			// The same two named overlays block picks here as in RaycastFunct, but the heart shop
			// is not touched.
			if(rayHitInfo.transform.name == "inAppScreen")
				return null;
			if(rayHitInfo.transform.name == "busyScreen")
				return null;
				return rayHitInfo.transform.gameObject;
		}
		
				return null;
	}
}
