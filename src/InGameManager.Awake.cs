/*
 * Prepares a level scene each time this component wakes. It resets per-level counters and flags,
 * shows or hides the three power-up holders, and makes sure a language manager and a life manager
 * exist. It then writes localized text, font and material into each named label. After that it
 * caches audio sources, particle systems, animators and time text meshes by name. It chooses
 * between the next-level intro, the loading exit animation or a new loading object, and last it
 * allocates the board arrays and builds the board through InicijalizujTablu. Every lookup uses an
 * exact GameObject name, so scene objects and these strings must match.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class InGameManager : MonoBehaviour {

	/// <summary>
	/// Unity calls Awake once per instance when the scene loads, before Start runs on objects
	/// loaded with it. Fields set here are therefore ready before any Start method reads them. Any
	/// inspector value for a field assigned below is overwritten here on every load.
	/// </summary>
	void Awake () {
        // Each load starts with a new, empty list of GemScript entries, so entries from an earlier
        // level are not carried into this one.
        brojLopticaKojeSeKrecu = new List<GemScript>();

        
        // Both end-of-move references are set to null on every load, so no value left from an
        // earlier level stays attached when this one begins.
        EndOfMove = null;
        EndOfMoveRocket = null;

        
        // Incremented on every Awake and never reset in this method, so it counts how many times
        // this component has started a level.
        levelInRow++;
        // The level index is 20 per world plus the level number. World 1 level 1 gives 0 + 1 = 1,
        // and world 2 level 3 gives 20 + 3 = 23. Any result above 0 writes KillPower as 1 and
        // shows the kill holder. Only a result of 0 or less, such as world 1 level 0, hides it.
        // The shuffle and make holders below use the identical test, so all three are shown or
        // hidden together.
        if (20 * (LoadWorld - 1) + LoadLevel > 0) {
            PlayerPrefs.SetInt("KillPower", 1);
            HolderKill.SetActive(true);
        }
        else {
            // Hiding the holder does not delete the saved KillPower key, so a value written on an
            // earlier load stays in PlayerPrefs.
            HolderKill.SetActive(false);
        }
        // This is the same threshold as above. ShufflePower is written as 1 each time the test
        // passes and is not cleared when it fails.
        if (20 * (LoadWorld - 1) + LoadLevel > 0)
        {
            PlayerPrefs.SetInt("ShufflePower", 1);
            HolderShuffle.SetActive(true);
        }
        else
        {
            HolderShuffle.SetActive(false);
        }
        // MakePower follows the same rule. A failed test hides the holder but leaves any earlier
        // saved PlayerPrefs value untouched.
        if (20 * (LoadWorld - 1) + LoadLevel > 0)
        {
            PlayerPrefs.SetInt("MakePower", 1);
            HolderMake.SetActive(true);
        }
        else
        {
            HolderMake.SetActive(false);
        }


        // Fixed values written on every Awake, replacing whatever the inspector or a previous
        // level left in these two fields.
        brzinaPada = 13.2f;
        brzinaRokade = 6F;

        // The language manager is created from Resources only when no object with that exact name
        // exists. Instantiate runs the new object's Awake before returning, so any setup there
        // happens before the labels below read LanguageManager values. Instantiate names the copy
        // with a (Clone) suffix, so later lookups by the plain name only match it if something
        // renames it.
        if (GameObject.Find("LanguageManager") == null)
        {
            Instantiate(Resources.Load("LanguageManager") as GameObject);
        }


        // Each label is found by exact name. GameObject.Find returns only active objects, so a
        // missing, renamed or inactive label makes the chained call throw a
        // NullReferenceException. The rest of Awake, including board setup, then never runs. For
        // these labels the text is assigned first and AdjustFontSize is called second.
        GameObject.Find("PousedLife").TextMesh().text = LanguageManager.outOfLivesText;
        // The second argument is just chosenLanguage != "_jp", so it is false for "_jp" and true
        // for every other language code. The first argument is true for most labels. It is false
        // for ContinueText, endText, getLifeText, NoTnxText and WatchVideoText.
        GameObject.Find("PousedLife").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("RestartLife").TextMesh().text = LanguageManager.nextLifeText;
        GameObject.Find("RestartLife").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);

        // Poused gets pausedText, while PousedLife above gets outOfLivesText. These are two
        // separate labels with different strings.
        GameObject.Find("Poused").TextMesh().text = LanguageManager.pausedText;
        GameObject.Find("Poused").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);

        GameObject.Find("Restart").TextMesh().text = LanguageManager.restartText;
        GameObject.Find("Restart").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);

        // RestartP and RestartR reuse restartText, the same string as Restart. Each is a separate
        // scene object, so each needs its own assignment and sizing call.
        GameObject.Find("RestartP").TextMesh().text = LanguageManager.restartText;
        GameObject.Find("RestartP").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
       
        GameObject.Find("RestartR").TextMesh().text = LanguageManager.restartText;
        GameObject.Find("RestartR").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);

        // MenuR, MenuP and Menu all show menuText. As with the restart labels, adding another menu
        // copy means adding another pair of lines here.
        GameObject.Find("MenuR").TextMesh().text = LanguageManager.menuText;
        GameObject.Find("MenuR").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("MenuP").TextMesh().text = LanguageManager.menuText;
        GameObject.Find("MenuP").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("Menu").TextMesh().text = LanguageManager.menuText;
        GameObject.Find("Menu").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);

        // NextP gets nextText. Its font is swapped later in the language branches, after this text
        // and sizing have already been applied.
        GameObject.Find("NextP").TextMesh().text = LanguageManager.nextText;
        GameObject.Find("NextP").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);

        // Two passed labels and two failed labels each receive the same string. Each pair is two
        // objects, so both members are set one by one.
        GameObject.Find("MISHION resultP").TextMesh().text = LanguageManager.levelPassedText;
        GameObject.Find("MISHION resultP").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("MISHION resultP2").TextMesh().text = LanguageManager.levelPassedText;
        GameObject.Find("MISHION resultP2").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("MISHION resultF").TextMesh().text = LanguageManager.levelFailedText;
        GameObject.Find("MISHION resultF").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("MISHION resultF2").TextMesh().text = LanguageManager.levelFailedText;
        GameObject.Find("MISHION resultF2").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);

        // ContinueText and endText pass false as the first AdjustFontSize argument, unlike the
        // labels before them.
        GameObject.Find("ContinueText").TextMesh().text = LanguageManager.continueText;
        GameObject.Find("ContinueText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);

        GameObject.Find("endText").TextMesh().text = LanguageManager.endGameText;
        GameObject.Find("endText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);

        // tuttText and tutText are different objects. Only tuttText gets text in this method,
        // while both get fonts in the branches below.
        GameObject.Find("tuttText").TextMesh().text = LanguageManager.tutorialText;
        GameObject.Find("tuttText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);

        // The three font branches run only when an object named exactly LanguageManager is found.
        // Every label in them fetches the manager's component again through a fresh Find.
        if (GameObject.Find("LanguageManager") != null)
        {
            if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
            {
                // Languages listed in badLanguages2 switch these labels to koreanFont. Font and
                // renderer material are set together because a TextMesh draws through its
                // renderer's material, which must carry the font's glyph texture. Changing only
                // the font would draw glyphs from the old texture.
                GameObject.Find("ScoreFail").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("ScoreFail").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("ScorePass").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("ScorePass").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("MenuR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("MenuR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("tuttText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("tuttText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("MenuP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("MenuP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("Menu").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("Menu").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("RestartR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("RestartR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("RestartP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("RestartP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("Poused").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("Poused").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("Restart").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("Restart").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;


                GameObject.Find("PousedLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("PousedLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("RestartLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("RestartLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;


                // Goal, Goal2, TypeOfGame, TypeOfGame2 and tutText get a font here but no text
                // anywhere in this method.
                GameObject.Find("Goal").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("Goal").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;


                GameObject.Find("Goal2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("Goal2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;


                GameObject.Find("TypeOfGame").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("TypeOfGame").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;


                GameObject.Find("TypeOfGame2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("tutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("tutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;


                GameObject.Find("NextP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("NextP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;


                GameObject.Find("MISHION resultP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("MISHION resultP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;


                GameObject.Find("MISHION resultP2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("MISHION resultP2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;


                GameObject.Find("MISHION resultF").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("MISHION resultF").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("MISHION resultF2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("MISHION resultF2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                // outOfMovesText and longOutOfMovesText get a font here. Their text is not
                // assigned in this method; they only receive the funk message further down.
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("longOutOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("longOutOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("ContinueText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("ContinueText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("endText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("endText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                // rateText and rateButtonText receive their font here, before their text and
                // sizing are set after the branches end.
                GameObject.Find("rateText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("rateText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("rateButtonText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("rateButtonText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("killText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("killText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("getLifeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("getLifeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                GameObject.Find("NoTnxText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("NoTnxText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
            }
            // This branch switches languages in badLanguages to fallBackFont. The tests are
            // independent ifs, not else-ifs, so a code found in both lists ends with fallBackFont.
            // A "_alien" code in the next block would then override either font.
            if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
            {
                GameObject.Find("ScoreFail").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("ScoreFail").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("ScorePass").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("ScorePass").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("MenuR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("MenuR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("tuttText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("tuttText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("MenuP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("MenuP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("Menu").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("Menu").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("RestartR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("RestartR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("RestartP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("RestartP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("Poused").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("Poused").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("Restart").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("Restart").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;


                GameObject.Find("PousedLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("PousedLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("RestartLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("RestartLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;


                GameObject.Find("Goal").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("Goal").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;


                GameObject.Find("Goal2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("Goal2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;


                GameObject.Find("TypeOfGame").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("TypeOfGame").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;


                GameObject.Find("TypeOfGame2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("tutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("tutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;


                GameObject.Find("NextP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("NextP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;


                GameObject.Find("MISHION resultP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("MISHION resultP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;


                GameObject.Find("MISHION resultP2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("MISHION resultP2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;


                GameObject.Find("MISHION resultF").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("MISHION resultF").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("MISHION resultF2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("MISHION resultF2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("rateText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("rateText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("rateButtonText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("rateButtonText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("ContinueText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("ContinueText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("endText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("endText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("longOutOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("longOutOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("killText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("killText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("getLifeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("getLifeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                GameObject.Find("NoTnxText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("NoTnxText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
            }
            // Only the "_alien" code selects ludFont. All three branches change the same labels,
            // so a new label that needs a font swap must be added to each branch. It also needs
            // adding to the separate time-text blocks further down.
            if (LanguageManager.chosenLanguage == "_alien")
            {
                GameObject.Find("ScoreFail").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("ScoreFail").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("ScorePass").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("ScorePass").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("MenuR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("MenuR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("tuttText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("tuttText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("MenuP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("MenuP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("Menu").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("Menu").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("RestartR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("RestartR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("RestartP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("RestartP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("Poused").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("Poused").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("Restart").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("Restart").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;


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

                GameObject.Find("tutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("tutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;


                GameObject.Find("NextP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("NextP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;


                GameObject.Find("MISHION resultP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("MISHION resultP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;


                GameObject.Find("MISHION resultP2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("MISHION resultP2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;


                GameObject.Find("MISHION resultF").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("MISHION resultF").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("MISHION resultF2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("MISHION resultF2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;


                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("longOutOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("longOutOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("rateText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("rateText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("rateButtonText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("rateButtonText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("ContinueText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("ContinueText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("endText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("endText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("killText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("killText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("getLifeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("getLifeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                GameObject.Find("NoTnxText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("NoTnxText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
            }

        }

        // These four labels get their text and AdjustFontSize only after the font branches. The
        // earlier labels got theirs before any font swap. Moving a label between the two groups
        // changes which font is in place when AdjustFontSize runs.
        GameObject.Find("killText").TextMesh().text = LanguageManager.killPowerText;
        GameObject.Find("killText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);

        GameObject.Find("rateText").TextMesh().text = LanguageManager.doYouLikeText;
        GameObject.Find("rateText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("rateButtonText").TextMesh().text = LanguageManager.rateText;
        GameObject.Find("rateButtonText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("getLifeText").TextMesh().text = LanguageManager.getLifeText;
        // getLifeText passes false as the first AdjustFontSize argument, like ContinueText and
        // endText.
        GameObject.Find("getLifeText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
   
        
        // SendMessage calls a method named funk on every script attached to the object, and by
        // default logs an error if none has one. getLifeText receives it after its text is set.
        // NoTnxText receives it on the next line, before its text is replaced.
        GameObject.Find("getLifeText").SendMessage("funk");
        GameObject.Find("NoTnxText").SendMessage("funk");
        GameObject.Find("NoTnxText").TextMesh().text = LanguageManager.notHvalaText;
        GameObject.Find("NoTnxText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);


        
        // WatchVideoText copies font and material from NoTnxText instead of having its own
        // language branch. It ends up with whichever font NoTnxText holds after the swaps above,
        // or the scene default if no branch ran. This copy must stay after those branches.
        GameObject.Find("WatchVideoText").TextMesh().font = GameObject.Find("NoTnxText").TextMesh().font;
        GameObject.Find("WatchVideoText").GetComponent<Renderer>().material = GameObject.Find("NoTnxText").GetComponent<Renderer>().material;
        GameObject.Find("WatchVideoText").TextMesh().text = LanguageManager.watchVideoText;
        GameObject.Find("WatchVideoText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("WatchVideoText").SendMessage("funk");

        // WatchVideoLongText follows the same copy, text, size, funk order. Unlike WatchVideoText,
        // it passes true as the first AdjustFontSize argument.
        GameObject.Find("WatchVideoLongText").TextMesh().font = GameObject.Find("NoTnxText").TextMesh().font;
        GameObject.Find("WatchVideoLongText").GetComponent<Renderer>().material = GameObject.Find("NoTnxText").GetComponent<Renderer>().material;
        GameObject.Find("WatchVideoLongText").TextMesh().text = LanguageManager.watchVideoLongText;
        GameObject.Find("WatchVideoLongText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("WatchVideoLongText").SendMessage("funk");

        // These four labels get funk last, after their fonts were set. outOfMovesText and
        // longOutOfMovesText keep whatever text the scene gave them.
        GameObject.Find("ContinueText").SendMessage("funk");
        GameObject.Find("endText").SendMessage("funk");
        GameObject.Find("outOfMovesText").SendMessage("funk");
        GameObject.Find("longOutOfMovesText").SendMessage("funk");


        // The key is built as "world" + number + "UnlockedMoreStars", so world 2 gives
        // world2UnlockedMoreStars. Only the key's presence counts, not its stored value. The same
        // key also limits startStars further down.
        if (PlayerPrefs.HasKey("world" + LoadWorld + "UnlockedMoreStars"))
        {
            GameObject.Find("Mesto za zvezdu").SpriteRenderer().sprite = Zvezde3;
        }

        // Looks for an object named LifeManager. If none exists, it instantiates the
        // LifeManagerAndroid prefab, whose copy is named LifeManagerAndroid(Clone) unless
        // something renames it. In both branches the object ends at the same fixed world position.
        if (GameObject.Find("LifeManager") == null)
        {
            GameObject lm1 = Instantiate(Resources.Load("LifeManagerAndroid") as GameObject);
            lm1.transform.position = new Vector3(-13.22245F, 22.89205F, 0);
        }
        else
        {
            GameObject.Find("LifeManager").transform.position = new Vector3(-13.22245F, 22.89205F, 0);
        }


        // Each sound is cached once here from a same-named object. Combo 1 has two sources, read
        // from the objects whose names end in True and False. A missing or inactive object makes
        // Find return null, and the GetComponent call then throws.
        soundLoadingOdlazi = GameObject.Find("soundLoadingOdlazi").GetComponent<AudioSource>();
        soundLoading = GameObject.Find("soundLoading").GetComponent<AudioSource>();
        soundConnect3Combo1 = GameObject.Find("soundConnect3Combo1True").GetComponent<AudioSource>();
        soundConnect3Combo1v2 = GameObject.Find("soundConnect3Combo1False").GetComponent<AudioSource>();
        soundConnect3Combo2 = GameObject.Find("soundConnect3Combo2").GetComponent<AudioSource>();
        soundConnect3Combo3 = GameObject.Find("soundConnect3Combo3").GetComponent<AudioSource>();
        soundConnect3Combo4 = GameObject.Find("soundConnect3Combo4").GetComponent<AudioSource>();
        soundConnect3Combo5 = GameObject.Find("soundConnect3Combo5").GetComponent<AudioSource>();
        soundDestroyBomb = GameObject.Find("soundDestroyBomb").GetComponent<AudioSource>();
        soundDestroyFrozen = GameObject.Find("soundDestroyFrozen").GetComponent<AudioSource>();
        soundDestroyInfected = GameObject.Find("soundDestroyInfected").GetComponent<AudioSource>();
        soundDestroyStone = GameObject.Find("soundDestroyStone").GetComponent<AudioSource>();
        soundDestroyStriped = GameObject.Find("soundDestroyStriped").GetComponent<AudioSource>();
        soundDestroySuper = GameObject.Find("soundDestroySuper").GetComponent<AudioSource>();
        soundExcellent = GameObject.Find("soundExcellent").GetComponent<AudioSource>();
        soundBombAndBomb = GameObject.Find("soundBombAndBomb").GetComponent<AudioSource>();
        soundBombAndSuper = GameObject.Find("soundBombAndSuper").GetComponent<AudioSource>();
        soundStripedAndBomb = GameObject.Find("soundStripedAndBomb").GetComponent<AudioSource>();
        soundStripedAndStriped = GameObject.Find("soundStripedAndStriped").GetComponent<AudioSource>();
        soundStripedAndSuper = GameObject.Find("soundStripedAndSuper").GetComponent<AudioSource>();
        soundSuperAndSuper = GameObject.Find("soundSuperAndSuper").GetComponent<AudioSource>();
        soundMakeBomb = GameObject.Find("soundMakeBomb").GetComponent<AudioSource>();
        soundMakeInfected = GameObject.Find("soundMakeInfected").GetComponent<AudioSource>();
        soundMakeStriped = GameObject.Find("soundMakeStriped").GetComponent<AudioSource>();
        soundMakeSuper = GameObject.Find("soundMakeSuper").GetComponent<AudioSource>();
        soundMarvellous = GameObject.Find("soundMarvellous").GetComponent<AudioSource>();
        soundReplaceWrong = GameObject.Find("soundReplaceWrong").GetComponent<AudioSource>();
        soundSweet = GameObject.Find("soundSweet").GetComponent<AudioSource>();
        soundTerrific = GameObject.Find("soundTerrific").GetComponent<AudioSource>();


        // The timer and move counters start from the level's configured start values. Score starts
        // at 0, and endOfGame is cleared so the new level can be played.
        secondsSoFar = startSeconds;

        // A new, empty list of positions on each load, so positions stored during a previous level
        // are dropped.
        pozicijeZaKamenPartikle = new List<Vector3>();


        // Switches the music choice. A value of 1 becomes 2, and any other value, including 2 or
        // an unset 0, becomes 1.
        if (whatMusic == 1)
        {
            whatMusic = 2;
        }
        else
        {
            whatMusic = 1;
        }

        movesSoFar = startMoves;
        score = 0;

        endOfGame = false;

        // Caches the transform of iviceHolder. That object must exist and be active when Awake
        // runs.
        iviceDonjeParent = GameObject.Find("iviceHolder").transform;


        // Stores the current scene name in StartScreenScript.previousLevel.
        // Application.loadedLevelName returns the name of the scene most recently loaded.
        StartScreenScript.previousLevel = Application.loadedLevelName;

        // A startStars of -1 means no value was supplied, so it is derived from the saved star
        // count plus one and then clamped. Saved 0 or no key gives 1. Saved 2 gives 3 only if the
        // world's UnlockedMoreStars key exists, otherwise 1. Saved 3 gives 4, which falls back to
        // 1. A negative save such as -4 gives -3, which is raised to 1.
        if (startStars == -1)
        {
            startStars = PlayerPrefs.GetInt("world" + LoadWorld + "star" + LoadLevel) + 1;
            if (startStars <= 0)
            {
                startStars = 1;
            }
            // After the clamp above, startStars is at least 1, so this test depends only on the
            // unlock key. Without the key, every level starts at 1.
            if (startStars >= 1 && !PlayerPrefs.HasKey("world" + LoadWorld + "UnlockedMoreStars"))
            {
                startStars = 1;
            }
            if (startStars > 3)
            {
                startStars = 1;
            }
        }
        // NextLevel selects the next-level path. Intro2Wait is invoked by name after 0.5 seconds
        // of scaled time, NextLevel is cleared so the path runs once, and waitForNext is set.
        // Otherwise, an existing LOADING object starts the LoadingAnimacijaIzlaz coroutine. With
        // neither, a new loadingStuff copy is created.
        if (NextLevel)
        {
            if(startStars == 1 && LoadWorld == 1 && LoadLevel < 7  && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel)){
            }
            Invoke("Intro2Wait", 0.5F);
            NextLevel = false;

            waitForNext = true;
        }
        else if (GameObject.Find("LOADING") != null)
        {


            // StartCoroutine with a string looks up the IEnumerator method by name on this
            // component. Renaming that method fails only at run time, not at compile time.
            if (!NextLevel) StartCoroutine("LoadingAnimacijaIzlaz");
        }
        else
        {
            // The loading copy is renamed Camera, which is the name looked up later in this method
            // to place the top-left buttons. It is marked DontDestroyOnLoad, so it survives the
            // next scene load.
            GameObject loadingStuffInGame = (GameObject)Instantiate(loadingStuff);
            loadingStuffInGame.name = "Camera";
            DontDestroyOnLoad(loadingStuffInGame);


        }

        // Instantiate adds the (Clone) suffix to its copy, so this name check stops a second
        // Intro2 copy from being created while one exists.
        if (GameObject.Find("Intro2(Clone)") == null)
        {
            Instantiate(intro2);
        }


        // Button sprites are only ever switched to the off sprites here. When a setting is on, the
        // sprite from the scene is left as it is.
        if (!SoundManager.soundOn)
        {

            GameObject.Find("ButtonSound").GetComponent<SpriteRenderer>().sprite = soundOffSprite;
        }
        if (!SoundManager.musicOn)
        {

            GameObject.Find("ButtonMusic").GetComponent<SpriteRenderer>().sprite = musicOffSprite;
            // Only when music and sound are both off does the MALECKIp animator jump straight into
            // the Malecki kulira state.
            if (!SoundManager.soundOn)
            {
                GameObject.Find("MALECKIp").GetComponent<Animator>().Play("Malecki kulira");
            }
        }


        // Caches the pause UI root. It must be active at this moment for Find to return it.
        pauzaHolder = GameObject.Find("Interfejs Gameplay_pauza");


        // Places the top-left button holder at the upper-left corner of an orthographic camera's
        // view. The x offset is minus aspect times orthographicSize, and the y offset is
        // orthographicSize. With size 5 and aspect 16/9, the offset is about (-8.89, 5, 0).
        GameObject cameraObject = GameObject.Find("Camera");
        GameObject.Find("ButtonsTopLeftHolder").transform.position = cameraObject.transform.position + new Vector3((-cameraObject.GetComponent<Camera>().aspect) * cameraObject.GetComponent<Camera>().orthographicSize, cameraObject.GetComponent<Camera>().orthographicSize, 0F);

        // The animator, the combo sprite renderer and the particle systems below are each cached
        // once here.
        listicZaPoteze = GameObject.Find("Crveni Alarm telo").GetComponent<Animator>();
        comboSpriteRenderer = GameObject.Find("Sweet_0").GetComponent<SpriteRenderer>();

        // Asks for 60 frames per second. Some platforms cap or override this request, for example
        // when vSync is on.
        Application.targetFrameRate = 60;


        bljesakCrnaUbija = GameObject.Find("Efekti bljesak crna kad pukne").GetComponent<ParticleSystem>();

        bljesak = GameObject.Find("Efekti bljesak 1").GetComponent<ParticleSystem>();
        bljesakSpecijalna = GameObject.Find("Efekti bljesak 1.2").GetComponent<ParticleSystem>();
        bljesakBomba = GameObject.Find("Efekti bljesak 1.3").GetComponent<ParticleSystem>();
        bljesakPoeni = GameObject.Find("Efekti bljesak POENI").GetComponent<ParticleSystem>();
        bljesakKamenPuca = GameObject.Find("Efekti kamen puca").GetComponent<ParticleSystem>();

        // The horizontal and vertical flash systems come in three numbered pairs, each held in its
        // own field. Each pair's scene objects must keep the matching number suffix.
        bljesakHorizontalna1 = GameObject.Find("Efekti bljesak horizontala1").GetComponent<ParticleSystem>();
        bljesakVertikalna1 = GameObject.Find("Efekti bljesak vertikala1").GetComponent<ParticleSystem>();

        bljesakHorizontalna2 = GameObject.Find("Efekti bljesak horizontala2").GetComponent<ParticleSystem>();
        bljesakVertikalna2 = GameObject.Find("Efekti bljesak vertikala2").GetComponent<ParticleSystem>();

        bljesakHorizontalna3 = GameObject.Find("Efekti bljesak horizontala3").GetComponent<ParticleSystem>();
        bljesakVertikalna3 = GameObject.Find("Efekti bljesak vertikala3").GetComponent<ParticleSystem>();


        // With multi-touch off, input reports only one touch at a time.
        Input.multiTouchEnabled = false;

        lopticeHolder = GameObject.Find("lopticeHolder").transform;

        // Four time text meshes are cached, and each is given the language font separately. Here
        // badLanguages is tested before badLanguages2, the reverse of the label branches. A code
        // in both lists therefore ends with koreanFont on these texts, and "_alien" gets no
        // special font for them.
        timeSoFar1 = GameObject.Find("timeText").GetComponent<TextMesh>();
        timeSoFar2 = GameObject.Find("timeText2").GetComponent<TextMesh>();
        timeSoFar3 = GameObject.Find("timeText3").GetComponent<TextMesh>();
        timeSoFar4 = GameObject.Find("timeText4").GetComponent<TextMesh>();

        if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
        {
            timeSoFar1.font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
            timeSoFar1.GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        }
        if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
        {
            timeSoFar1.font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
            timeSoFar1.GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        }

        // The time texts call AdjustFontSize with a single argument, after their font swap rather
        // than before it.
        timeSoFar1.AdjustFontSize(false);

        if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
        {
            timeSoFar2.font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
            timeSoFar2.GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        }
        if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
        {
            timeSoFar2.font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
            timeSoFar2.GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        }

        timeSoFar2.AdjustFontSize(false);

        if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
        {
            timeSoFar3.font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
            timeSoFar3.GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        }
        if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
        {
            timeSoFar3.font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
            timeSoFar3.GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        }

        timeSoFar3.AdjustFontSize(false);

        if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
        {
            timeSoFar4.font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
            timeSoFar4.GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        }
        if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
        {
            timeSoFar4.font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
            timeSoFar4.GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        }

        timeSoFar4.AdjustFontSize(false);



        // Move and check flags are reset, with potezDozvoljen set to false, before the board is
        // built. The moving-gem list is again replaced with a new, empty one.
        brojLopticaKojeSeKrecu = new List<GemScript>();
        proveriRupe = false;
        proveriLance = false;
        proveriLanceSmall = false;
        potezDozvoljen = false;
        killBomb = false;


		// The board grid is indexed [column, row]; for example, 9 columns and 9 rows give 81
		// cells. Every entry is null at this point. It and pomereneLoptice are both allocated
		// before InicijalizujTablu runs.
		glavnaMatrica = new GemScript[brojKolona,brojVrsta];

		// One Vector2 slot per board cell, brojVrsta times brojKolona, the same cell count as
		// glavnaMatrica.
		pomereneLoptice = new Vector2[brojVrsta*brojKolona];
		
		InicijalizujTablu();

        // overTable gets one zeroed Int32 per column. It is created only after InicijalizujTablu
        // returns.
        overTable = new Int32[brojKolona];

		// Music starts only when it is enabled. With music off, Awake does not call MusicLooper.
		if(SoundManager.musicOn){
			MusicLooper();
		}
	}
}
