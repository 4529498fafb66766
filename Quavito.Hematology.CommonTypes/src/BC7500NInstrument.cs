/*
 * Describes one hematology analyzer model as a single shared object. It holds report and research
 * item tables, per-channel alert types, analysis modes, quality-control mode maps and reagent
 * lists, most of them read from the inherited series base. The private constructor runs once
 * during static initialization; it filters the base user-graph table by this model's analysis
 * modes and filters the BC7500 serial blood-mode entries for InstrumentType.BC7500N. The CRP, SAA,
 * reticulocyte and system-inner mode members return new empty arrays, so callers find no items for
 * those features. Combined getters concatenate lists into a fresh array per call, and
 * GetLJQcCountModes serves only the blood routine and body fluid channels.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// BC7500N血球
    /// </summary>
    public sealed class BC7500NInstrument : BC7500SeriesBase, IBloodRoutineInstrument, IUserGraphVisitor
    {
        /// <summary>
        /// Created during static initialization, so the private constructor runs once, before
        /// Instance is first read, and no other instance can be made from outside.
        /// </summary>
        private static readonly BC7500NInstrument instance = new BC7500NInstrument();

        /// <summary>
        /// 人体图
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;

        /// <summary>
        /// 血模式对应折算样本模式
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        #region 项目表
        /// <summary>
        /// NRBC报告项目
        /// </summary>
        private readonly string[] reportNRBC = new string[] { "NrbcCount", "NrbcPercent" };

        /// <summary>
        /// 研究模式结果表
        /// </summary>
        private readonly string[] reaserchParams = new string[] { "H_NRPercent", "L_NRPercent", "WbcN","TncN" };

        #endregion

        #region 通道报警

        /// <summary>
        /// WBC的报警类型
        /// </summary>
        private readonly AbnormalAlert[] wBCAlert = new AbnormalAlert[]
        {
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
        /// RBC的报警类型
        /// </summary>
        private readonly AbnormalAlert[] rBCAlert = new AbnormalAlert[]
        {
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
        /// PLT的报警类型
        /// </summary>
        private readonly AbnormalAlert[] pLTAlert = new AbnormalAlert[]
        {
            AbnormalAlert.PltChannelError,
            AbnormalAlert.PltClump,
            AbnormalAlert.PltScatter,
            AbnormalAlert.PltHist,
            AbnormalAlert.Thrombocytosis,
            AbnormalAlert.Thrombocytopenia
        };

        #endregion

        /// <summary>
        /// 样本模式对应质控模式
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>
            {
                {InstrumentQCChannelType.BloodRoutine,new string[]{"CD"} },
                {InstrumentQCChannelType.BodyFluid,new string[]{"CD"} }
             };

        #region 构造方法
        /// <summary>
        /// The body runs after the base constructor and after the field initializers, so the
        /// inherited tables that AnalyseModes and the reagent getters read are already set.
        /// </summary>
        private BC7500NInstrument()
        {
            // AnalyseModes yields only the base modes on this model, so FilterMode chooses graph
            // entries from Bc6000_75BaseUerGraphs using those modes plus whatever
            // ExtendToIncludeLisCompatibleModes adds.
            userGraphs = AnalyzeUserGraphsEntry
                .FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                    AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(this.AnalyseModes));


            // Filtered once from Bc7500SerialEntries for InstrumentType.BC7500N, then stored for
            // BloodModeAnalyseModeEntries.
            this.bloodModeAnalyseModeCombine = InstrumentModeCombine
                .FilterBloodModeEntries(InstrumentModeCombine.Bc7500SerialEntries,
                InstrumentType.BC7500N);
        }
        #endregion

        #region 属性
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get
            {
                // Returns the stored array itself, not a copy, so every caller shares it.
                return this.bloodModeAnalyseModeCombine;
            }
        }

        public static BC7500NInstrument Instance
        {
            get { return instance; }
        }

        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }

        #region 报告模式
        public string[] ReportWBC
        {
            get { return BaseReportWBC; }
        }

        public string[] CRPReportParam
        {
            // No CRP items are reported on this model; an empty array is returned instead of null
            // so callers can enumerate without checks. SAAReportParam and ReportRET follow the
            // same rule.
            get { return new string[0]; }
        }

        public string[] SAAReportParam
        {
            get { return new string[0]; }
        }

        public string[] ReportRBC
        {
            get { return BaseReportRBC; }
        }

        public string[] ReportPLT
        {
            get { return BaseReportPLT; }
        }

        public string[] ReportRET
        {
            get { return new string[0]; }
        }

        public string[] ReportNRBC
        {
            get { return this.reportNRBC; }
        }

        public string[] ReportParam
        {
            get
            {
                // A new list is built on each read. Order: base WBC, RBC and PLT items, then the
                // two NRBC items, so NrbcCount and NrbcPercent are the last two entries.
                // Overlapping names are not removed.
                List<string> resultTableParams = new List<string>();
                resultTableParams.AddRange(BaseReportWBC);
                resultTableParams.AddRange(BaseReportRBC);
                resultTableParams.AddRange(BaseReportPLT);
                resultTableParams.AddRange(ReportNRBC);

                return resultTableParams.ToArray();
            }
        }
        #endregion

        #region 研究模式

        public string[] ResearchParam
        {
            get
            {
                // The base research items come first, then the four model-specific ones in
                // declared order, ending with "TncN"; the array is rebuilt on each read.
                List<string> researchTableParams = new List<string>();
                researchTableParams.AddRange(BaseResearchParam);
                researchTableParams.AddRange(reaserchParams);
                return researchTableParams.ToArray();
            }
        }
        #endregion

        public string[] ReportBodyParam
        {
            get { return BaseReportBodyParam; }
        }

        public string[] ResearchBodyParam
        {
            get { return BaseResearchBodyParam; }
        }

        #region 报警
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

        public AbnormalAlert[] Alert
        {
            get
            {
                // WBC (28), RBC (16) and PLT (6) alert types are joined in that order, giving 50
                // entries in a new array per call, with no deduplication.
                List<AbnormalAlert> alert = new List<AbnormalAlert>();
                alert.AddRange(wBCAlert);
                alert.AddRange(rBCAlert);
                alert.AddRange(pLTAlert);
                return alert.ToArray();
            }
        }
        #endregion

        #region 分析模式
        public string[] AnalyseModes
        {
            get
            {
                // Hands back what BaseAnalyseModes yields without building a new list, so this
                // model adds no modes of its own; the constructor's graph filtering depends on
                // this value.
                return BaseAnalyseModes;
            }
        }

        /// <summary>
        /// 系统自带分析模式
        /// </summary>
        /// <returns>系统自带分析模式数组</returns>
        public string[] SystemInnerAnalyseModes
        {
            get
            {
                // This model has no system-inner analysis modes, so an empty array is returned
                // rather than null.
                return new string[0];
            }
        }
        #endregion

        public GraphDataType[] GraphDataTypes
        {
            get { return BaseGraphDataTypes; }
        }

        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            // The only keys are BloodRoutine and BodyFluid, both mapping to "CD". The CRP channel
            // is absent, so indexing this map with it throws KeyNotFoundException, and TryGetValue
            // or ContainsKey must be used instead.
            get { return lJQcAnalyseModes; }
        }

        #region 试剂信息
        /// <summary>
        /// 获取仪器的试剂高级信息
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                // The NRBC variant of the CBC reagents precedes the DIFF reagents. The M6 and SFA
                // groups below use the same order, and each combined read builds a new array.
                List<ReagentType> reagent = new List<ReagentType>();
                reagent.AddRange(m60CbcRegTypesNrbc);
                reagent.AddRange(m60DiffRegTypes);
                return reagent.ToArray();
            }
        }

        /// <summary>
        /// 获取CBC模式下的试剂信息
        /// </summary>
        public override ReagentType[] CbcReagentTypes
        {
            get { return m60CbcRegTypesNrbc; }
        }

        /// <summary>
        /// 获取DIFF模式下的试剂信息
        /// </summary>
        public override ReagentType[] DiffReagentTypes
        {
            get { return m60DiffRegTypes; }
        }

        /// <summary>
        /// 获取RET模式下的试剂信息
        /// </summary>
        public override ReagentType[] RetReagentTypes
        {
            // The RET reagent lists, here and in the M6 and SFA groups, are empty arrays, matching
            // the empty ReportRET.
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// 获取仪器的试剂高级信息
        /// </summary>
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                List<ReagentType> reagent = new List<ReagentType>();
                reagent.AddRange(m6CbcRegTypesNrbc);
                reagent.AddRange(m6DiffRegTypes);

                return reagent.ToArray();
            }
        }

        /// <summary>
        /// 获取CBC模式下的试剂信息
        /// </summary>
        public override ReagentType[] M6CbcReagentTypes
        {
            get { return m6CbcRegTypesNrbc; }
        }

        /// <summary>
        /// 获取DIFF模式下的试剂信息
        /// </summary>
        public override ReagentType[] M6DiffReagentTypes
        {
            get { return m6DiffRegTypes; }
        }

        /// <summary>
        /// 获取RET模式下的试剂信息
        /// </summary>
        public override ReagentType[] M6RetReagentTypes
        {
            get { return new ReagentType[0]; }
        }


        /// <summary>
        /// 获取仪器的SFA试剂高级信息
        /// </summary>
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                List<ReagentType> reagent = new List<ReagentType>();
                reagent.AddRange(sfaCbcRegTypesNrbc);
                reagent.AddRange(sfaDiffRegTypes);
                return reagent.ToArray();
            }
        }

        /// <summary>
        /// 获取CBC模式下的SFA试剂信息
        /// </summary>
        public override ReagentType[] SFACbcReagentTypes
        {
            get { return sfaCbcRegTypesNrbc; }
        }

        /// <summary>
        /// 获取DIFF模式下的SFA试剂信息
        /// </summary>
        public override ReagentType[] SFADiffReagentTypes
        {
            get { return sfaDiffRegTypes; }
        }

        /// <summary>
        /// 获取RET模式下的SFA试剂信息
        /// </summary>
        public override ReagentType[] SFARetReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// 获取CRP模式下的SFA试剂信息
        /// </summary>
        public override ReagentType[] CRPReagentTypes
        {
            // Returns an empty CRP reagent list, consistent with the empty CRPReportParam;
            // SAAReagentTypes below does the same.
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// 获取SAA模式下的SFA试剂信息
        /// </summary>
        public override ReagentType[] SAAReagentTypes
        {
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// 获取NRBC模式下的SFA试剂信息
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
            // NRBC and body-fluid reagents come straight from the inherited tables and are not
            // part of the combined ReagentTypes list.
            get { return nrbcRegTypes; }
        }

        /// <summary>
        /// 获取体液模式下的SFA试剂信息
        /// </summary>
        public ReagentType[] BodyReagentTypes
        {
            get { return bodyRegTypes; }
        }
        #endregion

        /// <summary>
        /// 根据通道获取文件夹结构为质控模式-->计数模式 的质控模式
        /// </summary>
        /// <param name="instrumentQCChannelType">质控通道</param>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
            // Only BloodRoutine and BodyFluid are handled, matching the keys of lJQcAnalyseModes;
            // each returns an inherited map as is.
            if (InstrumentQCChannelType.BloodRoutine == instrumentQCChannelType)
            {
                return lJBloodRouteQcCountModes;
            }
            else if (InstrumentQCChannelType.BodyFluid == instrumentQCChannelType)
            {
                return lJBodyFluidQcCountModes;
            }

            // CRP and any other channel reach this line and get a new empty dictionary rather than
            // null, so callers can iterate without checks; entries added to it are not kept.
            return new Dictionary<SampleMode, List<BloodMode>>();
        }
        #endregion
    }
}
