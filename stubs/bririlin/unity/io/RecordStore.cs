using System;
using System.IO;

namespace bririlin.unity.io
{
	// Store N is the folder N and record M the file M in it, under the folder named by
	// RECORDSTORE_DIR, else "records" beside the program.
	public class RecordStore
	{
		string dir_;

		internal static string Root()
		{
			string d = Environment.GetEnvironmentVariable("RECORDSTORE_DIR");
			return string.IsNullOrEmpty(d) ? Path.Combine(AppContext.BaseDirectory, "records") : d;
		}

		public static RecordStore OpenRecordStore(int id)
		{
			RecordStore a = new RecordStore();
			a.dir_ = Path.Combine(Root(), id.ToString());
			Directory.CreateDirectory(a.dir_);
			return a;
		}

		// Returns null when the record does not exist.
		public static byte[] ReadRecord(int store, int record)
		{
			string f = Path.Combine(Root(), store.ToString(), record.ToString());
			return File.Exists(f) ? File.ReadAllBytes(f) : null;
		}

		public byte[] ReadRecord(int record)
		{
			string f = Path.Combine(dir_, record.ToString());
			return File.Exists(f) ? File.ReadAllBytes(f) : null;
		}

		// Writes the chunks one after another as the record.
		public void WriteRecord(int record, byte[][] data)
		{
			using (FileStream f = File.Create(Path.Combine(dir_, record.ToString()))) {
				for (int i = 0; i < data.Length; i++) {
					f.Write(data[i], 0, data[i].Length);
				}
			}
		}

		public void CloseRecordStore()
		{
			dir_ = null;
		}
	}
}
