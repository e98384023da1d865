using System;

namespace bririlin.unity.util
{
	public class Log
	{
		public static void Info(object msg)
		{
			throw new NotImplementedException();
		}

		public static void Info(object msg, object arg)
		{
			throw new NotImplementedException();
		}
	}
}
