/*
 * clsShowImg keeps a rendered grayscale image and returns copies of it with shapes drawn on top.
 * clsImageDispIntensity turns each intensity value into a gray color and paints the pixels. The
 * setup order is SetImgInfo for the sizes and zoom, then SetImgData to clone the setup, then
 * SetDataIntensityInit to build the intensity object from that clone. Only after that can
 * MakeBitmap and the intensity properties be used. MakeBitmap replaces bmpOriginal. The Draw
 * methods copy layer 0 (bmpOriginal) or layer 1 (bmpProcess), convert image coordinates with
 * ShowScale, and return a new bitmap that the caller must dispose. The stored layers are never
 * changed by the Draw methods.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Bitmapを拡張し、高速化を図ったclass<para>
    /// (旧:ImgBitmap.cs)</para>
    /// </summary>
    public class clsShowImg : ICloneable
    {
        // PilatusのMaxの値
        private const long PILATUS_MAX_VAL = 1048576;
        // 画素欠損している箇所の値
        private const long IMG_DEAD_VAL = -999 ;

        /// <summary>result表示(2D)の最初に表示するX座標</summary>
        public int StartX;
        /// <summary>result表示(2D)の最初に表示するY座標</summary>
        public int StartY;

        /// <summary>表示するImageのWidth(表示部分)</summary>
        public int ShowWidth;
        /// <summary>表示するImageのHeight(表示部分)</summary>
        public int ShowHeight;
        /// <summary>表示するImageのWidth(Image全体)</summary>
        public int Width;
        /// <summary>表示するImageのHeight(Image全体)</summary>
        public int Height;
        /// <summary>解析した結果Image上のWidth (Width座標の最大値+1)</summary>
        public int WidthBase;
        /// <summary>解析した結果Image上のHeight(Height座標の最大値+1)</summary>
        public int HeightBase;

        /// <summary>result表示(2D)の時の倍率</summary>
        public double ShowScale;

        /// <summary>Original(画像のImage)</summary>
        public Bitmap bmpOriginal = null;              // original
        /// <summary>Process層Image(保存はされない。表示用)</summary>
        public Bitmap bmpProcess = null;               // process

        /// <summary>エラー内容を保持しておくString</summary>
        private string ERR_MSG;

        /// <summary>プロジェクトの設定値を保持するclassのインスタンス</summary>
        public clsSetup CLS_SETUP;

        // property
        /// <summary>表示の明るさを変更する 単位 %</summary>
        public double BrightScale
        {
            // Each of these properties reads or writes CLS_DATAINTENSITY directly. Before
            // SetDataIntensityInit has run, that field is null and any access throws.
            set { CLS_DATAINTENSITY.BrightScale = value; }
            get { return CLS_DATAINTENSITY.BrightScale; }
        }
        /// <summary>表示するIntensityの最小値</summary>
        public long MinValue
        {
            set { CLS_DATAINTENSITY.MinValue = value; }
            get { return CLS_DATAINTENSITY.MinValue; }
        }
        /// <summary>表示するIntensityの最大値</summary>
        public long MaxValue
        {
            set { CLS_DATAINTENSITY.MaxValue = value; }
            get { return CLS_DATAINTENSITY.MaxValue; }
        }
        /// <summary>表示するIntensityの基準値</summary>
        public long AveValue
        {
            set { CLS_DATAINTENSITY.AveValue = value; }
            get { return CLS_DATAINTENSITY.AveValue; }
        }
        /// <summary>反転表示</summary>
        public bool Reversal
        {
            set { CLS_DATAINTENSITY.Reversal = value; }
            get { return CLS_DATAINTENSITY.Reversal; }
        }
        
        /// <summary>DataIntensityのインスタンス</summary>
        public clsImageDispIntensity CLS_DATAINTENSITY;

        /// <summary>コンストラクタ</summary>
        public clsShowImg(int iMarginWidth, int iMarginHeight)
        {
            // The constructor leaves CLS_SETUP, CLS_DATAINTENSITY and both bitmaps null. The
            // initialization calls described above must follow before rendering or drawing.
            ERR_MSG = "";
            MarginWidth = iMarginWidth;
            MarginHeight = iMarginHeight;
        }

        /// <summary>画像の周りの余白（幅）</summary>
        public int MarginWidth { get; private set; }
        /// <summary>画像の周りの余白（高さ）</summary>
        public int MarginHeight { get; private set; }
        /// <summary>エラー内容</summary>
        public string ErrMsg { get { return ERR_MSG; } }

        /// <summary>
        /// 画像サイズ情報の設定（表示サイズは倍率をかけて切り捨て）
        /// </summary>
        public void SetImgInfo(int iWidth, int iHeight, double dShowScale)
        {
            // The zoom is applied here only to Width and Height. StartX, StartY, ShowWidth and
            // ShowHeight are not touched.
            this.WidthBase = iWidth;
            this.HeightBase = iHeight;
            this.ShowScale = dShowScale;
            // The scaled size is truncated, not rounded. For example, 100 * 0.333 = 33.3 becomes
            // 33. MakeBitmap later uses this value as the bitmap size.
            this.Width = (int)(this.WidthBase * this.ShowScale);
            this.Height = (int)(this.HeightBase * this.ShowScale);
        }
        /// <summary>デストラクタ</summary>
        ~clsShowImg()
        {
            // メモリ解放
            if (bmpOriginal != null)
            {
                // The finalizer disposes both layers, so a bitmap taken from these public fields
                // must be copied before the object is collected.
                bmpOriginal.Dispose();
                bmpOriginal = null;
            }
            if (bmpProcess != null)
            {
                bmpProcess.Dispose();
                bmpProcess = null;
            }
            CLS_SETUP = null;
            CLS_DATAINTENSITY = null;
        }

        /// <summary>Cloneメソッドを実行する(clsShowImgクラスの内容をメモリ上にClone化する)
        /// <para> clsShowImgクラスの内容をClone化したインスタンスを返す </para>
        /// <example>
        /// clsShowImg _clsIMG_SRC
        /// _clsIMG_SRC = objList.Clone()
        /// </example>
        /// </summary>
        public clsShowImg Clone()
        {
            // This is a shallow copy that shares CLS_SETUP and CLS_DATAINTENSITY. The clone gets
            // its own copies of the bitmaps, which MakeBitmap and the destructor dispose.
            clsShowImg clone = (clsShowImg) MemberwiseClone();
            // new Bitmap(source) makes a pixel copy. Because of that, disposing the clone's layers
            // does not affect the source's layers.
            if (bmpOriginal != null) clone.bmpOriginal = new Bitmap(bmpOriginal);
            if (bmpProcess != null) clone.bmpProcess = new Bitmap(bmpProcess);
            return clone;
        }
        // <summary> ICloneableインタフェースで継承したメソッドを定義。内部は上記Cloneメソッドと同じです </summary>
        object ICloneable.Clone()
        { return Clone(); }

        /// <summary>clsShowImg CLS_DATAINTENSITYのリセット</summary>
        public void ResetDataIntensity()
        {
            // Restores the intensity limits and brightness to the values given to
            // SetDataIntensityInit. The Reversal flag is kept.
            CLS_DATAINTENSITY.resetInfo();
        }
        /// <summary>clsShowImg 保持している CLS_SETUP の値を引きなおす(処理層の構造が変更された時実行する)</summary>
        public void SetImgData(clsSetup cSetup)
        {
            // An existing CLS_DATAINTENSITY keeps the setup reference it was built with. It only
            // picks up this new clone when SetDataIntensityInit is called again.
            CLS_SETUP = cSetup.Clone();
        }
        /// <summary>clsShowImg CLS_DATAINTENSITYのインスタンスを生成</summary>
        public void SetDataIntensityInit(long lMinValue, long lMaxValue, long lAveValue, double dBrightScale,  bool bReversal)
        {
            // Uses whatever CLS_SETUP holds now, so SetImgData must run first. Building a new
            // instance discards any limits set through the properties since the last
            // initialization.
            CLS_DATAINTENSITY = new clsImageDispIntensity(CLS_SETUP, lMinValue, lMaxValue, lAveValue, dBrightScale, bReversal);
        }

        /// <summary>clsShowImg bitmapを作る</summary>
        public bool MakeBitmap(Color color, bool bDesign = false, int[][] bDesArr = null)
        {
            bool bRet = false;
            Bitmap bmpTemp = null;

            // The design path also paints, in color, each pixel whose bDesArr[y][x] entry is
            // non-zero, unless color is Color.Empty.
            if (bDesign)
            {
                // Width and Height are cast to int. They must fit in int and be positive for
                // the Bitmap constructor.
                bRet = CLS_DATAINTENSITY.makeBitmap((int) Width, (int) Height, color, bDesArr, ref bmpTemp);
            }
            else
            {
                // The plain path renders only mask color or intensity gray for each pixel.
                bRet = CLS_DATAINTENSITY.makeBitmap((int) Width, (int) Height, ref bmpTemp);
            }
            if (bRet)
            {
                // The old layers are released only after a successful render, so a failed render
                // leaves the previous bmpOriginal and bmpProcess in place. After a success,
                // bmpProcess is null.
                if (bmpOriginal != null)
                {
                    bmpOriginal.Dispose();
                    bmpOriginal = null;
                }
                if (bmpProcess != null)
                {
                    bmpProcess.Dispose();
                    bmpProcess = null;
                }
                // The rendered image is copied into bmpOriginal and the temporary bitmap is
                // disposed at once.
                bmpOriginal = new Bitmap(bmpTemp);
                bmpTemp.Dispose();
                bmpTemp = null;
                bRet = true;
            }
            else
            {
                // On failure, the error text reported by the intensity object is kept here and can
                // be read through ErrMsg or getErrMsg.
                ERR_MSG = CLS_DATAINTENSITY.ErrMsg;
            }
            return bRet;
        }
        /// <summary>clsShowImg 選択された層(Original or Process)のBitmapをコピーして返す</summary>
        private Bitmap getBitmapKind(int kind)
        {
            Bitmap bmp = null;
            // Kind 0 copies the original layer and kind 1 copies the process layer. Any other kind
            // returns null, and the calling Draw method then fails when it uses the result.
            if (kind == 0)
            {
                bmp = new Bitmap(bmpOriginal);
            }
            else if (kind == 1)
            {
                bmp = new Bitmap(bmpProcess);
            }
            return bmp;
        }
        /// <summary>
        /// clsShowImg 指定された座標に指定された色で点を書く
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <param name="iBitmap">書く場所は下層か上層か</param>
        /// <param name="emMark">点の種類（円, 十字, X印, 四角）</param>
        public Bitmap DrawDot(Color clr, int x, int y, int iBitmap, emDotMark emMark)
        {
            // 1:円, 2:十字, 3:X印, 4:塗り潰し四角
            int kind = (int)emMark + 1;
            // Dots are only scaled and not shifted by StartX or StartY, unlike drawLine.
            double tempX = x * ShowScale;
            // A dot is placed at the image coordinate times ShowScale. For example, x 10 at scale
            // 2 puts it at 20.
            double tempY = y * ShowScale;

            Pen p_line = null;
            SolidBrush BRUSH = null;

            Bitmap bmp = getBitmapKind(iBitmap);
            Graphics g = Graphics.FromImage(bmp) ;
            // kind is emMark plus one. Values outside 1 to 4 draw nothing, but the copied bitmap
            // is still returned.
            if (kind == 1)
            {
                p_line = new Pen(clr, 2f);
                // A 4-pixel circle is centered on the point. With a center at 20, its bounding box
                // runs from 18 to 22.
                g.DrawEllipse(p_line, (float)(tempX - 2), (float)(tempY - 2), 4f, 4f);
            }
            else if (kind == 2)
            {
                p_line = new Pen(clr, 2f);
                // A plus sign is drawn with arms reaching 4 pixels left, right, up and down from
                // the point.
                g.DrawLine(p_line, (float)tempX - 4f, (float)tempY, (float)tempX + 4f, (float)tempY);
                g.DrawLine(p_line, (float)tempX, (float)tempY - 4f, (float)tempX, (float)tempY + 4f);
            }
            else if (kind == 3)
            {
                p_line = new Pen(clr, 2f);
                // An X is drawn with two diagonals reaching 5 pixels from the point in each
                // direction.
                g.DrawLine(p_line, (float)tempX - 5f, (float)tempY - 5f, (float)tempX + 5f, (float)tempY + 5f);
                g.DrawLine(p_line, (float)tempX + 5f, (float)tempY - 5f, (float)tempX - 5f, (float)tempY + 5f);
            }
            else if (kind == 4)
            {
                BRUSH = new SolidBrush(clr);
                // A filled square of side ShowScale starts at the scaled point, so it covers
                // exactly one image pixel at the current zoom. For example, at scale 3, x 5 fills
                // 15 to 18.
                g.FillRectangle(BRUSH, (float)tempX, (float)tempY, (float)ShowScale, (float)ShowScale);
            }

            if (p_line != null)
            {
                p_line.Dispose() ;
                p_line = null;
            }
            if (BRUSH != null)
            {
                BRUSH.Dispose();
                BRUSH = null;
            }

            g.Dispose() ;
            g = null;

            // This bitmap is the copy made by getBitmapKind, and the caller now owns it.
            return bmp;
        }
        /// <summary>
        /// clsShowImg 指定された2点座標に指定された色で線を書く
        /// </summary>
        public Bitmap DrawLine(System.Drawing.Color clr, int x1, int y1, int x2, int y2, int iBitmap)
        {
            // Converts an image coordinate to a display coordinate relative to the visible origin.
            // For example, with scale 2, StartX 10 and x1 15, the result is (15 - 10) * 2 = 10.
            // The value is truncated to int below.
            double tempX1 = ((x1 * ShowScale) - (StartX * ShowScale));
            double tempY1 = ((y1 * ShowScale) - (StartY * ShowScale));
            double tempX2 = ((x2 * ShowScale) - (StartX * ShowScale));
            double tempY2 = ((y2 * ShowScale) - (StartY * ShowScale));

            // The display coordinates are truncated toward zero and can be negative. The part of a
            // line outside the bitmap is clipped when drawn.
            Point pSt = new Point((int)tempX1, (int)tempY1);
            Point pLt = new Point((int)tempX2, (int)tempY2);

            Bitmap bmp = getBitmapKind(iBitmap);
            // drawLineMain draws on a second copy, so the intermediate copy from getBitmapKind is
            // disposed here.
            Bitmap bmpLine = drawLineMain(clr, pSt, pLt, bmp);

            bmp.Dispose() ;
            bmp = null ;

            return bmpLine;
        }
        /// <summary>
        /// clsShowImg 指定された2点座標に指定された色で線を書く
        /// </summary>
        public Bitmap DrawLine(System.Drawing.Color clr, Point pSt, Point pLt, int iBitmap)
        {
            // This overload does the same offset and zoom conversion as the integer overload,
            // applied to the two Points.
            double tempX1 = ((pSt.X * ShowScale) - (StartX * ShowScale));
            double tempY1 = ((pSt.Y * ShowScale) - (StartY * ShowScale));
            double tempX2 = ((pLt.X * ShowScale) - (StartX * ShowScale));
            double tempY2 = ((pLt.Y * ShowScale) - (StartY * ShowScale));

            Point pointSt = new Point((int)tempX1, (int)tempY1);
            Point pointLt = new Point((int)tempX2, (int)tempY2);

            Bitmap bmp = getBitmapKind(iBitmap);
            Bitmap bmpLine = drawLineMain(clr, pointSt, pointLt, bmp);

            bmp.Dispose() ;
            bmp = null ;

            return bmpLine;
        }
        /// <summary>
        /// clsShowImg 指定されたY座標に横線を引く(X座標=原点Xまで)
        /// </summary>
        public Bitmap DrawLineX(Color clr, int y, int iBitmap)
        {
            // Only y is shifted by StartY. The line runs from display x 0 to the full scaled
            // width, with no StartX offset applied to either end.
            double tempY1 = ((y * ShowScale) - (StartY * ShowScale));
            Point pSt = new Point(0, (int)tempY1);
            // The line always starts at display x 0. Its end x is WidthBase scaled.
            Point pLt = new Point((int)(WidthBase * ShowScale), (int)tempY1);
            Bitmap bmp = getBitmapKind(iBitmap);
            Bitmap bmpLineX = drawLineMain(clr, pSt, pLt, bmp);

            bmp.Dispose() ;
            bmp = null ;

            return bmpLineX;
        }
        /// <summary>
        /// clsShowImg 指定されたX座標に縦線を引く(Y座標=原点Yまで)
        /// </summary>
        public Bitmap DrawLineY(Color clr, int x, int iBitmap)
        {
            // The line always starts at display y 0. Its end y is HeightBase scaled.
            double tempX1 = ((x * ShowScale) - (StartX * ShowScale));
            // Only x is shifted by StartX. The end y is the full scaled height, with no StartY
            // offset.
            Point pSt = new Point((int)tempX1, 0);
            Point pLt = new Point((int)tempX1, (int)(HeightBase * ShowScale));
            Bitmap bmp = getBitmapKind(iBitmap);
            Bitmap bmplineY = drawLineMain(clr, pSt, pLt, bmp);

            bmp.Dispose() ;
            bmp = null ;

            return bmplineY;
        }
        /// <summary>clsShowImg 線を描画するmethod</summary>
        private Bitmap drawLineMain(Color clr, Point pStart, Point pEnd, Bitmap bmp)
        {
            // This draws a 1-pixel line on a fresh copy. The bitmap passed in is not changed and
            // is still disposed by the caller.
            Pen p_line = new Pen(clr, 1f);

            Bitmap new_bmp = new Bitmap(bmp);
            Graphics g = Graphics.FromImage(new_bmp);
            g.DrawLine(p_line, pStart, pEnd);
            p_line.Dispose() ;
            p_line = null ;

            g.Dispose() ;
            g = null ;
            return new_bmp;
        }

        /// <summary>
        /// clsShowImg 指定された座標と大きさの四角を描く
        /// </summary>
        public Bitmap DrawSquare(Color clr, Rectangle rct, int iBitmap, bool fill)
        {
            // Unlike DrawLine, squares are not shifted by StartX or StartY, and the values are
            // rounded instead of truncated.
            double tempLeft = (rct.X * ShowScale);
            double tempTop = (rct.Y * ShowScale);
            double tempWidth = (rct.Width * ShowScale);
            double tempHeight = (rct.Height * ShowScale);

            // Math.Round rounds halves to the nearest even number. For example, a rectangle (3, 4,
            // 5, 6) at scale 1.5 gives 4.5, 6, 7.5 and 9, which become (4, 6, 8, 9).
            int left = (int)Math.Round(tempLeft);
            int top = (int)Math.Round(tempTop);
            int width = (int)Math.Round(tempWidth);
            int height = (int)Math.Round(tempHeight);
            Rectangle tempRct = new Rectangle(left, top, width, height);

            Bitmap bmp = getBitmapKind(iBitmap);
            Bitmap new_bmp = drawSquareMain(clr, tempRct, bmp, fill);

            bmp.Dispose() ;
            bmp = null ;
            return new_bmp;
        }
        /// <summary>
        /// clsShowImg 指定された座標と大きさの四角を描く
        /// </summary>
        public Bitmap DrawSquare(Color clr, int x, int y, int width, int height, int iBitmap, bool fill)
        {
            // This is the same conversion as the Rectangle overload, applied to separate values.
            double tempLeft = (x * ShowScale);
            double tempTop = (y * ShowScale);
            double tempWidth = (width * ShowScale);
            double tempHeight = (height * ShowScale);

            int left = (int)Math.Round(tempLeft);
            int top = (int)Math.Round(tempTop);
            int tempW = (int)Math.Round(tempWidth);
            int tempH = (int)Math.Round(tempHeight);
            Rectangle tempRct = new Rectangle(left, top, tempW, tempH);

            Bitmap bmp = getBitmapKind(iBitmap);
            Bitmap new_bmp = drawSquareMain(clr, tempRct, bmp, fill);

            bmp.Dispose() ;
            bmp = null ;

            return new_bmp;
        }
        /// <summary>clsShowImg 四角を描画するmethod</summary>
        private Bitmap drawSquareMain(Color clr, Rectangle rct, Bitmap bmp, bool fill)
        {
            SolidBrush BRUSH = null;
            Pen p_line = null;
            Bitmap new_bmp = new Bitmap(bmp);
            Graphics g = Graphics.FromImage(new_bmp);
            // A filled rectangle covers exactly width by height pixels. An outline drawn with a
            // 1-pixel pen spans one pixel more in each direction.
            if (fill)
            {
                BRUSH = new SolidBrush(clr);
                g.FillRectangle(BRUSH, rct);
            }
            else
            {
                p_line = new Pen(clr, 1f);
                g.DrawRectangle(p_line, rct);
            }

            if (BRUSH != null)
            {
                BRUSH.Dispose();
                BRUSH = null;
            }
            if (p_line != null)
            {
                p_line.Dispose() ;
                p_line = null ;
            }

            g.Dispose() ;
            g = null ;
            return new_bmp;
        }
        /// <summary>
        /// clsShowImg 指定された座標と大きさの楕円を描く
        /// </summary>
        public Bitmap DrawEllipse(Color clr, double x, double y, double axisX, double axisY, int linewidth, int iBitmap, bool fill)
        {
            // x and y are the center, and axisX and axisY are the half-axes. The bounding box
            // starts at the center minus the half-axis and is twice the half-axis wide. For
            // example, center (10, 20) with axes 3 and 2 at scale 2 gives (14, 36, 12, 8).
            double tempX = (x * ShowScale);
            double tempY = (y * ShowScale);
            double tempW = (axisX * ShowScale);
            double tempH = (axisY * ShowScale);

            int left = (int)Math.Round(tempX - tempW);
            int top = (int)Math.Round(tempY - tempH);
            int width = (int)Math.Round(2 * tempW);
            int height = (int)Math.Round(2 * tempH);
            Rectangle rctArea = new Rectangle(left, top, width, height);

            Bitmap bmp = getBitmapKind(iBitmap);
            Bitmap new_bmp = drawCircleMain(clr, rctArea, linewidth, bmp, fill);

            bmp.Dispose() ;
            bmp = null ;
            return new_bmp;
        }
        /// <summary>
        /// clsShowImg 指定された座標と半径の円を描く
        /// </summary>
        public Bitmap DrawCircle(Color clr, double x, double y, double rad, int linewidth, int iBitmap, bool fill)
        {
            // A circle uses the same rule as DrawEllipse with both half-axes equal to rad.
            double tempX = (x * ShowScale);
            double tempY = (y * ShowScale);
            double tempH = (rad * ShowScale);

            int left = (int)Math.Round(tempX - tempH);
            int top = (int)Math.Round(tempY - tempH);
            int width = (int)Math.Round(2 * tempH);
            int height = (int)Math.Round(2 * tempH);
            Rectangle rctArea = new Rectangle(left, top, width, height);

            Bitmap bmp = getBitmapKind(iBitmap);
            Bitmap new_bmp = drawCircleMain(clr, rctArea, linewidth, bmp, fill);

            bmp.Dispose() ;
            bmp = null ;

            return new_bmp;
        }
        /// <summary>
        /// clsShowImg 指定された矩形に内接する円を描く
        /// </summary>
        public Bitmap DrawCircle(Color clr, Rectangle rct, int linewidth, int iBitmap, bool fill)
        {
            // This overload shifts nothing and truncates the scaled rectangle to int instead of
            // rounding it.
            double tempLt = (rct.X * ShowScale);
            double tempTp = (rct.Y * ShowScale);
            double tempW = (rct.Width * ShowScale);
            double tempH = (rct.Height * ShowScale);

            Rectangle rctArea = new Rectangle((int)tempLt, (int)tempTp, (int)tempW, (int)tempH);

            Bitmap bmp = getBitmapKind(iBitmap);
            Bitmap new_bmp = drawCircleMain(clr, rctArea, linewidth, bmp, fill);

            bmp.Dispose() ;
            bmp = null ;
            return new_bmp;
        }
        /// <summary>
        /// clsShowImg 円を描画するmethod
        /// </summary>
        private Bitmap drawCircleMain(Color clr, Rectangle rct, int linewidth, Bitmap bmp, bool fill)
        {
            Pen p_line = null;
            SolidBrush BRUSH = null;
            Bitmap new_bmp = new Bitmap(bmp);
            Graphics g =  Graphics.FromImage(new_bmp);
            if (fill)
            {
                BRUSH = new SolidBrush(clr);
                g.FillEllipse(BRUSH, rct);
            }
            else
            {
                // linewidth applies only to the outline. Filling ignores it.
                p_line = new Pen(clr, (float)linewidth);
                g.DrawEllipse(p_line, rct);
            }

            if (p_line != null)
            {
                p_line.Dispose() ;
                p_line = null ;
            }
            if (BRUSH != null)
            {
                BRUSH.Dispose();
                BRUSH = null;
            }

            g.Dispose() ;
            g = null ;
            return new_bmp;
        }
        /// <summary>
        /// clsShowImg 指定された座標と半径の円弧を描く
        /// </summary>
        public Bitmap DrawCircleArea(Color clr, double x, double y, double axisX, double axisY, double out_width, double in_width, int iBitmap)
        {
            // The path holds two ellipses around the same center. One is enlarged by out_width and
            // the other by in_width. Because a GraphicsPath fills in Alternate mode by default,
            // only the band between them is painted. For example, axisX 10, out_width 3 and
            // in_width 1 at scale 1 fill between half-axes 11 and 13.
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            double tempX = (x * ShowScale);
            double tempY = (y * ShowScale);
            double tempW = (axisX * ShowScale);
            double tempH = (axisY * ShowScale);
            double tempOW = (out_width * ShowScale);
            double tempIW = (in_width * ShowScale);

            int left = 0;
            int top = 0;
            int width = 0;
            int height = 0;

            left = (int)Math.Round(tempX - tempW - tempOW);
            top = (int)Math.Round(tempY - tempH - tempOW);
            width = (int)Math.Round(2 * (tempW + tempOW));
            height = (int)Math.Round(2 * (tempH + tempOW));
            path.AddEllipse(left, top, width, height);

            left = (int)Math.Round(tempX - tempW - tempIW);
            top = (int)Math.Round(tempY - tempH - tempIW);
            width = (int)Math.Round(2 * (tempW + tempIW));
            height = (int)Math.Round(2 * (tempH + tempIW));
            path.AddEllipse(left, top, width, height);

            Bitmap bmp = getBitmapKind(iBitmap);
            Bitmap new_bmp = DrawCircleAreaMain(clr, path, bmp);

            bmp.Dispose() ;
            bmp = null ;
            return new_bmp;
        }
        /// <summary>
        /// clsShowImg 円弧を描画するmethod
        /// </summary>
        public Bitmap DrawCircleAreaMain(Color clr, System.Drawing.Drawing2D.GraphicsPath path, Bitmap bmp)
        {
            // This method fills any given path on a copy of bmp. It does not dispose the path.
            Bitmap new_bmp = new Bitmap(bmp);
            Graphics g = Graphics.FromImage(new_bmp);
            SolidBrush BRUSH = new SolidBrush(clr);
            g.FillPath(BRUSH, path);

            if (BRUSH != null)
            {
                BRUSH.Dispose();
                BRUSH = null;
            }
            g.Dispose() ;
            g = null ;
            return new_bmp;
        }
        /// <summary>
        /// clsShowImg 指定された頂点の多角形を描く
        /// </summary>
        public Bitmap DrawPolygon(Color clr, Point[] points, int iBitmap, bool fill)
        {
            Pen p_line = null;
            SolidBrush BRUSH = null;

            // Unlike the other shapes, the polygon is drawn directly on the copy from
            // getBitmapKind, and that copy is returned.
            Bitmap bmp = getBitmapKind(iBitmap);
            Graphics g = Graphics.FromImage(bmp);

            Point[] pointArr = new Point[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                // Each vertex is scaled and truncated with no StartX or StartY offset.
                pointArr[i].X = (int)(points[i].X * ShowScale);
                pointArr[i].Y = (int)(points[i].Y * ShowScale);
            }
            if (fill)
            {
                BRUSH = new SolidBrush(clr);
                g.FillPolygon(BRUSH, pointArr);
            }
            else
            {
                p_line = new Pen(clr, 1f);
                g.DrawPolygon(p_line, pointArr);
            }

            if (p_line != null)
            {
                p_line.Dispose() ;
                p_line = null ;
            }
            if (BRUSH != null)
            {
                BRUSH.Dispose();
                BRUSH = null;
            }

            g.Dispose() ;
            g = null ;
            return bmp;
        }

        public void MakeMaskData(long max, long min)
        {
        }

        /// <summary>clsShowImg 計算した座標を返す</summary>
        /// <note>元値をdShowScaleで割る事で、表示倍率適用前の値を復元する</note>
        public double GetActualValue(int val)
        {
            // This divides by the zoom, so it needs ShowScale to be non-zero. Zero gives an
            // infinite or NaN value.
            double rtnValue = val / ShowScale;
            // The int overload and the double overload below give the same result. For example, 15
            // at scale 2 gives 7.5.
            return rtnValue;
        }

        /// <summary>clsShowImg 計算した座標を返す</summary>
        /// <note>元値をdShowScaleで割る事で、表示倍率適用前の値を復元する</note>
        public double GetActualValue(double val)
        {
            double rtnValue = val / ShowScale;
            return rtnValue;
        }
        /// <summary>
        /// flg 0 selects X and any other value selects Y. Example: scale 2, value 7 and StartX 4
        /// give 4 + (int)3.5 = 7.
        /// </summary>
        public int GetPosition(int flg, int value)
        {
            int rtnValue = 0;

            if (flg == 0)
            {
                rtnValue = StartX + (int)GetActualValue(value);
            }
            else
            {
                // The Y branch uses the same rule as the X branch, with StartY as the offset.
                rtnValue = StartY + (int)GetActualValue(value);
            }

            return rtnValue;
        }

        /// <summary>clsShowImg リザルト画面の横方向サイズを返す</summary>
        public int GetScaleWidth()
        {
            // The full result size at the current zoom, truncated. For example, 487 * 1.5 = 730.
            return (int)(WidthBase * ShowScale);
        }

        /// <summary>clsShowImg リザルト画面の高さ方向サイズを返す</summary>
        public int GetScaleHeight()
        {
            // This uses the same formula as Height in SetImgInfo, so it matches Height unless
            // HeightBase or ShowScale have changed since then.
            return (int)(HeightBase * ShowScale);
        }

        /// <summary>clsShowImg エラー内容返す</summary>
        public string getErrMsg()
        {
            // Returns the same text as the ErrMsg property.
            return ERR_MSG;
        }
    }

    /// <summary> 表示する CImgData の Intensity値を調整する</summary>
    public class clsImageDispIntensity : ICloneable
    {
        // PilatusのMaxの値を定義
        private const long PILATUS_MAX_VAL = 1048576;

        /// <summary>プロジェクトの設定値を保持するclassのインスタンス</summary>
        private clsSetup CLS_SETUP;

        // 表示条件の初期値
        /// <summary>表示するIntensityの最小値の初期値 (表示条件をModifyしたときこの値をクリックで戻る)</summary>
        private long m_lDefMinValue;
        /// <summary>表示するIntensityの最大値の初期値 (表示条件をModifyしたときこの値をクリックで戻る)</summary>
        private long m_lDefMaxValue;
        /// <summary>表示するIntensityの基準値の初期値 (表示条件をModifyしたときこの値をクリックで戻る)</summary>
        private long m_lDefAveValue;
        /// <summary>表示の明るさの初期値 単位 %(表示条件をModifyしたときこの値をクリックで戻る)</summary>
        private double m_dDefBrightScale;

        // 表示条件に使われている値
        /// <summary>表示するIntensityの最小値</summary>
        private long m_lMinValue;
        /// <summary>表示するIntensityの最大値</summary>
        private long m_lMaxValue;
        /// <summary>表示するIntensityの基準値</summary>
        private long m_lAveValue;
        /// <summary>表示の明るさ 単位 %</summary>
        private double m_dBrightScale;
        /// <summary>反転表示</summary>
        private bool m_bReversal;

        /// <summary>
        /// Yellow marks values exactly equal to PILATUS_MAX_VAL, and SpringGreen marks masked
        /// pixels. Neither color is affected by Reversal or brightness.
        /// </summary>
        private System.Drawing.Color PILATUS_OVER_COLOR = System.Drawing.Color.Yellow;      // 上限オーバーフローカラー
        private System.Drawing.Color MASK_COLOR = System.Drawing.Color.SpringGreen;         // マスクカラー

        /// <summary>エラー内容を記録</summary>
        private string m_sErrMsg = "";

        /// <summary> 表示する CImgData の Intensity値を調整するclass(public)</summary>
        /// <param name="cSet">プロジェクトの設定値を保持するclassのインスタンス</param>
        /// <param name="lMinValue">表示するIntensityの最小値</param>
        /// <param name="lMaxValue">表示するIntensityの最大値</param>
        /// <param name="lAveValue">表示するIntensityの基準値</param>
        /// <param name="dBrightScale">表示の明るさ</param>
        /// <param name="bReversal">反転表示</param>
        public clsImageDispIntensity(clsSetup cSet, long lMinValue = 0, long lMaxValue = 0,
            long lAveValue = 0, double dBrightScale = 0, bool bReversal = false)
        {
            // The setup is stored by reference, not copied. The starting limits become the
            // defaults, and resetInfo copies them into the current values. Reversal is set
            // afterward because resetInfo does not touch it.
            CLS_SETUP = cSet;
            m_lDefMinValue = lMinValue;
            m_lDefMaxValue = lMaxValue;
            m_lDefAveValue = lAveValue;
            m_dDefBrightScale = dBrightScale;
            resetInfo();
            m_bReversal = bReversal;
        }
        /// <summary>デストラクタ</summary>
        ~clsImageDispIntensity()
        {
            CLS_SETUP = null;
        }

        /// <summary>clsImageDispIntensity clsの諸value(下方参照)取得property</summary>
        public long MinValue
        {
            // The setters do no validation. A negative MinValue is raised to 0 the next time
            // getMyConvertColor runs.
            get { return m_lMinValue; }
            set { m_lMinValue = value; }
        }
        /// <summary>clsImageDispIntensity clsの諸value(下方参照)取得property</summary>
        public long MaxValue
        {
            get { return m_lMaxValue; }
            set { m_lMaxValue = value; }
        }
        /// <summary>clsImageDispIntensity clsの諸value(下方参照)取得property</summary>
        public long AveValue
        {
            get { return m_lAveValue; }
            set { m_lAveValue = value; }
        }
        /// <summary>clsImageDispIntensity clsの諸value(下方参照)取得property</summary>
        public double BrightScale
        {
            get { return m_dBrightScale; }
            set { m_dBrightScale = value; }
        }
        /// <summary>clsImageDispIntensity clsの諸value(下方参照)取得property</summary>
        public bool Reversal
        {
            get { return m_bReversal; }
            set { m_bReversal = value; }
        }
        /// <summary>表示時のエラー内容を取得</summary>
        public string ErrMsg
        {
            get { return m_sErrMsg; }
        }

        /// <summary>Cloneメソッドを実行する(clsImagcsDataDispIntensityクラスの内容をメモリ上にClone化する)
        /// <para> clsImagcsDataDispIntensityクラスの内容をClone化したインスタンスを返す </para>
        /// <example>
        /// clsImagcsDataDispIntensity _clsIntensity
        /// _clsIntensity = objList.Clone()
        /// </example>
        /// </summary>
        public clsImageDispIntensity Clone()
        {
            // This is a shallow copy. CLS_SETUP is shared with the source.
            return (clsImageDispIntensity)MemberwiseClone();
        }
        // <summary> ICloneableインタフェースで継承したメソッドを定義。内部は上記Cloneメソッドと同じです </summary>
        object ICloneable.Clone()
        { return Clone(); }

        /// <summary>clsImagcsDataDispIntensity 表示条件の値を初期値に戻す</summary>
        public void resetInfo()
        {
            // Resets only the four limits. Reversal and the error text stay as they are.
            m_lMinValue = m_lDefMinValue;
            m_lMaxValue = m_lDefMaxValue;
            m_lAveValue = m_lDefAveValue;
            m_dBrightScale = m_dDefBrightScale;
        }
        /// <summary>clsImagcsDataDispIntensity 計算した色を返す</summary>
        public System.Drawing.Color getMyConvertColor(double value)
        {
            int iSubR = 0;
            int iSubG = 0;
            int iSubB = 0;
            // Brightness is a percentage, so 100 gives a factor of 1.0. It scales only the values
            // that fall between MinValue and MaxValue.
            double dBrightScale = (m_dBrightScale / 100);

            // These starting levels are used only for negative values. Such values come out white
            // when reversed and black otherwise.
            if (m_bReversal)
            {
                iSubR = 255;
                iSubG = 255;
                iSubB = 255;
            }
            if (m_lMinValue < 0)
            {
                // The clamp is written to the field itself, so the stored MinValue stays at 0
                // after this call.
                m_lMinValue = 0;
            }
            // These are the spans above and below AveValue that the two middle formulas divide by.
            long lTimeMax = m_lMaxValue - m_lAveValue;
            long lTimeMin = m_lAveValue - m_lMinValue;

            int iRGB;
            // Values at or below the minimum give 0. Values at or above the maximum give 255. The
            // maximum check comes before the AveValue branch. For example, with min 0, ave 100,
            // max 300 and brightness 100, value 200 gives 127.5 * 1.5 = 191 and value 50 gives 63.
            if (value <= m_lMinValue)
            {
                iRGB = 0;
            }
            else if (value >= m_lMaxValue)
            {
                iRGB = 255;
            }
            else if (value >= m_lAveValue)
            {
                // 最大値と平均値が等しい場合は0除算を避けるため固定で255(白)を返却する
                if (lTimeMax == 0)
                {
                    iRGB = 255;
                }
                else
                {
                    // value is a double, so the division is floating point. The result is
                    // truncated. A brightness above 100 can push it past 255. For example, 200% at
                    // value 200 gives 382.
                    iRGB = (int)(127.5f * dBrightScale * (1 + (value - m_lAveValue) / lTimeMax));
                }
            }
            else
            {
                // 最小値と平均値が等しい場合は0除算を避けるため固定で0(黒)を返却する
                if (lTimeMin == 0)
                {
                    iRGB = 0;
                }
                else
                {
                    // The lower half rises from 0 at MinValue toward 127.5 times the brightness
                    // factor at AveValue.
                    iRGB = (int)(127.5f * dBrightScale * (0 + (value - m_lMinValue) / lTimeMin));
                }
            }
            if (m_bReversal)
            {
                // Inverting can make the level negative. For example, 382 becomes -127, which the
                // clamp below turns into black.
                iRGB = (255 - iRGB);
            }

            System.Drawing.Color cRet;
            // The exact-match test against PILATUS_MAX_VAL is checked first, so it wins over the
            // negative-value case and over any clamping.
            if (value == PILATUS_MAX_VAL)
            {
                cRet = PILATUS_OVER_COLOR;
            }
            else if (value < 0)
            {
                cRet = System.Drawing.Color.FromArgb(255, iSubR, iSubG, iSubB);
            }
            else if (iRGB > 255)
            {
                iSubR = 255;
                iSubG = 255;
                iSubB = 255;
                cRet = System.Drawing.Color.FromArgb(255, iSubR, iSubG, iSubB);
            }
            else if (iRGB < 0)
            {
                iSubR = 0;
                iSubG = 0;
                iSubB = 0;
                cRet = System.Drawing.Color.FromArgb(255, iSubR, iSubG, iSubB);
            }
            else
            {
                iSubR = iRGB;
                iSubG = iRGB;
                iSubB = iRGB;
                cRet = System.Drawing.Color.FromArgb(255, iSubR, iSubG, iSubB);
            }

            return cRet;
        }

        /// <summary>clsImagcsDataDispIntensity Bitmapを作る</summary>
        /// <param name="iWidth">Bitmapの幅</param>
        /// <param name="iHeight">Bitmapの高さ</param>
        /// <param name="retBmp">処理した結果のbitmap</param>
        public bool makeBitmap(int iWidth, int iHeight, ref Bitmap retBmp)
        {
            bool ret = false;
            // Each bitmap pixel (iW, iH) is used directly as the mask and data coordinate.
            // ShowScale is not applied here, even though the caller passes the scaled size.
            retBmp = new Bitmap(iWidth, iHeight);
            BitmapPlus bmpplus = new BitmapPlus(retBmp);
            try
            {
                bmpplus.BeginAccess();
                for (int iH = 0; iH < iHeight; iH++)
                {
                    for (int iW = 0; iW < iWidth; iW++)
                    {
                        System.Drawing.Color cRet = System.Drawing.Color.Empty;

                        // マスク追加
                        bool bMask = (CLS_SETUP.GetMaskData(iW, iH) != 0);
                        // A non-zero mask entry takes priority over the intensity value.
                        if (bMask)
                        {
                            cRet = MASK_COLOR;
                        }
                        else
                        {
                            // The intensity always comes from the first entry of ImageObjectList,
                            // cast to clsImgData.
                            double val = ((clsImgAggrPrj.clsImgData)CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).getImgData(iW, iH);
                            cRet = getMyConvertColor(val);
                        }
                        bmpplus.SetPixel(iW, iH, cRet);
                    }
                }
                bmpplus.EndAccess();
                ret = true;
            }
            catch (Exception ex)
            {
                // On any exception, pixel access is ended, the bitmap is disposed, and retBmp is
                // returned as null with the message saved.
                if (bmpplus != null)
                {
                    bmpplus.EndAccess();
                }
                if (retBmp != null)
                {
                    retBmp.Dispose();
                    retBmp = null;
                }
                m_sErrMsg = ex.Message;
                ret = false;
            }
            finally
            {
                bmpplus = null;
                // A full garbage collection is forced on every call, whether it succeeds or fails.
                System.GC.Collect();
            }

            return ret;
        }
        /// <summary>clsImagcsDataDispIntensity Bitmapを作る</summary>
        /// <param name="iWidth">Bitmapの幅</param>
        /// <param name="iHeight">Bitmapの高さ</param>
        /// <param name="clrDesign">塗り潰す色</param>
        /// <param name="bDesArr">塗り潰す座標((x座標,y座標)か、arr[width,height]の値がTrue)</param>
        /// <param name="retBmp">処理した結果のbitmap</param>
        public bool makeBitmap(int iWidth, int iHeight, System.Drawing.Color clrDesign, int[][] bDesArr, ref Bitmap retBmp)
        {
            // This overload works like the one above, but adds a design layer that sits below the
            // mask and above the intensity gray.
            bool ret = false;
            retBmp = new Bitmap(iWidth, iHeight);
            BitmapPlus bmpplus = new BitmapPlus(retBmp);
            try
            {
                bmpplus.BeginAccess();
                for (int iH = 0; iH < iHeight; iH++)
                {
                    for (int iW = 0; iW < iWidth; iW++)
                    {
                        System.Drawing.Color cRet = System.Drawing.Color.Empty;

                        // マスク追加
                        bool bMask = (CLS_SETUP.GetMaskData(iW, iH) != 0);
                        if (bMask)
                        {
                            cRet = MASK_COLOR;
                        }
                        else
                        {
                            bool bGetColor = true;
                            // A Color.Empty design color turns the overlay off, and bDesArr is
                            // then never read.
                            if (!clrDesign.Equals(Color.Empty))
                            {
                                // bDesArr is indexed row first as [y][x] and must cover every
                                // pixel. If an index is out of range, the exception is caught and
                                // the method returns false.
                                if ((bDesArr[iH][iW] != 0))
                                {
                                    cRet = clrDesign;
                                    bGetColor = false;
                                }
                            }
                            if (bGetColor)
                            {
                                double val = ((clsImgAggrPrj.clsImgData)CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).getImgData(iW, iH);
                                cRet = getMyConvertColor(val);
                            }
                        }
                        bmpplus.SetPixel(iW, iH, cRet);
                    }
                }
                bmpplus.EndAccess();
                ret = true;
            }
            catch (Exception ex)
            {
                // On failure, the bitmap is disposed, retBmp becomes null, and the message is kept
                // in ErrMsg.
                if (retBmp != null)
                {
                    retBmp.Dispose();
                    retBmp = null;
                }
                m_sErrMsg = ex.Message;
                ret = false;
            }
            finally
            {
                bmpplus = null;
                // As in the other overload, a full collection runs on every call.
                System.GC.Collect();
            }

            return ret;
        }
    }
}
