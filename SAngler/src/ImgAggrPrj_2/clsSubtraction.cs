/*
 * Holds the settings of one subtraction job: the input and output folders, background and cell
 * files with their multipliers, an optional PSV factor, and a list of sample rows. Each sample row
 * is a clsSubtractSample. Both classes reset through Clear and copy through Clone, and the
 * subtraction copy also clones every sample row. Neither copy shares mutable state with the
 * original.
 */
using System;
using System.Collections.Generic;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// 一つのsubtraction処理の情報を持つクラスです。
    /// </summary>
    public class clsSubtraction : ICloneable
    {
        // Inputするファイルのフォルダ
        public string sInput = "";
        // subtraction後のファイルの保存先
        public string sOutput = "";
        // バックグラウンドのファイルの名称
        public string sBackFile = "";
        // バックグラウンドを定数倍する値
        public double dBkMulti = 0;
        // セルのファイルの名称
        public string sCellFile = "";
        // セルを定数倍する値
        public double dCellMulti = 0;
        // 位置感度比を設定するか
        public bool bPsv = false;
        // PSVを定数倍する値
        public double dPsv = 0;
        // Inputするファイルのサンプルの名称と濃度
        public List<clsSubtractSample> arrSample = new List<clsSubtractSample>();

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        public void Clear()
        {
            // Each field goes back to the value set by its initializer, so a cleared object
            // matches a freshly constructed one.
            this.sInput = "";
            this.sOutput = "";
            this.sBackFile = "";
            this.dBkMulti = 0;
            this.sCellFile = "";
            this.dCellMulti = 0;
            this.bPsv = false;
            this.dPsv = 0;

            // The existing list object is emptied rather than replaced, so any other code holding
            // this same list reference also sees it become empty.
            this.arrSample.Clear();
        }

        /// <summary>
        /// 自分自身を複製した値を返します。
        /// </summary>
        /// <returns>複製した値</returns>
        public clsSubtraction Clone()
        {
            clsSubtraction item = new clsSubtraction();
            item.sInput = this.sInput;
            item.sOutput = this.sOutput;
            item.sBackFile = this.sBackFile;
            item.dBkMulti = this.dBkMulti;
            item.sCellFile = this.sCellFile;
            item.dCellMulti = this.dCellMulti;
            item.bPsv = this.bPsv;
            item.dPsv = this.dPsv;

            // When arrSample is null the copy keeps its own empty list from the initializer
            // instead of null. A null entry inside the list stays null in the copy rather than
            // being cloned.
            if (this.arrSample != null)
            {
                // Each clsSubtractSample is copied with clsSubtractSample.Clone, so editing a
                // sample's concentration or factor through one object is not seen by the other.
                item.arrSample = this.arrSample.ConvertAll(s => s == null ? null : s.Clone());
            }
            
            return item;
        }
        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }

    /// <summary>
    /// 計算対象リストの一行分の値を保持するクラスです。
    /// </summary>
    public class clsSubtractSample : ICloneable
    {
        /// <summary>
        /// These fields line up with the Id, File, Conc and Multi columns of fmMain's emListColumn.
        /// sOutput has no column in that enum.
        /// </summary>
        public int iId;
        public string sFile = "";
        public string sOutput = "";
        public double dConc = 0;
        public double dMulti = 0;

        /// <summary>
        /// 自分自身を複製した値を返します。
        /// </summary>
        /// <returns>複製した値</returns>
        public clsSubtractSample Clone()
        {
            // Every field is a value type or an immutable string, so a field-by-field copy already
            // shares nothing that could be changed through the original.
            return new clsSubtractSample
            {
                iId = this.iId,
                sFile = this.sFile,
                sOutput = this.sOutput,
                dConc = this.dConc,
                dMulti = this.dMulti,
            };
        }
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        public void Clear()
        {
            // This resets every field to its initializer value, the same state as a new
            // clsSubtractSample.
            this.iId = 0;
            this.sFile = "";
            this.sOutput = "";
            this.dConc = 0;
            this.dMulti = 0;
        }
    }
}
