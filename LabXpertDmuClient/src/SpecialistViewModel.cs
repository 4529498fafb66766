/*
 * Wraps the specialist service reached through ClientServiceOP.Instance so a client UI can work
 * with auto-audit rule sets: a live active set and a separate dry-run set. The two rule models are
 * cached in Lazy fields. Each successful change (mode switch, usage change, update, begin, end or
 * commit of a dry run, or Poll) throws both caches away through ClearModels, so the next read
 * fetches fresh data from the service. Events are raised only after the caches are cleared. Most
 * operations log through TraceLogger in a finally block when they did not succeed, which also
 * covers an exception passing through.
 */
using System;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class SpecialistViewModel : ISpecialistViewModel
    {
        /// <summary>
        /// Raised only by the OperateMode setter, after the service confirms the switch.
        /// </summary>
        public event EventHandler OperateModeChanged;
        /// <summary>
        /// Raised after a mode switch, BeginDryRun and EndDryRun. UpdateModel raises it only when
        /// the updated model has the same rule identifier as the operating model.
        /// </summary>
        public event EventHandler OperatingModelUpdated;
        /// <summary>
        /// Raised by CommitDryRun. UpdateModel raises it only when the updated model has the same
        /// rule identifier as the active model.
        /// </summary>
        public event EventHandler ActiveModelUpdated;

        /// <summary>
        /// Not cached: every read calls the service again. A null from the service becomes an empty
        /// array, so callers never get null back.
        /// </summary>
        public SpecialistUsage[] EffectiveUsages
        {
            get
            {
                SpecialistUsage[] usage = null;
                bool isSuccess = false;
                try
                {
                    usage = ClientServiceOP.Instance.SpecialistService.GetEffectiveAutoAuditSpecialists();
                    isSuccess = usage != null;
                    return usage == null
                        ? new SpecialistUsage[0]
                        : usage;
                }
                finally
                {
                    // isSuccess is still false if the service returned null or threw, so both of
                    // those cases are logged.
                    TraceLogger.RecordInfoIf(
                        !isSuccess,
                        "SpecialistViewModel.EffectiveUsage:fail.");
                }
            }
        }

        public bool CanEdit
        {
            get
            {
                // Asks the service on every read, so the answer can change between reads.
                return ClientServiceOP.Instance.SpecialistService.CanEditRule();
            }
        }
        public SpecialistOperateMode OperateMode
        {
            get
            {
                return ClientServiceOP.Instance.SpecialistService.GetOperateMode();
            }
            // Setting the current mode again does nothing and counts as success. DryRun calls
            // EnterDryRunMode, and any other value calls LeaveDryRunMode.
            set
            {
                SpecialistOperateMode currentmode = SpecialistOperateMode.Normal;
                bool switchRes = false;
                bool isSuccess = false;
                try
                {
                    // If this call throws, the log shows the initial Normal as currentMode,
                    // because the variable was never updated.
                    currentmode = ClientServiceOP.Instance.SpecialistService.GetOperateMode();
                    if (currentmode == value)
                    {
                        isSuccess = true;
                        return;
                    }

                    switchRes = value == SpecialistOperateMode.DryRun
                        ? ClientServiceOP.Instance.SpecialistService.EnterDryRunMode()
                        : ClientServiceOP.Instance.SpecialistService.LeaveDryRunMode();
                    if (switchRes)
                    {
                        // The caches must be cleared before the events fire, so that handlers
                        // reading OperatingModel see the new mode's model. OperatingModelUpdated
                        // fires before OperateModeChanged.
                        ClearModels();
                        DelegateHelper.RaiseEvent(
                            OperatingModelUpdated,
                            this);
                        DelegateHelper.RaiseEvent(
                            OperateModeChanged,
                            this);
                    }

                    isSuccess = switchRes;
                }
                finally
                {
                    if (!isSuccess)
                    {
                        TraceLogger.RecordInfo(
                            "SpecialistViewModel.set_OperateMode:fail, currentMode is {0}, switchRes is {1}, isSuccess is {2}.",
                            currentmode,
                            switchRes,
                            isSuccess
                            );
                    }
                }
            }
        }
        public AutoAuditRulesModel OperatingModel
        {
            get
            {
                // Asks the service for the mode on each read. Only DryRun selects the dry-run
                // model; every other mode returns the active one.
                SpecialistOperateMode operateMode = this.OperateMode;
                if (operateMode != SpecialistOperateMode.DryRun)
                {
                    // Cached until the next ClearModels, so repeated reads do not hit the service.
                    return activeModel.Value;
                }
                return dryrunModel.Value;
            }
        }
        public AutoAuditRulesModel CurrentActiveModel
        {
            get
            {
                return activeModel.Value;
            }
        }
        public bool IsDryRunUncommited
        {
            get
            {
                return ClientServiceOP.Instance.SpecialistService.IsDryRunUncommited();
            }
        }
        public bool SupportCopy
        {
            get
            {
                // Each reference to EffectiveUsages is a separate service call. The result is true
                // only when there are at least two usages: 2 gives true, while 1 or 0 gives false.
                return EffectiveUsages != null
                    && EffectiveUsages.Length > 1;
            }
        }

        /// <summary>
        /// Makes usage the active specialist on the service side. On success it only clears the
        /// caches and raises no event, so callers must re-read the models themselves.
        /// </summary>
        public void ChangeOperatingModel(SpecialistUsage usage)
        {
            bool changeRes = false;
            bool isSuccess = false;
            try
            {
                changeRes = ClientServiceOP.Instance.SpecialistService.SetActiveAutoAuditSpecialist(usage);
                if (!changeRes)
                    return;
                // The cached models may belong to the previous usage, so they are discarded.
                ClearModels();
                isSuccess = true;
            }
            finally
            {
                TraceLogger.RecordInfoIf(
                    !isSuccess,
                    "SpecialistViewModel.ChangeOperationModel:fail, changeRes is {0}.",
                    changeRes);
            }
        }

        /// <summary>
        /// Only discards the cached models. The next read of OperatingModel or CurrentActiveModel
        /// fetches fresh data, and no event is raised.
        /// </summary>
        public void Poll()
        {
            ClearModels();
        }

        /// <summary>
        /// A null argument is rejected before any service call. Returns false when the service
        /// rejects the update, and nothing is cleared in that case.
        /// </summary>
        public bool UpdateModel(AutoAuditRulesModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            bool updateRes = false;
            AutoAuditRulesModel operatingModelTemp = null;
            AutoAuditRulesModel activeModelTemp = null;
            bool isOperatingModelChanged = false;
            bool isActiveModelChanged = false;
            bool isSuccess = false;
            try
            {
                updateRes = ClientServiceOP.Instance.SpecialistService.UpdateAutoAuditSpecialist(model);
                if (!updateRes)
                    return false;
                // Clearing first makes the next two reads fetch fresh models. OperatingModel also
                // queries the mode again.
                ClearModels();
                operatingModelTemp = this.OperatingModel;
                activeModelTemp = this.CurrentActiveModel;

                // The two flags compare rule identifiers, not contents. In a mode other than
                // DryRun the operating and active models are the same object, so a match raises
                // both events.
                isOperatingModelChanged = IsModelHasSameEntity(model, operatingModelTemp);
                isActiveModelChanged = IsModelHasSameEntity(model, activeModelTemp);

                if (isOperatingModelChanged)
                {
                    DelegateHelper.RaiseEvent(OperatingModelUpdated, this);
                }
                if (isActiveModelChanged)
                {
                    DelegateHelper.RaiseEvent(ActiveModelUpdated, this);
                }
                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("SpecialistViewModel.UpdateModel:fail, model is {0}, updateRes is {1}, operatingModelTemp is {2}, activeModelTemp is {3}, isOperatingModelChanged is {4}, isActiveModelChanged is {5}, isSuccess is {6}.",
                                           model,
                                           updateRes,
                                           operatingModelTemp,
                                           activeModelTemp,
                                           isOperatingModelChanged,
                                           isActiveModelChanged,
                                           isSuccess
                        );
                }
            }
        }
        /// <summary>
        /// A negative service result is returned unchanged, and the caches stay untouched. Zero or
        /// more clears the caches and raises OperatingModelUpdated. If the service throws, the
        /// logged value stays at the initial -1.
        /// </summary>
        public int BeginDryRun(DateTime begin, DateTime end)
        {
            int beginDryRunRes = -1;
            bool isSuccess = false;
            try
            {
                beginDryRunRes = ClientServiceOP.Instance.SpecialistService.BeginDryRun(begin, end);
                if (beginDryRunRes < 0)
                    return beginDryRunRes;
                ClearModels();
                DelegateHelper.RaiseEvent(
                    OperatingModelUpdated,
                    this);
                isSuccess = beginDryRunRes >= 0;
                return beginDryRunRes;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("SpecialistViewModel.BeginDryRun:fail, begin is {0}, end is {1}, beginDryRunRes is {2}, isSuccess is {3}.",
                                           begin,
                                           end,
                                           beginDryRunRes,
                                           isSuccess
                        );
                }
            }
        }
        /// <summary>
        /// Passes the service result through unchanged. A null result is returned to the caller as
        /// well as logged.
        /// </summary>
        public SpecialistDryRunResult DryRunReturnFormattedSample(int index)
        {
            bool isSuccess = false;
            try
            {
                SpecialistDryRunResult res = ClientServiceOP.Instance.SpecialistService.DryRunReturnFormattedSample(index);
                isSuccess = res != null;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("SpecialistViewModel.DryRun:fail, index is {0}, isSuccess is {1}.",
                                           index,
                                           isSuccess
                        );
                }
            }
        }
        /// <summary>
        /// Pass-through. A null header is logged and still returned.
        /// </summary>
        public string GetDryRunFormattedSampleHeader()
        {
            bool isSuccess = false;
            try
            {
                string res = ClientServiceOP.Instance.SpecialistService.GetDryRunFormattedSampleHeader();
                isSuccess = res != null;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("SpecialistViewModel.DryRun:fail");
                }
            }
        }
        /// <summary>
        /// Pass-through. A null header is logged and still returned.
        /// </summary>
        public string GetDryRunFirstLineHeader()
        {
            bool isSuccess = false;
            try
            {
                string res = ClientServiceOP.Instance.SpecialistService.GetDryRunFirstLineHeader();
                isSuccess = res != null;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("SpecialistViewModel.DryRun:fail");
                }
            }
        }
        /// <summary>
        /// On success the caches are cleared and OperatingModelUpdated is raised, but
        /// OperateModeChanged is not.
        /// </summary>
        public bool EndDryRun()
        {
            bool dryrunRes = false;
            bool isSuccess = false;
            try
            {
                dryrunRes = ClientServiceOP.Instance.SpecialistService.EndDryRun();
                if (!dryrunRes)
                    return false;
                ClearModels();
                DelegateHelper.RaiseEvent(OperatingModelUpdated, this);
                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("SpecialistViewModel.EndDryRun:fail, dryrunRes is {0}, isSuccess is {1}.",
                                           dryrunRes,
                                           isSuccess
                        );
                }
            }
        }
        /// <summary>
        /// On success only ActiveModelUpdated is raised, because committing changes the active rule
        /// set.
        /// </summary>
        public bool CommitDryRun()
        {
            bool commitDryRunRes = false;
            bool isSuccess = false;
            try
            {
                commitDryRunRes = ClientServiceOP.Instance.SpecialistService.CommitDryRun();
                if (!commitDryRunRes)
                    return false;
                ClearModels();
                DelegateHelper.RaiseEvent(
                    ActiveModelUpdated,
                    this);
                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("SpecialistViewMode.CommitDryRun:fail, commitDryRunRes is {0}, isSuccess is {1}.",
                                           commitDryRunRes,
                                           isSuccess
                        );
                }
            }
        }

        /// <summary>
        /// Compares Rules.Identifier with ordinal string equality. A null model on either side is
        /// mapped to string.Empty first, so two null models count as the same entity. A non-null
        /// model has its Rules dereferenced directly.
        /// </summary>
        private static bool IsModelHasSameEntity(AutoAuditRulesModel model1, AutoAuditRulesModel model2)
        {
            string model1Id = model1 == null ? string.Empty : model1.Rules.Identifier;
            string model2Id = model2 == null ? string.Empty : model2.Rules.Identifier;
            return model1Id == model2Id;
        }

        /// <summary>
        /// The factory runs on the first read of Value. With the default thread-safety mode, an
        /// exception thrown by the factory is cached and thrown again on every later read, until
        /// ClearModels replaces the instance.
        /// </summary>
        private Lazy<AutoAuditRulesModel> activeModel = new Lazy<AutoAuditRulesModel>(
            () =>
            {
                return ClientServiceOP.Instance.SpecialistService.GetActiveAutoAuditSpecialist();
            }
            );
        private Lazy<AutoAuditRulesModel> dryrunModel = new Lazy<AutoAuditRulesModel>(
            () =>
            {
                return ClientServiceOP.Instance.SpecialistService.GetDryRunSpecialist();
            }
            );

        /// <summary>
        /// Makes no service call itself. It swaps in new Lazy instances with the same factories as
        /// the field initializers, so the fetch is deferred to the next read. Any Lazy instance
        /// already taken by a caller keeps its old value.
        /// </summary>
        private void ClearModels()
        {
            this.dryrunModel = new Lazy<AutoAuditRulesModel>(
            () =>
            {
                return ClientServiceOP.Instance.SpecialistService.GetDryRunSpecialist();
            }
            );
            this.activeModel = new Lazy<AutoAuditRulesModel>(
            () =>
            {
                return ClientServiceOP.Instance.SpecialistService.GetActiveAutoAuditSpecialist();
            }
            );
        }
    }
}
