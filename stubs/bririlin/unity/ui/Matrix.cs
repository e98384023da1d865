
namespace bririlin.unity.ui
{
	// Stand-in for a drawing transform: a scale about a centre.
	public class Matrix
	{
		public float sx_ = 1, sy_ = 1, cx_, cy_;

		public static Matrix ScaleTemporary(float sx, float sy, float cx, float cy)
		{
			Matrix m = new Matrix();
			m.sx_ = sx;
			m.sy_ = sy;
			m.cx_ = cx;
			m.cy_ = cy;
			return m;
		}
	}
}
