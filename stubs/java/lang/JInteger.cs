using System.Globalization;

namespace java.lang
{
	public class JInteger
	{
		int value_;

		public JInteger(int value)
		{
			value_ = value;
		}

		public int IntValue()
		{
			return value_;
		}

		public static int ParseInt(string s)
		{
			// Bad or out-of-range text throws FormatException or OverflowException here, where
			// Java throws NumberFormatException.
			return int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}
}
