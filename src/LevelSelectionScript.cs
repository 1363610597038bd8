/*
 * Holds the level-selection scene's state and, in this part, applies the result of a completed
 * in-app purchase. The fields keep per-world star arrays and star totals, per-world unlock and
 * skip flags, scroll limits, and scene objects assigned in the inspector. AnimInApp takes a
 * product id string and runs every branch whose id equals it. A coin pack reports the purchase
 * through ServerManager, adds the same coin count with CoinManager and emits coin particles. Some
 * ids also set the RemoveAds preference, and "Levels" writes world unlock keys to PlayerPrefs and
 * updates map objects in the scene. An id that matches no branch changes nothing.
 */
using UnityEngine;
using ArabicSupport;
using System.Collections.Generic;

public partial class LevelSelectionScript : MonoBehaviour {
	private bool inAppOut;
	private Rigidbody glavaZaAnimiranje;
	private GameObject levelInformationHolder;
	public Sprite selectedIndicator;
	public Sprite notSelectedIndicator;
	private GameObject worldsHolder;
	private GameObject selectedWorld;
	private int numberOfWorld;
	private int numberOfLevel;
	private Animator anim;
	private GameObject leteciTanjir;
	public Sprite[] starsSprites;
	private bool InsideWorld; //Check if we are in map or levelInformationHolder
	public GameObject introUno;

	private float previousX;
	private float forceX;
	private bool infoOZivotima; //baner za unlockovanje novih planeta
	
	private bool moveWithForce;
	private bool isClicked;
	private float aspectRatio;
	private int currentWorld;
	
	private GameObject SpaceHolder;
	private GameObject NivoiHolder;

	private bool levelInfoOut; //Check if levelInfo is out
	private bool LoadingActive;
	public GameObject loadingStuff;
	private TextAsset tableLevel;

	public int animiranjeOtkljucavanja = -1;

	private bool userScrolControl = true; //brani da pomeris mapu i da to ljulja nivoe dok se pravi kam ili dok si u zoomu nivoa
	private float rightEdge = -9f; //koliko moze da se ode kad se mapa pomera desno
	private float leftEdge = 1f; //koliko moze da se ode kad se mapa pomera levo
	public Sprite[] tipoviIgara; //0 - Bubble,1 -candy, 2 - ring, 3 - Holder
	public int totalStars; //huge total of stars
	//1 even coins unlocked
	public int totalStars1;
	//2 bubble gum unlocked
	public int totalStars2;
	//3 cake balls unlocked
	public int totalStars3;
		public int totalStars4;
		public int totalStars5;
		public int totalStars6;
		public int totalStars7;
		public int totalStars8;
		public int totalStars9;
		public int totalStars10;
		public int totalStars11;
	//WORLD STARS BEGIN
	//------------------------------------------------------------------------
	//STARS WORLD 1
	public int[] starsWorld1; //level (level nazivam po indeksu array)
	public int[] starsWorld2;
	public int[] starsWorld3;
	public int[] starsWorld4;
	public int[] starsWorld5;
	public int[] starsWorld6;
	public int[] starsWorld7;
	//STARS WORLD 8
	public int[] starsWorld8;
		public int[] starsWorld9;
		public int[] starsWorld10;
		public int[] starsWorld11;
		//------------------------------------------------------------------------
		//WORLD STARS END
		//WORLD SKIP DEACTIVATION
		//------------------------------------------------------------------------
		string oldPrev;
	private bool skipDeactive2;
	private bool skipDeactive3;
	private bool skipDeactive4;
	private bool skipDeactive5;
	private bool skipDeactive6;
	private bool skipDeactive7;
	private bool skipDeactive8;
	private bool skipDeactive9;
	private bool skipDeactive10;
	private bool skipDeactive11;
	//------------------------------------------------------------------------
	//WORLD SKIP DEACTIVATION END
	public static int loadSvetUcitavanje = -1;
	public float pauzaIzmedjuLoadingaEnter = 0.04f;
	public float pauzaIzmedjuLoadingaExit = 0.04f;

	//DRUGACIJI POCETAK IGRE STO SE TICE OTKLJUCAVANJA
	bool kupovinaSrca;
	bool sveDozvoljeno;
	private bool Dozvoljeno2;
	private bool Dozvoljeno3;
	private bool Dozvoljeno4;
	private bool Dozvoljeno5;
	private bool Dozvoljeno6;
	private bool Dozvoljeno7;
	private bool Dozvoljeno8;
	private bool Dozvoljeno9;
	private bool Dozvoljeno10;
	private bool Dozvoljeno11;

	public GameObject MapaSvetovi_1;
	public GameObject MapaSvetovi_2;
	public GameObject MapaSvetovi_3;
	public GameObject MapaSvetovi_4;
	public GameObject MapaSvetovi_5;
	public GameObject MapaSvetovi_6;
	public GameObject MapaSvetovi_7;
	public GameObject MapaSvetovi_8;
	public GameObject MapaSvetovi_9;
	public GameObject MapaSvetovi_10;
	public GameObject MapaSvetovi_11;
	public static bool onPauseExit;
	public static bool aktivanNastavi;
	bool nastavi1;
	bool nastavi2;
	
	List<int> toUnlock; //svi srce okviri se stave u ovu listu
	
	GameObject clickedOn;//UZ POMOC OVOG DUGMETA SE VIDI GDE SI KLIKNUO PRE NEGO STO SI GA OTVORIO
	
	Vector3 scaleSave;// da pamti scale na world-u pa da ga po tome minimizuje
	
	private float startX;

	static Dictionary<string, int> eb;
	static Dictionary<string, int> ec;
	static Dictionary<string, int> ed;
	static Dictionary<string, int> ee;

	/// <summary>
	/// Chooses the effect by exact, case-sensitive string equality against each known id in a chain
	/// of separate ifs. For example, "jewelsmall" is reported with the "Android" label, while
	/// "JewelSmall" takes the Amazon branch, although both grant 600 coins. The ids are all
	/// distinct, so at most one branch runs for any call.
	/// </summary>
	void AnimInApp(string what)
	{
		// Store label passed to ServerManager by the lowercase ids (jewel*, small…tera). The other
		// groups pass their own literal labels: "WS", "WP8", "Yandex", "Amazon" and "Samsung".
		string _store = "Android";
		if (what == "RemoveAds")
		{
			// The flag is saved before the scene changes. The two objects below are looked up by
			// name without a null check, so both must exist and be active in the scene when this
			// id arrives. GameObject.Find does not return inactive objects.
			PlayerPrefs.SetInt("RemoveAds",1);
			PlayerPrefs.Save();
			GameObject.Find("smallBack2").SetActive(false);
			GameObject.Find("ButtonRestore").SetActive(false);
		}
		if (what == "jewelsmall")
		{
			// Each coin branch follows the same pattern: AddInApp gets the product id, the coin
			// count, the price and the store label, then coins are added locally through
			// AddCoinsNoServer with the same count. The object named "coins partikli" must be
			// active and carry a ParticleSystem. Otherwise the Find or GetComponent call fails
			// before the coins are added in branches where the emit comes first.
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		if (what == "jewelmedium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(1800);
		}
		if (what == "jewellarge")
		{
			// jewellarge, jewelmega, jewelgiga and jeweltera also store RemoveAds = 1 and save.
			// Unlike the "RemoveAds" branch, they do not hide smallBack2 or ButtonRestore.
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(4200);
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.Save();
		}
		if (what == "jewelmega")
		{
			ServerManager.activeObject.AddInApp(what, 8500, 19.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(8500);
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.Save();
		}
		if (what == "jewelgiga")
		{
			ServerManager.activeObject.AddInApp(what, 23000, 49.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(23000);
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.Save();
		}
		if (what == "jeweltera")
		{
			ServerManager.activeObject.AddInApp(what, 46500, 99.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(46500);
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.Save();
		}
		if (what == "Levels")
		{
			// Sets Unlocked and world2Unlocked through world9Unlocked to 3. No worldNUnlocked key
			// is written here for world 10 or world 11.
			PlayerPrefs.SetInt("Unlocked", 1);
			PlayerPrefs.SetInt ("world9Unlocked", 3);
			PlayerPrefs.SetInt ("world8Unlocked", 3);
			PlayerPrefs.SetInt ("world7Unlocked", 3);
			PlayerPrefs.SetInt ("world6Unlocked", 3);
			PlayerPrefs.SetInt ("world5Unlocked", 3);
			PlayerPrefs.SetInt ("world4Unlocked", 3);
			PlayerPrefs.SetInt ("world3Unlocked", 3);
			PlayerPrefs.SetInt ("world2Unlocked", 3);
			// Seeds world2star1…world10star1 with 0 only when the key is missing, so a star score
			// already saved for a world's first level is kept. Save runs only inside each branch
			// that writes.
			if (!PlayerPrefs.HasKey ("world2star1")) 
			{
				PlayerPrefs.SetInt ("world2star1", 0);
				PlayerPrefs.Save ();
			}
			
			if (!PlayerPrefs.HasKey ("world3star1")) 
			{
				PlayerPrefs.SetInt ("world3star1", 0);
				PlayerPrefs.Save ();
			}
			if (!PlayerPrefs.HasKey ("world4star1")) 
			{
				PlayerPrefs.SetInt ("world4star1", 0);
				PlayerPrefs.Save ();
			}
			if (!PlayerPrefs.HasKey ("world5star1")) 
			{
				PlayerPrefs.SetInt ("world5star1", 0);
				PlayerPrefs.Save ();
			}
			if (!PlayerPrefs.HasKey ("world6star1")) 
			{
				PlayerPrefs.SetInt ("world6star1", 0);
				PlayerPrefs.Save ();
			}
			if (!PlayerPrefs.HasKey ("world7star1")) 
			{
				PlayerPrefs.SetInt ("world7star1", 0);
				PlayerPrefs.Save ();
			}
			if (!PlayerPrefs.HasKey ("world8star1")) 
			{
				PlayerPrefs.SetInt ("world8star1", 0);
				PlayerPrefs.Save ();
			}
			if (!PlayerPrefs.HasKey ("world9star1")) 
			{
				PlayerPrefs.SetInt ("world9star1", 0);
				PlayerPrefs.Save ();
			}
			if (!PlayerPrefs.HasKey ("world10star1")) 
			{
				PlayerPrefs.SetInt ("world10star1", 0);
				PlayerPrefs.Save ();
			}
			
			// Sets this instance's flag for the current scene. It is not persisted.
			sveDozvoljeno = true;
			
			// This Save also commits the worldNUnlocked values set above in the case where every
			// star key already existed and no earlier Save ran.
			PlayerPrefs.SetInt ("Unlocked", 1);
			PlayerPrefs.Save ();
			// Each banner lookup is null-checked because Find returns null for objects that are
			// absent or already inactive. For example, one that was hidden by an earlier purchase
			// is skipped. The button's parent is deactivated, not the button itself.
			if (GameObject.Find ("UnlockLevels2") != null) 
			{
				GameObject.Find ("UnlockLevels2").transform.parent.gameObject.SetActive (false);
			}
			if (GameObject.Find ("UnlockLevels") != null) 
			{
				GameObject.Find ("UnlockLevels").transform.parent.gameObject.SetActive (false);
			}
			if (GameObject.Find ("UnlockLevels3") != null) 
			{
				GameObject.Find ("UnlockLevels3").transform.parent.gameObject.SetActive (false);
			}
			if (GameObject.Find ("UnlockLevels4") != null) 
			{
				GameObject.Find ("UnlockLevels4").transform.parent.gameObject.SetActive (false);
			}
			if (GameObject.Find ("UnlockLevels5") != null) 
			{
				GameObject.Find ("UnlockLevels5").transform.parent.gameObject.SetActive (false);
			}
			if (GameObject.Find ("UnlockLevels6") != null) 
			{
				GameObject.Find ("UnlockLevels6").transform.parent.gameObject.SetActive (false);
			}
			if (GameObject.Find ("UnlockLevels7") != null) 
			{
				GameObject.Find ("UnlockLevels7").transform.parent.gameObject.SetActive (false);
			}
			if (GameObject.Find ("UnlockLevels8") != null) 
			{
				GameObject.Find ("UnlockLevels8").transform.parent.gameObject.SetActive (false);
			}
			if (GameObject.Find ("UnlockLevels9") != null) 
			{
				GameObject.Find ("UnlockLevels9").transform.parent.gameObject.SetActive (false);
			}
			if (GameObject.Find ("UnlockLevels10") != null) 
			{
				GameObject.Find ("UnlockLevels10").transform.parent.gameObject.SetActive (false);
			}
			
			// These lookups have no null checks, so funnyText and "Mapa Svetovi_3" through "Mapa
			// Svetovi_10" must be active, and each map needs a child named "1Mapa zakljucana
			// planeta". FindChild returns null for a missing child, and the localScale assignment
			// would then throw.
			GameObject.Find ("funnyText").GetComponent<Renderer>().enabled = true;
			// Resets the scale of each map's locked-planet child to one, for maps 3 to 10. Maps 2
			// and 11 are not touched here.
			GameObject.Find ("Mapa Svetovi_3").transform.FindChild ("1Mapa zakljucana planeta").localScale = Vector3.one;
			GameObject.Find ("Mapa Svetovi_4").transform.FindChild ("1Mapa zakljucana planeta").localScale = Vector3.one;
			GameObject.Find ("Mapa Svetovi_5").transform.FindChild ("1Mapa zakljucana planeta").localScale = Vector3.one;
			GameObject.Find ("Mapa Svetovi_6").transform.FindChild ("1Mapa zakljucana planeta").localScale = Vector3.one;
			GameObject.Find ("Mapa Svetovi_7").transform.FindChild ("1Mapa zakljucana planeta").localScale = Vector3.one;
			GameObject.Find ("Mapa Svetovi_8").transform.FindChild ("1Mapa zakljucana planeta").localScale = Vector3.one;
			GameObject.Find ("Mapa Svetovi_9").transform.FindChild ("1Mapa zakljucana planeta").localScale = Vector3.one;
			GameObject.Find ("Mapa Svetovi_10").transform.FindChild ("1Mapa zakljucana planeta").localScale = Vector3.one;
		}
		
		
		// Ids with the "WS" label grant the same amounts as the small, medium and large packs
		// elsewhere. Here coins are added before the particle emit, and the emit is always 5
		// whatever the pack size.
		if (what == "JewelsBlast.Small")
		{
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, "WS");
			CoinManager.AddCoinsNoServer(600);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
		}
		if (what == "JewelsBlast.Medium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "WS");
			CoinManager.AddCoinsNoServer(1800);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
		}
		if (what == "JewelsBlast.Large")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "WS");
			CoinManager.AddCoinsNoServer(4200);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			
		}
		//**************************************************** wp8
		if (what == "JewelsBlastSaga.Small")
		{
			// The WP8 ids mirror the WS amounts and also emit 5 particles for every size. The emit
			// comes before the coins here, as in most other branches.
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, "WP8");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		if (what == "JewelsBlastSaga.Medium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "WP8");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(1800);
		}
		if (what == "JewelsBlastSaga.Large")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "WP8");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(4200);
		}
		// Lowercase pack ids without the jewel prefix use the same coin counts and prices as
		// jewelsmall…jeweltera. None of them sets RemoveAds, even for mega, giga and tera.
		if (what == "small")
		{
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		if (what == "medium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(1800);
		}
		if (what == "large")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(4200);
		}
		if (what == "mega")
		{
			ServerManager.activeObject.AddInApp(what, 8500, 19.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(8500);
		}
		if (what == "giga")
		{
			ServerManager.activeObject.AddInApp(what, 23000, 49.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(23000);
		}
		if (what == "tera")
		{
			ServerManager.activeObject.AddInApp(what, 46500, 99.99f, _store);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(46500);
		}

		//******************************************************YANDEX
		if (what == "sweets.small")
		{
			// sweets.small is reported with the "Yandex" label. sweets.medium and sweets.large
			// appear further down, after the Amazon ids. Their position in the chain does not
			// change the outcome, since each id matches only its own branch.
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Yandex");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		//******************************************************AMAZON
		if (what == "JewelSmall")
		{
			// The capitalised Jewel* ids are the Amazon variants. Their amounts match the
			// lowercase small, medium and large packs, with particle counts of 5, 10 and 20.
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Amazon");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		if (what == "JewelMedium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Amazon");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(1800);
		}
		if (what == "JewelLarge")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Amazon");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(4200);
		}
		
		//*******************************************************SWEETS
		if (what == "sweets.medium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Yandex");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(1800);
		}
		if (what == "sweets.large")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Yandex");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(4200);
		}
		
		//******************************************************SAMSUNG
		if (what == "SamsungSmall")
		{
			// The Samsung ids follow the same 600, 1800 and 4200 coin ladder, with particle bursts
			// of 5, 10 and 20.
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Samsung");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		if (what == "SamsungMedium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Samsung");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(1800);
		}
		if (what == "SamsungLarge")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Samsung");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(4200);
		}
	}
}
