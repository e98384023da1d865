using System;

namespace bririlin.unity.util
{
	public class BitUtil
	{
		public static bool Check(int value, int bit)
		{
			throw new NotImplementedException();
		}

		public static int On(int value, int bit)
		{
			throw new NotImplementedException();
		}

		public static int Off(int value, int bit)
		{
			throw new NotImplementedException();
		}

		public static short[] Split(int value)
		{
			throw new NotImplementedException();
		}
	}
}
