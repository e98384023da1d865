using System;

namespace bririlin.unity.math
{
	public class FastMath
	{
		public static float Sqrt(float v)
		{
			throw new NotImplementedException();
		}

		public static float Sin(int angle)
		{
			throw new NotImplementedException();
		}

		public static float Abs(float v)
		{
			throw new NotImplementedException();
		}
	}
}
