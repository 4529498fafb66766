/*
 * Runs tasks one at a time on a dedicated background thread that consumes a bounded
 * BlockingCollection. Activate, under lock(this), creates a fresh collection,
 * CancellationTokenSource and thread, and hands the collection and token to the thread as a
 * WorkingThreadParameter. AddTask reads the same two fields under that lock and adds outside it.
 * The thread blocks in Take and passes each task to HandleTask; when Take is cancelled or aborts,
 * it drains what is left with non-blocking TryTake. Deactivate clears the fields under the lock,
 * cancels the token and joins the thread, and only then disposes the collection and token;
 * subclasses plug in behaviour through the virtual hooks.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.ServiceModel;

using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 提供独立线程执行任务的基础功能。
    /// 注意，对于多线程同步问题，该类假设不进行一个或者多个线程自己关闭自己的工作线程。
    /// </summary>
    public class  ResidentWorker<TTask> : DisposableObjectBase, IResidentWorker
    {
        #region Constants

        /// <summary>
        /// AddTask writes its trace record only when the call took at least this many milliseconds;
        /// for example, an add that returned false after 5 ms is not logged.
        /// </summary>
        private const int LongOperateTimeThreshold = 2000; // 毫秒

        #endregion

        #region Types

        /// <summary>
        /// 工作线程的开始参数
        /// </summary>
        public class WorkingThreadParameter
        {
            /// <summary>
            /// Holds the collection and token of one activation. The thread works on these
            /// references rather than on the worker's fields, so Deactivate setting the fields to
            /// null does not take them away from a running thread.
            /// </summary>
            private BlockingCollection<TTask> tasks;
            private CancellationTokenSource cancelSignal;

            public WorkingThreadParameter(BlockingCollection<TTask> srcTasks, CancellationTokenSource srcCancelSignal)
            {
                tasks = srcTasks;
                cancelSignal = srcCancelSignal;
            }

            public BlockingCollection<TTask> Tasks
            {
                get { return tasks;}
            }

            public CancellationTokenSource CancelSignal
            {
                get { return cancelSignal;}
            }
        }

        /// <summary>
        /// 描述工作线程退出状态
        /// </summary>
        public class WorkingThreadExitStatus : IEquatable<WorkingThreadExitStatus>
        {
            /// <summary>
            /// Carries the status with which the main Take loop ended; WorkingThreadMain fills it
            /// in before passing it to OnLeaveWorkingThread.
            /// </summary>
            private TakeAndHandleTaskStatus takeAndHandleTaskStatus;

            /// <summary>
            /// 取任务、处理任务步骤的结果状态
            /// </summary>
            public TakeAndHandleTaskStatus TakeAndHandleTaskStatus
            {
                get{return this.takeAndHandleTaskStatus;}
                set{this.takeAndHandleTaskStatus = value;}
            }
            #region IEquatable<WorkingThreadExitStatus> Members

            public static bool operator == (WorkingThreadExitStatus obj1, WorkingThreadExitStatus obj2)
            {
                return ObjectHelper.Equals(obj1, obj2);
            }

            public static bool operator != (WorkingThreadExitStatus obj1, WorkingThreadExitStatus obj2)
            {
                return ! ObjectHelper.Equals(obj1, obj2);
            }

            /// <summary>
            /// Two instances are equal when their statuses match, and a null argument gives false.
            /// Equals(object) routes any object of another type here as null, so it also gives
            /// false.
            /// </summary>
            public bool Equals(WorkingThreadExitStatus other)
            {
                return (object.ReferenceEquals(other, null) == false)
                    && (this.takeAndHandleTaskStatus == other.takeAndHandleTaskStatus)
                    ;
            }

            public override bool Equals(object obj)
            {
                return this.Equals(obj as WorkingThreadExitStatus);
            }

            /// <summary>
            /// Hashes the same single field that Equals compares, so equal instances get equal hash
            /// codes.
            /// </summary>
            public override int GetHashCode()
            {
                return this.takeAndHandleTaskStatus.GetHashCode();
            }

            public override string ToString()
            {
                return this.takeAndHandleTaskStatus.ToString();
            }

            #endregion
        }

        /// <summary>
        /// 工作线程中某步骤的返回状态
        /// </summary>
        public enum TakeAndHandleTaskStatus
        {
            /// <summary>
            /// 未赋值
            /// </summary>
            None,
            /// <summary>
            /// 正常取到任务
            /// </summary>
            ContinuingHandle,
            /// <summary>
            /// 取不到任务，因为取消
            /// </summary>
            Cancel,
            /// <summary>
            /// 异常操作，终止
            /// </summary>
            ExceptionAborted,
            /// <summary>
            /// 工人完成手里的任务
            /// </summary>
            Finished
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only on a real transition: Activated after a call that found the worker inactive,
        /// Deactivated after a call that found it active, both outside the lock.
        /// </summary>
        public event EventHandler Activated;

        public event EventHandler Deactivated;

        #endregion
        
        #region Construction And Destruction

        /// <summary>
        /// capcity is kept for CreateTasks, which passes it to BlockingCollection as its bound;
        /// BlockingCollection rejects a bound below 1, so such a value makes Activate throw.
        /// </summary>
        public ResidentWorker(string srcName, int capcity)
        {
            this.name = srcName;
            this.tasksCapcity = capcity; 
        }

        #endregion

        #region Methods And Event Handlers

        #region IResidentWorker Members

        /// <summary>
        /// 最终的激活实现。和 Deactivate 成对调用。
        /// 使用对象的一段时间后，可调该方法。
        /// 必须扩展OnActivated()、CreateTasks、CreateWorkingThreadParameter、WorkingThreadMain、HandleTask的处理
        /// </summary>
        public void Activate()
        {
            Stopwatch sw = new Stopwatch();

            // Dim
            bool triggeringActivation = false;
            // These flags are only recorded for the trace line in the finally block; they do not
            // change what Activate does.
            bool isCurrentActive = false;
            bool hasTasks = false;
            bool hasTasksCancellation = false;
            bool hasWorkingThread = false;

            try
            {
                sw.Start();

                lock(this)
                {
                    isCurrentActive = this.isActive;
                    triggeringActivation = ! isCurrentActive;
                    // An already active worker returns here. The finally block still runs, so even
                    // a call that does nothing leaves a trace record.
                    if (triggeringActivation == false)
                    {
                        return;
                    }

                    // Checking Status
                    hasTasks = this.tasks != null;
                    hasTasksCancellation = this.tasksCancellation != null;

                    // Activiating
                    this.tasks = this.CreateTasks(this.tasksCapcity);

                    // A new token is needed for each activation because Deactivate disposes the
                    // previous one after joining the thread.
                    this.tasksCancellation = new CancellationTokenSource();

                    hasWorkingThread = this.workingThread != null;

                    // Thread creation and start happen inside the lock, so Deactivate and AddTask,
                    // which take the same lock, see either the old null fields or a fully started
                    // worker.
                    this.workingThread = new Thread(WorkingThreadMainEntry);
                    ThreadHelper.Start(this.workingThread, this.CreateWorkingThreadParameter(this.tasks, this.tasksCancellation));

                    this.isActive = true;
                }

                // Raised after the lock is released, so handlers run without holding the worker's
                // monitor.
                OnActivated(EventArgs.Empty);            
            }
            finally
            {
                sw.Stop();

                TraceLogger.RecordInfo("ResidentWorker.Activate:finished, this is {0}, sw is {1}, triggeringActivation is {2}, isCurrentActive is {3}, hasTasks is {4}, hasTasksCancellation is {5}, hasWorkingThread is {6}.",
                    this,
                    sw.ElapsedMilliseconds,
                    triggeringActivation,
                    isCurrentActive,
                    hasTasks,
                    hasTasksCancellation,
                    hasWorkingThread
                    );
            }            
        }

        /// <summary>
        /// 最终的停止实现。和 Activate 成对调用。
        /// 对象使用完毕时，必须调该方法。
        /// 必须扩展OnDeactivated()
        /// Note: 在退出过程中可能检测到工作线程的任务过多，它将Join等待工作线程退出
        ///       但是如果Deactivate本身执行在工作线程执行的代码块内(典型情况为任务回掉函数内)
        ///       此时就会死锁，因为它并不知道工作线程已退出
        /// </summary>
        public void Deactivate()
        {
            // Dim
            bool isCurrentActive = false;
            bool triggeringDeactivation = false;
            bool cancellingWorkingThread = false;
            bool hasWorkingThread = false;
            bool waitingWorkingThreadExit = false;

            try
            {
                BlockingCollection<TTask> refTasks = null;
                CancellationTokenSource refTasksCancellation = null;
                Thread refWorkingThread = null;

                // Snapshot and clear all three fields in one locked step. From then on AddTask
                // reads null and returns false, and a later Activate can build a new set while
                // this call is still cleaning up the old one.
                lock (this)
                {
                    isCurrentActive = this.isActive;
                    triggeringDeactivation = isCurrentActive;

                    refTasks = this.tasks;
                    refTasksCancellation = this.tasksCancellation;

                    this.tasks = null;
                    this.tasksCancellation = null;

                    refWorkingThread = this.workingThread;
                    this.workingThread = null;

                    this.isActive = false;
                }

                // Cancel and Join run outside the lock, so the worker thread can still take the
                // lock, for example through AddTask from a task, while this call waits for it.
                cancellingWorkingThread = refTasksCancellation != null;
                if (cancellingWorkingThread)
                {
                    ThreadHelper.Cancel(refTasksCancellation);
                }

                hasWorkingThread = refWorkingThread != null;
                // A worker that is not active has null fields here, so a repeated Deactivate skips
                // cancel, join, disposal and the event, and only writes the trace line.
                waitingWorkingThreadExit = cancellingWorkingThread && hasWorkingThread;
                if (waitingWorkingThreadExit)
                {
                    refWorkingThread.Join();
                }
                
                // Disposal follows Join, so the thread is no longer taking from the collection or
                // checking the token when they are released.
                ObjectHelper.SafeDispose(refTasksCancellation);
                ObjectHelper.SafeDispose(refTasks);
                
                if (triggeringDeactivation)
                {
                    OnDeactivated(EventArgs.Empty);
                }
            }
            finally
            {
                TraceLogger.RecordInfo("ResidentWorker.Deactivate:finished, this is {0}, isCurrentActive is {1}, triggeringDeactivation is {2}, cancellingWorkingThread is {3}, hasWorkingThread is {4}, waitingWorkingThreadExit is {5}.",
                    this,
                    isCurrentActive,
                    triggeringDeactivation,
                    cancellingWorkingThread,
                    hasWorkingThread,
                    waitingWorkingThreadExit);
            }
        }

        /// <summary>
        /// AddTask 与 Activate, Deactivate 不是必须成对出现的。在写代码时可以先放一边
        /// 但是从Active前调用AddTask与Deactive之前调用CancelTasks是线程同步的。
        /// </summary>
        public bool AddTask(TTask task)
        {
            Stopwatch sw = new Stopwatch();
            // Dim
            bool hasTasks = false;
            bool hasCancellation = false;
            bool addTaskRes = false;
            bool isSuccess = false;

            try
            {
                sw.Start();

                BlockingCollection<TTask> refTasks = null;
                CancellationTokenSource refCancellation = null;
                // While the worker is inactive the snapshot is null, so the call returns false
                // without adding. The add runs outside the lock with the activation's token, so a
                // caller waiting on a full collection holds no lock and Activate or Deactivate can
                // proceed.
                GetTasksAndCancellation(out refTasks, out refCancellation);

                hasTasks = refTasks != null;
                hasCancellation = refCancellation != null;

                addTaskRes = hasTasks && hasCancellation && ConcurrentCollectionsHelper.Add(refTasks, task, refCancellation);

                isSuccess = addTaskRes;
                return addTaskRes;
            }
            finally
            {
                sw.Stop();

                TraceLogger.RecordInfoIf(sw.ElapsedMilliseconds >= LongOperateTimeThreshold,
                    "ResidentWorker.AddTask:fail or use too much time, this is {0}, sw is {1}, hasTasks is {2}, hasCancellation is {3}, addTaskRes is {4}, isSuccess is {5}.",
                    this, sw.ElapsedMilliseconds, hasTasks, hasCancellation, addTaskRes, isSuccess);
            }
        }

        #endregion

        #region Object Members

        public override string ToString()
        {
            return this.name;
        }

        #endregion
        
        #region DisposableObjectBase Members

        /// <summary>
        /// Only an explicit Dispose stops the thread; the finalizer path, with isDisposing false,
        /// does not call Deactivate.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if(isDisposing)
            {
                this.Deactivate();
            }

            base.Dispose(isDisposing);
        }
        #endregion

        #region Event Triggers

        protected virtual void OnActivated(EventArgs e)
        {
            DelegateHelper.RaiseEvent(this.Activated, this);
        }

        protected virtual void OnDeactivated(EventArgs e)
        {
            DelegateHelper.RaiseEvent(this.Deactivated, this);
        }

        #endregion

        #region Work Thread

        /// <summary>
        /// 工作线程开始运行时
        /// </summary>
        protected virtual void OnEnterWorkingThread()
        {}

        /// <summary>
        /// 工作线程需要处理剩余的任务前
        /// </summary>
        protected virtual void OnWorkingThreadHandlingRemainingTasks()
        {}

        /// <summary>
        /// 工作线程退出运行时
        /// </summary>
        protected virtual void OnLeaveWorkingThread(WorkingThreadExitStatus status)
        {}

        /// <summary>
        /// 工作线程中获取任务或者处理任务等过程失败时发生
        /// </summary>
        protected virtual void OnWorkingThreadTakeTaskException(Exception e)
        {}

        /// <summary>
        /// 创建任务队列。如果方法失败，请返回null：此时将不能启动工作线程
        /// </summary>
        protected virtual BlockingCollection<TTask> CreateTasks(int taskCapcity)
        {
            // The bound comes from tasksCapcity as set by the constructor.
            return new BlockingCollection<TTask>(this.tasksCapcity);
        }

        /// <summary>
        /// 创建线程参数，如果方法失败，请返回null：此时将不能启动工作线程
        /// </summary>
        protected virtual WorkingThreadParameter CreateWorkingThreadParameter(BlockingCollection<TTask> tasks, CancellationTokenSource cancelSignal)
        {
            return new WorkingThreadParameter(tasks, cancelSignal);
        }

        /// <summary>
        /// 工作线程处理具体任务时触发。方法的终止应尽快满足对 cancellation 的检测。
        /// </summary>
        protected virtual void HandleTask(TTask task, CancellationTokenSource cancellation)
        {}

        /// <summary>
        /// 单个任务处理完成后引发
        /// </summary>
        /// <param name="e">如果为null则表示正常完成，否则表示异常完成</param>
        protected virtual void OnTaskHandled(TTask task, CancellationTokenSource cancellation, Exception e)
        { }

        /// <summary>
        /// 工作线程实现
        /// </summary>
        protected virtual void WorkingThreadMain(WorkingThreadParameter parameter)
        {
            // Dim
            TakeAndHandleTaskStatus status = TakeAndHandleTaskStatus.ContinuingHandle;
            TakeAndHandleTaskStatus handleRemainingTaskStatus = TakeAndHandleTaskStatus.ContinuingHandle;
            int remainingTaskCount = 0;

            try
            {
                BlockingCollection<TTask> consumingTasks = parameter.Tasks;
                CancellationTokenSource cancellation = parameter.CancelSignal;

                // Called on the worker thread before the first Take.
                this.OnEnterWorkingThread();

                // 为控制循环结构，尽量不要写 break 语句
                this.TakeAndHandleTask(consumingTasks, cancellation, out status);
                // Only ContinuingHandle keeps the loop going. Cancel, caused by Deactivate's
                // cancel, and ExceptionAborted, caused by a disposed collection or token, end it;
                // the last value is what OnLeaveWorkingThread later receives.
                while ((status == TakeAndHandleTaskStatus.ContinuingHandle))
                {
                    this.TakeAndHandleTask(consumingTasks, cancellation, out status);
                }

                this.OnWorkingThreadHandlingRemainingTasks();

                // Drains tasks left in the collection; when the main loop ended by Cancel,
                // HandleTask receives an already cancelled token for each of them. For example,
                // with three tasks left, calls one to three succeed, remainingTaskCount reaches 3,
                // and the fourth TryTake finds the collection empty and returns Finished.
                this.TakeAndHandleRemainingTask(consumingTasks, cancellation, out handleRemainingTaskStatus);
                while ((handleRemainingTaskStatus == TakeAndHandleTaskStatus.ContinuingHandle))
                {
                    remainingTaskCount ++;
                    this.TakeAndHandleRemainingTask(consumingTasks, cancellation, out handleRemainingTaskStatus);
                }
            }
            finally
            {
                // Runs even when a critical exception escapes, and reports only the main-loop
                // status; the drain result appears only in the trace line.
                WorkingThreadExitStatus workingThreadExitStatus = new WorkingThreadExitStatus();
                workingThreadExitStatus.TakeAndHandleTaskStatus = status;

                this.OnLeaveWorkingThread(workingThreadExitStatus);

                TraceLogger.RecordInfo("ResidentWorker.WorkingThreadMain:finished, this is {0}, status is {1}, handleRemainingTaskStatus is {2}, remainingTaskCount is {3}.",
                    this,
                    status,
                    handleRemainingTaskStatus,
                    remainingTaskCount);
            }
        }

        /// <summary>
        /// Thread.Start(object) 的最终实现方法，也就是工作线程的主体。
        /// 该方法不应被重写。
        /// </summary>
        private void WorkingThreadMainEntry(object parameter)
        {
            // A parameter that is not a WorkingThreadParameter arrives in WorkingThreadMain as
            // null.
            this.WorkingThreadMain(parameter as WorkingThreadParameter);
        }

        /// <summary>
        /// 方法内加锁只为保证同步，不会引起任务工作线程自己阻塞
        /// </summary>
        private void GetTasksAndCancellation(out BlockingCollection<TTask> targetTasks, out CancellationTokenSource targetCancellation)
        {
            // Both references are read in one locked step, so AddTask pairs the collection and
            // token of the same activation.
            lock(this)
            {
                targetTasks = this.tasks;
                targetCancellation = this.tasksCancellation;
            }
        }

        /// <summary>
        /// 由工作线程击发
        /// </summary>
        private void TakeAndHandleTask(BlockingCollection<TTask> consumingTasks, CancellationTokenSource cancellation, out TakeAndHandleTaskStatus status)
        {
            status = TakeAndHandleTaskStatus.ContinuingHandle;

            try
            {
                // Blocks until a task arrives or the activation's token is cancelled.
                TTask task = consumingTasks.Take(cancellation.Token);

                status = TakeAndHandleTaskStatus.ContinuingHandle;
                this.HandleTaskWithExceptionHandling(task, cancellation);
            }
            catch (OperationCanceledException)
            {
                status = TakeAndHandleTaskStatus.Cancel; // 取消属于正常情况
            }
            catch (ObjectDisposedException exception)
            {
                ExceptionLogger.RecordInfo(exception);
                status = TakeAndHandleTaskStatus.ExceptionAborted; // 集合已释放，工作线程应退出。注意这是异常情况
                this.OnWorkingThreadTakeTaskException(exception);
            }
            catch (InvalidOperationException exception)
            {
                // 对象没有被释放过，这说明Take出了问题
                ExceptionLogger.RecordInfo(exception);

                // Status stays ContinuingHandle here, so the main loop calls Take again.
                // BlockingCollection.Take throws InvalidOperationException when the collection is
                // marked complete for adding and is empty.
                this.OnWorkingThreadTakeTaskException(exception);
            }
            catch (Exception exception)
            {
                // HandleTaskWithExceptionHandling absorbs non-critical handler failures, so
                // exceptions reaching these catches mostly come from Take or from OnTaskHandled.
                // Non-critical ones leave the status ContinuingHandle; critical ones are rethrown
                // and end the thread.
                ExceptionLogger.RecordInfo(exception);

                if(ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }

                this.OnWorkingThreadTakeTaskException(exception);
            }
        }

        /// <summary>
        /// 由工作线程击发
        /// </summary>
        private void TakeAndHandleRemainingTask(BlockingCollection<TTask> consumingTasks, CancellationTokenSource cancellation, out TakeAndHandleTaskStatus status)
        {
            status = TakeAndHandleTaskStatus.ContinuingHandle;

            try
            {
                TTask task = default(TTask);
                // TryTake without a timeout returns at once; false means the collection is empty,
                // which ends the drain with Finished.
                bool success = consumingTasks.TryTake(out task);
                if(success == false)
                {
                    status = TakeAndHandleTaskStatus.Finished;
                    return;
                }

                status = TakeAndHandleTaskStatus.ContinuingHandle;
                this.HandleTaskWithExceptionHandling(task, cancellation);
            }
            catch (ObjectDisposedException exception)
            {
                ExceptionLogger.RecordInfo(exception);
                status = TakeAndHandleTaskStatus.ExceptionAborted; // 集合已释放，工作线程应退出。注意这是异常情况
                this.OnWorkingThreadTakeTaskException(exception);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                ExceptionLogger.RecordInfo(exception);
                status = TakeAndHandleTaskStatus.ExceptionAborted; // 基本可以认为集合已释放，工作线程应退出。注意这是异常情况
                this.OnWorkingThreadTakeTaskException(exception);
            }
            catch (InvalidOperationException exception)
            {
                ExceptionLogger.RecordInfo(exception);
                status = TakeAndHandleTaskStatus.ExceptionAborted; // 基本可以认为集合已释放，工作线程应退出。注意这是异常情况
                this.OnWorkingThreadTakeTaskException(exception);
            }
            catch (Exception exception)
            {
                // Unlike the main loop, every non-critical exception here sets ExceptionAborted,
                // so the drain stops after the first failing call.
                ExceptionLogger.RecordInfo(exception);

                if(ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }

                status = TakeAndHandleTaskStatus.ExceptionAborted; // 涉及到非预期异常仍应考虑退出
                this.OnWorkingThreadTakeTaskException(exception);
            }
        }
        
        /// <summary>
        /// 内部自动异常管理的处理任务
        /// </summary>
        private void HandleTaskWithExceptionHandling(TTask task, CancellationTokenSource cancellation)
        {
            try
            {
                // On success OnTaskHandled gets null. If HandleTask or that call throws a
                // non-critical exception, OnTaskHandled is called again with it and the worker
                // carries on with the next task; critical exceptions skip OnTaskHandled and
                // propagate out of the thread.
                this.HandleTask(task, cancellation);

                this.OnTaskHandled(task, cancellation, null);
            }
            catch (Exception exception)
            {
                ExceptionLogger.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }

                this.OnTaskHandled(task, cancellation, exception);
            }
        }

        #endregion

        #endregion

        #region Attributes

        protected readonly string name = string.Empty;

        /// <summary>
        /// Activate, Deactivate and GetTasksAndCancellation read and write isActive, tasks,
        /// tasksCancellation and workingThread together under lock(this). The three references are
        /// non-null only while the worker is active.
        /// </summary>
        protected bool isActive = false;

        protected BlockingCollection<TTask> tasks = null;

        protected int tasksCapcity = int.MaxValue;

        protected CancellationTokenSource tasksCancellation = null;

        protected Thread workingThread = null;

        #endregion

    }

    /// <summary>
    /// 資料事件參數
    /// </summary>
    public class ResidentWorkerTaskEventArgs<TTask> : EventArgs
    {
        private TTask task;

        /// <summary>
        /// Constructed only from inside this assembly; the task stays fixed for the life of the
        /// args.
        /// </summary>
        internal ResidentWorkerTaskEventArgs(TTask srcTask)
        {
            this.task = srcTask;
        }

        /// <summary>
        /// 查詢資料
        /// </summary>
        public TTask Task
        {
            get
            {
                return task;
            }
        }

        public override string ToString()
        {
            // Returns an empty string for a null task; for a value-type TTask the null test is
            // always false.
            return this.task != null ? this.task.ToString() : string.Empty;
        }
    }
}
