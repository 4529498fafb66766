/*
 * Drives a connection to an analyzer host through the native proxy in HostNativeMethods and
 * exposes it as a process-wide singleton. Init starts the proxy and a dedicated event thread,
 * which pulls event requests from the proxy, dispatches them by type through lookup tables and
 * releases each one. Network-state events move the work state: a connect starts a background loop
 * that reads the host's base info until it succeeds and then marks the controller Working, and a
 * drop fails pending commands and returns to WaitHost. Caller commands record an error code and
 * message that LastErrorCode and GetErrorMssage read back. SyncObject guards the shared state, and
 * Dispose stops the thread and the loop before closing the proxy.
 */
namespace Quavito.Hematology.HostClient
{
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Res = Quavito.Hematology.Utility.ResManager;

    /// <summary>
    /// 连机控制主体对象
    /// </summary>
    public sealed class HostController : IHostController, IDisposable
    {
        /// <summary>
        /// The only instance; the constructor is private, so every caller shares these tables, this
        /// state and one proxy session through Instance.
        /// </summary>
        private static readonly HostController instance = new HostController();

        /// <summary>
        /// Raised from whichever thread switches the state: the Init caller for WaitHost, the event
        /// thread for PrepareHost, Exception and WaitHost, and the background preparation loop for
        /// Working.
        /// </summary>
        public event EventHandler<SingleEventArgs<HostWorkState>> WorkStateChanged;
        /// <summary>
        /// Raised on the event thread after netStateInfo is updated, so NetState already returns
        /// the new value inside a handler.
        /// </summary>
        public event EventHandler<SingleEventArgs<NetStateType>> NetStateChanged;
        /// <summary>
        /// Raised on the event thread when the connection drops, with error 1 and its message,
        /// before pending commands are failed and the state returns to WaitHost.
        /// </summary>
        public event EventHandler<CmdResultEventArgs> HostWorkAbort;
        /// <summary>
        /// Raised after any change to nextsampleInfo: a command, a host report of the next or last
        /// handled sample, or the reset on a drop.
        /// </summary>
        public event EventHandler NextSampleChanged;
        /// <summary>
        /// Raised once per accepted sample-number change, either by the host's command result or by
        /// the synthetic error 1 result when the connection drops first.
        /// </summary>
        public event EventHandler<CmdResultEventArgs> ChangeNextSampleNoFinished;
        public event EventHandler HostInfoChanged;

        /// <summary>
        /// Guards netStateInfo, baseinfo, nextsampleInfo, IP, isinit, evtThread and
        /// prepareHostAsyn; Monitor locks are reentrant, so SwitchWorkState can be called while it
        /// is held.
        /// </summary>
        private readonly object syncObject;     
        /// <summary>
        /// Maps the event type of a proxy request to its handler; filled once in the constructor
        /// and only read afterwards by the event thread.
        /// </summary>
        private readonly SortedDictionary<int, RequestHandle> EventHandleTable;
        /// <summary>
        /// Maps the Ctrl value of a command result to its handler; a key with a null handler is
        /// matched and logged but does nothing.
        /// </summary>
        private readonly SortedDictionary<int, CmdResultHandle> CmdResultHandleTable;
        private readonly SortedDictionary<int, EventHandler> GenaralRequestHandleTable;
        /// <summary>
        /// Handlers still waiting for a command result, called with error 1 if the connection drops
        /// first; locked on the list itself rather than SyncObject.
        /// </summary>
        private readonly List<CmdResultHandle> NetExceptionCmdResultHandles;
        /// <summary>
        /// Resource ids for error codes -1, 0 and 1 only; GetErrorMssage takes codes above 1 from
        /// errorLastMsg instead.
        /// </summary>
        private readonly SortedDictionary<int, string> ErrorCodeTable;

        private HostWorkState workState;
        private HostNativeMethods.EvtNetState netStateInfo;
        private HostNativeMethods.HostInfo baseinfo;
        private NextSampleInfo nextsampleInfo;
        private ThreadObject<int> errorIdCode;
        private ThreadObject<string> errorLastMsg;
        /// <summary>
        /// Set before the thread starts and cleared by Dispose; SwitchWorkState treats a null
        /// thread with state None as shut down.
        /// </summary>
        private Thread evtThread;
        /// <summary>
        /// True between a successful ProxyStart and the ProxyClose in Dispose; guards against a
        /// second Init and lets Dispose run its cleanup once.
        /// </summary>
        private bool isinit = false;
        /// <summary>
        /// Result of the running preparation loop, or null when none runs; Dispose and the abort
        /// path take it and wait on it so the loop cannot outlive them.
        /// </summary>
        private IAsyncResult prepareHostAsyn;


        private HostController()
        {
            this.syncObject = new object();
            errorIdCode = new ThreadObject<int>();
            errorLastMsg = new ThreadObject<string>();
            workState = HostWorkState.None;
            netStateInfo = HostNativeMethods.EvtNetState.Empty;
            baseinfo = HostNativeMethods.HostInfo.Empty;
            nextsampleInfo = new NextSampleInfo();
            this.EventHandleTable = new SortedDictionary<int, RequestHandle>();
            this.CmdResultHandleTable = new SortedDictionary<int, CmdResultHandle>();
            this.NetExceptionCmdResultHandles = new List<CmdResultHandle>();
            this.GenaralRequestHandleTable = new SortedDictionary<int, EventHandler>();
            this.ErrorCodeTable = new SortedDictionary<int, string>();

            // Every table is filled before Instance is reachable, so the event thread can read
            // them without locking.
            InitEventHandleTable();
            InitCmdResultHandleTable();
            InitGeneralRequstHandleTable();
            InitErrorCodeTable();
        }

        ~HostController()
        {
            // With disposing false Dispose returns at once, so the finalizer never touches the
            // proxy or other objects.
            Dispose(false);
        }

        public static HostController Instance
        {
            get { return HostController.instance; }
        }

        public object SyncObject
        {
            get { return syncObject; }
        }

        public HostWorkState WorkState
        {
            get { return this.workState; }
        }

        public NetStateType NetState
        {
            get
            {
                lock (this.SyncObject)
                {
                    return netStateInfo.NetState;
                }
            }
        }

        public string Identify
        {
            get 
            {
                lock (this.SyncObject)
                {
                    string sn = this.baseinfo.SerialNo;
                    // A host that has not reported a serial number yet, or after Dispose, yields
                    // the empty Guid in braces, "{00000000-0000-0000-0000-000000000000}", so
                    // callers always get a non-empty id.
                    return string.IsNullOrEmpty(sn)? Guid.Empty.ToString("B") : sn ;
                }
            }
        }

        /// <summary>
        /// 获取当前连机的IP地址
        /// </summary>
        public string IP
        {
            get;
            private set;
        }


        public HostNativeMethods.HostInfo BaseInfo
        {
            get { return this.baseinfo; }
        }

        public NextSampleInfo NextSampleInfo
        {
            get
            {
                lock (this.SyncObject)
                {
                    // A clone is returned so callers hold a snapshot that the event thread's later
                    // updates cannot change.
                    return this.nextsampleInfo.Clone();
                }
            }
        }

        public int LastErrorCode
        {
            // Falls back to ConstEmpty.Empty when errorIdCode holds no value.
            get { int errcode = ConstEmpty.Empty; return errorIdCode.TryGetObject(out errcode) ? errcode : ConstEmpty.Empty; }
            set { errorIdCode.AddObject(value); }
        }

        public bool Init(string ipaddress)
        {
            lock (this.SyncObject)
            {
                // A second Init while a session is open returns false without touching the running
                // proxy.
                if (this.isinit)
                    return false;

                // A zero result from ProxyStart means the proxy did not start; the controller
                // stays uninitialized and Init may be retried.
                if (HostNativeMethods.ProxyStart(ipaddress) == 0)
                    return false;

                this.IP = ipaddress;
                this.isinit = true;
            }

            bool ret = false;
            try
            {
                // The thread field is set before the switch to WaitHost, because SwitchWorkState
                // refuses to leave None while evtThread is null.
                this.evtThread = new Thread(EventHandleEntry);
                SwitchWorkState(HostWorkState.WaitHost);
                this.evtThread.Start();
                ret = true;
            }
            finally
            {
                // If starting the thread throws, Dispose closes the proxy started above and resets
                // isinit, so Init can be called again. The thread never started, so it is dropped
                // first and Dispose does not join it.
                if (!ret)
                {
                    this.evtThread = null;
                    Dispose();
                }
            }

            return ret;
        }

        public bool ChangeAddress(string ipaddress)
        {
            ClearLastError();
            // An empty address is rejected and logged; this is the only case that returns false
            // before the proxy is called.
            if (string.IsNullOrEmpty(ipaddress))
            {
                GenericLogger<TraceLogger>.RecordInfo("ChangeAddress: ipaddress is emptry");
                return false;
            }

            lock (this.SyncObject)
            {
                // Before Init, or when the address is unchanged, this counts as success and the
                // proxy is not called.
                if (!this.isinit || this.IP == ipaddress)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ChangeAddress: isinit = {0}, ip= {1}, new ip = {2}", this.isinit, this.IP, ipaddress);
                    return true;
                }
            }

            HostNativeMethods.AckCommon ack = HostNativeMethods.AckCommon.Empty;

            bool ret = false;
            // The proxy is called outside the lock, and IP changes only when it reports a nonzero
            // result.
            ret = HostNativeMethods.ProxyModifyAddress(ipaddress) != 0;
            if (!ret)
            {
                 // An error code of -1 maps to IDS_COMM_UNKNOWN in ErrorCodeTable.
                 ack.ErrorCode = -1;
            }
            else
            {
                lock (this.SyncObject)
                {
                    this.IP = ipaddress;
                }
            }
            HandleError(ack, ret);
            return ret;
        }

        public bool TryGetBaseInfo(out HostNativeMethods.HostInfo info)
        {
            ClearLastError();
            HostNativeMethods.CmdGeneralCtrl cmd = HostNativeMethods.CmdGeneralCtrl.Empty;
            info = HostNativeMethods.HostInfo.Empty;
            bool ret = false;
            ret = HostNativeMethods.GetHostBaseInfo(ref cmd, ref info) != 0;
            // Success needs both a nonzero call result and a reply that reports IsOk.
            ret = ret && info.IsOk;
            // On failure the code becomes -1; on success it keeps the 0 set by ClearLastError.
            LastErrorCode = ret ? LastErrorCode : -1;
            lock (this.SyncObject)
            {
                // info is copied into baseinfo whether or not the read succeeded, so BaseInfo and
                // Identify follow the latest reply.
                info.CopyTo(ref this.baseinfo);
            }
            return ret;
        }

        public bool ChangeNextSample(HostNativeMethods.CmdNextSample cmd)
        {
            ClearLastError();
            HostNativeMethods.AckCommon ack = HostNativeMethods.AckCommon.Empty;
            // Ctrl is set here, so callers need not fill it in.
            cmd.Ctrl = HostNativeMethods.CtrlName.ChangeNextSample;
            bool ret = false;
            ret = HostNativeMethods.ClientChangeSample(ref cmd, ref ack) != 0;
            ret = ret && ack.IsOk;

            // Only an accepted change updates the cached next sample and raises NextSampleChanged.
            if (ret)
                InternalChangeNextSample(cmd.SampleId, cmd.AnalyzeModel);

            HandleError(ack, ret);
            return ret;
        }

        public bool ChangeNextSample(HostNativeMethods.CmdNextSampleNo cmd, out int needtime)
        {
            ClearLastError();
            HostNativeMethods.AckCommon ack = HostNativeMethods.AckCommon.Empty;
            cmd.Ctrl = HostNativeMethods.CtrlName.ChangeNextSampleNo;
            bool ret = false;
            // The completion handler is registered before the command goes out, so a drop between
            // the send and the host's result event still reaches it with error 1;
            // AddNetExceptionHandle keeps one entry, since delegates built from the same method
            // and target compare equal.
            AddNetExceptionHandle(OnChangeNextSampleNoFinished);
            ret = HostNativeMethods.ClientChangeSampleNo(ref cmd, ref ack) != 0;
            ret = ret && ack.IsOk;

            // needtime is copied from the reply whether or not the command succeeded.
            needtime = ack.TimeLength;

            if (ret)
                InternalChangeNextSample(string.Empty, string.Empty);
            else
                RemoveNetExceptionHandle(OnChangeNextSampleNoFinished);

            HandleError(ack, ret);
            return ret;
        }



        public string GetErrorMssage(int errorCode)
        {
            string msg = string.Empty;
            // Codes above 1 carry a message from the proxy, stored by HandleError for codes of 2
            // or more, so no table entry is used.
            if (errorCode > 1)
            {
                if (errorLastMsg.TryGetObject(out msg))
                    return msg;
                return string.Empty; 
            }
            if (ErrorCodeTable.TryGetValue(errorCode, out msg))
            {
                return Res.GetStrOrId(msg);
            }
            // Codes not in the table, such as -5, fall back to the unknown-error text.
            return Res.GetStrOrId("IDS_COMM_UNKNOWN");
        }

        public void Dispose()
        {
            ClearLastError();
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region 处理代理服务器返回的命令执行结果

        private delegate void CmdResultHandle(HostNativeMethods.EvtCmdResult evt);

        private void InitCmdResultHandleTable()
        {
            CmdResultHandleTable.Clear();
            // A result with Ctrl 2 finishes a sample-number change through
            // OnChangeNextSampleNoFinished.
            CmdResultHandleTable.Add(2, OnChangeNextSampleNoFinished);
            CmdResultHandleTable.Add(3, null);
        }

        private void AddNetExceptionHandle(CmdResultHandle handler)
        {
            // A null handler is ignored, so the list holds only callable entries.
            if (handler == null) return;

            lock (this.NetExceptionCmdResultHandles)
            {
                CmdResultHandle existing = this.NetExceptionCmdResultHandles.FirstOrDefault(t => t == handler);
                if (existing == null)
                    this.NetExceptionCmdResultHandles.Add(handler);
            }
        }

        private void RemoveNetExceptionHandle(CmdResultHandle handler)
        {
            lock (this.NetExceptionCmdResultHandles)
            {
                this.NetExceptionCmdResultHandles.Remove(handler);
            }
        }

        private void OnDoNetExceptionHandle()
        {
            List<CmdResultHandle> netExceptionHandles = null;
            lock (this.NetExceptionCmdResultHandles)
            {
                // The list is copied and cleared under the lock and the handlers run outside it;
                // OnChangeNextSampleNoFinished removes itself from the list, and that removal
                // would break a foreach over the live list.
                netExceptionHandles = new List<CmdResultHandle>(this.NetExceptionCmdResultHandles);
                this.NetExceptionCmdResultHandles.Clear();
            }            

            HostNativeMethods.EvtCmdResult evt = HostNativeMethods.EvtCmdResult.Empty;
            // Error 1 is the communication error, so every pending command sees the same failure
            // the abort reports.
            evt.ErrorCode = 1;
            evt.ErrMsg = this.GetErrorMssage(evt.ErrorCode);

            foreach (CmdResultHandle h in netExceptionHandles)
            {
                if (h != null)
                {
                    h(evt);
                }
            }
        }

        #endregion

        #region 处理代接口层返回的事件请求

        private delegate void RequestHandle(HostNativeMethods.ProxyEvtRequest evt);

        private void InitEventHandleTable()
        {
            EventHandleTable.Clear();
            // Request types 1, 5, 6, 7 and 8 each have a handler; EventHandleEntry logs any other
            // type and drops it.
            EventHandleTable.Add(1, OnNetStateChanged);
            EventHandleTable.Add(5, OnCmdResultHandle);
            EventHandleTable.Add(6, OnNextSampleChanged);
            EventHandleTable.Add(7, OnGeneralRequest);
            EventHandleTable.Add(8, OnLastHandledSampleChanged);
        }

        private void OnNetStateChanged(HostNativeMethods.ProxyEvtRequest request)
        {
            // A request without data leaves the network state unchanged and raises nothing.
            if (System.IntPtr.Zero == request.DataPtr) return;

            HostNativeMethods.EvtNetState stInfo = HostNativeMethods.PtrToStruct<HostNativeMethods.EvtNetState>(request.DataPtr);
            lock (this.SyncObject)
            {
                // The state is stored before anything is raised, so the preparation loop and the
                // event's handlers see the new NetState.
                stInfo.CopyTo(ref netStateInfo);
            }

            NetStateChanged?.Invoke(this, new SingleEventArgs<NetStateType>(stInfo.NetState));     

            GenericLogger<TraceLogger>.RecordInfo("HostController.OnNetStateChanged: serial is {0}, ver is {1}, state is {2}.", stInfo.SerialNo, stInfo.Version, stInfo.NetState);

            // Connect starts preparation, Unmatched only marks the work state Exception, and any
            // other state is treated as a drop.
            if (NetStateType.Connect == stInfo.NetState)
            {
                PrepareHost(); 
            }
            else if (NetStateType.Unmatched != stInfo.NetState)
            {
                OnHandleNetAbort();
            }
            else
                SwitchWorkState(HostWorkState.Exception);
        }
   
        

        private void OnCmdResultHandle(HostNativeMethods.ProxyEvtRequest request)
        {
            HostNativeMethods.EvtCmdResult evt = HostNativeMethods.PtrToStruct<HostNativeMethods.EvtCmdResult>(request.DataPtr);

            // The result's error code is recorded before dispatch, and Ctrl values without an
            // entry are neither handled nor logged.
            LastErrorCode = evt.ErrorCode;
            CmdResultHandle handler = null;
            if (CmdResultHandleTable.TryGetValue((int)evt.Ctrl, out handler))
            {
                handler?.Invoke(evt);
                GenericLogger<TraceLogger>.RecordInfo("HostController.OnCmdResultHandle: CtrlName is {0}, ErrCode is {1}, ErrMsg is {2}.", evt.Ctrl, evt.ErrorCode, evt.ErrMsg);
            }
        }

        /// <summary>
        /// 连机中断会做的处理逻辑
        /// </summary>
        private void OnHandleNetAbort()
        {
            int errCode = 1; //通信错误
            HostWorkAbort?.Invoke(this, new CmdResultEventArgs(errCode, GetErrorMssage(errCode)));

            // NetState is no longer Connect here, so the preparation loop stops after its current
            // attempt and at most one pause; waiting keeps it from switching to Working after the
            // abort.
            WaitPrepareHostEnd();
            // Pending commands are failed before the sample info is cleared and before the state
            // returns to WaitHost.
            OnDoNetExceptionHandle();
            lock (this.SyncObject)
            {
                this.nextsampleInfo.Clear();
            }
            NextSampleChanged?.Invoke(this, EventArgs.Empty);
            SwitchWorkState(HostWorkState.WaitHost);
        }

        #endregion

        private void ClearLastError()
        {
            this.LastErrorCode = 0;
            // Both values are reset at the start of each command, so LastErrorCode and the stored
            // message describe only the latest one.
            this.errorLastMsg.AddObject(string.Empty);
        }

        private void EventHandleEntry()
        {
            // A thread config is created for this thread and destroyed in the outer finally,
            // however the loop ends.
            ConfigService.ConfigProvider.CreateThreadConfig();
            try
            {
                while (true)
                {
                    // State None, set by Dispose, ends the loop; Dispose calls ProxyWakeUpReqGet
                    // before joining this thread.
                    if (HostWorkState.None == this.workState)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("this.workState is None.");
                        break;
                    }

                    IntPtr evtRequest = HostNativeMethods.ProxyGetEvtReq();
                    if (IntPtr.Zero == evtRequest)
                    {
                        // A zero request carries nothing to release, and continuing returns to the
                        // None check at the top.
                        continue;
                    }

                    try
                    {
                        // The state is checked again after the proxy returns, so a request fetched
                        // during shutdown is released but not handled.
                        if (HostWorkState.None == this.workState)
                        {
                            break;
                        }

                        // The thread's config copy is refreshed before handling when the shared
                        // config is outdated.
                        if (ConfigService.ConfigProvider.IsOutdated)
                            ConfigService.ConfigProvider.UpdateThreadConfig();

                        HostNativeMethods.ProxyEvtRequest evt = HostNativeMethods.PtrToStruct<HostNativeMethods.ProxyEvtRequest>(evtRequest);
                        RequestHandle handle = null;
                        if (EventHandleTable.TryGetValue((int)evt.EvtType, out handle))
                        {
                            handle?.Invoke( evt);
                        }
                        else
                        {
                            GenericLogger<TraceLogger>.RecordInfo("EventHandleEntry: Not Handle, EvtType: {0}.", evt.EvtType);
                        }
                    }
                    finally
                    {
                        // Each fetched request is released here, including after a break or a
                        // handler exception.
                        HostNativeMethods.ProxyReleaseEvtReq(evtRequest);
                    }
                }
                GenericLogger<TraceLogger>.RecordInfo("EventHandleEntry is exist!");
            }
            finally 
            { 
                ConfigService.ConfigProvider.DestroyThreadConfig(); 
            }
        }

        private void Dispose(bool disposing)
        {
            // From the finalizer nothing is done, so the proxy, thread and wait handles are
            // touched only by an explicit Dispose.
            if (!disposing)
                return;

            Thread evtThread = null;
            IAsyncResult prepareHostAsyn = null;
            lock (this.SyncObject)
            {
                if (!this.isinit)
                    return;
                // The thread and the preparation result are taken under the lock and waited on
                // outside it, because the event thread and the loop take SyncObject themselves and
                // waiting while holding it would block them.
                if (this.workState != HostWorkState.None)
                {
                    this.workState = HostWorkState.None;

                    evtThread = this.evtThread;
                    prepareHostAsyn = this.prepareHostAsyn;
                    this.evtThread = null;
                    this.prepareHostAsyn = null;
                }
            }

            if (evtThread != null)
            {
                // The proxy is woken so the event thread returns from its fetch, sees None and
                // exits before the join.
                HostNativeMethods.ProxyWakeUpReqGet();
                evtThread.Join();
            }

            if (prepareHostAsyn != null)
            {
                // The preparation loop ends on its own once the state is None, and waiting lets it
                // finish before the proxy closes under it.
                prepareHostAsyn.AsyncWaitHandle.WaitOne();
            }

            lock (this.SyncObject)
            {
                // Checked again because another Dispose may have closed the proxy while this one
                // was waiting.
                if (!this.isinit)
                    return;
                HostNativeMethods.ProxyClose();
                this.isinit = false;
                this.netStateInfo = HostNativeMethods.EvtNetState.Empty;
                this.baseinfo = HostNativeMethods.HostInfo.Empty;
            }
        }

        private void SwitchWorkState(HostWorkState newWorkState)
        {
            HostWorkState oldWorkState = HostWorkState.None;
            lock (this.SyncObject)
            {
                oldWorkState = this.workState;
                // Once Dispose has set None and taken the thread, handlers still running cannot
                // leave None.
                if (oldWorkState == HostWorkState.None && this.evtThread == null)
                    return;
                this.workState = newWorkState;
            }

            // The event and the log entry appear only on a real change; setting the same state
            // again is silent.
            if (oldWorkState != newWorkState)
            {
                WorkStateChanged?.Invoke(this, new SingleEventArgs<HostWorkState>(newWorkState));
                GenericLogger<TraceLogger>.RecordInfo("HostController.SwitchWorkState, old is {0}, new is {1}", oldWorkState, newWorkState);
            }
        }

        

        /// <summary>
        /// 初始化仪器
        /// </summary>
        private void PrepareHost()
        {
            // State and loop are set up on the event thread; the loop itself runs on a separate
            // worker so event handling continues during retries.
            SwitchWorkState(HostWorkState.PrepareHost);
            HostNativeMethods.HostInfo info = HostNativeMethods.HostInfo.Empty;

            MethodHandle prepareHandle = new MethodHandle(() =>
            {
                // Each read is retried once a second while the controller is initialized,
                // preparing and connected; a drop, Unmatched or Dispose changes one of these and
                // ends the loop.
                while (this.isinit && workState == HostWorkState.PrepareHost && NetState == NetStateType.Connect)
                {
                    if (TryGetBaseInfo(out info))
                    {
                        lock (this.SyncObject)
                        {
                            // The result is cleared under the lock before the final state check,
                            // so a later WaitPrepareHostEnd does not wait on a finished loop.
                            prepareHostAsyn = null;
                            // The state is checked again under the lock, since a drop or Dispose
                            // may have come during the read; only then does it become Working.
                            if (workState == HostWorkState.PrepareHost && NetState == NetStateType.Connect)
                            {
                                SwitchWorkState(HostWorkState.Working);
                            }
                        }

                        break;
                    }
                    else
                    {
                        // The pause is skipped when the conditions have already failed, so the
                        // loop exits at once.
                        if (this.isinit && workState == HostWorkState.PrepareHost && NetState == NetStateType.Connect)
                            Thread.Sleep(1000);
                    }
                }
            });

            lock (this.SyncObject)
            {
                // The result is stored under the lock so Dispose and WaitPrepareHostEnd can take
                // it and wait.
                prepareHostAsyn = prepareHandle.BeginInvoke(null, null);
            }
        }

        private void WaitPrepareHostEnd()
        {
            IAsyncResult prepareasyn = null;
            lock (this.SyncObject)
            {
                // The field is taken and cleared under the lock, and the wait happens outside it
                // because the loop needs SyncObject to finish.
                prepareasyn = this.prepareHostAsyn;
                this.prepareHostAsyn = null;
            }

            if (prepareasyn != null)
                prepareasyn.AsyncWaitHandle.WaitOne();
        }

        private void InternalChangeNextSample(string sampleNo,string analyzeModel)
        {
            lock (this.SyncObject)
            {
                // Both fields are replaced together under the lock, so a clone from NextSampleInfo
                // never mixes the old and new sample.
                nextsampleInfo.SampleNo = sampleNo;
                nextsampleInfo.AnalyzeModel = analyzeModel;
            }
            NextSampleChanged?.Invoke(this, EventArgs.Empty);
        }

        #region 内部的事件处理

        /// <summary>
        /// 主机侧的通用请求
        /// </summary>
        /// <param name="request"></param>
        private void OnGeneralRequest(HostNativeMethods.ProxyEvtRequest request)
        {
            HostNativeMethods.EvtGeneralHostRequest evt = HostNativeMethods.EvtGeneralHostRequest.Empty;
            evt = HostNativeMethods.PtrToStruct<HostNativeMethods.EvtGeneralHostRequest>(request.DataPtr);
            EventHandler eventPrc = null;
            // Event ids without an entry are only logged; id 1 leads to OnHostInfoChanged.
            if (GenaralRequestHandleTable.TryGetValue(evt.EventId, out eventPrc))
            {
                eventPrc?.Invoke(this, EventArgs.Empty);
            }
            GenericLogger<TraceLogger>.RecordInfo("HostController.OnGeneralRequest: EventId {0}.", evt.EventId);
        }
   
        private void OnChangeNextSampleNoFinished(HostNativeMethods.EvtCmdResult evt)
        {
            // The handler removes itself, since the result has arrived and a later drop must not
            // raise the finished event a second time.
            RemoveNetExceptionHandle(OnChangeNextSampleNoFinished);
            ChangeNextSampleNoFinished?.Invoke(this, new CmdResultEventArgs(evt.ErrorCode, evt.ErrMsg));
            GenericLogger<TraceLogger>.RecordInfo("HostController.OnChangeNextSampleNoFinished:{0}", evt);
        }

        /// <summary>
        /// 主机侧下一样本改变
        /// </summary>
        /// <param name="request"></param>
        private void OnNextSampleChanged(HostNativeMethods.ProxyEvtRequest request)
        {
            HostNativeMethods.EvtNextSample evt = HostNativeMethods.PtrToStruct<HostNativeMethods.EvtNextSample>(request.DataPtr);
            this.InternalChangeNextSample(evt.SampleId, evt.AnalyzeModel);
            GenericLogger<TraceLogger>.RecordInfo("HostController.OnNextSampleChanged:{0}", evt);
        }

        private void OnHostInfoChanged(object sender, EventArgs e)
        {
            HostNativeMethods.HostInfo info = HostNativeMethods.HostInfo.Empty;
            // Runs on the event thread and rereads the base info; HostInfoChanged is raised only
            // when the read succeeds, and a failure leaves LastErrorCode at -1.
            if (TryGetBaseInfo(out info))
                HostInfoChanged?.Invoke(this, EventArgs.Empty);
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("HostController.OnHostInfoChanged: TryGetBaseInfo is failed");
            }
        }

        /// <summary>
        /// 已检样本发生变化
        /// </summary>
        /// <param name="request"></param>
        private void OnLastHandledSampleChanged(HostNativeMethods.ProxyEvtRequest request)
        {
            HostNativeMethods.EvtHandledSample evt = HostNativeMethods.PtrToStruct<HostNativeMethods.EvtHandledSample>(request.DataPtr);
            lock (this.SyncObject)
            {
                // Only the last handled sample changes; the next-sample fields stay as they were.
                nextsampleInfo.LastHandledSample = evt.SampleId;
            }
            NextSampleChanged?.Invoke(this, EventArgs.Empty);
            GenericLogger<TraceLogger>.RecordInfo("HostController.OnLastHandledSampleChanged:{0}", evt);
        }

        private void HandleError(HostNativeMethods.AckCommon ack,bool ret)
        {
            // Nothing is recorded for a reply that reports IsOk, so the 0 from ClearLastError
            // stays.
            if (!ack.IsOk)
            {
                GenericLogger<TraceLogger>.RecordInfo("Handle Error : {0}", ack);
                this.LastErrorCode = ack.ErrorCode;
                // Only codes of 2 or more store the reply's message, matching GetErrorMssage,
                // which reads the stored message for codes above 1; lower codes use
                // ErrorCodeTable.
                if (ack.ErrorCode >= 2)
                {
                    errorLastMsg.AddObject(ack.ErrMsg);
                }
            }
        }

        private void InitGeneralRequstHandleTable()
        {
            GenaralRequestHandleTable.Clear();
            GenaralRequestHandleTable.Add(1, OnHostInfoChanged);
        }

        private void InitErrorCodeTable()
        {
            ErrorCodeTable.Clear();
            ErrorCodeTable.Add(-1, "IDS_COMM_UNKNOWN");
            ErrorCodeTable.Add(0, "");
            ErrorCodeTable.Add(1, "IDS_ERR_COMPUTER_COMMUNICATION_ERROR");
        }

        #endregion
    }

	/// <summary>
	/// None is set at construction and by Dispose and makes the event thread exit; Init moves to
	/// WaitHost, a connect to PrepareHost, a successful base-info read to Working, Unmatched to
	/// Exception, and a drop back to WaitHost.
	/// </summary>
	public enum HostWorkState
    {
        /// <summary>
        /// 未知状态
        /// </summary>
        None,
        
        /// <summary>
        /// 等待连接仪器
        /// </summary>
        WaitHost,
       
        /// <summary>
        /// 准备连接仪器
        /// </summary>
        PrepareHost,

        /// <summary>
        /// 已连接仪器
        /// </summary>
        Working,

        /// <summary>
        /// 连接仪器异常
        /// </summary>
        Exception,    
    }

    
}
