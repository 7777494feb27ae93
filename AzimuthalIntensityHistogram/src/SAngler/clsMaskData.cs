/*
 * Holds a jagged integer mask, one array per image row, together with the width and height it was
 * created for. The constructor allocates zero-filled rows of the given size. If a source is
 * passed, it then replaces them through CopyMaskData, which copies only when the source has the
 * same number of rows. Clone builds a deep copy by the same route, so the copy never shares row
 * arrays with the original.
 */
using System;
using System.Threading.Tasks;

namespace SAngler
{
    /// <summary>
    /// ImageProcessingで使用する画像マスクデータを管理する.
    /// </summary>
    public class clsMaskData : ICloneable
    {
        /// <summary>
        /// clsMaskDataのコンストラクタ.
        /// </summary>
        /// <param name="iWidth">画像の横幅.</param>
        /// <param name="iHeight">画像の高さ.</param>
        /// <param name="arrData">マスクデータ配列.</param>
        public clsMaskData(int iWidth = 0, int iHeight = 0, int[][] arrData = null)
        {
            this.m_iWidth = iWidth;
            this.m_iHeight = iHeight;

            // Rows come first, so cells are addressed as m_arrMaskData[y][x]; a height of 0 gives
            // an empty outer array.
            m_arrMaskData = new int[iHeight][];
            for (int iY = 0; iY < iHeight; iY++)
            {
                m_arrMaskData[iY] = new int[iWidth];
            }

            if (arrData != null)
            {
                // マスクデータ配列からマスクデータをコピー
                CopyMaskData(arrData);
            }
        }
        /// <summary>
        /// 複製.
        /// </summary>
        /// <returns></returns>
        public clsMaskData Clone()
        {
            clsMaskData maskData = new clsMaskData(0, 0, null);
            maskData.m_iWidth = this.m_iWidth;
            maskData.m_iHeight = this.m_iHeight;
            maskData.m_arrMaskData = new int[this.m_iHeight][];
            for (int iY = 0; iY < this.m_iHeight; iY++)
            {
                maskData.m_arrMaskData[iY] = new int[this.m_iWidth];
            }
            maskData.CopyMaskData(this.m_arrMaskData);

            return maskData;
        }
        object ICloneable.Clone()
        {
            return this.Clone();
        }
        /// <summary>
        /// マスクデータ配列からマスクデータをコピー.
        /// </summary>
        /// <param name="arrData">ソースとなるマスクデータ配列.</param>
        /// <returns>true : 正常終了, false : 異常終了.</returns>
        public bool CopyMaskData(int[][] arrData)
        {
            bool bRet = false;

            // A row-count mismatch returns false and leaves the existing rows untouched; a null
            // source throws here.
            if (m_arrMaskData.Length == arrData.Length)
            {
                // Each iteration writes only its own row, so rows can be copied in parallel. Each
                // row takes the source row's length, which need not equal m_iWidth.
                Parallel.For(0, arrData.Length, delegate(int y)
                {
                    int iY = y;
                    m_arrMaskData[iY] = new int[arrData[iY].Length];
                    Array.Copy(arrData[iY], m_arrMaskData[iY], arrData[iY].Length);
                });
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// 画像マスクデータ配列.
        /// </summary>
        public int[][] m_arrMaskData;
        /// <summary>
        /// 横幅.
        /// </summary>
        private int m_iWidth;
        /// <summary>
        /// 高さ.
        /// </summary>
        private int m_iHeight;
    }
}
