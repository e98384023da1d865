
namespace bririlin.unity.ui
{
	// Stand-in for a speech balloon: drawing records "Balloon text x,y,background,text colour" and
	// draws the frame of the sprite set in its space, if any.
	public class Balloon
	{
		string text_;

		int color_;

		public int TextColor = -1;

		Seb space_;

		int spaceFrame_;

		public Balloon(string text, int color)
		{
			text_ = text;
			color_ = color;
		}

		public void SetSpace(object a0, int a1, Seb seb, int frame, int a4, int a5, object a6)
		{
			space_ = seb;
			spaceFrame_ = frame;
		}

		public void Draw(Graphics g, int x, int y)
		{
			g.Record("Balloon " + text_ + " " + x + "," + y + "," + color_.ToString("X8") + "," + TextColor.ToString("X8"));
			if (space_ != null) {
				space_.DrawFrame(g, x, y, space_.GetManager().img, spaceFrame_);
			}
		}
	}
}
