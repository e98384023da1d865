
namespace bririlin.unity.ui
{
	// Stand-in for the host's game pad: only its mode, which a caller may set.
	public class GamePad
	{
		static GamePad instance_ = new GamePad();

		public int mode_;

		public static GamePad GetInstance()
		{
			return instance_;
		}

		public int GetMode()
		{
			return mode_;
		}
	}
}
