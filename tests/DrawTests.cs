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

// Drawing through Seb, ResourceManager and the recording Graphics, on sprite layouts made here.
// Every sprite set and character a test replaces is put back afterwards.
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

	// A sprite row: image, source u, v, w, h, offset x, y, mirror, rot180.
	static int[] S(int img, int u, int v, int w, int h, int x, int y, int m = 0, int r = 0)
	{
		return new int[] { 0, img, u, v, w, h, x, y, m, r };
	}

	// Puts a sprite set of the given frames (each a list of rows) at index i of rm.
	Seb Put(ResourceManager rm, int i, params int[][][] frames)
	{
		if (!sets_.Contains(rm)) {
			sets_.Add(rm);
			sebs_.Add(rm.seb);
			rm.seb = (Seb[])rm.seb.Clone();
		}
		Seb s = new Seb(frames);
		s.manager_ = rm;
		rm.seb[i] = s;
		return s;
	}

	// n frames, frame f one sprite on image 0 at source u = f * 8.
	static int[][][] Frames(int n)
	{
		int[][][] f = new int[n][][];
		for (int i = 0; i < n; i++) {
			f[i] = new int[][] { S(0, i * 8, 0, 8, 8, 0, 0) };
		}
		return f;
	}

	// A character of the given type, head and render entries ({type, id} each, by render type).
	Character Chara(int index, int type, int head, int body1, params int[][][] render)
	{
		Character c = new Character(("90\t0\tx\t" + type + "\t0\t1\t" + head + "\t-1,-1,-1,-1\t-1," + body1 + ",-1,-1,-1\t0\t0\t1,1,1,1,1\t10\t-1\t0,0,0,-1").Split('\t'));
		c.NewGame();
		c.renderInfo_ = new int[8][];
		c.renderId_ = new int[8][];
		for (int i = 0; i < 8; i++) {
			int[][] e = i < render.Length && render[i] != null ? render[i] : new int[0][];
			c.renderInfo_[i] = new int[e.Length];
			c.renderId_[i] = new int[e.Length];
			for (int j = 0; j < e.Length; j++) {
				c.renderInfo_[i][j] = e[j][0] << 24 | e[j][1] << 8;
				c.renderId_[i][j] = -1;
			}
		}
		ad.characters_[index] = c;
		return c;
	}

	// The recorded calls starting with prefix (drawn in colour c if given), without their state.
	List<string> L(string prefix = "Draw", int c = 0)
	{
		List<string> r = new List<string>();
		foreach (string s in g.calls_) {
			if (s.StartsWith(prefix) && (c == 0 || s.Contains("c=" + c.ToString("X8")))) {
				r.Add(s.Substring(0, s.IndexOf(" | ")));
			}
		}
		return r;
	}

	[Fact]
	public void DrawHumanCarryingItems()
	{
		Chara(0, 0, -1, 0);
		// Body 16 (carry set, direction 3): back, the marker, front.
		Put(ad.resBody_, 16, new int[][] { S(10, 0, 0, 32, 48, -16, -40), new int[] { 0, -10, 0, 0, 0, 0, 0, 0, 0, 0 }, S(11, 32, 0, 32, 48, -16, -40) });
		Put(ad.resGame_, 16, new int[][] { S(0, 16, 0, 8, 8, 0, 0) });
		Put(ad.resGame_, 17, new int[][] { S(1, 0, 0, 8, 8, 0, 0) });
		Human h = new Human(0, 0);
		h.pickItemNum_ = 2;
		h.pickItem_ = new int[][] { new int[] { 1, 1 }, new int[] { 3, 1 } };
		ad.DrawHuman(g, 100, 100, 16, 0, h);
		// Wood (icon 17) sits left at y 100, iron (icon 16) right at y 98 and is drawn first.
		Assert.Equal(new[] { "DrawImage body10,84,60,0,0,32,48", "DrawImage game0,112,98,16,0,8,8", "DrawImage game1,108,100,0,0,8,8", "DrawImage body11,84,60,32,0,32,48" }, L());
	}

	[Fact]
	public void DrawFighterWithFlagAndBack()
	{
		Chara(0, 0, 5, 0, null, null, null, new[] { new[] { 100, 0 } });
		Put(ad.resBody_, 0, new int[][] { S(100, 70, 40, 32, 32, -10, -20, 1), S(0, 0, 0, 32, 32, -16, -48) });
		int[][][] flag = Frames(10);
		flag[9] = new int[][] { S(0, 20, 0, 24, 24, 3, 4) };
		Put(ad.resFlag_, 0, flag);
		int[][][] back = Frames(10);
		back[9] = new int[][] { S(0, 40, 32, 24, 24, 1, 2) };
		Put(ad.resBattle_, 20, back);
		Put(ad.resBattle_, 21, Frames(3)[0], Frames(3)[1], new int[][] { S(1, 0, 0, 0, 0, 0, 0) });
		Fighter f = new Fighter(0);
		f.dir_ = 1;
		f.flagNo_ = 2;
		f.back_ = 2;
		f.scripts_.AddElement(new int[] { 15, 1 });
		ad.DrawHuman(g, 100, 100, 0, 0, f);
		// Cell 9 of the mirrored sheets (u + 64), then the head turned to direction 2 (v 64).
		Assert.Equal(new[] { "DrawImage flag2,23,44,84,0,24,24", "DrawImage battle1,21,42,104,32,24,24", "DrawImage head5,84,52,0,64,32,32" }, L());
		Assert.Contains("SetFlipMode 1", L("SetFlip"));
	}

	[Fact]
	public void DrawHumanWithPetOfType3()
	{
		Chara(0, 0, -1, 0);
		Chara(1, 3, -1, 4, new[] { new[] { 1, 3 } }, null, null, null, new[] { new[] { 100, 0 }, new[] { 2, 7 } }, null, null, new[] { new[] { 0, 9 } });
		Put(ad.resBody_, 0, new int[][] { S(200, 0, 0, 8, 8, 0, 0) });
		// Sheet 1 becomes 2 for type 3: its own body (200), a head row (0) and a weapon row (35).
		Put(ad.resBody_, 2, new int[][] { S(200, 0, 0, 40, 30, -20, -30), S(0, 0, 0, 32, 32, -16, -50), S(35, 8, 8, 16, 16, 0, -10) });
		ad.DrawHuman(g, 100, 100, 0, 0, 0, 0, -1, -1, new int[] { 50, 60, 1, 0, 1 });
		Assert.Equal(new[] { "DrawImage action1.3,34,10,0,0,32,32", "DrawImage body54,30,30,0,0,40,30", "DrawImage action2.7,30,30,0,0,40,30", "DrawImage action0.9,50,50,8,8,16,16" }, L());
		g.calls_.Clear();
		// A pet that is not of type 3 is left out.
		Chara(1, 0, -1, 4);
		ad.DrawHuman(g, 100, 100, 0, 0, 0, 0, -1, -1, new int[] { 50, 60, 1, 0, 1 });
		Assert.Empty(L());
	}

	[Fact]
	public void DrawResidentWrapsFramesAndFlips()
	{
		Put(ad.resResident_, 2, Frames(1)[0], new int[][] { S(0, 0, 0, 16, 16, 1, 2), S(-1, 0, 0, 0, 0, 0, 0), S(3, 16, 0, 16, 16, 3, 4, 1, 1) }, Frames(1)[0]);
		ad.DrawResident(g, 10, 20, 2, 4, 7);
		Assert.Equal(new[] { "DrawImage resident7,11,22,0,0,16,16 | c=FF000000 clip=- f=0 m=0,255,0", "SetFlipMode 3 | c=FF000000 clip=- f=3 m=0,255,0",
			"DrawImage resident3,13,24,16,0,16,16 | c=FF000000 clip=- f=3 m=0,255,0", "SetFlipMode 0 | c=FF000000 clip=- f=0 m=0,255,0" }, g.calls_);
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
		c.motionType_ = 5;
		Assert.Equal(new[] { 43, 28 }, new[] { ad.GetEquipSeb(c, 27), ad.GetEquipSeb(c, 28) });
		c.motionType_ = 0;
		ad.motionSetData_[0] = new MotionSetData(new[] { "0", "1", "4,10,11,12&3@2,5,6" });
		ad.motionSetData_[1] = new MotionSetData(new[] { "1", "0", "4,10,11,12@2,5,6" });
		Assert.Same(ad.motionSetData_[0].motions_[0][1], ad.GetMotion(c, 0, true));
		Assert.Equal(new[] { 12, 10, 12, 6, 10, 0 }, new[] { ad.GetBodyFrame(c, 0, 9, false, 0), ad.GetBodyFrame(c, 0, 13, false, 0), ad.GetBodyFrame(c, 1, 13, false, 0),
			ad.GetBodyFrame(c, 0, 3, true, 0), ad.GetBodyFrame(c, 0, 9, false, 0, 3), ad.GetBodyFrame(c, 0, 9, false, 1) });
	}
	[Fact]
	public void ZsortQuickAndBubble()
	{
		ad.ClearZSortObjects(1);
		for (int i = 0; i < 150; i++) {
			ad.InsertGameObject(1, 4, i, i * 37 % 50, 0, 0, 0, 0);
		}
		ad.Zsort(1);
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
		ad.Zsort(1, false);
		Assert.Equal("1,3,2,0", string.Join(",", ad.gameObjects_[1][0][1], ad.gameObjects_[1][1][1], ad.gameObjects_[1][2][1], ad.gameObjects_[1][3][1]));
	}

	[Fact]
	public void DrawZSortObjectsByTypeWithAlphaAndAdditive()
	{
		ad.save_.ints[2] = 1;
		Chara(0, 0, -1, 0);
		Put(ad.resBody_, 0, new int[][] { S(10, 0, 0, 8, 8, 0, 0) });
		Put(ad.resCom_, 40, new int[][] { S(0, 0, 0, 8, 8, 1, 1) });
		Put(ad.resCom_, 47, Frames(10));
		Put(ad.resGame_, 41, new int[][] { S(1, 0, 0, 8, 8, 1, 1) });
		int[][] four = { S(0, 0, 0, 4, 4, 0, 0), S(0, 4, 0, 4, 4, 0, 0), S(0, 8, 0, 4, 4, 0, 0), S(0, 12, 0, 4, 4, 0, 0) };
		Put(ad.resChip_[1], 5, four);
		Put(ad.resGadget_, 3, four);
		ad.frmAction_.pop_.AddElement(new Fighter(0));
		ad.ClearZSortObjects(1);
		ad.InsertGameObject(1, Map.OBJ_COMMON_SEB, 0, 1, 40, 0, 10, 10, 0, -1, 128);
		ad.InsertGameObject(1, Map.OBJ_GAME_SEB, 0, 2, 41, 0, 10, 10, 0, -1, 1128);
		ad.InsertGameObject(1, Map.OBJ_BATTLE_NUM, 0, 3, 47, 12, 10, 10, 0, -1, 100);
		ad.InsertGameObject(1, Map.OBJ_CHIP, -1, 4, 1005, 0, 0, 0, 0, 1 << 16 | 3);
		ad.InsertGameObject(1, Map.OBJ_GADGET_SEB, 0, 5, 3, 0, 0, 0, 0, 2 << 16 | 1);
		ad.InsertGameObject(1, Map.OBJ_BOMB_COVER_SEB, 0, 6, 0, 5, 0, 30, Graphics.GetColorOfRGB(0, 255, 0));
		ad.InsertGameObject(1, Map.OBJ_RECT, 0, 7, Graphics.GetColorOfRGB(0, 0, 255), 1, 5 << 16 | 10, 6 << 16 | 20);
		ad.InsertGameObject(1, Map.OBJ_EFE_TIMEZONE, 0, 8, 41, 0, 10, 10, 0, 20 << 16 | 100);
		ad.InsertGameObject(1, Map.OBJ_EFE_LIGHT, 0, 9, 0, 0, 50, 50, 0, Map.OBJ_EFE_LIGHT_TYPE_BONFIRE);
		ad.InsertGameObject(1, Map.OBJ_HUMAN2, 1000, 10, 0, 0, 7, 7);
		ad.InsertGameObject(1, Map.OBJ_WORLD_SEB, 0, 11, 0, 0, 0, 0);
		ad.DrawZSortObjects(g, 1, ~(1 << Map.OBJ_WORLD_SEB));
		ad.frmAction_.pop_.RemoveAllElements();
		Assert.Equal(new[] { "SetRenderMode 0,128,0", "SetDepth 1", "DrawImage com0,11,11,0,0,8,8", "SetRenderMode 0,255,0",
			"SetRenderMode 1,128,127", "SetDepth 2", "DrawImage game1,11,11,0,0,8,8", "SetRenderMode 0,255,0",
			"SetRenderMode 1,100,155", "SetDepth 3", "DrawImage com0,2,10,8,0,8,8", "DrawImage com0,10,10,16,0,8,8", "SetRenderMode 0,255,0",
			"SetDepth 4", "DrawImage chip1.0,0,0,4,0,4,4", "DrawImage chip1.0,0,0,8,0,4,4",
			"SetDepth 5", "DrawImage gadget0,0,0,4,0,4,4", "DrawImage gadget0,0,0,8,0,4,4",
			"SetDepth 6", "SetColor FF00FF00", "DrawLine 30,15,60,30,1", "DrawLine 30,60,0,45,1",
			"SetDepth 7", "SetColor FF0000FF", "FillTriangle 5,26,15,6,15,26",
			"SetDepth 8", "ClipRect 20,0,100,1024", "DrawImage game1,11,11,0,0,8,8", "PopClip",
			"SetDepth 9", "SetRenderMode 1,255,255", "SetColor FF403020", "FillArc 42,42,16,16,0,360", "SetColor FF282018", "FillArc 36,36,28,28,0,360",
			"SetColor FF140C08", "FillArc 0,0,100,100,0,360", "SetRenderMode 0,255,0",
			"SetDepth 10", "DrawImage body10,7,7,0,0,8,8", "SetDepthFront" }, L(""));
		Assert.Contains("DrawImage game1,11,11,0,0,8,8 | c=FF0000FF clip=20,0,100,1024 f=0 m=0,255,0", g.calls_);
		// Under a blend of the caller's own, objects with alpha are left out.
		g.calls_.Clear();
		g.PushRenderMode(Graphics.ADDITIVE_MODE, 128, 127);
		ad.DrawZSortObjects(g, 1, 1 << Map.OBJ_COMMON_SEB | 1 << Map.OBJ_RECT);
		Assert.Equal(new[] { "FillTriangle 5,26,15,6,15,26" }, L("Fill"));
		Assert.Empty(L("DrawImage"));
		// No light with effects off; a sprite drawn mirrored and turned.
		g.calls_.Clear();
		ad.save_.ints[2] = 0;
		ad.DrawLight(g, 0, 0, 0, 0, Map.OBJ_EFE_LIGHT_TYPE_BONFIRE);
		ad.DrawSebImage(g, 5, 5, S(2, 1, 2, 3, 4, 10, 20, 0, 1), ad.resGame_.img[1]);
		Assert.Equal(new[] { "SetFlipMode 2", "DrawImage game1,15,25,1,2,3,4", "SetFlipMode 0" }, L(""));
	}

	string Z(int zlist)
	{
		List<string> r = new List<string>();
		for (int i = 0; i < ad.gameObjectSize_[zlist]; i++) {
			int[] o = ad.gameObjects_[zlist][i];
			r.Add(o[0] + ":" + o[3] + ":" + o[4] + ":" + o[5] + "," + o[6] + ":" + o[2]);
		}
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
		Assert.Equal("3:51:0:15,26:5000 3:36:0:45,41:4000 3:20:0:15,26:4800 3:7:0:15,26:5000 4:5:0:15,36:3700", Z(0));
		ad.ClearZSortObjects(0);
		ad.DrawEffect3D(5, 6, new[] { 0, 0, 240, 240 }, true);
		Assert.Equal("3:29:0:15,26:2010 4:60:0:15,26:2010", Z(0));
		ad.ClearZSortObjects(0);
		ad.DrawEffect3D(5, 6, new[] { 500, 500, 10, 10 });
		Assert.Equal("", Z(0));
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
		Put(ad.resChip_[1], 5, new int[][] { S(0, 0, 0, 60, 40, -20, -30), S(1, 60, 0, 20, 20, 50, -10), S(0, 0, 40, 30, 10, 0, 0) });
		// Layers {first << 16 | end, depth}: layer 0 at depth 0, layer 1 at 10, layer 2 at 5.
		ChipModel m = new ChipModel(new[] { "90", "3", "0", "2", "1", "1005", "0", "1,0&65538,10&131075,5" });
		ad.DrawChipModel(g, m, 100, 50, false, true);
		Assert.Equal(new[] { "DrawImage chip1.0,80,39,0,0,60,40", "DrawImage chip1.0,100,69,0,40,30,10", "DrawImage chip1.1,150,59,60,0,20,20" }, L());
		Assert.Equal(new[] { 90, 51 }, ad.GetDrawChipModelPosition(100, 50, 60, 30, m, 0));
		Assert.Null(ad.ConvertRotateModel(null));
		Assert.Same(m, ad.ConvertRotateModel(m));
	}
	[Fact]
	public void DrawCommandAndSelectInAllForms()
	{
		Put(ad.resCom_, 10, Frames(4));
		FormManager.GetInstance().AddForm(top_);
		string st = " clip=- f=0 m=0,255,0";
		Assert.Equal(new[] { 30, 38, 40, 16 }, ad.DrawCommand(g, "Go", 50, 40, Graphics.HCENTER, true, 4, true, top_, 5));
		Assert.Equal(new[] { "FillRect 34,39,32,14 | c=" + AppData.COLOR_COMMAND_BG.ToString("X8") + st, "DrawString Go,38,40 | c=" + AppData.COLOR_COMMAND_TEXT.ToString("X8") + st,
			"DrawImage com0,73,46,8,0,8,8 | c=" + AppData.COLOR_COMMAND_TEXT.ToString("X8") + st }, g.calls_.FindAll(l => !l.StartsWith("Set")));
		Assert.Equal(new[] { 30, 38, 40, 16 }, ad.DrawCommand((TextFormat)null, g, "Go", 50, 40, Graphics.HCENTER, true, 4, true, top_, 5));
		Assert.Equal(new[] { 30, 38, 40, 16 }, ad.DrawCommand(g, "Go", 50, 40, Graphics.HCENTER, true, 4, true, top_, 5, 0));
		// Grey text stays grey when selected; the shadow goes first, one pixel down and right.
		g.calls_.Clear();
		g.SetColor(128, 128, 128);
		Assert.Equal(new[] { 34, 39, 32, 14 }, ad.DrawSelect(g, "Go", 50, 40, Graphics.HCENTER, true, 4, false, top_, 5, true));
		Assert.Equal(new[] { "DrawString Go,39,41", "DrawString Go,38,40" }, L("DrawString"));
		Assert.Equal("DrawString Go,38,40 | c=FF808080" + st, g.calls_[g.calls_.Count - 1]);
		Assert.Equal(new[] { 34, 39, 32, 14 }, ad.DrawSelect(g, "Go", 50, 40, 2, true, 4, true, top_, 5));
		Assert.Equal(new[] { 34, 39, 32, 14 }, ad.DrawSelect(g, "Go", 50, 40, 2, true, 4, true, top_, 5, 0));
		// A form that is not on top gets neither highlight nor pointer.
		g.calls_.Clear();
		FormBase f = new FormBase();
		ad.DrawCommand(g, "Go", 50, 40, 0, true, 4, true, f, 5);
		ad.DrawSelect(g, "Go", 50, 40, 0, true, 4, true, f, 5);
		Assert.Equal(new[] { "DrawString Go,50,40", "DrawString Go,50,40" }, L());
		Assert.Equal(new[] { true, false, false }, new[] { ad.IsTopForm(top_), ad.IsTopForm(f), ad.IsTopForm(null) });
		// The boxed forms lay the text out in the given width.
		g = new Graphics();
		Assert.Equal(new[] { 10, 19, 80, 14 }, ad.DrawCommand(g, "Go", 10, 20, 80, 0, true, true, top_, 2));
		Assert.Equal(new[] { 10, 20, 80, 12 }, ad.DrawSelect(g, "Go", 10, 20, 80, 68, false, false, top_, 0));
		Assert.Equal(new[] { 10, 20, 80, 12 }, ad.DrawSelect(g, "Go", 10, 20, 80, 0, true, false, top_, 0, true));
		Assert.Equal(new[] { "FillRect 10,19,80,14", "TextLayout Go 10,20,80,12,12,FFFFFFFF,32", "DrawImage com0,97,26,16,0,8,8", "TextLayout Go 10,20,80,12,12,FFFFFFFF,68",
			"FillRect 10,19,80,14", "TextLayout Go 10,20,80,12,12," + AppData.COLOR_SELECT_TEXT.ToString("X8") + ",32" }, g.calls_.ConvertAll(l => l.Substring(0, l.IndexOf(" | "))).FindAll(l => !l.StartsWith("Set")));
	}

	[Fact]
	public void DrawWindowBoxAndShapes()
	{
		Put(ad.resCom_, 57, new int[][][] { new int[][] { S(0, 0, 0, 10, 18, 0, 0) } });
		ad.DrawWindow(g, 100, 60, 0, "Shop");
		Assert.Equal(new[] { "SetColor FF2A282E", "FillRect 69,88,102,20", "SetColor FFEFE7D2", "FillRect 70,89,100,19", "DrawScaledImage com0,71,90,98,18,0,0,10,18",
			"SetColor FFF6FFF2", "DrawString Shop,120,92,2", "SetColor FF2A282E", "DrawRect 69,108,101,42", "SetColor FFD1DA97", "FillRect 70,108,100,42",
			"SetColor FF9AA354", "DrawRect 70,108,99,41" }, L(""));
		g.calls_.Clear();
		Put(ad.resCom_, AppData.RESCOM_SEB_WNDCORNER, Frames(8));
		ad.DrawBox(g, 10, 20, 50, 60, 4);
		ad.DrawBox(g, 0, 0, 6, 20);
		Assert.Equal(new[] { "DrawRect2 10,20,40,40", "DrawRect2 11,21,38,38", "DrawRect2 12,22,36,36", "DrawImage com0,10,20,32,0,8,8", "DrawImage com0,50,20,40,0,8,8",
			"DrawImage com0,50,60,48,0,8,8", "DrawImage com0,10,60,56,0,8,8" }, L());
		g.calls_.Clear();
		ad.DrawFillArcRect(g, 0, 0, 40, 20, 5, 1, 2, 3, 4, 5, 6);
		ad.DrawFillArcRect(g, 0, 0, 40, 20, 5, 7, 8);
		Assert.Equal(new[] { "SetColor FF010203", "SetColor FF040506", "SetColor 00000007", "SetColor 00000008" }, L("SetColor"));
		Assert.Equal(new[] { 10, 8, 8, 8 }, new[] { L("FillRect").Count, L("FillArc").Count, L("DrawLine").Count, L("DrawArc").Count });
		Assert.Equal(new[] { "FillRect 1,6,5,8", "FillArc 29,9,10,10,270,90", "DrawLine 39,5,39,14,1", "DrawArc 0,9,10,10,180,90,1" },
			new[] { L("FillRect")[0], L("FillArc")[3], L("DrawLine")[1], L("DrawArc")[1] });
		g.calls_.Clear();
		ad.Draw3DBox(g, 0, 0, 10, 8, new[] { new[] { 1, 1, 1 }, new[] { 2, 2, 2 }, new[] { 3, 3, 3 }, new[] { 4, 4, 4 } });
		Assert.Equal(new[] { "DrawRect 0,0,9,7", "DrawLine 1,1,8,1,1", "DrawLine 1,2,1,5,1", "DrawLine 1,6,8,6,1", "DrawLine 8,2,8,5,1" }, L());
		Assert.Equal(new[] { "FillRect 2,2,6,4" }, L("Fill", Graphics.GetColorOfRGB(2, 2, 2)));
	}

	[Fact]
	public void DrawSebVariants()
	{
		Image[] img = ad.resGame_.img;
		Seb a = Put(ad.resGame_, 40, new int[][] { S(0, 0, 0, 20, 10, 1, 2), S(-1, 0, 0, 0, 0, 0, 0) });
		Assert.Equal(new[] { 1, 2, 10, 10 }, ad.DrawSeb(g, 0, 0, a, img, 0, 500, 1000));
		Assert.Equal(new[] { 1, 2, 40, 10 }, ad.DrawSeb(g, 0, 0, a, img, 0, 1000, 1000, 40));
		Assert.Equal(new[] { 1, 2, 20, 10 }, ad.DrawSeb(null, 0, 0, a, img, 0, 1000, 1000));
		Assert.Equal(new[] { 3, 4, 0, 0 }, ad.DrawSeb(g, 3, 4, a, img, 0, 0, 1000));
		Put(ad.resGame_, 41, new int[][] { S(0, 0, 0, 20, 10, 1, 2) });
		Seb b = ad.resGame_.seb[41];
		ad.DrawSebU(g, 0, 0, b, img, 0, 2);
		ad.DrawSebU(g, 0, 0, b, img, 0, 20);
		ad.DrawSebU(g, 0, 0, b, img, 0, 0, 1);
		ad.DrawSebV(g, 0, 0, b, img, 0, 3);
		ad.DrawSeb(g, 0, 0, a, img[1], 0);
		ad.DrawSebReverse(g, 100, 0, a, 0, img);
		ad.DrawSebScale(g, 0, 0, a, 0, 30, -1);
		ad.DrawSebScale(g, 0, 0, 30, -1, a, 0, 5, -1, 8, -1);
		ad.DrawSebRepeat(g, 0, 0, a, 0, 50, -1);
		Assert.Equal(new[] { "DrawImage game0,1,2,0,0,10,10", "DrawScaledImage game0,1,2,40,10,0,0,20,10", "DrawImage game0,1,2,40,0,20,10", "DrawImage game0,1,2,0,0,20,10",
			"DrawImage game0,1,2,20,0,20,10", "DrawImage game0,1,2,0,30,20,10", "DrawImage game1,1,2,0,0,20,10", "DrawImage game0,79,2,0,0,20,10",
			"DrawScaledImage game0,1,2,30,10,0,0,20,10", "DrawScaledImage game0,1,2,30,10,5,0,8,10", "ClipRect 0,0,50,10", "DrawImage game0,1,2,0,0,20,10",
			"DrawImage game0,21,2,0,0,20,10", "DrawImage game0,41,2,0,0,20,10", "PopClip" }, g.calls_.ConvertAll(l => l.Substring(0, l.IndexOf(" | "))));
		Assert.Equal(new[] { 11, 22, 20, 10 }, ad.GetBRectSeb(a, 10, 20, 0));
	}
	[Fact]
	public void ScrollsGaugesAndMeters()
	{
		int[][][] sc = Frames(6);
		sc[2] = new int[][] { S(0, 16, 0, 8, 40, 0, 0) };
		Put(ad.resCom_, 52, sc);
		ad.DrawVerticalScroll(g, 0, 0, 8, 104, 45, 99, 10);
		// Track pieces of 40 px cut to what is left; the thumb (10 px) sits 45 px down.
		Assert.Equal(new[] { "DrawImage com0,0,0,0,0,8,8", "DrawImage com0,0,102,8,0,8,8", "DrawImage com0,0,2,16,0,8,40", "DrawImage com0,0,42,16,0,8,40", "DrawImage com0,0,82,16,0,8,20",
			"DrawImage com0,-1,45,24,0,8,8", "DrawImage com0,-1,57,32,0,8,8", "DrawImage com0,-1,47,40,0,8,8", "DrawImage com0,-1,55,40,0,8,2" }, L());
		g.calls_.Clear();
		ad.DrawHorizontallScroll(g, 0, 0, 100, 6, 30, 99, 20);
		Assert.Equal(new[] { "FillRect 30,0,20,6" }, L("Fill", Graphics.GetColorOfRGB(13, 161, 225)));
		Assert.Contains("FillRect 49,5,1,1", L("Fill"));
		g.calls_.Clear();
		Put(ad.resCom_, 49, Frames(6));
		Put(ad.resCom_, 54, Frames(4));
		Put(ad.resCom_, AppData.RESCOM_SEB_LIFE_GAUGE, Frames(4));
		ad.DrawRankingGauge(g, 0, 0, 104, 3, 10, 1);
		ad.DrawSoldierGauge(g, 0, 0, -104, 3, 10);
		ad.DrawSoldierGauge(g, 0, 0, 104, 3, 10, true);
		ad.DrawSoldierGauge(g, 0, 0, 104, 3, 10, false);
		ad.DrawLifegGauge(g, 0, 0, 24, 5, 10);
		ad.DrawRankingGauge(g, 0, 0, 14, 5, 0, 0);
		int[][][] gf = { new int[][] { S(0, 0, 0, 4, 8, 0, 0) }, new int[][] { S(0, 4, 0, 6, 8, 0, 0) }, new int[][] { S(0, 10, 0, 8, 8, 0, 0) }, new int[][] { S(0, 18, 0, 8, 8, 0, 0) } };
		ad.DrawGauge(g, 0, 0, 40, 1, 2, Put(ad.resCom_, 53, gf));
		Assert.Equal(new[] { "DrawImage com0,0,0,0,0,8,8", "DrawImage com0,102,0,8,0,8,8", "DrawScaledImage com0,2,0,100,8,16,0,8,8", "DrawScaledImage com0,2,1,30,8,32,0,8,8",
			"DrawImage com0,0,0,0,0,8,8", "DrawImage com0,102,0,8,0,8,8", "DrawScaledImage com0,2,0,100,8,16,0,8,8", "DrawScaledImage com0,72,2,30,8,24,0,8,8",
			"DrawImage com0,0,0,0,0,8,8", "DrawImage com0,102,0,8,0,8,8", "DrawScaledImage com0,2,0,100,8,16,0,8,8", "DrawScaledImage com0,2,2,30,8,24,0,8,8",
			"DrawImage com0,0,0,0,0,8,8", "DrawImage com0,22,0,8,0,8,8", "DrawScaledImage com0,2,0,20,8,16,0,8,8", "DrawScaledImage com0,2,1,10,8,24,0,8,8",
			"DrawImage com0,0,0,0,0,8,8", "DrawImage com0,12,0,8,0,8,8", "DrawScaledImage com0,2,0,10,8,16,0,8,8", "DrawScaledImage com0,2,1,10,8,24,0,8,8",
			"DrawImage com0,0,0,0,0,4,8", "DrawImage com0,34,0,4,0,6,8", "DrawScaledImage com0,4,0,30,8,10,0,8,8", "DrawScaledImage com0,4,1,15,8,18,0,8,8" }, L());
		g.calls_.Clear();
		int green = Graphics.GetColorOfRGB(0x40, 0xff, 0x80);
		ad.DrawMeter(g, 10, 20, 35, 100, 10, false, Graphics.RIGHT);
		Assert.Equal(new[] { "FillRect -13,20,23,8", "FillRect -12,21,21,6" }, L("Fill").GetRange(0, 2));
		Assert.Equal(new[] { "FillRect -11,22,1,4", "FillRect -9,22,1,4", "FillRect -7,22,1,4", "FillRect -5,24,1,2" }, L("Fill", green));
		g.calls_.Clear();
		ad.DrawMeter(g, 0, 0, 5, 10, 5, true, 0, 8);
		Assert.Equal(new[] { "FillRect 10,1,1,2", "FillRect 8,1,1,2", "FillRect 6,2,1,1" }, L("Fill", green));
	}

	[Fact]
	public void NumbersAndIcons()
	{
		Put(ad.resCom_, 47, Frames(46));
		Put(ad.resCom_, AppData.RESCOM_SEB_NUM26, new int[][] { S(1, 0, 0, 8, 8, 0, 0) }, new int[][] { S(1, 8, 0, 8, 8, 0, 0) });
		Put(ad.resCom_, 20, Frames(4));
		ad.DrawNumImage(g, 47, "1", -20, "", 100, 50, 1, Graphics.RIGHT | Graphics.BOTTOM);
		Assert.Equal(24, ad.DrawNumImage(g, 47, "3 1", 0, 0));
		Assert.Equal(18, ad.DrawNumImage(g, 47, "12", 10, 10, 2, Graphics.HCENTER | Graphics.VCENTER));
		ad.DrawForceNum(g, 909, 50, 0);
		ad.DrawForceNum(g, 1000, 50, 0);
		ad.DrawIcon(g, 5, 6, 3);
		Assert.Equal(new[] { "DrawImage com0,65,42,8,0,8,8", "DrawImage com0,74,42,360,0,8,8", "DrawImage com0,83,42,16,0,8,8", "DrawImage com0,92,42,0,0,8,8",
			"DrawImage com0,0,0,24,0,8,8", "DrawImage com0,16,0,8,0,8,8", "DrawImage com0,1,6,8,0,8,8", "DrawImage com0,11,6,16,0,8,8",
			"DrawImage com0,38,0,72,0,8,8", "DrawImage com0,46,0,0,0,8,8", "DrawImage com0,54,0,72,0,8,8",
			"DrawImage com1,34,0,8,0,8,8", "DrawImage com1,42,0,0,0,8,8", "DrawImage com1,50,0,0,0,8,8", "DrawImage com1,58,0,0,0,8,8", "DrawImage com0,5,6,24,0,8,8" }, L());
	}

	[Fact]
	public void DrawOutlineInAllForms()
	{
		Image[] img = ad.resGame_.img;
		Seb a = Put(ad.resGame_, 40, new int[][] { S(0, 0, 0, 10, 10, -5, -5) });
		Seb b = Put(ad.resGame_, 41, new int[][] { S(1, 0, 0, 4, 4, 0, 0) });
		ad.imgOutline1_ = null;
		ad.DrawOutline(g, 100, 100, a, img, 0, 2, Graphics.GetColorOfRGB(255, 0, 0));
		Assert.Equal(new[] { "DrawImage image14x14,93,93,0,0,14,14" }, L());
		// The silhouette at the eight neighbours, then the sprite over the colour at the centre.
		List<string> o1 = ad.graOutline1_.calls_, o2 = ad.graOutline2_.calls_;
		Assert.Equal(8, o1.FindAll(l => l.StartsWith("DrawImage game0,")).Count);
		Assert.StartsWith("DrawImage game0,4,4,0,0,10,10 | c=FFFFFFFF clip=- f=0 m=0,0,0", o1[o1.Count - 2]);
		Assert.StartsWith("DrawImage image14x14,0,0,0,0,14,14 | c=FFFF0000 clip=- f=0 m=2,255,255", o2[3]);
		Assert.StartsWith("DrawImage game0,2,2,0,0,10,10", o2[5]);
		Assert.True(ad.imgOutline2_.transparent_);
		// Two parts: the buffers grow to the union of both, each part keeps its offset.
		g.calls_.Clear();
		ad.DrawOutline(g, 100, 100, new[] { a, b }, new[] { img, img }, new[] { 0, 0 }, new[] { new[] { 0, 0 }, new[] { 10, 0 } }, 1, 0);
		Assert.Equal(new[] { "DrawImage image21x12,94,94,0,0,21,12" }, L());
		Assert.Contains(ad.graOutline2_.calls_, l => l.StartsWith("DrawImage game1,16,6,0,0,4,4"));
		Assert.StartsWith("Dispose False", o1[o1.Count - 1]);
		g.calls_.Clear();
		ad.DrawOutline(g, 100, 100, img[1], 1, 2, 10, 10, 2, 0);
		Assert.Equal(new[] { "DrawImage image14x14,98,98" }, L());
	}

	[Fact]
	public void BalloonsAndSoftLabels()
	{
		Put(ad.resCom_, 58, Frames(2));
		Put(ad.resCom_, 14, Frames(15));
		int[][][] w = Frames(4);
		w[2] = new int[][] { S(0, 16, 0, 10, 8, 0, 0) };
		Put(ad.resCom_, 13, w);
		ad.DrawFukidashi(g, 50, 60, 9, 1);
		ad.DrawFukidashi(g, 50, 60, 10, 1);
		ad.DrawFukidashi(g, 50, 60, 15, 0);
		ad.DrawFukidashiOrigin(g, 50, 60, 2, 5);
		Assert.Equal(new[] { "Balloon 体力 50,59,FF0C45FB,FFFFFFFF", "DrawImage com0,50,59,0,0,8,8", "SetColor FF000000", "Balloon 体力 50,61,FF0C45FB,FFFF3838",
			"DrawImage com0,50,61,8,0,8,8", "SetColor FF000000", "DrawImage com0,50,59,16,0,8,8" }, L(""));
		Assert.Equal(new[] { 59, 60, 58, 60, 60 }, new[] { ad.GetFukidashiY(60, 0, 4), ad.GetFukidashiY(60, 0, 16), ad.GetFukidashiY(60, 5, 10), ad.GetFukidashiY(60, 3, 9), ad.GetFukidashiY(60, 99, 9) });
		Assert.Equal(new[] { false, true, true }, new[] { ad.CheckFukidashiPriority(-1, 3), ad.CheckFukidashiPriority(3, -1), ad.CheckFukidashiPriority(2, 3) });
		g.calls_.Clear();
		ad.DrawFukidashiWindow(g, 100, 50, 31);
		ad.DrawFukidashiWindow(g, 0, 0, 0, false);
		Assert.Equal(new[] { "DrawImage com0,82,50,0,0,8,8", "DrawImage com0,118,50,8,0,8,8", "DrawImage com0,82,50,16,0,10,8", "DrawImage com0,92,50,16,0,10,8",
			"DrawImage com0,102,50,16,0,10,8", "DrawImage com0,112,50,16,0,6,8", "DrawImage com0,100,50,24,0,8,8", "DrawImage com0,-2,0,0,0,8,8", "DrawImage com0,2,0,8,0,8,8",
			"DrawImage com0,-2,0,16,0,4,8" }, L());
		string[] labels = ad.softLabels_;
		ad.softLabels_ = new[] { "OK", "Back" };
		ad.canvas_.softLabelL_ = "OK";
		ad.canvas_.softLabelR_ = "Back";
		ad.canvas_.keyPulse_ = 2097152;
		bool[] r = { ad.IsPushSoftLabel(0), ad.IsPushSoftLabel(1), false, false, false };
		ad.canvas_.keyPulse_ = 4194304 | 16;
		r[2] = ad.IsPushSoftLabel(0);
		r[3] = ad.IsPushSoftLabel(1);
		r[4] = ad.IsPushSoftLabel(0, 16);
		ad.softLabels_ = labels;
		ad.canvas_.keyPulse_ = 0;
		Assert.Equal(new[] { true, false, false, true, true }, r);
	}
}
