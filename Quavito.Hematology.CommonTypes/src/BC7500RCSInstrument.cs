/*
 * Describes one analyzer model's fixed configuration as a single shared object: its report and
 * research parameter names, abnormal alerts, analysis and QC modes, graph types and reagent
 * groups. Lists specific to this model sit in private fields. Most public properties either return
 * those arrays directly or join them with base-class lists into a new array on each read. The
 * constructor derives the user graph list and the blood-mode combinations once, from the mode list
 * built out of the same fields. Callers reach everything through Instance, and no per-call state
 * is kept.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Sealed with a private constructor, so the static Instance is the only object of this type.
    /// </summary>
    public sealed class BC7500RCSInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {
        /// <summary>
        /// Created once during static field initialization, which is when the field initializers
        /// and constructor below run.
        /// </summary>
        private static readonly BC7500RCSInstrument instance = new BC7500RCSInstrument();
        /// <summary>
        /// Computed once in the constructor and returned as the same array on every read of
        /// UserGraphs.
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;
        /// <summary>
        /// Rows of the shared Bc73CS_75CS_76CSSerialEntries table filtered for
        /// InstrumentType.BC7500RCS alone, set once in the constructor.
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        /// <summary>
        /// Returned as is by CRPReportParam and appended right after the RET names in ReportParam.
        /// </summary>
        private readonly string[] reportCrp = { "Crp", "HSCrp", "ConCrp" };

        private readonly string[] reportSaa = { "SAA" };

        /// <summary>
        /// Added after the base PLT names, so ReportPLT always ends with "Ipf".
        /// </summary>
        private readonly string[] reportPLT = { "Ipf" };


        private readonly string[] reportRET = { "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe" };

        /// <summary>
        /// Appended after BaseResearchParam in ResearchParam. The list has 14 names, one more than
        /// the BC7500R list, the extra one being "SAACRP".
        /// </summary>
        private readonly string[] reaserchParams = { "RbcO", "PltO", "WbcO", "Rpi", "H_Ipf",
                                                     "IpfCount", "Mrv", "NrbcCount", "NrbcPercent",
                                                     "WbcB", "TncB", "FrcCount", "FrcPercent", "SAACRP"};

        /// <summary>
        /// 28 WBC alerts, returned by WBCAlert and placed third in Alert, after the CRP and SAA
        /// alerts.
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert =
            {
                AbnormalAlert.AspirationError,
                AbnormalAlert.AspirationAbnormal,
                AbnormalAlert.SystError,
                AbnormalAlert.StatusAbn,
                AbnormalAlert.WnbAnalysisAbn,
                AbnormalAlert.DiffChannelError,
                AbnormalAlert.Pancytopenia,
                AbnormalAlert.RbcLyseResist,
                AbnormalAlert.WbcScatterAbnormal,
                AbnormalAlert.WnbScatterAbnormal,
                AbnormalAlert.Blasts,
                AbnormalAlert.LymphoBlasts,
                AbnormalAlert.ImmatureGran,
                AbnormalAlert.AtypicalLym,
                AbnormalAlert.AbnNrbc,
                AbnormalAlert.LeftShift,
                AbnormalAlert.NrbcPresent,
                AbnormalAlert.WbcFragments,
                AbnormalAlert.LipidParticles,
                AbnormalAlert.Basophilia,
                AbnormalAlert.Eosinophilia,
                AbnormalAlert.Monocytosis,
                AbnormalAlert.Lymphocytosis,
                AbnormalAlert.Lymphopenia,
                AbnormalAlert.Neutrophilia,
                AbnormalAlert.Neutropenia,
                AbnormalAlert.WbcfLeukocytosis,
                AbnormalAlert.WbcLeukocypenia
            };

        /// <summary>
        /// 20 RBC alerts, which Alert places after the WBC alerts.
        /// </summary>
        private readonly AbnormalAlert[] rBCAlert =
            {
                AbnormalAlert.Clog,
                AbnormalAlert.HgbCHError,
                AbnormalAlert.RbcChannelError,
                AbnormalAlert.RbcCHError,
                AbnormalAlert.RetChannelError,
                AbnormalAlert.HgbInterfere,
                AbnormalAlert.RbcAgglutination,
                AbnormalAlert.Fragments,
                AbnormalAlert.InfectedRbc,
                AbnormalAlert.Dimorphologic,
                AbnormalAlert.RbcHist,
                AbnormalAlert.RetScatterAbnormal,
                AbnormalAlert.Anisocytosis,
                AbnormalAlert.Hypochromia,
                AbnormalAlert.IronDeficiency,
                AbnormalAlert.Macrocytosis,
                AbnormalAlert.Microcytosis,
                AbnormalAlert.Anemia,
                AbnormalAlert.Erythrocytosis,
                AbnormalAlert.Reticulocytosis
            };

        /// <summary>
        /// 7 PLT alerts, which close the combined Alert list.
        /// </summary>
        private readonly AbnormalAlert[] pLTAlert =
            {
                AbnormalAlert.PltChannelError,
                AbnormalAlert.PltoCHError,
                AbnormalAlert.PltClump,
                AbnormalAlert.PltScatter,
                AbnormalAlert.PltHist,
                AbnormalAlert.Thrombocytosis,
                AbnormalAlert.Thrombocytopenia
            };

        /// <summary>
        /// The CRP alerts have no property of their own and are read only through Alert, where they
        /// come first.
        /// </summary>
        private readonly AbnormalAlert[] crpAlert =
            {
                AbnormalAlert.CrpAspirationLack,
                AbnormalAlert.CrpCHError,
                AbnormalAlert.CrpHctInput,
                AbnormalAlert.CrpNeedCali
            };

        /// <summary>
        /// Reachable only through Alert, where it follows the four CRP alerts.
        /// </summary>
        private readonly AbnormalAlert[] saaAlert =
            {
                AbnormalAlert.SaaCHError
            };

        /// <summary>
        /// Model-specific modes appended after BaseAnalyseModes. The constructor reads them through
        /// AnalyseModes, so they also decide which user graphs are kept.
        /// </summary>
        private readonly string[] analyseModes = { "CR", "CDR", "R", "CR8X", "CDR8X", "CRP", "SAA" };

        /// <summary>
        /// Returned by SystemInnerAnalyseModes and kept apart from analyseModes, so neither
        /// AnalyseModes nor the user graph filter includes "SAAD".
        /// </summary>
        private readonly string[] systemInnerAnalyseModes = { "SAAD" };

        /// <summary>
        /// Keyed by QC channel, with the CRP channel listing "CRP" and "SAA". LJQcAnalyseModes
        /// hands out this same dictionary object on every read.
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes =
            new Dictionary<InstrumentQCChannelType, string[]>()
            {
                { InstrumentQCChannelType.BloodRoutine,new string[]{ "CD", "CDR", "R" } },   
                { InstrumentQCChannelType.CRP,new string[]{ "CRP", "SAA"} },
                { InstrumentQCChannelType.BodyFluid,new string[]{ "CD"} }
            };
        /// <summary>
        /// Appended after BaseGraphDataTypes in GraphDataTypes.
        /// </summary>
        private readonly GraphDataType[] graphDataTypes = 
                                            { 
                                                GraphDataType.Ret,
                                                GraphDataType.RetExt,
                                                GraphDataType.PltO
                                            };

        /// <summary>
        /// Runs after all field initializers, so analyseModes is already set when AnalyseModes is
        /// read below.
        /// </summary>
        private BC7500RCSInstrument()
        {
            // Takes the full mode list (base modes plus the seven model modes) and widens it with
            // ExtendToIncludeLisCompatibleModes. The result goes to FilterMode together with the
            // shared base graph list.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                                                           AnalyzeUserGraphsEntry.
                                                               ExtendToIncludeLisCompatibleModes(AnalyseModes));
            // Filters the shared serial table with a one-element type array holding only
            // BC7500RCS.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(
                InstrumentModeCombine.Bc73CS_75CS_76CSSerialEntries, new[] { InstrumentType.BC7500RCS });
        }

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get { return bloodModeAnalyseModeCombine; }
        }

        /// <summary>
        /// The only way to obtain this class, so every caller shares one object.
        /// </summary>
        public static BC7500RCSInstrument Instance
        {
            get { return instance; }
        }

        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }

        public string[] CRPReportParam
        {
            get { return reportCrp; }
        }

        public string[] SAAReportParam
        {
            get { return reportSaa; }
        }

        /// <summary>
        /// ReportWBC and ReportRBC add nothing to the base lists; PLT is the only blood group that
        /// gains a model-specific name.
        /// </summary>
        public string[] ReportWBC
        {
            get { return BaseReportWBC; }
        }

        public string[] ReportRBC
        {
            get { return BaseReportRBC; }
        }

        /// <summary>
        /// Builds a new array on every read, with the base PLT names followed by "Ipf".
        /// </summary>
        public string[] ReportPLT
        {
            get
            {
                var list = new List<string>();
                list.AddRange(BaseReportPLT);
                list.AddRange(reportPLT);
                return list.ToArray();
            }
        }

        public string[] ReportRET
        {
            get { return reportRET; }
        }

        /// <summary>
        /// No NRBC names are reported for this model, and a new empty array is returned each time.
        /// </summary>
        public string[] ReportNRBC
        {
            get { return new string[0]; }
        }

        /// <summary>
        /// The result runs WBC, RBC, PLT (with "Ipf"), the seven RET names, the three CRP names and
        /// finally "SAA". Duplicates across lists are kept, and a new array is built on each read.
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                var list = new List<string>();
                list.AddRange(ReportWBC);
                list.AddRange(ReportRBC);
                list.AddRange(ReportPLT);
                list.AddRange(ReportRET);
                list.AddRange(reportCrp);
                list.AddRange(reportSaa);
                return list.ToArray();
            }
        }

        /// <summary>
        /// Base research names come first, then the 14 model names, in a new array on each read.
        /// </summary>
        public string[] ResearchParam
        {
            get
            {
                var list = new List<string>();
                list.AddRange(BaseResearchParam);
                list.AddRange(reaserchParams);
                return list.ToArray();
            }
        }

        public string[] ReportBodyParam
        {
            get { return BaseReportBodyParam; }
        }

        public string[] ResearchBodyParam
        {
            get { return BaseResearchBodyParam; }
        }

        public AbnormalAlert[] WBCAlert
        {
            get { return wBCAlert; }
        }

        public AbnormalAlert[] RBCAlert
        {
            get { return rBCAlert; }
        }

        public AbnormalAlert[] PLTAlert
        {
            get { return pLTAlert; }
        }

        /// <summary>
        /// Builds 60 alerts in this order: 4 CRP, 1 SAA, 28 WBC, 20 RBC and 7 PLT. Code that
        /// indexes into this array cannot assume WBC alerts start at position 0.
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                var list = new List<AbnormalAlert>();
                list.AddRange(crpAlert);
                list.AddRange(saaAlert);
                list.AddRange(wBCAlert);
                list.AddRange(rBCAlert);
                list.AddRange(pLTAlert);

                return list.ToArray();
            }
        }

        /// <summary>
        /// Base modes come first, then the seven model modes including "CRP" and "SAA". The
        /// constructor reads this property before any caller does.
        /// </summary>
        public string[] AnalyseModes
        {
            get
            {
                var list = new List<string>();
                list.AddRange(BaseAnalyseModes);
                list.AddRange(analyseModes);
                return list.ToArray();
            }
        }

        public string[] SystemInnerAnalyseModes
        {
            get { return systemInnerAnalyseModes; }
        }

        /// <summary>
        /// Base graph types followed by Ret, RetExt and PltO.
        /// </summary>
        public GraphDataType[] GraphDataTypes
        {
            get
            {
                var list = new List<GraphDataType>();
                list.AddRange(BaseGraphDataTypes);
                list.AddRange(graphDataTypes);
                return list.ToArray();
            }
        }

        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get { return lJQcAnalyseModes; }
        }

        /// <summary>
        /// Combines only the three m60 groups, in CBC, Diff, RET order. CRP, SAA, NRBC and
        /// body-fluid reagents stay out of this list and are read through their own properties.
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                var list = new List<ReagentType>();
                list.AddRange(m60CbcRegTypes);
                list.AddRange(m60DiffRegTypes);
                list.AddRange(m60retRegTypes);
                return list.ToArray();
            }
        }

        public override ReagentType[] CbcReagentTypes
        {
            get { return m60CbcRegTypes; }
        }

        public override ReagentType[] DiffReagentTypes
        {
            get { return m60DiffRegTypes; }
        }

        public override ReagentType[] RetReagentTypes
        {
            get { return m60retRegTypes; }
        }

        /// <summary>
        /// Same CBC, Diff, RET order as ReagentTypes, built from the m6 groups.
        /// </summary>
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                var list = new List<ReagentType>();
                list.AddRange(m6CbcRegTypes);
                list.AddRange(m6DiffRegTypes);
                list.AddRange(m6retRegTypes);
                return list.ToArray();
            }
        }

        public override ReagentType[] M6CbcReagentTypes
        {
            get { return m6CbcRegTypes; }
        }

        public override ReagentType[] M6DiffReagentTypes
        {
            get { return m6DiffRegTypes; }
        }

        public override ReagentType[] M6RetReagentTypes
        {
            get { return m6retRegTypes; }
        }

        /// <summary>
        /// Same three-part join, for the sfa groups.
        /// </summary>
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                var list = new List<ReagentType>();
                list.AddRange(sfaCbcRegTypes);
                list.AddRange(sfaDiffRegTypes);
                list.AddRange(sfaretRegTypes);
                return list.ToArray();
            }
        }

        public override ReagentType[] SFACbcReagentTypes
        {
            get { return sfaCbcRegTypes; }
        }

        public override ReagentType[] SFADiffReagentTypes
        {
            get { return sfaDiffRegTypes; }
        }

        public override ReagentType[] SFARetReagentTypes
        {
            get { return sfaretRegTypes; }
        }

        /// <summary>
        /// CRP and SAA reagents come straight from the base fields, whereas BC7500R returns empty
        /// arrays for both.
        /// </summary>
        public override ReagentType[] CRPReagentTypes
        {
            get { return crpRegTypes; }
        }

        public override ReagentType[] SAAReagentTypes
        {
            get { return saaRegtTypes; }
        }

        public ReagentType[] NrbcReagentTypes
        {
            get { return nrbcRegTypes; }
        }

        public ReagentType[] BodyReagentTypes
        {
            get { return bodyRegTypes; }
        }

        /// <summary>
        /// Returns the stored base count-mode dictionary for BloodRoutine, BodyFluid or CRP. Any
        /// other channel value gets a new empty dictionary, so the caller sees zero modes rather
        /// than null.
        /// </summary>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
            {
                return lJBloodRouteQcCountModes;
            }

            if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
            {
                return lJBodyFluidQcCountModes;
            }

            if (InstrumentQCChannelType.CRP == instrumentQCChannelType)
            {
                return lJCRPQcCountModes;
            }

            return new Dictionary<SampleMode, List<BloodMode>>();
        }
    }
}
