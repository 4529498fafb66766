/*
 * Adds computed views over the data-contract fields, selecting entries from Reports, Tests and
 * AnalyzeTests by report type and by each test's IsCurrentTest flag. Most lookups go through
 * GetReportCurrentTest, which picks the first current test of a report type. GetCurrentTests walks
 * ValidReportTypes, so results come in that list's order: BloodRoutine, then HbA1c. Several
 * methods return an empty array, empty string or None when a backing array or object is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
	public partial class SampleModelDto
	{
		#region 公共接口
		/// <summary>
		/// 样本状态
		/// </summary>
		public SampleState SampleState
		{
			get 
			{ 
				// Only the first BloodRoutine report decides the state; HbA1c reports are ignored.
				// A null Reports array or no BloodRoutine report gives SampleState.None.
				var report = Reports != null? Reports.FirstOrDefault(r => r.Type == ReportType.BloodRoutine):null;
				return report==null ? SampleState.None : report.State;
			}
		}
		/// <summary>
		/// 当前血常规的测试信息
		/// </summary>
		public TestModel CurrentTest
		{
			get { return GetReportCurrentTest(ReportType.BloodRoutine);}			
		}

		/// <summary>
		/// 当前糖化的测试信息
		/// </summary>
		public TestModel CurrentA1cTest
		{
			get { return GetReportCurrentTest(ReportType.HbA1c); }
		}

		/// <summary>
		/// 支持的样本类型
		/// </summary>
		public static List<ReportType> ValidReportTypes = new List<ReportType>
					{ 
						ReportType.BloodRoutine,
						ReportType.HbA1c
					};

		/// <summary>
		/// 不同报告类型对应的检测项目显示的先后顺序
		/// </summary>
		public static Dictionary<ReportType,TestType[]> ReportBloodModeTests = CollectionAdditory
						.CreateDictionary<ReportType, TestType[]>(new object[]
						{
						ReportType.BloodRoutine,new TestType[]{TestType.BloodRoutine,TestType.Crp,TestType.SAA},
						ReportType.HbA1c,new TestType[]{TestType.HbA1c},
						});

		/// <summary>
		/// 获取测试项目的BloodMode
		/// </summary>
		/// <param name="tests">测试项目</param>
		public static List<BloodMode> GetBloodModes(IList<TestModel> tests)
		{
			// Only tests whose ModelReportType has an entry in ReportBloodModeTests contribute.
			// For each listed TestType that has an analysis with an AnalyseTime, that analysis's
			// BloodMode is added, so duplicates are kept. A BloodRoutine test with analysed
			// routine and CRP parts adds two entries.
			if (tests == null)
			{
				return new List<BloodMode>();
			}

			var bloodModes = new List<BloodMode>();
			foreach (var test in tests)
			{
				var key = test.ModelReportType;
				if (ReportBloodModeTests.ContainsKey(key))
				{
					var relatedTypes = ReportBloodModeTests[key];
					foreach (var type in relatedTypes)
					{
						var analyze = test.GetAnalyzeInfo(type);
						if (analyze != null && analyze.AnalyseTime != null)
						{
							bloodModes.Add((BloodMode)analyze.BloodMode);
						}
					}
				}
			}
			return bloodModes;
		}

		public static List<ReportType> GetOrderedReportType(List<ReportType> reportTypes)
		{
			// A null or empty input is returned as-is, not as a new list. Any other input gives a
			// new list in ValidReportTypes order, dropping types not in that list: [HbA1c,
			// BloodRoutine] becomes [BloodRoutine, HbA1c].
			if (reportTypes == null || reportTypes.Count == 0)
			{
				return reportTypes;
			}

			return ValidReportTypes.Where(r => reportTypes.Contains(r)).ToList();
		}
		/// <summary>
		/// 获取样本的所有测试者
		/// </summary>
		/// <returns>测试者名称</returns>
		public string GetAllReportTesters()
		{			
			// The separator used to join tester names is read from the resource key IDS_COMMA.
			string mh = ResManager.GetStrOrId("IDS_COMMA");

			var reports = Reports;
			List<string> testers = new List<string>();
			if (reports != null)
			{
				// Report types are taken from Reports, so only current tests of types that have a
				// report are searched. Routine, CRP and SAA testers are all collected, and empty
				// names are skipped.
				var results = GetCurrentTests(reports.Select(r=>r.Type).ToList()).ToList();
				foreach (var result in results)
				{
					if (result.AnalyseInfo != null && !string.IsNullOrEmpty(result.AnalyseInfo.Tester))
					{
						testers.Add(result.AnalyseInfo.Tester);
					}

					if (result.CrpAnalyseInfo != null && !string.IsNullOrEmpty(result.CrpAnalyseInfo.Tester))
					{
						testers.Add(result.CrpAnalyseInfo.Tester);
					}

					if (result.SaaAnalyseInfo != null && !string.IsNullOrEmpty(result.SaaAnalyseInfo.Tester))
					{
						testers.Add(result.SaaAnalyseInfo.Tester);
					}

				}                
			}
			// Distinct keeps first-seen order, so a tester who ran both the routine and the CRP
			// part is listed once.
			return string.Join(mh, testers.Distinct());
		}

		public string GetAllReportAuditers()
		{
			var reports = Reports;
			// When Reports is null, the null sequence is passed on to the helper unchanged.
			var auditers = reports?.Select(r => r.AuditInfo.Auditer);
			return SampleDisplayHelper.GetAllReportAuditers(auditers);
		}

		/// <summary>
		/// 获取当前涉及的报告类别
		/// </summary>
		/// <devdoc>目前对应于当前测试类型</devdoc>
		public ReportType[] GetCurrentReportTypes()
		{
			// A null CurrentTests gives an empty array. Keys outside ValidReportTypes are never
			// returned.
			return ValidReportTypes.Where(rt => CurrentTests != null && CurrentTests.ContainsKey(rt)).ToArray();
		}
		/// <summary>
		/// 获取样本当前有效的检测项目类别
		/// </summary>
		public ReportType[] GetEffectiveReportType()
		{
			// Merges the current report types with the types tied to remaining items, removes
			// duplicates and sorts by enum value.
			return GetCurrentReportTypes().Concat(SampleOperateModel.RemainItemsRelatedReportTypes).Distinct().OrderBy(r => r).ToArray();           
		}
		/// <summary>
		/// 获取已审核的测试类型
		/// </summary>
		public ReportType[] GetAuditedReportTypes(List<ReportType> reportTypes)
		{
			if (Reports == null)
			{
				return new ReportType[0];
			}

			// Only types with a current, analysed test are considered, so an audited report of an
			// unanalysed type is not returned.
			var analyzedReportTypes = GetAnalyzedReportTypes(reportTypes);

			var analyzedReports = Reports.Where(r => analyzedReportTypes.Contains(r.Type));
			return analyzedReports.Where((r => r.IsAudited)).Select(r => r.Type).ToArray();
    }

    /// <summary>
    /// 获取需要确认审核的报告类型
    /// </summary>
    /// <returns>需要确认审核的报告类型，如果不存在，则为空数组</returns>
    public ReportType[] GetNeedConfirmAuditReportTypes(List<ReportType> reportTypes)
    {
      if (Reports == null)
      {
        return new ReportType[0];
      }

      var analyzedReportTypes = GetAnalyzedReportTypes(reportTypes);

      var analyzedReports = Reports.Where(r => analyzedReportTypes.Contains(r.Type));
      // Same analysed-type filter as GetAuditedReportTypes, but this keeps reports whose finish
      // has not been confirmed.
      return analyzedReports.Where(r => !r.IsReportFinishConfirm).Select(r => r.Type).ToArray();
    }

    /// <summary>
    /// 获取已检测的报告类型
    /// </summary>
    /// <param name="reportTypes">报告类型</param>
    /// <returns>已检测的报告类型</returns>
    public ReportType[] GetAnalyzedReportTypes(List<ReportType> reportTypes)
		{
			if (AnalyzeTests == null)
			{
				return new ReportType[0];
			}

			// The reportTypes argument must be non-null once AnalyzeTests exists, because Contains
			// is called on it. A test counts only if it is current and has an AnalyseTime.
			var analyzedTestModels = AnalyzeTests.Where(t => t.IsCurrentTest && t.AnalyseTime.HasValue && reportTypes.Contains(t.ReportType));
			return analyzedTestModels.Select(m => m.ReportType).Distinct().ToArray();
		}
		/// <summary>
		/// 获取当前测试类型的检测项目
		/// </summary>
		public TestModel[] GetCurrentTests(List<ReportType> reportTypes)
		{
			// A null or empty filter means every valid type. Requested types outside
			// ValidReportTypes are ignored.
			var types = reportTypes == null || reportTypes.Count <= 0 ? ValidReportTypes : ValidReportTypes.Where(r => reportTypes.Contains(r));
			var testModels = types.Select(rt => GetReportCurrentTest(rt)).Where(t => t != null);
			return testModels.ToArray(); 
		}
		/// <summary>
		/// 获取当前测试类型的所有参数类型
		/// </summary>
		public ParamModel[] GetCurrentParameters(List<ReportType> reportTypes)
		{
			var tests = GetCurrentTests(reportTypes);
			// Tests with a null Parameters array are skipped before the arrays are flattened.
			return tests.Select(t => t.Parameters).Where(p => p != null).SelectMany(p => p).ToArray(); 
		}
		/// <summary>
		/// 获取当前测试类型的所有报警
		/// </summary>
		public AbnormalAlert[] GetCurrentAlarms(List<ReportType> reportTypes)
		{
			var tests = GetCurrentTests(reportTypes);
			return tests.Select(t => t.FlagAlarms).Where(a => a != null).SelectMany(a => a).ToArray();
		}
		/// <summary>
		/// 获取当前检测项目
		/// </summary>
		public TestModel GetReportCurrentTest(ReportType reportType)
		{
			// If several tests are marked current for one report type, the first in array order
			// wins.
			TestModel test = Tests != null ? Tests.FirstOrDefault(r => r.IsCurrentTest && r.ModelReportType==reportType) : null;
			return test;
		}
		/// <summary>
		/// 获取当前检测中需要打印的项目
		/// </summary>
		public TestModel[] GetCurrentPrintTests(List<ReportType> reportTypes)
		{
			var tests = GetCurrentTests(reportTypes);
			return tests.Where(t => t.IsPrintable).ToArray();
		}

		/// <summary>
		/// 获取指定报告类型中指定检测类型最大重测次数
		/// </summary>
		/// <param name="reportType">报告类型</param>
		/// <param name="testTypes">检测类型</param>
		public int GetReportRepeatTestCount(ReportType reportType, List<TestType> testTypes)
		{
			int result = 0;
			if (AnalyzeTests == null)
			{
				return result;
			}
			// Only analysed entries count. Each test type is counted within the report type, and
			// the largest count is returned. Two analysed BloodRoutine entries and one Crp, with
			// testTypes [BloodRoutine, Crp], give max(2, 1) = 2.
			var selected = AnalyzeTests.Where(p=>p!=null && p.AnalyseTime.HasValue).ToList();
			foreach (var tt in testTypes)
			{
				var count = selected.Where(p => p.ReportType == reportType && p.Type == tt).Count();
				result = Math.Max(result, count);
			}
			return result;
		}
		
		/// <summary>
		/// 获取报告类型对应的所有测试对象
		/// </summary>
		/// <param name="reportTypes">报告类型，使用ReportType表示</param>
		public TestModel[] GetReportTests(IList<ReportType> reportTypes)
		{	
			// With no filter, the Tests array itself is returned, so changes to its elements
			// affect this sample. The filtered branch returns a new array.
			if (reportTypes == null || reportTypes.Count <= 0)
			{
				if (Tests != null)
				{
					return Tests;
				}
				return new TestModel[0];
			}

			if (Tests != null)
			{
				var tests = Tests.Where(t => reportTypes.Contains(t.ModelReportType));
				return tests.ToArray();
			}
			return new TestModel[0];			
		}
		/// <summary>
		/// 获取分析模块使用的测试列表，主要用于分析指令的创建
		/// </summary>
		public AnalyzeTestModel[] GetAnalyzeModelTests()
		{
			// This returns the backing array and may be null.
			return AnalyzeTests;
		}
		/// <summary>
		/// 获取当前的第三方扫描信息
		/// </summary>
		public ThirdPartyScanningTestModel GetThirdPartyScanningTest()
		{
			var test = GetReportCurrentTest(ReportType.BloodRoutine);
			// Third-party scanning data comes only from the current blood routine test.
			return test != null ? test.ThirdPartyScanningTest : null;
		}
		/// <summary>
		/// 是否审核或报告
		/// </summary>
		public bool IsAuditedOrReported()
		{
			 // Because this reads SampleState, only the blood routine report's state decides the
			 // result.
			 return this.SampleState == SampleState.AutoAudited ||
				this.SampleState == SampleState.ManualAudited ||
				this.SampleState == SampleState.MicroCheckAudited ||
				this.SampleState == SampleState.Reported ||
				this.SampleState == SampleState.UnCompletedAudited ||
				this.SampleState == SampleState.UnCompletedReported;
   }

	    public string GetDiagnosis()
	    {
		    if (PatientInfo != null)
		    {
			    return PatientInfo.Diagnosis;
		    }

		    // A missing patient gives an empty string rather than null.
		    return string.Empty;
	    }

	    public string GetCurrentBloodRoutineTestIdentifier()
	    {
		    var currentTest = GetReportCurrentTest(ReportType.BloodRoutine);
		    if (currentTest != null)
		    {
			    return currentTest.Identifier;
		    }

		    // An empty string is returned when there is no current blood routine test.
		    return string.Empty;
	    }

        #endregion
    }




}
