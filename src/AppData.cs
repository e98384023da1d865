using game;
using data;
using form;
using java.io;
using java.lang;
using java.util;
using bririlin.unity.io;
using bririlin.unity.util;

namespace main
{
		public partial class AppData
		{
				/// <summary>
				/// Rebuilds the per-timing lists of checkable data. Slot 0 is left as an empty
				/// array, and only timing values 1 to 5 are collected. Data with any other timing
				/// is never checked.
				/// </summary>
				public void InitCheckScriptData ()
				{
						checkScriptWait_ = 0;
						checkScriptIndex_ = new int[6];
						checkScriptData_ = JTool.MakeArray<BaseData[][]> (new int[]{
										6,
										0
								});
						// The order is characters, events, items, territories, then lords. A saved
						// index refers to a position in this order, so changing it shifts what a
						// loaded index points at.
						for (int a = 1; a < checkScriptData_.Length; a++) {
								java.util.Vector b = new java.util.Vector ();
								for (int c = 0; c < characters_.Length; c++) {
										if (characters_ [c] != null && characters_ [c].timing_ == a) {
												b.AddElement (characters_ [c]);
										}
								}
								for (int d = 0; d < eventData_.Length; d++) {
										if (eventData_ [d] != null && eventData_ [d].timing_ == a) {
												b.AddElement (eventData_ [d]);
										}
								}
								for (int e = 0; e < itemData_.Length; e++) {
										if (itemData_ [e] != null && itemData_ [e].timing_ == a) {
												b.AddElement (itemData_ [e]);
										}
								}
								for (int f = 0; f < territoryData_.Length; f++) {
										if (territoryData_ [f] != null && territoryData_ [f].timing_ == a) {
												b.AddElement (territoryData_ [f]);
										}
								}
								for (int g = 0; g < lordData_.Length; g++) {
										if (lordData_ [g] != null && lordData_ [g].timing_ == a) {
												b.AddElement (lordData_ [g]);
										}
								}
								checkScriptData_ [a] = new BaseData[b.Size ()];
								for (int h = 0; h < b.Size(); h++) {
										checkScriptData_ [a] [h] = (BaseData)b.ElementAt (h);
								}
								// Each index starts at the list length. On load, the saved indices
								// overwrite these after the lists are rebuilt, so both the list
								// contents and their order must stay the same between save and
								// load.
								checkScriptIndex_ [a] = checkScriptData_ [a].Length;
						}
				}
			
				/// <summary>
				/// Resets every data table to new-game state and builds the world map grids.
				/// LoadGame also calls this first and then overwrites the result with saved blocks.
				/// </summary>
				public void NewData ()
				{
						int a;
						for (a = 0; a < chipModels_.Length; a++) {
								if (chipModels_ [a] != null) {
										chipModels_ [a].NewGame ();
								}
						}
						java.util.Vector b = new java.util.Vector ();
						for (int c = 0; c < chipModels_.Length; c++) {
								if (chipModels_ [c] != null && chipModels_ [c].Check (524288)) {
										b.AddElement (new JInteger (c));
								}
						}
						salableChipModels_ = IntegerVectorToIntAry (b);
						for (int d = 0; d < skillData_.Length; d++) {
								if (skillData_ [d] != null) {
										skillData_ [d].NewGame ();
								}
						}
						for (int e = 0; e < apdat_.characters_.Length; e++) {
								if (apdat_.characterSource_ [e] != null) {
										apdat_.characters_ [e].Load (apdat_.characterSource_ [e]);					
								}
						}
						// A value of -1 means no character was picked. Otherwise the first
						// character flagged 64 takes a copy of the picked character, using the
						// name in strs[2]. Every entry of characters_ must be non-null here and in
						// the loop below.
						if (save_.ints [41] != -1) {
								for (int f = 0; f < characters_.Length; f++) {
										if (!characters_ [f].Check (64)) {
												continue;
										}
										characters_ [f].TakeCopy (characters_ [save_.ints [41]], save_.strs [2]);
										break;
								}
						}
						for (int g = 0; g < characters_.Length; g++) {
								characters_ [g].NewGame ();
						}
						//家系データ初期化
						data.Character.MakeNPCSeriesTable ();
					
						//アイテムの読み込み
						for (int h = 0; h < itemData_.Length; h++) {
								itemData_ [h].NewGame ();
						}
						//通行、戦争領域
						for (int i = 0; i < territoryData_.Length; i++) {
								if (territoryData_ [i] != null) {
										territoryData_ [i].NewGame ();
								}
						}
						//モーションセット
						for (int j = 0; j < motionSetData_.Length; j++) {
								if (motionSetData_ [j] != null) {
										motionSetData_ [j].NewGame ();
								}
						}
						//ステージデータ
						for (int k = 0; k < stageData_.Length; k++) {
								if (stageData_ [k] != null) {
										stageData_ [k].NewGame ();
								}
						}
						lordGeneral_ = null;
						lordVillage_ = null;
						//管理情報データ
						lordImperial_ = null;
						lordTokugawa_ = null;
						for (int l = 0; l < lordData_.Length; l++) {
								if (lordData_ [l] == null) {
										continue;
								}
								lordData_ [l].NewGame ();
								if (lordGeneral_ == null && lordData_ [l].type_ == 1) {
										lordGeneral_ = lordData_ [l];
								}
								if (lordVillage_ == null && lordData_ [l].type_ == 0) {
										lordVillage_ = lordData_ [l];
								}
								if (lordImperial_ == null && lordData_ [l].type_ == 3) {
										lordImperial_ = lordData_ [l];
								}
								if (lordTokugawa_ == null && lordData_ [l].type_ == 5) {
										lordTokugawa_ = lordData_ [l];
								}
						}
						// These lines throw if no lord of type 1 or type 0 exists, so the lord
						// data must always contain both.
						lordGeneral_.ChangeState (2);
						lordVillage_.ChangeState (2);
						lordVillage_.name_ = save_.strs [1];
            // The family and army names are built from the player's village name through the
            // localisation template.
            lordVillage_.fname_ = MyFormBase.LT("<0>家", save_.strs [1]);
            lordVillage_.gname_ = MyFormBase.LT("<0>軍", save_.strs [1]);
						//日本地図国データ
						worldMapView_ = new int [4];
						worldMap_ = JTool.MakeArray<int[][][]> (new int[]{
										worldMapSource_.Length,
										worldMapSource_ [0].Length,
										2
								});
						worldMapMove_ = JTool.MakeArray<bool[][]> (new int[]{
										worldMap_.Length,
										worldMap_ [0].Length
								});
						worldMapLord_ = JTool.MakeArray<int[][]> (new int[]{
										worldMap_.Length,
										worldMap_ [0].Length
								});
						worldMapRoad_ = JTool.MakeArray<int[][]> (new int[]{
										worldMap_.Length,
										worldMap_ [0].Length
								});

						ArrayInit (worldMapLord_, -1);
						ArrayInit (worldMapRoad_, -1);
						for (int m = 0; m < worldMap_.Length; m++) {
								for (int n = 0; n < worldMap_[m].Length; n++) {
										ArrayInit (worldMap_ [m] [n], -1);
										// Each source code maps to a tile value and a move flag: 0
										// gives 5 and movable, 1 gives 6, 2 gives 8 and movable, 3
										// gives 7, and any other code gives 8 and not movable.
										bool o = false;
										int p = worldMapSource_ [m] [n];
										if (p == 0) {
												p = 5;
												o = true;
										} else if (p == 1) {
												p = 6;
										} else if (p == 2) {
												p = 8;
												o = true;
										} else if (p == 3) {
												p = 7;
										} else {
												p = 8;
										}
										worldMap_ [m] [n] [0] = p;
										worldMapMove_ [m] [n] = o;
								}
						}
						for (int r = 0; r < lordData_.Length; r++) {
								data.LordData s = lordData_ [r];
								if (s != null && s.position_.Length > 0 && s.autoConnect_) {
										// position_[1] is the row and position_[0] the column.
										worldMapLord_ [s.position_ [1]] [s.position_ [0]] = r;
								}
						}
						//日本地図による各国領域初期化
						WorldMapViewUpdate ();
						WorldMapExpand ();
						WorldMapSeaUpdate ();
						WorldMapRoadUpdate ();
						UpdateLordSoldierRatio ();
						InitCheckScriptData ();
				}
			
				public void SaveGame ()
				{
						SaveGame (false);
				}
			
				/// <summary>
				/// Writes every game block into save_.bins, then stores the whole property as one
				/// record. Each block's write order must match the read order in LoadGame exactly,
				/// because blocks carry no field tags.
				/// </summary>
				public void SaveGame (bool auto)
				{
						RecordStore a = null;
						ByteArrayOutputStream b = null;
				
				
						try {
								Gc ();
								// ints[1] is reset to its default on every save. A loaded save
								// whose ints[1] is 2 gets the stock cap in LoadGame once; after it
								// is saved again, the cap no longer applies.
								save_.ints [(1)] = (defSaveI_ [(1)]);
								// saveLine_ records how far saving got. The numbers are progress
								// markers only, and the gaps between them carry no meaning.
								saveLine_ = (0);
								save_.pros [(0)].ints = (eventNum_);
								saveLine_ = (1);
								strTable_ = (new FastVector ());
								b = (new ByteArrayOutputStream ());
								StreamUtil.WriteInt (b, popupScriptBuffer_.elementCount);
								saveLine_ = (2);
								for (int c = 0; c < popupScriptBuffer_.elementCount; c++) {
										saveLine_ = (3);
										object[] d = (object[])popupScriptBuffer_.elementData [(c)];
										saveLine_ = (4);
										int[] e = (int[])d [(0)];
										int f = ((JInteger)d [(1)]).IntValue ();
										string g = (string)d [2];
										saveLine_ = (5);
										// Lengths and map values are written as signed bytes, so
										// anything above 127 wraps and reads back negative. Keep
										// array lengths, lord indices and road values within 0 to
										// 127.
										StreamUtil.WriteByte (b, (sbyte)e.Length);
										for (int h = 0; h < e.Length; h++) {
												StreamUtil.WriteInt (b, e [h]);
										}
										saveLine_ = (6);
										StreamUtil.WriteInt (b, f);
										StreamUtil.WriteString (b, g);
										saveLine_ = (7);
								}
								saveLine_ = (8);
								save_.bins [(5)] = (b.ToByteArray ());
								saveLine_ = (9);
								b.Close ();
								saveLine_ = (10);
								b = (new ByteArrayOutputStream ());
								saveLine_ = (11);
								for (int i = 0; i < characters_.Length; i++) {
										saveLine_ = (12);
										characters_ [i].Serialize (b);
										saveLine_ = (13);
								}
								saveLine_ = (14);
								save_.bins [(2)] = (b.ToByteArray ());
								b.Close ();
								saveLine_ = (15);
								//人間データ
								b = (new ByteArrayOutputStream ());
								SerializeHumans (b, allHumans_);
								save_.bins [(1)] = (b.ToByteArray ());
								b.Close ();
								b = (new ByteArrayOutputStream ());
								StreamUtil.WriteInt (b, delayEvents_.elementCount);
								for (int j = 0; j < delayEvents_.elementCount; j++) {
										DelayEvent k = (DelayEvent)delayEvents_.elementData [(j)];
										k.Serialize (b);
								}
								save_.bins [(0)] = (b.ToByteArray ());
								b.Close ();						
								saveLine_ = (24);
								b = (new ByteArrayOutputStream ());
								for (int l = 0; l < recordReports_.Length; l++) {
										for (int m = 0; m < recordReports_[l].Length; m++) {
												for (int n = 0; n < recordReports_[l][m].Length; n++) {
														StreamUtil.WriteLong (b, recordReports_ [l] [m] [n]);
												}
										}
								}
								save_.bins [(10)] = (b.ToByteArray ());
								b.Close ();						
								saveLine_ = (25);
								b = (new ByteArrayOutputStream ());
								for (int o = 0; o < chipModels_.Length; o++) {
										if (chipModels_ [o] != null) {
											chipModels_ [o].Serialize (b);
										}
								}
								save_.bins [(4)] = (b.ToByteArray ());
								b.Close ();
								saveLine_ = (26);
								b = (new ByteArrayOutputStream ());
								// The item count is written as a short. On load, entries beyond
								// the current item table are skipped. This block ends after the
								// items, so nothing else in it is read out of place.
								StreamUtil.WriteShort (b, (short)itemData_.Length);
								for (int p = 0; p < itemData_.Length; p++) {
										itemData_ [p].Serialize (b);
								}
								save_.bins [(6)] = (b.ToByteArray ());
								b.Close ();
								saveLine_ = (27);
								b = (new ByteArrayOutputStream ());
								for (int r = 0; r < territoryData_.Length; r++) {
										if (territoryData_ [r] != null) {
												territoryData_[r].Serialize (b);
										}
								}
								save_.bins [(7)] = (b.ToByteArray ());
								b.Close ();
								b = (new ByteArrayOutputStream ());
								for (int s = 0; s < skillData_.Length; s++) {
										if (skillData_ [s] != null) {
												skillData_ [s].Serialize (b);
										}
								}
								save_.bins [(8)] = (b.ToByteArray ());
								b.Close ();
								b = (new ByteArrayOutputStream ());
								for (int t = 0; t < lordData_.Length; t++) {
										if (lordData_ [t] != null) {
												lordData_ [t].Serialize (b);
										}
								}
								save_.bins [(11)] = (b.ToByteArray ());
								b.Close ();
								b = (new ByteArrayOutputStream ());
								StreamUtil.WriteShort (b, ((short)lordEvents_.elementCount));
								for (int u = 0; u < lordEvents_.elementCount; u++) {
										int v = ((JInteger)lordEvents_.elementData [u]).IntValue ();
										StreamUtil.WriteInt (b, v);
								}
								StreamUtil.WriteInt (b, (lordEventWait_));
								save_.bins [(18)] = (b.ToByteArray ());
								b.Close ();
							
								b = (new ByteArrayOutputStream ());
								StreamUtil.WriteInt (b, (checkScriptWait_));
								for (int w = 0; w < checkScriptIndex_.Length; w++) {
										StreamUtil.WriteInt (b, (checkScriptIndex_ [w]));
								}
								save_.bins [(15)] = (b.ToByteArray ());
								b.Close ();
							
								saveLine_ = (28);
								Gc ();
								b = (new ByteArrayOutputStream ());
								map_.Serialize (b);
								save_.bins [(9)] = (b.ToByteArray ());
								b.Close ();
								saveLine_ = (29);
								b = (new ByteArrayOutputStream ());
								StreamUtil.WriteInt (b, warLord_);
								StreamUtil.WriteInt (b, warMarchTimeMax_);
								StreamUtil.WriteInt (b, warMarchTime_);
								StreamUtil.WriteInt (b, warResultLord_);
								StreamUtil.WriteInt (b, warResult_);
								StreamUtil.WriteByte (b, ((sbyte)warBattleForce_.Length));
								for (int x = 0; x < warBattleForce_.Length; x++) {
										StreamUtil.WriteInt (b, warBattleForce_ [x]);
								}
								save_.bins [(12)] = (b.ToByteArray ());
								b.Close ();
								b = (new ByteArrayOutputStream ());
								for (int y = 0; y < worldMapView_.Length; y++) {
										StreamUtil.WriteInt (b, worldMapView_ [y]);
								}
								// The width is written before the height, and LoadGame reads them
								// in the same order, as ax then ay.
								StreamUtil.WriteInt (b, worldMap_ [0].Length);
								StreamUtil.WriteInt (b, worldMap_.Length);
								for (int z = 0; z < worldMap_.Length; z++) {
										for (int ad = 0; ad < worldMap_[z].Length; ad++) {
												StreamUtil.WriteByte (b, (sbyte)worldMap_[z][ad].Length);
												for (int ar = 0; ar < worldMap_[z][ad].Length; ar++) {
														StreamUtil.WriteByte (b, (sbyte)worldMap_ [z] [ad] [ar]);
												}
												StreamUtil.WriteBoolean (b, worldMapMove_ [z] [ad]);
												StreamUtil.WriteByte (b, (sbyte)worldMapLord_ [z] [ad]);
												StreamUtil.WriteByte (b, (sbyte)worldMapRoad_ [z] [ad]);
										}
								}
								StreamUtil.WriteByte (b, (sbyte)worldMapMarchRoute_.Length);
								for (int @as = 0; @as < worldMapMarchRoute_.Length; @as++) {
										StreamUtil.WriteByte (b, (sbyte)worldMapMarchRoute_[@as].Length);
										for (int ax = 0; ax < worldMapMarchRoute_[@as].Length; ax++) {
												StreamUtil.WriteByte (b, (sbyte)worldMapMarchRoute_ [@as] [ax] [0]);
												StreamUtil.WriteByte (b, (sbyte)worldMapMarchRoute_ [@as] [ax] [1]);
										}
								}
								save_.bins [(13)] = (b.ToByteArray ());
								b.Close ();
								b = (new ByteArrayOutputStream ());
								StreamUtil.WriteInt (b, fireworks_.elementCount);
								for (int ay = 0; ay < fireworks_.elementCount; ay++) {
										int[] bg = (int[])fireworks_.elementData [ay];
										StreamUtil.WriteInt (b, bg.Length);
										for (int bi = 0; bi < bg.Length; bi++) {
												StreamUtil.WriteInt (b, bg [bi]);
										}
								}
								save_.bins [(16)] = (b.ToByteArray ());
								b.Close ();
								b = (new ByteArrayOutputStream ());
								for (int bx = 0; bx < technology_.Length; bx++) {
										StreamUtil.WriteInt (b, technology_ [bx]);
								}
								save_.bins [(17)] = (b.ToByteArray ());
								b.Close ();
								b = (new ByteArrayOutputStream ());
								StreamUtil.WriteInt (b, strTable_.elementCount);
								for (int by = 0; by < strTable_.elementCount; by++) {
										StreamUtil.WriteString (b, (string)strTable_.elementData [by]);
								}
								save_.bins [(14)] = (b.ToByteArray ());
								b.Close ();
								saveLine_ = (45);
								// Packs three save ints into one number: ints[5] * 1,000,000 +
								// ints[6] * 10,000 + ints[7]. For example, 12, 3 and 4 give
								// 12030004. Auto saves use base index 8 and manual saves base 6,
								// each plus the slot.
								sysSave_.ints [(auto ? (8) : (6)) + currentSaveSlot_] = save_.ints [(5)] * 100 * 10000 + save_.ints [(6)] * 10000 + save_.ints [(7)];
								sysSave_.strs [(auto ? (9) : (5)) + currentSaveSlot_] = JString.ValueOf (save_.lngs [(0)]);
								sysSave_.strs [((!auto) ? (3) : (7)) + currentSaveSlot_] = save_.strs [0];				
								b = null;
								byte[][] ch = new byte[][] {
									save_.ToByteArray ()
								};
								// The binary blocks are dropped after serialising to free memory.
								// The record bytes are already held in ch.
								save_.DisposeBin ();
								Gc ();
								a = RecordStore.OpenRecordStore (0);
								// Manual saves go to record 1 plus the slot and auto saves to
								// record 3 plus the slot. LoadGame must use the same offsets.
								a.WriteRecord ((auto ? 3 : 1) + currentSaveSlot_, ch); 
								if (GameDefines.ISSaveOut) {
										Assets.Scripts.data.MonkeyData.SaveDataToAndroidExternDir (ch [0]);
								}
								saveLine_ = (31);
								a.CloseRecordStore ();
								a = null;
								saveLine_ = (46);
								//システム情報の保存
								SaveSystem ();
						} finally {
								if (b != null) {
										b.Close ();
								}
								b = null;
								if (a != null) {
										a.CloseRecordStore ();
								}
								a = null;
						}
				}
			
				public void LoadGame (int slot)
				{
						LoadGame (slot, false);
				}
			
				public void LoadGame (int slot, bool auto)
				{
						RecordStore a = null;
						ByteArrayInputStream b = null;
						// The chosen slot is stored in the system save before anything is read.
						currentSaveSlot_ = slot;
						sysSave_.ints [(10)] = slot;
						SaveSystem ();
						try {
								Gc ();
								int c;
								byte[] d;
								try {
										a = RecordStore.OpenRecordStore (0);
										d = RecordStore.ReadRecord (0, (auto ? 3 : 1) + currentSaveSlot_);
										
				
										// A fresh property built from the defaults means keys
										// missing from an older save keep their default values.
										save_ = new Property (defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
										save_.Load (d);
								} finally {
										if (a != null) {
												a.CloseRecordStore ();
										}
										a = null;
								}
								save_.ints [(2)] = (1);
								Gc ();
								// NewData resets all tables before the saved blocks overwrite
								// them. Anything a block does not store keeps its new-game value.
								NewData ();
								Gc ();
								a = null;
								JarInflater e = null;
								try {
										// The river patterns and the base map come from the
										// archive in record 8 of store 1. The saved map block is
										// applied on top of them later.
										a = RecordStore.OpenRecordStore (1);
										e = new JarInflater (a.ReadRecord (8));
										Map.LoadRiverPattern (e.GetData ("river.txt"));
										map_ = (new Map ());
										map_.LoadMap (e.GetData ("map00.mab"));
								} catch (System.Exception f) {
										throw f;
								} finally {
										if (e != null) {
												e.Close ();
										}
										e = null;
										if (a != null) {
												a.CloseRecordStore ();
										}
										a = null;
								}
				
				
				
								Gc ();
								strTable_ = new FastVector ();
								// An empty string table block is allowed, and the table is then
								// left empty.
								if (save_.bins [(14)].Length > 0) {
										b = new ByteArrayInputStream (save_.bins [(14)]);
										c = StreamUtil.ReadInt (b);
										for (int g = 0; g < c; g++) {
												strTable_.AddElement (StreamUtil.ReadString (b));
										}
										b.Close ();
								}
								b = (new ByteArrayInputStream (save_.bins [5]));
								popupScriptBuffer_ = (new FastVector ());
								c = StreamUtil.ReadInt (b);
								for (int h = 0; h < c; h++) {
										int[] i = new int[StreamUtil.ReadByte (b)];
										for (int j = 0; j < i.Length; j++) {
												i [j] = StreamUtil.ReadInt (b);
										}
										int k = StreamUtil.ReadInt (b);
										string l = StreamUtil.ReadString (b);
										// Entries with no ints are still read fully so the stream
										// stays aligned, but they are dropped.
										if (i.Length == 0) {
												continue;
										}
										popupScriptBuffer_.AddElement (new object[]{
								i,
								new JInteger (k),
								l
						});
								}
								b.Close ();
								b = (new ByteArrayInputStream (save_.bins [2]));
								for (int m = 0; m < characters_.Length; m++) {
										characters_ [m].Deserialize (b);
								}
								b.Close ();
								b = (new ByteArrayInputStream (save_.bins [1]));
								allHumans_ = DeserializeHumans (b);
								b.Close ();
								// Humans are sorted into three lists by type_. A type outside 0 to
								// 2 throws.
								humans_ = new FastVector [3];
								for (int n = 0; n < humans_.Length; n++) {
										humans_ [n] = new FastVector ();
								}
								for (int o = 0; o < allHumans_.elementCount; o++) {
										Human p = (Human)allHumans_.elementData [o];
										humans_ [p.type_].AddElement (p);
								}
								eventNum_ = new int[eventData_.Length];
								// The number of copied event counters is capped at the smaller of
								// the saved length and the current event table length.
								c = save_.pros [0].ints.Length;
								if (c > eventNum_.Length) {
										c = eventNum_.Length;
								}
								JSystem.Arraycopy (save_.pros [0].ints, 0, eventNum_, 0, c);
								delayEvents_ = new FastVector ();
								b = new ByteArrayInputStream (save_.bins [0]);
								c = StreamUtil.ReadInt (b);
								for (int r = 0; r < c; r++) {
										DelayEvent s = new DelayEvent ();
										s.Deserialize (b);
										delayEvents_.AddElement (s);
								}
								b.Close ();
								b = (new ByteArrayInputStream (save_.bins [10]));
								try {
										// The report grid is always 2 by 2 by 8. A short or
										// missing block is ignored, leaving the values read so far
										// and zeros for the rest.
										recordReports_ = JTool.MakeArray<long[][][]> (new int[]{
									2,
									2,
									8
								});
										for (int t = 0; t < recordReports_.Length; t++) {
												for (int u = 0; u < recordReports_[t].Length; u++) {
														for (int v = 0; v < recordReports_[t][u].Length; v++) {
																recordReports_ [t] [u] [v] = StreamUtil.ReadLong (b);
														}
												}
										}
								} catch (System.Exception) {
								}
								b.Close ();
								b = (new ByteArrayInputStream (save_.bins [4]));
								for (int w = 0; w < chipModels_.Length; w++) {
										if (chipModels_ [w] != null) {
												chipModels_ [w].Deserialize (b);
										}
								}
								b.Close ();
								b = (new ByteArrayInputStream (save_.bins [6]));
								c = StreamUtil.ReadShort (b);
								for (int x = 0; x < c; x++) {
										if (x < itemData_.Length) {
												itemData_ [x].Deserialize (b);
										}
								}
								b.Close ();
								b = (new ByteArrayInputStream (save_.bins [7]));
								for (int y = 0; y < territoryData_.Length; y++) {
										if (territoryData_ [y] != null) {
												territoryData_ [y].Deserialize (b);
										}
								}
								b.Close ();
								b = (new ByteArrayInputStream (save_.bins [8]));
								for (int z = 0; z < skillData_.Length; z++) {
										if (skillData_ [z] != null) {
												skillData_ [z].Deserialize (b);
										}
								}
								b.Close ();
								b = (new ByteArrayInputStream (save_.bins [11]));
								for (int ad = 0; ad < lordData_.Length; ad++) {
										if (lordData_ [ad] != null) {
												lordData_ [ad].Deserialize (b);
										}
								}
								b.Close ();
								// The village name comes from the save strings rather than the
								// lord block. Only the family name is rebuilt here, not the army
								// name.
								lordVillage_.name_ = save_.strs [1];
                lordVillage_.fname_ = MyFormBase.LT("<0>家", save_.strs [1]);

								b = (new ByteArrayInputStream (save_.bins [9]));
								map_.Deserialize (b);
								b.Close ();
								Gc ();
								b = (new ByteArrayInputStream (save_.bins [12]));
								warLord_ = StreamUtil.ReadInt (b);
								warMarchTimeMax_ = StreamUtil.ReadInt (b);
								warMarchTime_ = StreamUtil.ReadInt (b);
								warResultLord_ = StreamUtil.ReadInt (b);
								warResult_ = StreamUtil.ReadInt (b);
								warBattleForce_ = new int[StreamUtil.ReadByte (b)];
								for (int ar = 0; ar < warBattleForce_.Length; ar++) {
										warBattleForce_ [ar] = StreamUtil.ReadInt (b);
								}
								b.Close ();
								b = (new ByteArrayInputStream (save_.bins [13]));
								for (int @as = 0; @as < worldMapView_.Length; @as++) {
										worldMapView_ [@as] = StreamUtil.ReadInt (b);
								}
								int ax = StreamUtil.ReadInt (b);
								int ay = StreamUtil.ReadInt (b);
								worldMap_ = JTool.MakeArray<int[][][]> (new int[]{
									ay,
									ax
								});
								worldMapMove_ = JTool.MakeArray<bool[][]> (new int[]{
									ay,
									ax
								});
								worldMapLord_ = JTool.MakeArray<int[][]> (new int[]{
									ay,
									ax
								});
								for (int bg = 0; bg < worldMap_.Length; bg++) {
										for (int bi = 0; bi < worldMap_[bg].Length; bi++) {
												worldMap_ [bg] [bi] = new int[StreamUtil.ReadByte (b)];
												for (int bx = 0; bx < worldMap_[bg][bi].Length; bx++) {
														worldMap_ [bg] [bi] [bx] = StreamUtil.ReadByte (b);
												}
												worldMapMove_ [bg] [bi] = StreamUtil.ReadBoolean (b);
												worldMapLord_ [bg] [bi] = StreamUtil.ReadByte (b);
												// worldMapRoad_ is not reallocated here, so it keeps
												// the size set by NewData. The saved map must have
												// the same dimensions.
												worldMapRoad_ [bg] [bi] = StreamUtil.ReadByte (b);
										}
								}
								c = StreamUtil.ReadByte (b);
								worldMapMarchRoute_ = new int[c][][];
								for (int by = 0; by < worldMapMarchRoute_.Length; by++) {
										c = StreamUtil.ReadByte (b);
										worldMapMarchRoute_ [by] = JTool.MakeArray<int[][]> (new int[]{
									c,
									2
								});
										for (int ch = 0; ch < worldMapMarchRoute_[by].Length; ch++) {
												worldMapMarchRoute_ [by] [ch] [0] = StreamUtil.ReadByte (b);
												worldMapMarchRoute_ [by] [ch] [1] = StreamUtil.ReadByte (b);
										}
								}
								b.Close ();
								WorldMapViewUpdate ();
								//花火リスト再現
								fireworks_ = (new FastVector ());
								b = (new ByteArrayInputStream (save_.bins [16]));
								c = StreamUtil.ReadInt (b);
								for (int cm = 0; cm < c; cm++) {
										int cs = StreamUtil.ReadInt (b);
										int[] cx = new int[cs];
										for (int cy = 0; cy < cx.Length; cy++) {
												cx [cy] = StreamUtil.ReadInt (b);
										}
										fireworks_.AddElement (cx);
								}
								b.Close ();
								b = (new ByteArrayInputStream (save_.bins [17]));
								for (int db = 0; db < technology_.Length; db++) {
										technology_ [db] = StreamUtil.ReadInt (b);
								}
								b.Close ();
								b = new ByteArrayInputStream (save_.bins [18]);
								lordEvents_ = (new FastVector ());
								c = StreamUtil.ReadShort (b);
								for (int dg = 0; dg < c; dg++) {
										lordEvents_.AddElement (new JInteger (StreamUtil.ReadInt (b)));
								}
								lordEventWait_ = StreamUtil.ReadInt (b);
								b.Close ();
								// The check lists must be rebuilt before their saved indices are
								// read below. Otherwise the indices would be overwritten by the
								// list lengths.
								InitCheckScriptData ();
								b = (new ByteArrayInputStream (save_.bins [15]));
								checkScriptWait_ = StreamUtil.ReadInt (b);
								for (int dh = 0; dh < checkScriptIndex_.Length; dh++) {
										checkScriptIndex_ [dh] = StreamUtil.ReadInt (b);
								}
								b.Close ();
				
				
				
								// Final link-up steps run only after every block has been read.
								apdat_.map_.DeserializeFinal ();
								for (int @do = 0; @do < allHumans_.elementCount; @do++) {
										Human dr = (Human)allHumans_.elementData [@do];
										dr.DeserializeFinal ();
								}
								// For saves marked 2, stock of category 7 items in buildings of
								// model table 110 is capped at 10.
								if (apdat_.save_.ints [(1)] == 2) {
										for (int dw = 0; dw < map_.modelTable_[110].Size(); dw++) {
												Building dx = (Building)map_.modelTable_ [110].ElementAt (dw);
												for (int dy = 0; dy < dx.stock_.Length; dy++) {
														if (dx.stock_ [dy] > 0 && itemData_ [dy].category_ == 7 && dx.stock_ [dy] > 10) {
																dx.stock_ [dy] = (10);
														}
												}
										}
								}
				
						} finally {
								if (b != null) {
										b.Close ();
								}
								b = null;
								if (a != null) {
										a.CloseRecordStore ();
								}
								a = null;
						}
						// The blocks are cleared after loading to release memory.
						for (int gd = 0; gd < save_.bins.Length; gd++) {
								save_.bins [gd] = (new byte[0]);
						}
						Gc ();
						map_.Setup ();
						Gc ();
						ClearPopupMessages ();
						objects_.RemoveAllElements ();
						lordImperial_.ResetImperialCorps ();
						for (int go = 0; go < characters_.Length; go++) {
								if (characters_ [go] == null) {
										continue;
								}
								data.Character hi = characters_ [go];
								// Village characters of type 3 lose their equipment, and each item
								// goes back into stock.
								if (hi.CheckVillage () && hi.type_ == 3) {
										for (int id = 0; id < hi.equip_.Length; id++) {
												if (hi.equip_[id] == -1) {
														continue;
												}
												itemData_ [hi.equip_ [id]].stock_++;
												hi.equip_ [id] = (-1);
										}
								}
						}
						for (int @if = 0; @if < map_.modelTypeTable_[1].Size(); @if++) {
								Building @in = (Building)map_.modelTypeTable_ [1].ElementAt (@if);
								if (@in.human_ == null) {
										continue;
								}
								int io = @in.human_.characterIndex_;
								Human ip = SearchHuman (io);
								if (ip == null || ip.house_ == null) {
										continue;
								}
								// A building whose resident lives in a different house is cleared,
								// so each human is kept in only one building.
								if (ip.house_ != @in) {
										@in.human_ = (null);
								}
						}
				}		
		}
}
