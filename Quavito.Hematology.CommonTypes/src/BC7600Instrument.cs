/*
 * Describes two analyzer models, BC7600NCS and BC7600NRCS, as singletons. Each reports which
 * result parameters, research parameters, alarms, analysis modes, graph types, reagent types and
 * LJ QC modes it supports. Each class mixes its own fixed arrays with lists inherited from
 * BC7500SeriesBase. Simple getters hand back a stored array, while composite getters such as
 * ReportParam, Alert and AnalyseModes build a new array on each call by appending parts in a fixed
 * order. The constructor runs once, through the static instance field, and derives the user-graph
 * list and the blood-mode combinations, so those two results stay fixed for the life of the
 * process.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 机器描述类, BC所有仪器
    /// </summary>
    public sealed class BC7600NCSInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {
        /// <summary>
        /// Private, so the static field below is the only place an instance is made. The
        /// constructor reads AnalyseModes, which depends on the instance field analyseModes; C#
        /// runs instance field initializers before the constructor body, so that array is already
        /// filled when this code runs.
        /// </summary>
        private BC7600NCSInstrument()
        {
            // The modes handed to FilterMode are this model's AnalyseModes after passing through
            // ExtendToIncludeLisCompatibleModes, so adding a name to analyseModes changes which
            // base user graphs are kept. The filter runs once here, and every later read of
            // UserGraphs returns this same array.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));

            // Keeps only the entries of the shared 73CS/75CS/76CS table that are tagged BC7600NCS;
            // the result is stored once and served by BloodModeAnalyseModeEntries.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc73CS_75CS_76CSSerialEntries,
                new InstrumentType[] { InstrumentType.BC7600NCS });

        }

        /// <summary>
        /// Returns the stored array itself, not a copy, as do the other single-field getters in
        /// this class. Because the object is a singleton, an element written by one caller is seen
        /// by every later caller.
        /// </summary>
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get
            {
                return bloodModeAnalyseModeCombine;
            }
        }

        /// <summary>
        /// BC7600NCS实例
        /// </summary>
        public static BC7600NCSInstrument Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// The static initializer creates the single instance the first time the type is used; it
        /// runs the constructor above, and Instance returns this object on every read.
        /// </summary>
        private static readonly BC7600NCSInstrument instance = new BC7600NCSInstrument();
        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }
        private readonly AnalyzeUserGraphsEntry[] userGraphs;

        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        /// <summary>
        /// 结果参数 - CRP
        /// </summary>
        private readonly string[] reportCrp = new string[]{"Crp","HSCrp","ConCrp"}; 

        /// <summary>
        /// 结果参数 - SAA
        /// </summary>
        private readonly string[] reportSaa = new string[] { "SAA" }; 

        #region IInstrument 接口实现 - 结果参数

        /// <summary>
        /// CRP结果参数
        /// </summary>
        public string[] CRPReportParam
        {
            get { return reportCrp; }
        }


        /// <summary>
        /// SAA结果参数
        /// </summary>
        public string[] SAAReportParam
        {
            get { return reportSaa; }
        }

        /// <summary>
        ///  白细胞结果
        /// </summary>
        public string[] ReportWBC
        {
            get { return BaseReportWBC; }
        }

        /// <summary>
        /// 红细胞结果
        /// </summary>
        public string[] ReportRBC
        {
            get { return BaseReportRBC; }
        }

        /// <summary>
        /// 血小板结果
        /// </summary>
        public string[] ReportPLT
        {
            get { return BaseReportPLT; }
        }

        /// <summary>
        /// 网织红结果
        /// </summary>
        public string[] ReportRET
        {
            // This model reports no reticulocyte results. Each call returns a new empty array
            // rather than null, so callers can concatenate or iterate it without a null check.
            get { return new string[] { }; }
        }

        /// <summary>
        /// 有核红结果参数
        /// </summary>
        private readonly string[] reportNRBC = new string[]{"NrbcCount",
                                                                   "NrbcPercent"
                                                                   };
        public string[] ReportNRBC
        {
            get { return reportNRBC; }
        }
        /// <summary>
        /// 全血结果项目
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                // The list is built in the order WBC, RBC, PLT from the base lists, then NRBC, CRP
                // and SAA. There is no RET block, and nothing removes duplicates, so a name
                // present in two parts appears twice. Beyond the three base lists it adds 2 + 3 +
                // 1 = 6 names, and it is a new array on every read.
                List<string> list = new List<string>();
                list.AddRange(BaseReportWBC);
                list.AddRange(BaseReportRBC);
                list.AddRange(BaseReportPLT);
                // Reads the ReportNRBC property rather than the field; both give the same two
                // names, NrbcCount and NrbcPercent.
                list.AddRange(ReportNRBC);
                list.AddRange(reportCrp);
                list.AddRange(reportSaa);

                return list.ToArray();
            }
        }

        #endregion

        #region IBloodRoutineInstrument接口实现 - 研究参数

        /// <summary>
        /// NCSR研究参数
        /// </summary>
        private readonly string[] reaserchParams = new string[]{
                    "H_NRPercent",
                    "L_NRPercent",
                    "WbcN",
                    "TncN",
                    "SAACRP"
                };

        /// <summary>
        /// 全血研究参数
        /// </summary>
        public string[] ResearchParam
        {
            get
            {
                // The base research parameters come first, then this model's five names ending in
                // SAACRP. A new array is built on each call.
                List<string> list = new List<string>();
                list.AddRange(BaseResearchParam);
                list.AddRange(reaserchParams);

                return list.ToArray();
            }
        }

        /// <summary>
        /// 体液结果参数
        /// </summary>
        public string[] ReportBodyParam { get { return BaseReportBodyParam; } }

        /// <summary>
        /// 体液研究参数
        /// </summary>
        public string[] ResearchBodyParam { get { return BaseResearchBodyParam; } }


        #endregion

        #region IBloodRoutineInstrument接口实现 - 报警

        /// <summary>
        /// 白细胞报警提示
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert = new AbnormalAlert[]{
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
        /// 白细胞报警提示
        /// </summary>
        public AbnormalAlert[] WBCAlert { get { return wBCAlert; } }

        /// <summary>
        /// 红细胞报警提示
        /// </summary>
        private readonly AbnormalAlert[] rBCAlert = new AbnormalAlert[]{
            AbnormalAlert.Clog,
            AbnormalAlert.HgbCHError,
            AbnormalAlert.RbcChannelError,
            AbnormalAlert.RbcCHError,
            AbnormalAlert.HgbInterfere,
            AbnormalAlert.RbcAgglutination,
            AbnormalAlert.InfectedRbc,
            AbnormalAlert.Dimorphologic,
            AbnormalAlert.RbcHist,
            AbnormalAlert.Anisocytosis,
            AbnormalAlert.Hypochromia,
            AbnormalAlert.IronDeficiency,
            AbnormalAlert.Macrocytosis,
            AbnormalAlert.Microcytosis,
            AbnormalAlert.Anemia,
            AbnormalAlert.Erythrocytosis
        };

        /// <summary>
        /// 红细胞报警提示
        /// </summary>
        public AbnormalAlert[] RBCAlert { get { return rBCAlert; } }

        /// <summary>
        /// 血小板报警提示
        /// </summary>
        private readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[]{
            AbnormalAlert.PltChannelError,
            AbnormalAlert.PltClump,
            AbnormalAlert.PltScatter,
            AbnormalAlert.PltHist,
            AbnormalAlert.Thrombocytosis,
            AbnormalAlert.Thrombocytopenia
        };
        /// <summary>
        /// 血小板报警提示
        /// </summary>
        public AbnormalAlert[] PLTAlert { get { return pLTAlert; } }

        /// <summary>
        /// CRP报警提示
        /// </summary>
        private readonly AbnormalAlert[] crpAlert = new AbnormalAlert[]{
            AbnormalAlert.CrpAspirationLack,
            AbnormalAlert.CrpCHError,
            AbnormalAlert.CrpHctInput,
            AbnormalAlert.CrpNeedCali
           
        };

        /// <summary>
        /// SAA报警提示
        /// </summary>
        private readonly AbnormalAlert[] saaAlert = new AbnormalAlert[]{
            AbnormalAlert.SaaCHError
          
        };

        public AbnormalAlert[] Alert
        {
            get
            {
                // Alarms are appended in the order CRP (4), SAA (1), WBC (28), RBC (16) and PLT
                // (6), giving 55 entries. Unlike WBCAlert, RBCAlert and PLTAlert, this is rebuilt
                // on each read, so two reads are equal in content but are different array objects.
                List<AbnormalAlert> list = new List<AbnormalAlert>();
                list.AddRange(crpAlert);
                list.AddRange(saaAlert);
                list.AddRange(wBCAlert);
                list.AddRange(rBCAlert);
                list.AddRange(pLTAlert);
                return list.ToArray();
            }
        }

        #endregion

        #region IInstrument接口实现 - 分析模式

        /// <summary>
        /// 分析模式
        /// </summary>
        private readonly string[] analyseModes = new string[]{
                                                                 "CRP",
                                                                 "SAA" };
        public string[] AnalyseModes
        {
            get
            {
                // The base modes come first, then CRP and SAA. The constructor filters user graphs
                // by this result, so what is listed here also decides which user graphs the
                // instance exposes.
                List<string> list = new List<string>();
                list.AddRange(BaseAnalyseModes);
                list.AddRange(analyseModes);
                return list.ToArray();
            }
        }
        /// <summary>
        /// "SAAD" is kept out of AnalyseModes, so it does not reach the user-graph filter in the
        /// constructor and is not part of the analysis-mode list.
        /// </summary>
        private readonly string[] systemInnerAnalyseModes = new[] { "SAAD" };
        public string[] SystemInnerAnalyseModes
        {
            get
            {
                return this.systemInnerAnalyseModes;
            }
        }

        #endregion

        #region IInstrument接口实现 - 样本信息道图类型项

        /// <summary>
        /// This model adds no graph types of its own, so the base array is returned directly rather
        /// than copied.
        /// </summary>
        public GraphDataType[] GraphDataTypes { get { return BaseGraphDataTypes; } }

        #endregion

        #region IInstrument接口实现 - 试剂类型
        /// <summary>
        /// 支持的所有试剂
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                // Appends the CBC reagents of the NRBC variant, then the Diff reagents. No RET
                // reagents are included, which matches the empty RetReagentTypes below.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(m60CbcRegTypesNrbc);
                list.AddRange(m60DiffRegTypes);
                return list.ToArray();
            }
        }


        /// <summary>
        /// CBC所有试剂
        /// </summary>
        public override ReagentType[] CbcReagentTypes
        {
            get
            {
                return m60CbcRegTypesNrbc;
            }
        }

        /// <summary>
        /// Diff试剂类型列表
        /// </summary>
        public override ReagentType[] DiffReagentTypes
        {
            get
            {
                return m60DiffRegTypes;
            }
        }

        /// <summary>
        /// 网织红试剂类型列表
        /// </summary>
        public override ReagentType[] RetReagentTypes
        {
            get
            {
                // This model has no reticulocyte reagents. A new empty array is returned on each
                // call, never null.
                return new ReagentType[] { };
            }
        }

        /// <summary>
        /// 所有的试剂
        /// </summary>        
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // Built the same way as ReagentTypes, from the m6 CBC (NRBC variant) and Diff
                // lists, with no RET part.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(m6CbcRegTypesNrbc);
                list.AddRange(m6DiffRegTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        /// CBC所有试剂
        /// </summary>
        public override ReagentType[] M6CbcReagentTypes
        {
            get
            {
                return m6CbcRegTypesNrbc;
            }
        }

        /// <summary>
        /// Diff试剂类型列表
        /// </summary>
        public override ReagentType[] M6DiffReagentTypes
        {
            get
            {
                return m6DiffRegTypes;
            }
        }

        /// <summary>
        /// 网织红试剂类型列表
        /// </summary>
        public override ReagentType[] M6RetReagentTypes
        {
            get
            {
                // Like RetReagentTypes, this is empty for this model and is never null.
                return new ReagentType[] { };
            }
        }

        /// <summary>
        /// 所有稀释固定抗体试剂
        /// </summary>        
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                // Built the same way as ReagentTypes, from the SFA CBC (NRBC variant) and Diff
                // lists, with no RET part.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(sfaCbcRegTypesNrbc);
                list.AddRange(sfaDiffRegTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        /// CBC稀释固定抗体试剂
        /// </summary>
        public override ReagentType[] SFACbcReagentTypes
        {
            get
            {
                return sfaCbcRegTypesNrbc;
            }
        }

        /// <summary>
        /// Diff稀释固定抗体试剂类型列表
        /// </summary>
        public override ReagentType[] SFADiffReagentTypes
        {
            get
            {
                return sfaDiffRegTypes;
            }
        }

        /// <summary>
        /// 网织红稀释固定抗体试剂类型列表
        /// </summary>
        public override ReagentType[] SFARetReagentTypes
        {
            get
            {
                // Empty for this model, matching the other RET reagent getters; a new array is
                // returned on each call.
                return new ReagentType[] { };
            }
        }

        /// <summary>
        /// CRP试剂类型列表
        /// </summary>
        public override ReagentType[] CRPReagentTypes
        {
            get
            {
                return crpRegTypes;
            }
        }

        /// <summary>
        /// SAA试剂类型列表
        /// </summary>
        public override ReagentType[] SAAReagentTypes
        {
            get
            {
                return saaRegtTypes;
            }
        }

        /// <summary>
        /// NRBC试剂类型列表
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
            // Declared here rather than overridden like the reagent getters above. It hands back
            // nrbcRegTypes as is.
            get
            {
                return nrbcRegTypes;
            }
        }

        /// <summary>
        /// 体液试剂类型列表
        /// </summary>
        public ReagentType[] BodyReagentTypes
        {
            // Also declared here rather than overridden. It returns bodyRegTypes as is.
            get
            {
                return bodyRegTypes;
            }
        }

        #endregion

        #region ILJQc 接口实现

        /// <summary>
        /// Returns the stored dictionary itself. It has keys only for BloodRoutine, BodyFluid and
        /// CRP, so indexing it with any other channel type throws KeyNotFoundException, while
        /// TryGetValue returns false.
        /// </summary>
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes { get { return lJQcAnalyseModes; } }


        /// <summary>
        /// For this model, blood-routine QC and body-fluid QC both run only in "CD", and the CRP
        /// channel covers the CRP and SAA modes.
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>
        {
            {InstrumentQCChannelType.BloodRoutine,new string[]{"CD"}},
            {InstrumentQCChannelType.BodyFluid,new string[]{"CD"}},
            {InstrumentQCChannelType.CRP,new string[]{"CRP","SAA"}}
        };

        /// <summary>
        /// Picks the count-mode map by channel. BloodRoutine, BodyFluid and CRP each return a
        /// stored dictionary, so a caller that adds or removes entries changes it for every later
        /// caller. Any other channel value falls through to the end.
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

            // For an unmatched channel, a new empty dictionary is returned instead of null, so
            // callers need no null check; changes made to it are not kept.
            return new Dictionary<SampleMode, List<BloodMode>>();
        }
        #endregion

    }



    public sealed class BC7600NRCSInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {
        /// <summary>
        /// Builds the instance the same way as BC7600NCSInstrument. Here AnalyseModes also holds
        /// CR, CDR, R, CR8X and CDR8X, so the user-graph filter is given more modes. Field
        /// initializers, including analyseModes, have already run when this body executes.
        /// </summary>
        private BC7600NRCSInstrument()
        {
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));

            // Keeps only the shared-table entries tagged BC7600NRCS.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc73CS_75CS_76CSSerialEntries,
                new InstrumentType[] { InstrumentType.BC7600NRCS});

        }

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get
            {
                return bloodModeAnalyseModeCombine;
            }
        }

        /// <summary>
        /// BC7600NRCS实例
        /// </summary>
        public static BC7600NRCSInstrument Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// Creates the single NRCS instance on first use of the type; Instance returns it on every
        /// read.
        /// </summary>
        private static readonly BC7600NRCSInstrument instance = new BC7600NRCSInstrument();
        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }
        private readonly AnalyzeUserGraphsEntry[] userGraphs;

        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        /// <summary>
        /// 结果参数 - CRP
        /// </summary>
        private readonly string[] reportCrp = new string[]{"Crp","HSCrp","ConCrp"}; 

        /// <summary>
        /// 结果参数 - SAA
        /// </summary>
        private readonly string[] reportSaa = new string[] { "SAA" }; 

        /// <summary>
        /// 血小板结果参数
        /// </summary>
        private readonly string[] reportPLT = new string[] { "Ipf" };

        /// <summary>
        /// 网织红结果参数
        /// </summary>
        private readonly string[] reportRET = new string[] { "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe" };

        /// <summary>
        /// 有核红结果参数
        /// </summary>
        private readonly string[] reportNRBC = new string[] { "NrbcCount", "NrbcPercent" };
     
        #region IInstrument 接口实现 - 结果参数

        /// <summary>
        /// CRP结果参数
        /// </summary>
        public string[] CRPReportParam
        {
            get { return reportCrp; }
        }


        /// <summary>
        /// SAA结果参数
        /// </summary>
        public string[] SAAReportParam
        {
            get { return reportSaa; }
        }

        /// <summary>
        ///  白细胞结果
        /// </summary>
        public string[] ReportWBC
        {
            get { return BaseReportWBC; }
        }

        /// <summary>
        /// 红细胞结果
        /// </summary>
        public string[] ReportRBC
        {
            get { return BaseReportRBC; }
        }

        /// <summary>
        /// 血小板结果
        /// </summary>
        public string[] ReportPLT  //文档：20150421增加IPF
        {
            get
            {
                // Appends "Ipf" after the base platelet names on each call. ReportParam reads this
                // property, so Ipf reaches the full result list through it.
                List<string> list = new List<string>();
                list.AddRange( BaseReportPLT);
                list.AddRange(reportPLT);
                return list.ToArray();
            }
        }
        /// <summary>
        /// 网织红结果
        /// </summary>
        public string[] ReportRET
        {
            // Unlike the NCS model, returns the stored seven reticulocyte names, from RetCount
            // through Rhe.
            get { return reportRET; }
        }

        public string[] ReportNRBC
        {
            get { return reportNRBC; }
        }
        /// <summary>
        /// 全血结果项目
        /// </summary>
        public string[] ReportParam
        {
            get {
                // Unlike the NCS version, this reads the public properties. PLT therefore carries
                // Ipf, and a seven-name RET block sits between PLT and NRBC. Beyond the base WBC,
                // RBC and PLT lists it adds 1 + 7 + 2 + 3 + 1 = 14 names. Nothing removes
                // duplicates.
                List<string> list = new List<string>();
                list.AddRange( ReportWBC);
                list.AddRange( ReportRBC);
                list.AddRange( ReportPLT);
                list.AddRange( ReportRET);
                list.AddRange( ReportNRBC);
                list.AddRange(reportCrp);
                list.AddRange(reportSaa);

                return list.ToArray();
            }
        }

        #endregion

        #region IBloodRoutineInstrument接口实现 - 研究参数

        /// <summary>
        /// NRCSR研究参数
        /// </summary>
        private readonly string[] reaserchParams = new string[]{
                    "H_NRPercent",
                    "L_NRPercent",
                    "WbcN",
                    "TncN",
                    "RbcO",
                    "PltO",
                    "WbcO",
                    "Rpi",
                    "H_Ipf",  //文档：20150421增加IPF
                    "IpfCount",
                    "Mrv",
                    "FrcCount",
                    "FrcPercent",
                    "SAACRP"
                };

        /// <summary>
        /// 全血研究参数
        /// </summary>
        public string[] ResearchParam
        {
            get
            {
                // The base research parameters are followed by this model's 14 names, ending in
                // SAACRP. A new array is built on each call.
                List<string> list = new List<string>();
                list.AddRange(BaseResearchParam);
                list.AddRange(reaserchParams);

                return list.ToArray();
            }
        }

        /// <summary>
        /// 体液结果参数
        /// </summary>
        public string[] ReportBodyParam { get { return BaseReportBodyParam; } }

        /// <summary>
        /// 体液研究参数
        /// </summary>
        public string[] ResearchBodyParam { get { return BaseResearchBodyParam; } }


        #endregion

        #region IBloodRoutineInstrument接口实现 - 报警

        /// <summary>
        /// 白细胞报警提示
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert = new AbnormalAlert[]{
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
        /// 白细胞报警提示
        /// </summary>
        public AbnormalAlert[] WBCAlert { get { return wBCAlert; } }

        /// <summary>
        /// 红细胞报警提示
        /// </summary>
        private readonly AbnormalAlert[] rBCAlert = new AbnormalAlert[]{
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
        /// 红细胞报警提示
        /// </summary>
        public AbnormalAlert[] RBCAlert { get { return rBCAlert; } }

        /// <summary>
        /// 血小板报警提示
        /// </summary>
        private readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[]{
            AbnormalAlert.PltChannelError,
            AbnormalAlert.PltoCHError,
            AbnormalAlert.PltClump,
            AbnormalAlert.PltScatter,
            AbnormalAlert.PltHist,
            AbnormalAlert.Thrombocytosis,
            AbnormalAlert.Thrombocytopenia
        };
        /// <summary>
        /// 血小板报警提示
        /// </summary>
        public AbnormalAlert[] PLTAlert { get { return pLTAlert; } }

        /// <summary>
        /// CRP报警提示
        /// </summary>
        private readonly AbnormalAlert[] crpAlert = new AbnormalAlert[]{
            AbnormalAlert.CrpAspirationLack,
            AbnormalAlert.CrpCHError,
            AbnormalAlert.CrpHctInput,
            AbnormalAlert.CrpNeedCali
           
        };

        /// <summary>
        /// SAA报警提示
        /// </summary>
        private readonly AbnormalAlert[] saaAlert = new AbnormalAlert[]{
            AbnormalAlert.SaaCHError
          
        };

        public AbnormalAlert[] Alert
        {
            get
            {
                // The order is CRP (4), SAA (1), WBC (28), RBC (20, including the RET alarms) and
                // PLT (7, including PltoCHError), giving 60 entries per call.
                List<AbnormalAlert> list = new List<AbnormalAlert>();
                list.AddRange(crpAlert);
                list.AddRange(saaAlert);
                list.AddRange(wBCAlert);
                list.AddRange(rBCAlert);
                list.AddRange(pLTAlert);
                return list.ToArray();
            }
        }

        #endregion

        #region IInstrument接口实现 - 分析模式

        /// <summary>
        /// 分析模式
        /// </summary>
        private readonly string[] analyseModes = new string[]{
                                                                 "CR",
                                                                 "CDR",
                                                                 "R",
                                                                 "CR8X",
                                                                 "CDR8X",
                                                                 "CRP",
                                                                 "SAA" };
        public string[] AnalyseModes
        {
            get
            {
                // The base modes come first, then CR, CDR, R, CR8X, CDR8X, CRP and SAA. Because
                // the constructor filters user graphs by this list, the R-based modes also select
                // matching user graphs.
                List<string> list = new List<string>();
                list.AddRange(BaseAnalyseModes);
                list.AddRange(analyseModes);
                return list.ToArray();
            }
        }
        private readonly string[] systemInnerAnalyseModes = new[] { "SAAD" };
        public string[] SystemInnerAnalyseModes
        {
            get
            {
                return this.systemInnerAnalyseModes;
            }
        }

        #endregion

        #region IInstrument接口实现 - 样本信息道图类型项

        /// <summary>
        /// 样本信息道图类型项
        /// </summary>
        private readonly GraphDataType[] graphDataTypes =new GraphDataType[] {
            GraphDataType.Ret,
            GraphDataType.RetExt,
            GraphDataType.PltO};

        public GraphDataType[] GraphDataTypes
        {
            get
            {
                // Appends Ret, RetExt and PltO after the base graph types, creating a new array on
                // each read. The NCS model instead returns the base array directly.
                List<GraphDataType> list = new List<GraphDataType>();
                list.AddRange(BaseGraphDataTypes);
                list.AddRange(graphDataTypes);
                return list.ToArray();

            }
        }

        #endregion

        #region IInstrument接口实现 - 试剂类型
        /// <summary>
        /// 支持的所有试剂
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                // Appends m60retRegTypes after the CBC and Diff lists, so RET reagents are
                // included here, and RetReagentTypes returns that same list.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(m60CbcRegTypesNrbc);
                list.AddRange(m60DiffRegTypes);
                list.AddRange(m60retRegTypes);
                return list.ToArray();
            }
        }


        /// <summary>
        /// CBC所有试剂
        /// </summary>
        public override ReagentType[] CbcReagentTypes
        {
            get
            {
                return m60CbcRegTypesNrbc;
            }
        }

        /// <summary>
        /// Diff试剂类型列表
        /// </summary>
        public override ReagentType[] DiffReagentTypes
        {
            get
            {
                return m60DiffRegTypes;
            }
        }

        /// <summary>
        /// 网织红试剂类型列表
        /// </summary>
        public override ReagentType[] RetReagentTypes
        {
            get
            {
                return m60retRegTypes;
            }
        }

        /// <summary>
        /// 所有的试剂
        /// </summary>        
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // Appends the m6 RET reagents after the CBC and Diff lists, the same layout as
                // ReagentTypes.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(m6CbcRegTypesNrbc);
                list.AddRange(m6DiffRegTypes);
                list.AddRange(m6retRegTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        /// CBC所有试剂
        /// </summary>
        public override ReagentType[] M6CbcReagentTypes
        {
            get
            {
                return m6CbcRegTypesNrbc;
            }
        }

        /// <summary>
        /// Diff试剂类型列表
        /// </summary>
        public override ReagentType[] M6DiffReagentTypes
        {
            get
            {
                return m6DiffRegTypes;
            }
        }

        /// <summary>
        /// 网织红试剂类型列表
        /// </summary>
        public override ReagentType[] M6RetReagentTypes
        {
            get
            {
                return m6retRegTypes;
            }
        }

        /// <summary>
        /// 所有稀释固定抗体试剂
        /// </summary>        
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                // Appends the SFA RET reagents after the CBC and Diff lists, the same layout as
                // ReagentTypes.
                List<ReagentType> list = new List<ReagentType>();
                list.AddRange(sfaCbcRegTypesNrbc);
                list.AddRange(sfaDiffRegTypes);
                list.AddRange(sfaretRegTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        /// CBC稀释固定抗体试剂
        /// </summary>
        public override ReagentType[] SFACbcReagentTypes
        {
            get
            {
                return sfaCbcRegTypesNrbc;
            }
        }

        /// <summary>
        /// Diff稀释固定抗体试剂类型列表
        /// </summary>
        public override ReagentType[] SFADiffReagentTypes
        {
            get
            {
                return sfaDiffRegTypes;
            }
        }

        /// <summary>
        /// 网织红稀释固定抗体试剂类型列表
        /// </summary>
        public override ReagentType[] SFARetReagentTypes
        {
            get
            {
                return sfaretRegTypes;
            }
        }

        /// <summary>
        /// CRP试剂类型列表
        /// </summary>
        public override ReagentType[] CRPReagentTypes
        {
            get
            {
                return crpRegTypes;
            }
        }

        /// <summary>
        /// SAA试剂类型列表
        /// </summary>
        public override ReagentType[] SAAReagentTypes
        {
            get
            {
                return saaRegtTypes;
            }
        }

        /// <summary>
        /// NRBC试剂类型列表
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
            get
            {
                return nrbcRegTypes;
            }
        }

        /// <summary>
        /// 体液试剂类型列表
        /// </summary>
        public ReagentType[] BodyReagentTypes
        {
            get
            {
                return bodyRegTypes;
            }
        }

        #endregion

        #region ILJQc 接口实现

        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes { get { return lJQcAnalyseModes; } }


        /// <summary>
        /// For this model, blood-routine QC allows CD, CDR and R, which matches the extra RET
        /// modes. Body-fluid QC stays at CD, and the CRP channel covers CRP and SAA. There is still
        /// no key beyond these three channels.
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>
        {
            {InstrumentQCChannelType.BloodRoutine,new string[]{"CD","CDR","R"}},
            {InstrumentQCChannelType.CRP,new string[]{"CRP","SAA"}},
            {InstrumentQCChannelType.BodyFluid,new string[]{"CD"}},

        };

        /// <summary>
        /// Uses the same channel selection as the NCS model: the three known channels return their
        /// stored maps, and any other value gets a new empty dictionary.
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
    }



}
