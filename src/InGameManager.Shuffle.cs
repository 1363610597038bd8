/*
 * Shuffles the board as a coroutine: it blocks moves, plays the shuffle sound and animations, then
 * lifts every shufflable piece out of glavnaMatrica and puts the same pieces back into the freed
 * cells in random order. The shuffling flag stops a second shuffle from starting, and endOfGame is
 * checked after each wait so a finished game ends it early. Once all moving pieces settle, it
 * checks for available moves and then allows input again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;

public partial class InGameManager : MonoBehaviour
{
	/// <summary>
	/// Pairs a count with a gem color and a collect type; it is serializable so Unity can show it
	/// in the Inspector.
	/// </summary>
	[Serializable]
	public struct CandyForCollecting
	{
		public int number;
		public GemColorEnum boja;
		public CollectTypeEnum tip;
	}

	
	IEnumerator Shuffle()
	{
		if (restarting || shuffling)
			yield break;

		if (endOfGame)
		{
			yield break;
		}
		shufflingStart = Time.time;
		shuffling = true;

		if (SoundManager.soundOn)
		{
			GameObject.Find("soundShuffle").GetComponent<AudioSource>().Play();
		}

		potezDozvoljen = false;
		comboSpriteRenderer.sprite = comboSprites[4];
		comboSpriteRenderer.GetComponent<Animator>().Play("Winner tekst");

		GameObject.Find("Shuffler_0").Animator().StopPlayback();
		GameObject.Find("Shuffler_0").Animator().Play("Shuffle izlazi");

		// (-1,-1) means that no piece is playing a hint animation; any such animation is stopped
		// and the marker reset before pieces are moved.
		if (animirana1 != Vector2.one * -1)
		{
			glavnaMatrica[(int)animirana1.x, (int)animirana1.y].StopAnimTip();
			animirana1 = Vector2.one * -1;
		}

		if (animirana2 != Vector2.one * -1)
		{
			glavnaMatrica[(int)animirana2.x, (int)animirana2.y].StopAnimTip();
			animirana2 = Vector2.one * -1;
		}

		potezDozvoljen = false;
		yield return new WaitForSeconds(0.3f);

		if (endOfGame)
		{
			potezDozvoljen = true;
			yield break;
		}

		listaZaShuffle = new List<GemScript>();
		pozicijeZaShuffle = new List<Vector2>();

		for (int i = 0; i < brojKolona; i++)
		{
			for (int j = 0; j < brojVrsta; j++)
			{
				if (glavnaMatrica[i, j] != null && !glavnaMatrica[i, j].markedForDestroy)
				{
					// Only plain, special, bomb and chameleon pieces are shuffled; other types and
					// pieces flagged dontShuffle keep their cells.
					if (glavnaMatrica[i, j].tipLoptice.GemType == GemTypeEnum.NonSpecial || glavnaMatrica[i, j].tipLoptice.GemType == GemTypeEnum.SpecialSuper ||
						glavnaMatrica[i, j].tipLoptice.GemType == GemTypeEnum.Bomb || glavnaMatrica[i, j].tipLoptice.GemType == GemTypeEnum.SpecialHorizontal ||
						glavnaMatrica[i, j].tipLoptice.GemType == GemTypeEnum.SpecialVertical || glavnaMatrica[i, j].tipLoptice.GemType == GemTypeEnum.Chameleon)
					{
						if (!glavnaMatrica[i, j].dontShuffle)
						{
							pozicijeZaShuffle.Add(new Vector2(i, j));
							listaZaShuffle.Add(glavnaMatrica[i, j]);
							glavnaMatrica[i, j].MoveOut();
							glavnaMatrica[i, j] = null;
						}
					}
				}
			}
		}

		// Waits for the move-out animation to finish before the cells are refilled.
		yield return new WaitForSeconds(1.1f);

		if (endOfGame)
		{
			potezDozvoljen = true;
			yield break;
		}
		foreach (Vector2 poz in pozicijeZaShuffle)
		{
			// Each freed cell takes one random piece, and that piece is removed from the list.
			// Both lists have the same length, so the pieces form a random permutation of their
			// old cells.
			int rnd = UnityEngine.Random.Range(0, listaZaShuffle.Count);
			glavnaMatrica[(int)poz.x, (int)poz.y] = listaZaShuffle[rnd];
			glavnaMatrica[(int)poz.x, (int)poz.y].polozajUmatrici = poz;
			glavnaMatrica[(int)poz.x, (int)poz.y].targetPolozajUmatrici = poz;
			listaZaShuffle.RemoveAt(rnd);

			if (glavnaMatrica[(int)poz.x, (int)poz.y] != null && !glavnaMatrica[(int)poz.x, (int)poz.y].markedForDestroy)
			{
				glavnaMatrica[(int)poz.x, (int)poz.y].MoveBack();
			}
		}
		

		// Waits until no pieces are moving, so the move check sees the final board.
		while (brojLopticaKojeSeKrecu.Count > 0)
		{
			yield return null;
		}

		shuffling = false;
		shufflingStart = 0;

		// When moves exist, proveriLance is set and idle goes back to 0; otherwise only input is
		// re-enabled.
		if (checkForAvaiableMoves())
		{
			proveriLance = true;
			idle = 0;
		}

		potezDozvoljen = true;
	}
}
