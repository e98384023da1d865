using data;

namespace game
{
	// One cell of the map. drawX_/drawY_ is the top left of its 60x30 isometric diamond.
	public class MapChip
	{
		public int drawX_;

		public int drawY_;

		public int xi_;

		public int yi_;

		// [route layer 0 road | 1 field][DIRECT1 direction] = cost to that neighbour, -1 = no way.
		public int[][] neighborRouteCost_;

		public ChipModel model_;

		public int frame_;

		public Building building_;

		public MapChip parent_;

		public MapChip(int xi, int yi, ChipModel model, int frame, int drawX, int drawY)
		{
			xi_ = xi;
			yi_ = yi;
			model_ = model;
			frame_ = frame;
			drawX_ = drawX;
			drawY_ = drawY;
			parent_ = this;
		}

		public int GetModelType()
		{
			return model_.type_;
		}

		public Building GetBuilding()
		{
			return building_;
		}

		public ChipModel GetModel()
		{
			return model_;
		}

		public MapChip GetParent()
		{
			return parent_;
		}

		public int GetFrame()
		{
			return frame_;
		}

		// The centre of the chip, or of the whole footprint for a chip of a building.
		public int[] GetCenter()
		{
			int w = model_.GetWidthNum(frame_) - 1;
			int h = model_.GetHeightNum(frame_) - 1;
			return new int[] { parent_.drawX_ + 30 - (w - h) * 15, parent_.drawY_ + 15 - (w + h) * 15 / 2 };
		}

		public int[][] GetEvadeMap()
		{
			if (building_ == null || model_.evadeMap_ == null) {
				return null;
			}
			return model_.evadeMap_[frame_];
		}

		// The chip's place in its building's footprint, in tiles from the footprint's first corner.
		public int[] GetRelationalOffset()
		{
			return new int[] { xi_ - parent_.xi_ + model_.GetWidthNum(frame_) - 1, yi_ - parent_.yi_ + model_.GetHeightNum(frame_) - 1 };
		}

		public bool IsConstructing()
		{
			return building_ != null && building_.IsConstructing();
		}
	}
}
