/*
 * Describes one analyzer model's configuration as a single shared instance: the parameters it
 * reports, the alert codes it raises per channel, the analysis modes and graphs it supports, the
 * reagent types for each hardware variant, and the count modes for each LJ QC channel. Fixed lists
 * are fields on this class or inherited from BC7500SeriesBase. Composite properties such as
 * ReportParam, ResearchParam, Alert and AnalyseModes join those lists into a new array on every
 * read. The private constructor runs once, through the static instance field, and narrows the
 * shared graph and mode-combination tables to this model. Channels the model lacks, such as RET,
 * NRBC report items and SAA, return empty arrays rather than null.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public sealed class BC7500CRPInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {
        /// <summary>
        /// Graph definitions kept only for this model's analysis modes; built once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;

        /// <summary>
        /// Entries from the shared CRP series table, narrowed to InstrumentType.BC7500CRP in the
        /// constructor.
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        /// <summary>
        /// The three CRP report names; ReportParam appends them last, and CRPReportParam returns
        /// this same array.
        /// </summary>
        private readonly string[] crpReport = new string[] { "Crp", "HSCrp", "ConCrp" };

        /// <summary>
        /// Research items specific to this model; ResearchParam appends them after the inherited
        /// BaseResearchParam.
        /// </summary>
        private readonly string[] reaserchParams = new string[] { "NrbcCount", "NrbcPercent", "WbcB", "TncB" };

        /// <summary>
        /// Private so the static instance field is the only way to get an object. Instance field
        /// initializers, including analyseModes, run before this body, so reading AnalyseModes here
        /// already includes "CRP". If that list were assigned later in the constructor body, the
        /// graph filter would see only the base modes.
        /// </summary>
        private BC7500CRPInstrument()
        {
            // The mode list is passed through ExtendToIncludeLisCompatibleModes before it filters
            // the base graph table, so the filter uses the extended list rather than the bare one.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs, AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc73CRP_75CRPSerialEntries, new InstrumentType[] { InstrumentType.BC7500CRP });
        }

        /// <summary>
        /// 血常规模式和分析模式组合(血常规检测项相关)
        /// </summary>
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            // Returns the stored array itself, computed once, rather than a copy.
            get { return bloodModeAnalyseModeCombine; }
        }

        //
        // static section
        //
        private static readonly BC7500CRPInstrument instance = new BC7500CRPInstrument();

        /// <summary>
        /// BC7500CRP的单一实例
        /// </summary>
        public static BC7500CRPInstrument Instance { get { return instance; } }

        /// <summary>
        /// 图形定义集合
        /// </summary>
        public AnalyzeUserGraphsEntry[] UserGraphs { get { return userGraphs; } }

        /// <summary>
        /// The three base groups come straight from BC7500SeriesBase without change.
        /// </summary>
        public string[] ReportWBC { get { return BaseReportWBC; } }

        public string[] ReportRBC { get { return BaseReportRBC; } }

        public string[] ReportPLT { get { return BaseReportPLT; } }

        /// <summary>
        /// This model has no RET or NRBC report items. The empty arrays let callers loop over the
        /// result without a null check.
        /// </summary>
        public string[] ReportRET { get { return new string[0]; } }

        public string[] ReportNRBC { get { return new string[0]; } }

        public string[] CRPReportParam { get { return this.crpReport; } }

        public string[] SAAReportParam { get { return new string[0]; } }

        /// <summary>
        /// Builds a new list on every read in the fixed order WBC, RBC, PLT, CRP, with no NRBC
        /// group. For example, base groups of lengths a, b and c give a + b + c + 3 names.
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                List<string> reportItems = new List<string>();

                reportItems.AddRange(this.ReportWBC);
                reportItems.AddRange(this.ReportRBC);
                reportItems.AddRange(this.ReportPLT);
                reportItems.AddRange(this.crpReport);
                return reportItems.ToArray();
            }
        }

        /// <summary>
        /// A new array on every read: the inherited research items followed by the four local ones,
        /// so its length is BaseResearchParam's length plus 4.
        /// </summary>
        public string[] ResearchParam
        {
            get
            {
                List<string> researchItems = new List<string>();
                researchItems.AddRange(this.BaseResearchParam);
                researchItems.AddRange(this.reaserchParams);
                return researchItems.ToArray();
            }
        }

        public string[] ReportBodyParam { get { return this.BaseReportBodyParam; } }

        public string[] ResearchBodyParam { get { return this.BaseResearchBodyParam; } }

        /// <summary>
        /// WBC报警代码（按显示优先级降序排列）
        /// </summary>
        public AbnormalAlert[] WBCAlert
        {
            get
            {
                return wBCAlert;
            }
        }

        /// <summary>
        /// 28 codes. Display priority follows array position, so inserting or moving an entry
        /// changes which alert is shown ahead of the others.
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
        /// RBC报警代码（按显示优先级降序排列）
        /// </summary>
        public AbnormalAlert[] RBCAlert
        {
            get
            {
                return rBCAlert;
            }
        }

        /// <summary>
        /// 16 codes, in display priority order like the WBC list.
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
        /// PLT报警代码（按显示优先级降序排列）
        /// </summary>
        public AbnormalAlert[] PLTAlert
        {
            get
            {
                return pLTAlert;
            }
        }

        /// <summary>
        /// 6 codes, in display priority order.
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
        /// CRP报警代码（按显示优先级降序排列）
        /// </summary>
        public AbnormalAlert[] CRPAlert
        {
            get { return crpAlert; }
        }

        /// <summary>
        /// The 4 CRP channel codes. Alert places them before every blood-routine code.
        /// </summary>
        private readonly AbnormalAlert[] crpAlert = new AbnormalAlert[]
        {
        	AbnormalAlert.CrpAspirationLack,
        	AbnormalAlert.CrpCHError,
        	AbnormalAlert.CrpHctInput,
        	AbnormalAlert.CrpNeedCali
        };

        /// <summary>
        /// 所有报警项
        /// </summary>
        public AbnormalAlert[] Alert
        {
            // Joins the groups in the order CRP, WBC, RBC, PLT into a new array on each read: 4 +
            // 28 + 16 + 6 = 54 entries. Priority order holds within each group, and the groups
            // follow one another in this order.
            get
            {
                List<AbnormalAlert> alerts = new List<AbnormalAlert>();
                alerts.AddRange(crpAlert);
                alerts.AddRange(wBCAlert);
                alerts.AddRange(rBCAlert);
                alerts.AddRange(pLTAlert);
                return alerts.ToArray();
            }
        }

        /// <summary>
        /// The one mode this model adds to BaseAnalyseModes. The constructor depends on it through
        /// AnalyseModes, so it must stay a field initializer.
        /// </summary>
        private readonly string[] analyseModes = new String[] { "CRP" };

        public string[] AnalyseModes
        {
            get
            {
                // A new array on each read: inherited modes first, then "CRP". If the base held
                // two modes, the result would have three, with "CRP" last.
                List<String> analysemodes = new List<string>();
                analysemodes.AddRange(this.BaseAnalyseModes);
                analysemodes.AddRange(this.analyseModes);
                return analysemodes.ToArray();
            }
        }

        public string[] SystemInnerAnalyseModes
        {
            // Empty array, not null.
            get { return new string[0]; }
        }

        public GraphDataType[] GraphDataTypes
        {
            get
            {
                return BaseGraphDataTypes;
            }
        }

        /// <summary>
        /// BloodRoutine and BodyFluid both map to "CD", and CRP maps to "CRP". Any other channel
        /// has no key, so indexing with it throws KeyNotFoundException; TryGetValue avoids that.
        /// </summary>
        readonly Dictionary<InstrumentQCChannelType, string[]> lJQcAnalyseModes = new Dictionary<InstrumentQCChannelType, string[]>()
        {{ InstrumentQCChannelType.BloodRoutine, new string[]{ "CD" } },
         { InstrumentQCChannelType.CRP, new string[]{ "CRP" } },
         { InstrumentQCChannelType.BodyFluid,new string[]{ "CD" }}};

        /// <summary>
        /// 血细胞计数（CD）的LJ质控模式跟身体液模式组合
        /// 这个LJ质控模式跟其他模式不一样（把规则里已经写死的CD当作一个模式了）；
        /// 用来指定每种通道的LJ质控模式中可以进血细胞计数的模式。
        /// </summary>
        public Dictionary<InstrumentQCChannelType, string[]> LJQcAnalyseModes
        {
            // Returns the dictionary itself, so callers share one mutable instance with this
            // singleton.
            get { return lJQcAnalyseModes; }
        }

        #region 试剂类型
        /// <summary>
        /// 获得 机器所有试剂类型(非M60,M6)
        /// </summary>
        public override ReagentType[] ReagentTypes
        {
            get
            {
                // A new array: the non-M60/M6 CBC reagent types followed by the diff types, both
                // inherited lists.
                List<ReagentType> regTypes = new List<ReagentType>();
                regTypes.AddRange(this.m60CbcRegTypes);
                regTypes.AddRange(this.m60DiffRegTypes);
                return regTypes.ToArray();
            }
        }

        /// <summary>
        ///  获得 血常规试剂类型(非M60,M6)
        /// </summary>
        public override ReagentType[] CbcReagentTypes
        {
            get
            {
                return this.m60CbcRegTypes;
            }
        }

        /// <summary>
        /// 获得 分血型试剂类型(非M60,M6)
        /// </summary>
        public override ReagentType[] DiffReagentTypes
        {
            get
            {
                return this.m60DiffRegTypes;
            }
        }

        /// <summary>
        /// 获得 网织红细胞的试剂类型
        /// </summary>
        public override ReagentType[] RetReagentTypes
        {
            get
            {
                // No RET reagents on this model. The empty array keeps callers free of null
                // checks.
                return new ReagentType[0];
            }
        }

        /// <summary>
        /// 获得 机器所有试剂类型(M60/M6)
        /// </summary>
        public override ReagentType[] M6ReagentTypes
        {
            get
            {
                // Same join as ReagentTypes but from the M6 lists: CBC first, then diff.
                List<ReagentType> regTypes = new List<ReagentType>();
                regTypes.AddRange(this.m6CbcRegTypes);
                regTypes.AddRange(this.m6DiffRegTypes);
                return regTypes.ToArray();
            }
        }

        /// <summary>
        ///  获得 血常规试剂类型(M60/M6)
        /// </summary>
        public override ReagentType[] M6CbcReagentTypes
        {
            get
            {
                return this.m6CbcRegTypes;
            }
        }

        /// <summary>
        /// 获得 分血型试剂类型(M60/M6)
        /// </summary>
        public override ReagentType[] M6DiffReagentTypes
        {
            get
            {
                return this.m6DiffRegTypes;
            }
        }

        /// <summary>
        /// 获得 网织红细胞的试剂类型(M60/M6)
        /// </summary>
        public override ReagentType[] M6RetReagentTypes
        {
            get
            {
                // Empty for the same reason as RetReagentTypes.
                return new ReagentType[0];
            }
        }

        /// <summary>
        /// 获得 机器所有试剂类型(SFA)
        /// </summary>
        public override ReagentType[] SFAReagentTypes
        {
            get
            {
                // SFA variant of the same join: CBC types, then diff types, in a new array.
                List<ReagentType> regTypes = new List<ReagentType>();
                regTypes.AddRange(this.sfaCbcRegTypes);
                regTypes.AddRange(this.sfaDiffRegTypes);
                return regTypes.ToArray();
            }
        }

        /// <summary>
        /// 获得 血常规试剂类型(SFA)
        /// </summary>
        public override ReagentType[] SFACbcReagentTypes
        {
            get
            {
                return this.sfaCbcRegTypes;
            }
        }

        /// <summary>
        /// 获得 分血型试剂类型(SFA)
        /// </summary>
        public override ReagentType[] SFADiffReagentTypes
        {
            get
            {
                return this.sfaDiffRegTypes;
            }
        }

        /// <summary>
        /// 获得 网织红细胞的试剂类型(SFA)
        /// </summary>
        public override ReagentType[] SFARetReagentTypes
        {
            get
            {
                return new ReagentType[0];
            }
        }

        /// <summary>
        /// 获得 C反应蛋白的试剂类型
        /// </summary>
        public override ReagentType[] CRPReagentTypes
        {
            get
            {
                // Inherited CRP reagent list, returned as it is.
                return this.crpRegTypes;
            }
        }

        /// <summary>
        /// 获得 血清淀粉样蛋白的试剂类型
        /// </summary>
        public override ReagentType[] SAAReagentTypes
        {
            get
            {
                // No SAA channel on this model, so the list is empty.
                return new ReagentType[0];
            }
        }

        /// <summary>
        /// 获得 Nrbc 试剂类型
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
            // Inherited nrbcRegTypes, exposed directly; this property is not an override.
            get { return this.nrbcRegTypes; }
        }

        /// <summary>
        /// 获得 Body 试剂类型
        /// </summary>
        public ReagentType[] BodyReagentTypes
        {
            get { return this.bodyRegTypes; }
        }
        #endregion
        /// <summary>
        /// Maps each of the three QC channels to an inherited count-mode dictionary. The same
        /// dictionary objects come back on every call, so changes a caller makes to one are seen by
        /// later callers.
        /// </summary>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentQCChannelType instrumentQCChannelType)
        {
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
            // Any other channel value gets a new empty dictionary, so the result is never null and
            // can be iterated directly.
            return new Dictionary<SampleMode, List<BloodMode>>();
        }

    }
}
