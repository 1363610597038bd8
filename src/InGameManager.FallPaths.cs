/*
 * Works out which gem should drop into a cell of glavnaMatrica by searching upward from it. The
 * search steps sideways around stone-like blockers and jumps through teleporters keyed "col:row".
 * The route comes back as "col:row" entries joined by '|', with "DEADEND" marking failure.
 * FindPathToFall3 starts the recursive search FindPathToFallRecursion; FindPathToFall2 is a
 * separate search that takes a preferred sideways direction and returns only the source, or a
 * short source-and-step pair. testRemoveDuplicate drops repeated same-column entries from a route,
 * and proveriPozicijuUMatrici is the occupied-cell test both searches rely on. OdlozeniKill
 * performs the delayed removal of the clicked gem in zapamcenKlik.
 */
using UnityEngine;
using System;
using System.Text;
public partial class InGameManager : MonoBehaviour 
{
	/// <summary>
	/// Searches upward from cell (indKol, vrstaIznad) for a gem that can fall. Each frame appends
	/// its own "|col:row" after the result of its recursive call, so the string lists the source
	/// first and the starting cell last. noLeftRight is true only for sideways calls, so a sideways
	/// step cannot itself branch sideways again. total is passed as ++total, so sibling calls made
	/// in the same frame also raise the count.
	/// </summary>
	private System.Text.StringBuilder FindPathToFallRecursion(int indKol, int vrstaIznad, bool noLeftRight,  int total)
	{
		// Search budget: once the chain of calls, counting earlier siblings, goes past 15, this
		// branch gives up. For example, starting at 0, the sixteenth nested call receives 16 and
		// returns "DEADEND".
		if(total>15) return new System.Text.StringBuilder("DEADEND");
		
		// Rows at or above brojVrsta are past the top of the board and are handled in the final
		// else.
		if(vrstaIznad < brojVrsta)
		{
			// A gem that is present but marked for destroy counts as empty here, so the search
			// keeps climbing past it.
			if(proveriPozicijuUMatrici(indKol, vrstaIznad))
			{
				// A stone-like gem blocks the straight path, so the search must use a teleporter
				// exit below it or step sideways.
				if(glavnaMatrica[indKol, vrstaIznad].tipLoptice.IsLikeStone())
				{
					if(teleporteri != null)
					{
						// Teleporter keys are column and row joined by ':', e.g. "1:12".
						if(teleporteri.ContainsKey(indKol+":"+(vrstaIznad-1)))
						{
							 TeleporterClass teleporter = teleporteri[indKol+":"+(vrstaIznad-1)];
							 
							// Continues the search from the teleporter's other end (x1, y1), with
							// sideways steps allowed again.
							System.Text.StringBuilder pomocna = FindPathToFallRecursion(teleporter.x1, teleporter.y1, false, (++total));
							// If the route already holds "|teleport|" plus this same key, it has
							// passed through this teleporter before, so it is treated as a loop
							// and rejected.
							if(!pomocna.ToString().Contains("|teleport|"+indKol+":"+(vrstaIznad-1)))
							{
								return pomocna.Append("|teleport").Append("|").Append(indKol).Append(":").Append(vrstaIznad-1);	
							}
							else
							{
								return new System.Text.StringBuilder("DEADEND");
							}
						}
						else
						{
							// Right is tried before left. Each neighbour is searched with
							// noLeftRight true, so it may only climb or teleport.
							if(!noLeftRight)
							{
								if(indKol+1 < brojKolona)
								{
									System.Text.StringBuilder pomocna = FindPathToFallRecursion(indKol+1, vrstaIznad, true,  (++total));
									if(!pomocna.ToString().Contains("DEADEND"))
									{
										// A right-hand route that goes through a teleporter is
										// swapped for the left-hand route only when CheckDirection
										// approves it and the left search succeeds. In every other
										// case the right route is kept.
										if(pomocna.ToString().Contains("|teleport"))
										{
											bool goDesno= CheckDirection(pomocna.ToString());
											if(goDesno)
											{
												if(indKol-1 >=0)
												{
													System.Text.StringBuilder pomocnaLevo = FindPathToFallRecursion(indKol-1, vrstaIznad, true,  (++total));
													if(!pomocnaLevo.ToString().Contains("DEADEND"))
													{
														return pomocnaLevo.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
													}
												}
												
											}
										}
										
										return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
										
									}
								}
								// Reached when the right column is off the board or its search
								// failed.
								if(indKol-1 >=0)
								{
									System.Text.StringBuilder pomocna = FindPathToFallRecursion(indKol-1, vrstaIznad, true,  (++total));
									if(!pomocna.ToString().Contains("DEADEND"))
									{
										return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
									}
								
								}
								return new System.Text.StringBuilder("DEADEND");
							}
							else
							{
								return new StringBuilder("DEADEND");	
							}
							
						} 
					}
					else
					{
						// Same sideways search as above, for boards that have no teleporters.
						if(!noLeftRight)
						{
							if(indKol+1 < brojKolona)
							{
								System.Text.StringBuilder pomocna = FindPathToFallRecursion(indKol+1, vrstaIznad, true,  (++total));
								if(!pomocna.ToString().Contains("DEADEND"))
								{
									if(pomocna.ToString().Contains("|teleport"))
									{
											
										bool goDesno= CheckDirection(pomocna.ToString());
										if(goDesno)
										{
											if(indKol-1 >=0)
											{
												
												pomocna = FindPathToFallRecursion(indKol-1, vrstaIznad, true,  (++total));
												if(!pomocna.ToString().Contains("DEADEND"))
												{
													return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
												}
											}
											
										}
										
									}
									
									return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
									
								}
							}
							
							if(indKol-1 >= 0)
							{
								
								System.Text.StringBuilder pomocna = FindPathToFallRecursion(indKol-1, vrstaIznad, true,  (++total));
								if(!pomocna.ToString().Contains("DEADEND"))
								{
									return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
								}
							}
							
							return new System.Text.StringBuilder("DEADEND");
						}
						else
						{
							return new StringBuilder("DEADEND");	
						}
					}
					
				}
				else
				{
					// DeadMoveThrough gems are passed over: the search continues above them, and
					// their cell is still recorded in the route.
					if(glavnaMatrica[indKol, vrstaIznad].tipLoptice.gemType == GemTypeEnum.DeadMoveThrough)
					{
						System.Text.StringBuilder pomocna = FindPathToFallRecursion(indKol, vrstaIznad+1, false,  (++total));
						return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
					}
					else
					{
						// An ordinary gem ends the search. This single "col:row" entry becomes the
						// first entry of the route.
						return new System.Text.StringBuilder().Append(indKol).Append(":").Append(vrstaIznad);	
					}
				}
			}
			else
			{
				// An empty or dying cell is added to the route, and the search continues one row
				// up.
				System.Text.StringBuilder pomocna = FindPathToFallRecursion(indKol, vrstaIznad+1, false,  (++total));
				pomocna = pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
				
				// The appended entry stays in place even on failure, so "DEADEND" is detected with
				// Contains rather than equality.
				if(pomocna.ToString().Contains("DEADEND"))
				{
					if(teleporteri !=null)
					{
						if(teleporteri.ContainsKey(indKol+":"+(vrstaIznad-1)))
						{
							 TeleporterClass teleporter = teleporteri[indKol+":"+(vrstaIznad-1)];
							 
							pomocna = FindPathToFallRecursion(teleporter.x1, teleporter.y1, false,  (++total));
							if(!pomocna.ToString().Contains("|teleport|"+indKol+":"+(vrstaIznad-1)))
							{
								return pomocna.Append("|teleport").Append("|").Append(indKol).Append(":").Append(vrstaIznad-1);	
							}
							else
							{
								return new System.Text.StringBuilder("DEADEND");
							}
						}
						else
						{
							if(!noLeftRight)
							{
								if(indKol+1 < brojKolona)
								{
									pomocna = FindPathToFallRecursion(indKol+1, vrstaIznad,true,  (++total));
									if(!pomocna.ToString().Contains("DEADEND"))
									{
										if(pomocna.ToString().Contains("|teleport"))
										{
											bool goDesno= CheckDirection(pomocna.ToString());
											if(goDesno)
											{
												if(indKol-1 >=0)
												{
													
													System.Text.StringBuilder pomocnaLevo = FindPathToFallRecursion(indKol-1, vrstaIznad, true,  (++total));
													if(!pomocnaLevo.ToString().Contains("DEADEND"))
													{
														return pomocnaLevo.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
													}
												}
												
											}
											
										}
										
										return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
										
									}
								}
								
								if(indKol-1 >= 0)
								{
									pomocna = FindPathToFallRecursion(indKol-1, vrstaIznad,true,  (++total));
									if(!pomocna.ToString().Contains("DEADEND"))
									{
										return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
									}
								}
								
								return new System.Text.StringBuilder("DEADEND");
							}
							// For a sideways call, the failed upward route is returned as is,
							// still holding "DEADEND", so the caller rejects it.
							return pomocna;
							
						} 
					}
					else
					{
						if(!noLeftRight)
						{
								
							if(indKol+1 < brojKolona)
							{
								pomocna = FindPathToFallRecursion(indKol+1, vrstaIznad,true,  (++total));
								if(!pomocna.ToString().Contains("DEADEND"))
								{
									if(pomocna.ToString().Contains("|teleport"))
									{
										bool goDesno= CheckDirection(pomocna.ToString());
										if(goDesno)
										{
											if(indKol-1 >=0)
											{
												
												pomocna = FindPathToFallRecursion(indKol-1, vrstaIznad, true,  (++total));
												if(!pomocna.ToString().Contains("DEADEND"))
												{
													return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
												}
											}
											
										}
										
									}
									
									return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
									
								}
							}
							
							if(indKol-1 >= 0)
							{
								pomocna = FindPathToFallRecursion(indKol-1, vrstaIznad,true,  (++total));
								if(!pomocna.ToString().Contains("DEADEND"))
								{
									return pomocna.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
								}
							}
							
							return new System.Text.StringBuilder("DEADEND");
						}
						return pomocna;
							
					}
				}
				// Reached when the upward climb succeeded, with this cell already appended.
				return pomocna;
					
			}
			
		}
		else
		{
			// Past the top row. A teleporter whose key is this column and the last real row can
			// still feed gems from elsewhere.
			if(teleporteri !=null)
			{
				if(teleporteri.ContainsKey(indKol+":"+(vrstaIznad-1)))
				{
					// An exit cell that holds a gem must not be stone-like; otherwise this route
					// fails.
					if(glavnaMatrica[teleporteri[indKol+":"+(vrstaIznad-1)].x1, teleporteri[indKol+":"+(vrstaIznad-1)].y1] != null)
					{
						if(!glavnaMatrica[teleporteri[indKol+":"+(vrstaIznad-1)].x1, teleporteri[indKol+":"+(vrstaIznad-1)].y1].tipLoptice.IsLikeStone())
						{
							 TeleporterClass teleporter = teleporteri[indKol+":"+(vrstaIznad-1)];
							
							System.Text.StringBuilder pomocna = FindPathToFallRecursion(teleporter.x1, teleporter.y1, false,  (++total));
							
							if(!pomocna.ToString().Contains("|teleport|"+indKol+":"+(vrstaIznad-1)))
							{
								return pomocna.Append("|teleport").Append("|").Append(indKol).Append(":").Append(vrstaIznad-1);	
							}
							else
							{
								return new System.Text.StringBuilder("DEADEND");
							}
						
						}
						else
						{
							return new System.Text.StringBuilder("DEADEND");

						}
					}
					else
					{
						 // An empty exit cell is not added to the route; the search resumes one
						 // row above it, at y1+1.
						 TeleporterClass teleporter = teleporteri[indKol+":"+(vrstaIznad-1)];
						 
						System.Text.StringBuilder pomocna = FindPathToFallRecursion(teleporter.x1,	teleporter.y1+1, false,  (++total));
						
						if(!pomocna.ToString().Contains("|teleport|"+indKol+":"+(vrstaIznad-1)))
						{
							return pomocna.Append("|teleport").Append("|").Append(indKol).Append(":").Append(vrstaIznad-1);	
						}
						else
						{
							return new System.Text.StringBuilder("DEADEND");
						}
					}
					
				}
				else
				{
					// No gem source exists above this column. For example, column 2 on a 5-row
					// board gives "2:NemaLoptice|2:4".
					return new System.Text.StringBuilder().Append(indKol).Append(":NemaLoptice|").Append(indKol).Append(":").Append(vrstaIznad-1);	
				}
			}
			else
			{
				return new System.Text.StringBuilder().Append(indKol).Append(":NemaLoptice|").Append(indKol).Append(":").Append(vrstaIznad-1);	
			}
			
		}
			
	}

	/// <summary>
	/// Applies the delayed removal of the gem held in zapamcenKlik. It then blocks further moves
	/// and sets proveriRupe so the board is checked for holes.
	/// </summary>
	void OdlozeniKill()
	{
		// Stone2 and Stone3 drop straight to Stone, so the check below breaks them at once.
		if(zapamcenKlik.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Stone2 || zapamcenKlik.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Stone3)
		{
			zapamcenKlik.GetComponent<GemScript>().tipLoptice.GemType = GemTypeEnum.Stone;	
		}
		
		// Frozen-like and contagious gems become Regular first, so they are removed like an
		// ordinary gem.
		if(zapamcenKlik.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb || zapamcenKlik.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Frozen || zapamcenKlik.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Contagious)
		{
			zapamcenKlik.GetComponent<GemScript>().tipLoptice.GemType = GemTypeEnum.Regular;	
		}
		
		
		
		// Stones are broken in place rather than moved.
		if(zapamcenKlik.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Stone)
		{
			zapamcenKlik.GetComponent<GemScript>().BreakStone();
		}
		else
		{
			// Other gems are flagged as a successful chain of one, already checked and moving, and
			// then queued in brojLopticaKojeSeKrecu.
			zapamcenKlik.GetComponent<GemScript>().krecemSe = true;	
			zapamcenKlik.GetComponent<GemScript>().lanacUspesan = true;
			zapamcenKlik.GetComponent<GemScript>().vecProverena = true;
			zapamcenKlik.GetComponent<GemScript>().redniBrojUlancu=1;
			brojLopticaKojeSeKrecu.Add(zapamcenKlik.GetComponent<GemScript>());
		}
		potezDozvoljen = false;

		proveriRupe = true;
			

	}

	string FindPathToFall3(int indKol, int vrstaIznad, int pathN)
	{
		// The search starts one row above the given row, with sideways steps allowed and the call
		// budget at zero.
		return  FindPathToFallRecursion(indKol, vrstaIznad+1, false,  0).ToString();
		
	}

	/// <summary>
	/// Searches upward for a source gem, with pathN as the signed sideways step (for example +1
	/// means right first). It returns "col:row" for a direct source, or a "col:row|col:row" pair.
	/// It does not list every cell passed on the way.
	/// </summary>
	string FindPathToFall2(int indKol, int vrstaIznad, int pathN)
	{
		if(vrstaIznad < brojVrsta)
		{

			if(glavnaMatrica[indKol, vrstaIznad] == null)
			{
				string pomocna = FindPathToFall2(indKol, vrstaIznad+1, pathN);
				
				// When the straight climb fails, the diagonal up-and-sideways cell is tried in the
				// direction of pathN. That cell must be present, not marked for destroy and not
				// stone-like.
				if(pomocna.Contains("DEADEND"))
				{
					if(pathN > 0)
					{
						if(indKol+pathN < brojKolona)
						{
							if(glavnaMatrica[(indKol+pathN), (vrstaIznad+1)] != null && glavnaMatrica[(indKol+pathN), (vrstaIznad+1)].markedForDestroy == false)
							{
								
								if(!glavnaMatrica[(indKol+pathN), (vrstaIznad+1)].tipLoptice.IsLikeStone())
								{
									pomocna = FindPathToFall2((indKol+pathN), (vrstaIznad+1), pathN);
									
									if(!pomocna.Contains("DEADEND"))
									{
										return pomocna;
									}
								}
							}
						}
					}
					else if(pathN < 0)
					{
						if((indKol+pathN) >=0)
						{
							if(glavnaMatrica[(indKol+pathN), (vrstaIznad+1)] != null && glavnaMatrica[(indKol+pathN), (vrstaIznad+1)].markedForDestroy == false)
							{
								
								if(!glavnaMatrica[(indKol+pathN), (vrstaIznad+1)].tipLoptice.IsLikeStone())
								{
									pomocna = FindPathToFall2((indKol+pathN), (vrstaIznad+1), pathN);
									
									if(!pomocna.Contains("DEADEND"))
									{
										return pomocna;
									}
								}
							}
						}
					}
					
					// The direction is flipped so the opposite diagonal is tried next. With pathN
					// 0 neither branch runs, and the failed result is returned.
					pathN = -pathN;
					
					
					if(pathN > 0)
					{
						if(indKol+pathN < brojKolona)
						{
							if(glavnaMatrica[(indKol+pathN), (vrstaIznad+1)] != null && glavnaMatrica[(indKol+pathN), (vrstaIznad+1)].markedForDestroy == false)
							{
								
								if(!glavnaMatrica[(indKol+pathN), (vrstaIznad+1)].tipLoptice.IsLikeStone())
								{
									pomocna = FindPathToFall2((indKol+pathN), (vrstaIznad+1), pathN);
									
									if(!pomocna.Contains("DEADEND"))
									{
										return pomocna;
									}
								}
							}
						}
					}
					else if(pathN < 0)
					{
						if((indKol+pathN) >=0)
						{
							if(glavnaMatrica[(indKol+pathN), (vrstaIznad+1)] != null && glavnaMatrica[(indKol+pathN), (vrstaIznad+1)].markedForDestroy == false)
							{
								
								if(!glavnaMatrica[(indKol+pathN), (vrstaIznad+1)].tipLoptice.IsLikeStone())
								{
									pomocna = FindPathToFall2((indKol+pathN), (vrstaIznad+1), pathN);
									
									if(!pomocna.Contains("DEADEND"))
									{
										return pomocna;
									}
								}
							}
						}
					}
					
					return pomocna;
				}
				else
				{
					return pomocna;
				}
			}
			else
			{
				// Unlike proveriPozicijuUMatrici, this branch does not look at markedForDestroy on
				// the cell itself.
				if(!glavnaMatrica[indKol, vrstaIznad].tipLoptice.IsLikeStone())
				{
					
					if(glavnaMatrica[indKol, vrstaIznad].tipLoptice.gemType == GemTypeEnum.DeadMoveThrough)
					{
						string pomocna = FindPathToFall2(indKol, vrstaIznad+1, pathN);
						return pomocna;
					}
					else
					{
						return indKol+":"+(vrstaIznad);
					}
				}
				else
				{
					// A stone-like cell is stepped around using the neighbour in the pathN
					// direction on the same row.
					if((indKol+pathN) < brojKolona && (indKol+pathN)>=0)
					{
						if(glavnaMatrica[(indKol+pathN), (vrstaIznad)] != null && glavnaMatrica[(indKol+pathN), (vrstaIznad)].markedForDestroy == false)
						{
							if(!glavnaMatrica[(indKol+pathN), (vrstaIznad)].tipLoptice.IsLikeStone())
							{
								// Example: indKol 3, vrstaIznad 6, pathN 1, with a regular gem at
								// (4,6), gives "3:5|4:6".
								return indKol+":"+(vrstaIznad-1)+"|"+(indKol+pathN)+":"+(vrstaIznad);	
							}
							else
							{
								// Before the direction is flipped, the opposite column must lie on
								// the board.
								if(pathN > 0)
								{
									if(indKol - pathN < 0)
									{
										return "DEADEND";	
									}
								}
								else
								{
									if(indKol - pathN >= brojKolona)
									{
										return "DEADEND";	
									}
								}
								
								pathN = -pathN;
								if(glavnaMatrica[(indKol+pathN), (vrstaIznad)] != null && glavnaMatrica[(indKol+pathN), (vrstaIznad)].markedForDestroy == false)
								{
									if(!glavnaMatrica[(indKol+pathN), (vrstaIznad)].tipLoptice.IsLikeStone())
									{
										return indKol+":"+(vrstaIznad-1)+"|"+(indKol+pathN)+":"+(vrstaIznad);	
									}
									else
									{
										return "DEADEND";	
									}
								}
								else
								{
									// The flipped neighbour is empty or dying, so the result names
									// it with the NemaLoptice marker.
									return (indKol+pathN)+":"+(vrstaIznad-1)+"|"+indKol+":NemaLoptice";	
								}
							}
						}
						else
						{
							return (indKol+pathN)+":"+(vrstaIznad-1)+"|"+indKol+":NemaLoptice";	
						}
					}
					else
					{
						if(glavnaMatrica[indKol, vrstaIznad].tipLoptice.IsLikeStone())
						{
							return "DEADEND";	
						}
						else
						{
							return (indKol-1<0?indKol+1:indKol-1)+":"+(vrstaIznad-1)+"|"+indKol+":NemaLoptice";
						}
					}
				}
				
			}
				
		}
		else
		{
			// Above the top row, the result is the last real cell of this column paired with the
			// NemaLoptice marker.
			return indKol+":"+(vrstaIznad-1)+"|"+indKol+":NemaLoptice";
		}
		
	}
		
	/// <summary>
	/// Splits the route on '|'. The first and last entries are always kept. An inner entry is kept
	/// only if its column differs from that of the entry just before it in the input. For example,
	/// "2:NemaLoptice|2:4|2:4" becomes "2:NemaLoptice|2:4".
	/// </summary>
	private string testRemoveDuplicate(string putanja)
	{
		StringBuilder resultPutanja = new StringBuilder();
		
		string[] pomocni = putanja.Split('|');
		resultPutanja.Append(pomocni[0]).Append("|");
		// Each entry is compared with the previous entry of the input, not with the last kept
		// entry.
		for(int i=1;i<(pomocni.Length-1);i++)
		{
			if(pomocni[i-1].Split(':')[0] != pomocni[i].Split(':')[0])
			{
				resultPutanja.Append(pomocni[i]).Append("|");
			}
		}
		resultPutanja.Append(pomocni[pomocni.Length-1]);
			
		return resultPutanja.ToString();
	}
	
	/// <summary>
	/// Returns true only when the cell holds a gem that is not marked for destroy.
	/// </summary>
	bool proveriPozicijuUMatrici(int x, int y)
	{
		if(glavnaMatrica[x, y] != null)
		{
			if(glavnaMatrica[x, y].markedForDestroy)
			{
				return false;	
			}
			else
			{
				return true;	
			}
		}
		else
		{
			return false;	
		}
	}
		
}
