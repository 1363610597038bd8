/*
 * Holds inspector settings for a world and level to test.
 */
using UnityEngine;

public class TestLevel : MonoBehaviour {

    public bool useScript;
    public int levelToTest=1;
    public int worldToTest=1;

    void Awake () {
		
	}
}
