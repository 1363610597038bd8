using UnityEngine;

/// <summary>
/// Made once from Resources by the start screen and kept across scenes (the level looks it up by
/// name before reporting); sends the game's events to Flurry.
/// </summary>
public class AnalyticsManager : MonoBehaviour {

	void Awake () {
		name = "AnalyticsManager";
		DontDestroyOnLoad(gameObject);
	}

	public static void LevelPassed(int world, int level, int passed, int score, int left, bool timeMission)
	{
		ZenvirixBinding.FlurryAnalyticsEvent("LevelPassed", new string[] { "World", "Level", "Passed", "Score", timeMission ? "SecondsLeft" : "MovesLeft" }, new string[] { world.ToString(), level.ToString(), passed.ToString(), score.ToString(), left.ToString() });
	}

	public static void LevelFailed(int world, int level)
	{
		ZenvirixBinding.FlurryAnalyticsEvent("LevelFailed", new string[] { "World", "Level" }, new string[] { world.ToString(), level.ToString() });
	}

	public static void NewStar(int world, int level, int star)
	{
		ZenvirixBinding.FlurryAnalyticsEvent("NewStar", new string[] { "World", "Level", "Star" }, new string[] { world.ToString(), level.ToString(), star.ToString() });
	}

	public static void KupioMoc(int world, int level, string moc)
	{
		ZenvirixBinding.FlurryAnalyticsEvent("KupioMoc", new string[] { "World", "Level", "Moc" }, new string[] { world.ToString(), level.ToString(), moc });
	}

	public static void PlanetBuy(int planet)
	{
		ZenvirixBinding.FlurryAnalyticsEvent("PlanetBuy", new string[] { "Planet" }, new string[] { planet.ToString() });
	}
}
