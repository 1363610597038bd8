// Stand-in for the Zenvirix CMS (cross-promotion and ads shown at named moments of the game): it
// shows nothing. The "Exit" action, which the game leaves to the CMS to finish, quits the app.
// One instance, kept across scenes.
using UnityEngine;

public class ZenvirixCMS : MonoBehaviour
{
	public static ZenvirixCMS Instance;

	void Awake()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void StartCMSAction(string action)
	{
		Debug.Log("ZenvirixCMS: " + action);
		if (action == "Exit")
			Application.Quit();
	}
}
