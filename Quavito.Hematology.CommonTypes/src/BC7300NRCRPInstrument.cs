/*
 * Describes the BC7300NRCRP analyzer model as a single shared object that lists what it supports:
 * report and research parameter names, abnormal alerts, analysis modes, graph types, reagent types
 * and quality-control modes. Like the BC7300NCS description, it combines lists inherited from
 * BC7500SeriesBase with model-specific arrays. Some properties return stored arrays directly, and
 * others concatenate into a new array on each read. This model adds RET report parameters, an
 * extra PLT parameter, RET graph types and RET reagents. It supports CRP but not SAA, so every SAA
 * list it exposes is empty. The constructor filters the shared user-graph and blood-mode catalogs
 * once for this model.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public sealed class BC7300NRCRPInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {
        /// <summary>
        /// The only instance, built during type initialization. The private constructor makes it
        /// the single object available through Instance.
        /// </summary>
        private static readonly BC7300NRCRPInstrument instance = new BC7300NRCRPInstrument();

        /// <summary>
        /// Assigned once in the constructor from the analysis modes and only read afterwards.
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;


        /// <summary>
        /// Filtered once in the constructor from the CRP serial catalog down to this instrument
        /// type.
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        /// <summary>
        /// CRP report names. They are the last group appended by ReportParam.
        /// </summary>
        private readonly string[] reportCrp = { "Crp", "HSCrp", "ConCrp" };
        /// <summary>
        /// Extra PLT report name appended after BaseReportPLT in ReportPLT.
        /// </summary>
        private readonly string[] reportPLT = { "Ipf" };
        /// <summary>
        /// Seven RET report names. ReportParam places them after the PLT group and before NRBC.
        /// </summary>
        private readonly string[] reportRET = {"RetCount", "RetPercent","Irf" , "Lfr", "Mfr", "Hfr", "Rhe" };
        /// <summary>
        /// NRBC report names, appended after the RET group in ReportParam.
        /// </summary>
        private readonly string[] reportNRBC = { "NrbcCount", "NrbcPercent" };
      

        /// <summary>
        /// Thirteen research names appended after the base research list in ResearchParam.
        /// </summary>
        private readonly string[] reaserchParams = {
                                                       "H_NRPercent", "L_NRPercent", "WbcN", "TncN", "RbcO", 
                                                       "PltO", "WbcO", "Rpi", "H_Ipf", "IpfCount", "Mrv", 
                                                       "FrcCount", "FrcPercent" 
                                                   };

        /// <summary>
        /// 报警信息:WBC
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert =
            new AbnormalAlert[]{AbnormalAlert.AspirationError, AbnormalAlert.AspirationAbnormal, 
                AbnormalAlert.SystError, AbnormalAlert.StatusAbn, AbnormalAlert.WnbAnalysisAbn, 
                AbnormalAlert.DiffChannelError, AbnormalAlert.Pancytopenia, AbnormalAlert.RbcLyseResist, AbnormalAlert.WbcScatterAbnormal, 
                AbnormalAlert.WnbScatterAbnormal, AbnormalAlert.Blasts, AbnormalAlert.LymphoBlasts, AbnormalAlert.ImmatureGran, 
                AbnormalAlert.AtypicalLym, AbnormalAlert.AbnNrbc, AbnormalAlert.LeftShift, AbnormalAlert.NrbcPresent, 
                AbnormalAlert.WbcFragments, AbnormalAlert.LipidParticles,AbnormalAlert.Basophilia, AbnormalAlert.Eosinophilia, 
                AbnormalAlert.Monocytosis,AbnormalAlert.Lymphocytosis, AbnormalAlert.Lymphopenia, AbnormalAlert.Neutrophilia, 
                AbnormalAlert.Neutropenia, AbnormalAlert.WbcfLeukocytosis,AbnormalAlert.WbcLeukocypenia};


        /// <summary>
        /// 报警信息:RBC
        /// </summary>
        private readonly AbnormalAlert[] rBCAlert = new AbnormalAlert[]
            {
                AbnormalAlert.Clog, AbnormalAlert.HgbCHError, AbnormalAlert.RbcChannelError, 
                AbnormalAlert.RbcCHError, AbnormalAlert.RetChannelError, AbnormalAlert.HgbInterfere, 
                AbnormalAlert.RbcAgglutination, AbnormalAlert.Fragments, AbnormalAlert.InfectedRbc, AbnormalAlert.Dimorphologic, 
                AbnormalAlert.RbcHist, AbnormalAlert.RetScatterAbnormal, AbnormalAlert.Anisocytosis, AbnormalAlert.Hypochromia, 
                AbnormalAlert.IronDeficiency, AbnormalAlert.Macrocytosis, AbnormalAlert.Microcytosis, AbnormalAlert.Anemia, 
                AbnormalAlert.Erythrocytosis, AbnormalAlert.Reticulocytosis
            };
        /// <summary>
        /// 报警信息:PLT
        /// </summary>
        private readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[]
            {
                AbnormalAlert.PltChannelError,  AbnormalAlert.PltoCHError, AbnormalAlert.PltClump,AbnormalAlert.PltScatter, 
                AbnormalAlert.PltHist, AbnormalAlert.Thrombocytosis, AbnormalAlert.Thrombocytopenia
            };
        /// <summary>
        /// 报警信息:CRP
        /// </summary>
        private readonly AbnormalAlert[] crpAlert = 
            new AbnormalAlert[]{AbnormalAlert.CrpAspirationLack, AbnormalAlert.CrpCHError, AbnormalAlert.CrpHctInput, AbnormalAlert.CrpNeedCali};

        
        /// <summary>
        /// Six model-specific modes appended after BaseAnalyseModes. There is no "SAA" entry here,
        /// and through AnalyseModes this list also drives the user-graph filter in the constructor.
        /// </summary>
        private readonly string[] analyseModes = { "CR", "CDR", "R", "CR8X", "CDR8X", "CRP" };

        /// <summary>
        /// LJ质控菜单
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>()
        {
            {InstrumentQCChannelType.BloodRoutine, new string[]{"CD","CDR","R"}},
            {InstrumentQCChannelType.CRP,new string[]{"CRP"}},
            {InstrumentQCChannelType.BodyFluid,new string[]{"CD"}}
        };

        /// <summary>
        /// Graph types appended after BaseGraphDataTypes in GraphDataTypes: the two RET types and
        /// PltO.
        /// </summary>
        private readonly GraphDataType[] graphDataTypes =
            {
                GraphDataType.Ret,
                GraphDataType.RetExt,
                GraphDataType.PltO
            };

        /// <summary>
        /// Field initializers run before this body, so analyseModes and the other arrays are
        /// already filled when AnalyseModes is read here.
        /// </summary>
        private BC7300NRCRPInstrument()
        {
            // Keeps only the base catalog entries whose modes match this model's analysis modes
            // after ExtendToIncludeLisCompatibleModes has processed them. Adding or removing a
            // mode in analyseModes changes UserGraphs.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
               AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
            // Uses the CRP serial catalog, not the CS one, and keeps only entries for BC7300NRCRP.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc73CRP_75CRPSerialEntries,
                new InstrumentType[] { InstrumentType.BC7300NRCRP });

        }

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get
            {
                return bloodModeAnalyseModeCombine;
            }
        }

        public static BC7300NRCRPInstrument Instance
        {
            get
            {
                // Returns the shared singleton. Callers cannot create another one.
                return instance;
            }
        }

        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get
            {
                return userGraphs;
            }
        }


        /// <summary>
        /// CRP异常建议信息
        /// </summary>
        public string[] CRPReportParam
        {
            get { return reportCrp; }
        }

        /// <summary>
        /// SAA异常建议信息
        /// </summary>
        public string[] SAAReportParam
        {
            // A new empty array on each read, never null, because this model has no SAA
            // parameters.
            get { return new string[] { }; }
        }

        public string[] ReportWBC
        {
            get { return BaseReportWBC; }
        }

        public string[] ReportRBC
        {
            get { return BaseReportRBC; }
        }

        public string[] ReportPLT
        {
            get
            {
                // Builds a new array on each read: the base PLT names followed by "Ipf".
                List<string> list = new List<string>();

                list.AddRange(BaseReportPLT);
                list.AddRange(reportPLT);
                return list.ToArray();
            }
        }

        public string[] ReportRET
        {
            // Returns the stored seven-entry RET array itself, not a copy.
            get { return reportRET; }
        }

        public string[] ReportNRBC
        {
            get { return reportNRBC; }
        }
        public string[] ReportParam
        {
            get
            {
                // Builds the list in the order WBC, RBC, PLT (including "Ipf"), RET, NRBC, CRP,
                // with no SAA group. ReportPLT builds its own new list, so each read of this
                // property allocates twice.
                List<string> list = new List<string>();
                list.AddRange(ReportWBC);
                list.AddRange(ReportRBC);
                list.AddRange(ReportPLT);
                list.AddRange(ReportRET);
                list.AddRange(ReportNRBC);
              
                list.AddRange(reportCrp);

                return list.ToArray();
            }
        }

        public string[] ResearchParam
        {
            get
            {
                // Base research names come first, then the thirteen model-specific ones.
                // Duplicates, if any, are kept.
                List<string> list = new List<string>();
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
            // Returns the stored 28-entry array itself.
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
        /// 报警信息
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                // Concatenates CRP (4), WBC (28), RBC (20) and PLT (7) in that order, giving 59
                // alerts. There is no SAA group for this model.
                List<AbnormalAlert> list = new List<AbnormalAlert>();
                list.AddRange(crpAlert);
                list.AddRange(wBCAlert);
                list.AddRange(rBCAlert);
                list.AddRange(pLTAlert);
                return list.ToArray();
            }
        }

        public string[] AnalyseModes
        {
            get {
                // Base modes followed by the six model-specific modes. The constructor calls this
                // property, so its result also decides UserGraphs.
                List<string> list = new List<string>();
                list.AddRange(BaseAnalyseModes);
                list.AddRange(analyseModes);
                return list.ToArray(); 
            }
        }

        public string[] SystemInnerAnalyseModes
        {
            // Returns a new empty array on each read. This model has no system-inner modes.
            get { return new string[] {}; }
        }

        public GraphDataType[] GraphDataTypes
        {
            get 
            {
                // Base graph types first, then Ret, RetExt and PltO, in a new array on each read.
                List<GraphDataType> list=new List<GraphDataType>();
                list.AddRange(BaseGraphDataTypes);
                list.AddRange(graphDataTypes);
                return list.ToArray();
            }
        }

        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get
            {
                // Returns the stored dictionary. Blood routine maps to "CD", "CDR" and "R", CRP
                // maps to "CRP", and body fluid maps to "CD".
                return lJQcAnalyseModes;
            }
        }

        public override ReagentType[] ReagentTypes
        {
            get
            {
                // Combines the m60 arrays in CBC (Nrbc variant), diff, RET order. The RET group is
                // what sets this model apart from one without RET reagents.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(m60CbcRegTypesNrbc);
                list.AddRange(m60DiffRegTypes);
                list.AddRange(m60retRegTypes);
                return list.ToArray();
            }
        }

        public override ReagentType[] CbcReagentTypes
        {
            get
            {
                return m60CbcRegTypesNrbc;
            }
        }

        public override ReagentType[] DiffReagentTypes
        {
            get
            {
                return m60DiffRegTypes;
            }
        }

        public override ReagentType[] RetReagentTypes
        {
            get
            {
                // Returns the base m60 RET reagent array, where a model without RET returns an
                // empty one.
                return m60retRegTypes;
            }
        }

        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // Uses the same CBC, diff, RET order as ReagentTypes, built from the m6 arrays.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(m6CbcRegTypesNrbc);
                list.AddRange(m6DiffRegTypes);
                list.AddRange(m6retRegTypes);
                return list.ToArray();
            }
        }

        public override ReagentType[] M6CbcReagentTypes
        {
            get
            {
                return m6CbcRegTypesNrbc;
            }
        }

        public override ReagentType[] M6DiffReagentTypes
        {
            get
            {
                return m6DiffRegTypes;
            }
        }
        public override ReagentType[] M6RetReagentTypes
        {
            get
            {
                return m6retRegTypes;
            }
        }
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                // Uses the same CBC, diff, RET order, built from the sfa arrays.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(sfaCbcRegTypesNrbc);
                list.AddRange(sfaDiffRegTypes);
                list.AddRange(sfaretRegTypes);
                return list.ToArray();
            }
        }

        public override ReagentType[] SFACbcReagentTypes
        {
            get
            {
                return sfaCbcRegTypesNrbc;
            }
        }

        public override ReagentType[] SFADiffReagentTypes
        {
            get
            {
                return sfaDiffRegTypes;
            }
        }

        public override ReagentType[] SFARetReagentTypes
        {
            get
            {
                return sfaretRegTypes;
            }
        }

        public override ReagentType[] CRPReagentTypes
        {
            get
            {
                return crpRegTypes;
            }
        }

        public override ReagentType[] SAAReagentTypes
        {
            get
            {
                // A new empty array on each read, because this model has no SAA reagents.
                return new ReagentType[] { };
            }
        }
        public ReagentType[] NrbcReagentTypes
        {
            get
            {
                // Not an override. It returns the base NRBC reagent array as stored.
                return nrbcRegTypes;
            }
        }

        public ReagentType[] BodyReagentTypes
        {
            get
            {
                return bodyRegTypes;
            }
        }

        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            // Blood routine, body fluid and CRP each map to a dictionary inherited from the base
            // class, returned as a shared object rather than a copy.
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
            {
                return lJBloodRouteQcCountModes;
            }
            else if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
            {
                return lJBodyFluidQcCountModes;
            }
            else if (InstrumentQCChannelType.CRP == instrumentQCChannelType)
            {
                return lJCRPQcCountModes;
            }
            else
            {
                // Any other channel type gets a new empty dictionary, so the fallback result is
                // never null.
                return new Dictionary<SampleMode, List<BloodMode>>();
            }
        }
    }
}
