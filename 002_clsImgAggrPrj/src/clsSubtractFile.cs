namespace clsImgAggrPrj
{
    /// <summary>
    /// 差分処理に使う dat ファイルと、その濃度・倍率 (設定に保存する)。
    /// </summary>
    public class clsSubtractFile
    {
        public string File { get; set; } = "";
        public double Conc { get; set; }
        public double Multi { get; set; } = 1.0;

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
