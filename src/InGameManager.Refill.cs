/*
 * Refills empty board cells after gems are cleared, either by routing an existing gem into each
 * gap or by spawning a new gem above the board and giving it a path down. PopuniTablu2 walks
 * either the teleporter tile lists or the whole grid row by row. For each empty cell it asks
 * FindPathToFall3 for a '|'-separated route string and turns that string into the gem's Path,
 * direction and speed. Moved gems are taken out of their old glavnaMatrica cell; new gems are
 * stacked per column through overTable and get a random type from the level's drop rates. Every
 * gem put in motion is added to brojLopticaKojeSeKrecu. At the end the method either restarts
 * destruction through the UnistiPonovo coroutine or raises the flags for the next checks.
 */
using UnityEngine;
using System.Linq;

public partial class InGameManager : MonoBehaviour {
	/// <summary>
	/// Runs one refill pass. Which cells get filled depends only on what proveriPozicijuUMatrici
	/// returns for each position at the moment it is asked. A pass that gets past the restart check
	/// always leaves overTable zeroed. Unless destroyAgain is set, it also leaves checkForMoves,
	/// proveriLance and readyToFall set to true.
	/// </summary>
	void PopuniTablu2() {
		
		// The counter goes up on every call in a teleporter level while the game has not ended.
		// This happens before the restarting check, so a call that returns early still counts.
		if (teleporteri != null && !endOfGame) {
			popuniTabluBezPoteza++;
		}

		// Returning here skips everything below, including the overTable reset and the closing
		// flags. A call made during a restart leaves checkForMoves, proveriLance and readyToFall
		// as they were.
		if (restarting) {
			return;
		}
		
		// animacija alternates 0, 1, 0, 1 with each call that gets past the restart check.
		animacija++;
		animacija %= 2;
		// moveEnd is static, so this one assignment applies to every GemScript at once.
		GemScript.moveEnd = true;

		// go4 holds whichever gem is being handled: first an existing gem being routed, then
		// possibly a newly spawned one. The type rolls further down act only on spawned gems.
		GemScript go4;
		// Identity rotation, given to every gem spawned in this pass.
		Quaternion tempq2 = Quaternion.identity;

		// proveriRupe is cleared on each pass and set again only on alternate passes of a
		// teleporter level.
		proveriRupe = false; 
		brojPomerenihLoptica = 0;

		// brojLancaUKoloni goes up for each cell that needs filling and back down when an existing
		// gem is routed into it. It therefore ends as the number of cells that were left for
		// spawning or had no route. krenoProveru is set false for every cell and never set true in
		// this method.
		int i = 0, j = 0, brojLancaUKoloni = 0, dir1 = 1;
		bool krenoProveru = false;

		//izabrati da li ce da se popunjava sa leve ili desne strane
		if (j == 8) {
			dir1 = -1;
		} else if (j == 0) {
			dir1 = 1;
		} else if (Random.Range (0, 100) > 50) {
			dir1 = -1;
		}

		// Teleporter levels fill only the tiles listed in _teleportList, in list order, instead of
		// scanning every cell of the grid.
		if (teleporteri != null) {
			// everyOther flips on each call, so proveriRupe is true on every second teleporter
			// pass and false on the passes between.
			everyOther = !everyOther;
			if (everyOther) {
				proveriRupe = true;
			}

			// Order matters. Each routed gem nulls its source cell in glavnaMatrica before the
			// next tile is handled, so later tiles in the same pass see that cell as empty.
			foreach (var list2 in _teleportList) {
				foreach (var tile in list2) {
					// Tile x is the column and y the row, matching the glavnaMatrica[column, row]
					// indexing used throughout.
					j = (int)tile.x;
					i = (int)tile.y;
				
					if (proveriPozicijuUMatrici (j, i)) { //ukoliko na prosledjenoj poziciji nije gemic onda treba spustiti neki gemic koji je iznad na toj poziciji
						// A true result means the cell needs nothing. Only cells for which the
						// check is false reach the path search below.
						continue;
					} else {
						brojLancaUKoloni++;
						krenoProveru = false;
						var idemo = true;
						// The route comes back as text split on '|'. The first token is
						// "column:row" of the gem's source, or of the column to spawn in. Later
						// tokens are step coordinates, and a token containing "teleport" marks
						// that the next token is a jump target. "NemaLoptice" or "DEADEND"
						// anywhere in the string means no existing gem is routed.
						var s = FindPathToFall3 (j, i, dir1);

						// ks[0] is read with int.Parse, and later tokens with float.Parse under
						// the invariant culture. Coordinates must therefore be plain numbers using
						// '.' for decimals.
						var ks = s.Split ('|');

						// When neither marker is present, the gem at ks[0] is moved. The counter
						// is undone and idemo is cleared so that no new gem is also spawned for
						// this cell.
						if (!(s.Contains ("NemaLoptice") || s.Contains ("DEADEND"))) {
							brojLancaUKoloni--;
					
							idemo = false;

							// The source cell is read from the first token before anything is
							// changed.
							go4 = glavnaMatrica[int.Parse (ks [0].Split (':') [0]), int.Parse (ks [0].Split (':') [1])];
							// A stone-like gem stays where it is. continue skips the rest of this
							// cell, so its source cell is not cleared and no gem is spawned here
							// either.
							if (go4.tipLoptice.IsLikeStone ()) {
								continue;
							}
							// targetPolozajUmatrici is the empty cell (j, i) being filled, not the
							// next step on the way.
							go4.targetPolozajUmatrici = new Vector2 (j, i);
					
							var count1 = 0;

							// Each "teleport" marker is dropped from Path, and the coordinate
							// after it becomes one entry. Example: "3:5|3:4|teleport|6:2|6:1" has
							// 5 tokens and 1 match, so Path gets 4 entries.
							count1 = System.Text.RegularExpressions.Regex.Matches (s, "teleport").Count;
							go4.Path = new Vector2[ks.Length - count1];

							var l1 = 0;
							// Tracing that example: l=1 gives (3,4). At l=2 the marker is found,
							// ++l moves to 3 and gives (-6,-2). l=4 gives (6,1). The loop fills
							// one entry fewer than Path holds, because token 0 is the source and
							// each marker shares an entry with its target.
							for (var l = 1; l < ks.Length; l++) {
								if (ks [l].Contains ("teleport")) {
									// Coordinates reached through a teleport are stored with both
									// signs negated, so that entry differs from an ordinary step
									// by sign alone.
									go4.Path [l1] = new Vector2 (-float.Parse (ks [++l].Split (':') [0], System.Globalization.CultureInfo.InvariantCulture), -float.Parse (ks [l].Split (':') [1], System.Globalization.CultureInfo.InvariantCulture));											
								} else {
									go4.Path [l1] = new Vector2 (float.Parse (ks [l].Split (':') [0], System.Globalization.CultureInfo.InvariantCulture), float.Parse (ks [l].Split (':') [1], System.Globalization.CultureInfo.InvariantCulture));
								}
								l1++;
							}
							// The slot the loop leaves open is filled with the target (j, i). In
							// the example Path[3] becomes (j, i), so the route always ends in the
							// cell being filled.
							go4.Path [go4.Path.Length - 1] = new Vector2 (j, i);

							// krecemSe starts the movement, and brzinaKretanja takes the shared
							// fall speed brzinaPada.
							go4.krecemSe = true;
							go4.brzinaKretanja = brzinaPada;
							go4.smerKretanja = new Vector2 (0, 0);

							// smerKretanja points from the gem's current cell toward Path[0], one
							// component at a time, and each component is 1, -1 or 0. From (3,5)
							// toward (3,4), x stays 0 and y becomes -1.
							if (go4.Path [0].x > go4.polozajUmatrici.x) {
								go4.smerKretanja.x = 1;
							} else if (go4.Path [0].x < go4.polozajUmatrici.x) {
								go4.smerKretanja.x = -1;
							} 


							if (go4.Path [0].y > go4.polozajUmatrici.y) {
								go4.smerKretanja.y = 1;
							} else if (go4.Path [0].y < go4.polozajUmatrici.y) {
								go4.smerKretanja.y = -1;
							} 

							// From here on the gem is reachable only through go4 and
							// brojLopticaKojeSeKrecu. Its old cell reads as empty for the rest of
							// the pass.
							glavnaMatrica [int.Parse (ks [0].Split (':') [0]), int.Parse (ks [0].Split (':') [1])] = null;
							// pomereneLoptice records the target cell for the moved gem.
							pomereneLoptice [brojPomerenihLoptica] = new Vector2 (j, i);
							// brojLopticaKojeSeKrecu collects every gem put in motion in this
							// pass, whether moved or spawned.
							brojLopticaKojeSeKrecu.Add (go4);
						}

						// proveravamo da li smo dosli do same gornje ivice table, ako nismo onda postavljamo object nove loptice sa neki random tipom
						if ((!krenoProveru && idemo && !s.Contains ("DEADEND"))) {

							// Reached only when the route contains "NemaLoptice" and not
							// "DEADEND", because idemo is still true only when no gem was routed
							// and krenoProveru is always false. overIndex takes the column count
							// before the increment: the first spawn in a column gets 0, the next
							// gets 1.
							var overIndex = overTable [int.Parse (ks [0].Split (':') [0])]++;

							var go2 = lopticaObjekat;
			
							// New gems stack above the top row. With brojVrsta 9, the first spawn
							// in column 4 starts at y 9 and the second at y 10, so they begin one
							// above another.
							var tempVect = new Vector3 (int.Parse (ks [0].Split (':') [0]), brojVrsta + overTable[int.Parse (ks [0].Split (':') [0])] - 1, 0);

							// The prefab lopticaObjekat is cloned at that position and parented to
							// lopticeHolder. The rest of this block configures its GemScript.
							go4 = ((GameObject)Instantiate (go2, tempVect, tempq2)).GetComponent< GemScript >();
							go4.transform.parent = lopticeHolder;

							// polozajUmatrici is set to the same off-board cell as the world
							// position, so the direction test below compares against the spawn
							// point.
							go4.polozajUmatrici = new Vector2 (int.Parse (ks [0].Split (':') [0]), brojVrsta + overTable[int.Parse (ks [0].Split (':') [0])] - 1);
							go4.targetPolozajUmatrici = new Vector2 (j, i);
							go4.krecemSe = true;

							var count1 = 0;
							count1 = System.Text.RegularExpressions.Regex.Matches (s, "teleport").Count;


							// Path length follows the same rule as for moved gems: tokens minus
							// teleport markers.
							go4.Path = new Vector2[ks.Length - count1];

							var l1 = 0;
							for (var l = 1; l < ks.Length; l++) {
								if (ks [l].Contains ("teleport")) {
									go4.Path [l1] = new Vector2 (-float.Parse (ks [++l].Split (':') [0], System.Globalization.CultureInfo.InvariantCulture), -float.Parse (ks [l].Split (':') [1], System.Globalization.CultureInfo.InvariantCulture));											
								} else {
									// Unlike moved gems, ordinary steps here get 1 added to their
									// row. Teleport entries are still negated without that shift.
									go4.Path [l1] = new Vector2 (float.Parse (ks [l].Split (':') [0], System.Globalization.CultureInfo.InvariantCulture), 1 + float.Parse (ks [l].Split (':') [1], System.Globalization.CultureInfo.InvariantCulture));
								}
								l1++;
							}
							// The final slot is again the target (j, i).
							go4.Path [go4.Path.Length - 1] = new Vector2 (j, i);



							go4.brzinaKretanja = brzinaPada;
							go4.smerKretanja = new Vector2 (0, 0);

							// Direction is worked out as for moved gems. When Path[0] lies in the
							// same column and a lower row, x stays 0 and y is -1.
							if (go4.Path [0].x > go4.polozajUmatrici.x) {
								go4.smerKretanja.x = 1;
							} else if (go4.Path [0].x < go4.polozajUmatrici.x) {
								go4.smerKretanja.x = -1;
							} 


							if (go4.Path [0].y > go4.polozajUmatrici.y) {
								go4.smerKretanja.y = 1;
							} else if (go4.Path [0].y < go4.polozajUmatrici.y) {
								go4.smerKretanja.y = -1;
							} 

						// Bring-down levels may paint the new gem "A" instead of rolling a normal
						// type. This requires bringDownNumberToSpawn above 0 and fewer on screen
						// than bringDownNumber. Then either none may be on screen or a random
						// chance must pass, and the target column's bringDownStartPos entry must
						// not be -1.
						if (LevelTypeContains(GameTypes.BringDownTime) || LevelTypeContains(GameTypes.BringDownTurns))
							{
							if (bringDownNumberToSpawn > 0) {
								if (bringDownNumber - bringDownOnScreen > 0) {
									if (bringDownOnScreen == 0 && bringDownNumber - bringDownOnScreen > 0) {
										// bringDownStartPos is indexed by the target column j, not
										// by the spawn column taken from ks[0].
										if (bringDownStartPos [j] != -1) {
											// The "A" overload is used with a random colour.
											// bringFromPrevious resets to 0, so the later chance
											// starts low again.
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), "A");
											bringFromPrevious = 0;
										} else {
											// Normal type roll, repeated in every branch below.
											// Anchor is weighted by verovatnocaPadanja, then
											// KillerBomb by bombDropRate, then Chameleon, then
											// Basic. Each check draws a float from 0 to
											// brojRazlBoja + rate and passes at brojRazlBoja or
											// more. With brojRazlBoja 5 and a rate of 1, that is
											// about 1 in 6.
											if (verovatnocaPadanja != 0) {
												if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
													// The colour always comes from the int overload
													// Random.Range(0, brojRazlBoja), so it lies between
													// 0 and brojRazlBoja - 1.
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
												} else if (bombDropRate != 0 && bombOnScreen < 2) {
													if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
														// ActivateBomb is called with bombDefault right
														// after painting, so each KillerBomb starts with
														// that value.
														go4.ActivateBomb (bombDefault);
													} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
														// ActivateChameleon follows the paint for every
														// Chameleon.
														go4.ActivateChameleon ();
													} else {
														// Basic is the fallback when every weighted roll
														// fails or its rate is 0.
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
													}
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
											} else if (bombDropRate != 0 && bombOnScreen < 2) {
												if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
													go4.ActivateBomb (bombDefault);
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
											} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
												go4.ActivateChameleon ();
											} else {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
											}
											// bringFromPrevious counts gems spawned since the last
											// "A" and feeds the chance below.
											bringFromPrevious++;
										}
									} else if (Random.Range (0, 100) < 5 + bringFromPrevious / 10.0f - bringDownOnScreen * 2 && bringFromPrevious > 30) {
										if (bringDownNumber - bringDownOnScreen > 0) {
											// Even after the chance passes, only a target column
											// whose bringDownStartPos entry is not -1 gets the
											// "A". Otherwise the normal roll runs and the count
											// keeps growing.
											if (bringDownStartPos [j] != -1) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), "A");
												bringFromPrevious = 0;
											} else {
												if (verovatnocaPadanja != 0) {
													if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
													} else if (bombDropRate != 0 && bombOnScreen < 2) {
														if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
															go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
															go4.ActivateBomb (bombDefault);
														} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
															go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
															go4.ActivateChameleon ();
														} else {
															go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
														}
													} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
														go4.ActivateChameleon ();
													} else {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
													}
												} else if (bombDropRate != 0 && bombOnScreen < 2) {
													if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
														go4.ActivateBomb (bombDefault);
													} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
														go4.ActivateChameleon ();
													} else {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
													}
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
												// No "A" this time, so the count toward the next
												// chance grows.
												bringFromPrevious++;
											}
										} else {
											if (verovatnocaPadanja != 0) {
												if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
												} else if (bombDropRate != 0 && bombOnScreen < 2) {
													if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
														go4.ActivateBomb (bombDefault);
													} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
														go4.ActivateChameleon ();
													} else {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
													}
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
											} else if (bombDropRate != 0 && bombOnScreen < 2) {
												if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
													go4.ActivateBomb (bombDefault);
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
											} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
												go4.ActivateChameleon ();
											} else {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
											}
											bringFromPrevious++;
										}
									} else {
										// The chance failed, so a normal roll runs and counts
										// toward the next "A".
										if (verovatnocaPadanja != 0) {
											if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
											} else if (bombDropRate != 0 && bombOnScreen < 2) {
												if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
													go4.ActivateBomb (bombDefault);
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
											} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
												go4.ActivateChameleon ();
											} else {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
											}
										} else if (bombDropRate != 0 && bombOnScreen < 2) {
											if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
												go4.ActivateBomb (bombDefault);
											} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
												go4.ActivateChameleon ();
											} else {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
											}
										} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
											go4.ActivateChameleon ();
										} else {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
										}
										// Each normal spawn in a bring-down level raises the
										// count, which slowly raises the chance above.
										bringFromPrevious++;
									}
								} else {
									// All allowed bring-down items are already on screen. A normal
									// roll runs, and bringFromPrevious still grows.
									if (verovatnocaPadanja != 0) {
										if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
										} else if (bombDropRate != 0 && bombOnScreen < 2) {
											if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
												go4.ActivateBomb (bombDefault);
											} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
												go4.ActivateChameleon ();
											} else {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
											}
										} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
											go4.ActivateChameleon ();
										} else {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
										}
									} else if (bombDropRate != 0 && bombOnScreen < 2) {
										if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
											go4.ActivateBomb (bombDefault);
										} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
											go4.ActivateChameleon ();
										} else {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
										}
									} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
										go4.ActivateChameleon ();
									} else {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
									}
									bringFromPrevious++;
								}
							} else {
								// Nothing is left to spawn, so only the normal roll runs, still
								// counted in bringFromPrevious.
								if (verovatnocaPadanja != 0) {
									if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
									} else if (bombDropRate != 0 && bombOnScreen < 2) {
										if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
											go4.ActivateBomb (bombDefault);
										} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
											go4.ActivateChameleon ();
										} else {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
										}
									} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
										go4.ActivateChameleon ();
									} else {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
									}
								} else if (bombDropRate != 0 && bombOnScreen < 2) {
									if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
										go4.ActivateBomb (bombDefault);
									} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
										go4.ActivateChameleon ();
									} else {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
									}
								} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
									go4.ActivateChameleon ();
								} else {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
								}
								bringFromPrevious++;
							}
						} else {
							// Other level types use only the normal roll and never change
							// bringFromPrevious.
							if (verovatnocaPadanja != 0) {
								if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
								} else if (bombDropRate != 0 && bombOnScreen < 2) {
									if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
										go4.ActivateBomb (bombDefault);
									} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
										go4.ActivateChameleon ();
									} else {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
									}
								} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
									go4.ActivateChameleon ();
								} else {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
								}
							} else if (bombDropRate != 0 && bombOnScreen < 2) {
								if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
									go4.ActivateBomb (bombDefault);
								} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
									go4.ActivateChameleon ();
								} else {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
								}
							} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
								go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
								go4.ActivateChameleon ();
							} else {
								go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
							}
						}
							// For spawned gems pomereneLoptice holds the target column with
							// overIndex, not the target row.
							pomereneLoptice [brojPomerenihLoptica] = new Vector2 (j, overIndex);
						// The spawned gem joins the moving list after its type has been set.
						brojLopticaKojeSeKrecu.Add (go4);
						}
					}
				}
			}
		} else {
			// Without teleporters every cell is checked, rows from 0 upward and columns left to
			// right within a row. Because each routed gem clears its source, cells reached later
			// in the scan can see gaps left by earlier routing.
			for (int ff = 0; ff < brojVrsta; ff++) {
				for (int ii = 0; ii < brojKolona; ii++) {
					j = ii;
					i = ff;
				
					if (proveriPozicijuUMatrici (j, i)) { //ukoliko na prosledjenoj poziciji nije gemic onda treba spustiti neki gemic koji je iznad na toj poziciji
						continue;
					} else {
						// Same per-cell handling as the teleporter branch; only the order of cells
						// differs.
						brojLancaUKoloni++;
						krenoProveru = false;
						var idemo = true;
						// The route string follows the same token and marker rules described for
						// teleporter tiles.
						var s = FindPathToFall3 (j, i, dir1);

						var ks = s.Split ('|');

						if (!(s.Contains ("NemaLoptice") || s.Contains ("DEADEND"))) {
							brojLancaUKoloni--;
					
							idemo = false;

							go4 = glavnaMatrica[int.Parse (ks [0].Split (':') [0]), int.Parse (ks [0].Split (':') [1])];
							// A stone-like source is left in place, and the cell gets neither a
							// moved nor a spawned gem.
							if (go4.tipLoptice.IsLikeStone ()) {
								continue;
							}
							go4.targetPolozajUmatrici = new Vector2 (j, i);
					
							var count1 = 0;

							count1 = System.Text.RegularExpressions.Regex.Matches (s, "teleport").Count;
							// Teleport markers are dropped from the count, so with k markers Path
							// has ks.Length - k entries.
							go4.Path = new Vector2[ks.Length - count1];

							var l1 = 0;
							for (var l = 1; l < ks.Length; l++) {
								if (ks [l].Contains ("teleport")) {
									go4.Path [l1] = new Vector2 (-float.Parse (ks [++l].Split (':') [0], System.Globalization.CultureInfo.InvariantCulture), -float.Parse (ks [l].Split (':') [1], System.Globalization.CultureInfo.InvariantCulture));											
								} else {
									go4.Path [l1] = new Vector2 (float.Parse (ks [l].Split (':') [0], System.Globalization.CultureInfo.InvariantCulture), float.Parse (ks [l].Split (':') [1], System.Globalization.CultureInfo.InvariantCulture));
								}
								l1++;
							}
							// The open last slot becomes the target cell.
							go4.Path [go4.Path.Length - 1] = new Vector2 (j, i);

							go4.krecemSe = true;
							go4.brzinaKretanja = brzinaPada;
							go4.smerKretanja = new Vector2 (0, 0);

							// Each direction component is -1, 0 or 1, comparing Path[0] with the
							// current cell.
							if (go4.Path [0].x > go4.polozajUmatrici.x) {
								go4.smerKretanja.x = 1;
							} else if (go4.Path [0].x < go4.polozajUmatrici.x) {
								go4.smerKretanja.x = -1;
							} 


							if (go4.Path [0].y > go4.polozajUmatrici.y) {
								go4.smerKretanja.y = 1;
							} else if (go4.Path [0].y < go4.polozajUmatrici.y) {
								go4.smerKretanja.y = -1;
							} 

							// The source cell is cleared so later cells in this scan treat it as
							// empty.
							glavnaMatrica [int.Parse (ks [0].Split (':') [0]), int.Parse (ks [0].Split (':') [1])] = null;
							pomereneLoptice [brojPomerenihLoptica] = new Vector2 (j, i);
							brojLopticaKojeSeKrecu.Add (go4);
						}

						// proveravamo da li smo dosli do same gornje ivice table, ako nismo onda postavljamo object nove loptice sa neki random tipom
						if ((!krenoProveru && idemo && !s.Contains ("DEADEND"))) {

							// The column's spawn counter is reset only at the end of the pass, so
							// stacking above the board holds across all cells handled in one pass.
							var overIndex = overTable [int.Parse (ks [0].Split (':') [0])]++;

							var go2 = lopticaObjekat;
			
							// y is brojVrsta + overIndex after the increment above, the same
							// stacking as in the teleporter branch.
							var tempVect = new Vector3 (int.Parse (ks [0].Split (':') [0]), brojVrsta + overTable[int.Parse (ks [0].Split (':') [0])] - 1, 0);

							// The new gem is cloned from lopticaObjekat and placed under
							// lopticeHolder.
							go4 = ((GameObject)Instantiate (go2, tempVect, tempq2)).GetComponent< GemScript >();
							go4.transform.parent = lopticeHolder;

							go4.polozajUmatrici = new Vector2 (int.Parse (ks [0].Split (':') [0]), brojVrsta + overTable[int.Parse (ks [0].Split (':') [0])] - 1);
							go4.targetPolozajUmatrici = new Vector2 (j, i);
							go4.krecemSe = true;

							var count1 = 0;
							count1 = System.Text.RegularExpressions.Regex.Matches (s, "teleport").Count;


							// Path is sized by the same token-minus-marker rule.
							go4.Path = new Vector2[ks.Length - count1];

							var l1 = 0;
							for (var l = 1; l < ks.Length; l++) {
								if (ks [l].Contains ("teleport")) {
									go4.Path [l1] = new Vector2 (-float.Parse (ks [++l].Split (':') [0], System.Globalization.CultureInfo.InvariantCulture), -float.Parse (ks [l].Split (':') [1], System.Globalization.CultureInfo.InvariantCulture));											
								} else {
									// Ordinary steps of spawned gems are shifted up one row;
									// teleport entries are only negated.
									go4.Path [l1] = new Vector2 (float.Parse (ks [l].Split (':') [0], System.Globalization.CultureInfo.InvariantCulture), 1 + float.Parse (ks [l].Split (':') [1], System.Globalization.CultureInfo.InvariantCulture));
								}
								l1++;
							}
							// The route ends in the cell being filled.
							go4.Path [go4.Path.Length - 1] = new Vector2 (j, i);



							go4.brzinaKretanja = brzinaPada;
							go4.smerKretanja = new Vector2 (0, 0);

							// The first move direction is taken from the spawn cell toward
							// Path[0].
							if (go4.Path [0].x > go4.polozajUmatrici.x) {
								go4.smerKretanja.x = 1;
							} else if (go4.Path [0].x < go4.polozajUmatrici.x) {
								go4.smerKretanja.x = -1;
							} 


							if (go4.Path [0].y > go4.polozajUmatrici.y) {
								go4.smerKretanja.y = 1;
							} else if (go4.Path [0].y < go4.polozajUmatrici.y) {
								go4.smerKretanja.y = -1;
							} 

						// Same bring-down selection as the teleporter branch, keyed on the target
						// column j.
						if (LevelTypeContains(GameTypes.BringDownTime) || LevelTypeContains(GameTypes.BringDownTurns)) {
							if (bringDownNumberToSpawn > 0) {
								if (bringDownNumber - bringDownOnScreen > 0) {
									if (bringDownOnScreen == 0 && bringDownNumber - bringDownOnScreen > 0) {
										// Only a column with a bringDownStartPos entry other than
										// -1 can receive the "A".
										if (bringDownStartPos [j] != -1) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), "A");
											bringFromPrevious = 0;
										} else {
											// Normal roll used when the column cannot take an "A".
											if (verovatnocaPadanja != 0) {
												if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
												} else if (bombDropRate != 0 && bombOnScreen < 2) {
													if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
														go4.ActivateBomb (bombDefault);
													} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
														go4.ActivateChameleon ();
													} else {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
													}
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
											} else if (bombDropRate != 0 && bombOnScreen < 2) {
												if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
													go4.ActivateBomb (bombDefault);
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
											} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
												go4.ActivateChameleon ();
											} else {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
											}
											// The count since the last "A" grows with every normal
											// spawn here.
											bringFromPrevious++;
										}
									} else if (Random.Range (0, 100) < 5 + bringFromPrevious / 10.0f - bringDownOnScreen * 2 && bringFromPrevious > 30) {
										if (bringDownNumber - bringDownOnScreen > 0) {
											if (bringDownStartPos [j] != -1) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), "A");
												bringFromPrevious = 0;
											} else {
												if (verovatnocaPadanja != 0) {
													if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
													} else if (bombDropRate != 0 && bombOnScreen < 2) {
														if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
															go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
															go4.ActivateBomb (bombDefault);
														} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
															go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
															go4.ActivateChameleon ();
														} else {
															go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
														}
													} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
														go4.ActivateChameleon ();
													} else {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
													}
												} else if (bombDropRate != 0 && bombOnScreen < 2) {
													if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
														go4.ActivateBomb (bombDefault);
													} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
														go4.ActivateChameleon ();
													} else {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
													}
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
												bringFromPrevious++;
											}
										} else {
											if (verovatnocaPadanja != 0) {
												if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
												} else if (bombDropRate != 0 && bombOnScreen < 2) {
													if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
														go4.ActivateBomb (bombDefault);
													} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
														go4.ActivateChameleon ();
													} else {
														go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
													}
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
											} else if (bombDropRate != 0 && bombOnScreen < 2) {
												if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
													go4.ActivateBomb (bombDefault);
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
											} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
												go4.ActivateChameleon ();
											} else {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
											}
											bringFromPrevious++;
										}
									} else {
										// The chance failed, so a normal roll runs.
										if (verovatnocaPadanja != 0) {
											if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
											} else if (bombDropRate != 0 && bombOnScreen < 2) {
												if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
													go4.ActivateBomb (bombDefault);
												} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
													go4.ActivateChameleon ();
												} else {
													go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
												}
											} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
												go4.ActivateChameleon ();
											} else {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
											}
										} else if (bombDropRate != 0 && bombOnScreen < 2) {
											if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
												go4.ActivateBomb (bombDefault);
											} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
												go4.ActivateChameleon ();
											} else {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
											}
										} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
											go4.ActivateChameleon ();
										} else {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
										}
										bringFromPrevious++;
									}
								} else {
									// The bring-down limit is already on screen, so a normal roll
									// runs.
									if (verovatnocaPadanja != 0) {
										if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
										} else if (bombDropRate != 0 && bombOnScreen < 2) {
											if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
												go4.ActivateBomb (bombDefault);
											} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
												go4.ActivateChameleon ();
											} else {
												go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
											}
										} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
											go4.ActivateChameleon ();
										} else {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
										}
									} else if (bombDropRate != 0 && bombOnScreen < 2) {
										if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
											go4.ActivateBomb (bombDefault);
										} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
											go4.ActivateChameleon ();
										} else {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
										}
									} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
										go4.ActivateChameleon ();
									} else {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
									}
									bringFromPrevious++;
								}
							} else {
								// No bring-down items remain to spawn, so a normal roll runs.
								if (verovatnocaPadanja != 0) {
									if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
									} else if (bombDropRate != 0 && bombOnScreen < 2) {
										if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
											go4.ActivateBomb (bombDefault);
										} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
											go4.ActivateChameleon ();
										} else {
											go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
										}
									} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
										go4.ActivateChameleon ();
									} else {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
									}
								} else if (bombDropRate != 0 && bombOnScreen < 2) {
									if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
										go4.ActivateBomb (bombDefault);
									} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
										go4.ActivateChameleon ();
									} else {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
									}
								} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
									go4.ActivateChameleon ();
								} else {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
								}
								bringFromPrevious++;
							}
						} else {
							// Non-bring-down levels use the normal roll alone.
							if (verovatnocaPadanja != 0) {
								if (Random.Range (0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja) {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Anchor);
								} else if (bombDropRate != 0 && bombOnScreen < 2) {
									if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
										go4.ActivateBomb (bombDefault);
									} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
										go4.ActivateChameleon ();
									} else {
										go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
									}
								} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
									go4.ActivateChameleon ();
								} else {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
								}
							} else if (bombDropRate != 0 && bombOnScreen < 2) {
								if (Random.Range (0f, brojRazlBoja + bombDropRate) >= brojRazlBoja) {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.KillerBomb);
									go4.ActivateBomb (bombDefault);
								} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
									go4.ActivateChameleon ();
								} else {
									go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
								}
							} else if (chameleonRate != 0 && (Random.Range (0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99) {
								go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Chameleon);
								go4.ActivateChameleon ();
							} else {
								go4.OfarbajSe (Random.Range (0, brojRazlBoja), GemTypeEnum.Basic);
							}
						}
							// The spawned gem is recorded with its target column and stack index.
							pomereneLoptice [brojPomerenihLoptica] = new Vector2 (j, overIndex);

						// The spawned gem is added to the moving list after its type is set.
						brojLopticaKojeSeKrecu.Add (go4);
						}
					}
				}
			}
		}

		// overTable is replaced with a fresh zeroed array of brojKolona entries, so the next pass
		// stacks new gems from row brojVrsta again.
		overTable = new int[brojKolona];
		
		// A pending bomb at wherebomb is checked after the refill. The flag is cleared only when
		// that cell holds a gem, so with an empty cell it stays set for a later pass.
		if (destroyBombAgain && glavnaMatrica [(int)wherebomb.x, (int)wherebomb.y] != null) {
			destroyBombAgain = false;
			Debug.Log ("Revert!!!");
			// Only an unmarked gem of type Bomb is set moving again. Any other gem in that cell
			// just has the flag dropped.
			if (!glavnaMatrica [(int)wherebomb.x, (int)wherebomb.y].markedForDestroy && glavnaMatrica [(int)wherebomb.x, (int)wherebomb.y].tipLoptice.GemType == GemTypeEnum.Bomb) {
				glavnaMatrica [(int)wherebomb.x, (int)wherebomb.y].krecemSe = true;
			}
		}
		
		// StartCoroutine by name runs UnistiPonovo on this component. In that case the three flags
		// below are not set by this method.
		if (destroyAgain) {
			StartCoroutine ("UnistiPonovo");	
		} else {

			// These three flags are raised together, and only when no repeated destruction is
			// pending.
			checkForMoves = true;
			proveriLance = true;
			readyToFall = true;
		}
	}

}
