using System;

namespace Assets.Scripts.data
{
	public class MonkeyData
	{
		public static void SaveDataToAndroidExternDir(byte[] data)
		{
			throw new NotImplementedException();
		}
	}
}
