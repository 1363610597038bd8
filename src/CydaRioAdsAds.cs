/*
 * Fetches a promotional banner image over HTTP, shows it on the "PlayAdsImage" scene object, and
 * handles taps on it. Start reads the OS version and schedules StartAd, which runs the GetAd
 * coroutine. GetAd requests a JSON ad listing, keeps the first ad's click and beacon URLs, and
 * loads its image into the holder's material. PlayAd either plays the slide-in animation when an
 * image is ready or fetches one first. While animOut is set, Update reacts to Escape, close and
 * image taps by hiding the ad, clearing hasAd and scheduling a new fetch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;
using Facebook.MiniJSON;

public class CydaRioAdsAds : MonoBehaviour {
	/// <summary>
	/// Points at the most recently started instance, since Start assigns it.
	/// </summary>
	public	static CydaRioAdsAds		activeObject;
	/// <summary>
	/// Each name carries a leading 'x' that GetAd strips with Remove(0,1), so x320x50 is sent as
	/// "320x50".
	/// </summary>
	public	 enum			sizeForBanners 		{ xfullscreen, x300x500, x320x50, x300x250, x320x480, x480x320, x1024x768, x768x1024}
		public	sizeForBanners		bannerSize;
	public	string			appToken = "YOUR_APP_TOKEN";
	public	string			bundleID;
	string						countryCodes;
	string						os="android";
	string						osV="2.33";
	/// <summary>
	/// Set once an image has downloaded and been applied; cleared on dismissal, so the next PlayAd
	/// call fetches again.
	/// </summary>
	bool						hasAd;
	public	bool						animOut;
	string						urlToOpen;
	string						reportToUrl;
	GameObject					imageHolder;
	/// <summary>
	/// Stored by PlayAd; on fetch failures and on Escape, _Root_ receives CloseReklama only when
	/// this is true.
	/// </summary>
	bool						sayOnStop;

	/// <summary>
	/// Stores the received country code for the query and immediately starts a new, non-playing
	/// fetch.
	/// </summary>
	void ReturnedCC(string cd){
		countryCodes=cd;
		StartAd();
	}                   

	void Start() {
		AndroidExtension.CallMethod("GetCountryCode");
		imageHolder=GameObject.Find("PlayAdsImage");
		// The country stays "US" until ReturnedCC replaces it.
		countryCodes="US";
		activeObject=this;
		os="android";
		osV=SystemInfo.operatingSystem;
		// Keeps the third space-separated token of the OS description, so "A B 9 C" yields "9".
		osV=osV.Split(new char[1]{' '})[2];
		Invoke("StartAd", 2);
	}

	public void StartAd(){
		Debug.Log("AD Call\n");
		// Passing false only preloads the image without showing it.
		StartCoroutine("GetAd", false);
	}

	public void PlayAd(bool tellMeOnStop){
		sayOnStop=tellMeOnStop;
		Debug.Log("AD Call\n");
		// GetAd calls PlayAd again once the image arrives, and that second call takes the else
		// branch.
		if(!hasAd){
			Debug.Log("AD dobavi\n");
			StartCoroutine("GetAd", true);

		}else{
			Debug.Log("AD izlazi\n");
			// Rewinds the slide-in clip, plays it forward, then switches to the idle clip.
			GetComponent<Animation>()["Izlazi reklama"].speed=1;
			GetComponent<Animation>()["Izlazi reklama"].normalizedTime=0;
			GetComponent<Animation>().Play("Izlazi reklama");
			GetComponent<Animation>().PlayQueued("Reklama idle",QueueMode.PlayNow);
			animOut=true;
		}
	}

	IEnumerator GetAd(bool playAd){
		string adUrl="https://api.applift.com/api/partner/v2/promotions/image?banner_size="+bannerSize.ToString().Remove(0,1)+
					"&os="+os+
					"&os_version="+osV+
					"&app_token="+appToken+
					"&bundle_id="+bundleID+
					"&country="+countryCodes.ToString();
		Debug.Log(SystemInfo.operatingSystem);
		WWW wwwAd = new WWW(adUrl);
		yield return wwwAd;
		if (string.IsNullOrEmpty(wwwAd.error)){
			var dict = Json.Deserialize(wwwAd.text) as Dictionary<string, object>;
			if(dict!=null && dict.ContainsKey("status")){
				if(dict["status"].Equals("ok")){
					if(dict["ads"]!=null){
						// Only the first ad in the list is used.
						if((dict["ads"] as List<object>).Count>0){
							dict=(dict["ads"] as List<object>)[0] as Dictionary<string, object>;
							string picUrl=dict["image_url"].ToString();
							urlToOpen=dict["click_url"].ToString();
							float wdh=float.Parse(dict["width"].ToString());
							float hdth=float.Parse(dict["height"].ToString());

							// Exact ratio check: a 600x800 image gives 0.75 and gets the wider
							// scale; any other ratio gets the narrower one.
							if(wdh/hdth==0.75f){
								imageHolder.transform.localScale=new Vector3(3.919508f,5.226012f,1);
							}else{
								imageHolder.transform.localScale=new Vector3(3.484008f,5.226012f,1);
							}
									// The first beacon's URL is kept so ReportClickCorutine can
									// request it after a click.
									reportToUrl=((dict["beacons"] as List<object>)[0] as Dictionary<string, object>)["url"].ToString();
							WWW wwwPic = new WWW(picUrl);
							yield return wwwPic;
							if (string.IsNullOrEmpty(wwwPic.error)){
								Debug.Log("AD set pic OKEY\n");
								hasAd=true;
								imageHolder.GetComponent<Renderer>().material.mainTexture=wwwPic.texture;
								if(playAd)PlayAd(sayOnStop);
							}else{

								if(sayOnStop){
									// Each failure branch below closes the ad screen the same way,
									// when sayOnStop is set.
									GameObject.Find("_Root_").SendMessage("CloseReklama");
								}
							}	
						}else{
									if(sayOnStop){
										GameObject.Find("_Root_").SendMessage("CloseReklama");
									}
						}
					}else{

							if(sayOnStop){
								GameObject.Find("_Root_").SendMessage("CloseReklama");
							}
					}
				}else{

						if(sayOnStop){
							GameObject.Find("_Root_").SendMessage("CloseReklama");
						}
				}	
			}else{

				if(sayOnStop){
					GameObject.Find("_Root_").SendMessage("CloseReklama");
				}
			}	
		}else{
					if(sayOnStop){
				GameObject.Find("_Root_").SendMessage("CloseReklama");
					}
			Debug.Log("AD initialError\n");
		}
		
	}

	void ReportClick(){
		StartCoroutine("ReportClickCorutine");
	}

	IEnumerator ReportClickCorutine(){
		// The response is never read; only the request itself matters.
		WWW wwwAd = new WWW(reportToUrl);
		yield return wwwAd;
	}

	GameObject clickedOn;
	Vector3 scaleSave;
	void Update () {
		if(animOut){
			if(Input.GetKeyUp(KeyCode.Escape)){
				// Speed -1 from normalizedTime 1 plays the slide-in backwards to hide the ad.
				GetComponent<Animation>()["Izlazi reklama"].speed=-1;
				GetComponent<Animation>()["Izlazi reklama"].normalizedTime=1;
				GetComponent<Animation>().Play("Izlazi reklama");
				animOut=false;
				hasAd=false;
					Invoke("StartAd", 0.2f);
				if(sayOnStop){
					GameObject.Find("_Root_").SendMessage("CloseReklama");
				}
			}
			if(Input.GetMouseButtonDown(0)){
				clickedOn=RaycastFunct(Input.mousePosition);
				if(clickedOn!=null){
					// Only the close button and the image react; other hits are cleared so their
					// release is ignored.
					if(clickedOn.name=="Dugmici okrugli_cancel" || clickedOn.name=="PlayAdsImage"){
						AnimateButton(clickedOn,1);
					}else{
						clickedOn=null;
					}
				}
			}
			if(Input.GetMouseButtonUp(0) && clickedOn!=null){
				GameObject UpOn=RaycastFunct(Input.mousePosition);
				AnimateButton(clickedOn,2);
				// Acts only when the release lands on the same object that was pressed.
				if(UpOn==clickedOn){
					if(UpOn.name.Contains("Dugmici okrugli_cancel")){
						animOut=false;
						GetComponent<Animation>()["Izlazi reklama"].speed=-1;
						GetComponent<Animation>()["Izlazi reklama"].normalizedTime=1;
						GetComponent<Animation>().Play("Izlazi reklama");
						hasAd=false;
						Invoke("StartAd", 0.2f);
						GameObject.Find("_Root_").SendMessage("CloseReklama");


					}
					if(UpOn.name.Contains("Image")){
						animOut=false;
						GetComponent<Animation>()["Izlazi reklama"].speed=-1;
						GetComponent<Animation>()["Izlazi reklama"].normalizedTime=1;
						GetComponent<Animation>().Play("Izlazi reklama");
						Application.OpenURL(urlToOpen);
						ReportClick();

						hasAd=false;
						Invoke("StartAd", 0.2f);
						GameObject.Find("_Root_").SendMessage("CloseReklama");

					}
				}		
			}
		}
	}

	private GameObject RaycastFunct(Vector3 v) {
		Ray ray=GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(v+Vector3.forward*10); 
		
		// In "GameScene" the ray comes from the "Camera" object instead of "Main Camera".
		if(Application.loadedLevelName=="GameScene")ray=GameObject.Find("Camera").GetComponent<Camera>().ScreenPointToRay(v+Vector3.forward*10);
			
 		
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 500f)) {
				return hit.transform.gameObject;
		}
		return null;
		

	}

	/// <summary>
	/// Onoff 1 saves the scale and shrinks the object; any other value restores it, so presses and
	/// releases must alternate because one scaleSave is shared.
	/// </summary>
	void AnimateButton(GameObject btn, int Onoff){
		if(btn.name=="inAppScreen")return;
		if(btn.name=="Loptica(Clone)")return;
		if(btn.name.Contains("Tamni lejer"))return;
		if(btn.name=="Ivice za Windows")return;

		if(Onoff==1){
			scaleSave=btn.transform.localScale;
			if(btn.name=="MakeButton" || btn.name=="KillOneButton" || btn.name=="ShuffleButton"){
				btn.transform.localScale=scaleSave*0.95f;
			}else{
				btn.transform.localScale=scaleSave*0.8f;
			}
		}else{
			btn.transform.localScale=scaleSave;
		}

	}





}
