using bririlin.unity.util;

namespace battle
{
	// A fighter of the battle form: its character, direction, flag, back piece, pet and the
	// scripts it runs, first one first.
	public class Fighter
	{
		public int dir_;

		public int chara_;

		public int flagNo_ = -1;

		public int back_ = -1;

		public int[] pet_;

		public FastVector scripts_ = new FastVector();

		public Fighter(int chara)
		{
			chara_ = chara;
		}

		public int[] GetFirstScript()
		{
			if (scripts_.elementCount == 0) {
				return null;
			}
			return (int[])scripts_.elementData[0];
		}
	}
}
