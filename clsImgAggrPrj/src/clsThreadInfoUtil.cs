/*
 * Reads the current thread's identity and the thread pool's limits into value structs, and formats
 * each as one line of text for logs.
 */
using System.Threading;

namespace clsImgAggrPrj
{
    /// <summary>
    /// 実行中スレッドとスレッドプールの情報。
    /// </summary>
    public static class clsThreadInfoUtil
    {
        /// <summary>
        /// Describes the thread that calls it.
        /// </summary>
        public static stThreadInfo GetThreadInfo()
        {
            Thread th = Thread.CurrentThread;
            return new stThreadInfo(th.ManagedThreadId, th.IsBackground, th.IsThreadPoolThread);
        }

        public static string GetStrThreadInfo(stThreadInfo stInfo)
        {
            return string.Format("Thread[{0}] Background:{1} ThreadPool:{2}", stInfo.ThreadId, stInfo.IsBackground, stInfo.IsThreadPool);
        }

        public static stThreadPoolInfo GetThreadPoolInfo()
        {
            int iWorkMax, iCompMax, iWorkMin, iCompMin;
            // The pool reports worker and completion-port limits separately. The text shows each
            // as "min-max".
            ThreadPool.GetMaxThreads(out iWorkMax, out iCompMax);
            ThreadPool.GetMinThreads(out iWorkMin, out iCompMin);
            return new stThreadPoolInfo(iWorkMax, iCompMax, iWorkMin, iCompMin);
        }

        public static string GetStrThreadPoolInfo(stThreadPoolInfo stInfo)
        {
            return string.Format("ThreadPool Worker:{0}-{1} CompletionPort:{2}-{3}",
                stInfo.WorkerMin, stInfo.WorkerMax, stInfo.CompletionPortMin, stInfo.CompletionPortMax);
        }
    }
}
