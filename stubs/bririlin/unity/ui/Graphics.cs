using System;
using System.Collections.Generic;
using System.Globalization;
using bririlin.unity.graphics;

namespace bririlin.unity.ui
{
	// Stand-in for the renderer: nothing is drawn. Every call is kept in calls_ as one line,
	// "Name arg,arg,... | c=AARRGGBB clip=x,y,w,h f=flip m=op,src,dst", the state after the call.
	public class Graphics
	{
		public const int MIDDLE_MODE = 0;

		public const int ADDITIVE_MODE = 1;

		public const int LEFT = 1;

		public const int HCENTER = 2;

		public const int RIGHT = 4;

		public const int TOP = 0;

		public const int VCENTER = 32;

		public const int BOTTOM = 64;

		public List<string> calls_ = new List<string>();

		int color_ = unchecked((int)0xFF000000);

		int flip_;

		int[] mode_ = { 0, 255, 0 };

		List<int[]> modes_ = new List<int[]>();

		List<int[]> clips_ = new List<int[]>();

		List<Matrix> matrices_ = new List<Matrix>();

		Font font_ = new Font();

		MeshManager mesh_;

		public void Record(string s)
		{
			string clip = clips_.Count == 0 ? "-" : string.Join(",", clips_[clips_.Count - 1]);
			calls_.Add(s + " | c=" + color_.ToString("X8") + " clip=" + clip + " f=" + flip_ + " m=" + string.Join(",", mode_));
		}

		void R(string name, params object[] a)
		{
			string s = name;
			for (int i = 0; i < a.Length; i++) {
				s += (i == 0 ? " " : ",") + Convert.ToString(a[i], CultureInfo.InvariantCulture);
			}
			Record(s);
		}

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return unchecked((int)0xFF000000) | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff);
		}

		public static int[] GetAnchorPosition(int x, int y, int w, int h, int anchor)
		{
			if ((anchor & HCENTER) != 0) {
				x -= w / 2;
			} else if ((anchor & RIGHT) != 0) {
				x -= w;
			}
			if ((anchor & VCENTER) != 0) {
				y -= h / 2;
			} else if ((anchor & BOTTOM) != 0) {
				y -= h;
			}
			return new int[] { x, y };
		}

		public void SetColor(int color)
		{
			color_ = color;
			R("SetColor", color.ToString("X8"));
		}

		public void SetColor(int r, int g, int b)
		{
			SetColor(GetColorOfRGB(r, g, b));
		}

		public int GetColor()
		{
			return color_;
		}

		public void SetFlipMode(int mode)
		{
			flip_ = mode;
			R("SetFlipMode", mode);
		}

		public void DrawImage(Image img, int x, int y)
		{
			R("DrawImage", img, x, y);
		}

		public void DrawImage(Image img, int x, int y, int u, int v, int w, int h)
		{
			R("DrawImage", img, x, y, u, v, w, h);
		}

		public void DrawScaledImage(Image img, int x, int y, int w, int h, int sx, int sy, int sw, int sh)
		{
			R("DrawScaledImage", img, x, y, w, h, sx, sy, sw, sh);
		}

		public void ClipRect(int x, int y, int w, int h, bool intersect)
		{
			if (intersect && clips_.Count > 0) {
				int[] c = clips_[clips_.Count - 1];
				int r = Math.Min(x + w, c[0] + c[2]);
				int b = Math.Min(y + h, c[1] + c[3]);
				x = Math.Max(x, c[0]);
				y = Math.Max(y, c[1]);
				w = Math.Max(r - x, 0);
				h = Math.Max(b - y, 0);
			}
			clips_.Add(new int[] { x, y, w, h });
			R("ClipRect", x, y, w, h);
		}

		public void PopClip()
		{
			clips_.RemoveAt(clips_.Count - 1);
			R("PopClip");
		}

		public void SetImageClip(int x, int y, int w, int h)
		{
			R("SetImageClip", x, y, w, h);
		}

		public void ClearImageClip()
		{
			R("ClearImageClip");
		}

		public void DrawString(string s, int x, int y)
		{
			R("DrawString", s, x, y);
		}

		public void DrawString(string s, int x, int y, int anchor)
		{
			R("DrawString", s, x, y, anchor);
		}

		public void DrawString2(string s, int x, int y)
		{
			R("DrawString2", s, x, y);
		}

		public void PushMatrix(Matrix m)
		{
			matrices_.Add(m);
			R("PushMatrix", m.sx_, m.sy_, m.cx_, m.cy_);
		}

		public void PopMatrix()
		{
			matrices_.RemoveAt(matrices_.Count - 1);
			R("PopMatrix");
		}

		// Turns screen coordinates into those of the pushed matrix.
		public void BeginLocalCoordination(ref int x, ref int y)
		{
			if (matrices_.Count > 0) {
				Matrix m = matrices_[matrices_.Count - 1];
				x = (int)(m.cx_ + (x - m.cx_) / m.sx_);
				y = (int)(m.cy_ + (y - m.cy_) / m.sy_);
			}
			R("BeginLocalCoordination", x, y);
		}

		public void EndLocalCoordination()
		{
			R("EndLocalCoordination");
		}

		public Font GetFont(Font f)
		{
			return font_;
		}

		public void SetFont(Font f)
		{
			font_ = f;
			R("SetFont", f.GetSize());
		}

		public void FillRect(int x, int y, int w, int h)
		{
			R("FillRect", x, y, w, h);
		}

		public void FillRect(float x, float y, float w, float h)
		{
			R("FillRect", x, y, w, h);
		}

		public void DrawRect(int x, int y, int w, int h)
		{
			R("DrawRect", x, y, w, h);
		}

		public void DrawRect2(int x, int y, int w, int h)
		{
			R("DrawRect2", x, y, w, h);
		}

		public void FillRoundRect(float x, float y, float w, float h, float r)
		{
			R("FillRoundRect", x, y, w, h, r);
		}

		public void FillTriangle(int x1, int y1, int x2, int y2, int x3, int y3)
		{
			R("FillTriangle", x1, y1, x2, y2, x3, y3);
		}

		public void DrawLine(int x1, int y1, int x2, int y2, float width)
		{
			R("DrawLine", x1, y1, x2, y2, width);
		}

		public void FillArc(int x, int y, int w, int h, float start, float arc)
		{
			R("FillArc", x, y, w, h, start, arc);
		}

		public void DrawArc(int x, int y, int w, int h, float start, float arc, float width)
		{
			R("DrawArc", x, y, w, h, start, arc, width);
		}

		public void SetRenderMode()
		{
			SetRenderMode(MIDDLE_MODE, 255, 0);
		}

		public void SetRenderMode(int op, int src, int dst)
		{
			mode_ = new int[] { op, src, dst };
			R("SetRenderMode", op, src, dst);
		}

		public void PushRenderMode(int op, int src, int dst)
		{
			modes_.Add(mode_);
			mode_ = new int[] { op, src, dst };
			R("PushRenderMode", op, src, dst);
		}

		public void PopRenderMode()
		{
			mode_ = modes_[modes_.Count - 1];
			modes_.RemoveAt(modes_.Count - 1);
			R("PopRenderMode");
		}

		public int GetRenderModeOperator()
		{
			return mode_[0];
		}

		public int GetRenderModeSrcRatio()
		{
			return mode_[1];
		}

		public MeshManager GetMeshManager()
		{
			if (mesh_ == null) {
				mesh_ = new MeshManager(this);
			}
			return mesh_;
		}

		public void Dispose(bool b)
		{
			R("Dispose", b);
		}
	}
}
