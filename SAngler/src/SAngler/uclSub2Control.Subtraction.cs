/*
 * Handles a user control's file selection, averaging and two-file subtraction steps, all driven
 * through shared control state. prcAverage and prcSubtract open a modal fmProgress with a work
 * handler and turn its DialogResult into a message and log lines. funcAverage and funcSubtract do
 * the work on a BackgroundWorker, report tagged progress text and set ErrMsg and e.Cancel on
 * failure. Both call funcCategoryAverageData, which rewrites each category's unit name and channel
 * averages in CategoryData. The shared state is m_cSubtraction, CategoryData, m_cCategorySample,
 * the row flag arrays and ErrMsg, which the button handlers also reset or refill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Python.Runtime;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclSub2Control : UserControl
    {
        /// <summary>
        /// Returns true only when the user confirms with OK, and only then replaces retFiles with
        /// every chosen name (one entry when multi is false). On cancel, retFiles keeps its
        /// incoming value. Any exception is logged through CLS_LOG and the result set so far is
        /// returned.
        /// </summary>
        private bool SelectFile(string filter, string path, bool multi, ref string[] retFiles)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            bool result = false;
            try
            {
                openFileDialog.Filter = filter;
                openFileDialog.Title = "select the file.";
                openFileDialog.Multiselect = multi;
                // An empty path leaves the dialog's own default folder. A null path throws here,
                // and the catch block logs it.
                if (path.Length > 0)
                {
                    openFileDialog.InitialDirectory = path;
                }
                // These checks make the dialog refuse names that don't exist, so returned names
                // pointed at existing files when they were chosen.
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    result = true;
                    retFiles = openFileDialog.FileNames;
                }

                return result;
            }
            catch (Exception exception)
            {
                string msg = "Err selectFile: " + exception.Message;
                CLS_LOG.HandleMessage(msg, true, true, true);
                return result;
            }
            finally
            {
                // Runs on every path, including the early returns and the catch, so the dialog is
                // disposed once per call.
                if (openFileDialog != null)
                {
                    openFileDialog.Dispose();
                    openFileDialog = null;
                }
            }            
        }

        /// <summary>
        /// Rebuilds the averaging log from scratch in a fixed order: header, one line per counter
        /// file, facility id, the two counter ids, then one line per category that holds files, in
        /// the order Dark, Air, Cell, Background, Sample. For example, an Air category with 3 files
        /// adds " - " + id + " " + category + " Image: " + getFileNumStr(3) + ".".
        /// </summary>
        private void SetAveragingLog(ref List<string> retArrLog)
        {
            // Clearing first means a reused list never carries lines from an earlier call.
            retArrLog.Clear();

            string info = "";

            retArrLog.Add("Subtract_2 Averaging.");
            retArrLog.Add(" - CounterFile:");
            // arrCounterFile must not be null. An empty array adds no "--" lines.
            for (int i = 0; i < m_stCategoryAverage.arrCounterFile.Length; i++)
            {
                retArrLog.Add(" -- " + m_stCategoryAverage.arrCounterFile[i]);
            }
            retArrLog.Add(" - FacislityID: " + m_stCategoryAverage.sFacilityId);
            retArrLog.Add(" - I0ID: " + m_stCategoryAverage.sCol0Id + " I1ID:" + m_stCategoryAverage.sCol1Id);

            //Dark
            if (CategoryData.DarkData != null && CategoryData.DarkData.FileCount > 0)
            {
                // A category is skipped when its data is null or FileCount is 0. The count printed
                // comes from Files.Length, not FileCount.
                info = " - " + CategoryData.DarkData.GetIdAlphabetStr(true) + " "
                    + CategoryData.DarkData.GetCategoryStr(false, false);
                info = info + " Image: " + clsCommonUtil.getFileNumStr(CategoryData.DarkData.Files.Length) + ".";
                retArrLog.Add(info);
            }
            //Air
            if (CategoryData.AirData != null && CategoryData.AirData.FileCount > 0)
            {
                info = " - " + CategoryData.AirData.GetIdAlphabetStr(true) + " "
                    + CategoryData.AirData.GetCategoryStr(false, false);
                info = info + " Image: " + clsCommonUtil.getFileNumStr(CategoryData.AirData.Files.Length) + ".";
                retArrLog.Add(info);
            }
            //Cell
            if (CategoryData.CellData != null && CategoryData.CellData.FileCount > 0)
            {
                info = " - " + CategoryData.CellData.GetIdAlphabetStr(true) + " "
                    + CategoryData.CellData.GetCategoryStr(false, false);
                info = info + " Image: " + clsCommonUtil.getFileNumStr(CategoryData.CellData.Files.Length) + ".";
                retArrLog.Add(info);
            }
            //Background
            if (CategoryData.BackgroundData != null && CategoryData.BackgroundData.FileCount > 0)
            {
                info = " - " + CategoryData.BackgroundData.GetIdAlphabetStr(true) + " "
                    + CategoryData.BackgroundData.GetCategoryStr(false, false);
                info = info + " Image: " + clsCommonUtil.getFileNumStr(CategoryData.BackgroundData.Files.Length) + ".";
                retArrLog.Add(info);
            }
            //Sample
            if (m_cCategorySample != null)
            {
                // The sample lives in m_cCategorySample rather than CategoryData, so it is checked
                // on its own with the same null and file-count gates.
                clsCategoryDataInfo cSample = m_cCategorySample;
                if (cSample.FileCount > 0)
                {
                    info = " - " + cSample.GetIdAlphabetStr(true) + " "
                        + cSample.GetCategoryStr(false, false);
                    info = info + " Image: " + clsCommonUtil.getFileNumStr(cSample.Files.Length) + ".";
                    retArrLog.Add(info);
                }
            }
        }

        /// <summary>
        /// Runs averaging modally. Cancel means interrupted, Abort means the progress form's ErrMsg
        /// is shown, and any other DialogResult counts as success. The start and end log lines are
        /// written on both outcomes.
        /// </summary>
        private bool prcAverage()
        {
            bool result = true;
            string showMsg = "";

            CLS_LOG.WriteOneLine("-->> Subtract2 Averaging Start.", true);

            fmProgress frmProgress = new fmProgress("", bwAverage_DoWork);
            frmProgress.Text = "Average";
            // Blocks until the progress form closes. The form runs bwAverage_DoWork, and its
            // DialogResult is the only outcome read here.
            DialogResult drResult =  frmProgress.ShowDialog(this);
            if (drResult == DialogResult.Cancel)
            {
                showMsg = "Processing was interrupted.";
                result = false;
            }
            else if (drResult == DialogResult.Abort)
            {
                showMsg = frmProgress.ErrMsg;
                result = false;
            }

            // Disposed only after frmProgress.ErrMsg has been read, so the abort message is taken
            // before the form is released.
            frmProgress.Dispose();

            if (!result)
            {
                clsCommonUtil.showMsg(showMsg, 0);
                CLS_LOG.WriteOneLine("Err prcAverage.", true);
                // Logs this control's own ErrMsg as well as the shown message. On an abort they
                // can differ, because this one is set inside the worker method.
                CLS_LOG.WriteOneLine(String.Format("-- {0}",ErrMsg), true);
            }

            CLS_LOG.WriteOneLine("<<-- Subtract2 Averaging End.", true);

            return result;
        }

        /// <summary>
        /// Refreshes per-category averaging data. It sets the facility if none is set, loads
        /// counter file info, then handles Dark, Air, Cell, Background and Sample in that order.
        /// Each category is stored back into CategoryData with a fixed unit name. It returns false
        /// only when the cancel check at the start fails; otherwise it returns true after a final
        /// progress report.
        /// </summary>
        private bool funcCategoryAverageData(object sender, DoWorkEventArgs e
            , bool bCell
            , string[] arrCounterFile
            , clsFacility cFacility, clsCounterFile cCount0, clsCounterFile cCount1)
        {
            bool bResult = false;
            string sendMsg = "";
            BackgroundWorker bgWorker = (BackgroundWorker)sender;

            // When the cancel check fails, the method returns before any category data is touched.
            if (!clsGuiUtil.checkRunProcCancel(bgWorker, e)) { return bResult; }

            int iMax = 5;
            // Progress text is tab-separated tagged fields. "<max>5" sets the scale, and the final
            // ReportProgress(iMax) fills it, so the bar only moves from 0 to 5.
            sendMsg = "<max>" + iMax.ToString() + "\t" + "<cap>Category Processing...\t<vis>\t<percent>";
            bgWorker.ReportProgress(0, sendMsg);

            int iColCnt0 = 0, iColCnt1 = 0;
            string sColNameCnt0 = "", sColNameCnt1 = "";
            // An existing facility is kept, so cFacility takes effect only when CategoryData has
            // none.
            if (!CategoryData.CheckFacility())
            {
                CategoryData.SetFacility(cFacility);
            }
            // Counter file info is loaded before the column names are turned into indexes below.
            CategoryData.SetCounterFileInfo(arrCounterFile, FORM_MAIN.IsHdfData);
            // A null counter leaves its name empty, and that empty name is what gets looked up.
            if (cCount0 != null)
            {
                sColNameCnt0 = cCount0.Name;
            }
            if (cCount1 != null)
            {
                sColNameCnt1 = cCount1.Name;
            }
            iColCnt0 = CategoryData.GetIndexToFacilityColName(sColNameCnt0);
            iColCnt1 = CategoryData.GetIndexToFacilityColName(sColNameCnt1);

            // Dark is stored only when it has counter files. It gets no channel info, and
            // otherwise it is left unchanged.
            clsCategoryDataInfo cData = GetCategoryDataInfo(emFileCategory.Dark);
            if (cData.CounterFile != null && cData.CounterFile.Length > 0)
            {
                cData.UnitName = "DarkAve";
                CategoryData.SetCategoryDataInfo(emFileCategory.Dark, cData, 0);
            }

            //air
            bool bUseData = false;
            // Pattern shared by Air, Cell, Background and Sample. With counter files, channel 1
            // info from the category's dat file becomes its averaged channels and the data is
            // stored. With a null or empty counter list, the data is stored only if it already has
            // ChAve. A category with neither is left as it was.
            cData = GetCategoryDataInfo(emFileCategory.Air);
            if (cData.CounterFile != null)
            {
                if (cData.CounterFile.Length > 0)
                {
                    cData.UnitName = "AirAve";
                    // Only channel 1 info is applied. If it is null or has no channels,
                    // SetAverageChInfo is skipped, but the category is still stored with its unit
                    // name.
                    clsCounterCh clsC = clsDatUtil.GetChInfoToDatFile(m_cSubtraction.Air.File, 1);
                    clsCounterCh clsM = clsDatUtil.GetChInfoToDatFile(m_cSubtraction.Air.File, 2);
                    if (clsC != null && clsC.ChCount > 0)
                    {
                        stChCount[] arrChCntC = clsC.GetChAll();
                        cData.SetAverageChInfo(arrChCntC);
                    }
                    CategoryData.SetCategoryDataInfo(emFileCategory.Air, cData, 0);
                }
                else
                {
                    bUseData = true;
                }
            }
            else
            {
                bUseData = true;
            }
            // Fallback for a category with no counter files: averages that are already present are
            // kept and re-stored under the fixed unit name.
            if (bUseData && cData.ChAve != null)
            {
                cData.UnitName = "AirAve";
                CategoryData.SetCategoryDataInfo(emFileCategory.Air, cData, 0);
            }

            //cell
            bUseData = false;
            // Same handling as Air, using the cell file and the "CellAve" unit name.
            cData = GetCategoryDataInfo(emFileCategory.Cell);
            if (cData.CounterFile != null)
            {
                if (cData.CounterFile.Length > 0)
                {
                    cData.UnitName = "CellAve";
                    clsCounterCh clsC = clsDatUtil.GetChInfoToDatFile(m_cSubtraction.Cell.File, 1);
                    clsCounterCh clsM = clsDatUtil.GetChInfoToDatFile(m_cSubtraction.Cell.File, 2);
                    if (clsC != null && clsC.ChCount > 0)
                    {
                        stChCount[] arrChCntC = clsC.GetChAll();
                        cData.SetAverageChInfo(arrChCntC);
                    }
                    CategoryData.SetCategoryDataInfo(emFileCategory.Cell, cData, 0);
                }
                else
                {
                    bUseData = true;
                }
            }
            else
            {
                bUseData = true;
            }
            if (bUseData && cData.ChAve != null)
            {
                cData.UnitName = "CellAve";
                CategoryData.SetCategoryDataInfo(emFileCategory.Cell, cData, 0);
            }

            //background
            bUseData = false;
            // Same handling as Air, using the background file and the "BackAve" unit name.
            cData = GetCategoryDataInfo(emFileCategory.Background);
            if (cData.CounterFile != null)
            {
                if (cData.CounterFile.Length > 0)
                {
                    cData.UnitName = "BackAve";
                    clsCounterCh clsC = clsDatUtil.GetChInfoToDatFile(m_cSubtraction.Background.File, 1);
                    clsCounterCh clsM = clsDatUtil.GetChInfoToDatFile(m_cSubtraction.Background.File, 2);
                    if (clsC != null && clsC.ChCount > 0)
                    {
                        stChCount[] arrChCntC = clsC.GetChAll();
                        cData.SetAverageChInfo(arrChCntC);
                    }
                    CategoryData.SetCategoryDataInfo(emFileCategory.Background, cData, 0);
                }
                else
                {
                    bUseData = true;
                }
            }
            else
            {
                bUseData = true;
            }
            if (bUseData && cData.ChAve != null)
            {
                cData.UnitName = "BackAve";
                CategoryData.SetCategoryDataInfo(emFileCategory.Background, cData, 0);
            }

            //sample
            bUseData = false;
            cData = GetCategoryDataInfo(emFileCategory.Sample);
            string sSampleOut = "";
            // Samples must be non-null with at least one entry; otherwise indexing Samples[0]
            // throws. Only the first sample is used here.
            sSampleOut = clsCommonUtil.getFileNameWithoutExtension(m_cSubtraction.Samples[0].Output);
            if (cData.CounterFile != null)
            {
                if (cData.CounterFile.Length > 0)
                {
                    // Every "_sub" in the output base name is removed. For example, if the base
                    // name is "run1_sub", the unit name is "run1".
                    cData.UnitName = sSampleOut.Replace("_sub", "");
                    clsCounterCh clsC = clsDatUtil.GetChInfoToDatFile(m_cSubtraction.Samples[0].File, 1);
                    clsCounterCh clsM = clsDatUtil.GetChInfoToDatFile(m_cSubtraction.Samples[0].File, 2);
                    if (clsC != null && clsC.ChCount > 0)
                    {
                        stChCount[] arrChCntC = clsC.GetChAll();
                        cData.SetAverageChInfo(arrChCntC);
                    }
                    CategoryData.SetCategoryDataInfo(emFileCategory.Sample, cData, 0);
                }
                else
                {
                    bUseData = true;
                }
            }
            else
            {
                bUseData = true;
            }
            if (bUseData && cData.ChAve != null)
            {
                cData.UnitName = sSampleOut.Replace("_sub", "");
                CategoryData.SetCategoryDataInfo(emFileCategory.Sample, cData, 0);
            }

            sendMsg = "<cap>Category Process Done !\t<vis>\t<percent>";
            // Reports progress at 5, the same maximum announced at the start.
            bgWorker.ReportProgress(iMax, sendMsg);
            bResult = true;

            return bResult;
        }

        /// <summary>
        /// Averaging work handler. It clears ErrMsg, then resolves the facility from
        /// m_stCategoryAverage.sFacilityId and both counter files by id. Any failed lookup sets
        /// ErrMsg and e.Cancel and returns false. It then refreshes category data from
        /// CounterFiles, sets which result rows are visible, and reports completion at 5.
        /// </summary>
        private bool funcAverage(object sender, DoWorkEventArgs e)
        {
            bool bResult = false;
            ErrMsg = "";
            BackgroundWorker bgWorker = (BackgroundWorker)sender;
            string sendMsg = "";
            List<clsPlotParam> arrPlotDataParam = new List<clsPlotParam>();

            string typeMsg = clsCommonUtil.getDate(@"yyyy/MM/dd", @"HH:mm:ss.fff")
                + " -->> Subtract_2 Averaging start.";
            List<string> arrLog = new List<string>();

            bool bCell = false;
            // Cell.File must be non-null. An empty path means no cell, which hides the cell result
            // row below.
            if (m_cSubtraction.Cell.File.Length > 0) { bCell = true; }

            if (!clsGuiUtil.checkRunProcCancel(bgWorker, e)) { return bResult; }

            //counter file
            sendMsg = "<cap>CounterFile load...";
            bgWorker.ReportProgress(0, sendMsg);

            clsFacility cFacility = null;
            // The facility is searched by key; the counters below are searched by id. Each failure
            // stops the run before any category data is changed.
            if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(m_stCategoryAverage.sFacilityId,
                emFacilitySearch.Keys, ref cFacility))
            {
                ErrMsg = String.Format("Failed to retrieve the facility information.");
                // e.Cancel marks the worker run as cancelled, and ErrMsg carries the reason that
                // prcAverage logs.
                e.Cancel = true;
                return bResult;
            }
            clsCounterFile cCount0 = null;
            clsCounterFile cCount1 = null;
            if (!CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(
                m_stCategoryAverage.sCol0Id,
                emCounterFileSearch.Id,
                ref cCount0))
            {
                ErrMsg = String.Format("Failed to retrieve the counter file[{0}] information.", m_stCategoryAverage.sCol0Id);
                e.Cancel = true;
                return bResult;
            }
            if (!CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(
                m_stCategoryAverage.sCol1Id,
                emCounterFileSearch.Id,
                ref cCount1))
            {
                ErrMsg = String.Format("Failed to retrieve the counter file[{0}] information.", m_stCategoryAverage.sCol1Id);
                e.Cancel = true;
                return bResult;
            }

            // Passes this run's facility and counters explicitly, so the averaging uses the
            // m_stCategoryAverage selection rather than m_cSubtraction.
            bResult = funcCategoryAverageData(sender, e
                , bCell
                , CounterFiles.ToArray()
                , cFacility, cCount0, cCount1);
            if (!bResult)
            {
                ErrMsg = String.Format("Failed to retrieve the category average data.");
                e.Cancel = true;
                return bResult;
            }

            string typeMsg2 = clsCommonUtil.getDate(@"yyyy/MM/dd", @"HH:mm:ss.fff")
                    + " <<-- Subtract_2 Averaging End.";

            // The averaged rows show their I1/I0 and transmittance; the cell row only when a cell is used.
            m_arrDgvRowResultVisible = new bool[] { true, true, bCell, true, true };

            sendMsg = "<cap>All Complete !\t<vis>";
            // A value of 5 matches the "<max>5" set in funcCategoryAverageData, so the bar ends
            // full.
            bgWorker.ReportProgress(5, sendMsg);
            // The worker thread pauses 250 ms after the final report before returning.
            System.Threading.Thread.Sleep(250);

            bResult = true;

            return bResult;
        }

        /// <summary>
        /// Same flow as prcAverage, but it runs bwSubtraction_DoWork and uses subtraction wording
        /// in the message and log.
        /// </summary>
        private bool prcSubtract()
        {
            bool result = true;
            string showMsg = "";

            CLS_LOG.WriteOneLine("-->> Subtraction_2 Start.", true);

            fmProgress frmProgress = new fmProgress("", bwSubtraction_DoWork);
            frmProgress.Text = "Subtraction";
            DialogResult drResult = frmProgress.ShowDialog(this);
            if (drResult == DialogResult.Cancel)
            {
                showMsg = "Subtracting was interrupted.";
                result = false;
            }
            else if (drResult == DialogResult.Abort)
            {
                showMsg = frmProgress.ErrMsg;
                result = false;
            }

            frmProgress.Dispose();

            if (!result)
            {
                clsCommonUtil.showMsg(showMsg, 0);
                CLS_LOG.WriteOneLine("Err prcSubtraction.", true);
                CLS_LOG.WriteOneLine(string.Format("-- {0}", ErrMsg), true);
            }

            CLS_LOG.WriteOneLine("<<-- Subtraction_2 End.", true);

            return result;
        }

        /// <summary>
        /// Subtraction work handler, applied only to Samples[0]. It refreshes category averages,
        /// loads the optional cell and the required background, and subtracts the sample using
        /// their transmittances. It then writes the result file with every category's result and
        /// loads it into the plot. Load or output failures cancel with ErrMsg. A data-count
        /// mismatch only records the sample file in m_arrSubtractSampeErr, and the method still
        /// returns true.
        /// </summary>
        private bool funcSubtract(object sender, DoWorkEventArgs e)
        {
            bool result = false;
            ErrMsg = "";
            BackgroundWorker bgWorker = (BackgroundWorker)sender;
            string sendMsg = "";

            List<string> arrLog = new List<string>();
            arrLog.Clear();
            List<clsPlotParam> arrPlotDataParam = new List<clsPlotParam>();

            string typeMsg = clsCommonUtil.getDate(@"yyyy/MM/dd", @"HH:mm:ss.fff")
                + " --> Subtraction_2 Start";

            int iColCnt0 = 0, iColCnt1 = 0;
            // ColCounter0 and ColCounter1 must be non-null here, unlike in
            // funcCategoryAverageData, which accepts null counters.
            iColCnt0 = CategoryData.GetIndexToFacilityColName(m_cSubtraction.ColCounter0.Name);
            iColCnt1 = CategoryData.GetIndexToFacilityColName(m_cSubtraction.ColCounter1.Name);

            bool bCell = false;
            if (m_cSubtraction.Cell.File.Length > 0) { bCell = true; }

            // Uses m_cSubtraction's facility and counters, so the transmittances below come from
            // the same columns as iColCnt0 and iColCnt1.
            bool bResult = funcCategoryAverageData(sender, e
                , bCell
                , CounterFiles.ToArray()
                , m_cSubtraction.Facility, m_cSubtraction.ColCounter0, m_cSubtraction.ColCounter1);
            if (!bResult)
            {
                ErrMsg = String.Format("Failed to retrieve the category average data.");
                e.Cancel = true;
                return bResult;
            }

            clsSubtractCondition2Info cSubtract = new clsSubtractCondition2Info();
            clsSubtractFileInfo cSubtractBack = null;
            clsSubtractFileInfo cSubtractCell = null;

            //cell
            if (bCell)
            {
                sendMsg = "<cap>CellFile Loading...\t";
                bgWorker.ReportProgress(0, sendMsg);

                // Loading cell data with no rows aborts the whole run; without a cell, this block
                // is skipped.
                cSubtract.SetCell(m_cSubtraction.Cell.File, m_cSubtraction.Cell.Multi);
                if (cSubtract.Cell.Data.Length == 0)
                {
                    ErrMsg = String.Format("No data in cell file.");
                    cSubtract = null;
                    e.Cancel = true;
                    return result;
                }

                // The clones are kept so cSubtract can be dropped once cell and background are
                // loaded. The clones are cloned again when handed to cSub.
                cSubtractCell = cSubtract.Cell.Clone();
            }

            //background
            sendMsg = "<cap>BackgroundFile Loading...\t";
            bgWorker.ReportProgress(0, sendMsg);

            // A background is always required; an empty load ends the run with a message.
            cSubtract.SetBackground(m_cSubtraction.Background.File, m_cSubtraction.Background.Multi);
            if (cSubtract.Background.Data.Length == 0)
            {
                ErrMsg = String.Format("No data in background file.");
                cSubtract = null;
                e.Cancel = true;
                return result;
            }

            cSubtractBack = cSubtract.Background.Clone();
            cSubtract = null;

            //process cancel
            if (!clsGuiUtil.checkRunProcCancel(bgWorker, e)) { return result; }

            //subtraction
            sendMsg = "<cap>Subtracting...\t";
            bgWorker.ReportProgress(0, sendMsg);

            //clear error
            m_arrSubtractSampeErr.Clear();

            string outDatDate = "";
            outDatDate = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");
            {
                double dTransRateSample;
                // The subtractor takes the conversion factor type and value, the background's
                // output type, and the PSV flag, PSV and phi from the current conditions.
                clsSubtract2Func cSub = new clsSubtract2Func(m_cSubtraction.ConversionFactorType,
                    cSubtractBack.OutputType, m_cSubtraction.ConversionFactor, 
                    m_cSubtraction.PsvFlg, m_cSubtraction.Psv, m_cSubtraction.Phi);

                //background
                cSub.Background = cSubtractBack.Clone();
                // Background transmittance comes from the averaged counter columns at iColCnt0 and
                // iColCnt1.
                cSub.TransmittanceBack = CategoryData.GetTransmittance(emFileCategory.Background,
                    iColCnt0, iColCnt1);

                //cell
                if (bCell)
                {
                    cSub.UseCell = true;
                    cSub.Cell = cSubtractCell.Clone();
                    cSub.TransmittanceCell = CategoryData.GetTransmittance(emFileCategory.Cell,
                        iColCnt0, iColCnt1);
                }
                else
                {
                    cSub.UseCell = false;
                    // Without a cell, the cell transmittance is forced to 0 and UseCell is false.
                    cSub.TransmittanceCell = 0;
                }

                // The sample's transmittance uses the m_cCategorySample object because the sample
                // is not stored in CategoryData. The same value is later written as
                // TransmittanceSample.
                dTransRateSample = CategoryData.GetTransmittance(
                    m_cCategorySample,
                    iColCnt0, iColCnt1);
                // Only a true result whose ErrMsg is not the data-count message leads to output. A
                // false result with any other message is neither recorded nor reported.
                if (cSub.SubtractSample(m_cSubtraction.Samples[0].File,
                    m_cSubtraction.Samples[0].Conc,
                    m_cSubtraction.Samples[0].Multi,
                    dTransRateSample))
                {
                    // The exact message text is matched, so a sample with mismatched data counts
                    // is listed, and no file is written for it.
                    if (cSub.ErrMsg.Equals("The number of data is different."))
                    {
                        m_arrSubtractSampeErr.Add(m_cSubtraction.Samples[0].File);
                    }
                    else
                    {
                        clsOutputSubtract2 outputFile = new clsOutputSubtract2(FORM_MAIN.AppName, FORM_MAIN.AppVersion);
                        // Cell conditions are set even without a cell, using whatever path is
                        // held, which is then empty. Non-sample categories pass -1 where the
                        // sample passes its concentration.
                        outputFile.SetCategoryCondition(emFileCategory.Cell, 
                            m_cSubtraction.Cell.File, m_cSubtraction.Cell.Multi, -1);
                        outputFile.SetCategoryCondition(emFileCategory.Background,
                            m_cSubtraction.Background.File, m_cSubtraction.Background.Multi, -1);
                        outputFile.SetCategoryCondition(emFileCategory.Sample,
                            m_cSubtraction.Samples[0].File, m_cSubtraction.Samples[0].Multi,
                            m_cSubtraction.Samples[0].Conc);

                        outputFile.PSV = m_cSubtraction.Psv;
                        outputFile.Phi = m_cSubtraction.Phi;
                        outputFile.OutputType = cSub.Sample.OutputType;
                        outputFile.CalbrationFactor = m_cSubtraction.ConversionFactor;
                        // The output goes to the configured output folder, with the sample file
                        // passed alongside it.
                        outputFile.SetOutputFile(m_cSubtraction.Output,
                            m_cSubtraction.Samples[0].File);
                        outputFile.SetData(cSub.Data);
                        outputFile.SetFacilityInfo(
                            m_cSubtraction.Facility.Id,
                            m_cSubtraction.Facility.Name);
                        outputFile.SetColInfo(true,
                            m_cSubtraction.ColCounter0.Id,
                            m_cSubtraction.ColCounter0.Name);
                        outputFile.SetColInfo(false,
                            m_cSubtraction.ColCounter1.Id,
                            m_cSubtraction.ColCounter1.Name);

                        // Category results are written for Dark, Air, optionally Cell, Background
                        // and Sample, all from the same column indexes. Dark gets no
                        // transmittance. Air, Cell and Background transmittances are recomputed
                        // here, while Sample reuses dTransRateSample.
                        stCategoryOutputResult stCOResult =
                            CategoryData.GetOutputCategoryResult(
                            emFileCategory.Dark,
                            iColCnt0, iColCnt1);
                        outputFile.SetOutputCategoryResult(
                            emFileCategory.Dark, stCOResult, 0);
                        stCOResult = CategoryData.GetOutputCategoryResult(
                            emFileCategory.Air,
                            iColCnt0, iColCnt1);
                        outputFile.SetOutputCategoryResult(
                            emFileCategory.Air, stCOResult, 0);
                        outputFile.TransmittanceAir =
                            CategoryData.GetTransmittance(
                            emFileCategory.Air,
                            iColCnt0, iColCnt1);
                        if (bCell)
                        {
                            stCOResult = CategoryData.GetOutputCategoryResult(
                                emFileCategory.Cell,
                                iColCnt0, iColCnt1);
                            outputFile.SetOutputCategoryResult(
                                emFileCategory.Cell, stCOResult, 0);
                            outputFile.TransmittanceCell =
                                CategoryData.GetTransmittance(
                                emFileCategory.Cell,
                                iColCnt0, iColCnt1);
                        }
                        stCOResult = CategoryData.GetOutputCategoryResult(
                            emFileCategory.Background,
                            iColCnt0, iColCnt1);
                        outputFile.SetOutputCategoryResult(
                            emFileCategory.Background, stCOResult, 0);
                        outputFile.TransmittanceBackground =
                            CategoryData.GetTransmittance(
                            emFileCategory.Background,
                            iColCnt0, iColCnt1);
                        stCOResult = CategoryData.GetOutputCategoryResult(
                            m_cCategorySample,
                            iColCnt0, iColCnt1);
                        outputFile.SetOutputCategoryResult(
                            emFileCategory.Sample, stCOResult, 0);
                        outputFile.TransmittanceSample = dTransRateSample;

                        // A failed write cancels the run before any plot or row-visibility change.
                        bool bOutData = outputFile.OutputData();
                        outputFile = null;

                        if (!bOutData)
                        {
                            ErrMsg = String.Format("Failed to output.");
                            e.Cancel = true;
                            return result;
                        }

                        //plotParam
                        string inputSpectrumFiles = "";
                        string sOrgSpcBg = "";
                        // Result rows map to Dark, Air, Cell, Background and Sample, so only the
                        // third row depends on a cell.
                        if (bCell)
                        {
                            m_arrDgvRowResultVisible = new bool[] { true, true, true, true, true };
                        }
                        else
                        {
                            m_arrDgvRowResultVisible = new bool[] { true, true, false, true, true };
                        }

                        // SetPlotFile fills the parameter list, input spectrum names and sOrgSpcBg
                        // through ref. A non-empty sOrgSpcBg makes the plot reset its data before
                        // the new parameters are set.
                        UCL_PLOT.SetPlotFile(m_cSubtraction.Samples[0].Output, 
                            ref arrPlotDataParam, ref inputSpectrumFiles, ref sOrgSpcBg);
                        if (sOrgSpcBg.Length > 0)
                        {
                            UCL_PLOT.InitPlotData();
                        }
                        if (arrPlotDataParam.Count > 0)
                        {
                            UCL_PLOT.SetPlotDataParam(arrPlotDataParam.ToArray());
                        }

                        // Excerpt plot parameters are applied only when the plot's excerpt type
                        // check for Subtract passes.
                        if (UCL_PLOT.CheckExcerptValueType(emPlotType.Subtract))
                        {
                            UCL_PLOT.SetExcerptPlotParam();
                        }
                    }
                }
                else
                {
                    if (cSub.ErrMsg.Equals("The number of data is different."))
                    {
                        m_arrSubtractSampeErr.Add(m_cSubtraction.Samples[0].File);
                    }
                }
            }

            sendMsg = "<cap>All Complete!";
            // The final progress value is the sample count; with the one sample processed here,
            // that is 1.
            bgWorker.ReportProgress(m_cSubtraction.Samples.Length, sendMsg);

            System.Threading.Thread.Sleep(250);

            result = true;

            return result;
        }

        /// <summary>
        /// Copies saved configuration into m_cSubtraction. Air, Cell and Background are replaced
        /// only when present in the config, so missing entries keep earlier values. The facility
        /// and each counter are set only when their id is non-empty and the lookup succeeds.
        /// Counter files are replaced only when the config list has entries.
        /// </summary>
        private void SetConditionToConfig()
        {
            m_cSubtraction.Output = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub2OutputFolder;

            bool usePsv = false;
            // Any UsePsv above 0 turns PSV on; 0 or a negative value leaves it off.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.UsePsv > 0)
            {
                usePsv = true;
            }
            m_cSubtraction.PsvFlg = usePsv;
            m_cSubtraction.Psv = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Psv;
            m_cSubtraction.Phi = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Phi;

            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air != null)
            {
                m_cSubtraction.Air = new clsSubtractFileInfo(
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.File,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.Conc,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.Multi);
            }

            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell != null)
            {
                m_cSubtraction.Cell = new clsSubtractFileInfo(
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.File,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.Conc,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.Multi);
            }

            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background != null)
            {
                m_cSubtraction.Background = new clsSubtractFileInfo(
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.File,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.Conc,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.Multi);
            }

            m_cSubtraction.ConversionFactor 
                = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactor;
            // The stored integer is cast straight to emAbsBaseType, so it must match one of that
            // enum's values.
            m_cSubtraction.ConversionFactorType
                = (emAbsBaseType)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactorType;

            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId.Length > 0)
            {
                clsFacility facInfo = null;
                if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId,
                    emFacilitySearch.Keys, ref facInfo))
                {
                    m_cSubtraction.Facility = facInfo;

                    clsCounterFile cntInfo = null;
                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0.Length > 0
                        && CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0,
                        emCounterFileSearch.Id,
                        ref cntInfo))
                    {
                        m_cSubtraction.ColCounter0 = cntInfo;
                    }
                    // Reset so the Col1 lookup starts from null rather than from the Col0 result.
                    cntInfo = null;
                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1.Length > 0 
                        && CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1,
                        emCounterFileSearch.Id,
                        ref cntInfo))
                    {
                        m_cSubtraction.ColCounter1 = cntInfo;
                    }
                }
            }

            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles != null
                && CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count > 0)
            {
                List<string> lCounterFiles = new List<string>();
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count; i++)
                {
                    lCounterFiles.Add(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles[i].File);
                }
                m_cSubtraction.SetCounterFiles(lCounterFiles.ToArray());
            }
        }

        /// <summary>
        /// Opens the folder picker at the current trimmed text. txtOutput then takes whatever
        /// sOutputFolder holds after the call, which starts as empty.
        /// </summary>
        private void btnOutputFileBrowse_Click(object sender, EventArgs e)
        {
            string sOutputFolder = "";

            clsGuiUtil.selectFolder(txtOutput.Text.Trim(), ref sOutputFolder);
            txtOutput.Text = sOutputFolder;
            txtOutput.Focus();
        }


        /// <summary>
        /// After a Yes answer, each of the five category rows gets a fresh data object that keeps
        /// only its Id and Category. The sample goes to m_cCategorySample and the others to
        /// CategoryData. All rows are then enabled and all result rows hidden, the main form is
        /// sent empty file data, and the grid, image list and count label are redrawn empty.
        /// </summary>
        private void btnCategoryClear_Click(object sender, EventArgs e)
        {
            if (clsCommonUtil.showMsg("Clear data all?", 3) == DialogResult.No) return;

            // Rows 0 to 4 are mapped to their categories by GetCategoryDataToDgvRow.
            for (int r = 0; r < 5; r++)
            {
                clsCategoryDataInfo cCategoryData = GetCategoryDataToDgvRow(r);
                clsCategoryDataInfo cData
                    = new clsCategoryDataInfo(null);
                cData.Id = cCategoryData.Id;
                cData.Category = cCategoryData.Category;

                if (cCategoryData.Category.Equals(emFileCategory.Sample))
                {
                    m_cCategorySample = cData;
                }
                else
                {
                    CategoryData.SetCategoryDataInfo(cCategoryData.Category,
                        cData, 0);
                }
            }
            m_arrDgvRowEnable = new bool[] { true, true, true, true, true };
            m_arrDgvRowResultVisible = new bool[] { false, false, false, false, false };

            // Dark is not sent to the main form here; only Air, Cell, Background and Sample are.
            SetCategoryDataAndSendMainForm("", 1, emFileCategory.Air);
            SetCategoryDataAndSendMainForm("", 1, emFileCategory.Cell);
            SetCategoryDataAndSendMainForm("", 1, emFileCategory.Background);
            SetCategoryDataAndSendMainForm("", 1, emFileCategory.Sample);

            // The grid refill runs between BeginUpdate and EndUpdate so it is redrawn once.
            clsGuiUtil.BeginUpdate(dgvCategory);
            dgvCategory_SetAll(true);

            dgvCategory_SetEnable();
            clsGuiUtil.EndUpdate(dgvCategory);

            lstImageFile.Items.Clear();

            lblFileNum_SetText(lblImageFileNum, lstImageFile.Left + lstImageFile.Width, 0, true);

            DgvClearSelection(dgvCategory);

            this.Refresh();
        }

        /// <summary>
        /// Acts only on the last entered row, when it is enabled and within 0 to 4. After
        /// confirmation the category is reset in CategoryData, and that row and the image list are
        /// redrawn empty.
        /// </summary>
        private void btnCategoryDelete_Click(object sender, EventArgs e)
        {
            if (m_iBeforeEnterIndex >= 0 && m_arrDgvRowEnable[m_iBeforeEnterIndex])
            {
                int iRow = m_iBeforeEnterIndex;
                if (iRow < 0 || iRow >= 5) { return; }
                clsCategoryDataInfo cData = null;
                cData = GetCategoryDataToDgvRow(iRow);
                string sCat = cData.GetCategoryStr(false, false);
                if (clsCommonUtil.showMsg("Detelte the [" + sCat + "] data?", 3) == DialogResult.No)
                {
                    return;
                }
                CategoryData.InitCategoryDataInfo(cData.Category, 0);

                // The category is re-read after the reset so the row shows the object CategoryData
                // now holds.
                cData = GetCategoryDataInfo(cData.Category);
                dgvCategory_Set(iRow, cData, true);

                lstImageFile.Items.Clear();

                lblFileNum_SetText(lblImageFileNum, lstImageFile, 0, true);

                this.Refresh();
            }
        }

        /// <summary>
        /// The button name picks the category and its file grid. An unknown name or an empty grid
        /// returns without asking. On Yes, the matching condition in m_cSubtraction is emptied and
        /// the main form is told.
        /// </summary>
        private void btnCategoryFileClear_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            emFileCategory fileCategory = emFileCategory.None;
            DataGridView dgv = null;
            string titleMsg = "";

            switch (btn.Name)
            {
                case "btnAirFileClear":
                    fileCategory = emFileCategory.Air;
                    dgv = dgvAirFile; break;
                case "btnCellFileClear":
                    fileCategory = emFileCategory.Cell;
                    dgv = dgvCellFile; break;
                case "btnBackgroundFileClear":
                    fileCategory = emFileCategory.Background;
                    dgv = dgvBackgroundFile; break;
                case "btnSampleFileClear":
                    fileCategory = emFileCategory.Sample;
                    dgv = dgvSampleFile; break;
            }

            // The title is built before the null check, so an unknown button still reaches
            // GetCategoryStr with None.
            titleMsg = CategoryData.GetCategoryStr(fileCategory, false, false);
            if (dgv == null) { return; }
            if (dgv.Rows.Count == 0) { return; }

            if (clsCommonUtil.showMsg(titleMsg + " file clear?", 3) == DialogResult.Yes)
            {
                // Air has no case here, so clearing Air only notifies the main form and leaves
                // m_cSubtraction.Air as it was.
                switch (fileCategory)
                {
                    case emFileCategory.Cell:
                        m_cSubtraction.SetCell("", 0);
                        break;
                    case emFileCategory.Background:
                        m_cSubtraction.SetBackground("", 0);
                        break;
                    case emFileCategory.Sample:
                        m_cSubtraction.Samples = null;
                        break;
                }

                SetCategoryDataAndSendMainForm("", 0, fileCategory);
            }
        }

        /// <summary>
        /// Asks for one dat file first, then maps the button name to a category and grid. Choosing
        /// the sample clears the existing samples. The file is checked and sent on only when it
        /// differs from the one already shown; a rejected file shows the reason from
        /// CheckDatFileEntry.
        /// </summary>
        private void btnCategoryFileBrowse_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            string titleMsg = "";
            string[] arrFileName = null;
            string inputFile = "";

            DataGridView dgv = null;
            emFileCategory fileCategory = emFileCategory.None;
            if (GetDatFileToDialogBox(inputFile, false, ref arrFileName, ref titleMsg))
            {
                switch (btn.Name)
                {
                    case "btnAirFileBrowse":
                        fileCategory = emFileCategory.Air;
                        dgv = dgvAirFile; break;
                    case "btnCellFileBrowse":
                        fileCategory = emFileCategory.Cell;
                        dgv = dgvCellFile; break;
                    case "btnBackgroundFileBrowse":
                        fileCategory = emFileCategory.Background;
                        dgv = dgvBackgroundFile; break;
                    case "btnSampleFileBrowse":
                        // Existing samples are dropped before the new choice, even if the same
                        // file is picked again.
                        if (m_cSubtraction.Samples.Length > 0)
                        {
                            m_cSubtraction.Samples = null;
                        }
                        fileCategory = emFileCategory.Sample;
                        dgv = dgvSampleFile; break;
                }

                m_sBeforeEnter = "";
                if (dgv.Rows.Count > 0)
                {
                    // Column 2 of the first row holds the file currently shown, and it is used as
                    // the comparison value.
                    m_sBeforeEnter = dgv.Rows[0].Cells[2].Value.ToString();
                }

                // Re-picking the file that is already shown does nothing.
                if (!m_sBeforeEnter.Equals(arrFileName[0]))
                {
                    if (CheckDatFileEntry(fileCategory, arrFileName[0], ref titleMsg))
                    {
                        SetCategoryDataAndSendMainForm(arrFileName[0], 1, fileCategory);
                    }
                    else
                    {
                        clsCommonUtil.showMsg(titleMsg, 0);
                    }
                }

                // Cleared after use so a stale value can't affect a later comparison.
                m_sBeforeEnter = "";
            }
        }
    }
}
