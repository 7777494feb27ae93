/*
 * Turns one detector image into aggregate values for a set of regions. The caller first supplies
 * mask data and region coordinate arrays through the setters, then calls FuncAggregate with the
 * image. FuncAggregate copies the image into a clsImgData, computes one clsAggregateData per
 * non-null coordinate array and stores the results in a fresh clsImgAggr exposed as Aggr. If no
 * computed region has a non-zero average, Aggr is left with no results.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SAngler
{
    /// <summary>
    /// EigerHDF5ファイルフォーマットから論文に沿ったデータを抽出する
    /// </summary>
    public class clsEigerHdfAggregate
    {
        private bool _Debug;
        
        /// <summary>
        /// 解析情報
        /// </summary>
        public clsImgAggr Aggr { get; private set; }
        /// <summary>
        /// 出力順番
        /// </summary>
        public clsEigerHdfOrder OutputOrder { get; private set; }
        
        /// <summary>
        /// マスク情報
        /// （ビーム位置、キャピラリ/サファイヤ位置）
        /// </summary>
        public int[][] MaskData { get; private set; }
        /// <summary>
        /// 集計情報
        /// </summary>
        public Point[][] CoordinateData { get; private set; }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        /// <summary>
        /// エラー時のスタックトレース
        /// </summary>
        public string ErrTrace { get; private set; } = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsEigerHdfAggregate(bool bDebug)
        {
            _Debug = bDebug;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsEigerHdfAggregate()
        {
            // The finalizer only drops the references to Aggr and OutputOrder and releases nothing
            // else.
            Aggr = null;
            OutputOrder = null;
        }

        /// <summary>
        /// 現在の設定値をセット
        /// </summary>
        /// <param name="cOrder">設定済みの出力並び</param>
        public void SetOrder(clsEigerHdfOrder cOrder)
        {
            // The order object is stored by reference, not copied, so later changes the caller
            // makes to it show through OutputOrder.
            OutputOrder = cOrder;
        }
        /// <summary>
        /// 現在の設定値をセット
        /// </summary>
        /// <param name="arrMask">設定済みのマスク情報</param>
        public void SetMaskData(int[][] arrMask)
        {
            // MaskData is cleared first, so a null argument leaves it null instead of keeping the
            // previous mask.
            MaskData = null;

            if (arrMask != null)
            {
                MaskData = new int[arrMask.Length][];
                for (int i = 0; i < arrMask.Length; i++)
                {
                    MaskData[i] = new int[arrMask[i].Length];
                    Array.Copy(arrMask, MaskData, arrMask.Length);
                }
            }
        }
        /// <summary>
        /// 現在の設定値をセット
        /// </summary>
        /// <param name="arrCoord">設定済みの座標</param>
        public void SetCoordinateData(Point[][] arrCoord)
        {
            // CoordinateData is cleared first, so a null argument leaves it null instead of
            // keeping the previous coordinates.
            CoordinateData = null;

            if (arrCoord != null)
            {
                CoordinateData = new Point[arrCoord.Length][];
                for (int i = 0; i < arrCoord.Length; i++)
                {
                    CoordinateData[i] = new Point[arrCoord[i].Length];
                    Array.Copy(arrCoord, CoordinateData, arrCoord.Length);
                }
            }
        }

        /// <summary>
        /// 集計データ取得
        /// </summary>
        /// <param name="arrData">イメージデータ</param>
        /// <param name="iItemNum">配列に対する出力順位</param>
        /// <param name="dSignificant">有意な値割合（実験時は0.33, 0%遷移の時は0.1）</param>
        /// <returns>集計データ</returns>
        private clsAggregateData[] GetAggregateData(double[][] arrData, int iItemNum, double dSignificant)
        {
            List<clsAggregateData> arrOut = new List<clsAggregateData>();
            List<string> arrErr = new List<string>();

            // 画像データ格納処理
            clsImgData imgData = new clsImgData();
            // Width comes from the first row and Height from the row count, so arrData must have
            // at least one row. Each row is copied, so later changes to the caller's array do not
            // affect the computation.
            imgData.Width = arrData[0].Length;
            imgData.Height = arrData.Length;
            imgData.arrData = new double[arrData.Length][];
            for (int y = 0; y < arrData.Length; y++)
            {
                imgData.arrData[y] = new double[arrData[y].Length];
                Array.Copy(arrData[y], imgData.arrData[y], arrData[y].Length);
            }

            // The image's minimum and maximum are computed once on the copy, before any region
            // uses it.
            imgData.setDataMaxMin();

            string sTemp = "";
            // CoordinateData must have been set through SetCoordinateData, since its Length is
            // read without a null check. A null entry is skipped but still uses up its index, so
            // the region numbers passed on stay tied to positions in CoordinateData.
            for (int i = 0; i < CoordinateData.Length; i++)
            {
                Point[] arrPt = CoordinateData[i];
                if (arrPt != null)
                {
                    sTemp = "";
                    string sWarn = "";
                    string sStatus = "";

                    // Region number i + 1 is 1-based, so the third coordinate array is region 3. A
                    // region is kept only when SetAggregateDist returns true, and the 0 and false
                    // arguments are the same for every region.
                    clsAggregateData cAgg = new clsAggregateData();
                    // 集計データの算出
                    if (cAgg.SetAggregateDist(imgData, arrPt, MaskData, (i + 1), iItemNum, 0
                        , dSignificant, false, ref sTemp, ref sWarn, ref sStatus))
                    {
                        arrOut.Add(cAgg);
                    }
                    cAgg = null;

                    if (0 < sTemp.Length)
                    {
                        arrErr.Add(sTemp);
                    }
                }
            }

            // Counts results whose Average is non-zero; if there are none, every result is
            // dropped. Averages of 0, 0, 0 give an empty array, while 0, 5, 0 keep all three,
            // including the zero ones.
            int iTemp = 0;
            for (int i = 0; i < arrOut.Count; i++)
            {
                if (arrOut[i].Average != 0)
                {
                    iTemp++;
                }
            }
            if (0 == iTemp)
            {
                arrOut.Clear();
            }
            
            return arrOut.ToArray();
        }
        /// <summary>
        /// ファイル数の取得
        /// </summary>
        /// <param name="stOrder">順序構造体</param>
        /// <returns>ファイル数</returns>
        private int GetItemNum(stMainOrder stOrder)
        {
            // Sums the Indexes counts across every Datalist of every file. Two files, one with
            // Datalists of 3 and 4 indexes and one with a Datalist of 5, give 12. A null Files
            // array gives 0.
            int iRtn = 0;

            if (stOrder.Files != null)
            {
                for (int i = 0; i < stOrder.Files.Length; i++)
                {
                    for (int j = 0; j < stOrder.Files[i].Datalists.Length; j++)
                    {
                        iRtn  += stOrder.Files[i].Datalists[j].Indexes.Length;
                    }
                }
            }

            return iRtn;
        }

        /// <summary>
        /// EigerHDF5ファイルからイメージ・データ要素の集計
        /// </summary>
        /// <param name="arrData">画像データ</param>
        /// <param name="iItemNum">配列に対する出力順位</param>
        /// <param name="dSignificant">有意な値割合（実験時は0.33, 0%遷移の時は0.1）</param>
        public void FuncAggregate(double[][] arrData, int iItemNum, double dSignificant)
        {
            // Each call replaces Aggr with a new clsImgAggr, so results from an earlier image are
            // not kept; an empty result array still yields a new Aggr.
            clsAggregateData[] arrAggr = GetAggregateData(arrData, iItemNum, dSignificant);
            Aggr = new clsImgAggr(null, false, null);
            Aggr.ResultData.AddrangeAggrData(arrAggr);
        }
    }
}
