/*
 * Shows text messages by replaying an animation and setting a text mesh, both found under the
 * first child; Start stores the instance in the static Show field for callers elsewhere. Each
 * queued message waits until the message animation state has ended before it plays.
 */
using UnityEngine;
using System.Collections;
using System.Net;

public class SystemMessaging : MonoBehaviour {

    TextMesh systemText;
    Animator systemAnimator;

    public static SystemMessaging Show;

    // Use this for initialization
    void Start () {
        Show = this;
        systemText = transform.GetChild(0).GetChild(0).TextMesh();
        systemAnimator = transform.GetChild(0).Animator();
    }

    public void RegularMessage(string msgText) {
        StartCoroutine(QueueMessage(msgText));
    }

    /// <summary>
    /// Returns true only when a stream to the fixed address opens; any exception gives false.
    /// </summary>
    public static bool CheckForInternetConnection() {
        try {
            using (var client = new WebClient())
            using (var stream = client.OpenRead("https://games.example/JewelMania/"))
                return true;
        } catch {
            return false;
        }
    }

    IEnumerator QueueMessage(string msg) {
        while(systemAnimator.GetCurrentAnimatorStateInfo(0).IsName("SystemMesage")) {
            yield return new WaitForSeconds(0.5f);
        }

        systemAnimator.Play("SystemMesage");
        systemText.text = msg;
        systemText.AdjustFontSize(false, true, true, false);

        yield return null;
    }
}
