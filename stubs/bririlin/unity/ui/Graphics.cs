using System;
using bririlin.unity.graphics;

namespace bririlin.unity.ui
{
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

		public static int GetColorOfRGB(int r, int g, int b)
		{
			throw new NotImplementedException();
		}

		public static int[] GetAnchorPosition(int x, int y, int w, int h, int anchor)
		{
			throw new NotImplementedException();
		}

		public void SetColor(int color)
		{
			throw new NotImplementedException();
		}

		public void SetColor(int r, int g, int b)
		{
			throw new NotImplementedException();
		}

		public int GetColor()
		{
			throw new NotImplementedException();
		}

		public void SetFlipMode(int mode)
		{
			throw new NotImplementedException();
		}

		public void DrawImage(Image img, int x, int y)
		{
			throw new NotImplementedException();
		}

		public void DrawImage(Image img, int x, int y, int u, int v, int w, int h)
		{
			throw new NotImplementedException();
		}

		public void DrawScaledImage(Image img, int x, int y, int w, int h, int sx, int sy, int sw, int sh)
		{
			throw new NotImplementedException();
		}

		public void ClipRect(int x, int y, int w, int h, bool intersect)
		{
			throw new NotImplementedException();
		}

		public void PopClip()
		{
			throw new NotImplementedException();
		}

		public void SetImageClip(int x, int y, int w, int h)
		{
			throw new NotImplementedException();
		}

		public void ClearImageClip()
		{
			throw new NotImplementedException();
		}

		public void DrawString(string s, int x, int y)
		{
			throw new NotImplementedException();
		}

		public void DrawString(string s, int x, int y, int anchor)
		{
			throw new NotImplementedException();
		}

		public void DrawString2(string s, int x, int y)
		{
			throw new NotImplementedException();
		}

		public void PushMatrix(Matrix m)
		{
			throw new NotImplementedException();
		}

		public void PopMatrix()
		{
			throw new NotImplementedException();
		}

		public void BeginLocalCoordination(ref int x, ref int y)
		{
			throw new NotImplementedException();
		}

		public void EndLocalCoordination()
		{
			throw new NotImplementedException();
		}

		public Font GetFont(Font f)
		{
			throw new NotImplementedException();
		}

		public void SetFont(Font f)
		{
			throw new NotImplementedException();
		}

		public void FillRect(int x, int y, int w, int h)
		{
			throw new NotImplementedException();
		}

		public void FillRect(float x, float y, float w, float h)
		{
			throw new NotImplementedException();
		}

		public void DrawRect(int x, int y, int w, int h)
		{
			throw new NotImplementedException();
		}

		public void DrawRect2(int x, int y, int w, int h)
		{
			throw new NotImplementedException();
		}

		public void FillRoundRect(float x, float y, float w, float h, float r)
		{
			throw new NotImplementedException();
		}

		public void FillTriangle(int x1, int y1, int x2, int y2, int x3, int y3)
		{
			throw new NotImplementedException();
		}

		public void DrawLine(int x1, int y1, int x2, int y2, float width)
		{
			throw new NotImplementedException();
		}

		public void FillArc(int x, int y, int w, int h, float start, float arc)
		{
			throw new NotImplementedException();
		}

		public void DrawArc(int x, int y, int w, int h, float start, float arc, float width)
		{
			throw new NotImplementedException();
		}

		public void SetRenderMode()
		{
			throw new NotImplementedException();
		}

		public void SetRenderMode(int op, int src, int dst)
		{
			throw new NotImplementedException();
		}

		public void PushRenderMode(int op, int src, int dst)
		{
			throw new NotImplementedException();
		}

		public void PopRenderMode()
		{
			throw new NotImplementedException();
		}

		public int GetRenderModeOperator()
		{
			throw new NotImplementedException();
		}

		public int GetRenderModeSrcRatio()
		{
			throw new NotImplementedException();
		}

		public MeshManager GetMeshManager()
		{
			throw new NotImplementedException();
		}

		public void Dispose(bool b)
		{
			throw new NotImplementedException();
		}
	}
}
