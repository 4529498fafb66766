/*
 * Runs a DoWork handler on a thread-pool thread and reports progress and completion back through
 * an AsyncOperation, in the manner of BackgroundWorker. RunWorkerAsync captures the caller's
 * synchronization context in a new AsyncOperation and starts WorkerThreadStart through delegate
 * BeginInvoke. That thread raises DoWork, collects the result, cancellation or exception, posts
 * completion to the captured context and then sets IsOver. The posted completion clears the
 * running and cancel flags before raising RunWorkerCompleted, so IsBusy stays true until that post
 * is processed.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 用于后台操作（对应于BackgroundWorker）
    /// </summary>
    public class MRBackgroundWorker : Component
    {
        /// <summary>
        /// Keys into the inherited Component.Events list. Each event's add, remove and raise go
        /// through its key.
        /// </summary>
        private static readonly object doWorkKey = new object();
        private static readonly object runWorkerCompletedKey = new object();
        private static readonly object progressChangedKey = new object();


        // Delegate.
        private delegate void WorkerThreadStartDelegate(object argument);


        private bool canCancelWorker;

        private bool workerReportsProgress;

        /// <summary>
        /// Only a request. CancelAsync sets it, and cancellation takes effect only if the DoWork
        /// handler polls CancellationPending and sets e.Cancel.
        /// </summary>
        private bool cancellationPending;

        private bool isRunning;

        /// <summary>
        /// Set after the completion post is queued, so true means the work thread is done, not that
        /// RunWorkerCompleted handlers have run. It is read and written under lock(this).
        /// </summary>
        private bool isOver;

        /// <summary>
        /// Null until the first RunWorkerAsync; while it is null, ReportProgress falls back to a
        /// direct call.
        /// </summary>
        private AsyncOperation asyncOperation;

        private readonly WorkerThreadStartDelegate threadStart;

        private readonly SendOrPostCallback operationCompleted;

        private readonly SendOrPostCallback progressReporter;


        /// <summary>
        /// 构造函数
        /// </summary>
        public MRBackgroundWorker()
        { 
            this.threadStart = new WorkerThreadStartDelegate(this.WorkerThreadStart);
            this.operationCompleted = new SendOrPostCallback(this.AsyncOperationCompleted);
            this.progressReporter = new SendOrPostCallback(this.ProgressReporter);
        }


        /// <summary>
        /// 实现工作线程
        /// </summary>
        public event DoWorkEventHandler DoWork
        {
            add { this.Events.AddHandler(MRBackgroundWorker.doWorkKey, value);}
            remove { this.Events.RemoveHandler(MRBackgroundWorker.doWorkKey, value); }
        }


        /// <summary>
        /// 进度已更改
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged
        {
            add { this.Events.AddHandler(MRBackgroundWorker.progressChangedKey, value); }
            remove 
            { 
                this.Events.RemoveHandler(MRBackgroundWorker.progressChangedKey, value); 
            }
        }


        /// <summary>
        /// 后台工作已完成
        /// </summary>
        public event RunWorkerCompletedEventHandler RunWorkerCompleted
        {
            add 
            { 
                this.Events.AddHandler(MRBackgroundWorker.runWorkerCompletedKey, value); 
            }
            remove 
            { 
                this.Events.RemoveHandler(MRBackgroundWorker.runWorkerCompletedKey, value); 
            }
        }


        /// <summary>
        /// 线程是否结束
        /// </summary>
        protected bool IsOver
        {
            get
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    return this.isOver;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }

            set
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    this.isOver = value;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }
        /// <summary>
        /// 收到取消指令
        /// </summary>
        public bool CancellationPending
        {
            get{return this.cancellationPending;}
        }
        /// <summary>
        /// 正在后台执行工作
        /// </summary>
        public bool IsBusy
        {
            get{return this.isRunning;}
        }
        /// <summary>
        /// 可引发 System.ComponentModel.BackgroundWorker.ProgressChanged 事件
        /// </summary>
        public bool WorkerReportsProgress
        {
            get{return this.workerReportsProgress;}
            set{this.workerReportsProgress = value;}
        }
        /// <summary>
        /// 支持异步取消操作
        /// </summary>
        public bool WorkerSupportsCancellation
        {
            get{return this.canCancelWorker;}
            set{this.canCancelWorker = value;}
        }


        /// <summary>
        /// 探测工作线程是否执行完毕
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool DetectWorkingCompleted(int timeout)
        {
            // timeout is in milliseconds measured with Environment.TickCount. IsOver is polled
            // about every millisecond, and a zero or negative timeout returns false without
            // polling.
            int detectStart = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - detectStart) < timeout)
            {
                if (this.IsOver)
                {
                    return true;
                }
                Thread.Sleep(1);
            }
            return false;
        }


        /// <summary>
        /// 取消后台操作
        /// </summary>
        public void CancelAsync()
        { 
            if (!this.WorkerSupportsCancellation)
            {
                throw new InvalidOperationException("Worker do not support cancel.");
            }
            // Only sets the flag; the work continues until the DoWork handler checks
            // CancellationPending.
            this.cancellationPending = true;
        }


        /// <summary>
        /// 报告进度
        /// </summary>
        /// <param name="percentProgress"></param>
        public void ReportProgress(int percentProgress)
        {
            this.ReportProgress(percentProgress, null);
        }

        /// <summary>
        /// 报告进度，及用户指定的数据
        /// </summary>
        /// <param name="percentProgress"></param>
        /// <param name="userState"></param>
        public void ReportProgress(int percentProgress, object userState)
        {
            if (!this.WorkerReportsProgress)
            {
                throw new InvalidOperationException("Worker do not report progress.");
            }
            ProgressChangedEventArgs eventArgs = new ProgressChangedEventArgs(percentProgress, userState);
            // Before any run there is no operation, so handlers run on the calling thread.
            // Otherwise the event is posted to the context captured at RunWorkerAsync.
            if (this.asyncOperation != null)
            {
                this.asyncOperation.Post(this.progressReporter, eventArgs);
            }
            else
            {
                this.progressReporter(eventArgs);
            }
        }


        /// <summary>
        /// 执行后台操作
        /// </summary>
        public void RunWorkerAsync()
        {
            this.RunWorkerAsync(null);
        }
        /// <summary>
        /// 执行后台操作，及自定义的数据
        /// </summary>
        /// <param name="argument"></param>
        public void RunWorkerAsync(object argument)
        {
            // A second call made before the completion post is processed throws.
            if (this.isRunning)
            {
                throw new InvalidOperationException("Worker already running.");
            }

            this.isRunning = true;
            this.cancellationPending = false;
            this.IsOver = false;
            // Captures the current SynchronizationContext, so progress and completion are posted
            // back to this caller's context.
            this.asyncOperation = AsyncOperationManager.CreateOperation(null);
            // Runs WorkerThreadStart on a pool thread with no completion callback.
            this.threadStart.BeginInvoke(argument, null, null);
        }


        /// <summary>
        /// 工作线程所指的委托引发的事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnDoWork(DoWorkEventArgs e)
        {
            DoWorkEventHandler handler = (DoWorkEventHandler)this.Events[MRBackgroundWorker.doWorkKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        /// <summary>
        /// 后台操作已完成、被取消或引发异常
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            RunWorkerCompletedEventHandler handler = (RunWorkerCompletedEventHandler)this.Events[MRBackgroundWorker.runWorkerCompletedKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        /// <summary>
        /// System.ComponentModel.BackgroundWorker.WorkerReportsProgress 属性值为 true，则引发事件 
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
            ProgressChangedEventHandler handler = (ProgressChangedEventHandler)this.Events[MRBackgroundWorker.progressChangedKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }


        #region 私有函数
        private void AsyncOperationCompleted(Object arg)
        {
            // The flags are cleared before the handlers run, so a RunWorkerCompleted handler can
            // start the worker again.
            this.isRunning = false;
            this.cancellationPending = false;

            this.OnRunWorkerCompleted((RunWorkerCompletedEventArgs)arg);
        }


        private void ProgressReporter(Object arg)
        {
            this.OnProgressChanged((ProgressChangedEventArgs)arg);
        }


        private void WorkerThreadStart(Object argument)
        {
            object result = null;
            Exception error = null;
            bool isCanceled = false;

            try
            {
                DoWorkEventArgs doWorkArgs = new DoWorkEventArgs(argument);
                this.OnDoWork(doWorkArgs);

                // If the user has canceled the operation, mark the async 
                // result as canceled.
                if (doWorkArgs.Cancel)
                {
                    // When a handler sets Cancel, any Result it set is dropped.
                    isCanceled = true;
                }
                else
                {
                    result = doWorkArgs.Result;
                }
            }
            catch (Exception exception)
            {
                // An exception from DoWork is not rethrown; it is delivered as Error in
                // RunWorkerCompleted.
                error = exception;
            }

            RunWorkerCompletedEventArgs operationCompletedArgs = new RunWorkerCompletedEventArgs(result, error, isCanceled);
            // Posting ends the operation. IsOver is set only after the post is queued.
            this.asyncOperation.PostOperationCompleted(this.operationCompleted, operationCompletedArgs);
            this.IsOver = true;
        }
        #endregion
    }
}
