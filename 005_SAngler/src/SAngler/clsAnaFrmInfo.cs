using System;
using System.Collections.Generic;

namespace SAngler
{
    /// <summary>
    /// One analysis plot window (fmAnaPlt): its number and name, the plot kind, the scaling state, the
    /// window handle and the .dat files it shows.
    /// </summary>
    public class clsAnaFrmInfo
    {
        /// <summary>Number given when the window is entered in clsAnalysisPlot</summary>
        public int iId = -1;
        public string sName = "";
        public emAnaPltMode emClass = emAnaPltMode.None;
        public emStdState emState = emStdState.None;
        public IntPtr hwndFrm = IntPtr.Zero;
        public List<string> arrFile = new List<string>();

        /// <summary>
        /// Copy with its own file list.
        /// </summary>
        public clsAnaFrmInfo Clone()
        {
            clsAnaFrmInfo c = (clsAnaFrmInfo)MemberwiseClone();
            c.arrFile = new List<string>(arrFile);
            return c;
        }
    }
}
