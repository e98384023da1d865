/*
 * Builds a fresh game state, writes it to a record store and reads it back. NewData resets every
 * data table, picks the first lord of each key type, builds the world-map grids from
 * worldMapSource_, runs the map update passes and then calls InitCheckScriptData. SaveGame
 * serialises each subsystem into its own numbered block of save_.bins and writes save_ as one
 * record. LoadGame reads that record and calls NewData to rebuild defaults. It then decodes each
 * block back into the same fields, so a block's index and byte layout must match in both methods.
 */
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
				/// Groups characters, events, items, territories and lords into buckets by timing_
				/// 1 to 5. Within a bucket the order is characters, then events, items, territories
				/// and lords. Entries with any other timing_ land in no bucket. For example, two
				/// characters and one item with timing_ 3 give checkScriptData_[3] three entries
				/// and checkScriptIndex_[3] the value 3.
				/// </summary>
				public void InitCheckScriptData ()
				{
						checkScriptWait_ = 0;
						// Six slots are indexed by timing. Slot 0 is never filled by the loop
						// below, so it keeps index 0 and its empty inner array.
						checkScriptIndex_ = new int[6];
						checkScriptData_ = JTool.MakeArray<BaseData[][]> (new int[]{
										6,
										0
								});
						for (int timing = 1; timing < checkScriptData_.Length; timing++) {
								java.util.Vector list = new java.util.Vector ();
								for (int i = 0; i < characters_.Length; i++) {
										if (characters_ [i] != null && characters_ [i].timing_ == timing) {
												list.AddElement (characters_ [i]);
										}
								}
								for (int i = 0; i < eventData_.Length; i++) {
										if (eventData_ [i] != null && eventData_ [i].timing_ == timing) {
												list.AddElement (eventData_ [i]);
										}
								}
								for (int i = 0; i < itemData_.Length; i++) {
										if (itemData_ [i] != null && itemData_ [i].timing_ == timing) {
												list.AddElement (itemData_ [i]);
										}
								}
								for (int i = 0; i < territoryData_.Length; i++) {
										if (territoryData_ [i] != null && territoryData_ [i].timing_ == timing) {
												list.AddElement (territoryData_ [i]);
										}
								}
								for (int i = 0; i < lordData_.Length; i++) {
										if (lordData_ [i] != null && lordData_ [i].timing_ == timing) {
												list.AddElement (lordData_ [i]);
										}
								}
								// The Vector is copied into a typed array so later code can index
								// BaseData without casting.
								checkScriptData_ [timing] = new BaseData[list.Size ()];
								for (int i = 0; i < list.Size(); i++) {
										checkScriptData_ [timing] [i] = (BaseData)list.ElementAt (i);
								}
								// Each index starts at its bucket's length. LoadGame calls this
								// method and then overwrites these indices with the saved values.
								checkScriptIndex_ [timing] = checkScriptData_ [timing].Length;
						}
				}
			
				/// <summary>
				/// Resets every table to its new-game state. It reads save_.ints[41], save_.strs[1]
				/// and save_.strs[2], so save_ must already hold the intended values, as LoadGame
				/// ensures by loading the record first.
				/// </summary>
				public void NewData ()
				{
						for (int i = 0; i < chipModels_.Length; i++) {
								if (chipModels_ [i] != null) {
										chipModels_ [i].NewGame ();
								}
						}
						java.util.Vector list = new java.util.Vector ();
						for (int i = 0; i < chipModels_.Length; i++) {
								// Only the indices of chip models passing this flag check are
								// kept, and they become salableChipModels_.
								if (chipModels_ [i] != null && chipModels_ [i].Check (524288)) {
										list.AddElement (new JInteger (i));
								}
						}
						salableChipModels_ = IntegerVectorToIntAry (list);
						for (int i = 0; i < skillData_.Length; i++) {
								if (skillData_ [i] != null) {
										skillData_ [i].NewGame ();
								}
						}
						// Characters are reloaded from their source data first, so the copy and
						// NewGame steps below work on reloaded values.
						for (int i = 0; i < apdat_.characters_.Length; i++) {
								if (apdat_.characterSource_ [i] != null) {
										apdat_.characters_ [i].Load (apdat_.characterSource_ [i]);					
								}
						}
						// When save_.ints[41] is not -1, only the first character passing
						// Check(64) copies the character at that index, passing save_.strs[2]. The
						// break stops after that one copy.
						if (save_.ints [41] != -1) {
								for (int i = 0; i < characters_.Length; i++) {
										if (!characters_ [i].Check (64)) {
												continue;
										}
										characters_ [i].TakeCopy (characters_ [save_.ints [41]], save_.strs [2]);
										break;
								}
						}
						// This loop has no null check, so every characters_ slot is expected to be
						// filled. It runs after the copy above.
						for (int i = 0; i < characters_.Length; i++) {
								characters_ [i].NewGame ();
						}
						//家系データ初期化
						data.Character.MakeNPCSeriesTable ();
					
						//アイテムの読み込み
						for (int i = 0; i < itemData_.Length; i++) {
								// As with characters_, every itemData_ entry is dereferenced
								// without a null check.
								itemData_ [i].NewGame ();
						}
						//通行、戦争領域
						for (int i = 0; i < territoryData_.Length; i++) {
								if (territoryData_ [i] != null) {
										territoryData_ [i].NewGame ();
								}
						}
						//モーションセット
						for (int i = 0; i < motionSetData_.Length; i++) {
								if (motionSetData_ [i] != null) {
										motionSetData_ [i].NewGame ();
								}
						}
						//ステージデータ
						for (int i = 0; i < stageData_.Length; i++) {
								if (stageData_ [i] != null) {
										stageData_ [i].NewGame ();
								}
						}
						// The four key lords are cleared and then set to the first lord found with
						// type_ 1, 0, 3 and 5 respectively. Later entries of the same type are
						// ignored.
						lordGeneral_ = null;
						lordVillage_ = null;
						//管理情報データ
						lordImperial_ = null;
						lordTokugawa_ = null;
						for (int i = 0; i < lordData_.Length; i++) {
								if (lordData_ [i] == null) {
										continue;
								}
								lordData_ [i].NewGame ();
								if (lordGeneral_ == null && lordData_ [i].type_ == 1) {
										lordGeneral_ = lordData_ [i];
								}
								if (lordVillage_ == null && lordData_ [i].type_ == 0) {
										lordVillage_ = lordData_ [i];
								}
								if (lordImperial_ == null && lordData_ [i].type_ == 3) {
										lordImperial_ = lordData_ [i];
								}
								if (lordTokugawa_ == null && lordData_ [i].type_ == 5) {
										lordTokugawa_ = lordData_ [i];
								}
						}
						// These calls assume lords of type_ 1 and 0 exist in lordData_. The
						// village lord's names are built by substituting save_.strs[1] for <0> in
						// each template.
						lordGeneral_.ChangeState (2);
						lordVillage_.ChangeState (2);
						lordVillage_.name_ = save_.strs [1];
            lordVillage_.fname_ = MyFormBase.LT("<0>家", save_.strs [1]);
            lordVillage_.gname_ = MyFormBase.LT("<0>軍", save_.strs [1]);
						//日本地図国データ
						worldMapView_ = new int [4];
						// The grid is rows by columns, taken from worldMapSource_, and each cell
						// has two layers. The other three grids use the same rows and columns.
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

						// Every lord and road cell starts at -1, so cells not claimed by a lord
						// below stay at -1.
						ArrayInit (worldMapLord_, -1);
						ArrayInit (worldMapRoad_, -1);
						for (int i = 0; i < worldMap_.Length; i++) {
								for (int j = 0; j < worldMap_[i].Length; j++) {
										// Both layers of a cell start at -1, and only layer 0 gets
										// a tile. Source values map as 0 to 5 (movable), 1 to 6, 2
										// to 8 (movable), 3 to 7, and any other value to 8. So a
										// source 4 also yields tile 8, but the cell stays
										// unmovable.
										ArrayInit (worldMap_ [i] [j], -1);
										bool movable = false;
										int tile = worldMapSource_ [i] [j];
										if (tile == 0) {
												tile = 5;
												movable = true;
										} else if (tile == 1) {
												tile = 6;
										} else if (tile == 2) {
												tile = 8;
												movable = true;
										} else if (tile == 3) {
												tile = 7;
										} else {
												tile = 8;
										}
										worldMap_ [i] [j] [0] = tile;
										worldMapMove_ [i] [j] = movable;
								}
						}
						for (int i = 0; i < lordData_.Length; i++) {
								data.LordData lord = lordData_ [i];
								// Lords with an empty position_ or with autoConnect_ off get no
								// cell. The lord's array index, not its type, is stored in the
								// cell.
								if (lord != null && lord.position_.Length > 0 && lord.autoConnect_) {
										// position_[1] is the row and position_[0] the column.
										worldMapLord_ [lord.position_ [1]] [lord.position_ [0]] = i;
								}
						}
						//日本地図による各国領域初期化
						WorldMapViewUpdate ();
						// These passes run only after the lord cells are placed.
						// InitCheckScriptData runs last, after every table's NewGame call.
						WorldMapExpand ();
						WorldMapSeaUpdate ();
						WorldMapRoadUpdate ();
						UpdateLordSoldierRatio ();
						InitCheckScriptData ();
				}
			
				/// <summary>
				/// Manual save, equivalent to SaveGame(false).
				/// </summary>
				public void SaveGame ()
				{
						SaveGame (false);
				}
			
				/// <summary>
				/// Each block is written to a fresh ByteArrayOutputStream and stored at a fixed
				/// index of save_.bins. The record then goes to record (auto ? 3 : 1) +
				/// currentSaveSlot_. saveLine_ is raised step by step, so after a throw it holds
				/// the last step reached.
				/// </summary>
				public void SaveGame (bool auto)
				{
						RecordStore rs = null;
						ByteArrayOutputStream bout = null;
				
				
						try {
								Gc ();
								// save_.ints[1] is reset to its default on every save. LoadGame
								// applies its stock cap only when this value reads 2.
								save_.ints [1] = defSaveI_ [1];
								saveLine_ = 0;
								// Event counters are stored in the save_ property itself, not in a
								// binary block. LoadGame copies them back, truncated to the
								// current event count.
								save_.pros [0].ints = eventNum_;
								saveLine_ = 1;
								// The string table is emptied before any block is serialised. It
								// is written last, at bins[14], and LoadGame rebuilds it before
								// reading the other blocks.
								strTable_ = new FastVector ();
								bout = new ByteArrayOutputStream ();
								// The popup block holds an int count, then for each entry a
								// one-byte script length, the script ints, the popup id and the
								// message string.
								StreamUtil.WriteInt (bout, popupScriptBuffer_.elementCount);
								saveLine_ = 2;
								for (int i = 0; i < popupScriptBuffer_.elementCount; i++) {
										saveLine_ = 3;
										object[] entry = (object[])popupScriptBuffer_.elementData [i];
										saveLine_ = 4;
										int[] script = (int[])entry [0];
										int popId = ((JInteger)entry [1]).IntValue ();
										string popMsg = (string)entry [2];
										saveLine_ = 5;
										StreamUtil.WriteByte (bout, (sbyte)script.Length);
										for (int j = 0; j < script.Length; j++) {
												StreamUtil.WriteInt (bout, script [j]);
										}
										saveLine_ = 6;
										StreamUtil.WriteInt (bout, popId);
										StreamUtil.WriteString (bout, popMsg);
										saveLine_ = 7;
								}
								saveLine_ = 8;
								save_.bins [5] = bout.ToByteArray ();
								saveLine_ = 9;
								bout.Close ();
								saveLine_ = 10;
								bout = new ByteArrayOutputStream ();
								saveLine_ = 11;
								// Characters are written in array order with no count. LoadGame
								// reads exactly characters_.Length entries back, so the array
								// length must not change between save and load.
								for (int i = 0; i < characters_.Length; i++) {
										saveLine_ = 12;
										characters_ [i].Serialize (bout);
										saveLine_ = 13;
								}
								saveLine_ = 14;
								save_.bins [2] = bout.ToByteArray ();
								bout.Close ();
								saveLine_ = 15;
								//人間データ
								bout = new ByteArrayOutputStream ();
								SerializeHumans (bout, allHumans_);
								save_.bins [1] = bout.ToByteArray ();
								bout.Close ();
								bout = new ByteArrayOutputStream ();
								// Delayed events are prefixed by their int count, so LoadGame
								// knows how many to rebuild.
								StreamUtil.WriteInt (bout, delayEvents_.elementCount);
								for (int i = 0; i < delayEvents_.elementCount; i++) {
										DelayEvent de = (DelayEvent)delayEvents_.elementData [i];
										de.Serialize (bout);
								}
								save_.bins [0] = bout.ToByteArray ();
								bout.Close ();						
								saveLine_ = 24;
								bout = new ByteArrayOutputStream ();
								// The report cube is flattened without its dimensions. LoadGame
								// assumes a 2 by 2 by 8 shape, which is 32 longs, read in the same
								// i, j, k order.
								for (int i = 0; i < recordReports_.Length; i++) {
										for (int j = 0; j < recordReports_[i].Length; j++) {
												for (int k = 0; k < recordReports_[i][j].Length; k++) {
														StreamUtil.WriteLong (bout, recordReports_ [i] [j] [k]);
												}
										}
								}
								save_.bins [10] = bout.ToByteArray ();
								bout.Close ();						
								saveLine_ = 25;
								bout = new ByteArrayOutputStream ();
								// Only non-null chip models are written, with no count or index.
								// Loading works only if the same slots are non-null at load time.
								for (int i = 0; i < chipModels_.Length; i++) {
										if (chipModels_ [i] != null) {
											chipModels_ [i].Serialize (bout);
										}
								}
								save_.bins [4] = bout.ToByteArray ();
								bout.Close ();
								saveLine_ = 26;
								bout = new ByteArrayOutputStream ();
								// Items carry a short count. On load, entries past
								// itemData_.Length are not read.
								StreamUtil.WriteShort (bout, (short)itemData_.Length);
								for (int i = 0; i < itemData_.Length; i++) {
										itemData_ [i].Serialize (bout);
								}
								save_.bins [6] = bout.ToByteArray ();
								bout.Close ();
								saveLine_ = 27;
								bout = new ByteArrayOutputStream ();
								// Territory, skill and lord blocks, like chip models, skip null
								// entries and carry no count.
								for (int i = 0; i < territoryData_.Length; i++) {
										if (territoryData_ [i] != null) {
												territoryData_[i].Serialize (bout);
										}
								}
								save_.bins [7] = bout.ToByteArray ();
								bout.Close ();
								bout = new ByteArrayOutputStream ();
								for (int i = 0; i < skillData_.Length; i++) {
										if (skillData_ [i] != null) {
												skillData_ [i].Serialize (bout);
										}
								}
								save_.bins [8] = bout.ToByteArray ();
								bout.Close ();
								bout = new ByteArrayOutputStream ();
								for (int i = 0; i < lordData_.Length; i++) {
										if (lordData_ [i] != null) {
												lordData_ [i].Serialize (bout);
										}
								}
								save_.bins [11] = bout.ToByteArray ();
								bout.Close ();
								bout = new ByteArrayOutputStream ();
								// This block holds the lord event list with a short count, then
								// lordEventWait_ as a trailing int.
								StreamUtil.WriteShort (bout, (short)lordEvents_.elementCount);
								for (int i = 0; i < lordEvents_.elementCount; i++) {
										int lordEvent = ((JInteger)lordEvents_.elementData [i]).IntValue ();
										StreamUtil.WriteInt (bout, lordEvent);
								}
								StreamUtil.WriteInt (bout, lordEventWait_);
								save_.bins [18] = bout.ToByteArray ();
								bout.Close ();
							
								bout = new ByteArrayOutputStream ();
								// This block holds checkScriptWait_, then all six bucket indices,
								// slot 0 included.
								StreamUtil.WriteInt (bout, checkScriptWait_);
								for (int i = 0; i < checkScriptIndex_.Length; i++) {
										StreamUtil.WriteInt (bout, checkScriptIndex_ [i]);
								}
								save_.bins [15] = bout.ToByteArray ();
								bout.Close ();
							
								saveLine_ = 28;
								Gc ();
								bout = new ByteArrayOutputStream ();
								map_.Serialize (bout);
								save_.bins [9] = bout.ToByteArray ();
								bout.Close ();
								saveLine_ = 29;
								bout = new ByteArrayOutputStream ();
								// Five war ints come first, then the battle force array with a
								// one-byte length prefix.
								StreamUtil.WriteInt (bout, warLord_);
								StreamUtil.WriteInt (bout, warMarchTimeMax_);
								StreamUtil.WriteInt (bout, warMarchTime_);
								StreamUtil.WriteInt (bout, warResultLord_);
								StreamUtil.WriteInt (bout, warResult_);
								StreamUtil.WriteByte (bout, (sbyte)warBattleForce_.Length);
								for (int i = 0; i < warBattleForce_.Length; i++) {
										StreamUtil.WriteInt (bout, warBattleForce_ [i]);
								}
								save_.bins [12] = bout.ToByteArray ();
								bout.Close ();
								bout = new ByteArrayOutputStream ();
								// This block holds the four view ints, then width and height, then
								// each cell row by row. A cell is its layer count byte, the layer
								// bytes, the movable flag, and the lord and road bytes. Each value
								// is cast to sbyte, so it must fit in -128 to 127 to read back
								// unchanged.
								for (int i = 0; i < worldMapView_.Length; i++) {
										StreamUtil.WriteInt (bout, worldMapView_ [i]);
								}
								// The width is written before the height, and LoadGame reads them
								// in the same order, as width then height.
								StreamUtil.WriteInt (bout, worldMap_ [0].Length);
								StreamUtil.WriteInt (bout, worldMap_.Length);
								for (int i = 0; i < worldMap_.Length; i++) {
										for (int j = 0; j < worldMap_[i].Length; j++) {
												StreamUtil.WriteByte (bout, (sbyte)worldMap_[i][j].Length);
												for (int k = 0; k < worldMap_[i][j].Length; k++) {
														StreamUtil.WriteByte (bout, (sbyte)worldMap_ [i] [j] [k]);
												}
												StreamUtil.WriteBoolean (bout, worldMapMove_ [i] [j]);
												StreamUtil.WriteByte (bout, (sbyte)worldMapLord_ [i] [j]);
												StreamUtil.WriteByte (bout, (sbyte)worldMapRoad_ [i] [j]);
										}
								}
								// March routes are stored as a route count byte, and then for each
								// route a point count byte followed by two bytes per point.
								StreamUtil.WriteByte (bout, (sbyte)worldMapMarchRoute_.Length);
								for (int i = 0; i < worldMapMarchRoute_.Length; i++) {
										StreamUtil.WriteByte (bout, (sbyte)worldMapMarchRoute_[i].Length);
										for (int j = 0; j < worldMapMarchRoute_[i].Length; j++) {
												StreamUtil.WriteByte (bout, (sbyte)worldMapMarchRoute_ [i] [j] [0]);
												StreamUtil.WriteByte (bout, (sbyte)worldMapMarchRoute_ [i] [j] [1]);
										}
								}
								save_.bins [13] = bout.ToByteArray ();
								bout.Close ();
								bout = new ByteArrayOutputStream ();
								// Each firework is an int array with its own int length, after an
								// int count of fireworks.
								StreamUtil.WriteInt (bout, fireworks_.elementCount);
								for (int i = 0; i < fireworks_.elementCount; i++) {
										int[] firework = (int[])fireworks_.elementData [i];
										StreamUtil.WriteInt (bout, firework.Length);
										for (int j = 0; j < firework.Length; j++) {
												StreamUtil.WriteInt (bout, firework [j]);
										}
								}
								save_.bins [16] = bout.ToByteArray ();
								bout.Close ();
								bout = new ByteArrayOutputStream ();
								// Technology values are written with no count. LoadGame reads
								// technology_.Length ints back.
								for (int i = 0; i < technology_.Length; i++) {
										StreamUtil.WriteInt (bout, technology_ [i]);
								}
								save_.bins [17] = bout.ToByteArray ();
								bout.Close ();
								bout = new ByteArrayOutputStream ();
								StreamUtil.WriteInt (bout, strTable_.elementCount);
								for (int i = 0; i < strTable_.elementCount; i++) {
										StreamUtil.WriteString (bout, (string)strTable_.elementData [i]);
								}
								save_.bins [14] = bout.ToByteArray ();
								bout.Close ();
								saveLine_ = 45;
								// The slot summary packs three save_ ints as ints[5] * 1000000 +
								// ints[6] * 10000 + ints[7]. For example, 3, 12 and 25 give
								// 3120025. ints[7] must stay below 10000 and ints[6] below 100 for
								// the parts not to overlap. Auto saves use base 8, and manual
								// saves use base 6.
								sysSave_.ints [(auto ? 8 : 6) + currentSaveSlot_] = save_.ints [5] * 100 * 10000 + save_.ints [6] * 10000 + save_.ints [7];
								sysSave_.strs [(auto ? 9 : 5) + currentSaveSlot_] = JString.ValueOf (save_.lngs [0]);
								// The condition is written inverted, but it still gives base 7 for
								// auto saves and base 3 for manual saves.
								sysSave_.strs [(!auto ? 3 : 7) + currentSaveSlot_] = save_.strs [0];				
								bout = null;
								// save_ is serialised into one chunk, which becomes the record's
								// only chunk.
								byte[][] chunks = new byte[][] {
									save_.ToByteArray ()
								};
								// The binary blocks are dropped after serialising to free memory.
								// The record bytes are already held in chunks.
								save_.DisposeBin ();
								Gc ();
								rs = RecordStore.OpenRecordStore (0);
								// The record number matches the one LoadGame reads: 3 plus the
								// slot for auto saves, 1 plus the slot for manual saves. An
								// external copy of the same bytes is also written when
								// GameDefines.ISSaveOut is set.
								rs.WriteRecord ((auto ? 3 : 1) + currentSaveSlot_, chunks); 
								if (GameDefines.ISSaveOut) {
										Assets.Scripts.data.MonkeyData.SaveDataToAndroidExternDir (chunks [0]);
								}
								saveLine_ = 31;
								rs.CloseRecordStore ();
								// rs is cleared after a normal close, so the finally block does
								// not close it a second time.
								rs = null;
								saveLine_ = 46;
								//システム情報の保存
								SaveSystem ();
						} finally {
								// On any exit, a stream or record store still referenced is closed
								// here, whatever the step that threw.
								if (bout != null) {
										bout.Close ();
								}
								bout = null;
								if (rs != null) {
										rs.CloseRecordStore ();
								}
								rs = null;
						}
				}
			
				/// <summary>
				/// Manual load, equivalent to LoadGame(slot, false).
				/// </summary>
				public void LoadGame (int slot)
				{
						LoadGame (slot, false);
				}
			
				/// <summary>
				/// Restores the full game state from a saved record. The chosen slot is stored in
				/// sysSave_.ints[10] and persisted before reading, so it stays recorded even if the
				/// load throws. Defaults come from NewData, and every block then overwrites its
				/// part of them.
				/// </summary>
				public void LoadGame (int slot, bool auto)
				{
						RecordStore rs = null;
						ByteArrayInputStream bin = null;
						currentSaveSlot_ = slot;
						sysSave_.ints [10] = slot;
						SaveSystem ();
						try {
								Gc ();
								int count;
								byte[] record;
								try {
										rs = RecordStore.OpenRecordStore (0);
										record = RecordStore.ReadRecord (0, (auto ? 3 : 1) + currentSaveSlot_);
										
				
										// A fresh Property is built from the default tables before
										// the record is loaded into it.
										save_ = new Property (defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
										save_.Load (record);
								} finally {
										if (rs != null) {
												rs.CloseRecordStore ();
										}
										rs = null;
								}
								save_.ints [2] = 1;
								Gc ();
								// NewData runs after save_ is loaded, so it reads the saved player
								// strings and save_.ints[41]. It also rebuilds every table so each
								// block below has defaults to overwrite.
								NewData ();
								Gc ();
								rs = null;
								JarInflater jar = null;
								try {
										// The map archive comes from record 8 of store 1. River
										// patterns are loaded before the Map is created and
										// filled. Any failure is rethrown after the finally block
										// closes the archive and the store.
										rs = RecordStore.OpenRecordStore (1);
										jar = new JarInflater (rs.ReadRecord (8));
										Map.LoadRiverPattern (jar.GetData ("river.txt"));
										map_ = new Map ();
										map_.LoadMap (jar.GetData ("map00.mab"));
								} catch (System.Exception ex) {
										throw ex;
								} finally {
										if (jar != null) {
												jar.Close ();
										}
										jar = null;
										if (rs != null) {
												rs.CloseRecordStore ();
										}
										rs = null;
								}
				
				
				
								Gc ();
								strTable_ = new FastVector ();
								// An empty bins[14] leaves the string table empty rather than
								// reading from it.
								if (save_.bins [14].Length > 0) {
										bin = new ByteArrayInputStream (save_.bins [14]);
										count = StreamUtil.ReadInt (bin);
										for (int i = 0; i < count; i++) {
												strTable_.AddElement (StreamUtil.ReadString (bin));
										}
										bin.Close ();
								}
								bin = new ByteArrayInputStream (save_.bins [5]);
								popupScriptBuffer_ = new FastVector ();
								count = StreamUtil.ReadInt (bin);
								for (int i = 0; i < count; i++) {
										int[] script = new int[StreamUtil.ReadByte (bin)];
										for (int j = 0; j < script.Length; j++) {
												script [j] = StreamUtil.ReadInt (bin);
										}
										int popId = StreamUtil.ReadInt (bin);
										string popMsg = StreamUtil.ReadString (bin);
										// A zero-length script still has its id and message read,
										// so the stream stays aligned, but the entry is not kept.
										if (script.Length == 0) {
												continue;
										}
										popupScriptBuffer_.AddElement (new object[]{
								script,
								new JInteger (popId),
								popMsg
						});
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [2]);
								for (int i = 0; i < characters_.Length; i++) {
										characters_ [i].Deserialize (bin);
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [1]);
								allHumans_ = DeserializeHumans (bin);
								bin.Close ();
								// Humans are split into three lists by type_, so each type_ must
								// be 0, 1 or 2.
								humans_ = new FastVector [3];
								for (int i = 0; i < humans_.Length; i++) {
										humans_ [i] = new FastVector ();
								}
								for (int i = 0; i < allHumans_.elementCount; i++) {
										Human human = (Human)allHumans_.elementData [i];
										humans_ [human.type_].AddElement (human);
								}
								eventNum_ = new int[eventData_.Length];
								count = save_.pros [0].ints.Length;
								// Only the smaller of the saved length and the current event count
								// is copied. For example, 120 saved counters with 100 events copy
								// the first 100. With 80 saved and 100 events, the last 20 stay 0.
								if (count > eventNum_.Length) {
										count = eventNum_.Length;
								}
								JSystem.Arraycopy (save_.pros [0].ints, 0, eventNum_, 0, count);
								delayEvents_ = new FastVector ();
								bin = new ByteArrayInputStream (save_.bins [0]);
								count = StreamUtil.ReadInt (bin);
								for (int i = 0; i < count; i++) {
										DelayEvent de = new DelayEvent ();
										de.Deserialize (bin);
										delayEvents_.AddElement (de);
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [10]);
								// Any read failure here is swallowed. Reports read before the
								// failure keep their values, and the rest stay 0.
								try {
										recordReports_ = JTool.MakeArray<long[][][]> (new int[]{
									2,
									2,
									8
								});
										for (int i = 0; i < recordReports_.Length; i++) {
												for (int j = 0; j < recordReports_[i].Length; j++) {
														for (int k = 0; k < recordReports_[i][j].Length; k++) {
																recordReports_ [i] [j] [k] = StreamUtil.ReadLong (bin);
														}
												}
										}
								} catch (System.Exception) {
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [4]);
								for (int i = 0; i < chipModels_.Length; i++) {
										if (chipModels_ [i] != null) {
												chipModels_ [i].Deserialize (bin);
										}
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [6]);
								count = StreamUtil.ReadShort (bin);
								for (int i = 0; i < count; i++) {
										if (i < itemData_.Length) {
												itemData_ [i].Deserialize (bin);
										}
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [7]);
								for (int i = 0; i < territoryData_.Length; i++) {
										if (territoryData_ [i] != null) {
												territoryData_ [i].Deserialize (bin);
										}
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [8]);
								for (int i = 0; i < skillData_.Length; i++) {
										if (skillData_ [i] != null) {
												skillData_ [i].Deserialize (bin);
										}
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [11]);
								for (int i = 0; i < lordData_.Length; i++) {
										if (lordData_ [i] != null) {
												lordData_ [i].Deserialize (bin);
										}
								}
								bin.Close ();
								// The village lord's name_ and fname_ are set again from
								// save_.strs[1] after the lord block is read. gname_ keeps
								// whatever NewData and Deserialize left in it.
								lordVillage_.name_ = save_.strs [1];
                lordVillage_.fname_ = MyFormBase.LT("<0>家", save_.strs [1]);

								bin = new ByteArrayInputStream (save_.bins [9]);
								map_.Deserialize (bin);
								bin.Close ();
								Gc ();
								bin = new ByteArrayInputStream (save_.bins [12]);
								warLord_ = StreamUtil.ReadInt (bin);
								warMarchTimeMax_ = StreamUtil.ReadInt (bin);
								warMarchTime_ = StreamUtil.ReadInt (bin);
								warResultLord_ = StreamUtil.ReadInt (bin);
								warResult_ = StreamUtil.ReadInt (bin);
								warBattleForce_ = new int[StreamUtil.ReadByte (bin)];
								for (int i = 0; i < warBattleForce_.Length; i++) {
										warBattleForce_ [i] = StreamUtil.ReadInt (bin);
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [13]);
								for (int i = 0; i < worldMapView_.Length; i++) {
										worldMapView_ [i] = StreamUtil.ReadInt (bin);
								}
								int width = StreamUtil.ReadInt (bin);
								int height = StreamUtil.ReadInt (bin);
								// The grids are allocated height by width, matching the
								// width-then-height order of the block.
								worldMap_ = JTool.MakeArray<int[][][]> (new int[]{
									height,
									width
								});
								worldMapMove_ = JTool.MakeArray<bool[][]> (new int[]{
									height,
									width
								});
								worldMapLord_ = JTool.MakeArray<int[][]> (new int[]{
									height,
									width
								});
								for (int i = 0; i < worldMap_.Length; i++) {
										for (int j = 0; j < worldMap_[i].Length; j++) {
												// Each cell's layer count comes from the block
												// itself, not from the two layers NewData allocates.
												worldMap_ [i] [j] = new int[StreamUtil.ReadByte (bin)];
												for (int k = 0; k < worldMap_[i][j].Length; k++) {
														worldMap_ [i] [j] [k] = StreamUtil.ReadByte (bin);
												}
												worldMapMove_ [i] [j] = StreamUtil.ReadBoolean (bin);
												worldMapLord_ [i] [j] = StreamUtil.ReadByte (bin);
												worldMapRoad_ [i] [j] = StreamUtil.ReadByte (bin);
										}
								}
								count = StreamUtil.ReadByte (bin);
								worldMapMarchRoute_ = new int[count][][];
								for (int i = 0; i < worldMapMarchRoute_.Length; i++) {
										count = StreamUtil.ReadByte (bin);
										worldMapMarchRoute_ [i] = JTool.MakeArray<int[][]> (new int[]{
									count,
									2
								});
										for (int j = 0; j < worldMapMarchRoute_[i].Length; j++) {
												worldMapMarchRoute_ [i] [j] [0] = StreamUtil.ReadByte (bin);
												worldMapMarchRoute_ [i] [j] [1] = StreamUtil.ReadByte (bin);
										}
								}
								bin.Close ();
								// Only the view pass runs here. The other per-cell data was read
								// directly from the block.
								WorldMapViewUpdate ();
								//花火リスト再現
								fireworks_ = new FastVector ();
								bin = new ByteArrayInputStream (save_.bins [16]);
								count = StreamUtil.ReadInt (bin);
								for (int i = 0; i < count; i++) {
										int length = StreamUtil.ReadInt (bin);
										int[] firework = new int[length];
										for (int j = 0; j < firework.Length; j++) {
												firework [j] = StreamUtil.ReadInt (bin);
										}
										fireworks_.AddElement (firework);
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [17]);
								for (int i = 0; i < technology_.Length; i++) {
										technology_ [i] = StreamUtil.ReadInt (bin);
								}
								bin.Close ();
								bin = new ByteArrayInputStream (save_.bins [18]);
								lordEvents_ = new FastVector ();
								count = StreamUtil.ReadShort (bin);
								for (int i = 0; i < count; i++) {
										lordEvents_.AddElement (new JInteger (StreamUtil.ReadInt (bin)));
								}
								lordEventWait_ = StreamUtil.ReadInt (bin);
								bin.Close ();
								// Rebuilding the buckets resets every index to its bucket length.
								// The saved indices are read only afterwards; in the reverse
								// order, the saved values would be lost.
								InitCheckScriptData ();
								bin = new ByteArrayInputStream (save_.bins [15]);
								checkScriptWait_ = StreamUtil.ReadInt (bin);
								for (int i = 0; i < checkScriptIndex_.Length; i++) {
										checkScriptIndex_ [i] = StreamUtil.ReadInt (bin);
								}
								bin.Close ();
				
				
				
								// Finalisation runs for the map and then for each human, only
								// after every block has been read.
								apdat_.map_.DeserializeFinal ();
								for (int i = 0; i < allHumans_.elementCount; i++) {
										Human human = (Human)allHumans_.elementData [i];
										human.DeserializeFinal ();
								}
								// For records whose save_.ints[1] is 2, stock above 10 of
								// category-7 items in the buildings of modelTable_[110] is capped
								// at 10. A stock of 25 becomes 10, and 8 stays 8.
								if (apdat_.save_.ints [1] == 2) {
										for (int i = 0; i < map_.modelTable_[110].Size(); i++) {
												Building building = (Building)map_.modelTable_ [110].ElementAt (i);
												for (int j = 0; j < building.stock_.Length; j++) {
														if (building.stock_ [j] > 0 && itemData_ [j].category_ == 7 && building.stock_ [j] > 10) {
																building.stock_ [j] = 10;
														}
												}
										}
								}
				
						} finally {
								if (bin != null) {
										bin.Close ();
								}
								bin = null;
								if (rs != null) {
										rs.CloseRecordStore ();
								}
								rs = null;
						}
						// All binary blocks are emptied once decoded, whether the load finished or
						// threw.
						for (int i = 0; i < save_.bins.Length; i++) {
								save_.bins [i] = new byte[0];
						}
						Gc ();
						map_.Setup ();
						Gc ();
						ClearPopupMessages ();
						objects_.RemoveAllElements ();
						// This call assumes NewData found a lord with type_ 3.
						lordImperial_.ResetImperialCorps ();
						for (int i = 0; i < characters_.Length; i++) {
								if (characters_ [i] == null) {
										continue;
								}
								data.Character chara = characters_ [i];
								// For village characters with type_ 3, each equipped item index
								// other than -1 adds one to that item's stock, and the slot
								// becomes -1. For example, equip {4, -1} adds one to
								// itemData_[4].stock_ and leaves {-1, -1}.
								if (chara.CheckVillage () && chara.type_ == 3) {
										for (int j = 0; j < chara.equip_.Length; j++) {
												if (chara.equip_[j] == -1) {
														continue;
												}
												itemData_ [chara.equip_ [j]].stock_++;
												chara.equip_ [j] = -1;
										}
								}
						}
						// A building of model type 1 drops its human_ when that human's house_ is
						// a different building. Buildings whose human cannot be found, or has no
						// house_, keep the reference.
						for (int i = 0; i < map_.modelTypeTable_[1].Size(); i++) {
								Building building = (Building)map_.modelTypeTable_ [1].ElementAt (i);
								if (building.human_ == null) {
										continue;
								}
								int charaIndex = building.human_.characterIndex_;
								Human human = SearchHuman (charaIndex);
								if (human == null || human.house_ == null) {
										continue;
								}
								if (human.house_ != building) {
										building.human_ = null;
								}
						}
				}		
		}
}
