using System;

namespace java.lang
{
	public class JString
	{
		public static string ValueOf(int v)
		{
			throw new NotImplementedException();
		}

		public static string ValueOf(long v)
		{
			throw new NotImplementedException();
		}
	}
}
