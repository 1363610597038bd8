/*
 * Keeps the gem board playable after matches. PopuniRupe drops gems into empty cells and spawns
 * new ones above each column, then either starts UnistiPonovo for a follow-up colour clear or
 * checks that a move still exists. checkForAvaiableMoves tries every adjacent pair through
 * checkLanac, which uses checkLanacRecursive to count matching gems beside each swapped cell; when
 * no move exists it starts a shuffle, or after too many attempts it ends the level as failed. The
 * AddPoints overloads scale points by comboMultiplier and update the score, progress bar, floating
 * text and combo sound. All of it shares glavnaMatrica, indexed [column, row] with row 0 at the
 * bottom, and brojLopticaKojeSeKrecu, the list of gems in motion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public partial class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Walks rows bottom to top and columns left to right. For each empty cell it pulls down the
    /// nearest gem above it in that column and stops at a stone-like gem, so nothing falls through
    /// a stone. Because rows are visited in ascending order, a gem pulled down leaves a hole higher
    /// up, and a later row iteration fills that hole in turn.
    /// </summary>
    private void PopuniRupe()
    {
        GemScript.moveEnd = true;
        // Resets the per-pass state: the hole check is switched off and the moved-gem counter
        // restarts at zero.
        proveriRupe = false;
        brojPomerenihLoptica = 0;
        int i = 0;
        int j = 0;
        Quaternion rot = Quaternion.identity;
        bool nadjeno = false;
        bool nista;
        GemScript gs;

        for (i = 0; i < brojVrsta; i++)
        {
            for (j = 0; j < brojKolona; j++)
            {

                if (glavnaMatrica[j, i] == null)
                {
                    // nadjeno marks a stone-like blocker above the hole. nista stays true while no
                    // gem has been pulled down into the hole.
                    nadjeno = false;
                    nista = true;
                    for (int ii = i; ii < brojVrsta; ii++)
                    {
                        if (glavnaMatrica[j, ii] != null)
                        {
                            // A gem already markedForDestroy is skipped, and the scan goes on
                            // upward past it.
                            if (!glavnaMatrica[j, ii].markedForDestroy)
                            {
                                // A stone-like gem blocks the column: the hole stays empty and no
                                // new gems are spawned for it.
                                if (glavnaMatrica[j, ii].tipLoptice.IsLikeStone())
                                {
                                    nadjeno = true;
                                    break;
                                }
                                nista = false;
                                gs = glavnaMatrica[j, ii];
                                // The matrix slot changes at once and the gem only gets a target
                                // cell, so later scans in this pass see the final layout while the
                                // fall is still animating.
                                gs.targetPolozajUmatrici = new Vector2(j, i);
                                gs.krecemSe = true;
                                gs.brzinaKretanja = brzinaPada;
                                gs.smerKretanja = new Vector2(0, -1);
                                glavnaMatrica[j, i] = gs;


                                // Example: rows 2 and 3 are empty and gems sit at rows 4 and 5. At
                                // i = 2 the row-4 gem moves to row 2 and row 4 empties. At i = 3
                                // the scan starts at row 3 and pulls the row-5 gem down to row 3.
                                glavnaMatrica[j, ii] = null;
                                pomereneLoptice[brojPomerenihLoptica] = new Vector2(j, i);
                                brojLopticaKojeSeKrecu.Add(gs);
                                break;
                            }
                        }
                    }
                    // The rest of the column is refilled with new gems only when nothing above the
                    // hole could fall and no stone blocked it.
                    if (!nadjeno && nista)
                    {
                        // Spawns brojVrsta - i gems stacked above the board, one per remaining
                        // row. Example: with brojVrsta = 9 and a hole at i = 6, three gems start
                        // at y 9, 10 and 11 and target rows 6, 7 and 8, so each falls three rows.
                        for (int ii = 0; ii < brojVrsta - i; ii++) {
                            gs = ((GameObject)Instantiate(lopticaObjekat, new Vector3(j, brojVrsta + ii, 0), rot)).GetComponent<GemScript>();
                            gs.transform.parent = lopticeHolder;
                            gs.polozajUmatrici = new Vector2(j, brojVrsta + ii);
                            gs.targetPolozajUmatrici = new Vector2(j, i + ii);
                            gs.krecemSe = true;
                            gs.brzinaKretanja = brzinaPada;
                            gs.smerKretanja = new Vector2(0, -1);
                            // Random.Range with int arguments excludes the upper bound, so the
                            // colour index lies in [0, brojRazlBoja).
                            gs.OfarbajSe(Random.Range(0, brojRazlBoja), 0);
                            // Every row from i to the top gets filled here, so later iterations
                            // for this column find no more holes.
                            glavnaMatrica[j, i + ii] = gs;

                            pomereneLoptice[brojPomerenihLoptica] = new Vector2(j, i + ii);
                            brojLopticaKojeSeKrecu.Add(gs);
                        }
                    }
                }
            }
        }
        // If a bomb has to go off again and the gem now at wherebomb is still a Bomb, it is put
        // back in motion and added to the moving list. The flag is cleared so this happens once.
        if (destroyBombAgain)
        {
            if(glavnaMatrica[(int)wherebomb.x,(int)wherebomb.y] != null && glavnaMatrica[(int)wherebomb.x,(int)wherebomb.y].tipLoptice.GemType == GemTypeEnum.Bomb)
            {
                Debug.Log("Revert!!!");
                destroyBombAgain = false;
                glavnaMatrica[(int)wherebomb.x, (int)wherebomb.y].krecemSe = true;
                brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)wherebomb.x, (int)wherebomb.y]);
            }
        }
            // A pending colour clear is handed to UnistiPonovo, which waits for the falling gems.
            // Otherwise the board is checked for a possible move, and proveriLance and readyToFall
            // are raised at once.
            if (destroyAgain)
        {
            StartCoroutine("UnistiPonovo");
        }
        else
        {
            checkForAvaiableMoves();
            proveriLance = true;
            readyToFall = true;
        }
    }
    /// <summary>
    /// Yields each frame until brojLopticaKojeSeKrecu is empty. It then picks a colour other than
    /// destroyedBoja and queues every settled, unchecked gem of that colour as a successful chain.
    /// At the end it raises proveriRupe.
    /// </summary>
    private IEnumerator UnistiPonovo() {
        while (brojLopticaKojeSeKrecu.Count != 0)
            yield return null;
        int counter = 0;
        GemColorEnum novaBoja;
        // Redraws until the colour differs from destroyedBoja, so the colour just destroyed is not
        // picked again.
        do
        {
            novaBoja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
        } while (novaBoja == destroyedBoja);
        if (SoundManager.soundOn)
        {
            soundBombAndSuper.PlayOneShot(soundBombAndSuper.clip);
        }
        // Scans column by column. counter numbers the queued gems in scan order: the first match
        // found gets 0, the next gets 1, and so on.
        for (int i = 0; i < brojKolona; i++)
            { 
            for (int j = 0; j < brojVrsta; j++)
            {
                if (glavnaMatrica[i, j] != null && !glavnaMatrica[i, j].markedForDestroy && glavnaMatrica[i, j].tipLoptice.GemColor == novaBoja && !glavnaMatrica[i, j].vecProverena)
                {
                    GemScript temp = glavnaMatrica[i, j];
                    temp.krecemSe = true;
                    temp.lanacUspesan = true;
                    temp.vecProverena = true;
                    temp.redniBrojUlancu = counter++;
                    brojLopticaKojeSeKrecu.Add(temp);
                }
            }
        }
        destroyAgain = false;
        proveriRupe = true;
    }
    /// <summary>
    /// Counts same-colour gems walking from (selekcijaX, selekcijaY) one step at a time by pravac,
    /// along x when poXOsi is true and along y otherwise. The walk stops at the board edge, an
    /// empty or markedForDestroy cell, a different colour or a Jumper. It returns as soon as the
    /// count reaches 2, since two gems beside the swapped one already make a line of three. A
    /// Jumper, Black or White bojaZaProveru adds nothing to the count.
    /// </summary>
    private int checkLanacRecursive(int selekcijaX,int selekcijaY, int dubina, int pravac, bool poXOsi, Gem bojaZaProveru,int skupljeniBroj)
    {
        if (bojaZaProveru.gemType == GemTypeEnum.Jumper)
            return skupljeniBroj;
        if (selekcijaX >= 0 && selekcijaX < brojKolona && selekcijaY >= 0 && selekcijaY < brojVrsta)
        {
            if (glavnaMatrica[selekcijaX, selekcijaY] != null)
            {
                if (!glavnaMatrica[selekcijaX, selekcijaY].markedForDestroy)
                {
                    if (glavnaMatrica[selekcijaX, selekcijaY].tipLoptice.gemColor == bojaZaProveru.gemColor && bojaZaProveru.gemColor != GemColorEnum.Black && bojaZaProveru.gemColor != GemColorEnum.White && glavnaMatrica[selekcijaX, selekcijaY].tipLoptice.GemType != GemTypeEnum.Jumper)
                    {
                        skupljeniBroj++;
                        if (skupljeniBroj == 2)
                            return skupljeniBroj;
                        dubina++;
                        if (dubina > 2)
                        {
                            return skupljeniBroj;
                        }
                        else
                        {
                            return checkLanacRecursive(poXOsi ? selekcijaX + pravac : selekcijaX, !poXOsi ? selekcijaY + pravac : selekcijaY, dubina, pravac, poXOsi, bojaZaProveru,skupljeniBroj);
                        }
                    }
                    else
                    {
                        return skupljeniBroj;
                    }
                }
                else
                {
                    return skupljeniBroj;
                }
            }
            else
            {
                return skupljeniBroj;
            }
        }
        return skupljeniBroj;
    }

    //ShuffleBoard lopticice - ako je nemoguc potez

    private bool checkForAvaiableMoves()
    {

        // Returns true at the first adjacent pair, vertical pairs first and then horizontal ones,
        // for which checkLanac finds a match, and resets toRememberShuffle. checkForMoves is
        // cleared first; ShuffleBoard sets it again when it finishes.
        checkForMoves = false;
        
        for (int i = 0; i < brojKolona; i++)
            for (int j = 0; j < brojVrsta - 1; j++)
                if (checkLanac(new Vector2(i, j), new Vector2(i, j + 1)))
                {
                    toRememberShuffle = 0;
                    return true;
                }

        for (int i = 0; i < brojKolona - 1; i++)
            for (int j = 0; j < brojVrsta; j++)
                if (checkLanac(new Vector2(i, j), new Vector2(i + 1, j)))
                {
                    toRememberShuffle = 0;
                    return true;
                }
        // toRememberShuffle counts the shuffles started without finding a move. Starting from 0,
        // the ninth such shuffle leaves it at 9, and the next failing check ends the level. That
        // end shows the out-of-moves text, calls AnimiranjeKrajaFail and stops any running Shuffle
        // coroutine.
        if (toRememberShuffle > 8)
        {
            
            GameObject.Find("outOfMovesText").TextMesh().text = LanguageManager.outOfMovesText;
            GameObject.Find("outOfMovesText").SendMessage("funk");
            toRememberShuffle = 0;
            AnimiranjeKrajaFail();
            shuffling = false;
            shufflingStart = 0;
            StopCoroutine("Shuffle");
            shuffling = false;
            shufflingStart = 0;
        }
        else if (!shuffling && !restarting && jumping == 0)
        {
            StartCoroutine("Shuffle");
            toRememberShuffle++;
        }
        return false;
    }

    /// <summary>
    /// Calls SpustiInPlace on each cell in turn and waits until that gem's spustam flag drops
    /// before going on, so the gems animate one after another. Every cell is dereferenced, so the
    /// board must be full. shuffling stays true for the whole run.
    /// </summary>
    private IEnumerator RestartBoard()
    {
        shuffling = true;

        for(int i = 0; i < brojKolona; i++)
        {
            for(int j = 0; j < brojVrsta; j++)
            {
                glavnaMatrica[i,j].SpustiInPlace();
                while (glavnaMatrica[i, j].spustam)
                    yield return 0;
                StopCoroutine("ShuffleBoardVars");
            }
        }

        shuffling = false;
        shufflingStart = 0;
        yield return 0;
    }

    private void StopAnimiranjeHinta()
    {
        // The value (-1, -1) in animirana1 or animirana2 means no hinted gem. A set slot gets
        // StopAnimTip if a gem is still there and is then reset, so a second call does nothing.
        if (animirana1 != Vector2.one * -1)
        {
            if (glavnaMatrica[(int)animirana1.x, (int)animirana1.y] != null)
            {
                glavnaMatrica[(int)animirana1.x, (int)animirana1.y].StopAnimTip();
            }
            animirana1 = Vector2.one * -1;
        }

        if (animirana2 != Vector2.one * -1)
        {
            if (glavnaMatrica[(int)animirana2.x, (int)animirana2.y] != null)
            {
                glavnaMatrica[(int)animirana2.x, (int)animirana2.y].StopAnimTip();
            }
            animirana2 = Vector2.one * -1;
        }
    }

    /// <summary>
    /// Shuffles every gem whose type allows it and leaves the others in place. It then moves each
    /// gem to its new cell at speed 7, waits until all of them stop and checks for a move again,
    /// which may start another shuffle.
    /// </summary>
    private IEnumerator ShuffleBoard()
    {
        if (SoundManager.soundOn)
        {
            soundBombAndSuper.Play();
        }
        shuffling = true;
        int c1 = 0;
        int c2 = 0;

        // niz1random and niz2random start as identity permutations of the column and row indices.
        // 333 random swaps scramble each one, and a swap with c1 == c2 is skipped.
        int[] niz1random = new int[brojKolona];
        int[] niz2random = new int[brojVrsta];
        for (int i = 0; i < brojKolona; i++)
        {
            niz1random[i] = i;
        }
        for (int i = 0; i < brojVrsta; i++)
        {
            niz2random[i] = i;
        }
        for (int i = 0; i < 333; i++)
        {
            c1 = Random.Range(0, brojKolona);
            c2 = Random.Range(0, brojKolona);
            if (c1 != c2)
            {
                int temp = niz1random[c1];
                niz1random[c1] = niz1random[c2];
                niz1random[c2] = temp;
            }
            c1 = Random.Range(0, brojVrsta);
            c2 = Random.Range(0, brojVrsta);
            if (c1 != c2)
            {
                int temp = niz2random[c1];
                niz2random[c1] = niz2random[c2];
                niz2random[c2] = temp;
            }
        }
        GemScript[,] privremenaMatrica = new GemScript[brojKolona, brojVrsta];

        // Cell (i, j) takes the gem from (niz1random[i], niz2random[j]). Non-shuffleable gems stay
        // put. When the source holds one, the index pair is stepped through both permutations
        // again until it reaches an empty or shuffleable cell.
        for (int i = 0; i < brojKolona; i++)
            for (int j = 0; j < brojVrsta; j++)
                if (glavnaMatrica[i, j] != null && !glavnaMatrica[i, j].tipLoptice.CanBeShuffled())
                    privremenaMatrica[i, j] = glavnaMatrica[i, j];
                else
                {
                    int si = niz1random[i];
                    int sj = niz2random[j];
                    // The loop always ends, because repeating both permutations comes back to (i,
                    // j), which is empty or shuffleable. Taking the first such cell on the path
                    // maps the empty and shuffleable cells one to one, so no gem is copied twice
                    // or lost, and empty cells move as well.
                    while (glavnaMatrica[si, sj] != null && !glavnaMatrica[si, sj].tipLoptice.CanBeShuffled())
                    {
                        si = niz1random[si];
                        sj = niz2random[sj];
                    }
                    privremenaMatrica[i, j] = glavnaMatrica[si, sj];
                }

        // The new layout is built in privremenaMatrica first, so every read of glavnaMatrica above
        // sees the old layout.
        for (int i = 0; i < brojKolona; i++)
            for (int j = 0; j < brojVrsta; j++)
                    glavnaMatrica[i, j] = privremenaMatrica[i, j];

        // The chained assignment sets both each gem's brzinaKretanja and shufflingStart to 7.
        for (int i = 0; i < brojKolona; i++)
            for (int j = 0; j < brojVrsta; j++)
                if (glavnaMatrica[i, j] != null)
                    glavnaMatrica[i, j].brzinaKretanja = shufflingStart = 7f;

        // All moves start before any waiting, so the gems travel at the same time.
        for (int i = 0; i < brojKolona; i++)
            for (int j = 0; j < brojVrsta; j++)
                if (glavnaMatrica[i, j] != null)
                    glavnaMatrica[i, j].MoveToAnother(new Vector2(i, j));

        // Waits cell by cell until each gem's krecemSe clears. A gem that has already stopped
        // costs no frame.
        for (int i = 0; i < brojKolona; i++)
            for (int j = 0; j < brojVrsta; j++)
                if (glavnaMatrica[i, j] != null)
                    while (glavnaMatrica[i, j].krecemSe)
                        yield return 0;

        // The flags are cleared before checkForAvaiableMoves, so it can start another shuffle if
        // the new layout still has no move.
        shuffling = false;
        shufflingStart = 0;
        if (shuffling == false)
        {
            checkForAvaiableMoves();
        }

        checkForMoves = true;
        yield return 0;
    }

    /// <summary>
    /// Reports whether swapping two cells would make a match. Both cells must hold gems and be
    /// exactly one cell apart; a diagonal pair has distance about 1.41 and fails. Neither gem may
    /// be markedForDestroy or stone-like, and both must be Movable.
    /// </summary>
    private bool checkLanac(Vector2 selekcija, Vector2 selekcija2)
    {
        if (glavnaMatrica[(int)selekcija.x, (int)selekcija.y] == null)
            return false;
        if (glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y] == null)
            return false;
        if (Vector2.Distance(selekcija, selekcija2) == 1)
        {
            if (glavnaMatrica[(int)selekcija.x, (int)selekcija.y] == null)
                return false;
            if (glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y] == null)
                return false;
            if (glavnaMatrica[(int)selekcija.x, (int)selekcija.y].markedForDestroy)
                return false;
            if (glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].markedForDestroy)
                return false;
            if (glavnaMatrica[(int)selekcija.x, (int)selekcija.y].tipLoptice.IsLikeStone())
                return false;
            if (glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].tipLoptice.IsLikeStone())
                return false;
            // Vertical pair: the cells are ordered so that selekcija is the upper cell (higher y)
            // and selekcija2 the lower one.
            if (selekcija.x == selekcija2.x)
            {
                if (selekcija2.y > selekcija.y)
                {
                    Vector2 temp = selekcija2;
                    selekcija2 = selekcija;
                    selekcija = temp;
                }
                Gem ts = glavnaMatrica[(int)selekcija.x, (int)selekcija.y].tipLoptice;
                Gem ts2 = glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].tipLoptice;
                    if (!ts.Movable())
                        return false;
                    if (!ts2.Movable())
                        return false;
                // A MagicBreaker or Jumper swapped with a special gem does not count. A special
                // gem swapped with anything other than a MagicBreaker, DropDown or Jumper counts,
                // and so do two minor specials.
                if (ts.GemType == GemTypeEnum.MagicBreaker && ts2.IsSpecial())
                    return false;
                if (ts2.GemType == GemTypeEnum.MagicBreaker && ts.IsSpecial())
                    return false;
                if (ts.GemType == GemTypeEnum.Jumper && ts2.IsSpecial())
                    return false;
                if (ts2.GemType == GemTypeEnum.Jumper && ts.IsSpecial())
                    return false;
                if (ts.IsSpecial() && ts2.GemType != GemTypeEnum.MagicBreaker && ts2.GemType != GemTypeEnum.DropDown && ts2.GemType != GemTypeEnum.Jumper)
                    return true;
                if (ts2.IsSpecial() && ts.GemType != GemTypeEnum.MagicBreaker && ts.GemType != GemTypeEnum.DropDown && ts.GemType != GemTypeEnum.Jumper)
                    return true;
                if (ts.IsSpecialMinor() && ts2.IsSpecialMinor())
                    return true;
                // ts2 is tested at selekcija's position with left, right and upward walks. The
                // downward walk is left at 0 because after the swap that cell holds ts. A sum of 2
                // means three in a line, for example one match on the left and one on the right.
                int poljeLevo = checkLanacRecursive((int)selekcija.x + 1, (int)selekcija.y, 0, 1, true, ts2,0);
                int poljeDesno = checkLanacRecursive((int)selekcija.x - 1, (int)selekcija.y, 0, -1, true, ts2,0);
                if (poljeLevo + poljeDesno >= 2)
                    return true;

                int poljeDole = checkLanacRecursive((int)selekcija.x, (int)selekcija.y + 1, 0, 1, false, ts2,0);
                int poljeGore = 0;
                if (poljeDole + poljeGore >= 2)
                    return true;

                // za ovaj poz
                int poljeLevo1 = checkLanacRecursive((int)selekcija2.x + 1, (int)selekcija2.y, 0, 1, true, ts,0);
                // ts is then tested at selekcija2's position with left, right and downward (y - 1)
                // walks. Upward is 0 because ts2 takes that cell.
                int poljeDesno1 =checkLanacRecursive((int)selekcija2.x - 1, (int)selekcija2.y, 0, -1, true, ts,0);

                if (poljeLevo1 + poljeDesno1 >= 2)
                    return true;

                int poljeDole1 = 0;
                int poljeGore1 = checkLanacRecursive((int)selekcija2.x, (int)selekcija2.y - 1, 0, -1, false, ts,0);

                if (poljeDole1 + poljeGore1 >= 2)
                    return true;
            }
            else
            {
                // Horizontal pair: selekcija becomes the right cell. ts2 is tested there with
                // right, up and down walks, and ts at the left cell with left, up and down walks.
                // The walk toward the partner cell counts 0.
                if (selekcija2.x > selekcija.x)
                {
                    Vector2 temp = selekcija2;
                    selekcija2 = selekcija;
                    selekcija = temp;
                }

                Gem ts = glavnaMatrica[(int)selekcija.x, (int)selekcija.y].tipLoptice;
                Gem ts2 = glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].tipLoptice;

                if (!ts.Movable())
                    return false;
                if (!ts2.Movable())
                    return false;
                if (ts.GemType == GemTypeEnum.MagicBreaker && ts2.IsSpecial())
                    return false;
                if (ts2.GemType == GemTypeEnum.MagicBreaker && ts.IsSpecial())
                    return false;
                if (ts.GemType == GemTypeEnum.Jumper && ts2.IsSpecial())
                    return false;
                if (ts2.GemType == GemTypeEnum.Jumper && ts.IsSpecial())
                    return false;
                if (ts.IsSpecial() && ts2.GemType != GemTypeEnum.Jumper && ts2.GemType != GemTypeEnum.MagicBreaker && ts2.GemType != GemTypeEnum.DropDown)
                    return true;
                if (ts2.IsSpecial() && ts.GemType != GemTypeEnum.Jumper && ts.GemType != GemTypeEnum.MagicBreaker && ts.GemType != GemTypeEnum.DropDown)
                    return true;
                if (ts.IsSpecialMinor() && ts2.IsSpecialMinor())
                    return true;
                if (!ts.Movable())
                    return false;
                if (!ts2.Movable())
                    return false;
                int poljeLevo = checkLanacRecursive((int)selekcija.x + 1, (int)selekcija.y, 0, 1, true, ts2,0);
                int poljeDesno = 0;
                if (poljeLevo + poljeDesno >= 2)
                    return true;

                int poljeDole = checkLanacRecursive((int)selekcija.x, (int)selekcija.y + 1, 0, 1, false, ts2,0);
                int poljeGore = checkLanacRecursive((int)selekcija.x, (int)selekcija.y - 1, 0, -1, false, ts2,0);
                if (poljeDole + poljeGore >= 2)
                    return true;

                int poljeLevo1 = 0;
                int poljeDesno1 = checkLanacRecursive((int)selekcija2.x - 1, (int)selekcija2.y, 0, -1, true, ts,0);

                if (poljeLevo1 + poljeDesno1 >= 2)
                    return true;

                int poljeDole1 = checkLanacRecursive((int)selekcija2.x, (int)selekcija2.y + 1, 0, 1, false, ts,0);
                int poljeGore1 = checkLanacRecursive((int)selekcija2.x, (int)selekcija2.y - 1, 0, -1, false, ts,0);

                if (poljeDole1 + poljeGore1 >= 2)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Appends to lista each consecutive cell along the chosen axis whose tipLoptice ==
    /// tipLopticeZaProveru. It stops at the board edge, an empty, markedForDestroy or vecProverena
    /// cell, or a different type. Unlike checkLanacRecursive it has no cap, so it can collect a
    /// whole row or column.
    /// </summary>
    private void PronadjiLanacRecursive(int selekcijaX, int selekcijaY, int dubina, int pravac, bool poXOsi, Gem tipLopticeZaProveru,int skupljeniBroj, List<Vector2> lista){
        if (selekcijaX >= 0 && selekcijaX < brojKolona && selekcijaY >= 0 && selekcijaY < brojVrsta)
        {
            if (glavnaMatrica[selekcijaX, selekcijaY] != null)
            {
                if (!glavnaMatrica[selekcijaX, selekcijaY].markedForDestroy)
                {
                    if (glavnaMatrica[selekcijaX, selekcijaY].vecProverena)
                        return;
                    if (glavnaMatrica[selekcijaX, selekcijaY].tipLoptice == tipLopticeZaProveru)
                    {
                        lista.Add(new Vector2(selekcijaX, selekcijaY));
                        skupljeniBroj++;
                        dubina++;
                        PronadjiLanacRecursive(poXOsi ? selekcijaX + pravac : selekcijaX, !poXOsi ? selekcijaY + pravac : selekcijaY, dubina, pravac, poXOsi, tipLopticeZaProveru,skupljeniBroj,lista);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
    }

    private void PlayRightAudioConnect(int numb, int combo)
    {
        // A combo of 1 alternates between two clips through switchV. Combos 2 to 4 each have their
        // own clip. Any other value, including 0 and anything above 4, plays the combo 5 clip.
        switch (combo)
        {
            case 1:
                if (switchV)
                {
                    switchV = !switchV;
                    soundConnect3Combo1.PlayOneShot(soundConnect3Combo1.clip);
                }
                else
                {
                    switchV = !switchV;
                    soundConnect3Combo1v2.PlayOneShot(soundConnect3Combo1v2.clip);
                }
                break;
            case 2:
                soundConnect3Combo2.PlayOneShot(soundConnect3Combo2.clip);
                break;
            case 3:
                soundConnect3Combo3.PlayOneShot(soundConnect3Combo3.clip);
                break;
            case 4:
                soundConnect3Combo4.PlayOneShot(soundConnect3Combo4.clip);
                break;
            default:
                soundConnect3Combo5.PlayOneShot(soundConnect3Combo5.clip);
                break;
        }
    }

    private void ContinueLoading()
    {
        NextLevel = true;
        Application.LoadLevel("GameScene");
    }
    /// <summary>
    /// Plays the sound for the current comboMultiplier, then multiplies points by it; the
    /// multiplier rises only when addToMultiple is true. Example: 50 points at multiplier 3 shows
    /// and adds 150, and the next call sees 4 if addToMultiple was set.
    /// </summary>
    private void AddPoints(Vector2 pozition,int points,Color c, bool playAudio, bool addToMultiple)
    {
        if (SoundManager.soundOn && playAudio)
        {
            PlayRightAudioConnect(3,comboMultiplier);
        }
        GameObject txt;
        int points1 = points*comboMultiplier;
        if(addToMultiple)
            comboMultiplier++;
        pointsInTurn += points1;
        txt = Instantiate(ScoreText);
        txt.GetComponentInChildren<TextMesh>().text = points1.ToString();
        txt.transform.position = new Vector3(pozition.x, pozition.y, 10);
        txt.GetComponentInChildren<ScoreTextScript>().enabled = true;
        txt.GetComponentInChildren<TextMesh>().color = c;
        score += points1;
        // On points-based levels the bar shows score / levelScoreCap clamped to 1, so 1500 of 3000
        // gives 0.5. That fraction scales the holder on y and the bar texture, and it is written
        // only while poeniPunjenje is active.
        if (LevelTypeContains(GameTypes.PointsTurns) || LevelTypeContains(GameTypes.PointsTime))
        {
            float temp1 = ((1.0f * score) / levelScoreCap);
            float temp2 = ((1.0f * score) / levelScoreCap);
            if (temp1 > 1.0f)
                temp1 = 1.0f;
            if (temp2 > 1.0f)
                temp2 = 1.0f;
            if (poeniPunjenje.activeSelf)
            {
                GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, temp1, 1);
                GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, temp2);
            }
        }
        // The flash and the scoreText label update on every call, even for 0 points.
        bljesakPoeni.Play();
        GameObject.Find("scoreText").GetComponent<TextMesh>().text = score.ToString();
    }

    /// <summary>
    /// Works like the Vector2 overload, except that the post-increment always raises
    /// comboMultiplier: the current value scales the points, then it goes up by one.
    /// </summary>
    private void AddPoints(float x,float y, int points, Color c, bool playAudio)
    {
        if (SoundManager.soundOn && playAudio)
        {
            PlayRightAudioConnect(3,comboMultiplier);
        }
        GameObject txt;
        int points1 = points * comboMultiplier++;
        pointsInTurn += points1;
        txt = Instantiate(ScoreText);
        txt.GetComponentInChildren<TextMesh>().text = points1.ToString();
        txt.transform.position = new Vector3(x, y, 10);
        txt.GetComponentInChildren<ScoreTextScript>().enabled = true;
        txt.GetComponentInChildren<TextMesh>().color = c;
        score += points1;
        if (LevelTypeContains(GameTypes.PointsTurns) || LevelTypeContains(GameTypes.PointsTime))
        {
            float temp1 = ((1.0f * score) / levelScoreCap);
            float temp2 = ((1.0f * score) / levelScoreCap);
            if (temp1 > 1.0f)
                temp1 = 1.0f;
            if (temp2 > 1.0f)
                temp2 = 1.0f;
            if (poeniPunjenje.activeSelf)
            {
                GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, temp1, 1);
                GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, temp2);
            }
        }
        bljesakPoeni.Play();
        GameObject.Find("scoreText").GetComponent<TextMesh>().text = score.ToString();
    }

    /// <summary>
    /// C# picks this overload for int coordinates. It behaves like the float overload, with the
    /// score text placed at (x, y) and z 10.
    /// </summary>
    private void AddPoints(int x, int y, int points, Color c, bool playAudio)
    {
        if (SoundManager.soundOn && playAudio)
        {
            PlayRightAudioConnect(3,comboMultiplier);
        }
        GameObject txt;
        int points1 = points * comboMultiplier++;
        pointsInTurn += points1;
        txt = Instantiate(ScoreText);
        txt.GetComponentInChildren<TextMesh>().text = points1.ToString();
        txt.transform.position = new Vector3(x, y, 10);
        txt.GetComponentInChildren<ScoreTextScript>().enabled = true;
        txt.GetComponentInChildren<TextMesh>().color = c;
        score += points1;
        if (LevelTypeContains(GameTypes.PointsTurns) || LevelTypeContains(GameTypes.PointsTime))
        {
            float temp1 = ((1.0f * score) / levelScoreCap);
            float temp2 = ((1.0f * score) / levelScoreCap);
            if (temp1 > 1.0f)
                temp1 = 1.0f;
            if (temp2 > 1.0f)
                temp2 = 1.0f;
            if (poeniPunjenje.activeSelf)
            {
                GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, temp1, 1);
                GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, temp2);
            }
        }
        bljesakPoeni.Play();
        GameObject.Find("scoreText").GetComponent<TextMesh>().text = score.ToString();
    }
}
