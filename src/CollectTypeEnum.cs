// What a collect goal counts. A plain goal entry is All, which is the colour goal (the counters
// test for Color). The other names are matched against GemTypeEnum names by text.
public enum CollectTypeEnum
{
	All = 0,
	Color = All,
	Bomb,
	Rocket,
	SpecialHorizontal,
	SpecialVertical,
	SpecialVerticalOrSpecialHorizontal,
	SpecialSuper,
	Stone
}
