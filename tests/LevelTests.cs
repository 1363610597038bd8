using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// A level, played from the Player as a user would.
public class LevelTests
{
	[Fact]
	public void LevelStartsWithTheTablesBoardAndNoLine()
	{
		Board.FirstLevel();
		var g = Board.G;
		Assert.Equal(new[] { 9, 9 }, new[] { g.brojKolona, g.brojVrsta });
		Assert.Equal(81, g.glavnaMatrica.Cast<GemScript>().Count(gem => gem != null));
		Assert.False(Board.HasLine(Board.Colors()));
		// The first level is the tutorial: ten moves, its text in place of the goal.
		Assert.Equal("10", Game.Text("movesText"));
		Assert.Equal("0", Game.Text("scoreText"));
		Assert.Equal(LanguageManager.tutorialText, Game.Text("timeText"));
	}

	[Fact]
	public void SwapMakesALineOrGoesBack()
	{
		Board.FirstLevel();
		var before = Board.Colors();
		var (x, y, x2, y2) = Board.FindSwap(c => !Board.HasLine(c));
		Board.Swap(x, y, x2, y2);
		Assert.Equal(before, Board.Colors());
		Assert.Equal("10", Game.Text("movesText"));

		(x, y, x2, y2) = Board.FindSwap(Board.HasLine);
		Board.Swap(x, y, x2, y2);
		Assert.True(int.Parse(Game.Text("scoreText")) >= 30);
		Assert.Equal("9", Game.Text("movesText"));
		Assert.Equal(81, Board.G.glavnaMatrica.Cast<GemScript>().Count(gem => gem != null && !gem.markedForDestroy));
		Assert.False(Board.HasLine(Board.Colors()));
	}

	[Fact]
	public void FourFiveAndLMakeSpecialsAndEachClearsItsPart()
	{
		Board.Level(1);
		// A line of four, of five, and an L, each closed by a gem dropped into (2, 0).
		Assert.Equal(GemTypeEnum.SpecialVertical, Board.Made((0, 0), (1, 0), (3, 0), (2, 1)));
		Assert.Equal(GemTypeEnum.SpecialSuper, Board.Made((0, 0), (1, 0), (3, 0), (4, 0), (2, 1)));
		Assert.Equal(GemTypeEnum.Bomb, Board.Made((0, 0), (1, 0), (2, 1), (2, 2), (3, 0)));

		// A striped gem in a line clears its row or column, a bomb the cells around it, a super
		// gem swapped with a gem every gem of that colour.
		Assert.All(Board.Fired(GemTypeEnum.SpecialHorizontal, 2, 1, (x, y, c) => y == 0), g => Assert.True(g == null));
		Assert.All(Board.Fired(GemTypeEnum.SpecialVertical, 2, 1, (x, y, c) => x == 2), g => Assert.True(g == null));
		Assert.All(Board.Fired(GemTypeEnum.Bomb, 2, 6, (x, y, c) => Math.Abs(x - 2) <= 1 && Math.Abs(y - 5) <= 1), g => Assert.True(g == null));
		Assert.All(Board.Fired(GemTypeEnum.SpecialSuper, 4, 4, (x, y, c) => c == 4), g => Assert.True(g == null));
	}

	[Theory]
	[InlineData("ScoreInTurns")]
	[InlineData("ScoreInTime")]
	[InlineData("CollectInTurns")]
	[InlineData("CollectInTime")]
	[InlineData("RocketInTurns")]
	[InlineData("RocketInTime")]
	[InlineData("BalanceInTurns")]
	[InlineData("BalanceInTime")]
	[InlineData("BringDownInTurns")]
	[InlineData("BringDownInTime")]
	[InlineData("JellyInTurns")]
	[InlineData("JellyInTime")]
	[InlineData("DigInTurns")]
	[InlineData("DigInTime")]
	public void EachGoalIsCountedOnScreenAndReachingItWins(string goal)
	{
		Board.Level(Board.LevelOf(goal), 1000);
		string start = Game.Text("timeText");
		for (int i = 0; i < 40 && !InGameManager.endOfGame; i++)
			Board.PlayBest();
		Assert.True(Board.G.win);
		string end = Game.Text("timeText");
		var left = System.Text.RegularExpressions.Regex.Matches(end, @"(\d+)<quad").Select(m => m.Groups[1].Value).ToArray();
		if (goal.StartsWith("Score"))
			Assert.True(int.Parse(Game.Text("scoreText")) >= int.Parse(start.Split('\n')[0]));
		else if (goal.StartsWith("Dig"))
			Assert.Equal(("0/1", "1/1"), (start.Split('\n')[0], end.Split('\n')[0]));
		else
			Assert.True(left.Length > 0 && left.All(n => n == "0") && start != end, start + " -> " + end);
		// A time level counts its seconds down.
		if (goal.EndsWith("Time"))
			Assert.True(string.CompareOrdinal(end.Split('\n').Last(), start.Split('\n').Last()) < 0, start + " -> " + end);
	}

	[Fact]
	public void WinShowsThePassScreenAndSavesTheProgress()
	{
		Board.FirstLevel(online: true);
		// The tutorial is won when its ten moves are played.
		while (!InGameManager.endOfGame)
			Board.PlayBest();
		Board.PassScreen();
		int score = InGameManager.score;
		Assert.Equal(LanguageManager.ScoreInlineText + " " + score, Game.Text("ScorePass"));
		Assert.Equal((score.ToString(), "1"), (Game.Text("HighScorePass"), Game.Text("LEVELPass")));
		Assert.Equal((1, score, 0), (PlayerPrefs.GetInt("world1star1"), PlayerPrefs.GetInt("HighScoreW1L1"), PlayerPrefs.GetInt("world1star2", -1)));
		var progress = Game.Web.State.Progress[PlayerPrefs.GetString("FbId")];
		Assert.Equal((1, score), (progress[1].Stars, progress[1].Score));
		Assert.Equal(0, progress[2].Stars);
	}

	[Fact]
	public void OutOfMovesOrTimeFailsAndContinueBuysMore()
	{
		// Plays the top rows, which never reach the stones to dig.
		Board.Level(Board.LevelOf("DigInTurns"), 100);
		while (!InGameManager.endOfGame)
			Board.PlayBest((x, y, c) => y);
		Game.Run("wait 3");
		Assert.False(Board.G.win);
		Assert.Equal((LanguageManager.outOfMovesText, LanguageManager.ScoreInlineText + " " + InGameManager.score, "7"),
			(Game.Text("outOfMovesText"), Game.Text("ScoreFail"), Game.Text("LEVELFail")));
		Game.Run("click ContinueButton", "wait 1");
		Assert.Equal((0, "5", false), (CoinManager.coins, Game.Text("movesText"), InGameManager.endOfGame));
		while (!InGameManager.endOfGame)
			Board.PlayBest((x, y, c) => y);
		// Short of coins, Continue opens the shop; End costs a life.
		Game.Run("wait 3", "click ContinueButton", "wait 1");
		Assert.True(Game.Get<Animator>("inAppScreen").GetCurrentAnimatorStateInfo(0).IsName("Inapp izlazi"));
		Game.Run("click EndButton", "wait 1");
		Assert.Equal(4, LifeManager.lifeLeft);

		// The clock starts at the first touch.
		Board.Level(Board.LevelOf("CollectInTime"), 100);
		Game.Run("press 4 4", "release 4 4", "wait 98");
		Assert.Equal(LanguageManager.outOfTimeText, Game.Text("outOfMovesText"));
		Game.Run("click ContinueButton", "wait 3");
		Assert.Matches(@"00:1\d$", Game.Text("timeText"));
		Game.Run("wait 20");
		Assert.True(InGameManager.endOfGame && !Board.G.win);
	}

	[Fact]
	public void PowerUpsWorkAndTakeTheirCoins()
	{
		Board.Level(1, 360);
		var before = Board.Colors();
		Game.Run("click HolderShuffle/ShuffleButton", "wait 3");
		Assert.Equal(310, CoinManager.coins);
		Assert.NotEqual(before, Board.Colors());

		var gem = Board.G.glavnaMatrica[4, 4];
		Game.Run("click HolderKill/KillOneButton", "press 4 4", "release 4 4", "wait 3");
		Assert.Equal(110, CoinManager.coins);
		Assert.True(gem == null);

		int supers() => Board.G.glavnaMatrica.Cast<GemScript>().Count(g => g != null && g.tipLoptice.GemType == GemTypeEnum.SpecialSuper);
		Assert.Equal(0, supers());
		Game.Run("click HolderMake/MakeButton", "wait 3");
		Assert.Equal((0, 1), (CoinManager.coins, supers()));

		// Short of coins, the shop opens.
		Game.Run("click HolderKill/KillOneButton", "wait 1");
		Assert.True(Game.Get<Animator>("inAppScreen").GetCurrentAnimatorStateInfo(0).IsName("Inapp izlazi"));
		Assert.Equal(0, CoinManager.coins);
	}

	[Fact]
	public void WithNoMoveLeftTheBoardShufflesItself()
	{
		Board.Level(1);
		var (x, y, x2, y2) = Board.FindSwap(Board.HasLine);
		Game.Run($"press {x} {y}", $"move {x2} {y2}", $"release {x2} {y2}");
		// The board that falls in after the line is painted with no move left.
		for (int i = 0; i < 100 && !Board.G.shuffling; i++)
		{
			Board.Paint();
			Game.Run("wait 0.05");
		}
		Assert.True(Board.G.shuffling);
		Game.Run("wait 3");
		Assert.False(Board.G.shuffling);
		// A move again (FindSwap throws when there is none).
		Board.FindSwap(Board.HasLine);
	}

	[Fact]
	public void PauseResumeRestartAndMenu()
	{
		Board.Level(1);
		Board.PlayBest();
		Game.Run("click ButtonPause", "wait 1");
		Assert.True(InGameManager.paused);
		// Paused, a swap does nothing.
		var before = Board.Colors();
		var (x, y, x2, y2) = Board.FindSwap(Board.HasLine);
		Board.Swap(x, y, x2, y2);
		Assert.Equal(before, Board.Colors());
		Game.Run("click Interfejs Gameplay_pauza/ButtonCancel", "wait 1");
		Assert.False(InGameManager.paused);
		Game.Run("key Escape", "wait 1");
		Assert.True(InGameManager.paused);
		Game.Run("key Escape", "wait 1");
		Assert.False(InGameManager.paused);

		// Restart mid-level: a new board, the table's moves, a life taken.
		var gem = Board.G.glavnaMatrica[0, 0];
		Game.Run("click ButtonPause", "wait 1", "click Interfejs Gameplay_pauza/ButtonRestart", "wait 4");
		Assert.Equal((4, "0", "25"), (LifeManager.lifeLeft, Game.Text("scoreText"), Game.Text("movesText")));
		Assert.True(gem == null);
		Assert.Equal(81, Board.G.glavnaMatrica.Cast<GemScript>().Count(g => g != null));
		Assert.True(InGameManager.potezDozvoljen);

		Game.Run("click ButtonPause", "wait 1", "click Interfejs Gameplay_pauza/ButtonMenu", "wait 6");
		Assert.Equal(("MAPA scena", 3), (Application.loadedLevelName, LifeManager.lifeLeft));

		// Restart on the last life opens the out-of-lives screen; a heart bought there restarts
		// the level.
		Board.Level(1, 100);
		for (int i = 0; i < 4; i++) Game.Find("LifeManager").SendMessage("ReduceLife");
		Game.Run("click ButtonPause", "wait 1", "click Interfejs Gameplay_pauza/ButtonRestart", "wait 2");
		Assert.Equal(0, LifeManager.lifeLeft);
		Game.Run("click addLife", "wait 1", "click buyLife", "wait 4");
		Assert.Equal(("GameScene", 1, 100 - LifeManager.lifePrice), (Application.loadedLevelName, LifeManager.lifeLeft, CoinManager.coins));

		// A bring-down level restarted brings down the table's count again, no more.
		Board.Level(Board.LevelOf("BringDownInTurns"));
		Game.Run("click ButtonPause", "wait 1", "click Interfejs Gameplay_pauza/ButtonRestart", "wait 4");
		Assert.Equal(Board.G.bringDownNumber, Board.G.bringDownNumberToSpawn + Board.G.bringDownOnScreen);
	}

	[Fact]
	public void NextLoadsTheNextLevelAndNextStarReplaysForAStarMore()
	{
		// Level 1 won once already, played again for its second star.
		void WinAndClick(string button)
		{
			Board.Level(1, stars: 1);
			Assert.Equal(2, InGameManager.startStars);
			while (!InGameManager.endOfGame)
				Board.PlayBest();
			Board.PassScreen();
			Assert.Equal(2, PlayerPrefs.GetInt("world1star1"));
			// The curtain ("Intro Prelaz") closes and the scene loads again.
			Game.Run("click Interfejs Gameplay_Kraj win/" + button, "wait 6");
		}
		WinAndClick("ButtonNext");
		Assert.Equal(("GameScene", 2), (Application.loadedLevelName, InGameManager.LoadLevel));
		Assert.True(InGameManager.potezDozvoljen);

		WinAndClick("ButtonNextStar");
		Assert.Equal((1, 3), (InGameManager.LoadLevel, InGameManager.startStars));
		Assert.Equal("5000", Game.Text("timeText"));
	}
}

/// Reaching a level and reading and playing its board.
static class Board
{
	public static InGameManager G => Game.Get<InGameManager>("_Root_");

	/// A new user: the language list, the start screen (signing in to Facebook there when
	/// online), world 1, level 1.
	public static void FirstLevel(bool online = false)
	{
		Game.Start(online);
		Game.Run("wait 2", "click _en", "wait 1");
		if (online) Game.Run("click ButtonFBLogin", "wait 4");
		Game.Run("click ButtonPlay", "wait 3", "click Mapa Svetovi_1", "wait 2", "click nivo1", "wait 1", "click ButtonPlay", "wait 4");
	}

	/// Level N of world 1 as the map opens it (it sets the level and loads the scene), for a user
	/// who has passed its tutorial and has that many stars on it.
	public static void Level(int level, int coins = 0, int stars = 0)
	{
		Game.Start();
		Game.Run("wait 2", "click _en", "wait 1", "click ButtonPlay", "wait 3");
		PlayerPrefs.SetInt("tutorijalNivo" + level, 1);
		PlayerPrefs.SetInt("world1star" + level, stars);
		// Stars won already: the world's further stars are open to play.
		if (stars > 0) PlayerPrefs.SetInt("world1UnlockedMoreStars", 1);
		CoinManager.SetCoins(coins, false);
		InGameManager.LoadWorld = 1;
		InGameManager.LoadLevel = level;
		Application.LoadLevel("GameScene");
		Game.Run("wait 4");
	}

	/// The board painted in five colours, (x + 2y) % 5, which holds no line and no move, and the
	/// given cells in a sixth, pink.
	public static void Paint(params (int x, int y)[] cells)
	{
		var g = G;
		for (int x = 0; x < g.brojKolona; x++)
			for (int y = 0; y < g.brojVrsta; y++)
				g.glavnaMatrica[x, y]?.OfarbajSe(cells.Contains((x, y)) ? (int)GemColorEnum.Pink : (x + 2 * y) % 5, GemTypeEnum.Regular);
	}

	/// Paints the cells and drops the last one into (2, 0); returns what stands there then.
	public static GemTypeEnum Made(params (int x, int y)[] cells)
	{
		Paint(cells);
		var (x, y) = cells.Last();
		Swap(x, y, 2, 0);
		return G.glavnaMatrica[2, 0].tipLoptice.GemType;
	}

	/// A special at (x, y) in a painted board of a new points level: swapped down into a line of
	/// pink (or, a super gem, with the gem above it). Returns the gems that stood where the
	/// test holds, after.
	public static GemScript[] Fired(GemTypeEnum type, int x, int y, Func<int, int, int, bool> where)
	{
		Level(1);
		Paint((x - 2, y - 1), (x - 1, y - 1));
		G.glavnaMatrica[x, y].OfarbajSe((int)(type == GemTypeEnum.SpecialSuper ? GemColorEnum.White : GemColorEnum.Pink), type);
		int y2 = type == GemTypeEnum.SpecialSuper ? y + 1 : y - 1;
		var hit = new System.Collections.Generic.List<GemScript>();
		var c = Colors();
		for (int i = 0; i < 9; i++)
			for (int j = 0; j < 9; j++)
				if (where(i, j, c[i, j]) && (i, j) != (x, y) && (i, j) != (x, y2))
					hit.Add(G.glavnaMatrica[i, j]);
		Swap(x, y, x, y2, 6);
		return hit.ToArray();
	}

	/// Waits for the pass screen: the specials left on the board go off first.
	public static void PassScreen()
	{
		for (int i = 0; i < 60 && Game.Text("ScorePass") == ""; i++)
			Game.Run("wait 2");
	}

	/// Colour a cell, -1 where no gem or no colour (a stone, a super gem) stands.
	public static int[,] Colors()
	{
		var g = G;
		var c = new int[g.brojKolona, g.brojVrsta];
		for (int x = 0; x < g.brojKolona; x++)
			for (int y = 0; y < g.brojVrsta; y++)
				c[x, y] = g.glavnaMatrica[x, y] == null || g.glavnaMatrica[x, y].tipLoptice.GemColor >= GemColorEnum.White ? -1 : (int)g.glavnaMatrica[x, y].tipLoptice.GemColor;
		return c;
	}

	/// The cells that stand in a line of three or more.
	public static System.Collections.Generic.HashSet<(int x, int y)> Lines(int[,] c)
	{
		var set = new System.Collections.Generic.HashSet<(int, int)>();
		int w = c.GetLength(0), h = c.GetLength(1);
		for (int x = 0; x < w; x++)
			for (int y = 0; y < h; y++)
				for (int k = 0; k < 2; k++)
				{
					int dx = 1 - k, dy = k;
					if (c[x, y] >= 0 && x + 2 * dx < w && y + 2 * dy < h && c[x + dx, y + dy] == c[x, y] && c[x + 2 * dx, y + 2 * dy] == c[x, y])
						for (int i = 0; i < 3; i++) set.Add((x + i * dx, y + i * dy));
				}
		return set;
	}

	public static bool HasLine(int[,] c) => Lines(c).Count > 0;

	/// Plays the swap whose lines are worth most for the level's goal: jelly cells, or cells near
	/// them, on a jelly level; on a balance level the colours of the pan that still wants more,
	/// never those of the other; else the lowest rows.
	public static void PlayBest(Func<int, int, int, int> worth = null)
	{
		for (int i = 0; i < 20 && !InGameManager.potezDozvoljen; i++)
			Game.Run("wait 0.5");
		var g = G;
		var c = Colors();
		var cells = Enumerable.Range(0, g.brojKolona * g.brojVrsta).Select(i => (x: i / g.brojVrsta, y: i % g.brojVrsta));
		var jelly = cells.Where(p => g.jellyMatrica != null && g.jellyMatrica[p.x, p.y] != null).ToList();
		var (more, less) = g.collectCandy.Sum(k => k.number) >= g.collectCandy2.Sum(k => k.number) ? (g.collectCandy, g.collectCandy2) : (g.collectCandy2, g.collectCandy);
		int Worth(int x, int y, int colour) =>
			worth != null ? worth(x, y, colour) :
			jelly.Count > 0 ? (jelly.Contains((x, y)) ? 100 : -jelly.Min(p => Math.Abs(p.x - x) + Math.Abs(p.y - y))) :
			g.collectCandy2.Length > 0 ? (more.Any(k => (int)k.boja == colour && k.number > 0) ? 10 + y : less.Any(k => (int)k.boja == colour) ? -30 : y) :
			10 - y;
		// A piece to bring down that waits on the last gem under it: the sniper takes that gem.
		var stuck = cells.Where(p => p.y == 1 && g.glavnaMatrica[p.x, 1] != null && g.glavnaMatrica[p.x, 1].tipLoptice.GemType == GemTypeEnum.DropDown).ToList();
		if (stuck.Count > 0 && CoinManager.coins >= 200)
		{
			Game.Run("click HolderKill/KillOneButton", $"press {stuck[0].x} 0", $"release {stuck[0].x} 0", "wait 3");
			return;
		}
		int best = int.MinValue;
		(int, int, int, int) move = default;
		for (int x = 0; x < g.brojKolona; x++)
			for (int y = 0; y < g.brojVrsta; y++)
				foreach (var (x2, y2) in new[] { (x + 1, y), (x, y + 1) })
				{
					if (x2 >= g.brojKolona || y2 >= g.brojVrsta || c[x, y] < 0 || c[x2, y2] < 0 || !g.glavnaMatrica[x, y].tipLoptice.Movable() || !g.glavnaMatrica[x2, y2].tipLoptice.Movable()) continue;
					(c[x, y], c[x2, y2]) = (c[x2, y2], c[x, y]);
					var lines = Lines(c);
					int sum = lines.Sum(p => Worth(p.x, p.y, c[p.x, p.y]));
					(c[x, y], c[x2, y2]) = (c[x2, y2], c[x, y]);
					if (lines.Count > 0 && sum > best) (best, move) = (sum, (x, y, x2, y2));
				}
		Swap(move.Item1, move.Item2, move.Item3, move.Item4);
	}

	/// The level of world 1 whose table holds this goal.
	public static int LevelOf(string goal) =>
		Enumerable.Range(1, 20).First(n => (Resources.Load("Tables/TableLevel" + n) as TextAsset).text.Contains(goal));

	/// The first neighbour swap of plain gems whose result passes the test.
	public static (int, int, int, int) FindSwap(Func<int[,], bool> test)
	{
		var c = Colors();
		for (int x = 0; x < c.GetLength(0); x++)
			for (int y = 0; y < c.GetLength(1); y++)
				foreach (var (x2, y2) in new[] { (x + 1, y), (x, y + 1) })
				{
					if (x2 >= c.GetLength(0) || y2 >= c.GetLength(1) || G.glavnaMatrica[x, y].tipLoptice.GemType != GemTypeEnum.Regular || G.glavnaMatrica[x2, y2].tipLoptice.GemType != GemTypeEnum.Regular) continue;
					(c[x, y], c[x2, y2]) = (c[x2, y2], c[x, y]);
					bool ok = test(c);
					(c[x, y], c[x2, y2]) = (c[x2, y2], c[x, y]);
					if (ok) return (x, y, x2, y2);
				}
		throw new Exception("no such swap");
	}

	/// Press on a gem, drag onto its neighbour, release, and let the board settle.
	public static void Swap(int x, int y, int x2, int y2, float wait = 3) =>
		Game.Run($"press {x} {y}", $"move {x2} {y2}", $"release {x2} {y2}", "wait " + wait);
}
