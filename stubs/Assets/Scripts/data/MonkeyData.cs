using System.IO;
using bririlin.unity.io;

namespace Assets.Scripts.data
{
	// Stand-in for the device: the copy of a save meant for the device's external folder goes to
	// extern.dat in the records folder.
	public class MonkeyData
	{
		public static void SaveDataToAndroidExternDir(byte[] data)
		{
			Directory.CreateDirectory(RecordStore.Root());
			File.WriteAllBytes(Path.Combine(RecordStore.Root(), "extern.dat"), data);
		}
	}
}
