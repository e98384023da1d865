using data;
using game;
using main;

namespace form
{
	// The game form: its state, the focused person, the world mode and the zoom.
	public class FrmGame
	{
		public int state_;
		public Human focus_;
		public bool worldMode_;
		public int scale_ = 100;

		// A new villager joins and is focused; with quiet set it only appears.
		public void AppearNewVillager(Character chara)
		{
			AppearNewVillager(chara, false);
		}

		public void AppearNewVillager(Character chara, bool quiet)
		{
			chara.village_ = true;
			Human human = AppData.GetInstance().CreateHuman(0, chara.id_);
			if (!quiet)
				focus_ = human;
		}

		public void ChangeState(int state)
		{
			state_ = state;
		}

		public bool CheckWorldMode()
		{
			return worldMode_;
		}

		public int GetScale()
		{
			return scale_;
		}
	}
}
