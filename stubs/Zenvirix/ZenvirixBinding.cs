// Stand-in for the Zenvirix native binding: Flurry analytics events are printed; in-app billing
// answers unpaid (nothing is bought, restored or called back).
using UnityEngine;

public static class ZenvirixBinding
{
	public static void FlurryAnalyticsEvent(string eventName, string[] keys, string[] values)
	{
		string text = "Flurry event: " + eventName;
		for (int i = 0; i < keys.Length; i++)
			text += " " + keys[i] + "=" + values[i];
		Debug.Log(text);
	}

	public static void sendInApp(string action, string item)
	{
		Debug.Log("ZenvirixBinding.sendInApp: " + action + " " + item + " (unpaid)");
	}
}
