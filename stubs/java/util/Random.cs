using System;

namespace java.util
{
	public class Random
	{
		public void SetSeed(long seed)
		{
			throw new NotImplementedException();
		}

		public int NextInt()
		{
			throw new NotImplementedException();
		}
	}
}
