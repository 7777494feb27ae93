/*
 * Holds the measurement data for four file categories (Dark, Air, Cell, Background), together with
 * the loaded counter files and the facility settings that define the counter columns. SetFacility
 * must come first, because SetCounterFileInfo, SetCounterFile and the counter checks do nothing or
 * fail without a facility. SetCounterFileInfo loads the counter file list and renumbers each
 * category's counter, then recomputes channel averages through SetChCount. GetTransmittance and
 * GetOutputCategoryResult subtract the Dark averages from a category's two chosen columns and form
 * the ratio of column 1 to column 0. ErrMsg and ErrTrace are shared by SetCounterFileInfo and
 * SetChCount, and each of them resets both.
 */
using System;
using System.Collections.Generic;

using clsImgAggrPrj;


namespace SAngler
{
    /// <summary>
    /// カテゴリのデータ一式を管理するクラス。
    /// </summary>
    public class clsCategoryDataAll : ICloneable
    {
        /** エラーメッセージ。 */
        public string ErrMsg { get; private set; } = "";
        /** エラートレース情報。 */
        public string ErrTrace { get; private set; } = "";

        /// <summary>
        /// Returned by GetCategoryStr when the enum value lies outside 0 to 6.
        /// </summary>
        private const String DEF_STR = "---";


        /// <summary>        
        /// カウンタファイル情報のリスト。
        /// </summary>
        private clsCounterFiles m_cCounterFiles;


        /// <summary>        
        /// ファイル区分情報。
        /// </summary>
        private clsCategoryDataInfo _cDark;
        /// <summary>
        /// The constructor and InitCategoryDataAll create the four category fields.
        /// SetCategoryDataInfo, SetChCount callers and InitCategoryDataAll replace them with new
        /// instances, so a reference taken earlier from DarkData and the like stops reflecting this
        /// object's state.
        /// </summary>
        private clsCategoryDataInfo _cAir;
        private clsCategoryDataInfo _cCell;
        private clsCategoryDataInfo _cBack;

        /// <summary>
        /// 施設情報
        /// </summary>
        private clsFacility m_cFacility;
        /// <summary>
        /// Null until SetFacility succeeds; otherwise the clone stored by SetFacility, or the
        /// shared instance in an object built by Clone.
        /// </summary>
        public clsFacility Facility { get { return m_cFacility; } }


        /// <summary>
        /// ダークカウント使用の有無
        /// </summary>
        public bool UseDarkCount { get; private set; }

        /// <summary>
        /// Ratio factor when using DarkCount
        /// </summary>
        /// <remarks>ダークカウントを使用する場合の比率係数</remarks>
        public double DarkFactor { get; private set; }

        /// <summary>
        /// 日時
        /// </summary>
        public String Date { get; set; }



        /// <summary>
        /// Returns the current _cDark instance, or null when the field is null; the other three
        /// getters follow the same pattern.
        /// </summary>
        public clsCategoryDataInfo DarkData
        {
            get
            {
                clsCategoryDataInfo retVal = null;
                if (_cDark != null)
                {
                    retVal = _cDark;
                }
                return retVal;
            }
        }

        public clsCategoryDataInfo AirData
        {
            get
            {
                clsCategoryDataInfo retVal = null;
                if (_cAir != null)
                {
                    retVal = _cAir;
                }
                return retVal;
            }
        }

        public clsCategoryDataInfo CellData
        {
            get
            {
                clsCategoryDataInfo retVal = null;
                if (_cCell != null)
                {
                    retVal = _cCell;
                }
                return retVal;
            }
        }

        public clsCategoryDataInfo BackgroundData
        {
            get
            {
                clsCategoryDataInfo retVal = null;
                if (_cBack != null)
                {
                    retVal = _cBack;
                }
                return retVal;
            }
        }



        /// <summary>
        /// 透過率基準カテゴリ(スペクトラム計算に使用)
        /// </summary>
        private emFileCategory m_emTransmittanceStandardCatagory = emFileCategory.Air;




        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public clsCategoryDataAll()
        {
            // All four categories exist after construction, so the getters return non-null values.
            // m_cCounterFiles and m_cFacility stay null until they are set.
            _cDark = new clsCategoryDataInfo(emFileCategory.Dark);
            _cAir = new clsCategoryDataInfo(emFileCategory.Air);
            _cCell = new clsCategoryDataInfo(emFileCategory.Cell);
            _cBack = new clsCategoryDataInfo(emFileCategory.Background);
            Date = "";
        }

        /// <summary>
        /// デストラクタ。
        /// </summary>
        ~clsCategoryDataAll()
        {
            m_cCounterFiles = null;
            m_cFacility = null;

            _cDark = null;
            _cAir = null;
            _cCell = null;
            _cBack = null;

            GC.Collect();
        }


        /// <summary>
        /// Builds a new object and copies the standard category, Date, the counter file list and
        /// the four categories into it. UseDarkCount, DarkFactor, ErrMsg and ErrTrace are not
        /// copied, so the clone starts with false, 0.0 and empty strings.
        /// </summary>
        public clsCategoryDataAll Clone()
        {
            clsCategoryDataAll clone = new clsCategoryDataAll();
            clone.m_emTransmittanceStandardCatagory = m_emTransmittanceStandardCatagory;

            // Assigns the same facility instance, not a clone as SetFacility makes, so the source
            // and the clone share one clsFacility object.
            clone.m_cFacility = m_cFacility;
            if (m_cCounterFiles != null)
            {
                // The counter list is cloned only when it exists; otherwise the clone keeps null
                // and GetCounterFileInfo on it returns null.
                clone.m_cCounterFiles = m_cCounterFiles.Clone();
            }

            clone.Date = Date;

            if (_cDark != null)
            {
                // The copy constructor gives the clone its own category objects, which replace the
                // empty ones made by the clone's constructor.
                clone._cDark = new clsCategoryDataInfo(_cDark);
            }

            if (_cAir != null)
            {
                clone._cAir = new clsCategoryDataInfo(_cAir);
            }

            if (_cCell != null)
            {
                clone._cCell = new clsCategoryDataInfo(_cCell);
            }

            if (_cBack != null)
            {
                clone._cBack = new clsCategoryDataInfo(_cBack);
            }

            return clone;
        }

        /// <summary>
        /// The explicit ICloneable implementation delegates to the typed Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Selects which category GetTransmittance uses as the reference ratio; the field starts as
        /// Air.
        /// </summary>
        public void SetTransmittanceStandardCategory(emFileCategory emCat)
        {
            this.m_emTransmittanceStandardCatagory = emCat;
        }

        /// <summary>
        /// Returns null when no counter list is loaded or when it is empty. Otherwise the lookup
        /// uses emSearch to choose between matching by file name and matching by number.
        /// </summary>
        public clsCounterFileInfo GetCounterFileInfo(string sSearch, emCounterFileSearch emSearch)
        {
            clsCounterFileInfo retVal = null;

            if (m_cCounterFiles != null && this.m_cCounterFiles.Count > 0)
            {
                retVal = this.m_cCounterFiles.GetCounterFileInfo(sSearch, emSearch);
            }
            return retVal;
        }

        /// <summary>
        /// 透過率比の算出
        /// </summary>
        /// <param name="cCat">対象カテゴリ</param>
        /// <param name="iCol0Index">0系列カウンタIndex</param>
        /// <param name="iCol1Index">1系列カウンタIndex</param>
        /// <returns>透過率比</returns>
        public double GetTransmittance(clsCategoryDataInfo cCat, int iCol0Index, int iCol1Index)
        {
            // -1.0 is returned when Dark is null or when either ratio fails
            // clsCommonUtil.checkDoubleValueEnable.
            double dRetVal = -1.0;

            // GetCategoryDataInfo returns null for categories other than the four stored ones,
            // which leaves dAve at 0.0.
            clsCategoryDataInfo cCatStd = GetCategoryDataInfo(m_emTransmittanceStandardCatagory);
            clsCategoryDataInfo cCatDark = GetCategoryDataInfo(emFileCategory.Dark);

            if (cCatDark != null)
            {
                // The Dark channel averages are subtracted from both the standard and the target
                // before the ratios are formed.
                clsCounterCh cChCount = cCatDark.ChAve;

                double dAve = 0.0;
                double dStd = 0.0;
                double dCat = 0.0;
                clsCounterCh cChInfo = null;
                double dStdCh0Ave = 0.0;
                double dStdCh0 = 0.0;
                double dStdCh1 = 0.0;
                double dCatCh0Ave = 0.0;
                double dCatCh0 = 0.0;
                double dCatCh1 = 0.0;

                // Ratio of averages with Dark removed, e.g. std col0 1000 and dark col0 100 give
                // 900, std col1 550 and dark col1 100 give 450, so dAve = 450 / 900 = 0.5.
                if (cCatStd != null && cCatStd.ChAve != null)
                {
                    dStdCh0Ave = cCatStd.ChAve.GetCh(iCol0Index).dCh;
                    // dStdCh0 is reused here to hold the Dark value of each column in turn before
                    // it is subtracted.
                    dStdCh0 = cChCount.GetCh(iCol0Index).dCh;

                    dStdCh0Ave = dStdCh0Ave - dStdCh0;

                    dStdCh1 = cCatStd.ChAve.GetCh(iCol1Index).dCh;
                    dStdCh0 = cChCount.GetCh(iCol1Index).dCh;
                    dStdCh1 = dStdCh1 - dStdCh0;
                    dAve = dStdCh1 / dStdCh0Ave;
                }
                else if (cCatStd != null)
                {
                    dAve = 0.0;
                    // Without ChAve, this branch averages the per-file ratios. Files with no
                    // channel data are skipped, but the divisor is still FileCount, so they count
                    // as 0. For example, ratios 0.5 and 0.7 plus one empty file give 1.2 / 3 =
                    // 0.4.
                    for (int iCnt = 0; iCnt < cCatStd.FileCount; iCnt++)
                    {
                        cChInfo = cCatStd.GetChInfo(cCatStd.Files[iCnt]);
                        if (cChInfo != null && cChInfo.ChCount > 0)
                        {
                            dStdCh0Ave = cChInfo.GetCh(iCol0Index).dCh;
                            dStdCh0 = cChCount.GetCh(iCol0Index).dCh;
                            dStdCh0Ave = dStdCh0Ave - dStdCh0;

                            dStdCh1 = cChInfo.GetCh(iCol1Index).dCh;
                            dStdCh0 = cChCount.GetCh(iCol1Index).dCh;
                            dStdCh1 = dStdCh1 - dStdCh0;

                            dAve += (dStdCh1 / dStdCh0Ave);
                        }
                    }

                    // With FileCount 0 this is 0.0 / 0, which yields NaN.
                    dAve = (dAve / cCatStd.FileCount);
                }

                // The target uses the same two paths as the standard. dCat stays 0.0 when cCat is
                // null.
                if (cCat != null)
                {
                    if (cCat.ChAve != null)
                    {
                        dCatCh0Ave = cCat.ChAve.GetCh(iCol0Index).dCh;
                        dCatCh0 = cChCount.GetCh(iCol0Index).dCh;

                        dCatCh0Ave = dCatCh0Ave - dCatCh0;

                        dCatCh1 = cCat.ChAve.GetCh(iCol1Index).dCh;
                        dCatCh0 = cChCount.GetCh(iCol1Index).dCh;
                        dCatCh1 = dCatCh1 - dCatCh0;
                        dCat = dCatCh1 / dCatCh0Ave;
                    }
                    else
                    {
                        dCat = 0.0;
                        for (int iCnt = 0; iCnt < cCat.FileCount; iCnt++)
                        {
                            cChInfo = cCat.GetChInfo(cCat.Files[iCnt]);
                            // In this path every entry returned by GetChInfo is read without a
                            // null check.
                            if (cChInfo.ChCount > 0)
                            {
                                dCatCh0Ave = cChInfo.GetCh(iCol0Index).dCh;
                                dCatCh0 = cChCount.GetCh(iCol0Index).dCh;
                                dCatCh0Ave = dCatCh0Ave - dCatCh0;

                                dCatCh1 = cChInfo.GetCh(iCol1Index).dCh;
                                dCatCh0 = cChCount.GetCh(iCol1Index).dCh;
                                dCatCh1 = dCatCh1 - dCatCh0;

                                dCat += (dCatCh1 / dCatCh0Ave);
                            }
                        }

                        dCat = (dCat / cCat.FileCount);
                    }
                }

                // The result is the target ratio divided by the standard ratio, e.g. dCat 0.25 and
                // dAve 0.5 give 0.5.
                if (clsCommonUtil.checkDoubleValueEnable(dCat) && clsCommonUtil.checkDoubleValueEnable(dAve))
                {
                    dRetVal = dCat / dAve;
                }
            }
            return dRetVal;
        }

        /// <summary>
        /// 透過率比の算出
        /// </summary>
        /// <param name="emCat">対象カテゴリ区分</param>
        /// <param name="iCol0Index">0系列カウンタIndex</param>
        /// <param name="iCol1Index">1系列カウンタIndex</param>
        /// <returns>透過率比</returns>
        public double GetTransmittance(emFileCategory emCat, int iCol0Index, int iCol1Index)
        {
            double dRetVal = -1.0;

            // Only Air, Cell and Background are accepted; Dark and any other value return -1.0
            // without computing anything.
            if (emCat.Equals(emFileCategory.Air) ||
                emCat.Equals(emFileCategory.Cell) ||
                emCat.Equals(emFileCategory.Background))
            {
                clsCategoryDataInfo cCat = GetCategoryDataInfo(emCat);
                dRetVal = GetTransmittance(cCat, iCol0Index, iCol1Index);
            }
            return dRetVal;
        }

        /// <summary>
        /// カウンタデータ(カテゴリファイル)情報の初期化。
        /// </summary>
        public void ClearCounterDataItem()
        {
            // Clears the counter number and the channel data but keeps Files and CounterFile, so
            // SetCategoryItemCounterInfo can still resolve each category by its CounterFile name
            // later.
            if (_cDark != null)
            {
                _cDark.CounterNo = "";
                _cDark.InitChInfo();
            }
            if (_cAir != null)
            {
                _cAir.CounterNo = "";
                _cAir.InitChInfo();
            }
            if (_cCell != null)
            {
                _cCell.CounterNo = "";
                _cCell.InitChInfo();
            }
            if (_cBack != null)
            {
                _cBack.CounterNo = "";
                _cBack.InitChInfo();
            }
        }

        /// <summary>
        /// 施設情報設定
        /// </summary>
        public void SetFacility(clsFacility cFacility)
        {
            // The stored value is a clone, so later changes to the caller's object do not reach
            // it. A null argument leaves the previous facility in place.
            if ((object)cFacility != null)
            {
                m_cFacility = cFacility.Clone();
            }
        }

        /// <summary>
        /// 施設情報: 未設定確認。
        /// </summary>
        public bool CheckFacility()
        {
            // Returns true only when a facility has been set.
            bool bRetVal = true;
            if ((object)m_cFacility == null)
            {
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// カウンタファイル情報設定。
        /// </summary>
        public bool SetCounterFileInfo(string[] arrFile, bool bIsHdfData)
        {
            // Without a facility the method returns false and changes nothing, not even ErrMsg.
            if ((object)m_cFacility == null)
            {
                return false;
            }

            bool bRetVal = true;

            // bChange becomes true only when both an old list and a new array exist and they
            // differ in length or in any file name at the same position. On the first call the old
            // list is null, so bChange stays false.
            bool bChange = false;
            //取込ファイルリスト比較
            if (arrFile != null && m_cCounterFiles != null)
            {
                if (arrFile.Length != m_cCounterFiles.Count)
                {
                    bChange = true;
                }
                else
                {
                    for (int iCnt = 0; iCnt < m_cCounterFiles.Count; iCnt++)
                    {
                        if (!m_cCounterFiles.Counters[iCnt].FileName.Equals(arrFile[iCnt]))
                        {
                            bChange = true;
                            break;
                        }
                    }
                }
            }

            // The list is always replaced, even when arrFile is null, which leaves an empty list.
            // The error text is reset here.
            m_cCounterFiles = new clsCounterFiles();
            ErrMsg = "";
            ErrTrace = "";
            if (arrFile != null)
            {
                for (int iCnt = 0; iCnt < arrFile.Length; iCnt++)
                {
                    clsCounterFileInfo cCounter = new clsCounterFileInfo();
                    // Numbers follow position and start at 1 with two digits, e.g. the third file
                    // becomes "03".
                    cCounter.No = string.Format("{0:00}", iCnt + 1);
                    cCounter.FileName = arrFile[iCnt];
                    // The first file that fails to load appends its message, replaces the trace
                    // and stops the loop. Files loaded before it stay in the list, and later ones
                    // are never loaded.
                    if (!cCounter.LoadFile(m_cFacility, bIsHdfData))
                    {
                        if (this.ErrMsg.Length > 0)
                        {
                            this.ErrMsg += "\r\n";
                        }
                        String.Format("SetCounterFileInfo Err: {0}\r\n{0}", cCounter.ErrMsg, cCounter.ErrStackTrace);
                        this.ErrMsg += cCounter.ErrMsg;
                        this.ErrTrace = cCounter.ErrStackTrace;
                        bRetVal = false;
                        break;
                    }
                    m_cCounterFiles.AddCounterFileInfo(cCounter);
                }
            }

            // When the list changed, each category's CounterNo is recomputed from the position of
            // its CounterFile in the new list. A file found at index 1 gives "02"; a missing file
            // or an empty CounterFile gives "".
            if (bChange)
            {
                int iNo = -1;
                string sNo = "";

                // The four fields are dereferenced without null checks, so this block expects them
                // to be non-null, as the constructor and InitCategoryDataAll leave them.
                if (_cDark.CounterFile != null && _cDark.CounterFile.Length > 0)
                {
                    iNo = m_cCounterFiles.indexOfToFileName(_cDark.CounterFile);
                    if (iNo < 0)
                    {
                        sNo = "";
                    }
                    else
                    {
                        sNo = string.Format("{0:00}", (iNo + 1));
                    }
                }
                _cDark.CounterNo = sNo;

                sNo = "";
                iNo = -1;
                if (_cAir.CounterFile != null && _cAir.CounterFile.Length > 0)
                {
                    iNo = m_cCounterFiles.indexOfToFileName(_cAir.CounterFile);
                    if (iNo < 0)
                    {
                        sNo = "";
                    }
                    else
                    {
                        sNo = string.Format("{0:00}", (iNo + 1));
                    }
                }
                _cAir.CounterNo = sNo;

                sNo = "";
                iNo = -1;
                if (_cCell.CounterFile != null && _cCell.CounterFile.Length > 0)
                {
                    iNo = m_cCounterFiles.indexOfToFileName(_cCell.CounterFile);
                    if (iNo < 0)
                    {
                        sNo = "";
                    }
                    else
                    {
                        sNo = string.Format("{0:00}", (iNo + 1));
                    }
                }
                _cCell.CounterNo = sNo;

                sNo = "";
                iNo = -1;
                if (_cBack.CounterFile != null && _cBack.CounterFile.Length > 0)
                {
                    iNo = m_cCounterFiles.indexOfToFileName(_cBack.CounterFile);
                    if (iNo < 0)
                    {
                        sNo = "";
                    }
                    else
                    {
                        sNo = string.Format("{0:00}", (iNo + 1));
                    }
                }
                _cBack.CounterNo = sNo;
            }

            // This step runs even after a load failure, so the categories are recomputed against
            // whatever files did load.
            SetCategoryItemCounterInfo(bIsHdfData);
            return bRetVal;
        }

        /// <summary>
        /// For each category, clears its no-file entries, resolves CounterNo from CounterFile in
        /// the loaded list, and recomputes channel data when the category has files. The resolved
        /// number overrides the one set in SetCounterFileInfo.
        /// </summary>
        private void SetCategoryItemCounterInfo(bool bIsHdfData)
        {
            clsCounterFileInfo cCounterInfo = null;
            if (_cDark != null)
            {
                _cDark.ClearNoFile();
                cCounterInfo = GetCounterFileInfo(this._cDark.CounterFile, emCounterFileSearch.File);
                if (cCounterInfo != null)
                {
                    _cDark.CounterNo = cCounterInfo.No;
                }
                else
                {
                    _cDark.CounterNo = "";
                }
                if (_cDark.FileCount > 0)
                {
                    // SetChCount returns a new instance, which replaces the field. It also clears
                    // ErrMsg and ErrTrace, so a load error recorded by SetCounterFileInfo remains
                    // only if no category reaches this call.
                    _cDark = SetChCount(_cDark, bIsHdfData);
                }
            }
            if (_cAir != null)
            {
                _cAir.ClearNoFile();

                cCounterInfo = GetCounterFileInfo(this._cAir.CounterFile, emCounterFileSearch.File);
                if (cCounterInfo != null)
                {
                    _cAir.CounterNo = cCounterInfo.No;
                }
                else
                {
                    _cAir.CounterNo = "";
                }
                if (_cAir.FileCount > 0)
                {
                    _cAir = SetChCount(_cAir, bIsHdfData);
                }
            }

            if (_cCell != null)
            {
                _cCell.ClearNoFile();
                cCounterInfo = GetCounterFileInfo(this._cCell.CounterFile, emCounterFileSearch.File);
                if (cCounterInfo != null)
                {
                    _cCell.CounterNo = cCounterInfo.No;
                }
                else
                {
                    _cCell.CounterNo = "";
                }
                if (_cCell.FileCount > 0)
                {
                    _cCell = SetChCount(_cCell, bIsHdfData);
                }
            }

            if (_cBack != null)
            {
                _cBack.ClearNoFile();
                cCounterInfo = GetCounterFileInfo(this._cBack.CounterFile, emCounterFileSearch.File);
                if (cCounterInfo != null)
                {
                    _cBack.CounterNo = cCounterInfo.No;
                }
                else
                {
                    _cBack.CounterNo = "";
                }
                if (_cBack.FileCount > 0)
                {
                    _cBack = SetChCount(_cBack, bIsHdfData);
                }
            }
        }

        public void SetUseDarkCountInfo(bool bUseDarkCount, double dDarkFactor)
        {
            UseDarkCount = bUseDarkCount;
            DarkFactor = dDarkFactor;
        }

        /// <summary>
        /// Returns -1 when no facility is set; otherwise the facility resolves the column name to
        /// its index.
        /// </summary>
        public int GetIndexToFacilityColName(string sName)
        {
            int iRetVal = -1;
            if ((object)this.m_cFacility != null)
            {
                iRetVal = this.m_cFacility.indexOfCounterFileToName(sName);
            }
            return iRetVal;
        }

        /// <summary>
        /// For each of the four categories, finds the config item whose Type equals the enum name.
        /// When the item's CounterNo matches a loaded counter file, the category takes that number
        /// and file name; otherwise its existing CounterNo and CounterFile are kept. The file list
        /// is set in either case. Counter files should already be loaded by SetCounterFileInfo, or
        /// no number resolves.
        /// </summary>
        public void SetAllDataToConfig(clsCategoryItem[] arrCategory)
        {
            clsCategoryItem cItem = GetCategoryItem(emFileCategory.Dark, arrCategory);
            if ((object)cItem != null)
            {
                _cDark.Category = emFileCategory.Dark;
                clsCounterFileInfo cCounterInfo = GetCounterFileInfo(cItem.CounterNo, emCounterFileSearch.No);
                if (cCounterInfo != null)
                {
                    _cDark.CounterNo = cCounterInfo.No;
                    _cDark.CounterFile = cCounterInfo.FileName;
                }
                _cDark.SetFile(cItem.File.ToArray());
            }

            cItem = GetCategoryItem(emFileCategory.Air, arrCategory);
            if ((object)cItem != null)
            {
                _cAir.Category = emFileCategory.Air;
                clsCounterFileInfo cCounterInfo = GetCounterFileInfo(cItem.CounterNo, emCounterFileSearch.No);
                if (cCounterInfo != null)
                {
                    _cAir.CounterNo = cCounterInfo.No;
                    _cAir.CounterFile = cCounterInfo.FileName;
                }
                _cAir.SetFile(cItem.File.ToArray());
            }

            cItem = GetCategoryItem(emFileCategory.Cell, arrCategory);
            if ((object)cItem != null)
            {
                _cCell.Category = emFileCategory.Cell;
                clsCounterFileInfo cCounterInfo = GetCounterFileInfo(cItem.CounterNo, emCounterFileSearch.No);
                if (cCounterInfo != null)
                {
                    _cCell.CounterNo = cCounterInfo.No;
                    _cCell.CounterFile = cCounterInfo.FileName;
                }
                _cCell.SetFile(cItem.File.ToArray());
            }

            cItem = GetCategoryItem(emFileCategory.Background, arrCategory);
            if ((object)cItem != null)
            {
                _cBack.Category = emFileCategory.Background;
                clsCounterFileInfo cCounterInfo = GetCounterFileInfo(cItem.CounterNo, emCounterFileSearch.No);
                if (cCounterInfo != null)
                {
                    _cBack.CounterNo = cCounterInfo.No;
                    _cBack.CounterFile = cCounterInfo.FileName;
                }
                _cBack.SetFile(cItem.File.ToArray());
            }
        }

        /// <summary>
        /// Returns the first item whose Type equals the enum name exactly (case-sensitive), or null
        /// when none matches. A null array throws on Length.
        /// </summary>
        private clsCategoryItem GetCategoryItem(emFileCategory emCat, clsCategoryItem[] arrCategory)
        {
            clsCategoryItem cItem = null;
            for (int iCnt = 0; iCnt < arrCategory.Length; iCnt++)
            {
                if (emCat.ToString().Equals(arrCategory[iCnt].Type))
                {
                    cItem = arrCategory[iCnt];
                    break;
                }
            }
            return cItem;
        }

        /// <summary>
        /// Collects every item typed as Sample, in array order, and returns an empty array when
        /// none is found.
        /// </summary>
        private clsCategoryItem[] GetCategoryItemSample(clsCategoryItem[] arrCategory)
        {
            List<clsCategoryItem> li = new List<clsCategoryItem>();
            for (int iCnt = 0; iCnt < arrCategory.Length; iCnt++)
            {
                if (emFileCategory.Sample.ToString().Equals(arrCategory[iCnt].Type))
                {
                    li.Add(arrCategory[iCnt]);
                }
            }
            return li.ToArray();
        }

        /// <summary>
        /// Returns 0 when valid. It returns 1 when the number is empty, is not an integer or is
        /// outside 1..Count. It returns 3 when no facility is set, when Files is null, or when the
        /// counter file lacks the category's first file. A null sCounterNo throws, and a parsed
        /// number needs m_cCounterFiles to be loaded.
        /// </summary>
        public int CheckCounterFile(clsCategoryDataInfo cCat, string sCounterNo, bool bIsHdfData)
        {
            int iRetVal = 0;

            int iNo = -1;
            if (sCounterNo.Length == 0)
            {
                iRetVal = 1;
            }
            else
            {
                if (!int.TryParse(sCounterNo, out iNo))
                {
                    iRetVal = 1;
                }
                else
                {
                    // The number is 1-based, e.g. "02" selects index 1 and is valid only when at
                    // least two counter files are loaded.
                    iNo = iNo - 1;
                    if (iNo < 0 || iNo >= m_cCounterFiles.Count)
                    {
                        iRetVal = 1;
                    }
                    else
                    {
                        clsCounterFileInfo cCounter = this.m_cCounterFiles.Counters[iNo];
                        // Only the first file of the category is checked; an empty list passes ""
                        // on, which CheckCounterFileEntry rejects.
                        string sFileName = (cCat.Files != null && cCat.Files.Length > 0) ? cCat.Files[0] : "";
                        bool bCounter = false;

                        if ((object)m_cFacility != null)
                        {
                            if (cCat.Files == null)
                            {
                                bCounter = false;
                            }
                            else
                            {
                                bCounter = this.CheckCounterFileEntry(cCounter.FileName, sFileName, bIsHdfData);
                            }
                        }

                        if (!bCounter)
                        {
                            iRetVal = 3;
                        }
                    }
                }
            }
            return iRetVal;
        }

        /// <summary>
        /// Loads the counter file again into a separate object, apart from the list in
        /// m_cCounterFiles. Returns true only when that load succeeds and the check file has a
        /// value under the facility's first counter column Id. An empty check name returns false.
        /// </summary>
        private bool CheckCounterFileEntry(string sCounterFile, string sCheckFileName, bool bIsHdfData)
        {
            bool bRetVal = false;

            if ((object)m_cFacility != null)
            {
                clsCounterFileInfo cCounterInfo = new clsCounterFileInfo();
                cCounterInfo.FileName = sCounterFile;
                if (cCounterInfo.LoadFile(m_cFacility, bIsHdfData))
                {
                    if (sCheckFileName.Length > 0)
                    {
                        double dCounter = 0.0f;
                        if (cCounterInfo.GetCounterInfoPlus(sCheckFileName, m_cFacility.CounterFile[0].Id, ref dCounter))
                        {
                            bRetVal = true;
                        }
                    }
                }
            }
            return bRetVal;
        }


        /// <summary>
        /// Fills an output record with the category's files, counter file and dark-corrected
        /// averages for the two columns, plus their ratio. Dark itself is not corrected. For other
        /// categories, Dark and its ChAve are dereferenced without checks, so they must exist.
        /// </summary>
        public stCategoryOutputResult GetOutputCategoryResult(clsCategoryDataInfo cCat, int iCol0Index, int iCol1Index)
        {
            stCategoryOutputResult stResult = new stCategoryOutputResult();
            stResult.emCat = cCat.Category;

            double dDarkCh0 = 0.0;
            double dDarkCh1 = 0.0;
            if (!cCat.Category.Equals(emFileCategory.Dark))
            {
                clsCategoryDataInfo cCatDark = GetCategoryDataInfo(emFileCategory.Dark);
                dDarkCh0 = cCatDark.ChAve.GetCh(iCol0Index).dCh;
                dDarkCh1 = cCatDark.ChAve.GetCh(iCol1Index).dCh;
            }

            double dSum = 0.0;
            double dAve = 0.0;
            double dCh0Ave = 0.0;
            double dCh1Ave = 0.0;

            double dTotalCh0 = 0.0;
            double dTotalCh1 = 0.0;
            double dCh0 = 0.0;
            double dCh1 = 0.0;
            clsCounterCh cChInfo = null;

            if (cCat.Files != null)
            {
                stResult.arrFiles = new string[cCat.Files.Length];
                // The file names are copied into a new array, so later changes to the category's
                // list do not alter the result.
                cCat.Files.CopyTo(stResult.arrFiles, 0);
            }
            stResult.sCounterFile = cCat.CounterFile;

            if (cCat.ChAve != null)
            {
                // With averages present, e.g. col0 1000 minus dark 100 gives 900 and col1 550
                // minus dark 100 gives 450, so dAve = 0.5.
                dCh0Ave = cCat.ChAve.GetCh(iCol0Index).dCh - dDarkCh0;
                dCh1Ave = cCat.ChAve.GetCh(iCol1Index).dCh - dDarkCh1;
                dAve = dCh1Ave / dCh0Ave;
            }
            else
            {
                if (cCat.Files != null)
                {
                    dSum = 0.0;
                    dTotalCh0 = 0.0;
                    dTotalCh1 = 0.0;
                    // Without averages, each file contributes its dark-corrected values and its
                    // own ratio. Files without channel data add 0, but the divisors are still
                    // Files.Length. For example, ratios 0.4 and 0.6 with one empty file give dAve
                    // = 1.0 / 3.
                    for (int iCnt = 0; iCnt < cCat.Files.Length; iCnt++)
                    {
                        dCh0 = 0.0;
                        dCh1 = 0.0;
                        cChInfo = cCat.GetChInfo(cCat.Files[iCnt]);
                        // Each entry from GetChInfo is dereferenced without a null check.
                        if (cChInfo.ChCount > 0)
                        {
                            dCh0 = cChInfo.GetCh(iCol0Index).dCh - dDarkCh0;
                            dTotalCh0 += dCh0;
                            dCh1 = cChInfo.GetCh(iCol1Index).dCh - dDarkCh1;
                            dTotalCh1 += dCh1;
                        }
                        else if (cCat.ChAve != null)
                        {
                            dCh0 = cCat.ChAve.GetCh(iCol0Index).dCh - dDarkCh0;
                            dTotalCh0 += dCh0;
                            dCh1 = cCat.ChAve.GetCh(iCol1Index).dCh - dDarkCh1;
                            dTotalCh1 += dCh1;
                        }
                        if (cChInfo.ChCount > 0)
                        {
                            dSum += (dCh1 / dCh0);
                        }
                    }
                    dAve = (dSum / cCat.Files.Length);

                    // The I0 and I1 outputs are the means of the per-file corrected values, while
                    // dAverage is the mean of the per-file ratios; the two are not generally
                    // equal.
                    dCh0Ave = (dTotalCh0 / cCat.Files.Length);
                    dCh1Ave = (dTotalCh1 / cCat.Files.Length);
                }
            }

            stResult.dI0Average = dCh0Ave;
            stResult.dI1Average = dCh1Ave;
            stResult.dAverage = dAve;

            return stResult;
        }

        public stCategoryOutputResult GetOutputCategoryResult(emFileCategory emCat, int iCol0Index, int iCol1Index)
        {
            //出力用カテゴリリザルトの作成
            stCategoryOutputResult stResult = new stCategoryOutputResult();

            // Categories other than Dark, Air, Cell and Background return the freshly constructed
            // result with none of the values set.
            if (emCat.Equals(emFileCategory.Dark) ||
                emCat.Equals(emFileCategory.Air) ||
                emCat.Equals(emFileCategory.Cell) ||
                emCat.Equals(emFileCategory.Background)
                )
            {
                clsCategoryDataInfo cCat = GetCategoryDataInfo(emCat);
                stResult = GetOutputCategoryResult(cCat, iCol0Index, iCol1Index);
            }

            return stResult;
        }

        /// <summary>
        /// イメージファイルが登録されているか確認する
        /// </summary>
        /// <param name="emCat">ファイルカテゴリ</param>
        /// <returns>True: 登録あり</returns>
        public bool CheckEntryImageFile(emFileCategory emCat, int iIndex = 0)
        {
            bool retVal = false;

            clsCategoryDataInfo cCat = null;
            // Categories other than the four stored ones leave cCat null, so the method returns
            // false for them.
            switch (emCat)
            {
                case emFileCategory.Dark:
                    cCat = _cDark;
                    break;
                case emFileCategory.Air:
                    cCat = _cAir;
                    break;
                case emFileCategory.Cell:
                    cCat = _cCell;
                    break;
                case emFileCategory.Background:
                    cCat = _cBack;
                    break;

                default:
                    break;
            }

            if (cCat != null)
            {
                // True only when the category holds at least one image file.
                if (cCat.Files != null && cCat.Files.Length > 0)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Replaces all four categories with new empty instances; the counter list, facility, Date
        /// and dark settings are left untouched.
        /// </summary>
        public void InitCategoryDataAll()
        {
            _cDark = new clsCategoryDataInfo(emFileCategory.Dark);
            _cAir = new clsCategoryDataInfo(emFileCategory.Air);
            _cCell = new clsCategoryDataInfo(emFileCategory.Cell);
            _cBack = new clsCategoryDataInfo(emFileCategory.Background);
        }

        public void InitCategoryDataInfo(emFileCategory emCat, int iIndex = 0)
        {
            if (emCat.Equals(emFileCategory.Dark)
                || emCat.Equals(emFileCategory.Air)
                || emCat.Equals(emFileCategory.Cell)
                || emCat.Equals(emFileCategory.Background)
                )
            {
                // Unlike InitCategoryDataAll, this clears the existing instance in place, so
                // references already handed out see the reset.
                clsCategoryDataInfo cCat = GetCategoryDataInfo(emCat);
                cCat.ClearFile();
                cCat.CounterFile = "";
                cCat.CounterNo = "";
                cCat.InitChInfo();
            }
        }

        /// <summary>
        /// Returns null for any value other than the four stored categories.
        /// </summary>
        public clsCategoryDataInfo GetCategoryDataInfo(emFileCategory emCat)
        {
            clsCategoryDataInfo retVal = null;

            switch (emCat)
            {
                case emFileCategory.Dark:
                    retVal = DarkData;
                    break;
                case emFileCategory.Air:
                    retVal = AirData;
                    break;
                case emFileCategory.Cell:
                    retVal = CellData;
                    break;
                case emFileCategory.Background:
                    retVal = BackgroundData;
                    break;

                default:
                    break;
            }
            return retVal;
        }

        public clsCategoryItem GetConfCategoryItemToCategoryInfo(emFileCategory emCat)
        {
            clsCategoryItem retInfo = new clsCategoryItem();
            clsCategoryDataInfo cCatInfo = GetCategoryDataInfo(emCat);
            // When the category has no files, the returned item is left as constructed; otherwise
            // it gets the enum name, CounterNo and a new list copied from Files. Only the four
            // stored categories are valid here, because cCatInfo is dereferenced.
            if (cCatInfo.FileCount > 0)
            {
                retInfo.Type = cCatInfo.Category.ToString();
                retInfo.CounterNo = cCatInfo.CounterNo;
                retInfo.File = new List<string>(cCatInfo.Files);
            }

            return retInfo;
        }

        public void SetFile(emFileCategory emCat, string[] arrFilePath, int iIndex = 0)
        {
            if (emCat.Equals(emFileCategory.Dark)
                || emCat.Equals(emFileCategory.Air)
                || emCat.Equals(emFileCategory.Cell)
                || emCat.Equals(emFileCategory.Background)
                )
            {
                clsCategoryDataInfo cCat = GetCategoryDataInfo(emCat);
                if (cCat != null)
                {
                    // Sets the files on the current instance, then SetCategoryDataInfo replaces
                    // the field with a copy of that same instance.
                    cCat.SetFile(arrFilePath);
                    SetCategoryDataInfo(emCat, cCat, iIndex);
                }
            }
        }

        /// <summary>
        /// カウンタファイルをセットする。
        /// </summary>
        public bool SetCounterFile(emFileCategory emCat, string sNo, string sFilePath, bool bIsHdfData, ref string[] retNoFile)
        {
            // Returns true only when a facility is set, the counter file loads, the category has a
            // file list, and every listed file appears in the counter file. retNoFile ends as an
            // array of the files that were not found, possibly empty.
            bool bRetVal = false;
            retNoFile = null;
            List<string> li = new List<string>();

            if (emCat.Equals(emFileCategory.Dark)
                || emCat.Equals(emFileCategory.Air)
                || emCat.Equals(emFileCategory.Cell)
                || emCat.Equals(emFileCategory.Background)
                )
            {
                clsCategoryDataInfo cCat = GetCategoryDataInfo(emCat);
                if (cCat != null)
                {
                    clsCounterFileInfo cCounterInfo = new clsCounterFileInfo();
                    cCounterInfo.FileName = sFilePath;

                    // Without a facility, or when the file fails to load, the method returns false
                    // with an empty retNoFile.
                    if ((object)m_cFacility != null && cCounterInfo.LoadFile(m_cFacility, bIsHdfData))
                    {
                        bRetVal = true;

                        if (cCat.Files == null)
                        {
                            bRetVal = false;
                        }
                        else
                        {
                            //登録カウンタファイルの確認
                            for (int iCnt = 0; iCnt < cCat.Files.Length; iCnt++)
                            {
                                // Every file is checked even after a miss, so retNoFile lists all
                                // missing files and not just the first.
                                if (!cCounterInfo.IsCounterInfo(cCat.Files[iCnt], bIsHdfData))
                                {
                                    bRetVal = false;
                                    //カウンタファイルに未設定なファイルを格納
                                    li.Add(cCat.Files[iCnt]);
                                }
                            }
                        }

                        // On success, SetChCount resolves the counter by CounterFile in
                        // m_cCounterFiles. The path therefore must also be among the files loaded
                        // by SetCounterFileInfo, or the category gets no channel data.
                        if (bRetVal)
                        {
                            cCat.CounterNo = sNo;
                            cCat.CounterFile = sFilePath;
                            cCat = this.SetChCount(cCat, bIsHdfData);
                            SetCategoryDataInfo(emCat, cCat, 0);
                        }

                    }
                }
            }
            retNoFile = li.ToArray();
            return bRetVal;
        }

        /// <summary>
        /// Stores a copy of the category, so later changes to cCategory do not reach this object.
        /// Index 1 is read only when the array has at least two entries.
        /// </summary>
        public void SetCategoryDataInfo(emFileCategory emCat, clsCategoryDataInfo cCategory, int iIndex = 0)
        {
            double dDarkCh0Ave = 0.0;
            double dCatCh0Ave = 0.0;

            stChCount[] arrChCounter = null;
            // cCategory.ChAve is read before the switch, so it must be non-null; each case also
            // reads the current field's ChAve.
            arrChCounter = cCategory.ChAve.GetChAll();
            if (arrChCounter.Length > 1)
            {
                dCatCh0Ave = arrChCounter[1].dCh;
            }

            // Any value other than the four stored categories leaves every field unchanged.
            switch (emCat)
            {
                case emFileCategory.Dark:
                    arrChCounter = DarkData.ChAve.GetChAll();
                    if (arrChCounter.Length > 1)
                    {
                        dDarkCh0Ave = arrChCounter[1].dCh;
                    }
                    _cDark = new clsCategoryDataInfo(cCategory);
                    break;
                case emFileCategory.Air:
                    arrChCounter = AirData.ChAve.GetChAll();
                    if (arrChCounter.Length > 1)
                    {
                        dDarkCh0Ave = arrChCounter[1].dCh;
                    }
                    _cAir = new clsCategoryDataInfo(cCategory);
                    break;
                case emFileCategory.Cell:
                    arrChCounter = CellData.ChAve.GetChAll();
                    if (arrChCounter.Length > 1)
                    {
                        dDarkCh0Ave = arrChCounter[1].dCh;
                    }
                    _cCell = new clsCategoryDataInfo(cCategory);
                    break;
                case emFileCategory.Background:
                    arrChCounter = BackgroundData.ChAve.GetChAll();
                    if (arrChCounter.Length > 1)
                    {
                        dDarkCh0Ave = arrChCounter[1].dCh;
                    }
                    _cBack = new clsCategoryDataInfo(cCategory);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns a copy of cCat with channel data recomputed from the counter files, and leaves
        /// the copy for the caller to store. It first resolves the counter file by CounterNo when
        /// CounterFile is empty, or by CounterFile otherwise. It then computes per-file and overall
        /// column averages, each stored as a raw value and a Dark-corrected value.
        /// </summary>
        public clsCategoryDataInfo SetChCount(clsCategoryDataInfo cCat, bool bIsHdfData)
        {
            ErrMsg = "";
            ErrTrace = "";

            clsCategoryDataInfo cCatDark = null;
            // The Dark category itself is never corrected; all others use the current Dark field's
            // averages.
            if (!cCat.Category.Equals(emFileCategory.Dark))
            {
                cCatDark = GetCategoryDataInfo(emFileCategory.Dark);
            }

            // The returned value starts as a copy taken before the CounterFile fill-in below.
            clsCategoryDataInfo cRetVal = new clsCategoryDataInfo(cCat);

            //カウンタファイルの情報
            clsCounterFileInfo cCounter = null;

            bool bExec = false;
            if (cCat.CounterFile == null)
            {
                bExec = true;
            }
            else if (cCat.CounterFile.Length == 0)
            {
                bExec = true;
            }
            if (bExec)
            {
                if (cCat.CounterNo.Length > 0)
                {
                    // A blank CounterNo with a blank CounterFile leaves cCounter null, and
                    // m_cCounterFiles must be loaded before either lookup.
                    cCounter = this.m_cCounterFiles.GetCounterFileInfo(
                               cCat.CounterNo,
                               emCounterFileSearch.No
                               );
                }
            }
            else
            {
                cCounter = this.m_cCounterFiles.GetCounterFileInfo(
                           cCat.CounterFile,
                           emCounterFileSearch.File
                           );
            }

            if (cCounter == null)
            {
                // With no counter found, channel data is reset and an error is set only when the
                // source has no averages. Averages are cleared when the copy reports that no file
                // is loaded.
                if (cCat.ChAve == null)
                {
                    cRetVal.InitChInfo();
                    this.ErrMsg = "- No Counter file.";
                }
                if (!cRetVal.FileLoad)
                {
                    cRetVal.SetChAveInfo(null);
                }
            }
            else
            {
                bExec = false;
                if (cCat.CounterFile == null)
                {
                    bExec = true;
                }
                else if (cCat.CounterFile.Length == 0)
                {
                    bExec = true;
                }
                if (bExec)
                {
                    // The resolved file name is written back to cCat, and a copy is stored in the
                    // field. Callers in SetCategoryItemCounterInfo overwrite the field again with
                    // the returned value.
                    cCat.CounterFile = cCounter.FileName;
                    SetCategoryDataInfo(cCat.Category, cCat);
                }

                {
                    if (cCat.FileCount > 0)
                    {
                        // The counter's no-file list is reset here, so the list read after the
                        // loops comes only from this run.
                        cCounter.ClearNoFileList();
                        //ダークカウント
                        clsCounterCh cDarkCh = null;
                        if (!cCat.Category.Equals(emFileCategory.Dark))
                        {
                            // When Dark has no averages, cDarkCh stays null and dDarkCnt stays 0,
                            // so corrected values equal raw ones.
                            cDarkCh = cCatDark.ChAve;
                        }

                        List<stChCount> li = new List<stChCount>();
                        string sID = "";
                        string sName = "";
                        double dCount = -1.0;
                        double dDarkCnt = 0;

                        bool bError = false;

                        // Averages are cleared first, so a run that produces no valid column
                        // leaves the copy without averages.
                        cRetVal.SetChAveInfo(null);

                        if ((object)m_cFacility != null)
                        {
                            //ファイル毎の平均ck算出
                            for (int iFile = 0; iFile < cCat.Files.Length; iFile++)
                            {
                                string sFilePath = cCat.Files[iFile];

                                bool bNoCounter = false;

                                li.Clear();

                                // The file's entry is cleared before it is recomputed, so a file
                                // that later lands in the no-file list keeps no stale channels.
                                cRetVal.SetChInfo(cCat.Files[iFile], null);
                                for (int iMch = 0; iMch < this.m_cFacility.CounterFile.Count; iMch++)
                                {
                                    sID = this.m_cFacility.CounterFile[iMch].Id;
                                    sName = this.m_cFacility.CounterFile[iMch].Name;

                                    dCount = -1.0;
                                    dDarkCnt = 0;
                                    // One facility column per pass. For example, an average of
                                    // 1000 with a Dark value of 100 stores raw 1000 and corrected
                                    // 900 under the column name.
                                    if (cCounter.GetAverageValue(new string[] { sFilePath }, sID, ref dCount))
                                    {
                                        if (!clsCommonUtil.checkDoubleValueEnable(dCount))
                                        {
                                            // An invalid value stops the scan of the remaining
                                            // columns for this file without marking it as missing,
                                            // so the file keeps only the columns read before it.
                                            break;
                                        }
                                        if (cDarkCh != null)
                                        {
                                            dDarkCnt = cDarkCh.GetCh(sName).dCh;
                                        }
                                        stChCount stCount = new stChCount(sName, dCount, (dCount - dDarkCnt));

                                        li.Add(stCount);
                                    }
                                    else
                                    {
                                        // A missing value marks the file as having no counter
                                        // entry, but the remaining columns are still read.
                                        bNoCounter = true;
                                    }

                                }

                                //No Files
                                if (bNoCounter)
                                {
                                    // Files marked here keep the cleared entry from the start of
                                    // the loop, not a partial column list.
                                    cRetVal.SetNoFile(sFilePath);
                                }
                                else
                                {
                                    //列毎の平均情報のセット
                                    cRetVal.SetChInfo(cCat.Files[iFile], li.ToArray());
                                }
                            }

                            li.Clear();

                            // The overall averages pass all files at once. An invalid value sets
                            // bError and stops, which keeps only the columns gathered before it.
                            for (int iMch = 0; iMch < this.m_cFacility.CounterFile.Count; iMch++)
                            {
                                sID = this.m_cFacility.CounterFile[iMch].Id;
                                sName = this.m_cFacility.CounterFile[iMch].Name;

                                dCount = -1.0;
                                dDarkCnt = 0;
                                if (cCounter.GetAverageValue(cCat.Files, sID, ref dCount))
                                {
                                    if (clsCommonUtil.checkDoubleValueEnable(dCount))
                                    {
                                        if (cDarkCh != null)
                                        {
                                            dDarkCnt = cDarkCh.GetCh(sName).dCh;
                                        }
                                        stChCount stCount = new stChCount(sName, dCount, (dCount - dDarkCnt));

                                        li.Add(stCount);
                                    }
                                    else
                                    {
                                        bError = true;
                                        break;
                                    }
                                }
                            }
                        }
                        List<string> liNoFile = new List<string>(cCounter.NoFileList);
                        // After an error, and when averages are present, the first occurrence of
                        // the category's first file is dropped from the no-file list.
                        if (bError && cRetVal.ChAve != null && cRetVal.ChAve.ChCount > 0)
                        {
                            for (int iCnt = 0; iCnt < liNoFile.Count; iCnt++)
                            {
                                if (cRetVal.Files[0].Equals(liNoFile[iCnt]))
                                {
                                    liNoFile.RemoveAt(iCnt);
                                    break;
                                }
                            }
                        }

                        // Overall averages are stored only when at least one column produced a
                        // valid value.
                        if (li.Count > 0)
                        {
                            cRetVal.SetAverageChInfo(li.ToArray());
                        }
                        cRetVal.SetNoFileList(liNoFile.ToArray());
                    }
                }
            }

            return cRetVal;
        }

        /// <summary>
        /// Normalises a pair of column ids. When both are set, it returns true and clears the first
        /// if the two are equal. When both are empty, it returns false. When only one is set, it
        /// leaves the value in the second, e.g. ("A", "") becomes ("", "A") and ("", "B") stays as
        /// it is, and returns true.
        /// </summary>
        private bool CheckColId(ref string sRetBeforeId, ref string sRetAfterId)
        {
            bool bRetVal = false;

            if (sRetBeforeId.Length > 0 && sRetAfterId.Length > 0)
            {
                if (sRetBeforeId.Equals(sRetAfterId))
                {
                    sRetBeforeId = "";
                }
                bRetVal = true;
            }
            else if (sRetBeforeId.Length == 0 && sRetAfterId.Length == 0)
            {
                //処理なし
                bRetVal = false;
            }
            else
            {
                if (sRetBeforeId.Length > 0)
                {
                    sRetAfterId = sRetBeforeId;
                    sRetBeforeId = "";
                }
                bRetVal = true;
            }
            return bRetVal;
        }

        public emFileCategory GetCategoryToString(string sCategory)
        {
            emFileCategory emRetVal = emFileCategory.None;

            // Tries the enum values 0 through 6 by exact, case-sensitive name, e.g. "Air" maps to
            // Air and "air" maps to None.
            for (int iCnt = 0; iCnt < 7; iCnt++)
            {
                if (sCategory.Equals(((emFileCategory)iCnt).ToString()))
                {
                    emRetVal = (emFileCategory)iCnt;
                    break;
                }
            }
            return emRetVal;
        }

        public string GetCategoryStr(emFileCategory emCat, bool bLower, bool bOmit)
        {
            string sRetVal = DEF_STR;

            // Values below 0 or above 6 return "---" and skip both options.
            if ((int)emCat < 0 || (int)emCat > 6)
            {
                return sRetVal;
            }

            sRetVal = emCat.ToString();

            // Only Background, Sample and Gc have short forms; every other category keeps its full
            // enum name.
            if (bOmit)
            {
                switch (emCat)
                {
                    case emFileCategory.Background:
                        sRetVal = "Back";
                        break;
                    case emFileCategory.Sample:
                        sRetVal = "Samp";
                        break;
                    case emFileCategory.Gc:
                        sRetVal = "GC";
                        break;
                }

            }

            // Lowering runs after the shortening, e.g. Background with both flags gives "back",
            // and Gc with only bLower gives "gc".
            if (bLower)
            {
                sRetVal = sRetVal.ToLower();
            }

            return sRetVal;
        }

        public void ClearNoEntryAll()
        {
            if (_cDark != null)
            {
                // Passes null to each category's SetNoFileList, which skips any category whose
                // field is null.
                _cDark.SetNoFileList(null);
            }
            if (_cAir != null)
            {
                _cAir.SetNoFileList(null);
            }
            if (_cCell != null)
            {
                _cCell.SetNoFileList(null);
            }
            if (_cBack != null)
            {
                _cBack.SetNoFileList(null);
            }

        }

        /// <summary>
        /// Gathers the no-file names of Dark, Air, Cell and Background in that order and drops
        /// duplicates while keeping first occurrences. For example, Dark ["a","b"] and Air
        /// ["b","c"] give ["a","b","c"]. Each non-null category's NoFiles must be non-null, because
        /// its Length is read.
        /// </summary>
        public string[] GetNoEntryFileAll()
        {
            List<string> liRetVal = new List<string>();
            List<string> liFile = new List<string>();
            if (_cDark != null && _cDark.NoFiles.Length > 0)
            {
                liRetVal.AddRange(_cDark.NoFiles);
            }

            if (_cAir != null && _cAir.NoFiles.Length > 0)
            {
                liRetVal.AddRange(_cAir.NoFiles);
            }

            if (_cCell != null && _cCell.NoFiles.Length > 0)
            {
                liRetVal.AddRange(_cCell.NoFiles);
            }

            if (_cBack != null && _cBack.NoFiles.Length > 0)
            {
                liRetVal.AddRange(_cBack.NoFiles);
            }
            for (int iCnt = 0; iCnt < liRetVal.Count; iCnt++)
            {
                // The comparison uses exact string equality, so names differing only in case are
                // both kept.
                if (Array.IndexOf(liFile.ToArray(), liRetVal[iCnt]) < 0)
                {
                    liFile.Add(liRetVal[iCnt]);
                }
            }

            return liFile.ToArray();
        }
    }
}
