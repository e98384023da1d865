using System;

namespace java.lang
{
	public class JTool
	{
		// Builds a jagged array of T with the given lengths; when T has more ranks than dims,
		// the innermost arrays stay null.
		public static T MakeArray<T>(int[] dims)
		{
			return (T)(object)Make(typeof(T), dims, 0);
		}

		static Array Make(Type t, int[] dims, int d)
		{
			Type e = t.GetElementType();
			Array a = Array.CreateInstance(e, dims[d]);
			if (d + 1 < dims.Length) {
				for (int i = 0; i < dims[d]; i++) {
					a.SetValue(Make(e, dims, d + 1), i);
				}
			}
			return a;
		}
	}
}
