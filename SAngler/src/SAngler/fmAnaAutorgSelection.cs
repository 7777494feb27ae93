/*
 * Modal choice between autorg and autorg_talvitec. The constructor enables the autorg option only
 * when the system settings give its path, and checks whichever option is usable. OK copies the
 * choice into AutorgExe; Cancel leaves it None, so None marks a cancelled dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SAngler
{
    /// <summary>
    /// Asks which automatic Guinier program gives Rg and I0 for an N-Kratky plot. autorg can be chosen only
    /// when its program is set in the system settings.
    /// </summary>
    public class fmAnaAutorgSelection : Form
    {
        private Label lblMsg;
        private RadioButton rdbAutorg;
        private RadioButton rdbAutorgKek;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// The chosen program (None until OK).
        /// </summary>
        public emAutorgAppIndex AutorgExe { get; private set; } = emAutorgAppIndex.None;

        public fmAnaAutorgSelection(clsSetup cSet)
        {
            InitializeComponent();
            rdbAutorg.Enabled = cSet.CLS_CONF_PRC.SYSTEM_INFO.AutorgExe.Length > 0;
            // With no autorg path, autorg_talvitec is preselected instead, so one option is always
            // checked.
            rdbAutorg.Checked = rdbAutorg.Enabled;
            rdbAutorgKek.Checked = !rdbAutorg.Enabled;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Runs before the form closes with the button's DialogResult.OK; pressing Enter also
            // reaches here through AcceptButton.
            AutorgExe = rdbAutorg.Checked ? emAutorgAppIndex.Autorg : emAutorgAppIndex.Autorg_kek;
        }

        private void InitializeComponent()
        {
            this.lblMsg = new Label { Location = new Point(12, 12), AutoSize = true, Text = "Rg and I0 of the N-Kratky plot are taken from:" };
            this.rdbAutorg = new RadioButton { Location = new Point(24, 38), AutoSize = true, Text = "autorg" };
            this.rdbAutorgKek = new RadioButton { Location = new Point(24, 62), AutoSize = true, Text = "autorg_talvitec" };
            this.btnOk = new Button { Location = new Point(132, 96), Size = new Size(75, 25), Text = "OK", DialogResult = DialogResult.OK };
            this.btnCancel = new Button { Location = new Point(213, 96), Size = new Size(75, 25), Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.btnOk.Click += new EventHandler(btnOk_Click);
            this.Controls.AddRange(new Control[] { lblMsg, rdbAutorg, rdbAutorgKek, btnOk, btnCancel });
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(300, 133);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "N-Kratky: autorg";
        }
    }
}
