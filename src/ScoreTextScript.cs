using UnityEngine;

// The score pop-up. InGameManager enables it on a fresh copy of the points text; the text then
// floats up for a second and is removed.
public class ScoreTextScript : MonoBehaviour
{
	private float vreme = 0f;

	void Update()
	{
		vreme += Time.deltaTime;
		transform.root.position += Vector3.up * Time.deltaTime;
		if (vreme > 1f)
		{
			Destroy(transform.root.gameObject);
		}
	}
}
