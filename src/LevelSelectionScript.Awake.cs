/*
 * Builds the level-selection map when the scene wakes. Awake reads saved progress from
 * PlayerPrefs, applies per-language fonts and texts to named TextMesh objects, and unlocks worlds
 * whose star thresholds are met, starting OtkljucajSvet for worlds that still need an unlock
 * animation. LoadStars is the shared step that turns per-level PlayerPrefs keys into the
 * starsWorld1–11 arrays, the totals and the counter labels, and Awake calls it again after
 * changing those keys. When loadSvetUcitavanje names a world, Awake then rebuilds that world's 20
 * level buttons from saved stars and Resources level tables, or starts OtkljucajZvezde.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading;


using System.Collections.Generic;
using System.Xml.Linq;
using ArabicSupport;
using UnityEngine;

public partial class LevelSelectionScript : MonoBehaviour
{
    /// <summary>
    /// Runs once as the scene loads, and the order of its steps matters. Unlock keys are mirrored
    /// before the Dozvoljeno flags are read, fonts are chosen before texts are sized, oldPrev is
    /// copied before previousLevel is overwritten, and LoadStars runs before every threshold test
    /// that reads totalStars. GameObject.Find returns null for a missing or inactive object, and
    /// nearly every result here is used without a null check, so each named object must exist and
    /// be active in the scene.
    /// </summary>
    private void Awake()
    {
		// StartCMSAction("Back") runs only when all three hold: the previous scene was GameScene,
		// the exit did not come through the pause path that sets onPauseExit, and no RemoveAds key
		// is saved. Only the presence of RemoveAds is tested, not its value.
		if(StartScreenScript.previousLevel == "GameScene" && !onPauseExit && !PlayerPrefs.HasKey("RemoveAds")){
			ZenvirixCMS.Instance.StartCMSAction("Back");
		}
		// onPauseExit is cleared right after the test, so it suppresses the action for one return
		// only. Without this reset, every later return from GameScene would also skip the action.
		onPauseExit = false;
 
        // Caches the lock overlay child of each world 2–11 map object. Transform.FindChild returns
        // null when the child is missing, and reading .gameObject on that throws. Every "Mapa
        // Svetovi_N" object therefore needs a child named exactly "1Mapa zakljucana planeta".
        // World 1 has no cached overlay.
        MapaSvetovi_2 = GameObject.Find("Mapa Svetovi_2").transform.FindChild("1Mapa zakljucana planeta").gameObject;
        MapaSvetovi_3 = GameObject.Find("Mapa Svetovi_3").transform.FindChild("1Mapa zakljucana planeta").gameObject;
        MapaSvetovi_4 = GameObject.Find("Mapa Svetovi_4").transform.FindChild("1Mapa zakljucana planeta").gameObject;
        MapaSvetovi_5 = GameObject.Find("Mapa Svetovi_5").transform.FindChild("1Mapa zakljucana planeta").gameObject;
        MapaSvetovi_6 = GameObject.Find("Mapa Svetovi_6").transform.FindChild("1Mapa zakljucana planeta").gameObject;
        MapaSvetovi_7 = GameObject.Find("Mapa Svetovi_7").transform.FindChild("1Mapa zakljucana planeta").gameObject;
        MapaSvetovi_8 = GameObject.Find("Mapa Svetovi_8").transform.FindChild("1Mapa zakljucana planeta").gameObject;
        MapaSvetovi_9 = GameObject.Find("Mapa Svetovi_9").transform.FindChild("1Mapa zakljucana planeta").gameObject;
        MapaSvetovi_10 = GameObject.Find("Mapa Svetovi_10").transform.FindChild("1Mapa zakljucana planeta").gameObject;
        MapaSvetovi_11 = GameObject.Find("Mapa Svetovi_11").transform.FindChild("1Mapa zakljucana planeta").gameObject;

		// Mirrors each "worldNUnlocked" key for worlds 2–11 into "SvetOtkljucanN" = 1. Only
		// presence is tested, so a world unlocked with any stored value, including the value 2
		// written further down, is also recorded under the second key. The Dozvoljeno flags are
		// read from that second key next, so this block must come first.
		if(PlayerPrefs.HasKey("world2Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan2", 1);
		}
		if(PlayerPrefs.HasKey("world3Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan3", 1);
		}
		if(PlayerPrefs.HasKey("world4Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan4", 1);
		}
		if(PlayerPrefs.HasKey("world5Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan5", 1);
		}
		if(PlayerPrefs.HasKey("world6Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan6", 1);
		}
		if(PlayerPrefs.HasKey("world7Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan7", 1);
		}
		if(PlayerPrefs.HasKey("world8Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan8", 1);
		}
		if(PlayerPrefs.HasKey("world9Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan9", 1);
		}
		if(PlayerPrefs.HasKey("world10Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan10", 1);
		}

		if(PlayerPrefs.HasKey("world11Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan11", 1);
		}

		// Turns saved keys into in-memory flags. A present "Unlocked" key sets sveDozvoljeno,
		// which on its own satisfies every world's threshold test below. Each "SvetOtkljucanN" key
		// sets DozvoljenoN, which bypasses the threshold for that one world. This method only sets
		// these flags to true and never clears them.
		if(PlayerPrefs.HasKey("Unlocked")){
			sveDozvoljeno = true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan2")){
			Dozvoljeno2 = true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan3")){
			Dozvoljeno3 = true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan4")){
			Dozvoljeno4 = true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan5")){
			Dozvoljeno5 = true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan6")){
			Dozvoljeno6 = true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan7")){
			Dozvoljeno7 = true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan8")){
			Dozvoljeno8 = true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan9")){
			Dozvoljeno9 = true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan10")){
			Dozvoljeno10 = true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan11")){
			Dozvoljeno11 = true;
		}
        // Resets run-wide state on entering the map: aktivanNastavi goes off,
        // InGameManager.levelInRow goes back to 0 and StartScreenScript.stopJede goes off. Values
        // left from the previous scene therefore do not carry into this one.
        aktivanNastavi = false;
        InGameManager.levelInRow = 0;
        StartScreenScript.stopJede = false;
        // Fonts are swapped only when a LanguageManager object is in the scene, because each
        // branch reads its font fields from that object's component. The three tests are separate
        // ifs, not else-ifs. A language matched by more than one of them ends with the font of the
        // last match: badLanguages gives fallBackFont, badLanguages2 gives koreanFont, and
        // "_alien" gives ludFont.
        if (GameObject.Find("LanguageManager") != null)
        {
	
            if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
            {
                            // Each label gets both the TextMesh font and its Renderer material
                            // from the same font, because a TextMesh draws its glyphs through the
                            // renderer's material. Changing only the font would leave the old
                            // font's texture in use. The three branches share one label list;
                            // WatchVideoText and WatchVideoLongText are not in it because they
                            // copy from NoTnxText further down.
                            GameObject.Find("PousedLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("PousedLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("RestartLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("RestartLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                // Goal, Goal2, TypeOfGame and TypeOfGame2 get a font here, but Awake never sets
                // their text.
                GameObject.Find("Goal").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("Goal").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
GameObject.Find("Goal2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("Goal2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
GameObject.Find("TypeOfGame").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("TypeOfGame").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
GameObject.Find("TypeOfGame2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
GameObject.Find("moreAppsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("moreAppsText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
GameObject.Find("zakljucanText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("zakljucanText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
GameObject.Find("josZvezdiceText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("josZvezdiceText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        // coinNeeded2 through coinNeeded11 are one label per world from 2 to 11, matching the
        // worlds that have unlock keys. There is no coinNeeded1.
        GameObject.Find("coinNeeded2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
       GameObject.Find("coinNeeded2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        GameObject.Find("coinNeeded3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
       GameObject.Find("coinNeeded3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        GameObject.Find("coinNeeded4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
       GameObject.Find("coinNeeded4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        GameObject.Find("coinNeeded5").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
       GameObject.Find("coinNeeded5").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        GameObject.Find("coinNeeded6").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
       GameObject.Find("coinNeeded6").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        GameObject.Find("coinNeeded7").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
       GameObject.Find("coinNeeded7").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        GameObject.Find("coinNeeded8").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
       GameObject.Find("coinNeeded8").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        GameObject.Find("coinNeeded9").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
       GameObject.Find("coinNeeded9").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        GameObject.Find("coinNeeded10").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
       GameObject.Find("coinNeeded10").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        GameObject.Find("coinNeeded11").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
       GameObject.Find("coinNeeded11").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
 GameObject.Find("getLifeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("getLifeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
            
GameObject.Find("NoTnxText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
GameObject.Find("NoTnxText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;


            }

            if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
            {
 // Uses the same label list as the fallBackFont block, with koreanFont. This block runs after that
 // one, so koreanFont wins for a language listed in both badLanguages and badLanguages2.
 GameObject.Find("PousedLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("PousedLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("RestartLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("RestartLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                GameObject.Find("Goal").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("Goal").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
 GameObject.Find("Goal2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("Goal2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
 GameObject.Find("TypeOfGame").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("TypeOfGame").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
 GameObject.Find("TypeOfGame2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
 GameObject.Find("moreAppsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("moreAppsText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
 GameObject.Find("zakljucanText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("zakljucanText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
 GameObject.Find("josZvezdiceText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("josZvezdiceText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
         GameObject.Find("coinNeeded2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
GameObject.Find("coinNeeded2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        GameObject.Find("coinNeeded3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
GameObject.Find("coinNeeded3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        GameObject.Find("coinNeeded4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
GameObject.Find("coinNeeded4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        GameObject.Find("coinNeeded5").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
GameObject.Find("coinNeeded5").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        GameObject.Find("coinNeeded6").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
GameObject.Find("coinNeeded6").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        GameObject.Find("coinNeeded7").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
GameObject.Find("coinNeeded7").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        GameObject.Find("coinNeeded8").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
GameObject.Find("coinNeeded8").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        GameObject.Find("coinNeeded9").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
GameObject.Find("coinNeeded9").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        GameObject.Find("coinNeeded10").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
GameObject.Find("coinNeeded10").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        GameObject.Find("coinNeeded11").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
GameObject.Find("coinNeeded11").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
 GameObject.Find("getLifeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("getLifeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
         GameObject.Find("NoTnxText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
 GameObject.Find("NoTnxText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
            }

            if (LanguageManager.chosenLanguage == "_alien")
            {
                // Uses the same label list again with ludFont, chosen only when chosenLanguage is
                // exactly "_alien". As the last of the three tests, it overrides either earlier
                // block.
                GameObject.Find("PousedLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
GameObject.Find("PousedLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("RestartLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
GameObject.Find("RestartLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                GameObject.Find("Goal").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
GameObject.Find("Goal").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
GameObject.Find("Goal2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
GameObject.Find("Goal2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
GameObject.Find("TypeOfGame").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
GameObject.Find("TypeOfGame").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
GameObject.Find("TypeOfGame2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
GameObject.Find("moreAppsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
GameObject.Find("moreAppsText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
GameObject.Find("zakljucanText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
GameObject.Find("zakljucanText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
GameObject.Find("josZvezdiceText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
GameObject.Find("josZvezdiceText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
       GameObject.Find("coinNeeded2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
GameObject.Find("coinNeeded2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
        GameObject.Find("coinNeeded3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("coinNeeded3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
        GameObject.Find("coinNeeded4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("coinNeeded4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
        GameObject.Find("coinNeeded5").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("coinNeeded5").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
        GameObject.Find("coinNeeded6").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("coinNeeded6").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
        GameObject.Find("coinNeeded7").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("coinNeeded7").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
        GameObject.Find("coinNeeded8").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("coinNeeded8").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
        GameObject.Find("coinNeeded9").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("coinNeeded9").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
        GameObject.Find("coinNeeded10").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("coinNeeded10").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
        GameObject.Find("coinNeeded11").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("coinNeeded11").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
 GameObject.Find("getLifeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("getLifeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
         GameObject.Find("NoTnxText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
 GameObject.Find("NoTnxText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

            }
        }
        // Texts come from the static LanguageManager strings, whether or not the LanguageManager
        // object was found above. AdjustFontSize is called after each text is set, and its second
        // argument is false only when chosenLanguage is "_jp". The first argument is true for
        // PousedLife, RestartLife, zakljucanText, josZvezdiceText and WatchVideoLongText, and
        // false for the other labels.
        GameObject.Find("PousedLife").TextMesh().text = LanguageManager.outOfLivesText;
        GameObject.Find("PousedLife").TextMesh().AdjustFontSize(true,(LanguageManager.chosenLanguage == "_jp" ? false : true), true);

       
        GameObject.Find("RestartLife").TextMesh().text = LanguageManager.nextLifeText;
        GameObject.Find("RestartLife").TextMesh().AdjustFontSize(true, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("moreAppsText").TextMesh().text = LanguageManager.moreAppsText;
        GameObject.Find("moreAppsText").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);

        GameObject.Find("zakljucanText").TextMesh().text = LanguageManager.lockedPlanetText;
        GameObject.Find("zakljucanText").TextMesh().AdjustFontSize(true, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("josZvezdiceText").TextMesh().text = LanguageManager.moreStarsText;
        GameObject.Find("josZvezdiceText").TextMesh().AdjustFontSize(true, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        // All ten coinNeeded labels show the same buyText. They differ only in which world object
        // they sit on.
        GameObject.Find("coinNeeded2").TextMesh().text = LanguageManager.buyText;
        GameObject.Find("coinNeeded2").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("coinNeeded3").TextMesh().text = LanguageManager.buyText;
        GameObject.Find("coinNeeded3").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("coinNeeded4").TextMesh().text = LanguageManager.buyText;
        GameObject.Find("coinNeeded4").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("coinNeeded5").TextMesh().text = LanguageManager.buyText;
        GameObject.Find("coinNeeded5").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("coinNeeded6").TextMesh().text = LanguageManager.buyText;
        GameObject.Find("coinNeeded6").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("coinNeeded7").TextMesh().text = LanguageManager.buyText;
        GameObject.Find("coinNeeded7").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("coinNeeded8").TextMesh().text = LanguageManager.buyText;
        GameObject.Find("coinNeeded8").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("coinNeeded9").TextMesh().text = LanguageManager.buyText;
        GameObject.Find("coinNeeded9").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("coinNeeded10").TextMesh().text = LanguageManager.buyText;
        GameObject.Find("coinNeeded10").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("coinNeeded11").TextMesh().text = LanguageManager.buyText;
        GameObject.Find("coinNeeded11").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);

        // getLifeText and NoTnxText are set here. NoTnxText's font and material then become the
        // source that the two watch-video labels copy.
        GameObject.Find("getLifeText").TextMesh().text = LanguageManager.getLifeText;
        GameObject.Find("getLifeText").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        GameObject.Find("NoTnxText").TextMesh().text = LanguageManager.notHvalaText;
        GameObject.Find("NoTnxText").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);


         // WatchVideoText and WatchVideoLongText have no font branch of their own; they borrow
         // NoTnxText's font and material, so whatever the language blocks gave NoTnxText carries
         // over. These copies must stay after those blocks, because earlier they would pick up the
         // font NoTnxText had before any swap.
         GameObject.Find("WatchVideoText").TextMesh().font = GameObject.Find("NoTnxText").TextMesh().font;
        GameObject.Find("WatchVideoText").GetComponent<Renderer>().material = GameObject.Find("NoTnxText").GetComponent<Renderer>().material;
        GameObject.Find("WatchVideoText").TextMesh().text = LanguageManager.watchVideoText;
        GameObject.Find("WatchVideoText").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);

        GameObject.Find("WatchVideoLongText").TextMesh().font = GameObject.Find("NoTnxText").TextMesh().font;
        GameObject.Find("WatchVideoLongText").GetComponent<Renderer>().material = GameObject.Find("NoTnxText").GetComponent<Renderer>().material; 
 // PousedLife is sized a second time, now with false as the first argument. This call comes after
 // the one made when its text was set at the top of this section.
 GameObject.Find("PousedLife").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
       
        GameObject.Find("WatchVideoLongText").TextMesh().text = LanguageManager.watchVideoLongText;
        GameObject.Find("WatchVideoLongText").TextMesh().AdjustFontSize(true, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);

         // SendMessage calls a method named funk on every component of the target object. With
         // Unity's default RequireReceiver option, an object with no such method logs an error.
         // The four funk calls come after each label's final text and font are in place.
         GameObject.Find("WatchVideoLongText").SendMessage("funk");
        // oldPrev keeps the name of the scene we came from, because previousLevel is overwritten
        // with this scene's name a few lines below. The Intro test and the GameScene loading-exit
        // test later read oldPrev, so this copy must be taken first.
        oldPrev = StartScreenScript.previousLevel;

        GameObject.Find("getLifeText").SendMessage("funk");
        GameObject.Find("NoTnxText").SendMessage("funk");
        GameObject.Find("WatchVideoText").SendMessage("funk");
        // Records this scene as previousLevel so the next scene can see where the player came
        // from.
        StartScreenScript.previousLevel = Application.loadedLevelName;
        
        // If no LifeManager object exists, one is created from the Resources prefab
        // "LifeManagerAndroid". If one already exists, having come over from an earlier scene, it
        // is moved to a fixed position on the map instead.
        if (GameObject.Find("LifeManager") == null)
        {
            Instantiate(Resources.Load("LifeManagerAndroid") as GameObject);
        }
        else
        {
            GameObject.Find("LifeManager").transform.position = new Vector3(0, 4.522085f, 0);
        }
        // Writes the SvetOtkljucan keys set above to storage.
        PlayerPrefs.Save();

        // Marks level 1 of world 1 as open by creating its key with 0 stars. LoadStars treats a
        // missing key as -1, meaning not yet open, and a present key as its star count. Without
        // this key, the first level would draw as locked with no game-type sign.
        if (!PlayerPrefs.HasKey("world1star1"))
        {
            PlayerPrefs.SetInt("world1star1", 0);
            PlayerPrefs.Save();
        }
        // First star load. It fills starsWorld1–11 and totalStars so the thresholds below have
        // values to test.
        LoadStars();

        // Runs only when arriving straight from the Intro scene. Each world whose threshold is met
        // is marked unlocked with value 2 and gets an open first level. The totalStars thresholds
        // for worlds 2–11 are 20, 50, 90, 130, 170, 210, 250, 290, 330 and 370; sveDozvoljeno or
        // the matching DozvoljenoN flag bypasses the count. Example: 95 stars unlocks worlds 2, 3
        // and 4 but not 5.
        if (oldPrev == "Intro")
        {
            if (totalStars >= 20 || sveDozvoljeno || Dozvoljeno2)
            {
                PlayerPrefs.SetInt("world2Unlocked", 2);
                // A newly written star1 key is followed by LoadStars, so the world's first entry
                // in its array becomes 0 instead of -1. Totals do not change, because the key
                // holds 0.
                if (!PlayerPrefs.HasKey("world2star1"))
                {
                    PlayerPrefs.SetInt("world2star1", 0);
                    LoadStars();
                }
            }
            if (totalStars >= 50 || sveDozvoljeno || Dozvoljeno3)
            {
                PlayerPrefs.SetInt("world3Unlocked", 2);
                if (!PlayerPrefs.HasKey("world3star1"))
                {
                    PlayerPrefs.SetInt("world3star1", 0);
                    LoadStars();
                }
            }
            if (totalStars >= 90 || sveDozvoljeno || Dozvoljeno4)
            {
                PlayerPrefs.SetInt("world4Unlocked", 2);
                if (!PlayerPrefs.HasKey("world4star1"))
                {
                    PlayerPrefs.SetInt("world4star1", 0);
                    LoadStars();
                }
            }
            if (totalStars >= 130 || sveDozvoljeno || Dozvoljeno5)
            {
                PlayerPrefs.SetInt("world5Unlocked", 2);
                if (!PlayerPrefs.HasKey("world5star1"))
                {
                    PlayerPrefs.SetInt("world5star1", 0);
                    LoadStars();
                }
            }
            if (totalStars >= 170 || sveDozvoljeno || Dozvoljeno6)
            {
                PlayerPrefs.SetInt("world6Unlocked", 2);
                if (!PlayerPrefs.HasKey("world6star1"))
                {
                    PlayerPrefs.SetInt("world6star1", 0);
                    LoadStars();
                }
            }
            if (totalStars >= 210 || sveDozvoljeno || Dozvoljeno7)
            {
                PlayerPrefs.SetInt("world7Unlocked", 2);
                if (!PlayerPrefs.HasKey("world7star1"))
                {
                    PlayerPrefs.SetInt("world7star1", 0);
                    LoadStars();
                }
            }
            if (totalStars >= 250 || sveDozvoljeno || Dozvoljeno8)
            {
                PlayerPrefs.SetInt("world8Unlocked", 2);
                if (!PlayerPrefs.HasKey("world8star1"))
                {
                    PlayerPrefs.SetInt("world8star1", 0);
                    LoadStars();
                }
            }
            if (totalStars >= 290 || sveDozvoljeno || Dozvoljeno9)
            {
                PlayerPrefs.SetInt("world9Unlocked", 2);
                if (!PlayerPrefs.HasKey("world9star1"))
                {
                    PlayerPrefs.SetInt("world9star1", 0);
                    LoadStars();
                }
            }
            if (totalStars >= 330 || sveDozvoljeno || Dozvoljeno10)
            {
                PlayerPrefs.SetInt("world10Unlocked", 2);
                if (!PlayerPrefs.HasKey("world10star1"))
                {
                    PlayerPrefs.SetInt("world10star1", 0);
                    LoadStars();
                }
            }
            if (totalStars >= 370 || sveDozvoljeno || Dozvoljeno11)
            {
                PlayerPrefs.SetInt("world11Unlocked", 2);
                if (!PlayerPrefs.HasKey("world11star1"))
                {
                    PlayerPrefs.SetInt("world11star1", 0);
                    LoadStars();
                }
            }
            // Still on the Intro path, a world whose own stars reach 20 gets UnlockedMoreStars =
            // 3. LoadStars shows "/60" instead of "/20" for a world only when this value is
            // exactly 3. Example: totalStars4 = 22 sets world4UnlockedMoreStars to 3, and world
            // 4's counter reads "22/60" after the LoadStars call near the end of Awake.
            if (totalStars1 >= 20)
            {
                PlayerPrefs.SetInt("world1UnlockedMoreStars", 3);
            }
            if (totalStars2 >= 20)
            {
                PlayerPrefs.SetInt("world2UnlockedMoreStars", 3);
            }
            if (totalStars3 >= 20)
            {
                PlayerPrefs.SetInt("world3UnlockedMoreStars", 3);
            }
            if (totalStars4 >= 20)
            {
                PlayerPrefs.SetInt("world4UnlockedMoreStars", 3);
            }
            if (totalStars5 >= 20)
            {
                PlayerPrefs.SetInt("world5UnlockedMoreStars", 3);
            }
            if (totalStars6 >= 20)
            {
                PlayerPrefs.SetInt("world6UnlockedMoreStars", 3);
            }
            if (totalStars7 >= 20)
            {
                PlayerPrefs.SetInt("world7UnlockedMoreStars", 3);
            }
            if (totalStars8 >= 20)
            {
                PlayerPrefs.SetInt("world8UnlockedMoreStars", 3);
            }
            if (totalStars9 >= 20)
            {
                PlayerPrefs.SetInt("world9UnlockedMoreStars", 3);
            }
            if (totalStars10 >= 20)
            {
                PlayerPrefs.SetInt("world10UnlockedMoreStars", 3);
            }
            if (totalStars11 >= 20)
            {
                PlayerPrefs.SetInt("world11UnlockedMoreStars", 3);
            }
        }

        // Main unlock pass, run on every entry. If world2Unlocked is present, the world is already
        // open: its map sprite turns white, its star shadow renderer is hidden, its collider is
        // enabled and its counter is scaled to full size. The lock overlay is hidden unless
        // skipDeactive2 is set. Unlike worlds 3–11, world 2's open branch has no UnlockedAnim
        // test.
        if (totalStars >= 20 || sveDozvoljeno || Dozvoljeno2)
        {
            if (PlayerPrefs.HasKey("world2Unlocked"))
            {
                if (!skipDeactive2)
                {
                    GameObject.Find("Mapa Svetovi_2").transform.FindChild("1Mapa zakljucana planeta").gameObject.SetActive(false);
                }
                GameObject.Find("Mapa Svetovi_2").SpriteRenderer().color = Color.white;
                GameObject.Find("Mapa Svetovi_2").transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled = false;
                GameObject.Find("Mapa Svetovi_2").GetComponent<Collider>().enabled = true;
                GameObject.Find("skupljeneZvezde2").transform.localScale = Vector3.one;
            }
            else
            {
                // When the threshold is met but the unlock key is absent, the unlock proceeds only
                // if the UnlockedMoreStars value for loadSvetUcitavanje's world is not 2. GetInt
                // returns 0 for a missing key, so with loadSvetUcitavanje at -1 the key
                // "world-1UnlockedMoreStars" reads 0 and the test passes.
                if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
                {
                    animiranjeOtkljucavanja = 2;
                    // Writes the unlock key and an open first level before the animation starts.
                    // The next Awake therefore takes the already-open branch instead of unlocking
                    // again.
                    PlayerPrefs.SetInt("world2Unlocked", 2);
                    if (!PlayerPrefs.HasKey("world2star1"))
                    {
                        PlayerPrefs.SetInt("world2star1", 0);
                    }

                    // StartCoroutine by name passes the current value of animiranjeOtkljucavanja
                    // as the argument. Each coroutine started in this pass gets its own world
                    // number, even though later worlds overwrite the field, and afterwards the
                    // field holds the last world started.
                    StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                }
            }
        }
        // Worlds 3–11 follow one pattern with rising thresholds. An already-open world with no
        // "worldNUnlockedAnim" key, whose first level has 0 stars, still gets OtkljucajSvet. A
        // missing star1 key also reads as 0 through GetInt. Example: arriving from Intro with 60
        // stars, world3Unlocked and world3star1 = 0 were just written, so world 3 takes this path.
        if (totalStars >= 50 || sveDozvoljeno || Dozvoljeno3)
        {
            if (PlayerPrefs.HasKey("world3Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world3UnlockedAnim"))
                {
                    if (PlayerPrefs.GetInt("world" + 3 + "star1") <= 0)
                    {
                        // skipDeactive3 is set before the coroutine starts, so the
                        // SetActive(false) just below is skipped and the lock overlay stays active
                        // while OtkljucajSvet runs.
                        skipDeactive3 = true;
                        animiranjeOtkljucavanja = 3;
                        StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                    }
                }
                // The rest of the open-world styling still applies when the overlay is kept. The
                // collider is enabled and the counter shown at once, whether or not the unlock
                // coroutine was started.
                if (!skipDeactive3)
                {
                    GameObject.Find("Mapa Svetovi_3").transform.FindChild("1Mapa zakljucana planeta").gameObject.SetActive(false);
                }
                GameObject.Find("Mapa Svetovi_3").SpriteRenderer().color = Color.white;
                GameObject.Find("Mapa Svetovi_3").GetComponent<Collider>().enabled = true;
                GameObject.Find("Mapa Svetovi_3").transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled = false;
                GameObject.Find("skupljeneZvezde3").transform.localScale = Vector3.one;
            }
            else
            {
                // A world reaching its threshold for the first time is unlocked and animated as
                // world 2 is. Here loadSvetUcitavanje is also set to -1.
                if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
                {
                    PlayerPrefs.SetInt("world3Unlocked", 2);
                    if (!PlayerPrefs.HasKey("world3star1"))
                    {
                        PlayerPrefs.SetInt("world3star1", 0);
                    }

                    // Setting loadSvetUcitavanje to -1 cancels the return to a level grid at the
                    // end of Awake, because that block runs only when the value is not -1. Later
                    // worlds in this pass then test the "world-1UnlockedMoreStars" key, which
                    // GetInt reads as 0.
                    loadSvetUcitavanje = -1;
                    animiranjeOtkljucavanja = 3;
                    StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                }
            }
        }
        // World 4 repeats the world 3 pattern with a 90-star threshold, or sveDozvoljeno, or
        // Dozvoljeno4.
        if (totalStars >= 90 || sveDozvoljeno || Dozvoljeno4)
        {
            if (PlayerPrefs.HasKey("world4Unlocked"))
            {
                // With no world4UnlockedAnim key and world4star1 at 0 or missing, the overlay is
                // kept for the OtkljucajSvet(4) coroutine.
                if (!PlayerPrefs.HasKey("world4UnlockedAnim"))
                {
                    if (PlayerPrefs.GetInt("world" + 4 + "star1") <= 0)
                    {
                        skipDeactive4 = true;
                        animiranjeOtkljucavanja = 4;
                        StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                    }
                }
                if (!skipDeactive4)
                {
                    GameObject.Find("Mapa Svetovi_4").transform.FindChild("1Mapa zakljucana planeta").gameObject.SetActive(false);
                }
                GameObject.Find("Mapa Svetovi_4").SpriteRenderer().color = Color.white;
                GameObject.Find("Mapa Svetovi_4").GetComponent<Collider>().enabled = true;
                GameObject.Find("Mapa Svetovi_4").transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled = false;
                GameObject.Find("skupljeneZvezde4").transform.localScale = Vector3.one;
            }
            else
            {
                if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
                {
                    PlayerPrefs.SetInt("world4Unlocked", 2);
                    if (!PlayerPrefs.HasKey("world4star1"))
                    {
                        PlayerPrefs.SetInt("world4star1", 0);
                    }

                    Debug.Log(14);
                    // As for world 3, clearing loadSvetUcitavanje here drops the pending
                    // level-grid restore for this entry.
                    loadSvetUcitavanje = -1;
                    animiranjeOtkljucavanja = 4;
                    StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                }
            }
        }
        // World 5 uses the same pattern with a 130-star threshold, or sveDozvoljeno, or
        // Dozvoljeno5.
        if (totalStars >= 130 || sveDozvoljeno || Dozvoljeno5)
        {
            if (PlayerPrefs.HasKey("world5Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world5UnlockedAnim"))
                {
                    if (PlayerPrefs.GetInt("world" + 5 + "star1") <= 0)
                    {
                        skipDeactive5 = true;
                        animiranjeOtkljucavanja = 5;
                        StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                    }
                }
                if (!skipDeactive5)
                {
                    GameObject.Find("Mapa Svetovi_5").transform.FindChild("1Mapa zakljucana planeta").gameObject.SetActive(false);
                }
                GameObject.Find("Mapa Svetovi_5").SpriteRenderer().color = Color.white;
                GameObject.Find("Mapa Svetovi_5").transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled = false;
                GameObject.Find("Mapa Svetovi_5").GetComponent<Collider>().enabled = true;
                GameObject.Find("skupljeneZvezde5").transform.localScale = Vector3.one;
            }
            else
            {
                if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
                {
                    PlayerPrefs.SetInt("world5Unlocked", 2);
                    if (!PlayerPrefs.HasKey("world5star1"))
                    {
                        PlayerPrefs.SetInt("world5star1", 0);
                    }

                    Debug.Log(14);
                    loadSvetUcitavanje = -1;
                    animiranjeOtkljucavanja = 5;
                    StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                }
            }
        }
        // World 6 uses the same pattern with a 170-star threshold, or sveDozvoljeno, or
        // Dozvoljeno6.
        if (totalStars >= 170 || sveDozvoljeno || Dozvoljeno6)
        {
            if (PlayerPrefs.HasKey("world6Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world6UnlockedAnim"))
                {
                    if (PlayerPrefs.GetInt("world" + 6 + "star1") <= 0)
                    {
                        skipDeactive6 = true;
                        animiranjeOtkljucavanja = 6;
                        StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                    }
                }
                if (!skipDeactive6)
                {
                    GameObject.Find("Mapa Svetovi_6").transform.FindChild("1Mapa zakljucana planeta").gameObject.SetActive(false);
                }
                GameObject.Find("Mapa Svetovi_6").SpriteRenderer().color = Color.white;
                GameObject.Find("Mapa Svetovi_6").transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled = false;
                GameObject.Find("Mapa Svetovi_6").GetComponent<Collider>().enabled = true;
                GameObject.Find("skupljeneZvezde6").transform.localScale = Vector3.one;
            }
            else
            {
                if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
                {
                    PlayerPrefs.SetInt("world6Unlocked", 2);
                    if (!PlayerPrefs.HasKey("world6star1"))
                    {
                        PlayerPrefs.SetInt("world6star1", 0);
                    }

                    Debug.Log(14);
                    loadSvetUcitavanje = -1;
                    animiranjeOtkljucavanja = 6;
                    StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                }
            }
        }
        // World 7 uses the same pattern with a 210-star threshold, or sveDozvoljeno, or
        // Dozvoljeno7.
        if (totalStars >= 210 || sveDozvoljeno || Dozvoljeno7)
        {
            if (PlayerPrefs.HasKey("world7Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world7UnlockedAnim"))
                {
                    if (PlayerPrefs.GetInt("world" + 7 + "star1") <= 0)
                    {
                        skipDeactive7 = true;
                        animiranjeOtkljucavanja = 7;
                        StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                    }
                }
                if (!skipDeactive7)
                {
                    GameObject.Find("Mapa Svetovi_7").transform.FindChild("1Mapa zakljucana planeta").gameObject.SetActive(false);
                }
                GameObject.Find("Mapa Svetovi_7").SpriteRenderer().color = Color.white;
                GameObject.Find("Mapa Svetovi_7").transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled = false;
                GameObject.Find("Mapa Svetovi_7").GetComponent<Collider>().enabled = true;
                GameObject.Find("skupljeneZvezde7").transform.localScale = Vector3.one;
            }
            else
            {
                if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
                {
                    PlayerPrefs.SetInt("world7Unlocked", 2);
                    if (!PlayerPrefs.HasKey("world7star1"))
                    {
                        PlayerPrefs.SetInt("world7star1", 0);
                    }

                    Debug.Log(14);
                    loadSvetUcitavanje = -1;
                    animiranjeOtkljucavanja = 7;
                    StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                }
            }
        }
        // World 8 uses the same pattern with a 250-star threshold, or sveDozvoljeno, or
        // Dozvoljeno8.
        if (totalStars >= 250 || sveDozvoljeno || Dozvoljeno8)
        {
            if (PlayerPrefs.HasKey("world8Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world8UnlockedAnim"))
                {
                    if (PlayerPrefs.GetInt("world" + 8 + "star1") <= 0)
                    {
                        skipDeactive8 = true;
                        animiranjeOtkljucavanja = 8;
                        StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                    }
                }
                if (!skipDeactive8)
                {
                    GameObject.Find("Mapa Svetovi_8").transform.FindChild("1Mapa zakljucana planeta").gameObject.SetActive(false);
                }
                GameObject.Find("Mapa Svetovi_8").SpriteRenderer().color = Color.white;
                GameObject.Find("Mapa Svetovi_8").transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled = false;
                GameObject.Find("Mapa Svetovi_8").GetComponent<Collider>().enabled = true;
                GameObject.Find("skupljeneZvezde8").transform.localScale = Vector3.one;
            }
            else
            {
                if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
                {
                    PlayerPrefs.SetInt("world8Unlocked", 2);
                    if (!PlayerPrefs.HasKey("world8star1"))
                    {
                        PlayerPrefs.SetInt("world8star1", 0);
                    }

                    Debug.Log(14);
                    loadSvetUcitavanje = -1;
                    animiranjeOtkljucavanja = 8;
                    StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                }
            }
        }
        // World 9 uses the same pattern with a 290-star threshold, or sveDozvoljeno, or
        // Dozvoljeno9.
        if (totalStars >= 290 || sveDozvoljeno || Dozvoljeno9)
        {
            if (PlayerPrefs.HasKey("world9Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world9UnlockedAnim"))
                {
                    if (PlayerPrefs.GetInt("world" + 9 + "star1") <= 0)
                    {
                        skipDeactive9 = true;
                        animiranjeOtkljucavanja = 9;
                        StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                    }
                }
                if (!skipDeactive9)
                {
                    GameObject.Find("Mapa Svetovi_9").transform.FindChild("1Mapa zakljucana planeta").gameObject.SetActive(false);
                }
                GameObject.Find("Mapa Svetovi_9").SpriteRenderer().color = Color.white;
                GameObject.Find("Mapa Svetovi_9").transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled = false;
                GameObject.Find("Mapa Svetovi_9").GetComponent<Collider>().enabled = true;
                GameObject.Find("skupljeneZvezde9").transform.localScale = Vector3.one;
            }
            else
            {
                if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
                {
                    PlayerPrefs.SetInt("world9Unlocked", 2);
                    if (!PlayerPrefs.HasKey("world9star1"))
                    {
                        PlayerPrefs.SetInt("world9star1", 0);
                    }

                    Debug.Log(14);
                    loadSvetUcitavanje = -1;
                    animiranjeOtkljucavanja = 9;
                    StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                }
            }
        }
        // World 10 uses the same pattern with a 330-star threshold, or sveDozvoljeno, or
        // Dozvoljeno10.
        if (totalStars >= 330 || sveDozvoljeno || Dozvoljeno10)
        {
            if (PlayerPrefs.HasKey("world10Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world10UnlockedAnim"))
                {
                    if (PlayerPrefs.GetInt("world" + 10 + "star1") <= 0)
                    {
                        skipDeactive10 = true;
                        animiranjeOtkljucavanja = 10;
                        StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                    }
                }
                if (!skipDeactive10)
                {
                    GameObject.Find("Mapa Svetovi_10").transform.FindChild("1Mapa zakljucana planeta").gameObject.SetActive(false);
                }
                GameObject.Find("Mapa Svetovi_10").SpriteRenderer().color = Color.white;
                GameObject.Find("Mapa Svetovi_10").transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled = false;
                GameObject.Find("Mapa Svetovi_10").GetComponent<Collider>().enabled = true;
                GameObject.Find("skupljeneZvezde10").transform.localScale = Vector3.one;
            }
            else
            {
                if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
                {
                    PlayerPrefs.SetInt("world10Unlocked", 2);
                    if (!PlayerPrefs.HasKey("world10star1"))
                    {
                        PlayerPrefs.SetInt("world10star1", 0);
                    }

                    Debug.Log(14);
                    loadSvetUcitavanje = -1;
                    animiranjeOtkljucavanja = 10;
                    StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                }
            }
        }
        // World 11 uses the same pattern with a 370-star threshold, or sveDozvoljeno, or
        // Dozvoljeno11. If several worlds unlock in one pass, each starts its own OtkljucajSvet
        // coroutine.
        if (totalStars >= 370 || sveDozvoljeno || Dozvoljeno11)
        {
            if (PlayerPrefs.HasKey("world11Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world11UnlockedAnim"))
                {
                    if (PlayerPrefs.GetInt("world" + 11 + "star1") <= 0)
                    {
                        skipDeactive11 = true;
                        animiranjeOtkljucavanja = 11;
                        StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                    }
                }
                if (!skipDeactive11)
                {
                    GameObject.Find("Mapa Svetovi_11").transform.FindChild("1Mapa zakljucana planeta").gameObject.SetActive(false);
                }
                GameObject.Find("Mapa Svetovi_11").SpriteRenderer().color = Color.white;
                GameObject.Find("Mapa Svetovi_11").transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled = false;
                GameObject.Find("Mapa Svetovi_11").GetComponent<Collider>().enabled = true;
                GameObject.Find("skupljeneZvezde11").transform.localScale = Vector3.one;
            }
            else
            {
                if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
                {
                    PlayerPrefs.SetInt("world11Unlocked", 2);
                    if (!PlayerPrefs.HasKey("world11star1"))
                    {
                        PlayerPrefs.SetInt("world11star1", 0);
                    }

                    Debug.Log(14);
                    loadSvetUcitavanje = -1;
                    animiranjeOtkljucavanja = 11;
                    StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
                }
            }
        }
        // Second star load. It picks up the star1 keys written during the unlock pass, so the
        // arrays, totals and on-screen counters match the new state before the level grid reads
        // them.
        LoadStars();

        // The map's hover sound and music each start only when the matching SoundManager toggle is
        // on.
        if (SoundManager.soundOn)
        {
            GameObject.Find("soundHover").GetComponent<AudioSource>().Play();
        }
        if (SoundManager.musicOn)
        {
            GameObject.Find("musicMapa").GetComponent<AudioSource>().Play();
        }
        // If a LOADING object survived from the previous scene, its exit coroutine runs only when
        // oldPrev is GameScene. If no LOADING object exists, the loadingStuff prefab is
        // instantiated instead.
        if (GameObject.Find("LOADING") != null)
        {
            if (oldPrev == "GameScene")
            {
                StartCoroutine("LoadingAnimacijaIzlaz");
            }
        }
        else
        {
            GameObject standbyCamera = (GameObject)Instantiate(loadingStuff);
            // Renames the new instance to "Camera" in place of the clone name Unity gives
            // instantiated objects.
            standbyCamera.name = "Camera";
        }
        // An existing "Intro 1" object plays its "Intro izlaz" state; otherwise a new introUno
        // instance is created.
        if (GameObject.Find("Intro 1") != null)
        {
            GameObject.Find("Intro 1").Animator().Play("Intro izlaz");
        }
        else
        {
            Instantiate(introUno);
        }
        // Caches scene objects for use outside Awake. Each Find must succeed, because the
        // component lookups chained on them dereference the result.
        leteciTanjir = GameObject.Find("Mapa leteci tanjirBobby");
        glavaZaAnimiranje = GameObject.Find("Tanjir koska gore").GetComponent<Rigidbody>();
        levelInformationHolder = GameObject.Find("Interfejs Mapa_0");
        NivoiHolder = GameObject.Find("Nivoi");
        worldsHolder = GameObject.Find("Svetovi");
        SpaceHolder = GameObject.Find("Texture Mapa pozadina svemir");
        // aspectRatio is the screen height in pixels divided by 1.5 times the camera's
        // orthographic size. Example: a 1920-pixel-high screen with orthographicSize 5 gives 1920
        // / 7.5 = 256. Screen.height is an int, but the float divisor makes this a float division.
        aspectRatio = Screen.height / (GetComponent<Camera>().orthographicSize * 1.5f);

        // MALECKI plays "Malecki kulira" only when both sound and music are off.
        if (!SoundManager.soundOn && !SoundManager.musicOn)
        {
            GameObject.Find("MALECKI").GetComponent<Animator>().Play("Malecki kulira");
        }
        // Return to a world's level grid. loadSvetUcitavanje names the world to reopen, or holds
        // -1 for none. If that world's UnlockedMoreStars value is not 2, the grid is rebuilt when
        // a world is named. If the value is 2, the else branch at the end promotes it to 3 and
        // starts OtkljucajZvezde instead of rebuilding.
        if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") != 2)
        {
            if (loadSvetUcitavanje != -1)
            {
                // While inside a world, that world's map collider is disabled, and the left and
                // right buttons lose both their sprite and their collider.
                GameObject.Find("Mapa Svetovi_" + loadSvetUcitavanje).GetComponent<Collider>().enabled = false;
                GameObject.Find("ButtonLeft").SpriteRenderer().enabled = false;
                GameObject.Find("ButtonLeft").GetComponent<Collider>().enabled = false;
                GameObject.Find("ButtonRight").GetComponent<Collider>().enabled = false;
                GameObject.Find("ButtonRight").SpriteRenderer().enabled = false;
                // istarenZvezda is reset at the top of each pass, so the +3 offset from one level
                // does not leak into the next.
                int istarenZvezda = 0;

                // Rebuilds the 20 level buttons "nivo1" to "nivo20". Each pass sets the star
                // sprite and game-type sign from the chosen world's array, then reads that level's
                // table to pick the sign's icon.
                for (int i = 0; i < 20; i++)
                {
                    istarenZvezda = 0;
                    switch (loadSvetUcitavanje)
                    {
                        case 1:
                            // The sprite index is stars + 1, plus 3 when the level has exactly 1
                            // star and the world has any UnlockedMoreStars key. Examples: no key
                            // (-1) gives 0, 0 stars gives 1, 1 star gives 2 or 5, 2 stars gives 3,
                            // and 3 stars gives 4. The game-type sign shows only for levels whose
                            // key exists, that is, a value of 0 or more.
                            if (starsWorld1[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld1[i] + 1 + istarenZvezda];
                            if (starsWorld1[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;
                        // Cases 2–11 repeat case 1 with their own starsWorldN array. A
                        // loadSvetUcitavanje outside 1–11 matches no case and leaves the star
                        // sprites and signs as they were.
                        case 2:
                            if (starsWorld2[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld2[i] + 1 + istarenZvezda];
                            if (starsWorld2[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;
                        case 3:
                            if (starsWorld3[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld3[i] + 1 + istarenZvezda];
                            if (starsWorld3[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;
                        case 4:
                            if (starsWorld4[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld4[i] + 1 + istarenZvezda];
                            if (starsWorld4[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;
                        case 5:
                            if (starsWorld5[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld5[i] + 1 + istarenZvezda];
                            if (starsWorld5[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;
                        case 6:
                            if (starsWorld6[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld6[i] + 1 + istarenZvezda];
                            if (starsWorld6[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;
                        case 7:
                            if (starsWorld7[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld7[i] + 1 + istarenZvezda];
                            if (starsWorld7[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;
                        case 8:
                            if (starsWorld8[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld8[i] + 1 + istarenZvezda];
                            if (starsWorld8[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;
                        case 9:
                            if (starsWorld9[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld9[i] + 1 + istarenZvezda];
                            if (starsWorld9[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;
                        case 10:
                            if (starsWorld10[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld10[i] + 1 + istarenZvezda];
                            if (starsWorld10[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;
                        case 11:
                            if (starsWorld11[i] == 1 && PlayerPrefs.HasKey("world" + loadSvetUcitavanje + "UnlockedMoreStars"))
                            {
                                istarenZvezda = 3;
                            }
                            GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld11[i] + 1 + istarenZvezda];
                            if (starsWorld11[i] >= 0)
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true;
                            }
                            else
                            {
                                GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false;
                            }
                            break;




                    }
                    // Loads the level's table by global level number, (world − 1) × 20 + level.
                    // Example: world 3, i = 4 gives "Tables/TableLevel45".
                    tableLevel = Resources.Load("Tables/TableLevel" + ((loadSvetUcitavanje - 1) * 20 + (i + 1))) as TextAsset;
                    if (tableLevel == null)
                    {
                        // The first fallback loads "TableLevel" plus the world number, because
                        // (world − 1) + 1 is just the world, and sets numberOfLevel to 1. If that
                        // is also missing, TableLevel1 is loaded and numberOfWorld is set to 1.
                        // numberOfWorld is set again after the loop.
                        tableLevel = Resources.Load("Tables/TableLevel" + ((loadSvetUcitavanje - 1) + 1)) as TextAsset;
                        numberOfLevel = 1;
                        if (tableLevel == null)
                        {
                            tableLevel = Resources.Load("Tables/TableLevel" + (1)) as TextAsset;
                            numberOfWorld = 1;
                        }
                    }
                   // Table layout read here, one entry per line: a first number, table_type, an
                   // empty line, an optional "#count" line, table_type lines to skip, then the
                   // game-type name.
                   int level_index = 0;
                   string[] lines = tableLevel.text.Split('\n');
                   // The first line is parsed and the index moves past it. table_type keeps the
                   // second line's value, because the next statement overwrites the variable.
                   int table_type = int.Parse(lines[level_index++]);
                   table_type = int.Parse(lines[level_index++]);

                   level_index++; //empty line
                   int level_repeat_count = 1;

                   //Get level iteration number
                   if(lines[level_index].Contains("#")) {
                       // Drops the leading "#" and parses the rest. Example: "#3" gives a repeat
                       // count of 3, and the index moves on to the next line.
                       level_repeat_count = int.Parse(lines[level_index++].Remove(0, 1));
                   }

                   //Skip main background
                   level_index += table_type;
                   
                   // Reads the game-type name after skipping table_type lines. Example: lines "1",
                   // "2", "", "#2", "a", "b", "CollectInTurns" give table_type 2 and repeat count
                   // 2, skip "a" and "b", and read "CollectInTurns". The repeat count above 1 then
                   // turns it into "Multiple".
                   string game_type = lines[level_index++];
                   if (level_repeat_count > 1){
                       game_type = "Multiple";
                   }
                    
						 // The level label shows the global number. Example: world 3, i = 4 shows
						 // "45".
						 GameObject.Find("nivo" + (i + 1)).transform.FindChild("textnivo").gameObject.TextMesh().text = "" + ((i + 1) + ((loadSvetUcitavanje - 1) * 20));
						// Maps each game type to a sign icon, where the InTurns and InTime
						// variants share one: Score uses 0, Jelly 1, Collect 2, BringDown 3,
						// Rocket 4, Balance 5, Dig 6 and Multiple 7. tipoviIgara needs at least
						// eight entries.
						switch (game_type)
						{
							case "ScoreInTurns":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[0];
							break;
							
							case "ScoreInTime":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[0];
							break;
							
							case "BringDownInTurns":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[3];
							break;
							
							case "BringDownInTime":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[3];
							break;
							
							case "CollectInTurns":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[2];
							break;
							
							case "CollectInTime":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[2];
							break;
							
							case "JellyInTurns":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[1];
							break;
							
							case "JellyInTime":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[1];
							break;
							
							case "RocketInTurns":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[4];
							break;
							
							case "RocketInTime":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[4];
							break;
							
							case "BalanceInTurns":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[5];
							break;
							
							case "BalanceInTime":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[5];
							break;
							
							case "DigInTurns":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[6];
							break;
							
							case "DigInTime":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[6];
							break;
							
							case "Multiple":
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[7];
							break;
							
							// Any unrecognised name, including one with extra characters, falls
							// back to icon 0, the same as the Score types.
							default:
							GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[0];
							break;
						}
                }

                // Scrolls the world strip so the chosen world is in view, 6 units per world.
                // Example: world 4 puts worldsHolder at x = -18.
                worldsHolder.transform.position = new Vector3(-6 * (loadSvetUcitavanje - 1), 0, 0);
                // Each animation state's normalizedTime is set to 0.99 before Play, so playback
                // begins near the end of the clip. The back button, level panel, monitor and
                // clicked world thus appear almost at their end poses.
                GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].speed = 1;
                GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].normalizedTime = 0.99f;
                GameObject.Find("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");
                NivoiHolder.GetComponent<Animation>()["PojavljivanjeNivoa"].normalizedTime = 0.99f;
                NivoiHolder.GetComponent<Animation>().Play("PojavljivanjeNivoa");
                // Records the world being viewed: numberOfWorld is 1-based, currentWorld is
                // 0-based, and InsideWorld marks that the level grid is open.
                numberOfWorld = loadSvetUcitavanje;
                selectedWorld = GameObject.Find("Mapa Svetovi_" + loadSvetUcitavanje);
                currentWorld = numberOfWorld - 1;
                InsideWorld = true;
                GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].speed = 1;
                GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].normalizedTime = 0.99f;
                GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
                // The selected world's animations are stopped first, so "Svet kliknut" is the only
                // state left playing.
                selectedWorld.GetComponent<Animation>().Stop();
                selectedWorld.GetComponent<Animation>()["Svet kliknut"].speed = 1;
                selectedWorld.GetComponent<Animation>()["Svet kliknut"].normalizedTime = 0.99f;
                selectedWorld.GetComponent<Animation>().Play("Svet kliknut");
                // LevelIndicator0 is reset, then the chosen world's indicator, numbered world − 1,
                // is marked. For world 1 both lines hit the same object and the selected sprite
                // wins because it is assigned second.
                GameObject.Find("LevelIndicator0").GetComponent<SpriteRenderer>().sprite = notSelectedIndicator;
                GameObject.Find("LevelIndicator" + (loadSvetUcitavanje - 1)).GetComponent<SpriteRenderer>().sprite = selectedIndicator;
                // Clearing loadSvetUcitavanje makes this restore happen once; the next Awake sees
                // -1 unless it is set again before then.
                loadSvetUcitavanje = -1;
                leteciTanjir.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else
        {
            Debug.Log(2);
            // Reached when the named world's UnlockedMoreStars value is 2. It is saved as 3, so
            // this branch does not fire again for that world, and LoadStars will show "/60" for
            // it.
            if (PlayerPrefs.GetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars") == 2)
            {
                PlayerPrefs.SetInt("world" + loadSvetUcitavanje + "UnlockedMoreStars", 3);
                PlayerPrefs.Save();
            }
            // OtkljucajZvezde starts with animiranjeOtkljucavanja set to the named world. The
            // level grid is not rebuilt on this path.
            animiranjeOtkljucavanja = loadSvetUcitavanje;
            StartCoroutine("OtkljucajZvezde");
        }
    }

    /// <summary>
    /// Can be called repeatedly, because it reallocates all eleven 20-entry arrays and zeroes every
    /// total first. Without the reset, each of the three calls in Awake would add onto the previous
    /// totals.
    /// </summary>
    void LoadStars()
    {
        starsWorld1 = new int[20];
        starsWorld2 = new int[20];
        starsWorld3 = new int[20];
        starsWorld4 = new int[20];
        starsWorld5 = new int[20];
        starsWorld6 = new int[20];
        starsWorld7 = new int[20];
        starsWorld8 = new int[20];
        starsWorld9 = new int[20];
        starsWorld10 = new int[20];
        starsWorld11 = new int[20];

        totalStars1 = totalStars2 = totalStars3 = totalStars4 = totalStars5 = totalStars6 = totalStars7 = totalStars8 = totalStars9 = totalStars10 = totalStars11 = 0;

        // For world 1, a present "world1starN" key stores its value and adds it to the total. A
        // missing key stores -1, which marks the level as not yet open and is not added. Example:
        // star1 = 3, star2 = 1 and no other keys give [3, 1, -1, …] and totalStars1 = 4.
        for (int i = 0; i < 20; i++)
        {
            if (PlayerPrefs.HasKey("world1star" + (i + 1)))
            {
                starsWorld1[i] = PlayerPrefs.GetInt("world1star" + (i + 1));
                totalStars1 += starsWorld1[i];
            }
            else
            {
                starsWorld1[i] = -1;
            }
        }
        Debug.Log("world1star##" + totalStars1);
        // For worlds 2–11, a world with its unlock key but no star1 key gets star1 written as 0
        // and saved on the first pass, before that key is read. Level 1 of a just-unlocked world
        // therefore reads 0 instead of -1. Later passes repeat the test but find the key present.
        for (int j = 0; j < 20; j++)
        {
            if (PlayerPrefs.HasKey("world2Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world2star1"))
                {
                    PlayerPrefs.SetInt("world2star1", 0);
                    PlayerPrefs.Save();
                }
            }
            // Same rule as world 1: a present key contributes its value, and a missing key stores
            // -1 and adds nothing.
            if (PlayerPrefs.HasKey("world2star" + (j + 1)))
            {
                starsWorld2[j] = PlayerPrefs.GetInt("world2star" + (j + 1));
                totalStars2 += starsWorld2[j];
            }
            else
            {
                starsWorld2[j] = -1;
            }
        }
        // World 3 follows the world 2 pattern with its own unlock and star keys.
        for (int j = 0; j < 20; j++)
        {
            if (PlayerPrefs.HasKey("world3Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world3star1"))
                {
                    PlayerPrefs.SetInt("world3star1", 0);
                    PlayerPrefs.Save();
                }
            }
            if (PlayerPrefs.HasKey("world3star" + (j + 1)))
            {
                starsWorld3[j] = PlayerPrefs.GetInt("world3star" + (j + 1));
                totalStars3 += starsWorld3[j];
            }
            else
            {
                starsWorld3[j] = -1;
            }
        }
        // World 4 follows the world 2 pattern.
        for (int j = 0; j < 20; j++)
        {
            if (PlayerPrefs.HasKey("world4Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world4star1"))
                {
                    PlayerPrefs.SetInt("world4star1", 0);
                    PlayerPrefs.Save();
                }
            }

            if (PlayerPrefs.HasKey("world4star" + (j + 1)))
            {
                starsWorld4[j] = PlayerPrefs.GetInt("world4star" + (j + 1));
                totalStars4 += starsWorld4[j];
            }
            else
            {
                starsWorld4[j] = -1;
            }
        }
        // World 5 follows the world 2 pattern.
        for (int j = 0; j < 20; j++)
        {
            if (PlayerPrefs.HasKey("world5Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world5star1"))
                {
                    PlayerPrefs.SetInt("world5star1", 0);
                    PlayerPrefs.Save();
                }
            }
            if (PlayerPrefs.HasKey("world5star" + (j + 1)))
            {
                starsWorld5[j] = PlayerPrefs.GetInt("world5star" + (j + 1));
                totalStars5 += starsWorld5[j];
            }
            else
            {
                starsWorld5[j] = -1;
            }
        }
        // World 6 follows the world 2 pattern.
        for (int j = 0; j < 20; j++)
        {
            if (PlayerPrefs.HasKey("world6Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world6star1"))
                {
                    PlayerPrefs.SetInt("world6star1", 0);
                    PlayerPrefs.Save();
                }
            }
            if (PlayerPrefs.HasKey("world6star" + (j + 1)))
            {
                starsWorld6[j] = PlayerPrefs.GetInt("world6star" + (j + 1));
                totalStars6 += starsWorld6[j];
            }
            else
            {
                starsWorld6[j] = -1;
            }
        }
        // World 7 follows the world 2 pattern.
        for (int j = 0; j < 20; j++)
        {
            if (PlayerPrefs.HasKey("world7Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world7star1"))
                {
                    PlayerPrefs.SetInt("world7star1", 0);
                    PlayerPrefs.Save();
                }
            }
            if (PlayerPrefs.HasKey("world7star" + (j + 1)))
            {
                starsWorld7[j] = PlayerPrefs.GetInt("world7star" + (j + 1));
                totalStars7 += starsWorld7[j];
            }
            else
            {
                starsWorld7[j] = -1;
            }
        }
        // World 8 follows the world 2 pattern.
        for (int j = 0; j < 20; j++)
        {
            if (PlayerPrefs.HasKey("world8Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world8star1"))
                {
                    PlayerPrefs.SetInt("world8star1", 0);
                    PlayerPrefs.Save();
                }
            }
            if (PlayerPrefs.HasKey("world8star" + (j + 1)))
            {
                starsWorld8[j] = PlayerPrefs.GetInt("world8star" + (j + 1));
                totalStars8 += starsWorld8[j];
            }
            else
            {
                starsWorld8[j] = -1;
            }
        }
        // World 9 follows the world 2 pattern.
        for (int j = 0; j < 20; j++)
        {
            if (PlayerPrefs.HasKey("world9Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world9star1"))
                {
                    PlayerPrefs.SetInt("world9star1", 0);
                    PlayerPrefs.Save();
                }
            }
            if (PlayerPrefs.HasKey("world9star" + (j + 1)))
            {
                starsWorld9[j] = PlayerPrefs.GetInt("world9star" + (j + 1));
                totalStars9 += starsWorld9[j];
            }
            else
            {
                starsWorld9[j] = -1;
            }
        }
        // World 10 follows the world 2 pattern.
        for (int j = 0; j < 20; j++)
        {
            if (PlayerPrefs.HasKey("world10Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world10star1"))
                {
                    PlayerPrefs.SetInt("world10star1", 0);
                    PlayerPrefs.Save();
                }
            }
            if (PlayerPrefs.HasKey("world10star" + (j + 1)))
            {
                starsWorld10[j] = PlayerPrefs.GetInt("world10star" + (j + 1));
                totalStars10 += starsWorld10[j];
            }
            else
            {
                starsWorld10[j] = -1;
            }
        }
        // World 11 follows the world 2 pattern.
        for (int j = 0; j < 20; j++)
        {
            if (PlayerPrefs.HasKey("world11Unlocked"))
            {
                if (!PlayerPrefs.HasKey("world11star1"))
                {
                    PlayerPrefs.SetInt("world11star1", 0);
                    PlayerPrefs.Save();
                }
            }
            if (PlayerPrefs.HasKey("world11star" + (j + 1)))
            {
                starsWorld11[j] = PlayerPrefs.GetInt("world11star" + (j + 1));
                totalStars11 += starsWorld11[j];
            }
            else
            {
                starsWorld11[j] = -1;
            }
        }
        // The grand total is the sum of the eleven per-world totals, each built only from present
        // keys. Awake's thresholds are tested against this value.
        totalStars = totalStars1 + totalStars2 + totalStars3 + totalStars4 + totalStars5 + totalStars6 + totalStars7 + totalStars8 + totalStars9 + totalStars10 + totalStars11;
        // 660 is eleven times the per-world "/60" shown below.
        GameObject.Find("zvezdceUkupnoL").TextMesh().text = totalStars + "/660";
        GameObject.Find("zvezdceUkupnoL").TextMesh().AdjustFontSize(false, (LanguageManager.chosenLanguage == "_jp" ? false : true), true);
        // Each world counter shows "/60" only when that world's UnlockedMoreStars value is exactly
        // 3, and "/20" otherwise, including when the key is missing. Example: totalStars1 = 14
        // with no such key shows "14/20".
        GameObject.Find("skupljeneZvezde1").TextMesh().text = totalStars1 + (PlayerPrefs.GetInt("world" + 1 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        // The first child gets the same string. Transform.GetChild(0) throws if the counter object
        // has no child.
        GameObject.Find("skupljeneZvezde1").transform.GetChild(0).TextMesh().text = totalStars1 + (PlayerPrefs.GetInt("world" + 1 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde2").TextMesh().text = totalStars2 + (PlayerPrefs.GetInt("world" + 2 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde2").transform.GetChild(0).TextMesh().text = totalStars2 + (PlayerPrefs.GetInt("world" + 2 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde3").TextMesh().text = totalStars3 + (PlayerPrefs.GetInt("world" + 3 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde3").transform.GetChild(0).TextMesh().text = totalStars3 + (PlayerPrefs.GetInt("world" + 3 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde4").TextMesh().text = totalStars4 + (PlayerPrefs.GetInt("world" + 4 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde4").transform.GetChild(0).TextMesh().text = totalStars4 + (PlayerPrefs.GetInt("world" + 4 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde5").TextMesh().text = totalStars5 + (PlayerPrefs.GetInt("world" + 5 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde5").transform.GetChild(0).TextMesh().text = totalStars5 + (PlayerPrefs.GetInt("world" + 5 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde6").TextMesh().text = totalStars6 + (PlayerPrefs.GetInt("world" + 6 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde6").transform.GetChild(0).TextMesh().text = totalStars6 + (PlayerPrefs.GetInt("world" + 6 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde7").TextMesh().text = totalStars7 + (PlayerPrefs.GetInt("world" + 7 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde7").transform.GetChild(0).TextMesh().text = totalStars7 + (PlayerPrefs.GetInt("world" + 7 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde8").TextMesh().text = totalStars8 + (PlayerPrefs.GetInt("world" + 8 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde8").transform.GetChild(0).TextMesh().text = totalStars8 + (PlayerPrefs.GetInt("world" + 8 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde9").TextMesh().text = totalStars9 + (PlayerPrefs.GetInt("world" + 9 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde9").transform.GetChild(0).TextMesh().text = totalStars9 + (PlayerPrefs.GetInt("world" + 9 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde10").TextMesh().text = totalStars10 + (PlayerPrefs.GetInt("world" + 10 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde10").transform.GetChild(0).TextMesh().text = totalStars10 + (PlayerPrefs.GetInt("world" + 10 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde11").TextMesh().text = totalStars11 + (PlayerPrefs.GetInt("world" + 11 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
        GameObject.Find("skupljeneZvezde11").transform.GetChild(0).TextMesh().text = totalStars11 + (PlayerPrefs.GetInt("world" + 11 + "UnlockedMoreStars") != 3 ? "/20" : "/60");
    }
}
