/*
 * Describes the NRBC-capable CRP model of the same analyzer family as one shared instance: report
 * and research parameters, alert codes per channel, analysis modes, graphs, reagent types for each
 * hardware variant, and LJ QC count modes. Static lists are fields here or inherited from
 * BC7500SeriesBase. Properties that combine groups build a new array on every read. The private
 * constructor runs once, through the static instance field, and narrows the shared graph and mode
 * tables to this model. Unlike the plain CRP model, it reports two NRBC items and takes its CBC
 * reagent lists from the Nrbc variants of the inherited sets.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public sealed class BC7500NCRPInstrument : BC7500SeriesBase, IBloodRoutineInstrument
    {
        /// <summary>
        /// Graph definitions filtered to this model's modes in the constructor and then left
        /// unchanged.
        /// </summary>
        private readonly AnalyzeUserGraphsEntry[] userGraphs;

        /// <summary>
        /// Shared CRP series entries narrowed to InstrumentType.BC7500NCRP.
        /// </summary>
        private readonly InstrumentModeCombine[] bloodModeAnalyseModeCombine;

        /// <summary>
        /// Three CRP report names; ReportParam appends them after the NRBC pair.
        /// </summary>
        private readonly string[] reportCrp = new string[] { "Crp", "HSCrp", "ConCrp" };

        /// <summary>
        /// The two NRBC report names, returned by ReportNRBC and placed between PLT and CRP in
        /// ReportParam.
        /// </summary>
        private readonly string[] reportNRBC = new string[] { "NrbcCount", "NrbcPercent" };

        /// <summary>
        /// Research items for this model; ResearchParam appends them after BaseResearchParam.
        /// </summary>
        private readonly string[] reaserchParams = new string[] { "H_NRPercent", "L_NRPercent", "WbcN", "TncN" };

        /// <summary>
        /// Only the static instance field calls this constructor. Field initializers such as
        /// analyseModes have already run, so AnalyseModes here includes "CRP" when the graphs are
        /// filtered.
        /// </summary>
        private BC7500NCRPInstrument()
        {
            // The mode list is extended by ExtendToIncludeLisCompatibleModes first, and the result
            // decides which base graphs are kept.
            userGraphs = AnalyzeUserGraphsEntry.FilterMode(AnalyzeUserGraphsEntry.Bc6000_75BaseUerGraphs, AnalyzeUserGraphsEntry.ExtendToIncludeLisCompatibleModes(AnalyseModes));
            bloodModeAnalyseModeCombine = InstrumentModeCombine.FilterBloodModeEntries(InstrumentModeCombine.Bc73CRP_75CRPSerialEntries, new InstrumentType[] { InstrumentType.BC7500NCRP });
        }

        /// <summary>
        /// 血常规模式和分析模式组合(血常规检测项相关)
        /// </summary>
        public InstrumentModeCombine[] BloodModeAnalyseModeEntries
        {
            // Returns the array built once in the constructor, not a copy.
            get { return bloodModeAnalyseModeCombine; }
        }

        //
        // static section
        //
        private static readonly BC7500NCRPInstrument instance = new BC7500NCRPInstrument();

        /// <summary>
        /// BC7500NCRP的单一实例
        /// </summary>
        public static BC7500NCRPInstrument Instance { get { return instance; } }

        /// <summary>
        /// 图形定义集合
        /// </summary>
        public AnalyzeUserGraphsEntry[] UserGraphs { get { return userGraphs; } }

        /// <summary>
        /// Returns the field itself, the same array that ReportParam copies from.
        /// </summary>
        public string[] CRPReportParam { get { return this.reportCrp; } }

        public string[] SAAReportParam { get { return new string[0]; } }

        public string[] ReportWBC { get { return BaseReportWBC; } }

        public string[] ReportRBC { get { return BaseReportRBC; } }

        public string[] ReportPLT { get { return BaseReportPLT; } }

        /// <summary>
        /// No RET items on this model; the empty array saves callers a null check.
        /// </summary>
        public string[] ReportRET { get { return new string[0]; } }

        public string[] ReportNRBC { get { return this.reportNRBC; } }

        /// <summary>
        /// Reads the Base* fields directly; the Report* properties return those same fields, so
        /// both paths list the same names.
        /// </summary>
        public string[] ReportParam
        {
            get
            {
                // A new list per read, in the order WBC, RBC, PLT, NRBC, CRP. With base group
                // lengths a, b and c, the result has a + b + c + 2 + 3 names.
                List<string> reportItems = new List<string>();
                reportItems.AddRange(this.BaseReportWBC);
                reportItems.AddRange(this.BaseReportRBC);
                reportItems.AddRange(this.BaseReportPLT);
                reportItems.AddRange(this.ReportNRBC);
                reportItems.AddRange(this.reportCrp);
                return reportItems.ToArray();
            }
        }

        public string[] ResearchParam
        {
            get
            {
                // A new array: inherited research items, then the four local ones, giving the base
                // count plus 4.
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
        /// 28 WBC codes. Position sets display priority, so reordering changes which alert appears
        /// first.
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
        /// 16 RBC codes, priority by position.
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
        /// 6 PLT codes, priority by position.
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
        /// 4 CRP codes; Alert lists them ahead of all other groups.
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
            get
            {
                // A new array on each read in the order CRP, WBC, RBC, PLT: 4 + 28 + 16 + 6 = 54
                // codes. Priority order applies inside each group, and the groups follow in this
                // order.
                List<AbnormalAlert> alerts = new List<AbnormalAlert>();
                alerts.AddRange(crpAlert);
                alerts.AddRange(wBCAlert);
                alerts.AddRange(rBCAlert);
                alerts.AddRange(pLTAlert);
                return alerts.ToArray();
            }
        }

        /// <summary>
        /// The extra mode added after BaseAnalyseModes. It must be initialized before the
        /// constructor body runs, which a field initializer guarantees.
        /// </summary>
        private readonly string[] analyseModes = new String[] { "CRP" };

        public string[] AnalyseModes
        {
            get
            {
                // A fresh array: base modes, then "CRP". Two base modes would give three entries,
                // with "CRP" last.
                List<String> analysemodes = new List<string>();
                analysemodes.AddRange(this.BaseAnalyseModes);
                analysemodes.AddRange(this.analyseModes);
                return analysemodes.ToArray();
            }
        }

        public string[] SystemInnerAnalyseModes
        {
            get
            {
                // No system-internal modes; returns an empty array, not null.
                return new string[0];
            }
        }

        public GraphDataType[] GraphDataTypes
        {
            get
            {
                return BaseGraphDataTypes;
            }
        }

        /// <summary>
        /// CD is used for BloodRoutine and BodyFluid, and CRP for the CRP channel. Channels without
        /// a key throw on direct indexing, so callers need TryGetValue or ContainsKey for other
        /// values.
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
            // The dictionary itself is returned, so all callers share and can modify it.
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
                // Uses the Nrbc variant of the non-M60/M6 CBC list, then the ordinary diff list,
                // in a new array each read.
                List<ReagentType> regTypes = new List<ReagentType>();
                regTypes.AddRange(this.m60CbcRegTypesNrbc);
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
                // The Nrbc CBC list, matching the first part of ReagentTypes.
                return this.m60CbcRegTypesNrbc;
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
                // No RET reagents; empty array instead of null.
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
                // M6 join: the Nrbc CBC list, then the M6 diff list.
                List<ReagentType> regTypes = new List<ReagentType>();
                regTypes.AddRange(this.m6CbcRegTypesNrbc);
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
                // The Nrbc variant, in line with M6ReagentTypes.
                return this.m6CbcRegTypesNrbc;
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
                // SFA join: the Nrbc CBC list, then the SFA diff list, in a new array.
                List<ReagentType> regTypes = new List<ReagentType>();
                regTypes.AddRange(this.sfaCbcRegTypesNrbc);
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
                // The Nrbc variant, in line with SFAReagentTypes.
                return this.sfaCbcRegTypesNrbc;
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
                // Inherited CRP reagent list, returned unchanged.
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
                // No SAA channel, so the list is empty.
                return new ReagentType[0];
            }
        }

        /// <summary>
        /// 获得 Nrbc 试剂类型
        /// </summary>
        public ReagentType[] NrbcReagentTypes
        {
            // Inherited nrbcRegTypes, exposed directly; not an override.
            get { return this.nrbcRegTypes; }
        }

        /// <summary>
        /// 获得 Body 试剂类型
        /// </summary>
        public ReagentType[] BodyReagentTypes
        {
            // Inherited bodyRegTypes, exposed directly.
            get { return this.bodyRegTypes; }
        }
        #endregion
        /// <summary>
        /// Chooses one of three inherited count-mode dictionaries by QC channel and returns it by
        /// reference, so the same object comes back on every call.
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
            // Channels other than the three handled get a new empty dictionary, never null, so
            // callers can iterate it without checks.
            return new Dictionary<SampleMode, List<BloodMode>>();
        }
    }
}
