/*
 * Describes the BC7500BCS model as one shared instance whose members list the report and research
 * parameters, abnormal alerts, analysis modes, QC modes and reagent types it exposes through
 * IBloodRoutineInstrument. The private constructor runs once, during type initialization, and
 * derives the user graph list and the blood-mode/analysis-mode combinations from AnalyseModes and
 * the shared entry tables, storing both in readonly fields. Simple getters hand back stored arrays
 * or base-class values. The aggregate getters (ReportParam, ResearchParam, Alert, AnalyseModes and
 * the rack-wide reagent lists) concatenate smaller arrays in a fixed order into a new array on
 * every call. Beyond the base series data, it adds CRP and SAA items, alerts, modes and reagents.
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
    /// 在BC7500BCSInstrument类中添加了加载模式的过滤规则
    /// </summary>
    public sealed class BC7500BCSInstrument : BC7500SeriesBase, IBloodRoutineInstrument, IUserGraphVisitor
    {
        /// <summary>
        /// Returns the combinations filtered for BC7500BCS in the constructor; every caller
        /// receives that same stored array object, so a write to one of its elements is seen by all
        /// callers.
        /// </summary>
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get
            {
                return bloodModeAnalyseModeCombine;
            }
        }
        //private constructor
        private BC7500BCSInstrument()
        {
            #region UserGraphs
            // AnalyseModes is read here inside the constructor, which works because instance field
            // initializers such as analyseModes run before the constructor body. The result is
            // computed once, so edits to the mode arrays made after construction are not reflected
            // in UserGraphs.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
            #endregion UserGraphs
            #region Set Mode combine
            // Filters the shared Bc73CS_75CS_76CSSerialEntries table by the one-element type list
            // { BC7500BCS }; the stored result is what BloodModeAnalyseModeEntries returns.
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc73CS_75CS_76CSSerialEntries, new InstrumentType[] { InstrumentType.BC7500BCS });
            #endregion
        }

        //cached instance
        static readonly BC7500BCSInstrument instance = new BC7500BCSInstrument();

        /// <summary>
        /// 全局唯一一个对象
        /// </summary>
        public static BC7500BCSInstrument Instance
        {
            // Returns the single instance made by the static field initializer, which the CLR runs
            // once per AppDomain, so the private constructor runs once. An exception thrown in the
            // constructor surfaces as a TypeInitializationException on first access. Any static
            // field the constructor needs must be declared above instance, because static
            // initializers run in text order.
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Assigned only by the constructor; UserGraphs hands out this same array.
        /// </summary>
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
        /// CRP report items; CRPReportParam returns this array itself, and ReportParam copies its
        /// three entries in this order.
        /// </summary>
        readonly string[] reportCrp = new string[] { "Crp", "HSCrp", "ConCrp" };
        readonly string[] reportSaa = new string[] { "SAA" };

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
                // This model reports no RET items; a new empty array is built on each call, so
                // ReportParam gains nothing from it.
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
        /// CRP相关
        /// </summary>
        public string[] CRPReportParam
        {
            get { return reportCrp; }
        }

        /// <summary>
        /// SAA相关
        /// </summary>
        public string[] SAAReportParam
        {
            get { return reportSaa; }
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
                // Sections are appended in a fixed order: WBC, RBC, PLT, the empty RET and NRBC
                // lists, then CRP and SAA. If the three base lists hold w, r and p items, the
                // result has w+r+p+4 entries ending with Crp, HSCrp, ConCrp, SAA. A new list and
                // array are built on every call.
                List<string> reportParams = new List<string>();
                reportParams.AddRange(ReportWBC);
                reportParams.AddRange(ReportRBC);
                reportParams.AddRange(ReportPLT);
                reportParams.AddRange(ReportRET);
                reportParams.AddRange(ReportNRBC);
                reportParams.AddRange(reportCrp);
                reportParams.AddRange(reportSaa);

                return reportParams.ToArray();
            }
        }

        /// <summary>
        /// Items this model appends after BaseResearchParam; compared with the BC7500B list, it
        /// adds SAACRP as the fifth entry.
        /// </summary>
        readonly string[] reaserchParams = new string[] { "NrbcCount", "NrbcPercent", "WbcB", "TncB", "SAACRP" };//研究项目！(CellType不完全适合归入此项)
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
                // BaseResearchParam comes first and the five local items follow. With n base
                // items, NrbcCount sits at index n and SAACRP at n+4. Entries found in both lists
                // are not removed.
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

        /// <summary>
        /// 28 WBC-related alerts; WBCAlert returns this array itself, and Alert copies it after the
        /// CRP and SAA alerts.
        /// </summary>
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


        readonly AbnormalAlert[] crpAlert = new AbnormalAlert[]
        {
            AbnormalAlert.CrpAspirationLack, AbnormalAlert.CrpCHError, AbnormalAlert.CrpHctInput, AbnormalAlert.CrpNeedCali
        };


        readonly AbnormalAlert[] saaAlert = new AbnormalAlert[]
        {
            AbnormalAlert.SaaCHError
        };

        /// <summary>
        /// 异常报警信息
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                // CRP alerts come first, then SAA, WBC, RBC and PLT, giving 4+1+28+16+6 = 55
                // entries. WBC alerts therefore start at index 5, not 0, so code indexing into
                // this array cannot assume the WBCAlert layout.
                List<AbnormalAlert> alerts = new List<AbnormalAlert>();
                alerts.AddRange(crpAlert);
                alerts.AddRange(saaAlert);
                alerts.AddRange(wBCAlert);
                alerts.AddRange(rBCAlert);
                alerts.AddRange(pLTAlert);

                return alerts.ToArray();
            }
        }


        /// <summary>
        /// Model-specific modes appended after BaseAnalyseModes; because the constructor reads
        /// AnalyseModes, these two also take part in the user graph filtering.
        /// </summary>
        readonly string[] analyseModes = new string[] { "CRP", "SAA" };//分析模式!

        /// <summary>
        /// 所有分析模式
        /// </summary>
        public string[] AnalyseModes
        {
            get
            {
                // Builds a new array on each call, with the base modes first and then CRP and SAA.
                // With b base modes, the result has b+2 entries.
                List<string> modes = new List<string>();
                modes.AddRange(BaseAnalyseModes);
                modes.AddRange(analyseModes);

                return modes.ToArray();
            }
        }

        /// <summary>
        /// SAAD is listed only here and is not part of AnalyseModes, so it is not passed to the
        /// user graph filtering done by the constructor.
        /// </summary>
        readonly string[] systemInnerAnalyseModes = new string[] { "SAAD" };
        /// <summary>
        /// 系统内置分析模式
        /// </summary>
        public string[] SystemInnerAnalyseModes
        {
            get
            {
                return systemInnerAnalyseModes;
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
        /// QC modes per channel: blood routine and body fluid both use CD, and the CRP channel
        /// lists CRP and SAA. Reading a channel that is not a key through the indexer throws
        /// KeyNotFoundException, so lookups by other channel types need TryGetValue or ContainsKey.
        /// </summary>
        readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>()
    {
        {InstrumentQCChannelType.BloodRoutine,new string[]{"CD"}},
        {InstrumentQCChannelType.BodyFluid,new string[]{"CD"}},
        {InstrumentQCChannelType.CRP,new string[] {"CRP","SAA"}}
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
                // The rack-wide list is built from m60CbcRegTypesNrbc plus the DIFF reagents, so
                // it is not necessarily CbcReagentTypes (m60CbcRegTypes) followed by
                // DiffReagentTypes. A new array is built on each call.
                List<ReagentType> regTypes = new List<ReagentType>();
                regTypes.AddRange(m60CbcRegTypesNrbc);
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
            // No RET channel reagents on this model; a new zero-length array is returned on each
            // call rather than null.
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// M6采样架上试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // CBC reagents come before DIFF reagents, copied into a new array per call; the
                // SFA rack list below follows the same pattern.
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
            // Unlike BC7500B, this model returns the base crpRegTypes and saaRegtTypes arrays for
            // its CRP and SAA channels instead of empty arrays.
            get { return crpRegTypes; }
        }

        /// <summary>
        /// SAA通道试剂种类（由具体仪器实现）
        /// </summary>
        public override ReagentType[] SAAReagentTypes
        {
            get { return saaRegtTypes; }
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
            // Picks the stored count-mode table for the requested QC channel. The three checks
            // test distinct values, so their order does not change the result.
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

            // Any other channel gets a new empty dictionary rather than null, so callers can
            // enumerate the result without a null check; adding to it does not touch any stored
            // table.
            return new Dictionary<SampleMode, List<BloodMode>>();
        }



        /// <summary>
        /// Readonly and assigned only in the constructor from the filtered entry table.
        /// </summary>
        readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;
    }
}
