/*
 * Keeps the intro object alive across scene loads and handles its exit events.
 */
using UnityEngine;

public class IntroAnimationManager : MonoBehaviour {
	public static int brojac = 0;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		if (!name.Contains("Intro2"))
		{
			name = "Intro 1";
		}
		GetComponent<Renderer>().material.renderQueue = 3000;
	}

	void funkOdlazi()
	{
		if (Application.loadedLevelName == "GameScene")
		{
			// brojac counts reloads of GameScene. At ten or more, with no Rate key saved, the rate
			// screen is shown instead and the count restarts.
			if (brojac >= 10 && !PlayerPrefs.HasKey("Rate"))
			{
				GameObject.Find("RateScreen").Animator().Play("Inapp izlazi");
				brojac = 0;
			}
			else
			{
				brojac++;
				InGameManager.NextLevel = true;
				Application.LoadLevel("GameScene");
			}
		}
	}

	void OdlaziAnim()
	{
		if (SoundManager.soundOn)
		{
			GameObject.Find("soundIntroOdlazi").GetComponent<AudioSource>().Play();
		}
	}
}
