using System;

namespace bririlin.unity.util
{
	public class FastVector
	{
		public int elementCount;

		public object[] elementData;

		public FastVector()
		{
		}

		public void AddElement(object o)
		{
			throw new NotImplementedException();
		}

		public void RemoveElementAt(int index)
		{
			throw new NotImplementedException();
		}

		public void RemoveElement(object o)
		{
			throw new NotImplementedException();
		}

		public void RemoveAllElements()
		{
			throw new NotImplementedException();
		}
	}
}
