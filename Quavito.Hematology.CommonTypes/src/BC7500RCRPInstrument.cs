/*
 * Describes another model of the same series, whose lists add CRP report names, CRP alerts, a
 * "CRP" analysis mode and a CRP QC channel. It reports no NRBC names; NrbcCount and NrbcPercent
 * appear only among its research names. A single instance is built on first use, and its
 * constructor fixes the user graphs and blood mode entries from the mode list. Composite getters
 * build new arrays on each read, while the simple getters return the stored arrays.
 */
using System.Collections.Generic;
using CsharpMqiMciParser;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Sealed with a private constructor, so Instance is the only object of this type.
    /// </summary>
    public sealed class BC7500RCRPInstrument : BC7500SeriesBase, IBloodRoutineInstrument, IUserGraphVisitor
    {
        /// <summary>
        /// Built once by the static initializer and never replaced.
        /// </summary>
        private static readonly BC7500RCRPInstrument instance = new BC7500RCRPInstrument();

        private readonly AnalyzeUserGraphsEntry[] userGraphs;

        /// <summary>
        /// Field initializers run before this body, so analyseModes, including "CRP", is already
        /// set when AnalyseModes is read to filter the base graph table.
        /// </summary>
        private BC7500RCRPInstrument()
        {
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
            // Filters the combined CRP series table, not the plain series table, down to entries
            // for InstrumentType.BC7500RCRP alone.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc73CRP_75CRPSerialEntries,
                new[] { InstrumentType.BC7500RCRP });
        }

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get { return bloodModeAnalyseModeCombine; }
        }

        #region Singleton

        public static BC7500RCRPInstrument Instance
        {
            get { return instance; }
        }

        #endregion

        #region IUserGraphVisitor Members

        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }

        #endregion

        #region IBloodRoutineInstrument Members

        /// <summary>
        /// Returns the reportCrp array itself; ReportParam appends the same three names last.
        /// </summary>
        public string[] CRPReportParam
        {
            get { return reportCrp; }
        }

        /// <summary>
        /// No SAA names for this model; a new empty array is returned on each read.
        /// </summary>
        public string[] SAAReportParam
        { get { return new string[0]; } }

        public string[] ReportWBC
        {
            get { return BaseReportWBC; }
        }

        public string[] ReportRBC
        {
            get { return BaseReportRBC; }
        }

        /// <summary>
        /// BaseReportPLT comes first and "Ipf" last, in a new array on each read.
        /// </summary>
        public string[] ReportPLT
        {
            get
            {
                List<string> reportPlt = new List<string>();
                reportPlt.AddRange(BaseReportPLT);
                reportPlt.AddRange(reportPLT);
                return reportPlt.ToArray();

            }
        }

        public string[] ReportRET
        {
            get { return reportRET; }
        }

        /// <summary>
        /// Empty here, because NrbcCount and NrbcPercent sit in reaserchParams and so appear in
        /// ResearchParam, not ReportParam.
        /// </summary>
        public string[] ReportNRBC
        {
            get { return new string[0]; }
        }

        /// <summary>
        /// The order is WBC, RBC, PLT and RET, then "Crp", "HSCrp" and "ConCrp". ReportNRBC is not
        /// read, so no NRBC names appear.
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                List<string> all = new List<string>();
                all.AddRange(ReportWBC);
                all.AddRange(ReportRBC);
                all.AddRange(ReportPLT);
                all.AddRange(ReportRET);
                all.AddRange(reportCrp);
                return all.ToArray();
            }
        }

        /// <summary>
        /// Base research names first, then the 13 local names, which include the two NRBC names.
        /// </summary>
        public string[] ResearchParam
        {
            get
            {
                List<string> all = new List<string>();
                all.AddRange(BaseResearchParam);
                all.AddRange(reaserchParams);
                return all.ToArray();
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
        /// CRP flags come first, unlike the other lists. Four CRP, 28 WBC, 20 RBC and 7 PLT flags
        /// give 59 entries, with crpAlert at indices 0 to 3.
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                List<AbnormalAlert> alert = new List<AbnormalAlert>();
                alert.AddRange(crpAlert);
                alert.AddRange(wBCAlert);
                alert.AddRange(rBCAlert);
                alert.AddRange(pLTAlert);
                return alert.ToArray();
            }
        }

        /// <summary>
        /// Base modes come first, then the five blood modes and "CRP"; the constructor reads this
        /// list too.
        /// </summary>
        public string[] AnalyseModes
        {
            get
            {
                List<string> all = new List<string>();
                all.AddRange(BaseAnalyseModes);
                all.AddRange(analyseModes);
                return all.ToArray();
            }
        }

        /// <summary>
        /// No inner modes; a new empty array is returned on each read.
        /// </summary>
        public string[] SystemInnerAnalyseModes
        {get { return new string[0]; }

        }

        public GraphDataType[] GraphDataTypes
        {
            get
            {
                List<GraphDataType> all = new List<GraphDataType>();
                all.AddRange(BaseGraphDataTypes);
                all.AddRange(graphDataTypes);
                return all.ToArray();
            }
        }

        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get { return lJQcAnalyseModes; }
        }


        #endregion

        #region IInstrument Members

        /// <summary>
        /// Joins the CBC, Diff and Ret groups only, using m60CbcRegTypes, the CBC variant without
        /// the Nrbc suffix. CRP reagents are not part of this aggregate and are read through
        /// CRPReagentTypes.
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                List<ReagentType> all = new List<ReagentType>();
                all.AddRange(m60CbcRegTypes);
                all.AddRange(m60DiffRegTypes);
                all.AddRange(m60retRegTypes);
                return all.ToArray();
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
        /// The same three-group join for the M6 set with its plain CBC variant.
        /// </summary>
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                List<ReagentType> bloodReagentTypes = new List<ReagentType>();
                bloodReagentTypes.AddRange(m6CbcRegTypes);
                bloodReagentTypes.AddRange(m6DiffRegTypes);
                bloodReagentTypes.AddRange(m6retRegTypes);
                return bloodReagentTypes.ToArray();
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
        /// The same three-group join for the SFA set with sfaCbcRegTypes.
        /// </summary>
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                List<ReagentType> bloodReagentTypes = new List<ReagentType>();
                bloodReagentTypes.AddRange(sfaCbcRegTypes);
                bloodReagentTypes.AddRange(sfaDiffRegTypes);
                bloodReagentTypes.AddRange(sfaretRegTypes);
                return bloodReagentTypes.ToArray();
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
        /// Returns the crpRegTypes array itself; the three aggregates above do not include it.
        /// </summary>
        public override ReagentType[] CRPReagentTypes
        {
            get { return crpRegTypes; }
        }

        public override ReagentType[] SAAReagentTypes
        { get { return new ReagentType[0]; } }


        public ReagentType[] NrbcReagentTypes
        {
            get { return nrbcRegTypes; }
        }


        public ReagentType[] BodyReagentTypes
        {
            get { return bodyRegTypes; }
        }

        /// <summary>
        /// BloodRoutine, BodyFluid and CRP each map to a stored table. Any other channel type gets
        /// a new empty dictionary, never null.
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

        #endregion

        /// <summary>
        /// Report names shared by CRPReportParam and the tail of ReportParam.
        /// </summary>
        private readonly string[] reportCrp = { "Crp" ,  "HSCrp", "ConCrp" };
        private readonly string[] reportPLT = { "Ipf" };
        private readonly string[] reportRET = { "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe" };
        /// <summary>
        /// Local research names; NrbcCount and NrbcPercent live here because ReportNRBC is empty.
        /// </summary>
        private readonly string[] reaserchParams = { "RbcO", "PltO", "WbcO","Rpi","H_Ipf","IpfCount","Mrv","NrbcCount","NrbcPercent","WbcB","TncB","FrcCount","FrcPercent" };

        /// <summary>
        /// Holds 28 flags; Alert places them after the CRP flags.
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert =
		    { 
			    AbnormalAlert.AspirationError, AbnormalAlert.AspirationAbnormal, AbnormalAlert.SystError, AbnormalAlert.StatusAbn, AbnormalAlert.WnbAnalysisAbn,
			    AbnormalAlert.DiffChannelError, AbnormalAlert.Pancytopenia, AbnormalAlert.RbcLyseResist, AbnormalAlert.WbcScatterAbnormal, AbnormalAlert.WnbScatterAbnormal, 
			    AbnormalAlert.Blasts, AbnormalAlert.LymphoBlasts, AbnormalAlert.ImmatureGran, AbnormalAlert.AtypicalLym, AbnormalAlert.AbnNrbc,
			    AbnormalAlert.LeftShift, AbnormalAlert.NrbcPresent, AbnormalAlert.WbcFragments, AbnormalAlert.LipidParticles, AbnormalAlert.Basophilia,
			    AbnormalAlert.Eosinophilia, AbnormalAlert.Monocytosis, AbnormalAlert.Lymphocytosis, AbnormalAlert.Lymphopenia, AbnormalAlert.Neutrophilia,
			    AbnormalAlert.Neutropenia, AbnormalAlert.WbcfLeukocytosis, AbnormalAlert.WbcLeukocypenia
		    };

        private readonly AbnormalAlert[] rBCAlert = 
		    { 
			    AbnormalAlert.Clog, AbnormalAlert.HgbCHError, AbnormalAlert.RbcChannelError, AbnormalAlert.RbcCHError, AbnormalAlert.RetChannelError,
			    AbnormalAlert.HgbInterfere, AbnormalAlert.RbcAgglutination, AbnormalAlert.Fragments, AbnormalAlert.InfectedRbc, AbnormalAlert.Dimorphologic,
			    AbnormalAlert.RbcHist, AbnormalAlert.RetScatterAbnormal, AbnormalAlert.Anisocytosis, AbnormalAlert.Hypochromia, AbnormalAlert.IronDeficiency,
			    AbnormalAlert.Macrocytosis, AbnormalAlert.Microcytosis, AbnormalAlert.Anemia, AbnormalAlert.Erythrocytosis, AbnormalAlert.Reticulocytosis
		    };

        private readonly AbnormalAlert[] pLTAlert = 
		    {  
			    AbnormalAlert.PltChannelError, AbnormalAlert.PltoCHError, AbnormalAlert.PltClump, AbnormalAlert.PltScatter, AbnormalAlert.PltHist,
			    AbnormalAlert.Thrombocytosis, AbnormalAlert.Thrombocytopenia
		    };
        /// <summary>
        /// The four CRP flags that Alert puts at the front of its result.
        /// </summary>
        private readonly AbnormalAlert[] crpAlert = { AbnormalAlert.CrpAspirationLack, AbnormalAlert.CrpCHError, AbnormalAlert.CrpHctInput, AbnormalAlert.CrpNeedCali };

        /// <summary>
        /// Appended after BaseAnalyseModes by AnalyseModes, with "CRP" last.
        /// </summary>
        private readonly string[] analyseModes = { "CR", "CDR", "R", "CR8X", "CDR8X", "CRP" };
        /// <summary>
        /// Adds a CRP channel that uses the single mode "CRP"; this matches the extra branch in
        /// GetLJQcCountModes.
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>()
            { { InstrumentQCChannelType.BloodRoutine, new[]{"CD","CDR","R"} },
                { InstrumentQCChannelType.CRP, new[]{"CRP"} },
                { InstrumentQCChannelType.BodyFluid, new[]{"CD"} }
            };

        /// <summary>
        /// Appended after BaseGraphDataTypes by GraphDataTypes.
        /// </summary>
        private readonly GraphDataType[] graphDataTypes = { GraphDataType.Ret, GraphDataType.RetExt, GraphDataType.PltO };

        /// <summary>
        /// Readonly and assigned only in the constructor.
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

    }

}
