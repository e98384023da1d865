using System;

namespace bririlin.unity.ui
{
	public class Matrix
	{
		public static Matrix ScaleTemporary(float sx, float sy, float cx, float cy)
		{
			throw new NotImplementedException();
		}
	}
}
