namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Libcommport;
    using static Quavito.Hematology.Libcommport.DataTransNativeMethods;
    using InstrumentType = Quavito.Hematology.CommonTypes.InstrumentType;
    using PatientInfo = Quavito.Hematology.CommonTypes.PatientInfo;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// A base data center communication channel.
    /// </summary>
    internal class DataCenterChannelBase : IDataChannel
    {
        /// <summary>
        /// Determines if the data center can be used to request requisition message, in order to avoid frequently requests in a short time.
        /// </summary>
        private bool flagCanRequest = true;

        /// <summary>
        /// 一次查询成功过30个工作单，不用再查询，直接下发，此计数依次下发，下发完30个再查询
        /// </summary>
        private int countCanRequest = 30;

        /// <summary>
        /// 记录一次查询成功的工作单队列，即上位机查询到的样本信息列表
        /// </summary>
        private AnalyzerQueryWorklistEventArgs requestOrderData = new AnalyzerQueryWorklistEventArgs() { QueryOrder = null };

        /// <summary>
        /// data handle
        /// </summary>
        protected DataCenterHandle handle;

        /// <summary>
        /// instrument serial
        /// </summary>
        private string serialNo;

        /// <summary>
        /// ip cache
        /// </summary>
        private string ipCache;

        /// <summary>
        /// port cache
        /// </summary>
        private int portCache;

        /// <summary>
        /// protocol type
        /// </summary>
        private string protocolType;

        /// <summary>
        /// instrument type
        /// </summary>
        private InstrumentType instrumentType;

        /// <summary>
        /// ack confirm extra to device type.
        /// </summary>
        private AckConfirmExtraKey ackConfirmExtraKeyType;

        /// <summary>
        /// 最后一次下发工单的时间，

        /// </summary>
        private DateTime flagTime;

        /// <summary>
        ///  标记上位机是否切换工单
        /// </summary>
        private bool flagChange;

        /// <summary>
        /// 已经下发了几个工单
        /// </summary>
        private int countDelivered;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataCenterChannelBase"/> class.
        /// </summary>
        internal DataCenterChannelBase()
        {
        }

        /// <summary>
        /// query work sheet
        /// </summary>
        public event EventHandler<AnalyzerQueryEventArgs> QueryWorkSheet;

        /// <summary>
        /// query work sheet
        /// </summary>
        public event EventHandler<AnalyzerQueryWorklistEventArgs> QueryWorkSheetMulti;

        /// <summary>
        /// worksheet state change
        /// </summary>
        public event EventHandler<TubeOrderChangedEventArgs> WorkSheetStateChange;

        /// <summary>
        /// blood ctr arrived event
        /// </summary>
        public event EventHandler<BaseResultEventArgs> BloodCtrArrived;

        /// <summary>
        /// error ctr result event
        /// </summary>
        public event EventHandler<ErrorCountResultEventArgs> ErrorCtrArrived;

        /// <summary>
        /// QC single set Arrived event
        /// </summary>
        public event EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> QCSingleSetArrivedUnsafe;

        /// <summary>
        /// blood qcr arrived event
        /// </summary>
        public event EventHandler<AnalyzerQCResultEventArgs> BloodQcrArrived;

        /// <summary>
        /// crp qcr arrived event
        /// </summary>
        public event EventHandler<DataCenterHandleCrpQcrArrivedEventArgs> CrpQcrArrivedUnsafe;

        /// <summary>
        /// query param event.
        /// </summary>
        public event EventHandler<QueryParamResultEventArgs> QueryParamResult;

        /// <summary>
        /// blood crp arrived event
        /// </summary>
        public event EventHandler<CRPResultEventArgs> BloodCRPArrivedUnsafe;

        /// <summary>
        /// error blood crp arrived event
        /// </summary>
        public event EventHandler<DataCenterHandleBloodCRPArrivedEventArgs> ErrorBloodCRPArrivedUnsafe;

        /// <summary>
        /// DataCenterHandleStartCounting event
        /// </summary>
        public event EventHandler<DataCenterHandleStartCountingEventArgs> StartCounting;

        /// <summary>
        /// smearResult event
        /// </summary>
        public event EventHandler<SmearResultEventArgs> SmearResultArrived;

        /// <summary>
        /// error smearResult event
        /// </summary>
        public event EventHandler<DataCenterHandleSmearResultArrivedEventArgs> ErrorSmearResultArrived;

        /// <summary>
        /// net state changed
        /// </summary>
        public event EventHandler<NetStateEventArgs> NetStateChanged;

        /// <summary>
        /// Confirm ivd serialno event.
        /// </summary>
        public event EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs> ConfirmIvdSerialno;

        /// <summary>
        /// A1c ivd capability arrived event
        /// </summary>
        public event EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs> A1cIvdCapabilityArrived;

        /// <summary>
        /// QueryWorkSheet from third party scanning code
        /// </summary>
        public event EventHandler<AnalyzerThirdPartyScanningQueryEventArgs> AnalyzerThirdPartyScanningQueryWorkSheet;

        /// <summary>
        /// Ack with inner id.
        /// </summary>
        public bool AckWithInnerID
        {
            get
            {
                // False while no handle is open.
                return this.IsHandleValid && this.handle.AckWithInnerID;
            }
        }

        /// <summary>
        /// Gets NetState
        /// </summary>
        public NetState NetState
        {
            get
            {
                // With no handle the state reads as NET_CLOSE rather than failing.
                CommportGenericNativeDefine.NetState netState = this.IsHandleValid ? handle.NetState : CommportGenericNativeDefine.NetState.NET_DISCONNECT;
                return NativeCommportConvertor.ToNetState(netState);
            }
        }

        /// <summary>
        /// Gets Version Status
        /// </summary>
        public VersionStatus VersionStatus
        {
            get
            {
                // With no handle the status reads as UNDEFINED.
                CommportGenericNativeDefine.VersionStatus versionStatus = this.IsHandleValid ? handle.VersionStatus : CommportGenericNativeDefine.VersionStatus.UNDEFINED;
                return NativeCommportConvertor.ToVersionStatus(versionStatus);
            }
        }

        /// <summary>
        /// Determines whether the underlying handler is valid.
        /// </summary>
        protected bool IsHandleValid
        {
            get
            {
                return null != this.handle;
            }
        }

        /// <summary>
        /// Gets the active ivds.
        /// </summary>
        public IList<string> ActiveIvds
        {
            get
            {
                // lock(this) serialises this read with any other code that locks on this channel.
                lock (this)
                {
                    if (!this.IsHandleValid)
                    {
                        return new List<string>();
                    }

                    if (this.ackConfirmExtraKeyType == AckConfirmExtraKey.InternalSerialNo)
                    {
                        // With internal serial numbers, empty entries are dropped and a new list
                        // is returned. Otherwise the handle's own list is returned.
                        return this.handle.ActiveIvds.Where(n => !string.IsNullOrEmpty(n)).ToList();
                    }

                    return this.handle.ActiveIvds;
                }
            }
        }

        /// <summary>
        /// open IVD serial port.
        /// </summary>
        /// <param name="ip">
        /// remote ip
        /// </param>
        /// <param name="port">
        /// remote port.
        /// </param>
        /// <param name="receiveDir">
        /// receive data directory
        /// </param>
        /// <param name="sendDir">
        /// send data directory.
        /// </param>
        /// <param name="dataDirPath">
        /// matrix data dir path.
        /// </param>
        /// <param name="type">
        /// ivd type.
        /// </param>
        /// <param name="protocolType">
        /// ivd protocol type
        /// </param>
        /// <returns>
        /// true if open successfully.
        /// </returns>
        public bool Open(string ip, 
                         int port,
                         string receiveDir,
                         string sendDir,
                         string dataDirPath,
                         InstrumentType type,
                         string protocolType = "")
        {
            // A null or empty ip throws; any other text goes to the handle as given.
            if (string.IsNullOrEmpty(ip))
            {
                throw new ArgumentNullException("ip");                
            }

            // Returns false while a handle exists. Call Close before opening again.
            if (null != this.handle)
            {
                return false;
            }

            // ip, port and type are cached so that OpenNewHandle can reopen with another protocol
            // version using the same endpoint.
            this.ipCache = ip;
            this.portCache = port;
            this.instrumentType = type;

            this.protocolType = protocolType;
            // protocolType "LIS" gets the multi-comm handle. Any other value, including the
            // default empty string, goes to ProtocolVersionManageVetXpert with version 0.
            this.handle = CreateDataCenterHandle(protocolType);
            // The serial number must be set through SetInstrumentSerlNo before Open. A later call
            // does not reach a handle that is already open.
            handle.SetInstrumentSerlNo(serialNo);
            // The confirm key follows the handle class. Only NewDataCenterHandle uses the internal
            // serial number, and only then does ActiveIvds drop empty entries.
            this.ackConfirmExtraKeyType = this.handle is NewDataCenterHandle ?
                AckConfirmExtraKey.InternalSerialNo : AckConfirmExtraKey.IvdSerialNo;
            handle.NetStateChanged += new EventHandler<NetStateEventArgs>(this.OnNetStateChanged);
            handle.QueryWorkSheet += new EventHandler<DataCenterHandleQueryWorkSheetEventArgs>(this.OnQueryWorkSheet);
            handle.QueryWorkSheetMulti += new EventHandler<DataCenterHandleQueryWorkSheetMultiEventArgs>(this.OnQueryWorkSheetMulti);
            handle.WorkSheetStateChange += new EventHandler<DataCenterHandleNotifyWorkSheetChangeEventArgs>(this.OnWorkSheetStateChange);  
            handle.BloodCtrArrivedUnsafe += new EventHandler<DataCenterHandleBloodCtrArrivedEventArgs>(this.OnBloodCtrArrivedUnsafe);
            // This channel's QCSingleSetArrivedUnsafe is read when each event arrives, so
            // subscribers added after Open are reached too.
            handle.QCSingleSetArrivedUnsafe += new EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs>(this.OnQCSingleSetArrivedUnsafe);
            handle.BloodQcrArrivedUnsafe += new EventHandler<DataCenterHandleBloodQcrArrivedEventArgs>(this.OnBloodQcrArrivedUnsafe);
            handle.CrpQcrArrivedUnsafe += new EventHandler<DataCenterHandleCrpQcrArrivedEventArgs>(this.OnCrpQcrArrivedUnsafe);
            handle.BloodCRPArrivedUnsafe += new EventHandler<DataCenterHandleBloodCRPArrivedEventArgs>(this.OnCRPArrivedUnsafe);
            handle.SmearResultArrived += new EventHandler<DataCenterHandleSmearResultArrivedEventArgs>(this.OnSmearResultArrived);
            handle.QueryParamResult += new EventHandler<QueryParamResultEventArgs>(this.OnQueryParamArrivedUnsafe);
            handle.StartCounting += new EventHandler<DataCenterHandleStartCountingEventArgs>(this.OnStartCounting);            
            handle.CommonCtrArrivedUnsafe += new EventHandler<DataCenterHandleCommonCtrArrivedEventArgs>(this.OnCommonCtrArrivedUnsafe);
            handle.CommonQcrArrivedUnsafe += new EventHandler<DataCenterHandleCommonQcrArrivedEventArgs>(this.OnCommoQcrArrivedUnsafe);
            handle.ConfirmIvdSerialno += new EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs>(this.OnConfirmIvdSerialno);
            handle.BloodA1cArrivedUnsafe += new EventHandler<DataCenterHandleBloodA1cArrivedEventArgs>(this.OnBloodA1cArrivedUnsafe);
            handle.A1cIvdCapabilityArrived += new EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs>(this.OnEvtA1cIvdCapabilityArrived);

            // Subscribing before handle.Open means events raised while opening already reach this
            // channel.
            return handle.Open(ip,
                               NativeDataTransConverter.ToNativeIvdType(type),
                               port);               
        }

        /// <summary>
        /// Open next data Handle.
        /// </summary>
        /// <param name="protocolType"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public bool OpenNewHandle(string protocolType, int version)
        {
            // Precondition: Open has run, so the endpoint is cached, and the previous handle has
            // been closed. The field is overwritten here without Close.
            handle = CreateDataCenterHandle(protocolType, version);
            handle.SetInstrumentSerlNo(serialNo);
            this.ackConfirmExtraKeyType = this.handle is NewDataCenterHandle ?
                AckConfirmExtraKey.InternalSerialNo : AckConfirmExtraKey.IvdSerialNo;
            handle.NetStateChanged += new EventHandler<NetStateEventArgs>(this.OnNetStateChanged);
            handle.QueryWorkSheet += new EventHandler<DataCenterHandleQueryWorkSheetEventArgs>(this.OnQueryWorkSheet);
            handle.QueryWorkSheetMulti += new EventHandler<DataCenterHandleQueryWorkSheetMultiEventArgs>(this.OnQueryWorkSheetMulti);
            handle.WorkSheetStateChange += new EventHandler<DataCenterHandleNotifyWorkSheetChangeEventArgs>(this.OnWorkSheetStateChange);
            handle.BloodCtrArrivedUnsafe += new EventHandler<DataCenterHandleBloodCtrArrivedEventArgs>(this.OnBloodCtrArrivedUnsafe);
            // As in Open, the subscribers present when each event arrives are forwarded.
            handle.QCSingleSetArrivedUnsafe += new EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs>(this.OnQCSingleSetArrivedUnsafe);
            handle.BloodQcrArrivedUnsafe += new EventHandler<DataCenterHandleBloodQcrArrivedEventArgs>(this.OnBloodQcrArrivedUnsafe);
            handle.CrpQcrArrivedUnsafe += new EventHandler<DataCenterHandleCrpQcrArrivedEventArgs>(this.OnCrpQcrArrivedUnsafe);
            handle.BloodCRPArrivedUnsafe += new EventHandler<DataCenterHandleBloodCRPArrivedEventArgs>(this.OnCRPArrivedUnsafe);
            handle.SmearResultArrived += new EventHandler<DataCenterHandleSmearResultArrivedEventArgs>(this.OnSmearResultArrived);
            handle.QueryParamResult += new EventHandler<QueryParamResultEventArgs>(this.OnQueryParamArrivedUnsafe);
            handle.StartCounting += new EventHandler<DataCenterHandleStartCountingEventArgs>(this.OnStartCounting);
            handle.CommonCtrArrivedUnsafe += new EventHandler<DataCenterHandleCommonCtrArrivedEventArgs>(this.OnCommonCtrArrivedUnsafe);
            handle.CommonQcrArrivedUnsafe += new EventHandler<DataCenterHandleCommonQcrArrivedEventArgs>(this.OnCommoQcrArrivedUnsafe);
            handle.ConfirmIvdSerialno += new EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs>(this.OnConfirmIvdSerialno);
            handle.BloodA1cArrivedUnsafe += new EventHandler<DataCenterHandleBloodA1cArrivedEventArgs>(this.OnBloodA1cArrivedUnsafe);
            handle.A1cIvdCapabilityArrived += new EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs>(this.OnEvtA1cIvdCapabilityArrived);
            // Reopens with the ip, port and instrument type cached by Open.
            return handle.Open(this.ipCache,
                NativeDataTransConverter.ToNativeIvdType(this.instrumentType),
                this.portCache);
        }

        /// <summary>
        /// Sets Instrument Serial number.
        /// </summary>
        /// <param name="serlNo">
        /// serial number.
        /// </param>
        public void SetInstrumentSerlNo(string serlNo)
        {
            this.serialNo = serlNo;
        }

        /// <summary>
        /// close IVD communication device.
        /// </summary>
        public void Close()
        {
            // Closing twice, or before Open, does nothing.
            if (null == this.handle)
            {
                return;
            }

            // Removing with a new delegate instance works because delegates compare equal by
            // target and method.
            handle.NetStateChanged -= new EventHandler<NetStateEventArgs>(this.OnNetStateChanged);
            handle.QueryWorkSheet -= new EventHandler<DataCenterHandleQueryWorkSheetEventArgs>(this.OnQueryWorkSheet);
            handle.BloodCtrArrivedUnsafe -= new EventHandler<DataCenterHandleBloodCtrArrivedEventArgs>(this.OnBloodCtrArrivedUnsafe);
            handle.BloodQcrArrivedUnsafe -= new EventHandler<DataCenterHandleBloodQcrArrivedEventArgs>(this.OnBloodQcrArrivedUnsafe);
            handle.CrpQcrArrivedUnsafe -= new EventHandler<DataCenterHandleCrpQcrArrivedEventArgs>(this.OnCrpQcrArrivedUnsafe);
            handle.BloodCRPArrivedUnsafe -= new EventHandler<DataCenterHandleBloodCRPArrivedEventArgs>(this.OnCRPArrivedUnsafe);
            handle.SmearResultArrived -= new EventHandler<DataCenterHandleSmearResultArrivedEventArgs>(this.OnSmearResultArrived);
            handle.QueryParamResult -= new EventHandler<QueryParamResultEventArgs>(this.OnQueryParamArrivedUnsafe);
            handle.StartCounting -= new EventHandler<DataCenterHandleStartCountingEventArgs>(this.OnStartCounting);
            handle.CommonCtrArrivedUnsafe -= new EventHandler<DataCenterHandleCommonCtrArrivedEventArgs>(this.OnCommonCtrArrivedUnsafe);
            handle.CommonQcrArrivedUnsafe -= new EventHandler<DataCenterHandleCommonQcrArrivedEventArgs>(this.OnCommoQcrArrivedUnsafe);
            handle.ConfirmIvdSerialno -= new EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs>(this.OnConfirmIvdSerialno);
            handle.BloodA1cArrivedUnsafe -= new EventHandler<DataCenterHandleBloodA1cArrivedEventArgs>(this.OnBloodA1cArrivedUnsafe);
            handle.A1cIvdCapabilityArrived -= new EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs>(this.OnEvtA1cIvdCapabilityArrived);
            // After this the channel reads as closed: NetState gives NET_CLOSE, VersionStatus
            // gives UNDEFINED, ActiveIvds gives an empty list, and the confirm calls return false.
            handle.Dispose();
            this.handle = null;
        }

        /// <summary>
        /// update QCLJ single sets.
        /// </summary>
        /// <param name="data">
        /// QCLJ data.
        /// </param>
        /// <returns>
        /// returns the update result.
        /// </returns>
        public virtual ReasonResult UpdateQCLJSingalSet(QCLJSetData data)
        {
            // The base channel does nothing here and returns Empty; derived channels override it.
            return ReasonResult.Empty;
        }

        /// <summary>
        /// CorrectCrpResult.
        /// </summary>
        /// <param name="cmd">
        /// cmd.
        /// </param>
        /// <returns>
        /// returns result if correct crp result successfully.
        /// </returns>
        public AckCorrectCrp? CorrectCrpResult(CmdCorrectCrp cmd)
        {
            if (!this.IsHandleValid)
            {
                // Null means no open handle, which is kept apart from any result the handle gives.
                return null;
            }

            return this.handle.CorrectCrpResult(cmd);            
        }

        /// <summary>
        /// Synchronize the time to IVD machine.
        /// </summary>
        /// <returns>
        /// Returns true if the time is synchonize successfully.
        /// </returns>
        public bool SynchronizeTime()
        {
            if (!this.IsHandleValid)
            {
                // False both when no handle is open and when the handle reports failure.
                return false;
            }

            return this.handle.DataCenterSynchronizeTime();            
        }

        /// <summary>
        /// Data center confirm smearResult.
        /// </summary>
        /// <param name="analyzerSmearResult">
        /// The analyzerSmearResult.
        /// </param>
        /// <param name="innerID">
        /// The inner identifier.
        /// </param>
        /// <returns>
        ///  data center confirm result, successfully or not.
        /// </returns>
        public bool DataCenterConfirmSmearResult(AnalyzerSmearResult analyzerSmearResult, string innerID)
        {
            if (null == analyzerSmearResult)
            {
                throw new ArgumentNullException("analyzerSmearResult");
            }
            EvtConfirmCtrResult evtConfirmCtrResult;
            var result = false;
            try
            {
                evtConfirmCtrResult = EvtConfirmCtrResult.Empty;
                evtConfirmCtrResult.InnerId = innerID;
                evtConfirmCtrResult.SampleId = analyzerSmearResult.SampleInfo.SampleID;
                // AnalyseTime.Value throws InvalidOperationException when the time is missing. The
                // log in finally still runs, and the exception reaches the caller.
                evtConfirmCtrResult.AnalyzeDateTime = analyzerSmearResult.AnalyzeInfo.AnalyseTime.Value.ToCommportNativeDateTime();
                evtConfirmCtrResult.Serialno = analyzerSmearResult.AnalyzeInfo.InstrumentSerialNo;

                // Returns false without sending anything when no handle is open.
                result = this.IsHandleValid && this.handle.DataCenterConfirmCtrResult(evtConfirmCtrResult);
            }
            finally
            {
                // Logged on every call, whether the confirm succeeded or not.
                GenericLogger<TraceLogger>.RecordInfo(
                    "DataCenterChannelBase.DataCenterConfirmSmearResult: instrumentSerialNo is {0}, sampleID is {1}, createTime is {2}, innerID is {3}",
                    analyzerSmearResult.AnalyzeInfo.InstrumentSerialNo,
                    analyzerSmearResult.SampleInfo.SampleID,
                    analyzerSmearResult.AnalyzeInfo.AnalyseTime,
                    innerID);
            }

            return result;
        }

        /// <summary>
        /// Data center confirm error smearResult.
        /// </summary>
        /// <param name="evtSmearResult">
        /// The evtSmearResult.
        /// </param>    
        /// <returns>
        ///  data center confirm result, successfully or not.
        /// </returns>
        public bool DataCenterConfirmErrorSmearResult(EvtSmearResult evtSmearResult)
        {
            try
            {
                // The error path copies the native values as they arrived, so no time conversion
                // can fail here.
                EvtConfirmCtrResult cmd = EvtConfirmCtrResult.Empty;
                cmd.InnerId = evtSmearResult.InnerID;
                cmd.SampleId = evtSmearResult.SampleId;
                cmd.AnalyzeDateTime = evtSmearResult.SmearFinishTime;
                cmd.Serialno = evtSmearResult.Serialno;

                return this.IsHandleValid && this.handle.DataCenterConfirmCtrResult(cmd);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "DataCenterChannelBase.DataCenterConfirmErrorSmearResult: instrumentSerialNo is {0}, sampleID is {1}, createTime is {2}, innerID is {3}",
                    evtSmearResult.Serialno,
                    evtSmearResult.SampleId,
                    evtSmearResult.SmearFinishTime,
                    evtSmearResult.InnerID);
            }            
        }

        /// <summary>
        /// Data center confirm CRP result.
        /// </summary>
        /// <param name="analyzerCRPResult">
        /// analyzer result.
        /// </param>
        /// <param name="innerID">
        /// The inner identifier.
        /// </param>
        /// <returns>
        ///  data center confirm result, successfully or not.
        /// </returns>
        public bool DataCenterConfirmCRPResult(AnalyzerCrpResult analyzerCRPResult, string innerID)
        {
            if (null == analyzerCRPResult)
            {
                throw new ArgumentNullException("analyzerCRPResult");
            }
            EvtConfirmCtrResult evtConfirmCtrResult;
            var result = false;
            try
            {
                evtConfirmCtrResult = EvtConfirmCtrResult.Empty;
                evtConfirmCtrResult.InnerId = innerID;
                evtConfirmCtrResult.SampleId = analyzerCRPResult.SampleInfo.SampleID;
                // The same rule applies as for smear results: a missing analysis time throws here.
                evtConfirmCtrResult.AnalyzeDateTime = analyzerCRPResult.AnalyzeInfo.AnalyseTime.Value.ToCommportNativeDateTime();
                evtConfirmCtrResult.Serialno = analyzerCRPResult.AnalyzeInfo.InstrumentSerialNo;

                result = this.IsHandleValid && this.handle.DataCenterConfirmCtrResult(evtConfirmCtrResult);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "DataCenterChannelBase.DataCenterConfirmCRPResult: instrumentSerialNo is {0}, sampleID is {1}, createTime is {2}, innerID is {3}",
                    analyzerCRPResult.AnalyzeInfo.InstrumentSerialNo,
                    analyzerCRPResult.SampleInfo.SampleID,
                    analyzerCRPResult.AnalyzeInfo.AnalyseTime,
                    innerID);
            }

            return result;
        }

        /// <summary>
        /// Data center confirm error CRP result.
        /// </summary>
        /// <param name="ctrCRP">
        /// The ctrCRP.
        /// </param>      
        /// <returns>
        ///  data center confirm result, successfully or not.
        /// </returns>
        public bool DataCenterConfirmErrorCRPResult(CtrCRP ctrCRP)
        {
            EvtConfirmCtrResult cmd;
            var result = false;
            try
            {
                cmd = EvtConfirmCtrResult.Empty;
                cmd.InnerId = ctrCRP.CrpInfo.InnerID;
                cmd.SampleId = ctrCRP.CrpInfo.SampleId;
                // The native time is passed through unchanged.
                cmd.AnalyzeDateTime = ctrCRP.CrpInfo.AnalyzeDateTime;
                cmd.Serialno = ctrCRP.CrpInfo.Serialno;

                result = this.IsHandleValid && this.handle.DataCenterConfirmCtrResult(cmd);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                   "DataCenterChannelBase.DataCenterConfirmErrorCRPResult: instrumentSerialNo is {0}, sampleID is {1}, createTime is {2}, innerID is {3}",
                   ctrCRP.CrpInfo.Serialno,
                   ctrCRP.CrpInfo.SampleId,
                   ctrCRP.CrpInfo.AnalyzeDateTime,
                   ctrCRP.CrpInfo.InnerID);
            }

            return result;
        }

        /// <summary>
        /// 数据中心确认检测结果函数，确认检测结果消息
        /// </summary>
        /// <param name="analyzerResult">analyzer result</param>
        /// <param name="innerID"> inner id.</param>
        /// <returns>returns true if confirm successfully.</returns>
        public bool DataCenterConfirmCtrResult(object analyzerResult, string innerID)
        {
            if (analyzerResult == null)
            {
                throw new ArgumentNullException("analyzerResult");
            }
            AnalyzerResult tempAnalyzerResult = null;
            AnalyzerResults tempAnalyzerResults = null;
            DateTime? createTime = null;

            string sampleID = string.Empty;
            string instrumentSerialNo = string.Empty;
            // BC_6800 appears only in the log, and only when the cast or a field read fails.
            InstrumentType instrumentType = InstrumentType.InternalBC6800;
            EvtConfirmCtrResult evtConfirmCtrResult;
            var result = false;
            try
            {
                // Any object that is not an AnalyzerResult is cast to AnalyzerResults. Other types
                // throw InvalidCastException, which is logged with the defaults above.
                if (analyzerResult is AnalyzerResult)
                {
                    tempAnalyzerResult = (AnalyzerResult)analyzerResult;
                    // Value throws when the analysis time is missing.
                    createTime = tempAnalyzerResult.AnalyzeInfo.AnalyseTime.Value;
                    sampleID = tempAnalyzerResult.SampleInfo.SampleID;
                    instrumentSerialNo = tempAnalyzerResult.AnalyzeInfo.InstrumentSerialNo;
                    instrumentType = tempAnalyzerResult.AnalyzeInfo.InstrumentType;
                }
                else
                {
                    tempAnalyzerResults = (AnalyzerResults)analyzerResult;
                    createTime = tempAnalyzerResults.AnalyzeTime.Value;
                    sampleID = tempAnalyzerResults.SampleInfo.SampleID;
                    instrumentSerialNo = tempAnalyzerResults.InstrumentSerialNo;
                    instrumentType = tempAnalyzerResults.InstrumentType;
                }
                evtConfirmCtrResult = EvtConfirmCtrResult.Empty;
                evtConfirmCtrResult.InnerId = innerID;
                evtConfirmCtrResult.SampleId = sampleID;
                evtConfirmCtrResult.AnalyzeDateTime = createTime.ToCommportNativeDateTime();
                evtConfirmCtrResult.Serialno = instrumentSerialNo;

                result = this.IsHandleValid && this.handle.DataCenterConfirmCtrResult(evtConfirmCtrResult);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "DataCenterChannelBase.DataCenterConfirmCtrResult: instrumentSerialNo is {0}, sampleID is {1}, createTime is {2}, innerID is {3}, instrumentType is {4}",
                    instrumentSerialNo,
                    sampleID,
                    createTime,
                    innerID,
                    instrumentType);
            }

            return result;
        }

        /// <summary>
        /// Data center confirm error CTR result.
        /// </summary>
        /// <param name="errorCountResult">
        /// The errorCountResult.
        /// </param>      
        /// <returns>
        ///  data center confirm result, successfully or not.
        /// </returns>
        public bool DataCenterConfirmErrorCtrResult(ErrorCountResult errorCountResult)
        {
            EvtConfirmCtrResult cmd;
            bool result;
            try
            {
                cmd = EvtConfirmCtrResult.Empty;
                cmd.InnerId = errorCountResult.InnerID;
                cmd.SampleId = errorCountResult.SampleID;
                // The error result's time is converted here, not taken from a native value.
                cmd.AnalyzeDateTime = errorCountResult.AnalyseTime.ToCommportNativeDateTime();
                cmd.Serialno = errorCountResult.InstrumentSerialNo;

                result = this.IsHandleValid && this.handle.DataCenterConfirmCtrResult(cmd);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                  "DataCenterChannelBase.DataCenterConfirmErrorCRPResult: instrumentSerialNo is {0}, sampleID is {1}, createTime is {2}, innerID is {3}",                  
                  errorCountResult.InstrumentSerialNo,
                  errorCountResult.SampleID,
                  errorCountResult.AnalyseTime,
                  errorCountResult.InnerID);
            }

            return result;
        }

        /// <summary>
        /// the Function of the data center confirms the QC single set return results.
        /// </summary>
        /// <param name="cmd">
        /// command
        /// </param>
        /// <param name="isOk">
        /// indicate whether is ok.
        /// </param>
        /// <returns>
        /// returns whether the data center confirms the QC single set return results successfully.
        /// </returns>
        public bool DataCenterConfirmQCSingleSetResult(CmdSetCommonQcLjSingleFile cmd, bool isOk)
        {
            // Needs an open handle. After Close this throws NullReferenceException instead of
            // returning false.
            return handle.DataCenterReplyUpdateQCSingleSet(cmd, isOk);
        }

        /// <summary>
        /// 数据中心确认检测结果函数，确认检测结果消息
        /// </summary>
        /// <param name="analyzerQCResult">
        /// analyzer result.
        /// </param>
        /// <param name="innerID">
        /// inner id.
        /// </param>    
        /// <param name="testTime">
        /// The test Time.
        /// </param>    
        /// <returns>
        /// returns true if confirm result successfully.
        /// </returns>
        public bool DataCenterConfirmQcrResult(AnalyzerQCResult analyzerQCResult, string innerID, DateTime? testTime)
        {
            if (analyzerQCResult == null)
            {
                throw new ArgumentNullException("analyzerQCResult");
            }

            try
            {
                EvtConfirmQcrResult evtConfirmQcrResult = EvtConfirmQcrResult.Empty;
                evtConfirmQcrResult.InnerId = innerID;
                // FileNo must be integer text. int.Parse throws FormatException for other text and
                // ArgumentNullException for null, and then only the log in finally runs.
                evtConfirmQcrResult.FileNo = int.Parse(analyzerQCResult.QualityInfo.FileNo);
                // A missing test time is sent as the native empty time.
                evtConfirmQcrResult.TestDateTime =
                    testTime.HasValue ? testTime.Value.ToCommportNativeDateTime() : CommportGenericNativeDefine.NativeDateTime.Empty;
                evtConfirmQcrResult.Serialno = analyzerQCResult.QualityInfo.InstrumentSerialNo;

                return this.IsHandleValid && this.handle.DataCenterConfirmQcrResult(evtConfirmQcrResult);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                  "DataCenterChannelBase.DataCenterConfirmQcrResult: instrumentSerialNo is {0}, fileNo is {1}, createTime is {2}, innerID is {3}",
                  analyzerQCResult.QualityInfo.InstrumentSerialNo,
                  analyzerQCResult.QualityInfo.FileNo,                  
                  testTime,
                  innerID);               
            }
        }

        /// <summary>
        /// 下发QC超控状态
        /// </summary>
        /// <param name="instrumntQCStatus">
        /// The Instrumntq c status.
        /// </param>
        /// <returns>
        /// returns whether the data center transfer QC control status successfully.
        /// </returns>
        public bool DataCenterSynchronizeQCOutOfControlStatus(QCInstumentOutOfControlStatus instrumntQCStatus)
        {
            if (null == instrumntQCStatus)
            {
                return false;
            }

            // The instrument type comes from Open. Types without QC status sync get false before
            // anything is built.
            if (!this.instrumentType.IsSupportSyncQCControlStatus())
            {
                return false;
            }
            
            EvtCommonQCControlStatus qccontrolStatus = this.FillQCEvtCommonQCControlStatus(instrumntQCStatus);

            // The status is built even with no handle, and the call then returns false.
            return this.IsHandleValid && this.handle.DataCenterSynchronizeQCOutOfControlStatus(qccontrolStatus);
        }

        /// <summary>
        /// FillQCEvtCommonQCControlStatus.
        /// </summary>
        /// <param name="instrumntQCStatus">
        /// instrument QC Status.
        /// </param>
        /// <returns>
        /// returns the result.
        /// </returns>
        internal EvtCommonQCControlStatus FillQCEvtCommonQCControlStatus(QCInstumentOutOfControlStatus instrumntQCStatus)
        {
            EvtCommonQCControlStatus result = EvtCommonQCControlStatus.Empty;
            result.OutOfControlAction = NativeCommportConvertor.ToNativeOutOfControlAction(instrumntQCStatus.InstrumentOutOfControlAction);
            result.Serialno = instrumntQCStatus.InstrumentSerialNo;
            // Each ValidCount is the list count, and the array is built from the same list, so the
            // two match at every level: IVD channel, file and count channel.
            result.IvdChannelDetailsValidCount = instrumntQCStatus.IvdChannelControlStatus.Count;
            result.IVDChannelDetails = this.FillQCIvdChannelControlStatus(instrumntQCStatus.IvdChannelControlStatus);

            return result;
        }

        /// <summary>
        /// The transport waiting for the highest analysis QC test results over IVD IVD channel control.
        /// </summary>
        /// <param name="ivdChannelControlStatus">
        /// ivd Channel Control Status.
        /// </param>
        /// <returns>
        /// returns the result.
        /// </returns>
        private DataTransNativeMethods.CommonQCControlStatusIvdChannelDetail[] FillQCIvdChannelControlStatus(List<QCIVDChannelOutOfControlStatus> ivdChannelControlStatus)
        {
            List<DataTransNativeMethods.CommonQCControlStatusIvdChannelDetail> ivdChannelInfoList
                = new List<DataTransNativeMethods.CommonQCControlStatusIvdChannelDetail>();

            foreach (QCIVDChannelOutOfControlStatus ivdChannelStatusInfo in ivdChannelControlStatus)
            {
                DataTransNativeMethods.CommonQCControlStatusIvdChannelDetail ivdChannelStatus = DataTransNativeMethods.CommonQCControlStatusIvdChannelDetail.Empty;

                ivdChannelStatus.IVDQcChannelType = NativeCommportConvertor.ToNativeIVDQcChannelType(ivdChannelStatusInfo.IvdChannelType);
                ivdChannelStatus.OutOfControlAction = NativeCommportConvertor.ToNativeOutOfControlAction(ivdChannelStatusInfo.IvdChannelControlAction);
                ivdChannelStatus.OutOfControlStatus = NativeCommportConvertor.ToNativeOutOfControlStatus(ivdChannelStatusInfo.IvdChannelControlStatus);
                ivdChannelStatus.FileDetailsValidCount = ivdChannelStatusInfo.FileControlStatus.Count;
                ivdChannelStatus.FileDetails = this.FillQCFileControlStatus(ivdChannelStatusInfo.FileControlStatus);

                ivdChannelInfoList.Add(ivdChannelStatus);
            }

            return ivdChannelInfoList.ToArray();
        }

        /// <summary>
        /// FillQCFileControlStatus.
        /// </summary>
        /// <param name="fileControlStatus">
        /// file Control Status.
        /// </param>
        /// <returns>
        /// returns the result.
        /// </returns>
        private DataTransNativeMethods.CommonQCControlStatusFileDetail[] FillQCFileControlStatus(List<QCFileOutOfControlStatus> fileControlStatus)
        {
            const int DefaultFileInt = -1;
            int? fileNo;
            List<DataTransNativeMethods.CommonQCControlStatusFileDetail> resultFileInfoList = new List<DataTransNativeMethods.CommonQCControlStatusFileDetail>();

            foreach (QCFileOutOfControlStatus fileStatusInfo in fileControlStatus)
            {
                DataTransNativeMethods.CommonQCControlStatusFileDetail fileInfo = DataTransNativeMethods.CommonQCControlStatusFileDetail.Empty;
                QualityInfo basicInfo = fileStatusInfo.QCFileBasicInfo;

                // A file number that does not parse, such as "" or "A1", is sent as -1; "12" is
                // sent as 12.
                fileNo = ConvertHelper.TryParseInt(basicInfo.FileNo);
                fileInfo.FileNo = fileNo.HasValue ? fileNo.Value : DefaultFileInt;
                // A missing level is sent as -1 cast to QcLevel.
                fileInfo.QcLevel =
                    (DataTransNativeMethods.QcLevel)
                    (basicInfo.Level == null ? -1 : (int)NativeCommportConvertor.ToNativeQcLevel(basicInfo.Level.Value));

                fileInfo.LotNo = basicInfo.LotNo;
                fileInfo.AnalyzeMode = basicInfo.AnalyseMode;                
                fileInfo.OutOfControlStatus = NativeCommportConvertor.ToNativeOutOfControlStatus(fileStatusInfo.FileControlStatus);
                fileInfo.OutOfControlAction = NativeCommportConvertor.ToNativeOutOfControlAction(fileStatusInfo.FileControlAction);
                fileInfo.CountChannelInfoValidCount = fileStatusInfo.CountChannelOutOfControlStatus.Count;
                fileInfo.CountChannelInfo = this.FillQCCountChannelControlStatus(fileStatusInfo.CountChannelOutOfControlStatus);

                resultFileInfoList.Add(fileInfo);
            }

            return resultFileInfoList.ToArray();
        }

        /// <summary>
        /// FillQCCountChannelControlStatus.
        /// </summary>
        /// <param name="countChannelControlStatus">
        /// countChannel Control Status.
        /// </param>
        /// <returns>
        /// returns the result.
        /// </returns>
        private DataTransNativeMethods.CommonQCControlStatuscCountChannelInfo[] FillQCCountChannelControlStatus(List<QCCountChannelOutOfControlStatus> countChannelControlStatus)
        {
            List<DataTransNativeMethods.CommonQCControlStatuscCountChannelInfo> resultCountChannelInfoList = new List<DataTransNativeMethods.CommonQCControlStatuscCountChannelInfo>();

            foreach (QCCountChannelOutOfControlStatus countChannelStatusInfo in countChannelControlStatus)
            {
                DataTransNativeMethods.CommonQCControlStatuscCountChannelInfo countChannelInfo = DataTransNativeMethods.CommonQCControlStatuscCountChannelInfo.Empty;
                countChannelInfo.CountChannelType = NativeCommportConvertor.ToNativeChannelType(countChannelStatusInfo.CountChannelType);
                countChannelInfo.OutOfControlStatus = NativeCommportConvertor.ToNativeOutOfControlStatus(countChannelStatusInfo.CountChannelControlStatus);
                resultCountChannelInfoList.Add(countChannelInfo);
            }

            return resultCountChannelInfoList.ToArray();
        }

        /// <summary>
        /// Create Data center handle.
        /// </summary>
        /// <param name="instrumentType">instrument type</param>
        /// <returns>
        /// returns new data center handle.
        /// </returns>
        private static DataCenterHandle CreateDataCenterHandle(InstrumentType instrumentType)
        {
            var usingNewDataTransLibrary = instrumentType.UsingNewDataTransLibrary();
            if (instrumentType == InstrumentType.None) 
            {
                return new MultiCommDataCenterHandle();
            }
            else if (usingNewDataTransLibrary)
            {
                return new NewDataCenterHandle();
            }
            else
            {
                return new FormerDataCenterHandle();
            }           
        }

        /// <summary>
        /// Create Data center handle.
        /// </summary>
        /// <param name="protocolType">handle protocol type</param>
        /// <param name="version">communication version</param>
        /// <returns>
        /// returns new data center handle.
        /// </returns>
        private static DataCenterHandle CreateDataCenterHandle(string protocolType, int version = 0)
        {
            // The match is exact and case-sensitive; "lis" goes to the version manager.
            if (protocolType == "LIS")
            {
                return new MultiCommDataCenterHandle();
            }
            // Open passes version 0; a library switch passes the instrument's version.
            return ProtocolVersionManageVetXpert.Instance.CreateDataCenterHandle(version);
        }

        /// <summary>
        /// on net state changed.
        /// </summary>
        /// <param name="sender">
        /// sender.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void OnNetStateChanged(object sender, NetStateEventArgs e)
        {
            // Re-raised with this channel, not the handle, as the sender.
            this.RaiseNetStateChanged(this, e);
        }

        /// <summary>
        /// on query worksheet.
        /// </summary>
        /// <remarks>
        /// When you get the query request.<br/>
        /// Learn two cases based on the parameters of request for the query，upper-level computer query and lower-level computer query.<br/>
        /// upper-level computer query：The parameter a of request is 0,when the machine status is no samples pending,upper-level computer will query information about work sheets.If the query has a matching sample,the syringe will go down, aspirate samples and begin to process.<br/>
        /// lower-level computer query：The parameter a of request is 1,when the upper-level computer status is waiting for uploading samples (btStatus = 7),lower computer will send the work sheet to upper-level computer.
        /// </remarks>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnQueryWorkSheet(object sender, DataCenterHandleQueryWorkSheetEventArgs e)
        {            
            bool success = false;
            AnalyzerQuery tempQuery = null;
            bool hasQueryEventHandler = false;
            bool sampleIdEmpty = false;
            AnalyzerQueryWorklistEventArgs args = null;
            try
            {
                // tempQuery is only used by the failure log in finally.
                tempQuery = NativeDataTransConverter.ToAnalyzerQuery(e.Request, string.Empty);
                args = new AnalyzerQueryWorklistEventArgs();
                args.QueryOrder = null;
                hasQueryEventHandler = (null != this.QueryWorkSheetMulti);
                if (!hasQueryEventHandler)
                {
                    // With no QueryWorkSheetMulti subscriber, the request still gets a reply that
                    // carries only its serial number. No round state changes.
                    this.handle.ReplyWorkSheet(e.Request, new DataCenterHandleWorkSheetResponse() { SerialNo = e.Request.SerialNo });
                    return;
                }

                // A query without a sample ID gets the same serial-number-only reply, and the
                // delivery counters stay as they are.
                sampleIdEmpty = string.IsNullOrEmpty(e.Request.SampleId);
                if (sampleIdEmpty)
                {
                    this.handle.ReplyWorkSheet(e.Request, new DataCenterHandleWorkSheetResponse() { SerialNo = e.Request.SerialNo });
                    return;
                }
                
                // A new round starts in two cases. Either some orders were delivered and the
                // time since flagTime is 5 seconds or more, or a full batch of
                // countCanRequest (30) orders went out and that time is 2 seconds or more. Both
                // reset countDelivered and flagChange, so the step below asks the subscribers for
                // a fresh worklist.
                if ((((DateTime.Now - flagTime).TotalSeconds >= 5) &&
                    (countDelivered != 0))//如果下工工单超过5秒未下发完下一个工单，则认为下机切换工单，
                    || (((DateTime.Now - flagTime).TotalSeconds >= 2) &&
                    (this.countDelivered == this.countCanRequest)))//如果正常下发结束，2秒后认为切换工单
                {
                    this.countDelivered = 0;
                    this.flagTime = DateTime.Now;
                    this.flagChange = false;
                    GenericLogger<TraceLogger>.RecordInfo("认为是重新开始，上次下发时间是{0}, 现在时间是{1}, countDelivered 是{2}", this.flagTime, DateTime.Now, this.countDelivered); 
                }

                // The same requestOrderData instance is reused every round. Subscribers therefore
                // receive a Worklist and IsOk that still hold what the previous round left,
                // including the single placeholder order added below.
                args = this.requestOrderData;
                if (!this.flagChange)
                {
                    //新下发工单
                    DelegateHelper.RaiseEvent<AnalyzerQueryWorklistEventArgs>(this.QueryWorkSheetMulti, this, args);
                    args.Worklist.Reverse();
                    this.requestOrderData = args;
                    // flagChange stays true until the round ends. Later queries in the same round
                    // take orders from the stored list without raising QueryWorkSheetMulti again.
                    this.flagChange = true;
                    this.countDelivered = 0;
                    GenericLogger<TraceLogger>.RecordInfo("触发重新开始");
                }

                // The round ends when the list is empty, when every order has been sent, or when a
                // batch of countCanRequest orders has gone out and the Seconds part of the time
                // since flagTime is 5 or less. The reply is then one order with an empty sample ID
                // and empty analyse items, with IsOk false. The state is reset so that the next
                // query starts a new round.
                if (args.Worklist.Count < 1 || this.countDelivered == args.Worklist.Count
                    || ((DateTime.Now - this.flagTime).Seconds <= 5 && this.countDelivered == this.countCanRequest))
                {
                    GenericLogger<TraceLogger>.RecordInfo("无数据或者到达数量，触发下发无数据的数据包，countDelivered 是{0}, flagTime是{1}, 现在时间是{2}, 工作单数量是{3}", this.countDelivered, this.flagTime, DateTime.Now, args.Worklist.Count);
                    args.IsOk = false;
                    args.Worklist.Clear();
                    args.Worklist.Add(new TubeOrderData(string.Empty) { SampleID = string.Empty, AnalyseItems = string.Empty });
                    this.countDelivered = 0;
                    this.flagTime = DateTime.Now;
                    this.flagChange = false;
                }

                // countDelivered is the index of the order answered now. After the reset above it
                // is 0, which points at the placeholder. Example: with 3 orders, queries one to
                // three send items 0, 1 and 2, and countDelivered reaches 3. The fourth query
                // sends the placeholder and resets.
                DataCenterHandleWorkSheetResponse nativeResponse = NativeDataTransConverter.ToNativeResponse(e.Request, args.Worklist[this.countDelivered].SampleID, args.IsOk, args.Worklist[this.countDelivered].AnalyseItems, false, false, NativeDataTransConverter.ToNativeResponseSampleInfo(args.Worklist[this.countDelivered]), NativeDataTransConverter.ToNativeResponsePatient(args.Worklist[this.countDelivered].PatientInfo));
                nativeResponse.Identify = args.Worklist[this.countDelivered].Identifier;
                GenericLogger<TraceLogger>.RecordInfo("下发第{0}个, 工作单数量是{1}, 下发信息是{2}", this.countDelivered, args.Worklist.Count, nativeResponse.ToString());
                this.handle.ReplyWorkSheet(e.Request, nativeResponse);
                // flagTime marks the last reply sent. Both reset tests above measure from it.
                this.flagTime = DateTime.Now;
                // A reply whose sample ID is empty does not advance countDelivered. This covers
                // the placeholder and any order a subscriber left without an ID, so the same index
                // is answered again on the next query.
                this.flagCanRequest = !string.IsNullOrEmpty(args.Worklist[this.countDelivered].SampleID);
                if (this.flagCanRequest)
                {
                    this.countDelivered++;
                }

                // Only IsOk decides the log. The placeholder reply and both early returns are
                // recorded as failures, even though a reply was sent.
                success = args.IsOk;
            }
            finally
            {
                if (!success)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "DataCenterChannel.OnQueryWorkSheet:fail, sender is {0}, e is {1}, qquery is {2}, args is {3}, hasQueryEventHandler is {4},sampleIdEmpty is {5}",
                        sender, e, tempQuery, args, hasQueryEventHandler, sampleIdEmpty);
                }
            }
        }

        /// <summary>
        /// on query multi work-sheet event.
        /// </summary>
        /// <remarks>
        /// When you get the query request.<br/>
        /// Learn two cases based on the parameters of request for the query，upper-level computer query and lower-level computer query.<br/>
        ///  upper-level computer query：The parameter a of request is 0,when the machine status is no samples pending,upper-level computer will query information about work sheets.If the query has a matching sample,the syringe will go down, aspirate samples and begin to process.<br/>
        ///  lower-level computer query：The parameter a of request is 1,when the upper-level computer status is waiting for uploading samples (btStatus = 7),lower computer will send the work sheet to upper-level computer.
        /// </remarks>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>        
        private void OnQueryWorkSheetMulti(object sender, DataCenterHandleQueryWorkSheetMultiEventArgs e)
        {  
            bool success = false;
            AnalyzerQuery tempQuery = null;
            bool hasQueryEventHandler = false;
            bool sampleIdEmpty = false;
            AnalyzerQueryWorklistEventArgs args = null;
            try
            {
                args = new AnalyzerQueryWorklistEventArgs();
                // Each multi query gets a fresh args object, so nothing carries over between
                // queries, unlike the single query.
                args.QueryOrder = NativeDataTransConverter.ToTubeOrderData(e.Request.WorksheetCondition);
                hasQueryEventHandler = (null != this.QueryWorkSheetMulti);
                if (!hasQueryEventHandler)
                {
                    // Without a subscriber, the request gets one empty response and no partial
                    // ack.
                    this.handle.ReplyWorkSheetMulti(e.Request, new DataCenterHandleWorkSheetMultiResponse { });
                    return;
                }

                // Order on the wire: one partial-success ack before the subscribers run, one
                // ACK_SUCCESS reply per order, then ACK_QUERY_MULTI_COMPLETE. An empty Worklist
                // sends only the first and the last.
                this.handle.ReplyWorkSheetMulti(e.Request, new DataCenterHandleWorkSheetMultiResponse { AckInfo = new DataTransNativeMethods.AckCommonQueryworksheetMulti { St = CommportGenericNativeDefine.CommonValue.COMMONVALUE_YES } });
                DelegateHelper.RaiseEvent<AnalyzerQueryWorklistEventArgs>(this.QueryWorkSheetMulti, this, args);
                foreach (var tubeOrderData in args.Worklist)
                {
                    DataTransNativeMethods.WorksheetInfoEx worksheetInfo = NativeDataTransConverter.ToWorksheetInfoEx(e.Request, tubeOrderData);
                    DataCenterHandleWorkSheetMultiResponse response = new DataCenterHandleWorkSheetMultiResponse { AckInfo = new DataTransNativeMethods.AckCommonQueryworksheetMulti { St = CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK, WorksheetInfo = worksheetInfo } };
                    this.handle.ReplyWorkSheetMulti(e.Request, response);
                }
                this.handle.ReplyWorkSheetMulti(e.Request, new DataCenterHandleWorkSheetMultiResponse { AckInfo = new DataTransNativeMethods.AckCommonQueryworksheetMulti { St = CommportGenericNativeDefine.CommonValue.COMMONVALUE_NO } });
                
                // Logged as a failure when subscribers leave IsOk false, although all replies
                // above have already been sent.
                success = args.IsOk;
            }
            finally
            {
                if (!success)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "DataCenterChannel.OnQueryWorkSheet:fail, sender is {0}, e is {1}, qquery is {2}, args is {3}, hasQueryEventHandler is {4},sampleIdEmpty is {5}",
                        sender, e, tempQuery, args, hasQueryEventHandler, sampleIdEmpty);
                }
            }
        }
        
        /// <summary>
        /// on work sheet state change.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnWorkSheetStateChange(object sender, DataCenterHandleNotifyWorkSheetChangeEventArgs e)
        {
            bool success = false;
            bool hasQueryEventHandler = false;
            TubeOrderChangedEventArgs args = null;
            try
            {
                args = new TubeOrderChangedEventArgs();
                args.TubeOrder = NativeDataTransConverter.ToTubeOrderData(e.Request.WorksheetInfo);
                hasQueryEventHandler = (null != this.WorkSheetStateChange);
                if (!hasQueryEventHandler)
                {
                    return;
                }

                DelegateHelper.RaiseEvent<TubeOrderChangedEventArgs>(this.WorkSheetStateChange, this, args);

                // UpdateState is set to true once the subscribers return, whatever they did, and
                // success follows it. A failure is logged only when there is no subscriber or the
                // conversion throws.
                success = args.UpdateState = true;
            }
            finally
            {
                if (!success)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "DataCenterChannel.OnQueryWorkSheet:fail, sender is {0}, e is {1}, args is {2}, hasQueryEventHandler is {3}",
                        sender, e, args, hasQueryEventHandler);
                }
            }
        }

        /// <summary>
        /// On query parameter arrived unsafe.
        /// </summary>
        /// <remarks>
        /// Call this method when query parameter an login.
        /// </remarks>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The evt.
        /// </param>
        private void OnQueryParamArrivedUnsafe(object sender, QueryParamResultEventArgs e)
        {
            bool success = false;
            bool hasQueryEventHandler = false;
            try
            {
                hasQueryEventHandler = (null != this.QueryParamResult);
                if (hasQueryEventHandler)
                {
                    DelegateHelper.RaiseEvent(this.QueryParamResult, this, e);
                }

                // The reply is sent even with no QueryParamResult subscriber. In that case IsOk
                // and Results are whatever the handle put in the args.
                AckQueryparam ack = NativeDataTransConverter.ToNativeAckQueryparam(
                    e.Query,
                    e.Results,
                    e.IsOk);

                this.handle.ReplyQueryParamResult(ack);

                success = e.IsOk;
            }
            finally
            {
                if (!success)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "DataCenterChannel.OnQueryParamArrivedUnsafe:fail, sender is {0}, e is {1}, hasQueryEventHandler is {2}.",
                        sender, e, hasQueryEventHandler);
                }
            }
        }

        /// <summary>
        /// Fit result.
        /// </summary>
        /// <param name="result">
        /// result.
        /// </param>
        private void FitResult(AnalyzerResult result)
        {
            if (null == result)
            {
                return;
            }

            // Scatter data is generated before validation, so results rejected later have it too.
            result.GraphData.GeneratePltOScatter();
        }

        /// <summary>
        /// Check whether result is valid.
        /// </summary>
        /// <param name="sampleInfo">
        /// The sampleInfo.
        /// </param>
        /// <param name="analyzerTime">
        /// The analyzerTime.
        /// </param>
        /// <returns>
        /// Returns true if check result successfully
        /// </returns>
        private bool CheckResultValid(SampleInfo sampleInfo, DateTime? analyzerTime)
        {
            // A result is valid only with both an analysis time and a non-empty sample ID.
            // sampleInfo itself must not be null, or this throws.
            if (!analyzerTime.HasValue
                || string.IsNullOrEmpty(sampleInfo.SampleID))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check and Convert to analyzerResult.
        /// </summary>
        /// <param name="ctr">
        /// The cTR.
        /// </param>
        /// <returns>
        /// returns analyzer result.
        /// </returns>
        private AnalyzerResult CheckAndConvertResult(EvtBloodCtr ctr)
        {
            AnalyzerResult analyzerResult = null;
            try
            {
                analyzerResult = NativeDataTransConverter.ToAnalyzerResult(ctr);
                this.FitResult(analyzerResult);

                bool validResult = this.CheckResultValid(
                    analyzerResult.SampleInfo,
                    analyzerResult.AnalyzeInfo.AnalyseTime);
                if (!validResult)
                {
                    return null;
                }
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

            return analyzerResult;
        }

        /// <summary>
        /// Check and convert analyzer Result
        /// </summary>
        /// <param name="ctr">
        /// The ctr.
        /// </param>
        /// <returns>
        /// returns new analyzer result.
        /// </returns>
        private object CheckAndConvertResult(EvtCommonCtr ctr)
        {
            DateTime? analyzerTime = null;
            SampleInfo sampleInfo = null;
            object analyzerResult = null;
            try
            {
                // Only AnalyzerResult and AnalyzerResults are handled. Any other type leaves
                // sampleInfo null, so the check below throws, and the catch returns null unless
                // the exception is critical.
                analyzerResult = NativeDataTransConverter.ToMulModeResult(ctr);                
                if (analyzerResult is AnalyzerResult)
                {
                    AnalyzerResult result = (AnalyzerResult)analyzerResult;
                    this.FitResult(result);
                    sampleInfo = result.SampleInfo;
                    analyzerTime = result.AnalyzeInfo.AnalyseTime;                   
                }
                else if (analyzerResult is AnalyzerResults)
                {
                    AnalyzerResults results = (AnalyzerResults)analyzerResult;
                    // Only the first AnalyzerResult in the set gets scatter data. A set without
                    // one passes null, which FitResult ignores.
                    AnalyzerResult firstAnalyzerResult = (AnalyzerResult)results.Results.FirstOrDefault((r) => r is AnalyzerResult);
                    this.FitResult(firstAnalyzerResult);
                    sampleInfo = results.SampleInfo;
                    analyzerTime = results.AnalyzeTime;
                }

                bool validResult = this.CheckResultValid(
                    sampleInfo,
                    analyzerTime);
                if (!validResult)
                {
                    return null;
                }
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

            return analyzerResult;
        }

        /// <summary>
        /// Check and Convert to AnalyzerResults.
        /// </summary>
        /// <param name="ctr">
        /// The a1c result.
        /// </param>
        /// <returns>
        /// returns analyzer results.
        /// </returns>
        private AnalyzerResults CheckAndConvertResult(EvtA1cCtr ctr)
        {
            AnalyzerA1cResult analyzerA1cResult = null;
            AnalyzerResults analyzerResults = null;
            try
            {
                analyzerA1cResult
                    = NativeDataTransConverter.ToAnalyzerA1cResult(ctr);

                // A single A1c result is wrapped in an AnalyzerResults with an empty PatientInfo,
                // so it goes out through the multi-mode event.
                analyzerResults = new AnalyzerResults(
                   new List<AnalyzerResultBase> { analyzerA1cResult },
                   analyzerA1cResult.SampleInfo,
                   new PatientInfo(),
                   analyzerA1cResult.AnalyseInfo.AnalyseTime,
                    analyzerA1cResult.AnalyseInfo.InstrumentSerialNo,
                    analyzerA1cResult.AnalyseInfo.InstrumentType,
                    analyzerA1cResult.AnalyseInfo.AnalyseMode,
                    analyzerA1cResult.AnalyseInfo.InstrumentName,
                    analyzerA1cResult.AnalyseInfo.TubePosition);

                bool validResult = this.CheckResultValid(
                    analyzerResults.SampleInfo,
                    analyzerResults.AnalyzeTime);
                if (!validResult)
                {
                    return null;
                }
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

            return analyzerResults;
        }

        /// <summary>
        /// on blood ctr arrived event.
        /// </summary>
        /// <param name="sender">
        /// sender.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void OnBloodCtrArrivedUnsafe(object sender, DataCenterHandleBloodCtrArrivedEventArgs e)
        {
            AnalyzerResult analyzerResult = null;
            ErrorCountResult errorCountResult = null;
            try
            {
                // The error form is built before validation, so a result that fails the check is
                // still reported through ErrorCtrArrived. If building the error form throws,
                // nothing is raised.
                errorCountResult = NativeDataTransConverter.ToErrorCountResult(e.Ctr);

                analyzerResult = this.CheckAndConvertResult(e.Ctr);
                if (null == analyzerResult)
                {
                    DelegateHelper.RaiseEvent(this.ErrorCtrArrived, this, new ErrorCountResultEventArgs(errorCountResult));

                    return;
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return;
            }

            // Raised outside the try, so an exception from a BloodCtrArrived subscriber goes back
            // to the handle without being logged here.
            this.RaiseAnalyzerResultArrived(analyzerResult, e.Ctr.info.InnerID.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Forwards a QC single-set event to the subscribers of QCSingleSetArrivedUnsafe at the
        /// time it arrives.
        /// </summary>
        /// <param name="sender">
        /// sender.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void OnQCSingleSetArrivedUnsafe(object sender, DataCenterHandleBloodQcSingleSetArrivedEventArgs e)
        {
            EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> handler = this.QCSingleSetArrivedUnsafe;
            if (null != handler)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// on blood qcr arrived event.
        /// </summary>
        /// <param name="sender">
        /// sender.
        /// data center handle.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void OnBloodQcrArrivedUnsafe(object sender, DataCenterHandleBloodQcrArrivedEventArgs e)
        {
            AnalyzerQCResult analyzerResult = null;
            try
            {
                analyzerResult = NativeDataTransConverter.ToAnalyzerQCResult(e.Qcr);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // A QC result that fails conversion is dropped without any error event.
                return;
            }

            // InnerId is formatted with the invariant culture, so the ID text does not depend on
            // the system locale.
            DelegateHelper.RaiseEvent(
                this.BloodQcrArrived,
                this,
                new AnalyzerQCResultEventArgs(analyzerResult, e.Qcr.Info.InnerId.ToString(CultureInfo.InvariantCulture), false));
        }

        /// <summary>
        /// on crp qcr arrived unsafe from data transmit handle.
        /// </summary>
        /// <param name="sender">
        /// sender.
        /// data center handle.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void OnCrpQcrArrivedUnsafe(object sender, DataCenterHandleCrpQcrArrivedEventArgs e)
        {
            DelegateHelper.RaiseEvent(this.CrpQcrArrivedUnsafe, this, e);
        }

        /// <summary>
        /// on blood crp result arrived unsafe from data transmit handle.
        /// </summary>
        /// <param name="sender">
        /// sender.
        /// </param>
        /// <param name="e">
        /// event args
        /// </param>
        private void OnCRPArrivedUnsafe(object sender, DataCenterHandleBloodCRPArrivedEventArgs e)
        {
            AnalyzerCrpResult crpResult = null;
            try
            {
                crpResult = NativeDataTransConverter.ToAnalyzerCrpResult(e.Crp);
                // The setting is read for every result, so a change applies from the next CRP
                // result.
                SystemAppParamConfig systemConfig = ConfigProvider.ReadConfig<SystemAppParamConfig>();
                bool isSaveFrCrpDefaultType = systemConfig.IsSaveFrCrpDefaultType;
                FitCrpResult(crpResult, isSaveFrCrpDefaultType);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // On a non-critical failure the raw native args go to ErrorBloodCRPArrivedUnsafe,
                // so a confirm can still be sent from the native values.
                DelegateHelper.RaiseEvent(this.ErrorBloodCRPArrivedUnsafe, this, e);

                return;
            }

            DelegateHelper.RaiseEvent(
               this.BloodCRPArrivedUnsafe,
               this,
               new CRPResultEventArgs(crpResult, null, e.Crp.CrpInfo.InnerID, false));
        }

        /// <summary>
        /// on smear result arrived unsafe from data transmit handle.
        /// </summary>
        /// <param name="sender">
        /// data center handle
        /// </param>
        /// <param name="e">
        /// smear result event args
        /// </param>
        private void OnSmearResultArrived(object sender, DataCenterHandleSmearResultArrivedEventArgs e)
        {
            AnalyzerSmearResult result = null;
            try
            {
                result = NativeDataTransConverter.ToAnalyzerSmearResult(e.Result);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // On a non-critical failure the raw native args go to ErrorSmearResultArrived.
                DelegateHelper.RaiseEvent(this.ErrorSmearResultArrived, this, e);

                return;
            }

            DelegateHelper.RaiseEvent(
               this.SmearResultArrived,
               this,
               new SmearResultEventArgs(result, null, e.Result.InnerID, false));
        }

        /// <summary>
        /// On start counting event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnStartCounting(object sender, DataCenterHandleStartCountingEventArgs e)
        {
            DelegateHelper.RaiseEvent(this.StartCounting, this, e);
        }

        /// <summary>
        /// raise data center net state changed.
        /// </summary>
        /// <param name="sender">
        /// data center handle sender
        /// </param>
        /// <param name="e">
        /// The net state event argument
        /// </param>
        private void RaiseNetStateChanged(object sender, NetStateEventArgs e)
        {
            // Subscribers hear the new state before any library switch starts.
            DelegateHelper.RaiseEvent(this.NetStateChanged, this, e);
            if (e.NetState.NetState == CommportGenericNativeDefine.NetState.NET_CONNECT)
            {
                //IVD device maybe has high version as upper computer,but is compatible with the low version swich the low lib.
                int ipcVersion = 1, ivdVersion = 1, maxVersion;
                maxVersion = ProtocolVersionManageVetXpert.Instance.GetMaxSurpportVersion();
                // The number is the part after the first underscore, passed to GetVersionIntSafe.
                // "A_2_1" splits into "A", "2", "1" and uses "2".
                string[] ipcProtocolVersion = e.NetState.Version.Split('_');
                string[] ivdProtocolVersion = e.NetState.Baseinfo.Hostversion.Split('_');
                if (ipcProtocolVersion.Length > 1)
                {
                    ipcVersion = ProtocolVersionManageVetXpert.GetVersionIntSafe(ipcProtocolVersion[1]);
                }
                if (ivdProtocolVersion.Length > 1)
                {
                    ivdVersion = ProtocolVersionManageVetXpert.GetVersionIntSafe(ivdProtocolVersion[1]);
                }
                // An instrument reporting a version above the highest supported one keeps the
                // current library.
                if (maxVersion < ivdVersion)
                {
                    return;
                }
                // Example: the current library reports 2, the instrument 1, and the maximum is 3,
                // so the channel reopens with version 1. With the instrument at 4 nothing changes.
                if (ipcVersion != ivdVersion)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Switch commulication dll from version {0} to version {1}", ipcVersion, ivdVersion);
                    // The return value is not used; the switch completes later, on worker tasks.
                    SwitchCommLibVersion(ivdVersion);
                }
            }
        }

        /// <summary>
        /// switch communication library version.
        /// </summary>
        /// <param name="version">
        /// The version are needed select.
        /// </param>
        /// <returns>
        /// return ture if switch commulication library version sucessfully or return false.
        /// </returns>
        private bool SwitchCommLibVersion(int version)
        {
            // Close and the reopen run on worker tasks, not on the thread of the callback that
            // reported the connection. The reopen waits for Close, so the old handle is
            // unsubscribed, disposed and set to null before OpenNewHandle assigns the new one.
            Task taskClose = Task.Factory.StartNew(this.Close);
            Task.Factory.StartNew(() =>
            {
                taskClose.Wait();
                this.OpenNewHandle(this.protocolType, version);
            });

            // True means only that the tasks were started. A failing Close or reopen is not
            // reported to the caller.
            return true;
        }

        /// <summary>
        /// On common ctr result arrived event.
        /// </summary>
        /// <param name="sender">
        /// sender.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void OnCommonCtrArrivedUnsafe(object sender, DataCenterHandleCommonCtrArrivedEventArgs e)
        {          
            object analyzerResult = null;
            bool unsupportedResult = false;
            ErrorCountResult errorCountResult = null;
            try
            {
                EvtCommonCtr ctr = e.Ctr;
                errorCountResult = NativeDataTransConverter.ToErrorCountResult(ctr);
                analyzerResult = this.CheckAndConvertResult(ctr);
                if (null == analyzerResult)
                {
                    DelegateHelper.RaiseEvent(this.ErrorCtrArrived, this, new ErrorCountResultEventArgs(errorCountResult));

                    return;
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return;
            }

            if (analyzerResult is AnalyzerResult)
            {
                // Common results pass SampleInnerID as the inner ID; blood results pass
                // info.InnerID.
                this.RaiseAnalyzerResultArrived(analyzerResult as AnalyzerResult, e.Ctr.Info.SampleInnerID);
            }
            else if (analyzerResult is AnalyzerResults)
            {
                this.RaiseAnalyzerMulModeResultsArrived(analyzerResult as AnalyzerResults, e.Ctr.Info.SampleInnerID);
            }
            else
            {
                unsupportedResult = true;
            }

            // Results of neither type are only logged; no event is raised.
            GenericLogger<TraceLogger>.RecordInfoIf(unsupportedResult, 
                "DataCenterChannel.OnCommonCtrArrivedUnsafe:unsupportedResult, sender is {0}, e is {1}.",
                sender, e);                  
        }

        /// <summary>
        /// On confirm ivd serialno event from ivd handle.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void OnConfirmIvdSerialno(object sender, DataCenterHandleConfirmIvdSerialnoEventArgs e)
        {
            EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs> tempHandler = null;
            try
            {
                tempHandler = this.ConfirmIvdSerialno;
                if (null != tempHandler)
                {
                    DelegateHelper.RaiseEvent(this.ConfirmIvdSerialno, this, e);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // If a subscriber throws a non-critical exception, the serial number is marked
                // valid.
                e.SerialnoValid = true;
            }
        }

        /// <summary>
        /// On common qcr result arrived event.
        /// </summary>
        /// <param name="sender">
        /// sender.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void OnCommoQcrArrivedUnsafe(object sender, DataCenterHandleCommonQcrArrivedEventArgs e)
        {
            object analyzerResult = null;
            bool unsupportedResult = false;
            try
            {
                EvtCommonQcr qcr = e.Qcr;
                analyzerResult = NativeDataTransConverter.ToAnalyzerQCResult(qcr);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return;
            }

            // QC results of any other type are logged and dropped.
            if (analyzerResult is AnalyzerQCResult)
            {
                DelegateHelper.RaiseEvent(
                   this.BloodQcrArrived,
                   this,
                   new AnalyzerQCResultEventArgs(analyzerResult as AnalyzerQCResult, e.Qcr.Info.InnerId.ToString(CultureInfo.InvariantCulture), false));
            }
            else
            {
                unsupportedResult = true;
            }

            GenericLogger<TraceLogger>.RecordInfoIf(unsupportedResult, 
                "DataCenterChannel.OnCommoQcrArrivedUnsafe:unsupportedResult, sender is {0}, e is {1}.",
                sender, e);
        }

        /// <summary>
        /// OnBloodA1cArrivedUnsafe from data transmit handle.
        /// </summary>
        /// <param name="sender">
        /// sender.
        /// data center handle.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void OnBloodA1cArrivedUnsafe(object sender, DataCenterHandleBloodA1cArrivedEventArgs e)
        {
            AnalyzerResults analyzerResults = null;
            ErrorCountResult errorCountResult = null;
            bool isSuccess = false;
            try
            {
                try
                {                
                    errorCountResult = NativeDataTransConverter.ToErrorCountResult(e.Ctr);
                    analyzerResults = this.CheckAndConvertResult(e.Ctr);                
                    if (null == analyzerResults)
                    {
                        DelegateHelper.RaiseEvent(this.ErrorCtrArrived, this, new ErrorCountResultEventArgs(errorCountResult));

                        // The ErrorCtrArrived case counts as not successful, so the finally below
                        // logs it as well.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }

                    return;
                }

                this.RaiseAnalyzerMulModeResultsArrived(analyzerResults, e.Ctr.Info.SampleInnerID);
                isSuccess = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, 
                    "DataCenterChannel.OnBloodA1cArrivedUnsafe:isSuccess is {0}, sender is {1}, e is {2}.",
                    isSuccess, sender, e);
            }
        }

        /// <summary>
        /// Raise analyzer result arrived event.
        /// </summary>
        /// <param name="result">
        /// result.
        /// </param>
        /// <param name="innierID">
        /// inner ID.
        /// </param>
        private void RaiseAnalyzerResultArrived(
            AnalyzerResult result,
            string innierID)
        {
            EventHandler<BaseResultEventArgs> resultArrivedHandler = null;
            bool isSuccess = false;
            try
            {
                resultArrivedHandler = this.BloodCtrArrived;
                DelegateHelper.RaiseEvent(
                    resultArrivedHandler,
                    this,
                    new AnalyzerResultEventArgs(
                        result,
                        null,
                        innierID,
                        false));
                // isSuccess only says whether a subscriber existed. A result raised with no
                // subscriber is logged.
                isSuccess = null != resultArrivedHandler;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, 
                    "DataCenterChannel.RaiseAnalyzerResultArrived:fail, result is {0}, handler is {1}.",
                    result, resultArrivedHandler);
            }
        }

        /// <summary>
        /// Raise analyzer result arrived event.
        /// </summary>
        /// <param name="result">
        /// result.
        /// </param>
        /// <param name="innierID">
        /// inner ID.
        /// </param>
        private void RaiseAnalyzerMulModeResultsArrived(
            AnalyzerResults result,
            string innierID)
        {
            EventHandler<BaseResultEventArgs> resultArrivedHandler = null;
            bool isSuccess = false;
            try
            {
                resultArrivedHandler = this.BloodCtrArrived;
                DelegateHelper.RaiseEvent(
                    resultArrivedHandler,
                    this,
                    new AnalyzerResultsEventArgs(
                        result,
                        null,
                        innierID,
                        false));
                // As above, isSuccess only reflects whether a subscriber existed.
                isSuccess = null != resultArrivedHandler;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, 
                    "DataCenterChannel.RaiseAnalyzerMulModeResultsArrived:fail, result is {0}, handler is {1}.",
                    result, resultArrivedHandler);
            }
        }

        /// <summary>
        /// OnEvtA1cIvdCapabilityArrived.
        /// </summary>
        /// <param name="sender">
        /// sender.
        /// </param>
        /// <param name="e">
        /// e.
        /// </param>
        private void OnEvtA1cIvdCapabilityArrived(object sender, DataCenterHandleA1cIvdCapabilityArrivedEventArgs e)
        {
            EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs> currentHandler = null;
            bool isSuccess = false;
            try
            {
                currentHandler = this.A1cIvdCapabilityArrived;
                if (null == currentHandler)
                {
                    return;
                }

                // Called directly, not through DelegateHelper. A subscriber's exception reaches
                // the handle after the finally logs it.
                currentHandler(this, e);
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("DataCenterHandle.OnEvtA1cIvdCapabilityArrived:fail, handle is {0}, e is {1}, currentHandler is {2}, isSuccess is {3}.",
                        this.handle, e, currentHandler, isSuccess);
                }
            }
        }

        /// <summary>
        /// Get ref limit flag.
        /// </summary>
        /// <param name="param">
        /// queried param
        /// </param>
        /// <returns>
        /// ref limit flag.
        /// </returns>
        protected static DataTransNativeMethods.RefLimitFlag GetRefLimitFlag(QCParamRefLimit param)
        {
            DataTransNativeMethods.RefLimitFlag refLimitFlag
                = DataTransNativeMethods.RefLimitFlag.None;
            
            // A null parameter gives NONE. With both statuses valid the flag is REF_FLAG_VALID |
            // LIMIT_FLAG_VALID.
            if(null != param )
            {
                if(param.RefStatus == QCParamRefLimitStatus.None )
                {
                    refLimitFlag |= DataTransNativeMethods.RefLimitFlag.Reference;
                }

                if(param.LimitStatus == QCParamRefLimitStatus.None)
                {
                    refLimitFlag |= DataTransNativeMethods.RefLimitFlag.Limit;
                }
            }

            return refLimitFlag;
        }
        
        /// <summary>
        /// Fit crp samples.
        /// </summary>
        /// <param name="analyzerCrpResult">
        /// The analyzerCrpResult.
        /// </param>
        /// <param name="isSaveFrCrpDefault">
        /// The isSaveFrCrpDefault.
        /// </param>        
        internal static void FitCrpResult(AnalyzerCrpResult analyzerCrpResult, bool isSaveFrCrpDefault)
        {
            const string DefaultCrpName = "DefaultCrp";
            const string CrpName = "Crp";
            // Bit 256 in a parameter's Flag marks the first CRP value.
            const int FirstCrpValueFlag = 256;

            // A null result is left alone.
            if (null == analyzerCrpResult)
            {
                return;
            }

            Parameters result = new Parameters();
            // The parameter list is rebuilt in its original order. With the setting off, every
            // DefaultCrp entry is dropped and everything else is kept. With the setting on, every
            // Crp entry whose Flag has bit 256 is dropped and everything else is kept, DefaultCrp
            // included. Names compare case-sensitively, and a parameter with a null Name throws.
            for (int index = 0; index < analyzerCrpResult.Parameters.Count; index++)
            {
                if (!isSaveFrCrpDefault && analyzerCrpResult.Parameters[index].Name.Equals(DefaultCrpName))
                {
                    continue;
                }
                if (!(isSaveFrCrpDefault && analyzerCrpResult.Parameters[index].Name.Equals(CrpName) &&
                    ((int)analyzerCrpResult.Parameters[index].Flag & FirstCrpValueFlag) == FirstCrpValueFlag))
                {
                    result.Add(analyzerCrpResult.Parameters[index]);
                }              
            }
       
            ParamObject param = analyzerCrpResult.Parameters.FirstOrDefault(p => p.Name.Equals(DefaultCrpName));
            // A DefaultCrp is added only when the setting is on, none is present, and the first
            // Crp entry carries bit 256. It copies that entry's result, unit, flags and limits and
            // goes at the end of the list. Example: [Crp flag 256, Crp flag 0] with the setting on
            // gives [Crp flag 0, DefaultCrp]; with it off, both Crp entries stay. If only a later
            // Crp entry carries bit 256, that entry is dropped and nothing is added.
            if (isSaveFrCrpDefault && null == param)
            {
                ParamObject firstCrp = analyzerCrpResult.Parameters.FirstOrDefault(p => p.Name.Equals(CrpName));
                if (null != firstCrp && ((int)firstCrp.Flag & FirstCrpValueFlag) == FirstCrpValueFlag)
                {
                    param = new ParamObject(DefaultCrpName, DefaultCrpName, firstCrp.Result,
                        firstCrp.Result, firstCrp.Result, firstCrp.Unit, firstCrp.Flag, firstCrp.Flag, firstCrp.Flag,
                        firstCrp.High, firstCrp.Low, string.Empty, ParamObjectStatus.None);
                    result.Add(param);
                }
            }

            // The result's parameter list is replaced, not edited in place.
            analyzerCrpResult.Parameters = result;
        }

        /// <summary>
        /// Ack confirm extra keys.
        /// </summary>
        private enum AckConfirmExtraKey
        {
            /// <summary>
            /// ack confirm with ivd serial No.
            /// </summary>
            IvdSerialNo = 0,

            /// <summary>
            /// ack confirm with internal serial No.
            /// </summary>
            InternalSerialNo = 1,
        }
    }
}
