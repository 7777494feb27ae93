namespace clsImgAggrPrj
{
    /// <summary>
    /// Normalization of the averaging (user config).
    /// </summary>
    public class clsNormalizeInfo
    {
        /// <summary>1 = normalize by a counter</summary>
        public int NormFlg { get; set; } = 0;
        /// <summary>1 = use the factor</summary>
        public int UseFactor { get; set; } = 0;
        /// <summary>1 = subtract the dark</summary>
        public int SubDark { get; set; } = 0;
        /// <summary>1 = use the dark count</summary>
        public int UseDarkCount { get; set; } = 0;
        /// <summary>Multiplier</summary>
        public double Multiplier { get; set; } = 1;
        /// <summary>Sample thickness</summary>
        public double SampleThickness { get; set; } = 1;
        /// <summary>Dark factor</summary>
        public double DarkFactor { get; set; } = 1;
        /// <summary>Number of the sample counter file</summary>
        public string SampleCounterNo { get; set; } = "";
    }
}
