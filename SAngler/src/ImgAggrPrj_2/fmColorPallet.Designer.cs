using ImgAggrPrj_2.Properties;
namespace ImgAggrPrj_2
{
    partial class fmColorPallet
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmColorPallet));
			this.dgColorTable = new System.Windows.Forms.DataGridView();
			this.clId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clClrId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clColor = new System.Windows.Forms.DataGridViewImageColumn();
			this.clR = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clG = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clB = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.lblColorId = new System.Windows.Forms.Label();
			this.grpColorEdit = new System.Windows.Forms.GroupBox();
			this.pbxColor = new System.Windows.Forms.PictureBox();
			this.grpHsv = new System.Windows.Forms.GroupBox();
			this.ntbParamV = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.ntbParamS = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.ntbParamH = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.grpRgb = new System.Windows.Forms.GroupBox();
			this.ntbParamAlpha = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.ntbParamB = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.ntbParamG = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.ntbParamR = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.pbxSV = new System.Windows.Forms.PictureBox();
			this.pbxHue = new System.Windows.Forms.PictureBox();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lblHeadHue = new System.Windows.Forms.Label();
			this.lblMsPosHue = new System.Windows.Forms.Label();
			this.lblMsPosSV = new System.Windows.Forms.Label();
			this.lblHeadSV = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dgColorTable)).BeginInit();
			this.grpColorEdit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbxColor)).BeginInit();
			this.grpHsv.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamV)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamH)).BeginInit();
			this.grpRgb.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamAlpha)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamG)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxSV)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxHue)).BeginInit();
			this.SuspendLayout();
			// 
			// dgColorTable
			// 
			this.dgColorTable.AllowUserToAddRows = false;
			this.dgColorTable.AllowUserToDeleteRows = false;
			this.dgColorTable.AllowUserToResizeRows = false;
			this.dgColorTable.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgColorTable.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			this.dgColorTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgColorTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clId,
            this.clClrId,
            this.clColor,
            this.clR,
            this.clG,
            this.clB});
			this.dgColorTable.GridColor = System.Drawing.SystemColors.Control;
			this.dgColorTable.Location = new System.Drawing.Point(7, 19);
			this.dgColorTable.Name = "dgColorTable";
			this.dgColorTable.ReadOnly = true;
			this.dgColorTable.RowHeadersVisible = false;
			this.dgColorTable.RowTemplate.Height = 21;
			this.dgColorTable.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dgColorTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgColorTable.Size = new System.Drawing.Size(209, 317);
			this.dgColorTable.TabIndex = 0;
			this.dgColorTable.SelectionChanged += new System.EventHandler(this.dgColorTable_SelectionChanged);
			// 
			// clId
			// 
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.clId.DefaultCellStyle = dataGridViewCellStyle1;
			this.clId.HeaderText = "ID";
			this.clId.Name = "clId";
			this.clId.ReadOnly = true;
			this.clId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clId.Width = 40;
			// 
			// clClrId
			// 
			this.clClrId.HeaderText = "ClrId";
			this.clClrId.Name = "clClrId";
			this.clClrId.ReadOnly = true;
			this.clClrId.Visible = false;
			this.clClrId.Width = 20;
			// 
			// clColor
			// 
			this.clColor.HeaderText = "Color";
			this.clColor.Name = "clColor";
			this.clColor.ReadOnly = true;
			this.clColor.Width = 40;
			// 
			// clR
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.clR.DefaultCellStyle = dataGridViewCellStyle2;
			this.clR.HeaderText = "R";
			this.clR.Name = "clR";
			this.clR.ReadOnly = true;
			this.clR.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clR.Width = 35;
			// 
			// clG
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.clG.DefaultCellStyle = dataGridViewCellStyle3;
			this.clG.HeaderText = "G";
			this.clG.Name = "clG";
			this.clG.ReadOnly = true;
			this.clG.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clG.Width = 35;
			// 
			// clB
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.clB.DefaultCellStyle = dataGridViewCellStyle4;
			this.clB.HeaderText = "B";
			this.clB.Name = "clB";
			this.clB.ReadOnly = true;
			this.clB.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.clB.Width = 35;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(63, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "Color table:";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(462, 341);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(537, 341);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 347);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(18, 12);
			this.label2.TabIndex = 4;
			this.label2.Text = "ID:";
			// 
			// lblColorId
			// 
			this.lblColorId.AutoSize = true;
			this.lblColorId.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblColorId.Location = new System.Drawing.Point(31, 344);
			this.lblColorId.Name = "lblColorId";
			this.lblColorId.Size = new System.Drawing.Size(49, 15);
			this.lblColorId.TabIndex = 5;
			this.lblColorId.Text = "label3";
			// 
			// grpColorEdit
			// 
			this.grpColorEdit.Controls.Add(this.pbxColor);
			this.grpColorEdit.Controls.Add(this.grpHsv);
			this.grpColorEdit.Controls.Add(this.grpRgb);
			this.grpColorEdit.Controls.Add(this.pbxSV);
			this.grpColorEdit.Controls.Add(this.pbxHue);
			this.grpColorEdit.Controls.Add(this.btnEdit);
			this.grpColorEdit.Controls.Add(this.btnAdd);
			this.grpColorEdit.Location = new System.Drawing.Point(226, 13);
			this.grpColorEdit.Name = "grpColorEdit";
			this.grpColorEdit.Size = new System.Drawing.Size(385, 323);
			this.grpColorEdit.TabIndex = 26;
			this.grpColorEdit.TabStop = false;
			// 
			// pbxColor
			// 
			this.pbxColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbxColor.Location = new System.Drawing.Point(277, 259);
			this.pbxColor.Name = "pbxColor";
			this.pbxColor.Size = new System.Drawing.Size(93, 28);
			this.pbxColor.TabIndex = 32;
			this.pbxColor.TabStop = false;
			// 
			// grpHsv
			// 
			this.grpHsv.Controls.Add(this.ntbParamV);
			this.grpHsv.Controls.Add(this.label6);
			this.grpHsv.Controls.Add(this.ntbParamS);
			this.grpHsv.Controls.Add(this.label7);
			this.grpHsv.Controls.Add(this.ntbParamH);
			this.grpHsv.Controls.Add(this.label8);
			this.grpHsv.Location = new System.Drawing.Point(277, 167);
			this.grpHsv.Name = "grpHsv";
			this.grpHsv.Size = new System.Drawing.Size(93, 86);
			this.grpHsv.TabIndex = 31;
			this.grpHsv.TabStop = false;
			this.grpHsv.Text = "HSV";
			// 
			// ntbParamV
			// 
			this.ntbParamV.Location = new System.Drawing.Point(39, 59);
			this.ntbParamV.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamV.Name = "ntbParamV";
			this.ntbParamV.Size = new System.Drawing.Size(40, 19);
			this.ntbParamV.TabIndex = 27;
			this.ntbParamV.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ntbParamV.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamV.Enter += new System.EventHandler(this.control_Enter);
			this.ntbParamV.Leave += new System.EventHandler(this.ntbHSV_Leave);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(23, 62);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(13, 12);
			this.label6.TabIndex = 26;
			this.label6.Text = "V";
			// 
			// ntbParamS
			// 
			this.ntbParamS.Location = new System.Drawing.Point(39, 36);
			this.ntbParamS.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamS.Name = "ntbParamS";
			this.ntbParamS.Size = new System.Drawing.Size(40, 19);
			this.ntbParamS.TabIndex = 25;
			this.ntbParamS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ntbParamS.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamS.Enter += new System.EventHandler(this.control_Enter);
			this.ntbParamS.Leave += new System.EventHandler(this.ntbHSV_Leave);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(23, 39);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(12, 12);
			this.label7.TabIndex = 24;
			this.label7.Text = "S";
			// 
			// ntbParamH
			// 
			this.ntbParamH.Location = new System.Drawing.Point(39, 14);
			this.ntbParamH.Maximum = new decimal(new int[] {
            359,
            0,
            0,
            0});
			this.ntbParamH.Name = "ntbParamH";
			this.ntbParamH.Size = new System.Drawing.Size(40, 19);
			this.ntbParamH.TabIndex = 23;
			this.ntbParamH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ntbParamH.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamH.Enter += new System.EventHandler(this.control_Enter);
			this.ntbParamH.Leave += new System.EventHandler(this.ntbHSV_Leave);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(23, 17);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(13, 12);
			this.label8.TabIndex = 22;
			this.label8.Text = "H";
			// 
			// grpRgb
			// 
			this.grpRgb.Controls.Add(this.ntbParamAlpha);
			this.grpRgb.Controls.Add(this.label9);
			this.grpRgb.Controls.Add(this.ntbParamB);
			this.grpRgb.Controls.Add(this.label5);
			this.grpRgb.Controls.Add(this.ntbParamG);
			this.grpRgb.Controls.Add(this.label4);
			this.grpRgb.Controls.Add(this.ntbParamR);
			this.grpRgb.Controls.Add(this.label3);
			this.grpRgb.Location = new System.Drawing.Point(277, 53);
			this.grpRgb.Name = "grpRgb";
			this.grpRgb.Size = new System.Drawing.Size(93, 111);
			this.grpRgb.TabIndex = 30;
			this.grpRgb.TabStop = false;
			this.grpRgb.Text = "RGB";
			// 
			// ntbParamAlpha
			// 
			this.ntbParamAlpha.Location = new System.Drawing.Point(39, 16);
			this.ntbParamAlpha.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamAlpha.Name = "ntbParamAlpha";
			this.ntbParamAlpha.Size = new System.Drawing.Size(40, 19);
			this.ntbParamAlpha.TabIndex = 31;
			this.ntbParamAlpha.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ntbParamAlpha.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamAlpha.Enter += new System.EventHandler(this.control_Enter);
			this.ntbParamAlpha.Leave += new System.EventHandler(this.ntb_Leave);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(22, 18);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(13, 12);
			this.label9.TabIndex = 30;
			this.label9.Text = "A";
			// 
			// ntbParamB
			// 
			this.ntbParamB.Location = new System.Drawing.Point(39, 85);
			this.ntbParamB.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamB.Name = "ntbParamB";
			this.ntbParamB.Size = new System.Drawing.Size(40, 19);
			this.ntbParamB.TabIndex = 29;
			this.ntbParamB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ntbParamB.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamB.Enter += new System.EventHandler(this.control_Enter);
			this.ntbParamB.Leave += new System.EventHandler(this.ntbRGB_Leave);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(23, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(13, 12);
			this.label5.TabIndex = 28;
			this.label5.Text = "B";
			// 
			// ntbParamG
			// 
			this.ntbParamG.Location = new System.Drawing.Point(39, 62);
			this.ntbParamG.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamG.Name = "ntbParamG";
			this.ntbParamG.Size = new System.Drawing.Size(40, 19);
			this.ntbParamG.TabIndex = 27;
			this.ntbParamG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ntbParamG.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamG.Enter += new System.EventHandler(this.control_Enter);
			this.ntbParamG.Leave += new System.EventHandler(this.ntbRGB_Leave);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(23, 65);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(13, 12);
			this.label4.TabIndex = 26;
			this.label4.Text = "G";
			// 
			// ntbParamR
			// 
			this.ntbParamR.Location = new System.Drawing.Point(39, 39);
			this.ntbParamR.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamR.Name = "ntbParamR";
			this.ntbParamR.Size = new System.Drawing.Size(40, 19);
			this.ntbParamR.TabIndex = 25;
			this.ntbParamR.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ntbParamR.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.ntbParamR.Enter += new System.EventHandler(this.control_Enter);
			this.ntbParamR.Leave += new System.EventHandler(this.ntbRGB_Leave);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(23, 42);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(13, 12);
			this.label3.TabIndex = 24;
			this.label3.Text = "R";
			// 
			// pbxSV
			// 
			this.pbxSV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbxSV.Location = new System.Drawing.Point(10, 59);
			this.pbxSV.Name = "pbxSV";
			this.pbxSV.Size = new System.Drawing.Size(256, 256);
			this.pbxSV.TabIndex = 29;
			this.pbxSV.TabStop = false;
			this.pbxSV.MouseCaptureChanged += new System.EventHandler(this.pbxSV_MouseCaptureChanged);
			this.pbxSV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxSV_MouseDown);
			this.pbxSV.MouseEnter += new System.EventHandler(this.pbxSV_MouseEnter);
			this.pbxSV.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbxSV_MouseMove);
			this.pbxSV.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxSV_MouseUp);
			// 
			// pbxHue
			// 
			this.pbxHue.Location = new System.Drawing.Point(10, 16);
			this.pbxHue.Name = "pbxHue";
			this.pbxHue.Size = new System.Drawing.Size(360, 31);
			this.pbxHue.TabIndex = 28;
			this.pbxHue.TabStop = false;
			this.pbxHue.MouseCaptureChanged += new System.EventHandler(this.pbxHue_MouseCaptureChanged);
			this.pbxHue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxHue_MouseDown);
			this.pbxHue.MouseEnter += new System.EventHandler(this.pbxHue_MouseEnter);
			this.pbxHue.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbxHue_MouseMove);
			this.pbxHue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxHue_MouseUp);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(270, 293);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(55, 23);
			this.btnEdit.TabIndex = 27;
			this.btnEdit.Text = "Edit";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(325, 293);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(55, 23);
			this.btnAdd.TabIndex = 26;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lblHeadHue
			// 
			this.lblHeadHue.AutoSize = true;
			this.lblHeadHue.Location = new System.Drawing.Point(206, 353);
			this.lblHeadHue.Name = "lblHeadHue";
			this.lblHeadHue.Size = new System.Drawing.Size(45, 12);
			this.lblHeadHue.TabIndex = 27;
			this.lblHeadHue.Text = "pbxHue:";
			// 
			// lblMsPosHue
			// 
			this.lblMsPosHue.AutoSize = true;
			this.lblMsPosHue.Location = new System.Drawing.Point(257, 353);
			this.lblMsPosHue.Name = "lblMsPosHue";
			this.lblMsPosHue.Size = new System.Drawing.Size(51, 12);
			this.lblMsPosHue.TabIndex = 28;
			this.lblMsPosHue.Text = "[xxx,xxx]";
			// 
			// lblMsPosSV
			// 
			this.lblMsPosSV.AutoSize = true;
			this.lblMsPosSV.Location = new System.Drawing.Point(373, 353);
			this.lblMsPosSV.Name = "lblMsPosSV";
			this.lblMsPosSV.Size = new System.Drawing.Size(55, 12);
			this.lblMsPosSV.TabIndex = 30;
			this.lblMsPosSV.Text = "[xxx, xxx]";
			// 
			// lblHeadSV
			// 
			this.lblHeadSV.AutoSize = true;
			this.lblHeadSV.Location = new System.Drawing.Point(327, 353);
			this.lblHeadSV.Name = "lblHeadSV";
			this.lblHeadSV.Size = new System.Drawing.Size(40, 12);
			this.lblHeadSV.TabIndex = 29;
			this.lblHeadSV.Text = "pbxSV:";
			// 
			// fmColorPallet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(622, 369);
			this.Controls.Add(this.lblMsPosSV);
			this.Controls.Add(this.lblHeadSV);
			this.Controls.Add(this.lblMsPosHue);
			this.Controls.Add(this.lblHeadHue);
			this.Controls.Add(this.grpColorEdit);
			this.Controls.Add(this.lblColorId);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dgColorTable);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "fmColorPallet";
			this.Text = "ColorPallet";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.fmColorPallet_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.dgColorTable)).EndInit();
			this.grpColorEdit.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbxColor)).EndInit();
			this.grpHsv.ResumeLayout(false);
			this.grpHsv.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamV)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamH)).EndInit();
			this.grpRgb.ResumeLayout(false);
			this.grpRgb.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamAlpha)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamG)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ntbParamR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxSV)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxHue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.DataGridView dgColorTable;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblColorId;
		private System.Windows.Forms.GroupBox grpColorEdit;
		private System.Windows.Forms.GroupBox grpHsv;
		private System.Windows.Forms.NumericUpDown ntbParamV;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown ntbParamS;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown ntbParamH;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox grpRgb;
		private System.Windows.Forms.NumericUpDown ntbParamAlpha;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown ntbParamB;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown ntbParamG;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown ntbParamR;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.PictureBox pbxSV;
		private System.Windows.Forms.PictureBox pbxHue;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Label lblHeadHue;
		private System.Windows.Forms.Label lblMsPosHue;
		private System.Windows.Forms.Label lblMsPosSV;
		private System.Windows.Forms.Label lblHeadSV;
		private System.Windows.Forms.PictureBox pbxColor;
		private System.Windows.Forms.DataGridViewTextBoxColumn clId;
		private System.Windows.Forms.DataGridViewTextBoxColumn clClrId;
		private System.Windows.Forms.DataGridViewImageColumn clColor;
		private System.Windows.Forms.DataGridViewTextBoxColumn clR;
		private System.Windows.Forms.DataGridViewTextBoxColumn clG;
		private System.Windows.Forms.DataGridViewTextBoxColumn clB;
	}
}
