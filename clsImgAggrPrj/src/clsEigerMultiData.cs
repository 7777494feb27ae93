/*
 * Keeps a running pixel-by-pixel sum of the images in one averaging group, together with the
 * number of source images that sum covers. The constructor starts the sum from a row-by-row copy
 * of the first image and records the first order as the output order. AddData then adds later
 * images in place and adds their counts. The count comes from the order's file and datalist
 * structure rather than from the number of calls.
 */
using System;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 同じ AverageId の指示から受け取った画像の和と、足した画像の数。
    /// </summary>
    public class clsEigerMultiData
    {
        /// <summary>平均する組の ID</summary>
        public int Id { get; private set; }
        /// <summary>出力に使う指示（組の最初の指示）</summary>
        public clsEigerHdfOrder OutputOrder { get; private set; }
        /// <summary>画像の和 [y][x]</summary>
        public double[][] Data { get; private set; }
        /// <summary>足した画像の数</summary>
        public int DataNum { get; private set; }

        public clsEigerMultiData(int iId, clsEigerHdfOrder cOrder, double[][] arrData)
        {
            Id = iId;
            OutputOrder = cOrder;
            Data = new double[arrData.Length][];
            for (int y = 0; y < arrData.Length; y++)
            {
                Data[y] = (double[])arrData[y].Clone();
            }
            // DataNum starts from the order's item count, not from 1, because arrData may already
            // be the sum of several images.
            DataNum = GetItemNum(cOrder.Order);
        }

        /// <summary>
        /// 指示の画像（指示の画像の和）を足す。
        /// </summary>
        public void AddData(int iId, clsEigerHdfOrder cOrder, double[][] arrData)
        {
            // The loops follow the shape of Data, so arrData must have at least as many rows and
            // columns as the first image.
            for (int y = 0; y < Data.Length; y++)
            {
                for (int x = 0; x < Data[y].Length; x++)
                {
                    Data[y][x] += arrData[y][x];
                }
            }
            DataNum += GetItemNum(cOrder.Order);
        }

        /// <summary>
        /// Counts every index of every datalist in every file. For example, two files with
        /// datalists of 3 and 2 indexes and of 4 indexes give 9.
        /// </summary>
        private static int GetItemNum(stMainOrder stOrder)
        {
            int iNum = 0;
            foreach (stEigerFileInfo stFile in stOrder.Files)
            {
                foreach (stDatalistInfo stList in stFile.Datalists)
                {
                    iNum += stList.Indexes.Length;
                }
            }
            return iNum;
        }
    }
}
