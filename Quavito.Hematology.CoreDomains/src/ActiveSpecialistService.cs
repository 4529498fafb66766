/*
 * Holds the list of sample audit specialists and picks one by usage, report type, instruments or
 * sample. It also keeps the stored auto-audit auditor and signature in line with the current user.
 * Initialize swaps in a new list and Uninitialize empties it. Every read or scan of the list
 * happens under a lock on the singleton, so a swap is never seen halfway. Auto-audit specialists
 * are matched to instruments through AutoAuditForInstrumentSerial, which maps four auto-audit
 * usages to instrument serials. The default auto-audit specialist is the fallback when no
 * instrument matches. Usages outside those four never count as effective for auto-audit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CoreDomains
{
    using Quavito.Hematology.Logger;

    /// <summary>
    /// 系统样图审核专家服务
    /// </summary>
    public class ActiveSpecialistService : IActiveSpecialistService
    {
        /// <summary>
        /// 系统样本审核服务单例示例
        /// </summary>
        private static ActiveSpecialistService instance = new ActiveSpecialistService();

        /// <summary>
        /// 系统专家库实例地址
        /// </summary>
        private List<ISpecialist> specialists = new List<ISpecialist>();

        /// <summary>
        /// Prevents a default instance of the <see cref="ActiveSpecialistService" /> class from being created.
        /// </summary>
        private ActiveSpecialistService()
        {
        }

        /// <summary>
        /// 系统样本审核服务单例示例
        /// </summary>
        public static IActiveSpecialistService Instance => instance;

        /// <summary>
        /// 获取所有样本审核专家系统
        /// </summary>
        public List<ISpecialist> AllSpecialists
        {
            get
            {
                // A copy is returned, so callers can enumerate it without the lock while
                // Initialize or Uninitialize replaces the field.
                lock (this)
                {
                    return new List<ISpecialist>(specialists);
                }
            }
        }

        /// <summary>
        /// Gets the prompt specialist.
        /// </summary>
        /// <value>
        /// The prompt specialist.
        /// </value>
        public ISpecialist PromptSpecialist
        {
            get
            {
                lock (this)
                {
                    // Returns the first entry in list order with the Prompt usage, or null if none
                    // was registered.
                    return specialists.FirstOrDefault(s => s.Usage == SpecialistUsage.Prompt);
                }
            }
        }

        /// <summary>
        /// Gets the default automatic audit specialist usage.
        /// </summary>
        /// <value>
        /// The default automatic audit specialist usage.
        /// </value>
        public SpecialistUsage DefaultAutoAuditSpecialistUsage => SpecialistUsage.BC6800SerialsAutoAudit;

        /// <summary>
        /// 获取缺省的自动审核样本的专家模板
        /// </summary>
        private ISpecialist DefaultAutoAuditSpecialist
        {
            get
            {
                lock (this)
                {
                    // Can be null when no specialist with the default usage was registered, and
                    // that null passes straight through to callers of GetSpecialist.
                    return specialists.FirstOrDefault(s => s.Usage == DefaultAutoAuditSpecialistUsage);
                }
            }
        }

        /// <summary>
        /// 初始化样本审核专家服务
        /// </summary>
        /// <param name="allspecialists">系统专家系统</param>
        public void Initialize(params ISpecialist[] allspecialists)
        {
            lock (this)
            {
                // The params array becomes a new list, so later changes to the caller's array do
                // not reach the service. Duplicate usages are kept, and lookups return the first
                // one.
                specialists = allspecialists.ToList();
            }
        }

        /// <summary>
        /// Uninitializes this instance.
        /// </summary>
        public void Uninitialize()
        {
            lock (this)
            {
                specialists = new List<ISpecialist>();
            }
        }

        /// <summary>
        /// 获取自动审核的起始节点
        /// </summary>
        /// <returns>起始节点</returns>
        public string GetAutoAuditStartNodeId()
        {
            // The start node uses the graph base only when auto-audit is not set to reexam-only.
            bool useGraphBase = !AutoAuditConfig.UseReexamOnly();
            return BloodRoutineGraphConsts.GetStartNodeID(useGraphBase);
        }

        /// <summary>
        /// 获取特定项目的样图审核专家系统
        /// </summary>
        /// <param name="usage">项目名称</param>
        /// <returns>判断的样本审核专家</returns>
        public ISpecialist GetSpecialist(SpecialistUsage usage)
        {
            // Returns the first entry in list order with that usage, or null.
            lock (this)
                return specialists.FirstOrDefault(s => s.Usage == usage);
        }

        /// <summary>
        /// 获取对指定项目再检查使用的专家模板
        /// </summary>
        /// <param name="reportType">报告类型</param>
        /// <param name="effectiveInstruments">有效的仪器列表</param>
        /// <param name="sample">标本</param>
        /// <returns>专家模板</returns>
        public ISpecialist GetSpecialist(ReportType reportType, IList<InstrumentType> effectiveInstruments, ISample sample)
        {
            if (effectiveInstruments == null)
            {
                throw new ArgumentNullException(nameof(effectiveInstruments));
            }

            if (sample == null)
            {
                throw new ArgumentNullException(nameof(sample));
            }

            IReport report = sample.GetReport(reportType);
            // A sample without this report is handled as having no tests, so the overload below
            // logs and returns null rather than failing.
            var reportTestList = report == null ? new List<ITest>() : report.CurrentTests;
            return this.GetSpecialist(reportType, effectiveInstruments, reportTestList);
        }

        /// <summary>
        /// Gets the critical check specialist.
        /// </summary>
        /// <param name="reportType">Type of the report.</param>
        /// <param name="effectiveInstruments">The effective instruments.</param>
        /// <param name="tests">The tests.</param>
        /// <returns>ISpecialist.</returns>
        public ISpecialist GetCriticalCheckSpecialist(ReportType reportType, IList<InstrumentType> effectiveInstruments, IList<ITest> tests)
        {
            return this.GetCriticalCheckSpecialistImplement(reportType, effectiveInstruments, tests, AutoAuditConfig.UseReexamOnly());
        }

        /// <summary>
        /// 获取样本审核的专家模板
        /// </summary>
        /// <param name="reportType">报告类型</param>
        /// <param name="effectiveInstruments">有效的仪器列表</param>
        /// <param name="tests">The tests.</param>
        /// <returns>判断的样本审核专家</returns>
        public ISpecialist GetSpecialist(ReportType reportType, IList<InstrumentType> effectiveInstruments, IList<ITest> tests)
        {
            if (effectiveInstruments == null)
            {
                throw new ArgumentNullException(nameof(effectiveInstruments));
            }

            if (tests == null)
            {
                throw new ArgumentNullException(nameof(tests));
            }

            // Only blood routine reports have auto-audit specialists, and any other type yields
            // null.
            if (reportType != ReportType.BloodRoutine)
            {
                return null;
            }

            // An empty list is logged and yields null, because tests[0] is needed below to reach
            // the sample.
            if (tests.Count <= 0)
            {
                TraceLogger.RecordInfo("ActiveSpecialistService.GetSpecialist tests count invalid");
                return null;
            }

            // The first test's owner stands for the sample of the whole list.
            ISample sample = tests[0].Owner;
            if (sample.IsBackground)
            {
                return null;
            }

            bool isNormalSample = sample.ItemType == ItemType.Blood;
            if (!isNormalSample)
            {
                return null;
            }

            // Keeps tests whose type belongs to the requested report and whose analysis info is an
            // AnalyseInfo, and takes their instruments. Duplicates may remain, which does not
            // affect the Any check. For example, tests without AnalyseInfo leave this array empty,
            // so the first pass is skipped.
            InstrumentType[] usedInstTypes = tests.Where(t => t.Type.GetReport() == reportType).Select(t => t.AnalyseInfo).Where(a => a is AnalyseInfo).Cast<AnalyseInfo>().Select(a => a.InstrumentType).ToArray();
            const int Begin = 0;
            lock (this)
            {
                // The instruments actually used by the tests take priority over the effective
                // instrument list. For example, tests measured on a BC75-serial instrument pick
                // the BC7500 specialist, even if the effective list would have matched the BC6800
                // one first.
                if (usedInstTypes.Length > Begin)
                {
                    foreach (ISpecialist specialist in specialists)
                    {
                        if (IsEffectiveAutoAuditSpecialist(specialist, usedInstTypes))
                        {
                            return specialist;
                        }
                    }
                }

                // Second pass: the first specialist, in list order, whose serial contains any
                // effective instrument.
                foreach (ISpecialist specialist in specialists)
                {
                    if (IsEffectiveAutoAuditSpecialist(specialist, effectiveInstruments))
                    {
                        return specialist;
                    }
                }
            }

            // This property locks again after the block above has released its lock. The result
            // may be null.
            return this.DefaultAutoAuditSpecialist;
        }

        /// <summary>
        /// 获取对该样本提示的专家模板
        /// </summary>
        /// <param name="sample">样本</param>
        /// <param name="report">哪个报告</param>
        /// <returns>专家模板</returns>
        public ISpecialist GetPromptSpecialist(ISample sample, ReportType report)
        {
            if (sample == null)
            {
                throw new ArgumentNullException(nameof(sample));
            }

            if (report != ReportType.BloodRoutine)
            {
                return null;
            }

            if (sample.IsBackground)
            {
                return null;
            }

            // Here the item type comes from SampleInfo, whereas GetSpecialist reads ItemType on
            // the sample itself.
            bool isNormalSample = sample.SampleInfo.ItemType == ItemType.Blood;
            if (isNormalSample)
            {
                return this.PromptSpecialist;
            }

            return null;
        }

        /// <summary>
        /// Checks the and correct signature.
        /// </summary>
        /// <param name="auditor">The auditor.</param>
        public void CheckAndCorrectSignature(IUser auditor)
        {
            // Never assigned here, so the failure log always shows it as null.
            AutoAuditConfig cfg = null;
            bool isSuccess = false;
            try
            {
                UserInfo user = auditor?.UserInfo;
                if (user != null)
                {
                    //// 最近一次设置的审核医生签名有效
                    AutoAuditConfig.Signature = user.Signature;
                }

                CorrectAutoAuditor(user);
                isSuccess = true;
            }
            finally
            {
                // isSuccess stays false only if an exception left the try block, so the log is
                // written only in that case and the exception still propagates.
                TraceLogger.RecordInfoIf(!isSuccess, "ActiveSpecialistService.CheckAndCorrectSignature:fail, auditor is {0}, cfg is {1}.", auditor, cfg);
            }
        }

        /// <summary>
        /// 获取导入样本专家模板状态
        /// </summary>
        /// <returns>导入样本专家模板状态</returns>
        public List<ISpecialist> GetImportAutoAuditSpecialists()
        {
            var result = new List<ISpecialist>();
            lock (this)
            {
                foreach (ISpecialist specialist in this.specialists)
                {
                    // Everything except the None, Prompt and DemoAutoAudit usages counts as an
                    // imported auto-audit specialist, including any usage
                    // AutoAuditForInstrumentSerial does not map.
                    if (specialist.Usage != SpecialistUsage.None
                        && specialist.Usage != SpecialistUsage.Prompt
                        && specialist.Usage != SpecialistUsage.DemoAutoAudit)
                    {
                        result.Add(specialist);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the effective automatic audit specialists.
        /// </summary>
        /// <param name="instruments">The instruments.</param>
        /// <returns>List&lt;ISpecialist&gt;.</returns>
        public List<ISpecialist> GetEffectiveAutoAuditSpecialists(params InstrumentType[] instruments)
        {
            List<ISpecialist> result = new List<ISpecialist>();
            lock (this)
            {
                foreach (ISpecialist specialist in this.specialists)
                {
                    // Unlike GetSpecialist, every matching specialist is collected, and list order
                    // is kept.
                    bool isEffectiveSpecialist = IsEffectiveAutoAuditSpecialist(specialist, instruments);
                    if (isEffectiveSpecialist)
                    {
                        result.Add(specialist);
                    }
                }

                // Falls back to the default only when nothing matched. Monitor locks are
                // re-entrant, so the default property's own lock does not block here. If no
                // default exists, the result is empty.
                if (result.Count <= 0)
                {
                    AddSpecialist(result, this.DefaultAutoAuditSpecialist);
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the instrument serial relate to automatic audit specialist.
        /// </summary>
        /// <param name="specialist">The specialist.</param>
        /// <returns>InstrumentSerial.</returns>
        public InstrumentSerial GetInstrumentSerialRelateToAutoAuditSpecialist(ISpecialist specialist)
        {
            // A null specialist yields null, and so does a usage outside the four auto-audit
            // usages.
            return specialist == null ? null : AutoAuditForInstrumentSerial(specialist.Usage);
        }

        /// <summary>
        /// Determines whether the specified specialist is effective automatic audit specialist to sample.
        /// </summary>
        /// <param name="specialist">The specialist.</param>
        /// <param name="sample">The sample.</param>
        /// <returns><c>true</c> if the specified sample is effect to sample; otherwise, <c>false</c>.</returns>
        public bool IsAutoAuditSpecialistEffectiveToSample(ISpecialist specialist, ISample sample)
        {
            if (specialist == null)
            {
                throw new ArgumentNullException(nameof(specialist));
            }

            if (sample == null)
            {
                throw new ArgumentNullException(nameof(sample));
            }

            SpecialistUsage usage = specialist.Usage;
            // The report is the one the specialist's usage targets. A sample without that report
            // gives an empty test list and thus false.
            ReportType report = SpecialistUsageHelper.GetTarget(usage);
            IReport reportSet = sample.GetReport(report);
            List<ITest> tests = reportSet?.CurrentTests;
            tests = tests ?? new List<ITest>();
            InstrumentSerial serial = AutoAuditForInstrumentSerial(usage);
            // Filters on the blood routine test type directly, unlike GetSpecialist, which filters
            // by the report of each test type.
            List<InstrumentType> usedInsts = tests.Where(t => t.Type == TestType.BloodRoutine).Select(t => t.AnalyseInfo).OfType<AnalyseInfo>().Select(a => a.InstrumentType).ToList();
            return serial != null && usedInsts.Any(serial.HasInstrument);
        }

        private static bool IsEffectiveAutoAuditSpecialist(ISpecialist specialist, IList<InstrumentType> instruments)
        {
            InstrumentSerial serial = AutoAuditForInstrumentSerial(specialist.Usage);
            // Usages without a serial, such as Prompt, always give false, whatever instruments are
            // passed.
            return serial != null && instruments.Any(i => serial.HasInstrument(i));
        }

        private static void AddSpecialist(IList<ISpecialist> specialists, ISpecialist specialist)
        {
            // Null entries are skipped, so callers never get a list that holds null.
            if (specialist != null)
            {
                specialists.Add(specialist);
            }
        }

        private static void CorrectAutoAuditor(UserInfo user)
        {
            AutoAuditConfig cfg = null;
            string signature = string.Empty;
            bool isAuditorChanged = false,
                 updateRes = false,
                 isSuccess = false;
            try
            {
                // A null config ends the method without changes. Because isSuccess is still false
                // then, the finally block logs it.
                cfg = ConfigProvider.New<AutoAuditConfig>();
                if (cfg == null)
                {
                    return;
                }

                signature = AutoAuditConfig.Signature;
                // The stored data counts as correct only if a user is given, the user name equals
                // the configured auditor, and the user's signature equals the static signature.
                bool isCorrect = user != null && user.UserName == cfg.Auditor && user.Signature == signature;
                isAuditorChanged = !isCorrect;
                if (isCorrect)
                {
                    isSuccess = true;
                    return;
                }

                // Without a user, both the auditor and the signature are reset to "admin".
                string userName = user == null ? "admin" : user.UserName;
                string sign = user == null ? "admin" : user.Signature;
                cfg.Auditor = userName;
                AutoAuditConfig.Signature = sign;
                // The outcome of the update becomes the outcome of the method.
                updateRes = cfg.UpdateConfig(false);
                isSuccess = updateRes;
            }
            finally
            {
                // A successful run logs only when the auditor was rewritten, and any failure is
                // always logged. For example, a matching user gives success with no change, so
                // nothing is recorded.
                var isRecord = isSuccess ? isAuditorChanged : true;
                TraceLogger.RecordInfoIf(isRecord, "ActiveSpecialistService.CorrectAutoAuditor:finished, user is {0}, cfg is {1}, signature is {2}, isAuditorChanged is {3}, updateRes is {4}, isSuccess is {5}.", user, cfg, signature, isAuditorChanged, updateRes, isSuccess);
            }
        }

        private static InstrumentSerial AutoAuditForInstrumentSerial(SpecialistUsage usage)
        {
            switch (usage)
            {
                // Only these four usages map to an instrument serial.
                case SpecialistUsage.BC6800SerialsAutoAudit:
                    return InstrumentSerials.BC68Serial;
                case SpecialistUsage.BC6000SerialsAutoAudit:
                    return InstrumentSerials.BC60RVetSerial;
                case SpecialistUsage.BC6800PlusSerialsAutoAudit:
                    return InstrumentSerials.BC68PlusSerial;
                case SpecialistUsage.BC7500SerialsAutoAudit:
                    return InstrumentSerials.BC75Serial;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the critical check specialist implement.
        /// </summary>
        /// <param name="reportType">Type of the report.</param>
        /// <param name="effectiveInstruments">The effective instruments.</param>
        /// <param name="tests">The tests.</param>
        /// <param name="useReexamOnly">The use reexam only.</param>
        /// <returns>ISpecialist.</returns>
        internal ISpecialist GetCriticalCheckSpecialistImplement(ReportType reportType, IList<InstrumentType> effectiveInstruments, IList<ITest> tests, bool useReexamOnly)
        {
            // Reexam-only mode disables the critical check specialist. Otherwise the choice is the
            // same as the regular GetSpecialist overload for tests.
            return useReexamOnly ? null : this.GetSpecialist(reportType, effectiveInstruments, tests);
        }
    }
}
