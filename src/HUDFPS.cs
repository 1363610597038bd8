/*
 * Shows an averaged frame rate on the attached GUIText. Every updateInterval seconds it writes the
 * mean, coloured red below 15, yellow below 25 and green otherwise.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	
	void Start()
	{
		timeleft = updateInterval;		
		GetComponent<GUIText>().fontSize = Screen.height / 20;
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// At 60 frames per second with a time scale of 1, each frame adds 60.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if (timeleft <= 0.0)
		{
			float fps = accum / frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			GetComponent<GUIText>().text = format;
			
			if (fps < 15) {	
				GetComponent<GUIText>().material.color = Color.red;
			} else {
				if (fps < 25) {
					GetComponent<GUIText>().material.color = Color.yellow;
				} else {
					GetComponent<GUIText>().material.color = Color.green;
				}
			}
			//ostalo
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
