namespace SAngler
{
    /// <summary>
    /// HDF 変換で出力するもののビット（clsEigerHdfPythonFunc.SetOutputPath の iUnit）。
    /// </summary>
    public enum OutputUnit
    {
    }
}
