/*
 * Runs queued tasks of type TTask one at a time on a background worker that starts on demand and
 * stops after an idle period. AddTask puts a task into a bounded blocking collection and, through
 * TryStart, starts the worker if none is running. DoWork takes tasks until a take times out or is
 * cancelled, then drains what is left without waiting. TryAwakenTask then restarts the worker if
 * tasks arrived in the meantime. The collection, cancellation source and worker result are shared
 * fields guarded by lock(this) and copied into locals before use; disposing stops the worker,
 * waits for it, then disposes the collection and token source.
 */
using System;
using System.Diagnostics;
using System.Collections.Concurrent;
using System.Threading;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    public class CasualWorker<TTask> : DisposableObjectBase , ICasualWorker
    {
        #region Private Constants
        /// <summary>
        /// Milliseconds at or above which AddTask and HandleTask write a trace entry about the slow
        /// call.
        /// </summary>
        private const int LongOperateTimeThreshold = 2000;
        #endregion

        #region Constants
        /// <summary>
        /// Default idle timeout in milliseconds, 5000: the worker waits up to this long for a new
        /// task before it leaves its first loop.
        /// </summary>
        public const int DefaultDuration = (1000 * 5);
        #endregion

        #region Protected Data Members
        /// <summary>
        /// Held while each task runs and while a PreemptiveRun action runs, so the two never
        /// overlap.
        /// </summary>
        protected object occupiedLock = new object();
        protected BlockingCollection<TTask> tasks;
        /// <summary>
        /// Handle of the running worker delegate. When it is null or completed, TryStart may launch
        /// a new worker; ExitWorker waits on its handle.
        /// </summary>
        protected IAsyncResult result;
        
        #region tasksCancellation
        /// <summary>
        /// Cancelled by ExitWorker to wake a worker blocked in TryTake. End sets it to null
        /// together with tasks, and AddTask then refuses new tasks.
        /// </summary>
        protected CancellationTokenSource tasksCancellation = new CancellationTokenSource();
        #endregion
        #endregion

        #region Private Data Members

        #region tasksCapcity
        private int tasksCapcity = Int32.MaxValue;
        #endregion

        #region name
        private string name = String.Empty;
        #endregion

        #region duration
        private int duration = DefaultDuration;
        #endregion

        #endregion

        #region Constructors
        public CasualWorker(string srcName, int capcity) : this(srcName, capcity, DefaultDuration) { }

        /// <summary>
        /// A srcDuration of 0 makes the worker quit as soon as the collection is empty, and
        /// negative values are rejected. capcity becomes the collection's bounded capacity, so
        /// BlockingCollection rejects values below 1, and AddTask blocks while the collection is
        /// full.
        /// </summary>
        public CasualWorker(string srcName, int capcity, int srcDuration)
        {
            if (srcDuration < 0)
            {
                throw new ArgumentOutOfRangeException("srcDuration");
            }

            name = srcName;
            tasksCapcity = capcity;
            duration = srcDuration;
            
            tasks = new BlockingCollection<TTask>(capcity);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Runs action on the caller's thread under occupiedLock. It waits for any task inside
        /// HandleTask to finish and holds further tasks off until it returns. A null action is
        /// ignored.
        /// </summary>
        public void PreemptiveRun(Action action)
        {
            if (action == null)
            {
                return;
            }

            lock (this.occupiedLock)
            {
                action();
            }
        }

        /// <summary>
        /// Returns false once End has cleared the fields or when the add fails. With a full bounded
        /// collection this call can block, and a call that fails or takes 2000 ms or more is
        /// traced. The worker start is tried after the add whatever its result.
        /// </summary>
        public bool AddTask(TTask task)
        {
            Stopwatch sw = new Stopwatch();
            bool addTaskRes = false;
            bool res = false;
            try
            {
                sw.Start();
                
                BlockingCollection<TTask> tasksLocal = null;
                CancellationTokenSource cancellation = null;
                // Copies both fields under the lock so a concurrent End, which sets them to null,
                // can't change them between the check and the add.
                lock (this)
                {
                    tasksLocal = this.tasks;
                    cancellation = this.tasksCancellation;
                }

                if ((tasksLocal == null) || (cancellation == null))
                {
                    return res;
                }

                addTaskRes = ConcurrentCollectionsHelper.Add(tasksLocal, task, cancellation);

                TryStart(DoWork);
                
                res = addTaskRes;
                return res;
            }
            finally
            {
                sw.Stop();

                bool isFailOrUseTooMuchTime = (!res || (sw.ElapsedMilliseconds >= LongOperateTimeThreshold));
                TraceLogger.RecordInfoIf(isFailOrUseTooMuchTime, "CasualWorker.AddTask:fail or use too much time, this is {0}, addTaskRes is {1}, sw is {2}.",
                    this, addTaskRes, sw.ElapsedMilliseconds);
            }
        }

        public override string ToString()
        {
            return this.name;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Called by the worker for each task: runs RunTask under occupiedLock and traces runs of
        /// 2000 ms or more. An override that skips this base call also skips the lock shared with
        /// PreemptiveRun.
        /// </summary>
        protected virtual void HandleTask(TTask task, CancellationTokenSource cancellation)
        {
            Stopwatch sw = new Stopwatch();
            try
            {
                sw.Start();

                lock (occupiedLock)
                {
                    this.RunTask(task, cancellation);
                }
            }
            finally
            {
                sw.Stop();
                bool isUseTooMuchTime = (sw.ElapsedMilliseconds >= LongOperateTimeThreshold);
                TraceLogger.RecordInfoIf(isUseTooMuchTime, "CasualWorker.HandleTask:Use too much time, this is {0}, task is {1}, sw is {2}.",
                    this, task, sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// Does nothing here; a derived class puts its task processing in this override.
        /// </summary>
        protected virtual void RunTask(TTask task, CancellationTokenSource cancellation)
        {
        }

        /// <summary>
        /// Called after each task, with e null on success or with the exception HandleTask threw.
        /// </summary>
        protected virtual void OnTaskHandled(TTask task, CancellationTokenSource cancellation, Exception e)
        {
        }

        /// <summary>
        /// Called when taking a task fails with a non-critical exception; the current loop phase
        /// then ends.
        /// </summary>
        protected virtual void OnWorkingThreadTakeTaskException(Exception e)
        {
        }

        protected virtual void OnEnterWorkingThread()
        {
        }

        protected virtual void OnLeaveWorkingThread()
        {
        }

        protected virtual void OnWorkingThreadHandlingRemainingTasks()
        {
        }

        /// <summary>
        /// Dispose(true) stops and waits for the worker before the base class finishes disposing.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                End();
            }

            base.Dispose(isDisposing);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The check and BeginInvoke run together under lock(this), so two callers can't both see
        /// no running worker and start two. A worker still inside its finally block counts as
        /// running because its result is not yet completed.
        /// </summary>
        private void TryStart(Action action)
        {
            lock (this)
            {
                if ((result == null) || result.IsCompleted)
                {
                    this.result = action.BeginInvoke(null, null);
                }
            }
        }

        /// <summary>
        /// ExitWorker must run first. The worker has to stop before the fields are cleared and the
        /// collection and token source are disposed, or it would use disposed objects.
        /// </summary>
        private void End()
        {
            bool cancellingWorking = false;
            bool isCancellingWork = false;

            try
            {
                CancellationTokenSource cancellationLocal = null;
                BlockingCollection<TTask> tasksLocal = null;

                ExitWorker();

                lock (this)
                {
                    tasksLocal = this.tasks;
                    cancellationLocal = this.tasksCancellation;

                    this.tasks = null;
                    this.tasksCancellation = null;
                }

                ObjectHelper.SafeDispose(cancellationLocal);
                ObjectHelper.SafeDispose(tasksLocal);
            }
            finally
            {
                TraceLogger.RecordInfo("CasualWorker.End:finished, this is {0}, cancellingWorking is {1}, isCancellingWork is {2}.",
                    this, cancellingWorking, isCancellingWork);
            }
        }

        /// <summary>
        /// CompleteAdding makes later adds fail and lets the drain phase end once the collection is
        /// empty. Cancelling wakes a worker blocked in TryTake. The call then blocks, with no
        /// timeout, until the worker delegate completes.
        /// </summary>
        private void ExitWorker()
        {
            bool cancellingWorking = false;
            bool isCancellingWork = false;

            try
            {
                BlockingCollection<TTask> tasksLocal = null;
                CancellationTokenSource cancellationLocal = null;
                IAsyncResult resultLocal = null;
                lock (this)
                {
                    tasksLocal = this.tasks;
                    cancellationLocal = this.tasksCancellation;
                    resultLocal = this.result;
                }

                if (tasksLocal != null)
                {
                    CompleteAddingTask(tasksLocal);
                }

                cancellingWorking = !(cancellationLocal == null);
                if (cancellingWorking)
                {
                    ThreadHelper.Cancel(cancellationLocal);
                }

                isCancellingWork = !(resultLocal == null);
                if (isCancellingWork)
                {
                    resultLocal.AsyncWaitHandle.WaitOne();
                }
            }
            finally
            {
                TraceLogger.RecordInfo("CasualWorker.ExitWorker:finished, this is {0}, cancellingWorking is {1}, isCancellingWork is {2}.",
                    this, cancellingWorking, isCancellingWork);
            }
        }

        /// <summary>
        /// Runs on the thread started by TryStart. Its finally always calls TryAwakenTask, even
        /// when the loop throws a critical exception.
        /// </summary>
        private void DoWork()
        {
            BlockingCollection<TTask> tasksLocal = null;
            CancellationTokenSource cancellationLocal = null;
            int durationLocal = DefaultDuration;

            try
            {
                lock (this)
                {
                    tasksLocal = this.tasks;
                    cancellationLocal = this.tasksCancellation;
                    durationLocal = this.duration;
                }

                HandleTaskLoop(tasksLocal, cancellationLocal, durationLocal);
            }
            finally
            {
                TryAwakenTask();

                TraceLogger.RecordInfo("CasualWorker.DoWork:finished, this is {0}", this);
            }
        }

        /// <summary>
        /// Runs in two phases. First it takes tasks with timeOut and the token until a take fails;
        /// then it takes with no wait and no token until the collection is empty, so tasks queued
        /// before a cancellation are still handled. For example, with duration 5000, a queue that
        /// stays empty for 5 s ends the first phase, and the empty queue ends the second phase at
        /// once.
        /// </summary>
        private void HandleTaskLoop(BlockingCollection<TTask> consumingTasks, CancellationTokenSource cancellation, int timeOut)
        {
            bool isNormalFinished = false;

            try
            {
                int beginTime = Environment.TickCount;
                OnEnterWorkingThread();
                while (TakeAndHandleTask(consumingTasks, cancellation, timeOut))
                {
                    continue;
                }

                OnWorkingThreadHandlingRemainingTasks();
                while (HandleRemainTasks(consumingTasks, cancellation))
                {
                    continue;
                }

                isNormalFinished = true;
            }
            finally
            {
                this.OnLeaveWorkingThread();

                TraceLogger.RecordInfoIf(!isNormalFinished, "CasualWorker.HandleTaskLoop:finished, this is {0}.", this);
            }
        }

        /// <summary>
        /// Returns false, ending the first phase, when no task arrives within timeOut, when the
        /// token is cancelled, or on a non-critical exception. Critical exceptions, as judged by
        /// ExceptionHelper, are rethrown and end the worker.
        /// </summary>
        private bool TakeAndHandleTask(BlockingCollection<TTask> consumingTasks, CancellationTokenSource cancellation, int timeOut)
        {
            try
            {
                TTask task = default(TTask);
                bool isTakeOK = consumingTasks.TryTake(out task, timeOut, cancellation.Token);

                if (!isTakeOK)
                {
                    return false;
                }

                TryHandleTaskWithExceptionHandling(task, cancellation);

                return true;
            }
            catch (OperationCanceledException)
            {
                TraceLogger.RecordInfo("CasualWorker.TakeAndHandleTask:Canceled, this is {0}", this);
                return false;
            }
            catch (ObjectDisposedException odEx)
            {
                ExceptionLogger.RecordInfo(odEx);
                this.OnWorkingThreadTakeTaskException(odEx);
                return false;
            }
            catch (ArgumentOutOfRangeException outEx)
            {
                ExceptionLogger.RecordInfo(outEx);
                this.OnWorkingThreadTakeTaskException(outEx);
                return false;
            }
            catch (InvalidOperationException invEx)
            {
                ExceptionLogger.RecordInfo(invEx);
                this.OnWorkingThreadTakeTaskException(invEx);
                return false;
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                this.OnWorkingThreadTakeTaskException(ex);
                return false;
            }
        }

        /// <summary>
        /// Works like TakeAndHandleTask but with a zero timeout and no token, so a cancellation
        /// doesn't stop it. It returns false as soon as the collection is empty.
        /// </summary>
        private bool HandleRemainTasks(BlockingCollection<TTask> consumingTasks, CancellationTokenSource cancellation)
        {
            try
            {
                TTask task = default(TTask);
                bool isTakeOK = consumingTasks.TryTake(out task, 0);

                if (!isTakeOK)
                {
                    return false;
                }

                TryHandleTaskWithExceptionHandling(task, cancellation);

                return true;
            }
            catch (ObjectDisposedException odEx)
            {
                ExceptionLogger.RecordInfo(odEx);
                this.OnWorkingThreadTakeTaskException(odEx);
                return false;
            }
            catch (ArgumentOutOfRangeException outEx)
            {
                ExceptionLogger.RecordInfo(outEx);
                this.OnWorkingThreadTakeTaskException(outEx);
                return false;
            }
            catch (InvalidOperationException invEx)
            {
                ExceptionLogger.RecordInfo(invEx);
                this.OnWorkingThreadTakeTaskException(invEx);
                return false;
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                this.OnWorkingThreadTakeTaskException(ex);
                return false;
            }
        }

        /// <summary>
        /// A failing task is reported through OnTaskHandled with its exception and doesn't stop the
        /// loop. If OnTaskHandled itself throws after a success, isNormallyFinished keeps it from
        /// being called a second time, and the exception is only logged.
        /// </summary>
        private void TryHandleTaskWithExceptionHandling(TTask task, CancellationTokenSource cancellation)
        {
            bool isNormallyFinished = false;
            try
            {
                this.HandleTask(task, cancellation);
                isNormallyFinished = true;
                this.OnTaskHandled(task, cancellation, null);
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                if (!isNormallyFinished)
                {
                    this.OnTaskHandled(task, cancellation, ex);
                }
            }
        }

        /// <summary>
        /// A task added while the worker is leaving its loop sees result not yet completed, so that
        /// AddTask's TryStart starts nothing. Clearing result here and rechecking the count starts
        /// a new worker for such a task.
        /// </summary>
        private void TryAwakenTask()
        {
            BlockingCollection<TTask> tasksLocal = null;
            lock (this)
            {
                tasksLocal = this.tasks;
                this.result = null;
            }

            // A count of -1, returned for a null or disposed collection, is not positive, so no
            // restart happens after End.
            int tasksCount = GetTaskCoutWithExceptionHandling(tasksLocal);
            if (tasksCount > 0) 
            {
                TryStart(DoWork);

                TraceLogger.RecordInfo("CasualWorker.AsyncCallback: this is {0}, tasks is not empty, try start again!", this);
            }
        }

        private int GetTaskCoutWithExceptionHandling(BlockingCollection<TTask> tasks)
        {
            if (tasks == null)
            {
                return -1;
            }
            int count = -1;
            try
            {
                count = tasks.Count;
                return count;
            }
            catch (ObjectDisposedException odEx)
            {
                ExceptionLogger.RecordInfo(odEx);
                return -1;
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return -1;
            }
        }

        /// <summary>
        /// A collection that is null or already disposed is tolerated; critical exceptions are
        /// still rethrown.
        /// </summary>
        private void CompleteAddingTask(BlockingCollection<TTask> tasks)
        {
            if (tasks == null)
            {
                return;
            }

            try
            {
                tasks.CompleteAdding();
            }
            catch (ObjectDisposedException odEx)
            {
                ExceptionLogger.RecordInfo(odEx);
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }
        #endregion

    }
}
