using System.Threading;
using ThreadController;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 実行中スレッドの情報。
    /// </summary>
    public static class clsThreadInfoUtil
    {
        public static stThreadInfo GetThreadInfo()
        {
            Thread th = Thread.CurrentThread;
            return new stThreadInfo(th.ManagedThreadId, th.IsBackground, th.IsThreadPoolThread);
        }
    }
}
