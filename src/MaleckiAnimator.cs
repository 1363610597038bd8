/*
 * Animation helpers for a small character: counted idle variations, idle resets limited to two
 * scenes, freezing, self-removal and an eating sound.
 */
using UnityEngine;

public class MaleckiAnimator : MonoBehaviour {

	public int idleCounter;

	public bool animate = true;

	void kill () {
		Destroy(transform.parent.gameObject);
	}

	void idleDodavanje()
	{
		idleCounter ++;
		if(idleCounter == 3)
		{
			// Random.Range with ints returns 0 to 99, so 49 of 100 values pick the blink.
			if(Random.Range(0, 100)>50)
				GetComponent<Animator>().Play("Malecki trepnuo");
			else
				GetComponent<Animator>().Play("Malecki gledagore");
			idleCounter = 0;
		}
	}

	void resetIdle()
	{
		if(!animate)
			return;
		// In other scenes the current clip and counter are kept.
		if(Application.loadedLevelName == "GameScene" || Application.loadedLevelName == "Intro")
		{
			idleCounter = 0;
			GetComponent<Animator>().Play("Malecki idle");
		}
	}

	void endAnimator()
	{
		GetComponent<Animator>().speed = 0;
	}

	void playSound()
	{
		if(Application.loadedLevelName=="Intro" && SoundManager.soundOn && !StartScreenScript.stopJede)
			GameObject.Find("soundMaliJede").GetComponent<AudioSource>().Play();
	}

}
