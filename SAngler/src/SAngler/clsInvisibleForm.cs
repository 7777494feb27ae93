/*
 * A Windows Forms base form that, when built with true, starts minimized, stays out of the taskbar
 * and turns its own Show into Hide.
 */
using System.Windows.Forms;

namespace SAngler
{
    /// <summary>
    /// 指定で表示されないForm
    /// </summary>
    public class clsInvisibleForm : Form
    {
        protected bool m_bInvisible;

        public clsInvisibleForm(bool bInvisible)
        {
            m_bInvisible = bInvisible;
            Init();
        }

        public clsInvisibleForm()
        {
        }

        private void Init()
        {
            if (m_bInvisible)
            {
                this.WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// This hides Form.Show rather than overriding it, so a call made through a Form-typed
        /// reference still shows the window.
        /// </summary>
        public new void Show()
        {
            if (m_bInvisible)
            {
                Hide();
                return;
            }

            base.Show();
        }

    }
}
