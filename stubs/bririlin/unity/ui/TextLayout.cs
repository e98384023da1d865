
namespace bririlin.unity.ui
{
	// Stand-in for laid-out text: keeps text, size, colour and anchor; drawing records one line
	// "TextLayout text x,y,w,h,size,AARRGGBB,anchor" in the Graphics. Rendered width is length x size.
	public class TextLayout
	{
		string text_ = "";

		int size_ = 12;

		int color_ = unchecked((int)0xFF000000);

		int anchor_;

		int w_;

		int h_;

		public void SetColor(int color)
		{
			color_ = color;
		}

		public void SetFontSize(int size)
		{
			size_ = size;
		}

		public void SetText(string text)
		{
			text_ = text;
		}

		public string GetText()
		{
			return text_;
		}

		public void Flush()
		{
		}

		public int GetRenderingWidth()
		{
			return text_.Length * size_;
		}

		public void SetSize(int w, int h)
		{
			w_ = w;
			h_ = h;
		}

		public void SetAnchor(int anchor)
		{
			anchor_ = anchor;
		}

		public void Draw(Graphics g, int x, int y)
		{
			g.Record("TextLayout " + text_ + " " + x + "," + y + "," + w_ + "," + h_ + "," + size_ + "," + color_.ToString("X8") + "," + anchor_);
		}

		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int a7, int anchor)
		{
			TextLayout tl = new TextLayout();
			tl.SetText(text);
			tl.SetSize(w, h);
			tl.SetColor(color);
			tl.SetAnchor(anchor);
			tl.Draw(g, x, y);
		}
	}
}
