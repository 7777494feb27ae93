using System.Collections.Generic;

namespace SAngler
{
    /// <summary>
    /// What an analysis output writes: the output folder, the checked profiles with their Guinier results
    /// (same order), one file per profile and/or one collected file.
    /// </summary>
    public class clsAnaOutput
    {
        public string sPath = "";
        public string sCollectFile = "";
        public bool bCollect = false;
        public bool bIndiv = true;
        public List<clsAnalysisInfo> arrList = new List<clsAnalysisInfo>();
        public List<clsAnaGuiResult> arrResult = new List<clsAnaGuiResult>();
    }
}
