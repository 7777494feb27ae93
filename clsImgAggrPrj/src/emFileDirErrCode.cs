using System;

namespace clsImgAggrPrj
{
    /// <summary>
    /// Errors of an entered file or folder path, as flags in the result of
    /// clsCommonUtil.CheckFileDirEntry. FileEmpty and FileErr are the other names of Blank and Invalid.
    /// </summary>
    [Flags]
    public enum emFileDirErrCode
    {
        None = 0,
        Blank = 1,
        FileEmpty = Blank,
        Invalid = 2,
        FileErr = Invalid,
        NotExist = 4,
        NotFileOrPath = 8,
    }
}
