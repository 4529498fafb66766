/*
 * Describes an instrument configuration with RET report parameters, alerts, reagents and graph
 * types, and with "CDR" as its only analysis mode, as a shared singleton. Beside the reagent lists
 * returned by CbcReagentTypes, DiffReagentTypes, RetReagentTypes, BodyReagentTypes and
 * ReagentTypes, it keeps a second, M6-prefixed set exposed through parallel getters. Per-group
 * arrays and QC dictionaries are built once and shared. ReportParam, Alert, ReagentTypes and
 * M6ReagentTypes join their parts into a new array on each read. The constructor derives
 * UserGraphs from AnalyseModes, and GetLJQcCountModes picks a QC count table by channel type.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    public class BC60RetInstrument : IBloodRoutineInstrument
    {
        private readonly AnalyzeUserGraphsEntry[] userGraphs;
        /// <summary>
        /// Bc60RVetSerialEntries filtered to the single BC60R_VET type, computed once per instance.
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc60RVetSerialEntries, new InstrumentType[] { InstrumentType.BC60R_VET });
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get { return this.bloodModeAnalyseModeCombine; }
        }
        /// <summary>
        /// Private, so Instance is the only access. Instance field initializers, including
        /// analyseModes, run before this body, so AnalyseModes already returns {"CDR"} here.
        /// </summary>
        private BC60RetInstrument()
        {
            // Passes Bc60RVetGraphs to FilterMode together with the list that
            // ExtendToIncludeLisCompatibleModes builds from "CDR". The result stays fixed for the
            // life of the instance.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc60RVetGraphs, AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
        }
        /// <summary>
        /// The single instance, created by the static initializer; the private constructor prevents
        /// any other.
        /// </summary>
        private static BC60RetInstrument instance = new BC60RetInstrument();

        public static BC60RetInstrument Instance
        {
            get
            {
                return instance;
            }
        }

        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }

        /// <summary>
        /// CRP and SAA are empty here, and each read returns a new empty array.
        /// </summary>
        public string[] CRPReportParam
        {
            get { return new string[] { }; }
        }

        public string[] SAAReportParam
        {
            get { return new string[] { }; }
        }

        /// <summary>
        /// Shared through ReportWBC and copied into ReportParam. Elements written through the
        /// getter change for every caller.
        /// </summary>
        private readonly string[] reportWBC = new string[] { "Wbc", "NeuCount", "LymCount", "MonCount", "EosCount", "BasCount", "NeuPercent", "LymPercent", "MonPercent", "EosPercent", "BasPercent" };
        public string[] ReportWBC
        {
            get { return reportWBC; }
        }

        private readonly string[] reportRBC = new string[] { "Rbc", "Hgb", "Hct", "Mcv", "Mch", "Mchc", "RdwCV", "RdwSD" };
        public string[] ReportRBC
        {
            get { return reportRBC; }
        }

        private readonly string[] reportPLT = new string[] { "Plt", "Mpv", "Pdw", "Pct", "Plcc", "Plcr", "Ipf" };
        public string[] ReportPLT
        {
            get { return reportPLT; }
        }

        /// <summary>
        /// RET names, exposed by ReportRET and included in ReportParam.
        /// </summary>
        private readonly string[] reportRET = new string[] { "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe" };
        public string[] ReportRET
        {
            get { return reportRET; }
        }

        /// <summary>
        /// Empty, but ReportParam still appends it, where it adds nothing.
        /// </summary>
        private readonly string[] reportNRBC = new string[] { };
        public string[] ReportNRBC
        {
            get { return reportNRBC; }
        }

        /// <summary>
        /// Appends WBC, RBC, PLT, RET and NRBC names in that order into a new array on each read:
        /// 11 + 8 + 7 + 7 + 0 = 33 names, from "Wbc" to "Rhe".
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                List<string> paramList = new List<string>();

                paramList.AddRange(reportWBC);
                paramList.AddRange(reportRBC);
                paramList.AddRange(reportPLT);
                paramList.AddRange(reportRET);
                paramList.AddRange(reportNRBC);

                return paramList.ToArray();
            }
        }


        /// <summary>
        /// Research-only names, not part of ReportParam.
        /// </summary>
        private readonly string[] researchParam = new string[] { "RbcO", "PltO", "PltI", "WbcO", "WbcD", "Rpi", "IpfCount", "Mrv", "PdwSD" };
        public string[] ResearchParam
        {
            get { return researchParam; }
        }

        private readonly string[] reportBodyParam = new string[] { "WbcBf", "RbcBf", "MnCount", "MnPercent", "PmnCount", "PmnPercent", "TncbfCount" };
        public string[] ReportBodyParam
        {
            get { return reportBodyParam; }
        }

        /// <summary>
        /// No research body-fluid names. Unlike the getters that build an empty array per call,
        /// this one returns a single shared empty array.
        /// </summary>
        private readonly string[] researchBodyParam = new string[] { };
        public string[] ResearchBodyParam
        {
            get { return researchBodyParam; }
        }

        /// <summary>
        /// The WBC alert group, first in the Alert concatenation.
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert = new AbnormalAlert[] {
                                                        AbnormalAlert.SystError,AbnormalAlert.StatusAbn,AbnormalAlert.AspirationLack,AbnormalAlert.AspirationError, AbnormalAlert.Pancytopenia, 
                                                        AbnormalAlert.AspirationAbnormal,AbnormalAlert.DiffChannelError,AbnormalAlert.WbcScatterAbnormal,AbnormalAlert.WnbAnalysisAbn, 
                                                        AbnormalAlert.WnbScatterAbnormal,AbnormalAlert.RbcLyseResist,AbnormalAlert.Blasts,AbnormalAlert.LymphoBlasts,AbnormalAlert.ImmatureGran,
                                                        AbnormalAlert.AtypicalLym,AbnormalAlert.AbnNrbc,AbnormalAlert.LeftShift,AbnormalAlert.WbcFragments,AbnormalAlert.LipidParticles,AbnormalAlert.NrbcPresent,                                                      AbnormalAlert.Basophilia, AbnormalAlert.Eosinophilia, AbnormalAlert.Monocytosis, AbnormalAlert.Lymphocytosis, AbnormalAlert.Lymphopenia,
                                                        AbnormalAlert.Neutrophilia, AbnormalAlert.Neutropenia, AbnormalAlert.WbcfLeukocytosis,AbnormalAlert.WbcLeukocypenia
                                                        };
        public AbnormalAlert[] WBCAlert
        {
            get { return wBCAlert; }
        }

        /// <summary>
        /// The RBC alert group. It also holds RetChannelError and RetScatterAbnormal, so those
        /// alerts reach Alert through this group.
        /// </summary>
        private readonly AbnormalAlert[] rBCAlert = new AbnormalAlert[] { 
                                                        AbnormalAlert.RbcCHError, AbnormalAlert.Clog, AbnormalAlert.HgbCHError, AbnormalAlert.RetChannelError, AbnormalAlert.RetScatterAbnormal,
                                                        AbnormalAlert.RbcChannelError, AbnormalAlert.HgbInterfere, AbnormalAlert.RbcAgglutination,AbnormalAlert.Fragments,AbnormalAlert.Dimorphologic, AbnormalAlert.RbcHist, 
                                                        AbnormalAlert.Anisocytosis,AbnormalAlert.Hypochromia, AbnormalAlert.IronDeficiency, AbnormalAlert.Macrocytosis,AbnormalAlert.Microcytosis,
                                                        AbnormalAlert.Anemia,AbnormalAlert.Erythrocytosis,AbnormalAlert.Reticulocytosis,AbnormalAlert.InfectedRbc,AbnormalAlert.RbcHighMCHC,AbnormalAlert.RbcLowMCHC,
                                                        AbnormalAlert.BandNeuSuspected
                                                        };
        public AbnormalAlert[] RBCAlert
        {
            get { return rBCAlert; }
        }

        private readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[] { 
                                                        AbnormalAlert.PltChannelError, AbnormalAlert.PltoCHError, AbnormalAlert.PltClump, AbnormalAlert.PltScatter, AbnormalAlert.PltHist, 
                                                        AbnormalAlert.Thrombocytosis, AbnormalAlert.Thrombocytopenia
                                                    };
        public AbnormalAlert[] PLTAlert
        {
            get { return pLTAlert; }
        }

        /// <summary>
        /// Builds a new array on each read from the WBC, RBC and PLT alerts, in that order. No
        /// de-duplication is done, so an alert placed in two groups would be listed twice.
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                List<AbnormalAlert> alertList = new List<AbnormalAlert>();

                alertList.AddRange(wBCAlert);
                alertList.AddRange(rBCAlert);
                alertList.AddRange(pLTAlert);

                return alertList.ToArray();
            }
        }

        /// <summary>
        /// Two parallel CBC reagent sets. CbcReagentTypes returns the 6000-prefixed set, and the
        /// other is reached only through M6CbcReagentTypes. Both start with REAGENTTYPE_6000_DS.
        /// </summary>
        private readonly ReagentType[] m60CbcRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6000_DS, ReagentType.REAGENTTYPE_6000_LN, ReagentType.REAGENTTYPE_6000_LH, ReagentType.REAGENTTYPE_6000_FN };
        private readonly ReagentType[] m6CbcRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6000_DS, ReagentType.REAGENTTYPE_6200_LYSE_LN, ReagentType.REAGENTTYPE_6200_LYSE_LH, ReagentType.REAGENTTYPE_6200_DYE_FN };
        public ReagentType[] CbcReagentTypes
        {
            get { return m60CbcRegTypes; }
        }

        public ReagentType[] M6CbcReagentTypes
        {
            get { return m6CbcRegTypes; }
        }

        /// <summary>
        /// Diff reagents follow the same two-set layout: DiffReagentTypes returns the 6000 pair and
        /// M6DiffReagentTypes returns the 6200 pair.
        /// </summary>
        private readonly ReagentType[] m60DiffRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6000_LD, ReagentType.REAGENTTYPE_6000_FD };
        private readonly ReagentType[] m6DiffRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6200_LYSE_LD, ReagentType.REAGENTTYPE_6200_DYE_FD };
        public ReagentType[] DiffReagentTypes
        {
            get { return m60DiffRegTypes; }
        }

        public ReagentType[] M6DiffReagentTypes
        {
            get { return m6DiffRegTypes; }
        }

        /// <summary>
        /// Empty and shared by both ReagentTypes and M6ReagentTypes.
        /// </summary>
        private readonly ReagentType[] nrbcRegTypes = new ReagentType[] { };
        public ReagentType[] NrbcReagentTypes
        {
            get { return nrbcRegTypes; }
        }

        /// <summary>
        /// RetReagentTypes returns the 6000 pair and M6RetReagentTypes returns the 6200 pair.
        /// </summary>
        private readonly ReagentType[] m60RetRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6000_DR, ReagentType.REAGENTTYPE_6000_FR };
        private readonly ReagentType[] m6RetRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6200_DILUENT_DR, ReagentType.REAGENTTYPE_6200_DYE_FR };
        public ReagentType[] RetReagentTypes
        {
            get { return m60RetRegTypes; }
        }

        public ReagentType[] M6RetReagentTypes
        {
            get { return m6RetRegTypes; }
        }

        /// <summary>
        /// In the M6 body-fluid set, REAGENTTYPE_6000_DS stays and only the lyse and dye types are
        /// swapped for 6200 ones. Neither body set is merged into ReagentTypes or M6ReagentTypes.
        /// </summary>
        private readonly ReagentType[] m60BodyRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6000_DS, ReagentType.REAGENTTYPE_6000_LD, ReagentType.REAGENTTYPE_6000_FD };
        private readonly ReagentType[] m6BodyRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6000_DS, ReagentType.REAGENTTYPE_6200_LYSE_LD, ReagentType.REAGENTTYPE_6200_DYE_FD };
        public ReagentType[] BodyReagentTypes
        {
            get { return m60BodyRegTypes; }
        }

        public ReagentType[] M6BodyReagentTypes
        {
            get { return m6BodyRegTypes; }
        }

        /// <summary>
        /// M6000混检时，此接口获取试剂类型为M6000xx的M6000试剂类型集合
        /// </summary>
        public ReagentType[] ReagentTypes
        {
            // Builds a new array from the 6000 CBC, diff, NRBC and RET lists in that order: 4 + 2
            // + 0 + 2 = 8 entries.
            get
            {
                List<ReagentType> regList = new List<ReagentType>();

                regList.AddRange(m60CbcRegTypes);
                regList.AddRange(m60DiffRegTypes);
                regList.AddRange(nrbcRegTypes);
                regList.AddRange(m60RetRegTypes);

                return regList.ToArray();
            }
        }

        /// <summary>
        /// Same order as ReagentTypes but built from the M6 lists, again 4 + 2 + 0 + 2 = 8 entries.
        /// Its first entry is still REAGENTTYPE_6000_DS, taken from m6CbcRegTypes.
        /// </summary>
        public ReagentType[] M6ReagentTypes
        {
            get
            {
                List<ReagentType> regList = new List<ReagentType>();

                regList.AddRange(m6CbcRegTypes);
                regList.AddRange(m6DiffRegTypes);
                regList.AddRange(nrbcRegTypes);
                regList.AddRange(m6RetRegTypes);

                return regList.ToArray();
            }
        }


        /// <summary>
        /// The only mode. The constructor feeds it to the user graph filter, so editing it changes
        /// UserGraphs.
        /// </summary>
        private readonly string[] analyseModes = new string[] { "CDR"};
        public string[] AnalyseModes
        {
            get { return analyseModes; }
        }

        public string[] SystemInnerAnalyseModes
        {
            get { return new string[] { }; }
        }

        /// <summary>
        /// Blood routine QC allows "CD", "CDR" and "R", more modes than AnalyseModes lists. QC
        /// modes are read from this table and not derived from AnalyseModes.
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]> {
            { InstrumentQCChannelType.BloodRoutine , new string[] {"CD", "CDR", "R"} },
            { InstrumentQCChannelType.BodyFluid , new string[] {"CD"} }
        };
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get
            {
                return lJQcAnalyseModes;
            }
        }

        /// <summary>
        /// Includes Ret, RetExt and PltO graph data but no Wnb entry.
        /// </summary>
        private readonly GraphDataType[] graphDataTypes = new GraphDataType[] { GraphDataType.Rbc, GraphDataType.Plt, GraphDataType.Diff, GraphDataType.Ret, GraphDataType.RetExt, GraphDataType.PltO };
        public GraphDataType[] GraphDataTypes { get { return graphDataTypes; } }


        /// <summary>
        /// Blood routine QC counting has only a Manual key, which allows whole blood, tiny whole
        /// blood and prediluent. Looking up Auto or Close in this table finds no key.
        /// </summary>
        private readonly Dictionary<SampleMode, List<BloodMode>> lJBloodRouteQcCountModes = new Dictionary<SampleMode, List<BloodMode>>
         {
             { SampleMode.Manual, new List<BloodMode> { BloodMode.WholeBlood, BloodMode.TinyWholeBlood, BloodMode.Prediluent } }
         };

        /// <summary>
        /// Body-fluid QC: Manual and Close each allow only BodyFluid.
        /// </summary>
        private readonly Dictionary<SampleMode, List<BloodMode>> lJBodyFluidQcCountModes = new Dictionary<SampleMode, List<BloodMode>>
         {
              { SampleMode.Manual, new List<BloodMode> { BloodMode.BodyFluid } },
              { SampleMode.Close, new List<BloodMode>{ BloodMode.BodyFluid } }
          };
        /// <summary>
        /// Returns the shared blood routine or body-fluid table for those two channels; for
        /// example, BloodRoutine gives the one-key Manual table. Any other channel, such as CRP,
        /// gets a new empty dictionary rather than null.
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
