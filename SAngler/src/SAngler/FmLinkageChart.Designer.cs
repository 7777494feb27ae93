namespace SAngler
{
    partial class fmLinkageChart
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmLinkageChart));
            this.dgPltHideList = new System.Windows.Forms.DataGridView();
            this.clH_Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clH_Std = new System.Windows.Forms.DataGridViewImageColumn();
            this.clH_Clr = new System.Windows.Forms.DataGridViewImageColumn();
            this.clH_File = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clH_Factor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clH_Conc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chtMain = new System.Windows.Forms.DataVisualization.Charting.Chart();
            ((System.ComponentModel.ISupportInitialize)(this.dgPltHideList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtMain)).BeginInit();
            this.SuspendLayout();
            // 
            // dgPltHideList
            // 
            this.dgPltHideList.AllowUserToAddRows = false;
            this.dgPltHideList.AllowUserToDeleteRows = false;
            this.dgPltHideList.AllowUserToResizeRows = false;
            this.dgPltHideList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgPltHideList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GrayText;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgPltHideList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgPltHideList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgPltHideList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clH_Id,
            this.clH_Std,
            this.clH_Clr,
            this.clH_File,
            this.clH_Factor,
            this.clH_Conc});
            this.dgPltHideList.EnableHeadersVisualStyles = false;
            this.dgPltHideList.Location = new System.Drawing.Point(339, 13);
            this.dgPltHideList.Name = "dgPltHideList";
            this.dgPltHideList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgPltHideList.RowHeadersVisible = false;
            this.dgPltHideList.RowTemplate.Height = 21;
            this.dgPltHideList.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgPltHideList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgPltHideList.Size = new System.Drawing.Size(1000, 8000);
            this.dgPltHideList.TabIndex = 65;
            // 
            // clH_Id
            // 
            this.clH_Id.HeaderText = "ID";
            this.clH_Id.Name = "clH_Id";
            this.clH_Id.ReadOnly = true;
            this.clH_Id.Visible = false;
            this.clH_Id.Width = 23;
            // 
            // clH_Std
            // 
            this.clH_Std.HeaderText = "STD";
            this.clH_Std.Name = "clH_Std";
            this.clH_Std.ReadOnly = true;
            this.clH_Std.Visible = false;
            this.clH_Std.Width = 36;
            // 
            // clH_Clr
            // 
            this.clH_Clr.HeaderText = "Clr";
            this.clH_Clr.Name = "clH_Clr";
            this.clH_Clr.ReadOnly = true;
            this.clH_Clr.Width = 35;
            // 
            // clH_File
            // 
            this.clH_File.HeaderText = "File";
            this.clH_File.Name = "clH_File";
            this.clH_File.ReadOnly = true;
            this.clH_File.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clH_File.Width = 550;
            // 
            // clH_Factor
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.clH_Factor.DefaultCellStyle = dataGridViewCellStyle2;
            this.clH_Factor.HeaderText = "Factor";
            this.clH_Factor.Name = "clH_Factor";
            this.clH_Factor.ReadOnly = true;
            this.clH_Factor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clH_Conc
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.clH_Conc.DefaultCellStyle = dataGridViewCellStyle3;
            this.clH_Conc.HeaderText = "Conc.";
            this.clH_Conc.Name = "clH_Conc";
            this.clH_Conc.ReadOnly = true;
            this.clH_Conc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // chtMain
            // 
            chartArea1.Name = "ChartArea1";
            this.chtMain.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chtMain.Legends.Add(legend1);
            this.chtMain.Location = new System.Drawing.Point(1, 1);
            this.chtMain.Name = "chtMain";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chtMain.Series.Add(series1);
            this.chtMain.Size = new System.Drawing.Size(300, 300);
            this.chtMain.TabIndex = 0;
            this.chtMain.Text = "chart1";
            // 
            // fmLinkageChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(943, 454);
            this.Controls.Add(this.dgPltHideList);
            this.Controls.Add(this.chtMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "fmLinkageChart";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "fmLinkageChart";
            ((System.ComponentModel.ISupportInitialize)(this.dgPltHideList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtMain)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart chtMain;
        private System.Windows.Forms.DataGridView dgPltHideList;
        private System.Windows.Forms.DataGridViewTextBoxColumn clH_Id;
        private System.Windows.Forms.DataGridViewImageColumn clH_Std;
        private System.Windows.Forms.DataGridViewImageColumn clH_Clr;
        private System.Windows.Forms.DataGridViewTextBoxColumn clH_File;
        private System.Windows.Forms.DataGridViewTextBoxColumn clH_Factor;
        private System.Windows.Forms.DataGridViewTextBoxColumn clH_Conc;
    }
}
