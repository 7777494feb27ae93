using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {
        #region Analysis methods.

        /// <summary>
        /// Opens an analysis plot window for cAna (kind, name, files), enters it in the window list and draws
        /// it. The handle is taken before Show and the entry made before SetData, so the window's own copy
        /// carries the handle and the number the list gave it.
        /// </summary>
        public void AddFrmAnaPlt(clsAnaFrmInfo cAna)
        {
            fmAnaPlt fmP = new fmAnaPlt(CLS_LOG, CLS_SETUP, LINKAGE_EXTERNAL_EXE, this, CLS_ANAPLT, m_bDebug);
            cAna.hwndFrm = fmP.Handle;
            CLS_ANAPLT.AddArrAnaListInfo(cAna);
            fmP.Show();
            fmP.SetData(cAna);
            UpdateAnaPltList();
            fmP.Load();
        }

        /// <summary>
        /// Refreshes the lists of open analysis windows (uclAnaLst) placed on this form.
        /// </summary>
        public void UpdateAnaPltList()
        {
            foreach (uclAnaLst ucl in FindAnaLst(this))
            {
                ucl.UpdateList();
            }
        }

        private static IEnumerable<uclAnaLst> FindAnaLst(Control ctl)
        {
            return ctl.Controls.OfType<uclAnaLst>().Concat(ctl.Controls.Cast<Control>().SelectMany(FindAnaLst));
        }

        #endregion
    }
}
