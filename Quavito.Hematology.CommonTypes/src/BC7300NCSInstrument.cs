/*
 * Describes one analyzer model as a single shared object that lists what the model supports:
 * report and research parameter names, abnormal alerts, analysis modes, graph types, reagent types
 * and quality-control modes. Most lists combine arrays inherited from BC7500SeriesBase with the
 * model-specific arrays declared here. Some properties return a stored array as is, and others
 * build a new array on each read. The private constructor derives the user-graph and blood-mode
 * tables once, from shared catalogs filtered by this model's analysis modes and instrument type.
 * This model has no RET parameters or reagents, and adds CRP, SAA and NRBC entries to the base
 * lists.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public sealed class BC7300NCSInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {

        /// <summary>
        /// The only instance. The constructor is private, so every caller reaches this object
        /// through Instance and sees the same tables.
        /// </summary>
        private static readonly BC7300NCSInstrument instance = new BC7300NCSInstrument();
        /// <summary>
        /// Assigned once in the constructor and afterwards only read through UserGraphs.
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;


        /// <summary>
        /// Blood-mode and analysis-mode combinations for this model, computed once in the
        /// constructor from the shared serial catalog.
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;
        /// <summary>
        /// CRP report names, returned as is by CRPReportParam and appended after the NRBC names in
        /// ReportParam.
        /// </summary>
        private readonly string[] reportCrp = { "Crp", "HSCrp", "ConCrp" };
        private readonly string[] reportSaa = { "SAA" };
        /// <summary>
        /// NRBC report names. ReportParam appends them after the base WBC, RBC and PLT lists.
        /// </summary>
        private readonly string[] reportNRBC = { "NrbcCount", "NrbcPercent" };
       
        /// <summary>
        /// Five research names appended after the base research list in ResearchParam.
        /// </summary>
        private readonly string[] reaserchParams = { "H_NRPercent", "L_NRPercent", "WbcN", "TncN", "SAACRP" };
        /// <summary>
        /// 报警信息:WBC
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert = 
            new AbnormalAlert[]
                {AbnormalAlert.AspirationError, AbnormalAlert.AspirationAbnormal, AbnormalAlert.SystError, AbnormalAlert.StatusAbn,
                 AbnormalAlert.WnbAnalysisAbn, AbnormalAlert.DiffChannelError, 
                 AbnormalAlert.Pancytopenia, AbnormalAlert.RbcLyseResist, AbnormalAlert.WbcScatterAbnormal, AbnormalAlert.WnbScatterAbnormal, 
                 AbnormalAlert.Blasts, AbnormalAlert.LymphoBlasts, AbnormalAlert.ImmatureGran, AbnormalAlert.AtypicalLym, AbnormalAlert.AbnNrbc, 
                 AbnormalAlert.LeftShift, AbnormalAlert.NrbcPresent, AbnormalAlert.WbcFragments, AbnormalAlert.LipidParticles, 
                 AbnormalAlert.Basophilia, AbnormalAlert.Eosinophilia, AbnormalAlert.Monocytosis, AbnormalAlert.Lymphocytosis, 
                 AbnormalAlert.Lymphopenia, AbnormalAlert.Neutrophilia, AbnormalAlert.Neutropenia, AbnormalAlert.WbcfLeukocytosis, 
                 AbnormalAlert.WbcLeukocypenia};
        /// <summary>
        /// 报警信息:RBC
        /// </summary>
        private readonly AbnormalAlert[] rBCAlert = 
            new AbnormalAlert[]{AbnormalAlert.Clog, AbnormalAlert.HgbCHError, AbnormalAlert.RbcChannelError, AbnormalAlert.RbcCHError, 
                AbnormalAlert.HgbInterfere, AbnormalAlert.RbcAgglutination, AbnormalAlert.InfectedRbc, AbnormalAlert.Dimorphologic, AbnormalAlert.RbcHist, 
                AbnormalAlert.Anisocytosis, AbnormalAlert.Hypochromia, AbnormalAlert.IronDeficiency, AbnormalAlert.Macrocytosis, AbnormalAlert.Microcytosis, 
                AbnormalAlert.Anemia, AbnormalAlert.Erythrocytosis };
        /// <summary>
        /// 报警信息:PLT
        /// </summary>
        private readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[]
            {
                AbnormalAlert.PltChannelError, AbnormalAlert.PltClump, AbnormalAlert.PltScatter, AbnormalAlert.PltHist, 
                AbnormalAlert.Thrombocytosis, AbnormalAlert.Thrombocytopenia
            };
        /// <summary>
        /// 报警信息:CRP
        /// </summary>
        private readonly AbnormalAlert[] crpAlert = 
            new AbnormalAlert[]{AbnormalAlert.CrpAspirationLack, AbnormalAlert.CrpCHError, AbnormalAlert.CrpHctInput, AbnormalAlert.CrpNeedCali};



        /// <summary>
        /// 报警信息:SAA
        /// </summary>
        private readonly AbnormalAlert[] saaAlert = 
            new AbnormalAlert[]{AbnormalAlert.SaaCHError };

        /// <summary>
        /// Model-specific modes appended after BaseAnalyseModes in AnalyseModes. The constructor
        /// depends on them through that property to select user graphs.
        /// </summary>
        private readonly string[] analyseModes = { "CRP", "SAA" };
        /// <summary>
        /// Kept apart from analyseModes, so "SAAD" never appears in AnalyseModes and takes no part
        /// in the user-graph filtering done in the constructor.
        /// </summary>
        private readonly string[] systemInnerAnalyseModes = { "SAAD" };

        /// <summary>
        /// LJ质控菜单
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>()
        {
            {InstrumentQCChannelType.BloodRoutine, new string[]{"CD"}},
            {InstrumentQCChannelType.BodyFluid, new string[]{"CD"}},
            {InstrumentQCChannelType.CRP,new string[]{"CRP","SAA"}}
        };
        /// <summary>
        /// Instance field initializers, including analyseModes, run before this body, which is why
        /// AnalyseModes can already be read here. The static instance field runs this constructor
        /// once, during type initialization.
        /// </summary>
        private BC7300NCSInstrument()
        {
            // Keeps from the base user-graph catalog only the entries matching this model's
            // analysis modes, after those modes pass through ExtendToIncludeLisCompatibleModes.
            // Editing analyseModes therefore also changes which graphs UserGraphs returns.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
            // The instrument-type filter holds only BC7300NCS, so only this model's entries are
            // selected from the catalog, which is also used for other models.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc73CS_75CS_76CSSerialEntries,new InstrumentType[]{InstrumentType.BC7300NCS});
        }



        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get
            {
                return bloodModeAnalyseModeCombine;
            }
        }

        /// <summary>
        /// Returns the one shared object. No other instance can be created outside the class.
        /// </summary>
        public static BC7300NCSInstrument Instance
        {
            get
            {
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
            get { return reportSaa; }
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
            get { return BaseReportPLT; }
        }

        public string[] ReportRET
        {
            // Returns a new empty array on every read, never null, because this model reports no
            // RET parameters.
            get { return new string[] { }; }
        }

        public string[] ReportNRBC
        {
            get { return reportNRBC; }
        }
        public string[] ReportParam
        {
            get
            {
                // Builds the list in the order WBC, RBC, PLT, NRBC, CRP, SAA. The result is a new
                // array on each read, so a caller can change it without touching the stored lists.
                List<string> list = new List<string>();

                list.AddRange(BaseReportWBC);

                list.AddRange(BaseReportRBC);

                list.AddRange(BaseReportPLT);

                list.AddRange(ReportNRBC);

                list.AddRange(reportCrp);
                list.AddRange(reportSaa);
                return list.ToArray();
            }
        }

        public string[] ResearchParam
        {
            get
            {
                // Base research names come first, then the five model-specific ones. No duplicates
                // are removed.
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
            // Returns the stored 28-entry array itself, not a copy.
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
                // Concatenates CRP (4), SAA (1), WBC (28), RBC (16) and PLT (6) in that order,
                // which gives 55 alerts in a new array on each read.
                List<AbnormalAlert> list = new List<AbnormalAlert>();
                list.AddRange(crpAlert);
                list.AddRange(saaAlert);
                list.AddRange(wBCAlert);
                list.AddRange(rBCAlert);
                list.AddRange(pLTAlert);
                return list.ToArray();
            }
        }

        public string[] AnalyseModes
        {
            get
            {
                // Base modes come first, then "CRP" and "SAA". The constructor reads this
                // property, so its content also decides UserGraphs.
                List<string> list = new List<string>();
                list.AddRange(BaseAnalyseModes);
                list.AddRange(analyseModes);
                return list.ToArray();
            }
        }

        public string[] SystemInnerAnalyseModes
        {
            // Returns the one-entry array that is held apart from AnalyseModes.
            get { return systemInnerAnalyseModes; }
        }
        public GraphDataType[] GraphDataTypes
        {
            get { return BaseGraphDataTypes; }
        }

        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get
            {
                // Returns the stored dictionary itself. Blood routine and body fluid map to "CD",
                // and CRP maps to "CRP" and "SAA".
                return lJQcAnalyseModes;
            }
        }

        public override ReagentType[] ReagentTypes
        {
            get
            {
                // The m60 CBC entries (the Nrbc variant) come first, then the m60 diff entries. No
                // RET group is added for this model.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(m60CbcRegTypesNrbc);
                list.AddRange(m60DiffRegTypes);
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
                // Empty because this model has no RET reagents. A new empty array is returned on
                // each read rather than null.
                return new ReagentType[] { };
            }
        }

        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // Uses the same CBC-then-diff order as ReagentTypes, built from the m6 arrays.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(m6CbcRegTypesNrbc);
                list.AddRange(m6DiffRegTypes);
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
                return new ReagentType[] { };
            }
        }

        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                // Uses the same CBC-then-diff order, built from the sfa arrays. SFARetReagentTypes
                // stays empty.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(sfaCbcRegTypesNrbc);
                list.AddRange(sfaDiffRegTypes);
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
                return new ReagentType[] { };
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
                // This model supports SAA, so the base SAA reagent array is returned rather than
                // an empty one.
                return saaRegtTypes;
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
            // Three channel types map to dictionaries inherited from the base class, which are
            // returned as shared objects, not copies.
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
                // Any other channel type gets a new empty dictionary, so this fallback is never
                // null and can be enumerated directly.
                return new Dictionary<SampleMode, List<BloodMode>>();
            }
        }
    }
}
