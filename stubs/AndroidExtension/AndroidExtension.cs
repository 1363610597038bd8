// Stand-in for the Android native extension (calls into the game's Java activity): there is no
// Java side, so a call is printed and does nothing.
using UnityEngine;

public static class AndroidExtension
{
	public static void CallMethod(string method)
	{
		Debug.Log("AndroidExtension.CallMethod: " + method);
	}

	public static void CallMethod(string method, int value)
	{
		Debug.Log("AndroidExtension.CallMethod: " + method + " " + value);
	}
}
