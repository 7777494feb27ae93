/*
 * Defines integer enums for a result display: a range mode, left offsets for nine columns, top
 * offsets for six rows, and zero-based column indexes ending in Count.
 */
using System.IO;

/**
 * @file ImageMakeAggr.cs
 */
namespace SAngler
{
    public enum emGuiRangeMode : int
    {
        None = 0,
        FileRange,
        ResultRange,
    }
    public enum emGuiResultCtrlLeft : int
    {
        HeaderFile = 22,            // 1番目の列
        HeaderRangeQ2 = 22,         // 2番目の列
        HeaderRangeQ = 22,          // 3番目の列
        HeaderLimit = 22,           // 4番目の列
        HeaderRg = 220,             // 5番目の列
        HeaderI0 = 22,              // 6番目の列
        HeaderI0PerC = 220,         // 7番目の列
        HeaderQuality = 22,         // 8番目の列
        HeaderAggr = 150            // 9番目の列
    }
    public enum emGuiResultCtrlTop : int
    {
        /// <summary>
        /// Row tops rise by 14 per row: 3, 17, 31, 45, 59, 73.
        /// </summary>
        First = 3,      // 1行目のTop高さ
        Second = 17,    // 2行目のTop高さ
        Third = 31,     // 3行目のTop高さ
        Fourth = 45,    // 4行目のTop高さ
        Fifth = 59,    // 5行目のTop高さ
        Sixth = 73    // 6行目のTop高さ
    }
    public enum emResultCtrlLeftIndex : int
    {
        File = 0,
        RangeQ2,
        RangeQ,
        Limit,
        Rg,
        I0,
        I0PerC,
        Quality,
        Aggregate,
        Autorg,
        /// <summary>
        /// Count is 10, one past Autorg, so it can size arrays indexed by the entries above.
        /// </summary>
        Count
    }
}
