using System;

namespace bririlin.unity.io
{
	public class Property
	{
		public int[] ints;

		public long[] lngs;

		public string[] strs;

		public byte[][] bins;

		public Property[] pros;

		public Property(Property[] p, int[] i, long[] l, string[] s, byte[][] b)
		{
		}

		public void Load(byte[] data)
		{
			throw new NotImplementedException();
		}

		public byte[] ToByteArray()
		{
			throw new NotImplementedException();
		}

		public void DisposeBin()
		{
			throw new NotImplementedException();
		}
	}
}
