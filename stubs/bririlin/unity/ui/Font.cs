
namespace bririlin.unity.ui
{
	// Stand-in for a font: every character is as wide as the font size, a line as high.
	public class Font
	{
		int size_ = 12;

		public int GetHeight()
		{
			return size_;
		}

		public int GetSize()
		{
			return size_;
		}

		public void SetSize(int size, bool b)
		{
			size_ = size;
		}

		public int StringWidth(string s)
		{
			return s.Length * size_;
		}
	}
}
