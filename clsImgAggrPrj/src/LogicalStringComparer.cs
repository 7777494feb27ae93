/*
 * Orders strings naturally for sorting file names. Compare walks both strings with separate
 * indexes and treats a shared digit run as one token, so runs of different lengths still line up.
 * The object overload compares the items' ToString text.
 */
using System.Collections;
using System.Collections.Generic;

namespace clsImgAggrPrj
{
    /// <summary>
    /// Natural order comparison: runs of digits compare by their value (name2 before name10),
    /// other characters one by one without regard to case.
    /// </summary>
    public class LogicalStringComparer : IComparer, IComparer<string>
    {
        public int Compare(string x, string y)
        {
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    // 数字の並びは値で比べる (桁数、次に文字)
                    int iStart = i, jStart = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    string sNumX = x.Substring(iStart, i - iStart).TrimStart('0');
                    string sNumY = y.Substring(jStart, j - jStart).TrimStart('0');
                    // More significant digits means a larger number, so 10 beats 9 at once. Equal
                    // lengths compare ordinally, which matches numeric order for digits.
                    int iNum = sNumX.Length != sNumY.Length ? sNumX.Length.CompareTo(sNumY.Length) : string.CompareOrdinal(sNumX, sNumY);
                    if (iNum != 0) return iNum;
                }
                else
                {
                    int iChr = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
                    if (iChr != 0) return iChr;
                    i++;
                    j++;
                }
            }
            // A string that runs out first sorts first, so "a1" comes before "a1b".
            return (x.Length - i).CompareTo(y.Length - j);
        }
        public int Compare(object x, object y)
        {
            return this.Compare(x.ToString(), y.ToString());
        }
    }
}
