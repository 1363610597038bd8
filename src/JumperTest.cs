/*
 * After a one-second wait, moves this object from its start position to a fixed point at z -1
 * along a straight line raised by a sine arc, one step per frame.
 */
using UnityEngine;
using System.Collections;

public class JumperTest : MonoBehaviour {

    Vector3 targetPoz = new Vector3(0, 0, -1);

    // Use this for initialization
    void Start () {
        StartCoroutine("Jumper");
    }

    IEnumerator Jumper() {
        yield return new WaitForSeconds(1);

        Vector3 startPoz = transform.position;

        float distanceX = Mathf.Abs(startPoz.x - targetPoz.x);
        float distanceY = Mathf.Abs(startPoz.y - targetPoz.y);

        // The arc peak grows with both distances; for example, dx 2 and dy 1 give 1 * 0.3 = 0.3.
        float yMax = 1f * (distanceX * 0.5f) * (distanceY * 0.3f);
        float timer = .01f;
        float speed = 2.5f;
        while (timer <= 1.0f)
        {
            float extraValue = timer * yMax;

            if (startPoz.y > targetPoz.y) { extraValue = 1; }

            float height = Mathf.Sin(Mathf.PI * timer) * extraValue;

            transform.position = Vector3.Lerp(startPoz, targetPoz, timer) + Vector3.up * height;
            // Dividing by speed stretches the whole path to about 2.5 seconds.
            timer += Time.deltaTime / speed;
            yield return null;
        }
        yield return null;
    }
}
