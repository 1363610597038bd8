// Level goal types. A goal name in the level table ("ScoreInTurns", "CollectInTime", ...) names
// one of these with "Score" read as "Points" and "In" left out.
public enum GameTypes
{
	PointsTurns,
	PointsTime,
	CollectTurns,
	CollectTime,
	RocketTurns,
	RocketTime,
	JellyTurns,
	JellyTime,
	BringDownTurns,
	BringDownTime,
	BalanceTurns,
	BalanceTime,
	DigTurns,
	DigTime
}
