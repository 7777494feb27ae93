/*
 * Searches one array for a run of elements. Each start position is tried in turn, and the run is
 * compared element by element with the default equality comparer. The worst-case cost is source
 * length times pattern length.
 */
using System;
using System.Collections.Generic;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 配列の検索。
    /// </summary>
    public static class ArrayEx
    {
        /// <summary>
        /// arrSource の中で arrFind が最初に現れる位置。無ければ -1。
        /// </summary>
        public static long IndexOf<T>(T[] arrSource, T[] arrFind)
        {
            EqualityComparer<T> cmp = EqualityComparer<T>.Default;
            // An empty arrFind matches at 0. If arrFind is longer than arrSource, the loop never
            // runs and -1 is returned.
            for (long i = 0; i + arrFind.Length <= arrSource.Length; i++)
            {
                long j = 0;
                while (j < arrFind.Length && cmp.Equals(arrSource[i + j], arrFind[j]))
                {
                    j++;
                }
                if (j == arrFind.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
