/*
 * Holds the fixed name lists, reagent lists, analysis modes, graph types and QC count-mode tables
 * that derived instrument classes read from their properties. Parameter and reagent arrays are
 * readonly fields, but the arrays themselves can be modified, and derived getters hand them out
 * directly. Each CBC reagent set has a plain form and an Nrbc form that share the diluent and
 * differ in the lyse and dye reagents. The QC count tables map Auto to WholeBlood, Manual to
 * TinyWholeBlood and Prediluent, and Close to all three, while the body-fluid table has only
 * Manual and Close, both mapping to BodyFluid. The abstract reagent properties make every derived
 * class choose which of these arrays it exposes.
 */
using System.Collections.Generic;



namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// BC7500系列血常规 仪器的公共定义-放置所有可能的重复
    /// </summary>
    public abstract class BC7500SeriesBase
    {
        #region 参数定义

        /// <summary>
        /// 默认白细胞通道的参数
        /// </summary>
        protected readonly string[] BaseReportWBC = new string[] 
        {
            "Wbc",  "NeuCount", "LymCount", "MonCount" , "EosCount", "BasCount",
            "ImgCount", "NeuPercent", "LymPercent", "MonPercent", "EosPercent",
            "BasPercent", "ImgPercent"
        };

        /// <summary>
        /// 默认红细胞通道的报告参数集合
        /// </summary>
        protected readonly string[] BaseReportRBC = new string[] 
        {
            "Rbc", "Hgb", "Hct", "Mcv" , "Mch", "Mchc", "RdwCV", "RdwSD"
        };

        /// <summary>
        /// 默认血小板通道的报告参数集合
        /// </summary>
        protected readonly string[] BaseReportPLT = new string[] 
        {
            "Plt", "Mpv", "Pdw", "Pct" , "Plcc", "Plcr"
        };

        /// <summary>
        /// 默认研究参数集合
        /// </summary>
        protected readonly string[] BaseResearchParam = new string[] 
        {
            "PltI",  "WbcD",  "TncD"  , "ImeCount", "ImePercent", "Nlr", "Plr",
            "InRCount", "InRPercent", "MicCount", "MicPercent", "MacCount", "MacPercent",
            "PdwSD", "HfcCount", "HfcPercent",          
        };

        /// <summary>
        /// 默认体液白细胞报告参数集合
        /// </summary>
        protected readonly string[] BaseReportBodyParam = new string[] 
        {
            "WbcBf",  "RbcBf",  "MnCount" , "MnPercent", "PmnCount", "PmnPercent",  "TncbfCount",
        };

        /// <summary>
        /// 默认体液白细胞研究参数集合
        /// </summary>
        protected readonly string[] BaseResearchBodyParam = new string[] 
        {   //7300体液研究参数增加RBCBF
            "EosbfCount",  "EosbfPercent", "NeuCountbf",    // 新增: 中心细胞信息 Neu计数
            "NeuPerbf",    "HfbfCount",    "HfbfPercent",     // 新增: 中心细胞信息 Neu百分比
            "RbcbfR", "LybfCount",    "LybfPercent",    // 新增: 中心细胞信息 淋巴计数与百分比
            "MobfCount",    "MobfPercent"     // 新增: 中心细胞信息 单核计数与百分比
        };
        #endregion


        #region 试剂类型定义
        /// <summary>
        /// 默认血常规白细胞 体液 6000 renda普通模式通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] m60CbcRegTypes = new ReagentType[] {
                    ReagentType.REAGENTTYPE_7500CRP_DILUENT_DS,
                    ReagentType.REAGENTTYPE_6000_LB,
                    ReagentType.REAGENTTYPE_6000_LH,
                    ReagentType.REAGENTTYPE_6000_FB
                };

        /// <summary>
        /// 默认血常规白细胞 6300 普通模式通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] m6CbcRegTypes = new ReagentType[] {
                    ReagentType.REAGENTTYPE_7500CRP_DILUENT_DS,
                    ReagentType.REAGENTTYPE_6200_LYSE_LB,
                    ReagentType.REAGENTTYPE_6200_LYSE_LH,
                    ReagentType.REAGENTTYPE_6200_DYE_FB
                };

        /// <summary>
        /// 默认血常规白细胞 60 SFA通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] sfaCbcRegTypes = new ReagentType[] {
                    ReagentType.REAGENTTYPE_7500CRP_DILUENT_DS,
                    ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_HGB,
                    ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_BASO,
                    ReagentType.REAGENTTYPE_7500CRP_DYE_SF_A_BASO
                };

        /// <summary>
        /// 默认有核红细胞参数 6000 普通模式通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] m60CbcRegTypesNrbc = new ReagentType[] {
                    ReagentType.REAGENTTYPE_7500CRP_DILUENT_DS,
                    ReagentType.REAGENTTYPE_6000_LN,
                    ReagentType.REAGENTTYPE_6000_LH,
                    ReagentType.REAGENTTYPE_6000_FN
                };

        /// <summary>
        /// 默认有核红细胞参数 体液 6300 普通模式通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] m6CbcRegTypesNrbc = new ReagentType[] {
                    ReagentType.REAGENTTYPE_7500CRP_DILUENT_DS,
                    ReagentType.REAGENTTYPE_6200_LYSE_LN,
                    ReagentType.REAGENTTYPE_6200_LYSE_LH,
                    ReagentType.REAGENTTYPE_6200_DYE_FN
                };

        /// <summary>
        /// 默认有核红细胞参数 SFA 模式通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] sfaCbcRegTypesNrbc = new ReagentType[] {
                    ReagentType.REAGENTTYPE_7500CRP_DILUENT_DS,
                    ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_HGB,
                    ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_WNB,  // 新增: 有核红细胞计数使用WNB试剂
                    ReagentType.REAGENTTYPE_7500CRP_DYE_SF_A_WNB    // 新增: 有核红细胞计数使用WNB试剂
                };

        /// <summary>
        /// 默认血常规白细胞 体液 60 WNB DIFF普通模式通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] m60DiffRegTypes = new ReagentType[] {
                    ReagentType.REAGENTTYPE_6000_LD,
                    ReagentType.REAGENTTYPE_6000_FD
                };

        /// <summary>
        /// 默认血常规白细胞 体液 WNB DIFF普通模式通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] m6DiffRegTypes = new ReagentType[] {
                    ReagentType.REAGENTTYPE_6200_LYSE_LD,
                    ReagentType.REAGENTTYPE_6200_DYE_FD
                };

        /// <summary>
        /// 默认血常规白细胞 SFA WNB DIFF通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] sfaDiffRegTypes = new ReagentType[] {
                    ReagentType.REAGENTTYPE_7500CRP_DYE_SF_A_DIFF,  // 新增: 染料
                    ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_DIFF  // 新增：溶血素
                };

        /// <summary>
        /// 默认血常规白细胞 体液 70 RET普通模式通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] m60retRegTypes = new ReagentType[] {
                    ReagentType.REAGENTTYPE_6000_DR,
                    ReagentType.REAGENTTYPE_6000_FR
                };

        /// <summary>
        /// 默认血常规白细胞 体液 70 RET通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] m6retRegTypes = new ReagentType[] {
                    ReagentType.REAGENTTYPE_6200_DILUENT_DR,
                    ReagentType.REAGENTTYPE_6200_DYE_FR
                };

        /// <summary>
        /// 默认血常规白细胞 SFA RET通道的试剂配置定义
        /// </summary>
        protected readonly ReagentType[] sfaretRegTypes = new ReagentType[] {
                    ReagentType.REAGENTTYPE_7500CRP_DYE_SF_A_RET,
                    ReagentType.REAGENTTYPE_7500CRP_DILUENT_SF_A_RET
                };

        /// <summary>
        /// 默认有核红细胞参数 试剂配置定义
        /// </summary>
        protected readonly ReagentType[] nrbcRegTypes = new ReagentType[] {
                };

        /// <summary>
        /// 默认CRP通道的试剂配置定义
        /// </summary>
        protected ReagentType[] crpRegTypes = new ReagentType[] {
                    ReagentType.REAGENTTYPE_7500CRP_LATEX,
                    ReagentType.REAGENTTYPE_7500CRP_LYSE_LC
                };

        /// <summary>
        /// A single SAA latex reagent. Like crpRegTypes, it is declared without readonly, so a
        /// derived class can assign a different array.
        /// </summary>
        protected ReagentType[] saaRegtTypes = new ReagentType[] {
                   ReagentType.REAGENTTYPE_SAA_LATEX,
                };


        /// <summary>
        /// 默认体液 计数试剂
        /// </summary>
        protected readonly ReagentType[] bodyRegTypes = new ReagentType[] {
                };

        #endregion


        #region 功能模式定义

        /// <summary>
        /// 默认模式选项
        /// </summary>
        protected readonly string[] BaseAnalyseModes = new string[] { "C", "CD" };

        /// <summary>
        /// Four graph types, Rbc, Plt, Diff and Wnb, which both derived instruments return
        /// unchanged as GraphDataTypes.
        /// </summary>
        protected readonly GraphDataType[] BaseGraphDataTypes = new GraphDataType[] { GraphDataType.Rbc, GraphDataType.Plt, GraphDataType.Diff, GraphDataType.Wnb };

        /// <summary>
        /// LJ血常规质控计数模式
        /// </summary>
        protected readonly Dictionary<SampleMode, List<BloodMode>> lJBloodRouteQcCountModes = new
            Dictionary<SampleMode, List<BloodMode>>()
            {
                { SampleMode.Auto, new List<BloodMode>(){BloodMode.WholeBlood}},
                { SampleMode.Manual, new List<BloodMode>(){BloodMode.TinyWholeBlood,BloodMode.Prediluent}},
                { SampleMode.Close, new List<BloodMode>(){BloodMode.WholeBlood, BloodMode.TinyWholeBlood,
                BloodMode.Prediluent}}
            };

        /// <summary>
        /// LJCRP质控计数模式
        /// </summary>
        protected readonly Dictionary<SampleMode, List<BloodMode>> lJCRPQcCountModes = new
             Dictionary<SampleMode, List<BloodMode>>()
            {
                { SampleMode.Auto, new List<BloodMode>(){BloodMode.WholeBlood}},
                { SampleMode.Manual, new List<BloodMode>(){BloodMode.TinyWholeBlood,BloodMode.Prediluent}},
                { SampleMode.Close, new List<BloodMode>(){BloodMode.WholeBlood, BloodMode.TinyWholeBlood,
                BloodMode.Prediluent}}
            };

        /// <summary>
        /// 7500CRP体液质控计数模式
        /// </summary>
        protected readonly Dictionary<SampleMode, List<BloodMode>> lJBodyFluidQcCountModes = new Dictionary<SampleMode, List<BloodMode>>()
            {
               { SampleMode.Manual, new List<BloodMode>(){BloodMode.BodyFluid}},
               { SampleMode.Close, new List<BloodMode>(){BloodMode.BodyFluid}}
            };
        #endregion

        #region 血细胞所有功能模式定义
        /// <summary>
        /// The derived instruments return m6CbcRegTypes or m6CbcRegTypesNrbc here. Both have four
        /// entries and the same diluent, and they differ in the LB/FB versus LN/FN lyse and dye.
        /// </summary>
        public abstract ReagentType[] M6CbcReagentTypes { get; }

        /// <summary>
        /// Normal CBC list: m60CbcRegTypes or m60CbcRegTypesNrbc. Entries 0 and 2 match
        /// (DILUENT_DS, 6000_LH), and entries 1 and 3 differ (LB/FB versus LN/FN).
        /// </summary>
        public abstract ReagentType[] CbcReagentTypes { get; }

        /// <summary>
        /// SFA CBC list: the plain and Nrbc arrays share the diluent and the HGB lyse, then use
        /// either the BASO or the WNB lyse and dye in positions 2 and 3.
        /// </summary>
        public abstract ReagentType[] SFACbcReagentTypes { get; }

        /// <summary>
        /// M6 Diff reagents: the same two-entry m6DiffRegTypes array (LYSE_LD, DYE_FD) in both
        /// derived instruments.
        /// </summary>
        public abstract ReagentType[] M6DiffReagentTypes { get; }

        /// <summary>
        /// Normal Diff reagents: m60DiffRegTypes (LD, then FD) in both derived instruments.
        /// </summary>
        public abstract ReagentType[] DiffReagentTypes { get; }

        /// <summary>
        /// SFA Diff reagents: sfaDiffRegTypes, which lists the dye before the lyse.
        /// </summary>
        public abstract ReagentType[] SFADiffReagentTypes { get; }

        /// <summary>
        /// The three RET reagent properties are answered with a new empty array by both derived
        /// instruments.
        /// </summary>
        public abstract ReagentType[] M6RetReagentTypes { get; }

        public abstract ReagentType[] RetReagentTypes { get; }

        public abstract ReagentType[] SFARetReagentTypes { get; }

        /// <summary>
        /// Combined M6 list. Derived classes build it by concatenating the CBC array and then the
        /// Diff array: 4 + 2 = 6 entries.
        /// </summary>
        public abstract ReagentType[] M6ReagentTypes { get; }

        /// <summary>
        /// Combined normal list, built from CBC followed by Diff. With the Nrbc form, the result is
        /// DILUENT_DS, LN, LH, FN, LD, FD.
        /// </summary>
        public abstract ReagentType[] ReagentTypes { get; }

        /// <summary>
        /// Combined SFA list. With the Nrbc form, the result is DILUENT_DS, HGB lyse, WNB lyse, WNB
        /// dye, DIFF dye, DIFF lyse.
        /// </summary>
        public abstract ReagentType[] SFAReagentTypes { get; }

        /// <summary>
        /// Derived instruments return crpRegTypes: the latex reagent, then the LC lyse.
        /// </summary>
        public abstract ReagentType[] CRPReagentTypes { get; }

        /// <summary>
        /// Both derived instruments return a new empty array here.
        /// </summary>
        public abstract ReagentType[] SAAReagentTypes { get; }
        #endregion
    }
}
