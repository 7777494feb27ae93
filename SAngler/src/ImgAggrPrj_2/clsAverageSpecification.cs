/*
 * Holds the settings of one averaging job, namely a sequence number, input and output folders, a
 * name and the list of range items to average. Clone gives an independent object, and the
 * ICloneable form returns the same copy.
 */
using System;
using System.Collections.Generic;
using clsImgAggrPrj;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// 一つのaverage処理の情報を持つクラスです。
    /// </summary>
    public class clsAverageSpecification : ICloneable
    {
        // averageの連番
        public int iId;
        // Inputするファイルのフォルダ。
        public string sInput = "";
        // averageの結果のフォルダ。
        public string sOutput = "";
        // このアベレージの名称
        public string sName = "";
        // アベレージを行うファイルの名称
        public List<clsRangeItem> AveItem = new List<clsRangeItem>();

        /// <summary>
        /// 自分自身を複製した値を返します。
        /// </summary>
        /// <returns>複製した値</returns>
        public clsAverageSpecification Clone()
        {
            clsAverageSpecification item = new clsAverageSpecification();
            item.iId = this.iId;
            item.sInput = this.sInput;
            item.sOutput = this.sOutput;
            item.sName = this.sName;
            // A null AveItem is not carried over, so the copy keeps its own empty list from the
            // field initializer. Otherwise the copy gets a new list holding the same items, so
            // adding or removing items in one list leaves the other unchanged.
            if (this.AveItem != null)
            {
                item.AveItem = new List<clsRangeItem>(this.AveItem);
            }

            return item;
        }
        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
}
