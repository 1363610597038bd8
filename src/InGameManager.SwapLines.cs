/*
 * Resolves a swap of two neighbouring cells in glavnaMatrica by picking an effect from the pair of
 * gem types. Two specials take every eligible gem on the board, one special takes the gems of its
 * partner's colour, and striped or striped-and-bomb pairs fire row and column clears. Two bombs
 * take a 5×5 square, and any other pair is resolved from the runs through both cells, first at
 * crossings found by CheckLOrT and then as straight runs. Taken gems are flagged and appended to
 * brojLopticaKojeSeKrecu, points go through AddPoints, and vecProverena marks a gem already taken
 * this turn.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;
using ArabicSupport;



public partial class InGameManager : MonoBehaviour
{



    #region Misc

    /// <summary>
    /// Takes two grid positions as Vector2 with whole-number coordinates: x is a column below
    /// brojKolona and y a row below brojVrsta, truncated to int for every lookup. Nothing is
    /// returned. The outcome is left in the gems' flags, in brojLopticaKojeSeKrecu, in the scores
    /// passed to AddPoints, and in proveriLanceSmall and proveriRupe. Cells are read from the board
    /// as it stands at the call, so tempSel is whatever gem sits at selekcija at that moment. The
    /// branches form one if/else chain, so only one combination effect runs per call.
    /// </summary>
    void PronadjiLanceSmall(Vector2 selekcija, Vector2 selekcija2)
    {
        // Cleared on entry, before the adjacency test, so a call with non-neighbouring cells still
        // resets it.
        proveriLanceSmall = false;

        // Orthogonal neighbours are exactly 1 apart, for example (3,4) and (3,5). A diagonal pair
        // such as (3,4) and (4,5) gives about 1.414, and the same cell twice gives 0; both skip
        // straight to the end of the method. Exact float equality works here because both
        // coordinates are whole numbers, so the only distances possible for neighbours are exactly
        // 1.0.
        float distanca = Vector2.Distance(selekcija, selekcija2);
        if (distanca == 1)
        {
            // An empty cell is replaced by a placeholder Black DeadMoveThrough gem, so the type
            // tests that choose the branch can run on both sides without separate null handling.
            // The branches themselves still index glavnaMatrica directly at both positions.
            Gem tempSel;
            if (glavnaMatrica[(int)selekcija.x, (int)selekcija.y] != null)
                tempSel = glavnaMatrica[(int)selekcija.x, (int)selekcija.y].tipLoptice;
            else
                tempSel = new Gem(GemColorEnum.Black, GemTypeEnum.DeadMoveThrough);

            Gem tempSel2;
            if (glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y] != null)
                tempSel2 = glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].tipLoptice;
            else
                tempSel2 = new Gem(GemColorEnum.Black, GemTypeEnum.DeadMoveThrough);

            // Both gems special: the whole board is swept and every gem that passes the filters is
            // taken, regardless of colour.
            if (tempSel.IsSpecial() && tempSel2.IsSpecial())
            {
                // Stopping first rewinds the camera's Animation, so the shake clip is played from
                // its start each time one of these combinations fires, even if an earlier shake is
                // still running.
                Camera.main.GetComponent<Animation>().Stop();
                Camera.main.GetComponent<Animation>().Play();
                // Sounds are gated on SoundManager.soundOn; the board effects in each branch run
                // either way.
                if (SoundManager.soundOn)
                    soundSuperAndSuper.PlayOneShot(soundSuperAndSuper.clip);
                // Both swapped gems are flagged superRegularDestroy before the sweep. The sweep
                // has no position test, so these two gems are also taken by it if they pass its
                // filters.
                glavnaMatrica[(int)selekcija.x, (int)selekcija.y].superRegularDestroy = true;
                glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].superRegularDestroy = true;

                GemScript glavnaMspec;


                // Running chain index: each taken gem gets the current value and the counter then
                // steps up, so the first gem gets 0, the next 1, and so on.
                int redniBroj = 0;

                // Columns form the outer loop and rows the inner, so chain indices run down column
                // 0 first. With 8 rows and every cell of column 0 taken, cell (1,0) would receive
                // index 8.
                for (int i = 0; i < brojKolona; i++)
                {
                    for (int j = 0; j < brojVrsta; j++)
                    {
                        // Skips empty cells, gems already marked for destruction, DropDown gems
                        // and gems whose IsDead() is true; none of these is touched by the
                        // double-special sweep.
                        if (glavnaMatrica[i, j] != null)
                            if (!glavnaMatrica[i, j].markedForDestroy)
                                if (glavnaMatrica[i, j].tipLoptice.GemType != GemTypeEnum.DropDown)
                                    if (!glavnaMatrica[i, j].tipLoptice.IsDead())
                                    {

                                        glavnaMspec = glavnaMatrica[i, j];

                                        // vecProverena is the per-turn guard: a gem already taken
                                        // by an earlier step is neither hit nor scored again by
                                        // this sweep.
                                        if (!glavnaMspec.vecProverena)
                                        {
                                            // Stones, Frozen and FrozenKillerBomb gems get their
                                            // own hit instead of being taken. They are not scored,
                                            // flagged or appended here, and their vecProverena
                                            // stays false.
                                            if (glavnaMspec.tipLoptice.IsStone())
                                                glavnaMspec.BreakStone();
                                            else if (glavnaMspec.tipLoptice.GemType == GemTypeEnum.Frozen)
                                                glavnaMspec.UnFreeze();
                                            else if (glavnaMspec.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
                                                glavnaMspec.UnFreezeBomb();
                                            else if (!glavnaMspec.vecProverena)
                                            {
                                                // Set before scoring and flagging, so this gem
                                                // counts as taken for any later check in this call.
                                                glavnaMspec.vecProverena = true;
                                                // Each gem is scored separately at its own position
                                                // with its own colour. The run branches further down
                                                // add one summed score per run instead.
                                                AddPoints(glavnaMspec.polozajUmatrici, glavnaMspec.pointValue, glavnaMspec.tipLoptice.VratiBoju(), false, false);//Isto cu da ubacim jer kad se uzam ova dva ne dodaje nista KOd SUpera
                                                // ubijaCrna is set here, in the single-special
                                                // colour sweeps and in the two-bomb blast; the run
                                                // branches below never set it.
                                                glavnaMspec.ubijaCrna = true;
                                                glavnaMspec.krecemSe = true;

                                                glavnaMspec.redniBrojUlancu = redniBroj++;
                                                glavnaMspec.lanacUspesan = true;

                                                // Each gem taken in this sweep is appended once,
                                                // since vecProverena was set just above and is
                                                // tested before any cell is taken.
                                                brojLopticaKojeSeKrecu.Add(glavnaMspec);
                                            }
                                        }
                                    }
                    }
                }

            }
            else if (tempSel.IsSpecial())
            {
                // Only the first gem is special. It takes every gem sharing its partner's colour,
                // and the partner's type decides the extra effect and the sound.
                Camera.main.GetComponent<Animation>().Stop();
                Camera.main.GetComponent<Animation>().Play();


                // In this branch only the special gem is flagged superRegularDestroy; the partner
                // is not.
                glavnaMatrica[(int)selekcija.x, (int)selekcija.y].superRegularDestroy = true;


                if (tempSel2.gemType == GemTypeEnum.SpecialHorizontal || tempSel2.gemType == GemTypeEnum.SpecialVertical)
                {
                    if (SoundManager.soundOn)
                        soundStripedAndSuper.PlayOneShot(soundStripedAndSuper.clip);
                    // soundPusten is set on both cells whether or not sound is enabled, so it
                    // records that the combination sound belongs to this pair.
                    glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
                    glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;
                }
                // A bomb partner is removed outright. destroyAgain is raised and the bomb's colour
                // is stored in destroyedBoja before its object is destroyed.
                if (tempSel2.gemType == GemTypeEnum.Bomb)
                {
                    if (SoundManager.soundOn)
                        soundBombAndSuper.PlayOneShot(soundBombAndSuper.clip);
                    glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
                    glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;
                    destroyAgain = true;

                    destroyedBoja = tempSel2.GemColor;
                    // Unity defers Object.Destroy until after the current frame's update, so the
                    // component is still reachable for the markedForDestroy write right after.
                    // That mark keeps the colour sweep from taking the bomb.
                    Destroy(glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].gameObject);

                    glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].markedForDestroy = true;
                }
                else
                {
                    // This else pairs only with the Bomb test. A plain partner plays this sound
                    // alone, while a striped partner plays it in addition to the striped sound
                    // above.
                    if (SoundManager.soundOn)
                        soundDestroySuper.PlayOneShot(soundDestroySuper.clip);
                }

                GemScript glavna;
                int redniBroj = 0;

                // The special itself is appended first with chain index 0 and marked vecProverena,
                // so the colour sweep cannot take it a second time.
                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)selekcija.x, (int)selekcija.y]);
                glavnaMatrica[(int)selekcija.x, (int)selekcija.y].krecemSe = true;

                glavnaMatrica[(int)selekcija.x, (int)selekcija.y].redniBrojUlancu = redniBroj++;
                glavnaMatrica[(int)selekcija.x, (int)selekcija.y].lanacUspesan = true;
                glavnaMatrica[(int)selekcija.x, (int)selekcija.y].vecProverena = true;
                // Sweeps the whole board for gems of the partner's colour that are not Jumper, not
                // marked and not yet taken. A bomb partner is excluded by its markedForDestroy. A
                // plain or striped partner has the matching colour and is taken here unless it is
                // a Jumper. Example: a Red partner brings in every unmarked non-Jumper Red gem,
                // with chain indices 1, 2, 3 and so on in column-major order.
                for (int i = 0; i < brojKolona; i++)
                {
                    for (int j = 0; j < brojVrsta; j++)
                    {
                        if (glavnaMatrica[i, j] != null)
                            if (!glavnaMatrica[i, j].markedForDestroy)
                            {
                                glavna = glavnaMatrica[i, j].GetComponent<GemScript>();
                                if (glavna.tipLoptice.GemType != GemTypeEnum.Jumper)
                                    if (glavna.tipLoptice.GemColor == tempSel2.GemColor)
                                        if (!glavna.vecProverena)
                                        {
                                            // Marked as taken before any conversion, so the gem
                                            // cannot be picked up again by a later step after the
                                            // striped switch below changes its type.
                                            glavna.vecProverena = true;
                                            if (tempSel2.gemType == GemTypeEnum.SpecialHorizontal || tempSel2.gemType == GemTypeEnum.SpecialVertical)
                                            {
                                                // Range(0,100) on ints returns 0 to 99. Values 51 to
                                                // 99 (49 of 100) make the gem vertical and 0 to 50
                                                // (51 of 100) make it horizontal. The gem is
                                                // converted and still taken in the same step.
                                                if (UnityEngine.Random.Range(0, 100) > 50)
                                                    glavna.switchToSpecialVertical(1);
                                                else
                                                    glavna.switchToSpecialHorizontal(1);
                                            }
                                            AddPoints(glavna.polozajUmatrici, glavna.pointValue, glavna.tipLoptice.VratiBoju(), false, false);//Isto cu da ubacim jer kad se uzam ova dva ne dodaje nista KOd SUpera

                                            // krecemSe and ubijaCrna are set on every
                                            // colour-matched gem, whether or not it was just
                                            // turned striped.
                                            glavna.krecemSe = true;
                                            glavna.ubijaCrna = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            brojLopticaKojeSeKrecu.Add(glavna);
                                        }
                            }
                    }
                }
            }
            else if (tempSel2.IsSpecial())
            {
                // Mirror of the branch above with the cells' roles exchanged: the second gem is
                // special, and the first gem's colour and type choose the effect.
                Camera.main.GetComponent<Animation>().Stop();
                Camera.main.GetComponent<Animation>().Play();


                // As in the mirror branch, only the special is flagged superRegularDestroy.
                glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].superRegularDestroy = true;


                if (tempSel.gemType == GemTypeEnum.SpecialHorizontal || tempSel.gemType == GemTypeEnum.SpecialVertical)
                {
                    if (SoundManager.soundOn)
                        soundStripedAndSuper.PlayOneShot(soundStripedAndSuper.clip);
                    glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
                    glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;
                }
                // A bomb in the first cell is destroyed and marked exactly as the partner bomb is
                // in the mirror branch. Because Destroy is deferred, the markedForDestroy write
                // after it still lands on the component.
                if (tempSel.gemType == GemTypeEnum.Bomb)
                {
                    if (SoundManager.soundOn)
                        soundBombAndSuper.PlayOneShot(soundBombAndSuper.clip);
                    glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
                    glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;
                    destroyAgain = true;
                    destroyedBoja = tempSel.GemColor;
                    Destroy(glavnaMatrica[(int)selekcija.x, (int)selekcija.y].gameObject);

                    glavnaMatrica[(int)selekcija.x, (int)selekcija.y].markedForDestroy = true;
                }

                else
                {
                    // As in the mirror branch, this else follows only the Bomb test, so a striped
                    // first gem plays both sounds.
                    if (SoundManager.soundOn)
                        soundDestroySuper.PlayOneShot(soundDestroySuper.clip);
                }



                // The special is appended before its flags are set. Both steps finish before the
                // sweep starts, so the order does not change what the sweep sees.
                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y]);
                GemScript glavna;
                int redniBroj = 0;
                glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].krecemSe = true;
                // redniBroj is not advanced here, so the special and the first matching gem both
                // get chain index 0. In the mirror branch the special gets 0 and the sweep starts
                // at 1.
                glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].redniBrojUlancu = redniBroj;
                glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].lanacUspesan = true;
                glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].vecProverena = true;

                for (int i = 0; i < brojKolona; i++)
                {
                    for (int j = 0; j < brojVrsta; j++)
                    {
                        if (glavnaMatrica[i, j] != null)
                            if (!glavnaMatrica[i, j].markedForDestroy)
                            {
                                glavna = glavnaMatrica[i, j];
                                // Same filters as the mirror sweep: not Jumper, colour equal to
                                // the first gem's, and not yet taken.
                                if (glavna.tipLoptice.GemType != GemTypeEnum.Jumper)
                                    if (glavna.tipLoptice.GemColor == tempSel.GemColor)
                                        if (!glavna.vecProverena)
                                        {
                                            if (tempSel.gemType == GemTypeEnum.SpecialHorizontal || tempSel.gemType == GemTypeEnum.SpecialVertical)
                                            {
                                                // Same 51/49 random choice between horizontal and
                                                // vertical stripes as in the mirror branch.
                                                if (UnityEngine.Random.Range(0, 100) > 50)
                                                    glavna.switchToSpecialVertical(1);
                                                else
                                                    glavna.switchToSpecialHorizontal(1);
                                            }
                                            AddPoints(glavna.polozajUmatrici, glavna.pointValue, glavna.tipLoptice.VratiBoju(), false, false);//Isto cu da ubacim jer kad se uzam ova dva ne dodaje nista KOd SUpera
                                            glavna.krecemSe = true;
                                            glavna.ubijaCrna = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            // Here vecProverena is set after scoring rather than
                                            // first. Each cell is visited once in this sweep, so
                                            // the outcome is the same.
                                            glavna.vecProverena = true;
                                            brojLopticaKojeSeKrecu.Add(glavna);

                                        }
                            }
                    }
                }

            }


            else
            {
                // Neither gem is special. Two striped gems, in any mix of SpecialHorizontal and
                // SpecialVertical, clear a cross through the second cell.
                if ((tempSel.GemType == GemTypeEnum.SpecialHorizontal || tempSel.GemType == GemTypeEnum.SpecialVertical)
                    && (tempSel2.GemType == GemTypeEnum.SpecialHorizontal || tempSel2.GemType == GemTypeEnum.SpecialVertical))
                {
                    if (SoundManager.soundOn)
                        soundStripedAndStriped.PlayOneShot(soundStripedAndStriped.clip);
                    glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
                    glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;


                    // On collect-type levels both gems go through CollectStuff2 before their
                    // objects are destroyed below.
                    if (LevelTypeContains(GameTypes.CollectTurns) || LevelTypeContains(GameTypes.CollectTime))
                    {
                        var skript = glavnaMatrica[(int)selekcija.x, (int)selekcija.y];
                        var skript2 = glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y];
                        CollectStuff2(skript);
                        CollectStuff2(skript2);
                    }



                    // Both objects are destroyed and then marked. Destroy takes effect only after
                    // the frame's update, so both markedForDestroy writes still reach the
                    // components.
                    Destroy(glavnaMatrica[(int)selekcija.x, (int)selekcija.y].gameObject);
                    Destroy(glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].gameObject);

                    glavnaMatrica[(int)selekcija.x, (int)selekcija.y].markedForDestroy = true;
                    glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].markedForDestroy = true;




                    // Only selekcija2 is used as the centre, so the cross runs through the second
                    // cell's row and column whichever gem was moved.
                    DestroyHorizontalAndVertical(selekcija2, 1);
                    Debug.Log(brojLopticaKojeSeKrecu + "###");

                }
                else if ((tempSel.GemType == GemTypeEnum.SpecialHorizontal || tempSel.GemType == GemTypeEnum.SpecialVertical)
                    && tempSel2.GemType == GemTypeEnum.Bomb)
                {
                    // Striped first, bomb second: the bomb is removed, then three columns and
                    // three rows centred on the bomb's cell are cleared.
                    Camera.main.GetComponent<Animation>().Stop();
                    Camera.main.GetComponent<Animation>().Play();



                    if (SoundManager.soundOn)
                        soundStripedAndBomb.PlayOneShot(soundStripedAndBomb.clip);
                    glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
                    glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;

                    // The bomb object is destroyed and marked before the line clears, so the
                    // clears find it already marked.
                    Destroy(glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].gameObject);

                    glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].markedForDestroy = true;

                    DestroyVertical(selekcija2, 1, true);
                    if (selekcija2.x - 1 >= 0)
                        DestroyVertical(new Vector2(selekcija2.x - 1, selekcija2.y), 2, true);
                    if (selekcija2.x + 1 < brojKolona)
                        DestroyVertical(new Vector2(selekcija2.x + 1, selekcija2.y), 3, true);

                    // Rows are bounded by brojVrsta in the same way the columns above are bounded
                    // by brojKolona.
                    DestroyHorizontal(selekcija2, 1, true);
                    if (selekcija2.y - 1 >= 0)
                        DestroyHorizontal(new Vector2(selekcija2.x, selekcija2.y - 1), 2, true);
                    if (selekcija2.y + 1 < brojVrsta)
                        DestroyHorizontal(new Vector2(selekcija2.x, selekcija2.y + 1), 3, true);
                }
                else if ((tempSel2.GemType == GemTypeEnum.SpecialHorizontal || tempSel2.GemType == GemTypeEnum.SpecialVertical)
                    && tempSel.GemType == GemTypeEnum.Bomb)
                {
                    // This repeats the outer Bomb test, so the block runs whenever this branch is
                    // entered. It mirrors the branch above with the bomb in the first cell.
                    if (tempSel.GemType == GemTypeEnum.Bomb)
                    {
                        Camera.main.GetComponent<Animation>().Stop();
                        Camera.main.GetComponent<Animation>().Play();


                        if (SoundManager.soundOn)
                            soundStripedAndBomb.PlayOneShot(soundStripedAndBomb.clip);
                        glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
                        glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;

                        // Here the first cell holds the bomb, so it is the one destroyed and
                        // marked.
                        Destroy(glavnaMatrica[(int)selekcija.x, (int)selekcija.y].gameObject);

                        glavnaMatrica[(int)selekcija.x, (int)selekcija.y].markedForDestroy = true;

                        // Same three-wide cross as above, now centred on the first cell where the
                        // bomb was.
                        DestroyVertical(selekcija, 1, true);
                        if (selekcija.x - 1 >= 0)
                            DestroyVertical(new Vector2(selekcija.x - 1, selekcija.y), 2, true);
                        if (selekcija.x + 1 < brojKolona)
                            DestroyVertical(new Vector2(selekcija.x + 1, selekcija.y), 3, true);

                        DestroyHorizontal(selekcija, 1, true);
                        if (selekcija.y - 1 >= 0)
                            DestroyHorizontal(new Vector2(selekcija.x, selekcija.y - 1), 2, true);
                        if (selekcija.y + 1 < brojVrsta)
                            DestroyHorizontal(new Vector2(selekcija.x, selekcija.y + 1), 3, true);

                    }
                }
                else if (tempSel.GemType == GemTypeEnum.Bomb && tempSel2.GemType == GemTypeEnum.Bomb)
                {
                    // Two bombs: every eligible gem in a 5×5 square around the first cell is
                    // taken, and the whole blast is scored once through point.
                    int point = 0;
                    Camera.main.GetComponent<Animation>().Stop();
                    Camera.main.GetComponent<Animation>().Play();

                    if (SoundManager.soundOn)
                        soundBombAndBomb.PlayOneShot(soundBombAndBomb.clip);
                    glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
                    glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;

                    // The window runs from 2 below to 2 above selekcija on each axis and is not
                    // centred on selekcija2. With selekcija at (1,1), x runs from −1 to 3; −1
                    // fails the bounds test, leaving columns 0 to 3, and rows 0 to 3 in the same
                    // way.
                    for (var x = (int)(selekcija.x - 2); x < selekcija.x + 3; x++)
                    {
                        for (var y = (int)(selekcija.y - 2); y < selekcija.y + 3; y++)
                        {
                            // Bounds are tested first, then the same filters as the board sweep:
                            // present, not marked, not DropDown, not dead and not yet taken.
                            if (x >= 0 && x < brojKolona && y >= 0 && y < brojVrsta)
                                if (glavnaMatrica[x, y] != null)
                                    if (!glavnaMatrica[x, y].markedForDestroy)
                                        if (glavnaMatrica[x, y].tipLoptice.GemType != GemTypeEnum.DropDown)
                                            if (!glavnaMatrica[x, y].tipLoptice.IsDead())
                                                if (!glavnaMatrica[x, y].vecProverena)
                                                {
                                                    var skript = glavnaMatrica[x, y];
                                                    // Stones and frozen gems in range take their hit and
                                                    // add nothing to point.
                                                    if (skript.tipLoptice.IsStone())
                                                        skript.BreakStone();
                                                    else
                                                        if (skript.tipLoptice.GemType == GemTypeEnum.Frozen)
                                                            skript.UnFreeze();
                                                    else
                                                        if (skript.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb)
                                                            skript.UnFreezeBomb();
                                                    else
                                                    {
                                                        // The two swapped bombs are flagged
                                                        // dontDestroyThisTurn but are still counted, flagged
                                                        // and appended like the rest of the square.
                                                        if ((x == (int)selekcija.x && y == (int)selekcija.y) || (x == (int)selekcija2.x && y == (int)selekcija2.y))
                                                        {
                                                            Debug.Log(1111);
                                                            skript.dontDestroyThisTurn = true;
                                                        }
                                                        // Only gems that reach this else add their
                                                        // pointValue to the blast total.
                                                        point += skript.pointValue;
                                                        skript.ubijaCrna = true;
                                                        skript.krecemSe = true;
                                                        skript.lanacUspesan = true;
                                                        // Every gem in the blast gets chain index 1 rather
                                                        // than a rising sequence.
                                                        skript.redniBrojUlancu = 1;
                                                        skript.vecProverena = true;

                                                        brojLopticaKojeSeKrecu.Add(skript);
                                                    }
                                                }
                        }
                    }
                    // The two bombs' values are added again here, on top of anything they added in
                    // the loop. Example: bombs worth 20 each and three other gems worth 10 give
                    // 20+20+30 = 70 from the loop, then 70+40 = 110.
                    point += glavnaMatrica[(int)selekcija.x, (int)selekcija.y].pointValue + glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].pointValue;
                    // One AddPoints call covers the whole square. It is placed at the first cell
                    // with that gem's colour and both flags true, unlike the per-gem calls in the
                    // special sweeps.
                    AddPoints(selekcija, point, glavnaMatrica[(int)selekcija.x, (int)selekcija.y].tipLoptice.VratiBoju(), true, true);
                }
                else
                {
                    // flajc and ajajfalse carry a pending conversion from one cell to the next:
                    // flajc for a special, and ajajfalse for a bomb in the crossing stages or a
                    // striped gem in the straight-run stage. Both live across every stage below,
                    // so a flag left set at the end of one list applies to the first cell it
                    // reaches in the next. redniBroj is the chain index shared by all stages.
                    bool flajc = false;
                    bool ajajfalse = false;
                    int redniBroj = 0;

                    // Four lists are built, each seeded with its own swapped cell: matricaZaLanac
                    // and matricaZaLanacY for selekcija along x and y, and matricaZaLanac2 and
                    // matricaZaLanac2Y for selekcija2. Each list is extended by two
                    // PronadjiLanacRecursive calls that start one step away on either side and use
                    // the gem read from that cell at the top of the method.
                    List<Vector2> matricaZaLanac = new List<Vector2>();
                    matricaZaLanac.Add(new Vector2(selekcija.x, selekcija.y));

                    // The boolean is true for the calls that step along x and false for those that
                    // step along y; the sign argument matches the step, +1 or −1.
                    PronadjiLanacRecursive((int)selekcija.x + 1, (int)selekcija.y, 0, 1, true, tempSel, 0, matricaZaLanac);
                    PronadjiLanacRecursive((int)selekcija.x - 1, (int)selekcija.y, 0, -1, true, tempSel, 0, matricaZaLanac);

                    List<Vector2> matricaZaLanacY = new List<Vector2>();
                    matricaZaLanacY.Add(new Vector2(selekcija.x, selekcija.y));

                    // Same pair of calls along y, filling the vertical list for selekcija.
                    PronadjiLanacRecursive((int)selekcija.x, (int)selekcija.y + 1, 0, 1, false, tempSel, 0, matricaZaLanacY);
                    PronadjiLanacRecursive((int)selekcija.x, (int)selekcija.y - 1, 0, -1, false, tempSel, 0, matricaZaLanacY);

                    List<Vector2> matricaZaLanac2 = new List<Vector2>();
                    matricaZaLanac2.Add(new Vector2(selekcija2.x, selekcija2.y));

                    // Horizontal search around selekcija2, using tempSel2 as the gem to match.
                    PronadjiLanacRecursive((int)selekcija2.x + 1, (int)selekcija2.y, 0, 1, true, tempSel2, 0, matricaZaLanac2);
                    PronadjiLanacRecursive((int)selekcija2.x - 1, (int)selekcija2.y, 0, -1, true, tempSel2, 0, matricaZaLanac2);

                    List<Vector2> matricaZaLanac2Y = new List<Vector2>();
                    matricaZaLanac2Y.Add(new Vector2(selekcija2.x, selekcija2.y));

                    // Vertical search around selekcija2, filling matricaZaLanac2Y.
                    PronadjiLanacRecursive((int)selekcija2.x, (int)selekcija2.y + 1, 0, 1, false, tempSel2, 0, matricaZaLanac2Y);
                    PronadjiLanacRecursive((int)selekcija2.x, (int)selekcija2.y - 1, 0, -1, false, tempSel2, 0, matricaZaLanac2Y);

                    // Only lists of three or more cells are ordered. Shorter lists stay as built;
                    // CheckLOrT still receives them, but the straight-run stage skips them.
                    if (matricaZaLanac.Count >= 3)
                    {
                        int min4 = 0;
                        // Selection sort. A later element replaces the current minimum if its x is
                        // smaller, and again if its y is smaller. In a horizontal run y is
                        // constant, so this orders by x: [(4,2),(2,2),(3,2)] becomes
                        // [(2,2),(3,2),(4,2)]. A vertical run is ordered by y in the same way.
                        for (int i = 0; i < matricaZaLanac.Count - 1; i++)
                        {
                            min4 = i;
                            for (int j = i + 1; j < matricaZaLanac.Count; j++)
                            {
                                if (matricaZaLanac[j].x < matricaZaLanac[min4].x)
                                    min4 = j;

                                if (matricaZaLanac[j].y < matricaZaLanac[min4].y)
                                    min4 = j;
                            }
                            // Swap the found minimum into place; when min4 equals i, this leaves
                            // the list unchanged.
                            Vector2 vry = matricaZaLanac[i];
                            matricaZaLanac[i] = matricaZaLanac[min4];
                            matricaZaLanac[min4] = vry;
                        }
                    }

                    // Same ordering for the horizontal run through selekcija2.
                    if (matricaZaLanac2.Count >= 3)
                    {
                        int min4 = 0;
                        for (int i = 0; i < matricaZaLanac2.Count - 1; i++)
                        {
                            min4 = i;
                            for (int j = i + 1; j < matricaZaLanac2.Count; j++)
                            {
                                if (matricaZaLanac2[j].x < matricaZaLanac2[min4].x)
                                    min4 = j;

                                if (matricaZaLanac2[j].y < matricaZaLanac2[min4].y)
                                    min4 = j;
                            }
                            Vector2 vry = matricaZaLanac2[i];
                            matricaZaLanac2[i] = matricaZaLanac2[min4];
                            matricaZaLanac2[min4] = vry;
                        }
                    }

                    // Vertical run through selekcija: x is constant, so the list ends up ordered
                    // by y.
                    if (matricaZaLanacY.Count >= 3)
                    {
                        int min4 = 0;
                        for (int i = 0; i < matricaZaLanacY.Count - 1; i++)
                        {
                            min4 = i;
                            for (int j = i + 1; j < matricaZaLanacY.Count; j++)
                            {
                                if (matricaZaLanacY[j].x < matricaZaLanacY[min4].x)
                                    min4 = j;

                                if (matricaZaLanacY[j].y < matricaZaLanacY[min4].y)
                                    min4 = j;
                            }
                            Vector2 vry = matricaZaLanacY[i];
                            matricaZaLanacY[i] = matricaZaLanacY[min4];
                            matricaZaLanacY[min4] = vry;
                        }
                    }

                    // Vertical run through selekcija2, also ordered by y.
                    if (matricaZaLanac2Y.Count >= 3)
                    {
                        int min4 = 0;
                        for (int i = 0; i < matricaZaLanac2Y.Count - 1; i++)
                        {
                            min4 = i;
                            for (int j = i + 1; j < matricaZaLanac2Y.Count; j++)
                            {
                                if (matricaZaLanac2Y[j].x < matricaZaLanac2Y[min4].x)
                                    min4 = j;

                                if (matricaZaLanac2Y[j].y < matricaZaLanac2Y[min4].y)
                                    min4 = j;
                            }
                            Vector2 vry = matricaZaLanac2Y[i];
                            matricaZaLanac2Y[i] = matricaZaLanac2Y[min4];
                            matricaZaLanac2Y[min4] = vry;
                        }
                    }


                    // Stage one pairs selekcija's horizontal and vertical runs. The result is read
                    // three ways: −42 means nothing is done here; 1000 or more asks for a special
                    // at index mMs − 1000 of the horizontal list; any other value asks for a bomb
                    // at index mMs of that list. Example: 1002 targets matricaZaLanac[2] for a
                    // special, and 2 targets it for a bomb.
                    int mMs = CheckLOrT(matricaZaLanac, matricaZaLanacY);

                    if (mMs >= 1000)
                    {
                        GemScript skript1;
                        // Walks the horizontal list, passing over cells that are missing or
                        // already marked for destruction.
                        for (int i = 0; i < matricaZaLanac.Count; i++)
                        {

                            if (glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y].markedForDestroy)
                                {
                                    skript1 = glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y];

                                    // The special goes at the target index, or at any later cell
                                    // while flajc is still set.
                                    if (i == mMs - 1000 || flajc)
                                    {
                                        // A plain gem at the target is turned special in place. It
                                        // is neither flagged nor appended here, so it stays
                                        // outside the taken set.
                                        if (!skript1.tipLoptice.IsSpecial() && !skript1.tipLoptice.IsSpecialMinor())
                                        {
                                            skript1.switchToSpecial();

                                            flajc = false;
                                        }
                                        else
                                        {
                                            // If the target is already special or minor special,
                                            // it is taken like a matched gem and flajc moves the
                                            // placement to the next cell of the list. When that
                                            // gem is the last cell, flajc stays set, and the next
                                            // stage or straight-run list picks it up.
                                            flajc = true;

                                            skript1.krecemSe = true;

                                            skript1.redniBrojUlancu = redniBroj++;
                                            skript1.lanacUspesan = true;
                                            skript1.vecProverena = true;

                                            brojLopticaKojeSeKrecu.Add(skript1);
                                        }

                                        // Sums pointValue over every present, unmarked cell in
                                        // both runs. The seed cell selekcija sits in both lists
                                        // and is counted twice: a 3-cell row and a 3-cell column
                                        // worth 10 each give 30+30 = 60 for five gems.
                                        int aemm = 0;

                                        foreach (Vector2 az in matricaZaLanac)
                                        {
                                            if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                                if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                    aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                        }

                                        foreach (Vector2 az in matricaZaLanacY)
                                        {
                                            if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                                if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                    aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                        }

                                        // The sum is awarded at the current cell. When flajc
                                        // passes the placement on, every cell it passes through
                                        // receives the sum again.
                                        AddPoints(skript1.polozajUmatrici, aemm, skript1.tipLoptice.VratiBoju(), true, true);

                                    }
                                    else
                                    {

                                        // Other cells of the horizontal run are taken once each,
                                        // guarded by vecProverena.
                                        if (!skript1.vecProverena)
                                        {
                                            skript1.krecemSe = true;

                                            skript1.redniBrojUlancu = redniBroj++;
                                            skript1.lanacUspesan = true;
                                            skript1.vecProverena = true;
                                            brojLopticaKojeSeKrecu.Add(skript1);
                                        }
                                    }
                                }

                        }

                        // The vertical arm is taken in the same way, except for the cell equal to
                        // the horizontal list's target. Without that test, the arm could take the
                        // gem that was just turned special, since it is not marked vecProverena.
                        for (int i = 0; i < matricaZaLanacY.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y].markedForDestroy)
                                {
                                    // The index does not change inside the loop, so matricaO is
                                    // the same cell on every pass.
                                    Vector2 matricaO = matricaZaLanac[(mMs - 1000)];
                                    skript1 = glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y];

                                    if (!skript1.vecProverena && matricaZaLanacY[i] != matricaO)
                                    {
                                        skript1.krecemSe = true;

                                        skript1.redniBrojUlancu = redniBroj++;
                                        skript1.lanacUspesan = true;
                                        skript1.vecProverena = true;
                                        brojLopticaKojeSeKrecu.Add(skript1);
                                    }
                                }
                        }

                        // Both lists are replaced with empty ones. Later CheckLOrT calls then
                        // receive an empty list for them, and the straight-run stage, which needs
                        // three cells, skips them.
                        matricaZaLanac = new List<Vector2>();
                        matricaZaLanacY = new List<Vector2>();
                    }
                    else if (mMs != -42)
                    {
                        // Bomb branch: any result other than −42 that is below 1000 is used
                        // directly as the horizontal-list index of the bomb.
                        Debug.Log(5555);
                        GemScript glavna;
                        // Unlike the special branch, this loop tests only for null, so cells
                        // already marked for destruction are still visited.
                        for (int i = 0; i < matricaZaLanac.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y] != null)
                            {
                                glavna = glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y];

                                // The bomb goes at the target index, or at the next cell visited
                                // while ajajfalse carries it forward.
                                if (i == mMs || ajajfalse)
                                {
                                    // A plain gem becomes a bomb and is removed from
                                    // brojLopticaKojeSeKrecu in case an earlier step appended it;
                                    // List.Remove does nothing when the gem is absent.
                                    if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                    {
                                        glavna.switchToBomb();
                                        ajajfalse = false;
                                        brojLopticaKojeSeKrecu.Remove(glavna);
                                    }
                                    else
                                    {
                                        // If the target is already special and is the last cell in
                                        // the list, this gem is flagged as taken but not appended
                                        // here. The bomb goes to the previous cell instead, whose
                                        // taken flags are cleared before switchToBomb.
                                        if (matricaZaLanac.Count - 1 == i)
                                        {

                                            glavna.krecemSe = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            glavna.vecProverena = true;

                                            // glavna now points at the previous cell, so the
                                            // AddPoints call below is placed at that cell's
                                            // position.
                                            glavna = glavnaMatrica[(int)matricaZaLanac[i - 1].x, (int)matricaZaLanac[i - 1].y];
                                            glavna.krecemSe = false;
                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = false;
                                            glavna.vecProverena = false;
                                            // That previous cell may already be in
                                            // brojLopticaKojeSeKrecu from earlier in this loop. It
                                            // is not removed here, whereas stage four does remove
                                            // it.
                                            glavna.switchToBomb();
                                        }
                                        else
                                        {
                                            // If the target is special and not last, it is taken
                                            // and appended, and ajajfalse hands the bomb to the
                                            // next cell.
                                            ajajfalse = true;

                                            glavna.krecemSe = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            glavna.vecProverena = true;

                                            brojLopticaKojeSeKrecu.Add(glavna);
                                        }
                                    }

                                    // Same two-list sum as the special branch, with the shared
                                    // seed cell counted twice. It is awarded at glavna's position
                                    // each time this block runs.
                                    int aemm = 0;

                                    foreach (Vector2 az in matricaZaLanac)
                                    {
                                        if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                            if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                    }

                                    foreach (Vector2 az in matricaZaLanacY)
                                    {
                                        if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                            if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                    }
                                    AddPoints(glavna.polozajUmatrici, aemm, glavna.tipLoptice.VratiBoju(), true, true);

                                }
                                else
                                {
                                    // Remaining cells of the horizontal run are taken once each,
                                    // guarded by vecProverena.
                                    if (!glavna.vecProverena)
                                    {
                                        glavna.krecemSe = true;

                                        glavna.redniBrojUlancu = redniBroj++;
                                        glavna.lanacUspesan = true;
                                        glavna.vecProverena = true;

                                        brojLopticaKojeSeKrecu.Add(glavna);
                                    }
                                }
                            }
                        }

                        // Vertical arm: every cell is taken except matricaZaLanac[mMs] and
                        // anything already taken or marked.
                        for (int i = 0; i < matricaZaLanacY.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y].markedForDestroy)
                                {
                                    glavna = glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y];
                                    if (!glavna.vecProverena && matricaZaLanacY[i] != matricaZaLanac[(mMs)])
                                    {
                                        glavna.krecemSe = true;

                                        glavna.redniBrojUlancu = redniBroj++;
                                        glavna.lanacUspesan = true;
                                        glavna.vecProverena = true;

                                        brojLopticaKojeSeKrecu.Add(glavna);
                                    }
                                }
                        }

                        // The lists are emptied as in the special branch, so nothing below
                        // processes them again.
                        matricaZaLanac = new List<Vector2>();
                        matricaZaLanacY = new List<Vector2>();

                    }

                    // Stage two crosses selekcija's horizontal run with selekcija2's vertical run.
                    // If stage one already emptied matricaZaLanac, CheckLOrT receives an empty
                    // list here, and flajc or ajajfalse may still be set from stage one.
                    int mMs2 = CheckLOrT(matricaZaLanac, matricaZaLanac2Y);
                    if (mMs2 >= 1000)
                    {
                        GemScript skript1;
                        for (int i = 0; i < matricaZaLanac.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y].markedForDestroy)
                                {
                                    skript1 = glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y];

                                    // Same placement rule as stage one, with the index taken from
                                    // mMs2 − 1000.
                                    if (i == mMs2 - 1000 || flajc)
                                    {
                                        if (!skript1.tipLoptice.IsSpecial() && !skript1.tipLoptice.IsSpecialMinor())
                                        {
                                            skript1.switchToSpecial();
                                            flajc = false;
                                        }
                                        else
                                        {
                                            flajc = true;

                                            skript1.krecemSe = true;

                                            skript1.redniBrojUlancu = redniBroj++;
                                            skript1.lanacUspesan = true;
                                            skript1.vecProverena = true;

                                            brojLopticaKojeSeKrecu.Add(skript1);
                                        }

                                        int aemm = 0;

                                        // The sum now covers matricaZaLanac and matricaZaLanac2Y,
                                        // the two runs paired in this stage.
                                        foreach (Vector2 az in matricaZaLanac)
                                        {
                                            if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                                if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                    aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                        }

                                        foreach (Vector2 az in matricaZaLanac2Y)
                                        {
                                            if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                                if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                    aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                        }

                                        AddPoints(skript1.polozajUmatrici, aemm, skript1.tipLoptice.VratiBoju(), true, true);

                                    }
                                    else
                                    {
                                        if (!skript1.vecProverena)
                                        {
                                            skript1.krecemSe = true;

                                            skript1.redniBrojUlancu = redniBroj++;
                                            skript1.lanacUspesan = true;
                                            skript1.vecProverena = true;
                                            brojLopticaKojeSeKrecu.Add(skript1);
                                        }
                                    }
                                }
                        }

                        for (int i = 0; i < matricaZaLanac2Y.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y].markedForDestroy)
                                {
                                    // Crossing cell for this pairing, kept out of the vertical arm
                                    // so the new special survives.
                                    Vector2 matricaO = matricaZaLanac[(mMs2 - 1000)];
                                    skript1 = glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y];

                                    if (!skript1.vecProverena && matricaZaLanac2Y[i] != matricaO)
                                    {
                                        skript1.krecemSe = true;

                                        skript1.redniBrojUlancu = redniBroj++;
                                        skript1.lanacUspesan = true;
                                        skript1.vecProverena = true;
                                        brojLopticaKojeSeKrecu.Add(skript1);
                                    }
                                }
                        }

                        // Both lists of this pairing are emptied so later stages skip them.
                        matricaZaLanac = new List<Vector2>();
                        matricaZaLanac2Y = new List<Vector2>();


                    }
                    else if (mMs2 != -42)
                    {
                        // Bomb branch for stage two, using mMs2 directly as the horizontal-list
                        // index.
                        Debug.Log(5555);
                        GemScript glavna;
                        for (int i = 0; i < matricaZaLanac.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y] != null)
                            {
                                glavna = glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y];

                                if (i == mMs2 || ajajfalse)
                                {
                                    if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                    {
                                        glavna.switchToBomb();
                                        ajajfalse = false;
                                        brojLopticaKojeSeKrecu.Remove(glavna);
                                    }
                                    else
                                    {
                                        // Same last-cell fallback as stage one: the previous cell
                                        // becomes the bomb and is not removed from
                                        // brojLopticaKojeSeKrecu.
                                        if (matricaZaLanac.Count - 1 == i)
                                        {
                                            glavna.krecemSe = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            glavna.vecProverena = true;

                                            glavna = glavnaMatrica[(int)matricaZaLanac[i - 1].x, (int)matricaZaLanac[i - 1].y];
                                            glavna.krecemSe = false;
                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = false;
                                            glavna.vecProverena = false;
                                            glavna.switchToBomb();
                                        }
                                        else
                                        {
                                            ajajfalse = true;

                                            glavna.krecemSe = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            glavna.vecProverena = true;

                                            brojLopticaKojeSeKrecu.Add(glavna);
                                        }
                                    }

                                    int aemm = 0;

                                    foreach (Vector2 az in matricaZaLanac)
                                    {
                                        if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                            if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                    }

                                    foreach (Vector2 az in matricaZaLanac2Y)
                                    {
                                        if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                            if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                    }
                                    AddPoints(glavna.polozajUmatrici, aemm, glavna.tipLoptice.VratiBoju(), true, true);

                                }
                                else
                                {
                                    if (!glavna.vecProverena)
                                    {
                                        glavna.krecemSe = true;

                                        glavna.redniBrojUlancu = redniBroj++;
                                        glavna.lanacUspesan = true;
                                        glavna.vecProverena = true;

                                        brojLopticaKojeSeKrecu.Add(glavna);
                                    }
                                }
                            }
                        }

                        for (int i = 0; i < matricaZaLanac2Y.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y].markedForDestroy)
                                {
                                    glavna = glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y];
                                    // The vertical arm skips matricaZaLanac[mMs2], the bomb's
                                    // cell.
                                    if (!glavna.vecProverena && matricaZaLanac2Y[i] != matricaZaLanac[(mMs2)])
                                    {
                                        glavna.krecemSe = true;

                                        glavna.redniBrojUlancu = redniBroj++;
                                        glavna.lanacUspesan = true;
                                        glavna.vecProverena = true;

                                        brojLopticaKojeSeKrecu.Add(glavna);
                                    }
                                }
                        }

                        // Emptied so the straight-run stage does not process these runs again.
                        matricaZaLanac = new List<Vector2>();
                        matricaZaLanac2Y = new List<Vector2>();
                    }



                    // Stage three crosses selekcija2's horizontal run with selekcija's vertical
                    // run; either list may already be empty from stages one or two.
                    int mMs3 = CheckLOrT(matricaZaLanac2, matricaZaLanacY);
                    if (mMs3 >= 1000)
                    {
                        GemScript skript1;
                        for (int i = 0; i < matricaZaLanac2.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y].markedForDestroy)
                                {
                                    skript1 = glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y];

                                    // Special placement for stage three at index mMs3 − 1000 of
                                    // matricaZaLanac2, with flajc still carried from earlier
                                    // stages.
                                    if (i == mMs3 - 1000 || flajc)
                                    {
                                        if (!skript1.tipLoptice.IsSpecial() && !skript1.tipLoptice.IsSpecialMinor())
                                        {
                                            skript1.switchToSpecial();
                                            flajc = false;
                                        }
                                        else
                                        {
                                            flajc = true;

                                            skript1.krecemSe = true;

                                            skript1.redniBrojUlancu = redniBroj++;
                                            skript1.lanacUspesan = true;
                                            skript1.vecProverena = true;

                                            brojLopticaKojeSeKrecu.Add(skript1);
                                        }

                                        int aemm = 0;

                                        foreach (Vector2 az in matricaZaLanac2)
                                        {
                                            if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                                if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                    aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                        }

                                        foreach (Vector2 az in matricaZaLanacY)
                                        {
                                            if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                                if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                    aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                        }

                                        AddPoints(skript1.polozajUmatrici, aemm, skript1.tipLoptice.VratiBoju(), true, true);

                                    }
                                    else
                                    {

                                        if (!skript1.vecProverena)
                                        {
                                            skript1.krecemSe = true;

                                            skript1.redniBrojUlancu = redniBroj++;
                                            skript1.lanacUspesan = true;
                                            skript1.vecProverena = true;
                                            brojLopticaKojeSeKrecu.Add(skript1);
                                        }
                                    }
                                }
                        }

                        for (int i = 0; i < matricaZaLanacY.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y].markedForDestroy)
                                {
                                    // The crossing cell is taken from matricaZaLanac2, the
                                    // horizontal list of this pairing.
                                    Vector2 matricaO = matricaZaLanac2[(mMs3 - 1000)];
                                    skript1 = glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y];
                                    if (!skript1.vecProverena && matricaZaLanacY[i] != matricaO)
                                    {
                                        skript1.krecemSe = true;

                                        skript1.redniBrojUlancu = redniBroj++;
                                        skript1.lanacUspesan = true;
                                        skript1.vecProverena = true;

                                        brojLopticaKojeSeKrecu.Add(skript1);
                                    }
                                }
                        }

                        // Both lists of this pairing are emptied.
                        matricaZaLanac2 = new List<Vector2>();
                        matricaZaLanacY = new List<Vector2>();

                    }
                    else if (mMs3 != -42)
                    {
                        // Bomb branch for stage three, indexing matricaZaLanac2 with mMs3.
                        Debug.Log(5555);
                        GemScript glavna;
                        for (int i = 0; i < matricaZaLanac2.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y] != null)
                            {
                                glavna = glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y];

                                if (i == mMs3 || ajajfalse)
                                {
                                    // Debug output only; the board result does not depend on it.
                                    Debug.Log("NapravioBombu222");
                                    if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                    {
                                        Debug.Log("NapravioBombu");
                                        glavna.switchToBomb();
                                        ajajfalse = false;
                                        brojLopticaKojeSeKrecu.Remove(glavna);
                                    }
                                    else
                                    {
                                        // Last-cell fallback: the bomb moves to matricaZaLanac2[i
                                        // − 1], and that cell stays in brojLopticaKojeSeKrecu if
                                        // it was appended.
                                        if (matricaZaLanac2.Count - 1 == i)
                                        {
                                            glavna.krecemSe = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            glavna.vecProverena = true;

                                            glavna = glavnaMatrica[(int)matricaZaLanac2[i - 1].x, (int)matricaZaLanac2[i - 1].y];
                                            glavna.krecemSe = false;
                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = false;
                                            glavna.vecProverena = false;
                                            glavna.switchToBomb();
                                        }
                                        else
                                        {
                                            ajajfalse = true;

                                            glavna.krecemSe = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            glavna.vecProverena = true;

                                            brojLopticaKojeSeKrecu.Add(glavna);
                                        }
                                    }

                                    int aemm = 0;

                                    foreach (Vector2 az in matricaZaLanac2)
                                    {
                                        if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                            if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                    }

                                    foreach (Vector2 az in matricaZaLanacY)
                                    {
                                        if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                            if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                    }

                                    AddPoints(glavna.polozajUmatrici, aemm, glavna.tipLoptice.VratiBoju(), true, true);

                                }
                                else
                                {

                                    {
                                        if (!glavna.vecProverena)
                                        {
                                            glavna.krecemSe = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            glavna.vecProverena = true;

                                            brojLopticaKojeSeKrecu.Add(glavna);
                                        }
                                    }
                                }
                            }
                        }

                        for (int i = 0; i < matricaZaLanacY.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y].markedForDestroy)
                                {
                                    glavna = glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y];
                                    // The vertical arm skips matricaZaLanac2[mMs3].
                                    if (!glavna.vecProverena && matricaZaLanacY[i] != matricaZaLanac2[(mMs3)])
                                    {
                                        glavna.krecemSe = true;

                                        glavna.redniBrojUlancu = redniBroj++;
                                        glavna.lanacUspesan = true;
                                        glavna.vecProverena = true;

                                        brojLopticaKojeSeKrecu.Add(glavna);
                                    }
                                }
                        }

                        // Emptied as in the other stages.
                        matricaZaLanac2 = new List<Vector2>();
                        matricaZaLanacY = new List<Vector2>();
                    }



                    // Stage four pairs selekcija2's own horizontal and vertical runs, the
                    // counterpart of stage one for the second cell.
                    int mMs4 = CheckLOrT(matricaZaLanac2, matricaZaLanac2Y);
                    if (mMs4 >= 1000)
                    {
                        GemScript skript1;
                        for (int i = 0; i < matricaZaLanac2.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y].markedForDestroy)
                                {
                                    skript1 = glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y];

                                    // Special placement at index mMs4 − 1000 of matricaZaLanac2,
                                    // or carried on by flajc.
                                    if (i == mMs4 - 1000 || flajc)
                                    {
                                        if (!skript1.tipLoptice.IsSpecial() && !skript1.tipLoptice.IsSpecialMinor())
                                        {
                                            skript1.switchToSpecial();
                                            flajc = false;
                                        }
                                        else
                                        {
                                            flajc = true;

                                            skript1.krecemSe = true;

                                            skript1.redniBrojUlancu = redniBroj++;
                                            skript1.lanacUspesan = true;
                                            skript1.vecProverena = true;

                                            brojLopticaKojeSeKrecu.Add(skript1);
                                        }

                                        int aemm = 0;

                                        foreach (Vector2 az in matricaZaLanac2)
                                        {
                                            if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                                if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                    aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                        }

                                        foreach (Vector2 az in matricaZaLanac2Y)
                                        {
                                            if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                                if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                    aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                        }

                                        AddPoints(skript1.polozajUmatrici, aemm, skript1.tipLoptice.VratiBoju(), true, true);

                                    }
                                    else
                                    {
                                        if (!skript1.vecProverena)
                                        {
                                            skript1.krecemSe = true;

                                            skript1.redniBrojUlancu = redniBroj++;
                                            skript1.lanacUspesan = true;
                                            skript1.vecProverena = true;
                                            brojLopticaKojeSeKrecu.Add(skript1);
                                        }
                                    }
                                }
                        }

                        for (int i = 0; i < matricaZaLanac2Y.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y].markedForDestroy)
                                {
                                    skript1 = glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y];
                                    // Crossing cell for the second cell's own runs, kept out of
                                    // the vertical arm.
                                    Vector2 matricaO = matricaZaLanac2[(mMs4 - 1000)];
                                    if (!skript1.vecProverena && matricaZaLanac2Y[i] != matricaO)
                                    {
                                        skript1.krecemSe = true;

                                        skript1.redniBrojUlancu = redniBroj++;
                                        skript1.lanacUspesan = true;
                                        skript1.vecProverena = true;

                                        brojLopticaKojeSeKrecu.Add(skript1);
                                    }
                                }
                        }

                        // Both lists emptied so the straight-run stage skips them.
                        matricaZaLanac2 = new List<Vector2>();
                        matricaZaLanac2Y = new List<Vector2>();

                    }
                    else if (mMs4 != -42)
                    {
                        // Bomb branch for stage four, indexing matricaZaLanac2 with mMs4.
                        Debug.Log(5555);
                        GemScript glavna;
                        for (int i = 0; i < matricaZaLanac2.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y] != null)
                            {
                                glavna = glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y];

                                if (i == mMs4 || ajajfalse)
                                {
                                    Debug.Log("NapravioBombu222");
                                    if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                    {
                                        Debug.Log("NapravioBombu");
                                        glavna.switchToBomb();
                                        ajajfalse = false;
                                        brojLopticaKojeSeKrecu.Remove(glavna);
                                    }
                                    else
                                    {
                                        if (matricaZaLanac2.Count - 1 == i)
                                        {
                                            glavna.krecemSe = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            glavna.vecProverena = true;

                                            glavna = glavnaMatrica[(int)matricaZaLanac2[i - 1].x, (int)matricaZaLanac2[i - 1].y];
                                            glavna.krecemSe = false;
                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = false;
                                            glavna.vecProverena = false;
                                            glavna.switchToBomb();
                                            // Only this stage also removes the previous cell from
                                            // brojLopticaKojeSeKrecu after turning it into a bomb.
                                            brojLopticaKojeSeKrecu.Remove(glavna);
                                        }
                                        else
                                        {
                                            ajajfalse = true;

                                            glavna.krecemSe = true;

                                            glavna.redniBrojUlancu = redniBroj++;
                                            glavna.lanacUspesan = true;
                                            glavna.vecProverena = true;

                                            brojLopticaKojeSeKrecu.Add(glavna);
                                        }
                                    }

                                    int aemm = 0;

                                    foreach (Vector2 az in matricaZaLanac2)
                                    {
                                        if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                            if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                    }

                                    foreach (Vector2 az in matricaZaLanac2Y)
                                    {
                                        if (glavnaMatrica[(int)az.x, (int)az.y] != null)
                                            if (!glavnaMatrica[(int)az.x, (int)az.y].markedForDestroy)
                                                aemm += glavnaMatrica[(int)az.x, (int)az.y].pointValue;
                                    }

                                    AddPoints(glavna.polozajUmatrici, aemm, glavna.tipLoptice.VratiBoju(), true, true);

                                }
                                else
                                {
                                    if (!glavna.vecProverena)
                                    {
                                        glavna.krecemSe = true;

                                        glavna.redniBrojUlancu = redniBroj++;
                                        glavna.lanacUspesan = true;
                                        glavna.vecProverena = true;

                                        brojLopticaKojeSeKrecu.Add(glavna);
                                    }
                                }
                            }
                        }

                        for (int i = 0; i < matricaZaLanac2Y.Count; i++)
                        {
                            if (glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y] != null)
                                if (!glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y].markedForDestroy)
                                {
                                    glavna = glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y];
                                    // The vertical arm skips matricaZaLanac2[mMs4].
                                    if (!glavna.vecProverena && matricaZaLanac2Y[i] != matricaZaLanac2[(mMs4)])
                                    {
                                        glavna.krecemSe = true;

                                        glavna.redniBrojUlancu = redniBroj++;
                                        glavna.lanacUspesan = true;
                                        glavna.vecProverena = true;

                                        brojLopticaKojeSeKrecu.Add(glavna);
                                    }
                                }
                        }

                        // Emptied like the lists of the other stages.
                        matricaZaLanac2 = new List<Vector2>();
                        matricaZaLanac2Y = new List<Vector2>();
                    }



                    // Straight-run stage: each list that still holds three or more cells after the
                    // crossing stages is handled as a plain line match. The order is
                    // matricaZaLanac2, matricaZaLanac2Y, matricaZaLanacY, then matricaZaLanac, and
                    // flajc and ajajfalse carry from each list into the next.
                    if (matricaZaLanac2.Count >= 3)
                    {
                        // brojAgenata sums pointValue over the present, unmarked cells. colorAgent
                        // ends as the colour of the last such cell and stays white if there is
                        // none.
                        int brojAgenata = 0;
                        Color colorAgent = Color.white;
                        foreach (var colorResult in matricaZaLanac2)
                        {
                            if (glavnaMatrica[(int)colorResult.x, (int)colorResult.y] != null)
                                if (!glavnaMatrica[(int)colorResult.x, (int)colorResult.y].markedForDestroy)
                                {
                                    colorAgent = glavnaMatrica[(int)colorResult.x, (int)colorResult.y].tipLoptice.VratiBoju();
                                    brojAgenata += glavnaMatrica[(int)colorResult.x, (int)colorResult.y].pointValue;
                                }
                        }
                        // The score is placed at the middle cell. Count / 2 is already integer
                        // division, so a count of 3 gives index 1 and counts of 4 and 5 give index
                        // 2.
                        AddPoints(matricaZaLanac2[Convert.ToInt32(matricaZaLanac2.Count / 2)], brojAgenata, colorAgent, true, true);




                        // Sorts again. The list was ordered the same way above, so a straight run
                        // keeps its order, and AddPoints has already used it.
                        int min4 = 0;
                        for (int i = 0; i < matricaZaLanac2.Count - 1; i++)
                        {
                            min4 = i;
                            for (int j = i + 1; j < matricaZaLanac2.Count; j++)
                            {
                                if (matricaZaLanac2[j].x < matricaZaLanac2[min4].x)
                                    min4 = j;

                                if (matricaZaLanac2[j].y < matricaZaLanac2[min4].y)
                                    min4 = j;
                            }
                            Vector2 vry = matricaZaLanac2[i];
                            matricaZaLanac2[i] = matricaZaLanac2[min4];
                            matricaZaLanac2[min4] = vry;
                        }


                        GemScript glavna;


                        for (int i = 0; i < matricaZaLanac2.Count; i++)
                        {
                            glavna = glavnaMatrica[(int)matricaZaLanac2[i].x, (int)matricaZaLanac2[i].y].GetComponent<GemScript>();
                            // In a line of five or more, the cell at index 2 after sorting becomes
                            // a special: the middle cell for a run of exactly five, and the third
                            // from the low end for six. flajc carries the placement on if that gem
                            // is already special or minor special.
                            if ((matricaZaLanac2.Count >= 5 && i == 2) || flajc)
                            {
                                if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                {
                                    // Converted in place and not appended, as in the crossing
                                    // stages.
                                    glavna.switchToSpecial();
                                    flajc = false;
                                }
                                else
                                {
                                    glavna.krecemSe = true;

                                    glavna.redniBrojUlancu = redniBroj++;
                                    glavna.lanacUspesan = true;
                                    glavna.vecProverena = true;
                                    brojLopticaKojeSeKrecu.Add(glavna);
                                    // The already-special gem is taken, and flajc passes the
                                    // special to the next cell.
                                    flajc = true;
                                }
                            }
                            else if ((matricaZaLanac2.Count == 4 && (matricaZaLanac2[i] == selekcija || matricaZaLanac2[i] == selekcija2)) || ajajfalse)
                            {
                                // In a run of exactly four, the cell at either swapped position
                                // becomes striped, or the next cell visited if ajajfalse is
                                // carrying. The stripe follows the swap direction: swapping (3,4)
                                // with (3,5) shares x and gives SpecialVertical, while (3,4) with
                                // (4,4) gives SpecialHorizontal.
                                if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                {
                                    ajajfalse = false;
                                    if (selekcija.x == selekcija2.x)
                                    {
                                        glavna.switchToSpecialVertical();
                                    }
                                    else {
                                        glavna.switchToSpecialHorizontal();
                                    }
                                }
                                else
                                {
                                    // An already-special gem here is taken, and ajajfalse carries
                                    // the striped conversion to the next cell.
                                    ajajfalse = true;
                                    glavna.krecemSe = true;

                                    glavna.redniBrojUlancu = redniBroj++;
                                    glavna.lanacUspesan = true;
                                    glavna.vecProverena = true;
                                    brojLopticaKojeSeKrecu.Add(glavna);
                                }

                            }
                            else if (!glavna.vecProverena)
                            {
                                // Every other cell of the run is taken once, guarded by
                                // vecProverena.
                                glavna.krecemSe = true;

                                glavna.redniBrojUlancu = redniBroj++;
                                glavna.lanacUspesan = true;
                                glavna.vecProverena = true;
                                brojLopticaKojeSeKrecu.Add(glavna);
                            }
                        }
                    }

                    // Vertical run through selekcija2, handled like the list above.
                    if (matricaZaLanac2Y.Count >= 3)
                    {
                        int brojAgenata = 0;
                        Color colorAgent = Color.white;
                        foreach (var colorResult in matricaZaLanac2Y)
                        {
                            if (glavnaMatrica[(int)colorResult.x, (int)colorResult.y] != null)
                                if (!glavnaMatrica[(int)colorResult.x, (int)colorResult.y].markedForDestroy)
                                {
                                    colorAgent = glavnaMatrica[(int)colorResult.x, (int)colorResult.y].tipLoptice.VratiBoju();
                                    brojAgenata += glavnaMatrica[(int)colorResult.x, (int)colorResult.y].pointValue;
                                }
                        }
                        // The middle cell of the vertical run receives its summed score.
                        AddPoints(matricaZaLanac2Y[Convert.ToInt32(matricaZaLanac2Y.Count / 2)], brojAgenata, colorAgent, true, true);

                        int min4 = 0;
                        for (int i = 0; i < matricaZaLanac2Y.Count - 1; i++)
                        {
                            min4 = i;
                            for (int j = i + 1; j < matricaZaLanac2Y.Count; j++)
                            {
                                if (matricaZaLanac2Y[j].x < matricaZaLanac2Y[min4].x)
                                    min4 = j;

                                if (matricaZaLanac2Y[j].y < matricaZaLanac2Y[min4].y)
                                    min4 = j;
                            }
                            Vector2 vry = matricaZaLanac2Y[i];
                            matricaZaLanac2Y[i] = matricaZaLanac2Y[min4];
                            matricaZaLanac2Y[min4] = vry;
                        }


                        GemScript glavna;


                        for (int i = 0; i < matricaZaLanac2Y.Count; i++)
                        {
                            glavna = glavnaMatrica[(int)matricaZaLanac2Y[i].x, (int)matricaZaLanac2Y[i].y].GetComponent<GemScript>();
                            // Same five-in-a-line rule, at index 2 of the list ordered by y.
                            if ((matricaZaLanac2Y.Count >= 5 && i == 2) || flajc)
                            {
                                if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                {
                                    glavna.switchToSpecial();
                                    flajc = false;
                                }
                                else
                                {
                                    glavna.krecemSe = true;

                                    glavna.redniBrojUlancu = redniBroj++;
                                    glavna.lanacUspesan = true;
                                    glavna.vecProverena = true;
                                    brojLopticaKojeSeKrecu.Add(glavna);
                                    flajc = true;
                                }
                            }
                            else if ((matricaZaLanac2Y.Count == 4 && (matricaZaLanac2Y[i] == selekcija || matricaZaLanac2Y[i] == selekcija2)) || ajajfalse)
                            {
                                // In a vertical run of four, the stripe direction still comes from
                                // the swap direction, not from the run's direction.
                                if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                {
                                    ajajfalse = false;
                                    if (selekcija.x == selekcija2.x)
                                    {
                                        glavna.switchToSpecialVertical();
                                    }
                                    else {
                                        glavna.switchToSpecialHorizontal();
                                    }
                                }
                                else
                                {
                                    ajajfalse = true;
                                    glavna.krecemSe = true;

                                    glavna.redniBrojUlancu = redniBroj++;
                                    glavna.lanacUspesan = true;
                                    glavna.vecProverena = true;
                                    brojLopticaKojeSeKrecu.Add(glavna);
                                }

                            }
                            else if (!glavna.vecProverena)
                            {
                                glavna.krecemSe = true;

                                glavna.redniBrojUlancu = redniBroj++;
                                glavna.lanacUspesan = true;
                                glavna.vecProverena = true;
                                brojLopticaKojeSeKrecu.Add(glavna);
                            }
                        }
                    }

                    // Vertical run through selekcija, handled the same way.
                    if (matricaZaLanacY.Count >= 3)
                    {
                        int brojAgenata = 0;
                        Color colorAgent = Color.white;
                        foreach (var colorResult in matricaZaLanacY)
                        {
                            if (glavnaMatrica[(int)colorResult.x, (int)colorResult.y] != null)
                                if (!glavnaMatrica[(int)colorResult.x, (int)colorResult.y].markedForDestroy)
                                {
                                    colorAgent = glavnaMatrica[(int)colorResult.x, (int)colorResult.y].tipLoptice.VratiBoju();
                                    brojAgenata += glavnaMatrica[(int)colorResult.x, (int)colorResult.y].pointValue;
                                }
                        }
                        // Scored at the middle cell with the colour of the last live cell.
                        AddPoints(matricaZaLanacY[Convert.ToInt32(matricaZaLanacY.Count / 2)], brojAgenata, colorAgent, true, true);

                        int min4 = 0;
                        for (int i = 0; i < matricaZaLanacY.Count - 1; i++)
                        {
                            min4 = i;
                            for (int j = i + 1; j < matricaZaLanacY.Count; j++)
                            {
                                if (matricaZaLanacY[j].x < matricaZaLanacY[min4].x)
                                    min4 = j;

                                if (matricaZaLanacY[j].y < matricaZaLanacY[min4].y)
                                    min4 = j;
                            }
                            Vector2 vry = matricaZaLanacY[i];
                            matricaZaLanacY[i] = matricaZaLanacY[min4];
                            matricaZaLanacY[min4] = vry;
                        }


                        GemScript glavna;


                        for (int i = 0; i < matricaZaLanacY.Count; i++)
                        {
                            glavna = glavnaMatrica[(int)matricaZaLanacY[i].x, (int)matricaZaLanacY[i].y].GetComponent<GemScript>();
                            // Five or more in this column turn index 2 into a special; flajc may
                            // still be carried from the previous list.
                            if ((matricaZaLanacY.Count >= 5 && i == 2) || flajc)
                            {
                                if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                {
                                    glavna.switchToSpecial();
                                    flajc = false;
                                }
                                else
                                {
                                    glavna.krecemSe = true;

                                    glavna.redniBrojUlancu = redniBroj++;
                                    glavna.lanacUspesan = true;
                                    glavna.vecProverena = true;
                                    brojLopticaKojeSeKrecu.Add(glavna);
                                    flajc = true;
                                }
                            }
                            else if ((matricaZaLanacY.Count == 4 && (matricaZaLanacY[i] == selekcija || matricaZaLanacY[i] == selekcija2)) || ajajfalse)
                            {
                                if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                {
                                    ajajfalse = false;
                                    if (selekcija.x == selekcija2.x)
                                    {
                                        glavna.switchToSpecialVertical();
                                    }
                                    else {
                                        glavna.switchToSpecialHorizontal();
                                    }
                                }
                                else
                                {
                                    ajajfalse = true;
                                    glavna.krecemSe = true;

                                    glavna.redniBrojUlancu = redniBroj++;
                                    glavna.lanacUspesan = true;
                                    glavna.vecProverena = true;
                                    brojLopticaKojeSeKrecu.Add(glavna);
                                }

                            }
                            else if (!glavna.vecProverena)
                            {
                                glavna.krecemSe = true;

                                glavna.redniBrojUlancu = redniBroj++;
                                glavna.lanacUspesan = true;
                                glavna.vecProverena = true;
                                brojLopticaKojeSeKrecu.Add(glavna);
                            }
                        }
                    }


                    // Horizontal run through selekcija, processed last. It is not sorted again
                    // here and relies on the ordering applied right after the runs were built.
                    if (matricaZaLanac.Count >= 3)
                    {
                        int brojAgenata = 0;
                        Color colorAgent = Color.white;
                        foreach (var colorResult in matricaZaLanac)
                        {
                            if (glavnaMatrica[(int)colorResult.x, (int)colorResult.y] != null)
                                if (!glavnaMatrica[(int)colorResult.x, (int)colorResult.y].markedForDestroy)
                                {
                                    colorAgent = glavnaMatrica[(int)colorResult.x, (int)colorResult.y].tipLoptice.VratiBoju();
                                    brojAgenata += glavnaMatrica[(int)colorResult.x, (int)colorResult.y].pointValue;
                                }
                        }
                        // The summed score of the run is placed at its middle cell.
                        AddPoints(matricaZaLanac[Convert.ToInt32(matricaZaLanac.Count / 2)], brojAgenata, colorAgent, true, true);

                        GemScript glavna;


                        for (int i = 0; i < matricaZaLanac.Count; i++)
                        {
                            glavna = glavnaMatrica[(int)matricaZaLanac[i].x, (int)matricaZaLanac[i].y].GetComponent<GemScript>();
                            // Same five-in-a-line rule as the lists above; a flajc left set by the
                            // previous list applies here.
                            if ((matricaZaLanac.Count >= 5 && i == 2) || flajc)
                            {
                                if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                {
                                    glavna.switchToSpecial();
                                    flajc = false;
                                }
                                else
                                {
                                    glavna.krecemSe = true;

                                    glavna.redniBrojUlancu = redniBroj++;
                                    glavna.lanacUspesan = true;
                                    glavna.vecProverena = true;
                                    brojLopticaKojeSeKrecu.Add(glavna);
                                    flajc = true;
                                }
                            }
                            else if ((matricaZaLanac.Count == 4 && (matricaZaLanac[i] == selekcija || matricaZaLanac[i] == selekcija2)) || ajajfalse)
                            {
                                // Four-in-a-row stripe rule, with ajajfalse possibly carried from
                                // the previous list.
                                if (!glavna.tipLoptice.IsSpecial() && !glavna.tipLoptice.IsSpecialMinor())
                                {
                                    ajajfalse = false;
                                    if (selekcija.x == selekcija2.x)
                                    {
                                        glavna.switchToSpecialVertical();
                                    }
                                    else {
                                        glavna.switchToSpecialHorizontal();
                                    }
                                }
                                else
                                {
                                    ajajfalse = true;
                                    glavna.krecemSe = true;

                                    glavna.redniBrojUlancu = redniBroj++;
                                    glavna.lanacUspesan = true;
                                    glavna.vecProverena = true;
                                    brojLopticaKojeSeKrecu.Add(glavna);
                                }

                            }
                            else if (!glavna.vecProverena)
                            {
                                // The remaining cells of the last run are taken once each.
                                glavna.krecemSe = true;

                                glavna.redniBrojUlancu = redniBroj++;
                                glavna.lanacUspesan = true;
                                glavna.vecProverena = true;
                                brojLopticaKojeSeKrecu.Add(glavna);
                            }
                        }
                    }

                }
            }



        }
        // Raised on every call, including when the two cells were not neighbours and nothing else
        // changed.
        proveriRupe = true;

    }

    #endregion Misc


}
