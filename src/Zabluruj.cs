/*
 * Five seconds after Start, turns on the Blur component and raises its blur size from 0 by 0.1
 * each frame until it reaches 4.
 */
using UnityEngine;
using System.Collections;

public class Zabluruj : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Invoke( "blurko", 5 );
	}

    void blurko() {
        GetComponent<Blur>().enabled = true;
        StartCoroutine("AnimateBlur");
    }

    IEnumerator AnimateBlur()
    {
        float v = 0;
        while (v < 4)
        {
            GetComponent<Blur>().blurSize = v;
            v += 0.1f;
            yield return new WaitForEndOfFrame();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
