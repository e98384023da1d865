/*
 * Draws one depth-sorted list of drawable objects and provides the number, meter, light and shape
 * drawing, character registration, rectangle, rounding, random and motion-frame helpers that go
 * with it. Each drawable is an int array: slot 0 holds its type, slot 2 the depth key that ZSort
 * orders by in ascending order, slots 5 and 6 the screen position, and slot 9 a blend value where
 * 255 means opaque. Callers sort a list with ZSort and then draw it with DrawZSortObjects, so
 * lower depth keys are drawn first. Several helpers return shared member or static arrays that the
 * next call overwrites, so callers must copy a result they need to keep.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.m3d4.util3d;
using bririlin.unity.m3d4.model3d;
using bririlin.unity.graphics;
using bririlin.unity.file;
using bririlin.unity.math;
using game;
using data;
using form;
using battle;
using bririlin.common.cfg;


namespace main
{
public partial class AppData
{
    /// <summary>
    /// Draws the first gameObjectSize_[zlist] entries of gameObjects_[zlist] in their stored order,
    /// dispatching on the type in slot 0. Before each object it sets the mesh depth from slot 2 and
    /// applies the blend from slot 9. After the last object it returns the depth to the front.
    /// </summary>
    public void DrawZSortObjects(Graphics g, int zlist, int typeBits)
    {
        Human dat;
        // True when the caller has already put the Graphics into a non-default blend. Objects that
        // carry their own blend value are then skipped for this pass, so the two blends are never
        // stacked.
        bool isTransparent = g.GetRenderModeOperator() != 0 || g.GetRenderModeSrcRatio() != 255;
        // The level-of-detail flag is on when there is no save data or when quality slot 2 equals
        // 1.
        bool lodShow = save_ == null || save_.ints[2] == 1;
        
        int size = gameObjectSize_[zlist];
        int[][] objs = gameObjects_[zlist];
        MeshManager mm = g.GetMeshManager();
        for(int i = 0; i < size; i++)
        {
            int[] obj = objs[i];
            // The type is tested as bit 1 << type in typeBits. A caller passing (1 <<
            // Map.OBJ_HUMAN) | (1 << Map.OBJ_CHIP) draws only those two kinds and skips every
            // other entry.
            int type = obj[0];
            
            // 無効なオブジェクトは処理しない
            if(!BitUtil.Check(typeBits, 1 << type))
                continue;
                
            if(obj[9] != 255 && isTransparent)
                continue;

            // 半透明効果
            if(obj[9] != 255)
            {
                // Values from 1000 up select additive blending with weight obj[9] - 1000, clamped
                // to 0..255. For example, 1128 gives source 128 and destination 127, and 1300
                // clamps to source 255 and destination 0.
                if(obj[9] >= 1000)
                {
                    int value = AppData.Clamp(obj[9] - 1000, 0, 255);
                    g.SetRenderMode(Graphics.ADDITIVE_MODE, value, 255 - value);
                }
                else
                {
                    // Below 1000, battle numbers and the disturb effect use additive blending with
                    // obj[9], while every other type uses middle mode with a destination weight of
                    // 0.
                    switch(type)
                    {
                    case Map.OBJ_BATTLE_NUM:
                    case Map.OBJ_WBATTLE_NUM:
                    case Map.OBJ_EFE_DISTURB:
                        g.SetRenderMode(Graphics.ADDITIVE_MODE, obj[9], 255 - obj[9]);
                        break;
                    default:
                        g.SetRenderMode(Graphics.MIDDLE_MODE, obj[9], 0);
                        break;
                    }
                }
            }
                
            // Uses the same slot 2 key that ZSort orders on, so mesh depth and draw order agree.
            mm.SetDepth(obj[2]);
            
            switch(type)
            {
            case Map.OBJ_FUKIDASHI:
                DrawFukidashi(g, obj[5], obj[6], obj[4], obj[8]);
                break;
            case Map.OBJ_HUMAN:
                // Slot 1 indexes allHumans_. A human with hideCount_ above zero is not drawn at
                // all.
                dat = (Human)allHumans_.elementData[obj[1]];
                if(dat.hideCount_ > 0)
                    break;
                MapChip mc = dat.GetMapChip();
                if(save_.ints[2] == 1 && mc.GetModelType() == ChipModel.TYPE_ROAD)
                {
                    // On road tiles at quality 1, a human fades in as it moves away from the tile
                    // anchor offset by (30, 15), with the horizontal gap halved. The cast comes
                    // before the division, so v = 6 gives 1530 / 12 = 127, a half-weight additive
                    // draw. Any v of 12 or more reaches 255 and takes the normal draw.
                    float diffX = (mc.drawX_ + 30 - dat.x_) / 2f;
                    float diffY = mc.drawY_ + 15 - dat.y_;
                    float v = FastMath.Sqrt(diffX * diffX + diffY * diffY);
                    
                    int renderValue = (int)(v * 255) / 12;
                    if(renderValue < 255)
                    {
                        // Push and Pop restore whatever mode was active, so the next object is not
                        // left in this fade.
                        g.PushRenderMode(Graphics.ADDITIVE_MODE, renderValue, 255 - renderValue);
                        DrawHuman(g, obj[5], obj[6], obj[3], obj[4], dat);
                        g.PopRenderMode();
                    }
                    else
                    {
                        DrawHuman(g, obj[5], obj[6], obj[3], obj[4], dat);
                    }
                }
                else
                {
                    DrawHuman(g, obj[5], obj[6], obj[3], obj[4], dat);
                }
                break;
            case Map.OBJ_CHIP:
                // Slot 3 packs bank * 1000 + seb index, so 2015 selects resChip_[2].seb[15]. Slot
                // 1 equal to -1 marks a chip that is not tied to a map cell.
                ResourceManager resChip = resChip_[obj[3] / 1000];
                if(obj[1] == -1)
                {
                    Seb seb = resChip.seb[obj[3] % 1000];
                    // With slot 8 equal to -1, the whole of frame obj[4] is drawn. Otherwise the
                    // high 16 bits give the first layer and the low 16 bits the exclusive end, so
                    // 0x00020005 draws layers 2, 3 and 4.
                    if(obj[8] == -1)
                    {
                        seb.DrawFrame(g, obj[5], obj[6], resChip.img, obj[4]);
                    }
                    else
                    {
                    	int c0 = obj[8] >> 16;
						int c1 = obj[8] & 0xffff;
						for(int c = c0; c < c1; c++)
						{
							seb.DrawFrame(g, obj[5], obj[6], resChip.img, obj[4], c);
						}
                    }
                }
                else
                {
                    // Slot 1 packs type2 * 10000 + chipX * 100 + chipZ, so each coordinate lies in
                    // 0..99. For example, 31204 gives model type 3, chipX 12 and chipZ 4.
                    int type2 = obj[1] / 10000;
                    int chipZ = obj[1] % 10000 % 100;
                    int chipX = obj[1] % 10000 / 100;
                    bool clip = false;
                    if(clip)
                        g.SetImageClip(0, 0, 240, obj[6] + 15);
                        
                    MapChip mapch = map_.mapchips_[chipX][chipZ];
                    ChipModel model = chipModels_[type2];
                    Seb seb = resChip.seb[obj[3] % 1000];
                    if(obj[8] == -1)
                    {
                        if(zlist == Map.ZLIST_WORKSPACE || zlist == Map.ZLIST_GONDOLA || lodShow)
                        {
                            seb.DrawFrame(g, obj[5], obj[6], resChip.img, obj[4]);
                        }
                        else
                        {
                            seb.DrawFrame(g, obj[5], obj[6], resChip.img, obj[4]);
                        }
                    }
                    else
                    {
                    	// Same layer range packing as above: high half is the first layer, low
                    	// half is the exclusive end.
                    	int c0 = obj[8] >> 16;
						int c1 = obj[8] & 0xffff;
						for(int c = c0; c < c1; c++)
						{
							seb.DrawFrame(g, obj[5], obj[6], resChip.img, obj[4], c);
						}
                    }
                    g.ClearImageClip();
                }
                break;
            case Map.OBJ_COMMON_SEB:
                // For common and game sebs, slot 8 is passed straight through as the last
                // DrawFrame argument.
                resCom_.seb[obj[3]].DrawFrame(g, obj[5], obj[6], resCom_.img, obj[4], obj[8]);
                break;
            case Map.OBJ_GAME_SEB:
                resGame_.seb[obj[3]].DrawFrame(g, obj[5], obj[6], resGame_.img, obj[4], obj[8]);
                break;
            case Map.OBJ_CHIP_SEB:
                // Chip sebs push their own middle-mode blend with destination 255 - obj[9] on top
                // of the mode set before the switch, and pop it after drawing.
                if(obj[9] != 255)
                    g.PushRenderMode(Graphics.MIDDLE_MODE, obj[9], 255 - obj[9]);

                resChip_[obj[3] / 1000].seb[obj[3] % 1000].DrawFrame(g, obj[5], obj[6], resChip_[obj[3] / 1000].img, obj[4], obj[8]);
                if(obj[9] != 255)
                    g.PopRenderMode();

                break;
            case Map.OBJ_EFE_LATERAL_POWER:
                // Draws game seb 32 once directly, then again through DrawSeb with obj[4] * 10 and
                // 1000 as arguments.
                resGame_.DrawSeb(g, obj[5], obj[6], 32);
                DrawSeb(g, obj[5], obj[6], resGame_.seb[32], resGame_.img, 1, obj[4] * 10, 1000);
                break;
            case Map.OBJ_EFE_EXCALIBUR:
                // Each sprite of frame obj[4] is drawn with the image index sp[1] plus an
                // alternation term. The counter in save slot 23 divided by 12, modulo 2, switches
                // between sp[1] and sp[1] + 1 every 12 counts: 0..11 adds 0 and 12..23 adds 1.
                // Sprites with a negative image index are skipped.
                foreach(int[] sp in resGame_.seb[31].GetSprites(obj[4]))
                {
                    if(sp[1] < 0)
                        continue;
                    int eimg = sp[1] + (save_.ints[23] / 12 % 2);
                    g.DrawImage(
                        resGame_.img[eimg],
                        obj[5] + sp[6],
                        obj[6] + sp[7],
                        sp[2], sp[3], sp[4], sp[5]
                    );
                }
                break;
            case Map.OBJ_GADGET_SEB:
                // By default every layer from 0 to GetLayersNum() - 1 is drawn. This packing is
                // the reverse of the chip case and its end is inclusive: the low half is the first
                // layer and the high half the last, so 0x00030001 draws layers 1, 2 and 3.
                int layer0 = 0;
                int layer1 = resGadget_.seb[obj[3]].GetLayersNum() - 1;
                if(obj[8] != -1)
                {
                    layer0 = obj[8] & 0xffff;
                    layer1 = (obj[8] >> 16) & 0xffff;
                }
                for(int j = layer0; j <= layer1; j++)
                {
                    resGadget_.DrawSeb(g, obj[5], obj[6], obj[3], obj[4], j);
                }
                break;
            case Map.OBJ_BOMB_COVER_SEB:
                // Draws a diamond outline for one chip. Slot 3 is the slope type; -1 means flat,
                // so cd becomes 0 and the lookup index is clamped to 0. ca holds the altitudes of
                // the top, right, bottom and left corners, each raised by ca[n] * cd pixels.
                int slopeType = obj[3];
                int cd = Map.CHIP_HALF_H;
                if(slopeType == -1)
                    cd = 0;
                int[] ca = Map.SLOPE_ALTITUDE[AppData.ClampMin(slopeType, 0)];
                int x = obj[5];
                int y = obj[6];
                int cw = Map.CHIP_W;
                int ch = Map.CHIP_HALF_H;
                // Flag bits 0 to 3 select the edges top to right, right to bottom, bottom to left
                // and left to top. For example, flags 5 draws only the top-right and bottom-left
                // edges. Slot 7 is the line colour.
                int flags = obj[4];
                g.SetColor(obj[7]);
                if(obj[9] != 255)
                    g.PushRenderMode(Graphics.ADDITIVE_MODE, obj[9], 255 - obj[9]);

                if((flags & (1 << 0)) != 0) g.DrawLine(x +      cw, y       - ca[0] * cd, x + cw * 2, y + ch - ca[1] * cd, 1f);
                if((flags & (1 << 1)) != 0) g.DrawLine(x + cw * 2, y + ch - ca[1] * cd, x +      cw, y + ch * 2 - ca[2] * cd, 1f);
                if((flags & (1 << 2)) != 0) g.DrawLine(x +      cw, y + ch * 2 - ca[2] * cd, x     , y + ch - ca[3] * cd, 1f);
                if((flags & (1 << 3)) != 0) g.DrawLine(x          , y + ch - ca[3] * cd, x +      cw, y       - ca[0] * cd, 1f);
                if(obj[9] != 255)
                    g.PopRenderMode();
                break;
            case Map.OBJ_EQUIP_ACTION_SEB:
                resEquipAction_[0].seb[obj[3]].DrawFrame(g, obj[5], obj[6], resEquipAction_[0].img, obj[4], obj[8]);
                break;
            case Map.OBJ_HUMAN2:
                Fighter fi = null;
                // Slot 1 selects the source list: below 1000 allFighters_, 1000 to 1999 pop_, 3000
                // and above viewFighters2_, and 2000 to 2999 viewFighters_ when it exists. The
                // index is obj[1] % 1000. In the remaining case fi stays null and null is passed
                // to DrawHuman.
                if(obj[1] < 1000)
                {
                    fi = (Fighter)frmAction_.allFighters_.elementData[obj[1]];
                }
                else if(obj[1] < 2000)
                {
                    fi = (Fighter)frmAction_.pop_.elementData[obj[1] % 1000];
                }
                else if(obj[1] >= 3000)
                {
                    fi = (Fighter)viewFighters2_.elementData[obj[1] % 1000];
                }
                else if(viewFighters_ != null)
                {
                    fi = (Fighter)viewFighters_.elementData[obj[1] % 1000];
                }
            
                DrawHuman(g, obj[5], obj[6], obj[3], obj[4], fi);
                break;
            case Map.OBJ_BODY_SEB:
                // Any exception thrown while drawing a body seb is caught and dropped, so the loop
                // goes on with the next object.
                try
                {
                    resBody_.DrawSeb(g, obj[5], obj[6], obj[3], obj[4]);
                }
                catch(Exception)
                {
                }
                break;
            case Map.OBJ_BATTLE_SEB:
                resBattle_.seb[obj[3]].DrawFrame(g, obj[5], obj[6], resBattle_.img, obj[4], obj[8]);
                break;
                
            case Map.OBJ_BATTLE_NUM:
                // Slot 3 is the number seb and slot 4 the value, centred horizontally on slot 5,
                // with no padding.
                DrawNumImage(g, obj[3], obj[4], obj[5], obj[6], 0, Graphics.HCENTER);
                break;                
            case Map.OBJ_EFE_DISTURB:
                // For the disturb effect, slot 8 picks the image from resFlight_.img, and every
                // sprite of frame obj[4] is drawn with it.
                int[][] sps = resFlight_.seb[obj[3]].GetSprites(obj[4]);
                for(int j = 0; j < sps.Length; j++)
                {
                    DrawSebImage(g, obj[5], obj[6], sps[j], resFlight_.img[obj[8]]);
                }
                break;
            case Map.OBJ_EFE_TIMEZONE:
                // Clips to a vertical band whose x comes from the high 16 bits of slot 8 and whose
                // width comes from the low 16 bits, 1024 pixels tall from y 0. PopClip ends the
                // clip after the single frame.
                g.ClipRect((obj[8] >> 16) & 0xffff, 0, obj[8] & 0xffff, 1024, true);
                resGame_.seb[obj[3]].DrawFrame(g, obj[5], obj[6], resGame_.img, obj[4]);
                g.PopClip();
                break;
                
            case Map.OBJ_STGOBJ_SEB:
                resStgObj_.DrawSeb(g, obj[5], obj[6], obj[3], obj[4]);
                break;
                
            case Map.OBJ_RECT:
                short[] parts;
                int x1;
                int y1;
                int w1;
                int h1;
                // Slots 5 and 6 each pack two values read back with BitUtil.Split: x and width,
                // then y and height. Slot 3 is the colour. Slot 4 equal to 0 fills the rectangle,
                // a positive value fills the triangle with its right angle at the bottom right,
                // and a negative value fills the one with its right angle at the bottom left.
                parts = BitUtil.Split(obj[5]);
                x1 = parts[0];
                w1 = parts[1];
                parts = BitUtil.Split(obj[6]);
                y1 = parts[0];
                h1 = parts[1];
            
                g.SetColor(obj[3]);
                if(obj[4] == 0)
                {
                    g.FillRect(x1, y1, w1, h1);
                }
                else if(obj[4] > 0)
                {
                    g.FillTriangle(x1, y1 + h1, x1 + w1, y1, x1 + w1, y1 + h1);
                }
                else if(obj[4] < 0)
                {
                    g.FillTriangle(x1, y1, x1 + w1, y1 + h1, x1, y1 + h1);
                }
                break;

            case Map.OBJ_EFE_LIGHT:
                DrawLight(g, obj[5], obj[6], obj[3], obj[4], obj[8]);
                break;
            
            case Map.OBJ_WORLD_SEB:
                resWorld_.DrawSeb(g, obj[5], obj[6], obj[3], obj[4]);
                break;

            case Map.OBJ_RESIDENT:
                DrawResident(g, obj[5], obj[6], obj[3], obj[4], obj[8]);
                break;
                
            case Map.OBJ_WHUMAN:
                DrawHuman(g, obj[5], obj[6], obj[3], obj[4], obj[8]);
                break;
                
            case Map.OBJ_WBATTLE_NUM:
                DrawNumImage(g, obj[3], obj[4], obj[5], obj[6], 0, Graphics.HCENTER);
                break;
                
            case Map.OBJ_EFW_GAUGE:
                // Slot 1 uses the same chipX * 100 + chipZ packing as map chips to find the
                // building. Power is compared in hundredths: power 3 with decimal 50 against a
                // maximum of 5 draws 350 out of 500. At full power an extra gauge sprite is drawn
                // 2 pixels lower.
                int gaugeZ = obj[1] % 10000 % 100;
                int gaugeX = obj[1] % 10000 / 100;
                Building bui = map_.mapchips_[gaugeX][gaugeZ].GetBuilding();
                Human hu = bui.human_;
                DrawGauge(g, obj[5] - 10, obj[6], 20,  hu.power_ * 100 + hu.powerDecimal_, hu.GetPowerMax() * 100,  resCom_.seb[RESCOM_SEB_LIFE_GAUGE]);
                if(hu.power_ >= hu.GetPowerMax())
                {
                    resCom_.DrawSebAnchor(g, obj[5], obj[6] + 2, 25, RESCOM_SEB_EXP_GAUGE);
                }
                break;
                
            case Map.OBJ_EFD_MINE_FRAME:
                float mx0 = obj[5];
                float my0 = obj[6];
                float ww = 20;
                float hh = 10;
                
                // Offsets are divided by the zoom factor so they keep the same on-screen size. For
                // example, scale 200 gives 2.0, which raises the top by 2.5 and adds a 1-pixel
                // border on each side, giving a 22 by 14.5 rectangle.
                float scale = frmGame_.GetScale() / 100f;
                my0 -= 5 / scale;
                hh += 5 / scale;
                float borderSize = 2 / scale;
                mx0 -= borderSize;
                ww += borderSize * 2;
                my0 -= borderSize;
                hh += borderSize * 2;
                g.SetRenderMode(Graphics.ADDITIVE_MODE, 220, 35);
                g.SetColor(COLOR_SELECT_BG);
                g.FillRoundRect(mx0, my0, ww, hh, 2);
                // The parameterless SetRenderMode resets the additive mode set just above, before
                // the next object is drawn.
                g.SetRenderMode();
                break;
            }
            
            // 透明効果を解除する
            if(obj[9] != 255)
            {
                // Only objects that changed the blend reset it, and opaque objects leave the
                // current mode untouched.
                g.SetRenderMode(Graphics.MIDDLE_MODE, 255, 0);
            }
        }
        
        // Returns the mesh depth to the front so later drawing is not placed at the depth of the
        // last object.
        mm.SetDepthFront();
    }
    
    /**
     * 明かりを描画する。。
     */
    public void DrawLight(
        Graphics g,
        int x, int y,
        int seb, int frame,
        int lightType
    )
    {
        bool effectEnable = save_.ints[2] == 1;

        // Only the bonfire light type draws anything, and only at quality 1. It adds three
        // concentric discs of radius 8, 14 and 50 with falling brightness, then returns to middle
        // mode 255/0.
        if(lightType == Map.OBJ_EFE_LIGHT_TYPE_BONFIRE)
        {
            if(effectEnable)
            {
                g.SetRenderMode(Graphics.ADDITIVE_MODE, 255, 255);
                g.SetColor(Graphics.GetColorOfRGB(64, 48, 32));
                g.FillArc(x - 8, y - 8, 16, 16, 0, 360f);
                g.SetColor(Graphics.GetColorOfRGB(40, 32, 24));
                g.FillArc(x - 14, y - 14, 28, 28, 0, 360f);
                g.SetColor(Graphics.GetColorOfRGB(20, 12, 8));
                g.FillArc(x - 50, y - 50, 100, 100, 0, 360f);
                g.SetRenderMode(Graphics.MIDDLE_MODE, 255, 0);
            }
        }

    }
    /**
     * １フレーム分のsebImageをＤｒａｗする。
     */
    public void DrawSebImage(
        Graphics g,
        int x, int y,
        int[] sp,
        Image img
    )
    {
    	// sp[8] and sp[9] act as 0/1 flags scaled by the two flip constants. The sprite's source
    	// rectangle is sp[2..5] and its offset from (x, y) is sp[6..7]. The flip mode is reset
    	// only when it was set.
    	int trans = sp[8] * Image.TRANS_MIRROR + sp[9] * Image.TRANS_MIRROR_ROT180;
    	if(trans != 0)
    	{
    		g.SetFlipMode(trans);
    	}
        g.DrawImage(
            img,
            x + sp[6],
            y + sp[7],
            sp[2], sp[3], sp[4], sp[5]
        );
        if(trans != 0)
        {
        	g.SetFlipMode(0);
        }
    }
    /**
     * オブジェクトを並び替える。
     */
    public void ZSort(int zlist)
    {
        // Uses the quicksort path by default.
        ZSort(zlist, true);
    }
    /**
     * オブジェクトを並び替える。
     */
    public void ZSort(int zlist, bool quick) {
        
        // Both paths order by slot 2 in ascending order, and an empty list is left alone. The
        // bubble path only swaps on strictly smaller keys, so entries with equal depth keep their
        // relative order. The quicksort path can reorder them.
        if(gameObjectSize_[zlist] <= 0) {
            return;
        }
        if(quick) {
            QuickSort(gameObjects_[zlist], 0, gameObjectSize_[zlist] - 1);
        } else {
            int[][] os = gameObjects_[zlist];
            int size = gameObjectSize_[zlist];
            // Each outer pass carries the smallest remaining key down to index i, so after pass i
            // the first i + 1 entries are final.
            for(int i = 0; i < size - 1; i++)
            {
                for(int n = size - 1; n > i; n--) {
                    if(os[n][2] < os[n - 1][2])
                    {
                        int[] t = os[n];
                        os[n] = os[n - 1];
                        os[n - 1] = t;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Pivot returns -1 when every key in i..j is equal, which ends the recursion. Because the
    /// pivot key is the larger of the first two distinct keys, the left part holds at least one
    /// smaller key and the right part holds the pivot, so both calls shrink the range. For keys [5,
    /// 5, 3, 8], the pivot is 5, Partition yields [3, 5, 5, 8] with k = 1, and the recursion
    /// continues on 0..0 and 1..3.
    /// </summary>
    private void QuickSort(int[][] a, int i, int j) {
        if(i == j) { return; }
        int p = Pivot(a, i, j);
        if(p != -1) {
            int k = Partition(a, i, j, a[p][2]);
            QuickSort(a, i, k - 1);
            QuickSort(a, k, j);
        }
    }
    private int Pivot(int[][] a, int i, int j) {
        int k = i + 1;
        while(k <= j && a[i][2] == a[k][2]) { k++; }
        if(k > j) { return -1; }
        if(a[i][2] >= a[k][2]) {
            return i;
        } else {
            return k;
        }
    }
    /// <summary>
    /// Moves keys below x to the left and keys of x or more to the right, and returns the first
    /// index of the right part.
    /// </summary>
    private int Partition(int[][] a, int i, int j, int x) {
        int l = i;
        int m = j;
        while(l <= m) {
            while(l <= j && a[l][2] < x) { l++; }
            while(m >= i && a[m][2] >= x) { m--; }
            if(l > m) { break; }
            int[] t = a[l];
            a[l] = a[m];
            a[m] = t;
        }
        return l;
    }
    
    /**
     * ポップアップ送出バッファへ追加します。
     */
    public void AddPopupScriptBuffer(int[] script, int popId, String popMsg) {
        // A null script becomes an empty array and a null message becomes an empty string. Each
        // buffer entry is an object array of script, boxed id and message, in that order.
        if(script == null) {
            script = new int[0];
        }
        if(popMsg == null) {
            popMsg = "";
        }
        popupScriptBuffer_.AddElement(new object[]{script, new java.lang.JInteger(popId), popMsg});
    }
    /**
     * 向きに応じてモデルを変更します。
     */
    public ChipModel ConvertRotateModel(ChipModel model) {
        // Returns the given model unchanged, null included.
        if(model == null) {
            return null;
        }
        return model;
    }
    
    /// <summary>
    /// Clips rectangle 2 to rectangle 1 and returns the overlap in the shared getContainRect_tmp
    /// array. For example, (0, 0, 100, 50) and (80, 40, 50, 50) give (80, 40, 20, 10). Rectangles
    /// that do not meet give a width or height of 0.
    /// </summary>
    public int[] GetContainRect(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2) {
        int cw = x2 + w2;
        if(cw > x1 + w1)
            cw = x1 + w1;
        int ch = y2 + h2;
        if(ch > y1 + h1)
            ch = y1 + h1;
        if(x2 < x1)
            x2 = x1;
        if(y2 < y1)
            y2 = y1;
            
        w2 = cw - x2;
        h2 = ch - y2;
        if(w2 < 0)
            w2 = 0;
        if(h2 < 0)
            h2 = 0;
        getContainRect_tmp[0] = x2;
        getContainRect_tmp[1] = y2;
        getContainRect_tmp[2] = w2;
        getContainRect_tmp[3] = h2;
        return getContainRect_tmp;
    }
    
    
    public int GetQualityLevel() {
        // Save slot 2 holds the quality level, and the effect checks in this class treat 1 as
        // effects on.
        return save_.ints[2];
    }
    
    /**
     * 数字画像を描画する。
     */
    public void DrawNumImage(
        Graphics g,
        int seb,
        long value,
        int x,
        int y
    ) {
        // These overloads fill in an empty header and footer, padding 0 and LEFT anchoring before
        // reaching the full version.
        DrawNumImage(g, seb, "", value, "", x, y);
    }
    /**
     * 数字画像を描画する。
     */
    public void DrawNumImage(
        Graphics g,
        int seb,
        long value,
        int x, int y,
        int padding
    ) {
        DrawNumImage(g, seb, "", value, "", x, y, padding);
    }
    /**
     * 数字画像を描画する。
     */
    public void DrawNumImage(
        Graphics g,
        int seb,
        long value,
        int x, int y,
        int padding,
        int anchor
    ) {
        DrawNumImage(g, seb, "", value, "", x, y, padding, anchor);
    }
    /**
     * 数字画像を描画する。
     */
    public void DrawNumImage(
        Graphics g,
        int seb,
        string header,
        long value,
        string footer,
        int x, int y
    ) {
        DrawNumImage(g, seb, header, value, footer, x, y, 0);
    }

    /**
     * 数字画像を描画する。
     */
    public void DrawNumImage(
        Graphics g,
        int seb,
        string header,
        long value,
        string footer,
        int x, int y,
        int padding
    ) {
        DrawNumImage(g, seb, header, value, footer, x, y, padding, Graphics.LEFT);
    }

    /**
     * 数字画像を描画する。
     */
    public void DrawNumImage(
        Graphics g,
        int seb,
        string header,
        long value,
        string footer,
        int x, int y,
        int padding,
        int anchor
    ) {
        // The cell size comes from sprite 0 of frame 0: sp[4] is the width and sp[5] the height.
        // For -305 with cell width 8 and padding 1, there are three digits plus the sign, so the
        // width is 4 * 9 - 1 = 35, and HCENTER moves x left by 17.
        int[] sp = resCom_.seb[seb].GetSprite(0, 0);
        int cw = sp[4];
        int ch = sp[5];
        
        int decimalPlace = 1;
        long digitPlace = 1;
        bool minus = value < 0;
        if(value < 0) {
            //マイナス記号が入るので全体の文字列長を+1する
            value *= -1;
        }
        long temp = value;
        // Counts the digits. A value of 0 keeps one digit, and 305 leaves digitPlace at 100 and
        // decimalPlace at 3.
        while((temp / 10) > 0) {
            temp /= 10;
            digitPlace *= 10;
            decimalPlace++;
        }
        long displayLength = decimalPlace + java.lang.StringEx.Length(header) + java.lang.StringEx.Length(footer);
        if(minus)
        {
            displayLength++;
        }
        displayLength = (displayLength * (cw + padding)) - padding;
        if((anchor & Graphics.HCENTER) != 0) {
            x -= (int)(displayLength / 2);
        } else if((anchor & Graphics.RIGHT) != 0) {
            x -= (int)displayLength;
        }
        if((anchor & Graphics.VCENTER) != 0) {
            y -= ch / 2;
        } else if((anchor & Graphics.BOTTOM) != 0) {
            y -= ch;
        }

        // Header and footer characters are drawn as frame number char code minus 0x30, so '0' to
        // '9' map to frames 0 to 9. A space draws nothing but still takes up one cell.
        for(int i = 0; i < java.lang.StringEx.Length(header); i++)
        {
            char c = java.lang.StringEx.CharAt(header, i);
            if(c != ' ')
            {
                resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - 0x30, -1);
            }
            x += cw + padding;
        }
        // The minus sign is drawn as frame 45 only when the seb has more than 45 frames. Otherwise
        // its cell, already counted in the width, stays empty.
        if(minus && 45 < resCom_.seb[seb].GetMaxFrame())
        {
            resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, 45, -1); //「-」
            x += cw + padding;
        }
        temp = value;

        // Digits are drawn from the most significant one down: 305 gives 305 / 100 = 3, then 5 /
        // 10 = 0, then 5 / 1 = 5.
        for(int i = 0; i < decimalPlace; i++) {
            resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, (int)(temp / digitPlace), -1);
            temp %= digitPlace;
            digitPlace /= 10;
            x += cw + padding;
        }

        for(int i = 0; i < java.lang.StringEx.Length(footer); i++)
        {
            char c = java.lang.StringEx.CharAt(footer, i);
            if(c != ' ')
            {
                resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - 0x30, -1);
            }
            x += cw + padding;
        }
    }
    /**
     * 戦闘の数字画像を表示する。
     */
    public int DrawNumImage(
        Graphics g,
        int seb,
        string value,
        int x,
        int y
    ) {
        // The string overloads return the drawn width in pixels and default to no padding and LEFT
        // | TOP anchoring.
        return DrawNumImage(g, seb, value, x, y, 0);
    }
    
    /**
     * 戦闘の数字画像を表示する。
     */
    public int DrawNumImage(
        Graphics g,
        int seb,
        string value,
        int x,
        int y,
        int padding
    ) {
        return DrawNumImage(g, seb, value, x, y, padding, Graphics.LEFT | Graphics.TOP);
    }
    
    
    /**
     * 戦闘の数字画像を表示する。
     */
    public int DrawNumImage(
        Graphics g,
        int seb,
        string value,
        int x,
        int y,
        int padding,
        int anchor
    ) {
        int[] sp = resCom_.seb[seb].GetSprite(0, 0);
        int cw = sp[4];
        int ch = sp[5];
        
        // Each character takes cw + padding, minus one trailing padding. An empty string draws
        // nothing and returns -padding.
        int displayLength = (java.lang.StringEx.Length(value) * (cw + padding)) - padding;
        if((anchor & Graphics.HCENTER) != 0) {
            x -= displayLength / 2;
        } else if((anchor & Graphics.RIGHT) != 0) {
            x -= displayLength;
        }
        if((anchor & Graphics.VCENTER) != 0) {
            y -= ch / 2;
        } else if((anchor & Graphics.BOTTOM) != 0) {
            y -= ch;
        }

        for(int i = 0; i < java.lang.StringEx.Length(value); i++)
        {
            char c = java.lang.StringEx.CharAt(value, i);
            if(c != ' ')
            {
                resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, c - 0x30, -1);
            }
            x += cw + padding;
        }
        return displayLength;
    }
    
    /**
     * キャラクターを生成して登録します。
     */
    public Human CreateHuman(int type, int charaIndex) {
        // A new human is registered both in allHumans_ and in the per-type list humans_[type], and
        // RemoveHuman removes it from both.
        Human dat = new Human(type, charaIndex);
        allHumans_.AddElement(dat);
        humans_[type].AddElement(dat);
        return dat;
    }
    
    /**
     * 指定した人間を消します。
     */
    public void RemoveHuman(Human human) {
        if(human == null) {
            return;
        }

        // Puts the human in the stay state, clears the game focus if it pointed at this human,
        // detaches it from every building whose model has the worker attribute, and clears its
        // workshop. It then removes it from both lists and disposes it. An exception in any step
        // skips the rest and is logged only when Config.PRINT is set.
        try {
            // 待機状態へ
            human.ChangeState(Human.STATE_STAY);

            // フォーカスキャラクターならフォーカスをリセットする
            if(frmGame_.focus_ == human) {
                frmGame_.focus_ = null;
            }

            // 同僚チェック
            for(int i = 0; i < map_.modelTable_.Length && i < chipModels_.Length; i++) {
                if(chipModels_[i] == null || map_.modelTable_[i].Size() == 0) {
                    continue;
                }
                ChipModel model = chipModels_[i];
                if(!model.Check(ChipModel.ATTR_WORKER)) {
                    continue;
                }
                for(int j = 0; j < map_.modelTable_[i].Size(); j++) {
                    Building bi = (Building)map_.modelTable_[i].ElementAt(j);
                    if(bi.human_ == human) {
                        bi.human_ = null;
                    }
                }
            }
            human.workshop_ = null;
            
            allHumans_.RemoveElement(human);
            humans_[human.type_].RemoveElement(human);
            human.Dispose();
        } catch(Exception e) {
            if(Config.PRINT) {
                Log.Info(e);
            }
        }

    }
    /**
     * 設置しているキャラクターをすべて撤去します。
     */
    public void RemoveAllHumans() {
        // Takes a copy first because RemoveHuman removes entries from allHumans_ during the loop.
        // The lists are then cleared explicitly, which also drops any human whose removal threw.
        Human[] humans = new Human[allHumans_.elementCount];
        for(int i = 0; i < allHumans_.elementCount; i++) {
            humans[i] = (Human)allHumans_.elementData[i];
        }
        for(int i = 0; i < humans.Length; i++) {
            RemoveHuman(humans[i]);
        }
        allHumans_.RemoveAllElements();
        for(int i = 0; i < humans_.Length; i++) {
            humans_[i].RemoveAllElements();
        }
    }
    
    /// <summary>
    /// When one input is null, the other array itself is returned. Otherwise the bounding union is
    /// written into the shared compositeRect_.
    /// </summary>
    public int[] CompositeRect(int[] rc1, int[] rc2) {
        if(rc1 == null)
            return rc2;
        if(rc2 == null)
            return rc1;
        
        return CompositeRect(rc1[0], rc1[1], rc1[2], rc1[3], rc2[0], rc2[1], rc2[2], rc2[3]);
    }
    public int[] CompositeRect(
        int x1, int y1, int w1, int h1,
        int x2, int y2, int w2, int h2
    ) {
        // Builds the union from the left, top, right and bottom edges. For example, (0, 0, 10, 10)
        // and (5, -5, 10, 10) give left 0, top -5, right 15, bottom 10, which is (0, -5, 15, 15).
        int l = x1;
        int r;
        int t = y1;
        int b;
        
        r = x1 + w1;
        b = y1 + h1;
        if(x2 < l)
            l = x2;
        if(y2 < t)
            t = y2;
        if(r < x2 + w2)
            r = x2 + w2;
        if(b < y2 + h2)
            b = y2 + h2;
        
        compositeRect_[0] = l;
        compositeRect_[1] = t;
        compositeRect_[2] = r - l;
        compositeRect_[3] = b - t;
        return compositeRect_;
    }

        public short[] CompositeRect(short[] rc1, short[] rc2) {
            if(rc1 == null)
                return rc2;
            if(rc2 == null)
                return rc1;
            
            return CompositeRect(rc1[0], rc1[1], rc1[2], rc1[3], rc2[0], rc2[1], rc2[2], rc2[3]);
        }
        /// <summary>
        /// Same union as the int version, computed in int and stored as shorts in the shared
        /// compositeRectShort_.
        /// </summary>
        public short[] CompositeRect(
            short x1, short y1, short w1, short h1,
            short x2, short y2, short w2, short h2
        ) {
            int l = x1;
            int r;
            int t = y1;
            int b;
            
            r = x1 + w1;
            b = y1 + h1;
            if(x2 < l)
                l = x2;
            if(y2 < t)
                t = y2;
            if(r < x2 + w2)
                r = x2 + w2;
            if(b < y2 + h2)
                b = y2 + h2;
            
            compositeRectShort_[0] = (short)l;
            compositeRectShort_[1] = (short)t;
            compositeRectShort_[2] = (short)(r - l);
            compositeRectShort_[3] = (short)(b - t);
            return compositeRectShort_;
        }
    /**
     * 回転向きに倍率を掛けて±125段階に変換します。
     */
    public int RotaryMotion(int angle, int scale) {
            // Scales the sine of the angle and rounds halves away from zero. If FastMath.Sin
            // returns 0.5 and scale is 125, 62.5 rounds to 63, and -62.5 rounds to -63.
            float value = FastMath.Sin(angle) * scale;
            if(value == 0) {
                return 0;
            }
            float absolute = FastMath.Abs(value);
            int sign = value >= 0 ? 1 : -1;
            return (int)(absolute + 0.5f) * sign;
    }
    /** 四捨五入を行う */
    public static int RoundFloat(float value) {
        // Rounds halves away from zero: 2.5 gives 3, -2.5 gives -3 and -2.4 gives -2.
        int sign = 1;
        if(value < 0) {
            value = -value;
            sign = -1;
        }
        return (int)(value + 0.5f) * sign;
    }

    /**
     * ratioの比率を元に確率によって要素番号を返します。
     */
    public static int RandomChoice(int[] ratio) {
        // Sums the weights and passes the total to the two-argument overload. A null or empty
        // array returns -1.
        if(ratio == null || ratio.Length == 0) {
            return -1;
        }
        int ratioTotal = 0;
        for(int i = 0; i < ratio.Length; i++) {
            ratioTotal += ratio[i];
        }
        return RandomChoice(ratio, ratioTotal);
    }

    /**
     * ratio, ratioTotalの比率を元に確率によって要素番号を返します。
     */
    public static int RandomChoice(int[] ratio, int ratioTotal) {
        if(ratio == null || ratio.Length == 0 || ratioTotal == 0) {
            return -1;
        }
        // Walks the running total and returns the first index whose total exceeds the drawn value.
        // For weights [1, 3, 0], a drawn 2 passes totals 1 and then 4, so index 1 is returned. A
        // zero weight leaves the total unchanged, so that index is never chosen. A value at or
        // beyond the last total returns -1.
        int value = Random(ratioTotal);
        int start = 0;
        for(int i = 0; i < ratio.Length; i++) {
            start += ratio[i];
            if(value < start) {
                return i;
            }
        }
        return -1;
    }
    /**
     * エフェクトが有効なら true。
     */
    public bool IsTimeEffectEnable() {
        // Uses the same quality test as the light and fade code: level 1 means effects are on.
        return save_.ints[2] == 1;
    }
        
    /**
     * uriの差し込みを行います。
     */
    public static string MakeQuery(string query, string param) {
        // A null parameter gives an empty string rather than the bare query. Otherwise the
        // parameter is appended to the query as is.
        if(param == null) {
            return "";
        }
        return query + param;
    }
    
    public string Replace(string text, string args) {
        // The args replacement runs first, then <name> and <fname> are replaced with save strings
        // 0 and 1.
        text = StringUtil.Replace(text, args);
        text = StringUtil.Replace(text, "<name>", save_.strs[0]);
        text = StringUtil.Replace(text, "<fname>", save_.strs[1]);
        return text;
    }
    
    /**
     * ３点で構成される三角形の内接円を求める。要素は３点のＸＹ座標。
     */
    public static float[] GetInscribedCircle(float ax, float ay, float bx, float by, float cx, float cy) {
        // These three helpers pass a shared static result array, so each call overwrites the
        // previous result.
        return BririlinMath.GetInscribedCircle(ax, ay, bx, by, cx, cy, getInscribedCircle_result);
    }

    public static float[] GetCircumscribedCircle(float ax, float ay, float bx, float by, float cx, float cy) {
        return BririlinMath.GetCircumscribedCircle(ax, ay, bx, by, cx, cy, getCircumscribedCircle_result);
    }

    public static float[] GetEscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, int side) {
        return BririlinMath.GetEscribedCircle(ax, ay, bx, by, cx, cy, side, getEscribedCircle_result);
    }
    
    public void DrawMeter(Graphics g, int x, int y, int value, int max, int scaleNum, bool reverse, int anchor)
    {
        // Uses a default height of 12.
        DrawMeter(g, x, y, value, max, scaleNum, reverse, anchor, 12);
    }
    public void DrawMeter(Graphics g, int x, int y, int value, int max, int scaleNum, bool reverse, int anchor, int height)
    {
        // The meter is scaleNum * 2 + 3 pixels wide, with one 1-pixel column every 2 pixels. For
        // scaleNum 5 it is 13 wide, so RIGHT moves x left by 13 and HCENTER by 6.
        y -= 2;
    
        if((anchor & Graphics.RIGHT) != 0) {
            x -= (scaleNum * 2 + 3);
        } else if((anchor & Graphics.HCENTER) != 0) {
            x -= (scaleNum * 2 + 3) / 2;
        }
        
        g.SetColor(Graphics.GetColorOfRGB(0x00, 0x00, 0x00));
        g.FillRect(x, y + 2, scaleNum * 2 + 3, height - 4);
        // Heights above 8 get an inner grey frame. Smaller heights skip it and grow by 2 upward,
        // so the column area is height + 2 - 8.
        if(height > 8)
        {
            g.SetColor(Graphics.GetColorOfRGB(0x40, 0x40, 0x40));
            g.FillRect(x + 1, y + 3, scaleNum * 2 + 1, height - 6);
        }
        else
        {
            y -= 1;
            height += 2;
        }
        
        int start = 0;
        int end = scaleNum;
        int step = 1;
        if(reverse) {
            start = scaleNum - 1;
            end = -1;
            step = -1;
        }
        
        // Each column covers one interval of the value and fills val * range / interval, capped at
        // the range. With max 100, scaleNum 5, value 50 and height 12, the interval is 20 and the
        // range 4. The columns fill 4, 4 and 2, and the rest stay empty. With reverse set, the
        // filling starts from the rightmost column.
        int interval = max / scaleNum;
        int val = value;
        for(int i = start; i != end; i += step) {
            int meterRangeHeight = height - 8;
            g.SetColor(Graphics.GetColorOfRGB(0x20, 0x20, 0x20));
            g.FillRect(x + 2 + (i * 2), y + 4, 1, meterRangeHeight);
            int valHeight = (val * meterRangeHeight / interval);
            valHeight = ClampMax(valHeight, meterRangeHeight);
            if(valHeight > 0) {
                g.SetColor(Graphics.GetColorOfRGB(0x40, 0xff, 0x80));
                g.FillRect(x + 2 + (i * 2), y + 4 + meterRangeHeight - valHeight, 1, valHeight);
            }
            val -= interval;
        }
    }
    
    /**
     * 数値を指定された文字数で0埋めする。
     */
    public static string Format(int v, int len, char pad) {
        // Converts the number to a string and pads it to len with the given character through
        // StringUtil.FormatString.
        return StringUtil.FormatString(java.lang.JString.ValueOf(v), len, pad);
    }
    
    public int GetBodyFrame(int seb, int frame) {
        // BODY_PARAMS[seb][1] is the number of ticks per frame, and [4] equal to 1 makes the
        // animation loop. For example, 3 ticks per frame and tick 10 give frame 3. With 2 frames
        // that becomes 1 when looping, or is clamped to 1 otherwise.
        int[] bp = BODY_PARAMS[seb];
        frame = AppData.ClampMin(frame / bp[1], 0);
        if(bp[4] == 1) {
            frame %= resBody_.seb[seb].GetMaxFrame();
        } else {
            frame = AppData.Clamp(frame, 0, resBody_.seb[seb].GetMaxFrame() - 1);
        }
        return frame;
    }

    public int GetBodyFrame(Character chara, int motionId, int frame, bool drow, int posture) {
        MotionData md = GetMotion(chara, motionId, drow);
        // Uses the motion's own speed for this posture.
        return GetBodyFrame(chara, motionId, frame, drow, posture, md.motionSpeed_[posture]);
    }
    public int GetBodyFrame(Character chara, int motionId, int frame, bool drow, int posture, int speed) {
        MotionSetData mds = motionSetData_[motionId];
        MotionData md = GetMotion(chara, motionId, drow);
        // A posture with no frames is logged when Config.PRINT is set and yields frame 0.
        if(md.motionMaxFrame_[posture] <= 0) {
            if(Config.PRINT) {
                Log.Info("getBodyFrame:motionId=" + motionId + ",posture=" + posture + " がありません", null);
            }
            return 0;
        }

        // A speed of zero or less falls back to the motion's speed, and negative ticks count as 0.
        // With speed 4, tick 9 gives index 2. A repeating set wraps the index and any other set
        // clamps it. The returned value is the stored body frame number, not the index.
        if(speed <= 0) {
            speed = md.motionSpeed_[posture];
        }
        frame = System.Math.Max(0, frame);
        frame = frame / speed;
        if(mds.Check(MotionSetData.ATTR_REPEAT)) {
            frame %= md.motionFrames_[posture].Length;
        } else {
            frame = AppData.Clamp(frame, 0, md.motionFrames_[posture].Length - 1);
        }
        return md.motionFrames_[posture][frame];
    }

    public MotionData GetMotion(Character chara, int motionId, bool drow) {
        int mt = chara.GetMotionType();
        // motions_ is indexed by the character's motion type, then by 1 when drow is true and 0
        // otherwise.
        return motionSetData_[motionId].motions_[mt][drow ? 1 : 0];
    }
    
    /**
     * チップからのアップキープを取得します。
     */
    public int GetUpkeep() {
        // Sums each model's upkeep times the number of its buildings on the map. For example,
        // upkeep 5 with 3 placed adds 15. Null models and zero upkeep are skipped.
        int upkeep = 0;
        for(int i = 0; i < chipModels_.Length; i++) {
            if(chipModels_[i] == null || chipModels_[i].upkeep_ == 0) {
                continue;
            }
            upkeep += chipModels_[i].upkeep_ * map_.modelTable_[i].Size();
        }
        return upkeep;
    }
    
    // エフェクト系オブジェクト関連の処理

    // 蒸気エフェクト
    public void AddEffectSteam(int x, int y, int h) {
        // Effect entries go into objects_ with their type in slot 0, then x, y and h, and 0 in
        // slot 4. Some kinds add extra slots after that.
        objects_.AddElement(new int[]{Map.OBJ_EFD_STEAM, x, y, h, 0x00});
    }
    
    // 解体時のランエフェクト
    public void AddEffectDestructRun(int x, int y, int h) {
        // Three more zeroed slots follow slot 4 for this kind.
        objects_.AddElement(new int[]{Map.OBJ_EFD_DESTRUCT_RUN, x, y, h, 0x00, 0, 0, 0});
    }
    
    // 資源発掘エフェクト
    public void AddEffectMine(int x, int y, int h, int seb, int speed) {
        // Slots 5 and 6 carry the seb and the speed.
        objects_.AddElement(new int[]{Map.OBJ_EFD_MINE, x, y, h, 0x00, seb, speed});
    }
    
    // ワールド：煙エフェクト
    public void AddEffectWorldSmoke(int x, int y, int h) {
        objects_.AddElement(new int[]{Map.OBJ_EFD_WORLD_SMOKE, x, y, h, 0x00});
    }
    
    // ワールド：爆発エフェクト
    public void AddEffectWorldExplosion(int x, int y, int h) {
        objects_.AddElement(new int[]{Map.OBJ_EFD_WORLD_EXPLOSION, x, y, h, 0x00});
    }
    
    // ワールド：領地エフェクト
    public void AddEffectTerritory(int x, int y, int h) {
        objects_.AddElement(new int[]{Map.OBJ_EFD_TERRITORY, x, y, h, 0x00});
    }
}
}
