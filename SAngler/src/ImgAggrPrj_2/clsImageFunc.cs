/*
 * Keeps an image together with two transparent overlay layers and a preview bitmap of the same
 * size, draws shapes onto them, and composes them for the main view and for a thumbnail that marks
 * the visible area. Each draw method works on one of two bitmaps: a copy of the chosen layer for a
 * committed draw, or a blank bitmap for a preview. It paints the shape, turns the erase colour
 * transparent, and stores the result back as that layer or as the preview. Zoom and scroll come
 * from the public matrix, whose scale and offset feed every coordinate conversion and the
 * thumbnail marker. getMaskData reads the layers back as a grid of mask-coloured pixels.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// Holds the source image plus two mask layers and one preview bitmap, all sized to the source
    /// image. Layer bit 1 selects layer 1 and bit 2 selects layer 2. A "decision" draw commits a
    /// shape to a layer, while any other draw replaces the preview bitmap.
    /// </summary>
    public class clsImageFunc : IDisposable
    {
        /// <summary>
        /// Half the side of each corner handle that drawCircleFrame adds to a preview. A handle's
        /// top-left corner sits 3 pixels left of and above the frame corner it marks, before
        /// clamping into the image.
        /// </summary>
        private const int PIXEL_FRAME_CENTER = 3;
        //
        public int SUB_FRAME
        {
            // The full side of a corner handle, 6 pixels, which equals the width and height
            // getSubFrameCoodinate returns.
            get { return (PIXEL_FRAME_CENTER * 2); }
        }
        //
        private Color COLOR_SHOW_AREA = Color.FromArgb(150, 0, 120, 120);
        /// <summary>
        /// This colour and the one above are translucent fills laid over the thumbnail to mark the
        /// visible area. setThumbShowArea picks this one when the reversal flag is set.
        /// </summary>
        private Color COLOR_SHOW_AREA_REVERSAL = Color.FromArgb(100, 150, 75, 150);
        /// <summary>
        /// Every draw method ends with MakeTransparent on this colour. Any magenta pixel, whether
        /// it comes from erasing or from a colour the caller passed, therefore becomes fully
        /// transparent in the stored bitmap.
        /// </summary>
        private Color COLOR_ERASE = Color.Magenta;
        /// <summary>
        /// Layer 1 is rebuilt from the default mask in this colour. getMaskData counts a pixel as
        /// masked only when its ARGB value equals this colour's exactly.
        /// </summary>
        private Color COLOR_MASK = Color.Gold;
        private Color COLOR_TEMP = Color.Red;
        /// <summary>
        /// Colour of the bounding frame and the four corner handles that drawCircleFrame adds to a
        /// preview.
        /// </summary>
        private Color COLOR_FRAME = Color.FromArgb(200, 110, 110, 255);

        /// <summary>
        /// Private copy of the source image. Every composed view starts from a copy of it, and it
        /// is only replaced as a whole, never painted on.
        /// </summary>
        private Bitmap m_bmpMainOriginal = null;
        /// <summary>
        /// Both committed layers have the image's size. Layer 1 exists from construction onward.
        /// Layer 2 stays null until createLayerBitmap(2) runs, or until drawReset runs with bit 2
        /// of the enable mask set.
        /// </summary>
        private Bitmap m_bmpMainLayer1 = null;
        private Bitmap m_bmpMainLayer2 = null;
        /// <summary>
        /// Preview of the latest uncommitted shape, or null. Each preview draw replaces it, and
        /// each committed draw clears it.
        /// </summary>
        private Bitmap m_bmpMainDraw = null;
        private Bitmap m_bmpAction = null;
        /// <summary>
        /// Thumbnail of the source without any overlay. m_bmpThumbPublic is a copy of it that may
        /// carry the visible-area marker. ThumbBitmap hands out the public one directly, so a
        /// reference a caller holds is disposed the next time the thumbnail or its marker is
        /// rebuilt.
        /// </summary>
        private Bitmap m_bmpThumbOriginal = null;
        private Bitmap m_bmpThumbPublic = null;
        /// <summary>
        /// Image size in pixels, fixed at construction. ChangeOriginalBitmap does not recompute it.
        /// </summary>
        private int m_iMainWidth = 0;
        private int m_iMainHeight = 0;
        /// <summary>
        /// Thumbnail size computed by setThumbImage, never larger than the limits it was given.
        /// </summary>
        private int m_iThumbWidth = 0;
        private int m_iThumbHeight = 0;
        /// <summary>
        /// Size of the main view in screen pixels. setMainShowSize sets it, and setThumbShowArea
        /// uses it for the right and bottom edges of the marker.
        /// </summary>
        private int m_iMainShowWidth = 0;
        private int m_iMainShowHeight = 0;
        /// <summary>
        /// Thumbnail pixels per image pixel, chosen in setThumbImage. The thumbnail conversions
        /// multiply or divide by it.
        /// </summary>
        private double m_dThumbScale = 1.0d;
        /// <summary>
        /// Bit mask of the visible layers: bit 1 for layer 1 and bit 2 for layer 2. MainBitmap
        /// reads it, and drawReset uses bit 2 to decide whether to recreate layer 2.
        /// </summary>
        private int m_iEnableLayer = 0;
        /// <summary>
        /// This flag chooses only the colour of the thumbnail marker. It does not change how shapes
        /// are drawn.
        /// </summary>
        private bool m_bDrawReversal = false;
        /// <summary>
        /// Dispose releases this graphics object, and the thumbnail one below, when they hold
        /// anything.
        /// </summary>
        public Graphics m_MainGraphics = null;
        /// <summary>
        /// Public, so callers set the main view's zoom and scroll on it directly. This class only
        /// reads it after creating it as the identity. Elements 0 and 3 are the x and y scales, and
        /// elements 4 and 5 are the screen offset.
        /// </summary>
        public Matrix m_MainMatrix = null;
        public Graphics m_ThumbGraphics = null;
        /// <summary>
        /// The caller's default mask array, held by reference. Changes the caller makes to it
        /// afterwards appear the next time drawReset rebuilds layer 1.
        /// </summary>
        private bool[,] m_arrDefMask = null;
        //
        private string m_sErrMsg = "";
        /// <summary>
        /// Top-left and bottom-right corners of the visible area in thumbnail pixels.
        /// setThumbShowArea writes them and getMainMsPosToThumb reads them. Both stay at (0, 0)
        /// until setThumbShowArea runs.
        /// </summary>
        private Point[] m_posThumbShowArea = new Point[2];
        //
        public Bitmap ThumbBitmap { get { return m_bmpThumbPublic; } }
        /// <summary>
        /// Width and height of the source image in pixels, as fixed by the constructor.
        /// </summary>
        public int MainWidth { get { return m_iMainWidth; } }
        public int MainHeight { get { return m_iMainHeight; } }
        public int MainScaleWidth
        {
            // Element 0 is the horizontal zoom, reported as a percentage rounded to the nearest
            // whole number, so a zoom of 1.5 reads as 150. This throws if the constructor returned
            // early and no matrix exists.
            get { return (int)System.Math.Round(m_MainMatrix.Elements[0] * 100.0f); }
        }
        /// <summary>
        /// Vertical zoom as a rounded percentage, read from element 3 in the same way the
        /// horizontal zoom is read from element 0.
        /// </summary>
        public int MainScaleHeight
        {
            get { return (int)System.Math.Round(m_MainMatrix.Elements[3] * 100.0f); }
        }
        public float TopLeftX
        {
            // Elements 4 and 5 hold the screen offset of the image origin. They are negative when
            // the image is scrolled right or down.
            get { return m_MainMatrix.Elements[4]; }
        }
        /// <summary>
        /// Vertical screen offset of the image origin, taken from element 5.
        /// </summary>
        public float TopLeftY
        {
            get { return m_MainMatrix.Elements[5]; }
        }
        public int ThumbWidth { get { return m_iThumbWidth; } }
        public int ThumbHeight { get { return m_iThumbHeight; } }
        public string ErrMsg { get { return m_sErrMsg; } }
        /// <summary>
        /// Setting the mask creates no layer. Bit 2 needs layer 2 to exist first, or MainBitmap and
        /// getMaskData throw when they read it.
        /// </summary>
        public int EnableLayer
        {
            get { return m_iEnableLayer; }
            set
            {
                m_iEnableLayer = value;
            }
        }
        //

        public clsImageFunc(Bitmap bmp
                          , int iThumbMaxWidth
                          , int iThumbMaxHeight
                          , bool[,] arrDraw
                          , bool bReversal)
        {
            // If the image is null, every field stays null or zero, and nearly every other member
            // then throws.
            if (bmp == null) return;
            //
            m_bmpMainOriginal = new Bitmap(bmp);
            // The image size fixes the size of every layer, of the preview and of the grid from
            // getMaskData for the life of the object.
            m_iMainWidth = bmp.Width;
            m_iMainHeight = bmp.Height;
            // An identity matrix means a zoom of 100 and an offset of 0 until the caller changes
            // it.
            m_MainMatrix = new Matrix();
            //
            m_bDrawReversal = bReversal;
            //
            m_arrDefMask = arrDraw;
            // A stored mask array is kept so drawReset can rebuild layer 1 from it. The array is
            // indexed [x, y].
            if (m_arrDefMask != null)
            {
                m_bmpMainLayer1 = createBmpDraw(COLOR_MASK, m_iMainWidth, m_iMainHeight, m_arrDefMask);
            }
            else
            {
                // Without a default mask, layer 1 starts fully transparent.
                m_bmpMainLayer1 = new Bitmap(m_iMainWidth, m_iMainHeight);
            }
            //
            setThumbImage(iThumbMaxWidth, iThumbMaxHeight);
        }

        /// <summary>
        /// Releases every bitmap, the matrix and the two graphics fields, and sets each to null. A
        /// second call therefore finds nothing left to release.
        /// </summary>
        public void Dispose()
        {
            //
            if (m_bmpMainOriginal != null)
            {
                m_bmpMainOriginal.Dispose();
                m_bmpMainOriginal = null;
            }
            if (m_bmpMainDraw != null)
            {
                m_bmpMainDraw.Dispose();
                m_bmpMainDraw = null;
            }
            if (m_bmpAction != null)
            {
                m_bmpAction.Dispose();
                m_bmpAction = null;
            }
            if (m_bmpMainLayer1 != null)
            {
                m_bmpMainLayer1.Dispose();
                m_bmpMainLayer1 = null;
            }
            if (m_bmpMainLayer2 != null)
            {
                m_bmpMainLayer2.Dispose();
                m_bmpMainLayer2 = null;
            }
            if (m_bmpThumbOriginal != null)
            {
                m_bmpThumbOriginal.Dispose();
                m_bmpThumbOriginal = null;
            }
            if (m_bmpThumbPublic != null)
            {
                m_bmpThumbPublic.Dispose();
                m_bmpThumbPublic = null;
            }
            if (m_MainGraphics != null)
            {
                m_MainGraphics.Dispose();
                m_MainGraphics = null;
            }
            if (m_MainMatrix != null)
            {
                m_MainMatrix.Dispose();
                m_MainMatrix = null;
            }
            if (m_ThumbGraphics != null)
            {
                m_ThumbGraphics.Dispose();
                m_ThumbGraphics = null;
            }
        }

        //画像オリジナルビットマップの差し替え
        public void ChangeOriginalBitmap(Bitmap bmp, bool bReversal)
        {
            // A null image leaves the current original and thumbnail in place.
            if (bmp == null) return;
            // The new image is assumed to have the same size as the old one. The width, height and
            // layers are not recomputed.
            m_bmpMainOriginal = new Bitmap(bmp);
            // The new reversal flag takes effect on the next setThumbShowArea call, because
            // setThumbImage below rebuilds the public thumbnail without a marker.
            m_bDrawReversal = bReversal;
            // The current thumbnail size is passed back in as the new limit. For an image of
            // unchanged size, this keeps the same scale up to integer truncation.
            setThumbImage(m_iThumbWidth, m_iThumbHeight);
        }

        //表示用ビットマップの作成
        public Bitmap MainBitmap()
        {
            // The returned bitmap is a full-size copy of the original, with the enabled layers and
            // the preview drawn over it.
            Bitmap bmpRet = null;
            // The caller owns the returned copy and must dispose it. The stored original is never
            // drawn on.
            bmpRet = new Bitmap(m_bmpMainOriginal);
            //
            if ((m_iEnableLayer & 1) > 0
                || (m_iEnableLayer & 2) > 0)
            {
                // Layers are drawn in the order 1, 2 and then the preview, so the preview lies on
                // top and layer 2 covers layer 1 wherever both are opaque. The preview is drawn
                // only inside this block, so with no layer bit set it does not appear.
                using (Graphics graph = Graphics.FromImage(bmpRet))
                {
                    if ((m_iEnableLayer & 1) > 0)
                    {
                        // A layer whose bit is set must exist, or DrawImage throws here, outside
                        // any try block, straight to the caller.
                        graph.DrawImage(m_bmpMainLayer1, 0, 0, m_iMainWidth, m_iMainHeight);
                    }
                    if ((m_iEnableLayer & 2) > 0)
                    {
                        graph.DrawImage(m_bmpMainLayer2, 0, 0, m_iMainWidth, m_iMainHeight);
                    }
                    //
                    if (m_bmpMainDraw != null)
                    {
                        graph.DrawImage(m_bmpMainDraw, 0, 0, m_iMainWidth, m_iMainHeight);
                    }
                }
            }
            //
            GC.Collect();
            return bmpRet;
        }

        /// <summary>
        /// Discards any existing layer 2 and replaces it with a blank, transparent bitmap of the
        /// image size.
        /// </summary>
        public void createLayerBitmap(int iLayerNo)
        {
            // Only layer 2 can be recreated here. Layer 1 always exists from construction onward,
            // and any other number does nothing.
            if (iLayerNo == 2)
            {
                if (m_bmpMainLayer2 != null)
                {
                    m_bmpMainLayer2.Dispose();
                    m_bmpMainLayer2 = null;
                }
                m_bmpMainLayer2 = new Bitmap(m_iMainWidth, m_iMainHeight);
            }
        }
        //
        //サムネイル画像の作成
        private void setThumbImage(int iMaxWidth, int iMaxHeight)
        {
            //
            // 図柄のアスペクト比
            double dHratio = (double)iMaxWidth / (double)m_iMainWidth;
            // The smaller ratio is used so the whole image fits inside both limits with its aspect
            // kept. For example, a 1000x500 image in a 200x200 box gives ratios 0.2 and 0.4, so
            // the scale is 0.2 and the thumbnail is 200x100.
            double dVratio = (double)iMaxHeight / (double)m_iMainHeight;
            // The smaller ratio wins. When the two ratios are equal, the width ratio is kept,
            // which has the same value.
            double dMinRatio = dHratio;
            if (dHratio > dVratio)
            {
                dMinRatio = dVratio;
            }
            //
            m_dThumbScale = dMinRatio;
            // Truncation can make the thumbnail one pixel smaller than the exact product, and it
            // is never larger.
            m_iThumbWidth = (int)(m_iMainWidth * m_dThumbScale);
            m_iThumbHeight = (int)(m_iMainHeight * m_dThumbScale);
            // A zero width or height from truncation makes the Bitmap constructor below throw, and
            // nothing here catches it. For example, a 10000 by 10 image in a 100 by 100 box gives
            // a scale of 0.01 and a height of 0.1, which truncates to 0.
            if (m_bmpThumbOriginal != null)
            {
                m_bmpThumbOriginal.Dispose();
                m_bmpThumbOriginal = null;
            }
            m_bmpThumbOriginal = new Bitmap(m_iThumbWidth, m_iThumbHeight);
            //
            using (Graphics graph = Graphics.FromImage(m_bmpThumbOriginal))
            {
                // Nearest-neighbour sampling keeps single-pixel detail sharp instead of blurring
                // it.
                graph.InterpolationMode = InterpolationMode.NearestNeighbor;
                graph.DrawImage(m_bmpMainOriginal, 0, 0, m_iThumbWidth, m_iThumbHeight);
            }
            //
            if (m_bmpThumbPublic != null)
            {
                m_bmpThumbPublic.Dispose();
                m_bmpThumbPublic = null;
            }
            // The public thumbnail is a separate copy, so the visible-area overlay never marks the
            // clean thumbnail.
            m_bmpThumbPublic = new Bitmap(m_bmpThumbOriginal);
        }

        /// <summary>
        /// This must be called with the main view size before setThumbShowArea, because the right
        /// and bottom edges of the visible area depend on it.
        /// </summary>
        public void setMainShowSize(int iShowWidth, int iShowHeight)
        {
            m_iMainShowWidth = iShowWidth;
            m_iMainShowHeight = iShowHeight;
        }

        /// <summary>
        /// Maps the main view's visible rectangle into thumbnail pixels and paints it as a
        /// translucent box on a fresh copy of the clean thumbnail. That copy then replaces the
        /// public thumbnail. Call this after any change to the matrix or to the view size.
        /// </summary>
        public void setThumbShowArea()
        {
            //
            Color backColor = this.COLOR_SHOW_AREA;
            // With reversal on, the second overlay colour is used instead of the first.
            if (m_bDrawReversal)
            {
                backColor = this.COLOR_SHOW_AREA_REVERSAL;
            }
            //
            // 開始位置X
            double dLeft = -m_MainMatrix.Elements[4] / m_MainMatrix.Elements[0] * m_dThumbScale;
            // 開始位置Y
            double dTop = -m_MainMatrix.Elements[5] / m_MainMatrix.Elements[3] * m_dThumbScale;
            // 終了位置X
            double dRight = (-(m_MainMatrix.Elements[4]) + m_iMainShowWidth) / m_MainMatrix.Elements[0] * m_dThumbScale;
            // 終了位置Y
            double dBottom = (-(m_MainMatrix.Elements[5]) + m_iMainShowHeight) / m_MainMatrix.Elements[3] * m_dThumbScale;
            //
            m_posThumbShowArea[0].X = (int)dLeft;
            // The casts truncate toward zero. getMainMsPosToThumb later reads these rounded
            // corners.
            m_posThumbShowArea[0].Y = (int)dTop;
            // Each edge is the screen edge minus the offset, divided by the zoom and multiplied by
            // the thumbnail scale. Take an offset of -300, a zoom of 1.5, a view width of 600 and
            // a scale of 0.25. The left edge is 300 / 1.5 * 0.25 = 50, and the right edge is 900 /
            // 1.5 * 0.25 = 150, so the box is 100 pixels wide.
            m_posThumbShowArea[1].X = (int)dRight;
            m_posThumbShowArea[1].Y = (int)dBottom;
            //
            // サムネイル画像の作成
            Bitmap bmp = new Bitmap(m_bmpThumbOriginal);
            using (Graphics graph = Graphics.FromImage(bmp))
            {
                Rectangle drawRct = new Rectangle(m_posThumbShowArea[0].X
                                                , m_posThumbShowArea[0].Y
                                                , m_posThumbShowArea[1].X - m_posThumbShowArea[0].X
                                                , m_posThumbShowArea[1].Y - m_posThumbShowArea[0].Y);
                SolidBrush brush = new SolidBrush(backColor);
                graph.FillRectangle(brush, drawRct);
                brush.Dispose();
                brush = null;
            }
            // 表示ビットマップの作成
            if (m_bmpThumbPublic != null)
            {
                m_bmpThumbPublic.Dispose();
                m_bmpThumbPublic = null;
            }
            // The old public thumbnail was disposed just above, so a reference obtained earlier
            // through ThumbBitmap can no longer be used.
            m_bmpThumbPublic = bmp;
        }

        // 画像の表示開始X位置取得
        public double getShowStartX()
        {
            // This returns the image x coordinate shown at the left edge of the view. For example,
            // an offset of -300 at zoom 1.5 gives 200.
            double dLeft = -m_MainMatrix.Elements[4] / m_MainMatrix.Elements[0];
            return dLeft;
        }
        // 画像の表示開始Y位置取得
        public double getShowStartY()
        {
            // Same as getShowStartX for the vertical axis: minus the y offset divided by the y
            // zoom.
            double dTop = -m_MainMatrix.Elements[5] / m_MainMatrix.Elements[3];
            return dTop;
        }

        // メイン画像の実位置
        public Point getActualPositionToMain(int iMsPosX, int iMsPosY)
        {
            // 拡大率の取得
            double dMagRatioX = (double)iMsPosX / m_MainMatrix.Elements[0];
            // Dividing a view position by the zoom gives its distance in image pixels from the
            // view's left or top edge, and adding the show start turns it into an image
            // coordinate. For a mouse x of 90 at zoom 1.5 and offset -300, that is 60 + 200 = 260.
            double dMagRatioY = (double)iMsPosY / m_MainMatrix.Elements[3];
            // 表示開始位置
            double dLeft = getShowStartX();
            double dTop = getShowStartY();
            // 実位置
            double dPosX = dMagRatioX + dLeft;
            double dPosY = dMagRatioY + dTop;
            // Main-view and thumbnail positions both pass through getActualPosition, so they round
            // to a pixel in the same way.
            Point posRet = getActualPosition(dPosX, dPosY);
            //
            return posRet;
        }
        // サムネイル画像の実位置
        public Point getActualPositionToThumb(int iMsPosX, int iMsPosY)
        {
            // A thumbnail position divided by the thumbnail scale gives the image pixel. For
            // example, 25 at scale 0.25 gives 100.
            double dPosX = iMsPosX / m_dThumbScale;
            double dPosY = iMsPosY / m_dThumbScale;
            Point posRet = getActualPosition(dPosX, dPosY);
            //
            return posRet;
        }

        // 表示領域(MAIN)
        public void getShowAreaToMain(int iPbxWidth, int iPbxHeight, ref PointF retFrom, ref PointF retTo)
        {
            // The result is the image-space rectangle a view of the given size covers, kept as
            // fractions so partial pixels at the edges are preserved.
            double dLeft = this.getShowStartX();
            double dTop = this.getShowStartY();
            // With an offset of -300, a zoom of 1.5 and a view 600 pixels wide, the left edge is
            // 200 and the right edge is 200 + 600 / 1.5 = 600.
            double dRight = dLeft + (double)iPbxWidth / (double)m_MainMatrix.Elements[0];
            double dBottom = dTop + (double)iPbxHeight / (double)m_MainMatrix.Elements[3];
            //
            retFrom = new PointF((float)dLeft, (float)dTop);
            retTo = new PointF((float)dRight, (float)dBottom);
        }

        // 太さのパターン
        private float[] getDashPattarn(int iPattarn)
        {
            //
            float[] retPattern = null;
            //
            switch (iPattarn)
            {
                // Each of the four patterns sums to 12 units. Any number other than 0 to 3 returns
                // null.
                case 0:
                    retPattern = new float[4] { 4, 2, 4, 2 };
                    break;
                case 1:
                    retPattern = new float[5] { 3, 2, 4, 2, 1 };
                    break;
                case 2:
                    retPattern = new float[5] { 2, 2, 4, 2, 2 };
                    break;
                case 3:
                    retPattern = new float[5] { 1, 2, 4, 2, 3 };
                    break;
            }
            return retPattern;
        }

        /// <summary>
        /// Flooring before the cast means 12.7 becomes 12 and -0.3 becomes -1. A plain int cast
        /// would turn -0.3 into 0, merging the column just left of the image with column 0.
        /// </summary>
        private Point getActualPosition(double dX, double dY)
        {
            //
            // 小数切り捨て
            dX = Math.Floor(dX);
            dY = Math.Floor(dY);
            //
            Point ret = new Point((int)dX, (int)dY);
            //
            return ret;
        }

        // サムネイル上での設計位置移動量計算
        public Point getMainMsPosToThumb(Point pThumbPos, int iPbxWidth, int iPbxHeight)
        {
            // 倍率
            double dMagX = (double)(m_posThumbShowArea[1].X - m_posThumbShowArea[0].X)
                            / (double)iPbxWidth;
            // The magnification is the marker size in thumbnail pixels divided by the view size in
            // screen pixels, averaged over the two axes. The marker corners are truncated
            // integers, so the two axes can differ slightly before they are averaged.
            double dMagY = (double)(m_posThumbShowArea[1].Y - m_posThumbShowArea[0].Y)
                            / (double)iPbxHeight;
            double dMag = (dMagX + dMagY) / 2;
            //
            // 移動量
            double dMoveX = ((double)pThumbPos.X - (double)m_posThumbShowArea[0].X) / dMag;
            // Take a marker 100 thumbnail pixels wide and tall over a 400 by 400 view, which gives
            // a dMag of 0.25. A thumbnail point 10 pixels right of the marker's left edge then
            // maps to 10 / 0.25 = 40 view pixels.
            double dMoveY = ((double)pThumbPos.Y - (double)m_posThumbShowArea[0].Y) / dMag;
            //
            dMoveX = Math.Round(dMoveX);
            // Math.Round defaults to rounding ties to even, so 40.5 becomes 40 and 41.5 becomes
            // 42.
            dMoveY = Math.Round(dMoveY);
            //
            Point retPos = new Point((int)dMoveX, (int)dMoveY);
            //
            return retPos;
        }

        /// <summary>
        /// This always returns false and leaves retPoints unchanged.
        /// </summary>
        public bool getCirclePoints(PointF pCenter, double dRadius, double d2Theta, PointF pTilts, ref Point[] retPoints)
        {
            bool bRet = false;
            return bRet;
        }
        //
        private bool getCirclePoint(PointF pCenter, double dRadius, double d2Theta, PointF pTilts, double dAngle, ref Point retPoint)
        {
            // Like getCirclePoints, this returns false and leaves retPoint unchanged.
            bool bRet = false;
            return bRet;
        }

        //消去
        public void drawReset()
        {
            // The layers are rebuilt and not just cleared, so layer 1 returns to the mask passed
            // to the constructor, if one was passed.
            if (m_bmpMainLayer1 != null)
            {
                m_bmpMainLayer1.Dispose();
                m_bmpMainLayer1 = null;
            }
            if (m_bmpMainLayer2 != null)
            {
                m_bmpMainLayer2.Dispose();
                m_bmpMainLayer2 = null;
            }
            // The preview is cleared as well, so MainBitmap shows no uncommitted shape after a
            // reset.
            if (m_bmpMainDraw != null)
            {
                m_bmpMainDraw.Dispose();
                m_bmpMainDraw = null;
            }
            if (m_arrDefMask != null)
            {
                m_bmpMainLayer1 = createBmpDraw(COLOR_MASK, m_iMainWidth, m_iMainHeight, m_arrDefMask);
            }
            else
            {
                m_bmpMainLayer1 = new Bitmap(m_iMainWidth, m_iMainHeight);
            }

            // Layer 2 is recreated only when its enable bit is set. Otherwise it stays null, and
            // later reads of layer 2 throw until createLayerBitmap(2) is called.
            if ((m_iEnableLayer & 2) > 0)
            {
                m_bmpMainLayer2 = new Bitmap(m_iMainWidth, m_iMainHeight);
            }
        }

        // 交点表示
        public void drawCrossPoint(Color clr
                                , Point pos
                                , bool bCross    // true:"+" false:"x"
                                , int iLayerNo
                                , bool bDecision
                                )
        {
            // Draws a small one-pixel "+" or "x" marker centred on pos, either into a layer or as
            // the preview.
            Bitmap bmp = null;
            Pen pen = null;
            Point posLineStart;
            Point posLineEnd;
            Point posLineStart2;
            Point posLineEnd2;
            //
            Color drawClr = clr;
            //
            try
            {
                // 描画レイヤ準備
                if (bDecision)
                {
                    // ジョブ決定された描画の場合はレイヤにあるビットマップ
                    switch (iLayerNo)
                    {
                        // A committed draw works on a copy of the chosen layer, so existing marks
                        // are kept. A layer number other than 1 or 2 leaves bmp null, and so does
                        // a missing layer 2 because its copy throws. Either way the failure ends
                        // in the catch below, which stores the message in ErrMsg.
                        case 1:
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    // A preview starts from a fresh transparent bitmap, so each preview shows only
                    // the latest shape.
                    if (m_bmpMainDraw != null)
                    {
                        // The old preview is dropped first. If drawing then fails, the preview
                        // stays empty instead of showing a stale shape.
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    // A new bitmap of the image size starts fully transparent, so the preview
                    // holds this shape alone.
                    bmp = new Bitmap(m_iMainWidth, m_iMainHeight);
                }
                //
                pen = new Pen(drawClr, 1.0f);
                //
                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    //十字
                    if (bCross)
                    {
                        // The "+" arms reach 4 pixels from the centre, and the "x" arms reach 5
                        // pixels along each axis.
                        posLineStart = new Point(pos.X, (pos.Y - 4));
                        // For pos (10, 10), the "+" runs from (10, 6) to (10, 14) and from (6, 10)
                        // to (14, 10).
                        posLineEnd = new Point(pos.X, (pos.Y + 4));
                        posLineStart2 = new Point((pos.X - 4), pos.Y);
                        posLineEnd2 = new Point((pos.X + 4), pos.Y);
                    }
                    else//バツ
                    {
                        // For pos (10, 10), the "x" diagonals run from (5, 5) to (15, 15) and from
                        // (15, 5) to (5, 15).
                        posLineStart = new Point((pos.X - 5), (pos.Y - 5));
                        posLineEnd = new Point((pos.X + 5), (pos.Y + 5));
                        posLineStart2 = new Point((pos.X + 5), (pos.Y - 5));
                        posLineEnd2 = new Point((pos.X - 5), (pos.Y + 5));
                    }
                    //
                    graph.DrawLine(pen, posLineStart, posLineEnd);
                    graph.DrawLine(pen, posLineStart2, posLineEnd2);
                }
                //
                bmp.MakeTransparent(COLOR_ERASE);
                // 表示ビットマップの作成
                if (bDecision)
                {
                    // The layer is replaced by a copy of the working bitmap. The preview is then
                    // cleared, because the shape now lives in the layer.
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
                    //
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    // The preview gets its own copy, kept separate from the working bitmap.
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception e)
            {
                // Errors are printed and kept in ErrMsg instead of being thrown, so a caller
                // learns of a failed draw only by reading ErrMsg.
                Console.WriteLine(e.Message);
                m_sErrMsg = e.Message;
            }
            finally
            {
                // 表示用ビットマップの開放
                if (bmp != null)
                {
                    // The working bitmap is disposed only for previews.
                    if (! bDecision) bmp.Dispose();
                    bmp = null;
                }
                // A full collection is forced after every draw to release large bitmap memory
                // promptly.
                GC.Collect();
            }
        }

        // 円の描画
        public void drawCircle(Color clr
                             , Point pos1
                             , Point pos2
                             , int iPenWidth
                             , bool bFill
                             , int iLayerNo
                             , bool bDecision
                             )
        {
            Bitmap bmp = null;
            Pen pen = null;
            Brush brush = null;
            //
            Color drawClr = clr;
            //
            try
            {
                // 描画レイヤ準備
                if (bDecision)
                {
                    // ジョブ決定された描画の場合はレイヤにあるビットマップ
                    switch (iLayerNo)
                    {
                        case 1:
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmp = new Bitmap(m_iMainWidth, m_iMainHeight);
                }
                //
                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    // bFill chooses between a filled ellipse, painted with a brush of clr, and an
                    // outline drawn with a pen of width iPenWidth. Both forms use clr exactly as
                    // given, with no alpha-250 preview tint.
                    if (bFill)
                    {
                        brush = new SolidBrush(clr);
                        // The filled form uses the raw corner difference as width and height, so a
                        // box dragged up or left gives a negative size.
                        graph.FillEllipse(brush, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                    }
                    else
                    {
                        double dTmpWidth = Math.Abs((pos2.X - pos1.X));
                        double dTmpHeight = Math.Abs((pos2.Y - pos1.Y));
                        int iTmpLeft = pos1.X;
                        if (pos1.X > pos2.X) iTmpLeft = pos2.X;
                        int iTmpTop = pos1.Y;
                        if (pos1.Y > pos2.Y) iTmpTop = pos2.Y;
                        //
                        pen = new Pen(clr, (float)iPenWidth);
                        // The outline also takes the raw corner difference. The normalised left,
                        // top, width and height computed above are not used here.
                        graph.DrawEllipse(pen, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                    }
                }
                //
                bmp.MakeTransparent(COLOR_ERASE);
                // 表示ビットマップの作成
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
                    //
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                m_sErrMsg = e.Message;
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                if (brush != null)
                {
                    brush.Dispose();
                    brush = null;
                }
                //
                // 表示用ビットマップの開放
                if (bmp != null)
                {
                    // The layer and the preview each receive their own copy, so the working bitmap
                    // is disposed here whether or not the draw was committed.
                    bmp.Dispose();
                    bmp = null;
                }
                GC.Collect();
            }
        }

        public void drawCircle(Color clr
                            , PointF pos1
                            , PointF pos2
                            , int iPenWidth
                            , bool bFill
                            , int iLayerNo
                            , bool bDecision
                            )
        {
            int iPosX = 0;
            int iPosY = 0;
            // Float corners are rounded to the nearest pixel before the integer overload draws
            // them.
            iPosX = (int)Math.Round(pos1.X);
            iPosY = (int)Math.Round(pos1.Y);
            Point posStart = new Point(iPosX, iPosY);
            // Math.Round rounds ties to even, so 10.5 becomes 10 and 11.5 becomes 12.
            iPosX = (int)Math.Round(pos2.X);
            iPosY = (int)Math.Round(pos2.Y);
            Point posEnd = new Point(iPosX, iPosY);
            drawCircle(clr
                    , posStart
                    , posEnd
                    , iPenWidth
                    , bFill
                    , iLayerNo
                    , bDecision
                    );
        }

        /// <summary>
        /// Fills an elliptical ring around pCenter. posAxis gives the half-width and half-height of
        /// the base ellipse, and out_width and in_width are the margins added to it to form the
        /// outer and inner ellipses.
        /// </summary>
        public void drawCircleArea(Color clr
                                , PointF pCenter
                                , PointF posAxis
                                , double out_width
                                , double in_width
                                , int iLayerNo
                                , bool bDecision
                                )
        {
            Bitmap bmp = null;
            Brush brush = null;
            GraphicsPath path = null;
            //
            Color drawClr = clr;
            //
            try
            {
                // 描画レイヤ準備
                if (bDecision)
                {
                    // ジョブ決定された描画の場合はレイヤにあるビットマップ
                    switch (iLayerNo)
                    {
                        case 1:
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmp = new Bitmap(m_iMainWidth, m_iMainHeight);
                }
                //
                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    //
                    path = new GraphicsPath();
                    // 外側
                    int iPosX = 0;
                    int iPosY = 0;
                    int iSizeX = 0;
                    int iSizeY = 0;
                    // The outer ellipse is the axis ellipse grown by out_width on every side. For
                    // example, a centre x of 100, an axis of 40 and an outer width of 5 give a
                    // left of 55 and a width of 90.
                    iPosX = (int)Math.Round(pCenter.X - posAxis.X - out_width);
                    iPosY = (int)Math.Round(pCenter.Y - posAxis.Y - out_width);
                    iSizeX = (int)Math.Round(2 * (posAxis.X + out_width));
                    iSizeY = (int)Math.Round(2 * (posAxis.Y + out_width));
                    path.AddEllipse(iPosX, iPosY, iSizeX, iSizeY);
                    // 内側
                    iPosX = (int)Math.Round(pCenter.X - posAxis.X - in_width);
                    // The inner ellipse grows by in_width in the same way. With a centre of 100,
                    // an axis of 40 and an in_width of 0, the inner ellipse is the axis ellipse
                    // itself, with a left of 60 and a width of 80. Against the outer ellipse's
                    // left of 55, that leaves a ring 5 pixels wide.
                    iPosY = (int)Math.Round(pCenter.Y - posAxis.Y - in_width);
                    iSizeX = (int)Math.Round(2 * (posAxis.X + in_width));
                    iSizeY = (int)Math.Round(2 * (posAxis.Y + in_width));
                    path.AddEllipse(iPosX, iPosY, iSizeX, iSizeY);
                    //
                    brush = new SolidBrush(clr);
                    // Under the path's default alternate fill mode, only the ring between the two
                    // ellipses is filled, and the inside of the inner ellipse stays clear.
                    graph.FillPath(brush, path);
                }
                //
                bmp.MakeTransparent(COLOR_ERASE);
                // 表示ビットマップの作成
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
                    //
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                m_sErrMsg = e.Message;
            }
            finally
            {
                if (brush != null)
                {
                    brush.Dispose();
                    brush = null;
                }
                //
                // 表示用ビットマップの開放
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                if (path != null)
                {
                    path.Dispose();
                    path = null;
                }
                GC.Collect();
            }
        }

        // 曲線
        public void drawCurve(Color clr
                            , Point[] arrPoint
                            , int iPenWidth
                            , bool bClose
                            , bool bFill
                            , int iLayerNo
                            , bool bDecision
                            )
        {
            // Draws a cardinal spline through arrPoint with GDI+'s default tension, open or
            // closed, as an outline or as a fill.
            Bitmap bmp = null;
            Brush brush = null;
            Pen pen = null;
            GraphicsPath path = null;
            //
            Color drawClr = clr;
            //
            try
            {
                // 描画レイヤ準備
                if (bDecision)
                {
                    // ジョブ決定された描画の場合はレイヤにあるビットマップ
                    switch (iLayerNo)
                    {
                        case 1:
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmp = new Bitmap(m_iMainWidth, m_iMainHeight);
                }
                //
                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    if (bFill)
                    {
                        // Only a closed curve can be filled. A fill request for an open curve
                        // falls back to drawing its outline.
                        if (bClose)
                        {
                            //
                            path = new GraphicsPath();
                            // GDI+ needs enough points for a curve, and a short array throws
                            // inside the try block. The exception is caught and stored in ErrMsg.
                            path.AddClosedCurve(arrPoint);
                            //
                            brush = new SolidBrush(clr);
                            //
                            graph.FillPath(brush, path);
                        }
                        else
                        {
                            //
                            pen = new Pen(clr, (float)iPenWidth);
                            //
                            graph.DrawCurve(pen, arrPoint);
                        }
                    }
                    else
                    {
                        // An outline uses a pen of iPenWidth in clr. With bClose set, the curve
                        // runs from the last point back to the first.
                        pen = new Pen(clr, (float)iPenWidth);
                        if (bClose)
                        {
                            graph.DrawClosedCurve(pen, arrPoint);
                        }
                        else
                        {
                            graph.DrawCurve(pen, arrPoint);
                        }
                    }
                }
                //
                bmp.MakeTransparent(COLOR_ERASE);
                // 表示ビットマップの作成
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
                    //
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                m_sErrMsg = e.Message;
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                if (brush != null)
                {
                    brush.Dispose();
                    brush = null;
                }
                // 表示用ビットマップの開放
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                if (path != null)
                {
                    path.Dispose();
                    path = null;
                }
                GC.Collect();
            }
        }

        // 曲線(領域付き)
        public void drawCurveArea(Color clr
                                , Point[] arrInner
                                , Point[] arrOuter
                                , int iLayerNo
                                , bool bDecision
                                )
        {
            // Fills the area between two closed curves with clr as given, and draws no outline.
            Bitmap bmp = null;
            Brush brush = null;
            GraphicsPath path = null;
            //
            Color drawClr = clr;
            //
            try
            {
                // 描画レイヤ準備
                if (bDecision)
                {
                    // ジョブ決定された描画の場合はレイヤにあるビットマップ
                    switch (iLayerNo)
                    {
                        case 1:
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmp = new Bitmap(m_iMainWidth, m_iMainHeight);
                }
                //
                using (Graphics graph = Graphics.FromImage(bmp))
                {
                    path = new GraphicsPath();
                    //
                    path.AddClosedCurve(arrInner);
                    // Both curves go into one path with the default alternate fill, which leaves
                    // the region inside both curves empty. When one curve encloses the other, only
                    // the band between them is coloured.
                    path.AddClosedCurve(arrOuter);
                    //
                    brush = new SolidBrush(clr);
                    //
                    graph.FillPath(brush, path);
                }
                //
                bmp.MakeTransparent(COLOR_ERASE);
                // 表示ビットマップの作成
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
                    //
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                m_sErrMsg = e.Message;
            }
            finally
            {
                if (brush != null)
                {
                    brush.Dispose();
                    brush = null;
                }
                // 表示用ビットマップの開放
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                if (path != null)
                {
                    path.Dispose();
                    path = null;
                }
                GC.Collect();
            }
        }

        // 点追加
        // ※Strokeとは異なり、道具サイズは無視。ただスクロール中にクリックしない限りの前提
        public void drawPoint(Color clr
                            , Point[] posArr
                            , int iLayerNo
                            , bool bDecision
                            , bool bErase
                            )
        {
            // Draws a freehand stroke as one-pixel lines joining consecutive points, or sets a
            // single pixel when only one point is given.
            Bitmap bmp = null;
            //
            Color drawClr;
            // Unlike the shape methods, drawPoint and drawLine choose among three colours: the
            // erase colour, clr as given for a committed draw, or clr tinted to alpha 250 for a
            // preview.
            try
            {
                // 描画レイヤ準備
                if (bDecision)
                {
                    // ジョブ決定された描画の場合はレイヤにあるビットマップ
                    switch (iLayerNo)
                    {
                        case 1:
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmp = new Bitmap(m_iMainWidth, m_iMainHeight);
                }
                //
                if (bErase)
                {
                    // Erasing draws the erase colour, which MakeTransparent below turns into holes
                    // in the layer.
                    drawClr = COLOR_ERASE;
                }
                else if (bDecision)
                {
                    drawClr = clr;
                }
                else
                {
                    // Preview strokes use alpha 250, so their ARGB never equals a committed colour
                    // exactly. getMaskData counts only exact matches.
                    drawClr = Color.FromArgb(250, clr);
                }
                //
                if (posArr.Length > 1)
                {
                    // 複数ならStroke
                    using (Graphics graph = Graphics.FromImage(bmp))
                    {
                        Pen pen = new Pen(drawClr, 1.0f);
                        // n points give n - 1 segments, each running from posArr[i] to posArr[i +
                        // 1], so three points draw two joined lines.
                        for (int i = 0; i < posArr.Length - 1; i++)
                        {
                            graph.DrawLine(pen, posArr[i], posArr[i + 1]);
                        }
                        pen.Dispose();
                        pen = null;
                    }
                }
                else if (posArr.Length == 1)
                {
                    // A single point is set directly. A point outside the image throws, and that
                    // exception is caught and stored in ErrMsg.
                    bmp.SetPixel(posArr[0].X, posArr[0].Y, drawClr);
                }
                //
                bmp.MakeTransparent(COLOR_ERASE);
                // 表示ビットマップの作成
                if (bDecision)
                {
                    // An empty array draws nothing. A committed empty stroke still replaces the
                    // layer with an unchanged copy, and an empty preview is a blank bitmap.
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
                    //
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                m_sErrMsg = e.Message;
            }
            finally
            {
                // 表示用ビットマップの開放
                if (bmp != null)
                {
                    if (! bDecision) bmp.Dispose();
                    bmp = null;
                }
                GC.Collect();
            }
        }

        // 線描画
        public void drawLine(Color clr
                            , Point pos1
                            , Point pos2
                            , int iLayerNo
                            , bool bDecision
                            , bool bErase
                            )
        {
            // Draws one straight one-pixel line between two points, into a layer or as the
            // preview, in the same way as drawPoint.
            Pen pen = null;
            Bitmap bmp = null;
            //
            Color drawClr;
            try
            {
                // 描画レイヤ準備
                if (bDecision)
                {
                    // ジョブ決定された描画の場合はレイヤにあるビットマップ
                    switch (iLayerNo)
                    {
                        case 1:
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmp = new Bitmap(m_iMainWidth, m_iMainHeight);
                }
                //
                if (bErase)
                {
                    // Erase, committed and preview colours are chosen by the same three-way rule
                    // as in drawPoint.
                    drawClr = COLOR_ERASE;
                }
                else if (bDecision)
                {
                    drawClr = clr;
                }
                else
                {
                    drawClr = Color.FromArgb(250, clr);
                }
                //
                if (!pos1.Equals(pos2))
                {
                    pen = new Pen(drawClr, 1.0f);
                    using (Graphics graph = Graphics.FromImage(bmp))
                    {
                        graph.DrawLine(pen, pos1, pos2);
                    }
                }
                else
                {
                    // Equal endpoints set one pixel instead of drawing a zero-length line. A point
                    // outside the image makes SetPixel throw, and the catch records it.
                    bmp.SetPixel(pos1.X, pos1.Y, drawClr);
                }
                //
                bmp.MakeTransparent(COLOR_ERASE);
                // 表示ビットマップの作成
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
                    //
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                m_sErrMsg = e.Message;
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }

                // 表示用ビットマップの開放
                if (bmp != null)
                {
                    if (!bDecision) bmp.Dispose();
                    bmp = null;
                }
                GC.Collect();
            }
        }

        // 円をフレーム付きで描画
        public void drawCircleFrame(Color clr
                                 , Point pos1
                                 , Point pos2
                                 , int iPenWidth
                                 , bool bReversal
                                 , int iPattarn
                                 , int iLayerNo
                                 , bool bDecision
                                 , bool bErase
                                 )
        {
            // Fills the ellipse in the box from pos1 to pos2, or everything outside it when
            // bReversal is set, then outlines the ellipse. A preview also gets the bounding frame
            // and four corner handles.
            Bitmap bmp = null;
            Pen pen = null;
            Brush brush = null;
            GraphicsPath path = null;
            //
            Color drawClr = Color.Empty;
            try
            {
                // 描画レイヤ準備
                if (bDecision)
                {
                    // ジョブ決定された描画の場合はレイヤにあるビットマップ
                    switch (iLayerNo)
                    {
                        case 1:
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmp = new Bitmap(m_iMainWidth, m_iMainHeight);
                }
                //
                if (bErase)
                {
                    // With bErase set, both the fill and the outline are magenta, and
                    // MakeTransparent below turns them into a transparent cut-out in the layer.
                    drawClr = COLOR_ERASE;
                }
                else
                {
                    drawClr = clr;
                }
                //
                if (pos1 != pos2)
                {
                    // Equal corners draw nothing here, unlike in drawSquare, yet the layer or
                    // preview is still replaced with the unchanged working bitmap.
                    using (Graphics graph = Graphics.FromImage(bmp))
                    {
                        path = new GraphicsPath();
                        brush = new SolidBrush(drawClr);
                        // 背景反転
                        if (bReversal)
                        {
                            // Under the path's default alternate fill, the full-image rectangle
                            // together with the ellipse fills everything outside the ellipse.
                            Rectangle rct = new Rectangle(0, 0, bmp.Width, bmp.Height);
                            path.AddRectangle(rct);
                        }
                        // Width and height here are pos2 minus pos1 without normalising, whereas
                        // the preview frame below uses the normalised box.
                        path.AddEllipse(pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                        //

                        graph.FillPath(brush, path);
                        //
                        if (bDecision)
                        {
                            // 円周描画
                            pen = new Pen(drawClr, 1.0f);
                            // A committed outline uses drawClr at full alpha.
                            graph.DrawEllipse(pen, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                        }
                        else
                        {
                            // 円周描画
                            double dTmpWidth = Math.Abs((pos2.X - pos1.X));
                            double dTmpHeight = Math.Abs((pos2.Y - pos1.Y));
                            int iTmpLeft = pos1.X;
                            if (pos1.X > pos2.X) iTmpLeft = pos2.X;
                            int iTmpTop = pos1.Y;
                            if (pos1.Y > pos2.Y) iTmpTop = pos2.Y;
                            // The preview outline is tinted to alpha 250, while the fill above
                            // keeps the colour's own alpha.
                            pen = new Pen(Color.FromArgb(250, drawClr), 1.0f);
                            graph.DrawEllipse(pen, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                            //
                            pen.Dispose();
                            pen = null;
                            // 円の外枠
                            pen = new Pen(COLOR_FRAME, 1.0f);
                            // The frame is the normalised box. For corners (60, 50) and (10, 20),
                            // it starts at (10, 20) and measures 50 by 30.
                            graph.DrawRectangle(pen, iTmpLeft, iTmpTop, (int)dTmpWidth, (int)dTmpHeight);
                            // 四隅のサブフレーム
                            int iFMPositionX = 0;
                            int iFMPositionY = 0;
                            int iFMWidth = 0;
                            int iFMHeight = 0;
                            // Each handle is a 6-pixel square centred on one corner of the frame.
                            getSubFrameCoodinate(iTmpLeft, iTmpTop, ref iFMPositionX, ref iFMPositionY, ref iFMWidth, ref iFMHeight);
                            graph.DrawRectangle(pen, iFMPositionX, iFMPositionY, iFMWidth, iFMHeight);
                            // The handles are drawn at top-left, bottom-left, top-right and
                            // bottom-right, in that order. For the box above, the top-left handle
                            // starts at (7, 17).
                            getSubFrameCoodinate(iTmpLeft, iTmpTop + (int)dTmpHeight, ref iFMPositionX, ref iFMPositionY, ref iFMWidth, ref iFMHeight);
                            graph.DrawRectangle(pen, iFMPositionX, iFMPositionY, iFMWidth, iFMHeight);
                            getSubFrameCoodinate(iTmpLeft + (int)dTmpWidth, iTmpTop, ref iFMPositionX, ref iFMPositionY, ref iFMWidth, ref iFMHeight);
                            graph.DrawRectangle(pen, iFMPositionX, iFMPositionY, iFMWidth, iFMHeight);
                            getSubFrameCoodinate(iTmpLeft + (int)dTmpWidth, iTmpTop + (int)dTmpHeight, ref iFMPositionX, ref iFMPositionY, ref iFMWidth, ref iFMHeight);
                            graph.DrawRectangle(pen, iFMPositionX, iFMPositionY, iFMWidth, iFMHeight);
                        }
                    }
                }
                //
                bmp.MakeTransparent(COLOR_ERASE);
                // 表示ビットマップの作成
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
                    //
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                m_sErrMsg = e.Message;
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                if (brush != null)
                {
                    brush.Dispose();
                    brush = null;
                }
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                if (path != null)
                {
                    path.Dispose();
                    path = null;
                }
                GC.Collect();
            }
        }
        //
        private void getSubFrameCoodinate(int iCenterX
                                        , int iCenterY
                                        , ref int retTopLeftX
                                        , ref int retTopLeftY
                                        , ref int retWidth
                                        , ref int retHeight)
        {
            // Only the top-left corner is clamped into the image. A handle near the right or
            // bottom edge can still extend past it.
            retTopLeftX = iCenterX - PIXEL_FRAME_CENTER;
            retTopLeftY = iCenterY - PIXEL_FRAME_CENTER;
            // Width and height are always 6, whatever clamping moves the corner.
            retWidth = PIXEL_FRAME_CENTER * 2;
            retHeight = PIXEL_FRAME_CENTER * 2;
            //
            retTopLeftX = chkFrameCoodinate(retTopLeftX, true);
            retTopLeftY = chkFrameCoodinate(retTopLeftY, false);
        }
        //
        private int chkFrameCoodinate(int iPosition, bool bHorizontal)
        {
            // Clamps a coordinate into the range 0 to the image width or height minus 1. For a
            // 100-pixel-wide image, -2 becomes 0 and 120 becomes 99.
            int iRetCoord = iPosition;
            if (iRetCoord < 0)
            {
                iRetCoord = 0;
            }
            //
            if (bHorizontal)
            {
                if (iRetCoord > m_iMainWidth - 1)
                {
                    iRetCoord = m_iMainWidth - 1;
                }
            }
            else
            {
                if (iRetCoord > m_iMainHeight - 1)
                {
                    iRetCoord = m_iMainHeight - 1;
                }
            }
            //
            return iRetCoord;
        }

        // 方形描画
        public void drawSquare(Color clr
                                , Point pos1
                                , Point pos2
                                , bool bReversal
                                , int iPattarn
                                , int iLayerNo
                                , bool bDecision
                                , bool bErase
                                )
        {
            // Fills the box from pos1 to pos2, or everything outside it when bReversal is set,
            // then outlines the box.
            Bitmap bmp = null;
            Pen pen = null;
            Brush brush = null;
            GraphicsPath path = null;
            //
            Color drawClr = Color.Empty;
            try
            {
                // 描画レイヤ準備
                if (bDecision)
                {
                    // ジョブ決定された描画の場合はレイヤにあるビットマップ
                    switch (iLayerNo)
                    {
                        case 1:
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmp = new Bitmap(m_iMainWidth, m_iMainHeight);
                }
                //
                if (bErase)
                {
                    drawClr = COLOR_ERASE;
                }
                else
                {
                    drawClr = clr;
                }
                //
                if (!pos1.Equals(pos2))
                {
                    // The box is normalised so that either drag direction gives a positive size.
                    // Corners (30, 40) and (5, 10) give a left of 5, a top of 10, a width of 25
                    // and a height of 30.
                    double dTmpWidth = Math.Abs((pos2.X - pos1.X));
                    double dTmpHeight = Math.Abs((pos2.Y - pos1.Y));
                    int iTmpLeft = pos1.X;
                    if (pos1.X > pos2.X) iTmpLeft = pos2.X;
                    int iTmpTop = pos1.Y;
                    if (pos1.Y > pos2.Y) iTmpTop = pos2.Y;
                    //
                    using (Graphics graph = Graphics.FromImage(bmp))
                    {
                        path = new GraphicsPath();
                        brush = new SolidBrush(drawClr);
                        // 背景反転
                        if (bReversal)
                        {
                            // The full-image rectangle and the box together, under alternate fill,
                            // invert the selection so that everything outside the box is filled.
                            path.AddRectangle(new Rectangle(0, 0, bmp.Width, bmp.Height));
                        }
                        // The outline drawn below uses this same rectangle.
                        path.AddRectangle(new Rectangle(iTmpLeft, iTmpTop, (int)dTmpWidth, (int)dTmpHeight));
                        //
                        graph.FillPath(brush, path);
                        //
                        if (bDecision)
                        {
                            // A committed outline uses the colour as given, and a preview outline
                            // tints it to alpha 250.
                            pen = new Pen(drawClr, 1.0f);
                        }
                        else
                        {
                            pen = new Pen(Color.FromArgb(250, drawClr), 1.0f);
                        }
                        // 四角描画
                        graph.DrawRectangle(pen, iTmpLeft, iTmpTop, (int)dTmpWidth, (int)dTmpHeight);
                    }
                }
                else
                {
                    // A zero-size square sets one pixel in clr, even when erasing.
                    bmp.SetPixel(pos1.X, pos1.Y, clr);
                }
                //
                bmp.MakeTransparent(COLOR_ERASE);
                // 表示ビットマップの作成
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
                    //
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                m_sErrMsg = e.Message;
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                if (brush != null)
                {
                    brush.Dispose();
                    brush = null;
                }
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                if (path != null)
                {
                    path.Dispose();
                    path = null;
                }
                GC.Collect();
            }
        }

        // 多角形描画
        public void drawPolygon(Color clr
                                , Point[] arrPolygon
                                , bool bReversal
                                , int iPattarn
                                , int iLayerNo
                                , bool bDecision
                                , bool bErase
                                )
        {
            // Fills and outlines a polygon, or fills everything outside it when bReversal is set.
            Bitmap bmp = null;
            Pen pen = null;
            Brush brush = null;
            GraphicsPath path = null;
            //
            Color drawClr = Color.Empty;
            try
            {
                // 描画レイヤ準備
                if (bDecision)
                {
                    // ジョブ決定された描画の場合はレイヤにあるビットマップ
                    switch (iLayerNo)
                    {
                        case 1:
                            bmp = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmp = new Bitmap(m_bmpMainLayer2);
                            break;
                    }
                }
                else
                {
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmp = new Bitmap(m_iMainWidth, m_iMainHeight);
                }
                //
                if (bErase)
                {
                    drawClr = COLOR_ERASE;
                }
                else
                {
                    drawClr = clr;
                }
                //
                if (arrPolygon.Length > 0)
                {
                    // Fewer than 3 points cannot enclose an area, so those points are only marked
                    // as single pixels.
                    if (arrPolygon.Length >= 3)
                    {
                        using (Graphics graph = Graphics.FromImage(bmp))
                        {
                            //
                            path = new GraphicsPath(bReversal ? FillMode.Alternate : FillMode.Winding);
                            // Reversal needs alternate fill so the polygon cuts a hole in the
                            // full-image rectangle. Without reversal, winding fill colours every
                            // region a self-crossing polygon encloses, including regions alternate
                            // fill would leave empty.
                            brush = new SolidBrush(drawClr);
                            // 背景反転
                            if (bReversal)
                            {
                                path.AddRectangle(new Rectangle(0, 0, bmp.Width, bmp.Height));
                            }
                            path.AddPolygon(arrPolygon);
                            // 多角形描画
                            graph.FillPath(brush, path);
                            //
                            if (bDecision)
                            {
                                pen = new Pen(drawClr, 1.0f);
                            }
                            else
                            {
                                pen = new Pen(Color.FromArgb(250, drawClr), 1.0f);
                            }
                            graph.DrawPolygon(pen, arrPolygon);
                        }
                    }
                    else
                    {
                        // One or two points are plotted one by one. A point outside the image
                        // throws into the catch, which leaves the layer unchanged.
                        for (int i = 0; i < arrPolygon.Length; i++)
                        {
                            // These pixels always use alpha 250, even for a committed draw, so
                            // they never match the mask colour exactly.
                            bmp.SetPixel(arrPolygon[i].X, arrPolygon[i].Y, Color.FromArgb(250, drawClr));
                        }
                    }
                }
                //
                bmp.MakeTransparent(COLOR_ERASE);
                // 表示ビットマップの作成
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
                    //
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                m_sErrMsg = e.Message;
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                if (brush != null)
                {
                    brush.Dispose();
                    brush = null;
                }
                if (bmp != null)
                {
                    // Stored layers and previews are copies, so the working bitmap is released
                    // here in every case.
                    bmp.Dispose();
                    bmp = null;
                }
                if (path != null)
                {
                    path.Dispose();
                    path = null;
                }
                GC.Collect();
            }
        }

        // サムネイル用：オリジナル画像描画
        public Bitmap getThumbnailOrgBitmap(int iWidth, int iHeight)
        {
            // The caller owns the returned bitmap. It stays blank if no original exists, and the
            // image is stretched to the given size without keeping its aspect ratio.
            Bitmap bmpRet = new Bitmap(iWidth, iHeight);
            //
            try
            {
                if (m_bmpMainOriginal != null)
                {
                    using (Graphics graph = Graphics.FromImage(bmpRet))
                    {
                        graph.DrawImage(m_bmpMainOriginal, 0, 0, iWidth, iHeight);
                    }
                }
            }
            catch (Exception e)
            {
                // A drawing failure is recorded in ErrMsg, and the bitmap is still returned,
                // possibly blank.
                m_sErrMsg = e.Message;
                Console.WriteLine(e.Message ?? "");
            }
            return bmpRet;
        }

        // サムネイル用：はめ込みサイズ
        public void getThumbnailSize(int iMaxWidth
                                    , int iMaxHeight
                                    , ref int iRetWidth
                                    , ref int iRetHeight)
        {
            //
            iRetWidth = 0;
            iRetHeight = 0;
            // 図柄のアスペクト比
            double dHratio = 0;
            double dVratio = 0;
            double dMinRatio = 0;
            // Applies the same fit-inside rule as setThumbImage, but rounds instead of truncating.
            // A 1000 by 600 image in a 250 by 250 box gives a scale of 0.25 and a size of 250 by
            // 150.
            dHratio = (double)iMaxWidth / (double)m_iMainWidth;
            dVratio = (double)iMaxHeight / (double)m_iMainHeight;
            dMinRatio = dHratio;
            if (dHratio > dVratio)
            {
                dMinRatio = dVratio;
            }
            //
            iRetWidth = (int)Math.Round(m_iMainWidth * dMinRatio);
            iRetHeight = (int)Math.Round(m_iMainHeight * dMinRatio);
            //
            // はめ込み範囲を超えていたら調整
            if (iRetWidth > iMaxWidth)
            {
                // Each side is clamped to its maximum, so the returned size never exceeds the box.
                // No bitmap is created here, so a side of 0 is simply returned.
                iRetWidth = iMaxWidth;
            }
            if (iRetHeight > iMaxHeight)
            {
                iRetHeight = iMaxHeight;
            }
        }

        // サムネイル用：描画画像作成
        public Bitmap getThumbnailDrawBitmap(int iLayerNo, int iWidth, int iHeight)
        {
            // Builds a layer preview of the given size: a grey checkerboard is drawn first and the
            // layer is stretched on top, so transparent parts of the layer show the checkerboard.
            Bitmap bmpRet = new Bitmap(iWidth, iHeight);
            //
            using (Graphics graph = Graphics.FromImage(bmpRet))
            {
                try
                {
                    // 透明度可視化
                    int iRectSize = 2;
                    // The squares are 2 pixels wide, and integer division means an odd size leaves
                    // the last column or row unpainted. A width of 101, for example, gets 50
                    // squares covering 100 pixels.
                    for (int y = 0; y < iHeight / iRectSize; y++)
                    {
                        for (int x = 0; x < iWidth / iRectSize; x++)
                        {
                            Color clr = Color.Empty;
                            // Colours follow the parity of x and y: squares where both are even or
                            // both are odd are DarkGray, and mixed squares are DimGray.
                            if (x % 2 == 0)
                            {
                                if (y % 2 == 0)
                                {
                                    clr = Color.DarkGray;   // A
                                }
                                else
                                {
                                    clr = Color.DimGray;    // C
                                }
                            }
                            else
                            {
                                if (y % 2 == 0)
                                {
                                    clr = Color.DimGray;    // C
                                }
                                else
                                {
                                    clr = Color.DarkGray;   // A
                                }
                            }
                            SolidBrush brush = new SolidBrush(clr);
                            graph.FillRectangle(brush, x * iRectSize, y * iRectSize, iRectSize, iRectSize);
                            brush.Dispose();
                            brush = null;
                        }
                    }
                    // 各レイヤの貼り付け
                    switch (iLayerNo)
                    {
                        case 1:
                            // A layer number other than 1 or 2 returns only the checkerboard. A
                            // missing layer 2 makes DrawImage throw into the catch, which records
                            // the message and still returns the checkerboard.
                            graph.DrawImage(m_bmpMainLayer1, 0, 0, iWidth, iHeight);
                            break;
                        case 2:
                            graph.DrawImage(m_bmpMainLayer2, 0, 0, iWidth, iHeight);
                            break;
                    }
                }
                catch (Exception e)
                {
                    m_sErrMsg = e.Message;
                    Console.WriteLine(e.Message ?? "");
                }
            }
            return bmpRet;
        }

        // 指定色供給
        private Bitmap createBmpDraw(Color clr
                                    , int iWidth
                                    , int iHeight
                                    , bool[,] arrDraw)
        {
            // Paints one pixel of clr for each true entry of arrDraw, read as [x, y], onto a
            // transparent bitmap of the given size.
            Bitmap bmp = new Bitmap(iWidth, iHeight);
            SolidBrush brush = null;
            //
            using (Graphics graph = Graphics.FromImage(bmp))
            {
                try
                {
                    brush = new SolidBrush(clr);
                    //
                    for (int y = 0; y < arrDraw.GetLength(1); y++)
                    {
                        // The loops follow the array's own bounds. Entries beyond the bitmap fall
                        // outside it and GDI+ clips them, while a smaller array leaves the rest of
                        // the bitmap transparent.
                        for (int x = 0; x < arrDraw.GetLength(0); x++)
                        {
                            if (arrDraw[x, y])
                            {
                                graph.FillRectangle(brush, x, y, 1, 1);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure partway through keeps the pixels painted so far, and the bitmap is
                    // returned anyway.
                    m_sErrMsg = e.Message;
                    Console.WriteLine(e.Message ?? "");
                }
                finally
                {
                    if (brush != null)
                    {
                        brush.Dispose();
                        brush = null;
                    }
                }
            }
            //
            return bmp;
        }

        // 現在のマスキング状況取得
        public bool[,] getMaskData(int iEnabledLayer)
        {
            // The result is always the size of the image, even when no layer bit is set, in which
            // case every value is false.
            bool[,] arrRet = new bool[m_iMainWidth, m_iMainHeight];
            // Unlike the draw methods, this method has no try block, so a set bit whose layer is
            // null makes the copy below throw to the caller.
            Bitmap bmp = null;
            // どちらかのみの場合
            if ((iEnabledLayer & 0x01) > 0)
            {
                // A copy is taken so that layer 2 can be drawn onto it without changing layer 1.
                bmp = new Bitmap(m_bmpMainLayer1);
                // 他方のレイヤを重ねる
                if ((iEnabledLayer & 0x02) > 0)
                {
                    // Layer 2 is drawn over a copy of layer 1, so marks in either layer count.
                    using (Graphics graph = Graphics.FromImage(bmp))
                    {
                        // Normal alpha blending applies here. A translucent layer-2 pixel over a
                        // Gold layer-1 pixel changes the resulting ARGB, and that pixel then no
                        // longer counts as masked.
                        graph.DrawImage(m_bmpMainLayer2
                                        , 0
                                        , 0
                                        , m_bmpMainLayer2.Width
                                        , m_bmpMainLayer2.Height);
                    }
                }
            }
            else if ((iEnabledLayer & 0x02) > 0)
            {
                // With only bit 2 set, layer 2 is read on its own.
                bmp = new Bitmap(m_bmpMainLayer2);
            }
            //
            if (bmp != null)
            {
                // ビットマップ加工クラス
                BitmapPlus bmpOpe = new BitmapPlus(bmp);
                // 読込モードでロック
                bmpOpe.BeginAccess();
                // マスク部取得
                for (int y = 0; y < arrRet.GetLength(1); y++)
                {
                    // Pixels are read between BeginAccess and EndAccess on BitmapPlus. The loops
                    // cover the image size, which equals the size of every layer.
                    for (int x = 0; x < arrRet.GetLength(0); x++)
                    {
                        bool bMask = false;
                        // マスク色なら
                        if (bmpOpe.GetPixel(x, y).ToArgb().Equals(COLOR_MASK.ToArgb()))
                        {
                            bMask = true;
                        }
                        // Only an exact ARGB match with Gold gives true. Pixels tinted to alpha
                        // 250, transparent holes and other colours all give false.
                        arrRet[x, y] = bMask;
                    }
                }
                // ロック解除
                bmpOpe.EndAccess();
                bmpOpe = null;
            }
            //
            if (bmp != null)
            {
                bmp.Dispose();
                bmp = null;
            }
            return arrRet;
        }
    }
}
