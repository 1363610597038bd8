/*
 * Keeps a player's account, coin balance and level results in step with a game server over HTTP
 * GET requests, and also handles login, sharing, profile picture and connectivity checks. After a
 * successful login, LoginFinished starts isRegisterCoroutine. That either asks the player to
 * choose between local and server progress, pulls progress with StartInfo, or registers through
 * Register, RegisterCallback and RegisterCoroutine, which ends in StartInfo or StartInfoLocal.
 * Progress lives in PlayerPrefs keys "world{w}star{l}" and "HighScoreW{w}L{l}" for 10 worlds of 20
 * levels. Failed uploads are kept in "oldProgress" and "coinsToAdd" and retried later. Server
 * writes are gated on userID and serverReady.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Net;

public class ServerManager : MonoBehaviour
{
    /// <summary>
    /// busy is set to true by Login; connected is not assigned anywhere in this class.
    /// </summary>
    public static bool connected, busy;
    /// <summary>
    /// Holds the raw response text of the last successful isRegisterCoroutine request.
    /// </summary>
    private string rrrreeee;
    /// <summary>
    /// Static handle to the instance that ran Awake most recently; CheckStarVadility sends its
    /// progress uploads through it.
    /// </summary>
    public static ServerManager activeObject;
    public static Texture2D userPic;
    /// <summary>
    /// "-1" (or an empty userID after LogOut) means no user; AddCoins, AddInApp and SetProgress
    /// send nothing while userID has either value.
    /// </summary>
    public static string userID = "-1", firstName = "-1", lastName = "-1", country = "-1", birthDay = "0000-00-00", username = "-1";
    private FacebookManager fbManager;
    /// <summary>
    /// When true, RegisterCoroutine uploads local progress with StartInfoLocal instead of pulling
    /// server progress with StartInfo, and then resets the flag.
    /// </summary>
    private bool uploadFromLocal;
    /// <summary>
    /// Set to true once server progress has been applied or uploaded, and cleared by LogOut; it
    /// gates every coin, in-app and progress upload and the resume sync.
    /// </summary>
    public static bool serverReady;
    /// <summary>
    /// Set to true when login succeeds, and cleared when StartInfo, StartInfoLocal or a failed
    /// registration check finishes.
    /// </summary>
    public static bool syncInProgres;
    /// <summary>
    /// Caches the FacebookManager on the same GameObject and publishes this instance as
    /// activeObject before any other method can use them.
    /// </summary>
    void Awake()
    {
        fbManager = transform.GetComponent<FacebookManager>();
        activeObject = this;

    }

    /// <summary>
    /// Stopping by name before starting ensures only one CheckNewCoins loop runs, even if this is
    /// called repeatedly.
    /// </summary>
    void ClosedOfferWall()
    {
        StopCoroutine("CheckNewCoins");
        StartCoroutine("CheckNewCoins");




    }

    /// <summary>
    /// Polls 50 times at 2-second intervals, which is about 100 seconds in total, and starts
    /// AddCoinsCoroutine2 on each tick.
    /// </summary>
    private IEnumerator CheckNewCoins()
    {
        yield return null;
        int count = 50;
        while (count> 0)
        {
            yield return new WaitForSeconds(2f);
            AddCoinsNew();
            --count;
        }
    }
    int coinsToAdd;
    void AddCoinsNew()
    {
        StartCoroutine("AddCoinsCoroutine2");

    }

    private IEnumerator AddCoinsCoroutine2()
    {

        yield return null;





    }

    /// <summary>
    /// status is false when the application resumes. A resume outside GameScene, with the server
    /// already synced, triggers a fresh SyncStars.
    /// </summary>
    void OnApplicationPause(bool status)
    {
        if (!status && ServerManager.serverReady && Application.loadedLevelName != "GameScene")
        {
            StartCoroutine("SyncStars");




        }
    }



    /// <summary>
    /// Pending local results are uploaded first so that the server data pulled later already
    /// includes them. Otherwise it waits for StartInfo to finish completely before the map reloads
    /// its stars.
    /// </summary>
    private IEnumerator SyncStars()
    {
        if (PlayerPrefs.HasKey("oldProgress"))
        {
            StartCoroutine("UpdateOldProgressToServer");
            yield return null;
            AddCoins(0);
        }
        else
        {
            // Yielding on the nested coroutine makes LoadMoreStars run only after StartInfo has
            // rewritten the PlayerPrefs star keys.
            yield return StartCoroutine("StartInfo");
            if (Application.loadedLevelName == "MAPA scena")
            {
                LoadMoreStars();
            }
        }

    }
    void LoadMoreStars()
    {
        if (Application.loadedLevelName == "MAPA scena")
        {
            Camera.main.SendMessage("LoadStars");
        }
    }

    /// <summary>
    /// Does something only when FB.IsLoggedIn is true. Emptying userID and clearing serverReady
    /// makes AddCoins, AddInApp and SetProgress skip their requests until the next login.
    /// </summary>
    public void LogOut()
    {
        if (FB.IsLoggedIn)
        {

            Camera.main.transform.SendMessage("UpaliLogin");
            PlayerPrefs.DeleteKey("autoLogin");
            PlayerPrefs.DeleteKey("registered");
            PlayerPrefs.Save();
            ServerManager.serverReady = false;
            ServerManager.userID = string.Empty;
            FB.Logout();
        }
    }

    /// <summary>
    /// Asks fbManager for the user's profile. The registration request itself is sent later from
    /// RegisterCallback.
    /// </summary>
    private void Register()
    {
        fbManager.GetUserInfo(RegisterCallback);
    }
    /// <summary>
    /// Resets the static profile fields to defaults, then overrides them from the result
    /// dictionary. Any exception inside the try is swallowed, so the fields not reached yet keep
    /// their defaults and registration still goes ahead.
    /// </summary>
    void RegisterCallback(Dictionary<string, object> rezultati, bool uspeh)
    {
        if (uspeh == true)
        {
            firstName = "error";
            lastName = "error";
            birthDay = "0000-00-00";
            country = "World";
            // Read outside the try block, so a missing "id" entry is not caught here.
            userID = rezultati["id"].ToString();
            try
            {

                if (rezultati.ContainsKey("first_name"))
                {
                    firstName = rezultati["first_name"].ToString();
                }
                if (rezultati.ContainsKey("last_name"))
                {
                    lastName = rezultati["last_name"].ToString();
                }

                // country prefers location's name, then hometown's name, and falls back to "World"
                // when neither is present or non-null.
                bool check = false;
                if (rezultati.ContainsKey("location"))
                {
                    if (rezultati["location"] != null)
                    {
                        check = true;

                        country = (rezultati["location"] as Dictionary<string, object>)["name"].ToString();
                    }
                }
                if (!check)
                {
                    if (rezultati.ContainsKey("hometown"))
                    {
                        if (rezultati["hometown"] != null)
                        {

                            country = (rezultati["hometown"] as Dictionary<string, object>)["name"].ToString();
                        }
                        else
                        {
                            country = "World";
                        }
                    }
                    else
                    {
                        country = "World";
                    }


                }
                if (rezultati.ContainsKey("birthday"))
                {
                    // Reorders a slash-separated date into year-month-day, e.g. "07/15/1990"
                    // splits into [07, 15, 1990] and becomes "1990-07-15".
                    if (rezultati["birthday"] != null)
                        birthDay = (rezultati["birthday"].ToString().Split('/')[2]+"-" + rezultati["birthday"].ToString().Split('/')[0] +"-"+ rezultati["birthday"].ToString().Split('/')[1]);
                    else
                        birthDay = "0000-00-00";
                }
                else
                    birthDay = "0000-00-00";




            }
            catch
            {

            }









            // Registration is sent only after the profile fields above have been filled.
            StartCoroutine("RegisterCoroutine");



        }
        else
        {
            // Jumps the busy screen's animator to the end of the "Inapp izlazi 0" state, the same
            // call every failure and finish path here uses.
            GameObject.Find("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
            SystemMessaging.Show.RegularMessage("Login error!");
        }
    }

   
    /// <summary>
    /// Called when the player keeps device progress. deleteServerProgres then resets the server
    /// record and re-registers with local data.
    /// </summary>
    public void KeepLocalProgres()
    {
        StartCoroutine("deleteServerProgres");
    }
    /// <summary>
    /// The reset response is not inspected. Registration always follows with uploadFromLocal set,
    /// so RegisterCoroutine ends in StartInfoLocal and the local keys are sent up.
    /// </summary>
    private IEnumerator deleteServerProgres()
    {
        int toaddCns = 0;
        toaddCns = CoinManager.coins;
        yield return null;
        // Each request URL ends with a random d value from 0 to 555554, so two identical calls
        // still produce different URLs.
        string url = "https://games.example/JewelMania/resetPlayer.php?fbId=" + userID + "&d=" + UnityEngine.Random.Range(0, 555555);
        
        WWW www = new WWW(url);
        yield return www;
       
 
        uploadFromLocal = true;
        Register();
    }
    /// <summary>
    /// Called when the player keeps server progress. It depends on isRegisterCoroutine having
    /// stored the server coin count in testCoins first.
    /// </summary>
    public void KeepServerProgres()
    {
        
        CoinManager.SetCoins(testCoins, false);
        // Deletes the star and high-score keys for all 10 worlds by 20 levels, so StartInfo can
        // rebuild them from server data only.
        for (int i = 1; i <= 10; i++)
        {
            for (int j = 1; j <= 20; j++)
            {

                if (PlayerPrefs.HasKey("world" + i + "star" + j))
                {
                    PlayerPrefs.DeleteKey("world" + i + "star" + j);
                    PlayerPrefs.DeleteKey("HighScoreW" + i + "L" + j);
                }


            }
        }
            StartCoroutine("StartInfo");
        
    }

    /// <summary>
    /// Sets a fixed user id and runs the registration check directly, without going through login.
    /// </summary>
    public void StartTest()
    {
        ServerManager.userID = "1000000000000001";
        StartCoroutine("isRegisterCoroutine");
    }

    /// <summary>
    /// Server coin count captured by isRegisterCoroutine for KeepServerProgres. It stays 300 if no
    /// registered response was received.
    /// </summary>
    private int testCoins = 300;
    /// <summary>
    /// Asks the server whether userID is registered and chooses the next step from the answer,
    /// using the local "world1star1" and "registered" keys.
    /// </summary>
    private IEnumerator isRegisterCoroutine()
    {
        yield return null;
        string url = "https://games.example/JewelMania/isRegister.php?fbId=" + ServerManager.userID + "&d=" + UnityEngine.Random.Range(0, 555555);
        
        WWW www = new WWW(url);

        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
           
            Debug.Log("registerOk");
            rrrreeee = www.text;


            // Every server reply is handled the same way: the first 22 characters are dropped, and
            // the rest is parsed as XML whose children are read by position.
            XElement xmlNov = XElement.Parse(www.text.Remove(0, 22));
            IEnumerable<XElement> xmls = xmlNov.Elements();
            // The first child's status attribute decides success ("YES"), and the second child
            // carries the user's profile and coins.
            if (xmls.ElementAt(0).Attribute("status").Value == "YES")
            {

                firstName = xmls.ElementAt(1).Attribute("firstName").Value;
                lastName = xmls.ElementAt(1).Attribute("lastName").Value;
                username = xmls.ElementAt(1).Attribute("username").Value;
                country = xmls.ElementAt(1).Attribute("country").Value;
                testCoins = int.Parse(xmls.ElementAt(1).Attribute("coins").Value.Trim());
                birthDay = xmls.ElementAt(1).Attribute("birthday").Value;
                // Local results exist but this device never completed registration, so the player
                // is shown the keep-progress choice. KeepLocalProgres or KeepServerProgres
                // continue from there.
                if (PlayerPrefs.HasKey("world1star1")&& !PlayerPrefs.HasKey("registered"))
                {
                    GameObject.Find("keepProgres").Animator().Play("Inapp izlazi");
                    Camera.main.transform.SendMessage("keepProgressOut");
                }
                else
                {
                    StartCoroutine("StartInfo");
                    AddCoins(0);
                    // Moves the daily-reward timestamp from the key for the "-1" id to a key for
                    // the real userID, stamped with NotificationManager.serverNow.
                    PlayerPrefs.DeleteKey("LastDailyRewards-1");
                    PlayerPrefs.SetString("LastDailyRewards" + userID, NotificationManager.serverNow.ToString());
                }
                
                PlayerPrefs.SetInt("registered", 1);


            }
            else
            {
                // The server does not know the user, but this device was marked registered. Local
                // data is wiped, except for the chosen language, and coins start again at 300
                // before registering anew.
                if (PlayerPrefs.HasKey("registered"))
                {
                    SystemMessaging.Show.RegularMessage("Not Registered!");
                    Debug.Log(333333);

                    // Removes every PlayerPrefs key, including "registered", "autoLogin" and all
                    // progress. Only the keys set just after it survive.
                    PlayerPrefs.DeleteAll();
                    CoinManager.coins = 300;
                    PlayerPrefs.DeleteKey("LastDailyRewards-1");
                    PlayerPrefs.SetString("LastDailyRewards" + userID, NotificationManager.serverNow.ToString());
                    PlayerPrefs.SetString("choosenLanguage", LanguageManager.chosenLanguage);
                    GameObject.Find("LifeManager").GetComponent<NotificationManager>().SendNotification(LanguageManager.dailyRewardText ,86460);
                    
                }
                else
                {
                    // A first-time user whose local progress should be sent to the server once
                    // registration succeeds.
                    uploadFromLocal = true;
                }
                PlayerPrefs.Save();
                // Both branches lead to Register, which fetches the profile and ends in
                // RegisterCoroutine.
                Register();








            }
        }
        else
        {
            syncInProgres = false;
            GameObject.Find("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
            SystemMessaging.Show.RegularMessage("Strange Error!");
            Debug.Log("www errror " + www.error);
        }
    }
    /// <summary>
    /// Sends the profile fields and the local coin count to the registration endpoint. On success
    /// it adopts the server's values and continues with either the server pull or the local upload.
    /// </summary>
    private IEnumerator RegisterCoroutine()
    {
        yield return null;



        // Profile text fields are URL-escaped because names and countries can contain spaces or
        // symbols. The numeric values are sent as they are.
        string url = "https://games.example/JewelMania/register.php?fbId=" + userID + "&firstName=" + WWW.EscapeURL(firstName) + "&lastName=" + WWW.EscapeURL(lastName) + "&username=" + WWW.EscapeURL(username) + "&country=" + WWW.EscapeURL(country) + "&birthday=" + birthDay + "&coins=" + CoinManager.coins + "&d=" + UnityEngine.Random.Range(0, 555555);
        WWW www = new WWW(url);
            Debug.Log(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.text);

                XElement xmlNov = XElement.Parse(www.text.Remove(0, 22));
                IEnumerable<XElement> xmls = xmlNov.Elements();
                // On "YES" the server's copy of the profile replaces the local statics. A coins
                // value that does not parse falls back to the current local count.
                if (xmls.ElementAt(0).Attribute("status").Value == "YES")
                {

                    firstName = xmls.ElementAt(1).Attribute("firstName").Value;
                    lastName = xmls.ElementAt(1).Attribute("lastName").Value;
                    username = xmls.ElementAt(1).Attribute("username").Value;
                    country = xmls.ElementAt(1).Attribute("country").Value;
                    int testCoins;
                    if (!int.TryParse(xmls.ElementAt(1).Attribute("coins").Value.Trim(), out testCoins))
                    {
                        testCoins = CoinManager.coins;
                    }
                    CoinManager.SetCoins(testCoins.ToString());
                    birthDay = xmls.ElementAt(1).Attribute("birthday").Value;
                    SystemMessaging.Show.RegularMessage("User Registered!");
                    PlayerPrefs.SetInt("registered", 1);
                    PlayerPrefs.SetString("LastDailyRewards" + userID, NotificationManager.serverNow.ToString());
                    PlayerPrefs.Save();
                    // uploadFromLocal is reset before StartInfoLocal runs, so later registrations
                    // default back to pulling server progress.
                    if (!uploadFromLocal)
                    {
                        Debug.Log("StartInfo");
                        StartCoroutine("StartInfo");
                    }
                    else
                {
                    SystemMessaging.Show.RegularMessage("LocalProgres");
                    
                    uploadFromLocal = false;
                        StartCoroutine("StartInfoLocal");
                }




                }
                else
                {
                    // A rejected or failed registration logs the user out, which also clears
                    // serverReady and userID.
                    GameObject.Find("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
                    SystemMessaging.Show.RegularMessage("Cannot Register User");
                    LogOut();

                }
            }
            else
            {
                GameObject.Find("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
                SystemMessaging.Show.RegularMessage("Problem Registering User");
                LogOut();
            }
    }
    /// <summary>
    /// Uploads every local level result in one request. For example, world 1 levels 1 and 2 plus
    /// world 2 level 1 become "level=1;2;21&amp;star=3;2;1&amp;score=500;300;800".
    /// </summary>
    private IEnumerator StartInfoLocal()
    {
        // Each entry starts with its parameter name, and values are appended with a trailing ';',
        // which is trimmed after the loops.
        string[] progress = new string[3] { "level=", "star=", "score=" };
        for (int i = 1; i <= 10; i++)
        {
            for (int j = 1; j <= 20; j++)
            {
                if (PlayerPrefs.HasKey("world" + i + "star" + j))
                {
                    // The global level number is 20*(world-1)+level, e.g. world 2 level 3 gives
                    // 23.
                    progress[0] += ((20 * (i - 1)) + j) + ";";
                    progress[1] += PlayerPrefs.GetInt("world" + i + "star" + j) + ";";
                    progress[2] += PlayerPrefs.GetInt("HighScoreW" + i + "L" + j) + ";";
                }
            }
        }
        // Removes the last character. With no local results, this takes the '=' off, leaving
        // "level", "star" and "score".
        progress[0] = progress[0].Remove(progress[0].Length - 1);
        progress[1] = progress[1].Remove(progress[1].Length - 1);
        progress[2] = progress[2].Remove(progress[2].Length - 1);

        string scorePlusProgress = progress[0] + "&" + progress[1] + "&" + progress[2];
        yield return null;
        string url = "https://games.example/JewelMania/setScoreAndProgress.php?fbId=" + ServerManager.userID + "&" + scorePlusProgress + "&d=" + UnityEngine.Random.Range(0, 555555);
        Debug.Log(url);
        WWW www = new WWW(url);
        yield return www;
        Debug.Log(url);

        // The upload response is not checked: the device is marked synced and the busy screen is
        // hidden whatever the server answered.
        serverReady = true;
        syncInProgres = false;
        GameObject.Find("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
    }
    /// <summary>
    /// Pulls the user's saved level results and replaces the local star, score and unlock keys with
    /// them. Pending "oldProgress" is uploaded first instead, and UpdateOldProgressToServer reruns
    /// the sync when the upload succeeds.
    /// </summary>
    private IEnumerator StartInfo()
    {
        yield return null;

        string url = "https://games.example/JewelMania/startInfo.php?fbId=" + userID+ "&d=" + UnityEngine.Random.Range(0, 555555);
        
        WWW www = new WWW(url);
        yield return www;
        Debug.Log("dadada");
        if (string.IsNullOrEmpty(www.error))
        {
            // Pending uploads take priority, so unsent local results are not overwritten by the
            // older server copy.
            if (PlayerPrefs.HasKey("oldProgress"))
            {
                StartCoroutine("UpdateOldProgressToServer");
                AddCoins(0);
            }
            else
            {
                Debug.Log("finito start");
                XElement xmlNov = XElement.Parse(www.text.Remove(0, 22));
                IEnumerable<XElement> xmls = xmlNov.Elements();
                // The loop runs only when status is "YES". It clears the per-level and per-world
                // unlock keys of all 10 worlds before the server entries are written back.
                for(int i = 1;i<=10 && xmls.ElementAt(0).Attribute("status").Value == "YES";i++)
                    {
                for (int j = 1; j <= 20; j++)
                {
   
                    if (PlayerPrefs.HasKey("world" + i + "star" + j))
                    {
                        PlayerPrefs.DeleteKey("world" + i + "star" + j);
                        PlayerPrefs.DeleteKey("HighScoreW" + i + "L" + j);
                    }


                }
                PlayerPrefs.DeleteKey("world" + i + "UnlockedMoreStars");
                PlayerPrefs.DeleteKey("world" + i + "Unlocked");

                if (PlayerPrefs.HasKey("SvetOtkljucan" + i))
                    PlayerPrefs.DeleteKey("SvetOtkljucan" + i);
                

                   }

                // Children from index 1 onward each carry stars, level (the global number) and
                // score attributes.
                if (xmls.ElementAt(0).Attribute("status").Value == "YES")
                {
                    Debug.Log(xmls.ElementAt(0).Attribute("status"));
                    // unlockStars is the world currently being counted, and world1Counter counts
                    // its consecutive entries with stars above zero. Twenty of them mark the world
                    // with "UnlockedMoreStars". The count assumes the entries come grouped by
                    // world in ascending order.
                    int unlockStars = 1;
                    int world1Counter = 0;
                    
                    Debug.Log(xmls.Count());
                    for (int i = 1; i < xmls.Count(); i++)
                    {
                        
                        int stars = int.Parse(xmls.ElementAt(i).Attribute("stars").Value);
                        int level = int.Parse(xmls.ElementAt(i).Attribute("level").Value);
                        int score = int.Parse(xmls.ElementAt(i).Attribute("score").Value);


                        // The world is (level-1)/20+1, e.g. level 21 gives world 2.
                        if (unlockStars == ((level-1)/20) + 1 && stars > 0)
                        {                       
                            world1Counter++;
 
                        }
                        else
                        {
                            if (world1Counter >= 20)
                            {
                                PlayerPrefs.SetInt("world" + (unlockStars) + "UnlockedMoreStars", 1);
                                world1Counter = 0;
                                unlockStars++;
                            }
                            else
                            {
                                world1Counter = 0;
                                unlockStars++;
                            }
                            if (unlockStars == ((level-1)/20) + 1 && stars > 0)
                                world1Counter++;
                        }
                        // Every world that appears in the server data gets an "Unlocked" key of 3
                        // if it has none yet.
                        if (!PlayerPrefs.HasKey("world" + (((level-1) / 20) + 1) + "Unlocked"))
                        {
                            PlayerPrefs.SetInt("world" + (((level - 1) / 20) + 1) + "Unlocked", 3);
                        }
                        // The level within its world is (level-1)%20+1, e.g. global 23 is stored
                        // as "world2star3".
                        PlayerPrefs.SetInt("world" + (((level - 1) / 20) + 1) + "star" + ((level - 1) % 20 + 1), stars);
                        PlayerPrefs.SetInt("HighScoreW" + (((level - 1) / 20) + 1) + "L" + ((level - 1) % 20 + 1), score);
                    }
                    // Tutorial flags for world 1 levels 1 to 6 are removed when the server data
                    // has no result for that level.
                    if (!PlayerPrefs.HasKey("world" + 1 + "star" + 1))
                    {
                        PlayerPrefs.DeleteKey("tutorijalNivo" + 1);
                    }
                    if (!PlayerPrefs.HasKey("world" + 1 + "star" + 2))
                    {
                        PlayerPrefs.DeleteKey("tutorijalNivo" + 2);
                    }
                    if (!PlayerPrefs.HasKey("world" + 1 + "star" + 3))
                    {
                        PlayerPrefs.DeleteKey("tutorijalNivo" + 3);
                    }
                    if (!PlayerPrefs.HasKey("world" + 1 + "star" + 4))
                    {
                        PlayerPrefs.DeleteKey("tutorijalNivo" + 4);
                    }
                    if (!PlayerPrefs.HasKey("world" + 1 + "star" + 5))
                    {
                        PlayerPrefs.DeleteKey("tutorijalNivo" + 5);
                    }
                    if (!PlayerPrefs.HasKey("world" + 1 + "star" + 6))
                    {
                        PlayerPrefs.DeleteKey("tutorijalNivo" + 6);
                    }
                    if (xmls.Count()== 0 && PlayerPrefs.HasKey("world" + 1 + "star" + 1))
                    {
                        StartCoroutine("UpdateProgressToServer");
                    }
                    // Closes the count for the last world, which the loop only marks when a later
                    // world's entry arrives.
                    if (world1Counter >= 20)
                    {
                        PlayerPrefs.SetInt("world" + (unlockStars) + "UnlockedMoreStars", 1);
                        world1Counter = 0;
                        unlockStars++;
                    }
                    // Marks the server synced and then repairs gaps with CheckStarVadility, whose
                    // SetProgress calls depend on serverReady already being true.
                    serverReady = true;
                    CheckStarVadility();
                    GameObject.Find("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
                    AddCoins(0);
                    
                }

            }



        }
        else
        {
            Debug.Log(www.error);
        }
        Debug.Log("aAWwas");
        GameObject.Find("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);

        syncInProgres = false;

    }

    /// <summary>
    /// Makes the stored star map consistent and reports every change to the server through
    /// activeObject.SetProgress.
    /// </summary>
    void CheckStarVadility()
    {
        for (int i = 1; i <= 10; i++)
        {
            for (int j = 1; j <= 20; j++)
            {
                if (PlayerPrefs.GetInt("world" + i + "star" + j) > 0)
                {
                    // Any level with stars opens the next one with 0 stars. For world 1 levels up
                    // to 6, the matching tutorial flag is also set. For example, world 1 level 5
                    // with 2 stars and no level 6 key stores "world1star6" = 0 and sets
                    // "tutorijalNivo5" to 1.
                    if (!PlayerPrefs.HasKey("world" + i + "star" + (j + 1)) && j + 1 <= 20)
                    {
                        PlayerPrefs.SetInt("world" + i + "star" + (j + 1), 0);
                        if (i == 1 && j <= 6)
                        {
                            PlayerPrefs.SetInt("tutorijalNivo" + j, 1);
                        }
                        activeObject.SetProgress(i, j + 1,0,0);
                    }
                    // A stored earlier level with 0 stars below a starred level is raised to 1
                    // star with a score of 1000.
                    if (PlayerPrefs.HasKey("world" + i + "star" + (j - 1)) &&  PlayerPrefs.GetInt("world" + i + "star" + (j - 1)) <= 0)
                    {
                        PlayerPrefs.SetInt("world" + i + "star" + (j - 1), 1);
                        activeObject.SetProgress(i, j - 1, 1, 1000);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Re-sends the pending "oldProgress" string. It is deleted only on a "YES" reply, which also
    /// starts SyncStars again; any other outcome writes the same string back for a later retry.
    /// </summary>
    private IEnumerator UpdateOldProgressToServer()
    {


        string ddd = PlayerPrefs.GetString("oldProgress");
        string url = "https://games.example/JewelMania/setScoreAndProgress.php?fbId=" + userID + "&" + ddd + "&d=" + UnityEngine.Random.Range(0, 555555);
        yield return null;
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            XElement xmlNov = XElement.Parse(www.text.Remove(0, 22));
            IEnumerable<XElement> xmls = xmlNov.Elements();

            if (xmls.ElementAt(0).Attribute("status").Value == "YES")
            {
                PlayerPrefs.DeleteKey("oldProgress");
                PlayerPrefs.Save();

                serverReady = true;
                StartCoroutine("SyncStars");
            }
            else
            {
                PlayerPrefs.SetString("oldProgress", ddd);
                PlayerPrefs.Save();
            }


        }
        else
        {
            
            PlayerPrefs.SetString("oldProgress", ddd);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Builds the full local progress in the same format as StartInfoLocal and uploads it. It uses
    /// the same retry rule: "oldProgress" is kept unless the server answers "YES".
    /// </summary>
    private IEnumerator UpdateProgressToServer()
    {
        
        
        yield return null;
        string ddd = string.Empty;
        string[] ssss= new string[3]{"level=","star=","score="};
        for ( int i =1;i<=10;i++ )
        {
            
            for(int j=1;j<=20;j++)
            {
               
            if (PlayerPrefs.HasKey("world"+i+"star"+j))
            {
                    ssss[0] += ((20*(i-1)) + j) + ";";
                    ssss[1] += PlayerPrefs.GetInt("world"+i+"star"+j) + ";";
                    ssss[2] += PlayerPrefs.GetInt("HighScoreW"+i+"L"+j) + ";";
            }
            }
        }
        // Removes the trailing ';' from each part, or the '=' when no level has a result.
        ssss[0] = ssss[0].Remove(ssss[0].Length - 1);
        ssss[1] = ssss[1].Remove(ssss[1].Length - 1);
        ssss[2] = ssss[2].Remove(ssss[2].Length - 1);

        ddd = ssss[0] + "&" + ssss[1] + "&" + ssss[2];
        string url = "https://games.example/JewelMania/setScoreAndProgress.php?fbId=" + ServerManager.userID + "&" + ddd+ "&d=" + UnityEngine.Random.Range(0, 555555);
        Debug.Log(url);
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            XElement xmlNov = XElement.Parse(www.text.Remove(0, 22));
            IEnumerable<XElement> xmls = xmlNov.Elements();

            // On success the pending key is removed and SyncStars runs again, which then takes the
            // StartInfo path because "oldProgress" is gone.
            if (xmls.ElementAt(0).Attribute("status").Value == "YES")
            {
                PlayerPrefs.DeleteKey("oldProgress");
                PlayerPrefs.Save();

                serverReady = true;
                StartCoroutine("SyncStars");
            }
            else
            {
                PlayerPrefs.SetString("oldProgress", ddd);
                PlayerPrefs.Save();
            }
        }
        else
        {
            PlayerPrefs.SetString("oldProgress", ddd);
            PlayerPrefs.Save();
        }

        
    }

    /// <summary>
    /// Requests the profile, the server progress and the coin sync at the same time. StartInfo and
    /// AddCoins use the userID already set, not the one the profile callback will write.
    /// </summary>
    public void GetInfo()
    {
        fbManager.GetUserInfo(UserInfoCallback);
        StartCoroutine("StartInfo");
        AddCoins(0);
    }
    /// <summary>
    /// Sends value plus any coins still pending from earlier failures. For example, 40 pending plus
    /// AddCoins(10) sends 50; if that fails, the pending key becomes 0+50 = 50, because it was
    /// deleted before sending. AddCoins(0) just flushes pending coins and pulls the server balance.
    /// </summary>
    public void AddCoins(int value)
    {

        // Nothing is sent, and value is not saved, when there is no user or the server is not
        // synced yet.
        if (userID != string.Empty && userID != "-1" && serverReady)
        {
            coinsToAdd = PlayerPrefs.GetInt("coinsToAdd");
            PlayerPrefs.DeleteKey("coinsToAdd");

            // Starting the coroutine by name allows only one argument, so the total is passed as a
            // single int.
            StartCoroutine("AddCoinsCoroutine", coinsToAdd + value );
        }
    }
    /// <summary>
    /// Counts how many AddCoinsCoroutine runs have started.
    /// </summary>
    public static int cnt;

    

    /// <summary>
    /// Holds the URL, then the trimmed reply, then the second reply element of the latest
    /// AddCoinsCoroutine or AddInAppCoroutine.
    /// </summary>
    public static string rez;
    /// <summary>
    /// Posts a coin change and adopts the server's balance on success. A failed or rejected request
    /// adds value back to "coinsToAdd" for the next AddCoins.
    /// </summary>
    private IEnumerator AddCoinsCoroutine(int value)
    {
        cnt++;
        yield return null;


        string url = "https://games.example/JewelMania/addCoins.php?fbId=" + userID + "&coins=" + value+ "&d=" + UnityEngine.Random.Range(0, 555555);
         rez = url;
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            rez = " " + www.text.Trim();
            XElement xmlNov = XElement.Parse(www.text.Remove(0, 22));
            IEnumerable<XElement> xmls = xmlNov.Elements();
            // Only a "YES" reply counts as delivered. Every other outcome falls through to
            // re-queueing the amount.
            if (xmls.ElementAt(0).Attribute("status").Value == "YES")
            {
                rez = xmls.ElementAt(1).ToString();


                Debug.Log(xmls.ElementAt(1).Attribute("coins").Value);

                int testCoins;
                // An unparseable coins attribute falls back to the local count, so the balance is
                // left unchanged.
                if (!int.TryParse(xmls.ElementAt(1).Attribute("coins").Value.Trim(),out testCoins))
                {
                    testCoins = CoinManager.coins;
                }

                // CoinManager is updated only when the server total differs from the local one.
                if (testCoins != CoinManager.coins)
                {
                    CoinManager.SetCoins(testCoins,false);

                }


            }
            else
            {

                PlayerPrefs.SetInt("coinsToAdd", PlayerPrefs.GetInt("coinsToAdd") + value);
                PlayerPrefs.Save();
            }
        }
        else
        {
            PlayerPrefs.SetInt("coinsToAdd", PlayerPrefs.GetInt("coinsToAdd") + value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Records a purchase. The four fields are joined with '|' because a coroutine started by name
    /// accepts only one argument, so no field may contain '|'.
    /// </summary>
    public void AddInApp(string nameInApp, int coins, float money, string platform)
    {
        if (userID != string.Empty && userID != "-1" && serverReady)
        {

            StartCoroutine("AddInAppCoroutine", (nameInApp + "|" + coins + "|" + money + "|" + platform));
        }
    }
    /// <summary>
    /// Same as the float overload, for a price already formatted as text.
    /// </summary>
    public void AddInApp(string nameInApp, int coins, string money, string platform)
    {
        if (userID != string.Empty && userID != "-1" && serverReady)
        {

            StartCoroutine("AddInAppCoroutine", (nameInApp + "|" + coins + "|" + money + "|" + platform));
        }
    }

    /// <summary>
    /// Splits the joined string back into name, coins, money and platform, and sends them. A "YES"
    /// reply clears pending coins and adopts the server's coin total.
    /// </summary>
    private IEnumerator AddInAppCoroutine(string value)
    {
        yield return null;
        string[] values = value.Split('|');
        string url = "https://games.example/JewelMania/addInApp.php?fbId=" + userID + "&nameInApp=" + values[0] + "&coins=" + values[1] + "&money=" + WWW.EscapeURL(values[2]) + "&platform=" + values[3] + "&d=" + UnityEngine.Random.Range(0, 555555);
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            XElement xmlNov = XElement.Parse(www.text.Remove(0, 22));
            IEnumerable<XElement> xmls = xmlNov.Elements();
            if (xmls.ElementAt(0).Attribute("status").Value == "YES")
            {

                rez = xmls.ElementAt(1).ToString();


                PlayerPrefs.DeleteKey("coinsToAdd");
                int testCoins;
                if (!int.TryParse(xmls.ElementAt(1).Attribute("coins").Value.Trim(), out testCoins))
                {
                    testCoins = CoinManager.coins;
                }

                if (testCoins != CoinManager.coins)
                {
                    CoinManager.SetCoins(testCoins,false);

                }


            }
        }
    }

    /// <summary>
    /// Records one level result and uploads it together with any pending results. The merged string
    /// is saved as "oldProgress" before sending, so it survives a failed request.
    /// </summary>
    public void SetProgress(int world, int level, int stars, int score)
    {
        if (userID != string.Empty && userID != "-1" && serverReady)
        {
            

           

            string[] vals = new string[3] { "level=", "star=", "score=" };
            string scPr;
            // Pending results exist, so the new result is merged into them by global level number
            // instead of replacing the whole string.
            if ( PlayerPrefs.HasKey("oldProgress"))
            {
                // The parts are "level=…", "star=…" and "score=…"; the prefixes are 6, 5 and 6
                // characters long, as removed below.
                string[] osProgres  = PlayerPrefs.GetString("oldProgress").Split('&');
                string[] leveli = osProgres[0].Remove(0, 6).Split(';');
                bool ostojiVeÄ = false;
                
                for (int i = 0; i < leveli.Length; i++)
                {
                    // The level is already pending. More stars replace both stars and score;
                    // otherwise only a higher score replaces the score. For example, pending
                    // "level=1;2&star=1;3&score=100;900" with SetProgress(1,2,3,1200) keeps 3
                    // stars and gives "score=100;1200".
                    if (int.Parse(leveli[i]) == (world - 1) * 20 + level)
                    {
                        ostojiVeÄ = true;
                        if (int.Parse(osProgres[1].Remove(0, 5).Split(';')[i]) < stars)
                        {
                            string[] starsi = osProgres[1].Remove(0, 5).Split(';');
                            starsi[i] = stars.ToString();
                            string[] scrsi = osProgres[2].Remove(0, 6).Split(';');
                            scrsi[i] = score.ToString();
                            osProgres[1] = "star=" + starsi[0];
                            osProgres[2] = "score=" + scrsi[0];
                            for (int l = 1; l < starsi.Length; l++)
                            {
                                osProgres[1] += ";" + starsi[l];
                                osProgres[2] += ";" + scrsi[l];
                            }

                        }
                        else
                        {
                            if (int.Parse(osProgres[2].Remove(0, 6).Split(';')[i]) < score)
                            {

                                string[] scrsi = osProgres[2].Remove(0, 6).Split(';');
                                scrsi[i] = score.ToString();
                                osProgres[2] = "score=" + scrsi[0];
                                for (int l = 1; l < scrsi.Length; l++)
                                {

                                    osProgres[2] += ";" + scrsi[l];
                                }
                            }
                         }

                       }


                }
                
                // A level not yet pending is appended to all three lists, keeping their positions
                // aligned.
                if(!ostojiVeÄ)
                    scPr = osProgres[0] + ";" + ((world - 1) * 20 + level)  + "&" + osProgres[1] + ";" + stars + "&" + osProgres[2] + ";" + score  ;
                else
                    scPr = osProgres[0] + "&" + osProgres[1] + "&" + osProgres[2]  ;

            }
            else
            {
                // With nothing pending, the string holds just this level, e.g. world 3 level 5
                // with 2 stars and 700 points gives "level=45&star=2&score=700".
                scPr = vals[0] + ((world - 1) * 20 + level) + "&" + vals[1] + stars + "&" + vals[2] + score  ;
            }
            PlayerPrefs.SetString("oldProgress", scPr);
            PlayerPrefs.Save();
            StartCoroutine("SetProgressCoroutine", scPr);
        }
    }

    /// <summary>
    /// Uploads a merged progress string. "YES" removes the pending key; any other outcome stores
    /// value as "oldProgress" for SyncStars or the next SetProgress to resend.
    /// </summary>
    private IEnumerator SetProgressCoroutine(string value)
    {
        yield return null;
        string url = "https://games.example/JewelMania/setScoreAndProgress.php?fbId=" + userID + "&" + value + "&d=" + UnityEngine.Random.Range(0, 555555);
        Debug.Log(url);
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            XElement xmlNov = XElement.Parse(www.text.Remove(0, 22));
            IEnumerable<XElement> xmls = xmlNov.Elements();
            if (xmls.ElementAt(0).Attribute("status").Value == "YES")
            {
                PlayerPrefs.DeleteKey("oldProgress");

            }
            else
            {
                PlayerPrefs.SetString("oldProgress", value);
                PlayerPrefs.Save();
            }
        }
        else
        {
            PlayerPrefs.SetString("oldProgress", value);
            PlayerPrefs.Save();
        }

    }

    public void GetRequests()
    {
        fbManager.GetAppRequests();
    }

    public void FriendIDsPlaying()
    {
        fbManager.GetFriendsIDThatPlayTheGame(FriendsPlayingCallback);
    }
    public void InviteFriends()
    {

        fbManager.InviteFriends();

    }

    private void FriendsPlayingCallback(string rezultati, bool uspeh)
    {
        
    }

    /// <summary>
    /// Requests the current user's picture; pictureSetter receives it.
    /// </summary>
    public void GetUserPicture()
    {
        fbManager.GetPicture("me", pictureSetter);
    }

    /// <summary>
    /// On success keeps the texture in the static userPic and shows it on the renderer of the
    /// object named "polje". A failed request changes nothing.
    /// </summary>
    public void pictureSetter(Texture2D slika, bool uspeh)
    {
        if (uspeh)
        {
            userPic = slika;
            GameObject.Find("polje").GetComponent<Renderer>().material.mainTexture = userPic;
            GameObject.Find("polje").GetComponent<Renderer>().enabled = true;
        }
    }

    /// <summary>
    /// Fills the static profile fields from the user-info dictionary by the same rules as
    /// RegisterCallback, but also sets username to "empthy" and sends nothing to the server.
    /// </summary>
    private void UserInfoCallback(Dictionary<string, object> rezultati, bool uspeh)
    {
        if (uspeh == true)
        {
            firstName = "error";
            lastName = "error";
            username = "empthy";
            birthDay = "0000-00-00";
            country = "World";
            userID = rezultati["id"].ToString();
            try {
                
                if (rezultati.ContainsKey("first_name"))
                {
                    firstName = rezultati["first_name"].ToString();
                }
                if (rezultati.ContainsKey("last_name"))
                {
                    lastName = rezultati["last_name"].ToString();
                }

                bool check = false;
                if (rezultati.ContainsKey("location"))
                {
                    if (rezultati["location"] != null)
                    {
                        check = true;

                        country = (rezultati["location"] as Dictionary<string, object>)["name"].ToString();
                    }
                }
                if (!check)
                {
                    if (rezultati.ContainsKey("hometown"))
                    {
                        if (rezultati["hometown"] != null)
                        {

                            country = (rezultati["hometown"] as Dictionary<string, object>)["name"].ToString();
                        }
                        else
                        {
                            country = "World";
                        }
                    }
                    else
                    {
                        country = "World";
                    }


                }
                if (rezultati.ContainsKey("birthday"))
                {
                    if (rezultati["birthday"] != null)
                        birthDay = (rezultati["birthday"].ToString().Split('/')[2]+"-" + rezultati["birthday"].ToString().Split('/')[0] +"-"+ rezultati["birthday"].ToString().Split('/')[1]);
                    else
                        birthDay = "0000-00-00";
                }
                else
                    birthDay = "0000-00-00";




            }
            catch
            {

            }
        }
    }


    /// <summary>
    /// Stays true from Login until LoginFinished runs, and blocks repeated Login calls in between.
    /// </summary>
    public bool loginInPRogress;
    /// <summary>
    /// Completes a login attempt. Success stores the id for auto-login and starts the registration
    /// check; failure restores the saved id when auto-login was enabled and reports the error.
    /// </summary>
    public void LoginFinished(bool uspeh)
    {
        loginInPRogress = false;
        
        if (uspeh == true)
        {
            syncInProgres = true;
            ServerManager.userID = FB.UserId;
            SystemMessaging.Show.RegularMessage("Login successful!");
            PlayerPrefs.SetInt("autoLogin",1);
              PlayerPrefs.SetString("FbId", ServerManager.userID);
            // When a daily-reward timestamp already exists for this id, the parent object is asked
            // to run ChecklNotificationDailyRewards.
            if (PlayerPrefs.HasKey("LastDailyRewards"+ ServerManager.userID )&& PlayerPrefs.HasKey("autoLogin"))
            transform.parent.gameObject.SendMessage("ChecklNotificationDailyRewards");
            PlayerPrefs.Save();
         
            if (GameObject.Find("ButtonFBLogin") != null)
                GameObject.Find("ButtonFBLogin").SetActive(false);

            Camera.main.gameObject.SendMessage("UpaliLogout",SendMessageOptions.DontRequireReceiver);
            StartCoroutine("isRegisterCoroutine");
            
        }
        else
        {
            // Restores the id saved by an earlier successful login, so a failed login does not
            // leave userID at a stale value.
            if(PlayerPrefs.HasKey("autoLogin"))
            {
                ServerManager.userID = PlayerPrefs.GetString("FbId");
            }
            GameObject.Find("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
            SystemMessaging.Show.RegularMessage("Login error!");
        }
        
    }

    /// <summary>
    /// Shares a fixed store link, title, caption, description and image through fbManager;
    /// ShareFinished shows the outcome.
    /// </summary>
    public void Share()
    {
        fbManager.Share("https://play.google.com/store/apps/details?id=com.Sweets.Mania.Space.Quest", "Sweets",
            "Match 3 Game",
            "☺Prepare to be astonished by the most fantastic matching experience ever! A totally new match 3 game adventure featuring juicy candy elements to combine and eliminate, exciting boosters and missions, amazing blast effects and incredibly tasty graphics! ◆Sweets Mania Matching Game◆ is simply one of the most interesting puzzle games you've ever played. Download this deliciously addictive time killer free for Android™ and find out what makes it so special! Caution – you may become hopelessly hooked if you have a sweet tooth!☺☺Similar to “jewel quest” and other gem matching games this brain teaser is a total hit with juicy shining candies and outstanding sound effects. Join your alien friends in their adventure through space and you'll find yourself totally addicted to this crazy candy saga in no time! Get this awesome candy game free, swap the elements to match three in a row and activate amazing blast effects. This challenging match 3 puzzle game will lead you through an infinite number of levels and missions, boosters and special powers and will keep you busy and engaged for hours.☺HOW TO PLAY ◆Sweets Mania Matching Game◆:",
            "https://lh3.ggpht.com/FN03lYrAVHHDAfCntVx3nvD8WlYNlWSjrwJpao0bL58LmI5tWK13OMxN8zw2HXxMA3R7=w300-rw", ShareFinished);
    }

    void ShareFinished(bool uspeh)
    {
        if (uspeh)
        {
            SystemMessaging.Show.RegularMessage("Post Submited");
        }
        else
        {
            SystemMessaging.Show.RegularMessage("Error Submitting Post");
        }
    }

    /// <summary>
    /// ko is only logged. Returns at once while a login is in progress; otherwise it starts the
    /// login and shows the busy screen.
    /// </summary>
    public void Login(string ko)
    {
        Debug.Log(loginInPRogress + ko);
        if (loginInPRogress)
            return;
        loginInPRogress = true;
        Debug.Log(ko);
        fbManager.CallFBLogin();
        
        GameObject.Find("busyScreen").Animator().Play("Inapp izlazi", 0, 1);
        busy = true;
    }


    /// <summary>
    /// Request to a public site used only to test connectivity; both async checks share it and the
    /// two flags below, so only one check should run at a time.
    /// </summary>
    private WWW wwwAsyncTest;
    /// <summary>
    /// Callback for the connectivity check. The async check always passes false as first.
    /// </summary>
    public delegate void OnFinishedExpired(bool status, bool first);
    /// <summary>
    /// stopYield keeps the wait loop running. slowConnection records that the 0.7-second timer
    /// fired before the request finished.
    /// </summary>
    private bool stopYield, slowConnection;

    /// <summary>
    /// Reports true if the test request finishes without error within about 0.7 seconds, and also
    /// when it is still running at that point. Only a request that fails within 0.7 seconds reports
    /// false.
    /// </summary>
    public IEnumerator CheckForInternetConnectionAsync(OnFinishedExpired callback)
    {
        slowConnection= false;

        wwwAsyncTest = new WWW("https://www.google.com/");
        // yieldWWW clears stopYield once the request completes, either with an error or without
        // one.
        StartCoroutine("yieldWWW");
        stopYield = true;
        Debug.Log(33343);
       // The timer clears stopYield as well, stops yieldWWW and marks the connection slow.
       // Whichever happens first ends the wait.
       Invoke("StopYield", 0.7f);
        // Checks the flag every two frames until either the request or the timer clears it.
        while( stopYield)
        {
            yield return null;
            yield return null;
        }
        Debug.Log(333);
        CancelInvoke("StopYield");
       
        // A timed-out request counts as connected, so a slow network is never reported as offline
        // here.
        if (string.IsNullOrEmpty(wwwAsyncTest.error) || slowConnection)
        {
            callback(true,false);
        }
        else
        {
            callback(false, false);
        }


    }

    /// <summary>
    /// Waits for the test request and then releases the wait loop in
    /// CheckForInternetConnectionAsync.
    /// </summary>
    IEnumerator yieldWWW()
    {
        yield return wwwAsyncTest;
        stopYield = false;
        Debug.Log(2255552);
    }

    /// <summary>
    /// Fired by Invoke after 0.7 s; CancelInvoke in the caller prevents it from firing after the
    /// request has already finished.
    /// </summary>
    void StopYield()
    {
        stopYield = false;
        StopCoroutine("yieldWWW");
        slowConnection = true;
    }

    /// <summary>
    /// Blocking check that opens a stream to a public site, and returns true if that succeeds and
    /// false on any exception; both objects are disposed in every case.
    /// </summary>
    public static bool CheckForInternetConnection()
    {
        WebClient webClient = null;
        Stream stream = null;
        try
        {
           
            webClient = new WebClient();
            // Opening the stream is enough; nothing is read from it.
            stream = webClient.OpenRead("http://www.google.com");
            return true;
        }
        catch
        {
            return false;
        }
        finally
        {
            if (webClient != null)
            {
                webClient.Dispose();
            }
            if (stream != null)
            {
                stream.Dispose();
            }
        }
    }

    /// <summary>
    /// Checks connectivity first and then calls the named Android method with cvrRate; the name and
    /// number travel with the callback in a CallbackAndString.
    /// </summary>
    public void checkForConnectionAndCallAndroid(string function, int cvrRate)
    {
        CallbackAndString cas = new CallbackAndString(checkForConnectionAndCallAndroidFinished, function, cvrRate);
        StartCoroutine(CheckForInternetConnectionAsync(cas));
    }

    /// <summary>
    /// Same as the overload above, for methods called without an integer argument.
    /// </summary>
    public void checkForConnectionAndCallAndroid(string function)
    {
        CallbackAndString cas = new CallbackAndString(checkForConnectionAndCallAndroidFinished, function);
        StartCoroutine(CheckForInternetConnectionAsync(cas));
    }

    /// <summary>
    /// When connected, calls the stored method name, passing casInteger unless it equals -44231,
    /// which selects the call without an integer; otherwise shows "No Connection!".
    /// </summary>
    public void checkForConnectionAndCallAndroidFinished(bool status, CallbackAndString cas)
    {
        if(status)
        {
            // For example, checkForConnectionAndCallAndroid("Show", 5) ends in
            // AndroidExtension.CallMethod("Show", 5) when the check passes.
            if (cas.casInteger != -44231)
                AndroidExtension.CallMethod(cas.casString, cas.casInteger);
            else
                AndroidExtension.CallMethod(cas.casString);
            
        }
        else
        {
            SystemMessaging.Show.RegularMessage("No Connection!");
        }
    }

    /// <summary>
    /// Same timing and result rule as the delegate overload, but it hands the whole
    /// CallbackAndString to its callback so the method name and integer come back with the result.
    /// </summary>
    public IEnumerator CheckForInternetConnectionAsync(CallbackAndString cas)
    {
        slowConnection = false;

        wwwAsyncTest = new WWW("https://www.google.com/");
        StartCoroutine("yieldWWWfunk");
        stopYield = true;
        Debug.Log(33343);
        Invoke("StopYieldfunk", 0.7f);
        while (stopYield)
        {
            yield return null;
            yield return null;
        }
        Debug.Log(333);
        CancelInvoke("StopYieldfunk");
        if (string.IsNullOrEmpty(wwwAsyncTest.error) || slowConnection)
        {
            cas.callback(true, cas);
        }
        else
        {
            cas.callback(false, cas);
        }


    }

    /// <summary>
    /// Counterpart of yieldWWW for the CallbackAndString overload, stopped by name from
    /// StopYieldfunk.
    /// </summary>
    IEnumerator yieldWWWfunk()
    {
        yield return wwwAsyncTest;
        stopYield = false;
        Debug.Log(2255552);
    }

    /// <summary>
    /// Same timeout action as StopYield, aimed at yieldWWWfunk so each overload stops only its own
    /// helper.
    /// </summary>
    void StopYieldfunk()
    {
        stopYield = false;
        StopCoroutine("yieldWWWfunk");
        slowConnection = true;
    }
}
