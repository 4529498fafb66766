/*
 * Builds serializable rows for a sample table. TableDisplayFields holds sample-level data plus a
 * list of per-report TableReportDisplayFields, and each of those is built by FromReport from an
 * IReport. FromReport copies the report's state values directly and derives the instrument,
 * tester, analysis mode, reagents, repeat count, parameters, blood mode and sample mode from the
 * report's tests through private static helpers. Most helpers sort tests by Type first, so joined
 * strings and first-match picks follow test type order. Audit state and parameters are read from
 * shared services and configuration at the moment of building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// One report's row in the table: some values are copied from the report and others are
    /// summarized from its tests.
    /// </summary>
    [DataContract(Namespace = SvcConstants.WcfNamespace)]
    public class TableReportDisplayFields
    {
        /// <summary>
        /// The constructor is private, so code outside this class gets instances from here. Each
        /// helper reads report.CurrentTests on its own, except GetRepeatNo, which reads
        /// report.Tests.
        /// </summary>
        internal static TableReportDisplayFields FromReport(IReport report, SampleFormattingSpecification sfs, PrintParamFlagsSpecification ppfs)
        {
            return new TableReportDisplayFields
            {
                type = report.Type,
                remark = report.Remark,
                auditInfo = report.AuditInfo,
                state = report.State,
                auditState = SampleOperateService.Instance.GetSampleAutitState(new SampleSummary(report.Owner), report.Type, LisActivateService.Instance.ActiveLis),
                tatState = report.TATState,
                transmitState=report.TransmitState,
                instrumentName = GetInstrumentName(report),
                tester = GetTester(report),
                analyzeMode = GetAnalyzeMode(report),
                reagents = GetReagents(report),
                repeatNo = GetRepeatNo(report),
                parameters = GetParameters(report, sfs, ppfs),
                bloodMode = GetBloodMode(report),
                sampleMode = GetSampleMode(report),
                printState = report.PrintState
            };
        }

        /// <summary>
        /// Read once when the class is first used, then shared as the separator for the instrument
        /// and tester lists.
        /// </summary>
        private static string Comma = ResManager.GetStrOrId("IDS_COMMA");

        private static string GetInstrumentName(IReport report)
        {
            List<ITest> tests = report.CurrentTests;
            // Only tests with an analysis time count here, and they are sorted by type so the
            // joined names follow type order.
            List<ITest> analyzedTests = tests.Where(t => t.AnalyseInfo.AnalyseTime.HasValue).OrderBy(t => t.Type).ToList();
            // The serial number stands in when the instrument name is null or empty. For example,
            // tests giving "X", "" with serial "S1", and "X" yield "X", "S1" after Distinct,
            // joined with Comma.
            List<string> list = analyzedTests.Select(t => String.IsNullOrEmpty(t.AnalyseInfo.InstrumentName) ? t.AnalyseInfo.InstrumentSerialNo : t.AnalyseInfo.InstrumentName).ToList();
            // Drops tests where both name and serial are empty, so the result never has empty
            // entries between separators.
            list.RemoveAll(t => String.IsNullOrEmpty(t));
            return String.Join(Comma, list.Distinct());
        }

        private static string GetTester(IReport report)
        {
            List<ITest> tests = report.CurrentTests;
            // Unlike the instrument name, testers come from every current test whether or not it
            // was analyzed; empty names and duplicates are filtered before joining.
            IEnumerable<string> list = tests.OrderBy(t => t.Type).Select(t => t.AnalyseInfo.Tester);
            return String.Join(Comma, list.Where(t => !String.IsNullOrEmpty(t)).Distinct());
        }

        private static string GetAnalyzeMode(IReport report)
        {
            List<ITest> tests = report.CurrentTests.OrderBy(t => t.Type).ToList();
            // Keeps only analyzed tests whose type allows showing the analysis mode, passes their
            // distinct modes to JoinMode, and turns the combined value into display text with
            // GetText.
            string modes = AnalyzeModeWords.JoinMode(tests.Where(t => t.AnalyzeTime.HasValue && t.Type.IsTableDisplayFieldsShowAnalyzeMode()).Select(t => t.AnalyseInfo.AnalyseMode).Distinct().ToArray());
            return AnalyzeModeWords.GetText(modes);
        }

        private static List<ReagentObject> GetReagents(IReport report)
        {
            List<ITest> tests = report.CurrentTests.OrderBy(t => t.Type).ToList();
            // Reagents from all qualifying tests are flattened into one list, and duplicates are
            // removed using ReagentObject equality. If no test qualifies, the result is an empty
            // list.
            var reagents = tests.Where(t => t.Type.IsTableDisplayFieldsShowReagents()).SelectMany(t => t.AnalyseInfo.Reagents).Distinct().ToList();
            return reagents;
        }

        private static int GetRepeatNo(IReport report)
        {
            IEnumerable<ITest> tests = report.Tests;

            int count = 0;
            var analyzedMode = tests.Select(p => p.Type).Distinct();
            foreach (var item in analyzedMode)
            {
                // For each test type, this counts analyzed tests whose type allows a repeat
                // number, and keeps the largest count. For example, three analyzed tests of type A
                // and one of type B give 3. With no qualifying tests the result is 0, which
                // replaces the field's -1 default.
                count = Math.Max(count, tests.Where(p => p.Type == item).Count(t => t.Type.IsTableDisplayFieldsShowRepeatNo() && t.AnalyzeTime.HasValue));
            }

            return count;
        }

        private static List<ParamModel> GetParameters(IReport report, SampleFormattingSpecification sfs, PrintParamFlagsSpecification ppfs)
        {
            // A fresh unit configuration is created on each call, so parameters reflect the
            // current unit settings for every report built.
            var config = ConfigService.ConfigProvider.New<CurrentParamUnitConfig>();
            var tests = report.CurrentTests.ToList();
            // Parameter models come from all current tests, in the order CurrentTests returns
            // them, formatted with the caller's sample formatting and print flag specifications.
            var paramModels = ApplicationsHelper.CalculateParamModels(tests, config, null, sfs, ppfs);

            return paramModels;
        }

        private static BloodMode GetBloodMode(IReport report)
        {
            // Takes the blood mode of the lowest-typed test among the types that show it. With no
            // such test, the enum default is returned.
            IEnumerable<ITest> tests = report.CurrentTests.OrderBy(t => t.Type).Where(t => t.Type.IsTableDisplayFieldsShowBloodMode());
            ITest reportTest = tests.FirstOrDefault();
            if (reportTest == null)
                return default(BloodMode);
            return reportTest.AnalyseInfo.BloodMode;
        }

        private static SampleMode GetSampleMode(IReport report)
        {
            // Same selection as GetBloodMode, but over the types that show sample mode.
            IEnumerable<ITest> tests = report.CurrentTests.OrderBy(t => t.Type).Where(t => t.Type.IsTableDisplayFieldsShowSampleMode());
            ITest reportTest = tests.FirstOrDefault();
            if (reportTest == null)
                return default(SampleMode);
            return reportTest.AnalyseInfo.SampleMode;
        }

        private TableReportDisplayFields()
        { }

        /// <summary>
        /// 报告类型
        /// </summary>
		[DataMember]
        public ReportType Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public String Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        /// <summary>
        /// 审核
        /// </summary>
        [DataMember]
        public ReportAuditInfo AuditInfo
        {
            get { return auditInfo; }
            set { auditInfo = value; }
        }
        /// <summary>
        /// 报告状态
        /// </summary>
        [DataMember]
        public SampleState State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// 审核状态
        /// </summary>
        [DataMember]
        public SampleState AuditState
        {
            get { return auditState; }
            set { auditState = value; }
        }

        /// <summary>
        /// TAT状态
        /// </summary>
        [DataMember]
        public TATState TatState
        {
            get { return tatState; }
            set { tatState = value; }
        }

        /// <summary>
        /// 仪器名
        /// </summary>
        [DataMember]
        public string InstrumentName
        {
            get { return instrumentName; }
            set { instrumentName = value; }
        }

        /// <summary>
        /// 检验者
        /// </summary>
        [DataMember]
        public string Tester
        {
            get { return tester; }
            set { tester = value; }
        }

        /// <summary>
        /// 分析模式
        /// </summary>
        [DataMember]
        public string AnalyzeMode
        {
            get { return analyzeMode; }
            set { analyzeMode = value; }
        }

        /// <summary>
        /// 试剂
        /// </summary>
        [DataMember]
        public List<ReagentObject> Reagents
        {
            get { return reagents; }
            set { reagents = value; }
        }

        /// <summary>
        /// 重复检测次数
        /// </summary>
        [DataMember]
        public int RepeatNo
        {
            get { return repeatNo; }
            set { repeatNo = value; }
        }

        /// <summary>
        /// 参数
        /// </summary>
        [DataMember]
        public List<ParamModel> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// 全血模式
        /// </summary>
        [DataMember]
        public BloodMode BloodMode
        {
            get { return bloodMode; }
            set { bloodMode = value; }
        }

        /// <summary>
        /// 样本模式
        /// </summary>
        [DataMember]
        public SampleMode SampleMode
        {
            get { return sampleMode; }
            set { sampleMode = value; }
        }

        /// <summary>
        /// 传输状态
        /// </summary>
        [DataMember]
        public TransmitState TransmitState
        {
            get { return transmitState; }
            set { transmitState = value; }
        }

        /// <summary>
        /// 打印状态
        /// </summary>
        [DataMember]
        public SamplePrintState PrintState
        {
            get { return printState; }
            set { printState = value; }
        }

        ReportType type;
        String remark = String.Empty;
        ReportAuditInfo auditInfo;
        SampleState state;
        SampleState auditState;
        /// <summary>
        /// These initializers apply to new instances. DataContractSerializer does not run them when
        /// deserializing, so members missing from the data stay null or zero.
        /// </summary>
        TATState tatState = TATState.Unknown;
        string instrumentName = string.Empty;//仪器名称
        string tester = string.Empty;
        string analyzeMode = string.Empty;
        /// <summary>
        /// -1 marks a row not filled in. FromReport always replaces it with a count of 0 or more.
        /// </summary>
        int repeatNo = -1;
        List<ReagentObject> reagents = new List<ReagentObject>();//试剂
        List<ParamModel> parameters = new List<ParamModel>();
        BloodMode bloodMode;
        SampleMode sampleMode;
        TransmitState transmitState;
        SamplePrintState printState;
    }

    /// <summary>
    /// Sample-level table row that extends SampleDisplayFieldsBase and carries one
    /// TableReportDisplayFields entry per report in Reports.
    /// </summary>
    [DataContract(Namespace = SvcConstants.WcfNamespace)]
    public class TableDisplayFields : SampleDisplayFieldsBase
    {
        public TableDisplayFields() { }

        [DataMember]
        public string Identifier
        {
            get;
            set;
        }

        /// <summary>
        /// 各个报告内容
        /// </summary>
        [DataMember]
        public List<TableReportDisplayFields> Reports
        {
            get { return reports; }
            set { reports = value; }
        }

        /// <summary>
        /// 打印状态
        /// </summary>
        [DataMember]
        public SamplePrintState SamplePrintState
        {
            get;
            set;
        }

        [DataMember]
        public bool IsBackGround
        {
            get;
            set;
        }

        /// <summary>
        /// Holds at most one tube position per report type because of the dictionary key. It is
        /// null until assigned.
        /// </summary>
        [DataMember]
        public Dictionary<ReportType, TubePositionDto> TubePositions
        {
            get;
            set;
        }
        [DataMember]
        public SampleInfo SampleInfo
        {
            get;
            set;
        }

        [DataMember]
        public PatientInfo PatientInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Null until assigned. Unlike Reports, it has no default list.
        /// </summary>
        [DataMember]
        public List<ParamModel> CustomParameters
        { get; set; }


        /// <summary>
        /// Starts as an empty list so callers can add reports right away, but the Reports setter
        /// accepts any value, including null.
        /// </summary>
        List<TableReportDisplayFields> reports = new List<TableReportDisplayFields>();
    }
}
