/*
 * Re-runs auto classification after a sample ID change, compares each affected report's state
 * before and after, and raises the sample-audited and sample-arrived notifications. It also queues
 * auto-print entries into per-type lists when that print type is enabled, and deep-copies those
 * lists on request. It writes a user log entry for successful micro audits and builds the auto
 * comment texts. The private wrapper classes pair each kind of analyzer result with the sample it
 * came from. Static tables keyed by test type pick how a result is built and how it is merged into
 * a PrepareSampleState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;
using Quavito.Hematology.DiskManagement;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp
    {
        #region Auto print sample info

        /// <summary>
        /// Takes a state snapshot of each sample report whose type matches some result's test type,
        /// runs AutoClassify, then takes a second snapshot of the same report objects. A report
        /// counts as auto-audited only when it was not Reported before and is Reported after. For
        /// example, UnCompletedAudited then Reported counts, but Reported then Reported does not.
        /// isTransmit is whatever AutoClassify reports.
        /// </summary>
        private void EnsureAutoClassifyAfterModifySampleID(IAnalyzer analyzer, PrepareSampleState state, IList<AnalyzerResultBase> results, out bool isTransmit)
        {
            // The out parameter must be set before the early return; a rejected call reports
            // false.
            isTransmit = false;
            ISample sample = state == null ? null : state.Sample;
            // The early return happens before the try block, so invalid input is not logged by the
            // finally clause.
            if (null == state || null == sample || null == results)
            {
                return;
            }


            bool hasAutoAuditReport = false, autoClassifyRes = false;

            try
            {
                // 因后续步骤中，会使用AutoClassify功能，自动删除和并入其他已有的Report
                // 故此处需要缓存结果中含有结果队列的Report项目，并缓存其状态
                List<IReport> reportsInSampleAndResultMeet = sample.Reports
                    .Where(r => results.Any(rt => rt.TestType.GetReport() == r.Type))
                    .ToList();
                // The state values must be captured before AutoClassify, because AutoClassify can
                // change, delete or merge these reports in place.
                var preSampleStates = reportsInSampleAndResultMeet
                    .ToDictionary(r => r, r => r.State);

                // Every result contributes its test type, so this list can hold the same type more
                // than once.
                var sampleAutoClassifyStatus = ReportService.Instance.PrepareAutoClassifyStatusForModifySampleID(sample, results.Select(r => r.TestType).ToList());
                // The result is used only in the final log line; the return path does not depend
                // on it.
                autoClassifyRes = ApplicationsHelper.AutoClassify(analyzer
                    , sampleAutoClassifyStatus, state.RecentReexamTests, state.History
                    , Libcommport.AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO, out isTransmit);

                // The second snapshot reuses the first list, so a report that AutoClassify removed
                // from the sample is still compared through its own object.
                var postSampleStates = reportsInSampleAndResultMeet
                    .ToDictionary(r => r, r => r.State);


                // 检查AutoClassify后，是否有自动审结的项目存在
                Dictionary<IReport, bool> autoAuditStatusCollection = new Dictionary<IReport, bool>();
                foreach (var item in reportsInSampleAndResultMeet)
                {
                    // Both dictionaries are built from the same list, so each lookup finds its
                    // key; None is only a fallback.
                    var autoReportStatePre = preSampleStates.ContainsKey(item) ? preSampleStates[item] : SampleState.None;
                    var autoReportStatePost = postSampleStates.ContainsKey(item) ? postSampleStates[item] : SampleState.None;

                    bool isManualAudited = autoReportStatePre == SampleState.Reported;

                    bool isAutoAudited = autoReportStatePost == SampleState.Reported;

                    if (!isManualAudited
                        &&
                        isAutoAudited)
                    {
                        // 并且该项目状态变更为人工审结已打印，且该项目属于本次推送的
                        autoAuditStatusCollection[item] = true;
                    }
                }
                // True when at least one matched report moved into Reported during this call.
                hasAutoAuditReport = autoAuditStatusCollection.Any(p => p.Value);

                // 触发血样已审结 和 血样已到达
                ReportService.Instance.NotifySampleAudited(state.Sample,
                    autoAuditStatusCollection.Where(p => p.Value).Select(p => p.Key.Type).ToList());
                // The arrived notification gets the distinct report types of all results, whatever
                // the audit outcome.
                ReportService.Instance.NotifySampleArrived(state.Sample,
                    results.Select(r => r.TestType.GetReport()).Distinct().ToList());
            }
            finally
            {
                // Runs on success and on exceptions, which are not caught here, so the flags show
                // how far the method got.
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.EnsureAutoClassifyAfterModifySampleID:finished, state is {0}, hasAutoAuditReport is {1}, autoClassifyRes is {2}."
                    , state, hasAutoAuditReport, autoClassifyRes);
            }
        }


        /// <summary>
        /// Handles a new auto-print event. Events with missing args, info or sample are logged and
        /// dropped. Waiting-micro entries must also pass the IVD serial-number filter on the
        /// sample's latest analyze info. Every other type is queued directly.
        /// </summary>
        private void OnAutoPrintSampleInfoAdded(object sender, SampleAutoPrintEventArgs args)
        {
            if (null == args || null == args.AutoPrintSampleInfo || null == args.Sample)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.OnAutoPrintSampleInfoAdded:fail, args is {0}, args.AutoPrintSampleInfo is {1}, args.Sample is {2}."
                    , args, null == args ? null : args.AutoPrintSampleInfo, null == args ? null : args.Sample);
                return;
            }

            // Only the waiting-micro print type is filtered by analyzer serial number.
            if (args.AutoPrintSampleInfo.AutoPrintType == AutoPrintType.SampleWaitingMicro)
            {
                var analyzeInfo = (args.Sample as IAnalyzeSample).GetLatestAnalyzeInfo();
                if (!ApplicationsHelper.MeetIvdFilter(this.FilterSerialNos, analyzeInfo))
                {
                    return;
                }
            }
            this.AddAutoPrintSampleInfo(args.AutoPrintSampleInfo);
        }


        /// <summary>
        /// Each entry goes into the list for its print type, and only while that type's flag is
        /// set. An entry whose type is disabled or unmatched is silently dropped.
        /// </summary>
        private void AddAutoPrintSampleInfo(AutoPrintSampleInfo info)
        {
            if (null == info)
            {
                return;
            }

            // The three queues are changed while holding a lock on this instance.
            lock (this)
            {
                if (this.isArrivedPrint && info.AutoPrintType == AutoPrintType.SampleArrived)
                {
                    this.sampleArrivedAutoPrintInfos.Add(info);
                }

                if (this.isAuditedPrint && info.AutoPrintType == AutoPrintType.SampleAudited)
                {
                    this.sampleAuditedAutoPrintInfos.Add(info);
                }

                if (this.isWaitingMicroPrint && info.AutoPrintType == AutoPrintType.SampleWaitingMicro)
                {
                    this.sampleWaitingMicroPrintInfos.Add(info);
                }
            }
        }

        /// <summary>
        /// Clones each entry so later changes to the copies do not touch the queued originals. A
        /// null or empty input returns a new empty list, never null.
        /// </summary>
        private List<AutoPrintSampleInfo> CopyAutoPrintSampleInfo(List<AutoPrintSampleInfo> infos)
        {
            List<AutoPrintSampleInfo> copyInfos = new List<AutoPrintSampleInfo>();

            if (null == infos || 0 >= infos.Count)
            {
                return copyInfos;
            }

            foreach (AutoPrintSampleInfo info in infos)
            {
                copyInfos.Add((AutoPrintSampleInfo)info.Clone());
            }

            return copyInfos;
        }

        #endregion

        #region Log

        /// <summary>
        /// Writes a user log entry only when the audit results hold this report's type and that
        /// result succeeded. Any other case is traced and skipped.
        /// </summary>
        private void PostAuditRecordMicroAuditLog(IReport report, Dictionary<ReportType, OperateResult> auditResultCollection)
        {
            if (!auditResultCollection.ContainsKey(report.Type) || !auditResultCollection[report.Type].IsAuditSuccess())
            {
                // The whole dictionary is logged as its key/value pairs joined with '+'.
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.PostAuditRecordMicroAuditLog: fail, report is {0}, auditResultCollection is {1}, report.Type is {2}."
                    , report, string.Join("+", auditResultCollection.ToArray()), report.Type);
                return;
            }

            string auditType = string.Empty;

            // The log's operation label depends on the report's current state. UnCompletedAudited
            // means an in-advance validation, ManualAudited or AutoAudited means a manual
            // validation, and any other state means a microscopic validation.
            switch (report.State)
            {
                case SampleState.UnCompletedAudited:
                    auditType = ResManager.GetStrOrId("IDS_VALIDATE_SAMPLE_IN_ADVANCE");
                    break;
                case SampleState.ManualAudited:
                case SampleState.AutoAudited:
                    auditType = ResManager.GetStrOrId("IDS_SAMPLE_FLOW_MANUAL_VALIDATE");
                    break;
                default:
                    auditType = ResManager.GetStrOrId("IDS_CMD_MICROSCOPIC_VALIDATION");
                    break;
            }

            // The detail text is the localized template filled with the owning sample's ID, its
            // analysis time and its item type string.
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(this.context),
                                   LogType.OtherLog, auditType,
                                   string.Format(ResManager.GetStrOrId("IDS_TABVIEW_MICROAUDIT_SAMPLE_LOG"),
                                    (report.Owner).SampleInfo.SampleID,
                                   report.Owner.SampleAnalyzeTime, LogHelper.GetItemTypeString((report.Owner).SampleInfo.ItemType)),
                                   LogHelper.GetAccessLevel(this.context));
        }

        #endregion

        #region Auto comment

        /// <summary>
        /// Builds exactly two entries. The micro-check text goes through the resource lookup, while
        /// the reexam text is used exactly as stored in the specification.
        /// </summary>
        private Dictionary<SystemAutoRemarkType, string> GetAutoCommentDic()
        {
            var dic = new Dictionary<SystemAutoRemarkType, string>();

            AutoCommentSpecification comment = ApplicationsHelper.GetAutoCommentSpecification();

            dic[SystemAutoRemarkType.MircroCheckAudit] = ResManager.GetStrOrId(comment.MicroSampleAutoComment);
            dic[SystemAutoRemarkType.ReexamAudit] = comment.ReexamSampleAutoComment;

            return dic;
        }


        /// <summary>
        /// A blood-routine result that also records the sample it came from; the patient, audit,
        /// formatting and expand parts are fresh empty objects.
        /// </summary>
        private class ModifyAnalyzerResult : AnalyzerResult, IModifyAnalyzerResult
        {
            private ISample originSample;

            public ISample OriginSample
            {
                get { return originSample; }
            }

            public ModifyAnalyzerResult(ISample srcOriginSample, AnalyseInfo srcAnalyzeInfo, SampleInfo srcSampleInfo
                , Parameters srcParameters, AbnormalAlarm srcAlarms, GraphData srcGraphData)
                : base(srcAnalyzeInfo, srcSampleInfo, new PatientInfo(), new ReportAuditInfo(), srcParameters, srcAlarms, srcGraphData, new AnalyzerResultFormattingParam(), new SampleExpandInfo())
            {
                this.originSample = srcOriginSample;
            }
        }

        /// <summary>
        /// A CRP result that also records the sample it came from.
        /// </summary>
        private class ModifyAnalyzerCrpResult : AnalyzerCrpResult, IModifyAnalyzerResult
        {
            private ISample originSample;

            public ISample OriginSample
            {
                get { return originSample; }
            }

            public ModifyAnalyzerCrpResult(ISample srcOriginSample, SampleInfo srcSampleInfo, Parameters srcParameters
                , AbnormalAlarm srcAlarms, CrpAnalyseInfo srcAnalyzeInfo)
                : base(srcSampleInfo, srcParameters, srcAlarms, srcAnalyzeInfo)
            {
                this.originSample = srcOriginSample;
            }
        }

        /// <summary>
        /// A smear result that also records the sample it came from.
        /// </summary>
        private class ModifyAnalyzerSmearResult : AnalyzerSmearResult, IModifyAnalyzerResult
        {
            private ISample originSample;

            public ISample OriginSample
            {
                get { return originSample; }
            }

            public ModifyAnalyzerSmearResult(ISample srcOriginSample, SampleInfo srcSampleInfo, SmearResult srcResult
                , SmearAnalyseInfo srcAnalyzeInfo, ItemSource srcItemSource
                 )
                : base(srcSampleInfo, srcResult, srcAnalyzeInfo, srcItemSource)
            {
                this.originSample = srcOriginSample;
            }
        }

        /// <summary>
        /// An HbA1c result that also records the sample it came from.
        /// </summary>
        private class ModifyAnalyzerA1cResult : AnalyzerA1cResult, IModifyAnalyzerResult
        {
            private ISample originSample;

            public ISample OriginSample
            {
                get { return originSample; }
            }

            public ModifyAnalyzerA1cResult(ISample srcOriginSample, AnalyseInfo srcAnalyzeInfo, SampleInfo srcSampleInfo
                , Parameters srcParameters, AbnormalAlarm srcAlarms, GraphData srcGraphData)
                : base(srcAnalyzeInfo, srcSampleInfo, srcParameters, srcAlarms, srcGraphData)
            {
                this.originSample = srcOriginSample;
            }
        }

        /// <summary>
        /// A third-party scanning result that also records the sample it came from. It uses the
        /// default base constructor and sets its parts afterwards.
        /// </summary>
        private class ModifyAnalyzerHemaScanningResult : AnalyzerThirdPartyScanningResult, IModifyAnalyzerResult
        {
            private ISample originSample;

            public ISample OriginSample
            {
                get { return originSample; }
            }

            public ModifyAnalyzerHemaScanningResult(ISample srcOriginSample, AnalyseInfo srcAnalyzeInfo, SampleInfo srcSampleInfo
                , PatientInfo srcPatientInfo, IThirdPartyScanningTest srcThirdPartyScanningTest)
            {
                this.originSample = srcOriginSample;
                this.AnalyseInfo = srcAnalyzeInfo;
                this.SampleInfo = srcSampleInfo;
                this.PatientInfo = srcPatientInfo;
                // Called after the analyze, sample and patient info are assigned, so the fill step
                // sees this object fully set up.
                ReportService.Instance.FillThirdPartyScanningResult(srcThirdPartyScanningTest, this);
            }
        }

        private class ModifyAnalyzerSaaResult : AnalyzerSaaResult, IModifyAnalyzerResult
        {
            private ISample originSample;

            public ISample OriginSample
            {
                get { return originSample; }
            }

            /// <summary>
            /// An SAA result that also records the sample it came from.
            /// </summary>
            public ModifyAnalyzerSaaResult(ISample srcOriginSample, SampleInfo srcSampleInfo
                , Parameters srcParameters, AbnormalAlarm srcAlarms, AnalyseInfo srcAnalyzeInfo)
                : base(srcSampleInfo, srcParameters, srcAlarms, srcAnalyzeInfo)
            {
                this.originSample = srcOriginSample;
            }
        }

        #endregion
        private partial class SampleIDModifyInfo
        {
            private ISample sample;
        }

        /// <summary>
        /// Maps each supported test type to the function that builds its result from a test and
        /// sample info. A test type missing from this table has no creator.
        /// </summary>
        private static readonly Dictionary<TestType, Func<ITest, SampleInfo, AnalyzerResultBase>> analyzeResultCreators =
            new Dictionary<TestType, Func<ITest, SampleInfo, AnalyzerResultBase>>
            {
                { TestType.BloodRoutine, ToNonInfoAnalyzerResult },
                { TestType.Crp, ToNonInfoAnalyzerCrpResult},
                { TestType.Smear, ToNonInfoAnalyzerSmearResult },
                { TestType.HbA1c, ToNonInfoAnalyzerA1cResult},
                { TestType.ThirdPartyScanning, ToNonInfoAnalyzerHemaScanningResult},
                { TestType.SAA, ToNonInfoAnalyzerSaaResult},
            };

        /// <summary>
        /// Maps each test type to how its result is merged into the prepare state. Blood routine,
        /// CRP and smear go through PrepareSample after a cast to their result type. HbA1c,
        /// third-party scanning and SAA go through PrepareMultipleResultsSample with the result's
        /// own SampleInfo and a new empty PatientInfo.
        /// </summary>
        private static readonly Dictionary<TestType, Action<PrepareSampleState, AnalyzerResultBase, ITube>> resultMergers =
            new Dictionary<TestType, Action<PrepareSampleState, AnalyzerResultBase, ITube>>
            {
                { TestType.BloodRoutine, (state, r, tube) => ApplicationsHelper.PrepareSample(state, r as AnalyzerResult, tube) },
                { TestType.Crp, (state, r, tube) => ApplicationsHelper.PrepareSample(state, r as AnalyzerCrpResult, tube) },
                { TestType.Smear, (state, r, tube) => ApplicationsHelper.PrepareSample(state, r as AnalyzerSmearResult, tube) },
                { TestType.HbA1c, (state, r, tube) =>  ApplicationsHelper.PrepareMultipleResultsSample(state, tube, (r as AnalyzerA1cResult).SampleInfo, new PatientInfo(),r) },
                { TestType.ThirdPartyScanning, (state, r, tube) =>  ApplicationsHelper.PrepareMultipleResultsSample(state, tube, (r as AnalyzerThirdPartyScanningResult).SampleInfo, new PatientInfo(),r) },
                { TestType.SAA, (state, r, tube) =>  ApplicationsHelper.PrepareMultipleResultsSample(state, tube, (r as AnalyzerSaaResult).SampleInfo, new PatientInfo(),r) },
            };

        /// <summary>
        /// A test type counts as an assay when it has parameters.
        /// </summary>
        private static bool IsAssayTest(TestType t) { return t.HasParam(); }
        private static bool IsCBCTest(ITest t) { return t.Type == TestType.BloodRoutine; }

        /// <summary>
        /// Maps a parameter name to its test type, then to that test type's report type.
        /// </summary>
        private static ReportType ParamToReport(string param) { return ParaNameWords.GetParamTestType(param).GetReport(); }
    }
}
