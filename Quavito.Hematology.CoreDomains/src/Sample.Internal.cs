/*
 * Holds internal workings of the sample aggregate. Two static tables, keyed by test type, pick how
 * an ordered test is created and how an analyzer result is matched into the sample.
 * UnauditInternal, BeginTAT and NotifyReportSetWaitMicroCheck each lock the sample itself, so they
 * cannot interleave with one another. The shared state they read and write includes operateState,
 * remainTestItems, the reports collection, isMicroChecked and the TAT start time.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    internal partial class Sample : ARWithSnapShot<string, DataSetSnapshot>, ISample, IEntityObjectRoot<string>, IRuleProcessAdapter, IRuleProcessDataAccessor, IAnalyzeSample, ITubeBasicAccess
    {
        #region 模式内部局部委托
        /// <summary>
        /// Signature for the per-type creators: given the sample, the ordered analysis info and an
        /// analysis mode string, it returns the Test to add.
        /// </summary>
        private delegate Test OrderTestCreator(Sample sample, AnalyseInfo orderai, string mode);
        #endregion

        #region OrderTest Create
        /// <summary>
        /// 不同项目及对应的创建TEST的方法；
        /// </summary>
        private static Dictionary<TestType, OrderTestCreator> orderTestCreators
            = new Dictionary<TestType, OrderTestCreator>()
            {
                {TestType.BloodRoutine,
                    (sample,ai,m)=>{
                        // Builds a new AnalyseInfo from the ordered one with AnalyseMode set to
                        // the requested mode, instead of assigning the mode on the passed-in info.
                        var a = new AnalyseInfo(ai) {AnalyseMode = m};
                        // Creators exist only for BloodRoutine, Crp, Smear and HbA1c; BloodRoutine
                        // and HbA1c each get a fresh GraphData.
                        return CreateOrderTestCommon(sample,TestType.BloodRoutine, a, new GraphData());
                    }
                },
                {TestType.Crp,
                    (sample,ai,m)=>{
                        // Crp uses the CrpAnalyseInfo type so that Crp-specific info is carried,
                        // and passes null instead of graph data.
                        var a = new CrpAnalyseInfo(ai) {AnalyseMode = m};
                        return CreateOrderTestCommon(sample,TestType.Crp, a, null);
                    }
                },
                {TestType.Smear,
                    (sample,ai,m)=>{
                        // Smear likewise uses its own info type, SmearAnalyseInfo, and passes no
                        // graph data.
                        var a = new SmearAnalyseInfo(ai) {AnalyseMode = m};
                        return CreateOrderTestCommon(sample,TestType.Smear, a, null);
                    }
                },
                {TestType.HbA1c,
                    (sample,ai,m)=>{
                        var a = new AnalyseInfo(ai) {AnalyseMode = m};
                        return CreateOrderTestCommon(sample,TestType.HbA1c, a, new  GraphData());
                    }
                }
            };
        #endregion

        #region MatchSampleResult
        /// <summary>
        /// 不同类型的项目匹配样本结果的定制的方法的集合；
        /// 这些方法最终返回一个包含必要信息的CommonMatchSampleResultEntry对象；
        /// </summary>
        private static Dictionary<TestType, Func<Sample, AnalyzerResultBase, CommonMatchSampleResultEntry>> matchRoutines =
            new Dictionary<TestType, Func<Sample, AnalyzerResultBase, CommonMatchSampleResultEntry>>()
            {
                {
                    TestType.Smear,
                    (s, r) =>
                       MatchCommon(s, 
                       r as AnalyzerThirdPartyScanningResult,
                            (s_, r_) => CreateEmptyTest(s_, r_),
                            (s_, t, r_,rt) => FillHemaScanningTest(s_, t, r_,rt),
                            1
                            ,false)
                },

                {
                    TestType.Crp,
                    (s, r) =>
                        MatchCommon(s, 
                            r as AnalyzerCrpResult, 
                            (s_, r_) => CreateEmptyTest(s_, r_),
                            (s_, t, r_ ,rt) => FillCrpTest(s_, t, r_,rt), 
                            50,
                            true)
                },

                {
                    TestType.SAA,
                    (s, r) =>
                        MatchCommon(s,
                            r as AnalyzerSaaResult,
                            (s_, r_) => CreateEmptyTest(s_, r_),
                            (s_, t, r_, rt) => FillSaaTest(s_, t, r_, rt),
                            50,
                            true)
                },

                {
                    TestType.HbA1c,
                    (s, r) =>
                        MatchCommon(s,
                            r as AnalyzerA1cResult,
                            (s_, r_) => CreateEmptyTest(s_, r_),
                            (s_, t, r_, rt) => FillA1cTest(s_, t, r_, rt),
                            50,
                            true)
                },
            };
        #endregion

        #region UnAuditInternal
        /// <summary>
        /// Returns one result per requested report type, keyed by that type. A duplicate type in
        /// reportTypes makes ToDictionary throw ArgumentException.
        /// </summary>
        internal ReportsUnauditOperationResult UnauditInternal(
            string version,
            PartialAuditConfig config,
            params ReportType[] reportTypes)
        {
            // These locals sit outside the try so that the finally block can log them on every
            // exit path, including early returns.
            ReportsUnauditOperationResult ret = new ReportsUnauditOperationResult();
            SampleOperateState state = SampleOperateState.Idle;
            var checkVersionOK = false;
            var currentTestItemGroups = string.Empty;

            try
            {
                // Locks the sample itself, the same lock taken by BeginTAT and
                // NotifyReportSetWaitMicroCheck.
                lock (this)
                {
                    #region state invalid
                    state = this.operateState;
                    // While any operation is running, every requested type is answered with
                    // InvalidSample and no report is touched.
                    if (state != SampleOperateState.Idle)
                    {
                        ret.ReportUnauditResults
                            = reportTypes
                             .ToDictionary(t => t, t => OperateResult.InvalidSample);
                        return ret;
                    }
                    #endregion

                    #region checkVersion
                    // The caller's version must pass CheckVersion. Otherwise every type gets
                    // IsEditting, and nothing changes.
                    checkVersionOK = this.CheckVersion(version);
                    if (!checkVersionOK)
                    {
                        ret.ReportUnauditResults
                            = reportTypes
                             .ToDictionary(t => t,
                                           t => OperateResult.IsEditting);
                        return ret;
                    }
                    #endregion

                    #region Real unaudit
                    currentTestItemGroups = this.remainTestItems;
                    // The groups come from the sample's remaining test items, and every report's
                    // Unaudit call receives the same groups.
                    var groups = AnalyzeModeWords.GetGroups(currentTestItemGroups);
                    ret.ReportUnauditResults
                        = reportTypes
                         .ToDictionary(t => t, t => Unaudit(groups, GetReportInternal(t)));

                    //先修正部分审核的信息
                    var isSupportPartialAudit = config != null && config.IsSupportPartialAudit;
                    // Partial parameters are unaudited only when a config is given and it supports
                    // partial audit; without one, UnauditPartialParameters keeps the result
                    // object's initial value.
                    if (isSupportPartialAudit)
                    {
                        ret.UnauditPartialParameters = UnauditParam(reportTypes);
                    }

                    // For example, with Routine and Crp requested, if only Routine returns True,
                    // the sample still counts as unaudited, and UpdateVersion runs once.
                    var isUnauditSuccess =
                        ret.ReportUnauditResults.Any(r => r.Value == OperateResult.True)
                        || ret.UnauditPartialParameters;
                    //如果至少1个取消了全部审核，或者某项目取消了部分审核，则更新样本版本号
                    if (isUnauditSuccess)
                    {
                        UpdateVersion();
                    }
                    #endregion
                    return ret;
                }
            }
            finally
            {
                // Any result other than True triggers the log, so the InvalidSample and IsEditting
                // early returns are logged too. An empty reportTypes logs nothing.
                var isUnauditSampleFail =
                    ret.ReportUnauditResults.Any(p => p.Value != OperateResult.True);
                GenericLogger<TraceLogger>.RecordInfoIf(isUnauditSampleFail,
                    "Sample.Unaudit:fail, this is {0}, config is {1}, ret is {2}, "
                  + "opstate is {3}, checkVersionOK is {4}, currentTestItems is {5}.",
                  this, config, ret, state, checkVersionOK, currentTestItemGroups);
            }
        }

        #endregion

        #region UpdateTATTime
        /// <summary>
        /// 向数据添加Tat时间，只有添加的时间比原来的小才更新（覆盖）
        /// </summary>
        internal void UpdateTATTime(DateTime? time)
        {
            // Keeps the earliest time seen. With the stored value at 10:00, passing 09:30 replaces
            // it, passing 10:30 leaves it, and null is ignored.
            if (time.HasValue && time.Value < this.tATStartTime)
            {
                this.tATStartTime = time.Value;
            }
        }
        #endregion

        #region NotifyReportSetWaitMircoCheck
        /// <summary>
        /// 通知镜检
        /// </summary>
        internal void NotifyReportSetWaitMicroCheck(Report report)
        {
            lock (this)
            {
                // Sets the flag under the sample lock so that it cannot interleave with the other
                // locked operations.
                this.isMicroChecked = true;
            }
        }
        #endregion

        #region BeginTAT
        /// <summary>
        /// Every report is asked to start TAT. If at least one did start, the sample's start time
        /// is recomputed from sampleInfo with the collect-time and sign-time choices in info, and
        /// it overwrites the stored value rather than keeping the earlier one as UpdateTATTime
        /// does.
        /// </summary>
        internal void BeginTAT(TATInfo info)
        {
            bool isOneReportBeginTatTime = false;
            DateTime tatStartTime = DateTime.MinValue;
            DateTime startTime = DateTime.MinValue;

            try
            {
                lock (this)
                {
                    // A null info leaves before any report is touched. The finally block still
                    // runs but logs nothing, since no report started.
                    if(null == info)
                    {
                        return;
                    }

                    foreach (var rep in this.reports)
                    {
                        // The report call comes before the OR, so every report's BeginTAT runs
                        // even after an earlier one has returned true.
                        bool aRepSetTATStarted = rep.BeginTAT();
                        isOneReportBeginTatTime = isOneReportBeginTatTime || aRepSetTATStarted;
                    }

                    if (isOneReportBeginTatTime)
                    {
                        // Keeps the previous start time only so that the log can show it next to
                        // the new one.
                        tatStartTime = tATStartTime;
                        startTime = TatStateMachine.GetTatStartTime(sampleInfo,
                                                                    true,
                                                                    info.UseCollectTime,
                                                                    info.UseSignTime
                                                                    );
                        tATStartTime = startTime;
                    }
                }
            }
            finally
            {
                // The log is written only when at least one report started TAT.
                GenericLogger<TraceLogger>.RecordInfoIf(isOneReportBeginTatTime,
                   "Sample.BeginTAT:finished, info is {0}, currentTatStartTime is {1}, tatTime is {2}.",
                    info,  tatStartTime, startTime);
            }
        }
        #endregion
    }
}
