/*
 * Takes images from a worker and adds them to a queue and lock object that the caller supplies.
 * Recieve adds each item while holding that lock, and also waits on the public LockRecieve flag,
 * which other code can set to keep new items out while it uses the queue.
 */
using System.Collections.Generic;
using System.Threading;

namespace clsImgAggrPrj
{
    /// <summary>
    /// Python (Worker.StartThread) へ渡す受け口。Worker は指示ごとの画像を Recieve で渡し、
    /// 中止 (CancelOn) を見て止まったときは CallbackEnd を立てる。
    /// </summary>
    public class MainDataChecker
    {
        private Queue<stRecieveMainData> _Queue;
        private object _Lock;

        /// <summary>Worker が使うスレッド数</summary>
        public int ParallelMax { get; private set; }
        /// <summary>中止の指示（C# 側が立てる）</summary>
        public bool CancelOn { get; set; } = false;
        /// <summary>Worker が中止・失敗で止まった</summary>
        public bool CallbackEnd { get; set; } = false;
        /// <summary>キューを使っている間は true（Python 側・C# 側の両方が見る）</summary>
        public bool LockRecieve { get; set; } = false;

        public MainDataChecker(Queue<stRecieveMainData> queue, object objLock, int iParallelMax)
        {
            _Queue = queue;
            _Lock = objLock;
            ParallelMax = iParallelMax;
        }

        /// <summary>
        /// Worker から一つの指示の画像を受け取り、キューへ入れる。
        /// </summary>
        public void Recieve(int iId, int iWidth, int iHeight, long[,] arrData)
        {
            lock (_Lock)
            {
                // _Lock stays held while this loop checks LockRecieve every 10 ms, so the item
                // waits rather than being dropped.
                while (LockRecieve)
                {
                    Thread.Sleep(10);
                }
                // The flag is raised around Enqueue so that code checking LockRecieve without the
                // lock sees the queue in use.
                LockRecieve = true;
                _Queue.Enqueue(new stRecieveMainData(iId, iWidth, iHeight, true, arrData));
                LockRecieve = false;
            }
        }
    }
}
