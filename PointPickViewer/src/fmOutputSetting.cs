/*
 * Presents a dialog with two checkboxes, both checked at the start, and OK and Cancel buttons that
 * close it through their DialogResult. After the dialog closes, the caller reads OutputMode, which
 * ORs together the Image and Data flags of the boxes that are checked. For example, with only Data
 * checked, the result is None | Data.
 */
using System;
using System.Windows.Forms;

namespace PointPickViewer
{
    /// <summary>
    /// 3Dデータ出力の選択画面：画像（Image）とデータ（Data）のどちらを出力するか選ぶ
    /// </summary>
    public class fmOutputSetting : Form
    {
        private CheckBox ckbImage;
        private CheckBox ckbData;
        private Button btnEntry;
        private Button btnClose;

        /// <summary>
        /// 選択された出力（emOutput3DMode.Image / emOutput3DMode.Data のビット和）
        /// </summary>
        public int OutputMode
        {
            get
            {
                int iMode = (int)emOutput3DMode.None;
                if (ckbImage.Checked) iMode |= (int)emOutput3DMode.Image;
                if (ckbData.Checked) iMode |= (int)emOutput3DMode.Data;
                return iMode;
            }
        }

        public fmOutputSetting()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ckbImage = new CheckBox();
            this.ckbData = new CheckBox();
            this.btnEntry = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // ckbImage
            // 
            this.ckbImage.AutoSize = true;
            this.ckbImage.Checked = true;
            this.ckbImage.Location = new System.Drawing.Point(20, 15);
            this.ckbImage.Name = "ckbImage";
            this.ckbImage.TabIndex = 0;
            this.ckbImage.Text = "Plot image";
            // 
            // ckbData
            // 
            this.ckbData.AutoSize = true;
            this.ckbData.Checked = true;
            this.ckbData.Location = new System.Drawing.Point(20, 40);
            this.ckbData.Name = "ckbData";
            this.ckbData.TabIndex = 1;
            this.ckbData.Text = "3D plot data";
            // 
            // btnEntry
            // 
            this.btnEntry.DialogResult = DialogResult.OK;
            this.btnEntry.Location = new System.Drawing.Point(20, 75);
            this.btnEntry.Name = "btnEntry";
            this.btnEntry.Size = new System.Drawing.Size(75, 23);
            this.btnEntry.TabIndex = 2;
            this.btnEntry.Text = "OK";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(105, 75);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Cancel";
            // 
            // fmOutputSetting
            // 
            this.AcceptButton = this.btnEntry;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(200, 110);
            this.Controls.Add(this.ckbImage);
            this.Controls.Add(this.ckbData);
            this.Controls.Add(this.btnEntry);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmOutputSetting";
            this.ShowInTaskbar = false;
            this.Text = "fmOutputSetting";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
