/*
 * Serves display and partial-audit settings from two lazily loaded caches and writes changes back
 * through ConfigProvider. Each Get method reads the current cached config. Each Update method
 * clones that config, edits the clone and saves it with UpdateConfig, so the cache changes only
 * when OnConfigUpdated swaps in a fresh lazy holder that rereads on its next access. Init attaches
 * the handlers for user deletion, analyzer add, delete and update, and config updates, and Uninit
 * detaches the same set; until Init runs, saved changes never refresh the caches. The analyzer and
 * user handlers prune or extend per-user analyzer filters and drop instrument map entries, while
 * sample formatting settings are not cached and are read from ConfigProvider on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Singleton serving cached display and partial-audit settings. It keeps per-user analyzer
    /// filters and the instrument map in step with user and analyzer changes.
    /// </summary>
    public class DisplayConfigApp
    {
        /// <summary>
        /// Both repositories are fetched in the constructor and are used only to attach and detach
        /// event handlers, so RegisterEvent and UnRegisterEvent rely on neither being null.
        /// </summary>
        IUserRepository repository;
        IAnalyzerRepository analyzerRep;
        /// <summary>
        /// Lazy uses its default thread-safe mode, so concurrent first reads load the config once.
        /// OnConfigUpdated replaces these holders to force a reload on the next read.
        /// </summary>
        System.Lazy<DisplayConfig> counterConfig = new System.Lazy<DisplayConfig>(() => ConfigProvider.ReadConfig<DisplayConfig>());
        /// <summary>
        /// Holds the partial-audit settings in the same way as counterConfig and is swapped under
        /// the same lock by OnConfigUpdated.
        /// </summary>
        System.Lazy<PartialAuditConfig> partialAuditConfig = new System.Lazy<PartialAuditConfig>(() => ConfigProvider.ReadConfig<PartialAuditConfig>());

        /// <summary>
        /// Returns the value of whichever holder is current when the lock is taken. A read that
        /// races with OnConfigUpdated may still get the value of the old holder.
        /// </summary>
        DisplayConfig DisplayCfgInternal
        {
            get
            {
                System.Lazy<DisplayConfig> lazyConfig;
                // Only taking the holder is locked. Value is read outside the lock, so a config
                // load never runs while the lock is held.
                lock (this)
                {
                    lazyConfig = counterConfig;
                }
                return lazyConfig.Value;
            }
        }

        /// <summary>
        /// Works like DisplayCfgInternal, but for the partial-audit holder.
        /// </summary>
        PartialAuditConfig PartialAuditCfgInternal
        {
            get
            {
                System.Lazy<PartialAuditConfig> lazyConfig;
                lock (this)
                {
                    lazyConfig = partialAuditConfig;
                }
                return lazyConfig.Value;
            }
        }

        /// <summary>
        /// The static initializer creates the only instance, and the constructor is private, so the
        /// repositories are looked up once, when the class is first used.
        /// </summary>
        private static readonly DisplayConfigApp instance = new DisplayConfigApp();
        public static DisplayConfigApp Instance
        {
            get { return instance; }
        }
        private DisplayConfigApp()
        {
            // With the as-casts, a repository of another type leaves the field null instead of
            // throwing here.
            repository = RepositoryFactory.GetRepository(typeof(IUser)) as IUserRepository;
            analyzerRep = RepositoryFactory.GetRepository(typeof(IAnalyzer)) as IAnalyzerRepository;
        }

        /// <summary>
        /// Returns true or lets an exception from RegisterEvent propagate; the finally logs
        /// "finished" either way. C# events accept duplicate subscriptions, so a second Init
        /// without Uninit makes every handler run twice per event.
        /// </summary>
        public bool Init()
        {
            try
            {
                RegisterEvent();
                return true;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("DisplayConfigApp.Init:finished.");
            }
        }

        /// <summary>
        /// Mirrors Init: returns true or propagates an exception from UnRegisterEvent, and always
        /// logs.
        /// </summary>
        public bool Uninit()
        {
            try
            {
                UnRegisterEvent();
                return true;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("DisplayConfigApp.Uninit:finished.");
            }
        }

        /// <summary>
        /// Reads through the cached holder, so a value saved by UpdateDisplayCols appears here only
        /// after OnConfigUpdated has replaced the holder.
        /// </summary>
        public List<SampleListCol> GetDisplayCols()
        {
            DisplayConfig cfg = DisplayCfgInternal;
            return cfg.DisplayCols;
        }

        public bool GetDisplayQcMonthType()
        {
            DisplayConfig cfg = this.DisplayCfgInternal;
            return cfg.DisplayQcMonthType;
        }

        /// <summary>
        /// Returns the result of UpdateConfig. The log in the finally records the requested value,
        /// whether or not the save succeeded.
        /// </summary>
        public bool UpdateDisplayQcMonthType(bool allow)
        {
            try
            {
                // Changes go to a clone so the cached instance stays as it was if saving fails.
                // The cache itself is replaced only in OnConfigUpdated.
                DisplayConfig cfg = (DisplayConfig)(this.DisplayCfgInternal.Clone());
                cfg.DisplayQcMonthType = allow;
                return cfg.UpdateConfig(false);
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfigApp.UpdateDisplayQcMonthType: allow is {0}", allow));
            }
        }

        public NameFormat GetDisplayNameFormat()
        {
            // Which format counts as valid is left to GetValidDisplayNameFormat on the cached
            // config.
            return this.DisplayCfgInternal.GetValidDisplayNameFormat();
        }

        public bool UpdateDisplayNameFormat(NameFormat nameFormat)
        {
            try
            {
                DisplayConfig cfg = (DisplayConfig)(this.DisplayCfgInternal.Clone());
                cfg.DisplayNameFormat = nameFormat;
                return cfg.UpdateConfig(false);
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfigApp.UpdateDisplayQcMonthType: DisplayNameFormat is {0}", nameFormat));
            }
        }

        /// <summary>
        /// Nothing is cached for sample formatting, so each call performs a fresh ReadConfig.
        /// </summary>
        public CommonTypes.SampleFormattingSpecification GetSampleFormattingSpecification()
        {
            SampleFormattingConfig sampleFormattingConfig = ConfigProvider.ReadConfig<SampleFormattingConfig>();
            // With no stored config, a default specification is returned instead of null.
            return null == sampleFormattingConfig ? SampleFormattingSpecification.CreateDefault() : sampleFormattingConfig.Details;
        }

        /// <summary>
        /// Edits a freshly read config instead of a clone of a cached one. On an early return,
        /// updateRes stays false in the log.
        /// </summary>
        public bool UpdateSampleFormattingSpecification(SampleFormattingSpecification specification)
        {
            bool updateRes = false;
            SampleFormattingConfig sampleFormattingConfig = null;


            try
            {
                sampleFormattingConfig = ConfigProvider.ReadConfig<SampleFormattingConfig>();

                // Returns false without saving when either is null; the finally still logs.
                if (null == sampleFormattingConfig || null == specification)
                {
                    return false;
                }

                sampleFormattingConfig.Details = specification;

                updateRes = sampleFormattingConfig.UpdateConfig(false);
                return updateRes;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfigApp.UpdateSampleFormattingSpecification: updateRes is {0}, specification is {1}, cfg is {2}", updateRes, specification, sampleFormattingConfig));
            }
        }

        /// <summary>
        /// 【需求修改】对于急样显示优先还是保留新的样本单独一列显示设置接口
        /// </summary>
        /// <returns></returns>
        public bool GetSampleOrderSet()
        {
            // Returns the cached flag for placing urgent samples first.
            DisplayConfig cfg = DisplayCfgInternal;
            return cfg.DisplayUrgencySampleFirst;
        }
        public bool UpdateSampleOrderSet(bool isUrgencySampleFirst)
        {
            try
            {
                DisplayConfig cfg = (DisplayConfig)(this.DisplayCfgInternal.Clone());
                cfg.DisplayUrgencySampleFirst = isUrgencySampleFirst;
                return cfg.UpdateConfig(false);
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfigApp.UpdateSampleOrderSet: DisplayUrgencySampleFirst is {0}", isUrgencySampleFirst));
            }
        }

        /// <summary>
        /// Reads the flag from the partial-audit cache, which is separate from the display cache.
        /// </summary>
        public bool GetDisplayPartialAudit()
        {
            PartialAuditConfig cfg = PartialAuditCfgInternal;
            return cfg.IsSupportPartialAudit;
        }

        public bool UpdateDisplayPartialAudit(bool isSupport)
        {
            try
            {
                PartialAuditConfig cfg = (PartialAuditConfig)(this.PartialAuditCfgInternal.Clone());
                cfg.IsSupportPartialAudit = isSupport;
                return cfg.UpdateConfig(false);
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfigApp.UpdateDisplayPartialAudit: isSupport is {0}", isSupport));
            }
        }

        /// <summary>
        /// The column order is normalized before the clone is saved, so the stored list always
        /// starts with SampleState and ends with SampleTime.
        /// </summary>
        public bool UpdateDisplayCols(List<SampleListCol> cols)
        {
            // A null list is rejected before the try, so the finally never logs a null list.
            if (cols == null)
            {
                throw new ArgumentNullException("cols");
            }
            try
            {
                // SampleState is always placed first and SampleTime last, and either is added if
                // missing. For example, [A, SampleTime, SampleState] becomes [SampleState, A,
                // SampleTime]. The caller's list is changed in place, and an empty list throws
                // InvalidOperationException.
                if (cols.First() != SampleListCol.SampleState)
                {
                    // List.Remove drops only the first occurrence. For example, [A, SampleState,
                    // SampleState] becomes [SampleState, A, SampleState] here, and then
                    // [SampleState, A, SampleState, SampleTime] after the SampleTime step below.
                    cols.Remove(SampleListCol.SampleState);
                    cols.Insert(0, SampleListCol.SampleState);
                }

                if (cols.Last() != SampleListCol.SampleTime)
                {
                    cols.Remove(SampleListCol.SampleTime);
                    cols.Add(SampleListCol.SampleTime);
                }

                DisplayConfig cfg = (DisplayConfig)(this.DisplayCfgInternal.Clone());
                cfg.DisplayCols = cols;
                return cfg.UpdateConfig(false);
            }
            finally
            {
                // Joins the column names with single spaces, for example "SampleState A
                // SampleTime".
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfigApp.UpdateDisplayCols: cols is {0}", cols.Select(o => o.ToString()).Aggregate((a, b) => (a + " " + b))));
            }
        }

        /// <summary>
        /// Which value comes back for a user without stored settings is left to the DisplayConfig
        /// indexer.
        /// </summary>
        public UserDisplayConfig GetUserDisplayConfig(string user)
        {
            // An empty name is rejected with ArgumentNullException as well.
            if (String.IsNullOrEmpty(user))
            {
                throw new ArgumentNullException("user");
            }

            try
            {
                DisplayConfig cfg = DisplayCfgInternal;
                return cfg[user];
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfigApp.GetUserDisplayConfig: user is {0}", user));
            }
        }

        /// <summary>
        /// Both arguments are checked before the try, so invalid input throws without being logged.
        /// </summary>
        public bool UpdateUserDisplayConfig(string user, UserDisplayConfig config)
        {
            if (String.IsNullOrEmpty(user))
            {
                throw new ArgumentNullException("user");
            }

            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            bool updateRet = false;
            bool updateRet2 = false;
            try
            {
                DisplayConfig cfg = (DisplayConfig)(this.DisplayCfgInternal.Clone());
                updateRet = cfg.UpdateUserDisplayConfig(user, config);
                // The save is attempted even when the per-user update returned false; the result
                // is true only if both succeed.
                updateRet2 = cfg.UpdateConfig(false);
                return updateRet && updateRet2;
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfig.UpdateUserDisplayConfig: user is {0}, updateRet1 is {1}, updateRet2 is {2}", user, updateRet, updateRet2));
            }
        }

        /// <summary>
        /// Every handler is an instance method of the singleton, so UnRegisterEvent can detach
        /// exactly the same delegates.
        /// </summary>
        private void RegisterEvent()
        {
            repository.UserDeleted += OnUserDeleted;
            analyzerRep.AnalyzerAdded += OnAnalyzerAdded;
            analyzerRep.AnalyzerDeleted += OnAnalyzerDeleted;
            analyzerRep.AnalyzerUpdated += OnAnalyzerUpdated;
            ConfigProvider.ConfigUpdated += OnConfigUpdated;
        }

        /// <summary>
        /// Must mirror RegisterEvent, or handlers keep firing after Uninit.
        /// </summary>
        private void UnRegisterEvent()
        {
            repository.UserDeleted -= OnUserDeleted;
            analyzerRep.AnalyzerAdded -= OnAnalyzerAdded;
            analyzerRep.AnalyzerDeleted -= OnAnalyzerDeleted;
            analyzerRep.AnalyzerUpdated -= OnAnalyzerUpdated;
            ConfigProvider.ConfigUpdated -= OnConfigUpdated;
        }

        /// <summary>
        /// The lock matches the one in the getters, so a reader takes either the old holder or the
        /// new one, never a half-set field. The event payload itself is not cached; the new holder
        /// rereads the config on its next access.
        /// </summary>
        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            // Only DisplayConfig and PartialAuditConfig updates replace the matching cached
            // holder; other config types are ignored.
            DisplayConfig cfg = e.ConfigData as DisplayConfig;
            if (null != cfg)
            {
                lock (this)
                {
                    counterConfig = new System.Lazy<DisplayConfig>(() => ConfigProvider.ReadConfig<DisplayConfig>());
                }
                return;
            }

            PartialAuditConfig cfg4Partial = e.ConfigData as PartialAuditConfig;
            if (null != cfg4Partial)
            {
                lock (this)
                {
                    partialAuditConfig = new System.Lazy<PartialAuditConfig>(() => ConfigProvider.ReadConfig<PartialAuditConfig>());
                }
            }
        }

        /// <summary>
        /// Removes the deleted user's display settings from a clone and saves the clone even when
        /// DeleteUserDisplayConfig returned false. An exception still propagates after the finally
        /// logs both results.
        /// </summary>
        private void OnUserDeleted(object sender, UserEventArgs e)
        {
            String identifier = e.Identifier;
            bool deleteRet = false;
            bool updateRet = false;
            try
            {
                DisplayConfig cfg = (DisplayConfig)(this.DisplayCfgInternal.Clone());
                deleteRet = cfg.DeleteUserDisplayConfig(identifier);
                updateRet = cfg.UpdateConfig(false);
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfig.OnUserDeleted: User is {0}, deleteRet is {1}, updateRet is {2}.", identifier, deleteRet, updateRet));
            }
        }

        /// <summary>
        /// For example, a user filtering [X, Y] gets [X, Y, Z] when analyzer Z is added. A user
        /// with an empty list is left as is, because an empty list is not treated as a filter here.
        /// </summary>
        private void OnAnalyzerAdded(object sender, AnalyzerRepositoryEventArgs e)
        {
            int failCount = 0, updateCount = 0;
            bool updateRet = true;
            try
            {
                DisplayConfig counterCfg = (DisplayConfig)(this.DisplayCfgInternal.Clone());
                // The new analyzer is appended only for users whose filter list is non-empty and
                // lacks it. Null or empty lists stay as they are.
                foreach (string userKey in counterCfg.DisplayUsers)
                {
                    UserDisplayConfig userConfig = counterCfg[userKey];
                    List<string> filterAnalyzers = userConfig.FilterAnalyzers;
                    if (filterAnalyzers != null && filterAnalyzers.Count > 0 && !filterAnalyzers.Contains(e.OwnerAnalyzer.Identifier))
                    {
                        filterAnalyzers.Add(e.OwnerAnalyzer.Identifier);
                        // The list is assigned back and passed to UpdateUserDisplayConfig, so the
                        // change reaches the clone through DisplayConfig's own update method.
                        userConfig.FilterAnalyzers = filterAnalyzers;
                        bool res = counterCfg.UpdateUserDisplayConfig(userKey, userConfig);

                        // failCount counts users whose per-user update returned false. It does not
                        // stop the save below, which still runs whenever updateCount is above
                        // zero.
                        failCount += res ? 0 : 1;
                        ++updateCount;
                    }
                }
                // Saved only when at least one user changed; when nothing needed saving, updateRet
                // stays true in the log.
                if (updateCount > 0)
                {
                    updateRet = counterCfg.UpdateConfig(false);
                }
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfig.OnAnalyzerAdded: failCount is {0}, updateCount is {1}, updateRet is {2}", failCount, updateCount, updateRet));
            }
        }

        /// <summary>
        /// Unlike OnAnalyzerAdded, this also changes single-entry filters, so a user filtering only
        /// [Z] is left with an empty list when Z is deleted.
        /// </summary>
        private void OnAnalyzerDeleted(object sender, AnalyzerRepositoryEventArgs e)
        {
            int failCount = 0, updateCount = 0;
            bool updateRet = true;
            bool deleteRet = false;
            bool updateConfigRet = false;
            string identifier = e.OwnerAnalyzer.Identifier;
            bool needDelete = false;
            try
            {
                DisplayConfig counterCfg = (DisplayConfig)(this.DisplayCfgInternal.Clone());
                foreach (string userKey in counterCfg.DisplayUsers)
                {
                    UserDisplayConfig userConfig = counterCfg[userKey];
                    List<string> filterAnalyzers = userConfig.FilterAnalyzers;
                    // Every user filter holding the deleted analyzer loses it; afterwards its
                    // instrument map entry is removed too.
                    if (filterAnalyzers != null && filterAnalyzers.Contains(e.OwnerAnalyzer.Identifier))
                    {
                        filterAnalyzers.Remove(e.OwnerAnalyzer.Identifier);
                        userConfig.FilterAnalyzers = filterAnalyzers;
                        bool res = counterCfg.UpdateUserDisplayConfig(userKey, userConfig);

                        failCount += res ? 0 : 1;
                        ++updateCount;
                    }
                }
                // The save runs only when at least one filter changed. Otherwise updateRet stays
                // true in the log.
                if (updateCount > 0)
                {
                    updateRet = counterCfg.UpdateConfig(false);
                }

                {
                    // Read directly from ConfigProvider, not through the cached holders.
                    InstrumentMapConfig mapCfg = ConfigProvider.ReadConfig<InstrumentMapConfig>();
                    // The map entry is deleted and saved only when the map lists this analyzer, so
                    // deleting an unmapped analyzer leaves the map file untouched.
                    if (mapCfg.AllAnalyzers.Contains(identifier))
                    {
                        needDelete = true;
                        deleteRet = mapCfg.DeleteInstrumentMapConfig(identifier);
                        updateConfigRet = mapCfg.UpdateConfig(false);
                    }
                }
            }
            finally
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo(String.Format("DisplayConfig.OnAnalyzerDeleted: failCount is {0}, updateCount is {1}, updateRet is {2}, deleteRet is {3}, needDelete is {4}, updateConfigRet is {5}, identifier is {6}",
                    failCount, updateCount, updateRet, deleteRet, needDelete, updateConfigRet, identifier));
            }
        }

        /// <summary>
        /// Reacts only to updates of first-generation DMU analyzers. Any other analyzer returns at
        /// once, and the finally still logs with needDelete false.
        /// </summary>
        private void OnAnalyzerUpdated(object sender, AnalyzerRepositoryEventArgs e)
        {
            bool needDelete = false;
            bool deleteRet = false;
            bool isPhaseOneDmu = e.OwnerAnalyzer.IsPhaseOneDmu;
            string identifier = e.OwnerAnalyzer.Identifier;
            string analyzerAlias = e.OwnerAnalyzer.Name;
            bool updateConfigRet = false;
            try
            {
                if (!isPhaseOneDmu)
                {
                    return;  // 仅处理一代DMU信息的修改
                }

                // For example, a map alias of "A1" with the analyzer renamed to "A2" deletes the
                // entry and saves the map. An unchanged name, or an analyzer missing from the map,
                // leaves the map untouched.
                InstrumentMapConfig mapCfg = ConfigProvider.ReadConfig<InstrumentMapConfig>();
                // The map entry is dropped only when the map knows the analyzer and its name no
                // longer matches the stored alias. Entries are never added here.
                if (mapCfg.AllAnalyzers.Contains(identifier) && e.OwnerAnalyzer.Name != mapCfg[identifier].AnalyzerAlias)
                {
                    needDelete = true;
                    deleteRet = mapCfg.DeleteInstrumentMapConfig(identifier);
                    updateConfigRet = mapCfg.UpdateConfig(false);
                }
            }
            finally
            {
                // Logs the DMU flag, the delete decision and the save result, including after the
                // early return for analyzers that are not first-generation DMUs.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("DisplayConfig.OnAnalyzerUpdated, isPhaseOneDmu is {0}, needDelete is {1}, deleteRet is {2}, identifier is {3}, analyzerAlias is {4}, updateRet is {5}",
                   isPhaseOneDmu, needDelete, deleteRet, identifier, analyzerAlias, updateConfigRet);
            }
        }
    }
}
