namespace SAngler
{
    partial class fmConf
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmConf));
            this.grpMain = new System.Windows.Forms.GroupBox();
            this.grpMask = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ntbMaskEditMinScale = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.grpAveraging = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ntbAutoCycle = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.grpSystem = new System.Windows.Forms.GroupBox();
            this.pnlManualThread = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.lblNotice = new System.Windows.Forms.Label();
            this.ntbThreadNum = new System.Windows.Forms.NumericUpDown();
            this.ckbManualThread = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.ckbMultiThread = new System.Windows.Forms.CheckBox();
            this.grpCpuInfo = new System.Windows.Forms.GroupBox();
            this.lblParallelMax = new System.Windows.Forms.Label();
            this.grpCpu = new System.Windows.Forms.GroupBox();
            this.lblLogicalProcessor = new System.Windows.Forms.Label();
            this.lblCore = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbCpuName = new System.Windows.Forms.ComboBox();
            this.lblCpuHeader = new System.Windows.Forms.Label();
            this.lblPhisicalProcessor = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.pnlPrevSetting = new System.Windows.Forms.Panel();
            this.ckbSettingAutorun = new System.Windows.Forms.CheckBox();
            this.ckbSettingCommon = new System.Windows.Forms.CheckBox();
            this.ckbSettingAbsGc = new System.Windows.Forms.CheckBox();
            this.ckbSettingAbsW = new System.Windows.Forms.CheckBox();
            this.ckbSettingSubtract3 = new System.Windows.Forms.CheckBox();
            this.ckbSettingSubtract2 = new System.Windows.Forms.CheckBox();
            this.ckbSettingSubtract1 = new System.Windows.Forms.CheckBox();
            this.ckbSettingAveraging = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlDelSysStart = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.ntbDelSys = new System.Windows.Forms.NumericUpDown();
            this.ckbPrevSetting = new System.Windows.Forms.CheckBox();
            this.lblDelSysStart = new System.Windows.Forms.Label();
            this.ckbDelSysStart = new System.Windows.Forms.CheckBox();
            this.lblSysLog = new System.Windows.Forms.Label();
            this.pnlSysLog = new System.Windows.Forms.Panel();
            this.btnSysLogBrowse = new System.Windows.Forms.Button();
            this.txtSysLogFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ttpBtn = new System.Windows.Forms.ToolTip(this.components);
            this.label14 = new System.Windows.Forms.Label();
            this.chkAutorunProcessLog = new System.Windows.Forms.CheckBox();
            this.grpMain.SuspendLayout();
            this.grpMask.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbMaskEditMinScale)).BeginInit();
            this.grpAveraging.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbAutoCycle)).BeginInit();
            this.grpSystem.SuspendLayout();
            this.pnlManualThread.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbThreadNum)).BeginInit();
            this.grpCpuInfo.SuspendLayout();
            this.grpCpu.SuspendLayout();
            this.pnlPrevSetting.SuspendLayout();
            this.pnlDelSysStart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDelSys)).BeginInit();
            this.pnlSysLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpMain
            // 
            this.grpMain.Controls.Add(this.grpMask);
            this.grpMain.Controls.Add(this.grpAveraging);
            this.grpMain.Controls.Add(this.grpSystem);
            this.grpMain.Location = new System.Drawing.Point(6, 2);
            this.grpMain.Name = "grpMain";
            this.grpMain.Size = new System.Drawing.Size(1076, 473);
            this.grpMain.TabIndex = 1;
            this.grpMain.TabStop = false;
            // 
            // grpMask
            // 
            this.grpMask.Controls.Add(this.label13);
            this.grpMask.Controls.Add(this.label2);
            this.grpMask.Controls.Add(this.ntbMaskEditMinScale);
            this.grpMask.Controls.Add(this.label8);
            this.grpMask.Location = new System.Drawing.Point(540, 18);
            this.grpMask.Name = "grpMask";
            this.grpMask.Size = new System.Drawing.Size(528, 59);
            this.grpMask.TabIndex = 4;
            this.grpMask.TabStop = false;
            this.grpMask.Text = "Mask";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(236, 24);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(285, 12);
            this.label13.TabIndex = 6;
            this.label13.Text = "%   (Greater than or equal to 10%, and less than 7000%)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(289, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 12);
            this.label2.TabIndex = 5;
            // 
            // ntbMaskEditMinScale
            // 
            this.ntbMaskEditMinScale.Location = new System.Drawing.Point(180, 21);
            this.ntbMaskEditMinScale.Name = "ntbMaskEditMinScale";
            this.ntbMaskEditMinScale.Size = new System.Drawing.Size(50, 19);
            this.ntbMaskEditMinScale.TabIndex = 4;
            this.ntbMaskEditMinScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 23);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(151, 12);
            this.label8.TabIndex = 3;
            this.label8.Text = "- Mask edit scale min value.";
            // 
            // grpAveraging
            // 
            this.grpAveraging.Controls.Add(this.label14);
            this.grpAveraging.Controls.Add(this.chkAutorunProcessLog);
            this.grpAveraging.Controls.Add(this.label5);
            this.grpAveraging.Controls.Add(this.ntbAutoCycle);
            this.grpAveraging.Controls.Add(this.label4);
            this.grpAveraging.Location = new System.Drawing.Point(540, 78);
            this.grpAveraging.Name = "grpAveraging";
            this.grpAveraging.Size = new System.Drawing.Size(528, 149);
            this.grpAveraging.TabIndex = 2;
            this.grpAveraging.TabStop = false;
            this.grpAveraging.Text = "Averaging";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(289, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "seconds interval";
            // 
            // ntbAutoCycle
            // 
            this.ntbAutoCycle.Location = new System.Drawing.Point(235, 21);
            this.ntbAutoCycle.Name = "ntbAutoCycle";
            this.ntbAutoCycle.Size = new System.Drawing.Size(50, 19);
            this.ntbAutoCycle.TabIndex = 4;
            this.ntbAutoCycle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(217, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "- Processing cycle time of autorun mode.";
            // 
            // grpSystem
            // 
            this.grpSystem.Controls.Add(this.pnlManualThread);
            this.grpSystem.Controls.Add(this.ckbManualThread);
            this.grpSystem.Controls.Add(this.label12);
            this.grpSystem.Controls.Add(this.ckbMultiThread);
            this.grpSystem.Controls.Add(this.grpCpuInfo);
            this.grpSystem.Controls.Add(this.pnlPrevSetting);
            this.grpSystem.Controls.Add(this.label3);
            this.grpSystem.Controls.Add(this.pnlDelSysStart);
            this.grpSystem.Controls.Add(this.ckbPrevSetting);
            this.grpSystem.Controls.Add(this.lblDelSysStart);
            this.grpSystem.Controls.Add(this.ckbDelSysStart);
            this.grpSystem.Controls.Add(this.lblSysLog);
            this.grpSystem.Controls.Add(this.pnlSysLog);
            this.grpSystem.Controls.Add(this.label1);
            this.grpSystem.Location = new System.Drawing.Point(6, 18);
            this.grpSystem.Name = "grpSystem";
            this.grpSystem.Size = new System.Drawing.Size(528, 449);
            this.grpSystem.TabIndex = 1;
            this.grpSystem.TabStop = false;
            this.grpSystem.Text = "System";
            // 
            // pnlManualThread
            // 
            this.pnlManualThread.Controls.Add(this.label6);
            this.pnlManualThread.Controls.Add(this.lblNotice);
            this.pnlManualThread.Controls.Add(this.ntbThreadNum);
            this.pnlManualThread.Location = new System.Drawing.Point(29, 243);
            this.pnlManualThread.Name = "pnlManualThread";
            this.pnlManualThread.Size = new System.Drawing.Size(487, 24);
            this.pnlManualThread.TabIndex = 69;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 6);
            this.label6.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(139, 12);
            this.label6.TabIndex = 66;
            this.label6.Text = "Max degree of parallelism:";
            // 
            // lblNotice
            // 
            this.lblNotice.AutoSize = true;
            this.lblNotice.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblNotice.ForeColor = System.Drawing.Color.Tomato;
            this.lblNotice.Location = new System.Drawing.Point(219, 6);
            this.lblNotice.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(231, 12);
            this.lblNotice.TabIndex = 68;
            this.lblNotice.Text = "Exceeds the total logical processors.";
            // 
            // ntbThreadNum
            // 
            this.ntbThreadNum.Location = new System.Drawing.Point(161, 2);
            this.ntbThreadNum.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.ntbThreadNum.Name = "ntbThreadNum";
            this.ntbThreadNum.Size = new System.Drawing.Size(55, 19);
            this.ntbThreadNum.TabIndex = 67;
            this.ntbThreadNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ckbManualThread
            // 
            this.ckbManualThread.AutoSize = true;
            this.ckbManualThread.Location = new System.Drawing.Point(250, 228);
            this.ckbManualThread.Name = "ckbManualThread";
            this.ckbManualThread.Size = new System.Drawing.Size(112, 16);
            this.ckbManualThread.TabIndex = 68;
            this.ckbManualThread.Text = "Control manually.";
            this.ckbManualThread.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 229);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(11, 12);
            this.label12.TabIndex = 67;
            this.label12.Text = "-";
            // 
            // ckbMultiThread
            // 
            this.ckbMultiThread.AutoSize = true;
            this.ckbMultiThread.Location = new System.Drawing.Point(24, 228);
            this.ckbMultiThread.Name = "ckbMultiThread";
            this.ckbMultiThread.Size = new System.Drawing.Size(192, 16);
            this.ckbMultiThread.TabIndex = 66;
            this.ckbMultiThread.Text = "Perform multi-thread processing.";
            this.ckbMultiThread.UseVisualStyleBackColor = true;
            // 
            // grpCpuInfo
            // 
            this.grpCpuInfo.Controls.Add(this.lblParallelMax);
            this.grpCpuInfo.Controls.Add(this.grpCpu);
            this.grpCpuInfo.Controls.Add(this.cmbCpuName);
            this.grpCpuInfo.Controls.Add(this.lblCpuHeader);
            this.grpCpuInfo.Controls.Add(this.lblPhisicalProcessor);
            this.grpCpuInfo.Controls.Add(this.label11);
            this.grpCpuInfo.Location = new System.Drawing.Point(18, 272);
            this.grpCpuInfo.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.grpCpuInfo.Name = "grpCpuInfo";
            this.grpCpuInfo.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.grpCpuInfo.Size = new System.Drawing.Size(502, 99);
            this.grpCpuInfo.TabIndex = 62;
            this.grpCpuInfo.TabStop = false;
            this.grpCpuInfo.Text = "Processor Information";
            // 
            // lblParallelMax
            // 
            this.lblParallelMax.AutoSize = true;
            this.lblParallelMax.Location = new System.Drawing.Point(197, 17);
            this.lblParallelMax.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblParallelMax.Name = "lblParallelMax";
            this.lblParallelMax.Size = new System.Drawing.Size(17, 12);
            this.lblParallelMax.TabIndex = 9;
            this.lblParallelMax.Text = "xx";
            // 
            // grpCpu
            // 
            this.grpCpu.Controls.Add(this.lblLogicalProcessor);
            this.grpCpu.Controls.Add(this.lblCore);
            this.grpCpu.Controls.Add(this.label9);
            this.grpCpu.Controls.Add(this.label10);
            this.grpCpu.Location = new System.Drawing.Point(22, 55);
            this.grpCpu.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.grpCpu.Name = "grpCpu";
            this.grpCpu.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.grpCpu.Size = new System.Drawing.Size(469, 38);
            this.grpCpu.TabIndex = 8;
            this.grpCpu.TabStop = false;
            // 
            // lblLogicalProcessor
            // 
            this.lblLogicalProcessor.AutoSize = true;
            this.lblLogicalProcessor.Location = new System.Drawing.Point(235, 13);
            this.lblLogicalProcessor.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblLogicalProcessor.Name = "lblLogicalProcessor";
            this.lblLogicalProcessor.Size = new System.Drawing.Size(17, 12);
            this.lblLogicalProcessor.TabIndex = 8;
            this.lblLogicalProcessor.Text = "xx";
            // 
            // lblCore
            // 
            this.lblCore.AutoSize = true;
            this.lblCore.Location = new System.Drawing.Point(66, 13);
            this.lblCore.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblCore.Name = "lblCore";
            this.lblCore.Size = new System.Drawing.Size(17, 12);
            this.lblCore.TabIndex = 7;
            this.lblCore.Text = "xx";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(116, 13);
            this.label9.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(103, 12);
            this.label9.TabIndex = 6;
            this.label9.Text = "Logical processors:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 13);
            this.label10.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(37, 12);
            this.label10.TabIndex = 5;
            this.label10.Text = "Cores:";
            // 
            // cmbCpuName
            // 
            this.cmbCpuName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCpuName.FormattingEnabled = true;
            this.cmbCpuName.Location = new System.Drawing.Point(61, 35);
            this.cmbCpuName.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.cmbCpuName.Name = "cmbCpuName";
            this.cmbCpuName.Size = new System.Drawing.Size(413, 20);
            this.cmbCpuName.TabIndex = 7;
            // 
            // lblCpuHeader
            // 
            this.lblCpuHeader.AutoSize = true;
            this.lblCpuHeader.Location = new System.Drawing.Point(18, 41);
            this.lblCpuHeader.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblCpuHeader.Name = "lblCpuHeader";
            this.lblCpuHeader.Size = new System.Drawing.Size(30, 12);
            this.lblCpuHeader.TabIndex = 6;
            this.lblCpuHeader.Text = "CPU:";
            // 
            // lblPhisicalProcessor
            // 
            this.lblPhisicalProcessor.AutoSize = true;
            this.lblPhisicalProcessor.Location = new System.Drawing.Point(150, 17);
            this.lblPhisicalProcessor.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPhisicalProcessor.Name = "lblPhisicalProcessor";
            this.lblPhisicalProcessor.Size = new System.Drawing.Size(17, 12);
            this.lblPhisicalProcessor.TabIndex = 5;
            this.lblPhisicalProcessor.Text = "xx";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(17, 17);
            this.label11.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(110, 12);
            this.label11.TabIndex = 2;
            this.label11.Text = "Physical processors:";
            // 
            // pnlPrevSetting
            // 
            this.pnlPrevSetting.Controls.Add(this.ckbSettingAutorun);
            this.pnlPrevSetting.Controls.Add(this.ckbSettingCommon);
            this.pnlPrevSetting.Controls.Add(this.ckbSettingAbsGc);
            this.pnlPrevSetting.Controls.Add(this.ckbSettingAbsW);
            this.pnlPrevSetting.Controls.Add(this.ckbSettingSubtract3);
            this.pnlPrevSetting.Controls.Add(this.ckbSettingSubtract2);
            this.pnlPrevSetting.Controls.Add(this.ckbSettingSubtract1);
            this.pnlPrevSetting.Controls.Add(this.ckbSettingAveraging);
            this.pnlPrevSetting.Location = new System.Drawing.Point(29, 168);
            this.pnlPrevSetting.Name = "pnlPrevSetting";
            this.pnlPrevSetting.Size = new System.Drawing.Size(472, 46);
            this.pnlPrevSetting.TabIndex = 6;
            // 
            // ckbSettingAutorun
            // 
            this.ckbSettingAutorun.AutoSize = true;
            this.ckbSettingAutorun.Location = new System.Drawing.Point(358, 27);
            this.ckbSettingAutorun.Name = "ckbSettingAutorun";
            this.ckbSettingAutorun.Size = new System.Drawing.Size(64, 16);
            this.ckbSettingAutorun.TabIndex = 7;
            this.ckbSettingAutorun.Text = "Autorun";
            this.ckbSettingAutorun.UseVisualStyleBackColor = true;
            // 
            // ckbSettingCommon
            // 
            this.ckbSettingCommon.AutoSize = true;
            this.ckbSettingCommon.Location = new System.Drawing.Point(14, 5);
            this.ckbSettingCommon.Name = "ckbSettingCommon";
            this.ckbSettingCommon.Size = new System.Drawing.Size(68, 16);
            this.ckbSettingCommon.TabIndex = 6;
            this.ckbSettingCommon.Text = "Common";
            this.ckbSettingCommon.UseVisualStyleBackColor = true;
            // 
            // ckbSettingAbsGc
            // 
            this.ckbSettingAbsGc.AutoSize = true;
            this.ckbSettingAbsGc.Location = new System.Drawing.Point(186, 27);
            this.ckbSettingAbsGc.Name = "ckbSettingAbsGc";
            this.ckbSettingAbsGc.Size = new System.Drawing.Size(67, 16);
            this.ckbSettingAbsGc.TabIndex = 5;
            this.ckbSettingAbsGc.Text = "ABS_GC";
            this.ckbSettingAbsGc.UseVisualStyleBackColor = true;
            // 
            // ckbSettingAbsW
            // 
            this.ckbSettingAbsW.AutoSize = true;
            this.ckbSettingAbsW.Location = new System.Drawing.Point(100, 27);
            this.ckbSettingAbsW.Name = "ckbSettingAbsW";
            this.ckbSettingAbsW.Size = new System.Drawing.Size(60, 16);
            this.ckbSettingAbsW.TabIndex = 4;
            this.ckbSettingAbsW.Text = "ABS_W";
            this.ckbSettingAbsW.UseVisualStyleBackColor = true;
            // 
            // ckbSettingSubtract3
            // 
            this.ckbSettingSubtract3.AutoSize = true;
            this.ckbSettingSubtract3.Location = new System.Drawing.Point(358, 5);
            this.ckbSettingSubtract3.Name = "ckbSettingSubtract3";
            this.ckbSettingSubtract3.Size = new System.Drawing.Size(53, 16);
            this.ckbSettingSubtract3.TabIndex = 3;
            this.ckbSettingSubtract3.Text = "Sub_3";
            this.ckbSettingSubtract3.UseVisualStyleBackColor = true;
            // 
            // ckbSettingSubtract2
            // 
            this.ckbSettingSubtract2.AutoSize = true;
            this.ckbSettingSubtract2.Location = new System.Drawing.Point(272, 5);
            this.ckbSettingSubtract2.Name = "ckbSettingSubtract2";
            this.ckbSettingSubtract2.Size = new System.Drawing.Size(53, 16);
            this.ckbSettingSubtract2.TabIndex = 2;
            this.ckbSettingSubtract2.Text = "Sub_2";
            this.ckbSettingSubtract2.UseVisualStyleBackColor = true;
            // 
            // ckbSettingSubtract1
            // 
            this.ckbSettingSubtract1.AutoSize = true;
            this.ckbSettingSubtract1.Location = new System.Drawing.Point(186, 5);
            this.ckbSettingSubtract1.Name = "ckbSettingSubtract1";
            this.ckbSettingSubtract1.Size = new System.Drawing.Size(53, 16);
            this.ckbSettingSubtract1.TabIndex = 1;
            this.ckbSettingSubtract1.Text = "Sub_1";
            this.ckbSettingSubtract1.UseVisualStyleBackColor = true;
            // 
            // ckbSettingAveraging
            // 
            this.ckbSettingAveraging.AutoSize = true;
            this.ckbSettingAveraging.Location = new System.Drawing.Point(100, 5);
            this.ckbSettingAveraging.Name = "ckbSettingAveraging";
            this.ckbSettingAveraging.Size = new System.Drawing.Size(44, 16);
            this.ckbSettingAveraging.TabIndex = 0;
            this.ckbSettingAveraging.Text = "Ave";
            this.ckbSettingAveraging.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 149);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "-";
            // 
            // pnlDelSysStart
            // 
            this.pnlDelSysStart.Controls.Add(this.label7);
            this.pnlDelSysStart.Controls.Add(this.ntbDelSys);
            this.pnlDelSysStart.Location = new System.Drawing.Point(36, 103);
            this.pnlDelSysStart.Name = "pnlDelSysStart";
            this.pnlDelSysStart.Size = new System.Drawing.Size(468, 30);
            this.pnlDelSysStart.TabIndex = 54;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(60, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "days before.";
            // 
            // ntbDelSys
            // 
            this.ntbDelSys.Location = new System.Drawing.Point(4, 4);
            this.ntbDelSys.Name = "ntbDelSys";
            this.ntbDelSys.Size = new System.Drawing.Size(50, 19);
            this.ntbDelSys.TabIndex = 0;
            this.ntbDelSys.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ckbPrevSetting
            // 
            this.ckbPrevSetting.AutoSize = true;
            this.ckbPrevSetting.Location = new System.Drawing.Point(24, 148);
            this.ckbPrevSetting.Name = "ckbPrevSetting";
            this.ckbPrevSetting.Size = new System.Drawing.Size(203, 16);
            this.ckbPrevSetting.TabIndex = 1;
            this.ckbPrevSetting.Text = "Save the settings for the last time.";
            this.ckbPrevSetting.UseVisualStyleBackColor = true;
            // 
            // lblDelSysStart
            // 
            this.lblDelSysStart.AutoSize = true;
            this.lblDelSysStart.Location = new System.Drawing.Point(11, 87);
            this.lblDelSysStart.Name = "lblDelSysStart";
            this.lblDelSysStart.Size = new System.Drawing.Size(11, 12);
            this.lblDelSysStart.TabIndex = 53;
            this.lblDelSysStart.Text = "-";
            // 
            // ckbDelSysStart
            // 
            this.ckbDelSysStart.AutoSize = true;
            this.ckbDelSysStart.Location = new System.Drawing.Point(24, 86);
            this.ckbDelSysStart.Name = "ckbDelSysStart";
            this.ckbDelSysStart.Size = new System.Drawing.Size(216, 16);
            this.ckbDelSysStart.TabIndex = 52;
            this.ckbDelSysStart.Text = "Remove the previous files on startup.";
            this.ckbDelSysStart.UseVisualStyleBackColor = true;
            // 
            // lblSysLog
            // 
            this.lblSysLog.AutoSize = true;
            this.lblSysLog.Location = new System.Drawing.Point(23, 61);
            this.lblSysLog.Name = "lblSysLog";
            this.lblSysLog.Size = new System.Drawing.Size(31, 12);
            this.lblSysLog.TabIndex = 51;
            this.lblSysLog.Text = "[xxx]";
            // 
            // pnlSysLog
            // 
            this.pnlSysLog.Controls.Add(this.btnSysLogBrowse);
            this.pnlSysLog.Controls.Add(this.txtSysLogFolder);
            this.pnlSysLog.Location = new System.Drawing.Point(12, 30);
            this.pnlSysLog.Name = "pnlSysLog";
            this.pnlSysLog.Size = new System.Drawing.Size(497, 29);
            this.pnlSysLog.TabIndex = 1;
            // 
            // btnSysLogBrowse
            // 
            this.btnSysLogBrowse.Image = global::SAngler.Properties.Resources.ico_folder01;
            this.btnSysLogBrowse.Location = new System.Drawing.Point(458, 3);
            this.btnSysLogBrowse.Name = "btnSysLogBrowse";
            this.btnSysLogBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnSysLogBrowse.TabIndex = 2;
            this.btnSysLogBrowse.UseVisualStyleBackColor = true;
            // 
            // txtSysLogFolder
            // 
            this.txtSysLogFolder.AllowDrop = true;
            this.txtSysLogFolder.BackColor = System.Drawing.SystemColors.Window;
            this.txtSysLogFolder.Location = new System.Drawing.Point(7, 5);
            this.txtSysLogFolder.Name = "txtSysLogFolder";
            this.txtSysLogFolder.Size = new System.Drawing.Size(449, 19);
            this.txtSysLogFolder.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(248, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "- Save the system log in the following location.";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(926, 481);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(1007, 481);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(11, 58);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(11, 12);
            this.label14.TabIndex = 7;
            this.label14.Text = "-";
            // 
            // chkAutorunProcessLog
            // 
            this.chkAutorunProcessLog.AutoSize = true;
            this.chkAutorunProcessLog.Location = new System.Drawing.Point(24, 57);
            this.chkAutorunProcessLog.Name = "chkAutorunProcessLog";
            this.chkAutorunProcessLog.Size = new System.Drawing.Size(252, 16);
            this.chkAutorunProcessLog.TabIndex = 6;
            this.chkAutorunProcessLog.Text = "Output logs for each process during autorun.";
            this.chkAutorunProcessLog.UseVisualStyleBackColor = true;
            // 
            // fmConf
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1087, 511);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.grpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "fmConf";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.grpMain.ResumeLayout(false);
            this.grpMask.ResumeLayout(false);
            this.grpMask.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbMaskEditMinScale)).EndInit();
            this.grpAveraging.ResumeLayout(false);
            this.grpAveraging.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbAutoCycle)).EndInit();
            this.grpSystem.ResumeLayout(false);
            this.grpSystem.PerformLayout();
            this.pnlManualThread.ResumeLayout(false);
            this.pnlManualThread.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbThreadNum)).EndInit();
            this.grpCpuInfo.ResumeLayout(false);
            this.grpCpuInfo.PerformLayout();
            this.grpCpu.ResumeLayout(false);
            this.grpCpu.PerformLayout();
            this.pnlPrevSetting.ResumeLayout(false);
            this.pnlPrevSetting.PerformLayout();
            this.pnlDelSysStart.ResumeLayout(false);
            this.pnlDelSysStart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbDelSys)).EndInit();
            this.pnlSysLog.ResumeLayout(false);
            this.pnlSysLog.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox grpMain;
        private System.Windows.Forms.GroupBox grpAveraging;
        private System.Windows.Forms.CheckBox ckbPrevSetting;
        private System.Windows.Forms.GroupBox grpSystem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel pnlSysLog;
        private System.Windows.Forms.Button btnSysLogBrowse;
        private System.Windows.Forms.TextBox txtSysLogFolder;
        private System.Windows.Forms.Label lblSysLog;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.NumericUpDown ntbAutoCycle;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel pnlDelSysStart;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown ntbDelSys;
        private System.Windows.Forms.Label lblDelSysStart;
        private System.Windows.Forms.CheckBox ckbDelSysStart;
        private System.Windows.Forms.ToolTip ttpBtn;
        private System.Windows.Forms.Panel pnlPrevSetting;
        private System.Windows.Forms.CheckBox ckbSettingCommon;
        private System.Windows.Forms.CheckBox ckbSettingAbsGc;
        private System.Windows.Forms.CheckBox ckbSettingAbsW;
        private System.Windows.Forms.CheckBox ckbSettingSubtract3;
        private System.Windows.Forms.CheckBox ckbSettingSubtract2;
        private System.Windows.Forms.CheckBox ckbSettingSubtract1;
        private System.Windows.Forms.CheckBox ckbSettingAveraging;
        private System.Windows.Forms.CheckBox ckbSettingAutorun;
        private System.Windows.Forms.GroupBox grpCpuInfo;
        private System.Windows.Forms.GroupBox grpCpu;
        private System.Windows.Forms.Label lblLogicalProcessor;
        private System.Windows.Forms.Label lblCore;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cmbCpuName;
        private System.Windows.Forms.Label lblCpuHeader;
        private System.Windows.Forms.Label lblPhisicalProcessor;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblParallelMax;
        private System.Windows.Forms.Panel pnlManualThread;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblNotice;
        private System.Windows.Forms.NumericUpDown ntbThreadNum;
        private System.Windows.Forms.CheckBox ckbManualThread;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox ckbMultiThread;
        private System.Windows.Forms.GroupBox grpMask;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown ntbMaskEditMinScale;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.CheckBox chkAutorunProcessLog;
    }
}
