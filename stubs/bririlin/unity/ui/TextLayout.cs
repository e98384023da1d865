using System;

namespace bririlin.unity.ui
{
	public class TextLayout
	{
		public TextLayout()
		{
		}

		public void SetColor(int color)
		{
			throw new NotImplementedException();
		}

		public void SetFontSize(int size)
		{
			throw new NotImplementedException();
		}

		public void SetText(string text)
		{
			throw new NotImplementedException();
		}

		public string GetText()
		{
			throw new NotImplementedException();
		}

		public void Flush()
		{
			throw new NotImplementedException();
		}

		public int GetRenderingWidth()
		{
			throw new NotImplementedException();
		}

		public void SetSize(int w, int h)
		{
			throw new NotImplementedException();
		}

		public void SetAnchor(int anchor)
		{
			throw new NotImplementedException();
		}

		public void Draw(Graphics g, int x, int y)
		{
			throw new NotImplementedException();
		}

		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int a7, int anchor)
		{
			throw new NotImplementedException();
		}
	}
}
