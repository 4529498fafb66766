/*
 * Describes one hematology analyzer model as a single shared object. It holds fixed tables of
 * report and research item names, per-channel alert types, analysis modes and quality-control mode
 * maps, and exposes reagent lists drawn from the inherited series base. The private constructor
 * runs once, when the static instance field is initialized; it filters the base user-graph table
 * by this model's analysis modes, including CRP and SAA, and filters the blood-mode combination
 * table for InstrumentType.BC7500NCS. Simple getters hand out stored arrays, while combined
 * getters build a fresh array on each call by concatenating lists in a fixed order.
 * GetLJQcCountModes picks one of three inherited quality-control count-mode maps by channel.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// BC7500NCS血球
    /// </summary>
    public sealed class BC7500NCSInstrument : BC7500SeriesBase, IBloodRoutineInstrument, IUserGraphVisitor
    {
        /// <summary>
        /// Created during static initialization of the class, so the constructor runs once, before
        /// Instance is first read; the private constructor keeps other code from creating more
        /// copies.
        /// </summary>
        private static readonly BC7500NCSInstrument instance = new BC7500NCSInstrument();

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
        /// CRP报告项目
        /// </summary>
        private readonly string[] reportCrp = new string[] { "Crp", "HSCrp", "ConCrp" };

        /// <summary>
        /// SAA报告项目
        /// </summary>
        private readonly string[] reportSaa = new string[] { "SAA" };

        /// <summary>
        /// NRBC报告项目
        /// </summary>
        private readonly string[] reportNRBC = new string[] { "NrbcCount", "NrbcPercent" };

        /// <summary>
        /// 研究模式结果表
        /// </summary>
        private readonly string[] reaserchParams = new string[] { "H_NRPercent", "L_NRPercent", "WbcN", "TncN", "SAACRP" };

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

        /// <summary>
        /// CRP的报警类型
        /// </summary>
        private readonly AbnormalAlert[] crpAlert = new AbnormalAlert[]
        {
            AbnormalAlert.CrpAspirationLack,
            AbnormalAlert.CrpCHError,
            AbnormalAlert.CrpHctInput,
            AbnormalAlert.CrpNeedCali
        };

        /// <summary>
        /// SAA的报警类型
        /// </summary>
        private readonly AbnormalAlert[] saaAlert = new AbnormalAlert[]
        {
            AbnormalAlert.SaaCHError
        };

        #endregion

        /// <summary>
        /// 分析模式
        /// </summary>
        private readonly string[] analyseModes = new string[] { "CRP", "SAA" };

        /// <summary>
        /// 系统自带分析模式
        /// </summary>
        private readonly string[] systemInnerAnalyseModes = new string[] { "SAAD" };

        /// <summary>
        /// 样本模式对应质控模式
        /// </summary>
        private readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>
            {
                {InstrumentQCChannelType.BloodRoutine,new string[]{"CD"} },
                {InstrumentQCChannelType.BodyFluid,new string[]{"CD"} },
                {InstrumentQCChannelType.CRP,new string[]{"CRP","SAA"} }
            };

        #region 构造方法
        /// <summary>
        /// The body runs after the base constructor and after this class's field initializers, so
        /// both the inherited base modes and the analyseModes field are filled by the time
        /// AnalyseModes is read below.
        /// </summary>
        private BC7500NCSInstrument()
        {
            // The model's analysis modes (base modes plus "CRP" and "SAA") go through
            // ExtendToIncludeLisCompatibleModes, and that list is handed to FilterMode to choose
            // entries from the shared Bc6000_75BaseUerGraphs table; the result is computed once
            // and stored.
            userGraphs = AnalyzeUserGraphsEntry
                .FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs,
                    AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(this.AnalyseModes));

            // Computed once here from the combined serial entry table, keyed by this model's
            // InstrumentType; BloodModeAnalyseModeEntries only returns the stored result.
            this.bloodModeAnalyseModeCombine = InstrumentModeCombine
                .FilterBloodModeEntries(InstrumentModeCombine.Bc73CS_75CS_76CSSerialEntries,
                InstrumentType.BC7500NCS);
        }
        #endregion

        #region 属性
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            get
            {
                // Returns the array built in the constructor, not a copy, so all callers of the
                // singleton share the same array object.
                return this.bloodModeAnalyseModeCombine;
            }
        }

        public static BC7500NCSInstrument Instance
        {
            get { return instance; }
        }

        public AnalyzeUserGraphsEntry[] UserGraphs
        {
            get { return userGraphs; }
        }

        #region 报告模式

        public string[] CRPReportParam
        {
            get { return this.reportCrp; }
        }

        public string[] SAAReportParam
        {
            get { return this.reportSaa; }
        }

        public string[] ReportWBC
        {
            get { return BaseReportWBC; }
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
            // Reticulocyte reporting has no items on this model; an empty array is returned rather
            // than null, so callers can enumerate it without a check.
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
                // A new list is built on every read. Order: base WBC, RBC and PLT items, then NRBC
                // (2), CRP (3) and SAA (1), so the last six entries are NrbcCount, NrbcPercent,
                // Crp, HSCrp, ConCrp, SAA. Overlapping names are not removed.
                List<string> resultTableParams = new List<string>();
                resultTableParams.AddRange(BaseReportWBC);
                resultTableParams.AddRange(BaseReportRBC);
                resultTableParams.AddRange(BaseReportPLT);
                // Goes through the ReportNRBC property, which returns the same reportNRBC array
                // that the field holds.
                resultTableParams.AddRange(ReportNRBC);
                resultTableParams.AddRange(reportCrp);
                resultTableParams.AddRange(reportSaa);

                return resultTableParams.ToArray();
            }
        }
        #endregion

        #region 研究模式

        public string[] ResearchParam
        {
            get
            {
                // The base research items come first, followed by the five model-specific ones in
                // declared order, ending with "SAACRP"; the array is rebuilt on each read.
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
                // Concatenates CRP (4), SAA (1), WBC (28), RBC (16) and PLT (6) alert types in
                // that order, giving 55 entries. Unlike the per-channel getters, this returns a
                // new array on each call, and the list is not deduplicated.
                List<AbnormalAlert> alert = new List<AbnormalAlert>();
                alert.AddRange(crpAlert);
                alert.AddRange(saaAlert);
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
                // The local list shares the field's name, so the field is reached through
                // this.analyseModes on the next line. The result is the base modes followed by
                // "CRP" and "SAA"; "SAAD" is not added and is exposed only through
                // SystemInnerAnalyseModes.
                List<string> analyseModes = new List<string>();
                analyseModes.AddRange(BaseAnalyseModes);
                analyseModes.AddRange(this.analyseModes);
                return analyseModes.ToArray();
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
                // Returns the stored one-element array holding "SAAD", shared by all callers.
                return this.systemInnerAnalyseModes;
            }
        }
        #endregion

        public GraphDataType[] GraphDataTypes
        {
            get { return BaseGraphDataTypes; }
        }

        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            // Keys are BloodRoutine, BodyFluid and CRP only. BloodRoutine and BodyFluid both map
            // to "CD", and CRP maps to "CRP" and "SAA". Indexing with any other channel throws
            // KeyNotFoundException.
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
                // The NRBC variant of the CBC reagents is followed by the DIFF reagents, and a new
                // array is built on each read.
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
            // The RET reagent lists (here and in the M6 and SFA groups below) are empty arrays,
            // matching the empty ReportRET.
            get { return new ReagentType[0]; }
        }

        /// <summary>
        /// 获取仪器的试剂高级信息
        /// </summary>
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // Same CBC-then-DIFF order as ReagentTypes, taken from the M6 reagent tables.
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
                // Same CBC-then-DIFF order, taken from the SFA reagent tables.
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
            // Unlike the RET lists, the CRP and SAA reagent lists come from the base tables,
            // because this model runs those modes.
            get { return crpRegTypes; }
        }

        /// <summary>
        /// 获取SAA模式下的SFA试剂信息
        /// </summary>
        public override ReagentType[] SAAReagentTypes
        {
            get { return saaRegtTypes; }
        }

        /// <summary>
        /// 获取NRBC模式下的SFA试剂信息
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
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
            // BloodRoutine, BodyFluid and CRP are the only handled channels, and each returns an
            // inherited map as is, without copying it here.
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

            // Any other channel gets a new empty dictionary rather than null, so callers can
            // iterate the result safely; entries added to it are not kept anywhere.
            return new Dictionary<SampleMode, List<BloodMode>>();
        }
        #endregion
    }
}
