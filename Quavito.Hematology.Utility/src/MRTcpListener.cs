/*
 * Extends TcpListener with an accept that polls instead of blocking. It checks for a pending
 * connection about every 50 ms until one arrives, the cancellation source is signalled, or the
 * timeout passes, and only then accepts. Polling uses NetworkHelper.Pending. The wait between
 * polls uses the token's wait handle, or a plain sleep when no source is given.
 */
namespace Quavito.Hematology.Utility {
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using System.Diagnostics;
    using Quavito.Hematology.Logger;
    using System.Globalization;

    public class MRTcpListener : TcpListener {
        public MRTcpListener(IPAddress localaddr, Int32 port) : base(localaddr, port) {
        }

        public bool IsListening {
            get {
                return Active;
            }
        }

        #region AcceptTcpClient - cancellation

        public TcpClient AcceptTcpClient(CancellationTokenSource cancellation, Int32 timeout, out bool hasWaitBlockOperation) {
            Exception exception = null;
            return AcceptTcpClient(cancellation, timeout, out hasWaitBlockOperation, out exception);
        }

        /// <summary>
        /// Returns null when nothing was pending at the end of the wait. Otherwise it returns what
        /// NetworkHelper.AcceptTcpClient produces, with any failure reported through exception.
        /// hasWaitBlockOperation is set true before waiting, so it is true on every return path.
        /// </summary>
        public TcpClient AcceptTcpClient(CancellationTokenSource cancellation, Int32 timeout, out bool hasWaitBlockOperation, out Exception exception) {
            hasWaitBlockOperation = false;
            exception = null;

            hasWaitBlockOperation = true;
            bool hasPending = SynchronousWaitPendingConnection(cancellation, timeout);
            if(!hasPending) {
                return null;
            }

            return NetworkHelper.AcceptTcpClient(this, out exception);
        }

        public override String ToString() {
            Int32? port = NetworkHelper.GetPort(this);
            return String.Format(CultureInfo.CurrentCulture, "{0}", port);
        }

        /// <summary>
        /// Returns ThreadHelper.WaitOne's result on the token's wait handle. Without a source it
        /// sleeps the whole period and always reports not cancelled.
        /// </summary>
        private bool WaitCancel(CancellationTokenSource cancellation, int period) {
            if(cancellation == null) {
                // Warning, this may cause thread block
                Thread.Sleep(period);
                return false;
            } else {
                return ThreadHelper.WaitOne(cancellation.Token.WaitHandle, period);
            }
        }

        private bool SynchronousWaitPendingConnection(CancellationTokenSource cancellation, Int32 timeout) {
            // The timeout is checked only after each 50 ms wait, so the wait can overshoot. With
            // timeout 120, checks fall near 50, 100 and 150 ms, so it gives up after about 150 ms.
            // A timeout of 0 or less still waits one period unless a connection is already
            // pending.
            Int32 accumulateTime = 50;
            Stopwatch sw = new Stopwatch();

            try {
                sw.Start();

                bool pending = false;
                pending = NetworkHelper.Pending(this);
                while(!pending) {
                    bool isCancel = WaitCancel(cancellation, accumulateTime);
                    if(isCancel) {
                        break;
                    }

                    bool isTimeout = sw.ElapsedMilliseconds >= timeout;
                    if(isTimeout) {
                        break;
                    }

                    pending = NetworkHelper.Pending(this);
                }

                // False after a cancel or timeout, since no poll found a connection.
                return pending;
            } finally {
                sw.Stop();
            }
        }
        #endregion
    }
}
