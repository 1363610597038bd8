/*
 * Coroutines on the level-selection behaviour sequence world unlocks, the loading-screen
 * transitions and the return from inside a world to the map. OtkljucajZvezde positions the world
 * strip, plays the star-counter animations, then walks a chain of star thresholds. Each step
 * writes PlayerPrefs keys for the next world and waits on OtkljucajSvet, which queues the world
 * number in toUnlock. The shared field animiranjeOtkljucavanja carries the current world number
 * through that chain, and OtkljucajZvezde, odbaci and MoveToNext reset it to -1.
 * LoadingAnimacijaPojavljivanje plays the loading tiles in order and then loads GameScene, while
 * LoadingAnimacijaIzlaz plays them out in random order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class LevelSelectionScript : MonoBehaviour
{

		void loadBack ()
		{
				// Loads the scene at build index 0.
				Application.LoadLevel (0);
		}

		private IEnumerator OtkljucajZvezde ()
		{
		
				GameObject.Find ("LevelIndicator0").GetComponent<SpriteRenderer> ().sprite = notSelectedIndicator;
				// Indicators are zero-based while animiranjeOtkljucavanja is one-based, so world 3
				// highlights "LevelIndicator2".
				GameObject.Find ("LevelIndicator" + (animiranjeOtkljucavanja - 1)).GetComponent<SpriteRenderer> ().sprite = selectedIndicator;
				// The world strip moves 6 units left per world, so loadSvetUcitavanje 3 puts it at
				// x = -12.
				worldsHolder.transform.position = new Vector3 (-6 * (loadSvetUcitavanje - 1), 0, 0);

				numberOfWorld = loadSvetUcitavanje;

				yield return new WaitForSeconds (2f);
				// The object is shifted 50 units left before it is reparented under "Svetovi" and
				// its animation plays.
				GameObject.Find ("nivoZvezda").transform.Translate (-50f, 0f, 0f);

				GameObject.Find ("nivoZvezda").transform.parent = GameObject.Find ("Svetovi").transform;
				GameObject.Find ("nivoZvezda").GetComponent<Animation> ().Play ();

				nastavi1 = true;
				GameObject.Find ("dodaci novi_5").GetComponent<Animation> ().Play ();
				GameObject.Find ("skupljeneZvezde" + animiranjeOtkljucavanja).GetComponent<Animation> ().Play ();
 
				// Keeps the count before the slash and replaces the denominator with 60, so
				// "42/45" becomes "42/60". The object and its first child both get the same text.
				string[] skupljeneZvezde = Extensions.TextMesh (GameObject.Find ("skupljeneZvezde" + animiranjeOtkljucavanja)).text.Split ('/');
				Extensions.TextMesh (GameObject.Find ("skupljeneZvezde" + animiranjeOtkljucavanja)).text = skupljeneZvezde [0] + "/60";
				Extensions.TextMesh (GameObject.Find ("skupljeneZvezde" + animiranjeOtkljucavanja).transform.GetChild (0)).text = skupljeneZvezde [0] + "/60";
				yield return new WaitForSeconds (0.5f);
				// Unlocking world 2 has no star threshold. It needs only the current world to be 1
				// and the "world2UnlockedAnim" key to be absent.
				if (animiranjeOtkljucavanja == 1) {
						print (2222);
						if (!PlayerPrefs.HasKey ("world2UnlockedAnim")) {
								print (1111);
								PlayerPrefs.SetInt ("world2star1", 0);
								PlayerPrefs.SetInt ("world2Unlocked", 2);
								PlayerPrefs.Save ();
								animiranjeOtkljucavanja = 2;
								// This waits only for OtkljucajSvet, which returns after one
								// frame. It does not wait for the unlock animation that it may
								// start.
								yield return StartCoroutine ("OtkljucajSvet", animiranjeOtkljucavanja);
						}
				}

		
				// The thresholds rise by 40, from 50 up to 370. Each block advances
				// animiranjeOtkljucavanja, so one run can cascade. Starting at 1 with 100 stars
				// and no "Anim" keys, it unlocks worlds 2 and 3 and then stops, because 100 < 130.
				// This method only reads the "Anim" keys and never sets them.
				if (animiranjeOtkljucavanja == 2 && totalStars >= 50 && !PlayerPrefs.HasKey ("world3UnlockedAnim")) {

				
						PlayerPrefs.SetInt ("world3star1", 0);
						PlayerPrefs.SetInt ("world3Unlocked", 2);
						PlayerPrefs.Save ();
						animiranjeOtkljucavanja = 3;
						yield return StartCoroutine ("OtkljucajSvet", animiranjeOtkljucavanja);
				}
		  

				
				if (animiranjeOtkljucavanja == 3 && totalStars >= 90 && !PlayerPrefs.HasKey ("world4UnlockedAnim")) {
		 
						PlayerPrefs.SetInt ("world4star1", 0);
						PlayerPrefs.SetInt ("world4Unlocked", 2);
						PlayerPrefs.Save ();
						animiranjeOtkljucavanja = 4;
						yield return StartCoroutine ("OtkljucajSvet", animiranjeOtkljucavanja);
				}
		  
 
				if (animiranjeOtkljucavanja == 4 && totalStars >= 130 && !PlayerPrefs.HasKey ("world5UnlockedAnim")) {
	 

						PlayerPrefs.SetInt ("world5star1", 0);
						PlayerPrefs.SetInt ("world5Unlocked", 2);
						PlayerPrefs.Save ();
						animiranjeOtkljucavanja = 5;
						yield return StartCoroutine ("OtkljucajSvet", animiranjeOtkljucavanja);
				}
		  
                                                            
				
				if (animiranjeOtkljucavanja == 5 && totalStars >= 170 && !PlayerPrefs.HasKey ("world6UnlockedAnim")) {
		 

						PlayerPrefs.SetInt ("world6star1", 0);
						PlayerPrefs.SetInt ("world6Unlocked", 2);
						PlayerPrefs.Save ();
						animiranjeOtkljucavanja = 6;
						yield return StartCoroutine ("OtkljucajSvet", animiranjeOtkljucavanja);
				}
		  
     

		
				if (animiranjeOtkljucavanja == 6 && totalStars >= 210 && !PlayerPrefs.HasKey ("world7UnlockedAnim")) {
		  

						PlayerPrefs.SetInt ("world7star1", 0);
						PlayerPrefs.SetInt ("world7Unlocked", 2);
						PlayerPrefs.Save ();
						animiranjeOtkljucavanja = 7;
						yield return StartCoroutine ("OtkljucajSvet", animiranjeOtkljucavanja);
				}
		  
    

		
				if (animiranjeOtkljucavanja == 7 && totalStars >= 250 && !PlayerPrefs.HasKey ("world8UnlockedAnim")) {
		

						PlayerPrefs.SetInt ("world8star1", 0);
						PlayerPrefs.SetInt ("world8Unlocked", 2);
						PlayerPrefs.Save ();
						animiranjeOtkljucavanja = 8;
						yield return StartCoroutine ("OtkljucajSvet", animiranjeOtkljucavanja);
				}
		  
    

		
				if (animiranjeOtkljucavanja == 8 && totalStars >= 290 && !PlayerPrefs.HasKey ("world9UnlockedAnim")) {


						PlayerPrefs.SetInt ("world9star1", 0);
						PlayerPrefs.SetInt ("world9Unlocked", 2);
						PlayerPrefs.Save ();
						animiranjeOtkljucavanja = 9;
						yield return StartCoroutine ("OtkljucajSvet", animiranjeOtkljucavanja);
				}
		  
     

		
				if (animiranjeOtkljucavanja == 9 && totalStars >= 330 && !PlayerPrefs.HasKey ("world10UnlockedAnim")) {
		
						PlayerPrefs.SetInt ("world10star1", 0);
						PlayerPrefs.SetInt ("world10Unlocked", 2);
						PlayerPrefs.Save ();
						animiranjeOtkljucavanja = 10;
						yield return StartCoroutine ("OtkljucajSvet", animiranjeOtkljucavanja);
				}
		  
      

		
				if (animiranjeOtkljucavanja == 10 && totalStars >= 370 && !PlayerPrefs.HasKey ("world11UnlockedAnim")) {
			

						PlayerPrefs.SetInt ("world11star1", 0);
						PlayerPrefs.SetInt ("world11Unlocked", 2);
						PlayerPrefs.Save ();
						animiranjeOtkljucavanja = 11;
						yield return StartCoroutine ("OtkljucajSvet", animiranjeOtkljucavanja);
				}
		  
		     
		
				// Star totals are reloaded once, after the whole chain, and then the shared world
				// marker is cleared.
				LoadStars ();
				animiranjeOtkljucavanja = -1;
		
		}

		/// <summary>
		/// Clears the unlock marker so that no chained unlock keys off a stale world number.
		/// </summary>
		void odbaci ()
		{
				animiranjeOtkljucavanja = -1;
		}

		/// <summary>
		/// Same body as OtkljucajSvet.
		/// </summary>
		private IEnumerator OtkljucajSvetReg (int animOtk)
		{
				// The list is created on first use, and that first entry starts OtkljucajSvetNow
				// right away.
				if (toUnlock == null) {
						print (333);
						toUnlock = new List<int> ();
						toUnlock.Add (animOtk);
						
						StartCoroutine ("OtkljucajSvetNow", animOtk);
			
						
				} else {
						
						
						// An empty list means no unlock is queued ahead, so this one starts at
						// once. A non-empty list only gets the number appended, and nothing in
						// this method starts it.
						if (toUnlock.Count == 0) {
								print (4444);
								toUnlock.Add (animOtk);
								StartCoroutine ("OtkljucajSvetNow", animOtk);
						} else {
								print (6666);
								toUnlock.Add (animOtk);
						}
		
						
				}
				yield return null;
		
		}

		/// <summary>
		/// Serialises unlock animations through the shared toUnlock list, and yields once after
		/// queuing.
		/// </summary>
		private IEnumerator OtkljucajSvet (int animOtk)
		{
				if (toUnlock == null) {
						print (333);
						toUnlock = new List<int> ();
						toUnlock.Add (animOtk);
						
						StartCoroutine ("OtkljucajSvetNow", animOtk);
			
						
				} else {
						
						
						if (toUnlock.Count == 0) {
								print (4444);
								toUnlock.Add (animOtk);
								StartCoroutine ("OtkljucajSvetNow", animOtk);
						} else {
								print (6666);
								toUnlock.Add (animOtk);
						}
		
						
				}
				yield return null;
		
		}

		private IEnumerator LoadingAnimacijaIzlaz ()
		{
	

			// LoadingActive stays true from the exit sound until the last tile animation has had
			// 0.5 s to run.
			LoadingActive = true;
			
				if (SoundManager.soundOn) {
						GameObject.Find ("soundLoadingOdlazi").GetComponent<AudioSource> ().Play ();
				}
		
				GameObject loading = GameObject.Find ("LOADING");
				// Holds the numbers 1 to childCount, matching the child names "Holder kockica
				// loading" plus a number.
				List<int> nizKraj = new List<int> ();
				for (int j = 0; j < loading.transform.childCount; j++) {
						nizKraj.Add (j + 1);
				}
				yield return new WaitForSeconds (1);
		
				for (int j = 0; j < loading.transform.childCount; j++) {
						// Each pick is removed from the list, so every holder plays exactly once
						// in random order. With 3 children, for example, the ranges shrink 0–2,
						// 0–1, 0–0.
						int range = UnityEngine.Random.Range (0, nizKraj.Count);
						int val = nizKraj [range];
						nizKraj.RemoveAt (range);
						loading.transform.FindChild ("Holder kockica loading" + val).GetComponentInChildren<Animation> ().Play ("Loading se sklanja"); 
						yield return new WaitForSeconds (0.01f);
				}
				yield return new WaitForSeconds (0.5f);
		
				LoadingActive = false;
		
		}

		private IEnumerator LoadingAnimacijaPojavljivanje ()
		{
	
				// This method never clears LoadingActive. It ends by loading another scene.
				LoadingActive = true;
				GameObject loading = GameObject.Find ("LOADING");
				// Keeps the camera alive through the scene load into GameScene.
				DontDestroyOnLoad (GameObject.Find ("Camera"));
				yield return new WaitForSeconds (.2f);
				for (int j = 0; j < loading.transform.childCount; j++) {
		
			
						// Tiles enter in name order 1..childCount, spaced by
						// pauzaIzmedjuLoadingaEnter.
						loading.transform.FindChild ("Holder kockica loading" + (j + 1)).GetComponentInChildren<Animation> ().Play ("Loading se pojavljuje2"); 
						yield return new WaitForSeconds (pauzaIzmedjuLoadingaEnter);
				}
				yield return new WaitForSeconds (0.5f);
				
				Application.LoadLevel ("GameScene");
		}

		private IEnumerator MoveToNext ()
		{
				NivoiHolder.GetComponent<Animation> ().Stop ();
		
				// Speed -1 with normalizedTime 1 plays the entry clip backwards from its end,
				// taking the back button out.
				GameObject.Find ("ButtonBack").GetComponent<Animation> () ["buttonBackEnters"].speed = -1;
				GameObject.Find ("ButtonBack").GetComponent<Animation> () ["buttonBackEnters"].normalizedTime = 1; 
				GameObject.Find ("ButtonBack").GetComponent<Animation> ().Play ("buttonBackEnters");
		
				
				GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation> () ["Monitor odlazi"].speed = -1;
				GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation> () ["Monitor odlazi"].normalizedTime = 1; 
				GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation> ().Play ("Monitor odlazi");
				

				// Puts the level holder back at its fixed off-map position.
				NivoiHolder.transform.position = new Vector3 (12.5f, -8.4042f, 2.24395f);
		
				InsideWorld = false;
				// The world's collider is re-enabled and its return clip played before the
				// reference is cleared. After it is set to null, these calls would fail.
				selectedWorld.GetComponent<Collider> ().enabled = true;
		
				selectedWorld.GetComponent<Animation> ().Stop ();
				selectedWorld.GetComponent<Animation> () ["Svet se vraca"].speed = 1;
				selectedWorld.GetComponent<Animation> () ["Svet se vraca"].normalizedTime = 0; 
				selectedWorld.GetComponent<Animation> ().Play ("Svet se vraca");
		
				selectedWorld = null;
		
				// -1 marks that no world is open.
				numberOfWorld = -1;
		
		
				GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation> () ["Leteci tanjir mapa warp nazad"].speed = 1;
				GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation> () ["Leteci tanjir mapa warp nazad"].normalizedTime = 0; 
				GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation> ().Play ("Leteci tanjir mapa warp nazad");
		
				GetComponent<Animation> () ["Mapa Worp kamera"].speed = 1;
				GetComponent<Animation> () ["Mapa Worp kamera"].normalizedTime = 0; 
				GetComponent<Animation> ().Play ("Mapa Worp kamera nazad");
		
				leteciTanjir.GetComponent<SpriteRenderer> ().enabled = true;
				GameObject.Find ("WARP").GetComponent<Animator> ().speed = 1;
				// Restarts the warp background state from time 0 on layer 0.
				GameObject.Find ("WARP").GetComponent<Animator> ().Play ("Warp pozadina nazad", 0, 0.0f);
		
				// The two snaps run one after the other, and each is awaited before the marker is
				// reset.
				yield return StartCoroutine ("SnapToWorldButton", 0);
				yield return StartCoroutine ("SnapToWorldButton", 1);
		
				animiranjeOtkljucavanja = -1;
		
		}
}
