/*
 * Keeps an image being edited at some zoom and offset, two overlay layers and a preview drawn on
 * it, and a thumbnail that marks the part visible in the main view. The constructor copies the
 * source bitmap (the main area plus a margin on each side), paints layer 1 from an integer mask
 * and builds the thumbnail. A view transform in MainMatrix, changed by SetScale, MovePicture and
 * SetMatrix, links screen, thumbnail and image coordinates. Drawing calls either edit a working
 * bitmap they are given and return a new one, or draw on layer storage: with bDecision set the
 * result replaces layer 1 or 2, and otherwise it becomes a temporary preview that MainBitmap
 * overlays. Magenta marks erased pixels and is made transparent before storing, GetMaskData turns
 * gold layer pixels back into a 0/1 mask, and drawing calls record exceptions from their drawing
 * steps in ErrMsg and ErrTrace instead of throwing them.
 */
using clsImgAggrPrj;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SAngler
{
    public class clsImageFunc : IDisposable
    {
        #region 定数

        /// <summary>
        /// Translucent teal fill that SetThumbShowArea lays over the thumbnail to mark the area
        /// visible in the main view; alpha 150 keeps the image beneath readable.
        /// </summary>
        private readonly Color COLOR_SHOW_AREA = Color.FromArgb(150, 0, 120, 120);
        /// <summary>
        /// Used instead of COLOR_SHOW_AREA when m_bDrawReversal is set, so the reversed mode shows
        /// a lighter purple marker (alpha 100).
        /// </summary>
        private readonly Color COLOR_SHOW_AREA_REVERSAL = Color.FromArgb(100, 150, 75, 150);
        /// <summary>
        /// Marker color for erased pixels: erase strokes are drawn in it, and MakeTransparent then
        /// clears every pixel of exactly this color, which is how erasing removes layer content.
        /// Any stroke drawn in this exact color would vanish the same way.
        /// </summary>
        private readonly Color COLOR_ERASE = Color.Magenta;
        /// <summary>
        /// Fully opaque gold used to paint the default mask into layer 1. GetMaskData compares
        /// pixels against its ARGB value, so only pixels of exactly this color count as masked and
        /// semi-transparent strokes do not.
        /// </summary>
        private readonly Color COLOR_MASK = Color.FromArgb(255, Color.Gold);
        private readonly Color COLOR_TEMP = Color.Red;
        /// <summary>
        /// Blue guide color for the bounding rectangle and corner boxes that circle and square
        /// previews draw; committed shapes never get these guides.
        /// </summary>
        private readonly Color COLOR_FRAME = Color.FromArgb(200, 110, 110, 255);
        /// <summary>
        /// Half-size of the corner boxes in screen pixels; GetSubFrameCoodinate divides it by the
        /// zoom so the boxes keep about the same on-screen size at any zoom.
        /// </summary>
        private const int PIXEL_FRAME_CENTER = 10;
        public int SUB_FRAME { get { return 20; } }     //表示をSUB_FRAME×SUB_FRAMEのサイズで描く
        /// <summary>
        /// The bitmap-returning DrawCircleFrame and DrawSquare draw corner boxes while the zoom is
        /// below this value; the layer variant of DrawCircleFrame compares against a fixed 10
        /// instead.
        /// </summary>
        private const float LIMIT_SUB_FLAME = 20;       //この倍率以下になると、SUB_FRAMEで囲わない

        #endregion

        #region メンバ変数

        //描画用ビットマップ
        private Bitmap m_bmpMainOriginal = null;       //オリジナルビットマップ（MainWidth×MainHeight）
        /// <summary>
        /// Layer 1 at back size. It starts as the default mask painted in COLOR_MASK and is
        /// replaced by each commit on layer 1.
        /// </summary>
        private Bitmap m_bmpMainLayer1 = null;         //レイヤビットマップ1（メイン用）
        /// <summary>
        /// Layer 2 at back size. It stays null until CreateLayerBitmap(2), or DrawReset with bit
        /// 0x2 of EnableLayer set, creates it blank, so layer-2 calls made before that have nothing
        /// to draw on.
        /// </summary>
        private Bitmap m_bmpMainLayer2 = null;         //レイヤビットマップ2（メイン用）
        /// <summary>
        /// Uncommitted preview of the latest drawing step at back size, or null when there is none.
        /// Each preview call replaces it, each commit clears it, and MainBitmap lays it over the
        /// enabled layers.
        /// </summary>
        private Bitmap m_bmpMainDraw = null;           //描画対象ビットマップ（メイン用・レイヤに反映されていない場合）
        private Bitmap m_bmpAction = null;             //描画プロセス用
        /// <summary>
        /// Thumbnail of the main area without any overlay, sized ThumbWidth × ThumbHeight.
        /// SetThumbShowArea copies it each time, so area markers never pile up.
        /// </summary>
        private Bitmap m_bmpThumbOriginal = null;      //サムネイル元ビットマップ
        /// <summary>
        /// Thumbnail with the area marker, handed out by ThumbBitmap. It is disposed and replaced
        /// here on each rebuild, so callers should not keep or dispose the returned instance.
        /// </summary>
        private Bitmap m_bmpThumbPublic = null;        //サムネイル表示用

        /// <summary>
        /// View size in screen pixels, set by SetMainShowSize. GetAreaPos adds it to the view start
        /// to find the far corner, so until it is set the area collapses to its start.
        /// </summary>
        private int m_iMainShowWidth = 0;
        private int m_iMainShowHeight = 0;
        /// <summary>
        /// Factor from main-image pixels to thumbnail pixels, chosen by SetThumbImage to fit the
        /// main area into the maximum box, e.g. 0.2 for a 1000-pixel-wide area in a 200-pixel box.
        /// </summary>
        private double m_dThumbScale = 1;


        //mainUI用GDI
        private Point[] m_posThumbShowArea = new Point[2];

        /// <summary>
        /// Chooses the area marker color in SetThumbShowArea; set by the constructor and by
        /// ChangeOriginalBitmap.
        /// </summary>
        private bool m_bDrawReversal = false;

        /// <summary>
        /// Private copy of the mask given to the constructor, indexed [row][column] in main-image
        /// coordinates, that DrawReset repaints layer 1 from. Being a copy, later changes to the
        /// caller's arrays do not reach it.
        /// </summary>
        private int[][] m_arrDefMask = null;

        private bool m_bMargin = false;

        /// <summary>
        /// Returns the internal marked thumbnail, not a copy. The next SetThumbShowArea,
        /// ChangeOriginalBitmap or Dispose call can dispose it.
        /// </summary>
        public Bitmap ThumbBitmap
        {
            get
            {
                return m_bmpThumbPublic;
            }
        }
        //逐次更新

        //背景画像サイズ（メイン画像サイズ＋マージン2倍）
        public int BackWidth { get; private set; }

        /// <summary>
        /// BackWidth and BackHeight are the size of the bitmap given to the constructor. The main
        /// area is taken as centered in it, so each margin is half the difference from the main
        /// size.
        /// </summary>
        public int BackHeight { get; private set; }

        //サムネイル用ビットマップ作成時のマージン判定
        public int MarginWidth
        {
            get
            {
                // For example, a 1200-pixel-wide back image with a 1000-pixel main width gives a
                // 100-pixel margin. An odd difference is truncated by integer division: 1201 −
                // 1000 also gives 100.
                return (this.BackWidth - this.MainWidth) / 2;
            }
        }

        public int MarginHeight
        {
            get
            {
                return (this.BackHeight - this.MainHeight) / 2;
            }
        }

        /// <summary>
        /// MainWidth and MainHeight are the size of the edited area inside the margins. Thumbnails,
        /// masks and visible-area positions are all measured in this area's coordinates.
        /// </summary>
        public int MainWidth { get; private set; }

        public int MainHeight { get; private set; }

        /// <summary>
        /// Elements[0] is the matrix's horizontal scale (M11). It reads as the zoom only while
        /// MainMatrix holds nothing but scaling and translation, which is all that SetScale,
        /// MovePicture and the numeric SetMatrix add. It throws if MainMatrix is null, as after a
        /// constructor given a null bitmap.
        /// </summary>
        public double MainScaleWidth
        {
            get
            {
                return this.MainMatrix.Elements[0];
            }
        }

        public double MainScaleHeight
        {
            get
            {
                return this.MainMatrix.Elements[3];
            }
        }

        /// <summary>
        /// Average of the horizontal and vertical zoom, which SetScale divides by for absolute
        /// zooms; with equal scales on both axes it is simply the zoom.
        /// </summary>
        public double MainScale
        {
            get
            {
                return (MainScaleWidth + MainScaleHeight) / 2;
            }
        }

        public int MainScaleWidth100
        {
            get
            {
                return (int)Math.Round(MainScaleWidth * 100, 0, MidpointRounding.AwayFromZero);
            }
        }

        public int MainScaleHeight100
        {
            get
            {
                return (int)Math.Round(MainScaleHeight * 100, 0, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Averages two percentages that are already rounded, using integer division. For example,
        /// 150 and 151 give 150, so the result can differ by one from rounding MainScale × 100.
        /// </summary>
        public int MainScale100
        {
            get
            {
                return (MainScaleWidth100 + MainScaleHeight100) / 2;
            }
        }

        /// <summary>
        /// TopLeftX and TopLeftY are the translation part of MainMatrix: the screen position where
        /// back-image pixel (0,0) lands. They become negative when the view is scrolled right or
        /// down.
        /// </summary>
        public float TopLeftX
        {
            get
            {
                return this.MainMatrix.Elements[4];
            }
        }

        public float TopLeftY
        {
            get
            {
                return this.MainMatrix.Elements[5];
            }
        }

        public int ThumbWidth { get; private set; }

        public int ThumbHeight { get; private set; }

        /// <summary>
        /// Bit flags of the active layers: 0x1 for layer 1 and 0x2 for layer 2. MainBitmap uses
        /// them to choose what to overlay, and DrawReset uses them to decide whether layer 2 is
        /// recreated.
        /// </summary>
        public int EnableLayer
        {
            get;
            set;
        }

        /// <summary>
        /// Graphics for the main view, either supplied through SetGraphics or created by
        /// CreateGraphices. Dispose, ResizeGraphics and ResetGraphics dispose it even when it came
        /// from a caller.
        /// </summary>
        public Graphics MainGraphics { get; private set; }

        /// <summary>
        /// View transform from back-image pixels to screen pixels. It is null after a constructor
        /// given a null bitmap and after Dispose. SetMatrix(Matrix) stores the caller's instance,
        /// which Dispose later disposes.
        /// </summary>
        public Matrix MainMatrix
        {
            get;
            private set;
        }

        public Graphics ThumbGraphics { get; private set; }

        #region プロパティ

        /// <summary>
        /// Message of the last exception caught by a drawing call. Each drawing call resets it to
        /// empty at the start, so it must be read right after the call it belongs to; ErrTrace
        /// holds the matching stack trace.
        /// </summary>
        public string ErrMsg { get; private set; } = "";

        public string ErrTrace { get; private set; } = "";
        #endregion

        #endregion

        #region 基本処理

        /// <summary>
        /// Copies the source, sets the sizes, builds layer 1 from the mask and then the thumbnail,
        /// in that order, because CreateBmpDraw and SetThumbImage both read margins computed from
        /// BackWidth and MainWidth. A null bitmap returns at once and leaves every bitmap, the
        /// matrix and the sizes unset, so most later calls fail. arrDraw must be non-null, since
        /// its rows are copied.
        /// </summary>
        public clsImageFunc(Bitmap bmp, int iMainWidth, int iMainHeight, int iThumbMaxWidth, int iThumbMaxHeight, int[][] arrDraw, bool bReversal) : base()
        {
            if (bmp == null)
            {
                return;
            }
            // Copied so the caller may dispose or change its own bitmap; the copy becomes the base
            // image under both layers.
            m_bmpMainOriginal = new Bitmap(bmp);
            this.BackWidth = bmp.Width;
            this.BackHeight = bmp.Height;
            this.MainWidth = iMainWidth;
            this.MainHeight = iMainHeight;
            this.MainMatrix = new Matrix();
            m_bDrawReversal = bReversal;

            m_arrDefMask = arrDraw;

            // Deep copy, row by row, so a null row throws here. Rows may differ in length, and
            // CreateBmpDraw walks each row by its own length.
            m_arrDefMask = new int[arrDraw.Length][];
            for (int i = 0; i < arrDraw.Length; i++)
            {
                m_arrDefMask[i] = new int[arrDraw[i].Length];
                Array.Copy(arrDraw[i], m_arrDefMask[i], arrDraw[i].Length);
            }

            if (m_arrDefMask != null)
            {
                // Each nonzero mask cell becomes one COLOR_MASK pixel shifted by the margins; e.g.
                // cell [3][5] with 100-pixel margins lands at (105,103).
                m_bmpMainLayer1 = CreateBmpDraw(COLOR_MASK, this.BackWidth, this.BackHeight, m_arrDefMask);
            }
            else
            {
                m_bmpMainLayer1 = new Bitmap(this.BackWidth, this.BackHeight);
            }
            // Passes the maximum thumbnail box; the fitted size ends up in ThumbWidth and
            // ThumbHeight.
            SetThumbImage(iThumbMaxWidth, iThumbMaxHeight);
        }

        /// <summary>
        /// Disposes every bitmap, the main Graphics, the matrix and the thumbnail Graphics, and
        /// nulls each field, so a second call finds nothing left to dispose. The instance is
        /// unusable afterwards, because most members dereference these fields.
        /// </summary>
        public void Dispose()
        {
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
            // Disposed here even when the caller supplied it through SetGraphics, so the caller
            // must not use that Graphics after Dispose.
            if (this.MainGraphics != null)
            {
                this.MainGraphics.Dispose();
                this.MainGraphics = null;
            }
            if (this.MainMatrix != null)
            {
                this.MainMatrix.Dispose();
                this.MainMatrix = null;
            }
            if (this.ThumbGraphics != null)
            {
                this.ThumbGraphics.Dispose();
                this.ThumbGraphics = null;
            }
        }
        #endregion

        /// <summary>
        /// Swaps in a copy of a new base image and rebuilds the thumbnail. BackWidth, BackHeight
        /// and the main size are not changed, so margins and thumbnail cropping still follow the
        /// sizes given to the constructor; layers and the view transform are kept. A null bitmap
        /// leaves everything as it was.
        /// </summary>
        public void ChangeOriginalBitmap(Bitmap bmp, bool bReversal)
        {
            if(bmp == null)
            {
                return;
            }
            this.m_bmpMainOriginal = new Bitmap(bmp);
            this.m_bDrawReversal = bReversal;
            // The current thumbnail size serves as the maximum box, so the same scale is usually
            // found again; e.g. a 200 × 100 thumbnail of a 1000 × 500 area fits back to scale 0.2.
            // Truncation can shrink a side by one pixel: 999 × 500 in 200 × 200 gives 200 × 100,
            // and refitting gives 199 × 100.
            SetThumbImage(this.ThumbWidth, this.ThumbHeight);
        }

        /// <summary>
        /// Builds a new composite at back size: the base copy, then layer 1 and layer 2 as
        /// EnableLayer selects, then the preview. The caller owns the result and must dispose it.
        /// </summary>
        public Bitmap MainBitmap()
        {
            Bitmap retBitmap = null;
            retBitmap = new Bitmap(m_bmpMainOriginal);
            // The preview is drawn only inside this block, so with no layer enabled the plain base
            // image is returned.
            if((EnableLayer & 0x1) > 0 || (EnableLayer & 0x2) > 0)
            {
                using (Graphics gr = Graphics.FromImage(retBitmap))
                {
                    if ((EnableLayer & 0x1) > 0)
                    {
                        gr.DrawImage(this.m_bmpMainLayer1, 0, 0, this.BackWidth, this.BackHeight);
                    }
                    if ((EnableLayer & 0x2) > 0)
                    {
                        gr.DrawImage(this.m_bmpMainLayer2, 0, 0, this.BackWidth, this.BackHeight);
                    }
                    // The preview goes last, so uncommitted strokes appear above both layers.
                    if(m_bmpMainDraw != null)
                    {
                        gr.DrawImage(this.m_bmpMainDraw, 0, 0, this.BackWidth, this.BackHeight);
                    }
                }
            }
            // Forces a full garbage collection on every call, as the drawing calls also do, which
            // costs time on each composite.
            GC.Collect();
            return retBitmap;
        }

        /// <summary>
        /// Recreates layer 2 as a blank back-size bitmap, disposing any old one. Any other number
        /// does nothing, so layer 1 cannot be recreated here.
        /// </summary>
        public void CreateLayerBitmap(int iLayerNo)
        {
            if(iLayerNo == 2)
            {
                if(m_bmpMainLayer2 != null)
                {
                    m_bmpMainLayer2.Dispose();
                    m_bmpMainLayer2 = null;
                }
                m_bmpMainLayer2 = new Bitmap(this.BackWidth, this.BackHeight);
            }
        }

        /// <summary>
        /// サムネイル用の画像を作成
        /// </summary>
        /// <param name="iMaxWidth"></param>
        /// <param name="iMaxHeight"></param>
        private void SetThumbImage(int iMaxWidth, int iMaxHeight)
        {

            // Fits the main area, not the back image with margins, into the box while keeping the
            // aspect ratio. For example, 1000 × 500 in 200 × 200 gives scales 0.2 and 0.4; the
            // smaller, 0.2, wins and the thumbnail is 200 × 100. The main size must be nonzero.
            double dWidthScale = iMaxWidth / (double)this.MainWidth;
            double dHeightScale = iMaxHeight / (double)this.MainHeight;

            double dMin = dWidthScale;
            if (dWidthScale > dHeightScale)
            {
                dMin = dHeightScale;
            }
            m_dThumbScale = dMin;

            // Truncated, so each side stays within the box; a product of 199.8 gives 199.
            this.ThumbWidth = (int)(this.MainWidth * m_dThumbScale);
            this.ThumbHeight = (int)(this.MainHeight * m_dThumbScale);

            //サムネイル元画像作成
            if (m_bmpThumbOriginal != null)
            {
                m_bmpThumbOriginal.Dispose();
                m_bmpThumbOriginal = null;
            }
            m_bmpThumbOriginal = new Bitmap(this.ThumbWidth, this.ThumbHeight);
            using (Graphics gr = Graphics.FromImage(m_bmpThumbOriginal))
            {
                // Nearest-neighbor sampling keeps hard pixel edges and mixes in no colors from
                // between pixels when shrinking.
                gr.InterpolationMode = InterpolationMode.NearestNeighbor;

                // The rectangle at the margin offset with the main size is passed as DrawImage's
                // source, and the one at the origin with the thumbnail size as its destination.
                // Only the main area, without margins, is therefore scaled into the whole
                // thumbnail.
                Rectangle destRectangle = new Rectangle(this.MarginWidth, this.MarginHeight, this.MainWidth, this.MainHeight);
                Rectangle srcRectangle = new Rectangle(0, 0, this.ThumbWidth, this.ThumbHeight);
                gr.DrawImage(m_bmpMainOriginal, srcRectangle, destRectangle, GraphicsUnit.Pixel);
            }
            if (m_bmpThumbPublic != null)
            {
                m_bmpThumbPublic.Dispose();
                m_bmpThumbPublic = null;
            }
            // The marked thumbnail starts as an unmarked copy until SetThumbShowArea draws the
            // area.
            m_bmpThumbPublic = new Bitmap(m_bmpThumbOriginal);
        }

        /// <summary>
        /// Adopts a caller's Graphics, applies the current view transform, and sets
        /// nearest-neighbor sampling with a half-pixel offset so zoomed pixels show as sharp
        /// squares. This object then owns the Graphics and disposes it later.
        /// </summary>
        public void SetGraphics(Graphics objGr)
        {
            this.MainGraphics = objGr;
            if (this.MainMatrix != null)
            {
                this.MainGraphics.Transform = this.MainMatrix;
            }
            this.MainGraphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            this.MainGraphics.PixelOffsetMode = PixelOffsetMode.Half;
        }
        #region Mainベース制御系

        /// <summary>
        /// 倍率設定
        /// </summary>
        /// <param name="x">基準点X（メイン表示×2の中心）</param>
        /// <param name="y">基準点Y</param>
        /// <param name="dScale">倍率（半角系で考えて、正しい扱いになるように配慮済み）</param>
        /// <param name="bAbsolute">等倍率扱いを想定するか？</param>
        public void SetScale(int x, int y, double dScale, bool bAbsolute)
        {
            // With bAbsolute the target zoom is turned into a factor relative to the current one;
            // e.g. current 2 and target 3 give 1.5. Otherwise dScale itself is the factor, so 2
            // doubles the zoom.
            double dInScale = dScale;
            if (bAbsolute)
            {
                dInScale = dScale / this.MainScale;
            }
            // Translate, scale and translate back, each appended after the existing transform:
            // screen point (x,y) is moved to the origin, scaled and moved back, so the image point
            // under (x,y) stays there while zooming. The three steps must stay in this order.
            this.MainMatrix.Translate(-x, -y, MatrixOrder.Append);
            this.MainMatrix.Scale((float)dInScale, (float)dInScale, MatrixOrder.Append);
            this.MainMatrix.Translate((float)x, (float)y, MatrixOrder.Append);
        }

        /// <summary>
        /// 描画座標系上でのマウスドラッグによる移動処理
        /// </summary>
        /// <param name="iMoveX"></param>
        /// <param name="iMoveY"></param>
        public void MovePicture(int iMoveX, int iMoveY)
        {
            // Appended, so the shift is in screen pixels at any zoom: dragging 10 pixels moves the
            // image 10 screen pixels.
            this.MainMatrix.Translate((float)iMoveX, (float)iMoveY, MatrixOrder.Append);
        }
        /// <summary>
        /// Creates a Graphics that draws into the given image without applying the transform or
        /// sampling settings; DrawGraphics applies the transform before it draws.
        /// </summary>
        public void CreateGraphices(System.Drawing.Image img)
        {
            this.MainGraphics = Graphics.FromImage(img);
        }
        /// <summary>
        /// Saves the Graphics' current transform into MainMatrix before disposing it, so zoom and
        /// position survive while the target is rebuilt and SetGraphics can restore them.
        /// </summary>
        public void ResizeGraphics()
        {
            if (this.MainGraphics != null)
            {
                this.MainMatrix = this.MainGraphics.Transform;
                this.MainGraphics.Dispose();
                this.MainGraphics = null;
            }
        }
        /// <summary>
        /// Disposes the Graphics without saving its transform; MainMatrix keeps whatever it held.
        /// </summary>
        public void ResetGraphics()
        {
            if (this.MainGraphics != null)
            {
                this.MainGraphics.Dispose();
                this.MainGraphics = null;
            }
        }
        /// <summary>
        /// Needs MainGraphics from SetGraphics or CreateGraphices. Reapplies MainMatrix, clears to
        /// the background color and draws bmp at the back-image origin, so the transform alone
        /// decides zoom and position.
        /// </summary>
        public void DrawGraphics(Color BackColor, System.Drawing.Bitmap bmp)
        {
            if (this.MainMatrix != null)
            {
                this.MainGraphics.Transform = this.MainMatrix;
            }
            this.MainGraphics.Clear(BackColor);
                this.MainGraphics.DrawImage(bmp, 0, 0);
        }
        /// <summary>
        /// Builds a fresh scale-and-translate transform in which back pixel x lands at Scale·x −
        /// StartX; e.g. Scale 2 and StartX 100 put back pixel 50 at screen 0.
        /// </summary>
        public void SetMatrix(double Scale, double StartX, double StartY)
        {
            this.MainMatrix = new Matrix((float)Scale, 0f, 0f, (float)Scale, (float)(-StartX), (float)(-StartY));
        }

        /// <summary>
        /// Stores the caller's matrix itself. Later SetScale and MovePicture calls change that same
        /// instance, and Dispose disposes it.
        /// </summary>
        public void SetMatrix(Matrix mtx)
        {
            this.MainMatrix = mtx;
        }

        /// <summary>
        /// Must be set to the main view's size before GetAreaPos(false), GetShowArea or
        /// SetThumbShowArea can give a meaningful far corner.
        /// </summary>
        public void SetMainShowSize(int iShowWidth, int iShowHeight)
        {
            m_iMainShowWidth = iShowWidth;
            m_iMainShowHeight = iShowHeight;
        }

        /// <summary>
        /// Fills both corners of the visible area in main-image coordinates; the end corner depends
        /// on the size set by SetMainShowSize.
        /// </summary>
        public void GetShowArea(ref Point retStart, ref Point retLast)
        {
            retStart = GetAreaPos(true);
            retLast = GetAreaPos(false);
        }

        /// <summary>
        /// Inverts the view transform for the screen's top-left corner, or for that corner offset
        /// by the view size, and subtracts the margin, giving main-image coordinates rounded to
        /// whole pixels.
        /// </summary>
        public Point GetAreaPos(bool bStart)
        {
            double dStartX = 0;
            double dStartY = 0;
            double dLastX = 0;
            double dLastY = 0;
            Point posRet = new Point();

            // Screen x of back pixel b is scale·b + TopLeftX, so the main-image x at screen 0 is
            // (−TopLeftX − margin·scale)/scale. For example, TopLeftX −300, scale 2 and margin 100
            // give dStartX 100 and a start of 50.
            dStartX = -this.TopLeftX - (this.MarginWidth * this.MainScaleWidth);
            dStartY = -this.TopLeftY - (this.MarginHeight * this.MainScaleHeight);
            if (bStart)
            {
                dLastX = dStartX / this.MainScaleWidth;
                dLastY = dStartY / this.MainScaleHeight;
            }
            else
            {
                // Continuing the example with an 800-pixel-wide view, (100 + 800)/2 = 450, so the
                // view spans main x 50 to 450.
                dLastX = (dStartX + m_iMainShowWidth) / this.MainScaleWidth;
                dLastY = (dStartY + m_iMainShowHeight) / this.MainScaleHeight;
            }
            posRet.X = (int)Math.Round(dLastX, 0, MidpointRounding.AwayFromZero);
            posRet.Y = (int)Math.Round(dLastY, 0, MidpointRounding.AwayFromZero);
            return posRet;
        }

        /// <summary>
        /// サムネイル表示上での表示領域を送る
        /// </summary>
        public void SetThumbShowArea()
        {
            // Recomputes the visible area, scales it into thumbnail pixels, stores it in
            // m_posThumbShowArea for GetMainMsPosToThumb, and paints it over a fresh copy of the
            // unmarked thumbnail.
            string strLog = "";
            // The color follows the reversal flag given to the constructor or to
            // ChangeOriginalBitmap.
            Color clrArea = COLOR_SHOW_AREA;
            if(m_bDrawReversal)
            {
                clrArea = this.COLOR_SHOW_AREA_REVERSAL;
            }
            Point posStart = new Point();
            Point posLast = new Point();

            GetShowArea(ref posStart, ref posLast);

            // Main-image coordinates times the thumbnail scale; e.g. 50 to 450 at scale 0.2 gives
            // 10 to 90. An area reaching outside the image gives positions outside the thumbnail,
            // which are clipped when filled.
            double dAreaStartX = (double)posStart.X * (double)m_dThumbScale;
            double dAreaStartY = (double)posStart.Y * (double)m_dThumbScale;
            double dAreaLastX = (double)posLast.X * (double)m_dThumbScale;
            double dAreaLastY = (double)posLast.Y * (double)m_dThumbScale;

            int iAreaStartX = (int)Math.Round(dAreaStartX, 0, MidpointRounding.AwayFromZero);
            int iAreaStartY = (int)Math.Round(dAreaStartY, 0, MidpointRounding.AwayFromZero);
            int iAreaLastX = (int)Math.Round(dAreaLastX, 0, MidpointRounding.AwayFromZero);
            int iAreaLastY = (int)Math.Round(dAreaLastY, 0, MidpointRounding.AwayFromZero);

            // When zoomed in far, the area can round to zero width or height; widening it by one
            // pixel keeps the marker visible.
            if (iAreaStartX == iAreaLastX)
            {
                iAreaLastX++;
            }
            if (iAreaStartY == iAreaLastY)
            {
                iAreaLastY++;
            }

            m_posThumbShowArea[0].X = iAreaStartX;
            m_posThumbShowArea[0].Y = iAreaStartY;
            m_posThumbShowArea[1].X = iAreaLastX;
            m_posThumbShowArea[1].Y = iAreaLastY;

            strLog = strLog + "St X:" + m_posThumbShowArea[0].X.ToString() + " Y:" + m_posThumbShowArea[0].Y.ToString() +
                              " Lt X:" + m_posThumbShowArea[1].X.ToString() + " Y:" + m_posThumbShowArea[1].Y.ToString();
            strLog = strLog + " TopLeftX: " + this.TopLeftX.ToString() + " Y: " + this.TopLeftY.ToString();
            // Copying the unmarked thumbnail each time means only the current area appears on the
            // image.
            Bitmap bmpShowArea = new Bitmap(m_bmpThumbOriginal);
            using (Graphics gr = Graphics.FromImage(bmpShowArea))
            {
                Rectangle rc = new Rectangle(m_posThumbShowArea[0].X, m_posThumbShowArea[0].Y,
                m_posThumbShowArea[1].X - m_posThumbShowArea[0].X,
                m_posThumbShowArea[1].Y - m_posThumbShowArea[0].Y);
                SolidBrush brs = new SolidBrush(clrArea);
                gr.FillRectangle(brs, rc);
                brs.Dispose();
                brs = null;
            }

            if (m_bmpThumbPublic != null)
            {
                m_bmpThumbPublic.Dispose();
                m_bmpThumbPublic = null;
            }
            // The old marked thumbnail is disposed, so a bitmap obtained earlier through
            // ThumbBitmap is no longer valid.
            m_bmpThumbPublic = bmpShowArea;
        }

        /// <summary>
        /// GetShowStartX and GetShowStartY each recompute the whole area position to return one
        /// coordinate.
        /// </summary>
        public int GetShowStartX()
        {
            return GetAreaPos(true).X;
        }

        public int GetShowStartY()
        {
            return GetAreaPos(true).Y;
        }

        #endregion

        #region 座標系変換

        /// <summary>
        /// メイン画像上のマウス座標を実際のピクセル座標に変換
        /// </summary>
        /// <param name="iMsPosX">メイン上マウス位置X</param>
        /// <param name="iMsPosY">メイン上マウス位置Y</param>
        /// <param name="bConsole">コンソールログの吐き出し</param>
        /// <returns></returns>
        public Point GetActualPositionToMain(int iMsPosX, int iMsPosY, bool bConsole = false)
        {
            string strLog = "";

            double dWkX = 0;
            double dWkY = 0;
            double dActualStX = 0;
            double dActualStY = 0;
            double dActualX = 0;
            double dActualY = 0;
            Point posRet;
            //pbxMainのマウスポジションを取る
            dWkX = iMsPosX / this.MainScaleWidth;
            // Converts the screen offset to image pixels: at zoom 2, a mouse x of 40 is 20 image
            // pixels right of the view start.
            dWkY = iMsPosY / this.MainScaleHeight;
            //メインの表示領域を取る
            dActualStX = GetShowStartX();
            dActualStY = GetShowStartY();
            //マウスポジションをメインの表示領域のStartに足す
            dActualX = dWkX + dActualStX;
            // Adding the view start, which GetAreaPos has rounded to a whole pixel, gives
            // main-image coordinates; with a start of 50 the example lands at 70 before flooring.
            dActualY = dWkY + dActualStY;
            //整理して最終結果を返す
            posRet = GetActualPosition(dActualX, dActualY);
            // The log string is built only when bConsole is set.
            if(bConsole)
            {
                strLog = "[Main] PosX: " + iMsPosX.ToString() + " Y:" + iMsPosY.ToString();
                strLog = strLog + " ActPosX: " + dWkX.ToString("#.#") + " Y: " + dWkY.ToString("#.#");
                strLog = strLog + " StartX: " + dActualStX.ToString("#.#") + " Y: " + dActualStY.ToString("#.#");
                strLog = strLog + " ActX: " + dActualX.ToString("#.#") + " Y: " + dActualY.ToString("#.#");
                strLog = strLog + " retX: " + posRet.X.ToString() + " Y: " + posRet.Y.ToString();
            }
            return posRet;
        }

        /// <summary>
        /// サムネイル画像上のマウス座標を実際のピクセル座標に変換
        /// </summary>
        /// <param name="iMsPosX">サム上マウス位置X</param>
        /// <param name="iMsPosY">サム上マウス位置Y</param>
        /// <param name="bConsole">コンソールログの吐き出し</param>
        /// <returns></returns>
        public Point GetActualPositionToThumb(int iMsPosX, int iMsPosY, bool bConsole = false)
        {
            string strLog = "";
            double dWkX = 0;
            double dWkY = 0;
            Point posRet;

            //サムネイルのマウスポジションを取る
            dWkX = iMsPosX / m_dThumbScale;
            // The thumbnail shows the main area without margins, starting at its own origin, so
            // dividing by the thumbnail scale gives main-image coordinates: at scale 0.2,
            // thumbnail x 30 is image x 150.
            dWkY = iMsPosY / m_dThumbScale;

            //整理して最終結果を返す
            posRet = GetActualPosition(dWkX, dWkY);
            if (bConsole)
            {
                strLog = "[Thumb] PosX: " + iMsPosX.ToString() + " Y: " + iMsPosY.ToString();
                strLog = strLog + " ActPosX: " + dWkX.ToString("#.#") + " Y: " + dWkY.ToString("#.#");
                strLog = strLog + " retX: " + posRet.X.ToString() + " Y: " + posRet.Y.ToString();
            }
            return posRet;
        }

        /// <summary>
        /// 現在のPicBox上の表示領域を返す
        /// </summary>
        /// <param name="iPbxWidth"></param>
        /// <param name="iPbxHeight"></param>
        /// <param name="retFrom"></param>
        /// <param name="retTo"></param>
        public void GetShowAreaToMain(int iPbxWidth, int iPbxHeight, ref PointF retFrom, ref PointF retTo)
        {
            // Gives the visible area for a picture box of the given size: the rounded start from
            // GetAreaPos, and an end one picture-box size further converted by the zoom and kept
            // as fractions. With start 50, width 800 and zoom 2, the end x is 450.
            Point posStart = new Point();

            posStart = GetAreaPos(true);

            double dFromX, dFromY, dToX, dToY;

            dFromX = posStart.X;
            dFromY = posStart.Y;
            dToX = dFromX + (double)iPbxWidth / this.MainScaleWidth;
            dToY = dFromY + (double)iPbxHeight / this.MainScaleHeight;

            retFrom = new PointF((float)dFromX, (float)dFromY);
            retTo = new PointF((float)dToX, (float)dToY);
        }
        #endregion
        #region 共通用ロジック

        /// <summary>
        /// Returns one of four dash arrays for patterns 0 to 3 and null for any other number; each
        /// array sums to 12.
        /// </summary>
        private float[] GetDashPattarn(int iPattarn)
        {
            float[] dashPattarn1 = { 4, 2, 4, 2 };
            float[] dashPattarn2 = { 3, 2, 4, 2, 1 };
            float[] dashPattarn3 = { 2, 2, 4, 2, 2 };
            float[] dashPattarn4 = { 1, 2, 4, 2, 3 };
            float[] retArray = null;

            switch (iPattarn)
            {
                case 0:
                    retArray = dashPattarn1;
                    break;
                case 1:
                    retArray = dashPattarn2;
                    break;
                case 2:
                    retArray = dashPattarn3;
                    break;
                case 3:
                    retArray = dashPattarn4;
                    break;
                default:
                    break;
            }

            return retArray;
        }

        /// <summary>
        /// 実際のピクセル座標を整数値で吐き出す
        /// </summary>
        /// <param name="dX"></param>
        /// <param name="dY"></param>
        /// <returns></returns>
        private Point GetActualPosition(double dX, double dY)
        {
            // Floors toward negative infinity rather than truncating, so −0.5 maps to pixel −1 and
            // points left of or above the image stay outside it.
            dX = Math.Floor(dX);
            dY = Math.Floor(dY);

            return new Point((int)dX, (int)dY);
        }

        /// <summary>
        /// ThumbのマウスポジションをMain上の座標に変換する
        /// </summary>
        /// <param name="pThumbPos"></param>
        /// <param name="iPbxWidth"></param>
        /// <param name="iPbxHeight"></param>
        /// <returns></returns>
        public Point GetMainMsPosToThumb(Point pThumbPos, int iPbxWidth, int iPbxHeight)
        {
            double dRateWidth, dRateHeight, dRate;

            // Compares the size of the area marker in thumbnail pixels with the picture-box size,
            // averaging the two axes into one rate; e.g. an 80 × 40 marker on an 800 × 400 box
            // gives 0.1.
            dRateWidth = (double)(m_posThumbShowArea[1].X - m_posThumbShowArea[0].X) / (double)iPbxWidth;
            dRateHeight = (double)(m_posThumbShowArea[1].Y - m_posThumbShowArea[0].Y) / (double)iPbxHeight;
            dRate = (dRateWidth + dRateHeight) / 2;

            // The thumbnail point is measured from the marker's corner and divided by the rate,
            // giving picture-box pixels: thumbnail x 30 with the marker starting at 10 gives (30 −
            // 10)/0.1 = 200. Points outside the marker give negative or oversized values.
            // m_posThumbShowArea must already be set by SetThumbShowArea.
            double dX = ((double)pThumbPos.X - m_posThumbShowArea[0].X) / dRate;
            double dY = ((double)pThumbPos.Y - m_posThumbShowArea[0].Y) / dRate;

            string strLogGM = "";
            // Rounded half away from zero, so 2.5 becomes 3.
            dX = Math.Round(dX, 0, MidpointRounding.AwayFromZero);
            dY = Math.Round(dY, 0, MidpointRounding.AwayFromZero);

            Point retPos = new Point((int)dX, (int)dY);
            strLogGM = "Conv X:" + retPos.X.ToString() + " Y:" + retPos.Y.ToString();
            strLogGM = strLogGM + " Pos X:" + pThumbPos.X.ToString() + " Y:" + pThumbPos.Y.ToString();
            strLogGM = strLogGM + " Range X: " + m_posThumbShowArea[0].X.ToString() + " - " + m_posThumbShowArea[1].X.ToString();
            strLogGM = strLogGM + " Y: " + m_posThumbShowArea[0].Y.ToString() + " - " + m_posThumbShowArea[1].Y.ToString();
            return retPos;
        }
        #endregion

        #region 重ね合わせ処理

        /// <summary>
        /// 描画リセット
        /// </summary>
        public void DrawReset()
        {
            // Discards both layers and the preview, then rebuilds layer 1 from the stored default
            // mask, so every committed stroke is lost.
            if(m_bmpMainLayer1 != null)
            {
                m_bmpMainLayer1.Dispose();
                m_bmpMainLayer1 = null;
            }
            if(m_bmpMainLayer2 != null)
            {
                m_bmpMainLayer2.Dispose();
                m_bmpMainLayer2 = null;
            }
            if(m_bmpMainDraw != null)
            {
                m_bmpMainDraw.Dispose();
                m_bmpMainDraw = null;
            }
            if (m_arrDefMask != null)
            {
                m_bmpMainLayer1 = CreateBmpDraw(this.COLOR_MASK, this.BackWidth, this.BackHeight, m_arrDefMask);
            }
            else
            {
                m_bmpMainLayer1 = new Bitmap(this.BackWidth, this.BackHeight);
            }
            // Layer 2 comes back blank only when bit 0x2 of EnableLayer is set; otherwise it stays
            // null until CreateLayerBitmap(2).
            if((EnableLayer & 0x2) > 0)
            {
                m_bmpMainLayer2 = new Bitmap(this.BackWidth, this.BackHeight);
            }
        }

        /// <summary>
        /// Hands out a working bitmap for the bitmap-returning drawing calls. When committing it is
        /// a copy of layer 1 or 2, or null for any other number. When previewing it is a blank
        /// back-size bitmap, and the current preview is dropped first. The caller owns the result.
        /// </summary>
        public Bitmap DrawArrangement(int iLayerNo, bool bDecision)
        {
            Bitmap retBitmap = null;
            if (bDecision)
            {
                switch (iLayerNo)
                {
                    case 0:
                        break;
                    case 1:
                        retBitmap = new Bitmap(m_bmpMainLayer1);
                        break;
                    case 2:
                        retBitmap = new Bitmap(m_bmpMainLayer2);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if(m_bmpMainDraw != null)
                {
                    m_bmpMainDraw.Dispose();
                    m_bmpMainDraw = null;
                }
                retBitmap = new Bitmap(this.BackWidth, this.BackHeight);
            }
            return retBitmap;
        }

        /// <summary>
        /// 呼び出し後処理
        /// </summary>
        /// <param name="iLayerNo"></param>
        /// <param name="bDecision"></param>
        /// <param name="bmp"></param>
        public void DrawPostProcess(int iLayerNo, bool bDecision, Bitmap bmp)
        {
            // Stores a finished working bitmap: a committed one replaces layer 1 or 2 and clears
            // the preview, and any other becomes the new preview.
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                // Erase strokes drawn in magenta become transparent here, so on a layer copy they
                // remove the pixels they cover.
                bmp.MakeTransparent(COLOR_ERASE);

                if (bDecision)
                {
                    // A layer number other than 1 or 2 stores nothing but still clears the
                    // preview.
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
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    // The preview is stored as a copy, so the incoming bitmap can be disposed
                    // below.
                    m_bmpMainDraw = new Bitmap(bmp);
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                // A preview bitmap is disposed here. A committed one is not, because the layer
                // holds its own copy, so it stays with the caller.
                if (bmp != null)
                {
                    if (!bDecision)
                    {
                        bmp.Dispose();
                    }
                    bmp = null;
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// 交差マークを描画する
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="pos"></param>
        /// <param name="bCross"></param>
        /// <param name="iLayerNo"></param>
        /// <param name="bDecision"></param>
        public void DrawCrossPoint(Color clr, Point pos, bool bCross, int iLayerNo, bool bDecision)
        {
            // Draws a small marker at pos: a plus with arms 4 pixels long when bCross is set,
            // otherwise an X reaching 5 pixels diagonally. It follows the same commit-or-preview
            // steps as the layer DrawPoint.
            Bitmap bmpDraw = null;

            Pen pn = null;
            Point pos1 = new Point();
            Point pos2 = new Point();
            Point pos3 = new Point();
            Point pos4 = new Point();

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                // When committing, the marker is drawn on a copy of layer 1 or 2. Any other layer
                // number leaves no bitmap, and the exception this raises is caught into ErrMsg.
                if (bDecision)
                {
                    switch (iLayerNo)
                    {
                        case 0:
                            break;
                        case 1:
                            bmpDraw = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmpDraw = new Bitmap(m_bmpMainLayer2);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if(m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    // A preview starts from a blank bitmap, so the preview holds only this marker
                    // and not earlier previews.
                    bmpDraw = new Bitmap(this.BackWidth, this.BackHeight); 
                }
                pn = new Pen(clr, 1);
                using (Graphics gr = Graphics.FromImage(bmpDraw))
                {
                    if (bCross)
                    {
                        pos1 = new Point(pos.X, pos.Y - 4);
                        pos2 = new Point(pos.X, pos.Y + 4);
                        pos3 = new Point(pos.X - 4, pos.Y);
                        pos4 = new Point(pos.X + 4, pos.Y);
                    }
                    else
                    {
                        pos1 = new Point(pos.X - 5, pos.Y - 5);
                        pos2 = new Point(pos.X + 5, pos.Y + 5);
                        pos3 = new Point(pos.X + 5, pos.Y - 5);
                        pos4 = new Point(pos.X - 5, pos.Y + 5);
                    }
                    gr.DrawLine(pn, pos1, pos2);
                    gr.DrawLine(pn, pos3, pos4);
                }
                // Magenta is made transparent before storing, so a marker drawn in COLOR_ERASE
                // clears pixels on a committed layer.
                bmpDraw.MakeTransparent(COLOR_ERASE);

                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmpDraw);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmpDraw);
                    }
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmpDraw);
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (bmpDraw != null)
                {
                    if (!bDecision)
                    {
                        bmpDraw.Dispose();
                    }
                    bmpDraw = null;
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// Paints a mask into a new transparent bitmap of the given size: the cell at row i, column
        /// j with any nonzero value becomes one clr pixel at (j + MarginWidth, i + MarginHeight).
        /// Errors are recorded in ErrMsg, and the bitmap painted so far is still returned.
        /// </summary>
        private Bitmap CreateBmpDraw(Color clr, int iWidth, int iHeight, int[][] arrDraw)
        {
            Bitmap bmp = new Bitmap(iWidth, iHeight);
            SolidBrush brs  = null;
            ErrMsg = "";
            ErrTrace = "";
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                try
                {
                    brs = new SolidBrush(clr);
                    for(int i = 0; i < arrDraw.Length; i++)
                    {
                        for(int j = 0; j < arrDraw[i].Length; j++)
                        {
                            if(!arrDraw[i][j].Equals(0))
                            {
                                // Each set cell is filled as its own one-pixel rectangle, so a
                                // large mask costs one GDI+ call per cell; cells beyond the bitmap
                                // are clipped without error.
                                gr.FillRectangle(brs, j + MarginWidth, i + MarginHeight, 1, 1);
                            }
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
                    if(brs != null)
                    {
                        brs.Dispose();
                        brs = null;
                    }
                }
            }
            return bmp;
        }
        /// <summary>
        /// 描画領域にビット描画する
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="posArr"></param>
        /// <param name="bDecision"></param>
        /// <param name="bErase"></param>
        /// <param name="bmp"></param>
        public Bitmap DrawPoint(Color clr, Point[] posArr, bool bDecision, bool bErase, Bitmap bmp)
        {
            // Returns a copy of bmp with the stroke drawn and disposes the input unless bDecision
            // is set. Eraser strokes stay magenta in the returned copy until DrawPostProcess makes
            // them transparent.
            Bitmap bmpRet = new Bitmap(bmp);

            Color clrUse = Color.Empty;
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                // Color rule shared by the point and line calls: the eraser color first, then the
                // exact color when committing, and the color at alpha 250 in a preview.
                if (bErase)
                {
                    clrUse = COLOR_ERASE;
                }
                else if (bDecision)
                {
                    clrUse = clr;
                }
                else
                {
                    clrUse = Color.FromArgb(250, clr);
                }

                // Two or more points are joined as a polyline, each segment running to the next
                // point; a single point sets one pixel, and an empty array draws nothing.
                if (posArr.Length > 1)
                {
                    using (Graphics gr = Graphics.FromImage(bmpRet))
                    {
                        Pen pn = new Pen(clrUse, 1);
                        for (int i = 0; i < posArr.Length - 1; i++)
                        {
                            gr.DrawLine(pn, posArr[i], posArr[i + 1]);
                        }
                        pn.Dispose();
                        pn = null;
                    }
                }
                else if (posArr.Length == 1)
                {
                    // SetPixel throws for a point outside the bitmap; the exception is caught into
                    // ErrMsg and the unchanged copy is returned.
                    bmpRet.SetPixel(posArr[0].X, posArr[0].Y, clrUse);
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (bmp != null)
                {
                    if (!bDecision)
                    {
                        bmp.Dispose();
                    }
                    bmp = null;
                }
                GC.Collect();
            }
            return bmpRet;
        }


        /// <summary>
        /// Draws a polyline or a single pixel straight into layer storage. A commit draws on a copy
        /// of layer 1 or 2 and replaces that layer; a preview draws on a blank bitmap that becomes
        /// the new preview. Magenta is made transparent before storing, so bErase removes layer
        /// pixels.
        /// </summary>
        public void DrawPoint(Color clr, Point[] posArr, int iLayerNo, bool bDecision, bool bErase)
        {
            Bitmap bmpDraw = null;

            Color clrUse = Color.Empty;
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (bDecision)
                {
                    switch (iLayerNo)
                    {
                        case 0:
                            break;
                        case 1:
                            bmpDraw = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmpDraw = new Bitmap(m_bmpMainLayer2);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if(m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    // The old preview is dropped first, so a preview that fails leaves no preview
                    // at all.
                    bmpDraw = new Bitmap(this.BackWidth, this.BackHeight);
                }
                if (bErase)
                {
                    clrUse = COLOR_ERASE;
                }
                else if (bDecision)
                {
                    clrUse = clr;
                }
                else
                {
                    clrUse = Color.FromArgb(250, clr);
                }

                if (posArr.Length > 1)
                {
                    using (Graphics gr = Graphics.FromImage(bmpDraw))
                    {
                        Pen pn = new Pen(clrUse, 1);
                        for (int i = 0; i < posArr.Length - 1; i++)
                        {
                            gr.DrawLine(pn, posArr[i], posArr[i + 1]);
                        }
                        pn.Dispose();
                        pn = null;
                    }
                }
                else if (posArr.Length == 1)
                {
                    bmpDraw.SetPixel(posArr[0].X, posArr[0].Y, clrUse);
                }

                bmpDraw.MakeTransparent(COLOR_ERASE);
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmpDraw);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmpDraw);
                    }
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmpDraw);
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (bmpDraw != null)
                {
                    if (!bDecision)
                    {
                        bmpDraw.Dispose();
                    }
                    bmpDraw = null;
                }
                GC.Collect();
            }
        }
        /// <summary>
        /// Follows the same commit-or-preview steps as the layer DrawPoint, for a single segment;
        /// equal end points set one pixel instead of drawing a line.
        /// </summary>
        public void DrawLine(Color clr, Point pos1, Point pos2, int iLayerNo, bool bDecision, bool bErase)
        {
            Pen pn = null;
            Bitmap bmpDraw = null;

            Color clrUse = Color.Empty;
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (bDecision)
                {
                    switch (iLayerNo)
                    {
                        case 0:
                            break;
                        case 1:
                            bmpDraw = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmpDraw = new Bitmap(m_bmpMainLayer2);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if(m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmpDraw = new Bitmap(this.BackWidth, this.BackHeight);
                }
                if (bErase)
                {
                    clrUse = COLOR_ERASE;
                }
                else if (bDecision)
                {
                    clrUse = clr;
                }
                else
                {
                    clrUse = Color.FromArgb(250, clr);
                }

                if (!pos1.Equals(pos2))
                {
                    pn = new Pen(clrUse, 1);
                    using (Graphics gr = Graphics.FromImage(bmpDraw))
                    {
                        gr.DrawLine(pn, pos1, pos2);
                    }
                }
                else
                {
                    // The point must lie inside the bitmap, or SetPixel throws and the exception
                    // is caught into ErrMsg.
                    bmpDraw.SetPixel(pos1.X, pos1.Y, clrUse);
                }
                bmpDraw.MakeTransparent(COLOR_ERASE);
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmpDraw);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmpDraw);
                    }
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmpDraw);
                }
            }
            catch(Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (pn != null)
                {
                    pn.Dispose();
                    pn = null;
                }
                if(bmpDraw != null)
                {
                    if(!bDecision)
                    {
                        bmpDraw.Dispose();
                    }
                    bmpDraw = null;
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// Bitmap variant of DrawLine: returns a copy of bmp with the segment or single pixel and
        /// disposes the input unless bDecision is set. Magenta is not cleared here.
        /// </summary>
        public Bitmap DrawLine(Color clr, Point pos1, Point pos2, bool bDecision, bool bErase, Bitmap bmp)
        {
            Pen pn = null;
            Bitmap bmpRet = new Bitmap(bmp);

            Color clrUse = Color.Empty;
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (bErase)
                {
                    clrUse = COLOR_ERASE;
                }
                else if (bDecision)
                {
                    clrUse = clr;
                }
                else
                {
                    clrUse = Color.FromArgb(250, clr);
                }

                if (!pos1.Equals(pos2))
                {
                    pn = new Pen(clrUse, 1);
                    using (Graphics gr = Graphics.FromImage(bmpRet))
                    {
                        gr.DrawLine(pn, pos1, pos2);
                    }
                }
                else
                {
                    bmpRet.SetPixel(pos1.X, pos1.Y, clrUse);
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (pn != null)
                {
                    pn.Dispose();
                    pn = null;
                }
                if(bmp != null)
                {
                    if(!bDecision)
                    {
                        bmp.Dispose();
                    }
                    bmp = null;
                }
                GC.Collect();
            }
            return bmpRet;
        }

        /// <summary>
        /// Draws an ellipse in the box between pos1 and pos2 on layer storage. The ellipse, or with
        /// bReversal everything outside it, is filled and then outlined; a preview also gets a
        /// guide rectangle in COLOR_FRAME and, below zoom 10, four corner boxes. Equal points draw
        /// nothing, but the unchanged result is still stored.
        /// </summary>
        public void DrawCircleFrame(Color clr, float fScale, Point pos1, Point pos2, int iPenWidth, bool bReversal, int iPattarn, int iLayerNo, bool bDecision, bool bErase)
        {
            Bitmap bmpDraw = null;
            Pen pn = null;
            SolidBrush brs = null;
            GraphicsPath gryDraw = null; ;

            Color clrUse = Color.Empty;
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (bDecision)
                {
                    switch (iLayerNo)
                    {
                        case 0:
                            break;
                        case 1:
                            bmpDraw = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmpDraw = new Bitmap(m_bmpMainLayer2);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if(m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmpDraw = new Bitmap(this.BackWidth, this.BackHeight);
                }
                // Unlike the point and line calls, preview and commit use the same fill color
                // here; only the preview outline gets alpha 250.
                if (bErase)
                {
                    clrUse = COLOR_ERASE;
                }
                else
                {
                    clrUse = clr;
                }

                if (!pos1.Equals(pos2))
                {
                    using (Graphics gr = Graphics.FromImage(bmpDraw))
                    {
                        gryDraw = new GraphicsPath();
                        brs = new SolidBrush(clrUse);

                        // With reversal, the path holds the whole-bitmap rectangle as well as the
                        // ellipse. The path's default alternate fill leaves their overlap empty,
                        // so everything except the ellipse is painted.
                        if (bReversal)
                        {
                            Rectangle rct = new Rectangle(0, 0, bmpDraw.Width, bmpDraw.Height);
                            gryDraw.AddRectangle(rct);
                        }
                        gryDraw.AddEllipse(pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                        gr.FillPath(brs, gryDraw);

                        if (bDecision)
                        {
                            pn = new Pen(clrUse);
                            gr.DrawEllipse(pn, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                        }
                        else
                        {
                            // The box is normalized to a top-left corner and positive size for the
                            // guide rectangle and corner boxes, since the ellipse may be dragged
                            // in any direction.
                            double dWidth = Math.Abs(pos2.X - pos1.X);
                            double dHeight = Math.Abs(pos2.Y - pos1.Y);
                            int iTopLeftX = pos1.X;
                            if(pos1.X > pos2.X)
                            {
                                iTopLeftX = pos2.X;
                            }
                            int iTopLeftY = pos1.Y;
                            if (pos1.Y > pos2.Y)
                            {
                                iTopLeftY = pos2.Y;
                            }

                            pn = new Pen(Color.FromArgb(250, clrUse));
                            gr.DrawEllipse(pn, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                            pn.Dispose();
                            pn = null;

                            pn = new Pen(COLOR_FRAME, 1);
                            gr.DrawRectangle(pn, iTopLeftX, iTopLeftY, (int)dWidth, (int)dHeight);

                            // Corner boxes sit on the four box corners and shrink as the zoom
                            // grows; at zoom 10 or more they are left out.
                            if(fScale < 10)
                            {
                                int iFLX, iFTY, iFW, iFH;
                                iFLX = 0;
                                iFTY = 0;
                                iFW = 0;
                                iFH = 0;

                                GetSubFrameCoodinate(iTopLeftX, iTopLeftY, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                                GetSubFrameCoodinate(iTopLeftX, iTopLeftY + (int)dHeight, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                                GetSubFrameCoodinate(iTopLeftX + (int)dWidth, iTopLeftY, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                                GetSubFrameCoodinate(iTopLeftX + (int)dWidth, iTopLeftY + (int)dHeight, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                            }
                        }
                    }
                }
                bmpDraw.MakeTransparent(COLOR_ERASE);
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmpDraw);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmpDraw);
                    }
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmpDraw);
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (pn != null)
                {
                    pn.Dispose();
                    pn = null;
                }
                if(brs != null)
                {
                    brs.Dispose();
                    brs = null;
                }
                // This variant disposes its working bitmap in every case, because the layer or the
                // preview keeps its own copy.
                if (bmpDraw != null)
                {
                    bmpDraw.Dispose();
                    bmpDraw = null;
                }
                if(gryDraw != null)
                {
                    gryDraw.Dispose();
                    gryDraw = null;
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// Bitmap variant of DrawCircleFrame: returns a copy of bmp and disposes the input unless
        /// bDecision is set. The guide pen width is 2 divided by the zoom, at least 1, so guides
        /// stay about 2 screen pixels wide: zoom 0.5 gives 4 image pixels and zoom 4 gives 1.
        /// Corner boxes are drawn below LIMIT_SUB_FLAME.
        /// </summary>
        public Bitmap DrawCircleFrame(Color clr, float fScale, Point pos1, Point pos2, bool bReversal, int iPattarn, bool bDecision, bool bErase, Bitmap bmp)
        {
            Bitmap bmpRet = new Bitmap(bmp);
            Pen pn = null;
            float fLineWidth = 2;
            SolidBrush brs = null;
            GraphicsPath gryDraw = null; ;

            Color clrUse = Color.Empty;
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (bErase)
                {
                    clrUse = COLOR_ERASE;
                }
                else
                {
                    clrUse = clr;
                }

                if (!pos1.Equals(pos2))
                {
                    using (Graphics gr = Graphics.FromImage(bmpRet))
                    {
                        gryDraw = new GraphicsPath();
                        brs = new SolidBrush(clrUse);
                        float iWidth = fLineWidth / fScale;
                        if(iWidth < 1)
                        {
                            iWidth = 1;
                        }

                        if (bReversal)
                        {
                            Rectangle rct = new Rectangle(0, 0, bmpRet.Width, bmpRet.Height);
                            gryDraw.AddRectangle(rct);
                        }
                        gryDraw.AddEllipse(pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                        gr.FillPath(brs, gryDraw);

                        if (bDecision)
                        {
                            pn = new Pen(clrUse);
                            gr.DrawEllipse(pn, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                        }
                        else
                        {
                            double dWidth = Math.Abs(pos2.X - pos1.X);
                            double dHeight = Math.Abs(pos2.Y - pos1.Y);
                            int iTopLeftX = pos1.X;
                            if (pos1.X > pos2.X)
                            {
                                iTopLeftX = pos2.X;
                            }
                            int iTopLeftY = pos1.Y;
                            if (pos1.Y > pos2.Y)
                            {
                                iTopLeftY = pos2.Y;
                            }

                            pn = new Pen(Color.FromArgb(250, clrUse));
                            gr.DrawEllipse(pn, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                            pn.Dispose();
                            pn = null;

                            pn = new Pen(COLOR_FRAME, iWidth);
                            gr.DrawRectangle(pn, iTopLeftX, iTopLeftY, (int)dWidth, (int)dHeight);

                            if(fScale < LIMIT_SUB_FLAME)
                            {
                                int iFLX, iFTY, iFW, iFH;
                                iFLX = 0;
                                iFTY = 0;
                                iFW = 0;
                                iFH = 0;

                                GetSubFrameCoodinate(iTopLeftX, iTopLeftY, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                                GetSubFrameCoodinate(iTopLeftX, iTopLeftY + (int)dHeight, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                                GetSubFrameCoodinate(iTopLeftX + (int)dWidth, iTopLeftY, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                                GetSubFrameCoodinate(iTopLeftX + (int)dWidth, iTopLeftY + (int)dHeight, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (pn != null)
                {
                    pn.Dispose();
                    pn = null;
                }
                if(brs != null)
                {
                    brs.Dispose();
                    brs = null;
                }
                if(bmp != null)
                {
                    if(!bDecision)
                    {
                        bmp.Dispose();
                    }
                    bmp = null;
                }
                if(gryDraw != null)
                {
                    gryDraw.Dispose();
                    gryDraw = null;
                }
                GC.Collect();
            }
            return bmpRet;
        }

        /// <summary>
        /// Builds a box of side 2·w around a corner, where w is PIXEL_FRAME_CENTER divided by the
        /// zoom, rounded, and at least 1. Zoom 4 gives 2.5, rounded to 3, so the box is 6 × 6 from
        /// (x−3, y−3); zoom 30 gives 0.33, raised to 1.
        /// </summary>
        private void GetSubFrameCoodinate(int iCenterX, int iCenterY, float fScale, ref int retTopLeftX, ref int retTopLeftY, ref int retWidth, ref int retHeight)
        {
            int iWidth = (int) Math.Round((double)(PIXEL_FRAME_CENTER / fScale), 0, MidpointRounding.AwayFromZero);
            if(iWidth < 1)
            {
                iWidth = 1;
            }
            retTopLeftX = iCenterX - iWidth;
            retTopLeftY = iCenterY - iWidth;
            retWidth = iWidth * 2;
            retHeight = iWidth * 2;

            // Only the top-left corner is clamped into the back image and the size is not. A box
            // near the far edges extends past them and is clipped when drawn, while one near the
            // top or left edge is moved inward rather than cut.
            retTopLeftX = CheckFrameCoodinate(retTopLeftX, true);
            retTopLeftY = CheckFrameCoodinate(retTopLeftY, false);
        }

        /// <summary>
        /// Clamps one coordinate into 0 … size−1 of the back image, using the width when
        /// bHorizontal is set and the height otherwise.
        /// </summary>
        private int CheckFrameCoodinate(int iPosition, bool bHorizontal)
        {
            int iRetPos = iPosition;
            if(iRetPos < 0)
            {
                iRetPos = 0;
            }
            if(bHorizontal)
            {
                if(iRetPos > (this.BackWidth - 1))
                {
                    iRetPos = this.BackWidth - 1;
                }
            }
            else
            {
                if (iRetPos > (this.BackHeight - 1))
                {
                    iRetPos = this.BackHeight - 1;
                }
            }
            return iRetPos;
        }

        /// <summary>
        /// Draws a rectangle between the two corners into a copy of bmp, filling it, or with
        /// bReversal everything outside it, and then outlining it. In a preview the outline has
        /// alpha 250 and, below LIMIT_SUB_FLAME, corner boxes are added in COLOR_FRAME. The input
        /// is disposed unless bDecision is set.
        /// </summary>
        public Bitmap DrawSquare(Color clr, float fScale, Point pos1, Point pos2, bool bReversal, int iPattarn, bool bDecision, bool bErase, Bitmap bmp)
        {
            Bitmap bmpRet = new Bitmap(bmp);
            Pen pn = null;
            float fLineWidth = 2;
            SolidBrush brs = null;
            GraphicsPath gryDraw = null;

            Color clrUse = Color.Empty;
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (bErase)
                {
                    clrUse = COLOR_ERASE;
                }
                else
                {
                    clrUse = clr;
                }

                if (!pos1.Equals(pos2))
                {
                    // Normalized so the corners may come in any order: (50,80) and (10,20) give
                    // top-left (10,20) and size 40 × 60.
                    double dWidth = Math.Abs(pos2.X - pos1.X);
                    double dHeight = Math.Abs(pos2.Y - pos1.Y);
                    int iTopLeftX = pos1.X;
                    if (pos1.X > pos2.X)
                    {
                        iTopLeftX = pos2.X;
                    }
                    int iTopLeftY = pos1.Y;
                    if (pos1.Y > pos2.Y)
                    {
                        iTopLeftY = pos2.Y;
                    }

                    using (Graphics gr = Graphics.FromImage(bmpRet))
                    {
                        gryDraw = new GraphicsPath();
                        brs = new SolidBrush(clrUse);
                        float iWidth = fLineWidth / fScale;
                        if (iWidth < 1)
                        {
                            iWidth = 1;
                        }

                        // The full-bitmap rectangle plus the square, filled in the default
                        // alternate mode, paints only outside the square.
                        if (bReversal)
                        {
                            gryDraw.AddRectangle(new Rectangle(0, 0, bmpRet.Width, bmpRet.Height));
                        }
                        gryDraw.AddRectangle(new Rectangle(iTopLeftX, iTopLeftY, (int)dWidth, (int)dHeight));
                        gr.FillPath(brs, gryDraw);
                        if (bDecision)
                        {
                            pn = new Pen(clrUse);
                        }
                        else
                        {
                            pn = new Pen(Color.FromArgb(250, clrUse));
                        }
                        gr.DrawRectangle(pn, iTopLeftX, iTopLeftY, (int)dWidth, (int)dHeight);

                        // The outline pen is swapped for the guide pen only for the corner boxes,
                        // so the outline keeps the stroke color.
                        if (!bDecision)
                        {
                            if (fScale < LIMIT_SUB_FLAME)
                            {
                                int iFLX, iFTY, iFW, iFH;
                                iFLX = 0;
                                iFTY = 0;
                                iFW = 0;
                                iFH = 0;
                                //枠を追加
                                pn.Dispose();
                                pn = null;
                                pn = new Pen(COLOR_FRAME, iWidth);
                                GetSubFrameCoodinate(iTopLeftX, iTopLeftY, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                                GetSubFrameCoodinate(iTopLeftX, iTopLeftY + (int)dHeight, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                                GetSubFrameCoodinate(iTopLeftX + (int)dWidth, iTopLeftY, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                                GetSubFrameCoodinate(iTopLeftX + (int)dWidth, iTopLeftY + (int)dHeight, fScale, ref iFLX, ref iFTY, ref iFW, ref iFH);
                                gr.DrawRectangle(pn, iFLX, iFTY, iFW, iFH);
                            }
                        }
                    }
                }
                else
                {
                    // A zero-size square sets one pixel in the chosen color, the eraser color in
                    // eraser mode. pos1 must lie inside the bitmap.
                    bmpRet.SetPixel(pos1.X, pos1.Y, clrUse);
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (pn != null)
                {
                    pn.Dispose();
                    pn = null;
                }
                if (brs != null)
                {
                    brs.Dispose();
                    brs = null;
                }
                if(bmp != null)
                {
                    if(!bDecision)
                    {
                        bmp.Dispose();
                    }
                    bmp = null;
                }
                if(gryDraw != null)
                {
                    gryDraw.Dispose();
                    gryDraw = null;
                }
                GC.Collect();
            }
            return bmpRet;
        }

        /// <summary>
        /// 多角形を描画する
        /// </summary>
        /// <param name="clr"></param>
        /// <param name="arrPolygon"></param>
        /// <param name="bReversal"></param>
        /// <param name="iLayerNo"></param>
        /// <param name="iPattarn"></param>
        /// <param name="bDecision"></param>
        /// <param name="bErase"></param>
        public void DrawPolygon(Color clr, Point[] arrPolygon, bool bReversal, int iPattarn, int iLayerNo, bool bDecision, bool bErase)
        {
            // Fills and outlines a polygon on layer storage with the commit-or-preview steps.
            // Three or more points form the polygon, one or two points are set as single pixels at
            // alpha 250, and an empty array draws nothing, though the unchanged result is still
            // stored.
            Bitmap bmpDraw = null;
            Pen pn = null;
            SolidBrush brs = null;
            GraphicsPath gryDraw = null; ;
            Color clrUse = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (bDecision)
                {
                    switch (iLayerNo)
                    {
                        case 0:
                            break;
                        case 1:
                            bmpDraw = new Bitmap(m_bmpMainLayer1);
                            break;
                        case 2:
                            bmpDraw = new Bitmap(m_bmpMainLayer2);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if(m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                    bmpDraw = new Bitmap(this.BackWidth, this.BackHeight);
                }
                if (bErase)
                {
                    clrUse = COLOR_ERASE;
                }
                else
                {
                    clrUse = clr;
                }

                if (arrPolygon.Length > 0)
                {
                    if (arrPolygon.Length >= 3)
                    {
                        using (Graphics gr = Graphics.FromImage(bmpDraw))
                        {
                            // Winding fill makes a self-intersecting polygon fill solidly. With
                            // reversal, alternate fill is used so the polygon leaves a hole in the
                            // outer rectangle whichever way it winds.
                            gryDraw = new GraphicsPath(bReversal ? FillMode.Alternate : FillMode.Winding);
                            brs = new SolidBrush(clrUse);
                            if (bReversal)
                            {
                                Rectangle rct = new Rectangle(0, 0, bmpDraw.Width, bmpDraw.Height);
                                gryDraw.AddRectangle(rct);
                            }
                            gryDraw.AddPolygon(arrPolygon);
                            gr.FillPath(brs, gryDraw);

                            if (bDecision)
                            {
                                pn = new Pen(clrUse);
                            }
                            else
                            {
                                pn = new Pen(Color.FromArgb(250, clrUse));
                            }
                            gr.DrawPolygon(pn, arrPolygon);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < arrPolygon.Length; i++)
                        {
                            // SetPixel throws for a point outside the bitmap; this stops the loop,
                            // later points are not set, and the exception is caught into ErrMsg.
                            bmpDraw.SetPixel(arrPolygon[i].X, arrPolygon[i].Y, Color.FromArgb(250, clrUse));
                        }
                    }
                }
                bmpDraw.MakeTransparent(COLOR_ERASE);
                if (bDecision)
                {
                    if (iLayerNo == 1)
                    {
                        m_bmpMainLayer1.Dispose();
                        m_bmpMainLayer1 = new Bitmap(bmpDraw);
                    }
                    else if (iLayerNo == 2)
                    {
                        m_bmpMainLayer2.Dispose();
                        m_bmpMainLayer2 = new Bitmap(bmpDraw);
                    }
                    if (m_bmpMainDraw != null)
                    {
                        m_bmpMainDraw.Dispose();
                        m_bmpMainDraw = null;
                    }
                }
                else
                {
                    m_bmpMainDraw = new Bitmap(bmpDraw);
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (pn != null)
                {
                    pn.Dispose();
                    pn = null;
                }
                if (brs != null)
                {
                    brs.Dispose();
                    brs = null;
                }
                // The working bitmap is disposed in every case, because the layer or the preview
                // keeps a copy.
                if (bmpDraw != null)
                {
                    bmpDraw.Dispose();
                    bmpDraw = null;
                }
                if(gryDraw != null)
                {
                    gryDraw.Dispose();
                    gryDraw = null;
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// Bitmap variant of DrawPolygon with the same fill rules. It always disposes the input,
        /// whatever bDecision is.
        /// </summary>
        public Bitmap DrawPolygon(Color clr, Point[] arrPolygon, bool bReversal, int iPattarn, bool bDecision, bool bErase, Bitmap bmp)
        {
            Bitmap bmpRet = new Bitmap(bmp);
            Pen pn = null;
            SolidBrush brs = null;
            GraphicsPath gryDraw = null;
            Color clrUse = Color.Empty;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (bErase)
                {
                    clrUse = COLOR_ERASE;
                }
                else
                {
                    clrUse = clr;
                }

                if (arrPolygon.Length > 0)
                {
                    if (arrPolygon.Length >= 3)
                    {
                        using (Graphics gr = Graphics.FromImage(bmpRet))
                        {
                            gryDraw = new GraphicsPath(bReversal ? FillMode.Alternate : FillMode.Winding);
                            brs = new SolidBrush(clrUse);

                            if (bReversal)
                            {
                                gryDraw.AddRectangle(new Rectangle(0, 0, bmpRet.Width, bmpRet.Height));
                            }
                            gryDraw.AddPolygon(arrPolygon);
                            gr.FillPath(brs, gryDraw);

                            if (bDecision)
                            {
                                pn = new Pen(clrUse);
                            }
                            else
                            {
                                pn = new Pen(Color.FromArgb(250, clrUse));
                            }
                            gr.DrawPolygon(pn, arrPolygon);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < arrPolygon.Length; i++)
                        {
                            bmpRet.SetPixel(arrPolygon[i].X, arrPolygon[i].Y, Color.FromArgb(250, clrUse));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (pn != null)
                {
                    pn.Dispose();
                    pn = null;
                }
                if (brs != null)
                {
                    brs.Dispose();
                    brs = null;
                }
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                if(gryDraw != null)
                {
                    gryDraw.Dispose();
                    gryDraw = null;
                }
                GC.Collect();
            }
            return bmpRet;
        }

        /// <summary>
        /// Scales the whole base image, margins included, to the given size using the Graphics
        /// defaults; with no base image the result stays blank. The caller owns the bitmap.
        /// </summary>
        public Bitmap GetThumbnailOrgBitmap(int iWidth, int iHeight)
        {
            Bitmap bmpRet = new Bitmap(iWidth, iHeight);
            ErrMsg = "";
            ErrTrace = "";
            try
            {
                if (m_bmpMainOriginal != null)
                {
                    using (Graphics grOrg = Graphics.FromImage(bmpRet))
                    {
                        grOrg.DrawImage(m_bmpMainOriginal, 0, 0, iWidth, iHeight);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                ErrTrace = ex.StackTrace;
            }
            return bmpRet;
        }

        /// <summary>
        /// Fits the back image, margins included, into the box while keeping the aspect ratio and
        /// rounding the result: 1200 × 800 in 300 × 300 gives scales 0.25 and 0.375, so the size is
        /// 300 × 200.
        /// </summary>
        public void GetThumbnailSize(int iMaxWidth, int iMaxHeight, ref int iRetWidth, ref int iRetHeight)
        {
            iRetWidth = 0;
            iRetHeight = 0;

            double dbWkStX, dbWkStY;
            dbWkStX = 0;
            dbWkStY = 0;

            double dWidthScale = iMaxWidth / (double)this.BackWidth;
            dbWkStY = iMaxHeight / (double)this.BackHeight;

            double dMin = dWidthScale;
            if (dWidthScale > dbWkStY)
            {
                dMin = dbWkStY;
            }

            iRetWidth = (int)Math.Round(this.BackWidth * dMin, 0, MidpointRounding.AwayFromZero);
            iRetHeight = (int)Math.Round(this.BackHeight * dMin, 0, MidpointRounding.AwayFromZero);

            if (iRetWidth > iMaxWidth)
            {
                iRetWidth = iMaxWidth;
            }
            if (iRetHeight > iMaxHeight)
            {
                iRetHeight = iMaxHeight;
            }
        }

        /// <summary>
        /// Returns a preview of one layer: a 2-pixel checkerboard of dark and dim gray with layer 1
        /// or 2 stretched over the whole size. Other layer numbers give the checkerboard alone.
        /// </summary>
        public Bitmap GetThumbnailDrawBitmap(int iLayerNo, int iWidth, int iHeight)
        {
            Bitmap bmpRet = new Bitmap(iWidth, iHeight);
            ErrMsg = "";
            ErrTrace = "";
            using (Graphics gr = Graphics.FromImage(bmpRet))
            {
                try
                {
                    int iMeshSize = 2;
                    // Only whole 2-pixel cells are filled, so with an odd width or height the last
                    // column or row stays transparent; e.g. width 5 fills x 0 to 3 and leaves x 4
                    // transparent.
                    for (int i = 0; i < iHeight / iMeshSize; i++)
                    {
                        for (int j = 0; j < iWidth / iMeshSize; j++)
                        {
                            Color clr = Color.Empty;
                            // A cell is dark gray when its row and column parities match and dim
                            // gray otherwise, which gives the checkerboard.
                            if (j % 2 == 0)
                            {
                                if (i % 2 == 0)
                                {
                                    clr = Color.DarkGray;
                                }
                                else
                                {
                                    clr = Color.DimGray;
                                }
                            }
                            else
                            {
                                if (i % 2 == 0)
                                {
                                    clr = Color.DimGray;
                                }
                                else
                                {
                                    clr = Color.DarkGray;
                                }
                            }
                            SolidBrush brs = new SolidBrush(clr);
                            gr.FillRectangle(brs, j * iMeshSize, i * iMeshSize, iMeshSize, iMeshSize);
                            brs.Dispose();
                            brs = null;
                        }
                    }

                    // Layer 2 may be null; the exception DrawImage then raises is caught into
                    // ErrMsg, and the checkerboard alone is returned.
                    switch (iLayerNo)
                    {
                        case 1:
                            gr.DrawImage(m_bmpMainLayer1, 0, 0, iWidth, iHeight);
                            break;
                        case 2:
                            gr.DrawImage(m_bmpMainLayer2, 0, 0, iWidth, iHeight);
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception lgEx)
                {
                    ErrMsg = lgEx.Message;
                    ErrTrace = lgEx.StackTrace;
                }
            }

            return bmpRet;
        }

        #endregion

        /// <summary>
        /// Draws into a copy of bmp: a filled ellipse when bFill is set, otherwise an outline of
        /// the given pen width. The input is always disposed, so the caller must not use it
        /// afterwards.
        /// </summary>
        public Bitmap DrawCircle(Color clr, Point pos1, Point pos2, int iPenWidth, bool bFill, Bitmap bmp)
        {
            Bitmap bmpRet = new Bitmap(bmp);
            Pen pn = null;
            SolidBrush brs = null;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                using (Graphics gr = Graphics.FromImage(bmpRet))
                {
                    if (bFill)
                    {
                        brs = new SolidBrush(clr);
                        gr.FillEllipse(brs, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                    }
                    else
                    {
                        double dWidth = Math.Abs(pos2.X - pos1.X);
                        double dHeight = Math.Abs(pos2.Y - pos1.Y);
                        int iTopLeftX = pos1.X;
                        if (pos1.X > pos2.X)
                        {
                            iTopLeftX = pos2.X;
                        }
                        int iTopLeftY = pos1.Y;
                        if (pos1.Y > pos2.Y)
                        {
                            iTopLeftY = pos2.Y;
                        }

                        pn = new Pen(clr, iPenWidth);
                        gr.DrawEllipse(pn, pos1.X, pos1.Y, pos2.X - pos1.X, pos2.Y - pos1.Y);
                    }
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
            }
            finally
            {
                if (pn != null)
                {
                    pn.Dispose();
                    pn = null;
                }
                if (brs != null)
                {
                    brs.Dispose();
                    brs = null;
                }
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                GC.Collect();
            }
            return bmpRet;
        }

        /// <summary>
        /// Draws a cardinal spline through the points into a copy of bmp. A filled shape needs both
        /// bFill and bClose; bFill without bClose draws the open curve as a line, the same as with
        /// bFill off. The input is always disposed, and on an exception the copy is disposed too
        /// and null is returned.
        /// </summary>
        public Bitmap DrawCurve(Color clr, Point[] arrPoint, int iPenWidth, bool bClose, bool bFill, Bitmap bmp)
        {
            Bitmap bmpRet = new Bitmap(bmp);
            SolidBrush brs = null;
            Pen pen = null;
            GraphicsPath gp = null;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                using (Graphics gr = Graphics.FromImage(bmpRet))
                {
                    if (bFill)
                    {
                        if(bClose)
                        {
                            gp = new GraphicsPath();
                            gp.AddClosedCurve(arrPoint);
                            brs = new SolidBrush(clr);
                            gr.FillPath(brs, gp);
                        }
                        else
                        {
                            pen = new Pen(clr, iPenWidth);
                            gr.DrawCurve(pen, arrPoint);
                        }
                    }
                    else
                    {
                        pen = new Pen(clr, iPenWidth);
                        if(bClose)
                        {
                            gr.DrawClosedCurve(pen, arrPoint);
                        }
                        else
                        {
                            gr.DrawCurve(pen, arrPoint);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
                if (bmpRet != null)
                {
                    bmpRet.Dispose();
                    bmpRet = null;
                }
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                if (brs != null)
                {
                    brs.Dispose();
                    brs = null;
                }
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                if(gp != null)
                {
                    gp.Dispose();
                    gp = null;
                }
                GC.Collect();
            }
            return bmpRet;
        }

        /// <summary>
        /// Fills two closed curves as one path. Under the default alternate fill a point inside
        /// both curves stays empty, so an inner curve lying within the outer one gives a ring. The
        /// input is always disposed, and null is returned on an exception.
        /// </summary>
        public Bitmap DrawCurveArea(Color clr, Point[] arrInner, Point[] arrOuter, Bitmap bmp)
        {
            Bitmap bmpRet = new Bitmap(bmp);
            SolidBrush brs = null;
            GraphicsPath gp = null;

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                using (Graphics gr = Graphics.FromImage(bmpRet))
                {
                    gp = new GraphicsPath();
                    gp.AddClosedCurve(arrInner);
                    gp.AddClosedCurve(arrOuter);
                    brs = new SolidBrush(clr);
                    gr.FillPath(brs, gp);
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
                if (bmpRet != null)
                {
                    bmpRet.Dispose();
                    bmpRet = null;
                }
            }
            finally
            {
                if (brs != null)
                {
                    brs.Dispose();
                    brs = null;
                }
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                if (gp != null)
                {
                    gp.Dispose();
                    gp = null;
                }
                GC.Collect();
            }
            return bmpRet;
        }

        /// <summary>
        /// Sets single pixels into a copy of bmp and skips points outside the back size. The input
        /// is always disposed, and null is returned on an exception, e.g. when bmp is smaller than
        /// the back size.
        /// </summary>
        public Bitmap DrawDot(Color clr, Point[] posArr, Bitmap bmp)
        {
            Bitmap bmpRet = new Bitmap(bmp);

            ErrMsg = "";
            ErrTrace = "";
            try
            {
                for (int i = 0; i < posArr.Length; i++)
                {
                    // The bounds come from the back size, not from bmp, so only a back-size bmp
                    // keeps every in-range point inside it.
                    if (posArr[i].X >= 0 && posArr[i].Y >= 0 && posArr[i].X < this.BackWidth && posArr[i].Y < this.BackHeight)
                    {
                        bmpRet.SetPixel(posArr[i].X, posArr[i].Y, clr);
                    }
                }
            }
            catch (Exception ex)
            {
                this.ErrMsg = ex.Message;
                this.ErrTrace = ex.StackTrace;
                if (bmpRet != null)
                {
                    bmpRet.Dispose();
                    bmpRet = null;
                }
            }
            finally
            {
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                GC.Collect();
            }
            return bmpRet;
        }

        /// <summary>
        /// マスクマップの作成
        /// </summary>
        /// <param name="iEnabledLayer"></param>
        /// <returns></returns>
        public int[][] GetMaskData(int iEnabledLayer)
        {
            // Turns the enabled layers into a mask of the main area: 1 where the composite pixel
            // is exactly COLOR_MASK and 0 elsewhere, the reverse of the mask painting in
            // CreateBmpDraw.
            int[][] iMask;
            int x, y;
            iMask = new int[this.MainHeight][];
            Bitmap bmp;
            for (var i = 0; i < this.MainHeight; i++)
            {
                iMask[i] = new int[this.MainWidth];
            }
            bmp = null;
            // Bit 0x1 starts from layer 1 and draws layer 2 over it when 0x2 is also set, so a
            // layer-2 pixel covering gold clears that cell. Bit 0x2 alone reads layer 2, and no
            // bits give an all-zero mask.
            if ((iEnabledLayer & 0x1) > 0)
            {
                bmp = new Bitmap(m_bmpMainLayer1);
                if ((iEnabledLayer & 0x2) > 0)
                {
                    using (Graphics gr = Graphics.FromImage(bmp))
                    {
                        gr.DrawImage(m_bmpMainLayer2, 0, 0, m_bmpMainLayer2.Width, m_bmpMainLayer2.Height);
                    }
                }
            }
            else if ((iEnabledLayer & 0x2) > 0)
            {
                bmp = new Bitmap(m_bmpMainLayer2);
            }
            if (bmp != null)
            {
                BitmapPlus bp = new BitmapPlus(bmp);
                bool bMask;
                int iMask2;
                bp.BeginAccess();
                // Row 0 supplies the width, so a zero MainHeight with a layer enabled throws here.
                int iWk = iMask[0].Length;
                int wkMax = iMask.Length;
                for (y = 0; y < wkMax; y++)
                {
                    for (x = 0; x < iWk; x++)
                    {
                        // Back-image pixels are read at the margin offset, so mask cell [y][x]
                        // matches back pixel (x + margin, y + margin), the same mapping
                        // CreateBmpDraw uses.
                        bMask = GetMaskDataToBitmap(x + this.MarginWidth, y + this.MarginHeight, bp);
                        iMask2 = 0;
                        if (bMask)
                        {
                            iMask2 = 1;
                        }
                        iMask[y][x] = iMask2;
                    }
                }
                bp.EndAccess();
                bp = null;
            }
            if (bmp != null)
            {
                bmp.Dispose();
                bmp = null;
            }
            return iMask;
        }

        /// <summary>
        /// True only for an exact ARGB match with opaque gold; a blended or semi-transparent gold
        /// pixel counts as unmasked.
        /// </summary>
        private bool GetMaskDataToBitmap(int x, int y, BitmapPlus bmpPlus)
        {
            bool bRet = false;

            Color clrWk = bmpPlus.GetPixel(x, y);

            int iColor;
            iColor = clrWk.ToArgb();
            if(iColor.Equals(COLOR_MASK.ToArgb()))
            {
                bRet = true;
            }
            return bRet;
        }
    }
}
