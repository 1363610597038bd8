using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// The rules the board rests on, on painted boards (Board.Paint: no line, no move, the
/// named cells pink).
public class BoardRulesTests
{
	static GemScript At(int x, int y) => Board.G.glavnaMatrica[x, y];

	[Fact]
	public void ASwapClearsTheLinesEachOfItsGemsMakes()
	{
		Board.Level(1);
		// The moved gem at the end of a line, in the middle of one, and both gems of a swap
		// each making its own line.
		Board.Paint((0, 1), (0, 2), (1, 0));
		var line = new[] { At(0, 1), At(0, 2), At(1, 0) };
		var kept = new[] { At(0, 0), At(0, 3), At(1, 1) };
		Board.Swap(1, 0, 0, 0);
		Assert.All(line, g => Assert.True(g == null));
		Assert.All(kept, g => Assert.True(g != null));

		Board.Paint((3, 0), (5, 0), (4, 1));
		line = new[] { At(3, 0), At(5, 0), At(4, 1) };
		Board.Swap(4, 1, 4, 0);
		Assert.All(line, g => Assert.True(g == null));

		// (2, 4) is red in the painted board.
		Board.Paint((3, 4), (4, 4), (2, 5));
		At(0, 5).OfarbajSe((int)GemColorEnum.Red, GemTypeEnum.Regular);
		At(1, 5).OfarbajSe((int)GemColorEnum.Red, GemTypeEnum.Regular);
		line = new[] { At(3, 4), At(4, 4), At(2, 5), At(2, 4), At(0, 5), At(1, 5) };
		Board.Swap(2, 5, 2, 4);
		Assert.All(line, g => Assert.True(g == null));
	}

	[Fact]
	public void CrossingLinesOfSevenGemsMakeASuperGemAndFourDownAStripedOneAcross()
	{
		Board.Level(1);
		// An L of four and three (three and three make a bomb, LevelTests).
		Board.Paint((3, 4), (4, 4), (5, 4), (2, 5), (2, 6), (2, 3));
		Board.Swap(2, 3, 2, 4);
		Assert.Equal(GemTypeEnum.SpecialSuper, At(2, 4).tipLoptice.GemType);
		// Four down a column make a striped gem across.
		Board.Paint((3, 1), (3, 2), (3, 4), (2, 3));
		Board.Swap(2, 3, 3, 3);
		Assert.Single(Board.G.glavnaMatrica.Cast<GemScript>(), g => g != null && g.tipLoptice.GemType == GemTypeEnum.SpecialHorizontal);

		// A line of four whose third and fourth gems are striped already has no cell to turn;
		// the line of three found after it is cleared as it is.
		string printed = Game.Printed(() =>
		{
			Board.Paint((0, 0), (1, 0), (2, 0), (3, 0), (7, 5), (7, 6), (7, 7));
			At(2, 0).OfarbajSe((int)GemColorEnum.Pink, GemTypeEnum.SpecialHorizontal);
			At(3, 0).OfarbajSe((int)GemColorEnum.Pink, GemTypeEnum.SpecialHorizontal);
			var three = new[] { At(7, 5), At(7, 6), At(7, 7) };
			Board.G.proveriLance = true;
			Game.Run("wait 3");
			Assert.All(three, g => Assert.True(g == null));
		});
		Assert.DoesNotContain("Exception", printed);
	}

	[Fact]
	public void GemsFallAroundAStoneThatALineBesideItBreaksLayerByLayer()
	{
		Board.Level(1);
		Board.Paint((2, 0), (2, 1), (1, 2));
		At(2, 3).OfarbajSe(0, GemTypeEnum.Stone3);
		var stone = At(2, 3);
		Board.Swap(1, 2, 2, 2);
		// The stone stays, one layer less; the cells under it fill from the columns beside it.
		Assert.True(stone == At(2, 3));
		Assert.Equal(GemTypeEnum.Stone2, stone.tipLoptice.GemType);
		Assert.Equal(81, Board.G.glavnaMatrica.Cast<GemScript>().Count(g => g != null));
		Assert.False(Board.HasLine(Board.Colors()));
	}

	[Fact]
	public void GoalsCountOnlyWhatTheyAskFor()
	{
		int[] Left() => Regex.Matches(Game.Text("timeText"), @"(\d+)<quad").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		// Collect 10 red, 10 blue, 10 green: a pink line counts for nothing, a red one for red.
		Board.Level(Board.LevelOf("CollectInTime"));
		Board.Paint((0, 3), (1, 3), (2, 2));
		Board.Swap(2, 2, 2, 3);
		Assert.Equal(new[] { 10, 10, 10 }, Left());
		Board.Paint((0, 3), (1, 3), (2, 2));
		foreach (var (x, y) in new[] { (0, 3), (1, 3), (2, 2) })
			At(x, y).OfarbajSe((int)GemColorEnum.Red, GemTypeEnum.Regular);
		Board.Swap(2, 2, 2, 3);
		Assert.Equal(7, Left()[Board.G.collectCandyRegular.ToList().FindIndex(c => c.boja == GemColorEnum.Red)]);

		// Jelly lies on rows 3 to 5: a line there takes three, a line below takes none.
		Board.Level(Board.LevelOf("JellyInTime"));
		Board.Paint((0, 1), (1, 1), (2, 0));
		Board.Swap(2, 0, 2, 1);
		Assert.Equal(new[] { 27 }, Left());
		Board.Paint((0, 4), (1, 4), (2, 5));
		Board.Swap(2, 5, 2, 4);
		Assert.Equal(new[] { 24 }, Left());
	}

	[Fact]
	public void AColumnUnderATeleporterFillsThroughIt()
	{
		string printed = Game.Printed(() =>
		{
			// TableLevel18: the top of column 0 is fed from (8, 4), the middle of column 8.
			Board.Level(18);
			var fed = At(8, 4);
			// A line across columns 0 to 2, and a move left on the board so that it isn't shuffled.
			Board.Paint((0, 0), (1, 0), (2, 1), (4, 6), (5, 6), (6, 7));
			Board.Swap(2, 1, 2, 0);
			Assert.True(fed == At(0, 8));
			Assert.True(At(8, 4) != null && At(8, 4) != fed);
			Assert.Equal(81, Board.G.glavnaMatrica.Cast<GemScript>().Count(g => g != null));
			for (int i = 0; i < 40 && !InGameManager.endOfGame; i++)
				Board.PlayBest();
			Assert.True(Board.G.win);
		});
		Assert.DoesNotContain("Exception", printed);
	}

	[Fact]
	public void BombsDropInCountingDownFromTheTablesDefault()
	{
		string printed = Game.Printed(() =>
		{
			// TableLevel20: a bomb at 20 on the board, and more falling in at rate 0.5, set to 20.
			Board.Level(20, 1000);
			GemScript[] Bombs() => Board.G.glavnaMatrica.Cast<GemScript>().Where(g => g != null && g.tipLoptice.GemType == GemTypeEnum.KillerBomb).ToArray();
			var first = Bombs().Single();
			for (int i = 0; i < 12 && Bombs().Length < 2; i++)
				Board.PlayBest();
			Assert.Equal("20", Bombs().Single(b => b != first).GetComponentInChildren<TextMesh>().text);
			Assert.Equal(2, Board.G.bombOnScreen);
		});
		Assert.DoesNotContain("Exception", printed);
	}

	[Fact]
	public void ADigBoardWithDeadCellsIsWon()
	{
		string printed = Game.Printed(() =>
		{
			// TableLevel19: dead cells (D) and cells that gems fall through (M) over a row of stones.
			Board.Level(19);
			// Refills that this player, taking the lines beside the stones first, wins.
			Random.seed = 1;
			Assert.Equal(4, Board.G.glavnaMatrica.Cast<GemScript>().Count(g => g != null && g.tipLoptice.IsDead()));
			for (int i = 0; i < 40 && !InGameManager.endOfGame; i++)
				Board.PlayBest((x, y, c) => y <= 1 && At(x, 0) != null && At(x, 0).tipLoptice.IsStone() ? 100 : 10 - y);
			Assert.True(Board.G.win);
			Assert.Equal("1/1", Game.Text("timeText").Split('\n')[0]);
		});
		Assert.DoesNotContain("Exception", printed);
	}

	[Fact]
	public void AStripedGemScoresTheGemsItClears()
	{
		// The row of eight plain gems beside (4, 4) scores as the column does; both, the second
		// at the raised combo multiplier.
		Assert.Equal(80, Scored(g => g.DestroyHorizontal(new Vector2(4, 4), 1, true)));
		Assert.Equal(80 + 2 * 80, Scored(g => g.DestroyHorizontalAndVertical(new Vector2(4, 4), 1)));
	}

	static int Scored(System.Action<InGameManager> fire)
	{
		Board.Level(1);
		Board.Paint();
		int before = InGameManager.score;
		fire(Board.G);
		return InGameManager.score - before;
	}
}
