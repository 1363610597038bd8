// Stand-in for the Zenvirix native binding: Flurry analytics events are printed; in-app billing
// answers unpaid (nothing is bought or restored). Only a test's own call to CompletePurchase(sku)
// completes the pending sendInApp; the item then reaches the screen's AnimInApp(sku), as the
// store's answer would: InGameManager on "_Root_" in GameScene, otherwise the main camera's script.
using UnityEngine;

public static class ZenvirixBinding
{
	static string pending;

	public static void FlurryAnalyticsEvent(string eventName, string[] keys, string[] values)
	{
		string text = "Flurry event: " + eventName;
		for (int i = 0; i < keys.Length; i++)
			text += " " + keys[i] + "=" + values[i];
		Debug.Log(text);
	}

	public static void sendInApp(string action, string item)
	{
		pending = item;
		Debug.Log("ZenvirixBinding.sendInApp: " + action + " " + item + " (unpaid)");
	}

	// sku: the item bought, or for "Restore" an item the store gives back (e.g. "Levels")
	public static void CompletePurchase(string sku)
	{
		if (pending == null)
			return;
		pending = null;
		GameObject screen = Application.loadedLevelName == "GameScene" ? GameObject.Find("_Root_") : Camera.main.gameObject;
		screen.SendMessage("AnimInApp", sku);
	}
}
