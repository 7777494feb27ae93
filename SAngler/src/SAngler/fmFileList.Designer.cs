namespace SAngler
{
    partial class fmFileList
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmFileList));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblPathHeader = new System.Windows.Forms.Label();
            this.grpEntry = new System.Windows.Forms.GroupBox();
            this.lstvEntryFile = new System.Windows.Forms.ListView();
            this.lblEntryFileNum = new System.Windows.Forms.Label();
            this.grpAll = new System.Windows.Forms.GroupBox();
            this.lstvAllFile = new System.Windows.Forms.ListView();
            this.lblExtension = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.btnReload = new System.Windows.Forms.Button();
            this.btnSubEntry = new System.Windows.Forms.Button();
            this.btnAddEntry = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnEntry = new System.Windows.Forms.Button();
            this.pnlAve = new System.Windows.Forms.Panel();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.ckbPrcAverage = new System.Windows.Forms.CheckBox();
            this.ckbPrcIndiv = new System.Windows.Forms.CheckBox();
            this.lblAveIdx = new System.Windows.Forms.Label();
            this.txtRangeName = new System.Windows.Forms.TextBox();
            this.pnlDatAve = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.lblSubAveId = new System.Windows.Forms.Label();
            this.txtSubAveName = new System.Windows.Forms.TextBox();
            this.ttpBtn = new System.Windows.Forms.ToolTip(this.components);
            this.pnlMain.SuspendLayout();
            this.grpEntry.SuspendLayout();
            this.grpAll.SuspendLayout();
            this.pnlAve.SuspendLayout();
            this.pnlDatAve.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnClear);
            this.pnlMain.Controls.Add(this.btnBrowse);
            this.pnlMain.Controls.Add(this.txtPath);
            this.pnlMain.Controls.Add(this.lblPathHeader);
            this.pnlMain.Controls.Add(this.grpEntry);
            this.pnlMain.Controls.Add(this.grpAll);
            this.pnlMain.Controls.Add(this.btnSubEntry);
            this.pnlMain.Controls.Add(this.btnAddEntry);
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(600, 366);
            this.pnlMain.TabIndex = 85;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(538, 27);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(50, 23);
            this.btnClear.TabIndex = 15;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowse.Image")));
            this.btnBrowse.Location = new System.Drawing.Point(553, 4);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnBrowse.TabIndex = 24;
            this.btnBrowse.UseVisualStyleBackColor = true;
            // 
            // txtPath
            // 
            this.txtPath.AllowDrop = true;
            this.txtPath.Location = new System.Drawing.Point(37, 6);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(510, 19);
            this.txtPath.TabIndex = 23;
            // 
            // lblPathHeader
            // 
            this.lblPathHeader.AutoSize = true;
            this.lblPathHeader.Location = new System.Drawing.Point(4, 9);
            this.lblPathHeader.Name = "lblPathHeader";
            this.lblPathHeader.Size = new System.Drawing.Size(30, 12);
            this.lblPathHeader.TabIndex = 22;
            this.lblPathHeader.Text = "Path:";
            // 
            // grpEntry
            // 
            this.grpEntry.Controls.Add(this.lstvEntryFile);
            this.grpEntry.Controls.Add(this.lblEntryFileNum);
            this.grpEntry.Location = new System.Drawing.Point(325, 53);
            this.grpEntry.Name = "grpEntry";
            this.grpEntry.Size = new System.Drawing.Size(265, 305);
            this.grpEntry.TabIndex = 20;
            this.grpEntry.TabStop = false;
            this.grpEntry.Text = "Entry file";
            // 
            // lstvEntryFile
            // 
            this.lstvEntryFile.AllowDrop = true;
            this.lstvEntryFile.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstvEntryFile.HideSelection = false;
            this.lstvEntryFile.Location = new System.Drawing.Point(7, 37);
            this.lstvEntryFile.Name = "lstvEntryFile";
            this.lstvEntryFile.Size = new System.Drawing.Size(250, 263);
            this.lstvEntryFile.TabIndex = 14;
            this.lstvEntryFile.UseCompatibleStateImageBehavior = false;
            this.lstvEntryFile.View = System.Windows.Forms.View.Details;
            // 
            // lblEntryFileNum
            // 
            this.lblEntryFileNum.AutoSize = true;
            this.lblEntryFileNum.Location = new System.Drawing.Point(205, 22);
            this.lblEntryFileNum.Name = "lblEntryFileNum";
            this.lblEntryFileNum.Size = new System.Drawing.Size(47, 12);
            this.lblEntryFileNum.TabIndex = 13;
            this.lblEntryFileNum.Text = "NN files";
            // 
            // grpAll
            // 
            this.grpAll.Controls.Add(this.lstvAllFile);
            this.grpAll.Controls.Add(this.lblExtension);
            this.grpAll.Controls.Add(this.label1);
            this.grpAll.Controls.Add(this.txtFind);
            this.grpAll.Controls.Add(this.btnReload);
            this.grpAll.Location = new System.Drawing.Point(7, 53);
            this.grpAll.Name = "grpAll";
            this.grpAll.Size = new System.Drawing.Size(265, 305);
            this.grpAll.TabIndex = 19;
            this.grpAll.TabStop = false;
            this.grpAll.Text = "File list";
            // 
            // lstvAllFile
            // 
            this.lstvAllFile.FullRowSelect = true;
            this.lstvAllFile.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstvAllFile.HideSelection = false;
            this.lstvAllFile.Location = new System.Drawing.Point(7, 55);
            this.lstvAllFile.Name = "lstvAllFile";
            this.lstvAllFile.Size = new System.Drawing.Size(250, 245);
            this.lstvAllFile.TabIndex = 20;
            this.lstvAllFile.UseCompatibleStateImageBehavior = false;
            this.lstvAllFile.View = System.Windows.Forms.View.Details;
            // 
            // lblExtension
            // 
            this.lblExtension.AutoSize = true;
            this.lblExtension.Location = new System.Drawing.Point(7, 16);
            this.lblExtension.Name = "lblExtension";
            this.lblExtension.Size = new System.Drawing.Size(35, 12);
            this.lblExtension.TabIndex = 19;
            this.lblExtension.Text = "label4";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "Starts with:";
            // 
            // txtFind
            // 
            this.txtFind.Location = new System.Drawing.Point(70, 34);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(187, 19);
            this.txtFind.TabIndex = 15;
            // 
            // btnReload
            // 
            this.btnReload.Location = new System.Drawing.Point(208, 11);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(50, 23);
            this.btnReload.TabIndex = 14;
            this.btnReload.Text = "Reload";
            this.btnReload.UseVisualStyleBackColor = true;
            // 
            // btnSubEntry
            // 
            this.btnSubEntry.Location = new System.Drawing.Point(280, 217);
            this.btnSubEntry.Name = "btnSubEntry";
            this.btnSubEntry.Size = new System.Drawing.Size(40, 23);
            this.btnSubEntry.TabIndex = 17;
            this.btnSubEntry.Text = "<<";
            this.btnSubEntry.UseVisualStyleBackColor = true;
            // 
            // btnAddEntry
            // 
            this.btnAddEntry.Location = new System.Drawing.Point(280, 185);
            this.btnAddEntry.Name = "btnAddEntry";
            this.btnAddEntry.Size = new System.Drawing.Size(40, 23);
            this.btnAddEntry.TabIndex = 3;
            this.btnAddEntry.Text = ">>";
            this.btnAddEntry.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(514, 396);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 88;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(286, 396);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 86;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Visible = false;
            // 
            // btnEntry
            // 
            this.btnEntry.Location = new System.Drawing.Point(360, 396);
            this.btnEntry.Name = "btnEntry";
            this.btnEntry.Size = new System.Drawing.Size(75, 23);
            this.btnEntry.TabIndex = 87;
            this.btnEntry.Text = "Entry";
            this.btnEntry.UseVisualStyleBackColor = true;
            // 
            // pnlAve
            // 
            this.pnlAve.Controls.Add(this.label27);
            this.pnlAve.Controls.Add(this.label26);
            this.pnlAve.Controls.Add(this.ckbPrcAverage);
            this.pnlAve.Controls.Add(this.ckbPrcIndiv);
            this.pnlAve.Controls.Add(this.lblAveIdx);
            this.pnlAve.Controls.Add(this.txtRangeName);
            this.pnlAve.Location = new System.Drawing.Point(641, 78);
            this.pnlAve.Name = "pnlAve";
            this.pnlAve.Size = new System.Drawing.Size(600, 50);
            this.pnlAve.TabIndex = 89;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(4, 9);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(21, 12);
            this.label27.TabIndex = 22;
            this.label27.Text = "No:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(133, 28);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(80, 12);
            this.label26.TabIndex = 21;
            this.label26.Text = "Ave. file name:";
            // 
            // ckbPrcAverage
            // 
            this.ckbPrcAverage.AutoSize = true;
            this.ckbPrcAverage.Location = new System.Drawing.Point(60, 27);
            this.ckbPrcAverage.Name = "ckbPrcAverage";
            this.ckbPrcAverage.Size = new System.Drawing.Size(66, 16);
            this.ckbPrcAverage.TabIndex = 20;
            this.ckbPrcAverage.Text = "Average";
            this.ckbPrcAverage.UseVisualStyleBackColor = true;
            // 
            // ckbPrcIndiv
            // 
            this.ckbPrcIndiv.AutoSize = true;
            this.ckbPrcIndiv.Location = new System.Drawing.Point(60, 6);
            this.ckbPrcIndiv.Name = "ckbPrcIndiv";
            this.ckbPrcIndiv.Size = new System.Drawing.Size(72, 16);
            this.ckbPrcIndiv.TabIndex = 19;
            this.ckbPrcIndiv.Text = "Individual";
            this.ckbPrcIndiv.UseVisualStyleBackColor = true;
            // 
            // lblAveIdx
            // 
            this.lblAveIdx.AutoSize = true;
            this.lblAveIdx.Location = new System.Drawing.Point(23, 9);
            this.lblAveIdx.Name = "lblAveIdx";
            this.lblAveIdx.Size = new System.Drawing.Size(23, 12);
            this.lblAveIdx.TabIndex = 18;
            this.lblAveIdx.Text = "999";
            // 
            // txtRangeName
            // 
            this.txtRangeName.Location = new System.Drawing.Point(219, 25);
            this.txtRangeName.Name = "txtRangeName";
            this.txtRangeName.Size = new System.Drawing.Size(340, 19);
            this.txtRangeName.TabIndex = 17;
            // 
            // pnlDatAve
            // 
            this.pnlDatAve.Controls.Add(this.label3);
            this.pnlDatAve.Controls.Add(this.label49);
            this.pnlDatAve.Controls.Add(this.lblSubAveId);
            this.pnlDatAve.Controls.Add(this.txtSubAveName);
            this.pnlDatAve.Location = new System.Drawing.Point(641, 134);
            this.pnlDatAve.Name = "pnlDatAve";
            this.pnlDatAve.Size = new System.Drawing.Size(600, 30);
            this.pnlDatAve.TabIndex = 90;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(21, 12);
            this.label3.TabIndex = 23;
            this.label3.Text = "No:";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(61, 8);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(80, 12);
            this.label49.TabIndex = 18;
            this.label49.Text = "Average name:";
            // 
            // lblSubAveId
            // 
            this.lblSubAveId.AutoSize = true;
            this.lblSubAveId.Location = new System.Drawing.Point(23, 9);
            this.lblSubAveId.Name = "lblSubAveId";
            this.lblSubAveId.Size = new System.Drawing.Size(23, 12);
            this.lblSubAveId.TabIndex = 17;
            this.lblSubAveId.Text = "999";
            // 
            // txtSubAveName
            // 
            this.txtSubAveName.Location = new System.Drawing.Point(151, 5);
            this.txtSubAveName.Name = "txtSubAveName";
            this.txtSubAveName.Size = new System.Drawing.Size(405, 19);
            this.txtSubAveName.TabIndex = 16;
            // 
            // fmFileList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1228, 520);
            this.Controls.Add(this.pnlDatAve);
            this.Controls.Add(this.pnlAve);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEntry);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmFileList";
            this.Text = "FileList";
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.grpEntry.ResumeLayout(false);
            this.grpEntry.PerformLayout();
            this.grpAll.ResumeLayout(false);
            this.grpAll.PerformLayout();
            this.pnlAve.ResumeLayout(false);
            this.pnlAve.PerformLayout();
            this.pnlDatAve.ResumeLayout(false);
            this.pnlDatAve.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnSubEntry;
        private System.Windows.Forms.Button btnAddEntry;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnEntry;
        private System.Windows.Forms.Panel pnlAve;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckBox ckbPrcAverage;
        private System.Windows.Forms.CheckBox ckbPrcIndiv;
        private System.Windows.Forms.Label lblAveIdx;
        private System.Windows.Forms.TextBox txtRangeName;
        private System.Windows.Forms.Panel pnlDatAve;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label lblSubAveId;
        private System.Windows.Forms.TextBox txtSubAveName;
        private System.Windows.Forms.GroupBox grpAll;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFind;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.GroupBox grpEntry;
        private System.Windows.Forms.Label lblEntryFileNum;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblExtension;
        private System.Windows.Forms.ListView lstvEntryFile;
        private System.Windows.Forms.ListView lstvAllFile;
        private System.Windows.Forms.ToolTip ttpBtn;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblPathHeader;
        private System.Windows.Forms.Button btnClear;
    }
}
