using System;

namespace bririlin.unity.ui
{
	public class Font
	{
		public int GetHeight()
		{
			throw new NotImplementedException();
		}

		public int GetSize()
		{
			throw new NotImplementedException();
		}

		public void SetSize(int size, bool b)
		{
			throw new NotImplementedException();
		}

		public int StringWidth(string s)
		{
			throw new NotImplementedException();
		}
	}
}
