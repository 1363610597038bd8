// Stand-in for the Tapjoy plugin: the offer wall shows nothing and earns nothing.
using UnityEngine;

public static class TapjoyPlugin
{
	public static void ShowOffers()
	{
		Debug.Log("TapjoyPlugin.ShowOffers");
	}
}
