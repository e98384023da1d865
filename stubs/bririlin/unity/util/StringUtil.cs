using System;

namespace bririlin.unity.util
{
	public class StringUtil
	{
		public static string Replace(string text, string args)
		{
			throw new NotImplementedException();
		}

		public static string Replace(string text, string from, string to)
		{
			throw new NotImplementedException();
		}

		public static string FormatString(string s, int len)
		{
			throw new NotImplementedException();
		}

		public static string FormatString(string s, int len, char pad)
		{
			throw new NotImplementedException();
		}

		public static string[] Split(string s, string sep)
		{
			throw new NotImplementedException();
		}
	}
}
