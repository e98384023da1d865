using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.util;
using data;
using game;
using form;
using battle;

namespace game
{
	public class Map
	{
		public const int OBJ_HUMAN = 0;

		public const int OBJ_CHIP = 1;

		public const int OBJ_FUKIDASHI = 2;

		public const int OBJ_COMMON_SEB = 3;

		public const int OBJ_GAME_SEB = 4;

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

		public const int OBJ_EFE_LIGHT_TYPE_BONFIRE = 0;

		public const int OBJ_EFD_STEAM = 0;

		public const int OBJ_EFD_DESTRUCT_RUN = 1;

		public const int OBJ_EFD_MINE = 3;

		public const int OBJ_EFD_WORLD_SMOKE = 4;

		public const int OBJ_EFD_WORLD_EXPLOSION = 5;

		public const int OBJ_EFD_TERRITORY = 6;

		public static int ZLIST_WORKSPACE;

		public static int ZLIST_GONDOLA;

		public static int CHIP_W;

		public static int CHIP_HALF_H;

		public static int[][] SLOPE_ALTITUDE;

		public static void LoadRiverPattern(byte[] data)
		{
			throw new NotImplementedException();
		}

		public Map()
		{
		}

		public MapChip[][] mapchips_;

		public Vector[] modelTable_;

		public Vector[] modelTypeTable_;

		public void LoadMap(byte[] data)
		{
			throw new NotImplementedException();
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			throw new NotImplementedException();
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}

		public void DeserializeFinal()
		{
			throw new NotImplementedException();
		}

		public void Setup()
		{
			throw new NotImplementedException();
		}
	}
}
