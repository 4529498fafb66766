namespace Quavito.Hematology.CoreDomains {
    using System;
    using System.Linq;
    using System.Data;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;
    using Quavito.Hematology.CommonTypes;

    /// <summary>
    /// Represents the business entity "SAMPLE".
    /// </summary>
    internal partial class Sample : ARWithSnapShot<string, DataSetSnapshot>, ISample, IEntityObjectRoot<string>, IRuleProcessAdapter, IRuleProcessDataAccessor, IAnalyzeSample, ITubeBasicAccess {
        /// <summary>
        /// Gets the current Tests of the sample.
        /// </summary>
        public List<ITest> CurrentTests {
            get {
                lock (this) {
                    if (null == tests) {
                        return null;
                    }
                    List<ITest> list = new List<ITest>();
                    // A new list is returned so callers can iterate it outside the lock. The
                    // result is null only while the test collection itself is null.
                    list.AddRange(tests.Where(t => ResultType.Matched == t.State));
                    return list;
                }
            }
        }

        /// <summary>
        /// Gets the sample third party scanning test.
        /// </summary>
        public IThirdPartyScanningTest ThirdPartyScanningTest {
            get {
                lock (this) {
                    return GetCurrentTest(TestType.ThirdPartyScanning) as IThirdPartyScanningTest;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the sample is background test.
        /// </summary>
        public bool IsBackground {
            get {
                lock (this) {
                    return SampleDataHelper.IsBackground(sampleInfo.SampleID);
                }
            }
        }

        /// <summary>
        /// Gets the max analyse time of the sample.
        /// </summary>
        public DateTime? SampleAnalyzeTime {
            get {
                lock (this) {
                    List<ITest> tests = CurrentTests;
                    if (null == tests || tests.Count <= 0)
                    {
                        return null;
                    }
                    // Tests without analyse info are skipped. The result is null when no remaining
                    // test has an analyse time.
                    return tests.Select(t => t.AnalyseInfo).Where(i => i != null).Max(i=>i.AnalyseTime);
                }
            }
        }

        /// <summary>
        /// Gets the version of the sample.
        /// </summary>
        public string Version {
            get {
                lock (this) {
                    return version;
                }
            }
        }

        public List<UserInfo> Readers 
        { 
            get {
                lock (this)
                {
                    // A copy is returned so the caller cannot change the internal reader list.
                    return readers.Select(m => m).ToList();
                }
            } 
        }

        public UserInfo Editer {
            get { 
                lock (this)
                {
                    return editer;
                }
            }
        }

        public DateTime TATStartTime {
            get {
                lock (this)
                {
                    return tATStartTime;
                }
            }
            set {
                tATStartTime = value;
            }
        }

        /// <summary>
        /// The value indicates whether the sample is the danger state or not.
        /// </summary>
        public bool IsDanger {
            get { 
                lock (this)
                {
                    return isDanger;
                }
            }
            set { isDanger = value; }
        }

        /// <summary>
        /// The value indicates whether the sample is the unhandle danger state or not.
        /// </summary>
        public bool IsUnhandleDanger {
            get { 
                lock (this)
                {
                  // A danger flag counts as unhandled until the sample has been audited or
                  // reported.
                  return isDanger && !HasAuditedOrReported();
                }
            }
        }

        public bool IsUnhandleSTAT {
            get { 
                lock (this)
                {
                    return sampleInfo.EmergencyState == "STAT" && !HasAuditedOrReported();
                }
            }
        }

        public bool IsUnhandleASAP {
            get {
                lock (this)
                {
                    return sampleInfo.EmergencyState == "ASAP" && !HasAuditedOrReported();
                }
            }
        }

        public Dictionary<ReportType, TATState> GetUnhandleTAT()
        {
            lock (this)
            {
                List<IReport> reports = EffectiveReports;
                if (null == reports)
                {
                    return new Dictionary<ReportType, TATState>();
                }
                // Only reports not yet audited or reported are included. Duplicate report types
                // make ToDictionary throw.
                return reports.Where(r => SampleState.ManualAudited != r.State && SampleState.Reported != r.State)
                    .ToDictionary(r => r.Type, r => r.TATState);
            }
        }

        public TATState? TatStateWarningOrFail {
            get {
                lock (this) {
                    // The result stays null when there are no reports. Otherwise it holds the most
                    // critical TAT state across all reports.
                    TATState? state = null;
                    foreach (Report r in reports) {
                        state = TatStateMachine.MoreCritical(state, r.TATState);
                    }
                    return state;
                }
            }
        }

        /// <summary>
        /// The value indicates whether the sample is the measure error state or not.
        /// True means measure error occurred.
        /// </summary>
        public bool MeasureError {
            get {
                lock (this) {
                    return measureError;
                }
            }
            set {
                lock (this) {
                    measureError = value;
                }
            }
        }

        /// <summary>
        /// The value indicates whether the sample is the resolved state or not.
        /// True means Warning or Error be checked.
        /// </summary>
        public ResolvedState ResolvedState {
            get {
                lock (this)
                {
                    return resolvedState;
                }
            }
            set {
                lock (this) {
                    resolvedState = value;
                }
            }
        }

        /// <summary>
        /// The value indicates whether the micro-RBC is cheacked or not.
        /// If value is true, when sample is warning, measureError will make
        /// its state to Error instead of Warning.
        /// </summary>
        public bool IsMicroChecked {
            get {
                lock (this) {
                    return isMicroChecked;
                }
            }
            set {
                lock (this) {
                    isMicroChecked = value;
                }
            }
        }

        /// <summary>
        /// The value indicates whether sampler reexam times show like "P".
        /// </summary>
        public bool IsManualReexamSuggested {
            get {
                // No lock is taken here. The result is true when no analyse info carries a rack
                // identifier, and also when there is no analyse info at all, because Any is false
                // on an empty sequence.
                bool ret=  GetAllAnalyzeInfo().Any(a => !string.IsNullOrEmpty(a.RackIdentifier));

                return !ret;
            }
        }


        /// <summary>
        /// The Hgb of the sample is low, needs to show the sample reexam lable.
        /// </summary>
        public SuggestedReexamInfo SuggestedReexamInfo {
            get {
                lock (this) {
                    // Both accessors clone, so neither the caller's object nor the returned one
                    // shares state with the sample. The setter needs a non-null value.
                    return (SuggestedReexamInfo)suggestedReexamInfo.Clone();
                }
            }
            set {
                lock (this) {
                    suggestedReexamInfo = (SuggestedReexamInfo)value.Clone();
                }
            }
        }

        /// <summary>
        /// Gets or sets the query state of the sample.
        /// </summary>
        public SampleQueryState QueryState {
            get {
                lock (this) {
                    return queryState;
                }
            }
            set {
                lock (this) {
                    queryState = value;
                }
            }
        }

        public bool AlreadyTakenOnMachine {
            get {
                lock (this) {
                    // LastError is set to InvalidOperation before anything else, so it keeps that
                    // value if any later step throws. Every normal return overwrites it.
                    ErrorService.Instance.LastError = ErrorInfo.InvalidOperation;

                    // ToDictionary throws if two reports share a report type. The snapshot values
                    // below exist to fill the error details on the false path.
                    Dictionary<ReportType, SampleState> reportStates = reports.ToDictionary(r => r.Type, r => r.State);
                    SampleQueryState querystate = queryState;
                    string remaintestitem = remainTestItems;
                    int testsCount = tests.Count;

                    // Any report that has left Unchanneled is enough to count as taken, whatever
                    // the remaining items or tests are.
                    if (reportStates.Values.Any(s => SampleState.Initial != s)) {
                        ErrorService.Instance.LastError = ErrorInfo.Ok;
                        return true;
                    }
                    // False only when no report has been channeled, no items remain and no tests
                    // exist. This is the exact case where UnexpectedDispatch returns true.
                    if (string.IsNullOrEmpty(remaintestitem) && testsCount <= 0) {
                        ErrorService.Instance.LastError = new ErrorInfo(
                            ErrorCode.NotTakenOnMachine,
                            new NotTakenOnMachineErrorDetails(reportStates, querystate, remaintestitem, testsCount));

                        return false;
                    }
                    ErrorService.Instance.LastError = ErrorInfo.Ok;
                    return true;
                }
            }
        }

        /// <summary>
        /// The value indicates whether the sample is unexpected dispatch state or not.
        /// True means unexpected dispatch occurred.
        /// </summary>
        public bool UnexpectedDispatch {
            get {
                const SampleState TestDispatchedStateAllowedToDispatch = SampleState.Initial;
                lock (this) {
                    // Check dispatch item(s) here.
                    bool dispatch = reports.All(r => TestDispatchedStateAllowedToDispatch == r.State);
                    // All is true on an empty report list, so a sample with no reports, no
                    // remaining items and no tests also counts as an unexpected dispatch.
                    return dispatch && String.IsNullOrEmpty(remainTestItems) && !(tests.Count > 0);
                }
            }
        }

        // HGB-DIL of the sample has reach max reexam time
        private bool IsRBTestsFilled {
            get {
                lock (this) {
                    // Once the RB test count reaches the maximum reexam time, no further reexam of
                    // this kind is expected.
                    return RBTestCount >= maxReexamTime;
                }
            }
        }

        /// <summary>
        /// Gets or sets the lis test info of the sample.
        /// </summary>
        public ILisTest LisTest {
            get { 
                lock (this)
                {
                    return lisTest;
                }
            }
            set { 
                lock (this)
                {
                    // The value must be a LisTest or null. Any other ILisTest implementation
                    // throws InvalidCastException.
                    lisTest = (LisTest)value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the alert flags of the sample.
        /// </summary>
        public AbnormalAlertType SampleAlertFlags {
            get { 
                lock (this)
                {
                    return sampleAlertFlags;
                }
            }
            set { 
                lock (this)
                {
                    sampleAlertFlags = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the print state of the sample.
        /// </summary>
        public SamplePrintState SamplePrintState {
            get { 
                lock (this)
                {
                    return printState;
                }
            }
            set { 
                lock (this)
                {
                    printState = value;
                }
            }
        }

        /// <summary>
        /// The crp corret info.
        /// </summary>
        public CrpCorrectInfo CrpCorrectInfo {
            get {
                lock (this) {
                    return (CrpCorrectInfo)crpCorrectInfo.Clone();
                }
            }
            set {
                lock (this) {
                    crpCorrectInfo = (CrpCorrectInfo)value.Clone();
                }
            }
        }

        /// <summary>
        /// The original analyse mode info.
        /// </summary>
        public OriginalAnalyseModeInfo OriginModeInfo {
            get {
                lock (this) {
                    return (OriginalAnalyseModeInfo)originModeInfo.Clone();
                }
            }
            set {
                lock (this) {
                    originModeInfo = (OriginalAnalyseModeInfo)value.Clone();
                }
            }
        }

        /// <summary>
        /// filter analyzed mode part-in srcMode, return actual mode  
        /// </summary>
        /// <param name="srcMode"></param>
        /// <returns></returns>
        internal string FilterAnalyzedModes(string srcMode)
        {
            string addMode = string.Empty;
            try
            {
                lock (this)
                {
                    IList<AnalyseInfoBase> analyseInfoList = GetAllAnalyzeInfo();
                    List<string> analyzedModedList = new List<string>();
                    if (null != analyseInfoList && analyseInfoList.Count > 0)
                    {
                        foreach (var item in analyseInfoList)
                        {
                            // Only analyse info with both an analyse time and a mode counts as
                            // analyzed. Info that has a mode but no time is ignored.
                            if (item.AnalyseTime.HasValue && !string.IsNullOrEmpty(item.AnalyseMode))
                                analyzedModedList.Add(item.AnalyseMode);
                        }
                    }
                    addMode = srcMode;

                    string[] modes = AnalyzeModeWords.SplitMode(srcMode);

                    if (modes != null && modes.Length > 0)
                    {
                        foreach (string mode in modes)
                        {
                            // Each requested mode covered by an already analyzed mode is
                            // subtracted. For example, if srcMode splits into two modes and one is
                            // a sub mode of an analyzed mode, only the other one is returned.
                            if (analyzedModedList.Exists(m => AnalyzeModeWords.IsSubMode(mode, m,true)))
                            {
                                addMode = AnalyzeModeWords.Substract(addMode, mode);
                            }
                        }
                    }
                    else
                    {
                        // When srcMode cannot be split into any mode, the result is empty rather
                        // than srcMode.
                        addMode = string.Empty;
                    }

                    return addMode;
                }
            }
            finally
            {
                // This runs on every exit, including exceptions. In that case it logs addMode as
                // it stood when the failure happened.
                GenericLogger<TraceLogger>.RecordInfo(
                "Sample.FilterAnalyzedModes:finished, sample is {0}, srcMode is {1}, addMode is {2}.", this,
                srcMode, addMode);
            }
        }

        /// <summary>
        /// Get current tests' All parameters in printable reports
        /// </summary>
        /// <param name="reportTypes"></param>
        public Parameters GetCurrentParameters(List<ReportType> reportTypes, Dictionary<string, string> paramUnits)
        {
            lock (this)
            {
                // Missing unit or report-type lists give an empty result instead of an exception.
                if (null == paramUnits || null == reportTypes)
                {
                    return new Parameters();
                }
                Parameters parameters = new Parameters();

                IEnumerable<IReport> iereports = EffectiveReports.Where(r => reportTypes.Contains(r.Type));
                IEnumerable<ITest> ietests = iereports.SelectMany(r => r.CurrentTests);
                foreach (ITest test in ietests)
                {
                    // Each test's parameters are converted to the requested units before merging,
                    // so the combined list uses one unit per parameter.
                    Parameters convertedParams = UnitConvertor.UpdateParamsToSpecificUnit(test.Parameters, paramUnits);
                    parameters.AddRange(convertedParams);
                }
                return parameters;
            }
        }

        /// <summary>
        /// Get current tests' abnormal alarm in printable reports
        /// </summary>
        /// <param name="reportTypes"></param>
        public AbnormalAlarm GetCurrentAbnormalAlarm(List<ReportType> reportTypes)
        {
            lock (this)
            {
                // Unlike GetCurrentParameters, reportTypes must not be null here.
                IEnumerable<ITest> test = EffectiveReports.Where(r => reportTypes.Contains(r.Type)).SelectMany(r => r.CurrentTests);
                IEnumerable<ITest> currenttests = test.Where(t => TestTypeHelper.ConcernAbnormalAlarm(t.Type));
                List<AbnormalAlarm> abnormalAlarmList = currenttests.Select(
                        t => null == t || null == t.FlagAlarms ? new AbnormalAlarm() : t.FlagAlarms)
                    .ToList();
                return AbnormalAlarm.Join(abnormalAlarmList);
            }
        }

        /// <summary>
        /// Gets the report which has the report type.
        /// </summary>
        /// <param name="reportType">The specified type of the report.</param>
        public IReport GetReport(ReportType reportType) {
            return GetReportInternal(reportType);
        }

        /// <summary>
        /// Check the sample whether it is identified by specified sample ID and item type.
        /// </summary>
        /// <param name="specifiedSampleId">The specified sample ID. Can NOT be null.</param>
        /// <param name="specifiedItemType">The specified item type.</param>
        /// <returns>True if the entity is identified by the specified data.</returns>
        public bool IsIdentified(string specifiedSampleId, ItemType specifiedItemType) {
            // An empty ID is rejected as well as null, and both raise ArgumentNullException.
            if (string.IsNullOrEmpty(specifiedSampleId)) {
                throw new ArgumentNullException("specifiedSampleId");
            }

            return SampleID == specifiedSampleId && specifiedItemType == ItemType;
        }

        /// <summary>
        /// Get the string representation of the object.
        /// </summary>
        /// <returns>Returns the string representation of the object.</returns>
        public override string ToString() {
            // Current culture is used, so the text is meant for display and logging, not parsing.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Sample(Identifier={0},SampleID={1})", Identifier, SampleID);
        }

        public List<IReport> DeterminePrintReportAfterChangingTestItems(AnalyzeModeGroup[] oldanalyzegroup) {
            List<IReport> result = new List<IReport>();

            lock (this) {
                // The groups derived from the current remaining items are compared with the
                // caller's groups taken before the change. Only reports whose print decision
                // changes are returned.
                AnalyzeModeGroup[] newanalyzegroup = AnalyzeModeWords.GetGroups(RemainTestItemsInfo.RemainTestItemsString);

                foreach (Report r in reports) {
                    if (r.IsChangingToPrint(oldanalyzegroup, newanalyzegroup, tests)) {
                        result.Add(r);
                    }
                }
                return result;
            }
        }

        public TimeRangeType CheckSampleTimeRange(TimeRangeCross timeRangeCross) {
            lock (this)
            {
                // Step 1: Check whether sample create time is in normal time range if yes then return Normal.
                if (TimeRangeCross.IsInTimeRange(sampleInfo.CreateTime, timeRangeCross.NormalTimeRange))
                {
                    return TimeRangeType.InTimeRange;
                }
                // Outside the normal range, a create time inside the cross range is classified by
                // whether tests exist and when the latest one was analysed.
                if (TimeRangeCross.IsInTimeRange(sampleInfo.CreateTime, timeRangeCross.CrossTimeRange))
                {
                    if (null == Tests || Tests.Count == 0)
                    {
                        return TimeRangeType.OutTimeRange;
                    }
                    // The latest analyse time decides the result. Max skips null times and returns
                    // null only when every test lacks one.
                    DateTime? analyseTime = Tests.Select(t => t.AnalyseInfo).Where(i => i != null).Max(i => i.AnalyseTime);
                    if (null == analyseTime)
                    {
                        return TimeRangeType.InCrossTimeRange;
                    }
                    // If the latest analysis falls inside the normal range, the sample counts as
                    // having a test. Otherwise it is treated as having none.
                    return TimeRangeCross.IsInTimeRange((DateTime)analyseTime, timeRangeCross.NormalTimeRange)
                        ? TimeRangeType.InCrossTimeRange
                        : TimeRangeType.OutTimeRange;
                }
                // A create time in neither range is classified the same as a crossing sample
                // without tests.
                return TimeRangeType.OutTimeRange;
            }
        }
    }
}
