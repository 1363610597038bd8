// Stand-in for the ArabicSupport plugin's ArabicFixer (joins and reorders Arabic letters for
// display): here the text is handed back unchanged.
namespace ArabicSupport
{
	public static class ArabicFixer
	{
		public static string Fix(string str)
		{
			return str;
		}
	}
}
