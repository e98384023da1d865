using bririlin.unity.util;
using java.io;
using java.lang;
using main;

namespace data
{
	// A lord of the world map. lord.txt: id, timing, name, family name, army name, type (0 village,
	// 1 general, 2/4 special wars, 3 imperial, 5 Tokugawa), state at a new game (0 hidden,
	// 1 revealed, 2 owned), auto connect (1 = joined by roads), position {column, row} (empty = not
	// on the map), soldiers at a new game, most soldiers, march time.
	public class LordData : BaseData
	{
		public int type_;
		public bool autoConnect_;
		public string defName_;
		public string defFname_;
		public string defGname_;
		public int defState_;
		public int[] defPosition_;
		public int defSoldier_;
		public int soldierMax_;
		public int marchTime_;

		public int state_;
		public string name_;
		public string fname_;
		public string gname_;
		public int[] position_;
		public int soldier_;
		public int soldierRatio_;

		public LordData(string[] f)
		{
			id_ = JInteger.ParseInt(f[0]);
			timing_ = JInteger.ParseInt(f[1]);
			defName_ = f[2];
			defFname_ = f[3];
			defGname_ = f[4];
			type_ = JInteger.ParseInt(f[5]);
			defState_ = JInteger.ParseInt(f[6]);
			autoConnect_ = f[7].Equals("1");
			defPosition_ = AppData.GetIntArray(f[8]);
			defSoldier_ = JInteger.ParseInt(f[9]);
			soldierMax_ = JInteger.ParseInt(f[10]);
			marchTime_ = JInteger.ParseInt(f[11]);
		}

		public void NewGame()
		{
			state_ = defState_;
			name_ = defName_;
			fname_ = defFname_;
			gname_ = defGname_;
			position_ = (int[])defPosition_.Clone();
			soldier_ = defSoldier_;
		}

		public void ChangeState(int state)
		{
			state_ = state;
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			StreamUtil.WriteInt(os, state_);
			StreamUtil.WriteString(os, name_);
			StreamUtil.WriteString(os, fname_);
			StreamUtil.WriteString(os, gname_);
			StreamUtil.WriteInt(os, soldier_);
			StreamUtil.WriteInt(os, soldierRatio_);
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			state_ = StreamUtil.ReadInt(s);
			name_ = StreamUtil.ReadString(s);
			fname_ = StreamUtil.ReadString(s);
			gname_ = StreamUtil.ReadString(s);
			soldier_ = StreamUtil.ReadInt(s);
			soldierRatio_ = StreamUtil.ReadInt(s);
		}

		// The imperial corps is back at full strength.
		public void ResetImperialCorps()
		{
			soldier_ = soldierMax_;
			UpdateSoldierRatio();
		}

		public int GetMarchTime()
		{
			return marchTime_;
		}

		// Soldiers in percent of the most; 0 for a lord with no army.
		public void UpdateSoldierRatio()
		{
			soldierRatio_ = soldierMax_ > 0 ? soldier_ * 100 / soldierMax_ : 0;
		}
	}
}
