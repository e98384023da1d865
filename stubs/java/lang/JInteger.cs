using System;

namespace java.lang
{
	public class JInteger
	{
		public JInteger(int value)
		{
		}

		public int IntValue()
		{
			throw new NotImplementedException();
		}

		public static int ParseInt(string s)
		{
			throw new NotImplementedException();
		}
	}
}
