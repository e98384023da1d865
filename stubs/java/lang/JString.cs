
namespace java.lang
{
	public class JString
	{
		public static string ValueOf(int v)
		{
			return v.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string ValueOf(long v)
		{
			return v.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
