/*
 * Holds one analysis entry: its flags, id, color number, file name, output title, date and
 * classification, plus two clsAnalysisData objects kept side by side. Clone builds a new entry and
 * Clear resets this one to the same defaults the field initializers set.
 */
using System;
using emAnaPltMode = SAngler.emAnaPltMode;

namespace SAngler
{
    /// <summary>
    /// 分析データ格納クラス
    /// </summary>
    public class clsAnalysisInfo : ICloneable
    {
        /// <summary>
        /// 表示調整情報
        /// </summary>
        public bool bEnable = false;
        public string sId = "";
        /// <summary>
        /// 標準物質
        /// </summary>
        public bool bStd = false;
        public int iColor = 0;
        public string sFileName = "";
        /// <summary>
        /// 出力タイトル
        /// </summary>
        public string sOutputType = "";
        public string sDate = "";
        /// <summary>
        /// データ分類
        /// </summary>
        public emAnaPltMode emClass = emAnaPltMode.None;
        /// <summary>
        /// Each new instance gets its own data objects, so two entries never start out sharing one.
        /// </summary>
        public clsAnalysisData cOrgData = new clsAnalysisData();
        public clsAnalysisData cShowData = new clsAnalysisData();
        /// <summary>
        /// データの複合
        /// </summary>
        /// <returns></returns>
        public clsAnalysisInfo Clone()
        {
            // Plain values are copied directly, while both data objects go through
            // clsAnalysisData.Clone, so how deep that copy goes rests on that method.
            return new clsAnalysisInfo
            {
                bEnable = this.bEnable,
                sId = this.sId,
                bStd = this.bStd,
                iColor = this.iColor,
                sFileName = this.sFileName,
                sOutputType = this.sOutputType,
                sDate = this.sDate,
                emClass = this.emClass,
                cOrgData = this.cOrgData.Clone(),
                cShowData = this.cShowData.Clone(),
            };
        }

        /// <summary>
        /// Clone用ISO宣言
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Callers that only see ICloneable get the same copy, typed as object.
            return this.Clone();
        }

        /// <summary>
        /// 空格納
        /// </summary>
        public void Clear()
        {
            this.bEnable = false;
            this.sId = "";
            this.bStd = false;
            this.iColor = 0;
            this.sFileName = "";
            this.sOutputType = "";
            this.sDate = "";
            this.emClass = emAnaPltMode.None;
            // The existing data objects are emptied in place rather than replaced, so any other
            // code holding these references sees them cleared too.
            this.cOrgData.Clear();
            this.cShowData.Clear();
        }
    }
}
