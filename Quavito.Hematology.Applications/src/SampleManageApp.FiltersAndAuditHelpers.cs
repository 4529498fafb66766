/*
 * Private helpers of the sample-management app that gather report parameters, detect changed
 * results, fetch history samples, run audits and send audited reports to the active LIS. Audit and
 * PartialAudit read the logged-in user's signature from the shared context and pass it to
 * ReportService. CommAfterAudit checks the auto-comm setting and then calls Comm, and IsCommOk
 * reduces Comm's per-report results to one pass or fail. Comm writes a Reported action into the
 * sample history for each report that was sent Ok. CalcChangedParams compares two parameter sets
 * by name, formatting doubles to a fixed digit count so that only visible differences count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications {
    internal partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp {
        #region Param Filter
        // 查找测试项
        private static List<string> GetAllReportParam(InstrumentType instrumentType)
        {
            // Starts empty so that the Union calls below build a distinct set; if neither lookup
            // returns items, the method gives an empty list, never null.
            IEnumerable<string> uniqueParamRange = new List<string>();

            // Asks for report-use parameters of blood items for the single given instrument type,
            // with cell series None.
            List<ParamUseType> pus = new List<ParamUseType>() { ParamUseType.RePort };
            List<InstrumentType> its = new List<InstrumentType>() { instrumentType };
            List<CellSeriesType> css = new List<CellSeriesType>() { CellSeriesType.None };
            List<string> uniqueRes = InstrumentService.Instance.GetParams(pus, its, css, ItemType.Blood);
            List<string> extraRes = InstrumentService.Instance.GetParams(pus, its, css, ItemType.Blood);
            // Each non-empty lookup is merged with Union, which drops duplicate names and keeps
            // first-seen order; null or empty lookups are skipped.
            if (uniqueRes != null && uniqueRes.Count > 0)
            {
                uniqueParamRange = uniqueParamRange.Union(uniqueRes);
            }
            if (extraRes != null && extraRes.Count > 0)
            {
                uniqueParamRange = uniqueParamRange.Union(extraRes);
            }
            return uniqueParamRange.ToList();
        }

        /// <summary>
        /// Returns true when a result differs as displayed. Two doubles are compared after
        /// formatting with the unit-conversion entry for this name and unit, so values that format
        /// to the same text count as unchanged. Two non-doubles are compared by their string form.
        /// A double paired with a non-double always counts as changed.
        /// </summary>
        private static bool IsChangedParamResult(string paramName, string unit, object orgResult, object result)
        {
            if (orgResult is double && result is double) // double
            {
                double orgRes = (double)orgResult;
                double res = (double)result;
                // funcInfo is null when no entry matches the name and unit, and it is passed to
                // FormatParamValue as it is.
                UnitConvertInfo funcInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(p => p.ParamName == paramName && p.Unit == unit);
                if (ParamObject.FormatParamValue(funcInfo, orgRes) != ParamObject.FormatParamValue(funcInfo, res)) // 结果不相同
                {
                    return true;
                }
            }
            else if (!(orgResult is double) && !(result is double)) // string
            {
                // Precondition: neither value is null, since ToString is called on both.
                if (orgResult.ToString() != result.ToString()) // 结果不相同
                {
                    return true;
                }
            }
            else // 不同类型
            {
                return true;
            }
            return false;
        }

        #endregion

        #region History Filter

        // 取得报告所支持的Parameters
        private List<List<string>> GetReportTypesSupportParams(List<ReportType> reportTypes)
        {
            // Keeps only activated instrument types whose report types share at least one type
            // with the requested list.
            List<InstrumentType> instrumentTypes = AnalyzerActivateService.Instance.InstrumentTypes.Where(i => InstrumentTypeHelper.GetReportTypes(i).Intersect(reportTypes).Count() != 0).ToList();

            // When none of the kept types belongs to the blood-routine series, the instruments of
            // the BC60RVet series are added before the lookup.
            if (!instrumentTypes.Any(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i)))
            {
                instrumentTypes.AddRange(InstrumentSerials.BC60RVetSerial.Instruments);
            }
            return InstrumentService.Instance.GetSupportParameters(instrumentTypes);
        }

        /// <summary>
        /// Returns null when reportTypes is null, when none of the types shows history, or when
        /// there is no patient. Otherwise it asks the patient for the history of one report type,
        /// passing 30.
        /// </summary>
        private List<ISample> GetHistorySamples(IPatient patient, ISample sample, List<ReportType> reportTypes)
        {
            if (reportTypes == null)
            {
                return null;
            }
            List<ReportType> rts = reportTypes.Where(r => ReportTypeHelper.IsShowHistory(r)).ToList();
            if (rts.Count == 0)
            {
                return null;
            }
            // Only the first history-showing type is used, in the order of the caller's list.
            ReportType rt = rts[0] ;
            return patient == null ? null : patient.GetHistorySamples(sample, rt, 30);
        }
        #endregion

        #region Audit

        /// <summary>
        /// Audits all given reports in one call. A missing login user or user info gives an empty
        /// signature rather than an error; reports must not be null, since ToArray is called on it.
        /// </summary>
        private Dictionary<ReportType, OperateResult> Audit(List<IReport> reports, ISampleHistory history, UserAuditMethod method, string version, Dictionary<SystemAutoRemarkType, string> remarkDic)
        {
            IUser user = context.LoginUser;
            UserInfo userInfo = user == null ? null : user.UserInfo;
            string signature = userInfo == null ? string.Empty : userInfo.Signature;

            return ReportService.Instance.Audit(method, signature, version, remarkDic, history, reports.ToArray());
        }

        /// <summary>
        /// Uses the same signature lookup as Audit but audits a single report, passing the given
        /// analyze modes, audit time and parameter sets keyed by string.
        /// </summary>
        private OperateResult PartialAudit(ISampleHistory history, IReport report,
                string version, List<string> analyzeModes, DateTime auditTime, Dictionary<string, Parameters> parameters)
        {
            IUser user = context.LoginUser;
            UserInfo userInfo = user == null ? null : user.UserInfo;
            string signature = userInfo == null ? string.Empty : userInfo.Signature;

            return ReportService.Instance.PartialAudit(history, report, version, signature, auditTime, analyzeModes, parameters);
        }

        #endregion

        #region Helper Method

        /// <summary>
        /// Runs prompt rules for every report of the sample. A failure is only logged, and the
        /// remaining reports still run.
        /// </summary>
        private void RunPrompt(ISample sample, Lazy<IPatient> patientContainer, RunRuleOptions options)
        {
            List<IReport> reports = sample.Reports;
            foreach (IReport report in reports)
            {
                bool isSuccess = ApplicationsHelper.RunPrompt(sample, report.Type, patientContainer, options);
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SampleManageApp.RunPrompt:fail, sample is {0}, report is {1}.", sample, report);
            }
        }

        /// <summary>
        /// After test items are revised, reports in the UnCompleted state are treated as newly
        /// added. They go through auto-classification, audit and arrival notices, and direct
        /// transmission when auto-classify leaves isDeliver false. reautoClassify tells the caller
        /// whether this happened.
        /// </summary>
        private void HandleSampleAfterReviseTestItems(IAnalyzer analyzer, ISample sample, AnalyzeModeGroup[] oldmodegroups, out bool reautoClassify)
        {
            // Set first so that the out parameter has a value on every path, including when no
            // report was added.
            reautoClassify = false;

            List<IReport> reports = sample.Reports;
            List<IReport> addReports = reports.Where(r => r.State == SampleState.UnCompleted).ToList();
            if (addReports.Count > 0)
            {
                reautoClassify = true;

                bool isDeliver = false;
                IList<ReportType> reportTypes = addReports.Select(r => r.Type).ToList();
                SampleAutoClassifyStatus autoClassifyStatus = ReportService.Instance.PrepareAutoClassifyStatusForReviseTestItems(sample, reportTypes);
                ApplicationsHelper.AutoClassify(analyzer, autoClassifyStatus, null, ApplicationsHelper.PrepareSampleHistory(sample), AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_MANUAL, out isDeliver);

                // The state is read again after auto-classify, and only reports now in
                // WaitManualAudit are notified as audited.
                List<IReport> normalReports = addReports.Where(r => r.State == SampleState.WaitManualAudit).ToList();//历史窗口修改测试项
                if (normalReports.Count > 0)
                {
                    ReportService.Instance.NotifySampleAudited(sample, normalReports.Select(r => r.Type).ToList());
                }
                // Arrival is notified with the same list, even when that list is empty.
                ReportService.Instance.NotifySampleArrived(sample, normalReports.Select(r => r.Type).ToList());

                if (!isDeliver) //所有测试项都在本检测的情况
                {
                    List<ITest> transmittingTests = SampleOperateService.Instance.GetDirectTransmittingTestsAfterManualReviseTestItems(ConfigProvider.ReadConfig<ServerTransmitConfig>(), sample, addReports);
                    ApplicationsHelper.DirectTransmitSample(sample, transmittingTests, TransmitReason.Default);
                }

                GenericLogger<TraceLogger>.RecordInfo("HandleSampleAfterReviseTestItems:reautoclassify, sample is {0}.", sample);
            }

            // Runs whether or not reports were added. Reports picked by comparing against the old
            // mode groups get another arrival notice.
            List<IReport> printReports = sample.DeterminePrintReportAfterChangingTestItems(oldmodegroups);
            bool isreprint = printReports != null && printReports.Count > 0;
            if (isreprint)
            {
                ReportService.Instance.NotifySampleArrived(sample, printReports.Select(r => r.Type).ToList());
                GenericLogger<TraceLogger>.RecordInfo("HandleSampleAfterReviseTestItems:reprint, sample is {0}.", sample);
            }
        }

        /// <summary>
        /// Returns true without sending anything when sample auto-comm is closed. Otherwise it
        /// sends only this report type and reports whether its result was Ok or NoNeedTransmit.
        /// </summary>
        private bool CommAfterAudit(ISample sample, ReportType reportType, string version, ISampleHistory history)
        {
            SampleManagementConfig cfg = null;
            Dictionary<ReportType, SampleCommResult> commRes = null;
            bool isSuccess = false;
            try
            {
                cfg = ConfigProvider.ReadConfig<SampleManagementConfig>();
                if (cfg.SampleAutoCommType == AutoCommType.AutoCommClosed)
                {
                    isSuccess = true;
                    return true;
                }

                commRes = Comm(sample, new List<ReportType> { reportType }, version, history, TransmitReason.CommAfterAudit);
                isSuccess = IsCommOk(commRes, reportType);
                return isSuccess;
            }
            finally
            {
                // Only failures are logged. This includes a throw from ReadConfig or Comm, because
                // isSuccess is still false at that point.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SampleManageApp.CommAfterAudit:fail, sample is {0}, version is {1}, history is {2}, cfg is {3}, commres is {4}, isSuccess is {5}.",
                    sample, version, history, cfg, commRes, isSuccess);
            }
        }

        private bool IsCommOk(Dictionary<ReportType, SampleCommResult> commResult, ReportType reportType)
        {
            // A null dictionary, or one with no entry for the type, counts as failure.
            if (commResult == null || !commResult.ContainsKey(reportType))
            {
                return false;
            }

            return commResult[reportType] == SampleCommResult.Ok || commResult[reportType] == SampleCommResult.NoNeedTransmit;
        }

        /// <summary>
        /// Sends each requested report type that is also among the sample's effective reports and
        /// returns one result per type sent. Requested types that are not effective get no entry.
        /// </summary>
        private Dictionary<ReportType, SampleCommResult> Comm(ISample sample, List<ReportType> reportTypes, string version, ISampleHistory history, TransmitReason reason)
        {
            if (reportTypes == null)
            {
                // A null list throws. The null checks below instead return InvalidOperation for
                // each requested type.
                throw new ArgumentNullException("reportTypes");
            }
            IUser user = null;
            ILis lis = null;
            bool isSuccess = false;
            ErrorCode error = ErrorCode.Ok;
            try
            {
                user = context.LoginUser;
                lis = LisActivateService.Instance.ActiveLis;
                if (sample == null || user == null || lis == null)
                {
                    return SampleCommResultHelper.FillExceptionResult(reportTypes, SampleCommResult.InvalidOperation);
                }
                ServerTransmitConfig serverTransmitCfg = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                Dictionary<ReportType, SampleCommResult> sampleCommResult = new Dictionary<ReportType, SampleCommResult>();
                reportTypes = sample.EffectiveReports.Select(r => r.Type).Intersect(reportTypes).ToList();
                Dictionary<ReportType, TransmitResult> transmitRes = new Dictionary<ReportType, TransmitResult>();
                foreach (ReportType rt in reportTypes)
                {
                    transmitRes[rt] = SampleOperateService.Instance.ManualTransmit(null, sample, rt, lis, false, serverTransmitCfg, version, reason);
                    // Each outcome is read from the service's last error right after its
                    // ManualTransmit call, before the next report is sent.
                    error = ErrorService.Instance.LastError.Code;
                    sampleCommResult[rt] = SampleCommResultHelper.GetSampleCommResult(error);
                }

                // NoNeedTransmit results are set aside. If no remaining result is Ok, the
                // dictionary is returned without touching history. When every result is
                // NoNeedTransmit the set is empty, All gives true, and it also returns here.
                Dictionary<ReportType, SampleCommResult> notNoNeedSRs = sampleCommResult.Where(p => p.Value != SampleCommResult.NoNeedTransmit).ToDictionary(d => d.Key, d => d.Value);
                if (notNoNeedSRs.Values.All(r => r != SampleCommResult.Ok))
                {
                    return sampleCommResult;
                }
                // Each Ok report gets a Reported action in the history, signed by the current
                // user. It is tagged with the analyze modes of the tests it sent, or an empty mode
                // when the transmit result has no tests. Here history and the user's info must not
                // be null.
                IEnumerable<KeyValuePair<ReportType, SampleCommResult>> ss = sampleCommResult.Where(r => r.Value == SampleCommResult.Ok);
                foreach (KeyValuePair<ReportType, SampleCommResult> s in ss)
                {
                    TransmitResult transmitReturn = !transmitRes.ContainsKey(s.Key) ? null : transmitRes[s.Key];
                    string analyzermode = transmitReturn == null || transmitReturn.CommedTests == null ? string.Empty : ApplicationsHelper.GetReportAnalyzeModes(transmitReturn.CommedTests);

                    history.UpdateResult(new HistoryActionDetail(s.Key, AnalyzeModeWords.JoinMode(analyzermode)), SampleDoneAction.Reported,
                        user.UserInfo.Signature, DateTimeHelper.Now);
                }
                // isSuccess becomes true only on this path, so the early returns above are logged
                // as failures.
                isSuccess = true;
                return sampleCommResult;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SampleManageApp.Comm:fail, sample is {0}, version is {1}, history is {2}, user is {3}, lis is {4}, transmitRes is {5}, error is {6}, isSuccess is {7}.",
                    sample, version, history, user, lis, isSuccess, error, isSuccess);
            }
        }

        // 计算修改的项目
        private Dictionary<string, KeyValuePair<string, string>> CalcChangedParams(ISample sample, Parameters src, Parameters dst)
        {
            // Returns an empty map when any input is null.
            if (sample == null || src == null || dst == null)
            {
                return new Dictionary<string, KeyValuePair<string, string>>();
            }
            // Keys are parameter names and values are old/new text pairs. A side that lacks the
            // parameter is shown as two double-quote characters.
            Dictionary<string, KeyValuePair<string, string>> changedParamAndValues = new Dictionary<string, KeyValuePair<string, string>>();
            foreach (ParamObject srcPara in src) // 遍历原始数据
            {
                UnitConvertInfo info = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(u => u.ParamName == srcPara.Name && u.Unit == srcPara.Unit);
                // The entry's digit count gives a fixed-point format: for example, Digit 2 gives
                // F2, so 5.126 prints as 5.13. With no entry, the empty format falls back to
                // default double text.
                string format = info == null ? string.Empty : string.Format("F{0}", info.Digit);
                string srcValue = srcPara.Result is double ? ((double)srcPara.Result).ToString(format) : srcPara.Result.ToString();

                // Matching is by name only, and if a name repeats, the first match is used.
                ParamObject dstPara = dst.FirstOrDefault(p => p.Name == srcPara.Name); // 查找修改结果中相同的项目
                if (dstPara != null) // 出现在修改结果中
                {
                    // The new value uses the source parameter's format, so a different unit on the
                    // destination side does not change the digit count.
                    string dstValue = dstPara.Result is double ? ((double)dstPara.Result).ToString(format) : dstPara.Result.ToString();
                    if (srcValue != dstValue)
                    {
                        changedParamAndValues[srcPara.Name] = new KeyValuePair<string, string>(srcValue, dstValue);
                    }
                }
                else
                {
                    // A parameter that was removed is paired with the empty quoted placeholder as
                    // its new value.
                    changedParamAndValues[srcPara.Name] = new KeyValuePair<string, string>(srcValue, "\"\"");
                }
            }
            // 遍历修改结果
            foreach (ParamObject dstPara in dst)
            {
                // The second pass adds only parameters found in dst but not in src, formatted with
                // the unit entry of dst's own parameter.
                ParamObject srcPara = src.FirstOrDefault(p => p.Name == dstPara.Name);
                if (srcPara == null) // 未出现在原始数据中
                {
                    UnitConvertInfo info = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(u => u.ParamName == dstPara.Name && u.Unit == dstPara.Unit);
                    string format = info == null ? string.Empty : string.Format("F{0}", info.Digit);
                    string dstValue = dstPara.Result is double ? ((double)dstPara.Result).ToString(format) : dstPara.Result.ToString();
                    changedParamAndValues[dstPara.Name] = new KeyValuePair<string, string>("\"\"", dstValue);
                }
            }
            return changedParamAndValues;
        }

        #endregion
    }
}
