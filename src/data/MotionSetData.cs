using java.lang;
using main;

namespace data
{
	// A motion. motionset.txt: id, attribute bits (1 = repeat), then one field a motion type:
	// "normal@weapon drawn", each with its postures split by '&', each "speed,frame,frame...".
	public class MotionSetData : BaseData
	{
		public static int ATTR_REPEAT = 1;

		public int attr_;
		public MotionData[][] motions_;

		public MotionSetData(string[] f)
		{
			id_ = JInteger.ParseInt(f[0]);
			attr_ = JInteger.ParseInt(f[1]);
			motions_ = new MotionData[f.Length - 2][];
			for (int i = 0; i < motions_.Length; i++) {
				int[][][] m = AppData.GetInt3Array(f[2 + i]);
				motions_[i] = new MotionData[m.Length];
				for (int j = 0; j < m.Length; j++) {
					motions_[i][j] = new MotionData(m[j]);
				}
			}
		}

		// A motion set holds nothing that play changes.
		public void NewGame()
		{
		}

		public bool Check(int flag)
		{
			return (attr_ & flag) != 0;
		}
	}
}
