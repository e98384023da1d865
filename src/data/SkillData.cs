using bririlin.unity.util;
using java.io;
using java.lang;

namespace data
{
	// A skill. skill.txt: id, name, level at a new game (0 = not learnt).
	public class SkillData : BaseData
	{
		public string name_;
		public int defLevel_;
		public int level_;

		public SkillData(string[] f)
		{
			id_ = JInteger.ParseInt(f[0]);
			name_ = f[1];
			defLevel_ = JInteger.ParseInt(f[2]);
		}

		public void NewGame()
		{
			level_ = defLevel_;
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			StreamUtil.WriteInt(os, level_);
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			level_ = StreamUtil.ReadInt(s);
		}
	}
}
