namespace clsImgAggrPrj
{
    /// <summary>
    /// A counter file entered by the user and its number (user config).
    /// </summary>
    public class clsCounterFileItem
    {
        /// <summary>Number</summary>
        public string No { get; set; } = "";
        /// <summary>File</summary>
        public string File { get; set; } = "";
    }
}
