/*
 * In scene index 0, gives the first two children's sprite renderers sorting order -1.
 */
using UnityEngine;

public class EdgesScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
		if(Application.loadedLevel == 0)
		{
			transform.GetChild(0).SpriteRenderer().sortingOrder = -1;
			transform.GetChild(1).SpriteRenderer().sortingOrder = -1;
		}
	}
}
