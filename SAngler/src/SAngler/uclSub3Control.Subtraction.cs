/*
 * Loads the saved configuration into the subtraction settings, then subtracts background and
 * optional cell data from sample counter data on a background worker behind a modal progress
 * dialog. Each usable sample gets its own output file, which is then handed to the plot control.
 * SetConditionToConfig fills m_cSubtraction and CounterFiles, and it must run before prcSubtract.
 * prcSubtract opens fmProgress, which runs bwSubtract_DoWork and so funcSubtract; the worker reads
 * m_cSubtraction, CategoryData and m_arrCategorySample and reports failures through ErrMsg and
 * e.Cancel. The public Recieve... methods let other controls push counter files, category data, a
 * facility or a column choice into this control, refreshing its combo boxes, grids and the per-row
 * enable flags in m_arrDgvRowEnable. Most UI helpers marshal their property changes through
 * FORM_MAIN.Invoke when called off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclSub3Control : UserControl
    {
        #region "--- 設定値 -> クラス ---"
        /// <summary>
        /// Copies the persisted configuration into m_cSubtraction. funcSubtract later reads Cell,
        /// Background, Samples, Facility and ColCounter0/1 from it, so this must run first.
        /// Sections whose config entry is null or empty are skipped, and the matching
        /// m_cSubtraction member keeps whatever it held before.
        /// </summary>
        private void SetConditionToConfig()
        {
            //保存先Folder
            m_cSubtraction.Output = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3OutputFolder;

            //Air 
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air != null)
            {
                // Air, Cell and Background each get a fresh clsSubtractFileInfo built from the
                // configured file path, concentration and multiplier. A null config entry leaves
                // the previous object in place.
                m_cSubtraction.Air = new clsSubtractFileInfo(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.File, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.Conc, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.Multi);
            }

            //Cell
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell != null)
            {
                m_cSubtraction.Cell = new clsSubtractFileInfo(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.File, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.Conc, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.Multi);
            }

            //Background 
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background != null)
            {
                m_cSubtraction.Background = new clsSubtractFileInfo(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.File, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.Conc, CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.Multi);
            }

            //Sample[]
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples != null)
            {
                // The sample array is rebuilt from scratch, so samples from an earlier call do not
                // survive once the config list is non-empty.
                List<clsSubtractSample> arrSmp = new List<clsSubtractSample>();
                // When the configured list exists but is empty, Samples is not reassigned at all.
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples.Count > 0)
                {
                    for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples.Count; i++)
                    {
                        // Entries with an empty file path are dropped, but Id keeps the config
                        // position i, so Ids can have gaps. For config files ["a.dat", "",
                        // "c.dat"] the array holds Id 0 at position 0 and Id 2 at position 1.
                        if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples[i].File.Length > 0)
                        {
                            clsSubtractSample cSmp = new clsSubtractSample();
                            cSmp.Id = i;
                            cSmp.File = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples[i].File;

                            // The unit is read from the sample data file itself rather than from
                            // the configuration.
                            emProcessUnit emUni = clsDatUtil.GetUnitToDatFile(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples[i].File);
                            cSmp.Unit = emUni;

                            cSmp.Conc = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples[i].Conc;
                            cSmp.Multi = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples[i].Multi;
                            // The output path joins the output folder (as normalized by
                            // chkPathEnd), the sample's bare file name without extension and
                            // SubtractFileExtension. For example, "C:\d\s01.dat" contributes
                            // "s01".
                            cSmp.Output = clsImgAggrPrj.clsCommonUtil.chkPathEnd(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3OutputFolder) +
                                        clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(clsImgAggrPrj.clsCommonUtil.getFileName(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples[i].File)) +
                                        CLS_SETUP.SubtractFileExtension;

                            arrSmp.Add(cSmp);
                        }
                    }
                    // Assigned only after the loop, so a partially built list never reaches
                    // m_cSubtraction.
                    m_cSubtraction.Samples = arrSmp.ToArray();
                }
            }

            // SampleCounterNo
            m_cSubtraction.SampleCounterNo = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3SampleCounterNo;

            // ConversionFactor
            m_cSubtraction.ConversionFactor = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactor;

            //ConversionFactorType
            m_cSubtraction.ConversionFactorType = (emAbsBaseType)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactorType;

            //Facility, Col0, Col1
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId.Length > 0)
            {
                clsImgAggrPrj.clsFacility cFacility = null;
                // The facility is looked up by its Id. The two column counters are resolved only
                // when this lookup succeeds; otherwise Facility, ColCounter0 and ColCounter1 keep
                // their previous values.
                if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId, emFacilitySearch.Id, ref cFacility))
                {
                    m_cSubtraction.Facility = cFacility;

                    clsImgAggrPrj.clsCounterFile cCol = null;

                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0.Length > 0)
                    {
                        // Column counters are looked up by counter number
                        // (emCounterFileSearch.No), and the result is stored only when the lookup
                        // returns true.
                        if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0, emCounterFileSearch.No, ref cCol))
                        {
                            m_cSubtraction.ColCounter0 = cCol;
                        }
                    }

                    // Reset before the second lookup so that the Col1 search does not start from
                    // Col0's result.
                    cCol = null;

                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1.Length > 0)
                    {
                        if(CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1, emCounterFileSearch.No, ref cCol))
                        {
                            m_cSubtraction.ColCounter1 = cCol;
                        }
                    }

                }
            }

            ////CounterFile[]
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles != null)
            {
                if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count > 0)
                {
                    // Only the file paths are collected. They go both into the subtraction object
                    // and into this control's CounterFiles.
                    List<string> arrCnt = new List<string>();
                    for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count; i++)
                    {
                        arrCnt.Add(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles[i].File);
                    }
                    m_cSubtraction.SetCounterFiles(arrCnt.ToArray());

                    // Built as a separate list, so CounterFiles does not share storage with the
                    // array given to SetCounterFiles.
                    CounterFiles = new List<string>(arrCnt);
                }
            }
        }
        #endregion

        #region "--- プロセス(スレッド) ---"
        /// <summary>
        /// Runs the subtraction worker inside a modal progress dialog and turns the dialog result
        /// into a bool. Cancel means the user interrupted, and Abort takes the dialog's own ErrMsg;
        /// any other result counts as success. On failure it shows an error box and logs the ErrMsg
        /// left by funcSubtract.
        /// </summary>
        private bool prcSubtract()
        {
            bool funcRet = true;
            string sErrMsg = "";

            CLS_LOG.WriteOneLine("-->> Subtraction Start.", true);

            // The dialog is given bwSubtract_DoWork as its work handler. funcSubtract casts the
            // sender to BackgroundWorker, so the dialog has to invoke it as a worker's DoWork.
            fmProgress frmProg = new fmProgress("", this.bwSubtract_DoWork);
            frmProg.Text = "Subtraction";
            // ShowDialog blocks until the worker finishes or the dialog is closed, so the result
            // below reflects the whole run.
            DialogResult dlgRet = frmProg.ShowDialog(this);
            if (dlgRet == DialogResult.Cancel)
            {
                sErrMsg = "Subtracting was interrupted.";
                funcRet = false;
            }
            else if (dlgRet == DialogResult.Abort)
            {
                // ErrMsg is read from the dialog before it is disposed below.
                sErrMsg = frmProg.ErrMsg;
                funcRet = false;
            }
            frmProg.Dispose();

            // The message box shows the dialog's text, while the log records this.ErrMsg as set by
            // funcSubtract; the two can differ.
            if (!funcRet)
            {
                clsImgAggrPrj.clsCommonUtil.showMsg(sErrMsg, emMsgType.Error);
                CLS_LOG.WriteOneLine("Err prcSubtract.", true);
                CLS_LOG.WriteOneLine(string.Format("-- {0}", this.ErrMsg), true);
            }

            CLS_LOG.WriteOneLine("<<-- Subtraction End.", true);
            return funcRet;
        }

        /// <summary>
        /// Worker body. It first builds category averages, then loads the cell data (when a cell
        /// file is set) and the background data, then subtracts every eligible sample, writes an
        /// output file for it and loads that file into the plot. Any hard failure sets ErrMsg and
        /// e.Cancel and returns false; a user cancel returns false without a message.
        /// </summary>
        private bool funcSubtract(object sender, DoWorkEventArgs e)
        {
            bool funcRet = false;

            // Cleared at the start so a message from an earlier run cannot be mistaken for this
            // run's error.
            this.ErrMsg = "";

            BackgroundWorker bw = (BackgroundWorker)sender;
            string csWkStr = "";

            List<string> arrCounterFile = new List<string>();

            List<clsPlotParam> arrPlotInfo = new List<clsPlotParam>();

            #region "--- 前準備 ---"
            arrCounterFile.Clear();

            csWkStr = string.Format("{0} --> Subtraction Start", clsImgAggrPrj.clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.fff"));
            #endregion

            #region "--- Category毎のカウンタ平均値計算処理 ---"

            //(高効率:1回 以上の Category表示の場合に処理(複数Process間共有データ))
            bool bUseCell = false;
            // The cell is optional and is used only when its file path is non-empty.
            // m_cSubtraction.Cell and its File must be non-null here.
            if (m_cSubtraction.Cell.File.Length > 0)
            {
                bUseCell = true;
            }

            // Category averages from the counter files, facility and column counters must be in
            // CategoryData before any transmittance is read below. If they cannot be built, the
            // run is cancelled before any file is loaded.
            if (!funcCategoryAverageData(sender,
                                         e,
                                         bUseCell,
                                         this.CounterFiles.ToArray(),
                                         this.m_cSubtraction.Facility,
                                         this.m_cSubtraction.ColCounter0,
                                         this.m_cSubtraction.ColCounter1))
            {
                this.ErrMsg = string.Format("Failed to retrieve the category average data.");
                // Setting e.Cancel marks the worker as cancelled, which is how the caller learns
                // of the failure; the bool return is not used by bwSubtract_DoWork.
                e.Cancel = true;
                return funcRet;
            }
            #endregion

            #region "--- ファイルLoad ---"
            // This condition object serves only to load the cell and background data. Clones are
            // kept and the object is released once both are read.
            clsSubtractCondition3Info cSubCondition = new clsSubtractCondition3Info();
            clsSubtractFileInfo csCell = null;
            clsSubtractFileInfo csBackground = null;

            //Cell
            if (bUseCell)
            {
                // Progress text uses tab-separated tagged fields such as <cap>, <max> and <vis>
                // for the progress dialog to read.
                csWkStr = "<cap>CellFile Loading...\t";
                bw.ReportProgress(0, csWkStr);

                cSubCondition.SetCell(this.m_cSubtraction.Cell.File, this.m_cSubtraction.Cell.Multi);
                // A cell file that loads with no data stops the whole run, since every sample
                // would need it.
                if (cSubCondition.Cell.Data.Length == 0)
                {
                    this.ErrMsg = string.Format("No data in cell file.");
                    cSubCondition = null;
                    e.Cancel = true;
                    return funcRet;
                }
                // A private clone is kept so that each sample below can take its own further
                // clone.
                csCell = cSubCondition.Cell.Clone();
            }

            //Background
            csWkStr = "<cap>BackgroundFile Loading...\t";
            bw.ReportProgress(0, csWkStr);

            // Unlike the cell, the background is mandatory: empty background data cancels the run.
            cSubCondition.SetBackground(this.m_cSubtraction.Background.File, this.m_cSubtraction.Background.Multi);
            if (cSubCondition.Background.Data.Length == 0)
            {
                this.ErrMsg = string.Format("No data in background file.");
                cSubCondition = null;
                e.Cancel = true;
                return funcRet;
            }
            csBackground = cSubCondition.Background.Clone();

            cSubCondition = null;

            #endregion

            #region "--- 演算 ---"

            // <max> sets the progress range to the sample count, so progress values run from 0 to
            // Samples.Length.
            csWkStr = "<max>" + this.m_cSubtraction.Samples.Length.ToString() + "\t<cap>Subtracting...\t<vis>";
            bw.ReportProgress(0, csWkStr);

            // Cleared per run; it collects sample files whose data count did not match.
            this.m_arrSubtractSampeErr.Clear();

            // Column indexes come from the facility column names. ColCounter0 and ColCounter1 must
            // be set, and these indexes feed every transmittance and category result below.
            int iIndexCounter0 = this.CategoryData.GetIndexToFacilityColName(this.m_cSubtraction.ColCounter0.Name);
            int iIndexCounter1 = this.CategoryData.GetIndexToFacilityColName(this.m_cSubtraction.ColCounter1.Name);

            // m_arrCategorySample is indexed with the same position as Samples, so it must hold at
            // least Samples.Length entries in the same order.
            for (int iFileIndex = 0; iFileIndex < this.m_cSubtraction.Samples.Length; iFileIndex++)
            {
                // Only samples whose category entry lists no NoFiles are processed. Skipped
                // samples produce no output and no progress report.
                if (this.m_arrCategorySample[iFileIndex].NoFiles.Length == 0)
                {
                    #region "--- 1ファイル毎のSubtract処理 ---"
                    clsSubtract3Func cFunc = null;

                    // The sample transmittance comes from the two counter columns. If
                    // checkDoubleValueEnable rejects it, the sample is skipped, but the cancel
                    // check and progress report still run.
                    double dTransSample = this.CategoryData.GetTransmittance(this.m_arrCategorySample[iFileIndex], iIndexCounter0, iIndexCounter1);
                    if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dTransSample))
                    {
                        string csTime0001 = clsImgAggrPrj.clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

                        // A fresh function object per sample means no calculation state carries
                        // over between samples.
                        cFunc = new clsSubtract3Func(this.m_cSubtraction.ConversionFactorType,
                                                    csBackground.OutputType,
                                                    this.m_cSubtraction.ConversionFactor);

                        // Background and cell are cloned again per sample, so csBackground and
                        // csCell stay as loaded for later iterations.
                        cFunc.Background = csBackground.Clone();
                        cFunc.TransmittanceBack = this.CategoryData.GetTransmittance(emFileCategory.Background, iIndexCounter0, iIndexCounter1);

                        if (csCell != null)
                        {
                            cFunc.UseCell = true;
                            cFunc.Cell = csCell.Clone();
                            // With a cell, its transmittance comes from CategoryData.
                            cFunc.TransmittanceCell = this.CategoryData.GetTransmittance(emFileCategory.Cell, iIndexCounter0, iIndexCounter1);
                        }
                        else
                        {
                            // Without a cell, UseCell is false and TransmittanceCell is 0.0.
                            cFunc.UseCell = false;
                            cFunc.TransmittanceCell = 0.0;
                        }

                        // The outcomes differ. True with the data-count message records the file
                        // and writes nothing. True with any other message writes the output. False
                        // with the data-count message records the file. Any other false is
                        // ignored, and the loop moves on.
                        if (cFunc.SubtractSample(this.m_cSubtraction.Samples[iFileIndex].File,
                                                  this.m_cSubtraction.Samples[iFileIndex].Conc,
                                                  this.m_cSubtraction.Samples[iFileIndex].Multi,
                                                  dTransSample))
                        {
                            //--- Outputに必要な各CategoryのカウンタArrayレコード生成 ---
                            #region "カウンタ数が違うSampleファイルがあった場合に、あった場合はそのファイル名を記録し、演算Skipのため"
                            if (cFunc.ErrMsg.Equals("The number of data is different."))
                            {
                                // Files with a mismatched data count are listed in
                                // m_arrSubtractSampeErr instead of getting an output file.
                                this.m_arrSubtractSampeErr.Add(this.m_cSubtraction.Samples[iFileIndex].File);
                            }
                            else
                            {
                                //--- 演算結果Output ---
                                clsOutputSubtract3 cOutFile = new clsOutputSubtract3(FORM_MAIN.AppName, FORM_MAIN.AppVersion);
                                // Cell and Background conditions are written even when no cell is
                                // used. Both pass -1.0 in the concentration slot, while the sample
                                // passes its own Conc.
                                cOutFile.SetCategoryCondition(emFileCategory.Cell, this.m_cSubtraction.Cell.File, this.m_cSubtraction.Cell.Multi, -1.0);
                                cOutFile.SetCategoryCondition(emFileCategory.Background, this.m_cSubtraction.Background.File, this.m_cSubtraction.Background.Multi, -1.0);
                                cOutFile.SetCategoryCondition(emFileCategory.Sample, this.m_cSubtraction.Samples[iFileIndex].File, this.m_cSubtraction.Samples[iFileIndex].Multi, this.m_cSubtraction.Samples[iFileIndex].Conc);
                                // The output file is placed from the output folder and the
                                // sample's source file name.
                                cOutFile.SetOutputFile(this.m_cSubtraction.Output, this.m_cSubtraction.Samples[iFileIndex].File);

                                cOutFile.ConversionFactor = this.m_cSubtraction.ConversionFactor;
                                cOutFile.ConversionFactorType = m_emConversionFactorType;
                                // The output type follows the calculated sample rather than the
                                // background.
                                cOutFile.OutputType = cFunc.Sample.OutputType;

                                cOutFile.SetData(cFunc.Data);

                                cOutFile.SetFacilityInfo(this.m_cSubtraction.Facility.Id, this.m_cSubtraction.Facility.Name);
                                // The first argument selects the column: true for counter column
                                // 0, false for column 1.
                                cOutFile.SetColInfo(true, this.m_cSubtraction.ColCounter0.Id, this.m_cSubtraction.ColCounter0.Name);
                                cOutFile.SetColInfo(false, this.m_cSubtraction.ColCounter1.Id, this.m_cSubtraction.ColCounter1.Name);

                                // Category results are attached for Dark, Air, Background, the
                                // sample and, when used, Cell. Fixed categories pass 0 as the last
                                // argument, and the sample passes iFileIndex.
                                stCategoryOutputResult stResult = this.CategoryData.GetOutputCategoryResult(emFileCategory.Dark, iIndexCounter0, iIndexCounter1);
                                cOutFile.SetOutputCategoryResult(emFileCategory.Dark, stResult, 0);

                                stResult = this.CategoryData.GetOutputCategoryResult(emFileCategory.Air, iIndexCounter0, iIndexCounter1);
                                cOutFile.SetOutputCategoryResult(emFileCategory.Air, stResult, 0);
                                cOutFile.TransmittanceAir = CategoryData.GetTransmittance(emFileCategory.Air, iIndexCounter0, iIndexCounter1);

                                // Cell results and transmittance are added only when a cell file
                                // is in use, which matches the row visibility set below.
                                if (bUseCell)
                                {
                                    stResult = this.CategoryData.GetOutputCategoryResult(emFileCategory.Cell, iIndexCounter0, iIndexCounter1);
                                    cOutFile.SetOutputCategoryResult(emFileCategory.Cell, stResult, 0);
                                    cOutFile.TransmittanceCell = CategoryData.GetTransmittance(emFileCategory.Cell, iIndexCounter0, iIndexCounter1);
                                }
                                stResult = this.CategoryData.GetOutputCategoryResult(emFileCategory.Background, iIndexCounter0, iIndexCounter1);
                                cOutFile.SetOutputCategoryResult(emFileCategory.Background, stResult, 0);
                                cOutFile.TransmittanceBackground = CategoryData.GetTransmittance(emFileCategory.Background, iIndexCounter0, iIndexCounter1);

                                stResult = this.CategoryData.GetOutputCategoryResult(this.m_arrCategorySample[iFileIndex], iIndexCounter0, iIndexCounter1);
                                cOutFile.SetOutputCategoryResult(emFileCategory.Sample, stResult, iFileIndex);
                                cOutFile.TransmittanceSample = CategoryData.GetTransmittance(this.m_arrCategorySample[iFileIndex], iIndexCounter0, iIndexCounter1);

                                // A write failure cancels the whole run with the sample's path in
                                // ErrMsg. Samples not yet processed are never written, and files
                                // already written stay in place.
                                bool bRet = cOutFile.OutputData();
                                cOutFile = null;

                                if (!bRet)
                                {
                                    ErrMsg = string.Format("Failed to output.[{0}]", this.m_cSubtraction.Samples[iFileIndex].File);
                                    e.Cancel = true;
                                    return funcRet;
                                }
                                else
                                {
                                    //グラフへデータ設定
                                    string csFullPath = "";
                                    string csFileName = "";

                                    // The four flags follow the grid rows Dark, Air, Cell and
                                    // Background; the Cell row is hidden when no cell is used.
                                    if (bUseCell)
                                    {
                                        this.m_arrDgvRowResultVisible = new bool[] { true, true, true, true };
                                    }
                                    else
                                    {
                                        this.m_arrDgvRowResultVisible = new bool[] { true, true, false, true };
                                    }

                                    //---> Plotデータ設定
                                    UCL_PLOT.SetPlotFile(this.m_cSubtraction.Samples[iFileIndex].Output, ref arrPlotInfo, ref csFullPath, ref csFileName);
                                    // SetPlotFile fills arrPlotInfo and csFileName from the
                                    // sample's output path. Plot data is reset only when a name
                                    // came back, and parameters are applied only when the list is
                                    // non-empty.
                                    if (0 < csFileName.Length)
                                    {
                                        UCL_PLOT.InitPlotData();
                                    }
                                    if (0 < arrPlotInfo.Count)
                                    {
                                        UCL_PLOT.SetPlotDataParam(arrPlotInfo.ToArray());
                                        // Cleared after use so the next sample's plot parameters
                                        // do not accumulate on top of these.
                                        arrPlotInfo.Clear();
                                    }
                                    // Excerpt parameters are applied only when the plot's excerpt
                                    // value type suits subtraction data.
                                    if (UCL_PLOT.CheckExcerptValueType(emPlotType.Subtract))
                                    {
                                        UCL_PLOT.SetExcerptPlotParam();
                                    }
                                    //<--- Plotデータ設定
                                }
                            }
                            #endregion
                        }
                        else if (cFunc.ErrMsg.Equals("The number of data is different."))
                        {
                            this.m_arrSubtractSampeErr.Add(this.m_cSubtraction.Samples[iFileIndex].File);
                        }
                    }

                    //--- 処理中断リクエストが確認できたら終了 ---
                    if (!clsImgAggrPrj.clsGuiUtil.checkRunProcCancel(bw, e))
                    {
                        // When a cancel request is pending, the loop stops with funcRet still
                        // false. No ErrMsg is set, and outputs already written are kept.
                        return funcRet;
                    }
                    //--- %報告とUIに表示する内容を準備 ---
                    csWkStr = "<cap>Subtracting...\t<vis>";
                    // Progress reports the index of the sample just handled, so the last in-loop
                    // value is Samples.Length - 1 and the final report below reaches
                    // Samples.Length.
                    bw.ReportProgress(iFileIndex, csWkStr);

                    cFunc = null;

                    #endregion
                }
            }

            csWkStr = "<cap>All Complete!";
            bw.ReportProgress(this.m_cSubtraction.Samples.Length, csWkStr);
            Thread.Sleep(250);

            #endregion

            funcRet = true;

            return funcRet;
        }

        /// <summary>
        /// DoWork handler for the progress dialog. The result of funcSubtract is dropped; the
        /// outcome travels through e.Cancel and ErrMsg.
        /// </summary>
        private void bwSubtract_DoWork(object sender, DoWorkEventArgs e)
        {
            //処理
            funcSubtract(sender, e);
        }
        #endregion

        #region "--- 公開メソッド ---"

        #region "--- private method ---"
        /// <summary>
        /// Converts a 1-based counter number given as text into a path from CounterFiles. For
        /// example, "3" gives CounterFiles[2]. Non-numeric text, "0", negative numbers or numbers
        /// beyond Count return an empty string.
        /// </summary>
        private string GetCounterFile(string sNo)
        {
            string csCounterFile = "";
            int iNo = -1;
            if (int.TryParse(sNo, out iNo))
            {
                iNo--;
                if ((0 <= iNo) && (iNo < this.CounterFiles.Count))
                {
                    csCounterFile = this.CounterFiles[iNo];
                }
            }

            return csCounterFile;
        }

        /// <summary>
        /// Gathers the NoFiles lists of the four fixed grid rows (Dark, Air, Cell, Background) and
        /// of every sample category into one array. Duplicates are kept, and empty lists add
        /// nothing.
        /// </summary>
        private string[] GetNoCounterFileListCategoryAll()
        {
            List<string> arrNoCntList = new List<string>();

            for (int r = 0; r < 4; r++)
            {
                clsCategoryDataInfo cCategoryInfo = GetCategoryDataToDgvRow(r);
                if (0 < cCategoryInfo.NoFiles.Length)
                {
                    arrNoCntList.AddRange(cCategoryInfo.NoFiles);
                }
            }

            for (int s = 0; s < this.m_arrCategorySample.Count; s++)
            {
                if (0 < this.m_arrCategorySample[s].NoFiles.Length)
                {
                    arrNoCntList.AddRange(this.m_arrCategorySample[s].NoFiles);
                }
            }

            return arrNoCntList.ToArray();
        }

        /// <summary>
        /// GUIのDataGridView行のインデックスからカテゴリデータ（サンプル以外）を取得
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private clsCategoryDataInfo GetCategoryDataToDgvRow(int iIndex)
        {
            emFileCategory emCategory = emFileCategory.None;
            
            emCategory = this.GetFileCategoryToDgvRow(iIndex);

            // Rows 0 to 3 resolve to Dark through Background; a negative row asks CategoryData for
            // None.
            return this.CategoryData.GetCategoryDataInfo(emCategory);
        }

        /// <summary>
        /// GUIのDataGridView行のインデックスから取り扱うファイル区分を取得
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private emFileCategory GetFileCategoryToDgvRow(int iIndex)
        {
            emFileCategory emCategory = emFileCategory.None;

            // Rows 0 to 3 are Dark, Air, Cell and Background. A negative index stays None.
            if (0 <= iIndex)
            {
                // The cast is applied before the addition, so row 2 gives category value 3, which
                // is Cell. No upper bound is checked: row 4 gives value 5.
                emCategory = (emFileCategory)iIndex + 1;
            }

            return emCategory;
        }

        #endregion

        #region "--- public method ---"

        /// <summary>
        /// Resets every row flag to enabled, stores the given list itself (so the caller's later
        /// changes to it show up here), rebuilds category data and the grids, then re-checks each
        /// fixed row.
        /// </summary>
        public void RecieveCounterFileToOtherControl(List<string> retCounterFile)
        {
            //GUIのDataGridView行の有効無効設定クリア
            m_arrDgvRowEnable = new bool[] { true, true, true, true };

            this.CounterFiles = retCounterFile;
            // The counter files go into CategoryData together with the main form's HDF flag before
            // the grids are refreshed from it.
            this.CategoryData.SetCounterFileInfo(this.CounterFiles.ToArray(), FORM_MAIN.IsHdfData);
            SetCounterFileInTtp();
            lblFileNum_SetText(this.lblCounterFileNum, CounterFiles.Count, false);
            this.dgvCategory_CounterFileSet();
            dgvCategory_SetAll(true);

            SetControlToCounterFileData();

            //Process有効無効設定
            for (int iDgvRowIndex = 0; iDgvRowIndex < m_arrDgvRowEnable.Length; iDgvRowIndex++)
            {
                string sMsg = "";

                // Row categories come from the row index, so the switch below sees Dark, Air, Cell
                // and Background in turn.
                clsCategoryDataInfo cDataInfo = GetCategoryDataToDgvRow(iDgvRowIndex);

                //とりあえず有効
                bool bEnable = true;
                // sFile stays empty for Dark, which has no case below, and for any category whose
                // file info is null.
                string sFile = "";

                //GUIのDataGridView行から対象ファイル情報取得
                switch (cDataInfo.Category)
                {
                    case emFileCategory.Air:
                        if (m_cSubtraction.Air != null)
                        {
                            sFile = m_cSubtraction.Air.File;
                        }
                        break;
                    case emFileCategory.Cell:
                        if (m_cSubtraction.Cell != null)
                        {
                            sFile = m_cSubtraction.Cell.File;
                        }
                        break;
                    case emFileCategory.Background:
                        if (m_cSubtraction.Background != null)
                        {
                            sFile = m_cSubtraction.Background.File;
                        }
                        break;
                }
                //処理可不可チェック
                bEnable = CheckCategoryDataEnableRow(sFile, cDataInfo.Category, ref cDataInfo, ref sMsg);

                //処理可不可設定
                m_arrDgvRowEnable[iDgvRowIndex] = bEnable;
                //GUIのDataGridView行から処理可不可設定
                dgvCategory_SetEnable(iDgvRowIndex, m_arrDgvRowEnable[iDgvRowIndex]);
            }
        }

        /// <summary>
        /// Takes category data and counter files from another tab. It selects the matching
        /// facility, refills and selects the column combos, refreshes the grids and sample counter
        /// list, clears the image list and reapplies the stored row flags.
        /// </summary>
        public void Set_TabSubtract3(clsCategoryDataAll cCatAll, string[] arrCounterFile)
        {
            this.CategoryData = cCatAll;
            // The array is copied into a new list, so CounterFiles does not track the caller's
            // array.
            this.CounterFiles = new List<string>(arrCounterFile);

            if (this.CategoryData.Facility != null)
            {
                // The facility is matched by exact name against the combo text. When no item
                // matches, iIndex stays -1 and the selection is cleared.
                int iIndex = -1;
                for (int i = 0; i < cmbFacility.Items.Count; i++)
                {
                    if (this.CategoryData.Facility.Name.Equals(cmbFacility.Items[i].ToString()) == true)
                    {
                        iIndex = i;
                        break;
                    }
                }
                // The column handlers are detached so the selections below do not run
                // cmbCol_SelectedIndexChanged; they are reattached once the columns are settled.
                cmbColI0.SelectedIndexChanged -= cmbCol_SelectedIndexChanged;
                cmbColI1.SelectedIndexChanged -= cmbCol_SelectedIndexChanged;
                if (cmbFacility.SelectedIndex != iIndex)
                {
                    cmbSelectIndex(cmbFacility, iIndex);
                }

                // Both columns are cleared first, so they stay empty when no facility ends up
                // selected.
                cmbSelectIndex(cmbColI0, -1);
                cmbSelectIndex(cmbColI1, -1);
                if (cmbFacility.SelectedIndex != -1)
                {
                    string sFaclity = cmbFacility.SelectedItem.ToString();
                    CLS_SETUP.cmbCol_SetItem(cmbColI0, sFaclity, true);
                    CLS_SETUP.cmbCol_SetItem(cmbColI1, sFaclity, true);

                    // Each column first falls back to its first item, then to the main form's
                    // column name when one is set.
                    cmbSelectIndex(cmbColI0, 0);
                    cmbSelectIndex(cmbColI1, 0);

                    if (0 < FORM_MAIN.Col0Name.Length)
                    {
                        cmbColI0.SelectedItem = FORM_MAIN.Col0Name;
                    }

                    if (0 < FORM_MAIN.Col1Name.Length)
                    {
                        cmbColI1.SelectedItem = FORM_MAIN.Col1Name;
                    }
                }
                cmbColI0.SelectedIndexChanged += cmbCol_SelectedIndexChanged;
                cmbColI1.SelectedIndexChanged += cmbCol_SelectedIndexChanged;
            }

            dgvCategory_CounterFileSet();
            cmbSampleCounter_SetItem();

            // false is passed to dgvCategory_SetAll here, while RecieveCounterFileToOtherControl
            // passes true.
            this.dgvCategory_SetAll(false);

            lstImageFile.Items.Clear();
            lblFileNum_SetText(lblFileNum, 0, true);

            // Stored flags are reapplied because the grids were just rebuilt.
            for (int iDgvRowIndex = 0; iDgvRowIndex < m_arrDgvRowEnable.Length; iDgvRowIndex++)
            {
                dgvCategory_SetEnable(iDgvRowIndex, m_arrDgvRowEnable[iDgvRowIndex]);
            }

            lblFileNum_SetText(this.lblCounterFileNum, CounterFiles.Count, false);
        }

        public void RecieveCategoryDataToOtherControl(clsCategoryDataAll retCatAll)
        {
            bool bDef = true;
            // Only when the main form's selected tab index is 6 is false passed to
            // dgvCategory_SetAll.
            if (FORM_MAIN.SelectTabIndex.Equals(6)) { bDef = false; }        //Tab7

            // The caller's object is stored by reference, not copied.
            this.CategoryData = retCatAll;
            this.dgvCategory_SetAll(bDef);

            lstImageFile.Items.Clear();
            lblFileNum_SetText(lblFileNum, 0, true);

            for (int iDgvRowIndex = 0; iDgvRowIndex < m_arrDgvRowEnable.Length; iDgvRowIndex++)
            {
                dgvCategory_SetEnable(iDgvRowIndex, m_arrDgvRowEnable[iDgvRowIndex]);
            }
        }

        /// <summary>
        /// Matches the facility by name and rebuilds the column combos like Set_TabSubtract3. Here
        /// the column handlers stay attached, and the main form's column names are not applied. A
        /// null facility changes nothing.
        /// </summary>
        public void RecieveFacilityToOtherControl(clsImgAggrPrj.clsFacility cFacility)
        {
            if (cFacility != null)
            {
                int iIndex = -1;
                for (int i = 0; i < cmbFacility.Items.Count; i++)
                {
                    if (cFacility.Name.Equals(cmbFacility.Items[i].ToString()) == true)
                    {
                        iIndex = i;
                        break;
                    }
                }
                if (cmbFacility.SelectedIndex != iIndex)
                {
                    cmbSelectIndex(cmbFacility, iIndex);
                }

                cmbSelectIndex(cmbColI0, -1);
                cmbSelectIndex(cmbColI1, -1);
                if (cmbFacility.SelectedIndex != -1)
                {
                    string sFaclity = cmbFacility.SelectedItem.ToString();
                    CLS_SETUP.cmbCol_SetItem(cmbColI0, sFaclity, true);
                    CLS_SETUP.cmbCol_SetItem(cmbColI1, sFaclity, true);

                    cmbSelectIndex(cmbColI0, 0);
                    cmbSelectIndex(cmbColI1, 0);
                }
            }
        }

        public void RecieveColToOtherControl(int iColFlg, string sColName)
        {
            ComboBox cmbCol = null;

            // 0 selects the column-0 combo and 1 the column-1 combo.
            switch (iColFlg)
            {
                case 0:
                    cmbCol = this.cmbColI0;
                    break;
                case 1:
                    cmbCol = this.cmbColI1;
                    break;
                default:
                    break;
            }

            // The name is compared exactly with each item's text. No match leaves iIndex at -1,
            // which clears the selection.
            int iIndex = -1;
            for (int i = 0; i < cmbCol.Items.Count; i++)
            {
                if (sColName.Equals(cmbCol.Items[i].ToString()) == true)
                {
                    iIndex = i;
                    break;
                }
            }
            cmbSelectIndex(cmbCol, iIndex);

            cmbCol = null;
        }


        /// <summary>
        /// Air, Cell and Background map to their file grids and to rows 1, 2 and 3. For any other
        /// category iDgvRowIndex stays -1, so the enable flag is not touched, although
        /// SetCategoryFile and dgvCategoryFile_Set still run with dgvInfo null.
        /// </summary>
        public void RecieveCategoryFileToOtherControl(string sFile, emFileCategory emCategory)
        {
            DataGridView dgvInfo = null;

            int iDgvRowIndex = -1;

            //取込先dgvCategory Row No を設定
            switch (emCategory)
            {
                case emFileCategory.Air:
                    dgvInfo = this.dgvAirFile;
                    iDgvRowIndex = 1;
                    break;
                case emFileCategory.Cell:
                    dgvInfo = this.dgvCellFile;
                    iDgvRowIndex = 2;
                    break;
                case emFileCategory.Background:
                    dgvInfo = this.dgvBackground;
                    iDgvRowIndex = 3;
                    break;
            }

            //folder path名 -> 設定 -> folder名 -> 設定
            SetCategoryFile(sFile, emCategory);
            dgvCategoryFile_Set(dgvInfo, emCategory, this.m_cSubtraction);

            //処理有効無効
            if ((0 <= iDgvRowIndex) && (iDgvRowIndex < m_arrDgvRowEnable.Length))
            {
                string csMsg = "";

                //空白ファイルか? 
                //黒、白ファイルと カウンタファイルで判定
                //カウンタファイルがなければ演算できない
                //空白の場合、有効を返す
                //読み込み(カテゴリ別)ファイルリストを取得

                //clsCategoryInfo<->DGVindex
                clsCategoryDataInfo cCategoryInfo = null;
                // cCategoryInfo is passed in as null by ref, and the returned flag is stored for
                // the row.
                bool bEnable = this.CheckCategoryDataEnableRow(sFile, emCategory, ref cCategoryInfo, ref csMsg);
                m_arrDgvRowEnable[iDgvRowIndex] = bEnable;
            }
        }
        #endregion

        #endregion

        #region "--- 画面イベント ---"
        #region "--- Enter Control ---"
        /// <summary>
        /// Control Enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlEnter(object sender, EventArgs e)
        {
            // Highlights the control that gains focus. Like the other helpers here, it marshals
            // through FORM_MAIN.Invoke when called off the UI thread.
            Control ctr = (Control)sender;

            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate
                {
                    ctr.BackColor = Color.LemonChiffon;
                });
            }
            else
            {
                ctr.BackColor = Color.LemonChiffon;
            }
        }

        /// <summary>
        /// Control Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlLeave(object sender, EventArgs e)
        {
            // Restores the standard window background when focus leaves.
            Control ctr = (Control)sender;

            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate
                {
                    ctr.BackColor = SystemColors.Window;
                });
            }
            else
            {
                ctr.BackColor = SystemColors.Window;
            }
        }

        private void NudLeave(object sender, EventArgs e)
        {
            // The check compares the exact runtime type name, so a subclass of NumericUpDown
            // returns here without the colour being restored.
            if (!sender.GetType().Name.Equals("NumericUpDown"))
            {
                return;
            }

            NumericUpDown nud = (NumericUpDown)sender;

            // If the user blanks the box, the text is rewritten from Value. For example, with
            // Value 1.5 and an empty box, the text becomes "1.5".
            if (nud.Text.Trim().Length == 0)
            {
                string str = string.Format("{0}", nud.Value);
                if (FORM_MAIN.InvokeRequired)
                {
                    FORM_MAIN.Invoke((MethodInvoker)delegate
                    {
                        nud.Text = str;
                    });
                }
                else
                {
                    nud.Text = str;
                }
                nud.Text = nud.Value.ToString();
            }

            // The focus colour is reset after the text has been restored.
            ControlLeave(sender, e);
        }

        private void DgvClear(DataGridView dgv)
        {
            // A null grid or a grid with no rows is left alone.
            if (dgv != null)
            {
                if (0 < dgv.Rows.Count)
                {
                    if (FORM_MAIN.InvokeRequired)
                    {
                        FORM_MAIN.Invoke((MethodInvoker)delegate
                        {
                            dgv.Rows.Clear();
                        });
                    }
                    else
                    {
                        dgv.Rows.Clear();
                    }
                }
            }
        }

        private void DgvClearSelection(DataGridView dgv)
        {
            if (dgv != null)
            {
                if (FORM_MAIN.InvokeRequired)
                {
                    // Selection is cleared before CurrentCell is reset, in two separate
                    // synchronous invokes.
                    FORM_MAIN.Invoke((MethodInvoker)delegate
                    {
                        dgv.ClearSelection();
                    });
                    FORM_MAIN.Invoke((MethodInvoker)delegate
                    {
                        dgv.CurrentCell = null;
                    });
                }
                else
                {
                    dgv.ClearSelection();
                    dgv.CurrentCell = null;
                }
            }
        }

        /// <summary>
        /// Clears selection and the current cell whenever a grid loses focus.
        /// </summary>
        private void DgvLeave(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            DgvClearSelection(dgv);
        }

        #region "--- thread UI操作 ---"
        /// <summary>
        /// Comboboxへの選択項目設定をUIへスレッドリクエストする
        /// </summary>
        /// <param name="cmb">スレッドリクエスト対象Combobox</param>
        /// <param name="iIndex">Combobox選択項目</param>
        private void cmbSelectIndex(ComboBox cmb, int iIndex)
        {
            // Passing -1 clears the selection; callers use that after a failed name match.
            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate
                {
                    cmb.SelectedIndex = iIndex;
                });
            }
            else
            {
                cmb.SelectedIndex = iIndex;
            }
        }

        /// <summary>
        /// ListBoxへの項目設定をUIへスレッドリクエストする
        /// </summary>
        /// <param name="lst">スレッドリクエスト対象ListBox</param>
        /// <param name="arrFile">ListBoxへ追加項目</param>
        private void lstFile_SetItem(ListBox lst, string[] arrFile, bool bPath)
        {
            // A null array leaves the list untouched. Otherwise the list is cleared and refilled,
            // showing only file names when bPath is false.
            if (arrFile != null)
            {
                if (FORM_MAIN.InvokeRequired)
                {
                    FORM_MAIN.Invoke((MethodInvoker)delegate
                    {
                        lst.Items.Clear();
                    });
                }
                else
                {
                    lst.Items.Clear();
                }

                // The delegate captures sFile. Invoke runs synchronously, so each add sees the
                // current value before the next iteration overwrites it.
                string sFile = "";
                for (int i = 0; i < arrFile.Length; i++)
                {
                    sFile = arrFile[i];
                    if (!bPath)
                    {
                        sFile = clsImgAggrPrj.clsCommonUtil.getFileName(sFile);
                    }
                    if (FORM_MAIN.InvokeRequired)
                    {
                        FORM_MAIN.Invoke((MethodInvoker)delegate
                        {
                            lst.Items.Add(sFile);
                        });
                    }
                    else
                    {
                        lst.Items.Add(sFile);
                    }
                }
            }
        }

        /// <summary>
        /// UIへタグ項目の文字列設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="str"></param>
        private void ControlSetText(object sender, string str)
        {
            // Sets Text on any control, marshalling to the UI thread when needed.
            Control ctr = (Control)sender;
            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate
                {
                    ctr.Text = str;
                });
            }
            else
            {
                ctr.Text = str;
            }
        }

        private void ControlSetLeft(object sender, int left)
        {
            // Sets Left on any control, marshalling to the UI thread when needed.
            Control ctr = (Control)sender;
            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate
                {
                    ctr.Left = left;
                });
            }
            else
            {
                ctr.Left = left;
            }
        }

        #region "---label用"
        /// <summary>
        /// ラベルへのFile数のスレッドリクエスト処理
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="iFileNum"></param>
        /// <param name="bDef"></param>
        private void lblFileNum_SetText(Label lbl, int iFileNum, bool bDef)
        {
            // With bDef the label shows DEF_STR; otherwise it shows the count formatted by
            // getFileNumStr.
            string sText = DEF_STR;

            if (!bDef)
            {
                sText = clsImgAggrPrj.clsCommonUtil.getFileNumStr(iFileNum);
            }

            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate
                {
                    lbl.Text = sText;
                });
            }
            else
            {
                lbl.Text = sText;
            }
        }

        /// <summary>
        /// Right-aligns the label at iLeftEnd. The text is set first, so the width used is the
        /// label's width after the new text; for example, iLeftEnd 300 and width 80 give Left 220.
        /// </summary>
        private void lblFileNum_SetText(Label lbl, int iLeftEnd, int iFileNum, bool bDef)
        {
            this.lblFileNum_SetText(lbl, iFileNum, bDef);

            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate
                {
                    lbl.Left = iLeftEnd - lbl.Width;
                });
            }
            else
            {
                lbl.Left = iLeftEnd - lbl.Width;
            }
        }

        private void lblFileNum_SetText(Label lbl, Control ctrlLeftEnd, int iFileNum, bool bDef)
        {
            // The right edge is Left + Width of the reference control; for example, Left 100 and
            // Width 150 give 250.
            int iLeft = ctrlLeftEnd.Left + ctrlLeftEnd.Width;
            this.lblFileNum_SetText(lbl, iLeft, iFileNum, bDef);
        }

        /// <summary>
        /// The label shows the enum name and is hidden only for emAbsBaseType.No.
        /// </summary>
        private void lblConversionFactorFlg_setText(Label lbl, emAbsBaseType emMode)
        {
            bool bVisible = true;

            //表示有無フラグ設定
            if (emMode.Equals(emAbsBaseType.No))
            {
                bVisible = false;
            }

            string sText = emMode.ToString();
            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate
                {
                    lbl.Text = sText;
                });
            }
            else
            {
                lbl.Text = sText;
            }

            lblConversionFactorFlg_setVisible(lbl, bVisible);
        }

        private void lblConversionFactorFlg_setVisible(Label lbl, bool bVisible)
        {
            if (FORM_MAIN.InvokeRequired)
            {
                FORM_MAIN.Invoke((MethodInvoker)delegate
                {
                    lbl.Visible = bVisible;
                });
            }
            else
            {
                lbl.Visible = bVisible;
            }
        }

        #endregion
        #endregion
        #endregion

        #region "--- NumericUpDown ---"

        private void ntbConvFactor_Enter(object sender, EventArgs e)
        {
            ControlEnter(sender, e);
            // The value at focus entry is kept in m_dBeforeEnter before any edit takes place.
            m_dBeforeEnter = (double)ntbConversionFactor.Value;
        }

        private void ntbConvFactor_Leave(object sender, EventArgs e)
        {
            NudLeave(sender, e);
            // The value-change handler is called with null sender and args on every leave, even
            // when the value did not change, so it must tolerate null arguments.
            ntbConvFactor_ValueChanged(null, null);
        }
        #endregion
        #endregion
    }
}
