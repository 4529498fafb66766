/*
 * Decides which analysis modes a sample's tube should run and sends those decisions to analyzers,
 * all through one shared instance reached by Instance. Order queries take modes from a special
 * rack order, a tube order, a lis answer or another rack order, and PromptModes folds in what the
 * tube still has to do; ReOrder repeats this for an existing sample and reaches the lis at most
 * once through a shared Lazy. Re-exam requests go the other way: GetFinialReexamAction turns
 * recheck instructions into one combined mode with the lookup tables, FilterRerunMode drops what
 * cannot run, MergeTube and MergeSample build new items, and UpdateTestingInfo removes blocked
 * modes and sends the result. Callers learn outcomes through the five events. Most methods end in
 * a finally block that logs their locals, so values are stored step by step before any early
 * return.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Libcommport;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Holds no per-call state in fields. The four mode tables are filled by field initializers and
    /// only read afterwards, and the private constructor makes Instance the only way in from
    /// outside the class.
    /// </summary>
    public class AnalyzeService : IAnalyzeService
    {
        #region constants

        /// <summary>
        /// Passed as the length cap by AutoCreateTubeOrdersSmpleIDs. GetNextSampleId also compares
        /// its length argument with this value to decide whether an all-nines ID at full length
        /// restarts as "1" or turns its first digit to 0.
        /// </summary>
        private const int MaxSampleIdLength = 20;

        #endregion

        #region fields

        /*
         * all combine modes:
         * first key: source is full combination, value is a dictionary
         * second key: add mode, like R, CR, value is target, like CDNR, CDR, CR, R
         * example: AddCR to CDR -> CDR is modeAddDict["CDR"]["CR"]
         */
        private Dictionary<string, Dictionary<string, string>> modeAddDict = InitModeAddDict();

        /*
         * first key: origin mode, like CDNR, RET, CR, CN, CD, C, C is Count
         * second key: mode to add, like CDNR, RET, CR, C, C is Count
         * value: add mode1 to mode2 to compute final mode
         * example: CDNR add RET: mode1 is CDNR, mode2 is RET.
         */
        private Dictionary<string, Dictionary<string, string>> modeUnionDict = InitModeUnionDict();

        /*
         *  string to mode map is like following:
         *  CDNR to CDNR
         *  CDN to CDN
         *  CDR to CDR
         *  RET to R
         *  CR to CR
         *  CN to CN
         *  CD to CD
         *  C to C
         */
        private Dictionary<string, string> strToModeMap = InitStrToModeMap();

        /// <summary>
        /// Maps a mode string as stored on a sample to the key used by modeAddDict and
        /// modeUnionDict. The only difference from the identity is that "R" becomes "RET".
        /// GetFinialReexamAction indexes it directly, so a mode without an entry throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> modeToStrMap = InitModeToStrMap();

        // we currently use singleton pattern in this service
        private static AnalyzeService instance = new AnalyzeService();

        /// <summary>
        /// Shared shape of the block handlers. Both handlers shown here only read the policy and
        /// the test items and append TubeBlockModesItem entries to blockedItem. GetBlockedToDoItems
        /// removes the collected modes afterwards in one step.
        /// </summary>
        private delegate void BlockAction(TubeBlockActionPolicy policy, TestItems updateTestItems, List<TubeBlockModesItem> blockedItem);

        /// <summary>
        /// Dispatch table from block reason to handler. RuleLimit blocks the modes named in the
        /// policy, and InstrumentLimit blocks every remaining mode. A reason with no entry here is
        /// skipped by GetBlockedToDoItems, so a policy with that reason blocks nothing.
        /// </summary>
        private static readonly Dictionary<TubeBlockModeReason, BlockAction> blockActions = CollectionAdditory.CreateDictionary<TubeBlockModeReason, BlockAction>(
            TubeBlockModeReason.RuleLimit, (BlockAction)BlockByRuleLimit,
            TubeBlockModeReason.InstrumentLimit, (BlockAction)BlockByTinyLimit);

        #endregion

        #region constructors

        /// <summary>
        /// Private, so code outside the class reaches the service only through Instance. No setup
        /// is needed here because every field has an initializer.
        /// </summary>
        private AnalyzeService()
        {
        }

        #endregion

        #region Delegates and Events

        /// <summary>
        /// Raised by DetermineNeedManualCheck, and only when the collected status reports
        /// NeedManualCheck.
        /// </summary>
        public event EventHandler<SampleNeedManualCheckEventArgs> SampleNeedManualCheck;

        /// <summary>
        /// Raised after AutoUpdateTestingInfo, ManualReviseTestItems or CheckAndResmear change
        /// testing info. It is also raised when no tube was found, with OPERATEERROR_INVALID as the
        /// error.
        /// </summary>
        public event EventHandler<SampleUpdateTestingInfoEventArgs> SampleTestingInfoUpdated;

        /// <summary>
        /// Raised when relating a sample changed the tube's querying status and the analyzer's sync
        /// returned test items.
        /// </summary>
        public event EventHandler<SyncTubeModeWhenRelateSampleEventArgs> SyncTubeModeWhenRelateSample;

        /// <summary>
        /// Handlers report through IsRelateValid on the shared args. CheckValidation returns that
        /// flag as the handlers leave it.
        /// </summary>
        public event EventHandler<CheckValidationEventArgs> CheckRelateSampleValidation;

        /// <summary>
        /// Raised from the finally blocks of QueryOrder and ReOrder through RaiseLisQueryFail,
        /// unless the lis call succeeded and reported no HasASResponse.
        /// </summary>
        public event EventHandler<LisQueryFailEventArgs> LisQueryFail;

        #endregion

        #region properties

        public static IAnalyzeService Instance
        {
            get
            {
                // Returns the object made by the static field initializer. The class offers no way
                // to replace it.
                return AnalyzeService.instance;
            }
        }

        #endregion

        #region publics

        /// <summary>
        /// Returns the sample already bound to the tube, but only if the
        /// CheckRelateSampleValidation handlers accept it and it matches sampleID and itemType. A
        /// rejected sample is unbound from the tube first, so a later call on the same tube finds
        /// nothing. The result is null when the tube is not a Tube or has no ISample bound.
        /// </summary>
        public ISample FindRelateSample(ITube relateTube, string sampleID, ItemType itemType)
        {
            var checkedTube = relateTube as Tube;
            var checkedSample = checkedTube != null ? checkedTube.TubeBasicAccess as ISample : null;
            if (checkedSample != null && !this.CheckValidation(checkedSample))
            {
                checkedTube.UnrelateSampleToTube();
                checkedSample = null;
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.FindRelateSample: RelateSample is invalid, Sample is {0}, Tube is {1}",
                    checkedSample, checkedTube);
            }

            return checkedSample != null && checkedSample.IsIdentified(sampleID, itemType) ? checkedSample : null;
        }

        /// <summary>
        /// Binds tubeOrder to the tube and returns the order the tube held before. If tube is not a
        /// Tube, nothing is bound and null is returned. If tubeOrder is not a TubeOrder, it reaches
        /// RelateTubeOrder as null.
        /// </summary>
        public ITubeOrder RelateTubeOrderToTube(ITubeOrder tubeOrder, ITube tube)
        {
            var checkedTubeOrder = tubeOrder as TubeOrder;
            var checkedTube = tube as Tube;

            TubeOrder oldTubeOrder = null;
            try
            {
                if (checkedTube != null)
                {
                    oldTubeOrder = checkedTube.RelateTubeOrder(checkedTubeOrder);
                }

                return oldTubeOrder;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.RelateTubeOrderToTube:finished, tubeOrder is {0}, tube is {1}, oldTubeOrder is {2}.",
                    tubeOrder, tube, oldTubeOrder);
            }
        }

        public bool RelateSampleToTube(
            ISample sample,
            ITube tube,
            TubeInstrumentQueryingStatus statusBefore,
            bool addExtraSmear,
            bool skipAnalyze,
            bool isDirectOrder)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (tube == null)
            {
                throw new ArgumentNullException("tube");
            }

            // The null checks above are the only ones; the internal overload assumes sample and
            // tube are set.
            var sampleAnalyzeSpecification = AnalyzeHelper.GetSampleAnalyzeSpecification();
            return this.RelateSampleToTube(sample, tube, sampleAnalyzeSpecification, statusBefore, addExtraSmear, skipAnalyze, isDirectOrder);
        }

        /// <summary>
        /// Binds the sample to the tube on the tube's own analyzer, and returns false when that
        /// analyzer is not an Analyzer. When addExtraSmear is set, a smear may be added, but only
        /// to a clone of the sample's remaining items. Only auto systems send that clone; other
        /// systems send the sample's own items, so any added smear does not reach the analyzer for
        /// them. After binding, the tube's querying status is compared with statusBefore and the
        /// modes are synced if it changed.
        /// </summary>
        internal bool RelateSampleToTube(
            ISample sample,
            ITube tube,
            SampleAnalyzeSpecification specification,
            TubeInstrumentQueryingStatus statusBefore,
            bool addExtraSmear,
            bool skipAnalyze,
            bool isDirectOrder)
        {
            bool addExtraSmearRes = false;
            bool unexpectedDispatching = false;
            bool isAutoExamSystem = false;
            ITest test = null;
            SampleInfo si = null;
            PatientInfo pi = null;
            AnalyseInfo ai = null;
            TestItems sampleTestItems = null;
            bool relateRes = false;

            try
            {
                var analyzer = tube.Analyzer as Analyzer;
                if (analyzer == null)
                {
                    return false;
                }

                unexpectedDispatching = sample.UnexpectedDispatch;
                isAutoExamSystem = analyzer.IsAutoSystem;
                test = sample.GetCurrentTest(TestType.BloodRoutine);

                // si, pi, ai and test are read here only so that the finally block can log them.
                si = sample.SampleInfo;
                pi = sample.PatientInfo;
                ai = test == null ? new AnalyseInfo() : (AnalyseInfo)test.AnalyseInfo;
                sampleTestItems = sample.RemainTestItemsInfo;
                // AddExtraSmear gets this clone, not the sample's own TestItems object.
                TestItems tempTestItems = (TestItems)sampleTestItems.Clone();

                if (addExtraSmear)
                {
                    addExtraSmearRes = AddExtraSmear(sample, tube, tempTestItems, specification);
                }

                // On non-auto systems the clone is replaced by the sample's own items, whatever
                // AddExtraSmear did to it.
                if (!isAutoExamSystem)
                {
                    tempTestItems = sampleTestItems;
                }

                relateRes = analyzer.RelateSampleToTubeInternal(tube as Tube, sample as ITubeBasicAccess, unexpectedDispatching, tempTestItems, skipAnalyze, TubeType.Normal);
                // Must run after RelateSampleToTubeInternal, because it compares the tube's
                // querying status after binding with statusBefore, which the caller took before
                // binding.
                this.CheckAndSyncModeWhenRelateSampleToTube(sample, analyzer, tube as Tube, statusBefore);
                return relateRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.RelateSampleToTube:finished, sample is {0}, tube is {1}, unexpectedDispatching is {2}, isAutoExamSystem is {3}, test is {4}, si is {5}, pi is {6}, ai is {7}, sampleTestItems is {8}, relateRes is {9},addExtraSmearRes is {10},addExtraSmear is {11}",
                    sample,
                    tube,
                    unexpectedDispatching,
                    isAutoExamSystem,
                    test,
                    si,
                    pi,
                    ai,
                    sampleTestItems,
                    relateRes,
                    addExtraSmearRes,
                    addExtraSmear);
            }
        }

        /// <summary>
        /// Unbinds every tube the analyzer finds for the sample's ID and item type on the work day
        /// of the sample's creation time. Does nothing when analyzer is not an Analyzer. The tube
        /// list is kept outside the try block so the finally block can log it.
        /// </summary>
        public void UnrelateSampleToTube(ISample sample, IAnalyzer analyzer)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            SampleInfo si = null;
            WorkDay workDay = null;
            var tubes = new List<Tube>();
            try
            {
                var analyzerInternal = analyzer as Analyzer;
                if (analyzerInternal == null)
                {
                    return;
                }

                si = sample.SampleInfo;
                workDay = WorkDayHelper.ComputeWorkDay(si.CreateTime);

                tubes = analyzerInternal.FindTube(workDay, si.SampleID, si.ItemType);
                tubes.ForEach(t => analyzerInternal.UnrelateSampleToTubeInternal(t));
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.UnrelateSampleToTube:finished, sample is {0}, analyzer is {1}, si is {2}, workDay is {3}, tubes is {4}.",
                    sample,
                    analyzer,
                    si,
                    workDay,
                    string.Join("+", tubes));
            }
        }

        /// <summary>
        /// Answers a slide scanner's order query from the sample's current blood routine test.
        /// Scanning mode and extra number depend only on the query and config, so they are computed
        /// first and go into failure answers too. The answer is ResponseFail when the sample is
        /// null, has no blood routine report, or the report has no current blood routine test.
        /// </summary>
        public AnalyzerThirdPartyScanningResponse QueryThirdPartyScanningOrder(
            AnalyzerThirdPartyScanningQuery query,
            ISample sample,CellaVisionOrderSetupConfig cellaVisionOrderSetupConfig)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ITest bloodRoutineTest = null;
            try
            {
                var response = new AnalyzerThirdPartyScanningResponse();
                var scanningModeNumber = this.GetScanningModeExtraNumber(query, cellaVisionOrderSetupConfig);
                var scanningMode = this.GetScanningAnalyzeMode(query, cellaVisionOrderSetupConfig);

                // These fields reach the caller only on success. Every failure path returns a
                // separate object built by ResponseFail from the same query, number and mode.
                response.IsOK = false;
                response.AckCtrlID = query.CtrlID;
                response.ScanningMode = scanningMode;
                response.InstrumentName = query.InstrumentName;
                response.LisName = query.LisName;
                response.QueryTime = query.QueryTime;
                response.ScanningModeExtraNumber = scanningModeNumber;

                if (sample == null)
                {
                    return AnalyzerThirdPartyScanningResponse.ResponseFail(query, scanningModeNumber, scanningMode);
                }

                var si = sample.SampleInfo;
                response.SampleInfo = si;
                response.PatientInfo = sample.PatientInfo;

                var report = sample.GetReport(ReportType.BloodRoutine);
                if (report == null)
                {
                    return AnalyzerThirdPartyScanningResponse.ResponseFail(query, scanningModeNumber, scanningMode);
                }

                var currentTests = report.CurrentTests;
                bloodRoutineTest = currentTests.FirstOrDefault(t => t.Type == TestType.BloodRoutine);
                if (bloodRoutineTest == null)
                {
                    return AnalyzerThirdPartyScanningResponse.ResponseFail(query, scanningModeNumber, scanningMode);
                }

                // Success copies the remark, parameters, alarms, graph and instrument type of the
                // blood routine test before setting IsOK.
                response.BloodRoutineRemark = sample.GetRemark(ReportType.BloodRoutine);
                response.Parameters = bloodRoutineTest.Parameters;
                response.Alarms = bloodRoutineTest.FlagAlarms;
                response.Graph = bloodRoutineTest.GraphData;
                response.BloodRoutineInstrumentType = bloodRoutineTest.InstrumentType;
                response.IsOK = true;

                return response;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.QueryHemaScanningOrder:finished, query is {0}, sample is {1}, bloodRoutineTest is {2}.",
                    query,
                    sample,
                    bloodRoutineTest);
            }
        }

        public AnalyzerResponse QueryOrderByPosition(
            AnalyzerQuery query,
            IAnalyzer analyzer,
            ITube tube,
            out ITubeOrder tubeOrder)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            // Analyzer and tube may still be null here; in that case the internal overload returns
            // null.
            var specification = AnalyzeHelper.GetSampleAnalyzeSpecification();
            return this.QueryOrderByPosition(query, analyzer, tube, specification, out tubeOrder);
        }

        public AnalyzerResponse QueryOrder(
            AnalyzerQuery query,
            IAnalyzer analyzer,
            ITube tube,
            ILis lis,
            DateTime createTime,
            IOrderUserState orderUserState,
            ISampleHistory sampleHistory,
            out ITubeOrder tubeOrder,
            out SampleQueryState lisQueryState)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (lis == null)
            {
                throw new ArgumentNullException("lis");
            }

            // Only query and lis are checked here. analyzer and tube may be null, and the internal
            // overload handles that.
            var specification = AnalyzeHelper.GetSampleAnalyzeSpecification();
            return this.QueryOrder(query, analyzer, tube, lis, specification, createTime, orderUserState, sampleHistory, out tubeOrder, out lisQueryState);
        }

        /// <summary>
        /// Chooses the modes for an order query, trying these in turn. First a special rack order,
        /// whose modes always win. Then a tube order. Then a lis answer marked IsSkip, returned
        /// without mode. Then an OK lis answer with modes. Then any other rack order, which is
        /// recorded as ModeSource.SpecialRackOrder. Each chosen mode string passes through
        /// PromptModes so modes still pending on the tube are kept. The result is null for an
        /// invalid sample ID or when nothing applies. OriginModeInfo records where the unmerged
        /// modes came from.
        /// </summary>
        internal AnalyzerResponse QueryOrder(
            AnalyzerQuery query,
            IAnalyzer analyzer,
            ITube tube,
            ILis lis,
            SampleAnalyzeSpecification specification,
            DateTime createTime,
            IOrderUserState orderUserState,
            ISampleHistory sampleHistory,
            out ITubeOrder tubeOrder,
            out SampleQueryState lisQueryState)
        {
            tubeOrder = null;
            lisQueryState = SampleQueryState.OK;
            var currentTime = DateTimeHelper.Now;
            WorkDay currentDay = null;
            var response = new AnalyzerResponse();
            OrderResult order = null;
            AnalyzerResponse queryLisRes = null;
            ErrorInfo queryLisError = ErrorInfo.Ok;

            var hasASResponse = false;
            bool isSkip = false;
            string lisModes = string.Empty;
            var source = ModeSource.None;

            try
            {
                // An invalid sample ID ends the query with null before any order or lis lookup.
                if (SampleDataHelper.IsSampleInvalid(query.SampleID))
                {
                    source = ModeSource.None;
                    return null;
                }
                
                // The prepared response defaults to not OK, AckCtrlID -1 and an empty mode, and
                // the analyzer's work day is today's, not the sample's.
                currentDay = WorkDayHelper.ComputeWorkDay(currentTime);
                response.IsOk = false;
                response.AckCtrlID = -1;
                response.AnalyzeInfo = new AnalyseInfo();
                response.AnalyzeInfo.AnalyseMode = string.Empty;
                response.SampleInfo = new SampleInfo();
                // Copies instrument, rack, tube and sample identity from the query. createTime
                // becomes the sample's create time in the response.
                FillDefaultResponseInfo(response, query, createTime);

                // The position of a known tube takes precedence over the position carried in the
                // query.
                var position = tube == null ? query.TubePosition : tube.Position;
                // Without an analyzer no order is found, and the flow falls through to the general
                // lis query.
                order = analyzer == null ? null : analyzer.QueryUsableOrder(currentDay, query.SampleID, position.RackCode, position.TubeID);
                var rackOrder = order == null ? null : order.RackOrder;
                var tubeOrderTemp = order == null ? null : order.TubeOrder;
                
                // With a special rack order, the tube order or the lis only supply patient info
                // and origin modes. The analyse mode is then overwritten with the rack's modes.
                if (rackOrder != null && rackOrder.IsSpecial)
                {
                    if (tubeOrderTemp != null)
                    {
                        tubeOrder = tubeOrderTemp;
                        response.PatientInfo = ToPatientInfo(tubeOrder.PatientInfo);
                        lisModes = tubeOrder.AnalyseItems;
                        response.OriginModeInfo = new OriginalAnalyseModeInfo(lisModes, ModeSource.TubeOrder);
                    }
                    else
                    {
                        // The lis is asked only when the special rack has no tube order. A failed
                        // call here counts as AllFailed, while the same failure in the general lis
                        // query below counts only as PatientOnly.
                        queryLisRes = lis.Query(query, currentDay, createTime);
                        // LastError is read right after the call, so it describes this query and
                        // not a later one.
                        queryLisError = ErrorService.Instance.LastError;
                        hasASResponse = queryLisRes != null && queryLisRes.HasASResponse;
                        lisQueryState = queryLisError.Code == ErrorCode.Ok ? 
                            SampleQueryState.OK : SampleQueryState.AllFailed;
                        if (queryLisRes != null && queryLisRes.IsOk)
                        {
                            response = queryLisRes;
                            // The lis response replaced the prepared one. Filling defaults again
                            // puts the query's instrument, rack, tube and sample identity over
                            // what the lis sent.
                            FillDefaultResponseInfo(response, query, createTime);
                            lisModes = queryLisRes.AnalyzeInfo.AnalyseMode;
                            response.OriginModeInfo = new OriginalAnalyseModeInfo(lisModes, ModeSource.Lis);
                        }
                    }

                    response.IsOk = true;
                    response.AnalyzeInfo.AnalyseMode = this.PromptModes(rackOrder.AnalyseItems, tube, specification);
                    source = ModeSource.RackOrder;
                    return response;
                }

                // A tube order without a special rack order wins outright; the lis is not queried
                // on this path.
                if (tubeOrderTemp != null)
                {
                    response.IsOk = true;
                    response.AnalyzeInfo.AnalyseMode = this.PromptModes(tubeOrderTemp.AnalyseItems, tube, specification);
                    tubeOrder = tubeOrderTemp;
                    response.PatientInfo = ToPatientInfo(tubeOrder.PatientInfo);
                    lisModes = tubeOrderTemp.AnalyseItems;
                    response.OriginModeInfo = new OriginalAnalyseModeInfo(lisModes, ModeSource.TubeOrder);
                    source = ModeSource.TubeOrder;
                    return response;
                }

                queryLisRes = lis.Query(query, currentDay, createTime);
                queryLisError = ErrorService.Instance.LastError;
                hasASResponse = queryLisRes != null && queryLisRes.HasASResponse;
                // A failure here still lets the query go on to the rack order fallback. That is
                // why it reports PatientOnly instead of AllFailed.
                lisQueryState = queryLisError.Code == ErrorCode.Ok ? 
                    SampleQueryState.OK : SampleQueryState.PatientOnly;
                // A skip answer is passed back with the query's identity and an empty origin mode.
                // No mode merging is done.
                isSkip = queryLisRes != null && queryLisRes.IsSkip;
                if (isSkip)
                {
                    response = queryLisRes;
                    FillDefaultResponseInfo(response, query, createTime);
                    response.OriginModeInfo = new OriginalAnalyseModeInfo(string.Empty, ModeSource.Lis);
                    source = ModeSource.None;
                    return response;
                }

                // An OK answer with an empty mode does not count. It falls through to the rack
                // order, or to null.
                if (queryLisRes != null && queryLisRes.IsOk && !string.IsNullOrEmpty(queryLisRes.AnalyzeInfo.AnalyseMode))
                {
                    lisModes = queryLisRes.AnalyzeInfo.AnalyseMode;
                    response = queryLisRes;
                    // The lis mode is merged with the tube's pending modes. The untouched lis
                    // string is kept separately in lisModes for OriginModeInfo.
                    response.AnalyzeInfo.AnalyseMode = this.PromptModes(response.AnalyzeInfo.AnalyseMode, tube, specification);
                    FillDefaultResponseInfo(response, query, createTime);
                    response.OriginModeInfo = new OriginalAnalyseModeInfo(lisModes, ModeSource.Lis);
                    source = ModeSource.Lis;
                    return response;
                }

                if (rackOrder != null)
                {
                    response.IsOk = true;
                    response.AnalyzeInfo.AnalyseMode = this.PromptModes(rackOrder.AnalyseItems, tube, specification);
                    source = ModeSource.SpecialRackOrder;
                    // With a dual lis the rack modes are not stored as origin modes, and
                    // OriginModeInfo is left as the prepared response has it.
                    if (!lis.IsDualLis)
                    {
                        lisModes = rackOrder.AnalyseItems;
                        response.OriginModeInfo = new OriginalAnalyseModeInfo(lisModes, ModeSource.SpecialRackOrder);
                    }

                    return response;
                }

                source = ModeSource.None;
                return null;
            }
            finally
            {
                // History is written only when a mode was chosen. The source is whatever the
                // returning branch set, for example TubeOrder or Lis.
                var modes = response == null ? string.Empty : response.AnalyzeInfo.AnalyseMode;
                if (!string.IsNullOrEmpty(modes))
                {
                    this.UpdateSampleHistory(
                        sampleHistory,
                        ReportType.Unknown,
                        modes,
                        source,
                        SampleDoneAction.QueryOrder,
                        query.InstrumentName,
                        DateTimeHelper.Now);
                }

                // Runs on every path, including early returns. It only raises the event when a lis
                // call was made and either failed or reported HasASResponse.
                this.RaiseLisQueryFail(analyzer, query, queryLisError, hasASResponse, orderUserState);
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.QueryOrder:finished, query is {0}, analyzer is {1}, tube is {2}, lis is {3}, tubeOrder is {4}, createTime is {5}, currentDay is {6}, response is {7}, order is {8}, queryLisRes is {9}, queryLisError is {10}, lisQueryState is {11},specification is {12}, hasASResponse is {13},isSkip = {14}.",
                    query,
                    analyzer,
                    tube,
                    lis,
                    tubeOrder,
                    createTime,
                    currentDay,
                    response,
                    order,
                    queryLisRes,
                    queryLisError,
                    lisQueryState,
                    specification,
                    hasASResponse,
                    isSkip);
            }
        }

        public bool ResolveTube(ISample sample, ITube tube)
        {
            // Uses today's work day and the AutoAuditConfig as read at the moment of the call.
            return ResolveTube(sample, tube, WorkDayHelper.ComputeWorkDay(), ConfigProvider.ReadConfig<AutoAuditConfig>());
        }

        /// <summary>
        /// Finds the most recently dispatched flow-line tube for the sample. Returns null when
        /// analyzer is not an Analyzer.
        /// </summary>
        public ITube FindTube(IAnalyzer analyzer, ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            return FindTubeRelatedToSample(sample, analyzer as Analyzer);
        }

        /// <summary>
        /// Adds the tube order's modes to the sample's remaining test items.
        /// </summary>
        public void ReorderByPosition(ISample sample, ITube tube, ITubeOrder tubeOrder)
        {
            TestItems oldTestItems = null;
            try
            {
                var checkedSample = sample as Sample;
                var checkedTube = tube as Tube;
                // Does nothing unless sample and tube are the concrete Sample and Tube types and a
                // tube order is given. The finally block still logs.
                if (checkedSample == null || checkedTube == null || tubeOrder == null)
                {
                    return;
                }

                var tubeOrderRemainSettings = tubeOrder.AnalyseItems;
                oldTestItems = sample.RemainTestItemsInfo;
                // Merges the tube order's items into the sample's remaining items. Device policy,
                // dilute and multi-quantity keep the sample's old values.
                var tubeOrderAddedMode = AnalyzeModeWords.PromptModes(tubeOrderRemainSettings, oldTestItems.RemainTestItemsString);
                checkedSample.UpdateRemainTestItems(tubeOrderAddedMode, oldTestItems.DevicePolicy, oldTestItems.Dilute, oldTestItems.MultiQuantity);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.ReorderByPosition:finisehd, sample is {0}, tube is {1}, tubeOrder is {2}, oldTestItems is {3}.",
                    sample,
                    tube,
                    tubeOrder,
                    oldTestItems);
            }
        }

        /// <summary>
        /// Recalculate filtered mode by lis, sample history, analyzer.
        /// </summary>
        public bool ReOrder(
            ISample sample,
            ITube tube,
            IAnalyzer analyzer,
            ILis lis,
            AnalyzerQuery query,
            IOrderUserState orderUserState,
            ISampleHistory sampleHistory,
            out ITubeOrder tubeOrder,
            out bool lisFailed)
        {
            // The null checks throw here, before the internal overload, whose catch block turns
            // non-critical exceptions into a false result.
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (null == query)
            {
                throw new ArgumentNullException("query");
            }

            if (lis == null)
            {
                throw new ArgumentNullException("lis");
            }

            var specification = AnalyzeHelper.GetSampleAnalyzeSpecification();
            return this.ReOrder(sample, tube, analyzer, lis, query, specification, orderUserState, sampleHistory, out tubeOrder, out lisFailed);
        }

        /// <summary>
        /// Lists one TubeInfo per distinct pair of rack ID and tube ID among the sample's analyses.
        /// An analysis counts only if it has an analyse time and at least one of the two IDs. The
        /// first analysis with a given pair supplies rack code and identifier. A null analysis list
        /// gives an empty list.
        /// </summary>
        public List<TubeInfo> GetAllAnalyseTubeInfo(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            var tubeInfos = new List<TubeInfo>();
            var analyseInfos = sample.GetAllAnalyzeInfo();
            if (analyseInfos != null)
            {
                foreach (var analyseInfo in analyseInfos)
                {
                    if (!analyseInfo.AnalyseTime.HasValue || (!analyseInfo.RackID.HasValue && !analyseInfo.TubeID.HasValue))
                    {
                        continue;
                    }

                    // Linear search over what was collected so far, so repeated positions add
                    // nothing.
                    if (tubeInfos.FirstOrDefault(t => t.Position.RackID == analyseInfo.RackID && t.Position.TubeID == analyseInfo.TubeID) == null)
                    {
                        tubeInfos.Add(new TubeInfo(sample.SampleInfo.SampleID, new TubePosition(analyseInfo.RackID, analyseInfo.TubeID, analyseInfo.RackCode, analyseInfo.RackIdentifier)));
                    }
                }
            }

            return tubeInfos;
        }

        /// <summary>
        /// Sends an empty set of test items, with no device, dilute or multi-quantity limits, as
        /// the dispatching info of a consistency sample's flow-line tube. Only EXAMSOURCE_AUTO
        /// requests with an Analyzer go ahead. Returns true when the analyzer answered with any
        /// error code, success included. Returns false when no code came back, no tube was found,
        /// or the request was not automatic.
        /// </summary>
        public bool AutoUpdateConsistencyTestingInfo(
            IConsistencySample consistencySample,
            IAnalyzer analyzer,
            AutoExamChannelNativeMethods.ExamSource source)
        {
            if (consistencySample == null)
            {
                throw new ArgumentNullException("consistencySample");
            }

            var res = false;
            AutoExamChannelNativeMethods.OperateError? error = null;
            TestItems sampleTestItems = null;
            Tube tube = null;

            try
            {
                var checkedAnalyzer = analyzer as Analyzer;
                if (checkedAnalyzer == null)
                {
                    return false;
                }

                if (source != AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO)
                {
                    return false;
                }

                tube = FindTubeRelatedToConsistencySample(consistencySample, checkedAnalyzer);
                if (tube == null)
                {
                    // The invalid code is only logged. The caller just gets false.
                    error = AutoExamChannelNativeMethods.OperateError.OPERATEERROR_INVALID;
                    return false;
                }

                sampleTestItems = new TestItems()
                {
                    RemainTestItems = new List<string>(),
                    DevicePolicy = RerunDevicePolicy.Unlimit,
                    Dilute = false,
                    MultiQuantity = false
                };

                error = UpdateConsistencyTestingInfo(analyzer, consistencySample, sampleTestItems, tube, source, false);
                // True whenever an ack with a code came back, even if that code is a failure.
                res = error.HasValue;
                return res;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.AutoUpdateConsistencyTestingInfo:finished, consistencySample is {0}, analyzer is {1}, tube is {2}, testItems is {3}, error is {4}",
                    consistencySample,
                    analyzer,
                    tube,
                    sampleTestItems,
                    error);
            }
        }

        public void AutoUpdateTestingInfo(
            ISample sample,
            IAnalyzer analyzer,
            string mode,
            AutoExamChannelNativeMethods.ExamSource source,
            UserInfo user,
            List<IAnalyzer> activeAnalyzers)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (mode == null)
            {
                throw new ArgumentNullException("mode");
            }

            var specification = AnalyzeHelper.GetSampleAnalyzeSpecification();
            // The null checks repeat in the internal overload, which can also be reached without
            // this wrapper.
            this.AutoUpdateTestingInfo(sample, analyzer, mode, source, user, specification, activeAnalyzers);
        }

        /// <summary>
        /// Handles an automatic re-exam request. mode is the mode the sample ran, and the sample's
        /// recheck instructions decide what to add. The suggestion is stored on the sample first.
        /// Then the rule-limit block policy goes onto the tube, the mode is filtered and merged
        /// into tube and sample items, an extra smear may be added, and UpdateTestingInfo sends the
        /// result. Without an Analyzer only the sample's items change. Without a tube, the sample
        /// is updated and the event reports OPERATEERROR_INVALID.
        /// </summary>
        internal void AutoUpdateTestingInfo(
            ISample sample,
            IAnalyzer analyzer,
            string mode,
            AutoExamChannelNativeMethods.ExamSource source,
            UserInfo user,
            SampleAnalyzeSpecification specification,
            List<IAnalyzer> activeAnalyzers)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (mode == null)
            {
                throw new ArgumentNullException("mode");
            }

            var tempTestItems = new TestItems();
            SuggestedReexamInfo suggestedReexamInfo = null;
            Tube tube = null;
            var modeToAdd = string.Empty;
            var suggestReexam = false;
            TestItems tubeTestItems = null;
            TubeBlockActionPolicy tubeLimitPolicy = null;
            bool needAddExtraSmear = false;
            TestItems oldTestItems = null;
            TestItems sampleTestItems = null;
            bool addExtraSmearRes = false;
            AutoExamChannelNativeMethods.OperateError? error = null;
            AutoExamChannelNativeMethods.OperateError? realCmuError = null;

            try
            {
                var instructions = sample.GetSuggestedRecheckInstructions();
                // Reduces the instructions to one TestItems: a combined blood routine mode plus
                // smear or SAAD modes, and the device policy, dilute and multi-quantity flags.
                tempTestItems = this.GetFinialReexamAction(mode, instructions);

                string finialReexamMode = tempTestItems.RemainTestItemsString;
                // The mode is sorted only for the stored suggestion. The unsorted string is what
                // gets filtered and merged below.
                suggestedReexamInfo = new SuggestedReexamInfo
                {
                    NeedManualCheckSample = instructions.Contains("ManualCheckSample"),
                    NeedCheckIvd = instructions.Contains("CheckInstrumentStatus"),
                    Mode = AnalyzeModeWords.Sort(finialReexamMode),
                    Policy = tempTestItems.DevicePolicy,
                    Dilute = tempTestItems.Dilute,
                    MultiQuantity = tempTestItems.MultiQuantity,
                };

                // Stored whatever the filtering later removes, so the suggestion survives even
                // when nothing can run.
                SuggestReexam(sample, suggestedReexamInfo);

                // Null when no block instruction maps to a mode. It is still passed to
                // AddTubeBlockedActionPolicy below.
                tubeLimitPolicy = GetRuleLimitTubePolicy(instructions, Quavito.Hematology.CommonTypes.RecheckInstructionWords.BlockInstructionToModeMap);
                var checkedAnalyzer = analyzer as Analyzer;
                if (checkedAnalyzer == null)
                {
                    // tube is still null at this point, so FilterRerunMode lets the tube accept
                    // every mode and MergeTube starts from empty items.
                    modeToAdd = this.FilterRerunMode(finialReexamMode, tube, sample, activeAnalyzers, specification);
                    tubeTestItems = MergeTube(modeToAdd, tube, tempTestItems);
                    sampleTestItems = MergeSample(modeToAdd, sample, tubeTestItems);
                    sample.UpdateRemainTestItems(sampleTestItems.RemainTestItemsString, sampleTestItems.DevicePolicy, sampleTestItems.Dilute, sampleTestItems.MultiQuantity);
                    return;
                }

                tube = FindTubeRelatedToSample(sample, checkedAnalyzer);

                if (analyzer != null && tube != null)
                {
                    // Attached before UpdateTestingInfo runs, whose GetBlockedToDoItems step reads
                    // tube.BlockActionPolicy.
                    analyzer.AddTubeBlockedActionPolicy(tube, tubeLimitPolicy);
                }

                modeToAdd = this.FilterRerunMode(finialReexamMode, tube, sample, activeAnalyzers, specification);
                // A non-automatic source, or any mode that survives filtering, counts as a
                // suggested re-exam. updateTubeInternal is its negation and goes into the event
                // args.
                suggestReexam = (source != AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO || !string.IsNullOrEmpty(modeToAdd));
                var updateTubeInternal = !suggestReexam;

                tubeTestItems = MergeTube(modeToAdd, tube, tempTestItems);

                needAddExtraSmear = NeedAddExtraSmear(tube, specification);
                // Only a non-automatic request with no surviving mode and no needed smear returns
                // here, before the sample or tube is touched.
                var addSmearToTube = (source == AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO)
                                     || !string.IsNullOrEmpty(modeToAdd)
                                     || needAddExtraSmear;
                if (!addSmearToTube)
                {
                    return;
                }

                sampleTestItems = MergeSample(modeToAdd, sample, tubeTestItems);
                // With no flow-line tube the sample still takes the merged items, and the event
                // carries OPERATEERROR_INVALID.
                if (tube == null)
                {
                    sample.UpdateRemainTestItems(sampleTestItems.RemainTestItemsString, sampleTestItems.DevicePolicy, sampleTestItems.Dilute, sampleTestItems.MultiQuantity);
                    error = AutoExamChannelNativeMethods.OperateError.OPERATEERROR_INVALID;
                    this.RaiseSampleTestingInfoUpdated(new SampleUpdateTestingInfoEventArgs(analyzer, sample, null, updateTubeInternal, false, tubeTestItems, error, user));
                    return;
                }

                // The extra smear goes only into the tube's items. The sample's items were merged
                // before this step, so they do not gain it here.
                addExtraSmearRes = AddExtraSmear(sample, tube, tubeTestItems, specification);
                AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? realCmuAckInfo;

                error = UpdateTestingInfo(analyzer, sample, tubeTestItems, tube, source, sampleTestItems, false, out realCmuAckInfo);
                // The event reports the code from realCmuAckInfo, not the code that
                // UpdateTestingInfo returns.
                realCmuError = realCmuAckInfo == null ? null : (AutoExamChannelNativeMethods.OperateError?)realCmuAckInfo.Value.Error;
                this.RaiseSampleTestingInfoUpdated(new SampleUpdateTestingInfoEventArgs(analyzer, sample, tube, updateTubeInternal, false, tubeTestItems, realCmuError, user));
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.AutoUpdateTestingInfo:finished, sample is {0}, analyzer is {1}, mode is {2}, source is {3}, tempTestItems is {4}, suggestedReexamInfo is {5}, tube is {6}, canRerunMode is {7}, needAutoReexam is {8}, testItems is {9}, oldSampleTestItems is {10}, sampleTestItems is {11}, error is {12},needAddExtraSmear is {13},addExtraSmearRes is{14}, ruleLimitPolicy is {15}, realCmuError is {16}.",
                    sample,
                    analyzer,
                    mode,
                    source,
                    tempTestItems,
                    suggestedReexamInfo,
                    tube,
                    modeToAdd,
                    suggestReexam,
                    tubeTestItems,
                    oldTestItems,
                    sampleTestItems,
                    error,
                    needAddExtraSmear,
                    addExtraSmearRes,
                    tubeLimitPolicy,
                    realCmuError);
            }
        }

        /// <summary>
        /// Keeps only the modes of the re-exam string that the tube, the sample and at least one
        /// active analyzer can all run. Removed modes are subtracted one at a time from the running
        /// result. A null tube allows any mode, but a null or empty activeAnalyzers list removes
        /// every mode. Example: for modes CDR and SMST where no active analyzer runs the group of
        /// SMST, only SMST is subtracted. Empty input, or a null sample or specification, gives an
        /// empty string.
        /// </summary>
        private string FilterRerunMode(
            string originRerunMode,
            Tube tube,
            ISample sample,
            List<IAnalyzer> activeAnalyzers,
            SampleAnalyzeSpecification specification)
        {
            if (string.IsNullOrEmpty(originRerunMode))
            {
                return string.Empty;
            }

            if (sample == null || specification == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzeService.FilterRerunMode: sample is {0}, specification is {1}", sample, specification);
                return string.Empty;
            }

            var filteredRerunMode = originRerunMode;
            var modes = AnalyzeModeWords.SplitMode(filteredRerunMode);
            foreach (var mode in modes)
            {
                var canRerunModeGroup = AnalyzeModeWords.GetGroup(mode);
                var canRerunByTube = tube == null || tube.CanRerun(mode, specification);
                var canRerunBySample = sample.CanRerun(mode, specification);
                // The analyzer check goes by mode group, while the tube and sample checks go by
                // the exact mode.
                var canRerunByExtendAnalyzer = activeAnalyzers != null && activeAnalyzers.Any(p => p.CanRun(canRerunModeGroup));
                var canRerun = canRerunByTube && canRerunBySample && canRerunByExtendAnalyzer;
                filteredRerunMode = !canRerun ? AnalyzeModeWords.Substract(filteredRerunMode, mode) : filteredRerunMode;
            }

            return filteredRerunMode;
        }

        /// <summary>
        /// Builds the tube's new to-do items: its current modes merged with rerunMode through
        /// PromptModes, then sorted. A null tube starts from empty items. A null rerunMode or null
        /// re-exam items returns a clone of the starting items.
        /// </summary>
        private TestItems MergeTube(string rerunMode, Tube tube, TestItems reexamTestItems)
        {
            var originTestItems = tube == null ? new TestItems { RemainTestItems = new List<string>() } : tube.ToDoItems;
            if (rerunMode == null || reexamTestItems == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzeService.MergeTube: rerunMode is {0}, reexamTestItems is {1}", rerunMode, reexamTestItems);
                return (TestItems)originTestItems.Clone();
            }
            
            /* when not add modes, device policy, diulte and multiQuantity 
                * shouldn't be overwrite
                */ 
            var addModesInfos = AnalyzeModeWords.HasMode(rerunMode, AnalyzeModeGroup.BloodRoutine);
            // Device policy, dilute and multi-quantity come from the re-exam only when rerunMode
            // holds a blood routine mode. Example: a smear-only rerun keeps the tube's own policy
            // and flags.
            var rerunDevicePloicy = addModesInfos ?
                reexamTestItems.DevicePolicy : originTestItems.DevicePolicy;
            var dilute = 
                addModesInfos ? reexamTestItems.Dilute : originTestItems.Dilute;
            var multiQuantity = 
                addModesInfos ? reexamTestItems.MultiQuantity : originTestItems.MultiQuantity;

            var originMode = originTestItems.RemainTestItemsString;
            var result = AnalyzeModeWords.PromptModes(originMode, rerunMode);
            result = AnalyzeModeWords.Sort(result);
            var newTestItems = new TestItems
            {
                RemainTestItems = AnalyzeModeWords.SplitMode(result).ToList(),
                DevicePolicy = rerunDevicePloicy,
                Dilute = dilute,
                MultiQuantity = multiQuantity,
                Extra = new TestItemsExtra(this.PromptSmearItemSource(rerunMode, originTestItems.Extra.SmearSource))
            };
            
            return newTestItems;
        }

        /// <summary>
        ///  this sample testItems result is :
        ///  previous sample test items + rerunMode that is prompted
        /// </summary>
        private TestItems MergeSample(string rerunMode, ISample sample, TestItems testItems)
        {
            // A missing sample yields empty items, so callers can still pass the result on.
            if (sample == null)
            {
                return new TestItems() { RemainTestItems = new List<string>() };
            }
            
            var sampleTestItems = sample.RemainTestItemsInfo;
            if (rerunMode == null || testItems == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzeService.MergeSample: rerunMode is {0}, testItems is {1}", rerunMode, testItems);
                return (TestItems)sampleTestItems.Clone();
            }
            
            // The sample's remaining modes are merged with rerunMode the same way as the tube's.
            var originMode = sampleTestItems.RemainTestItemsString;
            var result = AnalyzeModeWords.PromptModes(originMode, rerunMode);
            result = AnalyzeModeWords.Sort(result);
            // The flags come from the merged tube items passed in, so sample and tube end up with
            // the same device policy, dilute and multi-quantity.
            var newTestItems = new TestItems
            {
                RemainTestItems = AnalyzeModeWords.SplitMode(result).ToList(),
                DevicePolicy = testItems.DevicePolicy,
                Dilute = testItems.Dilute,
                MultiQuantity = testItems.MultiQuantity
            };
            return newTestItems;
        }

        /// <summary>
        /// Works on a clone of testItems. Each block policy on the tube is sent, by its reason, to
        /// a handler in blockActions, which collects modes into updateTubeBlockModesItem.
        /// SubstractBlockedMode then removes them from the clone. UpdateTestingInfo passes both
        /// outputs to the analyzer.
        /// </summary>
        internal static void GetBlockedToDoItems(
            ITube tube,
            TestItems testItems,
            AutoExamChannelNativeMethods.ExamSource source,
            out TestItems updatedTestItems,
            out List<TubeBlockModesItem> updateTubeBlockModesItem)
        {
            updateTubeBlockModesItem = new List<TubeBlockModesItem>();
            var policies = tube.BlockActionPolicy;
            // A null policy list counts as no policies.
            policies = policies == null ? new List<TubeBlockActionPolicy>() : policies;
            updatedTestItems = (TestItems)testItems.Clone();
            foreach (var policy in policies)
            {
                var blockReason = policy.BlockReason;
                // Reasons without a handler are skipped silently.
                var blockAction = blockActions.ContainsKey(blockReason) ? blockActions[blockReason] : null;
                if (blockAction != null)
                {
                    blockAction(policy, updatedTestItems, updateTubeBlockModesItem);
                }
            }

            TubeBlockModesItemHelper.SubstractBlockedMode(updatedTestItems, updateTubeBlockModesItem);
        }

        /// <summary>
        /// Blocks every mode still present in the test items, each under its own group, with reason
        /// InstrumentLimit. The policy's Extra plays no part.
        /// </summary>
        private static void BlockByTinyLimit(TubeBlockActionPolicy policy, TestItems updateTestItems, List<TubeBlockModesItem> blockedItem)
        {
            var modes = updateTestItems.RemainTestItems;
            foreach (var mode in modes)
            {
                TubeBlockModesItemHelper.ProductBlockMode(blockedItem, AnalyzeModeWords.GetGroup(mode), mode, TubeBlockModeReason.InstrumentLimit);
            }
        }

        /// <summary>
        /// Blocks exactly the modes named in the policy's Extra string, whether the test items hold
        /// them or not. An Extra that is empty or not a string blocks nothing.
        /// </summary>
        private static void BlockByRuleLimit(TubeBlockActionPolicy policy, TestItems updateTestItems, List<TubeBlockModesItem> blockedItem)
        {
            var modes = policy.Extra as string;
            if (string.IsNullOrEmpty(modes))
            {
                return;
            }

            var seperatedModes = AnalyzeModeWords.SplitMode(modes);
            foreach (var seperaedMode in seperatedModes)
            {
                TubeBlockModesItemHelper.ProductBlockMode(blockedItem, AnalyzeModeWords.GetGroup(seperaedMode), seperaedMode, TubeBlockModeReason.RuleLimit);
            }
        }

        public ReviseTestItemsResult ManualReviseTestItems(
            ISample sample,
            IAnalyzer analyzer,
            TestItems testItems,
            bool isManualTriggered,
            UserInfo user,
            ISampleHistory sampleHistory)
        {
            var checkedSample = sample as Sample;
            if (checkedSample == null)
            {
                // A sample of another ISample type is also rejected with ArgumentNullException,
                // since the internal overload needs a Sample.
                throw new ArgumentNullException("sample");
            }

            if (testItems == null)
            {
                throw new ArgumentNullException("testItems");
            }

            var specification = AnalyzeHelper.GetSampleAnalyzeSpecification();
            return this.ManualReviseTestItems(sample, analyzer, testItems, isManualTriggered, user, specification, sampleHistory);
        }

        /// <summary>
        /// Applies test items chosen by a user (isManualTriggered) or by other code. The sample is
        /// marked resolved first, so every path leaves it resolved. With no Analyzer, or when a
        /// manual re-exam was already suggested, the items go straight onto the sample and the
        /// result is Accepted. Otherwise limit policies are removed from the tube, the tube is
        /// resolved, an extra smear may be added, modes are filtered through the tube, and
        /// UpdateTestingInfo sends the rest.
        /// </summary>
        internal ReviseTestItemsResult ManualReviseTestItems(
            ISample sample,
            IAnalyzer analyzer,
            TestItems testItems,
            bool isManualTriggered,
            UserInfo user,
            SampleAnalyzeSpecification specification,
            ISampleHistory sampleHistory)
        {
            var checkedSample = sample as Sample;
            bool isManualReexamSuggested = false;
            bool clearTestingInfoRes = false;

            Tube tube = null;
            bool addExtraSmearRes = false;
            TestItems updateTestItems = null;
            AutoExamChannelNativeMethods.OperateError? error = null;
            var reviseRet = ReviseTestItemsResult.Unknown;
            AutoExamChannelNativeMethods.OperateError? realCmuError = null;
            var actionTime = DateTimeHelper.Now;

            try
            {
                sample.Resolve(ResolvedState.Resolved);
                var checkedAnalyzer = analyzer as Analyzer;
                if (checkedAnalyzer == null)
                {
                    sample.UpdateRemainTestItems(testItems.RemainTestItemsString, testItems.DevicePolicy, testItems.Dilute, testItems.MultiQuantity);
                    return ReviseTestItemsResult.Accepted;
                }

                // With a manual re-exam pending, no tube or analyzer is involved at all.
                isManualReexamSuggested = checkedSample.IsManualReexamSuggested;
                if (isManualReexamSuggested)
                {
                    sample.UpdateRemainTestItems(testItems.RemainTestItemsString, testItems.DevicePolicy, testItems.Dilute, testItems.MultiQuantity);
                    return ReviseTestItemsResult.Accepted;
                }

                tube = FindTubeRelatedToSample(sample, checkedAnalyzer);
                if (tube == null)
                {
                    sample.UpdateRemainTestItems(testItems.RemainTestItemsString, testItems.DevicePolicy, testItems.Dilute, testItems.MultiQuantity);
                    this.RaiseSampleTestingInfoUpdated(new SampleUpdateTestingInfoEventArgs(analyzer, sample, null, false, isManualTriggered, testItems, AutoExamChannelNativeMethods.OperateError.OPERATEERROR_INVALID, user));
                    // NotExist tells the caller that no flow-line tube was found, although the
                    // sample already took the items.
                    return ReviseTestItemsResult.NotExist;
                }

                if (analyzer != null && tube != null)
                {
                    analyzer.RemoveLimitPolicyOnManualRevise(tube);
                }

                ResolvedState tubeOldState;
                checkedAnalyzer.Resolve(tube, out tubeOldState, ResolvedState.Resolved);
                
                // Cloned so the caller's testItems stay unchanged. They remain what the sample
                // records and what the event and history report.
                updateTestItems = (TestItems)testItems.Clone();

                addExtraSmearRes = AddExtraSmear(sample, tube, updateTestItems, specification);
                if (!isManualTriggered)
                {
                    // Invalid count modes are removed only for calls not triggered by a user.
                    // Counting modes are removed in every case.
                    updateTestItems = EleminateInvalidCountModes(tube, updateTestItems);
                }
                
                updateTestItems = EleminateCoutingModes(tube, updateTestItems);

                AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? realCmuAckInfo = null;
                // The tube gets the filtered updateTestItems. The sample records the caller's
                // unfiltered testItems, and only if the analyzer reports success.
                error = UpdateTestingInfo(analyzer, sample, updateTestItems, tube, AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_MANUAL, testItems, true, out realCmuAckInfo);
                realCmuError = realCmuAckInfo == null ? null : (AutoExamChannelNativeMethods.OperateError?)realCmuAckInfo.Value.Error;

                this.RaiseSampleTestingInfoUpdated(new SampleUpdateTestingInfoEventArgs(analyzer, sample, tube, false, isManualTriggered, testItems, realCmuError, user));
                // Sends the tube's resolve state, set just above, to its analyzer after the
                // update.
                this.ResolveTube(sample, tube);
                reviseRet = ReviseTestItemsResultHelper.ToReviseTestItemsResult(error.Value);
                if (ReviseTestItemsResultHelper.IsSuccess(reviseRet) && isManualTriggered)
                {
                    // Only successful user-triggered revisions reach history, recorded with the
                    // requested items and the user's signature.
                    this.UpdateSampleHistory(sampleHistory, ReportType.Unknown, testItems.RemainTestItemsString, SampleDoneAction.ManualReviseTestItem, user.Signature, actionTime);
                }

                // Example: a user clears every mode and the analyzer answers OPERATEERROR_INVALID.
                // The result becomes Accepted instead of the mapped failure.
                reviseRet = error == AutoExamChannelNativeMethods.OperateError.OPERATEERROR_INVALID && string.IsNullOrEmpty(testItems.RemainTestItemsString) ? 
                    ReviseTestItemsResult.Accepted : reviseRet;
                return reviseRet;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.ManualReviseTestItems:finished, sample is {0}, analyzer is {1}, testItems is {2}, isManualTriggered is {3}, user is {4}, specification is {5}, isManualReexamSuggested is {6}, clearTestingInfoRes is {7}, tube is {8}, addExtraSmearRes is {9}, updateTestItems is {10}, error is {11}, reviseRet is {12}, realCmuError is {13}.",
                    sample,
                    analyzer,
                    testItems,
                    isManualTriggered,
                    user,
                    specification,
                    isManualReexamSuggested,
                    clearTestingInfoRes,
                    tube,
                    addExtraSmearRes,
                    updateTestItems,
                    error,
                    reviseRet,
                    realCmuError);
            }
        }

        public ReviseTestItemsResult CheckAndResmear(ISample sample, IAnalyzer analyzer)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            var specification = AnalyzeHelper.GetSampleAnalyzeSpecification();
            return this.CheckAndResmear(sample, analyzer, specification);
        }

        /// <summary>
        /// Queues one more smear on the sample's tube after the current smear test succeeded. SMST,
        /// tagged ItemSource.Extra, is added where missing to the tube's to-do items and to the
        /// sample's remaining items, then sent as a manual request. Returns Unknown for an
        /// unsuccessful smear or a non-Analyzer, NotExist without a tube, ModeLimit when no code
        /// came back, and otherwise the mapped code.
        /// </summary>
        internal ReviseTestItemsResult CheckAndResmear(ISample sample, IAnalyzer analyzer, SampleAnalyzeSpecification specification)
        {
            SmearResult smearResult = SmearResult.None;
            Tube tube = null;
            TestItems originTestItems = null;
            TestItems originSampleTestItems = null;
            AutoExamChannelNativeMethods.OperateError? error = null;
            var reviseRet = ReviseTestItemsResult.Unknown;
            AutoExamChannelNativeMethods.OperateError? realCmuError = null;

            try
            {
                ITest currentTest = sample.GetCurrentTest(TestType.Smear);
                smearResult = currentTest == null ? SmearResult.None : currentTest.SmearResult;
                if (smearResult != SmearResult.Succeed)
                {
                    return ReviseTestItemsResult.Unknown;
                }

                var checkedAnalyzer = analyzer as Analyzer;
                if (checkedAnalyzer == null)
                {
                    return ReviseTestItemsResult.Unknown;
                }

                tube = FindTubeRelatedToSample(sample, checkedAnalyzer);
                // These empty default items only feed the NotExist event below.
                originTestItems = tube == null ?
                    new TestItems { RemainTestItems = new List<string>(), Dilute = false, DevicePolicy = RerunDevicePolicy.Unlimit, MultiQuantity = false } : 
                        tube.ToDoItems;

                var updateTestItems = AddSmearMode(originTestItems, ItemSource.Extra);
                if (tube == null)
                {
                    this.RaiseSampleTestingInfoUpdated(new SampleUpdateTestingInfoEventArgs(analyzer, sample, null, false, false, updateTestItems, AutoExamChannelNativeMethods.OperateError.OPERATEERROR_INVALID, null));
                    return ReviseTestItemsResult.NotExist;
                }

                originSampleTestItems = sample.RemainTestItemsInfo;
                // The sample's items get the same SMST addition, so they stay in step with the
                // tube if the analyzer accepts.
                TestItems updateSampleTestItems = AddSmearMode(originSampleTestItems, ItemSource.Extra);

                AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? realCmuAckInfo = null;
                
                error = UpdateTestingInfo(analyzer, sample, updateTestItems, tube, AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_MANUAL, updateSampleTestItems, false, out realCmuAckInfo);
                realCmuError = realCmuAckInfo == null ? null : (AutoExamChannelNativeMethods.OperateError?)realCmuAckInfo.Value.Error;

                this.RaiseSampleTestingInfoUpdated(new SampleUpdateTestingInfoEventArgs(analyzer, sample, tube, false, false, updateTestItems, realCmuError, null));
                if (error == null)
                {
                    return ReviseTestItemsResult.ModeLimit;
                }

                reviseRet = ReviseTestItemsResultHelper.ToReviseTestItemsResult(error.Value);

                reviseRet = error == AutoExamChannelNativeMethods.OperateError.OPERATEERROR_INVALID && string.IsNullOrEmpty(updateTestItems.RemainTestItemsString) ? ReviseTestItemsResult.Accepted : reviseRet;
                return reviseRet;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.CheckAndResmear:finished, sample is {0}, analyzer is {1}, smearResult is {2}, tube is {3}, originTestItems is {4}, originSampleTestItems is {5}, error is {6}, reviseRet is {7}, realCmuError is {8}.",
                    sample,
                    analyzer,
                    smearResult,
                    tube,
                    originTestItems,
                    originSampleTestItems,
                    error,
                    reviseRet,
                    realCmuError);
            }
        }

        /// <summary>
        /// Re-binds the sample to every distinct flow-line tube found from its analyses, in order
        /// of dispatch time. Failures are only counted for the log. Does nothing when analyzer is
        /// not an Analyzer.
        /// </summary>
        public void ChangeRelateTubes(ISample sample, IAnalyzer analyzer)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            var analyzeInfos = new List<AnalyseInfoBase>();
            var tubes = new List<Tube>();
            var relateFailCount = 0;
            try
            {
                var analyzerInternal = analyzer as Analyzer;
                if (analyzerInternal == null)
                {
                    return;
                }

                analyzeInfos = sample.GetAllAnalyzeInfo().Where(IsOnFlowLine).ToList();
                // Positions that match no tube are dropped, and Distinct removes repeats, so each
                // tube is re-bound once.
                tubes = analyzeInfos.Select(a => analyzerInternal.FindTubeInternal(a.TubePosition)).Where(t => t != null).Distinct().OrderBy(t => t.DispatchTime).ToList();
                tubes.ForEach(t => relateFailCount += analyzerInternal.ChangeRelateSampleToTube(sample as ITubeBasicAccess, t) ? 0 : 1);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.ChangeRelateTubes:finished, sample is {0}, analyzer is {1}, autoAnalyzeInfos is {2}, tubes is {3}, relateFailCount is {4}.",
                    sample,
                    analyzer,
                    string.Join("+", analyzeInfos),
                    string.Join("+", tubes),
                    relateFailCount);
            }
        }

        /// <summary>
        /// Collects every measure-error alert carried by any test of the sample, each listed once.
        /// Sets SuggestManualCheck when the recheck instructions contain "ManualCheckSample".
        /// Raises SampleNeedManualCheck when the status reports NeedManualCheck. The handler is
        /// copied before the work, so subscribers added meanwhile are not called.
        /// </summary>
        public ManualCheckStatus DetermineNeedManualCheck(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            var handler = SampleNeedManualCheck;
            var status = new ManualCheckStatus();
            try
            {
                var alerts = AbnormalAlertHelper.GetMeasureErrorAlerts();
                IList<ITest> tests = sample.Tests;
                foreach (var test in tests)
                {
                    foreach (var alert in alerts)
                    {
                        // An alert already found on an earlier test is not checked again.
                        if (status.MeasureErrors.Contains(alert))
                        {
                            continue;
                        }

                        var has = test.GetsAlert(new[] { alert });
                        if (has)
                        {
                            status.MeasureErrors.Add(alert);
                        }
                    }
                }

                var instructions = sample.GetSuggestedRecheckInstructions();
                status.SuggestManualCheck = instructions.Contains("ManualCheckSample");
                if (status.NeedManualCheck)
                {
                    DelegateHelper.RaiseEvent(handler, this, new SampleNeedManualCheckEventArgs(sample, status));
                }

                return status;
            }
            finally
            {
                // Logs when manual check is needed, or when nobody is subscribed to the event.
                var innerHandler = handler == null;
                var innerStatus = status.NeedManualCheck;
                GenericLogger<TraceLogger>.RecordInfoIf(
                    innerStatus || innerHandler,
                    "AnalyzeService.DetermineNeedManualCheck:need manual check or unexpected, sample is {0}, status is {1}.",
                    sample,
                    status);
            }
        }

        /// <summary>
        /// Returns the sample's remaining items minus every mode group that any of its blood tubes
        /// on this analyzer lists in CountingInfo. Example: a tube counting any mode of some group
        /// removes every remaining mode of that group. When no blood routine mode is left, device
        /// policy resets to Unlimit and dilute and multi-quantity to false. Without an Analyzer the
        /// clone comes back unchanged.
        /// </summary>
        public TestItems GetRemainingNotStartedTestItems(IAnalyzer analyzer, ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            TestItems originTestItems = null;
            TestItems notStartTestItems = null;
            SampleInfo si = null;
            WorkDay workDay = null;
            var tubes = new List<Tube>();
            AnalyzeModeGroup[] countingGroups = new AnalyzeModeGroup[0];
            try
            {
                originTestItems = sample.RemainTestItemsInfo;
                notStartTestItems = (TestItems)originTestItems.Clone();
                var analyzerInternal = analyzer as Analyzer;
                if (analyzerInternal == null)
                {
                    return notStartTestItems;
                }

                si = sample.SampleInfo;
                workDay = WorkDayHelper.ComputeWorkDay(si.CreateTime);

                // Looks up blood tubes only, whatever the sample's own item type.
                tubes = analyzerInternal.FindTube(workDay, si.SampleID, ItemType.Blood);

                countingGroups =
                    (from t in tubes from i in t.CountingInfo select AnalyzeModeWords.GetGroup(i.Mode)).Distinct().ToArray();

                var currentMode = notStartTestItems.RemainTestItemsString;
                currentMode = AnalyzeModeWords.Substract(currentMode, countingGroups);

                if (string.IsNullOrEmpty(AnalyzeModeWords.GetMode(currentMode, AnalyzeModeGroup.BloodRoutine)))
                {
                    notStartTestItems.DevicePolicy = RerunDevicePolicy.Unlimit;
                    notStartTestItems.Dilute = false;
                    notStartTestItems.MultiQuantity = false;
                }

                notStartTestItems.RemainTestItems =
                    AnalyzeModeWords.SplitMode(currentMode).ToList();
                return notStartTestItems;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.GetRemainingNotStartedTestItems:finished, analyzer is {0}, sample is {1}, currentTestItems is {2}, testItems is {3}, si is {4}, workDay is {5}, tubes is {6}, countingGroups is {7}.",
                    analyzer,
                    sample,
                    originTestItems,
                    notStartTestItems,
                    si,
                    workDay,
                    string.Join("+", tubes),
                    string.Join("+", countingGroups));
            }
        }

        /// <summary>
        /// Tells whether some remaining mode of the sample runs on no tube. Returns false for an
        /// invalid sample or one with no remaining items, and true when no analyzer has a blood
        /// tube for it. Otherwise every tube must be in TubeState.Unload, or the answer is false.
        /// Each tube strikes its running modes from the list, and the answer is true when any mode
        /// survives.
        /// </summary>
        public bool HasNoRunningMode(ISample sample, List<IAnalyzer> analyzers)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            var invalid = false;
            invalid = sample.IsInvalid;
            if (invalid)
            {
                return false;
            }

            var remainTestItems = sample.RemainTestItems;
            if (string.IsNullOrEmpty(remainTestItems))
            {
                return false;
            }

            var sampleId = sample.SampleID;
            var createTime = sample.CreateTime;
            var createWorkDay = WorkDayHelper.ComputeWorkDay(createTime);
            var tubes = new List<Tube>();
            if (analyzers != null)
            {
                foreach (var analyzer in analyzers)
                {
                    var analyzerInternal = analyzer as Analyzer;
                    var relatedTubes = analyzerInternal == null ? null : analyzerInternal.FindTube(createWorkDay, sampleId, ItemType.Blood);
                    if (relatedTubes != null)
                    {
                        // Tubes from every analyzer are pooled, so a mode running anywhere counts.
                        tubes.AddRange(relatedTubes);
                    }
                }
            }

            var tubeCount = tubes.Count;
            if (tubeCount <= 0)
            {
                return true;
            }

            var remainTestItemsList = AnalyzeModeWords.SplitMode(remainTestItems).ToList();
            foreach (var tube in tubes)
            {
                var tubeState = tube.State;
                var runningState = tubeState == TubeState.Unload;
                if (!runningState)
                {
                    return false;
                }

                // Edits the local list in place, so each tube only sees what earlier tubes left;
                // the loop stops once it is empty.
                tube.RemoveRunningModes(remainTestItemsList);
                if (remainTestItemsList.Count <= 0)
                {
                    break;
                }
            }

            var remainModesCount = remainTestItemsList.Count;
            return remainModesCount > 0;
        }

        /// <summary>
        /// Generates sampleCount consecutive IDs with GetNextSampleId. The start ID is the first
        /// entry only if it ends in a digit. Example: "A9" with count 3 gives "A9", "A10", "A11",
        /// while "AB" with count 2 gives "AB1", "AB2". Returns null for a non-positive count or an
        /// empty start.
        /// </summary>
        public string[] AutoCreateTubeOrdersSmpleIDs(string startSampleId, int sampleCount)
        {
            if (sampleCount <= 0 || string.IsNullOrEmpty(startSampleId))
            {
                return null;
            }

            var sampleIds = new List<string>();
            var smaleIdTemp = startSampleId;
            if (smaleIdTemp.Length > 0 && char.IsNumber(smaleIdTemp[smaleIdTemp.Length - 1]))
            {
                sampleIds.Add(smaleIdTemp);
            }

            for (var i = sampleIds.Count; i < sampleCount; ++i)
            {
                GetNextSampleId(smaleIdTemp, MaxSampleIdLength, out smaleIdTemp);
                sampleIds.Add(smaleIdTemp);
            }

            return sampleIds.ToArray();
        }

        /// <summary>
        /// Produces sampleCount positions from rackNo and tubeNo at ten tubes per rack. After tube
        /// 10 comes tube 1 of the next rack, and rack 9999 wraps to 0. Example: rack 5, tube 9,
        /// count 4 gives 5-9, 5-10, 6-1, 6-2. Returns null for a non-positive count, a missing
        /// value, a rack outside 0 to 9999 or a tube outside 1 to 10.
        /// </summary>
        public TubePosition[] AutoCreateTubeOrdersTubePos(int? rackNo, int? tubeNo, int sampleCount)
        {
            if (sampleCount <= 0 || !rackNo.HasValue || !tubeNo.HasValue)
            {
                return null;
            }

            var rackIdTemp = rackNo.Value;
            var tubeNoTemp = tubeNo.Value;
            if (rackIdTemp < 0 || rackIdTemp > 9999)
            {
                return null;
            }

            if (tubeNoTemp < 1 || tubeNoTemp > 10)
            {
                return null;
            }

            var tubePositions = new List<TubePosition>();
            tubePositions.Add(new TubePosition(rackIdTemp, tubeNoTemp, string.Empty, string.Empty));
            var rackNoChanged = false;

            const int ItemPerRack = 10;
            for (int i = tubePositions.Count; i < sampleCount; ++i)
            {
                // Decided from the tube number before it steps. Only a tube at 10 moves the rack
                // on.
                rackNoChanged = tubeNoTemp >= ItemPerRack;
                // Turns 1 to 9 into the next number and 10 into 1.
                tubeNoTemp = tubeNoTemp % ItemPerRack + 1;
                rackIdTemp = rackNoChanged ? (rackIdTemp + 1) % 10000 : rackIdTemp;
                tubePositions.Add(new TubePosition(rackIdTemp, tubeNoTemp, string.Empty, string.Empty));
            }

            return tubePositions.ToArray();
        }

        /// <summary>
        /// Marks the sample resolved when it is invalid, a background sample, a sample for which
        /// lis.IsDirectTransmitQcSample holds, when ruleCalculateResolvedState is set, or when
        /// ForceResolved is true. Otherwise it is marked unresolved. If both analyzer and tube are
        /// given, the tube gets the same state. Does nothing when sample, lis or cfg is null.
        /// </summary>
        public void Resolve(ISample sample, bool ruleCalculateResolvedState, ILis lis, AutoAuditConfig cfg, IAnalyzer analyzer, ITube tube)
        {
            if (sample == null || lis == null || null == cfg)
            {
                return;
            }

            var forceResolved = ForceResolved(cfg);
            if ((sample.IsInvalid || ruleCalculateResolvedState || sample.IsBackground || lis.IsDirectTransmitQcSample(sample.SampleID) || forceResolved))
            {
                sample.Resolve(ResolvedState.Resolved);
            }
            else
            {
                sample.Resolve(ResolvedState.UnResolved);
            }

            if (analyzer != null && tube != null)
            {
                ResolvedState oldState;
                analyzer.Resolve(tube, out oldState, sample.ResolvedState);
            }
        }

        /// <summary>
        /// This function is used to check rack cache problem when rerun.
        /// </summary>
        public bool HasRackCacheBlock(ISample sample, IAnalyzer analyzer)
        {
            var checkSample = sample as Sample;
            var checkAnalyzer = analyzer as Analyzer;
            Tube tube = null;
            var HasRackCacheBlock = false;
            // A non-concrete sample or analyzer counts as blocked and returns true, while a
            // missing tube counts as not blocked.
            if (checkSample == null || checkAnalyzer == null)
            {
                return true;
            }

            try
            {
                tube = FindTubeRelatedToSample(sample, checkAnalyzer);
                if (tube == null)
                {
                    return false;
                }

                HasRackCacheBlock = checkAnalyzer.HasRackCacheBlock(tube);
                return HasRackCacheBlock;
            }
            finally
            {
                // Logs only when a block was found.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    HasRackCacheBlock,
                    "AnalyzeService.HasRackCacheBlock:finished, sample is {0}, analyzer is {1}, tube is {2}, HasRackCacheBlock is {3}",
                    sample,
                    analyzer,
                    tube,
                    HasRackCacheBlock);
            }
        }

        /// <summary>
        /// Answers an order query from the consistency groups that list this instrument's serial
        /// number. A rack order for the position's rack ID wins. Otherwise the first sample entry
        /// with the query's sample ID supplies the mode. The group's mode is used as is, without
        /// PromptModes. Returns null when neither matches, and a null groups list throws from
        /// Where.
        /// </summary>
        public AnalyzerResponse QueryConsistencyOrder(AnalyzerQuery query, ITube tube, DateTime createTime, List<IConsistencyGroup> groups)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            var response = new AnalyzerResponse();
           
            TubePosition position = null;
            try
            {
                position = tube != null ? tube.Position : query.TubePosition;
                response.IsOk = false;
                response.AckCtrlID = -1;
                response.AnalyzeInfo = new AnalyseInfo();
                response.AnalyzeInfo.AnalyseMode = string.Empty;
                response.SampleInfo = new SampleInfo();
                FillDefaultResponseInfo(response, query, createTime);
                
                var allGroups = groups;
                // Deferred query, evaluated again by each of the two loops below.
                var groupsContOwnInstrument =
                    allGroups.Where(p => p.GroupIvdInfos.Exists(t => t.SerialNo == query.InstrumentSerialNo));

                ConsistencyGroupRackOrder groupRack = null;
                // A position without a rack ID skips the rack lookup and goes straight to the
                // sample ID match.
                if (position != null && position.RackID.HasValue)
                {
                    foreach (var group1 in groupsContOwnInstrument)
                    {
                        var rackItems = group1.GroupRackOrders;
                        groupRack = rackItems.FirstOrDefault(r => r.RackNo == position.RackID.Value);
                        if (groupRack != null)
                        {
                            response.IsOk = true;
                            response.AnalyzeInfo.AnalyseMode = groupRack.AnalyzeMode;
                            return response;
                        }
                    }
                }

                ConsistencyGroupSampleInfo groupSampleInfo = null;
                foreach (var grop2 in groupsContOwnInstrument)
                {
                    var sampleItems = grop2.GroupSampleInfos;
                    groupSampleInfo = sampleItems.FirstOrDefault(t => t.SampleID == query.SampleID);
                    if (groupSampleInfo != null)
                    {
                        response.IsOk = true;
                        response.AnalyzeInfo.AnalyseMode = groupSampleInfo.AnalyzeMode;
                        return response;
                    }
                }

                return null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzeService.QueryConsistencyOrder:finished, query is {0}, tube is {1}, response is {2}, createTime is {3}", query, tube, response, createTime);
            }
        }

        /// <summary>
        /// Returns Consistency only for a blood sample created today, whose instrument belongs to
        /// some group, that is not a lis direct-transmit sample, and whose rack is no special
        /// carrier on any analyzer. A group must also claim it, either by rack number or by sample
        /// ID together with this serial number in GroupIvdInfos. Everything else is Normal.
        /// </summary>
        public OrderType ClassifyOrder(
            string sampleId,
            ItemType projectType,
            TubePosition tubePosition,
            ILis lis,
            List<IAnalyzer> analyzers,
            List<IConsistencyGroup> groups,
            string instrumetnSerialNo,
            DateTime? createTime)
        {
            var checkedAnalyzers = analyzers;
            if (checkedAnalyzers == null)
            {
                throw new ArgumentNullException("analyzers");
            }

            // Compares calendar dates with DateTimeHelper.Today. A missing create time or one from
            // another day means Normal.
            var daterResult = createTime.HasValue && createTime.Value.Date == DateTimeHelper.Today;
            if (!daterResult)
            {
                return OrderType.Normal;
            }

            if (projectType != ItemType.Blood)
            {
                return OrderType.Normal;
            }

            var containOwn = groups != null && groups.Exists(g => g.GroupIvdInfos.Exists(t => t.SerialNo == instrumetnSerialNo));
            if (!containOwn)
            {
                return OrderType.Normal;
            }

            var result = OrderType.Normal;
            // rack may be null when there is no position or the code does not parse. It then
            // matches no rack order and skips the special-carrier check.
            var rack = tubePosition == null ? null : Quavito.Hematology.CommonTypes.RackCode.FromRackCode(tubePosition.RackCode);
            var isDirectransmitQcSample = lis == null ? false : lis.IsDirectTransmitQcSample(sampleId);
            if (isDirectransmitQcSample)
            {
                return OrderType.Normal;
            }

            if (rack != null)
            {
                foreach (var an in checkedAnalyzers)
                {
                    if (an.IsSpecialCarrierOrder(rack))
                    {
                        return OrderType.Normal;
                    }
                }
            }
            
            foreach (var group in groups)
            {
                var rackItems = group.GroupRackOrders;
                // A rack match decides Consistency on its own. Only when the rack is not listed
                // must the group hold both the sample ID and this serial number.
                var notContOwnRack = !rackItems.Exists(r => rack != null && r.RackNo == rack.Number);
                if (notContOwnRack)
                {
                    var sampleItems =
                        group.GroupSampleInfos;
                    var notContSampleId = !sampleItems.Exists(p => !string.IsNullOrEmpty(sampleId) && p.SampleID == sampleId);
                    if (notContSampleId)
                    {
                        continue;
                    }

                    var ivdItems = group.GroupIvdInfos;
                    var containOwnSerialNo = ivdItems.Exists(t => t.SerialNo == instrumetnSerialNo);
                    if (!containOwnSerialNo)
                    {
                        continue;
                    }
                }

                result = OrderType.Consistency;
                return result;
            }

            result = OrderType.Normal;

            return result;
        }

        /// <summary>
        /// Binds a consistency sample to the tube with analyseMode as its only test items and no
        /// device, dilute or multi-quantity limits. The unexpected-dispatch flag is false. Returns
        /// false when the tube's analyzer is not an Analyzer.
        /// </summary>
        public bool RelateConsistencyGroupToTube(
            IConsistencySample sample,
            ITube tube,
            TubeInstrumentQueryingStatus statusBefore,
            bool skipAnalyze,
            string analyseMode)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (tube == null)
            {
                throw new ArgumentNullException("tube");
            }

            SampleInfo si = null;

            bool res = false;
            try
            {
                var analyzer = tube.Analyzer as Analyzer;
                if (analyzer == null)
                {
                    return false;
                }

                si = sample.SampleInfo;
                var testItems = new TestItems { RemainTestItems = AnalyzeModeWords.SplitMode(analyseMode).ToList(), DevicePolicy = RerunDevicePolicy.Unlimit, Dilute = false, MultiQuantity = false };
                res = analyzer.RelateSampleToTubeInternal(tube as Tube, sample, false, testItems, skipAnalyze, TubeType.Normal);
                return res;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.RelateConsistencyGroupToTube:finished, sample is {0}, ai is {1}, skipAnalyze is {2}, analyseMode is {3}",
                    sample,
                    si,
                    skipAnalyze,
                    analyseMode);
            }
        }

        /// <summary>
        /// Marks the tube resolved on its analyzer and sends a Resolved notify carrying the last
        /// scan code and the sample's item type. The notify says Resolved whatever the local
        /// resolve returned. Returns the notify's result, or false for a null tube.
        /// </summary>
        public bool ResolveConsistencyTube(IConsistencySample sample, ITube tube)
        {
            SampleInfo si = null;
            Analyzer analyzer = null;
            ResolvedState oldResolvedState = ResolvedState.None;
            bool resolveStateUpdatedSucceed = false;
            bool notifySucceed = false;
            try
            {
                if (tube == null)
                {
                    return false;
                }

                si = sample == null ? null : sample.SampleInfo;
                analyzer = tube.Analyzer as Analyzer;
                if (analyzer != null)
                {
                    resolveStateUpdatedSucceed = analyzer.Resolve(tube, out oldResolvedState, ResolvedState.Resolved);
                }

                var scanCodes = tube.ScanCodes;
                AutoExamChannelNativeMethods.SampleIdentifier id = AutoExamChannelNativeMethods.SampleIdentifier.Empty;
                // The newest scan code is sent as the ID. A tube with no codes sends an empty ID.
                id.SampleId = scanCodes.Count <= 0 ? string.Empty : scanCodes[scanCodes.Count - 1];
                id.ItemType = si == null ? CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_NONE : si.ItemType.ToNativeItemType();

                CommportGenericNativeDefine.TubePosition pos =
                    tube.Position.ToNativePosition();

                AutoExamChannelNativeMethods.ResolveState resolveState = AutoExamChannelNativeMethods.ResolveState.Empty;
                resolveState.Id = id;
                resolveState.Tubepos = pos;
                resolveState.State = AutoExamChannelNativeMethods.SampleResolveState.Resolved;
                notifySucceed = tube.Analyzer.SendResovleStateNotify(resolveState);

                return notifySucceed;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.ResolveConsistencyTube:finished, sample is {0}, tube is {1}, oriResolvedState is {2}, tubeResolveRet is {3}, notifyRes is {4}",
                    sample,
                    tube,
                    oldResolvedState,
                    resolveStateUpdatedSucceed,
                    notifySucceed);
            }
        }

        /// <summary>
        /// Same lookup as FindRelateSample for consistency samples, but with no validation event
        /// and no unbinding.
        /// </summary>
        public IConsistencySample FindRelateConsistencySample(ITube relateTube, string sampleID, ItemType itemType)
        {
            var checkedTube = relateTube as Tube;
            IConsistencySample sample = checkedTube != null ? checkedTube.TubeBasicAccess as IConsistencySample : null;
            if (sample == null ||
                !sample.IsIdentified(sampleID, itemType))
            {
                return null;
            }

            return sample;
        }

        public AbnormalAlarm GetRelateSampleCurrentBloodRoutineAlarms(ISample sample)
        {
            var checkSample = sample as Sample;
            if (checkSample == null)
            {
                // A non-Sample gets a fresh empty alarm, not null.
                return new AbnormalAlarm();
            }

            return checkSample.CurrentBloodRoutineAlarm;
        }

        #endregion

        #region internals

        /// <summary>
        /// Gives Extra when the rerun modes include a smear group, and keeps the old source
        /// otherwise or for empty input. A non-critical exception during the group lookup also
        /// gives Extra; critical ones are rethrown.
        /// </summary>
        private ItemSource PromptSmearItemSource(string reRunMode, ItemSource oriItemeSource)
        {
            try
            {
                if (string.IsNullOrEmpty(reRunMode))
                {
                    return oriItemeSource;
                }

                if (AnalyzeModeWords.GetGroups(reRunMode).Contains(AnalyzeModeGroup.Smear))
                {
                    return ItemSource.Extra;
                }

                return oriItemeSource;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return ItemSource.Extra;
            }
        }

        /// <summary>
        /// True only when there is a tube, AllSmear is set, the tube's to-do items lack SMST, and
        /// no smear has ever started on the tube.
        /// </summary>
        private static bool NeedAddExtraSmear(ITube tube, SampleAnalyzeSpecification specification)
        {
            if (tube == null)
            {
                return false;
            }

            if (!specification.AllSmear)
            {
                return false;
            }

            bool alreadyContainsSmearModeInOtherMethondOrDone = tube.ToDoItems.RemainTestItems.Contains("SMST") ||
                                                                tube.OnceStartedCount(
                                                                    AnalyzeModeGroup.Smear);
            return !alreadyContainsSmearModeInOtherMethondOrDone;
        }

        private static bool ForceResolved(AutoAuditConfig cfg)
        {
            // The two negations cancel, so the method returns cfg.UseReexamRulesOnly unchanged.
            bool result = !cfg.UseReexamRulesOnly;
            return !result;
        }

        /// <summary>
        /// Resolves the tube when config forces it, when the sample is missing, resolved or created
        /// outside today's work day, when the tube was dispatched outside today's work day, or when
        /// any tube of the sample counts an Extra-sourced smear. After that, the tube's resolve
        /// state is sent to the analyzer in every case, so an unresolved tube is reported as
        /// UnResolved. Returns the notify result, or false for a null tube.
        /// </summary>
        internal static bool ResolveTube(ISample sample, ITube tube, WorkDay today, AutoAuditConfig cfg)
        {
            SampleInfo si = null;
            bool isSampleResolved = false;
            WorkDay sampleWorkDay = null;
            Analyzer analyzer = null;
            Tube smearingTube = null;
            bool notifyRes = false;
            ResolvedState oldState = ResolvedState.None;
            bool resolveInside = false;
            try
            {
                if (tube == null)
                {
                    return false;
                }

                var forceResolved = ForceResolved(cfg);
                si = sample == null ? null : sample.SampleInfo;
                isSampleResolved = sample == null || null == si || !WorkDayHelper.IsActivedOnCurrentWorkDay(today, si.CreateTime) || sample.ResolvedState == ResolvedState.Resolved;
                analyzer = tube.Analyzer as Analyzer;
                sampleWorkDay = si == null ? null : WorkDayHelper.ComputeWorkDay(si.CreateTime);
                if (analyzer != null && si != null && sampleWorkDay != null)
                {
                    List<Tube> tubeList = analyzer.FindTube(sampleWorkDay, si.SampleID, si.ItemType);

                    // Any tube of the same sample and work day counting a smear with Extra source
                    // counts as work depending on another analyzer.
                    smearingTube = tubeList.FirstOrDefault(t => t.CountingInfo.Any(i => ItemSource.Extra == i.Source && AnalyzeModeGroup.Smear == AnalyzeModeWords.GetGroup(i.Mode)));
                }

                bool dependedOnOtherAnalyzer =
                    !WorkDayHelper.IsActivedOnCurrentWorkDay(today, tube.DispatchTime) ||
                    smearingTube != null;
                // Either forceResolved or isSampleResolved alone gives true. The dependence on
                // another analyzer is weighed only when both are false.
                var needResolve = forceResolved || isSampleResolved ? true : dependedOnOtherAnalyzer;
                if (needResolve && analyzer != null)
                {
                    resolveInside = analyzer.Resolve(tube, out oldState, ResolvedState.Resolved);
                }

                var scanCodes = tube.ScanCodes;
                AutoExamChannelNativeMethods.SampleIdentifier id = AutoExamChannelNativeMethods.SampleIdentifier.Empty;
                id.SampleId = scanCodes.Count <= 0 ? string.Empty : scanCodes[scanCodes.Count - 1];
                id.ItemType = si == null ? CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_NONE : si.ItemType.ToNativeItemType();

                CommportGenericNativeDefine.TubePosition pos =
                    tube.Position.ToNativePosition();

                AutoExamChannelNativeMethods.ResolveState resolveState = AutoExamChannelNativeMethods.ResolveState.Empty;
                resolveState.Id = id;
                resolveState.Tubepos = pos;
                // Read after the possible resolve above, so the notify reflects it.
                resolveState.State = ((ResolvedState.Resolved == tube.ResolvedState) ?
                    AutoExamChannelNativeMethods.SampleResolveState.Resolved :
                    AutoExamChannelNativeMethods.SampleResolveState.UnResolved);
                notifyRes = tube.Analyzer.SendResovleStateNotify(resolveState);

                return notifyRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.ResolveTube:finished, sample is {0}, tube is {1}, today is {2}, cfg is {3}, sampleInfo is {4}, isSampleResolved is {5}, sampleWorkDay is {6}, analyzer is {7}, smearingTube is {8}, notifyRes is {9} oriResolvedState is {10} tubeResolveRet is {11}",
                    sample,
                    tube,
                    today,
                    cfg,
                    si,
                    isSampleResolved,
                    sampleWorkDay,
                    analyzer,
                    smearingTube,
                    notifyRes,
                    oldState,
                    resolveInside);
            }
        }

        /// <summary>
        /// Recomputes a sample's remaining modes. Reordered modes come from a rack order, a tube
        /// order or the lis. Fault-tolerant lis modes are added when an earlier lis query failed,
        /// and the original modes are used when nothing was reordered. These are merged with the
        /// old items and with the tube's pending modes. The sorted result replaces the remaining
        /// items only if it differs. Returns true when lis info or origin mode info was updated.
        /// Non-critical exceptions give false.
        /// </summary>
        internal bool ReOrder(
            ISample sample,
            ITube tube,
            IAnalyzer analyzer,
            ILis lis,
            AnalyzerQuery query,
            SampleAnalyzeSpecification specification,
            IOrderUserState orderUserState,
            ISampleHistory sampleHistory,
            out ITubeOrder tubeOrder,
            out bool lisFailed)
        {
            tubeOrder = null;
            lisFailed = false;

            var queryLisError = ErrorInfo.Ok;
            bool hasASResponse = false;
            var oldTestItems = string.Empty;
            var reorderedModes = string.Empty;
            var finalModes = string.Empty;
            var faultTolerantModes = string.Empty;
            var promptedModesOfFaultTolerant = string.Empty;
            var ret = OperateResult.False;

            var updateOriginModesInfo = false;
            // Lazy so that every helper shares one lis query, made only by the first helper that
            // reads Value. The finally block checks IsValueCreated to learn whether it ran.
            var responseAndError = new Lazy<Pair<AnalyzerResponse, ErrorInfo>>(
                () => this.TryUpdateOriginModeInfoAfterLisQuery(lis, sample, query, ref updateOriginModesInfo));

            try
            {
                if (tube == null)
                {
                    return false;
                }

                reorderedModes = this.GetReOrderModes(tube, sample, specification, lis, responseAndError, query.InstrumentName, sampleHistory, out tubeOrder);
                // Its finally block reads the lazy value when the sample had a lis failure before
                // and is from today, so the query may happen here even if GetReOrderModes did not
                // trigger it.
                faultTolerantModes = this.LisFaultTolerant(tube, lis, sample, responseAndError, query.InstrumentName, sampleHistory, out ret);
                // Falls back to the sample's original modes only when nothing was reordered and
                // the specification allows origin-mode re-exam.
                reorderedModes = this.OrginModeReorder(reorderedModes, sample, sampleHistory, query.InstrumentName, specification);

                oldTestItems = sample.RemainTestItemsInfo.RemainTestItemsString;
                promptedModesOfFaultTolerant = AnalyzeModeWords.PromptModes(faultTolerantModes, reorderedModes);
                // The fault-tolerant and reordered modes are merged first, then the old remaining
                // modes, and finally, through PromptModes, the tube's pending modes.
                var promptedModes = AnalyzeModeWords.PromptModes(promptedModesOfFaultTolerant, oldTestItems);

                finalModes = this.PromptModes(promptedModes, tube, specification);
                var sortedFinalReexamModes = AnalyzeModeWords.Sort(finalModes);
                // Plain string comparison with the sorted result. Any textual difference triggers
                // an update.
                var needReorder = oldTestItems != sortedFinalReexamModes;
                if (needReorder)
                {
                    // Replacing the items resets device policy to Unlimit and dilute and
                    // multi-quantity to false.
                    sample.UpdateRemainTestItems(sortedFinalReexamModes, RerunDevicePolicy.Unlimit, false, false);
                }

                return OperateResult.True == ret || updateOriginModesInfo != false;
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
                if (responseAndError.IsValueCreated)
                {
                    queryLisError = responseAndError.Value.Second;
                    var response = responseAndError.Value.First;
                    hasASResponse = null != response && response.HasASResponse;
                    // Set only when the lis was actually queried. Otherwise lisFailed keeps the
                    // false it got at the start.
                    lisFailed = !(ErrorCode.Ok == queryLisError.Code);
                }

                this.RaiseLisQueryFail(analyzer, query, queryLisError, hasASResponse, orderUserState);
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.ReOrder:finished, sample is {0}, tube is {1}, specification is {2}, oldTestItems is {3}, reorderedModes is {4}, finalModes is {5}, faultTolerantModes is {6}, queryLisError is {7}, lisFailed is {8},  promptedModesOfFaultTolerant is {9}.",
                    sample,
                    tube,
                    specification,
                    oldTestItems,
                    reorderedModes,
                    finalModes,
                    faultTolerantModes,
                    queryLisError,
                    lisFailed,
                    promptedModesOfFaultTolerant);
            }
        }

        /// <summary>
        /// Looks up a tube order by the tube's position on today's work day. It answers with the
        /// order's sample ID, patient info, and modes merged through PromptModes. Returns null when
        /// analyzer or tube is missing or no order sits at that position. The response's create
        /// time is the current time.
        /// </summary>
        internal AnalyzerResponse QueryOrderByPosition(
            AnalyzerQuery query,
            IAnalyzer analyzer,
            ITube tube,
            SampleAnalyzeSpecification specification,
            out ITubeOrder tubeOrder)
        {
            tubeOrder = null;
            DateTime currentTime = DateTimeHelper.Now;
            WorkDay currentDay = null;
            AnalyzerResponse response = new AnalyzerResponse();

            try
            {
                if (analyzer == null || tube == null)
                {
                    return null;
                }

                currentDay = WorkDayHelper.ComputeWorkDay(currentTime);
                response.IsOk = false;
                response.AckCtrlID = -1;
                response.AnalyzeInfo = new AnalyseInfo();
                response.AnalyzeInfo.AnalyseMode = string.Empty;
                response.SampleInfo = new SampleInfo();
                FillDefaultResponseInfo(response, query, currentTime);
                
                TubePosition tubePos = tube.Position;
                tubeOrder = analyzer.QueryTubeOrderByPosition(
                    currentDay,
                    tubePos);

                if (tubeOrder != null)
                {
                    response.IsOk = true;
                    response.SampleInfo.SampleID = tubeOrder.SampleID;
                    response.AnalyzeInfo.AnalyseMode = this.PromptModes(tubeOrder.AnalyseItems, tube, specification);
                    response.PatientInfo = ToPatientInfo(tubeOrder.PatientInfo);
                    return response;
                }

                return null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeSerivce.QueryOrderByPosition:finished, query is {0}, analyzer is {1}, tube is {2}, specification is {3}, tubeOrder is {4}, currentTime is {5}, currentDay is {6}, response is {7}.",
                    query,
                    analyzer,
                    tube,
                    specification,
                    tubeOrder,
                    currentTime,
                    currentDay,
                    response);
            }
        }

        #endregion

        #region privates

        /// <summary>
        /// Adds a smear mode to testItems through AnalyzeHelper.AddExtraSmearMode when there is a
        /// tube, AllSmear is set, the sample may rerun SMST, and no smear has started on the tube.
        /// Returns whether a mode was added. Logs when AllSmear is set but one of the later checks
        /// stopped the addition.
        /// </summary>
        private static bool AddExtraSmear(ISample sample, ITube tube, TestItems testItems,
                                          SampleAnalyzeSpecification specification)
        {
            var needAttemptAddSmear = false;
            var canSmear = false;
            var tubeOnceStartSmeared = false;
            var needSmear = false;
            var hasSmearAddedOnThis = false;
            try
            {
                if (tube == null)
                {
                    return false;
                }

                needAttemptAddSmear = specification.AllSmear;
                if (!needAttemptAddSmear)
                {
                    return false;
                }

                canSmear = sample.CanRerun("SMST", specification);
                if (!canSmear)
                {
                    return false;
                }

                tubeOnceStartSmeared = tube.OnceStartedCount(AnalyzeModeGroup.Smear);
                if (tubeOnceStartSmeared)
                {
                    return false;
                }

                needSmear = true;
                hasSmearAddedOnThis = AnalyzeHelper.AddExtraSmearMode(testItems, specification);
                return hasSmearAddedOnThis;
            }
            finally
            {
                var unusalBehavior = needAttemptAddSmear && !needSmear;
                GenericLogger<TraceLogger>.RecordInfoIf(
                    unusalBehavior,
                    "AnalyzeService.AddExtraSmear:unusal operation, sample is {0}, tube is {1}, testItems is {2}, specification is {3}, couldAddSmear is {4}, tubeOnceStartSmeared is {5}, needAddingSmear is {6}, addExtraSmearRes is {7}.",
                    sample,
                    tube,
                    testItems,
                    specification,
                    canSmear,
                    tubeOnceStartSmeared,
                    needSmear,
                    hasSmearAddedOnThis);
            }
        }

        /// <summary>
        /// Returns a clone with SMST appended once and the smear source set to source. Example:
        /// items holding CDR become CDR and SMST, while items that already hold SMST only get the
        /// new source.
        /// </summary>
        private static TestItems AddSmearMode(TestItems originTestItems, ItemSource source)
        {
            var smearMode = "SMST";
            var temItems = (TestItems)originTestItems.Clone();
            temItems.Extra = new TestItemsExtra(source);
            var testItems = temItems.RemainTestItems;
            if (!testItems.Contains(smearMode))
            {
                var newTinyResult = testItems.ToList();
                newTinyResult.Add(smearMode);
                temItems.RemainTestItems = newTinyResult;
            }

            return temItems;
        }

        /// <summary>
        /// Stores the suggestion on the sample. Logs when the old suggestion the sample returns
        /// compares unequal with the new one.
        /// </summary>
        private static void SuggestReexam(ISample sample, SuggestedReexamInfo suggestedReexamInfo)
        {
            SuggestedReexamInfo oldSuggestedReexamInfo = null;
            bool recheckInfoChanged = false;
            try
            {
                oldSuggestedReexamInfo = sample.SuggestReexam(suggestedReexamInfo);
                recheckInfoChanged = oldSuggestedReexamInfo != suggestedReexamInfo;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    recheckInfoChanged,
                    "AnalyzeService.SuggestReexam:reexam suggested, sample is {0}, suggestedReexamInfo is {1}, old is {2}.",
                    sample,
                    suggestedReexamInfo,
                    oldSuggestedReexamInfo);
            }
        }

        /// <summary>
        /// Writes testItems onto the sample only when they hold no remaining modes, and returns
        /// whether it did.
        /// </summary>
        private static bool ClearTestingInfo(ISample sample, TestItems testItems)
        {
            var result = testItems.IsRemainTestItemsEmpty;
            if (!result)
            {
                return false;
            }

            sample.UpdateRemainTestItems(testItems.RemainTestItemsString, testItems.DevicePolicy, testItems.Dilute, testItems.MultiQuantity);

            return true;
        }

        /// <summary>
        /// Sends testItems for the consistency sample's tube with no block items. Returns the code
        /// from the returned ack, or null when none came back. Logs only in that null case.
        /// </summary>
        private static AutoExamChannelNativeMethods.OperateError? UpdateConsistencyTestingInfo(
            IAnalyzer analyzer,
            IConsistencySample consistencySample,
            TestItems testItems,
            ITube tube,
            AutoExamChannelNativeMethods.ExamSource source,
            bool isManualUpdate)
        {
            SampleInfo si = null;
            WorkDay workDay = null;
            AutoExamChannelNativeMethods.OperateError? error = null;
            AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? realCmuAckInfo = null;
            bool res = false;
            try
            {
                si = consistencySample.SampleInfo;
                workDay = WorkDayHelper.ComputeWorkDay(si.CreateTime);
                AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? realCmuError = analyzer.UpdateTubeDispatchingInfo(
                    workDay,
                    si.SampleID,
                    si.ItemType,
                    testItems,
                    new List<TubeBlockModesItem>(),
                    tube,
                    source,
                    isManualUpdate,
                    out realCmuAckInfo);

                error = realCmuError == null ? null : (AutoExamChannelNativeMethods.OperateError?)realCmuError.Value.Error;
                res = error.HasValue;
                return error;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !res,
                    "AnalyzeService.UpdateConsistencyTestingInfo:finished, analyzer is {0}, consistencySample is {1}, testItems is {2}, tube is {3}, source is {4}, error is {5}",
                    analyzer,
                    consistencySample,
                    testItems,
                    tube,
                    source,
                    error);
            }
        }

        /// <summary>
        /// Sends the tube's new items, minus the modes its policies block, to the analyzer. The
        /// sample takes sampleTestItems only when the returned code passes IsSuccess. With no tube
        /// nothing is sent, realCmuAckInfo stays null, and the code comes from
        /// AckUpdateTubeDispatchingInfo.Success, so the sample still takes the items. Returns the
        /// code, or null when the analyzer returned none.
        /// </summary>
        private static AutoExamChannelNativeMethods.OperateError? UpdateTestingInfo(
            IAnalyzer analyzer,
            ISample sample,
            TestItems testItems,
            ITube tube,
            AutoExamChannelNativeMethods.ExamSource source,
            TestItems sampleTestItems,
            bool isManualUpdate,
            out AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? realCmuAckInfo)
        {
            TestItems oldTestItems = null;
            SampleInfo si = null;
            WorkDay workDay = null;
            AutoExamChannelNativeMethods.OperateError? error = null;
            TestItems tubeAutoOrderDispatchItems = null;
            List<TubeBlockModesItem> tubeAutoOrderBlockModeItems = null;
            AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? cmuInfo = null;
            bool hasCmuReturn = false;
            bool error2Bool = false;
            try
            {
                oldTestItems = sample.RemainTestItemsInfo;
                if (tube != null)
                {
                    si = sample.SampleInfo;
                    workDay = WorkDayHelper.ComputeWorkDay(si.CreateTime);
                    GetBlockedToDoItems(tube, testItems, source, out tubeAutoOrderDispatchItems, out tubeAutoOrderBlockModeItems);
                    cmuInfo = analyzer.UpdateTubeDispatchingInfo(
                        workDay,
                        si.SampleID,
                        si.ItemType,
                        tubeAutoOrderDispatchItems,
                        tubeAutoOrderBlockModeItems,
                        tube,
                        source,
                        isManualUpdate,
                        out realCmuAckInfo);
                }
                else
                {
                    realCmuAckInfo = null;
                    cmuInfo = AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo.Success;
                }

                error = cmuInfo == null ? null : (AutoExamChannelNativeMethods.OperateError?)cmuInfo.Value.Error;
                hasCmuReturn = error.IsSuccess();
                if (hasCmuReturn)
                {
                    sample.UpdateRemainTestItems(sampleTestItems.RemainTestItemsString, sampleTestItems.DevicePolicy, sampleTestItems.Dilute, sampleTestItems.MultiQuantity);
                }

                error2Bool = error.HasValue;
                return error;
            }
            finally
            {
                // Logs only when no code came back.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !error2Bool,
                    "AnalyzeService.UpdateTestingInfo:fail, analyzer is {0}, sample is {1}, testItems is {2}, tube is {3}, source is {4}, sampleTestItems is {5}, oldTestItems is {6}, si is {7}, workDay is {8}, error is {9}, isOK is {10}, isSuccess is {11}, tubeAutoOrderDispatchItems is {12}.",
                    analyzer,
                    sample,
                    testItems,
                    tube,
                    source,
                    sampleTestItems,
                    oldTestItems,
                    si,
                    workDay,
                    error,
                    hasCmuReturn,
                    error2Bool,
                    tubeAutoOrderDispatchItems);
            }
        }

        /// <summary>
        /// An analysis counts as flow-line when its position has a non-empty RackIdentifier.
        /// </summary>
        private static bool IsOnFlowLine(AnalyseInfoBase info)
        {
            return !string.IsNullOrEmpty(info.TubePosition.RackIdentifier);
        }

        /// <summary>
        /// Maps each analysis position to the analyzer's tube, drops misses and repeats, and
        /// returns the tube with the latest DispatchTime. Example: tubes dispatched at times 1 and
        /// 2 give the tube from time 2. Returns null when nothing is found or an argument is null.
        /// </summary>
        private static Tube FindRelatedTube(IList<AnalyseInfoBase> analyseInfos, Analyzer analyzer)
        {
            int count = 0;
            if (analyseInfos == null || analyzer == null)
            {
                return null;
            }

            var distinctTube = 
                from a in analyseInfos
                let t = analyzer.FindTubeInternal(a.TubePosition)
                where t != null
                select t;
            var tubes = distinctTube.Distinct().OrderBy(t => t.DispatchTime).ToList();
            count = tubes.Count;
            if (count > 0)
            {
                return tubes[count - 1];
            }

            return null;
        }

        /// <summary>
        /// Only flow-line analyses are used to find tubes. The flag stays false, and the log is
        /// written, only when an exception leaves the method.
        /// </summary>
        private static Tube FindTubeRelatedToConsistencySample(IConsistencySample consistencySample, Analyzer analyzer)
        {
            var analyseInfos = new List<AnalyseInfoBase>();
            bool reeslutFlag = false;
            Tube reslult = null;
            try
            {
                if (analyzer == null)
                {
                    reeslutFlag = true;
                    return null;
                }

                analyseInfos = consistencySample.GetAllAnalyzeInfo().Where(IsOnFlowLine).ToList();

                reslult = FindRelatedTube(analyseInfos, analyzer);
                reeslutFlag = true;
                return reslult;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !reeslutFlag,
                    "AnalyzeService.FindTubeRelateToSample:fail, consistencySample is {0}, analyzer is {1}, autoAnalyzeInfos is {2}.",
                    consistencySample,
                    analyzer,
                    string.Join("+", analyseInfos));
            }
        }

        /// <summary>
        /// Only flow-line analyses are used to find tubes. The flag stays false, and the log is
        /// written, only when an exception leaves the method.
        /// </summary>
        private static Tube FindTubeRelatedToSample(ISample sample, Analyzer analyzer)
        {
            var analyseInfos = new List<AnalyseInfoBase>();
            bool reeslutFlag = false;
            Tube reslult = null;
            try
            {
                if (analyzer == null)
                {
                    reeslutFlag = true;
                    return null;
                }

                analyseInfos = sample.GetAllAnalyzeInfo().Where(IsOnFlowLine).ToList();

                reslult = FindRelatedTube(analyseInfos, analyzer);
                reeslutFlag = true;
                return reslult;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !reeslutFlag,
                    "AnalyzeService.FindTubeRelateToSample:fail, sample is {0}, analyzer is {1}, autoAnalyzeInfos is {2}.",
                    sample,
                    analyzer,
                    string.Join("+", analyseInfos));
            }
        }

        /// <summary>
        /// Overwrites identity fields of a response with values from the query. The analyse time is
        /// cleared, the tester emptied, rack and tube numbers copied as nullable, and the sample's
        /// create time set to currentTime. AnalyzeInfo and SampleInfo must already exist. The
        /// analyse mode is not touched, so callers may run this before or after setting it.
        /// </summary>
        private static void FillDefaultResponseInfo(AnalyzerResponse response, AnalyzerQuery query, DateTime currentTime)
        {
            response.AnalyzeInfo.AnalyseTime = null;
            response.AnalyzeInfo.InstrumentName = query.InstrumentName;
            response.AnalyzeInfo.InstrumentSerialNo = query.InstrumentSerialNo;
            response.AnalyzeInfo.Tester = string.Empty;
            response.AnalyzeInfo.RackID = query.ShelfNo == null ? (int?)null : query.ShelfNo.Value;
            response.AnalyzeInfo.TubeID = query.TubeNo == null ? (int?)null : query.TubeNo.Value;
            response.AnalyzeInfo.RackCode = query.ShelfCode;
            response.AnalyzeInfo.RackIdentifier = query.RackIdentifier;
            response.SampleInfo.SampleID = query.SampleID;
            response.SampleInfo.ItemType = query.ProjectType;
            response.SampleInfo.CreateTime = currentTime;
        }

        /// <summary>
        /// Copies the basic patient fields one by one; a null Age stays null. info must not be
        /// null.
        /// </summary>
        private static PatientInfo ToPatientInfo(PatientBasicInfo info)
        {
            return new PatientInfo
            {
                PatientID = info.PatientID,
                PatientName = info.PatientName,
                PatientLastName = info.PatientLastName,
                Gender = info.Gender,
                Age = info.Age == null ? (double?)null : info.Age.Value,
                AgeType = info.AgeType,
                Department = info.Department,
                PatientArea = info.PatientArea,
                OwnerName = info.OwnerName,
                AnimalType = info.AnimalType,
                AnimalSpecies = info.AnimalSpecies
            };
        }

        /// <summary>
        /// Works on a clone. The tube decides which invalid count modes to drop from the item
        /// string, and the rest is split back into a list. Other fields of the clone stay
        /// unchanged.
        /// </summary>
        private static TestItems EleminateInvalidCountModes(Tube tube, TestItems testItems)
        {
            TestItems newTestItems = (TestItems)testItems.Clone();
            string mode = tube.EliminateInvalidCountModes(newTestItems.RemainTestItemsString);
            AnalyzeModeWords.Sort(mode);
            newTestItems.RemainTestItems = AnalyzeModeWords.SplitMode(mode).ToList();
            return newTestItems;
        }

        /// <summary>
        /// Same shape as EleminateInvalidCountModes, with the tube dropping modes that are already
        /// counting instead.
        /// </summary>
        private static TestItems EleminateCoutingModes(Tube tube, TestItems testItems)
        {
            TestItems newTestItems = (TestItems)testItems.Clone();
            string mode = tube.EliminateCountingModes(newTestItems.RemainTestItemsString);
            AnalyzeModeWords.Sort(mode);
            newTestItems.RemainTestItems = AnalyzeModeWords.SplitMode(mode).ToList();
            return newTestItems;
        }

        /// <summary>
        /// Merges mode with what the tube still has to do. When AllSmear is set and the tube's
        /// smear source is Extra, smear modes are first taken out of the tube's side, so that smear
        /// does not flow into the result from the tube. Without a tube, mode is returned unchanged.
        /// </summary>
        private string PromptModes(string mode, ITube tube, SampleAnalyzeSpecification specification)
        {
            if (tube == null)
            {
                return mode;
            }

            var toDoModes = tube.ToDoItems.RemainTestItemsString;

            if (specification.AllSmear && tube.ToDoItems.Extra.SmearSource == ItemSource.Extra)
            {
                toDoModes = AnalyzeModeWords.Substract(toDoModes, AnalyzeModeGroup.Smear);
            }

            return AnalyzeModeWords.PromptModes(mode, toDoModes);
        }

        /// <summary>
        /// Increments the trailing digits of sampleId like a decimal counter. Nines turn to 0 and
        /// carry left. A carry that reaches a non-digit inserts 1 after it while the ID is shorter
        /// than length; otherwise the digits after it wrap to zeros. Examples with length 20: "A9"
        /// gives "A10", "99" gives "100", "A1B9" gives "A1B10", "AB" gives "AB1". An empty ID, or a
        /// non-critical exception, gives "1".
        /// </summary>
        public static void GetNextSampleId(string sampleId, int length, out string newId)
        {
            if (string.IsNullOrEmpty(sampleId))
            {
                newId = "1";
                return;
            }

            try
            {
                var sb = new StringBuilder(length);
                sb.Append(sampleId);

                for (int i = sampleId.Length - 1; i >= 0; --i)
                {
                    if (char.IsNumber(sampleId[i]))
                    {
                        int newSingle = int.Parse(sampleId[i].ToString());
                        if (9 == newSingle)
                        {
                            // The carry left the first character of an ID already at full length.
                            // With length equal to MaxSampleIdLength the whole ID restarts as "1",
                            // for example twenty nines. With any other length the digit just
                            // becomes 0, so "99" with length 2 gives "00".
                            if (sampleId.Length >= length && 0 == i)
                            {
                                if (length == MaxSampleIdLength)
                                {
                                    sb.Remove(0, sb.Length);
                                    sb.Append(1);
                                }
                                else
                                {
                                    sb[i] = '0';
                                }

                                continue;
                            }

                            newSingle = 0;
                            sb[i] = newSingle.ToString()[0];
                            if (0 != i)
                            {
                                continue;
                            }

                            // Every character was a nine and there is room, so a 1 goes in front:
                            // "99" becomes "100".
                            sb.Insert(0, 1);
                        }
                        else
                        {
                            // A digit below 9 takes the increment and ends the carry.
                            newSingle += 1;
                            sb[i] = newSingle.ToString()[0];
                            break;
                        }
                    }
                    else
                    {
                        // A non-digit stops the carry. With room left, a 1 goes right after it, so
                        // "A9" becomes "A10".
                        if (sampleId.Length < length)
                        {
                            sb.Insert(i + 1, 1);
                            break;
                        }

                        // At full length no digit can be added, so every character after the
                        // non-digit becomes 0. With length 3, "A99" becomes "A00".
                        sb.Remove(i + 1, sampleId.Length - i - 1);

                        for (var j = 0; j < sampleId.Length - i - 1; ++j)
                        {
                            sb.Append(0);
                        }

                        break;
                    }
                }

                newId = sb.ToString();
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                newId = "1";
            }
        }

        /// <summary>
        /// HemaSlideScanner uses the mode sent in the query. CVSlideScanner joins CVWBC, CVRBC and
        /// CVPLT for the flags set in config, and gives empty without a config. Any other
        /// instrument type gets an empty mode.
        /// </summary>
        public string GetScanningAnalyzeMode(AnalyzerThirdPartyScanningQuery query,CellaVisionOrderSetupConfig config)
        {
            InstrumentType instrumentType = query.InstrumentType;
            switch (instrumentType)
            {
                case InstrumentType.HemaSlideScanner:
                    return query.ScanningMode;
                case InstrumentType.CVSlideScanner:
                    if (null == config)
                    {
                        return string.Empty;
                    }
                    return AnalyzeModeWords.JoinMode(config.IsWBCModeUse ? "CVWBC" : string.Empty,
                                                 config.IsRBCModeUse ? "CVRBC" : string.Empty,
                                                 config.IsPLTModeUse ? "CVPLT" : string.Empty);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gives 0 for HemaSlideScanner and for any other type. CVSlideScanner gives the count from
        /// config, or 100 when config is null.
        /// </summary>
        public int GetScanningModeExtraNumber(AnalyzerThirdPartyScanningQuery query,CellaVisionOrderSetupConfig config)
        {
            InstrumentType instrumentType = query.InstrumentType;
            switch (instrumentType)
            {
                case InstrumentType.HemaSlideScanner:
                    return 0;
                case InstrumentType.CVSlideScanner:
                    if (null == config)
                    {
                        return 100;
                    }
                    return config.CellaVisionWBCCount;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Queries the lis with the work day and create time of the sample, not of today. The
        /// response is paired with ErrorService's last error, read right after the call.
        /// </summary>
        private Pair<AnalyzerResponse, ErrorInfo> LisQuery(ILis lis, ISample sample, AnalyzerQuery query)
        {
            var si = sample.SampleInfo;
            var response = lis.Query(query, WorkDayHelper.ComputeWorkDay(si.CreateTime), si.CreateTime);
            var error = ErrorService.Instance.LastError;
            return new Pair<AnalyzerResponse, ErrorInfo>(response, error);
        }

        /// <summary>
        /// Non-empty reordered modes pass straight through. Otherwise, when
        /// AllowOriginAnalyseModeReexam is set, the sample's original modes are returned and
        /// recorded in history as ReQueryOrder with their original source, even when empty. Without
        /// that setting the result is empty.
        /// </summary>
        private string OrginModeReorder(string reOrderModes, ISample sample, ISampleHistory sampleHistory, string querier, SampleAnalyzeSpecification specification)
        {
            if (!string.IsNullOrEmpty(reOrderModes))
            {
                return reOrderModes;
            }

            var result = string.Empty;

            // when merge analyzers's analyse modes and lis's analyse modes, we find
            // that unsecret system's lis modes may be empty but has previous lis modes. As we don't 
            // want the lis modes get lost when auto-modify, we use the previous lis modes.
            var reOrderWithOrigin = specification != null && specification.AllowOriginAnalyseModeReexam;
            if (reOrderWithOrigin)
            {
                var info = sample.OriginModeInfo;
                var lisModes = info == null ? string.Empty : info.OriginalAnalyseMode;
                var source = info == null ? ModeSource.None : info.OriginalModeSource;
                result = lisModes;
                this.UpdateSampleHistory(sampleHistory, ReportType.Unknown,
                                         lisModes, source, SampleDoneAction.ReQueryOrder, querier, DateTimeHelper.Now);
            }

            return result;
        }

        /// <summary>
        /// Queries the lis in every case. When the sample had a lis failure before and the new
        /// answer is OK, the answer's mode, even an empty one, becomes the sample's origin mode
        /// with source Lis, and updateOriginModesInfo is set. ReOrder runs this at most once
        /// through its Lazy.
        /// </summary>
        internal Pair<AnalyzerResponse, ErrorInfo> TryUpdateOriginModeInfoAfterLisQuery(ILis lis, ISample sample, AnalyzerQuery query, ref bool updateOriginModesInfo)
        {
            updateOriginModesInfo = false;

            var state = sample.QueryState;
            // Read before the new query, so it reflects earlier queries only.
            bool hasLisFailFormer = state.HasLisFail();

            var responseAndError = LisQuery(lis, sample, query);
            AnalyzerResponse lisResponse = responseAndError == null ? null : responseAndError.First;

            if (hasLisFailFormer && lisResponse != null && lisResponse.IsOk)
            {
                string lisModes = lisResponse.AnalyzeInfo.AnalyseMode;
                sample.OriginModeInfo = new OriginalAnalyseModeInfo(lisModes, ModeSource.Lis);
                updateOriginModesInfo = true;
            }

            return responseAndError;
        }

        /// <summary>
        /// Takes re-exam modes from the first source that yields any. First a special rack order.
        /// Then, when AllowReOrder is set, a tube order for the sample at the tube's position.
        /// Then, under the same setting, the lis. Each is filtered by the tube's
        /// FilterAnalyzedModes and sorted. The unfiltered modes go to history as SameModeReexam
        /// with their source whenever they are non-empty.
        /// </summary>
        internal string GetReOrderModes(
            ITube tube,
            ISample sample,
            SampleAnalyzeSpecification specification,
            ILis lis,
            Lazy<Pair<AnalyzerResponse, ErrorInfo>> lisResponse,
            string querier,
            ISampleHistory sampleHistory,
            out ITubeOrder tubeOrder)
        {
            tubeOrder = null;
            var lisModes = string.Empty;
            var rackModes = string.Empty;
            var tubeModes = string.Empty;
            var checkTube = tube as Tube;

            var history = string.Empty;
            ModeSource source = ModeSource.None;
            try
            {
                rackModes = this.GetReRackOrderModes(tube);
                if (!string.IsNullOrEmpty(rackModes))
                {
                    source = ModeSource.RackOrder;
                    history = rackModes;
                    return AnalyzeModeWords.Sort(checkTube == null ? rackModes : checkTube.FilterAnalyzedModes(rackModes));
                }

                // When AllowReOrder is off, tubeOrder stays null and the lis is not asked here.
                tubeModes = specification.AllowReOrder ?
                    this.GetReTubeOrderModes(tube, sample.SampleID, out tubeOrder) : string.Empty;
                if (!string.IsNullOrEmpty(tubeModes))
                {
                    source = ModeSource.TubeOrder;
                    history = tubeModes;
                    return AnalyzeModeWords.Sort(checkTube == null ? tubeModes : checkTube.FilterAnalyzedModes(tubeModes));
                }

                lisModes = specification.AllowReOrder ? this.GetReLisModes(tube, lis, sample, lisResponse) : string.Empty;
                source = ModeSource.Lis;
                history = lisModes;
                return AnalyzeModeWords.Sort(checkTube == null ? lisModes : checkTube.FilterAnalyzedModes(lisModes));
            }
            finally
            {
                if (!string.IsNullOrEmpty(history))
                {
                    this.UpdateSampleHistory(sampleHistory, ReportType.Unknown, history, source, SampleDoneAction.SameModeReexam, querier,DateTimeHelper.Now);
                }
            }
        }

        /// <summary>
        /// Acts only when the sample had a lis failure before. It then gets lis modes filtered by
        /// what the sample already analyzed, and returns them sorted only if the earlier failure
        /// also meant modes could not be retrieved; otherwise empty. In the finally block, a sample
        /// from today's work day with an OK lis answer gets its lis info updated and a re-lis
        /// success announced, and updateLisInfoRes carries the update result.
        /// </summary>
        private string LisFaultTolerant(ITube tube, ILis lis, ISample sample, Lazy<Pair<AnalyzerResponse, ErrorInfo>> lisResponse, string querier, ISampleHistory sampleHistory, out OperateResult updateLisInfoRes)
        {
            updateLisInfoRes = OperateResult.False;
            var lisModes = string.Empty;
            bool hasLisFailFormer = false;
            bool retrieveModeFailFormer = false;
            var state = sample.QueryState;
            var result = string.Empty;
            string promptedModes = string.Empty;
            // Taken before any use of the lazy value. History for the prompted modes is written
            // only if the query had not been made before this method ran.
            var lisResponseCreated = lisResponse.IsValueCreated;
            try
            {
                hasLisFailFormer = state.HasLisFail();
                retrieveModeFailFormer = state.FailedToRetrieveModeFromLis();
                if (hasLisFailFormer)
                {
                    lisModes = this.GetReLisModesAfterFilter(tube, lis, sample, lisResponse, out promptedModes);
                    result = retrieveModeFailFormer ? lisModes : string.Empty;
                }

                return AnalyzeModeWords.Sort(result);
            }
            finally
            {
                var validLisOrder = this.CheckValidLisOrder(lis, sample);

                if (hasLisFailFormer && validLisOrder && null != lisResponse.Value.First && lisResponse.Value.First.IsOk)
                {
                    // Used without a null check because CheckValidLisOrder returned true above,
                    // which happens only for a Sample.
                    var checkedSample = sample as Sample;
                    updateLisInfoRes = hasLisFailFormer ? checkedSample.UpdateLisInfo(lisResponse.Value.First, sample.Version) : OperateResult.False;
                    checkedSample.NotifyRelisSuccess();

                    if (!string.IsNullOrEmpty(promptedModes) && !lisResponseCreated)
                    {
                        this.UpdateSampleHistory(sampleHistory, ReportType.Unknown, promptedModes, SampleDoneAction.ReQueryOrder, querier, DateTimeHelper.Now);
                    }
                }

                GenericLogger<TraceLogger>.RecordInfoIf(
                    hasLisFailFormer,
                    "AnalyzeService.LisFaultTolerant:finished, sample is {0}, tube is {1}, hasLisFailFormer is {2}, lisModes is {3}, state is {4}, faultTolerantModes is {5}, retrieveModeFailFormer is {6}.",
                    sample,
                    tube,
                    hasLisFailFormer,
                    lisModes,
                    state,
                    result,
                    retrieveModeFailFormer);
            }
        }

        /// <summary>
        /// True only for a Sample whose create time falls within the current work day.
        /// </summary>
        private bool CheckValidLisOrder(ILis lis, ISample sample)
        {
            var checkSample = sample as Sample;
            if (checkSample == null)
            {
                return false;
            }

            var si = checkSample.SampleInfo;
            var originSampleToday = WorkDayHelper.ComputeWorkDay().Contains(si.CreateTime);
            var validLisOrder = originSampleToday;
            return validLisOrder;
        }

        /// <summary>
        /// Returns the rack order's modes for the tube's rack code only when that order is special.
        /// Otherwise, or when tube or analyzer is missing, returns empty.
        /// </summary>
        private string GetReRackOrderModes(ITube tube)
        {
            IControlDevice controlDevice = null;
            RackOrder order = null;
            try
            {
                var analyzer = tube == null ? null : tube.Analyzer;
                order = analyzer == null ? null : analyzer.QueryRackOrder(tube.Position.RackCode);
                var withOrderWithRackModes = (null != order && order.IsSpecial);

                if (!withOrderWithRackModes)
                {
                    return string.Empty;
                }

                return order.AnalyseItems;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.GetRackOrderModes:finished, tube is {0}, controlDevice is {1}, rackOrder is {2}.",
                    tube,
                    controlDevice,
                    order);
            }
        }

        /// <summary>
        /// Looks up a tube order by sample ID, rack code and tube ID on today's work day. ReOrder
        /// returns before reaching this when tube is null.
        /// </summary>
        private string GetReTubeOrderModes(ITube tube, string sampleID, out ITubeOrder tubeOrder)
        {
            tubeOrder = null;
            try
            {
                var analyzer = tube.Analyzer;
                if (analyzer == null)
                {
                    return string.Empty;
                }

                tubeOrder = analyzer.QueryTubeOrder(sampleID, tube.Position.RackCode, tube.Position.TubeID, WorkDayHelper.ComputeWorkDay());
                return tubeOrder != null ? tubeOrder.AnalyseItems : string.Empty;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.GetTubeOrderModes:finished, tube is {0}, sampleID is {1}, tubeOrder is {2}.",
                    tube,
                    sampleID,
                    tubeOrder);
            }
        }

        /// <summary>
        /// Returns the lis mode only for a sample from today's work day whose lis answer is OK and
        /// has no HasASResponse. Reading lisResponse.Value here triggers the shared query if it has
        /// not run yet, so an old sample never triggers it.
        /// </summary>
        internal string GetReLisModes(ITube tube, ILis lis, ISample sample, Lazy<Pair<AnalyzerResponse, ErrorInfo>> lisResponse)
        {
            Pair<AnalyzerResponse, ErrorInfo> responseAndError = null;
            AnalyzerResponse lisRsp = null;
            var addMode = string.Empty;
            try
            {
                var validLisOrder = this.CheckValidLisOrder(lis, sample);

                if (!validLisOrder)
                {
                    return addMode;
                }

                responseAndError = lisResponse.Value;
                lisRsp = responseAndError.First;

                if (null != lisRsp && lisRsp.IsOk && !lisRsp.HasASResponse)
                {
                    addMode = lisRsp.AnalyzeInfo.AnalyseMode;
                }

                return addMode;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "AnalyzeService.GetLisModes:finished, sample is {0}, tube is {1}, lis is {2}, queryLisRes is {3}, addMode is {4}.",
                    sample,
                    tube,
                    lis,
                    lisRsp,
                    addMode);
            }
        }

        /// <summary>
        /// outLisModes gets the raw lis modes; the return value is the same modes filtered by what
        /// the sample already analyzed. A non-Sample input is passed on as null, which
        /// GetReLisModes turns into an empty result.
        /// </summary>
        internal string GetReLisModesAfterFilter(ITube tube, ILis lis, ISample sample, Lazy<Pair<AnalyzerResponse, ErrorInfo>> lisResponse, out string outLisModes)
        {
            string gettedModes = string.Empty;

            var tmpSample = sample as Sample;
            gettedModes = this.GetReLisModes(tube, lis, tmpSample, lisResponse);
            outLisModes = gettedModes;

            return !string.IsNullOrEmpty(gettedModes) ? tmpSample.FilterAnalyzedModes(gettedModes) : string.Empty;
        }

        /// <summary>
        /// Does nothing without statusBefore, or when the tube's querying status for that serial
        /// number has not changed. Otherwise the analyzer syncs the tube's dispatching info for the
        /// sample. When test items come back, SyncTubeModeWhenRelateSample is raised with them and
        /// the analyzer's code, or with null if no ack returned.
        /// </summary>
        private void CheckAndSyncModeWhenRelateSampleToTube(ISample sample, Analyzer analyzer, Tube tube, TubeInstrumentQueryingStatus statusBefore)
        {
            TubeInstrumentQueryingStatus statusAfter = null;
            var statusChanged = false;
            AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? updateRes = null;
            TestItems testItems = null;
            EventHandler<SyncTubeModeWhenRelateSampleEventArgs> handler = null;

            try
            {
                if (statusBefore == null)
                {
                    return;
                }

                statusAfter = tube.GetInstrumentQueryingStatus(statusBefore.InstrumentSerialNo);
                statusChanged = TubeInstrumentQueryingStatus.HasChanged(statusBefore, statusAfter);
                if (!statusChanged)
                {
                    return;
                }
                
                var sampleId = sample.SampleID;
                var itemType = sample.ItemType;
                updateRes = analyzer.SyncTubeDispatchingInfo(sampleId, itemType, tube, out testItems);
                if (testItems != null)
                {
                    AutoExamChannelNativeMethods.OperateError? error = updateRes == null ?
                        null :
                        (AutoExamChannelNativeMethods.OperateError?)updateRes.Value.Error;
                    handler = this.SyncTubeModeWhenRelateSample;
                    DelegateHelper.RaiseEvent(handler, this, new SyncTubeModeWhenRelateSampleEventArgs(analyzer, sample, tube, testItems, error));
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    statusChanged,
                    "AnalyzeService.CheckAndSyncModeWhenRelateSampleToTube:finished, sample is {0}, analyzer is {1}, tube is {2}, statusBefore is {3}, currentStatus is {4}, syncRes is {5}, syncTestItems is {6}, handler is {7}.",
                    sample,
                    analyzer,
                    tube,
                    statusBefore,
                    statusAfter,
                    updateRes,
                    testItems,
                    handler);
            }
        }

        /// <summary>
        /// Stays silent when the lis call succeeded without HasASResponse. A communication error or
        /// a HasASResponse answer raises LisQueryFail. Logs when the event was due but nobody was
        /// subscribed.
        /// </summary>
        private void RaiseLisQueryFail(IAnalyzer analyzer, AnalyzerQuery query, ErrorInfo queryLisError, bool hasASResponse, IOrderUserState orderUserState)
        {
            EventHandler<LisQueryFailEventArgs> handler = null;
            var eventRaised = false;
            try
            {
                var communicationSucceed = ErrorCode.Ok == queryLisError.Code;
                var noNewOrder = !hasASResponse;
                if (communicationSucceed && noNewOrder)
                {
                    eventRaised = true;
                    return;
                }

                handler = this.LisQueryFail;
                DelegateHelper.RaiseEvent(handler, this, new LisQueryFailEventArgs(analyzer, query, hasASResponse, orderUserState));
                eventRaised = null != handler;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !eventRaised,
                    "AnalyzeSerivce.RaiseLisQueryFail:fail, analyzer is {0}, query is {1}, handler is {2}, hasASResponse is {3}.",
                    analyzer,
                    query,
                    handler,
                    hasASResponse);
            }
        }

        private void RaiseSampleTestingInfoUpdated(SampleUpdateTestingInfoEventArgs e)
        {
            EventHandler<SampleUpdateTestingInfoEventArgs> handler = null;

            try
            {
                // The handler is copied first, so it is also available to the finally block for
                // the no-subscriber log.
                handler = this.SampleTestingInfoUpdated;
                DelegateHelper.RaiseEvent(handler, this, e);
            }
            finally
            {
                var eventRaised = handler != null;
                GenericLogger<TraceLogger>.RecordInfoIf(!eventRaised,
                                                        "AnalyzeService.RaiseSampleTestingInfoUpdated:fail, e is {0}, handler is {1}.", e, handler);
            }
        }

        /// <summary>
        /// Returns the IsRelateValid flag of the shared args after the CheckRelateSampleValidation
        /// handlers ran. Logs when no handler is subscribed.
        /// </summary>
        private bool CheckValidation(ISample relateSample)
        {
            var result = false;
            EventHandler<CheckValidationEventArgs> handler = null;
            CheckValidationEventArgs e = new CheckValidationEventArgs(relateSample);

            try
            {
                handler = this.CheckRelateSampleValidation;
                DelegateHelper.RaiseEvent(handler, this, e);
                result = e.IsRelateValid;
                return result;
            }
            finally
            {
                var innerHandler = handler == null;
                GenericLogger<TraceLogger>.RecordInfoIf(
                    innerHandler,
                    "AnalyzeService.CheckValidation:fail, e is {0}, handler is {1}.",
                    e,
                    handler);
            }
        }

        /// <summary>
        /// Maps each block instruction among the recheck instructions to a mode through
        /// blockInstructionToModeMap, skipping instructions without an entry. Repeats are dropped
        /// and the modes joined into one RuleLimit policy. Returns null when no mode results.
        /// </summary>
        internal TubeBlockActionPolicy GetRuleLimitTubePolicy(List<string> recheckInstructions, Dictionary<string, string> blockInstructionToModeMap)
        {
            var modes = new List<string>();
            var blockInstructions = RecheckInstructionWords.GetInstructions(recheckInstructions, RecheckInstructionGroup.Block);
            foreach (var instruction in blockInstructions)
            {
                if (blockInstructionToModeMap.ContainsKey(instruction))
                {
                    modes.Add(blockInstructionToModeMap[instruction]);
                }
            }

            string blockModes;
            if (0 < modes.Count)
            {
                blockModes = AnalyzeModeWords.JoinMode(modes.Distinct().ToArray());
                return new TubeBlockActionPolicy(TubeBlockModeReason.RuleLimit, blockModes);
            }

            return null;
        }

        /// <summary>
        /// Records a reorder entry together with its mode source. A null history is ignored.
        /// </summary>
        internal void UpdateSampleHistory(
            ISampleHistory sampleHistory,
            ReportType srcReportType,
            string analyzeMode,
            ModeSource analyzeModeSource,
            SampleDoneAction act,
            string actor,
            DateTime time)
        {
            if (sampleHistory == null)
            {
                return;
            }

            sampleHistory.UpdateReorderHistory(new HistoryActionDetail(srcReportType, analyzeMode, analyzeModeSource), act, actor, time);
        }

        /// <summary>
        /// Records a result entry without a mode source through UpdateResult. A null history is
        /// ignored.
        /// </summary>
        private void UpdateSampleHistory(
            ISampleHistory sampleHistory,
            ReportType srcReportType,
            string analyzeMode,
            SampleDoneAction act,
            string actor,
            DateTime time)
        {
            if (sampleHistory == null)
            {
                return;
            }

            sampleHistory.UpdateResult(new HistoryActionDetail(srcReportType, analyzeMode), act, actor, time);
        }

        /// <summary>
        /// Turns recheck instructions into the re-exam TestItems; only the blood routine part of
        /// srcMode matters. Each effective rerun instruction gives a mode string: the source mode
        /// for a same-mode rerun, the modeAddDict result for an Add instruction, or the instruction
        /// itself when it is a union table key. These are folded together with modeUnionDict and
        /// mapped back through strToModeMap. Micro-check instructions add SMST and SAA ones add
        /// SAAD.
        /// </summary>
        internal TestItems GetFinialReexamAction(string srcMode, IList<string> actions)
        {
            var resultItem = new TestItems(new List<string>(), RerunDevicePolicy.Unlimit, false, false);
            if (actions == null || actions.Count <= 0)
            {
                return resultItem;
            }

            srcMode = AnalyzeModeWords.GetMode(srcMode, AnalyzeModeGroup.BloodRoutine);
            var nomralModes = new List<string>();
            if (string.IsNullOrEmpty(srcMode))
            {
                // Without a blood routine source mode no rerun can be combined, so only SAAD can
                // be added.
                if (this.HasSAARecheckInstructions(actions))
                {
                    nomralModes.Add("SAAD");
                    resultItem.RemainTestItems = nomralModes;
                }

                return resultItem;
            }

            // srcMode now holds only the blood routine mode. modeToStrMap turns "R" into the table
            // key "RET".
            var srcStrMode = this.modeToStrMap[srcMode];
            var runInstructions = RecheckInstructionWords.GetEffectiveRerunInstructions(actions);

            if (runInstructions.Count > 0)
            {
                // Dilute and multi-quantity are set when any instruction asks for them, not only
                // rerun instructions.
                resultItem.Dilute = actions.Any(a => RecheckInstructionWords.NeedDilute(a));
                resultItem.MultiQuantity = actions.Any(a => RecheckInstructionWords.NeedMultiQuantity(a));

                var combineRunString = string.Empty;
                foreach (var instruction in runInstructions)
                {
                    string toAddMode = string.Empty;
                    if (RecheckInstructionWords.IsSameModeRerun(instruction))
                    {
                        toAddMode = srcStrMode;
                    }

                    // An instruction in the Add table replaces a same-mode match, since toAddMode
                    // is assigned again.
                    if (this.modeAddDict["CDNR"].ContainsKey(instruction))
                    {
                        toAddMode = this.GetAddCompoundModeByInstruction(srcStrMode, instruction);
                    }
                    else if (this.modeUnionDict["CDNR"].ContainsKey(instruction))
                    {
                        toAddMode = instruction;
                    }

                    // Folding example: with source CR, AddD gives modeAddDict["CR"]["AddD"] =
                    // "CDR", then CN gives modeUnionDict["CDR"]["CN"] = "CDNR". Both strings must
                    // be table keys, or the indexer throws KeyNotFoundException.
                    combineRunString = string.IsNullOrEmpty(combineRunString) ? toAddMode :
                        this.modeUnionDict[combineRunString][toAddMode];
                }

                // strToModeMap turns "RET" back into "R" for the stored mode.
                nomralModes.Add(this.strToModeMap[combineRunString]);

                // complex device policy
                var inputPolicies = actions.Select(a => RecheckInstructionWords.GetDevicePolicy(a)).Where(p => p != RerunDevicePolicy.Unlimit).Distinct().ToArray();

                // Device policy is built from the distinct non-Unlimit policies requested. Having
                // both DiffrentDevice and SameDevice gives PriorDiffrentDevice. A single policy is
                // kept only when the combined mode equals the source mode; if modes were added,
                // DiffrentDevice softens to PriorSameDevice and SameDevice to PriorDiffrentDevice.
                // Example: source CR with AddD and DiffrentDevice gives CDR and PriorSameDevice.
                if (inputPolicies.Contains(RerunDevicePolicy.DiffrentDevice) && inputPolicies.Contains(RerunDevicePolicy.SameDevice))
                {
                    resultItem.DevicePolicy = RerunDevicePolicy.PriorDiffrentDevice;
                }
                else if (inputPolicies.Contains(RerunDevicePolicy.DiffrentDevice))
                {
                    if (combineRunString == srcStrMode)
                    {
                        resultItem.DevicePolicy = RerunDevicePolicy.DiffrentDevice;
                    }
                    else
                    {
                        resultItem.DevicePolicy = RerunDevicePolicy.PriorSameDevice;
                    }
                }
                else if (inputPolicies.Contains(RerunDevicePolicy.SameDevice))
                {
                    if (combineRunString == srcStrMode)
                    {
                        resultItem.DevicePolicy = RerunDevicePolicy.SameDevice;
                    }
                    else
                    {
                        resultItem.DevicePolicy = RerunDevicePolicy.PriorDiffrentDevice;
                    }
                }
                else
                {
                    resultItem.DevicePolicy = RerunDevicePolicy.Unlimit;
                }
            }

            // micro checks
            var microInstructions = RecheckInstructionWords.GetEffectiveMicroCheckInstructions(actions);
            // Any effective micro-check instruction adds SMST, whether or not there are rerun
            // instructions.
            if (microInstructions.Count > 0)
            {
                nomralModes.Add("SMST");
            }

            if (this.HasSAARecheckInstructions(actions))
            {
                nomralModes.Add("SAAD");
            }

            resultItem.RemainTestItems = nomralModes;

            return resultItem;
        }

        /// <summary>
        /// Returns the mode reached by applying addMode to srcMode. An unknown key throws
        /// ArgumentException naming the key, not KeyNotFoundException.
        /// </summary>
        private string GetAddCompoundModeByInstruction(string srcMode, string addMode)
        {
            if (!this.modeAddDict.ContainsKey(srcMode))
            {
                throw new ArgumentException(string.Format("srcMode: {0} error", srcMode));
            }

            if (!this.modeAddDict[srcMode].ContainsKey(addMode))
            {
                throw new ArgumentException(string.Format("addMode: {0} error", addMode));
            }

            return this.modeAddDict[srcMode][addMode];
        }

        /*
         * first key: source is full combination, value is a dictionary
         * second key: add mode, like R, CR, value is target, like CDNR, CDR, CR, R
         * example: AddCR to CDR -> CDR is modeAddDict["CDR"]["CR"]
         */
        private static Dictionary<string, Dictionary<string, string>> InitModeAddDict()
        {
            var dict = new Dictionary<string, Dictionary<string, string>>();
            // Each of the ten rows carries the same eight Add keys, so GetFinialReexamAction can
            // test membership on the CDNR row alone. The rows are the ten keys of strToModeMap.
            dict["CDNR"] = new Dictionary<string, string>
            {
                { "AddR", "CDNR" }, { "AddCDR", "CDNR" }, { "AddCDN", "CDNR" }, { "AddCD", "CDNR" },
                { "AddCN", "CDNR" }, { "AddD", "CDNR" }, { "AddC", "CDNR" }, { "AddR8x", "CDR8X" }
            };

            dict["CDN"] = new Dictionary<string, string>
            {
                { "AddR", "CDNR" }, { "AddCDR", "CDNR" }, { "AddCDN", "CDN" }, { "AddCD", "CDN" },
                { "AddCN", "CDN" }, { "AddD", "CDN" }, { "AddC", "CDN" }, { "AddR8x", "CDR8X" }
            };

            dict["CDR"] = new Dictionary<string, string>
            {
                { "AddR", "CDR" }, { "AddCDR", "CDR" }, { "AddCDN", "CDNR" }, { "AddCD", "CDR" },
                { "AddCN", "CDNR" }, { "AddD", "CDR" }, { "AddC", "CDR" }, { "AddR8x", "CDR8X" }
            };

            // Example: RET with AddC gives CR, and with AddR8x gives CR8X.
            dict["RET"] = new Dictionary<string, string>
            {
                { "AddR", "RET" }, { "AddCDR", "CDR" }, { "AddCDN", "CDNR" }, { "AddCD", "CDR" },
                { "AddCN", "CDNR" }, { "AddD", "CDR" }, { "AddC", "CR" }, { "AddR8x", "CR8X" }
            };

            dict["CR"] = new Dictionary<string, string>
            {
                { "AddR", "CR" }, { "AddCDR", "CDR" }, { "AddCDN", "CDNR" }, { "AddCD", "CDR" },
                { "AddCN", "CDNR" }, { "AddD", "CDR" }, { "AddC", "CR" }, { "AddR8x", "CR8X" }
            };

            dict["CN"] = new Dictionary<string, string>
            {
                { "AddR", "CDNR" }, { "AddCDR", "CDNR" }, { "AddCDN", "CDN" }, { "AddCD", "CDN" },
                { "AddCN", "CN" }, { "AddD", "CDN" }, { "AddC", "CN" }, { "AddR8x", "CR8X" }
            };

            dict["CD"] = new Dictionary<string, string>
            {
                { "AddR", "CDR" }, { "AddCDR", "CDR" }, { "AddCDN", "CDN" }, { "AddCD", "CD" },
                { "AddCN", "CDN" }, { "AddD", "CD" }, { "AddC", "CD" }, { "AddR8x", "CDR8X" }
            };

            dict["C"] = new Dictionary<string, string>
            {
                { "AddR", "CR" }, { "AddCDR", "CDR" }, { "AddCDN", "CDN" }, { "AddCD", "CD" },
                { "AddCN", "CN" }, { "AddD", "CD" }, { "AddC", "C" }, { "AddR8x", "CR8X" }
            };

            // From a row ending in 8X every addition stays within CR8X or CDR8X.
            dict["CR8X"] = new Dictionary<string, string>
            {
                { "AddR", "CR8X" }, { "AddCDR", "CDR8X" }, { "AddCDN", "CDR8X" }, { "AddCD", "CDR8X" },
                { "AddCN", "CR8X" }, { "AddD", "CDR8X" }, { "AddC", "CR8X" }, { "AddR8x", "CR8X" }
            };

            dict["CDR8X"] = new Dictionary<string, string>
            {
                { "AddR", "CDR8X" }, { "AddCDR", "CDR8X" }, { "AddCDN", "CDR8X" }, { "AddCD", "CDR8X" },
                { "AddCN", "CDR8X" }, { "AddD", "CDR8X" }, { "AddC", "CDR8X" }, { "AddR8x", "CDR8X" }
            };

            return dict;
        }

        /*
         * first key: origin mode, like CDNR, RET, CR, CN, CD, C, C is Count
         * second key: mode to add, like CDNR, RET, CR, C, C is Count
         * value: add mode1 to mode2 to compute final mode
         * example: CDNR add RET: mode1 is CDNR, mode2 is RET.
         */
        private static Dictionary<string, Dictionary<string, string>> InitModeUnionDict()
        {
            var dict = new Dictionary<string, Dictionary<string, string>>();
            // Each row has the same ten keys as strToModeMap, so any two table modes combine. The
            // table is symmetric: row A at key B equals row B at key A, and each mode combined
            // with itself gives itself.
            dict["CDNR"] = new Dictionary<string, string>
            {
                { "CDNR", "CDNR" }, { "CDN", "CDNR" }, { "CDR", "CDNR" }, { "RET", "CDNR" }, { "CR", "CDNR" },
                { "CN", "CDNR" }, { "CD", "CDNR" }, { "C", "CDNR" }, { "CR8X", "CDR8X" }, { "CDR8X", "CDR8X" }
            };

            dict["CDN"] = new Dictionary<string, string>
            {
                { "CDNR", "CDNR" }, { "CDN", "CDN" }, { "CDR", "CDNR" }, { "RET", "CDNR" }, { "CR", "CDNR" },
                { "CN", "CDN" }, { "CD", "CDN" }, { "C", "CDN" }, { "CR8X", "CDR8X" }, { "CDR8X", "CDR8X" }
            };

            dict["CDR"] = new Dictionary<string, string>
            {
                { "CDNR", "CDNR" }, { "CDN", "CDNR" }, { "CDR", "CDR" }, { "RET", "CDR" }, { "CR", "CDR" },
                { "CN", "CDNR" }, { "CD", "CDR" }, { "C", "CDR" }, { "CR8X", "CDR8X" }, { "CDR8X", "CDR8X" }
            };

            // Example: RET with C gives CR, and RET with CN gives CDNR.
            dict["RET"] = new Dictionary<string, string>
            {
                { "CDNR", "CDNR" }, { "CDN", "CDNR" }, { "CDR", "CDR" }, { "RET", "RET" }, { "CR", "CR" },
                { "CN", "CDNR" }, { "CD", "CDR" }, { "C", "CR" }, { "CR8X", "CR8X" }, { "CDR8X", "CDR8X" }
            };

            dict["CR"] = new Dictionary<string, string>
            {
                { "CDNR", "CDNR" }, { "CDN", "CDNR" }, { "CDR", "CDR" }, { "RET", "CR" }, { "CR", "CR" },
                { "CN", "CDNR" }, { "CD", "CDR" }, { "C", "CR" }, { "CR8X", "CR8X" }, { "CDR8X", "CDR8X" }
            };

            dict["CN"] = new Dictionary<string, string>
            {
                { "CDNR", "CDNR" }, { "CDN", "CDN" }, { "CDR", "CDNR" }, { "RET", "CDNR" }, { "CR", "CDNR" },
                { "CN", "CN" }, { "CD", "CDN" }, { "C", "CN" }, { "CR8X", "CR8X" }, { "CDR8X", "CDR8X" }
            };

            dict["CD"] = new Dictionary<string, string>
            {
                { "CDNR", "CDNR" }, { "CDN", "CDN" }, { "CDR", "CDR" }, { "RET", "CDR" }, { "CR", "CDR" },
                { "CN", "CDN" }, { "CD", "CD" }, { "C", "CD" }, { "CR8X", "CDR8X" }, { "CDR8X", "CDR8X" }
            };

            dict["C"] = new Dictionary<string, string>
            {
                { "CDNR", "CDNR" }, { "CDN", "CDN" }, { "CDR", "CDR" }, { "RET", "CR" }, { "CR", "CR" },
                { "CN", "CN" }, { "CD", "CD" }, { "C", "C" }, { "CR8X", "CR8X" }, { "CDR8X", "CDR8X" }
            };

            dict["CR8X"] = new Dictionary<string, string>
            {
                { "CDNR", "CDR8X" }, { "CDN", "CDR8X" }, { "CDR", "CDR8X" }, { "RET", "CR8X" }, { "CR", "CR8X" },
                { "CN", "CR8X" }, { "CD", "CDR8X" }, { "C", "CR8X" }, { "CR8X", "CR8X" }, { "CDR8X", "CDR8X" }
            };

            dict["CDR8X"] = new Dictionary<string, string>
            {
                { "CDNR", "CDR8X" }, { "CDN", "CDR8X" }, { "CDR", "CDR8X" }, { "RET", "CDR8X" }, { "CR", "CDR8X" },
                { "CN", "CDR8X" }, { "CD", "CDR8X" }, { "C", "CDR8X" }, { "CR8X", "CDR8X" }, { "CDR8X", "CDR8X" }
            };

            return dict;
        }

        private static Dictionary<string, string> InitStrToModeMap()
        {
            // The identity for every key except "RET", which is stored as "R".
            var strToModeMap = new Dictionary<string, string>();
            strToModeMap["CDNR"] = "CDNR";
            strToModeMap["CDN"] = "CDN";
            strToModeMap["CDR"] = "CDR";
            strToModeMap["RET"] = "R";
            strToModeMap["CR"] = "CR";
            strToModeMap["CN"] = "CN";
            strToModeMap["CD"] = "CD";
            strToModeMap["C"] = "C";
            strToModeMap["CR8X"] = "CR8X";
            strToModeMap["CDR8X"] = "CDR8X";
            return strToModeMap;
        }

        private static Dictionary<string, string> InitModeToStrMap()
        {
            // The exact inverse of InitStrToModeMap, so the two maps round-trip every mode.
            var modeToStrMap = new Dictionary<string, string>();
            modeToStrMap["CDNR"] = "CDNR";
            modeToStrMap["CDN"] = "CDN";
            modeToStrMap["CDR"] = "CDR";
            modeToStrMap["R"] = "RET";
            modeToStrMap["CR"] = "CR";
            modeToStrMap["CN"] = "CN";
            modeToStrMap["CD"] = "CD";
            modeToStrMap["C"] = "C";
            modeToStrMap["CR8X"] = "CR8X";
            modeToStrMap["CDR8X"] = "CDR8X";
            return modeToStrMap;
        }

        /// <summary>
        /// Returns false for null instructions, or when no effective SAA re-exam instruction is
        /// found among them.
        /// </summary>
        private bool HasSAARecheckInstructions(IList<string> instructions)
        {
            if (instructions == null)
            {
                return false;
            }

            var saaInstructions = RecheckInstructionWords.GetEffectiveSAAReexamInstructions(instructions);
            return saaInstructions != null && saaInstructions.Count > 0;
        }

        #endregion
    }
}
