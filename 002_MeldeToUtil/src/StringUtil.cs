using System;

namespace MeldeTo.Util
{
	public class StringUtil
	{
		private StringUtil() {}

		/// <summary>
		/// The characters of s in reverse order; null stays null.
		/// </summary>
		public static string Reverse(string s)
		{
			if(s == null)
				return null;
			char[] chars = s.ToCharArray();
			Array.Reverse(chars);
			return new string(chars);
		}
	}
}
