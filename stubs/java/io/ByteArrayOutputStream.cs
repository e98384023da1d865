using System;

namespace java.io
{
	public class ByteArrayOutputStream
	{
		public ByteArrayOutputStream()
		{
		}

		public byte[] ToByteArray()
		{
			throw new NotImplementedException();
		}

		public void Close()
		{
			throw new NotImplementedException();
		}
	}
}
