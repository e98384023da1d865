using System;

namespace bririlin.unity.ui
{
	public class GamePad
	{
		public static GamePad GetInstance()
		{
			throw new NotImplementedException();
		}

		public int GetMode()
		{
			throw new NotImplementedException();
		}
	}
}
