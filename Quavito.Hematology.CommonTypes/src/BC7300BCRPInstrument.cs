/*
 * Describes one CRP-capable analyzer model as a single shared object: the parameter names it
 * reports, its alert flags, analysis modes, graph types, QC count modes and reagent lists. Most
 * values come from the protected arrays and dictionaries of BC7500SeriesBase. This class adds
 * three CRP report names, four research names, four alert tables and the "CRP" mode, and the
 * combined properties merge these with the base lists again on every read. The private constructor
 * runs once, through the static instance field, and builds the user-graph and blood-mode tables
 * from the merged mode list. Callers reach everything through Instance.
 */
using System.Collections.Generic;

using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The private constructor and the sealed modifier leave Instance as the only object of this
    /// type. The abstract reagent properties of the base class are overridden further down, and the
    /// report, alert and mode members satisfy IBloodRoutineInstrument.
    /// </summary>
    public sealed class BC7300BCRPInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {
        /// <summary>
        /// 7300BC-RP CRP通道的报告参数集合
        /// </summary>

        private string[] crpReport = new string[] { "Crp", "HSCrp", "ConCrp" };

        /// <summary>
        /// 7300BC-RP 研究参数集合
        /// </summary>
        private string[] reaserchParams = new string[] { "NrbcCount", "NrbcPercent", "WbcB", "TncB" };

        #region 仪器报警定义
        /// <summary>
        /// 白细胞通道报警提示
        /// </summary>
        private AbnormalAlert[] wBCAlert = new AbnormalAlert[]
        {
            AbnormalAlert.AspirationError,  // 吸样出错
            AbnormalAlert.AspirationAbnormal,                           // 吸样异常
            AbnormalAlert.SystError,                                    // 仪器故障
            AbnormalAlert.StatusAbn,                                    // 状态异常
            AbnormalAlert.WnbAnalysisAbn,                               // 无核细胞分析异常

            AbnormalAlert.DiffChannelError,                             // 白细胞分类通道异常
            AbnormalAlert.Pancytopenia,                                 // 全血细胞减少
            AbnormalAlert.RbcLyseResist,                                // 红细胞溶解抗

            AbnormalAlert.WbcScatterAbnormal,                           // 白细胞散点图异常
            AbnormalAlert.WnbScatterAbnormal,                           // 无核细胞散点图异常

            AbnormalAlert.Blasts,                                       // 疑似未成熟细胞
            AbnormalAlert.LymphoBlasts,                                 // 淋巴母细胞
            AbnormalAlert.ImmatureGran,                                 // 未成熟粒细胞
            AbnormalAlert.AtypicalLym,                                  // 异常淋巴细胞


            AbnormalAlert.AbnNrbc,                                      // 异常有核红细胞
            AbnormalAlert.LeftShift,                                    // 核左移
            AbnormalAlert.NrbcPresent,                                  // 有核红细胞的存在
            AbnormalAlert.WbcFragments,                                 // 白细胞碎片
            AbnormalAlert.LipidParticles,                               // 脂质颗粒

            AbnormalAlert.Basophilia,                                   // 嗜碱性粒细胞增多
            AbnormalAlert.Eosinophilia,                                 // 嗜酸性粒细胞增多
            AbnormalAlert.Monocytosis,                                  // 单核细胞增多

            AbnormalAlert.Lymphocytosis,                                // 淋巴细胞增多
            AbnormalAlert.Lymphopenia,                                  // 淋巴细胞减少

            AbnormalAlert.Neutrophilia,                                 // 中性粒细胞增多
            AbnormalAlert.Neutropenia,                                  // 中性粒细胞减少

            AbnormalAlert.WbcfLeukocytosis,                             // 白细胞计数增高
            AbnormalAlert.WbcLeukocypenia                               // 白细胞计数减低
        };

        /// <summary>
        /// 红细胞通道报警提示
        /// </summary>
        private AbnormalAlert[] rBCAlert = new AbnormalAlert[]
        {
            AbnormalAlert.Clog,                                         // 堵孔
            AbnormalAlert.HgbCHError,                                   // HGB本底偏高

            AbnormalAlert.RbcChannelError,                              // 红细胞通道异常
            AbnormalAlert.RbcCHError,                                   // RBC WBC本底偏高
            AbnormalAlert.HgbInterfere,                                 // HGB干扰出现
            AbnormalAlert.RbcAgglutination,                             // 红细胞凝集
            AbnormalAlert.InfectedRbc,                                  // 感染性疾病样图形

            AbnormalAlert.Dimorphologic,                                // 形态异常红细胞群

            AbnormalAlert.RbcHist,                                      // 红细胞直方图异常
            AbnormalAlert.Anisocytosis,                                 // 红细胞大小不均
            AbnormalAlert.Hypochromia,                                  // 低色素性红细胞比例升高

            AbnormalAlert.IronDeficiency,                               // 缺铁样红细胞
            AbnormalAlert.Macrocytosis,                                 // 大红细胞比例增高
            AbnormalAlert.Microcytosis,                                 // 小红细胞比例增高

            AbnormalAlert.Anemia,                                       // 贫血
            AbnormalAlert.Erythrocytosis                                // 红细胞增多
        };

        /// <summary>
        /// 血小板通道报警提示
        /// </summary>
        private AbnormalAlert[] pLTAlert = new AbnormalAlert[]
        {
            AbnormalAlert.PltChannelError,                              // 血小板通道异常
            AbnormalAlert.PltClump,                                     // 血小板聚集
            AbnormalAlert.PltScatter,                                   // 血小板散点异常
            AbnormalAlert.PltHist,                                      // 血小板直方图异常

            AbnormalAlert.Thrombocytosis,                               // 血小板增多症
            AbnormalAlert.Thrombocytopenia                              // 血小板减少症
        };

        /// <summary>
        /// CRP报警提示
        /// </summary>
        private AbnormalAlert[] crpAlert = new AbnormalAlert[]
        {
            AbnormalAlert.CrpAspirationLack,                    // CRP吸样量不足
            AbnormalAlert.CrpCHError,                           // CRP本底偏高
            AbnormalAlert.CrpHctInput,                          // 输入血细胞比容异常
            AbnormalAlert.CrpNeedCali,                          // CRP需要校准测量
        };

        #endregion

        #region 功能模式定义

        /// <summary>
        /// 7300模式选项
        /// </summary>
        private string[] analyseModes = new string[] { "CRP" };

        /// <summary>
        /// 7300 质控通道与选择模式的映射
        /// </summary>
        private Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>()
        {
            {InstrumentQCChannelType.BloodRoutine,new string[] {"CD"} },
            {InstrumentQCChannelType.CRP,new string[] {"CRP"} },
            {InstrumentQCChannelType.BodyFluid,new string[] {"CD"} }
        };

        #endregion

        #region 单例
        /// <summary>
        /// 私有化构造
        /// </summary>
        private BC7300BCRPInstrument()
        {
            // AnalyseModes is read inside the constructor body. By then every field initializer of
            // this class and of BC7500SeriesBase has run, so it yields {"C", "CD", "CRP"}. That
            // list goes through ExtendToIncludeLisCompatibleModes, and the result filters the
            // shared Bc6000_75BaseUerGraphs table.
            this.userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs, AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(this.AnalyseModes));
            // Keeps only the entries of the shared CRP series table that FilterBloodModeEntries
            // selects for InstrumentType.BC7300BCRP. The array is computed once here and returned
            // unchanged by BloodModeAnalyseModeEntries afterwards.
            this.bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc73CRP_75CRPSerialEntries, new InstrumentType[] { InstrumentType.BC7300BCRP });
        }

        /// <summary>
        /// The runtime runs this static initializer once for the type, so every read of Instance
        /// sees this same object with its constructor already finished.
        /// </summary>
        private static BC7300BCRPInstrument instance = new BC7300BCRPInstrument();

        /// <summary>
        /// 7300 bc-cRP
        /// </summary>
        public static BC7300BCRPInstrument Instance
        {
            get { return instance; }
        }
        #endregion

        #region IBloodRoutineInstrument 接口实现
        /// <summary>
        /// 质控通道  血模式组神器对应
        /// </summary>
        private AnalyzeUserGraphsEntry[] userGraphs;
        /// <summary>
        /// Set once by the constructor. The getter returns the stored array itself, so all callers
        /// share one array object.
        /// </summary>
        public AnalyzeUserGraphsEntry[] UserGraphs { get { return this.userGraphs; } }

        /// <summary>
        /// 血模式 功能模式组合
        /// </summary>
        private InstrumentModeCombine[] bloodModeAnalyseModeCombine;
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            // Returns the array filtered in the constructor; no filtering happens on read.
            get { return this.bloodModeAnalyseModeCombine; }
        }

        public string[] ReportWBC
        {
            get
            {
                // Returns the base class's 13-name WBC array itself, not a copy.
                return this.BaseReportWBC;
            }
        }

        public string[] ReportRBC
        {
            get
            {
                // The 8 RBC names, from "Rbc" to "RdwSD", taken directly from the base.
                return this.BaseReportRBC;
            }
        }

        public string[] ReportPLT
        {
            get
            {
                // The 6 PLT names, from "Plt" to "Plcr", taken directly from the base.
                return this.BaseReportPLT;
            }
        }

        public string[] ReportRET
        {
            get
            {
                // No RET report parameters. A new empty array is returned on each read, so callers
                // get an empty array rather than null.
                return new string[] { };
            }
        }

        public string[] ReportNRBC
        {
            get
            {
                // Empty here: the NRBC count and percentage names sit in reaserchParams, so
                // ResearchParam lists them and ReportParam does not.
                return new string[] { };
            }
        }

        public string[] CRPReportParam
        {
            get
            {
                // The three CRP names. ReportParam appends this same field at its end, so the two
                // properties cannot drift apart.
                return this.crpReport;
            }
        }

        public string[] SAAReportParam
        {
            get
            {
                // No SAA report parameters for this model; each read allocates a new empty array.
                return new string[] { };
            }
        }

        /// <summary>
        /// 实例化报告参数
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                // Builds a new list on every read, in the order WBC, RBC, PLT, CRP: 13 + 8 + 6 + 3
                // gives 30 names, with "Wbc" first and "ConCrp" last.
                List<string> r = new List<string>();
                r.AddRange(this.ReportWBC);
                r.AddRange(this.ReportRBC);
                r.AddRange(this.ReportPLT);
                // Uses the field directly rather than CRPReportParam. Both name the same array.
                r.AddRange(this.crpReport);
                return r.ToArray();
            }
        }

        public string[] ResearchParam
        {
            get
            {
                // The 16 base research names come first, then this class's four, for 20 in total.
                // "NrbcCount" and "NrbcPercent" therefore appear here as research values.
                List<string> r = new List<string>();

                r.AddRange(this.BaseResearchParam);
                r.AddRange(this.reaserchParams);
                return r.ToArray();
            }
        }

        public string[] ReportBodyParam
        {
            get
            {
                // The 7 body-fluid report names from the base, returned without change.
                return this.BaseReportBodyParam;
            }
        }
        public string[] ResearchBodyParam
        {
            get
            {
                // The 11 body-fluid research names from the base, returned without change.
                return this.BaseResearchBodyParam;
            }
        }

        /// <summary>
        /// 实例化白细胞报警提示
        /// </summary>
        public AbnormalAlert[] WBCAlert { get { return wBCAlert; } }

        /// <summary>
        /// 实例化红细胞报警提示
        /// </summary>
        public AbnormalAlert[] RBCAlert { get { return rBCAlert; } }

        /// <summary>
        /// 实例化血小板报警提示
        /// </summary>
        public AbnormalAlert[] PLTAlert { get { return pLTAlert; } }

        /// <summary>
        /// 实例化报警提示
        /// </summary>
        public AbnormalAlert[] Alert
        {
            get
            {
                // Concatenates the alert tables into a new array on every read, CRP first and then
                // WBC, RBC and PLT: 4 + 28 + 16 + 6 = 54 entries. Index 0 is CrpAspirationLack and
                // index 4 is AspirationError. Nothing is deduplicated.
                List<AbnormalAlert> r = new List<AbnormalAlert>();
                r.AddRange(this.crpAlert);
                r.AddRange(this.wBCAlert);
                r.AddRange(this.rBCAlert);
                r.AddRange(this.pLTAlert);
                return r.ToArray();
            }
        }

        /// <summary>
        /// 实例化模式
        /// </summary>
        public string[] AnalyseModes
        {
            get
            {
                // The base modes "C" and "CD", followed by "CRP", in a new three-element array.
                // The constructor depends on this result when it builds the user-graph table.
                List<string> r = new List<string>();
                r.AddRange(this.BaseAnalyseModes);
                r.AddRange(this.analyseModes);
                return r.ToArray();
            }
        }

        public string[] SystemInnerAnalyseModes
        {
            get
            {
                // No system-internal modes. The getter returns an empty array rather than null.
                return new string[] { };
            }
        }
        public GraphDataType[] GraphDataTypes
        {
            get
            {
                // Graph types come straight from the base: Rbc, Plt, Diff and Wnb.
                return this.BaseGraphDataTypes;
            }
        }
        /// <summary>
        /// 实例化质控功能模式对应
        /// </summary>
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            get
            {
                // Returns the dictionary field itself. BloodRoutine and BodyFluid both map to
                // {"CD"}, and CRP maps to {"CRP"}. Any other channel key is absent, so indexing
                // with it throws KeyNotFoundException, while TryGetValue returns false.
                return this.lJQcAnalyseModes;
            }
        }

        /// <summary>
        /// 实例化试剂配置模式
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                // Normal-family reagents: the four CBC reagents, then the two Diff reagents,
                // giving six entries in a fresh array with the diluent first.
                List<ReagentType> r = new List<ReagentType>();
                r.AddRange(this.m60CbcRegTypes);
                r.AddRange(this.m60DiffRegTypes);
                return r.ToArray();
            }
        }
        /// <summary>
        /// The same two base arrays that ReagentTypes joins, exposed on their own and returned as
        /// the arrays themselves.
        /// </summary>
        public override ReagentType[] CbcReagentTypes { get { return this.m60CbcRegTypes; } }
        public override ReagentType[] DiffReagentTypes { get { return this.m60DiffRegTypes; } }
        /// <summary>
        /// No RET reagents in the normal family; each read allocates a new empty array.
        /// </summary>
        public override ReagentType[] RetReagentTypes { get { return new ReagentType[] { }; } }


        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // M6 family, merged the same way: four CBC reagents, then two Diff reagents, for 6
                // entries.
                List<ReagentType> r = new List<ReagentType>();
                r.AddRange(this.m6CbcRegTypes);
                r.AddRange(this.m6DiffRegTypes);
                return r.ToArray();
            }
        }
        /// <summary>
        /// The M6 base arrays returned directly. M6RetReagentTypes is empty, like the other RET
        /// lists.
        /// </summary>
        public override ReagentType[] M6CbcReagentTypes { get { return this.m6CbcRegTypes; } }
        public override ReagentType[] M6DiffReagentTypes { get { return this.m6DiffRegTypes; } }
        public override ReagentType[] M6RetReagentTypes { get { return new ReagentType[] { }; } }


        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                // SFA family: four CBC reagents, then the SFA Diff pair (dye before lyse), for 6
                // entries.
                List<ReagentType> r = new List<ReagentType>();
                r.AddRange(this.sfaCbcRegTypes);
                r.AddRange(this.sfaDiffRegTypes);
                return r.ToArray();
            }
        }
        /// <summary>
        /// Direct SFA base arrays. The RET list is again a new empty array.
        /// </summary>
        public override ReagentType[] SFACbcReagentTypes { get { return this.sfaCbcRegTypes; } }
        public override ReagentType[] SFADiffReagentTypes { get { return this.sfaDiffRegTypes; } }
        public override ReagentType[] SFARetReagentTypes { get { return new ReagentType[] { }; } }
        /// <summary>
        /// CRP reagents are the two base crpRegTypes entries (latex, then LC lyse). The SAA list is
        /// empty.
        /// </summary>
        public override ReagentType[] CRPReagentTypes { get { return this.crpRegTypes; } }
        public override ReagentType[] SAAReagentTypes { get { return new ReagentType[] { }; } }
        /// <summary>
        /// These are not overrides. Both return base arrays declared with no elements, so the NRBC
        /// and body-fluid reagent lists have zero entries.
        /// </summary>
        public ReagentType[] NrbcReagentTypes { get { return this.nrbcRegTypes; } }
        public ReagentType[] BodyReagentTypes { get { return this.bodyRegTypes; } }

        /// <summary>
        /// 实例化质控计数模式
        /// </summary>
        /// <param name="instrumentQCChannelType"></param>
        /// <returns></returns>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            // Picks a base QC count-mode table by channel. The BloodRoutine and CRP tables have
            // Auto, Manual and Close keys, and BodyFluid has only Manual and Close. For example,
            // CRP with SampleMode.Manual gives [TinyWholeBlood, Prediluent]. Any other channel
            // value gets a new empty dictionary, so the result is never null. The three tables
            // come back as the same objects on every call.
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType) return this.lJBloodRouteQcCountModes;
            else if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType) return this.lJBodyFluidQcCountModes;
            else if (InstrumentQCChannelType.CRP == instrumentQCChannelType) return this.lJCRPQcCountModes;
            else return new Dictionary<SampleMode, List<BloodMode>>();
        }
        #endregion


    }
}
