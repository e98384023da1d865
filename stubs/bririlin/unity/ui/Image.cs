using System;

namespace bririlin.unity.ui
{
	public class Image
	{
		public const int TRANS_MIRROR = 1;

		public const int TRANS_MIRROR_ROT180 = 2;

		public static Image CreateImage(int w, int h, Image.Format format, Image.Filter filter)
		{
			throw new NotImplementedException();
		}

		public int GetWidth()
		{
			throw new NotImplementedException();
		}

		public int GetHeight()
		{
			throw new NotImplementedException();
		}

		public Graphics GetGraphics()
		{
			throw new NotImplementedException();
		}

		public void Dispose()
		{
			throw new NotImplementedException();
		}

		public void SetTransparentColor(int color)
		{
			throw new NotImplementedException();
		}

		public void SetTransparentEnabled(bool b)
		{
			throw new NotImplementedException();
		}

		public enum Format { RGB24 }

		public enum Filter { Default }
	}
}
