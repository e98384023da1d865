namespace bririlin.unity.util
{
	// The game's text is Japanese and no translation tables ship with it, so the game runs in
	// Japanese and translating keeps the text as it is.
	public class Language
	{
		public static bool Japanese()
		{
			return true;
		}

		public static string TranslateSoftLabel(string s)
		{
			return s;
		}

		public static string TranslateText(string s, bool b)
		{
			return s;
		}
	}
}
