/*
 * Bundles a file string, a datalist string and an integer index, taking the index either as a
 * number or as text to parse.
 */
using System;
using System.IO;

namespace SAngler
{
    public struct stAutorunProcessLog { 
        public stAutorunProcessLog(string sFile, string sDatalist,string sIndex)
        {
            File = sFile;
            Datalist = sDatalist;
            int iValue = 0;
            if (!int.TryParse(sIndex, out iValue))
            {
                // Null or non-numeric text, e.g. "abc", sets Index to int.MinValue rather than 0,
                // so it differs from a parsed "0".
                iValue = int.MinValue;
            }
            Index = iValue;
        }
        public stAutorunProcessLog(string sFile, string sDatalist,int iIndex)
        {
            File = sFile;
            Datalist = sDatalist;
            Index = iIndex;
        }
        public string File;
        public string Datalist;
        public int Index;
    };
}
