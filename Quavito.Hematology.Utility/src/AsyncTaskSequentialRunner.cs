/*
 * Runs caller-supplied actions one after another through a RunnerAsyncResultList queue and returns
 * an IAsyncResult for each accepted action. The constructor enables the queue and sets isEnabled.
 * RunAsync wraps each action in an AsyncResultBase, pushes it and asks the queue to handle work.
 * UnInitialize, which Dispose also calls, blocks new work first and then, depending on the
 * constructor flag, waits for the pending handles before disabling the queue for good.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 异步方法串行执行类，继承自IDisposable
    /// </summary>
    public class AsyncTaskSequentialRunner : DisposableObjectBase
    {
        #region Fields

        /// <summary>
        /// Enabled by Initialize in the constructor, disabled in UnInitialize and disposed in
        /// Dispose; constructed with Int32.MaxValue.
        /// </summary>
        private RunnerAsyncResultList syncResultQueue = new RunnerAsyncResultList(Int32.MaxValue);

        /// <summary>
        /// 指示异步执行能力的控制变量
        /// </summary>
        private bool isEnabled;

        /// <summary>
        /// Set once from the constructor and read only by UnInitialize, to decide whether to wait
        /// for pending handles before disabling the queue.
        /// </summary>
        private bool stopRunWhenExit;

        #endregion

        #region ctor
        /// <summary>
        /// 传递退出时的停止命令否并初始化异步任务执行队列
        /// </summary>
        /// <param name="IsStopWhenCallerExit">true:当串行执行器被释放时，清空运行队列，任务执行自然会被停止
        /// false:串行执行器退出时，当前等待队列中的任务仍全部执行完</param>
        public AsyncTaskSequentialRunner(bool IsStopWhenCallerExit)
        {
            stopRunWhenExit = IsStopWhenCallerExit;
            Initialize();
        }

        #endregion

        #region Methods
        /// <summary>
        /// 取消所有待执行的任务，但会将已经在队列中的任务结束掉
        /// </summary>
        public void Cancel()
        {
            // Calling Disable and then Enable at once applies whatever Disable does to queued
            // entries while leaving the queue usable; isEnabled is not touched, so RunAsync keeps
            // accepting actions after a cancel.
            GenericLogger<TraceLogger>.RecordInfo("Begin cancel runner");
            syncResultQueue.Disable();
            syncResultQueue.Enable();
            GenericLogger<TraceLogger>.RecordInfo("End cancel runner");
        }

        /// <summary>
        /// 传入待执行的Action
        /// </summary>
        /// <param name="action">代执行的Action</param>
        /// <returns>待执行操作异步状态集合对象</returns>
        public IAsyncResult RunAsync(Action action)
        {
            // Once UnInitialize has cleared isEnabled, callers get null instead of an
            // IAsyncResult, so null means the action was not queued.
            if (!isEnabled)
            {
                GenericLogger<TraceLogger>.RecordInfo("Runner is not enabled,RunAsync failed");
                return null;
            }

            //创建回调函数委托
            AsynchronousOperationCallback excuteFucn = new AsynchronousOperationCallback(
                (ar) =>
                {
                    // Exceptions from the action are logged and swallowed unless ExceptionHelper
                    // classifies them as critical, in which case they leave the callback;
                    // otherwise the callback returns null as its result value.
                    try
                    {
                        GenericLogger<TraceLogger>.RecordInfo("Action sync excute start");
                        action.Invoke();
                        GenericLogger<TraceLogger>.RecordInfo("Action sync excute end");
                    }
                    catch (Exception e)
                    {
                        //异常处理，记录日志
                        if (ExceptionHelper.IsCritialException(e))
                        {
                            throw e;
                        }
                        GenericLogger<ExceptionLogger>.RecordInfo("Exception occurs in RunAsync.Action" + e);
                    }

                    return null;
                }
            );

            // The lambda is the work this AsyncResultBase runs and SyncExcuteCallback is its
            // completion callback; the other two arguments are null.
            AsyncResultBase rb = new AsyncResultBase(null, excuteFucn, null, SyncExcuteCallback);

            //1.加入队列
            bool isPushSuccess = syncResultQueue.TryPushAsyncResult(rb);

            //2.开始执行
            syncResultQueue.TryPopAsyncResultAndHandle(0);

            // Logged after the pop above, which runs even when the push failed, so a rejected
            // action still lets already queued work be handled.
            GenericLogger<TraceLogger>.RecordInfo(string.Format("Push action in queue result:{0},AsyncResult:{1}", isPushSuccess.ToString(), rb.ToString()));

            //返回结果
            if (isPushSuccess)
            {
                return rb;
            }

            return null;
        }

        /// <summary>
        /// 获取当前执行中的任务的集合  
        /// warning:不包括已经执行完的
        /// </summary>
        /// <returns>当前执行中的任务集合</returns>
        public List<AsyncResultBase> GetResultList()
        {
            return syncResultQueue.GetResultList();
        }

        /// <summary>
        /// 获取当前执行中的任务的集合  
        /// warning:不包括已经执行完的
        /// </summary>
        /// <returns>当前执行中的任务句柄</returns>
        public System.Threading.WaitHandle[] GetAsyncWaitHandleArray()
        {
            // UnInitialize takes this snapshot once, so a handle that appears after that moment is
            // not waited on.
            return syncResultQueue.GetAsyncWaitHandleArray();
        }

        /// <summary>
        /// UnInitialize
        /// Stop all excuting task and dequeue all the action as syncResultQueue.Clear()
        /// </summary>
        public void UnInitialize()
        {
            GenericLogger<TraceLogger>.RecordInfo("AsyncTaskSequentialRunner Begin UnInitialize");
            // Cleared first so that RunAsync rejects new actions while the pending ones are being
            // waited for.
            isEnabled = false;
            if (!stopRunWhenExit)
            {
                // With stopRunWhenExit false, each captured handle is waited on in turn with no
                // timeout, so this call blocks until every one of them has signalled.
                GenericLogger<TraceLogger>.RecordInfo("Begin wait all");
                System.Threading.WaitHandle[] waitHandleArray = this.GetAsyncWaitHandleArray();
                if (waitHandleArray != null && waitHandleArray.Count() > 0)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Begin wait all main");
                    foreach (System.Threading.WaitHandle waitHandle in waitHandleArray)
                    {
                        waitHandle.WaitOne();
                    }
                }
            }

            //停止队列操作
            this.syncResultQueue.Disable();
            GenericLogger<TraceLogger>.RecordInfo("AsyncTaskSequentialRunner End UnInitialize");
        }

        /// <summary>
        /// Member override from DisposableObjectBase
        /// Call this.Dispose() to dispose current instance
        /// releaseManagedResource is invoked and unmanaged object is disposed
        /// </summary>
        /// <param name="isDisposing">true:Display call of this.Dispose() </param>
        protected override void Dispose(bool isDisposing)
        {
            GenericLogger<TraceLogger>.RecordInfo("AsyncTaskSequentialRunner Begin Dispose");
            // base.Dispose runs first. UnInitialize comes before syncResultQueue.Dispose because
            // it may still wait on the queue's handles and then disables the queue. If
            // UnInitialize was already called, it runs again here.
            base.Dispose(isDisposing);

            //1.释放非托管资源
            this.UnInitialize();

            //2.释放托管资源
            this.syncResultQueue.Dispose();

            GenericLogger<TraceLogger>.RecordInfo("AsyncTaskSequentialRunner End Dispose");
        }

        #endregion

        #region Property

        /// <summary>
        /// 初始化相关动作
        /// </summary>
        private void Initialize()
        {
            GenericLogger<TraceLogger>.RecordInfo("Begin Initialize");
            // isEnabled is set only after the queue has been enabled.
            this.syncResultQueue.Enable();
            this.isEnabled = true;
            GenericLogger<TraceLogger>.RecordInfo("End Initialize");
        }

        /// <summary>
        /// Completion callback for every AsyncResultBase that RunAsync creates; it only logs
        /// whether IsCompleted was true and ignores a null result.
        /// </summary>
        private void SyncExcuteCallback(IAsyncResult asyncResult)
        {
            if (asyncResult != null)
            {
                if (asyncResult.IsCompleted)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Action sync excute complete");
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("Action sync excute failed");
                }
            }
        }
        #endregion
    }
}
