/*
 * Connects a hematology slide scanner, which exchanges files through a file-based LIS proxy, to
 * the rest of the system through the IDataChannel interface. Open creates a logger and the proxy,
 * attaches private handlers to the proxy's query and result events, and starts the proxy on the
 * receive and send directories. Close undoes these steps and can be called more than once. Each
 * incoming scanning result gets the owning instrument's identity and is raised on its own as
 * BloodCtrArrived. Incoming worklist queries go to AnalyzerThirdPartyScanningQueryWorkSheet
 * handlers, and their responses are written back onto the proxy's event args. Apart from NetState,
 * the other interface methods and properties do nothing or return fixed values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Utility;

// 血球的 IDataChannel 实现
namespace Quavito.Hematology.CoreDomains
{
    public class HemaDataChannel : IDataChannel
    {
        public event EventHandler<AnalyzerQueryEventArgs> QueryWorkSheet;

        public event EventHandler<AnalyzerQueryWorklistEventArgs> QueryWorkSheetMulti;

        public event EventHandler<TubeOrderChangedEventArgs> WorkSheetStateChange;

        /// <summary>
        /// Raised once for each incoming scanning result that has analysis info, and each result is
        /// wrapped in its own AnalyzerResults.
        /// </summary>
        public event EventHandler<BaseResultEventArgs> BloodCtrArrived;

        public event EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> QCSingleSetArrivedUnsafe;

        public event EventHandler<AnalyzerQCResultEventArgs> BloodQcrArrived;

        public event EventHandler<DataCenterHandleCrpQcrArrivedEventArgs> CrpQcrArrivedUnsafe;

        public event EventHandler<QueryParamResultEventArgs> QueryParamResult;

        public event EventHandler<CRPResultEventArgs> BloodCRPArrivedUnsafe;

        public event EventHandler<DataCenterHandleStartCountingEventArgs> StartCounting;

        public event EventHandler<SmearResultEventArgs> SmearResultArrived;

        public event EventHandler<DataCenterHandleCurrentParamUnitArrivedEventArgs> CurrentParamUnitArrived;

        public event EventHandler<NetStateEventArgs> NetStateChanged;

        public event EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs> ConfirmIvdSerialno;

        public event EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs> A1cIvdCapabilityArrived;

        public event EventHandler<ErrorCountResultEventArgs> ErrorCtrArrived;

        public event EventHandler<DataCenterHandleBloodCRPArrivedEventArgs> ErrorBloodCRPArrivedUnsafe;

        public event EventHandler<DataCenterHandleSmearResultArrivedEventArgs> ErrorSmearResultArrived;

        /// <summary>
        /// Raised from OnProxyQueryArrived with all queries of one request. When it returns,
        /// whatever the handlers put in the args' Responses is sent back as the proxy's reply.
        /// </summary>
        public event EventHandler<AnalyzerThirdPartyScanningQueryEventArgs> AnalyzerThirdPartyScanningQueryWorkSheet;

        internal HemaDataChannel(IIVD srcIvd)
        {
            // This check means ivd is set for the whole life of the channel, because the field is
            // readonly.
            if (srcIvd == null)
            {
                throw new ArgumentNullException("srcIvd");
            }

            this.ivd = srcIvd;
        }

        public void SetInstrumentSerlNo(string serlNo)
        {
        }

        public ReasonResult UpdateQCLJSingalSet(QCLJSetData data)
        {
            return ReasonResult.Empty;
        }

        public DataTransNativeMethods.AckCorrectCrp? CorrectCrpResult(DataTransNativeMethods.CmdCorrectCrp cmd)
        {
            return null;
        }

        public bool SynchronizeTime()
        {
            return false;
        }

        public bool DataCenterConfirmSmearResult(AnalyzerSmearResult analyzerResult, string innerID)
        {
            return false;
        }

        public bool DataCenterConfirmErrorSmearResult(DataTransNativeMethods.EvtSmearResult evtSmearResult)
        {
            return false;
        }

        public bool DataCenterConfirmErrorCRPResult(DataTransNativeMethods.CtrCRP ctrCRP)
        {
            return false;
        }

        public bool DataCenterConfirmCRPResult(AnalyzerCrpResult analyzerResult, string innerID)
        {
            return false;
        }

        public bool DataCenterConfirmCtrResult(object analyzerResult, string innerID)
        {
            return false;
        }

        public bool DataCenterConfirmErrorCtrResult(ErrorCountResult errorCountResult)
        {
            return false;
        }

        public bool DataCenterConfirmQCSingleSetResult(DataTransNativeMethods.CmdSetCommonQcLjSingleFile cmd, bool isOk)
        {
            return false;
        }

        public bool DataCenterConfirmQcrResult(AnalyzerQCResult analyzerQCResult, string innerID, DateTime? testTime)
        {
            return false;
        }

        public bool DataCenterSynchronizeQCOutOfControlStatus(QCInstumentOutOfControlStatus instrumntQCStatus)
        {
            return false;
        }

        public bool AckWithInnerID
        {
            get { return false; }
        }

        public NetState NetState
        {
            get
            {
                lock (this)
                {
                    // A null proxy means Open has not succeeded or Close has run, and this case is
                    // reported as None rather than OffLine.
                    if (null == this.proxy)
                    {
                        return NetState.None;
                    }

                    var state = this.proxy.LisState;
                    // Only Work and Idel count as online, and every other proxy state maps to
                    // OffLine.
                    switch (state)
                    {
                        case LisStreamState.Work:
                        case LisStreamState.Idel:
                            return NetState.OnLine;

                        default:
                            return NetState.OffLine;
                    }
                }
            }
        }

        public VersionStatus VersionStatus
        {
            get { return VersionStatus.Equal; }
        }

        public IList<string> ActiveIvds
        {
            // A new empty list is created on every read, so a caller who changes it does not
            // affect later reads.
            get { return new List<string>(); }
        }

        public bool Open(string ip, int port, string receiveDir, string sendDir, string dataDirPath, InstrumentType type, string protocolType = "")
        {
            // Both directories must be non-empty. These checks run before the already-open test,
            // so bad arguments throw even when a proxy exists.
            if (string.IsNullOrEmpty(receiveDir))
            {
                throw new ArgumentException("invalid recvdir");
            }

            if (string.IsNullOrEmpty(sendDir))
            {
                throw new ArgumentException("invalid senddir");
            }

            // A second Open while a proxy exists returns false and leaves the running proxy
            // untouched.
            if (null != this.proxy)
            {
                return false;
            }

            // The logger name includes the port, so port 5000 gives "HemaAnalyzer_5000".
            this.proxyLogger = LisServicePlatformHelper.CreateLisLogger(
                    string.Format(
                            CultureInfo.CurrentCulture,
                            "HemaAnalyzer_{0}",
                            port),
                    LisLoggerOptions.LisClientOptions);

            // 串口协议后使用文件的
            this.proxy = new HemaFileLisSystemProxy(
                    this.proxyLogger,
                    Path.Combine(dataDirPath, "Log\\HemaLog"));

            // Handlers are attached before Run, so no event raised during or right after start-up
            // is missed.
            this.proxy.QueryArrived += this.OnProxyQueryArrived;
            this.proxy.ResultArrived += this.OnProxyResultArrived;

            // Run gets a file environment built from the receive and send directories. dataDirPath
            // only decides the proxy's log folder.
            var result = this.proxy.Run(LisServicePlatformHelper.CreateFileLisEnvironment(receiveDir, sendDir));
            if (result)
            {
                return true;
            }
            else
            {
                // Close detaches the handlers and disposes both the proxy and the logger. A failed
                // Open therefore leaves the channel unopened, and Open can be tried again.
                this.Close();

                return false;
            }
        }

        public void Close()
        {
            // Each resource is checked and set to null separately, so Close does no harm on a
            // channel that was never opened or is already closed.
            if (null != this.proxy)
            {
                // Handlers are removed before Dispose, so no proxy event reaches this channel
                // through them from here on.
                this.proxy.QueryArrived -= this.OnProxyQueryArrived;
                this.proxy.ResultArrived -= this.OnProxyResultArrived;

                this.proxy.Dispose();
                this.proxy = null;
            }

            if (null != this.proxyLogger)
            {
                this.proxyLogger.Dispose();
                this.proxyLogger = null;
            }
        }

        private void OnProxyResultArrived(object sender, ResultArrivedEventArgs e)
        {
            if (null == this.ivd)
            {
                return;
            }

            var succeed = false;
            List<AnalyzerThirdPartyScanningResult> hemaScanning = null;
            try
            {
                // Anything other than a non-empty list of scanning results does not count as
                // success and only leads to the log entry in finally.
                hemaScanning = e.Result as List<AnalyzerThirdPartyScanningResult>;
                if (hemaScanning != null && hemaScanning.Count > 0)
                {
                    foreach (var scanningResult in hemaScanning)
                    {
                        // Entries without analysis info are skipped without a log entry. succeed
                        // still becomes true for a non-empty list even if every entry was skipped.
                        var analyzerIndo = scanningResult.GetAnalyseInfo<AnalyseInfoBase>();
                        if (null == analyzerIndo)
                        {
                            continue;
                        }

                        // The sample time is cleared before the result is wrapped, so the raised
                        // result carries no sample time.
                        this.FittingHemaScanningSampleInfo(scanningResult.SampleInfo);
                        // Instrument name, serial number and type come from the channel's ivd and
                        // overwrite whatever the scanning result held.
                        analyzerIndo.InstrumentName = this.ivd.Name;
                        analyzerIndo.InstrumentSerialNo = this.ivd.SerialNo;
                        analyzerIndo.InstrumentType = this.ivd.InstrumentType;
                        var outputResult = new AnalyzerResults(new List<AnalyzerResultBase> { scanningResult }, scanningResult.SampleInfo, scanningResult.PatientInfo, analyzerIndo.AnalyseTime, analyzerIndo.InstrumentSerialNo, analyzerIndo.InstrumentType, analyzerIndo.AnalyseMode, analyzerIndo.InstrumentName, analyzerIndo.TubePosition);
                        // The event is raised inside the loop, one per result. If a handler
                        // throws, the loop stops and succeed stays false. The finally block then
                        // writes the log entry, and the exception propagates.
                        DelegateHelper.RaiseEvent<BaseResultEventArgs>(this.BloodCtrArrived, this, new AnalyzerResultsEventArgs(outputResult, null, string.Empty, false));
                    }

                    succeed = true;
                }                 
            }
            finally
            {
                if (!succeed)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                      "HemaDataChannel.OnProxyResultArrived:fail, result is {0}, e.Result is {1}.",
                      hemaScanning,
                      e.Result);
                }
            }
        }

        /// <summary>
        /// Clears SampleTime on a result's sample info. Null sample info is ignored.
        /// </summary>
        private void FittingHemaScanningSampleInfo(SampleInfo sampleInfo)
        {
            if (null == sampleInfo)
            {
                return;
            }

            sampleInfo.SampleTime = null;
        }

        /// <summary>
        /// Converts gender to one-letter codes. The localized male text or "m" in either case gives
        /// "M", the female counterparts give "F", and anything else gives "U", including null. For
        /// example, "f" becomes "F" and "Unknown" becomes "U".
        /// </summary>
        private void FittingHemaScanningGenderToComm(PatientInfo pi)
        {
            if (null == pi)
            {
                return;
            }

            if (pi.Gender == ResManager.GetString("IDS_SAMPLE_INFO_MALE")
                || (pi.Gender != null && pi.Gender.ToUpper() == "M"))
            {
                pi.Gender = "M";
            }
            else if (pi.Gender == ResManager.GetString("IDS_SAMPLE_INFO_FEMALE")
                || (pi.Gender != null && pi.Gender.ToUpper() == "F"))
            {
                pi.Gender = "F";
            }
            else
            {
                pi.Gender = "U";
            }
        }

        /// <summary>
        /// The finally block always sets e.Response and Handled, so the proxy gets a reply even
        /// after an early return or an exception. In those cases the reply is the empty list
        /// created here.
        /// </summary>
        private void OnProxyQueryArrived(object sender, QueryArrivedEventArgs e)
        {
            var succeed = false;
            List<AnalyzerThirdPartyScanningQuery> query = null;
            var hasQueryEventHandler = false;
            AnalyzerThirdPartyScanningQueryEventArgs arg = null;
            var responses = new List<AnalyzerThirdPartyScanningResponse>();
            var timer = new System.Diagnostics.Stopwatch();
            try
            {
                query = e.Query as List<AnalyzerThirdPartyScanningQuery>;
                if (query == null || query.Count == 0)
                {
                    GenericLogger<TraceLogger>.RecordInfo("HemaDataChannel:OnProxyQueryArrived: query == null || query.Count == 0");
                    return;
                }

                // With no subscriber the method returns before the timer starts. succeed stays
                // false, so the log entry is written and an empty response is still sent.
                hasQueryEventHandler = null != this.AnalyzerThirdPartyScanningQueryWorkSheet;
                if (!hasQueryEventHandler)
                {
                    return;
                }

                timer.Start();
                // Every query is marked HemaSlideScanner before handlers see it.
                query.ForEach(q => q.InstrumentType = InstrumentType.HemaSlideScanner);
                arg = new AnalyzerThirdPartyScanningQueryEventArgs(query);
                DelegateHelper.RaiseEvent(this.AnalyzerThirdPartyScanningQueryWorkSheet, this, arg);

                // Only the patient gender of each response is converted. All other response fields
                // pass through as the handlers set them.
                arg.Responses.ForEach(r => { this.FittingHemaScanningGenderToComm(r.PatientInfo); });
                responses = arg.Responses;
                succeed = true;
            }
            finally
            {
                timer.Stop();

                // A round trip that took 2500 ms is logged even when it succeeded, because 2500 >=
                // TooMuchTimeMs.
                var useTooMuchTime = timer.ElapsedMilliseconds >= TooMuchTimeMs;
                // Logs on failure or slow handling. queryCount is -1 when e.Query was not a list
                // of scanning queries.
                if (!succeed || useTooMuchTime)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                            "HemaLisDataChannel.OnProxyQueryArrived:fail, this is {0}, sender is {1}, e is {2}, arg is {3}, query is {4}, hasQueryEventHandler is {5}, useTooMuchTime is {6}, queryCount is {7}.",
                            this,
                            sender,
                            e,
                            arg,
                            query,
                            hasQueryEventHandler,
                            useTooMuchTime,
                            query != null ? query.Count : -1);
                }

                e.Response = responses;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Threshold in milliseconds at which a query round trip through the handlers is logged as
        /// slow.
        /// </summary>
        private const long TooMuchTimeMs = 2000;

        /// <summary>
        /// Created by Open and owned by this channel. Close disposes it after the proxy, because
        /// the proxy was built with it.
        /// </summary>
        private LisLoggerAdapter proxyLogger;

        /// <summary>
        /// Set by Open and cleared by Close. NetState and Open's already-open check treat null as
        /// closed.
        /// </summary>
        private ILisSystemProxy proxy;

        // 此通道所负责的仪器。
        private readonly IIVD ivd;
    }
}
