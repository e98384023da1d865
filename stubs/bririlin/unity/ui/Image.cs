
namespace bririlin.unity.ui
{
	// Stand-in for an image: a blank placeholder of a size, known by its name in the recorded calls.
	// Its Graphics records what is drawn on it.
	public class Image
	{
		public const int TRANS_MIRROR = 1;

		public const int TRANS_MIRROR_ROT180 = 2;

		public string name_;

		public int width_;

		public int height_;

		public int transparentColor_;

		public bool transparent_;

		Graphics g_;

		public Image(string name, int w, int h)
		{
			name_ = name;
			width_ = w;
			height_ = h;
		}

		public static Image CreateImage(int w, int h, Image.Format format, Image.Filter filter)
		{
			return new Image("image" + w + "x" + h, w, h);
		}

		public int GetWidth()
		{
			return width_;
		}

		public int GetHeight()
		{
			return height_;
		}

		public Graphics GetGraphics()
		{
			if (g_ == null) {
				g_ = new Graphics();
			}
			return g_;
		}

		public void Dispose()
		{
		}

		public void SetTransparentColor(int color)
		{
			transparentColor_ = color;
		}

		public void SetTransparentEnabled(bool b)
		{
			transparent_ = b;
		}

		public override string ToString()
		{
			return name_;
		}

		public enum Format { RGB24 }

		public enum Filter { Default }
	}
}
