namespace clsImgAggrPrj
{
    /// <summary>
    /// What clsConfigProcess.getFileType compares the search string with.
    /// </summary>
    public enum emFileTypeSearch
    {
        /// <summary>clsFileType.Id</summary>
        Id = 0,
        /// <summary>clsFileType.Name</summary>
        Name = 1,
        Layer = Name,
    }
}
