/*
 * Runs the level-selection screen one frame at a time. Each frame it reads keyboard, mouse and
 * accelerometer input, then does one of three things: closes a pop-up, runs the button a tap was
 * released on, or scrolls the world map and the level strip with inertia. A tap only counts when
 * the press and the release hit the same collider, as found by RaycastFunct, and AnimateButton
 * plays the press, release and cancel feedback. Flags shared with the rest of the class pick the
 * mode: open pop-ups, a help prompt, the no-lives overlay, an unlock animation, loading, and
 * whether a world is open. Tapping a level parses its level table from Resources to fill the info
 * panel, and opening a world reads that world's twenty tables to choose each level's badge.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public partial class LevelSelectionScript : MonoBehaviour
{
    /// <summary>
    /// Runs once per frame, in layers. Escape on the topmost pop-up is handled first, then a
    /// waiting help prompt, then the no-lives overlay, which returns before any map code. Map input
    /// and scrolling come last and run only while animiranjeOtkljucavanja is -1. Most of that also
    /// needs LoadingActive to be false.
    /// </summary>
    void Update()
    {
        // Escape closes pop-ups in a fixed order. The heart-shop branch does not return, so one
        // key press can also close the daily screen or the in-app screen. Those two branches do
        // return, so the same key is not handled again further down this frame, where it would
        // also close level info or leave the open world.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (kupovinaSrca)
            {
                // Setting speed to -1 and normalizedTime to 1 before Play runs the clip backwards
                // from its last frame, so the panel leaves along the path it came in on. This
                // method uses the same pair of settings everywhere to undo a forward clip without
                // a separate closing clip.
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                // Cleared so the next Escape skips this branch. The addLife handler sets it again
                // when it opens the heart panel.
                kupovinaSrca = false;
            }
            // NotificationManager.dailyOut is a static flag held by another class. It is cleared
            // here so the daily screen is not asked to close twice.
            if (NotificationManager.dailyOut)
            {
                GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                NotificationManager.dailyOut = false;
                return;
            }
            // inAppOut tracks whether the in-app coin screen is open. In this method, handlers
            // that open that screen set the flag and handlers that close it clear it, so Escape
            // closes the screen once and then moves on to the next layer.
            if (inAppOut)
            {
                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                inAppOut = false;
                return;
            }
        }
        // While a help prompt waits, any left-button press dismisses it. Control then falls
        // through to the code below in the same frame, so that press can also start a tap or a
        // drag.
        if (aktivanNastavi)
        {
            if (nastavi1)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    aktivanNastavi = false;
                    nastavi1 = false;
                    // Changes the playback speed of the running 'Help za unlock' clip on 'dodaci
                    // novi_5' rather than stopping it. The nastavi2 branch does the same on
                    // 'dodaci novi_4' with speed 1. nastavi2 is set when a world that is not
                    // unlocked is tapped.
                    GameObject.Find("dodaci novi_5").GetComponent<Animation>()["Help za unlock"].speed = 2f;
                }
            }
            if (nastavi2)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    aktivanNastavi = false;
                    nastavi2 = false;
                    Animation anim = GameObject.Find("dodaci novi_4").GetComponent<Animation>();
                    anim["Help za unlock"].speed = 1f;
                }
            }
        }

        // The no-lives overlay takes over all input. Every path through this block ends at the
        // return below, so while infoOZivotima is true nothing else runs: no map scrolling, no
        // decay of forceX and no map buttons.
        if (infoOZivotima)
        {
            // The overlay stays up only while the player has no lives. Once lifeLeft rises above
            // zero, for example after a life is bought in the overlay, the else branch below
            // closes it on the next frame.
            if (LifeManager.lifeLeft <= 0)
            {
                // Copies the countdown shown by lifeTimer into the overlay's own text every frame,
                // so the overlay needs no timer of its own.
                GameObject.Find("lifeText").TextMesh().text = GameObject.Find("lifeTimer").TextMesh().text;
                if (Input.GetMouseButtonDown(0))
                {
                    // Only GetButton and WatchVideo count as a press target here. Any other hit is
                    // reset to null, so AnimateButton gives press feedback to just those two
                    // buttons, and the release check below compares against null for everything
                    // else.
                    clickedOn = RaycastFunct(Input.mousePosition);
                    if (clickedOn != null)
                    {
                        Debug.Log(clickedOn.name);
                        if (clickedOn.name != "GetButton" && clickedOn.name != "WatchVideo")
                        {
                            clickedOn = null;
                        }
                        else
                        {
                            AnimateButton(clickedOn, 1);
                        }
                    }
                }
                // Any release closes the overlay, whether or not it landed on a button. If a
                // button action applies, it then runs in the same frame while the overlay animates
                // away.
                if (Input.GetMouseButtonUp(0))
                {
                    infoOZivotima = false;
                    GameObject.Find("nolife").GetComponent<Animation>().Play("OdlaziInfo");
                    // AnimateButton mode 2 plays the release feedback for the button pressed
                    // earlier. If no valid button was pressed, the release counts as dismissing
                    // the overlay and starts the NoLives CMS action, but only while the RemoveAds
                    // key is absent from PlayerPrefs.
                    if (clickedOn != null)
                    {
                        AnimateButton(clickedOn, 2);
                    }
                    else
                    {
                        if (!PlayerPrefs.HasKey("RemoveAds"))
                            ZenvirixCMS.Instance.StartCMSAction("NoLives");
                    }
                    // The release is raycast again, and the action runs only if it hits the same
                    // object as the press. Dragging off a button before letting go therefore
                    // cancels it.
                    GameObject objectCol = RaycastFunct(Input.mousePosition);
                    if (objectCol == clickedOn && objectCol != null)
                    {
                        if (objectCol.name == "ButtonCancelR")
                        {
                            infoOZivotima = false;
                            GameObject.Find("nolife").GetComponent<Animation>().Play("OdlaziInfo");
                        }
                        if (objectCol.name == "WatchVideo")
                        {
                            if (!PlayerPrefs.HasKey("RemoveAds"))
                                ZenvirixCMS.Instance.StartCMSAction("Reward");
                        }
                        // ReduceCoins both checks and deducts: it returns true only when lifePrice
                        // could be paid. On success, SendMessage calls AddLife on components of
                        // the LifeManager object, and 'izlazi win' plays backwards from its end.
                        // On failure, the in-app coin screen opens instead, and inAppOut is set so
                        // Escape can close it.
                        if (objectCol.name == "GetButton")
                        {
                            if (CoinManager.ReduceCoins(LifeManager.lifePrice))
                            {
                                GameObject.Find("LifeManager").SendMessage("AddLife");
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = -1.0f;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
                            }
                            else
                            {
                                // When coins run short, the usual path is to open the in-app
                                // screen with its 'Inapp izlazi' state, play the opening sound if
                                // sound is on, and set inAppOut. addLife, buyLife, AddCoins and
                                // the world unlock all repeat this path.
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                inAppOut = true;
                                if (SoundManager.soundOn)
                                {
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }
                            }
                        }
                        // This opens the heart shop but charges nothing. It only checks that the
                        // coins cover lifePrice; the charge itself happens on buyLife. With
                        // exactly five lives the shop stays closed and the timer plays its
                        // animation instead. Five is where all the life-buying checks in this
                        // method stop.
                        if (objectCol.name == "addLife")
                        {
                            if (LifeManager.lifeLeft < 5)
                            {
                                if (CoinManager.coins >= LifeManager.lifePrice)
                                {
                                    // Moves the heart panel to a fixed local position, then plays
                                    // its slide-in clip forward from the start. kupovinaSrca
                                    // records that the panel is open, for the Escape handler at
                                    // the top.
                                    GameObject.Find("Srce Kupovna").transform.localPosition = new Vector3(3.226477f, 0.105469f, -11);
                                    if (SoundManager.soundOn)
                                    {
                                        GameObject.Find("soundOutLifeBuy").GetComponent<AudioSource>().Play();
                                    }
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
                                    {
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                    }
                                }
                            }
                            else if (LifeManager.lifeLeft == 5)
                            {
                                GameObject.Find("lifeTimer").GetComponent<Animation>().Play();
                            }
                        }
                        // Buys one life for lifePrice coins. lifeLeft is read before AddLife is
                        // sent, so a value of 4 means this purchase fills the last slot: the shop
                        // slides out and kupovinaSrca is cleared. Any lower count keeps the shop
                        // open and replays its 'zivot kupovina' clip. If coins are short, the
                        // in-app screen opens and the shop closes by playing its clip backwards.
                        if (objectCol.name == "buyLife")
                        {
                            if (LifeManager.lifeLeft < 5)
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
                                    {
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                    }
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                }
                            }
                        }
                        // Stores the fistAppOpen key the first time the coin button is used and
                        // saves it at once. The in-app screen then opens only if ServerManager
                        // reports a connection. Without one, a 'No Connection' message is shown
                        // and no flag changes.
                        if (objectCol.name == "AddCoins")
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
                                {
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }
                                // Logs an analytics event named OpenFreeCoins with one Method
                                // parameter. The two arrays are parallel, pairing each parameter
                                // name with the value at the same index.
                                ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
                            }
                            else
                            {
                                SystemMessaging.Show.RegularMessage("No Connection");
                            }
                        }
                        // The name 'cancel' is used on more than one screen, so the parent's name
                        // tells them apart. A parent whose name contains 'Rate' closes the rate
                        // screen. Any other parent closes the in-app screen, clears inAppOut and
                        // plays the closing sound.
                        if (objectCol.name == "cancel")
                        {
                            if (objectCol.transform.parent.name.Contains("Rate"))
                            {
                                GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
                            }
                            else
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                {
                                    GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                                }
                            }
                        }
                        // Closes the confirmation panel by playing 'CoinsbuY' backwards.
                        // ButtonConfirm below plays the same closing clip after sending AddLife,
                        // so the only difference between the two is whether the life is granted.
                        if (objectCol.name == "cancelLife")
                        {
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                        }
                        if (objectCol.name == "ButtonConfirm")
                        {
                            GameObject.Find("LifeManager").SendMessage("AddLife");
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                        }
                        // Writes Rate as 1 and saves PlayerPrefs at once, so the choice is kept
                        // even if the app closes before another save.
                        if (objectCol.name == "RateButton")
                        {
                            GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
                            PlayerPrefs.SetInt("Rate", 1);
                            PlayerPrefs.Save();
                        }
                        if (objectCol.name == "fortumo")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;

                        }
                        // Each coin-pack button closes the in-app screen, clears inAppOut so
                        // Escape skips it, and passes a fixed value to MakePurchase on the active
                        // purchase manager. The six pack buttons differ only in that value.
                        if (objectCol.name == "small")
                        {
                            Debug.Log("AAAAAAAAAAAAAAA2");
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            Debug.Log("AAAAAAAAAAAAAAA");
                            OpenIABGoogleInappManager.activeObject.MakePurchase(600);
                        }
                        if (objectCol.name == "medium")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            OpenIABGoogleInappManager.activeObject.MakePurchase(1800);
                        }
                        if (objectCol.name == "large")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            OpenIABGoogleInappManager.activeObject.MakePurchase(4200);
                        }
                        if (objectCol.name == "mega")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            OpenIABGoogleInappManager.activeObject.MakePurchase(8500); 
                        }
                        if (objectCol.name == "giga")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            OpenIABGoogleInappManager.activeObject.MakePurchase(23000); 
                        }

                        if (objectCol.name == "tera")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            OpenIABGoogleInappManager.activeObject.MakePurchase(46500);
                        }							


                        if (objectCol.name == "fortumoAndroid")
                        {

                        }
                        // The free-coin buttons follow one pattern. Each logs OpenFreeCoins with
                        // its source label, closes the in-app screen, plays the closing sound if
                        // sound is on, and then starts its offer through ServerManager,
                        // AndroidExtension or the offer plugin.
                        if (objectCol.name == "getJarCoins")
                        {
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "GetJar" });
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                            ServerManager.activeObject.checkForConnectionAndCallAndroid("GetJar");
                        }
                        if (objectCol.name == "SponsorPayCoins")
                        {
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "SponsorPay" });
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                            AndroidExtension.CallMethod("SponsorPay");
                        }
                        if (objectCol.name == "tapJoyCoins")
                        {
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                            TapjoyPlugin.ShowOffers();
                        }
                        if (objectCol.name == "freeCoinsCms")
                        {
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "CmsWall" });
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                            // This request also goes through
                            // ServerManager.checkForConnectionAndCallAndroid, which here receives
                            // a second argument of 70. What that argument does is decided inside
                            // ServerManager.
                            ServerManager.activeObject.checkForConnectionAndCallAndroid("GetZenvirixFreeCoins",70);
                        }
                        // Restore and remove-ads follow the same steps: close the in-app screen,
                        // clear inAppOut, play the click sound, and call sendInApp with 'Buy' and
                        // the item name as the second argument.
                        if (objectCol.name == "ButtonRestore")
                        {
                           
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                            }
                            ZenvirixBinding.sendInApp("Buy", "Restore");
                        }
                        if (objectCol.name == "Buttonremoveads")
                        {
                            
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                            }
							
							ZenvirixBinding.sendInApp("Buy", "RemoveAds");
                        }
                        // The daily reward depends on the parent object's name, and later checks
                        // override earlier ones. A parent name with 3 but no 4 or 5 gives 60. One
                        // with 5 gives 100. One with none of the digits 2 to 5 keeps the default
                        // of 20. A name with both 2 and 4 gives 80, because the test for 4 runs
                        // after the test for 2.
                        if (objectCol.name == "collectDaily")
                        {
                            GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundDailyOut").GetComponent<AudioSource>().Play();
                            }
                            int numOfCoins = 20;
                            if (objectCol.transform.parent.name.Contains("2")) { numOfCoins = 40; }
                            if (objectCol.transform.parent.name.Contains("3")) { numOfCoins = 60; }
                            if (objectCol.transform.parent.name.Contains("4")) { numOfCoins = 80; }
                            if (objectCol.transform.parent.name.Contains("5")) { numOfCoins = 100; }
                            CoinManager.AddCoins(numOfCoins);
                        }
                    }
                }
                // Escape inside the overlay closes the level info panel first if it is open, and
                // otherwise the overlay itself. The Escape block at the top of Update has already
                // seen this key press, so a pop-up it closed with a return never reaches this
                // point.
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    if (levelInfoOut)
                    {
                        levelInfoOut = false;
                        levelInformationHolder.GetComponent<Animation>().Play("OdlaziInfo");
                    }
                    else
                    {
                        infoOZivotima = false;
						GameObject.Find("nolife").GetComponent<Animation>().Play("OdlaziInfo");
                    }

                }
            }
            else
            {
                // Reached once lives are above zero. The overlay closes itself, so it cannot stay
                // up after a life arrives from any source.
                infoOZivotima = false;
                GameObject.Find("nolife").GetComponent<Animation>().Play("OdlaziInfo");
            }
            // This return is what makes the overlay modal. Nothing below runs while infoOZivotima
            // is true, including the decay of forceX, so any glide left over resumes at the same
            // speed afterwards.
            return;
        }
        #region input
        // animiranjeOtkljucavanja is -1 when no unlock or world-to-world move is running. The
        // unlock and NextWorld handlers below set it to a world number, and while it holds any
        // value other than -1 all map input, scrolling and friction are skipped.
        if (animiranjeOtkljucavanja == -1)
        {
            // LoadingActive blocks input and scrolling while loading. The decay of forceX at the
            // end sits outside this block, so a glide still fades out during loading.
            if (!LoadingActive)
            {
                // Escape steps back one level at a time. It closes level info first, then leaves
                // the open world. On the world map it leaves this screen, but only after the intro
                // transition has had one second to play.
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    if (levelInfoOut)
                    {
                        levelInfoOut = false;
                        levelInformationHolder.GetComponent<Animation>().Play("OdlaziInfo");
                    }
                    else if (!InsideWorld)
                    {
                        GameObject.Find("Intro 1").Animator().Play("Intro Prelaz");

                        if (SoundManager.soundOn)
                        {
							GameObject.Find("soundIntroPojavljuje").GetComponent<AudioSource>().Play();
                        }
                        // Invoke calls loadBack by name after one second, so renaming that method
                        // breaks this call without a compile error. ButtonBackNesto uses the same
                        // name and delay.
                        Invoke("loadBack",1);
                    }
                    else
                    {
                        
                        // Leaving a world undoes each step of entering it. The back button and
                        // monitor clips play backwards, the level strip returns to its fixed start
                        // position, the world's collider is re-enabled so it can be tapped again,
                        // and selectedWorld and numberOfWorld are reset to null and -1. ButtonBack
                        // below runs the same sequence, and both must stay in step with the
                        // world-entry code in the Mapa Svetovi_ handler.
                        NivoiHolder.GetComponent<Animation>().Stop();
                        GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].speed = -1;
                        GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].normalizedTime = 1;
                        GameObject.Find("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");

                        GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].speed = -1;
                        GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].normalizedTime = 1;
                        GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
                        NivoiHolder.transform.position = new Vector3(12.5f, -8.4042f, 2.24395f);
                        InsideWorld = false;
                        selectedWorld.GetComponent<Collider>().enabled = true;
                        selectedWorld.GetComponent<Animation>().Stop();
                        // The world's own 'Svet se vraca' clip plays forward from the start. Stop
                        // runs first so that any clip still playing on the world, such as 'Svet
                        // kliknut', does not blend with it.
                        selectedWorld.GetComponent<Animation>()["Svet se vraca"].speed = 1;
                        selectedWorld.GetComponent<Animation>()["Svet se vraca"].normalizedTime = 0;
                        selectedWorld.GetComponent<Animation>().Play("Svet se vraca");
                        selectedWorld = null;
                        numberOfWorld = -1;
                        GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>()["Leteci tanjir mapa warp nazad"].speed = 1;
                        GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>()["Leteci tanjir mapa warp nazad"].normalizedTime = 0;
                        GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>().Play("Leteci tanjir mapa warp nazad");
                        GetComponent<Animation>()["Mapa Worp kamera"].speed = 1;
                        GetComponent<Animation>()["Mapa Worp kamera"].normalizedTime = 0;
                        GetComponent<Animation>().Play("Mapa Worp kamera nazad");
                        // Shows the map's flying saucer sprite again. It was hidden when the world
                        // was entered.
                        leteciTanjir.GetComponent<SpriteRenderer>().enabled = true;
                        GameObject.Find("WARP").GetComponent<Animator>().speed = 1;
                        // Animator.Play with layer 0 and normalized time 0 restarts the state from
                        // its beginning, even if that state is already playing.
                        GameObject.Find("WARP").GetComponent<Animator>().Play("Warp pozadina nazad", 0, 0);
                        // StartCoroutine by name passes 0 as the single argument to
                        // SnapToWorldButton. ButtonLeft and ButtonRight call the same coroutine
                        // with -1 and 1.
                        StartCoroutine("SnapToWorldButton", 0);
                        


                    }

                }

                // A press stores the start point used to tell a tap from a drag, and previousX for
                // the first drag step. It also resets forceX, so a new drag does not add to the
                // glide left over from the last one.
                if (Input.GetMouseButtonDown(0))
                {
                    startX = Input.mousePosition.x;
                    clickedOn = RaycastFunct(Input.mousePosition);
                    if (clickedOn != null)
                    {
                        // AnimateButton takes a mode. In this method, mode 1 is used on press,
                        // mode 2 on release and mode 3 when dragging cancels the press.
                        AnimateButton(clickedOn, 1);

                    }
                    // isClicked marks an active drag. Releasing clears it, and so does the edge
                    // bounce below, after which the strip only glides on what is left in forceX.
                    isClicked = true;
                    moveWithForce = true;
                    previousX = Input.mousePosition.x;
                    forceX = 0;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    isClicked = false;
                    if (clickedOn != null)
                    {
                        AnimateButton(clickedOn, 2);
                    }
                    // The release point is raycast again so it can be compared with the pressed
                    // object. A tap counts only when both hit the same non-null collider.
                    GameObject objectCol = RaycastFunct(Input.mousePosition);

                    if (!InsideWorld)
                    {
                        // Outside a world, any release that is not a clean tap on the pressed
                        // object, including every drag, starts SnapToWorld so the map settles. A
                        // clean tap skips the snap and goes straight to the button handlers.
                        if (objectCol != clickedOn || objectCol == null || clickedOn == null)
                        {
							StartCoroutine("SnapToWorld");
                        }
                    }

                    // The button handlers are separate if statements, not else-ifs, so every name
                    // is tested against each of them. Handlers for numbered objects match with
                    // Contains, so 'otkljucaj', 'nivo' and 'Mapa Svetovi_' also catch every
                    // numbered variant.
                    if (objectCol == clickedOn && objectCol != null)
                    {
                        // The life, shop, coin-pack and daily handlers below repeat those of the
                        // no-lives overlay, so these buttons behave the same whether or not the
                        // overlay is up.
                        if (objectCol.name == "addLife")
                        {
                            if (LifeManager.lifeLeft < 5)
                            {
                                if (CoinManager.coins >= LifeManager.lifePrice)
                                {
                                    GameObject.Find("Srce Kupovna").transform.localPosition = new Vector3(3.226477f, 0.105469f, -11);
                                    if (SoundManager.soundOn)
                                    {
                                        GameObject.Find("soundOutLifeBuy").GetComponent<AudioSource>().Play();
                                    }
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
                                    {
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                    }
                                }
                            }
                            else if (LifeManager.lifeLeft == 5)
                            {
                                GameObject.Find("lifeTimer").GetComponent<Animation>().Play();
                            }
                        }
                        if (objectCol.name == "buyLife")
                        {
                            if (LifeManager.lifeLeft < 5)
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
                                    {
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                    }
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                }
                            }
                        }
                        if (objectCol.name == "AddCoins")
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
                                {
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }
                                ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
                            }
                            else
                            {
                                SystemMessaging.Show.RegularMessage("No Connection");
                            }
                        }

                        if (objectCol.name == "cancel")
                        {
                            if (objectCol.transform.parent.name.Contains("Rate")) GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
                            else
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                {
                                    GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                                }
                            }

                        }
                        // Opens the store page, closes the rate screen, and saves Rate as 1 so the
                        // rate state is stored together with the action.
                        if (objectCol.name == "RateButton")
                        {
                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.Jewel.Blast.Thief.Quest");
                            GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
                            PlayerPrefs.SetInt("Rate", 1);
                            PlayerPrefs.Save();
                        }
                        if (objectCol.name == "cancelLife")
                        {
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                        }
                        if (objectCol.name == "ButtonConfirm")
                        {
                            GameObject.Find("LifeManager").SendMessage("AddLife");
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                            GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                        }

                        if (objectCol.name == "fortumo")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;

                        }

                        if (objectCol.name == "fortumoAndroid")
                        {

                        }
                        if (objectCol.name == "small")
                        {
                            Debug.Log("AAAAAAAAAAAAAAA2");
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            Debug.Log("AAAAAAAAAAAAAAA");
                            OpenIABGoogleInappManager.activeObject.MakePurchase(600);
                        }
                        if (objectCol.name == "medium")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            OpenIABGoogleInappManager.activeObject.MakePurchase(1800);
                        }
                        if (objectCol.name == "large")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            OpenIABGoogleInappManager.activeObject.MakePurchase(4200);
                        }
                        if (objectCol.name == "mega")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            OpenIABGoogleInappManager.activeObject.MakePurchase(8500);
                        }
                        if (objectCol.name == "giga")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            OpenIABGoogleInappManager.activeObject.MakePurchase(23000);
                        }
                        if (objectCol.name == "tera")
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            OpenIABGoogleInappManager.activeObject.MakePurchase(46500);
                        }
                        
                        // Same free-coin pattern as the overlay handlers: an analytics event, then
                        // the in-app screen closes, then the offer starts.
                        if (objectCol.name == "getJarCoins")
                        {
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "GetJar" });
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                            ServerManager.activeObject.checkForConnectionAndCallAndroid("GetJar");
                        }
                        if (objectCol.name == "tapJoyCoins")
                        {
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                            TapjoyPlugin.ShowOffers();
                        }
                        if (objectCol.name == "SponsorPayCoins")
                        {
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "SponsorPay" });
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                            AndroidExtension.CallMethod("SponsorPay");
                        }
                        if (objectCol.name == "freeCoinsCms")
                        {
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "CmsWall" });
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                            ServerManager.activeObject.checkForConnectionAndCallAndroid("GetZenvirixFreeCoins",70);
                        }
                        if (objectCol.name == "ButtonRestore")
                        {
							
							GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
							inAppOut = false;
							if (SoundManager.soundOn)
							{
								GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
							}
							ZenvirixBinding.sendInApp("Buy", "Restore");
						}
                        if (objectCol.name == "Buttonremoveads")
                        {
							GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
							inAppOut = false;
							if (SoundManager.soundOn)
							{
								GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
							}
							ZenvirixBinding.sendInApp("Buy", "RemoveAds");
						}

                        // Same reward table as the daily handler in the overlay: 20 by default and
                        // up to 100, chosen by the digits in the parent's name.
                        if (objectCol.name == "collectDaily")
                        {
                            GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundDailyOut").GetComponent<AudioSource>().Play();
                            }
                            int numOfCoins = 20;
                            if (objectCol.transform.parent.name.Contains("2")) { numOfCoins = 40; }
                            if (objectCol.transform.parent.name.Contains("3")) { numOfCoins = 60; }
                            if (objectCol.transform.parent.name.Contains("4")) { numOfCoins = 80; }
                            if (objectCol.transform.parent.name.Contains("5")) { numOfCoins = 100; }
                            CoinManager.AddCoins(numOfCoins);
                        }

                        // ButtonLeft and ButtonRight move one world left or right by passing -1 or
                        // 1 to SnapToWorldButton.
                        if (objectCol.name == "ButtonLeft")
                        {
                            StartCoroutine("SnapToWorldButton", -1);
                        }
						if (objectCol.name.Contains("UnlockLevels"))
						{
						}

                        if (objectCol.name == "ButtonRight")
                        {
                            StartCoroutine("SnapToWorldButton", 1);
						}
	
						// Leaves this screen the same way Escape does on the world map: the click
						// sound, the intro transition and its sound, then loadBack after one
						// second.
						if (objectCol.name == "ButtonBackNesto")
						{
							if (SoundManager.soundOn)
							{
								GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
							}
							GameObject.Find("Intro 1").Animator().Play("Intro Prelaz");
							if (SoundManager.soundOn)
							{
								GameObject.Find("soundIntroPojavljuje").GetComponent<AudioSource>().Play();
							}
							Invoke("loadBack",1);
						}

                        // ButtonBack acts only while inside a world. It closes the level info
                        // panel first if it is open, then runs the same exit sequence as Escape.
                        if (objectCol.name == "ButtonBack")
                        {
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                            }
                            if (InsideWorld)
                            {
                                if (levelInfoOut)
                                {
                                    levelInfoOut = false;

                                    levelInformationHolder.GetComponent<Animation>().Play("OdlaziInfo");

                                }

                                NivoiHolder.GetComponent<Animation>().Stop();
                                GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].speed = -1;
                                GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].normalizedTime = 1;
                                GameObject.Find("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");
                                GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].speed = -1;
                                GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].normalizedTime = 1;
                                GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
                                NivoiHolder.transform.position = new Vector3(12.5f, -8.4042f, 2.24395f);
                                InsideWorld = false;
                                selectedWorld.GetComponent<Collider>().enabled = true;
                                selectedWorld.GetComponent<Animation>().Stop();
                                selectedWorld.GetComponent<Animation>()["Svet se vraca"].speed = 1;
                                selectedWorld.GetComponent<Animation>()["Svet se vraca"].normalizedTime = 0;
                                selectedWorld.GetComponent<Animation>().Play("Svet se vraca");
                                selectedWorld = null;
                                numberOfWorld = -1;
                                GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>()["Leteci tanjir mapa warp nazad"].speed = 1;
                                GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>()["Leteci tanjir mapa warp nazad"].normalizedTime = 0;
                                GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>().Play("Leteci tanjir mapa warp nazad");
                                GetComponent<Animation>()["Mapa Worp kamera"].speed = 1;
                                GetComponent<Animation>()["Mapa Worp kamera"].normalizedTime = 0;
                                GetComponent<Animation>().Play("Mapa Worp kamera nazad");
                                leteciTanjir.GetComponent<SpriteRenderer>().enabled = true;
                                GameObject.Find("WARP").GetComponent<Animator>().speed = 1;
                                GameObject.Find("WARP").GetComponent<Animator>().Play("Warp pozadina nazad", 0, 0);
                                StartCoroutine("SnapToWorldButton", 0);
                            }
                        }
                        // Play passes the chosen level and world to InGameManager through its
                        // static LoadLevel and LoadWorld, then starts the loading coroutine.
                        // numberOfLevel comes from the nivo handler and numberOfWorld from the
                        // world tap or a table fallback.
                        if (objectCol.name == "ButtonPlay")
                        {
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                            }
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundLoading").GetComponent<AudioSource>().Play();
                            }
                            levelInformationHolder.GetComponent<Animation>().Play("OdlaziInfo");
                            InGameManager.LoadLevel = numberOfLevel;
                            InGameManager.LoadWorld = numberOfWorld;
                            StartCoroutine("LoadingAnimacijaPojavljivanje");
                        }

                        // Setting animiranjeOtkljucavanja to the next world's number names the
                        // target for MoveToNext. Because it is no longer -1, it also blocks map
                        // input while the move runs.
                        if (objectCol.name == "NextWorld")
                        {
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                            }
                            animiranjeOtkljucavanja = currentWorld + 1;
                            StartCoroutine("MoveToNext");
                        }

                        if (objectCol.name == "MORE Apps")
                        {
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                            }
                            // Calls the Java method MoreApps on the current Android activity
                            // through UnityPlayer.currentActivity. The using blocks dispose both
                            // Java handles right after the call. This path needs the Android
                            // player, where that Java class exists.
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jo.Call("MoreApps");
                                }
                            }
                        }

                        if (objectCol.name == "ButtonCancel")
                        {
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                            }
                            // Closes the level info panel without starting a level. levelInfoOut
                            // is cleared so Escape, dragging and the glide treat the panel as
                            // gone.
                            levelInfoOut = false;
                            levelInformationHolder.GetComponent<Animation>().Play("OdlaziInfo");
                        }

                        // Unlock buttons carry the world number after a nine-character prefix, so
                        // 'otkljucaj4' gives world 4. int.Parse throws if anything but digits
                        // follows the prefix. Unlocking costs 500 coins, and ReduceCoins deducts
                        // only when the balance covers that amount.
                        if (objectCol.name.Contains("otkljucaj"))
                        {
                            if (CoinManager.ReduceCoins(500))
                            {

                                int num = int.Parse(objectCol.name.Remove(0, 9));
                                AnalyticsManager.PlanetBuy(num);
                                // Writes two separate records that mark the world as unlocked:
                                // SvetOtkljucan with the world number set to 2, and world…Unlocked
                                // set to 3. The first is saved at once.
                                PlayerPrefs.SetInt("SvetOtkljucan" + num, 2);
                                PlayerPrefs.Save();
                                PlayerPrefs.SetInt("world" + num + "Unlocked", 3);
                                // Sets the world's first-level star record to 0 unless it already
                                // exists with the value 0. A missing key reads as 0 but fails
                                // HasKey, and -1 or any other value fails the != 0 test, so both
                                // cases are overwritten and reported through SetProgress(num, 1,
                                // 0, 0).
                                if (PlayerPrefs.GetInt("world" + num + "star1") == -1 ||
                                    PlayerPrefs.GetInt("world" + num + "star1") != 0 || !PlayerPrefs.HasKey("world" + num + "star1"))
                                {
                                    PlayerPrefs.SetInt("world" + num + "star1", 0);
                                    Debug.Log("dodajjjjjj");
                                    ServerManager.activeObject.SetProgress(num, 1, 0, 0);
                                    PlayerPrefs.Save();
                                }

                                // Storing the world number blocks map input, through the -1 check
                                // above, while OtkljucajSvetReg plays the unlock for that world.
                                // LoadStars runs just before the coroutine starts.
                                animiranjeOtkljucavanja = num;
                                LoadStars();
                                StartCoroutine("OtkljucajSvetReg", animiranjeOtkljucavanja);
                            }
                            else
                            {
                                // When the 500 coins are not available, nothing is unlocked or
                                // written. The in-app screen opens instead, so coins can be bought
                                // first.
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                inAppOut = true;
                                if (SoundManager.soundOn)
                                {
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }
                            }
                        }

                        // Level buttons are named 'nivo' followed by the level number within the
                        // world, so 'nivo12' gives level 12. A button whose sprite is
                        // starsSprites[0] does not open, and no level opens with zero lives; in
                        // that case the no-lives overlay appears instead.
                        if (objectCol.name.Contains("nivo"))
                        {
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                            }
                            if (objectCol.SpriteRenderer().sprite != starsSprites[0] && LifeManager.lifeLeft > 0)
                            {
                                levelInfoOut = true;
                                numberOfLevel = int.Parse(objectCol.name.Remove(0, 4));
                                // numOfStars chooses which of the level's three targets is shown.
                                // It is the saved star value plus one, then limited. A missing key
                                // reads 0 and gives 1; -1 gives 0, which is raised to 1. Without
                                // the world's UnlockedMoreStars key every result becomes 1. With
                                // that key, a saved 1 gives 2, a saved 2 gives 3, and a saved 3
                                // gives 4, which wraps back to 1.
                                int numOfStars = PlayerPrefs.GetInt("world" + numberOfWorld + "star" + numberOfLevel) + 1;
                                if (numOfStars <= 0) numOfStars = 1;
                                if (numOfStars >= 1 && !PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars")) { numOfStars = 1; }
                                Debug.Log(numOfStars);
                                if (numOfStars > 3) numOfStars = 1;
                                // The high score is read from a key built from the world and level
                                // numbers. A missing key shows 0.
                                GameObject.Find("HighScore").TextMesh().text = PlayerPrefs.GetInt("HighScoreW" + numberOfWorld + "L" + numberOfLevel).ToString();
                                levelInformationHolder.GetComponent<Animation>().Play("IzlaziInfo");
                                // Levels are numbered across worlds in blocks of twenty, so world
                                // 3, level 5 loads Tables/TableLevel45. If that table is missing,
                                // the world's first level is used and numberOfLevel becomes 1. If
                                // that one is missing too, TableLevel1 is used and numberOfWorld
                                // becomes 1, so Play can start a different level from the button
                                // that was tapped.
                                TextAsset level = Resources.Load("Tables/TableLevel" + ((numberOfWorld - 1) * 20 + numberOfLevel)) as TextAsset;
                                if (level == null)
                                {
                                    level = Resources.Load("Tables/TableLevel" + ((numberOfWorld - 1) * 20 + 1)) as TextAsset;
                                    numberOfLevel = 1;
                                    if (level == null)
                                    {
                                        level = Resources.Load("Tables/TableLevel" + 1) as TextAsset;
                                        numberOfWorld = 1;
                                    }
                                }
                                // The level number shown uses the same formula as the table name,
                                // applied after any fallback above.
                                GameObject.Find("Level").TextMesh().text = ((((numberOfWorld - 1) * 20) + numberOfLevel)).ToString();
                                int index = 0;
                                string[] words = level.text.Split('\n');
                                int texturesNumb = int.Parse(words[index++]);
                                texturesNumb = int.Parse(words[index++]);
                                int multipleNumb = 1;
                                index++;
                                if (words[index].Contains("#"))
                                {
                                    multipleNumb = int.Parse(words[index++].Remove(0, 1));
                                }
                                index += texturesNumb;
                                string goal = string.Empty;
                                // Target 1 hides both the second and third star markers, and
                                // target 2 hides only the third.
                                if (numOfStars == 1)
                                {
                                    GameObject.Find("forStarstar3").SpriteRenderer().enabled = false;
                                    GameObject.Find("forStarstar2").SpriteRenderer().enabled = false;
                                }
                                if (numOfStars == 2)
                                {
                                    GameObject.Find("forStarstar3").SpriteRenderer().enabled = false;
                                }
                                string multiple = string.Empty;
                                for (int g = 0; g < multipleNumb; g++)
                                {
                                    string con = words[index++];
                                    int savlen = index;
                                    // Maps the goal name to its localized heading. The timed and
                                    // turn-based forms share one text, and an unknown name falls
                                    // back to 'Score '.
                                    switch (con)
                                    {
                                        case "ScoreInTurns": goal = LanguageManager.scoreText; break;
                                        case "ScoreInTime": goal = LanguageManager.scoreText; break;
                                        case "BringDownInTurns": goal = LanguageManager.saveText; break;
                                        case "BringDownInTime": goal = LanguageManager.saveText; break;
                                        case "CollectInTurns": goal = LanguageManager.collectText; break;
                                        case "CollectInTime": goal = LanguageManager.collectText; break;
                                        case "JellyInTurns": goal = LanguageManager.clearText; break;
                                        case "JellyInTime": goal = LanguageManager.clearText; break;
                                        case "RocketInTurns": goal = LanguageManager.collectText; break;
                                        case "RocketInTime": goal = LanguageManager.collectText; break;
                                        case "BalanceInTurns": goal = LanguageManager.balanceText; break;
                                        case "BalanceInTime": goal = LanguageManager.balanceText; break;
                                        case "DigInTurns": goal = LanguageManager.digText; break;
                                        case "DigInTime": goal = LanguageManager.digText; break;
                                        default: goal = "Score "; break;
                                    }
                                    multiple += goal;
                                    // Goal headings are joined with the localized 'and' between
                                    // them but not after the last one, so two goals give 'A and
                                    // B'. The joined text is shown only when there are at least
                                    // two goals.
                                    if (g < multipleNumb - 1) multiple += " " + LanguageManager.andText + " ";
                                    // TypeOfGame and TypeOfGame2 always get identical text. The
                                    // same pairing is used for Goal and Goal2 below, where text
                                    // and character size are copied after fitting.
                                    GameObject.Find("TypeOfGame").TextMesh().text = goal.ToString();
                                    GameObject.Find("TypeOfGame2").TextMesh().text = goal.ToString();
                                    // Font fitting passes ignoreLatinFonts as false only when the
                                    // chosen language is '_jp', and true for every other language.
                                    // Each fitted text below uses the same expression.
                                    GameObject.Find("TypeOfGame").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                    GameObject.Find("TypeOfGame2").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                    // Each goal family sets the heading's visibility, the Goal
                                    // position and the Goal text, then copies Goal's text and
                                    // character size to Goal2 so both match after AdjustFontSize
                                    // resizes Goal. Families that show the heading keep Goal at y
                                    // 0.2255 under it. The others hide the heading and raise Goal
                                    // to y 0.6 or 0.68.
                                    if (con.Contains("Jelly"))
                                    {
                                        if (con.Contains("Time"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.2255f, -0.2552f);
                                            // '#' in the localized template is replaced by the
                                            // target for the chosen star level.
                                            GameObject.Find("Goal").TextMesh().text = LanguageManager.inSecondsText.Replace("#", words[savlen - 1 + numOfStars]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                        if (con.Contains("Turns"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.2255f, -0.2552f);
                                            GameObject.Find("Goal").TextMesh().text = LanguageManager.inMovesText.Replace("#", words[savlen - 1 + numOfStars]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                    }
                                    if (con.Contains("Rocke"))
                                    {
                                        if (con.Contains("Time"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.6f, -0.2552f);
                                            // Rocket templates use two placeholders: '#' for the
                                            // star target and '$' for the fourth value after the
                                            // goal name.
                                            GameObject.Find("Goal").TextMesh().text = LanguageManager.rocketTimeText.Replace("#", words[savlen - 1 + numOfStars]).Replace("$", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                        if (con.Contains("Turns"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.6f, -0.2552f);
                                            GameObject.Find("Goal").TextMesh().text = LanguageManager.rocketTurnsText.Replace("#", words[savlen - 1 + numOfStars]).Replace("$", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                    }
                                    if (con.Contains("Scor"))
                                    {
                                        if (con.Contains("Time"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.68f, -0.2552f);
                                            // Score goals put the heading word in front of the
                                            // template, because the heading itself is hidden for
                                            // this family.
                                            GameObject.Find("Goal").TextMesh().text = goal + " " + LanguageManager.pointsInSecondsText.Replace("#", words[savlen - 1 + numOfStars]).Replace("$", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                        if (con.Contains("Turns"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.68f, -0.2552f);
                                            GameObject.Find("Goal").TextMesh().text = goal + " " + LanguageManager.pointsInMovesText.Replace("#", words[savlen - 1 + numOfStars]).Replace("$", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                    }
                                    if (con.Contains("Bring"))
                                    {
                                        if (con.Contains("Time"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.68f, -0.2552f);
                                            // Bring goals read their values differently. '#' takes
                                            // words[savlen] and moves index on by one, so '$' then
                                            // reads words[savlen + numOfStars], one line later
                                            // than the other goal types for the same star level.
                                            // index is reset by the switch below, so this
                                            // increment does not carry into the next goal.
                                            GameObject.Find("Goal").TextMesh().text = goal + " " + LanguageManager.aliensSecondsText.Replace("#", words[index++]).Replace("$", words[index - 1 + numOfStars]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                        if (con.Contains("Turns"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.68f, -0.2552f);
                                            GameObject.Find("Goal").TextMesh().text = goal + " " + LanguageManager.aliensMovesText.Replace("#", words[index++]).Replace("$", words[index - 1 + numOfStars]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                    }

                                    if (con.Contains("Colle")) 
                                    {
                                        if (con.Contains("Time"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.2255f, -0.2552f);
                                            // Collect goals always show the fourth value,
                                            // words[savlen + 3], whatever the star level. Balance
                                            // does the same below, while Jelly uses the star
                                            // target.
                                            GameObject.Find("Goal").TextMesh().text = LanguageManager.inSecondsText.Replace("#", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                        if (con.Contains("Turns"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.2255f, -0.2552f);
                                            GameObject.Find("Goal").TextMesh().text = LanguageManager.inMovesText.Replace("#", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                    }
                                    if (con.Contains("Colle"))
                                    {
                                        if (con.Contains("Time"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.2255f, -0.2552f);
                                            GameObject.Find("Goal").TextMesh().text = LanguageManager.inSecondsText.Replace("#", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                        if (con.Contains("Turns"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.2255f, -0.2552f);
                                            GameObject.Find("Goal").TextMesh().text = LanguageManager.inMovesText.Replace("#", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                    }
                                    if (con.Contains("Balance"))
                                    {
                                        if (con.Contains("Time"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.2255f, -0.2552f);
                                            GameObject.Find("Goal").TextMesh().text = LanguageManager.inSecondsText.Replace("#", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                        if (con.Contains("Turns"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.2255f, -0.2552f);
                                            GameObject.Find("Goal").TextMesh().text = LanguageManager.inMovesText.Replace("#", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                    }
                                    if (con.Contains("Dig"))
                                    {
                                        if (con.Contains("Time"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.68f, -0.2552f);
                                            // Dig goals put the heading word in front and fill
                                            // both placeholders, like the score family.
                                            GameObject.Find("Goal").TextMesh().text = goal + " " + LanguageManager.digTimeText.Replace("#", words[savlen - 1 + numOfStars]).Replace("$", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                        if (con.Contains("Turns"))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = false;
                                            GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.68f, -0.2552f);
                                            GameObject.Find("Goal").TextMesh().text = goal + " " + LanguageManager.digTurnsText.Replace("#", words[savlen - 1 + numOfStars]).Replace("$", words[savlen + 3]);
                                            GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true, ignoreLatinFonts: LanguageManager.chosenLanguage == "_jp" ? false : true);
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                            GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                        }
                                    }
                                    // In world 1, levels 1 to 6 with target 1 and no tutorijalNivo
                                    // key for that level show the pass text as the heading and an
                                    // empty goal line instead.
                                    if (numOfStars == 1)
                                    {
                                        if (numberOfWorld == 1 && numberOfLevel < 7 && !PlayerPrefs.HasKey("tutorijalNivo" + numberOfLevel))
                                        {
                                            GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = true;
                                            GameObject.Find("TypeOfGame").TextMesh().text = LanguageManager.passText;
                                            GameObject.Find("TypeOfGame2").TextMesh().text = LanguageManager.passText;
                                            GameObject.Find("Goal").TextMesh().text = string.Empty;
                                            GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                        }
                                    }
                                    else
                                    {
                                        if (LifeManager.lifeLeft <= 0)
                                        {
                                            infoOZivotima = true;
                                            GameObject.Find("nolife").GetComponent<Animation>().Play("IzlaziInfo");
                                        }
                                    }
                                    // Moves index past this goal's block so the next goal name is
                                    // read from the right line: four value lines for most types,
                                    // twelve for Jelly. An unknown name leaves index at savlen, so
                                    // the next goal is read from the line right after it.
                                    switch (con)
                                    {
                                        case "ScoreInTurns": index = savlen + 4; break;
										case "ScoreInTime": index = savlen + 4; break;
										case "BringDownInTurns": index = savlen + 4; break;
										case "BringDownInTime": index = savlen + 4; break;
										case "CollectInTurns": index = savlen + 4; break;
										case "CollectInTime": index = savlen + 4; break;
										case "JellyInTurns": index = savlen + 12; break;
										case "JellyInTime": index = savlen + 12; break;
										case "RocketInTurns": index = savlen + 4; break;
										case "RocketInTime": index = savlen + 4; break;
										case "BalanceInTurns": index = savlen + 4; break;
										case "BalanceInTime": index = savlen + 4; break;
										case "DigInTurns": index = savlen + 4; break;
										case "DigInTime": index = savlen + 4; break;
                                    }
                                }
                                // With two or more goals, the per-goal layout is replaced. The
                                // headings are hidden, Goal is raised and filled with the joined
                                // text, and Goal2 is copied from it. This AdjustFontSize call
                                // passes only checkWidth, so ignoreLatinFonts keeps its default.
                                if (multipleNumb >= 2)
                                {
                                    GameObject.Find("Goal").transform.localPosition = new Vector3(0.00154f, 0.68f, -0.2552f);
                                    GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled = false;
                                    GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled = false;
                                    GameObject.Find("Goal").GetComponent<Renderer>().enabled = true;
                                    GameObject.Find("Goal2").GetComponent<Renderer>().enabled = true;
                                    GameObject.Find("Goal").TextMesh().text = multiple;
                                    GameObject.Find("Goal").TextMesh().AdjustFontSize(checkWidth: true);
                                    GameObject.Find("Goal2").TextMesh().text = GameObject.Find("Goal").TextMesh().text;
                                    GameObject.Find("Goal2").TextMesh().characterSize = GameObject.Find("Goal").TextMesh().characterSize;
                                }
                            }
                            else if (LifeManager.lifeLeft <= 0)
                            {
                                infoOZivotima = true;
                                GameObject.Find("nolife").GetComponent<Animation>().Play("IzlaziInfo");
                            }
                        }
                        // World buttons are named 'Mapa Svetovi_' followed by the world number, a
                        // 13-character prefix, so 'Mapa Svetovi_7' gives world 7. Button 12 only
                        // opens an external link. Any other world opens only when its sprite
                        // colour is exactly white.
                        if (objectCol.name.Contains("Mapa Svetovi_"))
                        {
                            if (objectCol.name == "Mapa Svetovi_12")
                            {
                                string path = "https://ad.apps.fm/9RsTCgjhuIZAOZQN5AJwda5px440Px0vtrw1ww5B54xqjyEnegSFnk5j7cb4RWfRZyMgutQ1KyFotWFXqOLs_g";
                                Application.OpenURL(path);
                            }
                            else if (objectCol.SpriteRenderer().color == Color.white)
                            {
                                // Destroys the object named nivoZvezda, if one is in the scene,
                                // before the level buttons are filled.
                                if (GameObject.Find("nivoZvezda") != null)
                                {
                                    GameObject.Destroy(GameObject.Find("nivoZvezda"));
                                }
                                int plus = 0;


                                // Tapping a world while none is open fills the twenty level
                                // buttons nivo1 to nivo20 and plays the entry transitions. The
                                // else branch handles a world tap while a world is already open by
                                // running the exit sequence.
                                if (!InsideWorld)
                                {
                                    if (!int.TryParse(objectCol.name.Remove(0, 13), out numberOfWorld))
                                    {
                                        numberOfWorld = int.Parse(objectCol.name.Remove(0, 13));
                                    }
                                    Debug.Log(numberOfWorld);
                                    for (int i = 0; i < 20; i++)
                                    {
                                        // plus is reset for every level. In a world with
                                        // UnlockedMoreStars, a level with star value 1 skips three
                                        // sprites further along starsSprites. The index is star +
                                        // 1 + plus, so -1 gives 0, 0 gives 1, 1 gives 2 or 5, and
                                        // 2 gives 3. The game-type badge is hidden for levels
                                        // whose value is below 0.
                                        plus = 0;
                                        // Each world has its own star array, starsWorld1 to
                                        // starsWorld11. A world number outside 1 to 11 matches no
                                        // case and leaves the buttons' sprites as they were.
                                        switch (numberOfWorld)
                                        {
                                            case 1:
                                                if (starsWorld1[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                // Only world 1 clamps the sprite index to the bounds
                                                // of starsSprites. Worlds 2 to 11 index it directly,
                                                // so their star values must keep star + 1 + plus
                                                // inside the array.
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[Mathf.Clamp(starsWorld1[i] + 1 + plus, 0, starsSprites.Length - 1)];
                                                if (starsWorld1[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                            case 2:
                                                if (starsWorld2[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld2[i] + 1 + plus];
                                                if (starsWorld2[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                            case 3:
                                                if (starsWorld3[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld3[i] + 1 + plus];
                                                if (starsWorld3[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                            case 4:
                                                if (starsWorld4[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld4[i] + 1 + plus];
                                                if (starsWorld4[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                            case 5:
                                                if (starsWorld5[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld5[i] + 1 + plus];
                                                if (starsWorld5[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                            case 6:
                                                if (starsWorld6[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld6[i] + 1 + plus];
                                                if (starsWorld6[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                            case 7:
                                                if (starsWorld7[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld7[i] + 1 + plus];
                                                if (starsWorld7[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                            case 8:
                                                if (starsWorld8[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld8[i] + 1 + plus];
                                                if (starsWorld8[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                            case 9:
                                                if (starsWorld9[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld9[i] + 1 + plus];
                                                if (starsWorld9[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                            case 10:
                                                if (starsWorld10[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld10[i] + 1 + plus];
                                                if (starsWorld10[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                            case 11:
                                                if (starsWorld11[i] == 1 && PlayerPrefs.HasKey("world" + numberOfWorld + "UnlockedMoreStars"))
                                                {
                                                    plus = 3;
                                                }
                                                GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite = starsSprites[starsWorld11[i] + 1 + plus];
                                                if (starsWorld11[i] >= 0) { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = true; }
                                                else { GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").SpriteRenderer().enabled = false; }
                                                break;
                                        }
                                        // Button text is the global level number, so the fifth
                                        // button of world 2 shows 25.
                                        GameObject.Find("nivo" + (i + 1)).transform.FindChild("textnivo").gameObject.TextMesh().text = (i + 1 + (((numberOfWorld - 1) * 20))).ToString();

                                        // Uses the same table lookup and fallbacks as the level
                                        // info panel. A fallback can set numberOfWorld to 1 for
                                        // the rest of this loop; after the loop, numberOfWorld is
                                        // parsed again from the button name, which restores it.
                                        TextAsset level = Resources.Load("Tables/TableLevel" + ((((numberOfWorld - 1) * 20) + (i + 1)))) as TextAsset;
                                        if (level == null)
                                        {
                                            level = Resources.Load("Tables/TableLevel" + (((((numberOfWorld - 1) * 20) + 1)))) as TextAsset;
                                            numberOfLevel = 1;
                                            if (level == null)
                                            {
                                                level = Resources.Load("Tables/TableLevel" + 1) as TextAsset;
                                                numberOfWorld = 1;
                                            }
                                        }

                                        int index = 0;
                                        string[] words = level.text.Split('\n');

                                        // A table whose text contains no newline splits into one
                                        // line. It is replaced by TableLevel1, because at least
                                        // four lines are read below.
                                        if (words.Length == 1)
                                        {
                                            level = Resources.Load("Tables/TableLevel1") as TextAsset;
                                            words = level.text.Split('\n');
                                        }

                                        // Reads the header the same way as the level info panel,
                                        // but only the first goal name is needed. It picks the
                                        // badge, and any goal count above one shows the Multiple
                                        // badge instead.
                                        int texturesNumb = int.Parse(words[index++]);
                                        texturesNumb = int.Parse(words[index++]);
                                        index++;
                                        int multipleNumb = 1;
                                        if (words[index].Contains("#")) { multipleNumb = int.Parse(words[index++].Remove(0, 1)); }
                                        index += texturesNumb;
                                        string tip = words[index++];
                                        if (multipleNumb > 1) { tip = "Multiple"; }

                                        GameObject.Find("nivo" + (i + 1)).transform.FindChild("textnivo").gameObject.TextMesh().text = (i + 1 + (((numberOfWorld - 1) * 20))).ToString();
                                        // Badge index by goal type: 0 score, 1 jelly, 2 collect, 3
                                        // bring down, 4 rocket, 5 balance, 6 dig, 7 multiple. An
                                        // unknown type gets badge 0.
                                        switch ((tip))
                                        {
                                            case "ScoreInTurns": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[0]; break;
                                            case "ScoreInTime": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[0]; break;
                                            case "BringDownInTurns": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[3]; break;
                                            case "BringDownInTime": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[3]; break;
                                            case "CollectInTurns": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[2]; break;
                                            case "CollectInTime": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[2]; break;
                                            case "JellyInTurns": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[1]; break;
                                            case "JellyInTime": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[1]; break;
                                            case "RocketInTurns": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[4]; break;
                                            case "RocketInTime": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[4]; break;
                                            case "BalanceInTurns": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[5]; break;
                                            case "BalanceInTime": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[5]; break;
                                            case "DigInTurns": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[6]; break;
                                            case "DigInTime": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[6]; break;
                                            case "Multiple": GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[7]; break;
                                            default: GameObject.Find("nivo" + (i + 1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite = tipoviIgara[0]; break;
                                        }
                                    }

                                    if (SoundManager.soundOn)
                                    {
                                        GameObject.Find("soundClickPlanet").GetComponent<AudioSource>().Play();
                                    }
                                    // Entering a world plays the back button and monitor clips
                                    // forward from the start and animates the level strip in from
                                    // its first frame.
                                    GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].speed = 1;
                                    GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].normalizedTime = 0;
                                    GameObject.Find("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");
                                    // Disables the world's own collider, so raycasts no longer hit
                                    // it while it is open. The exit sequences re-enable it through
                                    // selectedWorld.
                                    objectCol.GetComponent<Collider>().enabled = false;
                                    NivoiHolder.GetComponent<Animation>()["PojavljivanjeNivoa"].normalizedTime = 0;
                                    NivoiHolder.GetComponent<Animation>().Play("PojavljivanjeNivoa");
                                    // Parsed again from the button name, because a table fallback
                                    // in the loop may have set numberOfWorld to 1.
                                    numberOfWorld = int.Parse(objectCol.name.Remove(0, 13));
                                    // The exit sequences use selectedWorld to restore the world's
                                    // collider and play 'Svet se vraca'. It is null whenever no
                                    // world is open.
                                    selectedWorld = objectCol;
                                    InsideWorld = true;
                                    GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].speed = 1;
                                    GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].normalizedTime = 0;
                                    GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
                                    objectCol.GetComponent<Animation>().Stop();
                                    objectCol.GetComponent<Animation>()["Svet kliknut"].speed = 1;
                                    objectCol.GetComponent<Animation>()["Svet kliknut"].normalizedTime = 0;
                                    objectCol.GetComponent<Animation>().Play("Svet kliknut");
                                    GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>()["Leteci tanjir mapa warp"].speed = 1;
                                    GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>()["Leteci tanjir mapa warp"].normalizedTime = 0;
                                    GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>().Play("Leteci tanjir mapa warp");
                                    GetComponent<Animation>()["Mapa Worp kamera"].speed = 1;
                                    GetComponent<Animation>()["Mapa Worp kamera"].normalizedTime = 0;
                                    // The camera move into a world, the saucer warp and the WARP
                                    // background all start from their first frame in the same tap.
                                    // Reversed versions of each play on exit.
                                    GetComponent<Animation>().Play("Mapa Worp kamera");
                                    GameObject.Find("WARP").GetComponent<Animator>().speed = 1;
                                    GameObject.Find("WARP").GetComponent<Animator>().Play("WARP pozadina", 0, 0);
                                    // Hides the flying saucer sprite while inside a world. Every
                                    // exit path shows it again.
                                    leteciTanjir.GetComponent<SpriteRenderer>().enabled = false;
                                }
                                else
                                {
                                    // Same exit sequence as Escape and ButtonBack, except that the
                                    // saucer clip is played on leteciTanjir and no
                                    // SnapToWorldButton call follows.
                                    GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].speed = -1;
                                    GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].normalizedTime = 1;
                                    GameObject.Find("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");
                                    NivoiHolder.GetComponent<Animation>().Stop();
                                    NivoiHolder.transform.position = new Vector3(12.5f, -8.4042f, 2.24395f);
                                    InsideWorld = false;
                                    GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].speed = -1;
                                    GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].normalizedTime = 1;
                                    GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
                                    selectedWorld.GetComponent<Collider>().enabled = true;
                                    selectedWorld.GetComponent<Animation>().Stop();
                                    selectedWorld.GetComponent<Animation>()["Svet se vraca"].speed = 1;
                                    selectedWorld.GetComponent<Animation>()["Svet se vraca"].normalizedTime = 0;
                                    selectedWorld.GetComponent<Animation>().Play("Svet se vraca");
                                    selectedWorld = null;
                                    numberOfWorld = -1;
                                    leteciTanjir.GetComponent<SpriteRenderer>().enabled = true;
                                    leteciTanjir.GetComponent<Animation>()["Leteci tanjir mapa warp nazad"].speed = 1;
                                    leteciTanjir.GetComponent<Animation>()["Leteci tanjir mapa warp nazad"].normalizedTime = 0;
                                    leteciTanjir.GetComponent<Animation>().Play("Leteci tanjir mapa warp nazad");
                                    GetComponent<Animation>()["Mapa Worp kamera"].speed = 1;
                                    GetComponent<Animation>()["Mapa Worp kamera"].normalizedTime = 0;
                                    GetComponent<Animation>().Play("Mapa Worp kamera nazad");
                                    GameObject.Find("WARP").GetComponent<Animator>().speed = 1;
                                    GameObject.Find("WARP").GetComponent<Animator>().Play("Warp pozadina nazad", 0, 0);
                                }
                            }
                            else
                            {
                                // A world whose colour is not white plays a hint clip on 'dodaci
                                // novi_4'. Setting nastavi2 lets the help-prompt code at the top
                                // change that clip's speed on the next press while aktivanNastavi
                                // is set.
                                GameObject.Find("dodaci novi_4").GetComponent<Animation>().Play();
								nastavi2 = true;
							}
						}
					}
				}
				else if (Input.GetMouseButton(0))
				{
					// Dragging moves content only when no level info is shown, userScrolControl
					// allows it, and a press started the drag. forceX becomes the pointer's
					// horizontal movement since the last frame. If previousX is 0, this frame
					// counts as no movement.
					if (!levelInfoOut && userScrolControl && moveWithForce && isClicked)
					{
						if (previousX == 0) previousX = Input.mousePosition.x;
						forceX = Input.mousePosition.x - previousX;
						previousX = Input.mousePosition.x;
						// Once the pointer is more than 20 pixels from where the press began, the
						// press is no longer a tap, and AnimateButton mode 3 cancels the pressed
						// look. Example: a press at x 300 dragged to 325 is cancelled.
						if (Mathf.Abs(startX - Input.mousePosition.x) > 20 && clickedOn != null) { AnimateButton(clickedOn, 3); }
					}
				}
				else
				{
					// With no button held and forceX exactly zero, the head object gets an impulse
					// from device tilt each frame: Input.acceleration scaled by 25.
					if (forceX == 0)
					{
						glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce(Input.acceleration * 25f, ForceMode.Impulse);
					}
				}
            #endregion
                // Scrolling applies forceX every frame: while dragging, and, inside a world,
                // during the glide after release. Dividing by aspectRatio turns pixels into scene
                // units. Example: with forceX 32 and aspectRatio 2, the world map moves 16 units
                // and the space backdrop moves 1, a sixteenth, for parallax.
                if (isClicked && !levelInfoOut)
                {
                    if (!InsideWorld)
                    {
                        // The head object gets a sideways impulse of one fifth of forceX, so its
                        // push grows with the scroll speed.
                        glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce(forceX / 5, 0, 0, ForceMode.Impulse);
                        worldsHolder.transform.Translate(forceX / aspectRatio, 0, 0);
                        SpaceHolder.transform.Translate(forceX / aspectRatio / 16, 0, 0);
                    }
                    else
                    {
                        // The strip may only move while its next x stays strictly between
                        // rightEdge and leftEdge. A step that would leave that range ends the drag
                        // and reverses the motion at one tenth, so forceX 30 becomes -3. The move
                        // still happens this frame, using the reversed value, which pushes the
                        // strip back from the edge.
                        if (!(NivoiHolder.transform.position.x + forceX / aspectRatio < leftEdge && NivoiHolder.transform.position.x + forceX / aspectRatio > rightEdge))
                        {
                            isClicked = false;
                            forceX *= -0.1f;
                        }
                        glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce(forceX / 5, 0, 0, ForceMode.Impulse);
                        // Inside a world, the level strip moves at full speed, the world map at
                        // one twelfth and the space backdrop at one thirty-second. With forceX 32
                        // and aspectRatio 2, they move 16, about 1.33 and 0.5 units.
                        NivoiHolder.transform.Translate(forceX / aspectRatio, 0, 0);
                        worldsHolder.transform.Translate(forceX / aspectRatio / 12, 0, 0);
                        SpaceHolder.transform.Translate(forceX / aspectRatio / 32, 0, 0);
                    }
                }
                else if (!levelInfoOut && InsideWorld)
                {
                    if (!(NivoiHolder.transform.position.x + forceX / aspectRatio < leftEdge && NivoiHolder.transform.position.x + forceX / aspectRatio > rightEdge))
                    {
                        forceX *= -0.1f;
                    }
                    glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce(forceX / 5, 0, 0, ForceMode.Impulse);
                    NivoiHolder.transform.Translate(forceX / aspectRatio, 0, 0);
                    worldsHolder.transform.Translate(forceX / aspectRatio / 12, 0, 0);
                    SpaceHolder.transform.Translate(forceX / aspectRatio / 32, 0, 0);
                }
            }
            // Friction: forceX loses 8% each frame, so a glide of 10 becomes 9.2, then 8.464, and
            // fades out. This line runs whenever animiranjeOtkljucavanja is -1, including while
            // loading, but not in frames where the no-lives overlay returns early.
            forceX *= 0.92f;
        }
    }
}
