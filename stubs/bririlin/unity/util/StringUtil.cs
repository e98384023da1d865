using System;

namespace bririlin.unity.util
{
	public class StringUtil
	{
		// Fills <0>, <1> ... with the comma-separated values of args.
		public static string Replace(string text, string args)
		{
			if (args == null) {
				return text;
			}
			string[] a = Split(args, ",");
			for (int i = 0; i < a.Length; i++) {
				text = Replace(text, "<" + i + ">", a[i]);
			}
			return text;
		}

		public static string Replace(string text, string from, string to)
		{
			return text.Replace(from, to ?? "", StringComparison.Ordinal);
		}

		public static string FormatString(string s, int len)
		{
			return FormatString(s, len, ' ');
		}

		// Pads on the left up to len characters.
		public static string FormatString(string s, int len, char pad)
		{
			return s.PadLeft(len, pad);
		}

		public static string[] Split(string s, string sep)
		{
			if (s.Length == 0) {
				return new string[0];
			}
			return s.Split(sep, StringSplitOptions.None);
		}
	}
}
