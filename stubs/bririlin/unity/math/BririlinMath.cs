using System;

namespace bririlin.unity.math
{
	public class BririlinMath
	{
		public static bool CheckHitRect(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
		{
			throw new NotImplementedException();
		}

		public static float[] GetInscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, float[] result)
		{
			throw new NotImplementedException();
		}

		public static float[] GetCircumscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, float[] result)
		{
			throw new NotImplementedException();
		}

		public static float[] GetEscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, int side, float[] result)
		{
			throw new NotImplementedException();
		}
	}
}
