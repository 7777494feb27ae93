/*
 * Holds the state shared by the subtraction calculators: the background, cell and sample inputs,
 * the conversion factor, the result list and the last error. The Set...Info methods build each
 * input from a file path and a multiplier and report failure through ErrMsg when the loaded data
 * is empty. Derived classes such as clsSubtract3Func read these inputs and write m_arrDataParam,
 * which Data exposes as a copy.
 */
using clsImgAggrPrj;
using System.Collections.Generic;

namespace SAngler
{
    /// <summary>
    /// 処理演算を内包する基底クラス
    /// </summary>
    public class clsSubtractBaseFunc
    {
        //--------------------------------------------
        // member value
        //--------------------------------------------

        /// <summary>方式</summary>
        protected emSubtractType m_emType;
        /// <summary>校正方式</summary>
        protected emAbsBaseType m_emCfType;


        /// <summary>Backgrounデータクラス</summary>
        protected clsSubtractFileInfo m_cBackground;
        /// <summary>Cellデータクラス</summary>
        protected clsSubtractFileInfo m_cCell;
        /// <summary>Sampleデータクラス</summary>
        protected clsSubtractFileInfo m_cSample;

        //--------------------------------------------
        // Get/Set property
        //--------------------------------------------

        /// <summary>
        /// Background情報クラス
        /// </summary>
        public clsSubtractFileInfo Background
        {
            get { return m_cBackground; }
            // Assigning through this setter bypasses the empty-data check done by
            // SetBackgroundInfo; the same holds for Cell and Sample.
            set { m_cBackground = value; }
        }

        /// <summary>
        /// Cell情報クラス
        /// </summary>
        public clsSubtractFileInfo Cell
        {
            get { return m_cCell; }
            set { m_cCell = value; }
        }

        /// <summary>
        /// Sample情報クラス
        /// </summary>
        public clsSubtractFileInfo Sample
        {
            get { return m_cSample; }
            set { m_cSample = value; }
        }

        //--------------------------------------------
        // member value
        //--------------------------------------------

        /// <summary>出力方式</summary>
        protected emOutputType m_emOutput = emOutputType.Invalid;
        /// <summary>変換係数</summary>
        protected double m_dConversionFactor = 1.0;

        /// <summary>
        /// 指数近似数の値
        /// </summary>
        public double ConversionFactor
        {
            get { return m_dConversionFactor; }
            set { this.m_dConversionFactor = value; }
        }

        /// <summary>計算後データリスト</summary>
        protected List<clsDatDataParam> m_arrDataParam = new List<clsDatDataParam>();

        /// <summary>計算後データを返す配列</summary>
        public clsDatDataParam[] Data
        {
            // Data and ErrFile return a new array on each read, so callers cannot change the
            // stored lists.
            get { return m_arrDataParam.ToArray(); }
        }

        /// <summary>エラー時の情報リスト</summary>
        protected List<string> m_arrErrFile = new List<string>();

        /// <summary>エラー時の情報を返す配列</summary>
        public string[] ErrFile
        {
            get { return m_arrErrFile.ToArray(); }
        }

        /// <summary>エラー時の理由</summary>
        protected string m_sErrMsg = "";

        /// <summary>エラー時の理由文字列を返す</summary>
        public string ErrMsg
        {
            get { return m_sErrMsg; }
        }

        /// <summary>クラスコンストラクタ</summary>
        /// <param name="emType">方式</param>
        /// <param name="emCfType">校正方式</param>
        /// <param name="emOutput">出力方式</param>
        public clsSubtractBaseFunc(emSubtractType emType
                                        , emAbsBaseType emCfType
                                        , emOutputType emOutput)
        {
            m_emType = emType;
            m_emCfType = emCfType;
            // Records only the processing types; the three inputs stay null until set.
            m_emOutput = emOutput;
        }

        /// <summary>クラスデストラクタ</summary>
        ~clsSubtractBaseFunc()
        {
            // Set null.
            m_cBackground = null;
            m_cCell = null;
            m_cSample = null;

            m_arrDataParam = null;

            System.GC.Collect();
        }

        /// <summary>
        /// Backgroundデータ読み込み
        /// </summary>
        /// <param name="sFile">ファイルパス</param>
        /// <param name="dMulti">Multi値</param>
        public bool SetBackgroundInfo(string sFile, double dMulti)
        {
            bool bRes = true;
            // Background and cell are built with -1 in the position where the sample receives its
            // concentration.
            m_cBackground = new clsSubtractFileInfo(sFile, -1, dMulti);

            if (m_cBackground.Data.Length == 0)
            {
                // Empty data counts as a load failure. The object's ErrMsg is copied and the field
                // is reset to null, so the input must be loaded again before use.
                this.m_sErrMsg = m_cBackground.ErrMsg;
                bRes = false;
                m_cBackground = null;
            }

            return bRes;
        }

        /// <summary>
        /// Cellデータ読み込み
        /// </summary>
        /// <param name="sFile">ファイルパス</param>
        /// <param name="dMulti">Multi値</param>
        public bool SetCellInfo(string sFile, double dMulti)
        {
            bool bRes = true;
            m_cCell = new clsSubtractFileInfo(sFile, -1, dMulti);

            if (m_cCell.Data.Length == 0)
            {
                this.m_sErrMsg = m_cCell.ErrMsg;
                bRes = false;
                m_cCell = null;
            }

            return bRes;
        }

        /// <summary>
        /// Sampleデータ読み込み
        /// </summary>
        /// <param name="sFile">ファイルパス</param>
        /// <param name="dConc">質量比</param>
        /// <param name="dMulti">Multi値</param>
        public bool SetSampleInfo(string sFile, double dConc, double dMulti)
        {
            bool bRes = true;
            m_cSample = new clsSubtractFileInfo(sFile, dConc, dMulti);

            if (m_cSample.Data.Length == 0)
            {
                this.m_sErrMsg = m_cSample.ErrMsg;
                // Unlike background and cell, the sample object is kept even when its data is
                // empty; only ErrMsg and the return value signal the failure.
                bRes = false;
            }

            return bRes;
        }
    }   // End of class.
}
