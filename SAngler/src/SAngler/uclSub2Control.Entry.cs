/*
 * Collects the Subtract2 tab's inputs into the shared subtraction conditions in m_cSubtraction,
 * and into the category state in CategoryData and m_cCategorySample. It then copies those
 * conditions into the configuration and renders them as log lines. It also applies changes pushed
 * from other controls: facility, I0/I1 columns, counter files, category data, category files and
 * row enable flags. Counter files are chosen by a one-based number in cell 3 of a dgvCategory row
 * and resolved against the CounterFiles list. SetSubtractionData fills the values that
 * SetConfigToCondition and SetSubtractionLog later read, including Facility, ColCounter0,
 * ColCounter1 and the Air, Cell and Background entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclSub2Control : UserControl
    {
        //--------------------------------------------------
        //SubtractCommand
        //--------------------------------------------------
        /// <summary>
        /// 減算用の条件情報を格納する
        /// </summary>
        private void SetSubtractionData()
        {
            // These locals are reused for each file grid in turn, so dMulti and sFile are reset or
            // overwritten before each category reads them.
            double dMulti = 0;
            double dConc = 0;
            clsFacility FacilityInfo = null;
            clsCounterFile ColInfoI0 = null;
            clsCounterFile ColInfoI1 = null;

            string sFile = "";
            // The output folder prefixes the sample's generated output file name built below.
            string sOutPath = clsCommonUtil.chkPathEnd(txtOutput.Text.Trim());

            //-----
            //facility
            //-----
            string sFac = cmbFacility.SelectedItem.ToString();

            // The facility is looked up by the combo's display name. If the lookup fails, the
            // method returns before changing any field, so m_cSubtraction keeps its earlier
            // values.
            if (!CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sFac, clsImgAggrPrj.emFacilitySearch.Name, ref FacilityInfo))
            {
                return;
            }
            // The facility is stored before the column checks because the column lookups below
            // need FacilityInfo.Id.
            m_cSubtraction.Facility = FacilityInfo;

            //-----
            //Colの存在確認
            //-----
            string sColI0 = "";
            // An empty name means no column is selected, and then the stored ColCounter value is
            // left as it was.
            string sColI1 = "";

            // Only a selected column yields a column name.
            if (cmbColI0.SelectedIndex >= 0)
            {
                sColI0 = cmbColI0.SelectedItem.ToString();
            }
            if (cmbColI1.SelectedIndex >= 0)
            {
                sColI1 = cmbColI1.SelectedItem.ToString();
            }

            if (sColI0.Length > 0)
            {
                // Column names are resolved within the chosen facility. On failure the method
                // returns, leaving the output, PSV and file settings from the previous call in
                // place.
                if (!CLS_SETUP.CLS_CONF_PRC.getCounterFileInfoToColName(FacilityInfo.Id, sColI0, ref ColInfoI0))
                {
                    return;
                }
                m_cSubtraction.ColCounter0 = ColInfoI0;
            }
            if (sColI1.Length > 0)
            {
                if (!CLS_SETUP.CLS_CONF_PRC.getCounterFileInfoToColName(FacilityInfo.Id, sColI1, ref ColInfoI1))
                {
                    return;
                }
                m_cSubtraction.ColCounter1 = ColInfoI1;
            }

            //-----
            //Output folder
            //-----
            m_cSubtraction.Output = clsCommonUtil.chkPathEnd(txtOutput.Text.Trim());

            //-----
            //PSV/Factor
            //-----
            m_cSubtraction.PsvFlg = rdbUsePsv.Checked;
            // Only one of Psv and Phi comes from the UI; the other is stored as 0. For example,
            // with PSV mode on and ntbPsv at 0.73, Psv is 0.73 and Phi is 0.
            double dPsv = 0;
            double dPhi = 0;

            if(m_cSubtraction.PsvFlg)
            {
                dPsv = (double)ntbPsv.Value;
            }
            else
            {
                dPhi = (double)ntbFactor.Value;
            }
            m_cSubtraction.Psv = dPsv;
            m_cSubtraction.Phi = dPhi;

            //ConversionFactor
            m_cSubtraction.ConversionFactor = decimal.ToDouble(ntbConversionFactor.Value);
            // The conversion factor type comes from a field kept by the control rather than from a
            // widget read here.
            m_cSubtraction.ConversionFactorType = m_emConversionFactorType;

            //-----
            //Air
            //-----
            if (dgvAirFile.RowCount > 0)
            {
                // Only the first grid row is used: cell 2 holds the file path and cell 4 the
                // multiplier. A multiplier that fails to parse becomes 0 through TryParse's out
                // value. When the grid is empty, the earlier Air entry stays in m_cSubtraction.
                sFile = dgvAirFile.Rows[0].Cells[2].Value.ToString().Trim();
                double.TryParse(dgvAirFile.Rows[0].Cells[4].Value.ToString(), out dMulti);
                m_cSubtraction.SetAir(sFile, dMulti);
            }

            //-----
            //Cell
            //-----
            bool bCell = false;
            // Unlike Air and Background, Cell is always reset. With no cell row, SetCell receives
            // an empty file and multiplier 0, which clears any earlier cell entry.
            sFile = "";
            dMulti = 0;

            //Calibrationで入力したdatファイルがあればこちらを優先する
            if (dgvCellFile.Rows.Count > 0)
            {
                // bCell is read again in the category loop below: the Cell category row is skipped
                // only when there is no cell file row.
                bCell = true;
            }

            if (bCell)
            {
                sFile = dgvCellFile.Rows[0].Cells[2].Value.ToString().Trim();
                double.TryParse(dgvCellFile.Rows[0].Cells[4].Value.ToString(), out dMulti);
            }
            // SetCell is called unconditionally, so an empty sFile is how "no cell file" is
            // recorded.
            m_cSubtraction.SetCell(sFile, dMulti);

            //-----
            //Bacckground
            //-----
            if (dgvBackgroundFile.RowCount > 0)
            {
                // A background file with no parsable multiplier is stored with 0, the value
                // TryParse leaves in dMulti.
                sFile = dgvBackgroundFile.Rows[0].Cells[2].Value.ToString().Trim();
                double.TryParse(dgvBackgroundFile.Rows[0].Cells[4].Value.ToString(), out dMulti);
                m_cSubtraction.SetBackground(sFile, dMulti);
            }

            //-----
            //Sample
            //-----
            sFile = dgvSampleFile.Rows[0].Cells[2].Value.ToString().Trim();
            double.TryParse(dgvSampleFile.Rows[0].Cells[4].Value.ToString(), out dMulti);
            double.TryParse(dgvSampleFile.Rows[0].Cells[3].Value.ToString(), out dConc);
            // Samples is nulled and then replaced with a fresh one-element array, so exactly one
            // sample is kept per call.
            m_cSubtraction.Samples = null;

            List<clsSubtractSample> arrSample = new List<clsSubtractSample>();
            arrSample.Clear();
            clsSubtractSample cSample = new clsSubtractSample();

            cSample.Id = 0;
            cSample.File = sFile;
            cSample.Conc = dConc;
            cSample.Multi = dMulti;
            // The output name is the output folder, plus the sample file name without its
            // extension, plus SubtractFileExtension. For example, sample file s01.dat gives "s01"
            // followed by that extension.
            cSample.Output = sOutPath + clsImgAggrPrj.clsCommonUtil.getFileNameWithoutExtension(clsImgAggrPrj.clsCommonUtil.getFileName(sFile)) + CLS_SETUP.SubtractFileExtension;
                
            arrSample.Add(cSample);
            m_cSubtraction.Samples = arrSample.ToArray();

            //-----
            //CounterFiles
            //-----
            m_cSubtraction.SetCounterFiles(SetCounterFile());


            //-----
            //CategoryData
            //-----
            if (!CategoryData.CheckFacility())
            {
                //facilityの設定がされていない場合のみ設定する
                CategoryData.SetFacility(FacilityInfo);
            }
            // Counter file details are refreshed from the full CounterFiles list, not only from
            // the files referenced by the grid.
            CategoryData.SetCounterFileInfo(CounterFiles.ToArray(),FORM_MAIN.IsHdfData);

            string sCounterNo = "";
            string sCounterFile = "";
            string[] arrNonFile = null;
            string sErrMsg = "";
            // Each category row is handled in one of three ways. Dark resolves its counter number.
            // Cell is skipped when no cell file row exists. Every other row is checked against its
            // counter file unless channel averages are already present.
            for (int cnt = 0; cnt < dgvCategory.Rows.Count; cnt++)
            {
                //row index to category
                emFileCategory emCategory = GetFileCategoryToDgvRow(cnt);
                sCounterNo = "";
                sCounterFile = "";

                // GetFileCategoryToDgvRow maps the row position to its category, so the branches
                // depend on the grid's fixed row order.
                if (emCategory.Equals(emFileCategory.Dark))
                {
                    //dark
                    sCounterNo = dgvCategory.Rows[cnt].Cells[3].Value.ToString();
                    sCounterFile = GetCounterFile(sCounterNo);
                }
                else if (emCategory.Equals(emFileCategory.Cell) && !bCell)
                {
                    //cell
                }
                else
                {
                    //ChAveが入力されているか
                    bool bChAve = false;
                    // Channel averages already entered for a category make the counter file check
                    // unnecessary, so the check runs only when ChAve is null or has no channels.
                    clsCategoryDataInfo catChAve = GetCategoryDataInfo(emCategory);
                    if (catChAve.ChAve != null && catChAve.ChAve.ChCount > 0)
                    {
                        bChAve = true;
                    }
                    if(!bChAve)
                    {
                        //ChAveが入力されていなければチェックする
                        int iIndex = GetIndexToDgvRow(emCategory);
                        // The row is looked up again through GetIndexToDgvRow for the category,
                        // and cell 3 holds the one-based counter file number.
                        sCounterNo = dgvCategory.Rows[iIndex].Cells[3].Value.ToString();
                        sCounterFile = GetCounterFile(sCounterNo);

                        // CategoryData.SetCounterFile reports, through arrNonFile, the image files
                        // that have no data in the counter file. Each one is listed by file name
                        // in an informational message, and processing continues.
                        CategoryData.SetCounterFile(emCategory,sCounterNo, sCounterFile, FORM_MAIN.IsHdfData, ref arrNonFile);
                        if (arrNonFile.Length > 0)
                        {
                            // The message names the category through the enum's ToString, followed
                            // by one " - name" line per missing file.
                            sErrMsg = string.Format("No data was found in the counter file.[{0}]\r\n\r\n", emCategory.ToString());
                            for (int iFile = 0; iFile < arrNonFile.Length; iFile++)
                            {
                                string sItem = clsCommonUtil.getFileName(arrNonFile[iFile]);
                                sErrMsg += string.Format(" - {0}\r\n", sItem);
                            }
                            clsCommonUtil.showMsg(sErrMsg, MessageBoxIcon.None);
                        }
                    }
                }

                // The Sample row also updates m_cCategorySample with its counter number and file.
                // It then replaces that object with the result of SetChCount, so the sample
                // channel counts follow the chosen counter file.
                if (emCategory.Equals(emFileCategory.Sample))
                {
                    int iIndex = GetIndexToDgvRow(emCategory);
                    sCounterNo = dgvCategory.Rows[iIndex].Cells[3].Value.ToString();
                    sCounterFile = GetCounterFile(sCounterNo);
                    m_cCategorySample.CounterNo = sCounterNo;
                    m_cCategorySample.CounterFile = sCounterFile;
                    m_cCategorySample = CategoryData.SetChCount(m_cCategorySample,FORM_MAIN.IsHdfData);
                }
            }
        }

        /// <summary>
        /// CounterFile/airData/CellData/BackgroundDataの設定をし、Facilityを再設定する
        /// </summary>
        private void SetConfigToCondition()
        {

            // Each file entry is copied into a new clsSubtractFile, so the configuration does not
            // share instances with m_cSubtraction. A null category leaves its configuration value
            // untouched.
            if (m_cSubtraction.Air != null)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air = new clsSubtractFile(m_cSubtraction.Air.File, m_cSubtraction.Air.Conc, m_cSubtraction.Air.Multi);
            }
            if (m_cSubtraction.Cell != null)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell = new clsSubtractFile(m_cSubtraction.Cell.File, m_cSubtraction.Cell.Conc, m_cSubtraction.Cell.Multi);
            }
            if (m_cSubtraction.Background != null)
            {
                CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Background = new clsSubtractFile(m_cSubtraction.Background.File, m_cSubtraction.Background.Conc, m_cSubtraction.Background.Multi);
            }


            //out
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Sub2OutputFolder = m_cSubtraction.Output;

            // The configuration stores the PSV flag as an integer: 1 for PSV mode and 0 for the
            // factor mode.
            int iUsePsv = 0;
            if (m_cSubtraction.PsvFlg)
            {
                iUsePsv = 1;
            }
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.UsePsv = iUsePsv;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Psv = m_cSubtraction.Psv;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Phi = m_cSubtraction.Phi;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactor = m_cSubtraction.ConversionFactor;
            // The enum is stored as its integer value.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.ConversionFactorType =(int)m_cSubtraction.ConversionFactorType;

            // The main form receives the facility and column names. This reads Facility,
            // ColCounter0 and ColCounter1 as SetSubtractionData left them.
            FORM_MAIN.SetConfigToCommonToControl(m_cSubtraction.Facility.Name, m_cSubtraction.ColCounter0.Name, m_cSubtraction.ColCounter1.Name);
        }

        /// <summary>
        /// 減算条件を文字列配列に格納し返す
        /// </summary>
        /// <param name="retArrLog">減算条件</param>
        private void SetSubtractionLog(ref List<string> retArrLog)
        {
            // The caller's list is cleared first, so the lines returned describe only the current
            // conditions.
            retArrLog.Clear();
            string sLog = "";

            //subtraction
            retArrLog.Add("Subtraction2 Setting.");
            retArrLog.Add(" - Output: " + m_cSubtraction.Output);
            // The conversion factor appears twice in the log: here in Num5 format, and at the end
            // in Num7 format with its type.
            retArrLog.Add(" - CF: " + m_cSubtraction.ConversionFactor.ToString(clsCommonUtil.getFormatToString(FormatNum.Num5)));

            // Air and Cell are logged from their file entries when a file is set. When the file is
            // empty, they are logged further down from the image files held in CategoryData
            // instead.
            if (m_cSubtraction.Air.File.Length > 0)
            {
                //air
                sLog = " - Air: ";
                retArrLog.Add(sLog);
                sLog = " -- File: " + m_cSubtraction.Air.File;
                // The Air multiplier is formatted with Num7, while the Cell, Background and Sample
                // numbers use Num5.
                sLog += " Multi=" + m_cSubtraction.Air.Multi.ToString(clsCommonUtil.getFormatToString(FormatNum.Num7));
                retArrLog.Add(sLog);
                sLog = " -- CounterFile: " + m_cSubtraction.Air.CounterFile;
                retArrLog.Add(sLog);
            }
            if (m_cSubtraction.Cell.File.Length > 0)
            {
                //cell
                sLog = " - Cell: ";
                retArrLog.Add(sLog);
                sLog = " -- File: " + m_cSubtraction.Cell.File;
                sLog += " Multi=" + m_cSubtraction.Cell.Multi.ToString(clsCommonUtil.getFormatToString(FormatNum.Num5));
                retArrLog.Add(sLog);
                sLog = " -- CounterFile: " + m_cSubtraction.Cell.CounterFile;
                retArrLog.Add(sLog);
            }
            //background
            sLog = " - Background: ";
            retArrLog.Add(sLog);
            sLog = " -- File: " + m_cSubtraction.Background.File;
            sLog += " Multi=" + m_cSubtraction.Background.Multi.ToString(clsCommonUtil.getFormatToString(FormatNum.Num5));
            retArrLog.Add(sLog);
            sLog = " -- CounterFile: " + m_cSubtraction.Background.CounterFile;
            retArrLog.Add(sLog);

            //Sample
            retArrLog.Add(" - Sample: " + clsCommonUtil.getFileNumStr(m_cSubtraction.Samples.Length));
            for (int i = 0; i < m_cSubtraction.Samples.Length; i++)
            {
                sLog = " -- File: " + m_cSubtraction.Samples[i].File;
                sLog += " Conc=" + m_cSubtraction.Samples[i].Conc.ToString(clsCommonUtil.getFormatToString(FormatNum.Num5));
                sLog += " Multi=" + m_cSubtraction.Samples[i].Multi.ToString(clsCommonUtil.getFormatToString(FormatNum.Num5));
                retArrLog.Add(sLog);
            }
            // A single counter file line follows all samples, taken from m_cCategorySample rather
            // than from the individual samples.
            sLog = " -- CounterFile: " + m_cCategorySample.CounterFile;
            retArrLog.Add(sLog);

            //facility
            sLog = " - Facility: " + m_cSubtraction.Facility.Name;
            retArrLog.Add(sLog);

            //I0/I1
            sLog = " - I0: " + m_cSubtraction.ColCounter0.Name + ", I1: " + m_cSubtraction.ColCounter1.Name;
            retArrLog.Add(sLog);

            //Dark
            sLog = " - Dark: " + clsCommonUtil.getFileNumStr(CategoryData.DarkData.FileCount);
            retArrLog.Add(sLog);
            for (int j = 0; j < CategoryData.DarkData.FileCount; j++)
            {
                sLog = " -- File: " +  CategoryData.DarkData.Files[j];
                retArrLog.Add(sLog);
            }
            sLog = " -- CounterFile: " + CategoryData.DarkData.CounterFile;
            retArrLog.Add(sLog);

            // This is the Air counterpart to the file-based block above, used only when no Air
            // file is set.
            if (m_cSubtraction.Air.File.Length == 0)
            {
                sLog = " - Air: " +  clsCommonUtil.getFileNumStr(CategoryData.AirData.FileCount);
                retArrLog.Add(sLog);
                for (int j = 0; j < CategoryData.AirData.FileCount; j++)
                {
                    sLog = " -- File: " + CategoryData.AirData.Files[j];
                    retArrLog.Add(sLog);
                }
                sLog = " -- CounterFile: " + CategoryData.AirData.CounterFile;
                retArrLog.Add(sLog);
            }
            if (m_cSubtraction.Cell.File.Length == 0)
            {
                sLog = " - Cell: " +  clsCommonUtil.getFileNumStr(CategoryData.CellData.FileCount);
                retArrLog.Add(sLog);
                for (int j = 0; j < CategoryData.CellData.FileCount; j++)
                {
                    sLog = " -- File: " +  CategoryData.CellData.Files[j];
                    retArrLog.Add(sLog);
                }
                sLog = " -- CounterFile: " + CategoryData.CellData.CounterFile;
                retArrLog.Add(sLog);
            }

            // In PSV mode, m_cSubtraction.SetPhi runs before Phi is formatted, so the logged Phi
            // is whatever that call leaves, not necessarily the 0 stored by SetSubtractionData.
            if (m_cSubtraction.PsvFlg)
            {
                //psv
                m_cSubtraction.SetPhi();
                sLog = " - Psv=" + m_cSubtraction.Psv.ToString(clsCommonUtil.getFormatToString(FormatNum.Num3)) + ", Phi=" + m_cSubtraction.Phi.ToString(clsCommonUtil.getFormatToString(FormatNum.Num5));
            }
            else
            {
                //Phi
                sLog = " - Phi=" + m_cSubtraction.Phi.ToString(clsCommonUtil.getFormatToString(FormatNum.Num5));
            }
            retArrLog.Add(sLog);

            //ConversionFactor
            sLog = string.Format(" - ConversionFactor: {0}[{1}]", m_cSubtraction.ConversionFactor.ToString(clsCommonUtil.getFormatToString(FormatNum.Num7)),m_cSubtraction.ConversionFactorType);
            // The type is written through the enum's ToString inside brackets after the factor.
            retArrLog.Add(sLog);
        }

        /// <summary>
        /// CategoryDataAll.下記情報をクリア
        /// - No CounterFileFoldefListのクリア
        /// </summary>
        private void SetClearNoCounterFileListCategoryAll()
        {
            // There are five category rows (positions 0 to 4). Only the rows whose no-file list is
            // non-empty are reset by passing null to SetNoFileList.
            for (int i = 0; i < 5; i++)
            {
                clsCategoryDataInfo catInfo = GetCategoryDataToDgvRow(i);
                if (catInfo.NoFiles.Length > 0)
                {
                    catInfo.SetNoFileList(null);
                }
            }
        }
        /// <summary>
        /// Dat形式ファイルからSampleカテゴリーに設定する
        /// </summary>
        /// <param name="sDatFile"></param>
        private void SetCategorySample(string sDatFile)
        {
            // A new sample category is created before the dat file is loaded, so a load failure
            // still leaves m_cCategorySample reset to an empty Sample category.
            m_cCategorySample = new clsCategoryDataInfo(null);
            m_cCategorySample.Category = emFileCategory.Sample;

            clsDatFile cDat = new clsDatFile();
            if (!cDat.LoadDatFile(sDatFile))
            {
                return;
            }

            //File
            m_cCategorySample.SetFile(cDat.ImageFiles);
            // The counter file named in the dat file is looked up by file name. When it is not
            // found, the number is taken from the Sample row (row 4, cell 3) of dgvCategory
            // instead.
            clsCounterFileInfo cInfo = CategoryData.GetCounterFileInfo(cDat.CounterFile, emCounterFileSearch.File);
            if (cInfo != null)
            {
                //cInfoがnullの場合は保持している情報を消さないためCounterFileを設定しない
                m_cCategorySample.CounterNo = cInfo.No;
                m_cCategorySample.CounterFile = cInfo.FileName;
            }
            else
            {
                string sCounterNo = "";
                string sCounterFile = "";

                if (dgvCategory.Rows[4].Cells[3].Value != null)
                {
                    // The one-based number is turned into an index. For example, "3" selects
                    // CounterFiles[2], while "0", a number past the list or text that is not a
                    // number leaves the counter file empty but keeps the typed number.
                    sCounterNo = dgvCategory.Rows[4].Cells[3].Value.ToString();
                    int iIndex = -1;
                    if (int.TryParse(sCounterNo, out iIndex))
                    {
                        iIndex -= 1;
                        if (iIndex >= 0 && iIndex < CounterFiles.Count)
                        {
                            sCounterFile = CounterFiles[iIndex];
                        }
                    }
                }
                m_cCategorySample.CounterNo = sCounterNo;
                m_cCategorySample.CounterFile = sCounterFile;
            }

            //ChAve
            if (cDat.Ch != null)
            {
                // Channel averages stored in the dat file are used directly. If the dat file has
                // no Ch section, they are computed only when CategoryData already has a facility.
                // A Ch section with zero channels sets nothing.
                if (cDat.Ch.ChCount > 0)
                {
                    //datファイル情報あり => そのまま設定
                    stChCount[] arrChCount = cDat.Ch.GetChAll();
                    // Channel averages from the dat file are applied to the sample as they are.
                    m_cCategorySample.SetAverageChInfo(arrChCount);
                }
            }
            else if (CategoryData.CheckFacility())
            {
                //facilityの設定がされている場合にのみ計算をかける。
                //ChCount計算
                m_cCategorySample = CategoryData.SetChCount(m_cCategorySample,FORM_MAIN.IsHdfData);
            }
        }

        /// <summary>
        /// Subtract2タブの表示を設定する
        /// </summary>
        /// <param name="cCatAll">カテゴリー情報</param>
        /// <param name="arrCounterFile">カウンターファイル一覧</param>
        public void Set_TabSubtract2(clsCategoryDataAll cCatAll, string[] arrCounterFile)
        {
            // CategoryData keeps the caller's object, while CounterFiles becomes a new list copied
            // from the array.
            CategoryData = cCatAll;
            CounterFiles = new List<string>(arrCounterFile);

            if (CategoryData.Facility != null)
            {
                int iIndex = -1;
                for (int i = 0; i < cmbFacility.Items.Count; i++)
                {
                    if (CategoryData.Facility.Name.Equals(cmbFacility.Items[i].ToString()))
                    {
                        iIndex = i;
                        break;
                    }
                }

                // The column change handler is detached while the combos are refilled and
                // reselected, and reattached at the end of this block. This keeps the programmatic
                // changes from running cmbCol_SelectedIndexChanged.
                cmbColI0.SelectedIndexChanged -= cmbCol_SelectedIndexChanged;
                cmbColI1.SelectedIndexChanged -= cmbCol_SelectedIndexChanged;

                // A facility that is not in the combo leaves iIndex at -1, which clears the
                // selection and skips the column refill below.
                if (cmbFacility.SelectedIndex != iIndex)
                {
                    cmbFacility.SelectedIndex = iIndex;
                }
                cmbColI0.SelectedIndex = -1;
                cmbColI1.SelectedIndex = -1;
                if (cmbFacility.SelectedIndex != -1)
                {
                    string sFac = cmbFacility.SelectedItem.ToString();
                    CLS_SETUP.cmbCol_SetItem(cmbColI0, sFac, true);
                    CLS_SETUP.cmbCol_SetItem(cmbColI1, sFac, true);
                    // The first column is selected as a default, and then the column names
                    // remembered by the main form override it when they are non-empty.
                    cmbColI0.SelectedIndex = 0;
                    cmbColI1.SelectedIndex = 0;
                    if (FORM_MAIN.Col0Name.Length > 0)
                    {
                        cmbColI0.SelectedItem = FORM_MAIN.Col0Name;
                    }
                    if (FORM_MAIN.Col1Name.Length > 0)
                    {
                        cmbColI1.SelectedItem = FORM_MAIN.Col1Name;
                    }
                }

                cmbColI0.SelectedIndexChanged += cmbCol_SelectedIndexChanged;
                cmbColI1.SelectedIndexChanged += cmbCol_SelectedIndexChanged;
            }

            // The grid and labels are refreshed even when CategoryData has no facility. Passing
            // false to dgvCategory_SetAll differs from the counter file update, which passes true.
            dgvCategory_CounterFileSet();
            dgvCategory_SetAll(false);
            lstImageFile.Items.Clear();
            lblFileNum_SetText(lblImageFileNum, lstImageFile, 0, true);
            dgvCategory_SetEnable();
            lblFileNum_SetText(lblCounterFileNum, CounterFiles.Count, false);
        }

        /// <summary>
        /// 他のコントロールで選択されたColを反映する
        /// </summary>
        /// <param name="iColFlg">0:I0 1:I1</param>
        /// <param name="sColName">Col名</param>
        public void RecieveColToOtherControl(int iColFlg, string sColName)
        {
            // A flag of 0 targets the I0 combo and 1 targets the I1 combo.
            ComboBox cmbCol = null;
            switch (iColFlg)
            {
                case 0:
                    cmbCol = cmbColI0;
                    break;
                case 1:
                    cmbCol = cmbColI1;
                    break;
            }

            // A name that is not in the combo leaves iIndex at -1, which clears the selection. The
            // change handler is not detached here, unlike in Set_TabSubtract2.
            int iIndex = -1;
            for (int i = 0; i < cmbCol.Items.Count; i++)
            {
                if (sColName.Equals(cmbCol.Items[i].ToString()))
                {
                    iIndex = i;
                    break;
                }
            }
            cmbCol.SelectedIndex = iIndex;
        }

        /// <summary>
        /// 他のコントロールで選択されたFacilityを反映する
        /// </summary>
        /// <param name="cFacility">Facility情報</param>
        public void RecieveFacilityToOtherControl(clsFacility cFacility)
        {
            // A null facility is ignored. Otherwise this follows Set_TabSubtract2: select the
            // facility, refill both column combos, and select the first column in each.
            if (cFacility != null)
            {
                int iIndex = -1;
                for (int i = 0; i < cmbFacility.Items.Count; i++)
                {
                    if (cFacility.Name.Equals(cmbFacility.Items[i].ToString()))
                    {
                        iIndex = i;
                        break;
                    }
                }
                if (cmbFacility.SelectedIndex != iIndex)
                {
                    cmbFacility.SelectedIndex = iIndex;
                }
                // Both selections are cleared before the refill, so with no matching facility the
                // columns stay unselected.
                cmbColI0.SelectedIndex = -1;
                cmbColI1.SelectedIndex = -1;
                if (cmbFacility.SelectedIndex != -1)
                {
                    string sFac = cmbFacility.SelectedItem.ToString();
                    CLS_SETUP.cmbCol_SetItem(cmbColI0, sFac, true);
                    CLS_SETUP.cmbCol_SetItem(cmbColI1, sFac, true);
                    cmbColI0.SelectedIndex = 0;
                    cmbColI1.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 他のコントロールで設定されたカウンターファイルを反映する
        /// </summary>
        /// <param name="retCounterFile">カウンターファイル一覧</param>
        public void RecieveCounterFileToOtherControl(List<string> retCounterFile)
        {
            // All five row flags are reset to enabled and then recomputed one by one below from
            // the new counter files.
            m_arrDgvRowEnable = new bool[] { true, true, true, true, true };
            // The caller's list is stored as it is, not copied, unlike the copy made in
            // Set_TabSubtract2.
            CounterFiles = retCounterFile;
            // CategoryData is refreshed before the grid and controls are updated, so those updates
            // see the new counter file details.
            CategoryData.SetCounterFileInfo(CounterFiles.ToArray(), FORM_MAIN.IsHdfData);
            SetCounterFileInTtp();
            lblFileNum_SetText(lblCounterFileNum, CounterFiles.Count, false);
            dgvCategory_CounterFileSet();
            dgvCategory_SetAll(true);
            SetControlToCounterFileData();

            // Each row's file comes from m_cSubtraction. Dark has no file entry and is checked
            // with an empty string. The Sample case reads Samples.Length, so Samples must be
            // non-null here.
            for (int i = 0; i < m_arrDgvRowEnable.Length; i++)
            {
                string sErr = "";
                clsCategoryDataInfo catInfo = GetCategoryDataToDgvRow(i);
                string sFile = "";
                switch (catInfo.Category)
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
                    case emFileCategory.Sample:
                        if (m_cSubtraction.Samples.Length > 0)
                        {
                            sFile = m_cSubtraction.Samples[0].File;
                        }
                        break;
                }
                // CheckCategoryDataEnableRow decides the row's flag, and the grid row is enabled
                // or disabled to match.
                bool bEnable = CheckCategoryDataEnableRow(sFile, catInfo.Category, ref catInfo, ref sErr);
                m_arrDgvRowEnable[i] = bEnable;
                dgvCategory_SetEnable(i, m_arrDgvRowEnable[i]);
            }
        }

        /// <summary>
        /// 他のコントロールで設定されたカテゴリー情報を反映する
        /// </summary>
        /// <param name="retCatAll">カテゴリー情報</param>
        public void RecieveCategoryDataToOtherControl(clsCategoryDataAll retCatAll)
        {
            bool bCounterFile = true;
            // When the main form's selected tab index is 5, the category grid is refreshed without
            // updating counter files.
            if (FORM_MAIN.SelectTabIndex.Equals(5))
            {
                bCounterFile = false;
            }
            CategoryData = retCatAll;
            // The image list and its count label are cleared because they described the previous
            // category data.
            dgvCategory_SetAll(bCounterFile);
            lstImageFile.Items.Clear();
            lblFileNum_SetText(lblImageFileNum, lstImageFile, 0, true);
            dgvCategory_SetEnable();
        }

        /// <summary>
        /// 他のコントロールで設定されたカテゴリーファイルを反映する
        /// </summary>
        /// <param name="sFile">ファイル</param>
        /// <param name="emCategory">カテゴリー</param>
        public void RecieveCategoryFileToOtherControl(string sFile, emFileCategory emCategory)
        {
            // Air, Cell, Background and Sample map to grid rows 1 to 4. Dark leaves dgvFile null
            // and iRow at -1.
            DataGridView dgvFile = null;
            int iRow = -1;
            switch (emCategory)
            {
                case emFileCategory.Air:
                    dgvFile = dgvAirFile;
                    iRow = 1;
                    break;
                case emFileCategory.Cell:
                    dgvFile = dgvCellFile;
                    iRow = 2;
                    break;
                case emFileCategory.Background:
                    dgvFile = dgvBackgroundFile;
                    iRow = 3;
                    break;
                case emFileCategory.Sample:
                    dgvFile = dgvSampleFile;
                    iRow = 4;
                    break;
            }

            // The file is first stored in m_cSubtraction with default Conc and Multi values. A
            // Sample file is also loaded as a dat file into m_cCategorySample, and the file grid
            // is then refilled from m_cSubtraction.
            SetCategoryFile(sFile, emCategory);
            if (emCategory.Equals(emFileCategory.Sample))
            {
                SetCategorySample(sFile);
            }
            dgvCategoryFile_Set(dgvFile, emCategory, m_cSubtraction);

            if (iRow >= 0 && iRow < m_arrDgvRowEnable.Length)
            {
                string sErr = "";
                clsCategoryDataInfo catInfo = null;
                // The enable flag is recomputed, but unlike RecieveDgvRowEnable the grid row is
                // not repainted here.
                bool bEnable = CheckCategoryDataEnableRow(sFile, emCategory, ref catInfo, ref sErr);
                m_arrDgvRowEnable[iRow] = bEnable;
            }
        }

        /// <summary>
        /// 他のコントロールで設定されたDataGridView有効フラグを反映する
        /// </summary>
        /// <param name="emCat">カテゴリー</param>
        /// <param name="bEnable">有効フラグ</param>
        public void RecieveDgvRowEnable(emFileCategory emCat, bool bEnable)
        {
            // Dark through Sample map to rows 0 to 4. Any other category leaves -1 and is ignored.
            int iRow = -1;
            switch (emCat)
            {
                case emFileCategory.Dark:
                    iRow = 0;
                    break;
                case emFileCategory.Air:
                    iRow = 1;
                    break;
                case emFileCategory.Cell:
                    iRow = 2;
                    break;
                case emFileCategory.Background:
                    iRow = 3;
                    break;
                case emFileCategory.Sample:
                    iRow = 4;
                    break;
            }
            if (iRow >= 0 && iRow < m_arrDgvRowEnable.Length)
            {
                m_arrDgvRowEnable[iRow] = bEnable;
                dgvCategory_SetEnable(iRow, m_arrDgvRowEnable[iRow]);
            }
        }

        /// <summary>
        /// カウンターファイル一覧をツールチップに設定する
        /// </summary>
        private void SetCounterFileInTtp()
        {
            string sTip = "";
            for (int i = 0; i < CounterFiles.Count; i++)
            {
                if (sTip.Length > 0)
                {
                    sTip += "\r\n";
                }
                // Each line is "[NN] path" with a one-based number, padded through
                // getDisitNumPadding with "0" to two characters, for example "[01] " followed by
                // the first counter file.
                sTip += "[" + clsCommonUtil.getDisitNumPadding((i + 1).ToString(), "0", 2) + "] ";
                sTip += CounterFiles[i];
            }
            ttpCounterFile.SetToolTip(btnCounterFile, sTip);
        }

        /// <summary>
        /// DataGridViewで指定されているカウンターファイルを取得する
        /// </summary>
        /// <returns>カウンターファイル一覧</returns>
        private string[] SetCounterFile()
        {
            // This returns the distinct counter files referenced by the grid rows, in row order.
            // For example, rows holding "1", "1" and "3" give CounterFiles[0] and CounterFiles[2].
            string sCounterFile = "";
            int iNo = -1;
            List<string> arrCounterFile = new List<string>();
            arrCounterFile.Clear();

            for (int i = 0; i < dgvCategory.Rows.Count; i++)
            {
                sCounterFile = "";
                if (dgvCategory.Rows[i].Cells[3].Value != null)
                {
                    sCounterFile = dgvCategory.Rows[i].Cells[3].Value.ToString();
                    sCounterFile = sCounterFile.Trim();
                }
                // Blank cells, non-numeric text and numbers outside 1 to CounterFiles.Count are
                // skipped, and IndexOf drops repeats.
                if (sCounterFile.Length > 0 && int.TryParse(sCounterFile, out iNo))
                {
                    iNo -= 1;
                    if (iNo >= 0 && iNo < CounterFiles.Count)
                    {
                        sCounterFile = CounterFiles[iNo];
                        if (arrCounterFile.IndexOf(sCounterFile) < 0)
                        {
                            arrCounterFile.Add(sCounterFile);
                        }
                    }
                }
            }
            return arrCounterFile.ToArray();
        }

        /// <summary>
        /// カテゴリーのファイルを初期値で減算条件に設定する
        /// </summary>
        /// <param name="sFile">ファイル</param>
        /// <param name="emCategory">カテゴリー</param>
        private void SetCategoryFile(string sFile, emFileCategory emCategory)
        {
            // Air, Cell and Background default to Conc 0 and Multi 1, while Sample defaults to
            // Conc 1 and Multi 1. Dark matches no case and leaves both at 0; SetCategoryFileData
            // ignores it.
            double dConc = 0;
            double dMulti = 0;
            switch (emCategory)
            {
                case emFileCategory.Air:
                    dConc = 0;
                    dMulti = 1;
                    break;
                case emFileCategory.Cell:
                    dConc = 0;
                    dMulti = 1;
                    break;
                case emFileCategory.Background:
                    dConc = 0;
                    dMulti = 1;
                    break;
                case emFileCategory.Sample:
                    dConc = 1;
                    dMulti = 1;
                    break;
            }
            SetCategoryFileData(emCategory, sFile, dConc, dMulti);
        }

        /// <summary>
        /// カテゴリーのファイル情報を減算条件に設定する
        /// </summary>
        /// <param name="emCat">カテゴリー</param>
        /// <param name="sFile">ファイル</param>
        /// <param name="dConc">Conc</param>
        /// <param name="dMulti">Multi</param>
        private void SetCategoryFileData(emFileCategory emCat, string sFile, double dConc, double dMulti)
        {
            switch (emCat)
            {
                case emFileCategory.Air:
                    m_cSubtraction.SetAir(sFile, dMulti);
                    break;
                case emFileCategory.Cell:
                    m_cSubtraction.SetCell(sFile, dMulti);
                    break;
                case emFileCategory.Background:
                    m_cSubtraction.SetBackground(sFile, dMulti);
                    break;
                case emFileCategory.Sample:
                    List<clsSubtractSample> arrSample = new List<clsSubtractSample>();
                    arrSample.Clear();
                    // An empty file leaves Samples as an empty array rather than null. A non-empty
                    // file gives one sample with Id 0 and an output name built the same way as in
                    // SetSubtractionData.
                    if (sFile.Length > 0)
                    {
                        string sOutPath = clsCommonUtil.chkPathEnd(txtOutput.Text.Trim());
                        clsSubtractSample cSample = new clsSubtractSample();
                        cSample.Id = arrSample.Count;
                        cSample.File = sFile;
                        cSample.Output = sOutPath + clsCommonUtil.getFileNameWithoutExtension(clsCommonUtil.getFileName(sFile)) + CLS_SETUP.SubtractFileExtension;
                        cSample.Conc = dConc;
                        cSample.Multi = dMulti;
                        arrSample.Add(cSample);
                    }
                    m_cSubtraction.Samples = arrSample.ToArray();
                    break;
            }
        }
        #region "Entry"
        /// <summary>
        /// 減算オブジェクトにカウントファイル情報を設定する
        /// </summary>
        /// <param name="retNo">カウンターファイル最終行(カウンターファイル名を含む)</param>
        /// <param name="retFile">フルパスファイル名</param>
        /// <returns>true:取得 false:該当なし</returns>
        private bool GetCounterFileInfoToArray(ref string retNo, ref string retFile)
        {
            // Whichever of number and file is missing is filled from the other. For example, "3"
            // with five counter files gives CounterFiles[2], and a file at index 0 gives "01". The
            // method returns true only when both end up non-empty, and values given together are
            // not cross-checked.
            bool bRet = false;
            //counter file 
            if (retFile.Length == 0 && retNo.Length > 0)
            {
                //Noから frameへの設定
                int iDat = -1;
                if (int.TryParse(retNo, out iDat))
                {
                    if (iDat > 0 && iDat <= CounterFiles.Count)
                    {
                        retFile = CounterFiles[iDat - 1];
                    }
                }
            }
            if (retFile.Length > 0 && retNo.Length == 0)
            {
                //frameからNoへの設定
                int iTmp = Array.IndexOf(CounterFiles.ToArray(), retFile);
                if (iTmp >= 0)
                {
                    retNo = string.Format("{0:00}", iTmp + 1);
                }
            }
            if (retFile.Length > 0 && retNo.Length > 0)
            {
                bRet = true;
            }

            return bRet;
        }
        /// <summary>
        /// CounterFile情報を更新する
        /// </summary>
        /// <param name="cCategory">カテゴリー情報</param>
        /// <returns>カテゴリー情報</returns>
        private clsCategoryDataInfo EntryCounterFile(clsCategoryDataInfo cCategory)
        {
            // A clone is returned, so the caller's category is never modified. Null counter fields
            // are read as empty strings, so GetCounterFileInfoToArray can test their lengths.
            clsCategoryDataInfo retCat = cCategory.Clone();
            string sNo = "";
            string sFile = "";
            if (cCategory.CounterNo != null)
            {
                sNo = cCategory.CounterNo;
            }
            if (cCategory.CounterFile != null)
            {
                sFile = cCategory.CounterFile;
            }
            if (GetCounterFileInfoToArray(ref sNo, ref sFile))
            {
                // The clone's counter fields are replaced only when the completed values differ
                // from the originals.
                if (!sNo.Equals(cCategory.CounterNo) || !sFile.Equals(cCategory.CounterFile))
                {
                    //counter file no => counter file
                    //counter file => counter file no
                    retCat.CounterNo = sNo;
                    retCat.CounterFile = sFile;
                }
            }
            return retCat;
        }
        /// <summary>
        /// リストボックスに格納されている情報をカテゴリー情報に保持する
        /// </summary>
        /// <param name="retChange">変更フラグ</param>
        /// <param name="retCat">カテゴリー情報</param>
        /// <returns></returns>
        private bool EntryImageFile(ref bool retChange, ref clsCategoryDataInfo retCat)
        {
            bool bRet = false;

            // retChange is reset at the start and set to true only when the dialog confirms a new
            // file list.
            retChange = false;
            List<string> arrEntryFile = new List<string>();
            string sTop = "";
            // With no stored files, the format falls back to the main form's HDF flag, and the
            // starting folder stays empty.
            bool bEiger = FORM_MAIN.IsHdfData;

            if (retCat.Files != null && retCat.Files.Length > 0 && retCat.Files[0].Length > 0)
            {
                try
                {
                    //エラーとなる場合はeigerのデータ
                    sTop = clsCommonUtil.getDirectoryName(retCat.Files[0]);
                    bEiger = false;
                }
                catch (Exception)
                {
                    //eiger向けデータ Top getDirectoryNameをする。
                    //[mainpath][TAB][proctrl][TAB][ファイル名]
                    string[] sTab = retCat.Files[0].Split('\t');
                    if (sTab.Length > 0)
                    {
                        try
                        {
                            sTop = clsCommonUtil.getDirectoryName(sTab[0]);
                            bEiger = true;
                        }
                        catch (Exception)
                        {
                            //不明なフォーマット...
                            sTop = "";
                            bEiger = false;
                        }
                    }
                }
            }

            if (bEiger)
            {
                //eiger向けデータ
                string[] arrFiles = null;
                bRet = EntryEigerCategoryFile(retCat.Category, sTop, retCat.Files, true, ref arrFiles);
                if (bRet)
                {
                    //[mainpath][TAB][proctrl][TAB][ファイル名]
                    arrEntryFile.AddRange(arrFiles);
                }
            }
            else
            {
                //通常データ
                bRet = EntryCategoryFile(retCat.Category, sTop, retCat.Files, true, ref arrEntryFile);
            }

            if (bRet)
            {
                // The category's files are replaced only when the dialog was confirmed. A cancel
                // leaves retCat unchanged.
                retCat.SetFile(arrEntryFile.ToArray());
                retChange = true;
            }

            return bRet;
        }

        /// <summary>
        /// ファイルを登録するダイアログの設定(通常向け)
        /// </summary>
        /// <param name="emCat">カテゴリー</param>
        /// <param name="sPath">ファイルが格納されているパスまたはファイルパスの一部</param>
        /// <param name="bPathChange">ファイル登録サブ画面を修正しパス指定を可能にするフラグ</param>
        /// <param name="retFiles">ファイルリスト</param>
        private bool EntryCategoryFile(emFileCategory emCat, string sPath, string[] arrFiles, bool bPathChange,
            ref List<string> retFiles)
        {
            bool bRet = false;

            // The existing files seed the dialog's initial list. On OK the list is replaced with
            // the dialog's ListEntry; on cancel it still holds that initial copy and the method
            // returns false.
            retFiles.Clear();
            if (arrFiles != null && arrFiles.Length > 0)
            {
                retFiles = new List<string>(arrFiles);
            }
            // The dialog lists only files with the calibration detector's image extension.
            string[] sExt = { m_stCalibrationDetector.sImgExtension };
            fmFileList frmSubList = new fmFileList(CLS_LOG, emDatType.Abs, FORM_MAIN.COLOR_BACKGROUND, sPath, sExt, m_bDebug, bPathChange);
            string sTit = emCat.ToString();
            frmSubList.Text = sTit + " image file select";
            frmSubList.SetInitOther(retFiles);
            if (frmSubList.ShowDialog(this) == DialogResult.OK)
            {
                retFiles = new List<string>(frmSubList.ListEntry);
                bRet = true;
            }
            // The dialog is disposed after its result is read, on both the OK and cancel paths.
            frmSubList.Dispose();
            frmSubList = null;
            return bRet;
        }
        /// <summary>
        /// ファイルを登録するダイアログの設定(Eiger向けデータ)
        /// </summary>
        /// <param name="emCat">カテゴリー</param>
        /// <param name="sPath">ファイルが格納されているパスまたはファイルパスの一部</param>
        /// <param name="bPathChange">ファイル登録サブ画面を修正しパス指定を可能にするフラグ</param>
        /// <param name="retItems">ファイルリスト</param>
        private bool EntryEigerCategoryFile(emFileCategory emCat, string sPath, string[] arrItems, bool bPathChange, ref string[] retItems)
        {
            bool bRet = false;

            // retItems is null unless the dialog is confirmed, and then it holds the entries
            // converted relative to sPath by ConvStringToEigerEntryFile.
            retItems = null;
            string[] sExt = { m_stCalibrationDetector.sImgExtension };

            fmEigerList frmSubEigerList = new fmEigerList(CLS_LOG, CLS_SETUP.CLS_CONF_PRC, 
                FORM_MAIN.Python, FORM_MAIN.COLOR_BACKGROUND, sExt, 2,
                arrItems, sPath, 
                FORM_MAIN.EigerMasterFilter, bPathChange, null, m_bDebug);
            if (frmSubEigerList.ShowDialog(this).Equals(DialogResult.OK))
            {
                //[mainpath][TAB][proctrl][TAB][ファイル名]のフォーマットで格納されているので戻り値に格納する
                retItems = FORM_MAIN.ConvStringToEigerEntryFile(sPath, frmSubEigerList.EntryItem);
                bRet = true;
            }
            frmSubEigerList.Dispose();
            frmSubEigerList = null;
            return bRet;
        }
        #endregion
        /// <summary>
        /// Conc/Psvの設定値からPhiを求める
        /// </summary>
        /// <param name="dConc">Conc</param>
        /// <param name="dPsv">Psv</param>
        /// <returns>Phi</returns>
        private double GetPhi(double dConc, double dPsv)
        {
            double dRet = 0;

            // Phi = 1 - Conc × Psv / 1000. For example, Conc 5 with Psv 0.73 gives 0.00365, so Phi
            // is 0.99635.
            double dTemp = (dConc * dPsv / 1000.0d);
            dRet = 1.0d - dTemp;

            return dRet;
        }
        /// <summary>
        /// CategoryDataAll.下記情報を取得
        /// - No CounterFileFoldefList
        /// </summary>
        private string[] GetNoCounterFileListCategoryAll()
        {
            List<string> retList = new List<string>();
            // The no-file lists of the five category rows are concatenated in row order, and
            // duplicates across categories are kept.
            for (int i = 0; i < 5; i++)
            {
                clsCategoryDataInfo catInfo = GetCategoryDataToDgvRow(i);
                if (catInfo.NoFiles.Length > 0)
                {
                    retList.AddRange(catInfo.NoFiles);
                }
            }
            return retList.ToArray();
        }

        /// <summary>
        /// Turns a one-based counter number into its file. For example, "02" gives CounterFiles[1],
        /// while non-numeric text, "0" or a number past the list gives an empty string.
        /// </summary>
        private string GetCounterFile(string sNo)
        {
            string sCntFile = "";
            int iRet = -1;
            if (int.TryParse(sNo, out iRet))
            {
                iRet -= 1;
                if (iRet >= 0 && iRet < CounterFiles.Count)
                {
                    sCntFile = CounterFiles[iRet];
                }
            }
            return sCntFile;
        }

        /// <summary>
        /// datファイルを選択するダイアログを表示する
        /// </summary>
        /// <param name="sPath">初期パス</param>
        /// <param name="bMulti">複数選択フラグ</param>
        /// <param name="retFiles">選択ファイル</param>
        /// <param name="retErr">エラーメッセージ</param>
        /// <returns>true:選択 false:キャンセル</returns>
        private bool GetDatFileToDialogBox(string sPath, bool bMulti, ref string[] retFiles, ref string retErr)
        {
            // The file dialog is limited to .dat files, and retFiles is cleared before SelectFile
            // fills it.
            string sFilter = "dat file(*.dat)|*.dat";
            retFiles = null;
            return SelectFile(sFilter, sPath, bMulti, ref retFiles);
        }

    }
}
