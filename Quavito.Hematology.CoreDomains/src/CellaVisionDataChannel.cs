/*
 * Bridges a slide-scanner lab-system proxy to this data channel's events. Open reads the
 * communication config to get a code page, then builds a logger and an object converter on it. It
 * attaches the two handlers and starts the proxy on the given port. Incoming queries go to the
 * third-party scanning query handler, and the first response is returned with its gender
 * normalized. Incoming results that are marked Sending are patched, wrapped in AnalyzerResults and
 * raised to the blood-result handler. Close stops the proxy and detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    public class CellaVisionDataChannel : EmptyDataChannel
    {
        /// <summary>
        /// Created once in the constructor and never reassigned in this class, so the same proxy is
        /// started and stopped across repeated Open and Close calls.
        /// </summary>
        private ICellaVisionLabSystemProxy proxy;
        public CellaVisionDataChannel()
        {
            this.proxy = new CellaVisionLabSystemProxy();
        }

        /// <summary>
        /// Idel and Work both count as online, and every other proxy state reports offline. None is
        /// returned only if the proxy field is null.
        /// </summary>
        public override Quavito.Hematology.CommonTypes.NetState NetState
        {
            get
            {
                lock (this)
                {
                    if (this.proxy == null)
                    {
                        return NetState.None;
                    }
                    switch (proxy.LisState)
                    {
                        case LisStreamState.Idel:
                        case LisStreamState.Work:
                            return NetState.OnLine;
                        default:
                            return NetState.OffLine;
                    }
                }
            }
        }

        /// <summary>
        /// Only port is used here; the other parameters are ignored. The method returns true
        /// whenever Start returns.
        /// </summary>
        public override bool Open(string ip, int port, string receiveDir, string sendDir, string dataDirPath, InstrumentType type, string protocolType = "")
        {
            var serial = ConfigProvider.ReadConfig<CellaVisionCommunicationConfig>();
            var encoding = CellaVisionCommunicationConfig.GetCodePage(serial);
            var logger = new CellaVisionLabSystemLoggerAdapter(encoding);
            var serverArg = new CellaVisionLabSystemServerStartArg
            {
                Port = port,
                EncodingCodePage = encoding,
                Convertor = new CellaVisionObjectConvertor(logger)
            };
            // The logger and the handlers are attached before Start, so requests that arrive just
            // after the server starts are already handled and logged.
            proxy.SetLogger(logger);
            this.RegisterProxyEvents(proxy);
            this.proxy.Start(serverArg);
            return true;
        }

        public override void Close()
        {
            // The proxy is stopped first, then its handlers are detached.
            proxy.Stop();
            this.UnregisterProxyEvents(proxy);
        }

        private void RegisterProxyEvents(ICellaVisionLabSystemProxy targetProxy)
        {
            if (null == targetProxy)
            {
                return;
            }
            // Detaching before attaching means that calling Open again on the same proxy leaves
            // each handler attached once rather than twice.
            this.UnregisterProxyEvents(targetProxy);
            targetProxy.Query += this.OnProxyQuery;
            targetProxy.Notify += this.OnProxyNotify;
        }

        private void UnregisterProxyEvents(ICellaVisionLabSystemProxy targetProxy)
        {
            if (null == targetProxy)
            {
                return;
            }
            targetProxy.Query -= this.OnProxyQuery;
            targetProxy.Notify -= this.OnProxyNotify;
        }

        /// <summary>
        /// Normalizes gender to M, F or U. The localized male or female text, or a case-insensitive
        /// M or F, maps to that letter. Anything else, including null, becomes U; for example "f"
        /// gives "F" and "X" gives "U". A null PatientInfo is left untouched.
        /// </summary>
        private void FittingGenderToComm(PatientInfo pi)
        {
            if (null == pi)
                return;

            //将其他格式的性别，强制转为和组池通讯的格式
            if (pi.Gender == ResManager.GetString("IDS_SAMPLE_INFO_MALE") || (pi.Gender != null && pi.Gender.ToUpper() == "M"))
            {
                pi.Gender = "M";
            }
            else if (pi.Gender == ResManager.GetString("IDS_SAMPLE_INFO_FEMALE") || (pi.Gender != null && pi.Gender.ToUpper() == "F"))
            {
                pi.Gender = "F";
            }
            else
            {
                pi.Gender = "U";
            }
        }

        /// <summary>
        /// Answers a scanning query with patient data. Requests that are not
        /// AnalyzerThirdPartyScanningQuery, or that lack a sample ID or query time, return early
        /// and leave e.Response unset.
        /// </summary>
        private void OnProxyQuery(object sender, CellaVisionLabSystemProxyRequestEventArgs e)
        {
            var stopwatch = new Stopwatch();
            object request = null;
            string sampleID = string.Empty;
            DateTime queryTime = DateTime.MinValue;
            bool isQueryValid = false;
            bool isHandlerValid = false;
            try
            {
                if (null == e)
                {
                    return;
                }
                var client = e.Client;
                request = e.Request;
                var query = request as AnalyzerThirdPartyScanningQuery;
                sampleID = query == null ? string.Empty : query.SampleID;
                queryTime = query == null ? DateTime.MinValue : query.QueryTime;
                // A query counts as valid only when both the sample ID is non-empty and the query
                // time differs from DateTime.MinValue.
                isQueryValid = !string.IsNullOrEmpty(sampleID) && queryTime != DateTime.MinValue;
                if (!isQueryValid)
                {
                    return;
                }
                var handler = this.GetThirdPartyScanningQueryHandler();
                isHandlerValid = null != handler;
                // The stopwatch covers only the handler call and the shaping of the response, and
                // its elapsed milliseconds go into the log below.
                using (ObjectAccessScope<Stopwatch>.Enter(stopwatch, sw => sw.Start(), sw => sw.Stop()))
                {
                    // The query is stamped as coming from the slide scanner before it is passed on
                    // to the handler.
                    query.InstrumentType = InstrumentType.CVSlideScanner;
                    var args = new AnalyzerThirdPartyScanningQueryEventArgs(new List<AnalyzerThirdPartyScanningQuery> { query })
                    {
                        SourceClient = client
                    };
                    DelegateHelper.RaiseEvent(handler, this, args);
                    // Only the first response is used. If the handler produced none, e.Response is
                    // set to null.
                    var response = args.Responses.ElementAtOrDefault(0);
                    this.FittingGenderToComm(null == response ? null : response.PatientInfo);
                    e.Response = response;
                }
            }
            finally
            {
                // Runs on every path, including early returns and exceptions, so each query leaves
                // one log line.
                TraceLogger.RecordInfo("CellaVisionDataChannel.OnProxyQuery:finished, queryTime is {0}, request is {1}, sampleID is {2}, queryTime is {3}, isQueryValid is {4}, isHandlerValid is {5}.",
                    stopwatch.ElapsedMilliseconds, request, sampleID, queryTime, isQueryValid, isHandlerValid);
            }
        }

        /// <summary>
        /// Turns a scanning result sent by the scanner into an AnalyzerResults event. Every field
        /// is read null-safely so that the log in finally has values even when the request is
        /// something else.
        /// </summary>
        private void OnProxyNotify(object sender, CellaVisionLabSystemProxyRequestEventArgs e)
        {
            EventHandler<BaseResultEventArgs> handler = null;
            bool hasArg = false;
            string requestTypeName = string.Empty;
            string sampleID = string.Empty;
            DateTime? analyzeTime = null;
            ScanningResultNotifyType notifyType = ScanningResultNotifyType.None;
            bool needNotify = false;
            long handleUsedTime = 0;
            try
            {
                hasArg = !(null == e);
                //e和e.Request可能为null，通讯层不保证一定有Request
                var request = null == e ? null : e.Request;
                requestTypeName = null == request ? string.Empty : request.GetType().Name;
                var result = null == request ? null : request as AnalyzerThirdPartyScanningResult;
                var sampleInfo = null == result ? null : result.SampleInfo;
                sampleID = null == sampleInfo ? string.Empty : sampleInfo.SampleID;
                var patientInfo = null == result ? null : result.PatientInfo;
                var analyseInfo = null == result ? null : result.AnalyseInfo;
                analyzeTime = null == analyseInfo ? null : analyseInfo.AnalyseTime;
                notifyType = null == result ? ScanningResultNotifyType.None : result.ScanningResultNotifyType;
                var resultSender = null == result ? null : result.Sender;
                handler = this.GetBloodResultArrivedHandler();
                // All four conditions must hold. For example, sample "A1" with an analyse time but
                // a notify type other than Sending is only logged and never raised.
                needNotify = !string.IsNullOrEmpty(sampleID) && analyzeTime.HasValue && notifyType == ScanningResultNotifyType.Sending && handler != null;
                if (!needNotify)
                {
                    return;
                }
                //兼容t135的第三方通讯需要将采样时间为null，申请医师字段为string.Empty，诊断结果字段为string.Empty，否则上送数据报错
                sampleInfo.SampleTime = null;
                sampleInfo.Submiter = string.Empty;
                // A result without patient info gets an empty one, which AnalyzerResults requires.
                if (null == patientInfo)
                {
                    patientInfo = new PatientInfo();
                    result.PatientInfo = patientInfo;
                }
                patientInfo.Diagnosis = string.Empty;
                //处理分析信息为扫片仪发送的值,兼容扫片仪不能发送analyseInfo
                analyseInfo.InstrumentType = InstrumentType.CVSlideScanner;
                // The sender's ID and Facility become the instrument and laboratory names, or
                // empty strings when no sender is present.
                analyseInfo.InstrumentName = resultSender == null ? string.Empty : resultSender.ID;
                analyseInfo.LaboratoryName = resultSender == null ? string.Empty : resultSender.Facility;
                // Built from the objects patched above, so the handler sees the cleared fields and
                // the scanner instrument type.
                var ars = new AnalyzerResults(new List<AnalyzerResultBase> { result }, result.SampleInfo, result.PatientInfo,
                    analyseInfo.AnalyseTime, analyseInfo.InstrumentSerialNo, analyseInfo.InstrumentType,
                    analyseInfo.AnalyseMode, analyseInfo.InstrumentName, analyseInfo.TubePosition);
                var stopwatch = new Stopwatch();
                // The stop callback copies the elapsed milliseconds into handleUsedTime for the
                // log. It stays 0 when nothing is raised.
                using (ObjectAccessScope<Stopwatch>.Enter(stopwatch, sw => sw.Start(), sw => { sw.Stop(); handleUsedTime = sw.ElapsedMilliseconds; }))
                {
                    DelegateHelper.RaiseEvent(handler, this, new AnalyzerResultsEventArgs(ars, null, string.Empty, false));
                }
            }
            finally
            {
                TraceLogger.RecordInfo("CellaVisionDataChannel.OnProxyNotify:finished, handler is {0}, hasArg is {1}, requestTypeName is {2}, sampleID is {3}, analyzeTime is {4}" +
                  ", notifyType is {5}, needNotify is {6}, handleUsedTime is {7}.",
                  handler, hasArg, requestTypeName, sampleID, analyzeTime, notifyType, needNotify, handleUsedTime);
            }
        }
    }
}
