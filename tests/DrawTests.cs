using System;
using System.Collections.Generic;
using bririlin.unity.ui;
using bririlin.unity.form;
using battle;
using data;
using form;
using game;
using main;
using Xunit;

// Drawing through Seb, ResourceManager and the recording Graphics, on sprite layouts made here;
// the sprite sets, characters and motions a test replaces are put back afterwards.
public class DrawTests : IDisposable
{
	AppData ad = AppData.GetInstance();
	Graphics g = new Graphics();
	List<ResourceManager> sets_ = new List<ResourceManager>();
	List<Seb[]> sebs_ = new List<Seb[]>();
	Character[] charas_;
	MotionSetData[] motions_;
	FormBase top_ = new FormBase();

	public DrawTests()
	{
		charas_ = ad.characters_;
		ad.characters_ = (Character[])charas_.Clone();
		motions_ = ad.motionSetData_;
		ad.motionSetData_ = (MotionSetData[])motions_.Clone();
	}

	public void Dispose()
	{
		for (int i = 0; i < sets_.Count; i++) {
			sets_[i].seb = sebs_[i];
		}
		ad.characters_ = charas_;
		ad.motionSetData_ = motions_;
		ad.save_.ints[2] = 0;
		FormManager.GetInstance().forms_.RemoveElement(top_);
	}

	// A sprite row (image, source u, v, w, h, offset x, y, mirror, rot180) and a frame of rows.
	static int[] S(int img, int u, int v, int w, int h, int x, int y, int m = 0, int r = 0)
	{
		return new int[] { 0, img, u, v, w, h, x, y, m, r };
	}

	static int[][] F(params int[][] rows)
	{
		return rows;
	}

	// n frames, frame f one 8x8 sprite on image 0 at u = f * 8.
	static int[][][] Frames(int n)
	{
		int[][][] f = new int[n][][];
		for (int i = 0; i < n; i++) {
			f[i] = F(S(0, i * 8, 0, 8, 8, 0, 0));
		}
		return f;
	}

	Seb Put(ResourceManager rm, int i, params int[][][] frames)
	{
		if (!sets_.Contains(rm)) {
			sets_.Add(rm);
			sebs_.Add(rm.seb);
			rm.seb = (Seb[])rm.seb.Clone();
		}
		Seb s = new Seb(frames);
		s.manager_ = rm;
		return rm.seb[i] = s;
	}

	// A character; e holds its render entries as {render type, type, id} triples.
	Character Chara(int index, int type, int head, int body1, params int[] e)
	{
		Character c = new Character(("90\t0\tx\t" + type + "\t0\t1\t" + head + "\t-1,-1,-1,-1\t-1," + body1 + ",-1,-1,-1\t0\t0\t1,1,1,1,1\t10\t-1\t0,0,0,-1").Split('\t'));
		c.NewGame();
		c.renderInfo_ = new int[8][];
		for (int i = 0; i < 8; i++) {
			List<int> r = new List<int>();
			for (int j = 0; j < e.Length; j += 3) {
				if (e[j] == i) {
					r.Add(e[j + 1] << 24 | e[j + 2] << 8);
				}
			}
			c.renderInfo_[i] = r.ToArray();
		}
		return ad.characters_[index] = c;
	}

	// The recorded calls starting with p (in colour c if given), without p and their state, joined by ';'.
	string L(string p = "DrawImage ", int c = 0)
	{
		List<string> r = new List<string>();
		foreach (string s in g.calls_) {
			if (s.StartsWith(p) && (c == 0 || s.Contains("c=" + c.ToString("X8")))) {
				r.Add(s.Substring(p.Length, s.IndexOf(" | ") - p.Length));
			}
		}
		return string.Join(";", r);
	}

	[Fact]
	public void DrawHumanCarryingItems()
	{
		// The start's character 0 and body 16 (carry set, direction 3): the body, then the marker.
		Human h = new Human(0, 0);
		h.pickItemNum_ = 2;
		h.pickItem_ = new[] { new[] { 1, 1 }, new[] { 3, 1 } };
		ad.DrawHuman(g, 100, 100, 16, 0, h);
		// The head and hair before the marker, then the cargo: wood left at y 100, iron right
		// at y 98 and drawn first.
		Assert.Equal("head0,100,100,0,0,16,16;action1.0,100,100,0,0,16,16;game0,112,98,0,0,16,16;game0,108,100,0,0,16,16", L());
	}

	[Fact]
	public void DrawFighterWithFlagAndBack()
	{
		Chara(0, 0, 5, 0, 3, 100, 0);
		Put(ad.resBody_, 0, F(S(100, 70, 40, 32, 32, -10, -20, 1), S(0, 0, 0, 32, 32, -16, -48)));
		int[][][] fl = Frames(10), bk = Frames(10);
		fl[9] = F(S(0, 20, 0, 24, 24, 3, 4));
		bk[9] = F(S(0, 40, 32, 24, 24, 1, 2));
		Put(ad.resFlag_, 0, fl);
		Put(ad.resBattle_, 20, bk);
		Put(ad.resBattle_, 21, bk[0], bk[0], F(S(1, 0, 0, 0, 0, 0, 0)));
		Fighter f = new Fighter(0);
		f.dir_ = 1;
		f.flagNo_ = 2;
		f.back_ = 2;
		f.scripts_.AddElement(new[] { 15, 1 });
		ad.DrawHuman(g, 100, 100, 0, 0, f);
		// Cell 9 of the mirrored sheets (u + 64), then the head turned to direction 2 (v 64).
		Assert.Equal("flag2,23,44,84,0,24,24;battle1,21,42,104,32,24,24;head5,84,52,0,64,32,32", L());
		Assert.Equal("1;0", L("SetFlipMode "));
	}

	[Fact]
	public void DrawHumanWithPetOfType3()
	{
		Chara(0, 0, -1, 0);
		Chara(1, 3, -1, 4, 0, 1, 3, 4, 100, 0, 4, 2, 7, 7, 0, 9);
		Put(ad.resBody_, 0, F(S(200, 0, 0, 8, 8, 0, 0)));
		// Sheet 1 becomes 2 for type 3: its own body (200), a head row (0) and a weapon row (35).
		Put(ad.resBody_, 2, F(S(200, 0, 0, 40, 30, -20, -30), S(0, 0, 0, 32, 32, -16, -50), S(35, 8, 8, 16, 16, 0, -10)));
		int[] pet = { 50, 60, 1, 0, 1 };
		ad.DrawHuman(g, 100, 100, 0, 0, 0, 0, -1, -1, pet);
		Assert.Equal("action1.3,34,10,0,0,32,32;body54,30,30,0,0,40,30;action2.7,30,30,0,0,40,30;action0.9,50,50,8,8,16,16", L());
		// Turned with no head set, the head entry takes its row from headDir.
		g.calls_.Clear();
		ad.DrawHuman(g, 100, 100, 2, 0, 1, 0, 2, -1);
		Assert.StartsWith("action1.3,84,50,0,64,32,32;", L());
		// A pet that is not of type 3 is left out.
		g.calls_.Clear();
		Chara(1, 0, -1, 4);
		ad.DrawHuman(g, 100, 100, 0, 0, 0, 0, -1, -1, pet);
		Assert.Empty(g.calls_);
		// A clipped arms entry in a skipped direction column still lets go of its clip.
		g.calls_.Clear();
		Character a = Chara(0, 0, -1, 0, 3, 0, 2);
		a.renderInfo_[3][0] |= 1;
		a.armsType_ = 1;
		Put(ad.resBody_, 0, F(S(0, 64, 64, 32, 32, 0, 0)));
		ad.DrawHuman(g, 100, 100, 0, 0, 0, 0, -1, -1);
		Assert.Equal("ClipRect 100,112,32,20;PopClip", L(""));
	}

	[Fact]
	public void DrawResidentWrapsFramesAndFlips()
	{
		Put(ad.resResident_, 2, F(), F(S(0, 0, 0, 16, 16, 1, 2), S(-1, 0, 0, 0, 0, 0, 0), S(3, 16, 0, 16, 16, 3, 4, 1, 1)), F());
		ad.DrawResident(g, 10, 20, 2, 4, 7);
		Assert.Equal("DrawImage resident7,11,22,0,0,16,16;SetFlipMode 3;DrawImage resident3,13,24,16,0,16,16;SetFlipMode 0", L(""));
		Assert.EndsWith("f=3 m=0,255,0", g.calls_[2]);
	}

	[Fact]
	public void BodyFramesMotionsAndRotation()
	{
		Put(ad.resBody_, 3, Frames(5));
		Put(ad.resBody_, 22, Frames(5));
		// 4 ticks a frame: walking (3) loops, an equipment motion (22) holds its last frame.
		Assert.Equal(new[] { 1, 4, 0 }, new[] { ad.GetBodyFrame(3, 26), ad.GetBodyFrame(22, 26), ad.GetBodyFrame(3, -8) });
		Assert.Equal(new[] { 0, 15, 23 }, new[] { ad.GetRotateBody(0, 2), ad.GetRotateBody(13, 2), ad.GetRotateBody(22, 1) });
		Character c = Chara(0, 0, -1, 0);
		Assert.Equal(new[] { 23, 24, 31 }, new[] { ad.GetEquipSeb(c, 27), ad.GetEquipSeb(c, 28), ad.GetEquipSeb(c, 31) });
		// Motion 0 repeats, 1 holds; each has a normal and a drawn-weapon posture list.
		ad.motionSetData_[0] = new MotionSetData(new[] { "0", "1", "4,10,11,12&3@2,5,6" });
		ad.motionSetData_[1] = new MotionSetData(new[] { "1", "0", "4,10,11,12@2,5,6" });
		Assert.Equal(new[] { 12, 10, 12, 6, 10, 0 }, new[] { ad.GetBodyFrame(c, 0, 9, false, 0), ad.GetBodyFrame(c, 0, 13, false, 0), ad.GetBodyFrame(c, 1, 13, false, 0),
			ad.GetBodyFrame(c, 0, 3, true, 0), ad.GetBodyFrame(c, 0, 9, false, 0, 3), ad.GetBodyFrame(c, 0, 9, false, 1) });
	}

	[Fact]
	public void ZSortQuickAndBubble()
	{
		ad.ClearZSortObjects(1);
		for (int i = 0; i < 150; i++) {
			ad.InsertGameObject(1, 4, i, i * 37 % 50, 0, 0, 0, 0);
		}
		ad.ZSort(1);
		int sum = 0;
		for (int i = 0; i < 150; i++) {
			Assert.True(i == 0 || ad.gameObjects_[1][i - 1][2] <= ad.gameObjects_[1][i][2]);
			sum += ad.gameObjects_[1][i][1];
		}
		Assert.Equal(150 * 149 / 2, sum);
		ad.ClearZSortObjects(1);
		foreach (int d in new[] { 3, 1, 2, 1 }) {
			ad.InsertGameObject(1, 4, ad.gameObjectSize_[1], d, 0, 0, 0, 0);
		}
		ad.ZSort(1, false);
		int[][] o = ad.gameObjects_[1];
		Assert.Equal(new[] { 1, 3, 2, 0 }, new[] { o[0][1], o[1][1], o[2][1], o[3][1] });
	}

	[Fact]
	public void DrawZSortObjectsByTypeWithAlphaAndAdditive()
	{
		ad.save_.ints[2] = 1;
		Chara(0, 0, -1, 0);
		Put(ad.resBody_, 0, F(S(10, 0, 0, 8, 8, 0, 0)));
		Put(ad.resCom_, 40, F(S(0, 0, 0, 8, 8, 1, 1)));
		Put(ad.resCom_, 47, Frames(10));
		Put(ad.resGame_, 41, F(S(1, 0, 0, 8, 8, 1, 1)));
		Put(ad.resChip_[1], 5, F(S(0, 0, 0, 4, 4, 0, 0), S(0, 4, 0, 4, 4, 0, 0), S(0, 8, 0, 4, 4, 0, 0)));
		ad.frmAction_.pop_.AddElement(new Fighter(0));
		ad.ClearZSortObjects(1);
		ad.InsertGameObject(1, Map.OBJ_COMMON_SEB, 0, 1, 40, 0, 10, 10, 0, -1, 128);
		ad.InsertGameObject(1, Map.OBJ_GAME_SEB, 0, 2, 41, 0, 10, 10, 0, -1, 1128);
		ad.InsertGameObject(1, Map.OBJ_BATTLE_NUM, 0, 3, 47, 12, 10, 10, 0, -1, 100);
		ad.InsertGameObject(1, Map.OBJ_CHIP, -1, 4, 1005, 0, 0, 0, 0, 1 << 16 | 3);
		ad.InsertGameObject(1, Map.OBJ_BOMB_COVER_SEB, 0, 6, 0, 5, 0, 30, Graphics.GetColorOfRGB(0, 255, 0));
		ad.InsertGameObject(1, Map.OBJ_RECT, 0, 7, Graphics.GetColorOfRGB(0, 0, 255), 1, 5 << 16 | 10, 6 << 16 | 20);
		ad.InsertGameObject(1, Map.OBJ_EFE_LIGHT, 0, 9, 0, 0, 50, 50, 0, Map.OBJ_EFE_LIGHT_TYPE_BONFIRE);
		ad.InsertGameObject(1, Map.OBJ_HUMAN2, 1000, 10, 0, 0, 7, 7);
		ad.InsertGameObject(1, Map.OBJ_WORLD_SEB, 0, 11, 0, 0, 0, 0);
		ad.DrawZSortObjects(g, 1, ~(1 << Map.OBJ_WORLD_SEB));
		ad.frmAction_.pop_.RemoveAllElements();
		Assert.Equal("SetRenderMode 0,128,0;SetDepth 1;DrawImage com0,11,11,0,0,8,8;SetRenderMode 0,255,0;"
			+ "SetRenderMode 1,128,127;SetDepth 2;DrawImage game1,11,11,0,0,8,8;SetRenderMode 0,255,0;"
			+ "SetRenderMode 1,100,155;SetDepth 3;DrawImage com0,2,10,8,0,8,8;DrawImage com0,10,10,16,0,8,8;SetRenderMode 0,255,0;"
			+ "SetDepth 4;DrawImage chip1.0,0,0,4,0,4,4;DrawImage chip1.0,0,0,8,0,4,4;SetDepth 6;SetColor FF00FF00;DrawLine 30,15,60,30,1;DrawLine 30,60,0,45,1;"
			+ "SetDepth 7;SetColor FF0000FF;FillTriangle 5,26,15,6,15,26;SetDepth 9;SetRenderMode 1,255,255;SetColor FF403020;FillArc 42,42,16,16,0,360;"
			+ "SetColor FF282018;FillArc 36,36,28,28,0,360;SetColor FF140C08;FillArc 0,0,100,100,0,360;SetRenderMode 0,255,0;"
			+ "SetDepth 10;DrawImage body10,7,7,0,0,8,8;SetDepthFront", L(""));
		// Under a blend of the caller's own, objects with alpha are left out.
		g.calls_.Clear();
		g.PushRenderMode(Graphics.ADDITIVE_MODE, 128, 127);
		ad.DrawZSortObjects(g, 1, 1 << Map.OBJ_COMMON_SEB | 1 << Map.OBJ_RECT);
		Assert.Equal("5,26,15,6,15,26", L("FillTriangle "));
		Assert.Equal("", L());
		// No light with effects off; a sprite drawn mirrored and turned.
		g.calls_.Clear();
		ad.save_.ints[2] = 0;
		ad.DrawLight(g, 0, 0, 0, 0, Map.OBJ_EFE_LIGHT_TYPE_BONFIRE);
		ad.DrawSebImage(g, 5, 5, S(2, 1, 2, 3, 4, 10, 20, 0, 1), ad.resGame_.img[1]);
		Assert.Equal("SetFlipMode 2;DrawImage game1,15,25,1,2,3,4;SetFlipMode 0", L(""));
	}

	// The z-list as type:seb:frame:x,y:depth.
	string Z()
	{
		List<string> r = new List<string>();
		for (int i = 0; i < ad.gameObjectSize_[0]; i++) {
			int[] o = ad.gameObjects_[0][i];
			r.Add(o[0] + ":" + o[3] + ":" + o[4] + ":" + o[5] + "," + o[6] + ":" + o[2]);
		}
		ad.ClearZSortObjects(0);
		return string.Join(" ", r);
	}

	[Fact]
	public void EffectsQueueForDrawingAndExpire()
	{
		Put(ad.resGame_, 7, Frames(3));
		Put(ad.resGame_, 20, Frames(4));
		Put(ad.resGame_, 36, Frames(2));
		Put(ad.resGame_, 51, Frames(4));
		Put(ad.resCom_, 60, Frames(2));
		Put(ad.resCom_, 5, Frames(3));
		ad.objects_.RemoveAllElements();
		ad.AddEffectSteam(10, 20, 0);
		ad.AddEffectDestructRun(10, 20, 0);
		ad.AddEffectMine(10, 20, 0, 20, 2);
		ad.AddEffectWorldSmoke(10, 20, 0);
		ad.AddEffectWorldExplosion(10, 20, 0);
		ad.AddEffectTerritory(10, 20, 0);
		ad.AddEffectConstructSmoke(10, 20, 0);
		ad.ClearZSortObjects(0);
		ad.DrawEffect3D(5, 6, new[] { 0, 0, 240, 240 });
		// Types 3 and 4 are the game's and the common sprite sets.
		ad.DrawZSortObjects(g, 0);
		Assert.Equal("game0,15,26,0,0,8,8;game0,45,41,0,0,8,8;game0,15,26,0,0,8,8;game0,15,26,0,0,8,8;com0,15,36,0,0,8,8", L());
		Assert.Equal("3:51:0:15,26:5000 3:36:0:45,41:4000 3:20:0:15,26:4800 3:7:0:15,26:5000 4:5:0:15,36:3700", Z());
		ad.DrawEffect3D(5, 6, new[] { 0, 0, 240, 240 }, true);
		Assert.Equal("3:29:0:15,26:2010 4:60:0:15,26:2010", Z());
		ad.DrawEffect3D(5, 6, new[] { 500, 500, 10, 10 });
		Assert.Equal("", Z());
		List<int> n = new List<int>();
		for (int i = 0; i < 24; i++) {
			ad.UpdateEffect3D();
			n.Add(ad.objects_.elementCount);
		}
		Assert.Equal("7,5,4,3,3" + new string(',', 18).Replace(",", ",2") + ",0", string.Join(",", n));
	}

	[Fact]
	public void DrawChipModelByDepthLayers()
	{
		Put(ad.resChip_[1], 5, F(S(0, 0, 0, 60, 40, -20, -30), S(1, 60, 0, 20, 20, 50, -10), S(0, 0, 40, 30, 10, 0, 0)));
		// Layers {first << 16 | end, depth}: layer 0 at depth 0, layer 1 at 10, layer 2 at 5.
		ChipModel m = new ChipModel(new[] { "90", "3", "0", "2", "1", "1005", "0", "1,0&65538,10&131075,5" });
		ad.DrawChipModel(g, m, 100, 50, false, true);
		Assert.Equal("chip1.0,80,39,0,0,60,40;chip1.0,100,69,0,40,30,10;chip1.1,150,59,60,0,20,20", L());
		Assert.Equal(new[] { 90, 51 }, ad.GetDrawChipModelPosition(100, 50, 60, 30, m, 0));
		Assert.Null(ad.ConvertRotateModel(null));
		Assert.Same(m, ad.ConvertRotateModel(m));
	}

	[Fact]
	public void DrawCommandAndSelect()
	{
		Put(ad.resCom_, 10, Frames(4));
		FormManager.GetInstance().AddForm(top_);
		Assert.Equal(new[] { 30, 38, 40, 16 }, ad.DrawCommand(g, "Go", 50, 40, Graphics.HCENTER, true, 4, true, top_, 5));
		Assert.Equal("34,39,32,14", L("FillRect ", AppData.COLOR_COMMAND_BG));
		Assert.Equal("SetColor FFFFFFFF;DrawString Go,38,40;DrawImage com0,73,46,8,0,8,8", L("", AppData.COLOR_COMMAND_TEXT));
		// Grey text stays grey when selected; the shadow goes first, one pixel down and right.
		g.calls_.Clear();
		g.SetColor(128, 128, 128);
		Assert.Equal(new[] { 34, 39, 32, 14 }, ad.DrawSelect(g, "Go", 50, 40, Graphics.HCENTER, true, 4, false, top_, 5, true));
		Assert.Equal("Go,39,41;Go,38,40", L("DrawString "));
		Assert.Equal("Go,38,40", L("DrawString ", Graphics.GetColorOfRGB(128, 128, 128)));
		// A form that is not on top gets neither highlight nor pointer.
		g.calls_.Clear();
		FormBase f = new FormBase();
		ad.DrawCommand(g, "Go", 50, 40, 0, true, 4, true, f, 5);
		Assert.Equal("Go,50,40", L("DrawString "));
		Assert.Equal(new[] { true, false, false }, new[] { ad.IsTopForm(top_), ad.IsTopForm(f), ad.IsTopForm(null) });
		// The boxed forms lay the text out in the given width.
		g = new Graphics();
		Assert.Equal(new[] { 10, 19, 80, 14 }, ad.DrawCommand(g, "Go", 10, 20, 80, 0, true, true, top_, 2));
		Assert.Equal(new[] { 10, 20, 80, 12 }, ad.DrawSelect(g, "Go", 10, 20, 80, 68, false, false, top_, 0));
		Assert.Equal("10,19,80,14", L("FillRect ", AppData.COLOR_COMMAND_BG));
		Assert.Equal("TextLayout Go 10,20,80,12,12,FFFFFFFF,32;DrawImage com0,97,26,16,0,8,8;TextLayout Go 10,20,80,12,12,FFFFFFFF,68",
			L("", AppData.COLOR_COMMAND_TEXT).Replace("SetColor FFFFFFFF;", ""));
	}

	[Fact]
	public void DrawWindowBoxAndShapes()
	{
		Put(ad.resCom_, 57, F(S(0, 0, 0, 10, 18, 0, 0)));
		ad.DrawWindow(g, 100, 60, 0, "Shop");
		Assert.Equal("SetColor FF2A282E;FillRect 69,88,102,20;SetColor FFEFE7D2;FillRect 70,89,100,19;DrawScaledImage com0,71,90,98,18,0,0,10,18;"
			+ "SetColor FFF6FFF2;DrawString Shop,120,92,2;SetColor FF2A282E;DrawRect 69,108,101,42;SetColor FFD1DA97;FillRect 70,108,100,42;"
			+ "SetColor FF9AA354;DrawRect 70,108,99,41", L(""));
		g.calls_.Clear();
		Put(ad.resCom_, AppData.RESCOM_SEB_WNDCORNER, Frames(8));
		ad.DrawBox(g, 10, 20, 50, 60, 4);
		ad.DrawBox(g, 0, 0, 6, 20);
		Assert.Equal("com0,10,20,32,0,8,8;com0,50,20,40,0,8,8;com0,50,60,48,0,8,8;com0,10,60,56,0,8,8", L());
		g.calls_.Clear();
		ad.DrawFillArcRect(g, 0, 0, 40, 20, 5, 1, 2, 3, 4, 5, 6);
		ad.DrawFillArcRect(g, 0, 0, 40, 20, 5, 7, 8);
		Assert.Equal("1,6,5,8;34,6,5,8;6,1,28,5;6,14,28,5;6,6,28,8", L("FillRect ", 7));
		Assert.Equal("0,5,0,14,1;39,5,39,14,1;5,0,34,0,1;5,19,34,19,1", L("DrawLine ", 8));
		Assert.EndsWith("29,9,10,10,270,90", L("FillArc ", 7));
		g.calls_.Clear();
		ad.Draw3DBox(g, 0, 0, 10, 8, new[] { new[] { 1, 1, 1 }, new[] { 2, 2, 2 }, new[] { 3, 3, 3 }, new[] { 4, 4, 4 } });
		Assert.Equal("1,1,8,1,1;1,2,1,5,1;1,6,8,6,1;8,2,8,5,1", L("DrawLine "));
	}

	[Fact]
	public void DrawSebVariants()
	{
		Image[] img = ad.resGame_.img;
		Seb a = Put(ad.resGame_, 40, F(S(0, 0, 0, 20, 10, 1, 2), S(-1, 0, 0, 0, 0, 0, 0)));
		Seb b = Put(ad.resGame_, 41, F(S(0, 0, 0, 20, 10, 1, 2)));
		Assert.Equal(new[] { 1, 2, 10, 10 }, ad.DrawSeb(g, 0, 0, a, img, 0, 500, 1000));
		Assert.Equal(new[] { 1, 2, 20, 10 }, ad.DrawSeb(null, 0, 0, a, img, 0, 1000, 1000));
		Assert.Equal(new[] { 3, 4, 0, 0 }, ad.DrawSeb(g, 3, 4, a, img, 0, 0, 1000));
		// Two sprites: the leftmost and topmost offsets with the largest size.
		Assert.Equal(new[] { 1, 2, 20, 10 }, ad.DrawSeb(null, 0, 0, new Seb(new[] { F(S(0, 0, 0, 20, 10, 1, 2), S(0, 0, 0, 5, 5, 30, 4)) }), img, 0, 1000, 1000));
		ad.DrawSebU(g, 0, 0, b, img, 0, 2);
		ad.DrawSebU(g, 0, 0, b, img, 0, 0, 1);
		ad.DrawSebV(g, 0, 0, b, img, 0, 3);
		ad.DrawSeb(g, 0, 0, a, img[1], 0);
		ad.DrawSebReverse(g, 100, 0, a, 0, img);
		ad.DrawSebScale(g, 0, 0, a, 0, 30, -1);
		ad.DrawSebScale(g, 0, 0, 30, -1, a, 0, 5, -1, 8, -1);
		ad.DrawSebRepeat(g, 0, 0, a, 0, 50, -1);
		Assert.Equal("DrawImage game0,1,2,0,0,10,10;DrawImage game0,1,2,40,0,20,10;DrawImage game0,1,2,20,0,20,10;"
			+ "DrawImage game0,1,2,0,30,20,10;DrawImage game1,1,2,0,0,20,10;DrawImage game0,79,2,0,0,20,10;DrawScaledImage game0,1,2,30,10,0,0,20,10;"
			+ "DrawScaledImage game0,1,2,30,10,5,0,8,10;ClipRect 0,0,50,10;DrawImage game0,1,2,0,0,20,10;DrawImage game0,21,2,0,0,20,10;"
			+ "DrawImage game0,41,2,0,0,20,10;PopClip", L(""));
		Assert.Equal(new[] { 11, 22, 20, 10 }, ad.GetBRectSeb(a, 10, 20, 0));
	}

	// The last stretched draw that draw made: x, y, w, h and source u.
	string Last(Action draw)
	{
		g.calls_.Clear();
		draw();
		string s = L("DrawScaledImage com0,");
		return s.Substring(s.LastIndexOf(';') + 1).Replace(",0,8,8", "");
	}

	[Fact]
	public void ScrollsGaugesAndMeters()
	{
		int[][][] sc = Frames(6);
		sc[2] = F(S(0, 16, 0, 8, 40, 0, 0));
		Put(ad.resCom_, 52, sc);
		ad.DrawVerticalScroll(g, 0, 0, 8, 104, 45, 99, 10);
		// Track pieces of 40 px cut to what is left; the thumb (10 px) sits 45 px down.
		Assert.Equal("com0,0,0,0,0,8,8;com0,0,102,8,0,8,8;com0,0,2,16,0,8,40;com0,0,42,16,0,8,40;com0,0,82,16,0,8,20;"
			+ "com0,-1,45,24,0,8,8;com0,-1,57,32,0,8,8;com0,-1,47,40,0,8,8;com0,-1,55,40,0,8,2", L());
		g.calls_.Clear();
		ad.DrawHorizontalScroll(g, 0, 0, 100, 6, 30, 99, 20);
		// A thumb past the right end is cut at the right edge, wherever the bar stands.
		ad.DrawHorizontalScroll(g, 100, 0, 100, 6, 90, 99, 20);
		Assert.Equal("30,0,20,6;190,0,10,6", L("FillRect ", Graphics.GetColorOfRGB(13, 161, 225)));
		Put(ad.resCom_, 49, Frames(6));
		Put(ad.resCom_, 54, Frames(4));
		Put(ad.resCom_, AppData.RESCOM_SEB_LIFE_GAUGE, Frames(4));
		Seb s = Put(ad.resCom_, 53, F(S(0, 0, 0, 4, 8, 0, 0)), F(S(0, 4, 0, 6, 8, 0, 0)), F(S(0, 10, 0, 8, 8, 0, 0)), F(S(0, 18, 0, 8, 8, 0, 0)));
		// The fills: 3 of 10 over 100 px, mirrored, alone, half of 20, and between caps of 4 and 6.
		Assert.Equal(new[] { "2,1,30,8,32", "72,2,30,8,24", "2,2,30,8,24", "2,1,10,8,24", "4,1,15,8,18" },
			new[] { Last(() => ad.DrawRankingGauge(g, 0, 0, 104, 3, 10, 1)), Last(() => ad.DrawSoldierGauge(g, 0, 0, -104, 3, 10)), Last(() => ad.DrawSoldierGauge(g, 0, 0, 104, 3, 10, false)), Last(() => ad.DrawLifeGauge(g, 0, 0, 24, 5, 10)), Last(() => ad.DrawGauge(g, 0, 0, 40, 1, 2, s)) });
		g.calls_.Clear();
		int green = Graphics.GetColorOfRGB(0x40, 0xff, 0x80);
		ad.DrawMeter(g, 10, 20, 35, 100, 10, false, Graphics.RIGHT);
		Assert.Equal("-11,22,1,4;-9,22,1,4;-7,22,1,4;-5,24,1,2", L("FillRect ", green));
	}

	[Fact]
	public void NumbersAndIcons()
	{
		Put(ad.resCom_, 47, Frames(46));
		Put(ad.resCom_, AppData.RESCOM_SEB_NUM26, F(S(1, 0, 0, 8, 8, 0, 0)), F(S(1, 8, 0, 8, 8, 0, 0)));
		Put(ad.resCom_, 20, Frames(4));
		ad.DrawNumImage(g, 47, "1", -20, "", 100, 50, 1, Graphics.RIGHT | Graphics.BOTTOM);
		Assert.Equal(24, ad.DrawNumImage(g, 47, "3 1", 0, 0));
		Assert.Equal(18, ad.DrawNumImage(g, 47, "12", 10, 10, 2, Graphics.HCENTER | Graphics.VCENTER));
		ad.DrawForceNum(g, 1000, 50, 0);
		ad.DrawIcon(g, 5, 6, 3);
		// Image, x, y and the frame's u (frame * 8) of each digit.
		Assert.Equal("com0,65,42,8;com0,74,42,360;com0,83,42,16;com0,92,42,0;com0,0,0,24;com0,16,0,8;com0,1,6,8;com0,11,6,16;"
			+ "com1,34,0,8;com1,42,0,0;com1,50,0,0;com1,58,0,0;com0,5,6,24", L().Replace(",0,8,8", ""));
	}

	[Fact]
	public void DrawOutlineInAllForms()
	{
		Image[] img = ad.resGame_.img;
		Seb a = Put(ad.resGame_, 40, F(S(0, 0, 0, 10, 10, -5, -5)));
		Seb b = Put(ad.resGame_, 41, F(S(1, 0, 0, 4, 4, 0, 0)));
		ad.imgOutline1_ = null;
		ad.DrawOutline(g, 100, 100, a, img, 0, 2, Graphics.GetColorOfRGB(255, 0, 0));
		Assert.Equal("image14x14,93,93,0,0,14,14", L());
		// The silhouette at the eight neighbours, then the sprite over the colour at the centre.
		List<string> o1 = ad.graOutline1_.calls_, o2 = ad.graOutline2_.calls_;
		Assert.Equal(8, o1.FindAll(l => l.StartsWith("DrawImage game0,") && l.EndsWith("m=0,0,0")).Count);
		Assert.Equal("DrawImage image14x14,0,0,0,0,14,14 | c=FFFF0000 clip=- f=0 m=2,255,255", o2[3]);
		// Two parts: the buffers grow to the union of both, each part keeps its offset.
		g.calls_.Clear();
		ad.DrawOutline(g, 100, 100, new[] { a, b }, new[] { img, img }, new[] { 0, 0 }, new[] { new[] { 0, 0 }, new[] { 10, 0 } }, 1, 0);
		Assert.Equal("image21x12,94,94,0,0,21,12", L());
		Assert.Contains(ad.graOutline2_.calls_, l => l.StartsWith("DrawImage game1,16,6,0,0,4,4"));
		g.calls_.Clear();
		ad.DrawOutline(g, 100, 100, img[1], 1, 2, 10, 10, 2, 0);
		Assert.Equal("image14x14,98,98", L());
	}

	[Fact]
	public void BalloonsAndSoftLabels()
	{
		Put(ad.resCom_, 58, Frames(2));
		Put(ad.resCom_, 14, Frames(15));
		int[][][] w = Frames(4);
		w[2] = F(S(0, 16, 0, 10, 8, 0, 0));
		Put(ad.resCom_, 13, w);
		ad.DrawFukidashi(g, 50, 60, 9, 1);
		ad.DrawFukidashi(g, 50, 60, 10, 1);
		ad.DrawFukidashi(g, 50, 60, 15, 0);
		ad.DrawFukidashiOrigin(g, 50, 60, 2, 5);
		Assert.Equal("Balloon 体力 50,59,FF0C45FB,FFFFFFFF;DrawImage com0,50,59,0,0,8,8;SetColor FF000000;Balloon 体力 50,61,FF0C45FB,FFFF3838;"
			+ "DrawImage com0,50,61,8,0,8,8;SetColor FF000000;DrawImage com0,50,59,16,0,8,8", L(""));
		Assert.Equal(new[] { 59, 60, 58, 60, 60 }, new[] { ad.GetFukidashiY(60, 0, 4), ad.GetFukidashiY(60, 0, 16), ad.GetFukidashiY(60, 5, 10), ad.GetFukidashiY(60, 3, 9), ad.GetFukidashiY(60, 99, 9) });
		Assert.Equal(new[] { false, true, true }, new[] { ad.CheckFukidashiPriority(-1, 3), ad.CheckFukidashiPriority(3, -1), ad.CheckFukidashiPriority(2, 3) });
		g.calls_.Clear();
		ad.DrawFukidashiWindow(g, 100, 50, 31);
		Assert.Equal("com0,82,50,0,0,8,8;com0,118,50,8,0,8,8;com0,82,50,16,0,10,8;com0,92,50,16,0,10,8;com0,102,50,16,0,10,8;com0,112,50,16,0,6,8;"
			+ "com0,100,50,24,0,8,8", L());
		// The left soft key pushes the label shown on the left, the right one the right; key 16 pushes any.
		ad.canvas_.softLabelL_ = ad.softLabels_[0];
		ad.canvas_.softLabelR_ = ad.softLabels_[1];
		ad.canvas_.keyPulse_ = 2097152;
		bool[] r = { ad.IsPushSoftLabel(0), ad.IsPushSoftLabel(1), false, false };
		ad.canvas_.keyPulse_ = 4194304 | 16;
		r[2] = ad.IsPushSoftLabel(1) && !ad.IsPushSoftLabel(0);
		r[3] = ad.IsPushSoftLabel(0, 16);
		ad.canvas_.keyPulse_ = 0;
		Assert.Equal(new[] { true, false, true, true }, r);
	}
}
