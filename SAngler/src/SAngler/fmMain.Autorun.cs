/*
 * Runs the timer-driven autorun pass, the command-line run and the link to PointPickViewer. Each
 * AutoProcess pass averages new images. In the subtraction modes it replaces the averaged files
 * with the subtraction outputs, in the pick modes it sends the growing list of files to the
 * viewer, and it redraws the plot. funcAutoSubtract3 is a BackgroundWorker body that, for each
 * sample in m_cAutoSubtract3Cond, takes the transmittance from the counter data of the image the
 * sample was averaged from, subtracts background and optional cell, writes a *_sub.dat and adds it
 * to the plot. It clears m_arrAutoSubSampleErr and fills it with samples whose point counts
 * differ, and AutoProcess reports that list each pass. m_arrAutoSubFile and m_arrAutoSendFile keep
 * growing across passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RemoteTrance;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Autorun (Ave tab, Auto button → timer), its subtraction 3, the PointPickViewer link and the
    /// command-line (linkage) run.
    /// </summary>
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>
        /// One autorun pass: the images that came since the last pass are averaged, their .dat are
        /// subtracted in the subtraction modes, and in the pick modes all output files so far go to
        /// PointPickViewer. True while autorun stays on.
        /// </summary>
        private bool AutoProcess()
        {
            SetStatuslbl("[Autorun-mode] Averaging...");
            SetAutoStatus("[Autorun-mode] Averaging...");
            // prcAveraging stops autorun itself when averaging fails.
            if (!prcAveraging())
            {
                // Returns the current setting, which averaging may already have turned off.
                return CLS_SETUP.AUTORUN_ON;
            }
            string[] arrNew = _arrProcessedPlot.Where(File.Exists).ToArray();
            if (arrNew.Length > 0)
            {
                switch (m_stAutorunInfo.emMode)
                {
                    case emAutorunMode.PickSubtract1:
                    case emAutorunMode.NoPickSubtract1:
                        SetAutoStatus("[Autorun-mode] Subtraction...");
                        SetSubtraction1Data(arrNew);
                        // On success, only subtraction outputs that exist go on. On failure the
                        // list becomes empty, so nothing is sent to the viewer, but the plot below
                        // is still redrawn. PickAverage keeps the averaged files.
                        arrNew = prcAutoSubtract1() ? m_cAutoSubtract1Cond.Samples.Select(s => s.Output).Where(File.Exists).ToArray() : new string[0];
                        break;
                    case emAutorunMode.PickSubtract3:
                    case emAutorunMode.NoPickSubtract3:
                        SetAutoStatus("[Autorun-mode] Subtraction...");
                        SetSubtraction3Data(arrNew);
                        arrNew = prcAutoSubtract3() ? m_cAutoSubtract3Cond.Samples.Select(s => s.Output).Where(File.Exists).ToArray() : new string[0];
                        break;
                }
                // NoPick modes and a missing remote link skip sending.
                if (m_cRemote != null && (m_stAutorunInfo.emMode == emAutorunMode.PickAverage
                    || m_stAutorunInfo.emMode == emAutorunMode.PickSubtract1 || m_stAutorunInfo.emMode == emAutorunMode.PickSubtract3))
                {
                    // The viewer replaces its file list with each send, so the whole list goes.
                    m_arrAutoSendFile.AddRange(arrNew.Except(m_arrAutoSendFile).ToArray());
                    // Except keeps the list free of repeats. For example, a list of a,b with new
                    // files b,c adds c and sends a,b,c.
                    m_cRemote.SendDataCommand(m_stAutorunInfo.dPoint, m_arrAutoSendFile.ToArray());
                }
                uclPlt.SetPlotColor();
                uclPlt.DrawPlotFileList(uclPlt.PlotTabSelectIndex, false);
            }
            if (CLS_SETUP.ARR_NO_STANDARD_INFO != null)
            {
                SetInformation(emInformationMode.CounterFile, "", CLS_SETUP.ARR_NO_STANDARD_INFO.ToArray());
            }
            // Sent on every pass, even when the list is empty, so a cleared list also updates the
            // display.
            SetInformation(emInformationMode.Subtraction, "", m_arrAutoSubSampleErr.ToArray());
            SetStatuslbl("[Autorun-mode] Waiting...");
            SetAutoStatus("[Autorun-mode] Waiting...");
            return CLS_SETUP.AUTORUN_ON;
        }

        /// <summary>ファイル監視（仕様変更により監視は行わない。タイマーで入力フォルダを見る）</summary>
        private void SetFileWatcher(bool bStart)
        {
        }

        /// <summary>
        /// PointPickViewer (beside this program) is started as the receiver of the autorun's output
        /// files, and the client channel to it is opened.
        /// </summary>
        private void StartPointPickViewer()
        {
            // StartServerExe takes the drawing interval in milliseconds: the autorun's cycle.
            int iInterval = CLS_SETUP.CLS_CONF_PRC.SYSTEM_INFO.AutoCycle;
            // The autorun cycle is passed as the viewer's drawing interval.
            m_cRemote.StartServerExe(APP_POINTPICKVIEWER, true, Location, POINTPICKVIEWER_PROCESS, POINTPICKVIEWER_MARSHAL, iInterval, m_bDebug);
            if (m_cRemote.StartClientChannel(POINTPICKVIEWER_PROCESS, POINTPICKVIEWER_MARSHAL))
            {
                lblAutoUri.Text = m_cRemote.Client.ProcessUri;
            }
            // The PID is shown even when the client channel did not open, in which case the URI
            // label is not updated.
            lblAutoPid.Text = m_cRemote.ServerPid.ToString();
        }

        /// <summary>PointPickViewer の描画タイマーを自動実行に合わせて開始・停止</summary>
        private void MonitorPointPick(bool bActive)
        {
            m_cRemote.SendCommand(bActive ? emRemoteTraceCommand.MonitorStart : emRemoteTraceCommand.MonitorStop);
        }

        /// <summary>
        /// Command-line run after the images stopped coming: a last averaging pass (background: all images into
        /// background_all; sample: the cumulative ranges), then sample data are subtracted and, when that succeeds,
        /// analysed; then the program closes.
        /// </summary>
        private void LinkageAutorun()
        {
            // Evaluation stops at the first false condition. Subtraction runs only when averaging
            // returns 1 and the data are samples, and analysis runs only when subtraction
            // succeeds. The form closes in every case.
            if (CLS_AUTO.procAutoAve() == 1 && CLS_AUTO.DataType.Equals(emAutoDataType.Sample) && CLS_AUTO.procAutoSubtract())
            {
                CLS_AUTO.procAutoAnalysis();
            }
            Close();
        }

        /// <summary>
        /// 差分3.0オートラン: (sample − cell − background) with the transmittances from the counter
        /// files (air, cell, background and each sample's images), one *_sub.dat per sample.
        /// </summary>
        private bool funcAutoSubtract3(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            clsSubtractCondition3Info cCond = m_cAutoSubtract3Cond;
            ErrMsg = "";
            // An empty cell file name means no cell term is used.
            bool bUseCell = cCond.Cell.File.Length > 0;
            // Missing background data, or missing cell data when a cell is used, cancels the whole
            // run before any sample is handled.
            if (cCond.Background.Data.Length == 0 || (bUseCell && cCond.Cell.Data.Length == 0))
            {
                ErrMsg = "No data in background or cell file.";
                e.Cancel = true;
                return false;
            }
            // The first report carries the sample count and caption. Later reports change only the
            // caption and position.
            worker.ReportProgress(0, "<max>" + cCond.Samples.Length.ToString() + "\t<cap>Subtracting...\t<vis>");
            // Cleared at the start of each run, so AutoProcess reports only this run's mismatches.
            m_arrAutoSubSampleErr.Clear();
            // The counter column indices are found once by name and used for every transmittance
            // below.
            int i0 = m_cCategoryData.GetIndexToFacilityColName(cCond.ColCounter0.Name);
            int i1 = m_cCategoryData.GetIndexToFacilityColName(cCond.ColCounter1.Name);
            List<clsPlotParam> listPlot = new List<clsPlotParam>();
            for (int i = 0; i < cCond.Samples.Length; i++)
            {
                clsSubtractSample cSample = cCond.Samples[i];
                // The sample's counts are those of the image its .dat was averaged from.
                clsCategoryDataInfo cCat = m_arrCategorySample.FirstOrDefault(c => c.Files != null && c.Files.Length > 0
                    && Path.GetFileNameWithoutExtension(c.Files[0]) == Path.GetFileNameWithoutExtension(cSample.File));
                // A sample with no matching image entry, or an invalid transmittance, is skipped
                // without an error entry. The cancel check and progress report still run for it.
                double dTransSample = (cCat == null) ? double.NaN : m_cCategoryData.GetTransmittance(cCat, i0, i1);
                if (clsCommonUtil.checkDoubleValueEnable(dTransSample))
                {
                    // A new function object is made for each sample, with its own copies of the
                    // background and cell.
                    clsSubtract3Func cFunc = new clsSubtract3Func(cCond.ConversionFactorType, cCond.Background.OutputType, cCond.ConversionFactor);
                    cFunc.Background = cCond.Background.Clone();
                    cFunc.TransmittanceBack = m_cCategoryData.GetTransmittance(emFileCategory.Background, i0, i1);
                    cFunc.UseCell = bUseCell;
                    if (bUseCell)
                    {
                        cFunc.Cell = cCond.Cell.Clone();
                        cFunc.TransmittanceCell = m_cCategoryData.GetTransmittance(emFileCategory.Cell, i0, i1);
                    }
                    bool bDone = cFunc.SubtractSample(cSample.File, cSample.Conc, cSample.Multi, dTransSample);
                    // A point-count mismatch is recognised only by this exact message. The sample
                    // is recorded and skipped, and the loop goes on. Other failures are skipped
                    // without a record.
                    if (cFunc.ErrMsg.Equals("The number of data is different."))
                    {
                        m_arrAutoSubSampleErr.Add(cSample.File);
                    }
                    else if (bDone)
                    {
                        clsOutputSubtract3 cOut = new clsOutputSubtract3(AppName, AppVersion);
                        cOut.SetCategoryCondition(emFileCategory.Cell, cCond.Cell.File, cCond.Cell.Multi, -1.0);
                        cOut.SetCategoryCondition(emFileCategory.Background, cCond.Background.File, cCond.Background.Multi, -1.0);
                        cOut.SetCategoryCondition(emFileCategory.Sample, cSample.File, cSample.Multi, cSample.Conc);
                        cOut.SetOutputFile(cCond.Output, cSample.File);
                        cOut.ConversionFactor = cCond.ConversionFactor;
                        cOut.ConversionFactorType = cCond.ConversionFactorType;
                        cOut.OutputType = cFunc.Sample.OutputType;
                        cOut.SetData(cFunc.Data);
                        cOut.SetFacilityInfo(cCond.Facility.Id, cCond.Facility.Name);
                        cOut.SetColInfo(true, cCond.ColCounter0.Id, cCond.ColCounter0.Name);
                        cOut.SetColInfo(false, cCond.ColCounter1.Id, cCond.ColCounter1.Name);
                        // Dark, air and background results are always written; the cell result
                        // only when a cell is used. These all take index 0, while the sample takes
                        // its loop index.
                        foreach (emFileCategory emCat in new[] { emFileCategory.Dark, emFileCategory.Air, emFileCategory.Cell, emFileCategory.Background })
                        {
                            if (emCat != emFileCategory.Cell || bUseCell)
                            {
                                cOut.SetOutputCategoryResult(emCat, m_cCategoryData.GetOutputCategoryResult(emCat, i0, i1), 0);
                            }
                        }
                        cOut.SetOutputCategoryResult(emFileCategory.Sample, m_cCategoryData.GetOutputCategoryResult(cCat, i0, i1), i);
                        cOut.TransmittanceAir = m_cCategoryData.GetTransmittance(emFileCategory.Air, i0, i1);
                        cOut.TransmittanceCell = bUseCell ? cFunc.TransmittanceCell : 0.0;
                        cOut.TransmittanceBackground = cFunc.TransmittanceBack;
                        cOut.TransmittanceSample = dTransSample;
                        // A failed write cancels the whole run, but outputs already written stay.
                        if (!cOut.OutputData())
                        {
                            ErrMsg = string.Format("Failed to output.[{0}]", cSample.File);
                            e.Cancel = true;
                            return false;
                        }
                        // The log line is written only the first time an output path appears.
                        // Later passes that produce the same path write the file again without
                        // logging it.
                        if (!m_arrAutoSubFile.Contains(cSample.Output))
                        {
                            m_arrAutoSubFile.Add(cSample.Output);
                            if (_AutorunProcess != null)
                            {
                                _AutorunProcess.WriteLines(new[] { ">> Subtract3: " + cSample.File, "\t... " + cSample.Output });
                            }
                        }
                        string sPlotTitle = "";
                        string sErrMsg = "";
                        // listPlot is one list for the whole loop and is passed by reference to
                        // each call. A read error resets the plot data.
                        uclPlt.SetPlotFile(cSample.Output, ref listPlot, ref sPlotTitle, ref sErrMsg);
                        if (sErrMsg.Length > 0)
                        {
                            uclPlt.InitPlotData();
                        }
                        if (listPlot.Count > 0)
                        {
                            uclPlt.SetPlotDataParam(listPlot.ToArray());
                        }
                        if (uclPlt.CheckExcerptValueType(emPlotType.Subtract))
                        {
                            uclPlt.SetExcerptPlotParam();
                        }
                    }
                }
                // The cancel check runs after every sample, including skipped ones.
                if (!clsGuiUtil.checkRunProcCancel(worker, e))
                {
                    return false;
                }
                // Reports the 0-based index of the sample just handled; the closing report gives
                // the full count.
                worker.ReportProgress(i, "<cap>Subtracting...\t<vis>");
            }
            worker.ReportProgress(cCond.Samples.Length, "<cap>All Complete!");
            System.Threading.Thread.Sleep(250);
            return true;
        }
    }
}
