/*
 * Sends a sample's test results to an ILis connection as PostResult requests. It has two paths:
 * the checked path (Transmit, ManualTransmit, AutoAuditTransmit), which requires an acceptable
 * report state, and the direct path (DirectTransmit, ForceDirectTransmit, DoDirectTransmit), which
 * is governed by ServerTransmitConfig. It also asks an analyzer to recompute CRP results for
 * Unknown-type tests and turns alert flags into text. Before posting, tests are filtered by
 * transmit reason, by an optional SampleTransmitOption exceptor and by FilterCommTests, and
 * Unknown-type HemaSlideScanner tests are split into requests of their own. Outcome codes go to
 * ErrorService.Instance.LastError, which callers such as ManualTransmit and AutoAuditTransmit read
 * directly after each call they depend on. Failures are traced in finally blocks, and the single
 * eagerly created instance is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

using AckCorrectCrp = Quavito.Hematology.Libcommport.DataTransNativeMethods.AckCorrectCrp;
using CmdCorrectCrp = Quavito.Hematology.Libcommport.DataTransNativeMethods.CmdCorrectCrp;
using CrpParamFlag = Quavito.Hematology.Libcommport.DataTransNativeMethods.CrpParamFlag;
using IvdQueryParamType = Quavito.Hematology.Libcommport.DataTransNativeMethods.IvdQueryParamType;
using QueryCtrParam = Quavito.Hematology.Libcommport.DataTransNativeMethods.QueryCtrParam;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 样本操作服务
    /// </summary>
    public class SampleOperateService : ISampleOperateService
    {
        #region construction
        /// <summary>
        /// 私有构造函数
        /// </summary>
        private SampleOperateService()
        {

        }
        #endregion

        #region public method
        /// <summary>
        /// 获得样本操作服务的实例
        /// </summary>
        public static ISampleOperateService Instance
        {
            get
            {
                // Returns the one object created in the static field at the end of the class; the
                // private constructor means no other instance can exist.
                return instance;
            }
        }

        /// <summary>
        /// 自动审核传输
        /// </summary>
        /// <param name="sample">样本</param>
        /// <param name="reportTypes">结果类型</param>
        /// <param name="signningTests">签发测试类型列表，用于审核报告存在多个结果上传给主机的情况</param>
        /// <param name="history">历史</param>
        /// <param name="lis">服务连接</param>
        /// <param name="auditor">操作员</param>
        /// <returns>是否传输成功</returns>
        public bool AutoAuditTransmit(ISample sample, List<ReportType> reportTypes, List<ITest> signningTests, ISampleHistory history, ILis lis, string auditor)
        {
            // The sample management config is read again on every call and passed to the internal
            // overload, which returns false when that config is missing or its SampleAutoCommType
            // is still the default value.
            var cfg = ConfigProvider.ReadConfig<SampleManagementConfig>();
            return this.AutoAuditTransmit(cfg, sample, reportTypes, signningTests, history, lis, auditor);
        }

        /// <summary>
        /// 传输一个结果
        /// </summary>
        /// <param name="option">传输选项</param>
        /// <param name="sample">样本</param>
        /// <param name="reportType">结果类型</param>
        /// <param name="lis">生化服务</param>
        /// <param name="version">样本版本</param>
        /// <param name="reason">传输原因</param>
        /// <returns>传输结果</returns>
        public TransmitResult Transmit(SampleTransmitOption option, ISample sample, ReportType reportType, ILis lis, string version, TransmitReason reason)
        {
            // Both arguments are used inside the try block and logged in the finally block, so
            // they are checked before any state is read.
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (lis == null)
            {
                throw new ArgumentNullException("lis");
            }

            // These are declared outside the try so the finally trace can log the state read,
            // whether the send succeeded, and every per-group result gathered before an early
            // return.
            SampleState state = default(SampleState);
            bool isSuccess = false;
            List<TransmitResult> transmitResults = new List<TransmitResult>();

            try
            {
                state = sample.GetReportState(reportType);

                bool isAudited = Report.IsAudited(state);

                // Partial audit counts only when the config exists, the feature is switched on,
                // and at least one current parameter of this report has the Audited status bit
                // set.
                var partialCfg = ConfigProvider.ReadConfig<PartialAuditConfig>();

                var currentParams = sample.GetCurrentParameters(new List<ReportType>{reportType}, UnitContext.Instance.CurrentParamUnit);
                var cfg = ConfigProvider.ReadConfig<SampleManagementConfig>();

                bool isPartial = null != partialCfg && partialCfg.IsSupportPartialAudit && currentParams.Exists(
                    p =>
                    {
                        return (p.Status & ParamObjectStatus.Audited) == ParamObjectStatus.Audited;
                    });

                // Any one condition qualifies the report: a Manual reason, auto communication
                // closed, an audited state, Completed or UnCompleted, or a partial audit. Example:
                // reason Default with auto communication on, state Reported and no audited
                // parameter gives false. The method then stops with SampleStateLimit, which
                // ManualTransmit checks to decide on a forced direct send.
                bool isQualified = reason == TransmitReason.Manual || cfg.SampleAutoCommType == AutoCommType.AutoCommClosed || isAudited || state == SampleState.Completed || state == SampleState.UnCompleted || isPartial;


                if (!isQualified)
                {
                    ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.SampleStateLimit, null);
                    return TransmitResult.Failed;
                }

                // A non-empty version must still match the sample's current version, otherwise the
                // call fails with OutOfDate; the explicit cast requires sample to be a Sample.
                if (!string.IsNullOrEmpty(version) && !((Sample)sample).CheckVersion(version))
                {
                    ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.OutOfDate, null);
                    return TransmitResult.Failed;
                }

                IReport r = sample.GetReport(reportType);

                // A missing report or a null current test list becomes an empty list, which later
                // ends in the NoNeedTransmit branch.
                List<ITest> tests = r == null ? null : r.CurrentTests;
                tests = tests == null ? new List<ITest>() : tests.Where(t => IsTransmitUnderReason(t, reason)).ToList();

                // Tests of type Unknown are dropped here, together with tests that have no
                // analysis time and tests rejected by the option's exceptor, so this path never
                // posts Unknown-type tests.
                tests = tests.Where(t => t.Type != TestType.Unknown && t.AnalyseInfo.AnalyseTime.HasValue).Where(t => !IsExceptByOption(option, t)).ToList();
                // The communication filter keeps only Matched tests or main-test types.
                tests = FilterCommTests(tests);

                // Shared tests form one group at the front and each alone test forms its own
                // group, so each group becomes a separate request.
                List<List<ITest>> groups = this.GroupByAloneTransmit(tests);

                int groupCount = groups == null ? 0 : groups.Count;
                // An empty selection is returned as success with no tests sent, while LastError
                // holds NoNeedTransmit so callers can tell that nothing went out.
                if (groupCount <= 0)
                {
                    ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.NoNeedTransmit, null);
                    return new TransmitResult()
                    {
                        Result = true,
                        CommedTests = new List<ITest>()
                    };
                }
                else
                {
                    foreach (var grp in groups)
                    {
                        List<string> testIds = grp.Select(t => t.Identifier).ToList();
                        // Each group gets a fresh request identifier and the current time, and
                        // carries the audited flag from the report state; the sixth argument is
                        // false here, whereas DoDirectTransmit passes true.
                        bool transmitResult = lis.PostResult(new LisPostResultRequest(lis.GenerateNewRequestIdentifier(), DateTimeHelper.Now, sample.Identifier, testIds, reportType, false, isAudited));

                        // A rejected group contributes an empty CommedTests list, so only tests
                        // the ILis accepted are recorded as sent.
                        TransmitResult temp = new TransmitResult()
                        {
                            Result = transmitResult,
                            CommedTests = transmitResult ? grp : new List<ITest>()
                        };
                        transmitResults.Add(temp);
                    }

                    // TransmitResult.Merge combines the per-group results; a null merge or a false
                    // Result makes the call report TransmitFail.
                    TransmitResult res = TransmitResult.Merge(transmitResults.ToArray());
                    bool merged = res != null && res.Result;
                    if (!merged)
                    {
                        ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.TransmitFail, null);
                        return TransmitResult.Failed;
                    }

                    // Only this exit sets isSuccess, so the finally trace is written on every
                    // other exit, including the NoNeedTransmit one.
                    ErrorService.Instance.LastError = ErrorInfo.Ok;
                    isSuccess = true;
                    return res;
                }
            }
            finally
            {
                // Each TransmitResult is turned into text and the texts are joined with "+" for
                // the trace line.
                string transmitResStr = string.Join("+", transmitResults);
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SampleOperateService.Transmit:fail, sample is {0}, lis is {1}, version is {2}, state is {3}, transmitResults is {4}, isSuccess is {5}.",
                    sample,
                    lis,
                    version,
                    state,
                    transmitResStr,
                    isSuccess);
            }
        }

        /// <summary>
        /// 获得手工发送选项
        /// </summary>
        /// <param name="content">手工发送内容</param>
        /// <returns>发送选项</returns>
        public SampleTransmitOption GetManualTransmitOption(CommunicationContentType content)
        {
            // The exceptor names the tests to leave out. CvResult leaves out everything IsCv
            // rejects, so only Unknown-type HemaSlideScanner tests remain. AllExceptCvResult
            // leaves out exactly those tests.
            switch (content)
            {
                case CommunicationContentType.CvResult:
                    return new SampleTransmitOption()
                        {
                            Exceptor = t => !IsCv(t)
                        };
                case CommunicationContentType.AllExceptCvResult:
                    return new SampleTransmitOption()
                        {
                            Exceptor = IsCv
                        };
                default:
                    // Any other content yields null, which IsExceptByOption treats as excluding
                    // nothing.
                    return null;
            }
        }

        /// <summary>
        /// 手工发送
        /// </summary>
        /// <param name="option">发送选项</param>
        /// <param name="sample">样本</param>
        /// <param name="reportType">结果类型</param>
        /// <param name="lis">生化连接</param>
        /// <param name="tryDirectTransmit">尝试直接传输</param>
        /// <param name="transmitConfig">发送配置</param>
        /// <param name="version">样本版本</param>
        /// <param name="reason">传输原因</param>
        /// <returns>发送结果</returns>
        public TransmitResult ManualTransmit(SampleTransmitOption option, ISample sample, ReportType reportType, ILis lis, bool tryDirectTransmit, ServerTransmitConfig transmitConfig, string version, TransmitReason reason)
        {
            // Only lis is checked here; a null sample reaches Transmit, and the
            // ArgumentNullException it throws lands in the catch block below.
            if (lis == null)
            {
                throw new ArgumentNullException("lis");
            }

            // The flags live outside the try so the finally trace can show how far the attempt
            // got.
            bool isConnected = false, transmited = false, isSuccess = false, directTransmited = false;
            ErrorCode transmitErrorCode = ErrorCode.Ok;

            try
            {
                // A disconnected ILis fails at once with TransmitFail, before anything is posted.
                isConnected = lis.IsConnected;
                if (!isConnected)
                {
                    ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.TransmitFail, null);
                    return TransmitResult.Failed;
                }

                TransmitResult transmitRes = this.Transmit(option, sample, reportType, lis, version, reason);
                transmited = transmitRes != null && transmitRes.Result;
                // LastError is read straight after Transmit because the fallback below depends on
                // the exact code Transmit left.
                transmitErrorCode = ErrorService.Instance.LastError.Code;

                if (transmited)
                {
                    isSuccess = transmited;
                    return transmitRes;
                }

                SampleState sampleState = sample.GetReportState(reportType);
                // The forced direct send runs only when the caller allows it, the report is not
                // audited, and Transmit refused because of state (SampleStateLimit). Version
                // mismatches, empty selections and post failures are not retried.
                if (tryDirectTransmit && !Report.IsAudited(sampleState) && transmitErrorCode == ErrorCode.SampleStateLimit)
                {
                    // ForceDirectTransmit posts the report's current tests without the state
                    // check, using the ServerTransmitConfig passed in.
                    transmitRes = ForceDirectTransmit(option, sample, reportType, lis, transmitConfig, reason);
                    directTransmited = transmitRes != null && transmitRes.Result;

                    if (directTransmited)
                    {
                        // A successful forced send leaves DirectTransmit in LastError instead of
                        // Ok, so callers can tell which path delivered the result.
                        ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.DirectTransmit, null);
                    }

                    isSuccess = directTransmited;
                }

                // When no fallback ran, this returns the failed result from Transmit; after a
                // fallback it returns the forced send's result.
                return transmitRes;
            }
            catch (Exception ex)
            {
                // Every exception is logged; the ones ExceptionHelper classes as critical are
                // rethrown, and the rest turn into TransmitFail with a failed result.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.TransmitFail, null);
                isSuccess = false;
                return TransmitResult.Failed;
            }
            finally
            {
                // The trace records the boolean outcomes of each step rather than the result
                // objects.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SampleOperateService.ManualTransmit:fail, sample is {0}, lis is {1}, version is {2}, isConnected is {3}, transmitRes is {4},directTransmitRes is {5} ,isSuccess is {6}.",
                    sample,
                    lis,
                    version,
                    isConnected,
                    transmited,
                    directTransmited,
                    isSuccess);
            }
        }

        /// <summary>
        /// 获取自动发送提示删样之后的发送测试项目列表
        /// </summary>
        /// <param name="transmitCfg">发送配置</param>
        /// <param name="prompt">提示</param>
        /// <param name="sample">样本</param>
        /// <returns>测试项目列表</returns>
        public List<ITest> GetDirectTransmittingTestsAfterDeletePrompt(ServerTransmitConfig transmitCfg, IPrompt prompt, ISample sample)
        {
            // Null means no direct send applies. That covers missing inputs, a prompt other than
            // UnComplete, direct transmit switched off, and an occasion other than sample or
            // report completion.
            if (transmitCfg == null ||
                prompt == null ||
                sample == null)
            {
                return null;
            }

            TransmitInfo transmitInfo = transmitCfg.TransmitInfo;
            PromptType promptType = prompt.PromptType;

            if (promptType != PromptType.UnComplete)
            {
                return null;
            }

            bool directTransmit = transmitInfo.DirectTransmit;
            if (!directTransmit)
            {
                return null;
            }

            List<ITest> tests = null;
            switch (transmitInfo.AutoCommOccasion)
            {
                // After sample completion, every sample test is returned except Unknown-type
                // HemaSlideScanner tests, which HasUncompleteLimit leaves out.
                case AutoCommOccasion.CommAfterSampleComplete:
                    tests = sample.Tests;
                    return tests == null ? null : tests.Where(t => HasUncompleteLimit(t)).ToList();
                case AutoCommOccasion.CommAfterReportComplete:
                    // After report completion, the list is further narrowed to tests whose report
                    // is named by one of the prompt's QoS items. Example: if every QoS item
                    // concerns one report, tests of all other reports are dropped.
                    var qos = prompt.Info.QosItems;
                    tests = sample.Tests;
                    return tests == null ? null : tests.Where(t => HasPromptLimit(t.Type.GetReport(), qos)).Where(t => HasUncompleteLimit(t)).ToList();
                // Per-test completion sending needs no list here, so it shares the null result
                // with unknown occasions.
                case AutoCommOccasion.CommAtferTestComplete:
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取自动发送策略为测试项目完成后发送结果时，通过修改检测项目，手工生成结果的样本检测项目中被更改的检测项目
        /// 此时，AutoCommOccasion为WhenComplete，不需要此参数
        /// 此时，AutoCommOccasion为WhenReportComplete，需要此参数
        /// </summary>
        /// <param name="transmitCfg">发送配置类</param>
        /// <param name="sample">样本类信息</param>
        /// <param name="reports">手工修改后生成报告的区域列表</param>
        /// <returns>需要发送的测试项目列表</returns>
        public List<ITest> GetDirectTransmittingTestsAfterManualReviseTestItems(ServerTransmitConfig transmitCfg, ISample sample, List<IReport> reports)
        {
            // Null still means nothing applies, but an empty reports list with direct transmit on
            // gives an empty list instead of null.
            if (transmitCfg == null || sample == null || reports == null)
            {
                return null;
            }

            TransmitInfo transmitInfo = transmitCfg.TransmitInfo;

            bool directTransmit = transmitInfo.DirectTransmit;
            if (!directTransmit)
            {
                return null;
            }

            if (reports.Count <= 0)
            {
                return new List<ITest>();
            }

            List<ITest> tests = null;
            switch (transmitInfo.AutoCommOccasion)
            {
                case AutoCommOccasion.CommAfterSampleComplete:
                    // For sample completion, the reports argument only gates the call; the tests
                    // come from the whole sample.
                    tests = sample.Tests;
                    return tests == null ? null : tests.Where(t => HasUncompleteLimit(t)).ToList();
                case AutoCommOccasion.CommAfterReportComplete:
                    // For report completion, only tests of the reports passed in are taken, again
                    // without Unknown-type HemaSlideScanner tests.
                    tests = reports.SelectMany(r => r.Tests).ToList();
                    return tests == null ? null : tests.Where(t => HasUncompleteLimit(t)).ToList();
                default:
                    return null;
            }
        }

        /// <summary>
        /// 直接传输
        /// </summary>
        /// <param name="option">传输选项</param>
        /// <param name="sample">样本</param>
        /// <param name="lis">生化服务</param>
        /// <param name="tests">测试列表</param>
        /// <param name="samplePrompt">提示</param>
        /// <param name="transmitReason">传输原因</param>
        /// <returns>是否直接传输成功</returns>
        public bool DirectTransmit(SampleTransmitOption option, ISample sample, ILis lis, List<ITest> tests, IPrompt samplePrompt, TransmitReason transmitReason)
        {
            // This entry throws on null input, while the overload it calls returns false for the
            // same cases.
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (lis == null)
            {
                throw new ArgumentNullException("lis");
            }

            if (tests == null)
            {
                throw new ArgumentNullException("tests");
            }

            // The server transmit config is read on each call and handed to the overload that
            // sends report by report.
            ServerTransmitConfig transmitCfg = ConfigProvider.ReadConfig<ServerTransmitConfig>();

            return this.DirectTransmit(transmitCfg, option, sample, lis, tests, samplePrompt, transmitReason);
        }

        /// <summary>
        /// 判定样本种CRP参数是否需要矫正
        /// </summary>
        /// <param name="sample">样本</param>
        /// <returns>是否需要矫正</returns>
        public bool NeedCorrectCrp(ISample sample)
        {
            // True when any Unknown-type test of the sample needs correction; a null sample or
            // test list gives false.
            List<ITest> tests = sample == null ? null : sample.Tests;
            if (sample == null || tests == null)
            {
                return false;
            }

            IEnumerable<ITest> samplingTests = tests.Where(t => t.Type == TestType.Unknown);
            return samplingTests.Any(t => this.NeedCorrectCrp(t));
        }

        #region InterfaceMethod
        /// <summary>
        /// 判定普通CRP是否需要矫正
        /// </summary>
        /// <param name="test">测试</param>
        /// <returns>是否需要矫正</returns>
        internal bool NeedCorrectCrp(ITest test)
        {
            // A test qualifies only if it is Unknown-type, has an analysis time, and its
            // instrument type's CrpCorrected() is false; each failed check returns false.
            if (test == null)
            {
                return false;
            }

            if (test.Type != TestType.Unknown)
            {
                return false;
            }

            if (!test.AnalyzeTime.HasValue)
            {
                return false;
            }

            bool corrected = test.InstrumentType.CrpCorrected();
            if (corrected)
            {
                return false;
            }

            Parameters ps = test.Parameters;
            ParamObject crp = ps == null ? null : ps.FirstOrDefault(p => p.Name == "Crp");
            // The answer then depends on the Crp parameter: true when the parameter is absent or
            // has the Corrected flag, false when it exists without that flag.
            bool isEditCrp = crp == null || (crp.Flag & ParamFlag.Corrected) == ParamFlag.Corrected;

            return isEditCrp;
        }

        /// <summary>
        /// 矫正样本的CRP
        /// </summary>
        /// <param name="analyzer">分析仪</param>
        /// <param name="sample">样本</param>
        /// <param name="instrumentSampleId">仪器样本ID</param>
        /// <returns>矫正状态</returns>
        public CorrectSampleCrpResult CorrectSampleCrp(IAnalyzer analyzer, ISample sample, string instrumentSampleId)
        {
            CorrectSampleCrpResult status = new CorrectSampleCrpResult();

            // A null analyzer returns an empty result without error, whereas a null sample or an
            // empty instrument ID throws.
            if (analyzer == null)
            {
                return status;
            }

            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (string.IsNullOrEmpty(instrumentSampleId))
            {
                throw new ArgumentNullException("instrumentSampleId");
            }

            // The routine-blood test and the sample's LisTest are fetched once and shared by every
            // CRP test, since one of them supplies the WBC, HCT and PLT inputs of the correction
            // command.
            ITest rbTest = sample.GetCurrentTest(TestType.BloodRoutine);
            ILisTest lisTest = sample.LisTest;
            List<ITest> crpTests = sample.Tests.Where(t => t.Type == TestType.Unknown).ToList();
            // Each Unknown-type test is corrected on its own, and successes collect in
            // status.CorrectOKCrpTests; an exception from one test ends the loop.
            foreach (var crpTest in crpTests)
            {
                if (crpTest == null)
                {
                    continue;
                }

                this.CorrectSampleCrp(status, analyzer, sample, instrumentSampleId, lisTest, rbTest, crpTest);
            }

            return status;
        }

        /// <summary>
        /// 矫正单个CRP测试
        /// </summary>
        /// <param name="status">矫正状态</param>
        /// <param name="analyzer">分析仪</param>
        /// <param name="sample">样本</param>
        /// <param name="instrumentSampleId">仪器样本ID</param>
        /// <param name="lisTest">申请测试</param>
        /// <param name="rbTest">血常规测试</param>
        /// <param name="crpTest">CRP测试</param>
        private void CorrectSampleCrp(CorrectSampleCrpResult status, IAnalyzer analyzer, ISample sample, string instrumentSampleId, ILisTest lisTest, ITest rbTest, ITest crpTest)
        {
            // These guards repeat the public method's checks.
            if (analyzer == null)
            {
                return;
            }

            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (string.IsNullOrEmpty(instrumentSampleId))
            {
                throw new ArgumentNullException("instrumentSampleId");
            }

            if (crpTest == null)
            {
                return;
            }

            bool isFilled = false, hasCorrectRes = false, isSuccess = false, isEditCrp = false, isCorrecting = false;

            try
            {
                // The cast assumes every Unknown-type test carries CrpAnalyseInfo. Unanalyzed
                // tests, and tests whose instrument type's CrpCorrected() is true, are skipped
                // without a trace.
                CrpAnalyseInfo analyseInfo = (CrpAnalyseInfo)crpTest.AnalyseInfo;
                if (!analyseInfo.AnalyseTime.HasValue)
                {
                    return;
                }

                if (analyseInfo.InstrumentType.CrpCorrected())
                {
                    return;
                }

                // The correct info records which source supplied the inputs: the LisTest
                // identifier, or else the routine test's identifier.
                CrpCorrectInfo correctInfo = new CrpCorrectInfo(string.Empty, string.Empty);
                // The command finds the measurement on the analyzer by serial number and analysis
                // time, and carries the ID the instrument used next to the sample's current ID.
                CmdCorrectCrp cmd = CmdCorrectCrp.Empty;
                cmd.SerialNo = analyseInfo.InstrumentSerialNo;
                cmd.AnalyzeDateTime = analyseInfo.AnalyseTime.Value.ToCommportNativeDateTime();
                cmd.OldSampleId = instrumentSampleId;
                cmd.NewSampleId = sample.SampleInfo.SampleID;

                // Inputs come from the LisTest when one exists, otherwise from the routine-blood
                // test; with neither, FillQueryParam writes three type-only slots and returns
                // false.
                if (lisTest != null)
                {
                    correctInfo.LisTestIdentifier = lisTest.LisTestId;
                    isFilled = this.FillQueryParam(lisTest, cmd);
                }
                else
                {
                    correctInfo.TestIdentifier = rbTest == null ? string.Empty : rbTest.Identifier;
                    isFilled = this.FillQueryParam(rbTest, cmd);
                }

                Parameters ps = crpTest.Parameters;
                // Any parameter with the Modify flag marks this CRP result as edited.
                isEditCrp = ps.Any(p => (p.Flag & ParamFlag.Modify) == ParamFlag.Modify);

                // The analyzer is queried when the IDs differ, or when the result is unedited and
                // all three inputs were found. Example: equal IDs, no Modify flag and a missing
                // HCT give isFilled false, so no command is sent.
                if (cmd.OldSampleId != cmd.NewSampleId || (!isEditCrp && isFilled))
                {
                    AckCorrectCrp? ack = analyzer.CorrectCrpResult(cmd);
                    hasCorrectRes = ack.HasValue;

                    // A reply is applied only to an unedited result whose CrpFlag lacks at least
                    // one DISP_MASK bit. The && chain makes sure ack.Value is read only after
                    // HasValue is confirmed.
                    if (!isEditCrp && hasCorrectRes && (ack.Value.CrpParam.CrpFlag & DataTransNativeMethods.CRPFlag.DISP_MASK) != DataTransNativeMethods.CRPFlag.DISP_MASK)
                    {
                        isCorrecting = true;

                        // The corrected set holds DefaultCrp first when present, then Crp from the
                        // reply with DefaultCrp's High and Low limits, then HSCrp and ConCrp from
                        // the reply.
                        Parameters correctedParams = new Parameters();
                        ParamObject defaultCrp = ps.FirstOrDefault(p => p.Name == "DefaultCrp");
                        if (null != defaultCrp)
                        {
                            correctedParams.Add(defaultCrp);
                        }

                        ParamObject crp = NativeDataTransConverter.ToParamObject(ack.Value.CrpParam, "Crp");
                        if (defaultCrp != null)
                        {
                            crp.High = defaultCrp.High;
                            crp.Low = defaultCrp.Low;
                        }
                        else
                        {
                            GenericLogger<TraceLogger>.RecordInfo("SampleOperateService.CorrectSampleCrp:default crp is null, sample is {0}.", sample);
                        }

                        correctedParams.Add(crp);
                        correctedParams.Add(NativeDataTransConverter.ToParamObject(ack.Value.HsCrp, "HSCrp"));
                        correctedParams.Add(NativeDataTransConverter.ToParamObject(ack.Value.ConCrp, "ConCrp"));

                        // The alarm from the reply, the new values and the original analysis info
                        // go to the sample's CorrectCRP, whose return value decides whether the
                        // test counts as corrected.
                        AnalyzerCrpResult crpResult = new AnalyzerCrpResult(sample.SampleInfo, correctedParams, NativeDataTransConverter.GetAbnormalAlarm(ack.Value.CrpAlert), analyseInfo);
                        isSuccess = sample.CorrectCRP(crpResult, correctInfo, crpTest);

                        CodeSnippets.ExecuteIf(isSuccess, () => status.CorrectOKCrpTests.Add(crpTest));
                    }
                }
            }
            finally
            {
                // This trace is written for every attempted correction, successful or not, with
                // the inputs that drove the decision.
                if (isCorrecting)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SampleOperateService.CorrectSampleCrp:fail, analyzer is {0}, sample is {1}, oldSampleId is {2}, fillQueryParam is {3}, correctRes is {4}, isEditCrp is {5}, isSuccess is {6}.",
                        analyzer,
                        sample,
                        instrumentSampleId,
                        isFilled,
                        hasCorrectRes,
                        isEditCrp,
                        isSuccess);
                }
            }
        }
        #endregion

        /// <summary>
        /// 获得样本审核状态
        /// </summary>
        /// <param name="sample">样本</param>
        /// <param name="reportType">结果类型</param>
        /// <param name="lis">生化服务</param>
        /// <returns>样本状态</returns>
        public SampleState GetSampleAutitState(ISampleSummary sample, ReportType reportType, ILis lis)
        {
            // A missing sample, or no effective report of this type, reads as Completed.
            if (sample == null)
            {
                return SampleState.Completed;
            }

            ReportSummary report = sample.EffectiveReports.FirstOrDefault(r => r.Type == reportType);
            if (null == report)
            {
                return SampleState.Completed;
            }

            SampleState state = report.AuditState;
            // Without an ILis, the report's stored audit state is returned unchanged.
            if (lis == null)
            {
                return state;
            }

            // For background samples and for QC samples the ILis sends directly, Reported is
            // turned into Completed; every other state passes through.
            if (sample.IsBackground || lis.IsDirectTransmitQcSample(sample.SampleID))
            {
                // 背景样本不管样本状态如何, 都要求发送
                if (state == SampleState.Reported)
                {
                    return SampleState.Completed;
                }
            }

            return state;
        }

        /// <summary>
        /// 设置是否传输
        /// </summary>
        /// <param name="sample">样本</param>
        /// <param name="tests">检测项目列表</param>
        /// <param name="postedSuccess">是否传输成功</param>
        public void SetSampleTransmitState(ISample sample, List<ITest> tests, bool postedSuccess)
        {
            // Null or empty input is traced and ignored; otherwise the state is recorded on the
            // concrete Sample.
            if (sample == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleOperateService.SetSampleTransmitState:fail, sample is null.");
                return;
            }

            if (tests == null || tests.Count == 0)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleOperateService.SetSampleTransmitState:fail, tests is null or empty.");
                return;
            }

            (sample as Sample).Transmit(tests, postedSuccess);
        }

        /// <summary>
        /// 获得样本中的结果的异常信息
        /// </summary>
        /// <param name="sample">样本</param>
        /// <returns>异常信息</returns>
        public string GetSampleAlertFlags(ISampleSummary sample)
        {
            // A null sample yields an empty string after a trace; otherwise the sample's flag set
            // is turned into text.
            if (sample == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleOperateService.GetSampleAlertFlags:fail, sample is null.");
                return string.Empty;
            }

            return this.GetAbnormalAlertTypeStr(sample.SampleAlertFlags);
        }

        /// <summary>
        /// 获得异常信息的种类
        /// </summary>
        /// <param name="alerts">异常提示</param>
        /// <returns>异常信息的种类</returns>
        public AbnormalAlertType GetAbnormalAlertsType(List<AbnormalAlert> alerts)
        {
            // Null or empty gives None; otherwise each alert's type is ORed in. Example: alerts of
            // types A, B and A give A|B, because repeats add nothing.
            if (alerts == null || alerts.Count <= 0)
            {
                return AbnormalAlertType.None;
            }

            AbnormalAlertType type = AbnormalAlertType.None;
            foreach (AbnormalAlert alert in alerts)
            {
                type |= alert.GetAbnormalAlertType();
            }

            return type;
        }

        /// <summary>
        /// 获得异常信息种类的说明
        /// </summary>
        /// <param name="alertType">异常信息的种类</param>
        /// <returns>送检参数</returns>
        public string GetAbnormalAlertTypeStr(AbnormalAlertType alertType)
        {
            // The method walks every enum value except None in Enum.GetValues order and appends
            // the text of each value that shares a bit with alertType, with no separator. Example:
            // A|B gives text(A) followed by text(B).
            if (alertType == AbnormalAlertType.None)
            {
                return string.Empty;
            }

            string strAlertType = string.Empty;
            foreach (AbnormalAlertType alert in Enum.GetValues(typeof(AbnormalAlertType)))
            {
                if (alert != AbnormalAlertType.None && (alert & alertType) != AbnormalAlertType.None)
                {
                    strAlertType += AbnormalAlertHelper.GetAbnormalAlertTypeStr(alert);
                }
            }

            return strAlertType;
        }

        /// <summary>
        /// 自动设置当前结果
        /// </summary>
        /// <param name="sample">样本</param>
        /// <param name="testTypes">测试类别</param>
        /// <param name="isReportLatestResultOnUse">是否报告最新的测试结果</param>
        public void AutoSetCurrentTest(ISample sample, TestType[] testTypes, bool isReportLatestResultOnUse)
        {
            // A null sample or a null type array does nothing.
            if (sample == null || testTypes == null)
            {
                return;
            }

            //设置最新的检测结果作为当前结果
            TestType[] latestTestTypes = testTypes.Where(t => t.IsDefaultReportLatestResultTestType()).ToArray();
            // Types that by default report the latest result are always set with true, whatever
            // the caller's flag.
            if (latestTestTypes.Length > 0)
            {
                sample.AutoSetCurrentTest(true, latestTestTypes);
            }

            //设置选择项中的最新作为当前结果
            TestType[] selectTestTypes = testTypes.Except(latestTestTypes).ToArray();
            // The remaining types follow isReportLatestResultOnUse. Example: for types X and Y
            // where only X is a default-latest type, X is set with true and Y with the caller's
            // flag.
            if (selectTestTypes.Length > 0)
            {
                sample.AutoSetCurrentTest(isReportLatestResultOnUse, selectTestTypes);
            }
        }
        #endregion

        #region provide method/instance utility
        /// <summary>
        /// 过滤通讯测试
        /// </summary>
        /// <param name="tests">测试列表</param>
        /// <returns>过滤的测试列表</returns>
        internal static List<ITest> FilterCommTests(IEnumerable<ITest> tests)
        {
            // Null in gives null out, and null entries are skipped. A test stays when its state is
            // Matched or its type is a main test, so an unmatched non-main test is dropped. Input
            // order is kept.
            if (tests == null)
            {
                return null;
            }

            List<ITest> res = new List<ITest>();
            foreach (var t in tests)
            {
                if (t != null)
                {
                    if (t.State == ResultType.Matched || t.Type.IsMainTest())
                    {
                        res.Add(t);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// 直接传输测试
        /// </summary>
        /// <param name="option">传输选项</param>
        /// <param name="sample">样本</param>
        /// <param name="reportType">结果类型</param>
        /// <param name="lis">生化连接</param>
        /// <param name="cfg">传输配置</param>
        /// <param name="tests">测试列表</param>
        /// <param name="samplePrompt">提示</param>
        /// <param name="reason">传输原因</param>
        /// <returns>是否直接传输成功</returns>
        internal static bool DirectTransmit(SampleTransmitOption option, ISample sample, ReportType reportType, ILis lis, ServerTransmitConfig cfg, List<ITest> tests, IPrompt samplePrompt, TransmitReason reason)
        {
            // Declared outside the try so the finally trace can log them; they keep their defaults
            // if an early step throws.
            bool isBackground = false, isInvalid = false;
            TestItems testItemInfo = null;
            SampleInfo si = null;
            bool isQCSample = false;
            bool transmitRes = false;
            bool isSuccess = false;

            try
            {
                si = sample.SampleInfo;
                isQCSample = lis.IsDirectTransmitQcSample(si.SampleID);

                //如果是直接发送的质控品样本，或者该区域是否允许直接发送
                if (!isQCSample && !cfg.TransmitInfo.DirectTransmit)
                {
                    // For a sample that is not a direct-send QC sample while direct transmit is
                    // off, nothing is posted, yet the call counts as success with LastError Ok.
                    ErrorService.Instance.LastError = ErrorInfo.Ok;
                    isSuccess = true;
                    return true;
                }

                //确定直接发送时需要发送的区域类型
                List<ReportType> reportTypes = new List<ReportType>();
                // With sample-complete sending, every effective report's type is in scope;
                // otherwise only reportType is.
                if (cfg.TransmitInfo.AutoCommOccasion == AutoCommOccasion.CommAfterSampleComplete)
                {
                    reportTypes.AddRange(sample.EffectiveReports.Select(r => r.Type));
                }
                else
                {
                    reportTypes.Add(reportType);
                }

                isBackground = sample.IsBackground;
                isInvalid = sample.IsInvalid;
                testItemInfo = sample.RemainTestItemsInfo;
                string strRemindTestItems = testItemInfo.RemainTestItemsString;

                // hasLeastBlood is true when the remaining test items string names a mode group
                // whose test has parameters and whose report is in scope.
                bool hasLeastBlood = !string.IsNullOrEmpty(strRemindTestItems) && AnalyzeModeWords.GetGroups(strRemindTestItems).ToList().Exists(p => p.GetTest().HasParam() && reportTypes.Contains(p.GetReport()));

                // hasPrompt is true when an UnComplete prompt has a QoS item that concerns an
                // in-scope report and whose mode group's test has parameters.
                bool hasPrompt = samplePrompt != null && samplePrompt.PromptType == PromptType.UnComplete && samplePrompt.Info.QosItems.Exists(p => reportTypes.Contains(p.ConcernReportType()) && p.GetAnalyzeModeGroup().GetTest().HasParam());

                bool isNeedTranmit = !hasLeastBlood && !hasPrompt;
                // isCompleteTest holds only for sample-complete or report-complete sending when
                // hasLeastBlood or hasPrompt is true.
                bool isCompleteTest = (cfg.TransmitInfo.AutoCommOccasion == AutoCommOccasion.CommAfterSampleComplete || cfg.TransmitInfo.AutoCommOccasion == AutoCommOccasion.CommAfterReportComplete) && !isNeedTranmit;

                //只有当没有缺血和完成后报时，直接发送不完整的测试项目
                IReport report = sample.GetReport(reportType);
                // For those two occasions, the incoming list is replaced by the report's tests,
                // limited by CompleteDirectTransmitTests to the alone and shared kinds the caller
                // passed.
                if (cfg.TransmitInfo.AutoCommOccasion == AutoCommOccasion.CommAfterSampleComplete || cfg.TransmitInfo.AutoCommOccasion == AutoCommOccasion.CommAfterReportComplete)
                {
                    tests = CompleteDirectTransmitTests(report, tests);
                }

                // While items are outstanding, only Unknown-type HemaSlideScanner tests are kept,
                // because HasUncompleteLimit is false for them alone. Example: a report with a
                // routine test and a scanner test, with outstanding items, sends just the scanner
                // test.
                if (isCompleteTest)
                {
                    tests.RemoveAll(t => HasUncompleteLimit(t));
                }

                // Background samples, invalid samples when CommInvalid is off, and valid samples
                // with nothing left all return true without posting. An invalid sample with
                // CommInvalid on goes on even with an empty list.
                if (isBackground || (isInvalid && !cfg.TransmitInfo.CommInvalid) || (!isInvalid && tests.Count <= 0))
                {
                    ErrorService.Instance.LastError = ErrorInfo.Ok;
                    isSuccess = true;
                    return true;
                }

                // The send is marked validated only when nothing is outstanding and the report's
                // state counts as audited.
                bool isValidated = !hasLeastBlood && report.State.IsAudited();
                TransmitResult result = DoDirectTransmit(option, lis, sample, reportType, tests, isValidated, reason);

                transmitRes = result != null && result.Result;
                // A failed post returns false; DoDirectTransmit sets TransmitFail when any post
                // failed.
                if (!transmitRes)
                {
                    return false;
                }

                ErrorService.Instance.LastError = ErrorInfo.Ok;
                isSuccess = true;
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SampleOperateService.DirectTransmit:fail, sample is {0}, lis is {1}, cfg is {2}, isBackground is {3}, isInvalid is {4}, remainingTestItems is {5}, si is {6}, isQCSample is {7}, transmitRes is {8}, isSuccess is {9}.",
                    sample,
                    lis,
                    cfg,
                    isBackground,
                    isInvalid,
                    testItemInfo,
                    si,
                    isQCSample,
                    transmitRes,
                    isSuccess);
            }
        }

        /// <summary>
        /// 准备需要发送的报告
        /// </summary>
        /// <param name="sample">样本</param>
        /// <param name="cfg">发送配置</param>
        /// <param name="tests">测试列表</param>
        /// <param name="transmitReason">传输原因</param>
        /// <returns>准备好的报告类型列表</returns>
        internal static List<ReportType> PrepareCommReport(ISample sample, ServerTransmitConfig cfg, List<ITest> tests, TransmitReason transmitReason)
        {
            List<ReportType> reportTypes = new List<ReportType>();
            // Parameter edits send exactly the reports the given tests belong to, whatever the
            // occasion.
            if (transmitReason == TransmitReason.EditParameter)
            {
                reportTypes = tests.Select(t => t.Type.GetReport()).Distinct().ToList();
                return reportTypes;
            }

            switch (cfg.TransmitInfo.AutoCommOccasion)
            {
                case AutoCommOccasion.CommAfterSampleComplete:
                    // After sample completion, any test other than an Unknown-type
                    // HemaSlideScanner test widens the scope to every effective report, while a
                    // list of only such scanner tests keeps just their own reports. Example: one
                    // routine test plus one scanner test gives all effective reports.
                    bool isCompleteTest = tests.Any(t => HasUncompleteLimit(t));
                    reportTypes = isCompleteTest ? sample.EffectiveReports.Select(t => t.Type).ToList() : tests.Select(t => t.Type.GetReport()).Distinct().ToList();
                    break;
                case AutoCommOccasion.CommAfterReportComplete:
                case AutoCommOccasion.CommAtferTestComplete:
                    reportTypes = tests.Select(t => t.Type.GetReport()).Distinct().ToList();
                    break;
                // An unrecognised occasion leaves the list empty, so the caller sends nothing.
                default:
                    break;
            }

            return reportTypes;
        }

        /// <summary>
        /// 强制直接传输
        /// </summary>
        /// <param name="option">传输选项</param>
        /// <param name="sample">样本</param>
        /// <param name="reportType">结果类型</param>
        /// <param name="lis">生化连接</param>
        /// <param name="cfg">传输配置</param>
        /// <param name="reason">传输原因</param>
        /// <returns>传输结果</returns>
        internal static TransmitResult ForceDirectTransmit(SampleTransmitOption option, ISample sample, ReportType reportType, ILis lis, ServerTransmitConfig cfg, TransmitReason reason)
        {
            // Null inputs fail without touching LastError.
            if (sample == null || lis == null || null == cfg)
            {
                return TransmitResult.Failed;
            }

            bool isBackground = false, isInvalid = false;
            TestItems testItemInfo = null;
            SampleInfo si = null;
            bool isQCSample = false;
            bool isSuccess = false;
            bool hasResultToTran = false;

            try
            {
                si = sample.SampleInfo;
                isQCSample = lis.IsDirectTransmitQcSample(si.SampleID);

                //如果是直接发送的质控品样本，或者该区域是否允许直接发送
                if (!isQCSample && !cfg.TransmitInfo.DirectTransmit)
                {
                    // When direct transmit is off for a non-QC sample, the call fails without
                    // setting LastError, so the code left by the earlier call stays.
                    isSuccess = false;
                    return TransmitResult.Failed;
                }

                isBackground = sample.IsBackground;
                isInvalid = sample.IsInvalid;
                testItemInfo = sample.RemainTestItemsInfo;
                string strRemindTestItems = testItemInfo.RemainTestItemsString;
                // Here outstanding items are judged only by the BloodRoutine and Scanning modes in
                // the remaining items string, not by report scope as in DirectTransmit.
                bool hasLeastBlood = !string.IsNullOrEmpty(strRemindTestItems) && (AnalyzeModeWords.HasMode(strRemindTestItems, AnalyzeModeGroup.BloodRoutine) || AnalyzeModeWords.HasMode(strRemindTestItems, AnalyzeModeGroup.Scanning));

                // Invalid samples are refused unless CommInvalid is set; background samples are
                // not refused on this path.
                if (isInvalid && !cfg.TransmitInfo.CommInvalid)
                {
                    ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.TransmitFail, null);
                    isSuccess = false;
                    return TransmitResult.Failed;
                }

                IReport r = sample.GetReport(reportType);
                if (r == null)
                {
                    ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.InvalidOperation, null);
                    isSuccess = false;
                    return TransmitResult.Failed;
                }

                // All current tests of the report are handed on without a state check.
                // DoDirectTransmit still applies the analysis-time, reason, option and
                // communication filters.
                List<ITest> tests = r.CurrentTests;
                SampleState state = r.State;

                //当没有缺血并且当前结果为审核状态时，才置为审核
                bool isValidated = !hasLeastBlood && state.IsAudited();
                TransmitResult result = DoDirectTransmit(option, lis, sample, reportType, tests, isValidated, reason);

                hasResultToTran = result != null && result.Result;
                if (!hasResultToTran)
                {
                    return TransmitResult.Failed;
                }

                ErrorService.Instance.LastError = ErrorInfo.Ok;

                isSuccess = true;
                return result;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SampleOperateService.ForceDirectTransmit:fail, sample is {0}, lis is {1}, cfg is {2}, isBackground is {3}, isInvalid is {4}, remainingTestItems is {5}, si is {6}, isQCSample is {7}, transmitRes is {8}, isSuccess is {9}.",
                    sample,
                    lis,
                    cfg,
                    isBackground,
                    isInvalid,
                    testItemInfo,
                    si,
                    isQCSample,
                    hasResultToTran,
                    isSuccess);
            }
        }

        /// <summary>
        /// 尝试直接传输
        /// </summary>
        /// <param name="transmitCfg">发送配置</param>
        /// <param name="option">发送选项</param>
        /// <param name="sample">样本</param>
        /// <param name="lis">生化连接</param>
        /// <param name="tests">目标测试项目</param>
        /// <param name="samplePrompt">提示</param>
        /// <param name="transmitReason">传输原因</param>
        /// <returns>是否发送成功</returns>
        public bool DirectTransmit(ServerTransmitConfig transmitCfg, SampleTransmitOption option, ISample sample, ILis lis, List<ITest> tests, IPrompt samplePrompt, TransmitReason transmitReason)
        {
            // Null inputs return false instead of throwing.
            if (sample == null || lis == null || tests == null)
            {
                return false;
            }

            // Tests not allowed under the reason are dropped first; if none remain, nothing is
            // sent and the result is false.
            tests = tests.Where(t => IsTransmitUnderReason(t, transmitReason)).ToList();

            if (tests.Count <= 0)
            {
                return false;
            }

            bool isSuccess = false;
            // Each report type from PrepareCommReport is sent separately, with only the tests that
            // belong to it.
            IEnumerable<ReportType> reportTypes = PrepareCommReport(sample, transmitCfg, tests, transmitReason);
            foreach (var reportType in reportTypes)
            {
                List<ITest> currentTests = tests.Where(t => t.Type.GetReport() == reportType).ToList();
                // A report in scope with no given tests, as when sample-complete sending widens
                // the scope, falls back to its own tests other than Unknown-type HemaSlideScanner
                // tests.
                if (currentTests.Count <= 0)
                {
                    IReport report = sample.GetReport(reportType);
                    currentTests = report == null ? new List<ITest>() : report.Tests.Where(t => HasUncompleteLimit(t)).ToList();
                }

                bool res = DirectTransmit(option, sample, reportType, lis, transmitCfg, currentTests, samplePrompt, transmitReason);
                // Every report is attempted, and the result is true if at least one call returned
                // true. Example: results false, true, false give true.
                isSuccess = isSuccess ? true : res;
            }

            return isSuccess;
        }

        /// <summary>
        /// 实现自动审核发送
        /// </summary>
        /// <param name="cfg">设置</param>
        /// <param name="sample">样本</param>
        /// <param name="reportTypes">报告类型</param>
        /// <param name="signningTests">签发测试类型列表，用于审核报告存在多个结果上传给主机的情况</param>
        /// <param name="history">历史</param>
        /// <param name="lis">生化服务</param>
        /// <param name="auditor">操作员</param>
        /// <returns>返回是否成功</returns>
        internal bool AutoAuditTransmit(SampleManagementConfig cfg, ISample sample, List<ReportType> reportTypes, List<ITest> signningTests, ISampleHistory history, ILis lis, string auditor)
        {
            // A null sample, history or ILis returns false before the try, so no summary trace is
            // written.
            if (sample == null || history == null || lis == null)
            {
                return false;
            }

            // Auto-audit sending is off when the config is missing or SampleAutoCommType equals
            // its default value.
            bool isNeedAutoAudit = cfg != null && !(cfg.SampleAutoCommType == default(AutoCommType));
            if (!isNeedAutoAudit)
            {
                return false;
            }

            // Pre-formatted for the summary trace, which the finally block writes on every exit
            // from the try.
            string auditingReports = reportTypes == null ? string.Empty : string.Join("+", reportTypes);
            string signningTestTypes = signningTests == null ? string.Empty : string.Join(",", signningTests.Select(t => t.Type));
            Dictionary<ReportType, TransmitResult> autoAuditTransmitResults = null;
            Dictionary<ReportType, ErrorInfo> autoAuditErrorInfos = null;
            Dictionary<ReportType, TransmitResult> signningResults = null;
            Dictionary<ReportType, ErrorInfo> signningErrorInfos = null;

            try
            {
                // One version snapshot serves every report, so a sample that changes during the
                // loop fails the later Transmit calls with OutOfDate.
                string version = sample.Version;

                // Audited reports go through Transmit with Unknown-type HemaSlideScanner tests
                // excluded; in this method such tests can only go out through the signing path
                // below.
                var exclusiveTransmit = new SampleTransmitOption()
                {
                    Exceptor = IsAloneTransmit
                };
                if (reportTypes != null)
                {
                    foreach (var reportType in reportTypes)
                    {
                        // Instance is the same object as this. LastError is read at once so each
                        // report keeps its own error code.
                        TransmitResult transmitRes = Instance.Transmit(exclusiveTransmit, sample, reportType, lis, version, TransmitReason.Default);
                        ErrorInfo error = ErrorService.Instance.LastError;

                        // Both dictionaries are created on the first report, so they stay null
                        // when reportTypes is null or empty.
                        autoAuditTransmitResults = autoAuditTransmitResults == null ? new Dictionary<ReportType, TransmitResult>() : autoAuditTransmitResults;
                        autoAuditTransmitResults[reportType] = transmitRes;

                        autoAuditErrorInfos = autoAuditErrorInfos == null ? new Dictionary<ReportType, ErrorInfo>() : autoAuditErrorInfos;
                        autoAuditErrorInfos[reportType] = error;
                    }
                }

                // Signing tests are grouped by report and handled in ascending ReportType order; a
                // null list skips the block, while an empty list creates empty dictionaries.
                Dictionary<ReportType, List<ITest>> rt2Tests = GroupTests(signningTests);
                if (rt2Tests != null)
                {
                    IEnumerable<ReportType> signningReportTypes = rt2Tests.Keys.OrderBy(rt => rt);

                    signningResults = new Dictionary<ReportType, TransmitResult>();
                    signningErrorInfos = new Dictionary<ReportType, ErrorInfo>();
                    TestItems remindTestItems = sample.RemainTestItemsInfo;
                    string strRemindTestItems = remindTestItems.RemainTestItemsString;

                    // Outstanding items are judged only by the BloodRoutine and Scanning modes, as
                    // in ForceDirectTransmit.
                    bool hasLeastBlood = !string.IsNullOrEmpty(strRemindTestItems) && (AnalyzeModeWords.HasMode(strRemindTestItems, AnalyzeModeGroup.BloodRoutine) || AnalyzeModeWords.HasMode(strRemindTestItems, AnalyzeModeGroup.Scanning));

                    foreach (var reportType in signningReportTypes)
                    {
                        List<ITest> currentTests = rt2Tests[reportType];
                        // The exceptor limits the send to this report's signing tests, and
                        // DoDirectTransmit posts them through the direct path.
                        var st = new SampleTransmitOption()
                        {
                            Exceptor = t => !currentTests.Contains(t)
                        };

                        IReport r = sample.GetReport(reportType);
                        SampleState state = r == null ? default(SampleState) : r.State;
                        // A signing send is validated only when the report exists, no routine or
                        // scanning items remain, and its state counts as audited.
                        bool isValidated = r != null && !hasLeastBlood && state.IsAudited();

                        TransmitResult transmitRes = DoDirectTransmit(st, lis, sample, reportType, currentTests, isValidated, TransmitReason.Default);
                        ErrorInfo error = ErrorService.Instance.LastError;

                        signningResults[reportType] = transmitRes;
                        signningErrorInfos[reportType] = error;
                    }
                }

                // One timestamp is shared by all history entries of this call.
                DateTime now = DateTimeHelper.Now;
                if (autoAuditTransmitResults != null)
                {
                    foreach (var reportType in autoAuditTransmitResults.Keys)
                    {
                        TransmitResult r = autoAuditTransmitResults[reportType];
                        // History is updated only for audited reports that succeeded, with the
                        // ordered analysis modes of the tests actually sent; signing results never
                        // touch history.
                        if (r.Result)
                        {
                            string commedTestModeList = this.GetOrderedAnalyzeModes(r.CommedTests);

                            history.UpdateResult(new HistoryActionDetail(reportType, commedTestModeList), SampleDoneAction.Reported, auditor, now);
                        }
                    }
                }

                // True when any audited or signing send succeeded; one success is enough even if
                // other reports failed.
                if ((autoAuditTransmitResults != null && autoAuditTransmitResults.Keys.Any(r => autoAuditTransmitResults[r] != null && autoAuditTransmitResults[r].Result)) ||
                    (signningResults != null && signningResults.Keys.Any(r => signningResults[r] != null && signningResults[r].Result)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                // Results and key+value error pairs are joined into one summary trace, written
                // whether or not anything succeeded.
                string autoAuditTransmitResultsStr = autoAuditTransmitResults == null ? string.Empty : string.Join(",", autoAuditTransmitResults.Values);
                string autoAuditErrorInfosStr = autoAuditErrorInfos == null ? string.Empty : string.Join(",", autoAuditErrorInfos.Select(p => p.Key + "+" + p.Value));
                string signningResultsStr = signningResults == null ? string.Empty : string.Join(",", signningResults.Values);
                string signningErrorInfosStr = signningErrorInfos == null ? string.Empty : string.Join(",", signningErrorInfos.Select(p => p.Key + "+" + p.Value));

                GenericLogger<TraceLogger>.RecordInfo(
                    "ReportService.AutoAuditTransmit:finished, auditing {0} with {1}({2}), signning {3} with {4}({5}).",
                    auditingReports,
                    autoAuditTransmitResultsStr,
                    autoAuditErrorInfosStr,
                    signningTestTypes,
                    signningResultsStr,
                    signningErrorInfosStr);
            }
        }

        /// <summary>
        /// 获得排序的分析模式名称的列表
        /// </summary>
        /// <param name="tests">测试列表</param>
        /// <returns>排序过的分析模式列表</returns>
        internal string GetOrderedAnalyzeModes(IList<ITest> tests)
        {
            // Null gives an empty string. Otherwise tests are sorted by type, empty mode names are
            // dropped, and the rest are joined by AnalyzeModeWords.JoinMode.
            if (tests == null)
            {
                return string.Empty;
            }

            IEnumerable<ITest> sortedTests = tests.OrderBy(t => t.Type);
            string[] sortedModeList = sortedTests.Select(t => t.ModeAnalyzed).Where(t => !string.IsNullOrEmpty(t)).ToArray();

            return AnalyzeModeWords.JoinMode(sortedModeList);
        }

        /// <summary>
        /// True when any QoS run type concerns reportType; a null QoS list gives false.
        /// </summary>
        private static bool HasPromptLimit(ReportType reportType, List<RunType> qos)
        {
            if (qos == null)
            {
                return false;
            }

            foreach (var q in qos)
            {
                var r = q.ConcernReportType();
                if (reportType == r)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Groups tests by report type and keeps input order within each list; null in gives null,
        /// and empty in gives an empty dictionary.
        /// </summary>
        private static Dictionary<ReportType, List<ITest>> GroupTests(List<ITest> tests)
        {
            if (tests == null)
            {
                return null;
            }

            Dictionary<ReportType, List<ITest>> rt2Tests = new Dictionary<ReportType, List<ITest>>();
            foreach (var t in tests)
            {
                ReportType rt = t.Type.GetReport();
                if (!rt2Tests.ContainsKey(rt))
                {
                    rt2Tests[rt] = new List<ITest>();
                }

                rt2Tests[rt].Add(t);
            }

            return rt2Tests;
        }

        /// <summary>
        /// Starts from the report's full test list, or an empty list for a null report, and removes
        /// whole kinds the caller's tests lack. With no alone test among them, alone tests go; with
        /// no shared test, shared tests go. Example: input of one HemaSlideScanner test returns
        /// only the report's alone tests, and an empty input removes both kinds.
        /// </summary>
        private static List<ITest> CompleteDirectTransmitTests(IReport report, List<ITest> tests)
        {
            List<ITest> completeTests = report == null ? new List<ITest>() : report.Tests;
            bool hasAloneTransmit = false;
            bool hasNonShareTransmit = false;
            foreach (var t in tests)
            {
                var isAloneTransmit = IsAloneTransmit(t);
                hasAloneTransmit = hasAloneTransmit ? true : isAloneTransmit;
                hasNonShareTransmit = hasNonShareTransmit || !isAloneTransmit;
            }

            if (!hasAloneTransmit)
            {
                completeTests.RemoveAll(t => IsAloneTransmit(t));
            }

            if (!hasNonShareTransmit)
            {
                completeTests.RemoveAll(t => !IsAloneTransmit(t));
            }

            return completeTests;
        }

        /// <summary>
        /// True only when an option with an exceptor exists and the exceptor rejects the test.
        /// </summary>
        private static bool IsExceptByOption(SampleTransmitOption option, ITest test)
        {
            return option != null && option.Exceptor != null && option.Exceptor(test);
        }

        /// <summary>
        /// False only for an Unknown-type HemaSlideScanner test; null and every other test give
        /// true, which is why RemoveAll on this keeps only those scanner tests.
        /// </summary>
        private static bool HasUncompleteLimit(ITest test)
        {
            if (test != null && test.Type == TestType.Unknown && test.InstrumentType == InstrumentType.HemaSlideScanner)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unknown-type CVSlideScanner tests are sent only for Manual or Default reasons.
        /// Unknown-type HemaSlideScanner tests are sent for CommAfterAudit, Manual or Default.
        /// Every other test, null included, is allowed under any reason.
        /// </summary>
        private static bool IsTransmitUnderReason(ITest test, TransmitReason reason)
        {
            if (test != null && test.Type == TestType.Unknown && test.InstrumentType == InstrumentType.CVSlideScanner)
            {
                return reason == TransmitReason.Manual || reason == TransmitReason.Default;
            }

            if (test != null && test.Type == TestType.Unknown && test.InstrumentType == InstrumentType.HemaSlideScanner)
            {
                switch (reason)
                {
                    case TransmitReason.CommAfterAudit:
                    case TransmitReason.Manual:
                        return true;
                    case TransmitReason.Default:
                        return true;
                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// All shared tests go into one list at the front, and each alone test gets its own list
        /// after it, in input order. Example: A shared, B alone, C shared, D alone gives [[A, C],
        /// [B], [D]]. Null gives null, and empty gives an empty list.
        /// </summary>
        private List<List<ITest>> GroupByAloneTransmit(List<ITest> tests)
        {
            if (tests == null)
            {
                return null;
            }

            List<ITest> shareTests = new List<ITest>();
            List<List<ITest>> aloneTests = new List<List<ITest>>();
            foreach (var test in tests)
            {
                bool isAloneTransmit = IsAloneTransmit(test);
                if (isAloneTransmit)
                {
                    aloneTests.Add(new List<ITest> { test });
                }
                else
                {
                    shareTests.Add(test);
                }
            }

            if (shareTests.Count > 0)
            {
                aloneTests.Insert(0, shareTests);
            }

            return aloneTests;
        }

        /// <summary>
        /// Alone means an Unknown-type HemaSlideScanner test; such tests are posted in requests of
        /// their own.
        /// </summary>
        private static bool IsAloneTransmit(ITest test)
        {
            if (test != null && test.Type == TestType.Unknown && test.InstrumentType == InstrumentType.HemaSlideScanner)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same condition as IsAloneTransmit, so the CV manual options select the same
        /// tests that are sent alone.
        /// </summary>
        private static bool IsCv(ITest test)
        {
            if (test != null && test.Type == TestType.Unknown && test.InstrumentType == InstrumentType.HemaSlideScanner)
            {
                return true;
            }

            return false;
        }

        private static TransmitResult DoDirectTransmit(SampleTransmitOption option, ILis lis, ISample sample, ReportType reportType, List<ITest> tests, bool isValidated, TransmitReason reason)
        {
            // failCount and the sent list live outside the try so the finally trace can report how
            // many posts failed.
            int failCount = 0;
            var res = TransmitResult.Failed;
            var commedTests = new List<ITest>();

            try
            {
                // Keeps analyzed tests that are allowed under the reason and not excepted by the
                // option, then applies the communication filter. ReportTypeHelper then splits them
                // into messages by type, Matched state and the alone rule.
                IEnumerable<ITest> finishedTests = tests.Where(t => t.AnalyzeTime.HasValue && IsTransmitUnderReason(t, reason)).Where(t => !IsExceptByOption(option, t));
                finishedTests = FilterCommTests(finishedTests);
                List<List<ITest>> groups = ReportTypeHelper
                    .GroupCommunicationMessage(reportType, finishedTests, t => t.Type, t => t.State == ResultType.Matched, IsAloneTransmit);

                // A null grouping is treated as nothing to send, which ends in success with no
                // tests.
                groups = groups == null ? new List<List<ITest>>() : groups;

                //发送数据
                DateTime now = DateTimeHelper.Now;
                // Every group is posted with one timestamp, even after an earlier failure; the
                // sixth request argument is true here, where Transmit passes false.
                foreach (var g in groups)
                {
                    List<string> testIds = g.Select(t => t.Identifier).ToList();
                    bool transmitRes = lis.PostResult(new LisPostResultRequest(lis.GenerateNewRequestIdentifier(), now, sample.Identifier, testIds, reportType, true, isValidated));

                    // Failures are counted; any failure makes the whole call fail with
                    // TransmitFail, and the collected tests are then not returned.
                    failCount = failCount + (transmitRes ? 0 : 1);
                    commedTests.AddRange(g);
                }

                if (failCount > 0)
                {
                    ErrorService.Instance.LastError = new ErrorInfo(ErrorCode.TransmitFail, null);
                    return res;
                }

                res.Result = true;
                // Distinct removes tests that appear in more than one group.
                res.CommedTests = commedTests.Distinct().ToList();
                return res;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    failCount > 0,
                    "ReportService.DoDirectTransmit:fail, sample is {0}, reportType is {1}, postFailCount is {2}.",
                    sample,
                    reportType,
                    failCount);
            }
        }

        /// <summary>
        /// 申请方式填写CRP参数
        /// </summary>
        /// <param name="test">测试</param>
        /// <param name="cmd">矫正命令</param>
        /// <returns>参数是否填全</returns>
        private bool FillQueryParam(ITest test, CmdCorrectCrp cmd)
        {
            // Fills the command's first three parameter slots with WBC, HCT and PLT, in that
            // order, from the test's values in the current unit. A missing parameter still gets a
            // slot with only its type set, and it makes the result false.
            bool isFilled = true;

            List<IvdQueryParamType> paramTypes = new List<IvdQueryParamType>() { IvdQueryParamType.QUERYTYPE_WBC, IvdQueryParamType.QUERYTYPE_HCT, IvdQueryParamType.QUERYTYPE_PLT };
            Parameters ps = test == null ? new Parameters() : test.ParametersInCurrentUnit;
            AbnormalAlarm al = test == null ? new AbnormalAlarm() : test.FlagAlarms;

            for (int i = 0; i < paramTypes.Count; i++)
            {
                var param = QueryCtrParam.Empty;
                param.ParamType = paramTypes[i];

                string paramName = NativeDataTransConverter.ToParamId(paramTypes[i]);
                var p = ps.FirstOrDefault(c => c.Name == paramName);

                if (p == null)
                {
                    isFilled = false;
                }
                else
                {
                    param.Unit = p.Unit;
                    // Only a boxed double result is copied, narrowed to float; any other result
                    // type leaves the value as it is in QueryCtrParam.Empty.
                    if (p.Result is double)
                    {
                        param.Val = (float)(double)p.Result;
                    }

                    // The R flag is set when the test has any of three CRP alarms, or when the
                    // parameter itself has the Corrected flag. Example: HCT with Corrected and no
                    // alarms gets R, while WBC and PLT without it stay unflagged.
                    if (al.HasAlarm(AbnormalAlert.CrpAspirationLack) || al.HasAlarm(AbnormalAlert.CrpCHError) || al.HasAlarm(AbnormalAlert.CrpHctInput))
                    {
                        param.Flag |= CrpParamFlag.CRP_PARAM_FLAG_R;
                    }

                    if ((p.Flag & ParamFlag.Corrected) == ParamFlag.Corrected)
                    {
                        param.Flag |= CrpParamFlag.CRP_PARAM_FLAG_R;
                    }
                }

                // Slots are written by index, so ParamArray must hold at least three entries.
                cmd.ParamArray[i] = param;
            }

            return isFilled;
        }

        /// <summary>
        /// 报告方式填写CRP参数
        /// </summary>
        /// <param name="test">测试</param>
        /// <param name="cmd">矫正命令</param>
        /// <returns>参数是否填全</returns>
        private bool FillQueryParam(ILisTest test, CmdCorrectCrp cmd)
        {
            // Same WBC, HCT and PLT fill from the request's own parameters, without the R flag
            // logic; a null request gives three type-only slots and false.
            bool isFilled = true;

            List<IvdQueryParamType> paramTypes = new List<IvdQueryParamType>() { IvdQueryParamType.QUERYTYPE_WBC, IvdQueryParamType.QUERYTYPE_HCT, IvdQueryParamType.QUERYTYPE_PLT };

            Parameters ps = test == null ? new Parameters() : test.Parameters;
            for (int i = 0; i < paramTypes.Count; i++)
            {
                var param = QueryCtrParam.Empty;
                param.ParamType = paramTypes[i];

                string paramName = NativeDataTransConverter.ToParamId(paramTypes[i]);
                var p = ps.FirstOrDefault(c => c.Name == paramName);

                if (p == null)
                {
                    isFilled = false;
                }
                else
                {
                    param.Unit = p.Unit;
                    if (p.Result is double)
                    {
                        param.Val = (float)(double)p.Result;
                    }
                }

                cmd.ParamArray[i] = param;
            }

            return isFilled;
        }

        #endregion

        #region member variable
        /// <summary>
        /// 样本操作服务实例
        /// </summary>
        private static SampleOperateService instance = new SampleOperateService();
        #endregion
    }
}
