namespace SAngler
{
    partial class fmAbout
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmAbout));
            this.lblApplication = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.pbxIcon = new System.Windows.Forms.PictureBox();
            this.rtxtMemo = new System.Windows.Forms.RichTextBox();
            this.rtxMemo2 = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblApplication
            // 
            this.lblApplication.AutoSize = true;
            this.lblApplication.Font = new System.Drawing.Font("MS UI Gothic", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblApplication.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblApplication.Location = new System.Drawing.Point(97, 24);
            this.lblApplication.Name = "lblApplication";
            this.lblApplication.Size = new System.Drawing.Size(230, 29);
            this.lblApplication.TabIndex = 4;
            this.lblApplication.Text = "ApplicationName";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblVersion.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblVersion.Location = new System.Drawing.Point(244, 61);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(58, 16);
            this.lblVersion.TabIndex = 3;
            this.lblVersion.Text = "Version";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(159, 450);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // pbxIcon
            // 
            this.pbxIcon.Image = ((System.Drawing.Image)(resources.GetObject("pbxIcon.Image")));
            this.pbxIcon.Location = new System.Drawing.Point(27, 14);
            this.pbxIcon.Name = "pbxIcon";
            this.pbxIcon.Size = new System.Drawing.Size(64, 64);
            this.pbxIcon.TabIndex = 1;
            this.pbxIcon.TabStop = false;
            // 
            // rtxtMemo
            // 
            this.rtxtMemo.BackColor = System.Drawing.SystemColors.Control;
            this.rtxtMemo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxtMemo.Location = new System.Drawing.Point(29, 102);
            this.rtxtMemo.Name = "rtxtMemo";
            this.rtxtMemo.ReadOnly = true;
            this.rtxtMemo.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtxtMemo.Size = new System.Drawing.Size(383, 70);
            this.rtxtMemo.TabIndex = 0;
            this.rtxtMemo.Text = "Memo";
            // 
            // rtxMemo2
            // 
            this.rtxMemo2.BackColor = System.Drawing.SystemColors.Control;
            this.rtxMemo2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxMemo2.Location = new System.Drawing.Point(29, 200);
            this.rtxMemo2.Name = "rtxMemo2";
            this.rtxMemo2.ReadOnly = true;
            this.rtxMemo2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtxMemo2.Size = new System.Drawing.Size(385, 129);
            this.rtxMemo2.TabIndex = 6;
            this.rtxMemo2.Text = "Memo";
            // 
            // fmAbout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(432, 485);
            this.Controls.Add(this.rtxMemo2);
            this.Controls.Add(this.rtxtMemo);
            this.Controls.Add(this.pbxIcon);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblApplication);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.pbxIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblApplication;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.PictureBox pbxIcon;
        private System.Windows.Forms.RichTextBox rtxtMemo;
        private System.Windows.Forms.RichTextBox rtxMemo2;
    }
}
