namespace SAngler
{
    /// <summary>
    /// Results status of thread processing.
    /// </summary>
    public enum emResultState : int
    {
        None = 0,
        Normal,
        Error
    }

    /// <summary>
    /// Lifecycle of the startup worker thread; only ResultState and emResultState are driven by the
    /// code shown.
    /// </summary>
    public enum emThreadState : int
    {
        None = 0,
        BeginProcess,
        EndProcess,
        Stop
    }

    /// <summary>
    /// Names the two process bitnesses.
    /// </summary>
    enum emOSVersion
    {
        X86,
        X64
    }
}
