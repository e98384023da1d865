using java.lang;

namespace data
{
	// A battle stage. stage.txt: id, name, state at a new game (0 locked, 1 open, 2 cleared).
	public class StageData : BaseData
	{
		public string name_;
		public int defState_;
		public int state_;

		public StageData(string[] f)
		{
			id_ = JInteger.ParseInt(f[0]);
			name_ = f[1];
			defState_ = JInteger.ParseInt(f[2]);
		}

		public void NewGame()
		{
			state_ = defState_;
		}
	}
}
