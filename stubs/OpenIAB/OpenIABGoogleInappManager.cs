// Stand-in for the OpenIAB (Google Play) in-app billing manager: MakePurchase starts a purchase
// that stays unpaid. Only a test's own call to CompletePurchase() completes it; the purchase then
// reaches the screen's AnimInApp(sku), as the store's answer would: InGameManager on "_Root_" in
// GameScene, otherwise the main camera's script. One instance, kept across scenes.
using System.Collections.Generic;
using UnityEngine;

public class OpenIABGoogleInappManager : MonoBehaviour
{
	public static OpenIABGoogleInappManager activeObject;

	static readonly Dictionary<int, string> skus = new Dictionary<int, string> {
		{ 600, "jewelsmall" }, { 1800, "jewelmedium" }, { 4200, "jewellarge" },
		{ 8500, "jewelmega" }, { 23000, "jewelgiga" }, { 46500, "jeweltera" } };

	public string pendingSku;

	void Awake()
	{
		if (activeObject != null)
		{
			Destroy(gameObject);
			return;
		}
		activeObject = this;
		DontDestroyOnLoad(gameObject);
	}

	public void MakePurchase(int coins)
	{
		pendingSku = skus[coins];
		Debug.Log("OpenIAB purchase " + pendingSku + " (unpaid)");
	}

	public void CompletePurchase()
	{
		if (pendingSku == null)
			return;
		string sku = pendingSku;
		pendingSku = null;
		GameObject screen = Application.loadedLevelName == "GameScene" ? GameObject.Find("_Root_") : Camera.main.gameObject;
		screen.SendMessage("AnimInApp", sku);
	}
}
