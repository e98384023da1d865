/*
 * Draws gauge bars out of sprite frames, and keeps the isometric world map grid up to date: it
 * grows the grid to cover the view, grades sea tiles by their distance from land, lays roads
 * between linked lords, and traces march routes from the general's cell. The grids worldMap_,
 * worldMapLord_, worldMapRoad_ and worldMapMove_ are indexed [y][x], share one size, and are read
 * together with lordData_. WorldMapExpand rebuilds all four grids and then calls
 * WorldMapViewUpdate. WorldMapRoadUpdate lays every road first and only then calls
 * UpdateWorldMarchRoute, so routes follow the roads just built. Some methods reuse scratch tables
 * held in fields and remade only when the grid changes size.
 */
using java.io;
using java.lang;
using java.util;

using bririlin.unity.debug;
using bririlin.unity.graph;
using bririlin.unity.io;
using bririlin.unity.math;
using bririlin.unity.sound;
using bririlin.unity.ui;
using bririlin.unity.util;

using data;

namespace main {
	public partial class AppData {

		/// <summary>
		/// A max of zero or less draws a full bar (value=max=1). The fill spans value*(w-4)/max
		/// pixels; for example w=104, value=30, max=60 gives 50. The end caps of sprite set 49 sit
		/// at x and x+w-2, and the middle frame starts at x+2, so the layout assumes caps two
		/// pixels wide. The fill frame is 3+color, drawn one pixel lower.
		/// </summary>
		public void DrawRankingGauge(Graphics g, int x,int y, int w, int value,int max, int color){
			if(max<=0) {
				value=1;
				max=1;
			}
			value = Clamp (value, 0, max);
			int valueW=0;
			if(max>0){
				valueW=value*(w-4)/max;
			}
			resCom_.DrawSeb(g, x,y, 49,0);
			resCom_.DrawSeb(g, x+w-2,y, 49,1);
			if((w-4) >0) {
				this.DrawSeb(g, x+2,y, resCom_.seb[49],resCom_.img, 2, 1000,1000, (w-4));
			}
			if(valueW>0) {
				this.DrawSeb(g, x+2,y+1, resCom_.seb[49],resCom_.img, 3+color, 1000,1000, valueW);
			}
		}

		/// <summary>
		/// A negative w keeps the width but anchors the fill to the right inner edge. For example
		/// w=-50, value=1, max=2 gives w=50, valueW=23 and valueX=x+25, so the fill ends at x+48.
		/// </summary>
		public void DrawSoldierGauge(Graphics g, int x,int y, int w, int value,int max){

			if(max<=0) {
				value=1;
				max=1;
			}
			value = Clamp (value, 0, max);

			bool isReverseX=false;
			if(w<0) {
				isReverseX=true;
			}
			w=JMath.Abs(w);

			resCom_.DrawSeb(g, x,y, 54,0);
			resCom_.DrawSeb(g, x+w-2,y, 54,1);
			if((w-4) >0) {
				this.DrawSeb(g, x+2,y, resCom_.seb[54],resCom_.img, 2, 1000,1000, (w-4));
			}
			int valueW=0;
			if(max>0){
				valueW=value*(w-4)/max;
			}
			if(valueW>0) {
				int valueX=x+2;
				if(isReverseX){
					valueX=x+w-2-valueW;
				}

				this.DrawSeb(g, valueX,y+2, resCom_.seb[54],resCom_.img, 3, 1000,1000, valueW);
			}
		}

		/// <summary>
		/// With bg true, only the frame and background are drawn; with false, only the fill.
		/// Calling it with true and then false gives the same picture as the overload without bg.
		/// </summary>
		public void DrawSoldierGauge(Graphics g, int x,int y, int w, int value,int max, bool bg) {

			if(max<=0) {
				value=1;
				max=1;
			}
			value = Clamp (value, 0, max);

			bool isReverseX=false;
			if(w<0) {
				isReverseX=true;
			}
			w=JMath.Abs(w);

			if(bg){
				resCom_.DrawSeb (g, x, y, 54, 0);
				resCom_.DrawSeb (g, x + w - 2, y, 54, 1);
				if ((w - 4) > 0) {
					this.DrawSeb (g, x + 2, y, resCom_.seb [54], resCom_.img, 2, 1000, 1000, (w - 4));
				}
			}
			if(!bg){
				int valueW=0;
				if (max > 0) {
					valueW = value * (w - 4) / max;
				}
				if (valueW > 0) {
					int valueX = x + 2;
					if (isReverseX) {
						valueX = x + w - 2 - valueW;
					}
				
					this.DrawSeb (g, valueX, y + 2, resCom_.seb [54], resCom_.img, 3, 1000, 1000, valueW);
				}
			}
		}

		/// <summary>
		/// Same layout as DrawRankingGauge, but it uses the RESCOM_SEB_LIFE_GAUGE sprites and
		/// always uses fill frame 3.
		/// </summary>
		public void DrawLifeGauge(Graphics g,int x,int y, int w,int value,int max){

			if(max<=0) {
				value=1;
				max=1;
			}
			value = Clamp (value, 0, max);
			int valueW=0;
			if (max > 0) {
				valueW = value * (w - 4) / max;
			}

			resCom_.DrawSeb(g, x,y, RESCOM_SEB_LIFE_GAUGE,0);
			resCom_.DrawSeb(g, x+w-2,y, RESCOM_SEB_LIFE_GAUGE,1);

			if ((w - 4) > 0) {
				this.DrawSeb(g, x + 2, y, resCom_.seb[RESCOM_SEB_LIFE_GAUGE], resCom_.img, 2, 1000, 1000, (w - 4));
			}
			if (valueW > 0) {
				this.DrawSeb(g, x + 2, y + 1, resCom_.seb[RESCOM_SEB_LIFE_GAUGE], resCom_.img, 3, 1000, 1000, valueW);
			}


		}
		/// <summary>
		/// Uses frames 0, 1 and 2 for the left cap, right cap and middle, and frame 3 for the fill.
		/// </summary>
		public void DrawGauge(Graphics g, int x, int y, int w, int value, int max, Seb seb){
			DrawGauge(g,x,y,w,value,max,seb,0,1,2,3);
		}

		public void DrawGauge(Graphics g, int x, int y, int w, int value, int max, Seb seb, int fillFrame){
			DrawGauge(g,x,y,w,value,max,seb,0,1,2,fillFrame);
		}

		/// <summary>
		/// Unlike the fixed two-pixel caps above, each cap width is read from element [4] of the
		/// frame's sprite data, and the fill scales over the inner width w-bgLeftW-bgRightW.
		/// </summary>
		public void DrawGauge(Graphics g,int x,int y, int w,int value,int max, Seb seb, int bgLeftFrame, int bgRightFrame, int bgMiddleFrame, int fillFrame)
		{
			if (max <= 0) {
				value = 1;
				max = 1;
			}

			int bgLeftW=seb.GetSprite(bgLeftFrame,0)[4];
			int bgRightW=seb.GetSprite(bgRightFrame,0)[4];

			value = Clamp (value, 0, max);
			int valueW = 0;
			if (max > 0) {
				valueW = value * (w-bgLeftW-bgRightW) / max;
			}

			ResourceManager mg=seb.GetManager();
			seb.DrawFrame(g, x,y, mg.img,bgLeftFrame,-1);
			seb.DrawFrame(g, x+w-bgRightW,y, mg.img,bgRightFrame,-1);
			if((w-bgLeftW-bgRightW) >0) {
				this.DrawSeb(g, x+bgLeftW, y, seb, mg.img,bgMiddleFrame,1000,1000, (w-bgLeftW-bgRightW));
			}
			if(valueW>0) {
				this.DrawSeb(g, x+bgLeftW, y+1, seb, mg.img,fillFrame, 1000,1000, valueW);
			}
		}

		/// <summary>
		/// The first length/2 frames ease from v0 toward v1; the remaining frames ease back from v1
		/// with the edging sign flipped. For length 7, frames 0 to 3 use a span of 3, and frame 5
		/// becomes frame 2 of a span of 4.
		/// </summary>
		public static int Easing2(int v0, int v1, int length, int frame, int edging) {
			if (frame <= length / 2) {
				return Graph.Easing(v0, v1, length / 2, frame, edging);
			}else{
				return Graph.Easing(v1, v0, length - length / 2, frame - length / 2, -edging);
			}
		}

		/// <summary>
		/// Swaps sprite sets 26 to 29 for a variant that depends on the motion type. Types 5 to 9
		/// swap only 26 and 27. Any other type or id returns seb unchanged.
		/// </summary>
		public int GetEquipSeb(Character chara, int seb){
			switch(chara.GetMotionType()){
			case 0:
				if(seb==27){return 23;}
				if(seb==26){return 22;}
				if(seb==29){return 25;}
				if(seb==28){return 24;}
				break;
			case 2:
				if(seb==27){return 31;}
				if(seb==26){return 30;}
				if(seb==29){return 33;}
				if(seb==28){return 32;}
				break;
			case 3:
				if(seb==27){return 35;}
				if(seb==26){return 34;}
				if(seb==29){return 37;}
				if(seb==28){return 36;}
				break;
			case 4:
				if(seb==27){return 39;}
				if(seb==26){return 38;}
				if(seb==29){return 41;}
				if(seb==28){return 40;}
				break;
			case 5:
				if(seb==27){return 43;}
				if(seb==26){return 42;}
				break;
			case 6:
				if(seb==27){return 45;}
				if(seb==26){return 44;}
				break;
			case 7:
				if(seb==27){return 47;}
				if(seb==26){return 46;}
				break;
			case 8:
				if(seb==27){return 49;}
				if(seb==26){return 48;}
				break;
			case 9:
				if(seb==27){return 51;}
				if(seb==26){return 50;}
				break;
			}
			return seb;
		}

		public void DrawIcon(Graphics g,int x,int y,int icon){
			resCom_.DrawSeb(g, x,y, 20,icon);
		}

		public int GetNegotiationMax(){
			return 2;
		}

		/// <summary>
		/// Resets march progress and records the target lord; -1 and -99 are sentinel values for a
		/// result not yet set. Save slot 52 is cleared only for types 2 and 4.
		/// </summary>
		public void StartWar(LordData lord){
			warMarchTimeMax_=lord.GetMarchTime();
			warMarchTime_=0;

			warLord_=lord.id_;
			warResultLord_=-1;
			warResult_=-99;

			if(lord.type_==2 || lord.type_==4){
				save_.ints[52]=0;
			}
		}

		/// <summary>
		/// Save slot 34 adds to every cap except type 0, which stays at 6. For example, with slot
		/// 34 at 2, a type 5 enemy gives 12, and null gives 6.
		/// </summary>
		public int GetBattleForceMax(LordData enemy){
			if(enemy!=null) {
				if(enemy.type_==2 || enemy.type_==4) {
					return 6+save_.ints[34];
				}else if(enemy.type_==0) {
					return 6;
				}else if(enemy.type_==5) {
					return 10+save_.ints[34];
				}
			}
			return 4+save_.ints[34];
		}

        public void WorldMapExpand()
		{
			int[]loc;

			// Each view corner maps to one bound of the isometric diamond: top-left gives the
			// lowest column, top-right the lowest row, bottom-right the highest column, and
			// bottom-left the highest row.
			loc = GetWorldMapLocation(worldMapView_[0],worldMapView_[1]);
			int xMin=loc[0];

			loc = GetWorldMapLocation(worldMapView_[0]+worldMapView_[2],worldMapView_[1]);
			int yMin=loc[1];

			loc = GetWorldMapLocation(worldMapView_[0]+worldMapView_[2],worldMapView_[1]+worldMapView_[3]);
			int xMax=loc[0];

			loc = GetWorldMapLocation(worldMapView_[0],worldMapView_[1]+worldMapView_[3]);
			int yMax=loc[1];

			// Counts how many columns or rows the view reaches past each side. For example,
			// xMin=-3 gives offX=3, and every old cell moves three columns right.
			int offX=ClampMin(-xMin,0);
			int offX2=ClampMin(xMax-(worldMap_[0].Length-1),0);
			int offY=ClampMin(-yMin,0);
			int offY2=ClampMin(yMax-(worldMap_.Length-1),0);
			// Cells not copied from the old grid stay null here and are filled at the end.
			int[][][] worldMap=JTool.MakeArray<int[][][]> (new int[]{offY+worldMap_.Length+offY2,offX+worldMap_[0].Length+offX2});
			int[][] worldMapLord=JTool.MakeArray<int[][]> (new int[]{worldMap.Length,worldMap[0].Length});
			int[][] worldMapRoad=JTool.MakeArray<int[][]> (new int[]{worldMap.Length,worldMap[0].Length});
			bool[][] worldMapMove=JTool.MakeArray<bool[][]> (new int[]{worldMap.Length,worldMap[0].Length});

			// In worldMapLord_, -1 means no lord stands on the cell; every lookup below depends on
			// it.
			ArrayInit (worldMapLord, -1);

			for(int yi=0;yi<worldMap_.Length;yi++) {
				JSystem.Arraycopy (worldMap_ [yi], 0, worldMap [offY + yi], offX, worldMap_ [yi].Length);
				JSystem.Arraycopy (worldMapLord_ [yi], 0, worldMapLord [offY + yi], offX, worldMapLord_ [yi].Length);
				JSystem.Arraycopy (worldMapMove_ [yi], 0, worldMapMove [offY + yi], offX, worldMapMove_ [yi].Length);
				JSystem.Arraycopy (worldMapRoad_ [yi], 0, worldMapRoad [offY + yi], offX, worldMapRoad_ [yi].Length);
			}

			worldMap_=worldMap;
			worldMapLord_=worldMapLord;
			worldMapRoad_=worldMapRoad;
			worldMapMove_=worldMapMove;

			for(int i=0;i<lordData_.Length;i++) {
				LordData lord=lordData_ [i];
				if(lord==null || lord.position_==null || lord.position_.Length==0) {
					continue;
				}
				// Lord positions move by the same offset so they still point at their own cells.
				lord.position_[0]+=offX;
				lord.position_[1]+=offY;
			}


			// The view is measured before the new cells are filled. Those cells are null and their
			// move flags are false, so WorldMapViewUpdate skips them.
			WorldMapViewUpdate();

			for(int yi=0;yi<worldMap_.Length;yi++) {
				for(int xi=0;xi<worldMap_[yi].Length;xi++) {
					if(worldMap_ [yi][xi] != null) {
						continue;
					}
					worldMap_ [yi] [xi] = new int[2];
					worldMap_ [yi] [xi] [0] = -1;
					worldMap_ [yi] [xi] [1] = -1;

					// A new cell whose 20x30 isometric box overlaps the view gets attribute 8; the
					// rest stay -1.
					int[] iso=GetIsometric(xi,yi, 10,5);
					if(!BririlinMath.CheckHitRect(worldMapView_[0],worldMapView_[1],worldMapView_[2],worldMapView_[3], iso[0],iso[1]-20,20,30)){
						continue;
					}
					worldMap_ [yi] [xi] [0] = 8;
				}
			}
			
		}

		public void WorldMapSeaUpdate()
		{
			// Any tile whose WORLDCHIPINFO entry has flag 2 set is reset to 11 first. This
			// requires every cell to be non-null.
			for(int yi=0;yi<worldMap_.Length;yi++) {
				for(int xi=0;xi<worldMap_[yi].Length;xi++) {
					int attr=worldMap_[yi][xi][0];
					if(attr == -1 || !BitUtil.Check(WORLDCHIPINFO[attr][1], 2)) {
						continue;
					}
					worldMap_[yi][xi][0]=11;
				}
			}

			// Three passes grade the sea. Pass 8 turns an 11 tile that borders a tile with
			// positive WORLDCHIPINFO[..][0] into 8. Pass 9 turns an 11 tile next to an 8 into 9,
			// and pass 10 turns one next to a 9 into 10. Tiles farther out stay 11.
			for(int flg=8;flg<11;flg++) {
				for(int yi=0;yi<worldMap_.Length;yi++) {
					for(int xi=0;xi<worldMap_[yi].Length;xi++) {
						int attr=worldMap_[yi][xi][0];
						if(attr != 11) {
							continue;
						}

						for(int i=0;i<DIRECT1.Length;i++) {
							int x=xi+DIRECT1[i][0];
							int y=yi+DIRECT1[i][1];
							if(x<0 || y<0 || worldMap_[0].Length<=x || worldMap_.Length<=y) {
								continue;
							}
							if(worldMap_[y][x][0]==-1) {
								continue;
							}
							bool flag=false;
							if(flg==8) {
								if(WORLDCHIPINFO[worldMap_[y][x][0]][0]>0) {
									flag=true;
								}
							}else{
								if(worldMap_[y][x][0]==flg-1) {
									flag=true;
								}
							}
							if(flag) {
								worldMap_[yi][xi][0]=flg;
								break;
							}
						}
					}
				}
			}
			
		}
		
		public void WorldMapRoadUpdate()
		{
			// Roads are rebuilt from scratch. Each connecting lord in state 2 starts a search, and
			// any cell the searches mark becomes 0, meaning road.
			ArrayInit (worldMapRoad_, -1);
			for(int i=0;i<lordData_.Length;i++) {
				LordData lord=lordData_ [i];
				if(lord!=null && lord.state_==2 && lord.position_.Length > 0 && lord.autoConnect_) {
					WorldMapRoadUpdateBegin (lord.position_ [0], lord.position_ [1]);
				}
			}

			for(int yi=0;yi<worldMapRoad_.Length;yi++) {
				for(int xi=0;xi<worldMapRoad_[yi].Length;xi++) {
					if(worldMapRoad_[yi][xi]==-1) {
					}else{
						int road=0;

						// Builds a neighbor mask: neighbor i, if it holds a road or a lord, sets
						// bit (DIRECT1.Length-1-i)*4. With four directions, neighbors 0 and 2 give
						// 0x1000|0x10.
						for(int i=0;i<DIRECT1.Length;i++) {
							int x=xi+DIRECT1[i][0];
							int y=yi+DIRECT1[i][1];
							if(0<=x && x<worldMap_[0].Length && 0<=y && y<worldMap_.Length) {
								if(
									worldMapRoad_[y][x]!=-1 ||
									worldMapLord_[y][x]!=-1
								) {
									road=road | (1<<((DIRECT1.Length-1-i)*4 & 31));
								}
							}
						}

						// The tile is 12 plus the index of the first WORLDROAD_TABLE row
						// containing the mask; a mask found in no row also gives 12.
						worldMapRoad_[yi][xi] = 12;
						bool found=false;
						for(int i=0;i<WORLDROAD_TABLE.Length && !found;i++) {
							for(int j=0;j<WORLDROAD_TABLE[i].Length;j++) {
								if(WORLDROAD_TABLE[i][j]==road) {
									worldMapRoad_[yi][xi] = 12 + i;
									found=true;
									break;
								}
							}
						}
					}
				}
			}

			UpdateWorldMarchRoute ();
		}

		internal void WorldMapRoadUpdateBegin(int xi,int yi)
		{
			if(worldMapRoadUpdateBegin_tmp == null || worldMapRoadUpdateBegin_tmp.Length != worldMapRoad_.Length || worldMapRoadUpdateBegin_tmp [0].Length != worldMapRoad_ [0].Length) {
				worldMapRoadUpdateBegin_tmp = JTool.MakeArray<int[][]> (new int[]{worldMapRoad_.Length, worldMapRoad_ [0].Length});
			}
			// The scratch table is shared and remade only when the grid size changes.
			int[][] checkTable=worldMapRoadUpdateBegin_tmp;
			// The scratch table is shared and reused; -1 marks an unvisited cell. It is made anew
			// when the grid has changed size.
			ArrayInit (checkTable, -1);

			Vector lordList=new Vector();
			// The start cell is marked only so the search never re-enters it. The walk back below
			// stops on it anyway, because the starting lord stands there.
			checkTable[yi][xi]=0;
			WorldMapRoadUpdate (xi, yi, checkTable,lordList);

			for(int i=0;i<lordList.Size ();i++) {
				LordData lord=(LordData)lordList.ElementAt (i);
				// && binds tighter than ||, so a type 5 lord in state 1 qualifies even without
				// autoConnect_.
				if((lord.type_ == 5 && lord.state_ == 1) || lord.position_.Length > 0 && lord.autoConnect_) {
					int x=lord.position_[0];
					int y=lord.position_[1];
					// Follows the back directions stored by the search, marking road until it
					// reaches a cell that holds a lord.
					while(checkTable[y][x]!=-1) {
						int[] direct=DIRECT1[checkTable[y][x]];
						x+=direct[0];
						y+=direct[1];
						if(worldMapLord_[y][x]!=-1) {
							break;
						}
						worldMapRoad_[y][x]=0;
					}
				}
			}
		}

		/// <summary>
		/// Breadth-first search from the lord's cell. Removing from the front of the Vector makes
		/// it a FIFO queue, so each cell's back direction lies on a shortest step path.
		/// </summary>
		internal void WorldMapRoadUpdate(int xi,int yi,int[][] checkTable, Vector lordList)
		{
			Vector search=new Vector();
			search.AddElement(new int[]{xi,yi});

			while(search.Size()>0) {
				int[] pos=(int[])search.FirstElement ();
				search.RemoveElementAt (0);
				xi=pos[0];
				yi=pos[1];

				for(int i=0;i<DIRECT1.Length;i++) {
					int x=xi+DIRECT1[i][0];
					int y=yi+DIRECT1[i][1];
					// The search does not enter cells that are off the grid, already road, not
					// movable, or already visited.
					if(x<0 || y<0 || worldMap_[0].Length<=x || worldMap_.Length<=y || worldMapRoad_[y][x]!=-1 || !worldMapMove_[y][x] || checkTable[y][x]!=-1) {
						continue;
					}
					// Stores the opposite of direction i, which points back toward the parent
					// cell; this relies on DIRECT1 listing opposite directions two apart.
					checkTable[y][x]=(i+2)%DIRECT1.Length;
					// A connecting lord's cell ends its branch. A lord reached in state 0 moves to
					// state 1 and is listed so a road can be traced to it.
					if(worldMapLord_[y][x]!=-1 && lordData_[worldMapLord_[y][x]].autoConnect_) {
						LordData lord=lordData_[worldMapLord_[y][x]];
						if(lord.state_ == 0) {
							lord.ChangeState (1);
						}
						lordList.AddElement (lord);
						continue;
					}
					search.AddElement(new int[]{x,y});
				}
			}
		}

		/// <summary>
		/// Uses row 0 for the width, so it assumes every row is equally long.
		/// </summary>
		public bool CheckWorldInside(int xi, int yi) {
			return 0 <= xi && xi < worldMap_[0].Length && 0 <= yi && yi< worldMap_.Length;
		}

		public int GetBattleForceTalker(){
			return GetTalker (warBattleForce_);
		}

		/// <summary>
		/// Picks the highest status 4 plus durability/5; for example, 30 and 52 give 40. Ties keep
		/// the earlier character, and an empty list returns 0.
		/// </summary>
		public int GetTalker(int[] list){
			int talker=0;
			int talkerPower=int.MinValue;
			for(int i=0;i<list.Length;i++) {
				Character chara=characters_[list[i]];
				int power=chara.GetStatus(4) + chara.GetDurability()/5;
				if(talkerPower<power) {
					talkerPower=power;
					talker=chara.id_;
				}
			}
			return talker;
		}
		
		public void WorldMapViewUpdate(){

			int left=int.MaxValue;
			int right=int.MinValue;
			int top=int.MaxValue;
			int bottom=int.MinValue;
			for(int yi=0;yi<worldMap_.Length;yi++) {
				for(int xi=0;xi<worldMap_[yi].Length;xi++) {
					// Only tiles that are movable, or that are drawn and lack sea flag 2, widen
					// the bounds.
					if(
						!worldMapMove_[yi][xi] &&
						(worldMap_[yi][xi]==null ||
						 worldMap_[yi][xi][0]==-1 ||
						 BitUtil.Check(WORLDCHIPINFO[worldMap_[yi][xi][0]][1], 2))
					) {
						continue;
					}
						
					int[] iso=GetIsometric(xi,yi, 10,5);
					if(iso[0]<left) {
						left=iso[0];
					}
					if(iso[1]<top) {
						top=iso[1];
					}
					// Each tile's isometric box is 20 wide and 10 high.
					if(right<iso[0]+20) {
						right=iso[0]+20;
					}
					if(bottom<iso[1]+10) {
						bottom=iso[1]+10;
					}
				}
			}
			left-=WORLDVIEW_MARGIN_LEFT;
			right+=WORLDVIEW_MARGIN_RIGHT;
			top-=80;
			bottom+=60;
			worldMapView_[0]=left;
			worldMapView_[1]=top;
			worldMapView_[2]=right-left;
			worldMapView_[3]=bottom-top;
			// Margins are added, and the view is kept at least WORLDVIEW_W by WORLDVIEW_H.
			if(worldMapView_[2]<WORLDVIEW_W) {
				worldMapView_[2]=WORLDVIEW_W;
			}
			if(worldMapView_[3]<WORLDVIEW_H) {
				worldMapView_[3]=WORLDVIEW_H;
			}
		}

		/// <summary>
		/// This inverts the 10x5 isometric projection. The +1000/+500 bias keeps the integer
		/// divisions positive near the origin, and the bias is removed by the -50 after dividing.
		/// </summary>
		public int[] GetWorldMapLocation(int x,int y)
		{
			// For example (10,5) maps to cell (0,0) and (0,0) to (-1,0). The returned array is
			// shared and overwritten by the next call, so callers read it before calling again.
			int xt=x+y*10/5-10+1000;
			int yt=y-x*5/10+5+500;
			getWorldMapLocation_tmp[0]=xt/10/2-50;
			getWorldMapLocation_tmp[1]=yt/5/2-50;
			return getWorldMapLocation_tmp;
		}

		public string GetWarName()
		{
			// Appends a fixed suffix to the target lord's name.
			return lordData_[warLord_].name_+"征伐";
		}

		public void UpdateWorldMarchRoute()
		{
			// Reallocated to match lordData_, so null entries get an empty route.
			worldMapMarchRoute_=new int[lordData_.Length][][];
			for(int i=0;i<lordData_.Length;i++) {
				if(lordData_ [i]==null) {
					worldMapMarchRoute_[i]=new int[0][];
					continue;
				}
				UpdateWorldMarchRoute (lordData_ [i]);
			}
		}

		internal void UpdateWorldMarchRoute(LordData lord)
		{
			// Only type 1 or type 5 lords in state 1 get a route; all others keep an empty one.
			worldMapMarchRoute_[lord.id_]=new int[0][];

			if((lord.type_!=1 && lord.type_!=5)
				|| lord.state_ != 1) {
				return;
			}

			if(updateWorldMarchRoute_tmp == null || updateWorldMarchRoute_tmp.Length != worldMap_.Length || updateWorldMarchRoute_tmp [0].Length != worldMap_ [0].Length) {
				updateWorldMarchRoute_tmp = JTool.MakeArray<int[][]> (new int[]{worldMap_.Length,worldMap_ [0].Length});
			}
			ArrayInit (updateWorldMarchRoute_tmp, -1);
			int[][] checkTable=updateWorldMarchRoute_tmp;

			int x=lordGeneral_.position_ [0];
			int y=lordGeneral_.position_ [1];
			// -99 marks a cell that is never expanded, which here is the start.
			checkTable[y][x]=-99;

			Vector search=new Vector();
			search.AddElement(new int[]{x,y});

			while(search.Size()>0) {
				int[] pos=(int[])search.FirstElement ();
				search.RemoveElementAt (0);

				for(int i=0;i<DIRECT1.Length;i++) {
					int xi=pos[0]+DIRECT1[i][0];
					int yi=pos[1]+DIRECT1[i][1];
					if(xi<0 || yi<0 || checkTable.Length<=yi || checkTable[0].Length<=xi) {
						continue;
					}
					if(checkTable[yi][xi]!=-1) {
						continue;
					}
					// Stores the back direction toward the parent, assuming four directions with
					// opposites two apart.
					checkTable[yi][xi]=(i+2)%4;
					
					// Reaching the target lord's cell stops the whole search, so that cell keeps
					// its direction.
					if(worldMapLord_[yi][xi]!=-1 && lordData_[worldMapLord_[yi][xi]]==lord) {
						search.RemoveAllElements();
						break;
					}
					// A cell without road is blocked when it has no lord, or when its lord is type
					// 1 and not in state 2; road cells and other lords' cells stay open.
					if(worldMapRoad_[yi][xi]==-1){
						int tgt_lord_i= worldMapLord_[yi][xi];
						if(tgt_lord_i == -1	||
							(lordData_[tgt_lord_i].type_ == 1 && lordData_[tgt_lord_i].state_ != 2)){
							checkTable[yi][xi]=-99;
						}
					}

					if(checkTable[yi][xi]!=-99) {
						search.AddElement(new int[]{xi,yi});
					}
				}
			}

			//tableからroute生成
			Vector routeNodes=new Vector();
			routeNodes.AddElement(new int[]{lordGeneral_.position_[0],lordGeneral_.position_[1]});
			routeNodes.AddElement (new int[]{lord.position_[0],lord.position_[1]});
			x=lord.position_[0];
			y=lord.position_[1];
			// If the lord's cell was never reached, the route holds only the general and the lord.
			// Otherwise each backtracked cell is inserted at index 1: the path A→B→C→L gives
			// [A,C,L] and then [A,B,C,L].
			if(checkTable[y][x]>=0){
				while(true){
					int direct=checkTable[y][x];
					x+=DIRECT1[direct][0];
					y+=DIRECT1[direct][1];
					if(x==lordGeneral_.position_[0] && y==lordGeneral_.position_[1]) {
						break;
					}
					routeNodes.InsertElementAt(new int[]{x,y},1);
				}
			}
			worldMapMarchRoute_[lord.id_]=new int[routeNodes.Size()][];
			for(int i=0;i<worldMapMarchRoute_[lord.id_].Length;i++) {
				worldMapMarchRoute_[lord.id_][i]=(int[])routeNodes.ElementAt (i);
			}
		}

		public int GetConquestTotal(){
			int conquestTotal=0;
			for(int i=0;i<apdat_.lordData_.Length;++i){
				// Counts type 1 lords in state 2.
				if(apdat_.lordData_[i]!=null && apdat_.lordData_[i].type_==1 && apdat_.lordData_[i].state_==2){
					++conquestTotal;
				}
			}
			return conquestTotal;
		}

		public void UpdateLordSoldierRatio(){
			for(int i=0;i<lordData_.Length;i++) {
				LordData lord=apdat_.lordData_[i];
				if(lord!=null) {
					lord.UpdateSoldierRatio();
				}
			}
		}

		public ImperialData SearchImperial() {
			// The level comes from save slot 40.
			return SearchImperial (save_.ints[40]);
		}

		public ImperialData SearchImperial(int level) {
			// Returns the first entry whose level matches, or null if none does.
			for(int i = 0; i<imperialData_.Length; i++) {
				if(level!=imperialData_[i].level_)continue;
				return imperialData_[i];
			}
			return null;
		}
		
		public static bool CheckHitPointTriangle2D(float px, float py, float v1x, float v1y, float v2x, float v2y, float v3x, float v3y) {
			float x1 = v1x - px;
			float y1 = v1y - py;
			float x2 = v2x - px;
			float y2 = v2y - py;
			float x3 = v3x - px;
			float y3 = v3y - py;
			// Three cross products of the vertices taken relative to the point. The point is
			// inside or on an edge when all three share a sign, whichever way the vertices wind.
			float ca = x1 * y2 - x2 * y1;
			float ab = x2 * y3 - x3 * y2;
			float bc = x3 * y1 - x1 * y3;
			return ((ca >= 0 && ab >= 0 && bc >= 0) || (ca <= 0 && ab <= 0 && bc <= 0));
		}

		public int GetImperialBonus(){
			int imperialLevel=save_.ints[40];

			// Level 50 gives 100+49*20=1080, halved above 1000 to 1040, plus 5*50 and 2*200 for
			// 1690, then rounded down to a multiple of 10. Level 1 gives 100.
			int imperialBonus=100;
			imperialBonus+=(imperialLevel-1)*20;
			if(imperialBonus>1000) {
				imperialBonus=1000+(imperialBonus-1000)/2;
			}
			imperialBonus+=(imperialLevel/10)*50;
			imperialBonus+=(imperialLevel/20)*200;

			imperialBonus=(imperialBonus/10)*10;
			return imperialBonus;
		}

		public void DrawForceNum(Graphics g, long value, int x, int y){
			DrawForceNum(g,value,x,y,Graphics.TOP|Graphics.HCENTER);
		}

		public void DrawForceNum(Graphics g, long value, int x, int y, int anchor){
			int fonttype = 47;
			// Values of 1000 or more switch from font 47 to RESCOM_SEB_NUM26.
			if(value>=1000){
				fonttype = RESCOM_SEB_NUM26;
			}
			DrawNumImage (g, fonttype, "", value, "", x, y, 0, anchor);
		}

		public int[] GetAnimalList()
		{
			// The scratch array is sized on first use, so it assumes characters_ never changes
			// length.
			if(getAnimalList_tmp == null) {
				getAnimalList_tmp = new bool[characters_.Length];
			}
			bool[] isAnimal=getAnimalList_tmp;
			for(int i=0; i<isAnimal.Length; i++)isAnimal[i]=false;

			for(int i=0; i<characters_.Length; i++){
				Character characters = characters_[i];
				if(characters==null)continue;
				// A type 3 character in the village is listed, and so is a type 0 one whose slot 3
				// item names that character in equipSpecial_.
				if(characters.type_==3 && characters.CheckVillage()){
					isAnimal[i] = true;
				}
				if(characters.type_==0 && characters.CheckVillage()){
					ItemData itemData = characters.GetEquip(3);
					if(itemData!=null && itemData.equipSpecial_[0]==1 && itemData.equipSpecial_[1]==characters.id_){
						isAnimal[i] = true;
					}
				}
			}
			for(int i=0; i<itemData_.Length; i++){
				ItemData itemData = itemData_[i];
				if(itemData==null)continue;
				// A category 4 item in stock or in state 3 lists the character index held in
				// equipSpecial_[1].
				if(itemData.category_==4 && itemData.equipSpecial_[0]==1){
					if (itemData.stock_ > 0 || itemData.state_ == 3){
						isAnimal[itemData.equipSpecial_[1]] = true;
					}
				}
			}

			//listに放り込んで配列を返す
			Vector list=new Vector();
			// Indices come out ascending.
			for(int i=0; i<isAnimal.Length; i++) {
				if(isAnimal[i]) {
					list.AddElement (new JInteger (i));
				}
			}
			return IntegerVectorToIntAry(list);
		}

		public string GetHttpErrorText(){
			// The fixed message is used only when Http has no error text.
			string text="通信を許可し電波状況\nを確認して下さい";
			if(Http.GetErrorText()!=null){
				text=Http.GetErrorText();
			}
			return text;
		}

		public void DrawSebRepeat(Graphics g, int x,int y, Seb seb, int frame, int width,int height){
			short[] rect=seb.GetBoundingRect(frame);
			// Passing -1 for a size uses the frame's bounding width or height.
			if(width==-1){
				width=rect[2];
			}
			if(height==-1){
				height=rect[3];
			}

			// The clip trims the partial tiles at the far edges; PopClip restores it once tiling
			// is done.
			g.ClipRect(x,y,width,height,true);

			var res=seb.GetManager();

			// Tiles the frame across the area in steps of its bounding width and height.
			for(int px=x; px<x+width; px+=rect[2]){
				for(int py=y; py<y+height; py+=rect[3]){
					seb.DrawFrame(g, px,py, res.img,frame,-1);
				}
			}

			g.PopClip();
		}
	}
}
