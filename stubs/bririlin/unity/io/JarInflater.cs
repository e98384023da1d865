using System;

namespace bririlin.unity.io
{
	public class JarInflater
	{
		public JarInflater(byte[] data)
		{
		}

		public byte[] GetData(string name)
		{
			throw new NotImplementedException();
		}

		public void Close()
		{
			throw new NotImplementedException();
		}
	}
}
