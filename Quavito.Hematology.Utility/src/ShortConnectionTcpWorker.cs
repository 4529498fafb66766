/*
 * Runs short-lived TCP exchanges on delegate thread-pool calls. Each request gets a fresh
 * TcpClient and connects asynchronously while honouring its own cancellation source. The client
 * and any connect exception are then handed to the caller's action, and the client is closed
 * afterwards. The IAsyncResult of each call is kept in a list guarded by a lock on the worker
 * itself. Completion callbacks remove entries, and each new request also prunes completed ones.
 * CancelAndWaitForExit takes every tracked call, cancels each entry's source, and blocks until all
 * of those calls end.
 */
namespace Quavito.Hematology.Utility {
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Sockets;
    using System.Threading;
    using System.Diagnostics;
    using Quavito.Hematology.Logger;

    public class ShortConnectionTcpWorker {
        protected readonly CancellationTokenSource workerCancellation = new CancellationTokenSource();
        /// <summary>
        /// Shared between caller threads and completion callbacks; every access in this class is
        /// under lock(SyncObj).
        /// </summary>
        protected List<IAsyncResult> ars = new List<IAsyncResult>();

        // *
        // * Properties.
        // *
        public static ShortConnectionTcpWorker Default {
            get {
                return defaultInstance;
            }
        }

        public CancellationTokenSource Cancellation {
            get {
                return workerCancellation;
            }
        }

        /// <summary>
        /// The lock object is the worker instance itself, so outside code locking the worker
        /// contends with the list lock.
        /// </summary>
        protected Object SyncObj {
            get {
                return this;
            }
        }

        // *
        // * Methods.
        // *

        public bool ExecuteAsynchronously(CancellationTokenSource cancellation, String ip, int port, ShortConnectionTcpWorkerAction action, Object state) {
            // A null action returns false before any client is created. ip and port are not
            // checked here; connect failures reach the action through its exception argument.
            if(action == null) {
                return false;
            }

            ShortConnectionTcpWorkerEntry entry = new ShortConnectionTcpWorkerEntry {
                RemoteIP = ip,
                RemotePort = port,
                Client = new TcpClient(),
                Cancellation = cancellation,
                Action = action,
                State = state
            };

            Action<ShortConnectionTcpWorkerEntry> entryActioner = ConnectAndExecuteAction;
            // AsyncState is the entry, which Cancel later reads back to find the cancellation
            // source. The callback removes ar when the call ends.
            IAsyncResult ar = entryActioner.BeginInvoke(entry, OnFinishedActionFinished, entry);
            AddAR(ar);

            // The callback can run before AddAR for a very fast call, leaving a completed result
            // in the list; this prune clears such leftovers.
            RemoveOutofDateARs();

            return true;
        }

        public void CancelAndWaitForExit() {
            long exitUsedTime = 0;
            try {
                // The list is emptied first, so callbacks firing during the wait find nothing to
                // remove. Requests started after this point are neither cancelled nor waited on.
                List<IAsyncResult> ars = ClearARs();
                ars.ForEach(ar => {
                    // Only entries given a cancellation source can be stopped; those with null run
                    // until their connect and action end.
                    Cancel(ar);
                });

                Stopwatch clock = new Stopwatch();
                using(ObjectAccessScope<Stopwatch>.Enter(clock, sw => sw.Start(), sw => {
                    sw.Stop();
                    exitUsedTime = sw.ElapsedMilliseconds;
                })) {
                    // The wait is unbounded, so an action that blocks and ignores its token keeps
                    // this call from returning.
                    ThreadHelper.WaitAllWithoutLimit(ars.Select(ar => ar.AsyncWaitHandle).ToArray(), Timeout.Infinite);
                }
            } finally {
                // exitUsedTime stays 0 if something fails before the stopwatch scope closes.
                GenericLogger<TraceLogger>.RecordInfo("ShortConnectTcpWorker.CancelAndWaitForExit:finished, exitUsedTime is {0}.", exitUsedTime);
            }
        }

        // *
        // * Protected and Private members.
        // *

        protected List<IAsyncResult> ClearARs() {
            List<IAsyncResult> ars = new List<IAsyncResult>();

            lock(SyncObj) {
                ars = new List<IAsyncResult>(this.ars);
                this.ars.Clear();
            }

            return ars;
        }

        /// <summary>
        /// Cancels every tracked call but neither removes nor waits for any of them.
        /// </summary>
        protected void CancelAllWorkers() {
            lock(SyncObj) {
                ars.ForEach(ar => {
                    Cancel(ar);
                });
            }
        }

        protected void RemoveOutofDateARs() {
            lock(SyncObj) {
                ars.RemoveAll(ar => ar.IsCompleted);
            }
        }

        protected void AddAR(IAsyncResult ar) {
            if(ar == null) {
                return;
            }

            lock(SyncObj) {
                ars.Add(ar);
            }
        }

        protected void RemoveAR(IAsyncResult ar) {
            if(ar == null) {
                return;
            }

            lock(SyncObj) {
                ars.Remove(ar);
            }
        }

        /// <summary>
        /// Virtual hook run on the worker thread before connecting; the default applies
        /// NetworkHelper.TypicalCustomizeTcpClient.
        /// </summary>
        protected virtual void Customize(ShortConnectionTcpWorkerEntry entry) {
            TcpClient client = entry == null ? null : entry.Client;
            NetworkHelper.TypicalCustomizeTcpClient(client);
        }

        // asynchronous callback

        private void OnFinishedActionFinished(IAsyncResult ar) {
            RemoveAR(ar);
        }

        private void Cancel(IAsyncResult ar) {
            ShortConnectionTcpWorkerEntry entry = ar == null ? null : ar.AsyncState as ShortConnectionTcpWorkerEntry;
            CancellationTokenSource cancellation = entry == null ? null : entry.Cancellation;
            if(cancellation == null) {
                return;
            }

            ThreadHelper.Cancel(cancellation);
        }

        /// <summary>
        /// The order is customize, then connect, then the action, and the action runs even when the
        /// connect failed or was cancelled. After a cancel, exception can be null, so the action
        /// must check the client itself. Clean runs in finally, so the client is closed even if the
        /// action throws.
        /// </summary>
        private void ConnectAndExecuteAction(ShortConnectionTcpWorkerEntry entry) {
            if(entry == null) {
                return;
            }

            Exception exception = null;
            long connectUsedTime = 0;
            try {
                Customize(entry);

                Stopwatch connectClock = new Stopwatch();
                using(ObjectAccessScope<Stopwatch>.Enter(connectClock, sw => sw.Start(), sw => {
                    sw.Stop();
                    connectUsedTime = sw.ElapsedMilliseconds;
                })) {
                    Connect(entry, out exception);
                }
                entry.Action.Invoke(entry, exception);
            } finally {
                Clean(entry);
            }
        }

        private bool Connect(ShortConnectionTcpWorkerEntry entry, out Exception exception) {
            exception = null;
            if(entry == null) {
                return false;
            }

            CancellationTokenSource cancellation = entry.Cancellation;
            TcpClient client = entry.Client;
            // An already-set BeginConnectAR is reused; a fresh entry has none, so a connect is
            // started here.
            entry.BeginConnectAR = entry.BeginConnectAR != null ? entry.BeginConnectAR : NetworkHelper.BeginConnect(client, entry.RemoteIP, entry.RemotePort, null, null, out exception);

            IAsyncResult ar = entry.BeginConnectAR;
            if(ar == null) {
                return false;
            }

            // Wait the connection established asynchronously.
            bool waitComplete = ThreadHelper.WaitOneWithCancellation(ar.AsyncWaitHandle, cancellation, Timeout.Infinite);
            if(!waitComplete) {
                return false;
            }

            bool isConnected = NetworkHelper.EndConnect(client, ar, out exception);
            // Cleared after EndConnect so the finished result is not reused.
            entry.BeginConnectAR = null;

            return isConnected;
        }

        private void Clean(ShortConnectionTcpWorkerEntry entry) {
            if(entry == null) {
                return;
            }

            TcpClient client = entry.Client;
            // The entry's client is closed after every run, so a TcpClient is never shared between
            // requests.
            NetworkHelper.Close(client);
            entry.BeginConnectAR = null;
        }

        /// <summary>
        /// Default returns this one instance, created when the type is initialised.
        /// </summary>
        private static ShortConnectionTcpWorker defaultInstance = new ShortConnectionTcpWorker();
    }
}
