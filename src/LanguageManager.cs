/*
 * Loads the game's on-screen texts for one language into static string fields and fits text into
 * `TextMesh` objects by resizing and wrapping it. `Awake` restores the saved language suffix,
 * keeps the object alive across scene loads, and calls `RefreshTexts`. `RefreshTexts` reads
 * `xmls/inGameText/Language` plus that suffix from Resources, assigns the strings by element
 * position, and runs them through `ArabicFixer` when the suffix is `_ar`. The wrapping helpers
 * split text into words, or into single characters for `_jp` and `_zh`. They build rows by
 * character count (`SplitTextIntoRows`) or by comparing renderer bounds with collider bounds
 * (`AdjustFontSize` and the coroutine `helpfunk`), all reading the shared static `chosenLanguage`.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Linq;
using System.Linq;
using ArabicSupport;
using System;

public class LanguageManager : MonoBehaviour 
{
	/// <summary>
	/// Suffix that picks the XML resource and switches word splitting for `_jp` and `_zh`.
	/// Assigning a new value changes no texts until `RefreshTexts` runs again.
	/// </summary>
	public static string chosenLanguage = "_en";
	public static string badLanguages = "_srb_rus_zh_jp_gre_ar_pol_tur";
	public static string badLanguages2 = "_kor";
	
	/// <summary>
	/// English defaults. A field whose position falls inside the guarded block of `RefreshTexts`
	/// keeps its current value when the XML has too few entries. On first load that is the literal
	/// written here.
	/// </summary>
	public static string fullHpText = "max";
	public static string moreAppsText = "More Apps";
	public static string commingSoonText = "Comming soon";
	public static string notCakeText = "This is not the sweet your looking for!";
	public static string myCakeText = "My Sweet! Go Away!";
	public static string cherryCakeText = "Mmmm Sweets!";
	
	public static string passText = "Pass the tutorial";
	public static string clearText = "Clear All Jelly";
	public static string collectText = "Collect Candies";
	public static string scoreText = "Score";
	public static string saveText = "Save";
	
	/// <summary>
	/// The `#` and `$` marks are stored verbatim. Nothing in this class replaces them with numbers.
	/// </summary>
	public static string inSecondsText = "In # seconds";
	public static string inMovesText = "In # moves";
	public static string pointsInSecondsText = "# points in $ seconds";
	public static string pointsInMovesText = "# points in $ moves";
	public static string aliensSecondsText = "# aliens in $ seconds";
	public static string aliensMovesText = "# aliens in $ moves";	
	public static string levelPassedText = "Level Passed";
	public static string levelFailedText = "Mishion Failed";
	
	public static string menuText="Menu";
	public static string restartText="Restart";
	public static string nextText="Next";
	public static string skipText="Skip";
	public static string highScoreText="HighScore";
	public static string outOfLivesText="Out Of Lives";
	public static string nextLifeText="Next Life In";
	public static string pausedText="Paused";
	
	
	//TUTORIAL
	public static string tutorialText="Tutorial";
	public static string swipeLRText="Swipe 2 candies Left-Right to match 3 of same color and earn points";
	public static string swipe4Text="Swipe these candy to match 4 of same color and create a special candy.";
	public static string swipeLText="Swipe these candy to match to create L or T shape and get a special candy";
	public static string swipe5Text="Swipe these candy to match 5 of same color and create a special candy.";
	public static string combine2Text="Combine 2 special candies to create a special effect.";
	public static string destroyJText="Destroy candies to destroy jellys that are underneath them!";
	public static string swipeUDText="Swipe 2 candies Up-Down to match 3 of same color and earn points.";
	public static string matchSameCText="Now match it with others of same color and see what happens.";
	public static string matchSpecialText="Now swipe special candy with another and destroy all of the same color.";
	public static string GJKeepText="Great Job! Keep playing and earn more points!";
	public static string GJComText="Great Job! Combination of different specials gives a different effect, try to find ultimate one!";
	public static string GJJellyText="Great Job! Keep playing and destroy all of them to finish the level!";
	
	//MAP
	public static string ScoreInlineText="Score";
	public static string buyText="Unlock Now";
	public static string restoreText="Restore Purchases!";
	public static string removeAdsText="Remove Ads!";
	public static string rocketTimeText="Destroy # Rockets in $ seconds";
	public static string rocketTurnsText="Destroy # Rockets in $ moves";
	public static string lockedPlanetText="This Planet is locked collect more stars and return later";
	public static string moreStarsText="You can play this levels of this world again with new goal and get more stars!";
	
	public static string doYouLikeText="Do You Like This App?Rate Yes No";
	public static string yesText="Yes";
	public static string noText="No";
	public static string rateText = "Rate";
	
	
	public static string endGameText="End Game";	
	public static string playOnText="Play On!";
	public static string continueText="Continue!";
	public static string outOfMovesText="Out Of Moves!";
	public static string outOfTimeText="Out Of Time!";
	public static string outOfBombText="Out Of Bomb!";
	public static string continueLongMovesText="You Die! To Continues Buy 5 Moves!";
	public static string continueLongTimeText="You Die! To Continue Buy 15 Time seconds!";
	public static string continueLongBombText="There was a Bomb! And it... kaBOOOM, now no good! Shield Now!";
	
	public static string dailyRewardText="Daily Reward!";
	public static string collectDailyText="Collect";
	public static string collectedDailyText="Collected";
	public static string dayText="Day #";
	public static string fullLifeNotText="You have maximum lifes!";
	
	public static string killPowerText="Click on one of Sweets to remove them!";
	
	//store
	public static string getLifeText="Get Life!";
	public static string notHvalaText="No, Tnx!";
	public static string freeCoinsText="Free Coins";
	public static string collectStuffText="Collect Special candies to pass this level";
	public static string facebookLoginText="Login";
	
	//facebook
	public static string facebookText="Login to facebook to save Your progres in game!";
	public static string progresText="Do you want to keep your current progres or synchronize with server?";
	public static string severText="Server";
	public static string flocalText="Local";
	public static string fortumoText="Pay By Mobile";
	public static string buyCoinsText="Buy Coins";
	
	
	//Rocket
	public static string stopRocketText="Stop the rocket before it reaches the border!";
	public static string facebookLogOut="Log Out";
	public static string watchVideoText="Watch Video";
	public static string continueLongRocketText="The rocket has exploded! Still you can continue playing!!";
	
	public static string watchVideoLongText="Watch Advertisement Video to earn one life!";
	
	//Balance
	public static string balanceText="Clear and Balance sweets!";
	public static string balanceDieText="Waaa!";
	public static string balanceDieLongText="You scale is out of balance!";
	public static string balanceTutorialText="Balance scale as you collect sweets!";
	
	//Dig
	public static string digText="Dig";
	public static string digTurnsText="# levels in $ turns";
	public static string digTimeText="# levels in $ seconds";
	public static string digTutText ="Remove the rocks underneath to get as low as you can until you complete the requested mission!";
	
	public static string loopText="You got stuck in infinite loop!";
	
	//game
	public static string andText="&";
	
	public Font regularFont;
	public Font fallBackFont;	
	public Font ludFont;
	public Font koreanFont;
	
	public static bool hasWhiteSpaces = true;
	
	/// <summary>
	/// Runs once when the component wakes. It must finish before other code reads the static texts,
	/// because until then they hold the English defaults.
	/// </summary>
	void Awake()
	{
		//check what language
		if(PlayerPrefs.HasKey("choosenLanguage"))
		{
			chosenLanguage = PlayerPrefs.GetString("choosenLanguage");
		}
		else
		{
			chosenLanguage = "_en";
		}
		
		// Renaming the object gives it a fixed name. `DontDestroyOnLoad` keeps this component, and
		// its font references, alive when scenes change.
		this.name = "LanguageManager";
		DontDestroyOnLoad(this.gameObject);
		
		RefreshTexts();
	}
	
	
	/// <summary>
	/// Static so it can be called after `chosenLanguage` changes without needing an instance. It
	/// overwrites the static fields in place, so anything that copied a string earlier keeps the
	/// old text.
	/// </summary>
	public static void RefreshTexts()
	{
		//load texts
		TextAsset languageXml =  (TextAsset)Resources.Load("xmls/inGameText/Language"+chosenLanguage);
		XElement fullXml = XElement.Parse(languageXml.ToString());
		// Fields are filled by the position of each child element, not by its name. Inserting or
		// reordering an entry in the XML shifts every later text into the wrong field.
		var children = fullXml.Elements();
		
		// Positions 0 to 39 sit outside the try block, so a file with fewer than 40 children
		// throws an `ArgumentOutOfRangeException` out of `RefreshTexts`.
		fullHpText = children.ElementAt(0).Value;
		moreAppsText = children.ElementAt(1).Value;
		commingSoonText = children.ElementAt(2).Value;
		notCakeText = children.ElementAt(3).Value;
		myCakeText = children.ElementAt(4).Value;
		cherryCakeText = children.ElementAt(5).Value;
		
		passText = children.ElementAt(6).Value;
		clearText = children.ElementAt(7).Value;
		collectText = children.ElementAt(8).Value;
		scoreText = children.ElementAt(9).Value;
		saveText = children.ElementAt(10).Value;
		
		inSecondsText = children.ElementAt(11).Value;
		inMovesText = children.ElementAt(12).Value;
		pointsInSecondsText = children.ElementAt(13).Value;
		pointsInMovesText = children.ElementAt(14).Value;
		aliensSecondsText= children.ElementAt(15).Value;
		aliensMovesText= children.ElementAt(16).Value;
		levelPassedText = children.ElementAt(17).Value;
		levelFailedText = children.ElementAt(18).Value;
		
		
		menuText = children.ElementAt(19).Value;
		restartText= children.ElementAt(20).Value;
		nextText= children.ElementAt(21).Value;
		skipText= children.ElementAt(22).Value;
		highScoreText= children.ElementAt(23).Value;
		outOfLivesText= children.ElementAt(24).Value;
		nextLifeText= children.ElementAt(25).Value;
		pausedText= children.ElementAt(26).Value;
		
		
		tutorialText= children.ElementAt(27).Value;
		swipeLRText= children.ElementAt(28).Value;
		swipe4Text= children.ElementAt(29).Value;
		swipeLText= children.ElementAt(30).Value;
		swipe5Text= children.ElementAt(31).Value;
		combine2Text= children.ElementAt(32).Value;
		destroyJText= children.ElementAt(33).Value;
		swipeUDText= children.ElementAt(34).Value;
		matchSameCText= children.ElementAt(35).Value;
		matchSpecialText= children.ElementAt(36).Value;
		GJKeepText= children.ElementAt(37).Value;
		GJComText= children.ElementAt(38).Value;
		GJJellyText= children.ElementAt(39).Value;
		
		// From position 40 on, the first missing index throws and the empty catch stops the
		// assignments there. Fields before that point get the new language, and the rest keep
		// their previous values, which may be another language's text after a switch.
		try{
			ScoreInlineText = children.ElementAt(40).Value;
			buyText= children.ElementAt(41).Value;
			restoreText= children.ElementAt(42).Value;
			removeAdsText= children.ElementAt(43).Value;
			rocketTimeText= children.ElementAt(44).Value;
			rocketTurnsText= children.ElementAt(45).Value;
			lockedPlanetText= children.ElementAt(46).Value;
			moreStarsText= children.ElementAt(47).Value;
			doYouLikeText= children.ElementAt(48).Value;
			yesText= children.ElementAt(49).Value;
			noText= children.ElementAt(50).Value;
			rateText = children.ElementAt(51).Value;
			endGameText= children.ElementAt(52).Value;
			playOnText= children.ElementAt(53).Value;
			continueText= children.ElementAt(54).Value;
			outOfMovesText= children.ElementAt(55).Value;
			outOfTimeText= children.ElementAt(56).Value;
			outOfBombText= children.ElementAt(57).Value;
			continueLongMovesText= children.ElementAt(58).Value;
			continueLongTimeText= children.ElementAt(59).Value;
			continueLongBombText= children.ElementAt(60).Value;
			dailyRewardText= children.ElementAt(61).Value;
			collectDailyText= children.ElementAt(62).Value;
			collectedDailyText= children.ElementAt(63).Value;
			dayText= children.ElementAt(64).Value;
			fullLifeNotText= children.ElementAt(65).Value;
			killPowerText= children.ElementAt(66).Value;
			getLifeText= children.ElementAt(67).Value;
			notHvalaText= children.ElementAt(68).Value;
			freeCoinsText= children.ElementAt(69).Value;
			collectStuffText= children.ElementAt(70).Value;
			facebookLoginText= children.ElementAt(71).Value;
			facebookText= children.ElementAt(72).Value;
			progresText= children.ElementAt(73).Value;
			severText= children.ElementAt(74).Value;
			flocalText= children.ElementAt(75).Value;
			fortumoText= children.ElementAt(76).Value;
			buyCoinsText= children.ElementAt(77).Value;
			stopRocketText= children.ElementAt(78).Value;
			facebookLogOut= children.ElementAt(79).Value;
			watchVideoText= children.ElementAt(80).Value;
			continueLongRocketText= children.ElementAt(81).Value;
			watchVideoLongText= children.ElementAt(82).Value;
			balanceDieText= children.ElementAt(83).Value;
			balanceDieLongText= children.ElementAt(84).Value;
			balanceTutorialText= children.ElementAt(85).Value;
			balanceText= children.ElementAt(86).Value;
			digText  = children.ElementAt(87).Value;
			digTurnsText  = children.ElementAt(88).Value;
			digTimeText  = children.ElementAt(89).Value;
			digTutText = children.ElementAt(91).Value;
		}
		catch
		{
			
		}
		
		// For `_ar` the loaded strings are replaced by the output of `ArabicFixer.Fix`, so callers
		// receive already-processed text. A field left out of this list is shown exactly as read
		// from the XML.
		if(chosenLanguage == "_ar")
		{
			
			fullHpText =  ArabicFixer.Fix(fullHpText);
			moreAppsText =  ArabicFixer.Fix(moreAppsText);
			commingSoonText =  ArabicFixer.Fix(commingSoonText);
			notCakeText =  ArabicFixer.Fix(notCakeText);
			myCakeText =  ArabicFixer.Fix(myCakeText);
			cherryCakeText =  ArabicFixer.Fix(cherryCakeText);
			
			passText =  ArabicFixer.Fix(passText);
			clearText =  ArabicFixer.Fix(clearText);
			collectText =  ArabicFixer.Fix(collectText);
			scoreText =  ArabicFixer.Fix(scoreText);
			saveText =  ArabicFixer.Fix(saveText);
			
			inSecondsText =  ArabicFixer.Fix(inSecondsText);
			inMovesText =  ArabicFixer.Fix(inMovesText);
			pointsInSecondsText =  ArabicFixer.Fix(pointsInSecondsText);
			pointsInMovesText =  ArabicFixer.Fix(pointsInMovesText);
			aliensSecondsText =  ArabicFixer.Fix(aliensSecondsText);
			aliensMovesText =  ArabicFixer.Fix(aliensMovesText);
			levelPassedText =  ArabicFixer.Fix(levelPassedText);
			levelFailedText =  ArabicFixer.Fix(levelFailedText);
			
			
			menuText =  ArabicFixer.Fix(menuText);
			restartText =  ArabicFixer.Fix(restartText);
			nextText =  ArabicFixer.Fix(nextText.ToString());
			skipText =  ArabicFixer.Fix(skipText);
			highScoreText =  ArabicFixer.Fix(highScoreText);
			outOfLivesText =  ArabicFixer.Fix(outOfLivesText);
			nextLifeText =  ArabicFixer.Fix(nextLifeText);
			pausedText =  ArabicFixer.Fix(pausedText);
			
			
			tutorialText =  ArabicFixer.Fix(tutorialText);
			swipeLRText =  ArabicFixer.Fix(swipeLRText);
			swipe4Text =  ArabicFixer.Fix(swipe4Text);
			swipeLText =  ArabicFixer.Fix(swipeLText);
			swipe5Text =  ArabicFixer.Fix(swipe5Text);
			combine2Text =  ArabicFixer.Fix(combine2Text);
			destroyJText =  ArabicFixer.Fix(destroyJText);
			swipeUDText =  ArabicFixer.Fix(swipeUDText);
			matchSameCText =  ArabicFixer.Fix(matchSameCText);
			matchSpecialText =  ArabicFixer.Fix(matchSpecialText);
			GJKeepText =  ArabicFixer.Fix(GJKeepText);
			GJComText =  ArabicFixer.Fix(GJComText);
			GJJellyText =  ArabicFixer.Fix(GJJellyText);
			
			ScoreInlineText =  ArabicFixer.Fix(ScoreInlineText);
			buyText =  ArabicFixer.Fix(buyText);
			restoreText =  ArabicFixer.Fix(restoreText);
			removeAdsText =  ArabicFixer.Fix(removeAdsText);
			rocketTimeText =  ArabicFixer.Fix(rocketTimeText);
			rocketTurnsText =  ArabicFixer.Fix(rocketTurnsText);
			lockedPlanetText =  ArabicFixer.Fix(lockedPlanetText);
			moreStarsText =  ArabicFixer.Fix(moreStarsText);
			doYouLikeText =  ArabicFixer.Fix(doYouLikeText);
			yesText =  ArabicFixer.Fix(yesText);
			noText =  ArabicFixer.Fix(noText);
			rateText  = ArabicFixer.Fix(rateText);
			endGameText =  ArabicFixer.Fix(endGameText);
			playOnText =  ArabicFixer.Fix(playOnText);
			continueText =  ArabicFixer.Fix(continueText);
			outOfMovesText =  ArabicFixer.Fix(outOfMovesText);
			outOfTimeText =  ArabicFixer.Fix(outOfTimeText);
			outOfBombText =  ArabicFixer.Fix(outOfBombText);
			continueLongMovesText =  ArabicFixer.Fix(continueLongMovesText);
			continueLongTimeText =  ArabicFixer.Fix(continueLongTimeText);
			continueLongBombText =  ArabicFixer.Fix(continueLongBombText);
			
			collectDailyText =  ArabicFixer.Fix(collectDailyText);
			collectedDailyText = ArabicFixer.Fix (collectedDailyText);
			dayText =  ArabicFixer.Fix(dayText);
			fullLifeNotText =  ArabicFixer.Fix(fullLifeNotText);
			killPowerText =  ArabicFixer.Fix(killPowerText);
			
			getLifeText =  ArabicFixer.Fix(getLifeText);
			notHvalaText =  ArabicFixer.Fix(notHvalaText);
			freeCoinsText =  ArabicFixer.Fix(freeCoinsText);
			collectStuffText =  ArabicFixer.Fix(collectStuffText);
			facebookLoginText =  ArabicFixer.Fix(facebookLoginText);
			
			facebookText =  ArabicFixer.Fix(facebookText);
			progresText =  ArabicFixer.Fix(progresText);
			severText =  ArabicFixer.Fix(severText);
			flocalText =  ArabicFixer.Fix(flocalText);
			fortumoText =  ArabicFixer.Fix(fortumoText);
			buyCoinsText =  ArabicFixer.Fix(buyCoinsText);
			
			stopRocketText =  ArabicFixer.Fix(stopRocketText);
			
			facebookLogOut =  ArabicFixer.Fix(facebookLogOut);
			watchVideoText =  ArabicFixer.Fix(watchVideoText);
			continueLongRocketText =  ArabicFixer.Fix(continueLongRocketText);
			watchVideoLongText =  ArabicFixer.Fix(watchVideoLongText);
			
			
			balanceText =  ArabicFixer.Fix(balanceText);
			balanceDieText =  ArabicFixer.Fix(balanceDieText);
			balanceDieLongText =  ArabicFixer.Fix(balanceDieLongText);
			balanceTutorialText =  ArabicFixer.Fix(balanceTutorialText);
			
			digText  = ArabicFixer.Fix (digText);
			digTurnsText  = ArabicFixer.Fix(digTurnsText);
			digTimeText  = ArabicFixer.Fix(digTimeText);
			digTutText  = ArabicFixer.Fix(digTutText);
			
			
		}
		
		
		
	}
	
	/// <summary>
	/// Builds a new string from the input's UTF-16 chars in reverse order, so "abc" becomes "cba".
	/// A null argument throws on `ToCharArray`.
	/// </summary>
	public static string ReverseString(string s)
	{
	    char[] charArray = s.ToCharArray();
	    System.Array.Reverse( charArray );
	    return new string( charArray );
	}
	
	
	
	/// <summary>
	/// Wraps text by counting characters rather than measuring them, and returns rows joined with
	/// "\n". Each row is filled with units while the row length plus the next unit stays below
	/// `rowLimit`. With "aa bb cc dd" and a limit of 6: "aa " (3) plus "bb" gives 5 &lt; 6, so the
	/// row becomes "aa bb " (6); adding "cc" would give 8, so a new row starts. The result is "aa
	/// bb \ncc dd ", with trailing separators kept on each row.
	/// </summary>
	public string SplitTextIntoRows( string originalText, int rowLimit)
	{
		string workedText=string.Empty;
		string returnText=string.Empty;
		
		int originalLength;
		// Existing line breaks become spaces, so the input's own rows are discarded and the text
		// is rewrapped from scratch.
		originalText = originalText.Replace("\n", " ");
		originalLength= originalText.Length;
		
		// Only text strictly shorter than `rowLimit` is returned as is. Text whose length equals
		// the limit still goes through splitting.
		if(originalLength < rowLimit )
			return originalText;
		
		
		bool first=true;
		
		
		string[] workedArray = originalText.Split(' ');
		
		// For `_jp` and `_zh` every character becomes its own unit and no separator is added
		// between units, since those texts are not split on spaces.
		if(chosenLanguage=="_jp" || chosenLanguage=="_zh")
		{
			workedArray = new string[originalText.Length];
			
			for(int i = 0; i < originalText.Length; i++)
			{
				workedArray[i] = originalText[i].ToString();
			}
		}
		
		
		int wordCount=0;
		
		while(wordCount < workedArray.Length )
		{
			if(workedArray.Length > wordCount)
			{
				// A unit at least `rowLimit` long cannot fit and would stall the inner loop, so it
				// is placed alone on its own row, which then exceeds the limit.
				if(workedArray[wordCount].Length >= rowLimit)
				{
					workedText = workedText + workedArray[wordCount++] + ((chosenLanguage != "_jp" && chosenLanguage != "_zh")? " " : string.Empty);
				}
				else
				{
					// The first unit on an empty row always fits here because it is shorter than
					// `rowLimit`, so each pass of the outer loop consumes at least one unit. The
					// length test reads `workedArray[wordCount]` before checking the bound, which
					// is why the break below must leave before the index runs past the end.
					while((workedText.Length + workedArray[wordCount].Length) < rowLimit	&& wordCount < workedArray.Length)
					{
						workedText = workedText + workedArray[wordCount++] + ((chosenLanguage != "_jp" && chosenLanguage != "_zh")? " " : string.Empty);
						
						if(wordCount>=workedArray.Length)
							break;
					}
				}
				
				// The first row is taken without a leading "\n". Every later row is appended after
				// one.
				if(first )
				{
					returnText = workedText;
					first = false;
				}
				else
					returnText = returnText + "\n" + workedText;
				
				workedText = string.Empty;
			}
		}
		
		return returnText;
		
		
	}
	
	
	private string SplitInHalf(string toSplit)
	{
		return toSplit;
	}
	
	
	/// <summary>
	/// Coroutine variant of the bounds-based wrapping in `AdjustFontSize`. It waits one frame and
	/// then 0.1 s after every word added and every row finished, so the process can be watched or
	/// spread over frames. Unlike that method, it always wraps and repeats only while the wrapped
	/// text is taller than the collider.
	/// </summary>
	public IEnumerator helpfunk(TextMesh toAdjust)
	{
		string oldText = toAdjust.text;
		
		//adjust to maximum
		while(toAdjust.GetComponent<Renderer>().bounds.size.x * 1.1f < toAdjust.GetComponent<Collider>().bounds.size.x 
        && toAdjust.GetComponent<Renderer>().bounds.size.y * 1.1f < toAdjust.GetComponent<Collider>().bounds.size.y
        && toAdjust.GetComponent<Renderer>().bounds.size.x > 0 )
            {
				// Grows the text by 10% per step while both rendered sides, plus a 10% margin, are
				// still smaller than the collider. The width > 0 check stops the loop for empty
				// text, whose bounds never grow.
				toAdjust.characterSize *= 1.1f;	
			}
		
		while(toAdjust.GetComponent<Renderer>().bounds.size.x * 0.9f > toAdjust.GetComponent<Collider>().bounds.size.x
        && toAdjust.GetComponent<Renderer>().bounds.size.y * 0.9f >toAdjust.GetComponent<Collider>().bounds.size.y )
            {
				// Shrinks by 10% only while both sides exceed the collider by more than about 11%
				// (size × 0.9 > collider). Text that is too large in just one direction is left
				// for the wrapping pass.
				toAdjust.characterSize *= 0.9f;	
			}
		
		// Units are words split on single spaces, or single characters for `_jp` and `_zh`,
		// matching `SplitTextIntoRows`.
		string[] wholeText = oldText.Split(' ');
				
		if(chosenLanguage=="_jp" || chosenLanguage=="_zh")
		{
			char[] jpArray = oldText.ToCharArray();
			wholeText = new string [jpArray.Length];
			
			for(int i = 0; i < wholeText.Length; i++)
			{
				wholeText[i] = jpArray[i].ToString();
			}
			
		}
		
		bool again=false;
		float charSize;
		charSize = toAdjust.characterSize;
		
		// Each pass rebuilds the wrapped text from the first unit at the size held in `charSize`,
		// then lowers that size by 10% for the next attempt.
		do
		{

			again=false;
			toAdjust.characterSize = charSize;
			int counter=1;
			toAdjust.text = wholeText[0];
			string previous=toAdjust.text;
			// A one-unit text is already complete. Otherwise the rows are collected here, each
			// ending in "\n" except the last.
			string helpText = wholeText.Length > 1 ? string.Empty : wholeText[0];
		
			while(counter < wholeText.Length)
			{
				int helpCounter=0;
				while((toAdjust.GetComponent<Renderer>().bounds.size.x < toAdjust.GetComponent<Collider>().bounds.size.x
                    || toAdjust.text == wholeText[counter < wholeText.Length ? counter : wholeText.Length - 1])
                    && counter < wholeText.Length)
				{
						// `previous` holds the row without the unit just added. When that unit
						// makes the line wider than the collider, `previous` is the row that gets
						// committed.
						previous=toAdjust.text;
						toAdjust.text = toAdjust.text + ( ((chosenLanguage=="_jp" || chosenLanguage=="_zh")? string.Empty : " ") ) + wholeText[counter];
						counter++;
					    helpCounter++;

                        // Yielding lets Unity redraw between steps before the bounds are measured
                        // again.
                        yield return null;
                        yield return new WaitForSeconds(0.1f);
				}
				
					// If units remain, the unit that overflowed (at `counter - 1`) starts the next
					// row. Otherwise the current line, including a final overflowing unit, becomes
					// the last row. With words A B C D where only two fit, the rows come out as "A
					// B\nC D".
					if(counter< wholeText.Length)
					{
						toAdjust.text=wholeText[counter-1];
						helpText = helpText + previous + "\n";
					}
					else
						helpText = helpText + toAdjust.text;

                    yield return null;
                    yield return new WaitForSeconds(0.1f);
			}
			
			toAdjust.text = helpText;
			
			// The reduced size is used only if the loop condition asks for another pass. The size
			// already on the `TextMesh` is the one from the pass just finished.
			charSize *= 0.9f;

		}
		while(toAdjust.GetComponent<Renderer>().bounds.size.y > toAdjust.GetComponent<Collider>().bounds.size.y || again);



	}
		

	/// <summary>
	/// Fits `toAdjust.text` inside its collider: it first grows the size to fill the space. Without
	/// `rowSplit` it then shrinks until the single line fits. With `rowSplit` it rewraps the text
	/// into rows and shrinks until it fits both ways.
	/// </summary>
	public void AdjustFontSize(TextMesh toAdjust,bool rowSplit)
	{
		string oldText = toAdjust.text;
		
		//adjust to maximum
		while(toAdjust.GetComponent<Renderer>().bounds.size.x * 1.1f < toAdjust.GetComponent<Collider>().bounds.size.x 
        && toAdjust.GetComponent<Renderer>().bounds.size.y * 1.1f < toAdjust.GetComponent<Collider>().bounds.size.y
        && toAdjust.GetComponent<Renderer>().bounds.size.x > 0 ) {
			toAdjust.characterSize *= 1.1f;	
			}
		
		
		if(!rowSplit)
		{
			// Shrinks by 10% per step until neither side of the rendered text is larger than the
			// collider.
			while(toAdjust.GetComponent<Renderer>().bounds.size.x > toAdjust.GetComponent<Collider>().bounds.size.x
			||toAdjust.GetComponent<Renderer>().bounds.size.y > toAdjust.GetComponent<Collider>().bounds.size.y )
				{
					toAdjust.characterSize *= 0.9f;	
				}
		}
		else
		{
			// Units are words, or single characters for `_jp` and `_zh`. Wrapping always starts
			// from the text as it was on entry, so a call on already wrapped text treats the "\n"
			// inside a word as part of that word.
			string[] wholeText = oldText.Split(' ');
			
			if(chosenLanguage=="_jp" || chosenLanguage=="_zh")
			{
				char[] jpArray = oldText.ToCharArray();
				wholeText = new string [jpArray.Length];
				
				for(int i = 0; i < wholeText.Length; i++)
				{
					wholeText[i] = jpArray[i].ToString();
				}
				
			}
			
			bool again=false;
			float charSize;
			charSize = toAdjust.characterSize;
			
			// The inner loop repeats until the wrapped text is no taller than the collider. The
			// outer loop reruns it while any row is still wider, which can happen because the last
			// unit of the text is never moved to a new row.
			do{
				do
				{

					again=false;
					// Every attempt restores `characterSize` from `charSize` before measuring, so
					// the sizes tried go 1.0, 0.9, 0.81 and so on times the starting size.
					toAdjust.characterSize = charSize;
					int counter=1;
					toAdjust.text = wholeText[0];
					string previous=toAdjust.text;
					string helpText = wholeText.Length > 1 ? string.Empty : wholeText[0];
				
					while(counter < wholeText.Length)
					{
						int helpCounter=0;
						// A line keeps growing while it is narrower than the collider. The text
						// comparison lets a line consisting only of the next unit accept another
						// unit even if it is already too wide.
						while((toAdjust.GetComponent<Renderer>().bounds.size.x < toAdjust.GetComponent<Collider>().bounds.size.x
                            || toAdjust.text == wholeText[counter < wholeText.Length ? counter : wholeText.Length - 1])
                            && counter < wholeText.Length)
						{
								previous=toAdjust.text;
								toAdjust.text = toAdjust.text + ( ((chosenLanguage=="_jp" || chosenLanguage=="_zh")? string.Empty : " ") ) + wholeText[counter];
								counter++;
								helpCounter++;
						}
						
							// Same row handling as in `helpfunk`. The overflowing unit at `counter
							// - 1` opens the next row, and `previous` is committed with a trailing
							// "\n".
							if(counter< wholeText.Length)
							{
								toAdjust.text=wholeText[counter-1];
								helpText = helpText + previous + "\n";
							}
							else
								helpText = helpText + toAdjust.text;
					}
					
					toAdjust.text = helpText;
					
					// Reduced after every pass. When the loops end, this last reduction is never
					// applied to the `TextMesh`.
					charSize *= 0.9f;
					
				}
				while(toAdjust.GetComponent<Renderer>().bounds.size.y > toAdjust.GetComponent<Collider>().bounds.size.y);
					
					
			}
			while(toAdjust.GetComponent<Renderer>().bounds.size.x > toAdjust.GetComponent<Collider>().bounds.size.x ||  again);
		}
	}
}
