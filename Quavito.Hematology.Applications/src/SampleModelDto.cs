/*
 * Builds a serializable snapshot of one sample and its reports for display and review. The
 * constructor copies the sample's info, turns its parameter lists into ParamModel items with hint
 * results, and picks the report/test pairs through GetReportTests. It groups each report's tests
 * into TestModel items, sorts them by analysis time, converts their units, and derives the current
 * test per report type through GetCurrentTests. Recheck and operation state come from the active
 * analyzers. ReportModel is the per-report projection, with audited and finish-confirm flags
 * derived from the report state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications {
    /// <summary>
    /// Only members marked DataMember are serialized under this contract namespace, so IsDirty
    /// stays on the side that built the object.
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/")]
    public class SampleModelDto {
        /// <summary>
        /// 基于样本构造Dto
        /// </summary>
        /// <param name="sample">样本</param>
        /// <param name="historySamples">参考样本列表</param>
        /// <param name="autoPrintReportType">当前自动审核使用的报告类型</param>
        /// <param name="autoPrintTestIds">当前样本自动审核使用的检测背景测试标识</param>
        /// <param name="activeAnalyzers">当前启用的分析仪</param>
        public SampleModelDto(ISample sample, List<ISample> historySamples, ReportType autoPrintReportType, List<string> autoPrintTestIds, List<IAnalyzer> activeAnalyzers) {
            // Loaded once and handed to every TestModel built in the grouping loop below.
            var unitConfig = ConfigProvider.New<CurrentParamUnitConfig>();

            // The high and low flag characters must be stored on the properties before the
            // parameter lists are built, because the hint lambdas below read
            // this.ParamFlagHighChar and this.ParamFlagLowChar, not the spec.
            SampleFormattingSpecification sampleFormatting = ApplicationsHelper.GetSampleFormattingSpecification();
            PrintParamFlagsSpecification flagSpec = ApplicationsHelper.GetPrintParamFlagsSpecification();
            this.ParamFlagHighChar = sampleFormatting.ParamHighChar;
            this.ParamFlagLowChar = sampleFormatting.ParamLowChar;

            // A null report list becomes empty, so the Select, Any and GetReportTests calls below
            // still run; with no reports, Reports, Tests and AnalyzeTests all end up empty.
            List<IReport> allReports = sample.EffectiveReports;
            if(allReports == null) {
                allReports = new List<IReport>();
            }

            this.Identifier = sample.Identifier;

            this.reports = allReports.Select(r => ReportModel.FromReport(r)).ToList();

            this.SampleInfo = sample.SampleInfo;
            this.PatientInfo = sample.PatientInfo;
            this.ResearchInfo = sample.ResearchInfo;
            this.CriticalCommet = sample.CriticalComment;

            // Each item in this list and the next two gets three hints from the same high and low
            // characters; flagSpec only affects the print hint.
            this.CustomParameters = sample.CustomParameters.Select(p =>
                new ParamModel(p) {
                    HintResult = HintResult.CalHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, p),
                    PrintHintResult = HintResult.CalPrintHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, flagSpec, p),
                    RefHintResult = HintResult.CalRefHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, p)
                }
            ).ToList();

            this.MicroCheckResult = sample.MicroCheckResult.Select(p =>
                new ParamModel(p) {
                    HintResult = HintResult.CalHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, p),
                    PrintHintResult = HintResult.CalPrintHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, flagSpec, p),
                    RefHintResult = HintResult.CalRefHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, p)
                }
            ).ToList();

            this.MorphologyCheckResult = sample.MorphologyCheckResult.Select(p =>
                new ParamModel(p) {
                    HintResult = HintResult.CalHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, p),
                    PrintHintResult = HintResult.CalPrintHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, flagSpec, p),
                    RefHintResult = HintResult.CalRefHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, p)
                }
            ).ToList();

            // Measured values use the custom hint variants and get no RefHintResult, so that
            // property keeps its default.
            this.CustomParamResult = sample.CustomParamResult.Select(p =>
               new ParamModel(p) {
                   HintResult = HintResult.CalCustomHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, p),
                   PrintHintResult = HintResult.CalCustomPrintHintResult(this.ParamFlagHighChar, this.ParamFlagLowChar, flagSpec, p)
               }
           ).ToList();

            // The same patient is passed to the delta check and to every TestModel; the delta
            // check runs after CustomParamResult is built because it takes that list as input.
            IPatient relatedPatient = ApplicationsHelper.QueryPatient(sample);
            ApplicationsHelper.CalculateCustomDeltaCheck(sample, relatedPatient, this.CustomParamResult);

            // A new list is filled, so adding to or removing from the DTO's list leaves the
            // sample's own list alone.
            this.SpecialistPrompt = new List<string>();
            this.SpecialistPrompt.AddRange(sample.SpecialistPrompt);

            this.IsBackground = sample.IsBackground;

            this.IsInvalid = sample.IsInvalid;

            this.LatestTubePosition = sample.GetLatestAutoTubePosition();

            // One position per analysis tube record returned for the sample, in the order the
            // service returns them.
            this.AllTubePosition = AnalyzeService.Instance.GetAllAnalyseTubeInfo(sample).Select(a => a.Position).ToList();

            // Either all reports with all their tests, or only the auto-print report restricted to
            // the given test ids; see GetReportTests.
            List<KeyValuePair<IReport, List<ITest>>> reportTestsPair = GetReportTests(allReports, autoPrintReportType, autoPrintTestIds);

            // Distinct drops a test that appears in more than one pair, so it yields a single
            // AnalyzeTestModel.
            var allReportTests = reportTestsPair.SelectMany(g => g.Value).Distinct();

            // The same unit map feeds AnalyzeTestModel.FromTest and the later conversion of
            // TestModel parameters; FromTest results that are null are filtered out below.
            var currentParamUnitsDic = UnitContext.Instance.CurrentParamUnit;
            // 必须排序后才能求测试结果的召回值和二次审核的结果
            this.AnalyzeTests = allReportTests
                .OrderBy(t => t, new AnalyzeTestModelComparer())
                .Select(t => AnalyzeTestModel.FromTest(t, currentParamUnitsDic))
                .Where(m => null != m).ToList();

            // 检测结果。写个临时变量存当前已经处理过的，后面求报警结果需用到
            var tempTests = new List<TestModel>();
            // Each report is grouped by its own ReportType, keyed on the test type, with Matched
            // tests treated as the matching state.
            foreach(var kvp in reportTestsPair) {
                IReport deviceReport = kvp.Key;
                IList<ITest> tests = kvp.Value;
                ReportType reportType = deviceReport.Type;


                // 分组
                IList<List<ITest>> groups = reportType.GroupDisplayItems<ITest>(tests, t => t.Type, t => t.State == ResultType.Matched);
                // 取当前
                List<ITest> currentTest = reportType.FindCurrentDisplayItem<ITest>(groups, t => t.Type, t => t.State == ResultType.Matched);
                // 实例化
                foreach(var g in groups) {
                    // Identity comparison flags exactly the group instance that
                    // FindCurrentDisplayItem returned; another group with equal contents is not
                    // marked current.
                    bool isCurrent = object.ReferenceEquals(g, currentTest);
                    var testModelWithGroup = new TestModel(g, unitConfig, isCurrent, reportType, relatedPatient, sampleFormatting, flagSpec);
                    tempTests.Add(testModelWithGroup);
                }
            }

            // Sorting happens once over the tests of all reports, so Tests can interleave report
            // types by analysis time.
            TestModel.SortByAnalyzeTime(tempTests);
            this.Tests = tempTests;

            //转换单位
            foreach(var t in this.Tests) {
                // Conversion runs after each TestModel has been built from its group, so the
                // TestModel constructor sees the parameters before this unit conversion.
                foreach(ParamModel param in t.Parameters) {
                    UnitConvertor.ConvertParamToCurrentUnit((ParamObject)param, currentParamUnitsDic);
                }
            }

            //求当前检测结果
            this.CurrentTests = GetCurrentTests(tempTests);

            // History is requested only for report types that produced at least one TestModel.
            var tempReportTypeList = tempTests.Select(t => t.ModelReportType).Distinct().ToList();
            this.HistoryResults = ApplicationsHelper.CreateHistoryResults(historySamples, tempReportTypeList);

            // 分析模式分组(只考虑报告已出的分析模式组,且只考虑当前开启的模块)
            this.ReexamGroups = new List<AnalyzeModeGroup>();
            // Work day and creation time are only used for CanReexamCmd below.
            WorkDay current = WorkDayHelper.ComputeWorkDay();
            DateTime creationTime = sample.SampleInfo.CreateTime;
            // Every AnalyzeModeGroup value except None is a candidate.
            var allReexamGroups = Enum.GetValues(typeof(AnalyzeModeGroup)).Cast<AnalyzeModeGroup>()
                .Where(m => m != AnalyzeModeGroup.None)
                .ToList();
            // A null analyzer list gives null here, while an empty list gives an empty list; a
            // group stays only if at least one active analyzer can run it.
            this.ReexamGroups = activeAnalyzers == null ? null : allReexamGroups
                .Where(g => activeAnalyzers.Any(p => p.CanRun(g)))
                .ToList();

            // Recheck needs all three: a valid sample, a creation time within the current work
            // day, and an item type that supports manual revision.
            this.CanReexamCmd = !sample.IsInvalid && WorkDayHelper.IsActivedOnCurrentWorkDay(current, creationTime) && ItemTypeHelper.CheckSupportManualReviseItem(sample.ItemType);
            // Unlike ReexamGroups, a null analyzer list gives an empty list here, and only the
            // BloodRoutine group is queried.
            this.SupportRBModes = activeAnalyzers == null ? new List<string>() : InstrumentService.Instance.GetSupportModes(activeAnalyzers, new List<AnalyzeModeGroup>() { AnalyzeModeGroup.BloodRoutine });

            // A freshly built snapshot is clean; Version ties it to the sample state it was read
            // from.
            this.IsDirty = false;
            this.Version = sample.Version;

            // An invalid sample reports no remaining test items, but its device policy, dilution
            // and quantity settings are still copied.
            var remainTestItemsInfo = sample.RemainTestItemsInfo;
            this.SampleOperateModel = new SampleOperaterModel {
                IsDirty = false,
                Readers = sample.Readers,
                Editer = sample.Editer,
                RemainTestItems = sample.IsInvalid ? new List<string>() : remainTestItemsInfo.RemainTestItems,
                DevicePolicyRB = remainTestItemsInfo.DevicePolicy,
                DiluteRB = remainTestItemsInfo.Dilute,
                MultiQuantity = remainTestItemsInfo.MultiQuantity,
                HasErrorRunState = AnalyzeService.Instance.HasNoRunningMode(sample, activeAnalyzers),
                SupportDilute = InstrumentService.Instance.IsSupportDiluteRetest(activeAnalyzers)
            };

            // True as soon as any one effective report allows a change of audit method; false when
            // there are no reports.
            this.AllowShiftAuditWay = allReports.Any(r => r.AllowShiftAuditMethod);
            
            // AnalyzerTime stays null when the sample has no analysis time.
            if(null != sample.SampleAnalyzeTime) {
                this.AnalyzerTime = sample.SampleAnalyzeTime;
            }
        }

        /// <summary>
        /// 标识
        /// </summary>
        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// 脏样本标志
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Default used until the constructor copies the character from the formatting spec.
        /// </summary>
        private char paramFlagHighChar = SampleFormattingSpecification.DefaultParamHighChar;
        /// <summary>
        /// 结果提示标志参数偏高字符
        /// </summary>
        [DataMember]
        public char ParamFlagHighChar {
            get { return this.paramFlagHighChar; }
            set { this.paramFlagHighChar = value; }
        }

        private char paramFlagLowChar = SampleFormattingSpecification.DefaultParamLowChar;
        /// <summary>
        /// 结果提示标志参数偏低字符
        /// </summary>
        [DataMember]
        public char ParamFlagLowChar {
            get { return this.paramFlagLowChar; }
            set { this.paramFlagLowChar = value; }
        }

        /// <summary>
        /// Starts empty and is replaced with one ReportModel per effective report.
        /// </summary>
        private List<ReportModel> reports = new List<ReportModel>();
        /// <summary>
        /// 有效报告
        /// </summary>
        [DataMember]
        public List<ReportModel> Reports {
            get { return this.reports; }
            set { this.reports = value; }
        }

        /// <summary>
        /// 样本信息
        /// </summary>
        [DataMember]
        public SampleInfo SampleInfo { get; set; }

        /// <summary>
        /// 患者信息
        /// </summary>
        [DataMember]
        public PatientInfo PatientInfo { get; set; }

        /// <summary>
        /// 研究型项目
        /// </summary>
        [DataMember]
        public ResearchInfo ResearchInfo { get; set; }

        /// <summary>
        /// 危急备注信息
        /// </summary>
        [DataMember]
        public CriticalCommet CriticalCommet { get; set; }

        /// <summary>
        /// 自定义参数
        /// </summary>
        [DataMember]
        public List<ParamModel> CustomParameters { get; set; }

        /// <summary> 镜检参见 </summary>
        [DataMember]
        public List<ParamModel> MicroCheckResult { get; set; }

        /// <summary> 目检参见 </summary>
        [DataMember]
        public List<ParamModel> MorphologyCheckResult { get; set; }

        /// <summary> 测定值 </summary>
        [DataMember]
        public List<ParamModel> CustomParamResult { get; set; }

        /// <summary>
        /// 专家提示
        /// </summary>
        [DataMember]
        public List<string> SpecialistPrompt { get; set; }

        /// <summary>
        /// 检测项目，包括一些相关的信息
        /// </summary>
        [DataMember]
        public List<TestModel> Tests { get; set; }

        /// <summary>
        /// 分析检测
        /// </summary>
        [DataMember]
        public List<AnalyzeTestModel> AnalyzeTests { get; set; }

        /// <summary>
        /// 上次分析时的检测指标
        /// </summary>
        [DataMember]
        public Dictionary<ReportType, TestModel> CurrentTests { get; set; }

        /// <summary>
        /// 参考值
        /// </summary>
        [DataMember]
        public List<HistoryInfo> HistoryResults { get; set; }

        /// <summary>
        /// 关联版本。对应的样本载体更新的时候需要设置
        /// </summary>
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// 样本操作绑定的UI模型类
        /// </summary>
        [DataMember]
        public SampleOperaterModel SampleOperateModel { get; set; }

        /// <summary>
        /// 是否为背景样本
        /// </summary>
        [DataMember]
        public bool IsBackground { get; set; }

        /// <summary>
        /// 是否树废弃样本
        /// </summary>
        [DataMember]
        public bool IsInvalid { get; set; }

        /// <summary>
        /// 是否可以重检
        /// </summary>
        [DataMember]
        public bool CanReexamCmd { get; set; }

        /// <summary>
        /// 复查是否支持变换复查方式
        /// </summary>
        [DataMember]
        public bool AllowShiftAuditWay { get; set; }

        /// <summary>
        /// 最新内圈试管试管架位置
        /// </summary>
        [DataMember]
        public TubePosition LatestTubePosition { get; set; }

        /// <summary>
        /// 所有内圈试管架位置
        /// </summary>
        [DataMember]
        public List<TubePosition> AllTubePosition { get; set; }

        /// <summary>
        /// 内圈检测时间,无检测时间都返回null
        /// </summary>
        [DataMember]
        public DateTime? AnalyzerTime { get; set; }

        /// <summary>
        /// 满足复查条件的分析模式组信息
        /// </summary>
        [DataMember]
        public List<AnalyzeModeGroup> ReexamGroups { get; set; }

        /// <summary>
        /// 支持的稀释设置
        /// </summary>
        [DataMember]
        public List<string> SupportRBModes { get; set; }

        /// <summary>
        /// 获取报告与其检测结果的对应列表
        /// </summary>
        /// <param name="reports"></param>
        /// <param name="autoPrintReportType"></param>
        /// <param name="autoPrintTestIds"></param>
        /// <returns></returns>
        private static List<KeyValuePair<IReport, List<ITest>>> GetReportTests(List<IReport> reports, ReportType autoPrintReportType, List<string> autoPrintTestIds) {
            var reportTestsPair = new List<KeyValuePair<IReport, List<ITest>>>();
            // A null report list gives an empty result instead of throwing.
            if(null == reports) { return reportTestsPair; }
            // With test ids given, only the first report whose type equals autoPrintReportType is
            // used, limited to those ids; if it is missing or none of the ids match, the result is
            // empty and the sample shows no tests. For example, ids ["a"] against a report that
            // has no test "a" give an empty list.
            if(null != autoPrintTestIds && autoPrintTestIds.Count > 0) {
                var targetDisplayReport = reports.FirstOrDefault(p => p.Type == autoPrintReportType);
                if(null != targetDisplayReport) {
                    var targetTests = targetDisplayReport.GetTests(autoPrintTestIds);
                    if(targetTests != null && targetTests.Count > 0) {
                        var pair = new KeyValuePair<IReport, List<ITest>>(targetDisplayReport, targetTests);
                        reportTestsPair.Add(pair);
                    }
                }
            } else {
                // Without test ids, every report is paired with its full Tests list, so all
                // reports appear.
                foreach(IReport report in reports) {
                    var pair = new KeyValuePair<IReport, List<ITest>>(report, report.Tests);//这里不用GetTests获取列表，主要防止检测列表中只有SampleTest
                    reportTestsPair.Add(pair);
                }
            }
            return reportTestsPair;
        }

        /// <summary>
        /// 从给定检测结果集合中拿出最后一次分析时的检测结果
        /// </summary>
        /// <param name="tests"></param>
        /// <returns></returns>
        private static Dictionary<ReportType, TestModel> GetCurrentTests(IList<TestModel> tests) {
            // Only tests flagged current are kept, one per report type; a later current test of
            // the same type overwrites an earlier one. For example, current tests A then B of one
            // report type leave B in the map.
            Dictionary<ReportType, TestModel> result = new Dictionary<ReportType, TestModel>();
            
            foreach (var t in tests) {
                if (t.IsCurrentTest) {
                    result[t.ModelReportType] = t;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// IsReference keeps object identity, so one ReportModel referenced twice in a graph is
    /// serialized once and read back as one object.
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/", IsReference = true)]
    public class ReportModel {

        /// <summary>
        /// Remaining analysis groups are parsed from the owning sample's remaining-items string and
        /// filtered to those whose report type equals this report's type; IsReportFinishConfirm
        /// reads them.
        /// </summary>
        internal static ReportModel FromReport(IReport report) {
            return new ReportModel() {
                type = report.Type,
                auditInfo = report.AuditInfo,
                state = report.State,
                observationInfo = report.ObservationInfo,
                remainAnalyzeModeGroup = AnalyzeModeWords.GetGroups(report.Owner.RemainTestItemsInfo.RemainTestItemsString)
                    .Where(g => ReportTypeHelper.GetReport(g) == report.Type)
                    .ToList()
            };
        }

        /// <summary>
        /// 报告类型
        /// </summary>
        [DataMember]
        public ReportType Type {
            get { return this.type; }
            set { this.type = value; }
        }
        private ReportType type;

        /// <summary>
        /// 样本状态
        /// </summary>
        [DataMember]
        public SampleState State {
            get { return this.state; }
            set { this.state = value; }
        }
        private SampleState state;

        /// <summary>
        /// 观察信息
        /// </summary>
        [DataMember]
        public ReportObservationInfo ObservationInfo {
            get { return this.observationInfo; }
            set { this.observationInfo = value; }
        }
        private ReportObservationInfo observationInfo = new ReportObservationInfo();

        /// <summary>
        /// 审核信息
        /// </summary>
        [DataMember]
        public ReportAuditInfo AuditInfo {
            get { return auditInfo; }
            set { auditInfo = value; }
        }
        private ReportAuditInfo auditInfo = new ReportAuditInfo();

        /// <summary>
        /// Not a data member; it only feeds IsReportFinishConfirm.
        /// </summary>
        private List<AnalyzeModeGroup> remainAnalyzeModeGroup = new List<AnalyzeModeGroup>();


        /// <summary>
        /// Computed from State; the empty setter lets the serializer write the member back without
        /// changing the report state.
        /// </summary>
        [DataMember]
        public bool IsAudited {
            get { return this.State.IsAudited(); }
            set { }
        }


        /// <summary>
        /// True or false according to State and the remaining analysis groups for this report; the
        /// setter discards incoming values just as IsAudited does.
        /// </summary>
        [DataMember]
        public bool IsReportFinishConfirm {
            get { return this.State.IsFinishedConfirmReportState(this.remainAnalyzeModeGroup); }
            set { }
        }
    }
}
