/*
 * Handles how a level ends. While play goes on, it spreads Contagious gems and shows a hint for a
 * swap. It checks whether every mission goal is met and plays the win or fail sequence.
 * ProveriPobedu tests the mission counters and calls AnimiranjeKrajaPobeda when every goal is met.
 * AnimiranjeKrajaPobeda and AnimiranjeKrajaFail both set the shared endOfGame flag right after
 * their guard, so while that flag stays set, only the first of them to run gets past its guard,
 * and CheckForRandomMove stops hinting. Star progress is kept in PlayerPrefs keys built from
 * LoadWorld and LoadLevel.
 */
using UnityEngine;
using System.Collections;

public partial class InGameManager : MonoBehaviour {

	/// <summary>
	/// Turns one neighbour of a Contagious gem into a Contagious gem, then returns at once, so at
	/// most one gem converts per call. If no gem can spread, it calls checkForAvaiableMoves
	/// instead.
	/// </summary>
	void InicirajNovu ()
	{
		// Nothing spreads until a move has been made or time has passed: the counter still equals
		// its starting value before the first move or second.
		if (IsTurnMission ()) {
			if (movesSoFar == startMoves) {
				return;
			}
		} else if (secondsSoFar == startSeconds) {
			return;
		}
		// The scan starts at a random cell and wraps with modulo, so all brojKolona x brojVrsta
		// cells are visited once. Each inner loop returns random2 to its start value. A random
		// start means the first gem found is not always the top-left one.
		int random1 = Random.Range (0, brojKolona);
		int random2 = Random.Range (0, brojVrsta);
		
		for (int kolone = 0; kolone < brojKolona; kolone++) {
			for (int vrste = 0; vrste < brojVrsta; vrste++) {
				if (glavnaMatrica [random1, random2] != null && glavnaMatrica [random1, random2].markedForDestroy == false && glavnaMatrica [random1, random2].tipLoptice.GemType == GemTypeEnum.Contagious) {
					bool go = true;
					// numGet is drawn from 0..4, and value 0 matches no case. The loop tries four
					// values in a row, wrapping after 4. For example, a start of 3 tries 3, 4, 0,
					// 1, so only directions 3, 4 and 1 are tested for that gem.
					int numGet = Random.Range (0, 5);
					int numG = 0;
					do {
						numG++;
						switch (numGet) {
						case 1:
							// Each case checks the bounds first, so the array is never indexed
							// outside the grid. A neighbour converts only if it exists, is not
							// marked for destroy and CanBeContagious allows it.
							if (random1 + 1 < brojKolona && glavnaMatrica [random1 + 1, random2] != null && glavnaMatrica [random1 + 1, random2].markedForDestroy == false && glavnaMatrica [random1 + 1, random2].tipLoptice.CanBeContagious ()) {
								glavnaMatrica [random1 + 1, random2].switchToContagiuos ();
								go = false;
								// Returning here also skips checkForAvaiableMoves at the end.
								return;
							}
							break;
						case 2:
							if (random1 - 1 >= 0 && glavnaMatrica [random1 - 1, random2] != null && glavnaMatrica [random1 - 1, random2].markedForDestroy == false && glavnaMatrica [random1 - 1, random2].tipLoptice.CanBeContagious ()) {
								glavnaMatrica [random1 - 1, random2].switchToContagiuos ();
								go = false;
								return;
							}
							break;
						case 3:
							if (random2 + 1 < brojVrsta && glavnaMatrica [random1, random2 + 1] != null && glavnaMatrica [random1, random2 + 1].markedForDestroy == false && glavnaMatrica [random1, random2 + 1].tipLoptice.CanBeContagious ()) {
								glavnaMatrica [random1, random2 + 1].switchToContagiuos ();
								go = false;
								return;
							}
							break;
						case 4:
							if (random2 - 1 >= 0 && glavnaMatrica [random1, random2 - 1] != null && glavnaMatrica [random1, random2 - 1].markedForDestroy == false && glavnaMatrica [random1, random2 - 1].tipLoptice.CanBeContagious ()) {
								glavnaMatrica [random1, random2 - 1].switchToContagiuos ();
								go = false;
								return;
							}
							break;
						}
						numGet = (numGet + 1) % 5;
					} while(go && numG < 4);
				}
				random2 = (random2 + 1) % brojVrsta;
			}
			random1 = (random1 + 1) % brojKolona;
		}
		// Reached only when the whole scan found no neighbour to convert.
		checkForAvaiableMoves ();
	}
	
	/// <summary>
	/// Clears the previous hint and then looks for a swappable pair to animate as a new hint.
	/// </summary>
	private void CheckForRandomMove ()
	{
		// Hints are off on the first six levels of world 1 while startStars is 1, until a
		// tutorijalNivo key exists for the level. AnimiranjeKrajaPobeda writes that key on a win.
		if (startStars == 1 && LoadWorld == 1 && LoadLevel < 7 && PlayerPrefs.HasKey ("tutorijalNivo" + LoadLevel) == false)
			return;

		// (-1,-1) marks "no hint shown". The old pair is cleared even after the game ends, so no
		// hint keeps animating on the end screen.
		if (animirana1 != Vector2.one * -1) {
			if (glavnaMatrica [(int)animirana1.x, (int)animirana1.y] != null && glavnaMatrica [(int)animirana1.x, (int)animirana1.y].markedForDestroy == false) {
				glavnaMatrica [(int)animirana1.x, (int)animirana1.y].StopAnimTip ();
			}
			animirana1 = Vector2.one * -1;
		}
		if (animirana2 != Vector2.one * -1) {
			if (glavnaMatrica [(int)animirana2.x, (int)animirana2.y] != null && glavnaMatrica [(int)animirana2.x, (int)animirana2.y].markedForDestroy == false) {
				glavnaMatrica [(int)animirana2.x, (int)animirana2.y].StopAnimTip ();
			}
			animirana2 = Vector2.one * -1;
		}

		// Placed after the cleanup, so a finished game still stops its animations but starts no
		// new hint.
		if (endOfGame)
			return;

		// The int Random.Range excludes its upper bound, so the start is 0..brojKolona-2 and
		// 0..brojVrsta-2. The wrapping loop still visits every cell.
		int random1 = Random.Range (0, brojKolona - 1);
		int random2 = Random.Range (0, brojVrsta - 1);
		for (int kolone = 0; kolone < brojKolona; kolone++) {
			for (int vrste = 0; vrste < brojVrsta; vrste++) {
				// For each cell, the neighbour at second index +1 is tested before the one at
				// first index +1. The bounds checks skip pairs on the last row or column, and the
				// first pair that checkLanac accepts wins.
				if (random2 + 1 < brojVrsta && checkLanac (new Vector2 (random1, random2), new Vector2 (random1, random2 + 1))) {
					animirana1 = new Vector2 (random1, random2);
					animirana2 = new Vector2 (random1, random2 + 1);
					glavnaMatrica [random1, random2].AnimateTip ();
					glavnaMatrica [random1, random2 + 1].AnimateTip ();
					return;
				} else if (random1 + 1 < brojKolona && checkLanac (new Vector2 (random1, random2), new Vector2 (random1 + 1, random2))) {
					animirana1 = new Vector2 (random1, random2);
					animirana2 = new Vector2 (random1 + 1, random2);
					glavnaMatrica [random1, random2].AnimateTip ();
					glavnaMatrica [random1 + 1, random2].AnimateTip ();
					return;
				}
				random2 = (random2 + 1) % brojVrsta;
			}
			random1 = (random1 + 1) % brojKolona;
		}
		// Called only when no cell gave an accepted pair.
		checkForAvaiableMoves ();
	}
	
	
	
	/// <summary>
	/// Coroutine that waits 1.5 s and then turns the gem into a horizontal or vertical special.
	/// </summary>
	IEnumerator MarkCandy (GemScript candy)
	{
		yield return new WaitForSeconds (1.5f);
		// Values 51..99 (49 of 100) give horizontal and 0..50 (51 of 100) give vertical.
		if (Random.Range (0, 100) > 50)
		{
			// Checked after the wait, because a destroyed Unity object compares equal to null and
			// the gem may be gone by then.
			if (candy != null)
				candy.switchToSpecialHorizontal ();
		} else
		{
			if (candy != null)
				candy.switchToSpecialVertical ();
		}
	}
	
	
	
	/// <summary>
	/// The TakeLife key is set while a running game is paused and deleted on resume. It stays
	/// stored only if the app never returns from the pause.
	/// </summary>
	void OnApplicationPause (bool paused)
	{
		if (paused) {
			// A finished game writes no key.
			if (endOfGame == false) {
				PlayerPrefs.SetInt ("TakeLife", 1);
				PlayerPrefs.Save ();
				
			}
		} else {
			PlayerPrefs.DeleteKey ("TakeLife");
			PlayerPrefs.Save ();

		}
	}
	
	/// <summary>
	/// Plays the door-open animation, starts the LopovUlaz coroutine by name and returns any active
	/// progress bars to their "New State" clip.
	/// </summary>
	void otvoriVrata ()
	{ 
		Extensions.Animator (GameObject.Find ("Zidna-Vrata Desna")).Play ("Zidna Vrata GP sc desna 1");
		Extensions.Animator (GameObject.Find ("Zidna-Vrata Leva")).Play ("Zidna Vrata GP sc leva 1");
		StartCoroutine ("LopovUlaz");
		Extensions.Animator (GameObject.Find ("Sef")).Play ("Sef Animacija 1");
		Extensions.Animator (GameObject.Find ("Crveni Alarm telo")).Play ("New State");
		Extensions.Animator (GameObject.Find ("IntroOSTATAK_2")).Play ("Svetlo GP scena  1");
		Extensions.Animator (GameObject.Find ("IntroOSTATAK_21")).Play ("Svetlo GP scena Spotlight 1");
		if (jellyPunjenje.activeSelf && jellyPunjenje.activeSelf) {
			Extensions.Animator (jellyPunjenje).Play ("New State");
		}
		if (collectPunjenje.activeSelf) {
			Extensions.Animator (collectPunjenje).Play ("New State");
		}
		if (poeniPunjenje.activeSelf) {
			Extensions.Animator (poeniPunjenje).Play ("New State");
		}
		if (bringDownPunjenje.activeSelf) {
			Extensions.Animator (bringDownPunjenje).Play ("New State");
		}
	}
	
	/// <summary>
	/// Plays the door-close clips that go with otvoriVrata. It is called from the win sequence.
	/// </summary>
	void zatvoriVrata ()
	{
		Extensions.Animator (GameObject.Find ("Zidna-Vrata Desna")).Play ("Zidna Vrata GP sc desna 2");
		Extensions.Animator (GameObject.Find ("Zidna-Vrata Leva")).Play ("Zidna Vrata GP sc leva 2");
	}
	
	/// <summary>
	/// Runs the fail sequence: alarm effects, the Continue and End buttons, a reason message, music
	/// stop, analytics, the score panel, and a delayed failOdlozen.
	/// </summary>
	public void AnimiranjeKrajaFail ()
	{
		// Setting endOfGame first makes a second call, or a later AnimiranjeKrajaPobeda, return
		// early.
		if (endOfGame)
			return;
		endOfGame = true;
		if (SoundManager.soundOn)
			GameObject.Find ("soundLopovAlarm").GetComponent<AudioSource> ().Play ();
	
		Lopov6.SetActive (true);
		Lopov3.SetActive (false);


		if (jellyPunjenje.activeSelf) {
			Extensions.Animator (jellyPunjenje).Play ("Jelly Alarm tint");
		}
		if (collectPunjenje.activeSelf) {
			Extensions.Animator (collectPunjenje).Play ("Collect Alarm Tint");
		}
		if (poeniPunjenje.activeSelf) {
			Extensions.Animator (poeniPunjenje).Play ("Poeneiii Alarm tint");
		}
		if (bringDownPunjenje.activeSelf) {
			Extensions.Animator (bringDownPunjenje).Play ("Bringdown Alarm tint");
		}
		Extensions.Animator (GameObject.Find ("Crveni Alarm telo")).Play ("Alarm udaranje rucke");
		Extensions.Animator (GameObject.Find ("Sef")).Play ("Sef Alarm");
		Extensions.Animator (GameObject.Find ("IntroOSTATAK_2")).Play ("Svetlo GP scena  2-Alarm");
		Extensions.Animator (GameObject.Find ("IntroOSTATAK_21")).Play ("Svetlo GP scena Spotlight 2Alarm");
		shuffling = false;
		shufflingStart = 0;
		// StopCoroutine with a string stops only coroutines started by that same name.
		StopCoroutine ("Shuffle");
		shuffling = false;
		shufflingStart = 0;
		// Both the collider and the renderer are switched on, so the buttons become visible and
		// can be clicked.
		GameObject.Find ("ContinueButton").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("EndButton").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("ContinueButton").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("EndButton").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("ContinuePriceText").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("ContinueText").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("endText").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("longOutOfMovesText").GetComponent<Renderer> ().enabled = true;
		Extensions.Animator (GameObject.Find ("maska druga")).Play ("Maska fail odlazi");
		Extensions.Animator (GameObject.Find ("maska prva")).Play ("Maska fail dolazi");
		GameObject.Find ("dodaci novi_3").GetComponent<Renderer> ().enabled = true;




		//end of game messages!!			
		if (IsTurnMission () == true && movesSoFar == 0) {
			// The font and the renderer material are set together, because a TextMesh draws with
			// its renderer's material, and changing only the font would leave the old glyph
			// texture. Only the first three branches check the badLanguages lists. The loop,
			// balance and bomb branches choose only between ludFont and regularFont.
			if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage)) {
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().koreanFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().koreanFont.material;
			}
			else if(LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage)){
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().fallBackFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().fallBackFont.material;
			}
			else if(LanguageManager.chosenLanguage == "_alien"){
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont.material;
			}
			else{
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont.material;
			}
			Extensions.TextMesh (GameObject.Find ("outOfMovesText")).text = LanguageManager.outOfMovesText;
			Extensions.TextMesh (GameObject.Find ("longOutOfMovesText")).text = LanguageManager.continueLongMovesText;
			
		} else if (IsTimeMission () == true && secondsSoFar == 0) {

			if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage)) {
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().koreanFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().koreanFont.material;
			}
			else if(LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage)){
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().fallBackFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().fallBackFont.material;
			}
			else if(LanguageManager.chosenLanguage == "_alien"){
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont.material;
			}
			else{
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont.material;
			}
			Extensions.TextMesh (GameObject.Find ("outOfMovesText")).text = LanguageManager.outOfTimeText;
			Extensions.TextMesh (GameObject.Find ("longOutOfMovesText")).text = LanguageManager.continueLongTimeText;
		} else if (endRocketGame == true) {
			// The flag is cleared when used, so a later fail will not show the rocket text again.
			endRocketGame = false;
			
			if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage)) {
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().koreanFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().koreanFont.material;
			}
			else if(LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage)){
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().fallBackFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().fallBackFont.material;
			}
			else if(LanguageManager.chosenLanguage == "_alien"){
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont.material;
			}
			else{
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont.material;
			}
			Extensions.TextMesh (GameObject.Find ("outOfMovesText")).text = "Boom";
			Extensions.TextMesh (GameObject.Find ("longOutOfMovesText")).text = LanguageManager.continueLongRocketText;
		
		} else if (killedByLoop == true) {
						
			if(LanguageManager.chosenLanguage == "_alien"){
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont.material;
			}
			else{
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont.material;
			}

			Extensions.TextMesh (GameObject.Find("outOfMovesText")).text = LanguageManager.balanceDieText;
			Extensions.TextMesh (GameObject.Find("longOutOfMovesText")).text = LanguageManager.loopText;
		} else if (vagicaFail == true) {
			
			if(LanguageManager.chosenLanguage == "_alien"){
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont.material;
			}
			else{
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont.material;
			}

			Extensions.TextMesh (GameObject.Find("outOfMovesText")).text = LanguageManager.balanceDieText;
			Extensions.TextMesh (GameObject.Find("longOutOfMovesText")).text = LanguageManager.balanceDieLongText;
		} else {
			if(LanguageManager.chosenLanguage == "_alien"){
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().ludFont.material;
			}
			else{
				Extensions.TextMesh (GameObject.Find ("outOfMovesText")).font = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont;
				GameObject.Find ("outOfMovesText").GetComponent<Renderer> ().material = GameObject.Find ("LanguageManager").GetComponent<LanguageManager> ().regularFont.material;
			}
			Extensions.TextMesh (GameObject.Find ("outOfMovesText")).text = "Booom!";
			Extensions.TextMesh (GameObject.Find ("longOutOfMovesText")).text = LanguageManager.continueLongBombText;
		}
		
		// SendMessage calls funk on each component of these objects. Unity logs an error if none
		// of them has that method.
		GameObject.Find ("outOfMovesText").SendMessage ("funk");
		GameObject.Find ("longOutOfMovesText").SendMessage ("funk");
		// The third argument is false only when the language is "_jp".
		TextMeshExtensions.AdjustFontSize(Extensions.TextMesh (GameObject.Find ("longOutOfMovesText")), true, LanguageManager.chosenLanguage=="_jp"?false:true, true, false);
		
		GameObject.Find ("musicGame1").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("musicGame2").GetComponent<AudioSource> ().Stop ();
		StopAnimiranjeHinta ();

		// Analytics reports only when an AnalyticsManager object exists in the scene.
		if ((GameObject.Find ("AnalyticsManager") != null)) {
			AnalyticsManager.LevelFailed (LoadWorld, LoadLevel);
		}
		
		Extensions.TextMesh (GameObject.Find("ScoreFail")).text = LanguageManager.ScoreInlineText + " " + score.ToString();
		
		// GetInt returns 0 if no high score was stored for this world and level.
		Extensions.TextMesh (GameObject.Find("HighScoreFail")).text = PlayerPrefs.GetInt("HighScoreW" + LoadWorld + "L" + LoadLevel).ToString();
		GameObject.Find("Zaokruzuje anim").GetComponent<ParticleSystem>().Play();
		
		if (SoundManager.soundOn)
						GameObject.Find ("soundZaokruzi").GetComponent<AudioSource> ().Play ();
		
		// The fail sound and the result panel come half a second later, in failOdlozen.
		Invoke ("failOdlozen", 0.5f);
	}
	
	/// <summary>
	/// Second stage of the fail sequence: it shows the level number and the result panel, then sets
	/// animiranjeDoKraja.
	/// </summary>
	void failOdlozen ()
	{
		if (SoundManager.soundOn)
						GameObject.Find ("soundFail").GetComponent<AudioSource> ().Play ();
		
		
		// Shows a running level number across worlds of 20 levels. For example, world 2 level 5
		// gives (2-1)*20+5 = 25.
		Extensions.TextMesh (GameObject.Find("LEVELFail")).text = (((LoadWorld -1) * 20) + LoadLevel).ToString();
		
		// The clip is rewound to time 0 at speed 1, so it plays forward from its first frame
		// whatever state it was left in.
		GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].normalizedTime = 0;
		GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].speed = 1;
		GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
		
		GameObject.Find("srce iznenadi").GetComponent<ParticleSystem>().Play();
		
		GameObject.Find("holder za animaciju").GetComponent<Animation>().Play("Silazi ovaj na pozornici");
		animiranjeDoKraja = true;
	}
	
	
	
	
	/// <summary>
	/// Returns true and starts the win sequence only if every mission goal is met. It returns false
	/// after the game has ended or during a restart.
	/// </summary>
	bool ProveriPobedu ()
	{
		if (endOfGame || restarting) {
			return false;
		}
		bool win = true;
		// The missions are joined with AND: the first unmet goal sets win to false and stops the
		// loop. With zero missions, or a type not listed below, win stays true.
		for (int a = 0; a < numberOfMissions; a++) {
			// On a tutorial level with movesSoFar at 0, the loop stops before any check and the
			// result counts as a win.
			if (tutorijalOnThisLevel == true && movesSoFar == 0)
				break;
			// On a tutorial level, a PointsTurns mission that has reached the score cap counts as
			// not won.
			if (tipNivoa [a] == GameTypes.PointsTurns && tutorijalOnThisLevel == true && score >= levelScoreCap) {
				win = false;
				break;
			}
			switch (tipNivoa [a]) {
			case GameTypes.PointsTurns:
				// Points goals need score >= levelScoreCap. The other goals count down and are met
				// once their counter is 0 or below.
				if (score < levelScoreCap) {
					win = false;
				}
				break;
			case GameTypes.PointsTime:
				if (score < levelScoreCap) {
					win = false;
				}
				break;
			case GameTypes.BringDownTurns:
				if (bringDownNumber > 0) {
					win = false;
				}
				break;
			case GameTypes.BringDownTime:
				if (bringDownNumber > 0) {
					win = false;
				}
				break;
			case GameTypes.CollectTurns:
				if (totalSoFar > 0) {
					win = false;
				}
				break;
			case GameTypes.CollectTime:
				if (totalSoFar > 0) {
					win = false;
				}
				break;
			case GameTypes.RocketTurns:
				if (totalSoFar > 0) {
					win = false;
				}
				break;
			case GameTypes.RocketTime:
				if (totalSoFar > 0) {
					win = false;
				}
				break;
			case GameTypes.JellyTurns:
				if (totalJelly > 0) {
					win = false;
				}
				break;
			case GameTypes.JellyTime:
				if (totalJelly > 0) {
					win = false;
				}
				break;
			case GameTypes.BalanceTurns:
				if (totalSoFar > 0) {
					win = false;
				}
				break;
			case GameTypes.BalanceTime:
				if (totalSoFar > 0) {
					win = false;
				}
				break;
			case GameTypes.DigTime:
				if (currentDigLevel > 0) {
					win = false;
				}
				break;
			case GameTypes.DigTurns:
				if (currentDigLevel > 0) {
					win = false;
				}
				break;
			}
			if (win == false)
				break;
		}
		if (win == true) {
			// The countdown is stopped and hidden before the win sequence runs, so the timer
			// cannot run out during the win animation.
			StopCoroutine ("gameCountDown");
			GameObject.Find ("Odbrojavanje").GetComponent<Renderer> ().enabled = false;
			AnimiranjeKrajaPobeda ();
		}
		return win;
	}
	
	/// <summary>
	/// Runs the win sequence: effects, door close, updates to the saved star progress, and finally
	/// the PomocnoAnimiranjeKrajaPobeda coroutine.
	/// </summary>
	void AnimiranjeKrajaPobeda ()
	{
		
		// Runs before the endOfGame guard, so the countdown sound stops even if an end sequence
		// has already started.
		GameObject.Find ("soundCountDown").GetComponent<AudioSource> ().Stop ();
		if (endOfGame)
			return;
		endOfGame = true;
		
		
		Lopov3.SetActive (false);
		
		Lopov4.SetActive (true);
		
		if (SoundManager.soundOn)
						GameObject.Find ("soundWinner").GetComponent<AudioSource> ().Play ();
		
		zatvoriVrata ();
		if (SoundManager.soundOn)
			GameObject.Find ("soundLopovUzima").GetComponent<AudioSource> ().Play ();
		Extensions.Animator (GameObject.Find ("Sef")).Play ("Sef Animacija 2");
		
		
		Lopov3.SetActive (false);

		//SETOVANJE STAR
		PlayerPrefs.SetInt("tutorijalNivo" + LoadLevel, 1);
		// The tutorijalNivo key written just above lets CheckForRandomMove show hints on this
		// level later. pustiPrase is true on a tutorial level, when the stored value is 0 or -1
		// (GetInt also gives 0 for a missing key), or when the world has UnlockedMoreStars and the
		// stored value is neither 3 nor startStars.
		if (tutorijalOnThisLevel == true || PlayerPrefs.GetInt ("world" + LoadWorld + "star" + LoadLevel) == 0 ||PlayerPrefs.GetInt ("world" + LoadWorld + "star" + LoadLevel) == -1 || (PlayerPrefs.HasKey ("world" + LoadWorld + "UnlockedMoreStars") && PlayerPrefs.GetInt ("world" + LoadWorld + "star" + LoadLevel) != 3 &&  PlayerPrefs.GetInt ("world" + LoadWorld + "star" + LoadLevel) != startStars)) { 
			pustiPrase = true;
			AnalyticsManager.NewStar(LoadWorld, LoadLevel, startStars);
		} else {
						pustiPrase = false;	
				}
		// Progress changes only when the level already has a star key. A stored 0 becomes 1, and
		// the next level is opened with 0, both in PlayerPrefs and through ServerManager.
		if (PlayerPrefs.HasKey ("world" + LoadWorld + "star" + LoadLevel)) {
			GameObject.Find ("ButtonNextStar").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("ButtonNextStar").GetComponent<Collider> ().enabled = false;
			
			if (PlayerPrefs.GetInt ("world" + LoadWorld + "star" + LoadLevel) == 0) {
				
				PlayerPrefs.SetInt ("world" + LoadWorld + "star" + LoadLevel, 1);
				PlayerPrefs.Save ();
				// Level 20 has no next level, so it sets the world's UnlockedMoreStars key
				// instead.
				if (LoadLevel != 20) {
					PlayerPrefs.SetInt ("world" + LoadWorld + "star" + (LoadLevel + 1), 0);
					ServerManager.activeObject.SetProgress (LoadWorld, LoadLevel + 1, 0, 0);
					PlayerPrefs.Save ();
				} else {
					PlayerPrefs.SetInt ("world" + LoadWorld + "UnlockedMoreStars", 1);
					PlayerPrefs.Save ();	
				}
			} else if (PlayerPrefs.HasKey ("world" + LoadWorld + "UnlockedMoreStars")) {
				// The 2 to 3 step is checked before the 1 to 2 step, so one win raises the value
				// by at most one. For example, a stored 1 becomes 2 (and shows ButtonNextStar). A
				// stored 2 with startStars 3 becomes 3, and the next check then reads 3 and does
				// nothing.
				if (PlayerPrefs.GetInt ("world" + LoadWorld + "star" + LoadLevel) == 2 && startStars == 3) { 
					PlayerPrefs.SetInt ("world" + LoadWorld + "star" + LoadLevel, 3);
					PlayerPrefs.Save ();
				}
				if (PlayerPrefs.GetInt ("world" + LoadWorld + "star" + LoadLevel) == 1) {
					
					GameObject.Find ("Interfejs Gameplay_Kraj win").transform.FindChild ("ButtonNextStar").
					GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("Interfejs Gameplay_Kraj win").transform.FindChild ("ButtonNextStar").
					GetComponent<Collider> ().enabled = true;
					
					PlayerPrefs.SetInt ("world" + LoadWorld + "star" + LoadLevel, 2);
					PlayerPrefs.Save ();
				}
			}
		} 

		// Sets the class member win. This method declares no local variable with that name.
		win = true; 
		
		// This repeats the countdown stop from ProveriPobedu, so it also covers calls that do not
		// come through there.
		if (IsTimeMission () == true) {
			StopCoroutine ("gameCountDown");
			GameObject.Find ("Odbrojavanje").GetComponent<Renderer> ().enabled = false;
		}
      	
		StartCoroutine ("PomocnoAnimiranjeKrajaPobeda");
     
	}
}
