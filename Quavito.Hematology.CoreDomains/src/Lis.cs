/*
 * Connects the instrument to a LIS through a client proxy and an optional result-receiving proxy.
 * It also runs a background worker that drains a FIFO queue of result and QC post requests.
 * Queries and result sends are synchronous: a message is placed in a transmitting queue and handed
 * to the client proxy, then polled until the proxy's WorkFinished handler stores the reply in that
 * queue. Orders pushed by the LIS are kept in a list, and later queries for the same sample are
 * answered from that list. Serial-number usage is tracked against a checkpoint that is reset for
 * each work day. Most shared state is guarded by lock(this). A Query suspends the background
 * worker through an interlocked counter. Start and Stop move the instance between Idle and
 * Running, and ApplyInfo runs Stop then Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.LisServicePlatform;
using System.IO;
using Quavito.Hematology.ConfigService;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 仪器LIS类。
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    /// <preliminary/>
    internal class Lis : EntityObjectRoot<string>, ILis
    {
        #region Constructor & Destructor
        /// <summary>
        /// 构造Lis实例。
        /// </summary>
        /// <param name="identifier">
        /// 仪器Id。
        /// </param>
        public Lis(string identifier)
            : base(identifier) { }

        /// <summary>
        /// 析构<see cref="Lis"/>。
        /// </summary>
        ~Lis()
        {
            // The finalizer runs the same teardown as Dispose: it stops the worker, destroys the
            // proxies and disposes both wait handles. The only difference is that
            // GC.SuppressFinalize is not called.
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Raised on the worker thread for each queued result request. Subscribers fill in the
        /// posting args. With no subscriber, the request is neither sent nor removed; its delay is
        /// backed off and it is tried again.
        /// </summary>
        public event EventHandler<LisResultPostingEventArgs> ResultPosting;

        /// <summary>
        /// Raised from the finally block of every result attempt that reaches the handler,
        /// including early returns. It carries the outcome of SendResult, which is false when
        /// nothing was sent.
        /// </summary>
        public event EventHandler<LisResultPostedEventArgs> ResultPosted;

        /// <summary>
        /// Raised once for a result request, just before it leaves the queue. The success flag is
        /// always passed as false here, so subscribers cannot tell success from failure with it.
        /// </summary>
        public event EventHandler<LisResultPostedEventArgs> ResultFinished;

        /// <summary>
        /// QC counterpart of ResultPosting. The subscriber only has to supply Result on the args
        /// for the request to be sent.
        /// </summary>
        public event EventHandler<LisQCResultPostingEventArgs> QCResultPosting;

        /// <summary>
        /// Raised after every QC attempt that reaches the handler, with the SendResult outcome or
        /// false.
        /// </summary>
        public event EventHandler<LisQCResultPostedEventArgs> QCResultPosted;

        /// <summary>
        /// Raised outside the lock, and only when AddRequest queued a new, non-duplicate request.
        /// </summary>
        public event EventHandler<LisRequestEventArgs> Requested;

        /// <summary>
        /// Counts every queued request, result and QC alike, including the one the worker is
        /// currently handling, because a request is only removed after it is handled.
        /// </summary>
        public int NonPostedResultCount
        {
            get
            {
                lock (this)
                {
                    return requests.Count;
                }
            }
        }

        /// <summary>
        /// The getter returns a copy, so callers cannot reorder or trim the live queue. The setter
        /// replaces the queue with a copy of the given list.
        /// </summary>
        public List<LisRequestBase> Requests
        {
            get
            {
                return new List<LisRequestBase>(requests);
            }
            set
            {
                requests = new List<LisRequestBase>(value);
            }
        }

        /// <summary>
        /// This is the pause the worker takes after each request it removes. Example: a network
        /// channel whose protocol gives no flow control and SendInterrupt 300 yields 300 ms. A
        /// non-network channel, or flow control enabled, yields 0, and Interrupt returns at once.
        /// </summary>
        internal int RealSendInterrupt
        {
            get
            {
                lock (this)
                {
                    CommunicationInfo info = communicationInfo;
                    CommunicationChannel channel = info.ChannelType;
                    bool isNetwork = CommunicationChannelHelper.IsNetwork(channel);
                    bool isEnableFlowControl = GetFlowControlState(info);
                    bool canSendInterruptFix = isNetwork && !isEnableFlowControl;
                    int actualSendInterrupt = canSendInterruptFix
                        ? info.SendInterrupt
                        : 0;
                    return actualSendInterrupt;
                }
            }
        }

        /// <summary>
        /// On failure, moves the request's delay to the next larger step of requestDelays, capped
        /// at the last step. Example: 2000 becomes 4000; 3000 becomes 4000; 64000 has no larger
        /// step and stays 64000; 100000 is clamped to 64000 by Math.Min. A success leaves the delay
        /// as it was.
        /// </summary>
        internal void BackOff(LisRequestBase request, bool isOK)
        {
            if (!isOK)
            {
                int currentDelay = request.Delay;
                int newDelay = currentDelay;
                // 找到比当前大的最小值。
                foreach (int delay in requestDelays)
                {
                    if (delay > currentDelay)
                    {
                        newDelay = delay;
                        break;
                    }
                }
                {
                    // 不超过最大延时。
                    int maxDelay = requestDelays.Last();
                    request.Delay = Math.Min(maxDelay, newDelay);
                }
            }
        }

        /// <summary>
        /// The request is cloned, so later changes by the caller do not reach the queued copy. A
        /// duplicate of a queued request also returns true.
        /// </summary>
        public bool PostResult(LisPostResultRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            bool isSuccess = AddRequest((LisPostResultRequest)request.Clone());
            return isSuccess;
        }

        /// <summary>
        /// Same as the result overload: the argument is checked for null and a clone is queued.
        /// </summary>
        public bool PostResult(LisPostQCResultRequest request)
        {
            if (null == request)
            {
                throw new ArgumentNullException("request");
            }
            bool isSuccess = AddRequest((LisPostQCResultRequest)request.Clone());
            return isSuccess;
        }

        public string GenerateNewRequestIdentifier()
        {
            // A fresh GUID string, so identifiers do not repeat across calls.
            string identifier = GuidCreator.NewGuid().ToString();
            return identifier;
        }

        /// <summary>
        /// Ensures that at most one worker thread exists. The exit signal is reset before the
        /// thread starts; otherwise the Set left by a previous Stop would make the new loop exit
        /// after its first wait.
        /// </summary>
        private void StartHandleRequestsWorker()
        {
            bool isCurrentWorkerRunning = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    {
                        isCurrentWorkerRunning = (handleRequestsWorker != null);
                        // 如果已存在发送线程，则直接退出。
                        if (isCurrentWorkerRunning)
                        {
                            // “已存在”不算调用成功。
                            return;
                        }
                        // 准备新请求处理线程。
                        handleRequestsWorkerSignal.Reset();
                        handleRequestsWorker = new Thread(HandleRequestLoop);
                        handleRequestsWorker.Start();
                    }
                    isSuccess = true;
                }
            }
            finally
            {
                // Logged as unexpected when a worker already existed and the call did nothing.
                bool unexpected = isCurrentWorkerRunning;
                GenericLogger<TraceLogger>.RecordInfo(
                    "Lis.StartHandleRequestsWorker:finished, isCurrentWorkerRunning is {0}, isSuccess is {1}, unexpected is {2}.",
                    isCurrentWorkerRunning,
                    isSuccess,
                    unexpected);
            }
        }

        /// <summary>
        /// Sets the exit signal and clears the field under the lock, then joins the thread outside
        /// it. The loop takes lock(this) through PeekRequest, RemoveRequest and others, so joining
        /// while holding the lock could block both threads.
        /// </summary>
        private void StopHandleRequestsWorker()
        {
            bool isCurrentWorkerRunning = false;
            bool isSuccess = false;
            Thread currentHandleRequestsWorker = null;
            try
            {
                lock (this)
                {
                    {
                        currentHandleRequestsWorker = handleRequestsWorker;
                        isCurrentWorkerRunning = (currentHandleRequestsWorker != null);
                        // 如果不存在发送线程，则直接退出。
                        if (!isCurrentWorkerRunning)
                        {
                            return;
                        }
                        // 解除等待。
                        handleRequestsWorkerSignal.Set();
                        // After the field is cleared, a following StartHandleRequestsWorker can
                        // create a new thread even before the old one has finished.
                        handleRequestsWorker = null;
                    }
                }
                // 在锁外等候线程退出。
                currentHandleRequestsWorker.Join();
            }
            finally
            {
                bool unexpected = !isCurrentWorkerRunning;
                GenericLogger<TraceLogger>.RecordInfo(
                    "Lis.StopHandleRequestsWorker:finished, isCurrentWorkerRunning is {0}, isSuccess is {1}, unexpected is {2}.",
                    isCurrentWorkerRunning,
                    isSuccess,
                    unexpected);
            }
        }

        /// <summary>
        /// Worker body. Each pass peeks the head request, routes it by exact runtime type, and
        /// removes it when the handler reports it done, when the type has no handler, or when the
        /// request no longer wants further tries. It then waits on the exit signal.
        /// </summary>
        private void HandleRequestLoop()
        {
            GenericLogger<TraceLogger>.RecordInfo("Lis.HandleRequestLoop:begin.");

            // The lookup is by exact type. A subclass of either request type finds no handler and
            // is dropped as unsupported.
            Dictionary<Type, LisRequestHandler> handlerRouteTable = CollectionAdditory.CreateDictionary<Type, LisRequestHandler>(
                typeof(LisPostResultRequest), (LisRequestHandler)HandlePostResultRequest,
                typeof(LisPostQCResultRequest), (LisRequestHandler)HandlePostQCResultRequest);

            // Incessant (0 ms) makes the loop move straight to the next request after handling
            // one. Idle (500 ms) applies when there was nothing to handle.
            const int Incessant = 0;
            const int Idle = 500;

            int sleep = 0;
            while (true)
            {
                // While a Query holds the suspension counter, or the client proxy is not
                // connected, the queue is left untouched and the loop only idles.
                bool isBackgroundTransmitSuspended = IsBackgroundTransmitSuspended();
                bool isConnected = IsConnected;
                // 挂起或者未连通时不取请求。
                LisRequestBase request = (isBackgroundTransmitSuspended || !isConnected)
                    ? null
                    : PeekRequest();

                // 没有请求时，等待Idle。
                sleep
                    = (request == null) ? Idle :
                    Incessant;

                if (request != null)
                {
                    Type requestType = request.GetType();
                    LisRequestHandler requestHandler = handlerRouteTable.ContainsKey(requestType) ?
                        handlerRouteTable[requestType] : null;
                    bool needRemove = false;
                    // Lets the request record another attempt before it is handled. TryTransmit is
                    // read back after handling, and false drops the request even if the send
                    // failed.
                    request.NotifyTryTransmit();
                    HandleRequest(requestHandler, request, out needRemove);
                    // Order matters here: subscribers get ResultFinished while the request is
                    // still in the queue, then it is removed, then the send pause runs.
                    if (needRemove ||
                        !request.TryTransmit)
                    {
                        // 完成传递时通知。
                        NotifyFinalResult(request);
                        RemoveRequest(request);
                        Interrupt();
                    }
                }

                // The wait also runs with a 0 ms timeout, so a Stop is noticed between consecutive
                // requests even when the queue is busy.
                if (handleRequestsWorkerSignal.WaitOne(sleep))
                {
                    break;
                }
            }

            // Requests still queued at exit are kept, and a later worker picks them up.
            int nonPostedResultCount = NonPostedResultCount;
            GenericLogger<TraceLogger>.RecordInfo(
                "Lis.HandleRequestLoop:end, nonPostedResultCount is {0}.",
                nonPostedResultCount);
        }

        /// <summary>
        /// Only result requests produce a final notification; QC requests return here without an
        /// event.
        /// </summary>
        private void NotifyFinalResult(LisRequestBase rawRequest)
        {
            bool isSuccess = false;
            LisPostResultRequest request = rawRequest as LisPostResultRequest;
            if (request == null)
            {
                return;
            }
            EventHandler<LisResultPostedEventArgs> postedFinalHandler = null;
            try
            {
                postedFinalHandler = ResultFinished;
                if (postedFinalHandler == null)
                {
                    return;
                }
                DelegateHelper.RaiseEvent(
                    postedFinalHandler,
                    this,
                    new LisResultPostedEventArgs(request, false));
                isSuccess = true;
            }
            finally
            {
                {
                    bool unexpected = !isSuccess;
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.NotifyFinalResult:fail or unexpected, request is {0}, postedFinalHandler is {1},  isSuccess is {2}.",
                        request,
                        postedFinalHandler,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Waits RealSendInterrupt milliseconds in slices of at most 200 ms, so a Stop ends the
        /// wait early. Example: 500 ms waits 200, 200, then 200 again because the elapsed time is
        /// checked after each slice, which gives about 600 ms in total.
        /// </summary>
        private void Interrupt()
        {
            int realSendInterrupt = RealSendInterrupt;
            if (realSendInterrupt <= 0)
            {
                return;
            }
            Stopwatch sw = new Stopwatch();
            bool interruptedExited = false;
            try
            {
                sw.Start();
                // 分片等待，以便及时响应退出。
                int slice = Math.Min(realSendInterrupt, 200);
                do
                {
                    bool isRequestSignalled = handleRequestsWorkerSignal.WaitOne(slice);
                    if (isRequestSignalled)
                    {
                        interruptedExited = true;
                        break;
                    }
                } while (sw.ElapsedMilliseconds < realSendInterrupt);
            }
            finally
            {
                sw.Stop();
                GenericLogger<TraceLogger>.RecordInfoIf(
                    interruptedExited,
                    "Lis.Interrupted:finished, sw is {0}, interruptedExited is {1}.",
                    sw.ElapsedMilliseconds,
                    interruptedExited);
            }
        }

        /// <summary>
        /// Waits up to request.Delay for either handle. Only index 1, the exit signal, reports
        /// false. A timeout or delayRequestSignal lets handling go on. With a delay of 0 the wait
        /// returns at once.
        /// </summary>
        private bool DelayRequest(LisRequestBase request)
        {
            ManualResetEvent[] signals = new ManualResetEvent[]
                {
                    delayRequestSignal,
                    handleRequestsWorkerSignal
                };
            int handleSignalIndex = WaitHandle.WaitAny(signals, request.Delay);
            bool isExiting = (handleSignalIndex == 1);
            return !isExiting;
        }

        /// <summary>
        /// Three outcomes. With no handler, needRemove is true. If the exit signal is set during
        /// the delay, the method returns with needRemove false and no back-off. Otherwise the
        /// handler runs and its needRemove doubles as the success flag for BackOff.
        /// </summary>
        private void HandleRequest(LisRequestHandler handler, LisRequestBase request, out bool needRemove)
        {
            needRemove = false;
            if (handler == null)
            {
                needRemove = true;
                GenericLogger<TraceLogger>.RecordInfo(
                    "Lis.HandleRequest:unsupported request {0}.", request);
                return;
            }
            bool isSuccess = DelayRequest(request);
            if (!isSuccess)
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "Lis.HandleRequest:abort handling when exit.");
                return;
            }
            handler(request, out needRemove);

            BackOff(request, needRemove);
        }

        /// <summary>
        /// Asks ResultPosting subscribers for the full result data. If any of the eleven parts is
        /// null, the request is dropped. Otherwise it is sent synchronously through SendResult,
        /// which blocks the worker until the proxy answers.
        /// </summary>
        private void HandlePostResultRequest(LisRequestBase rawRequest, out bool needRemove)
        {
            LisPostResultRequest request = rawRequest as LisPostResultRequest;
            needRemove = false;
            bool hasData = false;
            bool sendResultRes = false;
            bool isSuccess = false;
            EventHandler<LisResultPostingEventArgs> postingHandler = null;
            EventHandler<LisResultPostedEventArgs> postedHandler = null;
            LisResultPostingEventArgs postingEventArgs = null;
            try
            {
                postingHandler = ResultPosting;
                postedHandler = ResultPosted;
                // With no posting subscriber, needRemove stays false, so the request is kept and
                // backed off rather than dropped.
                if (postingHandler == null)
                {
                    return;
                }
                postingEventArgs = new LisResultPostingEventArgs(request);
                DelegateHelper.RaiseEvent(
                    postingHandler,
                    this,
                    postingEventArgs);
                SampleInfo sampleInfo = postingEventArgs.SampleInfo;
                ReportObservationInfo reportObservationInfo = postingEventArgs.ReportObservationInfo;
                PatientInfo patientInfo = postingEventArgs.PatientInfo;
                ReportAuditInfo reportAuditInfo = postingEventArgs.ReportAuditInfo;
                AnalyseInfo analyzeInfo = postingEventArgs.AnalyzeInfo;
                Parameters parameters = postingEventArgs.Parameters;
                AbnormalAlarm alarms = postingEventArgs.Alarms;
                GraphData graphData = postingEventArgs.GraphData;
                AnalyzerResultFormattingParam formattingParam = postingEventArgs.FormattingParam;
                WorkDay workDay = postingEventArgs.WorkDay;
                SampleExpandInfo sampleExpandInfo = postingEventArgs.SampleExpandInfo;
                hasData
                    = (sampleInfo != null)
                    && (reportObservationInfo != null)
                    && (patientInfo != null)
                    && (reportAuditInfo != null)
                    && (analyzeInfo != null)
                    && (parameters != null)
                    && (alarms != null)
                    && (graphData != null)
                    && (formattingParam != null)
                    && (workDay != null)
                    && (sampleExpandInfo != null);
                // Missing data is treated as final: the request is removed and ResultPosted
                // reports false.
                if (!hasData)
                {
                    needRemove = true;
                    return;
                }
                sendResultRes = SendResult(
                    sampleInfo,
                    reportObservationInfo,
                    patientInfo,
                    reportAuditInfo,
                    analyzeInfo,
                    parameters,
                    alarms,
                    graphData,
                    formattingParam,
                    workDay,
                    sampleExpandInfo);
                // The outcome of each attempt is appended to the request's CommRes history. Only a
                // successful send lets the request leave the queue.
                request.CommRes.Add(sendResultRes);
                needRemove = sendResultRes;
                isSuccess = sendResultRes;
            }
            finally
            {
                // ResultPosted is raised here in finally, so it also fires on the early returns
                // above with sendResultRes still false.
                DelegateHelper.RaiseEvent(
                    postedHandler,
                    this,
                    new LisResultPostedEventArgs(request, sendResultRes));
                {
                    // The log also fires when either subscriber is missing, even after a
                    // successful send.
                    bool unexpected = !isSuccess
                        || (postingHandler == null)
                        || (postedHandler == null)
                        ;
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.HandlePostResultRequest:fail or unexpected, needRemove is {0}, request is {1}, postingHandler is {2}, postedHandler is {3}, postingArgs is {4}, hasData is {5}, sendResultRes is {6}, isSuccess is {7}.",
                        needRemove,
                        request,
                        postingHandler,
                        postedHandler,
                        postingEventArgs,
                        hasData,
                        sendResultRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// QC flow: only Result is required. A missing Result drops the request; a failed send
        /// keeps it for a backed-off retry. No per-attempt history is recorded.
        /// </summary>
        private void HandlePostQCResultRequest(LisRequestBase rawRequest, out bool needRemove)
        {
            LisPostQCResultRequest request = rawRequest as LisPostQCResultRequest;
            needRemove = false;
            bool hasData = false;
            bool sendResultRes = false;
            bool isSuccess = false;
            LisQCResultPostingEventArgs postingEventArgs = null;
            EventHandler<LisQCResultPostedEventArgs> postedHandler = null;
            EventHandler<LisQCResultPostingEventArgs> postingHandler = null;
            try
            {
                postingHandler = QCResultPosting;
                postedHandler = QCResultPosted;
                postingEventArgs = new LisQCResultPostingEventArgs(request);
                // As in the result path, a missing posting subscriber leaves the request queued
                // and backed off.
                if (postingHandler == null)
                {
                    return;
                }
                DelegateHelper.RaiseEvent(
                    postingHandler,
                    this,
                    postingEventArgs);
                LisQCResult result = postingEventArgs.Result;
                hasData = (null != result);
                if (!hasData)
                {
                    needRemove = true;
                    return;
                }
                sendResultRes = SendResult(result);
                needRemove = sendResultRes;
                isSuccess = sendResultRes;
            }
            finally
            {
                DelegateHelper.RaiseEvent(
                    postedHandler,
                    this,
                    new LisQCResultPostedEventArgs(request, sendResultRes));
                {
                    bool unexpected = !isSuccess
                        || (postingHandler == null)
                        ;
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.HandlePostQCResultRequest:fail or unexpected, needRemove is {0}, request is {1}, postingHandler is {2}, postedHandler is {3}, postingArgs is {4}, hasData is {5}, sendResultRes is {6}, isSuccess is {7}.",
                        needRemove,
                        request,
                        postingHandler,
                        postedHandler,
                        postingEventArgs,
                        hasData,
                        sendResultRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Checks the new request against every queued request with IsConentEqual, under the lock,
        /// and appends it only when none matches. The handler is captured before the lock and the
        /// event is raised after it, so subscribers may call back into this instance.
        /// </summary>
        private bool AddRequest(LisRequestBase request)
        {
            EventHandler<LisRequestEventArgs> requestedHandler = Requested;
            bool isDuplicate = false;
            bool isSuccess = false;
            try
            {
                // 锁内仅做查重与添加。
                lock (this)
                {
                    bool exists
                        = requests
                        .Any(r => r.IsConentEqual(request));
                    // A duplicate counts as success. The caller gets true, but no event is raised
                    // and the existing entry keeps its own delay and history.
                    if (exists)
                    {
                        isDuplicate = true;
                        isSuccess = true;
                        return true;
                    }
                    requests.Add(request);
                }
                DelegateHelper.RaiseEvent(
                    requestedHandler,
                    this,
                    new LisRequestEventArgs(request));
                isSuccess = true;
                return true;
            }
            finally
            {
                {
                    // fail or unexpected
                    bool unexpected = !isSuccess
                        || (requestedHandler == null)
                        ;
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.AddRequest.AddRequest:fail or unexpected, requestedHandler is {0}, isDuplicate is {1}, isSuccess is {2}.",
                        requestedHandler,
                        isDuplicate,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Returns the head without removing it. The head stays in place while it is retried, so
        /// later requests wait until it leaves the queue.
        /// </summary>
        private LisRequestBase PeekRequest()
        {
            lock (this)
            {
                return (requests.Count <= 0) ? null : requests[0];
            }
        }

        /// <summary>
        /// List.Remove removes the first entry equal to the request, as judged by its Equals. The
        /// failure log fires when no such entry was left.
        /// </summary>
        private void RemoveRequest(LisRequestBase request)
        {
            bool isSuccess = false;
            bool removeRequestRes = false;
            try
            {
                lock (this)
                {
                    removeRequestRes = requests.Remove(request);
                    isSuccess = removeRequestRes;
                }
            }
            finally
            {
                {
                    bool unexpected = !isSuccess;
                    // 注意仅当不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.RemoveRequest:fail, request is {0}, removeRequestRes is {1}, isSuccess is {2}.",
                        request,
                        removeRequestRes,
                        isSuccess);
                }
            }
        }

        private bool IsBackgroundTransmitSuspended()
        {
            // Read through Interlocked so the 64-bit counter is read atomically without the lock.
            long value = Interlocked.Read(ref priorTransmitEntryCounter);
            return (value > 0);
        }

        private void SuspendBackgroundTransmit()
        {
            // Every Query increments once and decrements in its finally, so overlapping queries
            // keep the worker suspended until the last one ends.
            Interlocked.Increment(ref priorTransmitEntryCounter);
        }

        private void ResumeBackgroundTransmit()
        {
            Interlocked.Decrement(ref priorTransmitEntryCounter);
        }

        /// <summary>
        /// Maps the protocol's flow-control type to a flag. UnCertainFlowControl gives false.
        /// ConstraintFlowControl follows info.NeeAck. UnFlowControl and any other value give true.
        /// RealSendInterrupt only applies a pause when the result is false.
        /// </summary>
        private bool GetFlowControlState(CommunicationInfo info)
        {
            LisProtocol protocol = LisProtocolWords.GetsProtocolType(info.ProtocolVersion);
            LisFlowControlType flowControlType = LisProtocolHelper.JudgeFlowControlType(protocol);
            bool isEnableFlowControl = true;
            if (flowControlType == LisFlowControlType.UnFlowControl)
            {
                isEnableFlowControl = true;
            }
            else if (flowControlType == LisFlowControlType.UnCertainFlowControl)
            {
                isEnableFlowControl = false;
            }
            else if (flowControlType == LisFlowControlType.ConstraintFlowControl)
            {
                isEnableFlowControl = info.NeeAck;
            }
            else
            {
                isEnableFlowControl = true;
            }
            return isEnableFlowControl;
        }

        /// <summary>
        /// The getter returns a clone, so callers cannot change the live checkpoint whose Usage
        /// CheckSerialNoUsage updates in place.
        /// </summary>
        internal LisSerialNoUsageCheckPoint SerialNoCheckPoint
        {
            get
            {
                lock (this)
                {
                    return (LisSerialNoUsageCheckPoint)serialNoCheckPoint.Clone();
                }
            }
            // 仅用于测试前初始化。
            // 不用于更新。
            set
            {
                lock (this)
                {
                    // A clone is stored, so the caller's object stays independent of later
                    // in-place updates.
                    serialNoCheckPoint = (LisSerialNoUsageCheckPoint)value.Clone();
                }
            }
        }

        /// <summary>
        /// Plain locked access. CheckSerialNoUsage and TryResetSerialNoUsage also change this
        /// value.
        /// </summary>
        public LisSerialNoUsage SerialNoUsage
        {
            get
            {
                lock (this)
                {
                    return serialNoUsage;
                }
            }
            set
            {
                lock (this)
                {
                    serialNoUsage = value;
                }
            }
        }

        /// <summary>
        /// Raised by CheckSerialNoUsage, outside the lock, whenever the checkpoint or the overall
        /// usage changed.
        /// </summary>
        public event EventHandler<LisSerialNoUsageCheckEventArgs> SerialNoUsageCheck;

        /// <summary>
        /// Returns a new checkpoint with Unknown usage when the work day start differs from the
        /// checkpoint's, and the same instance otherwise. The caller detects a rollover by
        /// reference inequality.
        /// </summary>
        private static LisSerialNoUsageCheckPoint TrySetCheckPoint(
            LisSerialNoUsageCheckPoint currentPoint,
            WorkDay today)
        {
            DateTime todayStart = today.StartTime;
            if (currentPoint.StartTime != todayStart)
            {
                return new LisSerialNoUsageCheckPoint(
                    todayStart,
                    LisSerialNoUsage.Unknown);
            }
            return currentPoint;
        }

        /// <summary>
        /// Under the lock: rolls the checkpoint to today's work day, upgrades its usage with the
        /// response, and upgrades the overall usage. On rollover, the previous day's usage, if
        /// known, first replaces the overall usage. Example: yesterday's checkpoint usage is X and
        /// the overall usage is Unknown; the new checkpoint starts Unknown, the overall usage
        /// becomes X, then both are upgraded by the response.
        /// </summary>
        private void CheckSerialNoUsage(WorkDay today, AnalyzerResponse response)
        {
            EventHandler<LisSerialNoUsageCheckEventArgs> handler = SerialNoUsageCheck;
            LisSerialNoUsageCheckPoint oldCheckPoint = null;
            bool isCheckPointSetted = false;
            LisSerialNoUsage currentCheckPointUsage = LisSerialNoUsage.Unknown;
            bool isCheckPointUsageUpdated = false;
            LisSerialNoUsage currentUsage = LisSerialNoUsage.Unknown;
            bool isUsageChanged = false;
            bool raisingCheckEvent = false;
            try
            {
                lock (this)
                {
                    oldCheckPoint = serialNoCheckPoint;
                    serialNoCheckPoint = TrySetCheckPoint(oldCheckPoint, today);
                    isCheckPointSetted = (oldCheckPoint != serialNoCheckPoint);
                    currentCheckPointUsage = serialNoCheckPoint.Usage;
                    // When no rollover happened, this changes the Usage of the same checkpoint
                    // instance in place.
                    serialNoCheckPoint.Usage = LisSerialNoUsageHelper.Upgrade(
                        currentCheckPointUsage, response);
                    isCheckPointUsageUpdated = (currentCheckPointUsage != serialNoCheckPoint.Usage);
                    currentUsage = serialNoUsage;
                    if (isCheckPointSetted)
                    {
                        serialNoUsage = (oldCheckPoint.Usage == LisSerialNoUsage.Unknown)
                            ? serialNoUsage
                            : oldCheckPoint.Usage;
                    }
                    serialNoUsage = LisSerialNoUsageHelper.Upgrade(
                        serialNoUsage, response);
                    isUsageChanged = (currentUsage != serialNoUsage);
                }
                bool isCheckPointChanged = isCheckPointSetted || isCheckPointUsageUpdated;
                raisingCheckEvent = isCheckPointChanged || isUsageChanged;
                // The event is raised outside the lock and reports separately whether the overall
                // usage and the checkpoint changed.
                if (raisingCheckEvent)
                {
                    DelegateHelper.RaiseEvent(
                        handler, this,
                        new LisSerialNoUsageCheckEventArgs(isUsageChanged, isCheckPointChanged));
                }
            }
            finally
            {
                {
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        raisingCheckEvent,
                        "Lis.CheckSerialNo:check serial no usage, today is {0}, response is {1}, handler is {2}, oldCheckPoint is {3}, isCheckPointSetted is {4}, currentCheckPointUsage is {5}, isCheckPointUsageUpdated is {6}, currentUsage is {7}, isUsageChanged is {8}, raisingCheckEvent is {9}.",
                        today,
                        response,
                        handler,
                        oldCheckPoint,
                        isCheckPointSetted,
                        currentCheckPointUsage,
                        isCheckPointUsageUpdated,
                        currentUsage,
                        isUsageChanged,
                        raisingCheckEvent);
                }
            }
        }

        /// <summary>
        /// 非双向LIS时重置序列号使用情况。
        /// </summary>
        private void TryResetSerialNoUsage()
        {
            // Requires communicationInfo to be non-null. For a one-way LIS, both the usage and the
            // checkpoint go back to their initial values, and the old values are kept only for the
            // log.
            bool isDualLis = false;
            bool needReset = false;
            LisSerialNoUsage currentUsage = LisSerialNoUsage.Unknown;
            LisSerialNoUsageCheckPoint currentCheckPoint = null;
            try
            {
                lock (this)
                {
                    isDualLis = communicationInfo.LisIsTwoWay;
                    needReset = !isDualLis;
                    if (needReset)
                    {
                        currentUsage = serialNoUsage;
                        currentCheckPoint = serialNoCheckPoint;
                        serialNoUsage = LisSerialNoUsage.Unknown;
                        serialNoCheckPoint = new LisSerialNoUsageCheckPoint();
                    }
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needReset,
                    "Lis.TryResetSerialNoUsage:reset, isDualLis is {0}, needReset is {1}, currentUsage is {2}, currentCheckPoint is {3}.",
                    isDualLis,
                    needReset,
                    currentUsage,
                    currentCheckPoint);
            }
        }

        /// <summary>
        /// Back-off steps in ms, ascending and doubling from 1 s to 64 s after an initial 0.
        /// BackOff relies on this ascending order and takes Last() as the cap.
        /// </summary>
        private readonly int[] requestDelays = new int[]
        { 0, 1 * 1000, 2 * 1000, 4 * 1000, 8 * 1000, 16 * 1000, 32 * 1000, 64 * 1000 };
        /// <summary>
        /// Index 0 in DelayRequest's WaitAny. When signalled, the current delay ends early and the
        /// request is handled as usual.
        /// </summary>
        private ManualResetEvent delayRequestSignal = new ManualResetEvent(false);

        /// <summary>
        /// FIFO request queue guarded by lock(this). New requests are appended and only the head is
        /// processed.
        /// </summary>
        private List<LisRequestBase> requests = new List<LisRequestBase>();

        /// <summary>
        /// A handler sets needRemoveRequest to true when the request should leave the queue.
        /// HandleRequest also passes this flag to BackOff as the success flag.
        /// </summary>
        private delegate void LisRequestHandler(LisRequestBase request, out bool needRemoveRequest);
        #region 发送请求

        #region Lis请求队列

        /// <summary>
        /// 请求处理线程。
        /// </summary>
        private Thread handleRequestsWorker;

        /// <summary>
        /// 请求处理线程退出信号。
        /// </summary>
        private ManualResetEvent handleRequestsWorkerSignal = new ManualResetEvent(false);

        /// <summary>
        /// 序列号使用检查点。
        /// </summary>
        private LisSerialNoUsageCheckPoint serialNoCheckPoint = new LisSerialNoUsageCheckPoint();

        /// <summary>
        /// 序列号使用情况。
        /// </summary>
        private LisSerialNoUsage serialNoUsage;

        #endregion

        #region 传递队列

        /// <summary>
        /// 优先传递进入计数。
        /// </summary>
        private long priorTransmitEntryCounter = 0;
        #endregion

        #region 发送队列

        /// <summary>
        /// 询问发送队列。
        /// </summary>
        private LisTransmittingQueue<AnalyzerQuery> queryWatingQueue = new LisTransmittingQueue<AnalyzerQuery>();

        /// <summary>
        /// 结果发送队列。
        /// </summary>
        private LisTransmittingQueue<AnalyzerResult> resultWaitingQueue = new LisTransmittingQueue<AnalyzerResult>();

        /// <summary>
        /// 质控发送队列。
        /// </summary>
        private LisTransmittingQueue<LisQCResult> qualityWaitingQueue = new LisTransmittingQueue<LisQCResult>();
        #endregion

        /// <summary>
        /// LisOrder的队列。
        /// </summary>
        private List<Order> orders = new List<Order>();
        #endregion

        /// <summary>
        /// 等待应答的超时记录阈值（毫秒）。
        /// </summary>
        private const int DefaultLisResultWaittingTimeout = 2000;

        /// <summary>
        /// 是否已销毁。
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// LIS状态。
        /// </summary>
        private LisState state;

        /// <summary>
        /// 通讯信息。
        /// </summary>
        private CommunicationInfo communicationInfo;

        /// <summary>
        /// LIS客户端代理。
        /// </summary>
        private ILisClientProxy proxy;

        /// <summary>
        /// 结果接收代理。
        /// </summary>
        private ILisSystemProxy resultProxy;

        /// <summary>
        /// LIS客户端日志。
        /// </summary>
        private LisLoggerAdapter proxyLogger;

        /// <summary>
        /// 结果接收日志。
        /// </summary>
        private LisLoggerAdapter resultProxyLogger;

        /// <summary>
        /// 结果服务重连计数。
        /// </summary>
        private int reconnectResultLisCounter;

        /// <summary>
        /// 客户端重连计数。
        /// </summary>
        private int reconnectLisCounter;

        /// <summary>
        /// 是否被使用。
        /// </summary>
        private bool isUsing;

        /// <summary>
        /// LabXpert是否空闲。
        /// </summary>
        private bool isLabXpertIdle;

        /// <summary>
        /// Lis通讯历史数据保存目录。
        /// </summary>
        private string historyLisFileDir = string.Empty;

        /// <summary>
        /// 帮助锁定。
        /// </summary>
        internal object SyncObject
        {
            // Every lock in this class locks on this, so outside code that locks SyncObject takes
            // the same monitor.
            get
            {
                return this;
            }
        }

        /// <summary>
        /// The getter returns the live list, not a copy. Code that enumerates it while orders may
        /// arrive needs to hold SyncObject.
        /// </summary>
        internal List<Order> OrdersInternal
        {
            get
            {
                lock (this)
                {
                    return orders;
                }
            }
            set
            {
                lock (this)
                {
                    orders = value;
                }
            }
        }

        /// <summary>
        /// Writes the state directly, without the Idle/Running checks that Start and Stop apply.
        /// </summary>
        public LisState StateInternal
        {
            get
            {
                lock (this)
                {
                    return state;
                }
            }
            set
            {
                lock (this)
                {
                    state = value;
                }
            }
        }

        /// <summary>
        /// Returns and replaces the live instance. The public CommunicationInfo getter returns a
        /// clone instead.
        /// </summary>
        public CommunicationInfo CommunicationInfoInternal
        {
            get
            {
                lock (this)
                {
                    return communicationInfo;
                }
            }
            set
            {
                lock (this)
                {
                    communicationInfo = value;
                }
            }
        }

        /// <summary>
        /// LIS修整响应事件。
        /// </summary>
        public event EventHandler<LisResponseFittingEventArgs> ResponseFitting;

        /// <summary>
        /// 新增LIS订单事件。
        /// </summary>
        public event EventHandler<LisOrderEventArgs> OrderAdded;

        /// <summary>
        /// 更新LIS订单事件。
        /// </summary>
        public event EventHandler<LisOrderEventArgs> OrderUpdated;

        /// <summary>
        /// 接收到结果事件。
        /// </summary>
        public event EventHandler<AnalyzerResultEventArgs> ResultArrived;

        /// <summary>
        /// LIS被使用状态发生变化事件。
        /// </summary>
        public event EventHandler UsingStateChanged;

        /// <summary>
        /// Lis被激活事件。
        /// </summary>
        public event EventHandler LisActivated;

        /// <summary>
        /// LIS客户端代理。
        /// </summary>
        internal ILisClientProxy Proxy
        {
            // Read without the lock. The value is null while Idle and after CleanProxy.
            get { return proxy; }
        }

        /// <summary>
        /// 获取访问LIS状态。
        /// </summary>
        public LisState State
        {
            // Start only proceeds from Idle and Stop only from Running.
            get
            {
                lock (this)
                {
                    return state;
                }
            }
        }

        /// <summary>
        /// 获取是否启用主机查询。
        /// </summary>
        public bool EnableLisOrder
        {
            // Dereferences communicationInfo, so info must have been applied first; IsDualLis
            // below checks for null instead.
            get
            {
                lock (this)
                {
                    return communicationInfo.EnableLisOrder;
                }
            }
        }

        /// <summary>
        /// 获取询问是否作废数据。
        /// </summary>
        public bool QueryInvalid
        {
            get
            {
                lock (this)
                {
                    return communicationInfo.QueryInvalid;
                }
            }
        }

        /// <summary>
        /// 获取通讯信息。
        /// </summary>
        public CommunicationInfo CommunicationInfo
        {
            // A clone, so callers cannot change the configuration the running proxies were built
            // from.
            get
            {
                lock (this)
                {
                    return (CommunicationInfo)communicationInfo.Clone();
                }
            }
        }


        /// <summary>
        /// 检查LIS是否连接。
        /// </summary>
        public bool IsConnected
        {
            get
            {
                lock (this)
                {
                    // False when no proxy exists, and otherwise false unless the proxy reports
                    // Idel or Work.
                    return IsProxyConnected(proxy);
                }
            }
        }

        /// <summary>
        /// 获取结果发送通道是否连通。
        /// </summary>
        public bool IsResultChannelConnected
        {
            get
            {
                lock (this)
                {
                    // False whenever result receiving is disabled in the configuration, because no
                    // result proxy is then created.
                    return IsProxyConnected(resultProxy);
                }
            }
        }

        /// <summary>
        /// 获取或设置是否被使用。
        /// </summary>
        public bool IsUsing
        {
            get
            {
                lock (this)
                {
                    return isUsing;
                }
            }
            set
            {
                lock (this)
                {
                    isUsing = value;
                }
            }
        }

        /// <summary>
        /// 获取是否被销毁。
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                lock (this)
                {
                    return isDisposed;
                }
            }
        }

        /// <summary>
        /// 是否是双向Lis。
        /// </summary>
        public bool IsDualLis
        {
            get
            {
                lock (this)
                {
                    // A null configuration counts as one-way.
                    return (null != communicationInfo) && communicationInfo.LisIsTwoWay;
                }
            }
        }
        /// <summary>
        /// 获取是否支持CRP
        /// </summary>
        private bool IsSupportCrp
        {
            get
            {
                lock (this)
                {
                    // True when LisProtocolWords recognises the protocol version as belonging to
                    // either of the two checked families, or when WithCrp is set; false when there
                    // is no configuration.
                    return (null != communicationInfo) && (LisProtocolWords.IsLabXpertVersion(communicationInfo.ProtocolVersion) || LisProtocolWords.IsBC6000Version(communicationInfo.ProtocolVersion) || communicationInfo.WithCrp);
                }
            }
        }


        /// <summary>
        /// 处理LIS订单到达。
        /// </summary>
        /// <param name="orderTime">订单时间。</param>
        /// <param name="response">订单携带的数据。</param>
        /// <param name="today">认定当前有效日期。</param>
        /// <param name="orderFilePath">订单文件路径</param>
        /// <returns>返回是否成功。</returns>
        internal bool HandleOrderArrived(DateTime orderTime, AnalyzerResponse response, LisOrderKeepDay today, string orderFilePath)
        {
            // Both order subscribers are required, or the order is reported as not handled. A
            // non-OK response or an order time outside today's keep-day is reported as handled and
            // discarded. Otherwise an order matching the keep-day, sample ID and item type is
            // updated, or a new one with a fresh GUID is added.
            EventHandler<LisOrderEventArgs> orderAddHandler = null;
            EventHandler<LisOrderEventArgs> orderUpdatedHandler = null;
            bool isOk = false;
            bool isOrderOutOfDate = false;
            SampleInfo si = null;
            Order matched = null;
            Order newOrder = null;
            try
            {
                EventHandler<LisOrderEventArgs> notifyHandler = null;
                LisOrderEventArgs notifyArgs = null;
                lock (this)
                {
                    orderAddHandler = OrderAdded;
                    orderUpdatedHandler = OrderUpdated;
                    if (orderAddHandler == null || orderUpdatedHandler == null)
                    {
                        return false;
                    }
                    isOk = response.IsOk;
                    // Example: an order created before the keep-day range that today covers is
                    // treated as out of date and silently discarded.
                    isOrderOutOfDate = !today.Contains(orderTime);
                    if (!isOk || isOrderOutOfDate)
                    {
                        return true;
                    }
                    si = response.SampleInfo;
                    matched = orders
                        .FirstOrDefault(o => o.IsIdentified(today, si.SampleID, si.ItemType));
                    if (matched == null)
                    {
                        newOrder = new Order(
                            this,
                            Guid.NewGuid().ToString(),
                            orderTime,
                            si,
                            response.PatientInfo,
                            response.ObservationInfo,
                            response.AnalyzeInfo);
                        orders.Add(newOrder);
                        notifyArgs = new LisOrderEventArgs(newOrder);
                        notifyHandler = orderAddHandler;
                        matched = newOrder;
                    }
                    else
                    {
                        // An existing order keeps its original OrderTime; only its data is
                        // replaced.
                        matched.SampleInfo = si;
                        matched.PatientInfo = response.PatientInfo;
                        matched.ObservationInfo = response.ObservationInfo;
                        matched.AnalyzeInfo = response.AnalyzeInfo;
                        notifyArgs = new LisOrderEventArgs(matched);
                        notifyHandler = orderUpdatedHandler;
                    }
                    // The received file is moved under the matched order's OrderTime. An update
                    // therefore overwrites the file stored for the original order, while the lock
                    // is still held.
                    UpdateOrderFile(si.SampleID, matched.OrderTime, si.ItemType, orderFilePath);
                }
                // Invoked directly and outside the lock. The handler is non-null because both
                // handlers were checked above.
                notifyHandler(this, notifyArgs);
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "Lis.HandleOrderArrived:finished, orderTime is {0}, response is {1}, today is {2}, orderAddHandler is {3}, orderUpdatedHandler is {4}, isOk is {5}, isOrderOutOfDate is {6}, si is {7}, matched is {8}, newOrder is {9}.",
                    orderTime,
                    response,
                    today,
                    orderAddHandler,
                    orderUpdatedHandler,
                    isOk,
                    isOrderOutOfDate,
                    si,
                    matched,
                    newOrder);
            }
        }

        #region IDisposable 成员
        /// <summary>
        /// 释放使用的资源。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Explicit disposal already ran the teardown, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 启动 LIS 连接。
        /// </summary>
        /// <param name="lisDir">LIS数据库缓存路径</param>
        /// <param name="historyLisFileDir">Lis通讯历史数据保存目录</param>
        /// <returns>是否启动成功。</returns>
        public bool Start(string lisDir, string historyLisFileDir)
        {
            // The worker is started before the state check, so a call that returns false for a
            // non-Idle state still leaves a worker running; if one already exists, the start does
            // nothing.
            LisState currentState = default(LisState);
            ProxyInfo oldProxyInfo = null;
            bool isProxyCreated = false;
            bool isSuccess = false;
            try
            {
                StartHandleRequestsWorker();
                lock (this)
                {
                    currentState = state;
                    // Start is valid only from Idle, and Stop only from Running. Any other
                    // state makes the call return false.
                    if (currentState != LisState.Idle)
                    {
                        return false;
                    }
                    isProxyCreated = (proxy != null);
                    // The old proxies are detached under the lock, the new ones are created, and
                    // the old ones are destroyed only after the lock is released.
                    oldProxyInfo = CleanProxy();
                    Proxies createdProxies = CreateProxy(lisDir);
                    proxy = createdProxies.Proxy;
                    resultProxy = createdProxies.ResultProxy;
                    // 设置当前Lis通讯历史数据保存目录。
                    this.historyLisFileDir = historyLisFileDir;
                    // Running is set after the proxies exist. CreateProxy only logs failures, so a
                    // proxy that failed to start still leaves the state Running.
                    state = LisState.Running;

                }

                DestroyProxy(oldProxyInfo);

                EventHandler lisActivatedHandler = LisActivated;
                if (lisActivatedHandler != null)
                {
                    // Raised with null event args.
                    lisActivatedHandler(this, null);
                }
                isSuccess = true;
                return true;
            }
            finally
            {
                {
                    // fail or unexpected
                    bool unexpected = !isSuccess;
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.Start:fail, this is {0}, currentState is {1}, isProxyCreated is {2}, isSuccess is {3}.",
                        this,
                        currentState,
                        isProxyCreated,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 停止 LIS 连接。
        /// </summary>
        /// <returns>是否停止成功。</returns>
        public bool Stop()
        {
            // The worker is stopped and joined before the state check, so even a call that returns
            // false stops it. Queued requests are kept.
            LisState currentState = default(LisState);
            bool isProxyCreated = false;
            ProxyInfo oldProxyInfo = null;
            bool isSuccess = false;
            try
            {
                StopHandleRequestsWorker();
                lock (this)
                {
                    currentState = state;
                    if (currentState != LisState.Running)
                    {
                        return false;
                    }
                    isProxyCreated = (proxy != null);
                    // The state only goes back to Idle after the proxies are detached. They are
                    // destroyed outside the lock.
                    oldProxyInfo = CleanProxy();
                    state = LisState.Idle;
                }
                DestroyProxy(oldProxyInfo);
                isSuccess = true;
                return true;
            }
            finally
            {
                {
                    // fail or unexpected
                    bool unexpected = !isSuccess;
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.Stop:fail, this is {0}, currentState is {1}, isProxyCreated is {2}, isSuccess is {3}.",
                        this,
                        currentState,
                        isProxyCreated,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 检测是否直传质控的样本号。
        /// </summary>
        /// <param name="sampleID">样本ID。</param>
        /// <returns>
        /// 如果样本ID属于配置的质控编码，则返回<c>true</c>；否则，返回<c>false</c>。
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="sampleID"/> 为 <c>null</c> 或空。
        /// </exception>
        public bool IsDirectTransmitQcSample(string sampleID)
        {
            // Matches the sample ID against the configured quality codes, under the lock. Throws
            // for an empty ID as well as for null.
            if (string.IsNullOrEmpty(sampleID))
            {
                throw new ArgumentNullException("sampleID");
            }
            lock (this)
            {
                return communicationInfo.QualityCodes.Contains(sampleID);
            }
        }

        /// <summary>
        /// 应用配置信息，如果配置信息发生变化，此方法会重新启动LIS。
        /// </summary>
        /// <param name="info"></param>
        /// <param name="lisDir">LIS数据库缓存路径</param>
        /// <param name="cacheDir">Lis通讯历史数据保存目录</param>
        /// <returns>返回是否应用成功。</returns>
        public bool ApplyInfo(CommunicationInfo info, string lisDir, string cacheDir)
        {
            // A change is detected by reference: assigning the same instance after editing it does
            // not restart anything.
            try
            {
                bool isSuccess = true;
                if (communicationInfo != info)
                {
                    communicationInfo = info;

                    // 这是重启。
                    isSuccess = Stop();
                    GenericLogger<TraceLogger>.RecordInfo("LIs.ApplyInfo  Stop() = {0}", isSuccess);
                    isSuccess = Start(lisDir, cacheDir);
                    GenericLogger<TraceLogger>.RecordInfo("Lis.ApplyInfo  Start() = {0}", isSuccess);
                }
                return isSuccess;
            }
            finally
            {
                // Runs even when the configuration did not change or a restart threw, and clears
                // serial-number tracking for a one-way LIS.
                TryResetSerialNoUsage();
            }
        }

        ///<summary>
        /// 重新连接LIS。
        /// </summary>
        /// <param name="lisdir"></param>
        /// <param name="cacheDir"></param>
        /// <returns></returns>
        public bool Reconnect(string lisdir, string cacheDir)
        {
            // Only the Start result is returned. Stop returns false for an Idle instance, and
            // Start can still succeed.
            bool stopRes = false;
            bool startRes = false;
            try
            {
                stopRes = Stop();
                startRes = Start(lisdir, cacheDir);
                return startRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "Lis.Reconnect:finished, stopRes is {0}, startRes is {1}.",
                    stopRes,
                    startRes);
            }
        }

        /// <summary>
        /// 查询数据。
        /// </summary>
        /// <param name="queryContent">查询参数。</param>
        /// <param name="workDay">查询日是哪天。</param>
        /// <param name="createTime">查询时间</param>
        /// <returns>应答数据。</returns>
        public AnalyzerResponse Query(
            AnalyzerQuery queryContent,
            WorkDay workDay,
            DateTime createTime)
        {
            // Answers a sample query. It returns null with LastError Ok when no query applies. A
            // matching local order is answered without traffic. Otherwise the query is posted to
            // the proxy and the method blocks until the reply arrives. Background sending is
            // suspended for the whole call.
            if (queryContent == null)
            {
                throw new ArgumentNullException("queryContent");
            }
            Order order = null;
            AnalyzerQuery query = null;
            bool isSampleIDInvalid = false;
            bool isDualLis = false;
            bool postRes = false;
            LisWorkFinishEventArgs result = null;
            bool sampleIDMismatch = false;
            AnalyzerResponse ret = null;
            bool isSuccess = false;
            bool calAge = false;
            try
            {
                // 查询期间暂停后台发送。
                SuspendBackgroundTransmit();
                lock (this)
                {
                    isSampleIDInvalid = SampleDataHelper.IsSampleInvalid(queryContent.SampleID);
                    isDualLis = (null != communicationInfo) && (communicationInfo.LisIsTwoWay);
                    calAge = (null != communicationInfo) && (communicationInfo.CalAge);
                    // For a one-way LIS, or an invalid sample ID when invalid queries are off,
                    // null with LastError Ok means no query is needed. Failures return null with a
                    // different error.
                    if (!isDualLis || (isSampleIDInvalid && !communicationInfo.QueryInvalid))
                    {
                        ErrorService.Instance.LastError = ErrorInfo.Ok;
                        isSuccess = true;
                        return null;
                    }
                }

                // The caller's object is never changed. The query is cloned here, and
                // CheckAndFillExtraQueryInfo also clones before filling.
                queryContent = CheckAndFillExtraQueryInfo(queryContent);
                query = (AnalyzerQuery)queryContent.Clone();
                query.CreateTime = createTime;

                lock (this)
                {
                    {
                        // The keep-day is computed from the query's creation time, not the current
                        // time, when matching local orders.
                        LisOrderKeepDay lisOrderDay
                            = LisOrderKeepDayFactory.ComputeLisOrderKeepDay(createTime);
                        order = orders.FirstOrDefault(o => o.IsIdentified(
                                lisOrderDay, query.SampleID, query.ProjectType));
                    }
                    if (order != null)
                    {
                        ret = new AnalyzerResponse
                        {
                            IsOk = true,
                            AnalyzeInfo = order.AnalyzeInfo,
                            SampleInfo = order.SampleInfo,
                            PatientInfo = order.PatientInfo,
                            ObservationInfo = order.ObservationInfo
                        };
                        // A local order hit also copies the stored order file into the client
                        // proxy log.
                        RecordLisLog(query.SampleID, order.OrderTime, query.ProjectType, query);
                        ErrorService.Instance.LastError = ErrorInfo.Ok;
                        return ret;
                    }
                }
                // The query is registered in the waiting queue and handed to the proxy. It returns
                // false without posting when the proxy is missing or disconnected.
                postRes = Post<AnalyzerQuery>(queryWatingQueue, query, (p, q) => p.PostQuery(q));
                if (!postRes)
                {
                    ErrorService.Instance.LastError
                        = new ErrorInfo(ErrorCode.InvalidOperation, null);
                    return null;
                }
                // Blocks, with no timeout, until OnProxyLisWorkFinished stores the completion for
                // this query.
                result = WaitResult<AnalyzerQuery>(queryWatingQueue, query);
                if (result != null)
                {
                    ret = (LisErrorCode.Success == result.Result)
                        ? result.ResultData as AnalyzerResponse
                        : null;
                    // Recorded only for the log, before the ID is overwritten below.
                    sampleIDMismatch = (ret != null) && (ret.SampleInfo.SampleID != query.SampleID);
                    //回填离线和在线SampledID保持一致。
                    if (ret != null)
                    {
                        // The returned sample ID is forced to the queried one, so the result files
                        // under the ID the instrument used.
                        ret.SampleInfo.SampleID = query.SampleID;
                        if (calAge)
                        {
                            CorrectResponse(ret);
                        }
                    }
                }
                // Both steps also run when ret is null. FittingResponse ignores a null or non-OK
                // response.
                FittingResponse(ret);
                CheckSerialNoUsage(workDay, ret);
                isSuccess = (ret != null);
                // isSuccess only controls logging and is true for any reply. LastError is Ok only
                // when the reply itself is OK.
                bool success = (ret != null && ret.IsOk);
                ErrorService.Instance.LastError = success ? ErrorInfo.Ok :
                    new ErrorInfo(ErrorCode.TransmitFail, null);
                return ret;
            }
            finally
            {
                ResumeBackgroundTransmit();
                if (null != query)
                {
                    queryWatingQueue.Remove(query);
                }
                {
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        !isSuccess,
                        "Lis.Query:fail, queryContent is {0}, createTime is {1}, isSampleIDInvalid is {2}, isDualLis is {3}, calAge={4}, postRes is {5}, result is {6}, sampleIDMismatch is {7}, ret is {8}, order is {9}.",
                        queryContent,
                        createTime,
                        isSampleIDInvalid,
                        isDualLis,
                        calAge,
                        postRes,
                        result,
                        sampleIDMismatch,
                        ret,
                        order);
                }
            }
        }

        /// <summary>
        /// 上传结果。
        /// </summary>
        /// <param name="sampleInfo">样本信息。</param>
        /// <param name="reportObservationInfo">观察信息。</param>
        /// <param name="patientInfo">病人信息。</param>
        /// <param name="reportAuditInfo">审核信息。</param>
        /// <param name="analyzeInfo">分析信息。</param>
        /// <param name="parameters">参数集合。</param>
        /// <param name="alarms">结果报警信息。</param>
        /// <param name="graphData">图形数据。</param>
        /// <param name="formattingParam">显示格式参数。</param>
        /// <param name="workDay">工作日。</param>
        /// <param name="sampleExpandInfo">样本的其它扩展信息</param>
        /// <returns>返回是否成功。</returns>
        internal bool SendResult(
            SampleInfo sampleInfo,
            ReportObservationInfo reportObservationInfo,
            PatientInfo patientInfo,
            ReportAuditInfo reportAuditInfo,
            AnalyseInfo analyzeInfo,
            Parameters parameters,
            AbnormalAlarm alarms,
            GraphData graphData,
            AnalyzerResultFormattingParam formattingParam,
            WorkDay workDay,
            SampleExpandInfo sampleExpandInfo)
        {
            // Builds an AnalyzerResult and sends it synchronously. Every part except workDay must
            // be non-null, or the method returns false. A result whose parameters are only CRP
            // parameters returns true without sending when the LIS cannot take them.
            AnalyzerResult result = null;
            bool isSingleCrp = false;
            bool isSupportCrp = false;
            bool postRes = false;
            LisWorkFinishEventArgs workResult = null;
            bool isSuccess = false;
            try
            {
                if (sampleInfo == null ||
                    reportObservationInfo == null ||
                    patientInfo == null ||
                    reportAuditInfo == null ||
                    analyzeInfo == null ||
                    parameters == null ||
                    alarms == null ||
                    graphData == null ||
                    formattingParam == null ||
                    sampleExpandInfo==null)
                {
                    return false;
                }
                result = new AnalyzerResult(analyzeInfo, sampleInfo, patientInfo, reportAuditInfo, parameters, alarms, graphData, formattingParam, sampleExpandInfo);
                result.ObservationInfo = reportObservationInfo;
                result.WorkDay = workDay;
                lock (this)
                {
                    isSingleCrp = IsSingleCrp(parameters);
                    isSupportCrp = IsSupportCrp;
                    if (isSingleCrp && !isSupportCrp)
                    {
                        isSuccess = true;
                        // CRP单项且LIS不支持CRP时直接返回成功。
                        // 如果支持CRP，仍然需要发送到Lis。
                        GenericLogger<TraceLogger>.RecordInfo("Lis.SendResult, sample is single crp, not SupportCrp");
                        return true;
                    }
                }

                // Returns false without waiting when the proxy is missing, disconnected, or
                // rejects the post.
                postRes = Post<AnalyzerResult>(resultWaitingQueue, result, (p, r) => p.PostResult(r));
                if (!postRes)
                {
                    return false;
                }

                workResult = WaitResult<AnalyzerResult>(resultWaitingQueue, result);
                // WaitResult only returns once an entry exists, so workResult is not null here.
                isSuccess
                    = workResult.Result == LisErrorCode.Success;
                return isSuccess;
            }
            finally
            {
                // Clears the waiting-queue entry on every path, including the early returns.
                resultWaitingQueue.Remove(result);
                {
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        !isSuccess,
                        "Lis.SendResult:fail, sampleInfo is {0}, patientInfo is {1}, analyzeInfo is {2}, workDay is {3}, isSingleCrp is {4}, isSupportCrp is {5}, postRes is {6}, workResult is {7}.",
                        sampleInfo,
                        patientInfo,
                        analyzeInfo,
                        workDay,
                        isSingleCrp,
                        isSupportCrp,
                        postRes,
                        workResult);
                }
            }
        }

        /// <summary>
        /// 通讯发送质控结果。
        /// </summary>
        /// <param name="result">要发送的质控信息。</param>
        /// <returns>如果发送成功，则返回<c>true</c>；否则返回<c>false</c>。</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="result"/> 为 null。
        /// </exception>
        public bool SendResult(LisQCResult result)
        {
            // Sends a QC result synchronously. CRP-only QC results are skipped as successful when
            // unsupported. LJ results are sent as ordinary samples when LJAsSample is set. All
            // other QC results go through the QC waiting queue.
            if (null == result)
            {
                throw new ArgumentNullException("result");
            }
            bool isSingleCrp = false;
            bool isSupportCrp = false;
            bool isTransmitAsSample = false;
            bool postRes = false;
            LisWorkFinishEventArgs workResult = null;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    isSingleCrp = IsSingleCrp(result.ResultInfo.TestParameters);
                    isSupportCrp = IsSupportCrp;
                    // Read under the lock; it requires an applied configuration.
                    isTransmitAsSample = communicationInfo.LJAsSample;
                    if (isSingleCrp && !isSupportCrp)
                    {
                        isSuccess = true;
                        // CRP单项且LIS不支持CRP时直接返回成功。
                        // 如果支持CRP，仍然需要发送到Lis。
                        GenericLogger<TraceLogger>.RecordInfo("Lis.SendResult, qc is single crp, not SupportCrp");
                        return true;
                    }
                }

                // 质控正常。
                if (result.QualityInfo.QCType == QCType.LJ)
                {
                    // 按配置将LJ质控结果作为样本发送。
                    if (isTransmitAsSample)
                    {
                        // This path goes through the sample SendResult and its result waiting
                        // queue; the QC queue is not used.
                        return (isSuccess = SendLjResultAsSample(result));
                    }
                }

                postRes = Post<LisQCResult>(qualityWaitingQueue, result, (p, r) => p.PostResult(r));
                if (!postRes)
                {
                    return false;
                }
                workResult = WaitResult<LisQCResult>(qualityWaitingQueue, result);
                isSuccess
                    = workResult.Result == LisErrorCode.Success;
                return isSuccess;
            }
            finally
            {
                // Runs on every path. On the LJ-as-sample path nothing was added to this queue.
                qualityWaitingQueue.Remove(result);
                {
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        !isSuccess,
                        "Lis.SendResult:fail, result is {0}, isSingleCrp is {1}, isSupportCrp is {2}, isTransmitAsSample is {3}, postRes is {4}, workResult is {5}.",
                        result,
                        isSingleCrp,
                        isSupportCrp,
                        isTransmitAsSample,
                        postRes,
                        workResult);
                }
            }
        }

        /// <summary>
        /// 删除过期订单。
        /// </summary>
        /// <param name="today">有效订单应该满足的时间范围。</param>
        /// <returns>返回实际删除订单的数量。</returns>
        public int RemoveOutOfDateOrders(LisOrderKeepDay today)
        {
            // Removes all orders whose OrderTime lies outside the keep-day and returns how many
            // were removed; zero is also logged.
            int removeOrderCount = 0;
            try
            {
                lock (this)
                {
                    removeOrderCount = orders.RemoveAll(o => !today.Contains(o.OrderTime));
                    return removeOrderCount;
                }
            }
            finally
            {
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Lis.RemoveOutOfDateOrders:finished, today is {0}, removeOrderCount is {1}.",
                        today,
                        removeOrderCount);
                }
            }
        }
        #endregion

        public void NotifyStateChanged(bool isLabXpertIdle)
        {
            // Written without the lock, unlike most state here; the matching getter below reads it
            // the same way.
            this.isLabXpertIdle = isLabXpertIdle;
        }

        #region 辅助函数

        /// <summary>
        /// 检查查询是否需要附加填充其它信息。
        /// </summary>
        /// <param name="query">查询信息。当需要填充时，更新不会影响输入参数值。</param>
        /// <returns>解析后的查询信息。</returns>
        internal AnalyzerQuery CheckAndFillExtraQueryInfo(AnalyzerQuery query)
        {
            // Returns null as is. With order lookup disabled, it returns the same instance.
            // Otherwise it returns a clone marked as order-effective, with an order serial number
            // computed from the tube position under the configured specification.
            lock (this)
            {
                if (query == null)
                {
                    return query;
                }
                if (!communicationInfo.EnableLisOrder)
                {
                    return query;
                }
                AnalyzerQuery extraInfoNeedUpdateQuery = (AnalyzerQuery)query.Clone();
                extraInfoNeedUpdateQuery.LisOrderInfoEffective = true;
                extraInfoNeedUpdateQuery.LisOrderSerialNo = LisOrderSerialNoCalculator.Instance.CalculateLisOrderSerialNo(
                    extraInfoNeedUpdateQuery.TubePosition,
                    communicationInfo.OrderSerialNoSpecification);
                return extraInfoNeedUpdateQuery;
            }
        }

        /// <summary>
        /// 向等待队列中添加消息，并通过代理发送。
        /// </summary>
        /// <typeparam name="TMessage">发送信息的类型。</typeparam>
        /// <param name="queue">等待队列。</param>
        /// <param name="message">消息信息。</param>
        /// <param name="post">发送消息的函数。</param>
        /// <returns>成功发送消息，成功返回<c>true</c>；否则返回<c>false</c>。</returns>
        internal bool Post<TMessage>(
            LisTransmittingQueue<TMessage> queue,
            TMessage message,
            Func<ILisClientProxy, object, bool> post)
            where TMessage : class
        {
            // The whole post runs under the lock, including the proxy call. The message is queued
            // before it is handed to the proxy; if posting fails, it stays queued until the
            // caller's finally removes it.
            lock (this)
            {
                bool isProxyCreated = false;
                bool isProxyConnected = false;
                bool postRes = false;
                bool isSuccess = false;
                try
                {
                    isProxyCreated = (proxy != null);
                    isProxyConnected = IsProxyConnected(proxy);
                    if (!isProxyCreated || !isProxyConnected)
                    {
                        return false;
                    }
                    queue.Add(message);
                    postRes = post(proxy, message);
                    isSuccess = postRes;
                    return isSuccess;
                }
                finally
                {
                    {
                        bool unexpected = !isSuccess;
                        // 注意仅当有通知给请求不成功时记录。
                        GenericLogger<TraceLogger>.RecordInfoIf(
                            unexpected,
                            "Lis.Post:fail, message is {0}, post is {1}, isProxyCreated is {2}, isProxyConnected is {3}, postRes is {4}.",
                            message,
                            post,
                            isProxyCreated,
                            isProxyConnected,
                            postRes);
                    }
                }
            }
        }

        /// <summary>
        /// 等待异步消息应答。
        /// </summary>
        /// <typeparam name="TMessage">应答的消息类型。</typeparam>
        /// <param name="queue">等待队列。</param>
        /// <param name="message">要查询的消息。</param>
        /// <returns>返回应答的工作结束参数。</returns>
        internal LisWorkFinishEventArgs WaitResult<TMessage>(LisTransmittingQueue<TMessage> queue, TMessage message) where TMessage : class
        {
            // Polls the queue every 10 ms until an entry for the message appears. There is no
            // upper bound; the 2000 ms constant only decides whether the wait is logged.
            Stopwatch sw = new Stopwatch();
            LisWorkFinishEventArgs workResult = null;
            try
            {
                sw.Start();
                bool isResultFound = false;
                while (!isResultFound)
                {
                    workResult = queue[message];
                    if (workResult != null)
                    {
                        isResultFound = true;
                        break;
                    }
                    Thread.Sleep(10);
                }
                return workResult;
            }
            finally
            {
                sw.Stop();
                {
                    bool unexpected = (sw.ElapsedMilliseconds >= DefaultLisResultWaittingTimeout);
                    // 注意仅当等待超时时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.WaitResult:unexpected, message is {0}, workResult is {1}, sw.ElapsedMilliseconds is {2}.",
                        message,
                        workResult,
                        sw.ElapsedMilliseconds);
                }
            }
        }

        #endregion

        #region 辅助函数

        /// <summary>
        /// 释放托管资源。
        /// </summary>
        /// <param name="isDisposing">true表示释放托管资源，否则表示释放非托管资源。</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Stop handles a Running instance. The extra CleanProxy and DestroyProxy also release
            // proxies when Stop returned false. The wait handles are then disposed and nulled
            // under the lock, and the instance is marked as disposed.
            Stop();
            ProxyInfo oldProxyInfo = CleanProxy();
            DestroyProxy(oldProxyInfo);

            lock (this)
            {
                if (delayRequestSignal != null)
                {
                    delayRequestSignal.Dispose();
                    delayRequestSignal = null;
                }
                if (handleRequestsWorkerSignal != null)
                {
                    handleRequestsWorkerSignal.Dispose();
                    handleRequestsWorkerSignal = null;
                }
                isDisposed = true;
            }
        }

        /// <summary>
        /// 生成一个客户端LIS代理。
        /// </summary>
        /// <param name="logger">日志记录器。</param>
        /// <returns>返回一个客户端LIS代理。</returns>
        protected virtual ILisClientProxy CreateClientProxy(ILisLogger logger)
        {
            // Overridable so derived types can supply another client proxy. It is not used for the
            // file channel, which always gets a FileLisClientProxy.
            return new LisClientProxy(logger);
        }

        /// <summary>
        /// 生成结果发送服务代理。
        /// </summary>
        /// <param name="logger">日志记录器。</param>
        /// <returns>返回一个结果发送服务代理。</returns>
        protected virtual ILisSystemProxy CreateResultProxy(ILisLogger logger)
        {
            // Overridable factory for the result-receiving proxy. It is only called when result
            // receiving is enabled.
            return new LisSystemProxy(logger);
        }

        /// <summary>
        /// 异步检查并改变正处于被使用状态标识。
        /// </summary>
        /// <param name="isConnected">LIS连接情况。</param>
        /// <returns>异步工作结果。</returns>
        protected IAsyncResult BeginCheckAndChangeUsing(bool isConnected)
        {
            // Runs CheckAndChangeUsing asynchronously through delegate BeginInvoke. A non-critical
            // failure to start it is logged and yields null.
            bool isSuccess = false;
            try
            {
                Action<bool> getUseDel = CheckAndChangeUsing;
                IAsyncResult ar = getUseDel.BeginInvoke(isConnected, null, null);
                isSuccess = true;
                return ar;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                {
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        !isSuccess,
                        "Lis.BeginCheckAndChangeUsing:fail, isConnected is {0}.",
                        isConnected);
                }
            }
        }
        #endregion

        #region 辅助方法¹
        /// <summary>
        /// 客户端代理连接状态变化时处理。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件数据。</param>
        protected virtual void OnClientProxyConnectionStateChanged(object sender, LisProxyConnectionStateChangedEventArgs e)
        {
            // Marks the LIS as in use when connected. When result receiving is configured, a
            // broken client connection can also trigger a reconnect of the result proxy.
            BeginCheckAndChangeUsing(e.IsConnected);
            ServerTransmitConfig serverTransmitConfig = ConfigProvider.ReadConfig<ServerTransmitConfig>();
            bool isRecieveResult = serverTransmitConfig.TransmitInfo.ReceivingSampleResultFromLIS;
            if (isRecieveResult)
            {
                CheckAndReconnectResultProxy(e.CausedByBreakSignal, e.IsOldConnectionBreak);
            }
        }

        /// <summary>
        /// 判断LIS代理是否正常连接。
        /// </summary>
        /// <param name="proxy">LIS代理。</param>
        /// <returns>连接正常则返回<c>true</c>；否则返回<c>false</c>。</returns>
        private static bool IsProxyConnected(ILisProxy proxy)
        {
            // A missing proxy is treated as Fault. Only Idel and Work count as connected.
            LisStreamState lisState = (proxy == null) ? LisStreamState.Fault : proxy.LisState;
            return (lisState == LisStreamState.Idel || lisState == LisStreamState.Work);
        }

        /// <summary>
        /// 修整结果值。
        /// </summary>
        /// <param name="response">结果值。</param>
        private static void CorrectResponse(AnalyzerResponse response)
        {
            // Recomputes age and age type from the birthday relative to today's date. A response
            // without a birthday is left as it is.
            double? age;
            AgeType ageType;
            if (response.PatientInfo.Birthday.HasValue)
            {
                age = null;
                ageType = AgeType.Year;
                AgeOpt.CalculateAge(
                    response.PatientInfo.Birthday,
                    DateTimeHelper.Now.Date,
                    out age,
                    out ageType);
                response.PatientInfo.Age = age;
                response.PatientInfo.AgeType = ageType;
            }
        }

        /// <summary>
        /// 获取LabXpert处于空闲状态标识。
        /// </summary>
        /// <returns>处于空闲状态返回<c>true</c>；否则返回<c>false</c>。</returns>
        private bool GetLabXpertIdleState()
        {
            // Returns the flag set by NotifyStateChanged, without locking.
            return isLabXpertIdle;
        }

        /// <summary>
        /// 生成代理。
        /// </summary>
        /// <param name="lisDir">LIS数据库缓存路径</param>
        /// <returns>生成代理。</returns>
        private Proxies CreateProxy(string lisDir)
        {
            // Builds both proxies under the lock. Loggers are named with this instance's
            // Identifier. The result proxy is only created when result receiving is enabled, and
            // it listens on ResultPort. Run or StartActiveWork failures are only logged, so the
            // caller always gets proxies.
            lock (this)
            {
                CommunicationInfo info = communicationInfo;
                // 创建客户端代理并与服务端建立连接。
                proxyLogger = LisServicePlatformHelper.CreateLisLogger(
                    string.Format(CultureInfo.CurrentCulture, "Lis_{0}_", Identifier),
                    LisLoggerOptions.LisClientOptions);
                resultProxyLogger = LisServicePlatformHelper.CreateLisLogger(
                    string.Format(CultureInfo.CurrentCulture, "Lis_Result_{0}_", Identifier),
                    LisLoggerOptions.LisResultReceivingOptions);
                ServerTransmitConfig serverTransmitConfig = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                bool isReceviceResult = serverTransmitConfig.TransmitInfo.ReceivingSampleResultFromLIS;
                ILisSystemProxy newResultProxy = null;
                if (isReceviceResult)
                {
                    // 创建结果接收代理。
                    newResultProxy = CreateResultProxy(resultProxyLogger);
                    // 绑结果到达事件。
                    newResultProxy.ResultArrived += OnProxyResultArrived;
                    newResultProxy.ConnectionStateChanged += OnResultProxyConnectionStateChanged;
                    LisEnvironment environment = LisServicePlatformHelper.ConvertCommuncationInfoToLisEnvironment(communicationInfo, lisDir);
                    environment.NetPort = communicationInfo.ResultPort;
                    if (!newResultProxy.Run(environment))
                    {
                        GenericLogger<TraceLogger>.RecordInfo(
                            "Lis.CreateProxy:unexpected, Run resultProxy fail.");
                    }
                }
                // The shared-file channel always uses the file-based client; other channels use
                // the overridable factory.
                bool isSharedFileMode = (info.ChannelType == CommunicationChannel.Files);
                ILisClientProxy newProxy = isSharedFileMode
                    ? new FileLisClientProxy(proxyLogger)
                    : CreateClientProxy(proxyLogger);

                // 绑工作完成事件。
                newProxy.WorkFinished += OnProxyLisWorkFinished;
                // Each handler attached here is detached in DestroyProxy; keep both lists in step.
                newProxy.OrderArrived += OnProxyLisOrderArrived;
                newProxy.ConnectionStateChanged += OnClientProxyConnectionStateChanged;
                newProxy.Environment = LisServicePlatformHelper.ConvertCommuncationInfoToLisEnvironment(communicationInfo, lisDir);
                if (!newProxy.StartActiveWork())
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Lis.CreateProxy:unexpected, StartActiveWork Fail.");
                }
                // Reads the proxy field, which the caller has not yet replaced with newProxy.
                CheckAndChangeUsing(IsConnected);
                Proxies result = new Proxies
                {
                    Proxy = newProxy,
                    ResultProxy = newResultProxy
                };
                return result;
            }
        }

        /// <summary>
        /// 清理客户端代理与服务端代理连接。
        /// </summary>
        /// <returns>旧代理。</returns>
        private ProxyInfo CleanProxy()
        {
            // Takes the current proxies and loggers and clears the fields in one locked step, so
            // no other thread can reach the old proxies through the fields afterwards.
            lock (this)
            {
                ProxyInfo result = new ProxyInfo(proxy, proxyLogger, resultProxy, resultProxyLogger);
                proxy = null;
                proxyLogger = null;
                resultProxy = null;
                resultProxyLogger = null;
                return result;
            }
        }

        /// <summary>
        /// Disposes each old proxy and logger and detaches this instance's handlers. Null entries
        /// are skipped, so it works on a partly empty ProxyInfo or on null.
        /// </summary>
        private void DestroyProxy(ProxyInfo proxyInfo)
        {
            if (proxyInfo != null)
            {
                if (proxyInfo.Proxy != null)
                {
                    proxyInfo.Proxy.Dispose();
                    // 解绑工作完成事件。
                    proxyInfo.Proxy.WorkFinished -= OnProxyLisWorkFinished;
                    proxyInfo.Proxy.OrderArrived -= OnProxyLisOrderArrived;
                    proxyInfo.Proxy.ConnectionStateChanged -= OnClientProxyConnectionStateChanged;
                    proxyInfo.Proxy = null;
                }
                if (proxyInfo.ResultProxy != null)
                {
                    proxyInfo.ResultProxy.Dispose();
                    // 解除绑定结果到达事件。
                    proxyInfo.ResultProxy.ResultArrived -= OnProxyResultArrived;
                    proxyInfo.ResultProxy.ConnectionStateChanged -= OnResultProxyConnectionStateChanged;
                    proxyInfo.ResultProxy = null;
                }
                if (proxyInfo.ProxyLogger != null)
                {
                    proxyInfo.ProxyLogger.Dispose();
                    proxyInfo.ProxyLogger = null;
                }
                if (proxyInfo.ProxyResultLogger != null)
                {
                    proxyInfo.ProxyResultLogger.Dispose();
                    proxyInfo.ProxyResultLogger = null;
                }
            }
            GenericLogger<TraceLogger>.RecordInfo("Lis.DestroyProxy:Intend to dispose lisProxy.");
        }

        /// <summary>
        /// 执行结果到达事件。
        /// </summary>
        /// <param name="e">事件参数。</param>
        private void DoOnProxyResultArrived(ResultArrivedEventArgs e)
        {
            // Needs a ResultArrived subscriber and an AnalyzerResult payload. It raises the event
            // before logging the raw message, so a subscriber exception skips the log.
            // Non-critical exceptions are logged and swallowed.
            EventHandler<AnalyzerResultEventArgs> resultArrived = null;
            AnalyzerResult result = null;
            bool isSuccess = false;
            try
            {
                resultArrived = ResultArrived;
                result = e.Result as AnalyzerResult;
                if (resultArrived == null || result == null)
                {
                    return;
                }
                resultArrived(this, new AnalyzerResultEventArgs(result, null, string.Empty, false));
                // The raw message is cast to a list of byte arrays.
                resultProxyLogger.RecordReceivedResult((List<Byte[]>)e.RawMessage, result);
                isSuccess = true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                {
                    bool unexpected = !isSuccess;
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.DoOnProxyResultArrived:unexpected, e is {0}, handler is {1}, result is {2}, isSuccess is {3}.",
                        e,
                        resultArrived,
                        result,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 收到发送样本结果事件。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件数据。</param>
        private void OnProxyResultArrived(object sender, ResultArrivedEventArgs e)
        {
            // Hands the work to the thread pool, so the result proxy's thread is not blocked by
            // subscribers.
            ResultArrivedEventArgs tempData = e;
            Action todo = delegate
            {
                DoOnProxyResultArrived(tempData);
            };
            try
            {
                todo.BeginInvoke(null, null);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 重新连接结果服务。
        /// </summary>
        private void ReconnectResultProxy()
        {
            // An interlocked gate: only the caller that raises the counter to 1 proceeds. Every
            // caller decrements in finally. Example: A raises it to 1, B to 2 and returns, B drops
            // it to 1, then A drops it to 0.
            int incrementedCounter = 0;
            bool hasResultProxy = false;
            try
            {
                // 仅允许一个重连同时进行。
                incrementedCounter = Interlocked.Increment(ref reconnectResultLisCounter);
                if (incrementedCounter != 1)
                {
                    return;
                }
                lock (this)
                {
                    hasResultProxy = (resultProxy != null);
                    if (!hasResultProxy)
                    {
                        return;
                    }
                    // The break signal is sent under the lock, so the proxy cannot be cleaned away
                    // in between.
                    resultProxy.NotifyBreakSignal();
                }
            }
            finally
            {
                Interlocked.Decrement(ref reconnectResultLisCounter);
                GenericLogger<TraceLogger>.RecordInfo(
                    "Lis.ReconnectResultProxy:finished, counter is {0}, hasResultProxy is {1}.",
                    incrementedCounter,
                    hasResultProxy);
            }
        }

        /// <summary>
        /// 检查并重新建立结果接收服务。
        /// </summary>
        /// <param name="isCausedByBreakSignal">是否由中断信号引起。</param>
        /// <param name="isOldConnectionBreak">旧连接是否中断。</param>
        private void CheckAndReconnectResultProxy(bool isCausedByBreakSignal, bool isOldConnectionBreak)
        {
            // Ignores changes marked as caused by a break signal, and changes where the old
            // connection did not break. Otherwise it starts ReconnectResultProxy asynchronously,
            // so the event thread is not blocked.
            bool isSuccess = false;
            try
            {
                if (isCausedByBreakSignal)
                {
                    isSuccess = true;
                    return;
                }
                if (!isOldConnectionBreak)
                {
                    isSuccess = true;
                    return;
                }
                Action todo = ReconnectResultProxy;
                todo.BeginInvoke(null, null);
                isSuccess = true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                {
                    bool unexpected = !isSuccess;
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.OnClientProxyConnectionStateChanged:fail, isCausedByBreakSignal is {0}, isOldConnectionBreak is {1}",
                        isCausedByBreakSignal,
                        isOldConnectionBreak);
                }
            }
        }

        /// <summary>
        /// 重新连接服务。
        /// </summary>
        private void ReconnectProxy()
        {
            // Same single-entry gate as ReconnectResultProxy, applied to the client proxy.
            int incrementedCounter = 0;
            bool hasProxy = false;
            try
            {
                // 仅允许一个重连同时进行。
                incrementedCounter = Interlocked.Increment(ref reconnectLisCounter);
                if (incrementedCounter != 1)
                {
                    return;
                }
                lock (this)
                {
                    hasProxy = (proxy != null);
                    if (!hasProxy)
                    {
                        return;
                    }
                    proxy.NotifyBreakSignal();
                }
            }
            finally
            {
                Interlocked.Decrement(ref reconnectLisCounter);
                GenericLogger<TraceLogger>.RecordInfo(
                    "Lis.ReconnectProxy:finished, counter is {0}, hasProxy is {1}.",
                    incrementedCounter,
                    hasProxy);
            }
        }

        /// <summary>
        /// Mirror of CheckAndReconnectResultProxy: a break of the result proxy's connection makes
        /// the client proxy reconnect.
        /// </summary>
        private void OnResultProxyConnectionStateChanged(
            object sender, LisProxyConnectionStateChangedEventArgs e)
        {
            bool isSuccess = false;
            try
            {
                if (e.CausedByBreakSignal)
                {
                    isSuccess = true;
                    return;
                }
                if (!e.IsOldConnectionBreak)
                {
                    isSuccess = true;
                    return;
                }
                Action todo = ReconnectProxy;
                todo.BeginInvoke(null, null);
                isSuccess = true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                {
                    bool unexpected = !isSuccess;
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.OnResultProxyConnectionStateChanged:fail, e is {0}",
                        e);
                }
            }
        }

        /// <summary>
        /// 收到LIS订单。
        /// </summary>
        /// <param name="sender">激发者。</param>
        /// <param name="e">事件数据。</param>
        private void OnProxyLisOrderArrived(object sender, OrderArrivedEventArgs e)
        {
            // A payload that is not an AnalyzerResponse is marked handled and dropped. Otherwise
            // the response is fitted and checked for serial-number usage, then stored as an order;
            // Handled reflects whether the order handlers were present.
            AnalyzerResponse response = null;
            bool isSuccess = false;
            try
            {
                response = e.OrderValue as AnalyzerResponse;
                if (response == null)
                {
                    e.Handled = true;
                    return;
                }

                // Orders from the file channel that carry no item type default to Blood, so they
                // match blood queries.
                if (sender is FileLisClientProxy && response.SampleInfo.ItemType == ItemType.None)
                {
                    response.SampleInfo.ItemType = ItemType.Blood;
                }

                FittingResponse(response);
                // The work day comes from the sample's creation time, while the keep-day below
                // comes from the current time.
                CheckSerialNoUsage(
                     WorkDayHelper.ComputeWorkDay(response.SampleInfo.CreateTime),
                     response);
                e.Handled = HandleOrderArrived(
                    e.OrderCreateTime,
                    response,
                    LisOrderKeepDayFactory.ComputeLisOrderKeepDay(),
                    e.OrderFilePath);
                isSuccess = true;
            }
            finally
            {
                {
                    bool unexpected = !isSuccess;
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.OnProxyLisOrderArrived:unexpected .response is {0} e.Handled is{1}",
                        response,
                        e.Handled);
                }
            }
        }

        /// <summary>
        /// LIS工作完成处理。
        /// </summary>
        /// <param name="sender">激发者。</param>
        /// <param name="e">事件数据。</param>
        private void OnProxyLisWorkFinished(object sender, LisWorkFinishEventArgs e)
        {
            // Stores each completion in the waiting queue that matches its kind and payload type,
            // which releases the matching WaitResult poll. Non-query completions that are neither
            // results nor QC results are only logged.
            bool isQuery = false;
            object postValue = null;
            bool isSuccess = false;
            try
            {
                isQuery = e.IsQury;
                postValue = e.PostValue;
                if (!isQuery)
                {
                    if (postValue is AnalyzerResult)
                    {
                        resultWaitingQueue[postValue as AnalyzerResult]
                            = e;
                        isSuccess = true;
                    }
                    else if (postValue is LisQCResult)
                    {
                        qualityWaitingQueue[postValue as LisQCResult]
                            = e;
                        isSuccess = true;
                    }
                    return;
                }
                if (postValue is AnalyzerQuery)
                {
                    queryWatingQueue[postValue as AnalyzerQuery] = e;
                    isSuccess = true;
                }
            }
            finally
            {
                {
                    bool unexpected = !isSuccess;
                    // 注意仅当有通知给请求不成功时记录。
                    GenericLogger<TraceLogger>.RecordInfoIf(
                        unexpected,
                        "Lis.OnProxyLisWorkFinished:fail, sender is {0}, e is {1}, isQuery is {2}, postValue is {3}.",
                        sender,
                        e,
                        isQuery,
                        postValue);
                }
            }
        }

        /// <summary>
        /// 检查并改变使用状态。
        /// </summary>
        /// <param name="isConnected">Lis连接标识，只有连接时才改变使用状态。</param>
        private void CheckAndChangeUsing(bool isConnected)
        {
            // Only moves IsUsing from false to true, and only when connected; nothing here sets it
            // back. The event is raised outside the lock.
            bool isUsingChanged = false;
            lock (this)
            {
                if (!isConnected)
                {
                    return;
                }
                if (!IsUsing)
                {
                    IsUsing = true;
                    isUsingChanged = true;
                }
            }
            if (isUsingChanged)
            {
                GenericLogger<TraceLogger>.RecordInfo("Lis.CheckAndChangeUsing:Lis is Using.");
                DelegateHelper.RaiseEvent(UsingStateChanged, this);
            }
        }

        /// <summary>
        /// Sends an LJ QC result as a synthetic sample. Analysis data comes from the QC metadata,
        /// with whole-blood and auto defaults. Patient, audit and alarm data are empty, and the
        /// graphs are empty placeholders.
        /// </summary>
        private bool SendLjResultAsSample(LisQCResult result)
        {
            if (result == null)
            {
                return false;
            }
            QualityInfo qualityInfo = result.QualityInfo;
            QCResultInfo qcResultInfo = result.ResultInfo;
            AnalyseInfo analyzeInfo = new AnalyseInfo();
            analyzeInfo.AnalyseMode = qualityInfo.AnalyseMode;
            analyzeInfo.BloodMode = (qualityInfo.BloodMode == null) ? BloodMode.WholeBlood : qualityInfo.BloodMode.Value;
            analyzeInfo.SampleMode = (qualityInfo.SampleMode == null) ? SampleMode.Auto : qualityInfo.SampleMode.Value;
            analyzeInfo.InstrumentName = qualityInfo.InstrumentId;
            analyzeInfo.InstrumentSerialNo = qualityInfo.InstrumentSerialNo;
            analyzeInfo.Tester = qcResultInfo.Tester;
            analyzeInfo.AnalyseTime = qcResultInfo.TestTime;
            analyzeInfo.RackID = null;
            analyzeInfo.TubeID = 0;
            analyzeInfo.CountChannel = result.Channel;
            string sampleID = qualityInfo.LotNo;
            // 没有批号时，使用文件号。
            sampleID = string.IsNullOrEmpty(sampleID) ? qualityInfo.FileNo : sampleID;
            // 获取质控的LIS编号。
            string userID = result.UserIdentifier.LisID;
            string lisProtocolVersion = communicationInfo.ProtocolVersion;
            // For protocol versions at or above either named version, or in either recognised
            // family, the sample ID is the QC's LIS ID. Otherwise it is the lot or file number.
            bool isPositiveMode = LisProtocolWords.IsVersionAbove(lisProtocolVersion, "BC6800AstmV6")
                || LisProtocolWords.IsVersionAbove(lisProtocolVersion, "BC6800HL7V6")
                || LisProtocolWords.IsLabXpertVersion(lisProtocolVersion)
                || LisProtocolWords.IsBC6000Version(lisProtocolVersion);
            SampleInfo sampleInfo = new SampleInfo();
            sampleInfo.SampleID = isPositiveMode ? userID : sampleID;
            sampleInfo.RefGroup = ResManager.GetStrOrId("IDS_SAMPLE_INFO_REF_GROUP_GENERAL");

            ItemType itemType = ItemType.None;
            // Every listed channel type, body fluid included, maps to Blood; any other channel
            // type sends ItemType.None.
            switch (qualityInfo.InstrumentQCChannelType)
            {
                case InstrumentQCChannelType.BloodRoutine:
                case InstrumentQCChannelType.A1cS:
                case InstrumentQCChannelType.A1cE:
                case InstrumentQCChannelType.A1cV:
                    itemType = ItemType.Blood;
                    break;
                case InstrumentQCChannelType.BodyFluid:
                    itemType = ItemType.Blood;
                    break;
                default:
                    itemType = ItemType.None;
                    break;
            }
            sampleInfo.ItemType = itemType;
            GraphData graphData = new GraphData();
            // Empty placeholders are needed because SendResult rejects a null GraphData, and they
            // keep every graph slot non-null.
            graphData.RbcHist = new Histogram(0, 0, 0, 0, 0, null);
            graphData.PltHist = new Histogram(0, 0, 0, 0, 0, null);
            graphData.DiffScatter = new Scattergram(null, null, 0, 0, 0, 0, 0, new List<byte[]>(), false, 0);
            graphData.BasoScatter = new Scattergram(null, null, 0, 0, 0, 0, 0, new List<byte[]>(), false, 0);
            graphData.NrbcScatter = new Scattergram(null, null, 0, 0, 0, 0, 0, new List<byte[]>(), false, 0);
            graphData.RetScatter = new Scattergram(null, null, 0, 0, 0, 0, 0, new List<byte[]>(), false, 0);
            graphData.PltOScatter = new Scattergram(null, null, 0, 0, 0, 0, 0, new List<byte[]>(), false, 0);
            Parameters parameters = qcResultInfo.TestParameters;
            SampleExpandInfo sampleExtraInfo = new SampleExpandInfo();
            // Reports exactly the QC's test parameters, by name.
            sampleExtraInfo.ReportParameters = parameters.Select(p => p.Name).ToList();

            // Without a test time, the current time decides the work day.
            DateTime testTime = qcResultInfo.TestTime == null ? DateTimeHelper.Now : qcResultInfo.TestTime.Value;
            WorkDay workday = WorkDayHelper.ComputeWorkDay(testTime);

            return SendResult(sampleInfo, 
                new ReportObservationInfo(), 
                new PatientInfo(),
                new ReportAuditInfo(), 
                analyzeInfo, 
                parameters,
                new AbnormalAlarm(), 
                graphData, 
                result.FormattingParam,
                workday, 
                sampleExtraInfo);
        }

        #region 结果修整
        /// <summary>
        /// 进行结果应答数据修整。
        /// </summary>
        /// <param name="response">结果应答数据。</param>
        private void FittingResponse(AnalyzerResponse response)
        {
            // Only OK responses reach subscribers, and they may change the response in place.
            if (response == null || !response.IsOk)
            {
                return;
            }
            EventHandler<LisResponseFittingEventArgs> handler = ResponseFitting;
            if (handler == null)
            {
                return;
            }
            handler(this, new LisResponseFittingEventArgs(response));
        }

        #endregion

        /// <summary>
        /// 判断是否为CRP单项。
        /// </summary>
        /// <param name="parameters">参数集合</param>
        private static bool IsSingleCrp(Parameters parameters)
        {
            // True only when the set is non-empty and every parameter name is in CrpParameters.
            // Example: two parameters that are both listed give a count of 0 and return true; one
            // unlisted parameter returns false; an empty set returns false.
            if (null == parameters || parameters.Count <= 0)
            {
                return false;
            }
            int count = parameters.Count(p => !ParaNameWords.CrpParameters.Contains(p.Name));
            return count == 0;
        }

        private void RecordLisLog(string sampleId, DateTime orderTime, ItemType itemType, AnalyzerQuery query)
        {
            // Copies the stored order file, bracketed by Begin/End markers and timestamps, into
            // the client proxy's log for the query. A missing file is skipped, and non-critical
            // errors are logged and swallowed.
            if (string.IsNullOrEmpty(sampleId) || null == query)
            {
                return;
            }

            try
            {
                string orderPath = GetOrderFilePath(sampleId, orderTime, itemType);
                if (!string.IsNullOrEmpty(orderPath) && File.Exists(orderPath))
                {
                    proxyLogger.Begin(query);
                    proxyLogger.Append(string.Format("{0}{1} Begin Parse Data",
                        Environment.NewLine,
                        DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));

                    byte[] order = File.ReadAllBytes(orderPath);
                    proxyLogger.Append(order, 0, order.Length);

                    proxyLogger.Append(string.Format("{0} Parse Receive Data",
                        DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                    proxyLogger.End(query);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Moves the file received with an order to its history path. An existing file there is
        /// deleted first, so the newest order data replaces it. Non-critical errors are logged and
        /// swallowed.
        /// </summary>
        private void UpdateOrderFile(string sampleId, DateTime orderTime, ItemType itemType, string srcOrderPath)
        {
            if (string.IsNullOrEmpty(srcOrderPath))
            {
                return;
            }

            try
            {
                if (!File.Exists(srcOrderPath))
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                         "Lis.UpdateOrderFile: path: {0} not exist.", srcOrderPath);
                    return;
                }
                string destOrderPath = GetOrderFilePath(sampleId, orderTime, itemType);
                if (string.IsNullOrEmpty(destOrderPath))
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                         "Lis.UpdateOrderFile: no destination path for sample {0}.", sampleId);
                    return;
                }
                if (File.Exists(destOrderPath))
                {
                    FileSystemOperator.DeleteFile(destOrderPath);
                }
                if (FileSystemOperator.Move(srcOrderPath, destOrderPath))
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "UpdateOrderFile move file : {0} to {1}.",
                        srcOrderPath,
                        destOrderPath);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 获取通讯历史数据保存路径。
        /// </summary>
        /// <param name="sampleId">样本id</param>
        /// <param name="orderTime">指令登记时间</param>
        /// <param name="itemType">项目类型</param>
        /// <returns>返回通讯历史数据保存路径</returns>
        private string GetOrderFilePath(string sampleId, DateTime orderTime, ItemType itemType)
        {
            // Builds historyLisFileDir/<work day start as yyyy-MM-dd>/<orderTime as
            // yyyyMMddHHmmss>_<ItemType>_<sampleId>.dat and creates the day folder if needed. It
            // returns empty for an empty sample ID, when no history directory is set, or when the
            // name leaves the folder.
            if (string.IsNullOrEmpty(sampleId))
            {
                return string.Empty;
            }
            try
            {
                if (string.IsNullOrEmpty(historyLisFileDir))
                {
                    GenericLogger<TraceLogger>.RecordInfo("Lis.GetOrderFilePath: historyLisFileDir is empty.");
                    return string.Empty;
                }

                // 按工作日起始时间分目录
                WorkDay wd = WorkDayHelper.ComputeWorkDay(orderTime);
                string startTimeString = wd.StartTime.ToString("yyyy-MM-dd");
                string strDir = FileSystemOperator.CombinePath(historyLisFileDir, startTimeString);

                // 如果文件夹不存在，就创建
                if (!System.IO.Directory.Exists(strDir))
                {
                    FileSystemOperator.CreateDir(strDir, true);
                }

                // ‘datetime_ItemType_SampleID.dat’
                string fileName = string.Format("{0}_{1}_{2}.dat",
                    orderTime.ToString("yyyyMMddHHmmss"),
                    itemType.ToString(),
                    sampleId);

                string ret = FileSystemOperator.CombinePath(strDir, fileName);
                // A sample ID containing separators or '..' segments can resolve outside the day
                // folder; such paths return empty.
                if (!IsPathInsideDirectory(ret, strDir))
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Lis.GetOrderFilePath: invalid file name {0}.", fileName);
                    return string.Empty;
                }
                return ret;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Both paths are normalised and a single separator is appended to the folder, so a sibling
        /// like "dir2" does not pass as inside "dir". The length check rejects the folder itself.
        /// Comparison ignores case.
        /// </summary>
        private static bool IsPathInsideDirectory(string path, string directory)
        {
            string fullDir = Path.GetFullPath(directory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullDir, StringComparison.OrdinalIgnoreCase)
                && fullPath.Length > fullDir.Length;
        }

        #region 嵌套类型:ProxyInfo & Proxies
        /// <summary>
        /// 代理信息。
        /// </summary>
        private class ProxyInfo
        {
            /// <summary>
            /// Lis代理。
            /// </summary>
            private ILisClientProxy proxy;

            /// <summary>
            /// Lis日志。
            /// </summary>
            private LisLoggerAdapter proxyLogger;

            /// <summary>
            /// Lis结果代理。
            /// </summary>
            private ILisSystemProxy resultProxy;

            /// <summary>
            /// Lis结果日志。
            /// </summary>
            private LisLoggerAdapter proxyResultLogger;

            /// <summary>
            /// Lis代理。
            /// </summary>
            public ILisClientProxy Proxy
            {
                get
                {
                    return proxy;
                }
                set
                {
                    proxy = value;
                }
            }

            /// <summary>
            /// Lis结果代理。
            /// </summary>
            public ILisSystemProxy ResultProxy
            {
                get
                {
                    return resultProxy;
                }
                set
                {
                    resultProxy = value;
                }
            }

            /// <summary>
            /// Lis日志。
            /// </summary>
            public LisLoggerAdapter ProxyLogger
            {
                get
                {
                    return proxyLogger;
                }
                set
                {
                    proxyLogger = value;
                }
            }

            /// <summary>
            /// Lis结果日志。
            /// </summary>
            public LisLoggerAdapter ProxyResultLogger
            {
                get
                {
                    return proxyResultLogger;
                }
                set
                {
                    proxyResultLogger = value;
                }
            }

            /// <summary>
            /// 构造ProxyInfo实例。
            /// </summary>
            /// <param name="proxy">Lis代理。</param>
            /// <param name="proxyLogger">LIS日志。</param>
            /// <param name="resultProxy">Lis结果代理。</param>
            /// <param name="proxyResultLogger">Lis结果日志。</param>
            public ProxyInfo(
                ILisClientProxy proxy,
                LisLoggerAdapter proxyLogger,
                ILisSystemProxy resultProxy,
                LisLoggerAdapter proxyResultLogger)
            {
                // Holds the detached proxies and loggers between CleanProxy and DestroyProxy;
                // DestroyProxy nulls each slot after disposing it.
                this.proxy = proxy;
                this.proxyLogger = proxyLogger;
                this.resultProxy = resultProxy;
                this.proxyResultLogger = proxyResultLogger;
            }
        }

        /// <summary>
        /// Proxies信息。
        /// </summary>
        private class Proxies
        {
            /// <summary>
            /// LIS代理。
            /// </summary>
            private ILisClientProxy proxy;

            /// <summary>
            /// Lis结果代理。
            /// </summary>
            private ILisSystemProxy resultProxy;

            /// <summary>
            /// LIS代理。
            /// </summary>
            public ILisClientProxy Proxy
            {
                get
                {
                    return proxy;
                }
                set
                {
                    proxy = value;
                }
            }

            /// <summary>
            /// Lis结果代理。
            /// </summary>
            public ILisSystemProxy ResultProxy
            {
                get
                {
                    return resultProxy;
                }
                set
                {
                    resultProxy = value;
                }
            }

            /// <inheritdoc />
            public override string ToString()
            {
                // Used when the pair is written to logs.
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "Proxies(proxy={0}, resultProxy={1})",
                    proxy,
                    resultProxy);
            }
        }
        #endregion

    }

}
