using bririlin.unity.util;
using java.io;
using java.lang;
using main;

namespace data
{
	// A person. character.txt: id, timing, name, type (3 = animal), attribute bits, village (1 = lives
	// there at a new game), head, equipment (item ids, -1 = none), body images, motion type, arms
	// type, status (speech at 4), durability, family series (-1 = none), render entries: one group a
	// render type split by '@', entries by '&', each "type,id,flags,equip image" (-1 = none).
	public class Character : BaseData
	{
		public const int ATTR_BACK_ARMS = 1;
		public const int ATTR_PLAYER = 64;

		// 家系: [series] = the ids of the characters of that family, in id order.
		public static int[][] seriesTable_;

		public static void MakeNPCSeriesTable()
		{
			Character[] c = AppData.apdat_.characters_;
			int n = 0;
			for (int i = 0; i < c.Length; i++) {
				if (n <= c[i].series_)
					n = c[i].series_ + 1;
			}
			int[] size = new int[n];
			for (int i = 0; i < c.Length; i++) {
				if (c[i].series_ >= 0)
					size[c[i].series_]++;
			}
			seriesTable_ = new int[n][];
			for (int i = 0; i < n; i++) {
				seriesTable_[i] = new int[size[i]];
				size[i] = 0;
			}
			for (int i = 0; i < c.Length; i++) {
				int s = c[i].series_;
				if (s >= 0)
					seriesTable_[s][size[s]++] = i;
			}
		}

		public string name_;
		public bool village_;
		public int[] equip_;
		public int durability_;

		public string defName_;
		public bool defVillage_;
		public int[] defEquip_;
		public int maxDurability_;
		public int type_;
		public int attr_;
		public int head_;
		public int[] body_;
		public int motionType_;
		public int armsType_;
		public int[] status_;
		public int series_;
		public int[][] renderInfo_;
		public int[][] renderId_;

		public Character(string[] f)
		{
			Load(f);
		}

		public bool Check(int flag)
		{
			return (attr_ & flag) != 0;
		}

		// Takes the looks and abilities of src under the given name; keeps its own id, timing,
		// village, family and player bit. NewGame then puts them in play.
		public void TakeCopy(Character src, string name)
		{
			defName_ = name;
			type_ = src.type_;
			attr_ = src.attr_ & ~ATTR_PLAYER | attr_ & ATTR_PLAYER;
			head_ = src.head_;
			body_ = src.body_;
			defEquip_ = src.defEquip_;
			motionType_ = src.motionType_;
			armsType_ = src.armsType_;
			status_ = src.status_;
			maxDurability_ = src.maxDurability_;
			renderInfo_ = src.renderInfo_;
			renderId_ = src.renderId_;
		}

		public void NewGame()
		{
			name_ = defName_;
			village_ = defVillage_;
			equip_ = (int[])defEquip_.Clone();
			durability_ = maxDurability_;
		}

		public void Load(object source)
		{
			string[] f = (string[])source;
			id_ = JInteger.ParseInt(f[0]);
			timing_ = JInteger.ParseInt(f[1]);
			defName_ = f[2];
			type_ = JInteger.ParseInt(f[3]);
			attr_ = JInteger.ParseInt(f[4]);
			defVillage_ = f[5].Equals("1");
			head_ = JInteger.ParseInt(f[6]);
			defEquip_ = AppData.GetIntArray(f[7]);
			body_ = AppData.GetIntArray(f[8]);
			motionType_ = JInteger.ParseInt(f[9]);
			armsType_ = JInteger.ParseInt(f[10]);
			status_ = AppData.GetIntArray(f[11]);
			maxDurability_ = JInteger.ParseInt(f[12]);
			series_ = JInteger.ParseInt(f[13]);
			int[][][] r = AppData.GetInt3Array(f[14]);
			renderInfo_ = new int[r.Length][];
			renderId_ = new int[r.Length][];
			for (int i = 0; i < r.Length; i++) {
				renderInfo_[i] = new int[r[i].Length];
				renderId_[i] = new int[r[i].Length];
				for (int j = 0; j < r[i].Length; j++) {
					renderInfo_[i][j] = r[i][j][0] << 24 | r[i][j][1] << 8 | r[i][j][2];
					renderId_[i][j] = r[i][j][3];
				}
			}
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			StreamUtil.WriteString(os, name_);
			StreamUtil.WriteBoolean(os, village_);
			StreamUtil.WriteInt(os, durability_);
			StreamUtil.WriteByte(os, (sbyte)equip_.Length);
			for (int i = 0; i < equip_.Length; i++) {
				StreamUtil.WriteInt(os, equip_[i]);
			}
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			name_ = StreamUtil.ReadString(s);
			village_ = StreamUtil.ReadBoolean(s);
			durability_ = StreamUtil.ReadInt(s);
			equip_ = new int[StreamUtil.ReadByte(s)];
			for (int i = 0; i < equip_.Length; i++) {
				equip_[i] = StreamUtil.ReadInt(s);
			}
		}

		public bool CheckVillage()
		{
			return village_;
		}

		public ItemData GetEquip(int slot)
		{
			return equip_[slot] == -1 ? null : AppData.apdat_.itemData_[equip_[slot]];
		}

		public int GetArmsType()
		{
			return armsType_;
		}

		public bool CheckBackArms()
		{
			return Check(ATTR_BACK_ARMS);
		}

		public int GetMotionType()
		{
			return motionType_;
		}

		public int GetStatus(int index)
		{
			return status_[index];
		}

		public int GetDurability()
		{
			return durability_;
		}
	}
}
