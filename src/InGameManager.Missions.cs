/*
 * Drives the mission-specific visuals and scene flow of a level. The balance scale animation is
 * stepped toward a target time taken from two sums, and drill armour pieces fall off or come back
 * with dig progress. Mission-type checks test the level's type flags. Stone flash particles drain
 * a shared position list in one flag-guarded coroutine. Loading tiles animate in before a scene
 * loads, and out in random order.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public partial class InGameManager : MonoBehaviour {
	
	/// <summary>
	/// Each frame this moves the clip's normalizedTime 0.01 toward targetTime until it is within
	/// 0.01, then snaps to it exactly. isBalanceRunning stops DodajUTeglu from starting a second
	/// copy while one is running.
	/// </summary>
	IEnumerator BalanceAnimC()
	{
		yield return null;
		if(balance.activeSelf)
		{
			isBalanceRunning = true;
			float step = 0.01f;
			while(Mathf.Abs(balanceAnim.GetComponent<Animation>()["Vaga se krece"].normalizedTime - targetTime) > 0.01f)
			{
				if(Mathf.Sign(balanceAnim.GetComponent<Animation>()["Vaga se krece"].normalizedTime - targetTime) < 0)
					step = -0.01f;
				else
					step = 0.01f;

				balanceAnim.GetComponent<Animation>()["Vaga se krece"].normalizedTime -= step;
				balanceAnim.GetComponent<Animation>().Play("Vaga se krece");

				yield return null;
			}

			balanceAnim.GetComponent<Animation>()["Vaga se krece"].normalizedTime = targetTime;
			balanceAnim.GetComponent<Animation>().Play("Vaga se krece");
			isBalanceRunning = false;
		}
	}
	
	IEnumerator ResetDrill()
	{
		yield return new WaitForSeconds(1f);
		// Walks the eight armour children from last to first, 0.3 s apart. For each child whose
		// sprite is hidden, it plays "Armor otpada" backwards from its end.
		for(int i = 7; i>=0; i --)
		{
			if(!dig.transform.GetChild(i).GetChild(0).SpriteRenderer().enabled)
			{
				dig.transform.GetChild(i).GetChild(0).GetComponent<Animation>()["Armor otpada"].speed = -1;
				dig.transform.GetChild(i).GetChild(0).GetComponent<Animation>()["Armor otpada"].normalizedTime = 1f;
				dig.transform.GetChild(i).GetChild(0).GetComponent<Animation>().Play("Armor otpada");
			}
			yield return new WaitForSeconds(0.3f);
		}
	}
	
	IEnumerator AnimDrill()
	{	
		yield return null;
		// This is the fraction of digging done. For example, digLevel 10 and currentDigLevel 4
		// give 0.6; times 8 and floored, that is 4, so only child index 3 plays, and only if its
		// sprite is still shown.
		float targetTimeDrill = (float)(digLevel - currentDigLevel) / (float)digLevel;
		int vred = Mathf.FloorToInt(targetTimeDrill*8f);
		if(vred > 0 && dig.transform.GetChild(vred-1).GetChild(0).SpriteRenderer().enabled)
		{
			dig.transform.GetChild(vred-1).GetChild(0).GetComponent<Animation>()["Armor otpada"].speed = 1;
			dig.transform.GetChild(vred-1).GetChild(0).GetComponent<Animation>()["Armor otpada"].normalizedTime = 0;
			dig.transform.GetChild(vred-1).GetChild(0).GetComponent<Animation>().Play("Armor otpada");
		}
	}
	
	
	void DodajUTeglu()
	{
		if(LevelTypeContains(GameTypes.BalanceTime) || LevelTypeContains(GameTypes.BalanceTurns))
		{
			if(balance.activeSelf)
			{
				balanceAnim.transform.parent.GetComponent<Animation>().Play();
			}
			
			int firstSum = scaleFirstSum();
			int secondSum = scaleSecondSum();
			
			// Example: maxBalanceGap 20 with sums 20 and 30 gives 0.5, halved to 0.25, so
			// targetTime is 0.25. Equal sums give 0.5, and the clamp keeps the result within 0 to
			// 1.
			float difference = Mathf.Clamp((secondSum - firstSum)/(float)maxBalanceGap, -1, 1);
			difference /= 2;
			targetTime = 0.5f-difference;
			if(!isBalanceRunning)
				StartCoroutine("BalanceAnimC");
		}
		else
		{
			// This is the share still left to collect; it scales both the holder's height and the
			// texture's vertical tiling.
			float energijaProcenat = (totalCollect - totalSoFar)/(float)totalCollect;
			if (collectPunjenje.activeSelf)
			{
				GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1.130062f,   energijaProcenat, 1);
				GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2 (1, energijaProcenat);
			}
		}
		
	}
	
	public bool IsTimeMission()
	{
	
		// Returns true whenever none of the seven turn types is set, including for a level with
		// none of the listed types.
		if(LevelTypeContains(GameTypes.DigTurns) || LevelTypeContains(GameTypes.BalanceTurns) || LevelTypeContains(GameTypes.BringDownTurns) || LevelTypeContains(GameTypes.CollectTurns) || LevelTypeContains(GameTypes.JellyTurns) || LevelTypeContains(GameTypes.PointsTurns) || LevelTypeContains(GameTypes.RocketTurns))
			return false;

		return true;
	}
	public bool IsTurnMission()
	{
		if(LevelTypeContains(GameTypes.DigTurns) || LevelTypeContains(GameTypes.BalanceTurns) | LevelTypeContains(GameTypes.BringDownTurns) || LevelTypeContains(GameTypes.CollectTurns) || LevelTypeContains(GameTypes.JellyTurns) || LevelTypeContains(GameTypes.PointsTurns) || LevelTypeContains(GameTypes.RocketTurns))
			return true;

		return false;		
	}
	
	bool IsDigMission()
	{
		if(LevelTypeContains(GameTypes.DigTime) || LevelTypeContains(GameTypes.DigTurns))
			return true;
		return false;
	}
	public void AnimatorControlerZaKamen()
	{
	// The flag keeps a single CoroutineStone draining pozicijeZaKamenPartikle, so repeated calls
	// only add work to the running one.
	if(!isCorutineRunning)
	{
		isCorutineRunning = true;
		StartCoroutine("CoroutineStone");	
	}
	}
	
	
	IEnumerator CoroutineStone()
	{
		yield return null;
		while(pozicijeZaKamenPartikle.Count >0)
		{
			// A frame passes between moving the particle system and playing it, and the position
			// is removed only after Play.
			bljesakKamenPuca.transform.position = pozicijeZaKamenPartikle[0];
			yield return null;
			bljesakKamenPuca.Play();
			pozicijeZaKamenPartikle.RemoveAt(0);
		
			yield return new WaitForSeconds(0.001f);
		}
		isCorutineRunning = false;
	}
	IEnumerator LoadingAnimacijaIzlaz()
	{
		if(SoundManager.soundOn)
			GameObject.Find("soundLoadingOdlazi").GetComponent<AudioSource>().Play();

		GameObject loading = GameObject.Find("LOADING");
		List<int> nizKraj = new List<int>();
		for(int i = 0; i < loading.transform.childCount; i++)
		{
			// Holds the suffixes 1 to childCount; each pass below draws one and removes it, so
			// every holder plays exactly once in random order.
			nizKraj.Add(i+1);
		}

		yield return new WaitForSeconds(1);

		for(int i = 0; i < loading.transform.childCount; i++)
		{
			int range = UnityEngine.Random.Range(0, nizKraj.Count);
			int val = nizKraj[range];
			nizKraj.RemoveAt(range);
		loading.transform.FindChild("Holder kockica loading" + val).GetComponentInChildren<Animation>().Play("Loading se sklanja");
		yield return new WaitForSeconds(0.01f);

		}
		yield return new WaitForSeconds(2);

	}

	IEnumerator LoadingAnimacijaPojavljivanje(int x)
	{
		if(SoundManager.soundOn)
			GameObject.Find("soundLoading").GetComponent<AudioSource>().Play();
		// Stopped so the exit sequence does not keep playing tiles over the appearing ones.
		StopCoroutine("LoadingAnimacijaIzlaz");
		GameObject loading = GameObject.Find("LOADING");
		
		GameObject.DontDestroyOnLoad(GameObject.Find("Camera"));
		
		yield return new WaitForSeconds(0.2f);
		
		for(int i = 0; i < loading.transform.childCount; i++)
		{
		loading.transform.FindChild("Holder kockica loading" + (i+1)).GetComponentInChildren<Animation>().Play("Loading se pojavljuje2");
		yield return new WaitForSeconds(0.04f);
		}
		
		yield return new WaitForSeconds(0.5f);
		// x of 2 reloads GameScene; any other value loads the map scene.
		if(x != 2)
			Application.LoadLevel("MAPA scena");
		else
			Application.LoadLevel("GameScene");
	}




	void Intro2Wait()
	{
		GameObject.Find("Intro2(Clone)").Animator().Play("Intro izlaz");

		bool jesteTutorial = false;
		// A tutorial applies only to first-world levels below 7 with startStars of 1 and no saved
		// tutorial key; in that case SetInfo is skipped.
		if(startStars == 1 && LoadWorld == 1 && LoadLevel < 7 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
			jesteTutorial = true;
		if(!jesteTutorial)
			SetInfo();	
	}
	
	
	

}
