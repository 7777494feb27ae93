/*
 * A Windows Forms panel that gathers an output folder, one background .dat file with its
 * multiplier, a list of sample .dat files each with a concentration and multiplier, and a
 * conversion factor. It then subtracts the background from every sample, writes one result file
 * per sample, and hands the results to the plot area. Settings move through m_cSubtraction in
 * three hops. Load copies the config into it and then onto the controls. SetSubtractionData copies
 * the controls back into it before a run or a list edit. After a successful run it is written back
 * to the config. Init must run first, because Load and every handler use the references it stores.
 * The subtraction itself runs on the fmProgress dialog's background worker via funcSubtract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Subtraction1: 試料 - Background（各々に Multi を掛け、1/CF 倍）を試料ごとに *_sub.dat に書き、プロットする。
    /// </summary>
    public partial class uclSub1Control : UserControl
    {
        #region 定義
        private const string DEF_STR = "---";
        /// <summary>
        /// Only files with this extension are accepted as background or sample inputs, both from
        /// drag-and-drop and from EntryDatFileSampleList.
        /// </summary>
        private const string EXTENSION_DAT = ".dat";

        // 親画面情報
        private fmMain FORM_MAIN = null;
        // 共通設定情報格納クラス
        private clsSetup CLS_SETUP = null;
        // 共通ログ
        private clsLog CLS_LOG = null;
        // Plotエリア
        private uclPlot UCL_PLOT = null;
        // 処理条件
        private clsSubtractCondition1Info m_cSubtraction = new clsSubtractCondition1Info();
        // 差分演算でエラーとなった試料
        private List<string> m_arrSubtractSampeErr = new List<string>();
        // 差分係数の読み込みタイプ
        private emAbsBaseType m_emConversionFactorType = emAbsBaseType.None;
        private bool m_bDebug = false;

        /// <summary>
        /// Holds the failure text set by funcSubtract; prcSubtract writes it to the log when the
        /// run does not succeed.
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        #endregion

        public uclSub1Control()
        {
            InitializeComponent();
        }

        #region 初期化
        /// <summary>
        /// frm is cast to fmMain, so any other Form type throws here; each call attaches every
        /// handler again, so a second call would make each event fire its handler twice.
        /// </summary>
        public void Init(Form frm, uclPlot uclPlt, clsSetup cSet, clsLog cLog, bool bDebug)
        {
            FORM_MAIN = (fmMain)frm;
            CLS_SETUP = cSet;
            CLS_LOG = cLog;
            UCL_PLOT = uclPlt;
            m_bDebug = bDebug;

            this.Width = 875;
            grpBase.Width = 845;

            txtOutput.Text = "";
            txtBackground.Text = "";
            ntbBackgroundMulti.DecimalPlaces = 5;
            ntbBackgroundMulti.Maximum = Decimal.MaxValue;
            ntbBackgroundMulti.Value = 1;

            // 変換係数入力
            ntbConversionFactor.Minimum = 0;
            ntbConversionFactor.Maximum = Decimal.MaxValue;
            ntbConversionFactor.Value = 1;
            ntbConversionFactor.Increment = (Decimal)0.1;
            ntbConversionFactor.DecimalPlaces = 7;
            lblConversionFactorFlg.ForeColor = FORM_MAIN.COLOR_SETTING_STRING;
            // The flag label starts at None until a factor arrives from the config, from the
            // absolute-intensity tab or from a manual edit.
            clsGuiUtil.lblConversionFactorFlg_setText(lblConversionFactorFlg, emAbsBaseType.None);

            clsGuiUtil.dgv_Clear(dgvSample);
            clsGuiUtil.lblFileNum_SetText(lblSampleNum, dgvSample, 0, true);

            btnOutputBrowse.Click += new EventHandler(btnOutputBrowse_Click);
            btnBackgroundBrowse.Click += new EventHandler(btnBackgroundBrowse_Click);
            btnBackgroundClear.Click += new EventHandler(btnBackgroundClear_Click);
            btnSampleBrowse.Click += new EventHandler(btnSampleBrowse_Click);
            btnSampleClear.Click += new EventHandler(btnSampleClear_Click);
            btnSampleDel.Click += new EventHandler(btnSampleDel_Click);
            btnSubtract.Click += new EventHandler(btnSubtract_Click);
            txtOutput.DragEnter += new DragEventHandler(clsGuiUtil.control_DragEnter);
            txtOutput.DragDrop += new DragEventHandler(txtOutput_DragDrop);
            txtBackground.DragEnter += new DragEventHandler(clsGuiUtil.control_DragEnter);
            txtBackground.DragDrop += new DragEventHandler(txtBackground_DragDrop);
            dgvSample.DragEnter += new DragEventHandler(clsGuiUtil.dgv_DragEnter);
            dgvSample.DragDrop += new DragEventHandler(dgvSample_DragDrop);
            // The ValueChanged handler is attached after Value was set to 1 above, so that initial
            // value does not mark the factor as MANUAL.
            ntbConversionFactor.ValueChanged += new EventHandler(ntbConversionFactor_ValueChanged);
        }

        // 設定情報でGUI初期化（プログラム開始時）
        public void Load()
        {
            // The condition must be filled from the config before the controls are filled from the
            // condition.
            SetConditionToConfig();
            SetControlToCondition();
        }
        #endregion

        #region 設定値 <-> 条件 <-> 画面
        /// <summary>設定ファイルの Subtraction1 の値を条件に読み込む</summary>
        private void SetConditionToConfig()
        {
            clsConfig cConf = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO;
            // Output is set before the samples are built because NewSample derives each sample's
            // output path from m_cSubtraction.Output.
            m_cSubtraction.Output = cConf.Sub1OutputFolder;
            if (cConf.Sub1Background != null)
            {
                m_cSubtraction.SetBackground(cConf.Sub1Background.File, cConf.Sub1Background.Multi);
            }
            List<clsSubtractSample> arrSmp = new List<clsSubtractSample>();
            if (cConf.Sub1Samples != null)
            {
                foreach (clsSubtractFile cFile in cConf.Sub1Samples)
                {
                    // Entries with an empty file name are dropped, and the Id is the count so far,
                    // so ids stay consecutive: entries "", a.dat, b.dat get ids 0 and 1.
                    if (cFile.File.Length > 0)
                    {
                        arrSmp.Add(NewSample(arrSmp.Count, cFile.File, cFile.Conc, cFile.Multi));
                    }
                }
            }
            m_cSubtraction.Samples = arrSmp.ToArray();
            m_cSubtraction.ConversionFactor = cConf.ConversionFactor;
            // The config stores the type as an int, which is cast straight to the enum.
            m_cSubtraction.ConversionFactorType = (emAbsBaseType)cConf.ConversionFactorType;
        }

        /// <summary>条件を画面に表示する</summary>
        private void SetControlToCondition()
        {
            txtOutput.Text = m_cSubtraction.Output;
            txtBackground.Text = m_cSubtraction.Background.File;
            ntbBackgroundMulti.Value = (decimal)m_cSubtraction.Background.Multi;
            // A factor of zero or less is not pushed to the box, which then keeps the value 1 set
            // in Init with its None flag. Going through ntbConversionFactor_setValue keeps the
            // stored type instead of turning it into MANUAL.
            if (m_cSubtraction.ConversionFactor > 0)
            {
                ntbConversionFactor_setValue(m_cSubtraction.ConversionFactor, m_cSubtraction.ConversionFactorType);
            }
            dgvSample_SetAll();
        }

        /// <summary>画面の値を条件にする</summary>
        private void SetSubtractionData()
        {
            // Output is updated first because NewSample, called below for each row, builds sample
            // output paths from it.
            m_cSubtraction.Output = clsCommonUtil.chkPathEnd(txtOutput.Text.Trim());
            m_cSubtraction.SetBackground(txtBackground.Text.Trim(), (double)ntbBackgroundMulti.Value);
            m_cSubtraction.ConversionFactor = (double)ntbConversionFactor.Value;
            m_cSubtraction.ConversionFactorType = m_emConversionFactorType;

            List<clsSubtractSample> arrSmp = new List<clsSubtractSample>();
            // Samples are rebuilt from the grid rows. Column 1 holds the file, column 2 the
            // concentration and column 3 the multiplier. Text that does not parse leaves the value
            // at 0, and ids are reassigned from the row order.
            for (int i = 0; i < dgvSample.Rows.Count; i++)
            {
                double dConc = 0;
                double dMulti = 0;
                double.TryParse(Convert.ToString(dgvSample.Rows[i].Cells[2].Value), out dConc);
                double.TryParse(Convert.ToString(dgvSample.Rows[i].Cells[3].Value), out dMulti);
                arrSmp.Add(NewSample(i, dgvSample.Rows[i].Cells[1].Value.ToString(), dConc, dMulti));
            }
            m_cSubtraction.Samples = arrSmp.ToArray();
        }

        /// <summary>条件を設定ファイルの値にする</summary>
        private void SetConfigToCondition()
        {
            clsConfig cConf = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO;
            cConf.Sub1OutputFolder = m_cSubtraction.Output;
            // The background's concentration is saved along with its file and multiplier.
            cConf.Sub1Background = new clsSubtractFile(m_cSubtraction.Background.File, m_cSubtraction.Background.Conc, m_cSubtraction.Background.Multi);
            // The saved sample list is replaced as a whole, so removed samples disappear from the
            // config too.
            cConf.Sub1Samples = new List<clsSubtractFile>();
            foreach (clsSubtractSample cSmp in m_cSubtraction.Samples)
            {
                cConf.Sub1Samples.Add(new clsSubtractFile(cSmp.File, cSmp.Conc, cSmp.Multi));
            }
            cConf.ConversionFactor = m_cSubtraction.ConversionFactor;
            cConf.ConversionFactorType = (int)m_cSubtraction.ConversionFactorType;
        }

        /// <summary>試料: 出力は 出力フォルダ + 試料名 + SubtractFileExtension</summary>
        private clsSubtractSample NewSample(int iId, string sFile, double dConc, double dMulti)
        {
            // The output path is the output folder, then the sample's file name without extension,
            // then CLS_SETUP.SubtractFileExtension; for sample s1.dat the result is named s1 plus
            // that extension.
            clsSubtractSample cSmp = new clsSubtractSample();
            cSmp.Id = iId;
            cSmp.File = sFile;
            // The unit is read from the .dat file itself through clsDatUtil.GetUnitToDatFile.
            cSmp.Unit = clsDatUtil.GetUnitToDatFile(sFile);
            cSmp.Conc = dConc;
            cSmp.Multi = dMulti;
            cSmp.Output = clsCommonUtil.chkPathEnd(m_cSubtraction.Output)
                        + clsCommonUtil.getFileNameWithoutExtension(sFile) + CLS_SETUP.SubtractFileExtension;
            return cSmp;
        }
        #endregion

        #region 入力チェック
        /// <summary>
        /// The raw control values are checked, in order, and only the first failing message is
        /// returned; true means every check passed and retErr is empty.
        /// </summary>
        private bool CheckEntryData(ref string retErr)
        {
            retErr = "";
            if (!clsCommonUtil.chkDirExists(txtOutput.Text.Trim()))
            {
                retErr = "The output folder does not exist.";
            }
            else if (!clsCommonUtil.chkFileExists(txtBackground.Text.Trim()))
            {
                retErr = "Please select the Background file.";
            }
            else if (dgvSample.Rows.Count == 0)
            {
                retErr = "Please select the Sample file.";
            }
            else if (ntbConversionFactor.Value <= 0)
            {
                retErr = "The conversion factor must be greater than 0.";
            }
            return retErr.Length == 0;
        }
        #endregion

        #region 差分演算
        /// <summary>
        /// The order is: validate, confirm, copy controls into the condition, log the settings,
        /// lock buttons, run, and on success save config and refresh the plot.
        /// </summary>
        private void btnSubtract_Click(object sender, EventArgs e)
        {
            string sMsg = "";
            if (!CheckEntryData(ref sMsg))
            {
                clsCommonUtil.showMsg(sMsg, 0);
                return;
            }
            if (clsCommonUtil.showMsg("Do you want to start the Subtraction process?", 3) == DialogResult.No)
            {
                return;
            }

            // funcSubtract reads only m_cSubtraction, so the grid and boxes must be copied into it
            // before logging and running.
            SetSubtractionData();
            FORM_MAIN.SetStatuslbl("Subtraction...");

            // ログ出力
            List<string> arrLog = new List<string>();
            arrLog.Add("Subtraction1 Setting.");
            arrLog.Add(" - Output: " + m_cSubtraction.Output);
            arrLog.Add(" - Background: " + m_cSubtraction.Background.File + " Multi=" + m_cSubtraction.Background.Multi.ToString(clsCommonUtil.getFormatToString(5)));
            foreach (clsSubtractSample cSmp in m_cSubtraction.Samples)
            {
                arrLog.Add(" - Sample: " + cSmp.File + " Conc=" + cSmp.Conc.ToString(clsCommonUtil.getFormatToString(5)) + " Multi=" + cSmp.Multi.ToString(clsCommonUtil.getFormatToString(5)));
            }
            arrLog.Add(string.Format(" - ConversionFactor: {0}[{1}]", m_cSubtraction.ConversionFactor.ToString(clsCommonUtil.getFormatToString(7)), m_cSubtraction.ConversionFactorType));
            CLS_LOG.Write(arrLog.ToArray(), true);

            // Buttons are locked for the run and unlocked below whatever the outcome, since
            // LockBtn(true, ...) follows the success branch unconditionally.
            FORM_MAIN.LockBtn(false, false, true);
            if (prcSubtract())
            {
                // The config is updated only on success, so a cancelled or failed run leaves the
                // saved settings as they were.
                SetConfigToCondition();

                // プロット更新
                UCL_PLOT.SetPlotColor();
                UCL_PLOT.DrawPlotFileList(UCL_PLOT.PlotTabSelectIndex, false);

                // Samples that were skipped are reported to the main form together with the
                // completed run.
                FORM_MAIN.SetInformation(emInformationMode.Subtraction, "", m_arrSubtractSampeErr.ToArray());
            }
            FORM_MAIN.LockBtn(true, false, true);
            FORM_MAIN.SetStatusDone();
        }

        /// <summary>
        /// A dialog result of Cancel is reported as an interruption, and Abort is reported with the
        /// progress form's own error text. Any other result counts as success, so the return value
        /// reflects the dialog and not the bool returned by funcSubtract.
        /// </summary>
        private bool prcSubtract()
        {
            bool bRet = true;
            string sErrMsg = "";

            CLS_LOG.WriteOneLine("-->> Subtraction1 Start.", true);

            fmProgress frmProg = new fmProgress("", this.bwSubtract_DoWork);
            frmProg.Text = "Subtraction";
            DialogResult dlgRet = frmProg.ShowDialog(this);
            if (dlgRet == DialogResult.Cancel)
            {
                sErrMsg = "Subtracting was interrupted.";
                bRet = false;
            }
            else if (dlgRet == DialogResult.Abort)
            {
                sErrMsg = frmProg.ErrMsg;
                bRet = false;
            }
            frmProg.Dispose();

            if (!bRet)
            {
                clsCommonUtil.showMsg(sErrMsg, 0);
                CLS_LOG.WriteOneLine("Err prcSubtract.", true);
                // This logs the text set by funcSubtract, which can differ from the message shown
                // to the user above.
                CLS_LOG.WriteOneLine(string.Format("-- {0}", this.ErrMsg), true);
            }

            CLS_LOG.WriteOneLine("<<-- Subtraction1 End.", true);
            return bRet;
        }

        /// <summary>
        /// The worker entry point discards funcSubtract's return value; the outcome reaches
        /// prcSubtract only through e.Cancel and the dialog result.
        /// </summary>
        private void bwSubtract_DoWork(object sender, DoWorkEventArgs e)
        {
            funcSubtract(sender, e);
        }

        /// <summary>
        /// 試料ごとに clsSubtract1Func で差分を取り、clsOutputSubtract で書き出してプロットに加える。
        /// データ数が Background と違う試料は m_arrSubtractSampeErr に残して飛ばす。
        /// </summary>
        private bool funcSubtract(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = (BackgroundWorker)sender;
            this.ErrMsg = "";

            bw.ReportProgress(0, "<cap>BackgroundFile Loading...\t");
            clsSubtractFileInfo csBackground = m_cSubtraction.Background;
            // Without background data nothing can be subtracted, so the whole run stops before any
            // sample is touched.
            if (csBackground.Data.Length == 0)
            {
                this.ErrMsg = "No data in background file.";
                e.Cancel = true;
                return false;
            }

            bw.ReportProgress(0, "<max>" + m_cSubtraction.Samples.Length.ToString() + "\t<cap>Subtracting...\t<vis>");
            // The list is cleared here so that it names only the samples skipped in this run.
            m_arrSubtractSampeErr.Clear();
            List<clsPlotParam> arrPlotInfo = new List<clsPlotParam>();

            for (int i = 0; i < m_cSubtraction.Samples.Length; i++)
            {
                clsSubtractSample cSmp = m_cSubtraction.Samples[i];
                // A fresh clsSubtract1Func is built for each sample, and it is given its own clone
                // of the background, so each sample starts from its own copy of it.
                clsSubtract1Func cFunc = new clsSubtract1Func(m_cSubtraction.ConversionFactorType,
                                                              csBackground.OutputType,
                                                              m_cSubtraction.ConversionFactor);
                cFunc.Background = csBackground.Clone();
                if (cFunc.SubtractSample(cSmp.File, cSmp.Conc, cSmp.Multi))
                {
                    clsOutputSubtract cOut = new clsOutputSubtract(FORM_MAIN.AppName, FORM_MAIN.AppVersion);
                    cOut.SetCategoryCondition(emFileCategory.Background, csBackground.File, csBackground.Multi, -1);
                    cOut.SetCategoryCondition(emFileCategory.Sample, cSmp.File, cSmp.Multi, cSmp.Conc);
                    cOut.SetOutputFile(m_cSubtraction.Output, cSmp.File);
                    cOut.ConversionFactor = m_cSubtraction.ConversionFactor;
                    cOut.ConversionFactorType = m_cSubtraction.ConversionFactorType;
                    cOut.OutputType = cFunc.Sample.OutputType;
                    cOut.SetData(cFunc.Data);
                    // A write failure stops the whole run at this sample, and files already
                    // written for earlier samples are kept.
                    if (!cOut.OutputData())
                    {
                        this.ErrMsg = string.Format("Failed to output.[{0}]", cSmp.File);
                        e.Cancel = true;
                        return false;
                    }

                    //---> Plotデータ設定
                    string sErr = "";
                    string sDiff = "";
                    // SetPlotFile appends the written file's plot parameters to arrPlotInfo; its
                    // error and diff outputs are not examined here.
                    UCL_PLOT.SetPlotFile(cOut.OutputFileName, ref arrPlotInfo, ref sErr, ref sDiff);
                }
                else
                {
                    m_arrSubtractSampeErr.Add(cSmp.File);
                }

                // Cancellation is checked only after a sample is fully processed, so the sample in
                // progress always finishes first.
                if (!clsGuiUtil.checkRunProcCancel(bw, e))
                {
                    return false;
                }
                // Progress is reported with the loop index, so with 3 samples the reports are 0, 1
                // and 2, and the final report below sends 3.
                bw.ReportProgress(i, "<cap>Subtracting...\t<vis>");
            }

            // Plot parameters are replaced only when at least one sample was written; if every
            // sample was skipped, the plot keeps its previous data.
            if (arrPlotInfo.Count > 0)
            {
                UCL_PLOT.SetPlotDataParam(arrPlotInfo.ToArray());
                if (UCL_PLOT.CheckExcerptValueType(emPlotType.Subtract))
                {
                    UCL_PLOT.SetExcerptPlotParam();
                }
            }

            // The worker stays alive 250 ms after the final report before returning.
            bw.ReportProgress(m_cSubtraction.Samples.Length, "<cap>All Complete!");
            Thread.Sleep(250);
            return true;
        }
        #endregion

        #region 変換係数
        /// <summary>
        /// 絶対強度化タブから CF を受け取る
        /// </summary>
        public void ntbConversionFactor_setValue(double dConversionFactor, emAbsBaseType emMode)
        {
            // The type is stored before the value changes, and the handler is detached meanwhile,
            // so a value set from code keeps the given mode instead of becoming MANUAL.
            m_emConversionFactorType = emMode;
            ntbConversionFactor.ValueChanged -= ntbConversionFactor_ValueChanged;
            // A negative factor is below the box's Minimum of 0, and setting it throws
            // ArgumentOutOfRangeException; a double outside decimal's range throws
            // OverflowException in the cast.
            ntbConversionFactor.Value = (decimal)dConversionFactor;
            ntbConversionFactor.ValueChanged += ntbConversionFactor_ValueChanged;
            clsGuiUtil.lblConversionFactorFlg_setText(lblConversionFactorFlg, emMode);
        }

        /// <summary>手入力で変えた CF は MANUAL</summary>
        private void ntbConversionFactor_ValueChanged(object sender, EventArgs e)
        {
            // Any change made by the user, whether by typing or with the spin arrows, marks the
            // factor as MANUAL.
            m_emConversionFactorType = emAbsBaseType.MANUAL;
            clsGuiUtil.lblConversionFactorFlg_setText(lblConversionFactorFlg, m_emConversionFactorType);
        }
        #endregion

        #region ファイル選択
        private void btnOutputBrowse_Click(object sender, EventArgs e)
        {
            string sSelPath = "";
            clsGuiUtil.selectFolder(txtOutput.Text.Trim(), ref sSelPath);
            txtOutput.Text = sSelPath;
        }

        private void txtOutput_DragDrop(object sender, DragEventArgs e)
        {
            clsGuiUtil.txtDir_DragDrop(txtOutput, (string[])e.Data.GetData(DataFormats.FileDrop, false));
        }

        private void btnBackgroundBrowse_Click(object sender, EventArgs e)
        {
            string sFile = "";
            string sErr = "";
            // The background box changes only when a file was actually chosen.
            if (clsGuiUtil.selectFileOne("dat file(*.dat)|*.dat", "", ref sFile, ref sErr))
            {
                txtBackground.Text = sFile;
            }
        }

        private void txtBackground_DragDrop(object sender, DragEventArgs e)
        {
            clsGuiUtil.txtFile_DragDrop(txtBackground, (string[])e.Data.GetData(DataFormats.FileDrop, false), EXTENSION_DAT);
        }

        private void btnBackgroundClear_Click(object sender, EventArgs e)
        {
            txtBackground.Text = "";
            // Clearing also resets the background multiplier to 1.
            ntbBackgroundMulti.Value = 1;
        }

        private void btnSampleBrowse_Click(object sender, EventArgs e)
        {
            string[] arrFiles = null;
            string sErr = "";
            if (clsGuiUtil.selectFileMulti("dat file(*.dat)|*.dat", "", ref arrFiles, ref sErr))
            {
                EntryDatFileSampleList(arrFiles);
            }
        }

        private void dgvSample_DragDrop(object sender, DragEventArgs e)
        {
            // Drops carrying anything other than file paths are ignored.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                EntryDatFileSampleList((string[])e.Data.GetData(DataFormats.FileDrop, false));
            }
        }

        /// <summary>
        /// .dat ファイルを試料一覧に加える（Conc 1, Multi 1）。既にあるファイルと .dat 以外は加えない。
        /// </summary>
        private void EntryDatFileSampleList(string[] arrFiles)
        {
            // The grid is read back first, so concentrations and multipliers edited in it survive
            // the rebuild below.
            SetSubtractionData();
            List<clsSubtractSample> arrSmp = new List<clsSubtractSample>(m_cSubtraction.Samples);
            string sErr = "";
            foreach (string sFile in arrFiles)
            {
                // Files that are not .dat or do not exist are collected and reported together once
                // the loop ends; valid files in the same drop are still added.
                if (!clsCommonUtil.checkFileExtension(sFile, EXTENSION_DAT) || !clsCommonUtil.chkFileExists(sFile))
                {
                    sErr += "- " + sFile + "\r\n";
                    continue;
                }
                // Duplicates are found by exact, case-sensitive string comparison, so the same
                // file given with a different path spelling is added again.
                if (arrSmp.Exists(c => c.File.Equals(sFile)))
                {
                    continue;
                }
                // A new sample starts with concentration 1 and multiplier 1, and its Id is the
                // current count.
                arrSmp.Add(NewSample(arrSmp.Count, sFile, 1, 1));
            }
            m_cSubtraction.Samples = arrSmp.ToArray();
            dgvSample_SetAll();
            if (sErr.Length > 0)
            {
                clsCommonUtil.showMsg("Invalid file has been selected.\r\n\r\n" + sErr, 0);
            }
        }

        private void btnSampleClear_Click(object sender, EventArgs e)
        {
            // The list is emptied without reading the grid back, since nothing in it is kept.
            m_cSubtraction.Samples = new clsSubtractSample[0];
            dgvSample_SetAll();
        }

        private void btnSampleDel_Click(object sender, EventArgs e)
        {
            // Nothing is removed when no row is selected.
            if (dgvSample.CurrentRow == null)
            {
                return;
            }
            // The row index is taken before the rebuild; SetSubtractionData creates one sample per
            // row in row order, so the index points at the same sample. Ids of the remaining
            // samples are renumbered only at the next SetSubtractionData.
            int iIdx = dgvSample.CurrentRow.Index;
            SetSubtractionData();
            List<clsSubtractSample> arrSmp = new List<clsSubtractSample>(m_cSubtraction.Samples);
            arrSmp.RemoveAt(iIdx);
            m_cSubtraction.Samples = arrSmp.ToArray();
            dgvSample_SetAll();
        }

        /// <summary>試料一覧を表示する（Id, File, Conc, Multi）</summary>
        private void dgvSample_SetAll()
        {
            clsGuiUtil.dgv_Clear(dgvSample);
            for (int i = 0; i < m_cSubtraction.Samples.Length; i++)
            {
                clsSubtractSample cSmp = m_cSubtraction.Samples[i];
                // The first column shows the row position i+1, not the sample Id. Conc and Multi
                // are shown as formatted text, and SetSubtractionData parses this text back, so
                // later runs use the displayed values rather than the original doubles.
                dgvSample.Rows.Add(clsCommonUtil.getDisitNumPadding((i + 1).ToString(), "0", 3), cSmp.File,
                                   cSmp.Conc.ToString(clsCommonUtil.getFormatToString(5)),
                                   cSmp.Multi.ToString(clsCommonUtil.getFormatToString(5)));
            }
            // The count label is refreshed from the sample array after every rebuild of the grid.
            clsGuiUtil.lblFileNum_SetText(lblSampleNum, dgvSample, m_cSubtraction.Samples.Length, false);
        }
        #endregion
    }
}
