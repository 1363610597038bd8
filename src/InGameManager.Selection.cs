/*
 * Handles the player's gem selection and swap on the board held in glavnaMatrica, plus the touch
 * and raycast plumbing around it. selektujemLopticu runs in two phases: the first call, with
 * isStart true, records selektovanaLoptica, and a later call with the second cell either accepts
 * an orthogonal swap that checkLanac approves or plays a swap-and-return bounce. Both outcomes
 * queue the gems in brojLopticaKojeSeKrecu and lower potezDozvoljen. A rejected swap raises
 * potezDozvoljen again through a delayed DozvoliPotez, which also shows a combo banner from
 * pointsInTurn. NotifyNeighbours reacts to a cleared cell by breaking adjacent stones, stunning
 * adjacent Jumpers, or enlisting special gems. RaycastFunct and AnimateButton resolve what a
 * screen point hits and scale pressed buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using System.IO;

public partial class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Looks at the four orthogonal neighbours of pozition in a fixed order: y+1, y-1, x+1, then
    /// x-1. Each check is guarded by brojVrsta or brojKolona and by zero, so edge and corner cells
    /// skip the missing sides. A neighbour is ignored if it is null or already markedForDestroy.
    /// Otherwise one of three things happens. A stone whose vecProverena is clear gets BreakStone.
    /// A Contagious, MagicBreaker or eligible Jumper gem that is not yet vecProverena is enlisted
    /// as moving. Any other gem type is left untouched.
    /// </summary>
    public void NotifyNeighbours(Vector2 pozition)
    {
        GemScript centerLoptica = glavnaMatrica [(int)pozition.x, (int)pozition.y];
        // Upper neighbour. Unlike the other three sides, this outer if has no braces, but it nests
        // the same way.
        if (pozition.y + 1 < brojVrsta)
            if (glavnaMatrica[(int)pozition.x, (int)pozition.y + 1] != null)
            {
                // A stone that already has vecProverena set does not break here. It falls through
                // to the gem-type checks below instead.
                if (glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].markedForDestroy == false)
                    if (glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].tipLoptice.IsStone() && !glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].vecProverena)
                    {
                        glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].BreakStone ();
                    }
                    else
                    {
                        if (glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].tipLoptice.GemType == GemTypeEnum.Contagious)
                        {
                            if (!glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].vecProverena)
                            {
                                // Enlisting a gem adds it to brojLopticaKojeSeKrecu and sets
                                // krecemSe, lanacUspesan and vecProverena, with redniBrojUlancu
                                // set to 1. The same five steps repeat for every enlisted type on
                                // every side.
                                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y + 1]);
                                glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].krecemSe = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].lanacUspesan = true;
                                // Setting vecProverena means any later NotifyNeighbours call skips
                                // this gem for as long as the flag stays set. This keeps it from
                                // being added to brojLopticaKojeSeKrecu twice.
                                glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].vecProverena = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].redniBrojUlancu = 1;
                                // Only the Contagious branch raises destroyedContagious.
                                // selektujemLopticu clears it again when a new valid swap starts.
                                destroyedContagious = true;
                            }
                        }
                        else if (glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].tipLoptice.GemType == GemTypeEnum.MagicBreaker)
                        {
                            if (!glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].vecProverena)
                            {
                                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y + 1]);
                                glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].krecemSe = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].lanacUspesan = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].vecProverena = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].redniBrojUlancu = 1;
                            }
                        }
                        else if (glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].tipLoptice.GemType == GemTypeEnum.Jumper)
                        {
                            if (!glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].vecProverena)
                            {
                                // A Jumper without jumperStun is only stunned the first time it is
                                // hit: imobializeStune is set and its animator gets the Stunned
                                // bool. It is not enlisted, and vecProverena stays clear, so a
                                // later hit can still reach it.
                                if (!glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].jumperStun)
                                {
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].imobializeStune = true;
                                    // The animator is found three levels down the first-child
                                    // chain. The prefab hierarchy must keep that shape or GetChild
                                    // throws.
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].transform.GetChild(0).GetChild(0).GetChild(0).Animator().SetBool("Stunned", true);
                                }
                                else
                                {
                                    // A Jumper that already has jumperStun is enlisted exactly
                                    // like a Contagious or MagicBreaker gem.
                                    brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y + 1]);
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].krecemSe = true;
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].lanacUspesan = true;
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].vecProverena = true;
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].redniBrojUlancu = 1;
                                }
                            }
                        }
                    }
            }
        // Lower neighbour. This block and the two below repeat the upper-neighbour logic with a
        // different offset.
        if (pozition.y - 1 >= 0)
        {
            if (glavnaMatrica[(int)pozition.x, (int)pozition.y - 1] != null)
            {
                if (glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].markedForDestroy == false)
                    if (glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.IsStone() && !glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].vecProverena)
                    {
                        glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].BreakStone ();
                    }
                    else
                    {
                        if (glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.Contagious)
                        {
                            if (!glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].vecProverena)
                            {
                                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y - 1]);
                                glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].krecemSe = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].lanacUspesan = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].vecProverena = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].redniBrojUlancu = 1;
                                destroyedContagious = true;
                            }
                        }
                        else if (glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.MagicBreaker)
                        {
                            if (!glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].vecProverena)
                            {
                                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y - 1]);
                                glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].krecemSe = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].lanacUspesan = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].vecProverena = true;
                                glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].redniBrojUlancu = 1;
                            }
                        }
                        else if (glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.Jumper)
                        {
                            if (!glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].vecProverena)
                            {
                                if (!glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].jumperStun)
                                {
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].imobializeStune = true;
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].transform.GetChild(0).GetChild(0).GetChild(0).Animator().SetBool("Stunned", true);
                                }
                                else
                                {
                                    brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y - 1]);
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].krecemSe = true;
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].lanacUspesan = true;
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].vecProverena = true;
                                    glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].redniBrojUlancu = 1;
                                }
                            }
                        }
                    }
            }
        }
        // Right neighbour. Here the MagicBreaker and Jumper checks sit inside an extra else block,
        // but they decide the same cases as on the other sides.
        if (pozition.x + 1 < brojKolona)
        {
            if (glavnaMatrica[(int)pozition.x + 1, (int)pozition.y] != null)
            {
                if (glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].markedForDestroy == false)
                    if (glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].tipLoptice.IsStone() && !glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].vecProverena)
                    {
                        glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].BreakStone ();
                    }
                    else
                    {
                        if (glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.Contagious)
                        {
                            if (!glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].vecProverena)
                            {
                                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x + 1, (int)pozition.y]);
                                glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].krecemSe = true;
                                glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].lanacUspesan = true;
                                glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].vecProverena = true;
                                glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].redniBrojUlancu = 1;
                                destroyedContagious = true;
                            }
                        }
                        else
                        {
                            if (glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.MagicBreaker)
                            {
                                if (!glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].vecProverena)
                                {
                                    brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x + 1, (int)pozition.y]);
                                    glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].krecemSe = true;
                                    glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].lanacUspesan = true;
                                    glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].vecProverena = true;
                                    glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].redniBrojUlancu = 1;
                                }
                            }
                            else if (glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.Jumper)
                            {
                                if (!glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].vecProverena)
                                {
                                    if (!glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].jumperStun)
                                    {
                                        glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].imobializeStune = true;
                                        glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].transform.GetChild(0).GetChild(0).GetChild(0).Animator().SetBool("Stunned", true);
                                    }
                                    else
                                    {
                                        brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x + 1, (int)pozition.y]);
                                        glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].krecemSe = true;
                                        glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].lanacUspesan = true;
                                        glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].vecProverena = true;
                                        glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].redniBrojUlancu = 1;
                                    }
                                }
                            }
                        }
                    }
            }
        }
        // Left neighbour, the last of the four checks.
        if (pozition.x - 1 >= 0)
        {
            if (glavnaMatrica[(int)pozition.x - 1, (int)pozition.y] != null)
            {
                if (glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].markedForDestroy == false)
                    if (glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].tipLoptice.IsStone() && !glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].vecProverena)
                    {
                        glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].BreakStone ();
                    }
                    else
                    {
                        if (glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.Contagious)
                        {
                            if (!glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].vecProverena)
                            {
                                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x - 1, (int)pozition.y]);
                                glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].krecemSe = true;
                                glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].lanacUspesan = true;
                                glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].vecProverena = true;
                                glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].redniBrojUlancu = 1;
                                destroyedContagious = true;
                            }
                        }
                        else if (glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.MagicBreaker)
                        {
                            if (!glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].vecProverena)
                            {
                                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x - 1, (int)pozition.y]);
                                glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].krecemSe = true;
                                glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].lanacUspesan = true;
                                glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].vecProverena = true;
                                glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].redniBrojUlancu = 1;
                            }
                        }
                        else if (glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.Jumper)
                        {
                            if (!glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].vecProverena)
                            {
                                if (!glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].jumperStun)
                                {
                                    glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].imobializeStune = true;
                                    glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].transform.GetChild(0).GetChild(0).GetChild(0).Animator().SetBool("Stunned", true);
                                }
                                else
                                {
                                    brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x - 1, (int)pozition.y]);
                                    glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].krecemSe = true;
                                    glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].lanacUspesan = true;
                                    glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].vecProverena = true;
                                    glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].redniBrojUlancu = 1;
                                }
                            }
                        }
                    }
            }
        }		
    }


    /// <summary>
    /// Handles one tap on cell selekcija and returns true only when selekcija ends up stored as the
    /// current selection. With isStart it validates and records the first gem. Without isStart it
    /// treats selekcija as the swap partner of selektovanaLoptica. Every swap attempt, whether
    /// accepted or rejected, returns false.
    /// </summary>
    public bool selektujemLopticu(Vector2 selekcija, bool isStart)
    {
        // onece only ever goes from false to true here, on the first call.
        if (!onece)
        {
            onece = true;
        }
        // popuniTabluBezPoteza is reset on every tap, including taps that are rejected.
        popuniTabluBezPoteza = 0;
        		
        
        if (isStart)
        {
            
            
            // The (-1,-1) sentinel clears the selection. The same value is written back after
            // every swap attempt below, so selektovanaLoptica holds (-1,-1) whenever nothing is
            // selected.
            if (selekcija == Vector2.one * (-1))//za pokrenuti PUFF
            {
                selektovanaLoptica = new Vector2(-1, -1);
                return false;
            }
            if (glavnaMatrica[(int)selekcija.x, (int)selekcija.y] == null)
            {
                return false;
            }
            if (glavnaMatrica[(int)selekcija.x, (int)selekcija.y].markedForDestroy == true) 
            {
                return false;
            }
            // FrozenKillerBomb, Frozen, stone-like and Contagious gems can never be picked up. The
            // same four-type test guards the second tap further down.
            if (glavnaMatrica[(int)selekcija.x, (int)selekcija.y].tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb || 
                glavnaMatrica[(int)selekcija.x, (int)selekcija.y].tipLoptice.GemType == GemTypeEnum.Frozen ||
                glavnaMatrica[(int)selekcija.x, (int)selekcija.y].tipLoptice.IsLikeStone() ||
                glavnaMatrica[(int)selekcija.x,(int)selekcija.y].tipLoptice.GemType == GemTypeEnum.Contagious)
            {
                return false;
            }
            
            selektovanaLoptica = selekcija;
            return true;
        }
        // The second tap reads the cell directly, without the null or markedForDestroy checks that
        // the first tap makes.
        GemScript target = glavnaMatrica[(int)selekcija.x, (int)selekcija.y];
        if (target.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb || target.tipLoptice.GemType == GemTypeEnum.Frozen || target.tipLoptice.IsLikeStone() || target.tipLoptice.GemType == GemTypeEnum.Contagious)
        {
            selektovanaLoptica = new Vector2(-1, -1);
            return false;
        }
        
        // Adjacent cells are exactly 1.0 apart, so only orthogonal neighbours go on to checkLanac.
        // A diagonal cell, about 1.41 away, or any farther cell instead becomes the new selection.
        // For example, after (2,3), a tap on (3,4) re-selects, while a tap on (3,3) attempts a
        // swap.
        if (Vector2.Distance(selektovanaLoptica, selekcija) > 1.0f)
        {
            target.SelektujSe(false); 
            
            selektovanaLoptica = selekcija;
            return true;
        }
        else
        {
            // checkLanac decides whether swapping these two cells produces a chain. True commits
            // the swap. False plays the bounce-back animation.
            if (checkLanac(selekcija, selektovanaLoptica))
            {
                // In oneMove mode, the first successful swap turns that mode off and raises
                // skipOnce.
                if (oneMove == true)
                {
                    oneMove = false;
                    skipOnce = true;
                }
                
                // EndOfMove subscribers are notified before any board data changes, and they
                // receive null for both arguments.
                if (EndOfMove != null)
                {
                    EndOfMove(null, null);
                }
               
                CheckMake();

                rocketEndMove = false;//KOMBINOVANA VESTINA
                setRocket = true;

                if (HolderShuffle.activeSelf)
                {
                    HolderShuffle.transform.GetChild(0).SpriteRenderer().sprite = shuffleActiveSprite;
                    HolderShuffle.transform.GetChild(0).GetComponent<Collider>().enabled = true;
                }
            
                // Resets the per-move flags so that state from the previous move, such as
                // destroyedContagious, does not carry over.
                shuffleInThisMove = false;//za shuffle poruke
                destroyedContagious = false;
                onlyOnce = false;
             
                // Only turn-limited missions spend a move. The counter is decremented and written
                // straight into the movesText TextMesh, and the alarm animation plays each time.
                if (IsTurnMission())
                {
                    listicZaPoteze.Play("Alarm Moves Lista");
                    movesSoFar--;
                    GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
                }
                // brojPomerenihLoptica restarts at 0, so the two swapped cells land in
                // pomereneLoptice slots 0 and 1. objectToCheck1 and objectToCheck2 keep copies of
                // both cells.
                brojPomerenihLoptica = 0;
                objectToCheck1 = new Vector2(selektovanaLoptica.x, selektovanaLoptica.y);
                objectToCheck2 = new Vector2(selekcija.x, selekcija.y);

                GemScript ceoSelektovan;
                
                // pravac holds the unit step from the first cell to the second. For example, from
                // (2,3) to (3,3) it is (1,0), so ceoSelektovan moves +x and target moves -x.
                Vector2 pravac = new Vector2(0, 0);
                ceoSelektovan = glavnaMatrica[(int)selektovanaLoptica.x, (int)selektovanaLoptica.y];

                // Clearing Path means both gems travel straight to targetPolozajUmatrici instead
                // of following a two-point bounce path left over from an earlier rejected swap.
                ceoSelektovan.Path = null;//u slucaju onoga ako se pomeranje ne potvrdi
                target.Path = null;

                // Each gem is sent to the other's cell at brzinaRokade. The matrix itself is
                // swapped right afterwards, so glavnaMatrica already shows the final layout while
                // the gems are still animating.
                ceoSelektovan.targetPolozajUmatrici = selekcija;
                ceoSelektovan.krecemSe = true;
                ceoSelektovan.brzinaKretanja = brzinaRokade;

                target.targetPolozajUmatrici = selektovanaLoptica;
                target.krecemSe = true;
                target.brzinaKretanja = brzinaRokade;

                if (selekcija.x > selektovanaLoptica.x)
                {
                    pravac.x = 1;
                }
                else if (selekcija.x < selektovanaLoptica.x)
                {
                    pravac.x = -1;
                }

                if (selekcija.y > selektovanaLoptica.y)
                {
                    pravac.y = 1;
                }
                else if (selekcija.y < selektovanaLoptica.y)
                {
                    pravac.y = -1;	
                }
                target.smerKretanja = -pravac;
                ceoSelektovan.smerKretanja = pravac;

                // The swap writes both cells. After this, glavnaMatrica[selektovanaLoptica] holds
                // target and glavnaMatrica[selekcija] holds ceoSelektovan, and the next lines
                // enlist them in that order.
                glavnaMatrica[(int)selektovanaLoptica.x, (int)selektovanaLoptica.y] = target;
                glavnaMatrica[(int)selekcija.x, (int)selekcija.y] = ceoSelektovan;

                // pomereneLoptice records both cells that changed, and brojLopticaKojeSeKrecu gets
                // both gems so their movement is tracked.
                pomereneLoptice[brojPomerenihLoptica] = selektovanaLoptica;
                brojPomerenihLoptica++;
                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)selektovanaLoptica.x, (int)selektovanaLoptica.y]);

                pomereneLoptice[brojPomerenihLoptica] = selekcija;
                brojPomerenihLoptica++;
                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)selekcija.x, (int)selekcija.y]);
                ceoSelektovan.SelektujSe(false);
                selektovanaLoptica = new Vector2(-1, -1);
                // Input stays locked, and proveriLanceSmall is raised so a chain check follows
                // once the gems have moved. Nothing in this path raises potezDozvoljen again.
                potezDozvoljen = false;
                proveriLanceSmall = true;
                
          
            }
            else
            {
                // Rejected swap: the error sound plays only when SoundManager.soundOn is set.
                if (SoundManager.soundOn) soundReplaceWrong.PlayOneShot(soundReplaceWrong.clip);
                // Input is locked only outside oneMove mode. In oneMove mode the player can tap
                // again at once, although DozvoliPotez still runs later.
                if (oneMove == false)
                    potezDozvoljen = false;
                //loptica se vraca nazad
                Vector2 pravac = new Vector2(0, 0);
                 
                
                GemScript ceoSelektovan;
            
                ceoSelektovan = glavnaMatrica[(int)selektovanaLoptica.x, (int)selektovanaLoptica.y];
                target = glavnaMatrica[(int)selekcija.x, (int)selekcija.y];
                     
                ceoSelektovan.SelektujSe(false); 
                target.SelektujSe(false); 
                
                ceoSelektovan.brzinaKretanja = brzinaRokade;
                target.brzinaKretanja = brzinaRokade;
                 
                
                target.krecemSe = true;
                target.lanacUspesan = false;
                // Each gem gets a two-point Path: first to the other gem's cell, then back to its
                // own polozajUmatrici. lanacUspesan is false and glavnaMatrica is left unchanged,
                // so the board ends as it started.
                target.Path = new Vector2[2];
                target.Path[0] = new Vector2(ceoSelektovan.polozajUmatrici.x, ceoSelektovan.polozajUmatrici.y);
                target.Path[1] = new Vector2(target.polozajUmatrici.x, target.polozajUmatrici.y);
                ceoSelektovan.krecemSe = true;
                ceoSelektovan.lanacUspesan = false;
                ceoSelektovan.Path = new Vector2[2];
                ceoSelektovan.Path[0] = new Vector2(target.polozajUmatrici.x, target.polozajUmatrici.y);
                ceoSelektovan.Path[1] = new Vector2(ceoSelektovan.polozajUmatrici.x, ceoSelektovan.polozajUmatrici.y);
            
 
                // Direction is computed exactly as in the accepted-swap branch, so the bounce
                // heads toward the partner cell.
                if (selekcija.x > selektovanaLoptica.x)
                {
                    pravac.x = 1;
             
                }
                else if (selekcija.x < selektovanaLoptica.x)
                {
                    pravac.x = -1;
                 
                }
            
                if (selekcija.y > selektovanaLoptica.y)
                {
                    pravac.y = 1;
               
                }
                else if (selekcija.y < selektovanaLoptica.y)
                {
                    pravac.y = -1;	
                    
                }
                target.smerKretanja = -pravac;
                ceoSelektovan.smerKretanja = pravac;
                
                // Both gems join brojLopticaKojeSeKrecu, in target-then-selected order, which is
                // the reverse of the accepted branch.
                brojLopticaKojeSeKrecu.Add(target);
                brojLopticaKojeSeKrecu.Add(ceoSelektovan);
            
               
                selektovanaLoptica = new Vector2(-1, -1);
                // The delay in seconds is brzinaPada * 240. For example, brzinaPada = 0.01 gives
                // DozvoliPotez after 2.4 s.
                Invoke("DozvoliPotez" , brzinaPada * 4 * 60);
            }
        }
        return false;
    }
    
    /// <summary>
    /// Unlocks input, resets comboMultiplier to 1, and picks a combo banner from the points scored
    /// this turn before zeroing pointsInTurn. Only the highest matching threshold fires. For
    /// example, 1500 points shows comboSprites[2], while exactly 200 points shows nothing because
    /// every test is strictly greater.
    /// </summary>
    private void DozvoliPotez ()
    {
        
        potezDozvoljen = true;
        comboMultiplier = 1;
        // Above 2000 points, the top-level banner also moves the TOP pamfleti holder to a fixed
        // world position and plays its Animation.
        if (pointsInTurn > 2000)
        {
            comboSpriteRenderer.sprite = comboSprites[3];
            comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
            GameObject.Find("TOP pamfleti holder").transform.position = new Vector3(-11.30231f, 21.22584f, 4.0f);
            GameObject.Find("Top pamfleti").GetComponent<Animation>().Play();
        }
        else if (pointsInTurn > 1000)
        {
            comboSpriteRenderer.sprite = comboSprites[2];
            comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
        }
        else if (pointsInTurn > 450)
        {
            comboSpriteRenderer.sprite = comboSprites[1];
            comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
        }
        else if (pointsInTurn > 200)
        {
            comboSpriteRenderer.sprite = comboSprites[0];
            comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
        }
        // pointsInTurn is zeroed whether or not a banner was shown, so each turn is scored from
        // scratch.
        pointsInTurn = 0;
    }

    
    
    /// <summary>
    /// Gives press feedback by scaling btn. Onoff 1 stores the current scale and shrinks the
    /// object, and any other value restores the stored scale. There is a single scaleSave field, so
    /// a press and its release must belong to the same object. A second press before the release
    /// overwrites the saved scale.
    /// </summary>
    void AnimateButton(GameObject btn, int Onoff)
    {
        
        // These named objects return before any scaling, so neither their scale nor scaleSave is
        // touched.
        if (btn.name == "inAppScreen")//za shop pogled na inApp dugme
        {
            return;
        }
        if (btn.name == "Loptica(Clone)")//ako se uradi samo u onSelect
        {
            return;
        }
        if (btn.name.Contains("Tamni lejer"))//ako se uradi samo u onSelect
        {
            return;
        }
        if (btn.name == "Ivice za Windows")//ako se uradi samo u onSelect
        {
            return;
        }

        // Scale example: a button at (1,1,1) becomes (0.95,0.95,0.95) if it is MakeButton,
        // KillOneButton or ShuffleButton, and (0.8,0.8,0.8) otherwise.
        if (Onoff == 1)
        {
            scaleSave = btn.transform.localScale;
            if (btn.name == "MakeButton" || 
                btn.name == "KillOneButton" ||
                btn.name == "ShuffleButton")
            {
                btn.transform.localScale = scaleSave * 0.95f;
            }
            else
            {
                btn.transform.localScale = scaleSave * 0.8f;
            }
        }
        else
        {
            // Restoring relies on the scaleSave written by the matching Onoff 1 call.
            btn.transform.localScale = scaleSave;
        }
    }

    /// <summary>
    /// Returns the object under screen point v, or null. It first casts from the Camera object,
    /// limited to layers 13 and 0. If that misses, it casts from Main Camera against every layer.
    /// Both casts reach at most 500 units. While kupovinaSrca is set, any outcome other than
    /// hitting buyLife closes the heart-purchase panel and clears the flag.
    /// </summary>
    GameObject RaycastFunct(Vector3 v)
    {
      
        
      
        
        // Nothing can be hit while CydaRioAdsAds.activeObject has animOut set.
        if (CydaRioAdsAds.activeObject.animOut)
        {
            return null;
        }
        // The camera is looked up by name on every call, so an object named Camera must exist in
        // the scene.
        Ray ray = GameObject.Find("Camera").GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward * 10);
        RaycastHit hit;
        // The bit mask is 2^13 + 2^0 = 8193, so only layers 13 and 0 are tested.
        int layerMask = (1 << 13) | (1 << 0);
        if (Physics.Raycast(ray, out hit, 500, layerMask))
        {
            
            
            if (hit.transform.name == "inAppScreen")
            {
                return null;
            }
            if (hit.transform.name == "busyScreen")
            {
                return null;
            }
            // A hit on layer 12 or 15, or on inAppScreen or busyScreen, is reported as null, so
            // the objects behind them cannot receive the tap.
            if (hit.transform.gameObject.layer == 12)
            {
                return null;
            }
            if (hit.transform.gameObject.layer == 15)
            {
                return null;
            }
            // Playing Srce shop izlazi at speed -1 from normalizedTime 1 runs that clip backwards
            // from its end. Clearing kupovinaSrca stops the panel from being closed again on the
            // next tap.
            if (kupovinaSrca == true && hit.transform.name != "buyLife")
            {
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
	
                kupovinaSrca = false;
            }
                
            
            return hit.transform.gameObject;
        }
        // The fallback cast has no layer mask, and it filters out layer 12 only.
        ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward * 10);
            ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward * 10);
            if (Physics.Raycast(ray, out hit, 500))
            {
                if (hit.transform.gameObject.layer == 12)
                {
                    return null;
                }
                if (kupovinaSrca == true && hit.transform.name != "buyLife")
                {
                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                    GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
	
                    kupovinaSrca = false;
                }
                return hit.transform.gameObject;
            }
            // When both casts miss, an open heart panel is still closed before null is returned.
            if (kupovinaSrca == true)
            {
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
	
                kupovinaSrca = false;
            }
        // Reached when both casts miss, whether or not the heart panel was open.
        return null;
    }
}
