/*
 * Clears the row and the column through one board cell, and peels jelly tiles. Both jobs work by
 * setting flags on cells of the shared grids glavnaMatrica and jellyMatrica.
 * DestroyHorizontalAndVertical walks outward from the cell in four directions. It marks each
 * eligible gem (vecProverena, krecemSe, lanacUspesan and an order number in redniBrojUlancu) and
 * adds it to brojLopticaKojeSeKrecu. It then hands the reached span to PlayRowOrColumnBlast and
 * the summed points to AddPoints, once for the row and once for the column. BreakJelly starts the
 * BreakStuff coroutine, which one frame later removes or downgrades a jelly tile and updates the
 * count, mission text, fill bar and win check.
 */
using System.Collections;
using UnityEngine;

public partial class InGameManager : MonoBehaviour {

	/// <summary>
	/// pozition is used as (column, row) indices: x is bounded by brojKolona and y by brojVrsta.
	/// The starting cell must hold a gem, because its tipLoptice is read. Every scan skips that
	/// cell, so this method never marks it. brojka is only passed on to PlayRowOrColumnBlast.
	/// </summary>
	public void DestroyHorizontalAndVertical(Vector2 pozition,int brojka)
	{
		// Stop rewinds the camera's animation, so the following Play starts it from the beginning
		// even if it was already running.
		Camera.main.GetComponent<Animation>().Stop();
		Camera.main.GetComponent<Animation>().Play();
		// The SpecialSuper sweeps below match the colour of this centre gem, not the colour of the
		// SpecialSuper gem found on the line.
		Gem boja=glavnaMatrica[(int)pozition.x,(int)pozition.y].tipLoptice;
 		GemScript g;
		// brojac numbers the gems collected in one direction, from 0, in order of distance from
		// the centre. It is reset before each direction, so gems on opposite sides can share a
		// number.
		int brojac=0;
		int poeni=0;
		// brojDo and brojDov end up as the lowest and highest index the scans reached. Example:
		// centre x=3 on an 8-column board with no MagicBreaker gives brojDo=0 and brojDov=7. A
		// MagicBreaker at x=5 gives brojDov=5.
		int brojDo=0;
		int brojDov=0;
		// The loop starts at the centre so brojDov is set even when the centre sits in the last
		// column; the continue then skips the centre itself.
		for(int i=(int)pozition.x;i<brojKolona;i++)
		{   brojDov=i;
			if(i==pozition.x)
				continue;
			// Empty cells and gems already marked for destruction are passed over, but the scan
			// goes on past them.
			if(glavnaMatrica[i,(int)pozition.y]!=null && !glavnaMatrica[i,(int)pozition.y].markedForDestroy)
			{
				g=glavnaMatrica[i,(int)pozition.y];

				// Gems already claimed this turn are skipped without ending the line. This keeps
				// them from being scored or listed twice.
				if(g.vecProverena ||g.dontDestroyThisTurn ||g.tipLoptice.IsDead())
					continue;

				if(g.tipLoptice.Destroyable())
				{
					if(!g.vecProverena)
					{
						if(g.tipLoptice.IsStone())
						{
							// A stone is only broken; it adds no points and is not added to the
							// moving list.
							g.BreakStone();
						}
						else
						{
							if(!g.vecProverena)
							{
								g.vecProverena=true;
								g.dontNotifyNeighbours=true;

								// Only gems on the line add to poeni; gems taken by a SpecialSuper
								// sweep add none.
								poeni+=g.pointValue;

								g.krecemSe=true;
								g.redniBrojUlancu=brojac;
								brojac++;
								g.lanacUspesan=true;
								g.vecProverena=true;

								InGameManager.brojLopticaKojeSeKrecu.Add(g);

								Debug.Log(g.polozajUmatrici+"###");

								// A MagicBreaker is still collected, but it ends the scan in this
								// direction. Cells beyond it stay untouched, and the span stops at
								// its index.
								if(g.tipLoptice.GemType==GemTypeEnum.MagicBreaker)
								{
									break;
								}
								if(g.tipLoptice.GemType==GemTypeEnum.Contagious)
									destroyedContagious=true;
							}
							// The sweep claims every unmarked gem on the whole board that has the
							// centre gem's colour. These gems get their own order numbers from
							// brojac1, starting at 0.
							if(g.tipLoptice.GemType==GemTypeEnum.SpecialSuper)
							{
								g.superRegularDestroy=true;
								int brojac1=0;
								for(int ki=0;ki<brojKolona;ki++)
								{
									for(int j=0;j<brojVrsta;j++)
									{
										if(glavnaMatrica[ki,j]!=null && !glavnaMatrica[ki,j].markedForDestroy)
										{
											GemScript d=glavnaMatrica[ki,j];
											if(d.tipLoptice.GemColor==boja.GemColor && !d.vecProverena)
											{
												d.vecProverena=true;
												d.krecemSe=true;
												d.redniBrojUlancu=brojac1;
												brojac1++;
												d.lanacUspesan=true;
												if(g.tipLoptice.GemType==GemTypeEnum.Contagious)
													destroyedContagious=true;
												InGameManager.brojLopticaKojeSeKrecu.Add(d);
											}
										}
									}
								}
								// If no gem of that colour was left, other colours are tried in
								// turn, at most 12 times, until one yields at least one gem.
								int brojac2=0;
								GemColorEnum c=boja.gemColor;
								while(brojac1==0 && brojac2++<12){
									do{
										// The colour steps up by one and wraps to Red once its
										// value reaches brojRazlBoja. The centre's own colour,
										// Black and White are stepped over.
										c=(GemColorEnum)((int)(c+1));
										if((int)c>=brojRazlBoja)
											c=GemColorEnum.Red;
									}while(c==boja.gemColor || c== GemColorEnum.Black || c==GemColorEnum.White);
									for(int ki=0;ki<brojKolona;ki++)
									{
										for(int j=0;j<brojVrsta;j++)
										{
											if(glavnaMatrica[ki,j]!=null && !glavnaMatrica[ki,j].markedForDestroy)
											{
												var d=glavnaMatrica[ki,j];
												if(d.tipLoptice.GemColor==c && !d.vecProverena)
												{
													d.vecProverena=true;
													d.krecemSe=true;d.redniBrojUlancu=brojac1;
													brojac1++;
													d.lanacUspesan=true;
													InGameManager.brojLopticaKojeSeKrecu.Add(d);
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else if(g.tipLoptice.GemType==GemTypeEnum.Frozen)
				{
					// Frozen gems are not destroyable; the blast only thaws them, and the scan
					// carries on past them.
					g.UnFreeze();
				}
				else if(g.tipLoptice.GemType==GemTypeEnum.FrozenKillerBomb)
				{
					g.UnFreezeBomb();
				}
			}
        }
		// The counter restarts so the leftward gems are numbered from 0, while poeni keeps the
		// rightward sum so the row total covers both sides.
		brojac=0;
		// This scan mirrors the rightward one; brojDo ends at 0 or at the column of a
		// MagicBreaker.
		for(int i=(int)pozition.x;i>=0;i--)
		{ 
			brojDo=i;
			if(i==pozition.x)
				continue;
			if(glavnaMatrica[i,(int)pozition.y]!=null && !glavnaMatrica[i,(int)pozition.y].markedForDestroy)
			{
				g=glavnaMatrica[i,(int)pozition.y];

				if(g.vecProverena ||g.dontDestroyThisTurn ||g.tipLoptice.IsDead())
					continue;
				if(g.tipLoptice.Destroyable())
				{
					if(!g.vecProverena)
					{
						if(g.tipLoptice.IsStone())
						{
							g.BreakStone();
						}
						else if(!g.vecProverena)
						{
							g.vecProverena=true;
							g.dontNotifyNeighbours=true;

							Debug.Log(g.polozajUmatrici+"###");
							poeni+=g.pointValue;
							g.krecemSe=true;
							g.redniBrojUlancu=brojac;
							brojac++;
							g.lanacUspesan=true;

							InGameManager.brojLopticaKojeSeKrecu.Add(g);

							if(g.tipLoptice.GemType==GemTypeEnum.MagicBreaker)
							{
								break;
							}
							if(g.tipLoptice.GemType==GemTypeEnum.Contagious)
								destroyedContagious=true;
						}
						if(g.tipLoptice.GemType==GemTypeEnum.SpecialSuper)
						{
							g.superRegularDestroy=true;
							int brojac1=0;

							for(int ki=0;ki<brojKolona;ki++)
							{
								for(int j=0;j<brojVrsta;j++)
								{
									if(glavnaMatrica[ki,j]!=null && !glavnaMatrica[ki,j].markedForDestroy)
									{
										GemScript d=glavnaMatrica[ki,j];
										if(d.tipLoptice.GemColor==boja.GemColor && !d.vecProverena)
										{
											d.vecProverena=true;
											d.krecemSe=true;
											d.redniBrojUlancu=brojac1;
											brojac1++;
											d.lanacUspesan=true;
											InGameManager.brojLopticaKojeSeKrecu.Add(d);
											if(g.tipLoptice.GemType==GemTypeEnum.Contagious)
												destroyedContagious=true;
										}
									}
								}
							}

							int brojac2=0;
							GemColorEnum c=boja.gemColor;
							while(brojac1==0  && brojac2++<12){
								do{
									c=(GemColorEnum)((int)(c+1));
									if((int)c>=brojRazlBoja)
										c=GemColorEnum.Red;
								}while(c==boja.gemColor || c== GemColorEnum.Black || c==GemColorEnum.White);
								for(int ki=0;ki<brojKolona;ki++)
								{
									for(int j=0;j<brojVrsta;j++)
									{
										if(glavnaMatrica[ki,j]!=null && !glavnaMatrica[ki,j].markedForDestroy)
										{
											var d=glavnaMatrica[ki,j];
											if(d.tipLoptice.GemColor==c && !d.vecProverena)
											{
												d.vecProverena=true;
												d.krecemSe=true;
												d.redniBrojUlancu=brojac1;
												brojac1++;
												d.lanacUspesan=true;
												InGameManager.brojLopticaKojeSeKrecu.Add(d);
											}
										}
									}
								}
							}
						}
					}
				}
				else if(g.tipLoptice.GemType==GemTypeEnum.Frozen)
				{
					g.UnFreeze();
				}
				else if(g.tipLoptice.GemType==GemTypeEnum.FrozenKillerBomb)
				{
					g.UnFreezeBomb();
				}
			}
		}
		// The row effect spans brojDo to brojDov. Its points are the poeni collected from the row.
		PlayRowOrColumnBlast(pozition,brojDo,brojDov,true,brojka);
		// The points are credited in the centre cell's colour, and AddPoints is called even when
		// poeni is 0.
		AddPoints(pozition,poeni,glavnaMatrica[(int)pozition.x,(int)pozition.y].tipLoptice.VratiBoju(),true,true);
		#region HORIZONTALNIYABE
		
		// boja is read again from the centre cell, and the totals and span are reset so the column
		// is scored apart from the row.
		boja=glavnaMatrica[(int)pozition.x,(int)pozition.y].tipLoptice;
		poeni=0;
		brojac=0;
		brojDo=0;
		brojDov=0;
		// This is the same outward scan along the column: y runs up to brojVrsta-1 here, then down
		// to 0 in the next loop.
		for(int i=(int)pozition.y;i<brojVrsta;i++)
		{
			brojDov=i;
			if(i==pozition.y)
				continue;
			if(glavnaMatrica[(int)pozition.x,i]!=null && !glavnaMatrica[(int)pozition.x,i].markedForDestroy)
			{
				g=glavnaMatrica[(int)pozition.x,i];

				if(g.vecProverena ||g.dontDestroyThisTurn ||g.tipLoptice.IsDead())
					continue;

				if(g.tipLoptice.Destroyable())
				{
					if(!g.vecProverena)
					{
						if(g.tipLoptice.IsStone())
						{
							g.BreakStone();
						}
						else if(!g.vecProverena)
						{   g.vecProverena=true;

							Debug.Log(g.polozajUmatrici+"###");
							g.dontNotifyNeighbours=true;
							poeni+=g.pointValue;
							g.krecemSe=true;
							g.redniBrojUlancu=brojac;
							brojac++;
							g.lanacUspesan=true;

							InGameManager.brojLopticaKojeSeKrecu.Add(g);
							if(g.tipLoptice.GemType==GemTypeEnum.MagicBreaker)
							{
								break;
							}
							if(g.tipLoptice.GemType==GemTypeEnum.Contagious)
								destroyedContagious=true;
						}
						if(g.tipLoptice.GemType==GemTypeEnum.SpecialSuper)
						{
							g.superRegularDestroy=true;

							int brojac1=0;

							for(int ki=0;ki<brojKolona;ki++)
							{
								for(int j=0;j<brojVrsta;j++)
								{
									if(glavnaMatrica[ki,j]!=null && !glavnaMatrica[ki,j].markedForDestroy)
									{
										GemScript d=glavnaMatrica[ki,j];
										if(d.tipLoptice.GemColor==boja.GemColor && !d.vecProverena)
										{
											d.vecProverena=true;
											g.dontNotifyNeighbours=true;
											d.krecemSe=true;
											d.redniBrojUlancu=brojac1;
											brojac1++;
											d.lanacUspesan=true;
											InGameManager.brojLopticaKojeSeKrecu.Add(d);
											if(g.tipLoptice.GemType==GemTypeEnum.Contagious)
												destroyedContagious=true;
										}
									}
								}
							}
							int brojac2=0;
							GemColorEnum c=boja.gemColor;
							while(brojac1==0 && brojac2++<12){
								do{
									c=(GemColorEnum)((int)(c+1));
									if((int)c>=brojRazlBoja)
										c=GemColorEnum.Red;
								}while(c==boja.gemColor || c== GemColorEnum.Black || c==GemColorEnum.White);
								for(int ki=0;ki<brojKolona;ki++)
								{
									for(int j=0;j<brojVrsta;j++)
									{
										if(glavnaMatrica[ki,j]!=null && !glavnaMatrica[ki,j].markedForDestroy)
										{
											var d=glavnaMatrica[ki,j];
											if(d.tipLoptice.GemColor==c && !d.vecProverena)
											{
												d.vecProverena=true;
												d.krecemSe=true;d.redniBrojUlancu=brojac1;
												brojac1++;
												d.lanacUspesan=true;

												InGameManager.brojLopticaKojeSeKrecu.Add(d);
											}
										}
									}
								}
							}
						}
					}
				}
				else if(g.tipLoptice.GemType==GemTypeEnum.Frozen)
				{
					g.UnFreeze();
				}
				else if(g.tipLoptice.GemType==GemTypeEnum.FrozenKillerBomb)
				{
					g.UnFreezeBomb();
				}
			}
          }
			brojac=0;
			// This scan mirrors the upward one; brojDo ends at row 0 or at a MagicBreaker's row.
			for(int i=(int)pozition.y;i>=0;i--)
		{ 
			brojDo=i;
			if(i==pozition.y)
				continue;
			if(glavnaMatrica[(int)pozition.x,i]!=null && !glavnaMatrica[(int)pozition.x,i].markedForDestroy)
			{
				g=glavnaMatrica[(int)pozition.x,i];

				if(g.vecProverena ||g.dontDestroyThisTurn ||g.tipLoptice.IsDead())
					continue;
				if(g.tipLoptice.Destroyable())
				{
					if(!g.vecProverena)
					{
						if(g.tipLoptice.IsStone())
						{
							g.BreakStone();
						}
						else if(!g.vecProverena)
						{   g.vecProverena=true;
							g.dontNotifyNeighbours=true;

							g.vecProverena=true;
							poeni+=g.pointValue;
							Debug.Log(g.polozajUmatrici+"###");
							g.krecemSe=true;
							g.redniBrojUlancu=brojac;
							brojac++;
							g.lanacUspesan=true;

							InGameManager.brojLopticaKojeSeKrecu.Add(g);
							if(g.tipLoptice.GemType==GemTypeEnum.MagicBreaker)
							{
								break;
							}
							if(g.tipLoptice.GemType==GemTypeEnum.Contagious)
								destroyedContagious=true;
						}
						if(g.tipLoptice.GemType==GemTypeEnum.SpecialSuper)
						{
							g.superRegularDestroy=true;
							int brojac1=0;

							for(int ki=0;ki<brojKolona;ki++)
							{
								for(int j=0;j<brojVrsta;j++)
								{
									if(glavnaMatrica[ki,j]!=null && !glavnaMatrica[ki,j].markedForDestroy)
									{
										GemScript d=glavnaMatrica[ki,j];
										if(d.tipLoptice.GemColor==boja.GemColor && !d.vecProverena)
										{
											d.vecProverena=true;
											g.dontNotifyNeighbours=true;
											d.krecemSe=true;
											d.redniBrojUlancu=brojac1;
											brojac1++;
											d.lanacUspesan=true;
											InGameManager.brojLopticaKojeSeKrecu.Add(d);
											if(g.tipLoptice.GemType==GemTypeEnum.Contagious)
												destroyedContagious=true;
										}
									}
								}
							}
							int brojac2=0;
							GemColorEnum c=boja.gemColor;
							while(	brojac1==0 && brojac2++<12){
								do{
									c=(GemColorEnum)((int)(c+1));
									if((int)c>=brojRazlBoja)
										c=GemColorEnum.Red;
								}while(c==boja.gemColor || c== GemColorEnum.Black || c==GemColorEnum.White);
								for(int ki=0;ki<brojKolona;ki++)
								{
									for(int j=0;j<brojVrsta;j++)
									{
										if(glavnaMatrica[ki,j]!=null && !glavnaMatrica[ki,j].markedForDestroy)
										{
											var d=glavnaMatrica[ki,j];
											if(d.tipLoptice.GemColor==c && !d.vecProverena)
											{
												d.vecProverena=true;
												d.krecemSe=true;
												d.redniBrojUlancu=brojac1;
												brojac1++;
												d.lanacUspesan=true;
												InGameManager.brojLopticaKojeSeKrecu.Add(d);
											}
										}
									}
								}
							}
						}
					}
				}
				else if(g.tipLoptice.GemType==GemTypeEnum.Frozen)
				{
					g.UnFreeze();
				}
				else if(g.tipLoptice.GemType==GemTypeEnum.FrozenKillerBomb)
				{
					g.UnFreezeBomb();
				}
			}
			
		}

		// Here false selects the column form, and brojDo/brojDov are row indices.
		PlayRowOrColumnBlast(pozition,brojDo,brojDov,false,brojka);
		// As in the row pass, the column's points are the poeni total collected from the column.
		AddPoints(pozition,poeni,glavnaMatrica[(int)pozition.x,(int)pozition.y].tipLoptice.VratiBoju(),true,true);
		#endregion
	}

	/// <summary>
	/// The coroutine yields once, so the jelly change happens a frame after BreakJelly runs. A cell
	/// with no jelly is left alone. A Jelly tile is removed. Any other tile type in jellyMatrica
	/// becomes a plain Jelly tile with the jelly sprite, so it takes a second hit to remove.
	/// </summary>
	public IEnumerator BreakStuff(Vector2 pozition)
	{
		yield return null;
		if(jellyMatrica[(int)pozition.x,(int)pozition.y]!=null)
		{
			if(jellyMatrica[(int)pozition.x,(int)pozition.y].tipLoptice.GemType==GemTypeEnum.Jelly)
			{
				bljesakKamenPuca.transform.position=new Vector3(pozition.x,pozition.y,0);
				bljesakKamenPuca.Play();
				// totalJelly drops by one on every hit, in both branches, so it counts hits left
				// rather than tiles left.
				totalJelly--;
				
				if(IsTurnMission())
				{
					SetMissionText();
				}
				if(IsTimeMission())
				{
					SetMissionText();
				}
				// val is the cleared share: startJelly=20 and totalJelly=15 give (20-15)/20 =
				// 0.25. The float casts keep integer division from rounding this down to 0.
				float val=(float)(startJelly-totalJelly)/(float)(startJelly);
				if(jellyPunjenje.activeSelf)
				{
					
					// The bar and its texture are scaled vertically by val, so the fill grows from
					// 0 to 1 as jelly is cleared. GameObject.Find searches for both objects by
					// name on each hit.
					GameObject.Find("Energija poeniholder").transform.localScale=new Vector3(1f,val,1);
					GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale=new Vector2(1,val);
				}
				// The win check runs only from this branch, after the count is updated.
				if(totalJelly<=0)
				{
					ProveriPobedu();
				}
				// Destroy removes the object at the end of the frame; nulling the cell at once
				// makes later calls in this frame see no jelly here.
				Destroy(jellyMatrica[(int)pozition.x,(int)pozition.y].gameObject);
				jellyMatrica[(int)pozition.x,(int)pozition.y]=null;
			} else
				{
				bljesakKamenPuca.transform.position=new Vector3(pozition.x,pozition.y,0);
				bljesakKamenPuca.Play();
				totalJelly--;
				
					// This branch updates the mission text whatever the mission type, but it
					// leaves the fill bar and the win check alone.
					SetMissionText();
					jellyMatrica[(int)pozition.x,(int)pozition.y].tipLoptice.GemType=GemTypeEnum.Jelly;
				
					jellyMatrica[(int)pozition.x,(int)pozition.y].sprtRenderer.sprite=jelly;
				}
		}
	}
		public void BreakJelly(Vector2 pozition)
		{
			// Starting the coroutine by name lets StopCoroutine("BreakStuff") stop it, and this
			// string form passes pozition as its single argument.
			StartCoroutine("BreakStuff",pozition);
		}
}
