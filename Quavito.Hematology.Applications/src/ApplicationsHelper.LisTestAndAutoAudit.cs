/*
 * Helpers on this static class turn sample records into abnormal-sample models, apply LIS test
 * results to stored samples with CRP correction, run prompt and auto-audit rules, write history
 * entries, and find or create the sample that an analyzer result belongs to. ReceiveLisTest and
 * PrepareMatchSample both take the per-sample-ID lock from the report service, so the query, match
 * and store steps for one sample ID never overlap between them. Most methods gather their
 * intermediate results in locals declared before a try block and write them to the trace log in
 * finally, some only on failure, so early returns are logged too. History helpers write through
 * ISampleHistory.UpdateResult with an action kind, a detail, an actor name and a time.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using HematologyResManager = Quavito.Hematology.Utility.ResManager;

namespace Quavito.Hematology.Applications
{
	internal static partial class ApplicationsHelper
	{
		/// <summary>
		/// 转换
		/// </summary>
		public static AbnormalSampleModel ToAnormalSampleModel(this ISampleSummary sample, out bool getAnalyzeInfoFail)
		{
			// The out flag is cleared first so that every exit leaves it defined; only a sample
			// without a latest test sets it to true.
			getAnalyzeInfoFail = false;

			// A null sample returns null with the flag still false, so callers can tell a missing
			// sample apart from a sample whose analysis information could not be read.
			if (sample == null)
			{
				return null;
			}

			TestSummary lastestTest = sample.LastestTest;
			// The position is copied from the latest test's rack and tube fields, so it is null
			// exactly when there is no latest test.
			TubePosition tubePosition = lastestTest == null ? null : new TubePosition()
			{
				RackID = lastestTest.RackID,
				TubeID = lastestTest.TubeID,
				RackCode = lastestTest.RackCode,
				RackIdentifier = lastestTest.RackIdentifier
			};
			if (tubePosition == null)
			{
				getAnalyzeInfoFail = true;
				return null;
			}

			// A missing analyze time becomes DateTime.MinValue in the model instead of staying
			// null.
			DateTime? analyzeTime = lastestTest.AnalyzeTime;
			AbnormalSampleModel samplemodel = new AbnormalSampleModel
			{
				Identifier = sample.Identifier,
				SampleId = sample.SampleID,
				SuggestSampleId = GetSuggestSampleId(sample),
				DispatchTubePosition = tubePosition,
				TubePos = tubePosition.GetTubePosString(),
				RakcIndex = tubePosition.RackID,
				AnalyzeTime = !analyzeTime.HasValue ? DateTime.MinValue : analyzeTime.Value,
				AnalyzeModes = sample.AllAnalyzedMode,
				InstrumentSerialNo = lastestTest.InstrumentSerialNo
			};

			return samplemodel;
		}


		/// <summary>
		/// Applies an incoming LIS test to the sample with the same ID on the current work day,
		/// corrects its CRP result when the match calls for it, stores the sample, and sends any
		/// corrected CRP tests straight on.
		/// </summary>
		public static void ReceiveLisTest(AnalyzerResultEventArgs e)
		{
			// Only the event and its Result are checked here; SampleInfo and SampleExpandInfo are
			// read on the next lines.
			if (e == null
				|| e.Result == null)
			{
				GenericLogger<TraceLogger>.RecordInfo("ApplicationHelper.ReceiveLisTest, e = {0}", e);
				return;
			}

			ISample querySample = null;
			MatchLisResult matchLisRes = MatchLisResult.InvalidOperation;
			string sampleId = e.Result.SampleInfo.SampleID;
			string lisTestId = e.Result.SampleExpandInfo.LisTestID;
			bool updateSampleRes = false;
			ITest crpTest = null;
			IAnalyzer analyzer = null;
			bool needCorrect = false;
			CorrectSampleCrpResult correctRes = null;
			// isSuccess gates the detail log in finally, which is written only while it is true:
			// early returns for a missing repository or sample keep it true and are logged, the
			// correction-limit path sets it false, and the normal path ends with it equal to
			// needCorrect.
			bool isSuccess = true;

			try
			{
				ISampleRepository reps = (ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample));

				if (reps == null)
				{
					GenericLogger<TraceLogger>.RecordInfo("ApplicationsHelper.ReceiveLisTest: reps is null");
					return;
				}

				// The lock object comes from the report service keyed by sample ID, the same lock
				// PrepareMatchSample takes.
				object sampleLock = ((IReportPreparationService)ReportService.Instance).GetSampleLock(sampleId);

				// The lock covers the query, the match, the CRP correction and the update, so
				// PrepareMatchSample never changes the sample while they run.
				lock (sampleLock)
				{
					//根据样本id获取样本
					querySample = reps.Query(WorkDayHelper.ComputeWorkDay(Utility.DateTimeHelper.Now), sampleId, ItemType.Blood);

					if (querySample == null)
					{
						return;
					}

					//将样本信息刷到收到的结果上 for cbcOnly_diff_tnc
					e.Result.SampleInfo = querySample.SampleInfo;

					//判断是否已经超过最大纠正次数
					if (querySample.ReachMaxLisCorrectCount())
					{
						bool setStateRes = querySample.SetAppStatus("ReceiveLisTest.CorrectOverflowed", true, false);

						// The message is written only when setting the status failed.
						GenericLogger<TraceLogger>.RecordInfoIf(!setStateRes, "ReceiveLisTest:correct {0} reached limit count.", querySample);

						isSuccess = false;

						return;
					}

					//进行匹配
					matchLisRes = querySample.Match(lisTestId, e.Result.TestParameters);

					//如果成功匹配，需要进行CRP的纠正，否则更新结果后发送
					if (matchLisRes == MatchLisResult.Refreshed)
					{
						//如果开启样本无效，则不进行crp纠正
						if (!SampleDataHelper.IsSampleInvalid(sampleId))
						{
							//获取样本中的CRP分析
							crpTest = querySample.GetCurrentTest(TestType.Crp);

							//需要判断仪器上是否有CRP分析结果，有的话更新样本，没有的话不处理
							needCorrect = crpTest != null && crpTest.AnalyseInfo.AnalyseTime.HasValue;

							if (needCorrect)
							{
								analyzer = GetLastestCountAnalyzer(querySample);

								//crp纠正
								correctRes = SampleOperateService.Instance.CorrectSampleCrp(analyzer, querySample, sampleId);
							}
						}

						//匹配成功就更新样本信息
						updateSampleRes = UpdateSample(querySample, OperateType.Default);
					}
					else if (matchLisRes == MatchLisResult.Repeated)
					{
						//非阴性质控和背景样本不进行NTC纠正
						needCorrect = (!SampleDataHelper.IsSampleInvalid(sampleId)) && SampleOperateService.Instance.NeedCorrectCrp(querySample);

						if (needCorrect)
						{
							analyzer = GetLastestCountAnalyzer(querySample);

							//先进行NTC纠正
							correctRes = SampleOperateService.Instance.CorrectSampleCrp(analyzer, querySample, sampleId);
						}

						bool hasCorrectedCrp = correctRes != null && correctRes.HasCorrectedCrp;

						// A Repeated match writes the sample only when a CRP value was really
						// corrected; otherwise the update counts as successful without a write.
						updateSampleRes = hasCorrectedCrp ? UpdateSample(querySample, OperateType.Default) : true;
					}
				}

				//如果是CRP并且结果已经修改，发送结果
				List<ITest> sendTests = correctRes == null ? null : correctRes.CorrectOKCrpTests;

				sendTests = sendTests == null ? new List<ITest>() : sendTests;
				if (sendTests.Count > 0)
				{
					// Only the tests the correction marked as corrected are sent, followed by the
					// corrected-CRP notification on the sample.
					DirectTransmitSample(querySample, sendTests);

					querySample.NotifyLisCorrectedCrp();
				}

				isSuccess = needCorrect;
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfoIf(isSuccess,
					"ApplicationHelper.ReceiveLisTest, querySample = {0}, sampleId = {1}, crpTest = {2}, analyzer = {3}, needCorrect = {4}, matchRes = {5}, updateSampleRes is {6}, lisTestId is {7}",
					querySample, sampleId, crpTest, analyzer, needCorrect, matchLisRes, updateSampleRes, lisTestId);
			}
		}

		/// <summary>
		/// 执行提示规则
		/// </summary>
		public static bool RunPrompt(ISample sample, ReportType report, Lazy<IPatient> patient, RunRuleOptions options)
		{
			// Null sample or options return false, while a report with no prompt specialist
			// returns true because there is no rule to run.
			if (sample == null || options == null)
			{
				return false;
			}

			ISpecialist promptSpecialist = ActiveSpecialistService.Instance.GetPromptSpecialist(sample, report);

			if (promptSpecialist == null)
			{
				return true;
			}

			// The lazy patient is evaluated only when a prompt specialist exists.
			IPatient patientValue = patient == null ? null : patient.Value;

			return RuleRouteService.Instance.RunPrompt(report, sample, patientValue, promptSpecialist, options);
		}

		static string GetSuggestSampleId(ISampleSummary sampleSummary)
		{
			ISample sample = WorkDaySamplesQuerier.Instance.GetSample(sampleSummary);

			if (sample == null)
			{
				return string.Empty;
			}

			IAnalyzer analyzer = AnalyzerActivateService.Instance.GetLastestCountAnalyzer(sample);

			if (analyzer == null)
			{
				return string.Empty;
			}

			ITube tube = AnalyzeService.Instance.FindTube(analyzer, sample);

			if (tube == null)
			{
				return string.Empty;
			}

			return tube.SuggestScanCode;
		}

		/// <summary>
		/// Recomputes critical flags for the tests of the given report types, skipping background
		/// samples and direct-transmit QC samples; in those cases the lazy patient and options are
		/// never evaluated.
		/// </summary>
		static void TryMarkCriticalSample(ISample sample, IList<ReportType> reportTypes, ILis lis,
			Lazy<IPatient> patient, Lazy<RunRuleOptions> options)
		{
			string sampleID = string.Empty;
			bool sampleIsBackground = false;
			bool sampleIsQCSample = false;
			IPatient patientValue = null;
			RunRuleOptions optionsValue = null;

			try
			{
				sampleID = sample.SampleID;
				sampleIsBackground = sample.IsBackground;

				sampleIsQCSample = lis.IsDirectTransmitQcSample(sampleID);

				bool needCalculateFlags = !sampleIsBackground && !sampleIsQCSample;

				if (!needCalculateFlags)
				{
					return;
				}

				patientValue = patient.Value;

				optionsValue = options.Value;

				// Only effective reports whose type is in the list are checked; for example, two
				// matching reports whose current tests hold 3 and 0 parameters pass only the first
				// test on.
				var reports = sample.EffectiveReports.Where(r => reportTypes.Contains(r.Type));

				List<ITest> checkedTests = reports.SelectMany(r => r.CurrentTests).ToList();
				List<ITest> checkTests = new List<ITest>();

				foreach (ITest test in checkedTests)
				{
					Parameters parameterList = test.Parameters;

					// Tests with null or empty parameters are left out, so they never reach
					// CalculateAndResetCriticalFlag.
					bool analyzeParam = parameterList != null && parameterList.Count > 0;

					if (analyzeParam)
					{
						checkTests.Add(test);
					}
				}

				CalculateAndResetCriticalFlag(sample, checkTests, patientValue, optionsValue);
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfo("ApplicationsHelper.TryMarkCriticalSample:finished, sample is {0}, lis is {1}, sampleID is {2}, isBackground is {3}, isQCSample is {4}, patientValue is {5}, optionsValue is {6}.",
					sample, lis, sampleID, sampleIsBackground, sampleIsQCSample, patientValue, optionsValue);
			}
		}

		/// <summary>
		/// 执行自动审核
		/// </summary>
		static bool AutoAuditSample(ISample sample, ReportType reportType, Lazy<IPatient> patientContainer,
			Lazy<RunRuleOptions> optionsContainer, ISampleHistory history, string signature, List<ReportType> autoAuditingReports)
		{
			ISpecialist specialist = null;
			IPatient patient = null;
			RunRuleOptions options = null;
			bool isInvalid = false;
			SampleState reportState = SampleState.None;
			SampleInfo sampleInfo = null;
			bool isBackground = false;
			bool isDirectTransmitQCSample = false;
			bool setAutoAuditRes = false;
			bool setReportRes = false;
			bool runPromptRes = false;
			bool runRes = false;
			bool addRouteRes = false;
			bool isAutoAudit = false;
			bool addAutoAuditActionRes = false;
			bool isSuccess = false;

			try
			{
				isInvalid = sample.IsInvalid;

				reportState = sample.GetReportState(reportType);

				// An invalid sample is only moved to waiting for manual audit and counts as
				// handled, with isSuccess left false in the log.
				if (isInvalid)
				{
					sample.SetWaitManualAudit(reportType);

					return true;
				}

				SampleManagementConfig sampleAutoConfig = ConfigProvider.ReadConfig<SampleManagementConfig>();
				AutoCommType autoCommType = sampleAutoConfig.SampleAutoCommType;
				bool simplePass = reportState == SampleState.Completed;
				// isInvalid is already false here, so dontAudit is simply whether the report state
				// is Completed.
				bool dontAudit = isInvalid ? false : simplePass;

				// Work continues only when the report is Completed or the configured mode is
				// AutoCommWithoutAudit; in any other case the method returns true without running
				// rules.
				if (!dontAudit && autoCommType != AutoCommType.AutoCommWithoutAudit)
				{
					isSuccess = true;

					return true;
				}

				patient = patientContainer.Value;
				options = optionsContainer.Value;
				specialist = ActiveSpecialistService.Instance.GetSpecialist(reportType, AnalyzerActivateService.Instance.InstrumentTypes, sample);
				sampleInfo = sample.SampleInfo;
				isBackground = sample.IsBackground;
				isDirectTransmitQCSample = IsDirectTransmitQCSample(sampleInfo.SampleID);

				//混匀质控样本禁止自动审核
				if (isDirectTransmitQCSample)
				{
					// Direct-transmit QC samples skip the rules: they get the auto-audit
					// signature, the report is set and the sample is resolved, and true is
					// returned even if those calls fail.
					setAutoAuditRes = sample.SetAutoAudit(reportType, signature);
					setReportRes = sample.SetsReport(reportType);
					sample.Resolve(ResolvedState.Resolved);

					isSuccess = setAutoAuditRes && setReportRes;

					return true;
				}

				// The prompt result is only logged; it does not change the return value.
				runPromptRes = RunPrompt(sample, reportType, patientContainer, options);

				string autoAuditStartNodeId = ActiveSpecialistService.Instance.GetAutoAuditStartNodeId();

				runRes = RuleRouteService.Instance.Run(reportType, sample, patient, specialist, history, options, autoAuditStartNodeId);

				// Routes are added to the history only after a successful run.
				addRouteRes = runRes && AddRoute(history.Routes);

				isAutoAudit = BloodRoutineGraphConsts.IsAutoAudit(autoAuditStartNodeId);

				if (specialist != null)
				{
					// An auto-audit history action needs both a specialist and a start node that
					// counts as auto-audit; its detail holds the analyze modes of the report's
					// current tests.
					if (isAutoAudit)
					{
						IReport report = sample.GetReport(reportType);
						string reportAnalyzeMode = report == null ? string.Empty : GetReportAnalyzeModes(report.CurrentTests);
						addAutoAuditActionRes = history.TryAddAutoAuditAction(new HistoryActionDetail(reportType, reportAnalyzeMode), signature);
					}
				}

				if (autoAuditingReports != null)
				{
					// The caller's list collects the report types whose rule run succeeded.
					if (runRes)
					{
						autoAuditingReports.Add(reportType);
					}
				}

				if (!runRes)
				{
					return false;
				}

				isSuccess = true;

				return true;
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfo("ApplicationsHelper.AutoAuditSample:finished, sample is {0}, history is {1}, specialist is {2}, patient is {3}, options is {4}, isInvalid is {5}, reportState is {6}, signature is {7}, sampleInfo is {8}, isBackground is {9}, isQCSample is {10}, setAutoAuditRes is {11}, setReportRes is {12}, runPromptRes is {13}, runRes is {14}, addRouteRes is {15}, isAutoAudit is {16}, addAutoAuditActionRes is {17}, isSuccess is {18}.",
					sample, history, specialist, patient, options, isInvalid, reportState, signature, sampleInfo, isBackground, isDirectTransmitQCSample, setAutoAuditRes, setReportRes, runPromptRes, runRes, addRouteRes, isAutoAudit, addAutoAuditActionRes, isSuccess);
			}
		}

		/// <summary>
		/// 添加血样采集时间和送检时间
		/// </summary>
		static void AddSampleSubmissionTime(ISample sample, ISampleHistory history)
		{
			TATInfo tatInfo = null;
			SampleInfo sampleInfo = null;
			bool hasAnalyzeHistory = false;
			bool updateCollectHistoryRes = false;
			bool updateSubmissionHistoryRes = false;
			bool isSuccess = false;

			try
			{
				if (sample == null || history == null)
				{
					return;
				}

				tatInfo = ConfigProvider.ReadConfig<TATInfo>();
				sampleInfo = sample.SampleInfo;
				// Collection and submission times are written only while the history has no
				// Analyzed or Smear entry yet, so they are added before the first analysis entry.
				hasAnalyzeHistory = history.HasHistory(SampleDoneAction.Analyzed) || history.HasHistory(SampleDoneAction.Smear);

				DateTime? sampleTime = sampleInfo.SampleTime;

				bool needUpdateCollect = !hasAnalyzeHistory && tatInfo.UseCollectTime && sampleTime.HasValue;
				// A step that is not needed counts as success, and the short circuit keeps
				// sampleTime.Value from being read when it is null; for example, UseCollectTime
				// true with no SampleTime skips the call and yields true.
				updateCollectHistoryRes = !needUpdateCollect || history.UpdateResult(new HistoryActionDetail(),
					SampleDoneAction.Collect, string.Empty, sampleTime.Value);

				DateTime? submissionTime = sampleInfo.SubmissionTime;

				bool needUpdateSubmission = !hasAnalyzeHistory && tatInfo.UseSignTime && submissionTime.HasValue;
				// The submission entry uses the Sign action with the submitter as actor.
				updateSubmissionHistoryRes = !needUpdateSubmission || history.UpdateResult(new HistoryActionDetail(),
					SampleDoneAction.Sign, sampleInfo.Submiter, submissionTime.Value);

				isSuccess = updateCollectHistoryRes && updateSubmissionHistoryRes;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo("ApplicationsHelper.AddSampleSubmissionTime:fail, sample is {0}, history is {1}, tatInfo is {2}, sampleInfo is {3}, hasAnalyzeHistory is {4}, updateCollectHistoryRes is {5}, updateSubmissionHistoryRes is {6}, isSuccess is {7}.",
						sample, history, tatInfo, sampleInfo, hasAnalyzeHistory, updateCollectHistoryRes, updateSubmissionHistoryRes, isSuccess);
				}
			}
		}

		/// <summary>
		/// 添加分析历史
		/// </summary>
		static void AddAnalyzeHistory(ISampleHistory history, List<ITest> matchedTests)
		{
			if (matchedTests == null || matchedTests.Count <= 0)
			{
				return;
			}

			// If any matched test carries smear analysis info the entry is recorded as Smear, but
			// only the first test's report type and analysis info are used in either case.
			bool hasSmearFlash = matchedTests.Exists(t => t.AnalyseInfo is SmearAnalyseInfo);

			if (hasSmearFlash)
			{
				AddAnalyzeHistory(history, matchedTests[0].Type.GetReport(), matchedTests[0].AnalyseInfo, true);
			}
			else
			{
				AddAnalyzeHistory(history, matchedTests[0].Type.GetReport(), matchedTests[0].AnalyseInfo);
			}
		}

		/// <summary>
		/// 添加分析历史
		/// </summary> 
		static void AddAnalyzeHistory(ISampleHistory history, ReportType reportType,
			AnalyseInfoBase analyzeInfo, bool smear = false)
		{
			string instrumentName = string.Empty;
			bool updateRes = false;
			bool isSuccess = false;

			try
			{
				if (history == null || analyzeInfo == null)
				{
					return;
				}

				DateTime? analyzeTime = analyzeInfo.AnalyseTime;

				// Without an analyze time nothing is written, and the finally block logs it as a
				// failure.
				if (!analyzeTime.HasValue)
				{
					return;
				}

				instrumentName = analyzeInfo.InstrumentName;

				// When the analysis info has no instrument name, one is looked up from the serial
				// number.
				if (string.IsNullOrEmpty(instrumentName))
				{
					instrumentName = GetInstrumentName(analyzeInfo.InstrumentSerialNo);
				}

				updateRes = history.UpdateResult(new HistoryActionDetail(reportType, analyzeInfo.AnalyseMode),
					smear ? SampleDoneAction.Smear : SampleDoneAction.Analyzed,
					instrumentName, analyzeTime.Value);

				isSuccess = updateRes;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo("ApplicationsHelper.AddanalyzeHistory:fail, history is {0}, analyzeInfo is {1}, instrumentName is {2}, updateRes is {3}, isSuccess is {4}.",
						history, analyzeInfo, instrumentName, updateRes, isSuccess);
				}
			}
		}

		/// <summary>
		/// 添加LIS查询失败历史记录
		/// </summary>
		static void AddLisQueryFailHistory(ISample sample)
		{
			ISampleHistory history = null;
			// The time is taken when the method starts and is the time stored on the entry.
			DateTime now = DateTimeHelper.Now;
			bool updateHistoryRes = false;
			bool isSuccess = false;

			try
			{
				if (sample == null)
				{
					return;
				}

				history = PrepareSampleHistory(sample);

				if (history == null)
				{
					return;
				}

				// The entry uses the QueryOrder action with a resource string as its actor.
				updateHistoryRes = history.UpdateResult(
					new HistoryActionDetail(),
					SampleDoneAction.QueryOrder,
					HematologyResManager.GetStrOrId("IDS_TITLE_LIST_STATE"),
					now);

				// isSuccess is set whatever UpdateResult returned, so the failure log fires only
				// for a null sample or history.
				isSuccess = true;
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ApplicationsHelper.AddLisQueryFailHistory:fail, sample is {0}, history is {1}, updateHistoryRes is {2}.",
					sample, history, updateHistoryRes);
			}
		}

		/// <summary>
		/// Finds or creates the stored sample for an analyzer result under the sample-ID lock: a
		/// non-background result is matched into the sample related to the tube, or else into the
		/// repository sample for the work day of its analyze time; if none exists, a new sample is
		/// created from the result and added. A background sample that already exists for the same
		/// ID, instrument and time is returned as it is, leaving matchedTest null. Returns null
		/// when the result has no analyze time, the repository is missing or the add fails; the
		/// match outcome is only logged.
		/// </summary>
		static ISample PrepareMatchSample(AnalyzerResult result, ITube relateTube, out ITest matchedTest)
		{
			object sampleLock = null;
			matchedTest = null;

			DateTime? analyzeTime = null;
			ISampleRepository reps = null;
			string sampleId = string.Empty;
			ItemType type = ItemType.None;
			ISample querySample = null;
			ISample addSample = null;
			MatchResult mRes = MatchResult.NotMatch;
			bool actionRes = false;
			bool addRes = false;
			bool isSuccess = false;
			bool isAbnormal = false;

			try
			{
				AnalyseInfo analyseInfo = result.AnalyzeInfo;

				SampleInfo sampleInfo = result.SampleInfo;

				PatientInfo patientInfo = result.PatientInfo;

				ReportObservationInfo observationInfo = result.ObservationInfo;

				Parameters tmpParams = result.TestParameters;

				AbnormalAlarm tmpAlarms = result.Alarms;

				GraphData graphData = result.GraphData;

				analyzeTime = analyseInfo.AnalyseTime;

				// The analyze time is required because the work day for the lookup is computed
				// from it.
				if (!analyzeTime.HasValue)
				{
					return null;
				}

				sampleId = sampleInfo.SampleID;

				type = sampleInfo.ItemType;

				reps = (ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample));

				if (reps == null)
				{
					return null;
				}

				sampleLock = ((IReportPreparationService)ReportService.Instance).GetSampleLock(sampleId);

				lock (sampleLock)
				{
					bool isBackground = SampleDataHelper.IsBackground(sampleId);

					ISample relateSample = AnalyzeService.Instance.FindRelateSample(relateTube, sampleId, type);

					// A related sample found through the tube takes priority over the repository
					// query, except for background samples.
					if (!isBackground && relateSample != null)
					{
						mRes = relateSample.Match(sampleInfo, analyseInfo, tmpParams, tmpAlarms, graphData, IsReportLatestResult(), out matchedTest);

						addSample = relateSample;
					}
					else
					{
						querySample = isBackground ? null : reps.Query(WorkDayHelper.ComputeWorkDay(analyzeTime.Value), sampleId, type);

						if (querySample != null)
						{
							mRes = querySample.Match(sampleInfo, analyseInfo, tmpParams, tmpAlarms, graphData, IsReportLatestResult(), out matchedTest);

							addSample = querySample;
						}
						else
						{
							if (isBackground)
							{
								addSample = WorkDaySamplesQuerier.Instance.FindBackGroudSample(WorkDayHelper.ComputeWorkDay(analyzeTime.Value), sampleId, analyseInfo.InstrumentSerialNo, analyzeTime.Value, type);

								if (addSample != null)
								{
									GenericLogger<TraceLogger>.RecordInfo("ApplicationsHelper.PrepareMatchSample: repeat background sample, analyzeTime is {0}, sampleID is {1}, instrumentSerialNo is {2}, analyzeTime is {3}, projectType is {4}.",
										analyzeTime.Value, sampleId, analyseInfo.InstrumentSerialNo, analyzeTime.Value, type);

									return addSample;
								}
							}

							// A new sample's creation time is set to the analyze time, not the
							// current time.
							sampleInfo.CreateTime = analyzeTime.Value;

							bool isDirectTransmitQCSample = IsDirectTransmitQCSample(sampleInfo.SampleID);

							addSample = SampleFactory.Instance.Create(sampleInfo, patientInfo, observationInfo, analyseInfo, graphData, tmpParams, tmpAlarms, isDirectTransmitQCSample);
							// The new sample's first test is reported as the matched test.
							matchedTest = addSample.Tests[0];


							addRes = reps.Add(addSample);

							if (!addRes)
							{
								return null;
							}
						}
					}

					isSuccess = true;

					return addSample;
				}
			}
			finally
			{
				GenericLogger<TraceLogger>.RecordInfo(
					 "ApplicationsHelper.PrepareMatchSample:finished, result is {0}, matchedTest is {1}, analyzeTime is {2}, reps is {3}, sampleID is {4}, querySample is {5}, ret is {6}, matchRes is {7}, addRes is {8}, isSuccess is {9}, isAbnormal is {10}, relateTube is {11}.",
					 result, matchedTest, analyzeTime, reps, sampleId, querySample, addSample, mRes, addRes, isSuccess, isAbnormal, relateTube);
			}
		}
	}
}
