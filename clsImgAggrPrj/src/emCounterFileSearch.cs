namespace clsImgAggrPrj
{
    /// <summary>
    /// What a counter search compares the search string with: the counter number / id
    /// (clsCounterFile.Id, SAngler's clsCounterFileInfo.No) or the name
    /// (clsCounterFile.Name, clsCounterFileInfo.FileName).
    /// The callers spell the two keys several ways; each spelling has the key's value.
    /// </summary>
    public enum emCounterFileSearch
    {
        No = 0,
        FileName = 1,
        Id = No,
        ID = No,
        id = No,
        CounterId = No,
        Factor = No,
        FSRFilter = No,
        Name = FileName,
        NO = FileName,
        Number = FileName,
        File = FileName,
        FilePath = FileName,
        ByFile = FileName,
        Samename = FileName,
    }
}
