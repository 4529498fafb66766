/*
 * Wraps a manual-reset wait handle in an IAsyncResult, so a connect running on another thread can
 * be signalled and inspected. The iscompleted field moves once from 0 to 1 in Completed or to 2 in
 * Abort through compare-exchange, so only the first of the two calls has any effect, and
 * AbortCompleted tells the two outcomes apart. Abort also closes a TcpClient held in AsyncState.
 * Both calls record whether they ran on the constructing thread and then set the handle. Dispose
 * clears AsyncState and closes the handle, so AsyncState must be read before disposing.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace Quavito.Hematology.LisServicePlatform
{
    public class AyncResultWaiter : IAsyncResult, IDisposable
    {
        #region properites
        private EventWaitHandle waithandler;
        private int threadid;
        /// <summary>
        /// 0 is pending, 1 is completed and 2 is aborted; the field is changed only through
        /// Interlocked.CompareExchange.
        /// </summary>
        private int iscompleted;
        #endregion properites

        #region constructors, finializer
        public AyncResultWaiter()
        {
            this.iscompleted = 0;
            // Captured so that CompletedSynchronously can compare it with the thread that finishes
            // the operation.
            this.threadid = Thread.CurrentThread.ManagedThreadId;
            this.waithandler = new EventWaitHandle(false, EventResetMode.ManualReset);
        }

        ~AyncResultWaiter()
        {
            this.Dispose(false);
        }
        #endregion constructors, finializer

        #region IAsyncResult properites
        public object AsyncState { get; set; }

        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get { return this.waithandler; }
        }

        public bool CompletedSynchronously { get; set; }

        public bool IsCompleted
        {
            get { return this.iscompleted != 0; }
        }
        #endregion IAsyncResult properites

        #region properties
        public bool AbortCompleted
        {
            get
            {
                // True only when Abort moved the state to 2; a state of 1 set by Completed is not
                // an abort.
                return this.iscompleted > 1;
            }
        }
        #endregion properties

        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable Members

        #region helper methods
        internal void CloseWaitHandle()
        {
            lock (this)
            {
                // The SafeWaitHandle check stops a repeated call from disposing a handle that is
                // already closed, and the lock serializes concurrent callers.
                if (this.waithandler.SafeWaitHandle != null && !this.waithandler.SafeWaitHandle.IsClosed)
                {
                    this.waithandler.Dispose();
                }
            }
        }

        internal void Completed()
        {
            // Proceeds only if the state is still 0; if Abort ran first, the result stays marked
            // as aborted.
            if (Interlocked.CompareExchange(ref this.iscompleted, 1, 0) != 0)
            {
                return;
            }

            this.CompletedSynchronously = (this.threadid == Thread.CurrentThread.ManagedThreadId);
            this.waithandler.Set();
        }

        internal void Abort()
        {
            if (Interlocked.CompareExchange(ref this.iscompleted, 2, 0) != 0)
            {
                return;
            }

            // The finally block still signals the handle if closing the client throws, so a waiter
            // is released either way.
            try
            {
                TcpClient client = this.AsyncState as TcpClient;
                if (client != null)
                {
                    client.Close();
                }
            }
            finally 
            {
                this.CompletedSynchronously = (this.threadid == Thread.CurrentThread.ManagedThreadId);
                this.waithandler.Set();
            }
        }

        /// <summary>
        /// Only the explicit Dispose path releases anything; the finalizer passes false, which does
        /// nothing here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.AsyncState = null;
                this.CloseWaitHandle();
            }
        }
        #endregion helper methods
    }
}
