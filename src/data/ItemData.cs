using bririlin.unity.util;
using java.io;
using java.lang;
using main;

namespace data
{
	// An item. item.txt: id, timing, name, category (4 = animal, 7 = capped stock), attribute bits
	// (4 = a weapon carried on the back), icon, shot (flight data, -1 = none), stock and state at a
	// new game, special equipment {1 = animal, character}.
	public class ItemData : BaseData
	{
		public string name_;
		public int category_;
		public int attr_;
		public int icon_;
		public int shot_;
		public int[] equipSpecial_;
		public int defStock_;
		public int defState_;

		public int stock_;
		public int state_;

		public ItemData(string[] f)
		{
			id_ = JInteger.ParseInt(f[0]);
			timing_ = JInteger.ParseInt(f[1]);
			name_ = f[2];
			category_ = JInteger.ParseInt(f[3]);
			attr_ = JInteger.ParseInt(f[4]);
			icon_ = JInteger.ParseInt(f[5]);
			shot_ = JInteger.ParseInt(f[6]);
			defStock_ = JInteger.ParseInt(f[7]);
			defState_ = JInteger.ParseInt(f[8]);
			equipSpecial_ = AppData.GetIntArray(f[9]);
		}

		public bool Check(int flag)
		{
			return (attr_ & flag) != 0;
		}

		public void NewGame()
		{
			stock_ = defStock_;
			state_ = defState_;
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			StreamUtil.WriteInt(os, stock_);
			StreamUtil.WriteInt(os, state_);
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			stock_ = StreamUtil.ReadInt(s);
			state_ = StreamUtil.ReadInt(s);
		}
	}
}
