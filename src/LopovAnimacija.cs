/*
 * Handlers that switch on a thief stage object held by the InGameManager on _Root_, with a sound
 * when SoundManager.soundOn is set, then start ugasi to hide this object a frame later.
 */
using UnityEngine;
using System.Collections;

public class LopovAnimacija : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void PustiLopov2()
	{
		if(SoundManager.soundOn)
			GameObject.Find("soundLopovKlize").GetComponent<AudioSource>().Play ();
		GameObject.Find("_Root_").GetComponent<InGameManager>().Lopov2.SetActive(true);
		GameObject.Find("_Root_").GetComponent<InGameManager>().dim.SetActive(true);
		StartCoroutine("ugasi");
	}

	/// <summary>
	/// The yield moves deactivation to the next frame instead of doing it inside the calling
	/// handler.
	/// </summary>
	IEnumerator ugasi()
	{
		yield return null;
		gameObject.SetActive(false);
	}

	void ugasiodlozen()
	{
		StartCoroutine("ugasi");
	}

	void PustiLopov3()
	{
		// At game end the stage stays hidden, but this object is still deactivated.
		if(!InGameManager.endOfGame)
			GameObject.Find("_Root_").GetComponent<InGameManager>().Lopov3.SetActive(true);
		StartCoroutine("ugasi");
	}

	void PustiLopov5()
	{
		if(SoundManager.soundOn)
			GameObject.Find("soundLopovBezi").GetComponent<AudioSource>().Play ();
		GameObject.Find("_Root_").GetComponent<InGameManager>().Lopov5.SetActive(true);
		GameObject.Find("_Root_").GetComponent<InGameManager>().dim2.SetActive(true);
		StartCoroutine("ugasi");
	}

	void PustDimBezanje()
	{
		StartCoroutine("ugasi");
	}
}
