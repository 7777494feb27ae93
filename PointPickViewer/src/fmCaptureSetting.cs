/*
 * Renders a copy of a chart to a bitmap at a size and font the user picks, shows it in a pannable,
 * zoomable preview, and returns the chosen size, font and save path to the caller. The constructor
 * builds the controls and clones the caller's chart. Load and the Preview button call CreateImage,
 * which renders the clone through CaptureChart and GetImage into m_bmp. m_bmp is then drawn into
 * the picture box's buffer through m_mat, which mouse drags translate and the trackbar scales.
 * Save fills CaptureSize, FontSize and SaveFile and closes with DialogResult.OK; the caller reads
 * those properties afterwards.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using clsGuiUtil = clsImgAggrPrj.clsGuiUtil;
using clsCommonUtil = clsImgAggrPrj.clsCommonUtil;

namespace PointPickViewer
{
    public partial class fmCaptureSetting : Form
    {
        /// <summary>
        /// Default axis font size for the capture. It is also reused as a 20-pixel horizontal
        /// margin in SetControlPosition and pnlAction_SetVisible.
        /// </summary>
        private const int DEF_CAPTURE_FONT_SIZE = 20;

        /// <summary>
        /// The form's own clone of the caller's chart. CaptureChart resizes it and changes its
        /// fonts on every capture, so these settings carry over from one preview to the next.
        /// </summary>
        private global::System.Windows.Forms.DataVisualization.Charting.Chart m_chtCapture = null;

        /// <summary>
        /// Set only in btnEntry_Click after the user confirms; until then it is the default Point
        /// (0,0).
        /// </summary>
        public Point CaptureSize
        {
            get { return m_pCaptureSize; }
        }
        /// <summary>
        /// Stays empty unless the save dialog returns a path, so the caller should only read it
        /// after DialogResult.OK.
        /// </summary>
        public String SaveFile
        {
            get { return m_sSaveFile; }
        }
        /// <summary>
        /// Like CaptureSize, it is assigned only on confirmed Save and is 0 before that.
        /// </summary>
        public int FontSize
        {
            get { return m_iFontSize; }
        }

        /// <summary>
        /// Current preview zoom, where 1 means 100%. It is reset to 1 on each CreateImage and set
        /// to trackbar value / 100 when the slider moves.
        /// </summary>
        private double m_dShowScale = 1;

        //--------------------
        // Vaiable
        //--------------------
        private Point m_pDefSize, m_pCaptureSize;
        /// <summary>
        /// Height divided by width of the default size, used by ntbImgScale_Leave to keep the
        /// ratio. For 800x600 it is 0.75.
        /// </summary>
        private double m_dImageRate;
        private int m_iFontSize;
        /// <summary>
        /// The order of this array sets the order of the filter entries in the save dialog.
        /// </summary>
        String[] ARR_IMG_TYPE = { ".jpg", ".png", ".bmp" };
        private String m_sSaveFile = "";

        // used mouse functuon
        private Graphics m_g;
        /// <summary>
        /// Transform applied when drawing m_bmp into the picture box buffer. It stays null until
        /// the second pctPltImg_SetMatrix call inside CreateImage copies it from m_g, so
        /// SetImageScale needs CreateImage to have run.
        /// </summary>
        private System.Drawing.Drawing2D.Matrix m_mat;
        /// <summary>
        /// Full-resolution capture of the chart. Mouse and drawing handlers return early while it
        /// is null.
        /// </summary>
        private Bitmap m_bmp = null;
        /// <summary>
        /// True while a left-button drag is panning the preview.
        /// </summary>
        private bool m_bMsCaption;
        /// <summary>
        /// Stored in picture-box client coordinates after clamping; MouseMove turns the difference
        /// from it into the pan delta.
        /// </summary>
        private Point m_posMainLastMsPos;             //overview get screen position for recent used mouse

        public fmCaptureSetting(Point pDefSize, System.Windows.Forms.DataVisualization.Charting.Chart cht)
        {
            // The designer controls must exist before Init changes their properties.
            this.InitializeComponent();

            this.Init(pDefSize);
            // Uses double division, so a zero default width yields Infinity (or NaN if the height
            // is also zero) instead of throwing.
            m_dImageRate = ((double)pDefSize.Y / (double)pDefSize.X);

            // CloneChart reads cht.Width directly, so a null chart raises an exception here.
            this.m_chtCapture = this.CloneChart(cht);

            String sMesPltLoad = "";
            if (this.m_chtCapture != null) { sMesPltLoad = "Plot loading... OK"; } else { sMesPltLoad = "Plot loading... NG"; }
            System.Console.WriteLine(sMesPltLoad);

            return;
        }

        // Initialize Functions --------------------

        private void Init(Point pDefSize)
        {
            // Kept as a separate copy so btnSizeReset can restore the starting dimensions.
            this.m_pDefSize = new Point(pDefSize.X, pDefSize.Y);
            this.SetControl(pDefSize);
            this.SetTabIndex();
            this.SetCtrlZOrder();
            // Handlers are attached only after SetControl, so the values set there (for example
            // trbScale.Value = 50) do not raise trbScale_ValueChanged or other handlers.
            this.InitEvent();
            // Runs last because the layout is derived from control sizes that are already final.
            this.SetControlPosition();
            return;
        }
        private void SetControl(Point pDefSize)
        {
            // Form
            this.Text = "Capture plot";

            this.ntbCapImgWidth.DecimalPlaces = 0;
            // Replaces the designer maximum of 10000. Minimum 0 allows an empty size, which
            // CheckEntry rejects when saving.
            this.ntbCapImgWidth.Maximum = decimal.MaxValue;
            this.ntbCapImgWidth.Minimum = (decimal)0;
            this.ntbCapImgWidth.Increment = (decimal)1;
            this.ntbCapImgWidth.Value = (decimal)pDefSize.X;

            this.ntbCapImgHeight.DecimalPlaces = 0;
            this.ntbCapImgHeight.Maximum = decimal.MaxValue;
            this.ntbCapImgHeight.Minimum = (decimal)0;
            this.ntbCapImgHeight.Increment = (decimal)1;
            this.ntbCapImgHeight.Value = (decimal)pDefSize.Y;

            this.ntbCapImgFont.DecimalPlaces = 0;
            this.ntbCapImgFont.Maximum = decimal.MaxValue;
            // Font minimum is 1, so a zero-point font cannot be entered.
            this.ntbCapImgFont.Minimum = (decimal)1;
            this.ntbCapImgFont.Increment = (decimal)1;
            this.ntbCapImgFont.Value = (decimal)DEF_CAPTURE_FONT_SIZE;

            this.ckbCapScale.Checked = true;

            // trackvar
            this.trbScale.Minimum = 50;
            // Temporary 50–100 range. CreateImage replaces Minimum with the fit-to-box percentage
            // of the real capture.
            this.trbScale.Maximum = 100;
            this.trbScale.Value = 50;
            this.trbScale.TickFrequency = 1;
            this.trbScale.SmallChange = 1;
            this.trbScale.LargeChange = 10;

            // Action Message
            this.lblScale_SetText(true);
            // Hides the overlay at start. It only appears around the blocking work in
            // btnPreview_Click.
            this.pnlAction_SetVisible(false);

            // picture
            this.pctPltImg_SetMatrix();

            // pctPltImg_SetMatrix above creates the buffer bitmap and m_g. m_g is still null
            // before it, so m_mat stays null here.
            return;
        }
        private void SetControlPosition()
        {
            // Every position below is derived from the 500x300 picture box at (8,63). Worked
            // through: group 518x403, panel 524x411, Close at left 454 and top 416, Save at 329,
            // form 549x484.
            clsGuiUtil.BeginUpdate(this);
            // The start position is switched to Manual during the size changes, and the last step
            // sets it back to CenterParent.
            this.StartPosition = FormStartPosition.Manual;

            this.btnPreview.Left = this.pctPltImg.Left + this.pctPltImg.Width - this.btnPreview.Width;

            this.lblScale.Top = this.pctPltImg.Top + this.pctPltImg.Height + 5;
            // Right-aligns the slider 30 pixels short of the picture's right edge: 508 - 30 - 300
            // = 178.
            this.trbScale.Left = this.pctPltImg.Left + this.pctPltImg.Width - 30 - this.trbScale.Width;

            this.grpCapture.Width = this.pctPltImg.Left + this.pctPltImg.Width + 10;
            this.grpCapture.Height = this.pctPltImg.Top + this.pctPltImg.Height + 40;

            this.pnlCapture.Width = this.grpCapture.Left + this.grpCapture.Width + 3;
            this.pnlCapture.Height = this.grpCapture.Top + this.grpCapture.Height + 3;

            this.btnClose.Left = this.pnlCapture.Left + this.pnlCapture.Width - this.btnClose.Width;
            this.btnClose.Top = this.pnlCapture.Top + this.pnlCapture.Height + 3;
            // Save sits 50 pixels to the left of Close.
            this.btnEntry.Left = this.btnClose.Left - 50 - this.btnEntry.Width;
            this.btnEntry.Top = this.btnClose.Top;

            this.Width = this.btnClose.Left + this.btnClose.Width + DEF_CAPTURE_FONT_SIZE;
            this.Height = this.btnClose.Top + this.btnClose.Height + 45;

            this.StartPosition = FormStartPosition.CenterParent;
            clsGuiUtil.EndUpdate(this);
            return;
        }
        private void InitEvent()
        {
            this.Load += new EventHandler(this.fmCaptureSetting_Load);
            this.FormClosing += new FormClosingEventHandler(this.fmCaptureSetting_FormClosing);

            // Width and height share ntbImgScale_Leave, which keeps the aspect ratio. The font box
            // only uses the common leave handler.
            this.ntbCapImgWidth.Enter += new EventHandler(clsGuiUtil.control_Enter);
            this.ntbCapImgWidth.Leave += new EventHandler(this.ntbImgScale_Leave);
            this.ntbCapImgHeight.Enter += new EventHandler(clsGuiUtil.control_Enter);
            this.ntbCapImgHeight.Leave += new EventHandler(this.ntbImgScale_Leave);
            this.ntbCapImgFont.Enter += new EventHandler(clsGuiUtil.control_Enter);
            this.ntbCapImgFont.Leave += new EventHandler(clsGuiUtil.ntb_Leave);

            this.btnSizeReset.Click += new EventHandler(this.btnSizeReset_Click);

            this.btnPreview.Click += new EventHandler(this.btnPreview_Click);
            this.btnEntry.Click += new EventHandler(this.btnEntry_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);

            this.trbScale.ValueChanged += new EventHandler(this.trbScale_ValueChanged);

            this.pctPltImg.MouseCaptureChanged += new EventHandler(this.pctPltImg_MouseCaptureChanged);
            this.pctPltImg.MouseDown += new MouseEventHandler(this.pctPltImg_MouseDown);
            this.pctPltImg.MouseEnter += new EventHandler(this.pctPltImg_MouseEnter);
            this.pctPltImg.MouseMove += new MouseEventHandler(this.pctPltImg_MouseMove);
            this.pctPltImg.MouseUp += new MouseEventHandler(this.pctPltImg_MouseUp);

            return;
        }

        private void SetTabIndex()
        {
            int iTab = 0;
            // Counts restart for the grouped controls below because tab order is kept separately
            // for each container. The form orders panel, Save, Close; the group orders its own
            // children.
            this.pnlCapture.TabIndex = iTab++;
            this.btnEntry.TabIndex = iTab++;
            this.btnClose.TabIndex = iTab++;

            iTab = 0;
            this.ntbCapImgWidth.TabIndex = iTab++;
            this.ntbCapImgHeight.TabIndex = iTab++;
            this.ckbCapScale.TabIndex = iTab++;
            this.btnSizeReset.TabIndex = iTab++;
            this.ntbCapImgFont.TabIndex = iTab++;
            this.btnPreview.TabIndex = iTab++;

            return;
        }
        private void SetCtrlZOrder()
        {
            // Keeps the "Loading..." overlay above the capture panel and picture box when it is
            // made visible.
            this.pnlAction.BringToFront();
            return;
        }

        //--------------------
        // Image Functions
        //--------------------

        private void CreateImage()
        {
            String sErr = "";
            int iWidth = (int)this.ntbCapImgWidth.Value;
            int iHeight = (int)this.ntbCapImgHeight.Value;
            int iFontSize = (int)this.ntbCapImgFont.Value;
            // The previous capture is disposed before replacing it. If the new capture fails,
            // m_bmp stays null and the preview stops reacting to mouse input.
            if (this.m_bmp != null)
            {
                this.m_bmp.Dispose();
                this.m_bmp = null;
            }
            // Any error text returned in sErr is not used further in this method.
            this.m_bmp = this.CaptureChart(iWidth, iHeight, iFontSize, ref sErr);
            if (this.m_bmp != null)
            {
                // Translating by the negative offset in device space cancels any panning, so each
                // new capture starts at the picture's top-left corner.
                if (this.m_mat != null)
                {
                    if (this.m_mat.OffsetX != 0 || this.m_mat.OffsetY != 0)
                    {
                        this.pctPltImg_MoveImage((int)-this.m_mat.OffsetX, (int)-this.m_mat.OffsetY);
                    }
                }
                this.pctPltImg_SetImage();

                // Rebuilds the buffer and Graphics object, and copies the current transform into
                // m_mat. Graphics.Transform returns a copy, so m_mat stays valid after m_g is
                // disposed.
                this.pctPltImg_SetMatrix();

                this.m_dShowScale = 1;
                // The smallest zoom that still fits the whole capture inside the picture box. It
                // becomes the lower end of the slider.
                double dScaleMin = this.GetImageScale(this.m_bmp);

                // Detached so that changing Minimum and Value below does not call SetImageScale a
                // second time through the handler.
                this.trbScale.ValueChanged -= this.trbScale_ValueChanged;

                // Example: a 1000x400 capture gives a fit scale of 0.5, so the slider runs from 50
                // to 100. GetImageScale never returns more than 1, so Minimum never exceeds
                // Maximum.
                this.trbScale.Minimum = (int)Math.Round(dScaleMin * 100, 0);
                // Resets the matrix scale to 1, giving a 100% view regardless of the previous
                // zoom.
                this.SetImageScale(this.m_dShowScale);

                this.lblScale_SetText(false, this.m_dShowScale);
                this.trbScale.Value = (int)Math.Round(this.m_dShowScale * 100, 0);

                this.trbScale.ValueChanged += trbScale_ValueChanged;

            }
            // Processes pending messages so the redrawn preview appears before the caller
            // continues.
            Application.DoEvents();
            return;
        }
        private bool CheckEntry(ref String retErr)
        {
            retErr = "";
            bool bRet = true;

            // Both checks run, so an empty width and an empty height are reported together in one
            // message.
            if (this.ntbCapImgWidth.Value == (decimal)0)
            {
                bRet = false;
                retErr += "- Please entry image width.\r\n";
            }
            if (this.ntbCapImgHeight.Value == (decimal)0)
            {
                bRet = false;
                retErr += "- Please entry image height.\r\n";
            }

            return bRet;
        }

        //--------------------
        // Chart Image functions
        //--------------------

        private System.Windows.Forms.DataVisualization.Charting.Chart CloneChart(System.Windows.Forms.DataVisualization.Charting.Chart chtSource)
        {
            // Only the first chart area is copied, with its axes, grid, cursor, 3D, inner-plot and
            // shadow settings. Legends are cleared and not copied.
            System.Windows.Forms.DataVisualization.Charting.Chart chtRet = new System.Windows.Forms.DataVisualization.Charting.Chart();

            chtRet.Series.Clear();
            chtRet.Legends.Clear();
            chtRet.Width = chtSource.Width;
            chtRet.Height = chtSource.Height;

            chtRet.ChartAreas.Add(chtSource.ChartAreas[0].Name);
            chtRet.ChartAreas[0].AxisX.LabelAutoFitStyle = chtSource.ChartAreas[0].AxisX.LabelAutoFitStyle;
            chtRet.ChartAreas[0].AxisY.LabelAutoFitStyle = chtSource.ChartAreas[0].AxisY.LabelAutoFitStyle;
            chtRet.ChartAreas[0].AxisX.LabelStyle.Font = chtSource.ChartAreas[0].AxisX.LabelStyle.Font;
            chtRet.ChartAreas[0].AxisY.LabelStyle.Font = chtSource.ChartAreas[0].AxisY.LabelStyle.Font;
            chtRet.ChartAreas[0].AxisX.TitleFont = chtSource.ChartAreas[0].AxisX.LabelStyle.Font;
            chtRet.ChartAreas[0].AxisY.TitleFont = chtSource.ChartAreas[0].AxisX.LabelStyle.Font;
            chtRet.ChartAreas[0].CursorX.AutoScroll = chtSource.ChartAreas[0].CursorX.AutoScroll;
            chtRet.ChartAreas[0].CursorY.AutoScroll = chtSource.ChartAreas[0].CursorY.AutoScroll;
            chtRet.ChartAreas[0].CursorX.IsUserSelectionEnabled = chtSource.ChartAreas[0].CursorX.IsUserSelectionEnabled;
            chtRet.ChartAreas[0].CursorY.IsUserSelectionEnabled = chtSource.ChartAreas[0].CursorY.IsUserSelectionEnabled;
            chtRet.ChartAreas[0].InnerPlotPosition.Auto = chtSource.ChartAreas[0].InnerPlotPosition.Auto;
            chtRet.ChartAreas[0].InnerPlotPosition.Width = chtSource.ChartAreas[0].InnerPlotPosition.Width;
            chtRet.ChartAreas[0].InnerPlotPosition.Height = chtSource.ChartAreas[0].InnerPlotPosition.Height;
            chtRet.ChartAreas[0].InnerPlotPosition.X = chtSource.ChartAreas[0].InnerPlotPosition.X;
            chtRet.ChartAreas[0].InnerPlotPosition.Y = chtSource.ChartAreas[0].InnerPlotPosition.Y;
            chtRet.ChartAreas[0].AxisX.Interval = chtSource.ChartAreas[0].AxisX.Interval;
            chtRet.ChartAreas[0].AxisY.Interval = chtSource.ChartAreas[0].AxisY.Interval;
            chtRet.ChartAreas[0].AxisX.MajorGrid.Interval = chtSource.ChartAreas[0].AxisX.MajorGrid.Interval;
            chtRet.ChartAreas[0].AxisY.MajorGrid.Interval = chtSource.ChartAreas[0].AxisY.MajorGrid.Interval;
            chtRet.ChartAreas[0].AxisX.MajorGrid.LineColor = chtSource.ChartAreas[0].AxisX.MajorGrid.LineColor;
            chtRet.ChartAreas[0].AxisY.MajorGrid.LineColor = chtSource.ChartAreas[0].AxisY.MajorGrid.LineColor;
            chtRet.ChartAreas[0].Area3DStyle.Enable3D = chtSource.ChartAreas[0].Area3DStyle.Enable3D;
            chtRet.ChartAreas[0].Area3DStyle.WallWidth = chtSource.ChartAreas[0].Area3DStyle.WallWidth;
            chtRet.ChartAreas[0].Area3DStyle.LightStyle = chtSource.ChartAreas[0].Area3DStyle.LightStyle;
            chtRet.ChartAreas[0].Area3DStyle.Inclination = chtSource.ChartAreas[0].Area3DStyle.Inclination;
            chtRet.ChartAreas[0].Area3DStyle.Rotation = chtSource.ChartAreas[0].Area3DStyle.Rotation;
            chtRet.ChartAreas[0].Area3DStyle.PointGapDepth = chtSource.ChartAreas[0].Area3DStyle.PointGapDepth;
            chtRet.ChartAreas[0].Area3DStyle.PointDepth = chtSource.ChartAreas[0].Area3DStyle.PointDepth;
            chtRet.ChartAreas[0].AxisX.Maximum = chtSource.ChartAreas[0].AxisX.Maximum;
            chtRet.ChartAreas[0].AxisX.Minimum = chtSource.ChartAreas[0].AxisX.Minimum;

            chtRet.ChartAreas[0].AxisX.Maximum = chtSource.ChartAreas[0].AxisX.Maximum;
            chtRet.ChartAreas[0].AxisX.Minimum = chtSource.ChartAreas[0].AxisX.Minimum;

            chtRet.ChartAreas[0].AxisY.Maximum = chtSource.ChartAreas[0].AxisY.Maximum;
            chtRet.ChartAreas[0].AxisY.Minimum = chtSource.ChartAreas[0].AxisY.Minimum;
            chtRet.ChartAreas[0].AxisY.Maximum = chtSource.ChartAreas[0].AxisY.Maximum;
            chtRet.ChartAreas[0].AxisY.Minimum = chtSource.ChartAreas[0].AxisY.Minimum;
            chtRet.ChartAreas[0].AxisX.CustomLabels.Clear();
            chtRet.ChartAreas[0].AxisY.CustomLabels.Clear();
            // Custom labels are added as the source's own objects, not new copies.
            for (int i = 0; i < chtSource.ChartAreas[0].AxisX.CustomLabels.Count; i++)
            {
                chtRet.ChartAreas[0].AxisX.CustomLabels.Add(chtSource.ChartAreas[0].AxisX.CustomLabels[i]);
            }
            for (int i = 0; i < chtSource.ChartAreas[0].AxisY.CustomLabels.Count; i++)
            {
                chtRet.ChartAreas[0].AxisY.CustomLabels.Add(chtSource.ChartAreas[0].AxisY.CustomLabels[i]);
            }

            for (int i = 0; i < chtSource.Series.Count; i++)
            {
                // Adds the source's Series instances themselves, not copies of them.
                chtRet.Series.Add(chtSource.Series[i]);
            }

            chtRet.ChartAreas[0].ShadowColor = chtSource.ChartAreas[0].ShadowColor;
            chtRet.ChartAreas[0].ShadowOffset = chtSource.ChartAreas[0].ShadowOffset;
            chtRet.AntiAliasing = chtSource.AntiAliasing;

            return chtRet;

        }
        private Bitmap CaptureChart(int iWidth, int iHeight, int iFontSize, ref String retErr)
        {
            // Packs the two sizes into a Point for the main overload.
            Point pSize = new Point(iWidth, iHeight);
            return this.CaptureChart(pSize, iFontSize, ref retErr);
        }
        private Bitmap CaptureChart(Point pSize, int iFontSize, ref String retErr)
        {
            retErr = "";
            Bitmap bmpRet = null;

            System.Windows.Forms.DataVisualization.Charting.Chart cht = null;

            try
            {
                // Works directly on the stored clone, so its size and fonts are changed for good.
                cht = this.m_chtCapture;

                cht.AntiAliasing = System.Windows.Forms.DataVisualization.Charting.AntiAliasingStyles.All;

                cht.Width = pSize.X;
                cht.Height = pSize.Y;

                // A new font of the requested size is created on each capture and shared by both
                // axis labels and titles.
                cht.ChartAreas[0].AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", iFontSize, System.Drawing.FontStyle.Regular);
                cht.ChartAreas[0].AxisY.LabelStyle.Font = cht.ChartAreas[0].AxisX.LabelStyle.Font;
                cht.ChartAreas[0].AxisX.TitleFont = cht.ChartAreas[0].AxisX.LabelStyle.Font;
                cht.ChartAreas[0].AxisY.TitleFont = cht.ChartAreas[0].AxisX.LabelStyle.Font;

                // An exception here, for example from a zero or oversized bitmap dimension, is
                // caught below and returned as null with the message in retErr.
                bmpRet = this.GetImage(cht);

            }
            catch (Exception err)
            {
                if (bmpRet != null)
                {
                    bmpRet.Dispose();
                    bmpRet = null;
                }
                retErr = err.Message;
            }
            finally
            {
                // Only clears the local reference; m_chtCapture itself is kept.
                if (cht != null) { cht = null; }
            }

            return bmpRet;
        }
        private Bitmap GetImage(System.Windows.Forms.Control c)
        {
            // The output matches the control's current Size, which CaptureChart has just set to
            // the requested pixel size.
            int addHeight = c.Size.Height;
            int addWidth = c.Size.Width;
            Bitmap btm1 = new Bitmap(addWidth, addHeight);
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, addWidth, addHeight);
            c.DrawToBitmap(btm1, rect);

            // The rendering is copied onto a white-filled bitmap of the same size, so any
            // transparent area comes out white.
            Bitmap btm2 = new Bitmap(btm1.Width, btm1.Height);

            // A zero offset draws the rendering flush with the top edge.
            int captionPix = 0;
            using (Graphics g = Graphics.FromImage(btm2))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                g.FillRectangle(Brushes.White, 0, 0, btm1.Width, btm1.Height);
                g.DrawImage(btm1, 0, captionPix, addWidth, addHeight);
            }

            // The intermediate bitmap is released. The caller owns the returned one.
            btm1.Dispose();
            btm1 = null;
            return btm2;
        }
        /// <summary>
        /// Returns the smaller of the two ratios when the capture is larger than the box in either
        /// direction, and 1 otherwise. Example: 400x600 gives 1.25 and 0.5, so the result is 0.5;
        /// 400x200 gives 1.25 and 1.5, so the result is 1.
        /// </summary>
        private double GetImageScale(Bitmap bmp)
        {
            double dRet = 1;
            double dScaleX = (double)this.pctPltImg.Width / (double)bmp.Width;
            double dScaleY = (double)this.pctPltImg.Height / (double)bmp.Height;

            if (dScaleX < 1 || dScaleY < 1)
            {
                dRet = dScaleX;
                if (dScaleX > dScaleY)
                {
                    dRet = dScaleY;
                }
            }
            return dRet;
        }
        private void SetImageScale(double dScale)
        {
            // Reads the matrix's current X scale. This assumes the scale is uniform with no
            // rotation, which holds because only uniform Scale and Translate are ever applied.
            double dNowScale = m_mat.Elements[0];
            // Ratio that moves from the current scale to the target scale. Example: from 0.5 to
            // 0.8 gives d = 1.6.
            double d = dScale / dNowScale;
            // Appending the scale also scales any pan offset, so the image zooms about the picture
            // box origin.
            m_mat.Scale((float)d, (float)d, System.Drawing.Drawing2D.MatrixOrder.Append);

            this.pctPltImg_SetImage();
            return;
        }

        //--------------------
        // MouseFunctions
        //--------------------
        private void SetMainLastMousePosition(int x, int y)
        {
            Point pNew = new Point(x, y);

            // Only assigns when the position actually changes; either way the stored value ends up
            // equal to the new point.
            if (this.m_posMainLastMsPos != pNew)
            {
                this.m_posMainLastMsPos = pNew;
            }
            return;
        }

        // Event Functions --------------------
        #region <<< Event Functions >>>
        private void fmCaptureSetting_Load(object sender, EventArgs e)
        {
            // The first capture has to wait until the form is loading, because SetImageScale needs
            // the m_mat that CreateImage produces.
            this.CreateImage();
            return;
        }

        private void fmCaptureSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Drops the reference to the clone; the GDI objects below are disposed explicitly.
            this.m_chtCapture = null;

            if (this.pctPltImg.Image != null) { this.pctPltImg.Image.Dispose(); this.pctPltImg.Image = null; }
            if (this.m_g != null) { this.m_g.Dispose(); this.m_g = null; }
            if (this.m_mat != null) { this.m_mat.Dispose(); this.m_mat = null; }
            if (this.m_bmp != null) { this.m_bmp.Dispose(); this.m_bmp = null; }

            return;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The caller sees Cancel, and CaptureSize, FontSize and SaveFile are not meant to be
            // used.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
            return;
        }

        private void btnEntry_Click(object sender, EventArgs e)
        {
            String sErr = "";
            if (this.CheckEntry(ref sErr))
            {
                int iWidth = (int)this.ntbCapImgWidth.Value;
                int iHeight = (int)this.ntbCapImgHeight.Value;
                int iFontSize = (int)this.ntbCapImgFont.Value;
                String sMes = "Do you output with the following size?\r\n\r\n";
                sMes += " - Width=" + iWidth.ToString() + ", Height=" + iHeight.ToString() + "\r\n";
                sMes += " - Font=" + iFontSize.ToString();

                // Continues only when the confirmation returns Yes; any other answer leaves the
                // form open.
                if (clsCommonUtil.showMsg(sMes, 3) == DialogResult.Yes)
                {
                   // Size and font are stored before the save dialog, so they stay set even if the
                   // user then cancels it.
                   this.m_pCaptureSize = new Point(iWidth, iHeight);
                   this.m_iFontSize = iFontSize;

                    String sFilter = "";
                    String sFileName = "";
                    String sTitle = "";
                    String sInitDir = "";
                    for (int i = 0; i < ARR_IMG_TYPE.Length; i++)
                    {
                        String sType = ARR_IMG_TYPE[i].Replace(".", "");
                        if (sFilter.Length > 0) { sFilter += "|"; }
                        // Builds the filter text "jpg file(*.jpg)|*.jpg|png file(*.png)|*.png|bmp
                        // file(*.bmp)|*.bmp".
                        sFilter += sType + " file(*" + ARR_IMG_TYPE[i] + ")|*" + ARR_IMG_TYPE[i];
                    }
                    sTitle = "Capture screen plot";
                    sInitDir = "";
                    this.m_sSaveFile = clsGuiUtil.getSaveFile(sFilter, sFileName, sTitle, sInitDir, "");

                    // An empty path keeps the form open so the user can try again.
                    if(m_sSaveFile.Length >0)
                    {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                        return;
                    }


                }


            }
            else
            {
                clsCommonUtil.showMsg(sErr, 0);
            }

            return;
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            // Shows the overlay first because CreateImage blocks while it renders.
            this.pnlAction_SetVisible(true, "Loading...");
            this.CreateImage();
            this.pnlAction_SetVisible(false);
            return;
        }

        private void btnSizeReset_Click(object sender, EventArgs e)
        {
            // Assigning Value does not raise Leave, so the aspect-ratio handler does not run. The
            // default size already has the stored ratio.
            this.ntbCapImgWidth.Value = (decimal)this.m_pDefSize.X;
            this.ntbCapImgHeight.Value = (decimal)this.m_pDefSize.Y;
            return;
        }

        private void ntbImgScale_Leave(object sender, EventArgs e)
        {
            clsGuiUtil.ntb_Leave(sender, e);

            // Only applies when "Fixed the rate." is checked. The box that just lost focus decides
            // which dimension is recalculated.
            if (this.ckbCapScale.Checked)
            {
                int iWidth = (int)this.ntbCapImgWidth.Value;
                int iHeight = (int)this.ntbCapImgHeight.Value;
                String sCtrlName = ((Control)sender).Name;
                if (sCtrlName == this.ntbCapImgWidth.Name)
                {
                    // Example with a ratio of 0.75: width 1000 gives height 750. Math.Round rounds
                    // halves to even, so 751.5 becomes 752.
                    iHeight = (int)Math.Round(this.m_dImageRate * iWidth);
                    this.ntbCapImgHeight.Value = (decimal)iHeight;
                }
                else if (sCtrlName == this.ntbCapImgHeight.Name)
                {
                    // Example with a ratio of 0.75: height 450 gives width round(450 / 0.75) =
                    // 600.
                    iWidth = (int)Math.Round(iHeight / this.m_dImageRate);
                    this.ntbCapImgWidth.Value = (decimal)iWidth;
                }
            }
            return;
        }

        private void lblScale_SetText(bool bDef, double dScale = 1)
        {
            String sVal = "";
            if (!bDef)
            {
                // The percent format multiplies by 100, so 0.5 is shown as "50%". When bDef is
                // true, the label is left empty.
                sVal = dScale.ToString("#0%");
            }
            this.lblScale.Text = sVal;
            
            // The label auto-sizes to its new text, so it is right-aligned again against the
            // picture's right edge.
            this.lblScale.Left = this.pctPltImg.Left + this.pctPltImg.Width - this.lblScale.Width;
            return;
        }

        #region << Picture >>
        /// <summary>
        /// Recreates the buffer bitmap and the Graphics object that draws into it, carrying the old
        /// transform over through m_mat.
        /// </summary>
        private void pctPltImg_SetMatrix()
        {
            if (this.m_g != null)
            {
                this.m_mat = this.m_g.Transform;
                this.m_g.Dispose();
                this.m_g = null;
            }

            //--- Reconstruction Graphic --- 
            Bitmap bmp = new Bitmap(this.pctPltImg.Width, this.pctPltImg.Height);

            //--- Buffer Image rebuild --- 
            if (this.pctPltImg.Image != null) { this.pctPltImg.Image.Dispose(); this.pctPltImg.Image = null; }
            // The picture box now owns this bitmap; it is disposed the next time this method runs
            // or when the form closes.
            this.pctPltImg.Image = bmp;
            //--- Reconstruction "Grfahics object" --- 
            this.m_g = Graphics.FromImage(this.pctPltImg.Image);
            // Skipped on the first call, when m_mat is still null and the Graphics keeps its
            // identity transform.
            if (m_mat != null) { this.m_g.Transform = this.m_mat; }                                                                      // reflect matrix
            this.m_g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

            return;
        }
        /// <summary>
        /// Redraws the whole preview: the transform is reapplied, the buffer cleared to the back
        /// color, and m_bmp drawn at its transformed origin. Refresh then repaints at once.
        /// </summary>
        private void pctPltImg_SetImage()
        {
            if (this.m_bmp == null) { return; }
            if (m_mat != null) { this.m_g.Transform = m_mat; }                                                            // reflect matrix
            this.m_g.Clear(this.pctPltImg.BackColor);
            this.m_g.DrawImage(this.m_bmp, 0, 0);
            this.pctPltImg.Refresh();
            return;
        }

        #endregion

        #region << ActionPanel >>
        /// <summary>
        /// An empty message falls back to "Drawing ...". The label is centred inside the panel, and
        /// the panel roughly inside the form, leaving 20 pixels on the width and 70 on the height.
        /// </summary>
        private void pnlAction_SetVisible(bool bVisible, String sMessage = "")
        {
            String sMes = "Drawing ...";
            if (sMessage.Length > 0) { sMes = sMessage; }
            this.lblActionMessage.Text = sMes;
            this.lblActionMessage.Left = (this.pnlAction.Width - this.lblActionMessage.Width) / 2;
            this.lblActionMessage.Top = (this.pnlAction.Height - this.lblActionMessage.Height) / 2;

            this.pnlAction.Left = (this.Width - DEF_CAPTURE_FONT_SIZE - this.pnlAction.Width) / 2;
            // With the 549x484 form this puts the overlay at left (549 - 20 - 300) / 2 = 114 and
            // top (484 - 70 - 100) / 2 = 157.
            this.pnlAction.Top = (this.Height - 70 - this.pnlAction.Height) / 2;

            this.pnlAction.Visible = bVisible;
            // Lets the overlay paint before the caller starts blocking work.
            Application.DoEvents();
            return;
        }
        #endregion

        private void pctPltImg_MoveImage(int iMoveX, int iMoveY)
        {
            if (m_mat != null)
            {
                // The translation is appended in device pixels, so a drag of 10 pixels moves the
                // image 10 pixels whatever the zoom.
                m_mat.Translate(iMoveX, iMoveY, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            return;
        }
        /// <summary>
        /// Clamps a point to the inclusive range 0..Width and 0..Height of the picture box. For
        /// example, x = -12 becomes 0 and x = 530 becomes 500.
        /// </summary>
        private Point pctPltImg_SetMousePosition(int x, int y)
        {
            Point pRet = new Point(x, y);

            // check of permission range

            if (pRet.X < 0)
            {
                pRet.X = 0;
            }
            if (pRet.X > this.pctPltImg.Width)
            {
                pRet.X = this.pctPltImg.Width;
            }
            if (pRet.Y < 0)
            {
                pRet.Y = 0;
            }
            if (pRet.Y > this.pctPltImg.Height)
            {
                pRet.Y = this.pctPltImg.Height;
            }
            return pRet;
        }
        private void pctPltImg_MouseCaptureChanged(object sender, EventArgs e)
        {
            // Checks the form's Capture flag. When it is false and a drag is flagged, the drag
            // ends and the cursor is reset.
            if (!this.Capture)
            {
                if (this.m_bMsCaption)
                {
                    this.m_bMsCaption = false;
                    this.pctPltImg.Cursor = Cursors.Default;
                }
            }
            return;
        }

        private void pctPltImg_MouseEnter(object sender, EventArgs e)
        {
            // Gives the picture box focus whenever the pointer enters it.
            this.pctPltImg.Focus();
        }
        private void pctPltImg_MouseDown(object sender, MouseEventArgs e)
        {
            // Starts a drag only when there is a capture, no drag is already running, and the left
            // button was pressed.
            if (this.m_bmp == null) { return; }
            if (this.m_bMsCaption) { return; }
            if (e.Button != MouseButtons.Left) { return; }

            this.m_bMsCaption = true;
            Point pMouse = this.pctPltImg_SetMousePosition(e.X, e.Y);
            // Records the clamped start point so the first MouseMove measures its movement from
            // here.
            this.SetMainLastMousePosition(pMouse.X, pMouse.Y);
            this.pctPltImg_SetImage();

            this.pctPltImg.Cursor = Cursors.Hand;
            return;
        }
        private void pctPltImg_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_bmp == null) { return; }

            try
            {
                Point pMouse = this.pctPltImg_SetMousePosition(e.X, e.Y);

                if (this.m_bMsCaption)
                {

                    // Pans by the change since the last recorded point, then stores the new point,
                    // so movements add up without drifting.
                    this.pctPltImg_MoveImage(pMouse.X - this.m_posMainLastMsPos.X, pMouse.Y - this.m_posMainLastMsPos.Y);
                    this.pctPltImg_SetImage();

                    SetMainLastMousePosition(pMouse.X, pMouse.Y);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The clamped point is not kept. The drag flag and cursor are cleared even if no drag was
        /// running.
        /// </summary>
        private void pctPltImg_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.m_bmp == null) { return; }
            if (e.Button != MouseButtons.Left) { return; }

            if (this.m_bMsCaption)
            {
                this.pctPltImg_SetMousePosition(e.X, e.Y);
                this.pctPltImg_SetImage();
            }

            this.m_bMsCaption = false;
            this.pctPltImg.Cursor = Cursors.Default;
            return;
        }

        private void trbScale_ValueChanged(object sender, EventArgs e)
        {
            // Slider values are percentages, so 75 becomes a scale of 0.75.
            this.m_dShowScale = (double)this.trbScale.Value / (double)100;
            this.lblScale_SetText(false, this.m_dShowScale);

            clsGuiUtil.BeginUpdate(this.pctPltImg);
            // Applies the new zoom relative to the current matrix scale and redraws.
            this.SetImageScale(this.m_dShowScale);
            clsGuiUtil.EndUpdate(this.pctPltImg);

            return;
        }

        #endregion

    }
}
