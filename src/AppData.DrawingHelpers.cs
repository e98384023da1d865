/*
 * Helpers for the partial AppData class: packing bool and int arrays into byte arrays that start
 * with a count, drawing windows, boxes, rounded rectangles, 3D boxes and scroll bars with
 * ui.Graphics, and drawing Seb sprites by walking the sprite records of a frame. It also holds
 * clamps and array utilities, random numbers, isometric and top-view coordinate conversion,
 * save-flag bits and season time. Many methods return a shared scratch array field (drawSeb_tmp,
 * getIsometricView_tmp, getCellCenter_tmp and others), so a caller must copy the values before
 * calling the same method again. In the sprite methods, index 1 of a record picks the image, 2–3
 * are passed as the source position, 4–5 as the size and 6–7 as the offset from x,y.
 */
namespace main {
using java.util;
using ui = bririlin.unity.ui;
using util = bririlin.unity.util;
public partial class AppData {

/// <summary>
/// The layout is the count from StreamUtil.WriteInt, then one byte per flag (1 or 0).
/// ByteArrayToBoolean must read the same layout.
/// </summary>
public byte[] BooleanToByteArray(bool[] bools) {
java.io.ByteArrayOutputStream bos = new java.io.ByteArrayOutputStream();
util.StreamUtil.WriteInt(bos,bools.Length);
for(int i=0;i<bools.Length;i++){
// Each flag becomes one byte after the count, so {true,false} is written as the count 2 followed
// by 1 and 0.
util.StreamUtil.WriteByte(bos,bools[i]?((sbyte)1):((sbyte)0));
}
byte[] src = bos.ToByteArray();
bos.Close();
return src;
}
/// <summary>
/// -1 tells the overload below to size the result from the stored count.
/// </summary>
public bool[] ByteArrayToBoolean(byte[] src){
return ByteArrayToBoolean(src,-1);
}
/// <summary>
/// With size -1 the stored count is used. Otherwise the result has exactly size entries, and the
/// loop reads only up to the smaller of the two counts. With stored 3 and size 5, entries 3 and 4
/// stay false; with size 2, only two bytes are read. Only a byte equal to 1 reads as true. Any
/// other negative size makes the array creation throw.
/// </summary>
public bool[] ByteArrayToBoolean(byte[] src,int size) {
java.io.ByteArrayInputStream bis = new java.io.ByteArrayInputStream(src);
int size0 = util.StreamUtil.ReadInt(bis);
if(size==-1){size=size0;}
bool[] bools = new bool[size];
for(int i=0;i<size0&&i<bools.Length;i++){
bools[i] = util.StreamUtil.ReadByte(bis)==1;
}
bis.Close();
return bools;
}
/// <summary>
/// Same layout as BooleanToByteArray, except that each value is written with WriteInt.
/// ByteArrayToInt reads it back.
/// </summary>
public byte[] IntToByteArray(int[] ints) {
java.io.ByteArrayOutputStream bos = new java.io.ByteArrayOutputStream();
util.StreamUtil.WriteInt(bos,ints.Length);
for(int i=0;i<ints.Length;i++){
util.StreamUtil.WriteInt(bos,ints[i]);
}
byte[] src = bos.ToByteArray();
bos.Close();
return src;
}
public int[] ByteArrayToInt(byte[] src){
return ByteArrayToInt(src,-1);
}
/// <summary>
/// Same rules as ByteArrayToBoolean: -1 takes the stored count, missing entries stay 0 and surplus
/// entries are not read.
/// </summary>
public int[] ByteArrayToInt(byte[] src,int size) {
java.io.ByteArrayInputStream bis = new java.io.ByteArrayInputStream(src);
int size0 = util.StreamUtil.ReadInt(bis);
if(size==-1){size=size0;}
int[] ints = new int[size];
for(int i=0;i<size0&&i<ints.Length;i++){
ints[i]  = util.StreamUtil.ReadInt(bis);
}
bis.Close();
return ints;
}
/// <summary>
/// Each element is cast to JInteger, so any other element type throws at the cast.
/// </summary>
public int[] IntegerVectorToIntAry(Vector ary) {
int[] tmp = new int[ary.Size()];
for(int i=0;i<tmp.Length;i++){
tmp[i] = ((java.lang.JInteger)ary.ElementAt(i)).IntValue();
}
return tmp;
}

/// <summary>
/// Reads elementData directly, and only up to elementCount, so spare capacity beyond the live
/// elements is ignored.
/// </summary>
public int[] IntegerVectorToIntAry(util.FastVector ary) {
int[] tmp = new int[ary.elementCount];
for(int i=0;i<tmp.Length;i++){
tmp[i] = ((java.lang.JInteger)ary.elementData[i]).IntValue();
}
return tmp;
}

/// <summary>
/// Treats 20 frames as one second: 30 frames give 1500. The multiply comes first so precision is
/// not lost, but frames above about 2.1 million overflow int.
/// </summary>
public int FrameToMilliSecond(int frame) {
return (1000*frame)/20;
}

public void DrawWindow(ui.Graphics g,int width,int height,int top,string title){
// Uses 120 as the default x at which the title is centred.
DrawWindow(g,width,height,top,title,120);
}
public void DrawWindow(ui.Graphics g,int width,int height,int top,string title,int center) {
// After the soft-label translation, the part before the last space is translated on its own and
// the tail, including the space, is kept. For example "Shop 3/5" becomes the translated "Shop"
// plus " 3/5".
title = util.Language.TranslateSoftLabel(title);
int c = title.LastIndexOf(' ');
if(c!=-1){
var title1 = java.lang.StringEx.SubstringJ(title,0,c);
var title2 = util.Language.TranslateText(title1, true);
// The title is replaced only when the translation actually changed the text.
if(title1!=title2){
title = title2 + java.lang.StringEx.SubstringJ(title,c);
}
}

// The window is centred in a GAME_WIDTH by GAME_WIDTH area, and top moves it down.
int w = GAME_WIDTH;
int h = GAME_WIDTH;
int x = (w-width  )/2;
int y = (h-height )/2 + top;

// The size check comes after the position maths, so non-positive sizes draw nothing at all.
if(width<=0||height<=0){
return;
}

/*-----タイトル-----*/
g.SetColor(42 , 40 , 46 );
// The title bar is a dark 20-pixel strip one pixel outside the window, then a light 19-pixel
// strip, then sprite 57 stretched to width-2.
g.FillRect(x -1, y -1-1, width +2, 20f);
g.SetColor(239,231,210);
g.FillRect(x -1+1, y -1-1+1, width , 19f);

// Full scale with maxWidth set, so the sprite's width is forced to width-2 while its height stays
// as drawn.
DrawSeb(g,x +1, y, resCom_.seb[57], resCom_.img, 0 , 1000 , 1000 , width -2, -1);

g.SetColor(246,255,242);
// The title is centred on center, not on the window's middle, so a window placed elsewhere needs
// its own center value.
g.DrawString(title, center,y+2, ui.Graphics.HCENTER | ui.Graphics.TOP );

// The body starts 18 pixels lower, and its height loses those 18, so a height of 18 or less draws
// only the title bar.
y += 18;
height -= 18;

if(height<=0){return;}

/*-----外枠-----*/
g.SetColor( 42 , 40 , 46 );
g.DrawRect(x -1, y, width +1, height);

/*-----背景-----*/
g.SetColor( 209, 218, 151);
g.FillRect(x , y , width , height);

/*-----縁取り-----*/
g.SetColor( 154 , 163 , 84 );
// The inner border is drawn only when there is room for it inside the outer frame.
if(width-1>0&&height-1>0){
g.DrawRect(x , y , width -1, height -1);
}
}

public void DrawBox(ui.Graphics g,int BoxX1,int BoxY1,int BoxX2,int BoxY2){
DrawBox(g,BoxX1,BoxY1,BoxX2,BoxY2,0);
}
/// <summary>
/// Boxes 6 pixels or less in either direction draw nothing. The box is drawn as a fill, three
/// nested outlines, then four corner frames head..head+3, in the order top-left, top-right,
/// bottom-right, bottom-left. head chooses which set of four consecutive frames is used.
/// </summary>
public void DrawBox(ui.Graphics g,int BoxX1,int BoxY1,int BoxX2,int BoxY2,int head){
int w = BoxX2-BoxX1;
int h = BoxY2-BoxY1;
if(w-6<=0||h-6<=0){
return;
}
g.SetColor(244, 245, 241);
g.FillRect(BoxX1, BoxY1 , w ,h);
g.SetColor(201, 195, 9);
g.DrawRect2(BoxX1, BoxY1 , w ,h);
g.SetColor(239, 242, 213);
g.DrawRect2(BoxX1 +1,BoxY1 +1,w -2,h -2);
g.SetColor(222, 224, 9);
g.DrawRect2(BoxX1 +2,BoxY1 +2,w -4,h -4);

resCom_.seb[RESCOM_SEB_WNDCORNER].DrawFrame(g,BoxX1,BoxY1,resCom_.img,head+0 ,-1);
resCom_.seb[RESCOM_SEB_WNDCORNER].DrawFrame(g,BoxX2,BoxY1,resCom_.img,head+1 ,-1);
resCom_.seb[RESCOM_SEB_WNDCORNER].DrawFrame(g,BoxX2,BoxY2,resCom_.img,head+2 ,-1);
resCom_.seb[RESCOM_SEB_WNDCORNER].DrawFrame(g,BoxX1,BoxY2,resCom_.img,head+3 ,-1);
}
/// <summary>
/// Each straight edge is shortened by r at both ends. The four quarter arcs sit in 2r squares at
/// the corners (90° top-left, 180° bottom-left, 0° top-right, 270° bottom-right). w and h need to
/// be at least 2r for the edges to meet.
/// </summary>
public void DrawArcRect(ui.Graphics g,int x,int y,int w,int h,int r){
g.DrawLine(x    ,y+r,x    ,y+h-r, 1f);
g.DrawLine(x+w  ,y+r,x+w  ,y+h-r, 1f);
g.DrawLine(x+r  ,y  ,x+w-r,y   , 1f);
g.DrawLine(x+r  ,y+h,x+w-r,y+h , 1f);
g.DrawArc(x    ,y    ,r*2, r*2,  90f, 90f, 1f);
g.DrawArc(x    ,y+h-r*2,r*2, r*2, 180f, 90f, 1f);
g.DrawArc(x+w-r*2,y    ,r*2, r*2,   0f, 90f, 1f);
g.DrawArc(x+w-r*2,y+h-r*2,r*2, r*2, 270f, 90f, 1f);
}

/// <summary>
/// The fill is four edge strips, a centre rectangle and four quarter pies. For w=20, h=10, r=3 the
/// centre is 14 by 4 and each side strip is 3 by 4.
/// </summary>
public void FillArcRect(ui.Graphics g,int x,int y,int w,int h,int r){
int d = r*2;
g.FillRect(x ,y+r,r, h-d);
g.FillRect(x+w-r,y+r,r, h-d);
g.FillRect(x +r  ,y  ,w-d,r);
g.FillRect(x +r  ,y+h-r,w-d,r);
g.FillRect(x +r  ,y+r,w-d,h-d);
g.FillArc(x    ,y    ,r*2, r*2,  90f, 90f);
g.FillArc(x    ,y+h-r*2,r*2, r*2, 180f, 90f);
g.FillArc(x+w-r*2,y    ,r*2, r*2,   0f, 90f);
g.FillArc(x+w-r*2,y+h-r*2,r*2, r*2, 270f, 90f);
}

public void DrawFillArcRect(ui.Graphics g,int x,int y,int w,int h,int r,int r0,int g0,int b0,int r1,int g1,int b1){
g.SetColor(ui.Graphics.GetColorOfRGB(r0, g0, b0));
// The fill is inset by one pixel, and the outline uses w-1 and h-1, so everything stays inside the
// w by h box.
FillArcRect(g,x+1,y+1,w-2,h-2,r);
g.SetColor(ui.Graphics.GetColorOfRGB(r1, g1, b1));
DrawArcRect(g,x,y,w-1,h-1,r);
}
public void DrawFillArcRect(ui.Graphics g,int x,int y,int w,int h,int r,int color1,int color2){
g.SetColor(color1);
FillArcRect(g,x+1,y+1,w-2,h-2,r);
g.SetColor(color2);
DrawArcRect(g,x,y,w-1,h-1,r);
}

/// <summary>
/// Each row of colors is r,g,b. Row 0 is the outer border, row 2 the top and left highlight, row 3
/// the bottom and right shade, and row 1 the inner fill.
/// </summary>
public void Draw3DBox(ui.Graphics g,int offset_x, int offset_y, int width, int height, int[][] colors ){
int fx = offset_x; //下地の左上
int fy = offset_y;
int fw = width;
int fh = height;
g.SetColor(ui.Graphics.GetColorOfRGB(colors[0][0],colors[0][1],colors[0][2]));
g.DrawRect(fx, fy , fw -1, fh -1);

int ox = offset_x +1; //下地の枠の左上
int oy = offset_y +1;
int ow = width  -2;
int oh = height -2;
g.SetColor(ui.Graphics.GetColorOfRGB(colors[2][0],colors[2][1],colors[2][2]));
g.DrawLine(ox,oy,ox+ow-1,oy,1f);
g.DrawLine(ox,oy+1,ox,oy+oh-2,1f);
g.SetColor(ui.Graphics.GetColorOfRGB(colors[3][0],colors[3][1],colors[3][2]));
g.DrawLine(ox,oy+oh-1,ox+ow-1,oy+oh-1,1f);
g.DrawLine(ox +ow-1,oy+1,ox +ow-1,oy+oh-1-1,1f);

int cx = offset_x +2; //カーソルの左上
int cy = offset_y +2;
int cw = width  -4;
int ch = height -4;
g.SetColor(ui.Graphics.GetColorOfRGB(colors[1][0],colors[1][1],colors[1][2]));
g.FillRect(cx,cy,cw,ch);

}

public bool IsTopForm(bririlin.unity.form.FormBase formBase) {
var manager = form.FormManager.GetInstance();
// A reference comparison with the FormManager's current top form.
return formBase == manager.GetTopForm();
}
public int[] DrawSeb(ui.Graphics g,int x,int y,ui.Seb seb,ui.Image[] imgs,int frame,int w1000,int h1000){
return DrawSeb(g,x,y,seb,imgs,frame,w1000,h1000,-1,-1);
}
/// <summary>
/// Scale is in thousandths, clamped to 0..1000; at 0 nothing is drawn. Returns the shared
/// drawSeb_tmp {x,y,w,h}: the smallest sprite x and y, and the largest w and largest h taken
/// separately, not a union rectangle. If no sprite is drawn it returns {x,y,0,0}. With g null
/// nothing is drawn but the measurement still runs.
/// </summary>
public int[] DrawSeb(ui.Graphics g,int x,int y,ui.Seb seb,ui.Image[] imgs,int frame,int w1000,int h1000,int maxWidth,int maxHeight){
drawSeb_tmp[0]=x;
drawSeb_tmp[1]=y;
drawSeb_tmp[2]=0;
drawSeb_tmp[3]=0;
w1000 = Clamp(w1000,0,1000);
h1000 = Clamp(h1000,0,1000);

if(w1000<=0||h1000<=0){
return drawSeb_tmp;
}


int seb_count = 0;
foreach(int[] data in seb.GetSprites(frame)){
if(data[1]<0){continue;}
int width  = maxWidth;
int height = maxHeight;

if(width==-1){width = data[4];}
if(height==-1){height = data[5];}

ui.Image img = imgs[data[1]];

// Scaled size is (size-1)*scale/1000+1, so a width of 61 at 500 becomes 31.
int w = (width-1) * w1000 / 1000;
int h = (height-1) * h1000 / 1000;

w++;
h++;

if(g!=null){
// A target larger than the sprite happens only when maxWidth or maxHeight exceeds it. That case is
// stretched from the capped source; otherwise the sprite is cut to w by h from its source corner.
if(data[4]<w||data[5]<h){
g.DrawScaledImage(img, x+data[6], y+data[7], w, h, data[2], data[3],ClampMax(w,data[4]), ClampMax(h,data[5]) );
}else{
g.DrawImage (img, x+data[6], y+data[7], data[2], data[3], w, h);
}
}

int tx = x+data[6];
int ty = y+data[7];
if(seb_count==0){
drawSeb_tmp[0]=tx;
drawSeb_tmp[1]=ty;
drawSeb_tmp[2]=w;
drawSeb_tmp[3]=h;
}else{
if(drawSeb_tmp[0]>tx){drawSeb_tmp[0]=tx;}
if(drawSeb_tmp[1]>ty){drawSeb_tmp[1]=ty;}
if(drawSeb_tmp[2]<w ){drawSeb_tmp[2]=w;}
if(drawSeb_tmp[3]<h ){drawSeb_tmp[3]=h;}
}
seb_count++;
}
return drawSeb_tmp;
}

/// <summary>
/// Moves the source x by ucnt sprite widths to pick a cell in a horizontal strip. If that cell
/// would reach the image's right edge, it falls back to the first cell.
/// </summary>
public void DrawSebU(ui.Graphics g,int x,int y,ui.Seb seb,ui.Image[] imgs,int frame,int ucnt) {
foreach(int[] data in seb.GetSprites(frame)){
ui.Image img = imgs[data[1]];
if(data[2]+ucnt*data[4]+data[4]<img.GetWidth()){
g.DrawImage(img, x+data[6], y+data[7], data[2]+ucnt*data[4], data[3], data[4], data[5]);
}else{
g.DrawImage(img, x+data[6], y+data[7], data[2], data[3], data[4], data[5]);
}
}
}

/// <summary>
/// Same cell choice as the overload above, but for the single record returned by GetSprite for
/// frame and layer.
/// </summary>
public void DrawSebU(ui.Graphics g,int x,int y,ui.Seb seb,ui.Image[] imgs,int frame,int layer,int ucnt) {
int[] data = seb.GetSprite(frame, layer);
ui.Image img = imgs[data[1]];
if(data[2]+ucnt*data[4]+data[4]<img.GetWidth()){
g.DrawImage(img, x+data[6], y+data[7], data[2]+ucnt*data[4], data[3], data[4], data[5]);
}else{
g.DrawImage(img, x+data[6], y+data[7], data[2], data[3], data[4], data[5]);
}
}

/// <summary>
/// Same as DrawSebU, but steps down by sprite heights and checks against the image height.
/// </summary>
public void DrawSebV(ui.Graphics g,int x,int y,ui.Seb seb,ui.Image[] imgs,int frame,int vcnt){
foreach(int[] data in seb.GetSprites(frame)){
ui.Image img = imgs[data[1]];
if(data[3]+vcnt*data[5]+data[5]<img.GetHeight()){
g.DrawImage(img, x+data[6], y+data[7], data[2], data[3]+vcnt*data[5], data[4], data[5]);
}else{
g.DrawImage(img, x+data[6], y+data[7], data[2], data[3], data[4], data[5]);
}
}
}


/// <summary>
/// Every record is drawn from the one img; the record's image index only matters for skipping
/// negatives.
/// </summary>
public void DrawSeb(ui.Graphics g,int x,int y,ui.Seb seb,ui.Image img,int frame){
foreach(int[] data in seb.GetSprites(frame)){
if(data[1]<0){continue;}
g.DrawImage(img, x+data[6], y+data[7], data[2], data[3], data[4], data[5]);
}
}
public void DrawSebReverse(ui.Graphics g,int x,int y,ui.Seb seb,int frame,ui.Image[] imgs){
foreach(int[] data in seb.GetSprites(frame)){
if(data[1]<0){continue;}
// Only the position is mirrored around x (offset and width subtracted); the pixels are drawn
// unflipped.
g.DrawImage(imgs[data[1]], x-data[6]-data[4], y+data[7], data[2], data[3], data[4], data[5]);
}
}
/// <summary>
/// Images come from the seb's own manager. A width or height of -1 keeps the sprite's size.
/// </summary>
public void DrawSebScale(ui.Graphics g,int x,int y,ui.Seb seb,int frame,int width,int height ){
var resMan = seb.GetManager();
foreach(int[] data in seb.GetSprites(frame)){
if(data[1]<0){continue;}
int dw = width;
int dh = height;
if(dw==-1){dw = data[4];}
if(dh==-1){dh = data[5];}
ui.Image img = resMan.img[data[1]];
g.DrawScaledImage(img, x+data[6], y+data[7], dw,dh, data[2], data[3] ,data[4], data[5] );
}
}

/// <summary>
/// Each argument equal to -1 falls back to the sprite record's own value for that field.
/// </summary>
public void DrawSebScale(ui.Graphics g,int x,int y,int width,int height,ui.Seb seb,int frame,int sx,int sy,int swidth,int sheight ){
var resMan = seb.GetManager();
foreach(int[] data in seb.GetSprites(frame)){
if(data[1]<0){continue;}
int dw = (width !=-1)?width:data[4];
int dh = (height!=-1)?height:data[5];
int dsx= (sx    !=-1)?sx:data[2];
int dsy= (sy    !=-1)?sy:data[3];
int dsw= (swidth!=-1)?swidth:data[4];
int dsh= (sheight!=-1)?sheight:data[5];
ui.Image img = resMan.img[data[1]];
g.DrawScaledImage(img, x+data[6], y+data[7], dw, dh, dsx, dsy, dsw, dsh );
}
}

public bool IsPushSoftLabel(int softlabel){
// Key 0 is passed as the default extra key.
return IsPushSoftLabel(softlabel,0);
}
public bool IsPushSoftLabel(int softlabel,int key){
string label_l = canvas_.GetSoftLabelL();
string label_r = canvas_.GetSoftLabelR();
// && binds tighter than ||, so a pulse of key returns true whatever the labels. Otherwise the left
// soft key counts only while the left label equals softLabels_[softlabel], and likewise the right
// key with the right label.
if(label_l.Equals(softLabels_[softlabel]) && canvas_.CheckKeyPulse(2097152) || canvas_.CheckKeyPulse(key) ) {
return true;
}
if(label_r.Equals(softLabels_[softlabel]) && canvas_.CheckKeyPulse(4194304) || canvas_.CheckKeyPulse(key) ) {
return true;
}
return false;
}

/// <summary>
/// max is applied before min, so if min exceeds max the result is min.
/// </summary>
public static int Clamp(int val,int min,int max){
if(val>max){val = max;}
if(val<min){val = min;}
return val;
}
public static float Clamp(float val,float min,float max){
if(val>max){val = max;}
if(val<min){val = min;}
return val;
}

public static long Clamp(long val,long min,long max){
if(val>max){val = max;}
if(val<min){val = min;}
return val;
}

public static int ClampMin(int val,int min){
if(val<min){return min;}
return val;
}
public static int ClampMax(int val,int max){
if(val>max){return max;}
return val;
}
public static long ClampMin(long val,long min){
if(val<min){return min;}
return val;
}
public static long ClampMax(long val,long max){
if(val>max){return max;}
return val;
}
public static float ClampMin(float val,float min){
if(val<min){return min;}
return val;
}
public static float ClampMax(float val,float max){
if(val>max){return max;}
return val;
}

public static int Max(int v1,int v2){
if(v1<v2){return v2;}
return v1;
}
public static int Min(int v1,int v2){
if(v1<v2){return v1;}
return v2;
}

//3桁ごとに区切り文字を付加する。
public static string CommaSeparate(long value) {
// The sign is taken off first and put back at the end: -1234567 gives "-1,234,567".
bool minus = value < 0;
if (minus) {
value = -value;
}
string src = "" + value;
string result = "";
int mod = 0;
for (int i = src.Length - 1; i >= 0; i--) {
// A comma goes before each further digit once three digits have been taken from the right.
if (mod > 0 && (mod % 3) == 0) {
result = ',' + result;
}
result = src[i] + result;
mod++;
}
if (minus) {
result = "-" + result;
}
return result;
}

/// <summary>
/// Returns the shared getBRectSeb_tmp: the frame's bounding rectangle moved by x,y, with its size
/// unchanged.
/// </summary>
public int[] GetBRectSeb(ui.Seb seb,int x,int y,int frame){
short[] b = seb.GetBoundingRect(frame);
getBRectSeb_tmp[0]=x + b[0];
getBRectSeb_tmp[1]=y + b[1];
getBRectSeb_tmp[2]=b[2];
getBRectSeb_tmp[3]=b[3];
return getBRectSeb_tmp;
}

public void DrawVerticalScroll(ui.Graphics g,int x,int y,int w,int h, int value,int maximum,int largeChange) {
// Raising maximum to at least largeChange-1 keeps the thumb no longer than the track.
if(maximum<largeChange-1) { maximum = largeChange - 1; }
resCom_.DrawSeb(g,x,y,52 ,0);
resCom_.DrawSeb(g,x,y+h-2,52 ,1);

int[] fore1 = resCom_.seb[52].GetSprite(2,0);
int forey = y+2;
int foreh = h-4;
// The track body tiles frame 2 in pieces of the sprite's height, and the last piece is cut to what
// remains.
while(foreh>0) {
int h0 = ClampMax(fore1[5] , foreh );
g.DrawImage(resCom_.img[fore1[1]], x+fore1[6], forey+fore1[7], fore1[2],fore1[3], fore1[4],h0);
foreh -= h0;
forey += h0;
}
      
x--;
y += 2;
h -= 4;
// Thumb length is largeChange*h/(maximum+1) inside the 4-pixel-shorter track. With track 100,
// maximum 99, largeChange 20 and value 40, bar is 20, max is 80 and the thumb moves 40*80/80 = 40
// down.
int bar = Clamp((largeChange * h / (maximum + 1)),0,h);
h -= bar;
int max = maximum + 1 - largeChange;
if(max>0) {
value = ClampMax(value, max);
if(maximum>0) {
y += (value * h / max);
}
}

// Thumb caps are frames 3 and 4, above and below; its body tiles frame 5 the same way as the
// track.
resCom_.DrawSeb(g,x,y-2,52 ,3);
resCom_.DrawSeb(g,x,y+bar,52 ,4);
int[] fore2 = resCom_.seb[52].GetSprite(5,0);
forey = y;
foreh = bar;
while(foreh>0) {
int h0 = ClampMax(fore2[5] , foreh );
g.DrawImage(resCom_.img[fore2[1]], x+fore2[6], forey+fore2[7], fore2[2],fore2[3], fore2[4],h0);
foreh -= h0;
forey += h0;
}
}

public void DrawHorizontalScroll(ui.Graphics g,int x,int y,int w,int h, int value,int maximum,int largeChange) {
if(maximum<largeChange-1) { maximum = largeChange - 1; }
// The track is flat colour. The thumb starts at value*w/(maximum+1) and is
// largeChange*w/(maximum+1) wide, cut at the right end; if no width is left, nothing more is
// drawn. Its four corner pixels are repainted in the track colour. With w 100, maximum 99, value
// 40 and largeChange 20, the thumb starts at x+40 and is 20 wide.
g.SetColor(ui.Graphics.GetColorOfRGB(59, 194, 228));    g.FillRect(x,   y+1, w-2, 1f);    g.FillRect(x,   y, 1f, h);    g.FillRect(x-1+w-2,   y, 1f, h);    if(maximum<0) maximum = 0;    int bx = x + value * w / (maximum +1);    int bw = largeChange * w / (maximum +1);    if(bx + bw > x+w) bw = (x+w-bx);    if(bw<=0) return;    g.SetColor(ui.Graphics.GetColorOfRGB(13, 161, 225));    g.FillRect( bx,   y,  bw, h);    g.SetColor(ui.Graphics.GetColorOfRGB(59, 194, 228));     g.FillRect(bx,    y,       1f, 1f);         g.FillRect(bx,    y+h-1,   1f, 1f);     g.FillRect(bx+bw-1,y,       1f, 1f);     g.FillRect(bx+bw-1,y+h-1,   1f, 1f);     
}

public static void Randomize(long seed){
// Seeds the one static random shared by Random().
random.SetSeed(seed);
}

public static int Random(int n){
// n of 0 or less is logged first; n of 0 then throws in the modulo. For n>0 the remainder lies in
// -(n-1)..n-1, so Abs gives 0..n-1.
if(n<=0){apdat_.AddErrorLog("random("+n+")");}
return java.lang.JMath.Abs(random.NextInt()%n);
}

/// <summary>
/// The default cell is 30 across per step and 15 down, so (2,1) maps to (30,45).
/// </summary>
public int GetIsometricX(int xi, int yi){
return xi*30 - yi*30;
}
public int GetIsometricY(int xi, int yi, int stepY){
return yi*stepY + xi*stepY;
}

public int GetIsometricX(int xi, int yi, int stepX){
return xi*stepX - yi*stepX;
}
public int GetIsometricY(int xi, int yi){
return yi*15 + xi*15;
}
/// <summary>
/// Both GetIsometric overloads write into the same shared getIsometricView_tmp.
/// </summary>
public int[] GetIsometric(int xi, int yi) {
getIsometricView_tmp[0]= GetIsometricX(xi, yi);
getIsometricView_tmp[1]= GetIsometricY(xi, yi);
return getIsometricView_tmp;
}
public int[] GetIsometric(int xi, int yi, int stepX, int stepY) {
getIsometricView_tmp[0]= GetIsometricX(xi, yi, stepX);
getIsometricView_tmp[1]= GetIsometricY(xi, yi, stepY);
return getIsometricView_tmp;
}
public int[] GetCellCenter(int xi, int yi, int ofsx, int ofsy) {
// Adding 30,15 reaches the middle of the diamond. The ofs values move within the cell at 2 across
// to 1 down.
getCellCenter_tmp[0]= GetIsometricX(xi, yi)+30+(ofsx-ofsy)*2;
getCellCenter_tmp[1]= GetIsometricY(xi, yi)+ 15+(ofsx+ofsy)*1;
return getCellCenter_tmp;
}
public int[] GetCellCenter(int xi,int yi){
return GetCellCenter(xi,yi,0,0);
}
/// <summary>
/// Rough inverse of TransformIsometricView; odd isoX loses a pixel to integer division. Iso (10,5)
/// gives top (20,0), which maps back to (10,5).
/// </summary>
public int TransformTopViewX(int isoX,int isoY){
return isoX + isoY*2;
}
/// <summary>
/// isoX/2 truncates toward zero, which is where odd isoX loses its pixel.
/// </summary>
public int TransformTopViewY(int isoX,int isoY) {
return isoY - isoX/2;
}
public int[] TransformTopView(int isoX,int isoY){
transformTopView_tmp[0] = TransformTopViewX(isoX,isoY);
transformTopView_tmp[1] = TransformTopViewY(isoX,isoY);
return transformTopView_tmp;
}

public int TransformIsometricViewX(int topX,int topY){
return topX/2 - topY;
}
public int TransformIsometricViewY(int topX,int topY) {
// Top (0,10) gives iso (-10,5).
return (topY + topX/2)/2;
}
public int[] TransformIsometricView(int topX,int topY){
transformIsometricView_tmp[0] = TransformIsometricViewX(topX,topY);
transformIsometricView_tmp[1] = TransformIsometricViewY(topX,topY);
return transformIsometricView_tmp;
}


public long IntsToLong(int hi,int lo){
// lo is masked to 32 bits so a negative lo does not fill the high word: hi 1, lo -1 gives
// 0x1FFFFFFFF.
return ((long)hi << 32) | (lo & 0xFFFFFFFFL);
}

public static long Sum(long[] list) {
// A null array sums to 0.
if(list==null){return 0;}
long sum = 0;
for(int i=0;i<list.Length;i++) {
sum+=list[i];
}
return sum;
}
public static int Sum(int[] list) {
if(list==null){return 0;}
int sum = 0;
for(int i=0;i<list.Length;i++) {
sum+=list[i];
}
return sum;
}
public static int Avg(int[] list) {
// Null or empty gives 0. The mean is truncated by integer division, so {1,2} gives 1.
if(list==null||list.Length==0){return 0;}
int sum = 0;
for(int i=0;i<list.Length;i++) {
sum+=list[i];
}
return sum/list.Length;
}
public static void ArrayInit(int[] list,int value) {
for(int i=0;i<list.Length;i++) {list[i] = value;}
}
public static void ArrayChange(int[] list,int index1,int index2) {
int tmp = list[index1];
list[index1] = list[index2];
list[index2] = tmp;
}
public static void ArrayChange(bool[] list,int index1,int index2) {
bool tmp = list[index1];
list[index1] = list[index2];
list[index2] = tmp;
}
public static void ArrayChange(object[] list,int index1,int index2) {
object tmp = list[index1];
list[index1] = list[index2];
list[index2] = tmp;
}
public static void ArrayChange(Vector list,int index1,int index2) {
object tmp = list.ElementAt(index1);
// Vector uses the Java order SetElementAt(value,index).
list.SetElementAt(list.ElementAt(index2),index1);
list.SetElementAt(tmp,index2);
}
public static void ArrayChange(util.FastVector list,int index1,int index2) {
// Writes elementData directly, so both indices must be below elementCount to stay among live
// elements.
object tmp = list.elementData[index1];
list.elementData[index1] = list.elementData[index2];
list.elementData[index2] = tmp;
}
public static void ArrayInit(int[][] list,int value) {
for(int i=0;i<list.Length;i++) { for(int j=0;j<list[i].Length;j++) { list[i][j] = value; } }
}
public static void ArrayInit(bool[][] list,bool value) {
for(int i=0;i<list.Length;i++) { for(int j=0;j<list[i].Length;j++) { list[i][j] = value; } }
}
public static int[] ArrayCopy(int[] list) {
int[] tmp = new int[list.Length];
java.lang.JSystem.Arraycopy(list,0,tmp,0,list.Length);
return tmp;
}
/// <summary>
/// Every row gets a new array, and the 3D overload repeats this per plane, so no level is shared
/// with the source.
/// </summary>
public static int[][] ArrayCopy(int[][] list) {
int[][] tmp = new int[list.Length][];
for(int i=0;i<list.Length;i++){
tmp[i] = new int[list[i].Length];
java.lang.JSystem.Arraycopy(list[i],0,tmp[i],0,list[i].Length);
}
return tmp;
}
public static int[][][] ArrayCopy(int[][][] list) {
int[][][] tmp = new int[list.Length][][];
for(int i=0;i<list.Length;i++){
tmp[i] = ArrayCopy(list[i]);
}
return tmp;
}

public static int[] GetImageRect(ui.Image img) {
// A new array is made on every call but is still stored in the static field.
getImageRect_tmp = new int[]{0,0,img.GetWidth(),img.GetHeight()};
return getImageRect_tmp;
}

public bool Check(int bit){
// Bit flags live in save_.ints[11]; On and Off write the updated word back there.
return util.BitUtil.Check(save_.ints[11],bit);
}
public void  On(int bit){
save_.ints[11] = util.BitUtil.On(save_.ints[11],bit);
}
public void Off(int bit){
save_.ints[11] = util.BitUtil.Off(save_.ints[11],bit);
}


public int[] GetDrawChipModelPosition(int x,int y,int w,int h,game.Building b) {
return GetDrawChipModelPosition(x,y,w,h,b.model_,b.frame_);
}

/// <summary>
/// x + w/2 - 30 centres a 60-wide cell, (hn-wn)*15 shifts for the footprint, and y+h-29 sets the
/// base. Then the image is shifted by half the difference between its right and left overhang
/// beyond 0..60. For example, rect x 0 and width 80 give w1 0 and w2 20, a shift of 10 to the left.
/// </summary>
public int[] GetDrawChipModelPosition(int x,int y,int w,int h,data.ChipModel model,int frame) {
//建物の配置
int wn = model.GetWidthNum(frame)-1; //建物が配置された時の、x方向の長さ
int hn = model.GetHeightNum(frame)-1;//建物が配置された時の、y方向の長さ
getDrawChipModelPosition_tmp[0] = x + w/2 -30 + ( -wn + hn) * 30 / 2 ;
getDrawChipModelPosition_tmp[1] = y + h   - 29;

//x座標調整
ui.Seb seb = model.GetSeb();
short[] rect = seb.GetBoundingRect(frame);
int w1 = -rect[0];
int w2 = rect[0] + rect[2] -60;
getDrawChipModelPosition_tmp[0] -=(w2-w1)/2;

return getDrawChipModelPosition_tmp;
}


public int[] SearchScript(int[][] script,int scrId) {
// A linear search on the first element: it returns the first row that matches, or null when none
// does.
for(int i=0;i<script.Length;i++) {
if(script[i][0]==scrId){
return script[i];
}
}
return null;
}

public int GetSeasonTime(){
// save_.ints[6]+1 is passed as the month.
return GetSeasonTime(save_.ints[6]+1,GetTime());
}
public int GetSeasonTime(int month,int time) {
// Months 3–5, 6–8 and 9–11 map to 0–2, and 12, 1 and 2 map to 0, 1 and 2 by the modulo. Month 7
// with time 3600 gives 1*86400+3600 = 90000.
if(3<= month&&month<=5) { month -= 3; }
else if(6<=month&&month<=8) { month -= 6; }
else if(9<=month&&month<= 11) { month -= 9; }
else { month %= 12; }
return  month*24*60*60+time;
}

public int GetSeasonHour(){
return GetSeasonHour(save_.ints[6]+1,GetTime());
}
public int GetSeasonHour(int month,int time) {
// The season time from GetSeasonTime is divided by TIME_HOUR and truncated to whole hours.
return GetSeasonTime(month,time)/TIME_HOUR;
}


}
}
