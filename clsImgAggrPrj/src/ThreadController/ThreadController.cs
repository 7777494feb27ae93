/*
 * Two plain value structs: one holds thread-pool worker and completion-port limits, the other a
 * thread's ID with its background and pool flags; nothing here reads or applies them.
 */
namespace clsImgAggrPrj
{
    /// <summary>
    /// スレッドプールの設定情報。
    /// </summary>
    public struct stThreadPoolInfo
    {
        public int WorkerMax;
        public int CompletionPortMax;
        public int WorkerMin;
        public int CompletionPortMin;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public stThreadPoolInfo(int iWorkMax, int iCompMax, int iWorkMin, int iCompMin)
        {
            // Arguments come in max-worker, max-port, min-worker, min-port order, and each is
            // stored as given without checks.
            WorkerMax = iWorkMax;
            CompletionPortMax = iCompMax;
            WorkerMin = iWorkMin;
            CompletionPortMin = iCompMin;
        }
    }

    /// <summary>
    /// スレッドの情報。
    /// </summary>
    public struct stThreadInfo
    {
        public int    ThreadId;
        public bool   IsBackground;
        public bool   IsThreadPool;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="iThreadId">スレッドID。</param>
        /// <param name="bIsBack">バックグラウンドスレッドか。</param>
        /// <param name="bIsPool">スレッドプールのスレッドか。</param>
        public stThreadInfo(int iThreadId = 0, bool bIsBack=false, bool bIsPool=false)
        {
            // The defaults equal the struct's zero value, so a call with no arguments gives
            // ThreadId 0 and both flags false, the same as default(stThreadInfo).
            ThreadId     = iThreadId;
            IsBackground = bIsBack;
            IsThreadPool = bIsPool;
        }
    }
}
