using java.lang;

namespace data
{
	// An imperial rank. imperial.txt: id, level, title.
	public class ImperialData
	{
		public int level_;
		public string name_;

		public ImperialData(string[] f)
		{
			level_ = JInteger.ParseInt(f[1]);
			name_ = f[2];
		}
	}
}
