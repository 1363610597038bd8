/*
 * Coroutine body that plays the win sequence at the end of a level. It runs intro animations, then
 * for turn missions spends each remaining move on a random live Empty or Chameleon gem, then sets
 * off special gems one at a time until none is left. After that it stores and reports the high
 * score, fills in and opens the win panel, and plays a star animation chosen by the saved star
 * count. It shares glavnaMatrica, brojLopticaKojeSeKrecu and proveriRupe with the rest of
 * InGameManager; its waits end only when the list is empty and proveriRupe is false again, and
 * this method never clears either itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public partial class InGameManager : MonoBehaviour {


    /// <summary>
    /// Each yield hands control back, so board state can change between steps; every
    /// GameObject.Find expects an active scene object with exactly that name.
    /// </summary>
    IEnumerator PomocnoAnimiranjeKrajaPobeda()
    {
        // Setting speed to 1 and normalizedTime to 0 before Play makes the clip run forward from
        // its start even if it was played earlier.
        GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>()["Zvezda iskocila"].speed = 1;
        GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>()["Zvezda iskocila"].normalizedTime = 0.0f;
        GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>().Play("Zvezda iskocila");

        comboSpriteRenderer.sprite = comboSprites[5];
        comboSpriteRenderer.GetComponent<Animator>().Play("Winner tekst");
        yield return new WaitForSeconds(2f);
        // The holder is moved to a fixed world position before its child animation plays.
        GameObject.Find("TOP pamfleti holder").transform.position = new Vector3(-11.30231f, 21.22584f, 4);
        GameObject.Find("Top pamfleti").GetComponent<Animation>().Play();
        if (SoundManager.soundOn)
        {
            GameObject.Find("soundCannon").GetComponent<AudioSource>().Play();
        }
        yield return new WaitForSeconds(0.8f);
        // Stop then Play restarts the camera's default clip from its beginning even if it is still
        // running.
        Camera.main.GetComponent<Animation>().Stop();
        Camera.main.GetComponent<Animation>().Play();

        yield return new WaitForSeconds(0.7f);

        GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>()["Zvezda se sklanja"].speed = 1;
        GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>()["Zvezda se sklanja"].normalizedTime = 0.0f;
        GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>().Play("Zvezda se sklanja");
        yield return new WaitForSeconds(1f);
        if (pustiPrase)
        {
            GameObject.Find("Kasica prasica").GetComponent<Animation>().Play();
        }
        // Only turn missions play the marker and particle step before the bonus phase.
        if (IsTurnMission())
        {
            GameObject.Find("Bonus marker").GetComponent<Animation>()["Bonus marker izlazi"].speed = 1;
            GameObject.Find("Bonus marker").GetComponent<Animation>()["Bonus marker izlazi"].normalizedTime = 0.0f;
            GameObject.Find("Bonus marker").GetComponent<Animation>().Play("Bonus marker izlazi");
            yield return new WaitForSeconds(1f);
            GameObject.Find("Zaokruzuje anim").GetComponent<ParticleSystem>().Play();
            if (SoundManager.soundOn)
            {
                GameObject.Find("soundZaokruzi").GetComponent<AudioSource>().Play();
            }
            yield return new WaitForSeconds(1f);
        }
        comboSpriteRenderer.sprite = comboSprites[6];
        comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
        yield return new WaitForSeconds(1f);
        //vrti bonuse
        int preostaliPotezi = 0;
        // preostali2 keeps the starting count (seconds for time missions, moves otherwise) for
        // analytics, because preostaliPotezi is counted down; with movesSoFar 4 it stays 4 after
        // all four are spent.
        int preostali2;
        if (IsTimeMission())
        {
            preostaliPotezi = 0;
            preostali2 = secondsSoFar;
        }
        else
        {
            preostaliPotezi = movesSoFar;
            preostali2 = preostaliPotezi;
        }

        bool anotherBreaker = false;
        GameObject iksPartikl = GameObject.Find("Iks udara");
        if (IsTurnMission() && preostaliPotezi != 0)
        {
            // Each pass through the nested loops spends at most one move. If no cell in the
            // reduced grid is a live Empty or Chameleon gem, a pass spends nothing and this loop
            // ends.
            while (preostaliPotezi != 0)
            {
                // A snapshot taken before the pass shows whether the pass spent a move.
                int preostaliNaPocetku = preostaliPotezi;
                // Random.Range on ints excludes the upper bound, so randX is 0 to brojKolona-2;
                // the scan wraps over that same range, so with brojKolona 9 and start 5 it visits
                // columns 5,6,7,0,...,4 and never the last column or row.
                int randX = UnityEngine.Random.Range(0, brojKolona - 1);
                int randY = UnityEngine.Random.Range(0, brojVrsta - 1);
                for (int i = 0; i < brojKolona - 1; i++)
                {
                    for (int j = 0; j < brojVrsta - 1; j++)
                    {
                        // Empty cells and gems already marked for destruction are skipped.
                        if (glavnaMatrica[randX, randY] != null && glavnaMatrica[randX, randY].markedForDestroy == false)
                        {
                            if (glavnaMatrica[randX, randY].tipLoptice.GemType == GemTypeEnum.Empty || glavnaMatrica[randX, randY].tipLoptice.GemType == GemTypeEnum.Chameleon)
                            {
                                iksPartikl.transform.position = new Vector3(randX, randY, -4);
                                iksPartikl.GetComponent<ParticleSystem>().Play();
                                // Both the local pool and the shared movesSoFar go down by one for
                                // each gem hit.
                                preostaliPotezi--;
                                movesSoFar--;
                                listicZaPoteze.Play("Alarm Moves Lista");
                                // MarkCandy is started by name and not awaited; only the 0.15 s
                                // pause separates hits.
                                StartCoroutine("MarkCandy", glavnaMatrica[randX, randY]);
                                if (SoundManager.soundOn)
                                {
                                    GameObject.Find("soundZaokruzi").GetComponent<AudioSource>().Play();
                                }
                                yield return new WaitForSeconds(0.15f);
                                // The flag carries the break out of the column loop too, and is
                                // reset at once so the next pass starts clean.
                                anotherBreaker = true;
                                break;
                            }
                        }
                        // randY wraps through brojVrsta-1 steps per column, so each column scan
                        // ends back at its start row.
                        randY = (randY + 1) % (brojVrsta - 1);
                    }
                    if (anotherBreaker)
                    {
                        anotherBreaker = false;
                        break;
                    }
                    randX = (randX + 1) % (brojKolona - 1);
                }
                // A pass that found no candidate ends the loop even with moves left, which keeps
                // it from spinning forever.
                if (preostaliNaPocetku == preostaliPotezi)
                    break;
            }
            yield return new WaitForSeconds(2);
            // After a 2 second pause the counter shows 0 even if some moves could not be spent.
            GameObject.Find("movesText").GetComponent<TextMesh>().text = "0";
        }
        // Each outer pass picks the first unchecked special gem in column-major order, sends it
        // off as a chain of order 0, then waits for the board to settle; a pass that finds none
        // ends the loop.
        bool nothingFound = false;
        
        bool comboBraker = false;
        while (!nothingFound)
        {
            nothingFound = true;
            for (int i = 0; i < brojKolona; i++)
            {
                for (int j = 0; j < brojVrsta; j++)
                {
                    if (glavnaMatrica[i, j] != null)
                        if (glavnaMatrica[i, j].markedForDestroy == false)
                            if (glavnaMatrica[i, j].vecProverena == false)
                                if (glavnaMatrica[i, j].tipLoptice.IsSpecial() || glavnaMatrica[i, j].tipLoptice.IsSpecialMinor())
                                {
                                    nothingFound = false;
                                    GemScript temp = glavnaMatrica[i, j];
                                    temp.krecemSe = true;
                                    temp.lanacUspesan = true;
                                    // Marking the gem as checked keeps later passes from picking
                                    // it again.
                                    temp.vecProverena = true;
                                    temp.redniBrojUlancu = 0;
                                    brojLopticaKojeSeKrecu.Add(temp);
                                    // Only one gem is sent per pass; the flag lets the break leave
                                    // the outer loop too.
                                    comboBraker = true;
                                    break;
                                }
                }
                if (comboBraker)
                {
                    comboBraker = false;
                    break;
                }
            }
            // proveriRupe is set even on the pass that found nothing, so one last settle wait
            // always runs.
            proveriRupe = true;
            while (brojLopticaKojeSeKrecu.Count != 0 || proveriRupe)
            {
                yield return new WaitForSeconds(0.1f);
                yield return null;
            }
            yield return null;
        }
        
		// PlayerPrefs.GetInt returns 0 for a missing key, so any positive score is stored on the
		// first clear.
		int highcore=PlayerPrefs.GetInt("HighScoreW" + LoadWorld+"L" + LoadLevel);
        if (GameObject.Find("AnalyticsManager") != null)
        {
            // Analytics is called only when an object with that name exists and receives the
            // starting seconds or moves in preostali2.
            AnalyticsManager.LevelPassed(LoadWorld, LoadLevel, 1, score, preostali2, IsTimeMission());
        }

		if(score>highcore){
			PlayerPrefs.SetInt("HighScoreW" + LoadWorld + "L" + LoadLevel,score);
		}

		// Re-reading gives the larger of the old record and this score, which is what SetProgress
		// and the panel show.
		highcore=PlayerPrefs.GetInt("HighScoreW" + LoadWorld + "L" + LoadLevel);
        ServerManager.activeObject.SetProgress(LoadWorld, LoadLevel, startStars, highcore);
        PlayerPrefs.Save();
		GameObject.Find("HighScorePass").TextMesh().text=PlayerPrefs.GetInt("HighScoreW" + LoadWorld + "L" + LoadLevel).ToString();
        GameObject.Find("HighScorePass").transform.GetChild(0).TextMesh().text = PlayerPrefs.GetInt("HighScoreW" + LoadWorld + "L" + LoadLevel).ToString();
		// The shown level number assumes 20 levels per world: world 2, level 5 shows 25.
		GameObject.Find("LEVELPass").TextMesh().text=((LoadWorld-1)*20+LoadLevel).ToString();
		
		GameObject.Find("ScorePass").TextMesh().text = LanguageManager.ScoreInlineText+" "+score.ToString();
		GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>()["izlazi win"].normalizedTime=0f;
		GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>()["izlazi win"].speed=1f;
		GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>().Play("izlazi win");
        // The panel buttons' colliders are turned on so they can take input.
        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = true;
        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = true;
        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNext").GetComponent<Collider>().enabled = true;
        if (SoundManager.soundOn)
        {
            GameObject.Find("soundPassed").GetComponent<AudioSource>().Play();
        }
		// systemMemorySize is in megabytes; above 650 the effect is on, otherwise it is turned off
		// only on a slow frame, e.g. 512 MB with deltaTime 0.05 turns it off while 0.02 leaves it
		// unchanged.
		if(SystemInfo.systemMemorySize>650)
		Camera.main.GetComponent<Vignetting>().enabled=true;
		else if(SystemInfo.systemMemorySize<1150 && Time.deltaTime>0.037f)
			Camera.main.GetComponent<Vignetting>().enabled=false;
		yield return new WaitForSeconds(1.3f);
		
		// The saved star count picks one branch; values other than 1, 2 or 3 play no star
		// animation.
		if(PlayerPrefs.GetInt("world"+LoadWorld+"star"+LoadLevel)==1){
		GameObject.Find("Zvezdice za kraj").GetComponent<Animation>().Play("Dobio jednu zvezdu");
		// Each burst emits 3, 20 and 10 particles on the effect object, its first child and that
		// child's first child.
		GameObject.Find("efekti pojavila se 2zvezda").GetComponent<ParticleSystem>().Emit(3);
        GameObject.Find("efekti pojavila se 2zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
		GameObject.Find("efekti pojavila se 2zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
		}
		if(PlayerPrefs.GetInt("world"+LoadWorld+"star"+LoadLevel)==2){
		GameObject.Find("Zvezdice za kraj").GetComponent<Animation>().Play("Dobio dve zvezdice");
		GameObject.Find("efekti pojavila se 1zvezda").GetComponent<ParticleSystem>().Emit(3);
		GameObject.Find("efekti pojavila se 1zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
		GameObject.Find("efekti pojavila se 1zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
        // Bursts for successive stars are staggered by 0.4 s.
        yield return new WaitForSeconds(0.4f);
		GameObject.Find("efekti pojavila se 2zvezda").GetComponent<ParticleSystem>().Emit(3);
        GameObject.Find("efekti pojavila se 2zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
		GameObject.Find("efekti pojavila se 2zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
		}
		if(PlayerPrefs.GetInt("world"+LoadWorld+"star"+LoadLevel)==3){
		GameObject.Find("Zvezdice za kraj").GetComponent<Animation>().Play("Dobio tri zvezdice");
		GameObject.Find("efekti pojavila se 1zvezda").GetComponent<ParticleSystem>().Emit(3);
		GameObject.Find("efekti pojavila se 1zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
		GameObject.Find("efekti pojavila se 1zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
		yield return new WaitForSeconds(0.4f);
		GameObject.Find("efekti pojavila se 2zvezda").GetComponent<ParticleSystem>().Emit(3);
        GameObject.Find("efekti pojavila se 2zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
		GameObject.Find("efekti pojavila se 2zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
		yield return new WaitForSeconds(0.4f);
		GameObject.Find("efekti pojavila se 3zvezda").GetComponent<ParticleSystem>().Emit(3);
        GameObject.Find("efekti pojavila se 3zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
		GameObject.Find("efekti pojavila se 3zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
		}
		// The flag is set only after every step above has run.
		animiranjeDoKraja = true;
    }
}
