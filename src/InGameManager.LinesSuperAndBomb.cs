/*
 * Finds runs of three or more matching gems on the board grid glavnaMatrica and turns some of them
 * into special or bomb gems. It also carries out two board effects: one clears every gem of a
 * randomly picked colour, the other clears the up to eight cells around a position. PronadjiLance
 * collects a horizontal and a vertical run through each unchecked cell and sorts the runs longest
 * first. It then pairs crossing horizontal and vertical runs through CheckLOrT and handles the
 * remaining straight runs last. Every removal path marks a gem with the same flags (krecemSe,
 * lanacUspesan, vecProverena, redniBrojUlancu) and adds it to the shared list
 * brojLopticaKojeSeKrecu, and vecProverena is what keeps a gem from being taken twice. Scores go
 * through AddPoints, and proveriRupe is set once PronadjiLance has found a run and after
 * DestroySuper.
 */
using UnityEngine;
using System;
using ArabicSupport;
using UnityEngine.SceneManagement;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;


public partial class InGameManager : MonoBehaviour
{
	/// <summary>
	/// Tells whether a horizontal run x and a vertical run y cross, and how. Both runs must hold at
	/// least 3 cells. It returns the index in x of the first shared coordinate, plus 1000 when the
	/// two runs together hold more than 6 cells. It returns -42 when they share no cell or either
	/// run is shorter than 3.
	/// </summary>
	private int CheckLOrT(List<Vector2> x, List<Vector2> y)
	{
	
		// Offset of 1000 that marks the larger shape. Callers test nadjen >= 1000 and subtract
		// 1000 to get back the index.
		int suma = 0;
		
		// Example: runs of 3 and 4 give 7 > 6, so a crossing at x[1] returns 1001. Runs of 3 and 3
		// give 6, so a crossing at x[2] returns 2.
		if(x.Count >= 3 && y.Count >= 3 && x.Count + y.Count > 6)
		{
			suma = 1000;
		}

		if(x.Count >= 3 && y.Count >= 3)
		{
			for(int i=0; i < x.Count; i++)
			{
				for(int j=0; j < y.Count; j++ )
				{
					if(x[i] == y[j])
					{
						// Stops at the first shared cell in x order, so only one crossing is
						// reported even if the runs share more than one.
						return i + suma;
					}
				}
			}
		}
		
		// Sentinel meaning no usable crossing. PronadjiLance compares against this exact value.
		return -42;
	}

	/// <summary>
	/// Scans the whole board for runs, converts gems at crossings or in long runs into special or
	/// bomb gems, and queues the rest for removal in brojLopticaKojeSeKrecu. When nothing is found
	/// it only resets its flags and returns.
	/// </summary>
	private void PronadjiLance()
	{
		// Both flags are cleared at the start of every scan, whether or not a run is found.
		GemScript.moveEnd = false;
		bool imaLopticaZaBrisanje = false;
		proveriLance = false;
		
		GemScript gemComp;
		// Each entry is one run given as board coordinates, with x as the column index and y as
		// the row index.
		List<List<Vector2>> listaKoordinataLanaca = new List<List<Vector2>>();
		// Carry flags: when a gem picked for conversion is already special, the flag passes the
		// conversion attempt on to the next cell of the same run.
		bool menjamXbez = false;
		bool menjamYbez = false;

		

			// Cells that are empty, already marked for destruction or already vecProverena are not
			// used as starting points.
			for (int i = 0; i < brojKolona; i++)
			{
				for (int j = 0; j < brojVrsta; j++)
				{
					//Provera za levu i desnu stranu
					if (glavnaMatrica[i, j] != null &&
						!glavnaMatrica[i, j].markedForDestroy &&
						!glavnaMatrica[i, j].vecProverena)
					{
						// Reset for each starting cell.
						menjamXbez = false;
						menjamYbez = false;

						Gem trenutnaLoptica = glavnaMatrica[i, j].tipLoptice;
						// Horizontal run. It starts with the current cell, so its Count includes
						// it, and it is extended along x in both directions.
						List<Vector2> listaKoordinata1 = new List<Vector2>();
						listaKoordinata1.Add(new Vector2(i, j));

						// Walks right and then left from the starting cell, using the same list
						// and gem type for both directions.
						PronadjiLanacRecursive(i + 1, j,
							0, 1,
							true,
							trenutnaLoptica,
							0, listaKoordinata1);

						PronadjiLanacRecursive(i - 1, j,
							0, -1,
							true,
							trenutnaLoptica,
							0, listaKoordinata1);

						//Provera za gornju i donju stranu
						List<Vector2> listaKoordinata2 = new List<Vector2>();
						// Vertical run, built the same way along y.
						listaKoordinata2.Add(new Vector2(i, j));

						PronadjiLanacRecursive(i, j + 1,
							0, 1,
							false,
							trenutnaLoptica,
							0, listaKoordinata2);

						PronadjiLanacRecursive(i, j - 1,
							0, -1,
							false,
							trenutnaLoptica,
							0, listaKoordinata2);

						//U listu vertikalnih i horizontalnih lanaca
						if (listaKoordinata1.Count > listaKoordinata2.Count)
						{
							// Reached only when the horizontal run is strictly longer. On equal
							// lengths the else branch keeps the vertical run instead. A run
							// shorter than 3 is dropped either way.
							if (listaKoordinata1.Count >= 3)
							{
								listaKoordinataLanaca.Add(listaKoordinata1);
								imaLopticaZaBrisanje = true;
							}
						}
						else
						{
							if (listaKoordinata2.Count >= 3)
							{
								listaKoordinataLanaca.Add(listaKoordinata2);
								imaLopticaZaBrisanje = true;
							}
						}
					}
				}
			}

		// Everything below runs only if at least one run of 3 or more was stored.
		if (imaLopticaZaBrisanje)
		{
			//Sortiranje po velicini lanaca, od najveceg
			int max = 0;
			// Selection sort, longest run first, so the longer runs get first pick in the crossing
			// pass. Example with counts [3,5,4]: i=0 swaps in the 5 to give [5,3,4], then i=1
			// swaps in the 4 to give [5,4,3].
			for (int i = 0; i < listaKoordinataLanaca.Count - 1; i++)
			{
				max = i;
				for (int j = i + 1; j < listaKoordinataLanaca.Count; j++)
				{
					if (listaKoordinataLanaca[j].Count > listaKoordinataLanaca[max].Count)
					{
						max = j;
					}
					
				}
				List<Vector2> temp = listaKoordinataLanaca[i];
				listaKoordinataLanaca[i] = listaKoordinataLanaca[max];
				listaKoordinataLanaca[max] = temp;
			}

			// Crossing pass. Each horizontal run is tested against every vertical run, and a
			// matched pair is removed from the list while the index loops keep going.
			for(int i = 0; i < listaKoordinataLanaca.Count; i++)
			{
				menjamXbez = false;
				menjamYbez = false;
				List<Vector2> lanacComp = listaKoordinataLanaca[i];
				bool vertical = false;

				// Equal y in the first two cells means the run grew along x, so it is horizontal.
				// Every stored run has at least 3 cells, so index 1 exists.
				if(lanacComp[0].y == lanacComp[1].y)
				{
					for (int j = 0; j < listaKoordinataLanaca.Count; j++)
					{
						menjamXbez = false;
						menjamYbez = false;
						List<Vector2> lanacComp2 = listaKoordinataLanaca[j];
						// Only vertical runs are paired with the horizontal run.
						if(lanacComp2[0].y != lanacComp2[1].y)
						{
							int nadjen = CheckLOrT(lanacComp, lanacComp2);

							// Larger crossing (more than 6 cells in total, e.g. 3+4). The crossing
							// cell, at index nadjen - 1000 in the horizontal run, is turned into a
							// special gem.
							if (nadjen >= 1000)
							{
								// Removal order within this pair. It counts up across both runs.
								int indexX = 0;
								GemScript comperino;
								for (int p = 0; p < lanacComp.Count; p++)
								{
									if (glavnaMatrica[(int)lanacComp[p].x, (int)lanacComp[p].y] != null)
									{
										if (!glavnaMatrica[(int)lanacComp[p].x, (int)lanacComp[p].y].markedForDestroy)
										{
											comperino = glavnaMatrica[(int)lanacComp[p].x, (int)lanacComp[p].y];
											// menjamYbez is set when the crossing cell was already
											// special, so the next cell of the horizontal run
											// tries the conversion instead.
											if(p == nadjen - 1000 || menjamYbez)
											{
												if (!vertical)
												{
                                                    // An ordinary gem becomes special and is not queued.
                                                    // vertical = true stops any later cell in this run
                                                    // from also converting.
                                                    if (!comperino.tipLoptice.IsSpecial() && !comperino.tipLoptice.IsSpecialMinor())
                                                    {
                                                        comperino.switchToSpecial();
                                                        vertical = true;
                                                        menjamYbez = false;
                                                    }
                                                    else if (!comperino.tipLoptice.IsSpecial() || !comperino.dontDestroyThisTurn)
                                                    {
                                                    // The gem is already special, so it is queued for
                                                    // removal like the others, and menjamYbez hands the
                                                    // conversion on to the next cell.
                                                    Debug.Log("FFFFFFFFF" + j + "#" + p + "#" + i);
                                                    menjamYbez = true;
                                                    comperino.krecemSe = true;
                                                    comperino.redniBrojUlancu = indexX++;
                                                    comperino.lanacUspesan = true;
                                                    comperino.vecProverena = true;
                                                    brojLopticaKojeSeKrecu.Add(comperino);

                                                }

                                                // Score for the pair: the sum of pointValue over
                                                // both runs, counting cells that are present and not
                                                // marked for destruction. The crossing coordinate is
                                                // listed in both runs, so its value is added twice.
                                                int ukupanBrojPoenaA = 0;
                                                foreach (Vector2 v in lanacComp)
                                                {
                                                    if (glavnaMatrica[(int)v.x, (int)v.y] != null &&
                                                        !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy)
                                                        ukupanBrojPoenaA += glavnaMatrica[(int)v.x, (int)v.y].pointValue;

                                                }
                                                foreach (Vector2 v in lanacComp2)
                                                {
                                                    if (glavnaMatrica[(int)v.x, (int)v.y] != null &&
                                                        !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy)
                                                        ukupanBrojPoenaA += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
                                                }

                                                // Points are credited at the position of the gem
                                                // that took part in the conversion.
                                                AddPoints(comperino.polozajUmatrici, ukupanBrojPoenaA,
                                                    comperino.tipLoptice.VratiBoju(), true, true);

                                                    // Skips the generic marking below for this cell, so
                                                    // a converted gem stays on the board.
                                                    continue;
												}
											}

											// Ordinary cells of the horizontal run. Gems already
											// checked or held with dontDestroyThisTurn are left
											// alone.
											if (!comperino.vecProverena && !comperino.dontDestroyThisTurn)
											{
												comperino.krecemSe = true;
												comperino.redniBrojUlancu = indexX++;
												comperino.lanacUspesan = true;
												comperino.vecProverena = true;
												brojLopticaKojeSeKrecu.Add(comperino);
											}
										}
									}
								}

								// Vertical run of the pair. The crossing coordinate is skipped
								// because the horizontal loop already handled that cell.
								for (int p = 0; p < lanacComp2.Count; p++)
								{
									if (glavnaMatrica[(int)lanacComp2[p].x, (int)lanacComp2[p].y] != null)
									{
										if (!glavnaMatrica[(int)lanacComp2[p].x, (int)lanacComp2[p].y].markedForDestroy)
										{
											comperino = glavnaMatrica[(int)lanacComp2[p].x, (int)lanacComp2[p].y];
											if (!comperino.vecProverena && lanacComp2[p] != lanacComp[nadjen - 1000])
											{
												comperino.krecemSe = true;
												comperino.redniBrojUlancu = indexX++;
												comperino.lanacUspesan = true;
												comperino.vecProverena = true;
												brojLopticaKojeSeKrecu.Add(comperino);
                                            }
										}
									}
								}
								// Both runs leave the list so the straight-run pass below does not
								// see them again. Entries after them shift down while i and j keep
								// counting.
								listaKoordinataLanaca.Remove(lanacComp);
								listaKoordinataLanaca.Remove(lanacComp2);
							}
							else if (nadjen != -42)
							{
								// Smaller crossing, 3+3 cells. The crossing cell, at index nadjen
								// in the horizontal run, becomes a bomb.
								int indexX = 0;
								GemScript comperino;
								for (int p = 0; p < lanacComp.Count; p++)
								{

									if (glavnaMatrica[(int)lanacComp[p].x, (int)lanacComp[p].y] != null)
									{
										if (!glavnaMatrica[(int)lanacComp[p].x, (int)lanacComp[p].y].markedForDestroy)
										{
											comperino = glavnaMatrica[(int)lanacComp[p].x, (int)lanacComp[p].y];
											// menjamXbez carries the bomb conversion on to the
											// next cell when the crossing gem was already special
											// and held with dontDestroyThisTurn.
											if (p == nadjen || menjamXbez)
											{
												if (!comperino.tipLoptice.IsSpecial())
												{
                                                    Debug.Log(11 + "##" + menjamXbez + "$$$" + p + "$$$" + i + "$$$" + j);
                                                    // The converted gem is not queued, so it stays on
                                                    // the board as a bomb.
                                                    comperino.switchToBomb();

                                                    menjamXbez = false;
												}
												else
												{
                                                    Debug.Log(22 + "##" + menjamXbez + "$$$" + p + "$$$" + i + "$$$" + j);
                                                    // A special gem held this turn passes the conversion
                                                    // on to the next cell. It is still queued for
                                                    // removal below.
                                                    if (comperino.dontDestroyThisTurn)
                                                    {
                                                        menjamXbez = true;
                                                    }
													comperino.krecemSe = true;

													comperino.redniBrojUlancu = indexX++;
													comperino.lanacUspesan = true;
													comperino.vecProverena = true;
													brojLopticaKojeSeKrecu.Add(comperino);
                                                }

												// Same score sum as the larger crossing, credited at
												// this cell's position.
												int ukupanBrojPoenaA = 0;
												foreach (Vector2 v in lanacComp)
												{
													if (glavnaMatrica[(int)v.x, (int)v.y] != null &&
														!glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy)
														ukupanBrojPoenaA += glavnaMatrica[(int)v.x, (int)v.y].pointValue;

												}
												foreach (Vector2 v in lanacComp2)
												{
													if (glavnaMatrica[(int)v.x, (int)v.y] != null &&
														!glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy)
														ukupanBrojPoenaA += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
												}

												AddPoints(comperino.polozajUmatrici, ukupanBrojPoenaA,
													comperino.tipLoptice.VratiBoju(), true, true);
											}
											else if (!comperino.vecProverena && !comperino.dontDestroyThisTurn)
											{
                                                comperino.krecemSe = true;
												comperino.redniBrojUlancu = indexX++;
												comperino.lanacUspesan = true;
												comperino.vecProverena = true;
												brojLopticaKojeSeKrecu.Add(comperino);
                                            }
										}
									}
								}
								for (int p = 0; p < lanacComp2.Count; p++)
								{
									if (glavnaMatrica[(int)lanacComp2[p].x, (int)lanacComp2[p].y] != null)
									{
										if (!glavnaMatrica[(int)lanacComp2[p].x, (int)lanacComp2[p].y].markedForDestroy)
										{
											comperino = glavnaMatrica[(int)lanacComp2[p].x, (int)lanacComp2[p].y];
											// Besides the crossing coordinate and already checked
											// gems, this branch also skips gems held with
											// dontDestroyThisTurn.
											if (!comperino.vecProverena && lanacComp2[p] != lanacComp[nadjen] && !comperino.dontDestroyThisTurn)
											{
                                                comperino.krecemSe = true;
												comperino.redniBrojUlancu = indexX++;
												comperino.lanacUspesan = true;
												comperino.vecProverena = true;
												brojLopticaKojeSeKrecu.Add(comperino);
                                            }
										}
									}
								}
								listaKoordinataLanaca.Remove(lanacComp);
								listaKoordinataLanaca.Remove(lanacComp2);
							}
						}
					}
				}
			}

			// Counter shared by all remaining straight runs, so removal order keeps growing from
			// one run to the next.
			int indexX2 = 0;
			for (int i = 0; i < listaKoordinataLanaca.Count; i++)
			{
				bool nasaoProvereno = false;
				menjamXbez = false;
				for (int j = 0; j < listaKoordinataLanaca[i].Count; j++)
				{
					// A run with any cell already vecProverena, for example one taken by a
					// crossing above, is skipped whole.
					if (glavnaMatrica[(int)listaKoordinataLanaca[i][j].x, (int)listaKoordinataLanaca[i][j].y].vecProverena)
					{
						nasaoProvereno = true;
						break;
					}
				}
				if (!nasaoProvereno)
				{
					for (int j = 0; j < listaKoordinataLanaca[i].Count; j++)
					{
						
						
						gemComp = (glavnaMatrica[(int)listaKoordinataLanaca[i][j].x, (int)listaKoordinataLanaca[i][j].y]).GetComponent<GemScript>();
                        int ukupanBrojPoenaA2 = 0;

                        // The middle cell (index Count/2, so 1 for a run of 3 and 2 for runs of 4
                        // or 5) collects the run's total score once.
                        if (listaKoordinataLanaca[i].Count / 2 == j)
						{

							foreach (Vector2 v in listaKoordinataLanaca[i])
							{
								if (glavnaMatrica[(int)v.x, (int)v.y] != null &&
									!glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy)
									ukupanBrojPoenaA2 += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
							}
							AddPoints(gemComp.polozajUmatrici, ukupanBrojPoenaA2,
								gemComp.tipLoptice.VratiBoju(), true, true);
						}
						// In a run of 5 or more, the third cell becomes special and is not queued
						// for removal.
						if (listaKoordinataLanaca[i].Count >= 5 && j == 2)
						{
                            gemComp.switchToSpecial();
						}
						else if (listaKoordinataLanaca[i].Count == 4 && j == 2 || menjamXbez)
						{
							// The test above groups as (Count == 4 && j == 2) || menjamXbez. So
							// the third cell of a 4-run converts, or the next cell does once a
							// special gem has handed the conversion on.
							if (!gemComp.tipLoptice.IsSpecial() && !gemComp.tipLoptice.IsSpecialMinor())
							{
                                menjamXbez = false;
                                
                                // Equal x with the previous cell means the run lies along y, and
                                // that picks switchToSpecialHorizontal. j is at least 2 here, so j
                                // - 1 exists.
                                if (listaKoordinataLanaca[i][j].x == listaKoordinataLanaca[i][j - 1].x)
								{
									
									gemComp.switchToSpecialHorizontal();
								}
								else
								{
									
									gemComp.switchToSpecialVertical();
								}
							}
							else
							{
                                // The cell is already special: it is queued for removal and the
                                // conversion moves to the next cell.
                                menjamXbez = true;
                                gemComp.krecemSe = true;

								gemComp.redniBrojUlancu = indexX2++;
								gemComp.lanacUspesan = true;
								gemComp.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(gemComp);
                            }
							}
						else
						{
							// Plain run cells are queued unless already checked or held this turn.
							if (!gemComp.vecProverena && !gemComp.dontDestroyThisTurn)
							{
								gemComp.krecemSe = true;

								gemComp.redniBrojUlancu = indexX2++;
								gemComp.lanacUspesan = true;
								gemComp.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(gemComp);
                            }
						}
					}
				}
			}

			// Set only when some run was found. popuniTabluBezPoteza is reset to 0 at the same
			// point.
			proveriRupe = true;

				popuniTabluBezPoteza = 0;
			
		}
	}

	/// <summary>
	/// Queues every gem of one random colour for removal, leaving out Jumper gems and gems already
	/// checked or marked. It then sets proveriRupe.
	/// </summary>
	public void DestroySuper()
	{
		if (SoundManager.soundOn)
		{
			{
				soundDestroySuper.PlayOneShot(soundDestroySuper.clip);
			}
		}
		GemColorEnum randomColor = GemColorEnum.Colorless;

		// Picks the colour with Gem.RandomEnum over the range 0 to brojRazlBoja, so only colours
		// within that range can be chosen.
		randomColor = (GemColorEnum)Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
		int j = 0;

		// Stop before Play restarts the camera animation from the beginning even if it is still
		// running.
		Camera.main.GetComponent<Animation>().Stop();
		Camera.main.GetComponent<Animation>().Play();

		GemScript comperino;
		for (int i = 0; i < brojKolona; i++)
		{
			for (int k = 0; k < brojVrsta; k++)
			{
				if (glavnaMatrica[i, k] != null && !glavnaMatrica[i, k].markedForDestroy &&
					glavnaMatrica[i, k].tipLoptice.GemColor == randomColor && glavnaMatrica[i, k].tipLoptice.GemType != GemTypeEnum.Jumper
				    && !glavnaMatrica[i, k].vecProverena)
				{
					comperino = glavnaMatrica[i, k];
					comperino.vecProverena = true;
					// ubijaCrna is set only on this path, so these gems are told apart from ones
					// removed by a run or a bomb.
					comperino.ubijaCrna = true;
					comperino.krecemSe = true;
					comperino.lanacUspesan = true;
					if (comperino.tipLoptice.GemType == GemTypeEnum.Contagious)
					{
						destroyedContagious = true;
					}

					// Removal order, counting from 0 in column-major board order.
					comperino.redniBrojUlancu = j++;
					brojLopticaKojeSeKrecu.Add(comperino);
				}
			}
		}
		// destroyAgain is cleared and proveriRupe set after the whole board has been queued.
		destroyAgain = false;


		proveriRupe = true;
	}


	/// <summary>
	/// Fires a bomb at pozition. It tracks the count of active bombs and decides whether this bomb
	/// is recorded for another pass. It then plays sound and flash, clears or damages the eight
	/// surrounding cells, and scores them. The cell at pozition is read without a null check at the
	/// end, so it must hold a gem.
	/// </summary>
	public void DestroyBomb(Vector2 pozition, bool noSound, bool aktivnaBomba, GameObject bmb)
	{
		Debug.Log(222);

		// aktivneBombe goes up by one for an active bomb. For any other call it goes down by one,
		// with a floor of 0.
		if (aktivnaBomba)
		{
			aktivneBombe++;

		}
		else
		{
			aktivneBombe--;
			if (aktivneBombe < 0)
			{
				aktivneBombe = 0;
			}
		}
		// Restarts the main camera animation, as DestroySuper does.
		Camera.main.GetComponent<Animation>().Stop();
		Camera.main.GetComponent<Animation>().Play();


		// Created on first use.
		if (destroyBombAgainList == null)
		{
			destroyBombAgainList = new List<GameObject>();
		}

		// A bomb already recorded is taken off the list instead of being recorded again.
		// destroyBombAgain drops to false only once the list is empty.
		if (destroyBombAgainList.Contains(bmb))
		{
			destroyBombAgainList.Remove(bmb);
			if (destroyBombAgainList.Count == 0)
				destroyBombAgain = false;
		}
		else
		{
			// A bomb not yet recorded clears the flag, then sets it again only if one of the
			// checks below matches.
			destroyBombAgain = false;

			// The bomb is on row 0. An active bomb here is recorded in destroyBombAgainList, and
			// wherebomb stores the position either way.
			if (pozition.y - 1 < 0)
			{
				if (aktivnaBomba)
				{
					destroyBombAgain = true;
					destroyBombAgainList.Add(bmb);
				}
				wherebomb = pozition;
			}
			else if (glavnaMatrica[(int)pozition.x, (int)pozition.y - 1] != null)
			{
				// The cell below the bomb holds one of these listed types. This gets the same
				// recording as row 0. An empty cell below records nothing.
				if (glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.Frozen
					|| glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType ==
					GemTypeEnum.FrozenKillerBomb
					|| glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.IsDead()
					|| glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.Stone2
					|| glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.Stone3
					|| glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.DropDown
					|| glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.Bomb)
				{
					if (aktivnaBomba)
					{
						destroyBombAgain = true;
						destroyBombAgainList.Add(bmb);
					}

					Debug.Log("destroyif");
					wherebomb = pozition;
				}
			}
		}
		bool zvukUspesno = true;
		// Sound is suppressed when the gem at the centre already has soundPusten set, when noSound
		// is passed, or when sound is off.
		if (glavnaMatrica[(int)pozition.x, (int)pozition.y] != null && glavnaMatrica[(int)pozition.x, (int)pozition.y].soundPusten)
		{
			zvukUspesno = false;
		}
		if (!noSound && SoundManager.soundOn && zvukUspesno)
		{
			
				{
				soundDestroyBomb.PlayOneShot(soundDestroyBomb.clip);
				Debug.Log("soundDestroyBomb");
			}

		}
		// The flash effect is moved onto the bomb's cell before it plays.
		bljesakBomba.transform.position = new Vector3(pozition.x, pozition.y, 0);
		bljesakBomba.Play();

		// Sum of pointValue for the neighbours that are actually removed. Broken stones, unfrozen
		// gems and held bombs add nothing.
		int ukupanBrojPoenaB = 0;
		//gore
		GemScript comperino;
		// Cell above. Like the seven checks after it, the cell must be on the board, hold a gem
		// and not be marked for destruction. A gem already checked, held with dontDestroyThisTurn
		// or dead is not touched.
		if (pozition.y + 1 < brojVrsta && glavnaMatrica[(int)pozition.x, (int)pozition.y + 1] != null && !glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].markedForDestroy)
		{
			comperino = glavnaMatrica[(int)pozition.x, (int)pozition.y + 1];
			if (!comperino.vecProverena && !comperino.dontDestroyThisTurn && !comperino.tipLoptice.IsDead())
			{
				if (comperino.tipLoptice.Destroyable())
				{
					if (!comperino.vecProverena)
					{
						// A neighbouring bomb hit by an active bomb is held for this turn instead
						// of being removed.
						if (comperino.tipLoptice.gemType == GemTypeEnum.Bomb && aktivnaBomba)
						{
							comperino.dontDestroyThisTurn = true;
						}
						else if (comperino.tipLoptice.IsStone())
						{
							// A stone is only broken, not queued or scored.
							comperino.BreakStone();
						}
						else if (!comperino.vecProverena)
						{
							comperino.vecProverena = true;
							ukupanBrojPoenaB += comperino.pointValue;
							comperino.dontNotifyNeighbours = true;
							// The krecemSe test keeps a gem that is already moving from being
							// added to brojLopticaKojeSeKrecu twice.
							if (!comperino.krecemSe)
							{
								comperino.krecemSe = true;

								brojLopticaKojeSeKrecu.Add(comperino);
							}

							// Every gem removed by one bomb gets removal order 1, so they all
							// share one step.
							comperino.redniBrojUlancu = 1;
							comperino.lanacUspesan = true;
							comperino.vecProverena = true;
							if (comperino.tipLoptice.GemType == GemTypeEnum.Contagious)
							{
								destroyedContagious = true;
							}
						}
					}
				}
				else if (comperino.tipLoptice.GemType == GemTypeEnum.Frozen)
				{
					// A frozen gem that cannot be destroyed is unfrozen instead. The killer-bomb
					// variant uses UnFreezeBomb.
					comperino.UnFreeze();
				}
				else if (comperino.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
				{
					comperino.UnFreezeBomb();
				}
			}
		}
		//dole
		if (pozition.y - 1 >= 0 && glavnaMatrica[(int)pozition.x, (int)pozition.y - 1] != null && !glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].markedForDestroy)
		{
			// Cell below, with the same rules as the cell above.
			comperino = glavnaMatrica[(int)pozition.x, (int)pozition.y - 1];
			if (!comperino.vecProverena && !comperino.dontDestroyThisTurn && !comperino.tipLoptice.IsDead())
			{
				if (comperino.tipLoptice.Destroyable())
				{
					if (!comperino.vecProverena)
					{
						if (comperino.tipLoptice.gemType == GemTypeEnum.Bomb && aktivnaBomba)
						{
							comperino.dontDestroyThisTurn = true;
						}
						else if (comperino.tipLoptice.IsStone())
						{
							comperino.BreakStone();
						}
						else if (!comperino.vecProverena)
						{
							comperino.vecProverena = true;
							comperino.dontNotifyNeighbours = true;
							ukupanBrojPoenaB += comperino.pointValue;
							if (!comperino.krecemSe)
							{
								comperino.krecemSe = true;

								brojLopticaKojeSeKrecu.Add(comperino);
							}

							comperino.redniBrojUlancu = 1;
							comperino.lanacUspesan = true;
							comperino.vecProverena = true;
							if (comperino.tipLoptice.GemType == GemTypeEnum.Contagious)
							{
								destroyedContagious = true;
							}
						}
					}
				}
				else if (comperino.tipLoptice.GemType == GemTypeEnum.Frozen)
				{
					comperino.UnFreeze();
				}
				else if (comperino.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
				{
					comperino.UnFreezeBomb();
				}
			}
		}

		//desno
		if (pozition.x + 1 < brojKolona && glavnaMatrica[(int)pozition.x + 1, (int)pozition.y] != null && !glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].markedForDestroy)
		{
			// Cell to the right, with the same rules.
			comperino = glavnaMatrica[(int)pozition.x + 1, (int)pozition.y];
			if (!comperino.vecProverena && !comperino.dontDestroyThisTurn && !comperino.tipLoptice.IsDead())
			{
				if (comperino.tipLoptice.Destroyable())
				{
					if (!comperino.vecProverena)
					{
						if (comperino.tipLoptice.gemType == GemTypeEnum.Bomb && aktivnaBomba)
						{
							comperino.dontDestroyThisTurn = true;
						}
						else if (comperino.tipLoptice.IsStone())
						{
							comperino.BreakStone();
						}
						else if (!comperino.vecProverena)
						{
							comperino.vecProverena = true;
							comperino.dontNotifyNeighbours = true;
							ukupanBrojPoenaB += comperino.pointValue;
							if (!comperino.krecemSe)
							{
								comperino.krecemSe = true;

								brojLopticaKojeSeKrecu.Add(comperino);
							}

							comperino.redniBrojUlancu = 1;
							comperino.lanacUspesan = true;
							comperino.vecProverena = true;
							if (comperino.tipLoptice.GemType == GemTypeEnum.Contagious)
							{
								destroyedContagious = true;
							}
						}
					}
				}
				else if (comperino.tipLoptice.GemType == GemTypeEnum.Frozen)
				{
					comperino.UnFreeze();
				}
				else if (comperino.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
				{
					comperino.UnFreezeBomb();
				}
			}
		}

		//levo
		if (pozition.x - 1 >= 0 && glavnaMatrica[(int)pozition.x - 1, (int)pozition.y] != null && !glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].markedForDestroy)
		{
			// Cell to the left, with the same rules.
			comperino = glavnaMatrica[(int)pozition.x - 1, (int)pozition.y];
			if (!comperino.vecProverena && !comperino.dontDestroyThisTurn && !comperino.tipLoptice.IsDead())
			{
				if (comperino.tipLoptice.Destroyable())
				{
					if (!comperino.vecProverena)
					{
						if (comperino.tipLoptice.gemType == GemTypeEnum.Bomb && aktivnaBomba)
						{
							comperino.dontDestroyThisTurn = true;
						}
						else if (comperino.tipLoptice.IsStone())
						{
							comperino.BreakStone();
						}
						else if (!comperino.vecProverena)
						{
							comperino.vecProverena = true;
							comperino.dontNotifyNeighbours = true;
							ukupanBrojPoenaB += comperino.pointValue;
							if (!comperino.krecemSe)
							{
								comperino.krecemSe = true;

								brojLopticaKojeSeKrecu.Add(comperino);
							}

							comperino.redniBrojUlancu = 1;
							comperino.lanacUspesan = true;
							comperino.vecProverena = true;
							if (comperino.tipLoptice.GemType == GemTypeEnum.Contagious)
							{
								destroyedContagious = true;
							}
						}
					}
				}
				else if (comperino.tipLoptice.GemType == GemTypeEnum.Frozen)
				{
					comperino.UnFreeze();
				}
				else if (comperino.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
				{
					comperino.UnFreezeBomb();
				}
			}
		}

		//dole desno i gore desno dijagonale
		if (pozition.x + 1 < brojKolona)
		{
			//gore desno
			if (pozition.y + 1 < brojVrsta && glavnaMatrica[(int)pozition.x + 1, (int)pozition.y + 1] != null && !glavnaMatrica[(int)pozition.x + 1, (int)pozition.y + 1].markedForDestroy)
			{
				// Diagonal up-right. The column bound is checked once for both right-hand
				// diagonals.
				comperino = glavnaMatrica[(int)pozition.x + 1, (int)pozition.y + 1];
				if (!comperino.vecProverena && !comperino.dontDestroyThisTurn && !comperino.tipLoptice.IsDead())
				{
					if (comperino.tipLoptice.Destroyable())
					{
						if (!comperino.vecProverena)
						{
							if (comperino.tipLoptice.gemType == GemTypeEnum.Bomb && aktivnaBomba)
							{
								comperino.dontDestroyThisTurn = true;
							}
							else if (comperino.tipLoptice.IsStone())
							{
								comperino.BreakStone();
							}
							else if (!comperino.vecProverena)
							{
								comperino.vecProverena = true;
								comperino.dontNotifyNeighbours = true;
								ukupanBrojPoenaB += comperino.pointValue;
								if (!comperino.krecemSe)
								{
									comperino.krecemSe = true;

									brojLopticaKojeSeKrecu.Add(comperino);
								}

								comperino.redniBrojUlancu = 1;
								comperino.lanacUspesan = true;
								comperino.vecProverena = true;
								if (comperino.tipLoptice.GemType == GemTypeEnum.Contagious)
								{
									destroyedContagious = true;
								}
							}
						}
					}
					else if (comperino.tipLoptice.GemType == GemTypeEnum.Frozen)
					{
						comperino.UnFreeze();
					}
					else if (comperino.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
					{
						comperino.UnFreezeBomb();
					}
				}
			}

			//dole desno
			if (pozition.y - 1 >= 0 && glavnaMatrica[(int)pozition.x + 1, (int)pozition.y - 1] != null && !glavnaMatrica[(int)pozition.x + 1, (int)pozition.y - 1].markedForDestroy)
			{
				// Diagonal down-right, with the same rules.
				comperino = glavnaMatrica[(int)pozition.x + 1, (int)pozition.y - 1];
				if (!comperino.vecProverena && !comperino.dontDestroyThisTurn && !comperino.tipLoptice.IsDead())
				{
					if (comperino.tipLoptice.Destroyable())
					{
						if (!comperino.vecProverena)
						{
							if (comperino.tipLoptice.gemType == GemTypeEnum.Bomb && aktivnaBomba)
							{
								comperino.dontDestroyThisTurn = true;
							}
							else if (comperino.tipLoptice.IsStone())
							{
								comperino.BreakStone();
							}
							else if (!comperino.vecProverena)
							{
								comperino.vecProverena = true;
								comperino.dontNotifyNeighbours = true;
								ukupanBrojPoenaB += comperino.pointValue;
								if (!comperino.krecemSe)
								{
									comperino.krecemSe = true;

									brojLopticaKojeSeKrecu.Add(comperino);
								}

								comperino.redniBrojUlancu = 1;
								comperino.lanacUspesan = true;
								comperino.vecProverena = true;
								if (comperino.tipLoptice.GemType == GemTypeEnum.Contagious)
								{
									destroyedContagious = true;
								}
							}
						}
					}
					else if (comperino.tipLoptice.GemType == GemTypeEnum.Frozen)
					{
						comperino.UnFreeze();
					}
					else if (comperino.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
					{
						comperino.UnFreezeBomb();
					}
				}
			}

		}

		//dole levo i gore levo dijagonale
		if (pozition.x - 1 >= 0)
		{
			//gore levo
			if (pozition.y + 1 < brojVrsta && glavnaMatrica[(int)pozition.x - 1, (int)pozition.y + 1] != null && !glavnaMatrica[(int)pozition.x - 1, (int)pozition.y + 1].markedForDestroy)
			{
				// Diagonal up-left. The column bound is checked once for both left-hand diagonals.
				comperino = glavnaMatrica[(int)pozition.x - 1, (int)pozition.y + 1];
				if (!comperino.vecProverena && !comperino.dontDestroyThisTurn && !comperino.tipLoptice.IsDead())
				{
					if (comperino.tipLoptice.Destroyable())
					{
						if (!comperino.vecProverena)
						{
							if (comperino.tipLoptice.gemType == GemTypeEnum.Bomb && aktivnaBomba)
							{
								comperino.dontDestroyThisTurn = true;
							}
							else if (comperino.tipLoptice.IsStone())
							{
								comperino.BreakStone();
							}
							else if (!comperino.vecProverena)
							{
								comperino.vecProverena = true;
								comperino.dontNotifyNeighbours = true;
								ukupanBrojPoenaB += comperino.pointValue;
								if (!comperino.krecemSe)
								{
									comperino.krecemSe = true;

									brojLopticaKojeSeKrecu.Add(comperino);
								}

								comperino.redniBrojUlancu = 1;
								comperino.lanacUspesan = true;
								if (comperino.tipLoptice.GemType == GemTypeEnum.Contagious)
								{
									destroyedContagious = true;
								}
							}
						}
					}
					else if (comperino.tipLoptice.GemType == GemTypeEnum.Frozen)
					{
						comperino.UnFreeze();
					}
					else if (comperino.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
					{
						comperino.UnFreezeBomb();
					}
				}
			}

			//dole levo
			if (pozition.y - 1 >= 0 && glavnaMatrica[(int)pozition.x - 1, (int)pozition.y - 1] != null && !glavnaMatrica[(int)pozition.x - 1, (int)pozition.y - 1].markedForDestroy)
			{
				// Diagonal down-left, with the same rules.
				comperino = glavnaMatrica[(int)pozition.x - 1, (int)pozition.y - 1];
				if (!comperino.vecProverena && !comperino.dontDestroyThisTurn && !comperino.tipLoptice.IsDead())
				{
					if (comperino.tipLoptice.Destroyable())
					{
						if (!comperino.vecProverena)
						{
							if (comperino.tipLoptice.gemType == GemTypeEnum.Bomb && aktivnaBomba)
							{
								comperino.dontDestroyThisTurn = true;
							}
							else if (comperino.tipLoptice.IsStone())
							{
								comperino.BreakStone();
							}
							else if (!comperino.vecProverena)
							{
								comperino.vecProverena = true;
								comperino.dontNotifyNeighbours = true;
								ukupanBrojPoenaB += comperino.pointValue;
								if (!comperino.krecemSe)
								{
									comperino.krecemSe = true;

									brojLopticaKojeSeKrecu.Add(comperino);
								}

								comperino.redniBrojUlancu = 1;
								comperino.lanacUspesan = true;
								if (comperino.tipLoptice.GemType == GemTypeEnum.Contagious)
								{
									destroyedContagious = true;
								}
							}
						}
					}
					else if (comperino.tipLoptice.GemType == GemTypeEnum.Frozen)
					{
						comperino.UnFreeze();
					}
					else if (comperino.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
					{
						comperino.UnFreezeBomb();
					}
				}
			}
		}
		Debug.Log("brojLopticaKojeSeKrecu Bmb: " + brojLopticaKojeSeKrecu.Count);

		// The total is credited at the bomb's cell in the colour of the gem still stored there.
		AddPoints(pozition, ukupanBrojPoenaB, glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice.VratiBoju(), true, true);
	}
}
