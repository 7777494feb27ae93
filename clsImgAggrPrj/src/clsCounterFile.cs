namespace clsImgAggrPrj
{
    /// <summary>
    /// A counter column of a facility's counter file (facility config).
    /// </summary>
    public class clsCounterFile
    {
        /// <summary>Id, unique over all facilities</summary>
        public string Id { get; set; } = "";
        /// <summary>Name shown (e.g. I0)</summary>
        public string Name { get; set; } = "";
        /// <summary>Column in the counter file (1-based)</summary>
        public int Col { get; set; } = 0;
    }
}
