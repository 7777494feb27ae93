/*
 * Builds an averaged profile by folding several dat files into one running table keyed by Col1.
 * AverageDatFile loads each path and hands it to SetDatDataParamEx. That method merges the file's
 * points into m_arrData as a count, a sum of Col2 and a sum of squared Col3 per Col1 value,
 * re-sorts the table and records the file name. The table and file list are never cleared here, so
 * repeated calls keep accumulating. Output ends up as the output type shared by the loaded files,
 * or NONE when they differ.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAngler
{
    /// <summary>
    /// 平均プロファイル作成
    /// </summary>
    public class clsDatAverageFunc
    {
        private string m_sOutputName = "";//出力ファイル名
        public string OutputName { get { return m_sOutputName; } set { m_sOutputName = value; } }

        private emOutputType m_emOutputType = emOutputType.NONE;//出力タイプ
        public emOutputType Output { get { return m_emOutputType; } set { m_emOutputType = value; } }

        /// <summary>
        /// 使用されたDatFile群
        /// </summary>
        private List<string> m_arrFile = new List<string>();
        public string[] Files
        {
            get { return m_arrFile.ToArray(); }
            // Appends to the current list rather than replacing it; only null empties it.
            set
            {
                if (value == null) { m_arrFile.Clear(); return; }
                m_arrFile.AddRange(value);
            }
        }
        /// <summary>
        /// DatFileの加算、標準偏差二乗計算済みデータ
        /// </summary>
        private List<clsDatDataParamEx> m_arrData = new List<clsDatDataParamEx>();
        public clsDatDataParamEx[] Datas
        {
            get { return m_arrData.ToArray(); }
            // Same rule as Files: assignment appends the given entries and null clears the table.
            set
            {
                if (value == null) { m_arrData.Clear(); return; }
                m_arrData.AddRange(value);
            }
        }
        private string m_sErrMsg = "";
        public string ErrMsg { get { return m_sErrMsg; } }

        public clsDatAverageFunc Clone()
        {
            clsDatAverageFunc cFunc = new clsDatAverageFunc();
            cFunc.m_sOutputName = m_sOutputName;
            cFunc.m_emOutputType = m_emOutputType;
            // New lists are made so that later adds or sorts on the clone do not grow or reorder
            // this instance's lists.
            cFunc.m_arrFile = new List<string>(m_arrFile);
            cFunc.m_arrData = new List<clsDatDataParamEx>(m_arrData);
            return cFunc;
        }
        /// <summary>
        /// 平均DatFileを作成する
        /// </summary>
        /// <param name="arrFile"></param>
        /// <returns></returns>
        public bool AverageDatFile(string[] arrFile)
        {
            bool bRet = true;
            emOutputType cOutputType = emOutputType.NONE;
            try
            {
                // A null arrFile throws here and is reported through ErrMsg with a false return.
                for (int i = 0; i < arrFile.Length; i++)
                {
                    clsDatFile cFile = new clsDatFile();
                    if (!cFile.LoadDatFile(arrFile[i]))
                    {
                        // A load failure returns false without setting ErrMsg or Output, and
                        // points from files read before it stay merged in m_arrData.
                        return false;
                    }
                    SetDatDataParamEx(cFile);

                    //出力タイプが同一か調査する
                    if (i == 0) cOutputType = cFile.OutputType;
                    else
                    {
                        if (cOutputType != cFile.OutputType)
                            cOutputType = emOutputType.NONE;
                    }
                }
                // With an empty array the loop never runs and Output becomes NONE.
                m_emOutputType = cOutputType;
            }
            catch (Exception e)
            {
                m_sErrMsg = e.Message;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// DatFileの加算、標準偏差二乗計算を行う
        /// </summary>
        /// <param name="cFile"></param>
        public void SetDatDataParamEx(clsDatFile cFile)
        {
            for (int i = 0; i < cFile.Data.Length; i++)
            {
                clsDatDataParam cFileParam = cFile.Data[i];

                int iIndex = -1;//運動量が一致するインデックス格納

                // Looks for an existing entry by exact Col1 equality, and only the first match is
                // used.
                List<int> idx =
                    (from item in m_arrData.Select((item, index) => new { item, index })
                     where item.item.DatData.Col1 == cFileParam.Col1
                     select item.index).ToList();

                if (idx.Count > 0) iIndex = idx[0];

                if (iIndex >= 0)//一致するものがある場合
                {
                    // Example: points at Col1 0.5 from two files, with Col2 of 10 and 12 and Col3
                    // of 3 and 4, end as Count 2, Col2 22 and Col3 9 + 16 = 25.
                    m_arrData[iIndex].Count++;
                    m_arrData[iIndex].DatData.Col2 += cFileParam.Col2;
                    m_arrData[iIndex].DatData.Col3 += Math.Pow(cFileParam.Col3, 2);
                }
                else//ない場合
                {
                    clsDatDataParamEx cData = new clsDatDataParamEx();
                    cData.Count = 1;
                    cData.DatData.Col1 = cFileParam.Col1;
                    cData.DatData.Col2 = cFileParam.Col2;
                    cData.DatData.Col3 = Math.Pow(cFileParam.Col3, 2);
                    m_arrData.Add(cData);
                }
            }
            // Sorting after every file keeps m_arrData in ascending Col1 order for readers of
            // Datas.
            SortCol1();
            m_arrFile.Add(cFile.FileName);
        }
        /// <summary>
        /// Col1(運動量)にて、ソートを掛ける
        /// </summary>
        public void SortCol1() { m_arrData.Sort(new Comparison<clsDatDataParamEx>(Col1ByID)); }
        /// <summary>
        /// みかけ運動量をソートするような
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private static int Col1ByID(clsDatDataParamEx a, clsDatDataParamEx b)
        {
            // Col1 is scaled to integers before comparing, so momenta closer than 1e-7 compare
            // equal.
            long i = (long)(a.DatData.Col1 * Math.Pow(10, 7));
            // The cast truncates toward zero, so 0.12345678 and 0.12345679 both become 1234567.
            // List.Sort is unstable, so entries that tie this way may come out in either order.
            long j = (long)(b.DatData.Col1 * Math.Pow(10, 7));
            return i.CompareTo(j);
        }
    }
}
