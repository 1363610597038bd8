// Gem colours. The playable ones come first, so a random colour is Random.Range(0, brojRazlBoja);
// their order is that of the sprites (Red, Blue, Green, Yellow, Orange, Pink) and of
// Gem.ConvertCharColorToNumber (R B G Y O P W L).
public enum GemColorEnum
{
	Red = 0,
	Blue = 1,
	Green = 2,
	Yellow = 3,
	Orange = 4,
	Pink = 5,
	White = 6,
	Black = 7,
	Colorless = 8
}
