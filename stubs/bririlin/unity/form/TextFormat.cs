namespace bririlin.unity.form
{
	// A form's layout for text in a language other than Japanese: a font size (-1 keeps the
	// current one), a shift of the position and an anchor (-1 keeps the given one).
	public class TextFormat
	{
		public int font_;
		public int dx_;
		public int dy_;
		public int anchor_;

		public TextFormat() : this(-1, 0, 0, -1)
		{
		}

		public TextFormat(int font, int dx, int dy, int anchor)
		{
			font_ = font;
			dx_ = dx;
			dy_ = dy;
			anchor_ = anchor;
		}

		public int GetFont()
		{
			return font_;
		}

		public float GetX(int x)
		{
			return x + dx_;
		}

		public float GetY(int y)
		{
			return y + dy_;
		}

		public int GetAnchor(int anchor)
		{
			return anchor_ == -1 ? anchor : anchor_;
		}
	}
}
