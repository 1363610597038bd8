/*
 * Turns a string coin amount into a reward: each handler parses the message as an integer, adds
 * the coins through CoinManager, emits particles from the object named "coins partikli" and logs
 * an analytics event. The Zenvirix handler multiplies the amount by 70 and then calls
 * ResetZenvirixFreeCoins on the current Android activity. The SponsorPay handler ignores its first
 * call ever, recording that call in PlayerPrefs.
 */
using UnityEngine;

public class GetJarReciverManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		name = "GetJarReciverManager";
	}
	
	public void ReciveZenvirixFreeCoins(string messageJar){
		
		Debug.Log("********************************** Zenvirix - " +  messageJar + "********************************** ");
		GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);	
		// A message of "3" adds 210 coins. A non-numeric message throws here, so the reset call
		// below is never reached.
		CoinManager.AddCoins(int.Parse(messageJar)*70);	
		ZenvirixBinding.FlurryAnalyticsEvent("AddedCoins", new string[]{"Method", "Amount"}, new string[]{"CmsWall", (int.Parse(messageJar)*70).ToString()});
		
		// Only the Android call is guarded: if it fails, the error is logged and the coins already
		// added stay.
		try {
		Debug.Log("+++++++++++++++++++++++++++++++ Saljem notifikaciju: RESET COIN");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
    	using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
    	jo.Call("ResetZenvirixFreeCoins");
		}
		}
		}
		catch{
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Saljem notifikaciju:  RESET COIN");
		}
		
		
	}
	
	public void ReciveSponsorPay(string messageJar){
		
		if(!PlayerPrefs.HasKey("fistAppOpen")) {
			
			PlayerPrefs.SetInt("fistAppOpen", 1);
		
			PlayerPrefs.Save();
			return;
		}
		
		
		Debug.Log("********************************** OriginalSP - " +  messageJar + "********************************** ");
		ZenvirixBinding.FlurryAnalyticsEvent("AddedCoins", new string[]{"Method", "Amount"}, new string[]{"SponsorPay", messageJar});
		GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);	
		CoinManager.AddCoins(int.Parse(messageJar));	
	}
	
	public void ReciveJar(string messageJar){
		
		Debug.Log("********************************** OriginalJar - " +  messageJar + "********************************** ");
		ZenvirixBinding.FlurryAnalyticsEvent("AddedCoins", new string[]{"Method", "Amount"}, new string[]{"GetJar", messageJar});
		GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);	
		CoinManager.AddCoins(int.Parse(messageJar));	
	}
}
