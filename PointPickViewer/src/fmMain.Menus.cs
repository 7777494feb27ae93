/*
 * Menu, timer and status-bar handlers for the main form. The open menu passes chosen .dat files to
 * SetFileList, the output menus write plot images, 3D data or point-pick data, and the extra-tool
 * menu starts or re-activates external programs whose process ids are kept in m_arrMenuItem. The
 * open and output handlers return at once while m_bMonitor is set. The draw timer counts ticks up
 * to m_iDrawInterval, then may pull monitored files and redraws, using m_bAction so draw work
 * never overlaps. A separate button timer keeps applying slope steps while m_bSlopeOn holds.
 */
using System;
using System.Diagnostics;
using System.Linq;

using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using clsImgAggrPrj;

/// <summary>
/// PointPickViewer名前空間
/// </summary>
namespace PointPickViewer
{
    /// <summary>
    /// クラス[fmMain]
    /// 　メインフォーム
    /// </summary>
    public partial class fmMain : Form
    {
        #region パブリック定数

        #endregion

        #region プライベート定数

        #endregion

        #region プライベート変数
        #endregion

        #region プライベートフィールド
        #endregion

        #region パブリックプロパティ
        #endregion

        #region コンストラクタ/デストラクタ

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released, and only on an explicit dispose; the base
            // call runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// ログ表示切替
        /// </summary>
        private void form_ShowLog()
        {
            //フォーム更新開始
            clsGuiUtil.BeginUpdate(this);
            // Base width is 1000 pixels; with the log shown, the log box width plus a 15-pixel
            // margin is added, so a 300-wide log gives 1315.
            int iWidth = 1000;

            if (m_bLogShow)
            {
                iWidth += txtLog.Width + 15;
            }

            this.Width = iWidth;

            //処理中
            pnlAction.Left = (this.Width - pnlAction.Width) / 2;
            // The processing panel is centred horizontally on the form and vertically over the
            // chart splitter.
            pnlAction.Top = splitChart.Top + (splitChart.Height - pnlAction.Height) / 2;

            btnLogClear.Enabled = m_bLogShow;

            // The attention panel sits 30 pixels from the right edge and 150 pixels above the
            // bottom, so it must be placed after Width is set.
            pnlAtention.Left = this.Width - 30 - pnlAtention.Width;
            pnlAtention.Top = this.Height - 150 - pnlAtention.Height;

            clsGuiUtil.EndUpdate(this);
        }




        /// <summary>
        /// メニュー[ファイル]−[開く]：選択
        /// </summary>
        private void mnOpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_bMonitor)
            {
                return;
            }


            String sFilter = "dat file(*.dat)|*.dat";
            String[] arrSaveFile = null;
            String sSelectFolder = "";

            // On failure, any text left in sSelectFolder is shown as an error message; an empty
            // string means nothing is reported.
            if (clsGuiUtil.selectFileMulti(sFilter, "", ref arrSaveFile, ref sSelectFolder))
            {
                if (arrSaveFile.Length > 0)
                {
                    SetFileList(arrSaveFile);
                }

            }
            else
            {
                if (sSelectFolder.Length > 0)
                {
                    clsCommonUtil.showMsg(sSelectFolder, enkMessage.MESSAGE_ERROR);
                }
            }
        }

        /// <summary>
        /// メニュー[ファイル]−[解析結果の出力]−[3dプロットデータ出力]：選択
        /// </summary>
        private void mnOutput3dPlotDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_bMonitor)
            {
                return;
            }
            String sMsg = "";


            if (m_arrPlotData.Count > 0)
            {
                // iMode stays 0 if the dialog is not confirmed, so neither output runs and no
                // message appears.
                int iMode = 0;
                using (fmOutputSetting dlg = new fmOutputSetting())
                {
                    dlg.Text = "Output 3D data";
                    dlg.StartPosition = FormStartPosition.CenterParent;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        iMode = dlg.OutputMode;
                    }
                }


                String sWk = "";
                bool bPlot = false;
                bool bRawDap = false;

                // iMode is a bit mask of emOutput3DMode flags; each chosen output runs on its own
                // and appends its own message.
                if ((iMode & (int)emOutput3DMode.Image) > 0)
                {
                    bPlot = OutputPlot(ref sWk);
                    if (sWk.Length > 0)
                    {
                        sMsg += sWk;
                    }
                }

                sWk = "";
                if ((iMode & (int)emOutput3DMode.Data) > 0)
                {
                    bRawDap = Output3dData(ref sWk);
                    if (sWk.Length > 0)
                    {
                        sMsg += sWk;
                    }
                }

                // The completion text replaces collected messages only when both outputs ran and
                // succeeded; with one output chosen, only that output's own message is shown.
                if (bPlot && bRawDap)
                {
                    sMsg = "The output was completed.";
                }
            }
            else
            {
                sMsg = "No data.";
            }

            if (sMsg.Length > 0)
            {
                // Every message, including the completion text, is shown with the error message
                // kind.
                clsCommonUtil.showMsg(sMsg, enkMessage.MESSAGE_ERROR);
            }
        }


        private void mnOutputPointPickDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_bMonitor)
            {
                return;
            }
            OutputData();
        }

        /// <summary>
        /// メニュー[ファイル]−[閉じる]：選択
        /// </summary>
        private void mnCloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// メニュー[その他ファイル]−EXE起動 ：選択
        /// </summary>
        private void MenuItem_Click(object sender, System.EventArgs e)
        {

            // The cast assumes the sender is a ToolStripMenuItem and throws otherwise.
            ToolStripMenuItem oMenu = (ToolStripMenuItem)sender;

            String mnName = oMenu.Name;

            // Collects indexes of entries whose MenuName equals the clicked item's Name; only the
            // first match is used, and an empty result returns early.
            int[] iSelect = m_arrMenuItem.Select((item, index) => new { item, index })
                .Where(item => (item.item.MenuName == mnName)).Select(index => index.index).ToArray();

            if (iSelect == null)
            {
                return;
            }
            if (iSelect.Length < 1)
            {
                return;
            }

            if (iSelect[0] < 0 || iSelect[0] >= m_arrMenuItem.Length)
            {
                //パラメータNG
                return;
            }

            int i = iSelect[0];

            bool bNewStart = false;
            // If the stored pid still runs, its main window is brought forward instead of starting
            // a second copy; a null lookup falls back to a new start.
            if (clsCommonUtil.checkProcessByPid(m_arrMenuItem[i].Pid))
            {
                Process prc = clsCommonUtil.getProcess(m_arrMenuItem[i].Pid);
                if (prc == null)
                {
                    //既に終了した
                    bNewStart = true;
                }
                else
                {
                    clsCommonUtil.activeProcess(prc.MainWindowHandle);
                }

            }
            else
            {
                bNewStart = true;
            }


            if (bNewStart)
            {
                System.Drawing.Point pt = this.Location;
                String sArgs = m_arrMenuItem[i].Args;
                String sExe = m_arrMenuItem[i].Exe;
                String sError = "";
                String sRtn = "";
                int iPid = 0;

                // The new pid is stored on success so the next click re-activates that instance;
                // on failure the old pid stays.
                if (clsCommonUtil.startProcess(sExe, sArgs, false, ref iPid, ref sRtn, ref sError))
                {
                    //プロセスID取得OK
                    m_arrMenuItem[i].Pid = iPid;
                }
                else
                {
                    clsCommonUtil.showMsg(sError, enkMessage.MESSAGE_ERROR);
                }
            }
        }

        /// <summary>
        /// 下部プログレスバ：最大値、最小値設定
        /// </summary>
        public void tsProgress_Set(int iMax, int iMin)
        {

            // Arguments arrive as maximum then minimum, the reverse of the order in which they are
            // assigned here.
            tsProgress.Minimum = iMin;
            tsProgress.Maximum = iMax;

        }

        /// <summary>
        /// 下部プログレスバ：表示切替
        /// </summary>
        private void tsProgress_Visible(bool bVisible)
        {
            tsProgress.Visible = bVisible;
        }

        /// <summary>
        /// 下部プログレスバ：描画
        /// </summary>
        private void tsProgress_Update(int iValue)
        {

            // Refresh repaints the status strip at once rather than waiting for the message loop.
            tsProgress.Value = iValue;
            sttStatus.Refresh();
        }

        private void tsStatus_SetText(String sStatus)
        {
            tsStatus.Text = sStatus;
            sttStatus.Refresh();
        }

        /// <summary>
        /// タイマー開始
        /// </summary>
        void tmDraw_TimeStart()
        {
            if(tmDraw.Enabled == false)
            {
                tmDraw.Enabled = true;
            }
            tmDraw.Start();
        }

        /// <summary>
        /// draw
        /// </summary>
        private void tmDraw_Tick(object sender, System.EventArgs e)
        {
            // Stays true when the interval is not yet reached, so counting resumes on the next
            // tick.
            bool bNextDraw = true;

            // Tracing or an ongoing draw returns before the timer is stopped, so it keeps ticking.
            if(m_bTrace)
            {
                return;
            }

            if (m_bAction)
            {
                return;
            }
            m_bAction = true;

            // The timer is stopped so no tick arrives during a long draw; it is restarted at the
            // end.
            tmDraw.Stop();


            m_iDrawCount++;
            lblDrawCount_Set(m_iDrawCount, false);
            // A redraw happens on every m_iDrawInterval-th tick: with an interval of 3, ticks 1
            // and 2 only update the count label, tick 3 draws and resets the count to 0.
            if (m_iDrawCount.Equals(m_iDrawInterval))
            {
                m_iDrawCount = 0;

                if(m_bOnMonitor && CLS_MONITOR != null)
                {
                    String[] arrMonitorFile = this.GetMonitorDirectry();

                    string sWk = " -MonitorFile: " + arrMonitorFile.Length.ToString();
                    txtLog_SetLog(sWk);
                    // Files found in the monitor directory are handed to ReceiveData together with
                    // m_dPoint before drawing.
                    ReceiveData(m_dPoint, arrMonitorFile);
                }

                // The trace-file count is captured before DrawData so it can be compared
                // afterwards.
                int iCount = m_arrOnTraceFile.Count;
                DrawData();

                //耐久試験で最後まで処理が行われなかったので暫定対処
                if(iCount == m_arrOnTraceFile.Count)
                {
                    m_arrOnTraceFile.Clear();
                }

                lblDrawCount_Set(0, true);

                // m_bMonitorStop halts the timer only at a draw boundary, never between counting
                // ticks.
                bNextDraw = (!m_bMonitorStop);
            }

            m_bAction = false;

            if (bNextDraw)
            {
                tmDraw_TimeStart();
            }

            // Menus are re-enabled after every tick that gets past the guards while not
            // monitoring.
            if(m_bMonitor == false)
            {
                SetMenuEnable(true);
            }

        }

        /// <summary>
        /// メモリ数
        /// </summary>
        private void tmMemory_Tick(object sender, System.EventArgs e)
        {
            SetTotalMem("");
        }

        private void tmMonitor_Tick(object sender, System.EventArgs e)
        {

        }


        private void tmBtnClick_Tick(object sender, EventArgs e)
        {
            // m_bPrcAction skips a tick that arrives while a slope step is still running.
            if (m_bPrcAction)
            {
                return;
            }
            tmBtnClick.Stop();

            m_bPrcAction = true;

            System.Console.WriteLine("tmBtnClick_Tick");
            m_iSlopeOnCount++;

            // The step sizes are multiplied by 5 only once, on the fifth repeat: steps of 1 become
            // 5 from then on, since the counter keeps rising past 5.
            if(m_iSlopeOnCount == 5)
            {
                m_iStepInclination *= 5;
                m_iStepRotation *= 5;
            }

            SetChartMainSlope(m_iStepInclination, m_iStepRotation);

            m_bPrcAction = false;

            // The repeat continues only while m_bSlopeOn remains set.
            if (m_bSlopeOn)
            {
                tmBtnClick.Start();
            }

        }


        #endregion
    }
}
