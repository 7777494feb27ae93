namespace SAngler
{
    partial class fmAutorunSetting
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定します。</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmAutorunSetting));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grpBase = new System.Windows.Forms.GroupBox();
            this.grpSubtract = new System.Windows.Forms.GroupBox();
            this.pnlBackAir = new System.Windows.Forms.Panel();
            this.lblAirUnit = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlAir = new System.Windows.Forms.Panel();
            this.btnAirBrowse = new System.Windows.Forms.Button();
            this.txtAirFile = new System.Windows.Forms.TextBox();
            this.lblBackUnit = new System.Windows.Forms.Label();
            this.lblNoticeSubtract2 = new System.Windows.Forms.Label();
            this.lblNoticeSubtract1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlBackCell = new System.Windows.Forms.Panel();
            this.lblCellUnit = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlCell = new System.Windows.Forms.Panel();
            this.btnCellBrowse = new System.Windows.Forms.Button();
            this.txtCellFile = new System.Windows.Forms.TextBox();
            this.pnlCategory = new System.Windows.Forms.Panel();
            this.cmbSampleCounter = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCategoryDelete = new System.Windows.Forms.Button();
            this.btnCategoryClear = new System.Windows.Forms.Button();
            this.dgvCategory = new System.Windows.Forms.DataGridView();
            this.dgAbsColCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgAbsColSetBtn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgAbsFileNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgAbsColCounter = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.lblFileNum = new System.Windows.Forms.Label();
            this.lstImageFile = new System.Windows.Forms.ListBox();
            this.lblFileHeader = new System.Windows.Forms.Label();
            this.grpCounter = new System.Windows.Forms.GroupBox();
            this.cmbColI1 = new System.Windows.Forms.ComboBox();
            this.label70 = new System.Windows.Forms.Label();
            this.cmbColI0 = new System.Windows.Forms.ComboBox();
            this.label71 = new System.Windows.Forms.Label();
            this.lblCounterFileNum = new System.Windows.Forms.Label();
            this.btnCounterFile = new System.Windows.Forms.Button();
            this.label68 = new System.Windows.Forms.Label();
            this.cmbFacility = new System.Windows.Forms.ComboBox();
            this.rdbSubtract3 = new System.Windows.Forms.RadioButton();
            this.rdbSubtract1 = new System.Windows.Forms.RadioButton();
            this.lblConversionFactorFlg = new System.Windows.Forms.Label();
            this.pnlOutputPath = new System.Windows.Forms.Panel();
            this.btnOutputPathBrowse = new System.Windows.Forms.Button();
            this.txtOutputPath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlBackground = new System.Windows.Forms.Panel();
            this.btnBackgroundBrowse = new System.Windows.Forms.Button();
            this.txtBackgroundFile = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.ntbConversionFactor = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.ckbUsePointPickViewer = new System.Windows.Forms.CheckBox();
            this.pnlUsePointPickViewer = new System.Windows.Forms.Panel();
            this.ntbPoint = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.lblFileType = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.lblDetectorModel = new System.Windows.Forms.Label();
            this.ckbRefinePrefix = new System.Windows.Forms.CheckBox();
            this.rdbSubtraction = new System.Windows.Forms.RadioButton();
            this.rdbAverage = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSet = new System.Windows.Forms.Button();
            this.ttpBtn = new System.Windows.Forms.ToolTip(this.components);
            this.ttpCounterFile = new System.Windows.Forms.ToolTip(this.components);
            this.dgvImageEiger = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpBase.SuspendLayout();
            this.grpSubtract.SuspendLayout();
            this.pnlBackAir.SuspendLayout();
            this.pnlAir.SuspendLayout();
            this.pnlBackCell.SuspendLayout();
            this.pnlCell.SuspendLayout();
            this.pnlCategory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategory)).BeginInit();
            this.grpCounter.SuspendLayout();
            this.pnlOutputPath.SuspendLayout();
            this.pnlBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbConversionFactor)).BeginInit();
            this.pnlUsePointPickViewer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageEiger)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBase
            // 
            this.grpBase.Controls.Add(this.grpSubtract);
            this.grpBase.Controls.Add(this.ckbUsePointPickViewer);
            this.grpBase.Controls.Add(this.pnlUsePointPickViewer);
            this.grpBase.Controls.Add(this.lblFileType);
            this.grpBase.Controls.Add(this.txtPrefix);
            this.grpBase.Controls.Add(this.lblDetectorModel);
            this.grpBase.Controls.Add(this.ckbRefinePrefix);
            this.grpBase.Controls.Add(this.rdbSubtraction);
            this.grpBase.Controls.Add(this.rdbAverage);
            this.grpBase.Location = new System.Drawing.Point(7, 7);
            this.grpBase.Name = "grpBase";
            this.grpBase.Size = new System.Drawing.Size(587, 605);
            this.grpBase.TabIndex = 0;
            this.grpBase.TabStop = false;
            // 
            // grpSubtract
            // 
            this.grpSubtract.Controls.Add(this.pnlBackAir);
            this.grpSubtract.Controls.Add(this.lblBackUnit);
            this.grpSubtract.Controls.Add(this.lblNoticeSubtract2);
            this.grpSubtract.Controls.Add(this.lblNoticeSubtract1);
            this.grpSubtract.Controls.Add(this.label6);
            this.grpSubtract.Controls.Add(this.pnlBackCell);
            this.grpSubtract.Controls.Add(this.pnlCategory);
            this.grpSubtract.Controls.Add(this.grpCounter);
            this.grpSubtract.Controls.Add(this.rdbSubtract3);
            this.grpSubtract.Controls.Add(this.rdbSubtract1);
            this.grpSubtract.Controls.Add(this.lblConversionFactorFlg);
            this.grpSubtract.Controls.Add(this.pnlOutputPath);
            this.grpSubtract.Controls.Add(this.label3);
            this.grpSubtract.Controls.Add(this.pnlBackground);
            this.grpSubtract.Controls.Add(this.label16);
            this.grpSubtract.Controls.Add(this.ntbConversionFactor);
            this.grpSubtract.Controls.Add(this.label2);
            this.grpSubtract.Location = new System.Drawing.Point(22, 110);
            this.grpSubtract.Name = "grpSubtract";
            this.grpSubtract.Size = new System.Drawing.Size(548, 435);
            this.grpSubtract.TabIndex = 0;
            this.grpSubtract.TabStop = false;
            // 
            // pnlBackAir
            // 
            this.pnlBackAir.Controls.Add(this.lblAirUnit);
            this.pnlBackAir.Controls.Add(this.label8);
            this.pnlBackAir.Controls.Add(this.pnlAir);
            this.pnlBackAir.Location = new System.Drawing.Point(5, 76);
            this.pnlBackAir.Name = "pnlBackAir";
            this.pnlBackAir.Size = new System.Drawing.Size(535, 41);
            this.pnlBackAir.TabIndex = 120;
            // 
            // lblAirUnit
            // 
            this.lblAirUnit.AutoSize = true;
            this.lblAirUnit.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAirUnit.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblAirUnit.Location = new System.Drawing.Point(378, 2);
            this.lblAirUnit.Name = "lblAirUnit";
            this.lblAirUnit.Size = new System.Drawing.Size(35, 12);
            this.lblAirUnit.TabIndex = 113;
            this.lblAirUnit.Text = "label7";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 2);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 12);
            this.label8.TabIndex = 112;
            this.label8.Text = "Air file";
            // 
            // pnlAir
            // 
            this.pnlAir.Controls.Add(this.btnAirBrowse);
            this.pnlAir.Controls.Add(this.txtAirFile);
            this.pnlAir.Location = new System.Drawing.Point(5, 14);
            this.pnlAir.Name = "pnlAir";
            this.pnlAir.Size = new System.Drawing.Size(525, 25);
            this.pnlAir.TabIndex = 111;
            // 
            // btnAirBrowse
            // 
            this.btnAirBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnAirBrowse.Image")));
            this.btnAirBrowse.Location = new System.Drawing.Point(487, 1);
            this.btnAirBrowse.Name = "btnAirBrowse";
            this.btnAirBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnAirBrowse.TabIndex = 2;
            this.btnAirBrowse.UseVisualStyleBackColor = true;
            // 
            // txtAirFile
            // 
            this.txtAirFile.AllowDrop = true;
            this.txtAirFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtAirFile.Location = new System.Drawing.Point(3, 3);
            this.txtAirFile.Name = "txtAirFile";
            this.txtAirFile.Size = new System.Drawing.Size(480, 19);
            this.txtAirFile.TabIndex = 1;
            // 
            // lblBackUnit
            // 
            this.lblBackUnit.AutoSize = true;
            this.lblBackUnit.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblBackUnit.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblBackUnit.Location = new System.Drawing.Point(384, 162);
            this.lblBackUnit.Name = "lblBackUnit";
            this.lblBackUnit.Size = new System.Drawing.Size(64, 12);
            this.lblBackUnit.TabIndex = 119;
            this.lblBackUnit.Text = "lblBackUnit";
            // 
            // lblNoticeSubtract2
            // 
            this.lblNoticeSubtract2.AutoSize = true;
            this.lblNoticeSubtract2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblNoticeSubtract2.ForeColor = System.Drawing.Color.Tomato;
            this.lblNoticeSubtract2.Location = new System.Drawing.Point(296, 31);
            this.lblNoticeSubtract2.Name = "lblNoticeSubtract2";
            this.lblNoticeSubtract2.Size = new System.Drawing.Size(206, 12);
            this.lblNoticeSubtract2.TabIndex = 118;
            this.lblNoticeSubtract2.Text = "[Subtract_3] can not be selected.";
            // 
            // lblNoticeSubtract1
            // 
            this.lblNoticeSubtract1.AutoSize = true;
            this.lblNoticeSubtract1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblNoticeSubtract1.ForeColor = System.Drawing.Color.Tomato;
            this.lblNoticeSubtract1.Location = new System.Drawing.Point(298, 18);
            this.lblNoticeSubtract1.Name = "lblNoticeSubtract1";
            this.lblNoticeSubtract1.Size = new System.Drawing.Size(235, 12);
            this.lblNoticeSubtract1.TabIndex = 117;
            this.lblNoticeSubtract1.Text = "Since Detector information is not set,";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 12);
            this.label6.TabIndex = 116;
            this.label6.Text = "Subtraction mode:";
            // 
            // pnlBackCell
            // 
            this.pnlBackCell.Controls.Add(this.lblCellUnit);
            this.pnlBackCell.Controls.Add(this.label4);
            this.pnlBackCell.Controls.Add(this.pnlCell);
            this.pnlBackCell.Location = new System.Drawing.Point(6, 118);
            this.pnlBackCell.Name = "pnlBackCell";
            this.pnlBackCell.Size = new System.Drawing.Size(535, 41);
            this.pnlBackCell.TabIndex = 3;
            // 
            // lblCellUnit
            // 
            this.lblCellUnit.AutoSize = true;
            this.lblCellUnit.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCellUnit.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblCellUnit.Location = new System.Drawing.Point(378, 2);
            this.lblCellUnit.Name = "lblCellUnit";
            this.lblCellUnit.Size = new System.Drawing.Size(58, 12);
            this.lblCellUnit.TabIndex = 113;
            this.lblCellUnit.Text = "lblCellUnit";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 2);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(106, 12);
            this.label4.TabIndex = 112;
            this.label4.Text = "Cell file (if needed):";
            // 
            // pnlCell
            // 
            this.pnlCell.Controls.Add(this.btnCellBrowse);
            this.pnlCell.Controls.Add(this.txtCellFile);
            this.pnlCell.Location = new System.Drawing.Point(5, 14);
            this.pnlCell.Name = "pnlCell";
            this.pnlCell.Size = new System.Drawing.Size(525, 25);
            this.pnlCell.TabIndex = 111;
            // 
            // btnCellBrowse
            // 
            this.btnCellBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnCellBrowse.Image")));
            this.btnCellBrowse.Location = new System.Drawing.Point(487, 1);
            this.btnCellBrowse.Name = "btnCellBrowse";
            this.btnCellBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnCellBrowse.TabIndex = 2;
            this.btnCellBrowse.UseVisualStyleBackColor = true;
            // 
            // txtCellFile
            // 
            this.txtCellFile.AllowDrop = true;
            this.txtCellFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtCellFile.Location = new System.Drawing.Point(3, 3);
            this.txtCellFile.Name = "txtCellFile";
            this.txtCellFile.Size = new System.Drawing.Size(480, 19);
            this.txtCellFile.TabIndex = 1;
            // 
            // pnlCategory
            // 
            this.pnlCategory.BackColor = System.Drawing.SystemColors.Control;
            this.pnlCategory.Controls.Add(this.dgvImageEiger);
            this.pnlCategory.Controls.Add(this.cmbSampleCounter);
            this.pnlCategory.Controls.Add(this.label5);
            this.pnlCategory.Controls.Add(this.btnCategoryDelete);
            this.pnlCategory.Controls.Add(this.btnCategoryClear);
            this.pnlCategory.Controls.Add(this.dgvCategory);
            this.pnlCategory.Controls.Add(this.lblFileNum);
            this.pnlCategory.Controls.Add(this.lstImageFile);
            this.pnlCategory.Controls.Add(this.lblFileHeader);
            this.pnlCategory.Location = new System.Drawing.Point(4, 244);
            this.pnlCategory.Name = "pnlCategory";
            this.pnlCategory.Size = new System.Drawing.Size(537, 163);
            this.pnlCategory.TabIndex = 115;
            // 
            // cmbSampleCounter
            // 
            this.cmbSampleCounter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSampleCounter.FormattingEnabled = true;
            this.cmbSampleCounter.Location = new System.Drawing.Point(117, 138);
            this.cmbSampleCounter.Name = "cmbSampleCounter";
            this.cmbSampleCounter.Size = new System.Drawing.Size(75, 20);
            this.cmbSampleCounter.TabIndex = 120;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 142);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(108, 12);
            this.label5.TabIndex = 119;
            this.label5.Text = "Sample Counter file:";
            // 
            // btnCategoryDelete
            // 
            this.btnCategoryDelete.Location = new System.Drawing.Point(144, 111);
            this.btnCategoryDelete.Name = "btnCategoryDelete";
            this.btnCategoryDelete.Size = new System.Drawing.Size(55, 23);
            this.btnCategoryDelete.TabIndex = 118;
            this.btnCategoryDelete.Text = "Detele";
            this.btnCategoryDelete.UseVisualStyleBackColor = true;
            // 
            // btnCategoryClear
            // 
            this.btnCategoryClear.Location = new System.Drawing.Point(86, 111);
            this.btnCategoryClear.Name = "btnCategoryClear";
            this.btnCategoryClear.Size = new System.Drawing.Size(55, 23);
            this.btnCategoryClear.TabIndex = 117;
            this.btnCategoryClear.Text = "Clear";
            this.btnCategoryClear.UseVisualStyleBackColor = true;
            // 
            // dgvCategory
            // 
            this.dgvCategory.AllowUserToAddRows = false;
            this.dgvCategory.AllowUserToDeleteRows = false;
            this.dgvCategory.AllowUserToResizeRows = false;
            this.dgvCategory.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCategory.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvCategory.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCategory.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvCategory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCategory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgAbsColCategory,
            this.dgAbsColSetBtn,
            this.dgAbsFileNum,
            this.dgAbsColCounter});
            this.dgvCategory.GridColor = System.Drawing.SystemColors.Control;
            this.dgvCategory.Location = new System.Drawing.Point(4, 5);
            this.dgvCategory.MultiSelect = false;
            this.dgvCategory.Name = "dgvCategory";
            this.dgvCategory.RowHeadersVisible = false;
            this.dgvCategory.RowHeadersWidth = 35;
            this.dgvCategory.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvCategory.RowTemplate.Height = 21;
            this.dgvCategory.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgvCategory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvCategory.Size = new System.Drawing.Size(195, 103);
            this.dgvCategory.TabIndex = 116;
            // 
            // dgAbsColCategory
            // 
            this.dgAbsColCategory.HeaderText = "Type";
            this.dgAbsColCategory.Name = "dgAbsColCategory";
            this.dgAbsColCategory.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgAbsColCategory.Width = 40;
            // 
            // dgAbsColSetBtn
            // 
            this.dgAbsColSetBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dgAbsColSetBtn.HeaderText = "File";
            this.dgAbsColSetBtn.Name = "dgAbsColSetBtn";
            this.dgAbsColSetBtn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgAbsColSetBtn.Width = 40;
            // 
            // dgAbsFileNum
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgAbsFileNum.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgAbsFileNum.HeaderText = "Num";
            this.dgAbsFileNum.Name = "dgAbsFileNum";
            this.dgAbsFileNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgAbsFileNum.Width = 35;
            // 
            // dgAbsColCounter
            // 
            this.dgAbsColCounter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.dgAbsColCounter.HeaderText = "Counter file";
            this.dgAbsColCounter.Name = "dgAbsColCounter";
            this.dgAbsColCounter.Width = 75;
            // 
            // lblFileNum
            // 
            this.lblFileNum.AutoSize = true;
            this.lblFileNum.Location = new System.Drawing.Point(480, 7);
            this.lblFileNum.Name = "lblFileNum";
            this.lblFileNum.Size = new System.Drawing.Size(50, 12);
            this.lblFileNum.TabIndex = 115;
            this.lblFileNum.Text = "NN Files";
            // 
            // lstImageFile
            // 
            this.lstImageFile.FormattingEnabled = true;
            this.lstImageFile.HorizontalScrollbar = true;
            this.lstImageFile.ItemHeight = 12;
            this.lstImageFile.Location = new System.Drawing.Point(202, 20);
            this.lstImageFile.Name = "lstImageFile";
            this.lstImageFile.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstImageFile.Size = new System.Drawing.Size(330, 88);
            this.lstImageFile.TabIndex = 114;
            this.lstImageFile.TabStop = false;
            // 
            // lblFileHeader
            // 
            this.lblFileHeader.AutoSize = true;
            this.lblFileHeader.Location = new System.Drawing.Point(203, 7);
            this.lblFileHeader.Name = "lblFileHeader";
            this.lblFileHeader.Size = new System.Drawing.Size(26, 12);
            this.lblFileHeader.TabIndex = 113;
            this.lblFileHeader.Text = "File:";
            // 
            // grpCounter
            // 
            this.grpCounter.Controls.Add(this.cmbColI1);
            this.grpCounter.Controls.Add(this.label70);
            this.grpCounter.Controls.Add(this.cmbColI0);
            this.grpCounter.Controls.Add(this.label71);
            this.grpCounter.Controls.Add(this.lblCounterFileNum);
            this.grpCounter.Controls.Add(this.btnCounterFile);
            this.grpCounter.Controls.Add(this.label68);
            this.grpCounter.Controls.Add(this.cmbFacility);
            this.grpCounter.Location = new System.Drawing.Point(4, 201);
            this.grpCounter.Name = "grpCounter";
            this.grpCounter.Size = new System.Drawing.Size(537, 38);
            this.grpCounter.TabIndex = 114;
            this.grpCounter.TabStop = false;
            this.grpCounter.Text = "Counter file";
            // 
            // cmbColI1
            // 
            this.cmbColI1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColI1.FormattingEnabled = true;
            this.cmbColI1.Location = new System.Drawing.Point(456, 13);
            this.cmbColI1.Name = "cmbColI1";
            this.cmbColI1.Size = new System.Drawing.Size(75, 20);
            this.cmbColI1.TabIndex = 96;
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(415, 17);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(38, 12);
            this.label70.TabIndex = 95;
            this.label70.Text = "I1 cnt.:";
            // 
            // cmbColI0
            // 
            this.cmbColI0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColI0.FormattingEnabled = true;
            this.cmbColI0.Location = new System.Drawing.Point(337, 13);
            this.cmbColI0.Name = "cmbColI0";
            this.cmbColI0.Size = new System.Drawing.Size(75, 20);
            this.cmbColI0.TabIndex = 94;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(296, 17);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(38, 12);
            this.label71.TabIndex = 93;
            this.label71.Text = "I0 cnt.:";
            // 
            // lblCounterFileNum
            // 
            this.lblCounterFileNum.AutoSize = true;
            this.lblCounterFileNum.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCounterFileNum.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblCounterFileNum.Location = new System.Drawing.Point(254, 17);
            this.lblCounterFileNum.Name = "lblCounterFileNum";
            this.lblCounterFileNum.Size = new System.Drawing.Size(40, 12);
            this.lblCounterFileNum.TabIndex = 86;
            this.lblCounterFileNum.Text = "Target:";
            // 
            // btnCounterFile
            // 
            this.btnCounterFile.Location = new System.Drawing.Point(149, 11);
            this.btnCounterFile.Name = "btnCounterFile";
            this.btnCounterFile.Size = new System.Drawing.Size(105, 23);
            this.btnCounterFile.TabIndex = 85;
            this.btnCounterFile.Text = "CounterFile entry";
            this.btnCounterFile.UseVisualStyleBackColor = true;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(3, 17);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(45, 12);
            this.label68.TabIndex = 78;
            this.label68.Text = "Facility:";
            // 
            // cmbFacility
            // 
            this.cmbFacility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFacility.FormattingEnabled = true;
            this.cmbFacility.Location = new System.Drawing.Point(51, 13);
            this.cmbFacility.Name = "cmbFacility";
            this.cmbFacility.Size = new System.Drawing.Size(95, 20);
            this.cmbFacility.TabIndex = 77;
            // 
            // rdbSubtract3
            // 
            this.rdbSubtract3.AutoSize = true;
            this.rdbSubtract3.Location = new System.Drawing.Point(210, 20);
            this.rdbSubtract3.Name = "rdbSubtract3";
            this.rdbSubtract3.Size = new System.Drawing.Size(76, 16);
            this.rdbSubtract3.TabIndex = 110;
            this.rdbSubtract3.TabStop = true;
            this.rdbSubtract3.Text = "Subtract_3";
            this.rdbSubtract3.UseVisualStyleBackColor = true;
            // 
            // rdbSubtract1
            // 
            this.rdbSubtract1.AutoSize = true;
            this.rdbSubtract1.Location = new System.Drawing.Point(112, 20);
            this.rdbSubtract1.Name = "rdbSubtract1";
            this.rdbSubtract1.Size = new System.Drawing.Size(76, 16);
            this.rdbSubtract1.TabIndex = 109;
            this.rdbSubtract1.TabStop = true;
            this.rdbSubtract1.Text = "Subtract_1";
            this.rdbSubtract1.UseVisualStyleBackColor = true;
            // 
            // lblConversionFactorFlg
            // 
            this.lblConversionFactorFlg.AutoSize = true;
            this.lblConversionFactorFlg.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblConversionFactorFlg.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblConversionFactorFlg.Location = new System.Drawing.Point(210, 414);
            this.lblConversionFactorFlg.Name = "lblConversionFactorFlg";
            this.lblConversionFactorFlg.Size = new System.Drawing.Size(139, 12);
            this.lblConversionFactorFlg.TabIndex = 108;
            this.lblConversionFactorFlg.Text = "Water / GlassyCarbon";
            // 
            // pnlOutputPath
            // 
            this.pnlOutputPath.Controls.Add(this.btnOutputPathBrowse);
            this.pnlOutputPath.Controls.Add(this.txtOutputPath);
            this.pnlOutputPath.Location = new System.Drawing.Point(10, 52);
            this.pnlOutputPath.Name = "pnlOutputPath";
            this.pnlOutputPath.Size = new System.Drawing.Size(525, 25);
            this.pnlOutputPath.TabIndex = 50;
            // 
            // btnOutputPathBrowse
            // 
            this.btnOutputPathBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnOutputPathBrowse.Image")));
            this.btnOutputPathBrowse.Location = new System.Drawing.Point(487, 1);
            this.btnOutputPathBrowse.Name = "btnOutputPathBrowse";
            this.btnOutputPathBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnOutputPathBrowse.TabIndex = 2;
            this.btnOutputPathBrowse.UseVisualStyleBackColor = true;
            // 
            // txtOutputPath
            // 
            this.txtOutputPath.AllowDrop = true;
            this.txtOutputPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtOutputPath.Location = new System.Drawing.Point(3, 3);
            this.txtOutputPath.Name = "txtOutputPath";
            this.txtOutputPath.Size = new System.Drawing.Size(480, 19);
            this.txtOutputPath.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 12);
            this.label3.TabIndex = 51;
            this.label3.Text = "Output path:";
            // 
            // pnlBackground
            // 
            this.pnlBackground.Controls.Add(this.btnBackgroundBrowse);
            this.pnlBackground.Controls.Add(this.txtBackgroundFile);
            this.pnlBackground.Location = new System.Drawing.Point(10, 174);
            this.pnlBackground.Name = "pnlBackground";
            this.pnlBackground.Size = new System.Drawing.Size(525, 25);
            this.pnlBackground.TabIndex = 48;
            // 
            // btnBackgroundBrowse
            // 
            this.btnBackgroundBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnBackgroundBrowse.Image")));
            this.btnBackgroundBrowse.Location = new System.Drawing.Point(487, 1);
            this.btnBackgroundBrowse.Name = "btnBackgroundBrowse";
            this.btnBackgroundBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnBackgroundBrowse.TabIndex = 2;
            this.btnBackgroundBrowse.UseVisualStyleBackColor = true;
            // 
            // txtBackgroundFile
            // 
            this.txtBackgroundFile.AllowDrop = true;
            this.txtBackgroundFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtBackgroundFile.Location = new System.Drawing.Point(3, 3);
            this.txtBackgroundFile.Name = "txtBackgroundFile";
            this.txtBackgroundFile.Size = new System.Drawing.Size(480, 19);
            this.txtBackgroundFile.TabIndex = 1;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 162);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(87, 12);
            this.label16.TabIndex = 49;
            this.label16.Text = "Background file:";
            // 
            // ntbConversionFactor
            // 
            this.ntbConversionFactor.DecimalPlaces = 7;
            this.ntbConversionFactor.Location = new System.Drawing.Point(113, 410);
            this.ntbConversionFactor.Name = "ntbConversionFactor";
            this.ntbConversionFactor.Size = new System.Drawing.Size(90, 19);
            this.ntbConversionFactor.TabIndex = 5;
            this.ntbConversionFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 413);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "ConversionFactor:";
            // 
            // ckbUsePointPickViewer
            // 
            this.ckbUsePointPickViewer.AutoSize = true;
            this.ckbUsePointPickViewer.Location = new System.Drawing.Point(6, 43);
            this.ckbUsePointPickViewer.Name = "ckbUsePointPickViewer";
            this.ckbUsePointPickViewer.Size = new System.Drawing.Size(131, 16);
            this.ckbUsePointPickViewer.TabIndex = 121;
            this.ckbUsePointPickViewer.Text = "Use PointPickViewer";
            this.ckbUsePointPickViewer.UseVisualStyleBackColor = true;
            // 
            // pnlUsePointPickViewer
            // 
            this.pnlUsePointPickViewer.Controls.Add(this.ntbPoint);
            this.pnlUsePointPickViewer.Controls.Add(this.label1);
            this.pnlUsePointPickViewer.Location = new System.Drawing.Point(175, 36);
            this.pnlUsePointPickViewer.Name = "pnlUsePointPickViewer";
            this.pnlUsePointPickViewer.Size = new System.Drawing.Size(200, 27);
            this.pnlUsePointPickViewer.TabIndex = 120;
            // 
            // ntbPoint
            // 
            this.ntbPoint.Location = new System.Drawing.Point(82, 4);
            this.ntbPoint.Name = "ntbPoint";
            this.ntbPoint.Size = new System.Drawing.Size(90, 19);
            this.ntbPoint.TabIndex = 3;
            this.ntbPoint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "Picking point:";
            // 
            // lblFileType
            // 
            this.lblFileType.AutoSize = true;
            this.lblFileType.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblFileType.Location = new System.Drawing.Point(484, 51);
            this.lblFileType.Name = "lblFileType";
            this.lblFileType.Size = new System.Drawing.Size(51, 12);
            this.lblFileType.TabIndex = 119;
            this.lblFileType.Text = "FileType:";
            // 
            // txtPrefix
            // 
            this.txtPrefix.BackColor = System.Drawing.SystemColors.Window;
            this.txtPrefix.Location = new System.Drawing.Point(175, 14);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(403, 19);
            this.txtPrefix.TabIndex = 4;
            // 
            // lblDetectorModel
            // 
            this.lblDetectorModel.AutoSize = true;
            this.lblDetectorModel.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblDetectorModel.Location = new System.Drawing.Point(484, 37);
            this.lblDetectorModel.Name = "lblDetectorModel";
            this.lblDetectorModel.Size = new System.Drawing.Size(71, 12);
            this.lblDetectorModel.TabIndex = 118;
            this.lblDetectorModel.Text = "Detec model:";
            // 
            // ckbRefinePrefix
            // 
            this.ckbRefinePrefix.AutoSize = true;
            this.ckbRefinePrefix.Location = new System.Drawing.Point(6, 17);
            this.ckbRefinePrefix.Name = "ckbRefinePrefix";
            this.ckbRefinePrefix.Size = new System.Drawing.Size(157, 16);
            this.ckbRefinePrefix.TabIndex = 3;
            this.ckbRefinePrefix.Text = "Refine prefix at averaging";
            this.ckbRefinePrefix.UseVisualStyleBackColor = true;
            // 
            // rdbSubtraction
            // 
            this.rdbSubtraction.AutoSize = true;
            this.rdbSubtraction.Location = new System.Drawing.Point(7, 91);
            this.rdbSubtraction.Name = "rdbSubtraction";
            this.rdbSubtraction.Size = new System.Drawing.Size(174, 16);
            this.rdbSubtraction.TabIndex = 1;
            this.rdbSubtraction.TabStop = true;
            this.rdbSubtraction.Text = "Auto Background subtraction.";
            this.rdbSubtraction.UseVisualStyleBackColor = true;
            // 
            // rdbAverage
            // 
            this.rdbAverage.AutoSize = true;
            this.rdbAverage.Location = new System.Drawing.Point(7, 69);
            this.rdbAverage.Name = "rdbAverage";
            this.rdbAverage.Size = new System.Drawing.Size(103, 16);
            this.rdbAverage.TabIndex = 0;
            this.rdbAverage.TabStop = true;
            this.rdbAverage.Text = "Only Averaging.";
            this.rdbAverage.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(512, 568);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(361, 568);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(75, 23);
            this.btnSet.TabIndex = 2;
            this.btnSet.Text = "Set";
            this.btnSet.UseVisualStyleBackColor = true;
            // 
            // dgvImageEiger
            // 
            this.dgvImageEiger.AllowUserToAddRows = false;
            this.dgvImageEiger.AllowUserToDeleteRows = false;
            this.dgvImageEiger.AllowUserToResizeRows = false;
            this.dgvImageEiger.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvImageEiger.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvImageEiger.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvImageEiger.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvImageEiger.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImageEiger.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            this.dgvImageEiger.EnableHeadersVisualStyles = false;
            this.dgvImageEiger.GridColor = System.Drawing.SystemColors.Control;
            this.dgvImageEiger.Location = new System.Drawing.Point(202, 55);
            this.dgvImageEiger.MultiSelect = false;
            this.dgvImageEiger.Name = "dgvImageEiger";
            this.dgvImageEiger.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvImageEiger.RowHeadersVisible = false;
            this.dgvImageEiger.RowTemplate.Height = 21;
            this.dgvImageEiger.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvImageEiger.Size = new System.Drawing.Size(330, 64);
            this.dgvImageEiger.TabIndex = 121;
            this.dgvImageEiger.TabStop = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn1.HeaderText = "File";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 145;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn2.HeaderText = "Datalist";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 135;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewTextBoxColumn3.HeaderText = "Num";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 30;
            // 
            // fmAutorunSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(601, 621);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpBase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "fmAutorunSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "fmAutorunSetting";
            this.grpBase.ResumeLayout(false);
            this.grpBase.PerformLayout();
            this.grpSubtract.ResumeLayout(false);
            this.grpSubtract.PerformLayout();
            this.pnlBackAir.ResumeLayout(false);
            this.pnlBackAir.PerformLayout();
            this.pnlAir.ResumeLayout(false);
            this.pnlAir.PerformLayout();
            this.pnlBackCell.ResumeLayout(false);
            this.pnlBackCell.PerformLayout();
            this.pnlCell.ResumeLayout(false);
            this.pnlCell.PerformLayout();
            this.pnlCategory.ResumeLayout(false);
            this.pnlCategory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategory)).EndInit();
            this.grpCounter.ResumeLayout(false);
            this.grpCounter.PerformLayout();
            this.pnlOutputPath.ResumeLayout(false);
            this.pnlOutputPath.PerformLayout();
            this.pnlBackground.ResumeLayout(false);
            this.pnlBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbConversionFactor)).EndInit();
            this.pnlUsePointPickViewer.ResumeLayout(false);
            this.pnlUsePointPickViewer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageEiger)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpBase;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.NumericUpDown ntbPoint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpSubtract;
        private System.Windows.Forms.NumericUpDown ntbConversionFactor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdbSubtraction;
        private System.Windows.Forms.RadioButton rdbAverage;
        private System.Windows.Forms.Panel pnlOutputPath;
        private System.Windows.Forms.Button btnOutputPathBrowse;
        private System.Windows.Forms.TextBox txtOutputPath;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnlBackground;
        private System.Windows.Forms.Button btnBackgroundBrowse;
        private System.Windows.Forms.TextBox txtBackgroundFile;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ToolTip ttpBtn;
        private System.Windows.Forms.Label lblConversionFactorFlg;
        private System.Windows.Forms.TextBox txtPrefix;
        private System.Windows.Forms.CheckBox ckbRefinePrefix;
        private System.Windows.Forms.Panel pnlCell;
        private System.Windows.Forms.Button btnCellBrowse;
        private System.Windows.Forms.TextBox txtCellFile;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rdbSubtract3;
        private System.Windows.Forms.RadioButton rdbSubtract1;
        private System.Windows.Forms.Panel pnlCategory;
        private System.Windows.Forms.Button btnCategoryDelete;
        private System.Windows.Forms.Button btnCategoryClear;
        private System.Windows.Forms.DataGridView dgvCategory;
        private System.Windows.Forms.Label lblFileNum;
        private System.Windows.Forms.ListBox lstImageFile;
        private System.Windows.Forms.Label lblFileHeader;
        private System.Windows.Forms.GroupBox grpCounter;
        private System.Windows.Forms.ComboBox cmbColI1;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.ComboBox cmbColI0;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Label lblCounterFileNum;
        private System.Windows.Forms.Button btnCounterFile;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.ComboBox cmbFacility;
        private System.Windows.Forms.ComboBox cmbSampleCounter;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel pnlBackCell;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolTip ttpCounterFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgAbsColCategory;
        private System.Windows.Forms.DataGridViewButtonColumn dgAbsColSetBtn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgAbsFileNum;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgAbsColCounter;
        private System.Windows.Forms.Label lblFileType;
        private System.Windows.Forms.Label lblDetectorModel;
        private System.Windows.Forms.Label lblNoticeSubtract1;
        private System.Windows.Forms.Label lblNoticeSubtract2;
        private System.Windows.Forms.Label lblCellUnit;
        private System.Windows.Forms.Label lblBackUnit;
        private System.Windows.Forms.Panel pnlBackAir;
        private System.Windows.Forms.Label lblAirUnit;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlAir;
        private System.Windows.Forms.Button btnAirBrowse;
        private System.Windows.Forms.TextBox txtAirFile;
        private System.Windows.Forms.CheckBox ckbUsePointPickViewer;
        private System.Windows.Forms.Panel pnlUsePointPickViewer;


        #region Eigerファイルリスト

        private System.Windows.Forms.DataGridView dgvImageEiger;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

        #endregion Eigerファイルリスト
    }
}
