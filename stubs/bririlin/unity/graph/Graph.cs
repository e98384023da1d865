using System;

namespace bririlin.unity.graph
{
	public class Graph
	{
		public static int Easing(int v0, int v1, int length, int frame, int edging)
		{
			throw new NotImplementedException();
		}
	}
}
