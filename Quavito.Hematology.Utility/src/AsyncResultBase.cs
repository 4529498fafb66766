/*
 * Runs delegate-based operations as IAsyncResult records and queues them for worker threads.
 * AsyncResultBase holds one operation, its return value, a manual-reset wait handle and an
 * optional callback. Finish or Abort signals the record, and EndInvoke waits, returns the value
 * and disposes the record. AsyncResultList is a bounded FIFO of records: a producer adds a record
 * under a lock and releases a semaphore, and a consumer waits on the semaphore, then removes the
 * head; Enable must run before any push succeeds. RunnerAsyncResultList drains that queue on
 * delegate BeginInvoke threads and lets only one drain run at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Quavito.Hematology.Logger;


namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// A record ends in one of two ways: Finish stores a value and sets status Handled, or Abort
    /// sets status Aborted and keeps the fail value. EndInvoke disposes the record, so it can be
    /// ended only once; after that, EndInvoke, Finish, Abort and AsyncWaitHandle throw
    /// ObjectDisposedException.
    /// </summary>
    public class AsyncResultBase : IAsyncResult, IDisposable
    {
        private bool isDisposed;

        /// <summary>
        /// Only stored and exposed. The operation delegate receives this record and can read
        /// IsCanceling, but nothing here acts on the flag.
        /// </summary>
        private bool isCanceling;


        /// <summary>
        /// Holds the enum's default value until Finish sets Handled or Abort sets Aborted.
        /// </summary>
        private AsyncResultStatus status;

        /// <summary>
        /// Manual reset: after Set the handle stays signaled, so every waiter is released,
        /// including one that starts waiting later. Dispose closes the handle and sets this field
        /// to null.
        /// </summary>
        private ManualResetEvent asyncWaitHandle = new ManualResetEvent(false);

        /// <summary>
        /// Starts as the constructor's fail value. Finish replaces it and Abort leaves it alone, so
        /// EndInvoke on an aborted record returns the fail value.
        /// </summary>
        private object returnValue;

        private AsynchronousOperationCallback operationDelegate;

        private AsyncCallback callback;

        private object asyncState;

        private bool completedSynchronously;

        private bool isCompleted;


        /// <summary>
        /// Only operation is required. State and callback may be null; with a null callback,
        /// completion raises nothing.
        /// </summary>
        public AsyncResultBase(object returnValueWhenFail, AsynchronousOperationCallback operation, object srcAsyncState, AsyncCallback srcCallback)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }

            this.returnValue = returnValueWhenFail;
            this.operationDelegate = operation;
            this.callback = srcCallback;
            this.asyncState = srcAsyncState;
        }


        public bool IsCanceling
        {
            get{return this.isCanceling;}
            set{this.isCanceling = value;}
        }


        public AsyncResultStatus Status
        {
            get { return this.status; }
        }


        public object ReturnValue
        {
            get { return this.returnValue; }
        }


        #region IASyncResult
        public object AsyncState
        {
            get{return this.asyncState;}
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                // Throws once the record is disposed, which includes after EndInvoke.
                this.CheckDisposed();
                return this.asyncWaitHandle;
            }
        }

        public bool CompletedSynchronously
        {
            get{return this.completedSynchronously;}
        }

        public bool IsCompleted
        {
            get{return this.isCompleted;}
        }
        #endregion


        /// <summary>
        /// 尝试获取进程返回值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="result"></param>
        /// <returns></returns>
        public static T EndinvokeGeneric<T>(IAsyncResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }
            AsyncResultBase temp = result as AsyncResultBase;
            if (temp == null)
            {
                throw new ArgumentException("rtemp not match.");
            }
            // The cast throws InvalidCastException if the stored value isn't a T, and a null value
            // throws when T is a value type. EndInvoke blocks until completion and then disposes
            // the record.
            return (T)temp.EndInvoke();
        }


        /// <summary>
        /// Endinvoke单方向进程
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static void EndInvokeOneWay(IAsyncResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }
            // A direct cast, so an IAsyncResult of another type throws InvalidCastException here
            // rather than the ArgumentException raised by EndinvokeGeneric. The value is
            // discarded.
            AsyncResultBase temp = (AsyncResultBase)result;
            temp.EndInvoke();
        }


        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion


        /// <summary>
        /// 尝试获取进程返回值
        /// </summary>
        /// <returns></returns>
        public object EndInvoke()
        {
            this.CheckDisposed();
            try
            {
                // Waits with no timeout until Finish or Abort sets the handle. The finally
                // disposes the record even if the wait throws.
                this.asyncWaitHandle.WaitOne();
                return this.returnValue;
            }
            finally
            {
                this.Dispose();
            }
        }


        /// <summary>
        /// 处理并结束进程 
        /// </summary>
        /// <param name="isCompletedSynchronously"></param>
        public void HandleAndFinish(bool isCompletedSynchronously)
        {
            this.CheckDisposed();

            if (this.operationDelegate == null)
            {
                throw new InvalidOperationException();
            }

            // Seeded with the fail value. If the operation throws, the finally still completes the
            // record with that value and status Handled and raises the callback, and the exception
            // then continues to the caller.
            object retValue = this.returnValue;
            try
            {
                // The operation receives this record, so it can read IsCanceling or AsyncState.
                retValue = this.operationDelegate(this);
            }
            finally
            {
                this.Finish(retValue, isCompletedSynchronously);
            }
        }


        /// <summary>
        /// 结束进程
        /// </summary>
        /// <param name="retValue"></param>
        /// <param name="isCompletedSynchronously"></param>
        public void Finish(object retValue, bool isCompletedSynchronously)
        {
            this.CheckDisposed();

            // The fields are written before the handle is Set, so a thread woken in EndInvoke
            // reads the new value.
            this.returnValue = retValue;
            this.status = AsyncResultStatus.Handled;
            this.completedSynchronously = isCompletedSynchronously;

            this.isCompleted = true;
            this.asyncWaitHandle.Set();
            // The callback runs synchronously on the finishing thread after the handle is set, so
            // a callback that calls EndInvoke returns without blocking. An exception from the
            // callback propagates to the caller of Finish.
            this.RaiseAsyncCallback();
        }


        /// <summary>
        /// 异步操作被终止
        /// </summary>
        /// <param name="isCompletedSynchronously"></param>
        public void Abort(bool isCompletedSynchronously)
        {
            this.CheckDisposed();

            // Unlike Finish, this path leaves returnValue untouched.
            this.status = AsyncResultStatus.Aborted;
            this.completedSynchronously = isCompletedSynchronously;
            this.isCompleted = true;

            this.asyncWaitHandle.Set();
            this.RaiseAsyncCallback();
        }


        #region 受保护
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="isDisposing"></param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Repeated calls do nothing. isDisposing is not consulted; both paths release the same
            // handle.
            if (this.isDisposed)
            {
                return;
            }
            if (this.asyncWaitHandle != null)
            {
                this.asyncWaitHandle.Close();
                this.asyncWaitHandle = null;
            }
            this.isDisposed = true;
        }
        #endregion


        #region 私有函数
        private void RaiseAsyncCallback()
        {
            if (this.callback == null)
            {
                return;
            }
            this.callback(this);
        }

        private void CheckDisposed()
        {
            if (this.isDisposed)
            {
                throw new ObjectDisposedException("AsyncResultBase");
            }
        }
        #endregion
    }


    /// <summary>
    /// The semaphore count equals the number of queued records that no consumer has claimed yet. A
    /// push adds to the tail and releases the semaphore inside the lock. A pop takes a count
    /// outside the lock and then removes the head.
    /// </summary>
    public class AsyncResultList : IDisposable
    {
        private bool isDisposed;

        private object syncObj = new object();

        /// <summary>
        /// ManagedThreadId of the thread that called Enable, or null while disabled. Calls from
        /// that thread run their work inline instead of queuing it.
        /// </summary>
        private int? workingThreadId;

        /// <summary>
        /// Starts false, so no push succeeds until Enable is called.
        /// </summary>
        private bool isEnable;

        private List<AsyncResultBase> results = new List<AsyncResultBase>();

        /// <summary>
        /// Starts at zero with the capacity as its maximum. Release throws SemaphoreFullException
        /// at the maximum, and TryAddAsyncResult uses that as its full-queue check.
        /// </summary>
        private Semaphore semaphore;


        public AsyncResultList(int maxAsyncResultCount)
        {
            // With maxAsyncResultCount 3, three unclaimed records fit and a fourth push returns
            // false.
            if (maxAsyncResultCount <= 0)
            {
                throw new ArgumentOutOfRangeException("maxAsyncResultCount");
            }
            this.semaphore = new Semaphore(0, maxAsyncResultCount);
        }


        public static int DefaultMaxAsyncResultCount
        {
            // The constructor does not apply this value; callers pass it in explicitly.
            get { return 1000; }
        }


        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion


        /// <summary>
        /// 开始允许操作
        /// </summary>
        public void Enable()
        {
            lock (this.syncObj)
            {
                if (this.isEnable)
                {
                    // A second Enable without a Disable in between throws.
                    throw new InvalidOperationException();
                }
                this.isEnable = true;
                this.workingThreadId = Thread.CurrentThread.ManagedThreadId;
            }
        }


        /// <summary>
        /// 中止操作
        /// </summary>
        public void Disable()
        {
            bool isEnableOld = false;
            int resultsCountOld = 0;
            int resultsCountAborted = 0;
            bool isSuccess = false;

            // Evaluated before the lock, so records aborted from the enabling thread are flagged
            // as completed synchronously.
            bool isCalledSynchronously = IsCalledSynchronously(this.workingThreadId);
            lock (this.syncObj)
            {
                try 
                {
                    isEnableOld = this.isEnable;
                    resultsCountOld = this.results.Count;

                    // Each removed record also takes one semaphore count, so the count keeps
                    // matching the list length. Abort raises each record's callback while the lock
                    // is held.
                    // A record whose count a popper already holds is left for that popper.
                    while (this.results.Count > 0)
                    {
                        if (!this.semaphore.WaitOne(0))
                        {
                            break;
                        }
                        AsyncResultBase aborted = this.results[0];
                        this.results.RemoveAt(0);
                        aborted.Abort(isCalledSynchronously);
                        resultsCountAborted++;
                    }
                    isSuccess = true;
                }
                finally
                {
                    // Runs even if an Abort callback throws. The list therefore ends up disabled,
                    // and the exception surfaces after the log entry.
                    this.workingThreadId = null;
                    this.isEnable = false;
                    GenericLogger<TraceLogger>.RecordInfo(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        "Disable:isSuccess is {0}, resultsCountOld is {1}, resultsCountAborted is {2}, isEnabledOld is {3}.",
                        isSuccess, resultsCountOld, resultsCountAborted, isEnableOld));
                }
            }
        }


        /// <summary>
        /// 操作计数
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            lock (this.syncObj)
            {
                return this.results.Count();
            }
        }


        /// <summary>
        /// 获取操作计数列表
        /// </summary>
        /// <returns></returns>
        public List<AsyncResultBase> GetResultList()
        {
            lock (this.syncObj)
            {
                // Returns the internal list itself, not a copy, so later pushes and pops change
                // what the caller holds.
                return this.results;
            }
        }


        /// <summary>
        /// 尝试处理AsyncResultBase（ReturnValueWhenFail）
        /// </summary>
        /// <param name="returnValueWhenFail"></param>
        /// <param name="operation"></param>
        /// <param name="asyncState"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public AsyncResultBase TryBeginHandle(object returnValueWhenFail, AsynchronousOperationCallback operation, object asyncState, AsyncCallback callback)
        {
            AsyncResultBase result = new AsyncResultBase(returnValueWhenFail, operation, asyncState, callback);
            bool isSuccess = false;
            try
            {
                isSuccess = this.TryBeginHandle(result);
                // When the call ran inline, the returned record is already finished.
                return isSuccess ? result : null;
            }
            finally
            {
                // On failure, only a trace entry is written and null is returned.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("TryBeginHandle failed.");
                }
            }
        }

        /// <summary>
        /// 尝试处理AsyncResultBase
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool TryBeginHandle(AsyncResultBase result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            // The inline path applies only while the list is enabled and the caller is the Enable
            // thread. The record is run and finished here, flagged as synchronous, and reported as
            // a success without touching the queue, so capacity does not limit this path. An
            // exception from the operation propagates to the caller.
            bool isCalledSynchronously = IsCalledSynchronously(this.workingThreadId);
            if (isCalledSynchronously)
            {
                result.HandleAndFinish(true);
                return true;
            }
            return this.TryPushAsyncResult(result);
        }


        /// <summary>
        /// 尝试等待时间计数列表
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool TryPopAsyncResultAndHandle(int timeout)
        {
            // Returns false when no record is claimed within timeout milliseconds.
            AsyncResultBase result = this.TryPopAsyncResult(timeout);
            if (result == null)
            {
                return false;
            }
            // Runs the operation on this thread with completedSynchronously false.
            result.HandleAndFinish(false);
            return true;
        }


        /// <summary>
        /// 尝试将操作返回值失效，回调函数压入栈顶（信号量满时，不会压入）
        /// </summary>
        /// <param name="returnValueWhenFail"></param>
        /// <param name="operation"></param>
        /// <param name="asyncState"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public AsyncResultBase TryPushAsyncResult(object returnValueWhenFail, AsynchronousOperationCallback operation, object asyncState, AsyncCallback callback)
        {
            AsyncResultBase result = new AsyncResultBase(returnValueWhenFail, operation, asyncState, callback);
            bool isSuccess = false;
            try
            {
                isSuccess = this.TryPushAsyncResult(result);
                return isSuccess ? result : null;
            }
            finally
            {
                if (!isSuccess)
                {
                    // A rejected record is disposed, which closes its wait handle, and null is
                    // returned.
                    result.Dispose();
                }
            }
        }


        /// <summary>
        /// 尝试将AsyncResultBase压入List<AsyncResultBase>
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool TryPushAsyncResult(AsyncResultBase result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.syncObj, ref lockTaken);
                // A disabled list refuses the record without changing the semaphore count.
                if (!this.isEnable)
                {
                    return false;
                }

                return TryAddAsyncResult(this.results, result, this.semaphore);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this.syncObj);
                }
            }
        }


        /// <summary>
        /// 通过信号量尝试从等待List<AsyncResultBase>获取AsyncResultBase，并推出List
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public AsyncResultBase TryPopAsyncResult(int timeout)
        {
            // The count is taken outside the lock, so waiting never blocks pushes. timeout is in
            // milliseconds and follows WaitOne, so -1 waits forever.
            bool isSuccess = this.semaphore.WaitOne(timeout, false);
            if (!isSuccess)
            {
                return null;
            }

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.syncObj, ref lockTaken);
                // While the list is not disposed, a claimed count means a record waits at the
                // head. Pushes add and release inside the same lock, and Disable removes a record
                // only after taking a count itself.
                AsyncResultBase result = this.results[0];
                this.results.RemoveAt(0);
                return result;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this.syncObj);
                }
            }
        }


        #region 受保护
        protected virtual void Dispose(bool isDisposing)
        {
            if (this.isDisposed)
            {
                return;
            }
                    
            // Queued records are disposed, not aborted, so their callbacks are not raised.
            for (int i = 0; i < this.results.Count; i ++)
            {
                this.results[i].Dispose();
            }
            this.results.Clear();

            if (this.semaphore != null)
            {
                this.semaphore.Close();
                this.semaphore = null;
            }
            this.isDisposed = true;
        }
        #endregion


        #region 私有函数
        private static bool TryAddAsyncResult(List<AsyncResultBase> list, AsyncResultBase r, Semaphore semaphore)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            if (r == null)
            {
                throw new ArgumentNullException("r");
            }
            if (semaphore == null)
            {
                throw new ArgumentNullException("semaphore");
            }

            bool isTempSuccess = false;
            bool isSuccess = false;
            try
            {
                // The add comes before Release, so a consumer woken by the release finds the
                // record. The caller holds the list lock.
                list.Add(r);
                isTempSuccess = true;
                semaphore.Release();
                isSuccess = true;
                return true;
            }
            catch (SemaphoreFullException ex)
            {
                //signal object's value is maximum allowed.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                if (!isSuccess)
                {
                    if (isTempSuccess)
                    {
                        // Any failure after the add removes the just-added tail, so the list and
                        // the count stay matched. Example: with capacity 2 and 2 pending records,
                        // the add makes 3, Release throws SemaphoreFullException, the tail is
                        // removed to get back to 2, and false is returned. Other exceptions
                        // propagate after the removal.
                        list.RemoveAt(list.Count - 1);
                    }
                }
            }
        }


        private static bool IsCalledSynchronously(int? threadId)
        {
            // A null id means Enable hasn't run or Disable cleared it; such calls are treated as
            // asynchronous.
            if (!threadId.HasValue)
            {
                GenericLogger<TraceLogger>.RecordInfo("IsCalledSynchronously: error, threadId is null, could be disabled.");
                return false;
            }

            return threadId.Value == Thread.CurrentThread.ManagedThreadId;
        }
        #endregion
    }


    /// <summary>
    /// 基于AsyncResultList进行操作
    /// </summary>
    public class RunnerAsyncResultList : AsyncResultList
    {
        /// <summary>
        /// Separate from the base class's private lock; it guards only invokeResultList.
        /// </summary>
        private object syncObj = new object();

        /// <summary>
        /// Upper bound on tracked drain invocations that are still outstanding.
        /// </summary>
        private const int maxInvokerCount = 10;

        /// <summary>
        /// Holds the IAsyncResult of each started DoAction invocation. AsyncCallback removes an
        /// entry when that invocation ends.
        /// </summary>
        private List<IAsyncResult> invokeResultList;

        private static Func<IAsyncResult, System.Threading.WaitHandle> go;

        /// <summary>
        /// True while one DoAction is draining. It is read and written under lock(this) in
        /// BeginLock and EndLock.
        /// </summary>
        private bool isTaskRunning;


        /// <summary>
        /// 构造函数，队列最多容纳AsyncResultBase数量
        /// </summary>
        /// <param name="maxAsyncResultCount"></param>
        public RunnerAsyncResultList(int maxAsyncResultCount)
            : base(maxAsyncResultCount)
        {
            this.invokeResultList = new List<IAsyncResult>();
        }


        /// <summary>
        /// 第一个操作线程开始处理数据，其他待处理线程结束当前操作，并在必要时通发送消息通知第一个线程（一个线程等待Add，另一个线程完成Add后发送消息）
        /// </summary>
        /// <returns></returns>
        public bool TryPopAsyncResultAndHandle(int timeout)
        {
            // Hides rather than overrides the base method, so a call through an AsyncResultList
            // reference runs the base version. Returns true once a drain invocation has started,
            // not when a record has been handled. Returns false when 10 invocations are already
            // outstanding.
            lock (this.syncObj)
            {
                if (this.invokeResultList.Count >= maxInvokerCount)
                {
                    return false;
                }
            }
            Action action = () => this.DoAction(timeout);

            lock (this.syncObj)
            {
                // BeginInvoke runs DoAction on a pool thread. The action itself is passed as
                // state, and AsyncCallback runs when the invocation ends.
                IAsyncResult invokeResult = action.BeginInvoke(this.AsyncCallback, action);
                this.invokeResultList.Add(invokeResult);
            }

            return true;
        }


        /// <summary>
        /// 获取WaitHandle列表
        /// </summary>
        /// <returns></returns>
        public System.Threading.WaitHandle[] GetAsyncWaitHandleArray()
        {
            lock (this.syncObj)
            {
                // A snapshot of the wait handles of the invocations outstanding at the time of the
                // call.
                return this.invokeResultList.Select(p => p.AsyncWaitHandle).ToArray();
            }
        }


        #region 回调
        protected void AsyncCallback(IAsyncResult asyncResult)
        {
            int invokeResultCount = 0;
            lock (this.syncObj)
            {
                if (asyncResult != null)
                {
                    this.invokeResultList.Remove(asyncResult);
                }
                invokeResultCount = this.invokeResultList.Count;
            }
            // Restarts draining with timeout 0 when records remain and no invocation is
            // outstanding. This picks up records pushed after the last drainer's final pop came
            // back empty.
            if (this.Count() > 0 && invokeResultCount == 0)
            {
                this.TryPopAsyncResultAndHandle(0);
            }
        }
        #endregion


        #region 私有函数
        private bool BeginLock()
        {
            // Claims the single drain slot atomically; returns false if another DoAction already
            // holds it.
            lock (this)
            {
                if (this.isTaskRunning)
                {
                    return false;
                }
                else
                {
                    this.isTaskRunning = true;
                    return true;
                }
            }
        }


        private void EndLock()
        {
            lock (this)
            {
                this.isTaskRunning = false;
            }
        }


        private void DoAction(int timeout)
        {
            bool beginSuccess = false;
            try
            {
                beginSuccess = this.BeginLock();
                if (beginSuccess == false)
                {
                    // Another invocation is already draining, so this one ends at once; its
                    // callback may start a new one.
                    return;
                }

                AsyncResultBase asyncResult = this.TryPopAsyncResult(timeout);

                // Drains until a pop waits timeout milliseconds without finding a record. Each
                // record runs on this thread with completedSynchronously false.
                while (asyncResult!=null)
                {
                    asyncResult.HandleAndFinish(false);
                    asyncResult = this.TryPopAsyncResult(timeout);
                }
            }
            finally
            {
                // Releases the slot only if this invocation claimed it, including when an
                // operation throws.
                if (beginSuccess)
                {
                    this.EndLock();
                }
            }
        }
        #endregion
    }
}
