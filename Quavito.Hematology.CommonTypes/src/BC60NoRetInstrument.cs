/*
 * Describes one instrument configuration as a shared singleton. It holds fixed tables of report
 * and research parameter names, abnormal alerts grouped by WBC, RBC and PLT, reagent types,
 * analysis modes, graph data types and quality-control modes. Most tables are readonly arrays or
 * dictionaries built once when the single instance is created, and their getters return those same
 * objects to every caller. ReportParam, Alert and ReagentTypes instead join the per-group arrays
 * into a new array on each read. The constructor derives the user graph table from AnalyseModes,
 * and GetLJQcCountModes picks one of two QC count tables by channel type.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    public class BC60NoRetInstrument : IBloodRoutineInstrument
    {
        /// <summary>
        /// Set in the constructor rather than at declaration because it is derived from
        /// AnalyseModes; it does not change after that.
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;
        /// <summary>
        /// Entries from Bc6000SerialEntries filtered to the two listed instrument types. The field
        /// initializer computes this once per instance, so the getter returns the same array on
        /// every read.
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc6000SerialEntries, new InstrumentType[] { InstrumentType.BC6000, InstrumentType.BC6100 });
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get { return this.bloodModeAnalyseModeCombine; }
        }
        /// <summary>
        /// Private, so Instance is the only way to reach an object. C# runs all instance field
        /// initializers, including analyseModes further down, before this body, so AnalyseModes is
        /// already filled when it is read here.
        /// </summary>
        private BC60NoRetInstrument()
        {
            // Passes the base graph table to FilterMode, together with the list that
            // ExtendToIncludeLisCompatibleModes builds from "C" and "CD", and keeps the returned
            // array.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs, AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
        }
        /// <summary>
        /// Created by the static initializer when the type is first used; the private constructor
        /// keeps it the only instance.
        /// </summary>
        private static BC60NoRetInstrument instance = new BC60NoRetInstrument();
        public static BC60NoRetInstrument Instance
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
        /// CRP and SAA report lists are empty for this configuration, and each read builds a new
        /// empty array.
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
        /// The same array is returned by ReportWBC and copied into ReportParam, so writing into an
        /// element through the getter changes it for every user of the singleton.
        /// </summary>
        private readonly string[] reportWBC = new string[] { "Wbc", "NeuCount", "LymCount", "MonCount", "EosCount", "BasCount", "ImgCount", "NeuPercent", "LymPercent", "MonPercent", "EosPercent", "BasPercent", "ImgPercent" };
        public string[] ReportWBC
        {
            get { return reportWBC; }
        }

        private readonly string[] reportRBC = new string[] { "Rbc", "Hgb", "Hct", "Mcv", "Mch", "Mchc", "RdwCV", "RdwSD" };
        public string[] ReportRBC
        {
            get { return reportRBC; }
        }

        private readonly string[] reportPLT = new string[] { "Plt", "Mpv", "Pdw", "Pct", "Plcc", "Plcr" };
        public string[] ReportPLT
        {
            get { return reportPLT; }
        }

        /// <summary>
        /// Returns a new empty array on each read. ReportParam does not read this getter.
        /// </summary>
        public string[] ReportRET
        {
            get { return new string[] {}; }
        }

        private readonly string[] reportNRBC = new string[] { "NrbcCount", "NrbcPercent" };
        public string[] ReportNRBC
        {
            get { return reportNRBC; }
        }

        /// <summary>
        /// Appends WBC, RBC, PLT and NRBC names in that order into a new array on each read: 13 + 8
        /// + 6 + 2 = 29 names, from "Wbc" first to "NrbcPercent" last. Research and body-fluid
        /// names are not included.
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                List<string> paramList = new List<string>();

                paramList.AddRange(reportWBC);
                paramList.AddRange(reportRBC);
                paramList.AddRange(reportPLT);
                paramList.AddRange(reportNRBC);

                return paramList.ToArray();
            }
        }

        /// <summary>
        /// Research-only names, kept out of ReportParam.
        /// </summary>
        private readonly string[] researchParam = new string[] { "HfcCount", "HfcPercent", "PltI", "WbcD", "WbcN", "InRCount", "InRPercent", "PdwSD", "MicCount", "MicPercent", "MacCount", "MacPercent", "TncD", "ImeCount", "ImePercent", "H_NRPercent", "L_NRPercent" , "Nlr" , "Plr" , "TncN"};
        public string[] ResearchParam
        {
            get { return researchParam; }
        }

        /// <summary>
        /// Body-fluid names. This report list and the research list below are exposed separately,
        /// and neither is merged into ReportParam.
        /// </summary>
        private readonly string[] reportBodyParam = new string[] { "WbcBf", "RbcBf", "MnCount", "MnPercent", "PmnCount", "PmnPercent", "TncbfCount" };
        public string[] ReportBodyParam
        {
            get { return reportBodyParam; }
        }

        private readonly string[] researchBodyParam = new string[] { "EosbfCount", "EosbfPercent", "NeuCountbf", "NeuPerbf", "HfbfCount", "HfbfPercent", "RbcbfR", "LybfCount", "LybfPercent", "MobfCount", "MobfPercent" };
        public string[] ResearchBodyParam
        {
            get { return researchBodyParam; }
        }

        /// <summary>
        /// The WBC alert group, first of the three arrays that Alert joins.
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert = new AbnormalAlert[] {
                                                        AbnormalAlert.AspirationError, AbnormalAlert.AspirationAbnormal, AbnormalAlert.SystError, AbnormalAlert.StatusAbn,
                                                        AbnormalAlert.WnbAnalysisAbn, AbnormalAlert.DiffChannelError, AbnormalAlert.Pancytopenia, AbnormalAlert.RbcLyseResist, 
                                                        AbnormalAlert.WbcScatterAbnormal, AbnormalAlert.WnbScatterAbnormal, AbnormalAlert.Blasts, AbnormalAlert.LymphoBlasts, 
                                                        AbnormalAlert.ImmatureGran, AbnormalAlert.AtypicalLym, AbnormalAlert.AbnNrbc, AbnormalAlert.LeftShift, AbnormalAlert.NrbcPresent, AbnormalAlert.WbcFragments,
                                                        AbnormalAlert.LipidParticles, AbnormalAlert.Basophilia, AbnormalAlert.Eosinophilia, AbnormalAlert.Monocytosis, AbnormalAlert.Lymphocytosis, AbnormalAlert.Lymphopenia,
                                                        AbnormalAlert.Neutrophilia, AbnormalAlert.Neutropenia, AbnormalAlert.WbcfLeukocytosis,AbnormalAlert.WbcLeukocypenia
                                                        };
        public AbnormalAlert[] WBCAlert
        {
            get { return wBCAlert; }
        }

        private readonly AbnormalAlert[] rBCAlert = new AbnormalAlert[] { 
                                                        AbnormalAlert.Clog, AbnormalAlert.HgbCHError, AbnormalAlert.RbcChannelError, AbnormalAlert.RbcCHError, AbnormalAlert.HgbInterfere, 
                                                        AbnormalAlert.RbcAgglutination, AbnormalAlert.InfectedRbc, AbnormalAlert.Dimorphologic, AbnormalAlert.RbcHist, 
                                                        AbnormalAlert.Anisocytosis, AbnormalAlert.Hypochromia, AbnormalAlert.IronDeficiency, AbnormalAlert.Macrocytosis, AbnormalAlert.Microcytosis,
                                                        AbnormalAlert.Anemia, AbnormalAlert.Erythrocytosis
                                                        };
        public AbnormalAlert[] RBCAlert
        {
            get { return rBCAlert; }
        }

        private readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[] { 
                                                        AbnormalAlert.PltChannelError, AbnormalAlert.PltClump, AbnormalAlert.PltScatter, AbnormalAlert.PltHist, AbnormalAlert.Thrombocytosis,
                                                        AbnormalAlert.Thrombocytopenia
                                                        };
        public AbnormalAlert[] PLTAlert
        {
            get { return pLTAlert; }
        }

        
        /// <summary>
        /// Builds a new array on each read from the WBC, RBC and PLT alerts, in that order. Nothing
        /// is de-duplicated, so an alert listed in two groups would appear twice.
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
        /// DS is also in bodyRegTypes. The two lists are read independently.
        /// </summary>
        private readonly ReagentType[] cbcRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6000_DS, ReagentType.REAGENTTYPE_6000_LN, ReagentType.REAGENTTYPE_6000_LH, ReagentType.REAGENTTYPE_6000_FN };
        public ReagentType[] CbcReagentTypes
        {
            get { return cbcRegTypes; }
        }

        private readonly ReagentType[] diffRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6000_LD, ReagentType.REAGENTTYPE_6000_FD };
        public ReagentType[] DiffReagentTypes
        {
            get { return diffRegTypes; }
        }

        /// <summary>
        /// The NRBC and RET reagent lists are empty. ReagentTypes still appends them, and they add
        /// nothing.
        /// </summary>
        private readonly ReagentType[] nrbcRegTypes = new ReagentType[] { };
        public ReagentType[] NrbcReagentTypes
        {
            get { return nrbcRegTypes; }
        }

        private readonly ReagentType[] retRegTypes = new ReagentType[] { };
        public ReagentType[] RetReagentTypes
        {
            get { return retRegTypes; }
        }

        private readonly ReagentType[] bodyRegTypes = new ReagentType[] { ReagentType.REAGENTTYPE_6000_DS, ReagentType.REAGENTTYPE_6000_LD, ReagentType.REAGENTTYPE_6000_FD };
        public ReagentType[] BodyReagentTypes
        {
            get { return bodyRegTypes; }
        }

        /// <summary>
        /// Builds a new array on each read from CBC, then diff, then the empty NRBC and RET lists,
        /// giving 4 + 2 + 0 + 0 = 6 entries. BodyReagentTypes is not merged in, so DS appears once.
        /// </summary>
        public ReagentType[] ReagentTypes
        {
            get
            {
                List<ReagentType> regList = new List<ReagentType>();

                regList.AddRange(cbcRegTypes);
                regList.AddRange(diffRegTypes);
                regList.AddRange(nrbcRegTypes);
                regList.AddRange(retRegTypes);

                return regList.ToArray();
            }
        }


        /// <summary>
        /// The constructor feeds this list into the user graph filter, so changing it changes
        /// UserGraphs.
        /// </summary>
        private readonly string[] analyseModes = new string[] { "C", "CD"};
        public string[] AnalyseModes
        {
            get { return analyseModes; }
        }

        public string[] SystemInnerAnalyseModes
        {
            get { return new string[] { }; }
        }

        private readonly GraphDataType[] graphDataTypes = new GraphDataType[] { GraphDataType.Rbc, GraphDataType.Plt, GraphDataType.Diff, GraphDataType.Wnb };
        public GraphDataType[] GraphDataTypes { get { return graphDataTypes; } }

        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get
            {
                return lJQcAnalyseModes;
            }
        }
        /// <summary>
        /// Both QC channels map to the single mode "CD". This table is kept separately and is not
        /// derived from AnalyseModes.
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]> {
            { InstrumentQCChannelType.BloodRoutine , new string[] {"CD"} },
            { InstrumentQCChannelType.BodyFluid ,new string[] {"CD"} }
        };

        /// <summary>
        /// Blood routine QC count modes keyed by sample mode. Auto allows only whole blood, Manual
        /// allows tiny whole blood and prediluent, and Close allows all three.
        /// </summary>
        private readonly Dictionary<SampleMode, List<BloodMode>> lJBloodRouteQcCountModes = new Dictionary<SampleMode, List<BloodMode>>
        {
             {SampleMode.Auto, new List<BloodMode> { BloodMode.WholeBlood } },
             { SampleMode.Manual, new List<BloodMode> { BloodMode.TinyWholeBlood, BloodMode.Prediluent } },
             { SampleMode.Close, new List<BloodMode>{ BloodMode.WholeBlood,BloodMode.TinyWholeBlood, BloodMode.Prediluent } } 
         };

        /// <summary>
        /// Body-fluid QC has no Auto key; Manual and Close each allow only BodyFluid.
        /// </summary>
        private readonly Dictionary<SampleMode, List<BloodMode>> lJBodyFluidQcCountModes = new Dictionary<SampleMode, List<BloodMode>>
         {
              { SampleMode.Manual, new List<BloodMode> { BloodMode.BodyFluid } },
              { SampleMode.Close, new List<BloodMode>{ BloodMode.BodyFluid } }
          };

        /// <summary>
        /// Compares the channel with the two known values in turn and returns the matching shared
        /// table; for example, BodyFluid yields the two-key table above. Any other channel gets a
        /// new empty dictionary, so callers never receive null.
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
