namespace AzimuthalIntensityHistogram
{
	partial class fmMain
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
			System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmMain));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.pbxMain = new System.Windows.Forms.PictureBox();
			this.chtHistogram = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.grpCondition = new System.Windows.Forms.GroupBox();
			this.lblPitch = new System.Windows.Forms.Label();
			this.cmbPixPitch = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.pnlCal = new System.Windows.Forms.Panel();
			this.btnCalBrowse = new System.Windows.Forms.Button();
			this.txtCal = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.nudPixHeight = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.nudVertical = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.btnMaskClear = new System.Windows.Forms.Button();
			this.label47 = new System.Windows.Forms.Label();
			this.pnlMask = new System.Windows.Forms.Panel();
			this.btnMaskBrowse = new System.Windows.Forms.Button();
			this.txtMask = new System.Windows.Forms.TextBox();
			this.pnlImage = new System.Windows.Forms.Panel();
			this.btnImageClear = new System.Windows.Forms.Button();
			this.lblImageFileNum = new System.Windows.Forms.Label();
			this.dgvImage = new System.Windows.Forms.DataGridView();
			this.clImage = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btnImageBrowse = new System.Windows.Forms.Button();
			this.lblImgExtension = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.nudCenterY = new System.Windows.Forms.NumericUpDown();
			this.nudPixWidth = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.nudHorizontal = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.nudWavelength = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.nudDistance = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.nudCenterX = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.btnStart = new System.Windows.Forms.Button();
			this.pnlDataInfo = new System.Windows.Forms.Panel();
			this.btnHome = new System.Windows.Forms.Button();
			this.lblDataIntensity = new System.Windows.Forms.Label();
			this.lblIndivValueHeader = new System.Windows.Forms.Label();
			this.lblActPos = new System.Windows.Forms.Label();
			this.pnlScale = new System.Windows.Forms.Panel();
			this.label35 = new System.Windows.Forms.Label();
			this.nudScale = new System.Windows.Forms.NumericUpDown();
			this.tbScale = new System.Windows.Forms.TrackBar();
			this.grpInfo = new System.Windows.Forms.GroupBox();
			this.lblMask = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.lblDataLength = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.lblCenter = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.lblSize = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.lblFile = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.pnlIndex = new System.Windows.Forms.Panel();
			this.nudIndex = new System.Windows.Forms.NumericUpDown();
			this.tbIndex = new System.Windows.Forms.TrackBar();
			this.grpCircleInfo = new System.Windows.Forms.GroupBox();
			this.lblTargetNum = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.lblDataThreshold = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.lblStdDev = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.lblAverage = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.lblEffectiveNum = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.lblCircleMin = new System.Windows.Forms.Label();
			this.lblCircleMax = new System.Windows.Forms.Label();
			this.lblCoordNum = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.lblMinPos = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.lblMaxPos = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.dgvColorTable = new System.Windows.Forms.DataGridView();
			this.clClr = new System.Windows.Forms.DataGridViewImageColumn();
			this.clLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sttStatus = new System.Windows.Forms.StatusStrip();
			this.tsStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsProgress = new System.Windows.Forms.ToolStripProgressBar();
			this.tsMem = new System.Windows.Forms.ToolStripStatusLabel();
			this.tmMemory = new System.Windows.Forms.Timer(this.components);
			this.nudDataThreshold = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.btnSet = new System.Windows.Forms.Button();
			this.mnsMain = new System.Windows.Forms.MenuStrip();
			this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiOutput = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiClose = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSetting = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlDataThreshold = new System.Windows.Forms.Panel();
			this.ttpBtn = new System.Windows.Forms.ToolTip(this.components);
			this.txtLog = new System.Windows.Forms.TextBox();
			this.label25 = new System.Windows.Forms.Label();
			this.txtParentPid = new System.Windows.Forms.TextBox();
			this.btnReflect = new System.Windows.Forms.Button();
			this.btnOutput = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pbxMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chtHistogram)).BeginInit();
			this.grpCondition.SuspendLayout();
			this.pnlCal.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPixHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudVertical)).BeginInit();
			this.pnlMask.SuspendLayout();
			this.pnlImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCenterY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPixWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHorizontal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudWavelength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudDistance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCenterX)).BeginInit();
			this.pnlDataInfo.SuspendLayout();
			this.pnlScale.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbScale)).BeginInit();
			this.grpInfo.SuspendLayout();
			this.pnlIndex.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbIndex)).BeginInit();
			this.grpCircleInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvColorTable)).BeginInit();
			this.sttStatus.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudDataThreshold)).BeginInit();
			this.mnsMain.SuspendLayout();
			this.pnlDataThreshold.SuspendLayout();
			this.SuspendLayout();
			// 
			// pbxMain
			// 
			this.pbxMain.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pbxMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbxMain.Location = new System.Drawing.Point(12, 51);
			this.pbxMain.Name = "pbxMain";
			this.pbxMain.Size = new System.Drawing.Size(482, 400);
			this.pbxMain.TabIndex = 0;
			this.pbxMain.TabStop = false;
			// 
			// chtHistogram
			// 
			chartArea1.Name = "ChartArea1";
			this.chtHistogram.ChartAreas.Add(chartArea1);
			legend1.Name = "Legend1";
			this.chtHistogram.Legends.Add(legend1);
			this.chtHistogram.Location = new System.Drawing.Point(-3, 523);
			this.chtHistogram.Name = "chtHistogram";
			series1.ChartArea = "ChartArea1";
			series1.Legend = "Legend1";
			series1.Name = "Series1";
			this.chtHistogram.Series.Add(series1);
			this.chtHistogram.Size = new System.Drawing.Size(1103, 127);
			this.chtHistogram.TabIndex = 1;
			this.chtHistogram.Text = "chart1";
			// 
			// grpCondition
			// 
			this.grpCondition.Controls.Add(this.lblPitch);
			this.grpCondition.Controls.Add(this.cmbPixPitch);
			this.grpCondition.Controls.Add(this.label13);
			this.grpCondition.Controls.Add(this.pnlCal);
			this.grpCondition.Controls.Add(this.label11);
			this.grpCondition.Controls.Add(this.nudPixHeight);
			this.grpCondition.Controls.Add(this.label10);
			this.grpCondition.Controls.Add(this.label9);
			this.grpCondition.Controls.Add(this.nudVertical);
			this.grpCondition.Controls.Add(this.label8);
			this.grpCondition.Controls.Add(this.btnMaskClear);
			this.grpCondition.Controls.Add(this.label47);
			this.grpCondition.Controls.Add(this.pnlMask);
			this.grpCondition.Controls.Add(this.pnlImage);
			this.grpCondition.Controls.Add(this.label16);
			this.grpCondition.Controls.Add(this.label7);
			this.grpCondition.Controls.Add(this.label6);
			this.grpCondition.Controls.Add(this.nudCenterY);
			this.grpCondition.Controls.Add(this.nudPixWidth);
			this.grpCondition.Controls.Add(this.label5);
			this.grpCondition.Controls.Add(this.nudHorizontal);
			this.grpCondition.Controls.Add(this.label4);
			this.grpCondition.Controls.Add(this.nudWavelength);
			this.grpCondition.Controls.Add(this.label3);
			this.grpCondition.Controls.Add(this.nudDistance);
			this.grpCondition.Controls.Add(this.label2);
			this.grpCondition.Controls.Add(this.nudCenterX);
			this.grpCondition.Controls.Add(this.label1);
			this.grpCondition.Location = new System.Drawing.Point(501, 21);
			this.grpCondition.Name = "grpCondition";
			this.grpCondition.Size = new System.Drawing.Size(597, 274);
			this.grpCondition.TabIndex = 2;
			this.grpCondition.TabStop = false;
			// 
			// lblPitch
			// 
			this.lblPitch.AutoSize = true;
			this.lblPitch.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblPitch.Location = new System.Drawing.Point(413, 254);
			this.lblPitch.Name = "lblPitch";
			this.lblPitch.Size = new System.Drawing.Size(61, 12);
			this.lblPitch.TabIndex = 76;
			this.lblPitch.Text = "Pixel pitch:";
			// 
			// cmbPixPitch
			// 
			this.cmbPixPitch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPixPitch.FormattingEnabled = true;
			this.cmbPixPitch.Location = new System.Drawing.Point(492, 250);
			this.cmbPixPitch.Name = "cmbPixPitch";
			this.cmbPixPitch.Size = new System.Drawing.Size(60, 20);
			this.cmbPixPitch.TabIndex = 75;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(6, 177);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(24, 12);
			this.label13.TabIndex = 65;
			this.label13.Text = "Cal:";
			// 
			// pnlCal
			// 
			this.pnlCal.Controls.Add(this.btnCalBrowse);
			this.pnlCal.Controls.Add(this.txtCal);
			this.pnlCal.Location = new System.Drawing.Point(45, 171);
			this.pnlCal.Name = "pnlCal";
			this.pnlCal.Size = new System.Drawing.Size(546, 25);
			this.pnlCal.TabIndex = 64;
			// 
			// btnCalBrowse
			// 
			this.btnCalBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnCalBrowse.Image")));
			this.btnCalBrowse.Location = new System.Drawing.Point(500, 1);
			this.btnCalBrowse.Name = "btnCalBrowse";
			this.btnCalBrowse.Size = new System.Drawing.Size(35, 23);
			this.btnCalBrowse.TabIndex = 2;
			this.btnCalBrowse.UseVisualStyleBackColor = true;
			// 
			// txtCal
			// 
			this.txtCal.AllowDrop = true;
			this.txtCal.BackColor = System.Drawing.SystemColors.Window;
			this.txtCal.Location = new System.Drawing.Point(3, 3);
			this.txtCal.Name = "txtCal";
			this.txtCal.Size = new System.Drawing.Size(497, 19);
			this.txtCal.TabIndex = 1;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(358, 254);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(49, 12);
			this.label11.TabIndex = 61;
			this.label11.Text = "PixPitch:";
			// 
			// nudPixHeight
			// 
			this.nudPixHeight.Location = new System.Drawing.Point(236, 252);
			this.nudPixHeight.Name = "nudPixHeight";
			this.nudPixHeight.Size = new System.Drawing.Size(80, 19);
			this.nudPixHeight.TabIndex = 60;
			this.nudPixHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(174, 256);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(56, 12);
			this.label10.TabIndex = 59;
			this.label10.Text = "PixHeight:";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 231);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(30, 12);
			this.label9.TabIndex = 58;
			this.label9.Text = "Tilts:";
			// 
			// nudVertical
			// 
			this.nudVertical.Location = new System.Drawing.Point(186, 227);
			this.nudVertical.Name = "nudVertical";
			this.nudVertical.Size = new System.Drawing.Size(80, 19);
			this.nudVertical.TabIndex = 57;
			this.nudVertical.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(165, 231);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(13, 12);
			this.label8.TabIndex = 56;
			this.label8.Text = "V";
			// 
			// btnMaskClear
			// 
			this.btnMaskClear.Location = new System.Drawing.Point(545, 146);
			this.btnMaskClear.Name = "btnMaskClear";
			this.btnMaskClear.Size = new System.Drawing.Size(40, 23);
			this.btnMaskClear.TabIndex = 55;
			this.btnMaskClear.Text = "Clear";
			this.btnMaskClear.UseVisualStyleBackColor = true;
			// 
			// label47
			// 
			this.label47.AutoSize = true;
			this.label47.Location = new System.Drawing.Point(5, 128);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(34, 12);
			this.label47.TabIndex = 54;
			this.label47.Text = "Mask:";
			// 
			// pnlMask
			// 
			this.pnlMask.Controls.Add(this.btnMaskBrowse);
			this.pnlMask.Controls.Add(this.txtMask);
			this.pnlMask.Location = new System.Drawing.Point(45, 121);
			this.pnlMask.Name = "pnlMask";
			this.pnlMask.Size = new System.Drawing.Size(546, 25);
			this.pnlMask.TabIndex = 52;
			// 
			// btnMaskBrowse
			// 
			this.btnMaskBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnMaskBrowse.Image")));
			this.btnMaskBrowse.Location = new System.Drawing.Point(500, 2);
			this.btnMaskBrowse.Name = "btnMaskBrowse";
			this.btnMaskBrowse.Size = new System.Drawing.Size(35, 23);
			this.btnMaskBrowse.TabIndex = 2;
			this.btnMaskBrowse.UseVisualStyleBackColor = true;
			// 
			// txtMask
			// 
			this.txtMask.AllowDrop = true;
			this.txtMask.BackColor = System.Drawing.SystemColors.Window;
			this.txtMask.Location = new System.Drawing.Point(3, 3);
			this.txtMask.Name = "txtMask";
			this.txtMask.Size = new System.Drawing.Size(497, 19);
			this.txtMask.TabIndex = 1;
			// 
			// pnlImage
			// 
			this.pnlImage.Controls.Add(this.btnImageClear);
			this.pnlImage.Controls.Add(this.lblImageFileNum);
			this.pnlImage.Controls.Add(this.dgvImage);
			this.pnlImage.Controls.Add(this.btnImageBrowse);
			this.pnlImage.Controls.Add(this.lblImgExtension);
			this.pnlImage.Location = new System.Drawing.Point(45, 10);
			this.pnlImage.Name = "pnlImage";
			this.pnlImage.Size = new System.Drawing.Size(546, 108);
			this.pnlImage.TabIndex = 51;
			// 
			// btnImageClear
			// 
			this.btnImageClear.Location = new System.Drawing.Point(501, 79);
			this.btnImageClear.Name = "btnImageClear";
			this.btnImageClear.Size = new System.Drawing.Size(40, 23);
			this.btnImageClear.TabIndex = 65;
			this.btnImageClear.Text = "Clear";
			this.btnImageClear.UseVisualStyleBackColor = true;
			// 
			// lblImageFileNum
			// 
			this.lblImageFileNum.AutoSize = true;
			this.lblImageFileNum.Location = new System.Drawing.Point(442, 3);
			this.lblImageFileNum.Name = "lblImageFileNum";
			this.lblImageFileNum.Size = new System.Drawing.Size(55, 12);
			this.lblImageFileNum.TabIndex = 64;
			this.lblImageFileNum.Text = "Image ext";
			// 
			// dgvImage
			// 
			this.dgvImage.AllowDrop = true;
			this.dgvImage.AllowUserToAddRows = false;
			this.dgvImage.AllowUserToDeleteRows = false;
			this.dgvImage.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvImage.ColumnHeadersVisible = false;
			this.dgvImage.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clImage});
			this.dgvImage.Location = new System.Drawing.Point(2, 15);
			this.dgvImage.Name = "dgvImage";
			this.dgvImage.ReadOnly = true;
			this.dgvImage.RowHeadersVisible = false;
			this.dgvImage.RowTemplate.Height = 21;
			this.dgvImage.Size = new System.Drawing.Size(497, 87);
			this.dgvImage.TabIndex = 3;
			// 
			// clImage
			// 
			this.clImage.HeaderText = "Image";
			this.clImage.Name = "clImage";
			this.clImage.ReadOnly = true;
			this.clImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clImage.Width = 475;
			// 
			// btnImageBrowse
			// 
			this.btnImageBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnImageBrowse.Image")));
			this.btnImageBrowse.Location = new System.Drawing.Point(500, 15);
			this.btnImageBrowse.Name = "btnImageBrowse";
			this.btnImageBrowse.Size = new System.Drawing.Size(35, 23);
			this.btnImageBrowse.TabIndex = 2;
			this.btnImageBrowse.UseVisualStyleBackColor = true;
			// 
			// lblImgExtension
			// 
			this.lblImgExtension.AutoSize = true;
			this.lblImgExtension.Location = new System.Drawing.Point(275, 3);
			this.lblImgExtension.Name = "lblImgExtension";
			this.lblImgExtension.Size = new System.Drawing.Size(55, 12);
			this.lblImgExtension.TabIndex = 63;
			this.lblImgExtension.Text = "Image ext";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(5, 27);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(37, 12);
			this.label16.TabIndex = 53;
			this.label16.Text = "Image:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(54, 207);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(12, 12);
			this.label7.TabIndex = 12;
			this.label7.Text = "X";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(159, 207);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(12, 12);
			this.label6.TabIndex = 11;
			this.label6.Text = "Y";
			// 
			// nudCenterY
			// 
			this.nudCenterY.Location = new System.Drawing.Point(176, 203);
			this.nudCenterY.Name = "nudCenterY";
			this.nudCenterY.Size = new System.Drawing.Size(80, 19);
			this.nudCenterY.TabIndex = 10;
			this.nudCenterY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// nudPixWidth
			// 
			this.nudPixWidth.Location = new System.Drawing.Point(67, 252);
			this.nudPixWidth.Name = "nudPixWidth";
			this.nudPixWidth.Size = new System.Drawing.Size(80, 19);
			this.nudPixWidth.TabIndex = 9;
			this.nudPixWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 256);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(51, 12);
			this.label5.TabIndex = 8;
			this.label5.Text = "PixWidth:";
			// 
			// nudHorizontal
			// 
			this.nudHorizontal.Location = new System.Drawing.Point(61, 227);
			this.nudHorizontal.Name = "nudHorizontal";
			this.nudHorizontal.Size = new System.Drawing.Size(80, 19);
			this.nudHorizontal.TabIndex = 7;
			this.nudHorizontal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(40, 231);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(13, 12);
			this.label4.TabIndex = 6;
			this.label4.Text = "H";
			// 
			// nudWavelength
			// 
			this.nudWavelength.Location = new System.Drawing.Point(497, 203);
			this.nudWavelength.Name = "nudWavelength";
			this.nudWavelength.Size = new System.Drawing.Size(80, 19);
			this.nudWavelength.TabIndex = 5;
			this.nudWavelength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(426, 207);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "Wavelength:";
			// 
			// nudDistance
			// 
			this.nudDistance.Location = new System.Drawing.Point(333, 203);
			this.nudDistance.Name = "nudDistance";
			this.nudDistance.Size = new System.Drawing.Size(80, 19);
			this.nudDistance.TabIndex = 3;
			this.nudDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(277, 207);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(52, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "Distance:";
			// 
			// nudCenterX
			// 
			this.nudCenterX.Location = new System.Drawing.Point(72, 203);
			this.nudCenterX.Name = "nudCenterX";
			this.nudCenterX.Size = new System.Drawing.Size(80, 19);
			this.nudCenterX.TabIndex = 1;
			this.nudCenterX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 207);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "Center:";
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(781, 296);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(75, 23);
			this.btnStart.TabIndex = 3;
			this.btnStart.Text = "Start";
			this.btnStart.UseVisualStyleBackColor = true;
			// 
			// pnlDataInfo
			// 
			this.pnlDataInfo.Controls.Add(this.btnHome);
			this.pnlDataInfo.Controls.Add(this.lblDataIntensity);
			this.pnlDataInfo.Controls.Add(this.lblIndivValueHeader);
			this.pnlDataInfo.Controls.Add(this.lblActPos);
			this.pnlDataInfo.Location = new System.Drawing.Point(12, 24);
			this.pnlDataInfo.Name = "pnlDataInfo";
			this.pnlDataInfo.Size = new System.Drawing.Size(482, 26);
			this.pnlDataInfo.TabIndex = 155;
			// 
			// btnHome
			// 
			this.btnHome.Location = new System.Drawing.Point(98, 3);
			this.btnHome.Name = "btnHome";
			this.btnHome.Size = new System.Drawing.Size(45, 20);
			this.btnHome.TabIndex = 21;
			this.btnHome.Text = "Home";
			this.btnHome.UseVisualStyleBackColor = true;
			// 
			// lblDataIntensity
			// 
			this.lblDataIntensity.AutoSize = true;
			this.lblDataIntensity.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblDataIntensity.Location = new System.Drawing.Point(306, 7);
			this.lblDataIntensity.Name = "lblDataIntensity";
			this.lblDataIntensity.Size = new System.Drawing.Size(59, 12);
			this.lblDataIntensity.TabIndex = 20;
			this.lblDataIntensity.Text = "999999999";
			// 
			// lblIndivValueHeader
			// 
			this.lblIndivValueHeader.AutoSize = true;
			this.lblIndivValueHeader.Location = new System.Drawing.Point(249, 7);
			this.lblIndivValueHeader.Name = "lblIndivValueHeader";
			this.lblIndivValueHeader.Size = new System.Drawing.Size(51, 12);
			this.lblIndivValueHeader.TabIndex = 19;
			this.lblIndivValueHeader.Text = "Intensity:";
			// 
			// lblActPos
			// 
			this.lblActPos.AutoSize = true;
			this.lblActPos.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblActPos.Location = new System.Drawing.Point(4, 7);
			this.lblActPos.Name = "lblActPos";
			this.lblActPos.Size = new System.Drawing.Size(93, 12);
			this.lblActPos.TabIndex = 18;
			this.lblActPos.Text = "[X=xxxx, Y=xxxx]";
			// 
			// pnlScale
			// 
			this.pnlScale.Controls.Add(this.label35);
			this.pnlScale.Controls.Add(this.nudScale);
			this.pnlScale.Controls.Add(this.tbScale);
			this.pnlScale.Location = new System.Drawing.Point(1, 451);
			this.pnlScale.Margin = new System.Windows.Forms.Padding(1);
			this.pnlScale.Name = "pnlScale";
			this.pnlScale.Padding = new System.Windows.Forms.Padding(1);
			this.pnlScale.Size = new System.Drawing.Size(493, 30);
			this.pnlScale.TabIndex = 156;
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(474, 12);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(11, 12);
			this.label35.TabIndex = 11;
			this.label35.Text = "%";
			// 
			// nudScale
			// 
			this.nudScale.Location = new System.Drawing.Point(422, 5);
			this.nudScale.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.nudScale.Name = "nudScale";
			this.nudScale.Size = new System.Drawing.Size(50, 19);
			this.nudScale.TabIndex = 10;
			this.nudScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudScale.Value = new decimal(new int[] {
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
			this.tbScale.Size = new System.Drawing.Size(411, 20);
			this.tbScale.SmallChange = 10;
			this.tbScale.TabIndex = 9;
			this.tbScale.TickFrequency = 100;
			this.tbScale.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			// 
			// grpInfo
			// 
			this.grpInfo.Controls.Add(this.lblMask);
			this.grpInfo.Controls.Add(this.label22);
			this.grpInfo.Controls.Add(this.lblDataLength);
			this.grpInfo.Controls.Add(this.label20);
			this.grpInfo.Controls.Add(this.lblCenter);
			this.grpInfo.Controls.Add(this.label18);
			this.grpInfo.Controls.Add(this.lblSize);
			this.grpInfo.Controls.Add(this.label15);
			this.grpInfo.Controls.Add(this.lblFile);
			this.grpInfo.Controls.Add(this.label12);
			this.grpInfo.Location = new System.Drawing.Point(500, 319);
			this.grpInfo.Name = "grpInfo";
			this.grpInfo.Size = new System.Drawing.Size(599, 100);
			this.grpInfo.TabIndex = 157;
			this.grpInfo.TabStop = false;
			// 
			// lblMask
			// 
			this.lblMask.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblMask.Location = new System.Drawing.Point(42, 48);
			this.lblMask.Name = "lblMask";
			this.lblMask.Size = new System.Drawing.Size(547, 31);
			this.lblMask.TabIndex = 9;
			this.lblMask.Text = "lblFile";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(5, 48);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(34, 12);
			this.label22.TabIndex = 8;
			this.label22.Text = "Mask:";
			// 
			// lblDataLength
			// 
			this.lblDataLength.AutoSize = true;
			this.lblDataLength.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblDataLength.Location = new System.Drawing.Point(392, 81);
			this.lblDataLength.Name = "lblDataLength";
			this.lblDataLength.Size = new System.Drawing.Size(36, 12);
			this.lblDataLength.TabIndex = 7;
			this.lblDataLength.Text = "lblFile";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(347, 81);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(41, 12);
			this.label20.TabIndex = 6;
			this.label20.Text = "Length:";
			// 
			// lblCenter
			// 
			this.lblCenter.AutoSize = true;
			this.lblCenter.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblCenter.Location = new System.Drawing.Point(50, 81);
			this.lblCenter.Name = "lblCenter";
			this.lblCenter.Size = new System.Drawing.Size(36, 12);
			this.lblCenter.TabIndex = 5;
			this.lblCenter.Text = "lblFile";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(5, 81);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(41, 12);
			this.label18.TabIndex = 4;
			this.label18.Text = "Center:";
			// 
			// lblSize
			// 
			this.lblSize.AutoSize = true;
			this.lblSize.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblSize.Location = new System.Drawing.Point(222, 81);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(36, 12);
			this.lblSize.TabIndex = 3;
			this.lblSize.Text = "lblFile";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(190, 81);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(28, 12);
			this.label15.TabIndex = 2;
			this.label15.Text = "Size:";
			// 
			// lblFile
			// 
			this.lblFile.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblFile.Location = new System.Drawing.Point(38, 15);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(552, 33);
			this.lblFile.TabIndex = 1;
			this.lblFile.Text = "lblFile";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(5, 15);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(26, 12);
			this.label12.TabIndex = 0;
			this.label12.Text = "File:";
			// 
			// pnlIndex
			// 
			this.pnlIndex.Controls.Add(this.nudIndex);
			this.pnlIndex.Controls.Add(this.tbIndex);
			this.pnlIndex.Location = new System.Drawing.Point(1, 491);
			this.pnlIndex.Margin = new System.Windows.Forms.Padding(1);
			this.pnlIndex.Name = "pnlIndex";
			this.pnlIndex.Padding = new System.Windows.Forms.Padding(1);
			this.pnlIndex.Size = new System.Drawing.Size(493, 30);
			this.pnlIndex.TabIndex = 158;
			// 
			// nudIndex
			// 
			this.nudIndex.Location = new System.Drawing.Point(435, 9);
			this.nudIndex.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.nudIndex.Name = "nudIndex";
			this.nudIndex.Size = new System.Drawing.Size(50, 19);
			this.nudIndex.TabIndex = 10;
			this.nudIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudIndex.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
			// 
			// tbIndex
			// 
			this.tbIndex.AutoSize = false;
			this.tbIndex.LargeChange = 50;
			this.tbIndex.Location = new System.Drawing.Point(7, 4);
			this.tbIndex.Margin = new System.Windows.Forms.Padding(1);
			this.tbIndex.Maximum = 4000;
			this.tbIndex.Name = "tbIndex";
			this.tbIndex.Size = new System.Drawing.Size(424, 20);
			this.tbIndex.SmallChange = 10;
			this.tbIndex.TabIndex = 9;
			this.tbIndex.TickFrequency = 50;
			this.tbIndex.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			// 
			// grpCircleInfo
			// 
			this.grpCircleInfo.Controls.Add(this.lblTargetNum);
			this.grpCircleInfo.Controls.Add(this.label27);
			this.grpCircleInfo.Controls.Add(this.lblDataThreshold);
			this.grpCircleInfo.Controls.Add(this.label29);
			this.grpCircleInfo.Controls.Add(this.lblStdDev);
			this.grpCircleInfo.Controls.Add(this.label26);
			this.grpCircleInfo.Controls.Add(this.lblAverage);
			this.grpCircleInfo.Controls.Add(this.label23);
			this.grpCircleInfo.Controls.Add(this.lblEffectiveNum);
			this.grpCircleInfo.Controls.Add(this.label19);
			this.grpCircleInfo.Controls.Add(this.lblCircleMin);
			this.grpCircleInfo.Controls.Add(this.lblCircleMax);
			this.grpCircleInfo.Controls.Add(this.lblCoordNum);
			this.grpCircleInfo.Controls.Add(this.label24);
			this.grpCircleInfo.Controls.Add(this.lblMinPos);
			this.grpCircleInfo.Controls.Add(this.label21);
			this.grpCircleInfo.Controls.Add(this.lblMaxPos);
			this.grpCircleInfo.Controls.Add(this.label17);
			this.grpCircleInfo.Location = new System.Drawing.Point(501, 419);
			this.grpCircleInfo.Name = "grpCircleInfo";
			this.grpCircleInfo.Size = new System.Drawing.Size(599, 98);
			this.grpCircleInfo.TabIndex = 159;
			this.grpCircleInfo.TabStop = false;
			this.grpCircleInfo.Text = "Circle";
			// 
			// lblTargetNum
			// 
			this.lblTargetNum.AutoSize = true;
			this.lblTargetNum.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblTargetNum.Location = new System.Drawing.Point(219, 81);
			this.lblTargetNum.Name = "lblTargetNum";
			this.lblTargetNum.Size = new System.Drawing.Size(41, 12);
			this.lblTargetNum.TabIndex = 19;
			this.lblTargetNum.Text = "label23";
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(148, 81);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(65, 12);
			this.label27.TabIndex = 18;
			this.label27.Text = "Target num:";
			// 
			// lblDataThreshold
			// 
			this.lblDataThreshold.AutoSize = true;
			this.lblDataThreshold.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblDataThreshold.Location = new System.Drawing.Point(91, 81);
			this.lblDataThreshold.Name = "lblDataThreshold";
			this.lblDataThreshold.Size = new System.Drawing.Size(41, 12);
			this.lblDataThreshold.TabIndex = 17;
			this.lblDataThreshold.Text = "label23";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(6, 81);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(81, 12);
			this.label29.TabIndex = 16;
			this.label29.Text = "DataThreshold:";
			// 
			// lblStdDev
			// 
			this.lblStdDev.AutoSize = true;
			this.lblStdDev.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblStdDev.Location = new System.Drawing.Point(388, 63);
			this.lblStdDev.Name = "lblStdDev";
			this.lblStdDev.Size = new System.Drawing.Size(41, 12);
			this.lblStdDev.TabIndex = 15;
			this.lblStdDev.Text = "label23";
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(358, 63);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(26, 12);
			this.label26.TabIndex = 14;
			this.label26.Text = "S.D.:";
			// 
			// lblAverage
			// 
			this.lblAverage.AutoSize = true;
			this.lblAverage.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblAverage.Location = new System.Drawing.Point(279, 65);
			this.lblAverage.Name = "lblAverage";
			this.lblAverage.Size = new System.Drawing.Size(41, 12);
			this.lblAverage.TabIndex = 13;
			this.lblAverage.Text = "label23";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(247, 65);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(29, 12);
			this.label23.TabIndex = 12;
			this.label23.Text = "Ave.:";
			// 
			// lblEffectiveNum
			// 
			this.lblEffectiveNum.AutoSize = true;
			this.lblEffectiveNum.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblEffectiveNum.Location = new System.Drawing.Point(192, 65);
			this.lblEffectiveNum.Name = "lblEffectiveNum";
			this.lblEffectiveNum.Size = new System.Drawing.Size(41, 12);
			this.lblEffectiveNum.TabIndex = 11;
			this.lblEffectiveNum.Text = "label23";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(133, 65);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(53, 12);
			this.label19.TabIndex = 10;
			this.label19.Text = "Effective:";
			// 
			// lblCircleMin
			// 
			this.lblCircleMin.AutoSize = true;
			this.lblCircleMin.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblCircleMin.Location = new System.Drawing.Point(37, 38);
			this.lblCircleMin.Name = "lblCircleMin";
			this.lblCircleMin.Size = new System.Drawing.Size(59, 12);
			this.lblCircleMin.TabIndex = 9;
			this.lblCircleMin.Text = "999999999";
			// 
			// lblCircleMax
			// 
			this.lblCircleMax.AutoSize = true;
			this.lblCircleMax.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblCircleMax.Location = new System.Drawing.Point(37, 11);
			this.lblCircleMax.Name = "lblCircleMax";
			this.lblCircleMax.Size = new System.Drawing.Size(59, 12);
			this.lblCircleMax.TabIndex = 8;
			this.lblCircleMax.Text = "999999999";
			// 
			// lblCoordNum
			// 
			this.lblCoordNum.AutoSize = true;
			this.lblCoordNum.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblCoordNum.Location = new System.Drawing.Point(74, 65);
			this.lblCoordNum.Name = "lblCoordNum";
			this.lblCoordNum.Size = new System.Drawing.Size(41, 12);
			this.lblCoordNum.TabIndex = 7;
			this.lblCoordNum.Text = "label23";
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(6, 65);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(64, 12);
			this.label24.TabIndex = 6;
			this.label24.Text = "Coord. num:";
			// 
			// lblMinPos
			// 
			this.lblMinPos.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblMinPos.Location = new System.Drawing.Point(102, 38);
			this.lblMinPos.Name = "lblMinPos";
			this.lblMinPos.Size = new System.Drawing.Size(487, 25);
			this.lblMinPos.TabIndex = 5;
			this.lblMinPos.Text = "----+----1----+----1----+----1----+----1----+----1----+----1----+----1----+----1----+----1----+----1";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(6, 38);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(25, 12);
			this.label21.TabIndex = 4;
			this.label21.Text = "Min:";
			// 
			// lblMaxPos
			// 
			this.lblMaxPos.ForeColor = System.Drawing.Color.MediumBlue;
			this.lblMaxPos.Location = new System.Drawing.Point(102, 11);
			this.lblMaxPos.Name = "lblMaxPos";
			this.lblMaxPos.Size = new System.Drawing.Size(487, 27);
			this.lblMaxPos.TabIndex = 3;
			this.lblMaxPos.Text = "----+----1----+----1----+----1----+----1----+----1----+----1----+----1----+----1----+----1----+----1";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(6, 11);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(28, 12);
			this.label17.TabIndex = 2;
			this.label17.Text = "Max:";
			// 
			// dgvColorTable
			// 
			this.dgvColorTable.AllowUserToAddRows = false;
			this.dgvColorTable.AllowUserToDeleteRows = false;
			this.dgvColorTable.AllowUserToResizeRows = false;
			this.dgvColorTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvColorTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clClr,
            this.clLevel,
            this.clValue});
			this.dgvColorTable.Location = new System.Drawing.Point(1111, 26);
			this.dgvColorTable.MultiSelect = false;
			this.dgvColorTable.Name = "dgvColorTable";
			this.dgvColorTable.ReadOnly = true;
			this.dgvColorTable.RowHeadersVisible = false;
			this.dgvColorTable.RowTemplate.Height = 21;
			this.dgvColorTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvColorTable.Size = new System.Drawing.Size(147, 630);
			this.dgvColorTable.TabIndex = 160;
			this.dgvColorTable.TabStop = false;
			// 
			// clClr
			// 
			this.clClr.HeaderText = "";
			this.clClr.Name = "clClr";
			this.clClr.ReadOnly = true;
			this.clClr.Width = 30;
			// 
			// clLevel
			// 
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.clLevel.DefaultCellStyle = dataGridViewCellStyle1;
			this.clLevel.HeaderText = "Lv.";
			this.clLevel.Name = "clLevel";
			this.clLevel.ReadOnly = true;
			this.clLevel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clLevel.Width = 30;
			// 
			// clValue
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.clValue.DefaultCellStyle = dataGridViewCellStyle2;
			this.clValue.HeaderText = "Value";
			this.clValue.Name = "clValue";
			this.clValue.ReadOnly = true;
			this.clValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clValue.Width = 65;
			// 
			// sttStatus
			// 
			this.sttStatus.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.sttStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatus,
            this.tsProgress,
            this.tsMem});
			this.sttStatus.Location = new System.Drawing.Point(0, 659);
			this.sttStatus.Name = "sttStatus";
			this.sttStatus.Size = new System.Drawing.Size(1531, 22);
			this.sttStatus.TabIndex = 161;
			this.sttStatus.Text = "statusStrip1";
			// 
			// tsStatus
			// 
			this.tsStatus.Name = "tsStatus";
			this.tsStatus.Size = new System.Drawing.Size(39, 17);
			this.tsStatus.Text = "Status";
			// 
			// tsProgress
			// 
			this.tsProgress.Name = "tsProgress";
			this.tsProgress.Size = new System.Drawing.Size(200, 16);
			// 
			// tsMem
			// 
			this.tsMem.Name = "tsMem";
			this.tsMem.Size = new System.Drawing.Size(1275, 17);
			this.tsMem.Spring = true;
			this.tsMem.Text = "TotalMemory:";
			this.tsMem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// nudDataThreshold
			// 
			this.nudDataThreshold.Location = new System.Drawing.Point(70, 2);
			this.nudDataThreshold.Name = "nudDataThreshold";
			this.nudDataThreshold.Size = new System.Drawing.Size(80, 19);
			this.nudDataThreshold.TabIndex = 163;
			this.nudDataThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(6, 6);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(57, 12);
			this.label14.TabIndex = 162;
			this.label14.Text = "Threshold:";
			// 
			// btnSet
			// 
			this.btnSet.Location = new System.Drawing.Point(159, 0);
			this.btnSet.Name = "btnSet";
			this.btnSet.Size = new System.Drawing.Size(40, 23);
			this.btnSet.TabIndex = 164;
			this.btnSet.Text = "Set";
			this.btnSet.UseVisualStyleBackColor = true;
			// 
			// mnsMain
			// 
			this.mnsMain.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.mnsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiOptions,
            this.tsmiAbout});
			this.mnsMain.Location = new System.Drawing.Point(0, 0);
			this.mnsMain.Name = "mnsMain";
			this.mnsMain.Size = new System.Drawing.Size(1531, 24);
			this.mnsMain.TabIndex = 165;
			this.mnsMain.Text = "menuStrip1";
			// 
			// tsmiFile
			// 
			this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOutput,
            this.tsmiClose});
			this.tsmiFile.Name = "tsmiFile";
			this.tsmiFile.Size = new System.Drawing.Size(37, 20);
			this.tsmiFile.Text = "File";
			// 
			// tsmiOutput
			// 
			this.tsmiOutput.Name = "tsmiOutput";
			this.tsmiOutput.Size = new System.Drawing.Size(112, 22);
			this.tsmiOutput.Text = "Output";
			// 
			// tsmiClose
			// 
			this.tsmiClose.Name = "tsmiClose";
			this.tsmiClose.Size = new System.Drawing.Size(112, 22);
			this.tsmiClose.Text = "Close";
			// 
			// tsmiOptions
			// 
			this.tsmiOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetting});
			this.tsmiOptions.Name = "tsmiOptions";
			this.tsmiOptions.Size = new System.Drawing.Size(61, 20);
			this.tsmiOptions.Text = "Options";
			// 
			// tsmiSetting
			// 
			this.tsmiSetting.Name = "tsmiSetting";
			this.tsmiSetting.Size = new System.Drawing.Size(111, 22);
			this.tsmiSetting.Text = "Setting";
			// 
			// tsmiAbout
			// 
			this.tsmiAbout.Name = "tsmiAbout";
			this.tsmiAbout.Size = new System.Drawing.Size(52, 20);
			this.tsmiAbout.Text = "About";
			// 
			// pnlDataThreshold
			// 
			this.pnlDataThreshold.Controls.Add(this.label14);
			this.pnlDataThreshold.Controls.Add(this.nudDataThreshold);
			this.pnlDataThreshold.Controls.Add(this.btnSet);
			this.pnlDataThreshold.Location = new System.Drawing.Point(500, 297);
			this.pnlDataThreshold.Name = "pnlDataThreshold";
			this.pnlDataThreshold.Size = new System.Drawing.Size(233, 23);
			this.pnlDataThreshold.TabIndex = 166;
			// 
			// txtLog
			// 
			this.txtLog.Location = new System.Drawing.Point(1271, 51);
			this.txtLog.Multiline = true;
			this.txtLog.Name = "txtLog";
			this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtLog.Size = new System.Drawing.Size(173, 605);
			this.txtLog.TabIndex = 167;
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(1269, 34);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(25, 12);
			this.label25.TabIndex = 168;
			this.label25.Text = "PID:";
			// 
			// txtParentPid
			// 
			this.txtParentPid.Location = new System.Drawing.Point(1310, 28);
			this.txtParentPid.Name = "txtParentPid";
			this.txtParentPid.Size = new System.Drawing.Size(100, 19);
			this.txtParentPid.TabIndex = 169;
			// 
			// btnReflect
			// 
			this.btnReflect.Location = new System.Drawing.Point(973, 297);
			this.btnReflect.Name = "btnReflect";
			this.btnReflect.Size = new System.Drawing.Size(125, 23);
			this.btnReflect.TabIndex = 170;
			this.btnReflect.Text = "Apply to ---";
			this.btnReflect.UseVisualStyleBackColor = true;
			// 
			// btnOutput
			// 
			this.btnOutput.Location = new System.Drawing.Point(860, 296);
			this.btnOutput.Name = "btnOutput";
			this.btnOutput.Size = new System.Drawing.Size(75, 23);
			this.btnOutput.TabIndex = 171;
			this.btnOutput.Text = "Output";
			this.btnOutput.UseVisualStyleBackColor = true;
			// 
			// fmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(1531, 681);
			this.Controls.Add(this.btnOutput);
			this.Controls.Add(this.btnReflect);
			this.Controls.Add(this.txtParentPid);
			this.Controls.Add(this.label25);
			this.Controls.Add(this.txtLog);
			this.Controls.Add(this.pnlDataThreshold);
			this.Controls.Add(this.mnsMain);
			this.Controls.Add(this.sttStatus);
			this.Controls.Add(this.dgvColorTable);
			this.Controls.Add(this.grpCircleInfo);
			this.Controls.Add(this.pnlIndex);
			this.Controls.Add(this.grpInfo);
			this.Controls.Add(this.pnlScale);
			this.Controls.Add(this.pnlDataInfo);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.grpCondition);
			this.Controls.Add(this.chtHistogram);
			this.Controls.Add(this.pbxMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "fmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Form1";
			((System.ComponentModel.ISupportInitialize)(this.pbxMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chtHistogram)).EndInit();
			this.grpCondition.ResumeLayout(false);
			this.grpCondition.PerformLayout();
			this.pnlCal.ResumeLayout(false);
			this.pnlCal.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPixHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudVertical)).EndInit();
			this.pnlMask.ResumeLayout(false);
			this.pnlMask.PerformLayout();
			this.pnlImage.ResumeLayout(false);
			this.pnlImage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCenterY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPixWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHorizontal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudWavelength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudDistance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCenterX)).EndInit();
			this.pnlDataInfo.ResumeLayout(false);
			this.pnlDataInfo.PerformLayout();
			this.pnlScale.ResumeLayout(false);
			this.pnlScale.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudScale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbScale)).EndInit();
			this.grpInfo.ResumeLayout(false);
			this.grpInfo.PerformLayout();
			this.pnlIndex.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbIndex)).EndInit();
			this.grpCircleInfo.ResumeLayout(false);
			this.grpCircleInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvColorTable)).EndInit();
			this.sttStatus.ResumeLayout(false);
			this.sttStatus.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudDataThreshold)).EndInit();
			this.mnsMain.ResumeLayout(false);
			this.mnsMain.PerformLayout();
			this.pnlDataThreshold.ResumeLayout(false);
			this.pnlDataThreshold.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.PictureBox pbxMain;
		private System.Windows.Forms.DataVisualization.Charting.Chart chtHistogram;
		private System.Windows.Forms.GroupBox grpCondition;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown nudCenterY;
		private System.Windows.Forms.NumericUpDown nudPixWidth;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown nudHorizontal;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown nudWavelength;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown nudDistance;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown nudCenterX;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnMaskClear;
		private System.Windows.Forms.Label label47;
		private System.Windows.Forms.Panel pnlMask;
		private System.Windows.Forms.Button btnMaskBrowse;
		private System.Windows.Forms.TextBox txtMask;
		private System.Windows.Forms.Panel pnlImage;
		private System.Windows.Forms.Button btnImageBrowse;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown nudVertical;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown nudPixHeight;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label lblImgExtension;
		private System.Windows.Forms.Panel pnlDataInfo;
		private System.Windows.Forms.Button btnHome;
		private System.Windows.Forms.Label lblDataIntensity;
		private System.Windows.Forms.Label lblIndivValueHeader;
		private System.Windows.Forms.Label lblActPos;
		private System.Windows.Forms.Panel pnlScale;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.NumericUpDown nudScale;
		private System.Windows.Forms.TrackBar tbScale;
		private System.Windows.Forms.GroupBox grpInfo;
		private System.Windows.Forms.Label lblMask;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label lblDataLength;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label lblCenter;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label lblSize;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Panel pnlCal;
		private System.Windows.Forms.Button btnCalBrowse;
		private System.Windows.Forms.TextBox txtCal;
		private System.Windows.Forms.Label lblPitch;
		private System.Windows.Forms.ComboBox cmbPixPitch;
		private System.Windows.Forms.Panel pnlIndex;
		private System.Windows.Forms.NumericUpDown nudIndex;
		private System.Windows.Forms.TrackBar tbIndex;
		private System.Windows.Forms.GroupBox grpCircleInfo;
		private System.Windows.Forms.Label lblCoordNum;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label lblMinPos;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label lblMaxPos;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label lblCircleMin;
		private System.Windows.Forms.Label lblCircleMax;
		private System.Windows.Forms.DataGridView dgvColorTable;
		private System.Windows.Forms.StatusStrip sttStatus;
		private System.Windows.Forms.ToolStripStatusLabel tsStatus;
		private System.Windows.Forms.ToolStripProgressBar tsProgress;
		private System.Windows.Forms.ToolStripStatusLabel tsMem;
		private System.Windows.Forms.Timer tmMemory;
		private System.Windows.Forms.Label lblEffectiveNum;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label lblStdDev;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label lblAverage;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.NumericUpDown nudDataThreshold;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button btnSet;
		private System.Windows.Forms.Label lblTargetNum;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label lblDataThreshold;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.MenuStrip mnsMain;
		private System.Windows.Forms.ToolStripMenuItem tsmiFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiClose;
		private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
		private System.Windows.Forms.ToolStripMenuItem tsmiOutput;
		private System.Windows.Forms.Panel pnlDataThreshold;
		private System.Windows.Forms.DataGridView dgvImage;
		private System.Windows.Forms.DataGridViewTextBoxColumn clImage;
		private System.Windows.Forms.Label lblImageFileNum;
		private System.Windows.Forms.Button btnImageClear;
		private System.Windows.Forms.ToolTip ttpBtn;
		private System.Windows.Forms.TextBox txtLog;
		private System.Windows.Forms.DataGridViewImageColumn clClr;
		private System.Windows.Forms.DataGridViewTextBoxColumn clLevel;
		private System.Windows.Forms.DataGridViewTextBoxColumn clValue;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.TextBox txtParentPid;
		private System.Windows.Forms.Button btnReflect;
		private System.Windows.Forms.ToolStripMenuItem tsmiOptions;
		private System.Windows.Forms.ToolStripMenuItem tsmiSetting;
		private System.Windows.Forms.Button btnOutput;
	}
}
