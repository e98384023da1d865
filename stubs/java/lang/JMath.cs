namespace java.lang
{
	public class JMath
	{
		// Like Java, int.MinValue stays int.MinValue instead of overflowing.
		public static int Abs(int v)
		{
			return v < 0 ? -v : v;
		}
	}
}
