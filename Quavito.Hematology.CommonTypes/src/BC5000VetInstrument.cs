/*
 * Describes a BC5000 veterinary blood-count analyzer setup as a single shared object. It lists
 * report parameters and alerts in WBC, RBC and PLT groups, two reagent sets (fields prefixed m60
 * and m6), one analysis mode "CD", four graph types and Levey-Jennings QC count modes for
 * whole-blood and body-fluid channels. The group getters return the stored arrays themselves,
 * while ReportParam, Alert, ReagentTypes and M6ReagentTypes join groups into a new array on each
 * call, in a fixed order. The instance is built when the type is first initialized, and the
 * constructor narrows the shared graph and mode-combination tables to BC5000_VET.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public class BC5000VetInstrument : IBloodRoutineInstrument, IInstrument, IUserGraphVisitor
    {
        /// <summary>
        /// The only instance; with no access modifier the constructor is private, so callers use
        /// Instance.
        /// </summary>
        private static BC5000VetInstrument instance = new BC5000VetInstrument();

        /// <summary>
        /// Both arrays are readonly and are set only in the constructor.
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;


        #region report and research parameters

        #region WBC参数范围

        /// <summary>
        /// WBC names come first in ReportParam.
        /// </summary>
        private readonly string[] reportWBC = new string[] { "Wbc", "NeuCount", "LymCount", "MonCount", "EosCount", "BasCount", "NeuPercent", "LymPercent", "MonPercent", "EosPercent", "BasPercent" };
        #endregion

        #region RBC参数范围

        private readonly string[] reportRBC = new string[] { "Rbc", "Hgb", "Hct", "Mcv", "Mch", "Mchc", "RdwCV", "RdwSD" };

        #region RET参数范围

        /// <summary>
        /// Empty, and ReportParam does not include the RET or NRBC lists, so no RET results are
        /// reported.
        /// </summary>
        private readonly string[] reportRET = new string[] { };
        #endregion

        #region NRBC参数范围

        private readonly string[] reportNRBC = new string[] { };
        #endregion
        #endregion

        #region PLT参数范围

        private readonly string[] reportPLT = new string[] { "Plt", "Mpv", "Pdw", "Pct" };

        #endregion


        #region 研究参数

        /// <summary>
        /// The research and body-fluid parameter arrays below are all empty, but they are still
        /// stored and returned as real arrays.
        /// </summary>
        private readonly string[] researchParam = new string[] { };
        #endregion

        #region BodyReport 参数
        private readonly string[] reportBodyParam = new string[] { };
        #endregion

        #region BodyResearch 参数
        private readonly string[] researchBodyParam = new string[] { };
        #endregion
        #region 报警

        #region WBC报警

        /// <summary>
        /// WBC alerts, 29 entries; Alert puts them first.
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert = new AbnormalAlert[]
        {
            AbnormalAlert.SystError,
            AbnormalAlert.StatusAbn,
            AbnormalAlert.AspirationLack,
            AbnormalAlert.AspirationError,
            AbnormalAlert.Pancytopenia,
            AbnormalAlert.AspirationAbnormal,            
            AbnormalAlert.DiffChannelError,
            AbnormalAlert.WbcScatterAbnormal,
            AbnormalAlert.WnbAnalysisAbn,
            AbnormalAlert.WnbScatterAbnormal,
            AbnormalAlert.RbcLyseResist,
            AbnormalAlert.Blasts,
            AbnormalAlert.LymphoBlasts,
            AbnormalAlert.ImmatureGran,
            AbnormalAlert.AtypicalLym,
            AbnormalAlert.AbnNrbc,
            AbnormalAlert.LeftShift,
            AbnormalAlert.WbcFragments,
            AbnormalAlert.LipidParticles,
            AbnormalAlert.NrbcPresent,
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
        #endregion

        #region RBC报警

        /// <summary>
        /// RBC alerts, 22 entries, placed after the WBC alerts in Alert.
        /// </summary>
        private readonly AbnormalAlert[] rBCAlert = new AbnormalAlert[]
        { 
            AbnormalAlert.RbcCHError,
            AbnormalAlert.Clog,  
            AbnormalAlert.HgbCHError,
            AbnormalAlert.RetChannelError,
            AbnormalAlert.RetScatterAbnormal,
            AbnormalAlert.RbcChannelError,
            AbnormalAlert.HgbInterfere,
            AbnormalAlert.RbcAgglutination,
            AbnormalAlert.Fragments,
            AbnormalAlert.Dimorphologic,
            AbnormalAlert.RbcHist,
            AbnormalAlert.Anisocytosis,
            AbnormalAlert.Hypochromia,
            AbnormalAlert.IronDeficiency,
            AbnormalAlert.Macrocytosis,
            AbnormalAlert.Microcytosis,
            AbnormalAlert.Anemia,
            AbnormalAlert.Erythrocytosis,
            AbnormalAlert.Reticulocytosis,
            AbnormalAlert.InfectedRbc, 
            
            AbnormalAlert.RbcHighMCHC,
            AbnormalAlert.RbcLowMCHC
        };
        #endregion

        #region PLT报警

        /// <summary>
        /// PLT alerts, 7 entries, placed last in Alert.
        /// </summary>
        private readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[]
        {
            AbnormalAlert.PltChannelError,
            AbnormalAlert.PltoCHError,
            AbnormalAlert.PltClump,
            AbnormalAlert.PltScatter,
            AbnormalAlert.PltHist,
            AbnormalAlert.Thrombocytosis,
            AbnormalAlert.Thrombocytopenia
        };
        #endregion
 

        #endregion

        #region ReagentTypes

        #region BC5000VET LH试剂

        /// <summary>
        /// The m60 blood-count reagents, used by CbcReagentTypes and as the first group in
        /// ReagentTypes.
        /// </summary>
        private readonly ReagentType[] m60CbcRegTypes = new ReagentType[]{
            ReagentType.REAGENTTYPE_6000_DS,
            ReagentType.REAGENTTYPE_6000_LN,
            ReagentType.REAGENTTYPE_6000_LH,
            ReagentType.REAGENTTYPE_6000_FN};

        #region BC5000VET LH试剂

        /// <summary>
        /// The m6 blood-count counterpart. It shares the REAGENTTYPE_6000_DS diluent with the m60
        /// set but uses the 6200 lyse and dye types.
        /// </summary>
        private readonly ReagentType[] m6CbcRegTypes = new ReagentType[]{
              ReagentType.REAGENTTYPE_6000_DS,
              ReagentType.REAGENTTYPE_6200_LYSE_LN,
              ReagentType.REAGENTTYPE_6200_LYSE_LH,
              ReagentType.REAGENTTYPE_6200_DYE_FN};

        #endregion
        #endregion
        #region 白细胞5分类检测试剂

        /// <summary>
        /// The m60 differential reagents, the second group in ReagentTypes.
        /// </summary>
        private readonly ReagentType[] m60DiffRegTypes = new ReagentType[]{
                                                                              ReagentType.REAGENTTYPE_6000_LD,
                                                                              ReagentType.REAGENTTYPE_6000_FD};
        #endregion
        #region 白细胞5分类检测试剂
        /// <summary>
        /// The m6 differential reagents, the second group in M6ReagentTypes.
        /// </summary>
        private readonly ReagentType[] m6DiffRegTypes = new ReagentType[]{
                                                                              ReagentType.REAGENTTYPE_6200_LYSE_LD,
                                                                              ReagentType.REAGENTTYPE_6200_DYE_FD};

        #endregion
        #region nRBC检测试剂
        /// <summary>
        /// Empty, yet appended to both combined reagent lists, where it adds nothing.
        /// </summary>
        private readonly ReagentType[] nrbcRegTypes = new ReagentType[] { };


        #endregion

        #region BC5000试剂

        /// <summary>
        /// The m60 RET reagents, the last group in ReagentTypes.
        /// </summary>
        private readonly ReagentType[] m60RetRegTypes = new ReagentType[]{
                                                                      ReagentType.REAGENTTYPE_6000_DR,
                                                                      ReagentType.REAGENTTYPE_6000_FR};

        #endregion

        #region M6试剂

        /// <summary>
        /// The m6 RET reagents, the last group in M6ReagentTypes.
        /// </summary>
        private readonly ReagentType[] m6RetRegTypes = new ReagentType[]{
                                                                      ReagentType.REAGENTTYPE_6200_DILUENT_DR,
                                                                      ReagentType.REAGENTTYPE_6200_DYE_FR};

        #endregion

        #region BC5000试剂
        /// <summary>
        /// The m60 body-fluid reagents are not part of ReagentTypes; only BodyReagentTypes returns
        /// them.
        /// </summary>
        private readonly ReagentType[] m60BodyRegTypes = new ReagentType[]{ReagentType.REAGENTTYPE_6000_DS,
                                                            ReagentType.REAGENTTYPE_6000_LD,
                                                            ReagentType.REAGENTTYPE_6000_FD};

        #endregion

        #region M6试剂
        /// <summary>
        /// The m6 body-fluid set keeps the 6000_DS diluent and swaps in the 6200 lyse and dye; only
        /// M6BodyReagentTypes returns it.
        /// </summary>
        private readonly ReagentType[] m6BodyRegTypes = new ReagentType[]{ReagentType.REAGENTTYPE_6000_DS,
                                                            ReagentType.REAGENTTYPE_6200_LYSE_LD,
                                                            ReagentType.REAGENTTYPE_6200_DYE_FD};

        #endregion


        #endregion
        

        /// <summary>
        /// The only analysis mode; lJQcAnalyseModes maps the BloodRoutine QC channel to the same
        /// "CD" name.
        /// </summary>
        private readonly string[] analyseModes = new string[] {"CD"};
        public string[] AnalyseModes
        {
            get { return analyseModes; }
        }

        public string[] SystemInnerAnalyseModes
        {
            get { return new string[] {}; }
        }

        /// <summary>
        /// These four types are also returned by ReportGraphDataTypes.
        /// </summary>
        private readonly GraphDataType[] graphDataTypes = new GraphDataType[]
                                                              {
                                                                  GraphDataType.Wbc, 
                                                                  GraphDataType.Rbc,
                                                                  GraphDataType.Plt,
                                                                  GraphDataType.Diff
                                                              };

        #region LJ全血质控模式手动/nr/0
        /// <summary>
        /// Whole-blood QC runs in manual sampling only, with whole blood or prediluted samples.
        /// </summary>
        private readonly Dictionary<SampleMode, List<BloodMode>> lJBloodRouteQcCountModes = new Dictionary
            <SampleMode, List<BloodMode>>
                                                                                               {
                                                                                                   {
                                                                                                       SampleMode.Manual,
                                                                                                       new List
                                                                                                           <BloodMode>
                                                                                                           {
                                                                                                               BloodMode
                                                                                                                   .
                                                                                                                   WholeBlood
                                                    ,BloodMode
                                                    .
                                                    Prediluent
                                                                                                           }
                                                                                                       }
                                                                                               };
        #endregion


        #region LJ体液质控模式/nr/0
        /// <summary>
        /// Left empty, so body-fluid QC gets no sampling or blood modes, though it still receives
        /// this shared dictionary.
        /// </summary>
        private readonly Dictionary<SampleMode, List<BloodMode>> lJBodyFluidQcCountModes = new Dictionary
            <SampleMode, List<BloodMode>>
            {
               
            };
        #endregion

        /// <summary>
        /// Passes AnalyseModes through ExtendToIncludeLisCompatibleModes before filtering the
        /// BC5000 VET graph table, so the filter uses that longer mode list rather than "CD" alone.
        /// Field initializers have already run, so analyseModes is set here.
        /// </summary>
        BC5000VetInstrument()
        {
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc5000VetGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
            // Keeps only the BC5000 VET series entries whose instrument type is BC5000_VET.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(
                InstrumentModeCombine.Bc5000VetSerialEntries, new[]
                                                                  {
                                                                      InstrumentType.BC5000_VET
                                                                  });
        }

        #endregion

        #region IInstrument 成员

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get { return bloodModeAnalyseModeCombine; }
        }

        public static BC5000VetInstrument Instance
        {
            get { return instance; }
        }

        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }
        #endregion

        #region IReportInstrument 成员
        public string[] CRPReportParam
        {
            get { return new string[] { }; }
        }

        #endregion

        #region 血清淀粉样蛋白报告参数项目
        public string[] SAAReportParam
        {
            get { return new string[] { }; }
        }
        #endregion BC5000CAB

        #region IBloodRoutineInstrument 成员

        public string[] ReportWBC
        {
            get { return reportWBC; }
        }

        public string[] ReportRBC
        {
            get { return reportRBC; }
        }

        public string[] ReportPLT
        {
            get { return reportPLT; }
        }

        public string[] ReportRET
        {
            get { return reportRET; }
        }

        public string[] ReportNRBC
        {
            get { return reportNRBC; }
        }

        /// <summary>
        /// Builds a new array on each call: 11 WBC, then 8 RBC, then 4 PLT names, 23 in all. The
        /// empty RET and NRBC lists are left out.
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                List<string> retList = new List<string>();
                retList.AddRange(reportWBC);
                retList.AddRange(reportRBC);
                retList.AddRange(reportPLT);
                return retList.ToArray();
            }
        }

        public string[] ResearchParam
        {
            get { return researchParam; }
        }
        #region BodyReport参数

        public string[] ReportBodyParam
        {
            get { return reportBodyParam; }
        }
        #endregion

        #region BodyResearch参数

        public string[] ResearchBodyParam
        {
            get { return researchBodyParam; }
        }
        #endregion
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
        /// Joins the groups into a new array on each call, in WBC, RBC, PLT order: 29 + 22 + 7 = 58
        /// alerts. It does not remove duplicates.
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                List<AbnormalAlert> retList = new List<AbnormalAlert>();
                retList.AddRange(wBCAlert);
                retList.AddRange(rBCAlert);
                retList.AddRange(pLTAlert);
                return retList.ToArray();
            }
        }



        public GraphDataType[] GraphDataTypes
        {
            get { return graphDataTypes; }
        }

        #endregion

        #region ILJQcControlPolicy
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary
            <InstrumentQCChannelType, string[]>
        {
            {
                InstrumentQCChannelType.BloodRoutine,
                new string[] { "CD" }
            }
        };
        /// <summary>
        /// Only the BloodRoutine channel has an analysis mode; any other channel has no entry here.
        /// </summary>
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get { return lJQcAnalyseModes; }
        }

        /// <summary>
        /// Joins the m60 groups in the order CBC, differential, NRBC, RET into a new array: 4 + 2 +
        /// 0 + 2 = 8 reagents. The body-fluid set is not included.
        /// </summary>
        public ReagentType[] ReagentTypes
        {
            get
            {
                List<ReagentType> retList = new List<ReagentType>();
                retList.AddRange(m60CbcRegTypes);
                retList.AddRange(m60DiffRegTypes);
                retList.AddRange(nrbcRegTypes);
                retList.AddRange(m60RetRegTypes);
                return retList.ToArray();
            }
        }

        #region M6试剂
        /// <summary>
        /// Same join for the m6 reagents, also 8 entries. It shares the NRBC array with
        /// ReagentTypes, and both are empty.
        /// </summary>
        public ReagentType[] M6ReagentTypes
        {
            get
            {
                List<ReagentType> retList = new List<ReagentType>();
                retList.AddRange(m6CbcRegTypes);
                retList.AddRange(m6DiffRegTypes);
                retList.AddRange(nrbcRegTypes);
                retList.AddRange(m6RetRegTypes);
                return retList.ToArray();
            }
        }
        #endregion
        /// <summary>
        /// The plain per-group getters return the m60 arrays; the M6-prefixed ones return the m6
        /// arrays.
        /// </summary>
        public ReagentType[] CbcReagentTypes
        {
            get { return m60CbcRegTypes; }
        }
        #region M6试剂
        public ReagentType[] M6CbcReagentTypes
        {
            get { return m6CbcRegTypes; }
        }
        #endregion

        public ReagentType[] DiffReagentTypes
        {
            get { return m60DiffRegTypes; }
        }
        #region M6试剂
        public ReagentType[] M6DiffReagentTypes
        {
            get { return m6DiffRegTypes; }
        }
        #endregion
        public ReagentType[] NrbcReagentTypes
        {
            get { return nrbcRegTypes; }
        }
        public ReagentType[] RetReagentTypes
        {
            get { return m60RetRegTypes; }
        }

        #region M6试剂
        public ReagentType[] M6RetReagentTypes
        {
            get { return m6RetRegTypes; }
        }
        #endregion

        public ReagentType[] BodyReagentTypes
        {
            get { return m60BodyRegTypes; }
        }

        #region M6试剂
        public ReagentType[] M6BodyReagentTypes
        {
            get { return m6BodyRegTypes; }
        }
        #endregion
        /// <summary>
        /// Compares by equality, not by flags. BloodRoutine gets the shared manual whole-blood map,
        /// BodyFluid gets the shared empty map, and any other channel gets a new empty dictionary.
        /// </summary>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
            {
                return  lJBloodRouteQcCountModes;
            }else if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
            {
                return  lJBodyFluidQcCountModes;
            }
            else
            {
                return new Dictionary<SampleMode, List<BloodMode>>();
            }
         
        }

        #endregion
        #region GraphDataTypes
        /// <summary>
        /// A new empty array on each call, so no research graphs are shown.
        /// </summary>
        public GraphDataType[] ReseachGraphDataTypes
        {
            get
            {
                return new GraphDataType[0];
            }
        }

        /// <summary>
        /// The same stored array as GraphDataTypes, so reports show the WBC, RBC, PLT and
        /// differential graphs.
        /// </summary>
        public GraphDataType[] ReportGraphDataTypes
        {
            get
            {
                return graphDataTypes;
            }
        }
         
        #endregion
    }
}
