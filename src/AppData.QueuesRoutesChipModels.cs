/*
 * Manages several game-map features: short-lived map effects, a capped error log, saved unlock
 * flags, queues of people at tiles and buildings, route-cost lookups around tiles, and chip-model
 * drawing. Effects are int[8] records in objects_; UpdateEffect3D ages them and DrawEffect3D turns
 * the live ones into sort-bucket entries. The queue methods scan allHumans_ or humans_[type] and
 * compare queue tiles or visited buildings. The route helpers price a tile as edge cost plus
 * neighbour node cost, and AdjustMapChip sorts tiles by that price. GetOrderPosition and
 * GetOrderNodePosition return shared buffers, so each call overwrites the previous result.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.math;
using bririlin.unity.util;
using bririlin.common.cfg;

using java.io;
using java.lang;
using java.util;

using data;
using game;

namespace main
{
	// アプリケーション横断情報シングルトン
	public partial class AppData
	{
		public void AddEffectConstructSmoke(int x, int y, int h)
		{
			// Record layout: {kind 7, x, y, height, frame counter 0, unused, unused, unused}. Kind
			// 7 plays resCom_.seb[5] at half speed until UpdateEffect3D removes it.
			objects_.AddElement(new int[]{ 7, x, y, h, 0, 0, 0, 0 });
		}
		
		public void UpdateEffect3D()
		{
			// Walks the list backwards so RemoveElementAt does not shift an unvisited record into
			// the slot just processed. Any kind not listed below is never advanced or removed
			// here.
			for (int i = objects_.elementCount - 1; i >= 0; i--)
			{
				int[] o = (int[])objects_.elementData[i];
				// Kinds 0 and 4 rise one pixel per tick, because o[3] lifts the drawn y. They are
				// dropped after 24 ticks whatever their sprite length.
				if (o[0] == 0)
				{
					o[4] += 1;
					o[3] += 1;
					if (o[4] >= 24)
					{
						objects_.RemoveElementAt(i);
					}
				}
				else if (o[0] == 1)
				{
					o[4]++;
					if (o[4] >= resGame_.seb[7].GetMaxFrame())
					{
						objects_.RemoveElementAt(i);
					}
				}
				else if (o[0] == 3)
				{
					// Kind 3 advances by its own step in o[6]. For example, a step of 2 on a
					// 10-frame sprite is removed on the fifth tick, when the counter reaches 10.
					o[4] += o[6];
					if (o[4] >= resGame_.seb[20].GetMaxFrame())
					{
						objects_.RemoveElementAt(i);
					}
				}
				else if (o[0] == 4)
				{
					o[4] += 1;
					o[3] += 1;
					if (o[4] >= 24)
					{
						objects_.RemoveElementAt(i);
					}
				}
				else if (o[0] == 5)
				{
					o[4]++;
					// Halving the counter plays each frame for two ticks. With a 10-frame sprite
					// the record survives until the counter reaches 20.
					if (o[4] / 2 >= resCom_.seb[60].GetMaxFrame())
					{
						objects_.RemoveElementAt(i);
					}
				}
				else if (o[0] == 6)
				{
					o[4]++;
					if (o[4] >= resGame_.seb[36].GetMaxFrame())
					{
						objects_.RemoveElementAt(i);
					}
				}
				else if (o[0] == 7)
				{
					o[4]++;
					if (o[4] / 2 >= resCom_.seb[5].GetMaxFrame())
					{
						objects_.RemoveElementAt(i);
					}
				}
			}
		}
		
		public void DrawEffect3D(int ofsX, int ofsY, int[] clip)
		{
			DrawEffect3D(ofsX, ofsY, clip, false);
		}
		
		public void DrawEffect3D(int ofsX, int ofsY, int[] clip, bool worldMode)
		{
			for (int i = 0; i < objects_.elementCount; i++)
			{
				int[] o = (int[])objects_.elementData[i];
				// A negative counter keeps a record hidden while it still ages in UpdateEffect3D,
				// so it can be used as a start delay.
				if (o[4] < 0)
				{
					continue;
				}
				// World mode draws only kinds 4 and 5, and screen mode draws only kinds 0, 1, 3, 6
				// and 7. A caller needs both passes to show every kind.
				if (worldMode)
				{
					if (o[0] == 4)
					{
						// Frames advance every 6 ticks and stop at frame 3. Counter 13 gives frame
						// 2, and counters 18 to 23 all give frame 3.
						int f = ClampMax(o[4] / 6, 3);
						InsertGameObject(0, 3, 0, o[2] * 100 + 10, 29, f, o[1] + ofsX, o[2] - o[3] + ofsY);
					}
					else if (o[0] == 5)
					{
						int f = o[4] / 2;
						// The second argument is 4 for resCom_ sprites and 3 for resGame_ sprites,
						// matching the kinds DrawChipModel's loop dispatches on. The sort key
						// y*100 orders effects by map row.
						InsertGameObject(0, 4, 0, o[2] * 100 + 10, 60, f, o[1] + ofsX, o[2] - o[3] + ofsY);
					}
				}
				else
				{
					if (o[0] == 0)
					{
						int f = ClampMax(o[4] / 6, 3);
						// Each effect's screen rectangle is tested against clip, given as x, y, w,
						// h, and only overlapping effects are queued. This keeps off-screen
						// effects out of the sort bucket.
						int[] s = GetBRectSeb(resGame_.seb[51], o[1] + ofsX, o[2] - o[3] + ofsY, f);
						if (BririlinMath.CheckHitRect(clip[0], clip[1], clip[2], clip[3], s[0], s[1], s[2], s[3]))
						{
							InsertGameObject(0, 3, 0, (o[2] + 30) * 100, 51, f, o[1] + ofsX, o[2] - o[3] + ofsY);
						}
					}
					else if (o[0] == 1)
					{
						int[] s = GetBRectSeb(resGame_.seb[7], o[1] + ofsX, o[2] - o[3] + ofsY, o[4]);
						if (BririlinMath.CheckHitRect(clip[0], clip[1], clip[2], clip[3], s[0], s[1], s[2], s[3]))
						{
							InsertGameObject(0, 3, 0, (o[2] + 30) * 100, 7, o[4], o[1] + ofsX, o[2] - o[3] + ofsY);
						}
					}
					else if (o[0] == 3)
					{
						int[] s = GetBRectSeb(resGame_.seb[20], o[1] + ofsX, o[2] - o[3] + ofsY, o[4]);
						if (BririlinMath.CheckHitRect(clip[0], clip[1], clip[2], clip[3], s[0], s[1], s[2], s[3]))
						{
							// Kind 3 takes its bounds from seb[20] but draws the sprite index
							// stored in o[5]. Its sort key uses row+28 instead of row+30.
							InsertGameObject(0, 3, 0, (o[2] + 28) * 100, o[5], o[4], o[1] + ofsX, o[2] - o[3] + ofsY);
						}
					}
					else if (o[0] == 6)
					{
						// Kind 6 is drawn 30 right and 15 down from its anchor. The bounds test
						// and the insert use the same shifted point so that they agree.
						int[] s = GetBRectSeb(resGame_.seb[36], o[1] + 30 + ofsX, o[2] + 15 - o[3] + ofsY, o[4]);
						if (BririlinMath.CheckHitRect(clip[0], clip[1], clip[2], clip[3], s[0], s[1], s[2], s[3]))
						{
							InsertGameObject(0, 3, 0, (o[2] + 15 + 5) * 100, 36, o[4], o[1] + 30 + ofsX, o[2] + 15 - o[3] + ofsY);
						}
					}
					else if (o[0] == 7)
					{
						// Kind 7 sits 10 pixels below its lifted anchor and shows frame counter/2,
						// matching its half-speed ageing.
						int h = o[2] - o[3] + ofsY + 10;
						int[] s = GetBRectSeb(resCom_.seb[5], o[1] + ofsX, h, o[4] / 2);
						if (BririlinMath.CheckHitRect(clip[0], clip[1], clip[2], clip[3], s[0], s[1], s[2], s[3]))
						{
							InsertGameObject(0, 4, 0, (o[2] + 15 + 2) * 100, 5, o[4] / 2, o[1] + ofsX, h);
						}
					}
				}
			}
		}
		
		// ---*** エラーログを出力 ***---
		public void AddErrorLog(string log)
		{
			// Each entry is prefixed with the application version and appended to the stored log
			// in strs[11].
			sysSave_.strs[11] += "[" + APPLI_VERSION + "]" + log;
			if (StringEx.Length(sysSave_.strs[11]) > ERROR_LOG_MAX)
			{
				// Keeps only the last ERROR_LOG_MAX characters, so the oldest text is cut first
				// when the log grows too long.
				sysSave_.strs[11] = StringEx.SubstringJ(sysSave_.strs[11], StringEx.Length(sysSave_.strs[11]) - ERROR_LOG_MAX);
			}
			try
			{
				// A failed save is swallowed, so logging an error never throws out of AddErrorLog.
				SaveSystem();
			}
			catch (Exception)
			{
			}
			
			if (Config.PRINT)
			{
				Log.Info(log, null);
			}
		}
		
		// ---*** 出現フラグデータをロード ***---
		public void LoadTakeData()
		{
			// The arrays are sized from the current chip, character and item tables and start all
			// false. A missing blob therefore leaves nothing unlocked.
			takeChips_ = new bool[chipModels_.Length];
			takeCharas_ = new bool[characters_.Length];
			takeItems_ = new bool[itemData_.Length];
			
			if (sysSave_.bins[1].Length == 0)
			{
				return;
			}
			
			ByteArrayInputStream bin = null;
			try
			{
				bin = new ByteArrayInputStream(sysSave_.bins[1]);
				
				// The read order, chips then characters then items, must match SaveTakeData
				// exactly, because the blob holds only packed booleans with no tags or counts.
				for (int i = 0; i < takeChips_.Length; i++)
				{
					takeChips_[i] = StreamUtil.ReadBoolean(bin);
				}
				for (int i = 0; i < takeCharas_.Length; i++)
				{
					takeCharas_[i] = StreamUtil.ReadBoolean(bin);
				}
				for (int i = 0; i < takeItems_.Length; i++)
				{
					takeItems_[i] = StreamUtil.ReadBoolean(bin);
				}
			}
			finally
			{
				// Closes the stream whether or not a read threw.
				if (bin != null)
				{
					bin.Close();
				}
				bin = null;
			}
		}
		
		// ---*** 出現フラグデータをセーブ ***---
		public void SaveTakeData()
		{
			ByteArrayOutputStream bout = null;
			try
			{
				bout = new ByteArrayOutputStream();
				
				// Writes the arrays that LoadTakeData allocated, in the same three-part order.
				// Calling this first, before the arrays exist, would fail on a null array.
				for (int i = 0; i < takeChips_.Length; i++)
				{
					StreamUtil.WriteBoolean(bout, takeChips_[i]);
				}
				for (int i = 0; i < takeCharas_.Length; i++)
				{
					StreamUtil.WriteBoolean(bout, takeCharas_[i]);
				}
				for (int i = 0; i < takeItems_.Length; i++)
				{
					StreamUtil.WriteBoolean(bout, takeItems_[i]);
				}
				
				// The blob is stored in slot 1 and then persisted by SaveSystem below.
				sysSave_.bins[1] = bout.ToByteArray();
			}
			finally
			{
				if (bout != null)
				{
					bout.Close();
				}
				bout = null;
			}
			
			SaveSystem();
		}
		
		// ---*** 指定区画の位置の行列に並んでいる「すべて」の人数を取得します ***---
		public int GetQueueNum(int xi, int yi, int type)
		{
			// The short overloads default exclude to null and queueType to 0.
			return GetQueueNum(xi, yi, type, null, 0);
		}
		
		// ---*** 指定区画の位置の行列に並んでいる「すべて」の人数を取得します ***---
		public int GetQueueNum(int xi, int yi, int type, int queueType)
		{
			return GetQueueNum(xi, yi, type, null, queueType);
		}
		
		// ---*** 指定区画の位置の行列に並んでいる「すべて」の人数を取得します ***---
		public int GetQueueNum(int xi, int yi, int type, Human exclude, int queueType)
		{
			// Unlike GetLastQueueIndex and GetQueueHuman, this version tolerates empty tiles, both
			// at the queried spot and at each human's queue tile.
			MapChip[][] mcs = map_.mapchips_;
			
			Building building = null;
			if (mcs[yi][xi] != null)
			{
				building = mcs[yi][xi].GetBuilding();
			}
			
			// チェック対象のリスト
			FastVector targets = allHumans_;
			// A type of -1 scans every human; any other value scans only humans_[type].
			if (type != -1)
			{
				targets = humans_[type];
			}
			
			// 行列にいる人を検索し位置が一致するものを抽出する
			int result = 0;
			if (targets != null)
			{
				for (int i = 0; i < targets.elementCount; i++)
				{
					Human qHuman = (Human)targets.elementData[i];
					// A queueXi_ of -1 marks a human who is not in any queue.
					if (qHuman.queueXi_ == -1 || qHuman == exclude)
					{
						continue;
					}
					
					if (qHuman.queueType_ != queueType)
					{
						continue;
					}
					
					Building qBuilding = null;
					if (mcs[qHuman.queueYi_][qHuman.queueXi_] != null)
					{
						qBuilding = mcs[qHuman.queueYi_][qHuman.queueXi_].GetBuilding();
					}
					
					// Because && binds tighter than ||, a human counts when the queue tile belongs
					// to the same building, or sits on exactly the queried tile. For example, a
					// building covering (3,4) and (4,4) counts a human queued at (4,4) when (3,4)
					// is queried.
					if (building != null && building == qBuilding || (xi == qHuman.queueXi_ && yi == qHuman.queueYi_))
					{
						result++;
					}
				}
			}
			
			return result;
		}
		
		// ---*** 指定区画の位置の行列に並んでいる人の最後の インデックス を取得します ***---
		public int GetLastQueueIndex(int xi, int yi, int type, int queueType)
		{
			return GetLastQueueIndex(xi, yi, type, null, queueType);
		}
		
		// ---*** 指定区画の位置の行列に並んでいる人の最後の インデックス を取得します ***---
		public int GetLastQueueIndex(int xi, int yi, int type, Human exclude, int queueType)
		{
			MapChip[][] mcs = map_.mapchips_;
			
			// This method needs a map chip at (xi, yi) and at every queued human's tile, because
			// GetBuilding is called without a null check.
			Building building = mcs[yi][xi].GetBuilding();
			
			FastVector targets = allHumans_;
			if (type != -1)
			{
				targets = humans_[type];
			}
			// Starts at -1, so an empty queue returns -1 and the caller's next index is 0.
			int i = -1;
			
			for (int j = 0; j < targets.elementCount; j++)
			{
				Human qHuman = (Human)targets.elementData[j];
				if (qHuman.queueXi_ == -1 || qHuman == exclude || qHuman.queueType_ != queueType)
				{
					continue;
				}
				
				Building qBuilding = mcs[qHuman.queueYi_][qHuman.queueXi_].GetBuilding();
				
				if (building != null && building == qBuilding || (xi == qHuman.queueXi_ && yi == qHuman.queueYi_))
				{
					int index = qHuman.queueIndex_;
					if (i < index)
					{
						i = index;
					}
				}
			}
			return i;
		}
		
		// ---*** ノードの行列に並んでいる人の最後の インデックス を取得します ***---
		public int GetLastQueueIndexNode(Building building, int node, Human exclude)
		{
			// This overload passes -1 as the queue type, so it matches only humans whose
			// queueType_ is -1.
			return GetLastQueueIndexNode(building, node, exclude, -1);
		}
		
		// ---*** ノードの行列に並んでいる人の最後の インデックス を取得します ***---
		public int GetLastQueueIndexNode(Building building, int node, Human exclude, int queueType)
		{
			FastVector targets = allHumans_;
			int i = -1;
			
			for (int j = 0; j < targets.elementCount; j++)
			{
				Human h = (Human)targets.elementData[j];
				// Queue membership here is by the building a human is visiting, not by queue tile.
				// The node argument does not affect the result.
				if (h.visit_ != building || h == exclude || h.queueType_ != queueType)
				{
					continue;
				}
				
				int index = h.queueIndex_;
				if (i < index)
				{
					i = index;
				}
			}
			return i;
		}
		
		// ---*** 指定区画の位置の行列に並んでいる人のリスト で、指定のインデックスにいる人を取得します ***---
		public Human GetQueueHuman(int xi, int yi, int type, int index)
		{
			// Defaults queueType to 0. Unlike the counters, this lookup has no exclude parameter.
			return GetQueueHuman(xi, yi, type, index, 0);
		}
		
		// ---*** 指定区画の位置の行列に並んでいる人のリスト で、指定のインデックスにいる人を取得します ***---
		public Human GetQueueHuman(int xi, int yi, int type, int index, int queueType)
		{
			MapChip[][] mcs = map_.mapchips_;
			
			Building building = mcs[yi][xi].GetBuilding();
			
			FastVector targets = allHumans_;
			if (type != -1)
			{
				targets = humans_[type];
			}
			
			for (int i = 0; i < targets.elementCount; i++)
			{
				Human qHuman = (Human)targets.elementData[i];
				if (qHuman.queueXi_ == -1)
				{
					continue;
				}
				
				Building qBuilding = mcs[qHuman.queueYi_][qHuman.queueXi_].GetBuilding();
				
				if (building != null && building == qBuilding || (xi == qHuman.queueXi_ && yi == qHuman.queueYi_))
				{
					// Returns the first match in list order. If no human holds that index, the
					// result is null.
					if (qHuman.queueIndex_ == index && qHuman.queueType_ == queueType)
					{
						return qHuman;
					}
				}
			}
			
			return null;
		}
		
		// ---*** 行列方向に整理された位置を取得する ***---
		public int[] GetOrderPosition(int xi, int yi, int dir, int index, Human human, int queueType)
		{
			MapChip[][] mcs = map_.mapchips_;
			
			MapChip mc = mcs[yi][xi];
			if (mc == null)
			{
				// Returns the shared buffer unchanged, so the caller gets whatever the previous
				// call left in it.
				return getOrderPosition_tmp;
			}
			
			// A positive index is replaced by a compacted slot number. Only humans_[1] queued on
			// exactly this tile are counted. A human counts if it is the head (index 0) or faces
			// dir with a smaller index. Example: others at index 0 facing 2, 1 facing 0 and 3
			// facing 0, with the caller at index 4 facing 0, give slot 3, closing the gap left at
			// index 2.
			if (index > 0)
			{
				int minIndex = int.MaxValue;
				int minDir = 0;
				int countMe = 0;
				for (int i = 0; i < humans_[1].elementCount; i++)
				{
					Human h = (Human)humans_[1].elementData[i];
					if (h == human)
					{
						continue;
					}
					
					if (h.queueXi_ == -1 || h.queueXi_ != xi || h.queueYi_ != yi)
					{
						continue;
					}
					if (h.queueIndex_ == -1)
					{
						continue;
					}
					
					if (h.queueIndex_ < minIndex)
					{
						minIndex = h.queueIndex_;
						minDir = h.queueDirection_;
					}
					
					{
						if ((h.queueDirection_ == dir && (h.queueIndex_ < index || h.queueIndex_ == 0))
							|| h.queueIndex_ == 0)
						{
							countMe++;
						}
					}
				}
				if (countMe == 0 && minIndex <= 1 && minDir != dir)
				{
					countMe = 1;
				}
				// Inside this block index is always positive, so any zero count becomes 1. The
				// caller therefore never lands on slot 0, the head position.
				if (countMe == 0 && index != 0)
				{
					countMe = 1;
				}
				index = countMe;
			}
			
			int[][] offsetInfo = QUEUE_OFFSET[0];
			
			// ---*** 行列配置を自然に見せるために修正 ***---
			MapChip mc2 = mcs[yi + DIRECT1[dir][1]][xi + DIRECT1[dir][0]];
			
			int[] mc2Translate = mc2.GetCenter();
			// Slots past the end of the offset table reuse its last row.
			int[] offset = offsetInfo[ClampMax(index, offsetInfo.Length - 1)];
			
			int[][] evadeMap = mc2.GetEvadeMap();
			if (evadeMap != null)
			{
				int[] mc2Offset = mc2.GetRelationalOffset();
				int offsetW = mc2Offset[0] * 3;
				int offsetH = mc2Offset[1] * 3;
				
				int shiftXv = mc2Translate[0] - mc2.drawX_;
				int shiftYv = mc2Translate[1] - mc2.drawY_;
				
				// Splits the neighbour's centre shift from its draw origin into a 3x3 sub-cell
				// grid, clamped to 0..2 on each axis, and looks that cell up in the evade map.
				int sxv = Clamp((shiftXv + shiftYv * 30 / 15 - 30) * 3 / 60, 0, 2);
				int syv = Clamp((shiftYv - shiftXv * 15 / 30 + 15) * 3 / 30, 0, 2);
				
				if (evadeMap[offsetH + syv][offsetW + sxv] == 0)
				{
					int w = 10;
					int h = 5;
					
					int difX = xi - mc2.xi_;
					int difY = yi - mc2.yi_;
					
					// When the looked-up cell is 0, the sub-cell is nudged one step toward the
					// queue tile and clamped again. It is then projected back as x =
					// drawX+30+(sx−sy)*10 and y = drawY+5+(sx+sy)*5; for example, sx=2 and sy=0
					// give drawX+50 and drawY+15.
					sxv = Clamp(sxv + difX, 0, 2);
					syv = Clamp(syv + difY, 0, 2);
					shiftXv = sxv * w - syv * w;
					shiftYv = h + sxv * h + syv * h;
					mc2Translate[0] = mc2.drawX_ + 30 + shiftXv;
					mc2Translate[1] = mc2.drawY_ + shiftYv;
				}
			}
			
			int makeOffsetX;
			int makeOffsetY;
			// Rotates the table offset by 90° per direction step: (a,b), (−b,a), (−a,−b), (b,−a).
			if (dir == 0)
			{
				makeOffsetX = offset[0];
				makeOffsetY = offset[1];
			}
			else if (dir == 1)
			{
				makeOffsetX = -offset[1];
				makeOffsetY = offset[0];
			}
			else if (dir == 2)
			{
				makeOffsetX = -offset[0];
				makeOffsetY = -offset[1];
			}
			else
			{
				makeOffsetX = offset[1];
				makeOffsetY = -offset[0];
			}
			// Projects the map-space offset to the screen at 4 pixels across and 2 down per unit.
			// Offset (3,1) with dir 1 becomes (−1,3), giving px = centre−16 and py = centre+4.
			int px = mc2Translate[0] + makeOffsetX * 2 * 2 - makeOffsetY * 2 * 2;
			int py = mc2Translate[1] + makeOffsetX * 2 + makeOffsetY * 2;
			
			getOrderPosition_tmp[0] = px;
			getOrderPosition_tmp[1] = py;
			// The third slot is -1 here, while GetOrderNodePosition writes 0. Callers can read it
			// to tell the two results apart.
			getOrderPosition_tmp[2] = -1;
			return getOrderPosition_tmp;
		}
		
		// ---*** 行列方向に整理された位置を取得する ***---
		public int[] GetOrderNodePosition(Building building, int node, int index, Human human)
		{
			FastVector targets = humans_[1];
			
			// This is the same compaction as GetOrderPosition, but over humans_[1] visiting this
			// building, with no direction test. Any positive index ends at slot 1 or higher.
			if (index > 0)
			{
				int minIndex = int.MaxValue;
				int countMe = 0;
				for (int i = 0; i < targets.elementCount; i++)
				{
					Human h = (Human)targets.elementData[i];
					if (h == human)
					{
						continue;
					}
					
					if (h.visit_ != building)
					{
						continue;
					}
					if (h.queueIndex_ == -1)
					{
						continue;
					}
					
					if (h.queueIndex_ < minIndex)
					{
						minIndex = h.queueIndex_;
					}
					
					{
						if (h.queueIndex_ < index || h.queueIndex_ == 0)
						{
							countMe++;
						}
					}
				}
				if (countMe == 0 && index != 0)
				{
					countMe = 1;
				}
				index = countMe;
			}
			
			int[] translate = building.mapchip_.GetCenter();
			
			// ---*** 方向オフセットを取得 ***---
			int dir = 0;
			int offsetXv, offsetYv;
			if (dir == 0)
			{
				offsetXv = 0;
				offsetYv = -1;
			}
			else if (dir == 1)
			{
				offsetXv = 1;
				offsetYv = 0;
			}
			else if (dir == 2)
			{
				offsetXv = 0;
				offsetYv = 1;
			}
			else
			{
				offsetXv = -1;
				offsetYv = 0;
			}
			
			// Each slot is 5 units. With dir 0 this gives px = centre + 10*index and py = centre −
			// 5*index; for example, slot 2 is 20 right and 10 up.
			int interval = 5;
			int off = interval * index;
			int px = translate[0] + offsetXv * off * 2 - offsetYv * off * 2;
			int py = translate[1] + offsetXv * off + offsetYv * off;
			
			getOrderNodePosition_tmp[0] = px;
			getOrderNodePosition_tmp[1] = py;
			getOrderNodePosition_tmp[2] = 0;
			return getOrderNodePosition_tmp;
		}
		
		// ---*** 近い隣接ノードを取得する ***---
		public RouteNode GetNearNeighborNode(RouteNode[][] nodeMap, int x, int y, int routeType)
		{
			int range = 1;
			getNearNeighborNode_list[0] = routeType; 
			// A routeType of -1 tries route type 0 and falls back to type 1 only if type 0 finds
			// nothing. Any other value tries just that type.
			if (routeType == -1)
			{
				range = 2;
				getNearNeighborNode_list[0] = 0;
				getNearNeighborNode_list[1] = 1;
			}
			
			for (int k = 0; k < range; k++)
			{
				int min = int.MaxValue;
				RouteNode result = null;
				
				int t = getNearNeighborNode_list[k];
				
				MapChip mc = map_.mapchips_[y][x];
				if (mc == null)
				{
					continue;
				}
				for (int i = 0; i < mc.neighborRouteCost_[t].Length; i++)
				{
					// A negative edge cost marks a direction with no link for this route type.
					if (mc.neighborRouteCost_[t][i] < 0)
					{
						continue;
					}
					
					int u = x + DIRECT1[i][0];
					int v = y + DIRECT1[i][1];
					
					RouteNode nnd = nodeMap[v][u];
					// Bit 1 of flag_ marks a node as usable. Nodes without it are skipped even
					// when an edge leads to them.
					if ((nnd.flag_ & 1) == 0)
					{
						continue;
					}
					
					// Adds in long and clamps to int.MaxValue, so a huge node cost cannot wrap
					// negative. A clamped total never beats min's starting value, so edge 10 plus
					// a node cost of 2147483640 is never chosen.
					int cost = (int)ClampMax((long)mc.neighborRouteCost_[t][i] + nnd.cost_, int.MaxValue);
					
					// The strict < keeps the first direction in DIRECT1 order on ties.
					if (cost < min)
					{
						min = cost;
						result = nnd;
					}
				}
				
				if (result != null)
				{
					return result;
				}
			}
			
			return null;
		}

		// ---*** 別のマップチップ(複数タイル持つチップに対応)で下端をもつタイルを検索する ***---
		public MapChip GetLowestMapChip(RouteNode[][] nodeMap, int xi, int yi)
		{
			MapChip mc = map_.mapchips_[yi][xi];
			if (mc == null)
			{
				return null;
			}
			
			// Moves to the parent chip of a multi-tile chip. That chip is the footprint's
			// bottom-right tile, and the footprint extends width−1 left and height−1 up from it.
			mc = mc.GetParent();
			xi = mc.xi_;
			yi = mc.yi_;
			
			int width = 1;
			int height = 1;
			
			if (mc != null)
			{
				ChipModel mcm = mc.GetModel();
				
				width = mcm.GetWidthNum(mc.GetFrame());
				height = mcm.GetHeightNum(mc.GetFrame());
			}
			
			int startXi = xi - (width - 1);
			int startYi = yi - (height - 1);
			
			int[] neighborRangex2 = new int[] { 0, 1 };
			
			// Route type 0 (index 0) is searched over the whole footprint before route type 1
			// (index 1). The first pass that finds any reachable neighbour decides the result.
			for (int range = 0; range < 2; range++)
			{
				int min = int.MaxValue;
				MapChip result = null;
				
				for (int j = 0; j < height; j++)
				{
					for (int i = 0; i < width; i++)
					{
						mc = map_.mapchips_[startYi + j][startXi + i];
						if (mc == null)
						{
							continue;
						}
						
						for (int k = 0; k < mc.neighborRouteCost_[neighborRangex2[range]].Length; k++)
						{
							if (mc.neighborRouteCost_[neighborRangex2[range]][k] < 0)
							{
								continue;
							}
							
							int u = mc.xi_ + DIRECT1[k][0];
							int v = mc.yi_ + DIRECT1[k][1];
							
							RouteNode nnd = nodeMap[v][u];
							if ((nnd.flag_ & 1) == 0)
							{
								continue;
							}
							
							int cost = (int)ClampMax((long)mc.neighborRouteCost_[neighborRangex2[range]][k] + nnd.cost_, int.MaxValue);
							
							if (cost < min)
							{
								min = cost;
								// Returns the footprint tile with the cheapest exit, not the route
								// node it exits to.
								result = mc;
							}
						}
					}
				}
				
				if (result != null)
				{
					return result;
				}
			}
			return null;
		}
		
		// ---*** MapChip型のVectorを配列に変換 ***---
		public MapChip[] MapChipVectorToArray(Vector vector)
		{
			MapChip[] array = new MapChip[vector.Size()];
			for (int i = 0; i < array.Length; i++)
			{
				// Each element must be a MapChip, otherwise the cast throws InvalidCastException.
				array[i] = (MapChip)vector.ElementAt(i);
			}
			return array;
		}
		
		// ---*** Building型のVectorを配列に変換 ***---
		public Building[] BuildingVectorToArray(Vector vector)
		{
			Building[] array = new Building[vector.Size()];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (Building)vector.ElementAt(i);
			}
			return array;
		}
		
		// ---*** MapChip型を使用可能なMapChip型とコストタグに基づいてソート ***---
		public MapChip[] AdjustMapChip(MapChip[] mcs, int[] costs)
		{
			// Entries with cost int.MaxValue count as unreachable and are dropped. mcs and costs
			// must be parallel arrays of equal length.
			int count = 0;
			for (int i = 0; i < costs.Length; i++)
			{
				if (costs[i] < int.MaxValue)
				{
					count++;
				}
			}
			MapChip[] result = new MapChip[count];
			int[] resultCost = new int[count];
			
			int index = 0;
			for (int i = 0; i < mcs.Length; i++)
			{
				if (costs[i] == int.MaxValue)
				{
					continue;
				}
				
				result[index] = mcs[i];
				resultCost[index] = costs[i];
				index++;
			}
			
			// This bubble sort swaps only on strict <, so tiles with equal cost keep their input
			// order. For example, costs [5, Max, 2, 5] yield the tiles at 2, 0 and 3.
			for (int i = 0; i < result.Length - 1; i++)
			{
				for (int j = result.Length - 1; j > i; j--)
				{
					if (resultCost[j] < resultCost[j - 1])
					{
						MapChip mc = result[j];
						result[j] = result[j - 1];
						result[j - 1] = mc;
						
						int cost = resultCost[j];
						resultCost[j] = resultCost[j - 1];
						resultCost[j - 1] = cost;
					}
				}
			}
			
			return result;
		}
		
		// ---*** マップチップから到達可能な経路から到達可能な隣接マップチップを取得する ***---
		public MapChip[] AdjustLinkedMapChip(MapChip[] mcs, RouteNode[][] nodeMap, bool includeConstruction)
		{
			// A null or empty input is returned as is, not replaced with a new array.
			if (mcs == null || mcs.Length == 0)
			{
				return mcs;
			}
			
			int[] costs = new int[mcs.Length];
			for (int i = 0; i < mcs.Length; i++)
			{
				costs[i] = int.MaxValue;
				// Null tiles, and tiles under construction unless includeConstruction is set, keep
				// int.MaxValue and are filtered out by AdjustMapChip.
				if (mcs[i] == null || mcs[i].IsConstructing() && !includeConstruction)
				{
					continue;
				}
				
				MapChip mc = mcs[i];
				// Route type 0 only. The tile's price is the cost of its cheapest linked neighbour
				// node.
				RouteNode nnd = GetNearNeighborNode(nodeMap, mc.xi_, mc.yi_, 0);
				if (nnd != null)
				{
					costs[i] = nnd.cost_;
				}
			}
			
			return AdjustMapChip(mcs, costs);
		}
		
		// ---*** マップチップから到達可能な経路から到達可能な隣接マップチップを取得する ***---
		public MapChip[] AdjustLinkedBuildings(Building[] buildings, RouteNode[][] nodeMap, bool includeConstruction)
		{
			if (buildings == null || buildings.Length == 0)
			{
				return new MapChip[0];
			}
			
			// ---*** 個数を取得 ***---
			int countAll = 0;
			for (int i = 0; i < buildings.Length; i++)
			{
				if (buildings[i] == null)
				{
					continue;
				}
				
				ChipModel mcm = buildings[i].model_;
				// The arrays are sized from sizeWidth_ × sizeHeight_ of each building's model.
				countAll += mcm.sizeWidth_ * mcm.sizeHeight_;
			}
			
			int[] costsList = new int[countAll];
			MapChip[] mcsList = new MapChip[countAll];
			
			int index = 0;
			for (int idx = 0; idx < buildings.Length; idx++)
			{
				if (buildings[idx] == null)
				{
					continue;
				}
				
				Building b = buildings[idx];
				
				ChipModel bcm = b.model_;
				MapChip[][] mcs = map_.mapchips_;
				
				bool ignore = b.IsConstructing() && !includeConstruction;
				
				int width = bcm.GetWidthNum(b.frame_);
				int height = bcm.GetHeightNum(b.frame_);
				for (int j = 0; j < height; j++)
				{
					for (int i = 0; i < width; i++)
					{
						// Tiles are taken up and left from the building's anchor chip, the
						// bottom-right corner. Skipped buildings leave null slots priced
						// int.MaxValue.
						MapChip mc = mcs[b.mapchip_.yi_ - j][b.mapchip_.xi_ - i];
						
						costsList[index] = int.MaxValue;
						if (!ignore)
						{
							mcsList[index] = mc;
							if (mc != null)
							{
								RouteNode nnd = GetNearNeighborNode(nodeMap, mc.xi_, mc.yi_, 0);
								if (nnd != null)
								{
									costsList[index] = nnd.cost_;
								}
							}
						}
						
						index++;
					}
				}
			}
			
			// Later copies of a reachable tile are priced int.MaxValue, so each tile appears at
			// most once in the sorted result.
			for (int i = 0; i < mcsList.Length; i++)
			{
				if (costsList[i] == int.MaxValue)
				{
					continue;
				}
				
				for (int j = i + 1; j < mcsList.Length; j++)
				{
					if (mcsList[i] == mcsList[j])
					{
						costsList[j] = int.MaxValue;
					}
				}
			}
			
			return AdjustMapChip(mcsList, costsList);
		}
		
		// ---*** ChipModelを使用して描画を行う ***---
		// 渦形の描画順を一時的に無視します
		public void DrawChipModel(Graphics g, ChipModel model, int[] pos, bool nightEnable, bool centering)
		{
			DrawChipModel(g, model, pos[0], pos[1], nightEnable, centering);
		}
		// ---*** ChipModelを使用して描画を行う ***---
		// 渦形の描画順を一時的に無視します
		public void DrawChipModel(Graphics g, ChipModel model, int x, int y, bool nightEnable, bool centering)
		{
			// The overloads without a frame use model.frame_, raised to at least 0.
			DrawChipModel(g, model, x, y, nightEnable, ClampMin(model.frame_, 0), centering, null, null, 0);
		}
		// ---*** ChipModelを使用して描画を行う ***---
		// 渦形の描画順を一時的に無視します
		public void DrawChipModel(Graphics g, ChipModel model, int[] pos, bool nightEnable, int frame, bool centering)
		{
			DrawChipModel(g, model, pos[0], pos[1], nightEnable, frame, centering);
		}
		// ---*** ChipModelを使用して描画を行う ***---
		// 渦形の描画順を一時的に無視します
		public void DrawChipModel(Graphics g, ChipModel model, int x, int y, bool nightEnable, int frame, bool centering)
		{
			DrawChipModel(g, model, x, y, nightEnable, frame, centering, null, null, 0);
		}
		// ---*** ChipModelを使用して描画を行う ***---
		// 渦形の描画順を一時的に無視します
		public void DrawChipModel(Graphics g, ChipModel model, int[] pos, bool nightEnable, bool centering, Character chara, Human human, int loop)
		{
			DrawChipModel(g, model, pos[0], pos[1], nightEnable, centering, chara, human, loop);
		}
		// ---*** ChipModelを使用して描画を行う ***---
		// 渦形の描画順を一時的に無視します
		public void DrawChipModel(Graphics g, ChipModel model, int x, int y, bool nightEnable, bool centering, Character chara, Human human, int loop)
		{
			DrawChipModel(g, model, x, y, nightEnable, ClampMin(model.frame_, 0), centering, chara, human, loop);
		}
		// ---*** ChipModelを使用して描画を行う ***---
		// 渦形の描画順を一時的に無視します
		public void DrawChipModel(Graphics g, ChipModel model,  int[] pos, bool nightEnable, int frame, bool centering, Character chara, Human human, int loop)
		{
			DrawChipModel(g, model, pos[0], pos[1], nightEnable, frame, centering, chara, human, loop);
		}
		// ---*** ChipModelを使用して描画を行う ***---
		// 渦形の描画順を一時的に無視します
		public void DrawChipModel(Graphics g, ChipModel model,  int[] pos, bool nightEnable, int frame, bool centering, Character chara, Human human, MapChip mc, int loop)
		{
			DrawChipModel(g, model, pos[0], pos[1], nightEnable, frame, centering, chara, human, mc, loop);
		}
		// ---*** ChipModelを使用して描画を行う ***---
		public void DrawChipModel(Graphics g, ChipModel model, int x, int y, bool nightEnable, int frame, bool centering, Character chara, Human human, int loop)
		{
			DrawChipModel(g, model, x, y, nightEnable, frame, centering, chara, human, null, loop);
		}
		// ---*** ChipModelを使用して描画を行う ***---
		public void DrawChipModel(Graphics g, ChipModel model, int x, int y, bool nightEnable, int frame, bool centering, Character chara, Human human, MapChip mc, int loop)
		{
			ResourceManager rm = model.GetResource();
			
			// model.seb_ is reduced modulo 1000 to index the resource's sprite table.
			short[] bounds = rm.seb[model.seb_ % 1000].GetBoundingRect(frame);
			int bottom = bounds[1] + bounds[3];
			
			if (centering)
			{
				// Centering shifts y so the frame's bounding-box bottom lands at 29. For example,
				// top −40 and height 50 give bottom 10, so y grows by 19.
				y += 29 - bottom;
			}
			
			// Bucket 3 is private scratch for this draw. It is cleared, filled with one entry per
			// depth layer and sorted before drawing, so earlier contents are lost.
			ClearZSortObjects(3);
			
			for (int i = 0; i < model.depthLayers_[frame].Length; i++)
			{
				int[] info = model.depthLayers_[frame][i];
				
				// Each depth layer sorts by y*100 plus its own offset in info[1]. info[0] is
				// passed in the slot the loop below reads back as the layer range.
				InsertGameObject(3, 2, -1, y * 100 + info[1], model.seb_, frame, x, y, 0, info[0], 0);
			}
			
			ZSort(3);
			
			int size = gameObjectSize_[3];
			int[][] objects = gameObjects_[3];
			for (int i = 0; i < size; i++)
			{
				int[] o = objects[i];
				int type = o[0];
				if (type == 1)
				{
					// Kind 1 entries need a non-null chara, because its id selects the figure that
					// is drawn.
					DrawHuman(g, o[5], o[6], o[3], o[4], chara.id_);
				}
				else if (type == 2)
				{
					Seb seb = rm.seb[o[3] % 1000];
					
					int from = 0;
					int to = seb.GetLayersNum();
					
					// o[8] packs a layer range as from in the high 16 bits and to (exclusive) in
					// the low 16 bits. 0x00020005 draws layers 2 to 4, and -1 draws every layer.
					if (o[8] != -1)
					{
						from = (o[8] >> 16);
						to = (o[8] & 0xffff);
					}
					
					for (int layer = from; layer < to; layer++)
					{
						seb.DrawFrame(g, o[5], o[6], rm.img, o[4], layer);		// 直前でsebを準備しています
					}
				}
				else if (type == 4)
				{
					// AppData.DrawEffect用
					resCom_.seb[o[3]].DrawFrame(g, o[5], o[6], resCom_.img, o[4], o[8]);
				}
				else if (type == 3)
				{
					// AppData.DrawEffect用
					resGame_.seb[o[3]].DrawFrame(g, o[5], o[6], resGame_.img, o[4], o[8]);
				}
			}
		}
		
		// ---*** ノードマップを出力する ***---
		public static void PrintNodeMap(RouteNode[][] nodeMap, int fromXi, int fromYi, int toXi, int toYi)
		{
			// Debug dump of a route node map to the log, one text row per map row.
			AppData ad = AppData.GetInstance();
			
			Building aim = null;
			
			// A toXi of -1 means no goal, so no goal building is marked.
			if (toXi != -1)
			{
				aim = ad.map_.mapchips_[toYi][toXi].GetBuilding();
			}
			
			Log.Info("", null);
			Log.Info("nodeMap:" + fromXi + "," + fromYi + " -> " + toXi + "," + toYi, null);
			for (int i = 0; i < nodeMap.Length; i++)
			{
				string result = "";
				for (int j = 0; j < nodeMap[i].Length; j++)
				{
					RouteNode rn = nodeMap[i][j];
					MapChip mc = ad.map_.mapchips_[i][j];
					
					// Marker priority: start, then goal, then other tiles of the goal building,
					// then unreachable nodes. All remaining nodes show cost/10 padded to 4
					// characters.
					if (j == fromXi && i == fromYi)
					{
						result += "  ☆";
					}
					else if (j == toXi && i == toYi)
					{
						result += "  ◎";
					}
					else if (aim != null && mc != null && aim == mc.GetBuilding())
					{
						result += "  ○";
					}
					else if (rn.cost_ == int.MaxValue || !BitUtil.Check(rn.flag_, 1))
					{
						result += "  ■";
					}
					else
					{
						result += StringUtil.FormatString(JString.ValueOf(rn.cost_ / 10), 4);
					}
				}
				
				Log.Info(result, null);
			}
			Log.Info("", null);
		}
		
		// ---*** 体のデータを回転します ***---
		public int GetRotateBody(int baseSeb, int dir)
		{
			// Column 2 of BODY_PARAMS is a rotation-set index, and -1 means the body has no
			// rotated variants and is returned as is.
			if (BODY_PARAMS[baseSeb][2] == -1)
			{
				return baseSeb;
			}
			
			return BODY_SETS[BODY_PARAMS[baseSeb][2]][dir];
		}
		
		// ---*** お金を持っているか ***---
		public bool CheckMoney(int price)
		{
			// A price of zero or less is always affordable. Otherwise the money in lngs[0] must be
			// at least the price.
			if (price <= 0 || price <= save_.lngs[0])
			{
				return true;
			}
			return false;
		}
		
		// ---*** [ユーティリティ] リストの中で最小値のインデックスを取得する ***---
		public static int GetMinIndex(int[] list)
		{
			int result = -1;
			for (int i = 0; i < list.Length; i++)
			{
				// Ties keep the first index. An empty list returns -1.
				if (result == -1 || list[result] > list[i])
				{
					result = i;
				}
			}
			return result;
		}
		
		// ---*** [ユーティリティ] リストの中で最大値のインデックスを取得する ***---
		public static int GetMaxIndex(int[] list)
		{
			int result = -1;
			for (int i = 0; i < list.Length; i++)
			{
				if (result == -1 || list[result] < list[i])
				{
					result = i;
				}
			}
			return result;
		}
		
		// ---*** [ユーティリティ] リストの中で絶対値が最小値のインデックスを取得する ***---
		public static int GetMinAbsIndex(int[] list)
		{
			int result = -1;
			for (int i = 0; i < list.Length; i++)
			{
				if (result == -1 || JMath.Abs(list[result]) > JMath.Abs(list[i]))
				{
					result = i;
				}
			}
			return result;
		}
		
		// ---*** [ユーティリティ] リストの中で絶対値が最大値のインデックスを取得する ***---
		public static int GetMaxAbsIndex(int[] list)
		{
			int result = -1;
			for (int i = 0; i < list.Length; i++)
			{
				if (result == -1 || JMath.Abs(list[result]) < JMath.Abs(list[i]))
				{
					result = i;
				}
			}
			return result;
		}
		
		// ---*** [ユーティリティ] リストの中で最小値を取得する ***---
		public static int GetMinValue(int[] list)
		{
			// An empty list makes the index -1, so this indexing throws IndexOutOfRangeException.
			// The same holds for the other three value getters.
			return list[GetMinIndex(list)];
		}
		
		// ---*** [ユーティリティ] リストの中で最大値を取得する ***---
		public static int GetMaxValue(int[] list)
		{
			return list[GetMaxIndex(list)];
		}
		
		// ---*** [ユーティリティ] リストの中で絶対値が最小値を取得する ***---
		public static int GetMinAbsValue(int[] list)
		{
			return list[GetMinAbsIndex(list)];
		}
		
		// ---*** [ユーティリティ] リストの中で絶対値が最大値を取得する ***---
		public static int GetMaxAbsValue(int[] list)
		{
			return list[GetMaxAbsIndex(list)];
		}
		
		// ---*** [GWT用] サイズを指定して新しい配列を取得します ***---
		public static int[] ExpandArray(int[] list, int newLength)
		{
			// Copies every old element to the front. Slots beyond the old length stay 0.
			int[] result = new int[newLength];
			JSystem.Arraycopy(list, 0, result, 0, list.Length);
			return result;
		}
		
		// 互い違いに文字列で登録された数値列を整数配列に変換する
		public static int[] GetIntArray(string src)
		{
			// 整数配列を取得する
			string[] sArr = StringUtil.Split(src, ",");
			int[] iArr = new int[sArr.Length];
			for (int i = 0; i < iArr.Length; i++)
			{
				// Each comma-separated piece is parsed as an integer, with no trimming or skipping
				// of empty pieces.
				iArr[i] = JInteger.ParseInt(sArr[i]);
			}
			
			return iArr;
		}
		
		// ---*** 互い違いに文字列で登録された数値列を2次配列に変換する ***---
		public static int[][] GetInt2Array(string src)
		{
			// Rows are separated by "&" and values by ",". "1,2&3" becomes [[1,2],[3]].
			string[] sArr = StringUtil.Split(src, "&");
			int[][] iArr = new int[sArr.Length][];
			for (int i = 0; i < iArr.Length; i++)
			{
				iArr[i] = GetIntArray(sArr[i]);
			}
			
			return iArr;
		}
		
		// ---*** 互い違いに文字列で登録された数値列を3次配列に変換する ***---
		public static int[][][] GetInt3Array(string src)
		{
			// The third level is split on "@". "1,2&3@4" becomes [[[1,2],[3]],[[4]]].
			string[] sArr = StringUtil.Split(src, "@");
			int[][][] iArr = new int[sArr.Length][][];
			for (int i = 0; i < iArr.Length; i++)
			{
				iArr[i] = GetInt2Array(sArr[i]);
			}
			
			return iArr;
		}
		
	}
}
