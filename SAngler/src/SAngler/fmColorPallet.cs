/*
 * Runs a modal color-table editor: the constructor copies the shared table and its index list into
 * working lists, fills the grid, and edits touch only those copies until OK writes them back. The
 * current color lives in two linked fields, m_cMsCapRgb and m_cMsCapHsv. Choosing a row, dragging
 * on the hue strip or the saturation/value square, or leaving a numeric box updates one of them.
 * Each path then recomputes the other and redraws the markers, the sample swatch and the numeric
 * boxes. Add and Edit write the current color into the working table and rebuild the grid, which
 * marks in red every value that differs from the committed table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using SAngler.Properties;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class fmColorPallet : Form
    {
        //定数
        private const int FORM_WIDTH_FULL = 640;
        private const int FORM_WIDTH_SIMPLE = 240;
        /// <summary>
        /// Matches the 360-pixel width of pbxHue, so one pixel column stands for one degree of hue.
        /// </summary>
        private const int COLOR_MAX_HUE = 360;		//色相最大値
        private const int COLOR_MAX_SV = 256;		//彩度・明度最大値
		/// <summary>
		/// Shown in lblColorId until a row has been chosen.
		/// </summary>
		private const string DEF_STR = "---";
        //変数
        private Bitmap m_bmpOrgHue;					//オリジナル画像
        /// <summary>
        /// Unmarked saturation/value square for the current hue; CreateOrgSVBmp rebuilds it
        /// whenever the hue changes.
        /// </summary>
        private Bitmap m_bmpOrgSaturationValue;		//オリジナル画像
        private clsColorFunc CLS_COLORTABLE;
        /// <summary>
        /// Working copies of the table and of the row-to-slot index list; btnOk_Click copies them
        /// back into CLS_COLORTABLE, and Cancel drops them.
        /// </summary>
        private List<clsColorInfo> m_arrTempTable;
        private List<int> m_arrTempIndex;
        private clsLog CLS_LOG;
        private clsSetup CLS_SETUP;
        /// <summary>
        /// Stays true until Load ends, so selection changes made while the grid is first filled and
        /// the start row is selected are ignored by dgColorTable_SelectionChanged.
        /// </summary>
        private bool m_bInit = true;
        private bool m_bDebug;
        /// <summary>
        /// Row passed in by the caller; -1 means no start row. It is reselected after each grid
        /// rebuild, and lblColorId turns red when the chosen row differs from it.
        /// </summary>
        private int m_iDefIndex;
        /// <summary>
        /// Current color in RGB; each setter recomputes it from m_cMsCapHsv, except ntbRGB_Leave,
        /// which writes R, G and B straight into this object.
        /// </summary>
        private clsColorInfo m_cMsCapRgb = new clsColorInfo(255, 0, 0, 0);	// 触れた箇所のRGB値
        /// <summary>
        /// Current color in HSV, with H from 0 to 359 and S and V from 0 to 255; these values are
        /// also the marker coordinates on the two pictures.
        /// </summary>
        private clsHSV m_cMsCapHsv = new clsHSV(0, 0, 0);					// 触れた箇所のHSV値
        /// <summary>
        /// Drag flags for the hue strip and the SV square. Each picture's handlers return early
        /// while the other picture's flag is set, so only one drag is live at a time.
        /// </summary>
        private bool m_bMsCapHue;
        private bool m_bMsCapSV;
        private Point m_posLastMsPos;
        /// <summary>
        /// The form width is always FORM_WIDTH_FULL here, whatever bSimple holds. Init must run
        /// before Load, because Load relies on the event handlers and numeric ranges that Init sets
        /// up.
        /// </summary>
        public fmColorPallet(clsLog cLog, clsSetup cSet, clsColorFunc cColor, bool bSimple = true, int iSelect = -1, bool debug = false)
        {
            InitializeComponent();

            //初期化
            this.CLS_LOG = cLog;
            this.CLS_SETUP = cSet;
            CLS_COLORTABLE = cColor;
            // New lists are built, so Add and Edit change only the working copies and the shared
            // table is untouched until OK.
            m_arrTempTable = new List<clsColorInfo>(CLS_COLORTABLE.ColorTable);
            m_arrTempIndex = new List<int>(CLS_COLORTABLE.m_arrColorIndex);

            m_bDebug = debug;	//デバッグ
            m_iDefIndex = iSelect;

            int width = FORM_WIDTH_FULL;
            this.Width = width;
            this.StartPosition = FormStartPosition.CenterParent;

            Init();
            Load();
        }

        //================================================================================
        //イベント
        //================================================================================
		//クローズボタンを押した時
        private void fmColorPallet_FormClosed(object sender, FormClosedEventArgs e)
        {
            CLS_COLORTABLE = null;
            CLS_LOG = null;
            CLS_SETUP = null;
            m_arrTempIndex = null;
            m_arrTempTable = null;

            if (m_bmpOrgHue != null)
            {
                m_bmpOrgHue.Dispose();
                m_bmpOrgHue = null;
            }
            if (m_bmpOrgSaturationValue != null)
            {
                m_bmpOrgSaturationValue.Dispose();
                m_bmpOrgSaturationValue = null;
            }
            if (pbxColor.Image != null)
            {
                pbxColor.Image.Dispose();
                pbxColor.Image = null;
            }
            if (pbxHue.Image != null)
            {
                pbxHue.Image.Dispose();
                pbxHue.Image = null;
            }
            if (pbxSV.Image != null)
            {
                pbxSV.Image.Dispose();
                pbxSV.Image = null;
            }
            if (dgColorTable != null)
            {
                dgColorTable.Dispose();
            }
            GC.Collect();
        }

        //================================================================================
        //初期化
        //================================================================================
		//初期化
        private void Init()
        {
            //TABINDEX
            SetTabIndex();

            //NumericUpDown
            this.ntbParamAlpha.Minimum = 0;
            this.ntbParamAlpha.Maximum = 255;
            this.ntbParamAlpha.Increment = 1;
            this.ntbParamAlpha.DecimalPlaces = 0;
            this.ntbParamAlpha.Value = 0;

            this.ntbParamR.Minimum = 0;
            this.ntbParamR.Maximum = 255;
            this.ntbParamR.Increment = 1;
            this.ntbParamR.DecimalPlaces = 0;
            this.ntbParamR.Value = 0;

            this.ntbParamG.Minimum = 0;
            this.ntbParamG.Maximum = 255;
            this.ntbParamG.Increment = 1;
            this.ntbParamG.DecimalPlaces = 0;
            this.ntbParamG.Value = 0;

            this.ntbParamB.Minimum = 0;
            this.ntbParamB.Maximum = 255;
            this.ntbParamB.Increment = 1;
            this.ntbParamB.DecimalPlaces = 0;
            this.ntbParamB.Value = 0;

            this.ntbParamH.Minimum = 0;
            this.ntbParamH.Maximum = 359;
            this.ntbParamH.Increment = 1;
            this.ntbParamH.DecimalPlaces = 0;
            this.ntbParamH.Value = 0;

            this.ntbParamS.Minimum = 0;
            this.ntbParamS.Maximum = 255;
            this.ntbParamS.Increment = 1;
            this.ntbParamS.DecimalPlaces = 0;
            this.ntbParamS.Value = 0;

            this.ntbParamV.Minimum = 0;
            this.ntbParamV.Maximum = 255;
            this.ntbParamV.Increment = 1;
            this.ntbParamV.DecimalPlaces = 0;
            this.ntbParamV.Value = 0;

			//ラベル
			this.lblColorId.Text = DEF_STR;

            // Alpha cannot be typed; it comes only from the chosen table entry in ShowColorInfo.
            this.ntbParamAlpha.Enabled = false;

            //デバッグ情報
            lblHeadHue.Visible = m_bDebug;
            lblMsPosHue.Visible = m_bDebug;
            lblHeadSV.Visible = m_bDebug;
            lblMsPosSV.Visible = m_bDebug;

            InitEvent();
        }

        //イベント
        private void InitEvent()
        {
            //リスト
            dgColorTable.SelectionChanged += new EventHandler(dgColorTable_SelectionChanged);
            //ボタン
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnEdit.Click += new EventHandler(btnEdit_Click);
            btnAdd.Click += new EventHandler(btnAdd_Click);

            //テキストボックス
            this.ntbParamV.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbParamV.Leave += new System.EventHandler(this.ntbHSV_Leave);
            this.ntbParamS.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbParamS.Leave += new System.EventHandler(this.ntbHSV_Leave);
            this.ntbParamH.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbParamH.Leave += new System.EventHandler(this.ntbHSV_Leave);
            this.ntbParamAlpha.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbParamAlpha.Leave += new System.EventHandler(clsGuiUtil.ntb_Leave);
            this.ntbParamB.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbParamB.Leave += new System.EventHandler(this.ntbRGB_Leave);
            this.ntbParamG.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbParamG.Leave += new System.EventHandler(this.ntbRGB_Leave);
            this.ntbParamR.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbParamR.Leave += new System.EventHandler(this.ntbRGB_Leave);

            //画像
            pbxSV.MouseCaptureChanged += new EventHandler(pbxSV_MouseCaptureChanged);
            pbxSV.MouseDown += new MouseEventHandler(pbxSV_MouseDown);
            pbxSV.MouseEnter += new EventHandler(pbxSV_MouseEnter);
            pbxSV.MouseMove += new MouseEventHandler(pbxSV_MouseMove);
            pbxSV.MouseUp += new MouseEventHandler(pbxSV_MouseUp);
            pbxHue.MouseCaptureChanged += new EventHandler(pbxHue_MouseCaptureChanged);
            pbxHue.MouseDown += new MouseEventHandler(pbxHue_MouseDown);
            pbxHue.MouseEnter += new EventHandler(pbxHue_MouseEnter);
            pbxHue.MouseMove += new MouseEventHandler(pbxHue_MouseMove);
            pbxHue.MouseUp += new MouseEventHandler(pbxHue_MouseUp);

            // クローズ
            this.FormClosed += new FormClosedEventHandler(this.fmColorPallet_FormClosed);
        }

        //TABINDEX
        private void SetTabIndex()
        {
            // Tab order is counted per parent container, so numbering restarts at 0 for the edit
            // group and for each of the RGB and HSV groups.
            int i = 0;
            dgColorTable.TabIndex = i++;
            grpColorEdit.TabIndex = i++;
            btnCancel.TabIndex = i++;
            btnOk.TabIndex = i++;

            i = 0;
            grpRgb.TabIndex = i++;
            grpHsv.TabIndex = i++;
            btnEdit.TabIndex = i++;
            btnAdd.TabIndex = i++;

            i = 0;
            ntbParamAlpha.TabIndex = i++;
            ntbParamR.TabIndex = i++;
            ntbParamG.TabIndex = i++;
            ntbParamB.TabIndex = i++;

            i = 0;
            ntbParamH.TabIndex = i++;
            ntbParamS.TabIndex = i++;
            ntbParamV.TabIndex = i++;
        }

        //================================================================================
        //イベント
        //================================================================================
		//初期表示
        private void Load()
        {
            this.dgColorTable_Set();

            if (m_iDefIndex >= 0)
            {
                this.ShowColorInfo(m_iDefIndex);
                this.dgColorTable.Rows[m_iDefIndex].Selected = true;
                this.lblColorId.Text = m_iDefIndex.ToString("000");

                // The hue setter also rebuilds the SV square for the new hue, so it runs before
                // the SV setter, which only redraws the marker on the existing square.
                SetHueMousePosition(m_cMsCapHsv.H, 0);
                SetSVMousePosition(m_cMsCapHsv.V, m_cMsCapHsv.S);
            }
            m_bInit = false;
        }

        //================================================================================
        //アクセス処理
        //================================================================================
        #region ■アクセス処理
        //色情報取得
        private void ShowColorInfo(int iColorIdx)
        {
            // A grid row index is mapped through m_arrTempIndex to a slot in m_arrTempTable, so a
            // row and a table entry are linked only through this index list. A copy is taken, so
            // ntbRGB_Leave does not change the entry before Edit is pressed.
            clsColorInfo cCol = m_arrTempTable[m_arrTempIndex[iColorIdx]];
            // Alpha goes straight to its box; R, G, B and H, S, V are pushed to theirs by the two
            // SetValue helpers from the fields just set.
            this.m_cMsCapRgb = new clsColorInfo(cCol.Alpha, cCol.R, cCol.G, cCol.B);
            this.m_cMsCapHsv = CLS_COLORTABLE.convRgbToHsv(m_cMsCapRgb);

            ntbParamAlpha.Value = m_cMsCapRgb.Alpha;
            this.ntbRGB_SetValue();
            this.ntbHSV_SetValue();
        }

        //色相イメージ
        private void CreateOrgHueBmp()
        {
            // 画像初期化
            if (m_bmpOrgHue != null)
            {
                m_bmpOrgHue.Dispose();
                m_bmpOrgHue = null;
            }
            m_bmpOrgHue = new Bitmap(pbxHue.Width, pbxHue.Height);
            Graphics graphics = Graphics.FromImage(m_bmpOrgHue);

            //指定したグラデーションの設定でブラシを作る
            LinearGradientBrush lgBrush = new LinearGradientBrush(new Point(0, 0),new Point(COLOR_MAX_HUE, 0),Color.FromArgb(255, 255, 0, 0),Color.FromArgb(255, 255, 0, 0));
            ColorBlend blnd = new ColorBlend();
            blnd.Colors = new Color[] { Color.FromArgb(255,0,0),Color.Yellow,Color.Lime,Color.Cyan,Color.Blue ,Color.Magenta,Color.FromArgb(255,0,0)};
            blnd.Positions = new float[] { 0.0F,1F/6,2F/6,3F/6,4F/6,5F/6,1.0F };
            lgBrush.InterpolationColors = blnd;

            // Only a 23-pixel band starting at y=4 is filled; the rows above and below stay
            // transparent, while the marker line drawn later spans the full height.
            Rectangle rectBack = new Rectangle(0, 4, pbxHue.Width, 23);
            //上で作ったブラシを使って背景を塗りつぶす
            graphics.FillRectangle(lgBrush, rectBack);

            lgBrush.Dispose();
            lgBrush = null;
            graphics.Dispose();
            graphics = null;
        }

        //彩度明度
        private void CreateOrgSVBmp()
        {
            // 画像初期化
            if (m_bmpOrgSaturationValue != null)
            {
                m_bmpOrgSaturationValue.Dispose();
                m_bmpOrgSaturationValue = null;
            }
            m_bmpOrgSaturationValue = new Bitmap(pbxSV.Width, pbxSV.Height);
            //色相からRGB作成
            clsHSV calc = new clsHSV(m_cMsCapHsv.H, 255, 255);
            clsColorInfo c = CLS_COLORTABLE.convHsvtoRgb(calc);
            //色相から最大値ペア作成
            Graphics graphics = Graphics.FromImage(m_bmpOrgSaturationValue);

            //指定したグラデーションの設定でブラシを作る
            LinearGradientBrush lgBrush = new LinearGradientBrush(graphics.VisibleClipBounds, Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, c.R, c.G, c.B), LinearGradientMode.Vertical);
            //上で作ったブラシを使って背景を塗りつぶす
            graphics.FillRectangle(lgBrush, graphics.VisibleClipBounds);
            lgBrush.Dispose();
            lgBrush = null;

            // Second pass: opaque black on the left fading to transparent on the right darkens the
            // square toward V=0 at x=0.
            lgBrush = new LinearGradientBrush(graphics.VisibleClipBounds, Color.FromArgb(255, 0, 0, 0), Color.FromArgb(0, 0, 0, 0), LinearGradientMode.Horizontal);
            graphics.FillRectangle(lgBrush, graphics.VisibleClipBounds);

            lgBrush.Dispose();
            lgBrush = null;
            graphics.Dispose();
            graphics = null;
        }

		//選択色サンプル作成
        private void CreateColorSmpl()
        {
            if (this.pbxColor.Image != null)
            {
                pbxColor.Image.Dispose();
                pbxColor.Image = null;
            }
            clsColorInfo rgb = CLS_COLORTABLE.convHsvtoRgb(m_cMsCapHsv);
            //サンプル作成
            Bitmap b = new Bitmap(pbxColor.Width, pbxColor.Height);

            Graphics graphics = Graphics.FromImage(b);
            SolidBrush sBrush = new SolidBrush(Color.FromArgb(rgb.R, rgb.G, rgb.B));
            graphics.FillRectangle(sBrush, graphics.VisibleClipBounds);

            if (pbxColor.Image != null)
            {
                pbxColor.Image.Dispose();
                pbxColor.Image = null;
            }
            pbxColor.Image = b;
            sBrush.Dispose();
            sBrush = null;
            graphics.Dispose();
            graphics = null;
        }

        //色相イメージ選択マーク作成
        private void DrawHueSample()
        {
            // 表示する画像
            if (pbxHue.Image != null)
            {
                pbxHue.Image.Dispose();
                pbxHue.Image = null;
            }
            if (m_bmpOrgHue == null)
            {
                this.CreateOrgHueBmp();
            }

            Bitmap hueBmp = new Bitmap(m_bmpOrgHue);
            using (Graphics g = Graphics.FromImage(hueBmp))
            {
                //白太枠
                Pen p = new Pen(Color.White, 3f);
                g.DrawLine(p, m_cMsCapHsv.H, 0, m_cMsCapHsv.H, pbxHue.Height);
                //黒細枠
                p = new Pen(Color.Black, 1f);
                g.DrawLine(p, m_cMsCapHsv.H, 0, m_cMsCapHsv.H, pbxHue.Height);
                p.Dispose();
                p = null;
            }

            if (pbxHue.Image != null)
            {
                pbxHue.Image.Dispose();
                pbxHue.Image = null;
            }
            pbxHue.Image = hueBmp;
        }

        //彩度・明度イメージ選択マーク作成
        private void DrawSaturationValueSample()
        {
            // 表示する画像
            if (this.m_bmpOrgSaturationValue != null)
            {
                if (pbxSV.Image != null)
                {
                    pbxSV.Image.Dispose();
                    pbxSV.Image = null;
                }

                int cx = 0;
                int cy = 0;
                // The cursor image is drawn shifted up and left by 4 pixels, or by 6 at the top
                // value of 255. For example, V=255 and S=100 draw it at (249, 96).
                if (m_cMsCapHsv.V == 255)
                {
                    cy = m_cMsCapHsv.V - 6;
                }
                else
                {
                    cy = m_cMsCapHsv.V - 4;
                }

                if (m_cMsCapHsv.S == 255)
                {
                    cx = m_cMsCapHsv.S - 6;
                }
                else
                {
                    cx = m_cMsCapHsv.S - 4;
                }

                Bitmap pSVBmp = new Bitmap(m_bmpOrgSaturationValue);
                using (Graphics g = Graphics.FromImage(pSVBmp))
                {
                    // The point is (V offset, S offset), giving x from value and y from
                    // saturation, the same layout as CreateOrgSVBmp.
                    Point pt = new Point(cy, cx);
                    g.DrawImage(Resources.cur_color, pt);
                }
                if (pbxSV.Image != null)
                {
                    pbxSV.Image.Dispose();
                    pbxSV.Image = null;
                }
                pbxSV.Image = pSVBmp;
            }
        }
        #endregion ■アクセス処理

        //================================================================================
        //NumericUpDown情報処理
        //================================================================================
        #region ■NumericUpDown情報処理
        //ntbRgbイベント：RGBからHSVに反映
        private void ntbRgbInfo_ChangeColor()
        {
            int r = (int)ntbParamR.Value;
            int g = (int)ntbParamG.Value;
            int b = (int)ntbParamB.Value;
            clsColorInfo crgb = new clsColorInfo(255, r, g, b);
            clsHSV chsv = CLS_COLORTABLE.convRgbToHsv(crgb);
            ntbParamH.Value = chsv.H;
            ntbParamS.Value = chsv.S;
            ntbParamV.Value = chsv.V;
        }
        //ntbHsvイベント：HSVからRGBに反映
        private void ntbHsvInfo_ChangeColor()
        {
            int h = (int)ntbParamH.Value;
            int s = (int)ntbParamS.Value;
            int v = (int)ntbParamV.Value;
            clsHSV chsv = new clsHSV(h, s, v);
            clsColorInfo crgb = CLS_COLORTABLE.convHsvtoRgb(chsv);
            ntbParamAlpha.Value = crgb.Alpha;
            ntbParamR.Value = crgb.R;
            ntbParamG.Value = crgb.G;
            ntbParamB.Value = crgb.B;
        }
        //値変更イベント：RGB・HSVの相互反映
        private void ntbColorInfo_ChangedValue(object sender, EventArgs e)
        {
            if (m_bInit)
            {
                return;
            }

            switch (((System.Windows.Forms.NumericUpDown)sender).Name)
            {
                case "ntbParamA":
                case "ntbParamR":
                case "ntbParamG":
                case "ntbParamB":
                    this.ntbRgbInfo_ChangeColor();
                    break;
                case "ntbParamH":
                case "ntbParamS":
                case "ntbParamV":
                    this.ntbHsvInfo_ChangeColor();
                    break;
            }
        }

        #endregion ■NumericUpDown情報処理

        //================================================================================
        #region ■色テーブル情報処理
        //================================================================================
        //サンプル画像生成
        private Bitmap GetSampleBmp(int color)
        {
            Color c = Color.White;
            if (color != -1)
            {
                //クロスカーソルの背景色を決定
                clsColorInfo col = new clsColorInfo(255, 0,0,0);
                col = m_arrTempTable[m_arrTempIndex[color]];
                c = Color.FromArgb(col.Alpha, col.R, col.G, col.B);
            }
            return clsCommonUtil.getSampleBitmap(Color.White, c, 15, 10);
        }

        //色相画像マウスクリック取得
        private void SetHueMousePosition(int x,int y)
        {
			//座標調整
            if (x > COLOR_MAX_HUE - 1)
            {
                x = COLOR_MAX_HUE - 1;
            }
            else if (x < 0)
            {
                x = 0;
            }

            //座標更新
            m_posLastMsPos = new Point(x, y);
            // Only H is replaced; S and V stay, so the color keeps its saturation and value across
            // hue changes.
            m_cMsCapHsv.H = x;

            //RGB値再設定
            m_cMsCapRgb = CLS_COLORTABLE.convHsvtoRgb(m_cMsCapHsv);

			//デバッグ情報表示
            lblMsPosHue.Text = "[" + x.ToString() + ", " + y.ToString() + "]";
            //表示更新
            DrawHueSample();
            CreateOrgSVBmp();
            DrawSaturationValueSample();
            CreateColorSmpl();
            //結果表示
            ntbRGB_SetValue();
            ntbHSV_SetValue();
        }

		//彩度明度画像マウスクリック取得
        private void SetSVMousePosition(int x, int y)
        {
			//座標調整
            if (x > 255)
            {
                x = 255;
            }
            else if (x < 0)
            {
                x = 0;
            }
            if (y > 255)
            {
                y = 255;
            }
            else if (y < 0)
            {
                y = 0;
            }

            //座標更新
            m_posLastMsPos = new Point(x, y);
            m_cMsCapHsv.V = x;
            m_cMsCapHsv.S = y;

            //RGB値再設定
            m_cMsCapRgb = CLS_COLORTABLE.convHsvtoRgb(m_cMsCapHsv);

			//表示更新
            DrawSaturationValueSample();
            CreateColorSmpl();

			//デバッグ情報表示
            lblMsPosSV.Text = "[" + y.ToString() + ", " + x.ToString() + "]";
            //結果表示
            this.ntbRGB_SetValue();
            this.ntbHSV_SetValue();
        }
        #endregion ■色テーブル情報処理

        //================================================================================
        //色テーブル情報処理（GUIアクセス）
        //================================================================================
        #region ■色テーブル情報処理（GUIアクセス）
        //色テーブルリスト色更新
        private Color GetForeColorDGCellItem(int iValue,int iIndex,emDG_ColorTableInfo emCol)
        {
            Color c = Color.Black;
            if (iIndex < CLS_COLORTABLE.m_arrColorIndex.Length)
            {
                //値取得
                int cmp = 0;
                clsColorInfo col = CLS_COLORTABLE.ColorTable[CLS_COLORTABLE.m_arrColorIndex[iIndex]];
                switch (emCol)
                {
                    case emDG_ColorTableInfo.Id:
                        // For the ID column, the row number is compared with the committed slot
                        // index of that row.
                        cmp = CLS_COLORTABLE.m_arrColorIndex[iIndex];
                        break;
                    case emDG_ColorTableInfo.R:
                        cmp = col.R;
                        break;
                    case emDG_ColorTableInfo.G:
                        cmp = col.G;
                        break;
                    case emDG_ColorTableInfo.B:
                        cmp = col.B;
                        break;
                }
                //結果処理
                if (iValue != cmp)
                {
                    c = Color.Red;
                }
            }
            else
            {
                c = Color.Red;
            }
            return c;
        }

        //色テーブル登録処理
        private void btnOk_Click(object sender, EventArgs e)
        {
			//対象データの取得
            DialogResult resDlg = clsCommonUtil.showMsg("Regist color table data?", MessageBoxButtons.YesNo); ;
            if (resDlg != DialogResult.Yes)
            {
                return;
            }
            CLS_COLORTABLE.ColorTable = m_arrTempTable.ToArray();
            CLS_COLORTABLE.m_arrColorIndex = m_arrTempIndex.ToArray();
            if (dgColorTable.SelectedRows.Count > 0)
            {
                CLS_COLORTABLE.m_iSelectIndex = dgColorTable.SelectedRows[0].Index;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

		//キャンセル処理
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //色テーブル追加
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The new slot is the current table count, taken before the entry is appended; with 8
            // entries, the index 8 then points at the new color.
            m_arrTempIndex.Add(m_arrTempTable.Count);
            // A copy is stored, so later writes of R, G and B into the current object by
            // ntbRGB_Leave do not change the entry held in the table.
            clsColorInfo addCol = new clsColorInfo(m_cMsCapRgb.Alpha, m_cMsCapRgb.R, m_cMsCapRgb.G, m_cMsCapRgb.B);
            m_arrTempTable.Add(addCol);
            // After the rebuild, the start row is reselected rather than the new one, if the start
            // row exists.
            dgColorTable_Set();
            if (m_iDefIndex >= 0 && m_iDefIndex < dgColorTable.Rows.Count)
            {
                dgColorTable.Rows[m_iDefIndex].Selected = true;
            }
        }

        //色テーブル登録
        private void btnEdit_Click(object sender, EventArgs e)
        {
            //選択インデックスがない場合、処理を行わない
            if (dgColorTable.SelectedRows.Count == 0)
            {
                return;
            }

            //色テーブルの対象データの上書き
            int iRowIdx = dgColorTable.SelectedRows[0].Index;
            // The Before values are read back from the grid text. If a cell does not parse, its
            // value shows as 0 in the message.
            string sID = dgColorTable.Rows[iRowIdx].Cells[0].Value.ToString();
            int iR = 0, iG = 0, iB = 0;
            int.TryParse(dgColorTable.Rows[iRowIdx].Cells[3].Value.ToString(), out iR);
            int.TryParse(dgColorTable.Rows[iRowIdx].Cells[4].Value.ToString(), out iG);
            int.TryParse(dgColorTable.Rows[iRowIdx].Cells[5].Value.ToString(), out iB);
            string sMsg = "Change color table data?\r\n\r\n";
            sMsg += "[ID: " + sID + "]\r\n";
            sMsg += "Before: R=" + iR.ToString() + " G=" + iG.ToString() + " B=" + iB.ToString() + "\r\n";
            sMsg += "After: R=" + m_cMsCapRgb.R.ToString() + " G=" + m_cMsCapRgb.G.ToString() + " B=" + m_cMsCapRgb.B.ToString();
            DialogResult resDlg = clsCommonUtil.showMsg(sMsg, MessageBoxButtons.YesNo); ;
            if (resDlg != DialogResult.Yes)
            {
                return;
            }
            // The slot is found through the index list, and the old entry is replaced in place by
            // removing and inserting at the same position. Every other slot keeps its position, so
            // other rows' indices stay valid.
            int idx = m_arrTempIndex[iRowIdx];
            m_arrTempTable.RemoveAt(idx);
            m_arrTempTable.Insert(idx, new clsColorInfo(m_cMsCapRgb.Alpha, m_cMsCapRgb.R, m_cMsCapRgb.G, m_cMsCapRgb.B));
            //表示
            dgColorTable_Set();
            if (m_iDefIndex >= 0 && m_iDefIndex < dgColorTable.Rows.Count)
            {
                dgColorTable.Rows[m_iDefIndex].Selected = true;
            }
        }

		//リストの初期化
        private void dgColorTable_Clear()
        {
            // Walks backward so each RemoveAt leaves the lower row numbers still to visit
            // unchanged. Any exception for a row is swallowed and the loop goes on.
            if (dgColorTable.Rows.Count > 0)
            {
                for (int i = dgColorTable.Rows.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        dgColorTable_ColorImgDispose(i);
                        dgColorTable.Rows.RemoveAt(i);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

		//サンプルイメージの削除
        private void dgColorTable_ColorImgDispose(int iIdx)
        {
            // Column 2 holds the swatch bitmap made by GetSampleBmp; it is disposed before its row
            // is dropped.
            Bitmap bmp = (Bitmap)dgColorTable.Rows[iIdx].Cells[2].Value;
            if (bmp != null)
            {
                bmp.Dispose();
                bmp = null;
            }
            dgColorTable.Rows[iIdx].Cells[2].Value = null;
        }

		//リスト表示
        private void dgColorTable_Set()
        {
            clsGuiUtil.BeginUpdate(dgColorTable);
            this.dgColorTable_Clear();

            for (int i = 0; i < this.m_arrTempIndex.Count; i++)
            {
                clsColorInfo col = this.m_arrTempTable[this.m_arrTempIndex[i]];
                //新しい行を追加して０行目のセルに文字列を設定
                try
                {
                    dgColorTable.Rows.Add();
                }
                catch (Exception)
                {
                }
                dgColorTable.Rows[i].Cells[0].Style.ForeColor = this.GetForeColorDGCellItem(i, i, emDG_ColorTableInfo.Id);
                dgColorTable.Rows[i].Cells[0].Value = i.ToString("000");
                dgColorTable.Rows[i].Cells[1].Value = i.ToString();
                dgColorTable.Rows[i].Cells[2].Value = this.GetSampleBmp(i);
                dgColorTable.Rows[i].Cells[3].Style.ForeColor = this.GetForeColorDGCellItem(col.R, i, emDG_ColorTableInfo.R);
                dgColorTable.Rows[i].Cells[3].Value = col.R.ToString();
                dgColorTable.Rows[i].Cells[4].Style.ForeColor = this.GetForeColorDGCellItem(col.G, i, emDG_ColorTableInfo.G);
                dgColorTable.Rows[i].Cells[4].Value = col.G.ToString();
                dgColorTable.Rows[i].Cells[5].Style.ForeColor = this.GetForeColorDGCellItem(col.B, i, emDG_ColorTableInfo.B);
                dgColorTable.Rows[i].Cells[5].Value = col.B.ToString();
            }

            clsGuiUtil.dgv_ClearSelection(dgColorTable);
            clsGuiUtil.EndUpdate(dgColorTable);
        }

        //DataGridViewの選択が変化したときの処理
        private void dgColorTable_SelectionChanged(object sender, EventArgs e)
        {
            if (dgColorTable.SelectedRows.Count == 0)
            {
                return;
            }
            if (m_bInit)
            {
                return;
            }

            int iID = 0;
            int iRowIdx = this.dgColorTable.SelectedRows[0].Index;
            if (int.TryParse(dgColorTable.Rows[iRowIdx].Cells[1].Value.ToString(), out iID))
            {
                Color c = SystemColors.WindowText;
                // Red marks a row other than the one the form was opened with.
                if (m_iDefIndex != iID)
                {
                    c = Color.Red;
                }
                this.lblColorId.ForeColor = c;
                this.lblColorId.Text = iID.ToString("000");
                this.ShowColorInfo(iID);

                // Calling the hue setter first rebuilds the SV square for the new hue before the
                // SV marker is redrawn.
                this.SetHueMousePosition(m_cMsCapHsv.H, 0);
                this.SetSVMousePosition(m_cMsCapHsv.V, m_cMsCapHsv.S);
            }
        }
        #endregion ■色テーブル情報処理（GUIアクセス）

        //================================================================================
        //結果Text処理
        //================================================================================
        private void ntbHSV_Leave(object sender, EventArgs e)
        {
            clsGuiUtil.ntb_Leave(sender, e);

            m_cMsCapHsv.H = (int)ntbParamH.Value;
            m_cMsCapHsv.S = (int)ntbParamS.Value;
            m_cMsCapHsv.V = (int)ntbParamV.Value;

            m_cMsCapRgb = CLS_COLORTABLE.convHsvtoRgb(m_cMsCapHsv);
            this.ntbRGB_SetValue();
            this.SetHueMousePosition(m_cMsCapHsv.H, 0);
            this.SetSVMousePosition(m_cMsCapHsv.V, m_cMsCapHsv.S);
        }

        //結果Text処理
        private void ntbHSV_SetValue()
        {
            ntbParamH.Value = m_cMsCapHsv.H;
            ntbParamS.Value = m_cMsCapHsv.S;
            ntbParamV.Value = m_cMsCapHsv.V;
        }

        //結果Text処理
        private void ntbRGB_SetValue()
        {
            ntbParamR.Value = m_cMsCapRgb.R;
            ntbParamG.Value = m_cMsCapRgb.G;
            ntbParamB.Value = m_cMsCapRgb.B;
        }

        //結果Text処理
        private void ntbRGB_Leave(object sender, EventArgs e)
        {
            clsGuiUtil.ntb_Leave(sender, e);

            m_cMsCapRgb.R = (int)ntbParamR.Value;
            m_cMsCapRgb.G = (int)ntbParamG.Value;
            m_cMsCapRgb.B = (int)ntbParamB.Value;

            m_cMsCapHsv = CLS_COLORTABLE.convRgbToHsv(m_cMsCapRgb);
            this.ntbHSV_SetValue();
            this.SetHueMousePosition(m_cMsCapHsv.H, 0);
            this.SetSVMousePosition(m_cMsCapHsv.V, m_cMsCapHsv.S);
        }

        #region ■イベント
        //マウスダウン for Hue
        private void pbxHue_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_bMsCapSV)
            {
                return;
            }
            if (m_bMsCapHue)
            {
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
			this.SetHueMousePosition(e.X,e.Y);
            m_bMsCapHue = true;
        }

		//マウスキャプチャ状態変更
        private void pbxHue_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (m_bMsCapSV)
            {
                return;
            }
            //キャプチャを解除されたときにフラグを落とす
            if (!this.Capture)
            {
                if (m_bMsCapHue)
                {
                    m_bMsCapHue = false;
                }
            }
        }

		//マウスが表示内に侵入
        private void pbxHue_MouseEnter(object sender, EventArgs e)
        {
            if (m_bMsCapSV)
            {
                return;
            }
            this.pbxHue.Focus();
        }

		//マウスムーブ
        private void pbxHue_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bMsCapSV)
            {
                return;
            }
            if (m_bMsCapHue)
            {
				this.SetHueMousePosition(e.X,e.Y);
            }
        }

		//マウスアップ
        private void pbxHue_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_bMsCapSV)
            {
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            m_bMsCapHue = false;
        }

		//彩度明度
		//マウスキャプチャ状態変更
        private void pbxSV_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (m_bMsCapHue)
            {
                return;
            }
            //キャプチャを解除されたときにフラグを落とす
            if (!this.Capture)
            {
                if (m_bMsCapSV)
                {
                    m_bMsCapSV = false;
                }
            }
        }

		//マウスダウン
        private void pbxSV_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_bMsCapHue)
            {
                return;
            }
            if (m_bMsCapSV)
            {
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
			this.SetSVMousePosition(e.X,e.Y);
            m_bMsCapSV = true;
        }

		//マウスが表示内に侵入
        private void pbxSV_MouseEnter(object sender, EventArgs e)
        {
            if (m_bMsCapHue)
            {
                return;
            }
            this.pbxSV.Focus();
        }

		//マウスムーブ
        private void pbxSV_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bMsCapHue)
            {
                return;
            }
            if (m_bMsCapSV)
            {
				this.SetSVMousePosition(e.X,e.Y);
            }
        }

		//マウスアップ
        private void pbxSV_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_bMsCapHue)
            {
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            m_bMsCapSV = false;
        }
        #endregion ■イベント
    }
}
