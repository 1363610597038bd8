/*
 * Resolves a striped-gem blast along one row or one column of glavnaMatrica, indexed [x, y] with x
 * below brojKolona and y below brojVrsta. Each method plays the blast sound and camera animation,
 * then scans outward from the blast cell, first toward higher indices and then toward lower ones.
 * Each scan claims eligible gems by setting vecProverena, krecemSe, lanacUspesan and a
 * redniBrojUlancu order and adding them to the shared brojLopticaKojeSeKrecu collection, while
 * stones are broken and frozen gems thawed in place. A SpecialSuper gem met by a scan adds a
 * whole-board sweep for the blast gem's color, and steps to other colors if that finds nothing.
 * After both scans, the span they reached goes to PlayRowOrColumnBlast and the summed pointValue
 * goes to AddPoints.
 */
using UnityEngine;

public partial class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Clears the row at pozition.y. x runs from pozition.x up to brojKolona - 1, then from
    /// pozition.x down to 0; the center cell itself is never collected or scored. noSound only
    /// suppresses the sound, and brojka is just forwarded to PlayRowOrColumnBlast. The cell at
    /// pozition must hold a gem: the null check at the start only decides the sound, while boja and
    /// the final AddPoints call read its tipLoptice directly.
    /// </summary>
    public void DestroyHorizontal(Vector2 pozition, int brojka, bool noSound)
    {
        // playSound starts true. It is cleared only when the center holds a gem that is not
        // markedForDestroy and already has soundPusten set; an empty center or a marked gem keeps
        // it true.
        bool playSound = true;
        if(glavnaMatrica[(int)pozition.x, (int)pozition.y] != null)
        {
            if(!glavnaMatrica[(int)pozition.x, (int)pozition.y].markedForDestroy)
            {
                if(glavnaMatrica[(int)pozition.x, (int)pozition.y].soundPusten)
                    playSound = false;
            }
        }
        
        // The striped sound needs all three conditions: the caller did not pass noSound,
        // SoundManager.soundOn is set, and playSound survived the check above.
        if (!noSound && SoundManager.soundOn && playSound)
            soundDestroyStriped.PlayOneShot(soundDestroyStriped.clip);
            
        // Play is called only while the main camera's Animation is idle, so a blast fired during a
        // running animation leaves that animation going instead of restarting it. The main camera
        // must carry an Animation component.
        if (!Camera.main.GetComponent<Animation>().isPlaying)
            Camera.main.GetComponent<Animation>().Play("Kamera Bomba");


        // boja keeps the center gem's Gem. Only its color is used later: it is the color the
        // SpecialSuper sweeps match first and the starting point of the fallback color search.
        Gem boja = glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice;

        GemScript pomocni;
        // countLance gives each collected gem its redniBrojUlancu in the order the scan meets it.
        // It is reset before the second scan, so both directions number from 0. destryoedPoints
        // keeps adding across both scans and is the amount AddPoints receives.
        int countLance = 0; int destryoedPoints = 0;

        // startX and endX end up as the lowest and highest column each scan reached, counting the
        // center. Example: with brojKolona 9, pozition.x 3 and no MagicBreaker, startX is 0 and
        // endX is 8. A MagicBreaker at column 6 stops the first scan with endX at 6.
        int startX = 0; //only to pass to buniker in end
        int endX = 0;
        int i;
        // Increasing-x scan. endX is updated before the center test, so a blast in the last column
        // still yields endX equal to pozition.x.
        for (i = (int)pozition.x; i < brojKolona; i++)
        {
            //for buniker
            endX = i;
            // The center cell is passed over: here it adds nothing to destryoedPoints or
            // brojLopticaKojeSeKrecu.
            if (i != (int)pozition.x)
            {
                // A gem is taken only if every gate passes: the cell is not null, not
                // markedForDestroy, not vecProverena, not dontDestroyThisTurn and not IsDead.
                // Failing any gate leaves the cell as it is, and the scan moves on to the next
                // column instead of stopping.
                if (glavnaMatrica[i, (int)pozition.y] != null)
                {
                    if (!glavnaMatrica[i, (int)pozition.y].markedForDestroy)
                    {
                        pomocni = glavnaMatrica[i, (int)pozition.y];
                        // vecProverena is the shared claim flag. A gem already claimed earlier in
                        // this call, or before it, is skipped, so it is not added to
                        // brojLopticaKojeSeKrecu a second time.
                        if (!pomocni.vecProverena)
                        {
                            if (!pomocni.dontDestroyThisTurn)
                            {
                                if (!pomocni.tipLoptice.IsDead())
                                {
                                    // Destroyable splits the work. Destroyable gems are either
                                    // broken as stones or collected; non-destroyable gems can only
                                    // be thawed, in the else branch.
                                    if (pomocni.tipLoptice.Destroyable())//da li je materijal obrisiv
                                    {
                                        // In this scan a stone is broken and continue jumps to the
                                        // next column. The stone is neither scored nor collected,
                                        // and it does not stop the blast.
                                        if (pomocni.tipLoptice.IsStone())
                                        {
                                            pomocni.BreakStone();
                                            continue;
                                        }

                                        if (!pomocni.vecProverena)
                                        {
                                            // vecProverena is set before anything else, so no
                                            // later sweep in this call can pick the gem up again.
                                            // Example: the first two gems collected on this side
                                            // get redniBrojUlancu 0 and 1, and both pointValues
                                            // are added to destryoedPoints.
                                            pomocni.vecProverena = true;
                                            pomocni.dontNotifyNeighbours = true; //posto se vec razmatraju

                                            pomocni.vecProverena = true;
                                            destryoedPoints += pomocni.pointValue;
                                            pomocni.krecemSe = true;
                                            // Post-increment: the gem receives the current count,
                                            // and the next collected gem gets one more.
                                            pomocni.redniBrojUlancu = countLance++;
                                            pomocni.lanacUspesan = true;

                                            pomocni.vecProverena = true;

                                            // brojLopticaKojeSeKrecu is a static collection on
                                            // InGameManager, so what is added here stays shared
                                            // beyond this call and this instance.
                                            InGameManager.brojLopticaKojeSeKrecu.Add(pomocni);

                                            // A MagicBreaker is collected and scored first. The
                                            // break then ends the increasing-x scan at its column,
                                            // so endX stays there and gems further along this side
                                            // are left alone.
                                            if (pomocni.tipLoptice.GemType == GemTypeEnum.MagicBreaker)
                                            {
                                                //should break immediately
                                                break;
                                            }
                                            // These methods only set destroyedContagious to true;
                                            // nothing in them resets it.
                                            if (pomocni.tipLoptice.GemType == GemTypeEnum.Contagious)
                                            {
                                                destroyedContagious = true;
                                            }

                                            // Meeting a SpecialSuper gem widens the blast to the
                                            // whole board: every claimable gem of boja's color is
                                            // collected as well.
                                            if (pomocni.tipLoptice.GemType == GemTypeEnum.SpecialSuper)
                                            {
                                                //super bomb striped
                                                Debug.Log("aaaaaaaaaa");

                                                // The flag goes on the SpecialSuper gem that
                                                // triggered the sweep, not on the gems the sweep
                                                // collects.
                                                pomocni.superRegularDestroy = true;

                                                GemScript pomocni2;
                                                // countLance2 numbers the swept gems separately,
                                                // starting from 0, so their redniBrojUlancu values
                                                // can repeat numbers already given in the row scan.
                                                // It also tells the fallback below whether this
                                                // sweep found anything.
                                                int countLance2 = 0;
                                                // The sweep visits every cell, j over columns and ij
                                                // over rows. Before matching color it checks only
                                                // null, markedForDestroy and vecProverena;
                                                // dontDestroyThisTurn, IsDead and Destroyable are
                                                // not consulted.
                                                for (int j = 0; j < brojKolona; j++)
                                                {
                                                    for (int ij = 0; ij < brojVrsta; ij++)
                                                    {
                                                        if (glavnaMatrica[j, ij] != null)
                                                        {
                                                            if (!glavnaMatrica[j, ij].markedForDestroy)
                                                            {
                                                                pomocni2 = glavnaMatrica[j, ij];
                                                                if (!pomocni2.vecProverena)
                                                                {
                                                                    // The color compared is boja's, the center gem's,
                                                                    // not the SpecialSuper gem's. Gems the row scans
                                                                    // already claimed fail the vecProverena test and are
                                                                    // not taken again.
                                                                    if (pomocni2.tipLoptice.GemColor == boja.GemColor)
                                                                    {
                                                                        pomocni2.vecProverena = true;
                                                                        pomocni2.krecemSe = true;
                                                                        pomocni2.redniBrojUlancu = countLance2++;
                                                                        pomocni2.lanacUspesan = true;

                                                                        InGameManager.brojLopticaKojeSeKrecu.Add(pomocni2);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }


                                                //obrisemo sledecu sledecu farbu ako ostali slucajevi ne uspeju
                                                int countidf = 0;
                                                // spr starts at the center gem's color and is
                                                // advanced before its first use, so the first color
                                                // tried is the one after it.
                                                GemColorEnum spr = boja.gemColor;
                                                // The fallback runs only if the first sweep
                                                // collected nothing, and it tries at most 12 colors:
                                                // countidf is compared before it is incremented, so
                                                // the values 0 to 11 let the body run. It stops as
                                                // soon as one color yields a gem, because
                                                // countLance2 is then no longer 0.
                                                while (countLance2 == 0 && countidf++ < 12)
                                                {
                                                    // Step spr by one and wrap to Red once it reaches
                                                    // brojRazlBoja, repeating while it lands on boja's
                                                    // color, Black or White. Example: with brojRazlBoja
                                                    // 5, a step onto 5 wraps to Red, and if Red is
                                                    // boja's color the loop steps once more.
                                                    do
                                                    {
                                                        spr++;
                                                        if ((int)spr >= brojRazlBoja)
                                                            spr = GemColorEnum.Red;
                                                    }
                                                    while (spr == boja.gemColor || spr == GemColorEnum.Black || spr == GemColorEnum.White
                                                        || spr == GemColorEnum.Black
                                                        || spr == GemColorEnum.White);

                                                    // The same board sweep as above, now matching spr.
                                                    // Matches are claimed the same way and continue the
                                                    // countLance2 numbering.
                                                    for (int j = 0; j < brojKolona; j++)
                                                    {
                                                        for (int ij = 0; ij < brojVrsta; ij++)
                                                        {
                                                            if (glavnaMatrica[j, ij] != null)
                                                            {
                                                                if (!glavnaMatrica[j, ij].markedForDestroy)
                                                                {
                                                                    pomocni2 = glavnaMatrica[j, ij];
                                                                    if (!pomocni2.vecProverena)
                                                                    {
                                                                        if (pomocni2.tipLoptice.GemColor == spr)
                                                                        {
                                                                            pomocni2.vecProverena = true;
                                                                            pomocni2.krecemSe = true;
                                                                            pomocni2.redniBrojUlancu = countLance2++;
                                                                            pomocni2.lanacUspesan = true;

                                                                            InGameManager.brojLopticaKojeSeKrecu.Add(pomocni2);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A non-destroyable gem is never collected or scored.
                                        // Frozen calls UnFreeze and FrozenKillerBomb calls
                                        // UnFreezeBomb; GemType can equal only one of them, so at
                                        // most one call runs. Any other non-destroyable gem is
                                        // skipped and the scan goes on.
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.Frozen)
                                        {
                                            //break the ice

                                            pomocni.UnFreeze();

                                        }
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
                                        {
                                            //break the ice

                                            pomocni.UnFreezeBomb();

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Restart the chain numbering for the decreasing-x scan. destryoedPoints is not reset and
        // keeps the first scan's total.
        countLance = 0;
        // Decreasing-x scan from the center down to column 0. startX is updated before the center
        // test, so an early break leaves startX at the stopping column.
        for (int i2 = (int)pozition.x; i2 >= 0; i2--)
        {
            //for buniker
            startX = i2;
            if (i2 != (int)pozition.x)
            {
                // The same five gates as in the increasing scan decide which gems this side may
                // touch.
                if (glavnaMatrica[i2, (int)pozition.y] != null)
                {
                    if (!glavnaMatrica[i2, (int)pozition.y].markedForDestroy)
                    {
                        pomocni = glavnaMatrica[i2, (int)pozition.y];
                        if (!pomocni.vecProverena)
                        {
                            if (!pomocni.dontDestroyThisTurn)
                            {
                                if (!pomocni.tipLoptice.IsDead())
                                {
                                    if (pomocni.tipLoptice.Destroyable())//da li je materijal obrisiv
                                    {


                                        // Here a stone is handled by if/else-if instead of
                                        // continue, so after BreakStone control still reaches the
                                        // SpecialSuper check below. The stone is still neither
                                        // scored nor collected.
                                        if (pomocni.tipLoptice.IsStone())
                                        {
                                            pomocni.BreakStone();
                                        }
                                        else if (!pomocni.vecProverena)
                                        {
                                            pomocni.vecProverena = true;
                                            pomocni.dontNotifyNeighbours = true; //posto se vec razmatraju

                                            destryoedPoints += pomocni.pointValue;
                                            pomocni.krecemSe = true;
                                            pomocni.redniBrojUlancu = countLance++;
                                            pomocni.lanacUspesan = true;

                                            InGameManager.brojLopticaKojeSeKrecu.Add(pomocni);

                                            // A MagicBreaker stops this scan at its column, so
                                            // startX stays there and the columns below it are left
                                            // alone.
                                            if (pomocni.tipLoptice.GemType == GemTypeEnum.MagicBreaker)
                                            {
                                                //should break immediately
                                                break;
                                            }

                                            if (pomocni.tipLoptice.GemType == GemTypeEnum.Contagious)
                                            {
                                                destroyedContagious = true;
                                            }
                                        }

                                        // This SpecialSuper check sits outside the else-if, so it
                                        // runs both after a gem is collected and after one is
                                        // handled as a stone.
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.SpecialSuper)
                                        {
                                            //super bomb striped

                                            pomocni.superRegularDestroy = true;

                                            GemScript pomocni2;
                                            // Each SpecialSuper gem met runs its own sweep with a
                                            // fresh count and, if that sweep finds nothing, its
                                            // own fallback.
                                            int countLance2 = 0;
                                            for (int j = 0; j < brojKolona; j++)
                                            {
                                                for (int ij = 0; ij < brojVrsta; ij++)
                                                {
                                                    if (glavnaMatrica[j, ij] != null)
                                                    {
                                                        if (!glavnaMatrica[j, ij].markedForDestroy)
                                                        {
                                                            pomocni2 = glavnaMatrica[j, ij];
                                                            if (!pomocni2.vecProverena)
                                                            {
                                                                // As in the first scan, the sweep matches boja's
                                                                // color, and vecProverena skips gems already claimed
                                                                // by either row scan or an earlier sweep.
                                                                if (pomocni2.tipLoptice.GemColor == boja.GemColor)
                                                                {
                                                                    pomocni2.vecProverena = true;
                                                                    pomocni2.krecemSe = true;
                                                                    pomocni2.redniBrojUlancu = countLance2++;
                                                                    pomocni2.lanacUspesan = true;

                                                                    InGameManager.brojLopticaKojeSeKrecu.Add(pomocni2);

                                                                    if (pomocni.tipLoptice.GemType == GemTypeEnum.Contagious)
                                                                    {
                                                                        destroyedContagious = true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }


                                            //obrisemo sledecu sledecu farbu ako ostali slucajevi ne uspeju
                                            int countidf = 0;
                                            GemColorEnum spr = boja.gemColor;
                                            // The same fallback rule applies: up to 12 colors are
                                            // tried, stopping at the first color that yields any
                                            // gem.
                                            while (countLance2 == 0 && countidf++ < 12)
                                            {
                                                // Step-and-wrap as before, skipping boja's color,
                                                // Black and White.
                                                do
                                                {
                                                    spr++;
                                                    if ((int)spr >= brojRazlBoja)
                                                        spr = GemColorEnum.Red;
                                                }
                                                while (spr == boja.gemColor || spr == GemColorEnum.Black || spr == GemColorEnum.White);
                                                // Board sweep for the fallback color spr; matches
                                                // continue the countLance2 numbering.
                                                for (int j = 0; j < brojKolona; j++)
                                                {
                                                    for (int ij = 0; ij < brojVrsta; ij++)
                                                    {
                                                        if (glavnaMatrica[j, ij] != null)
                                                        {
                                                            if (!glavnaMatrica[j, ij].markedForDestroy)
                                                            {
                                                                pomocni2 = glavnaMatrica[j, ij];
                                                                if (!pomocni2.vecProverena)
                                                                {
                                                                    if (pomocni2.tipLoptice.GemColor == spr)
                                                                    {
                                                                        pomocni2.vecProverena = true;
                                                                        pomocni2.krecemSe = true;
                                                                        pomocni2.redniBrojUlancu = countLance2++;
                                                                        pomocni2.lanacUspesan = true;

                                                                        InGameManager.brojLopticaKojeSeKrecu.Add(pomocni2);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Thawing on this side works as on the other: the gem is
                                        // neither collected nor scored, and the scan continues
                                        // past it.
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.Frozen)
                                        {
                                            //break the ice

                                            pomocni.UnFreeze();
                                        }
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
                                        {
                                            //break the ice

                                            pomocni.UnFreezeBomb();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Called after both scans, so the span includes any MagicBreaker stops. Example:
        // pozition.x 3, brojKolona 9, and a MagicBreaker at column 1 with nothing stopping the
        // other side give startX 1 and endX 8. true selects the row form.
        PlayRowOrColumnBlast(pozition, startX, endX, true, brojka);


        // Points are destryoedPoints, the summed pointValue of gems cleared in the row scans.
        AddPoints(pozition, destryoedPoints, glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice.VratiBoju(), true, true);
    }

    /// <summary>
    /// The column counterpart: x stays at pozition.x while y runs from pozition.y up to brojVrsta -
    /// 1 and then down to 0. The same gates, claiming steps, SpecialSuper sweeps and thawing apply,
    /// and the cell at pozition must again hold a gem.
    /// </summary>
    public void DestroyVertical(Vector2 pozition, int brojka, bool noSound)
    {
        // Same sound rule: the sound is skipped only for an unmarked center gem whose soundPusten
        // is already set.
        bool playSound = true;
        if(glavnaMatrica[(int)pozition.x, (int)pozition.y] != null)
        {
            if(!glavnaMatrica[(int)pozition.x, (int)pozition.y].markedForDestroy)
            {
                if(glavnaMatrica[(int)pozition.x, (int)pozition.y].soundPusten)
                    playSound = false;
            }
        }
        
        if (!noSound && SoundManager.soundOn && playSound)
            soundDestroyStriped.PlayOneShot(soundDestroyStriped.clip);
            
        // The camera animation starts only when the main camera's Animation is idle.
        if (!Camera.main.GetComponent<Animation>().isPlaying)
            Camera.main.GetComponent<Animation>().Play("Kamera Bomba");


        // As in the row case, only boja's color is used, for the sweeps and as the fallback's
        // starting color.
        Gem boja = glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice;


        GemScript pomocni;
        // countLance numbers gems per direction and is reset between scans; destryoedPoints sums
        // pointValue over both scans.
        int countLance = 0; int destryoedPoints = 0;


        // Example: with brojVrsta 10, pozition.y 4 and no MagicBreaker, startY ends at 0 and endY
        // at 9.
        int startY = 0; //only to pass to buniker in end
        int endY = 0;
        int i;
        // Increasing-y scan. endY is set before the center test, so a blast in the last row yields
        // endY equal to pozition.y.
        for (i = (int)pozition.y; i < brojVrsta ; i++)
        {
            //for buniker
            endY = i;

            if (i != (int)pozition.y)
            {
                // A gem passes only if the cell is not null, not markedForDestroy, not
                // vecProverena, not dontDestroyThisTurn and not IsDead. Otherwise the scan moves
                // to the next row.
                if (glavnaMatrica[(int)pozition.x, i] != null)
                {
                    if (!glavnaMatrica[(int)pozition.x, i].markedForDestroy)
                    {
                        pomocni = glavnaMatrica[(int)pozition.x, i];
                        if (!pomocni.vecProverena)
                        {
                            if (!pomocni.dontDestroyThisTurn)
                            {
                                if (!pomocni.tipLoptice.IsDead())
                                {
                                    if (pomocni.tipLoptice.Destroyable())//da li je materijal obrisiv
                                    {
                                        // The stone is broken without continue, so control still
                                        // reaches the SpecialSuper check below. The stone is
                                        // neither scored nor collected.
                                        if (pomocni.tipLoptice.IsStone())
                                        {
                                            pomocni.BreakStone();
                                        }
                                        else if (!pomocni.vecProverena)
                                        {
                                            // Claim the gem before anything else, so the sweeps
                                            // below cannot take it again, then score it and give
                                            // it the next chain number.
                                            pomocni.vecProverena = true;
                                            pomocni.dontNotifyNeighbours = true;
                                            
                                            pomocni.vecProverena = true;
                                            destryoedPoints += pomocni.pointValue;
                                            pomocni.krecemSe = true;
                                            pomocni.redniBrojUlancu = countLance++;
                                            pomocni.lanacUspesan = true;



                                            InGameManager.brojLopticaKojeSeKrecu.Add(pomocni);


                                            // Here the Contagious flag is set before the
                                            // MagicBreaker test. A gem has one GemType, so at most
                                            // one of the two applies.
                                            if (pomocni.tipLoptice.GemType == GemTypeEnum.Contagious)
                                            {
                                                destroyedContagious = true;
                                            }

                                            // A MagicBreaker ends the increasing-y scan at its
                                            // row, leaving endY there.
                                            if (pomocni.tipLoptice.GemType == GemTypeEnum.MagicBreaker)
                                            {
                                                //should break immediately
                                                break;
                                            }
                                        }

                                        // A SpecialSuper gem in the column triggers the
                                        // whole-board sweep for boja's color, as in the row scans.
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.SpecialSuper)
                                        {
                                            //super bomb striped

                                            pomocni.superRegularDestroy = true;

                                            GemScript pomocni2;
                                            // The sweep numbers its gems from 0, separately from
                                            // countLance, and this count decides whether the
                                            // fallback runs.
                                            int countLance2 = 0;
                                            for (int j = 0; j < brojKolona; j++)
                                            {
                                                for (int ij = 0; ij < brojVrsta; ij++)
                                                {
                                                    if (glavnaMatrica[j, ij] != null)
                                                    {
                                                        if (!glavnaMatrica[j, ij].markedForDestroy)
                                                        {
                                                            pomocni2 = glavnaMatrica[j, ij];
                                                            if (!pomocni2.vecProverena)
                                                            {
                                                                // Only claimable gems of the center gem's color
                                                                // match; gems already claimed are skipped by
                                                                // vecProverena.
                                                                if (pomocni2.tipLoptice.GemColor == boja.GemColor)
                                                                {
                                                                    pomocni2.vecProverena = true;
                                                                    pomocni.dontNotifyNeighbours = true;
                                                                    pomocni2.krecemSe = true;
                                                                    pomocni2.redniBrojUlancu = countLance2++;
                                                                    pomocni2.lanacUspesan = true;

                                                                    InGameManager.brojLopticaKojeSeKrecu.Add(pomocni2);


                                                                    if (pomocni.tipLoptice.GemType == GemTypeEnum.Contagious)
                                                                    {
                                                                        destroyedContagious = true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }


                                            //obrisemo sledecu sledecu farbu ako ostali slucajevi ne uspeju
                                            int countidf = 0;
                                            GemColorEnum spr = boja.gemColor;
                                            // If nothing matched, up to 12 further colors are
                                            // tried, stopping at the first that yields a gem.
                                            while (countLance2 == 0 && countidf++ < 12)
                                            {
                                                // Advance spr with wraparound to Red at
                                                // brojRazlBoja, skipping boja's color, Black and
                                                // White.
                                                do
                                                {
                                                    spr++;
                                                    if ((int)spr >= brojRazlBoja)
                                                        spr = GemColorEnum.Red;
                                                }
                                                while (spr == boja.gemColor || spr == GemColorEnum.Black || spr == GemColorEnum.White);

                                                // Sweep the board for spr, claiming matches and
                                                // continuing the countLance2 numbering.
                                                for (int j = 0; j < brojKolona; j++)
                                                {
                                                    for (int ij = 0; ij < brojVrsta; ij++)
                                                    {
                                                        if (glavnaMatrica[j, ij] != null)
                                                        {
                                                            if (!glavnaMatrica[j, ij].markedForDestroy)
                                                            {
                                                                pomocni2 = glavnaMatrica[j, ij];
                                                                if (!pomocni2.vecProverena)
                                                                {
                                                                    if (pomocni2.tipLoptice.GemColor == spr)
                                                                    {
                                                                        pomocni2.vecProverena = true;
                                                                        pomocni2.krecemSe = true;
                                                                        pomocni2.redniBrojUlancu = countLance2++;
                                                                        pomocni2.lanacUspesan = true;

                                                                        InGameManager.brojLopticaKojeSeKrecu.Add(pomocni2);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Non-destroyable gems are only thawed: UnFreeze for
                                        // Frozen, UnFreezeBomb for FrozenKillerBomb. Neither is
                                        // collected or scored.
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.Frozen)
                                        {
                                            //break the ice

                                            pomocni.UnFreeze();
                                        }
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
                                        {
                                            //break the ice

                                            pomocni.UnFreezeBomb();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Restart numbering for the decreasing-y scan; the point total carries over.
        countLance = 0;
        // Decreasing-y scan down to row 0. startY is set before the center test and stays at the
        // stopping row after a break.
        for (int i2 = (int)pozition.y; i2 >= 0; i2--)
        {
            //for buniker
            startY = i2;
            
            if (i2 != (int)pozition.y)
            {
                if (glavnaMatrica[(int)pozition.x, i2] != null)
                {
                    if (!glavnaMatrica[(int)pozition.x, i2].markedForDestroy)
                    {
                        pomocni = glavnaMatrica[(int)pozition.x, i2];
                        if (!pomocni.vecProverena)
                        {
                            if (!pomocni.dontDestroyThisTurn)
                            {
                                if (!pomocni.tipLoptice.IsDead())
                                {
                                    if (pomocni.tipLoptice.Destroyable())//da li je materijal obrisiv
                                    {
                                        // The stone is broken in place, and control still falls
                                        // through to the SpecialSuper check.
                                        if (pomocni.tipLoptice.IsStone())
                                        {
                                            pomocni.BreakStone();
                                        }
                                        else if (!pomocni.vecProverena)
                                        {
                                            pomocni.vecProverena = true;
                                            pomocni.dontNotifyNeighbours = true;

                                            pomocni.vecProverena = true;
                                            destryoedPoints += pomocni.pointValue;
                                            pomocni.krecemSe = true;
                                            pomocni.redniBrojUlancu = countLance++;
                                            pomocni.lanacUspesan = true;


                                            InGameManager.brojLopticaKojeSeKrecu.Add(pomocni);

                                            // A MagicBreaker ends this scan at its row, so startY
                                            // stays there.
                                            if (pomocni.tipLoptice.GemType == GemTypeEnum.MagicBreaker)
                                            {
                                                //should break immediately
                                                break;
                                            }
                                            if (pomocni.tipLoptice.GemType == GemTypeEnum.Contagious)
                                            {
                                                destroyedContagious = true;
                                            }

                                        }

                                        // The SpecialSuper check runs after either branch above,
                                        // and each SpecialSuper gem met starts its own sweep.
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.SpecialSuper)
                                        {
                                            //super bomb striped

                                            pomocni.superRegularDestroy = true;

                                            GemScript pomocni2;
                                            int countLance2 = 0;
                                            for (int j = 0; j < brojKolona; j++)
                                            {
                                                for (int ij = 0; ij < brojVrsta; ij++)
                                                {
                                                    if (glavnaMatrica[j, ij] != null)
                                                    {
                                                        if (!glavnaMatrica[j, ij].markedForDestroy)
                                                        {
                                                            pomocni2 = glavnaMatrica[j, ij];
                                                            if (!pomocni2.vecProverena)
                                                            {
                                                                if (pomocni2.tipLoptice.GemColor == boja.GemColor)
                                                                {
                                                                    pomocni2.vecProverena = true;
                                                                    pomocni.dontNotifyNeighbours = true;
                                                                    pomocni2.krecemSe = true;
                                                                    pomocni2.redniBrojUlancu = countLance2++;
                                                                    pomocni2.lanacUspesan = true;

                                                                    InGameManager.brojLopticaKojeSeKrecu.Add(pomocni2);

                                                                    if (pomocni.tipLoptice.GemType == GemTypeEnum.Contagious)
                                                                    {
                                                                        destroyedContagious = true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }


                                            //obrisemo sledecu sledecu farbu ako ostali slucajevi ne uspeju
                                            int countidf = 0;
                                            GemColorEnum spr = boja.gemColor;
                                            // The fallback color search runs only when the sweep
                                            // found nothing, and tries at most 12 colors.
                                            while (countLance2 == 0 && countidf++ < 12)
                                            {
                                                do
                                                {
                                                    spr++;
                                                    if ((int)spr >= brojRazlBoja)
                                                        spr = GemColorEnum.Red;
                                                }
                                                while (spr == boja.gemColor || spr == GemColorEnum.Black || spr == GemColorEnum.White);

                                                for (int j = 0; j < brojKolona; j++)
                                                {
                                                    for (int ij = 0; ij < brojVrsta; ij++)
                                                    {
                                                        if (glavnaMatrica[j, ij] != null)
                                                        {
                                                            if (!glavnaMatrica[j, ij].markedForDestroy)
                                                            {
                                                                pomocni2 = glavnaMatrica[j, ij];
                                                                if (!pomocni2.vecProverena)
                                                                {
                                                                    if (pomocni2.tipLoptice.GemColor == spr)
                                                                    {
                                                                        pomocni2.vecProverena = true;
                                                                        pomocni2.krecemSe = true;
                                                                        pomocni2.redniBrojUlancu = countLance2++;
                                                                        pomocni2.lanacUspesan = true;

                                                                        InGameManager.brojLopticaKojeSeKrecu.Add(pomocni2);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Frozen and FrozenKillerBomb gems are thawed in place,
                                        // and the scan continues past them.
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.Frozen)
                                        {
                                            //break the ice

                                            pomocni.UnFreeze();
                                        }
                                        if (pomocni.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
                                        {
                                            //break the ice

                                            pomocni.UnFreezeBomb();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // The column span from both scans goes to PlayRowOrColumnBlast with false for a column.
        // Example: pozition.y 4 with a MagicBreaker at row 6 and none below gives startY 0 and
        // endY 6.
        PlayRowOrColumnBlast(pozition, startY, endY, false, brojka);


        // As in the row case, the column awards destryoedPoints: the summed pointValue of gems
        // cleared in the column scans. Stones, thawed gems and colour-sweep gems add nothing to
        // it.
        AddPoints(pozition, destryoedPoints, glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice.VratiBoju(), true, true);
    }

}
