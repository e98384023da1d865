using System.IO;

namespace java.io
{
	public class ByteArrayOutputStream
	{
		internal MemoryStream buf_ = new MemoryStream();

		public ByteArrayOutputStream()
		{
		}

		public byte[] ToByteArray()
		{
			return buf_.ToArray();
		}

		public void Close()
		{
		}
	}
}
