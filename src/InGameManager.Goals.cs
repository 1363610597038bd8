/*
 * Grants in-app purchase rewards and keeps the level-goal counters for bring-down, collect, rocket
 * and balance levels. Gem events come in through BringDownStuff, CollectStuff or CollectStuff2.
 * These lower per-goal counters and the shared totalSoFar, refresh the mission text through
 * SetMissionText, and hand off to ProveriPobedu once the goal is met. Balance levels hold two goal
 * lists, collectCandy and collectCandy2, each weighed by goal type; CheckBalance compares their
 * weighted sums with maxBalanceGap, and BalanceScale moves weight from the heavier side to the
 * lighter one. Every goal update is skipped once endOfGame is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class InGameManager : MonoBehaviour
{	
	/// <summary>
	/// Compares what against distinct case-sensitive literals, so at most one branch runs, and an
	/// id that matches none does nothing. Each coin pack reports the purchase through
	/// ServerManager.activeObject.AddInApp with the id, coin amount, price and a store tag. It then
	/// credits the same coins locally with CoinManager.AddCoinsNoServer and emits particles from
	/// the scene object "coins partikli". Example: "medium" reports 1800 coins at 4.99 with the
	/// MobileVersion tag, credits 1800 coins and emits 10 particles.
	/// </summary>
	private void AnimInApp(string what)
	{		
		// Store tag passed for the all-lowercase ids below; the other id groups pass their own
		// literal tag instead.
		string MobileVersion =  "Android";

		if(what == "RemoveAds")
		{
			// PlayerPrefs.Save writes the flag to storage at once, rather than waiting for the
			// application to quit.
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.Save();
		}
		if(what=="Levels")
		{
			// Sets the Unlocked flag and saves it at once, before the restore button is touched.
			PlayerPrefs.SetInt("Unlocked", 1);
			PlayerPrefs.Save();
			// GameObject.Find returns only active objects, so this step needs an active
			// ButtonRestore in the scene; the button is then hidden.
			GameObject.Find("ButtonRestore").SetActive(false);
		}
		
		if(what=="JewelsBlast.Small")
		{
			// The coin amount sent to the server must match the amount credited on the next line;
			// change both together when editing a pack.
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, "WS");
			CoinManager.AddCoinsNoServer(600);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
		}
		
		if(what=="JewelsBlast.Medium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "WS");
			CoinManager.AddCoinsNoServer(1800);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);		
		}
		
		if(what=="JewelsBlast.Large")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "WS");
			CoinManager.AddCoinsNoServer(4200);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);		
		}
		
		if(what=="JewelsBlastSaga.Small")
		{
			// These three ids repeat the coin amounts and prices of the group above but report a
			// different store tag.
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, "WP8");
			CoinManager.AddCoinsNoServer(600);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);		
		}
		
		if(what=="JewelsBlastSaga.Medium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "WP8");
			CoinManager.AddCoinsNoServer(1800);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);		
		}
		
		if(what=="JewelsBlastSaga.Large")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "WP8");
			CoinManager.AddCoinsNoServer(4200);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);		
		}
		
		
		// In this group the particle count rises with pack size: 5 for small, 10 for medium and 20
		// for the larger packs.
		if(what=="small")
		{
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		if(what=="medium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(1800);
		}
		if(what=="large")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(4200);
		}
		
		if(what=="mega")
		{
			// Larger packs continue the same pattern: 8500 coins at 19.99, 23000 at 49.99 and
			// 46500 at 99.99.
			ServerManager.activeObject.AddInApp(what, 8500, 19.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(8500);
		}
		
		if(what=="giga")
		{
			ServerManager.activeObject.AddInApp(what, 23000, 49.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(23000);
		}
		
		if(what=="tera")
		{
			ServerManager.activeObject.AddInApp(what, 46500, 99.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(46500);
		}
		
		if(what=="jewelsmall")
		{
			// The lowercase jewel ids grant the same coins as the plain size ids above; from
			// jewellarge upward they also turn on RemoveAds.
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		if(what=="jewelmedium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(1800);
		}
		if(what=="jewellarge")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(4200);
			
			// Buying jewellarge or any larger jewel pack also removes ads, saved at once;
			// jewelsmall and jewelmedium do not.
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.Save();
		}
		
		if(what=="jewelmega")
		{
			ServerManager.activeObject.AddInApp(what, 8500, 19.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(8500);
			
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.Save();
		}
		
		if(what=="jewelgiga")
		{
			ServerManager.activeObject.AddInApp(what, 23000, 49.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(23000);
			
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.Save();
		}
		
		if(what=="jeweltera")
		{
			ServerManager.activeObject.AddInApp(what, 46500, 99.99f, MobileVersion);
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(46500);
			
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.Save();
		}
		
		
		// String comparison is case-sensitive, so "JewelSmall" is a separate product from
		// "jewelsmall" above: it reports another store tag and never sets RemoveAds.
		if(what=="JewelSmall")
		{
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Amazon");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		if(what=="JewelMedium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Amazon");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(1800);
		}
		if(what=="JewelLarge")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Amazon");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(4200);
		}
		
		if(what=="sweets.small")
		{
			// Same three coin sizes and prices again, reported under another literal store tag.
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Yandex");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		if(what=="sweets.medium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Yandex");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(1800);
		}
		if(what=="sweets.large")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Yandex");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(4200);
		}

		if(what=="SamsungSmall")
		{
			// Last product group; any id not listed in this method leaves coins, flags and scene
			// untouched.
			ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Samsung");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
			CoinManager.AddCoinsNoServer(600);
		}
		if(what=="SamsungMedium")
		{
			ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Samsung");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
			CoinManager.AddCoinsNoServer(1800);
		}
		if(what=="SamsungLarge")
		{
			ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Samsung");
			GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
			CoinManager.AddCoinsNoServer(4200);
		}
		
	}

    /// <summary>
    /// Called for each bring-down piece that reaches its target, and ignored once endOfGame is set.
    /// It lowers both the remaining count and the on-screen count, then refreshes the mission text
    /// and the progress bar. It flags board checks for the match loop, and when no pieces remain it
    /// starts the wait that ends in the win check.
    /// </summary>
    public void BringDownStuff(GemScript gem)
    {       
        if (!endOfGame)
        {
            bringDownNumber--;
            bringDownOnScreen--;
            SetMissionText();

            // Fraction of the goal done. Example: startBringDown 4 and bringDownNumber now 3 gives
            // (4 - 3) / 4 = 0.25. The clamp keeps the value within 0 to 1 even if the count drops
            // below zero.
            float val = Mathf.Clamp((float)(startBringDown - bringDownNumber) / (float)startBringDown, 0, 1);
			// The bar is only resized while bringDownPunjenje is active. Both bar objects are
			// looked up by name on every call, and the texture scale follows the transform scale
			// so the fill image is not stretched.
			if(bringDownPunjenje.activeSelf)
			{
	            GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, val, 1);
	            GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, val);
			}

			// The first piece only sets proveriLance; once proveriLance is already true, each
			// later piece sets proveriRupe instead.
			if(proveriLance == false)
			{
				proveriLance = true;
			}
			else
			{
				proveriRupe = true;
			}

            // If the cell at y + 1 next to the arrived piece holds a Rocket, proveriRupe is set
            // regardless of the branch above.
            if(glavnaMatrica[(int)gem.polozajUmatrici.x, (int)gem.polozajUmatrici.y + 1] != null && glavnaMatrica[(int)gem.polozajUmatrici.x, (int)gem.polozajUmatrici.y + 1].tipLoptice.gemType  == GemTypeEnum.Rocket)
            {
                proveriRupe = true;
            }
            // The coroutine is started by name, so it can also be stopped by name with
            // StopCoroutine.
            if (bringDownNumber <= 0 && !endOfGame)
            {
                StartCoroutine("WaitForEndBringDown");
            }
        }
    }

    /// <summary>
    /// Waits until the board is still before judging the level, so the win check does not run while
    /// gems are moving.
    /// </summary>
    IEnumerator WaitForEndBringDown()
    {
        yield return new WaitForSeconds(0.1f);
        // Polls every 0.1 seconds plus one extra frame, for as long as brojLopticaKojeSeKrecu
        // holds any entry or proveriRupe stays set.
        while (brojLopticaKojeSeKrecu.Count != 0 || proveriRupe)
        {
            yield return new WaitForSeconds(0.1f);
            yield return 0;
        }
        ProveriPobedu();
    }

	/// <summary>
	/// Returns a fixed number as text for a goal entry. Color goals are keyed by their color, and
	/// every other goal by its collect type; any value not listed gives "0".
	/// </summary>
	private string ColorNumbersX(GemColorEnum c, CollectTypeEnum t)
	{

		if(t == CollectTypeEnum.Color)
		{
			// Pink returns the same value as Yellow, and Orange the same as Green.
			switch (c) {
			case(GemColorEnum.Blue):
				return "0";
			case(GemColorEnum.Yellow):
				return "0.2f";
			case(GemColorEnum.Green):
				return "0.41f";
			case(GemColorEnum.Red):
				return "0.6f";
			case(GemColorEnum.Pink):
				return "0.2f";
			case(GemColorEnum.Orange):
				return "0.41f";
			default:
				return "0";
			}
		}
		else
		{
			// Color is handled above, so this switch only sees the special, stone, bomb and rocket
			// types; anything else returns "0".
			switch (t) {
			case(CollectTypeEnum.SpecialSuper):
				return "0.6f";
			case(CollectTypeEnum.SpecialVertical):
				return "0f";
			case(CollectTypeEnum.SpecialHorizontal):
				return "0.507f";
			case(CollectTypeEnum.SpecialVerticalOrSpecialHorizontal):
				return "0f";
			case(CollectTypeEnum.Bomb):
				return "0.268f";
			case(CollectTypeEnum.Stone):
				return "0";
			case(CollectTypeEnum.Rocket):
				return "0.8f";
			default:
				return "0";
			}
		}
	}

	/// <summary>
	/// Same keying as ColorNumbersX: by color for Color goals, by collect type otherwise, with "0"
	/// as the fallback.
	/// </summary>
	private string ColorNumbersY(GemColorEnum c, CollectTypeEnum t)
	{
		
		if(t == CollectTypeEnum.Color)
		{
			switch (c) {
			case(GemColorEnum.Blue):
				return "0.805f";
			case(GemColorEnum.Yellow):
				return "0.8f";
			case(GemColorEnum.Green):
				return "0.8f";
			case(GemColorEnum.Red):
				return "0.8f";
			case(GemColorEnum.Pink):
				return "0.595f";
			case(GemColorEnum.Orange):
				return "0.595f";
			default:
				return "0";
			}
		}
		else
		{
			switch (t) {
			case(CollectTypeEnum.SpecialSuper):
				return "0.6f";
			case(CollectTypeEnum.SpecialVertical):
				return "0.335f";
			case(CollectTypeEnum.SpecialHorizontal):
				return "0.335f";
			case(CollectTypeEnum.SpecialVerticalOrSpecialHorizontal):
				return "0.5714f";
			case(CollectTypeEnum.Bomb):
				return "0.356f";
			case(CollectTypeEnum.Stone):
				return "0.595f";
			case(CollectTypeEnum.Rocket):
				return "0.74f";
			default:
				return "0";
			}
		}
	}
	
	
	/// <summary>
	/// The color argument is not read here: every Color goal gets "0.2f", and other types are keyed
	/// by collect type alone.
	/// </summary>
	private string ColorNumbersHeight(GemColorEnum c, CollectTypeEnum t)
	{		
		if(t == CollectTypeEnum.Color)
		{
			return "0.2f";
		}
		else
		{
			switch (t) {
			case(CollectTypeEnum.SpecialSuper):
				return "0.19f";
			case(CollectTypeEnum.SpecialVertical):
				return "0.25f";
			case(CollectTypeEnum.SpecialHorizontal):
				return "0.25f";
			case(CollectTypeEnum.SpecialVerticalOrSpecialHorizontal):
				return "0.5714f";
			case(CollectTypeEnum.Bomb):
				return "0.22f";
			case(CollectTypeEnum.Stone):
				return "0.21f";
			case(CollectTypeEnum.Rocket):
				return "0.3f";
			default:
				return "0";
			}
		}
	}
	
	
	/// <summary>
	/// Matches ColorNumbersHeight in every case except Rocket, which gives "0.2f" here against
	/// "0.3f" there.
	/// </summary>
	private string ColorNumbersWidth(GemColorEnum c, CollectTypeEnum t)
	{		
		if(t == CollectTypeEnum.Color)
		{
			return "0.2f";
		}
		else
		{
			switch (t) {
			case(CollectTypeEnum.SpecialSuper):
				return "0.19f";
			case(CollectTypeEnum.SpecialVertical):
				return "0.25f";
			case(CollectTypeEnum.SpecialHorizontal):
				return "0.25f";
			case(CollectTypeEnum.SpecialVerticalOrSpecialHorizontal):
				return "0.5714f";
			case(CollectTypeEnum.Bomb):
				return "0.22f";
			case(CollectTypeEnum.Stone):
				return "0.21f";
			case(CollectTypeEnum.Rocket):
				return "0.2f";
			default:
				return "0";
			}
		}
	}
    /// <summary>
    /// Moves half the weighted gap from the heavier goal list to the lighter one, so that both
    /// sides end up close to level. Example: collectCandy weighs 4 and collectCandy2 holds one
    /// Color goal of 10, so diff is 6. Three pieces leave collectCandy2, and three weight units (3
    /// if Color) are added round-robin to collectCandy, which gives 7 against 7.
    /// </summary>
    private void BalanceScale()
    {
        int sum1 = scaleFirstSum();

        int sum2 = scaleSecondSum();

        int diff = System.Math.Abs(sum1 - sum2);

        // Equal sums take the else branch with diff 0, so nothing is removed or added there.
        if (sum1 < sum2)
        {
            // Half of the gap, rounded down, is taken from the heavier side, starting at its first
            // goal and moving on to the next when one runs out.
            int removeNum = diff / 2;
            int removeCurrent = 0;

            // These running changes to totalSoFar are replaced by the recount at the end of the
            // method.
            totalSoFar -= removeNum;

            while (removeNum > 0)
            {
                // Partial removal converts weighted units to pieces by integer division. Example:
                // 5 bomb goals (weight 4) with removeNum 6 take 6 / 4 = 1 piece off, then
                // removeNum becomes 6 - 4 = 2 and the loop stops. The subtraction uses the weighted
                // amount, not the piece count.
                if (collectCandy2[removeCurrent].number * BalanceMult(collectCandy2[removeCurrent]) > removeNum)
                {
                    // Worked example: a Stone goal of 5 (weight 10) with removeNum 3 loses 3 / 2 =
                    // 1 piece, and removeNum % 2 leaves 1 that could not be taken.
                    collectCandy2[removeCurrent].number -= removeNum / BalanceMult(collectCandy2[removeCurrent]);
                    removeNum %= BalanceMult(collectCandy2[removeCurrent]);
                    break;
                }
                else
                {
                    // A goal that cannot cover the rest is emptied, and its whole weight counts as
                    // removed.
                    removeNum -= collectCandy2[removeCurrent].number * BalanceMult(collectCandy2[removeCurrent]);
                    collectCandy2[removeCurrent].number = 0;
                    removeCurrent = (removeCurrent + 1) % collectCandy2.Length;
                }
            }
            totalSoFar += removeNum;

            // The added side receives the rounded-up half. Example: diff 7 removes 3 and adds 7 -
            // 3 = 4.
            diff -= diff / 2;
            // Weight that could not be removed as whole pieces is added to the other side instead,
            // so the two sides still meet. Example: a removal of 6 from a Bomb goal takes 1 piece,
            // worth 4, and the leftover 2 is added here.
            diff += removeNum;


            int currentIndex = 0;

            totalSoFar += diff;

            // The loop stops once diff reaches zero or below, so a heavy goal can overshoot.
            // Example: diff 3 on a single Bomb goal adds 1 piece worth 4.
            while (diff > 0)
            {
                collectCandy[currentIndex].number++;
                diff -= BalanceMult(collectCandy[currentIndex]);
                currentIndex = (currentIndex + 1) % collectCandy.Length;
            }

        }
        else
        {
            // Mirror of the branch above, with the lists swapped: weight leaves collectCandy and
            // goes to collectCandy2. This branch also runs when the sums are equal.
            int removeNum = diff/2;
            int removeCurrent = 0;

            totalSoFar -= removeNum;

            while (removeNum > 0)
            {
                // Same partial-removal rule as above: whole pieces are taken by integer division,
                // and the remainder is carried in removeNum.
                if (collectCandy[removeCurrent].number * BalanceMult(collectCandy[removeCurrent]) > removeNum)
                {
                    collectCandy[removeCurrent].number -= removeNum / BalanceMult(collectCandy[removeCurrent]);
                    removeNum %= BalanceMult(collectCandy[removeCurrent]);
                    break;
                }
                else
                {
                    removeNum -= collectCandy[removeCurrent].number * BalanceMult(collectCandy[removeCurrent]);
                    collectCandy[removeCurrent].number = 0;
                    removeCurrent = (removeCurrent + 1) % collectCandy.Length;
                }
            }
            // Puts back into totalSoFar the part of the removal that could not be taken as whole
            // pieces.
            totalSoFar += removeNum;

            diff -= diff / 2;
            diff += removeNum;

            int currentIndex = 0;

            totalSoFar += diff;

            // In this direction each step also adds one piece and reduces diff by that goal's
            // weight. Example: diff 2 on one Stone goal adds 1 piece.
            while (diff > 0)
            {
                collectCandy2[currentIndex].number++;
                diff -= BalanceMult(collectCandy2[currentIndex]);
                currentIndex = (currentIndex + 1) % collectCandy2.Length;
            }
        }
        // Whatever the steps above left in totalSoFar, it ends here as the plain number of pieces
        // across both lists, with no weights.
        int newTotal = 0;

        for (int i = 0; i < collectCandy.Length; i++)
        {
            newTotal += collectCandy[i].number;
        }
        for (int i = 0; i < collectCandy2.Length; i++)
        {
            newTotal += collectCandy2[i].number;
        }
        totalSoFar = newTotal;

    }

    /// <summary>
    /// Returns true on any level that is not a balance level. On balance levels it returns false
    /// once the weighted sums are maxBalanceGap or more apart. Example: sums 12 and 7 with
    /// maxBalanceGap 5 give a gap of 5, so the result is false.
    /// </summary>
    private bool CheckBalance()
    {
        if (!LevelTypeContains(GameTypes.BalanceTime) && !LevelTypeContains(GameTypes.BalanceTurns))
        {
            return true;
        }

        int sum1 = scaleFirstSum();

        int sum2 = scaleSecondSum();

        

        // The gap is taken as an absolute value, so it does not matter which side is heavier.
        if (System.Math.Abs(sum1 - sum2) >= maxBalanceGap)
        {
            return false;
        }

        return true;
    }

	/// <summary>
	/// Counts one collected gem against the goals of the active level types, with no visual effect;
	/// CollectStuff does the same work and also animates and destroys the gem. It then refreshes
	/// the mission text and runs the win check once totalSoFar reaches zero or below.
	/// </summary>
	public void CollectStuff2(GemScript gem)
	{
        if (!endOfGame)
        {
            if (LevelTypeContains(GameTypes.CollectTime) || LevelTypeContains(GameTypes.CollectTurns))
            {

                // Every entry with pieces left is tested, so one gem can lower several entries and
                // totalSoFar more than once. Color goals match on color. Other goals match when
                // the name of the collect type contains the name of the gem type, so an entry
                // whose name joins two type names can match either of them.
                for (int i = 0; i < collectCandyRegular.Length; i++)
                {
                    if (collectCandyRegular[i].number > 0)
                    {
                        if (collectCandyRegular[i].tip == CollectTypeEnum.Color)
                        {
                            if (collectCandyRegular[i].boja == gem.tipLoptice.GemColor)
                            {
                                collectCandyRegular[i].number -= 1;

                                totalSoFar--;
                            }
                        }
                        else if (collectCandyRegular[i].tip.ToString().Contains(gem.tipLoptice.GemType.ToString()))
                        {
                            Debug.Log("iii");
                            collectCandyRegular[i].number -= 1;

                            totalSoFar--;
                        }

                    }
                }

            }
            // Rocket levels keep their goals in collectCandyRocket and use the same matching
            // rules.
            if (LevelTypeContains(GameTypes.RocketTime) || LevelTypeContains(GameTypes.RocketTurns))
            {

                for (int i = 0; i < collectCandyRocket.Length; i++)
                {
                    if (collectCandyRocket[i].number > 0)
                    {
                        if (collectCandyRocket[i].tip == CollectTypeEnum.Color)
                        {
                            if (collectCandyRocket[i].boja == gem.tipLoptice.GemColor)
                            {
                                collectCandyRocket[i].number -= 1;

                                totalSoFar--;
                            }
                        }
                        else if (collectCandyRocket[i].tip.ToString().Contains(gem.tipLoptice.GemType.ToString()))
                        {
                            Debug.Log("iii");
                            collectCandyRocket[i].number -= 1;

                            totalSoFar--;
                        }

                    }
                }

            }


            // On balance levels both lists are lowered, which changes the weighted sums; this
            // method does not call CheckBalance.
            if (LevelTypeContains(GameTypes.BalanceTime) || LevelTypeContains(GameTypes.BalanceTurns))
            {
                for (int i = 0; i < collectCandy.Length; i++)
                {
                    if (collectCandy[i].number > 0)
                    {
                        if (collectCandy[i].tip == CollectTypeEnum.Color)
                        {
                            if (collectCandy[i].boja == gem.tipLoptice.GemColor)
                            {
                                collectCandy[i].number -= 1;

                                totalSoFar--;
                            }
                        }
                        else if (collectCandy[i].tip.ToString().Contains(gem.tipLoptice.GemType.ToString()))
                        {
                            Debug.Log("iii");
                            collectCandy[i].number -= 1;

                            totalSoFar--;
                        }

                    }
                }
                for (int i = 0; i < collectCandy2.Length; i++)
                {
                    if (collectCandy2[i].number > 0)
                    {
                        if (collectCandy2[i].tip == CollectTypeEnum.Color)
                        {
                            if (collectCandy2[i].boja == gem.tipLoptice.GemColor)
                            {
                                collectCandy2[i].number -= 1;

                                totalSoFar--;
                            }
                        }
                        else if (collectCandy2[i].tip.ToString().Contains(gem.tipLoptice.GemType.ToString()))
                        {
                            Debug.Log("iii");
                            collectCandy2[i].number -= 1;

                            totalSoFar--;
                        }

                    }
                }
            }

            SetMissionText();
            // endOfGame is checked again here, so the win check runs only while the game is still
            // going.
            if (totalSoFar <= 0 && !endOfGame)
            {
                ProveriPobedu();
            }
        }
	}

	/// <summary>
	/// Counts one collected gem against the goals of the active level types, the same way as
	/// CollectStuff2. A matching gem's first child is also detached and flown to the counter by the
	/// BEZI coroutine, and the gem is destroyed when it matches a color goal.
	/// </summary>
	public void CollectStuff(GemScript gem)
	{	
        if (!endOfGame)
        {
            if (LevelTypeContains(GameTypes.CollectTurns) || LevelTypeContains(GameTypes.CollectTime))
            {

                for (int i = 0; i < collectCandyRegular.Length; i++)
                {
                    if (collectCandyRegular[i].number > 0)
                    {
                        if (collectCandyRegular[i].tip == CollectTypeEnum.Color)
                        {
                            if (collectCandyRegular[i].boja == gem.tipLoptice.GemColor)
                            {							
                                Transform anim;							
                                // The child animation is stopped, drawn at sorting order 2, reset
                                // to unit scale and unparented, so it outlives the gem and flies
                                // alone.
                                if (gem.transform.childCount > 0)
                                {
                                    anim = gem.transform.GetChild(0);
                                    anim.GetComponent<Animation>().Stop();
                                    anim.gameObject.SpriteRenderer().sortingOrder = 2;
                                    anim.localScale = Vector3.one;
                                    anim.parent = null;
                                    StartCoroutine("BEZI", anim);

                                }
                                // Unity runs Destroy at the end of the frame, so the later loops
                                // in this call can still read gem.tipLoptice.
                                Destroy(gem.gameObject);

                                collectCandyRegular[i].number -= 1;

                                totalSoFar--;
                            }
                        }
                        else if (collectCandyRegular[i].tip.ToString().Contains(gem.tipLoptice.GemType.ToString()))
                        {						
                            Transform anim;
                            // Type matches do not destroy the gem, and a Bomb gem's child is never
                            // flown.
                            if (gem.tipLoptice.gemType != GemTypeEnum.Bomb && gem.transform.childCount > 0)
                            {
                                anim = gem.transform.GetChild(0);
                                anim.parent = null;
                                anim.GetComponent<Animation>().Stop();
                                anim.gameObject.SpriteRenderer().sortingOrder = 2;
                                anim.localScale = Vector3.one;
                                anim.parent = null;
                                StartCoroutine("BEZI", anim);
                            }

                            collectCandyRegular[i].number -= 1;

                            totalSoFar--;
                        }

                    }
                }
            }

            // Same handling as the regular goals, applied to collectCandyRocket on rocket levels.
            if (LevelTypeContains(GameTypes.RocketTime) || LevelTypeContains(GameTypes.RocketTurns))
            {
                for (int i = 0; i < collectCandyRocket.Length; i++)
                {
                    if (collectCandyRocket[i].number > 0)
                    {
                        if (collectCandyRocket[i].tip == CollectTypeEnum.Color)
                        {
                            if (collectCandyRocket[i].boja == gem.tipLoptice.GemColor)
                            {							
                                Transform anim;							
                                if (gem.transform.childCount > 0)
                                {
                                    anim = gem.transform.GetChild(0);
                                    anim.GetComponent<Animation>().Stop();
                                    anim.gameObject.SpriteRenderer().sortingOrder = 2;
                                    anim.localScale = Vector3.one;
                                    anim.parent = null;
                                    StartCoroutine("BEZI", anim);

                                }
                                Destroy(gem.gameObject);

                                collectCandyRocket[i].number -= 1;

                                totalSoFar--;
                            }
                        }
                        else if (collectCandyRocket[i].tip.ToString().Contains(gem.tipLoptice.GemType.ToString()))
                        {						
                            Transform anim;
                            if (gem.tipLoptice.gemType != GemTypeEnum.Bomb && gem.transform.childCount > 0)
                            {
                                anim = gem.transform.GetChild(0);
                                anim.parent = null;
                                anim.GetComponent<Animation>().Stop();
                                anim.gameObject.SpriteRenderer().sortingOrder = 2;
                                anim.localScale = Vector3.one;
                                anim.parent = null;
                                StartCoroutine("BEZI", anim);
                            }

                            collectCandyRocket[i].number -= 1;

                            totalSoFar--;
                        }

                    }
                }
            }

            // Balance levels repeat the same handling for collectCandy and then for collectCandy2.
            if (LevelTypeContains(GameTypes.BalanceTime) || LevelTypeContains(GameTypes.BalanceTurns))
            {
                for (int i = 0; i < collectCandy.Length; i++)
                {
                    if (collectCandy[i].number > 0)
                    {
                        if (collectCandy[i].tip == CollectTypeEnum.Color)
                        {
                            if (collectCandy[i].boja == gem.tipLoptice.GemColor)
                            {							
                                Transform anim;							
                                if (gem.transform.childCount > 0)
                                {
                                    anim = gem.transform.GetChild(0);
                                    anim.GetComponent<Animation>().Stop();
                                    anim.gameObject.SpriteRenderer().sortingOrder = 2;
                                    anim.localScale = Vector3.one;
                                    anim.parent = null;
                                    StartCoroutine("BEZI", anim);

                                }
                                Destroy(gem.gameObject);

                                collectCandy[i].number -= 1;

                                totalSoFar--;
                            }
                        }
                        else if (collectCandy[i].tip.ToString().Contains(gem.tipLoptice.GemType.ToString()))
                        {						
                            Transform anim;
                            if (gem.tipLoptice.gemType != GemTypeEnum.Bomb && gem.transform.childCount > 0)
                            {
                                anim = gem.transform.GetChild(0);
                                anim.parent = null;
                                anim.GetComponent<Animation>().Stop();
                                anim.gameObject.SpriteRenderer().sortingOrder = 2;
                                anim.localScale = Vector3.one;
                                anim.parent = null;
                                StartCoroutine("BEZI", anim);
                            }

                            collectCandy[i].number -= 1;

                            totalSoFar--;
                        }
                    }
                }
                for (int i = 0; i < collectCandy2.Length; i++)
                {
                    if (collectCandy2[i].number > 0)
                    {
                        if (collectCandy2[i].tip == CollectTypeEnum.Color)
                        {
                            if (collectCandy2[i].boja == gem.tipLoptice.GemColor)
                            {												
                                Transform anim;

                                if (gem.transform.childCount > 0)
                                {
                                    anim = gem.transform.GetChild(0);
                                    // Because Destroy is deferred until the end of the frame,
                                    // unparenting the child a few lines below still keeps it from
                                    // being destroyed along with the gem.
                                    Destroy(gem.gameObject);
                                    anim.GetComponent<Animation>().Stop();
                                    anim.gameObject.SpriteRenderer().sortingOrder = 2;
                                    anim.localScale = Vector3.one;
                                    anim.parent = null;
                                    StartCoroutine("BEZI", anim);
                                }
                                else
                                {
                                    Destroy(gem.gameObject);
                                }


                                collectCandy2[i].number -= 1;

                                totalSoFar--;
                            }
                        }
                        else if (collectCandy2[i].tip.ToString().Contains(gem.tipLoptice.GemType.ToString()))
                        {						
                            Transform anim;
                            if (gem.tipLoptice.gemType != GemTypeEnum.Bomb && gem.transform.childCount > 0)
                            {
                                anim = gem.transform.GetChild(0);
                                anim.parent = null;
                                anim.GetComponent<Animation>().Stop();
                                anim.gameObject.SpriteRenderer().sortingOrder = 2;
                                anim.localScale = Vector3.one;
                                anim.parent = null;
                                StartCoroutine("BEZI", anim);
                            }

                            collectCandy2[i].number -= 1;

                            totalSoFar--;
                        }

                    }
                }
            }


            // The text is refreshed even when no goal matched this gem.
            SetMissionText();

            if (totalSoFar <= 0 && !endOfGame)
            {
                ProveriPobedu();
            }

        }
	}
	/// <summary>
	/// Flies a detached gem animation to the fixed point (4, 13, 14) at 30 units per second. It
	/// then fires the counter's particle and animation, schedules DodajUTeglu and destroys the
	/// object. Example: a start 10 units away arrives after about a third of a second.
	/// </summary>
	IEnumerator BEZI(Transform anim)
	{
		anim.localScale = Vector3.one;
		Vector3 pozicija = new Vector3 (4f, 13f, 14f);
		// MoveTowards lands exactly on the target once the remaining distance is within one step,
		// so the exact comparison does end the loop.
		while(pozicija != anim.position)
		{
			anim.position = Vector3.MoveTowards(anim.position, new Vector3(4f, 13f, 14f), 30 * Time.deltaTime); 
			yield return new WaitForEndOfFrame();
		}
		// The code expects malecakBroji to have a particle system on its first child and an
		// animator on the first child of its second child.
		malecakBroji.transform.GetChild (0).GetComponent<ParticleSystem> ().Emit (1);
		malecakBroji.transform.GetChild (1).GetChild (0).gameObject.Animator ().Play ("Malecki sutira");
		// Invoke runs DodajUTeglu on this component 1.35 seconds later, independently of this
		// coroutine; it runs once for each flown gem.
		Invoke ("DodajUTeglu", 1.35f);
		while(anim.localScale == Vector3.zero)
		{
			anim.localScale -= Vector3.one * 0.1f;
			yield return new WaitForEndOfFrame();
		}
		// The flown object is destroyed when the coroutine finishes.
		Destroy (anim.gameObject);
	}

	/// <summary>
	/// Weighted size of collectCandy: Color counts 1, Stone 2, SpecialVertical and
	/// SpecialHorizontal 3, Bomb 4, SpecialSuper 5 and Rocket 2. Other types add nothing. Example:
	/// 3 Color plus 2 Bomb gives 3 + 8 = 11.
	/// </summary>
	private int scaleFirstSum()
	{
		int sum1 = 0;

		for (int i = 0; i < collectCandy.Length; i++)
		{
			if(collectCandy[i].tip ==  CollectTypeEnum.Color)
			{
				sum1 += collectCandy[i].number;
			}
			if(collectCandy[i].tip == CollectTypeEnum.Stone)
			{	
				sum1 += collectCandy[i].number * 2;				
			}
			if(collectCandy[i].tip == CollectTypeEnum.SpecialVertical)
			{				
				sum1 +=  collectCandy[i].number * 3;
			}			
			if(collectCandy[i].tip == CollectTypeEnum.SpecialHorizontal)
			{				
				sum1 += collectCandy[i].number * 3;
			}		
			
			if(collectCandy[i].tip == CollectTypeEnum.Bomb)
			{				
				sum1 += collectCandy[i].number * 4;
			}
			
			if(collectCandy[i].tip == CollectTypeEnum.SpecialSuper)
			{				
				sum1 += collectCandy[i].number * 5;
			}	

			if(collectCandy[i].tip == CollectTypeEnum.Rocket)
			{				
				sum1 += collectCandy[i].number * 2;
			}	
		}
		return sum1;
	}

	/// <summary>
	/// Same weighting as scaleFirstSum, applied to collectCandy2; BalanceScale and CheckBalance
	/// compare the two results.
	/// </summary>
	private int scaleSecondSum()
	{
		int sum2 = 0;
		
		for (int i = 0; i < collectCandy2.Length; i++)
		{
			if(collectCandy2[i].tip ==  CollectTypeEnum.Color)
			{
				sum2 += collectCandy2[i].number;
			}
			if(collectCandy2[i].tip == CollectTypeEnum.Stone)
			{				
				sum2 += collectCandy2[i].number * 2;
			}
			if(collectCandy2[i].tip == CollectTypeEnum.SpecialVertical)
			{				
				sum2 +=  collectCandy2[i].number * 3;
			}			
			if(collectCandy2[i].tip == CollectTypeEnum.SpecialHorizontal)
			{				
				sum2 += collectCandy2[i].number * 3;
			}			
			
			if(collectCandy2[i].tip == CollectTypeEnum.Bomb)
			{				
				sum2 += collectCandy2[i].number * 4;
			}
			
			if(collectCandy2[i].tip == CollectTypeEnum.SpecialSuper)
			{				
				sum2 += collectCandy2[i].number * 5;
			}
			if(collectCandy2[i].tip == CollectTypeEnum.Rocket)
			{				
				sum2 += collectCandy2[i].number * 2;
			}	
		}
		return sum2;
	}
	
	/// <summary>
	/// Weight of one piece of a goal, matching the factors in the two sum methods. An unlisted type
	/// gets 1 here, although the sums count it as 0.
	/// </summary>
	private int BalanceMult(CandyForCollecting d)
	{
		int sum = 1;
		if (d.tip == CollectTypeEnum.Color)
		{
			sum = 1;
		}
		if (d.tip == CollectTypeEnum.Stone)
		{
			sum = 2;
		}
		if (d.tip == CollectTypeEnum.SpecialVertical)
		{
			sum = 3;
		}
		if (d.tip == CollectTypeEnum.SpecialHorizontal)
		{
			sum = 3;
		}

		if (d.tip == CollectTypeEnum.Bomb)
		{
			sum = 4;
		}

		if (d.tip == CollectTypeEnum.SpecialSuper)
		{
			sum = 5;
		}
		if (d.tip == CollectTypeEnum.Rocket)
		{
			sum = 2;
		}
		
		return sum;
	}

}
