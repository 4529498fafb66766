/*
 * Loads the current work day's samples in the background. A worker thread asks the querier for all
 * sample summaries, sorts them newest first by creation time, and fetches each full sample in
 * turn. Start and Stop share one lock, so a restart stops and joins the previous thread before it
 * launches a new one with a fresh cancellation source. Progress is reported through a single event
 * whose type is ToStart, Started, Finished, ToStop or Stoped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    //当前工作日查询样本加载器
    internal class WorkDaySamplesQuerierLoader : IWorkDaySamplesQuerierLoader
    {
        #region Construct

        /// <summary>
        /// A null querier is rejected here, so LoadSamples can use the field without checks.
        /// </summary>
        public WorkDaySamplesQuerierLoader(IWorkDaySamplesQuerier querier)
        {
            if (querier == null)
            {
                throw new ArgumentNullException("querier");
            }

            this.workDaySamplesQuerier = querier;
        }

        #endregion

        #region private Members

        //当前工作日查询样本对象
        private readonly IWorkDaySamplesQuerier workDaySamplesQuerier = null;

        /// <summary>
        /// Lock shared by Start and Stop, so the swaps of the thread and token-source fields never
        /// interleave.
        /// </summary>
        private readonly object asyncObject = new object();

        /// <summary>
        /// Both fields change only under asyncObject; a null token source means no load was started
        /// or the last one was already cancelled.
        /// </summary>
        CancellationTokenSource cancellationTokenSource = null;
        Thread loadThread = null;

        #endregion

        #region IWorkDaySamplesQuerierLoader Members

        #region LoaderEvent

        public event EventHandler<WorkDaySamplesQuerierLoaderEventArgs> EventHandler;

        #endregion
        public void Start()
        {
            lock (this.asyncObject)
            {
                //停止加载
                this.StopLoadThread();

                // The new token source is passed as the thread's start argument, so the worker
                // keeps reading its own source even after this field is nulled or replaced.
                this.loadThread = new Thread((object obj) => { LoadSamples(obj); });
                GenericLogger<TraceLogger>.RecordInfo("WorkDaySamplesQuerierLoader begin to start.");
                this.RaiseEvent(WorkDaySamplesQuerierLoaderEventType.ToStart);
                //开始加载
                this.cancellationTokenSource = new CancellationTokenSource();
                loadThread.Start(this.cancellationTokenSource);
            }
        }

        public void Stop()
        {
            lock (this.asyncObject)
            {
                this.StopLoadThread();
            }
        }

        #endregion
        private void StopLoadThread()
        {
            // Cancel only sets a flag, and the worker checks it between samples, so any GetSample
            // call already in progress runs to completion first.
            if (cancellationTokenSource != null)
            {
                GenericLogger<TraceLogger>.RecordInfo("WorkDaySamplesQuerierLoader begin to stop.");
                this.RaiseEvent(WorkDaySamplesQuerierLoaderEventType.ToStop);
                //通知线程停止
                this.cancellationTokenSource.Cancel();
                cancellationTokenSource = null;
            }

            // Join blocks the caller, still inside the lock, until the worker returns, so a new
            // thread can never overlap an old one.
            if (loadThread != null && loadThread.IsAlive) loadThread.Join();

            loadThread = null;
        }

        //加载样本
        private object LoadSamples(object obj)
        {
            // The token source arrives as the thread argument, and its cancellation is checked
            // before each sample.
            CancellationTokenSource source = (CancellationTokenSource)obj;

            // The full summary list is fetched and sorted before the first cancellation check. For
            // example, with 3 summaries and a cancel during the first GetSample, the check at i=1
            // logs "stoped at 1/3" and returns false.
            IList<ISampleSummary> result = workDaySamplesQuerier.FindAllSamples().OrderByDescending(s => s.CreateTime).ToList();
            GenericLogger<TraceLogger>.RecordInfo(string.Format("WorkDaySamplesQuerierLoader start to load {0} samples.", result.Count));
            this.RaiseEvent(WorkDaySamplesQuerierLoaderEventType.Started);

            for (int i = 0; i < result.Count; i++ )
            {
                if (source.IsCancellationRequested)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("WorkDaySamplesQuerierLoader stoped at {0}/{1} samples", i, result.Count));
                    this.RaiseEvent(WorkDaySamplesQuerierLoaderEventType.Stoped);

                    return false;
                }
                ISampleSummary sampleSummary = result[i];
                workDaySamplesQuerier.GetSample(sampleSummary);
            }

            GenericLogger<TraceLogger>.RecordInfo(string.Format("WorkDaySamplesQuerierLoader finished loading {0} samples.", result.Count));
            this.RaiseEvent(WorkDaySamplesQuerierLoaderEventType.Finished);

            return true;
        }

        private void RaiseEvent(WorkDaySamplesQuerierLoaderEventType eventType)
        {
            // The delegate is copied first, so a handler removed on another thread between the
            // null check and the call cannot cause a null invocation.
            var handler = this.EventHandler;
            if (handler != null)
            {
                var eventArgs = new WorkDaySamplesQuerierLoaderEventArgs() { Type = eventType };
                handler(this, eventArgs);
            }
        }
    }
}
