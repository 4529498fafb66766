using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// The cancellation thread.
    /// </summary>
    public class CancellationThread : DisposableObjectBase
    {
        /// <summary>
        /// The thread.
        /// </summary>
        private Thread thread;

        /// <summary>
        /// The thread cancell signal.
        /// </summary>
        private ManualResetEvent threadCancellSignal = new ManualResetEvent(false);

        /// <summary>
        /// Initializes a new instance of the <see cref="CancellationThread"/> class.
        /// </summary>
        public CancellationThread()
        {
        }

        /// <summary>
        /// The thread completed call back.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        /// <param name="isBreakExit">
        /// Is exit the thread by loopAction return false.
        /// </param>
        public delegate void ThreadCompletedCallBack(object state, bool isBreakExit);

        /// <summary>
        /// Gets the thread cancell signal.
        /// </summary>
        public ManualResetEvent ThreadCancellSignal
        {
            get
            {
                // Code outside can wait on this signal to pause between passes and wake when a
                // stop is requested. Setting it ends the loop after the current pass.
                return this.threadCancellSignal;
            }
        }
    
        /// <summary>
        /// The start thread.
        /// </summary>
        /// <param name="loopAction">
        /// The loop action.
        /// </param>
        /// <param name="state">
        /// The state.
        /// </param>
        /// <param name="callback">
        /// The callback.
        /// </param>
        /// <exception cref="ArgumentException">Null paramter.
        /// </exception>
        /// <exception cref="InvalidOperationException">Already start thread.
        /// </exception>
        public void StartThread(Func<object, bool> loopAction, object state, ThreadCompletedCallBack callback)
        {
            // Only one worker runs per instance. A second start fails while thread is set, and
            // only StopThread clears it.
            if (loopAction == null)
            {
                throw new ArgumentException("CancellationThread：StartThread(): Action null.");
            }

            if (this.thread != null)
            {
                throw new InvalidOperationException("CancellationThread：StartThread(): Already start thread.");
            }

            try
            {
                this.thread = new Thread(() => this.ExecuteLoopThread(state, loopAction, callback));
                // The thread is created as a foreground thread. A running loop keeps the process
                // alive until it is stopped or loopAction returns false.
                this.thread.Start();
            }
            catch (ArgumentNullException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            catch (ThreadStateException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            catch (OutOfMemoryException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            finally
            {
                // This runs in finally, so the trace is written whether or not Start succeeded.
                GenericLogger<TraceLogger>.RecordInfo(
                        "CancellationThread：StartThread(): CancellationThread prepare to start.loopAction is {0}, state is {1}",
                        loopAction.Method,
                        state);
            }
        }

        /// <summary>
        /// 通知线程取消并Disposable对象
        /// </summary>
        public void StopThreadAndDispose()
        {
            this.Dispose();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="isDisposing">
        /// Managed - optionally.
        /// </param>
        protected override void Dispose(bool isDisposing)
        {
            try
            {
                // The thread is stopped before the signal is disposed. StopThread sets the signal
                // and then Joins, so the worker has finished with the handle before it is
                // released.
                this.StopThread();
                this.threadCancellSignal.Dispose();
            }
            finally
            {
                base.Dispose(isDisposing);
            }
        }

        #region privates

        /// <summary>
        /// The stop thread.
        /// </summary>
        /// <exception cref="ArgumentException">_threadCancellSignal is null!
        /// </exception>
        /// <exception cref="InvalidOperationException">The _thread is already join.
        /// </exception>
        private void StopThread()
        {
            if (this.threadCancellSignal == null)
            {
                throw new ArgumentException("CancellationThread：StopThread(): threadCancellSignal null.");
            }

            if (this.thread == null)
            {
                return;
            }

            try
            {
                // Set comes first, then Join. The worker checks the signal only after loopAction
                // returns, so Join waits out the current pass and the completion callback.
                this.threadCancellSignal.Set();
                this.thread.Join();
            }
            catch (ThreadStateException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            catch (ThreadInterruptedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            finally
            {
                // These are cleared even if Join throws, so a later StartThread is not blocked.
                // Reset lets the next loop reuse the signal.
                this.thread = null;
                this.threadCancellSignal.Reset();
            }
        }

        /// <summary>
        /// The thread object for time consuming job.
        /// </summary>
        /// <param name="state">
        /// The object.
        /// </param>
        /// <param name="loopAction">
        /// The loop Action.
        /// </param>
        /// <param name="callback">
        /// The callback delegate object.
        /// </param>
        /// <exception cref="ArgumentException">A parameter is null.
        /// </exception>
        private void ExecuteLoopThread(object state, Func<object, bool> loopAction, ThreadCompletedCallBack callback)
        {
            if (loopAction == null)
            {
                throw new ArgumentException("CancellationThread：ExecuteLoopThread(): Action null.");
            }

            GenericLogger<TraceLogger>.RecordInfo("CancellationThread：ExecuteLoopThread(): Start task succeed.loopAction is {0}，obj is {1}", loopAction.Method, state);

            bool isLoop = true;
            bool isBreakExit = false;
            try
            {
                // do while exit event is told
                bool isCancelled = false;
                // A cancel request is seen only between passes. One pass of loopAction always
                // runs, even if the signal was already set when the worker started.
                while (!isCancelled)
                {
                    // excute the loop function
                    isLoop = loopAction(state);

                    // detected to exit the loop by If.
                    if (!isLoop)
                    {
                        isBreakExit = true;
                        break;
                    }

                    // WaitOne(0) polls without blocking, so the pace of the loop is set entirely
                    // by loopAction.
                    isCancelled = this.threadCancellSignal.WaitOne(0);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "CancellationThread：ExecuteLoopThread(): ExecuteLoopThread finish.loopAction is {0}，obj is {1}, isBreakExit is {2}.",
                    loopAction.Method,
                    state,
                    isBreakExit);
                // This sits in finally, so the callback also fires when loopAction throws, with
                // isBreakExit false as for a cancel. It runs on the worker thread, before
                // StopThread's Join returns.
                this.DoWorkWhenTaskCompleted(state, callback, isBreakExit);
            }
        }

        /// <summary>
        /// Does the work when task completed.
        /// </summary>
        /// <param name="state">
        /// State.
        /// </param>
        /// <param name="callback">
        /// The callback.
        /// </param>
        /// <param name="isBreakExit">
        /// Is exit the thread by loopAction return false.
        /// </param>
        private void DoWorkWhenTaskCompleted(object state, ThreadCompletedCallBack callback, bool isBreakExit)
        {
            if (callback != null)
            {
                callback(state, isBreakExit);
            }
        }

        #endregion
    }
}
