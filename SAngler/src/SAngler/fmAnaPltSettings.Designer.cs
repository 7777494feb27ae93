namespace SAngler
{
    partial class fmAnaPltSettings
    {
        /// <summary>
        /// 必要なデザイナー変数です。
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmAnaPltSettings));
            this.pnlRange = new System.Windows.Forms.Panel();
            this.grpRange = new System.Windows.Forms.GroupBox();
            this.grpRngPltRange = new System.Windows.Forms.GroupBox();
            this.btnRngReset = new System.Windows.Forms.Button();
            this.ntbRngLtY = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.ntbRngStY = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.ntbRngLtX = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.ntbRngStX = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.grpRngPltType = new System.Windows.Forms.GroupBox();
            this.ckbRngPltDot = new System.Windows.Forms.CheckBox();
            this.ckbRngPltLine = new System.Windows.Forms.CheckBox();
            this.pnlCapture = new System.Windows.Forms.Panel();
            this.grpCapture = new System.Windows.Forms.GroupBox();
            this.ckbCapScale = new System.Windows.Forms.CheckBox();
            this.ntbCapImgHeight = new System.Windows.Forms.NumericUpDown();
            this.ntbCapImgWidth = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.pctPltImg = new System.Windows.Forms.PictureBox();
            this.pnlCapInfo = new System.Windows.Forms.Panel();
            this.cmbCapInfoSpace = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ckbCapInfo = new System.Windows.Forms.CheckBox();
            this.pnlOutput = new System.Windows.Forms.Panel();
            this.grpOutput = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtOutputCollect = new System.Windows.Forms.TextBox();
            this.ckbOutputIndiv = new System.Windows.Forms.CheckBox();
            this.ckbOutputCollect = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlOutBrowse = new System.Windows.Forms.Panel();
            this.btnOutputBrowse = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.pnlScale = new System.Windows.Forms.Panel();
            this.grpScale = new System.Windows.Forms.GroupBox();
            this.grpSclRange = new System.Windows.Forms.GroupBox();
            this.lblSclRangeLt = new System.Windows.Forms.Label();
            this.lblSclRangeSt = new System.Windows.Forms.Label();
            this.btnSclReset = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.ntbSclRangeLt = new System.Windows.Forms.NumericUpDown();
            this.ntbSclRangeSt = new System.Windows.Forms.NumericUpDown();
            this.lblSclAxisX = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.rdbSclRange = new System.Windows.Forms.RadioButton();
            this.rdbSclPeak = new System.Windows.Forms.RadioButton();
            this.btnEntry = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.ttpBtn = new System.Windows.Forms.ToolTip(this.components);
            this.pnlRange.SuspendLayout();
            this.grpRange.SuspendLayout();
            this.grpRngPltRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngLtY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngStY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngLtX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngStX)).BeginInit();
            this.grpRngPltType.SuspendLayout();
            this.pnlCapture.SuspendLayout();
            this.grpCapture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbCapImgHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbCapImgWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPltImg)).BeginInit();
            this.pnlCapInfo.SuspendLayout();
            this.pnlOutput.SuspendLayout();
            this.grpOutput.SuspendLayout();
            this.pnlOutBrowse.SuspendLayout();
            this.pnlScale.SuspendLayout();
            this.grpScale.SuspendLayout();
            this.grpSclRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbSclRangeLt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbSclRangeSt)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlRange
            // 
            this.pnlRange.Controls.Add(this.grpRange);
            this.pnlRange.Location = new System.Drawing.Point(506, 282);
            this.pnlRange.Name = "pnlRange";
            this.pnlRange.Size = new System.Drawing.Size(300, 165);
            this.pnlRange.TabIndex = 3;
            // 
            // grpRange
            // 
            this.grpRange.Controls.Add(this.grpRngPltRange);
            this.grpRange.Controls.Add(this.grpRngPltType);
            this.grpRange.Location = new System.Drawing.Point(3, 3);
            this.grpRange.Name = "grpRange";
            this.grpRange.Size = new System.Drawing.Size(285, 155);
            this.grpRange.TabIndex = 3;
            this.grpRange.TabStop = false;
            // 
            // grpRngPltRange
            // 
            this.grpRngPltRange.Controls.Add(this.btnRngReset);
            this.grpRngPltRange.Controls.Add(this.ntbRngLtY);
            this.grpRngPltRange.Controls.Add(this.label3);
            this.grpRngPltRange.Controls.Add(this.ntbRngStY);
            this.grpRngPltRange.Controls.Add(this.label4);
            this.grpRngPltRange.Controls.Add(this.ntbRngLtX);
            this.grpRngPltRange.Controls.Add(this.label2);
            this.grpRngPltRange.Controls.Add(this.ntbRngStX);
            this.grpRngPltRange.Controls.Add(this.label1);
            this.grpRngPltRange.Location = new System.Drawing.Point(7, 59);
            this.grpRngPltRange.Name = "grpRngPltRange";
            this.grpRngPltRange.Size = new System.Drawing.Size(270, 90);
            this.grpRngPltRange.TabIndex = 12;
            this.grpRngPltRange.TabStop = false;
            this.grpRngPltRange.Text = "Range";
            // 
            // btnRngReset
            // 
            this.btnRngReset.Location = new System.Drawing.Point(202, 59);
            this.btnRngReset.Name = "btnRngReset";
            this.btnRngReset.Size = new System.Drawing.Size(55, 23);
            this.btnRngReset.TabIndex = 17;
            this.btnRngReset.Text = "Reset";
            this.btnRngReset.UseVisualStyleBackColor = true;
            // 
            // ntbRngLtY
            // 
            this.ntbRngLtY.Location = new System.Drawing.Point(156, 36);
            this.ntbRngLtY.Name = "ntbRngLtY";
            this.ntbRngLtY.Size = new System.Drawing.Size(100, 19);
            this.ntbRngLtY.TabIndex = 16;
            this.ntbRngLtY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(139, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 15;
            this.label3.Text = "-";
            // 
            // ntbRngStY
            // 
            this.ntbRngStY.Location = new System.Drawing.Point(32, 36);
            this.ntbRngStY.Name = "ntbRngStY";
            this.ntbRngStY.Size = new System.Drawing.Size(100, 19);
            this.ntbRngStY.TabIndex = 14;
            this.ntbRngStY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "Y:";
            // 
            // ntbRngLtX
            // 
            this.ntbRngLtX.Location = new System.Drawing.Point(156, 16);
            this.ntbRngLtX.Name = "ntbRngLtX";
            this.ntbRngLtX.Size = new System.Drawing.Size(100, 19);
            this.ntbRngLtX.TabIndex = 12;
            this.ntbRngLtX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(139, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "-";
            // 
            // ntbRngStX
            // 
            this.ntbRngStX.Location = new System.Drawing.Point(32, 16);
            this.ntbRngStX.Name = "ntbRngStX";
            this.ntbRngStX.Size = new System.Drawing.Size(100, 19);
            this.ntbRngStX.TabIndex = 10;
            this.ntbRngStX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "X:";
            // 
            // grpRngPltType
            // 
            this.grpRngPltType.Controls.Add(this.ckbRngPltDot);
            this.grpRngPltType.Controls.Add(this.ckbRngPltLine);
            this.grpRngPltType.Location = new System.Drawing.Point(7, 13);
            this.grpRngPltType.Name = "grpRngPltType";
            this.grpRngPltType.Size = new System.Drawing.Size(270, 40);
            this.grpRngPltType.TabIndex = 11;
            this.grpRngPltType.TabStop = false;
            this.grpRngPltType.Text = "Plot type";
            // 
            // ckbRngPltDot
            // 
            this.ckbRngPltDot.AutoSize = true;
            this.ckbRngPltDot.Location = new System.Drawing.Point(146, 15);
            this.ckbRngPltDot.Name = "ckbRngPltDot";
            this.ckbRngPltDot.Size = new System.Drawing.Size(59, 16);
            this.ckbRngPltDot.TabIndex = 14;
            this.ckbRngPltDot.Text = "Marker";
            this.ckbRngPltDot.UseVisualStyleBackColor = true;
            // 
            // ckbRngPltLine
            // 
            this.ckbRngPltLine.AutoSize = true;
            this.ckbRngPltLine.Location = new System.Drawing.Point(9, 15);
            this.ckbRngPltLine.Name = "ckbRngPltLine";
            this.ckbRngPltLine.Size = new System.Drawing.Size(45, 16);
            this.ckbRngPltLine.TabIndex = 13;
            this.ckbRngPltLine.Text = "Line";
            this.ckbRngPltLine.UseVisualStyleBackColor = true;
            // 
            // pnlCapture
            // 
            this.pnlCapture.Controls.Add(this.grpCapture);
            this.pnlCapture.Location = new System.Drawing.Point(27, 243);
            this.pnlCapture.Name = "pnlCapture";
            this.pnlCapture.Size = new System.Drawing.Size(330, 190);
            this.pnlCapture.TabIndex = 4;
            // 
            // grpCapture
            // 
            this.grpCapture.Controls.Add(this.ckbCapScale);
            this.grpCapture.Controls.Add(this.ntbCapImgHeight);
            this.grpCapture.Controls.Add(this.ntbCapImgWidth);
            this.grpCapture.Controls.Add(this.label7);
            this.grpCapture.Controls.Add(this.label5);
            this.grpCapture.Controls.Add(this.pctPltImg);
            this.grpCapture.Controls.Add(this.pnlCapInfo);
            this.grpCapture.Controls.Add(this.ckbCapInfo);
            this.grpCapture.Location = new System.Drawing.Point(3, 3);
            this.grpCapture.Name = "grpCapture";
            this.grpCapture.Size = new System.Drawing.Size(318, 178);
            this.grpCapture.TabIndex = 0;
            this.grpCapture.TabStop = false;
            // 
            // ckbCapScale
            // 
            this.ckbCapScale.AutoSize = true;
            this.ckbCapScale.Location = new System.Drawing.Point(141, 75);
            this.ckbCapScale.Name = "ckbCapScale";
            this.ckbCapScale.Size = new System.Drawing.Size(98, 16);
            this.ckbCapScale.TabIndex = 11;
            this.ckbCapScale.Text = "Fixed the rate.";
            this.ckbCapScale.UseVisualStyleBackColor = true;
            // 
            // ntbCapImgHeight
            // 
            this.ntbCapImgHeight.Location = new System.Drawing.Point(140, 132);
            this.ntbCapImgHeight.Name = "ntbCapImgHeight";
            this.ntbCapImgHeight.Size = new System.Drawing.Size(75, 19);
            this.ntbCapImgHeight.TabIndex = 10;
            this.ntbCapImgHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ntbCapImgWidth
            // 
            this.ntbCapImgWidth.Location = new System.Drawing.Point(51, 72);
            this.ntbCapImgWidth.Name = "ntbCapImgWidth";
            this.ntbCapImgWidth.Size = new System.Drawing.Size(75, 19);
            this.ntbCapImgWidth.TabIndex = 9;
            this.ntbCapImgWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(140, 117);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "Height:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 75);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "Width:";
            // 
            // pctPltImg
            // 
            this.pctPltImg.Image = ((System.Drawing.Image)(resources.GetObject("pctPltImg.Image")));
            this.pctPltImg.Location = new System.Drawing.Point(9, 94);
            this.pctPltImg.Name = "pctPltImg";
            this.pctPltImg.Size = new System.Drawing.Size(125, 75);
            this.pctPltImg.TabIndex = 6;
            this.pctPltImg.TabStop = false;
            // 
            // pnlCapInfo
            // 
            this.pnlCapInfo.Controls.Add(this.cmbCapInfoSpace);
            this.pnlCapInfo.Controls.Add(this.label6);
            this.pnlCapInfo.Location = new System.Drawing.Point(22, 32);
            this.pnlCapInfo.Name = "pnlCapInfo";
            this.pnlCapInfo.Size = new System.Drawing.Size(278, 27);
            this.pnlCapInfo.TabIndex = 5;
            // 
            // cmbCapInfoSpace
            // 
            this.cmbCapInfoSpace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCapInfoSpace.FormattingEnabled = true;
            this.cmbCapInfoSpace.Location = new System.Drawing.Point(123, 3);
            this.cmbCapInfoSpace.Name = "cmbCapInfoSpace";
            this.cmbCapInfoSpace.Size = new System.Drawing.Size(106, 20);
            this.cmbCapInfoSpace.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(98, 12);
            this.label6.TabIndex = 4;
            this.label6.Text = "Information space:";
            // 
            // ckbCapInfo
            // 
            this.ckbCapInfo.AutoSize = true;
            this.ckbCapInfo.Location = new System.Drawing.Point(9, 15);
            this.ckbCapInfo.Name = "ckbCapInfo";
            this.ckbCapInfo.Size = new System.Drawing.Size(187, 16);
            this.ckbCapInfo.TabIndex = 4;
            this.ckbCapInfo.Text = "Output the information together.";
            this.ckbCapInfo.UseVisualStyleBackColor = true;
            // 
            // pnlOutput
            // 
            this.pnlOutput.Controls.Add(this.grpOutput);
            this.pnlOutput.Location = new System.Drawing.Point(10, 12);
            this.pnlOutput.Name = "pnlOutput";
            this.pnlOutput.Size = new System.Drawing.Size(440, 136);
            this.pnlOutput.TabIndex = 58;
            // 
            // grpOutput
            // 
            this.grpOutput.Controls.Add(this.label9);
            this.grpOutput.Controls.Add(this.txtOutputCollect);
            this.grpOutput.Controls.Add(this.ckbOutputIndiv);
            this.grpOutput.Controls.Add(this.ckbOutputCollect);
            this.grpOutput.Controls.Add(this.label8);
            this.grpOutput.Controls.Add(this.pnlOutBrowse);
            this.grpOutput.Location = new System.Drawing.Point(3, 3);
            this.grpOutput.Name = "grpOutput";
            this.grpOutput.Size = new System.Drawing.Size(428, 125);
            this.grpOutput.TabIndex = 0;
            this.grpOutput.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(28, 103);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(61, 12);
            this.label9.TabIndex = 56;
            this.label9.Text = "Output file:";
            // 
            // txtOutputCollect
            // 
            this.txtOutputCollect.Location = new System.Drawing.Point(94, 100);
            this.txtOutputCollect.Name = "txtOutputCollect";
            this.txtOutputCollect.Size = new System.Drawing.Size(250, 19);
            this.txtOutputCollect.TabIndex = 55;
            // 
            // ckbOutputIndiv
            // 
            this.ckbOutputIndiv.AutoSize = true;
            this.ckbOutputIndiv.Location = new System.Drawing.Point(10, 63);
            this.ckbOutputIndiv.Name = "ckbOutputIndiv";
            this.ckbOutputIndiv.Size = new System.Drawing.Size(92, 16);
            this.ckbOutputIndiv.TabIndex = 54;
            this.ckbOutputIndiv.Text = "Individual file";
            this.ckbOutputIndiv.UseVisualStyleBackColor = true;
            // 
            // ckbOutputCollect
            // 
            this.ckbOutputCollect.AutoSize = true;
            this.ckbOutputCollect.Location = new System.Drawing.Point(10, 83);
            this.ckbOutputCollect.Name = "ckbOutputCollect";
            this.ckbOutputCollect.Size = new System.Drawing.Size(64, 16);
            this.ckbOutputCollect.TabIndex = 53;
            this.ckbOutputCollect.Text = "One file";
            this.ckbOutputCollect.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(303, 12);
            this.label8.TabIndex = 52;
            this.label8.Text = "Output the data that is selected in the following locations.";
            // 
            // pnlOutBrowse
            // 
            this.pnlOutBrowse.Controls.Add(this.btnOutputBrowse);
            this.pnlOutBrowse.Controls.Add(this.txtOutput);
            this.pnlOutBrowse.Location = new System.Drawing.Point(8, 32);
            this.pnlOutBrowse.Name = "pnlOutBrowse";
            this.pnlOutBrowse.Size = new System.Drawing.Size(416, 25);
            this.pnlOutBrowse.TabIndex = 51;
            // 
            // btnOutputBrowse
            // 
            this.btnOutputBrowse.Image = global::SAngler.Properties.Resources.ico_folder01;
            this.btnOutputBrowse.Location = new System.Drawing.Point(375, 1);
            this.btnOutputBrowse.Name = "btnOutputBrowse";
            this.btnOutputBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnOutputBrowse.TabIndex = 2;
            this.btnOutputBrowse.UseVisualStyleBackColor = true;
            // 
            // txtOutput
            // 
            this.txtOutput.AllowDrop = true;
            this.txtOutput.BackColor = System.Drawing.SystemColors.Window;
            this.txtOutput.Location = new System.Drawing.Point(3, 3);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(370, 19);
            this.txtOutput.TabIndex = 1;
            this.txtOutput.TabStop = false;
            // 
            // pnlScale
            // 
            this.pnlScale.Controls.Add(this.grpScale);
            this.pnlScale.Location = new System.Drawing.Point(542, 9);
            this.pnlScale.Name = "pnlScale";
            this.pnlScale.Size = new System.Drawing.Size(400, 165);
            this.pnlScale.TabIndex = 59;
            // 
            // grpScale
            // 
            this.grpScale.Controls.Add(this.grpSclRange);
            this.grpScale.Controls.Add(this.rdbSclRange);
            this.grpScale.Controls.Add(this.rdbSclPeak);
            this.grpScale.Location = new System.Drawing.Point(3, 3);
            this.grpScale.Name = "grpScale";
            this.grpScale.Size = new System.Drawing.Size(388, 154);
            this.grpScale.TabIndex = 0;
            this.grpScale.TabStop = false;
            // 
            // grpSclRange
            // 
            this.grpSclRange.Controls.Add(this.lblSclRangeLt);
            this.grpSclRange.Controls.Add(this.lblSclRangeSt);
            this.grpSclRange.Controls.Add(this.btnSclReset);
            this.grpSclRange.Controls.Add(this.label11);
            this.grpSclRange.Controls.Add(this.ntbSclRangeLt);
            this.grpSclRange.Controls.Add(this.ntbSclRangeSt);
            this.grpSclRange.Controls.Add(this.lblSclAxisX);
            this.grpSclRange.Controls.Add(this.label10);
            this.grpSclRange.Location = new System.Drawing.Point(19, 55);
            this.grpSclRange.Name = "grpSclRange";
            this.grpSclRange.Size = new System.Drawing.Size(359, 90);
            this.grpSclRange.TabIndex = 13;
            this.grpSclRange.TabStop = false;
            this.grpSclRange.Text = "Range";
            // 
            // lblSclRangeLt
            // 
            this.lblSclRangeLt.AutoSize = true;
            this.lblSclRangeLt.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSclRangeLt.Location = new System.Drawing.Point(162, 75);
            this.lblSclRangeLt.Name = "lblSclRangeLt";
            this.lblSclRangeLt.Size = new System.Drawing.Size(41, 12);
            this.lblSclRangeLt.TabIndex = 25;
            this.lblSclRangeLt.Text = "label12";
            // 
            // lblSclRangeSt
            // 
            this.lblSclRangeSt.AutoSize = true;
            this.lblSclRangeSt.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblSclRangeSt.Location = new System.Drawing.Point(13, 75);
            this.lblSclRangeSt.Name = "lblSclRangeSt";
            this.lblSclRangeSt.Size = new System.Drawing.Size(41, 12);
            this.lblSclRangeSt.TabIndex = 24;
            this.lblSclRangeSt.Text = "label12";
            // 
            // btnSclReset
            // 
            this.btnSclReset.Location = new System.Drawing.Point(296, 51);
            this.btnSclReset.Name = "btnSclReset";
            this.btnSclReset.Size = new System.Drawing.Size(55, 23);
            this.btnSclReset.TabIndex = 23;
            this.btnSclReset.Text = "Reset";
            this.btnSclReset.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(131, 58);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(11, 12);
            this.label11.TabIndex = 22;
            this.label11.Text = "-";
            // 
            // ntbSclRangeLt
            // 
            this.ntbSclRangeLt.Location = new System.Drawing.Point(162, 55);
            this.ntbSclRangeLt.Name = "ntbSclRangeLt";
            this.ntbSclRangeLt.Size = new System.Drawing.Size(100, 19);
            this.ntbSclRangeLt.TabIndex = 21;
            this.ntbSclRangeLt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ntbSclRangeSt
            // 
            this.ntbSclRangeSt.Location = new System.Drawing.Point(12, 55);
            this.ntbSclRangeSt.Name = "ntbSclRangeSt";
            this.ntbSclRangeSt.Size = new System.Drawing.Size(100, 19);
            this.ntbSclRangeSt.TabIndex = 20;
            this.ntbSclRangeSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblSclAxisX
            // 
            this.lblSclAxisX.AutoSize = true;
            this.lblSclAxisX.Location = new System.Drawing.Point(12, 40);
            this.lblSclAxisX.Name = "lblSclAxisX";
            this.lblSclAxisX.Size = new System.Drawing.Size(41, 12);
            this.lblSclAxisX.TabIndex = 19;
            this.lblSclAxisX.Text = "label11";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 15);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(292, 12);
            this.label10.TabIndex = 18;
            this.label10.Text = "* If you want to fit a point, please input the same value.";
            // 
            // rdbSclRange
            // 
            this.rdbSclRange.AutoSize = true;
            this.rdbSclRange.Location = new System.Drawing.Point(9, 37);
            this.rdbSclRange.Name = "rdbSclRange";
            this.rdbSclRange.Size = new System.Drawing.Size(282, 16);
            this.rdbSclRange.TabIndex = 12;
            this.rdbSclRange.TabStop = true;
            this.rdbSclRange.Text = "Normalization by the values in the specified range.";
            this.rdbSclRange.UseVisualStyleBackColor = true;
            // 
            // rdbSclPeak
            // 
            this.rdbSclPeak.AutoSize = true;
            this.rdbSclPeak.Location = new System.Drawing.Point(9, 15);
            this.rdbSclPeak.Name = "rdbSclPeak";
            this.rdbSclPeak.Size = new System.Drawing.Size(306, 16);
            this.rdbSclPeak.TabIndex = 11;
            this.rdbSclPeak.TabStop = true;
            this.rdbSclPeak.Text = "Normalization by the peak value in the displayed range.";
            this.rdbSclPeak.UseVisualStyleBackColor = true;
            // 
            // btnEntry
            // 
            this.btnEntry.Location = new System.Drawing.Point(13, 181);
            this.btnEntry.Name = "btnEntry";
            this.btnEntry.Size = new System.Drawing.Size(75, 23);
            this.btnEntry.TabIndex = 60;
            this.btnEntry.Text = "Save";
            this.btnEntry.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(362, 181);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 61;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // fmAnaPltSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1145, 519);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnEntry);
            this.Controls.Add(this.pnlScale);
            this.Controls.Add(this.pnlOutput);
            this.Controls.Add(this.pnlCapture);
            this.Controls.Add(this.pnlRange);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmAnaPltSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlRange.ResumeLayout(false);
            this.grpRange.ResumeLayout(false);
            this.grpRngPltRange.ResumeLayout(false);
            this.grpRngPltRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngLtY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngStY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngLtX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngStX)).EndInit();
            this.grpRngPltType.ResumeLayout(false);
            this.grpRngPltType.PerformLayout();
            this.pnlCapture.ResumeLayout(false);
            this.grpCapture.ResumeLayout(false);
            this.grpCapture.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbCapImgHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbCapImgWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPltImg)).EndInit();
            this.pnlCapInfo.ResumeLayout(false);
            this.pnlCapInfo.PerformLayout();
            this.pnlOutput.ResumeLayout(false);
            this.grpOutput.ResumeLayout(false);
            this.grpOutput.PerformLayout();
            this.pnlOutBrowse.ResumeLayout(false);
            this.pnlOutBrowse.PerformLayout();
            this.pnlScale.ResumeLayout(false);
            this.grpScale.ResumeLayout(false);
            this.grpScale.PerformLayout();
            this.grpSclRange.ResumeLayout(false);
            this.grpSclRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbSclRangeLt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbSclRangeSt)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlRange;
        private System.Windows.Forms.GroupBox grpRange;
        private System.Windows.Forms.Panel pnlCapture;
        private System.Windows.Forms.GroupBox grpCapture;
        private System.Windows.Forms.CheckBox ckbCapScale;
        private System.Windows.Forms.NumericUpDown ntbCapImgHeight;
        private System.Windows.Forms.NumericUpDown ntbCapImgWidth;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pctPltImg;
        private System.Windows.Forms.Panel pnlCapInfo;
        private System.Windows.Forms.ComboBox cmbCapInfoSpace;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox ckbCapInfo;
        private System.Windows.Forms.Panel pnlOutput;
        private System.Windows.Forms.GroupBox grpOutput;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtOutputCollect;
        private System.Windows.Forms.CheckBox ckbOutputIndiv;
        private System.Windows.Forms.CheckBox ckbOutputCollect;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlOutBrowse;
        private System.Windows.Forms.Button btnOutputBrowse;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Panel pnlScale;
        private System.Windows.Forms.GroupBox grpScale;
        private System.Windows.Forms.Button btnEntry;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ToolTip ttpBtn;
        private System.Windows.Forms.GroupBox grpRngPltRange;
        private System.Windows.Forms.Button btnRngReset;
        private System.Windows.Forms.NumericUpDown ntbRngLtY;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown ntbRngStY;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown ntbRngLtX;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown ntbRngStX;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpRngPltType;
        private System.Windows.Forms.RadioButton rdbSclRange;
        private System.Windows.Forms.RadioButton rdbSclPeak;
        private System.Windows.Forms.GroupBox grpSclRange;
        private System.Windows.Forms.Label lblSclRangeLt;
        private System.Windows.Forms.Label lblSclRangeSt;
        private System.Windows.Forms.Button btnSclReset;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown ntbSclRangeLt;
        private System.Windows.Forms.NumericUpDown ntbSclRangeSt;
        private System.Windows.Forms.Label lblSclAxisX;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox ckbRngPltDot;
        private System.Windows.Forms.CheckBox ckbRngPltLine;
    }
}
