/*
 * Models a board gem as a color plus a type. Static helpers convert one-letter codes into types,
 * collect goals and color numbers, and back again. Other helpers pick random enum values and
 * answer rule questions, such as whether a gem drops, moves, can be destroyed or can be shuffled.
 * Matching is defined by the == operator, which Equals and != reuse: two gems match when they
 * share a color and neither has an excluded type or is black or white.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[Serializable]
public class Gem {

	
	public GemTypeEnum gemType; //indikator tipa gema
	public GemColorEnum gemColor;   //indikator boje gema  

	private static Dictionary<string,int> KeyValeuPairsType;
	private static Dictionary<string,int> KeyValeuPairsColor;
	public Gem()
	{
		
	}

	/// <summary>
	/// The int is cast to GemColorEnum without a range check, and the gem becomes Regular.
	/// </summary>
	public Gem(int gemColor)
	{
		this.gemColor = (GemColorEnum)gemColor;
		gemType = GemTypeEnum.Regular;
	}

	public Gem(int gemColor, int tip)
	{
		this.gemColor = (GemColorEnum)gemColor;
		gemType = (GemTypeEnum)tip;
	}

	/// <summary>
	/// The type is decoded by ReverseFromToChar, so an unknown code yields Regular.
	/// </summary>
	public Gem(int gemColor,string tip)
	{
		this.gemColor = (GemColorEnum)gemColor;
		gemType = ReverseFromToChar(tip);
	}
	public  Gem(GemColorEnum c,GemTypeEnum t) {

		this.gemColor = c;
		this.gemType = t;
	}
	public Gem(Gem g)
	{
		this.gemType = g.gemType;
		this.gemColor = g.gemColor;
	}
	/// <summary>
	/// Letters cover most types, 1 to 3 are the stone stages, and J or 4 to 9 all mean Jumper.
	/// Unknown codes give Regular, and so does null, which a string switch sends to default.
	/// ConvertToChar reverses the mapping but always writes Jumper as J.
	/// </summary>
	public static GemTypeEnum ReverseFromToChar(string type)
	{
		switch (type) {
		case "R":
			return GemTypeEnum.Regular;
		case "V":
			return GemTypeEnum.SpecialVertical;
		case "H":
			return GemTypeEnum.SpecialHorizontal;
		case "B":
			return GemTypeEnum.Bomb;
		case "F":
			return GemTypeEnum.Frozen;
		case "S":
			return GemTypeEnum.SpecialSuper;
		case "C":
			return GemTypeEnum.Contagious;
		case "1":
			return GemTypeEnum.Stone;
		case "2":
			return GemTypeEnum.Stone2;
		case "3":
			return GemTypeEnum.Stone3;
		case "M":
			return GemTypeEnum.DeadMoveThrough;
		case "D":
			return GemTypeEnum.Dead;
		case "A":
			return GemTypeEnum.DropDown;
		case "Y":
			return GemTypeEnum.MagicBreaker;
		case "N":
			return GemTypeEnum.None;
		case "K":
			return GemTypeEnum.KillerBomb;
		case "U":
			return GemTypeEnum.FrozenKillerBomb;
		case "O":
			return GemTypeEnum.Rocket;
		case "L":
			return GemTypeEnum.Chameleon;
		case "J":
			return GemTypeEnum.Jumper;
		case "4":
			return GemTypeEnum.Jumper;
		case "5":
			return GemTypeEnum.Jumper;
		case "6":
			return GemTypeEnum.Jumper;
		case "7":
			return GemTypeEnum.Jumper;
		case "8":
			return GemTypeEnum.Jumper;
		case "9":
			return GemTypeEnum.Jumper;
		default:
			return GemTypeEnum.Regular;
		}
			
	}
	/// <summary>
	/// Q stands for either line special and T for Stone. Any other code gives All, just as A does.
	/// </summary>
	public static CollectTypeEnum ReverseTypeFromToChar(string type)
	{
		switch (type) {
		case "A":
			return CollectTypeEnum.All;
		case "Q":
			return CollectTypeEnum.SpecialVerticalOrSpecialHorizontal;
		case "H":
			return CollectTypeEnum.SpecialHorizontal;
		case "V":
			return CollectTypeEnum.SpecialVertical;
		case "S":
			return CollectTypeEnum.SpecialSuper;
		case "B":
			return CollectTypeEnum.Bomb;
		case "T":
			return CollectTypeEnum.Stone;
		

		default:
			return CollectTypeEnum.All;
		}

	}
	/// <summary>
	/// Yields a color number from R = 0 to L = 7; unknown letters give 0, the same as R.
	/// </summary>
	public static int ConvertCharColorToNumber(char type)
	{
		switch (type) {
		case 'R':
			return 0;
		case 'B':
			return 1;
		case 'G':
			return 2;
		case 'Y':
			return 3;
		case 'O':
			return 4;
		case 'P':
			return 5;
		case 'W':
			return 6;
		case 'L':
			return 7;
		
			
		default:
			return 0;
		}
	}
	/// <summary>
	/// Reverses ReverseFromToChar; a type without a case, such as NonSpecial, gives "N".
	/// </summary>
	public static string ConvertToChar(GemTypeEnum type)
	{
		switch (type) {
		case GemTypeEnum.Regular:
			return "R";
		case GemTypeEnum.SpecialVertical:
			return "V";
		case GemTypeEnum.SpecialHorizontal:
			return "H";
		case GemTypeEnum.Bomb:
			return "B";
		case GemTypeEnum.Frozen:
			return "F";
		case GemTypeEnum.SpecialSuper:
			return "S";
		case GemTypeEnum.Contagious:
			return "C";
		case GemTypeEnum.Stone:
			return "1";
		case GemTypeEnum.Stone2:
			return "2";
		case GemTypeEnum.Stone3:
			return "3";
		case GemTypeEnum.DeadMoveThrough:
			return "M";
		case GemTypeEnum.Dead:
			return "D";
		case GemTypeEnum.DropDown:
			return "A";
		case GemTypeEnum.MagicBreaker:
			return "Y";
		case GemTypeEnum.None:
			return "N";
		case GemTypeEnum.KillerBomb:
			return "K";
		case GemTypeEnum.FrozenKillerBomb:
			return "U";
		case GemTypeEnum.Rocket:
			return "O";
		case GemTypeEnum.Chameleon:
			return "L";
		case GemTypeEnum.Jumper:
			return "J";
		default:
			return "N";
		}
	}
	
	#region MyProperty
	public GemTypeEnum GemType {
		get {
			return this.gemType;
		}
		set {
			gemType = value;
		}
	}

	public GemColorEnum GemColor {
		get {
			return this.gemColor;
		}
		set {
			gemColor = value;
		}
	}

	#endregion

	#region vrati random
	/// <summary>
	/// Every declared value is equally likely, because the integer Random.Range excludes its
	/// maximum, A.Length.
	/// </summary>
	public static T RandomEnum<T>()
	{
		Array A = Enum.GetValues(typeof(T));
		T V = (T)A.GetValue(UnityEngine.Random.Range(0,A.Length));
		return V;
	}
	#endregion

	/// <summary>
	/// The first six colors get tuned RGB values, White and Black both return Color.red, and any
	/// other value returns white.
	/// </summary>
	public Color VratiBoju()
	{
	
		Color c;
		switch (gemColor) {
	   	case GemColorEnum.Red:
				c = new Color (0.8f, 0.2f, 0.2f);
				break;
		case GemColorEnum.Blue:

			c = new Color (0.2f, 0.2f, 0.8f);
			break;


		case GemColorEnum.Green:

			c = new Color (0.2f, 0.8f, 0.2f);

			break;
		case GemColorEnum.Yellow:
			c = new Color (0.9f, 0.9f, 0.1f);
			break;

		case GemColorEnum.Orange:
			c = new Color (1f, 0.5f, 0f);
			break;

		case GemColorEnum.Pink:
			c = new Color (1f, 0f, 1f);
			break;
		case GemColorEnum.White:

			return	 Color.red;

		case GemColorEnum.Black:

			return	 Color.red;
		default:
			return Color.white;
		}
		return c;

	}


	#region Random za nevalidne
	/// <summary>
	/// Clamps the bounds to 0 and the value count, then picks an index from min to max - 1; for a
	/// 10-value enum, (-3, 20) picks from 0 to 9.
	/// </summary>
	public static T RandomEnum<T>(int minRange,int maxRange)
	{
		Array A = Enum.GetValues(typeof(T));
		int min = minRange < 0 ? 0 : minRange;
		int max = maxRange > A.Length ? A.Length : maxRange;
		T V = (T)A.GetValue(UnityEngine.Random.Range(min,max));
		return V;
	}
	#endregion
	//NEKI KORISNI SETTERI
	public void SetValue()
	{
		// Color and type are drawn independently, so any type, None and stones included, can come
		// with any color.
		this.gemColor = RandomEnum<GemColorEnum> ();
		this.gemType = RandomEnum<GemTypeEnum> ();
	}
	public void SetValue(int gemColor)
	{
		this.gemColor = (GemColorEnum)gemColor;
		this.gemType = GemTypeEnum.Regular;
	}

	public void SetValue(int gemColor, GemTypeEnum gemtype)
	{
		this.gemColor =(GemColorEnum)gemColor;
		this.gemType = gemtype;
	}

	/// <summary>
	/// Uses the == operator, so obj must be a non-null Gem: other objects fail the cast, and null
	/// is dereferenced inside the operator.
	/// </summary>
	public override bool Equals(object obj)
	{
		return (this== (Gem)obj);
	}

	public override int GetHashCode()
	{
		return base.GetHashCode ();
	}

	//KORISNE FUNKCIJE
	public bool CanBeContagious()
	{
		// Only Chameleon, Regular and the vertical, horizontal, bomb and super specials qualify.
		if (gemType == GemTypeEnum.Chameleon || gemType == GemTypeEnum.Regular || gemType == GemTypeEnum.SpecialVertical || gemType == GemTypeEnum.SpecialHorizontal || gemType == GemTypeEnum.Bomb || gemType == GemTypeEnum.SpecialSuper)
			return true;
		else
			return false;
	}
	public bool CanBeTurnedIntoSpecial()
	{
		if (gemType == GemTypeEnum.Regular || gemType == GemTypeEnum.Chameleon)
			return true;
		else
			return false;
	}
	/// <summary>
	/// Stones of every stage and Dead stay in place; every other type can drop, Frozen included.
	/// </summary>
	public bool CanDrop()
	{
		if (gemType == GemTypeEnum.Stone || gemType == GemTypeEnum.Stone2 || gemType == GemTypeEnum.Stone3 || gemType == GemTypeEnum.Dead)
			return false;
		return true;
	}

	/// <summary>
	/// Dead, DeadMoveThrough, Frozen, FrozenKillerBomb and DropDown resist destruction, while
	/// stones do not.
	/// </summary>
	public bool Destroyable()
	{
		if (gemType == GemTypeEnum.Dead || gemType == GemTypeEnum.DeadMoveThrough || gemType == GemTypeEnum.Frozen || gemType == GemTypeEnum.FrozenKillerBomb || gemType == GemTypeEnum.DropDown)
			return false;
		return true;
	}

	/// <summary>
	/// This is an allow-list, so unlisted types such as Frozen, stones, Contagious or None cannot
	/// move.
	/// </summary>
	public bool Movable()
	{
		if (gemType == GemTypeEnum.Jumper || gemType == GemTypeEnum.Chameleon || gemType == GemTypeEnum.KillerBomb || gemType == GemTypeEnum.Regular || gemType == GemTypeEnum.Rocket || gemType == GemTypeEnum.SpecialSuper || gemType == GemTypeEnum.MagicBreaker || gemType == GemTypeEnum.SpecialHorizontal || gemType == GemTypeEnum.SpecialVertical || gemType == GemTypeEnum.Bomb || gemType == GemTypeEnum.DropDown)
			return true;
		else
			return false;
	}

	/// <summary>
	/// This is an allow-list of NonSpecial, the line and bomb specials, SpecialSuper and Chameleon.
	/// </summary>
	public bool CanBeShuffled()
	{
		if (gemType == GemTypeEnum.NonSpecial || gemType == GemTypeEnum.SpecialSuper || gemType == GemTypeEnum.Bomb || gemType == GemTypeEnum.SpecialHorizontal || gemType == GemTypeEnum.SpecialVertical || gemType == GemTypeEnum.Chameleon)
			return true;
		else
			return false;
	}

	public bool IsStone()
	{
		if (gemType == GemTypeEnum.Stone || gemType == GemTypeEnum.Stone2 || gemType == GemTypeEnum.Stone3)
			return true;
		else
			return false;
	}
	/// <summary>
	/// Works like IsStone but also counts Dead and Contagious.
	/// </summary>
	public bool IsLikeStone()
	{
		if (gemType == GemTypeEnum.Stone || gemType == GemTypeEnum.Stone2 || gemType == GemTypeEnum.Stone3 || gemType == GemTypeEnum.Dead || gemType == GemTypeEnum.Contagious)
			return true;
		else
			return false;
	}

	public bool IsSpecialMinor()
	{
		if (gemType == GemTypeEnum.SpecialHorizontal || gemType == GemTypeEnum.SpecialVertical || gemType == GemTypeEnum.Bomb)
			return true;
		else
			return false;
	}

	public bool IsSpecial()
	{
		if (gemType == GemTypeEnum.SpecialSuper)
			return true;
		else
			return false;
	}

	public bool IsDead()
	{
		if (gemType == GemTypeEnum.Dead || gemType == GemTypeEnum.DeadMoveThrough)
			return true;
		else
			return false;
	}
	public override string ToString()
	{
		return "Boja Gema: " + gemColor.ToString() + "\n" + "Tip Gema: " + gemType.ToString();
	}
	/// <summary>
	/// Operator koji poredi gemove.Po pravilu gem je jedkank ako su mu
	/// boje jedancke , a tip gema nije kamen ili mrtav.
	/// </summary>
	/// <returns><c>true</c>, if equal to was ased, <c>false</c> otherwise.</returns>
	/// <param name="g1">G1.</param>
	/// <param name="g2">G2.</param>
	public static bool operator ==(Gem g1 , Gem g2)
	{
		// Type exclusions come first, then color: DeadMoveThrough, Dead, Contagious, any stone,
		// MagicBreaker, Jumper, black or white on either side gives false. So Red Regular == Red
		// Bomb is true, yet Red Jumper == Red Jumper is false. Neither operand may be null; test
		// for null with ReferenceEquals.
		if (g1.gemType == GemTypeEnum.DeadMoveThrough || g1.gemType == GemTypeEnum.Dead || g1.gemType == GemTypeEnum.Contagious || g1.gemType == GemTypeEnum.Stone || g1.gemType == GemTypeEnum.Stone2 || g1.gemType == GemTypeEnum.Stone3 || g1.gemType == GemTypeEnum.MagicBreaker || g1.gemType == GemTypeEnum.Jumper)
			return false;
		if (g2.gemType == GemTypeEnum.DeadMoveThrough || g2.gemType == GemTypeEnum.Dead || g2.gemType == GemTypeEnum.Contagious || g2.gemType == GemTypeEnum.Stone || g2.gemType == GemTypeEnum.Stone2 || g2.gemType == GemTypeEnum.Stone3 || g2.gemType == GemTypeEnum.MagicBreaker || g2.gemType == GemTypeEnum.Jumper)
			return false;
		
		if (g1.GemColor == GemColorEnum.Black || g2.GemColor == GemColorEnum.Black)
			return false;
		if (g1.GemColor == GemColorEnum.White || g2.GemColor == GemColorEnum.White)
			return false;
		
		if (g1.gemColor == g2.gemColor)
			return true;
		return false;
	}

	/// <summary>
	/// Operator koji provernava jel ne pripadaju istoj boji
	/// Odnosno jel im se razlikuju boje
	/// </summary>
	/// <returns><c>true</c>, if not equal to was ased, <c>false</c> otherwise.</returns>
	/// <param name="g1">G1.</param>
	/// <param name="g2">G2.</param>
	public static bool operator !=(Gem g1,Gem g2)
	{
		// This is the exact negation of ==, so two Red Jumpers count as different.
		if (g1 == g2)
			return false;
		return true; 
	}




}
