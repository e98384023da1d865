using System;

namespace bririlin.unity.math
{
	public class BririlinMath
	{
		public static bool CheckHitRect(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
		{
			return x1 < x2 + w2 && x2 < x1 + w1 && y1 < y2 + h2 && y2 < y1 + h1;
		}

		// Circles are written as {x, y, r} into result, which is returned.
		public static float[] GetInscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, float[] result)
		{
			return Circle(ax, ay, bx, by, cx, cy, 1, 1, 1, result);
		}

		public static float[] GetCircumscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, float[] result)
		{
			float d = 2 * ((bx - ax) * (cy - ay) - (by - ay) * (cx - ax));
			float b2 = (bx - ax) * (bx - ax) + (by - ay) * (by - ay);
			float c2 = (cx - ax) * (cx - ax) + (cy - ay) * (cy - ay);
			float ux = ((cy - ay) * b2 - (by - ay) * c2) / d;
			float uy = ((bx - ax) * c2 - (cx - ax) * b2) / d;
			result[0] = ax + ux;
			result[1] = ay + uy;
			result[2] = (float)Math.Sqrt(ux * ux + uy * uy);
			return result;
		}

		// side 0 is the circle beyond side BC (opposite A), 1 beyond CA, 2 beyond AB.
		public static float[] GetEscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, int side, float[] result)
		{
			return Circle(ax, ay, bx, by, cx, cy, side == 0 ? -1 : 1, side == 1 ? -1 : 1, side == 2 ? -1 : 1, result);
		}

		// Centre weighted by the side lengths (signed ka, kb, kc), radius = area / (weighted half perimeter).
		static float[] Circle(float ax, float ay, float bx, float by, float cx, float cy, int ka, int kb, int kc, float[] result)
		{
			float a = ka * Dist(bx, by, cx, cy);
			float b = kb * Dist(cx, cy, ax, ay);
			float c = kc * Dist(ax, ay, bx, by);
			float p = a + b + c;
			float area = Math.Abs((bx - ax) * (cy - ay) - (by - ay) * (cx - ax)) / 2;
			result[0] = (a * ax + b * bx + c * cx) / p;
			result[1] = (a * ay + b * by + c * cy) / p;
			result[2] = area * 2 / p;
			return result;
		}

		static float Dist(float x1, float y1, float x2, float y2)
		{
			return (float)Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
		}
	}
}
