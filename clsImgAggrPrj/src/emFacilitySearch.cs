namespace clsImgAggrPrj
{
    /// <summary>
    /// What clsConfigProcess.getFacilityInfo compares the search string with.
    /// The callers spell the two keys several ways; each spelling has the key's value.
    /// </summary>
    public enum emFacilitySearch
    {
        /// <summary>clsFacility.Id</summary>
        Id = 0,
        /// <summary>clsFacility.Name</summary>
        Name = 1,
        ID = Id,
        id = Id,
        iId = Id,
        ID_NO = Id,
        FacilityId = Id,
        Keys = Id,
        NAME = Name,
        name = Name,
        Code = Name,
    }
}
