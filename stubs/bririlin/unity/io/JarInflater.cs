using System.IO;
using System.IO.Compression;

namespace bririlin.unity.io
{
	// Reads the entries of a zip archive held in memory.
	public class JarInflater
	{
		ZipArchive zip_;

		public JarInflater(byte[] data)
		{
			zip_ = new ZipArchive(new MemoryStream(data, false), ZipArchiveMode.Read);
		}

		// The bytes of the named entry, or null when the archive has none.
		public byte[] GetData(string name)
		{
			ZipArchiveEntry e = zip_.GetEntry(name);
			if (e == null) {
				return null;
			}
			MemoryStream m = new MemoryStream();
			using (Stream s = e.Open()) {
				s.CopyTo(m);
			}
			return m.ToArray();
		}

		public void Close()
		{
			zip_.Dispose();
		}
	}
}
