/*
 * Holds a boolean mask as a two-dimensional array whose first index runs over the width and second
 * over the height, and copies or clones it. Copying only happens between arrays of equal size, so
 * the constructor ignores initial data of another size and leaves the mask all false.
 */
using System;

//----------------------------------------------------------
//マスク画像データ離
//----------------------------------------------------------
namespace ImgAggrPrj_2
{
    public class clsMaskData : ICloneable
    {
        public bool[,] m_arrMaskData;
        private int m_iWidth;
        private int m_iHeight;
        public clsMaskData(int iWidth = 0, int iHeight = 0, bool[,] arrData = null)
        {
            m_iWidth = iWidth;
            m_iHeight = iHeight;

            m_arrMaskData = new bool[iWidth, iHeight];

            if (arrData != null)
            {
                copyMaskData(arrData);
            }
        }

        /// <summary>
        /// The copy gets its own array sized from the stored width and height, with the values
        /// copied in.
        /// </summary>
        public clsMaskData Clone()
        {
            clsMaskData CLS_MASK_DATA = new clsMaskData();

            CLS_MASK_DATA.m_iWidth = this.m_iWidth;
            CLS_MASK_DATA.m_iHeight = this.m_iHeight;

            CLS_MASK_DATA.m_arrMaskData = new bool[m_iWidth, m_iHeight];
            CLS_MASK_DATA.copyMaskData(this.m_arrMaskData);

            return CLS_MASK_DATA;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Returns false and changes nothing when either dimension differs, and a null array
        /// throws. On a match every element is copied; for example, a 3 by 2 mask copies all six
        /// values.
        /// </summary>
        public bool copyMaskData(bool[,] arrData)
        {
            bool bRtn = false;

            if (m_arrMaskData.GetLength(0) == arrData.GetLength(0) &&
                m_arrMaskData.GetLength(1) == arrData.GetLength(1))
            {
                for (int i = 0; i < arrData.GetLength(1); i++)
                {
                    for (int j = 0; j < arrData.GetLength(0); j++)
                    {
                        m_arrMaskData[j, i] = arrData[j, i];
                    }
                }
                bRtn = true;
            }

            return bRtn;
        }
    }
}
