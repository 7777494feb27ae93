namespace clsImgAggrPrj
{
    /// <summary>
    /// Facility given on the linkage command line (p = PF, s = SPring-8, BL45XU).
    /// </summary>
    public enum emFacility
    {
        None = 0,
        PF,
        SPring_8,
    }
}
