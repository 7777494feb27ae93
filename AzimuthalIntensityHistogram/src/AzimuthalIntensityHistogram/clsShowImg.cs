/*
 * Keeps an owned copy of one image plus a second working copy, together with scale, margins and
 * view offset, and produces marked-up copies of them for display. Callers store the image with
 * SetBitmap, set sizes and scale with SetImgInfo, and may set StartX/StartY. The public Draw
 * methods that take an emBitmapMode convert image coordinates to display coordinates by
 * multiplying by ShowScale, take a fresh copy from GetBitmap, draw on it and return a new bitmap
 * that the caller must dispose, so the stored bitmaps are never changed. DrawDot adds the margins,
 * the DrawLine family subtracts the scaled StartX/StartY, and the square, circle, ellipse, ring
 * and polygon methods apply scale only. GetActualValue and GetPosition convert display values back
 * to image units.
 */
using System;
using System.Drawing;
using clsImgAggrPrj;

namespace AzimuthalIntensityHistogram
{

    /* ========================================================== */
    /// <summary>
    /// 画像を表示する情報をまとめた構造体
    /// </summary>
    public class clsShowImg : ICloneable
    {
        //=====================================================================
        // 振り切れ値
        //=====================================================================
        private const long PILATUS_MAX_VAL = 1048576;

        //=====================================================================
        // 画像不良時の値
        //=====================================================================
        private const long IMG_DEAD_VAL = -999;

        //=====================================================================
        // コンストラクタ
        //=====================================================================
        public clsShowImg(int iMarginWidth, int iMarginHeight)
        {
            //メンバーの初期化
            ErrMsg = "";
            ErrTrace = "";

            //パラメータの取得
            MarginWidth = iMarginWidth;      //表示画像の余白左右サイズ
            // MarginWidth and MarginHeight have private setters and are assigned only here, so the
            // margins stay fixed for the object's lifetime; SetImgInfo and DrawDot read them.
            MarginHeight = iMarginHeight;    //表示画像の余白上下サイズ
        }

        //=====================================================================
        // デストラクタ
        //=====================================================================
        ~clsShowImg()
        {
            //------------------------------------------------
            // メンバの開放
            //------------------------------------------------
            //オリジナルのビットマップ
            if (_bmpOriginal != null)
            {
                // The class has no Dispose method, so these bitmaps are released only when the
                // garbage collector finalizes the instance.
                _bmpOriginal.Dispose();
                _bmpOriginal = null;
            }

            if (_bmpProcess != null)
            {
                _bmpProcess.Dispose();
                _bmpProcess = null;
            }

            //------------------------------------------------
            // ガベージコレクションを実行する
            //------------------------------------------------
            System.GC.Collect();
        }

        //=====================================================================
        // メンバのコピー
        //=====================================================================
        public clsShowImg Clone()
        {
            // MemberwiseClone copies references, so the clone gets its own copies of _bmpOriginal
            // and _bmpProcess and neither instance disposes bitmaps the other still holds.
            clsShowImg clone = (clsShowImg)MemberwiseClone();
            if (_bmpOriginal != null) clone._bmpOriginal = new Bitmap(_bmpOriginal);
            if (_bmpProcess != null) clone._bmpProcess = new Bitmap(_bmpProcess);
            return clone;
        }

        //=====================================================================
        // リフレクション用クローン作成
        //=====================================================================
        object ICloneable.Clone()
        {
            // Explicit interface implementation, so a caller going through ICloneable gets the
            // same copy with its own bitmaps as the typed Clone.
            return this.Clone();
        }


        //=====================================================================
        // 余白情報(左右サイズ)
        //=====================================================================
        public int MarginWidth { get; private set; }

        //=====================================================================
        // 余白情報(上下サイズ)
        //=====================================================================
        public int MarginHeight { get; private set; }

        //=====================================================================
        // 表示開始位置：横
        //=====================================================================
        public int StartX { get; set; }

        //=====================================================================
        // 表示開始位置：縦
        //=====================================================================
        public int StartY { get; set; }

        //=====================================================================
        // 表示サイズ：横
        //=====================================================================
        public int ShowWidth { get; set; }

        //=====================================================================
        // 表示サイズ：縦
        //=====================================================================
        public int ShowHeight { get; set; }

        //=====================================================================
        // 画像サイズ(倍率で拡大変化する)：横
        //=====================================================================
        public int Width { get; set; }

        //=====================================================================
        // 画像サイズ(倍率で拡大変化する)：縦
        //=====================================================================
        public int Height { get; set; }

        //=====================================================================
        // 画像サイズ(倍率で拡大変化しない)：横
        //=====================================================================
        public int WidthBase { get; private set; }

        //=====================================================================
        // 画像サイズ(倍率で拡大変化しない)：縦
        //=====================================================================
        public int HeightBase { get; private set; }

        //=====================================================================
        // 表示倍率
        //=====================================================================
        public double ShowScale { get; set; }

        //=====================================================================
        // エラーメッセージ
        //=====================================================================
        public string ErrMsg { get; private set; } = "";

        //=====================================================================
        // エラー個所
        //=====================================================================
        public string ErrTrace { get; private set; } = "";

        //メンバ変数
        private int m_iBackWidth;   //背景画像幅(余白も含む)
        private int m_iBackHeight;   //背景画像高さ(余白も含む)

        /// <summary>
        /// Both bitmaps belong to this instance: they are set by SetBitmap or replaced in Clone,
        /// disposed before being replaced and in the finalizer, and GetBitmap only ever hands out
        /// copies of them.
        /// </summary>
        private Bitmap _bmpOriginal;  //オリジナル画像
        private Bitmap _bmpProcess;   //画像行列を操作するときに使う


        //=====================================================================
        // データの強度情報(手動計測用)
        //=====================================================================
        public void ResetDataIntensity()
        {
        }

        /// <summary>
        /// 画像サイズ情報の設定
        /// </summary>
        /// <param name="iWidth"></param>
        /// <param name="iHeight"></param>
        /// <param name="dShowScale"></param>
        public void SetImgInfo(int iWidth, int iHeight, double dShowScale)
        {
            //初期化
            this.WidthBase = iWidth;
            this.HeightBase = iHeight;
            // The background size adds one margin on each side; for example, a width of 487 with
            // MarginWidth 20 gives 487 + 40 = 527.
            this.m_iBackWidth = this.WidthBase + (this.MarginWidth * 2);
            this.m_iBackHeight = this.HeightBase + (this.MarginHeight * 2);
            this.ShowScale = dShowScale;
            // Width and Height are truncated, not rounded. For example, 487 × 195 at ShowScale 1.5
            // gives 730.5 and 292.5, stored as 730 and 292, while GetScaleWidth and GetScaleHeight
            // keep the fractions.
            this.Width = (int)(this.WidthBase * this.ShowScale);
            this.Height = (int)(this.HeightBase * this.ShowScale);
        }

        /// <summary>
        /// 画像のビットマップのセット
        /// </summary>
        /// <param name="bmp"></param>
        public void SetBitmap(Bitmap bmp)
        {
            // A null bitmap is ignored and the current images are kept. Otherwise this method
            // takes ownership of bmp: it copies the bitmap and then disposes the caller's object,
            // so the caller must not use bmp afterwards.
            if (bmp != null)
            {
                if (this._bmpOriginal != null)
                {
                    // The previous bitmaps are disposed before they are replaced, so repeated
                    // loads do not leave old GDI+ images waiting for finalization.
                    this._bmpOriginal.Dispose();
                    this._bmpOriginal = null;
                }

                if (this._bmpProcess != null)
                {
                    this._bmpProcess.Dispose();
                    this._bmpProcess = null;
                }

                this._bmpOriginal = new Bitmap(bmp);     //オリジナル画像を作成
                // _bmpProcess starts as a pixel copy of the original, but it is a separate object,
                // so drawing on one never shows up in the other.
                this._bmpProcess = new Bitmap(this._bmpOriginal);  //画像処理用のビットマップ

                bmp.Dispose();
                bmp = null;
            }
        }

        /// <summary>
        /// ビットマップ取得
        /// </summary>
        /// <param name="emMode"></param>
        /// <returns></returns>
        public Bitmap GetBitmap(emBitmapMode emMode)
        {
            Bitmap bmpOut = null;

            // Each case returns a new Bitmap copied from the stored image, which the caller must
            // dispose. Original and Process need SetBitmap to have run first, because they copy
            // the stored bitmap. Temp, like any value not listed here, leaves bmpOut null.
            switch (emMode)
            {
                case emBitmapMode.Original:
                    bmpOut = new Bitmap(this._bmpOriginal);
                    break;

                case emBitmapMode.Process:
                    bmpOut = new Bitmap(this._bmpProcess);
                    break;

                case emBitmapMode.Temp:
                    break;
            }
            return bmpOut;
        }

        /// <summary>
        /// 指定位置にマークを描く
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="emBitmap"></param>
        /// <returns></returns>
        public Bitmap DrawDot(Color clr, int x, int y, emBitmapMode emBitmap, emDotMark emMark)
        {
            double x1;
            double y1;
            double pntX;
            double pntY;
            Pen pen = null;
            SolidBrush brush = null;

            //倍率と余白を考慮
            x1 = x + this.MarginWidth;
            // Unlike the DrawLine overloads, this adds the margin, ignores StartX/StartY and
            // scales the margin together with the point. For example, x=10, MarginWidth=5 and
            // ShowScale=2 give pntX=(10+5)*2=30.
            y1 = y + this.MarginHeight;

            //マーク位置算出(倍率も考慮)
            pntX = x1 * this.ShowScale;
            pntY = y1 * this.ShowScale;

            //ビットマップ取得
            Bitmap bmpPlus = GetBitmap(emBitmap);
            // bmpPlus is a fresh copy from GetBitmap and is handed back to the caller, who must
            // dispose it; only the Graphics and the pen or brush are released here.
            Graphics graphics = Graphics.FromImage(bmpPlus);

            //マーク判定
            switch (emMark)
            {
                // Circle draws a 4×4 ellipse whose bounding box is centred on the point, using a
                // 2-pixel pen. An emDotMark value not listed in this switch draws nothing, and the
                // copy is returned unchanged.
                case emDotMark.Circle:
                    //円
                    pen = new Pen(clr, 2);
                    graphics.DrawEllipse(pen, (float)(pntX - 2), (float)(pntY - 2), 4, 4);
                    break;

                case emDotMark.Plus:
                    //十字
                    pen = new Pen(clr, 2);
                    // Plus draws arms reaching 4 pixels out from the point in each direction,
                    // horizontally and vertically.
                    graphics.DrawLine(pen, (float)pntX - 4, (float)pntY, (float)pntX + 4, (float)pntY);
                    graphics.DrawLine(pen, (float)pntX, (float)pntY - 4, (float)pntX, (float)pntY + 4);
                    break;

                case emDotMark.Cross:
                    //カケルマーク
                    pen = new Pen(clr, 2);
                    // Cross draws two diagonals reaching 5 pixels out from the point in each
                    // direction.
                    graphics.DrawLine(pen, (float)pntX - 5, (float)pntY - 5, (float)pntX + 5, (float)pntY + 5);
                    graphics.DrawLine(pen, (float)pntX + 5, (float)pntY - 5, (float)pntX - 5, (float)pntY + 5);
                    break;

                case emDotMark.Square:
                    //四角
                    brush = new SolidBrush(clr);
                    // Square puts its top-left corner, not its centre, at the point and makes the
                    // square ShowScale wide, so it covers one image pixel at the current scale;
                    // for example, ShowScale 3 fills a 3×3 block.
                    graphics.FillRectangle(brush, (float)pntX, (float)pntY, (float)this.ShowScale, (float)this.ShowScale);
                    break;
            }

            //外部参照型
            if (pen != null) { pen.Dispose(); pen = null; }
            if (brush != null) { brush.Dispose(); brush = null; }

            //グラフィックスインスタンスを解放
            graphics.Dispose();
            graphics = null;

            return bmpPlus;
        }

        /// <summary>
        /// Both ends are scaled, then the scaled view origin is subtracted. For example, x1=50,
        /// StartX=20 and ShowScale=2 give 50*2 - 2*20 = 60.
        /// </summary>
        public Bitmap DrawLine(Color clr, int x1, int y1, int x2, int y2, emBitmapMode emBitmap)
        {
            Point pSt;
            Point pLt;
            Bitmap bmpPlus;
            double x1_d;
            double y1_d;
            double x2_d;
            double y2_d;

            //倍率を考慮
            x1_d = x1 * this.ShowScale;
            y1_d = y1 * this.ShowScale;
            x2_d = x2 * this.ShowScale;
            y2_d = y2 * this.ShowScale;

            //表示画像の開始位置を考慮
            x1_d = x1_d - (ShowScale * StartX);
            y1_d = y1_d - (ShowScale * StartY);
            x2_d = x2_d - (ShowScale * StartX);
            y2_d = y2_d - (ShowScale * StartY);

            //型変換
            pSt = new Point((int)x1_d, (int)y1_d);
            // The int casts truncate toward zero, so 60.9 becomes 60 and -0.5 becomes 0.
            pLt = new Point((int)x2_d, (int)y2_d);

            Bitmap bmpTmp = GetBitmap(emBitmap);
            bmpPlus = DrawLineMain(clr, pSt, pLt, bmpTmp);
            // bmpTmp only serves as a source, because DrawLineMain copies it again; it is disposed
            // here, and the returned bitmap is a separate object.
            bmpTmp.Dispose();
            bmpTmp = null;
            return bmpPlus;
        }



        /// <summary>
        /// Performs the same conversion as the int overload, from image coordinates to display
        /// coordinates with the scaled StartX/StartY subtracted.
        /// </summary>
        public Bitmap DrawLine(Color clr, Point pSt, Point pLt, emBitmapMode emBitmap)
        {
            Bitmap bmpPlus;
            double x1_d;
            double y1_d;
            double x2_d;
            double y2_d;

            //倍率を考慮
            x1_d = pSt.X * this.ShowScale;
            y1_d = pSt.Y * this.ShowScale;
            x2_d = pLt.X * this.ShowScale;
            y2_d = pLt.Y * this.ShowScale;

            //表示画像の開始位置を考慮
            x1_d = x1_d - (ShowScale * StartX);
            y1_d = y1_d - (ShowScale * StartY);
            x2_d = x2_d - (ShowScale * StartX);
            y2_d = y2_d - (ShowScale * StartY);

            Point pt1;
            Point pt2;

            //型変換
            pt1 = new Point((int)x1_d, (int)y1_d);
            pt2 = new Point((int)x2_d, (int)y2_d);


            Bitmap bmpTmp = GetBitmap(emBitmap);
            bmpPlus = DrawLineMain(clr, pt1, pt2, bmpTmp);
            bmpTmp.Dispose();
            bmpTmp = null;

            return bmpPlus;
        }

        public Bitmap DrawLineX(Color clr, int y, emBitmapMode emBitmap)
        {
            Point pSt;
            Point pLt;
            Bitmap bmpPlus;
            double x1_d;
            double y1_d;

            //倍率を考慮
            y1_d = y * this.ShowScale;
            //表示画像の開始位置を考慮
            y1_d = y1_d - (ShowScale * StartY);

            //型変換
            pSt = new Point(0, (int)y1_d);
            // The line spans the full scaled image width, from 0 to WidthBase*ShowScale. Only
            // StartY is applied; StartX does not shift the ends.
            pLt = new Point((int)(this.WidthBase * ShowScale), (int)y1_d);

            Bitmap bmpTmp = GetBitmap(emBitmap);
            bmpPlus = DrawLineMain(clr, pSt, pLt, bmpTmp);

            bmpTmp.Dispose();
            bmpTmp = null;
            return bmpPlus;
        }


        public Bitmap DrawLineY(Color clr, int x, emBitmapMode emBitmap)
        {
            Point pSt;
            Point pLt;

            //倍率、表示画像の開始位置を考慮
            double x1_d;
            x1_d = x * this.ShowScale;
            x1_d = x1_d - (ShowScale * StartX);

            //型変換
            pSt = new Point((int)x1_d, 0);
            // The line spans the full scaled image height, from 0 to HeightBase*ShowScale. Only
            // StartX is applied; StartY does not shift the ends.
            pLt = new Point((int)x1_d, (int)(this.HeightBase * ShowScale));

            Bitmap bmpTmp = GetBitmap(emBitmap);
            Bitmap bmpPlus = DrawLineMain(clr, pSt, pLt, bmpTmp);
            bmpTmp.Dispose();
            bmpTmp = null;
            return bmpPlus;
        }

        /// <summary>
        /// 重ね合わせる線を描く
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="pSt"></param>
        /// <param name="pLt"></param>
        /// <returns></returns>
        private Bitmap DrawLineMain(Color clr, Point pSt, Point pLt, Bitmap bmp)
        {
            Pen pen = new Pen(clr, 1);
            // The line is drawn 1 pixel wide on a new copy of bmp, so the caller keeps ownership
            // of bmp and still has to dispose it.
            Bitmap bmpPlus = new Bitmap(bmp);
            Graphics g = Graphics.FromImage(bmpPlus);
            g.DrawLine(pen, pSt, pLt);

            pen.Dispose();
            pen = null;

            g.Dispose();

            return bmpPlus;
        }

        /// <summary>
        /// 四角形を描く
        /// rctはIMG座標系
        /// </summary>
        public Bitmap DrawSquare(Color clr, Rectangle rct, emBitmapMode emBitmap, bool fill)
        {

            //倍率を考慮
            double d_x = rct.X * ShowScale;
            // rct is in image coordinates. Each field is scaled and rounded by Math.Round, which
            // rounds halves to even, and StartX/StartY are not applied. For example, at ShowScale
            // 1.5, X=5 gives 7.5, rounded to 8, while X=3 gives 4.5, rounded to 4.
            double d_y = rct.Y * ShowScale;
            double d_width = rct.Width * ShowScale;
            double d_height = rct.Height * ShowScale;

            int x = (int)Math.Round(d_x);
            int y = (int)Math.Round(d_y);
            int width = (int)Math.Round(d_width);
            int height = (int)Math.Round(d_height);

            Rectangle rect = new Rectangle(x, y, width, height);
            Bitmap bmpTmp = GetBitmap(emBitmap);
            Bitmap bmpPlus = DrawSquareMain(clr, rect, bmpTmp, fill);
            bmpTmp.Dispose();
            bmpTmp = null;
            return bmpPlus;
        }

        public Bitmap DrawSquare(Color clr, int x, int y, int width, int height, emBitmapMode emBitmap, bool fill)
        {
            //倍率を考慮
            double x_d = x * ShowScale;
            // Performs the same scaling and half-to-even rounding as the Rectangle overload, with
            // no view offset.
            double y_d = y * ShowScale;
            double width_d = width * ShowScale;
            double height_d = height * ShowScale;
            int rect_x = (int)Math.Round(x_d);
            int rect_y = (int)Math.Round(y_d);
            int rect_width = (int)Math.Round(width_d);
            int rect_height = (int)Math.Round(height_d);

            Rectangle rect = new Rectangle(rect_x, rect_y, rect_width, rect_height);
            Bitmap bmpTmp = GetBitmap(emBitmap);
            Bitmap bmpPlus = DrawSquareMain(clr, rect, bmpTmp, fill);
            bmpTmp.Dispose();
            bmpTmp = null;
            return bmpPlus;
        }

        /// <summary>
        /// 矩形を描く
        /// rectとbmpはDISP座標系
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="rct"></param>
        /// <returns></returns>
        private Bitmap DrawSquareMain(Color clr, Rectangle rct, Bitmap bmp, bool fill)
        {
            SolidBrush brush = null;
            Pen pen = null;
            Bitmap bmpPlus = new Bitmap(bmp);
            Graphics g = Graphics.FromImage(bmpPlus);
            // fill chooses between a solid FillRectangle and a 1-pixel DrawRectangle outline. The
            // result goes on a new copy, so bmp is left unchanged.
            if (fill)
            {
                brush = new SolidBrush(clr);
                g.FillRectangle(brush, rct);
            }
            else
            {
                pen = new Pen(clr, 1);
                g.DrawRectangle(pen, rct);
            }

            if (brush != null) { brush.Dispose(); brush = null; }
            if (pen != null) { pen.Dispose(); pen = null; }

            g.Dispose();
            g = null;

            return bmpPlus;
        }

        /// <summary>
        /// 指定した長さ半径の円を描く
        /// 表示画像の開始位置は考慮しない
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="axisX"></param>
        /// <param name="axisY"></param>
        /// <param name="emBitmap"></param>
        /// <returns></returns>
        public Bitmap DrawEllipse(Color clr, double x, double y, double axisX, double axisY, int linewidth, emBitmapMode emBitmap, bool fill)
        {
            //ｘ、ｙは回折像の実サイズ座標
            //倍率を考慮
            double x_d = x * ShowScale;
            // (x, y) is the centre and axisX/axisY are the semi-axes, all in image units. The
            // bounding box starts at the centre minus each semi-axis and is twice each semi-axis
            // in size. For example, x=100, axisX=30 and ShowScale 0.5 give rect_x=round(50-15)=35
            // and rect_width=30.
            double y_d = y * ShowScale;
            double axisX_d = axisX * ShowScale;
            double axisY_d = axisY * ShowScale;
            //楕円を描くためのパラメータ
            int rect_x = (int)Math.Round(x_d - axisX_d);
            int rect_y = (int)Math.Round(y_d - axisY_d);
            int rect_width = (int)Math.Round(2 * axisX_d);
            int rect_height = (int)Math.Round(2 * axisY_d);
            Rectangle rect = new Rectangle(rect_x, rect_y, rect_width, rect_height);

            Bitmap bmpTmp = GetBitmap(emBitmap);
            Bitmap bmpPlus;
            bmpPlus = DrawCircleMain(clr, rect, linewidth, bmpTmp, fill);
            bmpTmp.Dispose();
            bmpTmp = null;

            return bmpPlus;
        }


        /// <summary>
        /// 円を描く
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="rct"></param>
        /// <param name="emBitmap"></param>
        /// <returns></returns>
        public Bitmap DrawCircle(Color clr, double x, double y, double rad, int linewidth, emBitmapMode emBitmap, bool fill)
        {
            //x,yは、回折像の実サイズ座標
            //倍率を考慮
            double x_d = x * ShowScale;
            double y_d = y * ShowScale;
            // Works like DrawEllipse with both semi-axes equal to rad, which gives a circle of
            // diameter 2*rad*ShowScale.
            double rad_d = rad * ShowScale;

            //楕円を描くためのパラメータ
            int rect_x = (int)Math.Round(x_d - rad_d);
            int rect_y = (int)Math.Round(y_d - rad_d);
            int rect_width = (int)Math.Round(2 * rad_d);
            int rect_height = (int)Math.Round(2 * rad_d);
            Rectangle rect = new Rectangle(rect_x, rect_y, rect_width, rect_height);

            Bitmap bmpTmp = GetBitmap(emBitmap);
            Bitmap bmpPlus;
            bmpPlus = DrawCircleMain(clr, rect, linewidth, bmpTmp, fill);
            bmpTmp.Dispose();
            bmpTmp = null;

            return bmpPlus;
        }

        /// <summary>
        /// 円を描く
        /// rectは、回折像の実サイズ座標
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="rct"></param>
        /// <returns></returns>
        public Bitmap DrawCircle(Color clr, Rectangle rct, int linewidth, emBitmapMode emBitmap, bool fill)
        {

            //倍率を考慮
            double x_d = rct.X * ShowScale;
            double y_d = rct.Y * ShowScale;
            double width_d = rct.Width * ShowScale;
            double height_d = rct.Height * ShowScale;

            //楕円を描くためのパラメータ
            int rct_x = (int)x_d;
            int rct_y = (int)y_d;
            int rct_width = (int)width_d;
            int rct_height = (int)height_d;
            Rectangle rect = new Rectangle(rct_x, rct_y, rct_width, rct_height);

            Bitmap bmpTmp = GetBitmap(emBitmap);
            Bitmap bmpPlus = DrawCircleMain(clr, rect, linewidth, bmpTmp, fill);
            bmpTmp.Dispose();
            bmpTmp = null;

            return bmpPlus;
        }


        private Bitmap DrawCircleMain(Color clr, Rectangle rct, int linewidth, Bitmap bmp, bool fill)
        {
            Pen pen = null;
            SolidBrush brush = null;

            Bitmap bmpPlus = new Bitmap(bmp);
            Graphics g = Graphics.FromImage(bmpPlus);
            if (fill)
            {
                brush = new SolidBrush(clr);
                g.FillEllipse(brush, rct);
            }
            else
            {
                // linewidth is used only for the outline; a filled ellipse ignores it.
                pen = new Pen(clr, linewidth);
                g.DrawEllipse(pen, rct);
            }

            if (pen != null) { pen.Dispose(); pen = null; }
            if (brush != null) { brush.Dispose(); brush = null; }

            g.Dispose();
            g = null;

            return bmpPlus;
        }

        public Bitmap DrawCircleArea(Color clr, double x, double y, double axisX, double axisY, double out_width, double in_width, emBitmapMode emBitmap)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            //x,yは、回折像の実サイズ座標
            //倍率を考慮
            double x_d = x * ShowScale;
            double y_d = y * ShowScale;
            double axisX_d = axisX * ShowScale;
            double axisY_d = axisY * ShowScale;
            double out_width_d = out_width * ShowScale;
            double in_width_d = in_width * ShowScale;

            //外枠の円を描くためのパラメータ
            int rect_x = 0;
            int rect_y = 0;
            int rect_width = 0;
            int rect_height = 0;

            //外枠の左上位置
            rect_x = (int)Math.Round(x_d - axisX_d - out_width_d);
            // The outer ellipse is the base ellipse centred at (x, y), enlarged by out_width on
            // every side. For example, axisX=50 and out_width=10 at scale 1 give a width of
            // 2*(50+10)=120.
            rect_y = (int)Math.Round(y_d - axisY_d - out_width_d);

            //楕円を描くためのパラメータ差分
            rect_width = (int)Math.Round(2 * (axisX_d + out_width_d));
            rect_height = (int)Math.Round(2 * (axisY_d + out_width_d));
            path.AddEllipse(rect_x, rect_y, rect_width, rect_height);


            //内枠の円を描くためのパラメータ
            rect_x = 0;
            rect_y = 0;
            rect_width = 0;
            rect_height = 0;

            //内枠の左上位置
            rect_x = (int)Math.Round(x_d - axisX_d - in_width_d);
            rect_y = (int)Math.Round(y_d - axisY_d - in_width_d);
            //楕円を描くためのパラメータ
            rect_width = (int)Math.Round(2 * (axisX_d + in_width_d));
            rect_height = (int)Math.Round(2 * (axisY_d + in_width_d));
            // The inner ellipse is enlarged by in_width instead, so in_width=2 gives 104 wide.
            // GraphicsPath fills in alternate mode by default, which leaves the area covered by
            // both ellipses unfilled, so only the ring between them is painted, 8 pixels thick on
            // each side here.
            path.AddEllipse(rect_x, rect_y, rect_width, rect_height);

            //実際に描く
            Bitmap bmpTmp = GetBitmap(emBitmap);
            Bitmap bmpPlus = DrawCircleAreaMain(clr, path, bmpTmp);
            bmpTmp.Dispose();
            bmpTmp = null;

            return bmpPlus;
        }

        /// <summary>
        /// 丸枠を描く
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public Bitmap DrawCircleAreaMain(Color clr, System.Drawing.Drawing2D.GraphicsPath path, Bitmap bmp)
        {
            // This public helper takes a path that is already in display coordinates, and it fills
            // that path on a copy of bmp, so bmp is left unchanged.
            Bitmap bmpPlus = new Bitmap(bmp);
            Graphics g = Graphics.FromImage(bmpPlus);
            SolidBrush brush = new SolidBrush(clr);
            g.FillPath(brush, path);

            if (brush != null) { brush.Dispose(); brush = null; }

            g.Dispose();

            return bmpPlus;
        }

        /// <summary>
        /// 多角形を描く
        /// 座標点はImg座標系でもらう
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="pointList"></param>
        /// <returns></returns>
        public Bitmap DrawPolygon(Color clr, Point[] points, emBitmapMode emBitmap, bool fill)
        {
            Pen pen = null;
            SolidBrush brush = null;

            Bitmap bmpTmp = GetBitmap(emBitmap);
            // Unlike the other Draw methods, this one draws straight onto the copy from GetBitmap
            // and returns that same object, without making a second copy.
            Graphics g = Graphics.FromImage(bmpTmp);

            Point[] pntsArray = new Point[points.Length];

            //倍率を考慮
            for (int i = 0; i < points.Length; i++)
            {
                // Each vertex is scaled and truncated, and StartX/StartY are not applied; for
                // example, (7, 3) at ShowScale 1.5 becomes (10, 4).
                pntsArray[i].X = (int)(points[i].X * this.ShowScale);
                pntsArray[i].Y = (int)(points[i].Y * this.ShowScale);
            }

            if (fill)
            {
                brush = new SolidBrush(clr);
                g.FillPolygon(brush, pntsArray);
            }
            else
            {
                pen = new Pen(clr, 1);
                g.DrawPolygon(pen, pntsArray);
            }

            if (pen != null) { pen.Dispose(); pen = null; }
            if (brush != null) { brush.Dispose(); brush = null; }
            g.Dispose();
            g = null;

            return bmpTmp;
        }

        /// <summary>
        /// マスク画像作成
        /// </summary>
        /// <param name="max"></param>
        /// <param name="min"></param>
        public void MakeMaskData(long max, long min)
        {

        }

        /// <summary>
        /// DISP座標上のDIMG上での実値取得
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public double GetActualValue(int val)
        {
            // This reverses the display scaling, turning a display length into an image length;
            // for example, 45 at ShowScale 1.5 gives 30.0. Because this is double division, a
            // ShowScale of 0 gives infinity, or NaN for val 0, rather than throwing.
            return val / ShowScale;
        }


        public double GetActualValue(double val)
        {
            return val / ShowScale;
        }

        /// <summary>
        /// 倍率による変更を考慮した実寸位置取得
        /// flg 0 ：横方向  Startはstart.X
        /// flg else：縦方向 Startはstart.Y
        /// </summary>
        /// <param name="flg"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int GetPosition(int flg, int value)
        {
            int iAnsVal = 0;
            if (flg == 0)
            {
                // The scaled-back value is truncated before StartX is added; for example,
                // value=45, ShowScale=2 and StartX=10 give 10 + (int)22.5 = 32.
                iAnsVal = this.StartX + (int)GetActualValue(value);
            }
            else
            {
                iAnsVal = this.StartY + (int)GetActualValue(value);
            }

            return iAnsVal;
        }

        /// <summary>
        /// 表示幅取得
        /// </summary>
        /// <returns></returns>
        public double GetScaleWidth()
        {
            // This is the unrounded counterpart of Width; for example, 487 at 1.5 gives 730.5,
            // while Width holds 730.
            return WidthBase * ShowScale;
        }

        /// <summary>
        /// 表示高さ取得
        /// </summary>
        /// <returns></returns>
        public double GetScaleHeight()
        {
            return HeightBase * ShowScale;
        }
    }
    /* ========================================================== */


}
