/*
 * Drives a horizontal row of worlds on a level-selection map, spaced 6 units apart along x. It
 * snaps the row to a world after a button step or a drag, shrinks pressed buttons, picks the
 * object under a touch and plays the unlock reveal for newly opened worlds. The snap and unlock
 * coroutines share currentWorld, the LevelIndicator sprites and userScrolControl. Each eases
 * worldsHolder and SpaceHolder every frame until within 0.05 units, then moves the flying saucer
 * over the new world. OtkljucajSvetNow works through toUnlock one entry at a time, restarting
 * itself by name for the next entry and setting animiranjeOtkljucavanja to -1 once the list is
 * empty.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
#pragma warning disable 0618

public partial class LevelSelectionScript : MonoBehaviour {


/// <summary>
/// Steps vred worlds from currentWorld, clamped to 0..11; world index n sits at worldsHolder x =
/// -6n. For example, currentWorld 11 and vred 1 still gives 11, so the row stays put.
/// </summary>
IEnumerator SnapToWorldButton(int vred){
		if(GameObject.Find("nivoZvezda") != null)
			DestroyObject(GameObject.Find("nivoZvezda"));
		
		if(SoundManager.soundOn == true){
			GameObject.Find("soundSwooshPlanet").GetComponent<AudioSource>().Play();
		}
		// Scroll input stays disabled until the motion, the saucer placement and the world 9 text
		// are all done.
		userScrolControl=false;
		float snapToValue = currentWorld;
		snapToValue+=vred;
		if (snapToValue < 0){
			snapToValue = 0;
		}
		if (snapToValue > 11){
			snapToValue = 11;			
		}
		GameObject.Find("LevelIndicator"+currentWorld).GetComponent<SpriteRenderer>().sprite = notSelectedIndicator;
		GameObject.Find("LevelIndicator"+(int)snapToValue).GetComponent<SpriteRenderer>().sprite = selectedIndicator;
		// Kick proportional to the step: going from world 2 to world 4 gives (2-4)*100 = -200
		// along x.
		glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce((currentWorld-(int)snapToValue)*100,0,0,ForceMode.Acceleration);
		while(true){
		// A Lerp factor of 10*deltaTime only approaches the target, so the 0.05 check below sets
		// the exact position and ends the loop. SpaceHolder pans more slowly toward x = 1 - n/2.5,
		// so world 5 gives -1.
		worldsHolder.transform.position = Vector3.Lerp(worldsHolder.transform.position, Vector3.left*snapToValue*6, 10f * Time.deltaTime);
		SpaceHolder.transform.position = Vector3.Lerp(SpaceHolder.transform.position, new Vector3 (1-snapToValue/2.5f,0,9.424f), 10f * Time.deltaTime);
			if(Vector3.Distance(worldsHolder.transform.position, Vector3.left*snapToValue*6) < 0.05f){
				worldsHolder.transform.position = Vector3.left*snapToValue*6;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		
		leteciTanjir.transform.parent.localPosition = new Vector3(6*(int)snapToValue,2.790409f,1);
		leteciTanjir.GetComponent<Animation>().PlayQueued("Mapa tanjir se javlja",QueueMode.PlayNow);	
		GameObject.Find("WARP leteceg tanjira").GetComponent<Animator>().Play("Worp za leteci tanjir",0,0);
		// currentWorld changes only after the motion, so the indicator reset above still used the
		// previous world.
		currentWorld = (int)snapToValue;
		
		// Range(0,80) yields 0..79. Values below 20, 20..39 and 40..59 each pick one text, and
		// 60..79 keep myCakeText, so each of the four texts has a 25% chance.
		if (snapToValue == 9){
			string koja = LanguageManager.myCakeText;
			int sansa = UnityEngine.Random.Range(0,80);
			if (sansa < 20){
				koja = LanguageManager.commingSoonText;
			}else if (sansa < 40){
				koja = LanguageManager.notCakeText;
			}else if (sansa <60){
				koja = LanguageManager.cherryCakeText;
			}
			GameObject.Find("funnyText").GetComponent<TextMesh>().text = koja;
			GameObject.Find("funnyText").GetComponent<TextMesh>().AdjustFontSize(true, true, true, false);
		}
		userScrolControl=true;
		
	}

	/// <summary>
	/// Chooses a target after a drag. snapToValue holds the negated world index, 0 down to -11, and
	/// matches worldsHolder x divided by 6.
	/// </summary>
	IEnumerator SnapToWorld(){
		if(GameObject.Find("nivoZvezda") != null)
			DestroyObject(GameObject.Find("nivoZvezda"));
		
		yield return null;
		if(SoundManager.soundOn == true){
			GameObject.Find("soundSwooshPlanet").GetComponent<AudioSource>().Play();
		}
		userScrolControl=false;
		float snapToValue;
		// A fling with |forceX| > 30 rounds the position and steps one world in the sign of
		// forceX: x = -13 and forceX = -40 give round(-2.17) - 1 = -3, which is world 3.
		if (Mathf.Abs(forceX) > 30){
			snapToValue = Mathf.RoundToInt(worldsHolder.transform.position.x/6)+Mathf.Sign(forceX);
		}else {
			// The offset is the home x minus the current x. With currentWorld 2 (home -12) and x =
			// -11, the offset is -1, and the truncating cast gives (int)(-1.83) = -1, world 1. At
			// x = -13 the offset is 1, giving (int)(-2.17) - 1 = -3, world 3. Within ±0.7 it
			// rounds to the nearest world.
			if (currentWorld*-6 - worldsHolder.transform.position.x < -0.7f){
				snapToValue = (int)(worldsHolder.transform.position.x/6);
			}else{
			if (currentWorld*-6 - worldsHolder.transform.position.x > 0.7f){
				snapToValue = (int)(worldsHolder.transform.position.x/6) -1;
				}else{
				snapToValue =Mathf.RoundToInt(worldsHolder.transform.position.x/6);
					}
			}
		}

		if (snapToValue > 0){
			snapToValue = 0;
		}
		if (snapToValue < -11){
			snapToValue = -11;			
		}
		GameObject.Find("LevelIndicator"+currentWorld).GetComponent<SpriteRenderer>().sprite = notSelectedIndicator;
		GameObject.Find("LevelIndicator"+(int)(-snapToValue)).GetComponent<SpriteRenderer>().sprite = selectedIndicator;
		// currentWorld + snapToValue equals the current index minus the target index, as in
		// SnapToWorldButton.
		glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce((currentWorld+(int)snapToValue)*100,0,0,ForceMode.Acceleration);
		while(true){
		worldsHolder.transform.position = Vector3.Lerp(worldsHolder.transform.position, Vector3.right*snapToValue*6, 10f * Time.deltaTime);
		SpaceHolder.transform.position = Vector3.Lerp(SpaceHolder.transform.position, new Vector3 (1+snapToValue/2.5f,0,9.424f), 10f * Time.deltaTime);
			if(Vector3.Distance(worldsHolder.transform.position, Vector3.right*snapToValue*6) < 0.05f){
				worldsHolder.transform.position = Vector3.right*snapToValue*6;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		
		leteciTanjir.transform.parent.localPosition = new Vector3(6*(int)(-snapToValue),2.790409f,1);
		leteciTanjir.GetComponent<Animation>().PlayQueued("Mapa tanjir se javlja",QueueMode.PlayNow);	
		GameObject.Find("WARP leteceg tanjira").GetComponent<Animator>().Play("Worp za leteci tanjir",0,0);
		currentWorld = (int)(-snapToValue);
		// Restored here before the world 9 text, but nothing yields after this, so both orders
		// finish in the same frame.
		userScrolControl=true;
		
		if (snapToValue == -9){
			string koja = LanguageManager.myCakeText;
			int sansa = UnityEngine.Random.Range(0,80);
			if (sansa < 20){
				koja = LanguageManager.commingSoonText;
			}else if (sansa < 40){
				koja = LanguageManager.notCakeText;
			}else if (sansa <60){
				koja = LanguageManager.cherryCakeText;
			}
			GameObject.Find("funnyText").GetComponent<TextMesh>().text = koja;
			GameObject.Find("funnyText").GetComponent<TextMesh>().AdjustFontSize(true, true, true, false);
		}
	}

	
	
	
	
	/// <summary>
	/// Onoff 1 saves the scale in scaleSave and shrinks the button to 80%, or to 97% for names
	/// containing "Mapa Sv". 2 restores the scale, and 3 also clears clickedOn; other values do
	/// nothing. A single scaleSave is shared, so a restore applies the scale saved by the last
	/// press and must pair with the same button.
	/// </summary>
	private void AnimateButton(GameObject btn, int Onoff){
		if(btn.name == "Ivice za Windows"){	return; }
		float skale = 0.8f;
		if(btn.name.Contains("Mapa Sv")) skale = 0.97f;
		if(Onoff == 1){
			scaleSave = btn.transform.localScale;
			btn.transform.localScale = scaleSave*skale;
		}else if(Onoff == 2){
			btn.transform.localScale = scaleSave;
		}else if(Onoff == 3){
			btn.transform.localScale = scaleSave;
			clickedOn = null;
		}
	}
	

	private GameObject RaycastFunct(Vector3 v){
		// Touches are ignored entirely while animOut is set on CydaRioAdsAds.activeObject.
		if(CydaRioAdsAds.activeObject.animOut)
			return null;
		RaycastHit hit;
		
		// The screen point is pushed 10 units forward and cast up to 500 units, and the mask
		// excludes layers 15 and 2.
		Ray ray = GameObject.Find ("Camera").GetComponent<Camera>().ScreenPointToRay (v + Vector3.forward * 10);
		if(Physics.Raycast (ray, out hit, 500,~(1<<15|1<<2))){
			// Hits on inAppScreen, busyScreen or layers 12 and 15 block the touch by returning
			// null.
			if(hit.transform.name == "inAppScreen")
				return null;
			else if(hit.transform.name == "busyScreen")    
				return null;
			else if(hit.transform.gameObject.layer == 12)
				return null;
			else if(hit.transform.gameObject.layer == 15)
				return null;
			else{
				// A touch on anything other than buyLife closes the heart shop. It plays "Srce
				// shop izlazi" backwards from its end, then clears kupovinaSrca.
				if(kupovinaSrca == true && hit.transform.name != "buyLife"){
					GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
					GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
					GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
					kupovinaSrca = false;
				}
				return hit.transform.gameObject;
			}
		}else{
			// Falls back to "Main Camera" when the first camera hits nothing; only layer 12 is
			// rejected here.
			ray = GameObject.Find ("Main Camera").GetComponent<Camera>().ScreenPointToRay ((v) + Vector3.forward * 10);
			if(Physics.Raycast (ray, out hit, 500,~(1<<15|1<<2))){
				if(hit.transform.gameObject.layer == 12)
					return null;
				else{
					if(kupovinaSrca == true && hit.transform.name != "buyLife"){
						GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
						GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
						GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
						kupovinaSrca = false;
					}
					
					return hit.transform.gameObject;
				}
			}else{
					
				// Even a touch that hits nothing on either camera closes an open heart shop.
				if(kupovinaSrca == true){
					GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
					GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
					GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
					kupovinaSrca = false;
				}
				return null;
			}
			
			
			}
	}
	
	
	
	
	/// <summary>
	/// animOtk is a world number, and the map index is animOtk-1. The played flag is saved before
	/// any animation starts. Both exits remove toUnlock[0], so callers must start this with
	/// toUnlock[0].
	/// </summary>
	IEnumerator OtkljucajSvetNow(int animOtk){
		Debug.Log("Njaaaa"+animOtk);
		PlayerPrefs.SetInt("world"+animOtk+"UnlockedAnim", 1);
		PlayerPrefs.Save();
		
		// A world that already has a star is skipped. It is removed from toUnlock and the next entry
		// is started.
		if(PlayerPrefs.GetInt("world"+animOtk+"star1") > 0){
			animOtk = -1;
			Debug.Log(11111);
			toUnlock.RemoveAt (0);
			if(toUnlock.Count > 0)
				StartCoroutine ("OtkljucajSvetNow", toUnlock[0]);
			else
				animiranjeOtkljucavanja = -1;
			yield break;
		}
		
		// Activates that world's map object and sets its skipDeactive flag; numbers outside 2..11
		// match no case.
		switch(animOtk){
			case 2: skipDeactive2=true;
					MapaSvetovi_2.SetActive(true);
				break;
			case 3: skipDeactive3=true;
					MapaSvetovi_3.SetActive(true);
				break;
			case 4: skipDeactive4=true;
					MapaSvetovi_4.SetActive(true);
				break;
			case 5: skipDeactive5=true;
					MapaSvetovi_5.SetActive(true);
				break;
			case 6: skipDeactive6=true;
					MapaSvetovi_6.SetActive(true);
				break;
			case 7: skipDeactive7=true;
					MapaSvetovi_7.SetActive(true);
				break;
			case 8: skipDeactive8=true;
					MapaSvetovi_8.SetActive(true);
				break;
			case 9: skipDeactive9=true;
					MapaSvetovi_9.SetActive(true);
				break;
			case 10: skipDeactive10=true;
					MapaSvetovi_10.SetActive(true);
				break;
			case 11: skipDeactive11=true;
					MapaSvetovi_11.SetActive(true);
				break;
		}
		 
		// The planet starts at grey 0.3 and its star counter at zero scale, so the reveal loop can
		// brighten and grow them.
		GameObject.Find("skupljeneZvezde"+(animOtk)).transform.localScale=Vector3.zero;
		GameObject.Find("Mapa Svetovi_"+animOtk).SpriteRenderer().color = new Color(0.3f,0.3f,0.3f);
		yield return null;
		

		if(SoundManager.soundOn == true){
			GameObject.Find("soundUnlockPlanet").GetComponent<AudioSource>().Play();
		}



		

		GameObject.Find ("LevelIndicator0").GetComponent<SpriteRenderer>().sprite = notSelectedIndicator;
		// World number 3 maps to indicator 2 and worldsHolder x -12.
		GameObject.Find("LevelIndicator"+(int)(animOtk-1)).GetComponent<SpriteRenderer>().sprite = selectedIndicator;
		glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce((currentWorld-(animOtk-1))*100,0,0,ForceMode.Acceleration);

		
		while(true){
		// Uses a fixed 0.2 fraction per frame, not deltaTime, so this pan lasts a number of frames
		// rather than a set time.
		worldsHolder.transform.position = Vector3.Lerp(worldsHolder.transform.position, Vector3.left*(animOtk-1)*6, 0.2f);
		SpaceHolder.transform.position = Vector3.Lerp(SpaceHolder.transform.position, new Vector3 (1-(animOtk-1)/2.5f,0,9.424f), 0.2f);
			if(Vector3.Distance(worldsHolder.transform.position, Vector3.left*(animOtk-1)*6) < 0.05f){
				worldsHolder.transform.position = Vector3.left*(animOtk-1)*6;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		
		leteciTanjir.transform.parent.localPosition = new Vector3(6*(int)(animOtk-1),2.790409f,1);
		leteciTanjir.GetComponent<Animation>().PlayQueued("Mapa tanjir se javlja",QueueMode.PlayNow);	
		GameObject.Find("WARP leteceg tanjira").GetComponent<Animator>().Play("Worp za leteci tanjir",0,0);
		currentWorld = (int)(animOtk-1);
		
		
		
		
		
		
		yield return new WaitForSeconds(0.2f);
		
		GameObject.Find("Mapa Svetovi_"+animOtk).transform.FindChild("1Mapa zakljucana planeta").GetComponent<Animation>()["kad otkljuca svet"].speed = 1;
		GameObject.Find("Mapa Svetovi_"+animOtk).transform.FindChild("1Mapa zakljucana planeta").GetComponent<Animation>().Play("kad otkljuca svet");
		
		float naRHT = 0;
		float naRHT2 =  GameObject.Find("Mapa Svetovi_"+animOtk).SpriteRenderer().color.r;
		
		GameObject.Find("Mapa Svetovi_"+animOtk).GetComponent<Collider>().enabled=true;
		
		// Each frame adds 0.05 to the brightness and the counter scale, so about 20 frames take
		// the counter to full size. The colour is then set to white exactly.
		while(naRHT<1){
			GameObject.Find("Mapa Svetovi_"+animOtk).transform.FindChild("Senka za zvezdu").SpriteRenderer().GetComponent<Renderer>().enabled=false;
			GameObject.Find("Mapa Svetovi_"+animOtk).SpriteRenderer().color = new Color(naRHT2+0.05f,naRHT2+0.05f,naRHT2+0.05f);
			GameObject.Find("skupljeneZvezde"+(animOtk)).transform.localScale= new Vector3(naRHT+0.05f,naRHT+0.05f,naRHT+0.05f);
			naRHT2+=0.05f;
			naRHT+=0.05f;
			yield return new WaitForEndOfFrame();
		}
		GameObject.Find("Mapa Svetovi_"+animOtk).SpriteRenderer().color = Color.white;
				
				
				
		animOtk=-1;
		// Stars are reloaded once the reveal finishes, before the finished entry is dropped and
		// the next unlock is chained.
		LoadStars();
		string ela = string.Empty;
		// Logs the queue before and after removal, for example "3###5###" then "5###".
		foreach(int i in toUnlock){
			ela += i + "###";
		}
		
		Debug.Log(ela);
		toUnlock.RemoveAt (0);
		 ela = string.Empty;
		foreach(int i in toUnlock){
			ela += i + "###";
		}
		Debug.Log(ela);
		if(toUnlock.Count > 0)
			StartCoroutine ("OtkljucajSvetNow", toUnlock[0]);
		else
			animiranjeOtkljucavanja = -1;
		}
		
}
