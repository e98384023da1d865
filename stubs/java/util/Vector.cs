using System;

namespace java.util
{
	public class Vector
	{
		public Vector()
		{
		}

		public void AddElement(object o)
		{
			throw new NotImplementedException();
		}

		public int Size()
		{
			throw new NotImplementedException();
		}

		public object ElementAt(int index)
		{
			throw new NotImplementedException();
		}

		public object FirstElement()
		{
			throw new NotImplementedException();
		}

		public void RemoveElementAt(int index)
		{
			throw new NotImplementedException();
		}

		public void RemoveAllElements()
		{
			throw new NotImplementedException();
		}

		public void InsertElementAt(object o, int index)
		{
			throw new NotImplementedException();
		}

		public void SetElementAt(object o, int index)
		{
			throw new NotImplementedException();
		}
	}
}
