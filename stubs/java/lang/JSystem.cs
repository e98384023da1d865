using System;

namespace java.lang
{
	public class JSystem
	{
		public static void Arraycopy(object src, int srcPos, object dest, int destPos, int length)
		{
			// Array.Copy widens differing primitive element types, such as int to long, where
			// Java's arraycopy throws ArrayStoreException.
			Array.Copy((Array)src, srcPos, (Array)dest, destPos, length);
		}
	}
}
