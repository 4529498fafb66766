/*
 * Describes one analyser model as a single shared catalogue of what it supports: report and
 * research parameter names, abnormal alerts, analyse modes, graph data types, reagent types and
 * quality-control modes. Fixed arrays declared at the bottom of the class are combined with lists
 * inherited from BC7500SeriesBase. Simple getters hand out those arrays directly, while composite
 * getters concatenate them into a fresh array on each call. The private constructor runs once,
 * through the static instance, and derives the user-graph and blood-mode tables from the analyse
 * modes. The SAA report names, SAA reagent types and system-inner analyse modes come back as new
 * empty arrays.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes {
    public sealed class BC7500NRCRPInstrument : BC7500SeriesBase, IBloodRoutineInstrument, IUserGraphVisitor {
        /// <summary>
        /// Created during type initialization; because the constructor is private, Instance is the
        /// only way to reach an object, so every caller shares this one set of tables.
        /// </summary>
        static readonly BC7500NRCRPInstrument instance = new BC7500NRCRPInstrument();

        /// <summary>
        /// Computed once in the constructor and returned unchanged by UserGraphs.
        /// </summary>
        readonly AnalyzeUserGraphsEntry[] userGraphs;
        readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        private BC7500NRCRPInstrument() {
            // Reading AnalyseModes here works because C# runs field initializers such as
            // analyseModes before the base constructor and this body, so the local mode list is
            // already filled. The base graph list is filtered against that mode list after
            // ExtendToIncludeLisCompatibleModes has processed it, so adding or removing a mode in
            // analyseModes can change which graphs UserGraphs offers.
            this.userGraphs = AnalyzeUserGraphsEntry.FilterMode(
                AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(this.AnalyseModes)
            );
            // Keeps only the entries of the shared combination table that FilterBloodModeEntries
            // matches to InstrumentType.BC7500NRCRP, once, at construction.
            this.bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(
                InstrumentModeCombine.Bc73CRP_75CRPSerialEntries,
                new InstrumentType[] { InstrumentType.BC7500NRCRP });
        }

        #region IBloodRoutineInstrument Members

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries {
            get {
                return this.bloodModeAnalyseModeCombine;
            }
        }

        #endregion

        public static BC7500NRCRPInstrument Instance {
            get {
                return BC7500NRCRPInstrument.instance;
            }
        }

        public AnalyzeUserGraphsEntry[] UserGraphs {
            get {
                return this.userGraphs;
            }
        }

        /// <summary>
        /// Returns the same three-name array that ReportParam appends last.
        /// </summary>
        public string[] CRPReportParam {
            get {
                return this.reportCrp;
            }
        }

        /// <summary>
        /// Each call returns a new zero-length array, so callers can iterate it without a null
        /// check.
        /// </summary>
        public string[] SAAReportParam {
            get {
                return new string[] { };
            }
        }


        public string[] ReportWBC {
            get {
                return this.BaseReportWBC;
            }
        }

        public string[] ReportRBC {
            get {
                return this.BaseReportRBC;
            }
        }

        /// <summary>
        /// Base PLT names come first, then "Ipf"; a new list is built per call, so changing the
        /// result does not touch the base list or reportPLT.
        /// </summary>
        public string[] ReportPLT {
            get {
                List<string> list = new List<string>();
                list.AddRange(this.BaseReportPLT);
                list.AddRange(this.reportPLT);

                return list.ToArray();
            }
        }

        public string[] ReportRET {
            get {
                return this.reportRET;
            }
        }

        public string[] ReportNRBC {
            get {
                return this.reportNRBC;
            }
        }

        /// <summary>
        /// Concatenates WBC, RBC, PLT, RET, NRBC and CRP names in that order. Beyond the base WBC,
        /// RBC and PLT lists it adds 1 + 7 + 2 + 3 = 13 names: Ipf, the seven RET names, the two
        /// NRBC names and the three CRP names.
        /// </summary>
        public string[] ReportParam {
            get {
                List<string> list = new List<string>(ReportWBC);
                list.AddRange(ReportRBC);
                list.AddRange(ReportPLT);
                list.AddRange(ReportRET);
                list.AddRange(ReportNRBC);
                list.AddRange(this.reportCrp);

                return list.ToArray();
            }
        }

        /// <summary>
        /// Base research names followed by the thirteen names in reaserchParams, as a fresh array.
        /// </summary>
        public string[] ResearchParam {
            get {
                List<string> list = new List<string>();
                list.AddRange(this.BaseResearchParam);
                list.AddRange(this.reaserchParams);

                return list.ToArray();
            }
        }

        public string[] ReportBodyParam {
            get {
                return this.BaseReportBodyParam;
            }
        }

        public string[] ResearchBodyParam {
            get {
                
                return this.BaseResearchBodyParam;
            }
        }

        /// <summary>
        /// WBCAlert, RBCAlert and PLTAlert return the field arrays themselves, not copies; writing
        /// into an element changes the list every caller of the singleton sees.
        /// </summary>
        public AbnormalAlert[] WBCAlert {
            get {
                return this.wBCAlert;
            }
        }

        public AbnormalAlert[] RBCAlert {
            get {
                return this.rBCAlert;
            }
        }

        public AbnormalAlert[] PLTAlert {
            get {
                return this.pLTAlert;
            }
        }

        /// <summary>
        /// Builds a fresh array with the CRP alerts first, then WBC, RBC and PLT: 4 + 28 + 20 + 7 =
        /// 59 entries.
        /// </summary>
        public AbnormalAlert[] Alert {
            get {
                List<AbnormalAlert> list = new List<AbnormalAlert>();
                list.AddRange(this.crpAlert);
                list.AddRange(this.wBCAlert);
                list.AddRange(this.rBCAlert);
                list.AddRange(this.pLTAlert);

                return list.ToArray();
            }
        }

        /// <summary>
        /// Base modes followed by the six local ones; the constructor reads this getter, so a
        /// change here also changes UserGraphs.
        /// </summary>
        public string[] AnalyseModes {
            get {
                List<string> list = new List<string>();
                list.AddRange(this.BaseAnalyseModes);
                list.AddRange(this.analyseModes);

                return list.ToArray();
            }
        }

        public string[] SystemInnerAnalyseModes {
            get {
                return new string[] { };
            }
        }

        /// <summary>
        /// Base graph data types followed by Ret, RetExt and PltO, in a new array.
        /// </summary>
        public GraphDataType[] GraphDataTypes {
            get {
                List<GraphDataType> list = new List<GraphDataType>();
                list.AddRange(this.BaseGraphDataTypes);
                list.AddRange(this.graphDataTypes);

                return list.ToArray();
            }
        }

        /// <summary>
        /// Returns the dictionary itself, keyed by QC channel.
        /// </summary>
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes {
            get {
                return lJQcAnalyseModes;
            }
        }


        /// <summary>
        /// Concatenates the base m60CbcRegTypesNrbc, m60DiffRegTypes and m60retRegTypes lists into
        /// a new array. The three overrides that follow return those same lists one at a time, and
        /// the M6 and SFA groups below repeat this pattern with their own base lists.
        /// </summary>
        public override ReagentType[] ReagentTypes {
            get {
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(m60CbcRegTypesNrbc);
                list.AddRange(m60DiffRegTypes);
                list.AddRange(m60retRegTypes);

                return list.ToArray();
            }
        }

        public override ReagentType[] CbcReagentTypes {
            get {
                return m60CbcRegTypesNrbc;
            }
        }

        public override ReagentType[] DiffReagentTypes {
            get {
                return m60DiffRegTypes;
            }
        }

        public override ReagentType[] RetReagentTypes {
            get {
                return m60retRegTypes;
            }
        }

        public override ReagentType[] M6ReagentTypes {
            get {
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(m6CbcRegTypesNrbc);
                list.AddRange(m6DiffRegTypes);
                list.AddRange(m6retRegTypes);

                return list.ToArray();
            }
        }

        public override ReagentType[] M6CbcReagentTypes {
            get {
                return m6CbcRegTypesNrbc;
            }
        }

        public override ReagentType[] M6DiffReagentTypes {
            get {
                return m6DiffRegTypes;
            }
        }

        public override ReagentType[] M6RetReagentTypes {
            get {
                return m6retRegTypes;
            }
        }

        public override ReagentType[] SFAReagentTypes {
            get {
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(sfaCbcRegTypesNrbc);
                list.AddRange(sfaDiffRegTypes);
                list.AddRange(sfaretRegTypes);

                return list.ToArray();
            }
        }

        public override ReagentType[] SFACbcReagentTypes {
            get {
                return sfaCbcRegTypesNrbc;
            }
        }

        public override ReagentType[] SFADiffReagentTypes {
            get {
                return sfaDiffRegTypes;
            }
        }

        public override ReagentType[] SFARetReagentTypes {
            get {
                return sfaretRegTypes;
            }
        }

        public override ReagentType[] CRPReagentTypes {
            get {
                return crpRegTypes;
            }
        }

        /// <summary>
        /// A new empty array per call; no SAA reagents are listed for this model.
        /// </summary>
        public override ReagentType[] SAAReagentTypes {
            get {
                return new ReagentType[] { };
            }
        }

        public ReagentType[] NrbcReagentTypes {
            get {
                return nrbcRegTypes;
            }
        }

        public ReagentType[] BodyReagentTypes {
            get {
                return bodyRegTypes;
            }
        }

        #region 质控
        /// <summary>
        /// Picks one of three count-mode dictionaries held by the base class according to the QC
        /// channel. Those three are returned by reference. Any other channel value gets a new empty
        /// dictionary, so the fallback is never null, and edits made to it are not kept.
        /// </summary>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType) {
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType) {
                return lJBloodRouteQcCountModes;
            } else if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType) {
                return lJBodyFluidQcCountModes;
            } else if (InstrumentQCChannelType.CRP == instrumentQCChannelType) {
                return lJCRPQcCountModes;
            }
            return new Dictionary<SampleMode, List<BloodMode>>();
        }

        #endregion
        /// <summary>
        /// Read by both CRPReportParam and ReportParam.
        /// </summary>
        readonly string[] reportCrp = new string[] { "Crp", "HSCrp", "ConCrp" };
        readonly string[] reportPLT = new string[] { "Ipf" };

        readonly string[] reportRET = new string[] { "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe" };
        readonly string[] reportNRBC = new string[] { "NrbcCount", "NrbcPercent" };
        /// <summary>
        /// Appended after BaseResearchParam by ResearchParam; it has thirteen entries.
        /// </summary>
        readonly string[] reaserchParams = new string[] { 
            "H_NRPercent", "L_NRPercent",
            "WbcN", "TncN",
            "RbcO", "PltO", "WbcO",
            "Rpi", 
            "H_Ipf", "IpfCount",
            "Mrv",
            "FrcCount", "FrcPercent"
        };

        /// <summary>
        /// Twenty-eight entries, returned directly by WBCAlert and copied into Alert right after
        /// the CRP alerts.
        /// </summary>
        readonly AbnormalAlert[] wBCAlert = new AbnormalAlert[] 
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
            AbnormalAlert.WbcLeukocypenia,
        };

        /// <summary>
        /// Twenty entries, returned by RBCAlert and placed third in Alert.
        /// </summary>
        readonly AbnormalAlert[] rBCAlert = new AbnormalAlert[] 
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
            AbnormalAlert.Reticulocytosis,

        };

        /// <summary>
        /// Seven entries, returned by PLTAlert and placed last in Alert.
        /// </summary>
        readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[] 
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
        /// Has no getter of its own and is reachable only through Alert, where these four lead the
        /// list.
        /// </summary>
        readonly AbnormalAlert[] crpAlert = new AbnormalAlert[] { 
            AbnormalAlert.CrpAspirationLack, 
            AbnormalAlert.CrpCHError, 
            AbnormalAlert.CrpHctInput, 
            AbnormalAlert.CrpNeedCali 
        };

        /// <summary>
        /// Appended after BaseAnalyseModes by AnalyseModes, and through that getter it drives the
        /// user-graph filtering in the constructor.
        /// </summary>
        readonly string[] analyseModes = new string[] 
        { 
            "CR", "CDR", "R", 
            "CR8X", "CDR8X",
            "CRP",
        };


        /// <summary>
        /// Maps each of three QC channels to its analyse modes. A channel without a key here is
        /// absent, so an indexer lookup for it throws KeyNotFoundException, while TryGetValue
        /// returns false.
        /// </summary>
        readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]> {
            { InstrumentQCChannelType.BloodRoutine, new string[] { "CD", "CDR", "R" } },
            { InstrumentQCChannelType.CRP, new string[] { "CRP" } },
            { InstrumentQCChannelType.BodyFluid, new string[] { "CD" } }
        };
        /// <summary>
        /// Appended after BaseGraphDataTypes by GraphDataTypes.
        /// </summary>
        readonly GraphDataType[] graphDataTypes = new GraphDataType[] { 
            GraphDataType.Ret, GraphDataType.RetExt, GraphDataType.PltO
        };
    }
}
