/*
 * Models one villager: identity, walk state, carried items and links to three buildings, along
 * with its save format. Ids come from a static counter that Deserialize pushes past every loaded
 * id, so people created after a load never reuse one. Loading has two phases. Deserialize reads
 * plain values and parks the building anchors in links_. DeserializeFinal, run once the map's
 * chips hold their buildings, turns those anchors back into references.
 */
using System;
using bririlin.unity.util;
using java.io;
using main;

namespace game
{
	// A person walking the village map. x_/y_ is the position in map pixels (the space of drawX_/drawY_).
	public class Human
	{
		public static int STATE_STAY = 0;

		public static int POWER_MAX = 100;

		/// <summary>
		/// Starts at 1, so the constructor never hands out id 0.
		/// </summary>
		static int nextId_ = 1;

		public Human(int type, int charaIndex)
		{
			id_ = nextId_++;
			type_ = type;
			characterIndex_ = charaIndex;
			// Starts empty; saving and loading go by pickItemNum_, which must never exceed the
			// number of rows here.
			pickItem_ = new int[0][];
		}

		public int id_;

		public int type_;

		public int characterIndex_;

		public int state_;

		// The script the person runs, one int[] a line; null = none.
		public int[][] script_;

		public int dir_;

		public int headDir_ = -1;

		/// <summary>
		/// Number of pickItem_ rows in use; each row is saved as its [0] and [1].
		/// </summary>
		public int pickItemNum_;

		public int[][] pickItem_;

		public int hideCount_;

		public int x_;

		public int y_;

		public int power_;

		public int powerDecimal_;

		public int queueXi_ = -1;

		public int queueYi_ = -1;

		public int queueType_ = -1;

		public int queueIndex_ = -1;

		public int queueDirection_ = -1;

		public Building house_;

		public Building visit_;

		public Building workshop_;

		// Anchor chips {xi, yi} of house_, visit_ and workshop_ as read back, until DeserializeFinal.
		int[] links_;

		public int[] GetFirstScript()
		{
			return script_ == null ? null : script_[0];
		}

		/// <summary>
		/// Removes the (rows - 1) * 30 shift that Map.LoadMap adds to each chip's x, then turns the
		/// pixel position into chip indices. With 10 rows, x_ = 300 and y_ = 60 give x = 300 - 270
		/// = 30, xi = floor((30 + 120 - 30) / 60) = 2 and yi = floor((120 - 30 + 30) / 60) = 2.
		/// Indices outside the map are clamped to its edge, and the width is taken from row 0.
		/// </summary>
		public MapChip GetMapChip()
		{
			MapChip[][] mcs = AppData.apdat_.map_.mapchips_;
			int x = x_ - (mcs.Length - 1) * 30;
			int xi = (int)Math.Floor((x + y_ * 2 - 30) / 60.0);
			int yi = (int)Math.Floor((y_ * 2 - x + 30) / 60.0);
			return mcs[AppData.Clamp(yi, 0, mcs.Length - 1)][AppData.Clamp(xi, 0, mcs[0].Length - 1)];
		}

		public int GetPowerMax()
		{
			return POWER_MAX;
		}

		public void ChangeState(int state)
		{
			// Dropping script_ makes the new state start with no script, so GetFirstScript returns
			// null until one is set.
			state_ = state;
			script_ = null;
		}

		/// <summary>
		/// Drops only the script and the building links; id, position and items stay as they are.
		/// </summary>
		public void Dispose()
		{
			script_ = null;
			house_ = null;
			visit_ = null;
			workshop_ = null;
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			// This array's order is the save layout; Deserialize reads the same 17 ints in the
			// same order, so both must change together.
			int[] v = { id_, type_, characterIndex_, state_, dir_, headDir_, x_, y_, power_, powerDecimal_, hideCount_, queueXi_, queueYi_, queueType_, queueIndex_, queueDirection_, pickItemNum_ };
			for (int i = 0; i < v.Length; i++) {
				StreamUtil.WriteInt(os, v[i]);
			}
			for (int i = 0; i < pickItemNum_; i++) {
				StreamUtil.WriteInt(os, pickItem_[i][0]);
				StreamUtil.WriteInt(os, pickItem_[i][1]);
			}
			// References cannot be written, so each building is saved as its anchor chip's xi, yi,
			// or -1, -1 when unset.
			Building[] b = { house_, visit_, workshop_ };
			for (int i = 0; i < b.Length; i++) {
				StreamUtil.WriteInt(os, b[i] == null ? -1 : b[i].mapchip_.xi_);
				StreamUtil.WriteInt(os, b[i] == null ? -1 : b[i].mapchip_.yi_);
			}
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			id_ = StreamUtil.ReadInt(s);
			// Keeps the constructor from reusing a loaded id: loading id 7 while nextId_ is 3
			// moves it to 8.
			if (nextId_ <= id_) {
				nextId_ = id_ + 1;
			}
			type_ = StreamUtil.ReadInt(s);
			characterIndex_ = StreamUtil.ReadInt(s);
			state_ = StreamUtil.ReadInt(s);
			dir_ = StreamUtil.ReadInt(s);
			headDir_ = StreamUtil.ReadInt(s);
			x_ = StreamUtil.ReadInt(s);
			y_ = StreamUtil.ReadInt(s);
			power_ = StreamUtil.ReadInt(s);
			powerDecimal_ = StreamUtil.ReadInt(s);
			hideCount_ = StreamUtil.ReadInt(s);
			queueXi_ = StreamUtil.ReadInt(s);
			queueYi_ = StreamUtil.ReadInt(s);
			queueType_ = StreamUtil.ReadInt(s);
			queueIndex_ = StreamUtil.ReadInt(s);
			queueDirection_ = StreamUtil.ReadInt(s);
			pickItemNum_ = StreamUtil.ReadInt(s);
			// Sized exactly to the saved count, so after a load pickItem_.Length equals
			// pickItemNum_.
			pickItem_ = new int[pickItemNum_][];
			for (int i = 0; i < pickItemNum_; i++) {
				pickItem_[i] = new int[] { StreamUtil.ReadInt(s), StreamUtil.ReadInt(s) };
			}
			// Three xi, yi pairs in the order house, visit, workshop.
			links_ = new int[6];
			for (int i = 0; i < links_.Length; i++) {
				links_[i] = StreamUtil.ReadInt(s);
			}
		}

		// Links house_, visit_ and workshop_ back to the buildings at the saved anchor chips.
		public void DeserializeFinal()
		{
			// Deserialize must have run first, or links_ is null and this throws.
			house_ = GetBuilding(links_[0], links_[1]);
			visit_ = GetBuilding(links_[2], links_[3]);
			workshop_ = GetBuilding(links_[4], links_[5]);
		}

		static Building GetBuilding(int xi, int yi)
		{
			// Only xi is tested for -1; Serialize always writes both as -1 together.
			return xi == -1 ? null : AppData.apdat_.map_.mapchips_[yi][xi].GetBuilding();
		}
	}
}
