/*
 * Runs per-sample actions for the manage app: manually sending a sample's reports to the active
 * LIS, deleting a sample, editing test parameters and microscopic-check data, and switching a
 * sample's current test. Most methods first return early in exhibit mode. They then load the
 * sample by id, change it through its own methods, and persist it or recalculate flags. Each
 * method keeps local result flags that its finally block reads to choose between a trace log and,
 * for some methods, a user log. Every return path must therefore set those flags before it leaves.
 * Parameter edits also recalculate custom parameters and critical flags, and can retransmit the
 * changed reports.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
	internal partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp
	{
		/// <summary>
		/// Returns one SampleCommResult per report type it handled. Null reportTypes or an empty id
		/// throws. Checks run in this order: null reportTypes, exhibit mode, missing user, empty
		/// id. So with no user, an empty id gets InvalidOperation results and does not throw.
		/// </summary>
		public Dictionary<ReportType, SampleCommResult> Comm(string id, List<ReportType> reportTypes, bool tryDirectTransmit, string version, CommunicationContentType type)
		{
			if (reportTypes == null)
			{
				throw new ArgumentNullException("reportTypes");
			}
			// In exhibit mode every requested type reports Ok and nothing is sent.
			if (ServerMode.Instance.IsExhibitMode)
			{
				return SampleCommResultHelper.FillExceptionResult(reportTypes, SampleCommResult.Ok);
			}
			IUser user = this.context.LoginUser;
			if (user == null)
			{
				GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.Comm:fail, user is {0}.", new object[]
				{
					user
				});
				return SampleCommResultHelper.FillExceptionResult(reportTypes, SampleCommResult.InvalidOperation);
			}
			if (string.IsNullOrEmpty(id))
			{
				throw new ArgumentNullException("id");
			}
			ISample sample = null;
			ILis lis = null;
			bool transmitRes = false;
			bool updateRes = false;
			bool isSuccess = false;
			try
			{
				sample = this.repository.Query(id);
				if (sample == null)
				{
					return SampleCommResultHelper.FillExceptionResult(reportTypes, SampleCommResult.InvalidOperation);
				}
				lis = LisActivateService.Instance.ActiveLis;
				if (lis == null)
				{
					return SampleCommResultHelper.FillExceptionResult(reportTypes, SampleCommResult.InvalidOperation);
				}
				ServerTransmitConfig serverTransmitConfig = ConfigProvider.ReadConfig<ServerTransmitConfig>();
				Dictionary<ReportType, SampleCommResult> sampleCommResults = new Dictionary<ReportType, SampleCommResult>();
				Dictionary<ReportType, ErrorCode> commErrorCodes = new Dictionary<ReportType, ErrorCode>();
				Dictionary<ReportType, TransmitResult> transmitResults = new Dictionary<ReportType, TransmitResult>();
				// Only types the sample has an effective report for are kept. For example, a
				// request for [A, B] on a sample with reports [B, C] handles only B, and A is left
				// out of the result. The early returns above use the unfiltered list.
				reportTypes = reportTypes.Intersect(from p in sample.EffectiveReports
						select p.Type).ToList();
				SampleTransmitOption option = SampleOperateService.Instance.GetManualTransmitOption(type);
				foreach (ReportType reportType in reportTypes)
				{
					// The error code is read from ErrorService right after each ManualTransmit
					// call, so each report type is paired with the outcome of its own
					// transmission.
					transmitResults[reportType] = SampleOperateService.Instance.ManualTransmit(option, sample, reportType, lis, tryDirectTransmit, serverTransmitConfig, version, TransmitReason.Manual);
					ErrorCode errorCode = ErrorService.Instance.LastError.Code;
					commErrorCodes[reportType] = errorCode;
					sampleCommResults[reportType] = SampleCommResultHelper.GetSampleCommResult(errorCode);
				}
				// When no type is Ok, the per-type failures are returned without persisting and
				// are trace-logged. An empty filtered list also lands here, because All is true on
				// an empty set, and it returns an empty dictionary.
				if (sampleCommResults.All((KeyValuePair<ReportType, SampleCommResult> r) => r.Value != SampleCommResult.Ok))
				{
					isSuccess = false;
					return sampleCommResults;
				}
				// If every type ended in a direct transmit, the call counts as success and is
				// user-logged, but the sample is not updated and no history is recorded.
				if (sampleCommResults.All((KeyValuePair<ReportType, SampleCommResult> r) => tryDirectTransmit && commErrorCodes[r.Key] == ErrorCode.DirectTransmit))
				{
					isSuccess = true;
					return sampleCommResults;
				}
				// Persist failure overrides the transmit results: every filtered type is then
				// reported as InvalidOperation.
				updateRes = this.repository.Update(sample);
				if (!updateRes)
				{
					return SampleCommResultHelper.FillExceptionResult(reportTypes, SampleCommResult.InvalidOperation);
				}
				// History is recorded only for Ok types, so a partial success still updates the
				// sample and logs success.
				List<ReportType> successReportTypes = sampleCommResults.Where((KeyValuePair<ReportType, SampleCommResult> r) => r.Value == SampleCommResult.Ok).Select((KeyValuePair<ReportType, SampleCommResult> r) => r.Key).ToList();
				foreach (ReportType rType in successReportTypes)
				{
					var result = transmitResults.ContainsKey(rType) ? transmitResults[rType] : null;
					// The analyze modes come from the tests actually communicated. They are empty
					// when the transmit result or its test list is missing.
					var analyzeModes = result == null || result.CommedTests == null ? string.Empty : ApplicationsHelper.GetReportAnalyzeModes(result.CommedTests);
					this.RecordSampleHistory(rType, sample, SampleDoneAction.Reported, user.UserInfo.Signature, DateTimeHelper.Now, analyzeModes);
				}
				isSuccess = true;
				return sampleCommResults;
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.Comm:fail, id is {0}, version is {1}, sample is {2}, lis is {3}, transmitRes is {4}, updateRes is {5},tryDirectTransmit is {6} isSuccess is {7}.", new object[]
					{
						id,
						version,
						sample,
						lis,
						transmitRes,
						updateRes,
						tryDirectTransmit,
						isSuccess,
					});
				}
				else
				{
					// record user log
					UserLogger.RecordEvent(
						string.Empty,
						LogHelper.GetOperatorStr(this.context),
						LogType.OtherLog,
						ResManager.GetStrOrId("IDS_CMD_SEND_TO_LIS"),
						string.Format(ResManager.GetStrOrId("IDS_TABVIEW_COMM_SAMPLE_LOG_SINGLE"), sample.SampleInfo.SampleID, sample.SampleAnalyzeTime, LogHelper.GetItemTypeString(sample.SampleInfo.ItemType)),
						LogHelper.GetAccessLevel(context));					
				}
			}
		}

		/// <summary>
		/// Deletes a sample on behalf of the logged-in user. Returns NotExist for an unknown id,
		/// otherwise the BeginDelete result when that is not True, False when persisting fails, and
		/// True when all steps succeed.
		/// </summary>
		public OperateResult DeleteSample(string id)
		{
			if (ServerMode.Instance.IsExhibitMode)
			{
				return OperateResult.False;
			}
			IUser user = this.context.LoginUser;
			if (user == null)
			{
				GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.DeleteSample:fail, user is {0}.", new object[]
				{
					user
				});
				return OperateResult.False;
			}
			OperateResult beginDeleteRes = OperateResult.False;
			ISample sample = null;
			
			try
			{
				sample = this.repository.Query(id);
				if (sample == null)
				{
					// The result is assigned inside the return so that the finally block sees it.
					return beginDeleteRes = OperateResult.NotExist;
				}
				beginDeleteRes = sample.BeginDelete(user.UserInfo);
				if (OperateResult.True != beginDeleteRes)
				{
					return beginDeleteRes;
				}

				// Persist delete
				bool ret = this.repository.Delete(sample);
				// When the repository delete fails the method returns False. Otherwise the
				// following loop calls EndRead for this user until it returns false, and only then
				// is True returned.
				if(!ret)
				{
					return beginDeleteRes = OperateResult.False;
				}
				while(sample.EndRead(user.UserInfo));
			 
				return beginDeleteRes = OperateResult.True;
			}
			finally
			{
				// Every result other than True, including NotExist, is only trace-logged.
				if (OperateResult.True != beginDeleteRes)
				{
					GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.BeginDelete:fail, id is {0}, sample is {1},ret is {2}.", new object[]
					{
						id,
						sample,
						beginDeleteRes
					});
				}
				else
				{					
					// record user log
					UserLogger.RecordEvent(
						string.Empty,
						LogHelper.GetOperatorStr(this.context),
						LogType.OtherLog,
						ResManager.GetStrOrId("IDS_SET_DEL_SAMPLE"),
						string.Format(ResManager.GetStrOrId("IDS_TABVIEW_DELETE_SAMPLE_LOG_SINGLE"), sample.SampleInfo.SampleID, sample.SampleAnalyzeTime, LogHelper.GetItemTypeString(sample.SampleInfo.ItemType)),
						LogHelper.GetAccessLevel(context));

					// After a successful delete, the analyzer is found from the serial number in
					// the latest analyze info and the tube is looked up. The tube is then
					// resolved, and only after that is the sample unrelated from it. A failed
					// resolve is logged but does not change the True result.
					var analyzeInfo = sample.GetLatestAnalyzeInfo();
					var analyzer = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(analyzeInfo.InstrumentSerialNo);
					var tube = AnalyzeService.Instance.FindTube(analyzer, sample);
					var resolveTubeRes = AnalyzeService.Instance.ResolveTube(null, tube);
					AnalyzeService.Instance.UnrelateSampleToTube(sample, analyzer);
					if (!resolveTubeRes)
					{
						GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.DeleteSample.SendResolveNotify:fail, id is {0}, sample is {1}.", new object[] { id, sample });
					}
				}
			}
		}

		/// <summary>
		/// Applies edited parameter values to the chosen tests of a sample. New values are
		/// recalculated against the current ones, and the WBC differential sum is checked. The
		/// values are stored per test, and custom parameters and critical flags are refreshed.
		/// Changed values are history-logged, and can be auto-retransmitted. A missing sample
		/// returns a default EditedParamResult.
		/// </summary>
		public EditedParamResult EditTestParameters(string sampleID, List<ParamModel> parameters, List<string> testIds)
		{
			if (ServerMode.Instance.IsExhibitMode)
			{
				return new EditedParamResult();
			}
			bool isSuccess = false;
			EditedParamResult editedRes = new EditedParamResult();
			ISample sample = null;
			Parameters oldWbcParameters = null;
			Dictionary<string, KeyValuePair<string, string>> changedParams = new Dictionary<string,KeyValuePair<string,string>>();
			try
			{
				sample = this.repository.Query(sampleID);
				if (null != sample)
				{
					var tests = sample.GetTestByTestIds(testIds);
					oldWbcParameters = ApplicationsHelper.GetParametersByTest(tests);
					var newWbcParameters = Parameters.Create(parameters);
					newWbcParameters = ParamCalService.ReCalcParams(oldWbcParameters, newWbcParameters);

					// 校验白细胞分类和为100
					editedRes = ParamCalService.CalcWbcSeriesPercent(tests, oldWbcParameters, newWbcParameters);
					// The diff error text is built only when the edited WBC percentages do not add
					// up to one hundred.
					editedRes.DiffEditErrorMsg = editedRes.EditWbcsResult == EditWbcSeriesResult.EditWbcsPercentAndSumNoEqualHundred ? GenerateDiffEditErrorMsg(tests, editedRes.WbcsPercentSum) : string.Empty;

					// 以TestType为key，将Parameters分组
					Dictionary<string, Parameters> dict = new Dictionary<string, Parameters>();
					// Parameters are grouped by the identifier of the first selected test of each
					// TestType that has parameters. Nothing is grouped when the input list is
					// empty.
					var allTestTypes = Enum.GetValues(typeof(TestType)).Cast<TestType>().Where((TestType t) => t.HasParam()).ToList();
					foreach(var testType in allTestTypes)
					{
						var test = tests.FirstOrDefault(t => t.Type == testType);
						var param = Parameters.GetParameters(newWbcParameters, testType);
						if (parameters.Count > 0 && test != null)
						{
							dict.Add(test.Identifier, param);
						}
					}

					// 生成RBC直方图参数数据
					Parameters extraParam = null;
					string extraKey = string.Empty;
					// When no selected test has TestType.Unknown, the Unknown-type subset of the
					// new values, if not empty, is passed as extra parameters. The sample reports
					// the key it stored them under. That key is added to dict so its test is
					// included in the critical-flag recalculation below.
					bool isContainRbc = tests.Exists(t => t.Type == TestType.Unknown);
					if (!isContainRbc)
					{
						var rbcParam = Parameters.GetParameters(newWbcParameters, TestType.Unknown);
						extraParam = rbcParam != null && rbcParam.Count > 0 ? rbcParam : null;
					}
					
					// Processing continues even when the sample edit fails. The flag only decides
					// the final logging and IsSuccess.
					isSuccess = sample.EditTestParameters(dict, extraParam, out extraKey);
					if (!string.IsNullOrEmpty(extraKey) && extraParam != null)
					{
						dict.Add(extraKey, extraParam);
					}
					this.CalculateCustomParams(sample);

					var patient = ApplicationsHelper.QueryPatient(sample);
					var queryTests = sample.Tests.Where(t => dict.ContainsKey(t.Identifier)).ToList();
					var parameter = ConfigProvider.New<CurrentParamUnitConfig>();
					var runRuleOptions = ApplicationsHelper.GetRunRuleOptions(parameter);
					// 重新设置危急值，使新的参数值参与计算
					ApplicationsHelper.CalculateAndResetCriticalFlag(sample, queryTests, patient, runRuleOptions);
					editedRes.IsSuccess = isSuccess;
					// Changes are computed from old against new values. Each key is a parameter
					// name, and the keys drive both retransmission and the history record.
					changedParams =  CalcChangedParams(sample, oldWbcParameters, newWbcParameters);

					// 补传
					var changedReportTypes = changedParams.Keys.Select(param => ReportTypeHelper.GetReport(ParaNameWords.GetParamTestType(param))).Distinct().ToList();
					// Each changed parameter is mapped through its test type to a report type.
					// Only selected tests belonging to those reports are sent, and only when the
					// transmit config has both DirectTransmit and CommAfterEdit enabled.
					if (changedReportTypes.Count > 0)
					{
						var transmitConifg = ConfigProvider.ReadConfig<ServerTransmitConfig>();
						// 符合自动传输定义，满足传输条件，自动传输
						if (transmitConifg != null && transmitConifg.TransmitInfo.DirectTransmit && transmitConifg.TransmitInfo.CommAfterEdit)
						{						
							ApplicationsHelper.DirectTransmitSample(sample,
																	tests.Where(test => changedReportTypes.Contains(ReportTypeHelper.GetReport(test.Type))).ToList(),
																	// TransmitReason.EditWbcDetail指编辑细胞结果
																	TransmitReason.EditParameter);
						}
					}
				}

			}
			finally
			{
				// A parameter history entry is written only when the edit succeeded and at least
				// one value changed.
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.EditTestParameters:fail, id is {0}, isSuccess is {1}. editResult = {2}", new object[] { sampleID, isSuccess, editedRes.ToString() });
				}
				else if (changedParams.Count > 0)
				{
					RecordParamsChange(sample, changedParams);
				}
			}
			return editedRes;
		}
		/// <summary>
		/// Builds the message shown when the WBC differential does not sum to one hundred. It joins
		/// the localized names of the diff parameters with a separator resource, then adds a colon
		/// resource, the sum and a percent resource. For example, a sum of 98.46 is shown as 98.5,
		/// using the current culture.
		/// </summary>
		public static string GenerateDiffEditErrorMsg(List<ITest> queryTests, double wbcsPercentSum)
		{
			if (queryTests == null)
			{
				return string.Empty;
			}
			// The 6-part or other differential layout of the tests decides which parameters are
			// named in the message.
			var is6DCategory = ParamCalService.IsWbc6DCategory(queryTests);
			var diffParameters = ParamCalService.GetDiffParameters(is6DCategory);
			var diffParamStr = string.Join(ResManager.GetStrOrId("IDS_KEYBOARD_KEY_NUMPAD_ADD"), diffParameters.Select(n => ResManager.GetStrOrId(ParaNameWords.GetParamIds(n))));
			
			return string.Format("{0}{1}{2}{3}", diffParamStr,  
													ResManager.GetStrOrId("IDS_COLON_MULTI_LANGUAGE"),
													wbcsPercentSum.ToString("F1", CultureInfo.CurrentCulture),
													ResManager.GetStrOrId("IDS_TITLE_PERCENT"));
		}
		/// <summary>
		/// Recomputes the sample's user-defined parameters from the custom-parameter config and the
		/// current units. Callers run it after changing values so the derived results follow them.
		/// A null sample does nothing.
		/// </summary>
		private void CalculateCustomParams(ISample sample)
		{
			if(sample == null)
			{
				return;
			}
			UserCustomParamConfig config = ConfigProvider.ReadConfig<UserCustomParamConfig>();
			ReportService.Instance.CalculateCustomParams(sample, config, ParamService.Instance.GetCurrentAllParamsUnit());
		}

		/// <summary>
		/// Returns false, with a trace log, when the sample is missing or its edit reports failure.
		/// This method has no exhibit-mode check and writes no user log.
		/// </summary>
		public bool EditMicroCheckVerifyInfo(string sampleID, MicroCheckVerifyInfo microCheckVerifyInfo)
		{
			bool isSuccess = false;
			bool updateRes = false;
			ISample sample = null;
			try
			{
				sample = this.repository.Query(sampleID);
				if (null != sample)
				{
					updateRes = sample.EditMicroCheckVerifyInfo(microCheckVerifyInfo);
					isSuccess = updateRes;
				}
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.MicroCheckVerifyInfo:fail, id is {0}, isSuccess is {1}.", new object[] { sampleID, isSuccess });
				}
			}
			return isSuccess;
		}

		/// <summary>
		/// Replaces the sample's microscopic-check values and, on success, user-logs a summary of
		/// the submitted values. Exhibit mode and a missing sample return false.
		/// </summary>
		public bool EditMicroParameters(string sampleID, List<ParamModel> parameters)
		{
			if (ServerMode.Instance.IsExhibitMode)
			{
				return false;
			}
			bool isSuccess = false;
			bool editRes = false;
			ISample sample = null;			
			try
			{
				sample = this.repository.Query(sampleID);
				if (null != sample)
				{
					editRes = sample.EditMicroParameters(Parameters.Create(parameters));
					isSuccess = editRes;
				}
			}
			finally
			{
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.MicroParameters:fail, id is {0}, isSuccess is {1}.", new object[] { sampleID, isSuccess });
				}
				else
				{
					string maohao = ResManager.GetString("IDS_COLON");
					string douhao = ResManager.GetString("IDS_COMMA");
					StringBuilder builder = new StringBuilder();
					foreach (var item in parameters)
					{
						if ((item.Result != null) && (item.Result.ToString() != string.Empty))
						{
							// A value is parsed as a number and shown with one decimal and a
							// percent sign, so "12" appears as "12.0%". An empty or null value
							// appears as the name and a colon only.
							builder.Append(ResManager.GetStrOrId(MicroCheckParaNameWords.ParamIdsMap[item.Name]) + maohao + double.Parse(item.Result.ToString()).ToString("F1", System.Globalization.CultureInfo.CurrentCulture) + "%" + douhao);
						}
						else
						{
							builder.Append(ResManager.GetStrOrId(MicroCheckParaNameWords.ParamIdsMap[item.Name]) + maohao + douhao);
						}
					}
					if (builder.Length > 0)
					{
						// Drops the final character, which is the separator appended after the
						// last parameter.
						builder.Remove(builder.Length - 1, 1);
					}
					
					// record user log
					UserLogger.RecordEvent(
						string.Empty,
						LogHelper.GetOperatorStr(this.context),
						LogType.OtherLog,
						ResManager.GetStrOrId("IDS_LOG_EDIT"),
						string.Format(ResManager.GetStrOrId("IDS_TABVIEW_MICROMODIFY_SAMPLE_LOG"), sample.SampleInfo.SampleID, sample.SampleAnalyzeTime, LogHelper.GetItemTypeString(sample.SampleInfo.ItemType), builder),
						LogHelper.GetAccessLevel(context));					
				}
			}
			return editRes;
		}

		/// <summary>
		/// Makes testID the sample's current test. It then recalculates critical flags for the
		/// current tests of the report holding that test, followed by custom parameters, and
		/// persists the sample. The result is true only when the update succeeds. If the test is
		/// not found, critical flags are recalculated with an empty test list.
		/// </summary>
		public bool SetCurrentTest(string sampleID, string testID)
		{
			if (ServerMode.Instance.IsExhibitMode)
			{
				return false;
			}
			ISample sample = null;
			bool setCurrentTestRes = false;
			bool updateRes = false;
			bool isSuccess = false;
			try
			{
				sample = ApplicationsHelper.QuerySample(sampleID);
				if (sample == null)
				{
					return false;
				}
				setCurrentTestRes = sample.SetCurrentTest(testID);
				if (!setCurrentTestRes)
				{
					return false;
				}

				var currTest = sample.GetTestByTestIds(new List<string> { testID }).FirstOrDefault();
				var report = currTest != null ? sample.GetReport(ReportTypeHelper.GetReport(currTest.Type)) : null;
				var patient = ApplicationsHelper.QueryPatient(sample);
				var queryTests = report != null ? report.CurrentTests : new List<ITest>();
				var	parameter = ConfigProvider.New<CurrentParamUnitConfig>();
				var	runRuleOptions = ApplicationsHelper.GetRunRuleOptions(parameter);
				ApplicationsHelper.CalculateAndResetCriticalFlag(sample, queryTests, patient, runRuleOptions);
				this.CalculateCustomParams(sample);
				updateRes = this.repository.Update(sample);
				if (!updateRes)
				{
					return false;
				}
				isSuccess = true;
				return true;
			}
			finally
			{
				// Every false return, including a missing sample or a rejected test id, is
				// trace-logged with the intermediate flags.
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.SetCurrentTest:fail, sampleID is {0}, testID is {1}, sample is {2}, setCurrentTestRes is {3}, updateRes is {4}, isSuccess is {5}.", new object[] { sampleID, testID, sample, setCurrentTestRes, updateRes, isSuccess });
				}
			}
		}
	}
}
