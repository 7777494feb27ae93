/*
 * Holds the form's helpers and event handlers for the Detector, Mask, Calibration and Averaging
 * tabs. BackgroundWorker DoWork handlers pass their worker and arguments straight to the
 * processing methods. Counter-file numbers typed into grids are resolved against m_arrCounterFile,
 * and that feeds the dark count average kept in m_dDarkCountAverage. Further helpers check a mask
 * file's header size and build ".dat" output names. Calibration boxes record their value on Enter
 * so that Leave redraws only after a real change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Detector, Mask, Cal and Ave tabs: the BackgroundWorker wrappers and the helpers and handlers they call.
    /// </summary>
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>表示倍率（描画時の画像倍率）</summary>
        private double m_dScale = 1.0;

        /// <summary>校正値の入力前の値（Leave で変わったかを判定する）</summary>
        private double m_dBeforeEnter = double.NaN;

        #region BackgroundWorker（処理は別スレッド。コントロールに直接触れない）
        /// <summary>
        /// Runs on the worker thread and hands on the worker and its DoWorkEventArgs, so the called
        /// method can report through them.
        /// </summary>
        private void bwSaveMask_DoWork(object sender, DoWorkEventArgs e) { SaveMaskData(sender, e); }

        private void bwOutputImage_DoWork(object sender, DoWorkEventArgs e) { funcOutputImageFile(sender, e); }

        private void bwRefCalibration_DoWork(object sender, DoWorkEventArgs e) { RefCalibrationParam(sender, e); }

        private void bwAveraging_DoWork(object sender, DoWorkEventArgs e) { funcAveraging(sender, e); }

        private void bwAutoSubtract1_DoWork(object sender, DoWorkEventArgs e) { funcAutoSubtract1(sender, e); }

        private void bwAutoSubtract3_DoWork(object sender, DoWorkEventArgs e) { funcAutoSubtract3(sender, e); }
        #endregion

        /// <summary>デバッグ時のログ（ログファイルとコンソール）</summary>
        private void MyWriteDebug(string sLog)
        {
            CLS_LOG.HandleMessage(sLog, false, true, true);
        }

        /// <summary>
        /// Another tool started from this window still works on the data (AzimuthalIntensityHistogram
        /// or EigerHdfConverter): false, with the running one named in retMsg.
        /// </summary>
        private bool CheckOnProcess(ref string retMsg)
        {
            // TryParse sets iAih to 0 when the label is not a number, so an empty label skips the
            // first check.
            int iAih = -1;
            int.TryParse(lblMskChildPid.Text, out iAih);
            // The first tool is tested first, so when both still run retMsg names only it; when
            // neither runs, retMsg is left unchanged.
            if (iAih > 0 && clsCommonUtil.checkProcessByPid(iAih)) retMsg = APP_AIH;
            else if (_EhcToolPid > 0 && clsCommonUtil.checkProcessByPid(_EhcToolPid)) retMsg = APP_EHC_TOOL;
            else return true;
            return false;
        }

        /// <summary>精度（一致率 0.0～1.0）のゲージと表示。bDef で初期表示</summary>
        private void SetMatch(double dMatch, bool bDef)
        {
            pbxCalMatch_SetColor(dMatch, bDef);
            lblCalMatch_SetText(dMatch, bDef);
        }

        /// <summary>
        /// Counter file of the 1-based number sNo in the counter file list; empty, with the message in
        /// retErr, when the number names none.
        /// </summary>
        private string GetCounterFile(string sNo, ref string retErr)
        {
            int iNo = -1;
            // The number is 1-based: "1" gives m_arrCounterFile[0], while "0", text or a number
            // above Count falls through to the error.
            if (int.TryParse(sNo, out iNo) && iNo >= 1 && iNo <= m_arrCounterFile.Count)
            {
                return m_arrCounterFile[iNo - 1];
            }
            retErr = "- The counter file is not entered. [CounterFile]\r\n";
            return "";
        }

        /// <summary>
        /// Dark images' average count in the normalisation column, read through the dark counter file
        /// (category grid row 0, column 3), into m_dDarkCountAverage. False when it cannot be had.
        /// </summary>
        private bool GetDarkCountAverage()
        {
            // Reset first so that every false return leaves -1 behind.
            m_dDarkCountAverage = -1;
            clsCategoryDataInfo cDark = m_cCategoryData.DarkData;
            object oNo = dgvCategory.Rows[0].Cells[3].Value;
            string sErr = "";
            // An empty cell becomes "", which GetCounterFile rejects, leaving CounterFile empty.
            cDark.CounterNo = (oNo == null) ? "" : oNo.ToString();
            cDark.CounterFile = GetCounterFile(cDark.CounterNo, ref sErr);
            // The text in sErr is not used; an empty CounterFile alone marks the failure.
            if (cDark.Files == null || cDark.Files.Length == 0 || cDark.CounterFile.Length == 0 || cmbNormCol.SelectedItem == null)
            {
                return false;
            }
            // The updated info is stored back into the category data before the NoFiles check, so
            // the stored counts change even when this returns false.
            cDark = m_cCategoryData.SetChCount(cDark, IsHdfData);
            m_cCategoryData.SetCategoryDataInfo(emFileCategory.Dark, cDark);
            // Any entry in NoFiles makes the average unusable.
            if (cDark.NoFiles.Length > 0)
            {
                return false;
            }
            // Takes the average channel value for the column named by the selected normalisation
            // item, then lets checkDoubleValueEnable decide the result.
            m_dDarkCountAverage = cDark.ChAve.GetCh(cmbNormCol.SelectedItem.ToString()).dCh;
            return clsCommonUtil.checkDoubleValueEnable(m_dDarkCountAverage);
        }

        /// <summary>カウンタファイル一覧をツールチップに設定（[01] ファイル名 …）</summary>
        private void SetCounterFileInTtp()
        {
            string sTip = "";
            for (int i = 0; i < m_arrCounterFile.Count; i++)
            {
                // Each line is the 1-based index padded to two digits, for example index 0 gives
                // "[01] name". Lines are joined with CRLF and have no leading break.
                sTip += (sTip.Length > 0 ? "\r\n" : "") + "[" + clsCommonUtil.getDisitNumPadding((i + 1).ToString(), "0", 2) + "] " + m_arrCounterFile[i];
            }
            ttpCounterFile.SetToolTip(btnCounterFile, sTip);
        }

        /// <summary>ピクセルピッチ ComboBox に項目を設定</summary>
        private void cmbAveMulti_SetItem()
        {
            cmbAveMulti.Items.Clear();
            // Items keep the order of m_stArrAvePixPitch, so a selected index is also an index
            // into that array.
            cmbAveMulti.Items.AddRange(m_stArrAvePixPitch.Select(st => (object)st.sName).ToArray());
        }

        /// <summary>
        /// The mask file must be readable and made for an image of this size (its "# Width=" and
        /// "# Height=" lines). The image region (range) is not set by the configuration, so it is not checked.
        /// </summary>
        private bool CheckMaskFile(string sFile, int iWidth, int iHeight, int iRangeX, int iRangeY, ref string retMsg)
        {
            try
            {
                string[] arrLine = File.ReadAllLines(sFile, Encoding.GetEncoding("Shift_JIS"));
                string sWidth = arrLine.FirstOrDefault(s => s.StartsWith("# Width="));
                string sHeight = arrLine.FirstOrDefault(s => s.StartsWith("# Height="));
                // Substring(8) and Substring(9) skip the "# Width=" and "# Height=" prefixes. For
                // example, "# Width= 2048 " trims to "2048" and matches a width of 2048. A missing
                // header line is not treated as a mismatch.
                if ((sWidth != null && sWidth.Substring(8).Trim() != iWidth.ToString())
                    || (sHeight != null && sHeight.Substring(9).Trim() != iHeight.ToString()))
                {
                    retMsg = "The size of the mask file differs from the image. [MaskFile]";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any read failure, such as a missing file, becomes a false result carrying the
                // exception text.
                retMsg = "Err mask file: " + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>検出器の情報を Mask, Cal, Ave タブの表示に反映</summary>
        private void SetDetectorInfoToControl(stSetDetector stDetector)
        {
            lblDetector_SetText(emTabMainIndex.Mask, stDetector);
            lblDetector_SetText(emTabMainIndex.Calibration, stDetector);
            lblDetector_SetText(emTabMainIndex.Averaging, stDetector);
        }

        /// <summary>
        /// The counter file numbered sNo must hold an entry for the image sFile; otherwise the message is
        /// in retErr.
        /// </summary>
        private bool CheckEntryCounterFile(clsFacility cFacility, string sNo, string sFile, ref string retErr)
        {
            string sCounterFile = GetCounterFile(sNo, ref retErr);
            // GetCounterFile has already written retErr in this case.
            if (sCounterFile.Length == 0)
            {
                return false;
            }
            if (!CheckCounterFileEntry(cFacility, sCounterFile, sFile, false))
            {
                retErr = "- There is no data for the dark image in the counter file you selected. [Dark CounterFile]\r\n";
                return false;
            }
            return true;
        }

        /// <summary>処理単位の出力ファイル（.dat）</summary>
        private string[] SetProcessedFileName(stAveragingProcess[] arrUnit)
        {
            // Path.ChangeExtension replaces only the last extension, so "run01.tif" becomes
            // "run01.dat".
            return arrUnit.Select(st => Path.ChangeExtension(st.ProcessName, ".dat")).ToArray();
        }

        /// <summary>自動実行で処理済みとなった画像の処理単位の出力ファイル（.dat）</summary>
        private string[] SetProcessedFileNameToAutorun(stAveragingProcess[] arrUnit, string[] arrProcessed)
        {
            // A unit counts as processed when its first file is in arrProcessed; units with no
            // files are dropped.
            return SetProcessedFileName(arrUnit.Where(st => st.Files.Length > 0 && arrProcessed.Contains(st.Files[0])).ToArray());
        }

        #region Handlers
        /// <summary>CheckBox/RadioButton の状態で、対応するコントロールの Enabled を設定</summary>
        private void ckb_CheckedChanged(object sender, EventArgs e)
        {
            // Any sender that is not a CheckBox is cast to RadioButton. The switch matches on
            // control name, and unlisted names do nothing.
            bool bEnable = (sender is CheckBox) ? ((CheckBox)sender).Checked : ((RadioButton)sender).Checked;
            switch (((Control)sender).Name)
            {
                case "ckbMskLess0": pnlMskInc.Enabled = bEnable; break;
                case "ckbMskGreater": ntbMskGreater.Enabled = bEnable; break;
                case "ckbMskRange": pnlMskRange.Enabled = bEnable; break;
                case "ckbRefDisplay": btnRefRedraw.Enabled = bEnable; break;
                case "ckbPrcAllAve": pnlPrcAllAve.Enabled = bEnable; break;
                case "ckbAveSignificant": ntbAveSignificant.Enabled = bEnable; break;
                case "chkPrcEigerTargetAll": pnlPrcEigerTargetAllName.Enabled = bEnable; break;
                case "rdbUseFactor": pnlUseFactor.Enabled = bEnable; break;
            }
        }

        /// <summary>校正値：入力前の値を保持</summary>
        private void ntbCheckValue_Enter(object sender, EventArgs e)
        {
            ControlEnter(sender, e);
            // Leave compares against this value, so Enter must fire first.
            m_dBeforeEnter = (double)((NumericUpDown)sender).Value;
        }

        /// <summary>校正値：変更されたら（リファイン結果の赤を戻し）中心とリングを描き直す</summary>
        private void ntbCalibration_Leave(object sender, EventArgs e)
        {
            NudLeave(sender, e);
            NumericUpDown nud = (NumericUpDown)sender;
            // An unchanged value keeps the refine colour and the match gauge as they are.
            if ((double)nud.Value == m_dBeforeEnter)
            {
                return;
            }
            // A changed value no longer matches the refinement, so its colour, the gauge and the
            // ring are all reset.
            nud.ForeColor = Color.Black;
            SetMatch(0, true);
            DrawRefineRing(ckbRefDisplay.Checked);
        }

        private void rdbUseFile_CheckedChanged(object sender, EventArgs e)
        {
            grpUseFile.Enabled = rdbUseFile.Checked;
            // The dark-related controls depend on this choice too, so their state is recomputed.
            ctrlAveDark_SetEnabled();
        }

        private void ckbNormlize_CheckedChanged(object sender, EventArgs e)
        {
            grpAveNormlize.Enabled = ckbNormlize.Checked;
            ctrlAveDark_SetEnabled();
        }
        #endregion
    }
}
