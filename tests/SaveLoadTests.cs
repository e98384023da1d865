/*
 * Tests the game's save and load round trip through the one AppData object that GetInstance hands
 * out. Each fact builds a new game, changes state, saves it, reloads it and checks that values,
 * links between humans and buildings, and queued entries come back. NewGame resets that same
 * object in place, so later steps in a test still read through the earlier `ad` reference. The
 * last fact covers the take flags and the error log kept in the system save.
 */
using System;
using System.IO;
using Xunit;
using main;
using data;
using game;
using java.lang;
using bririlin.unity.io;

public class SaveLoadTests
{
	/// <summary>
	/// Sets the two name strings before LoadBaseMap and NewData, then empties four queues so
	/// nothing the new game queued ends up in the saved record.
	/// </summary>
	static AppData NewGame()
	{
		AppData ad = AppData.GetInstance();
		ad.save_.strs[0] = "Taro";
		ad.save_.strs[1] = "Hillside";
		ad.LoadBaseMap();
		ad.NewData();
		ad.delayEvents_.RemoveAllElements();
		ad.popupScriptBuffer_.RemoveAllElements();
		ad.fireworks_.RemoveAllElements();
		ad.lordEvents_.RemoveAllElements();
		return ad;
	}

	/// <summary>
	/// Rows are indexed by y and columns by x, so At(ad, 9, 7) is column 9 of row 7.
	/// </summary>
	static Building At(AppData ad, int x, int y)
	{
		return ad.map_.mapchips_[y][x].GetBuilding();
	}

	[Fact]
	public void PlayedGameComesBackFromManualAndAutoSlots()
	{
		// Runs the scenario twice: k = 0 saves manually, k = 1 saves automatically, and lngs[0] =
		// 4321 + k tells the two records apart.
		bool[] autos = { false, true };
		for (int k = 0; k < autos.Length; k++) {
			AppData ad = NewGame();
			ad.currentSaveSlot_ = 1;
			ad.save_.lngs[0] = 4321 + k;
			ad.characters_[3].equip_[0] = 6;
			ad.lordData_[3].ChangeState(1);
			ad.worldMap_[2][3][0] = 9;
			ad.worldMapRoad_[4][4] = 13;
			Human h = ad.SearchHuman(1);
			h.visit_ = At(ad, 9, 7);
			h.queueIndex_ = 3;
			At(ad, 9, 7).stock_[1] = 9;
			ad.AddPopupScriptBuffer(new int[] { 1, 2 }, 3, "hello");
			// The expected value is read before AddReport, so it holds whatever value the new game
			// started with, plus 500.
			long report = ad.recordReports_[1][1][2] + 500;
			ad.AddReport(1, 2, 500);
			ad.fireworks_.AddElement(new int[] { 4, 5, 6 });
			ad.technology_[2] = 5;
			ad.lordEvents_.AddElement(new JInteger(3));
			ad.lordEventWait_ = 11;
			ad.checkScriptIndex_[1] = 0;
			// The manual save also goes out to the device, whole.
			GameDefines.ISSaveOut = !autos[k];
			// The finally block turns ISSaveOut off even when the save throws, so later saves are
			// not exported.
			try {
				ad.SaveGame(autos[k]);
			} finally {
				GameDefines.ISSaveOut = false;
			}
			// With slot 1, the manual save is read from record 2 and the auto save from record 4,
			// both in store 0.
			byte[] record = RecordStore.ReadRecord(0, (autos[k] ? 3 : 1) + 1);
			Assert.NotNull(record);
			if (!autos[k]) {
				Assert.Equal(record, File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "records", "extern.dat")));
			}
			// For slot 1, sysSave_ strs index 6 (manual) or 10 (auto) holds lngs[0] as text, and
			// index 4 or 8 holds the player name.
			Assert.Equal("" + (4321 + k), ad.sysSave_.strs[(autos[k] ? 9 : 5) + 1]);
			Assert.Equal("Taro", ad.sysSave_.strs[(autos[k] ? 7 : 3) + 1]);

			// Zeroing lngs[0] after the reset means the check below passes only if the value came
			// from the record.
			NewGame();
			ad.save_.lngs[0] = 0;
			ad.LoadGame(1, autos[k]);
			Assert.Equal(4321 + k, ad.save_.lngs[0]);
			Assert.Equal(6, ad.characters_[3].equip_[0]);
			Assert.Equal(1, ad.lordData_[3].state_);
			Assert.Equal(2, ad.lordVillage_.state_);
			Assert.Equal("Hillside家", ad.lordVillage_.fname_);
			Assert.Equal(9, ad.worldMap_[2][3][0]);
			Assert.Equal(13, ad.worldMapRoad_[4][4]);
			Assert.Equal(3, ad.allHumans_.elementCount);
			h = ad.SearchHuman(1);
			// Assert.Same requires the restored links to point at the building objects on the
			// freshly loaded map, not at equal copies.
			Assert.Same(At(ad, 2, 4), h.house_);
			Assert.Same(At(ad, 8, 4), h.workshop_);
			Assert.Same(At(ad, 9, 7), h.visit_);
			Assert.Equal(3, h.queueIndex_);
			Assert.Same(ad.SearchHuman(3), At(ad, 9, 7).human_);
			Assert.Equal(9, At(ad, 9, 7).stock_[1]);
			object[] p = (object[])ad.popupScriptBuffer_.elementData[0];
			Assert.Equal(new int[] { 1, 2 }, (int[])p[0]);
			Assert.Equal(3, ((JInteger)p[1]).IntValue());
			Assert.Equal("hello", p[2]);
			Assert.Equal(report, ad.recordReports_[1][1][2]);
			Assert.Equal(new int[] { 4, 5, 6 }, (int[])ad.fireworks_.elementData[0]);
			Assert.Equal(5, ad.technology_[2]);
			Assert.Equal(3, ((JInteger)ad.lordEvents_.elementData[0]).IntValue());
			Assert.Equal(11, ad.lordEventWait_);
			Assert.Equal(0, ad.checkScriptIndex_[1]);
			Assert.Equal(1, ad.sysSave_.ints[10]);
		}
	}

	[Fact]
	public void LoadGameAppliesItsRules()
	{
		AppData ad = NewGame();
		ad.currentSaveSlot_ = 0;
		// A save whose ints[1] is 2 caps category-7 stock at 10 in buildings of model 110.
		int def = ad.defSaveI_[1];
		ad.defSaveI_[1] = 2;
		Building store = At(ad, 9, 7);
		store.stock_[0] = 15;
		store.stock_[1] = 13;
		// A type-3 village character's equipment goes back to stock.
		Character dog = ad.characters_[5];
		int bell = dog.equip_[3];
		// The item's stock is read before saving, so after the load it must be exactly one higher
		// once the bell is returned.
		int stock = ad.itemData_[bell].stock_;
		// House B's resident is moved to house A, so house B's link is cleared.
		Building houseA = At(ad, 2, 4);
		Building houseB = At(ad, 2, 7);
		Human resident = houseB.human_;
		resident.house_ = houseA;
		try {
			ad.SaveGame(false);
		} finally {
			ad.defSaveI_[1] = def;
		}
		NewGame();
		ad.LoadGame(0, false);
		store = At(ad, 9, 7);
		// The cap lowers stock_[0] from 15 to 10 but leaves stock_[1] at 13.
		Assert.Equal(10, store.stock_[0]);
		Assert.Equal(13, store.stock_[1]);
		Assert.Equal(-1, ad.characters_[5].equip_[3]);
		Assert.Equal(stock + 1, ad.itemData_[bell].stock_);
		Assert.Null(At(ad, 2, 7).human_);
		Assert.NotNull(At(ad, 2, 4).human_);
		Assert.Equal(0, ad.sysSave_.ints[10]);
		// Saved again, ints[1] is back to its default and no cap applies.
		At(ad, 9, 7).stock_[0] = 15;
		ad.SaveGame(false);
		ad.LoadGame(0, false);
		Assert.Equal(15, At(ad, 9, 7).stock_[0]);
		// A gap in the lord table is passed over: the game starts, saves and loads.
		LordData[] lords = ad.lordData_;
		// The new array is one entry longer and its last entry stays null. The finally block
		// restores the shared table afterwards.
		ad.lordData_ = new LordData[lords.Length + 1];
		Array.Copy(lords, ad.lordData_, lords.Length);
		try {
			NewGame();
			ad.SaveGame(false);
			ad.LoadGame(0, false);
			// The null lord's march route loads empty, and the conquest total is 1.
			Assert.Empty(ad.worldMapMarchRoute_[lords.Length]);
			Assert.Equal(1, ad.GetConquestTotal());
		} finally {
			ad.lordData_ = lords;
		}
	}

	[Fact]
	public void TakeDataAndErrorLogGoToTheSystemSave()
	{
		AppData ad = AppData.GetInstance();
		ad.takeChips_[10] = true;
		ad.takeCharas_[2] = true;
		ad.takeItems_[ad.takeItems_.Length - 1] = true;
		ad.SaveTakeData();
		// The cleared flags must come back true from LoadTakeData. Index 0 of each array was never
		// set, so it must stay false.
		ad.takeChips_[10] = false;
		ad.takeCharas_[2] = false;
		ad.LoadTakeData();
		Assert.True(ad.takeChips_[10] && ad.takeCharas_[2] && ad.takeItems_[ad.takeItems_.Length - 1]);
		Assert.False(ad.takeChips_[0] || ad.takeCharas_[0]);

		// The first entry alone is ERROR_LOG_MAX characters long, so adding "last" must drop older
		// text to keep the length at the maximum with "]last" at the end.
		ad.sysSave_.strs[11] = "";
		ad.AddErrorLog(new string('a', AppData.ERROR_LOG_MAX));
		ad.AddErrorLog("last");
		string log = ad.sysSave_.strs[11];
		Assert.Equal(AppData.ERROR_LOG_MAX, log.Length);
		Assert.EndsWith("]last", log);
		// Loading record 0 into an empty Property shows that the log also reached stored data,
		// along with a non-empty bins[1].
		Property saved = new Property(null, new int[0], new long[0], new string[0], new byte[0][]);
		saved.Load(RecordStore.ReadRecord(0, 0));
		Assert.Equal(log, saved.strs[11]);
		Assert.True(saved.bins[1].Length > 0);
	}
}
