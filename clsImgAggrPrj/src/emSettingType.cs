namespace clsImgAggrPrj
{
    /// <summary>
    /// Bit flags of clsSystemInfo.PreviousSettingType: the groups of the user config that are
    /// kept at the next start (fmConf writes the sum, 255 = all). The second spelling of each
    /// group is the one fmMain uses when it clears the groups not kept.
    /// </summary>
    public enum emSettingType
    {
        common = 1,
        averaging = 2,
        subtract1 = 4,
        subtract2 = 8,
        subtract3 = 16,
        absw = 32,
        absgc = 64,
        autorun = 128,
        /// <summary>All groups: every value is kept.</summary>
        Reset = 255,
        Average = common,
        Height = averaging,
        Nist = subtract1,
        Subtract = subtract2,
        Ratio = subtract3,
        Water = absw,
        CalcGc = absgc,
        Autorun = autorun,
    }
}
