/*
 * Defines setting and value-calculation mode enums, each starting at None = 0.
 */
using System;

/**
 * @file ImageMakeData.cs
 */
namespace SAngler
{
    /**
     * @enum emSettingMode : 読込値の設定モード
     * @enum emValueMode : 元値の計算モード
     * */
    public enum emSettingMode : int
    {
        None = 0,
        Range,
        OutData,
        OutResult,
        Capture,
        Scale,
        /// <summary>
        /// Count is 6, the number of entries before it.
        /// </summary>
        Count
    }

    public enum emValueMode : int
    {
        None = 0,
        RangeQ2,
        RangeQ,
        RangePt,
        Limit,
        Rg,
        I0,
        I0PerC,
        Quality,
        Aggregated,
    }
}
