/*
 * Builds and orders teleporter paths through the board, draws the balance scale with its collect
 * targets, and runs the scripted tutorial steps. NastaviListu walks a column from a teleporter
 * exit, marks each cell it claims with cuSeKrecem and follows chained teleporters recursively;
 * SortTpList then reorders the collected paths in _teleportList. EnableScale fills the scale pans
 * with sprites picked by VratiSprajt. TutorialHandler sets up text, positions and dimming layers
 * and then starts TutorijalMethod, while TutorialHandler2 starts TutorijalMethod2. Both coroutines
 * fade tutorialMaterijal's alpha, toggle potezDozvoljen to gate player moves, and poll
 * brojLopticaKojeSeKrecu and mouse input to decide when to move on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ArabicSupport;
using System;

/// <summary>
/// Manager of the main game play
/// </summary>
public partial class InGameManager : MonoBehaviour
{
	/// <summary>
	/// Returns the first point's x as an int; for a list that passed IsInColumn this is the column
	/// every point shares. An empty list throws on the index.
	/// </summary>
	private int returnListIndex (List<Vector2> vec){
		return (int)vec [0].x;
	}
	/// <summary>
	/// Accepts only a list whose length equals brojKolona, whose points all share one x, and whose
	/// y values run 0, 1, 2 and so on with no gap. Because y starts at -1, the first point must
	/// have y 0. With brojKolona 3, [(2,0),(2,1),(2,2)] passes, [(2,1),(2,2),(2,3)] fails on its
	/// first point, and [(2,0),(3,1),(2,2)] fails on x.
	/// </summary>
	private bool IsInColumn(List<Vector2> vec){
		if (vec.Count != brojKolona) {
			return false;
		}
		int x = -1;
		int y = -1;
		foreach (Vector2 p in vec) {
			if (x == -1) {
				x = (int)p.x;
			} else {
				if ((int)p.x != x) {
					return false;
				}
			}
			if (y + 1 == (int)p.y) {
				y = (int)p.y;
			} else {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Rebuilds _teleportList so that paths passing IsInColumn come first, ordered by column
	/// ascending, followed by all other paths ordered by point count descending. Both orders come
	/// from a pairwise exchange sort, so entries with equal keys may not keep their earlier order.
	/// </summary>
	private void SortTpList(){
		List<int> ict = new List<int> ();
		List<List<Vector2>> origString = new List<List<Vector2>> ();
		for (int i = 0; i < _teleportList.Count; i++) {
			if (IsInColumn (_teleportList[i])) {
				origString.Add (_teleportList [i]);
				ict.Add (i);
			}
		}
		// Removes from the highest recorded index down, so earlier removals cannot shift the
		// entries still to be removed; with ict {1,3}, index 3 goes first and index 1 is still
		// correct afterwards.
		for (int i = ict.Count - 1; i >= 0; i--) {
			_teleportList.RemoveAt (ict [i]);
		}
		// Orders the column paths by the x of their first point, e.g. columns 4, 1, 2 become 1, 2,
		// 4.
		for (int i = 0; i < origString.Count-1; i++) {
			for (int j = 1 + i; j < origString.Count; j++) {
				if (returnListIndex (origString [i]) > returnListIndex (origString [j])) {
					List<Vector2> swap = origString [i];
					origString [i] = origString [j];
					origString [j] = swap;
				}
			}
		}
		// Orders the remaining paths longest first, e.g. counts 2, 5, 3 become 5, 3, 2.
		for (int i = 0; i < _teleportList.Count-1; i++) {
			for (int j = 1 + i; j < _teleportList.Count; j++) {
				if (_teleportList [i].Count < _teleportList [j].Count) {
					List<Vector2> swap = _teleportList [i];
					_teleportList [i] = _teleportList [j];
					_teleportList [j] = swap;
				}
			}
		}
		// Appending after the column paths puts the column paths ahead of every other path in the
		// rebuilt list.
		for (int i = 0; i < _teleportList.Count; i++) {
			origString.Add (_teleportList [i]);
		}
		_teleportList = new List<List<Vector2>> ();
		_teleportList = origString;
	}
	/// <summary>
	/// Returns false as soon as one cell of row firstRow, across columns 0 to brojKolona-1, holds a
	/// stone that is not marked for destruction. Empty cells and stones already marked are skipped,
	/// so an empty row gives true.
	/// </summary>
	private bool CheckFirstRow(){
		bool returV = true;
		for (int i = 0; i < brojKolona; i++) {
			if (glavnaMatrica [i, firstRow] != null) {
				if (!glavnaMatrica [i, firstRow].markedForDestroy && glavnaMatrica [i, firstRow].tipLoptice.IsStone ()) {
					returV = false;
					break;
				}
			}
		}
		return returV;
	}
	/// <summary>
	/// Appends to nastavak the cells reached from the exit of teleporter "i:j" and returns that
	/// same list. Starting at the exit, it walks down the exit's column and stops at an already
	/// claimed cell, at a cell that is another teleporter's exit, or at the board's last row. A
	/// cell that is another teleporter's entry is included, and the walk continues from that
	/// teleporter's exit. Example: if "1:4" exits at (3,0), (3,1) and (3,2) are free, and (3,3) is
	/// entry "3:3" exiting at (5,0), the list gets (3,0) through (3,3), then (5,0) and the cells
	/// below it.
	/// </summary>
	private List<Vector2> NastaviListu(int i,int j, List<Vector2> nastavak){
		// The teleporter dictionary is keyed by the column and row joined by ':', e.g. "1:12".
		int ii = teleporteri [i + ":" + j].x1;
		int jj = teleporteri [i + ":" + j].y1;
		bool isti = false;
		bool istiB = false;
		int brojac = 0;
		// The exit cell is claimed unconditionally, before the walk, so a later walk that reaches
		// it will stop there.
		glavnaMatrica [ii, jj].cuSeKrecem = true;
		nastavak.Add (new Vector2((float)ii,(float)jj));
		// Every cell visited in this column must be non-null, because its cuSeKrecem flag is read
		// directly.
		for (int js = jj + 1; js < brojVrsta; js++) {
			if (!glavnaMatrica [ii, js].cuSeKrecem) {
				// Scans every teleporter: istiB is set when this cell is some teleporter's exit
				// and isti when it is some teleporter's entry. Neither flag is reset, but the walk
				// leaves as soon as either one is set.
				foreach (KeyValuePair<string,TeleporterClass> pom in teleporteri) {
					if (pom.Value.x1 == ii && pom.Value.y1 == js) {
						istiB = true;
					}
					if (pom.Key == ii + ":" + js) {
						isti = true;
					}
				}
				if (!isti && !istiB) {
					glavnaMatrica [ii, js].cuSeKrecem = true;
					nastavak.Add (new Vector2((float)ii,(float)js));
					brojac++;
				} else {
					// An entry cell is claimed and included, and the recursive call's list becomes
					// the result; when a cell is both an entry and an exit, the entry case wins.
					if (isti) {
						glavnaMatrica [ii, js].cuSeKrecem = true;
						nastavak.Add (new Vector2 ((float)ii, (float)js));
						brojac++;
						return NastaviListu (ii, js,nastavak);
					}
					// A cell that is only another teleporter's exit ends the path without being
					// included.
					return nastavak;
				}
			} else {
				// A cell already claimed by this walk or an earlier one ends the path.
				return nastavak;
			}
		}
		return nastavak;
	}
	/// <summary>
	/// Does nothing unless the balance object is active. Otherwise it shows the scale pieces and
	/// fills each pan slot with the sprite for its collect target.
	/// </summary>
	void EnableScale(){
		if (balance.activeSelf) {
			malecakBroji.SetActive (true);
			balanceAnim = GameObject.Find ("balance").transform.GetChild (0).gameObject;
			balanceAnim.SpriteRenderer ().enabled = true;
			GameObject.Find ("vagica prva").SpriteRenderer ().enabled = true;
			GameObject.Find ("vagica druga").SpriteRenderer ().enabled = true;
			GameObject.Find ("vagica kazaljka").SpriteRenderer ().enabled = true;
			GameObject.Find ("vagica_4").SpriteRenderer ().enabled = true;
			GameObject.Find ("vagica lampica").SpriteRenderer ().enabled = true;
			// The scene needs objects named "tas1stf1" up to "tas1stfN" for N equal to
			// collectCandy.Length, and likewise "tas2stf" objects for collectCandy2.
			for (int i = 0; i < collectCandy.Length; i++) {
				GameObject.Find ("tas1stf" + (i + 1)).SpriteRenderer ().enabled = true;
				GameObject.Find ("tas1stf" + (i + 1)).SpriteRenderer ().sprite = VratiSprajt (collectCandy [i]);
			}
			for (int i = 0; i < collectCandy2.Length; i++) {
				GameObject.Find ("tas2stf" + (i + 1)).SpriteRenderer ().enabled = true;
				GameObject.Find ("tas2stf" + (i + 1)).SpriteRenderer ().sprite = VratiSprajt (collectCandy2 [i]);
			}
			// Speed 0 combined with normalizedTime 0.5 holds the clip on its middle frame when it
			// plays, instead of running it.
			balanceAnim.GetComponent<Animation> () ["Vaga se krece"].speed = 0;
			balanceAnim.GetComponent<Animation> () ["Vaga se krece"].normalizedTime = 0.5f;
			balanceAnim.GetComponent<Animation> ().Play ("Vaga se krece");
		}
	}
	/// <summary>
	/// Maps a collect target to an icon. Colours use Sprites entries 0 to 5, and an unlisted colour
	/// falls back to Sprites[0]. Other types use ikoneZaMisije, so both arrays need at least six
	/// entries.
	/// </summary>
	private Sprite VratiSprajt(CandyForCollecting g){
		if (g.tip == CollectTypeEnum.Color) {
			switch (g.boja) {
			case GemColorEnum.Red:
				return Sprites [0];
			case GemColorEnum.Blue:
				return Sprites [1];
			case GemColorEnum.Green:
				return Sprites [2];
			case GemColorEnum.Yellow:
				return Sprites [3];
			case GemColorEnum.Orange:
				return Sprites [4];
			case GemColorEnum.Pink:
				return Sprites [5];
			default:
				return Sprites [0];
			}
		} else {
			// Indices into ikoneZaMisije are Rocket 0, Stone 1, SpecialSuper 2, Bomb 3,
			// SpecialHorizontal 4 and SpecialVertical 5.
			if (g.tip == CollectTypeEnum.Bomb) {
				return ikoneZaMisije [3];
			}
			if (g.tip == CollectTypeEnum.Stone) {
				return ikoneZaMisije [1];
			}
			if (g.tip == CollectTypeEnum.SpecialSuper) {
				return ikoneZaMisije [2];
			}
			if (g.tip == CollectTypeEnum.Rocket) {
				return ikoneZaMisije [0];
			}
			if (g.tip == CollectTypeEnum.SpecialVertical) {
				return ikoneZaMisije [5];
			}
			if (g.tip == CollectTypeEnum.SpecialHorizontal) {
				return ikoneZaMisije [4];
			}
		}
		// Any type not matched above, including an unlisted non-colour type, also gets Sprites[0].
		return Sprites [0];
	}
	void TutorialHandler(){
		// World 1 levels other than 6 turn the tutorial flags on. With override 0, the move budget
		// is also fixed at 10 before the mission text is built.
		if (LoadLevel != 6 && LoadWorld == 1 ) {
			tutorijalActive = true;
			tutorijalOnThisLevel = true;
			timeSoFar1.text = LanguageManager.tutorialText;
			if (tutorijalNededOverride == 0) {
				movesSoFar = 10;
				startMoves = 10;
			}
			SetMissionText ();
		}

		if (tutorijalNededOverride != 1) {
			tutorijalHolder.SetActive (true);
		}
		// Moves stay blocked until TutorijalMethod reopens them after its first 1.3 second wait.
		potezDozvoljen = false;
		// The first matching level sets the hint text. Outside world 1 levels 1 to 6, only
		// override 1 sets a text, and otherwise tutText keeps whatever it already shows.
		if (LoadLevel == 1 && LoadWorld == 1) {
			GameObject.Find ("tutText").TextMesh ().text = LanguageManager.swipeLRText;
		} else {
			if (LoadLevel == 2 && LoadWorld == 1) {
				GameObject.Find ("tutText").TextMesh ().text = LanguageManager.swipe4Text;
			} else {
				if (LoadLevel == 3 && LoadWorld == 1) {
				GameObject.Find ("tutText").TextMesh ().text = LanguageManager.swipeLText;
				} else {
					if (LoadLevel == 4 && LoadWorld == 1) {
					GameObject.Find ("tutText").TextMesh ().text = LanguageManager.swipe5Text;
					} else {
						if (LoadLevel == 5 && LoadWorld == 1) {
						GameObject.Find ("tutText").TextMesh ().text = LanguageManager.combine2Text;
						} else {
							if (LoadLevel == 6 && LoadWorld == 1) {
							GameObject.Find ("tutText").TextMesh ().text = LanguageManager.destroyJText;
							}else{
								if(tutorijalNededOverride == 1){
								GameObject.Find ("tutText").TextMesh ().text = LanguageManager.collectStuffText;
								}
							}
						}
					}
				}
			}
		}
		// The second argument is false only when the chosen language is "_jp".
		GameObject.Find ("tutText").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true);
		// The small helper moves only for world 1 levels 1 to 5; other levels leave it where the
		// scene has it.
		if (LoadLevel == 1 && LoadWorld == 1) {
			GameObject.Find ("Tutorial mali holder").transform.localPosition = new Vector3 (-20.34677f, -7.328f, -21.98979f);
		} else {
			if (LoadLevel == 2 && LoadWorld == 1) {
				GameObject.Find ("Tutorial mali holder").transform.localPosition = new Vector3 (-18.4677f, -7.15f, -21.98979f);
			} else {
				if (LoadLevel == 3 && LoadWorld == 1) {
					GameObject.Find ("Tutorial mali holder").transform.localPosition = new Vector3 (-18.4677f, -7.15f, -21.98979f);
				} else {
					if (LoadLevel == 4 && LoadWorld == 1) {
						GameObject.Find ("Tutorial mali holder").transform.localPosition = new Vector3 (-17.4677f, -6.05665f, -21.98979f);
					} else {
						if (LoadLevel == 5 && LoadWorld == 1) {
							GameObject.Find ("Tutorial mali holder").transform.localPosition = new Vector3 (-18.36949f, -7.36726f, -21.98979f);
						}
					}
				}
			}
		}

		// Places the dimming overlay for each level, hiding some dark layers and giving others
		// colliders.
		if (LoadLevel == 2 && LoadWorld == 1) {
			GameObject.Find ("Tutorial zatamljenje holder").transform.localPosition = new Vector3 (-5.074f, -6.382f, -22.01f);
			GameObject.Find ("Tamni lejer1").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("Tamni lejer4").GetComponent<Collider> ().enabled = true;
		} else {
			if (LoadLevel == 3 && LoadWorld == 1) {
				GameObject.Find ("Tutorial zatamljenje holder").transform.localPosition = new Vector3 (-3.043f, -4.419f, -22.01f);
				GameObject.Find ("Tutorial zatamljenje holder").transform.rotation = Quaternion.Euler (0f, 0f, 180f);
				GameObject.Find ("Tamni lejer1").GetComponent<Renderer> ().enabled = false;
				GameObject.Find ("Tamni lejer7").GetComponent<Renderer> ().enabled = false;
				GameObject.Find ("Tamni lejer4").GetComponent<Collider> ().enabled = false;
				GameObject.Find ("Tamni lejer2").GetComponent<Collider> ().enabled = true;
				GameObject.Find ("Tamni lejer6").GetComponent<Collider> ().enabled = true;
			} else {
				if (LoadLevel == 4 && LoadWorld == 1) {
					GameObject.Find ("Tutorial zatamljenje holder").transform.localPosition = new Vector3 (-7.119398f, -3.45994f, -22.01f);
					GameObject.Find ("Tutorial zatamljenje holder").transform.rotation = Quaternion.identity;
					GameObject.Find ("Tamni lejer1").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("Tamni lejer5").GetComponent<Renderer> ().enabled = false;
				} else {
					if (LoadLevel == 5 && LoadWorld == 1) {
						GameObject.Find ("Tutorial zatamljenje holder").transform.localPosition = new Vector3 (-5.119398f, -6.389f, -22.01f);
						GameObject.Find ("Tamni lejer2").GetComponent<Renderer> ().enabled = true;
						GameObject.Find ("Tamni lejer4").GetComponent<Renderer> ().enabled = true;
					}
				}
			}
		}



		// Alpha starts at 0 so that the coroutine's fade-in begins from fully transparent.
		tutorialMaterijal.color = new Color (0f, 0f, 0f, 0f);
		// The coroutine is started by name, so this string must match the method name
		// TutorijalMethod.
		StartCoroutine ("TutorijalMethod");
	}
	void TutorialHandler2(){

		StartCoroutine ("TutorijalMethod2");
	}
	/// <summary>
	/// Runs an override tutorial step: it waits for waitForNext to clear, shows the text for
	/// tutorijalNededOverride, fades the overlay in, waits for a release of the primary mouse
	/// button or touch, then fades out and hides the overlay.
	/// </summary>
	IEnumerator TutorijalMethod2(){
		Debug.Log (11212121);

		Debug.Log (11212121);
		// Checks waitForNext every second frame.
		while (waitForNext) {
			yield return null;
			yield return null;
		}
		tutorijalActive = true;
		tutorijalHolder.SetActive (true);
		// Overrides 1 to 4 each pick a text, and any other value keeps the current text.
		if (tutorijalNededOverride == 1) {
			GameObject.Find ("tutText").TextMesh ().text = LanguageManager.collectStuffText;
		}
		if (tutorijalNededOverride == 2) {
			GameObject.Find ("tutText").TextMesh ().text = LanguageManager.stopRocketText;
		}
		GameObject.Find ("tutText").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true);
		if (tutorijalNededOverride == 3) {
			GameObject.Find ("tutText").TextMesh ().text = LanguageManager.balanceTutorialText;
		}
		GameObject.Find ("tutText").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true);
		if (tutorijalNededOverride == 4) {
			GameObject.Find ("tutText").TextMesh ().text = LanguageManager.digTutText;
		}
		GameObject.Find ("tutText").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true);

		// Shows dark layers 2, 3, 4 and 6 and enables their colliders.
		GameObject.Find ("Tamni lejer2").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("Tamni lejer3").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("Tamni lejer4").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("Tamni lejer6").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("Tamni lejer2").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("Tamni lejer3").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("Tamni lejer4").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("Tamni lejer6").GetComponent<Collider> ().enabled = true;
		tutorialMaterijal.color = new Color (0f, 0f, 0f, 0f);
		yield return new WaitForSeconds (1.3f);
		GameObject.Find ("Tutorial tekst").GetComponent<Animation> ().Play ("Tutorijal2");
		Debug.Log (11212121);
		// Adding 0.01 each frame reaches 0.7 after about 70 frames.
		while (tutorialMaterijal.color.a < 0.7f) {
			tutorialMaterijal.color = new Color (0f, 0f, 0f, tutorialMaterijal.color.a + 0.01f);
			yield return new WaitForEndOfFrame ();
		}
	
		// GetMouseButtonUp is true only in the frame the button is released, so the step waits for
		// a completed press after the fade.
		while (!Input.GetMouseButtonUp (0)) {
			yield return null;
		}
		GameObject.Find ("Tutorial tekst").GetComponent<Animation> ().Play ("Tutorijal odlazi 2");
		// Subtracting 0.02 each frame takes about 35 frames from 0.7, and the loop ends once alpha
		// is at or below zero.
		while (tutorialMaterijal.color.a > 0f) {
			tutorialMaterijal.color = new Color (0f, 0f, 0f, tutorialMaterijal.color.a - 0.02f);
			yield return new WaitForEndOfFrame ();
		}
		// GameObject.Find returns only active objects, so after this line the holder can no longer
		// be found by name.
		GameObject.Find ("Tutorial zatamljenje holder").SetActive (false);
		tutorijalActive = false;
		Debug.Log (11212121);
	}
	/// <summary>
	/// Runs the world 1 guided tutorial. It fades the overlay in and allows moves, waits until at
	/// least three entries are in brojLopticaKojeSeKrecu, then blocks moves and fades out. For
	/// levels 1 to 4 a second hint follows, and the sequence ends with a closing message that waits
	/// for a click.
	/// </summary>
	IEnumerator TutorijalMethod(){
		yield return new WaitForSeconds (1.3f);

		GameObject.Find ("Tutorial tekst").GetComponent<Animation> ().Play ("Tutorijal");
		if (tutorijalNededOverride != 1) {
			GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().Play ("Tutorial mali dolazi");
		}
		// Level 4 queues the vertical helper animation even when the override is 1.
		if (LoadLevel != 4) {
			if (tutorijalNededOverride != 1) {
				GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().PlayQueued ("Tutorial mali horizontala", QueueMode.CompleteOthers);
			}
		} else {
			GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().PlayQueued ("Tutorial mali vertikala", QueueMode.CompleteOthers);
		}

		// Moves open during the fade-in, so the player can act before the overlay reaches full
		// darkness.
		potezDozvoljen = true;
	
		while (tutorialMaterijal.color.a < 0.7f) {
			tutorialMaterijal.color = new Color (0f, 0f, 0f, tutorialMaterijal.color.a + 0.01f);
			yield return new WaitForEndOfFrame ();
		}
		while (brojLopticaKojeSeKrecu.Count < 3) {
			yield return null;
			yield return null;
		}
		potezDozvoljen = false;
		// Override 1 stops here once the text leaves, so potezDozvoljen and tutorijalActive keep
		// their current values.
		if (tutorijalNededOverride == 1) {
			GameObject.Find ("Tutorial tekst").GetComponent<Animation> ().Play ("Tutorijal odlazi");
			yield break;
		}
		potezDozvoljen = false;
		if (tutorijalNededOverride != 1) {
			// Enables the colliders of all seven dark layers before the fade-out.
			GameObject.Find ("Tamni lejer1").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("Tamni lejer2").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("Tamni lejer3").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("Tamni lejer4").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("Tamni lejer5").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("Tamni lejer6").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("Tamni lejer7").GetComponent<Collider> ().enabled = true;
		}
		
		
		potezDozvoljen = false;
		while (tutorialMaterijal.color.a > 0f) {
			tutorialMaterijal.color = new Color (0f, 0f, 0f, tutorialMaterijal.color.a - 0.02f);
			yield return new WaitForEndOfFrame ();
		}
		potezDozvoljen = false;
		if (tutorijalNededOverride != 1) {
			GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().Play ("Tutorial mali odlazi");
		}

		// Waits until no entries remain in brojLopticaKojeSeKrecu, plus half a second, before
		// setting up the next hint.
		while (brojLopticaKojeSeKrecu.Count != 0) {
			yield return null;
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		// For world 1 levels 1 to 4, disables the colliders of layers 6 and 3, sets the next text
		// and new positions, and replays the helper with the vertical animation.
		if (LoadLevel == 1 && LoadWorld == 1) {
			GameObject.Find ("Tamni lejer6").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("Tamni lejer3").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("tutText").TextMesh ().text = LanguageManager.swipeUDText;
			GameObject.Find ("tutText").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true);

			GameObject.Find ("Tutorial zatamljenje holder").transform.localPosition = new Vector3 (-5.107f, -4.432f, -22.01f);
			GameObject.Find ("Tutorial zatamljenje holder").transform.rotation = Quaternion.identity;
			GameObject.Find ("Tutorial mali holder").transform.localPosition = new Vector3 (-16.24966f, -6.664328f, -21.98979f);
			GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().Play ("Tutorial mali dolazi");
			GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().PlayQueued ("Tutorial mali vertikala", QueueMode.CompleteOthers);
		} else {
			if (LoadLevel == 2 && LoadWorld == 1) {
				GameObject.Find ("Tamni lejer6").GetComponent<Collider> ().enabled = false;
				GameObject.Find ("Tamni lejer3").GetComponent<Collider> ().enabled = false;
				GameObject.Find ("Tamni lejer1").GetComponent<Renderer> ().enabled = true;
				GameObject.Find ("tutText").TextMesh ().text = LanguageManager.matchSameCText;
				GameObject.Find ("tutText").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true);

				GameObject.Find ("Tutorial zatamljenje holder").transform.localPosition = new Vector3 (-7.1045f, -7.447134f, -22.01f);
				GameObject.Find ("Tutorial zatamljenje holder").transform.rotation = Quaternion.identity;
				GameObject.Find ("Tutorial mali holder").transform.localPosition = new Vector3 (-17.714966f, -10.19328f, -21.98979f);
				GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().Play ("Tutorial mali dolazi");
				GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().PlayQueued ("Tutorial mali vertikala", QueueMode.CompleteOthers);
			} else {
				if (LoadLevel == 3 && LoadWorld == 1) {
					GameObject.Find ("Tamni lejer6").GetComponent<Collider> ().enabled = false;
					GameObject.Find ("Tamni lejer3").GetComponent<Collider> ().enabled = false;
					GameObject.Find ("Tamni lejer7").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("Tamni lejer1").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("tutText").TextMesh ().text = LanguageManager.matchSameCText;
					GameObject.Find ("tutText").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true);
					GameObject.Find ("Tutorial zatamljenje holder").transform.localPosition = new Vector3 (-7.1045f, -7.447134f, -22.01f);
					GameObject.Find ("Tutorial zatamljenje holder").transform.rotation = Quaternion.identity;
					GameObject.Find ("Tutorial mali holder").transform.localPosition = new Vector3 (-17.714966f, -10.19328f, -21.98979f);
					GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().Play ("Tutorial mali dolazi");
					GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().PlayQueued ("Tutorial mali vertikala", QueueMode.CompleteOthers);
				} else {
					if (LoadLevel == 4 && LoadWorld == 1) {
						GameObject.Find ("Tamni lejer6").GetComponent<Collider> ().enabled = false;
						GameObject.Find ("Tamni lejer3").GetComponent<Collider> ().enabled = false;
						GameObject.Find ("Tamni lejer5").GetComponent<Renderer> ().enabled = true;
						GameObject.Find ("Tamni lejer1").GetComponent<Renderer> ().enabled = true;
						GameObject.Find ("Tamni lejer2").GetComponent<Renderer> ().enabled = true;
						GameObject.Find ("Tamni lejer4").GetComponent<Renderer> ().enabled = true;
						GameObject.Find ("tutText").TextMesh ().text = LanguageManager.matchSpecialText;
						GameObject.Find ("tutText").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true);
						GameObject.Find ("Tutorial zatamljenje holder").transform.localPosition = new Vector3 (-7.1045f, -4.447134f, -22.01f);
						GameObject.Find ("Tutorial zatamljenje holder").transform.rotation = Quaternion.identity;
						GameObject.Find ("Tutorial mali holder").transform.localPosition = new Vector3 (-17.5f, -6.8328f, -21.98979f);
						GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().Play ("Tutorial mali dolazi");
						GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().PlayQueued ("Tutorial mali vertikala", QueueMode.CompleteOthers);
					}
				}
			}
		}
		// This check reads only the level number and the override, not the world. During the
		// fade-in, potezDozvoljen is forced to false every frame, and it opens only after alpha
		// reaches 0.7.
		if (LoadLevel != 5 && LoadLevel != 6 && tutorijalNededOverride != 1) {
			while (tutorialMaterijal.color.a < 0.7f) {
				tutorialMaterijal.color = new Color (0f, 0f, 0f, tutorialMaterijal.color.a + 0.01f);
				yield return new WaitForEndOfFrame ();
				potezDozvoljen = false;
			}
			potezDozvoljen = true;
			while (brojLopticaKojeSeKrecu.Count < 3) {
				yield return null;
				yield return null;
			}
			while (tutorialMaterijal.color.a > 0f) {
				tutorialMaterijal.color = new Color (0f, 0f, 0f, tutorialMaterijal.color.a - 0.02f);
				yield return new WaitForEndOfFrame ();
			}
			GameObject.Find ("Interfejs dodaci_1").GetComponent<Animation> ().Play ("Tutorial mali odlazi");
		}
		// Moves open for the rest of the level. The overlay is hidden unless the override is 1,
		// and the closing text depends on level 5 or 6 in world 1.
		potezDozvoljen = true;
		if (tutorijalNededOverride != 1) {
			GameObject.Find ("Tutorial zatamljenje holder").SetActive (false);
		}
		GameObject.Find ("tutText").TextMesh ().text = LanguageManager.GJKeepText;
		if (LoadLevel == 5 && LoadWorld == 1) {
			GameObject.Find ("tutText").TextMesh ().text = LanguageManager.GJComText;
		}
		if (LoadLevel == 6 && LoadWorld == 1) {
			GameObject.Find ("tutText").TextMesh ().text = LanguageManager.GJJellyText;
		}
		GameObject.Find ("tutText").TextMesh ().AdjustFontSize (true, LanguageManager.chosenLanguage == "_jp" ? false : true);
		// Waits for a press, then 1.5 seconds, before the text leaves and tutorijalActive is
		// cleared.
		while (!Input.GetMouseButtonDown (0)) {
			yield return null;
			yield return null;
		}
		yield return new WaitForSeconds (1.5f);
		GameObject.Find ("Tutorial tekst").GetComponent<Animation> ().Play ("Tutorijal odlazi");
		tutorijalActive = false;
	}
	/// <summary>
	/// Splits a path string at "|teleport|" and compares the first ':'-separated number of the last
	/// cell before a jump with that of the first cell after it; it returns true when the number
	/// rises. Example: "0:3|0:4|teleport|2:0|2:1" compares 0 with 2 and returns true.
	/// </summary>
	bool CheckDirection(string str){
		string[] proveri = str.Split (new string[]{"|teleport|"}, System.StringSplitOptions.None);
		if (proveri.Length == 2) {
			string[] prva = proveri [0].Split (new char[]{ '|' });
			string[] druga = proveri [1].Split (new char[]{ '|' });
			if (int.Parse (prva [prva.Length - 1].Split (new char[]{ ':' }) [0]) < int.Parse (druga [0].Split (new char[]{ ':' }) [0])) {
				return true;
			}
			return false;
		} else {
			// With more than one marker, only the last jump is compared. str needs at least one
			// "|teleport|" marker, and each compared field must parse as an int.
			string[] prva = proveri [proveri.Length - 2].Split (new char[]{ '|' });
			string[] druga = proveri [proveri.Length - 1].Split (new char[]{ '|' });
			if (int.Parse (prva [prva.Length - 1].Split (new char[]{ ':' }) [0]) < int.Parse (druga [0].Split (new char[]{ ':' }) [0])) {
				return true;
			}
			return false;
		}
	}
}
