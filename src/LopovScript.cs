/*
 * Drives the thief's idle variations: each addToIdle call advances a counter that picks a plain
 * idle sound, a lean-right pose or an annoyed pose, and backtoIdle returns the body, face parts
 * and shadow to their idle clips.
 */
using UnityEngine;

public class LopovScript : MonoBehaviour {

	/// <summary>
	/// Ranges 0 to 5 between calls; the sixth call sets it back to 0.
	/// </summary>
	public int idleCounte=0;

	// Use this for initialization
	void Start () {
	
	}

	void addToIdle()
	{
		idleCounte ++;
		// Example: calls one and two only play the idle sound, the third leans, four and five play
		// the sound, the sixth shows annoyance and resets, so the seventh acts like the first.
		if(idleCounte == 3)
		{
			if (SoundManager.soundOn) GameObject.Find("soundLopovNaginje").GetComponent<AudioSource>().Play();
			transform.Animator().Play("Lopov naginjanje na desno 2");
			// Each hand is reached by three first-child steps under its upper arm, so reordering
			// that hierarchy breaks these lookups.
			transform.FindChild ("Stomak").FindChild("Grudi").FindChild ("Nadlaktica Desna").GetChild(0).GetChild(0).GetChild (0).Animator().Play("Saka Desna idle");
			transform.FindChild ("Stomak").FindChild("Grudi").FindChild ("Nadlaktica Leva").GetChild(0).GetChild(0).GetChild (0).Animator().Play("Sala leva idle");
			transform.FindChild ("Stomak").FindChild("Vrat").GetChild(0).FindChild("Oci").Animator().Play("Oci naginje se na desno");
			transform.FindChild ("Stomak").FindChild("Vrat").GetChild(0).FindChild("Usta").Animator().Play("USTA 1");
			GameObject.Find("Senka Lopov").Animator().Play("Senka Lopov Idle");
		}else if(idleCounte == 6)
		{
			if (SoundManager.soundOn) GameObject.Find("soundLopovLjutPokazuje").GetComponent<AudioSource>().Play();
			transform.Animator().Play("Lopov Nerviranje");
			transform.FindChild ("Stomak").FindChild("Grudi").FindChild ("Nadlaktica Desna").GetChild(0).GetChild(0).GetChild (0).Animator().Play("Saka Desna Nerviranje");
			transform.FindChild ("Stomak").FindChild("Grudi").FindChild ("Nadlaktica Leva").GetChild(0).GetChild(0).GetChild (0).Animator().Play("Saka leva Nerviranje");
			transform.FindChild ("Stomak").FindChild("Vrat").GetChild(0).FindChild("Oci").Animator().Play("Oci Nerviranje");
			transform.FindChild ("Stomak").FindChild("Vrat").GetChild(0).FindChild("Usta").Animator().Play("Usta Nerviranje");
			GameObject.Find("Senka Lopov").Animator().Play("Senka Lopov Intro Nerviranje");
			idleCounte = 0;
		}else
		{
			if (SoundManager.soundOn) GameObject.Find("soundLopovIdle").GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Leaves idleCounte untouched, so the lean and annoyed cycle continues from its current count.
	/// </summary>
	void backtoIdle()
	{
		if (SoundManager.soundOn) GameObject.Find("soundLopovIdle").GetComponent<AudioSource>().Play();
		transform.Animator().Play("Novi LOPOV TEST !");
		transform.FindChild ("Stomak").FindChild("Grudi").FindChild ("Nadlaktica Desna").GetChild(0).GetChild(0).GetChild (0).Animator().Play("Saka Desna idle");
		transform.FindChild ("Stomak").FindChild("Grudi").FindChild ("Nadlaktica Leva").GetChild(0).GetChild(0).GetChild (0).Animator().Play("Sala leva idle");
		transform.FindChild ("Stomak").FindChild("Vrat").GetChild(0).FindChild("Oci").Animator().Play("Oci Idle");
		transform.FindChild ("Stomak").FindChild("Vrat").GetChild(0).FindChild("Usta").Animator().Play("USTA 1");
		GameObject.Find("Senka Lopov").Animator().Play("Senka Lopov Idle");
	}
}
