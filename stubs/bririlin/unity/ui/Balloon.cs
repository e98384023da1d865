using System;

namespace bririlin.unity.ui
{
	public class Balloon
	{
		public Balloon(string text, int color)
		{
		}

		public int TextColor;

		public void SetSpace(object a0, int a1, Seb seb, int a3, int a4, int a5, object a6)
		{
			throw new NotImplementedException();
		}

		public void Draw(Graphics g, int x, int y)
		{
			throw new NotImplementedException();
		}
	}
}
