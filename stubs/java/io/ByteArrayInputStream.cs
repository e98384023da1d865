using System;

namespace java.io
{
	public class ByteArrayInputStream
	{
		public ByteArrayInputStream(byte[] buf)
		{
		}

		public void Close()
		{
			throw new NotImplementedException();
		}
	}
}
