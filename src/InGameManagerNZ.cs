using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public partial class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Rewinds the "izlazi win" clip on "Interfejs Mapa_0" to its start and plays it forward at
    /// normal speed. SetInfo schedules it by its name through Invoke, so renaming this method would
    /// silently stop the clip from playing.
    /// </summary>
    private void DelayInfo ()
    {
        // Resetting normalizedTime and speed first means the clip starts from the beginning going
        // forward, whatever state an earlier play left it in.
        GameObject.Find ("Interfejs Mapa_0").GetComponent<Animation> () ["izlazi win"].normalizedTime = 0;
        GameObject.Find ("Interfejs Mapa_0").GetComponent<Animation> () ["izlazi win"].speed = 1;
        GameObject.Find ("Interfejs Mapa_0").GetComponent<Animation> ().Play ("izlazi win");
    }

    /// <summary>
    /// Walks the whole board, indexed [column, row], and calls ContinueBombGame on each killer
    /// bomb, frozen or not, that is not already marked for destruction.
    /// </summary>
    private void CoolBombs ()
    {
        for (int i = 0; i < brojKolona; i++)
        {
            for (int j = 0; j < brojVrsta; j++)
            {
                if (glavnaMatrica [i, j] != null)
                {
                    // Both killer bomb kinds are handled here; plain Bomb gems are left to
                    // CheckLopticeKojeSeKrecu and NadjiBombe.
                    if (glavnaMatrica [i, j].tipLoptice.gemType == GemTypeEnum.FrozenKillerBomb || glavnaMatrica [i, j].tipLoptice.gemType == GemTypeEnum.KillerBomb)
                    {
                        // Gems already marked for destroy are skipped so a bomb that is being
                        // removed is not restarted.
                        if (!glavnaMatrica [i, j].markedForDestroy)
                        {
                            glavnaMatrica [i, j].ContinueBombGame ();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the level table for the current world and level and fills in the level number, star
    /// markers, high score and goal texts. The rest of the method depends on the table line order
    /// it parses here.
    /// </summary>
    private void SetInfo ()
    {
        // The intro clip starts 0.6 seconds later, after the texts below have been set up.
        Invoke ("DelayInfo", 0.6f);
		
        // Tables are numbered across worlds at 20 levels per world, so world 2 level 5 loads
        // TableLevel25.
        TextAsset fileRaw = Resources.Load ("Tables/TableLevel" + ((LoadWorld - 1) * 20 + LoadLevel)) as TextAsset;
        // If the table is missing, level 1 of the same world is tried, then level 1 of world 1.
        // LoadWorld and LoadLevel are overwritten, so the rest of the method and the shown level
        // number follow whichever table was found.
        if (fileRaw == null)
        {
            LoadLevel = 1;
            fileRaw = Resources.Load ("Tables/TableLevel" + ((LoadWorld - 1) * 20 + LoadLevel)) as TextAsset;
            if (fileRaw == null)
            {
                LoadWorld = 1;
                fileRaw = Resources.Load ("Tables/TableLevel" + ((LoadWorld - 1) * 20 + LoadLevel)) as TextAsset;
            }
        }
        // Shows the same overall number that was used to pick the table, such as 25 for world 2
        // level 5.
        GameObject.Find ("Level").TextMesh ().text = ((LoadWorld - 1) * 20 + LoadLevel).ToString ();
        int IDcounter = 0;
        // Table layout as read here: two integer lines, of which the second gives imaMisija; one
        // skipped line; an optional line holding '#' and the goal count; imaMisija further lines
        // that are skipped; then one block per goal.
        string[] split = fileRaw.text.Split ('\n');
        // The first line must still parse as an integer, but its value is replaced at once by the
        // second line.
        int imaMisija = int.Parse (split [IDcounter++]);
        imaMisija = int.Parse (split [IDcounter++]);
        // The third line of the table is skipped without being read.
        IDcounter++;
        int howManyGoals = 1;
        // Only a line containing '#' sets the goal count; its first character is dropped before
        // parsing, so "#2" gives two goals. Without such a line the level has one goal and the
        // index stays put.
        if (split [IDcounter].Contains ("#"))
        {
            howManyGoals = int.Parse (split [IDcounter++].Remove (0, 1));
        }
        // Example: with imaMisija 3 and no '#' line, the index goes from 3 to 6, which is the
        // first goal name.
        IDcounter += imaMisija;
        string text = string.Empty;
        // startStars of -1 means no difficulty has been chosen yet, so it is derived from the
        // stars saved for this level. Any other value set beforehand is kept as is.
        if (startStars == -1)
        {
            // Example: a level saved with 1 star gives 2, one with no saved stars gives 1, and one
            // saved with 3 gives 4, which the check below wraps back to 1.
            startStars = PlayerPrefs.GetInt ("world" + LoadWorld + "star" + LoadLevel) + 1;
            if (startStars <= 0)
            {
                startStars = 1;
            }
            // Because startStars is at least 1 here, this forces 1 whenever the world has no
            // "UnlockedMoreStars" key, so higher star goals need that key.
            if (startStars >= 1 && !PlayerPrefs.HasKey ("world" + LoadWorld + "UnlockedMoreStars"))
            {
                startStars = 1;
            }
            // After these checks startStars is 1, 2 or 3, which keeps the star-based table lookups
            // below within the three value lines.
            if (startStars > 3)
            {
                startStars = 1;
            }
        }
        // The number of star markers left visible matches startStars: one star hides markers 2 and
        // 3, two stars hide marker 3.
        if (startStars == 1)
        {
            GameObject.Find ("forStarstar3").SpriteRenderer ().enabled = false;
            GameObject.Find ("forStarstar2").SpriteRenderer ().enabled = false;
        }
        if (startStars == 2)
        {
            GameObject.Find ("forStarstar3").SpriteRenderer ().enabled = false;
        }
        // Shows the saved high score for this world and level, which reads as 0 when nothing has
        // been saved yet.
        GameObject.Find ("HighScoreST").TextMesh ().text = PlayerPrefs.GetInt ("HighScoreW" + LoadWorld + "L" + LoadLevel).ToString ();
        string textCntr = string.Empty;
        // Each pass reads one goal block and rewrites the same TypeOfGame and Goal objects, so
        // with one goal the last pass is what is shown. With two or more goals the block after the
        // loop replaces the Goal text with the combined list.
        for (int i = 0; i < howManyGoals; i++)
        {
            // The goal name line is consumed here; LGoalSwitch keeps the index of the first line
            // after it, which is used later to jump over the whole block.
            string LGoal = split [IDcounter++];
            int LGoalSwitch = IDcounter;
            // Picks the localized label for the goal kind; the Time and Turns variants of each
            // kind share one label, and an unknown name falls back to "Score ".
            switch (LGoal)
            {
                case "ScoreInTurns":
                    text = LanguageManager.scoreText;
                    break;
                case "ScoreInTime":
                    text = LanguageManager.scoreText;
                    break;             
                case "BringDownInTurns":
                    text = LanguageManager.saveText;
                    break;
                case "BringDownInTime":
                    text = LanguageManager.saveText;
                    break;
                case "CollectInTurns":
                    text = LanguageManager.collectText;
                    break;
                case "CollectInTime":
                    text = LanguageManager.collectText;
                    break;
                case "JellyInTurns":
                    text = LanguageManager.clearText;
                    break;
                case "JellyInTime":
                    text = LanguageManager.clearText;
                    break;
                case "RocketInTurns":
                    text = LanguageManager.collectText;
                    break;
                case "RocketInTime":
                    text = LanguageManager.collectText;
                    break;
                case "BalanceInTurns":
                    text = LanguageManager.balanceText;
                    break;
                case "BalanceInTime":
                    text = LanguageManager.balanceText;
                    break;
                case "DigInTurns":
                    text = LanguageManager.digText;
                    break;
                case "DigInTime":
                    text = LanguageManager.digText;
                    break;
                default:
                    text = "Score ";
                    break;
            }
            // textCntr builds the combined label for levels with several goals, such as "label1
            // and label2", using the localized "and" between entries.
            textCntr += text;
            if (i < howManyGoals - 1)
            {
                textCntr = textCntr + " " + LanguageManager.andText + " ";
            }
            // TypeOfGame2 gets the same text, and after resizing it copies TypeOfGame's character
            // size so the two stay the same size.
            GameObject.Find ("TypeOfGame").TextMesh ().text = text.ToString ();
            GameObject.Find ("TypeOfGame2").TextMesh ().text = text.ToString ();
            // The second AdjustFontSize flag is false only for the "_jp" language; the other flags
            // are the same for every goal.
            GameObject.Find ("TypeOfGame").TextMesh ().AdjustFontSize (false, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
            GameObject.Find ("TypeOfGame2").TextMesh ().characterSize = GameObject.Find ("TypeOfGame").TextMesh ().characterSize;
            // In each goal branch below, Goal2 copies Goal's text and character size after Goal is
            // resized, so the pair always matches.
            if (LGoal.Contains ("Jelly"))
            {
                if (LGoal.Contains ("Time"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
                    // Jelly, Collect and Balance goals keep the TypeOfGame label visible and place
                    // Goal lower, at y 0.2255, or 0.2952688 for Jelly with turns. Score, Rocket,
                    // Bring and Dig goals hide the label and put the label text in front of the
                    // Goal text at y 0.68.
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.2255f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inSecondsText.Replace ("#", split [IDcounter - 1 + startStars]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
                if (LGoal.Contains ("Turns"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.2952688f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inMovesText.Replace ("#", split [IDcounter - 1 + startStars]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
            }
            // Only the substring "Scor" is checked, so any goal name containing it takes this
            // branch.
            if (LGoal.Contains ("Scor"))
            {
                if (LGoal.Contains ("Time"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.68f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = text + " " + LanguageManager.pointsInSecondsText.Replace ("#", split [IDcounter - 1 + startStars]).Replace ("$", split [IDcounter + 3]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
                if (LGoal.Contains ("Turns"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.68f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = text + " " + LanguageManager.pointsInMovesText.Replace ("#", split [IDcounter - 1 + startStars]).Replace ("$", split [IDcounter + 3]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
            }
            if (LGoal.Contains ("Rocket"))
            {
                if (LGoal.Contains ("Time"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.68f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = text + " " + LanguageManager.rocketTimeText.Replace ("#", split [IDcounter - 1 + startStars]).Replace ("$", split [IDcounter + 3]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
                if (LGoal.Contains ("Turns"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.68f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = text + " " + LanguageManager.rocketTurnsText.Replace ("#", split [IDcounter - 1 + startStars]).Replace ("$", split [IDcounter + 3]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
            }
            // Bring goals lay their lines out differently from the others: the first line after
            // the name fills "#", and the star-dependent "$" value comes one line later.
            if (LGoal.Contains ("Bring"))
            {
                if (LGoal.Contains ("Time"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.68f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = text + " " + LanguageManager.aliensSecondsText.Replace ("#", split [IDcounter++]).Replace ("$", split [IDcounter - 1 + startStars]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
                if (LGoal.Contains ("Turns"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.68f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = text + " " + LanguageManager.aliensMovesText.Replace ("#", split [IDcounter++]).Replace ("$", split [IDcounter - 1 + startStars]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
            }
            // Collect goals, like Balance below, show only the value on the fourth line after the
            // name, which does not depend on startStars.
            if (LGoal.Contains ("Colle"))
            {
                if (LGoal.Contains ("Time"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.2255f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inSecondsText.Replace ("#", split [IDcounter + 3]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
                if (LGoal.Contains ("Turns"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.2255f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inMovesText.Replace ("#", split [IDcounter + 3]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
            }
            if (LGoal.Contains ("Balance"))
            {
                if (LGoal.Contains ("Time"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.2255f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inSecondsText.Replace ("#", split [IDcounter + 3]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
                if (LGoal.Contains ("Turns"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.2255f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inMovesText.Replace ("#", split [IDcounter + 3]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
            }
            if (LGoal.Contains ("Dig"))
            {
                if (LGoal.Contains ("Time"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.68f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = text + " " + LanguageManager.digTimeText.Replace ("#", split [IDcounter - 1 + startStars]).Replace ("$", split [IDcounter + 3]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
                if (LGoal.Contains ("Turns"))
                {
                    GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
                    GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.68f, -0.2552f);
                    GameObject.Find ("Goal").TextMesh ().text = text + " " + LanguageManager.digTurnsText.Replace ("#", split [IDcounter - 1 + startStars]).Replace ("$", split [IDcounter + 3]);
                    GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true, true, false);
                    GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
                    
                    GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
                }
            }
            // Moves IDcounter to the next goal name from the saved position, so reads and
            // increments inside the branches above do not shift it. Most goals take the name plus
            // 4 lines.
            switch (LGoal)
            {
                case "ScoreInTurns":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "ScoreInTime":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "BringDownInTurns":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "BringDownInTime":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "CollectInTurns":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "CollectInTime":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "JellyInTurns":
                    // Jelly goal blocks take 12 lines after the name, so the next goal name is
                    // read 12 lines further on.
                    IDcounter = LGoalSwitch + 12;
                    break;
                case "JellyInTime":
                    IDcounter = LGoalSwitch + 12;
                    break;
                case "RocketInTurns":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "RocketInTime":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "BalanceInTurns":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "BalanceInTime":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "DigInTurns":
                    IDcounter = LGoalSwitch + 4;
                    break;
                case "DigInTime":
                    IDcounter = LGoalSwitch + 4;
                    break;
                // An unrecognised goal name leaves IDcounter right after the name, so the next
                // goal is read from the following line.
                default:
                    text = "Score ";
                    break;
            }
        }
        // With two or more goals the per-goal layout is replaced: TypeOfGame is hidden and Goal,
        // placed at y 0.68, shows the joined labels. Here the font is fitted with the same flags
        // for every language.
        if (howManyGoals >= 2)
        {
            GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, 0.68f, -0.2552f);
            GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
            GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;


            GameObject.Find ("Goal").GetComponent<Renderer> ().enabled = true;
            GameObject.Find ("Goal2").GetComponent<Renderer> ().enabled = true;


            // Goal2 then copies Goal's text and character size, the same way as in the single-goal
            // branches.
            GameObject.Find ("Goal").TextMesh ().text = textCntr;
            GameObject.Find ("Goal").TextMesh ().AdjustFontSize (true, true, true, false);
            GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
            
            GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
        }
    }

    /// <summary>
    /// Starts the "musicGame1" audio source only when music is switched on in SoundManager.
    /// </summary>
    private void MusicLooper ()
    {
        if (SoundManager.musicOn)
        {
            GameObject.Find ("musicGame1").GetComponent<AudioSource> ().Play ();
        }
    }

    /// <summary>
    /// Collects every gem still moving into brojLopticaKojeSeKrecu. Only when none are moving does
    /// it clear the bomb state and start the bombs whose counter has reached 0.
    /// </summary>
    private void CheckLopticeKojeSeKrecu ()
    {
        List<Vector2> bonbice = null;
        Debug.Log ("AAAAAAAAAAAAAAAAAAAAAA" + brojLopticaKojeSeKrecu);
        int br = 0;
        // Cells that are null or marked for destroy are ignored, both for counting movers and for
        // finding bombs.
        for (int i = 0; i < brojKolona; i++)
        {
            for (int j = 0; j < brojVrsta; j++)
            {
                if (glavnaMatrica [i, j] != null && !glavnaMatrica [i, j].markedForDestroy)
                {
                    // A moving gem is counted and added to the list; a bomb is recorded only if it
                    // is not moving and its counter has reached 0.
                    if (glavnaMatrica [i, j].krecemSe)
                    {
                        brojLopticaKojeSeKrecu.Add (glavnaMatrica [i, j]);
                        br++;
                    } else if (glavnaMatrica [i, j].tipLoptice.gemType == GemTypeEnum.Bomb && glavnaMatrica [i, j].bombCounter == 0)
                    {
                        if (bonbice == null)
                        {
                            bonbice = new List<Vector2> ();
                        }
                        bonbice.Add (new Vector2 (i, j));
                    }
                }
            }
        }
        // br counts movers found in this scan alone, so the reset below runs only on a scan where
        // nothing moves.
        if (br == 0)
        {
            aktivneBombe = 0;
            killBomb = false;
            // The list is replaced with a new empty one rather than cleared, so any other code
            // holding the old list keeps its contents.
            brojLopticaKojeSeKrecu = new List<GemScript> ();
            // Setting krecemSe only after the scan means these bombs are counted as movers on the
            // next call, not on this one.
            if (bonbice != null)
            {
                foreach (Vector2 v in bonbice)
                {
                    int x = (int)v.x;
                    int y = (int)v.y;
                    // The bomb conditions are checked again on the stored cell before it is set
                    // moving.
                    if (glavnaMatrica [x, y].tipLoptice.gemType == GemTypeEnum.Bomb && glavnaMatrica [x, y].bombCounter == 0 && !glavnaMatrica [x, y].krecemSe)
                    {
                        glavnaMatrica [x, y].krecemSe = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits one frame, then activates Lopov and plays its landing sound if sound is on.
    /// </summary>
    private IEnumerator LopovUlaz ()
    {
        yield return null;
        Lopov.SetActive (true);
        if (SoundManager.soundOn)
        {
            GameObject.Find ("soundLopovPada").GetComponent<AudioSource> ().Play ();
        }
    }

    /// <summary>
    /// Yields for a single frame and does nothing else; LopovIzlazLose below does the same.
    /// </summary>
    private IEnumerator LopovIzlazWin ()
    {
        yield return null;
    }

    private IEnumerator LopovIzlazLose ()
    {
        yield return null;
    }

    /// <summary>
    /// Starts every bomb whose counter has reached 0 and that has not yet been handled. Each one is
    /// marked vecProverena, so repeated calls pick it up only once, and proveriRupe is raised
    /// whenever at least one is found.
    /// </summary>
    private void NadjiBombe ()
    {
        // killBomb is cleared both before and after the scan, so it is false when the method
        // returns.
        killBomb = false;
        for (int i = 0; i < brojKolona; i++)
        {
            for (int j = 0; j < brojVrsta; j++)
            {
                if (glavnaMatrica [i, j] != null && !glavnaMatrica [i, j].markedForDestroy)
                {
                    var gem = glavnaMatrica [i, j];
                    // GemType is read through its capitalised member here, unlike the gemType
                    // field used elsewhere in this file.
                    if (!gem.vecProverena && gem.tipLoptice.GemType == GemTypeEnum.Bomb && gem.bombCounter == 0)
                    {
                        proveriRupe = true;
                        gem.vecProverena = true;
                        // A bomb that is already moving is not added again, so it appears in the
                        // mover list at most once from this call.
                        if (!gem.krecemSe)
                        {
                            gem.krecemSe = true;
                            brojLopticaKojeSeKrecu.Add (gem);
                        }
                        // Each started bomb is set up as the start of a successful chain, with
                        // position 0.
                        gem.lanacUspesan = true;
                        gem.redniBrojUlancu = 0;
                    }
                }
            }
        }
        killBomb = false;
    }

    /// <summary>
    /// Runs the level timer. It waits for the first move, counts secondsSoFar down once per
    /// unpaused second with a display and sound for the last ten, then decides win or fail once the
    /// board has settled.
    /// </summary>
    private IEnumerator gameCountDown ()
    {
        // Updates the mission text once before the countdown, so the starting time is shown while
        // waiting for the first move.
        SetMissionText ();
        // Polls firsClick every two frames; the timer does not start until it becomes true.
        while (!firsClick)
        {
            yield return null;
            yield return null;
        } //kad pomeri prvu lopticu
        // Pause is checked before the one-second wait, so pausing during a wait still takes off
        // that second.
        while (true)
        {
            yield return null;
            if (!paused)
            {
                yield return new WaitForSeconds (1);
                secondsSoFar--;
                SetMissionText ();
                // From 10 seconds down the number is shown and its animation played each second;
                // above that the text is blank.
                if (secondsSoFar <= 10)
                {
                    GameObject.Find ("Odbrojavanje").TextMesh ().text = secondsSoFar.ToString ();
                    GameObject.Find ("Odbrojavanje").GetComponent<Animation> ().Play ();
                } else
                {
                    GameObject.Find ("Odbrojavanje").TextMesh ().text = string.Empty;
                }
                // The countdown sound starts once, on the tick that reaches exactly 10.
                if (secondsSoFar == 10)
                {
                    if (SoundManager.soundOn)
                    {
                        GameObject.Find ("soundCountDown").GetComponent<AudioSource> ().Play ();
                    }
                }
                // The loop ends only when the counter lands exactly on 0, so secondsSoFar must be
                // positive when counting starts. Example: from 12 the loop ends after twelve
                // unpaused seconds.
                if (secondsSoFar == 0)
                {
                    GameObject.Find ("soundCountDown").GetComponent<AudioSource> ().Stop ();
                    break;
                }
            }
        }
        // A 1.5 second pause follows the last tick, after which the countdown display is hidden.
        yield return new WaitForSeconds (1.5f);
        GameObject.Find ("Odbrojavanje").GetComponent<Renderer> ().enabled = false;
        
        // potezDozvoljen is cleared before the wait below, so the result waits until the flag is
        // true again and no gems are moving.
        potezDozvoljen = false;

        while (brojLopticaKojeSeKrecu.Count != 0 || !potezDozvoljen)
        {
            yield return null;
            yield return null;
        }
        // Only points-by-time levels can be won when time runs out, by reaching levelScoreCap; for
        // example a score of 5000 against a cap of 5000 wins. Every other level type goes to the
        // fail animation.
        if (LevelTypeContains (GameTypes.PointsTime))
        {
            if (score >= levelScoreCap)
            {
                ProveriPobedu ();
            } else
            {
                AnimiranjeKrajaFail ();
            }

        }
        else
        {
            AnimiranjeKrajaFail ();
        }
    }
}
