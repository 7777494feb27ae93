namespace clsImgAggrPrj
{
    /// <summary>
    /// Autorun settings (user config).
    /// </summary>
    public class clsAutorunInfo
    {
        /// <summary>Mode (emAutorunMode)</summary>
        public int Mode { get; set; } = 0;
        /// <summary>Point</summary>
        public double Point { get; set; } = 0;
        /// <summary>Output folder</summary>
        public string OutputFolder { get; set; } = "";
        /// <summary>Prefix of the files to refine</summary>
        public string RefinePrefix { get; set; } = "";
        /// <summary>Number of the sample counter file</summary>
        public string SampleCounterNo { get; set; } = "";
    }
}
