/*
 * Runs a cancellable polling loop on another thread. Start queues PollingLoop through a delegate
 * BeginInvoke and returns at once; Stop cancels the token source and waits for that loop to
 * finish. The loop raises Enter, builds a context through CreateContext, calls the begin hook,
 * calls Poll repeatedly with a wait between calls, calls the end hook, and raises Exit even if a
 * step throws. The async handle and the context, which the caller's thread and the loop share, are
 * read and written under lock(this). Subclasses shape the worker by overriding Poll,
 * CreateContext, PollingTimeout, Name and the hooks.
 */
using System;
using System.Threading;
using Quavito.Hematology.Logger;
using System.Diagnostics;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Encapsulates common functionality of PollingWorker.
    /// </summary>
    public class SimplePollingWorker<TStartArg, TContext> :
        DisposableObjectBase, 
        IPollingWorker<TStartArg>
        where TContext : class
    {
        /// <summary>
        /// This is the source the next Start hands to the loop. It is replaced on each Start, and
        /// disposed by this worker, only when ownsCancellation is true.
        /// </summary>
        protected CancellationTokenSource cancellationInternal = null;
        /// <summary>
        /// When true, the worker swaps in a new source on each Start and disposes the old one; a
        /// source it does not own is never disposed here.
        /// </summary>
        protected bool ownsCancellation = true;
        /// <summary>
        /// Holds the handle from BeginInvoke. It is non-null from Start until Stop clears it, and
        /// IsRunning reports exactly that.
        /// </summary>
        protected IAsyncResult ar = null;
        /// <summary>
        /// Holds the context CreateContext returned for the current or last run; it is read through
        /// ContextInternal.
        /// </summary>
        protected TContext contextInternal = null;

        /// <summary>
        /// The default constructor gives the worker a new source that it owns.
        /// </summary>
        public SimplePollingWorker()
            : this(new CancellationTokenSource(), srcOwnsCancellation: true)
        {

        }

        public SimplePollingWorker(CancellationTokenSource srcCancellation, bool srcOwnsCancellation)
        {
            // A null source is rejected when the worker is constructed, before any Start.
            if (srcCancellation == null)
            {
                throw new ArgumentNullException("srcCancellation");
            }

            this.cancellationInternal = srcCancellation;
            this.ownsCancellation = srcOwnsCancellation;
        }

        public event EventHandler<PollingWorkerEnterEventArgs<TStartArg>> Enter = null;
        public event EventHandler Exit = null;

        public virtual string Name
        {
            get
            {
                return "Anoymous";
            }
        }

        public bool IsRunning
        {
            get
            {
                // ar stays set after the loop ends on its own, through breakOff or an exception,
                // so this stays true until Stop clears ar.
                lock (this)
                {
                    return (ar != null);
                }
            }
        }

        protected virtual int PollingTimeout
        {
            get
            {
                // Milliseconds to wait on the source between polls; Poll may change it for a
                // single iteration.
                return 1000;
            }
        }

        protected TContext ContextInternal
        {
            get
            {
                lock (this)
                {
                    return contextInternal;
                }
            }
        }

        /// <summary>
        /// Blocks calling thread.
        /// To async start, use another thread to start without waiting.
        /// </summary>
        public void Start(TStartArg arg)
        {
            bool hasStart = false;
            bool thisOwnsCancellation = false;
            bool hasReleasingCancellation = false;

            try
            {
                CancellationTokenSource releasingCancellation = null;

                // The running check, the source swap and BeginInvoke happen under one lock, so two
                // concurrent Start calls cannot both launch a loop.
                lock (this)
                {
                    thisOwnsCancellation = this.ownsCancellation;

                    bool isRunning = this.IsRunning;

                    if (isRunning)
                    {
                        // When already running, Start returns without starting; the finally still
                        // logs, with hasStart false.
                        return;
                    }

                    // Every start of an owning worker gets a fresh source, so a source cancelled by
                    // an earlier Stop is never reused. A caller's source is kept.
                    if (thisOwnsCancellation)
                    {
                        // The replaced source is disposed after the lock is released, below.
                        releasingCancellation = this.cancellationInternal;

                        this.cancellationInternal = new CancellationTokenSource();
                    }

                    Action<StartArgInternal> action = this.PollingLoop;
                    // BeginInvoke runs PollingLoop on a thread-pool thread and returns at once.
                    // The source is captured in StartArgInternal, so a later Start that replaces
                    // the field does not change what this loop watches.
                    this.ar = action.BeginInvoke(
                        new StartArgInternal(this.cancellationInternal, arg),
                        null, null);

                    hasStart = true;
                }

                hasReleasingCancellation = releasingCancellation != null;

                // releasingCancellation is set only for an owning worker; it is disposed outside
                // the lock.
                CodeSnippets.ExecuteIf(thisOwnsCancellation,
                    delegate
                    {
                        ObjectHelper.SafeDispose(releasingCancellation);
                    });
            }
            finally
            {
                // The finally logs on every path, including the early return when the worker is
                // already running.
                this.RecordInfo("PollingWorker.Start:finished, this is {0}, hasStart is {1}, " +
                    "hasReleasingCancellation is {2}, thisOwnsCancellation is {3}.",
                    this, hasStart, hasReleasingCancellation, thisOwnsCancellation);
            }
        }

        public void Stop()
        {
            CancellationTokenSource stoppingCancellation;
            IAsyncResult stoppingar = null;

            // The values are taken under the lock and the wait happens outside it. The loop takes
            // the same lock in PreparePollingLoopContext, so waiting while holding it could leave
            // both the loop and Stop blocked.
            lock (this)
            {
                stoppingCancellation = this.cancellationInternal;
                stoppingar = this.ar;
            }

            // If the worker was never started or is already stopped, there is nothing to cancel or
            // wait for.
            if (stoppingar == null)
            {
                return;
            }

            this.StopAndWait(stoppingCancellation, stoppingar);

            lock (this)
            {
                // ar is cleared only after the loop has finished, so IsRunning stays true during
                // the wait and a Start issued meanwhile returns without starting.
                this.ar = null;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        protected void PollingLoop(StartArgInternal arg)
        {
            // The loop uses the source captured at Start, not the field.
            CancellationTokenSource cancellation = arg.Cancellation;
            TStartArg userArg = arg.UserArg;
            TContext context = default(TContext);

            try
            {
                this.OnEnter(new PollingWorkerEnterEventArgs<TStartArg>(userArg));

                context = this.PreparePollingLoopContext(cancellation, userArg);

                this.OnBeginPollingLoop(cancellation, context);

                this.RunPollingLoop(cancellation, context);

                this.OnEndPollingLoop(cancellation, context);
            }
            finally
            {
                // Exit is raised even when CreateContext, a hook or the loop throws;
                // OnEndPollingLoop is skipped in that case.
                this.OnExit(EventArgs.Empty);
            }
        }

        protected virtual void OnEnter(PollingWorkerEnterEventArgs<TStartArg> arg)
        {
            DelegateHelper.RaiseEvent<PollingWorkerEnterEventArgs<TStartArg>>(
                this.Enter, this, arg);
        }

        protected virtual void OnExit(EventArgs arg)
        {
            DelegateHelper.RaiseEvent(this.Exit, this);
        }

        protected virtual void OnBeginPollingLoop(CancellationTokenSource cancellation, TContext context)
        {

        }

        protected virtual void OnEndPollingLoop(CancellationTokenSource cancellation, TContext context)
        {
        }

        /// <summary>
        /// The default returns null, because TContext is a reference type, so ContextInternal stays
        /// null unless a subclass overrides this.
        /// </summary>
        protected virtual TContext CreateContext(CancellationTokenSource cancellation, TStartArg arg)
        {
            return default(TContext);
        }

        protected override void Dispose(bool isDisposing)
        {
            // Stopping first waits for the loop to finish before the source is disposed; a source
            // owned by the caller is left undisposed.
            this.Stop();
            CodeSnippets.ExecuteIf(this.ownsCancellation, () => 
                ObjectHelper.SafeDispose(this.cancellationInternal));
            this.cancellationInternal = null;
           
            base.Dispose(isDisposing);
        }

        protected virtual void RunPollingLoop(CancellationTokenSource cancellation, TContext context)
        {
            this.RunPollingLoopSimpleImpl(cancellation, context);
        }

        protected void RunPollingLoopSimpleImpl(CancellationTokenSource cancellation, TContext context)
        {
            int pollingTimeout = this.PollingTimeout;
            // If this first check reports cancellation, neither the loop body nor Poll runs.
            bool isCancelled = ThreadHelper.CheckIsCancelled(cancellation, 0);
            while (!isCancelled)
            {
                // The timeout is reset on every iteration, so a value Poll sets applies only to
                // the next wait. If Poll sets 200, that wait is 200 ms, and the one after goes
                // back to PollingTimeout, 1000 by default.
                pollingTimeout = this.PollingTimeout;

                bool breakOff = false;

                this.PollWithExceptionHandling(cancellation, context, ref breakOff, ref pollingTimeout);

                if (breakOff)
                {
                    this.RecordInfo("{0}.RunPollingLoopSimpleImpl:break off.", this.Name);
                    // breakOff ends the loop without cancelling the source, and ar stays set.
                    break;
                }

                // The cancellation check, given pollingTimeout, also serves as the pause between
                // polls.
                isCancelled = ThreadHelper.CheckIsCancelled(cancellation, pollingTimeout);
            }
        }

        /// <summary>
        /// The default does nothing, so the base worker only waits. An override sets breakOff to
        /// end the loop, or sets timeout to change the next wait.
        /// </summary>
        protected virtual void Poll(CancellationTokenSource cancellation, TContext context, ref bool breakOff, ref int timeout)
        {
          
        }

        /// <summary>
        /// Logging is routed through these virtual methods so a subclass can redirect it.
        /// </summary>
        protected virtual void RecordDailyInfo(string appLogKey, string errorCode, Exception exception)
        {
            GenericLogger<ExceptionLogger>.RecordDailyInfoWithKeyGeneration(appLogKey, errorCode, exception);
        }

        protected virtual void RecordInfo(Exception exception)
        {
            GenericLogger<ExceptionLogger>.RecordInfo(exception);
        }

        protected virtual void RecordInfo(string format, params object[] parameters)
        {
            GenericLogger<TraceLogger>.RecordInfo(format, parameters);
        }

        private static void Cancel(CancellationTokenSource cancellation)
        {
            if (cancellation == null)
            {
                return;
            }

            ThreadHelper.Cancel(cancellation);
        }

        private void StopAndWait(CancellationTokenSource cancellation, IAsyncResult stoppingar)
        {
            long stoppingTime = 0;
            try
            {
                // Cancelling first lets the loop see cancellation at its next check; Stop then
                // waits for it to finish.
                SimplePollingWorker<TStartArg, TContext>.Cancel(cancellation);

                WaitHandle stoppingwh = stoppingar == null ? null : stoppingar.AsyncWaitHandle;

                Stopwatch sw = new Stopwatch();
                Action<Stopwatch> beforeAccess = delegate(Stopwatch t)
                    {
                        t.Start();
                    };
                Action<Stopwatch> afterAccess = delegate(Stopwatch t)
                    {
                        t.Stop();
                        stoppingTime = sw.ElapsedMilliseconds;
                    };

                // The callbacks start and stop sw around the wait; afterAccess stores the elapsed
                // milliseconds that the finally logs.
                using (ObjectAccessScope<Stopwatch> scope = ObjectAccessScope<Stopwatch>.Enter(sw, beforeAccess, afterAccess))
                {
                    // -1 is the value of Timeout.Infinite, so Stop blocks until PollingLoop
                    // returns; a Poll that never returns keeps Stop waiting.
                    ThreadHelper.WaitOne(stoppingwh, -1);
                }
            }
            finally
            {
                this.RecordInfo("SimplePollingWorker.Stop:finished, stoppingTime is {0}.", stoppingTime);
            }
        }

        /// <summary>
        /// Creates PollingLoopContext and assigns this.contextInternal.
        /// NOTES ! :
        /// SHOULD ensure this.ar is valid before call this.
        /// </summary>
        private TContext PreparePollingLoopContext(CancellationTokenSource cancellation, TStartArg arg)
        {
            // CreateContext runs before the lock is taken, so the lock is not held while the
            // factory runs.
            TContext context = this.CreateContext(cancellation, arg);
            lock (this)
            {
                this.contextInternal = context;
            }
            return context;
        }

        private void PollWithExceptionHandling(CancellationTokenSource cancellation, TContext context, ref bool breakOff, ref int timeout)
        {
            try
            {
                this.Poll(cancellation, context, ref breakOff, ref timeout);
            }
            catch (Exception exp)
            {
                // Non-critical exceptions from Poll are dropped without logging, and the loop goes
                // on with the timeout as Poll left it. Critical ones leave the loop and reach
                // PollingLoop's finally.
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Carries the source and the user argument together in the single parameter that
        /// BeginInvoke passes.
        /// </summary>
        protected class StartArgInternal
        {
            private CancellationTokenSource cancellation;
            private TStartArg userArg;

            internal StartArgInternal(CancellationTokenSource srcCancellation, TStartArg srcUserArg)
            {
                this.cancellation = srcCancellation;
                this.userArg = srcUserArg;
            }

            public CancellationTokenSource Cancellation
            {
                get
                {
                    return this.cancellation;
                }
            }

            public TStartArg UserArg
            {
                get
                {
                    return this.userArg;
                }
            }
        }
    }
}
