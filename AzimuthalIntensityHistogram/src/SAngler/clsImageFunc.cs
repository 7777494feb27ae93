using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;

namespace SAngler
{
    /// <summary>
    /// 画像・描画処理
    /// </summary>
    public class clsImageFunc : IDisposable
    {
        /// <summary>
        /// Side length of the small square handles drawn at the four corners of a shape's bounding
        /// box in the ellipse preview; with PIXEL_FRAME_CENTER at 3, a handle for corner (x, y)
        /// starts at (x-3, y-3) and covers 6 by 6 pixels.
        /// </summary>
        public int SUB_FRAME => 6;
        /// <summary>
        /// Offset from a corner to the top-left of its handle, half of SUB_FRAME, so that the
        /// handle sits centred on the corner.
        /// </summary>
        private const int PIXEL_FRAME_CENTER = 3;
        /// <summary>
        /// Copy of the source image at its full size. The drawing methods never draw on it; it is
        /// the base of MainBitmap, the source of the thumbnail and the starting image for
        /// DrawArrangement with layer 0.
        /// </summary>
        private Bitmap m_bmpMainOriginal = null;
        /// <summary>
        /// Overlay layer 1, the size of the original and fully transparent when created in the
        /// constructor. MainBitmap draws it only while bit 0 of EnableLayer is set.
        /// </summary>
        private Bitmap m_bmpMainLayer1 = null;
        /// <summary>
        /// Overlay layer 2 starts as null. It is created only by CreateLayerBitmap(2) or by
        /// DrawReset while bit 1 of EnableLayer is set, so a committed drawing on layer 2 before
        /// then fails and its error ends up in ErrMsg.
        /// </summary>
        private Bitmap m_bmpMainLayer2 = null;
        /// <summary>
        /// Preview produced by drawing calls with bDecision false. MainBitmap draws it above both
        /// layers, each new preview replaces the last, and committing a drawing to a layer clears
        /// it.
        /// </summary>
        private Bitmap m_bmpMainDraw = null;
        private Bitmap m_bmpAction = null;
        /// <summary>
        /// Thumbnail of the main area without any shading. SetThumbShowArea copies it on every
        /// call, so it stays unmarked.
        /// </summary>
        private Bitmap m_bmpThumbOriginal = null;
        /// <summary>
        /// Thumbnail handed out through ThumbBitmap. SetThumbImage and SetThumbShowArea dispose the
        /// previous object before replacing it, so a caller must read ThumbBitmap again after
        /// either call instead of keeping the old reference.
        /// </summary>
        private Bitmap m_bmpThumbPublic = null;
        /// <summary>
        /// Width and height in screen pixels of the control that shows the main view, set by
        /// SetMainShowSize. GetAreaPos adds them to find the bottom-right of the visible area;
        /// while they are zero the end point equals the start point.
        /// </summary>
        private int m_iMainShowWidth;
        private int m_iMainShowHeight;
        /// <summary>
        /// Semi-transparent fills (alpha 150 and 100 out of 255) for the visible-area rectangle on
        /// the thumbnail; m_bDrawReversal chooses between them.
        /// </summary>
        private readonly Color COLOR_SHOW_AREA = Color.FromArgb(150, 0, 120, 120);
        private readonly Color COLOR_SHOW_AREA_REVERSAL = Color.FromArgb(100, 150, 75, 150);
        /// <summary>
        /// Erase colour. Erase mode paints in magenta, and MakeTransparent then turns every magenta
        /// pixel of the bitmap transparent, so erased strokes become holes in the layer. Any
        /// magenta pixel already in the bitmap is cleared by the same call.
        /// </summary>
        private readonly Color COLOR_ERASE = Color.Magenta;
        private readonly Color COLOR_MASK = Color.FromArgb(255, Color.Gold);
        private readonly Color COLOR_TEMP = Color.Red;
        /// <summary>
        /// Semi-transparent colour of the bounding box and corner handles that DrawCircleFrame adds
        /// to the preview.
        /// </summary>
        private readonly Color COLOR_FRAME = Color.FromArgb(200, 110, 110, 255);
        /// <summary>
        /// Thumbnail pixels per main-image pixel. SetThumbImage computes it, SetThumbShowArea
        /// multiplies by it and GetActualPositionToThumb divides by it.
        /// </summary>
        private double m_dThumbScale = 1.0;
        /// <summary>
        /// Chooses the shading colour of the visible-area rectangle; set by the constructor and by
        /// ChangeOriginalBitmap.
        /// </summary>
        private bool m_bDrawReversal;
        /// <summary>
        /// Deep copy of the arrDraw jagged array. In this class it is only checked for null, in
        /// DrawReset.
        /// </summary>
        private int[][] m_arrDefMask = null;
        /// <summary>
        /// Corners of the shaded rectangle on the thumbnail in thumbnail pixels: element 0 is the
        /// top-left and element 1 the bottom-right. SetThumbShowArea writes it and
        /// GetMainMsPosToThumb reads it, so that method depends on SetThumbShowArea having run
        /// first.
        /// </summary>
        private Point[] m_posThumbShowArea = new Point[2];
        private bool m_bMargin;
        /// <summary>
        /// Most drawing methods set ErrMsg and ErrTrace back to empty on entry, so after such a
        /// call they describe that call's failure only.
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        public string ErrTrace { get; private set; } = "";
        public Bitmap ThumbBitmap => m_bmpThumbPublic;
        /// <summary>
        /// Size of the source image; the layers, the preview canvas and every blank drawing canvas
        /// are created at this size.
        /// </summary>
        public int BackWidth { get; private set; }
        public int BackHeight { get; private set; }
        /// <summary>
        /// xmin方向の表示マージン（整数チェック用）
        /// </summary>
        public int MarginWidth => (BackWidth - MainWidth) / 2;
        /// <summary>
        /// ymin方向の表示マージン（整数チェック用）
        /// </summary>
        public int MarginHeight => (BackHeight - MainHeight) / 2;
        /// <summary>
        /// Size of the main area, which is centred in the back image. For example, BackWidth 1000
        /// and MainWidth 800 give MarginWidth (1000-800)/2 = 100 on each side.
        /// </summary>
        public int MainWidth { get; private set; }
        public int MainHeight { get; private set; }
        /// <summary>
        /// Elements[0] and Elements[3] of the matrix are its M11 and M22 factors. Only Scale and
        /// Translate are ever applied to MainMatrix here, so they are the horizontal and vertical
        /// zoom.
        /// </summary>
        public double MainScaleWidth => MainMatrix.Elements[0];
        public double MainScaleHeight => MainMatrix.Elements[3];
        /// <summary>
        /// Mean of the two zoom factors; SetScale divides by it when given an absolute zoom.
        /// </summary>
        public double MainScale => (MainScaleWidth + MainScaleHeight) / 2;
        /// <summary>
        /// Zoom as a rounded percentage: a scale of 1.256 becomes 126. MainScale100 averages the
        /// two percentages with integer division, so 126 and 127 give 126.
        /// </summary>
        public int MainScaleWidth100 => (int)Math.Round(MainScaleWidth * 100);
        public int MainScaleHeight100 => (int)Math.Round(MainScaleHeight * 100);
        public int MainScale100 => (MainScaleWidth100 + MainScaleHeight100) / 2;
        /// <summary>
        /// Elements[4] and Elements[5] are the translation of the matrix, which is the screen
        /// position where pixel (0, 0) of the back image lands.
        /// </summary>
        public float TopLeftX => MainMatrix.Elements[4];
        public float TopLeftY => MainMatrix.Elements[5];
        public int ThumbWidth { get; private set; }
        public int ThumbHeight { get; private set; }
        /// <summary>
        /// Bit flags for the layers that MainBitmap composites: 1 shows layer 1, 2 shows layer 2
        /// and 3 shows both. DrawReset also reads bit 1 to decide whether to rebuild layer 2.
        /// </summary>
        public int EnableLayer { get; set; } = 0;
        /// <summary>
        /// Graphics supplied through SetGraphics. Dispose also disposes whatever object was handed
        /// in here.
        /// </summary>
        public Graphics MainGraphics { get; set; }
        /// <summary>
        /// Current pan and zoom, the identity after construction. SetScale and MovePicture apply
        /// their changes with MatrixOrder.Append, so each change acts on the result of all earlier
        /// ones.
        /// </summary>
        public Matrix MainMatrix { get; set; }
        /// <summary>
        /// This class never assigns this Graphics itself; Dispose disposes whatever the caller put
        /// in it.
        /// </summary>
        public Graphics ThumbGraphics { get; set; }

        /// <summary>
        /// 内部位置情報はmpを指す。
        /// Thumbnail側はthumbと表記
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="iMainWidth"></param>
        /// <param name="iMainHeight"></param>
        /// <param name="iThumbMaxWidth"></param>
        /// <param name="iThumbMaxHeight"></param>
        public clsImageFunc(Bitmap bmp, int iMainWidth, int iMainHeight, int iThumbMaxWidth, int iThumbMaxHeight, int[][] arrDraw, bool bReversal)
        {
            //初期化処理
            if (bmp == null) { return; }

            // Every exception is caught here, so a failed construction leaves some fields null;
            // the error text is kept in ErrMsg and ErrTrace.
            try
            {
                // Copying the bitmap leaves the caller free to dispose its own bmp after
                // construction.
                m_bmpMainOriginal = new Bitmap(bmp);
                BackWidth = bmp.Width;
                BackHeight = bmp.Height;
                // The main size is passed in and not taken from the bitmap; MarginWidth and
                // MarginHeight come from the difference between the two sizes.
                MainWidth = iMainWidth;
                MainHeight = iMainHeight;
                // Starts at the identity: scale 1 and offset 0, so the back image is drawn 1:1 at
                // the top-left of the control.
                MainMatrix = new Matrix();
                m_bDrawReversal = bReversal;
                // This assignment is replaced right away by the deep copy below. A null arrDraw
                // throws at arrDraw.Length, and the catch then records the error.
                m_arrDefMask = arrDraw;

                //マスクのコピー
                m_arrDefMask = new int[arrDraw.Length][];
                // Copies each row, so later changes to the caller's arrays do not reach this
                // object. A null row throws at arrDraw[ii].Length, and the catch then records the
                // error.
                for (int ii = 0; ii < arrDraw.Length; ii++)
                {
                    m_arrDefMask[ii] = new int[arrDraw[ii].Length];
                    Array.Copy(arrDraw[ii], m_arrDefMask[ii], arrDraw[ii].Length);
                }

                //参照図枠とレイヤは背景色と同じにして見えないように隠しておく
                m_bmpMainLayer1 = new Bitmap(bmp.Width, bmp.Height);

                //Thumbnailの生成と初期化
                if (iThumbMaxWidth > 0 && iThumbMaxHeight > 0)
                {
                    // Only a positive maximum size builds a thumbnail. Otherwise ThumbWidth and
                    // ThumbHeight stay 0 and both thumbnail bitmaps stay null.
                    SetThumbImage(iThumbMaxWidth, iThumbMaxHeight);
                }
            }
            catch (Exception ex) { ErrMsg = ex.Message; ErrTrace = ex.StackTrace; }
        }
        /// <summary>
        /// 破棄
        /// </summary>
        public void Dispose()
        {
            //Bitmap系
            if (m_bmpMainOriginal != null) { m_bmpMainOriginal.Dispose(); m_bmpMainOriginal = null; }
            // Each field is set to null after it is disposed, so a second Dispose call skips what
            // was already released.
            if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
            if (m_bmpAction != null) { m_bmpAction.Dispose(); m_bmpAction = null; }
            if (m_bmpMainLayer1 != null) { m_bmpMainLayer1.Dispose(); m_bmpMainLayer1 = null; }
            if (m_bmpMainLayer2 != null) { m_bmpMainLayer2.Dispose(); m_bmpMainLayer2 = null; }
            if (m_bmpThumbOriginal != null) { m_bmpThumbOriginal.Dispose(); m_bmpThumbOriginal = null; }
            if (m_bmpThumbPublic != null) { m_bmpThumbPublic.Dispose(); m_bmpThumbPublic = null; }

            //Graphics系
            if (MainGraphics != null) { MainGraphics.Dispose(); MainGraphics = null; }
            //Matrix
            if (MainMatrix != null) { MainMatrix.Dispose(); MainMatrix = null; }
            if (ThumbGraphics != null) { ThumbGraphics.Dispose(); ThumbGraphics = null; }
        }
        /// <summary>
        /// 画像差し替え処理。差し替え時に倍率、背景サイズは変更しない。
        /// </summary>
        public void ChangeOriginalBitmap(Bitmap bmp, bool bReversal)
        {
            // A null image is ignored and the current one is kept.
            if (bmp == null) { return; }
            // BackWidth, BackHeight and the main size are left as they were, so the margins, the
            // layers and the thumbnail crop still use the sizes taken from the first image.
            m_bmpMainOriginal = new Bitmap(bmp);
            m_bDrawReversal = bReversal;
            //サムネイルも切り替える
            SetThumbImage(ThumbWidth, ThumbHeight);
        }
        /// <summary>
        /// m_bmpMainと描画レイヤーを重ねてコピーして取得
        /// </summary>
        /// <returns></returns>
        public Bitmap MainBitmap()
        {
            // Returns a new bitmap on every call; the caller owns it and has to dispose it.
            Bitmap bmp = null;
            bmp = new Bitmap(m_bmpMainOriginal);

            // Layers and the preview are composited only inside this branch. With EnableLayer at
            // 0, the copy of the original is returned without the preview as well.
            if ((EnableLayer & 1) > 0 || (EnableLayer & 2) > 0)
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // Bottom to top: original, layer 1, layer 2, preview. Each one is stretched
                    // over the full back size.
                    if ((EnableLayer & 1) > 0) { g.DrawImage(m_bmpMainLayer1, 0, 0, BackWidth, BackHeight); }
                    if ((EnableLayer & 2) > 0) { g.DrawImage(m_bmpMainLayer2, 0, 0, BackWidth, BackHeight); }
                    if (m_bmpMainDraw != null) { g.DrawImage(m_bmpMainDraw, 0, 0, BackWidth, BackHeight); }
                }
            }
            GC.Collect();

            return bmp;
        }
        /// <summary>
        /// 指定したレイヤーNo.の描画レイヤーを作成する
        /// </summary>
        /// <param name="iLayerNo"></param>
        public void CreateLayerBitmap(int iLayerNo)
        {
            // Only layer number 2 is handled; any other value does nothing. An existing layer 2 is
            // disposed, so its content is lost and a blank transparent layer takes its place.
            if (iLayerNo == 2)
            {
                if (m_bmpMainLayer2 != null) { m_bmpMainLayer2.Dispose(); m_bmpMainLayer2 = null; }
                m_bmpMainLayer2 = new Bitmap(BackWidth, BackHeight);
            }
        }
        /// <summary>
        /// Thumbnailの画像を生成して視野範囲はサイズ(+1)の矩形色なしにしておく
        /// 起動時に呼び出す
        /// </summary>
        /// <param name="iMaxWidth"></param>
        /// <param name="iMaxHeight"></param>
        private void SetThumbImage(int iMaxWidth, int iMaxHeight)
        {
            //背景サイズからかけるべき比率を計算
            double dWidthScale;
            double dHeightScale;
            double dScale;
            // The scale fits the main area, not the whole back image, into the maximum box while
            // keeping its aspect ratio. For a main area of 800x600 in a 200x200 box, the width
            // ratio is 0.25 and the height ratio 0.333.
            dWidthScale = (double)iMaxWidth / MainWidth;
            dHeightScale = (double)iMaxHeight / MainHeight;

            // Takes the smaller of the two ratios, so the thumbnail fits both limits: 0.25 in the
            // example, giving 200x150.
            dScale = dWidthScale;
            if (dWidthScale > dHeightScale) { dScale = dHeightScale; }
            m_dThumbScale = dScale;

            // The cast truncates, so the thumbnail can be up to one pixel smaller than the exact
            // scaled size.
            ThumbWidth = (int)(MainWidth * m_dThumbScale);
            ThumbHeight = (int)(MainHeight * m_dThumbScale);

            if (m_bmpThumbOriginal != null) { m_bmpThumbOriginal.Dispose(); m_bmpThumbOriginal = null; }
            m_bmpThumbOriginal = new Bitmap(ThumbWidth, ThumbHeight);

            //比率を使ってとりあえずサムネイルにコピーしていく
            using (Graphics g = Graphics.FromImage(m_bmpThumbOriginal))
            {
                // Nearest-neighbour sampling copies pixels without blending them.
                g.InterpolationMode = InterpolationMode.NearestNeighbor;

                // The source rectangle skips the margins, so the thumbnail shows only the main
                // area that the view coordinates are measured from.
                var rectOrigin = new Rectangle(MarginWidth, MarginHeight, MainWidth, MainHeight);
                var rectDestin = new Rectangle(0, 0, ThumbWidth, ThumbHeight);
                g.DrawImage(m_bmpMainOriginal, rectDestin, rectOrigin, GraphicsUnit.Pixel);
            }

            // The public thumbnail starts as an unshaded copy; the visible-area rectangle is added
            // by SetThumbShowArea.
            if(m_bmpThumbPublic != null) { m_bmpThumbPublic.Dispose(); m_bmpThumbPublic = null; }
            m_bmpThumbPublic = new Bitmap(m_bmpThumbOriginal);
        }
        /// <summary>
        /// 呼び出し元からのGraphics設定
        /// </summary>
        /// <param name="objGr"></param>
        public void SetGraphics(Graphics objGr)
        {
            // Any exception here, such as one from a null objGr, is swallowed without setting
            // ErrMsg.
            try
            {
                MainGraphics = objGr;
                // Applies the current pan and zoom to the caller's Graphics, so later drawing
                // calls on it use image coordinates.
                if (MainMatrix != null) { MainGraphics.Transform = MainMatrix; }
                MainGraphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                // Nearest-neighbour sampling together with PixelOffsetMode.Half makes zoomed
                // pixels render as sharp blocks that line up with whole image coordinates.
                MainGraphics.PixelOffsetMode = PixelOffsetMode.Half;
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// 拡大・縮小処理
        /// </summary>
        public void SetScale(int x, int y, double dScale, bool bAbsolute)
        {
            // In absolute mode, dScale is the target zoom and is turned into a factor relative to
            // the current one: a current zoom of 2.0 and a target of 3.0 give a factor of 1.5.
            var scale = dScale;
            if(bAbsolute) { scale = dScale / MainScale; }

            // Translate, scale and translate back keep screen point (x, y) fixed, since each point
            // p becomes (p - x) * s + x. With x = 100 and s = 2, screen point 100 stays at 100 and
            // screen point 0 moves to -100.
            MainMatrix.Translate(-x, -y, MatrixOrder.Append);
            MainMatrix.Scale((float)scale, (float)scale, MatrixOrder.Append);
            MainMatrix.Translate(x, y, MatrixOrder.Append);
        }
        /// <summary>
        /// 表示位置移動処理
        /// </summary>
        /// <param name="iMoveX"></param>
        /// <param name="iMoveY"></param>
        public void MovePicture(int iMoveX, int iMoveY)
        {
            // Because the translation is appended after any scaling, the move is in screen pixels:
            // 10 moves the picture 10 screen pixels at any zoom.
            MainMatrix.Translate(iMoveX, iMoveY, MatrixOrder.Append);
        }
        /// <summary>
        /// Stores the visible size of the main control in screen pixels; GetAreaPos needs it to
        /// find the bottom-right corner of the visible area.
        /// </summary>
        public void SetMainShowSize(int iShowWidth, int iShowHeight)
        {
            m_iMainShowWidth = iShowWidth;
            m_iMainShowHeight = iShowHeight;
        }

        /// <summary>
        /// 視野範囲情報を取得
        /// </summary>
        /// <param name="retStart"></param>
        /// <param name="retLast"></param>
        public void GetShowArea(ref Point retStart, ref Point retLast)
        {
            // Both corners are measured in main-area pixels, with the margin taken off.
            retStart = GetAreaPos(true);
            retLast = GetAreaPos(false);
        }
        /// <summary>
        /// 表示開始位置情報を取得
        /// </summary>
        /// <param name="bStart">TrueでStart位置を返す</param>
        /// <returns></returns>
        public Point GetAreaPos(bool bStart)
        {
            double dX = 0;
            double dY = 0;
            double dRetX = 0;
            double dRetY = 0;
            Point retPos = new Point();

            //クライアントアイコン上の位置はトレースビューの移動量分マイナスして+をクライアント左上とする
            ////マージン分も差し引いて表示位置情報考える 縮小時にトレース元画像の左が表示切れるのを防ぐ為
            dX = ( -TopLeftX - MarginWidth*MainScaleWidth);
            dY = ( -TopLeftY - MarginHeight*MainScaleHeight);

            // Example: TopLeftX -200, scale 2 and margin 50 give dX = 200 - 100 = 100, so the
            // start is 100 / 2 = 50. With a show width of 400 the end is (100 + 400) / 2 = 250.
            if (bStart)
            {
                dRetX = dX / MainScaleWidth;
                dRetY = dY / MainScaleHeight;
            }
            else
            {
                dRetX = (dX + m_iMainShowWidth) / MainScaleWidth;
                dRetY = (dY + m_iMainShowHeight) / MainScaleHeight;
            }

            // Halves round away from zero, so 2.5 gives 3 and -2.5 gives -3. The result is
            // negative when the picture has been moved right, past the left edge of the control.
            retPos.X = (int)Math.Round(dRetX, 0, MidpointRounding.AwayFromZero);
            retPos.Y = (int)Math.Round(dRetY, 0, MidpointRounding.AwayFromZero);

            return retPos;
        }
        /// <summary>
        /// 視野範囲枠の処理
        /// </summary>
        public void SetThumbShowArea()
        {
            string s = "";

            // The reversal colour marks the visible area while the reversal mode given to the
            // constructor or to ChangeOriginalBitmap is on.
            var clrShowArea = COLOR_SHOW_AREA;
            if (m_bDrawReversal) { clrShowArea = COLOR_SHOW_AREA_REVERSAL; }
            //m_bmpThumbOriginalをそのまま使うとデッドロックが発生するため別のを使う

            //座標算出
            Point posMainStart = new Point();
            Point posMainLast = new Point();

            // Both corners come back in main-area pixels, which is the same space the thumbnail
            // was scaled from.
            GetShowArea(ref posMainStart, ref posMainLast);

            //スケールをかけてRectangleに渡す
            double dx1 = posMainStart.X * m_dThumbScale;
            // Scales the main-area corners to thumbnail pixels. Start (50, 20), end (250, 170) and
            // scale 0.25 give 12.5, 5, 62.5 and 42.5, which round to 13, 5, 63 and 43.
            double dy1 = posMainStart.Y * m_dThumbScale;
            double dx2 = posMainLast.X * m_dThumbScale;
            double dy2 = posMainLast.Y * m_dThumbScale;
            //丸め方式指定
            int iRoundX1 = (int)Math.Round(dx1, 0, MidpointRounding.AwayFromZero);
            int iRoundY1 = (int)Math.Round(dy1, 0, MidpointRounding.AwayFromZero);
            int iRoundX2 = (int)Math.Round(dx2, 0, MidpointRounding.AwayFromZero);
            int iRoundY2 = (int)Math.Round(dy2, 0, MidpointRounding.AwayFromZero);

            //Widthが0だと描画できないので大きさは+1して最小値1になるようにしておく
            if(iRoundX1 == iRoundX2) { iRoundX2 = iRoundX2 + 1; }
            // Equal corners would make a zero-sized rectangle, so the end is moved one pixel
            // further to keep the width and height at least 1.
            if(iRoundY1 == iRoundY2){ iRoundY2 = iRoundY2 + 1; }

            //座標情報を保持
            m_posThumbShowArea[0].X = iRoundX1;
            m_posThumbShowArea[0].Y = iRoundY1;
            m_posThumbShowArea[1].X = iRoundX2;
            m_posThumbShowArea[1].Y = iRoundY2;

            s = s + "St X:" + m_posThumbShowArea[0].X.ToString() + " Y:" + m_posThumbShowArea[0].Y.ToString()
                + " Lt X:" + m_posThumbShowArea[1].X.ToString() + " Y:" + m_posThumbShowArea[1].Y.ToString();

            s = s + " TopLeftX: " + TopLeftX.ToString()  + " Y: " + TopLeftY.ToString();

            // Draws on a fresh copy each time, so the rectangle from the previous call does not
            // stay on the thumbnail.
            Bitmap bmpThumb = new Bitmap(m_bmpThumbOriginal);
            using (Graphics g = Graphics.FromImage(bmpThumb))
            {
                // Width and height come from the stored corners, so the rectangle covers the start
                // pixel up to, but not including, the end pixel.
                Rectangle r = new Rectangle(m_posThumbShowArea[0].X, m_posThumbShowArea[0].Y,
                    m_posThumbShowArea[1].X - m_posThumbShowArea[0].X,
                    m_posThumbShowArea[1].Y - m_posThumbShowArea[0].Y);

                SolidBrush brushSolid;
                brushSolid = new SolidBrush(clrShowArea);
                g.FillRectangle(brushSolid, r);
                brushSolid.Dispose();
                brushSolid = null;
            }
            //thumbnail用のbitmap作成して設定
            if (m_bmpThumbPublic != null) { m_bmpThumbPublic.Dispose(); m_bmpThumbPublic = null; }
            // The new shaded copy becomes ThumbBitmap and the previous one is disposed.
            m_bmpThumbPublic = bmpThumb;
        }

        /// <summary>
        /// 視野範囲のX開始位置を取得
        /// </summary>
        /// <returns></returns>
        public int GetShowStartX()
        {
            // Same value as the X part of GetShowArea's start point, rounded away from zero.
            return GetAreaPos(true).X;
        }
        /// <summary>
        /// 視野範囲のY開始位置を取得
        /// </summary>
        /// <returns></returns>
        public int GetShowStartY()
        {
            return GetAreaPos(true).Y;
        }
        /// <summary>
        /// 対象コントロール上のマウスカーソル位置から実際に表示している位置を算出
        /// メイン画像は左右のマージンカット分を除く
        /// </summary>
        /// <param name="iMsPosX"></param>
        /// <param name="iMsPosY"></param>
        /// <returns></returns>
        public Point GetActualPositionToMain(int iMsPosX, int iMsPosY, bool bConsole = false)
        {
            string s = "";
            // Divides the mouse position by the zoom to get main-area pixels from the left edge of
            // the control, then adds the rounded start of the visible area. Example: mouse 101,
            // scale 2 and start 50 give 50.5 + 50 = 100.5, which GetActualPosition floors to 100.
            double dRetX = 0;
            double dRetY = 0;

            //マウスカーソルの表示されている画素位置、視野範囲開始地点を求めます。
            dRetX = iMsPosX / MainScaleWidth;
            dRetY = iMsPosY / MainScaleHeight;

            double dStartPosX = GetShowStartX();
            double dStartPosY = GetShowStartY();

            double dActPosX = dRetX + dStartPosX;
            double dActPosY = dRetY + dStartPosY;

            // The result is in main-area coordinates, with the margin excluded, and it is not
            // clamped, so positions outside the image come back negative or past the main size.
            Point posRet = GetActualPosition(dActPosX, dActPosY);

            if (bConsole)
            {
                s = "[Main] PosX: " + iMsPosX.ToString() + " Y:" + iMsPosY.ToString();
                s = s + " ActPosX: " + dRetX.ToString("#.#") + " Y: " + dRetY.ToString("#.#");
                s = s + " StartX: " + dStartPosX.ToString("#.#") + " Y: " + dStartPosY.ToString("#.#");
                s = s + " ActX: " + dActPosX.ToString("#.#") + " Y: " + dActPosY.ToString("#.#");
                s = s + " retX: " + posRet.X.ToString() + " Y: " + posRet.Y.ToString();
            }
            return posRet;
        }
        /// <summary>
        /// 対象コントロール上のマウスカーソル位置から実際に表示している位置を算出
        /// </summary>
        /// <param name="iMsPosX"></param>
        /// <param name="iMsPosY"></param>
        /// <returns></returns>
        public Point GetActualPositionToThumb(int iMsPosX, int iMsPosY, bool bConsole = false)
        {
            string s = "";
            double dRetX = 0;
            double dRetY = 0;

            // Dividing by the thumbnail scale maps a thumbnail pixel to a main-area pixel:
            // thumbnail x 13 at scale 0.25 gives 52.
            dRetX = iMsPosX / m_dThumbScale;
            dRetY = iMsPosY / m_dThumbScale;

            // The result is floored and not clamped to the image.
            Point posRet = GetActualPosition(dRetX, dRetY);

            if (bConsole)
            {
                s = "[Thumb] PosX: " + iMsPosX.ToString() + " Y: " + iMsPosY.ToString();
                s = s + " ActPosX: " + dRetX.ToString("#.#") + " Y: " + dRetY.ToString("#.#");
                s = s + " retX: " + posRet.X.ToString() + " Y: " + posRet.Y.ToString();
            }

            return posRet;
        }
        /// <summary>
        /// 表示領域の左上と右下を返す
        /// </summary>
        /// <param name="retFrom"></param>
        /// <param name="retTo"></param>
        public void GetShowAreaToMain(int iPbxWidth, int iPbxHeight, ref PointF retFrom, ref PointF retTo)
        {
            // The start point is rounded, as in GetAreaPos. The end here stays fractional and uses
            // the size passed in, not the stored show size.
            Point posShowStart = GetAreaPos(true);
            double dStartX = posShowStart.X;
            double dStartY = posShowStart.Y;

            // Example: start 50, box width 400 and scale 2 give an end of 50 + 200 = 250.
            double dRetX = dStartX + (iPbxWidth / MainScaleWidth);
            double dRetY = dStartY + (iPbxHeight / MainScaleHeight);

            retFrom = new PointF((float)dStartX, (float)dStartY);
            retTo = new PointF((float)dRetX, (float)dRetY);
        }
        /// <summary>
        /// Pen用の破線パターンを取得
        /// </summary>
        /// <param name="iPattarn">破線パターンAPI 0-3</param>
        /// <returns></returns>
        private float[] GetDashPattarn(int iPattarn)
        {
            // Each array is a dash pattern of alternating dash and gap lengths; values outside 0
            // to 3 return null.
            float[] ret = null;
            switch (iPattarn)
            {
                case 0:
                    ret = new float[] { 4, 2, 4, 2 };
                    break;
                case 1:
                    ret = new float[] { 3, 2, 4, 2, 1 };
                    break;
                case 2:
                    ret = new float[] { 2, 2, 4, 2, 2 };
                    break;
                case 3:
                    ret = new float[] { 1, 2, 4, 2, 3 };
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 画素位置
        /// </summary>
        /// <param name="dX"></param>
        /// <param name="dY"></param>
        /// <returns></returns>
        private Point GetActualPosition(double dX, double dY)
        {
            // Floor and not truncation, so -0.5 becomes -1 rather than 0, and a pixel left of the
            // origin maps to -1.
            dX = Math.Floor(dX);
            dY = Math.Floor(dY);
            return new Point((int)dX, (int)dY);
        }
        /// <summary>
        /// サムネイルの位置情報からメインの位置情報に変換する
        /// </summary>
        /// <param name="pThumbPos"></param>
        /// <param name="iPbxWidth"></param>
        /// <param name="iPbxHeight"></param>
        /// <returns></returns>
        public Point GetMainMsPosToThumb(Point pThumbPos, int iPbxWidth, int iPbxHeight)
        {
            double Variatio1;
            double Variatio2;
            double Variatio;
            double dX;
            double dY;
            string s = "";

            // Thumbnail pixels per control pixel along each axis. A shaded area 50 thumbnail
            // pixels wide in a 400-pixel control gives 0.125.
            Variatio1 = (double)(m_posThumbShowArea[1].X - m_posThumbShowArea[0].X) / iPbxWidth;
            Variatio2 = (double)(m_posThumbShowArea[1].Y - m_posThumbShowArea[0].Y) / iPbxHeight;
            // Averages the two axes, for example 0.125 and 38/300 = 0.1267, giving about 0.1258,
            // and uses that one ratio for both coordinates.
            Variatio = (Variatio1 + Variatio2) / 2;

            // The offset inside the shaded rectangle divided by the ratio gives a control
            // position: thumbnail x 38 with area start 13 gives 25 / 0.1258, about 198.7.
            dX = (pThumbPos.X - m_posThumbShowArea[0].X) / Variatio;
            dY = (pThumbPos.Y - m_posThumbShowArea[0].Y) / Variatio;
            s = "";
            // Rounds halves away from zero, so 198.7 becomes 199.
            dX = Math.Round(dX, 0, MidpointRounding.AwayFromZero);
            dY = Math.Round(dY, 0, MidpointRounding.AwayFromZero);

            Point retPoint = new Point((int)dX, (int)dY);

            s = "Conv X:" + retPoint.X.ToString() + " Y:" + retPoint.Y.ToString();
            s = s + " Pos X:" + pThumbPos.X.ToString() + " Y:" + pThumbPos.Y.ToString();
            s = s + " Range X: " + m_posThumbShowArea[0].X.ToString() + " - " + m_posThumbShowArea[1].X.ToString();
            s = s + " Y: " + m_posThumbShowArea[0].Y.ToString() + " - " + m_posThumbShowArea[1].Y.ToString();

            return retPoint;
        }
        /// <summary>
        /// 描画リセット
        /// </summary>
        public void DrawReset()
        {
            // Throws away both layers and the preview before rebuilding.
            if (m_bmpMainLayer1 != null) { m_bmpMainLayer1.Dispose(); m_bmpMainLayer1 = null; }
            if (m_bmpMainLayer2 != null) { m_bmpMainLayer2.Dispose(); m_bmpMainLayer2 = null; }
            if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }

            //マスク設定位置が無い場合は背景と同じサイズのレイヤを設定してリセット
            if (m_arrDefMask == null)
            {
                m_bmpMainLayer1 = new Bitmap(BackWidth, BackHeight);
            }
            // Layer 2 comes back blank and transparent only while bit 1 of EnableLayer is set;
            // otherwise it stays null.
            if ((EnableLayer & 2) > 0)
            {
                m_bmpMainLayer2 = new Bitmap(BackWidth, BackHeight);
            }
        }
        /// <summary>
        /// 画像描画準備(異常動作防止)
        /// </summary>
        /// <returns></returns>
        public Bitmap DrawArrangement(int iLayerNo, bool bDecision)
        {
            // Returns a new bitmap for the caller to draw on, which it then passes to
            // DrawPostProcess with the same layer number and bDecision.
            Bitmap bmpRetMain = null;

            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
            if (bDecision)
            {
                // When committing, the canvas is a copy of the original (layer 0) or of a layer;
                // any other number returns null.
                switch (iLayerNo)
                {
                    case 0: bmpRetMain = new Bitmap(m_bmpMainOriginal); break;
                    case 1: bmpRetMain = new Bitmap(m_bmpMainLayer1); break;
                    case 2: bmpRetMain = new Bitmap(m_bmpMainLayer2); break;
                    default: break;
                }
            }
            else
            {
                // Without a decision, the old preview is discarded and a blank canvas of the back
                // size is returned.
                if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                bmpRetMain = new Bitmap(BackWidth, BackHeight);
            }

            return bmpRetMain;
        }
        /// <summary>
        /// 画像描画後処理
        /// </summary>
        /// <param name="bmp"></param>
        public void DrawPostProcess(int iLayerNo, bool bDecision, Bitmap bmp)
        {
            // Finishes a drawing made on the canvas from DrawArrangement. Magenta pixels become
            // transparent first, so erase strokes punch holes in the result.
            ErrMsg = "";
            ErrTrace = "";

            try
            {
                //描画確定処理
                bmp.MakeTransparent(COLOR_ERASE);
                // Committing stores a copy of bmp as layer 1 or 2. With layer 0 nothing is stored,
                // but the preview is still cleared.
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmp);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmp);
                    }

                    //一時表示用は消す
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                }
                else
                {
                    // Without a decision, a copy of bmp becomes the preview that MainBitmap draws
                    // on top.
                    m_bmpMainDraw = new Bitmap(bmp);
                }
                return;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return;
            }
            finally
            {
                //bmpのメモリ解放
                if (bmp != null)
                {
                    // The caller's bitmap is disposed only for a preview; after a commit, the
                    // caller still owns it.
                    if (!bDecision) { bmp.Dispose(); }
                    bmp = null;
                }
                GC.Collect();
            }
        }
        /// <summary>
        /// 十字(X)ポイント描画
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public void DrawCrossPoint(Color clr, Point pos, bool bCross, int iLayerNo, bool bDecision)
        {
            // Follows the pattern of the other layer-drawing methods, with a fixed cross size in
            // pixels and a 1-pixel pen. With bDecision true and layer 0 nothing is copied and bmp
            // stays null, so the drawing step throws and the error lands in ErrMsg.
            Bitmap bmp = null;
            Pen pen = null;
            Point pt1;
            Point pt2;
            Point pt3;
            Point pt4;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                //描画準備
                if (bDecision)
                {
                    switch (iLayerNo)
                    {
                        case 0:break;//処理なし
                        case 1: bmp = new Bitmap(m_bmpMainLayer1); break;
                        case 2: bmp = new Bitmap(m_bmpMainLayer2); break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                    bmp = new Bitmap(BackWidth, BackHeight);
                }
                // Pen width is always 1, so the marker does not depend on any pen-width setting.
                pen = new Pen(clr, 1);

                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // With bCross true the marker is an upright plus of two 9-pixel lines, each
                    // arm 4 pixels long.
                    if (bCross)
                    {
                        //X
                        pt1 = new Point(pos.X, pos.Y - 4);
                        pt2 = new Point(pos.X, pos.Y + 4);

                        pt3 = new Point(pos.X - 4, pos.Y);
                        pt4 = new Point(pos.X + 4, pos.Y);
                    }
                    else
                    {
                        //太いX
                        pt1 = new Point(pos.X - 5, pos.Y - 5);
                        // Otherwise it is a diagonal X whose arms reach 5 pixels along both axes
                        // from the centre, so it spans an 11-pixel square.
                        pt2 = new Point(pos.X + 5, pos.Y + 5);

                        pt3 = new Point(pos.X + 5, pos.Y - 5);
                        pt4 = new Point(pos.X - 5, pos.Y + 5);
                    }
                    g.DrawLine(pen, pt1, pt2);
                    g.DrawLine(pen, pt3, pt4);
                }
                // Turns magenta pixels transparent, so drawing the marker in the erase colour
                // clears it from the layer.
                bmp.MakeTransparent(COLOR_ERASE);
                //描画確定処理
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmp);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmp);
                    }

                    //一時表示用は消す
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                }
                else
                {
                    // The preview is the marker on a blank canvas, not the layer plus the marker,
                    // and MainBitmap shows it over the layers.
                    m_bmpMainDraw = new Bitmap(bmp);
                }
                return;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return;
            }
            finally
            {
                //bmpのメモリ解放
                if (bmp != null)
                {
                    // After a commit, the working copy is not disposed here; the layer holds its
                    // own copy.
                    if (!bDecision) { bmp.Dispose(); }
                    bmp = null;
                }
                GC.Collect();
            }
        }
        /// <summary>
        /// 描画円に対しての置き換え
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="pos1"></param>
        /// <param name="pos2"></param>
        /// <param name="iPenWidth"></param>
        /// <param name="bFill"></param>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public Bitmap DrawCircle(Color clr, Point pos1, Point pos2, int iPenWidth, bool bFill, Bitmap bmp)
        {
            // Draws on a copy; the bounding box runs from pos1 to pos2, and its width and height
            // are pos2 minus pos1, which can be negative.
            var bmpRet = new Bitmap(bmp);
            Pen pen = null;
            SolidBrush brush = null;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                using (Graphics g = Graphics.FromImage(bmpRet))
                {
                    if (bFill)
                    {
                        brush = new SolidBrush(clr);
                        // The fill uses the solid colour with no outline.
                        g.FillEllipse(brush, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                    }
                    else
                    {
                        var dWidth = Math.Abs(pos2.X - pos1.X);
                        var dHeight = Math.Abs(pos2.Y - pos1.Y);
                        var iStX = pos1.X;
                        if (pos1.X > pos2.X) { iStX = pos2.X; }
                        var iStY = pos1.Y;
                        if (pos1.Y > pos2.Y) { iStY = pos2.Y; }

                        // The outline alone uses iPenWidth; every other layer-drawing method here
                        // uses a 1-pixel pen.
                        pen = new Pen(clr, iPenWidth);
                        //centerが左上の座標、Widthが左上から右方向に伸ばす半径
                        g.DrawEllipse(pen, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (pen != null) { pen.Dispose(); pen = null; }
                if (brush != null) { brush.Dispose(); brush = null; }
                // The input bitmap is disposed whether drawing succeeded or not, so the caller
                // must only use the returned copy from now on.
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                GC.Collect();
            }

            // The copy is returned even after a failure, possibly only partly drawn; ErrMsg tells
            // whether the call failed.
            return bmpRet;
        }


        /// <summary>
        /// Float version of DrawCircle: it rounds both corners to whole pixels and hands over to
        /// the Point overload.
        /// </summary>
        public Bitmap DrawCircle(Color clr, PointF pos1, PointF pos2, int iPenWidth, bool bFill, Bitmap bmp)
        {
            int iPosX = 0;
            int iPosY = 0;
            // Math.Round without a mode rounds halves to the nearest even number, so 2.5 gives 2
            // and 3.5 gives 4.
            iPosX = (int)Math.Round(pos1.X);
            iPosY = (int)Math.Round(pos1.Y);
            Point p1 = new Point(iPosX, iPosY);

            iPosX = (int)Math.Round(pos2.X);
            iPosY = (int)Math.Round(pos2.Y);
            Point p2 = new Point(iPosX, iPosY);

            return DrawCircle (clr, p1, p2, iPenWidth, bFill, bmp);
        }

        /// <summary>
        /// 描画円に対しての置き換え
        /// クローズされた曲線が内部的に鑑賞された閉じた2次ベジェスプラインを描画
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="iPenWidth"></param>
        /// <param name="bFill"></param>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public Bitmap DrawCurve(Color clr, Point[] arrPoint, int iPenWidth, bool bClose, bool bFill, Bitmap bmp)
        {
            // Draws a cardinal spline through the given points on a copy of bmp. The input bitmap
            // is always disposed; on failure the copy is disposed too and null is returned.
            var bmpRet = new Bitmap(bmp);
            Pen pen = null;
            SolidBrush brush = null;
            GraphicsPath gp = null;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                using (Graphics g = Graphics.FromImage(bmpRet))
                {
                    // Fill and close together fill the area inside a closed curve; fill without
                    // close falls back to an unfilled open curve.
                    if (bFill)
                    {
                        if (bClose)
                        {
                            gp = new GraphicsPath();
                            // AddClosedCurve joins the last point back to the first with a smooth
                            // curve.
                            gp.AddClosedCurve(arrPoint);
                            brush = new SolidBrush(clr);
                            g.FillPath(brush, gp);
                        }
                        else
                        {
                            //線は閉じないで描画
                            pen = new Pen(clr, iPenWidth);
                            g.DrawCurve(pen, arrPoint);
                        }
                    }
                    else
                    {
                        pen = new Pen(clr, iPenWidth);
                        if (bClose) { g.DrawClosedCurve(pen, arrPoint); }
                        else { g.DrawCurve(pen, arrPoint); }
                    }
                }
                return bmpRet;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                // On failure the copy is disposed and the method returns null instead of a partial
                // image.
                if (bmpRet != null) { bmpRet.Dispose(); bmpRet = null; }
                ErrTrace = ex.StackTrace;
                return bmpRet;
            }
            finally
            {
                if (pen != null) { pen.Dispose(); pen = null; }
                if (brush != null) { brush.Dispose(); brush = null; }
                // The caller's bitmap is disposed here on success and on failure alike.
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                if(gp != null) { gp.Dispose(); gp = null; }
                GC.Collect();
            }
        }

        /// <summary>
        /// 曲線の内側をクローズして塗り潰す
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="bmp"></param>
        public Bitmap DrawCurveArea(Color clr, Point[] arrInner, Point[] arrOuter, Bitmap bmp)
        {
            // Fills the space between two closed curves. Both go into one path whose default fill
            // mode is Alternate, so where one curve lies inside the other only the ring between
            // them is coloured.
            var bmpRet = new Bitmap(bmp);
            SolidBrush brush = null;
            GraphicsPath gp = null;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                using (Graphics g = Graphics.FromImage(bmpRet))
                {
                    gp = new GraphicsPath();
                    // Neither array order nor which curve is outer matters to the fill: areas
                    // enclosed an odd number of times are coloured.
                    gp.AddClosedCurve(arrInner);
                    gp.AddClosedCurve(arrOuter);
                    brush = new SolidBrush(clr);
                    g.FillPath(brush, gp);
                }
                return bmpRet;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                // On failure null is returned, and the input bitmap is disposed in the finally
                // block either way.
                if (bmpRet != null) { bmpRet.Dispose(); bmpRet = null; }
                ErrTrace = ex.StackTrace;
                return bmpRet;
            }
            finally
            {
                if (brush != null) { brush.Dispose(); brush = null; }
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                if (gp != null) { gp.Dispose(); gp = null; }
                GC.Collect();
            }
        }

        /// <summary>
        /// ドット描画メソッド、与えられた画素を点で描画する
        /// (イベント内で処理中に.SetPixelを使用するとロックがかかって次の処理ができないことの対策)
        /// </summary>
        /// <param name="clr">描画色指定</param>
        /// <param name="posArr">画素位置配列</param>
        public Bitmap DrawDot(Color clr, Point[] posArr, Bitmap bmp)
        {
            // Sets single pixels on a copy of bmp. Points outside the back size are skipped
            // without an error, and an empty array returns an unchanged copy.
            var bmpRet = new Bitmap(bmp);

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                for (int ii = 0; ii < posArr.Length; ii++)
                {
                    // The bounds are the back size, not the main area, so dots in the margin are
                    // still drawn.
                    if(posArr[ii].X >= 0 && posArr[ii].Y >= 0
                        && posArr[ii].X < BackWidth  && posArr[ii].Y < BackHeight)
                    {

                        bmpRet.SetPixel(posArr[ii].X, posArr[ii].Y, clr);
                    }
                }
                // Transparency is not applied here, so magenta pixels stay magenta in the returned
                // bitmap.
                return bmpRet;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                // On failure the copy is disposed and null is returned; the input is disposed in
                // the finally block either way.
                if (bmpRet != null) { bmpRet.Dispose(); bmpRet = null; }
                return bmpRet;
            }
            finally
            {
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                GC.Collect();
            }
        }
        /// <summary>
        /// 画素位置にポイント描画
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="posArr"></param>
        /// <param name="iLayerNo"></param>
        /// <param name="bDecision"></param>
        /// <param name="bErase"></param>
        public void DrawPoint(Color clr, Point[] posArr,  int iLayerNo, bool bDecision, bool bErase)
        {
            // Draws a polyline through posArr on a layer copy or on the preview canvas, following
            // the same commit and preview steps as the other layer-drawing methods.
            Bitmap bmp = null;
            Color clrDraw = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                //描画準備
                if (bDecision)
                {
                    switch (iLayerNo)
                    {
                        case 0:
                            break;//処理なし
                        case 1:
                            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
                            //2か所で行っている
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
                            //2か所で行っている
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                    bmp = new Bitmap(BackWidth, BackHeight);
                }

                // Erase mode ignores clr and draws magenta, which MakeTransparent later turns into
                // transparent pixels.
                if (bErase) { clrDraw = COLOR_ERASE; }
                else 
                {
                    // A committed stroke uses clr unchanged; the preview uses clr with alpha
                    // forced to 250.
                    if (bDecision) { clrDraw = clr; }
                    else { clrDraw = Color.FromArgb(250, clr); }
                    
                }

                // Two or more points are joined segment by segment. One point sets a single pixel,
                // and an empty array draws nothing but the canvas is still committed or kept as
                // the preview.
                if (posArr.Length > 1)
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        Pen pen;
                        pen = new Pen(clrDraw, 1);
                        // Lines are drawn one after another on one shared Graphics, because
                        // GDI+ Graphics objects are not designed for concurrent use.
                        for (int i = 0; i < posArr.Length - 1; i++) { g.DrawLine(pen, posArr[i], posArr[i + 1]); }
                        pen.Dispose();
                        pen = null;
                    }
                }
                else if (posArr.Length == 1)
                {
                    // SetPixel throws for a point outside the bitmap, and the catch then records
                    // the error.
                    bmp.SetPixel(posArr[0].X, posArr[0].Y, clrDraw);
                }

                // Turns every magenta pixel transparent, so an erase stroke removes pixels from
                // the layer when it is committed.
                bmp.MakeTransparent(COLOR_ERASE);
                //描画確定処理
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmp);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmp);
                    }

                    //一時表示用は消す
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                }
                else
                {
                    // The preview holds only this stroke on a transparent background.
                    m_bmpMainDraw = new Bitmap(bmp);
                }
                return;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return;
            }
            finally
            {
                //bmpのメモリ解放
                if (bmp != null)
                {
                    // Disposes the working bitmap only for a preview; a committed layer keeps its
                    // own copy.
                    if (!bDecision) { bmp.Dispose(); }
                    bmp = null;
                }
                GC.Collect();
            }
        }
        /// <summary>
        /// 画素位置にポイント描画
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="posArr"></param>
        /// <param name="bDecision"></param>
        /// <param name="bErase"></param>
        public Bitmap DrawPoint(Color clr, Point[] posArr, bool bDecision, bool bErase, Bitmap bmp)
        {
            // Returns a copy of bmp with the polyline drawn in and applies no transparency, so
            // erase strokes stay magenta until the caller calls MakeTransparent.
            var bmpRet = new Bitmap(bmp);
            Color clrDraw = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                // Colour choice matches the layer version: erase gives magenta, a commit gives
                // clr, and a preview gives clr at alpha 250.
                if (bErase) { clrDraw = COLOR_ERASE; }
                else
                {
                    if (bDecision) { clrDraw = clr; }
                    else { clrDraw = Color.FromArgb(250, clr); }
                }

                if (posArr.Length > 1)
                {
                    using (Graphics g = Graphics.FromImage(bmpRet))
                    {
                        Pen pen;
                        pen = new Pen(clrDraw, 1);
                        for (int i = 0; i < posArr.Length - 1; i++)
                        {
                            g.DrawLine(pen, posArr[i], posArr[i + 1]);
                        }
                        pen.Dispose();
                        pen = null;
                    }
                }
                else if (posArr.Length == 1)
                {
                    // A point outside the bitmap makes SetPixel throw. The copy is still returned,
                    // unchanged, with the error in ErrMsg.
                    bmpRet.SetPixel(posArr[0].X, posArr[0].Y, clrDraw);
                }
                return bmpRet;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                // Unlike DrawCurve and DrawDot, a failure here returns the partly drawn copy
                // rather than null.
                return bmpRet;
            }
            finally
            {
                //bmpのメモリ解放
                if (bmp != null)
                {
                    // The caller's bitmap is disposed only when bDecision is false; after a commit
                    // the caller still owns it.
                    if (!bDecision) { bmp.Dispose(); }
                    bmp = null;
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// Draws one straight 1-pixel line from pos1 to pos2 on a layer copy or on the preview
        /// canvas, following the same commit and preview steps as DrawPoint.
        /// </summary>
        public void DrawLine(Color clr, Point pos1, Point pos2, int iLayerNo, bool bDecision, bool bErase)
        {
            Pen pen = null;
            Bitmap bmp = null;
            Color clrDraw = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                //描画準備
                if (bDecision)
                {
                    // With layer 0 and a commit nothing is copied and bmp stays null, so the first
                    // drawing call throws and the error is recorded.
                    switch (iLayerNo)
                    {
                        case 0:
                            break;//処理無し;
                        case 1:
                            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
                            //2か所で行っている
                            bmp = new Bitmap(m_bmpMainLayer1); 
                            break;
                        case 2: 
                            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
                            //2か所で行っている
                            bmp = new Bitmap(m_bmpMainLayer2); 
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                    bmp = new Bitmap(BackWidth, BackHeight);
                }

                // Erase mode draws magenta; otherwise a commit uses clr and the preview uses clr
                // at alpha 250.
                if (bErase) { clrDraw = COLOR_ERASE; }
                else
                {
                    if (bDecision) { clrDraw = clr; }
                    else { clrDraw = Color.FromArgb(250, clr); }
                }

                //単一画素はSetPixelベースで描画
                if (!pos1.Equals(pos2))
                {
                    // Pen width is fixed at 1 pixel.
                    pen = new Pen(clrDraw, 1);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.DrawLine(pen, pos1, pos2);
                    }
                }
                else
                {
                    // Endpoints outside the bitmap make SetPixel throw, and the catch then records
                    // the error.
                    bmp.SetPixel(pos1.X, pos1.Y, clrDraw);
                }

                // Turns magenta pixels transparent before the result is stored.
                bmp.MakeTransparent(COLOR_ERASE);
                //描画確定処理
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmp);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmp);
                    }

                    //一時表示用は消す
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
                return;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return;
            }
            finally
            {
                if (pen != null) { pen.Dispose(); pen = null; }
                //bmpのメモリ解放
                if (bmp != null)
                {
                    // The working copy is disposed only for a preview; a committed layer keeps its
                    // own copy.
                    if (!bDecision) { bmp.Dispose(); }
                    bmp = null;
                }
                GC.Collect();
            }
        }
        /// <summary>
        /// 指定座標上に線を描く処理（互換用）
        /// </summary>
        /// <param name="clr">描画色指定</param>
        /// <param name="pos1">描画開始画素</param>
        /// <param name="pos2">描画終了画素</param>
        public Bitmap DrawLine(Color clr, Point pos1, Point pos2, bool bDecision, bool bErase, Bitmap bmp)
        {
            Pen pen = null;
            // Draws on a copy of the caller's bitmap and applies no transparency to it.
            Bitmap bmpRet = new Bitmap(bmp);
            Color clrDraw = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (bErase) { clrDraw = COLOR_ERASE; }
                else
                {
                    if (bDecision) { clrDraw = clr; }
                    else { clrDraw = Color.FromArgb(250, clr); }
                }

                //単一画素はSetPixelベースで描画
                if (!pos1.Equals(pos2))
                {
                    pen = new Pen(clrDraw, 1);
                    using (Graphics g = Graphics.FromImage(bmpRet))
                    {
                        g.DrawLine(pen, pos1, pos2);
                    }
                }
                else
                {
                    bmpRet.SetPixel(pos1.X, pos1.Y, clrDraw);
                }
                // The returned copy belongs to the caller, who must dispose it.
                return bmpRet;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return bmpRet;
            }
            finally
            {
                if (pen != null) { pen.Dispose(); pen = null; }
                //bmpのメモリ解放
                if (bmp != null)
                {
                    // The input is disposed only when bDecision is false, as in the returning
                    // DrawPoint.
                    if (!bDecision) { bmp.Dispose(); }
                    bmp = null;
                }
                GC.Collect();
            }
        }
        /// <summary>
        /// 円を描画する
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="pos1"></param>
        /// <param name="pos2"></param>
        /// <param name="iPenWidth"></param>
        /// <param name="iLayerNo"></param>
        /// <param name="bDecision"></param>
        /// <returns></returns>
        public void DrawCircleFrame(Color clr, Point pos1, Point pos2, int iPenWidth, bool bReversal, int iPattarn, int iLayerNo, bool bDecision, bool bErase)
        {
            // Fills an ellipse whose bounding box runs from pos1 to pos2, or with bReversal
            // everything outside it, then outlines it. The preview also gets the bounding box and
            // four corner handles. iPenWidth and iPattarn do not change the result.
            Bitmap bmp = null;
            Pen pen = null;
            SolidBrush brush = null;
            GraphicsPath gp = null;
            Color clrDraw = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                //描画準備
                if (bDecision)
                {
                    // With layer 0 and a commit bmp stays null, so MakeTransparent throws and the
                    // error is recorded.
                    switch (iLayerNo)
                    {
                        case 0:
                            //処理無し
                            break;
                        case 1:
                            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
                            //2か所で行っている
                            bmp = new Bitmap(m_bmpMainLayer1); 
                            break;
                        case 2:
                            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
                            //2か所で行っている
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                    bmp = new Bitmap(BackWidth, BackHeight);
                }

                // Erase mode fills and outlines in magenta, which later becomes transparent, so
                // the shape is cut out of the layer.
                if (bErase) { clrDraw = COLOR_ERASE; }
                else
                {
                    clrDraw = clr;
                }

                // Only identical points skip the drawing; the empty canvas is then still committed
                // or shown as the preview.
                if (pos1 != pos2)
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        gp = new GraphicsPath();
                        brush = new SolidBrush(clrDraw);
                        // With reversal the path holds the full-bitmap rectangle plus the ellipse.
                        // The path's default Alternate fill mode colours areas covered an odd
                        // number of times, so everything outside the ellipse is filled and the
                        // inside stays clear.
                        if (bReversal) 
                        {
                            Rectangle rc = new Rectangle(0, 0, bmp.Width, bmp.Height);
                            gp.AddRectangle(rc);
                        }
                        // The ellipse is added with signed width and height measured from pos1,
                        // not from the normalised corner used for the frame below.
                        gp.AddEllipse(pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                        g.FillPath(brush, gp);

                        // A commit outlines the ellipse in the same colour as the fill, with a
                        // 1-pixel pen.
                        if (bDecision)
                        {
                            pen = new Pen(clrDraw, 1);
                            g.DrawEllipse(pen, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                        }
                        else
                        {
                            // Normalises the box to its top-left corner and positive size,
                            // whichever corner pos1 is. pos1 (110, 70) and pos2 (10, 20) give
                            // start (10, 20), width 100 and height 50.
                            double dWidth = Math.Abs(pos2.X - pos1.X);
                            double dHeight = Math.Abs(pos2.Y - pos1.Y);
                            int iStX = pos1.X;
                            if (pos1.X > pos2.X) { iStX = pos2.X; }
                            int iStY = pos1.Y;
                            if (pos1.Y > pos2.Y) { iStY = pos2.Y; }

                            // Preview outline: the same colour with alpha forced to 250.
                            pen = new Pen(Color.FromArgb(250, clrDraw), 1);
                            //centerが左上の座標、Widthが左上から右方向に伸ばす半径
                            g.DrawEllipse(pen, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                            pen.Dispose();
                            pen = null;

                            // The bounding box and the handles are drawn in COLOR_FRAME so they
                            // stand out from the shape.
                            pen = new Pen(COLOR_FRAME, 1);
                            g.DrawRectangle(pen, iStX, iStY, (int)dWidth, (int)dHeight);
                            int _iPosX = 0;
                            int _iPosY = 0;
                            int _iWidth = 0;
                            int _iHeight = 0;

                            // One handle per box corner. For the box at (10, 20) sized 100x50,
                            // handles start at (7, 17), (7, 67), (107, 17) and (107, 67), each
                            // 6x6.
                            this.GetSubFrameCoodinate(iStX, iStY, ref _iPosX, ref _iPosY, ref _iWidth, ref _iHeight);
                            g.DrawRectangle(pen, _iPosX, _iPosY, _iWidth, _iHeight);
                            this.GetSubFrameCoodinate(iStX, iStY + (int)dHeight, ref _iPosX, ref _iPosY, ref _iWidth, ref _iHeight);
                            g.DrawRectangle(pen, _iPosX, _iPosY, _iWidth, _iHeight);
                            this.GetSubFrameCoodinate(iStX + (int)dWidth, iStY, ref _iPosX, ref _iPosY, ref _iWidth, ref _iHeight);
                            g.DrawRectangle(pen, _iPosX, _iPosY, _iWidth, _iHeight);
                            this.GetSubFrameCoodinate(iStX + (int)dWidth, iStY + (int)dHeight, ref _iPosX, ref _iPosY, ref _iWidth, ref _iHeight);
                            g.DrawRectangle(pen, _iPosX, _iPosY, _iWidth, _iHeight);
                        }
                    }
                }
                // Runs after every branch, so magenta fill from erase mode becomes transparent.
                bmp.MakeTransparent(COLOR_ERASE);
                //描画確定処理
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmp);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmp);
                    }
                    //一時表示用は消す
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
                return;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return;
            }
            finally
            {
                // The working bitmap is always disposed here; on commit the layer holds its own
                // copy.
                if (pen != null) { pen.Dispose(); pen = null; }
                if (brush != null) { brush.Dispose(); brush = null; }
                //bmpのメモリ解放
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                if (gp != null) { gp.Dispose(); gp = null; }
                GC.Collect();
            }
        }
        /// <summary>
        /// 円に対しての置き換え
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="pos1"></param>
        /// <param name="pos2"></param>
        /// <param name="iPenWidth"></param>
        /// <param name="bReversal"></param>
        /// <param name="iPattarn"></param>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public Bitmap DrawCircleFrame(Color clr, Point pos1, Point pos2, int iPenWidth, bool bReversal, 
            int iPattarn, bool bDecision, bool bErase, Bitmap bmp)
        {
            // Draws the same shape as the layer version of DrawCircleFrame on a copy of bmp and
            // returns the copy without applying transparency.
            Bitmap bmpRet = new Bitmap(bmp);
            Pen pen = null;
            SolidBrush brush = null;
            GraphicsPath gp = null;
            Color clrDraw = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";

            try
            {

                if (bErase) { clrDraw = COLOR_ERASE; }
                else
                {
                    clrDraw = clr;
                }

                // Identical points return an unchanged copy.
                if (pos1 != pos2)
                {
                    using (Graphics g = Graphics.FromImage(bmpRet))
                    {
                        gp = new GraphicsPath();
                        brush = new SolidBrush(clrDraw);
                        // Reversal fills the whole bitmap except the ellipse, for the same reason
                        // as in the layer version.
                        if (bReversal)
                        {
                            // bmp and bmpRet have the same size, so either gives the full-image
                            // rectangle.
                            Rectangle rc = new Rectangle(0, 0, bmp.Width, bmp.Height);
                            gp.AddRectangle(rc);
                        }
                        gp.AddEllipse(pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                        g.FillPath(brush, gp);

                        if (bDecision)
                        {
                            pen = new Pen(clrDraw, 1);
                            g.DrawEllipse(pen, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                        }
                        else
                        {
                            double dWidth = Math.Abs(pos2.X - pos1.X);
                            double dHeight = Math.Abs(pos2.Y - pos1.Y);
                            int iStX = pos1.X;
                            if (pos1.X > pos2.X) { iStX = pos2.X; }
                            int iStY = pos1.Y;
                            if (pos1.Y > pos2.Y) { iStY = pos2.Y; }

                            pen = new Pen(Color.FromArgb(250, clrDraw), 1);
                            //centerが左上の座標、Widthが左上から右方向に伸ばす半径
                            g.DrawEllipse(pen, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                            pen.Dispose();
                            pen = null;

                            pen = new Pen(COLOR_FRAME, 1);
                            g.DrawRectangle(pen, iStX, iStY, (int)dWidth, (int)dHeight);
                            int _iPosX = 0;
                            int _iPosY = 0;
                            int _iWidth = 0;
                            int _iHeight = 0;

                            this.GetSubFrameCoodinate(iStX, iStY, ref _iPosX, ref _iPosY, ref _iWidth, ref _iHeight);
                            g.DrawRectangle(pen, _iPosX, _iPosY, _iWidth, _iHeight);
                            this.GetSubFrameCoodinate(iStX, iStY + (int)dHeight, ref _iPosX, ref _iPosY, ref _iWidth, ref _iHeight);
                            g.DrawRectangle(pen, _iPosX, _iPosY, _iWidth, _iHeight);
                            this.GetSubFrameCoodinate(iStX + (int)dWidth, iStY, ref _iPosX, ref _iPosY, ref _iWidth, ref _iHeight);
                            g.DrawRectangle(pen, _iPosX, _iPosY, _iWidth, _iHeight);
                            this.GetSubFrameCoodinate(iStX + (int)dWidth, iStY + (int)dHeight, ref _iPosX, ref _iPosY, ref _iWidth, ref _iHeight);
                            g.DrawRectangle(pen, _iPosX, _iPosY, _iWidth, _iHeight);
                        }
                    }
                }
                // The returned copy keeps any magenta erase fill; the caller decides when to make
                // it transparent.
                return bmpRet;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                // A failure returns the partly drawn copy, not null.
                return bmpRet;
            }
            finally
            {
                if (pen != null) { pen.Dispose(); pen = null; }
                if (brush != null) { brush.Dispose(); brush = null; }
                // The input bitmap is disposed whether or not bDecision is set.
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                if (gp != null) { gp.Dispose(); gp = null; }
                GC.Collect();
            }
        }
        /// <summary>
        /// サブフレームの座標を計算して取得
        /// </summary>
        /// <param name="iCenterX"></param>
        /// <param name="iCenterY"></param>
        /// <param name="retTopLeftX"></param>
        /// <param name="retTopLeftY"></param>
        /// <param name="retWidth"></param>
        /// <param name="retHeight"></param>
        private void GetSubFrameCoodinate(int iCenterX, int iCenterY,
            ref int retTopLeftX, ref int retTopLeftY, ref int retWidth, ref int retHeight)
        {
            // Puts a handle's top-left PIXEL_FRAME_CENTER pixels up and left of the corner, with a
            // fixed size of SUB_FRAME.
            retTopLeftX = iCenterX - PIXEL_FRAME_CENTER;
            retTopLeftY = iCenterY - PIXEL_FRAME_CENTER;
            retWidth = SUB_FRAME;
            retHeight = SUB_FRAME;

            // Only the top-left corner is clamped and the size stays 6, so a handle at a corner
            // near x = 1 starts at 0 instead of -2 and shifts right instead of shrinking.
            retTopLeftX = CheckFrameCoodinate(retTopLeftX, true);
            retTopLeftY = CheckFrameCoodinate(retTopLeftY, false);
        }
        /// <summary>
        /// データが見えない座標にならないようにチェック
        /// </summary>
        /// <param name="iPosition"></param>
        /// <param name="bHorizontal"></param>
        /// <returns></returns>
        private int CheckFrameCoodinate(int iPosition, bool bHorizontal)
        {
            // Keeps a coordinate inside 0 through size - 1 of the back image: -2 becomes 0, and
            // 1005 becomes 999 for BackWidth 1000.
            int iRet = iPosition;
            if (iRet < 0) { iRet = 0; }
            if (bHorizontal)
            {
                // Horizontal positions are checked against the width, vertical ones against the
                // height.
                if (iRet > BackWidth - 1) { iRet = BackWidth - 1; }
            }
            else
            {
                if (iRet > BackHeight - 1) { iRet = BackHeight - 1; }
            }
            return iRet;
        }
        /// <summary>
        /// 角形
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="pos1"></param>
        /// <param name="pos2"></param>
        public void DrawSquare(Color clr, Point pos1, Point pos2, bool bReversal, 
            int iPattarn, int iLayerNo, bool bDecision, bool bErase)
        {
            // Fills and outlines the rectangle between pos1 and pos2, or with bReversal everything
            // outside it, on a layer copy or the preview canvas, with the same commit steps as the
            // other layer-drawing methods.
            Bitmap bmp = null;
            Pen pen = null;
            SolidBrush brush = null;
            GraphicsPath gp = null;
            Color clrDraw = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                //描画準備
                if (bDecision)
                {
                    switch (iLayerNo)
                    {
                        case 0:
                            //処理無し
                            break;
                        case 1:
                            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
                            //2か所で行っている
                            bmp = new Bitmap(m_bmpMainLayer1); 
                            break;
                        case 2:
                            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
                            //2か所で行っている
                            bmp = new Bitmap(m_bmpMainLayer2); 
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                    bmp = new Bitmap(BackWidth, BackHeight);
                }

                // Erase mode draws magenta, which MakeTransparent later clears.
                if (bErase) { clrDraw = COLOR_ERASE; }
                else
                {
                    clrDraw = clr;
                }

                // Identical points take the single-pixel branch below; points that differ only in
                // x or only in y give a rectangle of zero width or height.
                if (!pos1.Equals(pos2))
                {
                    // Normalises so the corners can be given in any order: pos1 (50, 40) and pos2
                    // (10, 20) give start (10, 20), width 40 and height 20.
                    double dWidth = Math.Abs(pos2.X - pos1.X);
                    double dHeight = Math.Abs(pos2.Y - pos1.Y);

                    int iStX = pos1.X;
                    if (pos1.X > pos2.X) { iStX = pos2.X; }
                    int iStY = pos1.Y;
                    if (pos1.Y > pos2.Y) { iStY = pos2.Y; }

                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        gp = new GraphicsPath();
                        brush = new SolidBrush(clrDraw);
                        // With reversal the full-bitmap rectangle and the shape rectangle are both
                        // in the path, and the default Alternate fill leaves the inside of the
                        // shape clear.
                        if (bReversal) 
                        {
                            Rectangle rc = new Rectangle(0, 0, bmp.Width, bmp.Height);
                            gp.AddRectangle(rc);
                        }
                        // The fill covers x through x + width - 1. DrawRectangle below covers x
                        // through x + width, so the outline adds one pixel on the right and bottom
                        // edges.
                        gp.AddRectangle(new Rectangle(iStX, iStY, (int)dWidth, (int)dHeight));
                        g.FillPath(brush, gp);

                        // A commit outlines in the given colour; the preview outline uses alpha
                        // 250.
                        if (bDecision)
                        {
                            pen = new Pen(clrDraw, 1);
                        }
                        else
                        {
                            pen = new Pen(Color.FromArgb(250, clrDraw), 1);
                        }
                        g.DrawRectangle(pen, iStX, iStY, (int)dWidth, (int)dHeight);
                    }
                }
                else
                {
                    // A zero-size rectangle sets one pixel in clrDraw, the erase colour in erase mode.
                    bmp.SetPixel(pos1.X, pos1.Y, clrDraw);
                }

                // Magenta from erase mode becomes transparent before the result is stored.
                bmp.MakeTransparent(COLOR_ERASE);
                //描画確定処理
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmp);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmp);
                    }

                    //一時表示用は消す
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
                return;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return;
            }
            finally
            {
                if (pen != null) { pen.Dispose(); pen = null; }
                if (brush != null) { brush.Dispose(); brush = null; }
                // The working bitmap is always disposed; a committed layer already holds its own
                // copy.
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                if (gp != null) { gp.Dispose(); gp = null; }
                GC.Collect();
            }
        }
        /// <summary>
        /// 角形置き換え
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="pos1"></param>
        /// <param name="pos2"></param>
        /// <param name="bReversal"></param>
        /// <param name="iPattarn"></param>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public Bitmap DrawSquare(Color clr, Point pos1, Point pos2, bool bReversal, int iPattarn, bool bDecision, bool bErase, Bitmap bmp)
        {
            // Returning version of DrawSquare: it draws on a copy of bmp, applies no transparency,
            // and always disposes bmp.
            Bitmap bmpRet = new Bitmap(bmp);
            Pen pen = null;
            SolidBrush brush = null;
            GraphicsPath gp = null;
            Color clrDraw = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                if (bErase) { clrDraw = COLOR_ERASE; }
                else
                {
                    clrDraw = clr;
                }

                // Identical points set a single pixel on the copy; a point outside it makes
                // SetPixel throw, which is recorded while the copy is returned.
                if (!pos1.Equals(pos2))
                {
                    double dWidth = Math.Abs(pos2.X - pos1.X);
                    double dHeight = Math.Abs(pos2.Y - pos1.Y);

                    int iStX = pos1.X;
                    if (pos1.X > pos2.X) { iStX = pos2.X; }
                    int iStY = pos1.Y;
                    if (pos1.Y > pos2.Y) { iStY = pos2.Y; }

                    using (Graphics g = Graphics.FromImage(bmpRet))
                    {
                        gp = new GraphicsPath();
                        brush = new SolidBrush(clrDraw);
                        if (bReversal)
                        {
                            Rectangle rc = new Rectangle(0, 0, bmp.Width, bmp.Height);
                            gp.AddRectangle(rc);
                        }
                        // The shape rectangle uses the normalised corner and size, so the corners
                        // can be given in any order.
                        gp.AddRectangle(new Rectangle(iStX, iStY, (int)dWidth, (int)dHeight));
                        g.FillPath(brush, gp);

                        if (bDecision)
                        {
                            pen = new Pen(clrDraw, 1);
                        }
                        else
                        {
                            pen = new Pen(Color.FromArgb(250, clrDraw), 1);
                        }
                        g.DrawRectangle(pen, iStX, iStY, (int)dWidth, (int)dHeight);
                    }
                }
                else
                {
                    bmpRet.SetPixel(pos1.X, pos1.Y, clrDraw);
                }
                // The caller owns the returned copy and must dispose it.
                return bmpRet;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return bmpRet;
            }
            finally
            {
                if (pen != null) { pen.Dispose(); pen = null; }
                if (brush != null) { brush.Dispose(); brush = null; }
                // The input is disposed on success and on failure alike.
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                if (gp != null) { gp.Dispose(); gp = null; }
                GC.Collect();
            }
        }
        /// <summary>
        /// 多角形
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="arrPolygon"></param>
        public void DrawPolygon(Color clr, Point[] arrPolygon, bool bReversal, 
            int iPattarn, int iLayerNo, bool bDecision, bool bErase)
        {
            // Fills and outlines a polygon, or with bReversal everything outside it, on a layer
            // copy or the preview canvas, with the same commit steps as the other layer-drawing
            // methods.
            Bitmap bmp = null;
            Pen pen = null;
            SolidBrush brush = null;
            GraphicsPath gp = null;
            Color clrDraw = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                //描画準備
                if (bDecision)
                {
                    switch (iLayerNo)
                    {
                        case 0:
                            //処理無し
                            break;
                        case 1:
                            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
                            //2か所で行っている
                            bmp = new Bitmap(m_bmpMainLayer1); 
                            break;
                        case 2:
                            //いったんOriginalかレイヤをimg変数に入れて参照元にしないと描画中にロックして落ちる
                            //2か所で行っている
                            bmp = new Bitmap(m_bmpMainLayer2); 
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                    bmp = new Bitmap(BackWidth, BackHeight);
                }

                if (bErase) { clrDraw = COLOR_ERASE; }
                else
                {
                    clrDraw = clr;
                }

                // Three or more vertices take the path branch.
                if (arrPolygon.Length != 0 && arrPolygon.Length >= 3)
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        // Winding mode fills every enclosed part of a self-crossing polygon.
                        // Reversal needs Alternate so that the full-bitmap rectangle minus the
                        // polygon is filled and the polygon's inside stays clear.
                        gp = new GraphicsPath(bReversal ? FillMode.Alternate : FillMode.Winding);
                        brush = new SolidBrush(clrDraw);
                        if (bReversal)
                        {
                            Rectangle rc = new Rectangle(0, 0, bmp.Width, bmp.Height);
                            gp.AddRectangle(rc);
                        }
                        gp.AddPolygon(arrPolygon);
                        g.FillPath(brush, gp);

                        if (bDecision)
                        {
                            pen = new Pen(clrDraw, 1);
                        }
                        else
                        {
                            pen = new Pen(Color.FromArgb(250, clrDraw), 1);
                        }
                        // DrawPolygon closes the outline from the last vertex back to the first.
                        g.DrawPolygon(pen, arrPolygon);
                    }
                }
                else
                {
                    //多角形は最低3座標必要、それ未満は画素単位で描画
                    var parallelLoopResult = Parallel.For(0, 
                        arrPolygon.Length - 1,
                        (i) => { bmp.SetPixel(arrPolygon[i].X, arrPolygon[i].Y, Color.FromArgb(250, clrDraw)); });
                }
                // Magenta from erase mode becomes transparent before the result is stored.
                bmp.MakeTransparent(COLOR_ERASE);
                //描画確定処理
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmp);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmp);
                    }

                    //一時表示用は消す
                    if (m_bmpMainDraw != null) { m_bmpMainDraw.Dispose(); m_bmpMainDraw = null; }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
                return;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return;
            }
            finally
            {
                if (pen != null) { pen.Dispose(); pen = null; }
                if (brush != null) { brush.Dispose(); brush = null; }
                // The working bitmap is always disposed; a committed layer holds its own copy.
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                if (gp != null) { gp.Dispose(); gp = null; }
                GC.Collect();
            }
        }

        /// <summary>
        /// 多角形上書き
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="arrPolygon"></param>
        /// <param name="bReversal"></param>
        /// <param name="iPattarn"></param>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public Bitmap DrawPolygon(Color clr, Point[] arrPolygon, bool bReversal, 
            int iPattarn, bool bDecision, bool bErase, Bitmap bmp)
        {
            // Returning version of DrawPolygon: it draws on a copy of bmp, applies no
            // transparency, and always disposes bmp.
            Bitmap bmpRet = new Bitmap(bmp);
            Pen pen = null;
            SolidBrush brush = null;
            GraphicsPath gp = null;
            Color clrDraw = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                if (bErase) { clrDraw = COLOR_ERASE; }
                else
                {
                    clrDraw = clr;
                }

                // Three or more vertices take the path branch.
                if (arrPolygon.Length != 0 && arrPolygon.Length >= 3)
                {
                    using (Graphics g = Graphics.FromImage(bmpRet))
                    {
                        // Same fill-mode choice as the layer version: Alternate for reversal so
                        // the inside stays clear, Winding otherwise.
                        gp = new GraphicsPath(bReversal ? FillMode.Alternate : FillMode.Winding);
                        brush = new SolidBrush(clrDraw);
                        if (bReversal)
                        {
                            Rectangle rc = new Rectangle(0, 0, bmpRet.Width, bmpRet.Height);
                            gp.AddRectangle(rc);
                        }
                        gp.AddPolygon(arrPolygon);
                        g.FillPath(brush, gp);

                        if (bDecision)
                        {
                            pen = new Pen(clrDraw, 1);
                        }
                        else
                        {
                            pen = new Pen(Color.FromArgb(250, clrDraw), 1);
                        }
                        g.DrawPolygon(pen, arrPolygon);
                    }
                }
                else
                {
                    //多角形は最低3座標必要、それ未満は画素単位で描画

                    var parallelLoopResult = Parallel.For(0, arrPolygon.Length - 1,
                        (i) => { bmpRet.SetPixel(arrPolygon[i].X, arrPolygon[i].Y, Color.FromArgb(250, clrDraw)); });
                }
                // The caller owns the returned copy and must dispose it.
                return bmpRet;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
                return bmpRet;
            }
            finally
            {
                if (pen != null) { pen.Dispose(); pen = null; }
                if (brush != null) { brush.Dispose(); brush = null; }
                // The input bitmap is disposed whether the call succeeded or failed.
                if (bmp != null) { bmp.Dispose(); bmp = null; }
                if (gp != null) { gp.Dispose(); gp = null; }
                GC.Collect();
            }
        }


        /// <summary>
        /// サムネイル用原本ビットマップ取得処理
        /// </summary>
        /// <param name="iWidth"></param>
        /// <param name="iHeight"></param>
        /// <returns></returns>
        public Bitmap GetThumbnailOrgBitmap(int iWidth, int iHeight)
        {
            // Stretches the whole back image, margins included, into the given size without
            // keeping the aspect ratio. If the original is null, a blank transparent bitmap is
            // returned.
            var bmp = new Bitmap(iWidth, iHeight);

            ErrMsg = "";
            ErrTrace = "";

            try
            {
                // With no original, the blank bitmap is returned and ErrMsg stays empty.
                if (m_bmpMainOriginal != null)
                {
                    using (var g = Graphics.FromImage(bmp))
                    {
                        // Unlike SetThumbImage, this uses the default interpolation and the full
                        // back image, not the main-area crop.
                        g.DrawImage(m_bmpMainOriginal, 0, 0, iWidth, iHeight);
                    }
                }
            }
            catch(Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }
            // A new bitmap on every call; the caller must dispose it.
            return bmp;
        }
        /// <summary>
        /// サムネイルサイズを取得
        /// </summary>
        /// <param name="iMaxWidth"></param>
        /// <param name="iMaxHeight"></param>
        /// <param name="iRetWidth"></param>
        /// <param name="iRetHeight"></param>
        public void GetThumbnailSize(int iMaxWidth, int iMaxHeight, ref int iRetWidth, ref int iRetHeight)
        {
            // Both outputs are zero until computed, so a failure in the arithmetic cannot leave
            // stale values behind.
            iRetWidth = 0;
            iRetHeight = 0;

            //背景サイズからかけるべき比率を計算
            double dWidthScale = 0;
            double dHeightScale = 0;
            double dScale = 0;

            // Fits the whole back image, not the main area, into the box. For back 1000x750 in a
            // 200x200 box the ratios are 0.2 and 0.267.
            dWidthScale = (double)iMaxWidth / BackWidth;
            dHeightScale = (double)iMaxHeight / BackHeight;

            // Takes the smaller ratio: 0.2 in the example, giving 200x150.
            dScale = dWidthScale;
            if (dWidthScale > dHeightScale) { dScale = dHeightScale; }

            // Math.Round here rounds halves to even, unlike the away-from-zero rounding used for
            // view positions.
            iRetWidth = (int)Math.Round(BackWidth * dScale);
            iRetHeight = (int)Math.Round(BackHeight * dScale);
            // The clamp keeps a value that rounded up from being larger than the limit.
            if (iRetWidth > iMaxWidth) { iRetWidth = iMaxWidth; }
            if (iRetHeight > iMaxHeight) { iRetHeight = iMaxHeight; }

        }
        /// <summary>
        /// サムネイル用描画済みビットマップ取得処理
        /// </summary>
        /// <param name="iLayerNo"></param>
        /// <param name="iWidth"></param>
        /// <param name="iHeight"></param>
        /// <returns></returns>
        public Bitmap GetThumbnailDrawBitmap(int iLayerNo, int iWidth, int iHeight)
        {
            // Builds a layer preview: a grey checkerboard background with the chosen layer
            // stretched over it at the given size.
            var bmp = new Bitmap(iWidth, iHeight);

            ErrMsg = "";
            ErrTrace = "";
            using (Graphics g = Graphics.FromImage(bmp))
            {
                try
                {
                    // Checker cells are 2 by 2 pixels. Integer division drops a leftover row or
                    // column, so a width of 5 fills only columns 0 to 3 and leaves the last column
                    // transparent.
                    var iGray = 2; //グレーマスク用のcolor
                    // h and w count cells, not pixels; cell (w, h) covers pixels 2w to 2w+1 and 2h
                    // to 2h+1.
                    for (int h = 0; h < iHeight / iGray; h++)
                    {
                        for (int w = 0; w < iWidth / iGray; w++)
                        {
                            Color c = Color.Empty;
                            // Cells where w and h have the same parity are DarkGray, the others
                            // DimGray, which gives the alternating pattern.
                            if (w % 2 == 0)
                            {
                                if (h % 2 == 0) { c = Color.DarkGray; }
                                else { c = Color.DimGray; }
                            }
                            else
                            {
                                if (h % 2 == 0) { c = Color.DimGray; }
                                else { c = Color.DarkGray; }
                            }
                            // A new brush is created and disposed for every cell.
                            var brush = new SolidBrush(c);
                            g.FillRectangle(brush, w * iGray, h * iGray, iGray, iGray);
                            brush.Dispose();
                            brush = null;
                        }
                    }

                    // Layer 1 or 2 is stretched over the checkerboard, so its transparent areas
                    // show the pattern. Any other number returns the checkerboard alone, and a
                    // null layer throws, which is recorded in ErrMsg.
                    switch (iLayerNo)
                    {
                        case 1:
                            g.DrawImage(m_bmpMainLayer1, 0, 0, iWidth, iHeight);
                            break;
                        case 2:
                            g.DrawImage(m_bmpMainLayer2, 0, 0, iWidth, iHeight);
                            break;
                        default:
                            break;
                    }
                }
                catch(Exception ex)
                {
                    ErrMsg = ex.Message;
                    ErrTrace = ex.StackTrace;
                }
            }
            // The bitmap is returned even after an error, possibly with only the checkerboard
            // drawn.
            return bmp;
        }
    }
}
