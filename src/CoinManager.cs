using UnityEngine;

/// <summary>
/// The player's coin balance, kept across runs under the PlayerPrefs key "coins" (300 for a new
/// player, as ServerManager sets after a reset). AddCoins and ReduceCoins also send the change to
/// the server; the NoServer and Set forms are for balances that already came from it.
/// </summary>
public static class CoinManager
{
	public static int coins
	{
		get { return PlayerPrefs.GetInt("coins", 300); }
		set { PlayerPrefs.SetInt("coins", value); PlayerPrefs.Save(); }
	}

	public static void AddCoins(int amount)
	{
		coins += amount;
		ServerManager.activeObject.AddCoins(amount);
	}

	public static void AddCoinsNoServer(int amount)
	{
		coins += amount;
	}

	public static bool ReduceCoins(int amount)
	{
		if (coins < amount)
			return false;
		AddCoins(-amount);
		return true;
	}

	public static void SetCoins(int amount, bool toServer)
	{
		if (toServer)
			ServerManager.activeObject.AddCoins(amount - coins);
		coins = amount;
	}

	public static void SetCoins(string amount)
	{
		SetCoins(int.Parse(amount), false);
	}
}
