using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace PointPickViewer
{
    public partial class fmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer layout: every SuspendLayout/BeginInit pairs with a closing call; the decimal
        /// 196608 arrays mean a 0.001 step.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tmDraw = new System.Windows.Forms.Timer(this.components);
            this.sttStatus = new System.Windows.Forms.StatusStrip();
            this.tsStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.tsMem = new System.Windows.Forms.ToolStripStatusLabel();
            this.tmMemory = new System.Windows.Forms.Timer(this.components);
            this.tmMonitor = new System.Windows.Forms.Timer(this.components);
            this.tmBtnClick = new System.Windows.Forms.Timer(this.components);
            this.menuSt = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.output3dPlotDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputPointPickDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlBack = new System.Windows.Forms.Panel();
            this.uclRotAssist = new GraphMove.uclRubic();
            this.btn3dOutput = new System.Windows.Forms.Button();
            this.pnlAtention = new System.Windows.Forms.Panel();
            this.ckbNoShow = new System.Windows.Forms.CheckBox();
            this.dgvAtentionItem = new System.Windows.Forms.DataGridView();
            this.dgInfoFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAtentionClose = new System.Windows.Forms.Button();
            this.lblAtention = new System.Windows.Forms.Label();
            this.pnlMainSetting = new System.Windows.Forms.Panel();
            this.pnlDisplayRange = new System.Windows.Forms.Panel();
            this.ntbDisplayLast = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.ntbDisplayStart = new System.Windows.Forms.NumericUpDown();
            this.rdbDisplayRange = new System.Windows.Forms.RadioButton();
            this.rdbDisplayAll = new System.Windows.Forms.RadioButton();
            this.btnResetRange = new System.Windows.Forms.Button();
            this.btnCloseSetting = new System.Windows.Forms.Button();
            this.ntbRangeLast = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.ntbRangeStart = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.btnSetSetting = new System.Windows.Forms.Button();
            this.ntbPlotMax = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.grpDebug = new System.Windows.Forms.GroupBox();
            this.dgvColorTable = new System.Windows.Forms.DataGridView();
            this.clClr = new System.Windows.Forms.DataGridViewImageColumn();
            this.clR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clG = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtDebug = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ntbDebugPoint = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDebugFileNum = new System.Windows.Forms.Label();
            this.dgvDebugSendData = new System.Windows.Forms.DataGridView();
            this.clDbNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clDbFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDebugSend = new System.Windows.Forms.Button();
            this.cmbDebugCommand = new System.Windows.Forms.ComboBox();
            this.pnlChart = new System.Windows.Forms.Panel();
            this.splitChart = new System.Windows.Forms.SplitContainer();
            this.lblDisplayRange = new System.Windows.Forms.Label();
            this.ckbLogY = new System.Windows.Forms.CheckBox();
            this.ckbLogX = new System.Windows.Forms.CheckBox();
            this.lblRangeX = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnOpenSetting = new System.Windows.Forms.Button();
            this.lblPlotMax = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.pnlSlope = new System.Windows.Forms.Panel();
            this.ckbRotAssist = new System.Windows.Forms.CheckBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.lblTotalPoint = new System.Windows.Forms.Label();
            this.btnRight = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.lblInclination = new System.Windows.Forms.Label();
            this.lblRotation = new System.Windows.Forms.Label();
            this.lblMainNext = new System.Windows.Forms.Label();
            this.lblMainPrev = new System.Windows.Forms.Label();
            this.lblMainTitle = new System.Windows.Forms.Label();
            this.chtMain = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.pnlGraphSwitch = new System.Windows.Forms.Panel();
            this.ckbSwitchTransmittance = new System.Windows.Forms.CheckBox();
            this.ckbSwitchPointPick = new System.Windows.Forms.CheckBox();
            this.pnlPointSet = new System.Windows.Forms.Panel();
            this.btnOutput = new System.Windows.Forms.Button();
            this.ntbPoint = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.btnSetPoint = new System.Windows.Forms.Button();
            this.chtPointPick = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.lblPoint = new System.Windows.Forms.Label();
            this.lblH_Point = new System.Windows.Forms.Label();
            this.btnLog = new System.Windows.Forms.Button();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblH_Pid = new System.Windows.Forms.Label();
            this.lblPid = new System.Windows.Forms.Label();
            this.lblH_DrawCount = new System.Windows.Forms.Label();
            this.lblDrawCount = new System.Windows.Forms.Label();
            this.lblH_ProcessUri = new System.Windows.Forms.Label();
            this.lblProcessUri = new System.Windows.Forms.Label();
            this.lblOutputType = new System.Windows.Forms.Label();
            this.lblH_OutputType = new System.Windows.Forms.Label();
            this.lblFileNum = new System.Windows.Forms.Label();
            this.btnLogClear = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.grpDetail = new System.Windows.Forms.GroupBox();
            this.lblH_Transmittance = new System.Windows.Forms.Label();
            this.lblTransmittance = new System.Windows.Forms.Label();
            this.lblFileId = new System.Windows.Forms.Label();
            this.lblFile = new System.Windows.Forms.Label();
            this.lblH_I = new System.Windows.Forms.Label();
            this.lblI = new System.Windows.Forms.Label();
            this.lblH_Q = new System.Windows.Forms.Label();
            this.lblQ = new System.Windows.Forms.Label();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.lblActionMessage = new System.Windows.Forms.Label();
            this.dgvFileList = new System.Windows.Forms.DataGridView();
            this.clNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sttStatus.SuspendLayout();
            this.menuSt.SuspendLayout();
            this.pnlBack.SuspendLayout();
            this.pnlAtention.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtentionItem)).BeginInit();
            this.pnlMainSetting.SuspendLayout();
            this.pnlDisplayRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDisplayLast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDisplayStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRangeLast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRangeStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbPlotMax)).BeginInit();
            this.grpDebug.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColorTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDebugPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDebugSendData)).BeginInit();
            this.pnlChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitChart)).BeginInit();
            this.splitChart.Panel1.SuspendLayout();
            this.splitChart.Panel2.SuspendLayout();
            this.splitChart.SuspendLayout();
            this.pnlSlope.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtMain)).BeginInit();
            this.pnlGraphSwitch.SuspendLayout();
            this.pnlPointSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtPointPick)).BeginInit();
            this.pnlInfo.SuspendLayout();
            this.grpDetail.SuspendLayout();
            this.pnlAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFileList)).BeginInit();
            this.SuspendLayout();
            // 
            // sttStatus
            // 
            this.sttStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatus,
            this.tsProgress,
            this.tsMem});
            this.sttStatus.Location = new System.Drawing.Point(0, 659);
            this.sttStatus.Name = "sttStatus";
            this.sttStatus.Size = new System.Drawing.Size(1908, 22);
            this.sttStatus.TabIndex = 53;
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
            this.tsMem.Size = new System.Drawing.Size(1652, 17);
            this.tsMem.Spring = true;
            this.tsMem.Text = "TotalMemory:";
            this.tsMem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // menuSt
            // 
            this.menuSt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuSt.Location = new System.Drawing.Point(0, 0);
            this.menuSt.Name = "menuSt";
            this.menuSt.Size = new System.Drawing.Size(1908, 24);
            this.menuSt.TabIndex = 64;
            this.menuSt.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.outputToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.openToolStripMenuItem.Text = "Open";
            // 
            // outputToolStripMenuItem
            // 
            this.outputToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.output3dPlotDataToolStripMenuItem,
            this.outputPointPickDataToolStripMenuItem});
            this.outputToolStripMenuItem.Name = "outputToolStripMenuItem";
            this.outputToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.outputToolStripMenuItem.Text = "Output";
            // 
            // output3dPlotDataToolStripMenuItem
            // 
            this.output3dPlotDataToolStripMenuItem.Name = "output3dPlotDataToolStripMenuItem";
            this.output3dPlotDataToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.output3dPlotDataToolStripMenuItem.Text = "Output 3D plot data";
            // 
            // outputPointPickDataToolStripMenuItem
            // 
            this.outputPointPickDataToolStripMenuItem.Name = "outputPointPickDataToolStripMenuItem";
            this.outputPointPickDataToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.outputPointPickDataToolStripMenuItem.Text = "Output PointPick data";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.closeToolStripMenuItem.Text = "Close";
            // 
            // pnlBack
            // 
            this.pnlBack.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.pnlBack.Controls.Add(this.uclRotAssist);
            this.pnlBack.Controls.Add(this.btn3dOutput);
            this.pnlBack.Controls.Add(this.pnlAtention);
            this.pnlBack.Controls.Add(this.pnlMainSetting);
            this.pnlBack.Controls.Add(this.grpDebug);
            this.pnlBack.Controls.Add(this.pnlChart);
            this.pnlBack.Controls.Add(this.btnLog);
            this.pnlBack.Controls.Add(this.pnlInfo);
            this.pnlBack.Controls.Add(this.lblFileNum);
            this.pnlBack.Controls.Add(this.btnLogClear);
            this.pnlBack.Controls.Add(this.label1);
            this.pnlBack.Controls.Add(this.txtLog);
            this.pnlBack.Controls.Add(this.grpDetail);
            this.pnlBack.Controls.Add(this.pnlAction);
            this.pnlBack.Controls.Add(this.dgvFileList);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 24);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(1908, 635);
            this.pnlBack.TabIndex = 65;
            // 
            // uclRotAssist
            // 
            this.uclRotAssist.BackColor = System.Drawing.SystemColors.Control;
            this.uclRotAssist.Location = new System.Drawing.Point(1817, 184);
            this.uclRotAssist.Name = "uclRotAssist";
            this.uclRotAssist.Size = new System.Drawing.Size(85, 111);
            this.uclRotAssist.TabIndex = 79;
            // 
            // btn3dOutput
            // 
            this.btn3dOutput.Location = new System.Drawing.Point(853, 1);
            this.btn3dOutput.Name = "btn3dOutput";
            this.btn3dOutput.Size = new System.Drawing.Size(50, 23);
            this.btn3dOutput.TabIndex = 78;
            this.btn3dOutput.Text = "Output";
            this.btn3dOutput.UseVisualStyleBackColor = true;
            // 
            // pnlAtention
            // 
            this.pnlAtention.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlAtention.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAtention.Controls.Add(this.ckbNoShow);
            this.pnlAtention.Controls.Add(this.dgvAtentionItem);
            this.pnlAtention.Controls.Add(this.btnAtentionClose);
            this.pnlAtention.Controls.Add(this.lblAtention);
            this.pnlAtention.Location = new System.Drawing.Point(1298, 366);
            this.pnlAtention.Name = "pnlAtention";
            this.pnlAtention.Size = new System.Drawing.Size(600, 173);
            this.pnlAtention.TabIndex = 77;
            // 
            // ckbNoShow
            // 
            this.ckbNoShow.AutoSize = true;
            this.ckbNoShow.ForeColor = System.Drawing.Color.White;
            this.ckbNoShow.Location = new System.Drawing.Point(11, 150);
            this.ckbNoShow.Name = "ckbNoShow";
            this.ckbNoShow.Size = new System.Drawing.Size(171, 16);
            this.ckbNoShow.TabIndex = 78;
            this.ckbNoShow.Text = "Do not show the information.";
            this.ckbNoShow.UseVisualStyleBackColor = true;
            // 
            // dgvAtentionItem
            // 
            this.dgvAtentionItem.AllowUserToAddRows = false;
            this.dgvAtentionItem.AllowUserToDeleteRows = false;
            this.dgvAtentionItem.AllowUserToResizeRows = false;
            this.dgvAtentionItem.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvAtentionItem.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAtentionItem.ColumnHeadersVisible = false;
            this.dgvAtentionItem.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgInfoFile});
            this.dgvAtentionItem.Location = new System.Drawing.Point(11, 32);
            this.dgvAtentionItem.Name = "dgvAtentionItem";
            this.dgvAtentionItem.ReadOnly = true;
            this.dgvAtentionItem.RowHeadersVisible = false;
            this.dgvAtentionItem.RowTemplate.Height = 21;
            this.dgvAtentionItem.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAtentionItem.Size = new System.Drawing.Size(575, 108);
            this.dgvAtentionItem.TabIndex = 77;
            // 
            // dgInfoFile
            // 
            this.dgInfoFile.HeaderText = "";
            this.dgInfoFile.Name = "dgInfoFile";
            this.dgInfoFile.ReadOnly = true;
            this.dgInfoFile.Width = 555;
            // 
            // btnAtentionClose
            // 
            this.btnAtentionClose.Location = new System.Drawing.Point(526, 146);
            this.btnAtentionClose.Name = "btnAtentionClose";
            this.btnAtentionClose.Size = new System.Drawing.Size(60, 23);
            this.btnAtentionClose.TabIndex = 76;
            this.btnAtentionClose.Text = "Close";
            this.btnAtentionClose.UseVisualStyleBackColor = true;
            // 
            // lblAtention
            // 
            this.lblAtention.AutoSize = true;
            this.lblAtention.Font = new System.Drawing.Font("MS UI Gothic", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAtention.ForeColor = System.Drawing.SystemColors.Control;
            this.lblAtention.Location = new System.Drawing.Point(7, 7);
            this.lblAtention.Name = "lblAtention";
            this.lblAtention.Size = new System.Drawing.Size(182, 22);
            this.lblAtention.TabIndex = 22;
            this.lblAtention.Text = "AtentionMessage";
            // 
            // pnlMainSetting
            // 
            this.pnlMainSetting.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMainSetting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMainSetting.Controls.Add(this.pnlDisplayRange);
            this.pnlMainSetting.Controls.Add(this.rdbDisplayRange);
            this.pnlMainSetting.Controls.Add(this.rdbDisplayAll);
            this.pnlMainSetting.Controls.Add(this.btnResetRange);
            this.pnlMainSetting.Controls.Add(this.btnCloseSetting);
            this.pnlMainSetting.Controls.Add(this.ntbRangeLast);
            this.pnlMainSetting.Controls.Add(this.label7);
            this.pnlMainSetting.Controls.Add(this.ntbRangeStart);
            this.pnlMainSetting.Controls.Add(this.label6);
            this.pnlMainSetting.Controls.Add(this.btnSetSetting);
            this.pnlMainSetting.Controls.Add(this.ntbPlotMax);
            this.pnlMainSetting.Controls.Add(this.label8);
            this.pnlMainSetting.Location = new System.Drawing.Point(1284, 552);
            this.pnlMainSetting.Name = "pnlMainSetting";
            this.pnlMainSetting.Size = new System.Drawing.Size(396, 80);
            this.pnlMainSetting.TabIndex = 76;
            // 
            // pnlDisplayRange
            // 
            this.pnlDisplayRange.Controls.Add(this.ntbDisplayLast);
            this.pnlDisplayRange.Controls.Add(this.label5);
            this.pnlDisplayRange.Controls.Add(this.ntbDisplayStart);
            this.pnlDisplayRange.Location = new System.Drawing.Point(189, 25);
            this.pnlDisplayRange.Name = "pnlDisplayRange";
            this.pnlDisplayRange.Size = new System.Drawing.Size(185, 24);
            this.pnlDisplayRange.TabIndex = 84;
            // 
            // ntbDisplayLast
            // 
            this.ntbDisplayLast.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.ntbDisplayLast.Location = new System.Drawing.Point(102, 3);
            this.ntbDisplayLast.Name = "ntbDisplayLast";
            this.ntbDisplayLast.Size = new System.Drawing.Size(75, 19);
            this.ntbDisplayLast.TabIndex = 82;
            this.ntbDisplayLast.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(85, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 12);
            this.label5.TabIndex = 81;
            this.label5.Text = "-";
            // 
            // ntbDisplayStart
            // 
            this.ntbDisplayStart.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.ntbDisplayStart.Location = new System.Drawing.Point(5, 3);
            this.ntbDisplayStart.Name = "ntbDisplayStart";
            this.ntbDisplayStart.Size = new System.Drawing.Size(75, 19);
            this.ntbDisplayStart.TabIndex = 80;
            this.ntbDisplayStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // rdbDisplayRange
            // 
            this.rdbDisplayRange.AutoSize = true;
            this.rdbDisplayRange.Location = new System.Drawing.Point(130, 29);
            this.rdbDisplayRange.Name = "rdbDisplayRange";
            this.rdbDisplayRange.Size = new System.Drawing.Size(55, 16);
            this.rdbDisplayRange.TabIndex = 83;
            this.rdbDisplayRange.TabStop = true;
            this.rdbDisplayRange.Text = "Range";
            this.rdbDisplayRange.UseVisualStyleBackColor = true;
            // 
            // rdbDisplayAll
            // 
            this.rdbDisplayAll.AutoSize = true;
            this.rdbDisplayAll.Location = new System.Drawing.Point(130, 7);
            this.rdbDisplayAll.Name = "rdbDisplayAll";
            this.rdbDisplayAll.Size = new System.Drawing.Size(37, 16);
            this.rdbDisplayAll.TabIndex = 82;
            this.rdbDisplayAll.TabStop = true;
            this.rdbDisplayAll.Text = "All";
            this.rdbDisplayAll.UseVisualStyleBackColor = true;
            // 
            // btnResetRange
            // 
            this.btnResetRange.Location = new System.Drawing.Point(230, 51);
            this.btnResetRange.Name = "btnResetRange";
            this.btnResetRange.Size = new System.Drawing.Size(45, 23);
            this.btnResetRange.TabIndex = 81;
            this.btnResetRange.Text = "Reset";
            this.btnResetRange.UseVisualStyleBackColor = true;
            // 
            // btnCloseSetting
            // 
            this.btnCloseSetting.Image = ((System.Drawing.Image)(resources.GetObject("btnCloseSetting.Image")));
            this.btnCloseSetting.Location = new System.Drawing.Point(371, 2);
            this.btnCloseSetting.Name = "btnCloseSetting";
            this.btnCloseSetting.Size = new System.Drawing.Size(20, 20);
            this.btnCloseSetting.TabIndex = 80;
            this.btnCloseSetting.UseVisualStyleBackColor = true;
            // 
            // ntbRangeLast
            // 
            this.ntbRangeLast.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.ntbRangeLast.Location = new System.Drawing.Point(149, 54);
            this.ntbRangeLast.Name = "ntbRangeLast";
            this.ntbRangeLast.Size = new System.Drawing.Size(75, 19);
            this.ntbRangeLast.TabIndex = 79;
            this.ntbRangeLast.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(132, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 12);
            this.label7.TabIndex = 78;
            this.label7.Text = "-";
            // 
            // ntbRangeStart
            // 
            this.ntbRangeStart.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.ntbRangeStart.Location = new System.Drawing.Point(52, 54);
            this.ntbRangeStart.Name = "ntbRangeStart";
            this.ntbRangeStart.Size = new System.Drawing.Size(75, 19);
            this.ntbRangeStart.TabIndex = 77;
            this.ntbRangeStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(39, 12);
            this.label6.TabIndex = 76;
            this.label6.Text = "Range:";
            // 
            // btnSetSetting
            // 
            this.btnSetSetting.Location = new System.Drawing.Point(331, 53);
            this.btnSetSetting.Name = "btnSetSetting";
            this.btnSetSetting.Size = new System.Drawing.Size(60, 23);
            this.btnSetSetting.TabIndex = 75;
            this.btnSetSetting.Text = "Set";
            this.btnSetSetting.UseVisualStyleBackColor = true;
            // 
            // ntbPlotMax
            // 
            this.ntbPlotMax.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.ntbPlotMax.Location = new System.Drawing.Point(53, 8);
            this.ntbPlotMax.Name = "ntbPlotMax";
            this.ntbPlotMax.Size = new System.Drawing.Size(50, 19);
            this.ntbPlotMax.TabIndex = 74;
            this.ntbPlotMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 11);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(28, 12);
            this.label8.TabIndex = 73;
            this.label8.Text = "Max:";
            // 
            // grpDebug
            // 
            this.grpDebug.Controls.Add(this.dgvColorTable);
            this.grpDebug.Controls.Add(this.txtDebug);
            this.grpDebug.Controls.Add(this.label4);
            this.grpDebug.Controls.Add(this.ntbDebugPoint);
            this.grpDebug.Controls.Add(this.label3);
            this.grpDebug.Controls.Add(this.lblDebugFileNum);
            this.grpDebug.Controls.Add(this.dgvDebugSendData);
            this.grpDebug.Controls.Add(this.label2);
            this.grpDebug.Controls.Add(this.btnDebugSend);
            this.grpDebug.Controls.Add(this.cmbDebugCommand);
            this.grpDebug.Location = new System.Drawing.Point(1306, 8);
            this.grpDebug.Name = "grpDebug";
            this.grpDebug.Size = new System.Drawing.Size(507, 375);
            this.grpDebug.TabIndex = 75;
            this.grpDebug.TabStop = false;
            // 
            // dgvColorTable
            // 
            this.dgvColorTable.AllowUserToAddRows = false;
            this.dgvColorTable.AllowUserToDeleteRows = false;
            this.dgvColorTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvColorTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clClr,
            this.clR,
            this.clG,
            this.clB});
            this.dgvColorTable.Location = new System.Drawing.Point(332, 15);
            this.dgvColorTable.Name = "dgvColorTable";
            this.dgvColorTable.RowHeadersVisible = false;
            this.dgvColorTable.RowTemplate.Height = 21;
            this.dgvColorTable.Size = new System.Drawing.Size(156, 247);
            this.dgvColorTable.TabIndex = 67;
            // 
            // clClr
            // 
            this.clClr.HeaderText = "";
            this.clClr.Name = "clClr";
            this.clClr.ReadOnly = true;
            this.clClr.Width = 30;
            // 
            // clR
            // 
            this.clR.HeaderText = "R";
            this.clR.Name = "clR";
            this.clR.ReadOnly = true;
            this.clR.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clR.Width = 35;
            // 
            // clG
            // 
            this.clG.HeaderText = "G";
            this.clG.Name = "clG";
            this.clG.ReadOnly = true;
            this.clG.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clG.Width = 35;
            // 
            // clB
            // 
            this.clB.HeaderText = "B";
            this.clB.Name = "clB";
            this.clB.ReadOnly = true;
            this.clB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clB.Width = 35;
            // 
            // txtDebug
            // 
            this.txtDebug.Location = new System.Drawing.Point(8, 352);
            this.txtDebug.Multiline = true;
            this.txtDebug.Name = "txtDebug";
            this.txtDebug.ReadOnly = true;
            this.txtDebug.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDebug.Size = new System.Drawing.Size(441, 211);
            this.txtDebug.TabIndex = 66;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label4.Location = new System.Drawing.Point(6, 103);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 12);
            this.label4.TabIndex = 65;
            this.label4.Text = "File:";
            // 
            // ntbDebugPoint
            // 
            this.ntbDebugPoint.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.ntbDebugPoint.Location = new System.Drawing.Point(84, 83);
            this.ntbDebugPoint.Name = "ntbDebugPoint";
            this.ntbDebugPoint.Size = new System.Drawing.Size(90, 19);
            this.ntbDebugPoint.TabIndex = 63;
            this.ntbDebugPoint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 12);
            this.label3.TabIndex = 64;
            this.label3.Text = "Picking point:";
            // 
            // lblDebugFileNum
            // 
            this.lblDebugFileNum.AutoSize = true;
            this.lblDebugFileNum.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblDebugFileNum.Location = new System.Drawing.Point(291, 103);
            this.lblDebugFileNum.Name = "lblDebugFileNum";
            this.lblDebugFileNum.Size = new System.Drawing.Size(35, 12);
            this.lblDebugFileNum.TabIndex = 62;
            this.lblDebugFileNum.Text = "label1";
            // 
            // dgvDebugSendData
            // 
            this.dgvDebugSendData.AllowDrop = true;
            this.dgvDebugSendData.AllowUserToAddRows = false;
            this.dgvDebugSendData.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDebugSendData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDebugSendData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDebugSendData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clDbNo,
            this.clDbFile});
            this.dgvDebugSendData.Location = new System.Drawing.Point(8, 118);
            this.dgvDebugSendData.Name = "dgvDebugSendData";
            this.dgvDebugSendData.ReadOnly = true;
            this.dgvDebugSendData.RowHeadersVisible = false;
            this.dgvDebugSendData.RowTemplate.Height = 21;
            this.dgvDebugSendData.Size = new System.Drawing.Size(318, 228);
            this.dgvDebugSendData.TabIndex = 61;
            // 
            // clDbNo
            // 
            this.clDbNo.HeaderText = "No";
            this.clDbNo.Name = "clDbNo";
            this.clDbNo.ReadOnly = true;
            this.clDbNo.Width = 30;
            // 
            // clDbFile
            // 
            this.clDbFile.HeaderText = "File";
            this.clDbFile.Name = "clDbFile";
            this.clDbFile.ReadOnly = true;
            this.clDbFile.Width = 335;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 12);
            this.label2.TabIndex = 60;
            this.label2.Text = "Command: ";
            // 
            // btnDebugSend
            // 
            this.btnDebugSend.Location = new System.Drawing.Point(133, 29);
            this.btnDebugSend.Name = "btnDebugSend";
            this.btnDebugSend.Size = new System.Drawing.Size(75, 23);
            this.btnDebugSend.TabIndex = 59;
            this.btnDebugSend.TabStop = false;
            this.btnDebugSend.Text = "Send";
            this.btnDebugSend.UseVisualStyleBackColor = true;
            // 
            // cmbDebugCommand
            // 
            this.cmbDebugCommand.FormattingEnabled = true;
            this.cmbDebugCommand.Location = new System.Drawing.Point(8, 30);
            this.cmbDebugCommand.Name = "cmbDebugCommand";
            this.cmbDebugCommand.Size = new System.Drawing.Size(121, 20);
            this.cmbDebugCommand.TabIndex = 58;
            this.cmbDebugCommand.TabStop = false;
            // 
            // pnlChart
            // 
            this.pnlChart.Controls.Add(this.splitChart);
            this.pnlChart.Location = new System.Drawing.Point(5, 24);
            this.pnlChart.Name = "pnlChart";
            this.pnlChart.Size = new System.Drawing.Size(970, 485);
            this.pnlChart.TabIndex = 73;
            // 
            // splitChart
            // 
            this.splitChart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitChart.Location = new System.Drawing.Point(0, 0);
            this.splitChart.Name = "splitChart";
            this.splitChart.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitChart.Panel1
            // 
            this.splitChart.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitChart.Panel1.Controls.Add(this.lblDisplayRange);
            this.splitChart.Panel1.Controls.Add(this.ckbLogY);
            this.splitChart.Panel1.Controls.Add(this.ckbLogX);
            this.splitChart.Panel1.Controls.Add(this.lblRangeX);
            this.splitChart.Panel1.Controls.Add(this.label10);
            this.splitChart.Panel1.Controls.Add(this.btnOpenSetting);
            this.splitChart.Panel1.Controls.Add(this.lblPlotMax);
            this.splitChart.Panel1.Controls.Add(this.label11);
            this.splitChart.Panel1.Controls.Add(this.pnlSlope);
            this.splitChart.Panel1.Controls.Add(this.lblMainNext);
            this.splitChart.Panel1.Controls.Add(this.lblMainPrev);
            this.splitChart.Panel1.Controls.Add(this.lblMainTitle);
            this.splitChart.Panel1.Controls.Add(this.chtMain);
            // 
            // splitChart.Panel2
            // 
            this.splitChart.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitChart.Panel2.Controls.Add(this.pnlGraphSwitch);
            this.splitChart.Panel2.Controls.Add(this.pnlPointSet);
            this.splitChart.Panel2.Controls.Add(this.chtPointPick);
            this.splitChart.Panel2.Controls.Add(this.lblPoint);
            this.splitChart.Panel2.Controls.Add(this.lblH_Point);
            this.splitChart.Panel2MinSize = 135;
            this.splitChart.Size = new System.Drawing.Size(970, 485);
            this.splitChart.SplitterDistance = 307;
            this.splitChart.TabIndex = 0;
            // 
            // lblDisplayRange
            // 
            this.lblDisplayRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDisplayRange.AutoSize = true;
            this.lblDisplayRange.Location = new System.Drawing.Point(168, 277);
            this.lblDisplayRange.Name = "lblDisplayRange";
            this.lblDisplayRange.Size = new System.Drawing.Size(61, 12);
            this.lblDisplayRange.TabIndex = 82;
            this.lblDisplayRange.Text = "[xxx-xxxx]";
            // 
            // ckbLogY
            // 
            this.ckbLogY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbLogY.AutoSize = true;
            this.ckbLogY.BackColor = System.Drawing.Color.Transparent;
            this.ckbLogY.Location = new System.Drawing.Point(5, 272);
            this.ckbLogY.Name = "ckbLogY";
            this.ckbLogY.Size = new System.Drawing.Size(53, 16);
            this.ckbLogY.TabIndex = 81;
            this.ckbLogY.Text = "Y Log";
            this.ckbLogY.UseVisualStyleBackColor = false;
            // 
            // ckbLogX
            // 
            this.ckbLogX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbLogX.AutoSize = true;
            this.ckbLogX.BackColor = System.Drawing.Color.Transparent;
            this.ckbLogX.Location = new System.Drawing.Point(906, 272);
            this.ckbLogX.Name = "ckbLogX";
            this.ckbLogX.Size = new System.Drawing.Size(53, 16);
            this.ckbLogX.TabIndex = 80;
            this.ckbLogX.Text = "X Log";
            this.ckbLogX.UseVisualStyleBackColor = false;
            // 
            // lblRangeX
            // 
            this.lblRangeX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRangeX.AutoSize = true;
            this.lblRangeX.Location = new System.Drawing.Point(142, 291);
            this.lblRangeX.Name = "lblRangeX";
            this.lblRangeX.Size = new System.Drawing.Size(28, 12);
            this.lblRangeX.TabIndex = 79;
            this.lblRangeX.Text = "Max:";
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(87, 291);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(50, 12);
            this.label10.TabIndex = 78;
            this.label10.Text = "X Range:";
            // 
            // btnOpenSetting
            // 
            this.btnOpenSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOpenSetting.Location = new System.Drawing.Point(247, 278);
            this.btnOpenSetting.Name = "btnOpenSetting";
            this.btnOpenSetting.Size = new System.Drawing.Size(35, 23);
            this.btnOpenSetting.TabIndex = 77;
            this.btnOpenSetting.Text = "Set";
            this.btnOpenSetting.UseVisualStyleBackColor = true;
            // 
            // lblPlotMax
            // 
            this.lblPlotMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPlotMax.AutoSize = true;
            this.lblPlotMax.Location = new System.Drawing.Point(142, 277);
            this.lblPlotMax.Name = "lblPlotMax";
            this.lblPlotMax.Size = new System.Drawing.Size(23, 12);
            this.lblPlotMax.TabIndex = 76;
            this.lblPlotMax.Text = "999";
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(87, 277);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 12);
            this.label11.TabIndex = 75;
            this.label11.Text = "Plot max:";
            // 
            // pnlSlope
            // 
            this.pnlSlope.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSlope.Controls.Add(this.ckbRotAssist);
            this.pnlSlope.Controls.Add(this.btnReset);
            this.pnlSlope.Controls.Add(this.lblTotalPoint);
            this.pnlSlope.Controls.Add(this.btnRight);
            this.pnlSlope.Controls.Add(this.btnLeft);
            this.pnlSlope.Controls.Add(this.btnDown);
            this.pnlSlope.Controls.Add(this.btnUp);
            this.pnlSlope.Controls.Add(this.lblInclination);
            this.pnlSlope.Controls.Add(this.lblRotation);
            this.pnlSlope.Location = new System.Drawing.Point(598, 275);
            this.pnlSlope.Name = "pnlSlope";
            this.pnlSlope.Size = new System.Drawing.Size(304, 28);
            this.pnlSlope.TabIndex = 66;
            // 
            // ckbRotAssist
            // 
            this.ckbRotAssist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbRotAssist.AutoSize = true;
            this.ckbRotAssist.BackColor = System.Drawing.Color.Transparent;
            this.ckbRotAssist.Location = new System.Drawing.Point(219, 14);
            this.ckbRotAssist.Name = "ckbRotAssist";
            this.ckbRotAssist.Size = new System.Drawing.Size(77, 16);
            this.ckbRotAssist.TabIndex = 81;
            this.ckbRotAssist.Text = "Rot assist";
            this.ckbRotAssist.UseVisualStyleBackColor = false;
            // 
            // btnReset
            // 
            this.btnReset.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnReset.Location = new System.Drawing.Point(111, 6);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(41, 19);
            this.btnReset.TabIndex = 78;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            // 
            // lblTotalPoint
            // 
            this.lblTotalPoint.AutoSize = true;
            this.lblTotalPoint.Location = new System.Drawing.Point(217, 1);
            this.lblTotalPoint.Name = "lblTotalPoint";
            this.lblTotalPoint.Size = new System.Drawing.Size(85, 12);
            this.lblTotalPoint.TabIndex = 77;
            this.lblTotalPoint.Text = "Total: 99999999";
            // 
            // btnRight
            // 
            this.btnRight.Image = ((System.Drawing.Image)(resources.GetObject("btnRight.Image")));
            this.btnRight.Location = new System.Drawing.Point(82, 6);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(25, 15);
            this.btnRight.TabIndex = 75;
            this.btnRight.UseVisualStyleBackColor = true;
            // 
            // btnLeft
            // 
            this.btnLeft.Image = ((System.Drawing.Image)(resources.GetObject("btnLeft.Image")));
            this.btnLeft.Location = new System.Drawing.Point(1, 6);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(25, 15);
            this.btnLeft.TabIndex = 74;
            this.btnLeft.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.Location = new System.Drawing.Point(55, 12);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(25, 15);
            this.btnDown.TabIndex = 73;
            this.btnDown.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.Location = new System.Drawing.Point(29, 1);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(25, 15);
            this.btnUp.TabIndex = 72;
            this.btnUp.UseVisualStyleBackColor = true;
            // 
            // lblInclination
            // 
            this.lblInclination.AutoSize = true;
            this.lblInclination.Location = new System.Drawing.Point(158, 1);
            this.lblInclination.Name = "lblInclination";
            this.lblInclination.Size = new System.Drawing.Size(50, 12);
            this.lblInclination.TabIndex = 71;
            this.lblInclination.Text = "Inc: 9999";
            // 
            // lblRotation
            // 
            this.lblRotation.AutoSize = true;
            this.lblRotation.Location = new System.Drawing.Point(157, 15);
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.Size = new System.Drawing.Size(47, 12);
            this.lblRotation.TabIndex = 70;
            this.lblRotation.Text = "Rot: 999";
            // 
            // lblMainNext
            // 
            this.lblMainNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMainNext.AutoSize = true;
            this.lblMainNext.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMainNext.Location = new System.Drawing.Point(911, 290);
            this.lblMainNext.Name = "lblMainNext";
            this.lblMainNext.Size = new System.Drawing.Size(52, 12);
            this.lblMainNext.TabIndex = 65;
            this.lblMainNext.Text = "Next >>";
            // 
            // lblMainPrev
            // 
            this.lblMainPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblMainPrev.AutoSize = true;
            this.lblMainPrev.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMainPrev.Location = new System.Drawing.Point(3, 290);
            this.lblMainPrev.Name = "lblMainPrev";
            this.lblMainPrev.Size = new System.Drawing.Size(51, 12);
            this.lblMainPrev.TabIndex = 64;
            this.lblMainPrev.Text = "<< Prev";
            // 
            // lblMainTitle
            // 
            this.lblMainTitle.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblMainTitle.AutoSize = true;
            this.lblMainTitle.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMainTitle.Location = new System.Drawing.Point(378, 284);
            this.lblMainTitle.Name = "lblMainTitle";
            this.lblMainTitle.Size = new System.Drawing.Size(87, 13);
            this.lblMainTitle.TabIndex = 63;
            this.lblMainTitle.Text = "1234567890";
            // 
            // chtMain
            // 
            this.chtMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chtMain.Location = new System.Drawing.Point(1, 2);
            this.chtMain.Name = "chtMain";
            this.chtMain.Size = new System.Drawing.Size(968, 270);
            this.chtMain.TabIndex = 62;
            this.chtMain.Text = "chart1";
            // 
            // pnlGraphSwitch
            // 
            this.pnlGraphSwitch.Controls.Add(this.ckbSwitchTransmittance);
            this.pnlGraphSwitch.Controls.Add(this.ckbSwitchPointPick);
            this.pnlGraphSwitch.Location = new System.Drawing.Point(201, 0);
            this.pnlGraphSwitch.Name = "pnlGraphSwitch";
            this.pnlGraphSwitch.Size = new System.Drawing.Size(206, 25);
            this.pnlGraphSwitch.TabIndex = 51;
            // 
            // ckbSwitchTransmittance
            // 
            this.ckbSwitchTransmittance.AutoSize = true;
            this.ckbSwitchTransmittance.BackColor = System.Drawing.Color.Transparent;
            this.ckbSwitchTransmittance.Location = new System.Drawing.Point(104, 3);
            this.ckbSwitchTransmittance.Name = "ckbSwitchTransmittance";
            this.ckbSwitchTransmittance.Size = new System.Drawing.Size(97, 16);
            this.ckbSwitchTransmittance.TabIndex = 83;
            this.ckbSwitchTransmittance.Text = "Transmittance";
            this.ckbSwitchTransmittance.UseVisualStyleBackColor = false;
            // 
            // ckbSwitchPointPick
            // 
            this.ckbSwitchPointPick.AutoSize = true;
            this.ckbSwitchPointPick.BackColor = System.Drawing.Color.Transparent;
            this.ckbSwitchPointPick.Location = new System.Drawing.Point(NUM_CHT_MAIN_STEP, 4);
            this.ckbSwitchPointPick.Name = "ckbSwitchPointPick";
            this.ckbSwitchPointPick.Size = new System.Drawing.Size(72, 16);
            this.ckbSwitchPointPick.TabIndex = 82;
            this.ckbSwitchPointPick.Text = "PointPick";
            this.ckbSwitchPointPick.UseVisualStyleBackColor = false;
            // 
            // pnlPointSet
            // 
            this.pnlPointSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPointSet.Controls.Add(this.btnOutput);
            this.pnlPointSet.Controls.Add(this.ntbPoint);
            this.pnlPointSet.Controls.Add(this.label9);
            this.pnlPointSet.Controls.Add(this.btnSetPoint);
            this.pnlPointSet.Location = new System.Drawing.Point(675, 0);
            this.pnlPointSet.Name = "pnlPointSet";
            this.pnlPointSet.Size = new System.Drawing.Size(285, 25);
            this.pnlPointSet.TabIndex = 50;
            this.pnlPointSet.TabStop = true;
            // 
            // btnOutput
            // 
            this.btnOutput.Location = new System.Drawing.Point(235, 1);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(50, 23);
            this.btnOutput.TabIndex = 48;
            this.btnOutput.Text = "Output";
            this.btnOutput.UseVisualStyleBackColor = true;
            // 
            // ntbPoint
            // 
            this.ntbPoint.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.ntbPoint.Location = new System.Drawing.Point(84, 3);
            this.ntbPoint.Name = "ntbPoint";
            this.ntbPoint.Size = new System.Drawing.Size(90, 19);
            this.ntbPoint.TabIndex = 45;
            this.ntbPoint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 7);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(73, 12);
            this.label9.TabIndex = 47;
            this.label9.Text = "Picking point:";
            // 
            // btnSetPoint
            // 
            this.btnSetPoint.Location = new System.Drawing.Point(183, 1);
            this.btnSetPoint.Name = "btnSetPoint";
            this.btnSetPoint.Size = new System.Drawing.Size(50, 23);
            this.btnSetPoint.TabIndex = 46;
            this.btnSetPoint.Text = "Set";
            this.btnSetPoint.UseVisualStyleBackColor = true;
            // 
            // chtPointPick
            // 
            this.chtPointPick.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chtPointPick.Location = new System.Drawing.Point(0, 30);
            this.chtPointPick.Name = "chtPointPick";
            this.chtPointPick.Size = new System.Drawing.Size(965, 139);
            this.chtPointPick.TabIndex = 49;
            this.chtPointPick.Text = "chart1";
            // 
            // lblPoint
            // 
            this.lblPoint.AutoSize = true;
            this.lblPoint.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblPoint.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblPoint.Location = new System.Drawing.Point(52, 4);
            this.lblPoint.Name = "lblPoint";
            this.lblPoint.Size = new System.Drawing.Size(71, 13);
            this.lblPoint.TabIndex = 48;
            this.lblPoint.Text = "99999999";
            // 
            // lblH_Point
            // 
            this.lblH_Point.AutoSize = true;
            this.lblH_Point.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblH_Point.Location = new System.Drawing.Point(2, 4);
            this.lblH_Point.Name = "lblH_Point";
            this.lblH_Point.Size = new System.Drawing.Size(46, 13);
            this.lblH_Point.TabIndex = 47;
            this.lblH_Point.Text = "Point:";
            // 
            // btnLog
            // 
            this.btnLog.Location = new System.Drawing.Point(923, 1);
            this.btnLog.Name = "btnLog";
            this.btnLog.Size = new System.Drawing.Size(50, 23);
            this.btnLog.TabIndex = 72;
            this.btnLog.Text = "Log";
            this.btnLog.UseVisualStyleBackColor = true;
            // 
            // pnlInfo
            // 
            this.pnlInfo.Controls.Add(this.lblH_Pid);
            this.pnlInfo.Controls.Add(this.lblPid);
            this.pnlInfo.Controls.Add(this.lblH_DrawCount);
            this.pnlInfo.Controls.Add(this.lblDrawCount);
            this.pnlInfo.Controls.Add(this.lblH_ProcessUri);
            this.pnlInfo.Controls.Add(this.lblProcessUri);
            this.pnlInfo.Controls.Add(this.lblOutputType);
            this.pnlInfo.Controls.Add(this.lblH_OutputType);
            this.pnlInfo.Location = new System.Drawing.Point(5, 2);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(518, 20);
            this.pnlInfo.TabIndex = 71;
            // 
            // lblH_Pid
            // 
            this.lblH_Pid.AutoSize = true;
            this.lblH_Pid.Location = new System.Drawing.Point(445, 4);
            this.lblH_Pid.Name = "lblH_Pid";
            this.lblH_Pid.Size = new System.Drawing.Size(29, 12);
            this.lblH_Pid.TabIndex = 61;
            this.lblH_Pid.Text = "PID: ";
            // 
            // lblPid
            // 
            this.lblPid.AutoSize = true;
            this.lblPid.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblPid.Location = new System.Drawing.Point(474, 4);
            this.lblPid.Name = "lblPid";
            this.lblPid.Size = new System.Drawing.Size(41, 12);
            this.lblPid.TabIndex = 60;
            this.lblPid.Text = "999999";
            // 
            // lblH_DrawCount
            // 
            this.lblH_DrawCount.AutoSize = true;
            this.lblH_DrawCount.Location = new System.Drawing.Point(199, 4);
            this.lblH_DrawCount.Name = "lblH_DrawCount";
            this.lblH_DrawCount.Size = new System.Drawing.Size(41, 12);
            this.lblH_DrawCount.TabIndex = 59;
            this.lblH_DrawCount.Text = "Count: ";
            // 
            // lblDrawCount
            // 
            this.lblDrawCount.AutoSize = true;
            this.lblDrawCount.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblDrawCount.Location = new System.Drawing.Point(240, 4);
            this.lblDrawCount.Name = "lblDrawCount";
            this.lblDrawCount.Size = new System.Drawing.Size(23, 12);
            this.lblDrawCount.TabIndex = 58;
            this.lblDrawCount.Text = "999";
            // 
            // lblH_ProcessUri
            // 
            this.lblH_ProcessUri.AutoSize = true;
            this.lblH_ProcessUri.Location = new System.Drawing.Point(274, 4);
            this.lblH_ProcessUri.Name = "lblH_ProcessUri";
            this.lblH_ProcessUri.Size = new System.Drawing.Size(30, 12);
            this.lblH_ProcessUri.TabIndex = 57;
            this.lblH_ProcessUri.Text = "URI: ";
            // 
            // lblProcessUri
            // 
            this.lblProcessUri.AutoSize = true;
            this.lblProcessUri.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblProcessUri.Location = new System.Drawing.Point(303, 4);
            this.lblProcessUri.Name = "lblProcessUri";
            this.lblProcessUri.Size = new System.Drawing.Size(125, 12);
            this.lblProcessUri.TabIndex = 56;
            this.lblProcessUri.Text = "12345678901234567890";
            // 
            // lblOutputType
            // 
            this.lblOutputType.AutoSize = true;
            this.lblOutputType.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblOutputType.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblOutputType.Location = new System.Drawing.Point(97, 4);
            this.lblOutputType.Name = "lblOutputType";
            this.lblOutputType.Size = new System.Drawing.Size(87, 13);
            this.lblOutputType.TabIndex = 55;
            this.lblOutputType.Text = "1234567890";
            // 
            // lblH_OutputType
            // 
            this.lblH_OutputType.AutoSize = true;
            this.lblH_OutputType.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblH_OutputType.Location = new System.Drawing.Point(5, 4);
            this.lblH_OutputType.Name = "lblH_OutputType";
            this.lblH_OutputType.Size = new System.Drawing.Size(89, 13);
            this.lblH_OutputType.TabIndex = 54;
            this.lblH_OutputType.Text = "Output type:";
            // 
            // lblFileNum
            // 
            this.lblFileNum.AutoSize = true;
            this.lblFileNum.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblFileNum.Location = new System.Drawing.Point(577, 511);
            this.lblFileNum.Name = "lblFileNum";
            this.lblFileNum.Size = new System.Drawing.Size(35, 12);
            this.lblFileNum.TabIndex = 70;
            this.lblFileNum.Text = "label1";
            // 
            // btnLogClear
            // 
            this.btnLogClear.Location = new System.Drawing.Point(1178, 604);
            this.btnLogClear.Name = "btnLogClear";
            this.btnLogClear.Size = new System.Drawing.Size(50, 23);
            this.btnLogClear.TabIndex = 69;
            this.btnLogClear.TabStop = false;
            this.btnLogClear.Text = "Clear";
            this.btnLogClear.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(987, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 68;
            this.label1.Text = "Log: ";
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(987, 21);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(240, 580);
            this.txtLog.TabIndex = 67;
            this.txtLog.TabStop = false;
            // 
            // grpDetail
            // 
            this.grpDetail.Controls.Add(this.lblH_Transmittance);
            this.grpDetail.Controls.Add(this.lblTransmittance);
            this.grpDetail.Controls.Add(this.lblFileId);
            this.grpDetail.Controls.Add(this.lblFile);
            this.grpDetail.Controls.Add(this.lblH_I);
            this.grpDetail.Controls.Add(this.lblI);
            this.grpDetail.Controls.Add(this.lblH_Q);
            this.grpDetail.Controls.Add(this.lblQ);
            this.grpDetail.Location = new System.Drawing.Point(612, 513);
            this.grpDetail.Name = "grpDetail";
            this.grpDetail.Size = new System.Drawing.Size(359, 119);
            this.grpDetail.TabIndex = 66;
            this.grpDetail.TabStop = false;
            this.grpDetail.Text = "Point details";
            // 
            // lblH_Transmittance
            // 
            this.lblH_Transmittance.AutoSize = true;
            this.lblH_Transmittance.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblH_Transmittance.Location = new System.Drawing.Point(5, 100);
            this.lblH_Transmittance.Name = "lblH_Transmittance";
            this.lblH_Transmittance.Size = new System.Drawing.Size(94, 12);
            this.lblH_Transmittance.TabIndex = 58;
            this.lblH_Transmittance.Text = "Transmittance:";
            // 
            // lblTransmittance
            // 
            this.lblTransmittance.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblTransmittance.Location = new System.Drawing.Point(104, 100);
            this.lblTransmittance.Name = "lblTransmittance";
            this.lblTransmittance.Size = new System.Drawing.Size(133, 12);
            this.lblTransmittance.TabIndex = 57;
            this.lblTransmittance.Text = "123456789012345678901234567890";
            // 
            // lblFileId
            // 
            this.lblFileId.AutoSize = true;
            this.lblFileId.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblFileId.Location = new System.Drawing.Point(5, 14);
            this.lblFileId.Name = "lblFileId";
            this.lblFileId.Size = new System.Drawing.Size(48, 12);
            this.lblFileId.TabIndex = 56;
            this.lblFileId.Text = "Count: ";
            // 
            // lblFile
            // 
            this.lblFile.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblFile.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblFile.Location = new System.Drawing.Point(5, 27);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(348, 36);
            this.lblFile.TabIndex = 55;
            this.lblFile.Text = "1234567890123456789012345678901234567890123456789012345678901234567890123456789012" +
    "345678901234567890";
            // 
            // lblH_I
            // 
            this.lblH_I.AutoSize = true;
            this.lblH_I.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblH_I.Location = new System.Drawing.Point(5, 85);
            this.lblH_I.Name = "lblH_I";
            this.lblH_I.Size = new System.Drawing.Size(12, 12);
            this.lblH_I.TabIndex = 54;
            this.lblH_I.Text = "I:";
            // 
            // lblI
            // 
            this.lblI.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblI.Location = new System.Drawing.Point(70, 85);
            this.lblI.Name = "lblI";
            this.lblI.Size = new System.Drawing.Size(168, 16);
            this.lblI.TabIndex = 53;
            this.lblI.Text = "123456789012345678901234567890";
            // 
            // lblH_Q
            // 
            this.lblH_Q.AutoSize = true;
            this.lblH_Q.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblH_Q.Location = new System.Drawing.Point(5, 69);
            this.lblH_Q.Name = "lblH_Q";
            this.lblH_Q.Size = new System.Drawing.Size(48, 12);
            this.lblH_Q.TabIndex = 52;
            this.lblH_Q.Text = "Count: ";
            // 
            // lblQ
            // 
            this.lblQ.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblQ.Location = new System.Drawing.Point(70, 69);
            this.lblQ.Name = "lblQ";
            this.lblQ.Size = new System.Drawing.Size(148, 18);
            this.lblQ.TabIndex = 51;
            this.lblQ.Text = "12345678901234567890";
            // 
            // pnlAction
            // 
            this.pnlAction.BackColor = System.Drawing.SystemColors.Control;
            this.pnlAction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAction.Controls.Add(this.lblActionMessage);
            this.pnlAction.Location = new System.Drawing.Point(1236, 169);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(300, 100);
            this.pnlAction.TabIndex = 65;
            // 
            // lblActionMessage
            // 
            this.lblActionMessage.AutoSize = true;
            this.lblActionMessage.Font = new System.Drawing.Font("MS UI Gothic", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblActionMessage.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblActionMessage.Location = new System.Drawing.Point(71, 17);
            this.lblActionMessage.Name = "lblActionMessage";
            this.lblActionMessage.Size = new System.Drawing.Size(195, 40);
            this.lblActionMessage.TabIndex = 22;
            this.lblActionMessage.Text = "Drawing ...";
            // 
            // dgvFileList
            // 
            this.dgvFileList.AllowDrop = true;
            this.dgvFileList.AllowUserToAddRows = false;
            this.dgvFileList.AllowUserToDeleteRows = false;
            this.dgvFileList.AllowUserToResizeColumns = false;
            this.dgvFileList.AllowUserToResizeRows = false;
            this.dgvFileList.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvFileList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvFileList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvFileList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvFileList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFileList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clNo,
            this.clFile});
            this.dgvFileList.GridColor = System.Drawing.SystemColors.Control;
            this.dgvFileList.Location = new System.Drawing.Point(5, 524);
            this.dgvFileList.MultiSelect = false;
            this.dgvFileList.Name = "dgvFileList";
            this.dgvFileList.ReadOnly = true;
            this.dgvFileList.RowHeadersVisible = false;
            this.dgvFileList.RowTemplate.Height = 21;
            this.dgvFileList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFileList.Size = new System.Drawing.Size(600, 106);
            this.dgvFileList.TabIndex = 64;
            // 
            // clNo
            // 
            this.clNo.HeaderText = "No";
            this.clNo.Name = "clNo";
            this.clNo.ReadOnly = true;
            this.clNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clNo.Width = 30;
            // 
            // clFile
            // 
            this.clFile.HeaderText = "File";
            this.clFile.Name = "clFile";
            this.clFile.ReadOnly = true;
            this.clFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clFile.Width = 550;
            // 
            // fmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1908, 681);
            this.Controls.Add(this.pnlBack);
            this.Controls.Add(this.sttStatus);
            this.Controls.Add(this.menuSt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuSt;
            this.MaximizeBox = false;
            this.Name = "fmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Form1";
            this.sttStatus.ResumeLayout(false);
            this.sttStatus.PerformLayout();
            this.menuSt.ResumeLayout(false);
            this.menuSt.PerformLayout();
            this.pnlBack.ResumeLayout(false);
            this.pnlBack.PerformLayout();
            this.pnlAtention.ResumeLayout(false);
            this.pnlAtention.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAtentionItem)).EndInit();
            this.pnlMainSetting.ResumeLayout(false);
            this.pnlMainSetting.PerformLayout();
            this.pnlDisplayRange.ResumeLayout(false);
            this.pnlDisplayRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDisplayLast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDisplayStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRangeLast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRangeStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbPlotMax)).EndInit();
            this.grpDebug.ResumeLayout(false);
            this.grpDebug.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColorTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDebugPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDebugSendData)).EndInit();
            this.pnlChart.ResumeLayout(false);
            this.splitChart.Panel1.ResumeLayout(false);
            this.splitChart.Panel1.PerformLayout();
            this.splitChart.Panel2.ResumeLayout(false);
            this.splitChart.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitChart)).EndInit();
            this.splitChart.ResumeLayout(false);
            this.pnlSlope.ResumeLayout(false);
            this.pnlSlope.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtMain)).EndInit();
            this.pnlGraphSwitch.ResumeLayout(false);
            this.pnlGraphSwitch.PerformLayout();
            this.pnlPointSet.ResumeLayout(false);
            this.pnlPointSet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtPointPick)).EndInit();
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            this.grpDetail.ResumeLayout(false);
            this.grpDetail.PerformLayout();
            this.pnlAction.ResumeLayout(false);
            this.pnlAction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFileList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
