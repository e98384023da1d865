using System;

namespace bririlin.unity.math
{
	public class FastMath
	{
		public static float Sqrt(float v)
		{
			return (float)Math.Sqrt(v);
		}

		// angle in degrees
		public static float Sin(int angle)
		{
			return (float)Math.Sin(angle % 360 * Math.PI / 180);
		}

		public static float Abs(float v)
		{
			return v < 0 ? -v : v;
		}
	}
}
