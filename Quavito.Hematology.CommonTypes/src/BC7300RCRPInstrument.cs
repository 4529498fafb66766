/*
 * Catalogs one instrument model for lookup by the rest of the program: report and research
 * parameter names, alarm sets, analysis modes, graph types, QC choices and reagent line types. A
 * private constructor builds the single instance and filters the shared user graph and
 * mode-combination tables by this model's modes and type. Model arrays are combined with arrays
 * from BC7500SeriesBase either by returning a shared array or by concatenating into a new array on
 * each read. Unlike BC7300NRCSInstrument, this model has no SAA and no reported NRBC: those
 * getters return new empty arrays, and the NRBC names appear only among research parameters.
 */
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    ///  BC-7300-RC-RP类型仪器的实现
    /// </summary>
    public sealed class BC7300RCRPInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {
        /// <summary>
        ///  用户图形配置
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs = null;

        /// <summary>
        ///  血液模式与分析模式组合，按序烧写入下位机进行组合模式验证
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        /// <summary>
        ///  CRP类型报告参数
        /// </summary>
        private readonly string[] reportCrp = new string[] { "Crp", "HSCrp", "ConCrp" };

        /// <summary>
        ///  PLT类型报告参数
        /// </summary>
        private readonly string[] reportPLT = new string[] { "Ipf" };

        /// <summary>
        ///  RET类型报告参数
        /// </summary>
        private readonly string[] reportRET = new string[] { "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe" };

        /// <summary>
        ///  研究参数
        /// </summary>
        private readonly string[] reaserchParams = new string[] 
        { 
            "RbcO", "PltO", "WbcO", "Rpi", "H_Ipf", "IpfCount", "Mrv", 
            "NrbcCount", "NrbcPercent", "WbcB", "TncB", "FrcCount", "FrcPercent" 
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
        ///  分析模式
        /// </summary>
        private readonly string[] analyseModes = new string[] { "CR", "CDR", "R", "CR8X", "CDR8X", "CRP" };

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
                    InstrumentQCChannelType.CRP, new string[] { "CRP" } // 只CRP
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
        private static readonly BC7300RCRPInstrument instance = new BC7300RCRPInstrument();

        /// <summary>
        /// Field initializers run before this body, including analyseModes and the null placeholder
        /// for userGraphs, so AnalyseModes is complete when read here and the placeholder is
        /// replaced. Both fields are readonly, so they can be assigned only here or in their
        /// initializers.
        /// </summary>
        private BC7300RCRPInstrument()
        {
            // Keeps graphs for the base modes plus CR, CDR, R, CR8X, CDR8X and CRP, as widened by
            // ExtendToIncludeLisCompatibleModes; SAA is not among the modes passed to the filter.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(
                AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));

            // Uses the CRP serial table, not the one used by BC7300NRCSInstrument, and keeps only
            // the BC7300RCRP entries.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(
                InstrumentModeCombine.Bc73CRP_75CRPSerialEntries,
                new InstrumentType[] { InstrumentType.BC7300RCRP });
        }

        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get
            {
                // Returns the constructor-built array itself. The same holds for every getter here
                // that returns a field, so callers should treat such results as read-only.
                return bloodModeAnalyseModeCombine;
            }
        }

        /// <summary>
        ///  单例BC7300RCRPInstrument
        /// </summary>
        public static BC7300RCRPInstrument Instance 
        {
            // instance is a static readonly field initialized on first use of the type, and the
            // private constructor prevents a second instance.
            get { return instance; }
        }

        /// <summary>
        ///  用户图形配置
        /// </summary>
        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get
            {
                return userGraphs;
            }
        }

        /// <summary>
        ///  CRP类型报告参数 
        /// </summary>
        public string[] CRPReportParam
        {
            get { return reportCrp; }
        }

        /// <summary>
        ///  SAA类型报告参数
        /// </summary>
        public string[] SAAReportParam
        {
            // This model has no SAA, so each read returns a new empty array, never null, and
            // callers can loop over it without checks.
            get { return new string[] { }; }
        }

        /// <summary>
        ///  WBC类型报告参数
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
        ///  RBC类型报告参数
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
        ///  PLT类型报告参数
        /// </summary>
        public string[] ReportPLT
        {
            get
            {
                System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
                result.AddRange(BaseReportPLT);
                result.AddRange(reportPLT);
                return result.ToArray();
            }
        }

        /// <summary>
        ///  RET类型报告参数
        /// </summary>
        public string[] ReportRET
        {
            get { return reportRET; }
        }

        /// <summary>
        ///  NRBC类型报告参数
        /// </summary>
        public string[] ReportNRBC
        {
            // Empty for the same reason. NrbcCount and NrbcPercent are listed in reaserchParams
            // instead, so they reach ResearchParam but not ReportParam.
            get { return new string[] { }; }
        }

        /// <summary>
        ///  报告参数
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                // The combined order is WBC, RBC, PLT with Ipf, RET, CRP. ReportNRBC and
                // SAAReportParam are left out because both are empty. Beyond the base arrays this
                // adds 11 names: Ipf, 7 RET and 3 CRP.
                System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
                result.AddRange(ReportWBC);
                result.AddRange(ReportRBC);
                result.AddRange(ReportPLT);
                result.AddRange(ReportRET);
                result.AddRange(reportCrp);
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
                // Base research names followed by the 13 local ones, which include the two NRBC
                // names plus WbcB and TncB; the array is rebuilt on every read.
                System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
                result.AddRange(BaseResearchParam);
                result.AddRange(reaserchParams);
                return result.ToArray();
            }
        }

        /// <summary>
        ///  体液报告参数
        /// </summary>
        public string[] ReportBodyParam
        {
            get
            {
                // The body-fluid lists are inherited without model additions.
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
                // CRP (4), WBC (28), RBC (20), PLT (7): 59 alerts in a new array on each read,
                // with no SAA alert set on this model.
                System.Collections.Generic.List<AbnormalAlert> list = new System.Collections.Generic.List<AbnormalAlert>();
                list.AddRange(crpAlert);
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
                // Base modes, then the six local ones. The constructor reads this getter for graph
                // filtering, so it must not depend on fields assigned in the constructor body.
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
                // This model has no system-internal modes, so a new empty array is returned on
                // each read.
                return new string[] { };
            }
        }

        /// <summary>
        ///  图形类型
        /// </summary>
        public GraphDataType[] GraphDataTypes
        {
            get
            {
                // The same graph types as BC7300NRCSInstrument: the base types plus Ret, RetExt
                // and PltO.
                System.Collections.Generic.List<GraphDataType> list = new System.Collections.Generic.List<GraphDataType>();
                list.AddRange(BaseGraphDataTypes);
                list.AddRange(graphDataTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        ///  血液质控分析模式选择项
        /// </summary>
        public System.Collections.Generic.Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            // QC mode choices: CD, CDR and R for blood routine, only CRP for the CRP channel, and
            // only CD for body fluid.
            get { return lJQcAnalyseModes; }
        }

        /// <summary>
        ///  人血试剂管路类型
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                // The M60 set is built from the plain CBC array, not the NRBC variant, followed by
                // Diff and Ret. CbcReagentTypes returns that same plain array.
                System.Collections.Generic.List<ReagentType> list = new System.Collections.Generic.List<ReagentType>();
                list.AddRange(m60CbcRegTypes);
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
                return m60CbcRegTypes;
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
        ///  人血试剂管路类型
        /// </summary>
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // The M6 set is assembled the same way from the plain M6 CBC array.
                System.Collections.Generic.List<ReagentType> list = new System.Collections.Generic.List<ReagentType>();
                list.AddRange(m6CbcRegTypes);
                list.AddRange(m6DiffRegTypes);
                list.AddRange(m6retRegTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        ///  CBC试剂管路类型
        /// </summary>
        public override ReagentType[] M6CbcReagentTypes
        {
            get
            {
                return m6CbcRegTypes;
            }
        }

        /// <summary>
        ///  Diff试剂管路类型
        /// </summary>
        public override ReagentType[] M6DiffReagentTypes
        {
            get
            {
                return m6DiffRegTypes;
            }
        }

        /// <summary>
        ///  Ret试剂管路类型
        /// </summary>
        public override ReagentType[] M6RetReagentTypes
        {
            get
            {
                return m6retRegTypes;
            }
        }

        /// <summary>
        ///  人血试剂管路类型
        /// </summary>
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                // The SFA set is assembled the same way from the plain SFA CBC array.
                System.Collections.Generic.List<ReagentType> list = new System.Collections.Generic.List<ReagentType>();
                list.AddRange(sfaCbcRegTypes);
                list.AddRange(sfaDiffRegTypes);
                list.AddRange(sfaretRegTypes);
                return list.ToArray();
            }
        }

        /// <summary>
        ///  CBC试剂管路类型
        /// </summary>
        public override ReagentType[] SFACbcReagentTypes
        {
            get
            {
                return sfaCbcRegTypes;
            }
        }

        /// <summary>
        ///  Diff试剂管路类型
        /// </summary>
        public override ReagentType[] SFADiffReagentTypes
        {
            get
            {
                return sfaDiffRegTypes;
            }
        }

        /// <summary>
        ///  Ret试剂管路类型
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
                // CRP line types are inherited as they stand and are not part of the three
                // concatenated sets above.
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
                // SAA is absent, so a new empty array is returned instead of the base
                // saaRegtTypes.
                return new ReagentType[] { };
            }
        }

        /// <summary>
        ///  NRBC试剂管路类型
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
            get
            {
                // Returns the inherited NRBC line-type array as it stands, as the body-fluid
                // getter below does; neither array is included in ReagentTypes.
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
            // Same mapping as BC7300NRCSInstrument: each of the three channels returns a shared
            // base dictionary.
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
            // Any other channel yields a new empty dictionary, never null; entries added to it are
            // not kept.
            return new System.Collections.Generic.Dictionary<SampleMode, System.Collections.Generic.List<BloodMode>>();
        }
    }
}
