using System;

namespace bririlin.unity.ui
{
	public class Seb
	{
		public int[][] GetSprites(int frame)
		{
			throw new NotImplementedException();
		}

		public int[] GetSprite(int frame, int layer)
		{
			throw new NotImplementedException();
		}

		public int GetLayersNum()
		{
			throw new NotImplementedException();
		}

		public int GetMaxFrame()
		{
			throw new NotImplementedException();
		}

		public int[] GetBoundingRect()
		{
			throw new NotImplementedException();
		}

		public short[] GetBoundingRect(int frame)
		{
			throw new NotImplementedException();
		}

		public void DrawFrame(Graphics g, int x, int y, Image[] imgs, int frame)
		{
			throw new NotImplementedException();
		}

		public void DrawFrame(Graphics g, int x, int y, Image[] imgs, int frame, int layer)
		{
			throw new NotImplementedException();
		}

		public ResourceManager GetManager()
		{
			throw new NotImplementedException();
		}
	}
}
