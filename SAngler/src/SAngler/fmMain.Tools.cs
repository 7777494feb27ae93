using System;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Menus that start other programs: Options > ConfigCustom, Tools > PointPickViewer, Tools > custom
    /// items (system settings' CustomFunc), Analysis > AnalysisTool.
    /// </summary>
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>
        /// Starts sExe (found beside this program) unless the process iPid still runs; that one is
        /// brought forward instead. iPid keeps the id of the started process.
        /// </summary>
        private void StartTool(string sExe, string sArgs, ref int iPid)
        {
            System.Diagnostics.Process prc = (iPid > 0) ? clsCommonUtil.getProcess(iPid) : null;
            if (prc != null)
            {
                clsCommonUtil.activeProcess(prc.MainWindowHandle);
                return;
            }
            string sOut = "";
            string sErr = "";
            CLS_LOG.WriteOneLine("-->> " + sExe + " Start.", true);
            if (!clsCommonUtil.startProcess(sExe, sArgs, false, ref iPid, ref sOut, ref sErr))
            {
                iPid = -1;
                CLS_LOG.HandleMessage("Err: " + sExe + " starting error. ---" + sErr, true, true, m_bDebug);
            }
        }

        private void configCustomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartTool(APP_CONFIG_CUSTOM, "", ref m_iConfigSettingPid);
        }

        private void pointPickViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartTool(APP_POINTPICKVIEWER, "", ref m_iPointPickViewerPid);
        }

        /// <summary>Tools のカスタム項目（toolsMenuItem での位置が CustomFunc の番号）</summary>
        private void toolsMenuItem_Click(object sender, EventArgs e)
        {
            int i = Array.IndexOf(toolsMenuItem, sender);
            clsCustomFunc cFunc = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.CustomFunc[i];
            StartTool(cFunc.Exe, cFunc.Args, ref m_arrToolMenuItemPid[i]);
        }

        private void AnalysisToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int iPid = -1;
            StartTool(APP_ANALYSIS_TOOL, "", ref iPid);
        }
    }
}
