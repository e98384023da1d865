
namespace bririlin.unity.ui
{
	// Stand-in for the host's canvas input: the soft key labels and the keys pulsed this frame,
	// set by the caller.
	public class Canvas
	{
		public string softLabelL_ = "";

		public string softLabelR_ = "";

		public int keyPulse_;

		public string GetSoftLabelL()
		{
			return softLabelL_;
		}

		public string GetSoftLabelR()
		{
			return softLabelR_;
		}

		public bool CheckKeyPulse(int key)
		{
			return (keyPulse_ & key) != 0;
		}
	}
}
