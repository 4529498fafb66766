/*
 * Describes one CRP-capable analyzer model with NRBC reporting as a single shared object: its
 * report and research parameter names, alert flags, analysis modes, graph types, QC count modes
 * and reagent lists. Shared values come from the protected fields of BC7500SeriesBase. This class
 * adds CRP and NRBC report names, four research names, four alert tables and the "CRP" mode, and
 * merges them on each read of the combined properties. Its CBC reagent lists come from the base
 * arrays with the Nrbc suffix, not the plain ones. The private constructor runs once via the
 * static instance field, and callers use Instance.
 */
using System.Collections.Generic;


using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Sealed, with a private constructor, so Instance is the only object. It overrides the
    /// abstract reagent properties of the base class and supplies the IBloodRoutineInstrument
    /// members.
    /// </summary>
    public sealed class BC7300NCRPInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {

        /// <summary>
        /// 7300NC-RP CRP通道的报告参数集合
        /// </summary>
        string[] reportCrp = new string[] { "Crp", "HSCrp", "ConCrp" };

        /// <summary>
        /// 7300NC-RP 有核红细胞的报告参数集合
        /// </summary>
        private string[] reportNRBC = new string[] { "NrbcCount", "NrbcPercent" };

        /// <summary>
        /// 7300NC-RP 研究参数集合
        /// </summary>
        private string[] reaserchParams = new string[] { "H_NRPercent", "L_NRPercent", "WbcN", "TncN" };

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

        #region  单例
        /// <summary>
        /// 私有化构造
        /// </summary>
        private BC7300NCRPInstrument()
        {      
            // All field initializers, both this class's and the base's, have run before this body,
            // so AnalyseModes here yields {"C", "CD", "CRP"}. That list is extended by
            // ExtendToIncludeLisCompatibleModes and then used to filter the shared
            // Bc6000_75BaseUerGraphs table.
            this.userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs, AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(this.AnalyseModes));
            // Filters the shared CRP series entries for InstrumentType.BC7300NCRP. The result is
            // stored once and served by BloodModeAnalyseModeEntries.
            this.bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc73CRP_75CRPSerialEntries, new InstrumentType[] { InstrumentType.BC7300NCRP });
        }

        /// <summary>
        /// Built during the type's static initialization, which the runtime performs once, so every
        /// Instance read returns this same fully constructed object.
        /// </summary>
        private static BC7300NCRPInstrument instance = new BC7300NCRPInstrument();

        /// <summary>
        /// 7300 nc-cRP
        /// </summary>
        public static BC7300NCRPInstrument Instance
        {
            get { return instance; }
        }

        #endregion

        #region IBloodRoutineInstrument 接口实现
        /// <summary>
        /// 血模式 功能模式组合
        /// </summary>
        private InstrumentModeCombine[] bloodModeAnalyseModeCombine;
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            // Returns the array computed in the constructor; nothing is recalculated on read.
            get { return this.bloodModeAnalyseModeCombine; }
        }

        /// <summary>
        /// 质控通道  血模式组神器对应
        /// </summary>
        private AnalyzeUserGraphsEntry[] userGraphs;
        /// <summary>
        /// Set once in the constructor. The same array object is handed to every caller.
        /// </summary>
        public AnalyzeUserGraphsEntry[] UserGraphs { get { return this.userGraphs; } }

        public string[] CRPReportParam
        {
            get
            {
                // The three CRP names. ReportParam appends this same field last.
                return this.reportCrp;
            }
        }

        public string[] SAAReportParam
        {
            get
            {
                // No SAA report parameters; a new empty array is returned each time.
                return new string[] { };
            }
        }

        public string[] ReportWBC
        {
            get
            {
                // The base class's 13 WBC names, returned as the base array itself.
                return this.BaseReportWBC;
            }
        }

        public string[] ReportRBC
        {
            get
            {
                // The base class's 8 RBC names, returned as the base array itself.
                return this.BaseReportRBC;
            }
        }

        public string[] ReportPLT
        {
            get
            {
                // The base class's 6 PLT names, returned as the base array itself.
                return this.BaseReportPLT;
            }
        }

        public string[] ReportRET
        {
            get
            {
                // No RET report parameters. The result is empty but never null.
                return new string[] { };
            }
        }

        public string[] ReportNRBC
        {
            get
            {
                // Two NRBC report names, count and percentage. ReportParam includes them through
                // this property.
                return this.reportNRBC;
            }
        }

        /// <summary>
        /// 实例化报告参数
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                // Builds a new list on each read: WBC, RBC, PLT, NRBC, CRP. That is 13 + 8 + 6 + 2
                // + 3 = 32 names. "NrbcCount" lands at index 27, right after "Plcr", and "Crp" at
                // index 29.
                List<string> r = new List<string>();
                r.AddRange(this.BaseReportWBC);
                r.AddRange(this.BaseReportRBC);
                r.AddRange(this.BaseReportPLT);
                // Read through the property rather than the field. Both return the same reportNRBC
                // array.
                r.AddRange(this.ReportNRBC);
                r.AddRange(this.reportCrp);
                return r.ToArray();
            }
        }

        public string[] ResearchParam
        {
            get
            {
                // The 16 base research names, then the four names of this class, giving 20 in a
                // new array. NRBC count and percentage are not listed here because they are
                // reported.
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
                // The 7 body-fluid report names, unchanged from the base.
                return this.BaseReportBodyParam;
            }
        }
        public string[] ResearchBodyParam
        {
            get
            {
                // The 11 body-fluid research names, unchanged from the base.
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
                // A fresh array with the CRP alerts first, then WBC, RBC and PLT: 4 + 28 + 16 + 6
                // = 54 entries. Entry 4 is AspirationError and the last entry is Thrombocytopenia.
                // Duplicates are not removed.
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
                // "C" and "CD" from the base, then "CRP". The constructor uses this three-element
                // result to build userGraphs.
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
                // No system-internal analysis modes; an empty array is returned instead of null.
                return new string[] { };
            }
        }

        public GraphDataType[] GraphDataTypes
        {
            get
            {
                // The base graph types: Rbc, Plt, Diff and Wnb.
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
                // The dictionary field itself. BloodRoutine and BodyFluid map to {"CD"}, and CRP
                // maps to {"CRP"}. A channel outside these three keys throws KeyNotFoundException
                // on indexing, while TryGetValue reports false.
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
                // Normal-family reagents: the four NRBC-variant CBC reagents, then the two Diff
                // reagents. The six entries start with DILUENT_DS, and LN/FN appear where the
                // plain CBC list has LB/FB.
                List<ReagentType> r = new List<ReagentType>();
                r.AddRange(this.m60CbcRegTypesNrbc);
                r.AddRange(this.m60DiffRegTypes);
                return r.ToArray();
            }
        }
        /// <summary>
        /// The NRBC-variant CBC array and the plain Diff array, each returned directly. There is no
        /// RET reagent list.
        /// </summary>
        public override ReagentType[] CbcReagentTypes { get { return this.m60CbcRegTypesNrbc; } }
        public override ReagentType[] DiffReagentTypes { get { return this.m60DiffRegTypes; } }
        public override ReagentType[] RetReagentTypes { get { return new ReagentType[] { }; } }

        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // M6 family: four NRBC-variant CBC reagents (6200 LYSE_LN and DYE_FN), then two
                // Diff reagents, giving 6 entries.
                List<ReagentType> r = new List<ReagentType>();
                r.AddRange(this.m6CbcRegTypesNrbc);
                r.AddRange(this.m6DiffRegTypes);
                return r.ToArray();
            }
        }
        /// <summary>
        /// Direct M6 base arrays. The RET list is a new empty array.
        /// </summary>
        public override ReagentType[] M6CbcReagentTypes { get { return this.m6CbcRegTypesNrbc; } }
        public override ReagentType[] M6DiffReagentTypes { get { return this.m6DiffRegTypes; } }
        public override ReagentType[] M6RetReagentTypes { get { return new ReagentType[] { }; } }

        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                // SFA family: the CBC part uses the WNB lyse and dye reagents in positions 2 and
                // 3, then the SFA Diff dye and lyse follow, for 6 entries.
                List<ReagentType> r = new List<ReagentType>();
                r.AddRange(this.sfaCbcRegTypesNrbc);
                r.AddRange(this.sfaDiffRegTypes);
                return r.ToArray();
            }
        }
        /// <summary>
        /// Direct SFA base arrays. The RET list is empty.
        /// </summary>
        public override ReagentType[] SFACbcReagentTypes { get { return this.sfaCbcRegTypesNrbc; } }
        public override ReagentType[] SFADiffReagentTypes { get { return this.sfaDiffRegTypes; } }
        public override ReagentType[] SFARetReagentTypes { get { return new ReagentType[] { }; } }

        /// <summary>
        /// CRP uses the two base crpRegTypes entries. SAA gets a new empty array.
        /// </summary>
        public override ReagentType[] CRPReagentTypes { get { return this.crpRegTypes; } }
        public override ReagentType[] SAAReagentTypes { get { return new ReagentType[] { }; } }
        /// <summary>
        /// Not overrides. Both base arrays are declared empty, so these lists contain no reagents.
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
            // Maps a QC channel to a base count-mode table. BodyFluid has no Auto key, so a lookup
            // of SampleMode.Auto in it fails. BloodRoutine and CRP both allow Close with
            // WholeBlood, TinyWholeBlood and Prediluent. Unknown channels get a new empty
            // dictionary rather than null. The three known tables are the same objects on every
            // call.
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType) return this.lJBloodRouteQcCountModes;
            else if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType) return this.lJBodyFluidQcCountModes;
            else if (InstrumentQCChannelType.CRP == instrumentQCChannelType) return this.lJCRPQcCountModes;
            else return new Dictionary<SampleMode, List<BloodMode>>();
        }
        #endregion

    }
}
