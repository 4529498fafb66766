/*
 * Describes an analyser model that adds an SAA channel alongside CRP, as a single shared catalogue
 * of report and research names, alerts, analyse modes, graph data types, reagent types and
 * quality-control modes. Local arrays at the bottom of the class are merged with lists from
 * BC7500SeriesBase. Composite getters build a new array on every call, while simple getters return
 * the stored arrays themselves. The private constructor, run once for the static instance, filters
 * the user graphs and blood-mode combinations using the analyse modes. SAA shows up in the report
 * names, research names, alerts, analyse modes, system-inner modes, reagents and CRP-channel QC
 * modes.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes {
    public sealed class BC7500NRCSInstrument : BC7500SeriesBase, IBloodRoutineInstrument, IUserGraphVisitor {
        /// <summary>
        /// The only object of this type; with the constructor private, all callers share these
        /// tables through Instance.
        /// </summary>
        static readonly BC7500NRCSInstrument instance = new BC7500NRCSInstrument();
        /// <summary>
        /// Set once in the constructor from AnalyseModes and returned unchanged by UserGraphs.
        /// </summary>
        readonly AnalyzeUserGraphsEntry[] userGraphs;
        readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        private BC7500NRCSInstrument() {
            // AnalyseModes can be read here because field initializers, including analyseModes
            // with its "SAA" entry, run before the constructor body. The base graph list is
            // filtered against those modes after ExtendToIncludeLisCompatibleModes has processed
            // them, so editing analyseModes changes the graphs UserGraphs offers.
            this.userGraphs = AnalyzeUserGraphsEntry.FilterMode(
                AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(this.AnalyseModes)
            );
            // Keeps only the entries of the shared combination table that FilterBloodModeEntries
            // matches to InstrumentType.BC7500NRCS.
            this.bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(
                InstrumentModeCombine.Bc73CS_75CS_76CSSerialEntries,
                new InstrumentType[] { InstrumentType.BC7500NRCS });
        }

        #region IBloodRoutineInstrument Members

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries {
            get {
                return this.bloodModeAnalyseModeCombine;
            }
        }

        #endregion

        public static BC7500NRCSInstrument Instance {
            get {
                return BC7500NRCSInstrument.instance;
            }
        }

        public AnalyzeUserGraphsEntry[] UserGraphs {
            get {
                return this.userGraphs;
            }
        }

        /// <summary>
        /// Returns the same array that ReportParam appends just before the SAA name.
        /// </summary>
        public string[] CRPReportParam {
            get {
                return this.reportCrp;
            }
        }

        /// <summary>
        /// Returns the one-element reportSaa array itself, the same array ReportParam appends last.
        /// </summary>
        public string[] SAAReportParam {
            get {
                return this.reportSaa;
            }
        }


        public string[] ReportWBC {
            get {
                return BaseReportWBC;
            }
        }

        public string[] ReportRBC {
            get {
                return BaseReportRBC;
            }
        }

        /// <summary>
        /// Base PLT names followed by "Ipf", built into a new array each call.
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
        /// Concatenates WBC, RBC, PLT, RET, NRBC, CRP and SAA names in that order. Beyond the base
        /// WBC, RBC and PLT lists it adds 1 + 7 + 2 + 3 + 1 = 14 names, with "SAA" always last.
        /// </summary>
        public string[] ReportParam {
            get {
                List<string> list = new List<string>(ReportWBC);
                list.AddRange(ReportRBC);
                list.AddRange(ReportPLT);
                list.AddRange(ReportRET);
                list.AddRange(ReportNRBC);
                list.AddRange(this.reportCrp);
                list.AddRange(this.reportSaa);

                return list.ToArray();
            }
        }

        /// <summary>
        /// Base research names followed by the fourteen local ones, ending with "SAACRP".
        /// </summary>
        public string[] ResearchParam {
            get {
                List<string> list = new List<string>();
                list.AddRange(BaseResearchParam);
                list.AddRange(reaserchParams);

                return list.ToArray();
            }
        }

        public string[] ReportBodyParam {
            get {
                return BaseReportBodyParam;
            }
        }

        public string[] ResearchBodyParam {
            get {
                return BaseResearchBodyParam;
            }
        }

        /// <summary>
        /// WBCAlert, RBCAlert and PLTAlert return the stored arrays rather than copies; writing an
        /// element changes what every caller of the singleton sees.
        /// </summary>
        public AbnormalAlert[] WBCAlert {
            get {
                return wBCAlert;
            }
        }

        public AbnormalAlert[] RBCAlert {
            get {
                return rBCAlert;
            }
        }

        public AbnormalAlert[] PLTAlert {
            get {
                return pLTAlert;
            }
        }

        /// <summary>
        /// A fresh array ordered CRP, SAA, WBC, RBC, PLT: 4 + 1 + 28 + 20 + 7 = 60 alerts.
        /// </summary>
        public AbnormalAlert[] Alert {
            get {
                List<AbnormalAlert> list = new List<AbnormalAlert>();
                list.AddRange(this.crpAlert);
                list.AddRange(this.saaAlert);
                list.AddRange(wBCAlert);
                list.AddRange(rBCAlert);
                list.AddRange(pLTAlert);

                return list.ToArray();
            }
        }

        /// <summary>
        /// Base modes followed by the seven local ones; the constructor reads this getter, so it
        /// also shapes UserGraphs.
        /// </summary>
        public string[] AnalyseModes {
            get {
                List<string> list = new List<string>();
                list.AddRange(this.BaseAnalyseModes);
                list.AddRange(this.analyseModes);

                return list.ToArray();
            }
        }

        /// <summary>
        /// Returns the stored one-element array holding "SAAD"; that mode is not part of
        /// AnalyseModes.
        /// </summary>
        public string[] SystemInnerAnalyseModes {
            get {
                return this.systemInnerAnalyseModes;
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
        /// Returns the stored dictionary itself; its CRP channel lists both "CRP" and "SAA".
        /// </summary>
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes {
            get {
                return lJQcAnalyseModes;
            }
        }


        /// <summary>
        /// Concatenates the base m60CbcRegTypesNrbc, m60DiffRegTypes and m60retRegTypes lists into
        /// a new array. The next three overrides return those lists one at a time, and the M6 and
        /// SFA groups below follow the same pattern with their own base lists.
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
        /// Returns the base saaRegtTypes list directly, unlike ReagentTypes, which does not include
        /// it.
        /// </summary>
        public override ReagentType[] SAAReagentTypes {
            get {
                return saaRegtTypes;
            }
        }

        /// <summary>
        /// Returns the base NRBC reagent list directly; ReagentTypes does not include it.
        /// </summary>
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
        /// Selects one of the three base-class count-mode dictionaries by QC channel and returns it
        /// by reference. Any other channel value gets a new empty dictionary, so the fallback is
        /// never null and edits to it are lost.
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
        /// Read by CRPReportParam and by ReportParam.
        /// </summary>
        readonly string[] reportCrp = new string[] { "Crp", "HSCrp", "ConCrp" };
        /// <summary>
        /// Shared by SAAReportParam and ReportParam, where it is appended last.
        /// </summary>
        readonly string[] reportSaa = new string[] { "SAA" };
        readonly string[] reportPLT = new string[] { "Ipf" };

        readonly string[] reportRET = new string[] { "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe" };
        readonly string[] reportNRBC = new string[] { "NrbcCount", "NrbcPercent" };
        /// <summary>
        /// Fourteen entries appended after BaseResearchParam by ResearchParam; "SAACRP" is the only
        /// one this model adds over the CRP-only variant.
        /// </summary>
        readonly string[] reaserchParams = new string[] { 
            "H_NRPercent", "L_NRPercent",
            "WbcN", "TncN",
            "RbcO", "PltO", "WbcO",
            "Rpi", 
            "H_Ipf", "IpfCount",
            "Mrv",
            "FrcCount", "FrcPercent",
            "SAACRP"
        };

        /// <summary>
        /// Twenty-eight entries, returned directly by WBCAlert and placed third in Alert.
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
        /// Twenty entries, returned by RBCAlert and placed fourth in Alert.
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
        /// Has no getter of its own and is reachable only through Alert, where these four come
        /// first.
        /// </summary>
        readonly AbnormalAlert[] crpAlert = new AbnormalAlert[] { 
            AbnormalAlert.CrpAspirationLack, 
            AbnormalAlert.CrpCHError, 
            AbnormalAlert.CrpHctInput, 
            AbnormalAlert.CrpNeedCali 
        };

        /// <summary>
        /// Reachable only through Alert, where it follows the CRP alerts.
        /// </summary>
        readonly AbnormalAlert[] saaAlert = new AbnormalAlert[] { AbnormalAlert.SaaCHError };

        /// <summary>
        /// Appended after BaseAnalyseModes by AnalyseModes; "SAA" here is what lets SAA-related
        /// user graphs pass the constructor's filter, if the base graph list has any.
        /// </summary>
        readonly string[] analyseModes = new string[] 
        { 
            "CR", "CDR", "R", 
            "CR8X", "CDR8X",
            "CRP", "SAA"
        };
        /// <summary>
        /// Kept apart from analyseModes, so it does not take part in the user-graph filtering.
        /// </summary>
        readonly string[] systemInnerAnalyseModes = new string[] { "SAAD" };

        /// <summary>
        /// Maps each of three QC channels to its analyse modes; a channel without a key throws
        /// KeyNotFoundException on indexer lookup.
        /// </summary>
        readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]> {
            { InstrumentQCChannelType.BloodRoutine, new string[] { "CD", "CDR", "R" } },
            { InstrumentQCChannelType.CRP, new string[] { "CRP", "SAA" } },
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
