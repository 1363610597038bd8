/*
 * Pushes the board up by one row, fills the freed bottom row from a repeating pattern string, and
 * plays the visual effects around board events. AnimateTableUp raises every gem in glavnaMatrica,
 * calls NapraviNovRed to spawn the row at y = -1, and after 0.4 s clears movingUp and
 * animatingMovement and sets proveriLance. Dead-cell visuals are DeadHolder objects indexed i +
 * j*9 plus "ivica" edge objects named by column and row. AnimirajMrtvu slides each of them and
 * hands the shown state to the row above. EndOfmoveRocket turns random green gems into rockets and
 * then sets the flags that resume chain checks and falling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Clears the out-of-lives state and starts the LoadingAnimacijaPojavljivanje coroutine by name
    /// with the argument 1.
    /// </summary>
    void CloseReklama() 
    {
        outOfLives = false;
        StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
    }

    /// <summary>
    /// In a time mission, adds 15 to secondsSoFar and queues comboSprites[7] as a popup message
    /// before the board rises.
    /// </summary>
    void MoveTableUp()
    {
        if (IsTimeMission())
        {
            secondsSoFar += 15;
            comboSpriteRenderer.sprite = comboSprites[7];
            StartCoroutine("QueueMessage");
        }
        StartCoroutine("AnimateTableUp");
    }
    /// <summary>
    /// Polls every 0.5 s while animator layer 0 is still in "Game tekst iskace", then replays that
    /// state, so a message already showing is not cut off.
    /// </summary>
    IEnumerator QueueMessage()
    {
        while (comboSpriteRenderer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Game tekst iskace"))
        {
            yield return new WaitForSeconds(0.5f);
        }
        comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
        yield return null;
    }

	private void NapraviNovRed()
	{
        // The pattern index wraps modulo brojVrsta. With brojVrsta 9, index 8 is used and then
        // reset to 0.
        string digString = digPrefabs[digRepetition];
        digRepetition = (digRepetition + 1) % brojVrsta;
		// Each column gets one gem at row -1, below the board, set still and falling downward with
		// no path until MoveFieldUp lifts it.
		for(int i =0;i<brojKolona;i++)
		{
            GameObject gemObject = (Instantiate(lopticaObjekat, new Vector3(i, -1, 0), Quaternion.identity)) as GameObject;
			GemScript gems = gemObject.GetComponent<GemScript>();
            gems.transform.parent = lopticeHolder;
			gems.polozajUmatrici = new Vector2(i, -1);
			gems.targetPolozajUmatrici = new Vector2(i, -1);
			gems.cuSeKrecem = false;
			gems.krecemSe = false;
				
			gems.brzinaKretanja = brzinaPada;
			gems.smerKretanja = new Vector2(0, -1);
			gems.Path=null;
			
			// The color is drawn from the first brojRazlBoja enum values. The pattern character at
			// 3*i goes to OfarbajSe with it, so the pattern needs at least 3*brojKolona
			// characters.
			int grandomColor = (int)Gem.RandomEnum<GemColorEnum>(0,brojRazlBoja);
			gems.OfarbajSe(grandomColor, digString[3 * i].ToString());
            if (gems.tipLoptice.gemType == GemTypeEnum.FrozenKillerBomb || gems.tipLoptice.gemType == GemTypeEnum.KillerBomb)
            {
                // For a bomb, the two characters after the column's type character are joined and
                // parsed as a number. Column 2 reads characters 7 and 8, so "0" and "5" give 5.
                // int.Parse throws if they are not digits.
                gems.ActivateBomb(int.Parse(digString[(3 * i) + 1].ToString() + digString[(3 * i) + 2].ToString()));
            }

            if (gems.tipLoptice.gemType == GemTypeEnum.Chameleon)
            {
                gems.ActivateChameleon();
            }
            if (gems.tipLoptice.gemType == GemTypeEnum.Contagious)
            {
                foundContagious = true;
            }

            if (rotateDeadDig && gems.tipLoptice.IsDead())
            {
                // i - 9 is the holder index i + j*9 for j = -1, the same formula AnimirajMrtvu
                // uses. The holder is hidden here, and the animation shows it again.
                Debug.Log("DeadHolder" + (i - 9).ToString());
                GameObject.Find("DeadHolder" + (i - 9).ToString()).GetComponent<Renderer>().enabled = false;
                StartCoroutine(AnimirajMrtvu(i, -1));
                // An edge piece is made only where row 0 above is not dead. Its name "ivica" + i +
                // "-1" is the one AnimirajMrtvu looks up for row -1.
                if (!glavnaMatrica[i, 0].tipLoptice.IsDead())
                {
                    GameObject ivicaObjekat = (Instantiate(donjaIvice, new Vector3(i, 0, 2), Quaternion.identity)) as GameObject;
                    ivicaObjekat.transform.parent = iviceDonjeParent;
                    ivicaObjekat.name = "ivica" + i + "" + (-1);
                }
            }
            gems.MoveFieldUp();

		}
	}

    IEnumerator AnimateTableUp()
    {
        // Rows are raised from the top row (brojVrsta - 1) down to row 0, and the new row is
        // created only after every existing gem has been moved.
        movingUp = true;
        yield return null;
            for (int j = brojVrsta - 1; j >= 0; j--)
            {
                for (int i = 0; i < brojKolona; i++)
                {
                    if (glavnaMatrica[i, j] != null)
                    {
                        if (glavnaMatrica[i, j].tipLoptice.IsDead() && rotateDeadDig)
                        {
                            StartCoroutine(AnimirajMrtvu(i, j));
                        }
                        glavnaMatrica[i, j].MoveFieldUp();
                    }
                }
            }
            NapraviNovRed();
            // The 0.4 s wait lets the movement finish before proveriLance triggers a chain check
            // and movingUp is released.
            yield return new WaitForSeconds(0.4f);
            animatingMovement = false;
            proveriLance = true;
            movingUp = false;
    }

    /// <summary>
    /// Fakes an upward slide. It moves the holder and any edge piece up at 10 units per second
    /// until the holder has risen moveBy. It then puts the holder back, hides it, and shows the
    /// holder one row up (index + 9). For i = 3, j = 2, holder 21 hides and 30 shows.
    /// </summary>
    IEnumerator AnimirajMrtvu(int i, int j)
    {
        yield return null;

        Vector3 stPoz2 = Vector3.zero;
        GameObject ddHldr = GameObject.Find("DeadHolder" + (i + j * 9).ToString());
        GameObject ivicHlp = GameObject.Find("ivica" + i + "" + j);
        Vector3 stPoz = ddHldr.transform.position;
        if (ivicHlp)
        {
            stPoz2 = ivicHlp.transform.position;
        }
        float moveBy = 1f;
        if (j == 8)
        {
            // Row 8 rises only 0.78 units before stopping.
            moveBy = 0.78f;
        }
        float startmov = 0;
        while (stPoz.y + moveBy > ddHldr.transform.position.y)
        {
            // For the new row (j = -1), startmov grows by 10*deltaTime per frame. Once it passes
            // 0.15, the holder hidden in NapraviNovRed is made visible again on each later frame.
            if (j == -1 && startmov > 0.15f)
            {
                GameObject.Find("DeadHolder" + (i - 9).ToString()).GetComponent<Renderer>().enabled = true;
            }
            else
            {
                startmov += Time.deltaTime * 10;
            }
            if (ivicHlp)
            { 
                ivicHlp.transform.Translate(0, Time.deltaTime * 10, 0);
            }
            ddHldr.transform.Translate(0, Time.deltaTime * 10, 0);

            yield return null;
        }
        ddHldr.transform.position = stPoz;
        ddHldr.GetComponent<Renderer>().enabled = false;
        if (ivicHlp)
        {
            // The edge piece ends exactly one unit above its start, regardless of how far the
            // slide overshot. It is renamed to row j+1 so later lookups find it.
            ivicHlp.transform.position = stPoz2 + Vector3.up;
        }

        // The top row has no holder above it, so its visual simply disappears.
        if (j < brojVrsta - 1)
        {
            GameObject.Find("DeadHolder" + (i + (j + 1) * 9).ToString()).GetComponent<Renderer>().enabled = true;
            if (ivicHlp)
            {
                ivicHlp.name = "ivica" + i + "" + (j + 1);
            }
        }
    }



    void EndOfmoveRocket()
    {
        // rocketTurnHelper flips on each call. speedUpRocket grows 0.1 per call, and once it
        // exceeds 1, rocketRate rises by 0.5 and speedUpRocket resets.
        if (rocketRate != 0 && setRocket)
        {
            int counter = 0;
            Vector2 yeah = new Vector2(-1, 9);
            Debug.Log(counter + "###" + rocketRate + "###" + speedUpRocket);
            rocketTurnHelper = !rocketTurnHelper;
            speedUpRocket += .1f;
            List<Vector2> positionsConvert = new List<Vector2>();
            foreach (Vector2 poz in rocketPositions)
            {
                positionsConvert.Add(poz);
            }
            int looper = 0;
            if (speedUpRocket > 1)
            {
                rocketRate += 0.5f;
                speedUpRocket = 0;
            }
            // The target alternates between floor(rocketRate) and the full rocketRate. With
            // rocketRate 1.5, one turn stops at 1 conversion and the next at 2, because counter 1
            // is still below 1.5.
            while (counter < (Mathf.FloorToInt(rocketRate) + ((rocketTurnHelper) ? 0f : (rocketRate - Mathf.FloorToInt(rocketRate))))  ) 
            {
                // Stops when candidates run out or when the pick count exceeds the number of
                // rocketPositions. Every picked position is removed, whether or not it was
                // converted.
                if (looper > rocketPositions.Length)
                {
                    break;
                }
                if (positionsConvert.Count < 1)
                { break; }
                looper++;
                int randomPos = UnityEngine.Random.Range(0, positionsConvert.Count);
                // Only in-grid, non-null, not-marked green cells are converted. (-1, 9) and
                // negative coordinates are skipped.
                if (positionsConvert[randomPos] != yeah && positionsConvert[randomPos].x >-1 && positionsConvert[randomPos].y >-1 && glavnaMatrica[(int)positionsConvert[randomPos].x, (int)positionsConvert[randomPos].y] != null)
                {
                    if (!glavnaMatrica[(int)positionsConvert[randomPos].x, (int)positionsConvert[randomPos].y].markedForDestroy)
                    {
                        if (glavnaMatrica[(int)positionsConvert[randomPos].x, (int)positionsConvert[randomPos].y].tipLoptice.gemType == GemTypeEnum.Green)
                        {
                            glavnaMatrica[(int)positionsConvert[randomPos].x, (int)positionsConvert[randomPos].y].SwitchToRocket();
                            positionsConvert.RemoveAt(randomPos);
                            counter++;
                        }
                        else
                        {
                            positionsConvert.RemoveAt(randomPos);
                        }
                    }
                    else
                    {
                        positionsConvert.RemoveAt(randomPos);
                    }
                }
                else
                {
                    positionsConvert.RemoveAt(randomPos);
                }
            }
        }
        // These flags are set even when no rockets are placed, so the next chain check, move check
        // and fall always proceed.
        setRocket = false;
        checkForMoves = true;
        Debug.Log("check");
        proveriLance = true;
        readyToFall = true;
    }

    /// <summary>
    /// foreach visits every cell of the 2D array, nulls included, so brojac counts all cells. For
    /// each live chameleon, the flash moves 2 units along -z, one frame passes, and then 10
    /// particles are emitted.
    /// </summary>
    IEnumerator OznaciCharmeleon()
    {
        int brojac = 0;
        foreach(GemScript gem in glavnaMatrica)
        {
            brojac++;
            if (gem != null && !gem.markedForDestroy && gem.tipLoptice.gemType == GemTypeEnum.Chameleon)
            {
                Debug.Log(111);
                bljesakKameleon.transform.position = gem.transform.position - (Vector3.forward * 2);
                yield return null;
                bljesakKameleon.Emit(10);
                yield return null;
            }
        }
        Debug.Log(brojac);
        yield return null;
    }
    private void MoveMalog()
    {
        Debug.Log(111111);
        // Resets the named child's rotation to zero and sets its local position.
        GameObject.Find("holder za animaciju").transform.FindChild("MALECKI HOLDER4").rotation = Quaternion.Euler(0, 0, 0);
        GameObject.Find("holder za animaciju").transform.FindChild("MALECKI HOLDER4").localPosition = new Vector3(0.753111f, 0.753111f, 0.753111f);
    }
    void HideEndContinue()
    {
           // Disables the colliders before the renderers, so the continue and end buttons cannot
           // be clicked while the masks play their exit animation.
           GameObject.Find("ContinueButton").GetComponent<Collider>().enabled = false;
            GameObject.Find("EndButton").GetComponent<Collider>().enabled = false;

            GameObject.Find("ContinueButton").GetComponent<Renderer>().enabled = false;
            GameObject.Find("EndButton").GetComponent<Renderer>().enabled = false;
            GameObject.Find("ContinuePriceText").GetComponent<Renderer>().enabled = false;
            GameObject.Find("ContinueText").GetComponent<Renderer>().enabled = false;
            GameObject.Find("endText").GetComponent<Renderer>().enabled = false;
            GameObject.Find("outOfMovesText").GetComponent<Renderer>().enabled = false;
            GameObject.Find("longOutOfMovesText").GetComponent<Renderer>().enabled = false;
   
            GameObject.Find("dodaci novi_3").GetComponent<Renderer>().enabled = false;

            GameObject.Find("maska druga").Animator().Play("Maska fail odlazi");
            GameObject.Find("maska prva").Animator().Play("Maska fail odlazi");
    }

    /// <summary>
    /// numb chooses one of three effect objects per direction, so up to three blasts can play at
    /// once. Any other value plays nothing. The parent's speed grows with distance past grL. The
    /// child's speed is 180 - 22.5*(8 - grD + coordinate). Horizontal uses x and vertical uses y.
    /// With x = 3, grL = 0 and grD = 8, the parent gets 67.5 and the child 112.5.
    /// </summary>
    private void PlayRowOrColumnBlast(Vector2 poz, int grL, int grD, bool horizontal, int numb)
    {
        if (horizontal)
        {
            switch (numb)
            {
                case 1:
                    bljesakHorizontalna1.transform.position = new Vector3(poz.x, poz.y, 0);
                    bljesakHorizontalna1.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed = 180 - 22.5f * (8 - grD + poz.x);
                    bljesakHorizontalna1.GetComponent<ParticleSystem>().startSpeed = 22.5f * ((poz.x - grL));
                    bljesakHorizontalna1.GetComponent<ParticleSystem>().Play();
                    break;
                case 2:
                    bljesakHorizontalna2.transform.position = new Vector3(poz.x, poz.y, 0);
                    bljesakHorizontalna2.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed = 180 - 22.5f * (8 - grD + poz.x);
                    bljesakHorizontalna2.GetComponent<ParticleSystem>().startSpeed = 22.5f * (( poz.x - grL));
                    bljesakHorizontalna2.GetComponent<ParticleSystem>().Play();
                    break;
                case 3:
                    bljesakHorizontalna3.transform.position = new Vector3(poz.x, poz.y, 0);
                    bljesakHorizontalna3.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed = 180 - 22.5f * (8 - grD + poz.x);
                    bljesakHorizontalna3.GetComponent<ParticleSystem>().startSpeed = 22.5f * (( poz.x - grL));
                    bljesakHorizontalna3.GetComponent<ParticleSystem>().Play();
                    break;
            }
        }
        else
        {
            switch (numb)
            {
                case 1:
                    bljesakVertikalna1.transform.position = new Vector3(poz.x, poz.y, 0);
                    bljesakVertikalna1.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed = 180 - 22.5f * (8 - grD + poz.y);
                    bljesakVertikalna1.GetComponent<ParticleSystem>().startSpeed = 22.5f * ((poz.y - grL));
                    bljesakVertikalna1.GetComponent<ParticleSystem>().Play();
                    break;
                case 2:
                    bljesakVertikalna2.transform.position = new Vector3(poz.x, poz.y, 0);
                    bljesakVertikalna2.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed = 180 - 22.5f * (8 - grD + poz.y);
                    bljesakVertikalna2.GetComponent<ParticleSystem>().startSpeed = 22.5f * (( poz.y - grL));
                    bljesakVertikalna2.GetComponent<ParticleSystem>().Play();
                    break;
                case 3:
                    bljesakVertikalna3.transform.position = new Vector3(poz.x, poz.y, 0);
                    bljesakVertikalna3.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed = 180 - 22.5f * (8 - grD + poz.y);
                    bljesakVertikalna3.GetComponent<ParticleSystem>().startSpeed = 22.5f * ((poz.y - grL));
                    bljesakVertikalna3.GetComponent<ParticleSystem>().Play();
                    break;
            }
        }
    }
}
