using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.lang;
using main;

namespace data
{
	// A model of map chip (ground, road or building). chipmodel.txt: id, type, flags, width, height,
	// seb (resource set * 1000 + seb), upkeep, depth layers [frame][i] = {layers (first << 16 | end,
	// -1 = all), depth}, and optionally the evade map [frame][row][col] in thirds of a tile (0 = blocked).
	public class ChipModel : BaseData
	{
		public static int TYPE_ROAD = 2;
		public static int TYPE_HOUSE = 1;

		public static int ATTR_WORKER = 1;

		public int type_;
		public int attr_;
		public int flag_;

		public int upkeep_;

		public int[][][] depthLayers_;
		public int[][][] evadeMap_;

		public int frame_;

		public int seb_;

		public int sizeWidth_;

		public int sizeHeight_;

		public ChipModel(string[] f)
		{
			id_ = JInteger.ParseInt(f[0]);
			type_ = JInteger.ParseInt(f[1]);
			attr_ = JInteger.ParseInt(f[2]);
			flag_ = attr_;
			sizeWidth_ = JInteger.ParseInt(f[3]);
			sizeHeight_ = JInteger.ParseInt(f[4]);
			seb_ = JInteger.ParseInt(f[5]);
			upkeep_ = JInteger.ParseInt(f[6]);
			depthLayers_ = AppData.GetInt3Array(f[7]);
			if (f.Length > 8) {
				evadeMap_ = AppData.GetInt3Array(f[8]);
			}
		}

		public void NewGame()
		{
			flag_ = attr_;
			frame_ = 0;
		}

		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			StreamUtil.WriteInt(os, flag_);
			StreamUtil.WriteInt(os, frame_);
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			flag_ = StreamUtil.ReadInt(s);
			frame_ = StreamUtil.ReadInt(s);
		}

		// Frames are rotations: width and height swap on odd frames.
		public int GetWidthNum(int frame)
		{
			return frame % 2 == 0 ? sizeWidth_ : sizeHeight_;
		}

		public int GetHeightNum(int frame)
		{
			return frame % 2 == 0 ? sizeHeight_ : sizeWidth_;
		}

		public ResourceManager GetResource()
		{
			return AppData.apdat_.resChip_[seb_ / 1000];
		}

		public Seb GetSeb()
		{
			return GetResource().seb[seb_ % 1000];
		}
	}
}
