/*
 * Holds one static flag, ISSaveOut, which starts false and has no logic here.
 */
namespace game
{
	public class GameDefines
	{
		public static bool ISSaveOut;
	}
}
