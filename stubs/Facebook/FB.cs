// Stand-in for the Facebook SDK for Unity (FB, its delegates, Facebook.HttpMethod): no Facebook
// behind it. Login signs in one stand-in user whose id and profile come from the environment
// (FB_USER_ID, FB_FIRST_NAME, FB_LAST_NAME, FB_LOCATION, FB_HOMETOWN, FB_BIRTHDAY MM/DD/YYYY);
// API answers that user's profile; callbacks are synchronous.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);

public static class FB
{
	// plain static fields, so that the Player's new run starts signed out
	static bool isLoggedIn;
	static string userId = "";
	public static bool IsLoggedIn { get { return isLoggedIn; } }
	public static string UserId { get { return userId; } }

	static string Setting(string name, string plain)
	{
		return Environment.GetEnvironmentVariable(name) ?? plain;
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		userId = Setting("FB_USER_ID", "100001");
		isLoggedIn = true;
		if (callback != null)
			callback(new FBResult("{\"user_id\":\"" + UserId + "\"}"));
	}

	public static void Logout()
	{
		isLoggedIn = false;
		userId = "";
	}

	/// <summary>
	/// The SDK sends any Graph API query, but here only a query starting with /me is answered, and
	/// always with the same profile whatever fields it names; method and formData are not used, and
	/// any other path gets an error result.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		FBResult result;
		if (!IsLoggedIn)
			result = new FBResult("", "not logged in");
		else if (query.StartsWith("/me"))
		{
			Dictionary<string, object> me = new Dictionary<string, object>();
			me["id"] = UserId;
			me["first_name"] = Setting("FB_FIRST_NAME", "Test");
			me["last_name"] = Setting("FB_LAST_NAME", "Player");
			me["location"] = new Dictionary<string, object> { { "name", Setting("FB_LOCATION", "Serbia") } };
			me["hometown"] = new Dictionary<string, object> { { "name", Setting("FB_HOMETOWN", "Serbia") } };
			me["birthday"] = Setting("FB_BIRTHDAY", "01/01/1990");
			result = new FBResult(JsonSerializer.Serialize(me));
		}
		else
			result = new FBResult("", "unsupported query: " + query);
		if (callback != null)
			callback(result);
	}

	/// <summary>
	/// The SDK's Feed opens a share dialog, but here nothing is shown; the callback gets a made-up
	/// post id when signed in, and a cancelled answer otherwise.
	/// </summary>
	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		Debug.Log("FB.Feed: " + link + " " + linkName + " " + linkCaption);
		if (callback != null)
			callback(new FBResult(IsLoggedIn ? "{\"data\":[{\"post_id\":\"" + UserId + "_1\"}]}" : "{\"data\":[{\"cancelled\":true}]}"));
	}

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		Debug.Log("FB.AppRequest: " + title + " " + message);
		if (callback != null)
			callback(new FBResult(IsLoggedIn ? "{\"request\":\"1\",\"to\":[]}" : "{\"cancelled\":true}"));
	}

	public static class Canvas
	{
		// Billing: answers unpaid (neither "completed" nor "initiated").
		public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate callback = null)
		{
			Debug.Log("FB.Canvas.Pay: " + product + " (unpaid)");
			if (callback != null)
				callback(new FBResult("{\"status\":\"cancelled\"}"));
		}
	}
}
