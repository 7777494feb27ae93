using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
// Windows API https://www.pinvoke.net/default.aspx/shlwapi/StrCmpLogicalW.html

namespace clsImgAggrPrj
{
    /// <summary>
    /// Natural order comparison through the Windows shell, so it runs only on Windows.
    /// </summary>
    public class LogicalStringComparer : IComparer, IComparer<string>
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int StrCmpLogicalW(string x, string y);
        public int Compare(string x, string y)
        {
            return StrCmpLogicalW(x, y);
        }
        public int Compare(object x, object y)
        {
            // A null argument throws here, since ToString is called on it.
            return this.Compare(x.ToString(), y.ToString());
        }
    }
}
