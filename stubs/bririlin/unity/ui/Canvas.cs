using System;

namespace bririlin.unity.ui
{
	public class Canvas
	{
		public string GetSoftLabelL()
		{
			throw new NotImplementedException();
		}

		public string GetSoftLabelR()
		{
			throw new NotImplementedException();
		}

		public bool CheckKeyPulse(int key)
		{
			throw new NotImplementedException();
		}
	}
}
