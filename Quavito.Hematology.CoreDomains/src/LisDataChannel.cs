using System;
using System.Collections.Generic;
using System.Globalization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using DataTransNativeMethods = Quavito.Hematology.Libcommport.DataTransNativeMethods;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// LIS data channel
    /// </summary>
    internal class LisDataChannel : IDataChannel
    {
        private ILisSystemProxy proxy; // proxy, in charge of all LIS stuff
        private LisLoggerAdapter proxyLogger; // proxy logger
        private const int HistUnitaryHeight = 150;
        public event EventHandler<AnalyzerQueryEventArgs> QueryWorkSheet;
        public event EventHandler<AnalyzerQueryWorklistEventArgs> QueryWorkSheetMulti;
        public event EventHandler<TubeOrderChangedEventArgs> WorkSheetStateChange;
        public event EventHandler<BaseResultEventArgs> BloodCtrArrived;
        public event EventHandler<ErrorCountResultEventArgs> ErrorCtrArrived;
        public event EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> QCSingleSetArrivedUnsafe;
        public event EventHandler<AnalyzerQCResultEventArgs> BloodQcrArrived;
        public event EventHandler<DataCenterHandleCrpQcrArrivedEventArgs> CrpQcrArrivedUnsafe;
        public event EventHandler<QueryParamResultEventArgs> QueryParamResult;
        public event EventHandler<CRPResultEventArgs> BloodCRPArrivedUnsafe;
        public event EventHandler<DataCenterHandleBloodCRPArrivedEventArgs> ErrorBloodCRPArrivedUnsafe;
        public event EventHandler<DataCenterHandleStartCountingEventArgs> StartCounting;
        public event EventHandler<SmearResultEventArgs> SmearResultArrived;
        public event EventHandler<DataCenterHandleSmearResultArrivedEventArgs> ErrorSmearResultArrived;
        public event EventHandler<NetStateEventArgs> NetStateChanged;
        public event EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs> ConfirmIvdSerialno;
        public event EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs> A1cIvdCapabilityArrived;
        public event EventHandler<AnalyzerThirdPartyScanningQueryEventArgs> AnalyzerThirdPartyScanningQueryWorkSheet;
        /// <summary>
        /// Gets a value indicating whether ack with inner ID.
        /// </summary>
        /// <value><c>true</c> if ack with inner ID; otherwise, <c>false</c>.</value>
        public bool AckWithInnerID
        {
            // Always false, so acknowledgements never carry the inner ID.
            get { return false; }
        }

        /// <summary>
        /// Gets the net state.
        /// </summary>
        /// <value>The net state.</value>
        public NetState NetState
        {
            get
            {
                lock (this)
                {
                    // A null proxy means the channel was never opened or has been closed.
                    if (proxy == null)
                    {
                        return NetState.None;
                    }

                    switch (proxy.LisState)
                    {
                        case LisStreamState.Work:
                            return NetState.OnLine;
                        // Connecting and any unknown state count as disconnected. Only Connected
                        // and Handshaken are Normal.
                        case LisStreamState.Idel:
                        default:
                            return NetState.OffLine;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the version status.
        /// </summary>
        /// <value>The version status.</value>
        public VersionStatus VersionStatus
        {
            get { return VersionStatus.Equal; }
        }

        /// <summary>
        /// Gets the active ivds.
        /// </summary>
        /// <value>The active ivds.</value>
        public IList<string> ActiveIvds
        {
            // A new empty list is returned on each call, so changes made by a caller are not kept.
            get { return new List<string>(); }
        }

        /// <summary>
        /// Opens the specified ip.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <param name="port">The port.</param>
        /// <param name="receviveDir">The recevive dir.</param>
        /// <param name="sendDir">The send dir.</param>
        /// <param name="dataDirPath">The data dir path.</param>
        /// <param name="type">The type.</param>
        /// <param name="protocolType">Type of the protocol.</param>
        /// <returns>true if succeed.</returns>
        public bool Open(string ip, int port, string receviveDir, string sendDir, string dataDirPath, InstrumentType type = InstrumentType.BC7500B, string protocolType = "")
        {
            if (string.IsNullOrEmpty(ip))
            {
                throw new ArgumentNullException("ip");
            }

            // Port 0 and 65535 are both accepted.
            if (port < 0 || port > 65535)
            {
                throw new ArgumentException("invalid port");
            }

            // A second Open while a proxy exists fails without changes. Close must be called
            // before reopening.
            if (proxy != null)
            {
                return false;
            }

            // The logger is named per endpoint, for example "Analyzer_<ip>_<port>", so each
            // connection logs separately.
            proxyLogger = LisServicePlatformHelper.CreateLisLogger(string.Format(CultureInfo.CurrentCulture, "Analyzer_{0}_{1}", ip, port), LisLoggerOptions.Phase1AnalyzerOptions);

            ////open comm port connection
            var info = new CommunicationInfo( // no matter it's server or client, ip/port has to be passed in more or less
                CommunicationChannel.TcpClient, "BC6800HL7V6", CommunicationEncoding.Default, ip, port, true, 10000, CommunicationGraphData.None, CommunicationGraphData.None, 0);

            // The handlers are attached before Run, so anything the proxy raises while starting is
            // not lost.
            this.proxy = new LisSystemProxy(proxyLogger);
            this.proxy.QueryArrived += new EventHandler<QueryArrivedEventArgs>(OnProxyQueryArrived);
            this.proxy.ResultArrived += new EventHandler<ResultArrivedEventArgs>(OnProxyResultArrived);
            var ret = this.proxy.Run(LisServicePlatformHelper.ConvertCommuncationInfoToLisEnvironment(info, string.Empty));

            if (ret)
            {
                return true;
            }

            // A failed Run still leaves a proxy and a logger. Close disposes them and resets the
            // fields, so a later Open can try again.
            this.Close();
            return false;
        }

        /// <summary>
        /// Sets the instrument serl no.
        /// </summary>
        /// <param name="serlNo">The serl no.</param>
        public void SetInstrumentSerlNo(string serlNo)
        {
            //do nothing
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            if (proxy != null)
            {
                // Removing a new delegate instance works because delegate equality compares target
                // and method, not reference.
                proxy.QueryArrived -= new EventHandler<QueryArrivedEventArgs>(OnProxyQueryArrived);
                proxy.ResultArrived -= new EventHandler<ResultArrivedEventArgs>(OnProxyResultArrived);

                proxy.Dispose();
                // Nulling the fields lets Close run more than once and makes NetState report None.
                proxy = null;
            }

            if (proxyLogger != null)
            {
                proxyLogger.Dispose();
                proxyLogger = null;
            }
        }

        /// <summary>
        /// Updates the QCLJSigalSet.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Reason result.</returns>
        public ReasonResult UpdateQCLJSingalSet(QCLJSetData data)
        {
            return ReasonResult.Empty;
        }

        public DataTransNativeMethods.AckCorrectCrp? CorrectCrpResult(DataTransNativeMethods.CmdCorrectCrp cmd)
        {
            return null;
        }

        /// <summary>
        /// Synchronizes the time.
        /// </summary>
        /// <returns>Whether succeed.</returns>
        public bool SynchronizeTime()
        {
            //do nothing
            return false;
        }

        /// <summary>
        /// Datas the center confirm smear result.
        /// </summary>
        /// <param name="analyzerResult">The analyzer result.</param>
        /// <param name="innerID">The inner ID.</param>
        /// <returns>returns true if update result successfully.</returns>
        public bool DataCenterConfirmSmearResult(AnalyzerSmearResult analyzerResult, string innerID)
        {
            //do nothing
            return false;
        }

        /// <summary>
        /// Confirms the error smear result.
        /// </summary>
        /// <param name="evtSmearResult">The evt smear result.</param>
        /// <returns>
        /// true if update result successfully.
        /// </returns>
        public bool DataCenterConfirmErrorSmearResult(DataTransNativeMethods.EvtSmearResult evtSmearResult)
        {
            //do nothing
            return false;
        }

        /// <summary>
        /// Datas the center synchronize QC out of control status.
        /// </summary>
        /// <param name="instrumntQCStatus">The instrumnt QC status.</param>
        /// <returns>Whether succeed.</returns>
        public bool DataCenterSynchronizeQCOutOfControlStatus(QCInstumentOutOfControlStatus instrumntQCStatus)
        {
            //do nothing
            return false;
        }

        /// <summary>
        /// Datas the center confirm error crp result.
        /// </summary>
        /// <param name="ctrCRP">The control crp.</param>
        /// <returns>returns true if update result successfully.</returns>
        public bool DataCenterConfirmErrorCRPResult(DataTransNativeMethods.CtrCRP ctrCRP)
        {
            //do nothing
            return false;
        }

        /// <summary>
        /// Datas the center confirm CRP result.
        /// </summary>
        /// <param name="analyzerResult">The analyzer result.</param>
        /// <param name="innerID">The inner ID.</param>
        /// <returns>returns true if update result successfully.</returns>
        public bool DataCenterConfirmCRPResult(AnalyzerCrpResult analyzerResult, string innerID)
        {
            //do nothing
            return false;
        }

        /// <summary>
        /// Datas the center confirm CTR result.
        /// </summary>
        /// <param name="analyzerResult">The analyzer result.</param>
        /// <param name="innerID">The inner id.</param>
        /// <returns>returns true if update result successfully.</returns>
        public bool DataCenterConfirmCtrResult(object analyzerResult, string innerID)
        {
            //do nothing
            return false;
        }

        /// <summary>
        /// Datas the center confirm error CTR result.
        /// </summary>
        /// <param name="errorCountResult">The error count result.</param>
        /// <returns>returns true if update result successfully.</returns>
        public bool DataCenterConfirmErrorCtrResult(ErrorCountResult errorCountResult)
        {
            //do nothing
            return false;
        }

        /// <summary>
        /// Datas the center confirm blood qc single set result.
        /// </summary> 
        /// <param name="cmd">The CMD.</param>
        /// <param name="isOk">if set to <c>true</c> [is ok].</param>
        /// <returns>Whether succeed.</returns>
        public bool DataCenterConfirmQCSingleSetResult(DataTransNativeMethods.CmdSetCommonQcLjSingleFile cmd, bool isOk)
        {
            //do nothing
            return false;
        }

        /// <summary>
        /// Datas the center confirm blood qcr result.
        /// </summary>
        /// <param name="analyzerQCResult">The analyzer QC result.</param>
        /// <param name="innerID">The inner ID.</param>
        /// <param name="testTime">The testTime.</param>
        /// <returns> returns true if update result successfully.</returns>
        public bool DataCenterConfirmQcrResult(AnalyzerQCResult analyzerQCResult, string innerID, DateTime? testTime)
        {
            //do nothing
            return false;
        }

        private void OnProxyResultArrived(object sender, ResultArrivedEventArgs e)
        {
            var succeed = false;
            AnalyzerResult record = null;
            LisQCResult qcResult = null;
            try
            {
                record = e.Result as AnalyzerResult;
                qcResult = e.Result as LisQCResult;

                // ignore QCResult of VI-QC
                if (qcResult != null && qcResult.QualityInfo != null
                    && qcResult.QualityInfo.QCType != QCType.LJ)
                {
                    // Returning before succeed is set means filtered non-standard QC results are
                    // also logged as failures. A QC result with null QualityInfo is not filtered.
                    return;
                }

                if (record != null)
                {
                    // The record is adjusted in place before subscribers see it.
                    this.FitResult(record);
                    DelegateHelper.RaiseEvent(this.BloodCtrArrived, this, new AnalyzerResultEventArgs(record, null, string.Empty, false));
                    // succeed is set only after the event returns, so an exception from a handler
                    // is logged here and then propagates to the proxy.
                    succeed = true;
                }

                // Not an else branch: both checks run, so a result that casts to both types raises
                // both events.
                if (qcResult != null)
                {
                    var analyzerQcResult = new AnalyzerQCResult(qcResult.QualityInfo, qcResult.ResultInfo, CountChannelType.Default);
                    DelegateHelper.RaiseEvent(this.BloodQcrArrived, this, new AnalyzerQCResultEventArgs(analyzerQcResult, string.Empty, false));
                    succeed = true;
                }
            }
            finally
            {
                if (!succeed)
                {
                    TraceLogger.RecordInfo("LisDataChannel.OnProxyResultArrived:fail, result is {0}, qcresult is {1}, e.Result is {2}.", record, qcResult, e.Result);
                }
            }
        }

        private void FitResult(AnalyzerResult result)
        {
            var analyzeInfo = result.AnalyzeInfo;
            // The instrument type is always rederived from ParaVersion, replacing any value the
            // proxy set.
            analyzeInfo.InstrumentType = AnalyseInfoHelper.GetsInstrumentType(analyzeInfo.ParaVersion);

            var graphData = result.GraphData;
            if (graphData != null && graphData.Histos != null)
            {
                foreach (var key in graphData.Histos.Keys)
                {
                    // Every histogram gets the same unitary height of 150, whatever its key.
                    graphData.Histos[key].UnitaryHeight = HistUnitaryHeight;
                }
            }

            // The scatter is generated whenever graph data exists, even when it has no histograms.
            if (graphData != null)
            {
                graphData.GeneratePltOScatter();
            }
        }

        private void OnProxyQueryArrived(object sender, QueryArrivedEventArgs e)
        {
            var successfully = false;
            AnalyzerQuery query = null;
            var hasQueryEventHandler = false;
            AnalyzerQueryEventArgs args = null;
            var resp = new AnalyzerResponse();
            try
            {
                query = e.Query as AnalyzerQuery;
                var ctrlID = query == null ? null : query.CtrlID;
                var realCtrlID = ctrlID ?? -1000000;

                if (query == null || ctrlID == null)
                {
                    return;
                }

                // Without a QueryWorkSheet handler, no worksheet data can be supplied, so the
                // query is answered with the empty response.
                hasQueryEventHandler = this.QueryWorkSheet != null;

                if (!hasQueryEventHandler)
                {
                    return;
                }

                args = new AnalyzerQueryEventArgs(query);
                DelegateHelper.RaiseEvent(this.QueryWorkSheet, this, args);

                // realCtrlID equals ctrlID here, because a null control ID has already returned.
                resp.AckCtrlID = realCtrlID;
                resp.SampleInfo = args.SampleInfo;
                // The handler must set args.SampleInfo, or this line throws. The sample ID is
                // always taken from the query, replacing whatever the handler put there.
                resp.SampleInfo.SampleID = query.SampleID;
                resp.PatientInfo = args.PatientInfo;
                resp.IsOk = args.IsOk;
                var analyzeInfo = new AnalyseInfo();
                analyzeInfo.AnalyseMode = args.AnalyzeMode;
                analyzeInfo.SampleMode = args.SampleMode;
                analyzeInfo.BloodMode = args.BloodMode;
                resp.AnalyzeInfo = analyzeInfo;

                // Success is only what the handler reports. A false IsOk is still sent back, but
                // the call is also logged as a failure.
                successfully = args.IsOk;
            }
            finally
            {
                if (!successfully)
                {
                    TraceLogger.RecordInfo("LisDataChannel.OnProxyQueryArrived:fail, this is {0}, sender is {1}, e is {2}, arg is {3}, query is {4}, hasQueryEventHandler is {5}.", this, sender, e, args, query, hasQueryEventHandler);
                }

                // This always runs, so the proxy always gets a response marked handled, even on
                // the early returns. With no query, no control ID or no handler, the response is a
                // fresh AnalyzerResponse that nothing here has filled in.
                e.Response = resp;
                e.Handled = true;
            }
        }
    }
}
