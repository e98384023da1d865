using data;

namespace game
{
	// A building on the map; mapchip_ is its anchor chip, the far corner of its footprint.
	public class Building
	{
		public Human human_;

		// Character index of the resident as loaded or saved (-1 = none); DeserializeFinal links human_.
		public int resident_ = -1;

		public int[] stock_;

		public ChipModel model_;

		public int frame_;

		public MapChip mapchip_;

		// Time left until the building is finished (0 = built).
		public int construct_;

		public bool IsConstructing()
		{
			return construct_ > 0;
		}
	}
}
