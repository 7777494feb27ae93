/*
 * Displays one loaded image in a pannable, zoomable main picture box with a thumbnail, and plots
 * intensity profiles for the row and column picked by two track bars. Init must run once after
 * construction. SetImgData then stores the image objects, allocates a processing mask, renders the
 * base bitmap into a clsImageFunc, works out the minimum zoom, and calls LoadImage, InitControl,
 * InitChart and DrawInfo in that order. The clsImageFunc held in m_cPictImage is the shared view
 * state: its matrix, scale and start positions drive every redraw, coordinate conversion and chart
 * range. Mouse handlers on both picture boxes share the last mouse position and two capture flags,
 * so only one box pans at a time. A brightness panel, opened with a timer-driven animation, edits
 * values that are remembered in PREVIOUS_BRIGHT and applied when the image is redrawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclPictBox : UserControl
    {
        #region event define
        /// <summary>
        /// Raised by RaiseInputEvent, which passes EventArgs.Empty and whatever sender it was
        /// given.
        /// </summary>
        public delegate void InputEventHandler(object sender, EventArgs e);
        public event InputEventHandler InputEvent;
        /// <summary>
        /// Raised by RaiseImageEvent in the same way as InputEvent: the sender given to that
        /// method, with EventArgs.Empty.
        /// </summary>
        public delegate void ImageEventHandler(object sender, EventArgs e);
        public event ImageEventHandler ImageEvent;
       #endregion event define

        #region define
        const long PILATUS_MAX_VAL = 1048576;
        
        /// <summary>
        /// Used only to centre the busy panel over the main picture box in Init; drawing, scaling
        /// and charts read pbxMain.Width and pbxMain.Height instead.
        /// </summary>
        const int PBX_MAIN_WIDTH = 370;//pictureBoxのサイズを設置しているため固定値
        const int PBX_MAIN_HEIGHT = 370;//pictureBoxのサイズを設置しているため固定値
        /// <summary>
        /// Thumbnail width passed to clsImageFunc when a view is built; the thumbnail box is then
        /// resized to whatever ThumbWidth and ThumbHeight that object reports.
        /// </summary>
        const int PBX_THUMB_WIDTH = 150;
        const int PBX_THUMB_HEIGHT = 100;
        const int BITMAP_MAX = 10782;

        /// <summary>
        /// Width the control gives itself in the constructor; InitControl also right-aligns the
        /// thumbnail against it.
        /// </summary>
        const int MINE_WIDTH = 635;  //2013/09/26
        const int TOOL_LOW_1 = 24;
        const int TOOL_LOW_2 = 46;

        /// <summary>
        /// Placeholder written into every information label by Init, and shown again by the
        /// intensity and centre labels when they are asked for their default text.
        /// </summary>
        const string DEF_STR = "---";
        /// <summary>
        /// Upper zoom limit in percent. The wheel handlers cap the scale factor at 40, which is the
        /// same 4000 %.
        /// </summary>
        const int PBX_MAIN_MAX_SCALE = 4000;
        /// <summary>
        /// Not a constant because SetMainScaleMin recomputes it for each image. It starts at 0, so
        /// the scale controls accept any value until an image is loaded.
        /// </summary>
        int PBX_MAIN_MIN_SCALE = 0;
        #endregion define

        #region function
        /// <summary>
        /// Jagged array indexed [row][column] with the first image's height and width. Nonzero
        /// cells mark processed pixels; it is passed as the mask to MakeBitmap and clsImageFunc,
        /// and merged into the setup mask by GetMaskData.
        /// </summary>
        public int[][] IMG_PROCESS_ARR;
        /// <summary>
        /// When true, MakeBaseBitmap passes PROCESS_COLOR to MakeBitmap; when false it passes
        /// Color.Empty.
        /// </summary>
        public bool FLG_PROCESS;
        public Color PROCESS_COLOR = Color.Empty;
        /// <summary>
        /// Has to be set before Init, because Init reads m_bDebug once to decide whether the
        /// top-left, trackbar, area and scale-centre labels are visible.
        /// </summary>
        public bool Debug
        {
            set { m_bDebug = value; }
        }
        #endregion function

        /// <summary>
        /// Survey points drawn as dots by DrawRefineAreaCurve. It starts null, and each edit method
        /// replaces it with a new array instead of changing the current one in place.
        /// </summary>
        stDebugSurveyPoint[] m_arrSurveyCircle;
        /// <summary>
        /// When true, DrawImg adds the prediction-ring overlay and DrawImage enables layer 1 of the
        /// view so that overlay is composed.
        /// </summary>
        public bool RangeRingFlg
        {
            get { return m_bRangeRingFlg; }
            set { m_bRangeRingFlg = value; }
        }
        /// <summary>
        /// DrawRefineAreaCurve draws the survey points only while this is true and the array holds
        /// at least one point.
        /// </summary>
        public bool SurveyCircleFlg
        {
            get { return m_bSurveyCircleFlg; }
            set { m_bSurveyCircleFlg = value; }
        }
        Color CLR_SURVEYPOINT = Color.DeepSkyBlue;
        public bool TOOL_VIEW_FLG = false;
        public bool TOOL_VIEW_MOUSE_ON = false;

        const int PANEL_BRIGHT_WIDTH = 360;
        const int PANEL_BRIGHT_HEIGHT = 90;
        const int PANEL_OPENCLOSE_ANIMATION_SEC = 100;
        const int PANEL_OPENCLOSE_ANIMATION_NUM = 5;
        /// <summary>
        /// Target state of the brightness panel. It is flipped at the start of the animation, not
        /// at its end.
        /// </summary>
        bool m_bBrightOpen = false;
        /// <summary>
        /// -1 means no animation is running; btnBright_Click ignores clicks while the counter holds
        /// any other value.
        /// </summary>
        int m_iOpenCloseAnimationNow = -1;

        /// <summary>
        /// Display object that holds the image data, brightness parameters and the processed
        /// bitmap. SetImgData assigns it, and most methods dereference it without a null check, so
        /// SetImgData must have run first.
        /// </summary>
        public clsShowImg PBX_MAIN;
        /// <summary>
        /// Only read by SetActualPosition, which takes the intensity under the cursor from its
        /// first image object.
        /// </summary>
        clsImgAggr CLS_IMG_DATA;
        /// <summary>
        /// Owning form; Init and InitStringColor take background and text colours from it.
        /// </summary>
        fmMain FORM_MAIN;
        public long CHART_VALUE_MAX;
        public long CHART_VALUE_MIN;
        /// <summary>
        /// Data range of the latest row profile. It stays NaN until GetChartSeriesHorizontal fills
        /// it, and DrawGraph uses it as the Y axis range of the horizontal chart.
        /// </summary>
        clsDblRange m_cHorizontalMaxMin = new clsDblRange(double.NaN, double.NaN);
        /// <summary>
        /// Data range of the latest column profile, filled by GetChartSeriesVertical and used for
        /// the vertical chart's value axis.
        /// </summary>
        clsDblRange m_cVerticalMaxMin = new clsDblRange(double.NaN, double.NaN);
        bool m_bDebug = false;
        /// <summary>
        /// btnScale_Click toggles between 0 and 1, the cancel and draw handlers reset it to 0, and
        /// DrawBox picks Aqua for 1 and Gold for 3.
        /// </summary>
        public int ACTION_FLG;  //0:無効, 1:拡大処理 2:フッタインフォ設置 3:除外処理
        public int ACTION_MODE; //同上
        
        /// <summary>
        /// Back colours that ShowBright gives the toolbar buttons when the brightness panel ends
        /// open or closed.
        /// </summary>
        Color BTN_ACTIVE = Color.Tomato;
        Color BTN_PASSIVE = Color.Transparent;
        /// <summary>
        /// Read only by SetPrevScaleInfo, which copies the positive fields onto a display object.
        /// </summary>
        public cScaleInfo PREVIOUS_SCALE = new cScaleInfo();
        /// <summary>
        /// Written by SetPrevCtrlParam when Draw is pressed. SetPrevBrightInfo treats zero or
        /// negative numbers as unset, while SetInit copies every field as it is.
        /// </summary>
        public cBrightInfo PREVIOUS_BRIGHT = new cBrightInfo();
        public Point MOUSE_POS;
        /// <summary>
        /// Point marked with a red cross on each base bitmap. SetImgData adopts a new centre only
        /// while this is still (0,0), and Init resets it to that value.
        /// </summary>
        PointF CENTER;
        public Point ACTION_POS;
        /// <summary>
        /// Box position and size in display coordinates that DrawBox converts to image coordinates;
        /// ShowBright resets both to zero.
        /// </summary>
        public Point pSetPos;
        public Point pSetOffset;

        /// <summary>
        /// SetRangeRingInfo appends to this list and DrawRefineAreaCurve draws every entry.
        /// </summary>
        public List<cRangeRingInfo> ARR_RANGERING = new List<cRangeRingInfo>();
        /// <summary>
        /// Transform copied from the old view in SetImage, so a rebuilt view keeps the user's pan
        /// and zoom. InitControl clears it afterwards, and only enables the panels and charts when
        /// it was already null.
        /// </summary>
        private Matrix PREVIOUS_MATRIX;
        bool m_bRangeRingFlg = false;
        bool m_bSurveyCircleFlg = false;

        /// <summary>
        /// View state for both picture boxes. It stays null until the first SetImage, which is why
        /// every mouse handler checks it first.
        /// </summary>
        clsImageFunc m_cPictImage = null;
        #region pictureBox説明
        /*
         * ･Main
         *   最大3600×3600の画像を370×370で表示する。
         *   最大(100%)で400×400で表示されるので、30×30ピクセル分の情報は切り捨てられる。
         * ･Thumb
         *  Mainに表示されているエリアを示す枠線が入っている。
         * */
        #endregion pictureBox説明
        bool m_bReversal = false;
        /// <summary>
        /// Last mouse position in main-box coordinates. Drags move the picture by the difference
        /// from it; thumbnail drags store main-scale coordinates here too.
        /// </summary>
        Point m_posMainLastMsPos;
        /// <summary>
        /// True while the left button drags in the main box. The thumbnail handlers return early
        /// while it is set, and the main handlers do the same for m_bMsCapSub, so only one box pans
        /// at a time.
        /// </summary>
        bool m_bMsCapMain = false;
        bool m_bMsCapSub = false;

        /// <summary>
        /// The form must be an fmMain, or the cast throws InvalidCastException. Init has to be
        /// called separately before the control is used.
        /// </summary>
        public uclPictBox(Form frm)
        {
            InitializeComponent();
            ACTION_FLG = 0;
            ACTION_MODE = 0;
            this.Width = MINE_WIDTH;
            this.FORM_MAIN = (fmMain)frm;
        }

        ~uclPictBox()
        {
            PBX_MAIN = null;
            CLS_IMG_DATA = null;
            if (m_cPictImage != null)
            {
                this.m_cPictImage.Dispose();
                this.m_cPictImage = null;
            }
            if (pbxMain.Image != null)
            {
                pbxMain.Image.Dispose();
                pbxMain.Image = null;
            }
            if (pbxThumb.Image != null)
            {
                pbxThumb.Image.Dispose();
                pbxThumb.Image = null;
            }
            FORM_MAIN = null;
        }

        private void SetControl_ZOrder()
        {
            pnlScale.BringToFront();
            pnlMain.BringToFront();
            grpImgInfo.BringToFront();
            pnlTool.BringToFront();
            pnlBright.BringToFront();
            pnlDummy.BringToFront();
            pnlAction.BringToFront();
        }

        /// <summary>
        /// Tab order is per parent container, so the counter restarts at 0 for each group: toolbar,
        /// brightness panel fields, scale controls, track bars.
        /// </summary>
        private void SetControl_TabIndex()
        {
            int idx = 0;

            pnlTool.TabIndex = idx++;
            pnlBright.TabIndex = idx++;
            
            pnlScale.TabIndex = idx++;
            pnlPbx.TabIndex = idx++;

            idx = 0;
            btnBright.TabIndex = idx++;
            
            btnReset.TabIndex = idx++;
            
            idx = 0;
            ntbB_High.TabIndex = idx++;
            ntbB_Low.TabIndex = idx++;
            ntbB_Ave.TabIndex = idx++;
            ntbB_Bright.TabIndex = idx++;
            ckbReversal.TabIndex = idx++;

            btnB_Reset.TabIndex = idx++;
            btnB_Draw.TabIndex = idx++;
            btnB_Cancel.TabIndex = idx++;

            idx = 0;
            tbScale.TabIndex = idx++;
            ntbScale.TabIndex = idx++;
           
            idx = 0;
            trbHorizontal.TabIndex = idx++;
            trbVertical.TabIndex = idx++;
        }

        /// <summary>
        /// The null check avoids a NullReferenceException when nobody has subscribed.
        /// </summary>
        protected virtual void RaiseInputEvent(object sender)
        {
            if (InputEvent != null)
            {
                EventArgs e = EventArgs.Empty;
                InputEvent(sender, e);
            }
        }

        protected virtual void RaiseImageEvent(object sender)
        {
            if (ImageEvent != null)
            {
                EventArgs e = EventArgs.Empty;
                ImageEvent(sender, e);
            }
        }
        /// <summary>
        /// Run once after construction and before SetImgData. It resets every label, sets numeric
        /// ranges, disables image controls until data arrives, positions the panels and subscribes
        /// all handlers through InitEvent; a second call would subscribe each handler again.
        /// </summary>
        public void Init()
        {
          
            this.SetControl_ZOrder();
            this.SetControl_TabIndex();

            // Cleared so that the next SetImgData adopts the centre it is given.
            CENTER = new PointF();

            InitStringColor();

            lblImgFile.Text = DEF_STR;
            lblPos.Text = "[X=" + DEF_STR + ", Y=" + DEF_STR + "]";
            lblIntensity_SetText(0, true);
            lblScale.Text = DEF_STR + " %";

            lblCenter_SetValue(true);
            lblImgSize.Text = DEF_STR;
            lblOffset.Text = DEF_STR;
            lblDataByte.Text = DEF_STR;
            lblHoriArea.Text = DEF_STR;
            lblVertArea.Text = DEF_STR;
            lblTopLeft.Text = DEF_STR;
            lblScaleCenter.Text = DEF_STR;
            lblVertValue.Text = DEF_STR;
            lblHoriValue.Text = DEF_STR;

            // デバックモード時のみ表示
            lblHeaderTopLeft.Visible = m_bDebug;
            lblTopLeft.Visible = m_bDebug;
            lblHeaderHori.Visible = m_bDebug;
            lblHoriValue.Visible = m_bDebug;
            lblHeaderVert.Visible = m_bDebug;
            lblVertValue.Visible = m_bDebug;
            lblHeaderVertArea.Visible = m_bDebug;
            lblVertArea.Visible = m_bDebug;
            lblHeaderHoriArea.Visible = m_bDebug;
            lblHoriArea.Visible = m_bDebug;
            lblHeaderScaleCenter.Visible = m_bDebug;
            lblScaleCenter.Visible = m_bDebug;

            // With no image loaded the minimum is still 0. InitControl applies the per-image
            // minimum computed by SetMainScaleMin later.
            ntbScale.Minimum = PBX_MAIN_MIN_SCALE;
            ntbScale.Maximum = PBX_MAIN_MAX_SCALE;
            ntbScale.DecimalPlaces = 0;
            ntbScale.Increment = 1;
            ntbScale.Value = 0;
            tbScale.Minimum = PBX_MAIN_MIN_SCALE;
            tbScale.Maximum = PBX_MAIN_MAX_SCALE;
            tbScale.Value = 0;
            pnlScale.Enabled = false;
            trbHorizontal.Enabled = false;
            trbVertical.Enabled = false;

            // Open to the full long range so that the max, min and average of any image can be
            // assigned without the NumericUpDown throwing; the brightness percentage is kept
            // non-negative.
            ntbB_High.Maximum = long.MaxValue;
            ntbB_High.Minimum = long.MinValue;
            ntbB_Low.Maximum = long.MaxValue;
            ntbB_Low.Minimum = long.MinValue;
            ntbB_Ave.Maximum = long.MaxValue;
            ntbB_Ave.Minimum = long.MinValue;
            ntbB_Bright.Maximum = long.MaxValue;
            ntbB_Bright.Minimum = 0;

            //120629 背景をプロパティの値で色付く
            this.pbxMain.BackColor = this.FORM_MAIN.COLOR_IMG_BACK;
            // Both picture boxes take the form's image background colour, which DrawImage also
            // uses as the fill colour.
            this.pbxThumb.BackColor = this.FORM_MAIN.COLOR_IMG_BACK;
   
            // Image interaction and the scale and reset buttons stay off until SetImgData enables
            // them.
            pbxMain.Enabled = false;
            pbxThumb.Enabled = false;
            btnScale.Enabled = false;
            btnScale.Visible = false;
            btnReset.Enabled = false;
            chtVertical.Visible = false;
            chtHorizontal.Visible = false;

            // Tooltip delays are in milliseconds: one second before showing, ten seconds before
            // hiding.
            ttip_btn.InitialDelay = 1000;
            ttip_btn.ReshowDelay = 1000;
            ttip_btn.AutoPopDelay = 10000;
            ttip_btn.ShowAlways = true;
            ttip_btn.SetToolTip(btnBright, "Bright");

            // Track bar ranges are in main-box pixels. The vertical bar counts from the bottom, so
            // starting it at Maximum selects the top row: with a height of 370, value 370 maps to
            // y = 370 - 370 = 0.
            trbHorizontal.Maximum = pbxMain.Width;
            trbHorizontal.Minimum = 0;
            trbHorizontal.Value = 0;
            trbVertical.Maximum = pbxMain.Height;
            trbVertical.Minimum = 0;
            trbVertical.Value = trbVertical.Maximum;

            trbHorizontal.Width = pbxMain.Width + 12;
            trbVertical.Height = pbxMain.Height + 12;

            pnlMain.Top = 0; //2013/09/26
            pnlMain.Left = 0; //2013/09/26

            pnlTool.Left = 0;
            pnlTool.Top = 0;
            pnlTool.Enabled = false;

            pnlBright.Left = 0;
            pnlBright.Top = TOOL_LOW_1;
            pnlBright.Visible = false;
            pnlBright.Enabled = false;
            btnBright.BackColor = SystemColors.Control;
            pnlDummy.Left = pnlBright.Left;
            pnlDummy.Top = pnlBright.Top;
            pnlDummy.Width = 1;
            pnlDummy.Height = 1;
            pnlDummy.Visible = false;

            // Centres the busy panel over the picture. With a 247x55 panel: left = pnlPbx.Left +
            // pbxMain.Left + (370 - 247) / 2, which adds 61 in integer division, and top adds (370
            // - 55) / 2 = 157.
            pnlAction.Left = pnlPbx.Left + pbxMain.Left + ((PBX_MAIN_WIDTH - pnlAction.Width) / 2);
            pnlAction.Top = pnlPbx.Top + pbxMain.Top + ((PBX_MAIN_HEIGHT - pnlAction.Height) / 2);
            pnlAction.Visible = false;
            InitEvent();
        }

        /// <summary>
        /// Replaces the designer's MediumBlue on each value label with the form's setting-string
        /// colour.
        /// </summary>
        private void InitStringColor()
        {
            lblImgFile.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblImgSize.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;  
            lblOffset.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblDataByte.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblHoriArea.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblVertArea.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblScaleCenter.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblCenter.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblVertValue.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;  
            lblHoriValue.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblTopLeft.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblPos.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblIntensity.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            lblScale.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
        }

        /// <summary>
        /// Handlers are wired here instead of in the designer file, so they take effect only once
        /// Init runs.
        /// </summary>
        private void InitEvent()
        {
            this.pbxThumb.MouseCaptureChanged += new System.EventHandler(this.pbxThumb_MouseCaptureChanged);
            this.pbxThumb.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxThumb_MouseDown);
            this.pbxThumb.MouseEnter += new System.EventHandler(this.pbxThumb_MouseEnter);
            this.pbxThumb.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbxThumb_MouseMove);
            this.pbxThumb.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.pbxThumb_MouseWheel);
            this.pbxMain.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.pbxMain_MouseWheel);
            this.pbxMain.MouseCaptureChanged += new System.EventHandler(this.pbxMain_MouseCaptureChanged);
            this.pbxMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxMain_MouseDown);
            this.pbxMain.MouseEnter += new System.EventHandler(this.pbxMain_MouseEnter);
            this.pbxMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbxMain_MouseMove);
            this.pbxMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxMain_MouseUp);
            this.pbxMain.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.pbxMain_PreviewKeyDown);
            
            this.btnBright.Click += new System.EventHandler(this.btnBright_Click);
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            this.btnScale.Click += new System.EventHandler(this.btnScale_Click);

            this.btnB_Cancel.Click += new System.EventHandler(all_btnCancel_Click);
            this.btnB_Reset.Click += new System.EventHandler(btnB_Reset_Click);
            this.btnB_Draw.Click += new System.EventHandler(btnRedraw_Click);
            this.btnHome.Click += new System.EventHandler(btnHome_Click);

            this.ntbScale.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbScale.Leave += new System.EventHandler(ntbScale_Leave);
            // ntbScale only forwards its value to tbScale; the zoom itself happens in
            // tbScale_ValueChanged.
            this.ntbScale.ValueChanged += new System.EventHandler(ntbScale_ValueChanged);

            this.ntbB_Bright.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbB_Bright.Leave += new System.EventHandler(clsGuiUtil.ntb_Leave);
            this.ntbB_Ave.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbB_Ave.Leave += new System.EventHandler(clsGuiUtil.ntb_Leave);
            this.ntbB_Low.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbB_Low.Leave += new System.EventHandler(clsGuiUtil.ntb_Leave);
            this.ntbB_High.Enter += new System.EventHandler(clsGuiUtil.control_Enter);
            this.ntbB_High.Leave += new System.EventHandler(clsGuiUtil.ntb_Leave);

            this.tmOpenClose.Tick += new System.EventHandler(tmOpenClose_Tick);

            this.tbScale.ValueChanged += new System.EventHandler(tbScale_ValueChanged);

            // Both track bars share one handler that dispatches on the control's Name.
            this.trbVertical.ValueChanged += new System.EventHandler(trb_ValueChanged);
            this.trbHorizontal.ValueChanged += new System.EventHandler(trb_ValueChanged);
            this.VisibleChanged += new EventHandler(uclPictBox_VisibleChanged);
        }

        /// <summary>
        /// Fills the information labels from the first image object, enables the panels on a first
        /// load, copies the brightness values into the panel and re-applies the zoom. With no file
        /// name given it uses the first image's name, and if that is empty it returns before
        /// touching the scale.
        /// </summary>
        private void InitControl(string sShowImageFile = "")
        {
            string sSelectImageFile = "";

            if (sShowImageFile.Length > 0)
            {
                sSelectImageFile = sShowImageFile;
            }
            else
            {
                sSelectImageFile = ((clsImgData)PBX_MAIN.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).FileName;
            }

            if (sSelectImageFile.Length == 0)
            {
                return;
            }

            lblImgFile.Text = sSelectImageFile;
            lblImgSize.Text = PBX_MAIN.Width.ToString() + " x " + PBX_MAIN.Height.ToString();
            lblOffset.Text = ((clsImgData)PBX_MAIN.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).Offset.ToString();
            lblDataByte.Text = ((clsImgData)PBX_MAIN.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).DataByte.ToString();

            // A null matrix means no transform was carried over from an earlier view, which
            // happens on the first load, so charts, panels and track bars are enabled. Otherwise
            // the carried matrix has already been applied in SetImage and is dropped here.
            if (PREVIOUS_MATRIX == null)
            {
                if (PBX_MAIN != null)
                {
                    this.chtHorizontal.Visible = true;
                    this.chtVertical.Visible = true;

                    this.pnlScale.Enabled = true;
                    this.pnlTool.Enabled = true;
                    this.trbHorizontal.Enabled = true;
                    this.trbVertical.Enabled = true;
                }
            }
            else
            {
                this.PREVIOUS_MATRIX = null;
            }


            // Right-aligns the thumbnail: with a 150-pixel thumbnail, left = 635 - (150 + 10) =
            // 475.
            pbxThumb.Left = (MINE_WIDTH - (pbxThumb.Width + 10));

            // These assignments stay within range because Init opened the brightness boxes to the
            // full long range.
            ntbB_High.Value = PBX_MAIN.MaxValue;
            ntbB_Low.Value = PBX_MAIN.MinValue;
            ntbB_Ave.Value = PBX_MAIN.AveValue;
            ntbB_Bright.Value = (decimal)PBX_MAIN.BrightScale;
            ckbReversal.Checked = PBX_MAIN.Reversal;
            
            // The slider value from before the reset; unless it has fallen below the new minimum,
            // it becomes the zoom applied below.
            int iBefore = tbScale.Value;

            int w_scale = iBefore;
            

            // Detached so that parking at 100 and then setting the final value does not trigger a
            // zoom for each assignment; pbxMain_SetScale below applies the scale once.
            tbScale.ValueChanged -= new System.EventHandler(tbScale_ValueChanged);

            // Both controls are parked at 100 before their Minimum is raised. If the new minimum
            // is above 100, setting Minimum pulls both values up to it.
            tbScale.Value = 100;
            ntbScale.Value = 100;

            ntbScale.Minimum = PBX_MAIN_MIN_SCALE;
            tbScale.Minimum = PBX_MAIN_MIN_SCALE;
           
            // The previous zoom is too small for this image, so the fit ratio is used. For a
            // 420x370 box and a 1000x800 view: width ratio 0.42, height ratio 0.4625, target 0.42,
            // which gives 42 %, then raised to the minimum if needed.
            if (iBefore < PBX_MAIN_MIN_SCALE)
            {// 設定されている拡大率が小さすぎる・・・・
               
                double width_rate = 0;
                double height_rate = 0;
               
                width_rate = (double)pbxMain.Width / (double)m_cPictImage.MainWidth;
                height_rate = (double)pbxMain.Height / (double)m_cPictImage.MainHeight;

                // The smaller of the two ratios is taken, so the whole image fits in both
                // directions.
                double target = width_rate;
                if (width_rate > height_rate)
                {
                    target = height_rate;
                }

                // The minimum fits the longer image side to the pane width, so a tall image fitted
                // to the lower pane height stays at that minimum.
                w_scale = Math.Max(PBX_MAIN_MIN_SCALE, (int)Math.Round(target * 100, 0, MidpointRounding.AwayFromZero));
                
            }

            // Setting ntbScale also sets tbScale through ntbScale_ValueChanged, but the zoom
            // handler is still detached, so no redraw happens yet.
            ntbScale.Value = w_scale;
            tbScale.Value = w_scale;

            // Percent to factor: 42 becomes 0.42.
            double scale = w_scale / 100d;
            float fScale = (float)scale;
            if (float.IsInfinity(fScale) || float.IsNaN(fScale))
            {
                fScale = (float)scale;
            }
            // The scale is anchored at the position the view reports through GetAreaPos.
            Point pos = m_cPictImage.GetAreaPos(true);
            double px = pos.X;
            double py = pos.Y;

            // Reattached before the zoom is applied, so later slider moves zoom again.
            tbScale.ValueChanged += new System.EventHandler(tbScale_ValueChanged);

            pbxMain_SetScale((int)px, (int)py, fScale); //初期起動時のズレ補正用に設置

            // Profiles restart at the picture's left column and top row.
            trbHorizontal.Value = 0;
            trbVertical.Value = trbVertical.Maximum;

            pnlAction_Show(false);
        }

        /// <summary>
        /// Copies only remembered values above zero onto the display object, and sets bPrev when
        /// any numeric value was copied. Example: lMax 5000 and lMin 0 set MaxValue to 5000, keep
        /// MinValue, and set bPrev. Reversal is copied only when true and does not affect bPrev.
        /// </summary>
        private void SetPrevBrightInfo(ref clsShowImg retImgShow, ref bool bPrev)
        {
            bPrev = false;
            if (this.PREVIOUS_BRIGHT.lMax > 0)
            {
                bPrev = true;
                retImgShow.MaxValue = this.PREVIOUS_BRIGHT.lMax;
            }
            if (this.PREVIOUS_BRIGHT.lMin > 0)
            {
                bPrev = true;
                retImgShow.MinValue = this.PREVIOUS_BRIGHT.lMin;
            }
            if (this.PREVIOUS_BRIGHT.lAve > 0)
            {
                bPrev = true;
                retImgShow.AveValue = this.PREVIOUS_BRIGHT.lAve;
            }
            if (this.PREVIOUS_BRIGHT.dBright > 0)
            {
                bPrev = true;
                retImgShow.BrightScale = this.PREVIOUS_BRIGHT.dBright;
            }
            if (this.PREVIOUS_BRIGHT.bReversal == true)
            {
                retImgShow.Reversal = this.PREVIOUS_BRIGHT.bReversal;
            }
        }

        /// <summary>
        /// Same rule for zoom and position: only positive fields are copied, and bPrev reports
        /// whether any of them was.
        /// </summary>
        private void SetPrevScaleInfo(ref clsShowImg retImgShow, ref bool bPrev)
        {
            bPrev = false;
            if (this.PREVIOUS_SCALE.dScale > 0)
            {
                bPrev = true;
                retImgShow.ShowScale = this.PREVIOUS_SCALE.dScale;
            }
            if (this.PREVIOUS_SCALE.pStart.X > 0)
            {
                bPrev = true;
                retImgShow.StartX = this.PREVIOUS_SCALE.pStart.X;
            }
            if (this.PREVIOUS_SCALE.pStart.Y > 0)
            {
                bPrev = true;
                retImgShow.StartY = this.PREVIOUS_SCALE.pStart.Y;
            }
            if (this.PREVIOUS_SCALE.lWidth > 0)
            {
                bPrev = true;
                retImgShow.ShowWidth = (int)this.PREVIOUS_SCALE.lWidth;
            }
            if (this.PREVIOUS_SCALE.lHeight > 0)
            {
                bPrev = true;
                retImgShow.ShowHeight = (int)this.PREVIOUS_SCALE.lHeight;
            }
        }

        /// <summary>
        /// A null bitmap leaves the current view untouched. Otherwise the view is rebuilt from the
        /// bitmap, the mask and the reversal flag, keeping the previous transform when there is
        /// one.
        /// </summary>
        private void SetImage(Bitmap bmp, int[][] arrMask)
        {
            if (bmp == null)
            {
                return;
            }
            
            if (this.m_cPictImage != null) 
            {
                if (this.m_cPictImage.MainMatrix != null)
                {
                    // The transform is cloned before the old view is disposed, so the copy does
                    // not depend on the disposed object.
                    this.PREVIOUS_MATRIX = this.m_cPictImage.MainMatrix.Clone();
                }
                
                this.m_cPictImage.Dispose();
            }
            // The thumbnail is requested at 150x100; the thumbnail box is resized to the size the
            // view actually reports, a few steps below.
            this.m_cPictImage = new clsImageFunc(bmp, PBX_MAIN.Width, PBX_MAIN.Height, PBX_THUMB_WIDTH, 100, arrMask, PBX_MAIN.Reversal);

            if (this.PREVIOUS_MATRIX != null)
            {
                this.m_cPictImage.SetMatrix(this.PREVIOUS_MATRIX);
            }
            else
            {
                // A fresh view is shifted by the margin times the scale, so image content rather
                // than the margin sits at the top left. Example: margin 20, scale 0.5 moves the
                // picture by -10, -10 display pixels.
                double dOffX = this.m_cPictImage.MarginWidth * this.m_cPictImage.MainScaleWidth;
                double dOffY = this.m_cPictImage.MarginHeight * this.m_cPictImage.MainScaleHeight;

                this.m_cPictImage.MovePicture((int)-dOffX, (int)-dOffY);
            }

            pbxThumb.Width = this.m_cPictImage.ThumbWidth;
            pbxThumb.Height = this.m_cPictImage.ThumbHeight;
        }

        /// <summary>
        /// Requires m_cPictImage. It gives the main box a new bitmap the size of the box, attaches
        /// a Graphics to it, draws the view into it and refreshes the centre label.
        /// </summary>
        public void LoadImage()
        {
            Image bmp = null;

            // The live Graphics' transform is saved into the view before the Graphics is released,
            // so the new one resumes the same pan and zoom. ResetGraphics runs in finally even
            // when saving fails.
            if (this.m_cPictImage.MainGraphics != null)
            {
                try
                {
                    this.m_cPictImage.SetMatrix(this.m_cPictImage.MainGraphics.Transform);
                }
                catch (Exception e)
                {
                    clsCommonUtil.showMsg("loadImage: " + e.Message, 0);
                }
                finally
                {
                    this.m_cPictImage.ResetGraphics();
                }
            }

            Bitmap bmpWork = new Bitmap(pbxMain.Width, pbxMain.Height);
            bmp = bmpWork;
            this.m_cPictImage.SetGraphics(Graphics.FromImage(bmp));

            // The previous bitmap is disposed before it is replaced, releasing its GDI resources.
            if (pbxMain.Image != null)
            {
                pbxMain.Image.Dispose();
                pbxMain.Image = null;
            }
            pbxMain.Image = bmpWork;
            // DrawImage draws through the Graphics attached last, which belongs to the bitmap now
            // shown in the main box.
            this.m_cPictImage.SetGraphics(Graphics.FromImage(pbxMain.Image));

            this.DrawImage();

            this.lblCenter_SetValue();
        }

        /// <summary>
        /// The minimum zoom fits the larger image side, margins included, into the box width.
        /// Example: 1000x800 with margins of 10 gives 1020 vs 820, so 420 / 1020 * 100 = 41.2,
        /// rounded to 41 %. Math.Round rounds halves to even.
        /// </summary>
        private void SetMainScaleMin()
        {
            int iWidth = PBX_MAIN.WidthBase + (PBX_MAIN.MarginWidth * 2);
            int iHeight = PBX_MAIN.HeightBase + (PBX_MAIN.MarginHeight * 2);
            int max = iWidth;
            if (iWidth < iHeight)
            {
                max = iHeight;
            }
            double min_scale = ((double)pbxMain.Width / (double)max) * 100;//max値がpbyMainの全体幅になる100% となる。
            min_scale = Math.Round(min_scale);
            this.PBX_MAIN_MIN_SCALE = (int)min_scale;
        }

        /// <summary>
        /// Keeps the view's display size equal to the picture box, then redraws the thumbnail
        /// frame. Exceptions from either step are caught and the method returns normally.
        /// </summary>
        private void SetMainSize()
        {
            try
            {
                this.m_cPictImage.SetMainShowSize(pbxMain.Width, pbxMain.Height);
                this.DrawSubArea();
            }
            catch (Exception e)
            {
                string w_str = "Err: SetMainSize - " + e.Message + "\r\n\r\n" + e.StackTrace;
            }
        }

        /// <summary>
        /// Copies the view's whole-percent scale into the label and both scale controls. Setting
        /// ntbScale also sets tbScale, which re-enters pbxMain_SetScale about the box centre and
        /// snaps the zoom to that whole percent; the chain stops once the value no longer changes.
        /// Out-of-range values throw inside the try and leave the controls as they were.
        /// </summary>
        private void SetMainScale()
        {
            int iShow = 0;

            try
            {
                iShow = (int)Math.Round((double)this.m_cPictImage.MainScale100, 0);
                lblScale.Text = iShow.ToString() + " %";
                lblTopLeft_SetValue();

                ntbScale.Value = iShow;
                tbScale.Value = iShow;
            }
            catch (Exception e)
            {
                string w_str = "Err: SetMainScale - " + e.Message + "\r\n\r\n" + e.StackTrace;
            }
        }

        /// <summary>
        /// Shows image coordinates and the intensity read at that pixel from the first image of
        /// CLS_IMG_DATA.
        /// </summary>
        private void SetActualPosition(int x, int y)
        {
            int iX;
            int iY;

            //実際のピッチ位置
            iX = x;
            iY = y;
            string str = "[X=" + iX + ", Y=" + iY + "]";
            lblPos.Text = str;

            double dIntensity = ((clsImgData)CLS_IMG_DATA.ImageObjectList[0]).getImgData(iX, iY);
            lblIntensity_SetText(dIntensity);
        }

        private void SetMainLastMousePosition(int x, int y)
        {
            Point pos = new Point(x, y);

            if (this.m_posMainLastMsPos != pos)
            {
                m_posMainLastMsPos = pos;
            }
        }

        /// <summary>
        /// Coordinates are narrowed to float. The new centre shows in the centre label when that
        /// label is next refreshed, and is marked in the base bitmap on the next MakeBaseBitmap.
        /// </summary>
        public void SetCenter(double dX, double dY)
        {
            this.CENTER.X = (float)dX;
            this.CENTER.Y = (float)dY;
        }

        /// <summary>
        /// Entry point for a new image; the busy panel is shown for the whole sequence. Remembered
        /// brightness values are applied to the incoming display object first, so the first bitmap
        /// already uses them.
        /// </summary>
        public void SetImgData(clsShowImg cImgShow, clsImgAggr cImgData, PointF pfCenter, string sShowImageFile = "")
        {
            bool bPreviousBright = false;
            bool bPreviousScale = false;
 
            pnlAction_Show(true);

            this.SetPrevBrightInfo(ref cImgShow, ref bPreviousBright);

            // インデックスで指定したイメージ情報取得
            string sFileName = ((clsImgData)cImgShow.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).FileName;

            this.CLS_IMG_DATA= cImgData;
            this.PBX_MAIN = cImgShow;

            // The centre is adopted only while it is still exactly (0,0); once set, later loads
            // keep it.
            if ((this.CENTER.X == 0.0) && (this.CENTER.Y == 0.0))
            {
                this.CENTER = new PointF(pfCenter.X, pfCenter.Y);
            }

            //arrMaskは画素値の情報
            IMG_PROCESS_ARR = new int[((clsImgData)cImgShow.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).Height][];
            // One row per image line, each as wide as the image; InitImgProcArr then writes zero
            // into every cell.
            for (int index = 0; index < IMG_PROCESS_ARR.Length; index++)
            {
                IMG_PROCESS_ARR[index] = new int[((clsImgData)cImgShow.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).Width];
            }
            this.InitImgProcArr();
            
            this.pbxMain.Enabled = true;
            this.pbxThumb.Enabled = true;
            btnBright.Enabled = true;
            btnReset.Enabled = true;
            
            // bPreviousScale is still false here, while bPreviousBright reflects whether any
            // remembered brightness value was positive.
            this.SetInit(bPreviousScale, bPreviousBright);

            // Must come before LoadImage: DrawImg builds the base bitmap and, through SetImage,
            // the clsImageFunc that LoadImage draws.
            this.DrawImg(Color.Empty);

            // Must come before InitControl, which applies PBX_MAIN_MIN_SCALE to the scale
            // controls.
            this.SetMainScaleMin(); //main最小値を取る

            this.LoadImage();

            this.InitControl(sShowImageFile);

            this.InitChart();
            
            this.DrawInfo();
        
            pnlAction_Show(false);
        }

        /// <summary>
        /// With bPrevBright true, the direct assignments that follow the SetPrevBrightInfo call
        /// override it with every stored value, zeros included. Otherwise the display object's
        /// intensity settings are reset through ResetDataIntensity.
        /// </summary>
        public void SetInit(bool bPrevScale = false, bool bPrevBright = false)
        {
            if (bPrevBright == true)
            {
                bool bPrev = false;
                SetPrevBrightInfo(ref this.PBX_MAIN, ref bPrev);

                this.PBX_MAIN.Reversal = this.PREVIOUS_BRIGHT.bReversal;
                this.PBX_MAIN.BrightScale = this.PREVIOUS_BRIGHT.dBright;
                this.PBX_MAIN.AveValue = this.PREVIOUS_BRIGHT.lAve;
                this.PBX_MAIN.MaxValue = this.PREVIOUS_BRIGHT.lMax;
                this.PBX_MAIN.MinValue = this.PREVIOUS_BRIGHT.lMin;
            }
            else
            {
                this.PBX_MAIN.ResetDataIntensity();
            }

            string sFileName = ((clsImgData)PBX_MAIN.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).FileName;
        }

        /// <summary>
        /// Zeroes the mask using the first image's size; IMG_PROCESS_ARR must already be allocated
        /// to at least that size.
        /// </summary>
        private void InitImgProcArr()
        {
            int height = ((clsImgData)this.PBX_MAIN.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).Height;
            int width = ((clsImgData)this.PBX_MAIN.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).Width;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    IMG_PROCESS_ARR[y][x] = 0;
                }
            }
        }

        /// <summary>
        /// Clears every processing mark; the displayed bitmap changes only on the next DrawImg.
        /// </summary>
        public void ClearTempMask()
        {
            this.InitImgProcArr();
        }

        private void InitChart()
        {
            InitChtHorizontal(chtHorizontal);
            InitChtVertical(chtVertical);
        }

        /// <summary>
        /// Styles the row-profile chart: plot area inset 10 % from left and top, all grids off
        /// except the Y major grid, no tick marks, 5-point labels. Exceptions are swallowed, and
        /// EndUpdate still runs because it comes after the try block.
        /// </summary>
        private void InitChtHorizontal(Chart chart)
        {
            clsGuiUtil.BeginUpdate(chart);
            try
            {
                chart.BackColor = Color.Transparent;
                chart.ChartAreas[0].BackColor = Color.Transparent;
                chart.ChartAreas[0].InnerPlotPosition.Auto = false;
                chart.ChartAreas[0].InnerPlotPosition.Width = 90;
                chart.ChartAreas[0].InnerPlotPosition.Height = 65;
                chart.ChartAreas[0].InnerPlotPosition.X = 10;
                chart.ChartAreas[0].InnerPlotPosition.Y = 10;
                //グリッドを表示して補助線にする初期値設定
                Action<Axis> ax = axisInfo => 
                    {
                        axisInfo.LabelStyle.ForeColor = this.ForeColor;
                        axisInfo.TitleForeColor = this.ForeColor;

                        axisInfo.MajorGrid.Enabled = false;
                        axisInfo.MinorGrid.Enabled = false;
                    };
                ax(chart.ChartAreas[0].AxisY);
                ax(chart.ChartAreas[0].AxisX);
                chart.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
                
                chart.ChartAreas[0].AxisX.MajorTickMark.Enabled = false;
                chart.ChartAreas[0].AxisY.MajorTickMark.Enabled = false;

                chart.ChartAreas[0].AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 5, FontStyle.Regular);
                chart.ChartAreas[0].AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 5, FontStyle.Regular);

                chart.AntiAliasing = AntiAliasingStyles.None;//アンチエイリアス表示使わない
            }
            catch (Exception)
            {
            }
            clsGuiUtil.EndUpdate(chart);
        }

        /// <summary>
        /// Styles the column-profile chart in the same way, with wider label fitting; the X axis of
        /// a Bar chart runs vertically.
        /// </summary>
        private void InitChtVertical(Chart chart)
        {
           
            //グリッドを表示して補助線にする初期値設定
            Action<Axis> ax = axisInfo =>
            {
                axisInfo.LabelStyle.ForeColor = this.ForeColor;
                axisInfo.TitleForeColor = this.ForeColor;

                axisInfo.MajorGrid.Enabled = false;
                axisInfo.MinorGrid.Enabled = false;
            };

            clsGuiUtil.BeginUpdate(chart);
            try
            {
               
                chart.BackColor = Color.Transparent;
                chart.ChartAreas[0].BackColor = Color.Transparent;
                chart.ChartAreas[0].InnerPlotPosition.Auto = false;
                chart.ChartAreas[0].InnerPlotPosition.Width = 88;
                chart.ChartAreas[0].InnerPlotPosition.Height = 85;
                chart.ChartAreas[0].InnerPlotPosition.X = 10;
                chart.ChartAreas[0].InnerPlotPosition.Y = 10;

                ax(chart.ChartAreas[0].AxisY);
                ax(chart.ChartAreas[0].AxisX);

                chart.ChartAreas[0].AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 5, FontStyle.Regular);
                chart.ChartAreas[0].AxisX.MajorTickMark.Enabled = false;
                chart.ChartAreas[0].AxisY.MajorTickMark.Enabled = false;

                chart.ChartAreas[0].AxisY.MajorGrid.Enabled = true;

                chart.ChartAreas[0].AxisX.Interval = double.NaN;
                chart.ChartAreas[0].AxisX.IsLabelAutoFit = true;
                chart.ChartAreas[0].AxisX.LabelAutoFitStyle = LabelAutoFitStyles.LabelsAngleStep90;

                // Reversing the X axis puts the lowest row at the top, matching the image, where
                // row 0 is at the top.
                chart.ChartAreas[0].AxisX.IsReversed = true; 

                chart.ChartAreas[0].AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 5, FontStyle.Regular);
                chart.ChartAreas[0].AxisY.IsLabelAutoFit = true;
                chart.ChartAreas[0].AxisY.LabelAutoFitStyle = LabelAutoFitStyles.StaggeredLabels;

                chart.AntiAliasing = AntiAliasingStyles.None;//アンチエイリアス表示使わない
            }
            catch (Exception)
            {
            }
            clsGuiUtil.EndUpdate(chart);
        }

        /// <summary>
        /// Rebuilds one profile chart. True plots image row pos as columns under the picture; false
        /// plots image column pos as bars beside it. The X range covers the visible pixels: a
        /// 420-wide box at scale 0.5 spans 840 image pixels, so a start of 100.3 gives an axis from
        /// 100 to 940.
        /// </summary>
        private void DrawGraph(Boolean horizontal_flg, int pos)
        {
            Chart chart = null;
            double chart_min = 0;
            double chart_max = 0;
            double graph_scale = m_cPictImage.MainScale;
            double data_num = 0;
            double data_min = 0;
            double data_max = 0;
            double graph_interval = 0;
            Series src = null;
            if (horizontal_flg)
            {
                chart = this.chtHorizontal;
                double dTmp = Math.Floor((double)m_cPictImage.GetShowStartX());
                data_num = pbxMain.Width / graph_scale;
                graph_interval = data_num / pbxMain.Width;
                chart_min = dTmp;
                chart_max = dTmp + data_num;
                src = GetChartSeriesHorizontal(pos);
                data_min = m_cHorizontalMaxMin.Min;
                data_max = m_cHorizontalMaxMin.Max;
            }
            else
            {
                chart = this.chtVertical;
                double dTmp = Math.Floor((double)m_cPictImage.GetShowStartY());
                data_num = pbxMain.Height / graph_scale;
                graph_interval = data_num / pbxMain.Height;
                chart_min = dTmp;
                chart_max = dTmp + data_num;
                src = GetChartSeriesVertical(pos);
                data_min = m_cVerticalMaxMin.Min;
                data_max = m_cVerticalMaxMin.Max;
            }
            clsGuiUtil.BeginUpdate(chart);
            try
            {
                // The series is replaced on every call; a PointWidth of 1.0 makes each bar fill
                // its slot so neighbouring samples touch.
                chart.Series.Clear();
                chart.Titles.Clear();
                src.SetCustomProperty("PointWidth", "1.0");
                chart.Series.Add(src);
                //X軸目盛りの最小値
                chart.ChartAreas[0].AxisX.Minimum = chart_min;
                //X軸目盛りの最大値
                chart.ChartAreas[0].AxisX.Maximum = chart_max;

                // Grid spacing is set first because SetChtXLavel reads it back to place its
                // labels.
                SetChartAxisXInterval(chart, chart_min, chart_max);
                SetChtXLavel(chart, chart_min, chart_max, horizontal_flg);

                //Y軸目盛りの最大値
                chart.ChartAreas[0].AxisY.Maximum = data_max;
                //Y軸目盛りの最小値
                chart.ChartAreas[0].AxisY.Minimum = data_min; 
                //設置値を原点に設置する
                chart.ChartAreas[0].AxisY.Crossing = chart.ChartAreas[0].AxisY.Minimum; 
                //Y軸目盛りの間隔
                chart.ChartAreas[0].AxisY.MajorGrid.Interval = GetPlotInterval(data_min, data_max);
                // Y labels are placed at the same power-of-ten spacing that GetPlotInterval gave
                // the grid.
                SetChtYLavel(chart, data_min, data_max);
                string s = chart.Name +
                ": X_Min = " + chart.ChartAreas[0].AxisX.Minimum.ToString() +
                " X_Max = " + chart.ChartAreas[0].AxisX.Maximum.ToString() +
                " Y_Min = " + chart.ChartAreas[0].AxisY.Minimum.ToString() +
                " Y_Max = " + chart.ChartAreas[0].AxisY.Maximum.ToString();

                // The chart type is set after the series has been added, giving columns for the
                // row profile and horizontal bars for the column profile.
                if (horizontal_flg)
                {
                    chart.Series[0].ChartType = SeriesChartType.Column;
                }
                else
                {
                    chart.Series[0].ChartType = SeriesChartType.Bar;
                }
            }
            catch (Exception ex)
            {
                clsCommonUtil.showMsg(ex.Message, 0);
            }
            clsGuiUtil.EndUpdate(chart);
            this.Refresh();
            chart = null;
        }

        /// <summary>
        /// One point per main-box pixel column. Image x is round(start + i / scale), so at scale 2
        /// with start 10 the first points read x = 10, 10 (10.5 rounds to even), 11, 12. Points
        /// outside the image get a NaN value and are left out of the range.
        /// </summary>
        private Series GetChartSeriesHorizontal(int y)
        {     
            Series src = new Series();
            double w_GraphScale = m_cPictImage.MainScale;
            double w_ChartMin = m_cPictImage.GetShowStartX();
           
            m_cHorizontalMaxMin = new clsDblRange(double.NaN, double.NaN);
            
            for (int i = 0; i < pbxMain.Width; i++)
            {
                double dVal = double.NaN;
                double w_X = w_ChartMin + ((i / w_GraphScale));
                w_X = Math.Round(w_X);
                if (w_X >= 0 && w_X < PBX_MAIN.WidthBase)
                {
                    dVal = ((clsImgData)PBX_MAIN.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).getImgData((int)w_X, y);
                    if (double.IsNaN(m_cHorizontalMaxMin.Min))
                    {
                        m_cHorizontalMaxMin.Min = dVal;
                    }
                    if (double.IsNaN(m_cHorizontalMaxMin.Max))
                    {
                        m_cHorizontalMaxMin.Max = dVal;
                    }

                    if (m_cHorizontalMaxMin.Min > dVal)
                    {
                        m_cHorizontalMaxMin.Min = dVal;
                    }
                    if (m_cHorizontalMaxMin.Max < dVal)
                    {
                        m_cHorizontalMaxMin.Max = dVal;
                    }                 
                }
                src.Points.AddXY(w_X, dVal);
            }

            // An all-NaN row gives a 0 to 0 range, which the next check widens.
            if (double.IsNaN(m_cHorizontalMaxMin.Min))
            {
                m_cHorizontalMaxMin.Min = 0;
            }
            if (double.IsNaN(m_cHorizontalMaxMin.Max))
            {
                m_cHorizontalMaxMin.Max = 0;
            }
            // Keeps the axis range non-empty: a flat row of value 7 becomes 7 to 8.
            if (m_cHorizontalMaxMin.Min == m_cHorizontalMaxMin.Max)
            {
                m_cHorizontalMaxMin.Max = m_cHorizontalMaxMin.Max + 1;
            }

            return src;
        }

        /// <summary>
        /// Same sampling down image column x. The loop runs from Height down to 0 inclusive, so it
        /// adds Height + 1 points, bottom row first.
        /// </summary>
        private Series GetChartSeriesVertical(int x)
        {
            Series src = new Series();
            double w_GraphScale = m_cPictImage.MainScale;
            double w_ChartMin = m_cPictImage.GetShowStartY();

            m_cVerticalMaxMin = new clsDblRange(double.NaN, double.NaN);
            for (int i = pbxMain.Height; i >= 0; i--)
            {
                double dVal = double.NaN;
                double w_X = w_ChartMin + ((i / w_GraphScale));
                w_X = Math.Round(w_X);
                if (w_X >= 0 && w_X < PBX_MAIN.HeightBase)
                {
                    dVal = ((clsImgData)PBX_MAIN.CLS_SETUP.CLS_IMG_OPE.ImageObjectList[0]).getImgData(x, (int)w_X);
                    if (double.IsNaN(m_cVerticalMaxMin.Min))
                    {
                        m_cVerticalMaxMin.Min = dVal;
                    }
                    if (double.IsNaN(m_cVerticalMaxMin.Max))
                    {
                        m_cVerticalMaxMin.Max = dVal;
                    }

                    if (m_cVerticalMaxMin.Min > dVal)
                    {
                        m_cVerticalMaxMin.Min = dVal;
                    }
                    if (m_cVerticalMaxMin.Max < dVal)
                    {
                        m_cVerticalMaxMin.Max = dVal;
                    }
                    
                }
                src.Points.AddXY(w_X, dVal);
            }

            if (double.IsNaN(m_cVerticalMaxMin.Min))
            {
                m_cVerticalMaxMin.Min = 0;
            }
            if (double.IsNaN(m_cVerticalMaxMin.Max))
            {
                m_cVerticalMaxMin.Max = 0;
            }
            if (m_cVerticalMaxMin.Min == m_cVerticalMaxMin.Max)
            {
                m_cVerticalMaxMin.Max = m_cVerticalMaxMin.Max + 1;
            }

            return src;
        }

        /// <summary>
        /// Wheel up multiplies the scale by 1.15 and caps it at 40; wheel down multiplies by 0.85
        /// and floors it at the minimum percent / 100. Example: 0.42 becomes 0.483 up or 0.357
        /// down. When the scale already lies past a limit, dScale stays 0 and nothing happens.
        /// </summary>
        private void pbxMain_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.m_cPictImage == null)
            {
                return;
            }
            double dScale = 0;

            if (e.Delta > 0)
            {
                double dScaleMax = 40;
                if (this.m_cPictImage.MainScale <= dScaleMax)
                {
                    dScale = 1.15;

                    dScale = this.m_cPictImage.MainScale * dScale;
                    if (dScale > dScaleMax)
                    {
                        dScale = dScaleMax;
                    }
                }
            }
            else
            {
                double dScaleMin = (double)this.PBX_MAIN_MIN_SCALE / 100;
                if (this.m_cPictImage.MainScale >= dScaleMin)
                {
                    dScale = 0.85;

                    dScale = this.m_cPictImage.MainScale * dScale;
                    if (dScale < dScaleMin)
                    {
                        dScale = dScaleMin;
                    }
                }
            }

            if (dScale > 0)
            {
                //マウスのポジションを取得
                Point pos = pbxMain_SetMousePosition(e.X, e.Y);
                //拡大縮小処理
                //50%の場合はサイズが半分になる。
                pbxMain_SetScale(pos.X, pos.Y, dScale);
            }
        }

        /// <summary>
        /// Zooms about main-box point (x, y). The scale-centre label gets the image coordinate
        /// under that point before scaling. Picture, thumbnail frame and scale controls are then
        /// redrawn, and the track-bar handler is called directly for each bar so both profiles
        /// match the new view.
        /// </summary>
        private void pbxMain_SetScale(int x, int y, double dScale)
        {
            // The track-bar handlers are detached while the view changes; they are reattached and
            // called once each at the end.
            trbVertical.ValueChanged -= trb_ValueChanged;
            trbHorizontal.ValueChanged -= trb_ValueChanged;

            Point pScaleCenter;
            pScaleCenter = this.m_cPictImage.GetActualPositionToMain(x, y);
            this.lblScaleCenter.Text = pScaleCenter.X.ToString() + ", " + pScaleCenter.Y.ToString();

            this.m_cPictImage.SetScale(x, y, dScale, true);

            this.DrawImage();
            this.DrawSubArea();
            this.SetMainScale();

            trbVertical.ValueChanged += trb_ValueChanged;
            trbHorizontal.ValueChanged += trb_ValueChanged;
            trb_ValueChanged(trbHorizontal, null);
            trb_ValueChanged(trbVertical, null);
        }

        /// <summary>
        /// Clamps to [0, Width] and [0, Height]; the far edge itself is allowed.
        /// </summary>
        private Point pbxMain_SetMousePosition(int x, int y)
        {
            Point pos = new Point(x, y);

            if (pos.X < 0)
            {
                pos.X = 0;
            }
            if (pos.X > pbxMain.Width)
            {
                pos.X = pbxMain.Width;
            }

            if (pos.Y < 0)
            {
                pos.Y = 0;
            }
            if (pos.Y > pbxMain.Height)
            {
                pos.Y = pbxMain.Height;
            }

            return pos;
        }

        /// <summary>
        /// Capture here is this user control's own property. Losing it during a main-box drag ends
        /// the drag and restores the cursor; the event is ignored while the thumbnail is dragging.
        /// </summary>
        private void pbxMain_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (this.m_bMsCapSub == true)
            {
                return;
            }

            if ((!Capture) && (this.m_bMsCapMain == true))
            {
                this.m_bMsCapMain = false;
                pbxMain.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Focusing the main box on entry lets wheel events reach pbxMain_MouseWheel.
        /// </summary>
        private void pbxMain_MouseEnter(object sender, EventArgs e)
        {
            if (this.m_bMsCapSub == true)
            {
                return;
            }

            pbxMain.Focus();
        }

        /// <summary>
        /// Left button starts a drag from the pressed point. Right button returns the view to its
        /// home position and reports the box's top-left pixel. Either way the picture is redrawn
        /// and the position and intensity labels are updated. Presses are ignored while either drag
        /// is active.
        /// </summary>
        private void pbxMain_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.m_cPictImage == null)
            {
                return;
            }

            if (this.m_bMsCapSub == true)
            {
                return;
            }

            if (this.m_bMsCapMain == true)
            {
                return;
            }

            if ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right))
            {
                Point pos = new Point();
                Point pActual = new Point();

                if (e.Button == MouseButtons.Left)
                {
                    this.m_bMsCapMain = true;
                    pos = pbxMain_SetMousePosition(e.X, e.Y);
                }
                else if (e.Button == MouseButtons.Right)
                {
                    btnHome_Click(null, null);
                    pos = pbxMain_SetMousePosition(0, 0);
                }

                pActual = this.m_cPictImage.GetActualPositionToMain(pos.X, pos.Y);

                this.DrawImage();

                this.SetMainLastMousePosition(pos.X, pos.Y);
                this.SetActualPosition(pActual.X, pActual.Y);
            }
        }

        /// <summary>
        /// During a left drag, the picture moves by the distance from the last point; otherwise the
        /// position labels just follow the cursor. Example: last (100,50), now (110,45) moves the
        /// picture by (10,-5). Exceptions are swallowed.
        /// </summary>
        private void pbxMain_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.m_cPictImage == null)
            {
                return;
            }

            if (this.m_bMsCapSub == true)
            {
                return;
            }

            try
            {
                Point pos = pbxMain_SetMousePosition(e.X, e.Y);
                Point posAct = this.m_cPictImage.GetActualPositionToMain(pos.X, pos.Y, true);

                if (this.m_bMsCapMain == true)
                {
                    // Moving first and storing the new point after the redraw keeps each delta
                    // relative to the last position drawn.
                    this.m_cPictImage.MovePicture((pos.X - m_posMainLastMsPos.X), (pos.Y - m_posMainLastMsPos.Y));

                    this.DrawSubArea();
                    this.lblTopLeft_SetValue();

                    this.DrawImage();

                    this.SetMainLastMousePosition(pos.X, pos.Y);
                }

                this.SetActualPosition(posAct.X, posAct.Y);
                // Setting the track bars fires trb_ValueChanged, so both profiles follow the
                // cursor. The vertical bar is inverted: y 45 in a 370-high box becomes 325.
                trbHorizontal.Value = pos.X;
                trbVertical.Value = trbVertical.Maximum - pos.Y;
            }
            catch (Exception)
            {
            }
        }
       
        /// <summary>
        /// Only the left button ends a drag; the final position is redrawn before the capture flag
        /// is cleared.
        /// </summary>
        private void pbxMain_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.m_cPictImage == null)
            {
                return;
            }

            if (this.m_bMsCapSub == true)
            {
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (this.m_bMsCapMain == true)
            {
                Point pos = pbxMain_SetMousePosition(e.X, e.Y);
                Point pActual;
                pActual = this.m_cPictImage.GetActualPositionToMain(pos.X, pos.Y);

                this.DrawImage();
            }

            this.m_bMsCapMain = false;
            pbxMain.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Same clamping as for the main box, using the thumbnail's size.
        /// </summary>
        private Point pbxThumb_SetMousePosition(int x, int y)
        {
            Point pos = new Point(x, y);

            if (pos.X < 0)
            {
                pos.X = 0;
            }
            if (pos.X > pbxThumb.Width)
            {
                pos.X = pbxThumb.Width;
            }

            if (pos.Y < 0)
            {
                pos.Y = 0;
            }
            if (pos.Y > pbxThumb.Height)
            {
                pos.Y = pbxThumb.Height;
            }

            return pos;
        }

        /// <summary>
        /// Ends a thumbnail drag when this control loses capture; ignored while the main box is
        /// dragging.
        /// </summary>
        private void pbxThumb_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (this.m_bMsCapMain == true)
            {
                return;
            }
            if ((!Capture) && (this.m_bMsCapSub == true))
            {
                this.m_bMsCapSub = false;
                pbxThumb.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Focus lets the thumbnail receive wheel events; the hand cursor marks it as draggable.
        /// </summary>
        private void pbxThumb_MouseEnter(object sender, EventArgs e)
        {
            if (this.m_bMsCapMain == true)
            {
                return;
            }

            pbxThumb.Focus();
            pbxThumb.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Starts a thumbnail drag without moving anything yet. The thumbnail point is converted to
        /// image coordinates and then to main-box scale: image (200,100) at scale 0.5 is stored as
        /// (100,50).
        /// </summary>
        private void pbxThumb_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.m_cPictImage == null)
            {
                return;
            }

            if (this.m_bMsCapMain == true)
            {
                return;
            }

            if (this.m_bMsCapSub == true)
            {
                return;
            }

            if (e.Button != MouseButtons.Left) return;

            this.m_bMsCapSub = true;

            Point pos = pbxThumb_SetMousePosition(e.X, e.Y);
            Point pActual = this.m_cPictImage.GetActualPositionToThumb(pos.X, pos.Y);

            double dScale = this.m_cPictImage.MainScale;
            double adjX = pActual.X * dScale;
            double adjY = pActual.Y * dScale;

            adjX = Math.Round(adjX);
            adjY = Math.Round(adjY);

            this.SetMainLastMousePosition((int)adjX, (int)adjY);

            pbxThumb.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// During a thumbnail drag the picture moves by last minus new, the opposite sign to a
        /// main-box drag, so the visible area follows the pointer. Example at scale 0.5: last
        /// (100,50), image point (220,100) gives (110,50), so the picture moves by (-10,0).
        /// </summary>
        private void pbxThumb_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.m_cPictImage == null)
            {
                return;
            }

            if (this.m_bMsCapMain == true)
            {
                return;
            }

            Point pos = pbxThumb_SetMousePosition(e.X, e.Y);
            Point pActual = this.m_cPictImage.GetActualPositionToThumb(pos.X, pos.Y, true);

            if (this.m_bMsCapSub == true)
            {
                double dScale = this.m_cPictImage.MainScale;
                double adjX = pActual.X * dScale;
                double adjY = pActual.Y * dScale;

                adjX = Math.Round(adjX);
                adjY = Math.Round(adjY);

                this.m_cPictImage.MovePicture((m_posMainLastMsPos.X - (int)adjX), (m_posMainLastMsPos.Y - (int)adjY));

                this.DrawImage();
                this.DrawSubArea();
                this.lblTopLeft_SetValue();

                this.SetMainLastMousePosition((int)adjX, (int)adjY);

                pbxThumb.Cursor = Cursors.Hand;
                // Called directly because the track bars do not move during a thumbnail drag, yet
                // the profiled row and column now show different pixels.
                trb_ValueChanged(trbHorizontal, null);
                trb_ValueChanged(trbVertical, null);
            }

            // The position and intensity labels update on every move, dragging or not.
            this.SetActualPosition(pActual.X, pActual.Y);
        }

        /// <summary>
        /// Ends a thumbnail left-button drag and redraws the main picture at its final position.
        /// </summary>
        private void pbxThumb_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.m_cPictImage == null)
            {
                return;
            }
            if (this.m_bMsCapMain == true)
            {
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (this.m_bMsCapSub == true)
            {
                pbxThumb.Cursor = Cursors.Hand;
                this.DrawImage();
            }

            this.m_bMsCapSub = false;
        }

        /// <summary>
        /// Same zoom steps as the main-box wheel, computed in float; the zoom point is the main-box
        /// position that corresponds to the thumbnail cursor.
        /// </summary>
        private void pbxThumb_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.m_cPictImage == null)
            {
                return;
            }

            float dScale = 0;

            if (e.Delta > 0)
            {
                float fScaleMax = 40;
                if (this.m_cPictImage.MainScale <= fScaleMax)
                {
                    dScale = 1.15f;

                    dScale = (float)this.m_cPictImage.MainScale * dScale;
                    if (dScale > fScaleMax)
                    {
                        dScale = fScaleMax;
                    }
                }
            }
            else
            {
                float fScaleMin = (float)PBX_MAIN_MIN_SCALE / (float)100;
                if (this.m_cPictImage.MainScale >= fScaleMin)
                {
                    dScale = 0.85f;

                    dScale = (float)this.m_cPictImage.MainScale * dScale;
                    if (dScale < fScaleMin)
                    {
                        dScale = fScaleMin;
                    }
                }
            }

            if (dScale > 0)
            {
                //マウスのポジションを取得
                Point pos = pbxThumb_SetMousePosition(e.X, e.Y);
                Point pMain = this.m_cPictImage.GetMainMsPosToThumb(new Point(pos.X, pos.Y), pbxMain.Width, pbxMain.Height);

                this.pbxMain_SetScale(pMain.X, pMain.Y, dScale);
            }
        }

        /// <summary>
        /// Asks the display object for a fresh bitmap, in PROCESS_COLOR when FLG_PROCESS is set. On
        /// failure it shows ErrMsg and keeps the current view. On success it marks CENTER with a
        /// cross and rebuilds the view from the result.
        /// </summary>
        private void MakeBaseBitmap(Color color)
        {
            Color work = Color.Empty;

            if (this.FLG_PROCESS == true)
            {
                work = this.PROCESS_COLOR;

            }

            if (PBX_MAIN.MakeBitmap(work, this.FLG_PROCESS, IMG_PROCESS_ARR) == false)
            {
                clsCommonUtil.showMsg(this.PBX_MAIN.ErrMsg, 0);
                return;
            }
            DrawDotCenter(CENTER.X, CENTER.Y);
            SetImage(PBX_MAIN.bmpProcess, IMG_PROCESS_ARR);
        }

        /// <summary>
        /// Enables overlay layer 1 only when rings are on, composes the view onto the box bitmap
        /// with the box's back colour, then resyncs size and thumbnail. Returns false when the view
        /// has no main bitmap or drawing throws.
        /// </summary>
        private bool DrawImage()
        {
            bool bRes = false;
            int i = 0;
            if (this.m_bRangeRingFlg == true)
            {
                i = 1;
            }

            this.m_cPictImage.EnableLayer = i;
            Bitmap bmp = this.m_cPictImage.MainBitmap();
            if (bmp == null)
            {
                return false;
            }

            try
            {           
                this.m_cPictImage.DrawGraphics(pbxMain.BackColor, bmp);

                this.pbxMain.Refresh();
                this.SetMainSize();

                bRes = true;
            }
            catch (Exception e)
            {
                clsCommonUtil.showMsg("PbxMainErr: " + e.Message, 0);
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// Does nothing when the view has no thumbnail bitmap. Otherwise it updates the frame
        /// marking the visible area and shows the thumbnail; errors are reported in a message box.
        /// </summary>
        private void DrawSubArea()
        {
            if (this.m_cPictImage.ThumbBitmap == null)
            {
                return;
            }

            try
            {
                this.m_cPictImage.SetThumbShowArea();

                if (pbxThumb.Image != null)
                {
                    pbxThumb.Image.Dispose();
                }
                pbxThumb.Image = this.m_cPictImage.ThumbBitmap;
                pbxThumb.Refresh();
            }
            catch (Exception e)
            {
                clsCommonUtil.showMsg("PbxSubErr: " + e.Message, 0);
            }
        }

        /// <summary>
        /// Builds the base bitmap first, because DrawRefineAreaCurve draws onto the view that
        /// bitmap creates.
        /// </summary>
        public void DrawImg(Color color)
        {
            MakeBaseBitmap(color);//ここで色の変更箇所
            if (m_bRangeRingFlg == true)
            {
                DrawRefineAreaCurve();
            }
        }

        /// <summary>
        /// Controls stay locked and the busy panel stays up while drawing. The base image and rings
        /// are rebuilt only when the ring flag is on, but the box is always reloaded.
        /// </summary>
        public void ShowRefineRing(Color clr)
        {            
            LockControl(false);

            this.pnlAction_Show(true);

            if (m_bRangeRingFlg == true)
            {
                DrawImg(clr);
            }

            LoadImage();

            LockControl(true);

            this.pnlAction_Show(false);
        }

        /// <summary>
        /// With the default arguments the position label shows the image coordinate of the box's
        /// top-left pixel.
        /// </summary>
        private void DrawInfo(int mouseX = 0, int mouseY = 0)
        {
            Point p = this.m_cPictImage.GetActualPositionToMain(mouseX, mouseY);

            int iWk = this.m_cPictImage.MainScale100;

            lblCenter_SetValue();
            lblScale.Text = iWk.ToString() + " %";
            lblPos.Text = "[X=" + p.X + ", Y=" + p.Y + "]";
        }

        /// <summary>
        /// マスク部分だけの配列を作成します。
        /// </summary>
        /// <param name="arrMaskData">元データ配列</param>
        /// <param name="y">元データ配列を抽出する縦位置</param>
        /// <returns>出力された配列</returns>
        public Point[] GetMaskData1Line(int[][] arrMaskData, int y)
        {
            List<Point> lstMask = new List<Point>();
            lstMask.Clear();

            for (int x = 0; x < arrMaskData[y].Length; x++)
            {
                if (arrMaskData[y][x].Equals(0) == false)
                {
                    Point wk = new Point(x, y);
                    lstMask.Add(wk);
                }
            }

            return lstMask.ToArray();
        }

        /// <summary>
        /// Fills only empty cells: a cell holding 0 takes the value from addData, and a cell
        /// already nonzero keeps its value. addData must be at least as large as the mask.
        /// </summary>
        public void AddMaskData(int[][] addData)
        {
            for (int y = 0; y < this.IMG_PROCESS_ARR.Length; y++)
            {
                for (int x = 0; x < IMG_PROCESS_ARR[y].Length; x++)
                {
                    int add = IMG_PROCESS_ARR[y][x];

                    if (add.Equals(0) == true)
                    {
                        add = addData[y][x];
                    }
                    IMG_PROCESS_ARR[y][x] = add;
                }
            }
        }
        /// <summary>
        /// マスク情報を取得する。
        /// </summary>
        /// <param name="retMask"></param>
        /// <param name="retErr"></param>
        /// <returns></returns>
        public bool GetMaskData(ref int[][] retMask, ref string retErr)
        {
            // Starts from a copy of the setup mask and fills its zero cells with the processing
            // marks, leaving the setup mask itself unchanged. Exceptions, such as a size mismatch,
            // are returned as text in retErr with a false result.
            bool bRes = false;
            try 
	        {
                retMask = PBX_MAIN.CLS_SETUP.CopyMaskData(PBX_MAIN.CLS_SETUP.MaskData);

                //Mask枠の調整。
                //IMG_PROCESS_ARR変数のMaskの通りにretMaskに値をつめる。
                for (int y = 0; y < PBX_MAIN.HeightBase; y++)
                {
                    for (int x = 0; x < PBX_MAIN.WidthBase; x++)
                    {
                        if (retMask[y][x].Equals(0) && !IMG_PROCESS_ARR[y][x].Equals(0))
                        {
                            retMask[y][x] = IMG_PROCESS_ARR[y][x];
                        }
                    }
                }

                 bRes = true;
	        }
	        catch (Exception e)
	        {
                retErr = e.Message + "\r\n" + e.StackTrace;
                bRes = false;
	        }

            return bRes;
        }

        #region 予測リング
        //180704 開始
        public void DrawRefineAreaCurve()
        {
            Color Color1 = Color.FromArgb(130, 255, 165, 0);	        // Orange
	        Color Color2 = Color.FromArgb(255, 255, 165, 0);
	        Color Color3 = Color.FromArgb(255, 255, 99, 71);	        // Tomato
            Color Color4 = CLR_SURVEYPOINT;

            Bitmap bmp = null;
	        try 
	        {	
                // Drawing starts from layer 1's arrangement bitmap; each call below returns the
                // bitmap that the next call draws on.
                bmp = m_cPictImage.DrawArrangement(1, true);

                for(int i=0; i<ARR_RANGERING.Count; i++)
                {
                    cRangeRingInfo rrInfo = ARR_RANGERING[i];

                    Point[] posIn = new Point[rrInfo.posArrCircle.Length];
                    Point[] posOut = new Point[rrInfo.posArrCircle.Length];

                    // The ring centre is offset by the view margins, so it is expressed in the
                    // same bitmap coordinates the view draws in.
                    PointF pCenter = new PointF((float)(rrInfo.dCenterX + m_cPictImage.MarginWidth), (float)(rrInfo.dCenterY + m_cPictImage.MarginHeight));

                    for(int k=0; k<rrInfo.posArrCircle.Length; k++)
	                {
		                PointF pIn = new PointF();
                        PointF pOut = new PointF();
                        PointF pActual = new PointF((float)rrInfo.posArrCircle[k].X, (float)rrInfo.posArrCircle[k].Y);

                        // Each circle point yields two points relative to the centre: one at the
                        // inner width (flag true) and one at the outer width (flag false).
                        clsSettingUtil.getPos2Distance(pActual, pCenter, rrInfo.dInWidth, true, ref pIn);
                        clsSettingUtil.getPos2Distance(pActual, pCenter, rrInfo.dOutWidth, false, ref pOut);

                        posIn[k].X = (int)clsCommonUtil.getRoundNumeric(pIn.X, 0, 0);
                        posIn[k].Y = (int)clsCommonUtil.getRoundNumeric(pIn.Y, 0, 0);
                        posOut[k].X = (int)clsCommonUtil.getRoundNumeric(pOut.X, 0, 0);
                        posOut[k].Y = (int)clsCommonUtil.getRoundNumeric(pOut.Y, 0, 0);
	                }

                    bmp = m_cPictImage.DrawCurveArea(Color1, posIn, posOut, bmp);
                    // A null result shows the message and returns before DrawPostProcess, so the
                    // overlay is not finished for this call.
                    if (bmp == null)
                    {
                        clsCommonUtil.showMsg("Prediction rings could not be drawn.\r\nPlease confirm the inputted parameters.", 0);
                        return;
                    }

                    bmp = m_cPictImage.DrawCurve(Color2, posIn, 1, true, false, bmp);	// 内側縁
                    bmp = m_cPictImage.DrawCurve(Color2, posOut, 1, true, false, bmp);	// 外側縁
                    bmp = m_cPictImage.DrawCurve(Color3, rrInfo.posArrCircle, 1, true, false, bmp);	// 推定リング
                }

                if (m_bSurveyCircleFlg == true)
                {
                    if (m_arrSurveyCircle != null && m_arrSurveyCircle.Length > 0)
                    {
                        Point[] posSC = new Point[m_arrSurveyCircle.Length];
                        for (int i = 0; i < m_arrSurveyCircle.Length; i++)
                        {
                            int iX = 0, iY = 0;
                            // Survey points are offset by the margins, the same way as ring
                            // centres.
                            iX = m_arrSurveyCircle[i].pos.X + m_cPictImage.MarginWidth;
                            iY = m_arrSurveyCircle[i].pos.Y + m_cPictImage.MarginHeight;
                            posSC[i] = new Point(iX, iY);
                        }
                        bmp = m_cPictImage.DrawDot(Color4, posSC, bmp);
                    }
                }

                // Called once after all rings and dots are drawn, for layer 1.
                m_cPictImage.DrawPostProcess(1, true, bmp);
            }
	        catch (Exception ex)
	        {
                string s = string.Format("Exception: {0}", ex.Message);
	        }
                       
            return;
        }
        //180704 終わり
        #endregion

        private void GetPointer(int ex, int ey, ref int retX, ref int retY)
        {
            double dTmpX = PBX_MAIN.StartX + PBX_MAIN.GetActualValue(ex);
            double dTmpY = PBX_MAIN.StartY + PBX_MAIN.GetActualValue(ey);
            if (ex == 369)
            {
                dTmpX = PBX_MAIN.StartX + (370 / PBX_MAIN.ShowScale - 1);
            }
            // The result is clamped between zero and the last valid pixel index in each direction.
            if (dTmpX >= PBX_MAIN.WidthBase)
            {
                dTmpX = PBX_MAIN.WidthBase - 1;
            }
            else if (dTmpX < 0)
            {
                dTmpX = 0;
            }

            if (ey == 369)
            {
                dTmpY = PBX_MAIN.StartY + (370 / PBX_MAIN.ShowScale - 1);
            }
            if (dTmpY >= PBX_MAIN.HeightBase)
            {
                dTmpY = PBX_MAIN.HeightBase - 1;
            }
            else if (dTmpY < 0)
            {
                dTmpY = 0;
            }

            retX = (int)dTmpX;
            retY = (int)dTmpY;
        }

        #region SurveyCircle
        /// <summary>
        /// Returns the stored array itself, not a copy.
        /// </summary>
        public stDebugSurveyPoint[] SurveyCircle
        {
            get { return m_arrSurveyCircle; }
        }

        /// <summary>
        /// Copies the caller's array, so later changes to the array object itself do not reach the
        /// stored points.
        /// </summary>
        public void SetSurveyPointData(stDebugSurveyPoint[] arrData)
        {
            m_arrSurveyCircle = null;
            m_arrSurveyCircle = new stDebugSurveyPoint[arrData.Length];
            Array.Copy(arrData, m_arrSurveyCircle, arrData.Length);
        }

        /// <summary>
        /// Builds a new array one element longer, with the new point last.
        /// </summary>
        public void AddSurveyPointData(stDebugSurveyPoint stData)
        {
            List<stDebugSurveyPoint> lst = new List<stDebugSurveyPoint>(m_arrSurveyCircle);
            lst.Add(stData);
            m_arrSurveyCircle = null;
            m_arrSurveyCircle = lst.ToArray();
        }

        /// <summary>
        /// An index at or past the end is ignored; a negative index throws from RemoveAt.
        /// </summary>
        public void DeleteSurveyPointData(int iIndex)
        {
            if (iIndex >= m_arrSurveyCircle.Length)
            {
                return;
            }

            List<stDebugSurveyPoint> lst = new List<stDebugSurveyPoint>(m_arrSurveyCircle);
            lst.RemoveAt(iIndex);
            m_arrSurveyCircle = null;
            m_arrSurveyCircle = lst.ToArray();
        }

        /// <summary>
        /// Deletes the first point matching both keys; nothing happens when there is no match.
        /// </summary>
        public void DeleteSurveyPointData(int iIdxD, int iNo)
        {
            int iIndex = -1;
            iIndex = GetIndexSurveyPointData(iIdxD, iNo);
            if (iIndex >= 0)
            {
                DeleteSurveyPointData(iIndex);
            }
        }

        /// <summary>
        /// Replaces the point in place, keeping the order; an out-of-range index throws.
        /// </summary>
        public void ChangeSurveyPointData(int iIndex, stDebugSurveyPoint stData)
        {
            List<stDebugSurveyPoint> lst = new List<stDebugSurveyPoint>(m_arrSurveyCircle);
            lst.RemoveAt(iIndex);
            lst.Insert(iIndex, stData);
            m_arrSurveyCircle = null;
            m_arrSurveyCircle = lst.ToArray();
        }

        /// <summary>
        /// Replaces the first point matching both keys; nothing happens when there is no match.
        /// </summary>
        public void ChangeSurveyPointData(int iIdxD, int iNo, stDebugSurveyPoint stData)
        {
            int iIndex = -1;
            iIndex = GetIndexSurveyPointData(iIdxD, iNo);
            if (iIndex >= 0)
            {
                ChangeSurveyPointData(iIndex, stData);
            }
        }

        /// <summary>
        /// A null array makes DrawRefineAreaCurve skip the survey dots.
        /// </summary>
        public void ClearSurveyPointData()
        {
            m_arrSurveyCircle = null;
            GC.Collect();
        }

        /// <summary>
        /// Linear search returning the first index matching both keys, or -1.
        /// </summary>
        public int GetIndexSurveyPointData(int iIdxD, int iNo)
        {
            int iIndex = -1;
            for (int i = 0; i < m_arrSurveyCircle.Length; i++)
            {
                if (m_arrSurveyCircle[i].iIdxD == iIdxD && m_arrSurveyCircle[i].iNo == iNo)
                {
                    iIndex = i;
                    break;
                }
            }

            return iIndex;
        }
        #endregion

        #region スケール中心から370x370ピクセルのTopLeft位置を求める
        /// <summary>
        /// Computes the start of a 370-pixel window centred on image point (x, y). When the image
        /// is smaller than 370 in both directions, startX and startY are left unchanged. Example at
        /// scale 1: x = 500 gives 500 - 185 = 315, which is then pulled back if the window would
        /// pass the far edge and clamped at 0.
        /// </summary>
        private void GetStartCoordinate(int x, int y, ref int startX, ref int startY)
        {
            int width = PBX_MAIN.GetScaleWidth();
            int height = PBX_MAIN.GetScaleHeight();

            double dx = 0, dy = 0;
            if ((PBX_MAIN.Width < 370) && (PBX_MAIN.Height < 370))
            {
                return;
            }
            else
            {
                if (PBX_MAIN.Width > 370)
                {
                    dx = x - ((double)370 / (2 * PBX_MAIN.ShowScale));
                }

                if (PBX_MAIN.Height > 370)
                {
                    dy = y - ((double)370 / (2 * PBX_MAIN.ShowScale));
                }
            }

            if (dx < 0)
            {
                dx = 0;
            }
            if (dy < 0)
            {
                dy = 0;
            }

            double dEndX = PBX_MAIN.WidthBase - dx;
            double dEndY = PBX_MAIN.HeightBase - dy;
            if (dEndX < ((double)370 / PBX_MAIN.ShowScale))
            {
                dx = PBX_MAIN.GetActualValue(PBX_MAIN.Width - 370);
            }
            if (dEndY < ((double)370 / PBX_MAIN.ShowScale))
            {
                dy = PBX_MAIN.GetActualValue(PBX_MAIN.Height - 370);
            }

            if (dx < 0)
            {
                dx = 0;
            }
            if (dy < 0)
            {
                dy = 0;
            }

            startX = (int)dx;
            startY = (int)dy;
        }

        /// <summary>
        /// The visible area is the box size divided by the scale, rounded and capped at the image
        /// size. Example: box 420 at scale 2 gives 210; with width 1000 and start 900 the end would
        /// be 1110, so start moves back 110 to 790 and the centre becomes 895.
        /// </summary>
        private void GetScaleCenter(double scale, ref PointF retStart, ref PointF retCenter, ref PointF retArea)
        {
            double area_w = Math.Round((double)pbxMain.Width / scale);
            double area_h = Math.Round((double)pbxMain.Height / scale);
            double fTmp;

            if (area_w > PBX_MAIN.WidthBase)
            {
                area_w = PBX_MAIN.WidthBase;
            }
            if (area_h > PBX_MAIN.HeightBase)
            {
                area_h = PBX_MAIN.HeightBase;
            }
            fTmp = PBX_MAIN.WidthBase - (retStart.X + area_w);
            if (fTmp < 0)
            {
                retStart.X += (float)fTmp;
            }
            fTmp = PBX_MAIN.HeightBase - (retStart.Y + area_h);
            if (fTmp < 0)
            {
                retStart.Y += (float)fTmp;
            }

            retCenter.X = retStart.X + (float)Math.Round(area_w / 2);
            retCenter.Y = retStart.Y + (float)Math.Round(area_h / 2);
            retArea.X = (float)area_w;
            retArea.Y = (float)area_h;
        }

        /// <summary>
        /// Works from a centre instead of a start. Example: centre 50 with area 210 gives start
        /// -55, so the centre shifts to 105 and the start to 0. A start past the far edge is pulled
        /// back and the centre recomputed from it.
        /// </summary>
        private void GetScaleArea(double scale, ref PointF retCenter, ref PointF retStart, ref PointF retArea)
        {
            double area_w = Math.Round((double)pbxMain.Width / scale);
            double area_h = Math.Round((double)pbxMain.Height / scale);
            double fTmp;
            if (area_w > PBX_MAIN.WidthBase)
            {
                area_w = PBX_MAIN.WidthBase;
            }
            if (area_h > PBX_MAIN.HeightBase)
            {
                area_h = PBX_MAIN.HeightBase;
            }
            retArea.X = (float)area_w;
            retArea.Y = (float)area_h;
            double dStart_x = retCenter.X - Math.Round(area_w / 2);
            double dStart_y = retCenter.Y - Math.Round(area_h / 2);

            //このままではリサイズ時に画像の外を散歩することになるので、範囲内に抑える
            if (dStart_x < 0)
            {
                retCenter.X = retCenter.X + (float)(-dStart_x);
                dStart_x = 0;
            }
            fTmp = dStart_x - (PBX_MAIN.WidthBase - area_w);
            if (fTmp > 0)
            {
                dStart_x = dStart_x - fTmp;
                retCenter.X = (float)(dStart_x + Math.Round(area_w / 2));
            }
            if (dStart_y < 0)
            {
                retCenter.Y = retCenter.Y + (float)(-dStart_y);
                dStart_y = 0;
            }
            fTmp = dStart_y - (PBX_MAIN.HeightBase - area_h);
            if (fTmp > 0)
            {
                dStart_y = dStart_y - fTmp;
                retCenter.Y = (float)(dStart_y + Math.Round(area_h / 2));
            }
            retStart.X = (float)dStart_x;
            retStart.Y = (float)dStart_y;
        }
        #endregion

        //今画像の中心 ≒原点（スケールが100％の場合は中心が原点）
        private void DrawDotCenter(int x, int y)
        {
            Bitmap bmp = PBX_MAIN.DrawDot(Color.Red, x, y, 0, emDotMark.Cross);

            if (PBX_MAIN.bmpProcess != null)
            {
                PBX_MAIN.bmpProcess.Dispose();
                PBX_MAIN.bmpProcess = null;
            }

            // new Bitmap(bmp) makes an independent copy, so the temporary can be disposed straight
            // away.
            PBX_MAIN.bmpProcess = new Bitmap(bmp);
            bmp.Dispose();
            bmp = null;
        }
        /// <summary>
        /// Rounds with Math.Round's half-to-even rule before drawing: 100.5 becomes 100 and 101.5
        /// becomes 102.
        /// </summary>
        private void DrawDotCenter(double x, double y)
        {
            int ix = (int)Math.Round(x);
            int iy = (int)Math.Round(y);

            DrawDotCenter(ix, iy);
        }

        /// <summary>
        /// Does nothing when already in the requested state. Refresh repaints immediately, so the
        /// message is visible before long work on the UI thread starts.
        /// </summary>
        public void pnlAction_Show(bool bShow)
        {
            if (pnlAction.Visible.Equals(bShow) == true)
            {
                return;
            }

            pnlAction.Visible = bShow;
            this.Refresh();
        }


        #region スケール変更
        /// <summary>
        /// Converts the stored box to image coordinates (axis 0 for X, 1 for Y) and draws a 2-pixel
        /// outline: Aqua for mode 1, Gold for mode 3, Color.Empty otherwise.
        /// </summary>
        private System.Drawing.Bitmap DrawBox()
        {
            int x = PBX_MAIN.GetPosition(0, this.pSetPos.X);
            int y = PBX_MAIN.GetPosition(1, this.pSetPos.Y);
            int w = (int)PBX_MAIN.GetActualValue(this.pSetOffset.X);
            int h = (int)PBX_MAIN.GetActualValue(this.pSetOffset.Y);
            Color color = Color.Empty;
            if (ACTION_FLG == 1)
            {
                color = Color.FromArgb(255, Color.Aqua);
            }
            else if(ACTION_FLG == 3)
            {
                color = Color.FromArgb(255, Color.Gold);
            }
            Rectangle rect = new Rectangle(x, y, w, h);
            Bitmap bmp = PBX_MAIN.DrawSquare(color, rect, 2, false);
            return bmp;
        }
        #endregion

        /// <summary>
        /// Returns the largest power of ten not above the range: 840 gives 100, 0.5 gives 0.1. A
        /// range of zero or less gives NaN.
        /// </summary>
        private double GetPlotInterval(double dShowMin, double dShowMax)
        {
            double dInterval = double.NaN;

            double dDist = dShowMax - dShowMin;
            if (dDist <= 0)
            {
                return dInterval;
            }

            double dLog = Math.Log10(dDist);
            dLog = Math.Floor(dLog);
            dInterval = Math.Pow(10, dLog);
            return dInterval;
        }

        private void SetChartAxisXInterval(Chart cht, double dShowMin, double dShowMax)
        {
            double dInterval = GetPlotInterval(dShowMin, dShowMax);

            cht.ChartAreas[0].AxisX.MajorGrid.Interval = dInterval;
        }

        /// <summary>
        /// Puts a label at each multiple of the grid step between min and max, skipping negatives.
        /// Each label spans half a step on either side, so its text centres on the tick. Example:
        /// 100 to 940 with step 100 labels 100 through 900. An invalid step leaves the axis without
        /// labels.
        /// </summary>
        private void SetChtXLavel(Chart cht, double min, double max, bool bHorizontal)
        {
            cht.ChartAreas[0].AxisX.CustomLabels.Clear();

            bool bWhileLoop = true;

            double dStep = cht.ChartAreas[0].AxisX.MajorGrid.Interval;
            Predicate<double> pdDoubleChk = clsCommonUtil.checkDoubleValueEnable;
            if (pdDoubleChk(dStep) == false) { return; }

            int iStart = (int)Math.Ceiling((min / dStep));
            

            List<CustomLabel> lstLabel = new List<CustomLabel>();
            lstLabel.Clear();
            CustomLabel cLabel = null;

            int iMax = PBX_MAIN.WidthBase;
            if (bHorizontal == false)
            {
                iMax = PBX_MAIN.HeightBase;
            }

            try
            {
                // The loop stops at the first multiple outside [min, max]; multiples below zero
                // are skipped first.
                while (bWhileLoop == true)
                {

                    double dX = dStep * (iStart);
                    if (dX < 0)
                    {
                        iStart++;
                        continue;
                    }

                    if ((min <= dX) && (dX <= max))
                    {
                        string sText = "";

                        cLabel = new CustomLabel();

                        sText = dX.ToString();
 
                        cLabel.Text = sText;
                        cLabel.FromPosition = dX - (dStep / 2);
                        cLabel.ToPosition = dX + (dStep / 2);
                        cLabel.RowIndex = 0;
                        cLabel.LabelMark = LabelMarkStyle.None;
                        cht.ChartAreas[0].AxisX.CustomLabels.Add(cLabel);
                    }
                    else
                    {
                        bWhileLoop = false;
                        break;
                    }

                    iStart++;
                }
                if (cht.ChartAreas[0].AxisX.CustomLabels.Count == 0)
                {//グラフ原点をあらわすラベルがない場合は空ラベルかいとく
                    cLabel = new CustomLabel();
                    cht.ChartAreas[0].AxisX.CustomLabels.Add(cLabel);
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same labelling for the value axis; no placeholder label is added when none fits.
        /// </summary>
        private void SetChtYLavel(Chart cht, double min, double max)
        {
            cht.ChartAreas[0].AxisY.CustomLabels.Clear();
            bool bWhileLoop = true;
            double dStep = cht.ChartAreas[0].AxisY.MajorGrid.Interval;
            int iStart = (int)Math.Ceiling((min / dStep));
            Predicate<double> pdDoubleChk = clsCommonUtil.checkDoubleValueEnable;
            if (pdDoubleChk(dStep) == false) { return; }
            
            CustomLabel cLabel = null;
            try
            {
                while (bWhileLoop == true)
                {
                    double dY = dStep * (iStart);
                    if (dY < 0)
                    {
                        iStart++;
                        continue;
                    }

                    if ((min <= dY) && (dY <= max))
                    {
                        string sText = "";
                        cLabel = new CustomLabel();
                        sText = dY.ToString();
                        cLabel.FromPosition = dY - (dStep / 2);
                        cLabel.ToPosition = dY + (dStep / 2);

                        cLabel.Text = sText;
                        cLabel.RowIndex = 0;
                        cLabel.LabelMark = LabelMarkStyle.None;
                        cht.ChartAreas[0].AxisY.CustomLabels.Add(cLabel);
                    }
                    else
                    {
                        bWhileLoop = false;
                        break;
                    }

                    iStart++;
                }
                

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores one ring; the circle points are copied, so the caller may reuse its array. It
        /// shows the next time DrawImg runs with the ring flag on.
        /// </summary>
        public void SetRangeRingInfo(double dCenter_x, double dCenter_y, double dRadius, double dIn_width, double dOut_width, double dHorizontal, double dVertical, Point[] arrPos)
        {
            cRangeRingInfo info = new cRangeRingInfo();

            info.dCenterX = dCenter_x;
            info.dCenterY = dCenter_y;
            info.dRadius = dRadius;
            info.dInWidth = dIn_width;
            info.dOutWidth = dOut_width;
            info.dHorizontal = dHorizontal;
            info.dVertical = dVertical;
            info.posArrCircle = new Point[arrPos.Length];
            Array.Copy(arrPos, info.posArrCircle, arrPos.Length);

            ARR_RANGERING.Add(info);
        }
     
        public void DrawScale(double scale, int centerX = 0, int centerY = 0)
        {
        }

        /// <summary>
        /// Returns the display to default brightness and the stored zoom state. SetInit with no
        /// arguments resets the intensity settings, but PREVIOUS_BRIGHT keeps its values.
        /// </summary>
        public void DrawReset()
        {
            pnlAction_Show(true);

            pbxMain.Cursor = Cursors.Default;

            SetInit();

            InitControl();

            InitChart();

            DrawImg(Color.Empty);

            LoadImage();

            pnlAction_Show(false);
        }

        private void btnReset_Click(object sender, System.EventArgs e)
        {
            DrawReset();
        }

        /// <summary>
        /// Toggles box-zoom mode between 0 and 1 and sets both ACTION_FLG and ACTION_MODE together.
        /// </summary>
        private void btnScale_Click(object sender, EventArgs e)
        {
            if (ACTION_FLG == 1)
            {
                ACTION_FLG = 0;
                ACTION_MODE = 0;
                return;
            }
            
            ACTION_FLG = 1;
            ACTION_MODE = 1;
        }

        private void btnBright_Click(object sender, EventArgs e)
        {
            if (this.m_iOpenCloseAnimationNow != -1)
            {
                return;
            }

            clsGuiUtil.BeginUpdate(this);
            this.m_iOpenCloseAnimationNow = 0;
            this.tmOpenClose.Interval = 20;

            this.m_bBrightOpen = !this.m_bBrightOpen;
            if(this.m_bBrightOpen == true)
            {
                this.pnlDummy.Width = 1;
                this.pnlDummy.Height = 1;
            }
            else
            {
                this.pnlDummy.Width = this.pnlBright.Width;
                this.pnlDummy.Height = this.pnlBright.Height;
            }
            this.pnlDummy.Visible = true;

            if (this.m_bBrightOpen == false)
            {
                this.pnlBright.Visible = false;
            }

            clsGuiUtil.EndUpdate(this);
            this.Refresh();
            
            this.tmOpenClose.Start();
        }

        /// <summary>
        /// Sets the final panel state and button colours from m_bBrightOpen, and clears the box
        /// position and size.
        /// </summary>
        private void ShowBright(bool bOpen)
        {
            if (m_bBrightOpen == false)
            {
                btnScale.BackColor = BTN_PASSIVE;
                btnBright.BackColor = BTN_PASSIVE;
                pnlBright.Visible = false;
                pnlBright.Enabled = false;
            }
            else
            {
                btnBright.BackColor = BTN_ACTIVE;
                pnlBright.BringToFront();
                pnlBright.Visible = true;
                pnlBright.Enabled = true;
            }

            pSetPos = new Point(0, 0);
            pSetOffset = new Point(0, 0);
        }

        /// <summary>
        /// Clears the action mode, then toggles the brightness panel through the same animated
        /// path.
        /// </summary>
        private void all_btnCancel_Click(object sender, System.EventArgs e)
        {
            ACTION_FLG = 0;
            ACTION_MODE = 0;
            btnBright_Click(sender, e);
        }

        /// <summary>
        /// Resets the intensity settings on the display object and reloads the panel; the picture
        /// is not redrawn until Draw is pressed.
        /// </summary>
        private void btnB_Reset_Click(object sender, EventArgs e)
        {
            this.PBX_MAIN.ResetDataIntensity();

            ntbB_High.Value = PBX_MAIN.MaxValue;
            ntbB_Low.Value = PBX_MAIN.MinValue;
            ntbB_Ave.Value = PBX_MAIN.AveValue;
            ntbB_Bright.Value = (decimal)PBX_MAIN.BrightScale;
            ckbReversal.Checked = PBX_MAIN.Reversal;
        }

        /// <summary>
        /// Stores the panel values only when the sender is the Draw button, matched by control
        /// name.
        /// </summary>
        private void SetPrevCtrlParam(object sender)
        {
            Control target = (Control)sender;
            if (target.Name.Equals("btnB_Draw") == true)
            {
                
                this.PREVIOUS_BRIGHT.bReversal = ckbReversal.Checked;
                this.PREVIOUS_BRIGHT.lMax = (long)ntbB_High.Value;
                this.PREVIOUS_BRIGHT.lMin = (long)ntbB_Low.Value;
                this.PREVIOUS_BRIGHT.lAve = (long)ntbB_Ave.Value;
                this.PREVIOUS_BRIGHT.dBright = (double)ntbB_Bright.Value;
            }
        }

        /// <summary>
        /// For the Draw button it applies the stored brightness to the display object, rebuilds and
        /// reloads the picture, clears the action mode and closes the panel through
        /// btnBright_Click. Controls stay locked and the busy panel stays up meanwhile.
        /// </summary>
        private void btnRedraw_Click(object sender, System.EventArgs e)
        {

            this.pnlAction_Show(true);

            this.LockControl(false);

            Control selCtrl = (Control)sender;

            this.SetPrevCtrlParam(sender);

            if (selCtrl.Name.Equals("btnB_Draw") == true)
            {
                this.PBX_MAIN.Reversal = this.PREVIOUS_BRIGHT.bReversal;
                this.PBX_MAIN.MaxValue = this.PREVIOUS_BRIGHT.lMax;
                this.PBX_MAIN.MinValue = this.PREVIOUS_BRIGHT.lMin;
                this.PBX_MAIN.AveValue = this.PREVIOUS_BRIGHT.lAve;
                this.PBX_MAIN.BrightScale = PREVIOUS_BRIGHT.dBright;

                m_bReversal = PREVIOUS_BRIGHT.bReversal;
                this.DrawImg(Color.Empty);
                this.LoadImage();

                ACTION_FLG = 0;
      
                btnBright_Click(sender, e);

            }

            this.LockControl(true);

            this.pnlAction_Show(false);
        }

        /// <summary>
        /// Resets the graphics and sets a matrix at the current scale whose offsets are the margins
        /// times that scale, then reloads. Example: margin 20 at scale 0.5 gives offsets of 10.
        /// </summary>
        private void btnHome_Click(object sender, System.EventArgs e)
        {
            if (this.m_cPictImage != null)
            {
                this.m_cPictImage.ResetGraphics();

                double dsx = m_cPictImage.MarginWidth;
                double dsy = m_cPictImage.MarginHeight;
                double dScale = m_cPictImage.MainScale;

                double dX = dsx * dScale;
                double dY = dsy * dScale;
                this.m_cPictImage.SetMatrix(dScale, dX, dY);
                this.LoadImage();
            }
        }

        #region trackbar
        /// <summary>
        /// The horizontal bar selects an image column and redraws the vertical chart; the vertical
        /// bar, inverted, selects a row and redraws the horizontal chart. The target chart is
        /// cleared first, so it stays empty when the position falls outside the image.
        /// </summary>
        private void trb_ValueChanged(object sender, EventArgs e)
        {
            this.Refresh();
            TrackBar trb = (TrackBar)sender;
            int value = 0;
            Point pTemp = new Point();

            switch (trb.Name)
            {
                case "trbHorizontal":
                    chtVertical.Series.Clear();
                    value = trbHorizontal.Value;
                    pTemp = m_cPictImage.GetActualPositionToMain(value, 0);
                    if (pTemp.X >= 0 && pTemp.X <= m_cPictImage.MainWidth)
                    {
                        DrawGraph(false, pTemp.X);
                    }
                    string sDebug = "Horizontal: Value = " + value.ToString() + " ActPos = " + pTemp.X.ToString();
                    break;
                case "trbVertical":
                    chtHorizontal.Series.Clear();
                    value = trbVertical.Maximum - trbVertical.Value;
                    pTemp = m_cPictImage.GetActualPositionToMain(0, value);
                    if (pTemp.Y >= 0 && pTemp.Y <= m_cPictImage.MainHeight)
                    {
                        DrawGraph(true, pTemp.Y);
                    }
                    sDebug = "Vertical: Value = " + value.ToString() + " ActPos = " + pTemp.Y.ToString();
                    break;
                default:
                    break;
            }
            lblTrb_SetValue();
            lblPictArea_SetValue();
            this.Refresh();
        }
        #endregion

        private void pbxMain_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            
        }
        #region tools
        /// <summary>
        /// One switch for every interactive panel and track bar; callers pass false before long
        /// redraws and true afterwards.
        /// </summary>
        public void LockControl(bool bEnable)
        {
            pnlTool.Enabled = bEnable;
            pnlScale.Enabled = bEnable;
            pnlPbx.Enabled = bEnable;
            pnlBright.Enabled = bEnable;
            trbHorizontal.Enabled = bEnable;
            trbVertical.Enabled = bEnable;
            this.Refresh();

            return;
        }

        private void ntbScaleParam_Enter(object sender, EventArgs e)
        {
            clsGuiUtil.control_Enter(sender, e);
            ((NumericUpDown)sender).ForeColor = Color.Black;
        }

        private void ntbScale_Leave(object sender, EventArgs e)
        {
            clsGuiUtil.ntb_Leave(sender, e);
        }

        /// <summary>
        /// Forwards the value to the slider, which does the zoom. Both controls get the same range
        /// in Init and InitControl, so the assignment stays in range.
        /// </summary>
        private void ntbScale_ValueChanged(object sender, EventArgs e)
        {
            int w_value = (int)ntbScale.Value;
            tbScale.Value = w_value;
        }

        /// <summary>
        /// Zooms about the box centre: for a 420x370 box, a value of 250 gives scale 2.5 about
        /// (210,185). Exceptions are swallowed.
        /// </summary>
        private void tbScale_ValueChanged(object sender, EventArgs e)
        {
            this.Refresh();
            try
            {
                double scale = tbScale.Value / (double)100;
                int cenX = (int)(pbxMain.Width / 2);
                int cenY = (int)(pbxMain.Height / 2);

                pbxMain_SetScale(cenX, cenY, scale); //スケールを調整させる　＝　拡大縮小を固定値で行がなう。
            }
            catch (Exception)
            {
            }
        }

        private void lblTopLeft_SetValue()
        {
            lblTopLeft.Text = this.m_cPictImage.TopLeftX.ToString("0.0") + ", " + this.m_cPictImage.TopLeftY.ToString("0.0");
        }

        /// <summary>
        /// The vertical value is inverted, like the track bar itself, so it reads as a row counted
        /// from the top.
        /// </summary>
        private void lblTrb_SetValue()
        {
            lblHoriValue.Text = trbHorizontal.Value.ToString();
            lblVertValue.Text = (trbVertical.Maximum - trbVertical.Value).ToString();
        }

        /// <summary>
        /// Shows each chart's X range, which is the image range currently profiled: rows for the
        /// vertical chart, columns for the horizontal one.
        /// </summary>
        private void lblPictArea_SetValue()
        {
            lblVertArea.Text = chtVertical.ChartAreas[0].AxisX.Minimum.ToString("0.0") + " - " + chtVertical.ChartAreas[0].AxisX.Maximum.ToString("0.0");
            lblHoriArea.Text = chtHorizontal.ChartAreas[0].AxisX.Minimum.ToString("0.0") + " - " + chtHorizontal.ChartAreas[0].AxisX.Maximum.ToString("0.0");
        }

        /// <summary>
        /// Up to three decimals with trailing zeros dropped: 12.5 shows as 12.5 and 3.14159 as
        /// 3.142. bDef shows the placeholder instead.
        /// </summary>
        private void lblIntensity_SetText(double dData, bool bDef = false)
        {
            string data = DEF_STR;
            if (bDef == false)
            {
                data = string.Format("{0:0.###}", dData);
            }

            lblIntensity.Text = data;


        }

        /// <summary>
        /// bDef shows the placeholder; otherwise both coordinates are formatted with the 5-digit
        /// format from clsCommonUtil.
        /// </summary>
        private void lblCenter_SetValue(bool bDef = false)
        {
            string Cen = DEF_STR;
            if (bDef == false)
            {
                Cen = "X=" + CENTER.X.ToString(clsCommonUtil.getFormatToString(5)) + ", Y=" + CENTER.Y.ToString(clsCommonUtil.getFormatToString(5));
            }

            lblCenter.Text = Cen;
        }

        private void tmOpenClose_Tick(object sender, EventArgs e)
        {
            this.tmOpenClose.Stop();
            
            this.m_iOpenCloseAnimationNow++;
            
            if (this.m_iOpenCloseAnimationNow >= PANEL_OPENCLOSE_ANIMATION_NUM)
            {
                this.pnlDummy.Visible = false;
                this.m_iOpenCloseAnimationNow = -1;
                this.ShowBright(this.m_bBrightOpen);
                return;
            }

            int w = (PANEL_BRIGHT_WIDTH / PANEL_OPENCLOSE_ANIMATION_NUM) * this.m_iOpenCloseAnimationNow;
            int h = (PANEL_BRIGHT_HEIGHT / PANEL_OPENCLOSE_ANIMATION_NUM) * this.m_iOpenCloseAnimationNow;

            if (this.m_bBrightOpen == false)
            {
                w = PANEL_BRIGHT_WIDTH - w;
                h = PANEL_BRIGHT_HEIGHT - h;
            }
            this.pnlDummy.Width = (int)w;
            this.pnlDummy.Height = (int)h;
            this.Refresh();
            this.tmOpenClose.Start();
        }

        void uclPictBox_VisibleChanged(object sender, EventArgs e)
        {
            string sDebug = "";

            sDebug = "uclPict Visible=" + this.Visible.ToString() + "\r\n";
            sDebug += "Location(" + this.Location.X.ToString() + ", " + this.Location.Y.ToString() + ")";
        }
        #endregion tools
    }
}
