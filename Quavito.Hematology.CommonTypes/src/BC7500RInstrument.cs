/*
 * Describes the BC7500R model's fixed settings as one shared object: report and research parameter
 * names, alert lists, analysis and QC modes, graph types and reagent groups. It follows the same
 * layout as BC7500RCSInstrument but without the CRP and SAA channels, whose report names, alerts,
 * reagents, QC entries and internal modes are all empty or absent. Model-specific arrays sit in
 * private fields. Combined views join them with base-class lists into new arrays on each read, and
 * the constructor derives graphs and mode combinations once from the mode list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Single-instance class: the private constructor leaves Instance as the only entry point.
    /// </summary>
    public sealed class BC7500RInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {
        /// <summary>
        /// Built once during static initialization of the type.
        /// </summary>
        private static readonly BC7500RInstrument instance = new BC7500RInstrument();
        /// <summary>
        /// Assigned only in the constructor and returned unchanged by UserGraphs.
        /// </summary>
        private AnalyzeUserGraphsEntry[] userGraphs;
        /// <summary>
        /// Blood-mode rows taken from the Bc7500SerialEntries table for BC7500R only.
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;


        /// <summary>
        /// Appended after the base PLT names by ReportPLT.
        /// </summary>
        private readonly string[] reportPLT = { "Ipf" };


        /// <summary>
        /// Returned directly by ReportRET and placed last in ReportParam.
        /// </summary>
        private readonly string[] reportRET = { "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe" };

        /// <summary>
        /// 13 research names added after BaseResearchParam. Unlike the BC7500RCS list, this one has
        /// no "SAACRP".
        /// </summary>
        private readonly string[] reaserchParams = { "RbcO", "PltO", "WbcO", "Rpi", "H_Ipf",
                                                     "IpfCount", "Mrv", "NrbcCount", "NrbcPercent",
                                                     "WbcB", "TncB", "FrcCount", "FrcPercent" };

        /// <summary>
        /// 28 WBC alerts, which in this class come first in Alert.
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
        /// 20 RBC alerts, second in Alert.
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
        /// 7 PLT alerts, last in Alert.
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
        /// Five model modes with neither "CRP" nor "SAA", so the user graph filter in the
        /// constructor receives no CRP or SAA modes.
        /// </summary>
        private readonly string[] analyseModes = { "CR", "CDR", "R", "CR8X", "CDR8X" };
        /// <summary>
        /// Holds only BloodRoutine and BodyFluid keys, so indexing it with the CRP channel throws
        /// KeyNotFoundException instead of returning an empty list.
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes =
            new Dictionary<InstrumentQCChannelType, string[]>()
            {
                { InstrumentQCChannelType.BloodRoutine, new string[] { "CD","CDR","R" } },   
                { InstrumentQCChannelType.BodyFluid, new string[] { "CD"} }
            };
        /// <summary>
        /// The same three types as in BC7500RCS, added after BaseGraphDataTypes.
        /// </summary>
        private readonly GraphDataType[] graphDataTypes =
                                            { 
                                                GraphDataType.Ret,
                                                GraphDataType.RetExt,
                                                GraphDataType.PltO
                                            };

        /// <summary>
        /// Field initializers have already run before this body, so analyseModes is in place when
        /// AnalyseModes is read.
        /// </summary>
        private BC7500RInstrument()
        {
            // Widens the combined base-plus-model mode list with ExtendToIncludeLisCompatibleModes
            // before passing it to FilterMode with the shared base graph list.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                                                           AnalyzeUserGraphsEntry.
                                                               ExtendToIncludeLisCompatibleModes(AnalyseModes));
            // Uses the Bc7500 serial table with BC7500R as the only instrument type.
            bloodModeAnalyseModeCombine =
                InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc7500SerialEntries,
                                                             new[] { InstrumentType.BC7500R });
        }

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get { return bloodModeAnalyseModeCombine; }
        }

        public static BC7500RInstrument Instance
        {
            get { return instance; }
        }

        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }

        /// <summary>
        /// This model has no CRP channel, so a fresh empty array is returned and callers can
        /// iterate it without a null check.
        /// </summary>
        public string[] CRPReportParam
        {
            get { return new string[0]; }
        }

        /// <summary>
        /// Empty for the same reason as CRPReportParam.
        /// </summary>
        public string[] SAAReportParam
        {
            get { return new string[0]; }
        }

        public string[] ReportWBC
        {
            get { return BaseReportWBC; }
        }

        public string[] ReportRBC
        {
            get { return BaseReportRBC; }
        }

        /// <summary>
        /// Builds a new array on each read, with the base PLT names followed by "Ipf".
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

        public string[] ReportNRBC
        {
            get { return new string[0]; }
        }

        /// <summary>
        /// Joins only WBC, RBC, PLT and RET, so with no CRP or SAA names the result ends with the
        /// seven RET names. Duplicates are not removed.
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
                return list.ToArray();
            }
        }

        /// <summary>
        /// Base research names followed by the 13 model names.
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
        /// 55 alerts in WBC, RBC, PLT order (28, 20 and 7), built as a new array on each read.
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                var list = new List<AbnormalAlert>();
                list.AddRange(wBCAlert);
                list.AddRange(rBCAlert);
                list.AddRange(pLTAlert);

                return list.ToArray();
            }
        }

        /// <summary>
        /// Base modes followed by the five model modes. The constructor also reads this property.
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

        /// <summary>
        /// This model has no system-internal modes, so an empty array is built on each read.
        /// </summary>
        public string[] SystemInnerAnalyseModes
        {
            get { return new string[] { }; }
        }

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
        /// Joins the m60 CBC, Diff and RET groups in that order. NRBC and body-fluid reagents are
        /// reached only through their own properties.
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
        /// m6 groups in the same CBC, Diff, RET order.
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
        /// sfa groups in the same order.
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
        /// Both the CRP and SAA reagent lists are empty here, whereas BC7500RCS returns the base
        /// arrays.
        /// </summary>
        public override ReagentType[] CRPReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        public override ReagentType[] SAAReagentTypes
        {
            get { return new ReagentType[0]; }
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
        /// BloodRoutine and BodyFluid return the stored base dictionaries. CRP has no branch here,
        /// so it falls through, like any other value, to a new empty dictionary.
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

            return new Dictionary<SampleMode, List<BloodMode>>();
        }
    }
}
