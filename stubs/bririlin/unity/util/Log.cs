using System;

namespace bririlin.unity.util
{
	public class Log
	{
		public static void Info(object msg)
		{
			Console.WriteLine(msg);
		}

		public static void Info(object msg, object arg)
		{
			Console.WriteLine(arg == null ? msg : msg + " " + arg);
		}
	}
}
