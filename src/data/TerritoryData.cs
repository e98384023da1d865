using bririlin.unity.util;
using java.io;
using java.lang;

namespace data
{
	// A passage or war area. territory.txt: id, timing, state at a new game (0 closed, 1 open).
	public class TerritoryData : BaseData
	{
		public int defState_;
		public int state_;

		public TerritoryData(string[] f)
		{
			id_ = JInteger.ParseInt(f[0]);
			timing_ = JInteger.ParseInt(f[1]);
			defState_ = JInteger.ParseInt(f[2]);
		}

		public void NewGame()
		{
			state_ = defState_;
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			StreamUtil.WriteInt(os, state_);
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			state_ = StreamUtil.ReadInt(s);
		}
	}
}
