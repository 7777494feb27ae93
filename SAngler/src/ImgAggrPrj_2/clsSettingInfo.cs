/*
 * Holds one set of settings as public fields: information capture, captured image size and ratio,
 * range plot type and points, result output folder and files, and scale drawing. The settings are
 * edited in place. Clone gives an independent copy, and Clear puts every field back to its
 * initializer value. Clone and Clear each list all 19 fields by hand, so a new field must be added
 * to the field list, to Clone and to Clear. Otherwise copies would drop its value, or Clear would
 * leave it unchanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// 設定情報クラス
    /// </summary>
    public class clsSettingInfo : ICloneable
    {
        #region フィールド定義

        /// <summary>
        /// 情報キャプチャ可否
        /// </summary>
        public bool bCapInfo = false;
        /// <summary>
        /// スペース(チェックコード割合)[%]
        /// </summary>
        public int iCapInfoSpace = 0;
        /// <summary>
        /// 情報キャプチャ出力ファイル名
        /// </summary>
        public string sCapFile = "";

        /// <summary>
        /// スケール出力可否
        /// </summary>
        public bool bCapScale = false;
        /// <summary>
        /// キャプチャ画像-比率
        /// </summary>
        public double dCapImgRaito = 0;
        /// <summary>
        /// キャプチャ画像-横
        /// </summary>
        public int iCapImgWidth = 0;
        /// <summary>
        /// キャプチャ画像-縦
        /// </summary>
        public int iCapImgHeight = 0;

        /// <summary>
        /// レンジプロットタイプ
        /// </summary>
        public SeriesChartType emRngPltType = SeriesChartType.Point;
        /// <summary>
        /// レンジプロットマーク出力可否
        /// </summary>
        public bool bRngPltMark = false;
        /// <summary>
        /// レンジプロット開始位置
        /// </summary>
        public PointF cRngStart = new PointF();
        /// <summary>
        /// レンジプロット到達位置
        /// </summary>
        public PointF cRngLast = new PointF();

        /// <summary>
        /// 結果出力フォルダ
        /// </summary>
        public string sOutPath = "";
        /// <summary>
        /// 個別結果出力可否
        /// </summary>
        public bool bOutIndiv = false;
        /// <summary>
        /// 集計結果出力可否
        /// </summary>
        public bool bOutCollect = false;
        /// <summary>
        /// 集計結果出力ファイル名
        /// </summary>
        public string sOutCollect = "";


        /// <summary>
        /// キャプチャ画像-スケール描画の倍率
        /// </summary>
        public int iSclFitMode = 0;
        /// <summary>
        /// スケール描画範囲
        /// </summary>
        public clsDblRange cSclRange = new clsDblRange(double.NaN, double.NaN);
        /// <summary>
        /// デフォルト状態に戻すときの開始位置
        /// </summary>
        public PointF cDefResetRangeStart = new PointF();
        /// <summary>
        /// デフォルト状態に戻すときの到達位置
        /// </summary>
        public PointF cDefResetRangeLast = new PointF();

        #endregion 

        #region オペレータ

        /// <summary>
        /// コピー
        /// </summary>
        public clsSettingInfo Clone()
        {
            // The new instance starts with the initializer defaults. Every field is then
            // overwritten below, so nothing from those defaults remains in the returned copy.
            clsSettingInfo cRet = new clsSettingInfo();

            cRet.bCapInfo = this.bCapInfo;
            cRet.iCapInfoSpace = this.iCapInfoSpace;
            cRet.bCapScale = this.bCapScale;
            cRet.dCapImgRaito = this.dCapImgRaito;
            cRet.iCapImgWidth = this.iCapImgWidth;
            cRet.iCapImgHeight = this.iCapImgHeight;
            // Strings are immutable, so the copy can share the same string references without any
            // edit on one side changing the other.
            cRet.sCapFile = this.sCapFile;
            cRet.emRngPltType = this.emRngPltType;
            cRet.bRngPltMark = this.bRngPltMark;
            // PointF is a value type. Building a new PointF from X and Y gives the same result as
            // plain assignment: the copy holds its own coordinates.
            cRet.cRngStart = new PointF(this.cRngStart.X, this.cRngStart.Y);
            cRet.cRngLast = new PointF(this.cRngLast.X, this.cRngLast.Y);
            cRet.sOutPath = this.sOutPath;
            cRet.bOutIndiv = this.bOutIndiv;
            cRet.bOutCollect = this.bOutCollect;
            cRet.sOutCollect = this.sOutCollect;
            cRet.iSclFitMode = this.iSclFitMode;
            // A new clsDblRange is built from the source's Min and Max instead of assigning
            // this.cSclRange directly. When the range is still at its default, both values are
            // NaN, and those NaN values are carried over as they are.
            cRet.cSclRange = new clsDblRange(this.cSclRange.Min, this.cSclRange.Max);
            cRet.cDefResetRangeStart = new PointF(this.cDefResetRangeStart.X, this.cDefResetRangeStart.Y);
            cRet.cDefResetRangeLast = new PointF(this.cDefResetRangeLast.X, this.cDefResetRangeLast.Y);

            return cRet;
        }

        /// <summary>
        /// インタフェース用
        /// </summary>
        object ICloneable.Clone()
        {
            // The explicit interface member just forwards to the typed Clone and returns the
            // result as object. Callers that hold a clsSettingInfo get the typed copy without a
            // cast.
            return Clone();
        }

        #endregion 

        #region メソッド

        /// <summary>
        /// 初期化
        /// </summary>
        public void Clear()
        {
            // Each value set here matches the field's initializer. After Clear, the object has the
            // same field values as a freshly constructed clsSettingInfo.
            this.bCapInfo = false;
            this.iCapInfoSpace = 0;
            this.bCapScale = false;
            this.dCapImgRaito = 0;
            this.iCapImgWidth = 0;
            this.iCapImgHeight = 0;
            this.sCapFile = "";
            this.emRngPltType = SeriesChartType.Point;
            this.bRngPltMark = false;
            this.cRngStart = new PointF();
            this.cRngLast = new PointF();

            this.sOutPath = "";
            this.bOutIndiv = false;
            this.bOutCollect = false;
            this.sOutCollect = "";
            this.iSclFitMode = 0;
            // A new NaN range replaces the old object rather than changing its bounds, the same
            // way the field initializer builds it.
            this.cSclRange = new clsDblRange(double.NaN, double.NaN);
            this.cDefResetRangeStart = new PointF();
            this.cDefResetRangeLast = new PointF();
        }
        #endregion 
    }
}
