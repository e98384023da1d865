/*
 * Draws layered character sprites for people, fighters and resident figures, and also runs a queue
 * of timed popup messages and the event script interpreter. The Human and Fighter overloads of
 * DrawHuman add carried items, flags or back items, then pass defaults down a chain of overloads
 * to the form taking startLayer, lastLayer and pet. That form walks the sprites of one frame and
 * dispatches each by its layer number, with DrawRenderInfo laying equipment images over the base
 * sprites. Popup entries in popupMessages_ are object arrays of {TextLayout, int[] state, arg}.
 * AddPopupMessage inserts them, UpdatePopupMessage advances their counters and drops finished
 * ones, and DrawPopupMessage and GetPopupMessageHeight derive heights from the same counter.
 * ExecEvent counts how often an event runs and hands its script to ExecuteScript, which parks the
 * rest of a script as a DelayEvent when a pause, a wait or a sub form interrupts it.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using surface;
using battle;
using bririlin.common.cfg;
using form;
using game;
using data;

namespace main
{
    public partial class AppData
    {
        /// <summary>
        /// When BODY_PARAMS[sebId][2] is 2 and the human carries items, the body is drawn in two
        /// passes with the item icons stacked between them. Otherwise the frame is drawn in one
        /// pass.
        /// </summary>
        public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, Human human)
        {
            int chara = human.characterIndex_;
            int flag = -1;
            int headDir = human.headDir_;
            int[] scr = human.GetFirstScript();
            // Opcode 21 turns the head relative to facing; the +4 keeps the modulo non-negative.
            // For example dir_ 0 and scr[1] -1 give (0 - 1 + 4) % 4 = 3.
            if (scr != null && scr[0] == 21)
                headDir = (human.dir_ + scr[1] + 4) % 4;

            int face = 0;
            if (AppData.BODY_PARAMS[sebId][2] == 2 && human.pickItemNum_ > 0)
            {
                int[][] spary = resBody_.seb[sebId].GetSprites(frame);
                // head ends as the index of the first sprite with layer -10. The first pass stops
                // at that index, where the marker itself is skipped because its layer is negative,
                // and the second pass resumes just after it.
                int head = 0;
                for (int i = 0; i < spary.Length; i++)
                {
                    if (spary[i][1] == -10)
                        break;
                    head++;
                }

                // The local named face fills the flag parameter and the local flag fills face, so
                // the body is drawn with flag 0 and face -1.
                DrawHuman(g, x, y, sebId, frame, chara, face, headDir, flag, 0, head);

                // The direction index is sebId minus 13, and DIRECT4 supplies two step vectors
                // taken two and one places further round the table.
                int ddir = sebId - 13;
                int[] d2 = AppData.DIRECT4[(ddir + 2) % 4];
                int[] d1 = AppData.DIRECT4[(ddir + 1) % 4];
                int cno = 0;
                for (int i = 0; i < human.pickItemNum_; i++)
                {
                    for (int j = 0; j < human.pickItem_[i][1]; j++)
                    {
                        ItemData idat = apdat_.itemData_[human.pickItem_[i][0]];
                        // Item id_ 0 maps to icon 15, 1 to 17, 2 to 18 and 3 to 16, and any other
                        // id keeps 15. Each unit of an item's count (pickItem_[i][1]) gets its own
                        // icon.
                        int icon = 15;
                        if (idat.id_ == 0) icon = 15;
                        else if (idat.id_ == 1) icon = 17;
                        else if (idat.id_ == 2) icon = 18;
                        else if (idat.id_ == 3) icon = 16;

                        // Icons go in pairs: mod chooses the side along d1 (-1 or +1) and pos is
                        // the row, with each row 4 pixels higher. For example cno 3 gives mod 1
                        // and pos 1, so the icon sits at x + 2*d1[0] + 10*d2[0], y + d1[1] +
                        // 5*d2[1] - 10.
                        int mod = cno % 2;
                        int pos = cno / 2;

                        // drawHumanCargo is a reused field whose rows are overwritten in place. It
                        // must hold at least as many rows as the total number of carried units.
                        int[] pos1 = drawHumanCargo[cno];
                        pos1[0] = x + (mod * 2 - 1) * d1[0] * 2 + (5 * d2[0] * 2);
                        pos1[1] = y + (mod * 2 - 1) * d1[1] * 1 + (5 * d2[1] * 1) - pos * 4 - 6;
                        pos1[2] = icon;
                        // The last value is passed to DrawSeb and alternates with the parity of
                        // the direction index.
                        pos1[3] = (ddir + 1) % 2;

                        // Within each pair the row with the smaller y is moved first, so the lower
                        // icon is drawn over the upper one. The swap exchanges row references, and
                        // that is harmless because every row is fully rewritten on each call.
                        if (cno % 2 == 1)
                        {
                            if (drawHumanCargo[cno - 1][1] > drawHumanCargo[cno][1])
                            {
                                drawHumanCargo[cno] = drawHumanCargo[cno - 1];
                                drawHumanCargo[cno - 1] = pos1;
                            }
                        }
                        cno++;
                    }
                }
                for (int i = 0; i < cno; i++)
                {
                    resGame_.DrawSeb(g, drawHumanCargo[i][0], drawHumanCargo[i][1], drawHumanCargo[i][2], drawHumanCargo[i][3]);
                }

                // The second pass draws everything after the marker, up to the last sprite of the
                // frame.
                DrawHuman(g, x, y, sebId, frame, chara, face, headDir, flag, head + 1, spary.Length - 1);
            }
            else
                DrawHuman(g, x, y, sebId, frame, chara, face, headDir, flag);
        }

        /// <summary>
        /// The flag and the back item are drawn behind the body before the body itself, each placed
        /// relative to the first sprite whose layer is 100.
        /// </summary>
        public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, Fighter human)
        {
            int headDir = -1;
            int[] scr = human.GetFirstScript();
            // Opcode 15 turns the head only when its offset is non-zero; otherwise headDir stays
            // -1 and the sprite's own head row is used.
            if (scr != null && scr[0] == 15 && scr[1] != 0)
                headDir = (human.dir_ + scr[1] + 4) % 4;

            int chara = human.chara_;

            if (human.flagNo_ != -1)
            {
                int[][] spary = resBody_.seb[sebId].GetSprites(frame);
                for (int i = 0; i < spary.Length; i++)
                {
                    if (spary[i][1] != 100)
                        continue;

                    int[] dat = spary[i];

                    // The sprite's source u,v is split into a 32-pixel cell (sx, sy) and an offset
                    // inside that cell. x2 and y2 move back by that offset, and fadr numbers the
                    // cell in a grid seven cells wide. For example u 70 and v 40 give sx 2, sy 1,
                    // fadr 9, x2 = x+px-6 and y2 = y+py-8.
                    int sx = dat[2] / 32;
                    int sy = dat[3] / 32;
                    int x2 = x + dat[6] - dat[2] % 32;
                    int y2 = y + dat[7] - dat[3] % 32;
                    bool flip = dat[8] == 1;
                    int fadr = sy * 7 + sx;

                    dat = resFlag_.seb[0].GetSprite(fadr, 0);
                    // A flipped sprite takes its source u from the other half of a 128-pixel
                    // strip: u 10 becomes 74 and u 100 becomes 36.
                    g.DrawImage(resFlag_.img[human.flagNo_], x2 + dat[6] - sx * 32, y2 + dat[7] - sy * 32, (!flip) ? dat[2] : (dat[2] + 64) % 128, dat[3], dat[4], dat[5]);
                    break;
                }
            }

            if (human.back_ != -1)
            {
                int[][] spary = resBody_.seb[sebId].GetSprites(frame);
                for (int i = 0; i < spary.Length; i++)
                {
                    if (spary[i][1] != 100)
                        continue;

                    int[] dat = spary[i];

                    int sx = dat[2] / 32;
                    int sy = dat[3] / 32;
                    int x2 = x + dat[6] - dat[2] % 32;
                    int y2 = y + dat[7] - dat[3] % 32;
                    bool flip = dat[8] == 1;
                    int fadr = sy * 7 + sx;

                    // back_ picks a sprite of sequence 21 whose second value chooses the image.
                    // Sequence 20 then gives the per-cell geometry, in the same way the flag sheet
                    // does above.
                    dat = resBattle_.seb[21].GetSprite(human.back_, 0);
                    Image img = resBattle_.img[dat[1]];
                    dat = resBattle_.seb[20].GetSprite(fadr, 0);
                    g.DrawImage(img, x2 + dat[6] - sx * 32, y2 + dat[7] - sy * 32, (!flip) ? dat[2] : (dat[2] + 64) % 128, dat[3], dat[4], dat[5]);
                    break;
                }
            }
            // The pet array is passed through so that a riding pet can be drawn inside the layer
            // loop.
            DrawHuman(g, x, y, sebId, frame, chara, 0, headDir, -1, human.pet_);
        }

        public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, int chara)
        {
            // Shortcut with flag 0, headDir -1 and face -1; each shorter overload below fills the
            // remaining arguments with -1.
            DrawHuman(g, x, y, sebId, frame, chara, 0, -1, -1);
        }

        public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, int chara, int flag)
        {
            DrawHuman(g, x, y, sebId, frame, chara, flag, -1, -1);
        }

        public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, int chara, int flag, int headDir)
        {
            DrawHuman(g, x, y, sebId, frame, chara, flag, headDir, -1);
        }

        public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, int chara, int flag, int headDir, int face)
        {
            DrawHuman(g, x, y, sebId, frame, chara, flag, headDir, face, null);
        }

        public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, int chara, int flag, int headDir, int face, int[] pet)
        {
            // The swap from sequence 1 to 2 for type_ 3 characters happens here too, so that the
            // layer count is taken from the substituted sequence. Repeating it in the main
            // overload changes nothing, because 2 is not 1.
            Character dat = characters_[chara];
            if (dat != null && dat.type_ == 3 && sebId == 1)
                sebId = 2;
            // This overload draws every layer, from 0 to the last.
            DrawHuman(g, x, y, sebId, frame, chara, flag, headDir, face, 0, resBody_.seb[sebId].GetLayersNum() - 1, pet);
        }

        public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, int chara, int flag, int headDir, int face, int startLayer, int lastLayer)
        {
            DrawHuman(g, x, y, sebId, frame, chara, flag, headDir, face, startLayer, lastLayer, null);
        }

        /// <summary>
        /// Sprite rows hold layer number at [1], source u,v at [2],[3], size at [4],[5], offset at
        /// [6],[7] and flip flags at [8],[9]. Layers are dispatched as: negative skipped, below 10
        /// head, 10-29 plain image, 30-49 equipment specials, 200 and up mount or pet, and the rest
        /// body parts.
        /// </summary>
        public void DrawHuman(Graphics g, int x, int y, int sebId, int frame, int chara, int flag, int headDir, int face, int startLayer, int lastLayer, int[] pet)
        {
            ResourceManager resMan = resBody_;

            Character dat = characters_[chara];
            if (dat != null && dat.type_ == 3 && sebId == 1)
                sebId = 2;

            int[][] spary = resMan.seb[sebId].GetSprites(frame);

            // renderBackStart and renderBackEnd record the first and last sprite index whose layer
            // is 0-9 or 50-199. Overlay types 1 and 6 are drawn just before and just after that
            // span.
            int renderBackStart = -1;
            int renderBackEnd = -1;
            for (int i = 0; i < spary.Length; i++)
            {
                int layer = spary[i][1];
                if (layer < 0)
                    continue;
                if (layer < 10 || layer == 100 || layer == 101 || 50 <= layer && layer < 200)
                {
                    if (renderBackStart == -1)
                        renderBackStart = i;
                    renderBackEnd = i;
                }
            }

            // Overlay 0 is drawn only in a pass that starts at layer 0, and overlay 7 only in a
            // pass that ends at the last layer. Split passes therefore still draw each overlay
            // once.
            if (startLayer == 0)
                DrawRenderInfo(g, x, y, dat, 0, spary, sebId, frame, headDir);

            for (int i = startLayer; i <= lastLayer; i++)
            {
                int[] s = spary[i];
                Image[] sebImg = resMan.img;

                int u = s[2];
                int v = s[3];
                int px = s[6];
                int py = s[7];
                int cno = s[1];
                if (cno < 0)
                    continue;

                if (renderBackStart == i)
                    DrawRenderInfo(g, x, y, dat, 1, spary, sebId, frame, headDir);

                // Bit 0 of flipmod comes from s[8] and bit 1 from s[9]. It is reset after the
                // layer is drawn so that the next layer starts unflipped.
                int flipmod = s[8] * 1 + s[9] * 2;
                if (flipmod != 0)
                    g.SetFlipMode(flipmod);

                // 描画．
                Image img;
                if (cno < 10)
                {
                    img = null;
                    if (dat.head_ != -1)
                        img = resHead_.img[dat.head_];

                    // A chosen head direction replaces the sprite's 32-pixel row. A flipped sprite
                    // mirrors the direction to 3 - headDir, and that reassignment persists for
                    // later layers in this call.
                    if (headDir != -1)
                    {
                        if (flipmod != 0)
                            headDir = 3 - headDir;
                        v = v % 32 + headDir * 32;
                    }
                    // A face index replaces the 32-pixel column. For example face 2 turns u 5 into
                    // 69.
                    if (face != -1)
                        u = u % 32 + face * 32;

                    // Overlay type 3 draws the head image and the head equipment, with the image
                    // placed wherever its type-100 entry sits.
                    DrawRenderInfo(g, x + px, y + py, u, v, s[4], s[5], img, dat, 3);
                }
                else if (cno < 30)
                    g.DrawImage(sebImg[cno], x + px, y + py, u, v, s[4], s[5]);
                else if (cno < 50)
                {
                    if (cno == 31)
                    {
                        if (dat.equip_[3] != -1)
                        {
                            ItemData item = apdat_.itemData_[dat.equip_[3]];
                            // Layer 31 draws the icon of the item in equip slot 3, shifted 25
                            // pixels right and down (32 - 7).
                            resCom_.DrawSeb(g, x + px + 32 - 7, y + py + 32 - 7, 20, item.icon_);
                        }
                    }
                    else if (cno == 33)
                    {
                        // Layer 33 draws the projectile image of slot 3's item, and only when that
                        // item has a shot_.
                        if (dat.equip_[3] != -1 && apdat_.itemData_[dat.equip_[3]].shot_ != -1)
                        {
                            FlightData fdat = flightData_[apdat_.itemData_[dat.equip_[3]].shot_];
                            g.DrawImage(resFlight_.img[fdat.image_], x + px, y + py, u, v, s[4], s[5]);
                        }
                    }
                    else if (cno == 36)
                        g.DrawImage(sebImg[cno], x + px, y + py, u, v, s[4], s[5]);
                    else if (cno == 37)
                    {
                        // Layers 37 and 38 take the projectile image from equip slot 0's item.
                        ItemData idat = apdat_.itemData_[dat.equip_[0]];
                        FlightData fdat = flightData_[idat.shot_];
                        g.DrawImage(resFlight_.img[fdat.image_], x + px, y + py, u, v, s[4], s[5]);
                    }
                    else if (cno == 38)
                    {
                        ItemData idat = apdat_.itemData_[dat.equip_[0]];
                        FlightData fdat = flightData_[idat.shot_];
                        g.DrawImage(resFlight_.img[fdat.image_], x + px, y + py, u, v, s[4], s[5]);
                    }
                    else if (cno == 39)
                    {
                        // For layer 39, s[8] picks between sequences 6 and 7 and between 8 and 9.
                        // The second sprite is anchored by the offset of the first sprite of
                        // sequence 6 + val.
                        int val = s[8];
                        resBattle_.DrawSeb(g, x + px + 32, y + py + 32, 6 + val, 0);

                        s = resBattle_.seb[6 + val].GetSprite(0, 0);
                        // (save_.ints[24] / 5) % 2 alternates every 5 counts: 0-4 give sprite 0
                        // and 5-9 give sprite 1.
                        resBattle_.DrawSeb(g, x + px + 32 + s[6], y + py + 32 + s[7], 8 + val, (save_.ints[24] / 5) % 2);
                    }
                    else
                    {
                        // 後ろ武器
                        bool flag2 = true;
                        // A weapon that passes Check(4) on a sprite row at or below v 64 is hidden
                        // when the frame also holds a layer-30 sprite above row 64.
                        ItemData wdat = dat.GetEquip(0);
                        if (wdat != null && wdat.Check(4) && v >= 64)
                        {
                            // 奥は一つしかないと決めつける
                            for (int j = 0; j < spary.Length; j++)
                            {
                                if (spary[j][1] == 30 && spary[j][3] < 64)
                                {
                                    flag2 = false;
                                    break;
                                }
                            }
                        }
                        if (flag2)
                            DrawRenderInfo(g, x + px, y + py, u, v, s[4], s[5], null, dat, 2);
                    }
                }
                else if (cno >= 200)
                {
                    // A type_ 3 character draws its own body image 50 + body_[1] here. Otherwise a
                    // type_ 3 pet, whose array is read as x, y, sequence, frame and character, is
                    // drawn recursively. That recursive call passes no pet, so the recursion goes
                    // only one level deep.
                    if (dat.type_ == 3)
                        DrawRenderInfo(g, x + px, y + py, u, v, s[4], s[5], resBody_.img[50 + dat.body_[1]], dat, 4);
                    else if (pet != null && pet[4] >= 0 && characters_[pet[4]].type_ == 3)
                        DrawHuman(g, pet[0], pet[1], pet[2], pet[3], pet[4]);
                }
                else if (AppData.BODY_PARAMS[sebId][0] == 1)
                    g.DrawImage(sebImg[cno], x + px, y + py, u, v, s[4], s[5]);
                else
                {
                    // Layer 100 (bodyType 50) draws overlay 4 and layer 101 (bodyType 51) draws
                    // overlay 5.
                    int bodyType = cno - 50;
                    if (bodyType == 50)
                        DrawRenderInfo(g, x + px, y + py, u, v, s[4], s[5], null, dat, 4);
                    else if (bodyType == 51)
                        DrawRenderInfo(g, x + px, y + py, u, v, s[4], s[5], null, dat, 5);
                    else
                    {
                        int val = dat.body_[0];
                        // A flag that passes Check for 4 overrides one that passes for 2, since it
                        // is tested last.
                        if (BitUtil.Check(flag, 2))
                            val = dat.body_[3];
                        if (BitUtil.Check(flag, 4))
                            val = dat.body_[4];

                        if (val != -1)
                            g.DrawImage(sebImg[50 + val], x + px, y + py, u, v, s[4], s[5]);
                        else
                        {
                            // With no body image, overlays 5 and then 4 come from the normal
                            // sheets (action false) in place of the body image.
                            DrawRenderInfo(g, x + px, y + py, u, v, s[4], s[5], null, dat, 5, false);
                            DrawRenderInfo(g, x + px, y + py, u, v, s[4], s[5], null, dat, 4, false);
                        }
                    }
                }
                if (flipmod != 0)
                    g.SetFlipMode(0);

                // Overlay 6 follows the last sprite of the span found above.
                if (renderBackEnd == i)
                    DrawRenderInfo(g, x, y, dat, 6, spary, sebId, frame, headDir);
            }

            if (lastLayer == resBody_.seb[sebId].GetLayersNum() - 1)
                DrawRenderInfo(g, x, y, dat, 7, spary, sebId, frame, headDir);
        }

        private void DrawRenderInfo(Graphics g, int x, int y, int u, int v, int w, int h, Image img, Character chara, int renderType)
        {
            // Defaults action to true, which means the action sheets are used.
            DrawRenderInfo(g, x, y, u, v, w, h, img, chara, renderType, true);
        }

        private void DrawRenderInfo(Graphics g, int x, int y, int u, int v, int w, int h, Image img, Character chara, int renderType, bool action)
        {
            // Each renderInfo entry packs a type in the top byte, an id in the middle 16 bits and
            // flags in the low byte. For example 0x01002A01 gives type 1, id 42 and flags 1.
            int[] renderInfo = chara.renderInfo_[renderType];
            for (int j = 0; j < renderInfo.Length; j++)
            {
                int type = renderInfo[j] >> 24 & 0xff;
                int id = renderInfo[j] >> 8 & 0xffff;
                int flags = renderInfo[j] & 0xff;

                int y2 = y;
                // Flag bit 1 on head overlays clips drawing to a 32x20 strip starting 12 pixels
                // down. Every path that pushes this clip, including the skips below, pops it.
                bool flagChimp = ((flags & 1) != 0) && renderType == 3;

                if (flagChimp)
                    g.ClipRect(x, y2 + 12, 32, 20, true);

                // Type 100 marks where the passed base image falls among the overlays; without an
                // image nothing is drawn.
                if (type == 100)
                {
                    if (img != null)
                        g.DrawImage(img, x, y2, u, v, w, h);
                }
                else
                {
                    // Type 1 drops any face column, and the change to u carries into later
                    // entries.
                    if (type == 1)
                        u = u % 32;
                    // When FLAG_REPLACE is set on a head overlay, the entry's renderId_ selects
                    // EquipImageData whose chimpanOffset_ moves it down. y2 is reset for each
                    // entry.
                    if (renderType == 3 && chara.Check(AppData.FLAG_REPLACE) && chara.renderId_[renderType][j] != -1)
                    {
                        EquipImageData equipImage = equipImageData_[chara.renderId_[renderType][j]];
                        y2 += equipImage.chimpanOffset_;
                    }

                    // For arms type 1 on rows at or below 64, u / 64 gives a direction column.
                    // Back arms skip columns 0 and 2 and other arms skip 1 and 3; for example u
                    // 130 gives column 2.
                    if (type == 0 && chara.GetArmsType() == 1 && v >= 64)
                    {
                        int dir = u / 64;
                        if (chara.CheckBackArms())
                        {
                            if (dir == 0 || dir == 2)
                            {
                                if (flagChimp)
                                    g.PopClip();
                                continue;
                            }
                        }
                        else
                        {
                            if (dir == 1 || dir == 3)
                            {
                                if (flagChimp)
                                    g.PopClip();
                                continue;
                            }
                        }
                    }

                    // Type 1 always uses the action sheet. Otherwise the normal sheet is used only
                    // when id is in range and the image exists.
                    if (action || type == 1)
                        g.DrawImage(resEquipAction_[type].img[id], x, y2, u, v, w, h);
                    else
                    {
                        Image[] ary = resEquipNormal_[type].img;
                        if (id < ary.Length && ary[id] != null)
                            g.DrawImage(ary[id], x, y2, u, v, w, h);
                    }
                }

                if (flagChimp)
                    g.PopClip();
            }
        }

        /// <summary>
        /// Draws one overlay across the whole frame: each entry finds its matching sprites, and
        /// type 0 matches layers 30-49, type 1 matches 0-9, type 2 matches 100 and type 3 matches
        /// 101. Any other type keeps the range 0..0.
        /// </summary>
        private void DrawRenderInfo(Graphics g, int x, int y, Character chara, int renderType, int[][] spary, int sebId, int frame, int headDir)
        {
            int[] renderInfo = chara.renderInfo_[renderType];
            for (int j = 0; j < renderInfo.Length; j++)
            {
                int type = renderInfo[j] >> 24 & 0xff;
                int id = renderInfo[j] >> 8 & 0xffff;

                if (type == 100)
                    continue;

                for (int k = 0; k < spary.Length; k++)
                {
                    int[] s = spary[k];
                    int ym = 0;
                    int yn = 0;
                    if (type == 0)
                    {
                        ym = 30; yn = 49;
                    }
                    if (type == 1)
                    {
                        ym = 0; yn = 9;
                    }
                    if (type == 2) ym = yn = 100;

                    if (type == 3) ym = yn = 101;

                    if (ym <= s[1] && s[1] <= yn)
                    {
                        int flipmod = s[8] * 1 + s[9] * 2;
                        if (flipmod != 0)
                            g.SetFlipMode(flipmod);

                        int u = s[2];
                        int v = s[3];

                        if (type == 1 && headDir != -1)
                        {
                            // With a body set for this sequence, the head is taken from the
                            // layer-0 sprite of the set's sequence for headDir at the same frame,
                            // and its position replaces s. Without a set, only the row is shifted.
                            int setno = AppData.BODY_PARAMS[sebId][2];
                            if (setno != -1)
                            {
                                int[][] tmpspary = resBody_.seb[AppData.BODY_SETS[setno][headDir]].GetSprites(frame);
                                for (int l = 0; l < tmpspary.Length; l++)
                                {
                                    if (tmpspary[l][1] == 0)
                                    {
                                        s = tmpspary[l];
                                        u = s[2];
                                        v = s[3];
                                        break;
                                    }
                                }
                            }
                            else v = v % 32 + headDir * 32;
                        }

                        if (type == 1)
                            u = u % 32;

                        g.DrawImage(resEquipAction_[type].img[id], x + s[6], y + s[7], u, v, s[4], s[5]);

                        if (flipmod != 0)
                            g.SetFlipMode(0);
                    }
                    // Independently of the type match, every body-part sprite (layers 50-199) also
                    // receives this entry's normal-sheet image at the sprite's own source
                    // rectangle.
                    if (50 <= s[1] && s[1] < 200)
                    {
                        int flipmod = s[8] * 1 + s[9] * 2;
                        if (flipmod != 0)
                            g.SetFlipMode(flipmod);

                        Image[] ary = resEquipNormal_[type].img;
                        if (id < ary.Length && ary[id] != null)
                            g.DrawImage(ary[id], x + s[6], y + s[7], s[2], s[3], s[4], s[5]);

                        if (flipmod != 0)
                            g.SetFlipMode(0);
                    }
                }
            }
        }

        public void DrawResident(Graphics g, int x, int y, int seb, int frame, int id)
        {
            // The frame wraps, so callers may pass an ever-growing counter.
            frame = frame % resResident_.seb[seb].GetMaxFrame();
            int[][] spary = resResident_.seb[seb].GetSprites(frame);
            for (int i = 0; i < spary.Length; i++)
            {
                int type = spary[i][1];
                if (type == -1) continue;
                // Layer -1 is skipped, layer 0 draws the caller's id image, and any other layer
                // indexes the resident images directly.
                if (type == 0)
                    type = id;

                int[] s = spary[i];

                int flipmod = s[8] * 1 + s[9] * 2;
                if (flipmod != 0)
                    g.SetFlipMode(flipmod);

                g.DrawImage(resResident_.img[type], x + s[6], y + s[7], s[2], s[3], s[4], s[5]);

                if (flipmod != 0)
                    g.SetFlipMode(0);
            }
        }

        // 追加メッセージの描画
        public void ClearPopupMessages()
        {
            popupMessages_.RemoveAllElements();
        }

        /// <summary>
        /// Defaults are key -1, start -1, length 44, wait 0, animation on and character -1.
        /// </summary>
        public void AddPopupMessage(int id, string msg) { AddPopupMessage(id, msg, -1, -1, 44, 0, true, -1, null);}
        public void AddPopupMessage(int id, string msg, int wait) { AddPopupMessage(id, msg, -1, -1, 44, wait, true, -1, null);}
        public void AddPopupMessage(int id, string msg, int start, int length) { AddPopupMessage(id, msg, -1, start, length, 0, true, -1, null); }
        public void AddPopupMessage(int id, string msg, int key, int start, int length, int wait) { AddPopupMessage(id, msg, key, start, length, wait, true, -1, null);}
        public void AddPopupMessage(int id, string msg, int key, int start, int length, int wait, bool isAnimation) { AddPopupMessage(id, msg, key, start, length, wait, isAnimation, -1, null);}
        public void AddPopupMessage(int id, string msg, int key, int start, int length, int wait, bool isAnimation, int character) { AddPopupMessage(id, msg, key, start, length, wait, isAnimation, character, null);}
        /// <summary>
        /// The state array holds counter, frame type, length, key, wait, animation flag and
        /// character. A message with text already present only rewinds that entry's counter when
        /// the new start is smaller, and its other fields and the new arg are ignored.
        /// </summary>
        public void AddPopupMessage(int id, string msg, int key, int start, int length, int wait, bool isAnimation, int character, int[] arg)
        {
            // 同じのは更新．
            for (int i = 0; i < popupMessages_.elementCount; i++)
            {
                object[] os = (object[])popupMessages_.elementData[i];
                TextLayout tl = (TextLayout)os[0];
                if (tl.GetText().Equals(msg))
                {
                    int[] pos = (int[])os[1];
                    if (pos[0] > start)
                        pos[0] = start;
                    return;
                }
            }

            TextLayout popupTl = new TextLayout();
            popupTl.SetColor(Graphics.GetColorOfRGB(12, 12, 11));
            // Languages other than Japanese get font size 10.
            if (!Language.Japanese())
                popupTl.SetFontSize(10);
            popupTl.SetText(msg);
            popupTl.Flush();
            // {TextLayout, {時間, ID, 長さ}}
            popupMessages_.AddElement(new object[]{popupTl, new int[]{start, id, length, key, wait, (isAnimation) ? 1 : 0, character}, arg});
        }

        public void RemovePopupMessages(int key)
        {
            // Iterating backwards keeps removals from shifting entries not yet visited.
            for (int i = popupMessages_.elementCount - 1; i >= 0; i--)
            {
                object[] os = (object[])popupMessages_.elementData[i];
                int[] pos = (int[])os[1];
                if (pos[3] == key)
                    popupMessages_.RemoveElementAt(i);
            }
        }

        public void DrawPopupMessage(Graphics g, int bottom)
        {
            DrawPopupMessage(g, bottom, false, -1);
        }

        public void DrawPopupMessage(Graphics g, int bottom, bool fukidashi)
        {
            DrawPopupMessage(g, bottom, fukidashi, -1);
        }

        public void DrawPopupMessage(Graphics g, int bottom, int key)
        {
            DrawPopupMessage(g, bottom, false, key);
        }

        /// <summary>
        /// The first pass sums heights upward from bottom to find the top. The second draws from
        /// the newest entry down to the oldest, so index 0 sits at the bottom with a taller
        /// 21-pixel frame.
        /// </summary>
        public void DrawPopupMessage(Graphics g, int bottom, bool fukidashi, int key)
        {
            GameView view = GameView.GetInstance();
            int[] hs = new int[popupMessages_.elementCount];
            int left = 0;
            int bottom2 = bottom;
            int width = view.GetGameWidth();

            bool modify = false;
            // ジオラマモード 開始
            if (width < GAME_WIDTH)
            {
                // Narrow screens are scaled down so the layout is computed at width GAME_WIDTH.
                g.PushMatrix(Matrix.ScaleTemporary((float)width / GAME_WIDTH, (float)width / GAME_WIDTH, 0, 0));
                // On narrow screens the scale is pushed and left/bottom are converted by
                // reference, so bottom2 is taken again afterwards.
                g.BeginLocalCoordination(ref left, ref bottom);
                bottom2 = bottom;
                modify = true;
            }

            for (int i = 0; i < popupMessages_.elementCount; i++)
            {
                object[] os = (object[])popupMessages_.elementData[i];
                int[] pos = (int[])os[1];

                // Entries still waiting take no space and are not drawn, and neither are entries
                // with another key when a key is given.
                if (pos[4] > 0)
                    continue;

                if (key != -1 && pos[3] != key)
                    continue;

                int start = pos[0];
                int end = 16 + pos[2];
                int max = 19;
                if (i == 0)
                    max = 21;

                int h = max;
                // Animated entries grow over their first 8 counts and shrink over their last 8,
                // with end = 16 + length. For length 44, a counter of 4 gives 19*4/8 = 9 and a
                // counter of 56 gives 19*5/8 = 11. Counters of 0 or below give no height.
                if (pos[5] == 1)
                {
                    if (start <= 8)
                        h = max * start / 8;
                    else if (start >= end - 8 + 1)
                        h = max * (end - start + 1) / 8;
                }
                hs[i] = h;
                if (h <= 0)
                    continue;

                bottom2 -= h;
            }

            int key_side_w = view.GetSideSoftWidth();
            if (frmGame_.CheckWorldMode())
                key_side_w = 0;
            // The right edge is at least GAME_WIDTH plus the side width. World mode drops the side
            // width, and gamepad mode 2 shifts the left edge past it.
            int right = ClampMin(view.GetGameWidth(), GAME_WIDTH + key_side_w);


            if (GamePad.GetInstance().GetMode() == 2)
            {
                left += key_side_w;
            }

            int width2 = right - key_side_w;

            int borderSize = 0;
            if (!Language.Japanese()) borderSize = 1;

            for (int i = popupMessages_.elementCount - 1; i >= 0; i--)
            {
                object[] os = (object[])popupMessages_.elementData[i];
                int[] pos = (int[])os[1];

                if (pos[4] > 0)
                    continue;

                if (key != -1 && pos[3] != key)
                    continue;

                int type = pos[1];
                TextLayout tl = (TextLayout)os[0];

                if (hs[i] <= 0)
                    continue;

                if (!fukidashi)
                {
                    int tw = width2 - 32 - (left + 8);
                    // For languages other than Japanese, the text is laid out again whenever the
                    // available width tw changes.
                    if (tl.GetRenderingWidth() != tw && !Language.Japanese())
                    {
                        tl.SetSize(tw, 12);
                        tl.SetAnchor(33);
                        tl.SetText(tl.GetText());
                        tl.Flush();
                        Log.Info("reset");
                    }

                    // The three slices span left to left+10, left+10 to width2-40 and width2-40 to
                    // width2, so they abut.
                    DrawSebScale(g, left, bottom2, 10, -1, resCom_.seb[30], type, 0, -1, 10, -1);
                    DrawSebScale(g, width2 - 40, bottom2, 40, -1, resCom_.seb[30], type, 200, -1, 40, -1);
                    DrawSebScale(g, left + 10, bottom2, width2 - left - 50, -1, resCom_.seb[30], type, 10, -1, 190, -1);
                    tl.Draw(g, left + 8, bottom2 + 6 + borderSize);
                }
                // bottom2 still advances when fukidashi suppresses drawing, so the positions stay
                // consistent.
                bottom2 += hs[i];
            }

            // ジオラマモード 終了
            if (modify)
            {
                // The coordinate state is undone in reverse order of setup.
                g.EndLocalCoordination();
                g.PopMatrix();
            }
        }

        /// <summary>
        /// Uses the same height rule as the drawing loop but ignores keys. The sum is built
        /// negatively and returned as its absolute value.
        /// </summary>
        public int GetPopupMessageHeight()
        {
            int h = 0;
            for (int i = 0; i < popupMessages_.elementCount; i++)
            {
                object[] os = (object[])popupMessages_.elementData[i];
                int[] pos = (int[])os[1];

                if (pos[4] > 0)
                    continue;

                int start = pos[0];
                int end = 16 + pos[2];
                int max = 19;
                if (i == 0)
                    max = 21;

                int h2 = max;
                if (pos[5] == 1)
                {
                    if (start <= 8)
                        h2 = max * start / 8;
                    else if (start >= end - 8 + 1)
                        h2 = max * (end - start + 1) / 8;
                }
                if (h2 <= 0)
                    continue;

                h -= h2;
            }
            return java.lang.JMath.Abs(h);
        }

        public void DrawPopupMessage(Graphics g, int id, string text, int bottom)
        {
            // Draws a single fixed 21-pixel frame above bottom at x 0, independent of the queue.
            int top = bottom - 21;
            resCom_.seb[30].DrawFrame(g, 0, top, resCom_.img, id, -1);

            g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
            g.DrawString2(text, 6, top + 6);
        }

        public void UpdatePopupMessage() { UpdatePopupMessage(-1); }
        public void UpdatePopupMessage(int key)
        {
            for (int i = popupMessages_.elementCount - 1; i >= 0; i--)
            {
                object[] os = (object[])popupMessages_.elementData[i];
                int[] pos = (int[])os[1];

                if (key != -1 && key != pos[3])
                    continue;

                // The wait is decremented first and the counter advances once it reaches 0, so
                // wait 3 holds for two ticks. After that the wait keeps falling below zero.
                if (--pos[4] > 0)
                    continue;

                int start = pos[0];
                pos[0] = ++start;

                int end = 16 + pos[2];
                // An entry is removed once its counter passes 16 + length. For example start -1
                // and length 44 last 62 advancing ticks.
                if (start > end)
                    popupMessages_.RemoveElementAt(i);
            }
        }

        public object[] GetPopupMessage(int key)
        {
            // Returns the most recently added entry with this key, or null.
            for (int i = popupMessages_.elementCount - 1; i >= 0; i--)
            {
                object[] os = (object[])popupMessages_.elementData[i];
                int[] pos = (int[])os[1];

                if (pos[3] == key)
                    return os;
            }
            return null;
        }

        // イベントの実行
        public SubForm ExecEvent(int id)
        {
            return ExecEvent(id, null, null);
        }

        public SubForm ExecEvent(int id, string args)
        {
            return ExecEvent(id, args, null);
        }
        
        public SubForm ExecEvent(int id, string args, int[] argi)
        {
            // Out-of-range ids run nothing and return null.
            if (id < 0 || eventData_.Length <= id)
                return null;

            if (args == null && save_ != null)
                args = save_.strs[0];

            EventData evd = eventData_[id];

            // Counts executions for CheckAlreadyEvent; eventNum_ may be absent, and then nothing
            // is counted.
            if (eventNum_ != null)
                eventNum_[id] = ClampMax(eventNum_[id] + 1, int.MaxValue);

            if (Config.PRINT && evd.execsScript_ == null)
                Log.Info("ID[" + id + "] のイベントは存在しません");

            return ExecuteScript(evd.execsScript_, true, args, argi, 0);
        }

        public bool CheckAlreadyEvent(int id)
        {
            if (id < 0 || eventData_.Length <= id)
                return false;
            return eventNum_[id] > 0;
        }

        public void AddDelayScript(int[][] script, string args, int[] argi, int wait)
        {
            DelayEvent de = new DelayEvent(GetDelayId(script), 0, wait, -1, save_.ints[13], args, argi);
            delayEvents_.AddElement(de);
        }

        public SubForm ExecuteScript(int[][] script, bool popup, string args, int[] argi, int line)
        {
            if (script == null)
                return null;

            if (args == null)
                args = save_.strs[0];

            // Arguments are kept in fields, replacing those of any earlier script, and each
            // DelayEvent created below copies them for the resumption.
            scriptArgStrings_ = args;
            scriptArgInts_ = argi;

            SubForm sub = null;
            DelayEvent de;
            for (int i = line; i < script.Length; i++)
            {
                int[] scr = script[i];
                int op = scr[0];

                // scrのPAUSE命令
                if (op == 3 && !Check(2))
                {
                    de = new DelayEvent(GetDelayId(script), i, FRAME_TIME * 5 / 6, -1, save_.ints[13], scriptArgStrings_, scriptArgInts_);
                    delayEvents_.AddElement(de);
                    return sub;
                }

                // インスクリ分
                switch (op)
                {
                case 5:
                    // Opcode 5 waits scr[1], optionally with an hour from scr[2], and resumes at
                    // the next line.
                    de = new DelayEvent(GetDelayId(script), i + 1, scr[1], -1, save_.ints[13], scriptArgStrings_, scriptArgInts_);
                    if (2 < scr.Length)
                        de.hour_ = scr[2];
                    delayEvents_.AddElement(de);
                    return sub;
                case 15:
                    Character chara = characters_[scr[1]];
                    // In state 0 the new villager's appearance is shown, the form enters state 12
                    // and the script resumes at the next line. Otherwise the villager appears
                    // directly and continue skips the generic handler.
                    if (frmGame_.state_ == 0)
                    {
                        frmGame_.AppearNewVillager(chara);

                        frmGame_.ChangeState(12);
                        de = new DelayEvent(GetDelayId(script), i + 1, 0, -1, save_.ints[13], scriptArgStrings_, scriptArgInts_);
                        delayEvents_.AddElement(de);
                        return sub;
                    }
                    else
                        frmGame_.AppearNewVillager(chara, true);
                    continue;
                case 26:
                    // With scr[1] 100, the whole script stops when any village character has equip
                    // slot 3 filled. Otherwise the instruction falls through to the generic
                    // handler.
                    if (scr[1] == 100)
                    {
                        for (int j = 0; j < characters_.Length; j++)
                        {
                            if (characters_[j].CheckVillage() && characters_[j].equip_[3] != -1)
                                return null;
                        }
                    }
                    break;
                default:
                    break;
                }

                sub = ExecuteScript(scr, popup, scriptArgStrings_, scriptArgInts_, script);
                // A sub form opened mid-script carries the rest of the script as its delayEvent_,
                // resuming at i + 1. On the last line the form is returned with no continuation.
                if (sub != null && i + 1 < script.Length)
                {
                    sub.delayEvent_ = new DelayEvent(GetDelayId(script), i + 1, 0, -1, save_.ints[13], scriptArgStrings_, scriptArgInts_);
                    return sub;
                }
                // インスクリ分ここまで
            }
            return sub;
        }

        public SubForm ExecuteScript(int[] scr, bool popup, string args, int[] argi)
        {
            // Runs one instruction with no enclosing script.
            return ExecuteScript(scr, popup, args, argi, null);
        }
    }
}
