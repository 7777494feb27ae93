/*
 * Holds the data for an excerpt graph: one first-column value chosen for comparison, plus, for
 * each dat file, its display id, name, image files, visibility flag and the point nearest that
 * value, along with the minimum and maximum intensity. Clear returns the object to its empty state
 * so it can be reused for a new excerpt.
 */
using System.Collections.Generic;

namespace SAngler
{
    /// <summary>
    /// 抜き出しグラフ（指定した1列目の値での各ファイルの強度）のデータ
    /// </summary>
    public class clsPlotEx
    {
        /// <summary>識別番号</summary>
        public int iId;
        /// <summary>1列目の名称</summary>
        public string s1stCol = "";
        /// <summary>抜き出し値</summary>
        public double dExcerptVal = double.NaN;
        /// <summary>強度の最小値</summary>
        public double dMinY = double.NaN;
        /// <summary>強度の最大値</summary>
        public double dMaxY = double.NaN;
        /// <summary>ファイルごとの抜き出しデータ</summary>
        public List<clsPlotExParam> arrParam = new List<clsPlotExParam>();

        /// <summary>
        /// 初期化
        /// </summary>
        public void Clear()
        {
            // NaN marks the values as not yet set. arrParam is emptied in place rather than
            // replaced, so any other reference to that list also sees it empty.
            iId = 0;
            s1stCol = "";
            dExcerptVal = double.NaN;
            dMinY = double.NaN;
            dMaxY = double.NaN;
            arrParam.Clear();
        }
    }

    /// <summary>
    /// 抜き出しグラフのファイル1件分
    /// </summary>
    public class clsPlotExParam
    {
        /// <summary>表示番号</summary>
        public string sId = "";
        /// <summary>表示名</summary>
        public string sName = "";
        /// <summary>dat ファイル名</summary>
        public string sFileName = "";
        /// <summary>画像ファイル</summary>
        public string[] arrFile = new string[0];
        /// <summary>表示有無</summary>
        public bool bPlot;
        /// <summary>抜き出し値に最も近い点</summary>
        public clsPlotData cData = new clsPlotData();
    }
}
