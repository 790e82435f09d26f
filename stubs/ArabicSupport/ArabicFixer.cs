// Stand-in for ArabicSupport (the Arabic letter-joining plug-in): right-to-left text on a left-to-right
// text mesh, so the characters are reversed; the letter joining is not rebuilt.
using System;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			if (str == null)
			{
				return null;
			}
			char[] characters = str.ToCharArray();
			Array.Reverse(characters);
			return new string(characters);
		}
	}
}
