namespace ImgAggrPrj_2
{
    partial class uclPlot
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.btnListClear = new System.Windows.Forms.Button();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.lblPercent = new System.Windows.Forms.Label();
            this.lblPltScale = new System.Windows.Forms.Label();
            this.pnlInformation = new System.Windows.Forms.Panel();
            this.btnInfoClose = new System.Windows.Forms.Button();
            this.txtInfomation = new System.Windows.Forms.TextBox();
            this.cklstPlotFile = new System.Windows.Forms.CheckedListBox();
            this.btnListRedraw = new System.Windows.Forms.Button();
            this.tabPlot = new System.Windows.Forms.TabControl();
            this.tabMain = new System.Windows.Forms.TabPage();
            this.lblMainRangeY = new System.Windows.Forms.Label();
            this.lblMainHeadY = new System.Windows.Forms.Label();
            this.lblMainRangeX = new System.Windows.Forms.Label();
            this.lblMainHeadX = new System.Windows.Forms.Label();
            this.sclvPlot = new System.Windows.Forms.VScrollBar();
            this.sclhPlot = new System.Windows.Forms.HScrollBar();
            this.lblLog = new System.Windows.Forms.Label();
            this.lblSet1col = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ckbPlotLog = new System.Windows.Forms.CheckBox();
            this.grpSetting = new System.Windows.Forms.GroupBox();
            this.pnlHidden = new System.Windows.Forms.Panel();
            this.pnlDatAve = new System.Windows.Forms.Panel();
            this.lblAveFiles = new System.Windows.Forms.Label();
            this.lblFileNum = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.pnlSubtract = new System.Windows.Forms.Panel();
            this.lblSmpMulti = new System.Windows.Forms.Label();
            this.lblBackMulti = new System.Windows.Forms.Label();
            this.lblSmpConc = new System.Windows.Forms.Label();
            this.lblSmpFile = new System.Windows.Forms.Label();
            this.lblPsv = new System.Windows.Forms.Label();
            this.lblBackFile = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.pbxColorLine = new System.Windows.Forms.PictureBox();
            this.lblColor = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblSetTilts = new System.Windows.Forms.Label();
            this.lblSetDistance = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblSetWL = new System.Windows.Forms.Label();
            this.lblSetCenter = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblSet2col = new System.Windows.Forms.Label();
            this.lblSetDate = new System.Windows.Forms.Label();
            this.lblSetFile = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chtMain = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabExcerpt = new System.Windows.Forms.TabPage();
            this.lblExcerpt = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.ntbExcVal = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.btnExPlot = new System.Windows.Forms.Button();
            this.lblExSet1col = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.grpExSetting = new System.Windows.Forms.GroupBox();
            this.lblExId = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.lblExY = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lblExX = new System.Windows.Forms.Label();
            this.lblExXHead = new System.Windows.Forms.Label();
            this.lblExName = new System.Windows.Forms.Label();
            this.lblExFile = new System.Windows.Forms.Label();
            this.lbl14 = new System.Windows.Forms.Label();
            this.lbl17 = new System.Windows.Forms.Label();
            this.chtExcerpt = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ttip_chkBtn = new System.Windows.Forms.ToolTip(this.components);
            this.pnlPltScale = new System.Windows.Forms.Panel();
            this.lblMsCap = new System.Windows.Forms.Label();
            this.grpScaleY = new System.Windows.Forms.GroupBox();
            this.lblScaleMaxY = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.lblScaleMinY = new System.Windows.Forms.Label();
            this.grpScaleX = new System.Windows.Forms.GroupBox();
            this.lblScaleMaxX = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblScaleMinX = new System.Windows.Forms.Label();
            this.btnUnchecked = new System.Windows.Forms.Button();
            this.btnChecked = new System.Windows.Forms.Button();
            this.dgPlotFile = new System.Windows.Forms.DataGridView();
            this.clCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlAction.SuspendLayout();
            this.pnlInformation.SuspendLayout();
            this.tabPlot.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.grpSetting.SuspendLayout();
            this.pnlDatAve.SuspendLayout();
            this.pnlSubtract.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxColorLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtMain)).BeginInit();
            this.tabExcerpt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbExcVal)).BeginInit();
            this.grpExSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtExcerpt)).BeginInit();
            this.pnlPltScale.SuspendLayout();
            this.grpScaleY.SuspendLayout();
            this.grpScaleX.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPlotFile)).BeginInit();
            this.SuspendLayout();
            // 
            // btnListClear
            // 
            this.btnListClear.Location = new System.Drawing.Point(544, 603);
            this.btnListClear.Name = "btnListClear";
            this.btnListClear.Size = new System.Drawing.Size(75, 23);
            this.btnListClear.TabIndex = 6;
            this.btnListClear.Text = "Clear";
            this.btnListClear.UseVisualStyleBackColor = true;
            this.btnListClear.Click += new System.EventHandler(this.btnListClear_Click);
            // 
            // pnlAction
            // 
            this.pnlAction.BackColor = System.Drawing.SystemColors.Control;
            this.pnlAction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAction.Controls.Add(this.label16);
            this.pnlAction.Location = new System.Drawing.Point(895, 585);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(247, 55);
            this.pnlAction.TabIndex = 25;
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
            // lblPercent
            // 
            this.lblPercent.AutoSize = true;
            this.lblPercent.Location = new System.Drawing.Point(1341, 140);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(11, 12);
            this.lblPercent.TabIndex = 27;
            this.lblPercent.Text = "%";
            // 
            // lblPltScale
            // 
            this.lblPltScale.AutoSize = true;
            this.lblPltScale.Location = new System.Drawing.Point(1279, 140);
            this.lblPltScale.Name = "lblPltScale";
            this.lblPltScale.Size = new System.Drawing.Size(59, 12);
            this.lblPltScale.TabIndex = 28;
            this.lblPltScale.Text = "9999x9999";
            this.lblPltScale.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlInformation
            // 
            this.pnlInformation.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlInformation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlInformation.Controls.Add(this.btnInfoClose);
            this.pnlInformation.Controls.Add(this.txtInfomation);
            this.pnlInformation.Location = new System.Drawing.Point(1036, 319);
            this.pnlInformation.Name = "pnlInformation";
            this.pnlInformation.Size = new System.Drawing.Size(450, 242);
            this.pnlInformation.TabIndex = 7;
            // 
            // btnInfoClose
            // 
            this.btnInfoClose.Location = new System.Drawing.Point(192, 211);
            this.btnInfoClose.Name = "btnInfoClose";
            this.btnInfoClose.Size = new System.Drawing.Size(75, 23);
            this.btnInfoClose.TabIndex = 1;
            this.btnInfoClose.Text = "Close";
            this.btnInfoClose.UseVisualStyleBackColor = true;
            this.btnInfoClose.Click += new System.EventHandler(this.btnInfoClose_Click);
            // 
            // txtInfomation
            // 
            this.txtInfomation.Location = new System.Drawing.Point(12, 13);
            this.txtInfomation.Multiline = true;
            this.txtInfomation.Name = "txtInfomation";
            this.txtInfomation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInfomation.Size = new System.Drawing.Size(420, 192);
            this.txtInfomation.TabIndex = 0;
            this.txtInfomation.TabStop = false;
            // 
            // cklstPlotFile
            // 
            this.cklstPlotFile.AllowDrop = true;
            this.cklstPlotFile.FormattingEnabled = true;
            this.cklstPlotFile.HorizontalScrollbar = true;
            this.cklstPlotFile.Location = new System.Drawing.Point(13, 506);
            this.cklstPlotFile.Name = "cklstPlotFile";
            this.cklstPlotFile.Size = new System.Drawing.Size(176, 116);
            this.cklstPlotFile.TabIndex = 2;
            this.cklstPlotFile.SelectedIndexChanged += new System.EventHandler(this.cklstPlotFile_SelectedIndexChanged);
            this.cklstPlotFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.cklstPlotFile_DragDrop);
            this.cklstPlotFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.cklstPlotFile_DragEnter);
            this.cklstPlotFile.Leave += new System.EventHandler(this.cklst_Leave);
            // 
            // btnListRedraw
            // 
            this.btnListRedraw.Location = new System.Drawing.Point(544, 580);
            this.btnListRedraw.Name = "btnListRedraw";
            this.btnListRedraw.Size = new System.Drawing.Size(75, 23);
            this.btnListRedraw.TabIndex = 5;
            this.btnListRedraw.Text = "Redraw";
            this.btnListRedraw.UseVisualStyleBackColor = true;
            this.btnListRedraw.Click += new System.EventHandler(this.btnListRedraw_Click);
            // 
            // tabPlot
            // 
            this.tabPlot.Controls.Add(this.tabMain);
            this.tabPlot.Controls.Add(this.tabExcerpt);
            this.tabPlot.Location = new System.Drawing.Point(13, 4);
            this.tabPlot.Name = "tabPlot";
            this.tabPlot.SelectedIndex = 0;
            this.tabPlot.Size = new System.Drawing.Size(777, 495);
            this.tabPlot.TabIndex = 1;
            this.tabPlot.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabPlot_Selecting);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.lblMainRangeY);
            this.tabMain.Controls.Add(this.lblMainHeadY);
            this.tabMain.Controls.Add(this.lblMainRangeX);
            this.tabMain.Controls.Add(this.lblMainHeadX);
            this.tabMain.Controls.Add(this.sclvPlot);
            this.tabMain.Controls.Add(this.sclhPlot);
            this.tabMain.Controls.Add(this.lblLog);
            this.tabMain.Controls.Add(this.lblSet1col);
            this.tabMain.Controls.Add(this.label5);
            this.tabMain.Controls.Add(this.ckbPlotLog);
            this.tabMain.Controls.Add(this.grpSetting);
            this.tabMain.Controls.Add(this.chtMain);
            this.tabMain.Location = new System.Drawing.Point(4, 22);
            this.tabMain.Name = "tabMain";
            this.tabMain.Padding = new System.Windows.Forms.Padding(3);
            this.tabMain.Size = new System.Drawing.Size(769, 469);
            this.tabMain.TabIndex = 0;
            this.tabMain.Text = "Main";
            this.tabMain.UseVisualStyleBackColor = true;
            // 
            // lblMainRangeY
            // 
            this.lblMainRangeY.AutoSize = true;
            this.lblMainRangeY.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMainRangeY.ForeColor = System.Drawing.Color.Gray;
            this.lblMainRangeY.Location = new System.Drawing.Point(550, 15);
            this.lblMainRangeY.Name = "lblMainRangeY";
            this.lblMainRangeY.Size = new System.Drawing.Size(37, 11);
            this.lblMainRangeY.TabIndex = 35;
            this.lblMainRangeY.Text = "label28";
            // 
            // lblMainHeadY
            // 
            this.lblMainHeadY.AutoSize = true;
            this.lblMainHeadY.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMainHeadY.ForeColor = System.Drawing.Color.Gray;
            this.lblMainHeadY.Location = new System.Drawing.Point(495, 15);
            this.lblMainHeadY.Name = "lblMainHeadY";
            this.lblMainHeadY.Size = new System.Drawing.Size(13, 11);
            this.lblMainHeadY.TabIndex = 34;
            this.lblMainHeadY.Text = "Y:";
            // 
            // lblMainRangeX
            // 
            this.lblMainRangeX.AutoSize = true;
            this.lblMainRangeX.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMainRangeX.ForeColor = System.Drawing.Color.Gray;
            this.lblMainRangeX.Location = new System.Drawing.Point(550, 3);
            this.lblMainRangeX.Name = "lblMainRangeX";
            this.lblMainRangeX.Size = new System.Drawing.Size(37, 11);
            this.lblMainRangeX.TabIndex = 33;
            this.lblMainRangeX.Text = "label26";
            // 
            // lblMainHeadX
            // 
            this.lblMainHeadX.AutoSize = true;
            this.lblMainHeadX.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMainHeadX.ForeColor = System.Drawing.Color.Gray;
            this.lblMainHeadX.Location = new System.Drawing.Point(495, 3);
            this.lblMainHeadX.Name = "lblMainHeadX";
            this.lblMainHeadX.Size = new System.Drawing.Size(14, 11);
            this.lblMainHeadX.TabIndex = 32;
            this.lblMainHeadX.Text = "X:";
            // 
            // sclvPlot
            // 
            this.sclvPlot.Location = new System.Drawing.Point(574, 13);
            this.sclvPlot.Name = "sclvPlot";
            this.sclvPlot.Size = new System.Drawing.Size(17, 320);
            this.sclvPlot.TabIndex = 31;
            this.sclvPlot.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sclvPlot_Scroll);
            // 
            // sclhPlot
            // 
            this.sclhPlot.Location = new System.Drawing.Point(4, 334);
            this.sclhPlot.Name = "sclhPlot";
            this.sclhPlot.Size = new System.Drawing.Size(570, 17);
            this.sclhPlot.TabIndex = 30;
            this.sclhPlot.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sclhPlot_Scroll);
            // 
            // lblLog
            // 
            this.lblLog.AutoSize = true;
            this.lblLog.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblLog.ForeColor = System.Drawing.Color.Red;
            this.lblLog.Location = new System.Drawing.Point(549, 355);
            this.lblLog.Name = "lblLog";
            this.lblLog.Size = new System.Drawing.Size(42, 13);
            this.lblLog.TabIndex = 29;
            this.lblLog.Text = "<log>";
            // 
            // lblSet1col
            // 
            this.lblSet1col.AutoSize = true;
            this.lblSet1col.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSet1col.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSet1col.Location = new System.Drawing.Point(332, 355);
            this.lblSet1col.Name = "lblSet1col";
            this.lblSet1col.Size = new System.Drawing.Size(53, 13);
            this.lblSet1col.TabIndex = 28;
            this.lblSet1col.Text = "label10";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(240, 355);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 13);
            this.label5.TabIndex = 27;
            this.label5.Text = "Output type:";
            // 
            // ckbPlotLog
            // 
            this.ckbPlotLog.AutoSize = true;
            this.ckbPlotLog.Enabled = false;
            this.ckbPlotLog.Location = new System.Drawing.Point(185, 355);
            this.ckbPlotLog.Name = "ckbPlotLog";
            this.ckbPlotLog.Size = new System.Drawing.Size(42, 16);
            this.ckbPlotLog.TabIndex = 2;
            this.ckbPlotLog.Text = "Log";
            this.ckbPlotLog.UseVisualStyleBackColor = true;
            this.ckbPlotLog.CheckedChanged += new System.EventHandler(this.ckbPlotLog_CheckedChanged);
            // 
            // grpSetting
            // 
            this.grpSetting.BackColor = System.Drawing.SystemColors.Window;
            this.grpSetting.Controls.Add(this.pnlHidden);
            this.grpSetting.Controls.Add(this.pnlDatAve);
            this.grpSetting.Controls.Add(this.pnlSubtract);
            this.grpSetting.Controls.Add(this.pbxColorLine);
            this.grpSetting.Controls.Add(this.lblColor);
            this.grpSetting.Controls.Add(this.label13);
            this.grpSetting.Controls.Add(this.lblSetTilts);
            this.grpSetting.Controls.Add(this.lblSetDistance);
            this.grpSetting.Controls.Add(this.label8);
            this.grpSetting.Controls.Add(this.label7);
            this.grpSetting.Controls.Add(this.lblSetWL);
            this.grpSetting.Controls.Add(this.lblSetCenter);
            this.grpSetting.Controls.Add(this.label4);
            this.grpSetting.Controls.Add(this.label3);
            this.grpSetting.Controls.Add(this.lblSet2col);
            this.grpSetting.Controls.Add(this.lblSetDate);
            this.grpSetting.Controls.Add(this.lblSetFile);
            this.grpSetting.Controls.Add(this.label6);
            this.grpSetting.Controls.Add(this.label2);
            this.grpSetting.Controls.Add(this.label1);
            this.grpSetting.Location = new System.Drawing.Point(8, 373);
            this.grpSetting.Name = "grpSetting";
            this.grpSetting.Size = new System.Drawing.Size(925, 93);
            this.grpSetting.TabIndex = 25;
            this.grpSetting.TabStop = false;
            this.grpSetting.Text = "Graph details";
            // 
            // pnlHidden
            // 
            this.pnlHidden.Location = new System.Drawing.Point(452, 39);
            this.pnlHidden.Name = "pnlHidden";
            this.pnlHidden.Size = new System.Drawing.Size(61, 18);
            this.pnlHidden.TabIndex = 65;
            // 
            // pnlDatAve
            // 
            this.pnlDatAve.Controls.Add(this.lblAveFiles);
            this.pnlDatAve.Controls.Add(this.lblFileNum);
            this.pnlDatAve.Controls.Add(this.label25);
            this.pnlDatAve.Location = new System.Drawing.Point(472, 70);
            this.pnlDatAve.Name = "pnlDatAve";
            this.pnlDatAve.Size = new System.Drawing.Size(575, 60);
            this.pnlDatAve.TabIndex = 64;
            // 
            // lblAveFiles
            // 
            this.lblAveFiles.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAveFiles.Location = new System.Drawing.Point(15, 18);
            this.lblAveFiles.Name = "lblAveFiles";
            this.lblAveFiles.Size = new System.Drawing.Size(550, 37);
            this.lblAveFiles.TabIndex = 42;
            this.lblAveFiles.Text = "lblAveFiles";
            // 
            // lblFileNum
            // 
            this.lblFileNum.AutoSize = true;
            this.lblFileNum.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblFileNum.Location = new System.Drawing.Point(38, 1);
            this.lblFileNum.Name = "lblFileNum";
            this.lblFileNum.Size = new System.Drawing.Size(59, 12);
            this.lblFileNum.TabIndex = 41;
            this.lblFileNum.Text = "lblFileNum";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(7, 1);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(26, 12);
            this.label25.TabIndex = 40;
            this.label25.Text = "File:";
            // 
            // pnlSubtract
            // 
            this.pnlSubtract.Controls.Add(this.lblSmpMulti);
            this.pnlSubtract.Controls.Add(this.lblBackMulti);
            this.pnlSubtract.Controls.Add(this.lblSmpConc);
            this.pnlSubtract.Controls.Add(this.lblSmpFile);
            this.pnlSubtract.Controls.Add(this.lblPsv);
            this.pnlSubtract.Controls.Add(this.lblBackFile);
            this.pnlSubtract.Controls.Add(this.label23);
            this.pnlSubtract.Controls.Add(this.label22);
            this.pnlSubtract.Controls.Add(this.label21);
            this.pnlSubtract.Controls.Add(this.label20);
            this.pnlSubtract.Controls.Add(this.label19);
            this.pnlSubtract.Controls.Add(this.label11);
            this.pnlSubtract.Location = new System.Drawing.Point(375, -38);
            this.pnlSubtract.Name = "pnlSubtract";
            this.pnlSubtract.Size = new System.Drawing.Size(575, 60);
            this.pnlSubtract.TabIndex = 63;
            // 
            // lblSmpMulti
            // 
            this.lblSmpMulti.AutoSize = true;
            this.lblSmpMulti.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSmpMulti.Location = new System.Drawing.Point(84, 46);
            this.lblSmpMulti.Name = "lblSmpMulti";
            this.lblSmpMulti.Size = new System.Drawing.Size(41, 12);
            this.lblSmpMulti.TabIndex = 60;
            this.lblSmpMulti.Text = "label10";
            // 
            // lblBackMulti
            // 
            this.lblBackMulti.AutoSize = true;
            this.lblBackMulti.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblBackMulti.Location = new System.Drawing.Point(106, 16);
            this.lblBackMulti.Name = "lblBackMulti";
            this.lblBackMulti.Size = new System.Drawing.Size(41, 12);
            this.lblBackMulti.TabIndex = 59;
            this.lblBackMulti.Text = "label10";
            // 
            // lblSmpConc
            // 
            this.lblSmpConc.AutoSize = true;
            this.lblSmpConc.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSmpConc.Location = new System.Drawing.Point(373, 46);
            this.lblSmpConc.Name = "lblSmpConc";
            this.lblSmpConc.Size = new System.Drawing.Size(41, 12);
            this.lblSmpConc.TabIndex = 58;
            this.lblSmpConc.Text = "label10";
            // 
            // lblSmpFile
            // 
            this.lblSmpFile.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSmpFile.Location = new System.Drawing.Point(78, 31);
            this.lblSmpFile.Name = "lblSmpFile";
            this.lblSmpFile.Size = new System.Drawing.Size(490, 12);
            this.lblSmpFile.TabIndex = 57;
            this.lblSmpFile.Text = "label10";
            // 
            // lblPsv
            // 
            this.lblPsv.AutoSize = true;
            this.lblPsv.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblPsv.Location = new System.Drawing.Point(327, 16);
            this.lblPsv.Name = "lblPsv";
            this.lblPsv.Size = new System.Drawing.Size(41, 12);
            this.lblPsv.TabIndex = 56;
            this.lblPsv.Text = "label10";
            // 
            // lblBackFile
            // 
            this.lblBackFile.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblBackFile.Location = new System.Drawing.Point(102, 1);
            this.lblBackFile.Name = "lblBackFile";
            this.lblBackFile.Size = new System.Drawing.Size(470, 12);
            this.lblBackFile.TabIndex = 55;
            this.lblBackFile.Text = "label10";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(7, 46);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(73, 12);
            this.label23.TabIndex = 5;
            this.label23.Text = "Sample Multi:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(295, 46);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(74, 12);
            this.label22.TabIndex = 4;
            this.label22.Text = "Sample Conc:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(7, 31);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(67, 12);
            this.label21.TabIndex = 3;
            this.label21.Text = "Sample File:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(7, 1);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(90, 12);
            this.label20.TabIndex = 2;
            this.label20.Text = "Background File:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(7, 16);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(96, 12);
            this.label19.TabIndex = 1;
            this.label19.Text = "Background Multi:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(295, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 12);
            this.label11.TabIndex = 0;
            this.label11.Text = "PSV:";
            // 
            // pbxColorLine
            // 
            this.pbxColorLine.Location = new System.Drawing.Point(400, 75);
            this.pbxColorLine.Name = "pbxColorLine";
            this.pbxColorLine.Size = new System.Drawing.Size(30, 12);
            this.pbxColorLine.TabIndex = 62;
            this.pbxColorLine.TabStop = false;
            // 
            // lblColor
            // 
            this.lblColor.AutoSize = true;
            this.lblColor.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblColor.Location = new System.Drawing.Point(333, 75);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(44, 12);
            this.lblColor.TabIndex = 61;
            this.lblColor.Text = "lblColor";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(297, 75);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(34, 12);
            this.label13.TabIndex = 60;
            this.label13.Text = "Color:";
            // 
            // lblSetTilts
            // 
            this.lblSetTilts.AutoSize = true;
            this.lblSetTilts.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSetTilts.Location = new System.Drawing.Point(327, 30);
            this.lblSetTilts.Name = "lblSetTilts";
            this.lblSetTilts.Size = new System.Drawing.Size(57, 12);
            this.lblSetTilts.TabIndex = 59;
            this.lblSetTilts.Text = "lblSetTilts";
            // 
            // lblSetDistance
            // 
            this.lblSetDistance.AutoSize = true;
            this.lblSetDistance.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSetDistance.Location = new System.Drawing.Point(99, 60);
            this.lblSetDistance.Name = "lblSetDistance";
            this.lblSetDistance.Size = new System.Drawing.Size(79, 12);
            this.lblSetDistance.TabIndex = 58;
            this.lblSetDistance.Text = "lblSetDistance";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(297, 30);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(30, 12);
            this.label8.TabIndex = 57;
            this.label8.Text = "Tilts:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 60);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(93, 12);
            this.label7.TabIndex = 56;
            this.label7.Text = "Camera distance:";
            // 
            // lblSetWL
            // 
            this.lblSetWL.AutoSize = true;
            this.lblSetWL.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSetWL.Location = new System.Drawing.Point(80, 45);
            this.lblSetWL.Name = "lblSetWL";
            this.lblSetWL.Size = new System.Drawing.Size(49, 12);
            this.lblSetWL.TabIndex = 55;
            this.lblSetWL.Text = "lblSetWL";
            // 
            // lblSetCenter
            // 
            this.lblSetCenter.AutoSize = true;
            this.lblSetCenter.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSetCenter.Location = new System.Drawing.Point(81, 30);
            this.lblSetCenter.Name = "lblSetCenter";
            this.lblSetCenter.Size = new System.Drawing.Size(139, 12);
            this.lblSetCenter.TabIndex = 54;
            this.lblSetCenter.Text = "1234567890 x 1234567890";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 45);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 53;
            this.label4.Text = "Wavelength:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 12);
            this.label3.TabIndex = 52;
            this.label3.Text = "BeamCenter:";
            // 
            // lblSet2col
            // 
            this.lblSet2col.AutoSize = true;
            this.lblSet2col.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSet2col.Location = new System.Drawing.Point(320, 60);
            this.lblSet2col.Name = "lblSet2col";
            this.lblSet2col.Size = new System.Drawing.Size(55, 12);
            this.lblSet2col.TabIndex = 41;
            this.lblSet2col.Text = "lblSet2col";
            // 
            // lblSetDate
            // 
            this.lblSetDate.AutoSize = true;
            this.lblSetDate.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSetDate.Location = new System.Drawing.Point(42, 75);
            this.lblSetDate.Name = "lblSetDate";
            this.lblSetDate.Size = new System.Drawing.Size(58, 12);
            this.lblSetDate.TabIndex = 40;
            this.lblSetDate.Text = "lblSetDate";
            // 
            // lblSetFile
            // 
            this.lblSetFile.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSetFile.Location = new System.Drawing.Point(80, 15);
            this.lblSetFile.Name = "lblSetFile";
            this.lblSetFile.Size = new System.Drawing.Size(490, 12);
            this.lblSetFile.TabIndex = 39;
            this.lblSetFile.Text = "lblActualfile";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(297, 45);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 12);
            this.label6.TabIndex = 36;
            this.label6.Text = "2nd Column:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 12);
            this.label2.TabIndex = 33;
            this.label2.Text = "Date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 12);
            this.label1.TabIndex = 32;
            this.label1.Text = "Actual files:";
            // 
            // chtMain
            // 
            this.chtMain.BorderlineColor = System.Drawing.Color.Transparent;
            chartArea1.Name = "ChartArea1";
            this.chtMain.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chtMain.Legends.Add(legend1);
            this.chtMain.Location = new System.Drawing.Point(4, 13);
            this.chtMain.Name = "chtMain";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chtMain.Series.Add(series1);
            this.chtMain.Size = new System.Drawing.Size(570, 320);
            this.chtMain.TabIndex = 1;
            this.chtMain.Text = "chart1";
            this.chtMain.Paint += new System.Windows.Forms.PaintEventHandler(this.chtMain_Paint);
            this.chtMain.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chtMain_MouseClick);
            this.chtMain.MouseCaptureChanged += new System.EventHandler(this.chtMain_MouseCaptureChanged);
            this.chtMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chtMain_MouseDown);
            this.chtMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chtMain_MouseMove);
            this.chtMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chtMain_MouseUp);
            // 
            // tabExcerpt
            // 
            this.tabExcerpt.Controls.Add(this.lblExcerpt);
            this.tabExcerpt.Controls.Add(this.label12);
            this.tabExcerpt.Controls.Add(this.ntbExcVal);
            this.tabExcerpt.Controls.Add(this.label9);
            this.tabExcerpt.Controls.Add(this.btnExPlot);
            this.tabExcerpt.Controls.Add(this.lblExSet1col);
            this.tabExcerpt.Controls.Add(this.label10);
            this.tabExcerpt.Controls.Add(this.grpExSetting);
            this.tabExcerpt.Controls.Add(this.chtExcerpt);
            this.tabExcerpt.Location = new System.Drawing.Point(4, 22);
            this.tabExcerpt.Name = "tabExcerpt";
            this.tabExcerpt.Padding = new System.Windows.Forms.Padding(3);
            this.tabExcerpt.Size = new System.Drawing.Size(769, 469);
            this.tabExcerpt.TabIndex = 1;
            this.tabExcerpt.Text = "Excerpt";
            this.tabExcerpt.UseVisualStyleBackColor = true;
            // 
            // lblExcerpt
            // 
            this.lblExcerpt.AutoSize = true;
            this.lblExcerpt.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblExcerpt.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblExcerpt.Location = new System.Drawing.Point(74, 20);
            this.lblExcerpt.Name = "lblExcerpt";
            this.lblExcerpt.Size = new System.Drawing.Size(53, 13);
            this.lblExcerpt.TabIndex = 34;
            this.lblExcerpt.Text = "label10";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label12.Location = new System.Drawing.Point(4, 20);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(61, 13);
            this.label12.TabIndex = 33;
            this.label12.Text = "Excerpt:";
            // 
            // ntbExcVal
            // 
            this.ntbExcVal.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.ntbExcVal.Location = new System.Drawing.Point(412, 7);
            this.ntbExcVal.Name = "ntbExcVal";
            this.ntbExcVal.Size = new System.Drawing.Size(90, 19);
            this.ntbExcVal.TabIndex = 1;
            this.ntbExcVal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbExcVal.Enter += new System.EventHandler(this.control_Enter);
            this.ntbExcVal.Leave += new System.EventHandler(this.ntb_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(329, 10);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(79, 12);
            this.label9.TabIndex = 32;
            this.label9.Text = "Excerpt Value:";
            // 
            // btnExPlot
            // 
            this.btnExPlot.Location = new System.Drawing.Point(517, 5);
            this.btnExPlot.Name = "btnExPlot";
            this.btnExPlot.Size = new System.Drawing.Size(75, 23);
            this.btnExPlot.TabIndex = 2;
            this.btnExPlot.Text = "Set/Plot";
            this.btnExPlot.UseVisualStyleBackColor = true;
            this.btnExPlot.Click += new System.EventHandler(this.btnExPlot_Click);
            // 
            // lblExSet1col
            // 
            this.lblExSet1col.AutoSize = true;
            this.lblExSet1col.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblExSet1col.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblExSet1col.Location = new System.Drawing.Point(96, 5);
            this.lblExSet1col.Name = "lblExSet1col";
            this.lblExSet1col.Size = new System.Drawing.Size(53, 13);
            this.lblExSet1col.TabIndex = 30;
            this.lblExSet1col.Text = "label10";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label10.Location = new System.Drawing.Point(4, 5);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 13);
            this.label10.TabIndex = 29;
            this.label10.Text = "Output type:";
            // 
            // grpExSetting
            // 
            this.grpExSetting.Controls.Add(this.lblExId);
            this.grpExSetting.Controls.Add(this.label14);
            this.grpExSetting.Controls.Add(this.lblExY);
            this.grpExSetting.Controls.Add(this.label17);
            this.grpExSetting.Controls.Add(this.lblExX);
            this.grpExSetting.Controls.Add(this.lblExXHead);
            this.grpExSetting.Controls.Add(this.lblExName);
            this.grpExSetting.Controls.Add(this.lblExFile);
            this.grpExSetting.Controls.Add(this.lbl14);
            this.grpExSetting.Controls.Add(this.lbl17);
            this.grpExSetting.Location = new System.Drawing.Point(8, 404);
            this.grpExSetting.Name = "grpExSetting";
            this.grpExSetting.Size = new System.Drawing.Size(580, 62);
            this.grpExSetting.TabIndex = 1;
            this.grpExSetting.TabStop = false;
            this.grpExSetting.Text = "Point details";
            // 
            // lblExId
            // 
            this.lblExId.AutoSize = true;
            this.lblExId.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblExId.Location = new System.Drawing.Point(28, 15);
            this.lblExId.Name = "lblExId";
            this.lblExId.Size = new System.Drawing.Size(23, 12);
            this.lblExId.TabIndex = 73;
            this.lblExId.Text = "---";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(9, 15);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(21, 12);
            this.label14.TabIndex = 72;
            this.label14.Text = "No:";
            // 
            // lblExY
            // 
            this.lblExY.AutoSize = true;
            this.lblExY.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblExY.Location = new System.Drawing.Point(264, 45);
            this.lblExY.Name = "lblExY";
            this.lblExY.Size = new System.Drawing.Size(41, 12);
            this.lblExY.TabIndex = 71;
            this.lblExY.Text = "label10";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(252, 45);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(10, 12);
            this.label17.TabIndex = 70;
            this.label17.Text = "I:";
            // 
            // lblExX
            // 
            this.lblExX.AutoSize = true;
            this.lblExX.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblExX.Location = new System.Drawing.Point(49, 45);
            this.lblExX.Name = "lblExX";
            this.lblExX.Size = new System.Drawing.Size(41, 12);
            this.lblExX.TabIndex = 69;
            this.lblExX.Text = "label10";
            // 
            // lblExXHead
            // 
            this.lblExXHead.AutoSize = true;
            this.lblExXHead.Location = new System.Drawing.Point(9, 45);
            this.lblExXHead.Name = "lblExXHead";
            this.lblExXHead.Size = new System.Drawing.Size(33, 12);
            this.lblExXHead.TabIndex = 68;
            this.lblExXHead.Text = "Head:";
            // 
            // lblExName
            // 
            this.lblExName.AutoSize = true;
            this.lblExName.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblExName.Location = new System.Drawing.Point(111, 15);
            this.lblExName.Name = "lblExName";
            this.lblExName.Size = new System.Drawing.Size(34, 12);
            this.lblExName.TabIndex = 67;
            this.lblExName.Text = "Name";
            // 
            // lblExFile
            // 
            this.lblExFile.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblExFile.Location = new System.Drawing.Point(80, 30);
            this.lblExFile.Name = "lblExFile";
            this.lblExFile.Size = new System.Drawing.Size(490, 12);
            this.lblExFile.TabIndex = 65;
            this.lblExFile.Text = "Actualfile";
            // 
            // lbl14
            // 
            this.lbl14.AutoSize = true;
            this.lbl14.Location = new System.Drawing.Point(70, 15);
            this.lbl14.Name = "lbl14";
            this.lbl14.Size = new System.Drawing.Size(36, 12);
            this.lbl14.TabIndex = 64;
            this.lbl14.Text = "Name:";
            // 
            // lbl17
            // 
            this.lbl17.AutoSize = true;
            this.lbl17.Location = new System.Drawing.Point(9, 30);
            this.lbl17.Name = "lbl17";
            this.lbl17.Size = new System.Drawing.Size(66, 12);
            this.lbl17.TabIndex = 62;
            this.lbl17.Text = "Actual files:";
            // 
            // chtExcerpt
            // 
            chartArea2.Name = "ChartArea1";
            this.chtExcerpt.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            this.chtExcerpt.Legends.Add(legend2);
            this.chtExcerpt.Location = new System.Drawing.Point(4, 37);
            this.chtExcerpt.Name = "chtExcerpt";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this.chtExcerpt.Series.Add(series2);
            this.chtExcerpt.Size = new System.Drawing.Size(590, 364);
            this.chtExcerpt.TabIndex = 3;
            this.chtExcerpt.Text = "chart1";
            this.chtExcerpt.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chtExcerpt_MouseClick);
            this.chtExcerpt.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chtExcerpt_MouseMove);
            // 
            // pnlPltScale
            // 
            this.pnlPltScale.BackColor = System.Drawing.SystemColors.Control;
            this.pnlPltScale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPltScale.Controls.Add(this.lblMsCap);
            this.pnlPltScale.Controls.Add(this.grpScaleY);
            this.pnlPltScale.Controls.Add(this.grpScaleX);
            this.pnlPltScale.Location = new System.Drawing.Point(828, 190);
            this.pnlPltScale.Name = "pnlPltScale";
            this.pnlPltScale.Size = new System.Drawing.Size(348, 110);
            this.pnlPltScale.TabIndex = 55;
            // 
            // lblMsCap
            // 
            this.lblMsCap.AutoSize = true;
            this.lblMsCap.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMsCap.ForeColor = System.Drawing.Color.Tomato;
            this.lblMsCap.Location = new System.Drawing.Point(8, 4);
            this.lblMsCap.Name = "lblMsCap";
            this.lblMsCap.Size = new System.Drawing.Size(139, 15);
            this.lblMsCap.TabIndex = 14;
            this.lblMsCap.Text = "Mouse capturing...";
            // 
            // grpScaleY
            // 
            this.grpScaleY.Controls.Add(this.lblScaleMaxY);
            this.grpScaleY.Controls.Add(this.label24);
            this.grpScaleY.Controls.Add(this.lblScaleMinY);
            this.grpScaleY.Location = new System.Drawing.Point(175, 24);
            this.grpScaleY.Name = "grpScaleY";
            this.grpScaleY.Size = new System.Drawing.Size(163, 76);
            this.grpScaleY.TabIndex = 11;
            this.grpScaleY.TabStop = false;
            this.grpScaleY.Text = "Y";
            // 
            // lblScaleMaxY
            // 
            this.lblScaleMaxY.AutoSize = true;
            this.lblScaleMaxY.Location = new System.Drawing.Point(9, 20);
            this.lblScaleMaxY.Name = "lblScaleMaxY";
            this.lblScaleMaxY.Size = new System.Drawing.Size(133, 12);
            this.lblScaleMaxY.TabIndex = 5;
            this.lblScaleMaxY.Text = "0.01234567890123456789";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(19, 35);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(8, 12);
            this.label24.TabIndex = 4;
            this.label24.Text = "|";
            // 
            // lblScaleMinY
            // 
            this.lblScaleMinY.AutoSize = true;
            this.lblScaleMinY.Location = new System.Drawing.Point(9, 50);
            this.lblScaleMinY.Name = "lblScaleMinY";
            this.lblScaleMinY.Size = new System.Drawing.Size(133, 12);
            this.lblScaleMinY.TabIndex = 3;
            this.lblScaleMinY.Text = "0.01234567890123456789";
            // 
            // grpScaleX
            // 
            this.grpScaleX.Controls.Add(this.lblScaleMaxX);
            this.grpScaleX.Controls.Add(this.label15);
            this.grpScaleX.Controls.Add(this.lblScaleMinX);
            this.grpScaleX.Location = new System.Drawing.Point(6, 24);
            this.grpScaleX.Name = "grpScaleX";
            this.grpScaleX.Size = new System.Drawing.Size(163, 76);
            this.grpScaleX.TabIndex = 10;
            this.grpScaleX.TabStop = false;
            this.grpScaleX.Text = "X";
            // 
            // lblScaleMaxX
            // 
            this.lblScaleMaxX.AutoSize = true;
            this.lblScaleMaxX.Location = new System.Drawing.Point(9, 20);
            this.lblScaleMaxX.Name = "lblScaleMaxX";
            this.lblScaleMaxX.Size = new System.Drawing.Size(133, 12);
            this.lblScaleMaxX.TabIndex = 2;
            this.lblScaleMaxX.Text = "0.01234567890123456789";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(19, 35);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(8, 12);
            this.label15.TabIndex = 1;
            this.label15.Text = "|";
            // 
            // lblScaleMinX
            // 
            this.lblScaleMinX.AutoSize = true;
            this.lblScaleMinX.Location = new System.Drawing.Point(9, 50);
            this.lblScaleMinX.Name = "lblScaleMinX";
            this.lblScaleMinX.Size = new System.Drawing.Size(133, 12);
            this.lblScaleMinX.TabIndex = 0;
            this.lblScaleMinX.Text = "0.01234567890123456789";
            // 
            // btnUnchecked
            // 
            this.btnUnchecked.Image = global::ImgAggrPrj_2.Properties.Resources.ico_uncheck_02;
            this.btnUnchecked.Location = new System.Drawing.Point(582, 503);
            this.btnUnchecked.Name = "btnUnchecked";
            this.btnUnchecked.Size = new System.Drawing.Size(37, 23);
            this.btnUnchecked.TabIndex = 4;
            this.btnUnchecked.UseVisualStyleBackColor = true;
            this.btnUnchecked.Click += new System.EventHandler(this.btnChecked_Click);
            // 
            // btnChecked
            // 
            this.btnChecked.Image = global::ImgAggrPrj_2.Properties.Resources.ico_check_03;
            this.btnChecked.Location = new System.Drawing.Point(544, 503);
            this.btnChecked.Name = "btnChecked";
            this.btnChecked.Size = new System.Drawing.Size(37, 23);
            this.btnChecked.TabIndex = 3;
            this.btnChecked.UseVisualStyleBackColor = true;
            this.btnChecked.Click += new System.EventHandler(this.btnChecked_Click);
            // 
            // dgPlotFile
            // 
            this.dgPlotFile.AllowDrop = true;
            this.dgPlotFile.AllowUserToAddRows = false;
            this.dgPlotFile.AllowUserToResizeColumns = false;
            this.dgPlotFile.AllowUserToResizeRows = false;
            this.dgPlotFile.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgPlotFile.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgPlotFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgPlotFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clCheck,
            this.clFile});
            this.dgPlotFile.Location = new System.Drawing.Point(195, 507);
            this.dgPlotFile.MultiSelect = false;
            this.dgPlotFile.Name = "dgPlotFile";
            this.dgPlotFile.RowTemplate.Height = 21;
            this.dgPlotFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgPlotFile.Size = new System.Drawing.Size(296, 117);
            this.dgPlotFile.TabIndex = 56;
            this.dgPlotFile.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgPlotFile_CellValueChanged);
            this.dgPlotFile.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgPlotFile_CurrentCellDirtyStateChanged);
            this.dgPlotFile.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgPlotFile_RowEnter);
            this.dgPlotFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgPlotFile_DragDrop);
            this.dgPlotFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgPlotFile_DragEnter);
            this.dgPlotFile.Leave += new System.EventHandler(this.dgPlotFile_Leave);
            // 
            // clCheck
            // 
            this.clCheck.HeaderText = "";
            this.clCheck.Name = "clCheck";
            this.clCheck.Width = 25;
            // 
            // clFile
            // 
            this.clFile.HeaderText = "File";
            this.clFile.Name = "clFile";
            this.clFile.ReadOnly = true;
            this.clFile.Width = 500;
            // 
            // uclPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.dgPlotFile);
            this.Controls.Add(this.pnlPltScale);
            this.Controls.Add(this.tabPlot);
            this.Controls.Add(this.btnUnchecked);
            this.Controls.Add(this.btnChecked);
            this.Controls.Add(this.btnListRedraw);
            this.Controls.Add(this.cklstPlotFile);
            this.Controls.Add(this.pnlInformation);
            this.Controls.Add(this.lblPltScale);
            this.Controls.Add(this.lblPercent);
            this.Controls.Add(this.pnlAction);
            this.Controls.Add(this.btnListClear);
            this.Name = "uclPlot";
            this.Size = new System.Drawing.Size(1391, 660);
            this.pnlAction.ResumeLayout(false);
            this.pnlAction.PerformLayout();
            this.pnlInformation.ResumeLayout(false);
            this.pnlInformation.PerformLayout();
            this.tabPlot.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tabMain.PerformLayout();
            this.grpSetting.ResumeLayout(false);
            this.grpSetting.PerformLayout();
            this.pnlDatAve.ResumeLayout(false);
            this.pnlDatAve.PerformLayout();
            this.pnlSubtract.ResumeLayout(false);
            this.pnlSubtract.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxColorLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtMain)).EndInit();
            this.tabExcerpt.ResumeLayout(false);
            this.tabExcerpt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbExcVal)).EndInit();
            this.grpExSetting.ResumeLayout(false);
            this.grpExSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtExcerpt)).EndInit();
            this.pnlPltScale.ResumeLayout(false);
            this.pnlPltScale.PerformLayout();
            this.grpScaleY.ResumeLayout(false);
            this.grpScaleY.PerformLayout();
            this.grpScaleX.ResumeLayout(false);
            this.grpScaleX.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPlotFile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnListClear;
        private System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.Label lblPltScale;
        private System.Windows.Forms.Panel pnlInformation;
        private System.Windows.Forms.Button btnInfoClose;
        private System.Windows.Forms.TextBox txtInfomation;
        private System.Windows.Forms.CheckedListBox cklstPlotFile;
        private System.Windows.Forms.Button btnListRedraw;
        private System.Windows.Forms.Button btnChecked;
        private System.Windows.Forms.Button btnUnchecked;
        private System.Windows.Forms.TabControl tabPlot;
        private System.Windows.Forms.TabPage tabMain;
        private System.Windows.Forms.Label lblLog;
        private System.Windows.Forms.Label lblSet1col;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox ckbPlotLog;
        private System.Windows.Forms.GroupBox grpSetting;
        private System.Windows.Forms.PictureBox pbxColorLine;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblSetTilts;
        private System.Windows.Forms.Label lblSetDistance;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblSetWL;
        private System.Windows.Forms.Label lblSetCenter;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblSet2col;
        private System.Windows.Forms.Label lblSetDate;
        private System.Windows.Forms.Label lblSetFile;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chtMain;
        private System.Windows.Forms.TabPage tabExcerpt;
        private System.Windows.Forms.Label lblExSet1col;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox grpExSetting;
        private System.Windows.Forms.DataVisualization.Charting.Chart chtExcerpt;
        private System.Windows.Forms.NumericUpDown ntbExcVal;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnExPlot;
        private System.Windows.Forms.Label lblExY;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblExX;
        private System.Windows.Forms.Label lblExXHead;
        private System.Windows.Forms.Label lblExName;
        private System.Windows.Forms.Label lblExFile;
        private System.Windows.Forms.Label lbl14;
        private System.Windows.Forms.Label lbl17;
        private System.Windows.Forms.Label lblExcerpt;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ToolTip ttip_chkBtn;
        private System.Windows.Forms.Label lblExId;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel pnlPltScale;
        private System.Windows.Forms.GroupBox grpScaleY;
        private System.Windows.Forms.GroupBox grpScaleX;
        private System.Windows.Forms.Panel pnlSubtract;
        private System.Windows.Forms.Label lblSmpMulti;
        private System.Windows.Forms.Label lblBackMulti;
        private System.Windows.Forms.Label lblSmpConc;
        private System.Windows.Forms.Label lblSmpFile;
        private System.Windows.Forms.Label lblPsv;
        private System.Windows.Forms.Label lblBackFile;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel pnlDatAve;
        private System.Windows.Forms.Label lblAveFiles;
        private System.Windows.Forms.Label lblFileNum;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label lblMsCap;
        private System.Windows.Forms.Label lblScaleMaxY;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label lblScaleMinY;
        private System.Windows.Forms.Label lblScaleMaxX;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblScaleMinX;
        private System.Windows.Forms.HScrollBar sclhPlot;
        private System.Windows.Forms.VScrollBar sclvPlot;
        private System.Windows.Forms.Label lblMainRangeY;
        private System.Windows.Forms.Label lblMainHeadY;
        private System.Windows.Forms.Label lblMainRangeX;
        private System.Windows.Forms.Label lblMainHeadX;
        private System.Windows.Forms.Panel pnlHidden;
        private System.Windows.Forms.DataGridView dgPlotFile;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn clFile;
    }
}
