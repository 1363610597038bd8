using UnityEngine;

/// <summary>
/// Made once from the start screen's prefab and kept across scenes; the screens read and toggle
/// the two switches.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static bool soundOn = true;
	public static bool musicOn = true;

	void Awake () {
		name = "SoundManager";
		DontDestroyOnLoad(gameObject);
	}
}
