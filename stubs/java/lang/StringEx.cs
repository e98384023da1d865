using System;

namespace java.lang
{
	public class StringEx
	{
		public static int Length(string s)
		{
			throw new NotImplementedException();
		}

		public static char CharAt(string s, int index)
		{
			throw new NotImplementedException();
		}

		public static string SubstringJ(string s, int begin)
		{
			throw new NotImplementedException();
		}

		public static string SubstringJ(string s, int begin, int end)
		{
			throw new NotImplementedException();
		}
	}
}
