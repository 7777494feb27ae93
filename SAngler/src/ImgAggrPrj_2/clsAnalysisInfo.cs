/*
 * Holds one analysis entry: an enable flag, text fields, a standard flag, a color value and a
 * plot-mode class, plus two clsAnalysisData objects, cOrgData and cShowData. Clone builds a new
 * instance field by field, and Clear resets the same fields in place, so a newly added field needs
 * handling in both.
 */
using System;

namespace ImgAggrPrj_2
{
    public class clsAnalysisInfo : ICloneable
    {
        public bool bEnable         = false;

        public string sId           = "";
        public string sFileName     = "";
        public string sOutputType   = "";
        public string sDate         = "";
        public bool bStd            = false;
        public int iColor           = 0;
        public emAnaPltMode emClass = emAnaPltMode.None;

        public clsAnalysisData cOrgData     = new clsAnalysisData();    // 元データ
        public clsAnalysisData cShowData    = new clsAnalysisData();    // 登録データ

        /// <summary>
        /// 複製オブジェクトを作成する
        /// </summary>
        public clsAnalysisInfo Clone()
        {
            // Strings are immutable, so copying their references is enough; the two data objects
            // are passed to their own Clone instead of being shared.
            clsAnalysisInfo retObj = new clsAnalysisInfo()
            {
                bEnable     = this.bEnable,
                sId         = this.sId,
                bStd        = this.bStd,
                iColor      = this.iColor,
                sFileName   = this.sFileName,
                sOutputType = this.sOutputType,
                sDate       = this.sDate,
                emClass     = this.emClass,

                cOrgData    = this.cOrgData.Clone(),
                cShowData   = this.cShowData.Clone()
            };

            return retObj;
        }
        /// <summary>
        /// 複製オブジェクトを作成する
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        public void Clear()
        {
            this.bEnable        = false;
            this.sId            = "";
            this.bStd           = false;
            this.iColor         = 0;
            this.sFileName      = "";
            this.sOutputType    = "";
            this.sDate          = "";
            this.emClass        = emAnaPltMode.None;

            // The existing data objects are emptied rather than replaced, so references to
            // cOrgData or cShowData held elsewhere still point at these same objects.
            this.cOrgData.Clear();
            this.cShowData.Clear();
        }

    }
}
