/*
 * Answers the rule-process and analyzer queries on a sample and applies their updates: reading
 * analysis times, report states, parameter results and alerts from the sample's tests; moving
 * reports into audit states; keeping specialist prompts and recheck instructions; finding the
 * latest tube positions; resetting critical flags; and applying LIS information. Most members take
 * lock(this) around every read or write of tests, reports, specialistPrompt and
 * reexamInstructions, so concurrent callers see one consistent state. GetLatestAutoTubePosition
 * takes no lock itself and relies on the one inside GetLatestAnalyzeInfo. Several methods use a
 * try/finally with a success flag, so early returns and exceptions are logged through
 * GenericLogger<TraceLogger> while normal results are not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
#pragma warning disable 660, 661
    internal partial class Sample : ARWithSnapShot<string, DataSetSnapshot>, ISample, IEntityObjectRoot<string>, IRuleProcessAdapter, IRuleProcessDataAccessor, IAnalyzeSample, ITubeBasicAccess
#pragma warning restore 660, 661
    {
        /// <summary>
        /// Returns the latest AnalyseTime among tests that are Matched and whose type maps to
        /// reportType; returns an empty DateTime? when tests is null or no test qualifies.
        /// </summary>
        public DateTime? GetAnalyzeTime(ReportType reportType)
        {
            lock (this)
            {
                var selectedTests = tests == null
                    ? null
                    : tests.Where(t => ReportTypeHelper.GetReport(t.Type) == reportType &&
                        ResultType.Matched == t.State);
                // Any(t => true) is only a non-empty check; the query is deferred, so the Select
                // below runs the filter again, still inside the lock.
                bool areValidTests = selectedTests != null && selectedTests.Any(t => true);
                return areValidTests ? selectedTests.Select(t => t.AnalyseInfo).Where(i => i != null).Max(i => i.AnalyseTime) : new DateTime?();
            }
        }

        /// <summary>
        /// 获取报告状态
        /// </summary>
        /// <param name="reportType"></param>
        /// <returns></returns>
        public SampleState GetReportState(ReportType reportType)
        {            
            lock (this)
            {
                // Only the first report of the requested type is considered; with no such report
                // the state is SampleState.None.
                Report res = reports.FirstOrDefault(r => r.Type == reportType);
                return null == res ? SampleState.None : res.State;
            }
        }

        /// <summary>
        /// 获取参数，若样本中含有相应项目则能取得相应的值，否则返回null
        /// </summary>
        /// <param name="parameterName">参数名</param>
        /// <param name="unit">参数单位</param>
        /// <returns>参数结果类</returns>
        public ParameterResult GetsParameter(string parameterName, string unit)
        {
            // An empty name is rejected the same way as null, so "" also raises
            // ArgumentNullException.
            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException("parameterName");
            }

            List<ITest> curTests = null;
            ParameterResult ret = null;

            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    curTests = CurrentTests;
                    if (null == curTests)
                    {
                        // A null test list returns null without setting isSuccess, so the finally
                        // block logs it as a failure.
                        return ret;
                    }

                    // Tests are asked in list order and the first non-null result wins; if no test
                    // knows the parameter, null is returned and counted as success, so nothing is
                    // logged.
                    foreach (ITest test in curTests)
                    {
                        ret = test.GetsParameter(parameterName, unit);
                        if (null != ret)
                        {
                            break;
                        }
                    }

                    isSuccess = true;
                    return ret;
                }
            }
            finally
            {
                // Logs only when the lookup did not complete: a null test list or an exception
                // thrown by a test.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "Sample.GetsParameter:fail, " +
                        "this is {0}, parameterName is {1}, unit is {2}, curTests is {3}, ret is {4}.",
                        this, parameterName, unit, curTests, ret);
            }
        }

        /// <summary>
        /// 判断样本中是否含有任意一个AbnormalAlert
        /// </summary>
        /// <param name="alerts"></param>
        /// <returns></returns>
        public bool GetsAlert(IEnumerable<AbnormalAlert> alerts)
        {
            if (null == alerts)
            {
                throw new ArgumentNullException("alerts");
            }

            List<ITest> test = null;
            bool ret = false;
            bool isSucec = false;
            try
            {
                lock (this)
                {
                    test = CurrentTests;
                    // A null test list returns false and, because isSucec stays false, is logged
                    // as a failure.
                    if (null == CurrentTests)
                    {
                        return false;
                    }

                    // Any stops at the first test that reports one of the alerts, so later tests
                    // are not asked.
                    ret = test.Any(t => t.GetsAlert(alerts));
                    isSucec = true;
                    return ret;
                }
            }
            finally
            {
                if (!isSucec)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.GetsAlert:fail, alerts is {0}, test is {1}, " +
                        "ret is {2}, isSuccess is {3}.", alerts, test, ret, isSucec);
                }
            }
        }
        
        /// <summary>
        /// 能否满足给定的分析模式中的一个。
        /// </summary>
        /// <param name="modes"></param>
        /// <returns></returns>
        public bool CanGetRemainModes(IEnumerable<string> modes)
        {
            if (modes == null)
            {
                throw new ArgumentNullException("modes");
            }

            lock (this)
            {
                bool res = false;

                // A null or empty remainTestItems gives no remaining modes, so the result is false
                // whatever modes are passed.
                var remainModes = string.IsNullOrEmpty(remainTestItems) ? new List<string>() 
                    : AnalyzeModeWords.SplitMode(this.remainTestItems).ToList();

                // An empty modes sequence also yields false; the loop stops at the first requested
                // mode that IsSubMode accepts against any remaining mode.
                foreach (string mode in modes)
                {
                    IEnumerable<string> subModes = remainModes.Where(targetMode => AnalyzeModeWords.IsSubMode(mode,targetMode,true)); 
                    if (subModes.Count() > 0)
                    {
                        res = true;
                        break;
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// 根据报告单类型获取当前Tests的标识
        /// </summary>
        /// <param name="reportType"></param>
        /// <returns></returns>
        public List<string> GetRunRuleTestsIdentifier(ReportType reportType)
        {
            lock (this)
            {
                IReport report = GetReportInternal(reportType);
                // A missing report gives an empty list; the list is built new on each call, so the
                // caller may change it freely.
                var identifiers = report == null ? new List<string>() : report.CurrentTests.Select(t => t.Identifier).ToList();
                return identifiers;
            }
        }

        /// <summary>
        /// 给指定类型的报告单设置自动审核,异常返回false
        /// </summary>
        /// <param name="reportType"></param>
        /// <param name="auditer"></param>
        /// <returns></returns>
        public bool SetAutoAudit(ReportType reportType, string auditer)
        {
            // The auditer is checked before locking; the result is false when no report of that
            // type exists, otherwise whatever Report.SetAutoAudit returns.
            if (string.IsNullOrEmpty(auditer))
            {
                throw new ArgumentNullException("auditer");
            }

            lock (this)
            {
                Report report = reports.FirstOrDefault(r => r.Type == reportType);
                return report != null && report.SetAutoAudit(auditer);
            }
        }

        /// <summary>
        /// 给指定类型的报告单设置等待手工审核,异常返回false
        /// </summary>
        /// <param name="reportType"></param>
        /// <returns></returns>
        public bool SetWaitManualAudit(ReportType reportType)
        {
            lock (this)
            {
                // A null reports collection is treated like a missing report and gives false.
                Report report = reports == null ? null : reports.FirstOrDefault(r => r.Type == reportType);
                return report != null && report.SetWaitManualAudit();
            }
        }

        /// <summary>
        /// 给指定类型的报告单设置等待镜检,异常返回false
        /// </summary>
        /// <param name="reportType"></param>
        /// <returns></returns>
        public bool SetWaitMicroCheck(ReportType reportType)
        {
            lock (this)
            {
                // Same lookup as SetWaitManualAudit; only the first report of the type is changed.
                Report report = reports == null ? null : reports.FirstOrDefault(r => r.Type == reportType);
                return report != null && report.SetWaitMicroCheck();
            }
        }

        /// <summary>
        /// clear specialist prompt and return the count of removing strings
        /// </summary>
        /// <returns></returns>
        public int ClearSpecialistPrompt()
        {
            lock (this)
            {
                // The count is read and the list cleared under the same lock, so the returned
                // number is exactly the number of prompts removed.
                int count = specialistPrompt.Count;
                specialistPrompt.Clear();
                return count;
            }
        }

        /// <summary>
        /// add string to specialist prompt
        /// </summary>
        /// <param name="prompt"></param>
        /// <returns></returns>
        public bool AddSpecialistPrompt(string prompt)
        {
            if (null == prompt)
            {
                throw new ArgumentNullException("prompt");
            }

            lock (this)
            {
                // Only null is rejected; empty strings and duplicates are added as given, and the
                // result is always true.
                this.specialistPrompt.Add(prompt);
                return true;
            }
        }


        /// <summary>
        /// 获取建议复检指令
        /// </summary>
        /// <returns></returns>
        public List<string> GetSuggestedRecheckInstructions()
        {
            lock (this)
            {
                // Returns a copy, so callers cannot change the stored instructions or see a
                // half-finished replacement.
                return new List<string>(this.reexamInstructions);
            }
        }

        /// <summary>
        /// 设置建议复检指令
        /// </summary>
        /// <param name="instructions"></param>
        public void SetSuggestedRecheckInstructions(IList<string> instructions)
        {
            if (null == instructions)
            {
                throw new ArgumentNullException("instructions");
            }

            lock (this)
            {
                // Clearing and refilling under one lock means readers never see an empty or partly
                // filled list.
                this.reexamInstructions.Clear();
                this.reexamInstructions.AddRange(instructions);
            }
        }

        #region ApplyAction Method

        public AnalyseInfoBase GetLatestAnalyzeInfo()
        {
            lock (this)
            {
                // Only tests whose instrument type supports dispatch are considered; the three
                // delegates give GetLatest, per test, whether its AnalyseMode is empty, its
                // AnalyseTime, and the value to return.
                var analyseInfo = TestInfoAccessHelper.GetLatest(tests.Where(t => InstrumentTypeHelper.IsSupportDispatch(t.InstrumentType)),
                    p => null == p || string.IsNullOrEmpty(p.AnalyseInfo.AnalyseMode), p => null == p ? null : p.AnalyseInfo.AnalyseTime, p => null == p ? null : p.AnalyseInfo);
                // Returns a clone rather than the test's own object, and a fresh AnalyseInfo when
                // nothing is found, so the result is never null.
                analyseInfo = null == analyseInfo ? new AnalyseInfo() : (AnalyseInfoBase)analyseInfo.Clone();
                return analyseInfo;
            }
        }

        /// <summary>
        /// A null isTestSupportDispatch includes every test; true or false keeps only tests whose
        /// IsSupportDispatch result equals it.
        /// </summary>
        public Dictionary<ReportType, TubePositionDto> GetReportLatestTubePosition(bool? isTestSupportDispatch)
        {
            Dictionary<ReportType, TubePositionDto> ret = new Dictionary<ReportType, TubePositionDto>();

            lock (this)
            {
                // One dictionary entry is produced for each distinct report type present among the
                // tests.
                List<ReportType> reportTypes = tests.Select(p => p.Report.Type).Distinct().ToList();
                foreach (var reportType in reportTypes)
                {
                    TubePositionDto tubePos = TestInfoAccessHelper.GetLatest(
                        tests.Where(p => p.Report.Type == reportType && ((isTestSupportDispatch.HasValue) ? 
                            InstrumentTypeHelper.IsSupportDispatch(p.InstrumentType) == isTestSupportDispatch.Value : true)).ToList(),
                    p => null == p || string.IsNullOrEmpty(p.AnalyseInfo.AnalyseMode), 
                    p => null == p ? null : p.AnalyseInfo.AnalyseTime, p => null == p 
                    ? new TubePositionDto() : new TubePositionDto(p.Report.Type, p.AnalyseInfo.TubePosition , p.AnalyzeTime));
                    // A missing result is replaced by an empty TubePositionDto, so every value in
                    // the dictionary is non-null.
                    tubePos = tubePos == null ? new TubePositionDto() : tubePos;
                    ret[reportType] = tubePos;
                }
                
                return ret;
            }
        }

        public TubePosition GetLatestAutoTubePosition()
        {
            AnalyseInfoBase res = null;
            bool isSuc = false;
            try
            {
                TubePosition tp = new TubePosition();
                // GetLatestAnalyzeInfo substitutes an empty AnalyseInfo when nothing is found, so
                // res stays null, and is logged, only when that call throws.
                res = GetLatestAnalyzeInfo();
                if (null != res)
                {
                    int? rackID = res.RackID, tubeID = res.TubeID;
                    // The nullable IDs are copied as they are; without analysis data the fields
                    // keep the defaults of an empty AnalyseInfo.
                    tp.RackID = rackID.HasValue ? rackID.Value : (int?)null;
                    tp.TubeID = tubeID.HasValue ? tubeID.Value : (int?)null;
                    tp.RackCode = res.RackCode;
                    tp.RackIdentifier = res.RackIdentifier;
                }

                isSuc = null != res;
                return tp;
            }
            finally
            {
                if(!isSuc)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.GetLastestAutoTubePosition:fail, " +
                        "lastestInfo is {0}, isSuccess is {1}."
                        , res, isSuc);
                }
            }
        }

        #endregion

        #region ApplyAction-Danger Method

        public int ResetParameterCriticalFlag(ITest test, IList<string> criticalParameters)
        {
            // Validation order is null test, then a test that is not a Test, then a null parameter
            // list; each check throws before any lock is taken.
            if (null == test)
            {
                throw new ArgumentNullException("test");
            }

            Test actualTest = test as Test;
            if (null == actualTest)
            {
                throw new ArgumentException("Invalid test");
            }

            if (null == criticalParameters)
            {
                throw new ArgumentNullException("criticalParameters");
            }

            int criticalParameterCount = criticalParameters.Count;
            bool isTestInSample = false;
            int changedParameterCount = 0;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // Membership is checked with == against the sample's own tests; a test from
                    // another sample returns -1, which is logged because isSuccess stays false.
                    isTestInSample = tests.Any(t => t == actualTest);
                    if (!isTestInSample)
                    {
                        return -1;
                    }

                    var paramObjs = actualTest.ParametersInteranl;
                    foreach (ParamObject paramObj in paramObjs)
                    {
                        // Every parameter is cleared first and flagged again only if its name is
                        // listed, so afterwards the danger flags match the list exactly.
                        paramObj.Status &= ~ParamObjectStatus.IsDanger;
                        if (criticalParameters.Contains(paramObj.Name))
                        {
                            paramObj.Status |= ParamObjectStatus.IsDanger;
                            ++changedParameterCount;
                        }
                    }

                    // Success means every listed name matched a parameter; for example, a list of
                    // WBC and XYZ on a test with WBC and RBC flags only WBC, clears RBC and
                    // returns 1, and because 1 differs from 2 the call is logged.
                    isSuccess = (changedParameterCount == criticalParameterCount);
                    // Runs after the flags change whether or not all names matched, still inside
                    // the lock.
                    FreshDanger(); 
                    return changedParameterCount;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.SetParameterCriticalFlag:fail, " +
                        "test is {0}, criticalParameters is {1}, criticalParameterCount is {2}, " +
                        "isTestInSample is {3}, changedParameterCount is {4}, isSuccess is {5}.",
                        test, criticalParameters, criticalParameterCount,
                        isTestInSample, changedParameterCount, isSuccess);
                }
            }
        }
        #endregion

        #region Private Method

        public OperateResult UpdateLisInfo(AnalyzerResponse response, string version)
        {
            if (null == response)
            {
                throw new ArgumentNullException("response");
            }

            bool isSuccess = false;
            IReport limitingReport = null;
            SampleState limitingReportState = SampleState.None;
            bool updateInfoRes = false;
            try
            {
                lock (this)
                {
                    // 如果样本被其他操作继续，那么报错
                    if (!CheckVersionExceptEmpty(version))
                    {
                        // The version check comes first, so a stale caller gets OutOfDate before
                        // the audit states are examined.
                        return OperateResult.OutOfDate;
                    }

                    // 如果已经有某一种报告被审核了，那么报错
                    foreach (IReport report in reports)
                    {
                        SampleState state = report.State;
                        // A single audited report of any type blocks the whole update; the
                        // offending report and its state are kept for the log.
                        if (SampleStateHelper.IsAudited(state))
                        {
                            limitingReport = report;
                            limitingReportState = state;
                            return OperateResult.Audited;
                        }
                    }

                    // 正常更新
                    updateInfoRes = SimpleCheckAndUpdateLisInfo(response);
                    // The version is advanced after the update, so later callers still holding the
                    // old version are refused by CheckVersionExceptEmpty.
                    UpdateVersion();
                    isSuccess = true;
                    return OperateResult.True;
                }
            }
            finally
            {
                // Logs OutOfDate and Audited returns as well as exceptions, since only the normal
                // path sets isSuccess.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "Sample.UpdateLisInfo, this is {0}, " +
                    "response is {1}, limitingReport is {2}, limitingReportState is {3}, updateInfoRes is {4}.",
                    this, response, limitingReport, limitingReportState, updateInfoRes);
            }
        }

        #endregion


    }
}
#pragma warning restore 660, 661
