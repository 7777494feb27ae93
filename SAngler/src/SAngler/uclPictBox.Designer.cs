namespace SAngler
{
    partial class uclPictBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uclPictBox));
            this.pnlAction = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlScale = new System.Windows.Forms.Panel();
            this.label35 = new System.Windows.Forms.Label();
            this.ntbScale = new System.Windows.Forms.NumericUpDown();
            this.tbScale = new System.Windows.Forms.TrackBar();
            this.grpImgInfo = new System.Windows.Forms.GroupBox();
            this.lblScaleCenter = new System.Windows.Forms.Label();
            this.lblHeaderScaleCenter = new System.Windows.Forms.Label();
            this.lblVertArea = new System.Windows.Forms.Label();
            this.lblHeaderVertArea = new System.Windows.Forms.Label();
            this.lblHoriArea = new System.Windows.Forms.Label();
            this.lblHeaderHoriArea = new System.Windows.Forms.Label();
            this.lblVertValue = new System.Windows.Forms.Label();
            this.lblHeaderVert = new System.Windows.Forms.Label();
            this.lblHoriValue = new System.Windows.Forms.Label();
            this.lblHeaderHori = new System.Windows.Forms.Label();
            this.lblTopLeft = new System.Windows.Forms.Label();
            this.lblHeaderTopLeft = new System.Windows.Forms.Label();
            this.lblDataByte = new System.Windows.Forms.Label();
            this.lblOffset = new System.Windows.Forms.Label();
            this.lblImgSize = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.lblImgFile = new System.Windows.Forms.Label();
            this.lblCenter = new System.Windows.Forms.Label();
            this.pbxThumb = new System.Windows.Forms.PictureBox();
            this.pnlPbx = new System.Windows.Forms.Panel();
            this.btnHome = new System.Windows.Forms.Button();
            this.lblIntensity = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblScale = new System.Windows.Forms.Label();
            this.trbVertical = new System.Windows.Forms.TrackBar();
            this.trbHorizontal = new System.Windows.Forms.TrackBar();
            this.lblPos = new System.Windows.Forms.Label();
            this.pbxMain = new System.Windows.Forms.PictureBox();
            this.chtVertical = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chtHorizontal = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.pnlTool = new System.Windows.Forms.Panel();
            this.btnBright = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnScale = new System.Windows.Forms.Button();
            this.pnlBright = new System.Windows.Forms.Panel();
            this.btnB_Cancel = new System.Windows.Forms.Button();
            this.ckbReversal = new System.Windows.Forms.CheckBox();
            this.ntbB_Bright = new System.Windows.Forms.NumericUpDown();
            this.ntbB_Ave = new System.Windows.Forms.NumericUpDown();
            this.ntbB_Low = new System.Windows.Forms.NumericUpDown();
            this.ntbB_High = new System.Windows.Forms.NumericUpDown();
            this.btnB_Reset = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.btnB_Draw = new System.Windows.Forms.Button();
            this.ttip_btn = new System.Windows.Forms.ToolTip(this.components);
            this.pnlDummy = new System.Windows.Forms.Panel();
            this.tmOpenClose = new System.Windows.Forms.Timer(this.components);
            this.pnlAction.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbScale)).BeginInit();
            this.grpImgInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxThumb)).BeginInit();
            this.pnlPbx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trbVertical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trbHorizontal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtVertical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtHorizontal)).BeginInit();
            this.pnlTool.SuspendLayout();
            this.pnlBright.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbB_Bright)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbB_Ave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbB_Low)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbB_High)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlAction
            // 
            this.pnlAction.BackColor = System.Drawing.SystemColors.Control;
            this.pnlAction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAction.Controls.Add(this.label16);
            this.pnlAction.Location = new System.Drawing.Point(651, 219);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(247, 55);
            this.pnlAction.TabIndex = 8;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label16.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label16.Location = new System.Drawing.Point(71, 17);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(102, 21);
            this.label16.TabIndex = 22;
            this.label16.Text = "Drawing...";
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlScale);
            this.pnlMain.Controls.Add(this.grpImgInfo);
            this.pnlMain.Controls.Add(this.pbxThumb);
            this.pnlMain.Controls.Add(this.pnlPbx);
            this.pnlMain.Controls.Add(this.chtVertical);
            this.pnlMain.Controls.Add(this.chtHorizontal);
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(685, 660);
            this.pnlMain.TabIndex = 51;
            // 
            // pnlScale
            // 
            this.pnlScale.Controls.Add(this.label35);
            this.pnlScale.Controls.Add(this.ntbScale);
            this.pnlScale.Controls.Add(this.tbScale);
            this.pnlScale.Location = new System.Drawing.Point(46, 81);
            this.pnlScale.Margin = new System.Windows.Forms.Padding(1);
            this.pnlScale.Name = "pnlScale";
            this.pnlScale.Padding = new System.Windows.Forms.Padding(1);
            this.pnlScale.Size = new System.Drawing.Size(490, 30);
            this.pnlScale.TabIndex = 72;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(473, 12);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(11, 12);
            this.label35.TabIndex = 11;
            this.label35.Text = "%";
            // 
            // ntbScale
            // 
            this.ntbScale.Location = new System.Drawing.Point(421, 5);
            this.ntbScale.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ntbScale.Name = "ntbScale";
            this.ntbScale.Size = new System.Drawing.Size(50, 19);
            this.ntbScale.TabIndex = 10;
            this.ntbScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbScale.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            // 
            // tbScale
            // 
            this.tbScale.AutoSize = false;
            this.tbScale.LargeChange = 50;
            this.tbScale.Location = new System.Drawing.Point(7, 2);
            this.tbScale.Margin = new System.Windows.Forms.Padding(1);
            this.tbScale.Maximum = 4000;
            this.tbScale.Name = "tbScale";
            this.tbScale.Size = new System.Drawing.Size(410, 20);
            this.tbScale.SmallChange = 10;
            this.tbScale.TabIndex = 9;
            this.tbScale.TickFrequency = 50;
            this.tbScale.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            // 
            // grpImgInfo
            // 
            this.grpImgInfo.Controls.Add(this.lblScaleCenter);
            this.grpImgInfo.Controls.Add(this.lblHeaderScaleCenter);
            this.grpImgInfo.Controls.Add(this.lblVertArea);
            this.grpImgInfo.Controls.Add(this.lblHeaderVertArea);
            this.grpImgInfo.Controls.Add(this.lblHoriArea);
            this.grpImgInfo.Controls.Add(this.lblHeaderHoriArea);
            this.grpImgInfo.Controls.Add(this.lblVertValue);
            this.grpImgInfo.Controls.Add(this.lblHeaderVert);
            this.grpImgInfo.Controls.Add(this.lblHoriValue);
            this.grpImgInfo.Controls.Add(this.lblHeaderHori);
            this.grpImgInfo.Controls.Add(this.lblTopLeft);
            this.grpImgInfo.Controls.Add(this.lblHeaderTopLeft);
            this.grpImgInfo.Controls.Add(this.lblDataByte);
            this.grpImgInfo.Controls.Add(this.lblOffset);
            this.grpImgInfo.Controls.Add(this.lblImgSize);
            this.grpImgInfo.Controls.Add(this.label34);
            this.grpImgInfo.Controls.Add(this.label33);
            this.grpImgInfo.Controls.Add(this.label32);
            this.grpImgInfo.Controls.Add(this.label31);
            this.grpImgInfo.Controls.Add(this.label29);
            this.grpImgInfo.Controls.Add(this.lblImgFile);
            this.grpImgInfo.Controls.Add(this.lblCenter);
            this.grpImgInfo.Location = new System.Drawing.Point(9, 25);
            this.grpImgInfo.Name = "grpImgInfo";
            this.grpImgInfo.Size = new System.Drawing.Size(667, 55);
            this.grpImgInfo.TabIndex = 70;
            this.grpImgInfo.TabStop = false;
            // 
            // lblScaleCenter
            // 
            this.lblScaleCenter.AutoSize = true;
            this.lblScaleCenter.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblScaleCenter.Location = new System.Drawing.Point(535, 9);
            this.lblScaleCenter.Name = "lblScaleCenter";
            this.lblScaleCenter.Size = new System.Drawing.Size(59, 12);
            this.lblScaleCenter.TabIndex = 92;
            this.lblScaleCenter.Text = "xxxx-xxxx";
            // 
            // lblHeaderScaleCenter
            // 
            this.lblHeaderScaleCenter.AutoSize = true;
            this.lblHeaderScaleCenter.Location = new System.Drawing.Point(464, 9);
            this.lblHeaderScaleCenter.Name = "lblHeaderScaleCenter";
            this.lblHeaderScaleCenter.Size = new System.Drawing.Size(69, 12);
            this.lblHeaderScaleCenter.TabIndex = 91;
            this.lblHeaderScaleCenter.Text = "ScaleCenter:";
            // 
            // lblVertArea
            // 
            this.lblVertArea.AutoSize = true;
            this.lblVertArea.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblVertArea.Location = new System.Drawing.Point(534, 24);
            this.lblVertArea.Name = "lblVertArea";
            this.lblVertArea.Size = new System.Drawing.Size(59, 12);
            this.lblVertArea.TabIndex = 90;
            this.lblVertArea.Text = "xxxx-xxxx";
            // 
            // lblHeaderVertArea
            // 
            this.lblHeaderVertArea.AutoSize = true;
            this.lblHeaderVertArea.Location = new System.Drawing.Point(486, 24);
            this.lblHeaderVertArea.Name = "lblHeaderVertArea";
            this.lblHeaderVertArea.Size = new System.Drawing.Size(43, 12);
            this.lblHeaderVertArea.TabIndex = 89;
            this.lblHeaderVertArea.Text = "V_Area:";
            // 
            // lblHoriArea
            // 
            this.lblHoriArea.AutoSize = true;
            this.lblHoriArea.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblHoriArea.Location = new System.Drawing.Point(397, 24);
            this.lblHoriArea.Name = "lblHoriArea";
            this.lblHoriArea.Size = new System.Drawing.Size(59, 12);
            this.lblHoriArea.TabIndex = 88;
            this.lblHoriArea.Text = "xxxx-xxxx";
            // 
            // lblHeaderHoriArea
            // 
            this.lblHeaderHoriArea.AutoSize = true;
            this.lblHeaderHoriArea.Location = new System.Drawing.Point(351, 24);
            this.lblHeaderHoriArea.Name = "lblHeaderHoriArea";
            this.lblHeaderHoriArea.Size = new System.Drawing.Size(43, 12);
            this.lblHeaderHoriArea.TabIndex = 87;
            this.lblHeaderHoriArea.Text = "H_Area:";
            // 
            // lblVertValue
            // 
            this.lblVertValue.AutoSize = true;
            this.lblVertValue.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblVertValue.Location = new System.Drawing.Point(244, 39);
            this.lblVertValue.Name = "lblVertValue";
            this.lblVertValue.Size = new System.Drawing.Size(61, 12);
            this.lblVertValue.TabIndex = 86;
            this.lblVertValue.Text = "9999.99999";
            // 
            // lblHeaderVert
            // 
            this.lblHeaderVert.AutoSize = true;
            this.lblHeaderVert.Location = new System.Drawing.Point(194, 39);
            this.lblHeaderVert.Name = "lblHeaderVert";
            this.lblHeaderVert.Size = new System.Drawing.Size(47, 12);
            this.lblHeaderVert.TabIndex = 85;
            this.lblHeaderVert.Text = "Vertical:";
            // 
            // lblHoriValue
            // 
            this.lblHoriValue.AutoSize = true;
            this.lblHoriValue.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblHoriValue.Location = new System.Drawing.Point(380, 39);
            this.lblHoriValue.Name = "lblHoriValue";
            this.lblHoriValue.Size = new System.Drawing.Size(61, 12);
            this.lblHoriValue.TabIndex = 84;
            this.lblHoriValue.Text = "9999.99999";
            // 
            // lblHeaderHori
            // 
            this.lblHeaderHori.AutoSize = true;
            this.lblHeaderHori.Location = new System.Drawing.Point(319, 39);
            this.lblHeaderHori.Name = "lblHeaderHori";
            this.lblHeaderHori.Size = new System.Drawing.Size(58, 12);
            this.lblHeaderHori.TabIndex = 83;
            this.lblHeaderHori.Text = "Horizontal:";
            // 
            // lblTopLeft
            // 
            this.lblTopLeft.AutoSize = true;
            this.lblTopLeft.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblTopLeft.Location = new System.Drawing.Point(510, 39);
            this.lblTopLeft.Name = "lblTopLeft";
            this.lblTopLeft.Size = new System.Drawing.Size(95, 12);
            this.lblTopLeft.TabIndex = 82;
            this.lblTopLeft.Text = "xxxxxxx, xxxxxxx";
            // 
            // lblHeaderTopLeft
            // 
            this.lblHeaderTopLeft.AutoSize = true;
            this.lblHeaderTopLeft.Location = new System.Drawing.Point(453, 39);
            this.lblHeaderTopLeft.Name = "lblHeaderTopLeft";
            this.lblHeaderTopLeft.Size = new System.Drawing.Size(52, 12);
            this.lblHeaderTopLeft.TabIndex = 81;
            this.lblHeaderTopLeft.Text = "Top-Left:";
            // 
            // lblDataByte
            // 
            this.lblDataByte.AutoSize = true;
            this.lblDataByte.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblDataByte.Location = new System.Drawing.Point(308, 24);
            this.lblDataByte.Name = "lblDataByte";
            this.lblDataByte.Size = new System.Drawing.Size(29, 12);
            this.lblDataByte.TabIndex = 80;
            this.lblDataByte.Text = "9999";
            // 
            // lblOffset
            // 
            this.lblOffset.AutoSize = true;
            this.lblOffset.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblOffset.Location = new System.Drawing.Point(182, 24);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new System.Drawing.Size(29, 12);
            this.lblOffset.TabIndex = 79;
            this.lblOffset.Text = "9999";
            // 
            // lblImgSize
            // 
            this.lblImgSize.AutoSize = true;
            this.lblImgSize.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblImgSize.Location = new System.Drawing.Point(40, 24);
            this.lblImgSize.Name = "lblImgSize";
            this.lblImgSize.Size = new System.Drawing.Size(67, 12);
            this.lblImgSize.TabIndex = 78;
            this.lblImgSize.Text = "9999 x 9999";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(250, 24);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(55, 12);
            this.label34.TabIndex = 77;
            this.label34.Text = "DataByte:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(139, 24);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(39, 12);
            this.label33.TabIndex = 76;
            this.label33.Text = "Offset:";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(9, 24);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(30, 12);
            this.label32.TabIndex = 75;
            this.label32.Text = "WxH:";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(9, 39);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(41, 12);
            this.label31.TabIndex = 74;
            this.label31.Text = "Center:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(9, 9);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(37, 12);
            this.label29.TabIndex = 73;
            this.label29.Text = "Image:";
            // 
            // lblImgFile
            // 
            this.lblImgFile.AutoSize = true;
            this.lblImgFile.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblImgFile.Location = new System.Drawing.Point(45, 9);
            this.lblImgFile.Name = "lblImgFile";
            this.lblImgFile.Size = new System.Drawing.Size(23, 12);
            this.lblImgFile.TabIndex = 72;
            this.lblImgFile.Text = "---";
            // 
            // lblCenter
            // 
            this.lblCenter.AutoSize = true;
            this.lblCenter.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblCenter.Location = new System.Drawing.Point(53, 39);
            this.lblCenter.Name = "lblCenter";
            this.lblCenter.Size = new System.Drawing.Size(81, 12);
            this.lblCenter.TabIndex = 71;
            this.lblCenter.Text = "X=9999,Y=9999";
            // 
            // pbxThumb
            // 
            this.pbxThumb.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pbxThumb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxThumb.Location = new System.Drawing.Point(517, 519);
            this.pbxThumb.Name = "pbxThumb";
            this.pbxThumb.Size = new System.Drawing.Size(150, 100);
            this.pbxThumb.TabIndex = 51;
            this.pbxThumb.TabStop = false;
            // 
            // pnlPbx
            // 
            this.pnlPbx.Controls.Add(this.btnHome);
            this.pnlPbx.Controls.Add(this.lblIntensity);
            this.pnlPbx.Controls.Add(this.label1);
            this.pnlPbx.Controls.Add(this.lblScale);
            this.pnlPbx.Controls.Add(this.trbVertical);
            this.pnlPbx.Controls.Add(this.trbHorizontal);
            this.pnlPbx.Controls.Add(this.lblPos);
            this.pnlPbx.Controls.Add(this.pbxMain);
            this.pnlPbx.Location = new System.Drawing.Point(47, 110);
            this.pnlPbx.Name = "pnlPbx";
            this.pnlPbx.Size = new System.Drawing.Size(490, 416);
            this.pnlPbx.TabIndex = 2;
            // 
            // btnHome
            // 
            this.btnHome.Location = new System.Drawing.Point(103, 0);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new System.Drawing.Size(55, 18);
            this.btnHome.TabIndex = 55;
            this.btnHome.Text = "Home";
            this.btnHome.UseVisualStyleBackColor = true;
            // 
            // lblIntensity
            // 
            this.lblIntensity.AutoSize = true;
            this.lblIntensity.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblIntensity.Location = new System.Drawing.Point(238, 4);
            this.lblIntensity.Name = "lblIntensity";
            this.lblIntensity.Size = new System.Drawing.Size(71, 12);
            this.lblIntensity.TabIndex = 58;
            this.lblIntensity.Text = "99999999999";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(182, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 12);
            this.label1.TabIndex = 57;
            this.label1.Text = "Intensity:";
            // 
            // lblScale
            // 
            this.lblScale.AutoSize = true;
            this.lblScale.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblScale.Location = new System.Drawing.Point(390, 4);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(39, 12);
            this.lblScale.TabIndex = 56;
            this.lblScale.Text = "9999 %";
            // 
            // trbVertical
            // 
            this.trbVertical.AutoSize = false;
            this.trbVertical.BackColor = System.Drawing.Color.Black;
            this.trbVertical.LargeChange = 1;
            this.trbVertical.Location = new System.Drawing.Point(437, 12);
            this.trbVertical.Margin = new System.Windows.Forms.Padding(1);
            this.trbVertical.Maximum = 10000;
            this.trbVertical.Name = "trbVertical";
            this.trbVertical.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trbVertical.Size = new System.Drawing.Size(17, 365);
            this.trbVertical.TabIndex = 54;
            this.trbVertical.TickFrequency = 50;
            this.trbVertical.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // trbHorizontal
            // 
            this.trbHorizontal.AutoSize = false;
            this.trbHorizontal.BackColor = System.Drawing.Color.Black;
            this.trbHorizontal.LargeChange = 1;
            this.trbHorizontal.Location = new System.Drawing.Point(2, 393);
            this.trbHorizontal.Margin = new System.Windows.Forms.Padding(1);
            this.trbHorizontal.Maximum = 10000;
            this.trbHorizontal.Name = "trbHorizontal";
            this.trbHorizontal.Size = new System.Drawing.Size(415, 17);
            this.trbHorizontal.TabIndex = 53;
            this.trbHorizontal.TickFrequency = 50;
            this.trbHorizontal.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // lblPos
            // 
            this.lblPos.AutoSize = true;
            this.lblPos.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblPos.Location = new System.Drawing.Point(3, 4);
            this.lblPos.Name = "lblPos";
            this.lblPos.Size = new System.Drawing.Size(89, 12);
            this.lblPos.TabIndex = 51;
            this.lblPos.Text = "[X=9999,Y=9999]";
            // 
            // pbxMain
            // 
            this.pbxMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxMain.Location = new System.Drawing.Point(9, 18);
            this.pbxMain.Name = "pbxMain";
            this.pbxMain.Size = new System.Drawing.Size(420, 370);
            this.pbxMain.TabIndex = 50;
            this.pbxMain.TabStop = false;
            // 
            // chtVertical
            // 
            this.chtVertical.BackColor = System.Drawing.Color.Transparent;
            chartArea1.BackColor = System.Drawing.Color.White;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.InnerPlotPosition.Auto = false;
            chartArea1.InnerPlotPosition.Height = 100F;
            chartArea1.InnerPlotPosition.Width = 90F;
            chartArea1.InnerPlotPosition.X = 10F;
            chartArea1.Name = "ChartArea1";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 100F;
            chartArea1.Position.Width = 90F;
            this.chtVertical.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chtVertical.Legends.Add(legend1);
            this.chtVertical.Location = new System.Drawing.Point(554, 85);
            this.chtVertical.Name = "chtVertical";
            this.chtVertical.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            this.chtVertical.PaletteCustomColors = new System.Drawing.Color[] {
        System.Drawing.Color.Navy};
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Bar;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chtVertical.Series.Add(series1);
            this.chtVertical.Size = new System.Drawing.Size(120, 432);
            this.chtVertical.TabIndex = 57;
            this.chtVertical.Text = "chart1";
            // 
            // chtHorizontal
            // 
            this.chtHorizontal.BackColor = System.Drawing.Color.Transparent;
            chartArea2.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea2.InnerPlotPosition.Auto = false;
            chartArea2.InnerPlotPosition.Height = 90F;
            chartArea2.InnerPlotPosition.Width = 100F;
            chartArea2.InnerPlotPosition.Y = 10F;
            chartArea2.Name = "ChartArea1";
            chartArea2.Position.Auto = false;
            chartArea2.Position.Height = 90F;
            chartArea2.Position.Width = 100F;
            this.chtHorizontal.ChartAreas.Add(chartArea2);
            legend2.Enabled = false;
            legend2.Name = "Legend1";
            this.chtHorizontal.Legends.Add(legend2);
            this.chtHorizontal.Location = new System.Drawing.Point(14, 520);
            this.chtHorizontal.Name = "chtHorizontal";
            this.chtHorizontal.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            this.chtHorizontal.PaletteCustomColors = new System.Drawing.Color[] {
        System.Drawing.Color.Navy};
            series2.ChartArea = "ChartArea1";
            series2.IsXValueIndexed = true;
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this.chtHorizontal.Series.Add(series2);
            this.chtHorizontal.Size = new System.Drawing.Size(457, 120);
            this.chtHorizontal.TabIndex = 56;
            this.chtHorizontal.TabStop = false;
            this.chtHorizontal.Text = "chart1";
            // 
            // pnlTool
            // 
            this.pnlTool.BackColor = System.Drawing.SystemColors.Control;
            this.pnlTool.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTool.Controls.Add(this.btnBright);
            this.pnlTool.Controls.Add(this.btnReset);
            this.pnlTool.Controls.Add(this.btnScale);
            this.pnlTool.Location = new System.Drawing.Point(1, 1);
            this.pnlTool.Name = "pnlTool";
            this.pnlTool.Size = new System.Drawing.Size(684, 25);
            this.pnlTool.TabIndex = 1;
            // 
            // btnBright
            // 
            this.btnBright.Image = global::SAngler.Properties.Resources.ico_bright;
            this.btnBright.Location = new System.Drawing.Point(0, 0);
            this.btnBright.Name = "btnBright";
            this.btnBright.Size = new System.Drawing.Size(23, 23);
            this.btnBright.TabIndex = 2;
            this.btnBright.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(607, 0);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 3;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            // 
            // btnScale
            // 
            this.btnScale.Image = ((System.Drawing.Image)(resources.GetObject("btnScale.Image")));
            this.btnScale.Location = new System.Drawing.Point(51, 0);
            this.btnScale.Name = "btnScale";
            this.btnScale.Size = new System.Drawing.Size(23, 23);
            this.btnScale.TabIndex = 1;
            this.btnScale.UseVisualStyleBackColor = true;
            // 
            // pnlBright
            // 
            this.pnlBright.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBright.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBright.Controls.Add(this.btnB_Cancel);
            this.pnlBright.Controls.Add(this.ckbReversal);
            this.pnlBright.Controls.Add(this.ntbB_Bright);
            this.pnlBright.Controls.Add(this.ntbB_Ave);
            this.pnlBright.Controls.Add(this.ntbB_Low);
            this.pnlBright.Controls.Add(this.ntbB_High);
            this.pnlBright.Controls.Add(this.btnB_Reset);
            this.pnlBright.Controls.Add(this.label24);
            this.pnlBright.Controls.Add(this.label23);
            this.pnlBright.Controls.Add(this.label21);
            this.pnlBright.Controls.Add(this.label20);
            this.pnlBright.Controls.Add(this.btnB_Draw);
            this.pnlBright.Location = new System.Drawing.Point(718, 18);
            this.pnlBright.Name = "pnlBright";
            this.pnlBright.Size = new System.Drawing.Size(360, 90);
            this.pnlBright.TabIndex = 53;
            // 
            // btnB_Cancel
            // 
            this.btnB_Cancel.Location = new System.Drawing.Point(275, 54);
            this.btnB_Cancel.Name = "btnB_Cancel";
            this.btnB_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btnB_Cancel.TabIndex = 8;
            this.btnB_Cancel.Text = "Cancel";
            this.btnB_Cancel.UseVisualStyleBackColor = true;
            // 
            // ckbReversal
            // 
            this.ckbReversal.AutoSize = true;
            this.ckbReversal.Location = new System.Drawing.Point(15, 58);
            this.ckbReversal.Name = "ckbReversal";
            this.ckbReversal.Size = new System.Drawing.Size(69, 16);
            this.ckbReversal.TabIndex = 5;
            this.ckbReversal.Text = "Reversal";
            this.ckbReversal.UseVisualStyleBackColor = true;
            // 
            // ntbB_Bright
            // 
            this.ntbB_Bright.Location = new System.Drawing.Point(279, 25);
            this.ntbB_Bright.Name = "ntbB_Bright";
            this.ntbB_Bright.Size = new System.Drawing.Size(64, 19);
            this.ntbB_Bright.TabIndex = 4;
            this.ntbB_Bright.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ntbB_Ave
            // 
            this.ntbB_Ave.Location = new System.Drawing.Point(183, 25);
            this.ntbB_Ave.Name = "ntbB_Ave";
            this.ntbB_Ave.Size = new System.Drawing.Size(64, 19);
            this.ntbB_Ave.TabIndex = 3;
            this.ntbB_Ave.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ntbB_Low
            // 
            this.ntbB_Low.Location = new System.Drawing.Point(95, 25);
            this.ntbB_Low.Name = "ntbB_Low";
            this.ntbB_Low.Size = new System.Drawing.Size(64, 19);
            this.ntbB_Low.TabIndex = 2;
            this.ntbB_Low.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ntbB_High
            // 
            this.ntbB_High.Location = new System.Drawing.Point(8, 25);
            this.ntbB_High.Name = "ntbB_High";
            this.ntbB_High.Size = new System.Drawing.Size(64, 19);
            this.ntbB_High.TabIndex = 1;
            this.ntbB_High.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnB_Reset
            // 
            this.btnB_Reset.Location = new System.Drawing.Point(123, 54);
            this.btnB_Reset.Name = "btnB_Reset";
            this.btnB_Reset.Size = new System.Drawing.Size(75, 23);
            this.btnB_Reset.TabIndex = 6;
            this.btnB_Reset.Text = "Reset";
            this.btnB_Reset.UseVisualStyleBackColor = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(181, 7);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(28, 12);
            this.label24.TabIndex = 42;
            this.label24.Text = "AVE";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(93, 7);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(25, 12);
            this.label23.TabIndex = 41;
            this.label23.Text = "MIN";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 7);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(29, 12);
            this.label21.TabIndex = 39;
            this.label21.Text = "MAX";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(277, 7);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(50, 12);
            this.label20.TabIndex = 37;
            this.label20.Text = "Bright[%]";
            // 
            // btnB_Draw
            // 
            this.btnB_Draw.Location = new System.Drawing.Point(199, 54);
            this.btnB_Draw.Name = "btnB_Draw";
            this.btnB_Draw.Size = new System.Drawing.Size(75, 23);
            this.btnB_Draw.TabIndex = 7;
            this.btnB_Draw.Text = "Draw";
            this.btnB_Draw.UseVisualStyleBackColor = true;
            // 
            // pnlDummy
            // 
            this.pnlDummy.BackColor = System.Drawing.SystemColors.Control;
            this.pnlDummy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDummy.Location = new System.Drawing.Point(852, 398);
            this.pnlDummy.Name = "pnlDummy";
            this.pnlDummy.Size = new System.Drawing.Size(200, 100);
            this.pnlDummy.TabIndex = 54;
            // 
            // uclPictBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlDummy);
            this.Controls.Add(this.pnlBright);
            this.Controls.Add(this.pnlAction);
            this.Controls.Add(this.pnlTool);
            this.Controls.Add(this.pnlMain);
            this.Name = "uclPictBox";
            this.Size = new System.Drawing.Size(1320, 690);
            this.pnlAction.ResumeLayout(false);
            this.pnlAction.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlScale.ResumeLayout(false);
            this.pnlScale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbScale)).EndInit();
            this.grpImgInfo.ResumeLayout(false);
            this.grpImgInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxThumb)).EndInit();
            this.pnlPbx.ResumeLayout(false);
            this.pnlPbx.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trbVertical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trbHorizontal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtVertical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtHorizontal)).EndInit();
            this.pnlTool.ResumeLayout(false);
            this.pnlBright.ResumeLayout(false);
            this.pnlBright.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbB_Bright)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbB_Ave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbB_Low)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbB_High)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlPbx;
        private System.Windows.Forms.TrackBar trbVertical;
        private System.Windows.Forms.TrackBar trbHorizontal;
        private System.Windows.Forms.Label lblPos;
        private System.Windows.Forms.PictureBox pbxMain;
        private System.Windows.Forms.DataVisualization.Charting.Chart chtVertical;
        private System.Windows.Forms.DataVisualization.Charting.Chart chtHorizontal;
        private System.Windows.Forms.PictureBox pbxThumb;
        private System.Windows.Forms.Panel pnlTool;
        private System.Windows.Forms.Button btnBright;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnScale;
        private System.Windows.Forms.Panel pnlBright;
        private System.Windows.Forms.CheckBox ckbReversal;
        private System.Windows.Forms.NumericUpDown ntbB_Bright;
        private System.Windows.Forms.NumericUpDown ntbB_Ave;
        private System.Windows.Forms.NumericUpDown ntbB_Low;
        private System.Windows.Forms.NumericUpDown ntbB_High;
        private System.Windows.Forms.Button btnB_Reset;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button btnB_Draw;
        private System.Windows.Forms.Label lblScale;
        private System.Windows.Forms.ToolTip ttip_btn;
        private System.Windows.Forms.Button btnB_Cancel;
        private System.Windows.Forms.GroupBox grpImgInfo;
        private System.Windows.Forms.Label lblDataByte;
        private System.Windows.Forms.Label lblOffset;
        private System.Windows.Forms.Label lblImgSize;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label lblImgFile;
        private System.Windows.Forms.Label lblCenter;
        private System.Windows.Forms.Label lblTopLeft;
        private System.Windows.Forms.Label lblHeaderTopLeft;
        private System.Windows.Forms.Label lblVertValue;
        private System.Windows.Forms.Label lblHeaderVert;
        private System.Windows.Forms.Label lblHoriValue;
        private System.Windows.Forms.Label lblHeaderHori;
        private System.Windows.Forms.Label lblVertArea;
        private System.Windows.Forms.Label lblHeaderVertArea;
        private System.Windows.Forms.Label lblHoriArea;
        private System.Windows.Forms.Label lblHeaderHoriArea;
        private System.Windows.Forms.Panel pnlScale;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.NumericUpDown ntbScale;
        private System.Windows.Forms.TrackBar tbScale;
        private System.Windows.Forms.Label lblIntensity;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblScaleCenter;
        private System.Windows.Forms.Label lblHeaderScaleCenter;
        private System.Windows.Forms.Panel pnlDummy;
        private System.Windows.Forms.Timer tmOpenClose;
        private System.Windows.Forms.Button btnHome;
    }
}
