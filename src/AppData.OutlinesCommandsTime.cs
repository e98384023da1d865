using System;

using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.form;
using bririlin.unity.graph;
using java.lang;
using data;
using game;

namespace main {
	/**
	 * ゲーム全体で共通に使用できるデータを集約するクラス
	 */
	public partial class AppData {

		/**
		 * 指定したSpriteの外周に枠線を付けて描画
		 * @param g 描画先
		 * @param seb Sprite
		 * @param images Image
		 * @param frame フレーム番号
		 * @param offset オフセット
		 * @param lineWidth 線の太さ
		 * @param color 色
		 */
		public void DrawOutline(Graphics g, int x, int y, Seb[] seb, Image[][] images, int[] frame, int[][] offset, int lineWidth, int color) {
			// Copies seb[0]'s rectangle into a fresh array, so growing the union here never
			// changes the rectangle held by seb[0]. Each rectangle is [left, top, right, bottom].
			int[] boundary = new int[4];
			JSystem.Arraycopy(seb[0].GetBoundingRect(), 0, boundary, 0, boundary.Length);
			boundary[0] += offset[0][0];
			boundary[1] += offset[0][1];
			boundary[2] += offset[0][0];
			boundary[3] += offset[0][1];
			// Widens the rectangle to the union of all parts, each moved by its own offset. seb,
			// images, frame and offset must all have at least seb.Length entries.
			for(int i = 1; i < seb.Length; i++) {
				int[] bounding = seb[i].GetBoundingRect();
				int left = bounding[0] + offset[i][0];
				int top = bounding[1] + offset[i][1];
				int right = bounding[2] + offset[i][0];
				int bottom = bounding[3] + offset[i][1];
				if(left < boundary[0]) {
					boundary[0] = left;
				}
				if(top < boundary[1]) {
					boundary[1] = top;
				}
				if(right > boundary[2]) {
					boundary[2] = right;
				}
				if(bottom > boundary[3]) {
					boundary[3] = bottom;
				}
			}
			// Buffer size is the union plus one line width per side. For example, left -10, right
			// 30 and lineWidth 2 give 30 - (-10) + 4 = 44.
			int ox = boundary[2] - boundary[0] + lineWidth * 2;
			int oy = boundary[3] - boundary[1] + lineWidth * 2;
			// Both buffers are cached across calls and replaced together, so they always share a
			// size. They only ever grow. A later, smaller sprite reuses the larger buffers, which
			// is why the fills cover the whole image but the final copy takes only ox by oy.
			if(imgOutline1_ != null) {
				if(imgOutline1_.GetWidth() < ox || imgOutline1_.GetHeight() < oy) {
					graOutline1_.Dispose(false);
					graOutline1_ = null;
					imgOutline1_.Dispose();
					imgOutline1_ = null;
					graOutline2_.Dispose(false);
					graOutline2_ = null;
					imgOutline2_.Dispose();
					imgOutline2_ = null;
				}
			}
			if(imgOutline1_ == null) {
				imgOutline1_ = Image.CreateImage(ox, oy, Image.Format.RGB24, Image.Filter.Default);
				graOutline1_ = imgOutline1_.GetGraphics();
				imgOutline2_ = Image.CreateImage(ox, oy, Image.Format.RGB24, Image.Filter.Default);
				graOutline2_ = imgOutline2_.GetGraphics();
			}
			graOutline1_.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			graOutline1_.FillRect(0, 0, imgOutline1_.GetWidth(), imgOutline1_.GetHeight());
			graOutline1_.SetRenderMode(0, 0, 0);
			for(int i = 0; i < seb.Length; i++) {
				// Draws the sprite at the eight neighbour offsets (0, lineWidth or 2*lineWidth on
				// each axis, skipping the centre), giving a silhouette lineWidth wider on every
				// side.
				for(int yy = 0; yy < 3; yy++) {
					for(int xx = 0; xx < 3; xx++) {
						if(yy == 1 && xx == 1) {
							continue;
						}
						// Subtracting boundary[0] and boundary[1] moves the union's top-left to
						// buffer (0,0). Each part keeps its own offset relative to the others.
						seb[i].DrawFrame(graOutline1_, xx * lineWidth - boundary[0] + offset[i][0], yy * lineWidth - boundary[1] + offset[i][1], images[i], frame[i], -1);
					}
				}
			}
			graOutline1_.SetRenderMode(0, 255, 0);
			graOutline2_.SetColor(color);
			graOutline2_.FillRect(0, 0, imgOutline2_.GetWidth(), imgOutline2_.GetHeight());
			graOutline2_.SetRenderMode(2, 255, 255);
			graOutline2_.DrawImage(imgOutline1_, 0, 0, 0, 0, ox, oy);
			graOutline2_.SetRenderMode(0, 0, 0);
			for(int i = 0; i < seb.Length; i++) {
				// Redraws the real sprites at the centre position (lineWidth, lineWidth) over the
				// color layer, so only the widened rim shows the outline color.
				seb[i].DrawFrame(graOutline2_, lineWidth - boundary[0] + offset[i][0], lineWidth - boundary[1] + offset[i][1], images[i], frame[i], -1);
			}
			graOutline2_.SetRenderMode(0, 255, 0);
			// Black becomes transparent, so an outline color of pure black (0,0,0) would vanish.
			// Pure black pixels inside the sprite also drop out.
			imgOutline2_.SetTransparentColor(Graphics.GetColorOfRGB(0, 0, 0));
			imgOutline2_.SetTransparentEnabled(true);
			// Undoes the buffer shift: the sprites land where DrawFrame at (x, y) would have put
			// them, with the outline reaching lineWidth beyond.
			g.DrawImage(imgOutline2_, x + boundary[0] - lineWidth, y + boundary[1] - lineWidth, 0, 0, ox, oy);
		}

		/**
		 * 指定したSpriteの外周に枠線を付けて描画
		 * @param g 描画先
		 * @param seb Sprite
		 * @param images Image
		 * @param frame フレーム番号
		 * @param lineWidth 線の太さ
		 * @param color 色
		 */
		public void DrawOutline(Graphics g, int x, int y, Seb seb, Image[] images, int frame, int lineWidth, int color) {
			// This rectangle is only read, so the sprite's own array is used without a copy.
			int[] boundary = seb.GetBoundingRect();
			int ox = boundary[2] - boundary[0] + lineWidth * 2;
			int oy = boundary[3] - boundary[1] + lineWidth * 2;
			if(imgOutline1_ != null) {
				if(imgOutline1_.GetWidth() < ox || imgOutline1_.GetHeight() < oy) {
					graOutline1_.Dispose(false);
					graOutline1_ = null;
					imgOutline1_.Dispose();
					imgOutline1_ = null;
					graOutline2_.Dispose(false);
					graOutline2_ = null;
					imgOutline2_.Dispose();
					imgOutline2_ = null;
				}
			}
			if(imgOutline1_ == null) {
				imgOutline1_ = Image.CreateImage(ox, oy, Image.Format.RGB24, Image.Filter.Default);
				graOutline1_ = imgOutline1_.GetGraphics();
				imgOutline2_ = Image.CreateImage(ox, oy, Image.Format.RGB24, Image.Filter.Default);
				graOutline2_ = imgOutline2_.GetGraphics();
			}
			graOutline1_.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			graOutline1_.FillRect(0, 0, imgOutline1_.GetWidth(), imgOutline1_.GetHeight());
			graOutline1_.SetRenderMode(0, 0, 0);
			for(int yy = 0; yy < 3; yy++) {
				for(int xx = 0; xx < 3; xx++) {
					if(yy == 1 && xx == 1) {
						continue;
					}
					seb.DrawFrame(graOutline1_, xx * lineWidth - boundary[0], yy * lineWidth - boundary[1], images, frame, -1);
				}
			}
			graOutline1_.SetRenderMode(0, 255, 0);
			graOutline2_.SetColor(color);
			graOutline2_.FillRect(0, 0, imgOutline2_.GetWidth(), imgOutline2_.GetHeight());
			graOutline2_.SetRenderMode(2, 255, 255);
			graOutline2_.DrawImage(imgOutline1_, 0, 0, 0, 0, ox, oy);
			graOutline2_.SetRenderMode(0, 0, 0);
			seb.DrawFrame(graOutline2_, lineWidth - boundary[0], lineWidth - boundary[1], images, frame, -1);
			graOutline2_.SetRenderMode(0, 255, 0);
			imgOutline2_.SetTransparentColor(Graphics.GetColorOfRGB(0, 0, 0));
			imgOutline2_.SetTransparentEnabled(true);
			g.DrawImage(imgOutline2_, x + boundary[0] - lineWidth, y + boundary[1] - lineWidth, 0, 0, ox, oy);
		}

		/**
		 * 指定した画像の範囲の外周に枠線を付けて描画
		 * @param g 描画先
		 * @param img Image
		 * @param u 切り出しx座標
		 * @param v 切り出しy座標
		 * @param w 切り出し幅
		 * @param h 切り出し高さ
		 * @param lineWidth 線の太さ
		 * @param color 色
		 */
		public void DrawOutline(Graphics g, int x, int y, Image img, int u, int v, int w, int h, int lineWidth, int color) {
			// Unlike the sprite overloads, these buffers are created per call and disposed at the
			// end, so this overload does not touch the cached ones.
			Image imgOutline = Image.CreateImage(w + lineWidth * 2, h + lineWidth * 2, Image.Format.RGB24, Image.Filter.Default);
			Image imgOutline2;
			Graphics graOutline = imgOutline.GetGraphics();
			imgOutline2 = Image.CreateImage(imgOutline.GetWidth(), imgOutline.GetHeight(), Image.Format.RGB24, Image.Filter.Default);
			Graphics graOutline2 = imgOutline2.GetGraphics();
			graOutline.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			graOutline.FillRect(0, 0, imgOutline.GetWidth(), imgOutline.GetHeight());
			graOutline.SetRenderMode(0, 0, 0);
			for(int yy = 0; yy < 3; yy++) {
				for(int xx = 0; xx < 3; xx++) {
					if(yy == 1 && xx == 1) {
						continue;
					}
					graOutline.DrawImage(img, xx * lineWidth, yy * lineWidth, u, v, w, h);
				}
			}
			graOutline.SetRenderMode(0, 255, 0);
			graOutline2.SetColor(color);
			graOutline2.FillRect(0, 0, imgOutline2.GetWidth(), imgOutline2.GetHeight());
			graOutline2.SetRenderMode(2, 255, 255);
			graOutline2.DrawImage(imgOutline, 0, 0);
			graOutline2.SetRenderMode(0, 0, 0);
			graOutline2.DrawImage(img, lineWidth, lineWidth, u, v, w, h);
			graOutline2.SetRenderMode(0, 255, 0);
			imgOutline2.SetTransparentColor(Graphics.GetColorOfRGB(0, 0, 0));
			imgOutline2.SetTransparentEnabled(true);
			g.DrawImage(imgOutline2, x - lineWidth, y - lineWidth);
			graOutline.Dispose(false);
			imgOutline.Dispose();
			graOutline2.Dispose(false);
			imgOutline2.Dispose();
		}

		/**
		 * IDで参照できるリストに再構成
		 * @param list リスト
		 * @param id リストの種類
		 */
		public BaseData[] AdjustDataList(BaseData[] list, int id) {
			//要素数を抽出
			int maxId = 0;
			// The result is indexed by id_ and is max id_ + 1 long. Unused ids stay null, a later
			// duplicate id overwrites an earlier one, and a negative id_ throws. An empty list
			// gives a one-element array holding null.
			for(int i = 0; i < list.Length; i++) {
				if(maxId < list[i].id_) {
					maxId = list[i].id_;
				}
			}
			maxId++;
			BaseData[] list2 = null;
			if(id == 0) {
				// The array's runtime element type is the subtype, so every element of list must
				// be of the type matching id, or the store throws ArrayTypeMismatchException. id
				// must be 0 to 4.
				list2 = new ChipModel[maxId];
			}
			if(id == 1) {
				list2 = new EventData[maxId];
			}
			if(id == 2) {
				list2 = new TerritoryData[maxId];
			}
			if(id == 3) {
				list2 = new MotionSetData[maxId];
			}
			if(id == 4) {
				list2 = new StageObjectData[maxId];
			}
			for(int i = 0; i < list.Length; i++) {
				list2[list[i].id_] = list[i];
			}
			return list2;
		}

		/**
		 * 時間帯に含まれているか
		 * @param time 現在の時間
		 * @param start 開始時間
		 * @param end 終了時間
		 * @return trueならば時間帯に含まれている
		 */
		public static bool CheckTimeZone(int time, int start, int end) {
			// When start > end the span wraps past the top of the range. With start 20 and end 5,
			// times 22 and 3 are inside and 10 is not. When start == end, no time is inside.
			if(start > end) {
				return start <= time || time < end;
			}
			return start <= time && time < end;
		}

		/**
		 * 検索
		 * @param array 配列
		 * @param key 検索する値
		 * @return listの先頭から検索し，最初にkeyと同じものの存在する先頭からのオフセット．
		 * 		存在しなかったら-1
		 */
		public static int Search(int[] array, int key) {
			if(array == null) {
				return -1;
			}
			for(int i = 0; i < array.Length; i++) {
				if(array[i] == key) {
					return i;
				}
			}
			return -1;
		}

		/**
		 * 検索
		 * @param array 配列
		 * @param key 検索する値
		 * @return listの先頭から検索し，最初にkeyと同じものの存在する先頭からのオフセット．
		 * 		存在しなかったら-1
		 */
		public static int Search(int[] array, int key, int none) {
			// A null array returns -1, not none.
			if(array == null) {
				return -1;
			}
			for(int i = 0; i < array.Length; i++) {
				if(array[i] == key) {
					return i;
				}
			}
			return none;
		}
		/**
		 * 検索
		 * @param array 配列
		 * @param key 検索する値
		 * @return listの先頭から検索し，最初にkeyと同じものの存在する先頭からのオフセット．
		 * 		存在しなかったら-1
		 */
		public static int Search(string[] array, string key) {
			if(array == null) {
				return -1;
			}
			for(int i = 0; i < array.Length; i++) {
				// The == check lets a null key match a null element.
				if(array[i] == key || (array[i] != null && array[i].Equals(key))) {
					return i;
				}
			}
			return -1;
		}

		/**
		 * 検索
		 * @param array 配列
		 * @param key 検索する値
		 * @return listの先頭から検索し，最初にkeyと同じものの存在する先頭からのオフセット．
		 * 		存在しなかったら-1
		 */
		public static int Search(string[] array, string key, int none) {
			if(array == null) {
				return -1;
			}
			for(int i = 0; i < array.Length; i++) {
				if(array[i] == key || (array[i] != null && array[i].Equals(key))) {
					return i;
				}
			}
			return none;
		}

		/**
		 * 見つける
		 * @param chara キャラの番号
		 * @return 主人公の一覧から指定したキャラの番号に対応するものの人
		 */
		public Human SearchHuman(int chara) {
			return SearchHuman(chara, allHumans_);
		}

		/**
		 * 見つける
		 * @param chara キャラの番号
		 * @param humans 主人公の一覧
		 * @return 主人公の一覧から指定したキャラの番号に対応するものの人
		 */
		public Human SearchHuman(int chara, FastVector humans) {
			int index = SearchHumanIndex(chara, humans);
			if(index == -1) {
				return null;
			}
			return (Human)humans.elementData[index];
		}

		/**
		 * 見つける
		 * @param chara キャラの番号
		 * @return 主人公の一覧から指定したキャラの番号に対応するものの人の番号
		 */
		public int SearchHumanIndex(int chara) {
			return SearchHumanIndex(chara, allHumans_);
		}

		/**
		 * 見つける
		 * @param chara キャラの番号
		 * @param humans 主人公の一覧
		 * @return 主人公の一覧から指定したキャラの番号に対応するものの人の番号
		 */
		public int SearchHumanIndex(int chara, FastVector humans) {
			for(int i = 0; i < humans.elementCount; i++) {
				Human human = (Human)humans.elementData[i];
				if(human.characterIndex_ == chara) {
					return i;
				}
			}
			return -1;
		}

		/**
		 * コマンドをポインタ付きで描画
		 * @param g 描画
		 * @param str 文字
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param margin ポインタを描画するために空けるスペース
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame) {
			return DrawCommand(g, str, x, y, anchor, active, margin, cursor, form, frame, COLOR_COMMAND_TEXT);
		}

		/**
		 * コマンドをポインタ付きで描画
		 * @param lf フォーム設定
		 * @param g 描画
		 * @param str 文字
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param margin ポインタを描画するために空けるスペース
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawCommand(TextFormat lf, Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame) {
			return DrawCommand(lf, g, str, x, y, anchor, active, margin, cursor, form, frame, COLOR_COMMAND_TEXT);
		}

		/**
		 * コマンドをポインタ付きで描画
		 * @param g 描画
		 * @param str 文字
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param margin ポインタを描画するために空けるスペース
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @param selectTextColor 選択中のときの文字の色
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame, int selectTextColor) { 
			return DrawCommand(null, g, str, x, y, anchor, active, margin, cursor, form, frame, selectTextColor);
		}

		/**
		 * コマンドをポインタ付きで描画
		 * @param lf フォーム設定
		 * @param g 描画
		 * @param str 文字
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param margin ポインタを描画するために空けるスペース
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @param selectTextColor 選択中のときの文字の色
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawCommand(TextFormat lf, Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame, int selectTextColor) {
			// -1 means the font size was not changed. Otherwise this holds the size to restore
			// after drawing, so the caller's font comes back unchanged.
			int tmpFont = -1;
			Font font = g.GetFont(null);
			// The form settings move, anchor and resize the text only when the language is not
			// Japanese.
			if(!Language.Japanese() && lf != null) {
				if(lf.GetFont() != -1 && lf.GetFont() != font.GetSize()) {
					tmpFont = font.GetSize();
					font.SetSize(lf.GetFont(), true);
					g.SetFont(font);
				}
				x = (int)lf.GetX(x);
				y = (int)lf.GetY(y);
				anchor = lf.GetAnchor(anchor);
			}
			int ox = font.StringWidth(str);
			int oy = font.GetHeight();
			int[] xy = Graphics.GetAnchorPosition(x, y, ox, oy, anchor);
			int color = g.GetColor();
			if(active && IsTopForm(form)) {
				g.SetColor(COLOR_COMMAND_BG);
				g.FillRect(xy[0] - margin, xy[1] - 1, ox + margin * 2, oy + 2);
				// Text drawn in gray (128,128,128) keeps that color even when selected.
				if(color != Graphics.GetColorOfRGB(128, 128, 128)) {
					color = selectTextColor;
				}
			}
			g.SetColor(color);
			g.DrawString(str, xy[0], xy[1]);
			if(cursor && IsTopForm(form)) {
				// Taking the frame modulo the pointer's frame count lets callers pass an
				// ever-growing counter.
				resCom_.DrawSeb(g, xy[0] + ox + margin + 7, xy[1] + 6, 10, frame % resCom_.seb[10].GetMaxFrame());
			}
			if(tmpFont != -1) {
				font.SetSize(tmpFont, true);
				g.SetFont(font);
			}
			// The returned area is 4 pixels wider on each side and 1 pixel taller above and below
			// than the filled highlight. It is a shared array that the next call overwrites, so
			// copy it to keep it.
			drawCommand_tmp[0] = xy[0] - margin - 4;
			drawCommand_tmp[1] = xy[1] - 1 - 1;
			drawCommand_tmp[2] = ox + margin * 2 + 8;
			drawCommand_tmp[3] = oy + 2 + 2;
			return drawCommand_tmp;
		}

		/**
		 * コマンドのテキストをポインタ付きで描画
		 * @param g 描画対象
		 * @param str テキスト
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param w テキスト幅
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawCommand(Graphics g, string str, int x, int y, int w, int anchor, bool active, bool cursor, FormBase form, int frame) {
			Font font = g.GetFont(null);
			int oy = font.GetHeight();
			int color = g.GetColor();
			if(active) {
				g.SetColor(COLOR_COMMAND_BG);
				g.FillRect(x, y - 1, w, oy + 2);
				if(color != Graphics.GetColorOfRGB(128, 128, 128)) {
					color = COLOR_COMMAND_TEXT;
				}
			}
			g.SetColor(color);
			// With no vertical anchor bit set, 32 is added before layout.
			if((anchor & (Graphics.VCENTER | Graphics.BOTTOM)) == 0) {
				anchor |= Graphics.VCENTER;
			}
			TextLayout.Draw(g, str, x, y, w, 12, color, 0, anchor);
			if(cursor && IsTopForm(form)) {
				resCom_.DrawSeb(g, x + w + 7, y + 6, 10, frame % resCom_.seb[10].GetMaxFrame());
			}
			drawCommand_tmp[0] = x;
			drawCommand_tmp[1] = y - 1;
			drawCommand_tmp[2] = w;
			drawCommand_tmp[3] = oy + 2;
			return drawCommand_tmp;
		}

		/**
		 * 選択肢をポインタ付きで描画
		 * @param g 描画
		 * @param str 文字
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param margin ポインタを描画するために空けるスペース
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawSelect(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame) {
			return DrawSelect(g, str, x, y, anchor, active, margin, cursor, form, frame, COLOR_SELECT_TEXT, false);
		}

		/**
		 * 選択肢をポインタ付きで描画
		 * @param g 描画
		 * @param str 文字
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param margin ポインタを描画するために空けるスペース
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @param selectTextColor 選択中のときの文字の色
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawSelect(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame, int selectTextColor) {
			return DrawSelect(g, str, x, y, anchor, active, margin, cursor, form, frame, selectTextColor, false);
		}

		/**
		 * 選択肢をポインタ付きで描画
		 * @param g 描画
		 * @param str 文字
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param margin ポインタを描画するために空けるスペース
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @param shadow 影を描画するか
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawSelect(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame, bool shadow) {
			return DrawSelect(g, str, x, y, anchor, active, margin, cursor, form, frame, COLOR_SELECT_TEXT, shadow);
		}

		/**
		 * 選択肢をポインタ付きで描画
		 * @param g 描画
		 * @param str 文字
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param margin ポインタを描画するために空けるスペース
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @param selectTextColor 選択中のときの文字の色
		 * @param shadow 影を描画するか
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawSelect(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame, int selectTextColor, bool shadow) {
			Font font = g.GetFont(null);
			int ox = font.StringWidth(str);
			int oy = font.GetHeight();
			int[] xy = Graphics.GetAnchorPosition(x, y, ox, oy, anchor);
			int color = g.GetColor();
			if(active && IsTopForm(form)) {
				g.SetColor(COLOR_SELECT_BG);
				g.FillRect(xy[0] - margin, xy[1] - 1, ox + margin * 2, oy + 2);
				if(color != Graphics.GetColorOfRGB(128, 128, 128)) {
					color = selectTextColor;
				}
			}
			// The shadow is drawn in black one pixel down and right before the text, so the text
			// stays on top.
			if(shadow) {
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.DrawString(str, xy[0] + 1, xy[1] + 1);
			}
			g.SetColor(color);
			g.DrawString(str, xy[0], xy[1]);
			if(cursor && IsTopForm(form)) {
				resCom_.DrawSeb(g, xy[0] + ox + margin + 7, xy[1] + 6, 10, frame % resCom_.seb[10].GetMaxFrame());
			}
			// The returned area matches the highlight exactly. It is a shared array that the next
			// call overwrites.
			drawSelect_tmp[0] = xy[0] - margin;
			drawSelect_tmp[1] = xy[1] - 1;
			drawSelect_tmp[2] = ox + margin * 2;
			drawSelect_tmp[3] = oy + 2;
			return drawSelect_tmp;
		}

		/**
		 * 選択肢のテキストをポインタ付きで描画
		 * @param g 描画対象
		 * @param str テキスト
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param w テキスト幅
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawSelect(Graphics g, string str, int x, int y, int w, int anchor, bool active, bool cursor, FormBase form, int frame) {
			return DrawSelect(g, str, x, y, w, anchor, active, cursor, form, frame, false);
		}

		/**
		 * 選択肢のテキストをポインタ付きで描画
		 * @param g 描画対象
		 * @param str テキスト
		 * @param x 描画x座標
		 * @param y 描画y座標
		 * @param w テキスト幅
		 * @param anchor アンカー
		 * @param active 選択中か
		 * @param cursor ポインタを描画するか
		 * @param form 対象フォーム（描画の管理用）
		 * @param frame ポインタのフレーム
		 * @param shadow 影を描画するか
		 * @return コマンドの描画範囲．[0]はX座標，[1]はY座標，[2]は幅，[3]は高さ
		 */
		public int[] DrawSelect(Graphics g, string str, int x, int y, int w, int anchor, bool active, bool cursor, FormBase form, int frame, bool shadow) {
			Font font = g.GetFont(null);
			int oy = font.GetHeight();
			int color = g.GetColor();
			if(active) {
				g.SetColor(COLOR_SELECT_BG);
				g.FillRect(x, y - 1, w, oy + 2);
				if(color != Graphics.GetColorOfRGB(128, 128, 128)) {
					color = COLOR_SELECT_TEXT;
				}
			}
			g.SetColor(color);
			if((anchor & (Graphics.VCENTER | Graphics.BOTTOM)) == 0) {
				anchor |= Graphics.VCENTER;
			}
			TextLayout.Draw(g, str, x, y, w, 12, color, 0, anchor);
			if(cursor && IsTopForm(form)) {
				resCom_.DrawSeb(g, x + w + 7, y + 6, 10, frame % resCom_.seb[10].GetMaxFrame());
			}
			drawSelect_tmp[0] = x;
			drawSelect_tmp[1] = y;
			drawSelect_tmp[2] = w;
			drawSelect_tmp[3] = oy;
			return drawSelect_tmp;
		}

		public int GetMainBGM() {
			return 1;
		}
		/**
		 * 記録全てに１引数を加算
		 * @param type 記録タイプ
		 * @param index データのインデックス
		 * @param add 加算する値
		 */
		public void AddReport(int type, int index, int add) {
			// Adds to every report set. type and index must be in range for each one.
			for(int i = 0; i < recordReports_.Length; i++) {
				recordReports_[i][type][index] += add;
			}
		}
		/**
		 * ガベージコレクタを起動
		 */
		public static void Gc() {
		}
		/**
		 * ソートする
		 * @param list ソート対象
		 */
		public static void Sort(int[] list) {
			Sort(list, true);
		}
		/**
		 * ソートする
		 * @param list ソート対象
		 * @param order 昇順か降順か
		 */
		public static void Sort(int[] list, bool order) {
			// Bubble sort in place: true is ascending, false is descending. Only strictly
			// out-of-order neighbours swap, so equal values keep their order. Empty and
			// one-element lists are left as they are.
			if(order) {
				for(int i = 0; i < list.Length - 1; i++) {
					for(int j = list.Length - 1; i < j; j--) {
						if(list[j - 1] > list[j]) {
							int tmp = list[j];
							list[j] = list[j - 1];
							list[j - 1] = tmp;
						}
					}
				}
			} else {
				for(int i = 0; i < list.Length - 1; i++) {
					for(int j = list.Length - 1; i < j; j--) {
						if(list[j - 1] < list[j]) {
							int tmp = list[j];
							list[j] = list[j - 1];
							list[j - 1] = tmp;
						}
					}
				}
			}
		}

		/**
		 * 現在の時間（秒）を得る
		 * @return 現在の時間
		 */
		public int GetTime() {
			return GetTime(save_.ints[7], save_.ints[8]);
		}

		/**
		 * 現在の時間（時間）を得る
		 * @return 現在の時間
		 */
		public int GetHour() {
			return GetTime() / TIME_HOUR;
		}


		/**
		 * 指定された日時を秒数に変換する
		 * @param week 日
		 * @param time 時間
		 * @return ゲーム開始時からの秒数
		 */
		public int GetTime(int week, int time) {
			int result = 0;
			// For example, week 5 and time 4000 give (5 % 4) * 21600 + 4000 / 4 = 21600 + 1000 =
			// 22600. A negative week gives a negative result.
			result += (week % 4) * 21600;
			result += time / 4;
			return result;
		}

		/**
		 * 昼夜判定
		 */
		public int GetTimezone() {
			return GetTimezone(GetTime());
		}

		/**
		 * 昼夜判定
		 * @param time 時間
		 * @return 0は昼，1は夕方，2は夜
		 */
		public int GetTimezone(int time) {
			// Hours 9 to 16 give 0, hours 20 and up or 4 and below give 2, and hours 5 to 8 and 17
			// to 19 give 1.
			int hour = time / TIME_HOUR;
			if(9 <= hour && hour <= 16) {
				return 0;
			}
			if(20 <= hour || hour <= 4) {
				return 2;
			}
			return 1;
		}
		/**
		 * 夜かどうか
		 * @return 昼(透視など見えるようになる状態)ならばfalse
		 */
		public bool CheckNight() {
			return GetTimezone(GetTime()) == 2;
		}
		/**
		 * 夜かどうか
		 * @param time 時間
		 * @return 昼(透視など見えるようになる状態)ならばfalse
		 */
		public bool CheckNight(int time) {
			return GetTimezone(time) == 2;
		}
		/**
		 * ランプの視界が有効か
		 * @return 有効ならばtrue
		 */
		public bool CheckLamp() {
			int hour = GetTime() / TIME_HOUR;
			// Covers hours 19 to 5, one hour wider on each side than the night band of
			// GetTimezone.
			if(19 <= hour || hour <= 5) {
				return true;
			}
			return false;
		}

		/**
		 * @return 点(x, y)は指定した多角形の中にあるか
		 */
		internal bool CheckPointInPolygon(int x, int y, int[][] aPoint) {
			// Winding count: each edge crossing the horizontal line through (x, y) to the right of
			// the point adds or subtracts 1. A nonzero total means inside, so self-overlapping
			// areas count as inside too.
			int count = 0;
			int[] p = aPoint[0];
			bool xGreater = x <= p[0];
			bool yGreater = y <= p[1];
			bool nextXGreater;
			bool nextYGreater;
			int[] point;
			// Running i up to Length and taking i % Length closes the polygon with the edge from
			// the last vertex back to the first. aPoint needs at least one vertex.
			for(int i = 1; i < aPoint.Length + 1; i++) {
				point = aPoint[i % aPoint.Length];
				nextXGreater = x <= point[0];
				nextYGreater = y <= point[1];
				if(yGreater != nextYGreater) {
					if(xGreater == nextXGreater) {
						if(xGreater) {
							count += !yGreater ? 1 : -1;
						}
					} else {
						// Only reached when the edge's ends lie on opposite sides of y, which
						// needs different y values, so the divisor is never zero. The crossing x
						// is rounded by integer division.
						if(x <= p[0] + (point[0] - p[0]) * (y - p[1]) / (point[1] - p[1])) {
							count += !yGreater ? 1 : -1;
						}
					}
				}
				p = point;
				xGreater = nextXGreater;
				yGreater = nextYGreater;
			}
			return (0 != count);
		}

		/**
		 * 吹き出しウィンドウの描画
		 * @param g 描画先
		 * @param x 中心x座標
		 * @param y 中心y座標
		 * @param width 吹き出しの幅
		 */
		public void DrawFukidashiWindow(Graphics g, int x, int y, int width) {
			DrawFukidashiWindow(g, x, y, width, true);
		}
		/**
		 * 吹き出しウィンドウの描画
		 * @param g 描画先
		 * @param x 中心x座標
		 * @param y 中心y座標
		 * @param width 吹き出しの幅
		 * @param fukiTail しっぽを描画するか
		 */
		public void DrawFukidashiWindow(Graphics g, int x, int y, int width, bool fukiTail) {
			// Rounds the width up to even and adds 4. For example, 31 becomes 36 and 30 becomes
			// 34.
			width = width + width % 2 + 4;
			resCom_.DrawSeb(g, x - width / 2, y, 13, 0);
			resCom_.DrawSeb(g, x + width / 2, y, 13, 1);
			{
				int[] spr = resCom_.seb[13].GetSprite(2, 0);
				// Tiles the middle piece across the width and clips the last tile to what is left.
				// The piece width spr[4] must be above 0, or this loop never ends.
				for(int i = 0; i < width; ) {
					int w = spr[4];
					if(i + w > width) {
						w = width - i;
					}
					g.DrawImage(resCom_.img[spr[1]], x - width / 2 + i + spr[6], y + spr[7], spr[2], spr[3], w, spr[5]);
					i += w;
				}
			}
			if(fukiTail) {
				resCom_.DrawSeb(g, x, y, 13, 3);
			}
		}
		/**
		 * 吹き出し座標取得
		 * @param y 中心y座標
		 * @param fukidashiId 吹き出しid
		 * @param time アニメーション時間
		 */
		public int GetFukidashiY(int y, int fukidashiId, int time) {
			if(fukidashiId >= FUKIDASHITEXT.Length) {
				return y;
			}
			// Type 1 bobs up one pixel every 4 ticks for the first 16 ticks only. Type 4 keeps
			// bobbing. Ids at or above the text count leave y unchanged.
			int type = FUKIDASHIPARAM[fukidashiId][0];
			int drawY = y;
			if(type == 1) {
				if(time < 16) {
					drawY = y - ((time / 4) % 2);
				}
			} else if(type == 2) {
				drawY = y - Graph.Easing(0, 3, 3, time, 0);
			} else if(type == 3) {
				drawY = y + Graph.Easing(0, 3, 3, time, 0);
			} else if(type == 4) {
				drawY = y - ((time / 4) % 2);
			} else if(type == 5) {
				drawY = y - ClampMax(time, 4) + 2;
			}
			return drawY;
		}
		/**
		 * 吹き出し描画
		 * @param g 描画対象
		 * @param x 中心x座標
		 * @param y 中心y座標
		 * @param fukidashiId テキストid
		 * @param time アニメーション時間
		 */
		public void DrawFukidashi(Graphics g, int x, int y, int fukidashiId, int time) {
			if(fukidashiId >= FUKIDASHITEXT.Length) {
				return;
			}
			int drawY = GetFukidashiY(y, fukidashiId, time);
			string text = FUKIDASHITEXT[fukidashiId];
			int color = g.GetColor();
			Balloon balloon = new Balloon(text, -15972869);
			if(FUKIDASHIPARAM[fukidashiId][1] == 1) {
				balloon.TextColor = -51144;
			}
			if(fukidashiId == 9 || fukidashiId == 11 || fukidashiId == 13) {
				balloon.SetSpace(null, 0, resCom_.seb[58], 0, 0, 0, null);
			}
			if(fukidashiId == 10 || fukidashiId == 12 || fukidashiId == 14) {
				balloon.SetSpace(null, 0, resCom_.seb[58], 1, 0, 0, null);
			}
			balloon.Draw(g, x, drawY);
			// The caller's color is restored after the balloon draws.
			g.SetColor(color);
		}
		/**
		 * 吹き出し描画
		 * @param g 描画対象
		 * @param x 中心x座標
		 * @param y 中心y座標
		 * @param fukidashiId テキストid
		 * @param time アニメーション時間
		 */
		public void DrawFukidashiOrigin(Graphics g, int x, int y, int fukidashiId, int time) {
			if(fukidashiId >= FUKIDASHITEXT.Length) {
				return;
			}
			int drawY = GetFukidashiY(y, fukidashiId, time);
			resCom_.DrawSeb(g, x, drawY, 14, fukidashiId);
		}
		/**
		 * 吹き出しの上書き判定
		 * @param src 上書きする吹き出しid
		 * @param dest 上書きされるかもしれない吹き出しid
		 * @return 上書きされるならばtrue
		 */
		public bool CheckFukidashiPriority(int src, int dest) {
			// Since every id other than -1 has priority 0, any bubble overrides any other. A
			// source of -1 overrides only -1.
			return GetFukidashiPriority(src) >= GetFukidashiPriority(dest);
		}
		/**
		 * 吹き出し判定
		 * @param fukidashi 吹き出しのid
		 * @return 判定値
		 */
		public int GetFukidashiPriority(int fukidashi) {
			if(fukidashi == -1) {
				return -1;
			}
			return 0;
		}
		/**
		 * 指定した区間を等間隔するのに必要なオフセットと幅を得る
		 * @param left 分割前の左座標
		 * @param right 分割前の右座標
		 * @param padding 間隔
		 * @param index 位置
		 * @param max 要素数
		 * @return 座標と幅．[0]は座標，[1]は座標＋幅
		 */
		public int[] GetEvenlyDivisionArea(int left, int right, int padding, int index, int max) {
			if(max == 1) {
				getEvenlyDivisionArea_tmp_[0] = left;
				getEvenlyDivisionArea_tmp_[1] = right;
				// The returned array is a shared field, and the next call overwrites it.
				return getEvenlyDivisionArea_tmp_;
			}
			// Integer division leaves any remainder unused at the right end. For example, 0 to 100
			// with padding 10 and max 3 gives width 26, and index 2 spans 72 to 98. max must not
			// be 0.
			int width = (right - left - padding * (max - 1)) / max;
			getEvenlyDivisionArea_tmp_[0] = left + index * (width + padding);
			getEvenlyDivisionArea_tmp_[1] = left + index * (width + padding) + width;
			return getEvenlyDivisionArea_tmp_;
		}

		/**
		 * @return 主人公の一覧から指定したIDに対応する主人公
		 */
		public Human SearchHumanId(int id) {
			for(int i = 0; i < allHumans_.elementCount; i++) {
				Human human = (Human)allHumans_.elementData[i];
				if(human.id_ == id) {
					return human;
				}
			}
			return null;
		}
		/// <summary>
		/// Sorts descending in place, the same as Sort(list, false).
		/// </summary>
		public void BubbleSort(int[] list) {
			for(int i = 0; i < list.Length - 1; i++) {
				for(int j = list.Length - 1; i < j; j--) {
					if(list[j - 1] < list[j]) {
						int tmp = list[j];
						list[j] = list[j - 1];
						list[j - 1] = tmp;
					}
				}
			}
		}

		public void ClearZSortObjects() {
			// Resets all four lists; zlist must be 0 to 3.
			for(int i = 0; i < 4; i++) {
				gameObjectSize_[i] = 0;
			}
		}

		public void ClearZSortObjects(int listId) {
			gameObjectSize_[listId] = 0;
		}

		public void InsertGameObject(int zlist, int type, int id, int depth, int seb, int frame, int x, int y) {
			// Defaults are flag 0, layer -1 and alpha 255.
			InsertGameObject(zlist, type, id, depth, seb, frame, x, y, 0, -1);
		}

		public void InsertGameObject(int zlist, int type, int id, int depth, int seb, int frame, int x, int y, int flag) {
			InsertGameObject(zlist, type, id, depth, seb, frame, x, y, flag, -1, 255);
		}

		public void InsertGameObject(int zlist, int type, int id, int depth, int seb, int frame, int x, int y, int flag, int layer) {
			InsertGameObject(zlist, type, id, depth, seb, frame, x, y, flag, layer, 255);
		}

		public void InsertGameObject(int zlist, int type, int id, int depth, int seb, int frame, int x, int y, int flag, int layer, int alpha) {
			int[][] listZorder = gameObjects_[zlist];
			int count = gameObjectSize_[zlist];
			// When full, the list grows by 100 slots and keeps the old rows. Slots are reused
			// across frames, and clearing only resets the count.
			if(listZorder.Length <= count) {
				int[][] tmp = new int[listZorder.Length + 100][];
				for(int i = 0; i < listZorder.Length; i++) {
					tmp[i] = listZorder[i];
				}
				for(int i = listZorder.Length; i < tmp.Length; i++) {
					tmp[i] = new int[10];
				}
				gameObjects_[zlist] = listZorder = tmp;
			}
			// Slot layout: type, id, depth, seb, frame, x, y, flag, layer, alpha.
			int[] o = listZorder[count];
			o[0] = type;
			o[1] = id;
			o[2] = depth;
			o[3] = seb;
			o[4] = frame;
			o[5] = x;
			o[6] = y;
			o[7] = flag;
			o[8] = layer;
			o[9] = alpha;
			gameObjectSize_[zlist]++;
		}

		public void DrawZSortObjects(Graphics g, int zlist) {
			DrawZSortObjects(g, zlist, -1);
		}

	}
}
