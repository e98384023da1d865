
namespace bririlin.unity.ui
{
	// A resource set: its sprite sets and the images their sprites cut from.
	public class ResourceManager
	{
		public Seb[] seb;

		public Image[] img;

		public ResourceManager(Image[] img, Seb[] seb)
		{
			this.img = img;
			this.seb = seb;
			foreach (Seb s in seb) {
				if (s != null) {
					s.manager_ = this;
				}
			}
		}

		public void DrawSeb(Graphics g, int x, int y, int seb)
		{
			DrawSeb(g, x, y, seb, 0, -1);
		}

		public void DrawSeb(Graphics g, int x, int y, int seb, int frame)
		{
			DrawSeb(g, x, y, seb, frame, -1);
		}

		public void DrawSeb(Graphics g, int x, int y, int seb, int frame, int layer)
		{
			this.seb[seb].DrawFrame(g, x, y, img, frame, layer);
		}

		// Draws the frame with the centre of its bounding rectangle at (x, y).
		public void DrawSebAnchor(Graphics g, int x, int y, int seb, int frame)
		{
			short[] r = this.seb[seb].GetBoundingRect(frame);
			DrawSeb(g, x - r[0] - r[2] / 2, y - r[1] - r[3] / 2, seb, frame, -1);
		}
	}
}
