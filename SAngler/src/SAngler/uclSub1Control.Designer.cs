namespace SAngler
{
    partial class uclSub1Control
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.grpBase = new System.Windows.Forms.GroupBox();
            this.lblOutput = new System.Windows.Forms.Label();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.btnOutputBrowse = new System.Windows.Forms.Button();
            this.grpBackground = new System.Windows.Forms.GroupBox();
            this.txtBackground = new System.Windows.Forms.TextBox();
            this.btnBackgroundBrowse = new System.Windows.Forms.Button();
            this.btnBackgroundClear = new System.Windows.Forms.Button();
            this.lblBackgroundMulti = new System.Windows.Forms.Label();
            this.ntbBackgroundMulti = new System.Windows.Forms.NumericUpDown();
            this.grpSample = new System.Windows.Forms.GroupBox();
            this.dgvSample = new System.Windows.Forms.DataGridView();
            this.clId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clConc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clMulti = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblSampleNum = new System.Windows.Forms.Label();
            this.btnSampleBrowse = new System.Windows.Forms.Button();
            this.btnSampleDel = new System.Windows.Forms.Button();
            this.btnSampleClear = new System.Windows.Forms.Button();
            this.lblConversionFactor = new System.Windows.Forms.Label();
            this.ntbConversionFactor = new System.Windows.Forms.NumericUpDown();
            this.lblConversionFactorFlg = new System.Windows.Forms.Label();
            this.btnSubtract = new System.Windows.Forms.Button();
            this.grpBase.SuspendLayout();
            this.grpBackground.SuspendLayout();
            this.grpSample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbBackgroundMulti)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbConversionFactor)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBase
            // 
            this.grpBase.Controls.Add(this.lblOutput);
            this.grpBase.Controls.Add(this.txtOutput);
            this.grpBase.Controls.Add(this.btnOutputBrowse);
            this.grpBase.Controls.Add(this.grpBackground);
            this.grpBase.Controls.Add(this.grpSample);
            this.grpBase.Controls.Add(this.lblConversionFactor);
            this.grpBase.Controls.Add(this.ntbConversionFactor);
            this.grpBase.Controls.Add(this.lblConversionFactorFlg);
            this.grpBase.Location = new System.Drawing.Point(3, 3);
            this.grpBase.Name = "grpBase";
            this.grpBase.Size = new System.Drawing.Size(845, 500);
            this.grpBase.TabIndex = 0;
            this.grpBase.TabStop = false;
            this.grpBase.Text = "Subtraction 1";
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(10, 24);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Text = "Output folder";
            // 
            // txtOutput
            // 
            this.txtOutput.AllowDrop = true;
            this.txtOutput.Location = new System.Drawing.Point(110, 20);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(640, 19);
            this.txtOutput.TabIndex = 0;
            // 
            // btnOutputBrowse
            // 
            this.btnOutputBrowse.Location = new System.Drawing.Point(760, 18);
            this.btnOutputBrowse.Name = "btnOutputBrowse";
            this.btnOutputBrowse.Size = new System.Drawing.Size(70, 23);
            this.btnOutputBrowse.TabIndex = 1;
            this.btnOutputBrowse.Text = "Browse";
            // 
            // grpBackground
            // 
            this.grpBackground.Controls.Add(this.txtBackground);
            this.grpBackground.Controls.Add(this.btnBackgroundBrowse);
            this.grpBackground.Controls.Add(this.btnBackgroundClear);
            this.grpBackground.Controls.Add(this.lblBackgroundMulti);
            this.grpBackground.Controls.Add(this.ntbBackgroundMulti);
            this.grpBackground.Location = new System.Drawing.Point(6, 50);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(830, 50);
            this.grpBackground.TabIndex = 2;
            this.grpBackground.TabStop = false;
            this.grpBackground.Text = "Background";
            // 
            // txtBackground
            // 
            this.txtBackground.AllowDrop = true;
            this.txtBackground.Location = new System.Drawing.Point(6, 20);
            this.txtBackground.Name = "txtBackground";
            this.txtBackground.Size = new System.Drawing.Size(500, 19);
            this.txtBackground.TabIndex = 0;
            // 
            // lblBackgroundMulti
            // 
            this.lblBackgroundMulti.AutoSize = true;
            this.lblBackgroundMulti.Location = new System.Drawing.Point(515, 23);
            this.lblBackgroundMulti.Name = "lblBackgroundMulti";
            this.lblBackgroundMulti.Text = "Multi";
            // 
            // ntbBackgroundMulti
            // 
            this.ntbBackgroundMulti.Location = new System.Drawing.Point(555, 20);
            this.ntbBackgroundMulti.Name = "ntbBackgroundMulti";
            this.ntbBackgroundMulti.Size = new System.Drawing.Size(100, 19);
            this.ntbBackgroundMulti.TabIndex = 1;
            this.ntbBackgroundMulti.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnBackgroundBrowse
            // 
            this.btnBackgroundBrowse.Location = new System.Drawing.Point(670, 18);
            this.btnBackgroundBrowse.Name = "btnBackgroundBrowse";
            this.btnBackgroundBrowse.Size = new System.Drawing.Size(70, 23);
            this.btnBackgroundBrowse.TabIndex = 2;
            this.btnBackgroundBrowse.Text = "Browse";
            // 
            // btnBackgroundClear
            // 
            this.btnBackgroundClear.Location = new System.Drawing.Point(750, 18);
            this.btnBackgroundClear.Name = "btnBackgroundClear";
            this.btnBackgroundClear.Size = new System.Drawing.Size(70, 23);
            this.btnBackgroundClear.TabIndex = 3;
            this.btnBackgroundClear.Text = "Clear";
            // 
            // grpSample
            // 
            this.grpSample.Controls.Add(this.dgvSample);
            this.grpSample.Controls.Add(this.lblSampleNum);
            this.grpSample.Controls.Add(this.btnSampleBrowse);
            this.grpSample.Controls.Add(this.btnSampleDel);
            this.grpSample.Controls.Add(this.btnSampleClear);
            this.grpSample.Location = new System.Drawing.Point(6, 106);
            this.grpSample.Name = "grpSample";
            this.grpSample.Size = new System.Drawing.Size(830, 330);
            this.grpSample.TabIndex = 3;
            this.grpSample.TabStop = false;
            this.grpSample.Text = "Sample";
            // 
            // dgvSample
            // 
            this.dgvSample.AllowDrop = true;
            this.dgvSample.AllowUserToAddRows = false;
            this.dgvSample.AllowUserToDeleteRows = false;
            this.dgvSample.AllowUserToResizeRows = false;
            this.dgvSample.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSample.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clId,
            this.clFile,
            this.clConc,
            this.clMulti});
            this.dgvSample.Location = new System.Drawing.Point(6, 20);
            this.dgvSample.MultiSelect = false;
            this.dgvSample.Name = "dgvSample";
            this.dgvSample.RowHeadersVisible = false;
            this.dgvSample.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSample.Size = new System.Drawing.Size(730, 300);
            this.dgvSample.TabIndex = 0;
            // 
            // clId
            // 
            this.clId.HeaderText = "ID";
            this.clId.Name = "clId";
            this.clId.ReadOnly = true;
            this.clId.Width = 40;
            // 
            // clFile
            // 
            this.clFile.HeaderText = "File";
            this.clFile.Name = "clFile";
            this.clFile.ReadOnly = true;
            this.clFile.Width = 480;
            // 
            // clConc
            // 
            this.clConc.HeaderText = "Conc";
            this.clConc.Name = "clConc";
            this.clConc.Width = 100;
            // 
            // clMulti
            // 
            this.clMulti.HeaderText = "Multi";
            this.clMulti.Name = "clMulti";
            this.clMulti.Width = 100;
            // 
            // lblSampleNum
            // 
            this.lblSampleNum.AutoSize = true;
            this.lblSampleNum.Location = new System.Drawing.Point(745, 300);
            this.lblSampleNum.Name = "lblSampleNum";
            this.lblSampleNum.Text = "---";
            // 
            // btnSampleBrowse
            // 
            this.btnSampleBrowse.Location = new System.Drawing.Point(750, 20);
            this.btnSampleBrowse.Name = "btnSampleBrowse";
            this.btnSampleBrowse.Size = new System.Drawing.Size(70, 23);
            this.btnSampleBrowse.TabIndex = 1;
            this.btnSampleBrowse.Text = "Browse";
            // 
            // btnSampleDel
            // 
            this.btnSampleDel.Location = new System.Drawing.Point(750, 49);
            this.btnSampleDel.Name = "btnSampleDel";
            this.btnSampleDel.Size = new System.Drawing.Size(70, 23);
            this.btnSampleDel.TabIndex = 2;
            this.btnSampleDel.Text = "Delete";
            // 
            // btnSampleClear
            // 
            this.btnSampleClear.Location = new System.Drawing.Point(750, 78);
            this.btnSampleClear.Name = "btnSampleClear";
            this.btnSampleClear.Size = new System.Drawing.Size(70, 23);
            this.btnSampleClear.TabIndex = 3;
            this.btnSampleClear.Text = "Clear";
            // 
            // lblConversionFactor
            // 
            this.lblConversionFactor.AutoSize = true;
            this.lblConversionFactor.Location = new System.Drawing.Point(10, 450);
            this.lblConversionFactor.Name = "lblConversionFactor";
            this.lblConversionFactor.Text = "Conversion factor";
            // 
            // ntbConversionFactor
            // 
            this.ntbConversionFactor.Location = new System.Drawing.Point(130, 446);
            this.ntbConversionFactor.Name = "ntbConversionFactor";
            this.ntbConversionFactor.Size = new System.Drawing.Size(120, 19);
            this.ntbConversionFactor.TabIndex = 4;
            this.ntbConversionFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblConversionFactorFlg
            // 
            this.lblConversionFactorFlg.AutoSize = true;
            this.lblConversionFactorFlg.Location = new System.Drawing.Point(260, 450);
            this.lblConversionFactorFlg.Name = "lblConversionFactorFlg";
            this.lblConversionFactorFlg.Text = "---";
            // 
            // btnSubtract
            // 
            this.btnSubtract.Location = new System.Drawing.Point(748, 510);
            this.btnSubtract.Name = "btnSubtract";
            this.btnSubtract.Size = new System.Drawing.Size(100, 30);
            this.btnSubtract.TabIndex = 1;
            this.btnSubtract.Text = "Subtract";
            // 
            // uclSub1Control
            // 
            this.Controls.Add(this.grpBase);
            this.Controls.Add(this.btnSubtract);
            this.Name = "uclSub1Control";
            this.Size = new System.Drawing.Size(875, 550);
            this.grpBase.ResumeLayout(false);
            this.grpBase.PerformLayout();
            this.grpBackground.ResumeLayout(false);
            this.grpBackground.PerformLayout();
            this.grpSample.ResumeLayout(false);
            this.grpSample.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ntbBackgroundMulti)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbConversionFactor)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpBase;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Button btnOutputBrowse;
        private System.Windows.Forms.GroupBox grpBackground;
        private System.Windows.Forms.TextBox txtBackground;
        private System.Windows.Forms.Button btnBackgroundBrowse;
        private System.Windows.Forms.Button btnBackgroundClear;
        private System.Windows.Forms.Label lblBackgroundMulti;
        private System.Windows.Forms.NumericUpDown ntbBackgroundMulti;
        private System.Windows.Forms.GroupBox grpSample;
        private System.Windows.Forms.DataGridView dgvSample;
        private System.Windows.Forms.DataGridViewTextBoxColumn clId;
        private System.Windows.Forms.DataGridViewTextBoxColumn clFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn clConc;
        private System.Windows.Forms.DataGridViewTextBoxColumn clMulti;
        private System.Windows.Forms.Label lblSampleNum;
        private System.Windows.Forms.Button btnSampleBrowse;
        private System.Windows.Forms.Button btnSampleDel;
        private System.Windows.Forms.Button btnSampleClear;
        private System.Windows.Forms.Label lblConversionFactor;
        private System.Windows.Forms.NumericUpDown ntbConversionFactor;
        private System.Windows.Forms.Label lblConversionFactorFlg;
        private System.Windows.Forms.Button btnSubtract;
    }
}
