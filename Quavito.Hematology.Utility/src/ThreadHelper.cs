/*
 * Static helpers for waiting on handles, polling, and running work on pool threads. The wait
 * wrappers catch the documented exceptions of WaitHandle calls and log them through
 * ExceptionLogger unless told not to. They report failure as false or −1 and hand the exception
 * back in an out parameter. Work beyond WaitAll's 64-handle limit is split into batches waited on
 * in turn, and WaitAllWithoutLimit moves the wait off STA threads, where WaitAll on several
 * handles is unsupported. Loop drives a caller-supplied step function until it finishes, times out
 * or is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO.Compression;
using System.Security.Permissions;
using System.Diagnostics;
using Quavito.Hematology.Logger;
using ICSharpCode.SharpZipLib.Zip;


namespace Quavito.Hematology.Utility
{
    public class ThreadHelper
    {
        /// <summary>
        /// WaitHandle.WaitAll and WaitAny accept at most 64 handles, hence this batch size.
        /// </summary>
        public const int MaxWaitHandleCount = 64;

        private ThreadHelper()
        {

        }

        /// <summary>
        /// Lets loopFunc hand a result back across iterations. Loop returns whatever it last
        /// stored, starting from defaultResult.
        /// </summary>
        public class LoopStatus<TResult>
        {
            private TResult result;

            public TResult Result
            {
                get { return this.result; }
                set { this.result = value; }
            }
        }

        /// <summary>
        /// Returns true once the work is done, and may update status.Result on any call.
        /// </summary>
        public delegate bool LoopFunc<TArg1, TArg2, TArg3, TResult>(CancellationTokenSource cancellation, TArg1 arg1, TArg2 arg2, TArg3 arg3,LoopStatus<TResult> status);


        /// <summary>
        /// loopFunc runs once immediately and then after each sleep. Cancellation and timeout are
        /// checked only between calls, and the same result is returned whether the loop finished,
        /// timed out or was cancelled. Example with timeout 100 and period 30: calls come at about
        /// 0, 30, 60, 90 and 120 ms, the last one past the deadline, and then the loop stops.
        /// Timeout.Infinite disables the time limit.
        /// </summary>
        public static TResult Loop<TArg1, TArg2, TArg3,TResult>(TArg1 arg1, TArg2 arg2, TArg3 arg3, CancellationTokenSource cancellation,
           int timeout, int period,TResult defaultResult,LoopFunc<TArg1, TArg2, TArg3, TResult> loopFunc)
        {
            // Without a step function nothing runs, and defaultResult is returned.
            if (loopFunc == null)
            {
                return defaultResult;
            }

            LoopStatus<TResult> status = new LoopStatus<TResult>();
            status.Result = defaultResult;

            Stopwatch stopWatch = new Stopwatch();
            try
            {
                stopWatch.Start();

                //使用do while循环的写法编译警告，故改用while的写法
                bool isLoopFinished = loopFunc(cancellation, arg1, arg2, arg3,status);

                while (!isLoopFinished)
                {
                    //如果被取消则退出循环
                    bool isCancelled = (cancellation != null) && ThreadHelper.CheckIsCancelled(cancellation, 0);
                    if (isCancelled)
                    {
                        break;
                    }

                    //如果超时则退出循环
                    bool isOvertime = (timeout != Timeout.Infinite) && (stopWatch.ElapsedMilliseconds >= timeout);
                    if (isOvertime)
                    {
                        break;
                    }

                    // period is in milliseconds, and the time spent inside loopFunc comes on top
                    // of it.
                    Thread.Sleep(period);
                    //再次进行循环同步
                    isLoopFinished = loopFunc(cancellation, arg1, arg2, arg3, status);
                }

                return status.Result;
            }
            finally
            {
                stopWatch.Stop();
            }
        }


        /// <summary>
        /// 并发执行一批Action对象
        /// </summary>
        /// <remarks>
        /// 可以处理Action对象的批量大于WaitHandle最大个数限制的情况
        /// </remarks>
        /// <param name="actions"></param>
        public static void ConcurrentExecuteMultiActions(IList<Action> actions)
        {
            if (actions == null)
            {
                throw new ArgumentNullException("actions");
            }

            // An empty list does nothing.
            if (actions.Count > 0)
            {
                //计算分批个数
               List<IList<Action>> actionsList = CollectionAdditory.Split(actions, MaxWaitHandleCount);
                Exception failure = null;

                // Batches run one after another, and the next batch starts only when every action
                // of the current one has finished. Actions within a batch run in parallel on pool
                // threads.
                foreach (IList<Action> actionBatch in actionsList)
                {
                    //批量使用异步调用的方式执行Action方法
                    List<IAsyncResult> iAsyncList = new List<IAsyncResult>();
                    foreach (Action action in actionBatch)
                    {
                        iAsyncList.Add(action.BeginInvoke(null, null));
                    }

                    WaitHandle[] waitHandles = (from iar in iAsyncList select iar.AsyncWaitHandle).ToArray();

                    // This wait has no timeout and does not go through the WaitAll wrapper below,
                    // so its exceptions propagate. With several handles on an STA thread it throws
                    // NotSupportedException; CasualWorkersService.ClearAll takes its serial path
                    // on STA threads and so does not reach this call there.
                    WaitHandle.WaitAll(waitHandles);

                    // EndInvoke rethrows any exception raised by the action on the pool thread.
                    // The first one is thrown after every batch has run.
                    for (int i = 0; i < iAsyncList.Count; i++)
                    {
                        try
                        {
                            actionBatch[i].EndInvoke(iAsyncList[i]);
                        }
                        catch (Exception ex)
                        {
                            failure = failure ?? ex;
                        }
                    }
                }

                if (failure != null)
                {
                    // ExceptionDispatchInfo rethrows the first failure with its original stack
                    // trace instead of resetting it.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
                }
            }
        }


        /// <summary>
        /// 并发销毁一批对象，跳过null
        /// </summary>
        public static void ConcurrentDisposeMultipleObject(IList<IDisposable> objects)
        {
            // A null list throws ArgumentNullException from the query, and null entries are
            // skipped.
            ConcurrentExecuteMultiActions((from o in objects where o != null select new Action(o.Dispose)).ToList());
        }

        /// <summary>
        /// 处理等待句柄个数超过上限和单线程单元的情况
        /// </summary>
        /// <param name="handles"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static bool WaitAllWithoutLimit(IList<WaitHandle> handles, int timeout)
        {
            //WaitAll不支持单线程单元，所以必须使用异步委托来饶过
            Thread currentThread = Thread.CurrentThread;
            ApartmentState curAps = currentThread.GetApartmentState();
            bool staThread = (curAps == ApartmentState.STA);
            if (staThread)
            {
                //不能直接调用 DoWaitAllWithoutLimit(handles, timeout)方法，因为该方法满足">64"个时会再次进入该方法，导致异步委托使用方式错误。
                Func<IList<WaitHandle>, int, bool> myaction = DoWaitAllWithoutLimit;
                // The wait runs on a pool thread while the calling thread blocks in EndInvoke
                // until it returns.
                IAsyncResult iar = myaction.BeginInvoke(handles, timeout, null, null);
                return myaction.EndInvoke(iar);
            }
            else
            {
                // Other threads wait directly. In both paths, null or empty handles give false.
                return DoWaitAllWithoutLimit(handles, timeout);
            }
        }

        public static bool WaitOne(WaitHandle handle, int timeout)
        {
            Exception exception = null;
            // False means a timeout, a null handle, or a caught exception, which is logged.
            return WaitOne(handle, timeout, true, out exception);
        }

        public static bool WaitOneWithCancellation(WaitHandle handle, CancellationTokenSource cancellation, int timeout)
        {
            Exception exception = null;
            return WaitOneWithCancellation(handle, cancellation, timeout, true, out exception);
        }

        /// <summary>
        /// 检查是否超时或被取消
        /// </summary>
        /// <param name="cancellation"></param>
        /// <param name="timeout"></param>
        /// <returns>
        /// 超时或取消返回true;否则返回false.
        /// </returns>
        public static bool CheckIsCancelled(CancellationTokenSource cancellation, int timeout)
        {
            if (cancellation == null)
            {
                // A null source counts as cancelled, so the caller gets true.
                return true;
            }
            // Blocks until the timeout passes or cancellation arrives. The wait result is ignored,
            // and only the cancellation flag decides the return value.
            WaitOne(cancellation.Token.WaitHandle, timeout);
            return cancellation.IsCancellationRequested;
        }


        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="cancelTokenSource"></param>
        /// <returns></returns>
        public static bool Cancel(CancellationTokenSource cancelTokenSource)
        {
            if (cancelTokenSource == null)
            {
                throw new ArgumentNullException("cancelTokenSource");
            }
            try
            {
                // Cancel runs the registered callbacks, and their exceptions arrive as
                // AggregateException; a disposed source throws ObjectDisposedException. Both are
                // logged and give false.
                cancelTokenSource.Cancel();
                return true;
            }
            catch (ObjectDisposedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (AggregateException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        /// <summary>
        /// 开始
        /// </summary>
        /// <param name="thread"></param>
        /// <returns></returns>
        public static bool Start(Thread thread)
        {
            if (thread == null)
            {
                throw new ArgumentNullException("thread");
            }
            try
            {
                // Starting a thread that has already started throws ThreadStateException, which is
                // logged and gives false.
                thread.Start();
                return true;
            }
            catch (ThreadStateException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (OutOfMemoryException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        public static bool Start(Thread thread,object parameter)
        {
            if (thread == null)
            {
                throw new ArgumentNullException("thread");
            }
            try
            {
                // InvalidOperationException comes when the thread was created with a parameterless
                // ThreadStart.
                thread.Start(parameter);
                return true;
            }
            catch (ThreadStateException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (OutOfMemoryException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }

        public static int WaitAny(WaitHandle[] handles, int timeout)
        {
            Exception exception = null;
            // Returns the signalled index, WaitHandle.WaitTimeout on timeout, or −1 after a caught
            // exception.
            return WaitAny(handles, timeout, true, out exception);
        }

        public static bool WaitAll(WaitHandle[] handles, int timeout)
        {
            Exception exception = null;
            // False on timeout or on a caught exception, such as more than 64 handles or a caller
            // on an STA thread.
            return WaitAll(handles, timeout, true, out exception);
        }

        internal static bool WaitOne(WaitHandle handle, int timeout, bool needLog,out Exception exception)
        {
            exception = null;
            if (handle == null)
            {
                // A null handle gives false without logging and leaves exception null.
                return false;
            }
            try
            {
                return handle.WaitOne(timeout);
            }
            catch (ObjectDisposedException ex)
            {
                exception = ex;
                RecordException(needLog, ex);
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                exception = ex;
                RecordException(needLog, ex);
                return false;
            }
            catch (AbandonedMutexException ex)
            {
                exception = ex;
                RecordException(needLog, ex);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                exception = ex;
                RecordException(needLog, ex);
                return false;
            }
        }

        internal static bool WaitOneWithCancellation(WaitHandle handle, CancellationTokenSource cancellation, int timeout, bool needLog,out Exception exception)
        {
            exception = null;
            WaitHandle cancelWaitHandle = (cancellation != null) ? cancellation.Token.WaitHandle : null;
            if (cancelWaitHandle == null)
            {
                return WaitOne(handle, timeout, needLog,out exception);
            }
            WaitHandle[] waitHandles = new WaitHandle[] { cancelWaitHandle, handle };
            int index = WaitAny(waitHandles, timeout,needLog,out exception);
            // The cancellation handle is first in the array, and WaitAny reports the lowest
            // signalled index. So if both handles are signalled, cancellation wins and the result
            // is false; a timeout or an error also gives false.
            return (index == 1);
        }

        /// <summary>
        /// The ArgumentNullException and ArgumentOutOfRangeException clauses must stay ahead of
        /// ArgumentException, which they derive from. The ArgumentException clause also catches an
        /// empty array, and NotSupportedException covers more than 64 handles.
        /// </summary>
        internal  static int WaitAny(WaitHandle[] handles, int timeout, bool needRecordLog, out Exception exception)
        {
            exception = null;
            try
            {
                return WaitHandle.WaitAny(handles, timeout);
            }
            catch (ArgumentNullException ex)
            {
                exception = ex;
                RecordException(needRecordLog, ex);
                return -1;
            }
            catch (NotSupportedException ex)
            {
                exception = ex;
                RecordException(needRecordLog, ex);
                return -1;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                exception = ex;
                RecordException(needRecordLog, ex);
                return -1;
            }
            catch (AbandonedMutexException ex)
            {
                exception = ex;
                RecordException(needRecordLog, ex);
                return -1;
            }
            catch (ArgumentException ex)
            {
                exception = ex;
                RecordException(needRecordLog, ex);
                return -1;
            }
            catch (InvalidOperationException ex)
            {
                exception = ex;
                RecordException(needRecordLog, ex);
                return -1;
            }
        }


        internal static bool WaitAll(WaitHandle[] handles, int timeout, bool needLog,out Exception exception)
        {
            exception = null;
            try
            {
                // WaitAll rejects a handle listed twice with DuplicateWaitObjectException. It
                // throws NotSupportedException for more than 64 handles, or for several handles
                // from an STA caller.
                return WaitHandle.WaitAll(handles, timeout);
            }
            catch (ArgumentNullException ex)
            {
                exception = ex;
                RecordException(needLog, ex);
                return false;
            }
            catch (DuplicateWaitObjectException ex)
            {
                exception = ex;
                RecordException(needLog, ex);
                return false;
            }
            catch (NotSupportedException ex)
            {
                exception = ex;
                RecordException(needLog, ex);
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                exception = ex;
                RecordException(needLog, ex);
                return false;
            }
            catch (AbandonedMutexException ex)
            {
                exception = ex;
                RecordException(needLog, ex);
                return false;
            }
            catch (InvalidOperationException ex)
            {
                exception = ex;
                RecordException(needLog, ex);
                return false;
            }
        }

        private static bool DoWaitAllWithoutLimit(IList<WaitHandle> handles, int timeout)
        {
            if (handles == null)
            {
                return false;
            }
            if (handles.Count <= 0)
            {
                return false;
            }

            // Each batch gets the full timeout afresh, so the total wait can reach the timeout
            // times the number of batches.
            List<IList<WaitHandle>> handlesList = CollectionAdditory.Split(handles, MaxWaitHandleCount);
            bool finished = true;
            foreach (IList<WaitHandle> handlesItem in handlesList)
            {
                bool eventManualInitOK = ThreadHelper.WaitAll(handlesItem.ToArray(), timeout);
                if (!eventManualInitOK)
                {
                    // Stops at the first batch that fails or times out, and later batches are not
                    // waited on.
                    return false;
                }
            }
            return finished;
        }

        private static void RecordException(bool needLog, Exception e)
        {
            // needLog false suppresses only the log; callers still receive the exception through
            // their out parameter.
            if (!needLog)
            {
                return;
            }
            GenericLogger<ExceptionLogger>.RecordInfo(e);
        }
    }
}
