/*
 * Sleep pauses the calling thread. The private helpers start a delegate on a new thread, and one
 * of them joins that thread before returning.
 */
using System.Linq;
using System.Threading;

namespace GalviDex.Base
{
    public static class WTThreading
    {
        public delegate void ThreadedProc();

        private static Thread RunInAnotherThreadAndWait(ThreadedProc target) {
            Thread thr = new Thread(target.Invoke);
            thr.Start();
            thr.Join();
            return thr;
        }
        private static Thread RunInAnotherThread(ThreadedProc target) {
            Thread thr = new Thread(target.Invoke);
            thr.Start();
            return thr;
        }

        public static void Sleep(int ms) { Thread.Sleep(ms); }
    }
}
