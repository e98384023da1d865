using System;

namespace bririlin.unity.ui
{
	public class ResourceManager
	{
		public Seb[] seb;

		public Image[] img;

		public void DrawSeb(Graphics g, int x, int y, int seb)
		{
			throw new NotImplementedException();
		}

		public void DrawSeb(Graphics g, int x, int y, int seb, int frame)
		{
			throw new NotImplementedException();
		}

		public void DrawSeb(Graphics g, int x, int y, int seb, int frame, int layer)
		{
			throw new NotImplementedException();
		}

		public void DrawSebAnchor(Graphics g, int x, int y, int seb, int frame)
		{
			throw new NotImplementedException();
		}
	}
}
