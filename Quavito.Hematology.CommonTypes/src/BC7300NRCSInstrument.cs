/*
 * Describes one instrument model as a fixed catalog that the rest of the program looks up: report
 * and research parameter names, alarm sets, analysis modes, graph types, QC choices and reagent
 * line types. A private constructor builds the single instance once. Arrays declared here are
 * combined with arrays inherited from BC7500SeriesBase in one of two ways: some getters return a
 * shared array directly, others concatenate base and local arrays into a new array on each read.
 * The constructor derives the user graph list and the mode-combination table from AnalyseModes, so
 * both depend on the mode arrays being filled first.
 */
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    ///  BC-7300-NRCS类型仪器
    /// </summary>
    public sealed class BC7300NRCSInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {
        /// <summary>
        ///  用户图形配置
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;

        /// <summary>
        ///  血液模式与分析模式组合，按序烧写入下位机进行组合模式验证
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        /// <summary>
        ///  CRP相关结果参数
        /// </summary>
        private readonly string[] reportCrp = new string[] { "Crp", "HSCrp", "ConCrp" };

        /// <summary>
        ///  SAA相关结果参数
        /// </summary>
        private readonly string[] reportSaa = new string[] { "SAA" };

        /// <summary>
        ///  PLT结果参数
        /// </summary>
        private readonly string[] reportPLT = new string[] { "Ipf" };

        /// <summary>
        ///  RET结果参数
        /// </summary>
        private readonly string[] reportRET = new string[] { "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe" };

        /// <summary>
        ///  NRBC结果参数
        /// </summary>
        private readonly string[] reportNRBC = new string[] { "NrbcCount", "NrbcPercent" };

        /// <summary>
        ///  研究模式参数
        /// </summary>
        private readonly string[] reaserchParams = new string[] 
        { 
            "H_NRPercent", "L_NRPercent", "WbcN", "TncN", "RbcO", "PltO", "WbcO", "Rpi", "H_Ipf", 
            "IpfCount", "Mrv", "FrcCount", "FrcPercent", "SAACRP"
        };

        /// <summary>
        ///  WBC报警
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert = new AbnormalAlert[]
        {
            AbnormalAlert.AspirationError, AbnormalAlert.AspirationAbnormal, AbnormalAlert.SystError, AbnormalAlert.StatusAbn, 
            AbnormalAlert.WnbAnalysisAbn, AbnormalAlert.DiffChannelError, AbnormalAlert.Pancytopenia, AbnormalAlert.RbcLyseResist, 
            AbnormalAlert.WbcScatterAbnormal, AbnormalAlert.WnbScatterAbnormal, AbnormalAlert.Blasts, AbnormalAlert.LymphoBlasts, 
            AbnormalAlert.ImmatureGran, AbnormalAlert.AtypicalLym, AbnormalAlert.AbnNrbc, AbnormalAlert.LeftShift, AbnormalAlert.NrbcPresent, 
            AbnormalAlert.WbcFragments, AbnormalAlert.LipidParticles, AbnormalAlert.Basophilia, AbnormalAlert.Eosinophilia, AbnormalAlert.Monocytosis, 
            AbnormalAlert.Lymphocytosis, AbnormalAlert.Lymphopenia, AbnormalAlert.Neutrophilia, AbnormalAlert.Neutropenia,
            AbnormalAlert.WbcfLeukocytosis,AbnormalAlert.WbcLeukocypenia
        };

        /// <summary>
        ///  RBC报警
        /// </summary>
        private readonly AbnormalAlert[] rBCAlert = new AbnormalAlert[]
        {
            AbnormalAlert.Clog, AbnormalAlert.HgbCHError, AbnormalAlert.RbcChannelError, AbnormalAlert.RbcCHError, 
            AbnormalAlert.RetChannelError, AbnormalAlert.HgbInterfere, AbnormalAlert.RbcAgglutination, AbnormalAlert.Fragments, 
            AbnormalAlert.InfectedRbc, AbnormalAlert.Dimorphologic, AbnormalAlert.RbcHist, AbnormalAlert.RetScatterAbnormal, 
            AbnormalAlert.Anisocytosis, AbnormalAlert.Hypochromia, AbnormalAlert.IronDeficiency, AbnormalAlert.Macrocytosis, AbnormalAlert.Microcytosis, 
            AbnormalAlert.Anemia, AbnormalAlert.Erythrocytosis, AbnormalAlert.Reticulocytosis
        };

        /// <summary>
        ///  PLT报警
        /// </summary>
        private readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[]
        {
            AbnormalAlert.PltChannelError, AbnormalAlert.PltoCHError, AbnormalAlert.PltClump, 
            AbnormalAlert.PltScatter, AbnormalAlert.PltHist, AbnormalAlert.Thrombocytosis, 
            AbnormalAlert.Thrombocytopenia
        };

        /// <summary>
        ///  CRP报警
        /// </summary>
        private readonly AbnormalAlert[] crpAlert = new AbnormalAlert[]
        {
            AbnormalAlert.CrpAspirationLack, AbnormalAlert.CrpCHError, AbnormalAlert.CrpHctInput, AbnormalAlert.CrpNeedCali
        };

        /// <summary>
        ///  SAA报警
        /// </summary>
        private readonly AbnormalAlert[] saaAlert = new AbnormalAlert[]
        {
            AbnormalAlert.SaaCHError
        };

        /// <summary>
        ///  分析模式
        /// </summary>
        private readonly string[] analyseModes = new string[] { "CR", "CDR", "R", "CR8X", "CDR8X", "CRP", "SAA" };

        /// <summary>
        ///  系统内部使用的分析模式
        /// </summary>
        private readonly string[] systemInnerAnalyseModes = new string[]
        {
            "SAAD"
        };

        /// <summary>
        ///  血液质控可选择项
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes =
            new System.Collections.Generic.Dictionary<InstrumentQCChannelType, string[]>
            {
                {
                    InstrumentQCChannelType.BloodRoutine, new string[] { "CD", "CDR", "R" }
                },
                {
                    InstrumentQCChannelType.CRP, new string[] { "CRP", "SAA" }
                },
                {
                    InstrumentQCChannelType.BodyFluid, new string[] { "CD" } // 只CD
                }
            };

        /// <summary>
        ///  图形类型
        /// </summary>
        private readonly GraphDataType[] graphDataTypes = new GraphDataType[] 
        { 
            GraphDataType.Ret, GraphDataType.RetExt, GraphDataType.PltO
        };

        /// <summary>
        ///  单例
        /// </summary>
        private static readonly BC7300NRCSInstrument instance = new BC7300NRCSInstrument();

        /// <summary>
        /// Instance field initializers run before this body, so analyseModes is already filled when
        /// AnalyseModes is read here. The two derived fields cannot be moved into field
        /// initializers, because an initializer may not read instance members. Both results are
        /// computed once and shared by every caller of the singleton.
        /// </summary>
        private BC7300NRCSInstrument()
        {
            // Keeps the base graph table entries for this model's modes only: the base modes, then
            // CR, CDR, R, CR8X, CDR8X, CRP and SAA, as widened by
            // ExtendToIncludeLisCompatibleModes. SAAD lives in systemInnerAnalyseModes, not in
            // AnalyseModes, so it plays no part in selecting graphs.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(
                AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));

            // Filters the serial table shared by several models down to entries for BC7300NRCS;
            // the one-element type array is what makes the result specific to this model.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(
                InstrumentModeCombine.Bc73CS_75CS_76CSSerialEntries,
                new InstrumentType[] { InstrumentType.BC7300NRCS });
        }

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get
            {
                // Returns the constructor-built array itself, not a copy. The same holds for every
                // getter here that returns a field, so a caller writing into such a result changes
                // it for all later readers.
                return bloodModeAnalyseModeCombine;
            }
        }

        public static BC7300NRCSInstrument Instance
        {
            // The static field is initialized on first use of the type, before Instance can return
            // it, and the private constructor keeps it the only instance.
            get { return instance; }
        }

        /// <summary>
        ///  用户图形配置
        /// </summary>
        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get
            {
                // userGraphs is assigned only in the constructor, so every read sees the same
                // filtered array.
                return userGraphs;
            }
        }

        /// <summary>
        ///  CRP相关结果参数
        /// </summary>
        public string[] CRPReportParam
        {
            get { return reportCrp; }
        }

        /// <summary>
        ///  SAA相关结果参数
        /// </summary>
        public string[] SAAReportParam
        {
            // A one-element array; ReportParam appends it last.
            get { return reportSaa; }
        }

        /// <summary>
        ///  WBC结果参数
        /// </summary>
        public string[] ReportWBC
        {
            get
            {
                // 血液 和 体液 没有区别，避免重新创建数组对象
                return BaseReportWBC;
            }
        }

        /// <summary>
        ///  RBC结果参数
        /// </summary>
        public string[] ReportRBC
        {
            get
            {
                // 血液 和 体液 没有区别，避免重新创建数组对象
                return BaseReportRBC;
            }
        }

        /// <summary>
        ///  PLT结果参数
        /// </summary>
        public string[] ReportPLT
        {
            get
            {
                // Builds a new list on every read: the base PLT names followed by Ipf, so the
                // result holds one more name than BaseReportPLT and the base array is left
                // untouched.
                System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
                result.AddRange(BaseReportPLT);
                result.AddRange(reportPLT);
                return result.ToArray();
            }
        }

        /// <summary>
        ///  RET结果参数
        /// </summary>
        public string[] ReportRET
        {
            get { return reportRET; }
        }

        /// <summary>
        ///  NRBC结果参数
        /// </summary>
        public string[] ReportNRBC
        {
            // This model reports NrbcCount and NrbcPercent, and ReportParam places them between
            // the RET and CRP names.
            get { return reportNRBC; }
        }

        /// <summary>
        ///  结果参数
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                // The combined order is WBC, RBC, PLT with Ipf, RET, NRBC, CRP, SAA. Beyond the
                // base WBC, RBC and PLT arrays, the local arrays add 14 names: Ipf, 7 RET, 2 NRBC,
                // 3 CRP and 1 SAA. ReportPLT is itself rebuilt inside this getter, so each read
                // allocates two arrays.
                System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
                result.AddRange(ReportWBC);
                result.AddRange(ReportRBC);
                result.AddRange(ReportPLT);
                result.AddRange(ReportRET);
                result.AddRange(ReportNRBC);
                result.AddRange(reportCrp);
                result.AddRange(reportSaa);
                return result.ToArray();
            }
        }

        /// <summary>
        ///  研究参数
        /// </summary>
        public string[] ResearchParam
        {
            get
            {
                // Base research names come first, then the 14 model-specific ones ending with
                // SAACRP, all in a new array on each read.
                System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
                result.AddRange(BaseResearchParam);
                result.AddRange(reaserchParams);
                return result.ToArray();
            }
        }

        /// <summary>
        ///  体液结果参数
        /// </summary>
        public string[] ReportBodyParam
        {
            get
            {
                // The body-fluid report and research lists come straight from the base class, with
                // no model additions.
                return BaseReportBodyParam;
            }
        }

        /// <summary>
        ///  体液研究参数
        /// </summary>
        public string[] ResearchBodyParam 
        { 
            get
            {
                return BaseResearchBodyParam;
            }
        }

        /// <summary>
        ///  WBC报警
        /// </summary>
        public AbnormalAlert[] WBCAlert
        {
            get
            {
                return wBCAlert;
            }
        }

        /// <summary>
        ///  RBC报警
        /// </summary>
        public AbnormalAlert[] RBCAlert
        {
            get
            {
                return rBCAlert;
            }
        }

        /// <summary>
        ///  PLT报警
        /// </summary>
        public AbnormalAlert[] PLTAlert
        {
            get
            {
                return pLTAlert;
            }
        }

        /// <summary>
        ///  所有报警
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                // All alerts in the order CRP (4), SAA (1), WBC (28), RBC (20), PLT (7), 60 values
                // in total. The list is rebuilt on each read, so callers can keep or change the
                // result without touching the per-channel fields.
                System.Collections.Generic.List<AbnormalAlert> list = new System.Collections.Generic.List<AbnormalAlert>();
                list.AddRange(crpAlert);
                list.AddRange(saaAlert);
                list.AddRange(wBCAlert);
                list.AddRange(rBCAlert);
                list.AddRange(pLTAlert);
                return list.ToArray();
            }
        }

        /// <summary>
        ///  分析模式
        /// </summary>
        public string[] AnalyseModes
        {
            get
            {
                // Base modes first, then the seven local modes. The constructor reads this getter,
                // so a mode added to analyseModes also widens the user graph filter when the
                // instance is built.
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                list.AddRange(BaseAnalyseModes);
                list.AddRange(analyseModes);
                return list.ToArray();
            }
        }

        /// <summary>
        ///  系统内部使用的分析模式
        /// </summary>
        public string[] SystemInnerAnalyseModes
        {
            get
            {
                // SAAD is kept out of AnalyseModes and is exposed only through this getter.
                return systemInnerAnalyseModes;
            }
        }

        /// <summary>
        ///  图形类型
        /// </summary>
        public GraphDataType[] GraphDataTypes
        {
            get
            {
                // Base graph types followed by Ret, RetExt and PltO, in a new array per read.
                System.Collections.Generic.List<GraphDataType> list = new System.Collections.Generic.List<GraphDataType>();
                list.AddRange(BaseGraphDataTypes);
                list.AddRange(graphDataTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        ///  血液质控可选择项
        /// </summary>
        public System.Collections.Generic.Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            // The analysis modes offered per QC channel: CD, CDR and R for blood routine, CRP and
            // SAA for the CRP channel, and only CD for body fluid. The dictionary itself is shared
            // and can be changed by callers.
            get { return lJQcAnalyseModes; }
        }

        /// <summary>
        ///  整机试剂管路类型
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                // M60 line types concatenated as CBC, Diff, Ret, using the NRBC CBC variant.
                // CbcReagentTypes returns that same NRBC array, so the full set and the CBC subset
                // agree.
                System.Collections.Generic.List<ReagentType> list = new System.Collections.Generic.List<ReagentType>();
                list.AddRange(m60CbcRegTypesNrbc);
                list.AddRange(m60DiffRegTypes);
                list.AddRange(m60retRegTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        ///  CBC试剂管路类型
        /// </summary>
        public override ReagentType[] CbcReagentTypes
        {
            get
            {
                return m60CbcRegTypesNrbc;
            }
        }

        /// <summary>
        ///  Diff试剂管路类型
        /// </summary>
        public override ReagentType[] DiffReagentTypes
        {
            get
            {
                return m60DiffRegTypes;
            }
        }

        /// <summary>
        ///  Ret试剂管路类型
        /// </summary>
        public override ReagentType[] RetReagentTypes
        {
            get
            {
                return m60retRegTypes;
            }
        }

        /// <summary>
        ///  整机试剂管路类型(M6)
        /// </summary>
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // The M6 set uses the same CBC-Diff-Ret concatenation, again with the NRBC CBC
                // variant that M6CbcReagentTypes returns.
                System.Collections.Generic.List<ReagentType> list = new System.Collections.Generic.List<ReagentType>();
                list.AddRange(m6CbcRegTypesNrbc);
                list.AddRange(m6DiffRegTypes);
                list.AddRange(m6retRegTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        ///  CBC试剂管路类型(M6)
        /// </summary>
        public override ReagentType[] M6CbcReagentTypes
        {
            get
            {
                return m6CbcRegTypesNrbc;
            }
        }

        /// <summary>
        ///  Diff试剂管路类型(M6)
        /// </summary>
        public override ReagentType[] M6DiffReagentTypes
        {
            get
            {
                return m6DiffRegTypes;
            }
        }

        /// <summary>
        ///  Ret试剂管路类型(M6)
        /// </summary>
        public override ReagentType[] M6RetReagentTypes
        {
            get
            {
                return m6retRegTypes;
            }
        }

        /// <summary>
        ///  整机试剂管路类型(SFA)
        /// </summary>
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                // The SFA set is built the same way from the SFA arrays, with the NRBC CBC variant
                // first.
                System.Collections.Generic.List<ReagentType> list = new System.Collections.Generic.List<ReagentType>();
                list.AddRange(sfaCbcRegTypesNrbc);
                list.AddRange(sfaDiffRegTypes);
                list.AddRange(sfaretRegTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        ///  CBC试剂管路类型(SFA)
        /// </summary>
        public override ReagentType[] SFACbcReagentTypes
        {
            get
            {
                return sfaCbcRegTypesNrbc;
            }
        }

        /// <summary>
        ///  Diff试剂管路类型(SFA)
        /// </summary>
        public override ReagentType[] SFADiffReagentTypes
        {
            get
            {
                return sfaDiffRegTypes;
            }
        }

        /// <summary>
        ///  Ret试剂管路类型(SFA)
        /// </summary>
        public override ReagentType[] SFARetReagentTypes
        {
            get
            {
                return sfaretRegTypes;
            }
        }

        /// <summary>
        ///  CRP试剂管路类型
        /// </summary>
        public override ReagentType[] CRPReagentTypes
        {
            get
            {
                // CRP and SAA line types are the inherited arrays as they stand; neither is added
                // to ReagentTypes, which covers only CBC, Diff and Ret.
                return crpRegTypes;
            }
        }

        /// <summary>
        ///  SAA试剂管路类型
        /// </summary>
        public override ReagentType[] SAAReagentTypes
        {
            get
            {
                return saaRegtTypes;
            }
        }

        /// <summary>
        ///  NRBC试剂管路类型
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
            get
            {
                // NRBC and body-fluid line types likewise come straight from the base class and
                // are not part of ReagentTypes.
                return nrbcRegTypes;
            }
        }

        /// <summary>
        ///  体液试剂管路类型
        /// </summary>
        public ReagentType[] BodyReagentTypes
        {
            get
            {
                return bodyRegTypes;
            }
        }

        /// <summary>
        /// 获取质控图计数模式
        /// </summary>
        /// <param name="instrumentQCChannelType"></param>
        /// <returns></returns>
        public System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            // Maps each of the three known QC channels to a base-class count-mode dictionary and
            // returns that shared object directly.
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
            // Any other channel value falls through to a new empty dictionary rather than null, so
            // callers can enumerate the result without a null check; entries added to it are not
            // kept.
            return new System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>>();
        }
    }
}
