namespace bririlin.unity.io
{
	// Stand-in for the network: no request is ever made here, so there is no error text.
	public class Http
	{
		public static string GetErrorText()
		{
			return null;
		}
	}
}
