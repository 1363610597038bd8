using UnityEngine;

public partial class InGameManager : MonoBehaviour
{
	void Update()
	{
        #region Shop
        // While animatingMovement is set, the whole frame is skipped, input included. The
        // dig-mission branch near the end sets it right after MoveTableUp, and nothing in this
        // method clears it, so whatever finishes that movement has to reset it before the scene
        // responds again.
        if(animatingMovement)
        {
            return;
        }
        // This runs before the Escape, jumping and outOfLives checks, so hlpBrojLoop is refreshed
        // from brojLopticaKojeSeKrecu even on frames that stop at one of those early returns.
        hlpBrojLoop = brojLopticaKojeSeKrecu;
        // This Escape handler runs before the pause toggle at the end of the method. Closing the
        // heart shop does not return, so one press can also close the daily or in-app screen.
        // Closing either of those returns, so that press never reaches the pause toggle. The daily
        // screen is checked before the in-app screen.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
		
            if (kupovinaSrca)
            {

                // Setting speed to -1 and normalizedTime to 1 before Play runs the clip backward
                // from its last frame, which reverses the opening motion. The same three steps
                // with speed 1 and normalizedTime 0 play it forward. Most panels in this method
                // open and close through this pattern on a single clip.
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                kupovinaSrca = false;
            }

            // The daily screen's open flag is a static on NotificationManager, so this handler
            // clears it along with playing the closing state. The collectDaily branches play the
            // same closing state but leave the flag as it is.
            if (NotificationManager.dailyOut)
            {
                GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                NotificationManager.dailyOut = false;
                return;
            }


            // inAppOut is the only record that the in-app screen is showing. Every branch that
            // plays "Inapp izlazi" on inAppScreen sets it, and the branches that play "Inapp
            // izlazi 0" clear it, so this check matches the last one of those that ran.
            if (inAppOut)
            {
                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                inAppOut = false;
                return;
            }
        }
        // A nonzero jumping blocks all input and the board loop for the frame, including the
        // out-of-lives screen that follows. This method reads jumping but never changes it.
        if (jumping != 0)
        {
            return;
        }
        // The out-of-lives screen owns input while outOfLives is set. This block always ends with
        // return, so no gameplay button, gem drag, pause toggle or board step runs until it is
        // cleared.
        if (outOfLives)
        {
            // Once lifeLeft is above zero again, the else branch closes the screen and restarts
            // the level on the next frame, whichever route raised the count.
            if (LifeManager.lifeLeft <= 0)
            {
                // Copies the countdown text into lifeText every frame, so the screen's label
                // follows the timer for as long as no life is left.
                GameObject.Find("lifeText").TextMesh().text = GameObject.Find("lifeTimer").TextMesh().text;
                if (Input.GetMouseButtonDown(0))
                {

                    // clickedOn keeps its value until the next press and is compared on release. A
                    // press that hits nothing stores null, which sends the following release to
                    // the branch that leaves the level.
                    clickedOn = RaycastFunct(Input.mousePosition);
                    if (clickedOn != null)
                    {
                        Debug.Log(11);
                        // Only these button names count as a press on this screen. Any other hit
                        // clears clickedOn, so the release does nothing, and a release with
                        // clickedOn null leaves the level. Buttons handled below but not listed
                        // here (for example "collectDaily") can never reach their branch from
                        // this screen.
                        if (clickedOn.name != "WatchVideo" && clickedOn.name != "GetButton" && clickedOn.name != "buyThisLife" && clickedOn.name != "addLife" && clickedOn.name != "buyLife" && clickedOn.name != "AddCoins" && clickedOn.name != "small" && clickedOn.name != "medium" && clickedOn.name != "large" && clickedOn.name != "mega" && clickedOn.name != "giga" && clickedOn.name != "tera" && clickedOn.name != "back" && clickedOn.name != "cancel")
                        {
                            clickedOn = null;
                            
                        }
                        else
                        {
                            // AnimateButton with 1 shows the pressed state. The release branch
                            // calls it with 2, so every press that keeps clickedOn gets a matching
                            // release.
                            AnimateButton(clickedOn, 1);
                        }
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    if (clickedOn != null)
                    {
                        AnimateButton(clickedOn, 2);
                        // The release raycast must hit the same object as the press. Pressing a
                        // button, dragging off it and letting go elsewhere runs AnimateButton's
                        // release and nothing else.
                        GameObject pickedUp = RaycastFunct(Input.mousePosition);
                        if (clickedOn == pickedUp)
                        {
                            // With fewer than 5 lives and enough coins, this moves "Srce Kupovna"
                            // to a fixed local position, plays the heart shop's opening clip and
                            // sets kupovinaSrca so Escape can close it again. Short of coins, it
                            // plays "CoinsbuY" on inAppScreen instead of the Animator state the
                            // gameplay branch uses. With exactly 5 lives it only plays the
                            // lifeTimer animation.
                            if (pickedUp.name == "addLife")
                            {
                                if (LifeManager.lifeLeft < 5)
                                {
                                    if (CoinManager.coins >= LifeManager.lifePrice)
                                    {
                                        GameObject.Find("Srce Kupovna").transform.localPosition = new Vector3(3.226477F, 0.105469F, -11f);

                                        if (SoundManager.soundOn)
                                            GameObject.Find("soundOutLifeBuy").GetComponent<AudioSource>().Play();
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = 1;
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 0;
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                        kupovinaSrca = true;
                                    }
                                    else
                                    {
                                        GameObject.Find("inAppScreen").GetComponent<Animation>()["CoinsbuY"].speed = 1;
                                        GameObject.Find("inAppScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 0;
                                        GameObject.Find("inAppScreen").GetComponent<Animation>().Play("CoinsbuY");
                                    }
                                }
                                else if (LifeManager.lifeLeft == 5)
                                {
                                    GameObject.Find("lifeTimer").GetComponent<Animation>().Play();
                                }
                            }
                            // The coins come off first through ReduceCoins, and its false result
                            // opens the in-app screen and reverses the heart shop out. lifeLeft is
                            // read before the AddLife message is sent, so the branch taken depends
                            // on the count before the purchase.
                            if (pickedUp.name == "buyLife" && LifeManager.lifeLeft<5)
                            {
                                if (CoinManager.ReduceCoins(LifeManager.lifePrice))
                                {
                                    if (LifeManager.lifeLeft == 4)
                                    {
                                        kupovinaSrca = false;
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                    }
                                    else
                                    {
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("zivot kupovina");
                                    }
                                    GameObject.Find("LifeManager").SendMessage("AddLife");
                                }
                                else
                                {
                                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                    inAppOut = true;
                                    if (SoundManager.soundOn)
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");

                                }
                            }

                            if (pickedUp.name == "WatchVideo")
                            {
                                // Starts the "Reward" CMS action and nothing else. No coins or
                                // lives change here, so the screen stays until lifeLeft rises
                                // above zero by another route.
                                ZenvirixCMS.Instance.StartCMSAction("Reward");

                            }
                            // Spends one lifePrice, sends AddLife and reverses the "Interfejs
                            // Gameplay_time" panel. outOfLives stays set here, so the level
                            // restart happens on the next frame through the lifeLeft check, once
                            // the count is above zero.
                            if (pickedUp.name == "GetButton")
                            {
                                if (CoinManager.ReduceCoins(LifeManager.lifePrice))
                                {
                                    GameObject.Find("LifeManager").SendMessage("AddLife");
                                    GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                                    GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = -1;
                                    GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
                                }
                                else
                                {
                                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                    inAppOut = true;
                                    if (SoundManager.soundOn)
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();

                                }
                            }
                            // Unlike the gameplay AddCoins, which opens the in-app screen, this
                            // branch goes straight to TapjoyPlugin.ShowOffers when a connection is
                            // found. Without one it shows a "No Connection" message. The
                            // "fistAppOpen" key is written and saved only on the first press ever.
                            if (pickedUp.name == "AddCoins")
                            {
                                if (!PlayerPrefs.HasKey("fistAppOpen"))
                                {
                                    PlayerPrefs.SetInt("fistAppOpen", 1);
                                    PlayerPrefs.Save();
                                }
                                if (ServerManager.CheckForInternetConnection())
                                {
                                    ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
                                    TapjoyPlugin.ShowOffers();
                                }
                                else
                                {
                                    SystemMessaging.Show.RegularMessage("No Connection");
                                }
                            }
                            // The parent's name picks the panel to close. A parent whose name
                            // contains "Rate" closes the rate screen and calls ContinueLoading 1.2
                            // seconds later. Any other parent closes the in-app screen and clears
                            // inAppOut.
                            if (pickedUp.name == "cancel")
                            {
                                if (pickedUp.transform.parent.name.Contains("Rate"))
                                {
                                    GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
                                    Invoke("ContinueLoading", 1.2F);
                                }
                                else
                                {
                                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                    inAppOut = false;
                                    if (SoundManager.soundOn)
                                        GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                                }
                            }
                            // cancelLife and ButtonConfirm both reverse the "CoinsbuY" clip on
                            // ConfirmScreen. Only ButtonConfirm also sends AddLife, and it takes
                            // no coins here.
                            if (pickedUp.name == "cancelLife")
                            {
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                            }
                            
                            if (pickedUp.name == "ButtonConfirm")
                            {
                                GameObject.Find("LifeManager").SendMessage("AddLife");
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                            }
                            // Logs the "OpenFreeCoins" event with "GetJar" as its Method value and
                            // closes the in-app screen before the Android call, so the screen is
                            // already leaving when the external flow starts.
                            if (pickedUp.name == "getJarCoins")
                            {
                                ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "GetJar" });
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                                ServerManager.activeObject.checkForConnectionAndCallAndroid("GetJar");
                            }
                            // Each of the six pack buttons, from small to tera, closes the in-app
                            // screen, clears inAppOut and passes its own fixed amount to
                            // MakePurchase. The gameplay branches further down repeat the same six
                            // amounts, so a change to a pack has to be made in both places.
                            if (pickedUp.name == "small")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                OpenIABGoogleInappManager.activeObject.MakePurchase(600);
                            }
                            if (pickedUp.name == "medium")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                OpenIABGoogleInappManager.activeObject.MakePurchase(1800);
                            }
                            if (pickedUp.name == "large")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                OpenIABGoogleInappManager.activeObject.MakePurchase(4200);
                            }
                            if (pickedUp.name == "mega")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                OpenIABGoogleInappManager.activeObject.MakePurchase(8500);
                            }
                            if (pickedUp.name == "giga")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                OpenIABGoogleInappManager.activeObject.MakePurchase(23000);
                            }
                            if (pickedUp.name == "tera")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                OpenIABGoogleInappManager.activeObject.MakePurchase(46500);
                            }
                            // SponsorPayCoins, tapJoyCoins and freeCoinsCms follow one pattern.
                            // Each logs "OpenFreeCoins" with the wall's name as the Method value,
                            // closes the in-app screen, clears inAppOut, plays soundInappOut if
                            // sound is on, then hands off to its own wall.
                            if (pickedUp.name == "SponsorPayCoins")
                            {
                                ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "SponsorPay" });
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                                AndroidExtension.CallMethod("SponsorPay");
                            }
                            if (pickedUp.name == "tapJoyCoins")
                            {
                                ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                                TapjoyPlugin.ShowOffers();
                            }
                            if (pickedUp.name == "freeCoinsCms")
                            {
                                ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "CmsWall" });
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                                ServerManager.activeObject.checkForConnectionAndCallAndroid("GetZenvirixFreeCoins", 70);
                            }
                            // ButtonRestore and Buttonremoveads close the in-app screen and pass
                            // "Buy" with "Restore" or "RemoveAds" to sendInApp. Either way, the
                            // outcome arrives outside this method.
                            if (pickedUp.name == "ButtonRestore")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                                ZenvirixBinding.sendInApp("Buy", "Restore");
                            }
                            if (pickedUp.name == "Buttonremoveads")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                                ZenvirixBinding.sendInApp("Buy", "RemoveAds");
                            }
                            // The parent's name decides the amount, and the checks run in order,
                            // each later match overwriting the earlier one. A parent named "Day5"
                            // gives 100, "Day3" gives 60, and a name without any of the digits 2
                            // to 5 keeps the default 20.
                            if (pickedUp.name == "collectDaily")
                            {
                                GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundDailyOut").GetComponent<AudioSource>().Play();
                                int amount = 20;//daily day 1
                                if (pickedUp.transform.parent.name.Contains("2"))
                                { amount = 40; }//daily  day 2
                                if (pickedUp.transform.parent.name.Contains("3"))
                                {
                                    amount = 60;//daily duay 3
                                }
                                if (pickedUp.transform.parent.name.Contains("4"))
                                {
                                    amount = 80;//daily day 4
                                }
                                if (pickedUp.transform.parent.name.Contains("5"))
                                {
                                    amount = 100;//daily day 5
                                }
                                CoinManager.AddCoins(amount);
                            }
                            // Pays lifePrice for one life, with no shop animation. If ReduceCoins
                            // returns false, the in-app screen opens and inAppOut is set.
                            if (pickedUp.name == "buyThisLife")
                            {
                                if (CoinManager.ReduceCoins(LifeManager.lifePrice))
                                {
                                    GameObject.Find("LifeManager").SendMessage("AddLife");
                                    

                                }
                                else
                                {
                                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                    inAppOut = true;
                                    if (SoundManager.soundOn)
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }
                            }
                            // Clears outOfLives and reverses the time panel without restarting the
                            // level or adding a life. From the next frame the normal input path
                            // runs again with lifeLeft unchanged.
                            if (pickedUp.name == "ButtonCancelR")
                            {
                                outOfLives = false;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = -1;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
                            }

                        }
                    }
                    else
                    {
                        // Reached when the press hit nothing or an object outside the accepted
                        // list. It clears outOfLives, starts the loading coroutine with 1, starts
                        // the "NoLives" CMS action unless the "RemoveAds" key exists, and sets
                        // LevelSelectionScript.onPauseExit.
                        outOfLives = false;
                        StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                        if (!PlayerPrefs.HasKey("RemoveAds"))
                        {
                            ZenvirixCMS.Instance.StartCMSAction("NoLives");
                        }
                        LevelSelectionScript.onPauseExit = true;
                    }
                }
            }
            else
            {
                // Lives are above zero again, so the time panel plays backward and restartLevel
                // starts. outOfLives is cleared in the same frame, so this happens only once per
                // stay on the screen.
                outOfLives = false;
                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = -1;
                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
                StartCoroutine("restartLevel");
            }
            // Ends the frame after any out-of-lives work, lives left or not, so nothing below can
            // react to the same click.
            return;
        }

        #endregion


        // firsClick is latched on a press only while waitForNext is false. ButtonPlay and
        // ButtonRestart clear it again, and ButtonPlay is what sets waitForNext to false.
        if(!waitForNext)
        {
			if(Input.GetMouseButtonDown(0))
			{
                firsClick = true;
				
            }
			
		}
        // Hint timing starts only while moves are allowed and the game has not ended. idle equal
        // to 0 means not started yet, so the first frame records the start time.
        if (potezDozvoljen && !endOfGame)
        {
            if (idle == 0)
            {
                idle = Time.time;
            }
            else if (idle + 3 < Time.time)
            {

                CheckForRandomMove();
                idle = float.PositiveInfinity;
                idleStart = Time.time;
            }
            else if (idleStart + 4 < Time.time)
            {
                CheckForRandomMove();
                idle = float.PositiveInfinity;
                idleStart = Time.time;
            }
        }
       

        // A fresh press raycasts once and keeps the hit in clickedOn. The release, drag and
        // kill-tool branches all compare against this object.
        if (Input.GetMouseButtonDown(0))
        {
            clickedOn = RaycastFunct(Input.mousePosition);
            if (clickedOn != null)
            {
                // Only gem clones ("Loptica(Clone)") receive MouseDownClick, while every hit
                // object, gem or button, gets the pressed animation.
                if (clickedOn.name == "Loptica(Clone)")
                { 
                    clickedOn.SendMessage("MouseDownClick");
                }
                AnimateButton(clickedOn, 1);
            }
            // Any press, even on empty space, restarts the idle-hint timer from scratch.
            idle = 0;
            // Vector2(-1,-1) marks an empty hint slot. A stored cell's StopAnimTip is skipped if
            // that cell is now null or marked for destroy, and the slot is reset to the marker in
            // both cases. animirana2 is handled the same way.
            if (animirana1 != Vector2.one * -1)
            {
                if (glavnaMatrica[(int)animirana1.x, (int)animirana1.y] != null && !glavnaMatrica[(int)animirana1.x, (int)animirana1.y].markedForDestroy)
                {
                    glavnaMatrica[(int)animirana1.x, (int)animirana1.y].StopAnimTip();
                }
                animirana1 = Vector2.one * -1;
            }
            if (animirana2 != Vector2.one * -1)
            {
                if (glavnaMatrica[(int)animirana2.x, (int)animirana2.y] != null && !glavnaMatrica[(int)animirana2.x, (int)animirana2.y].markedForDestroy)
                {
                    glavnaMatrica[(int)animirana2.x, (int)animirana2.y].StopAnimTip();
                }
                animirana2 = Vector2.one * -1;
            }
        }
		else if(Input.GetMouseButtonUp(0))
		{
            if (clickedOn != null)
            {
                AnimateButton(clickedOn, 2);
            }
            // The release raycast is compared with clickedOn. Only a release over the same object
            // counts as a click on it.
            GameObject pickedUp = RaycastFunct(Input.mousePosition);
			if(pickedUp != null)
			{
				if(pickedUp.name == "Loptica(Clone)")
				{
                    if (clickedOn != null && clickedOn.name == "Loptica(Clone)")
                    {
                        clickedOn.SendMessage("MouseUpClick");
                        // The kill tool fires only while killSwitch is armed and the press and
                        // release landed on the same gem. Debug.Log(3) marks this path in the log.
                        if (killSwitch&& clickedOn == pickedUp)
                        {
                            Debug.Log(3);
                            // Dead, DeadMoveThrough and DropDown gems cannot be targeted.
                            // Releasing on one does nothing here, and killSwitch stays armed for
                            // the next try.
                            if (clickedOn.GetComponent<GemScript>().tipLoptice.GemType != GemTypeEnum.Dead && clickedOn.GetComponent<GemScript>().tipLoptice.GemType != GemTypeEnum.DeadMoveThrough && clickedOn.GetComponent<GemScript>().tipLoptice.GemType != GemTypeEnum.DropDown)
                            {
                                // Before the delayed kill, Stone2 and Stone3 are lowered to Stone,
                                // and FrozenKillerBomb and Frozen become Regular. Whatever type
                                // results, all three following branches do the same thing: store
                                // the gem in zapamcenKlik and call OdlozeniKill 0.3 seconds later.
                                if (clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Stone2 || clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Stone3)
                                {
                                    clickedOn.GetComponent<GemScript>().tipLoptice.GemType = GemTypeEnum.Stone;
                                }
                                if (clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb || clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Frozen)
                                {
                                    clickedOn.GetComponent<GemScript>().tipLoptice.GemType = GemTypeEnum.Regular;
                                }
                                if (clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Contagious)
                                {
                                    zapamcenKlik = clickedOn;
                                    Invoke("OdlozeniKill", 0.3F);
                                }
                                else
                                    if (clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Stone)
                                {
                                    zapamcenKlik = clickedOn;
                                    Invoke("OdlozeniKill", 0.3F);
                                }
                                else
                                {
                                    zapamcenKlik = clickedOn;
                                    Invoke("OdlozeniKill", 0.3F);
                                }
                                
                                // On JellyTurns or JellyTime levels, BreakJelly is called twice on
                                // the target's polozajUmatrici, right away and not after the
                                // delayed kill.
                                if (LevelTypeContains(GameTypes.JellyTurns) || LevelTypeContains(GameTypes.JellyTime))
                                {
                                    BreakJelly(clickedOn.GetComponent<GemScript>().polozajUmatrici);
                                    BreakJelly(clickedOn.GetComponent<GemScript>().polozajUmatrici);
                                }
                                // The tool's cost is taken only now. KillOneButton checked for 200
                                // coins when the tool was armed, and the result of this
                                // ReduceCoins call is not checked. Moves are blocked, oneMove and
                                // killSwitch are cleared, and proveriRupe is set so the settle
                                // loop near the end of the method refills the board once nothing
                                // is moving.
                                potezDozvoljen = false;
                                CoinManager.ReduceCoins(200);
                                oneMove = false;
                                killSwitch = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundPowerTargerFire").GetComponent<AudioSource>().Play();

                                if (SoundManager.soundOn)
                                    GameObject.Find("soundPowerTargerFire").GetComponent<AudioSource>().Play();
                                // Restores the kill button's active sprite and collider, and
                                // resets both sniper animators to "New State". It then moves
                                // "Cekic HolderGlavni" to the gem's targetPolozajUmatrici at z -3
                                // before playing "Cekic Udara".
                                HolderKill.transform.GetChild(0).SpriteRenderer().sprite = killActiveSprite;
                                HolderKill.transform.GetChild(0).GetComponent<Collider>().enabled = true;
                                GameObject.Find("Izabrao snajper 1").Animator().Play("New State");
                                GameObject.Find("snajperNisan").Animator().Play("New State");
                                GameObject.Find("Cekic HolderGlavni").transform.position = new Vector3(clickedOn.GetComponent<GemScript>().targetPolozajUmatrici.x, clickedOn.GetComponent<GemScript>().targetPolozajUmatrici.y, -3F);
                                GameObject.Find("Cekic").Animator().Play("Cekic Udara");
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundPowerTargerChoose").GetComponent<AudioSource>().Stop();
                                proveriRupe = true;
                            }
                        }
                    }
				}
                else
                {
                    // A press on a gem released over a non-gem object still gets MouseUpClick, so
                    // the gem can end its drag.
                    if (clickedOn != null && clickedOn.name == "Loptica(Clone)")
                    {
                        clickedOn.SendMessage("MouseUpClick");
                    }
                }

            }
            // Sends MouseUpClick whenever the press began on a gem, whatever the release hit. This
            // is the only send for a release that hit nothing, a case the branches above do not
            // reach.
            if (clickedOn != null && clickedOn.name == "Loptica(Clone)")
            {
                clickedOn.SendMessage("MouseUpClick");
            }

            // Buttons act only when press and release hit the same object. Everything inside the
            // tutorijalActive check is blocked during a tutorial. The pause, end, continue, rate,
            // navigation and sound buttons after it are not, and pause checks tutorijalActive on
            // its own.
            if (pickedUp == clickedOn && pickedUp != null)
			{
                if (tutorijalActive == false)
                {
                    if (pickedUp.name == "ShuffleButton")
                    {
                        Debug.Log(!shuffleInThisMove + "&&" + !endOfGame + "&&" + !killSwitch + "&& " + !shuffling + "&&" + potezDozvoljen);
                        // Shuffle is allowed once per move (shuffleInThisMove), costs 50 coins,
                        // and is refused while the game has ended, the kill tool is armed, a
                        // shuffle is running or moves are blocked. The Debug.Log prints these
                        // conditions in the same order as the test.
                        if (!shuffleInThisMove && !endOfGame && !killSwitch && !shuffling && potezDozvoljen)
                        {
                            // On payment the coroutine starts, shuffleInThisMove is set, and the
                            // button's sprite and collider are switched off, so it cannot be
                            // pressed again until something restores them. Without the coins, the
                            // in-app screen opens instead.
                            if (CoinManager.ReduceCoins(50))
                            {
                                oneMove = false;
                                AnalyticsManager.KupioMoc(LoadWorld, LoadLevel, "Shuffle");
                                if (!shuffling && potezDozvoljen && jumping == 0)
                                {

                                    StartCoroutine("Shuffle");
                                }
                                shuffleInThisMove = true;
                                HolderShuffle.transform.GetChild(0).SpriteRenderer().sprite = shuffleUnactiveSprite;
                                HolderShuffle.transform.GetChild(0).GetComponent<Collider>().enabled = false;
                            }
                            else
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                inAppOut = true;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                            }
                        }
                    }
                    // Arming needs at least 200 coins but takes none, since the charge happens
                    // when a gem is hit. While the tool is armed, the first test fails on
                    // killSwitch and the else branch disarms it, so a second tap cancels for free
                    // and resets the sniper animators.
                    if (pickedUp.name == "KillOneButton")
                    {
                        if (!shuffling && potezDozvoljen && !killSwitch && !endOfGame)
                        {
                            if (CoinManager.coins >= 200)
                            {
                                AnalyticsManager.KupioMoc(LoadWorld, LoadLevel, "Sniper");
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundPowerTargerChoose").GetComponent<AudioSource>().Play();

                                killSwitch = true;
                                HolderKill.transform.GetChild(0).SpriteRenderer().sprite = killUnactiveSprite;
                                GameObject.Find("Izabrao snajper 1").Animator().Play("Snajper");
                                GameObject.Find("snajperNisan").Animator().Play("Snajper zrak");
                            }
                            else
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                inAppOut = true;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                            }
                        }
                        else if (killSwitch)
                        {
                            killSwitch = false;
                            HolderKill.transform.GetChild(0).SpriteRenderer().sprite = killActiveSprite;
                            GameObject.Find("Izabrao snajper 1").Animator().Play("New State");
                            GameObject.Find("snajperNisan").Animator().Play("New State");
                        }
                    }

                    // MakeSpecial is refused if any live, non-destroyed gem on the board is
                    // already special. glavnaMatrica is indexed [column, row], so here the outer
                    // loop walks rows and the inner loop walks columns. Both breaks stop the scan
                    // at the first special found.
                    if (pickedUp.name == "MakeButton" && !shuffling && potezDozvoljen && !endOfGame && !killSwitch)
                    {
                        bool foundSpecial = false;
                        for (int i = 0; i < brojVrsta; i++)
                        {
                            for (int j = 0; j < brojKolona; j++)
                            {
                                if (glavnaMatrica[j, i] != null && !glavnaMatrica[j, i].markedForDestroy && glavnaMatrica[j, i].tipLoptice.IsSpecial())
                                {
                                    foundSpecial = true;
                                    break;
                                }
                            }
                            if (foundSpecial)
                            {
                                break;
                            }
                        }
                        if (!foundSpecial)
                        {
                            // Costs 110 coins. On a failed payment the in-app screen opens and
                            // nothing on the board changes.
                            if (CoinManager.ReduceCoins(110))
                            {
                                oneMove = false;
                                AnalyticsManager.KupioMoc(LoadWorld, LoadLevel, "MakeSpecial");
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundPowerMake").GetComponent<AudioSource>().Play();
                                bool again = false;
                                // The scan starts at a random cell and wraps in both directions,
                                // so every cell is tried once. Example: with 3 columns and 2 rows
                                // and a start at column 2, row 1, the order is (2,1), (2,0),
                                // (0,1), (0,0), (1,1), (1,0). The inner loop steps rRed brojVrsta
                                // times, which brings it back to its start value for each new
                                // column.
                                int rKolona = UnityEngine.Random.Range(0, brojKolona);
                                int rRed = UnityEngine.Random.Range(0, brojVrsta);
                                for (int i = 0; i < brojKolona; i++)
                                {
                                    for (int j = 0; j < brojVrsta; j++)
                                    {
                                        if (glavnaMatrica[rKolona, rRed] != null && !glavnaMatrica[rKolona, rRed].markedForDestroy && glavnaMatrica[rKolona, rRed].tipLoptice.CanBeTurnedIntoSpecial())
                                        {
                                            // The first cell that is non-null, not marked for
                                            // destroy and accepted by CanBeTurnedIntoSpecial is
                                            // converted with switchToSpecial2, and the scan stops
                                            // there.
                                            glavnaMatrica[rKolona, rRed].switchToSpecial2();
                                            again = true;
                                            break;
                                        }
                                        rRed = (rRed + 1) % (brojVrsta);
                                    }
                                    if (again)
                                    {
                                        break;
                                    }
                                    rKolona = (rKolona + 1) % (brojKolona);
                                }
                                if (again)
                                {
                                    // Both breaks happen before rRed and rKolona advance, so they
                                    // still hold the converted cell. They are used directly as
                                    // world x and y for the "Kupio specijalku" marker at z 1.
                                    GameObject.Find("Kupio specijalku").transform.position = new Vector3(rKolona, rRed, 1f);
                                    GameObject.Find("Super").GetComponent<Animation>().Play();
                                }
                                // The coins are spent and the button disabled even when no cell
                                // qualified. Only the marker and the "Super" animation depend on
                                // again.
                                HolderMake.transform.GetChild(0).SpriteRenderer().sprite = makeUnactiveSprite;
                                HolderMake.transform.GetChild(0).GetComponent<Collider>().enabled = false;

                            }
                            else
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                inAppOut = true;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                            }
                        }
                    }

                    // In gameplay, the heart shop opens only while fewer than 5 lives remain and
                    // the kill tool is not armed. Short of coins, it opens the in-app screen. With
                    // exactly 5 lives it only plays the lifeTimer animation.
                    if (pickedUp.name == "addLife")
                    {
                        if (LifeManager.lifeLeft < 5 && !killSwitch)
                        {
                            if (CoinManager.coins >= LifeManager.lifePrice)
                            {
                                GameObject.Find("Srce Kupovna").transform.localPosition = new Vector3(3.226477F, 0.105469F, -11f);

                                if (SoundManager.soundOn)
                                    GameObject.Find("soundOutLifeBuy").GetComponent<AudioSource>().Play();
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = 1;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 0;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                kupovinaSrca = true;
                            }
                            else
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                inAppOut = true;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                            }
                        }
                        else if (LifeManager.lifeLeft == 5)
                        {
                            GameObject.Find("lifeTimer").GetComponent<Animation>().Play();
                        }
                    }
                    // lifeLeft is read before AddLife is sent, so lifeLeft == 4 means this
                    // purchase fills the fifth slot and the heart shop reverses out with
                    // kupovinaSrca cleared. With 0 to 3 lives, "zivot kupovina" plays and the shop
                    // stays open. A failed payment opens the in-app screen and closes the heart
                    // shop.
                    if (pickedUp.name == "buyLife" && LifeManager.lifeLeft < 5)
                    {
                        if (CoinManager.ReduceCoins(LifeManager.lifePrice))
                        {
                            if (LifeManager.lifeLeft == 4)
                            {
                                kupovinaSrca = false;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                            }
                            else
                            {
                                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("zivot kupovina");
                            }
                            GameObject.Find("LifeManager").SendMessage("AddLife");
                        }
                        else
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                            inAppOut = true;
                            if (SoundManager.soundOn)
                                GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                            GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                            GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                            GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                        }
                    }

                    // Saves the "fistAppOpen" key on the first press only. With a connection it
                    // opens the in-app screen and logs "OpenFreeCoins" with the Method value
                    // "TapJoy", without calling TapjoyPlugin. Without one it shows a "No
                    // Connection" message.
                    if (pickedUp.name == "AddCoins")
                    {
                        if (!PlayerPrefs.HasKey("fistAppOpen"))
                        {
                            PlayerPrefs.SetInt("fistAppOpen", 1);
                            PlayerPrefs.Save();
                        }
                        if (ServerManager.CheckForInternetConnection())
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                            inAppOut = true;
                            if (SoundManager.soundOn)
                                GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
                        }
                        else
                        {
                            SystemMessaging.Show.RegularMessage("No Connection");
                        }
                    }
                    // Same panel choice as on the out-of-lives screen, a parent named with "Rate"
                    // or any other parent. Here soundRateOut plays in both cases, and only the
                    // rate path calls ContinueLoading after 1.2 seconds.
                    if (pickedUp.name == "cancel")
                    {
                        if (pickedUp.transform.parent.name.Contains("Rate"))
                        {
                            GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
                            if (SoundManager.soundOn)
                                GameObject.Find("soundRateOut").GetComponent<AudioSource>().Play();
                            Invoke("ContinueLoading", 1.2F);
                        }
                        else
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                                GameObject.Find("soundRateOut").GetComponent<AudioSource>().Play();
                        }

                    }
                    if (pickedUp.name == "cancelLife")
                    {
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                    }

                    // Sends AddLife without any coin or life-count check, then reverses
                    // ConfirmScreen's "CoinsbuY" clip exactly as cancelLife does.
                    if (pickedUp.name == "ButtonConfirm")
                    {
                        GameObject.Find("LifeManager").SendMessage("AddLife");
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                    }

                    // Gameplay copy of the small pack button. The two Debug.Log calls only mark
                    // the path in the log.
                    if (pickedUp.name == "small")
                    {
                        Debug.Log("AAAAAAAAAAAAAAA2");
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        Debug.Log("AAAAAAAAAAAAAAA");
                        OpenIABGoogleInappManager.activeObject.MakePurchase(600);
                    }
                    if (pickedUp.name == "medium")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(1800);
                    }
                    if (pickedUp.name == "large")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(4200);
                    }
                    if (pickedUp.name == "mega")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(8500);
                    }
                    if (pickedUp.name == "giga")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(23000);
                    }
                    if (pickedUp.name == "tera")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(46500);
                    }


                    if (pickedUp.name == "SponsorPayCoins")
                    {
                        ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "SponsorPay" });
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                        AndroidExtension.CallMethod("SponsorPay");
                    }
                    // Same sequence as the out-of-lives getJarCoins branch: log the event, close
                    // the in-app screen, play soundInappOut, then call the Android side through
                    // the connection check.
                    if (pickedUp.name == "getJarCoins")
                    {
                        ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "GetJar" });
                        
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                        ServerManager.activeObject.checkForConnectionAndCallAndroid("GetJar");
                    }
                    if (pickedUp.name == "tapJoyCoins")
                    {

                        ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                        TapjoyPlugin.ShowOffers();
                    }
                    if (pickedUp.name == "freeCoinsCms")
                    {
                        ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "CmsWall" });
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                        ServerManager.activeObject.checkForConnectionAndCallAndroid("GetZenvirixFreeCoins", 70);
                    }
                    if (pickedUp.name == "ButtonRestore")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        ZenvirixBinding.sendInApp("Buy", "Restore");
                    }
                    if (pickedUp.name == "Buttonremoveads")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        ZenvirixBinding.sendInApp("Buy", "RemoveAds");
                    }
                    // Pays the daily reward from the clicked button's parent name, with later
                    // checks overwriting earlier ones, for example a parent containing "4" gives
                    // 80. dailyOut on NotificationManager is not cleared here.
                    if (pickedUp.name == "collectDaily")
                    {
                        GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                        if (SoundManager.soundOn)
                            GameObject.Find("soundDailyOut").GetComponent<AudioSource>().Play();
                        int amount = 20;//daily day 1

                        if (pickedUp.transform.parent.name.Contains("2"))
                        { amount = 40; }//daily  day 2
                        if (pickedUp.transform.parent.name.Contains("3"))
                        {
                            amount = 60;//daily duay 3
                        }
                        if (pickedUp.transform.parent.name.Contains("4"))
                        {
                            amount = 80;//daily day 4
                        }
                        if (pickedUp.transform.parent.name.Contains("5"))
                        {
                            amount = 100;//daily day 5
                        }
                        CoinManager.AddCoins(amount);
                    }
                }
                // Pause works outside the tutorijalActive check but tests tutorijalActive itself,
                // and it is ignored once the game has ended. The pause panel's restart and menu
                // colliders are switched on each time, because the restart and menu handlers
                // switch them off after use.
                if (pickedUp.name == "ButtonPause" && !endOfGame && !tutorijalActive)
                {
                    GameObject.Find("Interfejs Gameplay_pauza").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = true;
                    GameObject.Find("Interfejs Gameplay_pauza").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = true;
                    if (SoundManager.soundOn)
                    {
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                    }
                    if (!paused)
                    {
                        // In world 1, levels 1 to 6 with startStars equal to 1 skip both the
                        // "Pause" CMS action and the onPauseExit flag. All other levels start the
                        // action unless the "RemoveAds" key exists.
                        if (LoadWorld == 1 && LoadLevel <= 6 && startStars == 1)
                        {

                        }
                        else
                        {
                            if (!PlayerPrefs.HasKey("RemoveAds"))
                            {
                                ZenvirixCMS.Instance.StartCMSAction("Pause");
                            }
                            LevelSelectionScript.onPauseExit = true;
                        }
                        // Pausing clears potezDozvoljen so no move can start behind the panel.
                        // Resuming here sets it back to true whatever it was before the pause.
                        paused = true;
                        potezDozvoljen = false;
                        
                        pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 0;
                        pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = 1;
                        pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");

                    }
                    else
                    {

                        LevelSelectionScript.onPauseExit = false;
                        potezDozvoljen = true;
                        paused = false;
                        pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;

                        pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                        pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                    }


                }
                // Closes the pause panel and clears paused and onPauseExit. Unlike the ButtonPause
                // toggle, it leaves potezDozvoljen as it is.
                if (pickedUp.name == "ButtonCancel")
                {
                    if (SoundManager.soundOn)
                    {
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                    }
                    paused = false;
                    LevelSelectionScript.onPauseExit = false;
                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;

                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                    pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                }
                // Giving up at the fail prompt disables the Continue and End colliders so neither
                // fires twice, sends ReduceLife, plays the piggy-bank and heart effects, and calls
                // HideEndContinue after 1 second. It also switches the fail panel's restart and
                // menu colliders on.
                if (pickedUp.name == "EndButton")
                {
                    if (SoundManager.soundOn)
                    {
                        GameObject.Find("soundEndGame").GetComponent<AudioSource>().Play();
                    }
                    if (SoundManager.soundOn)
                    {
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                    }
                    GameObject.Find("ContinueButton").GetComponent<Collider>().enabled = false;
                    GameObject.Find("EndButton").GetComponent<Collider>().enabled = false;
                    paused = false;
                    GameObject.Find("holder za animaciju").GetComponent<Animation>().Play("Kasiraj malog");
                    GameObject.Find("maska druga").Animator().Play("Maska fail dolazi");
                    Invoke("HideEndContinue", 1F);
                    GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = true;
                    GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = true;
                    GameObject.Find("LifeManager").SendMessage("ReduceLife");
                    GameObject.Find("srce iznenadi").GetComponent<ParticleSystem>().Play();
                    GameObject.Find("srce iznenadi2").GetComponent<ParticleSystem>().Play();
                    GameObject.Find("Kasica prasica").GetComponent<Animation>().Play();
                }
                // Continuing costs 100 coins. Without them the in-app screen opens and the fail
                // prompt stays.
                if (pickedUp.name == "ContinueButton")
                {
                    if (CoinManager.ReduceCoins(100))
                    {
                        // Resets readyToFinish, endOfGame, paused and popuniTabluBezPoteza, so the
                        // 20-refill limit in the settle loop starts counting again, then reopens
                        // the board with otvoriVrata and CoolBombs.
                        readyToFinish= false;
                        popuniTabluBezPoteza = 0;
                        otvoriVrata();
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        }
                        paused = false;
                        endOfGame = false;
                        GameObject.Find("ContinueButton").GetComponent<Collider>().enabled = false;
                        GameObject.Find("EndButton").GetComponent<Collider>().enabled = false;

                        CoolBombs();
                        if (SoundManager.musicOn)
                            GameObject.Find("musicGame" + whatMusic).GetComponent<AudioSource>().Play();

                        // killedByLoop is set when the settle loop hit its refill limit.
                        // Continuing after that restores potezDozvoljen and oneMove so the player
                        // can move right away.
                        if (killedByLoop)
                        {
                            potezDozvoljen = true;
                            oneMove = true;
                            killedByLoop = false;
                        }

                        // Only the first matching case in this chain runs. A failed balance comes
                        // first, then a turn mission out of moves, a time mission out of seconds,
                        // a visible bomb, a visible balloon, and last a DigTime level.
                        if (vagicaFail)
                        {
                            BalanceScale();
                            SetMissionText();
                            vagicaFail = false;
                            DodajUTeglu();
                        }
                        else if (IsTurnMission() && movesSoFar == 0)
                        {
                            // A turn mission that ran out gets 5 extra moves, so movesSoFar goes
                            // from 0 to 5 and the label is refreshed. A bomb or balloon still
                            // showing is parked at (50, 50, 50), which is Vector3.one * 50, and
                            // the balloon plays its explode state.
                            movesSoFar += 5;
                            GameObject.Find("movesText").TextMesh().text = movesSoFar.ToString();
                            if (GameObject.Find("Bomba HOLDER").transform.GetChild(0).localScale != Vector3.zero)
                            {
                                GameObject.Find("Bomba HOLDER").transform.position = Vector3.one * 50;
                            }
                            if (GameObject.Find("Baloon HOLDER").transform.GetChild(0).localScale != Vector3.zero)
                            {
                                GameObject.Find("Baloon HOLDER").transform.position = Vector3.one * 50;
                                GameObject.Find("Baloon HOLDER").transform.GetChild(0).Animator().Play("Baloon explode");
                            }
                        }
                        else if (IsTimeMission() && secondsSoFar == 0)
                        {
                            // A time mission that ran out gets 15 seconds (0 becomes 15) and the
                            // countdown coroutine starts again.
                            secondsSoFar += 15;
                            StartCoroutine("gameCountDown");
                        }
                        else if (GameObject.Find("Bomba HOLDER").transform.GetChild(0).localScale != Vector3.zero)
                        {
                            Debug.Log("eeeeee");
                            GameObject.Find("Bomba HOLDER").transform.position = Vector3.one * 50;
                            PopuniTablu2();
                        }
                        else if (GameObject.Find("Baloon HOLDER").transform.GetChild(0).localScale != Vector3.zero)
                        {
                            Debug.Log("ssss");
                            GameObject.Find("Baloon HOLDER").transform.position = Vector3.one * 50;
                            GameObject.Find("Baloon HOLDER").transform.GetChild(0).Animator().Play("Baloon explode");
                            PopuniTablu2();
                        }
                        else if (LevelTypeContains(GameTypes.DigTime))
                        {
                            // On DigTime levels the clock is set to 15, not added to.
                            secondsSoFar = 15;
                            StartCoroutine("gameCountDown");
                        }
                        // In every paid case the fail panel's "izlazi win" clip plays backward
                        // from its end.
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].speed = -1;
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
                    }
                    else
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                        inAppOut = true;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                    }
                }
                // Opens the store page with Application.OpenURL and saves "Rate" as 1, so the
                // stored flag records that the player went to rate. The rate screen closes and
                // ContinueLoading runs 1.2 seconds later.
                if (pickedUp.name == "RateButton")
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.puzzlegame");
                    GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
                    PlayerPrefs.SetInt("Rate", 1);
                    PlayerPrefs.Save();
                    Invoke("ContinueLoading", 1.2F);
                }
                if (pickedUp.name == "ButtonMenu")
                {
                    // All of the panel's buttons are disabled at once so a second tap during the
                    // transition does nothing. ButtonNext and ButtonNextStar are null-checked
                    // because not every panel has them, while ButtonRestart and ButtonMenu are
                    // expected to exist.
                    pickedUp.transform.parent.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    pickedUp.transform.parent.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (pickedUp.transform.parent.FindChild("ButtonNext") != null)
                    {
                        pickedUp.transform.parent.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    }
                    if (pickedUp.transform.parent.FindChild("ButtonNextStar") != null)
                    {
                        pickedUp.transform.parent.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;
                    }
                    // startStars -1 and NextLevel false are set before either branch, so leaving
                    // to the menu clears both whether or not the level was won.
                    startStars = -1;
                    NextLevel = false;
                    if (win)
                    {
                        if (SoundManager.soundOn)
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        // Finishing level 20 raises the world's "UnlockedMoreStars" key to at
                        // least 2. Example: for world 3, "world3UnlockedMoreStars" at 1 becomes 2,
                        // while a stored 3 stays 3. Both branches then load level selection for
                        // LoadWorld.
                        if (LoadLevel == 20)
                        {
                            LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                            if (PlayerPrefs.GetInt("world" + LoadWorld + "UnlockedMoreStars") < 2)
                            {
                                PlayerPrefs.SetInt("world" + LoadWorld + "UnlockedMoreStars", 2);
                            }
                            PlayerPrefs.Save();
                            StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                            pickedUp.GetComponent<Collider>().enabled = false;
                        }
                        else
                        {

                            paused = false;
                            LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                            StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                            pickedUp.GetComponent<Collider>().enabled = false;

                        }
                    }
                    else
                    {
                        if (SoundManager.soundOn)
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        // Quitting to the menu in the middle of a level, before endOfGame is set,
                        // costs a life through ReduceLife and closes the pause panel. Leaving from
                        // the fail screen does not send ReduceLife.
                        if (!endOfGame)
                        {
                            LevelSelectionScript.onPauseExit = true;
                            GameObject.Find("LifeManager").SendMessage("ReduceLife");
                            pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;

                            pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                            pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                        }
                        paused = false;

                        LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                        StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                        pickedUp.GetComponent<Collider>().enabled = false;
                    }
                }
                // ButtonPlay clears waitForNext and firsClick, so the next press latches firsClick
                // again, and it reverses the map interface panel.
                if (pickedUp.name == "ButtonPlay")
                {
                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                    waitForNext = false;
                    firsClick = false;
                    GameObject.Find("Interfejs Mapa_0").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                    GameObject.Find("Interfejs Mapa_0").GetComponent<Animation>()["izlazi win"].speed = -1;
                    GameObject.Find("Interfejs Mapa_0").GetComponent<Animation>().Play("izlazi win");
                }
                // The restart handler first returns listicZaPoteze to "New State" and disables the
                // panel's buttons, so repeated taps cannot start a second restart.
                if (pickedUp.name == "ButtonRestart")
                { listicZaPoteze.Play("New State");
                    firsClick = false;
                    LevelSelectionScript.onPauseExit = false;
                    pickedUp.transform.parent.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    pickedUp.transform.parent.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (pickedUp.transform.parent.FindChild("ButtonNext") != null)
                    {
                        pickedUp.transform.parent.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    }
                    if (pickedUp.transform.parent.FindChild("ButtonNextStar") != null)
                    {
                        pickedUp.transform.parent.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;
                    }
                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                    if (win)
                    {
                        // restarting guards against a second restartLevel while one is already
                        // running.
                        if (!restarting)
                        {
                            // systemMemorySize is in megabytes. Above 650 MB the camera's
                            // Vignetting is always turned off. At 650 or less, the 1150 test
                            // always passes, so only the frame time decides: a 512 MB device at
                            // 0.04 seconds per frame (about 25 frames per second) turns it off,
                            // and one at 0.02 seconds keeps it.
                            if (UnityEngine.SystemInfo.systemMemorySize > 650)
                            {
                                Camera.main.GetComponent<Vignetting>().enabled = false;
                            }
                            else if (SystemInfo.systemMemorySize < 1150 && Time.deltaTime > 0.037f)
                            {
                                Camera.main.GetComponent<Vignetting>().enabled = false;
                            }
                            GameObject.Find("Bonus marker").GetComponent<Animation>()["Bonus marker izlazi"].speed = -1;
                            GameObject.Find("Bonus marker").GetComponent<Animation>()["Bonus marker izlazi"].normalizedTime = 1;
                            GameObject.Find("Bonus marker").GetComponent<Animation>().Play("Bonus marker izlazi");
                            pauzaHolder.GetComponent<SpriteRenderer>().enabled = true;
                            StartCoroutine("restartLevel");
                            GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                            GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>()["izlazi win"].speed = -1;
                            GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>().Play("izlazi win");
                            // After a win, levels 1 to 5 of world 1 with startStars equal to 1
                            // skip the "Level" CMS action and onPauseExit. The pause-button check
                            // exempts level 6 as well, because it uses "<= 6".
                            if (LoadWorld == 1 && LoadLevel < 6 && startStars == 1)
                            {
                                
                            }
                            else
                            {
                                if (!PlayerPrefs.HasKey("RemoveAds"))
                                {
                                    ZenvirixCMS.Instance.StartCMSAction("Level");
                                }
                                LevelSelectionScript.onPauseExit = true;
                            }
                        }
                    }
                    else if (!endOfGame && LifeManager.lifeLeft > 0)
                    {
                        if (!restarting)
                        {
                            // Restarting mid-level costs a life. Example: with 3 lives ReduceLife
                            // runs and the level restarts. With exactly 1 life, ReduceLife runs
                            // but the level does not restart: the time panel opens and outOfLives
                            // takes over input from the next frame.
                            if (LifeManager.lifeLeft != 1)
                            {
                                GameObject.Find("LifeManager").SendMessage("ReduceLife");
                                paused = false;
                                StartCoroutine("restartLevel");
                                pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;

                                pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                                pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");

                                GameObject.Find("padasrcenovo").GetComponent<Animation>().Play();
                                GameObject.Find("Srce otpada partikl").GetComponent<ParticleSystem>().Play();
                            }
                            else
                            {
                                GameObject.Find("padasrcenovo").GetComponent<Animation>().Play();
                                GameObject.Find("Srce otpada partikl").GetComponent<ParticleSystem>().Play();

                                GameObject.Find("LifeManager").SendMessage("ReduceLife");
                                paused = false;
                                pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;

                                pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                                pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");

                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 0;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = 1;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
                                outOfLives = true;
                            }
                        }
                    }
                    else if (LifeManager.lifeLeft > 0)
                    {
                        if (!PlayerPrefs.HasKey("RemoveAds"))
                        {
                            ZenvirixCMS.Instance.StartCMSAction("Level");
                        }
                        LevelSelectionScript.onPauseExit = true;

                        pauzaHolder.GetComponent<SpriteRenderer>().enabled = true;
                        if (!restarting)
                            StartCoroutine("restartLevel");
                        if (SoundManager.musicOn)
                            GameObject.Find("musicGame" + whatMusic).GetComponent<AudioSource>().Play();

                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].speed = -1;
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
                        Invoke("MoveMalog", 0.6F);
                        if (GameObject.Find("Bomba HOLDER").transform.GetChild(0).localScale != Vector3.zero)
                        {
                            GameObject.Find("Bomba HOLDER").transform.position = Vector3.one * 50;
                        }
                        // This check reads the balloon holder's own localScale, while the other
                        // balloon checks in this method read its first child's.
                        if (GameObject.Find("Baloon HOLDER").transform.localScale != Vector3.zero)
                        {
                            GameObject.Find("Baloon HOLDER").transform.position = Vector3.one * 50;
                            GameObject.Find("Baloon HOLDER").transform.GetChild(0).Animator().Play("Baloon explode");
                        }

                    }
                    else
                    {
                        if (GameObject.Find("Bomba HOLDER").transform.GetChild(0).localScale != Vector3.zero)
                        {
                            GameObject.Find("Bomba HOLDER").transform.position = Vector3.one * 50;
                        }
                        if (GameObject.Find("Baloon HOLDER").transform.GetChild(0).localScale != Vector3.zero)
                        {
                            GameObject.Find("Baloon HOLDER").transform.position = Vector3.one * 50;
                            GameObject.Find("Baloon HOLDER").transform.GetChild(0).Animator().Play("Baloon explode");
                        }
                        if (endOfGame)
                        {
                            GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                            GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].speed = -1;
                            GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
                            Invoke("MoveMalog", 0.6F);
                        }
                        else
                        {
                            pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;
                            pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                            pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                            paused = false;
                        }

                        GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 0;
                        GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = 1;
                        GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
                        outOfLives = true;
                    }

                }
                // Disables the panel's buttons, unpauses, blocks moves, clears startStars and
                // plays "Intro Prelaz" on the intro clone. The "Level" CMS action starts unless
                // the "RemoveAds" key exists.
                if (pickedUp.name == "ButtonNextStar")
                {
                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                    pickedUp.transform.parent.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    pickedUp.transform.parent.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (pickedUp.transform.parent.FindChild("ButtonNext") != null)
                    {
                        pickedUp.transform.parent.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    }
                    if (pickedUp.transform.parent.FindChild("ButtonNextStar") != null)
                    {
                        pickedUp.transform.parent.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;
                    }
                    paused = false;
                    LevelSelectionScript.onPauseExit = true;

                    startStars = -1;
                    potezDozvoljen = false;
                    if (SoundManager.soundOn)
                    {
                        GameObject.Find("soundIntroOdlazi").GetComponent<AudioSource>().Play();
                    }
                    GameObject.Find("Intro2(Clone)").Animator().Play("Intro Prelaz");
                    if (!PlayerPrefs.HasKey("RemoveAds"))
                    {
                        ZenvirixCMS.Instance.StartCMSAction("Level");
                    }
                    LevelSelectionScript.onPauseExit = true;
                }
                if (pickedUp.name == "ButtonNext")
                {
                    pickedUp.transform.parent.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    pickedUp.transform.parent.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (pickedUp.transform.parent.FindChild("ButtonNext") != null)
                    {
                        pickedUp.transform.parent.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    }
                    if (pickedUp.transform.parent.FindChild("ButtonNextStar") != null)
                    {
                        pickedUp.transform.parent.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;
                    }
                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                    // Below level 20, LoadLevel is raised in place and the intro transition plays.
                    // At level 20, the world's "UnlockedMoreStars" key is raised to 2 if lower,
                    // and level selection loads.
                    if (LoadLevel < 20)
                    {
                        LoadLevel++;

                        paused = false;
                        potezDozvoljen = false;
                        GameObject.Find("Intro2(Clone)").Animator().Play("Intro Prelaz");
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundIntroOdlazi").GetComponent<AudioSource>().Play();
                        }
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("world" + LoadWorld + "UnlockedMoreStars") < 2)
                        {
                            LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                            PlayerPrefs.SetInt("world" + LoadWorld + "UnlockedMoreStars", 2);
                            PlayerPrefs.Save();
                        }

                        StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                    }

					print(startStars+"#"+LoadLevel);
                    // The ad check uses the already raised LoadLevel. Example: after level 5 of
                    // world 1, LoadLevel is 6 and the ad is skipped if startStars is 1 or less.
                    // After level 6 it is 7 and the "Level" action may start.
                    if (LoadWorld == 1 && LoadLevel < 7 && startStars <=1)
                    {
                        print(startStars+"#"+LoadLevel);
                    }
                    else
                    {
                        if (!PlayerPrefs.HasKey("RemoveAds"))
                        {
                            ZenvirixCMS.Instance.StartCMSAction("Level");
                        }
                        LevelSelectionScript.onPauseExit = true;
                    }
                    // startStars is reset to -1 after the check, so the check above saw its value
                    // from this level.
                    startStars = -1;
                }

                // Flips the static musicOn and updates the button sprite. The "MALECKIp" animator
                // plays "Malecki kulira" when both flags are off and "Malecki peva" when only
                // music is on. Turning music off stops musicGame1 and musicGame2 directly, and
                // turning it on goes through MusicLooper.
                if (pickedUp.name == "ButtonMusic")
                {
                    SoundManager.musicOn = !SoundManager.musicOn;
                    if (SoundManager.soundOn)
                        GameObject.Find("soundSelotejp").GetComponent<AudioSource>().Play();
                    GameObject.Find("ButtonMusic").GetComponent<SpriteRenderer>().sprite = SoundManager.musicOn ? musicOnSprite : musicOffSprite;
                    if (!SoundManager.musicOn && !SoundManager.soundOn)
                        GameObject.Find("MALECKIp").GetComponent<Animator>().Play("Malecki kulira");
                    if (SoundManager.musicOn && !SoundManager.soundOn)
                        GameObject.Find("MALECKIp").GetComponent<Animator>().Play("Malecki peva");
                    if (SoundManager.musicOn)
                        MusicLooper();
                    else
                    {
                        GameObject.Find("musicGame1").GetComponent<AudioSource>().Stop();
                        GameObject.Find("musicGame2").GetComponent<AudioSource>().Stop();
                    }

                }
                // Same toggle for sound, except that here "Malecki peva" plays when sound is the
                // only one on. The click sound plays only when the new state is on.
                if (pickedUp.name == "ButtonSound")
                {
                    SoundManager.soundOn = !SoundManager.soundOn;
                    if (SoundManager.soundOn)
                        GameObject.Find("soundSelotejp").GetComponent<AudioSource>().Play();
                    GameObject.Find("ButtonSound").GetComponent<SpriteRenderer>().sprite = SoundManager.soundOn ? soundOnSprite : soundOffSprite;
                    if (!SoundManager.musicOn && !SoundManager.soundOn)
                        GameObject.Find("MALECKIp").GetComponent<Animator>().Play("Malecki kulira");
                    if (!SoundManager.musicOn && SoundManager.soundOn)
                        GameObject.Find("MALECKIp").GetComponent<Animator>().Play("Malecki peva");

                }

            }

        }
        else if (Input.GetMouseButton(0) && clickedOn != null)
        {
            // While the pointer is held after pressing a gem, moving onto a different gem sends
            // that gem MouseEnterClick, unless the kill tool is armed. Moving onto any other
            // object, or onto nothing, sends MouseUpClick to the pressed gem.
            if (clickedOn.name == "Loptica(Clone)")
            {
                GameObject pickedUp = RaycastFunct(Input.mousePosition);

                if (pickedUp != null)
                {
                    if (pickedUp.name == "Loptica(Clone)")
                    {
                        if (pickedUp.name == clickedOn.name && pickedUp != clickedOn && !killSwitch)
                        {
                            pickedUp.SendMessage("MouseEnterClick");
                        }
                    }
                    else
                    {
                        clickedOn.SendMessage("MouseUpClick");
                    }
                }
                else
                {
                    clickedOn.SendMessage("MouseUpClick");
                }
            }

            // The three drag flags move their power button along x only, at an offset startPomeraj
            // from the pointer's world x, which comes from ScreenToWorldPoint at depth 1.
            if (killSwitchDrag)
            {
                float nova = startPomeraj + Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1)).x;
                // The new x is clamped to between the button's start and start + 1.2. Example:
                // with killSwitchStart at 2.0, a raw 3.5 becomes 3.2, and a raw 1.7 becomes 2.0.
                nova = (nova - killSwitchStart) > 1.2f ? killSwitchStart + 1.2f : ((nova - killSwitchStart) < 0 ? killSwitchStart : nova);
                GameObject.Find("KillOneButton").transform.position = new Vector3(nova, GameObject.Find("KillOneButton").transform.position.y, GameObject.Find("KillOneButton").transform.position.z);
            }
            if (makeSpecialDrag)
            {
                float nova = startPomeraj + Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1)).x;
                nova = (nova - makeSpecialStart) > 1.2f ? makeSpecialStart + 1.2f : ((nova - makeSpecialStart) < 0 ? makeSpecialStart : nova);
                GameObject.Find("MakeButton").transform.position = new Vector3(nova, GameObject.Find("MakeButton").transform.position.y, GameObject.Find("MakeButton").transform.position.z);
            }
            if (shuffleDrag)
            {
                float nova = startPomeraj + Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1)).x;
                nova = (nova - shuffleStart) > 1.2f ? shuffleStart + 1.2f : ((nova - shuffleStart) < 0 ? shuffleStart : nova);
                GameObject.Find("ShuffleButton").transform.position = new Vector3(nova, GameObject.Find("ShuffleButton").transform.position.y, GameObject.Find("ShuffleButton").transform.position.z);
            }
        }

		// Reached only when the Escape handler at the top did not return. During play it toggles
		// the pause panel with the same ad exemption as ButtonPause, but it leaves potezDozvoljen
		// unchanged.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if(!endOfGame)
			{
				if(!paused)
				{
                    if (LoadWorld == 1 && LoadLevel <= 6 && startStars == 1)
                    {

                    }
                    else
                    {
                        if (!PlayerPrefs.HasKey("RemoveAds"))
                        {
                            ZenvirixCMS.Instance.StartCMSAction("Pause");
                        }
                        LevelSelectionScript.onPauseExit = true;
                    }
                    GameObject.Find("Interfejs Gameplay_pauza").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = true;
                    GameObject.Find("Interfejs Gameplay_pauza").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = true;
                    paused = true;

                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 0;
                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = 1;
                    pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                }
                else
                {
                    LevelSelectionScript.onPauseExit = false;
                    paused = false;
                    

                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;

                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                    pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                }
				
			}
			else if(animiranjeDoKraja)
			{
				// After the end-of-level animation, Escape works like ButtonMenu on the win or
				// fail panel: it disables the panel's buttons, clears startStars and NextLevel,
				// and loads level selection for LoadWorld. On a win at level 20 it first raises
				// the world's "UnlockedMoreStars" key to 2.
				if(win)
				{
                    GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNext") != null)
                    {
                        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    }
                    if (GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNextStar") != null)
                    {
                        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;
                    }
                    startStars = -1;
                    NextLevel = false;
					if(SoundManager.soundOn)
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
					if(LoadLevel == 20)
					{
						LevelSelectionScript.loadSvetUcitavanje =LoadWorld;
                        if (PlayerPrefs.GetInt("world" + LoadWorld + "UnlockedMoreStars") < 2)
                        {
                            PlayerPrefs.SetInt("world" + LoadWorld + "UnlockedMoreStars", 2);
                        }
                        PlayerPrefs.Save();
						StartCoroutine("LoadingAnimacijaPojavljivanje",1);
                        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
					}
					else
					{

						paused = false;
						LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
						StartCoroutine("LoadingAnimacijaPojavljivanje",1);
                        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;

                    }
				}
				else
				{
                    GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonNext") != null)
                    {
                        GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    }
                    if (GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonNextStar") != null)
                    {
                        GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;
                    }
                    startStars = -1;
                    NextLevel = false;
                    if (SoundManager.soundOn)
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
					paused = false;
					LevelSelectionScript.loadSvetUcitavanje =LoadWorld;
					

					StartCoroutine("LoadingAnimacijaPojavljivanje",1);
                    GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                }
			}
		}


        // Keeps brojRazlBoja between 1 and 8, falling back to 6 when it is outside, and keeps
        // potrebanBrZaLanac at 3 or more. For example, 0 or 9 colours become 6, and a chain length
        // of 2 becomes 3.
        if (brojRazlBoja > 8 || brojRazlBoja<1)
        {
            brojRazlBoja = 6;
        }
        if (potrebanBrZaLanac < 3)
        { 
            potrebanBrZaLanac = 3;
        }

		// Refill runs only once no ball is moving, proveriRupe is set, and neither oneMove nor
		// skipOnce holds it back. Bomb handling through NadjiBombe takes priority over refilling
		// while killBomb is set.
		if(!oneMove && !skipOnce && brojLopticaKojeSeKrecu.Count == 0 && proveriRupe) 
		{
            if (killBomb)
            {
                NadjiBombe();
            }
            else if (popuniTabluBezPoteza < 20)
            {
                PopuniTablu2();
            }
            else
            {
                killedByLoop = true;
                AnimiranjeKrajaFail();
            }
		}
		// Chain searches wait until brojLopticaKojeSeKrecu is empty, so no matches are judged
		// while balls are still in flight.
		if(brojLopticaKojeSeKrecu.Count == 0 && proveriLance) 
		{
			PronadjiLance();
		}
		
		if(brojLopticaKojeSeKrecu.Count == 0 && proveriLanceSmall)
		{
            // skipOnce is cleared just before the targeted search on objectToCheck1 and
            // objectToCheck2, so a refill held back by skipOnce can run on the next settled frame.
            skipOnce = false;
            PronadjiLanceSmall(objectToCheck1, objectToCheck2);
        }

        // Available moves are checked only when nothing moves and no refill or chain search is
        // pending.
        if (brojLopticaKojeSeKrecu.Count == 0 && !proveriLanceSmall && !proveriRupe && !proveriLance && checkForMoves)
        {
                checkForAvaiableMoves();
        }
        // Reached when the board is fully settled. Active bombs go through the stall counter, and
        // otherwise the turn is closed.
        if (brojLopticaKojeSeKrecu.Count == 0 && !proveriLanceSmall && !proveriRupe && !proveriLance && !checkForMoves)
        {
            if (aktivneBombe != 0)
            {
                if (!killBomb)
                {
                    // previousBomb equal to 0 means no count recorded yet. The counter grows on
                    // each settled frame in which aktivneBombe is unchanged and resets when it
                    // changes. On exactly the 90th such frame, killBomb is set and NadjiBombe
                    // runs, and since killBomb stays set, this block does not run again after
                    // that.
                    if (previousBomb == 0f)
                    {
                        previousBomb = aktivneBombe;
                        reapeatB = 0;

                    }
                    if (previousBomb == aktivneBombe)
                    { reapeatB++; }
                    else
                    {
                        reapeatB = 0;
                        previousBomb = aktivneBombe;
                    }
                    if (reapeatB == 90)//3 sec ce da napravi ako se stoji mirno 
                    {
                        killBomb = true;
                        NadjiBombe();
                    }
                }
            }
            else
            {
                if (!endOfGame)
                {
                    if (!paused)
                    {
                        // Each else-if that starts with ProveriPobedu() calls it again, so one
                        // settled frame can call it up to three times. A met points goal leaves
                        // this chain without running its other cases, so potezDozvoljen is not set
                        // back to true there.
                        if (tutorijalOnThisLevel && movesSoFar == 0)
                        {
                            ProveriPobedu();
                        }
                        else if (ProveriPobedu() && score >= levelScoreCap && ((LevelTypeContains(GameTypes.PointsTurns) || LevelTypeContains(GameTypes.PointsTime)) && !tutorijalOnThisLevel))
                        {
                        }
                        else if (ProveriPobedu() && bringDownNumber <= 0 && ((LevelTypeContains(GameTypes.BringDownTurns) || LevelTypeContains(GameTypes.BringDownTime)) && !restarting))
                        {
                            ProveriPobedu();
                        }
                        else if (movesSoFar == 0 && IsTurnMission())
                        {
                            #region move or time
                            if (IsDigMission())
                            {
                                if (CheckFirstRow() && !restarting)
                                {
                                    // currentDigLevel counts down with each cleared layer, and
                                    // reaching 0 checks for a win. Otherwise the table moves up,
                                    // potezDozvoljen is cleared and animatingMovement is set,
                                    // which skips whole frames from the top of Update until it is
                                    // cleared.
                                    currentDigLevel--;
                                    StartCoroutine("AnimDrill");
                                    SetMissionText();
                                    if (currentDigLevel == 0)
                                    {
                                        ProveriPobedu();
                                    }
                                    else
                                    {
                                        MoveTableUp();
                                        potezDozvoljen = false;
                                        animatingMovement = true;
                                    }
                                }
                                else
                                {
                                    AnimiranjeKrajaFail();
                                }
                            }
                            else
                            {
                                AnimiranjeKrajaFail();

                            }
                            #endregion
                        }
                        else if (!CheckBalance())
                        {
                            vagicaFail = true;
                            AnimiranjeKrajaFail();

                        }
                        else
                        {
                            // Same dig-level step as above, for a dig mission that still has moves
                            // left.
                            if (IsDigMission() && CheckFirstRow() && !restarting)
                            {
                                currentDigLevel--;
                                StartCoroutine("AnimDrill");
                                SetMissionText();
                                if (currentDigLevel == 0)
                                {
                                    ProveriPobedu();
                                }
                                else
                                {
                                    MoveTableUp();
                                    potezDozvoljen = false;
                                    animatingMovement = true;
                                }
                            }
                           
                            // The EndOfMoveRocket event is raised only if it has handlers, the
                            // rocket step has not run for this turn and no table movement is
                            // playing.
                            if (EndOfMoveRocket != null && !rocketEndMove && !animatingMovement)
                            {
                                EndOfMoveRocket(null, null);
                            }
                            // rocketEndMove lets the rocket step run once per settled turn. With a
                            // nonzero rocketRate, the method named "EndOfmoveRocket" is invoked
                            // 0.3 seconds later, and checkForMoves, proveriLance and readyToFall
                            // are cleared so the settle loop stays quiet until then. Otherwise, or
                            // on later settled frames, moves are allowed again.
                            if (!rocketEndMove)
                            {
                                rocketEndMove = true;
                                if (rocketRate != 0)
                                {
                                    Invoke("EndOfmoveRocket", 0.3F);
                                    checkForMoves = false;
                                    proveriLance = false;
                                    readyToFall = false;
                                }
                                else
                                {
                                    potezDozvoljen = true;
                                }
                            }
                            else
                            {
                                potezDozvoljen = true;
                            }
                        }

                        #region combo
                        // The combo label depends on the points scored this turn, with strict
                        // thresholds: 250 shows comboSprites[0], 600 shows [1], 1200 shows [2],
                        // and 2500 shows [3] and also the top banner. 200 or less shows nothing.
                        if (!endOfGame)
                        {
                            if (pointsInTurn > 2000)
                            {
                                comboSpriteRenderer.sprite = comboSprites[3];
                                comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
                                GameObject.Find("TOP pamfleti holder").transform.position = new Vector3(-11.30231F, 21.22584F, 4f);
                                GameObject.Find("Top pamfleti").GetComponent<Animation>().Play();
                               
                            }
                            else if (pointsInTurn > 1000)
                            {
                                comboSpriteRenderer.sprite = comboSprites[2];
                                comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
                            }
                            else if (pointsInTurn > 450)
                            {
                                comboSpriteRenderer.sprite = comboSprites[1];
                                comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
                            }
                            else if (pointsInTurn > 200)
                            {
                                comboSpriteRenderer.sprite = comboSprites[0];
                                comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
                            }
                        }

                        #endregion
                    }

                    // comboMultiplier resets on every settled frame while the game is running,
                    // whether paused or not.
                    comboMultiplier = 1;
                }
                // The contagious scan runs when one was found before or on dig missions. The break
                // only leaves the inner loop, which still sets foundContagious correctly, but the
                // outer loop keeps going through the remaining columns.
                if (foundContagious || IsDigMission())
                {
                    foundContagious = false;
                    for (int i = 0; i < brojKolona; i++)
                    {
                        for (int j = 0; j < brojVrsta; j++)
                        {
                            if (glavnaMatrica[i, j] != null && !glavnaMatrica[i, j].markedForDestroy && glavnaMatrica[i, j].tipLoptice.GemType == GemTypeEnum.Contagious)
                            {
                                foundContagious = true;
                                break;
                            }
                        }
                    }
                }
                // InicirajNovu runs when contagious gems remain and none was destroyed. onlyOnce
                // keeps it to one call, and this method never clears onlyOnce.
                if (!destroyedContagious && foundContagious && !onlyOnce)
                {
                    onlyOnce = true;
                    InicirajNovu();
                }
                // pointsInTurn is zeroed on every settled frame, so the combo label above shows
                // once per turn, on the first frame after the turn settles.
                pointsInTurn = 0;
            }
        }
        // While balls are moving and no shuffle runs, this counts settled frames in which
        // brojLopticaKojeSeKrecu.Count has not changed. On exactly the 90th repeat,
        // CheckLopticeKojeSeKrecu runs, and a change in the count restarts the counter.
        if ( brojLopticaKojeSeKrecu.Count != 0)
        {

            if (!shuffling)
            {
                if (previousLoptice == 0f)
                {
                    previousLoptice = brojLopticaKojeSeKrecu.Count;
                    reapeat = 0;

                }
                if (previousLoptice == brojLopticaKojeSeKrecu.Count)
                { reapeat++; }
                else
                {
                    reapeat = 0;
                    previousLoptice = brojLopticaKojeSeKrecu.Count;
                }
                if (reapeat == 90)//3 sec ce da napravi ako se stoji mirno 
                {
                    CheckLopticeKojeSeKrecu();
                }
            }
            else
            {
                // A shuffle is forced to count as finished 7 seconds after shufflingStart. A
                // shufflingStart of 0 means no start time was recorded, so no timeout applies.
                if (shufflingStart + 7f < Time.time && shufflingStart != 0)
                {
                    shuffling = false;
                    shufflingStart = 0;
                }
            }
        }
        else
        {
            // In this branch the count is 0, so both reapeat and previousLoptice go back to 0. The
            // next movement then starts the stall counter fresh.
            reapeat = previousLoptice = brojLopticaKojeSeKrecu.Count;
        }
    }
}
