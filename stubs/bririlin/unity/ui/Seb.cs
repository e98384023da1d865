using System;

namespace bririlin.unity.ui
{
	// A sprite set: frames, each a list of sprite rows, one per layer: [0] layer id, [1] image
	// index (< 0 = empty), [2..5] source u, v, w, h, [6..7] offset x, y, [8] mirror, [9] rot180.
	public class Seb
	{
		public int[][][] frames_;

		public ResourceManager manager_;

		int layers_;

		int[] rect_;

		public Seb(int[][][] frames)
		{
			frames_ = frames;
			for (int i = 0; i < frames.Length; i++) {
				layers_ = Math.Max(layers_, frames[i].Length);
			}
		}

		public int[][] GetSprites(int frame)
		{
			return frames_[frame];
		}

		public int[] GetSprite(int frame, int layer)
		{
			return frames_[frame][layer];
		}

		public int GetLayersNum()
		{
			return layers_;
		}

		public int GetMaxFrame()
		{
			return frames_.Length;
		}

		// {left, top, right, bottom} over all frames, kept and shared.
		public int[] GetBoundingRect()
		{
			if (rect_ == null) {
				rect_ = new int[4];
				bool first = true;
				for (int f = 0; f < frames_.Length; f++) {
					short[] b = GetBoundingRect(f);
					if (b[2] == 0 && b[3] == 0) {
						continue;
					}
					if (first || b[0] < rect_[0]) rect_[0] = b[0];
					if (first || b[1] < rect_[1]) rect_[1] = b[1];
					if (first || b[0] + b[2] > rect_[2]) rect_[2] = b[0] + b[2];
					if (first || b[1] + b[3] > rect_[3]) rect_[3] = b[1] + b[3];
					first = false;
				}
			}
			return rect_;
		}

		// {x, y, w, h} of the frame's non-empty sprites.
		public short[] GetBoundingRect(int frame)
		{
			int l = 0, t = 0, r = 0, b = 0;
			bool first = true;
			foreach (int[] s in frames_[frame]) {
				if (s[1] < 0) {
					continue;
				}
				if (first || s[6] < l) l = s[6];
				if (first || s[7] < t) t = s[7];
				if (first || s[6] + s[4] > r) r = s[6] + s[4];
				if (first || s[7] + s[5] > b) b = s[7] + s[5];
				first = false;
			}
			return new short[] { (short)l, (short)t, (short)(r - l), (short)(b - t) };
		}

		public void DrawFrame(Graphics g, int x, int y, Image[] imgs, int frame)
		{
			DrawFrame(g, x, y, imgs, frame, -1);
		}

		// Draws one layer, or all of them for layer -1.
		public void DrawFrame(Graphics g, int x, int y, Image[] imgs, int frame, int layer)
		{
			int[][] sp = frames_[frame];
			for (int i = 0; i < sp.Length; i++) {
				int[] s = sp[i];
				if (layer != -1 && i != layer || s[1] < 0) {
					continue;
				}
				int flip = s[8] + s[9] * 2;
				if (flip != 0) {
					g.SetFlipMode(flip);
				}
				g.DrawImage(imgs[s[1]], x + s[6], y + s[7], s[2], s[3], s[4], s[5]);
				if (flip != 0) {
					g.SetFlipMode(0);
				}
			}
		}

		public ResourceManager GetManager()
		{
			return manager_;
		}
	}
}
