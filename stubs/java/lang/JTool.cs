using System;

namespace java.lang
{
	public class JTool
	{
		public static T MakeArray<T>(int[] dims)
		{
			throw new NotImplementedException();
		}
	}
}
