/*
 * Holds the state and public properties of a sample: its change events, its info and parameter
 * objects, its report and test lists, and its residual-blood (rerun) settings. Most accessors lock
 * on the instance itself, and SyncObj hands out that same object so callers can share the lock.
 * Info objects and parameter sets are cloned on both get and set, so no caller ever holds the
 * stored instance. Report and test lists are copied only shallowly. Derived values such as
 * CurrentParameters, CurrentAlarm, EffectiveReports and ForceManualCheck are recomputed on each
 * read from the current tests, reports and remainTestItems, through helpers such as GetCurrentTest
 * and IsReportEffective.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    internal partial class Sample : ARWithSnapShot<string, DataSetSnapshot>, ISample, IEntityObjectRoot<string>, IRuleProcessAdapter,
                             IRuleProcessDataAccessor, IAnalyzeSample, ITubeBasicAccess
    {
        #region Events

        /// <summary>
        /// Backing delegates for the three events below. The custom add and remove accessors
        /// combine them under the instance lock rather than the compiler's default field-event
        /// synchronisation.
        /// </summary>
        EventHandler sampleReaderUpdated;
        EventHandler sampleEditerUpdated;
        EventHandler remainTestItemsChanged;

        public event EventHandler SampleReaderUpdated
        {
            // Locks on this, the same object the property accessors use and SyncObj returns, so
            // subscribing is serialised with those reads and writes.
            add { lock (this) { sampleReaderUpdated += value; } }
            remove { lock (this) { sampleReaderUpdated -= value; } }
        }

        /// <summary>
        /// 样本编辑信息更新时发生
        /// </summary>
        public event EventHandler SampleEditerUpdated
        {
            add { lock (this) { sampleEditerUpdated += value; } }
            remove { lock (this) { sampleEditerUpdated -= value; } }
        }

        /// <summary>
        /// 残血信息更新时发生
        /// </summary>
        public event EventHandler RemainTestItemsChanged
        {
            add { lock (this) { remainTestItemsChanged += value; } }
            remove { lock (this) { remainTestItemsChanged -= value; } }
        }

        #endregion
        #region Sample Variants

        /// <summary>
        /// Stores the residual test items as one mode string, where empty means there are none.
        /// RemainTestItemsInfo splits it with AnalyzeModeWords.SplitMode, and EffectiveReports
        /// groups it with AnalyzeModeWords.GetGroups.
        /// </summary>
        private string remainTestItems = String.Empty;

        /// <summary>
        /// 残血配置的策略设备类型。
        ///     null： 缺省策略，与仪器类型相关。
        /// </summary>
        private RerunDevicePolicy devicePolicyRB = RerunDevicePolicy.Invalid;

        private List<string> reexamInstructions = new List<string>();
        private SampleInfo sampleInfo = new SampleInfo();
        private PatientInfo patientInfo = new PatientInfo();
        private ResearchInfo researchInfo = new ResearchInfo();
        private CriticalCommet criticalComment = new CriticalCommet();
        private Parameters customParameters = new Parameters();
        private List<CustomParamObject> customParamResult = new List<CustomParamObject>();
        private Parameters microCheckResult = new Parameters();
        private Parameters morphologyCheckResult = new Parameters();
        private List<string> specialistPrompt = new List<string>();
        private List<Report> reports = new List<Report>();
        private List<Test> tests = new List<Test>();
        /// <summary>
        /// Each instance starts with a freshly generated GUID string as its version.
        /// </summary>
        private string version = GuidCreator.NewGuid().ToString();
        private List<UserInfo> readers = new List<UserInfo>();
        /// <summary>
        /// The turnaround start time is taken from DateTimeHelper.Now when the sample object is
        /// constructed.
        /// </summary>
        private DateTime tATStartTime = DateTimeHelper.Now;
        private SuggestedReexamInfo suggestedReexamInfo = new SuggestedReexamInfo();
        private CrpCorrectInfo crpCorrectInfo = new CrpCorrectInfo(string.Empty, string.Empty);

        
        private OriginalAnalyseModeInfo originModeInfo = new OriginalAnalyseModeInfo();
        #endregion

        #region Public Properties

        /// <summary>
        /// Unlike Reports, this getter returns the live list, not a copy. The setter stores the
        /// given list reference as it is, so later changes to that list affect the sample.
        /// </summary>
        internal List<Report> ReportsInternal
        {
            get { lock (this) { return reports; } }
            set { lock (this) { reports = value; } }
        }

        /// <summary>
        /// 获得报告对应的复查提示。
        /// </summary>
        /// <param name="reportType"></param>
        /// <returns></returns>
        public string GetRemark(ReportType reportType)
        {
            // Reads without taking the lock. When no report of the given type exists, it returns
            // an empty string rather than null.
            Report report = GetReportInternal(reportType);
            return null != report ? report.Remark : String.Empty;
        }

        /// <summary>
        /// 对指定报告而言，是否支持样本重检
        /// </summary>
        /// <param name="reportType"></param>
        /// <returns></returns>
        public bool SupportsRecheck(ReportType reportType)
        {
            lock (this)
            {
                // Returns true only when the report exists, its CurrentTests list is non-null, and
                // at least one of those tests supports recheck for this report type. A missing
                // report gives false.
                Report report = GetReportInternal(reportType);
                var tests = report == null ? null : report.CurrentTests;
                return tests != null && tests.Exists(t => t.SupportsRecheck(reportType));
            }
        }

        /// <summary>
        /// 对指定报告而言，是否强制镜检。
        /// </summary>
        /// <param name="reportType"></param>
        /// <returns></returns>
        public bool ForceMicroCheck(ReportType reportType)
        {
            lock (this)
            {
                // Same lookup as SupportsRecheck, but asks each current test whether micro-check
                // is forced. A missing report or a null test list gives false.
                Report report = GetReportInternal(reportType);
                var tests = report == null ? null : report.CurrentTests;
                return tests != null && tests.Exists(t => t.ForceMicroCheck(reportType));
            }
        }

        /// <summary>
        /// 当前测试项目必须人工审核
        /// </summary>
		public bool ForceManualCheck
        {
            get
            {
                lock (this)
                {
                    // Manual audit is required when queryState disallows auto audit, or when there
                    // is more than one blood routine test. For example, two BloodRoutine tests
                    // make RBTestCount 2, which forces a manual check even if auto audit is
                    // allowed.
                    return !queryState.AllowAutoAudit() || RBTestCount > 1;
                }
            }
        }

        /// <summary>
        /// Recomputed on every read through GetLatestAutoTubePosition, not cached.
        /// </summary>
        public TubePosition TubePosition { get { return GetLatestAutoTubePosition(); } }
        /// <summary>
        /// Returns the instance itself, so external code that locks on SyncObj is serialised with
        /// the lock(this) blocks here.
        /// </summary>
        public object SyncObj { get { return this; } }
        public string SampleIdentifier { get { return Identifier; } }
        public string SampleID { get { lock (this) { return sampleInfo.SampleID; } } }
        public DateTime CreateTime { get { lock (this) { return sampleInfo.CreateTime; } } }
        public ItemType ItemType { get { lock (this) { return sampleInfo.ItemType; } } }
        public bool IsInvalid
        {
            // Read and written without the instance lock.
            get { return isInvalid; }
            set { isInvalid = value; }
        }
        public bool IsDirectTransmitQC
        {
            get { lock (this) { return isDirectTransmitQC;} }
            set { lock (this) { isDirectTransmitQC = value;} }
        }
        public bool HasBloodRoutine
        {
            get
            {
                // Scans every analyse info. It returns true at the first one whose mode belongs to
                // the BloodRoutine group, and false when the list is null or holds no such mode.
                var infos = GetAllAnalyzeInfo();
                if (null != infos)
                {
                    foreach (var info in infos)
                    {
                        if (AnalyzeModeWords.HasMode(info.AnalyseMode, AnalyzeModeGroup.BloodRoutine))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }
        public TestItems RemainTestItemsInfo
        {
            get
            {
                lock (this)
                {
                    // Builds a fresh snapshot on each call. An empty or null remainTestItems
                    // yields an empty list, otherwise the split modes, together with the three RB
                    // rerun flags.
                    return new TestItems
                    {
                        RemainTestItems = string.IsNullOrEmpty(remainTestItems) ? new List<string>()
                                  : new List<string>(AnalyzeModeWords.SplitMode(remainTestItems)),
                        DevicePolicy = devicePolicyRB,
                        Dilute = diluteRB,
                        MultiQuantity = multiQuantityRB
                    };
                }
            }
        }
        /// <summary>
        /// These accessors store and return the values directly, without cloning or locking.
        /// </summary>
        public String RemainTestItems { get { return remainTestItems; } set { remainTestItems = value; } }
        public RerunDevicePolicy DevicePolicyRB { get { return devicePolicyRB; } set { devicePolicyRB = value; } }
        public bool DiluteRB { get { return diluteRB; } set { diluteRB = value; } }
        public bool MultiQuantityRB { get { return multiQuantityRB; } set { multiQuantityRB = value; } }
        public SampleOperateState OperateState { get { return operateState; } set { operateState = value; } }
        public SampleInfo SampleInfo
        {
            get { lock (this) { return (SampleInfo) sampleInfo.Clone(); } }
            set { lock (this) {
                // A null value is rejected. Storing a clone means later edits to the caller's
                // object do not reach the sample, and the getter's clone protects the stored copy
                // the same way.
                if (null == value) { throw new ArgumentNullException("value"); }
                sampleInfo = (SampleInfo) value.Clone();
            } }
        }
        public PatientInfo PatientInfo
        {
            get { lock (this) { return (PatientInfo) patientInfo.Clone(); } }
            set
            {
                lock (this)
                {
                    if (null == value) { throw new ArgumentNullException("value"); }
                    patientInfo = (PatientInfo)value.Clone();
                }
            }
        }
        public SampleMode SampleMode
        {
            get
            {
                lock (this)
                {
                    ITest test = null;
                    test = GetCurrentTest(TestType.BloodRoutine);
                    // With no current blood routine test, the mode falls back to SampleMode.Auto.
                    return null == test ? SampleMode.Auto : test.AnalyseInfo.SampleMode;
                }
            }
        }
        public BloodMode BloodMode
        {
            get
            {
                lock (this)
                {
                    ITest test = null;
                    test = GetCurrentTest(TestType.BloodRoutine);
                    // With no current blood routine test, the blood mode defaults to WholeBlood.
                    return null == test ? BloodMode.WholeBlood : test.AnalyseInfo.BloodMode;
                }
            }
        }
        public ResearchInfo ResearchInfo
        {
            get { lock (this) { return (ResearchInfo) researchInfo.Clone(); } }
            set { lock (this) {
                if (null == value) { throw new ArgumentNullException("value"); }
                researchInfo = (ResearchInfo) value.Clone();
            } }
        }
        public CriticalCommet CriticalComment
        {
            get { lock (this) { return (CriticalCommet)criticalComment.Clone(); } }
            set
            {
                lock (this)
                {
                    if (null == value) { throw new ArgumentNullException("value"); }
                    criticalComment = (CriticalCommet)value.Clone();
                }
            }
        }
        public Parameters CustomParameters { get { lock (this) { return (Parameters) customParameters.Clone(); } } set { lock (this) {
            if (null == value) { throw new ArgumentNullException("value"); }
            customParameters = (Parameters) value.Clone();
        } }
        }

        public List<CustomParamObject> CustomParamResult
        {
            get
            {
                lock (this)
                {
                    // Clones each element, so the returned list and its items are independent of
                    // the stored ones. The setter below does the same with the incoming list.
                    return customParamResult.Select(r => (CustomParamObject)r.Clone()).ToList();
                }
            }
            set
            {
                lock (this)
                {
                    if (value == null)
                    {
                        throw new ArgumentNullException("value");
                    }
                    this.customParamResult = value.Select(r => (CustomParamObject)r.Clone()).ToList();
                }
            }
        }

        public Parameters MicroCheckResult
        {
            get { lock (this) { return (Parameters) microCheckResult.Clone(); } }
            set
            {
                lock (this)
                {
                    if (null == value) { throw new ArgumentNullException("value"); }
                    microCheckResult = (Parameters)value.Clone();
                }
            }
        }

        public Parameters MorphologyCheckResult
        {
            get { lock (this) { return (Parameters)morphologyCheckResult.Clone(); } }
            set
            {
                lock (this)
                {
                    if (null == value) { throw new ArgumentNullException("value"); }
                    morphologyCheckResult = (Parameters)value.Clone();
                }
            }
        }

        public Parameters CurrentParameters
        {
            get
            {
                lock (this)
                {
                    // Concatenates each current test's ParametersInCurrentUnit in test order,
                    // skipping null or empty sets. With no current tests the result is an empty
                    // Parameters.
                    var parameters = new Parameters();
                    foreach (var t in CurrentTests)
                    {
                        var ps = t.ParametersInCurrentUnit;
                        if (null != ps && ps.Count > 0)
                        {
                            parameters.AddRange(ps);
                        }
                    }
                    return parameters;
                }
            }
        }

        public AbnormalAlarm CurrentAlarm
        {
            get
            {
                // The list of alarm-capable test types is fetched before taking the lock, and the
                // join runs after the lock is released.
                var types = TestTypeHelper.GetSupportAlarmFlagTestTypes();

                var alarms = new List<AbnormalAlarm>();
                lock (this)
                {
                    var tests = types.Select(p => GetCurrentTest(p)).Where(p => p != null).ToArray();
                    foreach (var t in tests)
                    {
                        // A test with no FlagAlarms contributes an empty AbnormalAlarm, so the
                        // join only ever sees non-null entries, one per test type that has a
                        // current test.
                        alarms.Add(t.FlagAlarms == null ? new AbnormalAlarm() : t.FlagAlarms);
                    }
                }

                return AbnormalAlarm.Join(alarms);
            }
        }

        /// <summary>
        /// 获得WBC/DIFF报警值
        /// </summary>
        public AbnormalAlarm CurrentBloodRoutineAlarm
        {
            get
            {
                lock (this)
                {
                    var test = GetCurrentTest(TestType.BloodRoutine);
                    // Returns the test's own FlagAlarms object, not a clone. An empty
                    // AbnormalAlarm is returned when there is no current blood routine test or it
                    // has no alarms.
                    var flagAlarms = test == null || null == test.FlagAlarms ? new AbnormalAlarm() : test.FlagAlarms;
                    return flagAlarms;
                }
            }
        }

        public List<string> SpecialistPrompt
        {
            get { lock (this) { return new List<string>(specialistPrompt); } }
            // Both directions copy the list. The setter rejects null and takes no lock.
            set { if (value == null) { throw new ArgumentNullException("value"); } specialistPrompt = new List<string>(value); }
        }

        /// <summary>
        /// 用红细胞分析获取信息
        /// </summary>
        public int RBTestCount
        {
            get
            {
                lock (this)
                {
                    // Counts only BloodRoutine tests. A null tests list, which the Tests setter
                    // allows, gives 0.
                    return null == tests ? 0 : tests.Count(t => TestType.BloodRoutine == t.Type);
                }
            }
        }

        public List<IReport> Reports
        {
            get
            {
                lock (this)
                {
                    // This is a shallow copy: the list is new, but the Report objects are shared
                    // with the sample.
                    return new List<IReport>(reports);
                }
            }
        }

        public List<IReport> EffectiveReports
        {
            get
            {
                lock (this)
                {
                    // Keeps only the reports that IsReportEffective accepts for the current tests
                    // and the remaining mode groups. A null reports list yields an empty list.
                    var remaingModes = AnalyzeModeWords.GetGroups(remainTestItems);
                    return null == reports ? new List<IReport>() : reports.Where(r => IsReportEffective(r, tests, remaingModes)).Cast<IReport>().ToList();
                }
            }
        }

        public List<ITest> Tests
        {
            // The getter returns null when the stored list is null. The setter's Cast<Test> throws
            // InvalidCastException if any element is not a Test.
            get { lock (this) { return null == tests ? null : new List<ITest>(tests); } }
            set { lock (this) { tests = null == value ? null : value.Cast<Test>().ToList(); } }
        }


        #endregion
        #region Constructors
        public Sample(String srcId) : base(srcId)
        {
            // The base constructor has already run with srcId by the time this check rejects a
            // null or empty identifier.
            if (String.IsNullOrEmpty(srcId)) { throw new ArgumentNullException("srcId"); }
        }
        #endregion
    }
}
