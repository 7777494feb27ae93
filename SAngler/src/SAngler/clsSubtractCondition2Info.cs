namespace SAngler
{
    /// <summary>
    /// Subtraction2 の減算条件。Subtraction3 の条件に体積分率 Phi（PSV から求めるか直接指定）を加える。
    /// </summary>
    public class clsSubtractCondition2Info : clsSubtractCondition3Info
    {
        /// <summary>偏比容（PSV, mL/g）</summary>
        public double Psv { get; set; }
        /// <summary>Phi（Background に掛ける係数）</summary>
        public double Phi { get; set; } = 1.0;
        /// <summary>true: PSV から Phi を求める</summary>
        public bool PsvFlg { get; set; }

        /// <summary>
        /// PSV と先頭試料の濃度（mg/mL）から Phi = 1 - Conc * PSV / 1000 を求める。
        /// </summary>
        public void SetPhi()
        {
            Phi = 1.0 - Samples[0].Conc * Psv / 1000.0;
        }
    }
}
