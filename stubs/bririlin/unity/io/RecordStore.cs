using System;

namespace bririlin.unity.io
{
	public class RecordStore
	{
		public static RecordStore OpenRecordStore(int id)
		{
			throw new NotImplementedException();
		}

		public static byte[] ReadRecord(int store, int record)
		{
			throw new NotImplementedException();
		}

		public byte[] ReadRecord(int record)
		{
			throw new NotImplementedException();
		}

		public void WriteRecord(int record, byte[][] data)
		{
			throw new NotImplementedException();
		}

		public void CloseRecordStore()
		{
			throw new NotImplementedException();
		}
	}
}
