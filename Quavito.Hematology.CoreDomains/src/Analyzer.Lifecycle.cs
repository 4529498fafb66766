/*
 * Manages the lifecycle of one analyzer: starting and stopping its communication channels, editing
 * its configuration, and running tube housekeeping, with the analyzer instance itself as the
 * monitor lock for all shared state. Start, allowed only from Idle, opens one control channel and
 * one data channel per distinct IVD IP:port and subscribes the handlers defined here; Stop,
 * allowed only from Running, unsubscribes them and closes the channels. The channel handlers
 * validate serial numbers, track protocol versions, forward network-state and capability events,
 * and route start-counting events to tube dispatch. The tube operations resolve stale tubes under
 * the lock and send the resulting notifications after releasing it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    internal partial class Analyzer : EntityObjectRoot<string>, IAnalyzer, IDisposable
    {
        #region 内部方法

        /// <summary>
        /// Dispatches IVD direct-order tubes first, then regular tubes. Exceptions are not caught
        /// here, so they reach the raising channel; the finally block logs only in that case,
        /// because isSuccess is set only after both dispatches return.
        /// </summary>
        internal void OnStartCounting(object sender, DataCenterHandleStartCountingEventArgs e)
        {
            bool isSuccess = false;

            try
            {
                DataTransNativeMethods.EvtCommonStartcounting evt = e.Evt;

                DispatchIvdDirectOrderTubeWhenStartCounting(evt);

                DispatchTubeWhenStartCounting(evt);

                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "Analyzer.OnStartCounting:fail, sender is {0}, e is {1}.", sender, e);
            }
        }
        
        /// <summary>
        /// 只限适配层截存使用。
        /// </summary>
        internal IControlChannel GetControlDeviceHandle()
        {
            // Returns a snapshot of the control channel taken under the lock. Stop can null the
            // field right afterwards, so a caller may hold a channel that is already being closed.
            bool isLockTaken = false;
            IControlChannel retValue;
            try
            {
                Monitor.Enter(this, ref isLockTaken);
                retValue = this.controlDeviceHandle;
            }
            finally
            {
                if (isLockTaken)
                {
                    Monitor.Exit(this);
                }
            }
            return retValue;
        }

        /// <summary>
        /// 只限适配层截存使用。
        /// </summary>
        internal IDataChannel GetDataChannel(IIVD ivd)
        {
            // Looks up the data channel by the same IP:port key that Start used. A null IVD yields
            // an empty key, and a missing key returns null instead of throwing.
            string key;
            bool isLockTaken = false;
            IDataChannel retValue;
            try
            {
                Monitor.Enter(this, ref isLockTaken);
                key = GetHandleKey(ivd);
                retValue = ivdsHandleDic != null && ivdsHandleDic.ContainsKey(key) ? ivdsHandleDic[key] : null;
            }
            finally
            {
                if (isLockTaken)
                {
                    Monitor.Exit(this);
                }
            }

            return retValue;
        }
        #endregion

        #region 公共方法
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "Analyzer(Identifier={0})", Identifier);
        }

        #region 启动、停止

        /// <summary>
        /// Standard dispose pattern: the disposing overload does the cleanup, and finalization is
        /// then suppressed because nothing is left for the finalizer to do.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns false without side effects unless the state is Idle. Every channel is created,
        /// subscribed and opened while the lock is held, so other locked members wait until all
        /// Open calls return. A failed Open is only logged and does not stop the start: the
        /// analyzer still becomes Running and returns true. Non-critical exceptions are logged and
        /// turned into false, critical ones are rethrown.
        /// </summary>
        public bool Start(string dataDirPath)
        {
            AnalyzerState oriState = AnalyzerState.None;
            List<string> startFailList = new List<string>();
            try
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(this, ref isLockTaken);
                    oriState = this.state;
                    if (this.state != AnalyzerState.Idle)
                    {
                        return false;
                    }

                    // CreateControlChannel fills ip through its out parameter. A null channel
                    // means no control device is used, and the analyzer starts with data channels
                    // only.
                    string ip = string.Empty;
                    IControlChannel channelHandle = CreateControlChannel(out ip);
                    if (channelHandle != null)
                    {
                        this.controlDeviceHandle = channelHandle;
                        this.controlDeviceHandle.AutoAuthorize += OnControlDeviceAutoAuthorize;
                        this.controlDeviceHandle.QueryCarrierOrders += OnQueryCarrierOrders;
                        this.controlDeviceHandle.QueryCarrierDispatchingInfo += OnControlDeviceQueryCarrierDispatchingInfo;
                        this.controlDeviceHandle.CarrierUnmounted += OnControlDeviceCarrierUnmounted;
                        this.controlDeviceHandle.SynRackCache += OnControlDeviceHandleSynRackCache;
                        this.controlDeviceHandle.NetStateChanged += OnControlDeviceNetStateChanged;

                        // A failed control Open is only logged. The channel stays assigned and
                        // subscribed, so Stop still detaches and closes it.
                        bool isControlConnected = this.controlDeviceHandle.Open(ip);
                        if (!isControlConnected)
                        {
                            GenericLogger<TraceLogger>.RecordInfo(string.Format("ReexamChannelHandle.Open failed, IP is {0}", ip));
                        }
                    }

                    // The serial set is rebuilt from every IVD, including ones whose IP:port
                    // repeats an earlier IVD. OnConfirmIvdSerialno checks incoming serials against
                    // this set.
                    ivdSerialnos.Clear();
                    foreach (IVD ivd in ivds)
                    {
                        ivdSerialnos.Add(ivd.SerialNo);
                    }

                    ivdsHandleDic.Clear();
                    foreach (IVD ivd in ivds)
                    {
                        // Channels are keyed by IP:port. When two IVDs share an endpoint, only the
                        // first gets a channel, and the second IVD's serial, directories and
                        // protocol are never applied to it.
                        string handleKey = GetHandleKey(ivd);
                        if (!ivdsHandleDic.ContainsKey(handleKey))
                        {
                            IDataChannel dataHandle = CreateDataChannel(ivd);
                            ivdsHandleDic.Add(handleKey, dataHandle);

                            // QueryWorkSheet and QueryWorkSheetMulti both route to the same
                            // OnQueryWorkSheet handler.
                            dataHandle.QueryWorkSheet += OnQueryWorkSheet;
                            dataHandle.QueryWorkSheetMulti += OnQueryWorkSheet;
                            dataHandle.WorkSheetStateChange += OnTubeOrderStateChanged;
                            dataHandle.BloodCtrArrived += OnBloodCtrArrived;
                            dataHandle.ErrorCtrArrived += OnErrorCtrArrived;
                            dataHandle.QCSingleSetArrivedUnsafe += OnQCSingleSetArrivedUnsafe;
                            dataHandle.BloodQcrArrived += OnBloodQcrArrived;
                            dataHandle.CrpQcrArrivedUnsafe += OnCrpQcrArrivedUnsafe;
                            dataHandle.BloodCRPArrivedUnsafe += OnCRPArrivedUnsafe;
                            dataHandle.ErrorBloodCRPArrivedUnsafe += OnErrorCRPArrivedUnsafe;
                            dataHandle.SmearResultArrived += OnSmearResultArrived;
                            dataHandle.ErrorSmearResultArrived += OnErrorSmearResultArrived;

                            dataHandle.QueryParamResult += OnQueryParamArrivedUnsafe;
                            dataHandle.StartCounting += OnStartCounting;
                            dataHandle.NetStateChanged += OnNetStateChanged;
                            dataHandle.ConfirmIvdSerialno += OnConfirmIvdSerialno;
                            dataHandle.A1cIvdCapabilityArrived += OnA1cIvdCapabilityArrived;

                            dataHandle.AnalyzerThirdPartyScanningQueryWorkSheet += OnAnalyzerThirdPartyScanningQueryWorkSheet;

                            string ivdReceiveDir = ivd.ReceiveDir;
                            string ivdSendDir = ivd.SendDir;
                            // Replaces the two locals initialized above. For a hema-channel IVD
                            // both directories become paths under the hema data directory; for
                            // other channels they are kept as configured.
                            GetIvdFullDirectory(ivd, out ivdReceiveDir, out ivdSendDir);
                            dataHandle.SetInstrumentSerlNo(ivd.SerialNo);
                            if (!dataHandle.Open(ivd.IP, ivd.Port, ivdReceiveDir, ivdSendDir, dataDirPath, ivd.InstrumentType, ivd.ProtocolType))
                            {
                                startFailList.Add(ivd.IP);
                            }
                        }
                    }

                    // Running is set only after every channel has been attempted, so an exception
                    // thrown earlier leaves the original state in place.
                    state = AnalyzerState.Running;

                    DelegateHelper.RaiseEvent(autoOpted, this, new AnalyzerAutoOptEventArgs(this, OptAct.Start));

                    return true;
                }
                finally
                {
                    if (isLockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
            finally
            {
                // Runs after the inner finally has released the lock, so the logging never blocks
                // other callers. Two failed IPs produce "Analyzer.Start:startFailList: A, B,".
                if (startFailList.Count > 0)
                {
                    string failipList = "Analyzer.Start:startFailList:";
                    foreach (string ip in startFailList)
                    {
                        failipList += " " + ip + ",";
                    }

                    GenericLogger<TraceLogger>.RecordInfo(failipList);
                }
            }
        }

        /// <summary>
        /// Returns the IVD's directories unchanged unless its channel is the hema channel, in which
        /// case both are combined with the data path from the activation service. If that lookup or
        /// Path.Combine throws a non-critical exception, the out values keep the unprefixed
        /// directories.
        /// </summary>
        private void GetIvdFullDirectory(IIVD ivd, out string receiveDir, out string sendDir)
        {
            if (ivd == null)
            {
                receiveDir = string.Empty;
                sendDir = string.Empty;
                return;
            }

            receiveDir = ivd.ReceiveDir;
            sendDir = ivd.SendDir;

            try
            {
                if (ivd.Channel == AnalyzerChannelType.HemaChannel)
                {
                    string pathPrefix = AnalyzerActivateService.Instance.GetHemaAnalyzerDataDirPath();
                    receiveDir = Path.Combine(pathPrefix, receiveDir);
                    sendDir = Path.Combine(pathPrefix, sendDir);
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
        /// Builds the channel dictionary key: an IVD with IP "A" and port 5000 gives "A:5000". A
        /// null IVD gives an empty string, which no real IVD produces.
        /// </summary>
        private string GetHandleKey(IIVD ivd)
        {
            if (ivd == null)
            {
                return string.Empty;
            }

            return ivd.IP + ":" + ivd.Port.ToString();
        }

        /// <summary>
        /// Sets e.SerialnoValid, which the raising channel reads after the handler returns. A
        /// serial is accepted when it is in the collection built by Start, or when it is null or
        /// empty and the sending channel acknowledges with an inner ID. Example: with
        /// AckWithInnerID true an empty serial passes; with AckWithInnerID false it passes only if
        /// the collection holds it. Any non-critical exception marks the serial as invalid.
        /// </summary>
        private void OnConfirmIvdSerialno(object sender, DataCenterHandleConfirmIvdSerialnoEventArgs e)
        {
            try
            {
                IDataChannel tempIvdHandler = sender as IDataChannel;
                bool isAckWithInnerId = tempIvdHandler != null && tempIvdHandler.AckWithInnerID;
                if (ivdSerialnos == null)
                {
                    e.SerialnoValid = false;
                    GenericLogger<TraceLogger>.RecordInfo("&&&& ConfirmIvdSerialno, ivdSerialnos is null");
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("&&&& ConfirmIvdSerialno, ackWithInnerID is {0}, Serialno is {1}, ivdSerialnos.Contains(e.Serialno) is {2}",
                        isAckWithInnerId, e.Serialno, ivdSerialnos.Contains(e.Serialno));
                    e.SerialnoValid = (isAckWithInnerId && string.IsNullOrEmpty(e.Serialno)) || ivdSerialnos.Contains(e.Serialno);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo("&&&& ConfirmIvdSerialno error: e = {0}", e);

                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                e.SerialnoValid = false;
            }
        }

        private void OnNetStateChanged(object sender, NetStateEventArgs e)
        {
            GenericLogger<TraceLogger>.RecordInfo("OnNetStateChanged, NetState is {0},{1},{2}",
                e.NetState.NetState,e.NetState.Version,e.NetState);
            // On disconnect, time is synchronized on the reporting channel and an empty
            // auto-authorize is replayed. The first IVD's version-mismatch record is then reset
            // before listeners on SyncInstrumentStatus are told. IVDs[0] throws if the analyzer has no IVDs.
            if(e.NetState.NetState == CommportGenericNativeDefine.NetState.NET_DISCONNECT)//断连
            {
                IDataChannel tempHandler = sender as IDataChannel;
                if (tempHandler != null)
                {
                    tempHandler.SynchronizeTime();
                }
                this.OnControlDeviceAutoAuthorize(this, new AutoAuthorizeEventArgs(AutoExamChannelNativeMethods.EvtAutoAuthorized.Empty));

                ProtocolVersionDismatchRecord.Instance.UpdateAnalyzerState(this.IVDs[0].SerialNo, "", true);

                DelegateHelper.RaiseEvent(SyncInstrumentStatus, this);
                return;
            }
            // On connect, the analyzer's protocol version is read from the text after the first
            // underscore in Hostversion. If there is no underscore the version stays at 1. If the
            // parsed version is above the highest supported one, for example 3 against 2, the
            // first IVD is recorded as mismatched. A version that is not newer does not clear an
            // earlier record here; only a disconnect resets it.
            if(e.NetState.NetState == CommportGenericNativeDefine.NetState.NET_CONNECT)//连接
            {
                int analyzerVersionInt = 1;
                int maxSurpportVersion = ProtocolVersionManageVetXpert.Instance.GetMaxSurpportVersion();
                string[] versionInfoArry = e.NetState.Version.Split('_');
                string[] hostVersionArry = e.NetState.Baseinfo.Hostversion.Split('_');
                if (hostVersionArry.Length > 1)
                {
                    analyzerVersionInt = ProtocolVersionManageVetXpert.GetVersionIntSafe(hostVersionArry[1]);
                }
                if (maxSurpportVersion < analyzerVersionInt)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Analyzer {0}'s version {1} is higher than version {2} ", IVDs[0].Name, analyzerVersionInt, maxSurpportVersion);
                    ProtocolVersionDismatchRecord.Instance.UpdateAnalyzerState(this.IVDs[0].SerialNo, IVDs[0].Name, false);
                }
            }

        }

        /// <summary>
        /// Re-raises control-channel network changes with the analyzer as sender, so subscribers
        /// can tell which analyzer the event belongs to.
        /// </summary>
        private void OnControlDeviceNetStateChanged(object sender, NetStateEventArgs e)
        {
            EventHandler<NetStateEventArgs> handler = AnalyzerNetStateChanged;
            if (handler != null)
            {
                DelegateHelper.RaiseEvent(handler, this, e);
            }
        }

        /// <summary>
        /// Forwards an IVD's A1c capability event unchanged, with the analyzer substituted as
        /// sender.
        /// </summary>
        private void OnA1cIvdCapabilityArrived(object sender, DataCenterHandleA1cIvdCapabilityArrivedEventArgs e)
        {
            EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs> handler = A1cIvdCapabilityArrived;
            if (handler != null)
            {
                DelegateHelper.RaiseEvent(handler, this, e);
            }
        }

        /// <summary>
        /// Returns false unless the state is Running. Handlers are detached and the references
        /// collected under the lock, and the state goes to Idle there too; the channels are closed
        /// only after the lock is released, so close calls do not block other locked members.
        /// Exceptions are not caught here; the finally only logs that the stop failed.
        /// </summary>
        public bool Stop()
        {
            List<IDataChannel> channels = new List<IDataChannel>();
            IControlChannel controlChannel = null;

            AnalyzerState oriState = AnalyzerState.None;
            bool isSuccess = false;
            try
            {
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(this, ref isLockTaken);
                    oriState = this.state;
                    if (this.state != AnalyzerState.Running)
                    {
                        return false;
                    }

                    if (controlDeviceHandle != null)
                    {
                        this.controlDeviceHandle.AutoAuthorize -= OnControlDeviceAutoAuthorize;
                        this.controlDeviceHandle.QueryCarrierOrders -= OnQueryCarrierOrders;
                        this.controlDeviceHandle.QueryCarrierDispatchingInfo -= OnControlDeviceQueryCarrierDispatchingInfo;
                        this.controlDeviceHandle.CarrierUnmounted -= OnControlDeviceCarrierUnmounted;
                        this.controlDeviceHandle.SynRackCache -= OnControlDeviceHandleSynRackCache;
                        this.controlDeviceHandle.NetStateChanged -= OnControlDeviceNetStateChanged;

                        // The control channel is kept in a local so it can be closed outside the
                        // lock after the field is cleared.
                        controlChannel = this.controlDeviceHandle;

                        this.controlDeviceHandle = null;
                    }


                    foreach (string handleKey in ivdsHandleDic.Keys)
                    {
                        ivdsHandleDic[handleKey].QueryWorkSheet -= OnQueryWorkSheet;
                        ivdsHandleDic[handleKey].BloodCtrArrived -= OnBloodCtrArrived;
                        ivdsHandleDic[handleKey].ErrorCtrArrived -= OnErrorCtrArrived;
                        ivdsHandleDic[handleKey].QCSingleSetArrivedUnsafe -= OnQCSingleSetArrivedUnsafe;
                        ivdsHandleDic[handleKey].BloodQcrArrived -= OnBloodQcrArrived;
                        ivdsHandleDic[handleKey].CrpQcrArrivedUnsafe -= OnCrpQcrArrivedUnsafe;
                        ivdsHandleDic[handleKey].BloodCRPArrivedUnsafe -= OnCRPArrivedUnsafe;
                        ivdsHandleDic[handleKey].ErrorBloodCRPArrivedUnsafe -= OnErrorCRPArrivedUnsafe;
                        ivdsHandleDic[handleKey].SmearResultArrived -= OnSmearResultArrived;
                        ivdsHandleDic[handleKey].ErrorSmearResultArrived -= OnErrorSmearResultArrived;

                        ivdsHandleDic[handleKey].QueryParamResult -= OnQueryParamArrivedUnsafe;
                        ivdsHandleDic[handleKey].StartCounting -= OnStartCounting;
                        ivdsHandleDic[handleKey].NetStateChanged -= OnNetStateChanged;
                        ivdsHandleDic[handleKey].ConfirmIvdSerialno -= OnConfirmIvdSerialno;
                        ivdsHandleDic[handleKey].A1cIvdCapabilityArrived -= OnA1cIvdCapabilityArrived;

                        ivdsHandleDic[handleKey].AnalyzerThirdPartyScanningQueryWorkSheet -= OnAnalyzerThirdPartyScanningQueryWorkSheet;

                        channels.Add(ivdsHandleDic[handleKey]);
                    }

                    // Clearing the dictionary means GetDataChannel and GetAnalyzerInfo see no
                    // channels afterwards, so every IVD is reported OffLine.
                    ivdsHandleDic.Clear();

                    this.state = AnalyzerState.Idle;
                }
                finally
                {
                    if (isLockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }

                CloseMultipleChannels(channels, controlChannel);

                // Cleared after the lock is released, and after the state is already Idle.
                ivdSerialnos.Clear();

                isSuccess = true;

                DelegateHelper.RaiseEvent(autoOpted, this, new AnalyzerAutoOptEventArgs(this, OptAct.Stop));

                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Analyzer.Stop:fail, this is {0}, currentState is {1}, isSuccess is {2}.", this, oriState, isSuccess);
                }
            }
        }
        #endregion

        /// <summary>
        /// Configuration can be changed only while Idle; otherwise it returns false and changes
        /// nothing. A null info throws ArgumentNullException. The IVD list is replaced with new IVD
        /// objects owned by this analyzer, and every IVD takes its channel from info.Channel rather
        /// than from its own IVDInfo. The control device is updated in place only for a non-single
        /// setup that already has one; it is never created or removed here.
        /// </summary>
        public bool UpdateAnalyzerInfo(AnalyzerInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }


            bool isLockTaken = false;
            try
            {
                Monitor.Enter(this, ref isLockTaken);
                if (this.state != AnalyzerState.Idle)
                {
                    return false;
                }

                this.name = info.Name;
                this.order = info.Order;

                var ivdList = new List<IVD>();
                foreach (IVDInfo ivdInfo in info.IVDs)
                {
                    var newIvd = new IVD
                    {
                        Owner = this,
                        IP = ivdInfo.IP,
                        Name = ivdInfo.Name,
                        SerialNo = ivdInfo.SerialNo,
                        Port = ivdInfo.Port,
                        Channel = info.Channel,
                        InstrumentType = ivdInfo.InstrumentType,
                        ProtocolType = ivdInfo.ProtocolType,
                        ReceiveDir = ivdInfo.ReceiveDir,
                        SendDir = ivdInfo.SendDir
                    };

                    ivdList.Add(newIvd);
                }

                ivds = ivdList;

                if (!info.IsSingle && controlDevice != null)
                {
                    controlDevice.IP = info.ControlDevice.IP;
                    controlDevice.SerialNo = info.ControlDevice.SerialNo;
                    controlDevice.ControlDeviceType = info.ControlDevice.ControlDeviceType;
                }

                return true;
            }
            finally
            {
                if (isLockTaken)
                {
                    Monitor.Exit(this);
                }
            }

        }

        /// <summary>
        /// True when at least one IVD's channel is shown in flow-line management. Both a null list
        /// and an empty list return false.
        /// </summary>
        public bool CanShowInFlowLine()
        {
            bool isLockTaken = false;
            try
            {
                Monitor.Enter(this, ref isLockTaken);
                if (ivds == null)
                {
                    return false;
                }

                return ivds.Any(ivd => EnumTypeHelper.ShowInFlowLineManagement(ivd.Channel));
            }
            finally
            {
                if(isLockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Builds a snapshot of the configuration plus the live connection state. It needs at least
        /// one IVD, because the channel is read from IVDs[0]. An IVD with no channel in the
        /// dictionary, as after Stop, is reported OffLine with VersionStatus None. Control-device
        /// info is added only when a control device is configured; with no open control channel it
        /// is OffLine.
        /// </summary>
        public AnalyzerInfo GetAnalyzerInfo()
        {
            AnalyzerInfo result = new AnalyzerInfo();
            result.Identifier = base.Identifier;
            result.Name = Name;
            result.Order = this.Order;
            result.Channel = IVDs[0].Channel;

            List<IVDInfo> ivdInfos = new List<IVDInfo>();
            foreach (IIVD ivd in IVDs)
            {
                string key = GetHandleKey(ivd);
                IDataChannel handler = ivdsHandleDic != null && ivdsHandleDic.ContainsKey(key) ? ivdsHandleDic[key] : null;
                NetState netState = handler != null ? handler.NetState : NetState.OffLine;
                VersionStatus versionStatus = handler != null ? handler.VersionStatus : VersionStatus.None;

                IVDInfo ivdInfo = new IVDInfo
                {
                    IP = ivd.IP,
                    SerialNo = ivd.SerialNo,
                    Name = ivd.Name,
                    NetState =netState,
                    Port = ivd.Port,
                    IVDType = ivd.IVDType,
                    ProtocolType = ivd.ProtocolType,
                    InstrumentType = ivd.InstrumentType,
                    VersionStatus = versionStatus,
                    ReceiveDir = ivd.ReceiveDir,
                    SendDir = ivd.SendDir
                };
                ivdInfos.Add(ivdInfo);
            }
            result.IVDs = ivdInfos;

            if (this.ControlDevice != null)
            {
                NetState controlNetState = this.controlDeviceHandle == null ? NetState.OffLine : NativeCommportConvertor.ToNetState(this.controlDeviceHandle.NetState);
                VersionStatus controlVersionStatus = this.controlDeviceHandle == null ? VersionStatus.None : NativeCommportConvertor.ToVersionStatus(this.controlDeviceHandle.VersionStatus);

                result.ControlDevice = new ControlDeviceInfo()
                {
                    Identifier = this.ControlDevice.Identifier,
                    IP = this.ControlDevice.IP,
                    SerialNo = this.ControlDevice.SerialNo,
                    NetState = controlNetState,
                    VersionStatus = controlVersionStatus,
                    ControlDeviceType = controlDevice.ControlDeviceType
                };
            }

            return result;
        }

        #region Tube Operations

        /// <summary>
        /// Only a null position is rejected; the lookup is done by FindTubeInternal.
        /// </summary>
        public ITube FindTube(TubePosition position)
        {
            if (position == null)
            {
                throw new ArgumentNullException("position");
            }

            return FindTubeInternal(position);
        }

        /// <summary>
        /// Queries positions 1 through LaseTubeIndex inclusive, so the list always has
        /// LaseTubeIndex entries in position order, each being whatever FindTube returns for that
        /// slot. A null rack throws NullReferenceException when RackID is read.
        /// </summary>
        public List<ITube> FindRackTubes(IRack rack)
        {
            var tubeList = new List<ITube>();

            for (int index = 1; index <= LaseTubeIndex; index++)
            {
                tubeList.Add(FindTube(new TubePosition(rack.RackID, index, string.Empty, rack.RackIdentifier)));
            }

            return tubeList;
        }

        /// <summary>
        /// The control device is captured under the lock and the clean-up runs outside it: invalid
        /// racks are cleaned for that device first, then invalid tubes.
        /// </summary>
        public void Reset()
        {
            ControlDevice controlDevice = null;
            bool isLockTaken = false;
            try
            {
                Monitor.Enter(this, ref isLockTaken);
                controlDevice = this.controlDevice;
            }
            finally
            {
                if (isLockTaken)
                {
                    Monitor.Exit(this);
                }
            }

            CleanInvalidateRacks(controlDevice);

            CleanInvalidateTubes();
        }

        /// <summary>
        /// A tube is stale only when its dispatch time is strictly before the deadline and it is
        /// not already Resolved; a tube dispatched exactly at the deadline is kept. Stale tubes are
        /// collected and resolved under the lock. Notifications are sent after the lock is
        /// released, so a slow control channel does not block other callers. The count, deadline
        /// and elapsed time are always logged.
        /// </summary>
        public void ResolveOutOfDateTubes(DateTime deadline)
        {
            Stopwatch sw = new Stopwatch();
            int resolveTubeCount = 0;

            try
            {
                sw.Start();
                List<Tube> outofDateTubes = new List<Tube>();
          
                bool isLockTaken = false;
                try
                {
                    Monitor.Enter(this, ref isLockTaken);
                    foreach (Tube tube in tubes)
                    {
                        DateTime curTubeDispatchTime = tube.DispatchTime;
                        bool bIsOld = curTubeDispatchTime < deadline;
                        if (bIsOld &&
                            tube.ResolvedState != ResolvedState.Resolved)
                        {
                            resolveTubeCount++;
                            outofDateTubes.Add(tube);
                        }
                    }

                    ResolvedState oriTubeState = ResolvedState.None;
                    outofDateTubes.ForEach(tube =>
                    {
                        tube.Resolve(out oriTubeState, ResolvedState.Resolved);
                    });
                }
                finally
                {
                    if (isLockTaken)
                    {
                        Monitor.Exit(this);
                    }
                }

                // Each state entry is sent separately. A failed send is logged by
                // SendResovleStateNotify and does not stop the rest.
                List<AutoExamChannelNativeMethods.ResolveState> stateInfo = GetResolvingTubesStateInfo(outofDateTubes);
                stateInfo.ForEach((AutoExamChannelNativeMethods.ResolveState state) =>
                {
                    SendResovleStateNotify(state);
                });
            }
            finally
            {
                sw.Stop();
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.ResolveOutOfDateTubes:finished, deadline is {0}, resolveTubeCount is {1}, sw.ElapsedMilliseconds is {2}.", deadline, resolveTubeCount, sw.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// Returns false both when there is no control channel and when the notification fails.
        /// Only the failure case is logged, because a missing channel sets isSuccess to true to
        /// suppress the log entry.
        /// </summary>
        public bool SendResovleStateNotify(AutoExamChannelNativeMethods.ResolveState state)
        {
            bool isHandleNull = false;
            bool notifyRes = false;
            bool isSuccess = false;
            try
            {
                IControlChannel controlHandle = GetControlDeviceHandle();
                isHandleNull = controlHandle == null;
                if (isHandleNull)
                {
                    isSuccess = true;
                    return false;
                }

                notifyRes = controlHandle.NotifyResolveState(state);
                isSuccess = notifyRes;
                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Analyzer.SendResolveStateNotify:fail, state is {0}, isHandleNull is {1}, notifyRes is {2}, isSuccess is {3}.", state, isHandleNull, notifyRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// A null status returns false without logging. Otherwise the data channel is found by the
        /// instrument serial number, and the result is logged whether or not a channel was found; a
        /// missing channel returns false.
        /// </summary>
        public bool SynchronizeQCControlStatus(QCInstumentOutOfControlStatus instrumntQCStatus)
        {
            if (null == instrumntQCStatus)
            {
                return false;
            }
            bool isSuccess = false;

            try
            {
                IDataChannel dataCenterHandle = GetDataCenterHandle(instrumntQCStatus.InstrumentSerialNo);
                if (dataCenterHandle == null)
                {
                    return isSuccess;
                }
                isSuccess = dataCenterHandle.DataCenterSynchronizeQCOutOfControlStatus(instrumntQCStatus);
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.SendQCControlStatusNotify:instrumntQCStatus is {0}.", instrumntQCStatus);
            }
        }
        #endregion

        #endregion
    }
}
