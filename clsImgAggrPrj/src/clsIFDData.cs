/*
 * Plain holder for one decoded image directory entry, filled by clsImgInfoData.getIFDInfo.
 */
using System;

namespace clsImgAggrPrj
{
    public class clsIFDData
    {
        public int iTag;
        public String sTag;

        public int iDataType;
        public int iDataNum;
        public int iData;
        public String sData;

        public clsIFDData()
        {
        }
    }
}
