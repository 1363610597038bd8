using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Globalization;

public class LifeManager : MonoBehaviour {

	public static int lifeLeft = 5;
	public static int lifePrice = 50;
	TextMesh zivotiText, vremeText;
	private static int trajanjeZivota = 1800;
	public static float startCount = trajanjeZivota;
	bool startFirst = false;
	public bool running = false;
	DateTime serverNow;
	GameObject clickedOn2;
	float chtTime;

	void OnApplicationPause(bool status){
		if (startFirst) {
			if(status){
				PlayerPrefs.SetInt ("dayM", serverNow.Day);
				PlayerPrefs.SetInt ("yearM", serverNow.Year);
				PlayerPrefs.SetInt ("hoursM", serverNow.Hour);
				PlayerPrefs.SetInt ("minutesM", serverNow.Minute);
				PlayerPrefs.SetInt ("monthM", serverNow.Month);
				PlayerPrefs.SetInt ("secondsM", serverNow.Second);
				PlayerPrefs.SetFloat ("count", startCount);
				PlayerPrefs.Save ();
				PlayerPrefs.SetInt("LIVES", lifeLeft);
				PlayerPrefs.Save ();
			}
			else{

				StopCoroutine("CountSecounds");
				
				DateTimeNow ();
				
				running = false;
				StopCoroutine ("LifeCountDown");

				if(!PlayerPrefs.HasKey("LIVES")){
					lifeLeft = 5;
					zivotiText.text = lifeLeft.ToString();
					PlayerPrefs.SetInt("LIVES", lifeLeft);
					PlayerPrefs.Save();
				}
				else{
					lifeLeft = PlayerPrefs.GetInt("LIVES");
					zivotiText.text = lifeLeft.ToString();
				}
				
				if (lifeLeft < 5) {
					if(lifeLeft < 5){
						StartCoroutine("LifeCountDown");
					}
					else{
						PlayerPrefs.DeleteKey ("yearM");
						PlayerPrefs.DeleteKey ("year");
						PlayerPrefs.Save ();
						vremeText.text = LanguageManager.fullHpText;
					}
				}
				else {
					
					PlayerPrefs.DeleteKey ("yearM");
					PlayerPrefs.DeleteKey ("year");
					PlayerPrefs.Save ();
					vremeText.text = LanguageManager.fullHpText;
				}
				
				if(lifeLeft >= 5){
					PlayerPrefs.DeleteKey ("yearM");
					PlayerPrefs.DeleteKey ("year");
					PlayerPrefs.Save ();
				}


				zivotiText.text = lifeLeft.ToString();
			}
		}
	}
	
	IEnumerator CountSecounds () {
		while (true) {
			yield return new WaitForSeconds(1);
			serverNow = serverNow.AddSeconds(1);
			
		}
	}
	
	void Awake () {
		DateTimeNow ();

		DontDestroyOnLoad(gameObject);
		name = "LifeManager";
		
		zivotiText = transform.FindChild("lifes").TextMesh();
		vremeText = transform.FindChild("lifeTimer").TextMesh();
		
		if(!PlayerPrefs.HasKey("LIVES")){
			lifeLeft = 5;
			zivotiText.text = lifeLeft.ToString();
			PlayerPrefs.DeleteKey ("yearM");
			PlayerPrefs.DeleteKey ("year");
			PlayerPrefs.Save ();
			PlayerPrefs.SetInt("LIVES", lifeLeft);
			PlayerPrefs.Save();
		}
		else{
			lifeLeft = PlayerPrefs.GetInt("LIVES");
		}
		if(PlayerPrefs.HasKey("TakeLife")){
			PlayerPrefs.DeleteKey("TakeLife");
			PlayerPrefs.Save();
			ReduceLife();
		}
		
		if(lifeLeft < 5) {
			StartCoroutine("LifeCountDown");
		}else{
			PlayerPrefs.DeleteKey ("yearM");
			PlayerPrefs.DeleteKey ("year");
			PlayerPrefs.Save ();
			vremeText.text = LanguageManager.fullHpText;
		}

		zivotiText.text = lifeLeft.ToString();
		Invoke("StartFirstFunk", 0.5f);
	}

	void StartFirstFunk() {
		startFirst = true;
	}
	
	public void AddLife(){
		lifeLeft++;
		
		if(lifeLeft > 5){ lifeLeft = 5;}
		
		zivotiText.text = lifeLeft.ToString();
		
		if(lifeLeft == 5){
			running = false;
			StopCoroutine("LifeCountDown");
			vremeText.text = LanguageManager.fullHpText;
			PlayerPrefs.DeleteKey ("yearM");
			PlayerPrefs.DeleteKey ("year");
			PlayerPrefs.Save ();
		}
		PlayerPrefs.SetInt("LIVES", lifeLeft);
		PlayerPrefs.Save();
		zivotiText.text = lifeLeft.ToString();
		
		if(lifeLeft < 5){
			int day = PlayerPrefs.GetInt("day");
			int month = PlayerPrefs.GetInt("month");
			int year = PlayerPrefs.GetInt("year");
			int hour = PlayerPrefs.GetInt("hours");
			int minute = PlayerPrefs.GetInt("minutes");
			int second = PlayerPrefs.GetInt("seconds");
			DateTime diff;
			if (year != 0){
				diff = new DateTime(year, month, day, hour, minute, second, 0).AddSeconds(0-trajanjeZivota);
			} else {
				diff = serverNow.AddSeconds(0 - trajanjeZivota);
			}
			
			PlayerPrefs.SetInt("day", diff.Day);
			PlayerPrefs.SetInt("year", diff.Year);
			PlayerPrefs.SetInt("hours", diff.Hour);
			PlayerPrefs.SetInt("minutes", diff.Minute);
			PlayerPrefs.SetInt("month", diff.Month);
			PlayerPrefs.SetInt("seconds", diff.Second);
			PlayerPrefs.Save();
			
			SendNotification(LanguageManager.fullLifeNotText, (int)diff.Subtract(serverNow).TotalSeconds);
		}
		
	}
	
	public void ReduceLife (){
		if (lifeLeft > 5) {
			lifeLeft = 5;
		}
		lifeLeft--;
		
		if (lifeLeft < 0) {
			lifeLeft = 0;
		}
		
		PlayerPrefs.SetInt("LIVES", lifeLeft);
		PlayerPrefs.Save();
		zivotiText.text = lifeLeft.ToString();
		
		int day = PlayerPrefs.GetInt("day");
		int month = PlayerPrefs.GetInt("month");
		int year = PlayerPrefs.GetInt("year");
		int hour = PlayerPrefs.GetInt("hours");
		int minute = PlayerPrefs.GetInt("minutes");
		int second = PlayerPrefs.GetInt("seconds");
		DateTime diff;
		if (year != 0){
			diff = new DateTime(year, month, day, hour, minute, second, 0).AddSeconds(trajanjeZivota);
		} else {
			diff = serverNow.AddSeconds(trajanjeZivota);
		}
		PlayerPrefs.SetInt("day", diff.Day);
		PlayerPrefs.SetInt("year", diff.Year);
		PlayerPrefs.SetInt("hours", diff.Hour);
		PlayerPrefs.SetInt("minutes", diff.Minute);
		PlayerPrefs.SetInt("month", diff.Month);
		PlayerPrefs.SetInt("seconds", diff.Second);
		PlayerPrefs.Save();

		if(lifeLeft == 1){
			AndroidExtension.CallMethod("loadRewardVideo");
		}
		
		SendNotification(LanguageManager.fullLifeNotText, (int)diff.Subtract(serverNow).TotalSeconds);


	}
	
	void SendNotification(string text, int secDuration) {
		try {
			int notificationId = 1112336;

			text = LanguageManager.fullLifeNotText;
			#if UNITY_ANDROID
			using (var pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using(AndroidJavaObject activity = 
				      pluginClass.GetStatic<AndroidJavaObject>("currentActivity")) {
				activity.Call("sendNotification", new object[] { text, secDuration, notificationId});
			}
			#endif
		}
		catch { }
	}


	
	IEnumerator LifeCountDown () {

		startCount = trajanjeZivota;

		running = true;
		vremeText.text = "";
		int dan = PlayerPrefs.GetInt ("day");
		int mesec = PlayerPrefs.GetInt ("month");
		int godina = PlayerPrefs.GetInt ("year");
		int sat = PlayerPrefs.GetInt ("hours");
		int minut = PlayerPrefs.GetInt ("minutes");
		int sekunde = PlayerPrefs.GetInt ("seconds");
		
		if (godina != 0) {
			DateTime diff = new DateTime(godina, mesec, dan,sat, minut, sekunde, 0);
			DateTime current = serverNow;
			
			float razlika =  (float)diff.Subtract(current).TotalSeconds;
			if(razlika > 0){
				
				dan = PlayerPrefs.GetInt ("dayM");
				mesec = PlayerPrefs.GetInt ("monthM");
				godina = PlayerPrefs.GetInt ("yearM");
				sat = PlayerPrefs.GetInt ("hoursM");
				minut = PlayerPrefs.GetInt ("minutesM");
				sekunde = PlayerPrefs.GetInt ("secondsM");
				Debug.Log (godina + ",," + mesec + ",," + dan + "," + sat + ",,"  + minut);
				if(godina != 0){
					Debug.Log (godina + ",," + mesec + ",," + dan + "," + sat + ",,"  + minut);
					diff = new DateTime(godina, mesec, dan,sat, minut, sekunde, 0);
					razlika = (float)current.Subtract(diff).TotalSeconds;
					int dodaj = (int)(razlika / trajanjeZivota);
					startCount = PlayerPrefs.GetFloat("count");
					if(PlayerPrefs.GetFloat("count") < razlika){
						dodaj = 1 + (int)((razlika - startCount) / trajanjeZivota);
						startCount = trajanjeZivota - ((razlika - startCount) % trajanjeZivota);
						razlika = 0;
					}
					lifeLeft += dodaj;
					if(lifeLeft > 5){
						lifeLeft = 5;
					}
					zivotiText.text = lifeLeft.ToString();
					razlika = razlika % trajanjeZivota;
				} else {
					razlika = 0;
					
				}
				PlayerPrefs.DeleteKey ("yearM");
				PlayerPrefs.Save();
				
			}else{
				lifeLeft = 5;
				zivotiText.text = lifeLeft.ToString();
				razlika = 0- razlika;
				vremeText.text = LanguageManager.fullHpText;
				running = false;
				PlayerPrefs.DeleteKey ("yearM");
				PlayerPrefs.DeleteKey ("year");
				PlayerPrefs.Save ();
				StopCoroutine("LifeCountDown");
			}
			
			if(lifeLeft > 5){ lifeLeft = 5;}
			
			zivotiText.text = lifeLeft.ToString();
			
			if (lifeLeft == 5) {
				PlayerPrefs.DeleteKey ("yearM");
				PlayerPrefs.DeleteKey ("year");
				PlayerPrefs.Save ();
				vremeText.text = LanguageManager.fullHpText;
				running = false;
				StopCoroutine("LifeCountDown");
			}else if(lifeLeft < 5){
				startCount = startCount - (razlika % trajanjeZivota);
			}
			PlayerPrefs.SetInt("LIVES", lifeLeft);
			PlayerPrefs.Save();
		}

		yield return null;
		
		StringBuilder sb = new StringBuilder();
		int minutes = (int)startCount / 60;
		int seconds = (int)startCount % 60 ;
		
		if(minutes < 10){
			sb.Append("0").Append(minutes);
		}else{
			sb.Append(minutes);
		}
		
		if(seconds < 10){
			sb.Append(":").Append("0").Append(seconds);
		}else{
			sb.Append(":").Append(seconds);
		}
		
		vremeText.text = sb.ToString();
		
		while (true) {
			yield return new WaitForSeconds (1);

			startCount--;		

			if(startCount >= 0){
				minutes = ((int)startCount / 60);
				seconds = ((int)startCount % 60);
				
				sb = new StringBuilder();
				
				if(minutes < 10){
					sb.Append("0").Append(minutes);
				}else{
					sb.Append(minutes);
				}
				
				if(seconds < 10){
					sb.Append(":").Append("0").Append(seconds);
				}else{
					sb.Append(":").Append(seconds);
				}
				
				vremeText.text = sb.ToString();
			}else{
				lifeLeft++;
				
				if(lifeLeft > 5){
					lifeLeft = 5;
				}
				PlayerPrefs.SetInt("LIVES", lifeLeft);
				PlayerPrefs.Save();
				zivotiText.text = lifeLeft.ToString();
				
				if(lifeLeft >= 5){
					startCount = trajanjeZivota;
					PlayerPrefs.DeleteKey ("yearM");
					PlayerPrefs.DeleteKey ("year");
					PlayerPrefs.Save ();
					vremeText.text = LanguageManager.fullHpText;
					break;
				}else{
					startCount = trajanjeZivota;
					minutes = ((int)startCount / 60);
					seconds = ((int)startCount % 60);
					
					sb = new StringBuilder();
					
					if(minutes < 10){
						sb.Append("0").Append(minutes);
					}else{
						sb.Append(minutes);
					}
					
					if(seconds < 10){
						sb.Append(":").Append("0").Append(seconds);
					}else{
						sb.Append(":").Append(seconds);
					}
					
					vremeText.text = sb.ToString();
				}
				
			}
		}
		running = false;
	}
	
	void DateTimeNow () {
		serverNow = System.DateTime.Now;
		StartCoroutine ("CountSecounds");
	}
	
	IEnumerator CheckServerTime() {
		WWW www = new WWW("http://www.timeapi.org/utc/now");
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			serverNow = System.DateTime.Parse (www.text, CultureInfo.InvariantCulture);
		} else {
			serverNow = System.DateTime.Now;
		}
		
		StartCoroutine ("CountSecounds");
	}


	void Update () {
		if (!running && lifeLeft < 5) {
			running = true;
			StartCoroutine("LifeCountDown");
		}
	}
	
	
	private GameObject RaycastFunct(Vector3 v)
	{
		if(CydaRioAdsAds.activeObject.animOut) return null;
		Ray ray = GameObject.Find ("Camera").GetComponent<Camera>().ScreenPointToRay(v +( Vector3.forward * 10 ));
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 500))
		{
			if(hit.transform.name == "inAppScreen") return null;
			if(hit.transform.name == "busyScreen") return null;
			if(hit.transform.gameObject.layer == 12) return null;
			return hit.transform.gameObject;
		}
		else
		{
			ray = GameObject.Find ("Main Camera").GetComponent<Camera>().ScreenPointToRay(v +( Vector3.forward * 10 ));
			if (Physics.Raycast(ray, out hit, 500))
			{
				if(hit.transform.gameObject.layer == 12) return null;
				return hit.transform.gameObject;
			}
		}
		return null;
	}
	
	
}
