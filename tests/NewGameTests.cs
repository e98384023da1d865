/*
 * Starts new games on the shared AppData through NewData and checks what it rebuilds from the
 * shipped tables. Characters, items, territories, skills, stages and lords return to their table
 * values and the lord roles are bound. The world grids, roads and march routes are traced, and the
 * script-check lists are filled. Fresh clears the picked-character slot and names the village
 * before calling NewData, since both feed into character 0 and the village lord. At turns table
 * coordinates relative to the general's cell (3,4) into grid cells through the general's
 * position_, so the checks still hold after the grid grows. The remaining tests call the war,
 * battle-force, talker, rank and animal queries on that fresh state.
 */
using System;
using Xunit;
using main;
using data;

// New game from the shipped tables (res/1/1): lords 0 village, 1 general (尾張, 3,4), 2 美濃 (6,4, the
// only way into 3 近江's pocket), 4 伊勢 (not auto connected), 5 imperial (2,2), 6 Tokugawa on an
// island over a sea lane, 7 type 2; characters 0..5 live in the village (0 flagged 64, 5 a dog).
public class NewGameTests
{
	static AppData Fresh()
	{
		AppData ad = AppData.GetInstance();
		ad.save_.ints[41] = -1;
		ad.save_.strs[1] = "Hillside";
		ad.NewData();
		return ad;
	}

	[Fact]
	public void NewDataResetsTablesAndLords()
	{
		AppData ad = Fresh();
		// Every change made below is undone by the second NewData.
		ad.characters_[1].equip_[0] = -1;
		ad.characters_[7].village_ = true;
		ad.itemData_[0].stock_ = 99;
		ad.lordData_[3].ChangeState(2);
		ad.territoryData_[0].state_ = 0;
		ad.skillData_[1].level_ = 3;
		ad.stageData_[1].state_ = 2;
		ad.NewData();
		Assert.Equal(6, ad.characters_[1].GetEquip(0).id_);
		Assert.False(ad.characters_[7].CheckVillage());
		Assert.Equal(new int[] { 20, 1, 0 }, new int[] { ad.itemData_[0].stock_, ad.territoryData_[0].state_, ad.skillData_[1].level_ });
		Assert.Equal(0, ad.stageData_[1].state_);
		Assert.Equal(0, ad.lordData_[3].state_);
		Assert.Same(ad.lordData_[1], ad.lordGeneral_);
		Assert.Same(ad.lordData_[0], ad.lordVillage_);
		Assert.Same(ad.lordData_[5], ad.lordImperial_);
		Assert.Same(ad.lordData_[6], ad.lordTokugawa_);
		// The village lord takes save string 1 as its name, with 家 and 軍 appended for its family
		// and army names.
		Assert.Equal(new string[] { "Hillside", "Hillside家", "Hillside軍" }, new string[] { ad.lordVillage_.name_, ad.lordVillage_.fname_, ad.lordVillage_.gname_ });
		// States by lord index: 2 for the village and the general, 1 for 美濃, the imperial lord and
		// Tokugawa, and 0 for the rest.
		Assert.Equal(new int[] { 2, 2, 1, 0, 0, 1, 1, 0 }, Array.ConvertAll(ad.lordData_, l => l.state_));
		Assert.Equal(new int[] { 0, 66, 75, 100 }, new int[] { ad.lordData_[0].soldierRatio_, ad.lordData_[1].soldierRatio_, ad.lordData_[2].soldierRatio_, ad.lordData_[3].soldierRatio_ });
		Assert.Equal(new int[] { 7, 8 }, Character.seriesTable_[2]);
	}

	[Fact]
	public void NewDataCopiesPickedCharacter()
	{
		AppData ad = AppData.GetInstance();
		try {
			// Slot 41 picks character 9, whose head, first equipment and status 4 are copied into
			// character 0. Character 0 takes its name from save string 2 and gains flag 64 and
			// village membership, while character 9 keeps its own name.
			ad.save_.ints[41] = 9;
			ad.save_.strs[2] = "Taro";
			ad.NewData();
			Character c = ad.characters_[0];
			Assert.Equal(new object[] { 0, "Taro", 4, 6, 5, true, true }, new object[] { c.id_, c.name_, c.head_, c.equip_[0], c.GetStatus(4), c.Check(64), c.CheckVillage() });
			Assert.Equal("侍", ad.characters_[9].name_);
			ad.save_.ints[41] = -1;
			// The same object c shows the defaults again afterwards, so NewData rewrites character
			// 0 in place rather than replacing it.
			ad.NewData();
			Assert.Equal(new object[] { "権兵衛", 0, -1 }, new object[] { c.name_, c.head_, c.equip_[0] });
		} finally {
			ad.save_.ints[41] = -1;
		}
	}

	static int[] At(AppData ad, int x, int y)
	{
		int[] off = ad.lordGeneral_.position_;
		return new int[] { off[0] - 3 + x, off[1] - 4 + y };
	}

	static int Road(AppData ad, int x, int y)
	{
		int[] p = At(ad, x, y);
		return ad.worldMapRoad_[p[1]][p[0]];
	}

	static int Tile(AppData ad, int x, int y)
	{
		int[] p = At(ad, x, y);
		return ad.worldMap_[p[1]][p[0]][0];
	}

	[Fact]
	public void NewDataBuildsWorldMap()
	{
		AppData ad = Fresh();
		int h = ad.worldMap_.Length, w = ad.worldMap_[0].Length;
		Assert.True(h > 10 && w > 12);
		// The move, lord and road grids match the tile grid's height and width.
		Assert.Equal(new int[] { h, w, h, w, h, w }, new int[] { ad.worldMapMove_.Length, ad.worldMapMove_[0].Length, ad.worldMapLord_.Length, ad.worldMapLord_[0].Length, ad.worldMapRoad_.Length, ad.worldMapRoad_[0].Length });
		Assert.Equal(At(ad, 6, 4), ad.lordData_[2].position_);
		Assert.Equal(At(ad, 4, 2), ad.lordData_[4].position_);
		Assert.Equal(2, ad.worldMapLord_[At(ad, 6, 4)[1]][At(ad, 6, 4)[0]]);
		// 伊勢 has a position, yet no lord cell is marked there, and the village lord has no
		// position at all.
		Assert.Equal(-1, ad.worldMapLord_[At(ad, 4, 2)[1]][At(ad, 4, 2)[0]]);
		Assert.Empty(ad.lordVillage_.position_);
		// Source codes: 0 plain, 1 and 3 impassable land, 2 a sea lane, 4 open sea; then sea bands.
		Assert.Equal(new int[] { 5, 6, 7, 8, 9, 10, 11 }, new int[] { Tile(ad, 3, 4), Tile(ad, 4, 1), Tile(ad, 2, 1), Tile(ad, 3, 8), Tile(ad, 3, 9), Tile(ad, 2, 10), Tile(ad, 2, 11) });
		int[] lane = At(ad, 3, 8), sea = At(ad, 0, 4), land = At(ad, 1, 4);
		// Among these three cells, only the sea lane is passable.
		Assert.Equal(new bool[] { true, false, false }, new bool[] { ad.worldMapMove_[lane[1]][lane[0]], ad.worldMapMove_[sea[1]][sea[0]], ad.worldMapMove_[land[1]][land[0]] });
		Assert.Equal(-1, ad.worldMap_[0][0][0]);
		// Roads from the general to 美濃, the imperial lord and over the sea lane; none into the pocket.
		Assert.Equal(new int[] { 13, 13, 12, 16, -1, -1 }, new int[] { Road(ad, 4, 4), Road(ad, 5, 4), Road(ad, 3, 3), Road(ad, 3, 2), Road(ad, 7, 4), Road(ad, 6, 4) });
		int[][] r = ad.worldMapMarchRoute_[2];
		// The route to 美濃 runs cell by cell from the general's cell to 美濃's.
		Assert.Equal(new int[][] { At(ad, 3, 4), At(ad, 4, 4), At(ad, 5, 4), At(ad, 6, 4) }, r);
		r = ad.worldMapMarchRoute_[6];
		Assert.Equal(At(ad, 3, 4), r[0]);
		Assert.Equal(At(ad, 8, 8), r[r.Length - 1]);
		// Each step moves one cell horizontally or vertically, and every cell except the last
		// carries road code 12 or more.
		for (int i = 1; i < r.Length; i++) {
			Assert.Equal(1, Math.Abs(r[i][0] - r[i - 1][0]) + Math.Abs(r[i][1] - r[i - 1][1]));
			Assert.True(i == r.Length - 1 || ad.worldMapRoad_[r[i][1]][r[i][0]] >= 12);
		}
		// 近江, in its pocket, and the imperial lord both get empty routes.
		Assert.Empty(ad.worldMapMarchRoute_[3]);
		Assert.Empty(ad.worldMapMarchRoute_[5]);
		Assert.True(ad.worldMapView_[2] >= AppData.WORLDVIEW_W && ad.worldMapView_[3] >= AppData.WORLDVIEW_H);
		// A view reaching further left grows the grid; roads and routes are traced again on it.
		ad.worldMapView_[0] -= 400;
		ad.worldMapView_[2] += 400;
		// WorldMapExpand grows the grid to reach the moved view, and WorldMapRoadUpdate then
		// traces roads and routes again. The At offsets follow the general's updated position.
		ad.WorldMapExpand();
		ad.WorldMapRoadUpdate();
		Assert.True(ad.worldMap_[0].Length > w);
		Assert.Equal(new int[] { 13, 13, -1 }, new int[] { Road(ad, 4, 4), Road(ad, 5, 4), Road(ad, 7, 4) });
		Assert.Equal(new int[][] { At(ad, 3, 4), At(ad, 4, 4), At(ad, 5, 4), At(ad, 6, 4) }, ad.worldMapMarchRoute_[2]);
	}

	[Fact]
	public void NewDataListsCheckScriptData()
	{
		AppData ad = Fresh();
		// Category 0 lists nothing, and for the other categories the index equals the list length.
		Assert.Empty(ad.checkScriptData_[0]);
		Assert.Same(ad.characters_[7], ad.checkScriptData_[1][0]);
		Assert.Same(ad.lordData_[4], ad.checkScriptData_[1][ad.checkScriptData_[1].Length - 1]);
		Assert.Contains(ad.itemData_[7], ad.checkScriptData_[2]);
		Assert.Contains(ad.territoryData_[0], ad.checkScriptData_[3]);
		for (int a = 1; a < 6; a++) {
			Assert.Equal(ad.checkScriptData_[a].Length, ad.checkScriptIndex_[a]);
		}
	}

	[Fact]
	public void StartWarAndWarName()
	{
		AppData ad = Fresh();
		ad.save_.ints[52] = 5;
		ad.StartWar(ad.lordData_[2]);
		// War on 美濃 sets war lord 2 and march time 0 of 90, with no result lord (-1), result -99
		// and slot 52 kept at 5. War on lord 7 instead resets slot 52 to 0.
		Assert.Equal(new int[] { 2, 90, 0, -1, -99, 5 }, new int[] { ad.warLord_, ad.warMarchTimeMax_, ad.warMarchTime_, ad.warResultLord_, ad.warResult_, ad.save_.ints[52] });
		Assert.Equal("美濃征伐", ad.GetWarName());
		ad.StartWar(ad.lordData_[7]);
		Assert.Equal(0, ad.save_.ints[52]);
		Assert.Equal("石山征伐", ad.GetWarName());
	}

	[Fact]
	public void BattleForceMax()
	{
		AppData ad = Fresh();
		ad.save_.ints[34] = 3;
		// With slot 34 at 3: no lord, 美濃 and the imperial lord all give 7, the village gives 6,
		// lord 7 gives 9 and Tokugawa 13.
		Assert.Equal(new int[] { 7, 6, 7, 9, 7, 13 }, new int[] { ad.GetBattleForceMax(null), ad.GetBattleForceMax(ad.lordVillage_), ad.GetBattleForceMax(ad.lordData_[2]), ad.GetBattleForceMax(ad.lordData_[7]), ad.GetBattleForceMax(ad.lordImperial_), ad.GetBattleForceMax(ad.lordTokugawa_) });
		ad.save_.ints[34] = 0;
	}

	[Fact]
	public void TalkerHasBestSpeech()
	{
		AppData ad = Fresh();
		// The force holds character indices and is emptied again at the end. Raising character 3's
		// durability to 100 moves the choice from 0 to 3.
		ad.warBattleForce_ = new int[] { 1, 0, 3 };
		Assert.Equal(0, ad.GetBattleForceTalker());
		Assert.Equal(2, ad.GetTalker(new int[] { 1, 2, 4 }));
		ad.characters_[3].durability_ = 100;
		Assert.Equal(3, ad.GetBattleForceTalker());
		// Nobody to talk gives character 0; one with no speech and no durability still talks.
		Assert.Equal(0, ad.GetTalker(new int[0]));
		ad.characters_[6].status_ = new int[5];
		ad.characters_[6].durability_ = 0;
		Assert.Equal(6, ad.GetTalker(new int[] { 6 }));
		ad.warBattleForce_ = new int[0];
	}

	[Fact]
	public void ConquestTotalCountsOwnedGenerals()
	{
		AppData ad = Fresh();
		// The count starts at 1 and reaches only 2 when both 美濃 and Tokugawa change state, so
		// Tokugawa is not counted.
		Assert.Equal(1, ad.GetConquestTotal());
		ad.lordData_[2].ChangeState(2);
		ad.lordTokugawa_.ChangeState(2);
		Assert.Equal(2, ad.GetConquestTotal());
	}

	[Fact]
	public void ImperialRankAndBonus()
	{
		AppData ad = Fresh();
		ad.save_.ints[40] = 10;
		Assert.Equal("従四位下", ad.SearchImperial().name_);
		Assert.Null(ad.SearchImperial(7));
		// Slot 40 values 10, 20 and 50 give bonuses 330, 780 and 1690, and index 7 has no rank.
		Assert.Equal(330, ad.GetImperialBonus());
		ad.save_.ints[40] = 20;
		Assert.Equal(780, ad.GetImperialBonus());
		ad.save_.ints[40] = 50;
		Assert.Equal(1690, ad.GetImperialBonus());
		ad.save_.ints[40] = 0;
	}

	[Fact]
	public void AnimalList()
	{
		AppData ad = Fresh();
		// Emptying item 4 and clearing character 2's equipment slot 3 drops 2 and 6. Adding
		// character 6 to the village and zeroing item 9's state then gives {5, 6}.
		Assert.Equal(new int[] { 2, 5, 6, 11 }, ad.GetAnimalList());
		ad.itemData_[4].stock_ = 0;
		ad.characters_[2].equip_[3] = -1;
		Assert.Equal(new int[] { 5, 11 }, ad.GetAnimalList());
		ad.characters_[6].village_ = true;
		ad.itemData_[9].state_ = 0;
		Assert.Equal(new int[] { 5, 6 }, ad.GetAnimalList());
	}

	[Fact]
	public void WorldInsideAndLocation()
	{
		AppData ad = Fresh();
		int h = ad.worldMap_.Length, w = ad.worldMap_[0].Length;
		Assert.True(ad.CheckWorldInside(0, 0) && ad.CheckWorldInside(h - 1, w - 1));
		Assert.False(ad.CheckWorldInside(-1, 0) || ad.CheckWorldInside(h, 0) || ad.CheckWorldInside(0, w));
		// xi is the column and yi the row, also on a map wider than high.
		int[][][] map = ad.worldMap_;
		ad.worldMap_ = new int[][][] { new int[5][], new int[5][] };
		// On a map of 2 rows by 5 columns, (4,1) is inside and (1,4) is not, so the first argument
		// is the column.
		Assert.True(ad.CheckWorldInside(4, 1));
		Assert.False(ad.CheckWorldInside(1, 4));
		ad.worldMap_ = map;
		// GetWorldMapLocation undoes GetIsometric (w 10, h 5) at a point half a cell in, for
		// negative cells too. Each result is cloned, so a later call cannot alter a value already
		// taken.
		int[][] cells = { new int[] { 0, 0 }, new int[] { 5, 2 }, new int[] { 2, 7 }, new int[] { 30, 31 }, new int[] { -1, 0 }, new int[] { -3, -2 } };
		foreach (int[] c in cells) {
			int[] iso = (int[])ad.GetIsometric(c[0], c[1], 10, 5).Clone();
			Assert.Equal(c, (int[])ad.GetWorldMapLocation(iso[0] + 10, iso[1] + 5).Clone());
		}
	}

	[Fact]
	public void AdjustDataListPlacesById()
	{
		AppData ad = AppData.GetInstance();
		TerritoryData a = new TerritoryData(new string[] { "2", "0", "0" });
		TerritoryData b = new TerritoryData(new string[] { "0", "0", "0" });
		TerritoryData c = new TerritoryData(new string[] { "2", "0", "1" });
		// Each item lands at the index read from its first string. Both a and c claim index 2 and
		// the later one, c, wins, while index 1 stays null. The returned array keeps the items'
		// own element type.
		BaseData[] list = ad.AdjustDataList(new BaseData[] { a, b, c }, 2);
		Assert.IsType<TerritoryData[]>(list);
		Assert.Equal(new BaseData[] { b, null, c }, list);
		// An empty list gives a single null slot, and a second argument of 0 with one item throws
		// ArrayTypeMismatchException.
		Assert.Equal(new BaseData[] { null }, ad.AdjustDataList(new BaseData[0], 4));
		Assert.Throws<ArrayTypeMismatchException>(() => ad.AdjustDataList(new BaseData[] { a }, 0));
	}
}
