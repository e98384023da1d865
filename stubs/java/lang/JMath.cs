using System;

namespace java.lang
{
	public class JMath
	{
		public static int Abs(int v)
		{
			throw new NotImplementedException();
		}
	}
}
