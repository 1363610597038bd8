/*
 * Deactivates this GameObject on Start only when the Android flag is set.
 */
using UnityEngine;

public class DisablePlatform : MonoBehaviour {

    public bool WP8;
    public bool Metro;
    public bool Android;
    public bool iOS;
    public bool Web;

    void Start()
    {
        if (Android)
            gameObject.SetActive(false);
    }
}
