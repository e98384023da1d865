using bririlin.unity.util;

namespace battle
{
	// The battle form: the fighters on the field and the ones popped up.
	public class FrmAction
	{
		public FastVector allFighters_ = new FastVector();

		public FastVector pop_ = new FastVector();
	}
}
