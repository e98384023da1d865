
namespace surface
{
	// The game's screen: its width and the width of the side soft keys, set by the start.
	public class GameView
	{
		static GameView instance_;
		public int gameWidth_;
		public int sideSoftWidth_;

		public static GameView GetInstance()
		{
			if (instance_ == null)
				instance_ = new GameView();
			return instance_;
		}

		public int GetGameWidth()
		{
			return gameWidth_;
		}

		public int GetSideSoftWidth()
		{
			return sideSoftWidth_;
		}
	}
}
