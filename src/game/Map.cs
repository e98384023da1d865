/*
 * Holds the village grid of MapChip and its Building list, builds them from text resources and
 * keeps them in step with saves. LoadMap parses the chip rows and building lines, stamps each
 * building over its footprint and indexes it by model id and by model type. Setup then fills each
 * chip's route costs to its four neighbours. Saves cover only building state. Deserialize
 * overwrites the buildings in the order LoadMap created them, and DeserializeFinal, run once
 * people are loaded, turns saved resident values back into Human references.
 */
using System;
using bririlin.unity.util;
using java.io;
using java.util;
using java.lang;
using data;
using System.Text;
using main;

namespace game
{
	public class Map
	{
		public const int OBJ_HUMAN = 1;

		public const int OBJ_CHIP = 2;

		public const int OBJ_FUKIDASHI = 0;

		public const int OBJ_COMMON_SEB = 4;

		public const int OBJ_GAME_SEB = 3;

		public const int OBJ_CHIP_SEB = 5;

		public const int OBJ_EFE_LATERAL_POWER = 6;

		public const int OBJ_EFE_EXCALIBUR = 7;

		public const int OBJ_GADGET_SEB = 8;

		public const int OBJ_BOMB_COVER_SEB = 9;

		public const int OBJ_EQUIP_ACTION_SEB = 10;

		public const int OBJ_HUMAN2 = 11;

		public const int OBJ_BODY_SEB = 12;

		public const int OBJ_BATTLE_SEB = 13;

		public const int OBJ_BATTLE_NUM = 14;

		public const int OBJ_EFE_DISTURB = 15;

		public const int OBJ_EFE_TIMEZONE = 16;

		public const int OBJ_STGOBJ_SEB = 17;

		public const int OBJ_RECT = 18;

		public const int OBJ_EFE_LIGHT = 19;

		public const int OBJ_WORLD_SEB = 20;

		public const int OBJ_RESIDENT = 21;

		public const int OBJ_WHUMAN = 22;

		public const int OBJ_WBATTLE_NUM = 23;

		public const int OBJ_EFW_GAUGE = 24;

		public const int OBJ_EFD_MINE_FRAME = 25;

		/// <summary>
		/// These light and OBJ_EFD_ values reuse numbers from the OBJ_ list above (several are 0),
		/// so a value alone does not tell which list it belongs to.
		/// </summary>
		public const int OBJ_EFE_LIGHT_TYPE_BONFIRE = 0;

		public const int OBJ_EFD_STEAM = 0;

		public const int OBJ_EFD_DESTRUCT_RUN = 6;

		public const int OBJ_EFD_MINE = 3;

		public const int OBJ_EFD_WORLD_SMOKE = 4;

		public const int OBJ_EFD_WORLD_EXPLOSION = 5;

		public const int OBJ_EFD_TERRITORY = 1;

		public static int ZLIST_WORKSPACE = 1;

		public static int ZLIST_GONDOLA = 2;

		/// <summary>
		/// LoadMap and Human.GetMapChip write 30 and 60 as literals, so changing this value does
		/// not change them.
		/// </summary>
		public static int CHIP_W = 30;

		public static int CHIP_HALF_H = 15;

		// Corner lifts {top, right, bottom, left} of each slope type: the four edges, then the four corners.
		public static int[][] SLOPE_ALTITUDE = { new int[] { 1, 1, 0, 0 }, new int[] { 0, 1, 1, 0 }, new int[] { 0, 0, 1, 1 }, new int[] { 1, 0, 0, 1 },
			new int[] { 1, 0, 0, 0 }, new int[] { 0, 1, 0, 0 }, new int[] { 0, 0, 1, 0 }, new int[] { 0, 0, 0, 1 } };

		// river.txt: a river chip's frame, then the neighbour masks (bit d = water in DIRECT1 direction d) that select it.
		public static int[][] riverPattern_;

		/// <summary>
		/// The table has one slot per non-blank line, and each line lands at the index in its first
		/// column. Those indices must therefore run from 0 to lines - 1. A repeated index
		/// overwrites the earlier line and leaves some other slot null.
		/// </summary>
		public static void LoadRiverPattern(byte[] data)
		{
			string[] lines = ReadLines(data);
			riverPattern_ = new int[lines.Length][];
			for (int i = 0; i < lines.Length; i++) {
				string[] f = lines[i].Split('\t');
				riverPattern_[JInteger.ParseInt(f[0])] = AppData.GetIntArray(f[1]);
			}
		}

		internal static string[] ReadLines(byte[] data)
		{
			// Removing \r lets CRLF files parse like LF ones. RemoveEmptyEntries drops blank
			// lines, a trailing newline included, so line positions count only non-blank lines.
			return Encoding.UTF8.GetString(data).Replace("\r", "").Split('\n', StringSplitOptions.RemoveEmptyEntries);
		}

		public Map()
		{
		}

		public MapChip[][] mapchips_;

		public Vector[] modelTable_;

		public Vector[] modelTypeTable_;

		public Vector buildings_;

		// map00.mab: "width<TAB>height", then one line a row of chips ("model" or "model,frame"), then one
		// line a building: anchor xi, anchor yi, model, frame, resident (-1 = none), construction time,
		// and optionally its stock as "item,count&item,count". The anchor is the footprint's far corner
		// (largest xi, yi). The tables are filled here, as LoadGame reads modelTable_ before Setup.
		public void LoadMap(byte[] data)
		{
			string[] lines = ReadLines(data);
			// Header line: width, a tab, then height.
			string[] f = lines[0].Split('\t');
			int w = JInteger.ParseInt(f[0]);
			int h = JInteger.ParseInt(f[1]);
			ChipModel[] models = AppData.apdat_.chipModels_;
			// Rows are indexed by y, so every access is mapchips_[y][x].
			mapchips_ = new MapChip[h][];
			for (int y = 0; y < h; y++) {
				f = lines[1 + y].Split('\t');
				mapchips_[y] = new MapChip[w];
				for (int x = 0; x < w; x++) {
					int[] c = AppData.GetIntArray(f[x]);
					// A cell with one number gets frame 0. Each chip's x is shifted right by (h -
					// 1) * 30, which Human.GetMapChip subtracts again.
					mapchips_[y][x] = new MapChip(x, y, models[c[0]], c.Length > 1 ? c[1] : 0, AppData.apdat_.GetIsometricX(x, y) + (h - 1) * 30, AppData.apdat_.GetIsometricY(x, y));
				}
			}
			// types becomes the largest model type_ plus one, skipping null models: types 0, 2 and
			// 5 give six lists, some of them empty.
			int types = 0;
			for (int i = 0; i < models.Length; i++) {
				if (models[i] != null && models[i].type_ >= types) {
					types = models[i].type_ + 1;
				}
			}
			// One list per model slot, indexed below by model_.id_, so every building's model id
			// must be below models.Length.
			modelTable_ = NewTable(models.Length);
			modelTypeTable_ = NewTable(types);
			buildings_ = new Vector();
			// Building lines follow the header and the h chip rows.
			for (int i = 1 + h; i < lines.Length; i++) {
				f = lines[i].Split('\t');
				Building b = new Building();
				b.model_ = models[JInteger.ParseInt(f[2])];
				b.frame_ = JInteger.ParseInt(f[3]);
				b.resident_ = JInteger.ParseInt(f[4]);
				b.construct_ = JInteger.ParseInt(f[5]);
				// Column 1 is the row (yi) and column 0 the column (xi).
				b.mapchip_ = mapchips_[JInteger.ParseInt(f[1])][JInteger.ParseInt(f[0])];
				// Items not listed stay 0; a field of "3,5&7,1" sets stock_[3] = 5 and stock_[7] =
				// 1.
				b.stock_ = new int[AppData.apdat_.itemData_.Length];
				if (f.Length > 6) {
					int[][] st = AppData.GetInt2Array(f[6]);
					for (int j = 0; j < st.Length; j++) {
						b.stock_[st[j][0]] = st[j][1];
					}
				}
				// Stamps the footprint back from the anchor. A 2 by 2 building anchored at xi 5,
				// yi 4 marks chips (5,4), (4,4), (5,3) and (4,3). Each marked chip points to the
				// building and to the anchor as parent_. The anchor must sit at least width - 1
				// and height - 1 from the low edges, or the indices go negative.
				for (int y = 0; y < b.model_.GetHeightNum(b.frame_); y++) {
					for (int x = 0; x < b.model_.GetWidthNum(b.frame_); x++) {
						MapChip mc = mapchips_[b.mapchip_.yi_ - y][b.mapchip_.xi_ - x];
						mc.model_ = b.model_;
						mc.frame_ = b.frame_;
						mc.building_ = b;
						mc.parent_ = b.mapchip_;
					}
				}
				buildings_.AddElement(b);
				// Each building sits in three lists: all buildings, its model's list and its model
				// type's list.
				modelTable_[b.model_.id_].AddElement(b);
				modelTypeTable_[b.model_.type_].AddElement(b);
			}
		}

		static Vector[] NewTable(int n)
		{
			// Every slot gets an empty Vector so callers can add to it without a null check.
			Vector[] t = new Vector[n];
			for (int i = 0; i < n; i++) {
				t[i] = new Vector();
			}
			return t;
		}

		/// <summary>
		/// Saves only what changes in play: resident, construction time and stock, in buildings_
		/// order. Position, model and frame come from the map file again on load.
		/// </summary>
		public void Serialize(ByteArrayOutputStream os)
		{
			StreamUtil.WriteInt(os, buildings_.Size());
			for (int i = 0; i < buildings_.Size(); i++) {
				Building b = (Building)buildings_.ElementAt(i);
				// The resident is written as the linked person's characterIndex_, or -1, rather
				// than from resident_; Deserialize reads it back into resident_.
				StreamUtil.WriteInt(os, b.human_ == null ? -1 : b.human_.characterIndex_);
				StreamUtil.WriteInt(os, b.construct_);
				StreamUtil.WriteInt(os, b.stock_.Length);
				for (int j = 0; j < b.stock_.Length; j++) {
					StreamUtil.WriteInt(os, b.stock_[j]);
				}
			}
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			int n = StreamUtil.ReadInt(s);
			for (int i = 0; i < n; i++) {
				// Loads into the buildings LoadMap already made, matched by position in
				// buildings_. The same map must be loaded first, and n must not exceed its
				// building count.
				Building b = (Building)buildings_.ElementAt(i);
				b.resident_ = StreamUtil.ReadInt(s);
				b.construct_ = StreamUtil.ReadInt(s);
				// The stock length comes from the save, not from the current item count.
				b.stock_ = new int[StreamUtil.ReadInt(s)];
				for (int j = 0; j < b.stock_.Length; j++) {
					b.stock_[j] = StreamUtil.ReadInt(s);
				}
			}
		}

		// Links each building to the person living or working in it.
		public void DeserializeFinal()
		{
			for (int i = 0; i < buildings_.Size(); i++) {
				Building b = (Building)buildings_.ElementAt(i);
				// People must be loaded before this runs; -1 leaves the building without anyone.
				b.human_ = b.resident_ == -1 ? null : AppData.apdat_.SearchHuman(b.resident_);
			}
		}

		// Sets the route costs between neighbouring chips: layer 0 along roads, layer 1 over open ground.
		public void Setup()
		{
			// Must run after LoadMap, since it reads the mapchips_, building_ and model types set
			// there.
			for (int y = 0; y < mapchips_.Length; y++) {
				for (int x = 0; x < mapchips_[y].Length; x++) {
					MapChip mc = mapchips_[y][x];
					// Each layer holds one cost per DIRECT1 direction; -1 marks a move that is not
					// allowed, including one off the map.
					mc.neighborRouteCost_ = new int[][] { new int[4], new int[4] };
					for (int d = 0; d < 4; d++) {
						int u = x + AppData.DIRECT1[d][0];
						int v = y + AppData.DIRECT1[d][1];
						MapChip n = null;
						// Bounds are checked against each row's own length, so a neighbour past
						// the edge stays null.
						if (v >= 0 && v < mapchips_.Length && u >= 0 && u < mapchips_[v].Length) {
							n = mapchips_[v][u];
						}
						// Costs depend on the neighbour, not on this chip. A road neighbour costs
						// 10 in layer 0, and one with no building costs 30 in layer 1, so an empty
						// road chip next door gets both.
						mc.neighborRouteCost_[0][d] = n != null && n.GetModelType() == ChipModel.TYPE_ROAD ? 10 : -1;
						mc.neighborRouteCost_[1][d] = n != null && n.building_ == null ? 30 : -1;
					}
				}
			}
		}
	}
}
