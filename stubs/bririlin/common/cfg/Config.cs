namespace bririlin.common.cfg
{
	public class Config
	{
		public static bool PRINT;
	}
}
