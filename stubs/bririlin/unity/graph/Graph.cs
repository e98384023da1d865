using System;

namespace bririlin.unity.graph
{
	public class Graph
	{
		// Value at frame (0..length, clamped) on the way from v0 to v1. edging 0 is straight,
		// a positive edging eases out (slows towards v1), a negative one eases in; its size is the
		// strength.
		public static int Easing(int v0, int v1, int length, int frame, int edging)
		{
			if (frame >= length) {
				return v1;
			}
			if (frame <= 0) {
				return v0;
			}
			if (edging == 0) {
				return v0 + (v1 - v0) * frame / length;
			}
			double t = (double)frame / length;
			if (edging > 0) {
				t = 1 - Math.Pow(1 - t, edging + 1);
			} else {
				t = Math.Pow(t, 1 - edging);
			}
			// Rounded first, so that floating-point noise (35.99999 for 36) is not cut off.
			return v0 + (int)Math.Round((v1 - v0) * t, 6);
		}
	}
}
