/*
 * Maps each InstrumentType to a shared configuration singleton through GetConfigTalbe and answers
 * questions about a set of instruments or tests: which alerts, parameter names, reagent types,
 * graph types, QC channels and analyse modes apply. Most queries walk the given types, look each
 * up, skip types with no config, and union arrays from the configs in first-seen order.
 * TrackReagentUsage saves which reagent series an analyzer reports into IVDReagentUsageConfig
 * under a static lock. GetAllSupportReagentTypes reads that config back to choose reagent lists,
 * so the two are linked through the stored file. The class is a singleton built during static
 * initialization, and several methods call each other through Instance, which is this same object.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Diagnostics;
using System.Diagnostics.Contracts;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// The constructor is private, so Instance is the only object. Apart from ivdReagentConfig,
    /// results depend only on the arguments, the static config singletons and the stored reagent
    /// usage config.
    /// </summary>
    public class InstrumentService : IInstrumentService
    {
        #region Delegates

        /// <summary>
        /// Predicate run against each candidate alert in GetAbnormalAlerts. FileterAlerts keeps an
        /// alert only when every filter in the array returns true, so an empty array keeps every
        /// alert not listed in exceptAlerts.
        /// </summary>
        public delegate bool AlertConditionFilter(AbnormalAlert alert);

        #endregion

        #region Variables

        /// <summary>
        /// Declared before instruments, so it is created first during type initialization. Its
        /// constructor creates ivdReagentConfig at that point.
        /// </summary>
        private static IInstrumentService instance = new InstrumentService();
        /// <summary>
        /// Written only inside TrackReagentUsage, under reagentUsageLock, and saved with
        /// UpdateConfig. Readers in this class load a separate copy through
        /// ConfigProvider.ReadConfig, so this object is never the source of values that other
        /// methods read.
        /// </summary>
        private IVDReagentUsageConfig ivdReagentConfig;
        /// <summary>
        /// Static lock around the field update and save of ivdReagentConfig. Since there is one
        /// instance, it serializes every concurrent TrackReagentUsage write. The ConfigProvider
        /// reads are not taken under it.
        /// </summary>
        private static object reagentUsageLock = new Object();

        /// <summary>
        /// Built once from every InstrumentType except None. Types that GetConfigTalbe does not map
        /// are stored with a null value, so readers must null-check. Static initializers run in
        /// textual order, so instance already exists when this runs; the constructor must not read
        /// this field.
        /// </summary>
        private static Dictionary<InstrumentType, IInstrument> instruments = Enum.GetValues(typeof(InstrumentType))
            .Cast<InstrumentType>()
            .Except(new InstrumentType[] { InstrumentType.None })
            .ToDictionary(r => r, r => GetConfigTalbe(r));

        /// <summary>
        /// GetOrderedInstrumentTypesByAlerts flattens these serials in this order and keeps the
        /// first occurrence of each type. An instrument listed in several serials is placed by the
        /// earliest serial that lists it, and that placement decides the order in which instruments
        /// add alerts inside each GetAbnormalAlerts category.
        /// </summary>
        private static InstrumentSerial[] instrumentSerialsOrderByAlerts = new InstrumentSerial[]
        {
            InstrumentSerials.BC60RVetSerial,
            InstrumentSerials.BC68PlusSerial,
            InstrumentSerials.BC68Serial,
            InstrumentSerials.BC60Serial,
            InstrumentSerials.BC75BasicSerial,
            InstrumentSerials.CRPSerial,
            InstrumentSerials.A1cSerial
        };

        /// <summary>
        /// FileterAlerts rejects these before any filter runs, so they never reach a category in
        /// GetAbnormalAlerts. The array is also exposed through ExceptAlerts.
        /// </summary>
        private static AbnormalAlert[] exceptAlerts = new AbnormalAlert[] { AbnormalAlert.WbcScatterAbnormal };

        /// <summary>
        /// Only the RePort key is filled. SetParamUseType marks a parameter named here as RePort
        /// when the name matched neither the report list nor the research list. "DefaultCrp" is
        /// also the name that GetOtherParams returns for a CRP test.
        /// </summary>
        private static Dictionary<ParamUseType, List<string>> specialParams = CollectionAdditory.CreateDictionary<ParamUseType, List<string>>(
            new ParamUseType[] { ParamUseType.RePort },
            new List<string>[] { new List<string>() { "DefaultCrp" } });

        /// <summary>
        /// Fixed parameter list that GetQcParams returns for XB QC on the BloodRoutine channel,
        /// whatever the instrument, as long as a config exists. ToList builds a fresh list on each
        /// call, so callers never hold this array.
        /// </summary>
        private readonly string[] xBQCSequenceParams = new string[] { "Mcv", "Mch", "Mchc" };

        /// <summary>
        /// GetAllSupportReagentTypes walks this array instead of its input, so the order of its
        /// result follows the order here. Union keeps first occurrences. H50 is not listed and
        /// enters only through a separate check. CRP is listed and is also checked separately.
        /// </summary>
        private readonly InstrumentType[] reagentSequenceInstrument = new InstrumentType[]
        {
            InstrumentType.BC60R_VET,
            InstrumentType.BC6800Plus,
            InstrumentType.BC6100Plus,
            InstrumentType.BC6100,
            InstrumentType.BC6000Plus,
            InstrumentType.BC6200,
            InstrumentType.BC6000,
            InstrumentType.InternalBC6800,
            InstrumentType.InternationalBC6800,
            InstrumentType.BC6900,
            InstrumentType.BC7500B,
            InstrumentType.BC7500N,
            InstrumentType.BC7500R,
            InstrumentType.BC7500NR,
            InstrumentType.BC7500NRCRP,
            InstrumentType.BC7500RCRP,
            InstrumentType.BC7500NCRP,
            InstrumentType.BC7500CRP,
            InstrumentType.BC7300BCRP,
            InstrumentType.BC7300NCRP,
            InstrumentType.BC7300RCRP,
            InstrumentType.BC7300NRCRP,
            InstrumentType.BC7500BCS,
            InstrumentType.BC7500NCS,
            InstrumentType.BC7500RCS,
            InstrumentType.BC7500NRCS,
            InstrumentType.BC7300NCS,
            InstrumentType.BC7300NRCS,
            InstrumentType.BC7600NCS,
            InstrumentType.BC7600NRCS,
            InstrumentType.CRP,
            InstrumentType.BC5000_VET,
            InstrumentType.BC75R_VET
        };
        #endregion

        #region Constructors

        /// <summary>
        /// Private, so the only object is the one created for instance.
        /// </summary>
        private InstrumentService()
        {
            this.ivdReagentConfig = new IVDReagentUsageConfig();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the static array itself, not a copy. Replacing an element changes the order that
        /// GetOrderedInstrumentTypesByAlerts uses afterwards.
        /// </summary>
        public static InstrumentSerial[] InstrumentSerialsOrderByAlerts
        {
            get { return InstrumentService.instrumentSerialsOrderByAlerts; }
        }

        /// <summary>
        /// The same array that FileterAlerts checks, so changing an element changes which alerts
        /// are dropped.
        /// </summary>
        public static AbnormalAlert[] ExceptAlerts
        {
            get { return InstrumentService.exceptAlerts; }
        }

        public static IInstrumentService Instance
        {
            get { return InstrumentService.instance; }
        }

        /// <summary>
        /// The dictionary values come from GetConfigTalbe and can be null for unmapped types.
        /// </summary>
        public static Dictionary<InstrumentType, IInstrument> Instruments
        {
            get { return InstrumentService.instruments; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Collects alerts into five categories, in the order Wbc, Rbc, Plt, Crp, A1c, and returns
        /// them flattened. Each alert appears at most once per category. An alert listed under two
        /// categories, such as a blood routine list and a CRP list, appears once in each. It
        /// returns an empty list when reportTypes is null or empty, or when instrumentTypes is
        /// null.
        /// </summary>
        public List<AbnormalAlert> GetAbnormalAlerts(ReportType[] reportTypes, List<InstrumentType> instrumentTypes)
        {
            if (null == reportTypes || 0 == reportTypes.Length || null == instrumentTypes)
            {
                return new List<AbnormalAlert>();
            }
            // Drops types outside the ordered serials, removes duplicates and fixes the order in
            // which instruments contribute alerts.
            List<InstrumentType> checkedTypes = this.GetOrderedInstrumentTypesByAlerts(instrumentTypes);
            // When no given type belongs to an ordered serial, including an empty list, the alerts
            // of BC6800Plus and H50 are used instead.
            checkedTypes = 0 < checkedTypes.Count() ? checkedTypes : new List<InstrumentType>() { InstrumentType.BC6800Plus, InstrumentType.H50 };

            // The only filter keeps an alert when the report types it belongs to overlap the
            // requested reportTypes. The lambda captures reportTypes.
            AlertConditionFilter[] preconditionFilters = {
                (alert) => { return this.FileterAlertByReportCondition(reportTypes, alert); }
            };
            // The order of this list is the order of the returned alerts. AlertsAdder finds a
            // category by its type and drops an alert whose category is missing.
            List<AlertsInCategory> categories = new List<AlertsInCategory>()
            {
                new AlertsInCategory(AlertCategoryType.Wbc, new List<AbnormalAlert>()),
                new AlertsInCategory(AlertCategoryType.Rbc, new List<AbnormalAlert>()),
                new AlertsInCategory(AlertCategoryType.Plt, new List<AbnormalAlert>()),
                new AlertsInCategory(AlertCategoryType.Crp, new List<AbnormalAlert>()),
                new AlertsInCategory(AlertCategoryType.A1c, new List<AbnormalAlert>())
            };
            foreach (InstrumentType insType in checkedTypes)
            {
                // A type with no config returns null here and adds nothing. The static instruments
                // dictionary is not consulted.
                IInstrument entry = GetConfigTalbe(insType);
                if (null != entry)
                {
                    // Blood routine members add their WBC, RBC and PLT lists to the matching
                    // categories. The explicit cast relies on every blood routine serial config
                    // implementing IBloodRoutineInstrument. One type can also belong to the CRP or
                    // A1c serial below and then feed more than one category.
                    if (InstrumentSerials.BloodRoutineSerial.HasInstrument(insType))
                    {
                        IBloodRoutineInstrument bloodRoutineEntry = (IBloodRoutineInstrument)entry;
                        if (null != bloodRoutineEntry)
                        {
                            FilterAndAddAlerts(preconditionFilters, bloodRoutineEntry.WBCAlert, categories, AlertCategoryType.Wbc);
                            FilterAndAddAlerts(preconditionFilters, bloodRoutineEntry.RBCAlert, categories, AlertCategoryType.Rbc);
                            FilterAndAddAlerts(preconditionFilters, bloodRoutineEntry.PLTAlert, categories, AlertCategoryType.Plt);
                        }
                    }
                    if (InstrumentSerials.CRPSerial.HasInstrument(insType))
                    {
                        // For BC7500-based configs, CRP alerts are the full Alert array minus the
                        // WBC, RBC and PLT lists, so blood routine alerts are not copied into Crp.
                        // Example: Alert {A,B,C,D}, WBC {A}, RBC {B} and PLT {} give {C,D}.
                        if (entry is BC7500SeriesBase)
                        {
                            IBloodRoutineInstrument bloodRoutineEntry = entry as IBloodRoutineInstrument;
                            AbnormalAlert[] crpAlert = null == bloodRoutineEntry 
                                ? new AbnormalAlert[0]
                                : entry.Alert.Except(bloodRoutineEntry.WBCAlert).Except(bloodRoutineEntry.RBCAlert).Except(bloodRoutineEntry.PLTAlert).ToArray();
                            FilterAndAddAlerts(preconditionFilters, crpAlert, categories, AlertCategoryType.Crp);
                        }
                        else
                        {
                            // Other CRP configs put their whole Alert array into the Crp category.
                            FilterAndAddAlerts(preconditionFilters, entry.Alert, categories, AlertCategoryType.Crp);
                        }
                    }
                    if(InstrumentSerials.A1cSerial.HasInstrument(insType))
                    {
                        // A1c members put their whole Alert array into the A1c category.
                        FilterAndAddAlerts(preconditionFilters, entry.Alert, categories, AlertCategoryType.A1c);
                    }
                }
            }

            // Concatenates categories in list order, and each category keeps its insertion order.
            return categories.SelectMany(t => t.Alerts).ToList();
        }

        #endregion

        #region Private Methods

        // groups instrument serial alerts to categorized alerts
        private void FilterAndAddAlerts(InstrumentService.AlertConditionFilter[] filters, AbnormalAlert[] srcAlerts, List<AlertsInCategory> categories, AlertCategoryType categoryType)
        {
            // A null argument is logged and adds nothing, so the category keeps what it had.
            if (null == filters || null == srcAlerts || null == categories)
            {
                GenericLogger<TraceLogger>.RecordInfo("InstrumentService.FilterAndAddAlerts:null == filters || null == srcAlerts || null == categories");
                return;
            }
            // Alerts are tested in source order, so each category keeps the order of the first
            // instrument that supplied each alert.
            foreach (AbnormalAlert alert in srcAlerts)
            {
                if(this.FileterAlerts(filters, alert))
                {
                    this.AlertsAdder(alert, categories, categoryType);
                }
            }
        }

        // add abnormal Alert in corresponding AlertsInCategory
        private void AlertsAdder(AbnormalAlert alert, List<AlertsInCategory> categories, AlertCategoryType categoryType)
        {
            if (null == categories)
            {
                GenericLogger<TraceLogger>.RecordInfo("InstrumentService.AlertsAdder:null == categories");
                return;
            }

            // Matches the first category with this type. The list built in GetAbnormalAlerts holds
            // one category per type.
            AlertsInCategory category = categories.FirstOrDefault(n => n.CategoryType == categoryType);
            if (null == category || null == category.Alerts)
            {
                GenericLogger<TraceLogger>.RecordInfo("InstrumentService.AlertsAdder:null == categories|| null == category.Alerts");
                return;
            }
            // Linear duplicate check, so each category holds an alert once however many
            // instruments list it.
            if (!category.Alerts.Contains(alert))
            {
                category.Alerts.Add(alert);
            }
        }
      
        private bool FileterAlertByReportCondition(ReportType[] reportTypes, AbnormalAlert alert)
        {
            if (null == reportTypes)
            {
                GenericLogger<TraceLogger>.RecordInfo("InstrumentService.FileterAlertByReportCondition:null == reportTypes");
                return false;
            }
            // The report types this alert belongs to, as given by AbnormalAlertHelper. The alert
            // passes when at least one of them was requested. Example: requested {X}, alert types
            // {X,Y} gives true; alert types {Y} gives false.
            List<ReportType> currentAlerReportType = AbnormalAlertHelper.GetAlertReportType(alert);
            return reportTypes.Intersect(currentAlerReportType).ToList().Count > 0; 
        }

        // use all filters to filter alert
        private bool FileterAlerts(InstrumentService.AlertConditionFilter[] fileters, AbnormalAlert alert)
        {
            // A null filter array rejects every alert. An empty array accepts every alert that is
            // not excepted.
            if (null == fileters)
            {
                return false;
            }
            // Checked before the filters, so excepted alerts never reach the report-type lookup.
            if (InstrumentService.exceptAlerts.Contains(alert))
            {
                return false;
            }
            // Stops at the first filter that returns false.
            return fileters.All((func) => func.Invoke(alert));
        }

        /// <summary>
        /// Returns the input types that belong to an ordered serial, in serial order, each once.
        /// Input order and duplicates are ignored, and types outside every listed serial are
        /// dropped. Example: an input of [an A1c member, a BC68 member] comes back with the BC68
        /// member first. A null input returns null.
        /// </summary>
        public List<InstrumentType> GetOrderedInstrumentTypesByAlerts(List<InstrumentType> srcInstrumentTypes)
        {
            if (null == srcInstrumentTypes)
            {
                return null;
            }
            return InstrumentSerialsOrderByAlerts
                .SelectMany(s => s.Instruments)
                .Distinct()
                .Where(t => srcInstrumentTypes.Contains(t))
                .ToList();
        }
        
        /// <summary>
        /// Returns each IVD on a comm-port channel whose instrument type InstrumentTypeHelper
        /// reports as QC-capable, in analyzer order and then IVD order. A null list throws
        /// ArgumentNullException.
        /// </summary>
        public List<IIVD> GetQCSupportIvds(IList<IAnalyzer> analyzers)
        {
            if (analyzers == null)
            {
                throw new ArgumentNullException("analyzers");
            }

            List<IIVD> ret = new List<IIVD>();

            foreach (IAnalyzer analyzer in analyzers)
            {
                var ivds = analyzer.IVDs;
                foreach (IIVD ivd in ivds)
                {
                    AnalyzerChannelType channel = ivd.Channel;
                    if (SupportQC(channel))
                    {
                        InstrumentType type = ivd.InstrumentType;
                        if (InstrumentTypeHelper.IsSupportQC(type))
                        {
                            ret.Add(ivd);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Records which reagent series an analyzer is using. Only BC6000, the BC75
        /// serial and BC6800Plus are tracked; every other type returns at once. A null
        /// reagent list is a no-op. It does not even read the config.
        /// </summary>
        public void TrackReagentUsage(InstrumentType insType, List<ReagentType> reagents)
        {
            // Types other than BC6000, BC6800Plus and BC75 serial members return before the config
            // is read.
            if (InstrumentType.BC6000 != insType &&
                !InstrumentSerials.BC75Serial.HasInstrument(insType) &&
                InstrumentType.BC6800Plus != insType)
            {
                return;
            }

            // Stored values used for comparison. They stay at these defaults when the read below
            // fails.
            bool is6200UsingM6Reagent = false;
            ReagentSeriesType bC7500UsingReagentSeries = ReagentSeriesType.None;
            bool is6800PlusUsingM6Reagent = false;
            bool needUpdateFile = false;

            // A null reagent list skips both the read and the write.
            if (null != reagents)
            {
                try
                {
                    // The stored values are read only to decide whether anything changed. If the
                    // read fails with a non-critical exception, the defaults above stay (false,
                    // false, None), so any detected M6 or SFA usage counts as a change and is
                    // written.
                    IVDReagentUsageConfig tempConfig = ConfigProvider.ReadConfig<IVDReagentUsageConfig>();
                    is6200UsingM6Reagent = tempConfig.Is6200UsingM6Reagent;
                    bC7500UsingReagentSeries = tempConfig.BC7500UsingReagentSeries;
                    is6800PlusUsingM6Reagent = tempConfig.Is6800PlusUsingM6Reagent;
                }
                catch(Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        // Critical exceptions are logged and rethrown. Any other exception is
                        // logged and the defaults are kept.
                        throw;
                    }

                }

                // This one flag serves both the BC6000 and the BC6800Plus
                // branches. Only one of them can run for a given insType, so the lock block below
                // always writes the flag to the field that matches insType.
                bool bc60ret6Using = false;
                if (InstrumentType.BC6000 == insType)
                {
                    // BC6000 counts as using M6 when any reported reagent is in
                    // BC60RetInstrument's M6 list other than REAGENTTYPE_6000_LB. Example:
                    // reporting only that one reagent gives false even if it is in the M6 list.
                    List<ReagentType> bc60ret6Reagents = reagents
                        .Intersect(BC60RetInstrument.Instance.M6ReagentTypes)
                        .Where((p) => p != ReagentType.REAGENTTYPE_6000_LB)
                        .ToList();
                    bc60ret6Using = bc60ret6Reagents.Count > 0 ? true : false;
                    // A file update is marked only when the derived flag differs from the stored
                    // flag.
                    if (bc60ret6Using != is6200UsingM6Reagent)
                    {
                        needUpdateFile = true; 
                    }
                }
                if (InstrumentType.BC6800Plus == insType)
                {
                    // Same test for BC6800Plus, using BC68PlusInstrument's M6 list and excluding
                    // REAGENTTYPE_6800PLUS_LN.
                    List<ReagentType> bc60ret6Reagents = reagents
                        .Intersect(BC68PlusInstrument.Instance.M6ReagentTypes)
                        .Where((p) => p != ReagentType.REAGENTTYPE_6800PLUS_LN)
                        .ToList();
                    bc60ret6Using = bc60ret6Reagents.Count > 0 ? true : false;
                    if (bc60ret6Using != is6800PlusUsingM6Reagent)
                    {
                        needUpdateFile = true;
                    }
                }

                // Stays None unless insType is a BC75 member. The lock block writes it only for
                // such types.
                ReagentSeriesType tempBC7500UsingReagentSeries = ReagentSeriesType.None;
                if (InstrumentSerials.BC75Serial.HasInstrument(insType))
                {
                    // The cast relies on each BC75 serial member mapping to a BC7500SeriesBase
                    // config.
                    BC7500SeriesBase bc70Config = (BC7500SeriesBase)GetConfigTalbe(insType);
                    List<ReagentType> bc7500m6Reagents = reagents
                        .Intersect(bc70Config.M6ReagentTypes)
                        .Where((p) => p != ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_DIFF)
                        .ToList();
                    List<ReagentType> bc7500sfaReagents = reagents
                        .Intersect(bc70Config.SFAReagentTypes)
                        .Where((p) => p != ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_DIFF)
                        .ToList();
                    // M6 wins over SFA, and when neither list matches the series is M60, never
                    // None. Example: reagents that match both lists give M6. Since the stored
                    // value starts as None, the first BC75 report always counts as a change.
                    if (bc7500m6Reagents.Count > 0)
                    {
                        tempBC7500UsingReagentSeries = ReagentSeriesType.M6ReagentTypes;
                    }
                    else if (bc7500sfaReagents.Count > 0)
                    {
                        tempBC7500UsingReagentSeries = ReagentSeriesType.SFAReagentTypes;
                    }
                    else
                    {
                        tempBC7500UsingReagentSeries = ReagentSeriesType.M60ReagentTypes;
                    }
                    if (tempBC7500UsingReagentSeries != bC7500UsingReagentSeries)
                    {
                        needUpdateFile = true;
                    }
                }

                // When nothing changed, nothing is written and nothing is timed.
                if (needUpdateFile)
                {
                    Stopwatch sw = new Stopwatch();
                    try
                    {
                        sw.Start();
                        lock (reagentUsageLock)
                        {
                            // Only the field for insType is set. The other fields keep whatever
                            // this in-memory object already holds, not the values just read into
                            // tempConfig.
                            if (InstrumentType.BC6000 == insType)
                            {
                                this.ivdReagentConfig.Is6200UsingM6Reagent = bc60ret6Using;
                            }
                            else if (InstrumentType.BC6800Plus == insType)
                            {
                                this.ivdReagentConfig.Is6800PlusUsingM6Reagent = bc60ret6Using;
                            }
                            else
                            {
                                this.ivdReagentConfig.BC7500UsingReagentSeries = tempBC7500UsingReagentSeries;
                            }

                            this.ivdReagentConfig.UpdateConfig(false);
                        }
                    }
                    catch(Exception ex)
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(ex);
                        if (ExceptionHelper.IsCritialException(ex))
                        {
                            // A failed non-critical save is logged and not retried. The next call
                            // compares against the stored values again.
                            throw;
                        }                        
                    }
                    finally
                    {
                        sw.Stop();
                        // Runs whether or not the save succeeded, and logs the elapsed
                        // milliseconds under the name UpdateReagentTypes.
                        GenericLogger<TraceLogger>.RecordInfo("InstrumentService.UpdateReagentTypes:sw is {0}", sw.ElapsedMilliseconds);
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds one entry for each non-None QC channel of each comm-port IVD, so a combined channel
        /// type yields several entries for one IVD. Unlike GetQCSupportIvds, it makes no
        /// InstrumentTypeHelper.IsSupportQC check.
        /// </summary>
        public List<QCDetailInstrumentInfo> GetQCSupportInstrumentInfo(List<IAnalyzer> analyzers)
        {
            if (analyzers == null)
            {
                throw new ArgumentNullException("analyzers");
            }

            List<QCDetailInstrumentInfo> ret = new List<QCDetailInstrumentInfo>();

            foreach (IAnalyzer analyzer in analyzers)
            {
                var ivds = analyzer.IVDs;
                foreach (IIVD ivd in ivds)
                {
                    AnalyzerChannelType channel = ivd.Channel;
                    if (SupportQC(channel))
                    {
                        InstrumentQCChannelType[] insQCChannel = InstrumentTypeHelper.GetInstrumentCombineQCChannel(ivd.InstrumentType);
                        foreach (InstrumentQCChannelType item in insQCChannel)
                        {
                            if (InstrumentQCChannelType.None != item)
                            {
                                ret.Add(new QCDetailInstrumentInfo(ivd.SerialNo, ivd.Name, item, ivd.InstrumentType, ivd.Channel));
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns groups of names in this order: WBC, RBC, PLT, RET and NRBC report names, each
        /// minus blood-routine research names, then optional CRP, A1c report, SAA, body fluid
        /// report, body fluid research and A1c research groups, then a final research group.
        /// Optional groups are left out when they do not apply, so only the first five positions
        /// are fixed.
        /// </summary>
        public List<List<string>> GetSupportParameters(List<InstrumentType> instruments)
        {
            if (instruments == null)
            {
                throw new ArgumentNullException("instruments");
            }

            List<List<string>> retParams = new List<List<string>>();

            bool isSuccess = false;
            try
            {
                List<ParamUseType> rep = new List<ParamUseType>() { ParamUseType.RePort };
                List<ParamUseType> res = new List<ParamUseType>() { ParamUseType.Research };
                // Research names of blood routine instruments only. Each series group removes
                // these, so a name that is both report and research appears only in the final
                // group.
                string[] bbparams = GetParameters(res, instruments.Where(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i)).ToList());
				// Set right after the first query, so the failure trace in finally is written only
				// when that query throws. Later exceptions propagate without it.
				isSuccess = true;

                // WBC
                retParams.Add(GetParameters(rep, instruments, CellSeriesType.WBC).Except(bbparams).ToList());
                // RBC
                retParams.Add(GetParameters(rep, instruments, CellSeriesType.RBC).Except(bbparams).ToList());
                // PLT
                retParams.Add(GetParameters(rep, instruments, CellSeriesType.PLT).Except(bbparams).ToList());
                // RET
                retParams.Add(GetParameters(rep, instruments, CellSeriesType.RET).Except(bbparams).ToList());
                // NRBC
                retParams.Add(GetParameters(rep, instruments, CellSeriesType.NRBC).Except(bbparams).ToList());

                // CRP
                List<string> crpParams = CrpParamCollection.Instance.CrpParams;
                // Added whenever any CRP serial type is present. The CrpParamCollection list
                // itself goes into the result.
                if (instruments.Any(i => InstrumentSerials.CRPSerial.HasInstrument(i)))
                {
                    retParams.Add(crpParams);
                }

                if (instruments.Any(i => InstrumentSerials.A1cSerial.HasInstrument(i)))
                {
                    // Report-use A1c names. GetA1cParams ignores any input type outside the A1c
                    // serial.
                    var research = InstrumentService.Instance.GetA1cParams(new List<ParamUseType>() { ParamUseType.RePort }, instruments);
                    retParams.Add(research);
                }

                if (instruments.Any(p => InstrumentSerials.BC75CSSerial.HasInstrument(p)))
                {
                    List<string> saaParams = SaaParamCollection.Instance.SaaParams;
                    retParams.Add(saaParams);
                }

                // default
                List<string> defaultParams = this.GetParams(rep, instruments, new List<CellSeriesType>() { CellSeriesType.None }, ItemType.BodyFluid);
                if (null != defaultParams && 0 < defaultParams.Count)
                {
                    retParams.Add(defaultParams);
                }

                List<string> reportDefaultParams = this.GetParams(res, instruments, new List<CellSeriesType>() { CellSeriesType.None }, ItemType.BodyFluid);
                if (null != reportDefaultParams && 0 < reportDefaultParams.Count)
                {
                    retParams.Add(reportDefaultParams);
                }

                if (instruments.Any(i => InstrumentSerials.A1cSerial.HasInstrument(i)))
                {
                    var researchBody = InstrumentService.Instance.GetA1cParams(new List<ParamUseType>() { ParamUseType.Research }, instruments);
                    retParams.Add(researchBody);
                }

                // Copies the blood routine research names, then removes CRP and SAA names, which
                // have groups of their own.
                List<string> exceptSp = new List<string>(bbparams);
                exceptSp.RemoveAll(p => crpParams.Contains(p));
                List<string> saaParameters = new List<string>(ParaNameWords.SaaParameters);
                exceptSp.RemoveAll(p => saaParameters.Contains(p));
                retParams.Add(exceptSp);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "InstrumentService.GetSupportParameters:fail.");
            }

            return retParams;
        }

        /// <summary>
        /// Unions names across instruments in input order, keeping the first occurrence and no
        /// duplicates. Null arguments throw. Unmapped types are skipped, and the result is never
        /// null.
        /// </summary>
        public List<string> GetParams(List<ParamUseType> useTypes, List<InstrumentType> instrumentTypes, List<CellSeriesType> seriesTypes, ItemType itemType)
        {
            if (null == useTypes)
            {
                throw new ArgumentNullException("useTypes");
            }
            if (null == seriesTypes)
            {
                throw new ArgumentNullException("seriesTypes");
            }
            if (null == instrumentTypes)
            {
                throw new ArgumentNullException("instrumentTypes");
            }

            IEnumerable<string> ret = new List<string>();
            foreach (InstrumentType item in instrumentTypes)
            {
                IInstrument instrumentConfig = GetConfigTalbe(item);
                if (null == instrumentConfig)
                {
                    continue;
                }
                // For report use, BodyFluid takes precedence over series, and a None series takes
                // the whole ReportParam. Only otherwise are per-series lists read, and only from
                // blood routine configs. Example: series {WBC, None} with Blood gives ReportParam,
                // and the WBC entry has no effect.
                if (useTypes.Contains(ParamUseType.RePort))
                {
                    if (itemType == ItemType.BodyFluid)
                    {
                        ret = ret.Union(instrumentConfig.ReportBodyParam);
                    }
                    else if (seriesTypes.Contains(CellSeriesType.None))
                    {
                        ret = ret.Union(instrumentConfig.ReportParam);
                    }
                    else if (instrumentConfig is IBloodRoutineInstrument)
                    {
                        IBloodRoutineInstrument routineIns = (IBloodRoutineInstrument)instrumentConfig;
                        if (seriesTypes.Contains(CellSeriesType.WBC))
                        {
                            ret = ret.Union(routineIns.ReportWBC);
                        }
                        if (seriesTypes.Contains(CellSeriesType.RBC))
                        {
                            ret = ret.Union(routineIns.ReportRBC);
                        }
                        if (seriesTypes.Contains(CellSeriesType.PLT))
                        {
                            ret = ret.Union(routineIns.ReportPLT);
                        }
                        if (seriesTypes.Contains(CellSeriesType.RET))
                        {
                            ret = ret.Union(routineIns.ReportRET);
                        }
                        if (seriesTypes.Contains(CellSeriesType.NRBC))
                        {
                            ret = ret.Union(routineIns.ReportNRBC);
                        }
                    }
                }
                // Research use ignores seriesTypes. It takes ResearchBodyParam for body fluid and
                // ResearchParam for anything else.
                if (useTypes.Contains(ParamUseType.Research))
                {
                    if (itemType == ItemType.BodyFluid)
                    {
                        ret = ret.Union(instrumentConfig.ResearchBodyParam);
                    }
                    else
                    {
                        ret = ret.Union(instrumentConfig.ResearchParam);
                    }
                }
            }

            // The deferred Union chain is evaluated only here.
            return ret.ToList();
        }

        /// <summary>
        /// Report use takes each config's CRPReportParam. Research use keeps only research names
        /// that are known CRP parameter names. Null arguments throw, and unmapped types are
        /// skipped.
        /// </summary>
        public List<string> GetCrpParams(List<ParamUseType> useTypes, List<InstrumentType> instrumentTypes)
        {
            if (null == useTypes)
            {
                throw new ArgumentNullException("useTypes");
            }
            if (null == instrumentTypes)
            {
                throw new ArgumentNullException("instrumentTypes");
            }

            IEnumerable<string> ret = new List<string>();
            foreach (InstrumentType item in instrumentTypes)
            {
                IInstrument instrumentConfig = InstrumentService.GetConfigTalbe(item);
                if (null == instrumentConfig)
                {
                    continue;
                }
                if (useTypes.Contains(ParamUseType.RePort))
                {
                    ret = ret.Union(instrumentConfig.CRPReportParam);
                }
                if (useTypes.Contains(ParamUseType.Research))
                {
                    ret = ret.Union(instrumentConfig.ResearchParam.Intersect(ParaNameWords.CrpParameters));
                }
            }
            return ret.ToList();
        }

        /// <summary>
        /// Same pattern as GetCrpParams, using SAAReportParam and the known SAA parameter names.
        /// </summary>
        public List<string> GetSaaParams(List<ParamUseType> useTypes, List<InstrumentType> instrumentTypes)
        {
            if (null == useTypes)
            {
                throw new ArgumentNullException("useTypes");
            }
            if (null == instrumentTypes)
            {
                throw new ArgumentNullException("instrumentTypes");
            }

            IEnumerable<string> ret = new List<string>();
            foreach (InstrumentType item in instrumentTypes)
            {
                IInstrument instrumentConfig = InstrumentService.GetConfigTalbe(item);
                if (null == instrumentConfig)
                {
                    continue;
                }
                if (useTypes.Contains(ParamUseType.RePort))
                {
                    ret = ret.Union(instrumentConfig.SAAReportParam);
                }
                if (useTypes.Contains(ParamUseType.Research))
                {
                    ret = ret.Union(instrumentConfig.ResearchParam.Intersect(ParaNameWords.SaaParameters));
                }
            }
            return ret.Distinct().ToList();
        }

        /// <summary>
        /// Reads only A1c serial members that have a config, and takes their whole ReportParam or
        /// ResearchParam lists.
        /// </summary>
        public List<string> GetA1cParams(List<ParamUseType> useTypes, List<InstrumentType> instrumentTypes)
        {
            if (null == useTypes)
            {
                throw new ArgumentNullException("useTypes");
            }
            if (null == instrumentTypes)
            {
                throw new ArgumentNullException("instrumentTypes");
            }

            IEnumerable<string> ret = new List<string>();
            foreach (InstrumentType item in instrumentTypes)
            {
                IInstrument instrumentConfig = InstrumentService.GetConfigTalbe(item);
                if (null == instrumentConfig || !InstrumentSerials.A1cSerial.HasInstrument(item))
                {
                    continue;
                }
                if (useTypes.Contains(ParamUseType.RePort))
                {
                    ret = ret.Union(instrumentConfig.ReportParam);
                }
                if (useTypes.Contains(ParamUseType.Research))
                {
                    ret = ret.Union(instrumentConfig.ResearchParam);
                }
            }
            return ret.ToList();
        }

        /// <summary>
        /// When isAllSupportReagents is true, every reagent series is added whatever is recorded.
        /// When it is false, the recorded usage decides. An empty input returns at once without
        /// reading the config, and a null input throws.
        /// </summary>
        public ReagentType[] GetAllSupportReagentTypes(List<InstrumentType> srcInstrumentTypes, bool isAllSupportReagents)
        {
            if (null == srcInstrumentTypes)
            {
                throw new ArgumentNullException("instrumentTypes");
            }
            if (0 == srcInstrumentTypes.Count)
            {
                return new ReagentType[0];
            }
            List<ReagentType> hostAll = new List<ReagentType>();
            List<ReagentType> hostCbc = new List<ReagentType>();
            List<ReagentType> allDiff = new List<ReagentType>();
            List<ReagentType> allNrbc = new List<ReagentType>();
            List<ReagentType> allRet = new List<ReagentType>();
            List<ReagentType> crpList = new List<ReagentType>();
            List<ReagentType> a1cList = new List<ReagentType>();

            // Exceptions from this read propagate, unlike the read in TrackReagentUsage.
            IVDReagentUsageConfig ivdReagentConfig = ConfigProvider.ReadConfig<IVDReagentUsageConfig>();
            bool is6200 = ivdReagentConfig.Is6200UsingM6Reagent;
            ReagentSeriesType bC7500Series = ivdReagentConfig.BC7500UsingReagentSeries;
            bool is6800Plus = ivdReagentConfig.Is6800PlusUsingM6Reagent;

            // The loop walks reagentSequenceInstrument rather than the input, so output order
            // follows that array. An input type absent from the array contributes only through the
            // CRP and H50 checks below.
            foreach (var arrayItem in this.reagentSequenceInstrument)
            {
                if (srcInstrumentTypes.Contains(arrayItem))
                {
                    IInstrument item = GetConfigTalbe(arrayItem);
                    if (null == item)
                    {
                        continue;
                    }
                    // Because && binds before ||, base lists are added when all are requested,
                    // when the type is none of BC6000, BC6800Plus or a BC75 member, or when BC6000
                    // or BC6800Plus is not on M6. BC75 members never match here without
                    // isAllSupportReagents. Example: BC6000 on M6 with isAllSupportReagents false
                    // gets only the M6 lists below.
                    if (isAllSupportReagents 
                        || (arrayItem != InstrumentType.BC6000 
                        && !InstrumentSerials.BC75Serial.HasInstrument(arrayItem)
                        && arrayItem != InstrumentType.BC6800Plus 
                        || (arrayItem == InstrumentType.BC6000 && !is6200)
                        || (InstrumentType.BC6800Plus == arrayItem && !is6800Plus)
                        ))
                    {
                        hostCbc.AddRange(item.CbcReagentTypes);
                        allDiff.AddRange(item.DiffReagentTypes);
                        allNrbc.AddRange(item.NrbcReagentTypes);
                        allRet.AddRange(item.RetReagentTypes);
                    }
                    if (arrayItem == InstrumentType.BC6000)
                    {
                        if(isAllSupportReagents || is6200)
                        {
                            // BC6000 M6 lists always come from BC60RetInstrument. NRBC uses its
                            // plain NrbcReagentTypes, since no M6 NRBC list is read for it.
                            hostCbc.AddRange(BC60RetInstrument.Instance.M6CbcReagentTypes);
                            allDiff.AddRange(BC60RetInstrument.Instance.M6DiffReagentTypes);
                            allNrbc.AddRange(BC60RetInstrument.Instance.NrbcReagentTypes);
                            allRet.AddRange(BC60RetInstrument.Instance.M6RetReagentTypes);
                        }
                    }
                    if (arrayItem == InstrumentType.BC6800Plus)
                    {
                        if (isAllSupportReagents || is6800Plus)
                        {
                            // BC6800Plus M6 lists, including an M6 NRBC list, added when on M6 or
                            // when all are requested.
                            hostCbc.AddRange(BC68PlusInstrument.Instance.M6CbcReagentTypes);
                            allDiff.AddRange(BC68PlusInstrument.Instance.M6DiffReagentTypes);
                            allNrbc.AddRange(BC68PlusInstrument.Instance.M6NrbcReagentTypes);
                            allRet.AddRange(BC68PlusInstrument.Instance.M6RetReagentTypes);
                        }
                    }
                    if (InstrumentSerials.BC75Serial.HasInstrument(arrayItem))
                    {
                        // The cast relies on BC75 members mapping to BC7500SeriesBase configs.
                        BC7500SeriesBase bC70Ins = (BC7500SeriesBase)item;
                        // None means no series has been recorded yet, and it is handled like plain
                        // BC7500. The three checks are independent, so isAllSupportReagents adds
                        // all three series. This block adds no NRBC reagents.
                        if(bC7500Series == ReagentSeriesType.None || ReagentSeriesType.M60ReagentTypes == bC7500Series || isAllSupportReagents)
                        {
                            hostCbc.AddRange(bC70Ins.CbcReagentTypes);
                            allDiff.AddRange(bC70Ins.DiffReagentTypes);
                            allRet.AddRange(bC70Ins.RetReagentTypes);
                        }
                        if (ReagentSeriesType.M6ReagentTypes == bC7500Series || isAllSupportReagents)
                        {
                            hostCbc.AddRange(bC70Ins.M6CbcReagentTypes);
                            allDiff.AddRange(bC70Ins.M6DiffReagentTypes);
                            allRet.AddRange(bC70Ins.M6RetReagentTypes);
                        }
                        if (ReagentSeriesType.SFAReagentTypes == bC7500Series || isAllSupportReagents)
                        {
                            hostCbc.AddRange(bC70Ins.SFACbcReagentTypes);
                            allDiff.AddRange(bC70Ins.SFADiffReagentTypes);
                            allRet.AddRange(bC70Ins.SFARetReagentTypes);
                        }

                        if (InstrumentSerials.BC75CrpSerial.HasInstrument(arrayItem))
                        {
                            // Only BC75 CRP members add CRP reagents.
                            crpList.AddRange(bC70Ins.CRPReagentTypes);
                        }
                        if (InstrumentSerials.BC75CSSerial.HasInstrument(arrayItem))
                        {
                            // BC75 CS members add their SAA reagents to a1cList, which joins the
                            // union after the CRP reagents.
                            a1cList.AddRange(bC70Ins.SAAReagentTypes);
                        }
                    }
                }
            }

            // The union order is CBC, diff, NRBC, RET, CRP and then a1cList, with duplicates
            // removed and first occurrences kept.
            hostAll = hostAll
                .Union(hostCbc)
                .Union(allDiff)
                .Union(allNrbc)
                .Union(allRet)
                .Union(crpList)
                .Union(a1cList)
                .ToList();
            if (srcInstrumentTypes.Contains(InstrumentType.CRP))
            {
                // Standalone CRP reagents are appended after everything from the sequence loop.
                hostAll = hostAll.Union(CRPInstrument.Instance.ReagentTypes).ToList();
            }
            if (srcInstrumentTypes.Contains(InstrumentType.H50))
            {
                // H50 is absent from reagentSequenceInstrument, so this is its only contribution.
                hostAll = hostAll.Union(A1cInstrument.Instance.ReagentTypes).ToList();
            }

            return hostAll.Distinct().ToArray();
        }

        /// <summary>
        /// Builds the parameter names used by the instruments behind the given tests. A CRP test
        /// with no instrument recorded is attributed to CRP. Every test's AnalyseInfo
        /// must be non-null.
        /// </summary>
        public List<string> GetParams(List<ITest> tests, ParamUseType paramUseType)
        {
            if (null == tests)
            {
                throw new ArgumentNullException("tests");
            }

            List<InstrumentType> useInsTypes = new List<InstrumentType>();
            // Only tests whose type carries parameters add an instrument type. Duplicates are kept
            // here and removed by the union inside GetParams. AnalyseInfo is read without a null
            // check.
            foreach(var test in tests)
            {
                if(TestTypeHelper.HasParam(test.Type))
                {
                    if(TestType.Crp == test.Type)
                    {
                        useInsTypes.Add(InstrumentType.None == test.AnalyseInfo.InstrumentType ? InstrumentType.CRP : test.AnalyseInfo.InstrumentType);
                    }
                    else
                    {
                        useInsTypes.Add(test.AnalyseInfo.InstrumentType);
                    }
                }
            }

            // The blood and body fluid lists are joined with AddRange, so a name in both appears
            // twice. For report use with a blood routine test, the Union below removes that
            // duplicate, but for research use it stays.
            List<ParamUseType> ret = new List<ParamUseType>() { paramUseType };
            List<string> ret0 = this.GetParams(ret, useInsTypes, new List<CellSeriesType>() { CellSeriesType.None }, ItemType.Blood);
            ret0.AddRange(this.GetParams(ret, useInsTypes, new List<CellSeriesType>() { CellSeriesType.None }, ItemType.BodyFluid));
            ITest bloodRoutineTest = tests.FirstOrDefault(t => t.Type == TestType.BloodRoutine);
            if (paramUseType == ParamUseType.RePort && null != bloodRoutineTest)
            {
                // Adds names of the first blood routine test's parameters whose flags include
                // MergeAdd or MicroCheckCorrectAdd, tested bitwise, unless the name is in
                // AbnormalParams. Union keeps existing order and appends only new names.
                ret0 = ret0.Union(bloodRoutineTest.Parameters.Where(p => (ParamFlag.MergeAdd == (p.Flag & ParamFlag.MergeAdd)
                    || ParamFlag.MicroCheckCorrectAdd == (p.Flag & ParamFlag.MicroCheckCorrectAdd)) && !ParaNameWordsProvider.Instance.AbnormalParams.Contains(p.Name)).Select(p => p.Name)).ToList();
            }
            return ret0;
        }

        /// <summary>
        /// Returns "DefaultCrp" once if any test is a CRP test, whatever the number of CRP tests,
        /// and an empty list otherwise.
        /// </summary>
        public List<string> GetOtherParams(List<ITest> tests)
        {
            if (null == tests)
            {
                throw new ArgumentNullException("tests");
            }
            ITest crpItem = tests.FirstOrDefault(t => t.Type == TestType.Crp);
            List<string> ret = new List<string>();
            if (null != crpItem)
            {                
                ret.Add("DefaultCrp");
            }
            return ret;
        }

        /// <summary>
        /// Gathers report names (blood and body fluid), research names (blood and body fluid) and
        /// "RbcbfR" for BC6800Plus. If any BC68 member is present, it adds research names for the
        /// whole BC68 serial, not only the given types. It then adjusts CRP and SAA names and
        /// removes duplicates.
        /// </summary>
        public List<string> GetUnitSetDisplayParams(List<InstrumentType> instruments)
        {
            if (instruments == null)
            {
                throw new ArgumentNullException("instruments");
            }

            List<string> ret = new List<string>();
            List<CellSeriesType> cellSeriesTypes = new List<CellSeriesType>()
            { CellSeriesType.None };

            var reportParams = GetReportParams(instruments);
            ret.AddRange(reportParams);

            List<string> researchParams = this.GetParams(new List<ParamUseType>() { ParamUseType.Research }, instruments, cellSeriesTypes, ItemType.Blood);
            ret.AddRange(researchParams);

            List<string> researchBFParams = this.GetParams(new List<ParamUseType>() { ParamUseType.Research }, instruments, cellSeriesTypes, ItemType.BodyFluid);
            ret.AddRange(researchBFParams);

            if (instruments.Contains(InstrumentType.BC6800Plus))
            {
                ret.Add("RbcbfR");
            }

            List<string> bcreportParams;
            List<string> bcresearchParams;
            if(instruments.Any(i => InstrumentSerials.BC68Serial.HasInstrument(i)))
            {
                // Both BC68 queries use Research, and they cover every type in the serial.
                bcreportParams = this.GetParams(new List<ParamUseType>() { ParamUseType.Research }, InstrumentSerials.BC68Serial.Instruments, cellSeriesTypes, ItemType.Blood);
                ret.AddRange(bcreportParams);

                bcresearchParams = this.GetParams(new List<ParamUseType>() { ParamUseType.Research }, InstrumentSerials.BC68Serial.Instruments, cellSeriesTypes, ItemType.BodyFluid);
                ret.AddRange(bcresearchParams);
            }
            AppendCrpAndSaaReportParams(ret, instruments);

            return ret.Distinct().ToList();
        }

        public List<string> GetRefRangeDisplayParams(List<InstrumentType> instruments)
        {
            if (instruments == null)
            {
                throw new ArgumentNullException("instruments");
            }

            // Report names with duplicates removed. CRP and SAA names are then replaced according
            // to the instruments, and no second Distinct is applied.
            List<string> ret = GetReportParams(instruments);
            AppendCrpAndSaaReportParams(ret, instruments);

            return ret;
        }

        public List<string> GetCustomParamDisplayParams(List<InstrumentType> instruments)
        {
            if (instruments == null)
            {
                throw new ArgumentNullException("instruments");
            }

            List<CellSeriesType> cellseries = new List<CellSeriesType>()
            {CellSeriesType.None };

            // Blood only, with report and research combined in one pass. Body fluid names and the
            // CRP and SAA adjustments are not applied.
            var supportParams = this.GetParams(new List<ParamUseType>() { ParamUseType.RePort, ParamUseType.Research }, instruments, cellseries, ItemType.Blood);
            return supportParams;
        }

        public UserGraphType[] GetUserGraphs(ItemType itemType, InstrumentType instrumentType, string mode)
        {
            // Returns the graphs of the first entry that matches both the item type and the mode.
            // An unmapped type, a null list or no match gives an empty array.
            IInstrument instrument = GetConfigTalbe(instrumentType);
            if (null == instrument)
            {
                return new UserGraphType[0];
            }
            var userGraphs = instrument.UserGraphs;
            if (null == userGraphs)
            {
                return new UserGraphType[0];
            }
            else
            {
                var matchedGraph = userGraphs.FirstOrDefault(e => e.IsMatch(itemType, mode));
                return null != matchedGraph ? matchedGraph.Graphs : new UserGraphType[0];
            }
        }
        
        public List<GraphDataType> GetGraphDataTypes(List<InstrumentType> instrumentTypes, List<ReportType> reportTypes)
        {
            if (instrumentTypes == null)
            {
                throw new ArgumentNullException("instrumentTypes");
            }
            if (reportTypes == null)
            {
                throw new ArgumentNullException("reportTypes");
            }

            // Keeps only instruments that InstrumentTypeHelper matches against the report types,
            // then unions their graph data types in instrument order.
            IEnumerable<InstrumentType> ints = instrumentTypes.Where(i => InstrumentTypeHelper.IsInstrumentMatchReportType(i, reportTypes));
            IEnumerable<GraphDataType> ret = new List<GraphDataType>();
            foreach (InstrumentType item in ints)
            {
                IInstrument instrumentConfig = GetConfigTalbe(item);
                if (null != instrumentConfig)
                {
                    ret = ret.Union(instrumentConfig.GraphDataTypes);
                }
            }
            return ret.ToList();
        }

        public GraphDataType[] GetGraphDataTypes(List<InstrumentType> instrumentTypes, List<ReportType> reportTypes, List<UserGraphClass> graphClass)
        {
            List<GraphDataType> insGraphTypes = this.GetGraphDataTypes(instrumentTypes, reportTypes);
            GraphDataType[] classGraphTypes = GraphDataTypeHelper.GetSpecificClassGraphTypes(graphClass);
            // Intersect keeps the instrument-derived order and removes duplicates.
            return insGraphTypes.Intersect(classGraphTypes).ToArray();
        }

        /// <summary>
        /// A null series list, or one containing None, takes each config's whole Alert array.
        /// Otherwise only blood routine configs contribute, and only WBC, RBC and PLT are read.
        /// Types are unioned in input order.
        /// </summary>
        public List<AbnormalAlert> GetAlarms(List<InstrumentType> instrumentTypes, List<CellSeriesType> seriesTypes)
        {
            if (instrumentTypes == null)
            {
                throw new ArgumentNullException("instrumentTypes");
            }

            IEnumerable<AbnormalAlert> ret = new List<AbnormalAlert>();
            foreach (InstrumentType item in instrumentTypes)
            {
                IInstrument instrumentConfig = GetConfigTalbe(item);
                if (null == instrumentConfig)
                {
                    continue;
                }
                if (null == seriesTypes || seriesTypes.Contains(CellSeriesType.None))
                {
                    ret = ret.Union(instrumentConfig.Alert);
                }
                else if (instrumentConfig is IBloodRoutineInstrument)
                {
                    if (seriesTypes.Contains(CellSeriesType.WBC))
                    {
                        ret = ret.Union(((IBloodRoutineInstrument)instrumentConfig).WBCAlert);
                    }
                    if (seriesTypes.Contains(CellSeriesType.RBC))
                    {
                        ret = ret.Union(((IBloodRoutineInstrument)instrumentConfig).RBCAlert);
                    }
                    if (seriesTypes.Contains(CellSeriesType.PLT))
                    {
                        ret = ret.Union(((IBloodRoutineInstrument)instrumentConfig).PLTAlert);
                    }
                }
            }

            return ret.ToList();
        }
        
        /// <summary>
        /// One entry per test type, built from the first test of that type that supports alarms.
        /// Later tests of the same type are ignored.
        /// </summary>
        public Dictionary<TestType, List<AbnormalAlert>> GetAlarms(List<ITest> tests)
        {
            if (tests == null)
            {
                throw new ArgumentNullException("tests");
            }

            Dictionary<TestType, List<AbnormalAlert>> ret = new Dictionary<TestType, List<AbnormalAlert>>();
            foreach (ITest item in tests)
            {
                if (!ret.ContainsKey(item.Type) && TestTypeHelper.IsSupportAlarm(item.Type))
                {
                    List<AbnormalAlert> alerts = new List<AbnormalAlert>();
                    if (item.Type == TestType.Crp)
                    {
                        // A CRP test with no recorded instrument is resolved as the standalone CRP
                        // type.
                        InstrumentType insType = InstrumentType.None == item.AnalyseInfo.InstrumentType ? InstrumentType.CRP : item.AnalyseInfo.InstrumentType;
                        alerts.AddRange(this.GetAlarms(item.FlagAlarms, insType));
                    }
                    else
                    {
                        alerts.AddRange(this.GetAlarms(item.FlagAlarms, item.AnalyseInfo.InstrumentType));
                    }
                    ret.Add(item.Type, alerts);
                }
            }

            return ret;
        }

        /// <summary>
        /// A null test or a type without alarm support gives an empty list.
        /// </summary>
        public List<AbnormalAlert> GetAlarms(ITest test, CellSeriesType series)
        {
            List<AbnormalAlert> ret = new List<AbnormalAlert>();
            if (null != test && TestTypeHelper.IsSupportAlarm(test.Type))
            {
                InstrumentType insType = InstrumentType.None;
                if (TestType.Crp == test.Type)
                {
                    insType = InstrumentType.None == test.AnalyseInfo.InstrumentType ? InstrumentType.CRP : test.AnalyseInfo.InstrumentType;
                }
                else
                {
                    insType = test.AnalyseInfo.InstrumentType;
                }
                ret.AddRange(this.GetAlarms(test.FlagAlarms, insType, series));
            }
            return ret;
        }

        /// <summary>
        /// Returns the config's alerts for the series that are also present in the test's alarm, in
        /// config order. A series other than None on a non-blood-routine config, or a series
        /// outside the four cases, gives an empty list.
        /// </summary>
        public List<AbnormalAlert> GetAlarms(AbnormalAlarm alarm, InstrumentType instrumentType, CellSeriesType cellSeriesType = CellSeriesType.None)
        {
            bool isSuccess = false;
            List<AbnormalAlert> ret;
            try
            {
                ret = new List<AbnormalAlert>();

                IInstrument entry = GetConfigTalbe(instrumentType);
                // isSuccess becomes true only inside this branch, so a null alarm or an unmapped
                // type writes the failure trace and still returns an empty list.
                if (null != entry && null != alarm)
                {
                    List<AbnormalAlert> refAlers = alarm.GetAbnormalAlerts();
                    AbnormalAlert[] orgAlerts = null;
                    switch (cellSeriesType)
                    {
                        case CellSeriesType.None:
                            orgAlerts = entry.Alert;
                            break;
                        case CellSeriesType.WBC:
                            if (entry is IBloodRoutineInstrument)
                            {
                                orgAlerts = ((IBloodRoutineInstrument)entry).WBCAlert;
                            }
                            break;
                        case CellSeriesType.RBC:
                            if (entry is IBloodRoutineInstrument)
                            {
                                orgAlerts = ((IBloodRoutineInstrument)entry).RBCAlert;
                            }
                            break;
                        case CellSeriesType.PLT:
                            if (entry is IBloodRoutineInstrument)
                            {
                                orgAlerts = ((IBloodRoutineInstrument)entry).PLTAlert;
                            }
                            break;
                        default:
                            break;
                    }

                    if (null != refAlers && null != orgAlerts)
                    {
                        foreach (AbnormalAlert item in orgAlerts)
                        {
                            if (refAlers.Contains(item))
                            {
                                ret.Add(item);
                            }
                        }
                    }
                    isSuccess = true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "InstrumentService.GetAlarms:fail, alarm is {0}, instrumentType is {1}, cellSeriesType is.", alarm, instrumentType, cellSeriesType);
            }

            return ret;            
        }

        /// <summary>
        /// Uses the first blood routine test and casts its AnalyseInfo to the concrete AnalyseInfo
        /// type. It returns one q-flag value per config alert that has one, in config alert order,
        /// taking the first match. The tests list must be non-null.
        /// </summary>
        public List<QFlagValue> GetQFlags(List<ITest> tests)
        {
            var ret = new List<QFlagValue>();

            ITest test = tests.FirstOrDefault(t => t.Type == TestType.BloodRoutine);
            if (null != test)
            {
                AnalyseInfo testAnalyseInfo = (AnalyseInfo)test.AnalyseInfo;
                IInstrument ins = GetConfigTalbe(testAnalyseInfo.InstrumentType);
                if (null != ins)
                {
                    List<QFlagValue> qFlags = test.FlagAlarms.GetQflagsAlarms();
                    AbnormalAlert[] alert = ins.Alert;
                    if (null != qFlags && null != alert)
                    {
                        foreach (AbnormalAlert item in alert)
                        {
                            QFlagValue temp = qFlags.FirstOrDefault(q => q.Alert == item);
                            if (null != temp)
                            {
                                ret.Add(temp);
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns empty for any type outside the blood routine serial. flagAlarms must be
        /// non-null. The matching is the same as in the list-based overload.
        /// </summary>
        public List<QFlagValue> GetQFlags(AbnormalAlarm flagAlarms, InstrumentType instrument)
        {
            var ret = new List<QFlagValue>();
            if (!InstrumentSerials.BloodRoutineSerial.HasInstrument(instrument))
            {
                return ret;
            }
            IInstrument ins = GetConfigTalbe(instrument);
            if (null == ins)
            {
                return ret;
            }

            List<QFlagValue> qFlags = flagAlarms.GetQflagsAlarms();
            AbnormalAlert[] alert = ins.Alert;
            if (null == qFlags || null == alert)
            {
                return ret;
            }
            foreach (AbnormalAlert item in alert)
            {
                QFlagValue temp = qFlags.FirstOrDefault(q => q.Alert == item);
                if (null != temp)
                {
                    ret.Add(temp);
                }
            }
            return ret;
        }

        public List<string> GetAnalyseModes(InstrumentType instrumentType)
        {
            IInstrument instrument = GetConfigTalbe(instrumentType);
            if (null != instrument)
            {
                // ToList returns a copy, so callers cannot change the config's modes.
                return instrument.AnalyseModes.ToList();
            }
            return new List<string>();
        }

        /// <summary>
        /// Needs a single QC channel, otherwise it returns empty. XB on BloodRoutine gives the
        /// fixed MCV, MCH and MCHC list. LJ on CRP maps each analyse mode to its count channels.
        /// Other LJ channels intersect the display settings with the config's names under Default.
        /// Any other combination returns an empty dictionary.
        /// </summary>
        public Dictionary<CountChannelType, List<string>> GetQcParams(InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType, string[] analyseModes, QCType type, QCDisplayParamsInfo dispalysParams)
        {
            if (!QCChannelTypeConvertor.CheckIsInstrumentQCChannelTypeSingle(instrumentQCChannelType))
            {
                GenericLogger<TraceLogger>.RecordInfo("InstrumentService.GetQcParams:fail, singleInstrumentQCChannelType is {0}.", instrumentQCChannelType);
                return new Dictionary<CountChannelType, List<string>>();
            }

            var qcParams = new Dictionary<CountChannelType, List<string>>();

            IInstrument instrument = GetConfigTalbe(instrumentType);
            if (null != instrument)
            {
                if (QCType.XB == type && InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
                {
                    qcParams[CountChannelType.Default] = xBQCSequenceParams.ToList();
                }
                else if (QCType.LJ == type)
                {
                    if (InstrumentQCChannelType.CRP == instrumentQCChannelType)
                    {
                        // BC75 CRP members get two CRP channels and every other type gets four.
                        // SAA channels are empty outside the BC75 CS serial.
                        List<CountChannelType> crpChannels = this.GetCRPSerialSupportQCCountChannel(instrumentType);
                        List<CountChannelType> csChannels = this.GetCSSerialSupportSAAQCCountChannel(instrumentType);

                        if (null != analyseModes)
                        {
                            foreach (string analysemode in analyseModes)
                            {
                                switch (analysemode)
                                {
                                    case "CRP":
                                        var crpParams = instrument.CRPReportParam.ToList();
                                        // Every CRP channel points to the same list instance, and
                                        // the same applies to the SAA channels below.
                                        crpChannels.ForEach(p => qcParams[p] = crpParams);
                                        break;
                                    case "SAA":
                                        var saaParams = instrument.SAAReportParam.ToList();
                                        csChannels.ForEach(p => qcParams[p] = saaParams);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        // Returns even when no mode matched. Analyse modes other than "CRP" and
                        // "SAA" add nothing.
                        return qcParams;
                    }

                    QCDisplayParamType sequenceDisplaySetType = QCParamDisplaySetTypeHelper.GetChannelSupportSetType(instrumentQCChannelType);
                    IEnumerable<string> supportQCParams = dispalysParams.GetQcDisplayParams(sequenceDisplaySetType);
                    // An empty display set gives an empty result for every non-CRP LJ channel.
                    if (supportQCParams.Count() <= 0)
                    {
                        return new Dictionary<CountChannelType, List<string>>();
                    }

                    if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
                    {
                        IEnumerable<string> bloodRoutineQCParams = instrument.ReportParam.Union(instrument.ResearchParam);
                        // Intersect keeps the display-settings order and drops names that the
                        // instrument reports in neither list.
                        bloodRoutineQCParams = supportQCParams.Intersect(bloodRoutineQCParams);
                        if (instrumentType == InstrumentType.InternalBC6800 && !dispalysParams.Modify)
                        {
                            //If the parameters are not allowed to customize, we need to correct the search order of IMG and NRBC.
                            bloodRoutineQCParams = this.CorrectInternalBC68QcParams(bloodRoutineQCParams);
                        }
                        qcParams[CountChannelType.Default] = bloodRoutineQCParams.ToList();
                        return qcParams;
                    }

                    if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
                    {
                        // Body fluid keeps display names that are among the config's body fluid
                        // report or research names.
                        IEnumerable<string> body = supportQCParams.Intersect(instrument.ReportBodyParam.Union(instrument.ResearchBodyParam));
                        qcParams[CountChannelType.Default] = body.ToList();
                        return qcParams;
                    }

                    // Reached only for channels other than BloodRoutine and BodyFluid whose
                    // display type is Body. It matches against ReportParam only.
                    if (QCDisplayParamType.Body == sequenceDisplaySetType)
                    {
                        IEnumerable<string> bodyParams = supportQCParams.Intersect(instrument.ReportParam);
                        qcParams[CountChannelType.Default] = bodyParams.ToList();
                        return qcParams;
                    }
                }
            }

            return qcParams;
        }

        /// <summary>
        /// Any type outside the BC75 CRP serial gets all four channels, including types with no CRP
        /// capability.
        /// </summary>
        public List<CountChannelType> GetCRPSerialSupportQCCountChannel(InstrumentType instrumentType)
        {
            if (InstrumentSerials.BC75CrpSerial.HasInstrument(instrumentType))
            {
                return new List<CountChannelType>() { CountChannelType.Crp1, CountChannelType.Crp2 };
            }
            return new List<CountChannelType>() { CountChannelType.Crp1, CountChannelType.Crp2, CountChannelType.Crp3, CountChannelType.Crp4 };
        }

        public List<CountChannelType> GetCSSerialSupportSAAQCCountChannel(InstrumentType instrumentType)
        {
            if (!InstrumentSerials.BC75CSSerial.HasInstrument(instrumentType))
            {
                return new List<CountChannelType>();
            }
            return new List<CountChannelType> { CountChannelType.Saa1, CountChannelType.Saa2 };
        }

        /// <summary>
        /// Every type gets at least Crp1 and Crp2. BC75 CS members also get the two SAA channels.
        /// </summary>
        public List<CountChannelType> GetInstrumentsChannelTypes(InstrumentType instrumentType)
        {
            List<CountChannelType> crpChannels = GetCRPSerialSupportQCCountChannel(instrumentType);
            List<CountChannelType> saaChannels = GetCSSerialSupportSAAQCCountChannel(instrumentType);

            return crpChannels.Union(saaChannels).Distinct().ToList();
        }

        public string[] GetCRPSerialSupportCRPReportParams(InstrumentType instrumentType)
        {
            // Expects a type that GetConfigTalbe maps. The config's array is returned directly.
            IInstrument instrument = GetConfigTalbe(instrumentType);
            return instrument.CRPReportParam;
        }

        public List<string> GetLJQcAnalyseModes(InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType)
        {
            if (!QCChannelTypeConvertor.CheckIsInstrumentQCChannelTypeSingle(instrumentQCChannelType))
            {
                GenericLogger<TraceLogger>.RecordInfo("InstrumentService.GetQcParams:fail, singleInstrumentQCChannelType is {0}.", instrumentQCChannelType);
                return new List<string>();
            }
            // An unmapped type or a channel with no entry in LJQcAnalyseModes gives an empty list,
            // and a found entry is copied.
            IInstrument instrument = GetConfigTalbe(instrumentType);
            if (null == instrument)
            {
                return new List<string>();
            }
            var modes = instrument.LJQcAnalyseModes;
            if (modes.ContainsKey(instrumentQCChannelType))
            {
                return modes[instrumentQCChannelType].ToList();
            }
            return new List<string>();
        }

        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType)
        {
            IInstrument instrument = GetConfigTalbe(instrumentType);
            if (null == instrument)
            {
                return new Dictionary<SampleMode, List<BloodMode>>();
            }
            var ret = new Dictionary<SampleMode, List<BloodMode>>();
            // Splits a combined channel into single channels and merges their count modes per
            // sample mode.
            List<InstrumentQCChannelType> channelTypeList = QCChannelTypeConvertor.ToSeparateQCChannelType(instrumentQCChannelType);
            foreach (var item in channelTypeList)
            {
                var countmodes = instrument.GetLJQcCountModes(item);

                foreach (var countItem in countmodes)
                {
                    // The first channel's list is stored as returned. Later merges build a new
                    // list, so the instrument's list is never changed. Duplicated blood modes are
                    // not removed.
                    if (!ret.Keys.Contains(countItem.Key))
                    {
                        ret.Add(countItem.Key, countItem.Value);
                    }
                    else
                    {
                        var tempList = new List<BloodMode>();
                        tempList.AddRange(ret[countItem.Key]);
                        tempList.AddRange(countItem.Value);
                        ret[countItem.Key] = tempList;
                    }
                }
            }
            return ret;
        }

        public List<QCDetailInstrumentInfo> GetLJQcCompatibleIVDs(QCDetailInstrumentInfo ivd, InstrumentQCChannelType currentCopyIVDQCChannelType, string currentAnalyseMode, List<IAnalyzer> analyzers)
        {
            if (ivd == null)
            {
                throw new ArgumentNullException("ivd");
            }
            if (analyzers == null)
            {
                throw new ArgumentNullException("analyzers");
            }
            if (!QCChannelTypeConvertor.CheckIsInstrumentQCChannelTypeSingle(currentCopyIVDQCChannelType))
            {
                GenericLogger<TraceLogger>.RecordInfo("InstrumentService.GetLJQcCompatibleIVDs failed, ivd is {0}", currentCopyIVDQCChannelType);
                return new List<QCDetailInstrumentInfo>();
            }

            // Candidates are the QC entries of every analyzer's comm-port IVDs, including the
            // source IVD, which IsIVDCompatible rejects by serial number.
            List<QCDetailInstrumentInfo> ivds = InstrumentService.Instance.GetQCSupportInstrumentInfo(analyzers);

            List<QCDetailInstrumentInfo> ret = new List<QCDetailInstrumentInfo>();
            foreach (QCDetailInstrumentInfo temp in ivds)
            {
                if(IsIVDCompatible(ivd, currentCopyIVDQCChannelType, temp, currentAnalyseMode))
                {
                    ret.Add(temp);
                }
            }

            return ret;
        }

        public List<string> GetSupportModes(List<IAnalyzer> analyzers, List<AnalyzeModeGroup> analyzeModeGroups)
        {
            List<string> ret = new List<string>();
            if (null != analyzers && null != analyzeModeGroups)
            {
                foreach (IAnalyzer analyzer in analyzers)
                {
                    // Null analyzers and empty IVD lists are skipped. Modes are filtered to the
                    // requested groups and kept once, in first-seen order.
                    List<IIVD> ivds = null == analyzer ? null : analyzer.IVDs;
                    if (null != ivds && ivds.Count > 0)
                    {
                        foreach (IIVD ivd in ivds)
                        {
                            List<string> modes = InstrumentService.Instance.GetAnalyseModes(ivd.InstrumentType);
                            List<string> supportModes = modes.
                                Where((m) =>
                                    {
                                        return analyzeModeGroups.Contains(AnalyzeModeWords.GetGroup(m));
                                    }
                                ).ToList();

                            if (null != supportModes && supportModes.Count > 0)
                            {
                                foreach (string mode in supportModes)
                                {
                                    if (!ret.Contains(mode))
                                    {
                                        ret.Add(mode);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        public List<string> GetSupportModes(InstrumentType instrumentType, List<AnalyzeModeGroup> analyzeModeGroups)
        {
            List<string> ret = new List<string>();

            // A null group list returns every analyse mode of the type, unfiltered.
            if (null == analyzeModeGroups)
            {
                ret = InstrumentService.Instance.GetAnalyseModes(instrumentType);
            }
            else
            {
                List<string> modes = InstrumentService.Instance.GetAnalyseModes(instrumentType);
                ret = modes.
                        Where((m) =>
                            {
                                return analyzeModeGroups.Contains(AnalyzeModeWords.GetGroup(m));
                            }
                        ).ToList();
            }

            return ret;            
        }
        
        /// <summary>
        /// Get custom AnalyzeModes for SampleTab
        /// Custom AnalyzeModes means the distinct modes will display in title or on top of content
        /// </summary>
        /// <param name="analyzer">the analyzer</param>
        /// <returns></returns>
        public List<string> GetCustomSampleTabAnalyzeModes(IAnalyzer analyzer)
        {
            if (analyzer == null)
            {
                return new List<string>();
            }
            List<string> ret = new List<string>();
            // Groups come from blood routine IVDs only. Their modes include system inner modes,
            // and the modes of non-blood-routine IVDs are added below before duplicates are
            // removed.
            List<InstrumentType> instruments 
                = analyzer.IVDs.Where(ivd=> {return InstrumentSerials.BloodRoutineSerial.HasInstrument(ivd.InstrumentType);})
                               .Select(ivd=>{return ivd.InstrumentType;}).ToList();
            List<AnalyzeModeGroup> instrumentGroups 
                = GetAnalyzeModeGroup(instruments).ToList();
            ret.AddRange(this.GetAllSystemAnalyseModesInGroups(analyzer, instrumentGroups));
            ret.AddRange(this.GetCustomSampleTabModesExcludeRB(analyzer));
            return ret.Distinct().ToList();            
        }

        /// <summary>
        /// Get custom AnalyzeModes besides R/B for SampleTab
        /// Custom AnalyzeModes means the distinct modes will display in title or on top of content
        /// Used to display the AnalyzeModes on BaseTopPanel,BaseTitle... 
        /// </summary>
        /// <param name="analyzer">the analyzer</param>
        /// <returns></returns>
        internal List<string> GetCustomSampleTabModesExcludeRB(IAnalyzer analyzer)
        {
            if (analyzer == null)
            {
                return new List<string>();
            }
            List<string> matchedModes = new List<string>();
            List<IIVD> ivds = analyzer == null? new List<IIVD>() : analyzer.IVDs;
            // Groups from non-blood-routine IVDs whose type supports the custom tab display.
            AnalyzeModeGroup[] groups = InstrumentService.Instance.GetAnalyzeModeGroup(
                ivds.Where( ivd => { return !InstrumentSerials.BloodRoutineSerial.HasInstrument(ivd.InstrumentType) 
                                            && InstrumentTypeHelper.SupportCustomTabAnalyeModeDisplay(ivd.InstrumentType);})
                    .Select(p=>{return p.InstrumentType;})
                    .ToList());
           

            foreach (AnalyzeModeGroup group in groups)
            {
                // Looks up every mode that AnalyzeModeWords maps to the group, not only the modes
                // the instrument declares, and keeps those flagged for the custom sample tab.
                var subModes
                    = AnalyzeModeWords.AnalyzeModeToGroupDict.Where(g => { return g.Value == group; })
                                                             .Select(g => { return g.Key; })
                                                             .ToList();
                subModes.ForEach( m=> {bool isMatched = AnalyzeModeWords.IsConcernCustomSampleTab(m);
                                       if (isMatched){ matchedModes.Add(m); } } );
            }

            return matchedModes.Distinct().ToList();
        }

        /// <summary>
        /// Get all system AnalyzeModes on Analyzer, exclude the R/B,CR,CDR... hardware configed mode
        /// Used in Auto judge, review prompt...
        /// </summary>
        /// <param name="analyzer"></param>
        /// <param name="analyzeModeGroups"></param>
        /// <returns></returns>
        private List<string> GetAllSystemAnalyseModesInGroups(IAnalyzer analyzer, List<AnalyzeModeGroup> analyzeModeGroups)
        {
            List<string> analyseModes = new List<string>();
            if (analyzer != null && null != analyzeModeGroups)
            {
                List<IIVD> listIVD = analyzer.IVDs;
                if(null != listIVD) 
                {
                    foreach (var ivd in listIVD)
                    {
                        // Includes system inner modes, unlike GetAnalyseModes. Modes are kept
                        // once, in first-seen order.
                        List<string> modes = this.GetAllSystemAnalyseModes(ivd.InstrumentType);                        
                        List<string> supportModes = modes.Where(m =>
                            {
                                return analyzeModeGroups.Contains(AnalyzeModeWords.GetGroup(m));
                            }
                        ).ToList();
                        supportModes.ForEach(p => { if (!analyseModes.Contains(p)) { analyseModes.Add(p); } });                        
                    }
                }
            }
            return analyseModes;
        }
        
        public bool IsSupportDiluteRetest(List<IAnalyzer> analyzers)
        {
            if (null == analyzers)
            {
                return false;
            }

            bool isSupported = false;   
            foreach (IAnalyzer analyzer in analyzers)
            {
                if (null != analyzer && null != analyzer.IVDs)
                {
                    List<IIVD> ivds = analyzer.IVDs;
                    // True as soon as any analyzer has a BC68 or BC68Plus serial IVD. Null
                    // analyzers and null IVD lists are skipped.
                    isSupported = ivds.Exists((i) => InstrumentSerials.BC68Serial.HasInstrument(i.InstrumentType)
                        || InstrumentSerials.BC68PlusSerial.HasInstrument(i.InstrumentType));

                    if (isSupported)
                    {
                        break;
                    }                  
                }
            }
            
            return isSupported;
        }


        public AnalyzeModeGroup[] GetAnalyzeModeGroup(List<InstrumentType> instruments)
        {
            if(null == instruments)
            {
                throw new ArgumentNullException("instruments");
            }
            return InstrumentTypeHelper.GetAnalyeModeGroup(instruments);
        }

        public List<InstrumentClassInfo> GetInstrumentGroup()
        {
            return InstrumentTypeHelper.GetInstrumentGroup();
        }

        public ConsistencyIVDType GetConsistencyIVDsCommonType(ConsistencyGroupIVDInfoDto[] ivdSet)
        {
            ConsistencyIVDType ret = ConsistencyIVDType.None;
            if(null != ivdSet)
            {
                for (int i = 0; i < ivdSet.Length; i++)
                {
                    ConsistencyIVDType[] insType = InstrumentTypeHelper.GetConsistencyIVDType(ivdSet[i].InstrumentType);
                    // ORs the IVD type's flags into one mask. The first IVD seeds the result and
                    // each later one is ANDed in, leaving only the flags common to all. Example:
                    // {A|B} then {B|C} gives B. A null or empty array gives None.
                    ConsistencyIVDType temp = insType.Aggregate(ConsistencyIVDType.None, (current, n) => current | n);
                    
                    if (0 == i)
                    {
                        ret |= temp;
                    }
                    else
                    {
                        ret &= temp;
                    }
                }
            }

            return ret;
        }

        public List<string> GetAllAnalyseModes(InstrumentType[] instrumentTypes)
        {
            if(null == instrumentTypes)
            {
                return new List<string>();
            }
            List<string> analyseModes = new List<string>();
            foreach (InstrumentType i in instrumentTypes)
            {
                // Unmapped types give an empty list. Modes are kept once, in first-seen order.
                var modes = this.GetAnalyseModes(i);
                if(modes.Any())
                {
                    foreach(var m in modes.Where(n => !analyseModes.Contains(n)))
                    {
                        analyseModes.Add(m);
                    }
                }
            }
            return analyseModes;
        }

        // set the use type of each parameter
        public void SetParamUseType<TParam>(List<ITest> tests, List<TParam> parameters, Action<TParam, ParamUseType> setter) where TParam : ParamObject
        {
            if (null == tests)
            {
                GenericLogger<TraceLogger>.RecordInfo("InstrumentService.SetParamUseType failed, tests is null.");
                return;
            }
            if (null == parameters)
            {
                GenericLogger<TraceLogger>.RecordInfo("InstrumentService.SetParamUseType failed, parameters is null.");
                return;
            }
            if (null == setter)
            {
                GenericLogger<TraceLogger>.RecordInfo("InstrumentService.SetParamUseType failed, setter is null.");
                return;
            }

            // Both lists are built once from all tests. Every parameter is then checked against
            // the same lists.
            List<string> repParams = this.GetParams(tests, ParamUseType.RePort);
            List<string> resParams = this.GetParams(tests, ParamUseType.Research);

            // Precedence is report, then research, then the special reporter names. Unmatched
            // names get None, and setter is still called for every parameter.
            foreach (TParam param in parameters)
            {
                ParamUseType useType = ParamUseType.None;
                if (repParams.Contains(param.Name))
                {
                    useType = ParamUseType.RePort;
                }
                else if (resParams.Contains(param.Name))
                {
                    useType = ParamUseType.Research;
                }
                else if (specialParams.ContainsKey(ParamUseType.RePort) && specialParams[ParamUseType.RePort].Contains(param.Name))
                {
                    useType = ParamUseType.RePort;
                }
                
                setter.Invoke(param, useType);
            }
        }

        public List<KeyValuePair<BloodMode, List<string>>> GetBloodModeAnalyseModeCombine(InstrumentType[] instrumentTypes)
        {
            if (null == instrumentTypes)
            {
                return new List<KeyValuePair<BloodMode, List<string>>>();
            }
            Dictionary<BloodMode, List<string>> bbReportModes = new Dictionary<BloodMode, List<string>>();
            foreach (InstrumentType type in instrumentTypes)
            {
                IInstrument entry = GetConfigTalbe(type);
                if (null != entry)
                {
                    // Merges the analyse modes of each blood mode across instruments, without
                    // duplicates, and then applies the fixed sort order.
                    InstrumentModeCombine[] modeEntries = entry.BloodModeAnalyseModeEntries;
                    if (null != modeEntries)
                    {
                        foreach (InstrumentModeCombine item in modeEntries)
                        {

                            if (!bbReportModes.ContainsKey(item.SupportBloodMode))
                            {
                                // Copies the config array, so later merges add to this list and
                                // not to the config's own array.
                                bbReportModes[item.SupportBloodMode] 
                                    = new List<string>(item.SupportAnalyseMode);
                            }
                            else
                            {
                                foreach (string asMode in item.SupportAnalyseMode)
                                {
                                    if (!bbReportModes[item.SupportBloodMode].Contains(asMode))
                                    {
                                        bbReportModes[item.SupportBloodMode].Add(asMode);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return this.SortModeCombineOrder(bbReportModes);
        }

        /// <summary>
        /// False for None, the BC68 serial and CRP; true for every other type, including
        /// types with no config.
        /// </summary>
        public bool IsSupportBackGroundStatisticInstrumentType(InstrumentType type)
        {
            if (InstrumentType.None == type)
            {
                return false;
            }
            else if (InstrumentSerials.BC68Serial.HasInstrument(type) || type == InstrumentType.CRP)
            {
                return false;
            }else
            {
                return true;
            }
        }

        /// <summary>
        /// Get all system AnalyzeModes on Analyzer, exclude the R/B,CR,CDR... hardware configed mode
        /// </summary>
        /// <param name="instrumentType"></param>
        /// <returns></returns>
        public List<string> GetAllSystemAnalyseModes(InstrumentType instrumentType)
        {
            // Concatenated without a duplicate check, so a mode in both lists appears twice.
            var ret = new List<string>();
            IInstrument instrument = GetConfigTalbe(instrumentType);
            if (null != instrument)
            {
                ret.AddRange(instrument.AnalyseModes);
                ret.AddRange(instrument.SystemInnerAnalyseModes);
            }
            return ret;
        }
        #endregion

        #region Private Methods

        private List<KeyValuePair<BloodMode, List<string>>> SortModeCombineOrder(Dictionary<BloodMode, List<string>> dict)
        {
            if (null == dict)
            {
                return new List<KeyValuePair<BloodMode, List<string>>>();
            }

            var sortedRet = new List<KeyValuePair<BloodMode, List<string>>>();
            // Blood modes are ordered by this array, and modes outside it follow in dictionary
            // order.
            BloodMode[] bbModeSequence = new BloodMode[]
            {
                BloodMode.WholeBlood,
                BloodMode.Prediluent,
                BloodMode.BodyFluid,
                BloodMode.TinyWholeBlood
            };
            // Analyse modes within each blood mode are ordered by this array, and unlisted modes
            // come after.
            string[] bbAnalyseModeSequence = new string[]
            {
                "CD",
                "CDNR",
                "CDR",
                "CDN",
                "CRP",
                "SAA",
                "SAAD",
                "CR",
                "CDR8X",
                "C",
                "CR8X",
                "R",
                "CN"
            };

            var resultList = SortByRefTarget(dict.Keys.ToList(), bbModeSequence);
            foreach (BloodMode item in resultList)
            {

                List<string> modeParams = dict.ContainsKey(item) ? dict[item] : new List<string>();
                List<string> sortedParams = SortByRefTarget(modeParams, bbAnalyseModeSequence);
                sortedRet.Add(new KeyValuePair<BloodMode, List<string>>(item, sortedParams));
            }

            return sortedRet;
        }

        /// <summary>
        /// Items found in refTarget come first in refTarget order, followed by the rest in their
        /// original order. Example: target [C, CD, X] and ref [CD, CDNR, C] give [CD, C, X]. A null
        /// argument returns sortTarget unchanged.
        /// </summary>
        private List<T> SortByRefTarget<T>(List<T> sortTarget, T[] refTarget)
        {
            if (sortTarget == null || refTarget == null)
            {
                return sortTarget;
            }

            List<T> sortedRet = refTarget.Where(item => sortTarget.Contains(item)).ToList();
            sortedRet.AddRange(sortTarget.Where(item => !sortedRet.Contains(item)));

            return sortedRet;
        }

        /// <summary>
        /// Only alerts with a non-empty id string are kept. Group.None gives an empty list.
        /// </summary>
        private List<AbnormalAlert> GetValidAbnormalAlertsByGroup(Group flagGroup)
        {
            if (flagGroup == Group.None)
            {
                return new List<AbnormalAlert>();
            }

            IList<AbnormalAlert> alerts = AbnormalAlertHelper.GetAlerts(flagGroup);

            if (null == alerts)
            {
                return new List<AbnormalAlert>();
            }

            // GetIds is called once per alert to test for a non-empty id string.
            return alerts.Where(alert => !string.IsNullOrEmpty(AbnormalAlertHelper.GetIds(alert))).ToList();
        }

        /// <summary>
        /// For CRP, the target's LJ analyse modes for CRP must include currentAnalyseMode. Every
        /// other channel skips that check. The target must also have a different serial number, the
        /// same channel, and a QC channel that splits to include the copied channel.
        /// </summary>
        private bool IsIVDCompatible(QCDetailInstrumentInfo ivd, InstrumentQCChannelType currentCopyIVDQCChannelType, QCDetailInstrumentInfo targetIVD, string currentAnalyseMode)
        {
            bool isLjModeSupport = false;
            if (currentCopyIVDQCChannelType == InstrumentQCChannelType.CRP)
            {
                IInstrument instru = InstrumentService.GetConfigTalbe(targetIVD.InstrumentType);
                var ljAnalyseModes = (null == instru) ? null : instru.LJQcAnalyseModes;
                string[] analyseModes = (null != ljAnalyseModes && ljAnalyseModes.ContainsKey(currentCopyIVDQCChannelType)) ? ljAnalyseModes[currentCopyIVDQCChannelType] : null;
                isLjModeSupport = null != analyseModes && analyseModes.Contains(currentAnalyseMode);
            }
            else
            {
                isLjModeSupport = true;
            }

            if (ivd.SerialNo != targetIVD.SerialNo && ivd.Channel == targetIVD.Channel &&
                    QCChannelTypeConvertor.ToSeparateQCChannelType(targetIVD.InstrumentQCChannelType).Contains(currentCopyIVDQCChannelType))
            {
                return isLjModeSupport;
            }

            return false;
        }

        /// <summary>
        /// Several types share one singleton config. Checks run in order and the first match wins,
        /// so a type in the BC60RVet serial resolves to BC60RetInstrument before any later check. A
        /// type that matches no check returns null, and every caller here handles that except
        /// GetCRPSerialSupportCRPReportParams.
        /// </summary>
        public static IInstrument GetConfigTalbe(InstrumentType instrumentType)
        {
            if (InstrumentSerials.BC60RVetSerial.HasInstrument(instrumentType))
            {
                return BC60RetInstrument.Instance;
            }
            if (InstrumentType.BC5000_VET == instrumentType)
            {
                return BC5000VetInstrument.Instance;
            }
            if (InstrumentType.BC75R_VET == instrumentType)
            {
                return BC75RetVetInstrument.Instance;
            }
            if (InstrumentType.InternalBC6800 == instrumentType)
            {
                return InternalBC68Instrument.Instance;
            }
            if (InstrumentType.InternationalBC6800 == instrumentType)
            {
                return InternationalBC68Instrument.Instance;
            }
            if (InstrumentType.BC6900 == instrumentType)
            {
                return BC69Instrument.Instance;
            }
            if (InstrumentType.BC6800Plus == instrumentType)
            {
                return BC68PlusInstrument.Instance;
            }
            if (InstrumentSerials.BC60RetSerial.HasInstrument(instrumentType))
            {
                return BC60RetInstrument.Instance;
            }
            if (InstrumentSerials.BC60NoRetSerial.HasInstrument(instrumentType))
            {
                return BC60NoRetInstrument.Instance;
            }
            if (InstrumentType.CRP == instrumentType)
            {
                return CRPInstrument.Instance;
            }
            if (InstrumentType.BC7500B == instrumentType)
            {
                return BC7500BInstrument.Instance;
            }
            if (InstrumentType.BC7500N == instrumentType)
            {
                return BC7500NInstrument.Instance;
            }
            if (InstrumentType.BC7500R == instrumentType)
            {
                return BC7500RInstrument.Instance;
            }
            if (InstrumentType.BC7500NR == instrumentType)
            {
                return BC7500NRInstrument.Instance;
            }
            if (InstrumentType.BC7500CRP == instrumentType)
            {
                return BC7500CRPInstrument.Instance;
            }
            if (InstrumentType.BC7500NCRP == instrumentType)
            {
                return BC7500NCRPInstrument.Instance;
            }
            if (InstrumentType.BC7500RCRP == instrumentType)
            {
                return BC7500RCRPInstrument.Instance;
            }
            if (InstrumentType.BC7500NRCRP == instrumentType)
            {
                return BC7500NRCRPInstrument.Instance;
            }
            if (InstrumentType.H50 == instrumentType)
            {
                return A1cInstrument.Instance;
            }
            if (InstrumentType.BC7500BCS == instrumentType)
            {
                return BC7500BCSInstrument.Instance;
            }
            if (InstrumentType.BC7500NCS == instrumentType)
            {
                return BC7500NCSInstrument.Instance;
            }
            if (InstrumentType.BC7500RCS == instrumentType)
            {
                return BC7500RCSInstrument.Instance;
            }
            if (InstrumentType.BC7500NRCS == instrumentType)
            {
                return BC7500NRCSInstrument.Instance;
            }
            if (InstrumentType.BC7300BCRP == instrumentType)
            {
                return BC7300BCRPInstrument.Instance;
            }
            if (InstrumentType.BC7300NCRP == instrumentType)
            {
                return BC7300NCRPInstrument.Instance;
            }
            if (InstrumentType.BC7300RCRP == instrumentType)
            {
                return BC7300RCRPInstrument.Instance;
            }
            if (InstrumentType.BC7300NRCRP == instrumentType)
            {
                return BC7300NRCRPInstrument.Instance;
            }
            if (InstrumentType.BC7300NCS == instrumentType)
            {
                return BC7300NCSInstrument.Instance;
            }
            if (InstrumentType.BC7600NCS == instrumentType)
            {
                return BC7600NCSInstrument.Instance;
            }
            if (InstrumentType.BC7300NRCS == instrumentType)
            {
                return BC7300NRCSInstrument.Instance;
            }
            if (InstrumentType.BC7600NRCS == instrumentType)
            {
                return BC7600NRCSInstrument.Instance;
            }
            return null;
        }        

        /// <summary>
        /// When ImgCount, ImgPercent and NrbcPercent are all present, the two Img names are moved
        /// to sit just before NrbcPercent. Example: [A, NrbcPercent, B, ImgCount, ImgPercent]
        /// becomes [A, ImgCount, ImgPercent, NrbcPercent, B]. The index is taken after the
        /// removals, so it holds wherever the Img names started.
        /// </summary>
        private IEnumerable<string> CorrectInternalBC68QcParams(IEnumerable<string> list)
        {
            if(null == list)
            {
                return null;
            }
            List<string> ret = list.ToList();
            if(ret.Contains("ImgCount") && ret.Contains("ImgPercent") && ret.Contains("NrbcPercent"))
            {
                ret.Remove("ImgCount");
                ret.Remove("ImgPercent");
                int index = ret.IndexOf("NrbcPercent");
                ret.Insert(index, "ImgPercent");
                // ImgPercent is inserted first and ImgCount at the same index, so ImgCount ends up
                // before ImgPercent.
                ret.Insert(index, "ImgCount");
            }
            return ret;
        }

        private List<string> GetReportParams(List<InstrumentType> instruments)
        {
            if (instruments == null)
            {
                throw new ArgumentNullException("instruments");
            }

            List<string> ret = new List<string>();
            List<CellSeriesType> cellSeriesTypes = new List<CellSeriesType>()
            { CellSeriesType.None };
            // Blood and body fluid report names are joined and then reduced to distinct names.
            List<string> reportParams = this.GetParams(new List<ParamUseType>() { ParamUseType.RePort }, instruments, cellSeriesTypes, ItemType.Blood);
            ret.AddRange(reportParams);

            List<string> reportBFParams = this.GetParams(new List<ParamUseType>() { ParamUseType.RePort }, instruments, cellSeriesTypes, ItemType.BodyFluid);
            ret.AddRange(reportBFParams);

            return ret.Distinct().ToList();
        }

        private static bool SupportQC(AnalyzerChannelType channel)
        {
            // Only comm-port IVDs count as QC-capable for GetQCSupportIvds and
            // GetQCSupportInstrumentInfo.
            return AnalyzerChannelType.CommportChannel == channel;
        }

        private static string[] GetParameters(List<ParamUseType> usages, List<InstrumentType> instruments, params CellSeriesType[] cellserials)
        {
            List<string> parameters = null;
            bool isSuccess = false;
            try
            {
                // Always queries with Blood. GetParams never returns null, so the trace is written
                // only when it throws.
                parameters = InstrumentService.Instance
                    .GetParams(usages, instruments, cellserials.ToList(), ItemType.Blood);
                isSuccess = null != parameters;
                return null == parameters ? new string[0] : parameters.ToArray();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "InstrumentService.GetParameters:fail, usages is {0}, instruments is {1}, cellserials is {2}, res is {3}.",
                    string.Join("+", usages), string.Join("+", instruments), string.Join("+", cellserials), parameters);
            }
        }

        private static void AppendCrpAndSaaReportParams(List<string> disParams, List<InstrumentType> instruments)
        {
            if (null == disParams)
            {
                throw new ArgumentNullException("disParams");
            }
            if (null == instruments)
            {
                throw new ArgumentNullException("instruments");
            }

            // Any existing CRP names are removed first. BC75 CRP members then get the full CRP
            // list, and other CRP serial types get only "Crp". The BC75 check runs first, so it
            // wins when both kinds are present.
            string[] crpParams = CrpParamCollection.Instance.CrpParams.ToArray();
            // remove crp parameters if it exists.
            disParams.RemoveAll(p => { return crpParams.Contains(p); });
            if (instruments.Any(i => InstrumentSerials.BC75CrpSerial.HasInstrument(i)))
            {
                disParams.AddRange(crpParams);
            }
            else if (instruments.Any(i => InstrumentSerials.CRPSerial.HasInstrument(i)))
            {
                disParams.Add("Crp");
            }

            // remove SAA parameters
            disParams.RemoveAll(p => { return "SAA" == p; });

            if (instruments.Any(i => InstrumentSerials.BC75CSSerial.HasInstrument(i)))
            {                    
                disParams.Add("SAA");
            }
        }

        #endregion
    }
}
