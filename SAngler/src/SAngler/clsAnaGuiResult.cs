/*
 * Holds one Guinier analysis result used to colour processing results: its source file,
 * concentration and protein factor, the chosen axis ranges, Rg and I0 with their errors, the
 * calibration line, quality values, the auto-analysis origin and the residual errors. Clone builds
 * an independent copy. The four ranges, the two line points and the residual list get new
 * instances, so edits to the copy's ranges or list do not reach the original. Clear returns every
 * member to the same defaults as the field initialisers, with NaN marking values not yet computed.
 */
using clsImgAggrPrj;
using SAngler.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SAngler
{
    /// <summary>
    /// 処理結果色付け用の解析結果GUI保存用クラス
    /// </summary>
    public class clsAnaGuiResult : ICloneable
    {
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>Object</returns>
        public clsAnaGuiResult Clone()
        {
            // Scalars, strings and the enum are assigned directly; strings cannot be changed in
            // place, so sharing them does not link the two objects.
            clsAnaGuiResult cClone = new clsAnaGuiResult();
            cClone.Def = Def;
            cClone.Id = Id;

            cClone.FileName = FileName;
            cClone.Factor = Factor;
            cClone.Conc = Conc;
            cClone.XType = XType;

            // Each range gets a new clsDblRange built from Min and Max, so the copy owns its range
            // objects; all four ranges must be non-null here, since Min and Max are read from
            // them.
            cClone.cRangeX = new clsDblRange(cRangeX.Min, cRangeX.Max);
            cClone.cRangeXsq = new clsDblRange(cRangeXsq.Min, cRangeXsq.Max);
            cClone.cRangePt = new clsDblRange(cRangePt.Min, cRangePt.Max);
            cClone.cSRgLimit = new clsDblRange(cSRgLimit.Min, cSRgLimit.Max);

            cClone.Rg = Rg;
            cClone.DRg = DRg;
            cClone.I0 = I0;
            cClone.DI0 = DI0;
            cClone.I0PerC = I0PerC;
            cClone.DI0PerC = DI0PerC;
            cClone.LineEnable = LineEnable;
            cClone.LineSlope = LineSlope;
            cClone.LineIntercept = LineIntercept;
            // PointF is a value type, so building new points from X and Y gives the same result as
            // plain assignment.
            cClone.LineFromPos = new PointF(LineFromPos.X, LineFromPos.Y);
            cClone.LineToPos = new PointF(LineToPos.X, LineToPos.Y);
            cClone.Quality = Quality;
            cClone.Aggregated = Aggregated;
            cClone.emAutorg = emAutorg;
            cClone.AutorgVersion = AutorgVersion;
            // The new list holds the same elements in a separate list, so adding to or clearing
            // the copy's list leaves this one unchanged; the elements themselves are not
            // re-created.
            cClone.ResidualError = new List<stAnaGuiResidualError>(ResidualError);

            return cClone;
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>Object</returns>
        object ICloneable.Clone()
        {
            // Forwards to the typed Clone, so callers going through ICloneable get the same copy,
            // returned as object.
            return Clone();
        }

        /// <summary>
        /// 全メンバのクリア
        /// </summary>
        public void Clear()
        {
            // Def goes back to true, matching its initialiser.
            Def = true;
            Id = "";

            FileName = "";
            // Numeric results go to NaN, as in the initialisers, so a cleared Rg or I0 can be told
            // apart from a computed 0.
            Factor = double.NaN;
            Conc = double.NaN;
            XType = "";
            cRangeX = new clsDblRange(double.NaN, double.NaN);
            cRangeXsq = new clsDblRange(double.NaN, double.NaN);
            cRangePt = new clsDblRange(double.NaN, double.NaN);
            cSRgLimit = new clsDblRange(double.NaN, double.NaN);

            Rg = double.NaN;
            DRg = double.NaN;
            I0 = double.NaN;
            DI0 = double.NaN;
            I0PerC = double.NaN;
            DI0PerC = double.NaN;
            LineEnable = false;
            // The line coefficients reset to 0 rather than NaN, matching their initialisers, and
            // LineEnable turns false.
            LineSlope = 0;
            LineIntercept = 0;
            LineFromPos = new PointF();
            LineToPos = new PointF();
            Quality = double.NaN;
            Aggregated = double.NaN;
            emAutorg = emAutorgAppIndex.None;
            AutorgVersion = "";

            // The existing list is emptied in place rather than replaced, so any other holder of
            // this same list reference sees it empty too; a copy made earlier by Clone keeps its
            // elements.
            ResidualError.Clear();
        }

        /// <summary>
        /// 算出した値か
        /// </summary>
        public bool Def { get; set; } = true;

        /// <summary>
        /// Guinier解析Window ID
        /// </summary>
        public string Id { get; set; } = "";

        /// <summary>
        /// Guinier解析に使ったデータファイル(1試料に複数のファイルがある場合は複数になる)
        /// </summary>
        public string FileName { get; set; } = "";

        /// <summary>
        /// Guinier解析で使った蛋白質係数
        /// </summary>
        public double Factor { get; set; } = double.NaN;

        /// <summary>
        /// Guinier解析時に指定された試料の濃度(mg/ml)
        /// </summary>
        public double Conc { get; set; } = double.NaN;

        /// <summary>
        /// 横軸タイプ(ラベル)
        /// </summary>
        public string XType { get; set; } = "";

        /// <summary>
        /// Guinier解析操作時に指定された横軸範囲
        /// </summary>
        public clsDblRange cRangeX = new clsDblRange(double.NaN, double.NaN);

        /// <summary>
        /// Guinier解析操作時に指定されたルートの横軸範囲
        /// </summary>
        public clsDblRange cRangeXsq = new clsDblRange(double.NaN, double.NaN);

        /// <summary>
        /// Guinier解析操作時に指定されたPorod描画範囲
        /// </summary>
        public clsDblRange cRangePt = new clsDblRange(double.NaN, double.NaN);

        /// <summary>
        /// Guinier解析操作時に指定されたS*Rg範囲
        /// </summary>
        public clsDblRange cSRgLimit = new clsDblRange(double.NaN, double.NaN);

        /// <summary>
        /// 慣性半径
        /// </summary>
        public double Rg { get; set; } = double.NaN;

        /// <summary>
        /// 慣性半径誤差
        /// </summary>
        public double DRg { get; set; } = double.NaN;

        /// <summary>
        /// 原点強度
        /// </summary>
        public double I0 { get; set; } = double.NaN;

        /// <summary>
        /// 原点強度誤差
        /// </summary>
        public double DI0 { get; set; } = double.NaN;

        /// <summary>
        /// 100% 変換後の原点強度
        /// </summary>
        public double I0PerC { get; set; } = double.NaN;

        /// <summary>
        /// 100% 変換後の原点強度誤差
        /// </summary>
        public double DI0PerC { get; set; } = double.NaN;

        /// <summary>
        /// Guinier解析操作時に指定された検量線を書くフラグ
        /// </summary>
        public bool LineEnable { get; set; }

        /// <summary>
        /// Guinier解析操作時に指定された検量線の傾きA
        /// </summary>
        public double LineSlope { get; set; }

        /// <summary>
        /// Guinier解析操作時に指定された検量線のY切片B
        /// </summary>
        public double LineIntercept { get; set; }

        /// <summary>
        /// Guinier解析結果 視線始点
        /// </summary>
        public PointF LineFromPos { get; set; }

        /// <summary>
        /// Guinier解析結果 視線終点
        /// </summary>
        public PointF LineToPos { get; set; }

        /// <summary>
        /// Guinier解析操作時に指定された決定係数
        /// </summary>
        public double Quality { get; set; } = double.NaN;

        /// <summary>
        /// Guinier解析操作時に指定された集合度
        /// </summary>
        public double Aggregated { get; set; } = double.NaN;

        /// <summary>
        /// 自動Guinier解析が動作したアプリケーション
        /// </summary>
        public emAutorgAppIndex emAutorg { get; set; } = emAutorgAppIndex.None;

        /// <summary>
        /// 自動Guinier解析のAutorg Versionを設定する時に使う
        /// </summary>
        public string AutorgVersion { get; set; } = "";

        /// <summary>
        /// 自動Guinier解析の残差のエラーを設定する時に使う
        /// </summary>
        public List<stAnaGuiResidualError> ResidualError = new List<stAnaGuiResidualError>();
    }
}
