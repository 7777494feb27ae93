namespace clsImgAggrPrj
{
    /// <summary>
    /// A data file of a subtraction with its concentration and multiplier (user config).
    /// </summary>
    public class clsSubtractFile
    {
        /// <summary>File</summary>
        public string File { get; set; } = "";
        /// <summary>Concentration</summary>
        public double Conc { get; set; } = 0;
        /// <summary>Multiplier</summary>
        public double Multi { get; set; } = 1;

        public clsSubtractFile()
        {
        }

        public clsSubtractFile(string sFile, double dConc, double dMulti)
        {
            File = sFile;
            Conc = dConc;
            Multi = dMulti;
        }
    }
}
