using java.lang;
using main;

namespace data
{
	// An event: its script (lines of ints, op first) and the texts its lines refer to.
	public class EventData : BaseData
	{
		public int[][] execsScript_;
		public string[] texts_;

		// Fields: id, timing, script (GetInt2Array form, empty = none), then one text a field.
		public EventData(string[] f)
		{
			id_ = JInteger.ParseInt(f[0]);
			timing_ = JInteger.ParseInt(f[1]);
			if (f[2].Length > 0)
				execsScript_ = AppData.GetInt2Array(f[2]);
			texts_ = new string[f.Length - 3];
			JSystem.Arraycopy(f, 3, texts_, 0, texts_.Length);
		}
	}
}
