namespace PointPickViewer
{
    partial class fmCaptureSetting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vareable
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnEntry;
        private System.Windows.Forms.Panel pnlCapture;
        private System.Windows.Forms.GroupBox grpCapture;
        private System.Windows.Forms.CheckBox ckbCapScale;
        private System.Windows.Forms.NumericUpDown ntbCapImgHeight;
        private System.Windows.Forms.NumericUpDown ntbCapImgWidth;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pctPltImg;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.NumericUpDown ntbCapImgFont;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.Label lblActionMessage;
        private System.Windows.Forms.TrackBar trbScale;
        private System.Windows.Forms.Label lblScale;
        private System.Windows.Forms.Button btnSizeReset;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmCaptureSetting));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnEntry = new System.Windows.Forms.Button();
            this.pnlCapture = new System.Windows.Forms.Panel();
            this.grpCapture = new System.Windows.Forms.GroupBox();
            this.btnSizeReset = new System.Windows.Forms.Button();
            this.trbScale = new System.Windows.Forms.TrackBar();
            this.lblScale = new System.Windows.Forms.Label();
            this.btnPreview = new System.Windows.Forms.Button();
            this.ntbCapImgFont = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.ckbCapScale = new System.Windows.Forms.CheckBox();
            this.ntbCapImgHeight = new System.Windows.Forms.NumericUpDown();
            this.ntbCapImgWidth = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.pctPltImg = new System.Windows.Forms.PictureBox();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.lblActionMessage = new System.Windows.Forms.Label();
            this.pnlCapture.SuspendLayout();
            this.grpCapture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trbScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbCapImgFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbCapImgHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbCapImgWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPltImg)).BeginInit();
            this.pnlAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(580, 479);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 64;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnEntry
            // 
            this.btnEntry.Location = new System.Drawing.Point(453, 479);
            this.btnEntry.Name = "btnEntry";
            this.btnEntry.Size = new System.Drawing.Size(75, 23);
            this.btnEntry.TabIndex = 63;
            this.btnEntry.Text = "Save";
            this.btnEntry.UseVisualStyleBackColor = true;
            // 
            // pnlCapture
            // 
            this.pnlCapture.Controls.Add(this.grpCapture);
            this.pnlCapture.Location = new System.Drawing.Point(5, 2);
            this.pnlCapture.Name = "pnlCapture";
            this.pnlCapture.Size = new System.Drawing.Size(1005, 453);
            this.pnlCapture.TabIndex = 62;
            // 
            // grpCapture
            // 
            this.grpCapture.Controls.Add(this.btnSizeReset);
            this.grpCapture.Controls.Add(this.trbScale);
            this.grpCapture.Controls.Add(this.lblScale);
            this.grpCapture.Controls.Add(this.btnPreview);
            this.grpCapture.Controls.Add(this.ntbCapImgFont);
            this.grpCapture.Controls.Add(this.label1);
            this.grpCapture.Controls.Add(this.ckbCapScale);
            this.grpCapture.Controls.Add(this.ntbCapImgHeight);
            this.grpCapture.Controls.Add(this.ntbCapImgWidth);
            this.grpCapture.Controls.Add(this.label7);
            this.grpCapture.Controls.Add(this.label5);
            this.grpCapture.Controls.Add(this.pctPltImg);
            this.grpCapture.Location = new System.Drawing.Point(3, 5);
            this.grpCapture.Name = "grpCapture";
            this.grpCapture.Size = new System.Drawing.Size(955, 432);
            this.grpCapture.TabIndex = 0;
            this.grpCapture.TabStop = false;
            // 
            // btnSizeReset
            // 
            this.btnSizeReset.Location = new System.Drawing.Point(121, 33);
            this.btnSizeReset.Name = "btnSizeReset";
            this.btnSizeReset.Size = new System.Drawing.Size(55, 23);
            this.btnSizeReset.TabIndex = 67;
            this.btnSizeReset.Text = "Reset";
            this.btnSizeReset.UseVisualStyleBackColor = true;
            // 
            // trbScale
            // 
            this.trbScale.AutoSize = false;
            this.trbScale.Location = new System.Drawing.Point(140, 365);
            this.trbScale.Margin = new System.Windows.Forms.Padding(1);
            this.trbScale.Name = "trbScale";
            this.trbScale.Size = new System.Drawing.Size(300, 20);
            this.trbScale.TabIndex = 66;
            this.trbScale.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            // 
            // lblScale
            // 
            this.lblScale.AutoSize = true;
            this.lblScale.Location = new System.Drawing.Point(472, 366);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(35, 12);
            this.lblScale.TabIndex = 65;
            this.lblScale.Text = "Width:";
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(453, 37);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(55, 23);
            this.btnPreview.TabIndex = 64;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = true;
            // 
            // ntbCapImgFont
            // 
            this.ntbCapImgFont.Location = new System.Drawing.Point(325, 13);
            this.ntbCapImgFont.Name = "ntbCapImgFont";
            this.ntbCapImgFont.Size = new System.Drawing.Size(55, 19);
            this.ntbCapImgFont.TabIndex = 13;
            this.ntbCapImgFont.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(287, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "Font:";
            // 
            // ckbCapScale
            // 
            this.ckbCapScale.AutoSize = true;
            this.ckbCapScale.Location = new System.Drawing.Point(129, 14);
            this.ckbCapScale.Name = "ckbCapScale";
            this.ckbCapScale.Size = new System.Drawing.Size(98, 16);
            this.ckbCapScale.TabIndex = 11;
            this.ckbCapScale.Text = "Fixed the rate.";
            this.ckbCapScale.UseVisualStyleBackColor = true;
            // 
            // ntbCapImgHeight
            // 
            this.ntbCapImgHeight.Location = new System.Drawing.Point(54, 37);
            this.ntbCapImgHeight.Name = "ntbCapImgHeight";
            this.ntbCapImgHeight.Size = new System.Drawing.Size(55, 19);
            this.ntbCapImgHeight.TabIndex = 10;
            this.ntbCapImgHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ntbCapImgWidth
            // 
            this.ntbCapImgWidth.Location = new System.Drawing.Point(54, 14);
            this.ntbCapImgWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ntbCapImgWidth.Name = "ntbCapImgWidth";
            this.ntbCapImgWidth.Size = new System.Drawing.Size(55, 19);
            this.ntbCapImgWidth.TabIndex = 9;
            this.ntbCapImgWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbCapImgWidth.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 40);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "Height:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "Width:";
            // 
            // pctPltImg
            // 
            this.pctPltImg.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.pctPltImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctPltImg.InitialImage = null;
            this.pctPltImg.Location = new System.Drawing.Point(8, 63);
            this.pctPltImg.Name = "pctPltImg";
            this.pctPltImg.Size = new System.Drawing.Size(500, 300);
            this.pctPltImg.TabIndex = 6;
            this.pctPltImg.TabStop = false;
            // 
            // pnlAction
            // 
            this.pnlAction.BackColor = System.Drawing.SystemColors.Control;
            this.pnlAction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAction.Controls.Add(this.lblActionMessage);
            this.pnlAction.Location = new System.Drawing.Point(676, 461);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(300, 100);
            this.pnlAction.TabIndex = 66;
            // 
            // lblActionMessage
            // 
            this.lblActionMessage.AutoSize = true;
            this.lblActionMessage.Font = new System.Drawing.Font("MS UI Gothic", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblActionMessage.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblActionMessage.Location = new System.Drawing.Point(71, 17);
            this.lblActionMessage.Name = "lblActionMessage";
            this.lblActionMessage.Size = new System.Drawing.Size(195, 40);
            this.lblActionMessage.TabIndex = 22;
            this.lblActionMessage.Text = "Drawing ...";
            // 
            // fmCaptureSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1019, 561);
            this.Controls.Add(this.pnlAction);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnEntry);
            this.Controls.Add(this.pnlCapture);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "fmCaptureSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "fmCaptureSetting";
            this.pnlCapture.ResumeLayout(false);
            this.grpCapture.ResumeLayout(false);
            this.grpCapture.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trbScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbCapImgFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbCapImgHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbCapImgWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPltImg)).EndInit();
            this.pnlAction.ResumeLayout(false);
            this.pnlAction.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
