/*
 * Holds the application-side logic for rule specialists used by auto audit and by result hints.
 * The class keeps three pieces of state, each read and written under lock(this): one active
 * auto-audit usage, an operate mode, and, while in dry-run mode, a factory-made copy of the active
 * specialist together with queried samples and a CSV formatter. A dry run starts with
 * EnterDryRunMode, then BeginDryRun loads samples and builds the formatter, and
 * DryRunReturnFormattedSample runs one sample per index. EndDryRun drops the samples, CommitDryRun
 * copies the tested graph to the live specialist, and LeaveDryRunMode returns to Normal. Rule
 * import and copy translate between SpecialistModel and RuleRouteGraph and strip entries the
 * installed instruments cannot support. They then lock, upgrade, unlock and persist the target
 * specialist, and hint settings follow the same pattern on the prompt specialist.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.ConfigService;
using TsUtility = Quavito.Hematology.Utility;
using Quavito.Hematology.DiskManagement;
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 分析师业务类
    /// </summary>
    class SpecialistApp : ServiceProviderBase, ISpecialistApp
    {
        #region Fields

        /// <summary>
        /// Usage key of the specialist that rule editing, export, import and dry-run entry act on.
        /// It starts from the service's default auto-audit usage, and within this class only
        /// SetActiveAutoAuditSpecialist changes it.
        /// </summary>
        private SpecialistUsage activeSpecialist = ActiveSpecialistService.Instance.DefaultAutoAuditSpecialistUsage;//当前业务所使用的分析师
        /// <summary>
        /// Either Normal or DryRun in the code shown. EnterDryRunMode moves Normal to DryRun and
        /// LeaveDryRunMode moves DryRun back to Normal; any other starting value makes both of them
        /// fail.
        /// </summary>
        private SpecialistOperateMode operateMode = SpecialistOperateMode.Normal;
        /// <summary>
        /// Separate specialist instance built by SpecialistFactory from the active one.
        /// UpdateAutoAuditSpecialist upgrades it in memory without persisting it, and only
        /// CommitDryRun carries its graph over to the live specialist.
        /// </summary>
        private ISpecialist dryrunSpecialist;
        /// <summary>
        /// Samples returned by the BeginDryRun query, indexed by TryDryRun. It is null when no
        /// batch is loaded, and TryDryRun then fails for every index.
        /// </summary>
        private ARContainer<ISample> dryrunSamples;
        /// <summary>
        /// Created in BeginDryRun and set to null in EndDryRun. The header and per-sample
        /// formatting methods dereference it, so they only work between those two calls.
        /// </summary>
        private DryRunSampleCsvFormater dryRunSampleCsvFormatter;//每个样本对应的相应的审核信息

        /// <summary>
        /// Root for the temporary folders made by ReadFromRuleFile. Each import unpacks into its
        /// own GUID-named subfolder here, so concurrent imports do not share files.
        /// </summary>
        private static string cacheDirectory = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
        /// <summary>
        /// Removed from every cell-series alert list in GetAlerts, so rule editors are never
        /// offered these alerts.
        /// </summary>
        private static readonly AbnormalAlert[] exceptAlerts = { AbnormalAlert.Invalid };
        /// <summary>
        /// Computed once per process. GetAbnAlerts intersects instrument alarms with it, so only
        /// measure-error alerts reach the SupportAbnAlerts list.
        /// </summary>
        private static readonly AbnormalAlert[] abnAlerts = AbnormalAlertHelper.GetMeasureErrorAlerts().ToArray();
        #endregion Fields


        public SpecialistApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {

        }

        #region Properties

        #region Alerts

        /// <summary>
        /// 获取 CRP 所支持的报警。
        /// </summary>
        private static AbnormalAlert[] CrpAlerts
        {
            // Builds a new array on every read, so a caller that changes the returned array does
            // not affect later reads. The set is fixed and does not depend on the installed
            // instruments.
            get
            {
                return new AbnormalAlert[]
                {
                    AbnormalAlert.CrpAspirationLack,
                    AbnormalAlert.CrpCHError,
                    AbnormalAlert.CrpHctInput,
                    AbnormalAlert.CrpNeedCali,
                };
            }
        }

        /// <summary>
        /// 获取 SAA 所支持的报警。
        /// </summary>
        private static AbnormalAlert[] SAAlerts
        {
            // Like CrpAlerts, this returns a fresh fixed array on each read, used both for the Saa
            // alert group and for the flattened hint alert list.
            get
            {
                return new AbnormalAlert[]
                {
                    AbnormalAlert.SAAProzoneAbn,
                };
            }
        }

        #endregion Alerts

        /// <summary>
        /// 当前业务所使用的分析师
        /// </summary>
        private SpecialistUsage ActiveSpecialist
        {
            get
            {
                // Takes the same lock that SetActiveAutoAuditSpecialist uses for writing, so a
                // reader sees either the old or the new usage. The value can still change right
                // after it is returned.
                lock (this)
                {
                    return this.activeSpecialist;
                }
            }
        }

        /// <summary>
        /// Returns a snapshot taken under the lock. Callers use it outside the lock, so
        /// LeaveDryRunMode may clear the field while they still hold the old instance.
        /// </summary>
        private ISpecialist DryrunSpecialist
        {
            get
            {
                lock (this)
                {
                    return this.dryrunSpecialist;
                }
            }
        }

        #endregion Properties




        /// <summary>
        /// Returns a as a percentage of b, or 0 when b is 0 instead of dividing by zero. Example: a
        /// = 3, b = 4 gives 3.0 / 4 = 0.75, times 100 = 75.0; a = 5, b = 0 gives 0.
        /// </summary>
        internal static double CalcRate(long a, long b)
        {
            if (b == 0)
            {
                return 0;
            }

            // Multiplying by 1.0 makes the division floating-point; with two longs, 3 / 4 would
            // truncate to 0.
            double value = (a * 1.0) / b;

            return value * 100;
        }


        /// <summary>
        /// Reads the mode under the lock so it matches what the dry-run transition methods last
        /// wrote.
        /// </summary>
        public SpecialistOperateMode GetOperateMode()
        {
            lock (this)
            {
                return this.operateMode;
            }
        }

        /// <summary>
        /// Switches to dry-run mode by making a fresh copy of the active specialist. It returns
        /// false when no specialist exists for the active usage or when the mode is not Normal.
        /// Leftover dry-run state is overwritten but logged as unexpected.
        /// </summary>
        public bool EnterDryRunMode()
        {
            var usage = SpecialistUsage.None;
            ISpecialist currentSpecialist = null;
            var currentOperateMode = SpecialistOperateMode.None;
            var hasDryRunSpecialist = false;
            var hasDryRunSamples = false;
            var isSuccess = false;

            try
            {
                #region Parameters Checking

                // The active usage and its specialist are resolved before the lock is taken,
                // because GetSpecialist is an outside service call.
                usage = this.ActiveSpecialist;
                currentSpecialist = ActiveSpecialistService.Instance.GetSpecialist(usage);
                if (currentSpecialist == null)
                {
                    return false;
                }

                #endregion Parameters Checking

                lock (this)
                {
                    currentOperateMode = this.operateMode;
                    // Only Normal may enter. A second call while already in DryRun fails, so an
                    // existing dry-run copy and its loaded samples are not replaced mid-session.
                    if (currentOperateMode != SpecialistOperateMode.Normal)
                    {
                        return false;
                    }

                    // Recorded only for logging: in Normal mode both references are expected to be
                    // null, and finding either set marks the call as unexpected in the finally
                    // block.
                    hasDryRunSpecialist = this.dryrunSpecialist != null;
                    hasDryRunSamples = this.dryrunSamples != null;

                    // The copy is what dry runs and dry-run edits act on. The live specialist
                    // stays untouched until CommitDryRun.
                    this.dryrunSpecialist = SpecialistFactory.Instance.Create(currentSpecialist);
                    // Any older sample batch is dropped, so BeginDryRun has to run again before
                    // samples can be processed.
                    this.dryrunSamples = null;
                    this.operateMode = SpecialistOperateMode.DryRun;

                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                // The log line is written on failure, and also on success when stale dry-run state
                // was found and overwritten.
                var unexpected = hasDryRunSpecialist || hasDryRunSamples;

                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess || unexpected,
                    "SpecialistApp.EnterDryRunMode:fail or unexpected, usage is {0}, currentSpecialist is {1}, currentOperateMode is {2}, hasDryRunSpecialist is {3}, hasDryRunSamples is {4}, isSuccess is {5}, unexpected is {6}.",
                    usage,
                    currentSpecialist,
                    currentOperateMode,
                    hasDryRunSpecialist,
                    hasDryRunSamples,
                    isSuccess,
                    unexpected);
            }
        }

        /// <summary>
        /// Loads the blood samples measured in the inclusive day range [begin, end] into the
        /// dry-run batch and returns how many there are. It returns -1 when not in DryRun mode,
        /// when there is no dry-run specialist or repository, or when the query returns null.
        /// Everything runs under the lock, including the repository query.
        /// </summary>
        public int BeginDryRun(DateTime begin, DateTime end)
        {
            ISampleRepository reps = null;
            SpecialistOperateMode opMode = SpecialistOperateMode.None;
            ARContainer<ISample> queryRes = null;
            int sampleCount = 0;
            var isSuccess = false;
            try
            {
                lock (this)
                {
                    reps = (ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample));
                    opMode = this.operateMode;
                    // All three conditions must hold. Calling this before EnterDryRunMode, or
                    // after LeaveDryRunMode, yields -1.
                    if (null == reps || SpecialistOperateMode.DryRun != opMode || null == this.dryrunSpecialist)
                    {
                        return -1;
                    }

                    //设置查询条件

                    DBQueryCondition queryCondofion = new DBQueryCondition();
                    // Only the day parts count. begin is cut to its midnight, and end is moved one
                    // day ahead before being cut, so every time on end's day falls before
                    // EndDateTime. Example: begin at 15:30 and end at 09:00 on the same day cover
                    // that whole day.
                    queryCondofion.StartDateTime = begin.Date;
                    queryCondofion.EndDateTime = end.AddDays(1).Date;

                    // Requests every SampleState value except None, so samples in any real state
                    // are included.
                    queryCondofion.State = Enum.GetValues(typeof(SampleState)).Cast<SampleState>().Except(new SampleState[] { SampleState.None,SampleState.None }).ToList();

                    // Restricts the batch to blood items that are not background samples.
                    queryCondofion.ItemType = ItemType.Blood;
                    queryCondofion.IsBackground = false;
                    queryRes = reps.Query(queryCondofion);
                    if (null == queryRes)
                    {
                        return -1;
                    }
                    sampleCount = queryRes.Count;

                    // Replaces any earlier batch, so the indexes passed to
                    // DryRunReturnFormattedSample always refer to the latest query.
                    this.dryrunSamples = queryRes;
                    // Resets the dry-run specialist's statistics, so the counts collected during
                    // this batch start from zero.
                    this.dryrunSpecialist.ClearStat();
                    //根据规则 控制规则生成CsvFile
                    this.dryRunSampleCsvFormatter = new DryRunSampleCsvFormater(this.GetforceCheckModelCtrRuleList(), this.dryrunSpecialist.Usage);
                    // Success is flagged only after the formatter exists, so a logged success
                    // guarantees the header methods can be called.
                    isSuccess = true;
                    return sampleCount;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.BeginDryRun:fail, begin is {0}, end is {1}, reps is {2}, currentOperateMode is {3}, queryRes is {4},  count is {5},  isSuccess is {6}",
                    begin,
                    end,
                    reps,
                    opMode,
                    queryRes,
                    sampleCount,
                    isSuccess);
            }
        }

        /// <summary>
        /// Runs the dry-run specialist on the sample at index and returns Success with the
        /// formatter's CSV text for that sample. It returns InvalidOperation with an empty string
        /// when TryDryRun reports false. Exceptions that ExceptionHelper classes as critical are
        /// rethrown, and all others become InvalidOperation.
        /// </summary>
        public SpecialistDryRunResult DryRunReturnFormattedSample(int index)
        {
            try
            {
                ISample sample;
                ISampleHistory history;
                // TryDryRun fills both out values, and the formatter needs the history it returns
                // to render the audit result columns.
                if (!this.TryDryRun(index, out sample, out history))
                {
                    return new SpecialistDryRunResult(DryRunResult.InvalidOperation, string.Empty);
                }

                // The formatter set up in BeginDryRun is used here. After EndDryRun it is null and
                // the resulting exception lands in the catch below.
                return new SpecialistDryRunResult(DryRunResult.Success, this.dryRunSampleCsvFormatter.GetDryRunFormatedSample(sample, history));
            }
            catch (Exception e)
            {
                // Critical exceptions are passed on unchanged; everything else is turned into a
                // failed result so the caller can move on to the next index.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                return new SpecialistDryRunResult(DryRunResult.InvalidOperation, string.Empty);
            }
        }

        /// <summary>
        /// 获取表示格式化的样本信息标题的指定样本的实验结果。
        /// </summary>
        /// <returns>
        /// 表示格式化的样本信息标题的指定样本的实验结果。
        /// </returns>
        public string GetDryRunFirstLineHeader()
        {
            // Dereferences the formatter, so this is only usable after BeginDryRun and before
            // EndDryRun.
            return this.dryRunSampleCsvFormatter.GetDryRunFirstLineHeaderInfo();
        }

        /// <summary>
        /// 获取强制阴性规则列表
        /// </summary>
        public List<RuleCtrModel> GetforceCheckModelCtrRuleList()
        {
            // Without a dry-run specialist there is no graph to read, and null is returned.
            // BeginDryRun only calls this once the specialist is known to exist.
            if (null == this.dryrunSpecialist)
            {
                return null;
            }

            var ruleGraph = this.dryrunSpecialist.RouteGraph;
            // The graph is translated with no statistics (null) only to reach its rule lists. The
            // result comes from the ForceMicroCheck section of that model.
            SpecialistModel specialistModel = DefaultRouteGraphTranslator.ToModel(this.dryrunSpecialist.Identifier, ruleGraph, null);

            return specialistModel.ForceMicroCheck.ForceMicroCheckModels;
        }

        /// <summary>
        /// 获取表示格式化的样本信息标题的指定样本的实验结果。
        /// </summary>
        /// <returns>
        /// 表示格式化的样本信息标题的指定样本的实验结果。
        /// </returns>
        public string GetDryRunFormattedSampleHeader()
        {
            // Like the first-line header, this needs the formatter that BeginDryRun builds.
            return this.dryRunSampleCsvFormatter.GetDryRunFormatedSampleHeader();
        }

        #region CommitDryRun

        /// <summary>
        /// Writes the dry-run copy's route graph into the live specialist of the same usage and
        /// persists it. It leaves the dry-run mode, copy and samples in place. The outcome is
        /// always logged, with a separate flag for each stage.
        /// </summary>
        public bool CommitDryRun()
        {
            ISpecialist src = null;
            ISpecialist dst = null;
            bool upgradeRes = false;
            var updateRes = false;
            var isSuccess = false;
            try
            {
                lock (this)
                {
                    // Only the reference is taken under the lock; the upgrade and the repository
                    // update run without holding it.
                    src = this.dryrunSpecialist;
                }

                if (null == src)
                {
                    return false;
                }

                // The live target is looked up by the dry-run copy's Usage, not by the current
                // ActiveSpecialist value.
                dst = ActiveSpecialistService.Instance.GetSpecialist(src.Usage);
                if (null == dst)
                {
                    return false;
                }

                // Upgrade locks the target, swaps in the graph and unlocks. Persisting happens
                // only once that has fully succeeded.
                upgradeRes = Upgrade(dst, src.RouteGraph);
                if (!upgradeRes)
                {
                    return false;
                }

                updateRes = ApplicationsHelper.Update(dst);
                if (!updateRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SpeclistApp.CommitDryRun:finished, src is {0}, dst is {1}, upgradeRes is {2}, updateRes is {3}, isSuccess is {4}.",
                    src,
                    dst,
                    upgradeRes,
                    updateRes,
                    isSuccess);
            }
        }

        #endregion CommitDryRun

        #region EndDryRun

        /// <summary>
        /// Drops the sample batch and the formatter while keeping the dry-run copy and DryRun mode,
        /// so a new BeginDryRun can follow. It returns false when no batch is loaded, for example
        /// on a second call in a row.
        /// </summary>
        public bool EndDryRun()
        {
            var hasDryRunSamples = false;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    hasDryRunSamples = null != this.dryrunSamples;
                    if (!hasDryRunSamples)
                    {
                        return false;
                    }

                    this.dryrunSamples = null;
                    this.dryRunSampleCsvFormatter = null;
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.EndDryRun:fail, hasDryRunSamples is {0}, isSuccess is {1}.",
                    hasDryRunSamples,
                    isSuccess);
            }
        }

        #endregion EndDryRun

        #region IsDryRunUncommited

        /// <summary>
        /// Returns true when the dry-run copy's graph and the live specialist's graph compare as
        /// different through RuleRouteGraph's != operator. It returns false when either specialist
        /// is missing, and that case is the only one logged.
        /// </summary>
        public bool IsDryRunUncommited()
        {
            ISpecialist src = null;
            ISpecialist dst = null;
            var isSuccess = false;

            try
            {
                // Uses the locked snapshot property, so the rest of the check works on a
                // consistent reference even if dry-run mode ends meanwhile.
                src = this.DryrunSpecialist;
                if (null == src)
                {
                    return false;
                }
                dst = ActiveSpecialistService.Instance.GetSpecialist(src.Usage);
                if (null == dst)
                {
                    return false;
                }

                isSuccess = true;
                return src.RouteGraph != dst.RouteGraph;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.IsDryRunUncommited:fail, currentDryrunSpecialist is {0}, specialist is {1}.",
                    src,
                    dst);
            }
        }

        #endregion IsDryRunUncommited

        #region LeaveDryrunMode

        /// <summary>
        /// Returns from DryRun to Normal, dropping the dry-run copy and any sample batch without
        /// committing. It fails only when the mode is not DryRun.
        /// </summary>
        public bool LeaveDryRunMode()
        {
            var currentOperateMode = SpecialistOperateMode.None;
            var hasDryRunSpecialist = false;
            var hasDryRunSamples = false;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    currentOperateMode = this.operateMode;
                    if (currentOperateMode != SpecialistOperateMode.DryRun)
                    {
                        return false;
                    }

                    hasDryRunSpecialist = this.dryrunSpecialist != null;
                    hasDryRunSamples = this.dryrunSamples != null;

                    this.dryrunSpecialist = null;
                    this.dryrunSamples = null;
                    this.operateMode = SpecialistOperateMode.Normal;

                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                // Leaving with no dry-run copy, or with samples still loaded (EndDryRun not called
                // first), still succeeds but is logged as unexpected.
                var unexpected = !hasDryRunSpecialist || hasDryRunSamples;

                if (unexpected || !isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SpecialistApp.LeaveDryRunMode:fail, currentOperateMode is {0}, hasDryRunSpecialist is {1}, hasDryRunSamples is {2}, isSuccess is {3}, unexpected is {4}",
                        currentOperateMode,
                        hasDryRunSpecialist,
                        hasDryRunSamples,
                        isSuccess,
                        unexpected);
                }
            }
        }

        #endregion LeaveDryrunMode

        /// <summary>
        /// Converts the dry-run copy, including its statistics, into the auto-audit editing model.
        /// It returns null when there is no copy or the conversion fails.
        /// </summary>
        public AutoAuditRulesModel GetDryRunSpecialist()
        {
            ISpecialist dryRunSpecialist = null;
            AutoAuditRulesModel autoAuditModel = null;
            var isSuccess = false;

            try
            {
                dryRunSpecialist = this.DryrunSpecialist;
                if (null == dryRunSpecialist)
                {
                    return null;
                }

                autoAuditModel = ToAutoAuditModel(dryRunSpecialist);

                isSuccess = null != autoAuditModel;
                return autoAuditModel;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SpecialistApp.GetDryRunSpecialist:fail, specialist is {0}, ret is {1}.", dryRunSpecialist, autoAuditModel);
            }
        }

        /// <summary>
        /// Builds the hint editing model from the prompt specialist. ToHintsModel returns null for
        /// a missing specialist, so a null result needs no separate check here.
        /// </summary>
        public SpecialistHintsModel QuerySpecialistHint()
        {
            ISpecialist specialist = null;
            SpecialistHintsModel model = null;
            bool isSuccess = false;

            try
            {
                specialist = ActiveSpecialistService.Instance.PromptSpecialist;
                model = ToHintsModel(specialist);

                isSuccess = null != model;
                return model;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SpecialistApp.QuerySpecialistHint:fail, specialist is {0}, ret is {1}.", specialist, model);
            }
        }

        /// <summary>
        /// Replaces the prompt specialist's hint graph with one built from hints.HintRules and
        /// saves it through the specialist repository. A null argument throws, and every other
        /// failure returns false. Only a full success writes a user-visible operation log entry.
        /// </summary>
        public bool UpdateSpecialistHint(SpecialistHintsModel hints)
        {
            if (null == hints)
            {
                throw new ArgumentNullException("hints");
            }

            ISpecialist specialist = null;
            RuleRouteGraph graph = null;
            bool lockRes = false;
            bool updatePromptRes = false;
            bool unlockRes = false;
            bool updateRes = false;
            bool isSuccess = false;
            ISpecialistRepository reps = null;

            try
            {
                reps = (ISpecialistRepository)RepositoryFactory.GetRepository(typeof(ISpecialist));
                specialist = ActiveSpecialistService.Instance.PromptSpecialist;
                if (null == specialist)
                {
                    return false;
                }

                // A null graph from the translator means the hint rules could not be turned into a
                // graph, and nothing is changed.
                graph = DefaultRouteGraphTranslator.ToHintGraph(hints.HintRules);
                if (null == graph)
                {
                    return false;
                }

                lockRes = specialist.Lock();
                // UpdatePrompt runs only when the lock was taken, and Unlock is called whenever
                // the lock was taken, even after a failed update. Example: lock true and update
                // false still unlocks, then returns false.
                updatePromptRes = lockRes ? specialist.UpdatePrompt(graph) : false;
                unlockRes = lockRes ? specialist.Unlock() : false;
                if (!lockRes || !updatePromptRes || !unlockRes)
                {
                    return false;
                }

                // The repository write happens only after the in-memory update and unlock both
                // succeeded.
                updateRes = reps.Update(specialist);
                if (!updateRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                // Failures go to the trace log with each stage flag. Success is recorded through
                // UserLogger with the operator and access level taken from the context.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SpecialistApp.UpdateSpecialistHint:fail, hints is {0}, specialist is {1}, promptGraph is {2}, lockRes is {3}, updatePromptRes is {4}, unlockRes is {5}, updateRes is {6}, isSuccess is {7}.",
                        hints,
                        specialist,
                        graph,
                        lockRes,
                        updatePromptRes,
                        unlockRes,
                        updateRes,
                        isSuccess);
                }
                else
                {
                    UserLogger.RecordEvent(
                    string.Empty,
                    LogHelper.GetOperatorStr(this.Context),
                    LogType.OtherLog,
                    TsUtility.ResManager.GetStrOrId("IDS_MENU_EXPERT_TIPS_SETUP"),
                    TsUtility.ResManager.GetStrOrId("IDS_MENU_EXPERT_TIPS_SETUP"),
                    LogHelper.GetAccessLevel(this.Context));
                }
            }
        }

        /// <summary>
        /// Returns true only when a user is logged in and that user passes the EditRule authority
        /// check. With no logged-in user the result is false. Every call is traced.
        /// </summary>
        public bool CanEditRule()
        {
            IUser loginUser = null;
            var canEdit = false;

            try
            {
                loginUser = this.GetsCurrentLoginUser();
                canEdit = loginUser != null && loginUser.Validate(AuthCode.EditRule);

                return canEdit;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "CanEditRule: loginUser is {0}, canEdit is {1}",
                    loginUser,
                    canEdit);
            }
        }

        /// <summary>
        /// Accepts an expression only if it tokenizes, parses with the default grammar, and
        /// evaluates to a Bool type. Null or empty input throws ArgumentNullException instead of
        /// returning false. An InvalidOperationException from any stage is logged and gives false;
        /// other exception types propagate.
        /// </summary>
        public bool IsExpressionValid(string expression)
        {
            if (string.IsNullOrEmpty(expression))
            {
                throw new ArgumentNullException("expression");
            }

            var expressionValue = default(IList<ExpressionElement>);
            var tree = default(ExpressionParsingTreeNode);
            var expressionType = ExpressionElementType.None;
            var isSuccess = false;

            try
            {
                // Tokenizing; a null list means the text could not be split into expression
                // elements.
                expressionValue = DefaultRouteGraphTranslator.ToExpression(expression);
                if (expressionValue == null)
                {
                    return false;
                }
                // Parses from the grammar's first entry type as the start symbol; a null tree
                // means the elements do not fit the grammar.
                tree = ExpressionInterpreter.Interpret(ExpressionInterpreter.DefaultGrammar[0].Type,
                    ExpressionInterpreter.DefaultGrammar,
                    expressionValue);

                if (tree == null)
                {
                    return false;
                }

                // A parsed expression can still be non-boolean. Example: a purely arithmetic
                // expression yields a numeric type and is rejected, because rules need a true or
                // false condition.
                expressionType = ExpressionCalculateHelper.CalculateExpressionType(ExpressionCalculateHelper.ConvertToPostfixExpression(expressionValue));
                if (expressionType != ExpressionElementType.Bool)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                return false;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SpecialistApp.IsExpressionValid:fail, expression is {0}, expressionValue is {1}, tree is {2}, expressionType is {3}, isSuccess is {4}.",
                        expression,
                        expressionValue,
                        tree,
                        expressionType,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Empty or null input gives an empty list instead of reaching the calculator; otherwise
        /// the result comes straight from AlarmExpressionCalculator.
        /// </summary>
        public List<ReportType> GetFlagExpressionReportTypes(string flagExpression)
        {
            if (string.IsNullOrEmpty(flagExpression))
            {
                return new List<ReportType>();
            }

            return AlarmExpressionCalculator.GetFlagExpressionReportTypes(flagExpression);
        }

        /// <summary>
        /// Checks an optional sample-id range. Each bound may be empty; a non-empty bound must be
        /// computable; and when both are set the lower must not compare above the upper. Example:
        /// lower set and computable, upper empty gives true. Both set with Compare returning a
        /// positive value gives false.
        /// </summary>
        public bool IsSampleIdRangeValid(string sampleIdLower, string sampleIdUpper)
        {
            bool lowerSet = !string.IsNullOrEmpty(sampleIdLower);
            bool upperSet = !string.IsNullOrEmpty(sampleIdUpper);

            // SampleId objects are built even for empty inputs, but their CanCompute value only
            // counts when that bound was actually given.
            SampleId lowerId = new SampleId(sampleIdLower);
            SampleId upperId = new SampleId(sampleIdUpper);

            bool lowerInvalid = lowerSet && !lowerId.CanCompute;
            bool upperInvalid = upperSet && !upperId.CanCompute;

            if (lowerInvalid || upperInvalid)
            {
                return false;
            }

            // With at most one bound set there is nothing to order, so the range is accepted.
            bool sidRangeConfiged = lowerSet && upperSet;
            if (!sidRangeConfiged)
            {
                return true;
            }

            // A null comparison result means the two ids cannot be ordered against each other, and
            // the range is rejected.
            int? compareResult = SampleId.Compare(lowerId, upperId);
            if (compareResult.HasValue)
            {
                return compareResult.Value <= 0;
            }

            return false;
        }




        
        #region ImportRule & ExportRule


        /// <summary>
        /// 将分析师规则导出为文件。
        /// </summary>
        /// <param name="fileName">导出到的文件名。</param>
        /// <returns>操作是否成功。</returns>
        public bool ExportRule(string fileName)
        {
            // Packs the active specialist's route graph into an archive file under the context's
            // file cache folder. It returns false when no specialist exists for the active usage
            // or its usage has no default rule file name. The archive is otherwise the result of
            // CompressFile.
            var currentUsage = SpecialistUsage.None;
            var compressRes = false;
            ISpecialist specialist = null;
            var usage = SpecialistUsage.None;
            var isSuccess = false;

            try
            {
                string filePath = Path.Combine(this.Context.FileCacheDir, fileName);

                currentUsage = this.ActiveSpecialist;
                specialist = ActiveSpecialistService.Instance.GetSpecialist(currentUsage);
                // A missing specialist maps to SpecialistUsage.None, which still gets a file-name
                // lookup before the null check below rejects it.
                usage = null == specialist ? SpecialistUsage.None : specialist.Usage;

                string autoAuditRuleFileName = SpecialistUsageHelper.GetDefaultRuleFileName(usage);
                // The entry name inside the archive is the usage's default rule file name plus
                // ".xml". ImportRule later finds rule entries by matching that base name.
                string innerName = String.IsNullOrEmpty(autoAuditRuleFileName) ? string.Empty : autoAuditRuleFileName + ".xml";
                if (null == specialist || String.IsNullOrEmpty(innerName))
                {
                    return false;
                }
                // Stores the rule graph as the named entry in the archive at filePath.
                compressRes = SpecialistRepository.CompressFile(specialist.RouteGraph, innerName, filePath);

                isSuccess = compressRes;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.ExportRule:fail, fileName is {0}, currentUsage is {1}, compressRes is {2}, specialist is {3}.",
                    fileName,
                    currentUsage,
                    compressRes,
                    specialist);
            }
        }

        /// <summary>
        /// 将分析师规则从规则文件导入分析师。
        /// <param name="fileName">要导入规则文件名。</param>
        /// <returns>操作是否成功。</returns>
        /// </summary>
        public bool ImportRule(string fileName, bool allowAutoAudit)
        {
            // Replaces the active specialist's rules with those read from an archive in the file
            // cache folder. Before applying them, it drops entries the installed instruments
            // cannot support, then upgrades and persists the specialist. Non-critical exceptions
            // are logged and swallowed. The returned value is the last stage result that was
            // reached.
            var currentUsage = SpecialistUsage.None;
            ISpecialist specialist = null;
            var usage = SpecialistUsage.None;
            IUser loginUser = null;
            bool result = false;
            var updateSuccess = false;
            RuleRouteGraph importedGraph = null;
            AutoAuditFilterCondition filterCondition = null;
            SpecialistModel model = null;
            try
            {
                currentUsage = this.ActiveSpecialist;
                specialist = ActiveSpecialistService.Instance.GetSpecialist(currentUsage);
                // The filter is derived from the live target specialist before the file is read,
                // so imported rules are always trimmed to what the target's instruments support.
                filterCondition = GetAutoAuditFilterCondition(specialist);

                if (string.IsNullOrEmpty(fileName)
                    || null == specialist
                    || null == filterCondition)
                {
                    return false;
                }

                //	解压缩到指定目录。
                string filePath = Path.Combine(this.Context.FileCacheDir, fileName);
                // Unpacks the archive to a temporary folder and reads the first entry whose name
                // matches an importable usage; null means no usable rule entry.
                importedGraph = ReadFromRuleFile(filePath);
                if (null == importedGraph)
                {
                    return false;
                }
                // The model takes the live specialist's Identifier, not whatever the file carried,
                // so the imported rules become the target's own.
                model = DefaultRouteGraphTranslator.ToModel(specialist.Identifier, importedGraph, null);
                if (null == model)
                {
                    return false;
                }
                // Filtering mutates the model in place. It removes unsupported parameters, alerts
                // and rule entries, and adds exception entries for supported measure errors that
                // are missing.
                FilterSpecialistModel(model, filterCondition);

                // The filtered model is turned back into a graph, because Upgrade takes a graph
                // rather than a model.
                RuleRouteGraph graph = DefaultRouteGraphTranslator.ToGraph(model);
                if (null == graph)
                {
                    return false;
                }

                // Persisting runs only after a successful in-memory upgrade.
                result = Upgrade(specialist, graph);
                if (result)
                {
                    result = ApplicationsHelper.Update(specialist);
                    // This flag is set once Update has been called, whatever it returned. It
                    // chooses between the user log entry and the failure trace in the finally
                    // block, while result carries Update's own answer.
                    updateSuccess = true;
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Critical exceptions are rethrown after logging; others leave result at the value
                // it held when the exception occurred.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                if (!updateSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SpecialistApp.ImportRule:fail, fileName is {0}, allowAutoAudit is {1}, currentUsage is {2}, specialist is {3}, usage is {4}, loginUser is {5}",
                        fileName,
                        allowAutoAudit,
                        currentUsage,
                        specialist,
                        usage,
                        loginUser);
                }
                else
                {
                    UserLogger.RecordEvent(
                        string.Empty,
                        LogHelper.GetOperatorStr(this.Context),
                        LogType.OtherLog,
                        TsUtility.ResManager.GetStrOrId("IDS_MENU_IMPORT"),
                        TsUtility.ResManager.GetStrOrId("IDS_IMPORT_VALIDATE_RULE_LOG"),
                        LogHelper.GetAccessLevel(this.Context));
                }
            }

            return result;
        }

        /// <summary>
        /// 将分析师规则提示导出为文件。
        /// </summary>
        /// <param name="fileName">导出文件名。</param>
        /// <returns>操作是否成功。</returns>
        public bool ExportPrompt(string fileName)
        {
            // Packs the prompt specialist's hint graph into an archive in the file cache folder,
            // under the usage's default prompt rule file name plus ".xml". It returns false when
            // there is no prompt specialist or no such name.
            ISpecialist specialist = null;
            var usage = SpecialistUsage.None;
            var compressRes = false;
            var isSuccess = false;
            try
            {
                string filePath = Path.Combine(this.Context.FileCacheDir, fileName);

                specialist = ActiveSpecialistService.Instance.PromptSpecialist;
                usage = null == specialist ? SpecialistUsage.None : specialist.Usage;
                string autoAuditRuleFileName = SpecialistUsageHelper.GetDefaultPromptRuleFileName(usage);
                string innerName = String.IsNullOrEmpty(autoAuditRuleFileName) ? string.Empty : autoAuditRuleFileName + ".xml";
                if (null == specialist || String.IsNullOrEmpty(innerName))
                {
                    return false;
                }
                compressRes = SpecialistRepository.CompressFile(specialist.PromptGraph, innerName, filePath);

                isSuccess = compressRes;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.ExportPrompt:fail, fileName is {0}, specialist is {1}, usage is {2}, compressRes is {3}, isSuccess is {4}.",
                    fileName,
                    specialist,
                    usage,
                    compressRes,
                    isSuccess);
            }
        }

        /// <summary>
        /// 将分析师的质控规则提示导入。
        /// </summary>
        /// <param name="fileName">导入路径。</param>
        /// <returns>操作是否成功。</returns>
        public bool ImportPrompt(string fileName)
        {
            // Reads a hint graph from an archive in the file cache folder and applies it to the
            // prompt specialist. It checks that the graph converts to a hint model, then locks,
            // updates, unlocks and persists. Only XmlException is caught; other exceptions
            // propagate.
            var result = false;
            var isUpdated = false;
            var specialist = (ISpecialist)null;
            var usage = SpecialistUsage.None;
            var lockRes = false;
            var unlockRes = false;

            try
            {
                specialist = ActiveSpecialistService.Instance.PromptSpecialist;
                usage = null == specialist ? SpecialistUsage.None : specialist.Usage;
                // The prompt rule file name of the prompt specialist's usage decides which archive
                // entry is extracted, so the archive must contain exactly that entry name.
                string autoAuditRuleFileName = SpecialistUsageHelper.GetDefaultPromptRuleFileName(usage);
                string innerName = String.IsNullOrEmpty(autoAuditRuleFileName) ? string.Empty : autoAuditRuleFileName + ".xml";
                if (null == specialist || String.IsNullOrEmpty(innerName))
                {
                    return false;
                }
                fileName = Path.Combine(this.Context.FileCacheDir, fileName);
                // After this call fileName holds the path of the extracted entry, which is what
                // the failure log reports.
                fileName = SpecialistRepository.DecompressFile(fileName, innerName);
                // The graph is built with a factory that yields a fresh RuleGraphModelMap, the
                // same way ReadFromRuleFile builds its graph.
                RuleRouteGraph graph = new RuleRouteGraph((g) => { return new RuleGraphModelMap(); });
                result = ConfigKeeper.GetConfigData(fileName, graph, true);

                // The extraction folder is deleted before the read result is checked, so a failed
                // read still cleans up.
                FileSystemOperator.DeleteDir(Path.GetDirectoryName(fileName), true);
                if (result)
                {
                    // Converting to a hint model serves only as validation. The graph itself, not
                    // the model, is what gets applied.
                    var model = DefaultRouteGraphTranslator.ToHintModel(graph);
                    if (null == model)
                    {
                        return false;
                    }

                    lockRes = specialist.Lock();
                    // UpdatePrompt runs only under a taken lock, and Unlock is attempted whenever
                    // the lock was taken.
                    result = lockRes ? specialist.UpdatePrompt(graph) : false;

                    unlockRes = lockRes ? specialist.Unlock() : false;
                    if (!lockRes || !result || !unlockRes)
                    {
                        return false;
                    }

                    // Like ImportRule, success is flagged once Update has been called, and result
                    // then carries Update's answer.
                    result = ApplicationsHelper.Update(specialist);
                    isUpdated = true;
                }
            }
            catch (XmlException ex)
            {
                // A malformed entry ends the import with result still false and is traced, not
                // rethrown.
                GenericLogger<TraceLogger>.RecordInfo(ex);
            }
            finally
            {
                if (!isUpdated)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SpecialistApp.ImportPrompt:fail, fileName is {0}, specialist is {1}, usage is {2}, lockRes is {3}, unlockRes is {4}",
                        fileName,
                        specialist,
                        usage,
                        lockRes,
                        unlockRes);
                }
                else
                {
                    UserLogger.RecordEvent(
                        string.Empty,
                        LogHelper.GetOperatorStr(this.Context),
                        LogType.OtherLog,
                        TsUtility.ResManager.GetStrOrId("IDS_MENU_IMPORT"),
                        TsUtility.ResManager.GetStrOrId("IDS_IMPORT_EXPERT_TIP_RULE_LOG"),
                        LogHelper.GetAccessLevel(this.Context));
                }
            }

            return result;
        }

        /// <summary>
        /// 获取当前仪器支持的自动审核的规则分析师集合。
        /// </summary>
        /// <returns>当前仪器支持的自动审核的规则分析师集合。</returns>
        public SpecialistUsage[] GetEffectiveAutoAuditSpecialists()
        {
            // Lists the usages of the auto-audit specialists that ActiveSpecialistService reports
            // as effective for the activated instrument types. It returns null when either the
            // instrument list or the specialist list is null.
            List<InstrumentType> instruments = null;
            List<ISpecialist> specialists = null;
            var isSuccess = false;

            try
            {
                instruments = AnalyzerActivateService.Instance.InstrumentTypes;
                if (null == instruments)
                {
                    return null;
                }

                specialists = ActiveSpecialistService.Instance.GetEffectiveAutoAuditSpecialists(instruments.ToArray());
                if (null == specialists)
                {
                    return null;
                }

                isSuccess = true;
                return specialists.Select(s => s.Usage).ToArray();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                     !isSuccess,
                    "SpecialistApp.GetEffectiveAutoAuditSpecialist:fail, instruments is {0}, specialists is {1}.",
                    instruments,
                    specialists);
            }
        }

        /// <summary>
        /// 设置当前自动审核业务所使用的规则分析师。
        /// </summary>
        /// <param name="usage">目标规则分析师用途。</param>
        /// <returns>操作是否成功。</returns>
        public bool SetActiveAutoAuditSpecialist(SpecialistUsage usage)
        {
            // Stores any usage without checking that a specialist exists for it, and always
            // returns true. Later calls that resolve the usage return false or null when it has no
            // specialist. Only an actual change of value is logged.
            SpecialistUsage oldUsage = SpecialistUsage.None;
            bool hasChanged = false;
            bool isSuccess = false;

            try
            {
                lock (this)
                {
                    oldUsage = this.activeSpecialist;
                    this.activeSpecialist = usage;
                    hasChanged = oldUsage != usage;
                }

                isSuccess = true;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(hasChanged, "SpecialistApp.SetActiveAutoAuditSpecialist:finished, usage is {0}, old is {1}.", usage, oldUsage);
            }
        }

        /// <summary>
        /// 获取当前自动审核业务使用的规则分析师的信息。
        /// </summary>
        /// <returns>当前自动审核业务使用的规则分析师的信息。</returns>
        public AutoAuditRulesModel GetActiveAutoAuditSpecialist()
        {
            // Resolves the active usage to its live specialist and converts it, statistics
            // included; null means no specialist or a failed conversion.
            SpecialistUsage usage = SpecialistUsage.None;
            ISpecialist specialist = null;
            AutoAuditRulesModel model = null;
            var isSuccess = false;

            try
            {
                usage = this.ActiveSpecialist;
                specialist = ActiveSpecialistService.Instance.GetSpecialist(usage);

                model = ToAutoAuditModel(specialist);

                isSuccess = null != model;
                return model;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                     !isSuccess,
                    "SpecialistApp.GetActiveAutoAuditSpecialist:fail, usage is {0}, specialist is {1}, ret is {2}.",
                    usage,
                    specialist,
                    model);
            }
        }

        /// <summary>
        /// 复制自动审核规则分析师。
        /// </summary>
        /// <param name="srcRules">目标规则分析师的信息。</param>
        /// <param name="destUsage">需要复制的目标规则分析师的用途。</param>
        /// <returns>操作是否成功。</returns>
        public bool CopyAutoAuditSpecialist(AutoAuditRulesModel srcRules, SpecialistUsage destUsage)
        {
            // Copies the rules in srcRules onto the specialist of destUsage. The path is model to
            // graph to model, then filtering against the destination's supported items, then graph
            // again. The destination is upgraded and persisted, and success needs both steps.
            // Non-critical exceptions are logged and turned into false.
            ISpecialist destSpecialist = null;
            AutoAuditFilterCondition filterCondition = null;
            RuleRouteGraph graph = null;
            SpecialistModel model = null;
            bool upgradeRes = false;
            bool updateRes = false;
            bool isSuccess = false;

            try
            {
                destSpecialist = ActiveSpecialistService.Instance.GetSpecialist(destUsage);
                // The filter comes from the destination, so rules copied between instrument
                // families lose entries the destination's instruments cannot support.
                filterCondition = GetAutoAuditFilterCondition(destSpecialist);

                if (null == srcRules || null == srcRules.Rules || null == filterCondition || null == destSpecialist)
                {
                    return false;
                }

                // The round trip through a graph gives a fresh model that filtering can change
                // without touching the caller's srcRules.
                graph = DefaultRouteGraphTranslator.ToGraph(srcRules.Rules);
                if (null == graph)
                {
                    return false;
                }

                // The intermediate model keeps the source Identifier, and Upgrade then applies the
                // filtered graph to the destination specialist.
                model = DefaultRouteGraphTranslator.ToModel(srcRules.Rules.Identifier, graph, null);
                if (null == model)
                {
                    return false;
                }

                FilterSpecialistModel(model, filterCondition);
                RuleRouteGraph newGraph = DefaultRouteGraphTranslator.ToGraph(model);
                if (null == newGraph)
                {
                    return false;
                }

                upgradeRes = Upgrade(destSpecialist, newGraph);
                // Update is called whatever Upgrade returned; only the two results together decide
                // isSuccess.
                updateRes = ApplicationsHelper.Update(destSpecialist);
                isSuccess = upgradeRes && updateRes;

                return isSuccess;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SpecialistApp.CopyAutoAuditSpecialist:finished, srcRules is {0}, destUsage is {1}, upgradeRes is {2},updateRes is {3}",
                    srcRules,
                    destUsage,
                    upgradeRes,
                    updateRes);

                // srcRules is read here only on success, which implies it passed the null check
                // above.
                if (isSuccess)
                {
                    // The label is the first resource string only when the usage equals
                    // SpecialistUsage.BC6000SerialsAutoAudit; every other usage, None included,
                    // gets the second.
                    var from = (srcRules.Usage == SpecialistUsage.BC6000SerialsAutoAudit) ?
                        ResManager.GetStrOrId("IDS_SET_RULE_6000_SERIES") : ResManager.GetStrOrId("IDS_SET_6800_SERIES");

                    var to = (destUsage == SpecialistUsage.BC6000SerialsAutoAudit) ?
                        ResManager.GetStrOrId("IDS_SET_RULE_6000_SERIES") : ResManager.GetStrOrId("IDS_SET_6800_SERIES");

                    UserLogger.RecordEvent(
                        string.Empty,
                        LogHelper.GetOperatorStr(this.Context),
                        LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_LOG_COPY_RULE"),
                        string.Format(CultureInfo.CurrentCulture, ResManager.GetStrOrId("IDS_LOG_COPY_RULE_DETAIL"), from, to),
                        LogHelper.GetAccessLevel(this.Context));
                }
            }
        }

        /// <summary>
        /// 更新自动审核规则分析师信息。
        /// </summary>
        /// <param name="rules">需要更新的规则分析师信息</param>
        /// <returns></returns>
        public bool UpdateAutoAuditSpecialist(AutoAuditRulesModel rules)
        {
            // Applies the edited rules to either the dry-run copy or a live specialist with the
            // same Identifier, and also stores the UseReexamOnly setting. A null argument throws.
            // The result is false when no graph can be built or no specialist matches. Otherwise
            // success needs the upgrade, plus the persist step for live specialists.
            if (null == rules)
            {
                throw new ArgumentNullException("model");
            }

            RuleRouteGraph graph = null;
            bool autoAuditModeHasChanged = false;          
            ISpecialist currentDryrunSpecialist = null;
            bool isDryRunSpecialist = false;
            ISpecialist upgradeSpecialist = null;
            bool upgradeRes = false;
            bool updateRes = false;
            bool isSuccess = false;

            try
            {
                SpecialistModel model = rules.Rules;

                #region Creates Graph

                // The graph is built first so that a model which cannot be translated aborts
                // before any setting changes.
                graph = DefaultRouteGraphTranslator.ToGraph(model);
                if (null == graph)
                {
                    return false;
                }

                #endregion Creates Graph

                List<ISpecialist> specialists = ActiveSpecialistService.Instance.AllSpecialists;

                #region Switches Auto Audit Mode

                // The configuration switch runs before the target specialist is looked up, so the
                // setting can change even when the method later returns false.
                SwitchAutoAuditMode(rules.UseReexamOnly, out autoAuditModeHasChanged);

                if (autoAuditModeHasChanged)
                {
                    // When the setting did change, the statistics of every specialist are reset,
                    // so counts gathered under the previous setting are dropped.
                    specialists.ForEach(specialist => specialist.ClearStat());
                }

                #endregion Switches Auto Audit Mode

                //如果使用了试运行的规则分析师的资源并且规则有所变化。
                #region Gets The Specialist Of Which To Update

                lock (this)
                {
                    // Only the reference is copied under the lock; the identifier match and the
                    // upgrade run without it.
                    currentDryrunSpecialist = dryrunSpecialist;
                }

                // The dry-run copy wins when its Identifier matches the model's. Edits made during
                // a dry run therefore change only the copy, until CommitDryRun.
                isDryRunSpecialist = currentDryrunSpecialist != null && model.Identifier == currentDryrunSpecialist.Identifier;
                // For live specialists, the first one in AllSpecialists with a matching Identifier
                // is chosen.
                upgradeSpecialist = isDryRunSpecialist ? currentDryrunSpecialist : specialists.FirstOrDefault(s => s.Identifier == model.Identifier);
                if (null == upgradeSpecialist)
                {
                    return false;
                }

                #endregion Gets The Specialist Of Which To Update

                #region Updates Specialist

                upgradeRes = Upgrade(upgradeSpecialist, graph);
                // The short-circuit skips persisting for the dry-run copy, which counts as updated
                // as soon as the upgrade call returns.
                updateRes = isDryRunSpecialist || ApplicationsHelper.Update(upgradeSpecialist);
                isSuccess = upgradeRes && updateRes;

                return isSuccess;

                #endregion Updates Specialist
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SpecialistApp.UpdateAutoAuditSpecialist:finished, rules is {0}, graph is {1}, autoAuditModeHasChanged is {2}, currentDryrunSpecialist is {3}, isDryRunSpecialist is {4}, upgradeSpecialist is {5}, upgradeRes is {6}, updateRes is {7}, isSuccess is {8}.",
                    rules,
                    graph,
                    autoAuditModeHasChanged,
                    currentDryrunSpecialist,
                    isDryRunSpecialist,
                    upgradeSpecialist,
                    upgradeRes,
                    updateRes,
                    isSuccess);

                // Only edits to live specialists write a user operation log entry; dry-run edits
                // are traced only.
                if (!isDryRunSpecialist && isSuccess)
                {
                    UserLogger.RecordEvent(
                        string.Empty,
                        LogHelper.GetOperatorStr(this.Context),
                        LogType.OtherLog,
                        TsUtility.ResManager.GetStrOrId("IDS_MENU_AUDIT_RULE_SETUP"),
                        TsUtility.ResManager.GetStrOrId("IDS_MENU_AUDIT_RULE_SETUP"),
                        LogHelper.GetAccessLevel(this.Context));
                }
            }
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void Dispose(bool isDisposing)
        {
            // The base class is disposed first, then the dry-run references are dropped under the
            // lock so no later reader sees them.
            base.Dispose(isDisposing);

            lock (this)
            {
                this.dryrunSpecialist = null;
                this.dryrunSamples = null;
            }
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// 更新某个规则分析师
        /// </summary>
        /// <param name="specialist">需要更新的规则分析师</param>
        /// <param name="graph">需要更新的规则信息</param>
        /// <returns>操作是否成功。</returns>
        private static bool Upgrade(ISpecialist specialist, RuleRouteGraph graph)
        {
            // Upgrades a specialist's graph inside its own Lock and Unlock. Unlock is attempted
            // whenever the lock was taken, and the result is true only when all three calls return
            // true. Example: lock true, upgrade true, unlock false gives false even though the
            // graph was already swapped.
            var lockRes = false;
            var upgradeRes = false;
            var unlockRes = false;
            var isSuccess = false;

            try
            {
                lockRes = specialist.Lock();
                upgradeRes = lockRes ? specialist.Upgrade(graph) : false;
                unlockRes = lockRes ? specialist.Unlock() : false;

                if (!lockRes || !upgradeRes || !unlockRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SpecialistApp.Upgrade:fail, specialist is {0}, graph is {1}, lockRes is {2}, upgradeRes is {3}, unlockRes is {4}, isSuccess is {5}.",
                        specialist,
                        graph,
                        lockRes,
                        upgradeRes,
                        unlockRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 将规则分析师转换为自动审核业务业务模型。
        /// </summary>
        /// <param name="specialist">需要转换的规则分析师</param>
        /// <returns>自动审核业务业务模型</returns>
        private static AutoAuditRulesModel ToAutoAuditModel(ISpecialist specialist)
        {
            // Builds the editing model for a specialist: its rules with current statistics, the
            // UseReexamOnly flag, and the parameters, alerts, recheck instructions and
            // measure-error alerts its instruments support. It returns null for a null specialist
            // or a failed translation.
            SpecialistModel model = null;
            var isSuccess = false;

            try
            {
                if (null == specialist)
                {
                    return null;
                }

                model = DefaultRouteGraphTranslator.ToModel(specialist.Identifier, specialist.RouteGraph, specialist.GraphAbsoluteStat.ToStat());
                if (null == model)
                {
                    return null;
                }

                List<InstrumentType> instDefines = AnalyzerActivateService.Instance.InstrumentTypes;
                // When no activated instrument belongs to InstrumentSerials.BloodRoutineSerial,
                // the instruments of InstrumentSerials.BC68Serial are appended, so the lists below
                // are never built from a list lacking blood-routine instruments.
                bool hasBC68 = instDefines.Any(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i));
                if (!hasBC68)
                {
                    instDefines.AddRange(InstrumentSerials.BC68Serial.Instruments);
                }
                // Keeps only the instruments that belong to the serial tied to this specialist. A
                // specialist with no related serial intersects with an empty list, leaving no
                // instruments.
                InstrumentSerial serialTypes = ActiveSpecialistService.Instance.GetInstrumentSerialRelateToAutoAuditSpecialist(specialist);
                List<InstrumentType> instrumentTypes = serialTypes == null ? new List<InstrumentType>() : serialTypes.Instruments;
                // LINQ Intersect also removes duplicates, so an instrument both activated and
                // appended appears once.
                instDefines = instDefines.Intersect(instrumentTypes).ToList();

                isSuccess = true;
                return new AutoAuditRulesModel
                {
                    Usage = specialist.Usage,
                    UseReexamOnly =  ServerMode.Instance.IsExhibitMode ? false : AutoAuditConfig.UseReexamOnly(),
                    Rules = model,
                    SupportParameters = GetSupportParameters(specialist, instDefines),
                    SupportAlerts = GetSupportAlerts(specialist, instDefines),
                    SupportRecheckInstructions = GetSupportRecheckInstructions(instDefines),
                    SupportAbnAlerts = GetAbnAlerts(instDefines)
                };
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.ToAutoAuditModel:fail, specialist is {0}, model is {1}.",
                    specialist,
                    model);
            }
        }

        /// <summary>
        /// 获取某台分析仪对应的规则分析师所支持的参数。
        /// </summary>
        /// <param name="specialist">表示分析仪的规则分析师。</param>
        /// <returns>规则分析师所支持的参数集合。</returns>
        private static Dictionary<RuleParamGroup, string[]> GetSupportParameters(ISpecialist specialist, List<InstrumentType> instruments)
        {
            // Groups the parameters rules may use. Research holds the research parameters of
            // blood-routine instruments, minus SAA parameters. Each report group holds report
            // parameters of one cell series minus the Research set, and CRP and SAA each have
            // their own group. A null specialist gives an empty dictionary.
            var isSuccess = false;
            try
            {
                if (null == specialist)
                {
                    return new Dictionary<RuleParamGroup, string[]>();
                }

                var reportUsage = new List<ParamUseType>() { ParamUseType.RePort }.ToList();
                var researchUsage = new List<ParamUseType>() { ParamUseType.Research }.ToList();

                #region CommonParameterGroup

                // No cell series is passed here, so the query for research parameters carries an
                // empty cell-series list.
                string[] commonParameterGroup = GetParameters(researchUsage, instruments.Where(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i)).ToList());

                var commonList = new List<string>(commonParameterGroup);
                // SAA parameters are taken out of the research set, so they are offered only under
                // the Saa group.
                commonList.RemoveAll(p => ParaNameWords.SaaParameters.Contains(p));
                commonParameterGroup = commonList.ToArray();

                #endregion CommonParameterGroup

                isSuccess = true;
                return new Dictionary<RuleParamGroup, string[]>()
                {
                    {RuleParamGroup.WbcReport,GetParameters(reportUsage,instruments,CellSeriesType.WBC).Except(commonParameterGroup).ToArray()},
                    {RuleParamGroup.RbcReport,GetParameters(reportUsage,instruments,CellSeriesType.RBC).Except(commonParameterGroup).ToArray()},
                    {RuleParamGroup.PltReport,GetParameters(reportUsage,instruments,CellSeriesType.PLT).Except(commonParameterGroup).ToArray()},
                    {RuleParamGroup.RetReport,GetParameters(reportUsage,instruments,CellSeriesType.RET).Except(commonParameterGroup).ToArray()},
                    {RuleParamGroup.NrbcReport,GetParameters(reportUsage,instruments,CellSeriesType.NRBC).Except(commonParameterGroup).ToArray()},
                    {RuleParamGroup.Crp,GetSupportCrpParameters(instruments)},
                    {RuleParamGroup.Saa,GetSupportSaaParameters(instruments)},
                    { RuleParamGroup.Research, commonParameterGroup},
                };
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SpecialistApp.GetSupportParameters:fail, specialist is {0}.", specialist);
            }
        }

        /// <summary>
        /// 获取参数列表。
        /// </summary>
        /// <param name="usages">参数所属的使用类型<see cref="ParamUseType"/>三大类,作为筛选条件。</param>
        /// <param name="instruments">适用仪器</param>
        /// <param name="cellserials">作为筛选条件的细胞系列。</param>
        /// <returns>参数列表。</returns>
        private static string[] GetParameters(List<ParamUseType> usages, List<InstrumentType> instruments, params CellSeriesType[] cellserials)
        {
            // Asks InstrumentService for blood-item parameters matching the usages, instruments
            // and cell series. A null answer becomes an empty array so callers can chain LINQ
            // without null checks, and that case is logged.
            List<string> res = null;
            var isSuccess = false;

            try
            {
                res = InstrumentService.Instance.GetParams(
                    usages,
                    instruments,
                    cellserials.ToList(),
                    ItemType.Blood);

                isSuccess = res != null;
                return null == res ? new string[] { } : res.ToArray();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.GetParameters:fail, usages is {0}, instruments is {1}, cellserials is {2}, res is {3}.",
                    string.Join("+", usages),
                    string.Join("+", instruments),
                    string.Join("+", cellserials),
                    res);
            }
        }

        /// <summary>
        /// 获取某台分析仪对应的规则分析师所支持的报警。
        /// </summary>
        /// <param name="specialist">表示分析仪的规则分析师。</param>
        /// <returns>规则分析师所支持的报警集合。</returns>
        private static Dictionary<RuleAlertGroup, AbnormalAlert[]> GetSupportAlerts(ISpecialist specialist, List<InstrumentType> instruments)
        {
            // Groups the alerts rules may use. WBC, RBC and PLT alerts come from blood-routine
            // instruments only, while CRP and SAA use their fixed lists. A null specialist gives
            // an empty dictionary.
            var isSuccess = false;

            try
            {
                if (null == specialist)
                {
                    return new Dictionary<RuleAlertGroup, AbnormalAlert[]>();
                }
                isSuccess = true;

                // Only blood-routine instruments are asked for cell-series alerts; other
                // instruments in the list add nothing to these three groups.
                var instrumentsBC68 = instruments.Where(i => { return InstrumentSerials.BloodRoutineSerial.HasInstrument(i); }).ToList();
                return new Dictionary<RuleAlertGroup, AbnormalAlert[]>()
                {
                    { RuleAlertGroup.Wbc,  GetAlerts(instrumentsBC68, CellSeriesType.WBC) },
                    { RuleAlertGroup.Rbc,  GetAlerts(instrumentsBC68, CellSeriesType.RBC) },
                    { RuleAlertGroup.Plt,  GetAlerts(instrumentsBC68, CellSeriesType.PLT) },
                    { RuleAlertGroup.Crp, CrpAlerts },
                    { RuleAlertGroup.Saa, SAAlerts }
                };
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SpecialistApp.GetSupportAlerts:fail, specialist is {0}.", specialist);
            }
        }

        /// <summary>
        /// 获取报警列表。
        /// </summary>
        /// <param name="instruments">适用的分析仪。</param>
        /// <param name="cellserials">适用的细胞系列。</param>
        /// <returns>报警列表。</returns>
        private static AbnormalAlert[] GetAlerts(List<InstrumentType> instruments, params CellSeriesType[] cellserials)
        {
            // Asks InstrumentService for alarms of the given cell series. A null answer becomes an
            // empty array; otherwise exceptAlerts are removed, and Except also drops duplicates.
            List<AbnormalAlert> res = null;
            var isSuccess = false;

            try
            {
                res = InstrumentService.Instance.GetAlarms(instruments, cellserials.ToList());

                isSuccess = null != res;
                return null == res ? new AbnormalAlert[] { } : res.Except(exceptAlerts).ToArray();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.GetAlerts:fail, instruments is {0}, cellserials is {1}, res is {2}.",
                    string.Join("+", instruments),
                    string.Join("+", cellserials),
                    res);
            }
        }

        /// <summary>
        /// 获取异常报警列表。
        /// </summary>
        /// <param name="instruments">适用的分析仪。</param>
        /// <returns>报警列表。</returns>
        private static AbnormalAlert[] GetAbnAlerts(List<InstrumentType> instruments)
        {
            // Returns the measure-error alerts reported for the instruments with CRP always added.
            // The query uses CellSeriesType.None, and the result is intersected with abnAlerts.
            List<AbnormalAlert> res = null;
            var isSuccess = false;

            try
            {
                // The list is copied before CRP is added, so the caller's instrument list is left
                // unchanged.
                var tempInstruments = new List<InstrumentType>(instruments);
                if(!tempInstruments.Exists(i=>i==InstrumentType.CRP))
                {
                    tempInstruments.Add(InstrumentType.CRP);
                }
                res = InstrumentService.Instance.GetAlarms(tempInstruments, new List<CellSeriesType>() { CellSeriesType.None });

                isSuccess = null != res;
                return null == res ? new AbnormalAlert[] { } : res.Intersect(abnAlerts).ToArray();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.GetAbnAlerts:fail, instruments is {0}, res is {1}.",
                    string.Join("+", instruments),
                    res);
            }
        }

        /// <summary>
        /// 获取重检提示
        /// </summary>
        /// <param name="instruments">适用的分析仪。</param>
        /// <returns>复检提示列表。</returns>
        private static string[] GetSupportRecheckInstructions(IList<InstrumentType> instruments)
        {
            // Passes both the given instruments and the full activated list to
            // RecheckInstructionWords. A null result becomes an empty array and is logged.
            IList<string> res = null;
            var isSuccess = false;

            try
            {
                res = RecheckInstructionWords.GetRecheckInstructions(instruments, AnalyzerActivateService.Instance.InstrumentTypes);

                isSuccess = null != res;
                return null == res ? new string[] { } : res.ToArray();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.GetSupportRecheckInstructions:fail, instruments is {0}, res is {1}.",
                    string.Join("+", instruments),
                    res);
            }
        }

        /// <summary>
        /// Builds the hint editing model from the prompt specialist's hint graph. The instruments
        /// are the activated ones, with InstrumentSerials.BC68Serial appended when none is
        /// blood-routine, and are not narrowed to a serial as in ToAutoAuditModel. Supported
        /// parameters also include the enabled user custom parameters.
        /// </summary>
        private static SpecialistHintsModel ToHintsModel(ISpecialist specialist)
        {
            List<SpecialistHintModel> model = null;
            List<InstrumentType> instruments = null;
            var isSuccess = false;

            try
            {
                if (null == specialist)
                {
                    return null;
                }

                // A null hint model means the prompt graph could not be translated, and nothing
                // else is built.
                model = DefaultRouteGraphTranslator.ToHintModel(specialist.PromptGraph);
                if (null == model)
                {
                    return null;
                }

                instruments = AnalyzerActivateService.Instance.InstrumentTypes;
                bool hasBC68 = instruments.Any(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i));               
                if (!hasBC68)
                {
                    instruments.AddRange(InstrumentSerials.BC68Serial.Instruments);
                }

                isSuccess = true;

                UserCustomParamConfig userCustomParamCfg = ConfigProvider.ReadConfig<UserCustomParamConfig>();
                // Only custom parameters marked IsUse are offered, by name.
                IEnumerable<string> customParams = userCustomParamCfg.CustomParams.Where(p => p.IsUse).Select(param => param.ParamName);

                return new SpecialistHintsModel
                {
                    HintRules = model,
                    SupportParameters = GetSupportedHintsParameters(instruments).ToList().Concat(customParams).ToArray(),
                    SupportAlerts = GetSupportedHintsAlerts(instruments),
                };
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.ToHintsModel:fail, specialist is {0}, instruments is {1}.",
                    specialist,
                    instruments);
            }
        }

        /// <summary>
        /// Produces the same parameter groups as GetSupportParameters, flattened into one array.
        /// The order is WBC, RBC, PLT, RET, NRBC, CRP, SAA, then research; names repeated across
        /// groups are not merged.
        /// </summary>
        private static string[] GetSupportedHintsParameters(List<InstrumentType> instruments)
        {
            List<Quavito.Hematology.CommonTypes.ParamUseType> reportUsage = new List<Quavito.Hematology.CommonTypes.ParamUseType>() { Quavito.Hematology.CommonTypes.ParamUseType.RePort }.ToList();
            List<Quavito.Hematology.CommonTypes.ParamUseType> researchUsage = new List<Quavito.Hematology.CommonTypes.ParamUseType>() { Quavito.Hematology.CommonTypes.ParamUseType.Research }.ToList();

            var commonParameterGroup = GetParameters(researchUsage, instruments.Where(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i)).ToList());

            var commonList = new List<string>(commonParameterGroup);
            commonList.RemoveAll(p => ParaNameWords.SaaParameters.Contains(p));
            commonParameterGroup = commonList.ToArray();

            string[][] parameters = new[]
            {
                GetParameters(reportUsage, instruments, Quavito.Hematology.CommonTypes.CellSeriesType.WBC).Except(commonParameterGroup).ToArray(),
                GetParameters(reportUsage, instruments, Quavito.Hematology.CommonTypes.CellSeriesType.RBC).Except(commonParameterGroup).ToArray(),
                GetParameters(reportUsage, instruments, Quavito.Hematology.CommonTypes.CellSeriesType.PLT).Except(commonParameterGroup).ToArray(),
                GetParameters(reportUsage, instruments, Quavito.Hematology.CommonTypes.CellSeriesType.RET).Except(commonParameterGroup).ToArray(),
                GetParameters(reportUsage, instruments, Quavito.Hematology.CommonTypes.CellSeriesType.NRBC).Except(commonParameterGroup).ToArray(),
                GetSupportCrpParameters(instruments),
                GetSupportSaaParameters(instruments),
                commonParameterGroup,
            };

            // SelectMany concatenates the groups in array order without removing duplicates
            // between groups.
            return parameters.SelectMany(g => g).ToArray();
        }

        private static AbnormalAlert[] GetSupportedHintsAlerts(List<InstrumentType> instruments)
        {
            // Flattens the WBC, RBC and PLT alerts of the blood-routine instruments with the fixed
            // CRP and SAA lists, keeping any repeats between groups.
            var instrumentsBC68 = instruments.Where(i => { return InstrumentSerials.BloodRoutineSerial.HasInstrument(i); }).ToList();
            AbnormalAlert[][] alerts = new[]
                {
                    GetAlerts(instrumentsBC68, CellSeriesType.WBC),
                    GetAlerts(instrumentsBC68, CellSeriesType.RBC),
                    GetAlerts(instrumentsBC68, CellSeriesType.PLT),
                    CrpAlerts,
                    SAAlerts,
                };

            return alerts.SelectMany(a => a).ToArray();
        }

        private static void SwitchAutoAuditMode(bool useReexamOnly, out bool hasChanged)
        {
            // Writes the UseReexamRulesOnly setting only when it differs from the stored one.
            // hasChanged is set from that difference before the write, so it stays true even when
            // UpdateConfig returns false. A null configuration leaves it false.
            hasChanged = false;

            AutoAuditConfig config = null;
            var updateRes = false;
            var isSuccess = false;

            try
            {
                config = ConfigProvider.New<AutoAuditConfig>();
                if (config == null)
                {
                    return;
                }

                hasChanged = config.UseReexamRulesOnly != useReexamOnly;
                if (!hasChanged)
                {
                    isSuccess = true;
                    return;
                }

                config.UseReexamRulesOnly = useReexamOnly;
                // The new value is applied to the loaded object first; isSuccess then follows the
                // result of saving it.
                updateRes = config.UpdateConfig(false);

                isSuccess = updateRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    hasChanged || !isSuccess,
                    "SpecliastApp.SwitchAutoAuditMode:finished, useReexamOnly is {0}, hasChanged is {1}, cfg is {2}, updateRes is {3}, isSuccess is {4}.",
                    useReexamOnly,
                    hasChanged,
                    config,
                    updateRes,
                    isSuccess);
            }
        }

        #region CRP&SAA

        /// <summary>
        /// 适用仪器组中CRP检验所支持的参数集合。
        /// </summary>
        /// <param name="instruments">适用的仪器组。</param>
        /// <returns>适用仪器组中CBC检验所支持的参数集合。</returns>
        public static string[] GetSupportCrpParameters(List<InstrumentType> instruments)
        {
            // Returns the CRP parameters that have an expression variable id and that the
            // instruments, with InstrumentType.CRP added if absent, report under
            // CellSeriesType.None. The caller's list is copied, not changed.
            List<InstrumentType> instrumentsSupportCRP = new List<InstrumentType>();

            instrumentsSupportCRP.AddRange(instruments);
            if (!instrumentsSupportCRP.Contains(InstrumentType.CRP))
            {
                instrumentsSupportCRP.Add(InstrumentType.CRP);
            }

            List<string> paraList = new List<string>();
            string variableId;
            foreach (string para in ParaNameWords.CrpParameters)
            {
                variableId = ExpressionVariableWords.GetsParamVairableID(para);
                // A CRP parameter without a variable id cannot appear in a rule expression, so it
                // is left out of the candidates.
                if (!string.IsNullOrEmpty(variableId))
                {
                    paraList.Add(para);
                }
            }
            List<ParamUseType> reportUsage = new List<ParamUseType>() { ParamUseType.RePort }.ToList();

            string[] reportAllParameters = GetParameters(reportUsage, instrumentsSupportCRP, CellSeriesType.None);
            // Intersect keeps only names both reported by the instruments and usable in
            // expressions, without duplicates.
            return reportAllParameters.Intersect(paraList).ToArray();
        }

        /// <summary>
        /// 获取适用仪器组中SAA检验所支持的参数集合。
        /// </summary>
        /// <param name="instruments">适用的仪器组。</param>
        /// <returns>适用仪器组中CBC检验所支持的参数集合。</returns>
        public static string[] GetSupportSaaParameters(List<InstrumentType> instruments)
        {
            // Returns the SAA report parameters for the given instruments. A fixed
            // InstrumentType.BC7500BCS entry is added when none belongs to
            // InstrumentSerials.BC75CSSerial. A null list is treated as empty.
            List<InstrumentType> newInstruments = new List<InstrumentType>();

            if (null != instruments)
            {
                newInstruments.AddRange(instruments);
            }

            bool havesBC75CS = newInstruments.Any(p => InstrumentSerials.BC75CSSerial.HasInstrument(p));
            if (!havesBC75CS)
            {
                newInstruments.Add(InstrumentType.BC7500BCS);
            }

            return InstrumentService.Instance.GetSaaParams(new List<ParamUseType> { ParamUseType.RePort }, newInstruments).ToArray();
        }

        #endregion

        private bool TryDryRun(int index, out ISample sample, out ISampleHistory history)
        {
            // Runs the dry-run specialist on the batch sample at index, filling in the sample and
            // its result history. A negative index throws. An index past the end of the batch, a
            // missing batch or specialist, or a specialist that does not apply to the sample all
            // give false.
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            ISampleRepository sampleRepository = null;
            CurrentParamUnitConfig currentUnits = null;
            RunRuleOptions options = null;
            var hasDryRunSamples = false;
            var dryrunSampleCount = 0;
            sample = null;
            var specialist = (ISpecialist)null;
            var patient = (IPatient)null;
            history = null;
            var hasDryRunStat = false;
            var isSuccess = false;

            try
            {
                // The repository, unit configuration and run options are gathered before the lock,
                // and all three must exist.
                sampleRepository = (ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample));
                currentUnits = ConfigProvider.New<CurrentParamUnitConfig>();
                options = ApplicationsHelper.GetRunRuleOptions(currentUnits);
                if (null == sampleRepository || null == currentUnits || null == options)
                {
                    return false;
                }

                lock (this)
                {
                    hasDryRunSamples = this.dryrunSamples != null;
                    dryrunSampleCount = hasDryRunSamples ? dryrunSamples.Count : 0;
                    // The bounds check is done under the lock together with reading the batch, so
                    // an index at or beyond Count gives a null sample and false rather than an
                    // exception.
                    sample = (index >= 0 && index < dryrunSampleCount) ? dryrunSamples[index] : null;
                    specialist = this.dryrunSpecialist;
                }

                if (null == sample || null == specialist)
                {
                    return false;
                }

                #region Judges Auto Audit Spaecialist & Sample Effective

                // Samples the dry-run specialist is not effective for are skipped with false,
                // before any patient lookup or history creation.
                if (!ActiveSpecialistService.Instance.IsAutoAuditSpecialistEffectiveToSample(dryrunSpecialist, sample))
                {
                    return false;
                }

                #endregion Judges Auto Audit Spaecialist & Sample Effective

                #region Queries The Patient Of The Sample

                patient = ApplicationsHelper.QueryPatient(sample);

                #endregion Queries The Patient Of The Sample

                #region Query Or Create The Specified History

                // A history object for the sample's identifier is passed to the dry run and then
                // returned, so the formatter can read the audit result from it.
                history = SampleHistoryFactory.Instance.Create(sample.Identifier);

                #endregion Query Or Create The Specified History

                #region DryRun

                // The target comes from the specialist's usage, and the run starts at the
                // auto-audit start node reported by ActiveSpecialistService.
                isSuccess = RuleRouteService.Instance.DryRun(
                    SpecialistUsageHelper.GetTarget(specialist.Usage),
                    sample,
                    patient,
                    specialist,
                    history,
                    options,
                    ActiveSpecialistService.Instance.GetAutoAuditStartNodeId());

                #endregion DryRun

                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.DryRun:fail, index is {0}, reps is {1}, currentUnits is {2}, options is {3}, hasDryrunSamples is {4}, dryrunSampleCount is {5}, sample is {6}, specialist is {7}, patient is {8}, history is {9}, hasDryRunStat is {10}, isSuccess is {11}",
                    index,
                    sampleRepository,
                    currentUnits,
                    options,
                    hasDryRunSamples,
                    dryrunSampleCount,
                    sample,
                    specialist,
                    patient,
                    history,
                    hasDryRunStat,
                    isSuccess);
            }
        }


        /// <summary>
        /// 从规则文件中生成路由
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private RuleRouteGraph ReadFromRuleFile(string filePath)
        {
            // Unpacks a rule archive into a fresh folder and parses the first entry whose base
            // name is an importable usage's default rule file name. The folder is deleted
            // afterwards. Any non-critical exception or missing entry gives null.
            var cacheDir = string.Empty;
            var unzipRes = false;
            var files = null as string[];
            var usage = SpecialistUsage.None;
            var ruleFilePath = string.Empty;

            try
            {
                //创建一个临时的随机文件夹，解压文件到里面。
                cacheDir = Path.Combine(cacheDirectory, GuidCreator.NewGuid().ToString());
                //	解压缩到指定目录。
                ZipCompression zipComp = new ZipCompression();
                // Extraction must succeed before the folder is listed; when it fails, files stays
                // null and the method returns null.
                unzipRes = zipComp.DecompressFolder(filePath, cacheDir);
                files = unzipRes ? IOHelper.TryGetFiles(cacheDir) : null;
                // The usage that matched is returned as well, but only the path is used here.
                ruleFilePath = null == files ? string.Empty : this.GetFirstAutoAuditRuleXmlFilePath(files, out usage);

                if (!unzipRes || null == files || string.IsNullOrEmpty(ruleFilePath))
                {
                    return null;
                }

                RuleRouteGraph graph = new RuleRouteGraph((g) => { return new RuleGraphModelMap(); });
                // The graph is returned only when GetConfigData reports success; otherwise null.
                return ConfigKeeper.GetConfigData(ruleFilePath, graph, true) ? graph : null;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return null;
            }
            finally
            {
                // 删除缓存目录
                if (unzipRes)
                {
                    // Cleanup runs in finally, so the folder is removed on success, on a parse
                    // failure and on a swallowed exception, as long as extraction succeeded.
                    FileSystemOperator.DeleteDir(cacheDir, true);
                }
            }
        }

        /// <summary>
        /// 根据文件名获取第一个自动审核分析师的文件路径
        /// </summary>
        /// <param name="filePaths">解压后的规则文件中包含的文件路径</param>
        /// <param name="usage">当前规则文件对应的分析师类型</param>
        /// <returns>文件路径</returns>
        private string GetFirstAutoAuditRuleXmlFilePath(string[] filePaths, out SpecialistUsage usage)
        {
            // Maps each importable usage's default rule file name to its usage, then returns the
            // first path whose base name matches a key, with usage set to match. Array order
            // decides ties, and the extension is not checked. No match gives an empty string.
            usage = SpecialistUsage.None;
            SpecialistUsage[] specialistUsages = null;
            string res = string.Empty;

            try
            {
                specialistUsages = this.GetImportAutoAuditSpecialists();

                if (null == filePaths || null == specialistUsages)
                {
                    return string.Empty;
                }


                // ToDictionary throws on a duplicate or null key; that exception is caught below
                // and, unless critical, turns into an empty result.
                var ruleUsageDic = specialistUsages.ToDictionary(u => SpecialistUsageHelper.GetDefaultRuleFileName(u), u => u);
                if (null == ruleUsageDic || ruleUsageDic.Count <= 0)
                {
                    return string.Empty;
                }
                foreach (string filePath in filePaths)
                {
                    string fileName = IOHelper.TryGetFileNameWithoutExtension(filePath);
                    // Example: a path ending in a name equal to a key with any extension matches,
                    // and the loop stops at the first such path.
                    if (ruleUsageDic.Keys.Contains(fileName))
                    {
                        res = filePath;
                        usage = ruleUsageDic[fileName];
                        break;
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// 获得自动审核的分析师的筛选条件
        /// </summary>
        /// <param name="specialist"></param>
        /// <returns></returns>
        private AutoAuditFilterCondition GetAutoAuditFilterCondition(ISpecialist specialist)
        {
            // Builds the set of parameters, alerts and recheck instructions a specialist's
            // instruments support, used to trim imported or copied rules. The instruments are
            // derived exactly as in ToAutoAuditModel, and a null specialist or a non-critical
            // exception gives null.
            var isSuccess = false;
            try
            {
                if (null == specialist)
                {
                    return null;
                }              
                var instDefines = AnalyzerActivateService.Instance.InstrumentTypes;
                bool hasBC68 = instDefines.Any(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i));
                if (!hasBC68)
                {
                    instDefines.AddRange(InstrumentSerials.BC68Serial.Instruments);
                }
                InstrumentSerial serialTypes = ActiveSpecialistService.Instance.GetInstrumentSerialRelateToAutoAuditSpecialist(specialist);
                List<InstrumentType> instrumentTypes = serialTypes == null ? new List<InstrumentType>() : serialTypes.Instruments;
                // Intersecting with the specialist's related serial keeps other instrument
                // families' items out of the filter.
                instDefines = instDefines.Intersect(instrumentTypes).ToList();

                isSuccess = true;
                return new AutoAuditFilterCondition
                {
                    Parameters = SpecialistApp.GetSupportParameters(specialist, instDefines),
                    Alerts = GetSupportAlerts(specialist, instDefines),
                    RecheckInstructions = GetSupportRecheckInstructions(instDefines)
                };
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SpecliastApp.GetAutoAuditFilterCondition: Failed");
            }

        }

        /// <summary>
        /// 获取自动审核的规则模型中经过过滤条件过滤的规则模型
        /// </summary>
        /// <param name="specialistModel"></param>
        /// <param name="filterCondition"></param>
        private void FilterSpecialistModel(SpecialistModel specialistModel, AutoAuditFilterCondition filterCondition)
        {
            //异常
            FilterExceptionModels(specialistModel.ExceptionCfgGrpModels.ExceptionModels, filterCondition);
            //危急值
            FilteredDangerCfgGroupModels(specialistModel.DangerCfgGroupModels, filterCondition);
            //参数
            FilterParamAndAlertCfgGroupModels(specialistModel.ParamAndAlertCfgGroupModels, filterCondition);
            // Each step removes entries that fail the filter, working on the model's own lists.
            // The model and each of its sections must therefore be non-null when this runs.
            FilterDeltaCheckCfgGroupModels(specialistModel.ExceptionDeltaCheckCfgGroupModels, filterCondition);
            //Delta Check
            FilterDeltaCheckModels(specialistModel.NormalDeltaCheckModels, filterCondition);
            //强制阴性
            FilterRuleCtrModels(specialistModel.ForceNegative.ForceNegativeModels, filterCondition);
            //强制阳性
            FilterRuleCtrModels(specialistModel.ForcePositive.ForcePositiveModels, filterCondition);
            //强制镜检
            FilterRuleCtrModels(specialistModel.ForceMicroCheck.ForceMicroCheckModels, filterCondition);
        }

        /// <summary>
        /// 获取所有导入的自动审核业务分析师的用途。
        /// </summary>
        /// <returns>所有导入的自动审核业务分析师的用途。</returns>
        public SpecialistUsage[] GetImportAutoAuditSpecialists()
        {
            // Maps the importable specialists reported by ActiveSpecialistService to their usages;
            // a null list gives null, which makes GetFirstAutoAuditRuleXmlFilePath find no entry.
            List<ISpecialist> specialists = null;
            var isSuccess = false;

            try
            {
                specialists = ActiveSpecialistService.Instance.GetImportAutoAuditSpecialists();
                if (null == specialists)
                {
                    return null;
                }

                isSuccess = true;
                return specialists.Select(s => s.Usage).ToArray();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "SpecialistApp.GetImportAutoAuditSpecialists:fail,specialists is {0}.",
                    specialists);
            }
        }




        /// <summary>
        /// Drops exception entries whose alert fails the filter, then adds one entry for each
        /// supported measure-error alert that is not already listed. An empty or null list returns
        /// early, so nothing is added to it. Example: entries A (supported) and B (not), measure
        /// errors M1 (supported, absent) and M2 (not) leave A and M1.
        /// </summary>
        internal void FilterExceptionModels(List<ExceptionModel> exceptionModels, AutoAuditFilterCondition filterConditon)
        {
            if (exceptionModels == null
                || exceptionModels.Count <= 0
                || filterConditon == null)
            {
                return;
            }

            exceptionModels.RemoveAll(n => !filterConditon.CheckAlertsValid(new AbnormalAlert[] { n.Alert }));
            List<AbnormalAlert> measureErrs = AbnormalAlertHelper.GetMeasureErrorAlerts().ToList();
            measureErrs.RemoveAll(n => !filterConditon.CheckAlertsValid(new AbnormalAlert[] { n }));
            // Measure errors already present after the first removal are skipped, so no alert gets
            // a second entry.
            measureErrs.RemoveAll(n => exceptionModels.Exists(a => a.Alert == n));
            foreach (var measureErr in measureErrs)
            {
                exceptionModels.Add(new ExceptionModel() { Alert = measureErr });
            }
        }

        /// <summary>
        /// Inside each danger group, removes entries whose parameter name fails the filter; the
        /// groups themselves stay, even when emptied.
        /// </summary>
        internal void FilteredDangerCfgGroupModels(List<DangerCfgGroupModel> dangerCfgGroupModels, AutoAuditFilterCondition filterConditon)
        {
            if (dangerCfgGroupModels == null
                || dangerCfgGroupModels.Count <= 0
                || filterConditon == null)
            {
                return;
            }
            dangerCfgGroupModels.ForEach(n =>
            {
                n.DangerModels.RemoveAll(m => !filterConditon.CheckParamsValid(new string[] { m.Name }));
            });
        }

        /// <summary>
        /// In every group, removes alert entries whose alert fails the filter, then parameter range
        /// entries whose name fails; empty groups are kept.
        /// </summary>
        internal void FilterParamAndAlertCfgGroupModels(List<ParamAndAlertCfgGroupModel> paramAndAlertCfgGroupModels, AutoAuditFilterCondition filterConditon)
        {
            if (paramAndAlertCfgGroupModels == null
                    || paramAndAlertCfgGroupModels.Count <= 0
                    || filterConditon == null)
            {
                return;
            }
            paramAndAlertCfgGroupModels.ForEach(n =>
            {
                n.ParamAndAlertModels.AlertModels.RemoveAll(m => !filterConditon.CheckAlertsValid(new AbnormalAlert[] { m.Alert }));
            });
            paramAndAlertCfgGroupModels.ForEach(n =>
            {
                n.ParamAndAlertModels.ParamRangeModels.RemoveAll(m => !filterConditon.CheckParamsValid(new string[] { m.Name }));
            });
        }


        /// <summary>
        /// Same two-pass trim as above for the exception delta-check groups: alert entries first,
        /// then parameter entries.
        /// </summary>
        internal void FilterDeltaCheckCfgGroupModels(List<DeltaCheckCfgGroupModel> deltaCheckCfgGroupModels, AutoAuditFilterCondition filterConditon)
        {
            if (deltaCheckCfgGroupModels == null
                || deltaCheckCfgGroupModels.Count <= 0
                || filterConditon == null)
            {
                return;
            }
            deltaCheckCfgGroupModels.ForEach(n =>
            {
                n.ExceptionDeltaCheckModels.AlertDeltaCheckModels.RemoveAll(m => !filterConditon.CheckAlertsValid(new AbnormalAlert[] { m.Alert }));
            });
            deltaCheckCfgGroupModels.ForEach(n =>
            {
                n.ExceptionDeltaCheckModels.ParamDeltaCheckModels.RemoveAll(m => !filterConditon.CheckParamsValid(new string[] { m.Name }));
            });
        }

        /// <summary>
        /// Both lists must exist, or nothing is trimmed; parameter entries are removed by name and
        /// alert entries by alert.
        /// </summary>
        internal void FilterDeltaCheckModels(DeltaCheckModels deltaCheckModels, AutoAuditFilterCondition filterConditon)
        {
            if (null == deltaCheckModels
                || deltaCheckModels.AlertDeltaCheckModels == null
                || deltaCheckModels.ParamDeltaCheckModels == null
                || filterConditon == null)
            {
                return;
            }
            deltaCheckModels.ParamDeltaCheckModels.RemoveAll(n => !filterConditon.CheckParamsValid(new string[] { n.Name }));
            deltaCheckModels.AlertDeltaCheckModels.RemoveAll(n => !filterConditon.CheckAlertsValid(new AbnormalAlert[] { n.Alert }));
        }

        /// <summary>
        /// Removes a control rule when any one of its references fails the filter. The checks cover
        /// ignored flags, ignored parameter ranges, the recheck instruction, any delta-check
        /// parameter, and the flag and parameter expressions. An empty list is allowed and stays
        /// empty.
        /// </summary>
        internal void FilterRuleCtrModels(List<RuleCtrModel> ruleCtrModels, AutoAuditFilterCondition filterConditon)
        {
            if (ruleCtrModels == null
                || filterConditon == null)
            {
                return;
            }
            // FindIndex returns -1 only when no delta-check parameter fails, so any other index
            // removes the rule. Both expressions are tokenized first so the filter can check the
            // names they contain.
            ruleCtrModels.RemoveAll(n => !filterConditon.CheckAlertsValid(n.IgnoreFlag.ToArray())
                || !filterConditon.CheckParamsValid(n.IgnoreParamRange.ToArray())
                || !filterConditon.CheckReCheckInstructionsValid(n.RecheckInstruction)
                || -1 != n.DeltaCheckExpression.FindIndex(m => !filterConditon.CheckParamsValid(new string[] { m.Name }))
                || !filterConditon.CheckExpressionValid(DefaultRouteGraphTranslator.ToExpression(n.InnerFlagExpression))
                || !filterConditon.CheckExpressionValid(DefaultRouteGraphTranslator.ToExpression(n.InnerParameterExpression)));
        }



        #endregion Private Methods
    }
}
