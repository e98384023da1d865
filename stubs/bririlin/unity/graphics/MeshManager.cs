using System;

namespace bririlin.unity.graphics
{
	public class MeshManager
	{
		public void SetDepth(int depth)
		{
			throw new NotImplementedException();
		}

		public void SetDepthFront()
		{
			throw new NotImplementedException();
		}
	}
}
