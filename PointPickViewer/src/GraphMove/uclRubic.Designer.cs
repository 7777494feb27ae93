namespace GraphMove
{
    partial class uclRubic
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

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.pictBox = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblInclination = new System.Windows.Forms.Label();
            this.lblRotation = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblHeadR = new System.Windows.Forms.Label();
            this.lblR = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictBox
            // 
            this.pictBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictBox.Location = new System.Drawing.Point(5, 4);
            this.pictBox.Name = "pictBox";
            this.pictBox.Size = new System.Drawing.Size(75, 75);
            this.pictBox.TabIndex = 0;
            this.pictBox.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(2, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 11);
            this.label1.TabIndex = 1;
            this.label1.Text = "Inc:";
            // 
            // lblInclination
            // 
            this.lblInclination.AutoSize = true;
            this.lblInclination.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblInclination.Location = new System.Drawing.Point(27, 80);
            this.lblInclination.Name = "lblInclination";
            this.lblInclination.Size = new System.Drawing.Size(56, 11);
            this.lblInclination.TabIndex = 2;
            this.lblInclination.Text = "xxx (xx.xxx)";
            // 
            // lblRotation
            // 
            this.lblRotation.AutoSize = true;
            this.lblRotation.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRotation.Location = new System.Drawing.Point(27, 90);
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.Size = new System.Drawing.Size(31, 11);
            this.lblRotation.TabIndex = 3;
            this.lblRotation.Text = "label3";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(2, 90);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 11);
            this.label4.TabIndex = 4;
            this.label4.Text = "Rot:";
            // 
            // lblHeadR
            // 
            this.lblHeadR.AutoSize = true;
            this.lblHeadR.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblHeadR.Location = new System.Drawing.Point(2, 100);
            this.lblHeadR.Name = "lblHeadR";
            this.lblHeadR.Size = new System.Drawing.Size(11, 11);
            this.lblHeadR.TabIndex = 7;
            this.lblHeadR.Text = "r:";
            // 
            // lblR
            // 
            this.lblR.AutoSize = true;
            this.lblR.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblR.Location = new System.Drawing.Point(27, 100);
            this.lblR.Name = "lblR";
            this.lblR.Size = new System.Drawing.Size(11, 11);
            this.lblR.TabIndex = 10;
            this.lblR.Text = "r:";
            // 
            // uclRubic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lblR);
            this.Controls.Add(this.lblHeadR);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblRotation);
            this.Controls.Add(this.lblInclination);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictBox);
            this.Name = "uclRubic";
            this.Size = new System.Drawing.Size(85, 111);
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblInclination;
        private System.Windows.Forms.Label lblRotation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblHeadR;
        private System.Windows.Forms.Label lblR;
    }
}
