/*
 * Runs at most one handler at a time on a thread-pool thread through the delegate's BeginInvoke.
 * Its only shared state is the stored IAsyncResult, guarded by lock(this). StartTask refuses while
 * a result is stored, even one whose task has finished; only EndTask or CancelTask clears it.
 * EndTask collects the handler's return value. CancelTask signals the handler's cancellation
 * source and hands back the async result. Dispose cancels and then waits.
 */
using System;
using System.Threading;


namespace Quavito.Hematology.Utility
{
    public class NoReentryTaskWorker : IDisposable
    {
        public delegate object ExecuteTaskHandler(CancellationTokenSource cancellation);

        /// <summary>
        /// Passed as the AsyncState of the asynchronous call, so EndTask and CancelTask can recover
        /// the handler and its cancellation source from the stored IAsyncResult alone.
        /// </summary>
        class WorkerState
        {
            ExecuteTaskHandler taskHandler = null;
            CancellationTokenSource tasksCancellation = null;

            public ExecuteTaskHandler TaskHandler
            {
                get { return this.taskHandler; }
                set { this.taskHandler = value; }
            }
            public CancellationTokenSource TasksCancellation
            {
                get { return this.tasksCancellation; }
                set { this.tasksCancellation = value; }
            }
        }


        /// <summary>
        /// Non-null from a successful StartTask until EndTask or CancelTask takes it.
        /// </summary>
        IAsyncResult asyncRet = null;

        /// <summary>
        /// Starts work.
        /// returns false when no handler is given or a task is already running.
        /// </summary>
        public bool StartTask(ExecuteTaskHandler handler)
        {
            if (handler == null)
            {
                return false;
            }

            // Built before taking the lock. If the start is refused, this state is simply dropped.
            WorkerState state = new WorkerState() { TaskHandler = handler, TasksCancellation = new CancellationTokenSource() };

            lock (this)
            {
                // cann't run a task again, because .net remoting can handle only one request at the same time.
                if (this.asyncRet != null)
                {
                    return false;
                }

                // does not block the caller's thread
                this.asyncRet = handler.BeginInvoke(state.TasksCancellation, null, state);
                
            }
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether no task is running or the running task has completed.
        /// </summary>
        public bool TaskCompleted()
        {
            bool ret;
            lock (this)
            {
                ret = (asyncRet == null || asyncRet.IsCompleted);
            }
            return ret;
        }

        /// <summary>
        /// Takes and clears the slot under the lock, then calls EndInvoke outside it, so waiting
        /// here does not block other callers of the lock. EndInvoke waits for the handler and
        /// rethrows its exception. Returns null when nothing is stored.
        /// </summary>
        public object EndTask()
        {
            IAsyncResult workerAsyncRet = null;

            lock (this)
            {
                workerAsyncRet = this.asyncRet;
                this.asyncRet = null;
            }

            if (workerAsyncRet == null)
            {
                return null;
            }

            WorkerState state = workerAsyncRet.AsyncState as WorkerState;
            ExecuteTaskHandler handler = (state == null) ? null : state.TaskHandler;

            if (handler != null)
            {
                return handler.EndInvoke(workerAsyncRet);
            }

            return null;
        }

        /// <summary>
        /// Only requests cancellation and does not wait; the handler must watch its source. Because
        /// the slot is cleared, a later EndTask returns null, and a new task can start while this
        /// one is still finishing.
        /// </summary>
        public IAsyncResult CancelTask()
        {
            IAsyncResult workerAsyncRet = null;
            lock (this)
            {
                workerAsyncRet = this.asyncRet;
                this.asyncRet = null;
            }

            WorkerState state = (workerAsyncRet == null) ? null : (workerAsyncRet.AsyncState as WorkerState);
            CancellationTokenSource cancellation = (state == null) ? null : state.TasksCancellation;
            CodeSnippets.ExecuteIf(cancellation != null, () => ThreadHelper.Cancel(cancellation));
            return workerAsyncRet;
        }

        /// <summary>
        /// Waits until the handler actually returns, so a handler that ignores cancellation keeps
        /// Dispose blocked.
        /// </summary>
        public void Dispose()
        {
            IAsyncResult workerAsyncRet = this.CancelTask();
            if (workerAsyncRet != null)
            {
                workerAsyncRet.AsyncWaitHandle.WaitOne();
            }
        }
    }
}
