using System;

namespace bririlin.unity.util
{
	public class FastVector
	{
		public int elementCount;

		public object[] elementData = new object[10];

		public FastVector()
		{
		}

		public void AddElement(object o)
		{
			if (elementCount == elementData.Length) {
				Array.Resize(ref elementData, elementData.Length * 2);
			}
			elementData[elementCount++] = o;
		}

		public void RemoveElementAt(int index)
		{
			Array.Copy(elementData, index + 1, elementData, index, elementCount - index - 1);
			elementData[--elementCount] = null;
		}

		public void RemoveElement(object o)
		{
			int i = Array.IndexOf(elementData, o, 0, elementCount);
			if (i >= 0) {
				RemoveElementAt(i);
			}
		}

		public void RemoveAllElements()
		{
			Array.Clear(elementData, 0, elementCount);
			elementCount = 0;
		}
	}
}
