/*
 * Adds to the base writer the per-category measurement state that detailed result files print.
 * This state is one result record for each of seven categories (Dark, Air, Cell, Background,
 * Water, Gc, Sample), a transmittance for each of them except Dark, a facility name, and the I0
 * and I1 area names. Callers store records with SetOutputCategoryResult and read them back with
 * GetOutputCategoryResult; both dispatch on the category to the matching field. Derived writers
 * call GetOutputCounterFileInfo to turn a stored record into a block of comment lines, titled
 * through GetCategoryString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Dark/Air/Cell/Back/Water/Gc/Sampleの結果出力クラス
    /// </summary>
    public class clsOutputCategory : clsOutputBase
    {
        /// <summary>カテゴリ結果情報[DARK]</summary>
        protected stCategoryOutputResult _stDark = new stCategoryOutputResult();
        /// <summary>カテゴリ結果情報[AIR]</summary>
        protected stCategoryOutputResult _stAir = new stCategoryOutputResult();
        /// <summary>カテゴリ結果情報[CELL]</summary>
        protected stCategoryOutputResult _stCell = new stCategoryOutputResult();
        /// <summary>カテゴリ結果情報[BACK]</summary>
        protected stCategoryOutputResult _stBack = new stCategoryOutputResult();
        /// <summary>カテゴリ結果情報[WATER]</summary>
        protected stCategoryOutputResult _stWater = new stCategoryOutputResult();
        /// <summary>カテゴリ結果情報[Gc]</summary>
        protected stCategoryOutputResult _stGc = new stCategoryOutputResult();
        /// <summary>カテゴリ結果情報[Sample]</summary>
        protected stCategoryOutputResult _stSample = new stCategoryOutputResult();

        /// <summary>施設ID</summary>
        protected string m_sFacilityId = "";
        /// <summary>施設名</summary>
        protected string m_sFacility = "";
        /// <summary>I0エリアID</summary>
        protected string m_sCol0Id = "";
        /// <summary>I0エリア</summary>
        protected string m_sCol0 = "";
        /// <summary>I1エリアID</summary>
        protected string m_sCol1Id = "";
        /// <summary>I1エリア</summary>
        protected string m_sCol1 = "";

        /// <summary>
        /// 空気の透過率の強度を取る時の基準区分
        /// </summary>
        protected emFileCategory m_emTransmittanceStandardCategory = emFileCategory.Air;

        /// <summary>
        /// カテゴリ結果情報生成
        /// </summary>
        /// <param name="emType">出力データ種別</param>
        /// <param name="sApplication">アプリケーション名</param>
        /// <param name="sVersion">バージョン</param>
        public clsOutputCategory(emOutputDataType emType, string sApplication, string sVersion)
            : base(emType, sApplication, sVersion)
        {
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsOutputCategory()
        {
        }

        /// <summary>
        /// 施設情報の設定
        /// </summary>
        /// <param name="sFacilityId">施設ID</param>
        /// <param name="sFacility">施設名</param>
        public void SetFacilityInfo(string sFacilityId, string sFacility)
        {
            // Both values are kept; clsOutputAbs prints only the name, in its "# Facility:" line.
            m_sFacilityId = sFacilityId;
            m_sFacility = sFacility;
        }

        /// <summary>
        /// 領域情報の設定
        /// </summary>
        /// <param name="b0">I0領域フラグ</param>
        /// <param name="sColId">領域ID</param>
        /// <param name="sCol">領域名</param>
        public void SetColInfo(bool b0, string sColId, string sCol)
        {
            // true stores the I0 area and false the I1 area; for example, SetColInfo(true, id,
            // "A") followed by SetColInfo(false, id2, "B") prints "# I0 cnt: A, I1 cnt: B".
            if (b0)
            {
                m_sCol0Id = sColId;
                m_sCol0 = sCol;
            }
            else
            {
                m_sCol1Id = sColId;
                m_sCol1 = sCol;
            }
        }

        /// <summary>
        /// カテゴリ結果情報の取得
        /// </summary>
        /// <param name="emCat">区分</param>
        /// <param name="retResult">カテゴリ結果情報（返却用）</param>
        /// <returns>処理の成否</returns>
        public bool GetOutputCategoryResult(emFileCategory emCat, ref stCategoryOutputResult retResult)
        {
            // retResult is replaced by a fresh record first, so for a category not listed below
            // the caller gets that empty record together with false.
            bool bRet = false;
            retResult = new stCategoryOutputResult();
            switch (emCat)
            {
                case emFileCategory.Dark:
                    // Returns a record rebuilt from the six stored fields instead of handing out
                    // the field itself; the same pattern is used for every category.
                    retResult = new stCategoryOutputResult
                        (_stDark.emCat, _stDark.sCounterFile, _stDark.arrFiles, _stDark.dAverage, _stDark.dI0Average, _stDark.dI1Average);
                    bRet = true;
                    break;
                case emFileCategory.Air:
                    retResult = new stCategoryOutputResult
                        (_stAir.emCat, _stAir.sCounterFile, _stAir.arrFiles, _stAir.dAverage, _stAir.dI0Average, _stAir.dI1Average);
                    bRet = true;
                    break;
                case emFileCategory.Cell:
                    retResult = new stCategoryOutputResult
                        (_stCell.emCat, _stCell.sCounterFile, _stCell.arrFiles, _stCell.dAverage, _stCell.dI0Average, _stCell.dI1Average);
                    bRet = true;
                    break;
                case emFileCategory.Background:
                    retResult = new stCategoryOutputResult
                        (_stBack.emCat, _stBack.sCounterFile, _stBack.arrFiles, _stBack.dAverage, _stBack.dI0Average, _stBack.dI1Average);
                    bRet = true;
                    break;
                case emFileCategory.Water:
                    retResult = new stCategoryOutputResult
                        (_stWater.emCat, _stWater.sCounterFile, _stWater.arrFiles, _stWater.dAverage, _stWater.dI0Average, _stWater.dI1Average);
                    bRet = true;
                    break;
                case emFileCategory.Gc:
                    retResult = new stCategoryOutputResult
                        (_stGc.emCat, _stGc.sCounterFile, _stGc.arrFiles, _stGc.dAverage, _stGc.dI0Average, _stGc.dI1Average);
                    bRet = true;
                    break;
                case emFileCategory.Sample:
                    retResult = new stCategoryOutputResult
                       (_stSample.emCat, _stSample.sCounterFile, _stSample.arrFiles, _stSample.dAverage, _stSample.dI0Average, _stSample.dI1Average);
                    bRet = true;
                    break;
                default:
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// 結果値の設定
        /// </summary>
        /// <param name="emCat">区分</param>
        /// <param name="stResult">カテゴリ結果情報</param>
        /// <param name="iIndex">列</param>
        public void SetOutputCategoryResult(emFileCategory emCat, stCategoryOutputResult stResult, int iIndex = 0)
        {
            // The record is rebuilt from the six fields of stResult; a category not listed below
            // is ignored without any signal to the caller.
            switch (emCat)
            {
                case emFileCategory.Dark:
                    _stDark = new stCategoryOutputResult
                        (stResult.emCat, stResult.sCounterFile, stResult.arrFiles, stResult.dAverage, stResult.dI0Average, stResult.dI1Average);
                    break;
                case emFileCategory.Air:
                    _stAir = new stCategoryOutputResult
                        (stResult.emCat, stResult.sCounterFile, stResult.arrFiles, stResult.dAverage, stResult.dI0Average, stResult.dI1Average);
                    break;
                case emFileCategory.Cell:
                    _stCell = new stCategoryOutputResult
                        (stResult.emCat, stResult.sCounterFile, stResult.arrFiles, stResult.dAverage, stResult.dI0Average, stResult.dI1Average);
                    break;
                case emFileCategory.Background:
                    _stBack = new stCategoryOutputResult
                        (stResult.emCat, stResult.sCounterFile, stResult.arrFiles, stResult.dAverage, stResult.dI0Average, stResult.dI1Average);
                    break;
                case emFileCategory.Water:
                    _stWater = new stCategoryOutputResult
                        (stResult.emCat, stResult.sCounterFile, stResult.arrFiles, stResult.dAverage, stResult.dI0Average, stResult.dI1Average);
                    break;
                case emFileCategory.Gc:
                    _stGc = new stCategoryOutputResult
                        (stResult.emCat, stResult.sCounterFile, stResult.arrFiles, stResult.dAverage, stResult.dI0Average, stResult.dI1Average);
                    break;
                case emFileCategory.Sample:
                    _stSample = new stCategoryOutputResult
                       (stResult.emCat, stResult.sCounterFile, stResult.arrFiles, stResult.dAverage, stResult.dI0Average, stResult.dI1Average);
                    break;
                default:
                    break;
            }
        }

        /// <summary>空気の透過率</summary>
        public double TransmittanceAir
        {
            // The transmittances are plain properties that read 0 until set; nothing here checks
            // their range.
            get;
            set;
        }

        /// <summary>cellの透過率</summary>
        public double TransmittanceCell
        {
            get;
            set;
        }

        /// <summary>Waterの透過率の透過率</summary>
        public double TransmittanceWater
        {
            get;
            set;
        }

        /// <summary>Backの透過率の透過率</summary>
        public double TransmittanceBackground
        {
            get;
            set;
        }

        /// <summary>Sampleの透過率の透過率</summary>
        public double TransmittanceSample
        {
            get;
            set;
        }

        /// <summary>GCの透過率の透過率</summary>
        public double TransmittanceGc
        {
            get;
            set;
        }

        /// <summary>
        /// カテゴリ文字列の取得
        /// </summary>
        /// <param name="emCat">カテゴリ</param>
        /// <param name="bOmit">略語利用フラグ</param>
        /// <returns>カテゴリ文字列</returns>
        protected string GetCategoryString(emFileCategory emCat, bool bOmit)
        {
            // Gc is always titled "GC". With bOmit set, Background becomes "Back" and Sample
            // becomes "Samp", and every other category uses its enum name; for example,
            // (Background, false) gives "Background" and (Background, true) gives "Back".
            string sStr = "";

            if (emCat.Equals(emFileCategory.Gc))
            {
                sStr = "GC";
            }
            else
            {
                sStr = emCat.ToString();
            }

            if (bOmit)
            {
                switch (emCat)
                {
                    case emFileCategory.Background:
                        sStr = "Back";
                        break;
                    case emFileCategory.Sample:
                        sStr = "Samp";
                        break;
                    case emFileCategory.Gc:
                        sStr = "GC";
                        break;
                    default:
                        break;
                }
            }
            return sStr;
        }

        /// <summary>
        /// 区分のカウンタファイルと対象ファイル情報の取得
        /// </summary>
        /// <param name="emCat">区分</param>
        /// <param name="iIndex">列</param>
        /// <returns>結果ファイル</returns>
        protected string[] GetOutputCounterFileInfo(emFileCategory emCat, int iIndex = 0)
        {
            List<string> arrLines = new List<string>();

            stCategoryOutputResult stResult = new stCategoryOutputResult();
            // Only a category that GetOutputCategoryResult handles produces lines; otherwise an
            // empty array is returned, and AddRange in callers then adds nothing.
            if (GetOutputCategoryResult(emCat, ref stResult))
            {
                string sLine2 = "";
                string sStr = GetCategoryString(emCat, false);
                bool bNone = true;
                string sCounterFile = "";
                //カウンタ
                if (stResult.sCounterFile != null)
                {
                    // A null or zero-length counter file name leaves bNone true, so the line reads
                    // "Counter file: None".
                    sCounterFile = stResult.sCounterFile;
                    if (sCounterFile.Length != 0)
                    {
                        bNone = false;
                    }
                }
                if (bNone)
                {
                    sCounterFile = "None";
                }

                // A block is a title line, a counter-file line, an optional file list, then "##".
                sLine2 = "# " + sStr;
                arrLines.Add(sLine2);
                sLine2 = "# Counter file: " + sCounterFile;
                arrLines.Add(sLine2);
                if (stResult.arrFiles != null)
                {
                    // The file list is written only when at least one file is recorded, and a null
                    // array is treated the same as an empty one.
                    if (stResult.arrFiles.Length != 0)
                    {
                        int ii = stResult.arrFiles.Length;
                        // The count text comes from getFileNumStr; for example, two files give the
                        // header "# File ... " plus getFileNumStr(2), followed by two "#  - "
                        // lines in stored order.
                        string sNum = clsCommonUtil.getFileNumStr(ii);
                        sLine2 = "# File ... " + sNum;
                        arrLines.Add(sLine2);
                        for (int jj = 0; jj < ii; jj++)
                        {
                            sLine2 = "#  - " + stResult.arrFiles[jj];
                            arrLines.Add(sLine2);
                        }
                    }
                }
                // Every block closes with "##", which separates it from the next block in the
                // output.
                arrLines.Add("##");
            }
            return arrLines.ToArray();
        }

        /// <summary>
        /// 区分のアルファベット文字列の取得
        /// </summary>
        /// <param name="emCat">区分</param>
        /// <param name="bLower">大文字・小文字区分（true:小、false:大）</param>
        /// <returns>アルファベット文字列</returns>
        private string GetIdAlphabetStr(emFileCategory emCat, bool bLower)
        {
            // The enum's integer value plus 1 is passed, so the category whose value is 0 maps to
            // 1.
            string sAlphabet = clsCommonUtil.getIdAlphabetStr((int)emCat + 1, bLower);
            return sAlphabet;
        }
    }
}
