/*
 * Runs a TCP server as a polling worker. Each poll creates the listener for the configured port if
 * it does not exist yet, starts listening, and waits up to the poll timeout for one connection.
 * Each accepted client is tuned and handed to a new AcceptedTcpClientWorker, which is registered
 * in the shared context and removed again when it raises Exit. When the polling loop ends, the
 * listener is stopped and every registered client worker is taken out of the context and stopped
 * concurrently. TcpListenerWorkerContext is shared between the polling thread and the client
 * workers' exit callbacks, and each of its members locks the context object itself.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

using Quavito.Hematology.Logger;


#endregion

namespace Quavito.Hematology.Utility {
    #region Port recording related
    
    public class TcpListenerWorker<TStartArg, TContext, TClientStartArg, TClientContext>
        : SimplePollingWorker<TStartArg, TContext>
        where TStartArg : TcpListenerWorkerStartArg
        where TContext : TcpListenerWorkerContext, new()
        where TClientStartArg : AcceptedTcpClientWorkerStartArg, new()
        where TClientContext : AcceptedTcpClientWorkerContext, new() {
        #region Properties
        
        /// <summary>
        /// Reads the base worker's context, which is null before the worker starts. Exceptions are
        /// logged under a per-port key; critical ones are rethrown and the rest give false.
        /// </summary>
        public bool IsListening {
            get {
                var port = 0;
                try {
                    var context = (TcpListenerWorkerContext)contextInternal;
                    port = context == null ? 0 : context.Port;
                    var tcpListener = context == null ? null : context.Listener;

                    var listening = tcpListener != null && tcpListener.IsListening;
                    return listening;
                } catch (Exception exception) {
                    var portLogKey = GetPortLogKey(this.Name, "GetListening", port);
                    RecordDailyInfo(portLogKey, GetErrorCode(exception), exception);
                    if (ExceptionHelper.IsCritialException(exception)) {
                        throw;
                    }
                    return false;
                }
            }
        }

        public override string Name {
            get {
                return "TcpListenerWorker";
            }
        }
        #endregion

        #region Specify backlog
        
        // TcpListenerWorker:
        // RFC 793 - Transmission Control Protocol
        // https://www.rfc-editor.org/info/rfc793
        // 
        // Windows XP Service Pack 2 (SP2) and later versions limit the backlog value to 200.
        // You can change this limit by modifying the registry. 
        // Twosockets programming-address-already-in-use-error you might wanna consider
        // http://stackoverflow.com/questions/9342829/twosockets-programming-address-already-in-use-error-you-might-wanna-consider
        // 
        protected virtual int BackLog {
            // Passed to NetworkHelper.StartListener on every poll; a subclass can override it to
            // ask for a smaller queue of pending connections.
            get {
                return int.MaxValue;
            }
        }
        #endregion

        #region Create Child Worker
        
        /// <summary>
        /// Override point for a specialized client worker. The default passes along the listener's
        /// cancellation source and does not use the context argument.
        /// </summary>
        protected virtual AcceptedTcpClientWorker<TClientStartArg, TClientContext, TContext> CreateAcceptTcpClientWorker(
            CancellationTokenSource cancellation, TContext context) {
            return new AcceptedTcpClientWorker<TClientStartArg, TClientContext, TContext>(cancellation);
        }
        #endregion

        #region Context
        
        /// <summary>
        /// Only the port is copied here. The listener itself is created on the first poll, so a
        /// failed bind is retried on later polls instead of failing startup.
        /// </summary>
        protected override TContext CreateContext(CancellationTokenSource cancellation, TStartArg arg) {
            var context = new TContext();
            context.Port = arg.Port;
            return context;
        }
        #endregion

        #region Polling
        
        /// <summary>
        /// The three steps run in this order because each one needs the previous one: StartListen
        /// and AcceptConnection do nothing while the listener is null. A poll after a failed create
        /// therefore tries again from the start.
        /// </summary>
        protected override void Poll(CancellationTokenSource cancellation, TContext context,
            ref bool breakOff, ref int timeout) {
            base.Poll(cancellation, context, ref breakOff, ref timeout);

            this.PrepareListener(context);
            this.StartListen(context);
            this.AcceptConnection(cancellation, context, ref timeout);
        }
        
        protected override void OnEndPollingLoop(CancellationTokenSource cancellation, TContext context) {
            base.OnEndPollingLoop(cancellation, context);
            this.CleanContext(context);
        }
        #endregion

        #region Assistant Methods
        
        /// <summary>
        /// Only a SocketException carries a numeric code here; any other exception gives an empty
        /// string.
        /// </summary>
        protected string GetErrorCode(Exception exception) {
            if (exception is SocketException) {
                return ((SocketException)exception).ErrorCode.ToString();
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Daily logging keys each entry by worker name, operation and port. A plain RecordInfo is
        /// used when the failure happens during a pending accept.
        /// </summary>
        protected void CheckAndRecordInfoByLevel(bool recordAsDaily, string operation, int port, Exception exception) {
            if (recordAsDaily) {
                CheckAndRecordDailyInfo(operation, port, exception);
                return;
            }
            CheckAndRecordInfo(exception);
        }
        
        protected void CheckAndRecordDailyInfo(string operation, int port, Exception exception) {
            if (exception == null) {
                return;
            }

            var name = this.Name;
            var portLogKey = GetPortLogKey(name, operation, port);
            var code = GetErrorCode(exception);
            RecordDailyInfo(portLogKey, code, exception);
        }
        
        protected void CheckAndRecordInfo(Exception exception) {
            if (exception == null) {
                return;
            }
            RecordInfo(exception);
        }
        
        protected void RecordInfoIf(bool condition, string format, params object[] parameters) {
            if (!condition) {
                return;
            }
            RecordInfo(format, parameters);
        }
        
        protected virtual void CustomizeTcpClient(TcpClient client) {
            TypicalCustomizeTcpClient(client);
        }
        
        /// <summary>
        /// The NetworkHelper call reports any failure through its out parameter, and that exception
        /// is logged only when it is set.
        /// </summary>
        protected void TypicalCustomizeTcpClient(TcpClient client) {
            Exception exception;
            NetworkHelper.TypicalCustomizeTcpClient(client, false, out exception);
            CheckAndRecordInfo(exception);
        }
        #endregion

        #region Implementation
        
        private void PrepareListener(TContext context) {
            if (context == null) {
                return;
            }
            if (context.Listener != null) {
                return;
            }

            var port = context.Port;
            Exception exception;
            context.Listener = NetworkHelper.CreateTcpListener<MRTcpListener>(port, out exception);

            // Logs only when a listener exists after the call; a failed create is logged on the
            // next line through the daily key instead.
            RecordInfoIf(context.Listener != null, "{0}:Prepare listener finished.", Name);
            CheckAndRecordDailyInfo("PrepareListener", port, exception);
        }
        
        private void StartListen(TContext context) {
            if (context == null) {
                return;
            }

            var listener = context.Listener;
            if (listener == null) {
                return;
            }

            var port = context.Port;
            var name = this.Name;
            var backLog = BackLog;

            // Listening state is compared before and after the call, so the success trace is
            // written only when this poll actually started listening, not on every poll.
            var oldListening = listener.IsListening;
            Exception exception;
            NetworkHelper.StartListener(listener, backLog, out exception);

            var newListening = listener.IsListening;
            var listeningChanged = oldListening != newListening;
            RecordInfoIf(listeningChanged, "{0}.StartListener:finished.", name);
            CheckAndRecordDailyInfo("StartListen", port, exception);
        }
        
        private void AcceptConnection(CancellationTokenSource cancellation, TContext context, ref int timeout) {
            if (context == null) {
                return;
            }

            var listener = context.Listener;
            if (listener == null) {
                return;
            }

            var port = context.Port;
            var pending = false;
            Exception exception;
            // Waits at most timeout for one client; pending reports whether a connection was
            // waiting, and the result is null when none was accepted.
            var client = listener.AcceptTcpClient(cancellation, timeout, out pending, out exception);

            // When a connection was pending, the next poll's timeout becomes 0, so the loop turns
            // again at once to drain the queue. For example, a timeout of 500 becomes 0 after a
            // pending accept and otherwise stays 500.
            timeout = pending ? 0 : timeout;

            var recordAsDaily = !pending;
            CheckAndRecordInfoByLevel(recordAsDaily, "AcceptConnection", port, exception);

            CheckHandleConnection(cancellation, context, client);
        }
        
        /// <summary>
        /// Hands one accepted client to a new child worker. Exit is subscribed and the worker
        /// registered before Start, so an exit raised right after starting still removes it from
        /// the context. If any step throws, the client is disposed and the worker unregistered;
        /// only critical exceptions are rethrown, so a bad client does not stop the listener.
        /// </summary>
        private void CheckHandleConnection(CancellationTokenSource cancellation, TContext context, TcpClient client) {
            if (client == null) {
                return;
            }

            this.CustomizeTcpClient(client);

            AcceptedTcpClientWorker<TClientStartArg, TClientContext, TContext> worker = null;

            try {
                worker = CreateAcceptTcpClientWorker(cancellation, context);
                var workerArgument = worker.CreateStartArgInternal(context, client);

                worker.Exit += OnClientWorkerExit;
                context.AddClientWorker(worker);
                worker.Start(workerArgument);
            } catch (Exception exception) {
                ObjectHelper.SafeDispose(client);
                ClearClientWorker(worker);

                RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception)) {
                    throw;
                }
            }
        }
        
        private void OnClientWorkerExit(object sender, EventArgs e) {
            var worker = sender as AcceptedTcpClientWorker<TClientStartArg, TClientContext, TContext>;
            ClearClientWorker(worker);
        }
        
        /// <summary>
        /// Used both on normal worker exit and on setup failure. It unsubscribes first so the
        /// handler cannot run twice for one worker, then reads the current context under
        /// lock(this); a null context means there is nothing to remove from.
        /// </summary>
        private void ClearClientWorker(AcceptedTcpClientWorker<TClientStartArg, TClientContext, TContext> worker) {
            if (worker == null) {
                return;
            }

            worker.Exit -= OnClientWorkerExit;

            TcpListenerWorkerContext context = null;
            lock (this) {
                context = (TcpListenerWorkerContext)this.contextInternal;
            }
            if (context == null) {
                return;
            }
            context.RemoveClientWorker(worker);
        }
        
        /// <summary>
        /// Runs once when the polling loop ends. The listener is stopped first so no new clients
        /// arrive while the existing ones are being shut down.
        /// </summary>
        private void CleanContext(TContext context) {
            var name = this.Name;

            if (context == null) {
                RecordInfo("{0}.CleanContext:unexpected, no context", name);
                return;
            }

            var port = context.Port;

            var listener = context.Listener;
            Exception exception;
            var stoppedOK = NetworkHelper.StopListener(listener, out exception);

            RecordInfo("{0}.StopListener:finished, stopOK is {1}.", name, stoppedOK);
            CheckAndRecordDailyInfo("StopListener", port, exception);
            #region Stop and Clear Client Workers
            
            // The list is taken out of the context and emptied in one locked step, so the exit
            // callbacks find nothing left to remove.
            var clientWorkers = context.ClearClientWorkers<TClientStartArg, TClientContext, TContext>();
            var clientWorkerActions = new List<Action>();
            foreach (var clientWorker in clientWorkers) {
                Action clientWorkerAction = null;
                {
                    // Each lambda gets its own local copy so that every action stops its own
                    // worker. Entries that are not of this generic worker type were cast to null
                    // and are skipped.
                    AcceptedTcpClientWorker<TClientStartArg, TClientContext, TContext> stoppingWorker = clientWorker;
                    clientWorkerAction = () => {
                        if (stoppingWorker != null) {
                            stoppingWorker.Stop();
                        }
                    };
                }
                clientWorkerActions.Add(clientWorkerAction);
            }
            ThreadHelper.ConcurrentExecuteMultiActions(clientWorkerActions);
            #endregion
        }
        
        /// <summary>
        /// Builds keys such as "TcpListenerWorker.AcceptConnection 8080", which separate daily log
        /// entries by operation and port.
        /// </summary>
        private string GetPortLogKey(string name, string operation, int port) {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}.{1} {2}",
                name,
                operation,
                port);
        }
        #endregion
    }
    
    public class TcpListenerWorkerStartArg {
        #region Data
        private int port;
        #endregion

        #region Property
        
        public int Port {
            get {
                return port;
            }
            set {
                port = value;
            }
        }
        #endregion

        #region ToString
        
        // as debug
        public override string ToString() {
            return port.ToString();
        }
        #endregion
    }
    
    /// <summary>
    /// Shared state for one listener and its client workers; every member locks this object, so any
    /// thread may call them.
    /// </summary>
    public class TcpListenerWorkerContext {
        #region Data
        // protected by this
        private int port;
        // protected by this
        private MRTcpListener listener;
        // protected by this
        private List<IAcceptedTcpClientWorker> clientWorkers = new List<IAcceptedTcpClientWorker>();
        #endregion

        #region Properties
        
        public int Port {
            get {
                lock (this) {
                    return port;
                }
            }
            set {
                lock (this) {
                    port = value;
                }
            }
        }
        
        public MRTcpListener Listener {
            get {
                lock (this) {
                    return listener;
                }
            }
            set {
                lock (this) {
                    listener = value;
                }
            }
        }
        #endregion

        #region Client Workers
        
        /// <summary>
        /// Returns a snapshot of the registered workers and empties the list, all under the lock.
        /// Entries of another worker type come back as null because of the as cast.
        /// </summary>
        public List<AcceptedTcpClientWorker<TClientStartArg, TClientContext, TServerContext>>
            ClearClientWorkers<TClientStartArg, TClientContext, TServerContext>()
            where TClientStartArg : AcceptedTcpClientWorkerStartArg, new()
            where TClientContext : AcceptedTcpClientWorkerContext, new()
            where TServerContext : class {
            lock (this) {
                var result = clientWorkers
                    .Select(w => w as AcceptedTcpClientWorker<TClientStartArg, TClientContext, TServerContext>)
                    .ToList();
                clientWorkers.Clear();
                return result;
            }
        }
        
        /// <summary>
        /// Null is ignored and a worker that is already registered is not added a second time, so
        /// each worker appears at most once.
        /// </summary>
        public void AddClientWorker(IAcceptedTcpClientWorker worker) {
            if (worker == null) {
                return;
            }
            lock (this) {
                if (clientWorkers.Contains(worker)) {
                    return;
                }
                clientWorkers.Add(worker);
            }
        }
        
        /// <summary>
        /// Removing a worker that is not in the list does nothing, so calling this twice for the
        /// same worker does no harm.
        /// </summary>
        public void RemoveClientWorker(IAcceptedTcpClientWorker worker) {
            if (worker == null) {
                return;
            }
            lock (this) {
                clientWorkers.Remove(worker);
            }
        }
        #endregion
    }
    #endregion
}
