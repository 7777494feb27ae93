/*
 * Form that, when built with the invisible flag, starts minimized and off the taskbar and hides
 * instead of showing; the parameterless constructor leaves the flag off, so it acts as a plain
 * Form.
 */
using System.Windows.Forms;

//------------------------------------------------
//フォーム操作クラス
//------------------------------------------------
namespace ImgAggrPrj_2
{
    public class clsInvisibleForm : Form
    {
        protected bool m_bInvisible;

        //コンストラクタ
        public clsInvisibleForm(bool bInvisible)
        {
            m_bInvisible = bInvisible;
            init();
        }

        public clsInvisibleForm()
        {

        }

        //初期化
        private void init()
        {
            if (m_bInvisible)
            {
                this.WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// Declared with new rather than override, so a call made through a Form reference still
        /// runs Form.Show and shows the window.
        /// </summary>
        public new void Show()
        {
            if (m_bInvisible)
            {
                this.Hide();
                return;
            }

            base.Show();
        }
    }
}
