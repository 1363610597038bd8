/*
 * Wraps the Facebook SDK for the game. Start publishes the instance through the static
 * activeObject and initializes FB. When that finishes, OnInitComplete may start an auto-login
 * through ServerManager. Login, user info, friend list and share requests each keep the caller's
 * delegate in a single field until the SDK callback invokes it, so only one request of each kind
 * should be pending at a time. Purchases open the canvas pay dialog, and the reported status leads
 * to polling a coin server whose balance is reconciled with CoinManager. The loginInProgres flag
 * keeps CallFBLogin from overlapping itself until the login outcome is reported.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using System.Xml.Linq;
using System.Linq;

public class FacebookManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it stays null until an instance has started; with several instances,
	/// the last one to start wins.
	/// </summary>
	public static FacebookManager activeObject = null;
    /// <summary>
    /// Set by CallFBLogin and cleared by LoginCallback, by the catch block, or by the
    /// already-logged-in branch; OnInitComplete checks it before reporting a finished login.
    /// </summary>
    bool loginInProgres = false;


    void Start()
    {
        activeObject = this;
        FB.Init(OnInitComplete,OnHideUnity,null);
    }


	#region Send API

	/// <summary>
	/// Delegate for the pending GetUserInfo request, invoked by UserInfoAPICallback; each new
	/// GetUserInfo call replaces it.
	/// </summary>
	FBInfoDelegate help;

	#endregion

	#region PlatformApi

   


	public delegate void FBInfoDelegate(Dictionary<string,object> rezultati , bool uspeh);

  
	public bool IsUserLoggedIn()
	{
		return FB.IsLoggedIn;
	}
    

    /// <summary>
    /// Maps the pack name to an amount: "medium" gives 1800, "large" or "Large" gives 4200, and
    /// anything else, null included, keeps 600. The amount selects the product page for the pay
    /// dialog, and nothing happens while logged out.
    /// </summary>
    public void BuyInApp(string what)
    {
        if (FB.IsLoggedIn)
        {
            int coins = 600;
            string val = "600";
            if (what == "medium")
            {
                coins = 1800;
                val = "1800";
            }
            if (what == "large" || what == "Large")
            {
                coins = 4200;
                val = "4200";
            }

            // The request id is a random number from 151111 to 999998, because the integer
            // Random.Range excludes its maximum.
            FB.Canvas.Pay("http://games.example/JewelMania/webPLayer/coins"+val+".html", "purchaseitem", 1, 1, 1, Random.Range(151111, 999999).ToString(), null, null, ProductDialogResult);
        }
    }

    void ProductDialogResult(FBResult result)
    {

        // An error only logs. Otherwise the JSON status decides: "completed" schedules one
        // AddCoinsNew a second later, and "initiated" restarts the CheckNewCoins poll; the two
        // tests are independent.
        if (!string.IsNullOrEmpty(result.Error))
        {
            
            Debug.Log("ERROR PRODUCT DIALOG: " + result.Error);
            return;
        }
        Dictionary<string, object> dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
       
        if (dict.ContainsKey("status"))
        {
            Debug.Log(dict["status"] + "###def");
            if (dict["status"].ToString().Contains("completed"))
            {
                Debug.Log(dict["status"] + "###comp");
                Invoke("AddCoinsNew", 1f);
                
            }
            if(dict["status"].ToString().Contains("initiated"))
            {
                Debug.Log(dict["status"] + "###ini");
                // Stopping by name first ensures that only one polling loop runs when the status
                // arrives again.
                StopCoroutine("CheckNewCoins");
                StartCoroutine("CheckNewCoins");
            }
        }
        
    }

    IEnumerator CheckNewCoins()
    {
        yield return null;
        // Polls at most 50 times, two seconds apart, for about 100 seconds in all;
        // AddCoinsCoroutine2 stops this coroutine as soon as the server and local balances differ.
        int i = 50;
        while (i > 0)
        {
            yield return new WaitForSeconds(2f);
            AddCoinsNew();
            i--;
        }

    }

    void AddCoinsNew()
    {
        StartCoroutine("AddCoinsCoroutine2");
    }

    IEnumerator AddCoinsCoroutine2()
    {
        yield return null;
        // Sends the user's Facebook id with a coins value of 0 and waits for the WWW reply before
        // reading it.
        string url = "https://games.example/JewelMania/addCoins.php?fbId=" + FB.UserId + "&coins=" + 0;

        WWW www = new WWW(url);
        yield return www;


        if (string.IsNullOrEmpty(www.error))
        {
            // Drops the first 22 characters before parsing the rest as XML; a reply shorter than
            // that makes Remove throw.
            string text = www.text.Remove(0, 22);

            XElement xmlNov = XElement.Parse(text);

            IEnumerable<XElement> xmls = xmlNov.Elements();
            // The first child element's status attribute must be "YES". The second child's coins
            // attribute holds the balance, and an unparseable value falls back to the local count,
            // which changes nothing.
            if (xmls.ElementAt(0).Attribute("status").Value == "YES")
            {
                int testCoins;
                if (!int.TryParse(xmls.ElementAt(1).Attribute("coins").Value.Trim(), out testCoins))
                    testCoins = CoinManager.coins;
                // Example: server 1800 and local 600 adds the 1200 difference, while server 500
                // and local 600 sets local to 500. Either change stops the poll, and equal
                // balances leave it running.
                if (testCoins > CoinManager.coins) //trebaju mu dodazi coini
                {
                    CoinManager.AddCoinsNoServer(testCoins - CoinManager.coins);
                    StopCoroutine("CheckNewCoins");
                }
                else if (testCoins < CoinManager.coins) // mora se desynciti
                {
                    CoinManager.SetCoins(testCoins, false);
                    StopCoroutine("CheckNewCoins");
                }
            }

        }

    }

	/// <summary>
	/// Auto-login only runs when the autoLogin preference exists and the Intro scene is loaded. If
	/// the user is logged out, it starts a ServerManager login. If the user is logged in, it
	/// reports success directly, but only when no sync, ready server or login on either side is
	/// already under way.
	/// </summary>
	void OnInitComplete()
	{
        if (PlayerPrefs.HasKey("autoLogin") && Application.loadedLevelName == "Intro")
        {
            if (!FB.IsLoggedIn)
            {
                ServerManager.activeObject.Login("Poziv OnInitCompleate: " + Time.time);
            }
            else if (!ServerManager.syncInProgres && !ServerManager.serverReady && !ServerManager.activeObject.loginInPRogress && !loginInProgres)
            {
                ServerManager.activeObject.LoginFinished(true);
            }
        }
	}
    /// <summary>
    /// The app_non_users filter limits the request to friends who are not yet app users.
    /// </summary>
    public void InviteFriends()
    {
        List<object> obj = new List<object>();
        obj.Add("app_non_users");
        FB.AppRequest("Check This Out", filters: obj, maxRecipients: 0, data: "loool", callback: appRequestCallback,
       title: "Invite To Play!");
    }
    void appRequestCallback(FBResult result)
    {
        if (result != null)
        {
        }

    }
	
	void OnHideUnity(bool isGameShown)
	{
	
	}

    /// <summary>
    /// Returns at once while another login is pending. If logged out, it requests the listed read
    /// permissions and waits for LoginCallback, and an exception from FB.Login clears the flag and
    /// reports failure. If already logged in, it reports success immediately.
    /// </summary>
    public void CallFBLogin()
    {
        if(loginInProgres)
        {
            return;
        }
        loginInProgres = true;
        Debug.Log("started fbLG2");
        if (!FB.IsLoggedIn)
        {
            string prm;
            prm = ("user_location,user_hometown,user_friends,user_birthday,user_about_me");
            try
            {
                FB.Login(prm, LoginCallback);
            }
            catch (System.Exception e)
            {
                loginInProgres = false;
                ServerManager.activeObject.LoginFinished(false);
            }

            Debug.Log("started prms3");

        }
        else
        {
            loginInProgres = false;
            ServerManager.activeObject.LoginFinished(true);
        }
        
    }

    void DeepLinkCallback(FBResult response)
    {
       
        if (response.Text != null)
        {
        }
    }

    public void GetAppRequests()
    { 
    }

    /// <summary>
    /// For each entry in the reply's data list, logs its request_id and sends a DELETE for that
    /// request to the Graph API.
    /// </summary>
    private void RequestCallback(FBResult result)
    {
        if (result.Error == null)
        {
            var responseObject = Json.Deserialize(result.Text) as Dictionary<string, object>;


            List<object> dataObj = (List<object>)responseObject["data"];
            foreach (object obj in dataObj)
            {
                Debug.Log( (((obj as Dictionary<string, object>)["request_id"]).ToString()) + " NJAAAA");

            FB.API("/" + (obj as Dictionary<string, object>)["request_id"].ToString(), Facebook.HttpMethod.DELETE, deletecallback, null);
                
                
            }

        }
    }
    private  void deletecallback(FBResult r) {
        Debug.Log( r.Text + " deleteddd");
	} 
	
	/// <summary>
	/// Reports failure on an error or when the SDK is still not logged in, and success otherwise,
	/// then clears loginInProgres in every case.
	/// </summary>
	void LoginCallback(FBResult result)
	{
        
       Debug.Log("lgfnsd111: ");
		if (result.Error != null)
		{
            Debug.Log("lgfnsd: "+result.Error);
            ServerManager.activeObject.LoginFinished(false);
            
		}
		else if (!FB.IsLoggedIn)
		{
            ServerManager.activeObject.LoginFinished(false);
		}
		else
		{
            ServerManager.activeObject.LoginFinished(true);
		}
        loginInProgres = false;
	}
	
	#region Get User info
	


	/// <summary>
	/// Gets the user's basic info from FB.
	/// </summary>
	/// <param name="calback">Calback.</param>
	public void GetUserInfo(FBInfoDelegate calback)
	{
		
		// UserInfoAPICallback later passes this delegate either the parsed JSON with true, or null
		// with false on an error.
		help = calback;
        FB.API("/me?fields=id,first_name,last_name,location,hometown,birthday", Facebook.HttpMethod.GET, UserInfoAPICallback, null);
	}
	#endregion

	#region GetUserPic


	public delegate void FBPictureDelegate(Texture2D slika , bool uspeh);

	FBPictureDelegate help2;
	/// <summary>
	/// Gets the picture.
	/// </summary>
	/// <param name="who">Who.</param>
	/// <param name="calback">Calback.</param>
	public void GetPicture(string who , FBPictureDelegate calback)
	{
		
		// The lambda stores its own calback into help2 again just before MyPictureCallback runs.
		// Each reply therefore reaches the delegate of its own request, even when
		// FriendsIDCallback issues many requests at once.
		help2 = calback;
        FB.API("/" + who + "/picture?redirect=true&height=128&type=normal&width=128", Facebook.HttpMethod.GET, (FBResult result) =>
        {
            help2 = calback;
            MyPictureCallback(result);
        }, null);
		
	}




	/// <summary>
	/// A reply counts as a picture only without an error and without the marker string tested
	/// below. A picture goes to help2, or to ServerManager.userPic when no delegate is set. A
	/// failure reaches only a set delegate, as null and false.
	/// </summary>
	void MyPictureCallback(FBResult result)
	{
        Debug.Log(result.Text);
		if (result.Error == null && !result.Text.Contains("GIF89a2"))
		{
			if (help2 != null)
				help2(result.Texture , true);
			else
			{
				ServerManager.userPic = result.Texture;
			}
		}
		else
		{
			
			if (help2 != null)
				help2(null, false);

		}
	}

	public delegate void StringDelegate(string result , bool uspeh);

	StringDelegate friendsIDCB;
	/// <summary>
	/// Gets the friends ID that play the game.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void GetFriendsIDThatPlayTheGame(StringDelegate callback)
	{
		friendsIDCB = callback;
        FB.API("/fql?q=SELECT+uid+FROM+user+WHERE+uid+IN+(SELECT+uid2+FROM+friend+WHERE+uid1=me())+AND+is_app_user=1", Facebook.HttpMethod.GET, FriendsIDCallback, null);
	}

	/// <summary>
	/// Keyed by friend uid. It is recreated on each non-empty friends reply and filled as picture
	/// replies arrive, so it can still be incomplete when friendsIDCB runs; a uid listed twice
	/// makes Add throw.
	/// </summary>
	public static Dictionary<string,Texture2D> FriendImages;

	void FriendCallbackTest(Texture2D slika, bool uspeh)
	{
		if(uspeh==true)
		{
			GameObject.Find("polje").GetComponent<Renderer>().material.mainTexture = slika;
			GameObject.Find("polje").GetComponent<Renderer>().enabled = true;
		}
	}
	/// <summary>
	/// A null friendsIDCB throws here, so GetFriendsIDThatPlayTheGame must have stored a callback
	/// before this runs.
	/// </summary>
	void FriendsIDCallback(FBResult result)
	{
		if (result.Error == null)
		{
			Dictionary<string,object> rezultati = Json.Deserialize(result.Text) as Dictionary<string,object>;
			List<object> friendsList = (List<object>) rezultati["data"];
        
			Debug.Log( result.Text);
			Debug.Log(friendsList.Count);
			
			string Ids = string.Empty;
			if(friendsList.Count>0)
			{
				FriendImages = new Dictionary<string, Texture2D>();
				var i = 0;
				foreach (object friend in friendsList)
				{
					// Joins uids with a pipe and leaves no trailing pipe: 11, 22, 33 give
					// "11|22|33", because the separator is added only while i is below Count - 1.
					Ids += (((friend as Dictionary<string,object>)["uid"]).ToString() + (i<friendsList.Count-1?"|":string.Empty));
					i++;
					Debug.Log (((friend as Dictionary<string,object>)["uid"]));
					
					GetPicture(((friend as Dictionary<string,object>)["uid"]).ToString() , (Texture2D textture , bool uspeh) => 
					           {
						if(uspeh)
						{
							FriendImages.Add(((friend as Dictionary<string,object>)["uid"]).ToString(),textture);
							

						}
						else
						{
							
						}

					});
			
				}
				// Invoked once per reply: with the joined list, with an empty string when no
				// friend plays, or with null and false on an error.
				friendsIDCB(Ids , true);
				
			}
			else
				friendsIDCB(string.Empty , true);
		}
		else
		{
			friendsIDCB(null , false);
		}
       
	}
	#endregion

	#region CallBack
	void UserInfoAPICallback(FBResult result)
	{
        
		if (result.Error == null)
		{
            Debug.Log(result.Text);
			Dictionary<string,object> rezultati = Json.Deserialize(result.Text) as Dictionary<string,object>;
			help(rezultati , true);
		}
		else
		{
            Debug.Log(result.Error);
			help( null , false);
		}
		
	}
	#endregion


	#endregion

	#region Share


	
	/// <summary>
	/// Share stores its arguments in these fields so that PublishCallback can post the same story
	/// after the extra permission login.
	/// </summary>
	BoolDelegate shareCallback;
	string link;
	string linkName;
	string linkCaption;
	string linkDesc;

	string pictureLink;


	public delegate void BoolDelegate(bool result);

	/// <summary>
	/// Share Photo with Caption and Textt.
	/// </summary>
	/// <param name="link">Link.</param>
	/// <param name="linkName">Link name.</param>
	/// <param name="linkCaption">Link caption.</param>
	/// <param name="linkDesc">Link desc.</param>
	/// <param name="pictureLink">Picture link.</param>
	/// <param name="callback">Callback.</param>
	public void Share(string link, string linkName, string linkCaption,string linkDesc, string pictureLink,BoolDelegate 
	                  callback)
	{
		this.link = link;
		this.linkName = linkName;
		this.linkCaption = linkCaption;
		this.linkDesc = linkDesc;
		this.pictureLink = pictureLink;
		
		shareCallback = callback;


        // Posts right away only if the first entry of the permissions data list has
        // publish_actions equal to "1"; otherwise it logs in for publish_actions, and
        // PublishCallback posts.
        FB.API("/me/permissions", Facebook.HttpMethod.GET, (FBResult response) =>
		       {
            Debug.Log( response.Text);
			var dictionary = Json.Deserialize(response.Text) as Dictionary<string,object>;

			dictionary = (Dictionary<string,object>)((List<object>)dictionary["data"])[0];
			if(dictionary.ContainsKey("publish_actions") && dictionary["publish_actions"].ToString() == "1")
			{
				shareCallback = callback;
				
				string linkKur = link;
				FB.Feed(
					string.Empty,
					linkKur,
					linkName,
					linkCaption,
					linkDesc,
					pictureLink,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					null, ShareCallback
					
					);
				
				
			}
			else
				FB.Login("publish_actions", PublishCallback);
		}, null);
	}
	/// <summary>
	/// Posts the stored story without checking the login result; ShareCallback then reports the
	/// outcome.
	/// </summary>
	void PublishCallback(FBResult response)
	{
		string linkKur = link;
		FB.Feed(
			string.Empty,
			linkKur,
			linkName,
			linkCaption,
			linkDesc,
			pictureLink,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			null, ShareCallback

			);	}
	

	/// <summary>
	/// Reports false on an error or when the first data entry has a cancelled key, and true
	/// otherwise.
	/// </summary>
	void ShareCallback(FBResult response)
	{
        Debug.Log(response.Text);
		if(response.Error == null)
		{
			var dictionary = Json.Deserialize(response.Text) as Dictionary<string,object>;

			dictionary = (Dictionary<string,object>)((List<object>)dictionary["data"])[0];
			if(dictionary.ContainsKey("cancelled"))
			{
				shareCallback(false);
			}
			else
			   shareCallback(true);

		}
		else
			shareCallback(false);
	}


	#endregion
}
