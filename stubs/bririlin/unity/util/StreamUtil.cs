using System;
using System.IO;
using System.Text;
using java.io;

namespace bririlin.unity.util
{
	// Big-endian values like Java's data streams. A string is its UTF-8 bytes after their count
	// as a 2-byte unsigned number (at most 65535 bytes).
	public class StreamUtil
	{
		public static void WriteInt(ByteArrayOutputStream os, int v)
		{
			Write(os, v, 4);
		}

		public static void WriteByte(ByteArrayOutputStream os, sbyte v)
		{
			Write(os, v, 1);
		}

		public static void WriteShort(ByteArrayOutputStream os, short v)
		{
			Write(os, v, 2);
		}

		public static void WriteLong(ByteArrayOutputStream os, long v)
		{
			Write(os, v, 8);
		}

		public static void WriteBoolean(ByteArrayOutputStream os, bool v)
		{
			Write(os, v ? 1 : 0, 1);
		}

		public static void WriteString(ByteArrayOutputStream os, string v)
		{
			// Here the text is encoded as standard UTF-8, unlike Java's writeUTF: U+0000 takes one
			// byte instead of two, and a character beyond U+FFFF takes four bytes instead of two
			// three-byte surrogates.
			byte[] b = Encoding.UTF8.GetBytes(v);
			if (b.Length > 65535) {
				throw new FormatException("string too long: " + b.Length + " bytes");
			}
			Write(os, b.Length, 2);
			os.buf_.Write(b, 0, b.Length);
		}

		public static int ReadInt(ByteArrayInputStream s)
		{
			return (int)Read(s, 4);
		}

		public static sbyte ReadByte(ByteArrayInputStream s)
		{
			return (sbyte)Read(s, 1);
		}

		public static short ReadShort(ByteArrayInputStream s)
		{
			return (short)Read(s, 2);
		}

		public static long ReadLong(ByteArrayInputStream s)
		{
			return Read(s, 8);
		}

		public static bool ReadBoolean(ByteArrayInputStream s)
		{
			return Read(s, 1) != 0;
		}

		public static string ReadString(ByteArrayInputStream s)
		{
			// Bad UTF-8 decodes to U+FFFD here, while Java's readUTF throws
			// UTFDataFormatException.
			return Encoding.UTF8.GetString(ReadBytes(s, (int)Read(s, 2)));
		}

		internal static void WriteBytes(ByteArrayOutputStream os, byte[] b)
		{
			WriteInt(os, b.Length);
			os.buf_.Write(b, 0, b.Length);
		}

		internal static byte[] ReadBytes(ByteArrayInputStream s, int n)
		{
			byte[] b = new byte[n];
			if (s.buf_.Read(b, 0, n) != n) {
				throw new EndOfStreamException();
			}
			return b;
		}

		static void Write(ByteArrayOutputStream os, long v, int n)
		{
			for (int i = n - 1; i >= 0; i--) {
				os.buf_.WriteByte((byte)(v >> (i * 8)));
			}
		}

		static long Read(ByteArrayInputStream s, int n)
		{
			long v = 0;
			for (int i = 0; i < n; i++) {
				int c = s.buf_.ReadByte();
				if (c < 0) {
					throw new EndOfStreamException();
				}
				v = (v << 8) | (uint)c;
			}
			return v;
		}
	}
}
