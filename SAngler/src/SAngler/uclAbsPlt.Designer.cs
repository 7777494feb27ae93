namespace SAngler
{
    partial class uclAbsPlt
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は false を指定します。</param>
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
            this.chtAbs = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.grpResult = new System.Windows.Forms.GroupBox();
            this.btnSetAverage = new System.Windows.Forms.Button();
            this.uclCf = new SAngler.uclNumericUpDownControl();
            this.label4 = new System.Windows.Forms.Label();
            this.ntbPltFactor = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.txtIntercept = new System.Windows.Forms.TextBox();
            this.ntbRngMin = new System.Windows.Forms.NumericUpDown();
            this.lblRngTo = new System.Windows.Forms.Label();
            this.ntbRngMax = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.lblResultFile = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblResultDate = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.grpResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtAbs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbPltFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngMax)).BeginInit();
            this.SuspendLayout();
            // 
            // chtAbs
            // 
            this.chtAbs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chtAbs.Location = new System.Drawing.Point(3, 3);
            this.chtAbs.Name = "chtAbs";
            this.chtAbs.Size = new System.Drawing.Size(625, 510);
            this.chtAbs.TabIndex = 1;
            // 
            // grpResult
            // 
            this.grpResult.Controls.Add(this.lblResultDate);
            this.grpResult.Controls.Add(this.label6);
            this.grpResult.Controls.Add(this.btnSetAverage);
            this.grpResult.Controls.Add(this.uclCf);
            this.grpResult.Controls.Add(this.label4);
            this.grpResult.Controls.Add(this.ntbPltFactor);
            this.grpResult.Controls.Add(this.label3);
            this.grpResult.Controls.Add(this.txtIntercept);
            this.grpResult.Controls.Add(this.ntbRngMin);
            this.grpResult.Controls.Add(this.lblRngTo);
            this.grpResult.Controls.Add(this.ntbRngMax);
            this.grpResult.Controls.Add(this.label2);
            this.grpResult.Controls.Add(this.lblResultFile);
            this.grpResult.Controls.Add(this.label1);
            this.grpResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpResult.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpResult.Location = new System.Drawing.Point(3, 520);
            this.grpResult.Name = "grpResult";
            this.grpResult.Size = new System.Drawing.Size(625, 130);
            this.grpResult.TabIndex = 0;
            this.grpResult.TabStop = false;
            this.grpResult.Text = "Result";
            this.grpResult.DragDrop += new System.Windows.Forms.DragEventHandler(this.grpResult_DragDrop);
            this.grpResult.DragEnter += new System.Windows.Forms.DragEventHandler(this.grpResult_DragEnter);
            // 
            // btnSetAverage
            // 
            this.btnSetAverage.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSetAverage.Location = new System.Drawing.Point(480, 98);
            this.btnSetAverage.Name = "btnSetAverage";
            this.btnSetAverage.Size = new System.Drawing.Size(55, 23);
            this.btnSetAverage.TabIndex = 31;
            this.btnSetAverage.Text = "Set";
            this.btnSetAverage.UseVisualStyleBackColor = true;
            this.btnSetAverage.Click += new System.EventHandler(this.btnSetAverage_Click);
            // 
            // uclCf
            // 
            this.uclCf.Location = new System.Drawing.Point(257, 67);
            this.uclCf.Name = "uclCf";
            this.uclCf.Size = new System.Drawing.Size(130, 53);
            this.uclCf.TabIndex = 30;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(240, 86);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 29;
            this.label4.Text = "=";
            // 
            // ntbPltFactor
            // 
            this.ntbPltFactor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ntbPltFactor.Location = new System.Drawing.Point(132, 83);
            this.ntbPltFactor.Name = "ntbPltFactor";
            this.ntbPltFactor.Size = new System.Drawing.Size(100, 19);
            this.ntbPltFactor.TabIndex = 28;
            this.ntbPltFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbPltFactor.ValueChanged += new System.EventHandler(this.ntbPltFactor_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(115, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 27;
            this.label3.Text = "/";
            // 
            // txtIntercept
            // 
            this.txtIntercept.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.txtIntercept.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtIntercept.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtIntercept.Location = new System.Drawing.Point(9, 83);
            this.txtIntercept.Name = "txtIntercept";
            this.txtIntercept.ReadOnly = true;
            this.txtIntercept.Size = new System.Drawing.Size(100, 19);
            this.txtIntercept.TabIndex = 26;
            this.txtIntercept.TabStop = false;
            this.txtIntercept.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ntbRngMin
            // 
            this.ntbRngMin.DecimalPlaces = 5;
            this.ntbRngMin.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ntbRngMin.Location = new System.Drawing.Point(80, 58);
            this.ntbRngMin.Name = "ntbRngMin";
            this.ntbRngMin.Size = new System.Drawing.Size(80, 19);
            this.ntbRngMin.TabIndex = 25;
            this.ntbRngMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbRngMin.ValueChanged += new System.EventHandler(this.ntbRng_ValueChanged);
            // 
            // lblRngTo
            // 
            this.lblRngTo.AutoSize = true;
            this.lblRngTo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRngTo.Location = new System.Drawing.Point(163, 59);
            this.lblRngTo.Name = "lblRngTo";
            this.lblRngTo.Size = new System.Drawing.Size(14, 16);
            this.lblRngTo.TabIndex = 34;
            this.lblRngTo.Text = "-";
            // 
            // ntbRngMax
            // 
            this.ntbRngMax.DecimalPlaces = 5;
            this.ntbRngMax.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ntbRngMax.Location = new System.Drawing.Point(180, 58);
            this.ntbRngMax.Name = "ntbRngMax";
            this.ntbRngMax.Size = new System.Drawing.Size(80, 19);
            this.ntbRngMax.TabIndex = 35;
            this.ntbRngMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbRngMax.ValueChanged += new System.EventHandler(this.ntbRng_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(6, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 16);
            this.label2.TabIndex = 24;
            this.label2.Text = "Q Range:";
            // 
            // lblResultFile
            // 
            this.lblResultFile.AutoSize = true;
            this.lblResultFile.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblResultFile.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblResultFile.Location = new System.Drawing.Point(42, 21);
            this.lblResultFile.Name = "lblResultFile";
            this.lblResultFile.Size = new System.Drawing.Size(87, 16);
            this.lblResultFile.TabIndex = 1;
            this.lblResultFile.Text = "lblResultFile";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(6, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "File:";
            // 
            // lblResultDate
            // 
            this.lblResultDate.AutoSize = true;
            this.lblResultDate.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblResultDate.ForeColor = System.Drawing.Color.MediumBlue;
            this.lblResultDate.Location = new System.Drawing.Point(50, 40);
            this.lblResultDate.Name = "lblResultDate";
            this.lblResultDate.Size = new System.Drawing.Size(96, 16);
            this.lblResultDate.TabIndex = 33;
            this.lblResultDate.Text = "lblResultDate";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(6, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 16);
            this.label6.TabIndex = 32;
            this.label6.Text = "Date:";
            // 
            // uclAbsPlt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.chtAbs);
            this.Controls.Add(this.grpResult);
            this.Name = "uclAbsPlt";
            this.Size = new System.Drawing.Size(635, 660);
            this.grpResult.ResumeLayout(false);
            this.grpResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtAbs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbPltFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ntbRngMax)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpResult;
        private System.Windows.Forms.Label lblResultFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown ntbRngMin;
        private System.Windows.Forms.Label lblRngTo;
        private System.Windows.Forms.NumericUpDown ntbRngMax;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown ntbPltFactor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtIntercept;
        private uclNumericUpDownControl uclCf;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnSetAverage;
        private System.Windows.Forms.DataVisualization.Charting.Chart chtAbs;
        private System.Windows.Forms.Label lblResultDate;
        private System.Windows.Forms.Label label6;
    }
}
