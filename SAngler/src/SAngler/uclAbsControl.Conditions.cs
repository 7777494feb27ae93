/*
 * Moves absorption measurement conditions between this control's widgets, the working structs
 * m_stAbsAverage and m_stCalibration, the shared category data in m_cAbsData, and the global
 * CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO. Column 3 of dgvCategory holds a two-digit, 1-based number
 * into the CounterFiles list, and GetCounterFile and SetCounterFile turn those numbers back into
 * paths. SetConditionToConfig and SetControlToCondition carry config values into the struct and
 * then onto the controls. SetConditionToControlWater/Gc and SetConfigAbs carry the controls back
 * into the struct and then into the config. Most steps branch on m_emBaseType: AbsW works with
 * Air, Cell and Water rows, and AbsGc works with Air and Gc rows.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclAbsControl : UserControl
    {
        #region GUI-カウンターファイル
        /// <summary>
        /// カウンターファイルの情報をコントロールにセットする
        /// </summary>
        private void SetControlToCounterFileData()
        {
            // Paired with EndUpdate below so that the grid is not redrawn after each row's No cell
            // changes.
            clsGuiUtil.BeginUpdate(this.dgvCategory);

            // Noを設定する
            dgvCategory_CounterFileSet();

            // Each grid row is mapped to its category through GetCategoryDataToDgvRow, which uses
            // the current base type. The same row index can therefore mean a different category
            // under AbsW than under AbsGc.
            for (int iRow = 0; iRow < this.dgvCategory.Rows.Count; iRow++)
            {
                // Starts empty on every row. A row whose category has an empty file name, or whose
                // name is not found among the counter files, gets its No cell cleared rather than
                // keeping an older number.
                string sNo = "";

                clsCategoryDataInfo clsInfo
                    = this.GetCategoryDataToDgvRow(iRow, m_emBaseType);

                // CounterFileNoを設定する
                // emFileCategoryはm_arrDgvCategoryと並びを合わせる。

                string sFileName = clsInfo.CounterFile;

                // Nameが設定されていたらそれで判定する
                if( sFileName != null )
                {
                    // A null name skips the row entirely and leaves its cell as
                    // dgvCategory_CounterFileSet left it. An empty name still reaches the cell
                    // write below and blanks it.
                    if (sFileName.Length > 0)
                    {
                        // Searches by file name, so the number shown depends on the No that
                        // CategoryData assigned to that name, not on the row's position.
                        clsCounterFileInfo cCounterFileInfo
                            = m_cAbsData.CategoryData.GetCounterFileInfo(sFileName,
                            clsImgAggrPrj.emCounterFileSearch.Name);
                        if (cCounterFileInfo != null)
                        {
                            // Pads to at least two digits, for example No 3 becomes "03" and No 12
                            // stays "12". This matches the padded numbers shown in the counter
                            // file tooltip.
                            sNo = String.Format("{0:00}", cCounterFileInfo.No);
                            // The row is flagged disabled only when CheckCounterFileNo accepts the
                            // number and the category already reports FileLoad. This only updates
                            // m_arrDgvRowEnable. Applying the flag to the grid happens elsewhere,
                            // for example in the loop at the end of Set_TabAbs.
                            if (this.CheckCounterFileNo(sNo))
                            {
                                // 既にデータが取得されていたら無効にする
                                if (clsInfo.FileLoad)
                                {
                                    m_arrDgvRowEnable[iRow] = false;
                                }
                            }
                        }
                    }

                    // Only rows with a non-null file name are written.
                    dgvCategory.Rows[iRow].Cells[3].Value = sNo;
                }

            }

            // Refreshes the counter file count label from CounterFiles after the grid numbers are
            // in place.
            this.lblFileNum_SetText(this.lblCounterFileNum, this.CounterFiles.Count, false);

            clsGuiUtil.EndUpdate(this.dgvCategory);

            // CounterFileリストをセットする。
            this.SetCounterFileInTtp(m_emBaseType);
        }

        /// <summary>
        /// ベースタイプによりコントロールのカウンターファイルリストを設定する
        /// </summary>
        /// <param name="emBase"></param>
        private void SetCounterFileInTtp(clsImgAggrPrj.emAbsBaseType emBase)
        {
            // Builds one tooltip line per counter file, "[nn] path", joined with CR/LF. For
            // example, files a and b give "[01] a\r\n[02] b". These labels are the same 1-based
            // numbers that GetCounterFile accepts from the grid.
            string sList = "";
            for (int iCounter = 0; iCounter < CounterFiles.Count; iCounter++)
            {
                if (sList.Length > 0)
                {
                    // The separator is added before every line except the first, so the text has
                    // no trailing line break. An empty CounterFiles list gives an empty tooltip.
                    sList += "\r\n";
                }

                sList += "[" + clsCommonUtil.getDisitNumPadding("" + (iCounter + 1), "0", 2) + "] ";

                sList += CounterFiles[iCounter];
            }

            // コントロールにカウンターファイルリストを設定する
            this.ttpCounterFile.SetToolTip(btnCounterFile, sList);
        }
        #endregion
        #region GUI-平均化
        /// <summary>
        /// Collects the averaging conditions into m_stAbsAverage and loads counter data into the
        /// categories whose rows show a number. It returns false when the facility lookup fails or
        /// when either I0/I1 column name has no id, and in that case it clears the struct's
        /// identifiers. Counter data already loaded into categories is not rolled back.
        /// </summary>
        private bool SetAverageInfo()
        {
            bool bResult = true;
            string[] arrCounterFile = null;
            string sMsg = "";
            // NaN marks that no average has been computed for these conditions yet.
            m_stAbsAverage.dAverage = Double.NaN;

            // Facility
            clsFacility cFacility = null;
            // Requires a facility to be selected. With no selection SelectedItem is null and the
            // ToString call throws.
            string sFacility = this.cmbFacility.SelectedItem.ToString();
            if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sFacility, clsImgAggrPrj.emFacilitySearch.Name, ref cFacility))
            {
                m_stAbsAverage.sFacilityId = cFacility.Id;
            }
            else
            {
                // A failed lookup does not stop the method. Later steps still run, and bResult
                // only decides the reset at the end.
                bResult = false;
            }

            // CounterFileリスト
            m_stAbsAverage.arrCounterFile = this.SetCounterFile();

            // Dark[00]
            string sNo = "";
            string sCounterFile = "";
            // The facility is only assigned when CategoryData does not already hold one. A changed
            // facility selection therefore does not replace one that was set earlier.
            if (!m_cAbsData.CategoryData.CheckFacility())
            {
                m_cAbsData.CategoryData.SetFacility(cFacility);
            }

            // SetCounterFile is evaluated again here from the grid, giving the same de-duplicated
            // list that was just stored in m_stAbsAverage.
            m_cAbsData.CategoryData.SetCounterFileInfo(this.SetCounterFile(), this.FORM_MAIN.IsHdfData);

            // Dark always uses grid row 0. Unlike Air, Cell, Water and Gc, it has no check for
            // already loaded channel data, so it is reloaded on every call.
            if (m_cAbsData.CategoryData.DarkData != null)
            {
                // Assumes the No cell of row 0 is non-null; a null Value throws here.
                sNo = this.dgvCategory.Rows[0].Cells[3].Value.ToString();
                sCounterFile = this.GetCounterFile(sNo);
                // SetCounterFile fills arrCounterFile by ref with the counter files in which no
                // data was found for this category. The block below reports them by file name
                // only.
                m_cAbsData.CategoryData.SetCounterFile(emFileCategory.Dark, sNo, sCounterFile, FORM_MAIN.IsHdfData, ref arrCounterFile);
                // A non-empty list only produces a message. It does not change bResult.
                if (arrCounterFile.Length > 0)
                {
                    sMsg = "No data was found in the counter file[" + emFileCategory.Dark.ToString() + "].\r\n";
                    for (int iCounter = 0; iCounter < arrCounterFile.Length; iCounter++)
                    {
                        string sFile = clsCommonUtil.getFileName(arrCounterFile[iCounter]);
                        sMsg += String.Format(" - {0}\r\n", sFile);
                    }
                    clsCommonUtil.showMsg(sMsg, 0);
                }

            }


            // Air[01]
            bool bAlready = false;
            if (m_cAbsData.CategoryData.AirData != null)
            {
                // Air is skipped when its channel average already holds at least one channel. This
                // avoids reloading data that Air already has.
                bAlready = false;
                // すでにデータがセットされていあ場合は処理しない
                if (m_cAbsData.CategoryData.AirData.ChAve != null)
                {
                    if (m_cAbsData.CategoryData.AirData.ChAve.ChCount > 0)
                    {
                        bAlready = true;
                    }
                }

                // Air reads its number from grid row 1.
                if (!bAlready)
                {
                    sNo = this.dgvCategory.Rows[1].Cells[3].Value.ToString();
                    sCounterFile = this.GetCounterFile(sNo);
                    m_cAbsData.CategoryData.SetCounterFile(emFileCategory.Air, sNo, sCounterFile, this.FORM_MAIN.IsHdfData, ref arrCounterFile);
                    if (arrCounterFile.Length > 0)
                    {
                        sMsg = "No data was found in the counter file[" + emFileCategory.Air.ToString() + "].\r\n";
                        for (int iCounter = 0; iCounter < arrCounterFile.Length; iCounter++)
                        {
                            string sFile = clsCommonUtil.getFileName(arrCounterFile[iCounter]);
                            sMsg += String.Format(" - {0}\r\n", sFile);
                        }
                        clsCommonUtil.showMsg(sMsg, 0);
                    }
                }
            }

            // Cell[02]：Water限定
            if (m_emBaseType.Equals(emAbsBaseType.AbsW))
            {
                if (m_cAbsData.CategoryData.CellData != null)
                {
                    bAlready = false;
                    // すでにデータがセットされていあ場合は処理しない
                    if (m_cAbsData.CategoryData.CellData.ChAve != null)
                    {
                        if (m_cAbsData.CategoryData.CellData.ChAve.ChCount > 0)
                        {
                            bAlready = true;
                        }
                    }

                    if (!bAlready)
                    {
                        sNo = this.dgvCategory.Rows[2].Cells[3].Value.ToString();
                        sCounterFile = this.GetCounterFile(sNo);
                        m_cAbsData.CategoryData.SetCounterFile(emFileCategory.Cell, sNo, sCounterFile, FORM_MAIN.IsHdfData, ref arrCounterFile);
                        if (arrCounterFile.Length > 0)
                        {
                            sMsg = "No data was found in the counter file[" + emFileCategory.Cell.ToString() + "].\r\n";
                            for (int iCounter = 0; iCounter < arrCounterFile.Length; iCounter++)
                            {
                                string sFile = clsCommonUtil.getFileName(arrCounterFile[iCounter]);
                                sMsg += String.Format(" - {0}\r\n", sFile);
                            }
                            clsCommonUtil.showMsg(sMsg, 0);
                        }
                    }
                }
            }

            // Water
            if (m_emBaseType.Equals(emAbsBaseType.AbsW))
            {
                if (m_cAbsData.WaterFile != null)
                {
                    bAlready = false;
                    if (m_cAbsData.CategoryWater != null)
                    {
                        if (m_cAbsData.CategoryWater.ChAve.ChCount > 0)
                        {
                            bAlready = true;
                        }
                    }

                    if( !bAlready )
                    {
                        sNo = this.dgvCategory.Rows[3].Cells[3].Value.ToString();
                        sCounterFile = this.GetCounterFile(sNo);
                        // The file path and number are stored on CategoryWater first, because
                        // SetChCount reads them from the object it is given.
                        m_cAbsData.CategoryWater.CounterFile = sCounterFile;
                        m_cAbsData.CategoryWater.CounterNo = sNo;
                        // SetChCount returns the category object to keep, and it is written back
                        // over CategoryWater.
                        m_cAbsData.CategoryWater = m_cAbsData.CategoryData.SetChCount(m_cAbsData.CategoryWater, FORM_MAIN.IsHdfData);
                    }

                }
            }

            // Gc
            if (m_emBaseType.Equals(emAbsBaseType.AbsGc))
            {
                // Gc is loaded only when a standard file is set. Under AbsGc its number comes from
                // grid row 2.
                if (m_cAbsData.StdFile != null)
                {
                    bAlready = false;
                    if (m_cAbsData.CategoryGc != null)
                    {
                        if (m_cAbsData.CategoryGc.ChAve.ChCount > 0)
                        {
                            bAlready = true;
                        }
                    }

                    if (!bAlready)
                    {
                        sNo = this.dgvCategory.Rows[2].Cells[3].Value.ToString();
                        sCounterFile = this.GetCounterFile(sNo);
                        m_cAbsData.CategoryGc.CounterFile = sCounterFile;
                        m_cAbsData.CategoryGc.CounterNo = sNo;
                        // As with Water, the returned object replaces CategoryGc.
                        m_cAbsData.CategoryGc = m_cAbsData.CategoryData.SetChCount(m_cAbsData.CategoryGc, FORM_MAIN.IsHdfData);
                    }

                }
            }

            // I0i1
            string sColI0 = this.cmbColI0.SelectedItem.ToString();
            // Both column combos must have a selection, or SelectedItem is null and ToString
            // throws.
            string sColI1 = this.cmbColI1.SelectedItem.ToString();
            string sColI0Id = "";
            string sColI1Id = "";
            // Column ids are looked up under the facility id stored above. An empty result for
            // either column marks the whole call as failed.
            sColI0Id = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(m_stAbsAverage.sFacilityId, sColI0);
            sColI1Id = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(m_stAbsAverage.sFacilityId, sColI1);

            // The indices locate the I0 and I1 channels within the facility's columns. GetAverage
            // later uses them to read from DarkData.
            int iColI0Index = m_cAbsData.CategoryData.GetIndexToFacilityColName(sColI0);
            int iColI1Index = m_cAbsData.CategoryData.GetIndexToFacilityColName(sColI1);

            if (sColI0Id.Length > 0)
            {
                m_stAbsAverage.sCol0Id = sColI0Id;
                m_stAbsAverage.sCol0Name = sColI0;
                m_stAbsAverage.iCol0Index = iColI0Index;
            }
            else
            {
                bResult = false;
            }

            if (sColI1Id.Length > 0)
            {
                m_stAbsAverage.sCol1Id = sColI1Id;
                m_stAbsAverage.sCol1Name = sColI1;
                m_stAbsAverage.iCol1Index = iColI1Index;
            }
            else
            {
                bResult = false;
            }

            // On failure every identifier is reset to empty and both indices to -1. arrCounterFile
            // becomes null, so the averaging log cannot be built until a later call succeeds.
            if (!bResult)
            {
                m_stAbsAverage.arrCounterFile = null;
                m_stAbsAverage.sFacilityId = "";
                m_stAbsAverage.sCol0Id = "";
                m_stAbsAverage.sCol0Name = "";
                m_stAbsAverage.iCol0Index = -1;
                m_stAbsAverage.sCol1Id = "";
                m_stAbsAverage.sCol1Name = "";
                m_stAbsAverage.iCol1Index = -1;
            }
            return bResult;
        }
        #endregion
        #region GUI-キャリブレーション
        /// <summary>
        /// コントロールからウォータキャリブレーション情報をセットする。
        /// </summary>
        private void SetConditionToControlWater()
        {
            // Air
            string sFile = "";
            // Text box values are trimmed and stored as-is, so an empty box stores an empty path.
            sFile = this.txtWCalibAir.Text.Trim();
            m_stCalibration.sAirFile = sFile;

            // Cell
            sFile = this.txtWCalibCell.Text.Trim();
            m_stCalibration.sCellFile = sFile;

            // Water
            sFile = this.txtWCalibWater.Text.Trim();
            m_stCalibration.sWaterFile = sFile;

            // 出力情報
            sFile = this.txtWCalibWater.Text.Trim();

            // The output directory and base file both come from the water file path, so
            // calibration output goes beside the water file.
            string sDir = clsCommonUtil.getDirectoryName(sFile);
            sDir = clsCommonUtil.chkPathEnd(sDir);

            m_stCalibration.sOutputDir = sDir;
            m_stCalibration.sOutputBaseFile = sFile;

            // FacilityInfo
            clsFacility cFacility = null;
            // When the facility lookup fails, the facility and column ids in m_stCalibration keep
            // their previous values while the file paths above are still replaced.
            if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(this.cmbFacility.SelectedItem.ToString(), clsImgAggrPrj.emFacilitySearch.Name, ref cFacility))
            {
                m_stCalibration.sFacilityId = cFacility.Id;
                m_stCalibration.sCol0Id = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(cFacility.Id, this.cmbColI0.SelectedItem.ToString());
                m_stCalibration.sCol1Id = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(cFacility.Id, this.cmbColI1.SelectedItem.ToString());
            }

        }

        /// <summary>
        /// コントロールからGcキャリブレーション情報をセットする。
        /// </summary>
        private void SetConditionToControlGc()
        {
            // Air
            string sFile = "";
            // The Gc variant uses Air and the standard file; the standard file is stored as
            // sGcFile.
            sFile = this.txtGcCalibAir.Text.Trim();
            m_stCalibration.sAirFile = sFile;

            // Std
            sFile = this.txtGcCalibStd.Text.Trim();
            m_stCalibration.sGcFile = sFile;

            // 出力情報
            sFile = this.txtGcCalibStd.Text.Trim();

            // Output location is taken from the standard file path, mirroring the water variant.
            string sDir = clsCommonUtil.getDirectoryName(sFile);
            sDir = clsCommonUtil.chkPathEnd(sDir);

            m_stCalibration.sOutputDir = sDir;
            m_stCalibration.sOutputBaseFile = sFile;

            // FacilityInfo
            clsFacility cFacility = null;
            // As in the water variant, the ids are updated only when the facility lookup succeeds.
            if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(this.cmbFacility.SelectedItem.ToString(), clsImgAggrPrj.emFacilitySearch.Name, ref cFacility))
            {
                m_stCalibration.sFacilityId = cFacility.Id;
                m_stCalibration.sCol0Id = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(cFacility.Id, this.cmbColI0.SelectedItem.ToString());
                m_stCalibration.sCol1Id = CLS_SETUP.CLS_CONF_PRC.getCounterFileId(cFacility.Id, this.cmbColI1.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// キャリブレーション情報をコンフィグにセットする
        /// </summary>
        private void SetConfigAbs()
        {
            // Writes the Water or Gc calibration into CONFIG_INFO, then passes the selected
            // facility and column names to the main form. Other base types only do the main form
            // call.
            if (m_emBaseType.Equals(emAbsBaseType.AbsW))
            {
                SetConfigToConditionWater();
            }
            else if (m_emBaseType.Equals(emAbsBaseType.AbsGc))
            {
                SetConfigToConditionGc();
            }
            // Requires the facility and both column combos to have selections.
            this.FORM_MAIN.SetConfigToCommonToControl(this.cmbFacility.SelectedItem.ToString(), this.cmbColI0.SelectedItem.ToString(), this.cmbColI1.SelectedItem.ToString());
        }

        /// <summary>
        /// ウォータキャリブレーション情報をCONFIG_INFOにセットする
        /// </summary>
        private void SetConfigToConditionWater()
        {
            string sAir = "";
            string sCell = "";
            string sWater = "";
            // The calibration paths must be non-null for these Length checks; empty paths leave
            // the local values empty.
            if (m_stCalibration.sAirFile.Length > 0)
            {
                sAir = m_stCalibration.sAirFile;
            }

            if (m_stCalibration.sCellFile.Length > 0)
            {
                sCell = m_stCalibration.sCellFile;
            }

            if (m_stCalibration.sWaterFile.Length > 0)
            {
                sWater = m_stCalibration.sWaterFile;
            }

            // Air and Cell are replaced with new clsSubtractFile objects built from the path and
            // the fixed arguments -1.0 and 1.0. Nothing from the previous objects is carried over.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air = new clsImgAggrPrj.clsSubtractFile(sAir, -1.0d, 1.0d);
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell = new clsImgAggrPrj.clsSubtractFile(sCell, -1.0d, 1.0d);
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.AbsWWaterFile = sWater;
            // Facility and column ids are copied from m_stCalibration, so they are whatever
            // SetConditionToControlWater last resolved.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId = m_stCalibration.sFacilityId;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0 = m_stCalibration.sCol0Id;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1 = m_stCalibration.sCol1Id;

            this.FORM_MAIN.SetConfigToCommonToControl(this.cmbFacility.SelectedItem.ToString(), this.cmbColI0.SelectedItem.ToString(), this.cmbColI1.SelectedItem.ToString());
        }

        /// <summary>
        /// GcキャリブレーションをCONFIG_INFOにセットする
        /// </summary>
        private void SetConfigToConditionGc()
        {
            string sAir = "";
            string sGc = "";

            // Here the main form is updated before CONFIG_INFO, the reverse of the water variant.
            // Both end with the same values.
            this.FORM_MAIN.SetConfigToCommonToControl(this.cmbFacility.SelectedItem.ToString(), this.cmbColI0.SelectedItem.ToString(), this.cmbColI1.SelectedItem.ToString());

            if (m_stCalibration.sAirFile.Length > 0)
            {
                sAir = m_stCalibration.sAirFile;
            }

            if (m_stCalibration.sGcFile.Length > 0)
            {
                sGc = m_stCalibration.sGcFile;
            }

            // Only Air and the Gc file are written. Cell and AbsWWaterFile in CONFIG_INFO keep
            // their existing values.
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air = new clsImgAggrPrj.clsSubtractFile(sAir, -1.0d, 1.0d);
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.AbsGcGcFile = sGc;

            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId = m_stCalibration.sFacilityId;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0 = m_stCalibration.sCol0Id;
            CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1 = m_stCalibration.sCol1Id;
        }

        /// <summary>
        /// CounterFile情報をコントロールにセットする
        /// </summary>
        private void SetControlToCondition()
        {
            // FacilityId
            int iIndex = -1;
            clsFacility cFacility = null;
            // An empty facility id skips the facility step, leaving cFacility null for the
            // category data step further down.
            if (m_stCalibration.sFacilityId.Length>0)
            {
                m_stAbsAverage.sFacilityId = m_stCalibration.sFacilityId;

                // The id lookup only decides whether to search. The combo item is matched against
                // FORM_MAIN.FacilityName, not the name of the facility that was found.
                if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(m_stCalibration.sFacilityId, emFacilitySearch.Id, ref cFacility))
                {
                    for (int iCounter = 0; iCounter < this.cmbFacility.Items.Count; iCounter++)
                    {
                        if (this.FORM_MAIN.FacilityName.Equals(cmbFacility.Items[iCounter].ToString()))
                        {
                            iIndex = iCounter;
                            break;
                        }
                    }
                    // With no match this sets -1 and clears the selection. Changing SelectedIndex
                    // raises SelectedIndexChanged on the combo.
                    this.cmbFacility.SelectedIndex = iIndex;
                }
            }

            // Col0Id

            clsCounterFile cColIndex = null;
            iIndex = -1;
            if (m_stCalibration.sCol0Id.Length > 0)
            {
                cColIndex = null;
                // A successful lookup copies the column's id and name into m_stAbsAverage. A
                // failed one leaves cColIndex null, so no item matches below.
                if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(m_stCalibration.sCol0Id,
                    clsImgAggrPrj.emCounterFileSearch.Id, ref cColIndex))
                {
                    m_stAbsAverage.sCol0Id = cColIndex.Id;
                    m_stAbsAverage.sCol0Name = cColIndex.Name;
                }

                for (int iCounter = 0; iCounter < this.cmbColI0.Items.Count; iCounter++)
                {
                    // The loop reads cColIndex.Name only when the id lookup above has filled
                    // cColIndex.
                    if (cColIndex != null && cColIndex.Name.Equals(this.cmbColI0.Items[iCounter].ToString()))
                    {
                        iIndex = iCounter;
                        break;
                    }
                }
                // With no matching item the I0 combo is cleared to -1.
                this.cmbColI0.SelectedIndex = iIndex;
            }

            // Col1Id
            iIndex = -1;
            if (m_stCalibration.sCol1Id.Length > 0)
            {
                cColIndex = null;
                if (CLS_SETUP.CLS_CONF_PRC.getCounterFileInfo(m_stCalibration.sCol1Id,
                    clsImgAggrPrj.emCounterFileSearch.Id, ref cColIndex))
                {
                    m_stAbsAverage.sCol1Id = cColIndex.Id;
                    m_stAbsAverage.sCol1Name = cColIndex.Name;
                }

                for (int iCounter = 0; iCounter < this.cmbColI1.Items.Count; iCounter++)
                {
                    if (cColIndex != null && cColIndex.Name.Equals(this.cmbColI1.Items[iCounter].ToString()))
                    {
                        iIndex = iCounter;
                        break;
                    }
                }
                // Same rule for I1: no match clears the combo.
                this.cmbColI1.SelectedIndex = iIndex;
            }



            // Water
            if (m_emBaseType.Equals(emAbsBaseType.AbsW))
            {
                SetControlToConditionWater();
            }
            else if (m_emBaseType.Equals(emAbsBaseType.AbsGc))
            {
                SetControlToConditionGc();
            }

            // CounterFile
            m_stAbsAverage.arrCounterFile = new String[CounterFiles.Count];
            System.Array.Copy(this.CounterFiles.ToArray(), m_stAbsAverage.arrCounterFile, this.CounterFiles.Count);

            this.lblFileNum_SetText(this.lblCounterFileNum, this.CounterFiles.Count, false);

            this.SetCounterFileInTtp(m_emBaseType);

            // Noのセット
            this.dgvCategory_CounterFileSet();

            // カテゴリデータをセットする
            if (!m_cAbsData.CategoryData.CheckFacility())
            {
                m_cAbsData.CategoryData.SetFacility(cFacility);
            }
            m_cAbsData.CategoryData.SetCounterFileInfo(this.CounterFiles.ToArray(), this.FORM_MAIN.IsHdfData);

            // dgvCategoryのデータをセットする
            this.dgvCategory_SetAll(m_emBaseType, true);
            // Enableをセットする
            this.dgvCategory_SetEnable();
        }

        /// <summary>
        /// ウォータキャリブレーション側のコントロールに情報をセットする
        /// </summary>
        private void SetControlToConditionWater()
        {
            // Does nothing unless the base type is AbsW, so it is safe to call regardless of the
            // base type.
            if (!this.m_emBaseType.Equals(clsImgAggrPrj.emAbsBaseType.AbsW))
            {
                return;
            }

            // Requires CONFIG_INFO.Air and Cell to be non-null.
            this.txtWCalibAir.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.File;
            this.txtWCalibCell.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.File;
            this.txtWCalibWater.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.AbsWWaterFile;

            string sAverage = "";
            bool bEnable = false;
            clsCategoryDataInfo clsInfo = null;

            // Energyで取れたAirの情報がABSで取れていない。
            // アベレージの後にキャリブレーション情報を設定している。
            bEnable = this.CheckCategoryDataEnableRow(this.txtWCalibAir.Text,
                emFileCategory.Air, ref clsInfo, ref sAverage);
            if (clsInfo != null)
            {
                if (!m_cAbsData.CategoryData.GetCategoryDataInfo(clsInfo.Category).Equals(clsInfo))
                {
                    this.FORM_MAIN.SendCategoryDataToOtherControl(clsInfo, emTabMainIndex.AbsW);
                    m_cAbsData.CategoryData.SetCategoryDataInfo(emFileCategory.Air, clsInfo, 0);
                }
            }
            // Row indices follow the AbsW grid layout: 1 Air, 2 Cell, 3 Water. These are the same
            // rows SetAverageInfo reads numbers from.
            this.m_arrDgvRowEnable[1] = bEnable;

            bEnable = this.CheckCategoryDataEnableRow(this.txtWCalibCell.Text,
                emFileCategory.Cell, ref clsInfo, ref sAverage);
            if (clsInfo != null)
            {
                if (!m_cAbsData.CategoryData.GetCategoryDataInfo(clsInfo.Category).Equals(clsInfo))
                {
                    this.FORM_MAIN.SendCategoryDataToOtherControl(clsInfo, emTabMainIndex.AbsW);
                    m_cAbsData.CategoryData.SetCategoryDataInfo(emFileCategory.Cell, clsInfo, 0);
                }
            }
            this.m_arrDgvRowEnable[2] = bEnable;

            // For Water only the enabled state is kept. Its category info is neither compared nor
            // sent on.
            bEnable = this.CheckCategoryDataEnableRow(this.txtWCalibWater.Text,
                emFileCategory.Water, ref clsInfo, ref sAverage);

            this.m_arrDgvRowEnable[3] = bEnable;

        }

        /// <summary>
        /// Gc counterpart of SetControlToConditionWater. It fills the Air and standard text boxes
        /// from CONFIG_INFO and shares changed Air data with the other tabs. It then sets the
        /// enable flags for rows 1 (Air) and 2 (Gc), and does nothing unless the base type is
        /// AbsGc.
        /// </summary>
        private void SetControlToConditionGc()
        {
            if (!this.m_emBaseType.Equals(clsImgAggrPrj.emAbsBaseType.AbsGc))
            {
                return;
            }

            clsCategoryDataInfo clsInfo = null;

            this.txtGcCalibAir.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.File;
            this.txtGcCalibStd.Text = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.AbsGcGcFile;

            string sAverage = "";
            bool bEnable = false;
            bEnable = this.CheckCategoryDataEnableRow(this.txtGcCalibAir.Text,
                emFileCategory.Air, ref clsInfo, ref sAverage);
            if (clsInfo != null)
            {
                if (!m_cAbsData.CategoryData.GetCategoryDataInfo(clsInfo.Category).Equals(clsInfo))
                {
                    // The tab index passed is AbsGc, where the water variant passes AbsW.
                    this.FORM_MAIN.SendCategoryDataToOtherControl(clsInfo, emTabMainIndex.AbsGc);
                    m_cAbsData.CategoryData.SetCategoryDataInfo(emFileCategory.Air, clsInfo, 0);
                }
            }
            this.m_arrDgvRowEnable[1] = bEnable;

            bEnable = this.CheckCategoryDataEnableRow(this.txtGcCalibStd.Text,
                emFileCategory.Gc, ref clsInfo, ref sAverage);

            this.m_arrDgvRowEnable[2] = bEnable;
        }

        /// <summary>
        /// Configの情報を画面にセットする
        /// </summary>
        private void SetConditionToConfig()
        {
            // Copies CONFIG_INFO into m_stCalibration, the reverse direction of SetConfigAbs. The
            // ids are copied for every base type; the file paths only for AbsW or AbsGc.
            m_stCalibration.sFacilityId = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.FacilityId;
            m_stCalibration.sCol0Id = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col0;
            m_stCalibration.sCol1Id = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Col1;

            if (m_emBaseType.Equals(clsImgAggrPrj.emAbsBaseType.AbsW))
            {
                this.SetConditionToConfigWater();
            }
            else if (m_emBaseType.Equals(clsImgAggrPrj.emAbsBaseType.AbsGc))
            {
                this.SetConditionToConfigGc();
            }
        }

        private void SetConditionToConfigWater()
        {
            m_stCalibration.sAirFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.File;
            m_stCalibration.sCellFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Cell.File;
            m_stCalibration.sWaterFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.AbsWWaterFile;
            string sDir = "";

            // An empty water file yields an empty output directory instead of a directory derived
            // from an empty path.
            if (m_stCalibration.sWaterFile.Length > 0)
            {
                sDir = clsCommonUtil.getDirectoryName(m_stCalibration.sWaterFile);
                sDir = clsCommonUtil.chkPathEnd(sDir);
            }

            m_stCalibration.sOutputDir = sDir;
            // The base file is the full water file path, matching SetConditionToControlWater.
            m_stCalibration.sOutputBaseFile = m_stCalibration.sWaterFile;
        }

        private void SetConditionToConfigGc()
        {
            m_stCalibration.sAirFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.Air.File;
            m_stCalibration.sGcFile = CLS_SETUP.CLS_CONF_PRC.CONFIG_INFO.AbsGcGcFile;
            string sDir = "";

            // Same rule for Gc: no file, no output directory.
            if (m_stCalibration.sGcFile.Length > 0)
            {
                sDir = clsCommonUtil.getDirectoryName(m_stCalibration.sGcFile);
                sDir = clsCommonUtil.chkPathEnd(sDir);
            }

            m_stCalibration.sOutputDir = sDir;
            m_stCalibration.sOutputBaseFile = m_stCalibration.sGcFile;
        }

        /// <summary>
        /// コントロールからカウンターファイルをセットする
        /// </summary>
        /// <returns></returns>
        private string[] SetCounterFile()
        {
            // Turns the grid's No cells into a list of counter file paths, without duplicates and
            // in order of first appearance. For example, with CounterFiles [a, b, c] and rows
            // "02", "", "02", "01", the result is [b, a]. Blank, non-numeric, zero and
            // out-of-range numbers are skipped.
            string[] arrFile = null;
            string sNo = "";
            int iNo = -1;
            List<string> lstFile = new List<string>();
            lstFile.Clear();

            for (int iRow = 0; iRow < this.dgvCategory.Rows.Count; iRow++)
            {
                sNo = "";
                if (dgvCategory.Rows[iRow].Cells[3].Value != null)
                {
                    sNo = dgvCategory.Rows[iRow].Cells[3].Value.ToString();
                    sNo = sNo.Trim();
                }

                // TryParse rejects text like "x1". The Length test skips empty and whitespace-only
                // cells before parsing.
                if ((sNo.Length > 0) && (Int32.TryParse(sNo, out iNo)))
                {
                    // Converts the 1-based display number to a list index, so "01" selects
                    // CounterFiles[0].
                    iNo -= 1;
                    if ((iNo >= 0) && (iNo < CounterFiles.Count))
                    {
                        string sCounterFile = CounterFiles[iNo];
                        // IndexOf compares the path strings, so two rows with the same number add
                        // that file only once.
                        if (lstFile.IndexOf(sCounterFile) < 0)
                        {
                            lstFile.Add(sCounterFile);
                        }
                    }
                }
            }

            // An empty grid, or one with no valid numbers, gives an empty array rather than null.
            arrFile = new string[lstFile.Count];
            System.Array.Copy(lstFile.ToArray(), arrFile, lstFile.Count);

            return arrFile;
        }
        #endregion
        #region Get関連
        /// <summary>
        /// Gathers the NoFiles lists of the first m_iCategoryCount grid rows into one array.
        /// Duplicates between categories are kept, and each category's NoFiles must be non-null.
        /// </summary>
        private string[] GetNoCounterFileListCategoryAll()
        {
            List<string> lstNoCounterFile = new List<string>();
            for (int iRow = 0; iRow < m_iCategoryCount; iRow++)
            {
                clsCategoryDataInfo clsInfo
                    = GetCategoryDataToDgvRow(iRow, m_emBaseType);

                if (clsInfo.NoFiles.Length > 0)
                {
                    lstNoCounterFile.AddRange(clsInfo.NoFiles);
                }
            }

            return lstNoCounterFile.ToArray();
        }

        /// <summary>
        /// Averageの値を取得する。
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private double GetAverage(int iIndex)
        {
            // iIndex 0 selects the I0 column and 1 the I1 column. Any other value passes -1 to
            // GetCh. After a failed SetAverageInfo both stored indices are also -1.
            int iChIndex = -1;
            if (iIndex == 0)
            {
                iChIndex = m_stAbsAverage.iCol0Index;
            }
            else if (iIndex == 1)
            {
                iChIndex = m_stAbsAverage.iCol1Index;
            }

            // The value always comes from the Dark category's channel average, so DarkData and its
            // ChAve must be loaded first.
            return this.m_cAbsData.CategoryData.DarkData.ChAve.GetCh(iChIndex).dCh;
        }

        /// <summary>
        /// No欄の値からCounterFileを取得する。
        /// </summary>
        /// <param name="sNo"></param>
        /// <returns></returns>
        private string GetCounterFile(string sNo)
        {
            // Maps a No cell value back to a counter file path. For example, "03" gives
            // CounterFiles[2], while "", "00", a non-number or a number beyond the list gives an
            // empty string. SetAverageInfo passes that empty string on as the file to load.
            string sCounterFile = "";
            int iNo = -1;
            // Noのデータが正しい値だったらカウンターファイルを取得する。
            if (Int32.TryParse(sNo, out iNo))
            {
                iNo -= 1;
                if ((iNo >= 0) && (iNo < CounterFiles.Count))
                {
                    sCounterFile = CounterFiles[iNo];
                }
            }
            return sCounterFile;
        }
        #endregion
        #region AbsLogファイル

        /// <summary>
        /// AbsLog情報の作成-Averaging
        /// </summary>
        /// <param name="retArrLog"></param>
        private void SetAbsAveragingLog(ref List<string> retArrLog)
        {
            // 情報を初期化する
            retArrLog.Clear();

            // 各情報を出力させる
            string sLog = "";

            // The list is cleared first, so callers get only this log.
            // m_stAbsAverage.arrCounterFile must be non-null, which it is not after SetAverageInfo
            // returns false.
            retArrLog.Add(String.Format("Abs averaging."));

            retArrLog.Add(" - CounterFile:");
            for (int iCounter = 0; iCounter < m_stAbsAverage.arrCounterFile.Length; iCounter++)
            {
                retArrLog.Add(" -- " + m_stAbsAverage.arrCounterFile[iCounter]);
            }

            // The facility and I0/I1 ids are logged as stored, empty after a failed
            // SetAverageInfo.
            retArrLog.Add(" - FacislityID: " + m_stAbsAverage.sFacilityId);
            retArrLog.Add(" - I0ID: " + m_stAbsAverage.sCol0Id + " I1ID:" + m_stAbsAverage.sCol1Id);

            // Each category adds one line " - <id> <category> Image: <count>." and only when it
            // exists and has at least one file. Under AbsGc the Cell and Water lines are usually
            // absent for that reason.
            if (m_cAbsData.CategoryData.DarkData != null)
            {
                if (m_cAbsData.CategoryData.DarkData.Files.Length > 0)
                {
                    sLog = " - " + this.m_cAbsData.CategoryData.DarkData.GetIdAlphabetStr(true);
                    sLog += " " + this.m_cAbsData.CategoryData.DarkData.GetCategoryStr(false, false);
                    sLog += " Image: " + clsCommonUtil.getFileNumStr(this.m_cAbsData.CategoryData.DarkData.Files.Length) + ".";
                    retArrLog.Add(sLog);
                }
            }

            if (m_cAbsData.CategoryData.AirData != null)
            {
                if (m_cAbsData.CategoryData.AirData.Files.Length > 0)
                {
                    sLog = " - " + this.m_cAbsData.CategoryData.AirData.GetIdAlphabetStr(true);
                    sLog += " " + this.m_cAbsData.CategoryData.AirData.GetCategoryStr(false, false);
                    sLog += " Image: " + clsCommonUtil.getFileNumStr(this.m_cAbsData.CategoryData.AirData.Files.Length) + ".";
                    retArrLog.Add(sLog);
                }
            }

            if (m_cAbsData.CategoryData.CellData != null)
            {
                if (m_cAbsData.CategoryData.CellData.Files.Length > 0)
                {
                    sLog = " - " + this.m_cAbsData.CategoryData.CellData.GetIdAlphabetStr(true);
                    sLog += " " + this.m_cAbsData.CategoryData.CellData.GetCategoryStr(false, false);
                    sLog += " Image: " + clsCommonUtil.getFileNumStr(this.m_cAbsData.CategoryData.CellData.Files.Length) + ".";
                    retArrLog.Add(sLog);
                }
            }

            // Water and Gc are separate objects on m_cAbsData rather than members of CategoryData,
            // so they are checked there.
            if (m_cAbsData.CategoryWater != null)
            {
                if (m_cAbsData.CategoryWater.Files.Length > 0)
                {
                    sLog = " - " + this.m_cAbsData.CategoryWater.GetIdAlphabetStr(true);
                    sLog += " " + this.m_cAbsData.CategoryWater.GetCategoryStr(false, false);
                    sLog += " Image: " + clsCommonUtil.getFileNumStr(this.m_cAbsData.CategoryWater.Files.Length) + ".";
                    retArrLog.Add(sLog);
                }
            }

            if (m_cAbsData.CategoryGc != null)
            {
                if (m_cAbsData.CategoryGc.Files.Length > 0)
                {
                    sLog = " - " + this.m_cAbsData.CategoryGc.GetIdAlphabetStr(true);
                    sLog += " " + this.m_cAbsData.CategoryGc.GetCategoryStr(false, false);
                    sLog += " Image: " + clsCommonUtil.getFileNumStr(this.m_cAbsData.CategoryGc.Files.Length) + ".";
                    retArrLog.Add(sLog);
                }
            }
        }

        /// <summary>
        /// AbsLog情報の作成-Calibration
        /// </summary>
        /// <param name="retArrLog"></param>
        private void SetCalibrationLog(ref List<string> retArrLog)
        {
            // Builds the calibration log from m_stCalibration. The contents reflect whichever of
            // SetConditionToControl* or SetConditionToConfig last filled the struct.
            string sLog = "";
            // 情報を初期化する
            retArrLog.Clear();

            // ベース情報
            sLog = "Abs calibration.";
            retArrLog.Add(sLog);
            sLog = "BaseType: " + m_emBaseType.ToString();
            retArrLog.Add(sLog);

            // AbsW lists Air, Cell and Water files; AbsGc lists Air and Gc. Any other base type
            // gets only the header and output lines.
            switch (m_emBaseType)
            {
                case emAbsBaseType.AbsW:
                    sLog = " - AirFile: " + m_stCalibration.sAirFile;
                    retArrLog.Add(sLog);
                    sLog = " - CellFile: " + m_stCalibration.sCellFile;
                    retArrLog.Add(sLog);
                    sLog = " - WaterFile: " + m_stCalibration.sWaterFile;
                    retArrLog.Add(sLog);
                    break;
                case emAbsBaseType.AbsGc:
                    sLog = " - AirFile: " + m_stCalibration.sAirFile;
                    retArrLog.Add(sLog);
                    sLog = " - GcFile: " + m_stCalibration.sGcFile;
                    retArrLog.Add(sLog);

                    break;
                default:
                    break;
            }
            // The output lines are written for every base type and can be empty when no water or
            // Gc file was set.
            retArrLog.Add(" - OutputDir: " + m_stCalibration.sOutputDir);
            retArrLog.Add(" - BaseFile: " + m_stCalibration.sOutputBaseFile);
        }
        #endregion
        #region ☆Method

        /// <summary>
        /// Takes category data and a counter file list from outside and rebuilds this tab from
        /// them. When the data carries a facility, it selects that facility and refills both column
        /// combos. It then renumbers and refills the grid and reapplies the stored row enable
        /// flags.
        /// </summary>
        public void Set_TabAbs(clsCategoryDataAll cCatAll, string[] arrCounterFile)
        {
            m_cAbsData.CategoryData = cCatAll;
            // The list is built from the array, so later changes to the caller's array do not
            // reach CounterFiles. A null array throws.
            CounterFiles = new List<string>(arrCounterFile);

            if (m_cAbsData.CategoryData.Facility != null)
            {
                int iIndex = -1;
                for (int iCounter = 0; iCounter < cmbFacility.Items.Count; iCounter++)
                {
                    // A facility name that matches no combo item leaves iIndex at -1, which clears
                    // the facility selection below.
                    if (m_cAbsData.CategoryData.Facility.Name.Equals(this.cmbFacility.Items[iCounter].ToString()))
                    {
                        iIndex = iCounter;
                        break;
                    }
                }

                // イベントハンドラのデリゲートを外す。
                cmbColI0.SelectedIndexChanged -= new EventHandler(cmbCol_SelectedIndexChanged);
                // cmbCol_SelectedIndexChanged is detached so that the index resets and refills
                // below do not run it. Both are reattached after the block, so the two statements
                // must stay paired.
                cmbColI1.SelectedIndexChanged -= new EventHandler(cmbCol_SelectedIndexChanged);

                // Assigning only on a change avoids raising SelectedIndexChanged for the facility
                // combo when nothing changed.
                if (cmbFacility.SelectedIndex != iIndex)
                {
                    this.cmbFacility.SelectedIndex = iIndex;
                }

                // Both column combos are cleared before their items are rebuilt for the selected
                // facility.
                this.cmbColI0.SelectedIndex = -1;
                this.cmbColI1.SelectedIndex = -1;

                if (this.cmbFacility.SelectedIndex != -1)
                {
                    string sItem = this.cmbFacility.SelectedItem.ToString();
                    CLS_SETUP.cmbCol_SetItem(this.cmbColI0, sItem, true);
                    CLS_SETUP.cmbCol_SetItem(this.cmbColI1, sItem, true);

                    // The first item is selected by default, then replaced by the main form's
                    // column names when those are non-empty. The items must be filled first, or
                    // index 0 would be out of range.
                    this.cmbColI0.SelectedIndex = 0;
                    this.cmbColI1.SelectedIndex = 0;

                    if (this.FORM_MAIN.Col0Name.Length>0)
                    {
                        cmbColI0.SelectedItem = this.FORM_MAIN.Col0Name;
                    }

                    if (this.FORM_MAIN.Col1Name.Length > 0)
                    {
                        cmbColI1.SelectedItem = this.FORM_MAIN.Col1Name;
                    }
                }
                // イベントハンドラを戻す。
                cmbColI0.SelectedIndexChanged += new EventHandler(cmbCol_SelectedIndexChanged);
                cmbColI1.SelectedIndexChanged += new EventHandler(cmbCol_SelectedIndexChanged);
            }

            // Noのセット
            this.dgvCategory_CounterFileSet();

            // dgvCategoryのデータをセットする
            this.dgvCategory_SetAll(m_emBaseType, false);

            // Reapplies every stored flag, including flags set earlier in
            // SetControlToCounterFileData or SetControlToConditionWater/Gc.
            for (int iRow = 0; iRow < this.m_arrDgvRowEnable.Length; iRow++)
            {
                this.dgvCategory_SetEnable(iRow, this.m_arrDgvRowEnable[iRow]);
            }

            // The count label is refreshed last from the new CounterFiles list.
            this.lblFileNum_SetText(this.lblCounterFileNum, this.CounterFiles.Count, false);
        }
        #endregion
    }
}
