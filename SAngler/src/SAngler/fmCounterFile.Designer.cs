namespace SAngler
{
    partial class fmCounterFile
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

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmCounterFile));
            this.dgvCounterFile = new System.Windows.Forms.DataGridView();
            this.clNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clCounterFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlCntFile = new System.Windows.Forms.Panel();
            this.btnCntBrowse = new System.Windows.Forms.Button();
            this.txtCntFile = new System.Windows.Forms.TextBox();
            this.btnAddFile = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnEntry = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblFileNum = new System.Windows.Forms.Label();
            this.lblFileExtension = new System.Windows.Forms.Label();
            this.btnClearFile = new System.Windows.Forms.Button();
            this.btnDelFile = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCounterFile)).BeginInit();
            this.pnlCntFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvCounterFile
            // 
            this.dgvCounterFile.AllowDrop = true;
            this.dgvCounterFile.AllowUserToAddRows = false;
            this.dgvCounterFile.AllowUserToDeleteRows = false;
            this.dgvCounterFile.AllowUserToResizeRows = false;
            this.dgvCounterFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvCounterFile.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCounterFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvCounterFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCounterFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clNo,
            this.clCounterFile});
            this.dgvCounterFile.GridColor = System.Drawing.SystemColors.Control;
            this.dgvCounterFile.Location = new System.Drawing.Point(4, 111);
            this.dgvCounterFile.MultiSelect = false;
            this.dgvCounterFile.Name = "dgvCounterFile";
            this.dgvCounterFile.RowHeadersVisible = false;
            this.dgvCounterFile.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvCounterFile.RowTemplate.Height = 21;
            this.dgvCounterFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCounterFile.Size = new System.Drawing.Size(462, 145);
            this.dgvCounterFile.TabIndex = 0;
            // 
            // clNo
            // 
            this.clNo.HeaderText = "No";
            this.clNo.Name = "clNo";
            this.clNo.ReadOnly = true;
            this.clNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clNo.Width = 30;
            // 
            // clCounterFile
            // 
            this.clCounterFile.HeaderText = "CounterFile";
            this.clCounterFile.Name = "clCounterFile";
            this.clCounterFile.ReadOnly = true;
            this.clCounterFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clCounterFile.Width = 410;
            // 
            // pnlCntFile
            // 
            this.pnlCntFile.Controls.Add(this.btnCntBrowse);
            this.pnlCntFile.Controls.Add(this.txtCntFile);
            this.pnlCntFile.Location = new System.Drawing.Point(4, 23);
            this.pnlCntFile.Name = "pnlCntFile";
            this.pnlCntFile.Size = new System.Drawing.Size(516, 25);
            this.pnlCntFile.TabIndex = 60;
            // 
            // btnCntBrowse
            // 
            this.btnCntBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnCntBrowse.Image")));
            this.btnCntBrowse.Location = new System.Drawing.Point(477, 1);
            this.btnCntBrowse.Name = "btnCntBrowse";
            this.btnCntBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnCntBrowse.TabIndex = 2;
            this.btnCntBrowse.UseVisualStyleBackColor = true;
            // 
            // txtCntFile
            // 
            this.txtCntFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtCntFile.Location = new System.Drawing.Point(3, 3);
            this.txtCntFile.Name = "txtCntFile";
            this.txtCntFile.Size = new System.Drawing.Size(470, 19);
            this.txtCntFile.TabIndex = 1;
            // 
            // btnAddFile
            // 
            this.btnAddFile.Location = new System.Drawing.Point(468, 54);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(55, 23);
            this.btnAddFile.TabIndex = 61;
            this.btnAddFile.Text = "Add";
            this.btnAddFile.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(448, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 62;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnEntry
            // 
            this.btnEntry.Location = new System.Drawing.Point(337, 268);
            this.btnEntry.Name = "btnEntry";
            this.btnEntry.Size = new System.Drawing.Size(75, 23);
            this.btnEntry.TabIndex = 63;
            this.btnEntry.Text = "Entry";
            this.btnEntry.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 12);
            this.label1.TabIndex = 64;
            this.label1.Text = "File:";
            // 
            // lblFileNum
            // 
            this.lblFileNum.AutoSize = true;
            this.lblFileNum.Location = new System.Drawing.Point(438, 96);
            this.lblFileNum.Name = "lblFileNum";
            this.lblFileNum.Size = new System.Drawing.Size(26, 12);
            this.lblFileNum.TabIndex = 65;
            this.lblFileNum.Text = "File:";
            // 
            // lblFileExtension
            // 
            this.lblFileExtension.AutoSize = true;
            this.lblFileExtension.Location = new System.Drawing.Point(265, 9);
            this.lblFileExtension.Name = "lblFileExtension";
            this.lblFileExtension.Size = new System.Drawing.Size(26, 12);
            this.lblFileExtension.TabIndex = 66;
            this.lblFileExtension.Text = "File:";
            // 
            // btnClearFile
            // 
            this.btnClearFile.Location = new System.Drawing.Point(468, 134);
            this.btnClearFile.Name = "btnClearFile";
            this.btnClearFile.Size = new System.Drawing.Size(55, 23);
            this.btnClearFile.TabIndex = 67;
            this.btnClearFile.Text = "Clear";
            this.btnClearFile.UseVisualStyleBackColor = true;
            // 
            // btnDelFile
            // 
            this.btnDelFile.Location = new System.Drawing.Point(468, 158);
            this.btnDelFile.Name = "btnDelFile";
            this.btnDelFile.Size = new System.Drawing.Size(55, 23);
            this.btnDelFile.TabIndex = 68;
            this.btnDelFile.Text = "Delete";
            this.btnDelFile.UseVisualStyleBackColor = true;
            // 
            // fmCounterFile
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(525, 297);
            this.Controls.Add(this.btnDelFile);
            this.Controls.Add(this.btnClearFile);
            this.Controls.Add(this.lblFileExtension);
            this.Controls.Add(this.lblFileNum);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnEntry);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.pnlCntFile);
            this.Controls.Add(this.dgvCounterFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmCounterFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CounterFile";
            ((System.ComponentModel.ISupportInitialize)(this.dgvCounterFile)).EndInit();
            this.pnlCntFile.ResumeLayout(false);
            this.pnlCntFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvCounterFile;
        private System.Windows.Forms.Panel pnlCntFile;
        private System.Windows.Forms.Button btnCntBrowse;
        private System.Windows.Forms.TextBox txtCntFile;
        private System.Windows.Forms.Button btnAddFile;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnEntry;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblFileNum;
        private System.Windows.Forms.Label lblFileExtension;
        private System.Windows.Forms.Button btnClearFile;
        private System.Windows.Forms.Button btnDelFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn clNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn clCounterFile;
    }
}
