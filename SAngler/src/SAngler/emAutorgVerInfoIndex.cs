using System;
using System.Drawing.Imaging;

/**
 * @file Autorg.cs
 * @brief  Autorg structure and functions
 */
namespace SAngler
{
    /**
     * @brief Autorgの実行バージョンの指定情報インデックス.
     * */
    public enum emAutorgVerInfoIndex : int
    {
        /// <summary>
        /// Index 0 of the version info holds the version to run; the flag below sits at index 1.
        /// </summary>
        Version = 0,                                /**< @brief Autorgの実行バージョン. */
        AggregatedFlg = 1,                          /**< @brief 外部集計フラグ. */
    }
}
