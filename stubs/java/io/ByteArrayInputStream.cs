using System.IO;

namespace java.io
{
	public class ByteArrayInputStream
	{
		internal MemoryStream buf_;

		public ByteArrayInputStream(byte[] buf)
		{
			buf_ = new MemoryStream(buf, false);
		}

		public void Close()
		{
		}
	}
}
