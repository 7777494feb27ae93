/*
 * Declares fmMain's private enums for column and tab indexes, along with small structs for
 * previous combo-box selections and detector settings.
 */
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// アプリケーションのメインクラスです。各クラスを呼び出します。
    /// </summary>
    public partial class fmMain : clsInvisibleForm
    {
        /// <summary>計算対象リストの列インデックス</summary>
        private enum emListColumn
        {
            /// <summary>
            /// These zero-based values serve as column indexes. Their order matches the iId, sFile,
            /// dConc and dMulti fields of clsSubtractSample.
            /// </summary>
            Id = 0,
            File = 1,
            Conc = 2,
            Multi = 3,
        }

        /// <summary>表示対象のタブコントロール</summary>
        private enum emSelectTab
        {
            Detector = 0,
            Mask = 1,
            Calibration = 2,
            Averaging = 3,
            Abs = 4,
        } 

        /// <summary>絶対強度のリスト</summary>
        private enum emAbsAveColumn
        {
            /// <summary>
            /// In this list the button takes index 0, so each data column sits one position later.
            /// </summary>
            Button = 0,
            Id = 1,
            Category = 2,
            FileNum = 3,
            Average = 4,
        }

        /// <summary>コンボボックスの前の値を保持する構造体</summary>
        private struct stBeforeCmbValue
        {
            public int iName;
            public int iModel;
            public int iFileType;
        }

        /// <summary>検出器の設定を保持する構造体</summary>
        private struct stSetDetector
        {
            public string sName;
            public string sModel;
            public long lWidth;
            public long lHeight;
            public double dPxWidth;
            public double dPxHeight;
            public string sImgExtension;
        }
    }
}
