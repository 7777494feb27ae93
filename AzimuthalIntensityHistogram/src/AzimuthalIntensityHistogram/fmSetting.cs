/*
 * Shows a small fixed-size dialog that loads the threshold from the config object it is given,
 * lets the user edit it in a spin box with three decimals, and on OK writes it back and saves it
 * to the given path. Return becomes OK only after a successful save. A failed save shows the error
 * and leaves the dialog open. Cancel, or closing the window any other way, leaves Return at its
 * starting value of Cancel.
 */
using System;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace AzimuthalIntensityHistogram
{
    /// <summary>
    /// 設定画面: az_config.xml の変動判定しきい値を編集して保存する.
    /// </summary>
    public class fmSetting : Form
    {
        private clsAzConfigPrc _cAzPrc = null;
        private string _sPath = "";

        private Label lblThreshold;
        private NumericUpDown nudThreshold;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 閉じたときの結果. OK は保存できたときだけ.
        /// </summary>
        public DialogResult Return { get; private set; } = DialogResult.Cancel;

        public fmSetting(clsAzConfigPrc cAzPrc, string sPath)
        {
            InitializeComponent();

            _cAzPrc = cAzPrc;
            _sPath = sPath;

            // Maximum is raised before Value is assigned because NumericUpDown throws when Value
            // falls outside Minimum..Maximum, and its default maximum is 100. With Minimum at 0,
            // the stored threshold must not be negative.
            nudThreshold.Maximum = decimal.MaxValue;
            nudThreshold.Minimum = 0;
            nudThreshold.DecimalPlaces = 3;
            nudThreshold.Increment = (decimal)0.1;
            nudThreshold.Value = (decimal)_cAzPrc.AzConf.Threshold;

            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
        }

        // 保存
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The new value goes into the shared config object before SaveConfig runs, so if the
            // save fails the object still holds the edited threshold even though Return stays
            // Cancel.
            _cAzPrc.AzConf.Threshold = (double)nudThreshold.Value;
            if (!_cAzPrc.SaveConfig(_sPath))
            {
                clsCommonUtil.showMsg(_cAzPrc.ErrMsg);
                return;
            }
            Return = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Return = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblThreshold = new Label();
            this.nudThreshold = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // lblThreshold
            // 
            this.lblThreshold.AutoSize = true;
            this.lblThreshold.Location = new System.Drawing.Point(12, 16);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Text = "Threshold";
            // 
            // nudThreshold
            // 
            this.nudThreshold.Location = new System.Drawing.Point(100, 12);
            this.nudThreshold.Name = "nudThreshold";
            this.nudThreshold.Size = new System.Drawing.Size(120, 19);
            this.nudThreshold.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(64, 48);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(145, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // fmSetting
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(236, 84);
            this.Controls.Add(this.lblThreshold);
            this.Controls.Add(this.nudThreshold);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "fmSetting";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Setting";
            ((System.ComponentModel.ISupportInitialize)(this.nudThreshold)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
