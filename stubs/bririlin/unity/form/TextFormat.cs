using System;

namespace bririlin.unity.form
{
	public class TextFormat
	{
		public int GetFont()
		{
			throw new NotImplementedException();
		}

		public float GetX(int x)
		{
			throw new NotImplementedException();
		}

		public float GetY(int y)
		{
			throw new NotImplementedException();
		}

		public int GetAnchor(int anchor)
		{
			throw new NotImplementedException();
		}
	}
}
