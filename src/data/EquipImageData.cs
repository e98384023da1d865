using java.lang;

namespace data
{
	// An equipment image. equipimage.txt: id, y offset when it replaces a head (chimpanOffset).
	public class EquipImageData
	{
		public int chimpanOffset_;

		public EquipImageData(string[] f)
		{
			chimpanOffset_ = JInteger.ParseInt(f[1]);
		}
	}
}
