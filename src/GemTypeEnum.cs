// Gem kinds. Sprites are laid out as colour + 6 * type for the first rows (0 plain, 1-3 striped and
// bomb, 4 frozen), Gem.cs maps the level-table characters in this order, and jelly layers are made
// as OfarbajSe(7, 12 + n), so Jelly and Jelly2 are 13 and 14. Basic, NonSpecial, Empty and Green
// are the plain gem under other names; Anchor is the drop-down piece ("A" in the tables).
public enum GemTypeEnum
{
	Regular = 0,
	SpecialVertical = 1,
	SpecialHorizontal = 2,
	Bomb = 3,
	Frozen = 4,
	SpecialSuper = 5,
	Contagious = 6,
	Stone = 7,
	Stone2 = 8,
	Stone3 = 9,
	DeadMoveThrough = 10,
	Dead = 11,
	DropDown = 12,
	Jelly = 13,
	Jelly2 = 14,
	MagicBreaker = 15,
	None = 16,
	KillerBomb = 17,
	FrozenKillerBomb = 18,
	Rocket = 19,
	Chameleon = 20,
	Jumper = 21,

	Basic = Regular,
	NonSpecial = Regular,
	Empty = Regular,
	Green = Regular,
	Anchor = DropDown
}
