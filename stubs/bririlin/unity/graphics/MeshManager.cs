using bririlin.unity.ui;

namespace bririlin.unity.graphics
{
	// Stand-in for the mesh depth of a Graphics: its depth calls are recorded in that Graphics.
	public class MeshManager
	{
		Graphics g_;

		public MeshManager(Graphics g)
		{
			g_ = g;
		}

		public void SetDepth(int depth)
		{
			g_.Record("SetDepth " + depth);
		}

		public void SetDepthFront()
		{
			g_.Record("SetDepthFront");
		}
	}
}
