/*
 * Moves processing conditions between the shared configuration object
 * CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO, the form's averaging and autorun state structures, and the
 * subtraction condition objects used by an autorun. SetConditionToConfigAveraging and
 * SetConditionToConfigAutorun read the configuration into m_stAveragingInfo, m_stAutorunInfo and
 * m_cCategoryData. SetSubtraction1Data and SetSubtraction3Data then build new Subtract1 or
 * Subtract3 conditions from m_stAutorunInfo. SetConfAutorunData, SetConfDetector and
 * SetConfigControl write form state back into the configuration. SetAutorunConfirmMsg reports the
 * loaded state as one message and as separate lines, so it shows whatever was loaded last.
 * SetConfAutorunData copies subtraction settings only for condition objects that have already been
 * built.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace SAngler
{
    public partial class fmMain : clsInvisibleForm
    {

        /// <summary>
        /// Autorun用のSubtract1の条件を作成する。
        /// 元のフォームでのデータを利用しないこと。
        /// </summary>
        private void SetSubtraction1Data(string[] arrSample)
        {

            // A new condition object replaces the previous one on every call, so no sample,
            // background or output from an earlier autorun carries over.
            m_cAutoSubtract1Cond = new clsSubtractCondition1Info();
            m_cAutoSubtract1Cond.Output = m_stAutorunInfo.sOutputPath;

            m_cAutoSubtract1Cond.ConversionFactor = m_stAutorunInfo.dConversionFactor;
            m_cAutoSubtract1Cond.ConversionFactorType = m_stAutorunInfo.emConversionFactorType;

            // The background is set even when sBackgroundFile is empty, unlike Air and Cell in
            // SetSubtraction3Data, which are skipped in that case.
            m_cAutoSubtract1Cond.SetBackground(m_stAutorunInfo.sBackgroundFile, m_stAutorunInfo.dBackgroundMulti);
            m_cAutoSubtract1Cond.Samples = null;

            List<clsSubtractSample> wList = new List<clsSubtractSample>();
            wList.Clear();
            // Each sample's Id is its index in arrSample, and Conc and Multi are fixed at 1. The
            // output path is sOutputPath joined directly to the base name plus
            // SubtractFileExtension, with no separator added. For example, with sOutputPath
            // "D:\out\" and the helpers giving "s01", Output is "D:\out\s01" followed by the
            // extension. sOutputPath must therefore already end with a separator. An empty
            // arrSample gives an empty Samples array, not null.
            for (int i = 0; i < arrSample.Length; i++)
            {
                clsSubtractSample Temp = new clsSubtractSample();
                Temp.Id = i;
                Temp.File = arrSample[i];
                string wOutputFile = clsCommonUtil.getFileNameWithoutExtension(clsCommonUtil.getFileName(Temp.File)) + CLS_SETUP.SubtractFileExtension;
                Temp.Output = m_stAutorunInfo.sOutputPath + wOutputFile;
                Temp.Conc = 1;
                Temp.Multi = 1;
                wList.Add(Temp);
            }


            m_cAutoSubtract1Cond.Samples = wList.ToArray();

        }

        /// <summary>
        /// Builds a fresh Subtract3 condition from m_stAutorunInfo and the configuration. Air and
        /// Cell are added only when their file names are non-empty, while the background is always
        /// set. The counter files, the facility and two column counters come from the
        /// configuration. Samples are built exactly as in SetSubtraction1Data, with index Ids, Conc
        /// and Multi of 1, and output paths inside sOutputPath. sAirFile and sCellFile must be
        /// non-null, because their Length is read.
        /// </summary>
        private void SetSubtraction3Data(string[] arrSample)
        {
            m_cAutoSubtract3Cond = new clsSubtractCondition3Info();

            m_cAutoSubtract3Cond.Output = m_stAutorunInfo.sOutputPath;

            m_cAutoSubtract3Cond.ConversionFactor = m_stAutorunInfo.dConversionFactor;
            m_cAutoSubtract3Cond.ConversionFactorType = m_stAutorunInfo.emConversionFactorType;

            if (m_stAutorunInfo.sAirFile.Length > 0)
            {
                m_cAutoSubtract3Cond.SetAir(m_stAutorunInfo.sAirFile, m_stAutorunInfo.dAirMulti);
            }
            if (m_stAutorunInfo.sCellFile.Length > 0)
            {
                m_cAutoSubtract3Cond.SetCell(m_stAutorunInfo.sCellFile, m_stAutorunInfo.dCellMulti);
            }
            m_cAutoSubtract3Cond.SetBackground(m_stAutorunInfo.sBackgroundFile, m_stAutorunInfo.dBackgroundMulti);

            // The array keeps the configuration's list order, so index i here matches
            // CounterFiles[i].
            string[] CounterFile = new string[CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count];
            for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count; i++)
            {
                CounterFile[i] = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles[i].File;
            }

            m_cAutoSubtract3Cond.SetCounterFiles(CounterFile);

            clsFacility wFacility = new clsFacility();
            // The boolean result of the lookup is not checked. Facility receives wFacility as the
            // call leaves it, and wFacility starts as a newly constructed instance.
            CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(m_stAutorunInfo.sFacilityId, emFacilitySearch.Id, ref wFacility);

            m_cAutoSubtract3Cond.Facility = wFacility;

            clsCounterFile wC0 = new clsCounterFile();
            clsCounterFile wC1 = new clsCounterFile();

            // Both column counters are looked up by Id. As with the facility, a failed lookup
            // still assigns the object held in wC0 or wC1.
            CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(m_stAutorunInfo.sCol0Id, emCounterFileSearch.Id, ref wC0);
            CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(m_stAutorunInfo.sCol1Id, emCounterFileSearch.Id, ref wC1);

            m_cAutoSubtract3Cond.ColCounter0 = wC0;
            m_cAutoSubtract3Cond.ColCounter1 = wC1;

            m_cAutoSubtract3Cond.Samples = null;

            List<clsSubtractSample> wList = new List<clsSubtractSample>();
            wList.Clear();
            for (int i = 0; i < arrSample.Length; i++)
            {
                clsSubtractSample Temp = new clsSubtractSample();
                Temp.Id = i;
                Temp.File = arrSample[i];
                string wOutputFile = clsCommonUtil.getFileNameWithoutExtension(clsCommonUtil.getFileName(Temp.File)) + CLS_SETUP.SubtractFileExtension;
                Temp.Output = m_stAutorunInfo.sOutputPath + wOutputFile;
                Temp.Conc = 1;
                Temp.Multi = 1;
                wList.Add(Temp);
            }


            // Like Subtract1, Samples is null only until this assignment, and then holds one entry
            // per input file.
            m_cAutoSubtract3Cond.Samples = wList.ToArray();
        }

        /// <summary>
        /// 判定のために必要な検出器の情報（出力先、出力先ファイルタイプ、実行タイプ）をクラス変数に格納する
        /// </summary>
        private void SetDetcOutputImageInfo()
        {

            // The detector input path is trimmed, and the calibration detector's image extension
            // is passed before the output settings are stored.
            GetDetcTargetFile(txtDetcInput.Text.Trim(), m_stCalibrationDetector.sImgExtension);
            _sDetcOutputPath = txtDetcOutput.Text.Trim();
            // SelectedItem is dereferenced directly, so an output file type must be selected or
            // this throws.
            _sDetcOutputImageExtention = cmbDetcOutputFileType.SelectedItem.ToString();
            // The default is None, so the type stays None when neither radio button is checked.
            // Ave is tested first.
            _emDetcOutputType = emDetcOutputType.None;
            if (rdbDetcAve.Checked == true)
            {
                _emDetcOutputType = emDetcOutputType.Ave;
            }
            else if (rdbDetcAdd.Checked == true)
            {
                _emDetcOutputType = emDetcOutputType.Add;
            }
        }

        /// <summary>
        /// Writes the autorun state back into the configuration: mode, picking point, refine
        /// prefix, output folder, conversion factor and counter files. Category data follows
        /// through SetConfigCategoryData. The Subtract1 and Subtract3 sections are written only for
        /// condition objects that exist, so calling this before SetSubtraction1Data or
        /// SetSubtraction3Data leaves those configuration values as they were.
        /// </summary>
        private void SetConfAutorunData()
        {

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.Mode = (int)m_stAutorunInfo.emMode;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.Point = m_stAutorunInfo.dPoint;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.RefinePrefix = m_stAutorunInfo.sPrefix;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.OutputFolder = m_stAutorunInfo.sOutputPath;

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactor = m_stAutorunInfo.dConversionFactor;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactorType = (int)m_stAutorunInfo.emConversionFactorType;

            // The counter file list is rebuilt from the paths in m_arrCounterFile, replacing the
            // previous configuration list.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles = new List<clsCounterFileItem>(GetCounterFileList(m_arrCounterFile.ToArray()));

            SetConfigCategoryData();

            if (m_cAutoSubtract1Cond != null)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub1OutputFolder = m_cAutoSubtract1Cond.Output;
                // Sub1Background is overwritten only when a background exists. Otherwise the
                // earlier configured background stays.
                if (m_cAutoSubtract1Cond.Background != null)
                {
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub1Background = new clsImgAggrPrj.clsSubtractFile
                        (
                        m_cAutoSubtract1Cond.Background.File
                        , m_cAutoSubtract1Cond.Background.Conc
                        , m_cAutoSubtract1Cond.Background.Multi
                        );
                }
                if (m_cAutoSubtract1Cond.Samples != null)
                {
                    // A fresh list replaces Sub1Samples. Only File, Conc and Multi are kept from
                    // each sample, so the per-sample Id and Output are not stored.
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub1Samples = new List<clsImgAggrPrj.clsSubtractFile>();
                    for (int i = 0; i < m_cAutoSubtract1Cond.Samples.Length; i++)
                    {
                        clsImgAggrPrj.clsSubtractFile aw = new clsImgAggrPrj.clsSubtractFile
                        (
                        m_cAutoSubtract1Cond.Samples[i].File
                        , m_cAutoSubtract1Cond.Samples[i].Conc
                        , m_cAutoSubtract1Cond.Samples[i].Multi
                        );
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub1Samples.Add(aw);
                    }
                }
            }

            // For Subtract3, only the output folder, the samples and SampleCounterNo go back to
            // the configuration. Air, Cell, background, facility and column counters are not
            // written here.
            if (m_cAutoSubtract3Cond != null)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3OutputFolder = m_cAutoSubtract3Cond.Output;
                if (m_cAutoSubtract3Cond.Samples != null)
                {
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples = new List<clsImgAggrPrj.clsSubtractFile>();
                    for (int i = 0; i < m_cAutoSubtract3Cond.Samples.Length; i++)
                    {
                        clsImgAggrPrj.clsSubtractFile aw = new clsImgAggrPrj.clsSubtractFile
                        (
                         m_cAutoSubtract3Cond.Samples[i].File
                        , m_cAutoSubtract3Cond.Samples[i].Conc
                        , m_cAutoSubtract3Cond.Samples[i].Multi
                        );
                        CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3Samples.Add(aw);
                    }
                }
                
                // SampleCounterNo is copied even when Samples is null.
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub3SampleCounterNo = m_cAutoSubtract3Cond.SampleCounterNo;
            }
        }

        /// <summary>
        /// Loads averaging conditions from the configuration into m_stAveragingInfo, pushes
        /// categories into m_cCategoryData, and rebuilds m_arrCounterFile from the configured
        /// counter files. Integer flags count as true only when greater than 0, so 0 and negative
        /// values mean off. Each section tolerates a null list by keeping the previous value.
        /// </summary>
        private void SetConditionToConfigAveraging()
        {
            m_stAveragingInfo.InputPath = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.InputFolder;
            m_stAveragingInfo.OutputPath = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputFolder;
            m_stAveragingInfo.OutputType = (clsImgAggrPrj.emOutputType)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.OutputType;

            bool wMaskFlg = false;
            // MaskFlg of 1 gives true, and 0 or -1 gives false.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFlg > 0)
            {
                wMaskFlg = true;
            }

            m_stAveragingInfo.MaskFlg = wMaskFlg;
            m_stAveragingInfo.MaskFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.MaskFile;
            m_stAveragingInfo.ProcessAll = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAll;
            m_stAveragingInfo.PrcAllAveName = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ProcessAllName;

            // Only ranges with a non-zero Process are kept. For example, Process values 1, 0 and 2
            // yield two ranges. When Range is null, Ranges keeps its previous value.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range != null)
            {
                List<clsRangeSpecification> wList = new List<clsRangeSpecification>();
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range.Count; i++)
                {
                    if (!CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[i].Process.Equals(0))
                    {
                        wList.Add(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Range[i]);
                    }
                }
                m_stAveragingInfo.Ranges = wList.ToArray();
            }

            clsFacility wFacility = null;
            // Facility is replaced only when the lookup succeeds. Otherwise the previous facility
            // stays and is used for the category check below.
            if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId, emFacilitySearch.Id, ref wFacility))
            {
                m_stAveragingInfo.Facility = wFacility;
            }

            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories != null)
            {
                m_cCategoryData.SetAllDataToConfig(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Categories.ToArray());
            }

            //  Counter File
            m_arrCounterFile.Clear();

            // When CounterFiles is null, m_arrCounterFile stays empty, and CounterFile, the
            // category facility and the category counter info are not updated.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles != null)
            {
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count; i++)
                {
                    m_arrCounterFile.Add(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles[i].File);
                }

                // The normalization counter is the first entry whose No equals
                // Normalize.SampleCounterNo. If none matches, CounterFile keeps its earlier value.
                for (int i = 0; i < CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles.Count; i++)
                {
                    if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.SampleCounterNo.Equals(CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles[i].No))
                    {
                        m_stAveragingInfo.CounterFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.CounterFiles[i].File;                        
                        break;
                    }
                }

                // A facility is given to the category data only when it reports none and a
                // facility was loaded above.
                if ((m_cCategoryData.CheckFacility() == false) && (m_stAveragingInfo.Facility != null))
                {
                    m_cCategoryData.SetFacility(m_stAveragingInfo.Facility);
                }

                // The category data receives the same ordered path list that GetCounterFilePath
                // indexes.
                m_cCategoryData.SetCounterFileInfo(m_arrCounterFile.ToArray(), this.IsHdfData);
            }

            //  Normalize
            wMaskFlg = false;
            // wMaskFlg is reused as a scratch flag for each normalization setting. Each integer
            // becomes true only when greater than 0.
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.NormFlg > 0)
            {
                wMaskFlg = true;
            }
            m_stAveragingInfo.NormalizeFlg = wMaskFlg;

            wMaskFlg = false;
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.UseFactor > 0)
            {
                wMaskFlg = true;
            }
            m_stAveragingInfo.UseFactor = wMaskFlg;

            wMaskFlg = false;
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.SubDark > 0)
            {
                wMaskFlg = true;
            }
            m_stAveragingInfo.SubtractDark = wMaskFlg;

            wMaskFlg = false;
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.UseDarkCount > 0)
            {
                wMaskFlg = true;
            }
            m_stAveragingInfo.DarkCount = wMaskFlg;

            // The column comes from the top-level NormCol, not from the Normalize section.
            m_stAveragingInfo.ColNo = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.NormCol;
            // NormalizeFactor and Multiplier both take Normalize.Multiplier, so they start out
            // equal after loading.
            m_stAveragingInfo.NormalizeFactor = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.Multiplier;
            m_stAveragingInfo.Multiplier = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.Multiplier;
            m_stAveragingInfo.SampleThickness = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.SampleThickness;
            m_stAveragingInfo.DarkFactor = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Normalize.DarkFactor;
        }

        /// <summary>
        /// Loads autorun settings into m_stAutorunInfo and the form's Air, Cell, Background and
        /// conversion factor properties, only when an Autorun section exists. Otherwise everything
        /// keeps its previous value. The Air, Cell and Background sections are dereferenced without
        /// checks, so they must be non-null. The struct keeps only File and Multi for each
        /// reference, while the clsSubtractFile objects also carry Conc.
        /// </summary>
        private void SetConditionToConfigAutorun()
        {
            if (CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun != null)
            {
                m_stAutorunInfo.emMode = (emAutorunMode)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.Mode;
                m_stAutorunInfo.dPoint = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.Point;
                m_stAutorunInfo.sOutputPath = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.OutputFolder;

                m_stAutorunInfo.sAirFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.File;
                m_stAutorunInfo.dAirMulti = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.Multi;
                Air = new clsSubtractFile(
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.File,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.Conc,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.Multi
                    );

                m_stAutorunInfo.sCellFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.File;
                m_stAutorunInfo.dCellMulti = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.Multi;
                Cell = new clsSubtractFile(
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.File,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.Conc,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.Multi
                    );

                m_stAutorunInfo.sBackgroundFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.File;
                m_stAutorunInfo.dBackgroundMulti = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.Multi;
                Background = new clsSubtractFile(
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.File,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.Conc,
                    CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background.Multi
                    );

                m_stAutorunInfo.dConversionFactor = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactor;
                ConversionFactor = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactor;
                // The stored integer is cast straight to the enum. C# does not range-check such
                // casts, so an unknown number passes through as an unnamed enum value.
                m_stAutorunInfo.emConversionFactorType = (clsImgAggrPrj.emAbsBaseType)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactorType;
                ConversionFactorType = (clsImgAggrPrj.emAbsBaseType)CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactorType;

                m_stAutorunInfo.sPrefix = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.RefinePrefix;

                // This number is later read as a 1-based position in m_arrCounterFile by
                // GetCounterFilePath.
                m_stAutorunInfo.sSampleCounterNo = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Autorun.SampleCounterNo;
            }
        }

        /// <summary>
        /// Builds the autorun confirmation text from m_stAveragingInfo, m_stAutorunInfo and
        /// m_cCategoryData. It returns the whole text joined with CRLF and puts the lines in
        /// retParam. The two differ: the blank line after the header appears only in the returned
        /// text, and the " ... " file listings for Subtract3 categories appear only in retParam.
        /// </summary>
        private String SetAutorunConfirmMsg(ref string[] retParam)
        {
            String sMsg = "";
            String sTempMsg = "";
            // retParam is cleared first, so it is null if building the message fails before the
            // final assignment.
            retParam = null;
            List<string> wMsgArray = new List<string>();

            //Mask
            String sMask = "None.";
            if (m_stAveragingInfo.MaskFlg == true)
            {
                sMask = m_stAveragingInfo.MaskFile;
            }

            //Normalize
            String sNorm = "None.";
            String sCounterColumn = "";
            if (m_stAveragingInfo.NormalizeFlg == true)
            {
                // With a fixed factor, the multiplier is shown. Otherwise the counter file is
                // shown, and an extra line gives the column, dark factor, sample thickness and
                // multiplier.
                if (m_stAveragingInfo.UseFactor == true)
                {
                    sNorm = m_stAveragingInfo.Multiplier.ToString();
                }
                else
                {
                    clsCounterFile wc = new clsCounterFile();
                    String wNo = m_stAveragingInfo.ColNo;

                    // ColNo is treated as a counter file Id. When it resolves, its Name is shown;
                    // otherwise the raw ColNo is shown.
                    if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(wNo, emCounterFileSearch.Id, ref wc) == true)
                    {
                        wNo = wc.Name;
                    }

                    sNorm = m_stAveragingInfo.CounterFile;

                    sCounterColumn = " -- [" + wNo + "]";
                    // The numbers are formatted with the pattern from
                    // clsCommonUtil.getFormatToString(7), as are the other numeric values in this
                    // message.
                    sCounterColumn = sCounterColumn + "-" + m_stAveragingInfo.DarkFactor.ToString(clsCommonUtil.getFormatToString(7));
                    sCounterColumn = sCounterColumn + " St: " + m_stAveragingInfo.SampleThickness.ToString(clsCommonUtil.getFormatToString(7));
                    sCounterColumn = sCounterColumn + " Multiplier: " + m_stAveragingInfo.Multiplier.ToString(clsCommonUtil.getFormatToString(7));    
                }
            }

            //--------------------------------------
            sMsg = "Autorun-mode start with the following settings.";
            wMsgArray.Add(sMsg);
            // The header goes into the line array without the blank line that the returned text
            // gets.
            sMsg = sMsg + "\r\n" + "\r\n";

            //--------------------------------------
            // common

            sTempMsg = " - Input: " + m_stAveragingInfo.InputPath;
            sMsg = sMsg + sTempMsg + "\r\n";
            wMsgArray.Add(sTempMsg);

            sTempMsg = " - Mask: " + sMask;
            sMsg = sMsg + sTempMsg + "\r\n";
            wMsgArray.Add(sTempMsg);

            sTempMsg = " - Output: " + m_stAveragingInfo.OutputPath;
            sMsg = sMsg + sTempMsg + "\r\n";
            wMsgArray.Add(sTempMsg);

            sTempMsg = " - Normalization: " + sNorm;
            sMsg = sMsg + sTempMsg + "\r\n";
            wMsgArray.Add(sTempMsg);

            // This line appears only for counter-based normalization, since sCounterColumn is
            // filled only in that branch.
            if (sCounterColumn.Length > 0)
            {
                sMsg = sMsg + sCounterColumn + "\r\n";
                wMsgArray.Add(sCounterColumn);
            }

            sTempMsg = " - OutputType: " + CLS_SETUP.CLS_CONF_PRC.getOutputType(m_stAveragingInfo.OutputType);
            sMsg = sMsg + sTempMsg + "\r\n";
            wMsgArray.Add(sTempMsg);

            // The filter line appears only for HDF data.
            if (this.IsHdfData == true)
            {
                sTempMsg = string.Format(" - Filter: {0}", this.m_stAveragingInfo.Filters);
                sMsg = sMsg + sTempMsg + "\r\n";
                wMsgArray.Add(sTempMsg);
            }

            //--------------------------------------

            sTempMsg = "";
            // The first switch picks the operation and the second appends the viewer tag. For
            // example, PickSubtract3 gives " - Mode: Average + Subtract3 [PointPickViewer]". A
            // mode that neither switch lists leaves just " - Mode: ".
            switch(m_stAutorunInfo.emMode)
            {
                case emAutorunMode.NoPickAverage:
                case emAutorunMode.PickAverage:
                    sTempMsg = "Average ";
                    break;
                case emAutorunMode.NoPickSubtract1:
                case emAutorunMode.PickSubtract1:
                    sTempMsg = "Average + Subtract1 ";
                    break;
                case emAutorunMode.NoPickSubtract3:
                case emAutorunMode.PickSubtract3:
                    sTempMsg = "Average + Subtract3 ";
                    break;
            }

            switch (m_stAutorunInfo.emMode)
            {
                case emAutorunMode.NoPickAverage:
                case emAutorunMode.NoPickSubtract1:
                case emAutorunMode.NoPickSubtract3:
                    sTempMsg = sTempMsg + "[NoPointPickViewer]";
                    break;
                case emAutorunMode.PickAverage:
                case emAutorunMode.PickSubtract1:
                case emAutorunMode.PickSubtract3:
                    sTempMsg = sTempMsg + "[PointPickViewer]";
                    break;
            }

            sTempMsg = " - Mode: " + sTempMsg;
            sMsg = sMsg + sTempMsg + "\r\n";
            wMsgArray.Add(sTempMsg);

            // The picking point is shown only for the Pick modes.
            if (m_stAutorunInfo.emMode == emAutorunMode.PickAverage ||
                m_stAutorunInfo.emMode == emAutorunMode.PickSubtract1 ||
                m_stAutorunInfo.emMode == emAutorunMode.PickSubtract3)
            {
                sTempMsg = " - PickingPoint: " + m_stAutorunInfo.dPoint.ToString(clsCommonUtil.getFormatToString(7));
                sMsg = sMsg + sTempMsg + "\r\n";
                wMsgArray.Add(sTempMsg);
            }

            //--------------------------------------
            if (m_stAutorunInfo.emMode == emAutorunMode.NoPickSubtract1 ||
                m_stAutorunInfo.emMode == emAutorunMode.NoPickSubtract3 ||
                m_stAutorunInfo.emMode == emAutorunMode.PickSubtract1 ||
                m_stAutorunInfo.emMode == emAutorunMode.PickSubtract3)
            {
                // Air, Cell, Background, output path and conversion factor are reported only for
                // the Subtract1 and Subtract3 modes. Air and Cell lines appear only when their
                // file names are non-empty.
                if (m_stAutorunInfo.sAirFile.Length > 0)
                {
                    sTempMsg = " - Air file: " + m_stAutorunInfo.sAirFile;
                    sMsg = sMsg + sTempMsg + "\r\n";
                    wMsgArray.Add(sTempMsg);
                }

                if (m_stAutorunInfo.sCellFile.Length > 0)
                {
                    sTempMsg = " - Cell file: " + m_stAutorunInfo.sCellFile;
                    sMsg = sMsg + sTempMsg + "\r\n";
                    wMsgArray.Add(sTempMsg);
                }

                
                sTempMsg = " - Background file: " + m_stAutorunInfo.sBackgroundFile;
                sMsg = sMsg + sTempMsg + "\r\n";
                wMsgArray.Add(sTempMsg);

                sTempMsg = " - OutputPath: " + m_stAutorunInfo.sOutputPath;
                sMsg = sMsg + sTempMsg + "\r\n";
                wMsgArray.Add(sTempMsg);

                // The unit word is "item" for HDF data and "file" otherwise. It gets an "s" when
                // the count exceeds 1 and is placed right after the number. For example, two dark
                // files without HDF give " - Dark: 2files CounterFile: ...".
                string wunit = "file";
                if (this.IsHdfData == true)
                {
                    wunit = "item";
                }
                

                String wunitName = "";
                if (m_stAutorunInfo.emMode == emAutorunMode.NoPickSubtract3 ||
                    m_stAutorunInfo.emMode == emAutorunMode.PickSubtract3)
                {
                    string wCounterFile;

                    // Categories with no files are left out. Each listed file adds a " ... " line
                    // to the array only.
                    if (this.m_cCategoryData.DarkData.FileCount > 0)
                    {
                        wunitName = wunit;
                        if (this.m_cCategoryData.DarkData.FileCount > 1)
                        {
                            wunitName = wunitName + "s";
                        }
                        sTempMsg = string.Format(" - Dark: {0}{1} CounterFile: {2}", this.m_cCategoryData.DarkData.FileCount, wunitName, this.m_cCategoryData.DarkData.CounterFile);
                        sMsg = sMsg + sTempMsg + "\r\n";
                        wMsgArray.Add(sTempMsg);

                        for (int j = 0; j < this.m_cCategoryData.DarkData.FileCount; j++)
                        {
                            sTempMsg = string.Format(" ... {0}", this.m_cCategoryData.DarkData.Files[j]);
                            wMsgArray.Add(sTempMsg);
                        }

                    }

                    if (this.m_cCategoryData.AirData.FileCount > 0)
                    {
                        wunitName = wunit;
                        if (this.m_cCategoryData.AirData.FileCount > 1)
                        {
                            wunitName = wunitName + "s";
                        }
                        sTempMsg = string.Format(" - Air: {0}{1} CounterFile: {2}", this.m_cCategoryData.AirData.FileCount, wunitName, this.m_cCategoryData.AirData.CounterFile);
                        sMsg = sMsg + sTempMsg + "\r\n";
                        wMsgArray.Add(sTempMsg);
                        for (int j = 0; j < this.m_cCategoryData.AirData.FileCount; j++)
                        {
                            sTempMsg = string.Format(" ... {0}", this.m_cCategoryData.AirData.Files[j]);
                            wMsgArray.Add(sTempMsg);
                        }
                    }


                    if (this.m_cCategoryData.CellData.FileCount > 0)
                    {
                        wunitName = wunit;
                        if (this.m_cCategoryData.CellData.FileCount > 1)
                        {
                            wunitName = wunitName + "s";
                        }
                        sTempMsg = string.Format(" - Cell: {0}{1} CounterFile: {2}", this.m_cCategoryData.CellData.FileCount, wunitName, this.m_cCategoryData.CellData.CounterFile);
                        sMsg = sMsg + sTempMsg + "\r\n";
                        wMsgArray.Add(sTempMsg);
                        for (int j = 0; j < this.m_cCategoryData.CellData.FileCount; j++)
                        {
                            sTempMsg = string.Format(" ... {0}", this.m_cCategoryData.CellData.Files[j]);
                            wMsgArray.Add(sTempMsg);
                        }
                    }



                    if (this.m_cCategoryData.BackgroundData.FileCount > 0)
                    {
                        wunitName = wunit;
                        if (this.m_cCategoryData.BackgroundData.FileCount > 1)
                        {
                            wunitName = wunitName + "s";
                        }
                        sTempMsg = string.Format(" - Background: {0}{1} CounterFile: {2}", this.m_cCategoryData.BackgroundData.FileCount, wunitName, this.m_cCategoryData.BackgroundData.CounterFile);
                        sMsg = sMsg + sTempMsg + "\r\n";
                        wMsgArray.Add(sTempMsg);
                        for (int j = 0; j < this.m_cCategoryData.BackgroundData.FileCount; j++)
                        {
                            sTempMsg = string.Format(" ... {0}", this.m_cCategoryData.BackgroundData.Files[j]);
                            wMsgArray.Add(sTempMsg);
                        }
                    }

                    // GetCounterFilePath returns an empty string when the sample counter number is
                    // not a valid 1-based position, so the line then ends after the label.
                    wCounterFile = GetCounterFilePath(m_stAutorunInfo.sSampleCounterNo);

                    sTempMsg = " - Sample CounterFile: " + wCounterFile;
                    sMsg = sMsg + sTempMsg + "\r\n";
                    wMsgArray.Add(sTempMsg);                    
                }

                // The conversion factor is shown for both Subtract1 and Subtract3 modes.
                sTempMsg = " - ConversionFactor: " + m_stAutorunInfo.dConversionFactor.ToString(clsCommonUtil.getFormatToString(7));
                sMsg = sMsg + sTempMsg + "\r\n";
                wMsgArray.Add(sTempMsg);
                
            }

            //--------------------------------------
            sTempMsg = " - Refine: ";
            // An empty refine prefix is reported as "None.". sPrefix must be non-null, because its
            // Length is read.
            if (m_stAutorunInfo.sPrefix.Length > 0)
            {
                sTempMsg = sTempMsg + m_stAutorunInfo.sPrefix;
            }
            else
            {
                sTempMsg = sTempMsg + "None.";
            }
            sMsg = sMsg + sTempMsg + "\r\n";
            wMsgArray.Add(sTempMsg);

            //--------------------------------------
            // Threshold
            sTempMsg = " - Threshold: ";
            // Only a threshold greater than 0 is printed; zero or negative shows "None.".
            if (m_stAveragingInfo.Significant > 0)
            {
                sTempMsg = sTempMsg + m_stAveragingInfo.Significant.ToString();
            }
            else
            {
                sTempMsg = sTempMsg + "None.";
            }
            sMsg = sMsg + sTempMsg + "\r\n";
            wMsgArray.Add(sTempMsg);

            retParam = wMsgArray.ToArray();
            return sMsg;
        }

        /// <summary>
        /// Turns a 1-based counter number string into a path from m_arrCounterFile. With three
        /// files, "1" gives index 0 and "3" gives index 2. "0", "4" and non-numeric text all return
        /// an empty string.
        /// </summary>
        private string GetCounterFilePath(string sCounterNo)
        {
            string wPath = "";

            int wValue = -1;

            if (int.TryParse(sCounterNo, out wValue) == true)
            {
                wValue = wValue - 1;

                if ((wValue >= 0) && (wValue < this.m_arrCounterFile.Count))
                {
                    wPath = m_arrCounterFile[wValue];
                }
            }
            return wPath;
        }

        /// <summary>
        /// Unpacks the detector structure into the overload below. sId is the value stored as
        /// FileType.
        /// </summary>
        private void SetConfDetector(stSetDetector stDetector)
        {
            SetConfDetector(stDetector.sId, stDetector.sModel, stDetector.sImgExtension, 
                stDetector.lWidth, stDetector.lHeight, stDetector.dPxWidth, stDetector.dPxHeight);
        }

        /// <summary>
        /// Writes the detector fields straight into the live configuration object, unlike
        /// SetConfigControl, which works on a copy.
        /// </summary>
        private void SetConfDetector(String sName, String sModel, String sImgExtension, 
            long lWidth, long lHeight, double dPxWidth, double dPxHeight)
        {
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FileType = sName;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgExtension = sImgExtension;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixWidth = dPxWidth;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.PixHeight = dPxHeight;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.DetectorType = sModel;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgWidth = lWidth;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ImgHeight = lHeight;
        }

        /// <summary>
        /// Copies the configuration, overlays the calibration controls and the calibration detector
        /// onto the copy, then replaces CONFIG_INFO with a new clsConfig built from it. Settings
        /// not touched here carry over from the copy.
        /// </summary>
        private void SetConfigControl()
        {
            clsConfig wClsConfig = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Clone();

            double temp_wl = decimal.ToDouble(this.ntbWaveLength.Value);
            wClsConfig.WaveLength = temp_wl;

            double temp_dis = decimal.ToDouble(this.ntbDistance.Value);
            wClsConfig.Distance = temp_dis;

            // The combo's index picks the calibrant entry directly. With no selection the index is
            // -1, and the lookup throws.
            wClsConfig.Calibrant = CLS_SETUP.CLS_CONF_PRC.CALIBRANT_INFO.Calibrant[this.cmbCalibrant.SelectedIndex].Id;

            // The decimal control values are narrowed to float for the center point.
            wClsConfig.Center = new PointF((float)this.ntbCenterX.Value, (float)this.ntbCenterY.Value);

            String temp_ft = m_stCalibrationDetector.sId;
            String temp_fe = m_stCalibrationDetector.sImgExtension;
            Double temp_dw = m_stCalibrationDetector.dPxWidth;
            Double temp_dh = m_stCalibrationDetector.dPxHeight;
            String temp_ds = m_stCalibrationDetector.sModel;
            long temp_iw = m_stCalibrationDetector.lWidth;
            long temp_ih = m_stCalibrationDetector.lHeight;
            wClsConfig.FileType = temp_ft;
            wClsConfig.ImgExtension = temp_fe;
            wClsConfig.PixWidth = temp_dw;
            wClsConfig.PixHeight = temp_dh;
            wClsConfig.DetectorType = temp_ds;
            wClsConfig.ImgWidth = temp_iw;
            wClsConfig.ImgHeight = temp_ih;

            double st1 = decimal.ToDouble(this.ntbHorizontal.Value);
            wClsConfig.SlopeH = st1;

            double st2 = decimal.ToDouble(this.ntbVertical.Value);
            wClsConfig.SlopeV = st2;

            // The shared configuration is replaced only after every control has been read, so a
            // failure above leaves CONFIG_INFO unchanged.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO = new clsConfig(wClsConfig);

        }
    }
}
