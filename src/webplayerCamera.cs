using UnityEngine;

public class webplayerCamera : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        // Disables its own object on load, so this camera never renders.
        gameObject.SetActive(false);
    }
}
