using System;
using java.io;

namespace bririlin.unity.util
{
	public class StreamUtil
	{
		public static void WriteInt(ByteArrayOutputStream os, int v)
		{
			throw new NotImplementedException();
		}

		public static void WriteByte(ByteArrayOutputStream os, sbyte v)
		{
			throw new NotImplementedException();
		}

		public static void WriteShort(ByteArrayOutputStream os, short v)
		{
			throw new NotImplementedException();
		}

		public static void WriteLong(ByteArrayOutputStream os, long v)
		{
			throw new NotImplementedException();
		}

		public static void WriteBoolean(ByteArrayOutputStream os, bool v)
		{
			throw new NotImplementedException();
		}

		public static void WriteString(ByteArrayOutputStream os, string v)
		{
			throw new NotImplementedException();
		}

		public static int ReadInt(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}

		public static sbyte ReadByte(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}

		public static short ReadShort(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}

		public static long ReadLong(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}

		public static bool ReadBoolean(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}

		public static string ReadString(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}
	}
}
