namespace SAngler
{
    partial class uclAnaControl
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

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.grpAnalysis = new System.Windows.Forms.GroupBox();
            this.lblNotice = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.btnListBrowse = new System.Windows.Forms.Button();
            this.lblListNum = new System.Windows.Forms.Label();
            this.btnListDelete = new System.Windows.Forms.Button();
            this.btnListClear = new System.Windows.Forms.Button();
            this.lstAnalysisList = new System.Windows.Forms.ListBox();
            this.btnKratky = new System.Windows.Forms.Button();
            this.btnGuinier = new System.Windows.Forms.Button();
            this.btnLnY = new System.Windows.Forms.Button();
            this.btnNKratky = new System.Windows.Forms.Button();
            this.grpAnalysis.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpAnalysis
            // 
            this.grpAnalysis.Controls.Add(this.lblNotice);
            this.grpAnalysis.Controls.Add(this.label28);
            this.grpAnalysis.Controls.Add(this.btnListBrowse);
            this.grpAnalysis.Controls.Add(this.lblListNum);
            this.grpAnalysis.Controls.Add(this.btnListDelete);
            this.grpAnalysis.Controls.Add(this.btnListClear);
            this.grpAnalysis.Controls.Add(this.lstAnalysisList);
            this.grpAnalysis.Location = new System.Drawing.Point(7, 7);
            this.grpAnalysis.Name = "grpAnalysis";
            this.grpAnalysis.Size = new System.Drawing.Size(548, 531);
            this.grpAnalysis.TabIndex = 63;
            this.grpAnalysis.TabStop = false;
            this.grpAnalysis.Text = "Analysis";
            // 
            // lblNotice
            // 
            this.lblNotice.AutoSize = true;
            this.lblNotice.Location = new System.Drawing.Point(10, 35);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(41, 12);
            this.lblNotice.TabIndex = 7;
            this.lblNotice.Text = "label35";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(10, 18);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(352, 12);
            this.label28.TabIndex = 6;
            this.label28.Text = "* Please drag and drop the analysis file (*.dat) to the listbox below.";
            // 
            // btnListBrowse
            // 
            this.btnListBrowse.Location = new System.Drawing.Point(482, 52);
            this.btnListBrowse.Name = "btnListBrowse";
            this.btnListBrowse.Size = new System.Drawing.Size(55, 23);
            this.btnListBrowse.TabIndex = 5;
            this.btnListBrowse.Text = "Browse";
            this.btnListBrowse.UseVisualStyleBackColor = true;
            // 
            // lblListNum
            // 
            this.lblListNum.AutoSize = true;
            this.lblListNum.Location = new System.Drawing.Point(432, 501);
            this.lblListNum.Name = "lblListNum";
            this.lblListNum.Size = new System.Drawing.Size(41, 12);
            this.lblListNum.TabIndex = 4;
            this.lblListNum.Text = "label49";
            // 
            // btnListDelete
            // 
            this.btnListDelete.Location = new System.Drawing.Point(482, 98);
            this.btnListDelete.Name = "btnListDelete";
            this.btnListDelete.Size = new System.Drawing.Size(55, 23);
            this.btnListDelete.TabIndex = 2;
            this.btnListDelete.Text = "Delete";
            this.btnListDelete.UseVisualStyleBackColor = true;
            // 
            // btnListClear
            // 
            this.btnListClear.Location = new System.Drawing.Point(482, 75);
            this.btnListClear.Name = "btnListClear";
            this.btnListClear.Size = new System.Drawing.Size(55, 23);
            this.btnListClear.TabIndex = 1;
            this.btnListClear.Text = "Clear";
            this.btnListClear.UseVisualStyleBackColor = true;
            // 
            // lstAnalysisList
            // 
            this.lstAnalysisList.AllowDrop = true;
            this.lstAnalysisList.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstAnalysisList.FormattingEnabled = true;
            this.lstAnalysisList.HorizontalScrollbar = true;
            this.lstAnalysisList.Location = new System.Drawing.Point(11, 52);
            this.lstAnalysisList.Name = "lstAnalysisList";
            this.lstAnalysisList.Size = new System.Drawing.Size(465, 446);
            this.lstAnalysisList.TabIndex = 0;
            // 
            // btnKratky
            // 
            this.btnKratky.Location = new System.Drawing.Point(157, 576);
            this.btnKratky.Name = "btnKratky";
            this.btnKratky.Size = new System.Drawing.Size(75, 23);
            this.btnKratky.TabIndex = 62;
            this.btnKratky.Text = "Kratky";
            this.btnKratky.UseVisualStyleBackColor = true;
            // 
            // btnGuinier
            // 
            this.btnGuinier.Location = new System.Drawing.Point(82, 576);
            this.btnGuinier.Name = "btnGuinier";
            this.btnGuinier.Size = new System.Drawing.Size(75, 23);
            this.btnGuinier.TabIndex = 61;
            this.btnGuinier.Text = "Guinier";
            this.btnGuinier.UseVisualStyleBackColor = true;
            // 
            // btnLnY
            // 
            this.btnLnY.Location = new System.Drawing.Point(7, 576);
            this.btnLnY.Name = "btnLnY";
            this.btnLnY.Size = new System.Drawing.Size(75, 23);
            this.btnLnY.TabIndex = 60;
            this.btnLnY.Text = "LogY";
            this.btnLnY.UseVisualStyleBackColor = true;
            // 
            // btnNKratky
            // 
            this.btnNKratky.Location = new System.Drawing.Point(232, 576);
            this.btnNKratky.Name = "btnNKratky";
            this.btnNKratky.Size = new System.Drawing.Size(75, 23);
            this.btnNKratky.TabIndex = 64;
            this.btnNKratky.Text = "N_Kratky";
            this.btnNKratky.UseVisualStyleBackColor = true;
            // 
            // uclAnaControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnNKratky);
            this.Controls.Add(this.grpAnalysis);
            this.Controls.Add(this.btnKratky);
            this.Controls.Add(this.btnGuinier);
            this.Controls.Add(this.btnLnY);
            this.Name = "uclAnaControl";
            this.Size = new System.Drawing.Size(1141, 629);
            this.grpAnalysis.ResumeLayout(false);
            this.grpAnalysis.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpAnalysis;
        private System.Windows.Forms.Label lblNotice;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Button btnListBrowse;
        private System.Windows.Forms.Label lblListNum;
        private System.Windows.Forms.Button btnListDelete;
        private System.Windows.Forms.Button btnListClear;
        private System.Windows.Forms.ListBox lstAnalysisList;
        private System.Windows.Forms.Button btnKratky;
        private System.Windows.Forms.Button btnGuinier;
        private System.Windows.Forms.Button btnLnY;
        private System.Windows.Forms.Button btnNKratky;
    }
}
