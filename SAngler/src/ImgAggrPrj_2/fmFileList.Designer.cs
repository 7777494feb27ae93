namespace ImgAggrPrj_2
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
            this.grpEntry = new System.Windows.Forms.GroupBox();
            this.lstvEntryFile = new System.Windows.Forms.ListView();
            this.lblEntryFileNum = new System.Windows.Forms.Label();
            this.grpAll = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lstvAllFile = new System.Windows.Forms.ListView();
            this.lblExtention = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblPathHeader = new System.Windows.Forms.Label();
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
            this.pnlMain.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.pnlMain.Controls.Add(this.grpEntry);
            this.pnlMain.Controls.Add(this.grpAll);
            this.pnlMain.Controls.Add(this.btnSubEntry);
            this.pnlMain.Controls.Add(this.btnAddEntry);
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(549, 346);
            this.pnlMain.TabIndex = 85;
            // 
            // grpEntry
            // 
            this.grpEntry.Controls.Add(this.lstvEntryFile);
            this.grpEntry.Controls.Add(this.lblEntryFileNum);
            this.grpEntry.Location = new System.Drawing.Point(300, 2);
            this.grpEntry.Name = "grpEntry";
            this.grpEntry.Size = new System.Drawing.Size(241, 325);
            this.grpEntry.TabIndex = 20;
            this.grpEntry.TabStop = false;
            this.grpEntry.Text = "Entry file";
            // 
            // lstvEntryFile
            // 
            this.lstvEntryFile.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstvEntryFile.Location = new System.Drawing.Point(7, 31);
            this.lstvEntryFile.Name = "lstvEntryFile";
            this.lstvEntryFile.Size = new System.Drawing.Size(225, 289);
            this.lstvEntryFile.TabIndex = 14;
            this.lstvEntryFile.UseCompatibleStateImageBehavior = false;
            this.lstvEntryFile.View = System.Windows.Forms.View.Details;
            this.lstvEntryFile.Enter += new System.EventHandler(this.control_Enter);
            this.lstvEntryFile.Leave += new System.EventHandler(this.control_Leave);
            this.lstvEntryFile.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstvEntryFile_MouseDoubleClick);
            this.lstvEntryFile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstvEntryFile_MouseDown);
            this.lstvEntryFile.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstvEntryFile_MouseMove);
            this.lstvEntryFile.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstvEntryFile_MouseUp);
            this.lstvEntryFile.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.lstvEntryFile_PreviewKeyDown);
            // 
            // lblEntryFileNum
            // 
            this.lblEntryFileNum.AutoSize = true;
            this.lblEntryFileNum.Location = new System.Drawing.Point(180, 16);
            this.lblEntryFileNum.Name = "lblEntryFileNum";
            this.lblEntryFileNum.Size = new System.Drawing.Size(47, 12);
            this.lblEntryFileNum.TabIndex = 13;
            this.lblEntryFileNum.Text = "NN files";
            // 
            // grpAll
            // 
            this.grpAll.Controls.Add(this.btnBrowse);
            this.grpAll.Controls.Add(this.lstvAllFile);
            this.grpAll.Controls.Add(this.lblExtention);
            this.grpAll.Controls.Add(this.txtPath);
            this.grpAll.Controls.Add(this.lblPathHeader);
            this.grpAll.Controls.Add(this.label1);
            this.grpAll.Controls.Add(this.txtFind);
            this.grpAll.Controls.Add(this.btnReload);
            this.grpAll.Location = new System.Drawing.Point(7, 2);
            this.grpAll.Name = "grpAll";
            this.grpAll.Size = new System.Drawing.Size(241, 325);
            this.grpAll.TabIndex = 19;
            this.grpAll.TabStop = false;
            this.grpAll.Text = "File list";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowse.Image")));
            this.btnBrowse.Location = new System.Drawing.Point(198, 9);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(35, 23);
            this.btnBrowse.TabIndex = 21;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lstvAllFile
            // 
            this.lstvAllFile.FullRowSelect = true;
            this.lstvAllFile.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstvAllFile.Location = new System.Drawing.Point(7, 75);
            this.lstvAllFile.Name = "lstvAllFile";
            this.lstvAllFile.Size = new System.Drawing.Size(225, 245);
            this.lstvAllFile.TabIndex = 20;
            this.lstvAllFile.UseCompatibleStateImageBehavior = false;
            this.lstvAllFile.View = System.Windows.Forms.View.Details;
            this.lstvAllFile.Enter += new System.EventHandler(this.control_Enter);
            this.lstvAllFile.Leave += new System.EventHandler(this.control_Leave);
            this.lstvAllFile.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstvAllFile_MouseDoubleClick);
            this.lstvAllFile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstvAllFile_MouseDown);
            this.lstvAllFile.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstvAllFile_MouseMove);
            this.lstvAllFile.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstvAllFile_MouseUp);
            this.lstvAllFile.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.lstvAllFile_PreviewKeyDown);
            // 
            // lblExtention
            // 
            this.lblExtention.AutoSize = true;
            this.lblExtention.Location = new System.Drawing.Point(7, 36);
            this.lblExtention.Name = "lblExtention";
            this.lblExtention.Size = new System.Drawing.Size(35, 12);
            this.lblExtention.TabIndex = 19;
            this.lblExtention.Text = "label4";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(39, 12);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(158, 19);
            this.txtPath.TabIndex = 18;
            this.txtPath.Enter += new System.EventHandler(this.txtPath_Enter);
            this.txtPath.Leave += new System.EventHandler(this.txtPath_Leave);
            // 
            // lblPathHeader
            // 
            this.lblPathHeader.AutoSize = true;
            this.lblPathHeader.Location = new System.Drawing.Point(6, 15);
            this.lblPathHeader.Name = "lblPathHeader";
            this.lblPathHeader.Size = new System.Drawing.Size(30, 12);
            this.lblPathHeader.TabIndex = 17;
            this.lblPathHeader.Text = "Path:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "Starts with:";
            // 
            // txtFind
            // 
            this.txtFind.Location = new System.Drawing.Point(70, 54);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(162, 19);
            this.txtFind.TabIndex = 15;
            this.txtFind.TextChanged += new System.EventHandler(this.txtFind_TextChanged);
            this.txtFind.Enter += new System.EventHandler(this.control_Enter);
            this.txtFind.Leave += new System.EventHandler(this.control_Leave);
            // 
            // btnReload
            // 
            this.btnReload.Location = new System.Drawing.Point(183, 31);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(50, 23);
            this.btnReload.TabIndex = 14;
            this.btnReload.Text = "Reload";
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // btnSubEntry
            // 
            this.btnSubEntry.Location = new System.Drawing.Point(254, 195);
            this.btnSubEntry.Name = "btnSubEntry";
            this.btnSubEntry.Size = new System.Drawing.Size(40, 23);
            this.btnSubEntry.TabIndex = 17;
            this.btnSubEntry.Text = "<<";
            this.btnSubEntry.UseVisualStyleBackColor = true;
            this.btnSubEntry.Click += new System.EventHandler(this.btnSubEntry_Click);
            // 
            // btnAddEntry
            // 
            this.btnAddEntry.Location = new System.Drawing.Point(254, 163);
            this.btnAddEntry.Name = "btnAddEntry";
            this.btnAddEntry.Size = new System.Drawing.Size(40, 23);
            this.btnAddEntry.TabIndex = 3;
            this.btnAddEntry.Text = ">>";
            this.btnAddEntry.UseVisualStyleBackColor = true;
            this.btnAddEntry.Click += new System.EventHandler(this.btnAddEntry_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(457, 366);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 88;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(229, 366);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 86;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Visible = false;
            // 
            // btnEntry
            // 
            this.btnEntry.Location = new System.Drawing.Point(303, 366);
            this.btnEntry.Name = "btnEntry";
            this.btnEntry.Size = new System.Drawing.Size(75, 23);
            this.btnEntry.TabIndex = 87;
            this.btnEntry.Text = "Entry";
            this.btnEntry.UseVisualStyleBackColor = true;
            this.btnEntry.Click += new System.EventHandler(this.btnEntry_Click);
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
            this.pnlAve.Size = new System.Drawing.Size(549, 50);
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
            this.ckbPrcAverage.CheckedChanged += new System.EventHandler(this.ckbPrcAverage_CheckedChanged);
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
            this.txtRangeName.Size = new System.Drawing.Size(312, 19);
            this.txtRangeName.TabIndex = 17;
            this.txtRangeName.Enter += new System.EventHandler(this.control_Enter);
            this.txtRangeName.Leave += new System.EventHandler(this.control_Leave);
            // 
            // pnlDatAve
            // 
            this.pnlDatAve.Controls.Add(this.label3);
            this.pnlDatAve.Controls.Add(this.label49);
            this.pnlDatAve.Controls.Add(this.lblSubAveId);
            this.pnlDatAve.Controls.Add(this.txtSubAveName);
            this.pnlDatAve.Location = new System.Drawing.Point(641, 134);
            this.pnlDatAve.Name = "pnlDatAve";
            this.pnlDatAve.Size = new System.Drawing.Size(549, 30);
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
            this.txtSubAveName.Size = new System.Drawing.Size(380, 19);
            this.txtSubAveName.TabIndex = 16;
            this.txtSubAveName.Enter += new System.EventHandler(this.control_Enter);
            this.txtSubAveName.Leave += new System.EventHandler(this.control_Leave);
            // 
            // fmFileList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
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
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.fmFileList_FormClosed);
            this.pnlMain.ResumeLayout(false);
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
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblPathHeader;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblExtention;
        private System.Windows.Forms.ListView lstvEntryFile;
        private System.Windows.Forms.ListView lstvAllFile;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.ToolTip ttpBtn;
    }
}
