/*
 * Runs a daily reward cycle of about 24 hours per user, stored in PlayerPrefs. A shared static
 * clock, serverNow, starts at device time, is replaced by a time string fetched over HTTP when
 * that request succeeds, and then ticks one second per coroutine step.
 * ChecklNotificationDailyRewards compares that clock with the saved last-reward time plus
 * durationMultiPlicator seconds. When a reward is due it saves the new time, asks the Android
 * activity for a delayed notification and calls ShowDailyRewards; otherwise it reschedules itself
 * for when the wait ends. ShowDailyRewards maps a saved streak counter onto five scene slots and
 * plays the reward screen.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

/// <summary>
/// Each active instance runs its own CountSecounds, and all of them add to the same static
/// serverNow, so two instances would advance the clock two seconds per second.
/// </summary>
public class NotificationManager : MonoBehaviour
{
	/// <summary>
	/// Best-known current time, read by the due check and by ShowDailyRewards. It is only as
	/// accurate as its last reset by DateTimeNow or CheckServerTime, plus the one-second ticks
	/// counted since then.
	/// </summary>
	public static DateTime serverNow;
	/// <summary>
	/// Set to true each time ShowDailyRewards opens the screen; nothing in this class sets it back
	/// to false.
	/// </summary>
	public static bool dailyOut;
	/// <summary>
	/// Raw text of the last successful time response, kept as received before parsing; it stays
	/// null until a request succeeds.
	/// </summary>
	static public string help = null;
	/// <summary>
	/// Length of one reward cycle in seconds, multiplied by timeTime (1) in the due check. 86460 is
	/// 86400 plus 60, so a reward becomes due 24 hours and one minute after the stored time, and
	/// the posted notification uses the same delay.
	/// </summary>
	int durationMultiPlicator = 86460; //86400 = 24h; 60 = 1min;

	/// <summary>
	/// Seeds the clock and starts the time request, then checks straight away. This first check
	/// runs before the request can finish, so it compares against device time.
	/// </summary>
	void Start ()
	{
		Debug.Log (System.DateTime.Now.ToString ());
		DateTimeNow ();

		// The check runs only when this user has a saved reward time and no autoLogin key is set.
		// Within this class the key is written only once a reward is already due, so an absent key
		// keeps the whole cycle off here.
		if (PlayerPrefs.HasKey ("LastDailyRewards" + ServerManager.userID) && !PlayerPrefs.HasKey ("autoLogin")) {
			Debug.Log ("check1");
			ChecklNotificationDailyRewards ();
		}
	}

	/// <summary>
	/// Unity calls this with false when the app returns to the foreground; only that case is
	/// handled, and pausing itself does nothing.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (!pauseStatus) {
			// Both coroutines were started by name, so they can be stopped by name here. Without
			// this, a resumed app would run a second CountSecounds alongside the first. It also
			// stops an unfinished time request so its late result cannot overwrite the fresh
			// clock.
			StopCoroutine ("CountSecounds");
			StopCoroutine ("CheckServerTime");
			DateTimeNow ();
			
			if (PlayerPrefs.HasKey ("LastDailyRewards" + ServerManager.userID)) {
				// Unlike Start, this check ignores the autoLogin key, and it runs after a delay
				// rather than at once.
				StartCoroutine (WaitToAllLoad ());
			}
		}
	}

	/// <summary>
	/// The two-second wait gives the time request started by DateTimeNow a chance to replace the
	/// device time before the due check reads serverNow. If the request is slower, the check sees
	/// the device time that DateTimeNow stored.
	/// </summary>
	IEnumerator WaitToAllLoad ()
	{
		yield return new WaitForSeconds (2);
		ChecklNotificationDailyRewards ();
	}

	/// <summary>
	/// Sets the clock to device time at once so serverNow is usable while the request runs. It then
	/// starts CheckServerTime by name so OnApplicationPause can stop it.
	/// </summary>
	void DateTimeNow ()
	{
		serverNow = System.DateTime.Now;
		StartCoroutine ("CheckServerTime");
	}

	/// <summary>
	/// Waits for the HTTP request across frames, then sets serverNow from the response or, on any
	/// error, from device time. Either way it finally starts the ticking clock, so CountSecounds
	/// runs only after a request has finished.
	/// </summary>
	IEnumerator CheckServerTime ()
	{
		bool internetPossibilityAble = true;
		if (internetPossibilityAble) {
			WWW www;
			www = new WWW ("http://games.example/JewelMania/webPLayer/timeNow.php");
		
			// Yielding on a WWW resumes this coroutine once the download finishes or fails.
			yield return www;
			// An empty error means success; the body must then be date and time text that
			// DateTime.Parse accepts with the invariant culture, so parsing does not depend on the
			// device's regional settings.
			if (string.IsNullOrEmpty (www.error)) {
				help = www.text;		
				// The server value replaces the device time outright; from here the clock ignores
				// the device clock until the next DateTimeNow.
				serverNow = DateTime.Parse (www.text, CultureInfo.InvariantCulture);
			} else {
				// Any request error falls back to the device clock, so the due check still has a
				// time to compare against.
				serverNow = DateTime.Now;
			}
		} else {
			serverNow = DateTime.Now;
		}
		
		// Started by name so it can be stopped by name on resume. It is started after every
		// finished request, whether or not the request succeeded.
		StartCoroutine ("CountSecounds");
	}


	/// <summary>
	/// Endless loop that adds one second to the shared clock after each WaitForSeconds(1).
	/// WaitForSeconds follows Time.timeScale and resumes on a frame, so the clock tracks time as
	/// measured by these waits rather than wall time.
	/// </summary>
	IEnumerator CountSecounds ()
	{
		while (true) {
			yield return new WaitForSeconds (1);
			serverNow = serverNow.AddSeconds (1);
		}
	}

	/// <summary>
	/// Decides whether a reward is due: the stored time plus timeTime times durationMultiPlicator
	/// seconds is the due moment, which is compared with serverNow. If the reward is due, it
	/// records serverNow as the new last time, posts a notification for the next cycle and shows
	/// the screen. Otherwise it arms a single timed coroutine that calls back here once the
	/// remaining seconds have passed.
	/// </summary>
	void ChecklNotificationDailyRewards ()
	{
		// Number of cycles to wait; with 1 the wait is exactly one durationMultiPlicator, 86460
		// seconds.
		int timeTime = 1;
		Debug.Log ("Dailyy Stuff  " + PlayerPrefs.GetString ("LastDailyRewards" + ServerManager.userID));
		DateTime lastDateLogin;
		// TryParse reads with the device's current culture, the same culture serverNow.ToString
		// uses when the value is saved below, so on one device both sides of the round trip use
		// the same format.
		bool timeParseOK = DateTime.TryParse (PlayerPrefs.GetString ("LastDailyRewards" + ServerManager.userID), out lastDateLogin);
		if (!timeParseOK) {
			Debug.Log ("LastDailyRewards NE VALJAAAA");
			Debug.Log (PlayerPrefs.GetString ("LastDailyRewards" + ServerManager.userID) + "\n VREMEEE");
			// When the stored text does not parse, the last time counts as now. The due moment
			// then lands a full cycle ahead, so no reward is shown on this call, and the stored
			// text is left as it was.
			lastDateLogin = DateTime.Now;
		}
		// Example: a stored time of Monday 10:00:00 plus 1 × 86460 seconds gives Tuesday 10:01:00
		// as the due moment.
		DateTime newDateLogin = lastDateLogin.AddSeconds ((double)(timeTime * durationMultiPlicator));
		Debug.Log ("check2");
		// The comparison is strictly later: at exactly the due moment the reward is not yet given,
		// and the else branch waits about one more second.
		if (serverNow > newDateLogin) {
			Debug.Log ("check3");
			Debug.Log ("Notifikacija daily rewards!");
			// Saving the new time before showing the screen means a later call, such as the
			// recheck after a resume, finds the reward not due and does not show it twice in one
			// cycle.
			PlayerPrefs.SetString ("LastDailyRewards" + ServerManager.userID, serverNow.ToString ());
			PlayerPrefs.Save ();
			
			// Asks the Android activity for a notification 86460 seconds from now, matching the
			// next due moment computed from the time just saved.
			SendNotification (LanguageManager.dailyRewardText, (timeTime * durationMultiPlicator));
			// Passes the due moment rather than the current time, so ShowDailyRewards can tell how
			// long after the due moment the player came back.
			ShowDailyRewards (newDateLogin);
		} else {
			Debug.Log ("check4");
			// Remaining wait, truncated to whole seconds. With a due moment of Tuesday 10:01:00
			// and serverNow at Tuesday 09:00:00.5, the 3660.5 seconds truncate to 3660.
			int time = (int)(newDateLogin - serverNow).TotalSeconds;
			// Stopping the earlier wait first keeps at most one pending recheck, even when this
			// method runs again from Start, a resume or a previous recheck.
			StopCoroutine ("ReciveNotificationDailyRewards");
			// The extra second covers the truncation and the strict comparison, so the recheck
			// sees serverNow past the due moment; in the example it waits 3661 seconds.
			StartCoroutine ("ReciveNotificationDailyRewards", (time + 1));
		}
	}

	/// <summary>
	/// Waits the given number of seconds, then runs the due check again. It is started by name with
	/// an int argument so it can be stopped by name.
	/// </summary>
	IEnumerator ReciveNotificationDailyRewards (int secDuration)
	{
		yield return new WaitForSeconds (secDuration);
		ChecklNotificationDailyRewards ();
	}

	/// <summary>
	/// Calls a SendNotification method on the Unity player's current Android activity through the
	/// Java bridge. It passes the text, the delay in seconds and a fixed notification id, which is
	/// the same on every call.
	/// </summary>
	public void SendNotification (string text, int secDuration)
	{
		try {
			int NOTIFICATION_ID = 1112332;
			text = LanguageManager.dailyRewardText;
			// The using blocks dispose both Java wrappers as soon as the call returns.
			using (AndroidJavaClass unity3d = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject currentActivity = unity3d.GetStatic<AndroidJavaObject> ("currentActivity")) {
					currentActivity.Call ("SendNotification", text, secDuration, NOTIFICATION_ID);
				}
			}
		} catch {
			// Any exception from the bridge, for example when running outside Android, is caught
			// and only logged. The due check therefore still goes on to show the screen.
			Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Saljem notifikaciju: " + text + " - za period: " + secDuration + " s");
		}
	}

	/// <summary>
	/// Returns serverNow moved forward to the next given weekday, always one to seven days ahead,
	/// keeping the time of day. Example: if serverNow is a Wednesday (3) and the target is Monday
	/// (1), 1 is not above 3, so it becomes 8 and five days are added; a target equal to today
	/// gives seven days.
	/// </summary>
	DateTime Next (DayOfWeek dayOfWeek)
	{
		int start = (int)serverNow.DayOfWeek;
		int target = (int)dayOfWeek;
		if (target <= start)
			target += 7;
		return serverNow.AddDays (target - start);
	}

	/// <summary>
	/// Works out the current slot from the saved streak counter and sets every slot's texts and
	/// visibility to match. It shrinks all coin icons and enlarges the current one, then plays the
	/// screen and saves the counter plus one. It finds day1 to day5 and their children by name, so
	/// they must exist and be active, since GameObject.Find skips inactive objects.
	/// </summary>
	public void ShowDailyRewards (DateTime notyfDate)
	{
		Debug.Log ("??????????????????????????????????????  ShowDailyRewards");
		int day = 0;
		// The counter holds how many slots have been shown in the current streak; as written by
		// this method it is 1 to 5, and it is 0 when missing.
		if (PlayerPrefs.HasKey ("DailyRewadsLevel" + ServerManager.userID)) {
			day = PlayerPrefs.GetInt ("DailyRewadsLevel" + ServerManager.userID);
		}
		// A streak goes back to the first slot after the fifth was shown, or when the player
		// returns more than a day after the due moment. Example: with a due moment of Tuesday
		// 10:01 and serverNow at Wednesday 10:02, Tuesday 10:01 plus one day is earlier, so day
		// becomes 0 and day1 is offered again.
		if (day != 0) {
			if (day == 5)
				day = 0;
			else {
				if (notyfDate.AddDays (1) < serverNow)
					day = 0;
			}
		}

		// All five coin icons are first set to the small scale 0.567, so only the current slot
		// ends with the larger 0.8473321 set in its branch below.
		GameObject.Find ("day1").transform.FindChild ("coinicC").transform.localScale = Vector3.one * 0.567f;
		GameObject.Find ("day2").transform.FindChild ("coinicC").transform.localScale = Vector3.one * 0.567f;
		GameObject.Find ("day3").transform.FindChild ("coinicC").transform.localScale = Vector3.one * 0.567f;
		GameObject.Find ("day4").transform.FindChild ("coinicC").transform.localScale = Vector3.one * 0.567f;
		GameObject.Find ("day5").transform.FindChild ("coinicC").transform.localScale = Vector3.one * 0.567f;

		// Counter 0 makes day1 current, with its large text and the collectDaily renderer and
		// collider enabled; day2 to day5 show only their day text. In every branch, earlier slots
		// show CollectedText, the current slot shows its size text with the collect control, and
		// later slots show day text.
		if (day == 0) {
            GameObject.Find("day1").transform.FindChild("coinicC")
			    .transform.localScale = Vector3.one * 0.8473321f;
			
			// The # in the language day text is replaced with the slot number, so each slot reads
			// its own day.
			GameObject.Find ("day1").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "1");
			GameObject.Find ("day1").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day1").transform.FindChild ("largeText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day1").transform.FindChild ("largeText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day1").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = true;
			// The collider is switched together with the renderer, so a hidden collectDaily cannot
			// still be hit through its collider.
			GameObject.Find ("day1").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=true;
			GameObject.Find ("day1").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day1").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;

			GameObject.Find ("day2").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "2");
			GameObject.Find ("day2").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day2").transform.FindChild ("largeText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day2").transform.FindChild ("largeText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day2").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day2").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day2").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day2").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = true;

			GameObject.Find ("day3").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "3");
			GameObject.Find ("day3").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day3").transform.FindChild ("mediumText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day3").transform.FindChild ("mediumText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day3").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = true;
			
			GameObject.Find ("day4").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "4");
			GameObject.Find ("day4").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day4").transform.FindChild ("mediumText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day4").transform.FindChild ("mediumText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day4").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = true;
			
			GameObject.Find ("day5").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "5");
			GameObject.Find ("day5").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day5").transform.FindChild ("smallText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day5").transform.FindChild ("smallText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day5").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = true;
		}
		
		// Counter 1: day1 shows CollectedText, day2 is current with its large text and collect
		// control, and day3 to day5 show day text.
		if (day == 1) {
            GameObject.Find("day2").transform.FindChild("coinicC")
		        .transform.localScale = Vector3.one * 0.8473321f;
			
			GameObject.Find ("day1").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "1");
			GameObject.Find ("day1").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day1").transform.FindChild ("largeText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day1").transform.FindChild ("largeText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day1").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day1").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day1").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day1").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;

			GameObject.Find ("day2").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "2");
			GameObject.Find ("day2").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day2").transform.FindChild ("largeText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day2").transform.FindChild ("largeText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day2").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day2").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=true;
			GameObject.Find ("day2").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day2").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;

			GameObject.Find ("day3").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "3");
			GameObject.Find ("day3").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day3").transform.FindChild ("mediumText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day3").transform.FindChild ("mediumText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day3").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = true;
			
			GameObject.Find ("day4").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "4");
			GameObject.Find ("day4").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day4").transform.FindChild ("mediumText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day4").transform.FindChild ("mediumText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day4").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = true;
			
			GameObject.Find ("day5").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "5");
			GameObject.Find ("day5").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day5").transform.FindChild ("smallText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day5").transform.FindChild ("smallText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day5").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = true;
		}
		
		// Counter 2: day1 and day2 show as collected, day3 is current with mediumText, and day4
		// and day5 show day text.
		if (day == 2) {
            GameObject.Find("day3").transform.FindChild("coinicC")
			    .transform.localScale = Vector3.one * 0.8473321f;
						
			GameObject.Find ("day1").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "1");
			GameObject.Find ("day1").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day1").transform.FindChild ("largeText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day1").transform.FindChild ("largeText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day1").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day1").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day1").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day1").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;

			GameObject.Find ("day2").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "2");
			GameObject.Find ("day2").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day2").transform.FindChild ("largeText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day2").transform.FindChild ("largeText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day2").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day2").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day2").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day2").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;

			GameObject.Find ("day3").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "3");
			GameObject.Find ("day3").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day3").transform.FindChild ("mediumText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day3").transform.FindChild ("mediumText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day3").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day3").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=true;
			GameObject.Find ("day3").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;
			
			GameObject.Find ("day4").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "4");
			GameObject.Find ("day4").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day4").transform.FindChild ("mediumText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day4").transform.FindChild ("mediumText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day4").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = true;
			
			GameObject.Find ("day5").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "5");
			GameObject.Find ("day5").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day5").transform.FindChild ("smallText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day5").transform.FindChild ("smallText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day5").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = true;
		}
		
		// Counter 3: day1 to day3 show as collected, day4 is current with mediumText, and day5
		// shows day text.
		if (day == 3) {
            GameObject.Find("day4").transform.FindChild("coinicC")
		        .transform.localScale = Vector3.one * 0.8473321f;
			GameObject.Find ("day1").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "1");
			GameObject.Find ("day1").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day1").transform.FindChild ("largeText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day1").transform.FindChild ("largeText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day1").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day1").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day1").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day1").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;

			GameObject.Find ("day2").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "2");
			GameObject.Find ("day2").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day2").transform.FindChild ("largeText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day2").transform.FindChild ("largeText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day2").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day2").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day2").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day2").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;

			GameObject.Find ("day3").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "3");
			GameObject.Find ("day3").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day3").transform.FindChild ("mediumText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day3").transform.FindChild ("mediumText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day3").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day3").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;
			
			GameObject.Find ("day4").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "4");
			GameObject.Find ("day4").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day4").transform.FindChild ("mediumText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day4").transform.FindChild ("mediumText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day4").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day4").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=true;
			GameObject.Find ("day4").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;
			
			GameObject.Find ("day5").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "5");
			GameObject.Find ("day5").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day5").transform.FindChild ("smallText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day5").transform.FindChild ("smallText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day5").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = true;
		}
		
		// Counter 4: day1 to day4 show as collected and day5 is current with smallText; no later
		// slot remains.
		if (day == 4) {
            GameObject.Find("day5").transform.FindChild("coinicC")
		        .transform.localScale = Vector3.one * 0.8473321f;
			GameObject.Find ("day1").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "1");
			GameObject.Find ("day1").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day1").transform.FindChild ("largeText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day1").transform.FindChild ("largeText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day1").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day1").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day1").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day1").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;

			GameObject.Find ("day2").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "2");
			GameObject.Find ("day2").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day2").transform.FindChild ("largeText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day2").transform.FindChild ("largeText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day2").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day2").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day2").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day2").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;

			GameObject.Find ("day3").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "3");
			GameObject.Find ("day3").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day3").transform.FindChild ("mediumText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day3").transform.FindChild ("mediumText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day3").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day3").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day3").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;
			
			GameObject.Find ("day4").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "4");
			GameObject.Find ("day4").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day4").transform.FindChild ("mediumText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day4").transform.FindChild ("mediumText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day4").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=false;
			GameObject.Find ("day4").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day4").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;
			
			GameObject.Find ("day5").transform.FindChild ("dayText").TextMesh ().text = LanguageManager.dayText.Replace ("#", "5");
			GameObject.Find ("day5").transform.FindChild ("CollectedText").TextMesh ().text = LanguageManager.collectedDailyText;
			GameObject.Find ("day5").transform.FindChild ("smallText").TextMesh ().text = LanguageManager.collectDailyText;

			GameObject.Find ("day5").transform.FindChild ("smallText").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day5").transform.FindChild ("collectDaily").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("day5").transform.FindChild ("collectDaily").GetComponent<Collider>().enabled=true;
			GameObject.Find ("day5").transform.FindChild ("CollectedText").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("day5").transform.FindChild ("dayText").GetComponent<Renderer> ().enabled = false;
		}
	
		#region Auto resizer for text mesh
		// Runs after all texts are set, on each slot's CollectedText and size text but not on
		// dayText. For the language code _jp, scaleDown is passed as false; for every other
		// language it is true.
		GameObject.Find ("day1").transform.FindChild ("CollectedText").TextMesh ().AdjustFontSize (scaleToWidthContainer: true, scaleDown: LanguageManager.chosenLanguage == "_jp" ? false : true, castShadows: true);
		GameObject.Find ("day1").transform.FindChild ("largeText").TextMesh ().AdjustFontSize (scaleToWidthContainer: true, scaleDown: LanguageManager.chosenLanguage == "_jp" ? false : true, castShadows: true);
	
		GameObject.Find ("day2").transform.FindChild ("CollectedText").TextMesh ().AdjustFontSize (scaleToWidthContainer: true, scaleDown: LanguageManager.chosenLanguage == "_jp" ? false : true, castShadows: true);
		GameObject.Find ("day2").transform.FindChild ("largeText").TextMesh ().AdjustFontSize (scaleToWidthContainer: true, scaleDown: LanguageManager.chosenLanguage == "_jp" ? false : true, castShadows: true);
	
		GameObject.Find ("day3").transform.FindChild ("CollectedText").TextMesh ().AdjustFontSize (scaleToWidthContainer: true, scaleDown: LanguageManager.chosenLanguage == "_jp" ? false : true, castShadows: true);
		GameObject.Find ("day3").transform.FindChild ("mediumText").TextMesh ().AdjustFontSize (scaleToWidthContainer: true, scaleDown: LanguageManager.chosenLanguage == "_jp" ? false : true, castShadows: true);
	
		GameObject.Find ("day4").transform.FindChild ("CollectedText").TextMesh ().AdjustFontSize (scaleToWidthContainer: true, scaleDown: LanguageManager.chosenLanguage == "_jp" ? false : true, castShadows: true);
		GameObject.Find ("day4").transform.FindChild ("mediumText").TextMesh ().AdjustFontSize (scaleToWidthContainer: true, scaleDown: LanguageManager.chosenLanguage == "_jp" ? false : true, castShadows: true);
	
		GameObject.Find ("day5").transform.FindChild ("CollectedText").TextMesh ().AdjustFontSize (scaleToWidthContainer: true, scaleDown: LanguageManager.chosenLanguage == "_jp" ? false : true, castShadows: true);
		GameObject.Find ("day5").transform.FindChild ("smallText").TextMesh ().AdjustFontSize (scaleToWidthContainer: true, scaleDown: LanguageManager.chosenLanguage == "_jp" ? false : true, castShadows: true);
		#endregion
		
		// The sound plays only when SoundManager.soundOn is set; the screen opens either way.
		if(SoundManager.soundOn)
			GameObject.Find ("soundDailyIn").GetComponent<AudioSource> ().Play();
		// Marks that the screen has been opened; nothing in this class reads it.
		dailyOut = true;
		// Starts the dailyIzlazi animation state on the DailyScreen object.
		GameObject.Find ("DailyScreen").Animator ().Play ("dailyIzlazi");
		// Stores the counter one past the slot just shown. Showing day1 from 0 saves 1, and
		// showing day5 from 4 saves 5, which the next call turns back to 0.
		day++;
		PlayerPrefs.SetInt ("DailyRewadsLevel" + ServerManager.userID, day);
		PlayerPrefs.Save ();
	}


	public void GetDailyRewards ()
	{

	}
}
