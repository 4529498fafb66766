/*
 * Describes the BC7500B model as one shared instance exposing its report and research parameters,
 * abnormal alerts, analysis modes, QC modes and reagent types through IBloodRoutineInstrument. The
 * private constructor runs once during type initialization. It stores the user graph list,
 * filtered by AnalyseModes, and the blood-mode combinations taken from Bc7500SerialEntries for
 * BC7500B. Compared with the BC7500BCS description, it has no CRP or SAA content: those report
 * parameters, reagent lists and inner modes are empty, no CRP or SAA alerts are added, and QC
 * covers only the blood routine and body fluid channels. Aggregate getters build a new array on
 * each call.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// BC-7500系列由三个类来描述不同机型的共性和不同，它们从Base类继承的一些属性具有相同值，
    /// 并不能完整的刻画出三种机型的共性，然而使用一个Base类又不合理
    /// 这时使用三个类 + 一个Common类可能较为合理。
    /// 
    /// 在BC7500BInstrument类中添加了加载模式的过滤规则
    /// </summary>
    public sealed class BC7500BInstrument : BC7500SeriesBase, IBloodRoutineInstrument, IUserGraphVisitor
    {
        /// <summary>
        /// Returns the array built once in the constructor; every caller receives that same array
        /// object.
        /// </summary>
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get
            {
                return bloodModeAnalyseModeCombine;
            }
        }
        //private constructor
        private BC7500BInstrument()
        {
            #region UserGraphs
            // AnalyseModes here returns BaseAnalyseModes unchanged, so, unlike BC7500BCS, no CRP
            // or SAA mode is passed to ExtendToIncludeLisCompatibleModes and the user graph
            // filter.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                  AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
            #endregion UserGraphs
            #region Set Mode combine
            // Filters Bc7500SerialEntries, not the table used by BC7500BCS, by the one-element
            // type list { BC7500B }.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc7500SerialEntries, new InstrumentType[] { InstrumentType.BC7500B });
            #endregion
        }

        //cached instance
        static readonly BC7500BInstrument instance = new BC7500BInstrument();

        /// <summary>
        /// 全局唯一一个对象
        /// </summary>
        public static BC7500BInstrument Instance
        {
            // The single instance is created by the static field initializer, which the CLR runs
            // once per AppDomain. An exception in the constructor appears as a
            // TypeInitializationException when Instance is first read, and static fields the
            // constructor uses must be declared above instance.
            get
            {
                return instance;
            }
        }

        readonly AnalyzeUserGraphsEntry[] userGraphs;

        /// <summary>
        /// 所有用户自定义图。
        /// 
        /// 如果你通过AnalyzeUserGraphsEntry类表示用户自定义图；
        /// 在你引入一个新仪器的时候，最重要的工作之一就是确保Readme中写清楚了用到的que文件,
        /// 这里用户自定义图用到了哪些文件,需要你特别注意！
        /// </summary>
        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get
            {
                return userGraphs;
            }
        }


        /// <summary>
        /// CRP相关
        /// </summary>
        public string[] CRPReportParam
        {
            // This model has no CRP report items; each call returns a new empty array, and
            // ReportParam does not read this getter.
            get { return new string[] { }; }
        }

        /// <summary>
        /// SAA相关
        /// </summary>
        public string[] SAAReportParam
        {
            get { return new string[] { }; }
        }

        /// <summary>
        /// WBC血细胞报告项目不是CellType的顺序；(WBC..NRBC)
        /// 1、如果你会数，WbcInterp也是CellType中的一个项目，但不绘制在WBC BAR上，
        ///     需要人为停止遍历CellType...StopCell,保证不遍历所有的CellType,也不遍历CellTypeCount,开始于WbcInterp，结束于Count
        /// 2、报告项目依次是：WbcInterp,NeutPercent,...BasoCout
    ///     需要（可变）映射函数
        /// </summary>
        public string[] ReportWBC
        {
            get
            {
                return BaseReportWBC;
            }
        }

        /// <summary>
        /// RBC红细胞报告项目不是CellType的顺序；(WBC..NRBC)
        /// 1、如果你会数，WbcInterp也是CellType中的一个项目，但不绘制在WBC BAR上，
        ///     需要人为停止遍历CellType...StopCell,保证不遍历所有的CellType,也不遍历CellTypeCount,开始于WbcInterp，结束于Count
        /// 2、报告项目依次是：WbcInterp,NeutPercent,...BasoCout
        /// </summary>
        public string[] ReportRBC
        {
            get
            {
                return BaseReportRBC;
            }
        }

        /// <summary>
        /// PLT血小板报告项目不是CellType的顺序；(WBC..NRBC)
        /// 1、如果你会数，WbcInterp也是CellType中的一个项目，但不绘制在WBC BAR上，
        ///     需要人为停止遍历CellType...StopCell,保证不遍历所有的CellType,也不遍历CellTypeCount,开始于WbcInterp，结束于Count
        /// 2、报告项目依次是：WbcInterp,NeutPercent,...BasoCout
        /// </summary>
        public string[] ReportPLT
        {
            get
            {
                return BaseReportPLT;
            }
        }

        /// <summary>
        /// RET网织报告项目不是CellType的顺序；(WBC..NRBC)
        /// 1、如果你会数，WbcInterp也是CellType中的一个项目，但不绘制在WBC BAR上，
        ///     需要人为停止遍历CellType...StopCell,保证不遍历所有的CellType,也不遍历CellTypeCount,开始于WbcInterp，结束于Count
        /// 2、报告项目依次是：WbcInterp,NeutPercent,...BasoCout
        /// </summary>
        public string[] ReportRET
        {
            get
            {
                return new string[] { };
            }
        }

        /// <summary>
        /// NRBC报告项目不是CellType的顺序；(WBC..NRBC)
        /// 1、如果你会数，WbcInterp也是CellType中的一个项目，但不绘制在WBC BAR上，
        ///     需要人为停止遍历CellType...StopCell,保证不遍历所有的CellType,也不遍历CellTypeCount,开始于WbcInterp，结束于Count
        /// 2、报告项目依次是：WbcInterp,NeutPercent,...BasoCout
        /// </summary>
        public string[] ReportNRBC
        {
            get
            {
                return new string[] { };
            }
        }

        /// <summary>
        /// 报告页项目不是CellType的顺序；(WBC..NRBC)
        /// 1、如果你会数，WbcInterp也是CellType中的一个项目，但不绘制在WBC BAR上，
        ///     需要人为停止遍历CellType...StopCell,保证不遍历所有的CellType,也不遍历CellTypeCount,开始于WbcInterp，结束于Count
        /// 2、报告项目依次是：WbcInterp,NeutPercent,...BasoCout
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                // Built directly from the base WBC, RBC and PLT lists, which match ReportWBC,
                // ReportRBC and ReportPLT because those getters return the same base values; RET,
                // NRBC, CRP and SAA add nothing. With w, r and p base items, the result has w+r+p
                // entries in a new array per call.
                List<string> reportParams = new List<string>();
                reportParams.AddRange(BaseReportWBC);
                reportParams.AddRange(BaseReportRBC);
                reportParams.AddRange(BaseReportPLT);

                return reportParams.ToArray();
            }
        }


        /// <summary>
        /// Four items appended after BaseResearchParam; the BC7500BCS list has the same four plus
        /// SAACRP.
        /// </summary>
        readonly string[] reaserchParams = new string[] { "NrbcCount", "NrbcPercent", "WbcB", "TncB" };//研究项目！(CellType不完全适合归入此项)
        /// <summary>
        /// 研究页项目,是CellType的超集
        /// 1、研究页一定包括报告页的所有项目
        /// 2、如果你会数，WbcInterp也是CellType中的一个项目，WBC直方图、散点图与直方图的纵坐标都不绘制WbcInterp
        /// 3、研究页项目包括的WBC,RBC,PLT,RET,NRBC,WbcInterp,NeutPercent,...BasoCout,等项目
        /// 4、其余的可变项目是未定义的。
        /// 需要（可变）映射函数
        /// </summary>
        public string[] ResearchParam
        {
            get
            {
                // Base research items come first, then the four local ones, copied into a new
                // array per call without removing duplicates.
                List<string> researchParams = new List<string>();
                researchParams.AddRange(BaseResearchParam);
                researchParams.AddRange(reaserchParams);

                return researchParams.ToArray();
            }
        }

        public string[] ReportBodyParam
        {
            get
            {
                return BaseReportBodyParam;
            }
        }

        public string[] ResearchBodyParam
        {
            get
            {
                return BaseResearchBodyParam;
            }
        }

        readonly AbnormalAlert[] wBCAlert = new AbnormalAlert[]
            {
                AbnormalAlert.AspirationError, AbnormalAlert.AspirationAbnormal, AbnormalAlert.SystError,
                AbnormalAlert.StatusAbn, AbnormalAlert.WnbAnalysisAbn, AbnormalAlert.DiffChannelError,
                AbnormalAlert.Pancytopenia, AbnormalAlert.RbcLyseResist, AbnormalAlert.WbcScatterAbnormal,
                AbnormalAlert.WnbScatterAbnormal, AbnormalAlert.Blasts, AbnormalAlert.LymphoBlasts,
                AbnormalAlert.ImmatureGran, AbnormalAlert.AtypicalLym, AbnormalAlert.AbnNrbc,
                AbnormalAlert.LeftShift, AbnormalAlert.NrbcPresent, AbnormalAlert.WbcFragments,
                AbnormalAlert.LipidParticles, AbnormalAlert.Basophilia, AbnormalAlert.Eosinophilia,
                AbnormalAlert.Monocytosis, AbnormalAlert.Lymphocytosis, AbnormalAlert.Lymphopenia,
                AbnormalAlert.Neutrophilia, AbnormalAlert.Neutropenia, AbnormalAlert.WbcfLeukocytosis,
                AbnormalAlert.WbcLeukocypenia
            };


        /// <summary>
        /// 白细胞异常报警信息
        /// </summary>
        public AbnormalAlert[] WBCAlert
        {
            get
            {
                return wBCAlert;
            }
        }

        readonly AbnormalAlert[] rBCAlert = new AbnormalAlert[]
            {
                AbnormalAlert.Clog, AbnormalAlert.HgbCHError, AbnormalAlert.RbcChannelError,
                AbnormalAlert.RbcCHError, AbnormalAlert.HgbInterfere, AbnormalAlert.RbcAgglutination,
                AbnormalAlert.InfectedRbc, AbnormalAlert.Dimorphologic, AbnormalAlert.RbcHist,
                AbnormalAlert.Anisocytosis, AbnormalAlert.Hypochromia, AbnormalAlert.IronDeficiency,
                AbnormalAlert.Macrocytosis, AbnormalAlert.Microcytosis, AbnormalAlert.Anemia,
                AbnormalAlert.Erythrocytosis
            };

        /// <summary>
        /// 红细胞异常报警信息
        /// </summary>
        public AbnormalAlert[] RBCAlert
        {
            get
            {
                return rBCAlert;
            }
        }

        readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[]
            {
                AbnormalAlert.PltChannelError, AbnormalAlert.PltClump, AbnormalAlert.PltScatter,
                AbnormalAlert.PltHist, AbnormalAlert.Thrombocytosis, AbnormalAlert.Thrombocytopenia
            };

        /// <summary>
        /// 血小板异常报警信息
        /// </summary>
        public AbnormalAlert[] PLTAlert
        {
            get
            {
                return pLTAlert;
            }
        }

        /// <summary>
        /// 异常报警信息
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                // Holds only WBC, RBC and PLT alerts, 28+16+6 = 50 entries, with WBC alerts
                // starting at index 0. The same alert therefore sits at a different index here
                // than in the BC7500BCS list, where five CRP and SAA alerts come first.
                List<AbnormalAlert> alerts = new List<AbnormalAlert>();
                alerts.AddRange(wBCAlert);
                alerts.AddRange(rBCAlert);
                alerts.AddRange(pLTAlert);

                return alerts.ToArray();
            }
        }


        /// <summary>
        /// 所有分析模式
        /// </summary>
        public string[] AnalyseModes
        {
            get
            {
                // Returns BaseAnalyseModes with nothing appended, so the CRP and SAA modes of the
                // BCS model are absent; the constructor relies on this getter for its user graph
                // filtering.
                return BaseAnalyseModes;
            }
        }

        /// <summary>
        /// 系统内置分析模式
        /// </summary>
        public string[] SystemInnerAnalyseModes
        {
            get
            {
                // No built-in modes; a new empty array is returned on each call.
                return new string[] { };
            }
        }

        /// <summary>
        /// 图形数据项目
        /// </summary>
        public GraphDataType[] GraphDataTypes
        {
            get { return BaseGraphDataTypes; }
        }

        /// <summary>
        /// Only the BloodRoutine and BodyFluid keys exist, each mapped to CD. Reading the CRP
        /// channel through the indexer throws KeyNotFoundException, so code serving both models
        /// needs TryGetValue or ContainsKey.
        /// </summary>
        protected readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>()
    {
        {InstrumentQCChannelType.BloodRoutine,new string[]{"CD"}},
        {InstrumentQCChannelType.BodyFluid,new string[]{"CD"}}
    };
        /// <summary>
        /// 质控使用的分析模式
        /// </summary>
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get
            {
                return lJQcAnalyseModes;
            }
        }

        /// <summary>
        /// 采样架上试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                // The rack-wide list is m60CbcRegTypes followed by m60DiffRegTypes, the same
                // arrays that CbcReagentTypes and DiffReagentTypes return, copied into a new array
                // each call. The BCS model uses m60CbcRegTypesNrbc here instead.
                List<ReagentType> regTypes = new List<ReagentType>();
                regTypes.AddRange(m60CbcRegTypes);
                regTypes.AddRange(m60DiffRegTypes);
                return regTypes.ToArray();
            }
        }

        /// <summary>
        /// CBC通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] CbcReagentTypes
        {
            get { return m60CbcRegTypes; }
        }
        /// <summary>
        /// DIFF通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] DiffReagentTypes
        {
            get { return m60DiffRegTypes; }
        }
        /// <summary>
        /// RET通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] RetReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// M6采样架上试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                List<ReagentType> regTypes = new List<ReagentType>();
                regTypes.AddRange(m6CbcRegTypes);
                regTypes.AddRange(m6DiffRegTypes);
                return regTypes.ToArray();
            }
        }

        /// <summary>
        /// M6 CBC通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] M6CbcReagentTypes
        {
            get { return m6CbcRegTypes; }
        }
        /// <summary>
        /// M6 DIFF通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] M6DiffReagentTypes
        {
            get { return m6DiffRegTypes; }
        }
        /// <summary>
        /// M6 RET通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] M6RetReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// SFA采样架上试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                List<ReagentType> regTypes = new List<ReagentType>();
                regTypes.AddRange(sfaCbcRegTypes);
                regTypes.AddRange(sfaDiffRegTypes);
                return regTypes.ToArray();
            }
        }

        /// <summary>
        /// SFA CBC通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] SFACbcReagentTypes
        {
            get { return sfaCbcRegTypes; }
        }
        /// <summary>
        /// SFA DIFF通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] SFADiffReagentTypes
        {
            get { return sfaDiffRegTypes; }
        }
        /// <summary>
        /// SFA RET通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] SFARetReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// CRP通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] CRPReagentTypes
        {
            // This model has no CRP or SAA channel reagents; both getters return a new zero-length
            // array rather than null.
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// SAA通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] SAAReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// NRBC采样架上试剂种类（由具体仪器实现）
        /// 如果仪器采样架上没有NRBC试剂,必须仍提供此接口;否则定期清洗界面编程复杂.
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
            get { return nrbcRegTypes; }
        }

        /// <summary>
        /// 体液检测试剂种类（由具体仪器实现）
        /// </summary>
        public ReagentType[] BodyReagentTypes
        {
            get
            {
                return bodyRegTypes;
            }
        }

        /// <summary>
        /// 质控品测定计数模式数据
        /// </summary>
        /// <param name="instrumentQCChannelType"></param>
        /// <returns></returns>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            // Returns the stored table for blood routine or body fluid QC. There is no CRP branch,
            // so a CRP request falls through to the empty result, matching the missing CRP key in
            // LJQcAnalyseModes.
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
            {
                return lJBloodRouteQcCountModes;
            }

            if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
            {
                return lJBodyFluidQcCountModes;
            }

            // A new empty dictionary, never null, for any channel other than the two above.
            return new Dictionary<SampleMode, List<BloodMode>>();
        }




        /// <summary>
        /// Assigned only in the constructor; being readonly, the reference cannot change after
        /// construction.
        /// </summary>
        readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;
    }
}
