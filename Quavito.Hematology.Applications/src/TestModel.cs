/*
 * Assembles a serializable view of one sample's tests for display and reporting. The constructor
 * picks the main, CRP, SAA, smear and third-party scanning tests out of the list. It copies their
 * analysis info, substituting empty objects for absent tests. It then derives the combined mode
 * text, graph type lists, unit-converted parameters with use types, alarms, Q flags and whether
 * the report type can be printed. SortByAnalyzeTime orders built models by the main analysis time.
 * ThirdPartyScanningTestInfo is a plain holder for sign-off details.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 测试病例模型
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.example/", IsReference = true)]
    public class TestModel
    {
        /// <summary>
        /// The owning sample and its item type come from the first test in the list. An empty list
        /// gives no sample and ItemType.None, and the rest of the constructor then falls back to
        /// empty info objects.
        /// </summary>
        public TestModel(List<ITest> tests, CurrentParamUnitConfig currentUnits, bool isCurrent, ReportType reportType, IPatient patient, SampleFormattingSpecification sfs, PrintParamFlagsSpecification ppfs)
        {
            ISample sample = tests.Count > 0 ? tests[0].Owner : null;
            ItemType itemType = sample == null ? ItemType.None : sample.ItemType;

            // Each role takes only the first test of its type, so any later test of the same type
            // is ignored.
            ITest mainTest = tests.FirstOrDefault(t => TestTypeHelper.IsMainTest(t.Type));
            ITest crpTest = tests.FirstOrDefault(t => TestType.Crp == t.Type);
            ITest saaTest = tests.FirstOrDefault(t => TestType.SAA == t.Type);
            ITest smearTest = tests.FirstOrDefault(t => TestType.Smear == t.Type);

            TestIds = tests.Select(l => l.Identifier).ToList();

            Identifier = mainTest == null ? string.Empty : mainTest.Identifier;
            crpTestId = crpTest == null ? string.Empty : crpTest.Identifier;
            saaTestId = saaTest == null ? string.Empty : saaTest.Identifier;

            // Absent tests get fresh default info objects instead of null. This keeps
            // GetAnalyseMode and later readers such as SortByAnalyzeTime from dereferencing a
            // missing info.
            MicroCheckVerifyInfo = mainTest == null ? new MicroCheckVerifyInfo() : mainTest.MicroCheckVerifyInfo;//Enhancement 2272: Manual Identification for the Abnormal Samples
            AnalyseInfo = mainTest == null ? new AnalyseInfo() : (AnalyseInfo)mainTest.AnalyseInfo;
            CrpAnalyseInfo = crpTest == null ? new CrpAnalyseInfo() : (CrpAnalyseInfo)crpTest.AnalyseInfo;
            SaaAnalyseInfo = saaTest == null ? new AnalyseInfo() : (AnalyseInfo)saaTest.AnalyseInfo;
            SmearAnalyseInfo = smearTest == null ? new SmearAnalyseInfo() : (SmearAnalyseInfo)smearTest.AnalyseInfo;

            // Must run after the four AnalyseInfo assignments above, because it reads them to
            // build AnalyseModeText.
            GetAnalyseMode();
            SmearResult = smearTest == null ? SmearResult.None : smearTest.SmearResult;
            AllGraphics = mainTest == null ? null : mainTest.AllCacheGraphics;
            // GraphData is filled only when the main test is BloodRoutine. Other main test types
            // leave it null.
            if (mainTest != null && mainTest.Type == TestType.BloodRoutine)
            {
                GraphData = mainTest.GraphData;
            }

            // Without a main test the instrument type stays None and the types list stays empty.
            // The user graph lookup then uses None with the default AnalyseInfo's mode.
            List<InstrumentType> types = new List<InstrumentType>();
            InstrumentType instrumentType = InstrumentType.None;
            if (mainTest != null)
            {
                instrumentType = mainTest.AnalyseInfo.InstrumentType;
                types.Add(instrumentType);
            }
            string analyseMethod = AnalyseInfo.AnalyseMode;
            UserGraphType[] userGraph = InstrumentService.Instance.GetUserGraphs(itemType, instrumentType, analyseMethod);
            // A null result is replaced by an empty array, so all three graph lists below are
            // empty rather than null.
            userGraph = userGraph ?? new UserGraphType[0];
            GraphDataTypes = userGraph.Select(g => g.Data).ToList();
            ReportGraphDataTypes = userGraph.Where(g => UserGraphHelper.IsReport(g.Usage)).Select(g => g.Data).ToList();
            ResearchGraphDataTypes = userGraph.Where(g => UserGraphHelper.IsResearch(g.Usage)).Select(g => g.Data).ToList();
            // Parameters are calculated from all tests before SetParamUseType runs on them, so the
            // use types apply to the final converted models.
            Parameters = ApplicationsHelper.CalculateParamModels(tests, currentUnits, patient, sfs, ppfs);

            InstrumentService.Instance.SetParamUseType(tests, Parameters, (p, m) => p.SetParamUseType(m));
            FlagAlarms = ReportService.Instance.GetOrderedAbnormalAlerts(InstrumentService.Instance.GetAlarms(tests));
            IsMicroCorrected = mainTest != null && mainTest.IsMicroCorrected;
            QFlags = InstrumentService.Instance.GetQFlags(tests);
            IsCurrentTest = isCurrent; //根据实际应用场景来判断是否是当前实验

            ModelReportType = reportType;
            // Printable when at least one test has a type the report type prints and also has an
            // analysis time. For example, if the report prints only Crp and the only Crp test has
            // no AnalyzeTime, IsPrintable is false even if other tests have times.
            TestType[] testTypes = ReportTypeHelper.GetPrintTests(reportType);
            IsPrintable = tests.Any(t => testTypes.Contains(t.Type) && t.AnalyzeTime.HasValue);

            // The first ThirdPartyScanning test is used only if it implements
            // IThirdPartyScanningTest. Otherwise the as-cast yields null and no model is built.
            IThirdPartyScanningTest thirdPartyScanningTarget = tests.FirstOrDefault(t => t.Type == TestType.ThirdPartyScanning) as IThirdPartyScanningTest;
            ThirdPartyScanningTest = thirdPartyScanningTarget == null ? null : new ThirdPartyScanningTestModel(thirdPartyScanningTarget);
        }

        /// <summary>
        /// Sorts the list in place by the main AnalyseInfo time. Models with no time come first and
        /// compare equal to each other. For example, times null, 10:00 and 09:00 end up ordered
        /// null, 09:00, 10:00.
        /// </summary>
        internal static void SortByAnalyzeTime(List<TestModel> testModels)
        {
            testModels.Sort((x, y) =>
            {
                if (!x.AnalyseInfo.AnalyseTime.HasValue && y.AnalyseInfo.AnalyseTime.HasValue)
                    return -1;
                if (x.AnalyseInfo.AnalyseTime.HasValue && !y.AnalyseInfo.AnalyseTime.HasValue)
                    return 1;
                if (!x.AnalyseInfo.AnalyseTime.HasValue && !y.AnalyseInfo.AnalyseTime.HasValue)
                    return 0;

                return DateTime.Compare(x.AnalyseInfo.AnalyseTime.Value, y.AnalyseInfo.AnalyseTime.Value);
            });
        }

        /// <summary>
        /// 获取当前样本的检测模式
        /// </summary>
        private void GetAnalyseMode()
        {
            // Takes the counted mode of the main, CRP and SAA infos, using empty text for any null
            // info. It joins them into one mode string and converts that to display text.
            string normalMode = AnalyseInfo == null ? string.Empty : AnalyseInfo.CountedAnalyzeMode;
            string crpMode = this.CrpAnalyseInfo == null ? string.Empty : this.CrpAnalyseInfo.CountedAnalyzeMode;
            string saaMode = SaaAnalyseInfo == null ? string.Empty : SaaAnalyseInfo.CountedAnalyzeMode;
            string modes = AnalyzeModeWords.JoinMode(normalMode, crpMode, saaMode);
            AnalyseModeText = AnalyzeModeWords.GetText(modes);
        }

        [DataMember]
        public bool IsCurrentTest { get; set; }

        [DataMember]
        public ReportType ModelReportType { get; set; }

        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public string crpTestId { get; set; }

        [DataMember]
        public string saaTestId { get; set; }


        [DataMember]
        public AnalyseInfo AnalyseInfo { get; set; }

        [DataMember]
        public MicroCheckVerifyInfo MicroCheckVerifyInfo { get; set; }//Enhancement 2272: Manual Identification for the Abnormal Samples

        [DataMember]
        public string AnalyseModeText { get; set; }

        [DataMember]
        public CrpAnalyseInfo CrpAnalyseInfo { get; set; }

        [DataMember]
        public AnalyseInfo SaaAnalyseInfo { get; set; }

        [DataMember]
        public SmearAnalyseInfo SmearAnalyseInfo { get; set; }

        [DataMember]
        public SmearResult SmearResult { get; set; }

        [DataMember]
        public GraphData GraphData { get; set; }

        [DataMember]
        public List<GraphDataType> GraphDataTypes { get; set; }

        [DataMember]
        public List<GraphDataType> ResearchGraphDataTypes { get; set; }

        [DataMember]
        public List<GraphDataType> ReportGraphDataTypes { get; set; }

        [DataMember]
        public List<ParamModel> Parameters { get; set; }

        [DataMember]
        public List<AbnormalAlert> FlagAlarms { get; set; }//Flag2
        [DataMember]
        public bool IsMicroCorrected { get; set; }

        //Flag3
        [DataMember]
        public List<QFlagValue> QFlags { get; set; }

        /// <summary>
        /// Set only by the constructor, which copies the main test's cached graphics, or null when
        /// there is no main test.
        /// </summary>
        [DataMember]
        public Dictionary<GraphDataType, byte[]> AllGraphics { get; private set; }

        [DataMember]
        public List<string> TestIds { get; set; }

        /// <summary>
        /// 是否已经分析过且完成
        /// </summary>
        [DataMember]
        public bool IsPrintable { get; set; }

        [DataMember]
        public ThirdPartyScanningTestModel ThirdPartyScanningTest { get; set; }
    }

    [DataContract(Namespace = "http://quavito.labxpert.example/", IsReference = true)]
    public class ThirdPartyScanningTestInfo
    {
        public ThirdPartyScanningTestInfo(string analyseMode, string signOperator, DateTime? signTime, string resultComment)
        {
            AnalyseMode = analyseMode;
            SignOperator = signOperator;
            SignTime = signTime;
            ResultComment = resultComment;
        }

        [DataMember]
        public string SignOperator { get; set; }
        [DataMember]
        public DateTime? SignTime { get; set; }
        [DataMember]
        public string AnalyseMode { get; set; }
        [DataMember]
        public string ResultComment { get; set; }
    }
}
