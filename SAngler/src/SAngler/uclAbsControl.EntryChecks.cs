using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SAngler
{
    public partial class uclAbsControl : UserControl
    {
        #region "define Method"
        #region "other control Method"
        /// <summary>
        /// 外部コントロールから読み込んだCounterファイル情報を受け取る。
        /// </summary>
        /// <param name="retCounterFile">読み込んだCounterファイル情報</param>
        public void RecieveCounterFileToOtherControl(List<string> retCounterFile)
        {
            // Every row flag is first reset to enabled, so the loop at the end decides each row
            // afresh against the new counter list rather than keeping an earlier disabled state.
            for (int i = 0; i < m_arrDgvRowEnable.Length; i++)
            {
                m_arrDgvRowEnable[i] = true;
            }
            // The reference is stored as given; later number lookups index into it with 1-based
            // numbers ("01" is CounterFiles[0]).
            CounterFiles = retCounterFile;
            // Category data gets the new counter info only when a facility is selected and found
            // by name; with no selection, the label and grid below are still refreshed from
            // whatever the category data already holds.
            if (cmbFacility.SelectedIndex >= 0)
            {
                clsFacility cSel = null;
                if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(cmbFacility.SelectedItem.ToString(),
                    emFacilitySearch.name, ref cSel))
                {
                    // SetFacility runs only when CheckFacility returns false, so an existing
                    // facility setting is kept; the counter files are passed in either way once
                    // the facility lookup succeeded.
                    if (!m_cAbsData.CategoryData.CheckFacility())
                    {
                        //クリアー処理
                        m_cAbsData.CategoryData.SetFacility(cSel);
                    }
                    // FORM_MAIN.IsHdfData is passed along so the counter info is read in the same
                    // data mode the rest of the control uses.
                    m_cAbsData.CategoryData.SetCounterFileInfo(CounterFiles.ToArray(), FORM_MAIN.IsHdfData);
                }
            }
            lblFileNum_SetText(lblCounterFileNum, CounterFiles.Count);

            // The grid is refreshed only after the category data holds the new counter info, so
            // the rows show the updated values.
            dgvCategory_CounterFileSet();
            dgvCategory_SetAll(m_emBaseType);
            SetControlToCounterFileData();
            //ファイルカテゴリ情報、背景色を灰色の対応
            for (int i = 0; i < m_arrDgvRowEnable.Length; i++)
            {

                string sErr = "";
                // Each row is resolved to its category object for the current base type, and the
                // file name checked is the already loaded dat file for that category.
                clsCategoryDataInfo cCategory = GetCategoryDataToDgvRow(i, m_emBaseType);
                bool bEnable = true;

                string fileName = "";

                // Only Air, Cell, Water and Gc have a loaded-file field here (Gc uses StdFile);
                // Dark and every other category keep fileName as an empty string when passed to
                // the check.
                switch (cCategory.Category)
                {
                    case emFileCategory.Air:
                        if (m_cAbsData.AirFile != null) { fileName = m_cAbsData.AirFile.FileName; }
                        break;
                    case emFileCategory.Cell:
                        if (m_cAbsData.CellFile != null) { fileName = m_cAbsData.CellFile.FileName; }
                        break;
                    case emFileCategory.Water:
                        if (m_cAbsData.WaterFile != null) { fileName = m_cAbsData.WaterFile.FileName; }
                        break;
                    case emFileCategory.Gc:
                        if (m_cAbsData.StdFile != null) { fileName = m_cAbsData.StdFile.FileName; }
                        break;
                    default:
                        break;
                }

                // cCategory goes in by ref, so the check may replace the local object; only the
                // returned bool is used for the row.
                bEnable = CheckCategoryDataEnableRow(fileName, cCategory.Category, ref cCategory, ref sErr);
                m_arrDgvRowEnable[i] = bEnable;
                // The array is written first and the grid is then set from it, so the stored flags
                // and the grid colouring stay the same.
                dgvCategory_SetEnable(i, m_arrDgvRowEnable[i]);
            }
        }

        /// <summary>
        /// 外部コントロールから画像ファイル
        /// </summary>
        /// <param name="retCatAll"></param>
        public void RecieveCategoryDataToOtherControl(clsCategoryDataAll retCatAll)
        {
            // The tab index compared is 7, or 8 when the base type is Gc; when the main form's
            // selected tab equals it, rows are rewritten with bSel false.
            const int CAT_INDEX = 7;
            int iIndex = CAT_INDEX;
            if (m_emBaseType.Equals(emAbsBaseType.Gc)) { iIndex++; }
            bool bSel = true;
            //タブが該当の場合は、行を選択しない。
            if (FORM_MAIN.SelectTabIndex.Equals(iIndex)) { bSel = false; }

            // The received object replaces the category data reference itself, so later reads of
            // m_cAbsData.CategoryData see retCatAll.
            m_cAbsData.CategoryData = retCatAll;
            dgvCategory_SetAll(m_emBaseType, bSel);

            // The flags are not recomputed here; the stored values are reapplied after
            // dgvCategory_SetAll rewrites the rows, so the grid reflects m_arrDgvRowEnable again.
            for (int i = 0; i < m_arrDgvRowEnable.Length; i++)
            {
                dgvCategory_SetEnable(i, m_arrDgvRowEnable[i]);
            }
        }

        /// <summary>
        /// 外部コントロールから施設情報を受け取る。
        /// </summary>
        /// <param name="cFacility">施設情報</param>
        public void RecieveFacilityToOtherControl(clsFacility cFacility)
        {
            // A null facility leaves the facility and column combos exactly as they were.
            if (cFacility != null)
            {
                int iSel = -1;
                // The search compares item text exactly and stops at the first match; when no item
                // matches, iSel stays -1 and the selection is cleared.
                for (int i = 0; i < cmbFacility.Items.Count; i++)
                {
                    if (cFacility.Name.Equals(cmbFacility.Items[i].ToString()))
                    {
                        iSel = i;
                        break;
                    }
                }

                // SelectedIndex is only assigned when it differs from the current value.
                if (cmbFacility.SelectedIndex != iSel)
                {
                    cmbFacility.SelectedIndex = iSel;
                }
                // Both column combos are cleared first, so they stay empty when the facility name
                // did not match any item.
                cmbColI0.SelectedIndex = -1;
                cmbColI1.SelectedIndex = -1;

                // For a matched facility, both column lists are refilled for that facility name
                // and the first entry of each is selected.
                if (cmbFacility.SelectedIndex != -1)
                {
                    string sName = cmbFacility.SelectedItem.ToString();
                    CLS_SETUP.cmbCol_SetItem(cmbColI0, sName, true);
                    CLS_SETUP.cmbCol_SetItem(cmbColI1, sName, true);
                    cmbColI0.SelectedIndex = 0;
                    cmbColI1.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 外部コントロール受け取ったColを
        /// </summary>
        /// <param name="iColFlg"></param>
        public void RecieveColToOtherControl(int iColFlg, string sColName)
        {
            ComboBox cmb = null;
            // iColFlg 0 targets the I0 column combo and 1 targets the I1 combo.
            switch (iColFlg)
            {
                case 0:
                    cmb = cmbColI0;
                    break;
                case 1:
                    cmb = cmbColI1;
                    break;
                default:
                    break;
            }
            // The name must equal an item's text exactly (ordinal, case-sensitive); no match sets
            // -1 and clears the selection.
            int iSel = -1;
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                if (sColName.Equals(cmb.Items[i].ToString()))
                {
                    iSel = i;
                    break;
                }
            }
            cmb.SelectedIndex = iSel;
            cmb = null;
        }

        /// <summary>
        /// カテゴリファイル情報を受け取り、画面に反映する。
        /// </summary>
        /// <param name="sFile">ファイル情報</param>
        public void RecieveCategoryFileToOtherControl(string sFile, emFileCategory emCategory)
        {

            // iIndex is the grid row to update and stays -1 for Zero, Dark, None, and for Cell,
            // Water or Gc when they do not belong to the current base type, so no row flag changes
            // in those cases.
            int iIndex = -1;

            switch (emCategory)
            {
                case emFileCategory.Zero:
                    break;
                case emFileCategory.Dark:
                    break;
                case emFileCategory.Air:
                    // Air is row 1 in both modes, so its path is written to both the Gc and the
                    // Water calibration boxes regardless of base type.
                    txtGcCalibAir.Text = sFile;
                    txtWCalibAir.Text = sFile;
                    iIndex = 1;
                    break;
                case emFileCategory.Cell:
                    // Example: base Water with Cell and path "a.dat" sets txtWCalibCell and row 2;
                    // the same call in Gc mode changes no text box and no row.
                    if (m_emBaseType.Equals(emAbsBaseType.Water))
                    {
                        txtWCalibCell.Text = sFile;
                        iIndex = 2;
                    }
                    break;
                case emFileCategory.Water:
                    if (m_emBaseType.Equals(emAbsBaseType.Water))
                    {
                        txtWCalibWater.Text = sFile;
                        iIndex = 3;
                    }
                    break;
                case emFileCategory.Gc:
                    if (m_emBaseType.Equals(emAbsBaseType.Gc))
                    {
                        txtGcCalibStd.Text = sFile;
                        iIndex = 2;
                    }
                    break;
                case emFileCategory.None:
                    break;
                default:
                    break;
            }
            // SetCategoryFile runs for every category, including those that map to no row, after
            // the text boxes are filled.
            SetCategoryFile(sFile, emCategory);

            //ファイルカテゴリ情報、背景色を灰色の対応
            if (iIndex >= 0 && iIndex < m_arrDgvRowEnable.Length)
            {

                string sErr = "";
                clsCategoryDataInfo cCategory = null;
                bool bEnable = true;

                // An empty path leaves the row enabled without calling the check; a non-empty path
                // is checked with cCategory starting as null.
                if (sFile.Length > 0)
                {
                    bEnable = CheckCategoryDataEnableRow(sFile, emCategory, ref cCategory, ref sErr);
                }
                m_arrDgvRowEnable[iIndex] = bEnable;

                dgvCategory_SetEnable(iIndex, m_arrDgvRowEnable[iIndex]);
            }
        }

        /// <summary>
        /// 背景色を灰色の対応にするため、変数設定
        /// </summary>
        /// <param name="emCat">カテゴリ</param>
        /// <param name="bEnable">判定フラグ</param>
        public void RecieveDgvRowEnable(emFileCategory emCat, bool bEnable)
        {
            // Uses the same row mapping as GetFileCategoryToDgvRow, and here Dark maps to row 0; a
            // category that does not fit the base type gives -1 and the call is ignored.
            int iIndex = -1;
            switch (emCat)
            {
                case emFileCategory.Dark:
                    iIndex = 0;
                    break;
                case emFileCategory.Air:
                    iIndex = 1;
                    break;
                case emFileCategory.Cell:
                    if (m_emBaseType.Equals(emAbsBaseType.Water)) { iIndex = 2; }
                    break;
                case emFileCategory.Water:
                    if (m_emBaseType.Equals(emAbsBaseType.Water)) { iIndex = 3; }
                    break;
                case emFileCategory.Gc:
                    if (m_emBaseType.Equals(emAbsBaseType.Gc)) { iIndex = 2; }
                    break;
                default:
                    break;
            }

            //ファイルカテゴリ情報、背景色を灰色の対応
            if (iIndex >= 0 && iIndex < m_arrDgvRowEnable.Length)
            {
                m_arrDgvRowEnable[iIndex] = bEnable;
                dgvCategory_SetEnable(iIndex, m_arrDgvRowEnable[iIndex]);
            }
        }
        #endregion

        #region "other medhod"
        /// <summary>
        /// カテゴリデータファイルを行指定で
        /// </summary>
        /// <param name="iIndex"></param>
        private emFileCategory GetFileCategoryToDgvRow(int iIndex, emAbsBaseType emBase)
        {
            // Anything not matched returns None: rows beyond 3, row 3 in Gc mode, and row 2 for a
            // base type other than Water or Gc.
            emFileCategory emCat = emFileCategory.None;
            //施設設定を無視して、とりあえず、行指定で取る
            switch (iIndex)
            {
                case 0: // Dark
                    emCat = emFileCategory.Dark;
                    break;
                case 1: // Gc-Air or Water-Air
                    emCat = emFileCategory.Air;
                    break;
                case 2: // Gc-Cell(STD) or Water-Std
                    // Row 2 depends on the base type: Water mode gives Cell, Gc mode gives Gc.
                    switch (emBase)
                    {
                        case emAbsBaseType.Water:
                            emCat = emFileCategory.Cell;
                            break;
                        case emAbsBaseType.Gc:
                            emCat = emFileCategory.Gc;
                            break;
                        default:
                            break;
                    }
                    break;
                case 3: // Gc or Water-water
                    if (emBase.Equals(emAbsBaseType.Water))
                    {
                        emCat = emFileCategory.Water;
                    }
                    break;
                default:
                    break;
            }
            return emCat;
        }

        /// <summary>
        /// カテゴリデータ情報を行指定で返す。
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private clsCategoryDataInfo GetCategoryDataToDgvRow(int iIndex, emAbsBaseType emBase)
        {
            // Water and Gc rows come from their own fields on m_cAbsData, while Dark, Air, Cell
            // and None are looked up through CategoryData.GetCategoryDataInfo.
            emFileCategory emCat = emFileCategory.None;
            emCat = GetFileCategoryToDgvRow(iIndex, emBase);
            clsCategoryDataInfo cCategory = null;
            switch (emCat)
            {
                case emFileCategory.Water:
                    cCategory = m_cAbsData.CategoryWater;
                    break;
                case emFileCategory.Gc:
                    cCategory = m_cAbsData.CategoryGc;
                    break;
                default:
                    cCategory = m_cAbsData.CategoryData.GetCategoryDataInfo(emCat);
                    break;
            }
            return cCategory;
        }

        /// <summary>
        /// CounterNoに紐づくCounterファイルを取得できるよう情報取得及び判定
        /// </summary>
        /// <param name="retNo">CounterFile設定する番号</param>
        /// <param name="retFile">Counterファイル</param>
        /// <returns></returns>
        private bool GetCounterFileInfoToArray(ref string retNo, ref string retFile)
        {
            // Fills in whichever of number or path is missing; both arguments must be non-null
            // because their Length is read. When both are already given they are returned
            // unchanged with true, without comparing them.
            bool bRet = false;

            // Example: retNo "2", retFile "" and three counter files gives CounterFiles[1]; a
            // non-numeric number, 0 or a value above Count leaves the path empty, so the method
            // returns false.
            if (retFile.Length == 0
                && retNo.Length > 0)
            {
                int iSel = -1;
                if (int.TryParse(retNo, out iSel)
                    && iSel > 0
                    && iSel <= CounterFiles.Count)
                {
                    retFile = CounterFiles[iSel - 1];
                }
            }

            // This branch only runs when the path was given and the number was not, so a path
            // found by the first branch is never turned back into a number.
            if (retFile.Length > 0
                && retNo.Length == 0)
            {
                // IndexOf finds the first exact match; a path not in the list leaves retNo empty
                // and the method returns false.
                int iSelIndex = Array.IndexOf(CounterFiles.ToArray(), retFile);
                if (iSelIndex >= 0)
                {
                    // The number is 1-based and padded to two digits: index 2 becomes "03", index
                    // 11 becomes "12".
                    retNo = string.Format("{0:00}", (iSelIndex + 1));
                }
            }

            if (retFile.Length > 0 && retNo.Length > 0)
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Counterファイルを、CounterNo、CounterFile設定
        /// </summary>
        /// <param name="cCategory">Category情報</param>
        /// <returns></returns>
        private clsCategoryDataInfo EntryCounterFile(clsCategoryDataInfo cCategory)
        {
            // The caller's object is never modified; all changes go to the clone that is returned.
            clsCategoryDataInfo cClone;
            cClone = cCategory.Clone();

            string sNo = "";
            string sFile = "";
            // Null number or path become empty strings so GetCounterFileInfoToArray can read their
            // Length.
            if (cCategory.CounterNo != null) { sNo = cCategory.CounterNo; }
            if (cCategory.CounterFile != null) { sFile = cCategory.CounterFile; }

            if (GetCounterFileInfoToArray(ref sNo, ref sFile))
            {
                // The clone is updated only when the lookup succeeded and the result differs; a
                // null original value compares unequal, so a filled-in value is written.
                if (!sNo.Equals(cCategory.CounterNo) || !sFile.Equals(cCategory.CounterFile))
                {
                    cClone.CounterNo = sNo;
                    cClone.CounterFile = sFile;
                }
            }
            return cClone;
        }

        /// <summary>
        /// Image fileを設定するfmの呼び出し
        /// </summary>
        /// <param name="retChange">Image File情報が更新されたか</param>
        /// <param name="retCat">カテゴリー情報</param>
        /// <returns></returns>
        private bool EntryImageFile(ref bool retChange, ref clsCategoryDataInfo retCat)
        {
            bool bRet = false;
            // retChange starts false and becomes true only when a dialog returns OK, so a cancel
            // leaves retCat unchanged.
            retChange = false;
            List<string> lstFiles = new List<string>();

            string sFilePath = "";
            // With no existing entries, the choice of dialog follows FORM_MAIN.IsHdfData.
            bool bEigerFile = FORM_MAIN.IsHdfData;
            if (retCat.Files != null
                && retCat.Files.Length > 0 && retCat.Files[0].Length > 0)
            {
                //retCat.filesを紐解いて、色々行う

                //エラーが発生しない場合
                try
                {
                    // When the first stored entry yields a directory, the entries are treated as
                    // plain file paths and the plain dialog is used, whatever the global mode.
                    sFilePath = clsCommonUtil.getDirectoryName(retCat.Files[0]);
                    bEigerFile = false;
                }
                catch (Exception)
                {
                    //エラーが発生する
                    string[] arrTmp = retCat.Files[0].Split('\t');
                    if (arrTmp.Length > 0)
                    {
                        try
                        {
                            sFilePath = clsCommonUtil.getDirectoryName(arrTmp[0]);
                            bEigerFile = true;
                        }
                        catch (Exception)
                        {
                            sFilePath = "";
                            bEigerFile = false;
                        }
                    }
                }
            }

            if (bEigerFile)
            {
                string[] arrFiles = null;
                // The Eiger dialog returns an array, which is copied into lstFiles only on OK so
                // the later SetFile sees one list type in both paths.
                bRet = EntryEigerCategoryFile(retCat.Category, sFilePath, retCat.Files, true, ref arrFiles);
                if (bRet)
                {
                    lstFiles.AddRange(arrFiles);
                }
            }
            else
            {
                bRet = EntryCategoryFile(retCat.Category, sFilePath, retCat.Files, true, ref lstFiles);
            }

            if (bRet)
            {
                // The category's whole file list is replaced by the dialog result, not merged with
                // the old one.
                retCat.SetFile(lstFiles.ToArray());
                retChange = true;
            }

            return bRet;
        }

        private bool EntryCategoryFile(emFileCategory emCat, string sPath, string[] arrFiles, bool bPathChange, ref List<string> retFiles)
        {
            bool bRet = false;
            // The caller's list is emptied, then replaced by a new list of the existing files so
            // the dialog opens with the current entries; with no files it stays empty.
            retFiles.Clear();
            if (arrFiles != null && arrFiles.Length > 0)
            {
                retFiles = new List<string>(arrFiles);
            }
            // The only filter offered is the detector's image extension.
            string[] arrFilter = new string[] { m_stCalibrationDetector.sImgExtension };
            fmFileList fmFL = new fmFileList(CLS_LOG, emDatType.Abs, FORM_MAIN.COLOR_BACKGROUND, sPath, arrFilter, m_bDebug, bPathChange);
            string sCat = emCat.ToString();
            // The title is the category name plus the fixed text, for example "Air image file
            // select".
            string sText = sCat + " image file select";
            fmFL.Text = sText;
            fmFL.SetInitOther(retFiles);
            DialogResult dgResult = fmFL.ShowDialog(this);
            if (dgResult == DialogResult.OK)
            {
                // On OK the result is copied into a new list, so later changes to the dialog's
                // ListEntry do not affect the caller.
                retFiles = new List<string>(fmFL.ListEntry);
                bRet = true;
            }
            // The dialog is disposed on every path, after its result has been copied.
            fmFL.Dispose();
            fmFL = null;

            return bRet;
        }

        private bool EntryEigerCategoryFile(emFileCategory emCat, string sPath, string[] arrItems, bool bPathChange, ref string[] retItems)
        {
            bool bRet = false;
            // retItems stays null unless the dialog returns OK.
            retItems = null;
            string[] arrFilter = new string[] { m_stCalibrationDetector.sImgExtension };
            fmEigerList fmEL = new fmEigerList(CLS_LOG, CLS_SETUP.CLS_CONF_PRC, FORM_MAIN.Python,
                                FORM_MAIN.COLOR_BACKGROUND, arrFilter, 2, arrItems, sPath,
                                FORM_MAIN.EigerMasterFilter, bPathChange, null, m_bDebug);
            DialogResult dgResult = fmEL.ShowDialog(this);
            if (dgResult.Equals(DialogResult.OK))
            {
                //エントリーしたファイルを対応する形式に変換する。
                retItems = FORM_MAIN.ConvStringToEigerEntryFile(sPath, fmEL.EntryItem);
                bRet = true;
            }
            fmEL.Dispose();
            fmEL = null;
            return bRet;
        }

        /// <summary>
        /// Counter Noの番号が1陛下の数、および、CounterFilesのListを超えている場合は、エラー。
        /// </summary>
        /// <param name="sNo">Counter No</param>
        /// <returns></returns>
        private bool CheckCounterFileNo(string sNo)
        {
            // Accepts only whole numbers from 1 to CounterFiles.Count: with three files "03"
            // passes, while "0", "04" and text fail.
            bool bRet = false;

            int iNo = 0;
            if (int.TryParse(sNo, out iNo)
                && iNo > 0 && CounterFiles.Count >= iNo)
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Detectorを登録したかを判定
        /// </summary>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckAddCategoryFile(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            // Only the detector's image extension is checked; an empty extension gives the
            // detector error.
            if (m_stCalibrationDetector.sImgExtension.Length == 0)
            {
                bRet = false;
                retErr += "- Please entry the detector setting.\r\n";
            }
            return bRet;
        }

        /// <summary>
        /// CounterFileを解析して、Image fileに対応するCountFileであるかチェックする
        /// </summary>
        /// <param name="sCounterFile"></param>
        /// <param name="arrFile"></param>
        /// <param name="retNoFile">要は、過去にAccumulateする際に変更したCounterFle等</param>
        /// <returns></returns>
        private bool CheckImageFileCounterData(string sCounterFile, string[] arrFile, ref string[] retNoFile)
        {
            // Unlike CheckCategoryInfo, this loads the counter file fresh using the facility
            // selected in cmbFacility, then tests every image file against it.
            bool bRet = false;
            List<string> lstNoFile = new List<string>();
            // When no facility is set in the category data, or the facility lookup or load fails,
            // the method returns false with an empty retNoFile.
            if (m_cAbsData.CategoryData.CheckFacility())
            {
                clsCounterFileInfo cCounter = new clsCounterFileInfo();
                cCounter.FileName = sCounterFile;
                clsFacility cFacility = null;
                string sFacility = cmbFacility.SelectedItem.ToString();
                if (CLS_SETUP.CLS_CONF_PRC.getFacilityInfo(sFacility,
                            emFacilitySearch.name, ref cFacility) &&
                    cCounter.LoadFile(cFacility, FORM_MAIN.IsHdfData))
                {
                    bRet = true;
                    // Every missing image is collected rather than stopping at the first, so
                    // retNoFile lists all of them; an empty arrFile with a loaded counter file
                    // returns true.
                    for (int i = 0; i < arrFile.Length; i++)
                    {
                        if (!cCounter.IsCounterInfo(arrFile[i], FORM_MAIN.IsHdfData))
                        {
                            lstNoFile.Add(arrFile[i]);
                            bRet = false;
                        }
                    }
                }
            }
            retNoFile = lstNoFile.ToArray();

            return bRet;
        }

        /// <summary>
        /// カテゴリー情報とカウンターファイルをチェックする。
        /// </summary>
        /// <param name="emCat">ファイルカテゴリ</param>
        /// <param name="sCounterNo">カウンターファイルの番号</param>
        /// <param name="retErr">エラー情報</param>
        /// <returns></returns>
        private bool CheckCategoryInfo(emFileCategory emCat, string sCounterNo, ref string retErr)
        {
            bool bRet = true;
            retErr = "";
            int iSel = 0;
            string sCounterFile = "";
            string sCategory = m_cAbsData.CategoryData.GetCategoryStr(emCat, false, true);
            clsCategoryDataInfo cCat = m_cAbsData.CategoryData.GetCategoryDataInfo(emCat);
            clsCounterFileInfo cCounter = null;

            // A category that already has channel averages (ChCount above 0) skips all counter
            // checks and passes.
            bool bCal = false;
            if (cCat.ChAve != null && cCat.ChAve.ChCount > 0)
            {
                bCal = true;
            }

            if (!bCal)
            {
                // An empty counter number is an error for every category except Cell.
                if (sCounterNo.Length == 0)
                {
                    if (!cCat.Category.Equals(emFileCategory.Cell))
                    {
                        bRet = false;
                        retErr += string.Format("- Please select the Counter No.[{0}].\r\n", sCategory);
                    }
                }
                else
                {
                    //'01','02'等の番号が存在しているか
                    if (CheckCounterFileNo(sCounterNo))
                    {
                        // Checks run in order: valid number, existing counter path, image files
                        // entered, then counter info matching the first image; each failure stops
                        // the later checks.
                        sCounterFile = GetCounterFile(sCounterNo);
                        //CounterFileが存在するファイルパスか
                        iSel = clsCommonUtil.CheckFileDirEntry(sCounterFile, true);
                        // A non-zero result is tested against each error code separately, so both
                        // messages can be added for one file.
                        if (iSel != 0)
                        {
                            bRet = false;
                            if (clsCommonUtil.GetFileDirError(iSel, emFileDirErrCode.NotExist))
                            {
                                retErr += string.Format("- Please entry the Counter file.[{0}].\r\n", sCategory);
                            }
                            if (clsCommonUtil.GetFileDirError(iSel, emFileDirErrCode.NotFileOrPath))
                            {
                                retErr += string.Format("- The select Counter file is invalid.[{0}].\r\n", sCategory);
                            }
                        }
                        else
                        {
                            if (cCat.FileCount == 0)
                            {
                                bRet = false;
                                //処理するには画像のエントリーを行う必要があります。\r
                                retErr += string.Format("- Please entry the Image file.[{0}].\r\n", sCategory);
                            }
                            else
                            {
                                //ファイルからImageFileのCounter情報が存在するか解析しているか
                                bool bChk = true;
                                // This uses counter info already parsed into the category data,
                                // looked up by path; the file is not loaded here, so a file that
                                // was never parsed fails as invalid.
                                cCounter = m_cAbsData.CategoryData.GetCounterFileInfo(sCounterFile,
                                                                emCounterFileSearch.FilePath);
                                if (cCounter == null)
                                {
                                    //解析していない
                                    bChk = false;
                                }
                                else
                                {
                                    // Only the first image file is checked; outside HDF mode it is
                                    // reduced to its file name before the lookup, while in HDF
                                    // mode the stored entry is passed as is.
                                    string sImgFile = cCat.Files[0];
                                    if (!FORM_MAIN.IsHdfData)
                                    {
                                        sImgFile = clsCommonUtil.getFileName(sImgFile);
                                    }
                                    bChk = cCounter.IsCounterInfo(sImgFile, FORM_MAIN.IsHdfData);
                                }
                                if (!bChk)
                                {
                                    bRet = false;
                                    retErr += string.Format("- The select Counter file is invalid.[{0}].\r\n", sCategory);
                                }
                            }
                        }
                    }
                    else
                    {
                        bRet = false;
                        retErr += string.Format("The select Counter file is invalid.[{0}].\r\n", sCategory);
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Load Dt fileした際のチェック
        /// </summary>
        /// <param name="emCat">エントリー先のカテゴリー</param>
        /// <param name="sDatFile">Datファイルのファイルパス</param>
        /// <param name="retErr">エラー情報</param>
        /// <returns></returns>
        private bool CheckDatFileEntry(emFileCategory emCat, string sDatFile, ref string retErr)
        {
            bool bRet = true;
            int iSel = 0;
            retErr = "";
            string sCat = "";
            // Water and Gc get fixed labels, since they are held outside CategoryData; other
            // categories use its label text.
            if (emCat.Equals(emFileCategory.Water))
            {
                sCat = "Water";
            }
            else if (emCat.Equals(emFileCategory.Gc))
            {
                sCat = "Gc";
            }
            else
            {
                sCat = m_cAbsData.CategoryData.GetCategoryStr(emCat, false, true);
            }

            //カテゴリファイルがきちんとファイルが存在しているか
            iSel = clsCommonUtil.CheckFileDirEntry(sDatFile, true);
            if (iSel != 0)
            {
                if (clsCommonUtil.GetFileDirError(iSel, emFileDirErrCode.NotExist))
                {
                    bRet = false;
                    retErr += string.Format("- Please entry the [{0} file].\r\n", sCat);
                }
                if (clsCommonUtil.GetFileDirError(iSel, emFileDirErrCode.NotFileOrPath))
                {
                    bRet = false;
                    retErr += string.Format("- Input the [{0} file] is invalid.\r\n", sCat);
                }
            }
            else if (!clsCommonUtil.checkFileExtension(sDatFile, ".dat"))
            {
                bRet = false;
                retErr += string.Format("- Input the [{0} file] extension is different.\r\n", sCat);
            }
            else
            {
                //DatFileの情報を読み込む
                clsDatFile cDatFile = new clsDatFile();

                // On a successful load this check also writes the category: image files, FileLoad,
                // the counter path from the dat file and its channel averages.
                if (cDatFile.LoadDatFile(sDatFile))
                {
                    clsCategoryDataInfo cCat = null;
                    if (emCat.Equals(emFileCategory.Gc))
                    {
                        cCat = m_cAbsData.CategoryGc;
                    }
                    else if (emCat.Equals(emFileCategory.Water))
                    {
                        cCat = m_cAbsData.CategoryWater;
                    }
                    else
                    {
                        cCat = m_cAbsData.CategoryData.GetCategoryDataInfo(emCat);
                    }
                    cCat.SetFile(cDatFile.ImageFiles);
                    cCat.FileLoad = true;
                    cCat.CounterFile = cDatFile.CounterFile;
                    // CounterNo is cleared because the counter file now comes as a path from the
                    // dat file rather than as a number from the list.
                    cCat.CounterNo = "";
                    cCat.SetChAveInfo(cDatFile.Ch);
                    // Gc and Water are m_cAbsData fields changed in place; other categories are
                    // also passed to SetCategoryDataInfo.
                    if (!emCat.Equals(emFileCategory.Gc) && !emCat.Equals(emFileCategory.Water))
                    {
                        m_cAbsData.CategoryData.SetCategoryDataInfo(emCat, cCat, 0);
                    }
                }
                else
                {
                    retErr += string.Format("- Failed to load the [{0} file].\r\n ", sCat);
                    bRet = false;
                }
            }
            return bRet;
        }

        #region "Gc calibration method"

        /// <summary>
        /// CounterFileが存在しているかを判定、バリエーションを増やす為のメソッド
        /// </summary>
        /// <param name="retErr">エラー情報</param>
        /// <returns></returns>
        private bool CheckCounterFile(ref string retErr)
        {
            // Each grid row gets a code: 0 for passed or disabled rows, 1 for a missing,
            // non-numeric or out-of-range number, 2 for a counter file not on disk, 3 for an
            // invalid file; the rows are then grouped into one message line per code.
            bool bRet = true;
            retErr = "";
            List<string> lstEmpty = new List<string>();
            List<string> lstNotFind = new List<string>();
            List<string> lstInvalid = new List<string>();
            List<int> lstEntryRow = new List<int>();
            int iCntNo = -1;
            string sCat = "";
            string sNo = "";
            int iRtn = 0;
            string sErr = "";
            for (int r = 0; r < dgvCategory.Rows.Count; r++)
            {
                iRtn = 0;
                // Disabled rows keep code 0 and add no message.
                if (m_arrDgvRowEnable[r])
                {
                    clsCategoryDataInfo cCat = GetCategoryDataToDgvRow(r, m_emBaseType);

                    sCat = cCat.GetCategoryStr(false, true);

                    // Column 3 of the grid holds the counter number as text.
                    if (dgvCategory.Rows[r].Cells[3].Value == null)
                    {
                        //counter fileが入力されていない
                        iRtn = 1;
                    }
                    else
                    {
                        sNo = dgvCategory.Rows[r].Cells[3].Value.ToString();
                        if (sNo.Length == 0)
                        {
                            //counter fileが入力されていない
                            iRtn = 1;
                        }
                        else if (!int.TryParse(sNo, out iCntNo))
                        {
                            //フォーマットではない
                            iRtn = 1;
                        }
                        else
                        {
                            // The number is 1-based in the grid and turned into a list index here:
                            // "02" becomes 1 and refers to CounterFiles[1].
                            iCntNo--;
                            if (iCntNo < 0 || iCntNo >= CounterFiles.Count)
                            {
                                //存在しないフォーマット
                                iRtn = 1;
                            }
                            else if (!clsCommonUtil.chkFileExists(CounterFiles[iCntNo]))
                            {
                                //counterファイルが存在しない
                                iRtn = 2;
                            }
                            else
                            {
                                // The original text, not the parsed number, is passed to
                                // CategoryData.CheckCounterFile; only a result of 3 adds an
                                // "invalid" message.
                                iRtn = m_cAbsData.CategoryData.CheckCounterFile(cCat, sNo, FORM_MAIN.IsHdfData);
                            }

                        }
                    }
                }
                lstEntryRow.Add(iRtn);

                switch (iRtn)
                {
                    case 1:
                        lstEmpty.Add(sCat);
                        break;
                    case 2:
                        lstNotFind.Add(sCat);
                        break;
                    case 3:
                        lstInvalid.Add(sCat);
                        break;
                    default:
                        break;
                }
            }

            // Labels with the same code are joined with ", " on one line, so two empty rows give
            // "- Please entry the counter file.[" followed by both labels.
            if (lstEmpty.Count > 0)
            {
                sErr = "- Please entry the counter file.[";
                for (int i = 0; i < lstEmpty.Count; i++)
                {
                    if (i > 0) sErr += ", ";
                    sErr += lstEmpty[i];
                }
                sErr += "]\r\n";
                retErr += sErr;
                bRet = false;
            }

            sErr = "";
            if (lstNotFind.Count > 0)
            {
                sErr = "- The counter file does not exist.[";
                for (int i = 0; i < lstNotFind.Count; i++)
                {
                    if (i > 0) sErr += ", ";
                    sErr += lstNotFind[i];
                }
                sErr += "]\r\n";
                retErr += sErr;
                bRet = false;
            }

            sErr = "";
            if (lstInvalid.Count > 0)
            {
                sErr = "- The counter file is invalid.[";
                for (int i = 0; i < lstInvalid.Count; i++)
                {
                    if (i > 0) sErr += ", ";
                    sErr += lstInvalid[i];
                }
                sErr += "]\r\n";
                retErr += sErr;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Imageファイルがエントリーしているかを判定
        /// </summary>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckCategoryImageFileEntry(ref string retErr)
        {
            bool bRet = true;
            retErr = "";

            bool bEmpty = false;
            string sCat = "";
            string sEntry = "";
            // Only the first m_iCategoryCount rows are checked, and disabled rows are skipped.
            for (int i = 0; i < m_iCategoryCount; i++)
            {
                if (m_arrDgvRowEnable[i])
                {
                    clsCategoryDataInfo cCat = GetCategoryDataToDgvRow(i, m_emBaseType);

                    sCat = cCat.GetCategoryStr(false, true);
                    // All enabled categories with no image files are listed in one message line,
                    // separated by ", ".
                    if (cCat.FileCount == 0)
                    {
                        bEmpty = true;
                        if (sEntry.Length > 0) sEntry += ", ";
                        sEntry += sCat;
                    }
                }
            }

            if (bEmpty)
            {
                retErr += "- Please entry the image file.[" + sEntry + "]\r\n";
                bRet = false;
            }
            return bRet;
        }
        #endregion

        #region "calibration method"
        /// <summary>
        /// Averageのエントリーのチェック
        /// </summary>
        /// <param name="retErr">エラー情報</param>
        /// <returns></returns>
        private bool CheckAverageEntry(ref string retErr)
        {
            bool bRet = true;
            retErr = "";
            string sErr = "";

            //Dark,Airのファイルが正常にロードされているか。
            sErr = "";
            // The four checks all run even after one fails, so every error is reported at once;
            // the first assigns retErr directly because it is still empty at that point.
            if (!CheckAddCategoryFile(ref sErr))
            {
                retErr = sErr;
                bRet = false;
            }

            //施設設定
            sErr = "";
            // The facility combo and both column combos are checked together by clsGuiUtil.
            if (!clsGuiUtil.checkFacilityColEntry(cmbFacility, cmbColI0, cmbColI1, ref sErr))
            {
                retErr += sErr;
                bRet = false;
            }

            sErr = "";
            if (!CheckCounterFile(ref sErr))
            {
                retErr += sErr;
                bRet = false;
            }

            //categoryごとにエントリーしているかを判定
            sErr = "";
            if (!CheckCategoryImageFileEntry(ref sErr))
            {
                retErr += sErr;
                bRet = false;
            }

            return bRet;
        }

        private bool CheckWaterCalibrationEntry(ref string retErr)
        {
            bool bRet = true;
            retErr = "";
            // The Cell and Water boxes are checked independently, so both can add messages; only
            // existence is tested here, not the extension or the content.
            string sFile = txtWCalibCell.Text.Trim();
            if (sFile.Length == 0)
            {
                bRet = false;
                retErr += "- Please enter the Cell dat file.\r\n";
            }
            else if (!clsCommonUtil.chkFileExists(sFile))
            {
                bRet = false;
                retErr += "- The Cell dat file does not exist.\r\n";
            }

            sFile = txtWCalibWater.Text.Trim();
            if (sFile.Length == 0)
            {
                bRet = false;
                retErr += "- Please enter the Water dat file.\r\n";
            }
            else if (!clsCommonUtil.chkFileExists(sFile))
            {
                bRet = false;
                retErr += "- The Water dat file does not exist.\r\n";
            }
            return bRet;
        }

        private bool CheckGcCalibrationEntry(ref string retErr)
        {
            bool bRet = true;
            retErr = "";
            bool bExist = false;
            // All three averages must be non-null; unlike CheckCategoryInfo, their channel count
            // is not checked here.
            if (m_cAbsData.CategoryData.DarkData.ChAve != null
                && m_cAbsData.CategoryData.AirData.ChAve != null
                && m_cAbsData.CategoryGc.ChAve != null)
            {
                bExist = true;
            }
            if (!bExist)
            {
                bRet = false;
                retErr += "- Please averaging the counter value.\r\n";
            }

            // Both dat boxes are trimmed and checked for existence independently, after the
            // average check, so all errors are collected in one pass.
            string sFile = txtGcCalibAir.Text.Trim();
            if (sFile.Length == 0)
            {
                bRet = false;
                retErr += "- Please enter the Air dat file.\r\n";
            }
            else if (!clsCommonUtil.chkFileExists(sFile))
            {
                bRet = false;
                retErr += "- The Air dat file does not exist.\r\n";
            }

            sFile = txtGcCalibStd.Text.Trim();
            if (sFile.Length == 0)
            {
                bRet = false;
                retErr += "- Please enter the STD dat file.\r\n";
            }
            else if (!clsCommonUtil.chkFileExists(sFile))
            {
                bRet = false;
                retErr += "- The STD dat file does not exist.\r\n";
            }
            return bRet;
        }

        /// <summary>
        /// 水のキャリブレーションを行う。
        /// </summary>
        /// <returns></returns>
        private bool prcWaterCalibration()
        {
            bool bRet = true;
            string sMsg = "";

            CLS_LOG.WriteOneLine("-->> ABS Water calibration Start.");
            // The calibration work runs as bwWaterCalibration_DoWork inside the modal progress
            // dialog.
            fmProgress FM_PRG1 = new fmProgress("",
                                        new DoWorkEventHandler(bwWaterCalibration_DoWork));
            FM_PRG1.Text = "ABS Water";
            DialogResult dgResult1 = FM_PRG1.ShowDialog(this);

            // Cancel means the user stopped it and Abort carries the dialog's error text; every
            // other result counts as success.
            if (dgResult1 == DialogResult.Cancel)
            {
                sMsg = "Processing was interrupted.";
                bRet = false;
            }
            else if (dgResult1 == DialogResult.Abort)
            {
                sMsg = FM_PRG1.ErrMsg;
                bRet = false;
            }
            // The dialog is disposed before any error message is shown, after its ErrMsg has been
            // read.
            FM_PRG1.Dispose();

            if (!bRet)
            {
                clsCommonUtil.showMsg(sMsg, clsCommonUtil.enumMsgStyle.Critical);
                CLS_LOG.WriteOneLine("Err prcWaterCalibration.");
                CLS_LOG.WriteOneLine(string.Format("-- {0}", ErrMsg));
            }
            // The end line is logged whether or not the calibration succeeded.
            CLS_LOG.WriteOneLine("<<-- ABS Water calibration End.");

            return bRet;
        }
        #endregion

        #endregion


        #endregion
    }
}
