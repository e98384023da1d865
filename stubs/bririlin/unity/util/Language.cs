using System;

namespace bririlin.unity.util
{
	public class Language
	{
		public static bool Japanese()
		{
			throw new NotImplementedException();
		}

		public static string TranslateSoftLabel(string s)
		{
			throw new NotImplementedException();
		}

		public static string TranslateText(string s, bool b)
		{
			throw new NotImplementedException();
		}
	}
}
