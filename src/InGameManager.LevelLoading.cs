/*
 * Builds a match-three board and its goals from a text table in Resources named
 * "Tables/TableLevel" plus (LoadWorld-1)*20 + LoadLevel, so world 2, level 3 loads TableLevel23.
 * InicijalizujTablu reads the goal types, sizes the goal arrays, sums totalCollect and reads the
 * teleporters, then runs UcitajTablu. UcitajTablu fills glavnaMatrica and jellyMatrica, sets the
 * move or time limit for the chosen star count, and reads the optional drop, bomb, rocket and
 * chameleon settings. restartLevel moves the old gems off, resets the shared counters and flags,
 * waits 1.2 seconds and runs UcitajTablu again on the arrays InicijalizujTablu made. Every grid in
 * the table lists its top row first, which becomes row brojVrsta-1, so row 0 is the bottom.
 */
#define MY_ASSERTIONS
#undef MY_ASSERTIONS
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Globalization;
using UnityEngine.SceneManagement;


public partial class InGameManager : MonoBehaviour
{
	/// <summary>
	/// First start of a level, from Awake. UcitajTablu expects the goal types and the sizes of the
	/// goal lists to be known, and a restart keeps them, so they are read here from the goal names
	/// and the goal lines for the chosen star count; then the board and the goals are built as on
	/// a restart, and the tutorials that belong to the level are started.
	/// </summary>
	private void InicijalizujTablu()
	{
		// Loads the same table UcitajTablu reads, split into lines on '\n'.
		string[] lines = (Resources.Load("Tables/TableLevel"+((LoadWorld-1)*20 + LoadLevel)) as TextAsset).text.Split('\n');
		int kolona = int.Parse(lines[0]);
		int vrsta = int.Parse(lines[1]);
		int lineCounter = 3;
		if (lines[lineCounter].Contains("#"))
			numberOfMissions = int.Parse(lines[lineCounter++].Remove(0,1));
		// Skips the vrsta board lines, which leaves lineCounter on the first goal name.
		lineCounter += vrsta;
		tipNivoa = new GameTypes[numberOfMissions];
		// Goal kinds the level lacks keep a zero-length array, so these fields are never null once
		// this line has run.
		collectCandyRegular = collectCandyRocket = collectCandy = collectCandy2 = new CandyForCollecting[0];
		// -1 marks a column with no start or no end; UcitajTablu writes the row of each 'S' and
		// 'E' into these arrays and does not recreate them, so a restart keeps the same arrays.
		bringDownStartPos = new int[kolona];
		bringDownEndPos = new int[kolona];
		for (int i = 0; i < kolona; i++)
			bringDownStartPos[i] = bringDownEndPos[i] = -1;
		// totalCollect sums every goal count below for the chosen star count, and UcitajTablu
		// copies it to totalSoFar on each load.
		totalCollect = 0;
		for (int i = 0; i < numberOfMissions; i++)
		{
			// "ScoreInTurns" names GameTypes.PointsTurns, "CollectInTime" CollectTime, and so on.
			tipNivoa[i] = (GameTypes)System.Enum.Parse(typeof(GameTypes), lines[lineCounter].Trim().Replace("Score", "Points").Replace("In", ""));
			// The name sits at lineCounter and the per-star goal lines follow it in star order, so
			// with startStars 2 cilj is the second of them. A balance goal line splits on '/' into
			// its two sides.
			string[] cilj = lines[lineCounter + startStars].Split('/');
			// In collect levels collectCandy is the same list, since jumpers take their colour
			// from it.
			if (tipNivoa[i] == GameTypes.CollectTurns || tipNivoa[i] == GameTypes.CollectTime)
				collectCandy = collectCandyRegular = NapraviCiljeve(cilj[0], 0);
			// Rocket goals start at colour 0, like regular collect goals.
			if (tipNivoa[i] == GameTypes.RocketTurns || tipNivoa[i] == GameTypes.RocketTime)
				collectCandyRocket = NapraviCiljeve(cilj[0], 0);
			if (tipNivoa[i] == GameTypes.BalanceTurns || tipNivoa[i] == GameTypes.BalanceTime)
			{
				// The right side's colours continue after the left side's: "3;2/4;1" gives colours
				// 0 and 1 in collectCandy, colours 2 and 3 in collectCandy2, and adds 3+2+4+1 = 10
				// to totalCollect.
				collectCandy = NapraviCiljeve(cilj[0], 0);
				collectCandy2 = NapraviCiljeve(cilj[1], collectCandy.Length);
			}
			// The next goal name follows this goal's lines, counted as UcitajTablu reads them.
			if (tipNivoa[i] == GameTypes.JellyTurns || tipNivoa[i] == GameTypes.JellyTime)
				lineCounter += 4 + vrsta;
			else if (tipNivoa[i] == GameTypes.BringDownTurns || tipNivoa[i] == GameTypes.BringDownTime)
				lineCounter += 5 + vrsta;
			else if (tipNivoa[i] == GameTypes.BalanceTurns || tipNivoa[i] == GameTypes.BalanceTime || tipNivoa[i] == GameTypes.DigTurns || tipNivoa[i] == GameTypes.DigTime)
				lineCounter += 6;
			else
				lineCounter += 5;
		}
		// The teleporters follow the tail (drop rate, bomb rate, bomb default, the bomb grid, the
		// rockets, their rate and the chameleon rate): "x:y:x1:y1$" for each, entry cell x:y fed
		// from exit cell x1:y1.
		lineCounter += 6 + vrsta;
		// Only a line containing ':' is read as teleporters; when the table ends earlier or the
		// line holds something else, teleporteri is not assigned here.
		if (lines.Length > lineCounter && lines[lineCounter].Contains(":"))
		{
			teleporteri = new Dictionary<string, TeleporterClass>();
			string[] tp = lines[lineCounter].Split('$');
			// The piece after the final '$' is empty and skipped, so "3:0:5:8$" makes one entry,
			// key "3:0", with exit (5,8).
			for (int i = 0; i < tp.Length-1; i++)
			{
				string[] t = tp[i].Split(':');
				teleporteri[t[0] + ":" + t[1]] = new TeleporterClass { x1 = int.Parse(t[2]), y1 = int.Parse(t[3]) };
			}
		}
		// UcitajTablu reads rotateDeadDig to decide whether 'M', 'D' and 'N' cells get a gem, so
		// it has to be set before UcitajTablu runs.
		rotateDeadDig = IsDigMission();
		// SetUpMissionText runs before the board exists, so it only has the goal types and goal
		// arrays built above to work with.
		SetUpMissionText();
		// The scale pans are shown before UcitajTablu fills the jar.
		if (LevelTypeContains(GameTypes.BalanceTurns) || LevelTypeContains(GameTypes.BalanceTime))
			EnableScale();
		// UcitajTablu never waits, so glavnaMatrica and bringDownNumber already hold the new level
		// when the next line runs, and the teleport walk below reads the new board.
		StartCoroutine(UcitajTablu());
		// bringDownNumber is replaced for each bring-down goal in UcitajTablu, so startBringDown
		// keeps the count of the last one read.
		startBringDown = bringDownNumber;
		// The refill's order: each column from the bottom up to the first exit cell or hole; an
		// entry cell goes on through its exit with NastaviListu.
		if (teleporteri != null)
		{
			// One list per column, added in column order, so _teleportList[i] belongs to column i
			// before SortTpList runs.
			_teleportList = new List<List<Vector2>>();
			for (int i = 0; i < kolona; i++)
			{
				List<Vector2> lista = new List<Vector2>();
				// A column's walk from row 0 stops at the first empty cell, at any cell that is
				// some teleporter's exit, or right after an entry cell has been added and handed
				// to NastaviListu. For column 2 with an entry at (2,3), the list is (2,0) to (2,3)
				// and NastaviListu goes on from that entry. Each cell costs a scan over every
				// teleporter.
				for (int j = 0; j < vrsta && glavnaMatrica[i, j] != null && !teleporteri.Values.Any(t => t.x1 == i && t.y1 == j); j++)
				{
					// cuSeKrecem is set on every cell the walk reaches, the entry cell included.
					glavnaMatrica[i, j].cuSeKrecem = true;
					lista.Add(new Vector2(i, j));
					if (teleporteri.ContainsKey(i + ":" + j))
					{
						NastaviListu(i, j, lista);
						break;
					}
				}
				_teleportList.Add(lista);
			}
			SortTpList();
		}
		// The same test as Intro2Wait, which then leaves the mission info to the tutorial.
		if (startStars == 1 && LoadWorld == 1 && LoadLevel < 7 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
		{
			// TutorialHandler runs after the board is built, so it sees the filled glavnaMatrica.
			TutorialHandler();
			// The tutorial gives its own number of moves.
			GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
		}
		// Cast flattens the two-dimensional board, so one Any test covers every cell; empty cells
		// are skipped by the null check.
		if (glavnaMatrica.Cast<GemScript>().Any(gem => gem != null && gem.tipLoptice.GemType == GemTypeEnum.Jumper))
			JumperTutorial();
	}

	/// <summary>
	/// One goal per ';' entry. Entry q is colour prvaBoja + q; its count, without a trailing type
	/// letter, adds to totalCollect. UcitajTablu sets the counts and types.
	/// </summary>
	private CandyForCollecting[] NapraviCiljeve(string linija, int prvaBoja)
	{
		// An empty line still gives one entry, because Split returns a single empty piece, and
		// int.Parse then throws on it.
		string[] delovi = linija.Split(';');
		CandyForCollecting[] ciljevi = new CandyForCollecting[delovi.Length];
		for (int q = 0; q < delovi.Length; q++)
		{
			// Entries take consecutive colours starting at prvaBoja: with prvaBoja 2, the first
			// entry gets colour 2 and the second colour 3.
			ciljevi[q].boja = (GemColorEnum)(prvaBoja + q);
			// TrimEnd strips any run of the letters A, Q, H, V, S, B and T from the end, so "12B"
			// adds 12; any other trailing letter makes int.Parse throw.
			totalCollect += int.Parse(delovi[q].TrimEnd('A', 'Q', 'H', 'V', 'S', 'B', 'T'));
		}
		return ciljevi;
	}

	/// <summary>
	/// Clears the board for another try of the same level and then rebuilds it with UcitajTablu.
	/// The loop, balance and Lopov resets at the top run on every call; when a restart is already
	/// under way the method stops right after them, so two calls never clear the board twice.
	/// Removed gems leave through MoveOutRestart and stay in listaZaShuffle until the next restart
	/// destroys them.
	/// </summary>
	private IEnumerator restartLevel()
	{
		jumping = 0;
		readyToFinish = false;
		vagicaFail = false;
		killedByLoop = false;
		popuniTabluBezPoteza = 0;
		otvoriVrata();
		// After these checks only Lopov is active; Lopov2 to Lopov6 are hidden.
		if(Lopov2.activeSelf)
		{
			Lopov2.SetActive(false);
		}
		if(Lopov3.activeSelf)
		{
			Lopov3.SetActive(false);
		}
		if(Lopov4.activeSelf)
		{
			Lopov4.SetActive(false);
		}
		if(Lopov5.activeSelf)
		{
			Lopov5.SetActive(false);
		}
		if(Lopov6.activeSelf)
		{
			Lopov6.SetActive(false);
		}
		if(!Lopov.activeSelf)
		{
			Lopov.SetActive(true);
		}
		animiranjeDoKraja = false;
		// A second call made during a restart gets only the resets above and returns here.
		if (restarting)
			yield break;
		restarting = true;
		EnableMake();
		numberOfSpecial = 0;
		digRepetition = 0;
		// A non-zero scale means the KaBOOM object is showing; its Kaboom clip is played backwards
		// from its end, normalizedTime 1 with speed -1, instead of being hidden at once.
		if (GameObject.Find("KaBOOM").transform.localScale != Vector3.zero)
		{
			GameObject.Find("KaBOOM").GetComponent<Animation>()["Kaboom"].normalizedTime = 1.0f;
			GameObject.Find("KaBOOM").GetComponent<Animation>()["Kaboom"].speed = -1.0f;
			GameObject.Find("KaBOOM").GetComponent<Animation>().Play("Kaboom");
		}
		if (GameObject.Find("Baloon HOLDER").transform.localScale != Vector3.zero)
		{
			GameObject.Find("Baloon HOLDER").transform.GetChild(0).GetComponent<Animator>().Play("Baloon explode");
		}
		// Stays false until the end of UcitajTablu sets potezDozvoljen back to true.
		InGameManager.potezDozvoljen = false;
		bombOnScreen = 0;
		if (SoundManager.soundOn)
			GameObject.Find ("soundShuffle").GetComponent<AudioSource>().Play ();
		InGameManager.EndOfMove = null;
		InGameManager.EndOfMoveRocket = null;
		bringDownOnScreen = 0;
		// UcitajTablu adds each bring-down goal's count to bringDownNumberToSpawn;
		// InicijalizujTablu does not zero it, so on a first start UcitajTablu adds to whatever the
		// field already holds.
		bringDownNumber = 0;
		bringDownNumberToSpawn = 0;
		restarting = true;
		shuffling = false;
		shufflingStart = 0;
		// StopCoroutine with a name only stops a Shuffle coroutine that was started by that name.
		StopCoroutine("Shuffle");
		shuffling = false;
		shufflingStart = 0;
		// Gems sent off by the previous restart are destroyed only now; the lists are then made
		// new to collect this restart's gems.
		if (listaZaShuffle != null)
		{
			foreach (GemScript gem in listaZaShuffle)
			{
				if (gem != null && gem.gameObject != null)
				{
					Destroy(gem.gameObject);
				}
			}
		}
		listaZaShuffle = new List<GemScript>();
		pozicijeZaShuffle = new List<Vector2>();
		
		// One frame passes before the Shuffler_0 animator is stopped and set to "Shuffle izlazi".
		yield return null;
		GameObject.Find("Shuffler_0").GetComponent<Animator>().StopPlayback();
		GameObject.Find("Shuffler_0").GetComponent<Animator>().Play("Shuffle izlazi");
		// Only the first goal decides the bar reset: every type except the balance and dig types
		// empties the Energija bar by setting its holder's height and the texture's vertical scale
		// to 0.
		switch (tipNivoa[0])
		{
		case GameTypes.PointsTurns:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		case GameTypes.PointsTime:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		case GameTypes.BringDownTurns:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		case GameTypes.BringDownTime:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		case GameTypes.CollectTurns:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		case GameTypes.CollectTime:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		case GameTypes.RocketTurns:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		case GameTypes.RocketTime:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		case GameTypes.JellyTurns:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		case GameTypes.JellyTime:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		case GameTypes.BalanceTurns:
			break;
		case GameTypes.BalanceTime:
			break;
		case GameTypes.DigTime:
			break;
		case GameTypes.DigTurns:
			break;
		default:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, 0, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 0);
			break;
		}
		for (int i = 0; i < brojKolona; i++)
		{
			for (int j = 0; j < brojVrsta; j++)
			{
				// Cells already marked for destroy and dead cells stay where they are; every other
				// gem is recorded with its position, sent off with MoveOutRestart, and its cell
				// emptied so UcitajTablu can fill it.
				if (glavnaMatrica[i, j] != null && !glavnaMatrica[i, j].markedForDestroy)
				{
					if (glavnaMatrica[i,j].tipLoptice.GemType != GemTypeEnum.Dead && glavnaMatrica[i,j].tipLoptice.GemType != GemTypeEnum.DeadMoveThrough)
					{
						pozicijeZaShuffle.Add(new Vector2(i, j));
						listaZaShuffle.Add(glavnaMatrica[i, j]);
						glavnaMatrica[i, j].MoveOutRestart();
						glavnaMatrica[i, j] = null;

					}
				}
			}
		}
		// ResetDrill is started by name. When dead cells are built as gems, that is when
		// rotateDeadDig is set, they are destroyed here because UcitajTablu builds them again;
		// every DeadHolder is hidden and each child of iviceHolder is destroyed, the last child
		// first.
		if (LevelTypeContains(GameTypes.DigTurns) || LevelTypeContains(GameTypes.DigTime))
		{
			StartCoroutine("ResetDrill");
			if (rotateDeadDig)
			{
				for (int j = 0; j < brojVrsta; j++)
				{
					for (int i = 0; i < brojKolona; i++)
					{
						if (glavnaMatrica[i,j] != null && glavnaMatrica[i,j].tipLoptice.IsDead())
						{
							Destroy (glavnaMatrica[i,j].gameObject);
							glavnaMatrica[i,j] = null;
						}
						// The DeadHolder name index is i+j*brojVrsta, the same formula UcitajTablu
						// uses when it shows them again.
						GameObject.Find("DeadHolder"+(i+j*brojVrsta)).SpriteRenderer().enabled = false;
					}
				}
				int brojac = GameObject.Find("iviceHolder").transform.childCount;
				for (int i = brojac-1; i >=0; i--)
				{
					Destroy(GameObject.Find("iviceHolder").transform.GetChild(i).gameObject);
				}
			}
		}
		// Jelly gems leave the same way as the board's, into listaZaShuffle and out through
		// MoveOutRestart, and UcitajTablu then makes a new jellyMatrica for each jelly goal.
		if(LevelTypeContains(GameTypes.JellyTime) || LevelTypeContains(GameTypes.JellyTurns))
		{
			for (int i = 0; i < brojKolona; i++)
			{
				for (int j = 0; j < brojVrsta; j++)
				{
					if (jellyMatrica[i, j] != null)
					{
						if (jellyMatrica[i,j].tipLoptice.GemType != GemTypeEnum.Dead && jellyMatrica[i,j].tipLoptice.GemType != GemTypeEnum.DeadMoveThrough)
						{
							pozicijeZaShuffle.Add(new Vector2(i, j));
							listaZaShuffle.Add(jellyMatrica[i, j]);
							jellyMatrica[i, j].MoveOutRestart();
							jellyMatrica[i, j] = null;
						}
					}
				}
			}
		}
		// Stops the timer by name and hides Odbrojavanje; UcitajTablu starts gameCountDown again
		// for time goals.
		StopCoroutine("gameCountDown");
		GameObject.Find("Odbrojavanje").GetComponent<Renderer>().enabled = false;
		// Together the six waits put 1.2 seconds between clearing the board and building the new
		// one.
		yield return new WaitForSeconds(.2f); //6

		yield return new WaitForSeconds(.2f);//5

		yield return new WaitForSeconds(.2f);//4

		yield return new WaitForSeconds(.2f);//3

		yield return new WaitForSeconds(.2f);//2

		yield return new WaitForSeconds(.2f);//1
		// restartLevel finishes once UcitajTablu has run; restarting stays set until UcitajTablu
		// clears it.
		yield return StartCoroutine(UcitajTablu());
	}

	/// <summary>
	/// Reads the level table and builds the board and the goals from it. restartLevel runs it after
	/// clearing the old board; InicijalizujTablu runs it on the first start. It never waits, so it
	/// is done when StartCoroutine returns.
	/// </summary>
	private IEnumerator UcitajTablu()
	{
		// The score and its text restart at 0 on both a first start and a restart.
		InGameManager.score = 0;
		GameObject.Find("scoreText").GetComponent<TextMesh>().text = InGameManager.score.ToString();
		TextAsset levelData = Resources.Load("Tables/TableLevel"+((LoadWorld-1)*20 + LoadLevel)) as TextAsset;
		int lineCounter = 0;
		string[] lines = levelData.text.Split ('\n');
		brojKolona = int.Parse(lines[lineCounter++]);
		brojVrsta = int.Parse(lines[lineCounter++]);
		brojRazlBoja = int.Parse(lines[lineCounter++].Split('#')[0]);
		if (lines [lineCounter].Contains ("#")) {
			numberOfMissions = int.Parse(lines[lineCounter++].Remove(0,1));
			toAdd = 7;
		}
		// CurrentLine is the board row being written, counting up from 0 at the bottom.
		int CurrentLine = 0;
		for(int j = brojVrsta-1; j>=0; j--)
		{
			string castedLine = lines[brojVrsta + toAdd - lineCounter];
			lineCounter++;
			for(int i = 0; i<brojKolona; i++)
			{
				// Cells marked 'M', 'D' or 'N' get no random gem; they get a gem in the branch
				// below only when rotateDeadDig is set.
				if (castedLine[i] != 'M' && castedLine[i] != 'D' && castedLine[i] != 'N')
				{
					// Each new gem starts at pozitionOutside with its grid position set, and
					// MoveBackRestart is called on it before it is painted.
					GemScript Gem = (Instantiate(lopticaObjekat, pozitionOutside, Quaternion.identity) as GameObject).GetComponent<GemScript>();
					Gem.transform.parent = lopticeHolder;
					Gem.polozajUmatrici = new Vector2(i, CurrentLine);
					Gem.targetPolozajUmatrici = new Vector2(i, CurrentLine);
					Gem.krecemSe = false;
					Gem.brzinaKretanja = brzinaPada;
					Gem.smerKretanja = new Vector2(0, -1);
					Gem.Path = null;
					Gem.MoveBackRestart();
					int colorForFill;
					// Draws colours until at most one of the two cells to the left and the two
					// cells below has the drawn colour. Rows fill left to right from row 0 up, so
					// only those neighbours hold this pass's gems. With red at (i-1) and (i-2),
					// red is rejected; red at (i-1) and red directly below is also rejected,
					// though those two cells form no line.
					do {
						int count = 0;
						colorForFill = Random.Range(0, brojRazlBoja);
						if(i-1>=0)
						{
							if(glavnaMatrica[i-1, CurrentLine] != null && (int)glavnaMatrica[i-1, CurrentLine].tipLoptice.GemColor == colorForFill)
							{
								count++;
							}
							if(i-2>=0 && glavnaMatrica[i-2, CurrentLine] != null && (int)glavnaMatrica[i-2, CurrentLine].tipLoptice.GemColor == colorForFill)
							{
								count++;
							}

						}
						if(CurrentLine-1>=0)
						{
							if(glavnaMatrica[i, CurrentLine-1] != null && (int)glavnaMatrica[i, CurrentLine-1].tipLoptice.GemColor == colorForFill)
							{
								count++;
							}
							if(CurrentLine-2>=0 && glavnaMatrica[i, CurrentLine-2] != null && (int)glavnaMatrica[i, CurrentLine-2].tipLoptice.GemColor == colorForFill)
							{
								count++;
							}
						}
						if(count < 2)
							break;

					} while(true);
					// OfarbajSe receives the colour and the table character, and the Contagious
					// test below reads the gem's type after that call.
					Gem.OfarbajSe(colorForFill, castedLine[i].ToString());



					glavnaMatrica[i, CurrentLine] = Gem;
					if(Gem.tipLoptice.GemType == GemTypeEnum.Contagious)
					{
						// foundContagious is only ever set to true in this method, never cleared.
						foundContagious = true;
					}
				}
				else if(rotateDeadDig)
				{ 
					// Dead cells in rotating dig levels are created at their grid position rather
					// than at pozitionOutside, take any colour without the neighbour check, and
					// skip MoveBackRestart.
					GemScript Gem = (Instantiate(lopticaObjekat, new Vector3(i, CurrentLine), Quaternion.identity) as GameObject).GetComponent<GemScript>();
					Gem.transform.parent = lopticeHolder;
					Gem.polozajUmatrici = new Vector2(i, CurrentLine);
					Gem.targetPolozajUmatrici = new Vector2(i, CurrentLine);
					Gem.krecemSe = false;
					Gem.brzinaKretanja = brzinaPada;
					Gem.smerKretanja = new Vector2(0, -1);
					Gem.Path = null;
					int colorForFill = Random.Range(0, brojRazlBoja);
					Gem.OfarbajSe(colorForFill, castedLine[i].ToString());
					glavnaMatrica[i, CurrentLine] = Gem;
				}
			}
			CurrentLine++;
		}
		// Each DeadHolder is shown only over a cell whose gem is dead and hidden over every other
		// cell, empty ones included.
		if (rotateDeadDig)
		{
			for (int j = 0; j < brojVrsta; j++)
			{
				for (int i = 0; i < brojKolona; i++)
				{
					if (glavnaMatrica[i,j] != null)
					{
						if (glavnaMatrica[i,j].tipLoptice.IsDead())
						{
							GameObject.Find("DeadHolder"+(i+j*brojVrsta)).SpriteRenderer().enabled = true;
						}
						else
						{
							GameObject.Find("DeadHolder"+(i+j*brojVrsta)).SpriteRenderer().enabled = false;
						}
					}
					else
					{
						GameObject.Find("DeadHolder"+(i+j*brojVrsta)).SpriteRenderer().enabled = false;
					}
				}
			}
		}
		//ucitaj limite igra
		for (int i = 0; i < numberOfMissions; i++)
		{
			// Skips this goal's name line, leaving lineCounter on its first value; each branch
			// below leaves it on the next goal's name or on the grid that follows this goal.
			lineCounter++;
			// With one star each branch reads the first of the three per-star values and skips the
			// other two.
			if (startStars == 1)
			{
				//dig part | yellow
				if (tipNivoa[i] == GameTypes.DigTurns)
				{
					// Dig lines after the name: three dig levels, one per star, then the moves or
					// seconds, then firstRow, which is stored one lower, so 3 in the table gives
					// 2.
					digLevel = int.Parse(lines[lineCounter++]);
					currentDigLevel = digLevel;
					lineCounter++;
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					firstRow = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					firstRow--;
				}
				if (tipNivoa[i] == GameTypes.DigTime)
				{
					digLevel = int.Parse(lines[lineCounter++]);
					currentDigLevel = digLevel;
					lineCounter++;
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					firstRow = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					firstRow--;
				}
				//balance part | orange
				if (tipNivoa[i] == GameTypes.BalanceTime)
				{
					// Balance lines after the name: three goal lines, one per star, each
					// "left/right" with ';' between the counts, then the time or moves limit, then
					// maxBalanceGap.
					collectPartBalance = lines[lineCounter++].Split('/');
					int brojPartBalance = 0;
					string[] miniS = collectPartBalance[brojPartBalance].Split(';');
					string[] miniS2 = collectPartBalance[brojPartBalance+1].Split(';');

					char sign;
					for (int q = 0; q < miniS.Length; q++)
					{
						// A count ending in a letter keeps type All and only its digits before the
						// letter; the first such count calls TutorialHandler2, and only while the
						// PlayerPrefs key tutorijalSpecijalne is unset, since the key is set right
						// then.
						collectCandy[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS[q], out collectCandy[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS[q][miniS[q].Length - 1];
							collectCandy[q].number = int.Parse(miniS[q].Remove(miniS[q].Length-1));
						}
					}
					for (int q = 0; q < miniS2.Length; q++)
					{
						collectCandy2[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS2[q], out collectCandy2[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS2[q][miniS2[q].Length - 1];
							collectCandy2[q].number = int.Parse(miniS2[q].Remove(miniS2[q].Length-1));
						}
					}

					lineCounter++;
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					maxBalanceGap = int.Parse(lines[lineCounter++]);
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}

				if(tipNivoa[i] == GameTypes.BalanceTurns)
				{
					collectPartBalance = lines[lineCounter++].Split('/');
					Debug.Log (lines[lineCounter-1]);
					int brojPartBalance = 0;
					string[] miniS = collectPartBalance[brojPartBalance].Split(';');
					string[] miniS2 = collectPartBalance[brojPartBalance+1].Split(';');

					char sign;
					for (int q = 0; q < miniS.Length; q++)
					{
						collectCandy[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS[q], out collectCandy[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS[q][miniS[q].Length - 1];
							collectCandy[q].number = int.Parse(miniS[q].Remove(miniS[q].Length-1));
						}
					}
					for (int q = 0; q < miniS2.Length; q++)
					{
						collectCandy2[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS2[q], out collectCandy2[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS2[q][miniS2[q].Length - 1];
							collectCandy2[q].number = int.Parse(miniS2[q].Remove(miniS2[q].Length-1));
						}
					}
					lineCounter++;
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					maxBalanceGap = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}

				//points turns CORRECT
				if(tipNivoa[i] == GameTypes.PointsTurns)
				{
					// Points lines after the name: three score caps, one per star, then the move
					// or time limit.
					levelScoreCap = int.Parse(lines[lineCounter++]);
					lineCounter++;
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}
				//points time  CORRECT
				if(tipNivoa[i] == GameTypes.PointsTime)
				{
					levelScoreCap = int.Parse(lines[lineCounter++]);
					lineCounter++;
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
				}
				//bringdown turns CORRECT
				if(tipNivoa[i] == GameTypes.BringDownTurns)
				{
					// bringDownNumber is replaced, while bringDownNumberToSpawn is added to.
					// The spawn total is set back to zero near the start of this method.
					bringDownNumberToSpawn += (bringDownNumber = int.Parse(lines[lineCounter++]));
					// Bring-down lines after the name: the piece count, then three limits, one per
					// star; with one star the first limit is read and the other two skipped.
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
					lineCounter++;
					lineCounter++;
				}
				//bringdown time CORRECT
				if(tipNivoa[i] == GameTypes.BringDownTime)
				{
					bringDownNumberToSpawn += (bringDownNumber = int.Parse(lines[lineCounter++]));
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					lineCounter++;
					lineCounter++;
				}
				//collect turns CORRECT
				if(tipNivoa[i] == GameTypes.CollectTurns)
				{
					// Collect lines after the name: three goal lines, one per star, then the
					// limit. collectCandyRegular was sized by NapraviCiljeve from this same goal
					// line, so q stays inside it. A count such as "12B" passes its last character
					// to ReverseTypeFromToChar for the type; a plain count stays All.
					collectPartRegular = lines[lineCounter++].Split(';');
					for (int q = 0; q < collectPartRegular.Length; q++)
					{
						collectCandyRegular[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(collectPartRegular[q], out collectCandyRegular[q].number))
						{
							char sign = collectPartRegular[q][collectPartRegular[q].Length - 1];
							collectCandyRegular[q].tip = Gem.ReverseTypeFromToChar(sign.ToString());
							collectCandyRegular[q].number = int.Parse(collectPartRegular[q].Remove(collectPartRegular[q].Length-1));
						}
					}
					lineCounter++;
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					Debug.Log (lines[lineCounter]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}
				//collect time CORRECT
				if(tipNivoa[i] == GameTypes.CollectTime)
				{
					collectPartRegular = lines[lineCounter++].Split(';');
					for (int q = 0; q < collectPartRegular.Length; q++)
					{
						collectCandyRegular[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(collectPartRegular[q], out collectCandyRegular[q].number))
						{
							char sign = collectPartRegular[q][collectPartRegular[q].Length - 1];
							collectCandyRegular[q].tip = Gem.ReverseTypeFromToChar(sign.ToString());
							collectCandyRegular[q].number = int.Parse(collectPartRegular[q].Remove(collectPartRegular[q].Length-1));
						}
					}
					lineCounter++;
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
				}
				//rocket turns CORRECT
				if(tipNivoa[i] == GameTypes.RocketTurns)
				{
					// Rocket counts are plain numbers with no trailing letter, and every entry
					// gets type Rocket.
					rocketPart = lines[lineCounter++].Split(';');
					for (int q = 0; q < rocketPart.Length; q++)
					{
						collectCandyRocket[q].tip = CollectTypeEnum.Rocket;
						collectCandyRocket[q].number = int.Parse(rocketPart[q]);
					}
					lineCounter++;
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}
				//rocket time CORRECT
				if(tipNivoa[i] == GameTypes.RocketTime)
				{
					rocketPart = lines[lineCounter++].Split(';');
					for (int q = 0; q < rocketPart.Length; q++)
					{
						collectCandyRocket[q].tip = CollectTypeEnum.Rocket;
						collectCandyRocket[q].number = int.Parse(rocketPart[q]);
					}
					lineCounter++;
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
				}
				//jelly turns CORRECT
				if(tipNivoa[i] == GameTypes.JellyTurns)
				{
					Debug.Log (lines[lineCounter]);
					// Jelly lines after the name: three limits, one per star; the jelly grid
					// follows them.
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					lineCounter++;
					lineCounter++;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}
				//jelly time CORRECT
				if(tipNivoa[i] == GameTypes.JellyTime)
				{
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					lineCounter++;
					lineCounter++;
				}
			}
			else if (startStars == 2)
			{
				if (tipNivoa[i] == GameTypes.DigTurns)
				{
					lineCounter++;
					digLevel = int.Parse(lines[lineCounter++]);
					currentDigLevel = digLevel;
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					firstRow = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					firstRow--;
				}
				if (tipNivoa[i] == GameTypes.DigTime)
				{
					lineCounter++;
					digLevel = int.Parse(lines[lineCounter++]);
					currentDigLevel = digLevel;
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					firstRow = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					firstRow--;
				}
				//balance part 2 | orange
				if (tipNivoa[i] == GameTypes.BalanceTime)
				{
					lineCounter++;
					collectPartBalance = lines[lineCounter++].Split('/');
					int brojPartBalance = 0;
					string[] miniS = collectPartBalance[brojPartBalance].Split(';');
					string[] miniS2 = collectPartBalance[brojPartBalance+1].Split(';');
					
					char sign;
					for (int q = 0; q < miniS.Length; q++)
					{
						collectCandy[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS[q], out collectCandy[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS[q][miniS[q].Length - 1];
							collectCandy[q].number = int.Parse(miniS[q].Remove(miniS[q].Length-1));
						}
					}
					for (int q = 0; q < miniS2.Length; q++)
					{
						collectCandy2[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS2[q], out collectCandy2[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS2[q][miniS2[q].Length - 1];
							collectCandy2[q].number = int.Parse(miniS2[q].Remove(miniS2[q].Length-1));
						}
					}
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					maxBalanceGap = int.Parse(lines[lineCounter++]);
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}

				if(tipNivoa[i] == GameTypes.BalanceTurns)
				{
					lineCounter++;
					collectPartBalance = lines[lineCounter++].Split('/');
					Debug.Log (lines[lineCounter-1]);
					int brojPartBalance = 0;
					string[] miniS = collectPartBalance[brojPartBalance].Split(';');
					string[] miniS2 = collectPartBalance[brojPartBalance+1].Split(';');
					
					char sign;
					for (int q = 0; q < miniS.Length; q++)
					{
						collectCandy[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS[q], out collectCandy[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS[q][miniS[q].Length - 1];
							collectCandy[q].number = int.Parse(miniS[q].Remove(miniS[q].Length-1));
						}
					}
					for (int q = 0; q < miniS2.Length; q++)
					{
						collectCandy2[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS2[q], out collectCandy2[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS2[q][miniS2[q].Length-1];
							collectCandy2[q].number = int.Parse(miniS2[q].Remove(miniS2[q].Length-1));
						}
					}
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					maxBalanceGap = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
					SetMissionText();
				}
				//points turns CORRECT
				if(tipNivoa[i] == GameTypes.PointsTurns)
				{
					lineCounter++;
					levelScoreCap = int.Parse(lines[lineCounter++]);
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}
				//points time
				if(tipNivoa[i] == GameTypes.PointsTime)
				{
					lineCounter++;
					levelScoreCap = int.Parse(lines[lineCounter++]);
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
				}
				//bringdown turns CORRECT
				if(tipNivoa[i] == GameTypes.BringDownTurns)
				{
					// With two stars the count is read, the first limit skipped, the second read,
					// and the third skipped.
					bringDownNumberToSpawn += (bringDownNumber = int.Parse(lines[lineCounter++]));
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
					SetMissionText();
					lineCounter++;
				}
				//bringdown time CORRECT
				if(tipNivoa[i] == GameTypes.BringDownTime)
				{
					bringDownNumberToSpawn += (bringDownNumber = int.Parse(lines[lineCounter++]));
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					SetMissionText();
					lineCounter++;
				}
				//collect turns CORRECT
				if(tipNivoa[i] == GameTypes.CollectTurns)
				{
					lineCounter++;
					collectPartRegular = lines[lineCounter++].Split(';');
					for (int q = 0; q < collectPartRegular.Length; q++)
					{
						collectCandyRegular[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(collectPartRegular[q], out collectCandyRegular[q].number))
						{
							char sign = collectPartRegular[q][collectPartRegular[q].Length - 1];
							collectCandyRegular[q].tip = Gem.ReverseTypeFromToChar(sign.ToString());
							collectCandyRegular[q].number = int.Parse(collectPartRegular[q].Remove(collectPartRegular[q].Length-1));
						}
					}
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
					SetMissionText();
				}
				//collect time CORRECT
				if(tipNivoa[i] == GameTypes.CollectTime)
				{
					lineCounter++;
					collectPartRegular = lines[lineCounter++].Split(';');
					for (int q = 0; q < collectPartRegular.Length; q++)
					{
						collectCandyRegular[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(collectPartRegular[q], out collectCandyRegular[q].number))
						{
							char sign = collectPartRegular[q][collectPartRegular[q].Length - 1];
							collectCandyRegular[q].tip = Gem.ReverseTypeFromToChar(sign.ToString());
							collectCandyRegular[q].number = int.Parse(collectPartRegular[q].Remove(collectPartRegular[q].Length-1));
						}
					}
					lineCounter++;
					SetMissionText();
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
				}
				//rocket turns CORRECT
				if(tipNivoa[i] == GameTypes.RocketTurns)
				{
					lineCounter++;
					rocketPart = lines[lineCounter++].Split(';');
					for (int q = 0; q < rocketPart.Length; q++)
					{
						collectCandyRocket[q].tip = CollectTypeEnum.Rocket;
						collectCandyRocket[q].number = int.Parse(rocketPart[q]);
					}
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
					SetMissionText();
				}
				//rocket time CORRECT
				if(tipNivoa[i] == GameTypes.RocketTime)
				{
					lineCounter++;
					rocketPart = lines[lineCounter++].Split(';');
					for (int q = 0; q < rocketPart.Length; q++)
					{
						collectCandyRocket[q].tip = CollectTypeEnum.Rocket;
						collectCandyRocket[q].number = int.Parse(rocketPart[q]);
					}
					lineCounter++;
					SetMissionText();
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
				}
				//jelly turns CORRECT
				if(tipNivoa[i] == GameTypes.JellyTurns)
				{
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					SetMissionText();
					lineCounter++;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
					
				}
				//jelly time CORRECT
				if(tipNivoa[i] == GameTypes.JellyTime)
				{
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					SetMissionText();
					lineCounter++;
				}

			}
			else if (startStars == 3)
			{
				if (tipNivoa[i] == GameTypes.DigTurns)
				{
					lineCounter++;
					lineCounter++;
					digLevel = int.Parse(lines[lineCounter++]);
					currentDigLevel = digLevel;
					movesSoFar = int.Parse(lines[lineCounter++]);
					firstRow = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					firstRow--;
				}
				if (tipNivoa[i] == GameTypes.DigTime)
				{
					lineCounter++;
					lineCounter++;
					digLevel = int.Parse(lines[lineCounter++]);
					currentDigLevel = digLevel;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					firstRow = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					firstRow--;
				}
				//balance part 3 | orange
				if (tipNivoa[i] == GameTypes.BalanceTime)
				{
					lineCounter++;
					lineCounter++;
					collectPartBalance = lines[lineCounter++].Split('/');
					int brojPartBalance = 0;
					string[] miniS = collectPartBalance[brojPartBalance].Split(';');
					string[] miniS2 = collectPartBalance[brojPartBalance+1].Split(';');

					char sign;
					for (int q = 0; q < miniS.Length; q++)
					{
						collectCandy[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS[q], out collectCandy[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS[q][miniS[q].Length - 1];
							collectCandy[q].number = int.Parse(miniS[q].Remove(miniS[q].Length-1));
						}
					}
					for (int q = 0; q < miniS2.Length; q++)
					{
						collectCandy2[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS2[q], out collectCandy2[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS2[q][miniS2[q].Length - 1];
							collectCandy2[q].number = int.Parse(miniS2[q].Remove(miniS2[q].Length-1));
						}
					}
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					maxBalanceGap = int.Parse(lines[lineCounter++]);
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
					SetMissionText();
					
				}
				
				if(tipNivoa[i] == GameTypes.BalanceTurns)
				{
					lineCounter++;
					lineCounter++;
					collectPartBalance = lines[lineCounter++].Split('/');
					Debug.Log(lines[lineCounter-1]);
					int brojPartBalance = 0;
					string[] miniS = collectPartBalance[brojPartBalance].Split(';');
					string[] miniS2 = collectPartBalance[brojPartBalance+1].Split(';');
					
					char sign;
					for (int q = 0; q < miniS.Length; q++)
					{
						collectCandy[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS[q], out collectCandy[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS[q][miniS[q].Length - 1];
							collectCandy[q].number = int.Parse(miniS[q].Remove(miniS[q].Length-1));
						}
					}
					for (int q = 0; q < miniS2.Length; q++)
					{
						collectCandy2[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(miniS2[q], out collectCandy2[q].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							sign = miniS2[q][miniS2[q].Length-1];
							collectCandy2[q].number = int.Parse(miniS2[q].Remove(miniS2[q].Length-1));
						}
					}
					movesSoFar = int.Parse(lines[lineCounter++]);
					maxBalanceGap = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
					SetMissionText();
				}
				//points turns CORRECT
				if(tipNivoa[i] == GameTypes.PointsTurns)
				{
					lineCounter++;
					lineCounter++;
					levelScoreCap = int.Parse(lines[lineCounter++]);
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}
				//points time
				if(tipNivoa[i] == GameTypes.PointsTime)
				{
					lineCounter++;
					lineCounter++;
					levelScoreCap = int.Parse(lines[lineCounter++]);
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
				}
				//bringdown turns CORRECT
				if(tipNivoa[i] == GameTypes.BringDownTurns)
				{
					// With three stars the count is read and the first two limits skipped before
					// the third is read.
					bringDownNumberToSpawn += (bringDownNumber = int.Parse(lines[lineCounter++]));
					lineCounter++;
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
					SetMissionText();
				}
				//bringdown time CORRECT
				if(tipNivoa[i] == GameTypes.BringDownTime)
				{
					bringDownNumberToSpawn += (bringDownNumber = int.Parse(lines[lineCounter++]));
					lineCounter++;
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					SetMissionText();
				}
				//collect turns CORRECT
				if(tipNivoa[i] == GameTypes.CollectTurns)
				{
					lineCounter++;
					lineCounter++;
					collectPartRegular = lines[lineCounter++].Split(';');
					for (int q = 0; q < collectPartRegular.Length; q++)
					{
						collectCandyRegular[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(collectPartRegular[q], out collectCandyRegular[q].number))
						{
							char sign = collectPartRegular[q][collectPartRegular[q].Length - 1];
							collectCandyRegular[q].tip = Gem.ReverseTypeFromToChar(sign.ToString());
							collectCandyRegular[q].number = int.Parse(collectPartRegular[q].Remove(collectPartRegular[q].Length-1));
						}
					}
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
					SetMissionText();
				}
				//collect time CORRECT
				if(tipNivoa[i] == GameTypes.CollectTime)
				{
					lineCounter++;
					lineCounter++;
					collectPartRegular = lines[lineCounter++].Split(';');
					for (int q = 0; q < collectPartRegular.Length; q++)
					{
						collectCandyRegular[q].tip = CollectTypeEnum.All;
						if(!int.TryParse(collectPartRegular[q], out collectCandyRegular[q].number))
						{
							char sign = collectPartRegular[q][collectPartRegular[q].Length - 1];
							collectCandyRegular[q].tip = Gem.ReverseTypeFromToChar(sign.ToString());
							collectCandyRegular[q].number = int.Parse(collectPartRegular[q].Remove(collectPartRegular[q].Length-1));
						}
					}
					SetMissionText();
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
				}
				//rocket turns CORRECT
				if(tipNivoa[i] == GameTypes.RocketTurns)
				{
					lineCounter++;
					lineCounter++;
					rocketPart = lines[lineCounter++].Split(';');
					for (int q = 0; q < rocketPart.Length; q++)
					{
						collectCandyRocket[q].tip = CollectTypeEnum.Rocket;
						collectCandyRocket[q].number = int.Parse(rocketPart[q]);
					}
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}
				//rocket time CORRECT
				if(tipNivoa[i] == GameTypes.RocketTime)
				{
					lineCounter++;
					lineCounter++;
					rocketPart = lines[lineCounter++].Split(';');
					for (int q = 0; q < rocketPart.Length; q++)
					{
						collectCandyRocket[q].tip = CollectTypeEnum.Rocket;
						collectCandyRocket[q].number = int.Parse(rocketPart[q]);
					}
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
				}
				//jelly turns CORRECT
				if(tipNivoa[i] == GameTypes.JellyTurns)
				{
					lineCounter++;
					lineCounter++;
					movesSoFar = int.Parse(lines[lineCounter++]);
					startMoves = movesSoFar;
					SetMissionText();
					GameObject.Find ("movesText").GetComponent<TextMesh> ().text = movesSoFar.ToString();
				}
				//jelly time CORRECT
				if(tipNivoa[i] == GameTypes.JellyTime)
				{
					lineCounter++;
					lineCounter++;
					secondsSoFar = int.Parse(lines[lineCounter++]);
					startSeconds = secondsSoFar;
					SetMissionText();
					
				}
			}
			// Jelly grid, top row first, one digit per cell: 0 is no jelly, and any other digit d
			// makes a jelly gem painted with OfarbajSe(7, 12+d) and adds d to totalJelly, so a row
			// "0120" adds 3.
			if (tipNivoa [i] == GameTypes.JellyTime || tipNivoa [i] == GameTypes.JellyTurns) {
				totalJelly = 0;
				// A new jellyMatrica is made for each jelly goal, replacing the one restartLevel
				// emptied.
				jellyMatrica = new GemScript[brojKolona,brojVrsta];
				int currentLine = brojVrsta - 1;
				for (int j = brojVrsta - 1; j >= 0; j--) {
					string castedLine = lines [lineCounter++];
					for (int q = 0; q < brojKolona; q++) {
						if (castedLine [q].ToString () != "0") {
							GemScript Gem = (Instantiate (lopticaObjekat, pozitionOutside, Quaternion.identity)as GameObject).GetComponent<GemScript> ();
							Gem.transform.parent = lopticeHolder;
							Gem.polozajUmatrici = new Vector2 (q, currentLine);
							Gem.targetPolozajUmatrici = new Vector2 (q, currentLine);
							Gem.krecemSe = false;
							Gem.brzinaKretanja = brzinaPada;
							Gem.smerKretanja = new Vector2 (0, -1);
							Gem.Path = null;
							Gem.OfarbajSe (7, 12 + int.Parse (castedLine [q].ToString ()));
							Gem.name = "Jelly";
							// Layer 2 is Unity's built-in Ignore Raycast layer.
							Gem.gameObject.layer = 2;
							jellyMatrica [q, currentLine] = Gem;
							totalJelly += int.Parse (castedLine [q].ToString ());
							Gem.MoveBackRestart ();
						}
					}
					// startJelly and the mission text are updated after each row, so they hold the
					// full total once the last row has been read.
					startJelly = totalJelly;
					if (IsTurnMission ()) {
						SetMissionText ();
					}
			
					// The bar is emptied once per row while jellyPunjenje is active.
					if (jellyPunjenje.activeSelf) {
						GameObject.Find ("Energija poeniholder").transform.localScale = new Vector3 (1, 0, 1);
						GameObject.Find ("Energija poeni").transform.GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (1, 0);
					}
					currentLine--;
				}
			}
			// Bring-down grid, top row first: an 'S' stores its row in bringDownStartPos for that
			// column and an 'E' in bringDownEndPos. With more than one in a column, the lowest
			// row, read last, is the one kept.
			if (tipNivoa[i] == GameTypes.BringDownTurns || tipNivoa[i] == GameTypes.BringDownTime)
			{
				int j = 0;
				int brojCevi = 0;
				for (int r = brojVrsta-1; r>=0; r--)
				{
					string castedLine = lines[lineCounter++];
					for (int q = 0; q < brojKolona; q++)
					{
						if (castedLine[q] == 'S')
						{
							bringDownStartPos[q] = r;
						}
						else if (castedLine[q] == 'E')
						{
							bringDownEndPos[q] = r;
							brojCevi++;
						}
					}
				}
			}
		}
		
		// totalCollect was summed once by InicijalizujTablu for the chosen star count, so each
		// load starts totalSoFar from that same total.
		totalSoFar = totalCollect;

		// Each optional setting is read only while lines remain. InvariantCulture makes "0.25"
		// parse with a '.' whatever the device's locale, and a value that fails to parse becomes
		// 0.
		if (lines.Length > lineCounter)
		{
			if(!float.TryParse(lines[lineCounter++], NumberStyles.Number, CultureInfo.InvariantCulture, out verovatnocaPadanja))
			{
				// A drop rate that fails to parse becomes 0, and reading goes on with the bomb
				// rate.
				verovatnocaPadanja = 0.0f;
			}
			if (lines.Length > lineCounter)
			{
				// If the bomb rate fails to parse, play is re-enabled and the remaining optional
				// lines are skipped. The balance jar, the countdown, the mission text and the
				// available-move check further down still run.
				if(!float.TryParse(lines[lineCounter++], NumberStyles.Number, CultureInfo.InvariantCulture, out bombDropRate))
				{
					bombDropRate = 0.0f;
					// These three flags are set here as well as at FinishRestart, so the jump
					// leaves play re-enabled either way.
					restarting = false;
					potezDozvoljen = true;
					endOfGame = false;
					UnityEngine.Debug.Log(1111112222);
					goto FinishRestart;
				}
				if (lines.Length > lineCounter)
				{
					// A bomb default that fails to parse ends the restart early.
					if(!int.TryParse (lines[lineCounter++], out bombDefault))
					{
						bombDefault = 0;
						restarting = false;
						potezDozvoljen = true;
						endOfGame = false;
						UnityEngine.Debug.Log(1111112222);
						// yield break ends UcitajTablu here, so the jar, countdown, mission text
						// and available-move check at FinishRestart do not run on this path.
						yield break;
					}
					if (lines.Length > lineCounter)
					{
						// Bomb grid, top row first, two characters per column: "00" is no bomb,
						// and any other pair is parsed and passed to that cell's ActivateBombNov,
						// so a row "0500" gives column 0 the value 5 and column 1 nothing.
						int j = 0;
						for (int i = brojVrsta-1; i>=0; i--)
						{
							string castedLine = lines[lineCounter++];
							for (int q = 0; q<brojKolona; q++)
							{
								if (((char)castedLine[2*q]+string.Empty+(char)castedLine[2*q+1]).ToString() != "00")
								{
									glavnaMatrica[q,i].ActivateBombNov(int.Parse (((char)castedLine[2*q]+string.Empty+(char)castedLine[2*q+1])));
								}
							}
						}
					}
					// One "x:y" entry per '$', with one array slot per column; the empty piece
					// after the last '$' is skipped and a y of "-1" is stored as -1, so
					// "2:5$4:-1$" gives (2,5) and (4,-1).
					rocketPositions = new Vector2[brojKolona];
					string[] rocketsLineCounter = lines[lineCounter++].Split('$');
					for (int i = 0; i<rocketsLineCounter.Length-1; i++)
					{
						rocketPositions[i] = new Vector2(float.Parse (rocketsLineCounter[i].Split(':')[0], CultureInfo.InvariantCulture), rocketsLineCounter[i].Split(':')[1] == "-1" ? -1 : float.Parse (rocketsLineCounter[i].Split(':')[1], CultureInfo.InvariantCulture));
					}
					if (lines.Length > lineCounter)
					{
						// setRocket, speedUpRocket and rocketTurnHelper are reset only when the
						// rocket rate line exists.
						if(!float.TryParse (lines[lineCounter++], NumberStyles.Number, CultureInfo.InvariantCulture, out rocketRate))
						{
							rocketRate = 0;
						}
						setRocket = false;
						speedUpRocket = 0;
						rocketTurnHelper = false;
						if (lines.Length > lineCounter)
						{
							// The chameleon rate is the last line this method reads; the
							// teleporter line after it is read by InicijalizujTablu.
							if(!float.TryParse (lines[lineCounter++], NumberStyles.Number, CultureInfo.InvariantCulture,out chameleonRate))
							{
								chameleonRate = 0;
							}
						}
					}
				}
			}
		}
		// Both a complete read and a bomb rate that fails to parse end up here.
		FinishRestart:
		if (LevelTypeContains(GameTypes.BalanceTime) || LevelTypeContains(GameTypes.BalanceTurns))
			DodajUTeglu();
		// Time goals restart the countdown that restartLevel stopped by name.
		if (IsTimeMission())
			StartCoroutine("gameCountDown");
		SetMissionText();
		numberOfSpecial = 0;
		EnableMake();
		// restarting is cleared only once the board is complete, which lets restartLevel run in
		// full again.
		restarting = false;
		potezDozvoljen = true;
		endOfGame = false;
		proveriLance = true;
		win = false;
		onlyOnce = false;
		// The available-move check runs on the finished board, after every flag above has been
		// reset.
		checkForAvaiableMoves();
	}
}
