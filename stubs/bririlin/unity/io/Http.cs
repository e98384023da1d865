using System;

namespace bririlin.unity.io
{
	public class Http
	{
		public static string GetErrorText()
		{
			throw new NotImplementedException();
		}
	}
}
