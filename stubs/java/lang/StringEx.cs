
namespace java.lang
{
	public class StringEx
	{
		public static int Length(string s)
		{
			return s.Length;
		}

		public static char CharAt(string s, int index)
		{
			return s[index];
		}

		public static string SubstringJ(string s, int begin)
		{
			return s.Substring(begin);
		}

		/// <summary>
		/// A begin after end throws ArgumentOutOfRangeException here, where Java throws
		/// StringIndexOutOfBoundsException.
		/// </summary>
		public static string SubstringJ(string s, int begin, int end)
		{
			return s.Substring(begin, end - begin);
		}
	}
}
