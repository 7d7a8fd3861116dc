/*
 * Wraps a Mutex. Lock waits without a limit, and LockWait gives up after the given milliseconds
 * and returns false. UnLock must run on the thread that acquired the lock.
 */
using System.Threading;

namespace qualalio
{
    public class thread_lock
    {
        private Mutex m_mutex;

        public thread_lock()
        {
            m_mutex = new Mutex();
        }

        public void Lock()
        {
            m_mutex.WaitOne(System.Threading.Timeout.Infinite);
        }

        public bool LockWait(int _wait_time)
        {
            return m_mutex.WaitOne(_wait_time);
        }

        public void UnLock()
        {
            m_mutex.ReleaseMutex();
        }
    }
}
