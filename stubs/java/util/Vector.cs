using System.Collections.Generic;

namespace java.util
{
	public class Vector
	{
		List<object> list_ = new List<object>();

		public Vector()
		{
		}

		public void AddElement(object o)
		{
			list_.Add(o);
		}

		public int Size()
		{
			return list_.Count;
		}

		public object ElementAt(int index)
		{
			return list_[index];
		}

		public object FirstElement()
		{
			// On an empty vector this throws ArgumentOutOfRangeException, where Java throws
			// NoSuchElementException.
			return list_[0];
		}

		public void RemoveElementAt(int index)
		{
			list_.RemoveAt(index);
		}

		public void RemoveAllElements()
		{
			list_.Clear();
		}

		public void InsertElementAt(object o, int index)
		{
			list_.Insert(index, o);
		}

		public void SetElementAt(object o, int index)
		{
			list_[index] = o;
		}
	}
}
