/*
 * Adds to the subtraction inputs an air file with its multiplier, a facility, the I0 and I1
 * counter-column settings, a sample counter number and a private list of counter files. SetAir
 * replaces the air entry in the same way as the base setters, and SetCounterFiles replaces the
 * whole list.
 */
using System.Collections.Generic;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Subtraction3 の減算条件。Subtraction1 の条件に Air、施設・I0/I1 列、カウンタファイル、
    /// 試料のカウンタ番号を加える。
    /// </summary>
    public class clsSubtractCondition3Info : clsSubtractCondition1Info
    {
        private List<string> m_arrCounterFile = new List<string>();

        /// <summary>Air</summary>
        public clsSubtractFileInfo Air { get; set; } = new clsSubtractFileInfo("", 0, 1);
        /// <summary>施設</summary>
        public clsFacility Facility { get; set; } = new clsFacility();
        /// <summary>I0 のカウンタ列</summary>
        public clsCounterFile ColCounter0 { get; set; } = new clsCounterFile();
        /// <summary>I1 のカウンタ列</summary>
        public clsCounterFile ColCounter1 { get; set; } = new clsCounterFile();
        /// <summary>試料のカウンタファイル番号</summary>
        public string SampleCounterNo { get; set; } = "";

        /// <summary>Air を読み込む</summary>
        public void SetAir(string sFile, double dMulti)
        {
            Air = new clsSubtractFileInfo(sFile, 0, dMulti);
        }

        /// <summary>カウンタファイル一覧を保持する</summary>
        public void SetCounterFiles(string[] arrFile)
        {
            // The array is copied into a new list, so later edits to the caller's array do not
            // reach it; a null array makes the List constructor throw ArgumentNullException.
            m_arrCounterFile = new List<string>(arrFile);
        }
    }
}
