/*
 * Writes the result of a clsDatAverageFunc average as a text file. A "#" header gives the date,
 * application version, type, x-axis output type and source files, followed by one tab-separated
 * row per averaged point. SetData must be called before OutputData, which takes OutputType from
 * the stored data and writes through the base WriteLines.
 */
using System;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 平均化処理の付加情報を適宜保存するクラス
    /// </summary>
    public class clsOutputDatAverage : clsOutputBase
    {
        #region メンバー変数
        /// <summary>
        /// 出力するデータ
        /// </summary>
        private clsDatAverageFunc m_cData;
        #endregion
        #region 初期化、破棄
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sApplication">アプリケーション名</param>
        /// <param name="sVersion">バージョン</param>
        public clsOutputDatAverage(string sApplication, string sVersion)
            : base(emOutputDataType.DatAverage, sApplication, sVersion)
        {
            return;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsOutputDatAverage() { }
        #endregion
        #region 公開関数
        /// <summary>
        /// 出力するデータを設定する
        /// </summary>
        /// <param name="cData"></param>
        public void SetData(clsDatAverageFunc cData)
        {
            // Stores a clone, so later changes to the caller's object do not alter what OutputData
            // writes. A null cData throws here.
            m_cData = cData.Clone();
        }
        /// <summary>
        /// データを出力する
        /// </summary>
        public bool OutputData()
        {
            m_arrLines.Clear();

            // 共通情報
            string sLine = "";
            m_sDate = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");
            sLine = "# Date: " + m_sDate; 
            m_arrLines.Add(sLine);
            sLine = "# " + m_sApplication + " Version: " + m_sVersion;
            m_arrLines.Add(sLine);
            sLine = "# Type: " + m_emType.ToString();
            m_arrLines.Add(sLine);

            // OutputType is copied from the data before GetOutputString reads it for the x-axis
            // line.
            OutputType = m_cData.Output;

            sLine = "# X axis OutputType: " + GetOutputString();
            m_arrLines.Add(sLine);
            for (int i = 0; i < m_cData.Files.Length; i++)
            {
                sLine = "# File: " + m_cData.Files[i];
                m_arrLines.Add(sLine);
            }
            m_arrLines.Add("##");

            sLine = "# Number of DATA: " + m_cData.Datas.Length.ToString();
            m_arrLines.Add(sLine);
            for (int i = 0; i < m_cData.Datas.Length; i++)
            {
                clsDatDataParamEx cRef = m_cData.Datas[i];
                // Each row is Col1, then Col2 divided by Count, then the square root of Col3
                // divided by Count. For Count 4, Col2 40 and Col3 16 the row is Col1, 10 and 1.
                sLine = cRef.DatData.Col1 + "\t" + cRef.DatData.Col2 / cRef.Count + "\t" + (System.Math.Sqrt(cRef.DatData.Col3) / cRef.Count);
                m_arrLines.Add(sLine);
            }
            return WriteLines(m_sOutputFile, m_arrLines.ToArray());
        }
        #endregion
    }
}
