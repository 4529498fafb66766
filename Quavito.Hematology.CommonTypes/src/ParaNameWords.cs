/*
 * Defines the string names of the analyzer's result parameters as constants: blood count and
 * differential, body fluid, platelet, scattergram cluster, CRP, SAA and HbA1c values. Attributes
 * on each constant record its test type, its default unit in seven unit suits, and the names
 * handed to several Native* conversion attributes. During type initialization the static fields
 * are filled in textual order: reflection over the constants builds a name-to-attribute table, a
 * test-type-to-names map and the per-suit unit tables, a hand-written table maps names to IDS
 * keys, and a small table gives the A1c variants their own IDS keys. After that every public
 * method and property only reads these shared tables, so no call order is needed, but an exception
 * in any initializer leaves the whole class unusable. Lookups use the constant's value, matched
 * exactly and case-sensitively, and several getters hand out the shared collections themselves
 * rather than copies.
 */
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 中性粒细胞＝Neutrophil(<see cref="ParaNameWords.NeuCount"/>)
    /// 淋巴细胞＝LYmphocyte(<see cref="ParaNameWords.LymCount"/>)
    /// 单核细胞＝MOnocyte(<see cref="ParaNameWords.MonCount"/>)
    /// 嗜酸细胞＝EOsinophil(<see cref="ParaNameWords.EosCount"/>)
    /// 嗜碱细胞＝BAsophil(<see cref="ParaNameWords.BasCount"/>)
    /// 血细胞比容＝Hct(<see cref="ParaNameWords.Hct"/>)
    /// 红细胞＝Red blood cell(<see cref="ParaNameWords.Rbc"/>)
    /// 白细胞＝White blood cell(<see cref="ParaNameWords.Wbc"/>)
    /// 血小板＝Platelet(<see cref="ParaNameWords.Plt"/>)
    /// 网织细胞＝Reticulocyte(<see cref="ParaNameWords.RetCount"/>)
    /// 有核红细胞＝Nucleated RBC(<see cref="ParaNameWords.NrbcCount"/>)
    /// 未成熟粒浆细胞＝IMmature Granulocyte(<see cref="ParaNameWords.ImgCount"/>)
    /// 大血小板＝High Fluorecence Count(<see cref="ParaNameWords.HfcCount"/>)
    /// 小红细胞＝Red Blood Cell Outlier(<see cref="ParaNameWords.RbcO"/>)
    /// 大血小板＝Platelet Outlier(<see cref="ParaNameWords.PltO"/>)
    /// 异常血小板＝Platelet abnormal(<see cref="ParaNameWords.PltI"/>)
    /// 白细胞＝White blood cell(<see cref="ParaNameWords.WbcR"/>)
    /// 白细胞分布直方图数据=White blood cell distribute histogram(<see cref="ParaNameWords.WbcD"/>)
    /// 白细胞3分群荧光强度＝Leukocyte 3 Part Channel Data(<see cref="ParaNameWords.WbcB"/>)
    /// 白细胞4分群荧光强度＝Leukocyte 4 Part Channel Data(<see cref="ParaNameWords.WbcN"/>)
    /// </summary>
    public static class ParaNameWords
    {

        #region Hematology Parameters

        #region CBC and Differential Parameters

        /// <summary>
        /// 白细胞--White blood cell
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_CBC", "IDS_PARAMETER_WBC")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("wbc"), NativeHCPConvertParameter(NativeParam = "Wbc")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "wbc")]
        [NativeDataTransConvertQueryParamType(DataTransNativeMethods.IvdQueryParamType.QUERYTYPE_WBC)]
        public const string Wbc = "Wbc";

        /// <summary>
        /// 嗜碱细胞 count -- BAsophil
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_BAS")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "bas")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("bascount"), NativeHCPConvertParameter(NativeParam = "BasCount")]
        public const string BasCount = "BasCount";

        /// <summary>
        /// 嗜碱细胞 percentage -- BAsophil
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_BAS")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "basper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "%", "", "", "%", "%", "")]
        [NativeCommportConvertParam("baspercent"), NativeHCPConvertParameter(NativeParam = "BasPercent")]
        public const string BasPercent = "BasPercent";

        /// <summary>
        /// 中性粒细胞 count -- Neutrophil
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_NEU")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "neu")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("neucount"), NativeHCPConvertParameter(NativeParam = "NeuCount")]
        public const string NeuCount = "NeuCount";

        /// <summary>
        /// 中性粒细胞 percentage -- Neutrophil
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_NEU")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "neuper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "%", "", "", "%", "%", "")]
        [NativeCommportConvertParam("neupercent"), NativeHCPConvertParameter(NativeParam = "NeuPercent")]
        public const string NeuPercent = "NeuPercent";

        /// <summary>
        /// 嗜酸细胞 count -- EOsinophil
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_EOS")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "eos")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("eoscount"), NativeHCPConvertParameter(NativeParam = "EosCount")]
        public const string EosCount = "EosCount";

        /// <summary>
        /// 嗜酸细胞 percentage -- EOsinophil
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_EOS")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "eosper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "%", "", "", "%", "%", "")]
        [NativeCommportConvertParam("eospercent"), NativeHCPConvertParameter(NativeParam = "EosPercent")]
        public const string EosPercent = "EosPercent";

        /// <summary>
        /// 淋巴细胞 count -- LYmphocyte
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_LYM")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "lym")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("lymcount"), NativeHCPConvertParameter(NativeParam = "LymCount")]
        public const string LymCount = "LymCount";

        /// <summary>
        /// 淋巴细胞 percentage -- LYmphocyte
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_LYM")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "lymper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "%", "", "", "%", "%", "")]
        [NativeCommportConvertParam("lympercent"), NativeHCPConvertParameter(NativeParam = "LymPercent")]
        public const string LymPercent = "LymPercent";

        /// <summary>
        /// 单核细胞 count -- MOnocyte
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_MON")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "mon")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("moncount"), NativeHCPConvertParameter(NativeParam = "MonCount")]
        public const string MonCount = "MonCount";

        /// <summary>
        /// 单核细胞 percentage -- MOnocyte
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_MON")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "monper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "%", "", "", "%", "%", "")]
        [NativeCommportConvertParam("monpercent"), NativeHCPConvertParameter(NativeParam = "MonPercent")]
        public const string MonPercent = "MonPercent";

        /// <summary>
        /// 网织细胞 Percent
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_RET", "IDS_GRAPHREVIEW_RET")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "retper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "%")]
        [NativeCommportConvertParam("retpercent"), NativeHCPConvertParameter(NativeParam = "RetPercent")]
        public const string RetPercent = "RetPercent";

        /// <summary>
        /// 网织细胞 Count -- Reticulocyte
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_RET", "IDS_GRAPHREVIEW_RET")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "ret")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("retcount"), NativeHCPConvertParameter(NativeParam = "RetCount")]
        public const string RetCount = "RetCount";

        /// <summary>
        /// 网织红细胞成熟度指数 IRF--Immature Reticulocyte Fraction
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_RET", "IDS_PARAMETER_IRF")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "irf")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "%")]
        [NativeCommportConvertParam("irf"), NativeHCPConvertParameter(NativeParam = "Irf")]
        public const string Irf = "Irf";

        /// <summary>
        /// 低荧光强度网织红细胞百分比(去核细胞+低RNA网织细胞) -- Low Fluorescence Reticulocyte
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_RET", "IDS_PARAMETER_LFR")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "lfr")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "%")]
        [NativeCommportConvertParam("lfr"), NativeHCPConvertParameter(NativeParam = "Lfr")]
        public const string Lfr = "Lfr";

        /// <summary>
        /// 中荧光强度网织红细胞百分比(中等RNA含量网织细胞+高RNA网织细胞) -- Medium Fluorescence Reticulocyte
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_RET", "IDS_PARAMETER_MFR")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "mfr")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "%")]
        [NativeCommportConvertParam("mfr"), NativeHCPConvertParameter(NativeParam = "Mfr")]
        public const string Mfr = "Mfr";

        /// <summary>
        /// 高荧光强度网织红细胞百分比(最年轻网织细胞) -- High Fluorescence Reticulocyte
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_RET", "IDS_PARAMETER_HFR")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "hfr")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "%")]
        [NativeCommportConvertParam("hfr"), NativeHCPConvertParameter(NativeParam = "Hfr")]
        public const string Hfr = "Hfr";

        /// <summary>
        /// 红细胞(RBC)Red Blood Cell Count
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_CBC", "IDS_PARAMETER_RBC")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "rbc")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^12/L", "10^6/uL", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L")]
        [NativeCommportConvertParam("rbc"), NativeHCPConvertParameter(NativeParam = "Rbc")]
        [NativeDataTransConvertQueryParamType(DataTransNativeMethods.IvdQueryParamType.QUERYTYPE_RBC)]
        public const string Rbc = "Rbc";

        /// <summary>
        /// 血红蛋白(Hemoglobin)HGB or Hb
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_CBC", "IDS_PARAMETER_HGB")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "hgb")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("g/L", "g/dL", "g/L", "mmol/L", "g/dL", "g/L", "g/L")]
        [NativeCommportConvertParam("hgb"), NativeHCPConvertParameter(NativeParam = "Hgb")]
        public const string Hgb = "Hgb";

        /// <summary>
        /// 红细胞平均体积(Mean Corpuscular Volume)--
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_CBC", "IDS_PARAMETER_MCV")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "mcv")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("fL", "fL", "fL", "fL", "fL", "fL", "fL")]
        [NativeCommportConvertParam("mcv"), NativeHCPConvertParameter(NativeParam = "Mcv")]
        public const string Mcv = "Mcv";

        /// <summary>
        /// 红细胞平均血红蛋白--Mean Corpuscular Hemoglobin
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_CBC", "IDS_PARAMETER_MCH")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "mch")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("pg", "pg", "pg", "amol", "pg", "pg", "pg")]
        [NativeCommportConvertParam("mch"), NativeHCPConvertParameter(NativeParam = "Mch")]
        public const string Mch = "Mch";

        /// <summary>
        /// 红细胞平均血红蛋白浓度--Mean Corpuscular Hemoglobin Concentration
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_CBC", "IDS_PARAMETER_MCHC")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "mchc")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("g/L", "g/dL", "g/L", "mmol/L", "g/dL", "g/L", "g/L")]
        [NativeCommportConvertParam("mchc"), NativeHCPConvertParameter(NativeParam = "Mchc")]
        public const string Mchc = "Mchc";

        /// <summary>
        /// Red Blood Cells Distribution Width_Coefficient of Variation红细胞分布宽度_变异系数
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_CBC", "IDS_PARAM_GROUP_RDW")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "rdwcv")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "%", "", "", "%", "%", "%")]
        [NativeCommportConvertParam("rdwcv"), NativeHCPConvertParameter(NativeParam = "RdwCV")]
        public const string RdwCV = "RdwCV";

        /// <summary>
        /// Red Blood Cells Distribution Width――Standard Deviation红细胞分布宽度――标准差
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_CBC", "IDS_PARAM_GROUP_RDW")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "rdwsd")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("fL", "fL", "fL", "fL", "fL", "fL", "fL")]
        [NativeCommportConvertParam("rdwsd"), NativeHCPConvertParameter(NativeParam = "RdwSD")]
        public const string RdwSD = "RdwSD";

        /// <summary>
        /// 红细胞压积(Hematocrit or PVC)--Hematocrit
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_CBC", "IDS_PARAMETER_HCT")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "hct")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "%", "L/L", "L/L", "", "%", "L/L")]
        [NativeCommportConvertParam("hct"), NativeHCPConvertParameter(NativeParam = "Hct")]
        [NativeDataTransConvertQueryParamType(DataTransNativeMethods.IvdQueryParamType.QUERYTYPE_HCT)]
        public const string Hct = "Hct";

        /// <summary>
        /// 有核羽织细胞 Count -- Nucleated RBC
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_SERIAL_NRBC")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "nrbc")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("nrbccount"), NativeHCPConvertParameter(NativeParam = "NrbcCount")]
        public const string NrbcCount = "NrbcCount";

        /// <summary>
        /// 有核羽织细胞 Percentage -- Nucleated RBC
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_SERIAL_NRBC")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "nrbcper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("/100WBC", "/100WBC", "/100WBC", "/100WBC", "/100WBC", "/100WBC", "/100WBC")]
        [NativeCommportConvertParam("nrbcpercent"), NativeHCPConvertParameter(NativeParam = "NrbcPercent")]
        public const string NrbcPercent = "NrbcPercent";

        /// <summary>
        /// 血小板 Count
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAMETER_PLT", "IDS_PARAMETER_PLT")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "plt")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("plt"), NativeHCPConvertParameter(NativeParam = "Plt")]
        [NativeDataTransConvertQueryParamType(DataTransNativeMethods.IvdQueryParamType.QUERYTYPE_PLT)]
        public const string Plt = "Plt";

        /// <summary>
        /// 平均血小板容积(Mean platelet volume)--
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAMETER_PLT", "IDS_PARAMETER_MPV")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "mpv")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("fL", "fL", "fL", "fL", "fL", "fL", "fL")]
        [NativeCommportConvertParam("mpv"), NativeHCPConvertParameter(NativeParam = "Mpv")]
        public const string Mpv = "Mpv";

        /// <summary>血小板分布宽度(Platelet Distribution Width )</summary>
        [PartialAuditParamGroup("IDS_PARAMETER_PLT", "IDS_PARAMETER_PDW")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "pdw")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("pdw"), NativeHCPConvertParameter(NativeParam = "Pdw")]
        public const string Pdw = "Pdw";

        /// <summary>
        /// 血小板压积(Platelet hematocrit)-- Platelet
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAMETER_PLT", "IDS_PARAMETER_PCT")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "pct")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("mL/L", "%", "%", "mL/L", "mL/L", "%", "mL/L")]
        [NativeCommportConvertParam("pct"), NativeHCPConvertParameter(NativeParam = "Pct")]
        [NativeDataTransConvertQueryParamType(DataTransNativeMethods.IvdQueryParamType.QUERYTYPE_PCT)]
        public const string Pct = "Pct";

        /// <summary>
        /// 大血小板比率-- Platelet
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAMETER_PLT", "IDS_PARAM_GROUP_PLC")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "plcr")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "%", "", "", "%", "%", "")]
        [NativeCommportConvertParam("plcr"), NativeHCPConvertParameter(NativeParam = "Plcr")]
        public const string Plcr = "Plcr";

        /// <summary>
        /// 大血小板数--Platelet
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAMETER_PLT", "IDS_PARAM_GROUP_PLC")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "plcc")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("plcc"), NativeHCPConvertParameter(NativeParam = "Plcc")]
        public const string Plcc = "Plcc";

        /// <summary>
        /// 异常血小板指示(Platelet Abnormal Indication)--Platelet
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "plti")]
        [NativeCommportConvertParam("plti")]
        public const string PltI = "PltI";

        #endregion CBC and Differential Parameters


        #region Research Parameters

        /// <summary>
        /// 白细胞分布直方图 -- White blood cell distribution histogram
        /// </summary>
        [ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "wbcd")]
        [NativeCommportConvertParam("wbcd")]
        public const string WbcD = "WbcD";

        /// <summary>
        /// 未成熟髓系颗粒细胞--Immature myelocytes--粒浆细胞--Granulocyte
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport | NativeDataTransConvertParameterGroup.CtrResearch, NativeReportFieldName = "imgcount", NativeResearchFieldName = "ig")]
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_IMG")]
        [ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeHCPConvertParameter(NativeParam = "ImgCount")]
        [NativeCommportConvertParam("igcount")]
        public const string ImgCount = "ImgCount";

        /// <summary>
        /// 未成熟髓系颗粒细胞百分比--Immature myelocytes--粒浆细胞--Granulocyte
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAM_SERIAL_DIFF", "IDS_PARAM_GROUP_IMG")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport | NativeDataTransConvertParameterGroup.CtrResearch, NativeReportFieldName = "imgper", NativeResearchFieldName = "igper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "%", "", "", "%", "%", "")]
        [NativeHCPConvertParameter(NativeParam = "ImgPercent")]
        [NativeCommportConvertParam("igpercent")]
        public const string ImgPercent = "ImgPercent";

        /// <summary>
        /// 大容量颗粒细胞 -- HFC(High Fluorescence Count)
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "hfc")]
        [ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("hfccount")]
        public const string HfcCount = "HfcCount";

        /// <summary>
        /// 大容量颗粒细胞百分比 -- HFC(High Fluorescence Count)
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "hfcper")]
        [ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("hfcpercent")]
        public const string HfcPercent = "HfcPercent";

        /// <summary>
        /// Wbc Cluster Analysis -- 仪给、原始，白细胞3分群荧光强度数据
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "wbcb")]
        [ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("wbcb")]
        public const string WbcB = "WbcB";

        /// <summary>
        /// 白细胞原始散射数据 -- root WBC ScatterGram data
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "wbcr")]
        [ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("wbcr")]
        public const string WbcR = "WbcR";

        /// <summary>
        /// 小容量红细胞数 -- RBCO(RBC Outlier)
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "rbco")]
        [ParamDefaultUnitSuit("10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L")]
        [NativeCommportConvertParam("rbco")]
        public const string RbcO = "RbcO";

        /// <summary>
        /// 大容量血小板数 -- PLTO(PLT Outlier)
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "plto")]
        [ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("plto")]
        public const string PltO = "PltO";

        /// <summary>
        /// wbc count数据(覆盖计数分类算法计算) -- White Blood Cells Count
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "wbcn")]
        [ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [ParaName(TestType.BloodRoutine), NativeHCPConvertParameter(NativeParam = "WbcN")]
        [NativeCommportConvertParam("wbcn")]
        public const string WbcN = "WbcN";

        /// <summary>
        /// 血小板分布宽度标准差 -- Platelet Distribution Width
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "pdwsd")]
        [ParamDefaultUnitSuit("fL", "fL", "fL", "fL", "fL", "fL", "fL")]
        [NativeCommportConvertParam("pdwsd")]
        public const string PdwSD = "PdwSD";

        /// <summary>
        /// 未定义细胞数量(白细胞减三分群细胞) -- Indeterminate Nucleated Cells
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "inr")]
        [ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("inr")]
        public const string InRCount = "InRCount";

        /// <summary>
        /// 未定义细胞百分比(白细胞减三分群细胞) -- Indeterminate Nucleated Cells
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "inrper")]
        [ParamDefaultUnitSuit("‰", "‰", "‰", "‰", "‰", "‰", "")]
        [NativeCommportConvertParam("inrper")]
        public const string InRPercent = "InRPercent";

        /// <summary>
        /// 白细胞校正数--Corrected White Blood Cell
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string WbcCorrected = "WBCCorrected";

        #endregion Research Parameters

        #endregion Hematology Parameters

        #region 体液Parameters

        /// <summary>
        /// WBC in Body Fluid mode-体液白细胞
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfReport, NativeBfReportFieldName = "wbcbf")]
        [NativeCommportConvertParam("wbcbf")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        public const string WbcBf = "WbcBf";

        /// <summary>
        /// RBC in Body Fluid mode-体液红细胞
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfReport, NativeBfReportFieldName = "rbcbf")]
        [NativeCommportConvertParam("rbcbf")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^12/L", "10^6/uL", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L")]
        public const string RbcBf = "RbcBf";

        /// <summary>
        /// 单个核细胞 count -- Mono Nuclear cell
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfReport, NativeBfReportFieldName = "mn")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("mncount")]
        public const string MnCount = "MnCount";

        /// <summary>
        /// 粒细胞+嗜酸性粒细胞 -- poly nuclear cell
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfReport, NativeBfReportFieldName = "pmn")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("pmncount")]
        public const string PmnCount = "PmnCount";

        /// <summary>
        /// 单个核细胞 percentage -- Mono Nuclear cell
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfReport, NativeBfReportFieldName = "mnper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "%")]
        [NativeCommportConvertParam("mnper")]
        public const string MnPercent = "MnPercent";

        /// <summary>
        /// 粒细胞+嗜酸性粒细胞 percentage -- poly nuclear cell
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfReport, NativeBfReportFieldName = "pmnper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "%")]
        [NativeCommportConvertParam("pmnper")]
        public const string PmnPercent = "PmnPercent";

        /// <summary>
        /// 有核细胞总数 -- Total Nucleated Cell Count
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfReport, NativeBfReportFieldName = "tncbf")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^3/uL", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("tncbf")]
        public const string TncbfCount = "TncbfCount";

        #region 体液研究参数

        /// <summary>
        /// 嗜酸性粒细胞 EOS-BF(Eosinophils)绝对计数
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfResearch, NativeBfResearchFieldName = "eosbf")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("eosbfcount")]
        public const string EosbfCount = "EosbfCount";

        /// <summary>
        /// 嗜酸性粒细胞比率 EOS-BF(Eosinophils)
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfResearch, NativeBfResearchFieldName = "eosbfper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("eosbfper")]
        public const string EosbfPercent = "EosbfPercent";

        /// <summary>
        /// High Fluorescence Cell BF Count
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfResearch, NativeBfResearchFieldName = "hfbf")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("hfbf")]
        public const string HfbfCount = "HfbfCount";

        /// <summary>
        /// High Fluorescence Cell BF Percentage
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfResearch, NativeBfResearchFieldName = "hfbfper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("hfbfper")]
        public const string HfbfPercent = "HfbfPercent";

        /// <summary>
        /// 体液红细胞数(用于计算)-- RBC in Body Fluid mode
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfResearch, NativeBfResearchFieldName = "rbcbfr")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^12/L", "10^6/uL", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "")]
        [NativeCommportConvertParam("rbcbfr")]
        public const string RbcbfR = "RbcbfR";

        #endregion 体液研究参数

        #endregion 体液Parameters

        #region Platelet Parameters

        #region CBC and Differential Parameters

        /// <summary>
        /// 未成熟血小板比率(Immature platelet Fraction)--Platelet-IPF%
        /// </summary>
        [PartialAuditParamGroup("IDS_PARAMETER_PLT", "IDS_PARAMETER_IPF")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport, NativeReportFieldName = "ipf")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "%")]
        [NativeCommportConvertParam("ipf"), NativeHCPConvertParameter(NativeParam = "Ipf")]
        public const string Ipf = "Ipf";

        #endregion CBC and Differential Parameters

        #region Research Parameters

        /// <summary>
        /// 小容量血小板数--Platelet
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "micro")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "")]
        [NativeCommportConvertParam("micro")]
        public const string MicCount = "MicCount";

        /// <summary>
        /// 小容量百分比--Platelet
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "microper")]
        [ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("microper")]
        public const string MicPercent = "MicPercent";

        /// <summary>
        /// 大容量血小板总数--Platelet
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "macro")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "")]
        [NativeCommportConvertParam("macro")]
        public const string MacCount = "MacCount";

        /// <summary>
        /// 大容量血小板总百分比--Platelet
        /// </summary>
        [ParaName(TestType.BloodRoutine), NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "macroper")]
        [ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("macroper")]
        public const string MacPercent = "MacPercent";

        /// <summary>
        /// 平均血小板含量值--血小板
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrResearch, NativeResearchFieldName = "mrv")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("fL", "fL", "fL", "fL", "fL", "fL", "fL")]
        [NativeCommportConvertParam("mrv")]
        public const string Mrv = "Mrv";

        #endregion Research Parameters

        #endregion Platelet Parameters

        #region Raw Parameters


        #region 体液Parameters

        /// <summary>
        /// 嗜中性粒细胞 count -- Neutrophil(BF)
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfResearch, NativeBfResearchFieldName = "neubf")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("neubf")]
        public const string NeuCountbf = "NeuCountbf";

        /// <summary>
        /// 嗜中性粒细胞percentage -- Neutrophil
        /// </summary>
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrBfResearch, NativeBfResearchFieldName = "neubfper")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("neubfper")]
        public const string NeuPerbf = "NeuPerbf";

        #endregion 体液Parameters

        #region CBC and Differential Parameters

        /// <summary>
        /// 网织红细胞血红蛋白当量--Reticulocyte
        /// </summary>
        [PartialAuditParamGroup("IDS_ANL_RET", "IDS_PARAMETER_RHE")]
        [NativeDataTransConvertParameter(NativeDataTransConvertParameterGroup.CtrReport | NativeDataTransConvertParameterGroup.CtrResearch, NativeReportFieldName = "rhe", NativeResearchFieldName = "rhe")]
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("pg", "pg", "pg", "pg", "pg", "pg", "pg")]
        [NativeCommportConvertParam("rhe"), NativeHCPConvertParameter(NativeParam = "Rhe")]
        public const string Rhe = "Rhe";

        #endregion CBC and Differential Parameters

        #region Scattergram Cluster result

        /// <summary>
        /// 大粒易染色未成熟性粒细胞数 -- Neutrophillia Part[SN]
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string NeuSN = "NeuSN";

        /// <summary>
        /// 大粒易染色且核左移的未成熟性粒细胞数 -- Rhabditiform Neutrophillia[BN]
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string NeuBN = "NeuBN";

        /// <summary>
        /// 异常淋巴细胞数 -- Abnormal Lymphocytes[ALY%25&ALY#]
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string ALym = "ALym";

        /// <summary>
        /// 浆细胞样淋巴细胞数 -- plasmocytoid lymphocyte
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string PlaALym = "PlaALym";

        /// <summary>
        /// 单核细胞样淋巴细胞数 -- mono-like lymphoctyte
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string MonALym = "MonALym";

        /// <summary>
        /// 类幼稚异常淋巴细胞数 -- Infantile-like Abnormal Lymphocytes
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string InfALym = "InfALym";

        /// <summary>
        /// 其他异常淋巴细胞数 - other ALY Lymphocytes
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string OtherALym = "OtherALym";

        /// <summary>
        /// 中性晚幼粒细胞数 -- Metamyelocyte[NeuMetGran%25&NeuMetGran#]
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string NeuMetGran = "NeuMetGran";

        /// <summary>
        /// 中性中幼粒细胞数 -- myelocyte
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string NeuMyeGran = "NeuMyeGran";


        /// <summary>
        /// 中性幼粒细胞数 -- Promyelocyte[ProGran%25&ProGran#]
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string ProGran = "ProGran";

        /// <summary>
        /// 嗜酸性幼稚粒细胞 -- Immature Eosinophils[EosProGran%25&EosProGran#]
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string EosProGran = "EosProGran";

        /// <summary>
        /// 嗜碱性幼稚粒细胞 -- Immature Basophils[BasProGran%25&BasProGran#]
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string BasProGran = "BasProGran";

        /// <summary>
        /// Immature Lymphocyte(PLY)数 -- immature lymphctye
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string ProLym = "ProLym";

        /// <summary>
        /// Immature Monocyte(PMO)数 -- immature monocyte
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string ProMon = "ProMon";

        /// <summary>
        /// 原始细胞数(母细胞数) -- primitive blasts - Blasts
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string Blasts = "Blasts";

        /// <summary>
        /// 原始中性细胞数(母中性细胞数) -- primitive neu -- blast neutrophilic
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string BlaNeu = "BlaNeu";

        /// <summary>
        /// 原始单核细胞数(母单核细胞数) -- primitive mono -- blast monocytoid
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string BlaMon = "BlaMon";

        /// <summary>
        /// 原始淋巴性细胞数(母淋巴性细胞数) -- primitive Lym -- blast lymphoid
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string BlaLym = "BlaLym";

        /// <summary>
        /// 原始未成熟细胞数(母未成熟细胞数) primitive Immature -- Blast immature
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string BlaImm = "BlaImm";

        /// <summary>
        /// 浆细胞数 -- Plasmocyte
        /// </summary>
        [ParaName(TestType.BloodRoutine)]
        public const string Pla = "Pla";

        #endregion Scattergram Cluster result

        #region Crp

        /// <summary>
        /// RTCRP浓度值 -- RTCRP
        /// </summary>
        [ParaName(TestType.Crp), ParamDefaultUnitSuit("mg/L", "mg/dL", "mg/L", "mg/L", "mg/dL", "mg/L", "")]
        [NativeCommportConvertParam("defaultcrp")]
        public const string DefaultCrp = "DefaultCrp";

        /// <summary>
        /// CRP原始值 -- CRP
        /// </summary>
        [ParaName(TestType.Crp), ParamDefaultUnitSuit("mg/L", "mg/dL", "mg/L", "mg/L", "mg/dL", "mg/L", "")]
        [NativeCommportConvertParam("rawcrp")]
        public const string RawCrp = "RawCrp";

        /// <summary>
        /// CRP校正值 -- CRP
        /// </summary>
        [ParaName(TestType.Crp), ParamDefaultUnitSuit("mg/L", "mg/dL", "mg/L", "mg/L", "mg/dL", "mg/L", "")]
        [NativeCommportConvertParam("crp")]
        public const string Crp = "Crp";

        /// <summary>
        /// HSCRP浓度值 -- HSCRP
        /// </summary>
        [ParaName(TestType.Crp), ParamDefaultUnitSuit("mg/L", "mg/dL", "mg/L", "mg/L", "mg/dL", "mg/L", "")]
        [NativeCommportConvertParam("hscrp")]
        public const string HSCrp = "HSCrp";

        /// <summary>
        /// ConCRP浓度值 -- ConCRP
        /// </summary>
        [ParaName(TestType.Crp), ParamDefaultUnitSuit("mg/L", "mg/dL", "mg/L", "mg/L", "mg/dL", "mg/L", "")]
        [NativeCommportConvertParam("concrp")]
        public const string ConCrp = "ConCrp";


        #endregion Crp

        #region Wbpc

        /// <summary>
        /// WbcO Count - WbcO Count
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("wbco")]
        public const string WbcO = "WbcO";

        /// <summary>
        ///  TNC_D
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("tncd")]
        public const string TncD = "TncD";

        /// <summary>
        ///  IMECount
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("imecount")]
        public const string ImeCount = "ImeCount";

        /// <summary>
        ///  IMEPercent
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("imepercent")]
        public const string ImePercent = "ImePercent";

        /// <summary>
        ///  H_NRPercent
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("hnrpercent")]
        public const string H_NRPercent = "H_NRPercent";

        /// <summary>
        ///  L_NRPercent
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("lnrpercent")]
        public const string L_NRPercent = "L_NRPercent";

        /// <summary>
        ///  NLR
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("nlr")]
        public const string Nlr = "Nlr";

        /// <summary>
        ///  PLR
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("plr")]
        public const string Plr = "Plr";

        /// <summary>
        ///  TNC_N
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("tncn")]
        public const string TncN = "TncN";

        /// <summary>
        /// RPI
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("rpi")]
        public const string Rpi = "Rpi";

        /// <summary>
        /// H_Ipf
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("hipf")]
        public const string H_Ipf = "H_Ipf";

        /// <summary>
        ///  IPF（count）
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L")]
        [NativeCommportConvertParam("ipfcount")]
        public const string IpfCount = "IpfCount";
        #endregion Wbpc

        #region 体液
        /// <summary>
        /// LYBF Count
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("lybf")]
        public const string LybfCount = "LybfCount";

        /// <summary>
        ///  LYBF Percent
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("lybfper")]
        public const string LybfPercent = "LybfPercent";

        /// <summary>
        ///  MOBF Count
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("mobf")]
        public const string MobfCount = "MobfCount";

        /// <summary>
        /// MOBF Percent
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("mobfper")]
        public const string MobfPercent = "MobfPercent";



        #endregion 体液

        #region Rbcd

        /// <summary>
        /// FRC Count
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "")]
        [NativeCommportConvertParam("frccount")]
        public const string FrcCount = "FrcCount";

        /// <summary>
        /// FRC Percent
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("frcper")]
        public const string FrcPercent = "FrcPercent";

        /// <summary>
        /// NEUX
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("neux")]
        public const string NeuX = "NeuX";

        /// <summary>
        /// NEUY
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("neuy")]
        public const string NeuY = "NeuY";

        /// <summary>
        /// NEUZ
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("neuz")]
        public const string NeuZ = "NeuZ";

        /// <summary>
        /// LYMX
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("lymx")]
        public const string LymX = "LymX";

        /// <summary>
        /// LYMY
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("lymy")]
        public const string LymY = "LymY";

        /// <summary>
        /// LYMZ
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("lymz")]
        public const string LymZ = "LymZ";

        /// <summary>
        /// MONX
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("monx")]
        public const string MonX = "MonX";

        /// <summary>
        /// MONY
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("mony")]
        public const string MonY = "MonY";

        /// <summary>
        /// MONZ
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("", "", "", "", "", "", "")]
        [NativeCommportConvertParam("monz")]
        public const string MonZ = "MonZ";

        /// <summary>
        /// SRBC
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "")]
        [NativeCommportConvertParam("srbc")]
        public const string Srbc = "Srbc";

        /// <summary>
        /// LRBC
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "10^12/L", "")]
        [NativeCommportConvertParam("lrbc")]
        public const string Lrbc = "Lrbc";

        /// <summary>
        /// SMCV
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("fL", "fL", "fL", "fL", "fL", "fL", "")]
        [NativeCommportConvertParam("smcv")]
        public const string Smcv = "Smcv";

        /// <summary>
        /// LMCV
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("fL", "fL", "fL", "fL", "fL", "fL", "")]
        [NativeCommportConvertParam("lmcv")]
        public const string Lmcv = "Lmcv";

        /// <summary>
        /// MCHR
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("pg", "pg", "pg", "pg", "pg", "pg", "")]
        [NativeCommportConvertParam("mchr")]
        public const string Mchr = "Mchr";

        /// <summary>
        /// HDW
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("g/L", "g/L", "g/L", "g/L", "g/L", "g/L", "")]
        [NativeCommportConvertParam("hdw")]
        public const string Hdw = "Hdw";

        /// <summary>
        /// MPC
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("g/dL", "g/dL", "g/dL", "g/dL", "g/dL", "g/dL", "")]
        [NativeCommportConvertParam("mpc")]
        public const string Mpc = "Mpc";

        /// <summary>
        /// MPM
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("pg", "pg", "pg", "pg", "pg", "pg", "")]
        [NativeCommportConvertParam("mpm")]
        public const string Mpm = "Mpm";

        /// <summary>
        /// HyperPercent
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("hyperper")]
        public const string HyperPercent = "HyperPercent";

        /// <summary>
        /// HypoPercent
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("%", "%", "%", "%", "%", "%", "")]
        [NativeCommportConvertParam("hypoper")]
        public const string HypoPercent = "HypoPercent";

        /// <summary>
        /// TNC_B
        /// </summary>
        [ParaName(TestType.BloodRoutine), ParamDefaultUnitSuit("10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "")]
        [NativeCommportConvertParam("tncb")]
        public const string TncB = "TncB";

        #endregion Rbc

        #region Saa

        /// <summary>
        /// SAA Analyte
        /// </summary>
        [ParaName(TestType.SAA), ParamDefaultUnitSuit("mg/L", "mg/L", "mg/L", "mg/L", "mg/L", "mg/L", "")]
        [NativeCommportConvertParam("saa")]
        public const string SAA = "SAA";

        /// <summary>
        /// SAA_CRP
        /// </summary>
        [ParaName(TestType.SAA)]
        [NativeCommportConvertParam("saacrp")]
        public const string SAACRP = "SAACRP";

        #endregion Saa

        #region A1C

        /// <summary>
        /// A1c ifcc
        /// </summary>
        [ParaName(TestType.HbA1c)]
        [NativeCommportConvertParam("hba1cifcc")]
        public const string Hba1cIfcc = "Hba1cIfcc";

        /// <summary>
        /// A1c NGSP
        /// </summary>
        [ParaName(TestType.HbA1c)]
        [NativeCommportConvertParam("hba1cper")]
        public const string Hba1cNgsp = "Hba1cNgsp";

        /// <summary>
        /// A1c monos
        /// </summary>
        [ParaName(TestType.HbA1c)]
        [NativeCommportConvertParam("hba1cmonos")]
        public const string Hba1cMonos = "Hba1cMonos";

        /// <summary>
        /// HbF
        /// </summary>
        [ParaName(TestType.HbA1c)]
        [NativeCommportConvertParam("hbf")]
        public const string Hbf = "Hbf";

        /// <summary>
        /// HbA1
        /// </summary>
        [ParaName(TestType.HbA1c)]
        [NativeCommportConvertParam("hba1")]
        public const string Hba1 = "Hba1";

        /// <summary>
        /// Eag
        /// </summary>
        [ParaName(TestType.HbA1c)]
        [NativeCommportConvertParam("eag")]
        public const string Eag = "Eag";

        #endregion A1C

        #endregion Raw Parameters

        #region API 引用

        /// <summary>
        /// CRP 参数矫正所用到的参数（WBC 原始计数值, HCT 原始计数值, PLT 校正值）
        /// </summary>
        public static List<string> CorrectingCrpParameters
        {
            // The getter returns the one static list instance, not a copy, so an Add, Remove or
            // Clear by any caller changes what every later caller of CorrectingCrpParameters sees.
            // The list is filled once at type initialization with three entries in the order Hct,
            // Plt, Wbc, and nothing else in this class writes to it.
            get { return ParaNameWords.correctingCrpParameters; }
        }
        /// <summary>
        /// These are literals equal to the values of Hct, Plt and Wbc. Changing one of those
        /// constant values would not update this list.
        /// </summary>
        static List<string> correctingCrpParameters = new List<string>
        {
            "Hct","Plt","Wbc"
        };

        /// <summary>
        /// 参数的属性映射表
        /// </summary>
        static Dictionary<string, ParaNameAttribute> parameterAttributes = CreateParameterAttributes();

        /// <summary>
        /// 测试类型参数映射表
        /// </summary>
        static Dictionary<TestType, List<string>> testParametersMap = CreateTestParameterMap();

        /// <summary>
        /// 参数派生属性映射表
        /// </summary>
        static Dictionary<string, string> paramIdsMap = CreateParamIdsMap();

        /// <summary>
        /// 单位集分组表
        /// </summary>
        static Dictionary<UnitSuitType, Dictionary<string, string>> paramDefaultUnitSuit = CreateParamDefaultUnitSuit();

        /// <summary>
        /// 测试类型参数映射表
        /// </summary>
        internal static Dictionary<TestType, List<string>> TestParametersMap
        {
            // Returns the same dictionary instance that GetParameters reads, and exposes it only
            // inside this assembly. It is keyed by TestType, and each value is the list of
            // parameter names whose ParaName attribute carries that type, built once by
            // CreateTestParameterMap. Changing a list through this property changes later
            // GetParameters results.
            get { return testParametersMap; }
        }

        /// <summary>
        /// ByTestType 获取指定类型定义的测试参数；如果没有定义，则返回空
        /// </summary>
        /// <param name="testType">测试类型</param>
        /// <returns>指定类型定义的测试参数</returns>
        public static List<string> GetParameters(TestType testType)
        {
            // ContainsKey guards the indexer below, which would throw KeyNotFoundException for a
            // test type that no constant is marked with. Keys exist only for types that appear on
            // at least one ParaName attribute. In this class those are BloodRoutine, Crp, SAA and
            // HbA1c, so TestType.Unknown, for example, takes this empty branch.
            if (!testParametersMap.ContainsKey(testType))
            {
                // A fresh list is created on every miss, so a caller that adds to this empty
                // result changes neither the map nor what other callers receive. Repeated misses
                // return different list instances.
                return new List<string>();
            }
            // Returns the stored list itself. For TestType.Crp it holds the five constants marked
            // with that type: DefaultCrp, RawCrp, Crp, HSCrp and ConCrp. For TestType.SAA it holds
            // SAA and SAACRP. Because the list is shared, anything a caller adds to or removes
            // from it stays in the map for everyone.
            return testParametersMap[testType];
        }

        /// <summary>
        /// ByParamName 获取指定项目名称对应的 IDS 号( 国际化号 )；如果该项目名称未受注册，则返回空字符串
        /// </summary>
        /// <param name="paramName">项目名称</param>
        /// <returns>指定项目名称对应的 IDS 号( 国际化号 )；如果该项目名称未受注册，则返回空字符串</returns>
        public static string GetParamIds(string paramName)
        {
            // The dictionary uses the default string comparer, so matching is exact and
            // case-sensitive: "Wbc" finds IDS_PARAMETER_WBC, but "wbc" or "WBC" does not. A null
            // paramName makes ContainsKey throw ArgumentNullException instead of returning the
            // empty string.
            if (!paramIdsMap.ContainsKey(paramName))
            {
                // Reached by any string that is not a key of paramIdsMap. That includes constants
                // declared above that have no row in CreateParamIdsMap, such as WbcCorrected,
                // whose value "WBCCorrected" yields string.Empty here. It also includes strings
                // that are not parameter names at all.
                return string.Empty;
            }
            // The value is whatever CreateParamIdsMap paired with the name, and several names can
            // share one value. For example, Hba1cIfcc, Hba1cNgsp and Hba1cMonos all return
            // IDS_PARAMETER_HBA1C here. GetParamIdsExtension is the method that tells those three
            // apart.
            return paramIdsMap[paramName];
        }

        /// <summary>
        /// 获取项目名称对应的 IDS 号；糖化参数优先使用其描述 IDS 号
        /// </summary>
        /// <param name="paramName">项目名称</param>
        /// <returns>指定项目名称对应的 IDS 号</returns>
        public static string GetParamIdsExtension(string paramName)
        {
            // The A1c description table is checked first so that its more specific keys win.
            // "Hba1cNgsp" returns IDS_PARAMETER_HBA1C_NGSP here, while GetParamIds("Hba1cNgsp")
            // returns the shared IDS_PARAMETER_HBA1C. Only the names present in that table are
            // affected, and a null paramName throws ArgumentNullException from this ContainsKey
            // before GetParamIds is reached.
            if (a1cParamDescriptionDict.ContainsKey(paramName))
            {
                // Returns the per-variant key at once, so paramIdsMap is never consulted for these
                // names, even though it also holds entries for them.
                return a1cParamDescriptionDict[paramName];
            }
            // Every other name falls through to GetParamIds and gets its paramIdsMap entry or
            // string.Empty. That includes Hbf, Hba1 and Eag, which are HbA1c-type parameters but
            // are not in the description table, so "Hbf" still gives IDS_PARAMETER_HBF.
            return GetParamIds(paramName);
        }

        /// <summary>
        /// Built from three name/IDS-key pairs, passed as alternating arguments. Although it is
        /// declared among the methods, it is a static field initializer, so it runs during type
        /// initialization at its textual place among the other static fields. It uses only
        /// constants, so its position relative to the reflection tables does not matter. Changes
        /// made through A1cParamDescriptionDict alter GetParamIdsExtension results.
        /// </summary>
        static Dictionary<string, string> a1cParamDescriptionDict =
            CollectionAdditory.CreateDictionary<string, string>(Hba1cIfcc, "IDS_PARAMETER_HBA1C_IFCC", Hba1cNgsp, "IDS_PARAMETER_HBA1C_NGSP", Hba1cMonos, "IDS_PARAMETER_HBA1C_MONOS");

        /// <summary>
        /// TestType 获取项目名称的测试类型
        /// </summary>
        /// <param name="paranmName">项目名称</param>
        /// <returns>指定项目名称的测试类型</returns>
        public static TestType GetParamTestType(this string paranmName)
        {
            // Declared as an extension method on string, so it can be called as
            // "Crp".GetParamTestType(). The conditional turns an unregistered name into null
            // instead of letting the indexer throw KeyNotFoundException. A null name still throws
            // ArgumentNullException from ContainsKey.
            ParaNameAttribute attribute = parameterAttributes.ContainsKey(paranmName) ? parameterAttributes[paranmName] : null;
            // Null here means the name is not the value of any constant that carries ParaName,
            // because only those values are keys of parameterAttributes.
            if (attribute == null)
            {
                // Unknown is the answer for every unregistered name, for example "NotAParam" or a
                // case variant such as "crp", since matching is case-sensitive.
                return TestType.Unknown;
            }
            // For a registered name the type comes straight from its attribute: "Wbc" gives
            // BloodRoutine, "SAA" gives SAA, "DefaultCrp" gives Crp and "Hbf" gives HbA1c.
            return attribute.TestType;
        }

        /// <summary>
        /// AllParameters 获取所有在 <see cref="ParaNameWords"/> 中定义的参数
        /// </summary>
        public static List<string> AllParameters
        {
            // ToList copies the keys into a new list on every call. Callers may therefore change
            // the result freely without touching the table, but each call pays for a full copy.
            // The list holds only names whose constant carries ParaName, in the dictionary's
            // enumeration order, and each name appears once because dictionary keys are unique.
            get { return parameterAttributes.Keys.ToList(); }
        }

        /// <summary>
        /// ParamDefaultUnitSuit(包括SI美国日本国标准)，结果名称，单位
        /// </summary>
        public static Dictionary<UnitSuitType, Dictionary<string, string>> ParamDefaultUnitSuit
        {
            // Returns the shared nested table. Each inner dictionary holds the same set of names,
            // namely those whose constant has ParamDefaultUnitSuit. A name without that attribute,
            // such as NeuSN, SAACRP or Hba1cIfcc, is absent from all seven, so indexing it throws
            // KeyNotFoundException and TryGetValue is the way to probe. A stored unit may be an
            // empty string, which differs from a missing key.
            get { return paramDefaultUnitSuit; }
        }

        /// <summary>
        /// ParamIdsMap
        /// </summary>
        public static Dictionary<string, string> ParamIdsMap
        {
            // Returns the same instance that GetParamIds and GetParamIdsExtension read. Writes
            // made through this getter change their results for every caller, and nothing in this
            // class refreshes the table afterwards.
            get { return paramIdsMap; }
        }
        #endregion API 引用

        #region Crp&Saa

        /// <summary>
        /// CrpParameters 与 Crp 有关的参数
        /// </summary>
        public static string[] CrpParameters
        {
            // Returns the shared array, so assigning an element through it changes what all later
            // callers get. It lists four names in the order Crp, HSCrp, ConCrp, DefaultCrp. It
            // leaves out RawCrp, which GetParameters(TestType.Crp) does include, so these two
            // sources of CRP parameters differ by exactly that one name.
            get { return ParaNameWords.crpParameters; }
        }
        /// <summary>
        /// Built from the constants, so it depends on none of the reflection tables and its length
        /// stays fixed at four.
        /// </summary>
        static string[] crpParameters = new string[]{
            Crp,HSCrp,ConCrp,DefaultCrp
        };

        /// <summary>
        /// 与 Saa 有关的参数
        /// </summary>
        public static string[] SaaParameters
        {
            // Returns the shared two-element array. Its members, SAA and SAACRP, are exactly the
            // constants marked TestType.SAA, so it has the same contents as
            // GetParameters(TestType.SAA). It is not necessarily in the same order, and it is a
            // separate array, not that list.
            get { return ParaNameWords.saaParameters; }
        }
        /// <summary>
        /// Order is SAA first, then SAACRP. Only SAA has default units in ParamDefaultUnitSuit, so
        /// SAACRP has no entry in any unit suit.
        /// </summary>
        static string[] saaParameters = new string[] { SAA, SAACRP };

        #endregion Crp&Saa

        /// <summary>
        /// A1cParamDescriptionDict
        /// </summary>
        public static Dictionary<string, string> A1cParamDescriptionDict
        {
            // Exposes the dictionary that GetParamIdsExtension checks first. Adding a name here
            // makes that method return the added key instead of the paramIdsMap entry, and
            // removing one of the three A1c names makes it fall back to the shared
            // IDS_PARAMETER_HBA1C.
            get { return a1cParamDescriptionDict; }
        }

        #region 参数属性

        /// <summary>
        /// 参数的属性映射表
        /// </summary>
        /// <returns>参数的属性映射表</returns>
        private static Dictionary<string, ParaNameAttribute> CreateParameterAttributes()
        {
            // Pairs each static field of this class that carries ParaNameAttribute with its
            // attribute instance. Only the public const string parameter names carry that
            // attribute here, so each pair stands for one parameter constant. The other static
            // fields have no attributes and are never picked up.
            List<KeyValuePair<System.Reflection.FieldInfo, ParaNameAttribute>> list = ReflectionHelper.ReadStaticFieldAttributes<ParaNameAttribute>(typeof(ParaNameWords));
            // Keyed by the constant's value, not its field name. WbcCorrected is stored under
            // "WBCCorrected", and every lookup elsewhere must use that value.
            Dictionary<string, ParaNameAttribute> dict = new Dictionary<string, ParaNameAttribute>();

            // One pass over the constants. The number of entries equals the number of
            // ParaName-marked constants, provided no two share a value.
            foreach (var pair in list)
            {
                // GetValue(null) reads a static field without an instance and, for a const,
                // returns its literal. Add is used rather than the indexer, so two constants with
                // the same value throw ArgumentException here. During static initialization that
                // surfaces as TypeInitializationException on first use of ParaNameWords. A
                // non-string value would become a null key through 'as' and throw
                // ArgumentNullException.
                dict.Add(pair.Key.GetValue(null) as string, pair.Value);
            }

            // This table backs GetParamTestType and AllParameters; CreateTestParameterMap builds
            // its own input rather than reading it.
            return dict;
        }

        /// <summary>
        /// 测试类型参数映射表
        /// </summary>
        /// <returns>测试类型参数映射表</returns>
        private static Dictionary<TestType, List<string>> CreateTestParameterMap()
        {
            // A second reflection pass, through a helper that already returns a dictionary keyed
            // by string; the keys are used below as parameter names. The local variable named
            // parameterAttributes hides the static field of the same name for the rest of this
            // method. So this method never reads that field, even though the field is initialized
            // first in textual order.
            Dictionary<string, ParaNameAttribute> parameterAttributes = ReflectionHelper.ReadStaticAttributes<string, ParaNameAttribute>(typeof(ParaNameWords));
            // Each key gets its own list, and each parameter name ends up in exactly one list,
            // because each attribute carries a single TestType and the source keys are unique.
            Dictionary<TestType, List<string>> map = new Dictionary<TestType, List<string>>();
            // The starting value is overwritten on the first iteration before it is read. If
            // reflection finds no marked constants, the loop never runs and the map stays empty.
            TestType type = TestType.Unknown;

            foreach (var kvp in parameterAttributes)
            {
                // Taken from the attribute, so a constant's group is set only by its ParaName
                // argument, not by the #region it sits in. The body-fluid and Wbpc constants, for
                // example, are all BloodRoutine.
                type = kvp.Value.TestType;
                // Creates the list the first time a test type is seen. As a result, the map holds
                // only types with at least one member, which is why GetParameters needs its
                // ContainsKey check.
                if (!map.ContainsKey(type))
                {
                    map[type] = new List<string>();
                }

                // Appends in source-dictionary enumeration order. Example: Crp, marked
                // TestType.Crp, joins map[TestType.Crp] next to HSCrp, while Wbc joins
                // map[TestType.BloodRoutine] with most of the other constants.
                map[type].Add(kvp.Key);
            }

            // The returned map becomes testParametersMap and is shared by GetParameters and
            // TestParametersMap.
            return map;
        }

        /// <summary>
        ///  创建单位集合
        /// </summary>
        /// <returns></returns>
        private static Dictionary<UnitSuitType, Dictionary<string, string>> CreateParamDefaultUnitSuit()
        {
            // Pairs each static field that carries ParamDefaultUnitSuitAttribute with its
            // attribute. Fields without it are skipped, so no unit suit will contain them.
            // Examples are WbcCorrected, the scattergram cluster names, SAACRP and the HbA1c
            // names.
            var fieldInfos = ReflectionHelper.ReadStaticFieldAttributes<ParamDefaultUnitSuitAttribute>(typeof(ParaNameWords));
            // One dictionary per unit suit, each mapping a parameter name to the unit text from
            // the matching attribute property.
            Dictionary<string, string> siUnit = new Dictionary<string, string>();
            Dictionary<string, string> usaUnit = new Dictionary<string, string>();
            Dictionary<string, string> CanadaUnit = new Dictionary<string, string>();
            Dictionary<string, string> HolandUnit = new Dictionary<string, string>();
            Dictionary<string, string> EnglishUnit = new Dictionary<string, string>();
            Dictionary<string, string> ChinaUnit = new Dictionary<string, string>();
            Dictionary<string, string> EuropeUnit = new Dictionary<string, string>();
            Dictionary<UnitSuitType, Dictionary<string, string>> UnitSuits = new Dictionary<UnitSuitType, Dictionary<string, string>>();

            // Reused on every iteration and overwritten before each use.
            string paramName;
            foreach (var info in fieldInfos)
            {
                // The cast, unlike 'as', throws InvalidCastException if a field's value is not a
                // string, which would fail type initialization.
                paramName = (string)info.Key.GetValue(null);
                // Indexer assignment means a repeated name overwrites the earlier unit instead of
                // throwing, unlike Add in CreateParameterAttributes. Each iteration writes all
                // seven dictionaries, so every suit ends up with the same key set. Example: for
                // Hgb, siUnit["Hgb"] receives the attribute's SiUnit, usaUnit["Hgb"] its UsaUnit,
                // and so on through EuropeUnit.
                siUnit[paramName] = info.Value.SiUnit;
                usaUnit[paramName] = info.Value.UsaUnit;
                CanadaUnit[paramName] = info.Value.CanadaUnit;
                HolandUnit[paramName] = info.Value.HolandUnit;
                EnglishUnit[paramName] = info.Value.EnglishUnit;
                ChinaUnit[paramName] = info.Value.ChinaUnit;
                EuropeUnit[paramName] = info.Value.EuropeUnit;
            }
            // Registers the seven dictionaries under seven UnitSuitType keys. Any other
            // UnitSuitType value has no entry, and indexing ParamDefaultUnitSuit with it throws
            // KeyNotFoundException.
            UnitSuits[UnitSuitType.SI] = siUnit;
            // The key names and property names differ in places: America takes UsaUnit and Chinese
            // takes ChinaUnit. Adding a suit needs a new dictionary, a line in the loop and a line
            // here, or the new key will be missing or empty.
            UnitSuits[UnitSuitType.America] = usaUnit;
            UnitSuits[UnitSuitType.Canada] = CanadaUnit;
            UnitSuits[UnitSuitType.Holand] = HolandUnit;
            UnitSuits[UnitSuitType.English] = EnglishUnit;
            UnitSuits[UnitSuitType.Chinese] = ChinaUnit;
            UnitSuits[UnitSuitType.Europe] = EuropeUnit;
            // The returned table becomes paramDefaultUnitSuit and is shared, unmodified, through
            // the ParamDefaultUnitSuit property.
            return UnitSuits;
        }

        /// <summary>
        /// Unlike the other tables, this one is written out by hand rather than found by
        /// reflection. A new constant needs a row here too, or GetParamIds returns string.Empty for
        /// it, as it does for WbcCorrected. The keys are the constants themselves, so changing a
        /// constant's value moves its row with it.
        /// </summary>
        private static Dictionary<string, string> CreateParamIdsMap()
        {
            // The collection initializer calls Add for each row, so a repeated key throws
            // ArgumentException during type initialization and makes the whole class unusable.
            // Repeated values are allowed, as with the three Hba1c rows that share
            // IDS_PARAMETER_HBA1C. Nothing checks the value strings against a resource table.
            return new Dictionary<string, string>()
            {
                { Wbc, "IDS_PARAMETER_WBC" },
                { BasCount, "IDS_PARAMETER_BAS" },
                { BasPercent, "IDS_PARAMETER_BAS_PER" },
                { NeuCount, "IDS_PARAMETER_NEU" },
                { NeuPercent, "IDS_PARAMETER_NEU_PER" },
                { EosCount, "IDS_PARAMETER_EOS" },
                { EosPercent, "IDS_PARAMETER_EOS_PER" },
                { LymCount, "IDS_PARAMETER_LYM" },
                { LymPercent, "IDS_PARAMETER_LYM_PER" },
                { MonCount, "IDS_PARAMETER_MON" },
                { MonPercent, "IDS_PARAMETER_MON_PER" },
                { Rbc, "IDS_PARAMETER_RBC" },
                { Hgb, "IDS_PARAMETER_HGB" },
                { Hct, "IDS_PARAMETER_HCT" },
                { Mcv, "IDS_PARAMETER_MCV" },
                { Mch, "IDS_PARAMETER_MCH" },
                { Mchc, "IDS_PARAMETER_MCHC" },
                { RdwCV, "IDS_PARAMETER_RDWCV" },
                { RdwSD, "IDS_PARAMETER_RDWSD" },
                { Plt, "IDS_PARAMETER_PLT" },
                { Mpv, "IDS_PARAMETER_MPV" },
                { Pdw, "IDS_PARAMETER_PDW" },
                { Pct, "IDS_PARAMETER_PCT" },
                { Plcr, "IDS_PARAMETER_PLCR" },
                { Plcc, "IDS_PARAMETER_PLCC" },
                { RetCount, "IDS_PARAMETER_RET" },
                { RetPercent, "IDS_PARAMETER_RET_PER" },
                { Irf, "IDS_PARAMETER_IRF" },
                { Lfr, "IDS_PARAMETER_LFR" },
                { Mfr, "IDS_PARAMETER_MFR" },
                { Hfr, "IDS_PARAMETER_HFR" },
                { NrbcCount, "IDS_PARAMETER_NRBC" },
                { NrbcPercent, "IDS_PARAMETER_NRBC_PER" },
                { ImgCount, "IDS_PARAMETER_IMG" },
                { ImgPercent, "IDS_PARAMETER_IMG_PER" },
                { HfcCount, "IDS_PARAMETER_HFC" },
                { HfcPercent, "IDS_PARAMETER_HFC_PER" },
                { RbcO, "IDS_PARAMETER_RBCO" },
                { PltO, "IDS_PARAMETER_PLTO" },
                { PltI, "IDS_PARAMETER_PLTI" },
                { WbcR, "IDS_PARAMETER_WBCR" },
                { WbcD, "IDS_PARAMETER_WBCD" },
                { WbcB, "IDS_PARAMETER_WBCB" },
                { WbcN, "IDS_PARAMETER_WBCN" },
                { InRCount, "IDS_PARAMETER_INR" },
                { InRPercent, "IDS_PARAMETER_INR_PER" },
                { PdwSD, "IDS_PARAMETER_PDWSD" },
                { MicCount, "IDS_PARAMETER_MIC" },
                { MicPercent, "IDS_PARAMETER_MIC_PER" },
                { MacCount, "IDS_PARAMETER_MAC" },
                { MacPercent, "IDS_PARAMETER_MAC_PER" },
                { Mrv, "IDS_PARAMETER_MRV" },
                { Ipf, "IDS_PARAMETER_IPF" },
                { Rhe, "IDS_PARAMETER_RHE" },
                //体液
                { WbcBf, "IDS_PARAMETER_WBC_BF" },
                { RbcBf, "IDS_PARAMETER_RBC_BF" },
                { MnCount, "IDS_PARAMETER_MN" },
                { PmnCount, "IDS_PARAMETER_PMN" },
                { MnPercent, "IDS_PARAMETER_MN_PER" },
                { PmnPercent, "IDS_PARAMETER_PMN_PER" },
                { TncbfCount, "IDS_PARAMETER_TC_BF" },
                { EosbfCount, "IDS_PARAMETER_EOS_BF" },
                { EosbfPercent, "IDS_PARAMETER_EOS_BF_PER" },
                { HfbfCount, "IDS_PARAMETER_HF_BF" },
                { HfbfPercent, "IDS_PARAMETER_HF_BF_PER" },
                { RbcbfR, "IDS_PARAMETER_RBC_BF_R" },
                {NeuCountbf,"IDS_PARAMETER_NEU_BF"},{NeuPerbf,"IDS_PARAMETER_NEU_BF_PER"},
                {LybfCount,"IDS_PARAMETER_LYBF"},{LybfPercent,"IDS_PARAMETER_LYBF_PER"},
                {MobfCount,"IDS_PARAMETER_MOBF"},{MobfPercent,"IDS_PARAMETER_MOBF_PER"},

                // scatter gram analysis
                { NeuSN, "IDS_PARAM_SHORTNAME_PART_NEUPHILIA" },
                { NeuBN, "IDS_PARAM_SHORTNAME_RHABDITIFORM_NEUPHILIA" },
                { ALym, "IDS_PARAM_SHORTNAME_ABNORMAL_LYM" },
                { PlaALym, "IDS_PARAM_SHORTNAME_PLASMO_ABNORMAL_LYM" },
                { MonALym, "IDS_PARAM_SHORTNAME_MONO_ABNORMAL_LYM" },
                { InfALym, "IDS_PARAM_SHORTNAME_IMMATURE_ABNORMAL_LMY" },
                { OtherALym, "IDS_PARAM_SHORTNAME_OTHER_ABNORMAL_LMY" },
                { NeuMetGran, "IDS_PARAM_SHORTNAME_METAMYLOCYTE" },
                { NeuMyeGran, "IDS_PARAM_SHORTNAME_MYELOCYTE" },
                { ProGran, "IDS_PARAM_SHORTNAME_PROMYELOCYTE" },
                { EosProGran, "IDS_PARAM_SHORTNAME_IMMATURE_EOS" },
                { BasProGran, "IDS_PARAM_SHORTNAME_IMMATURE_BASO" },
                { Blasts, "IDS_PARAM_SHORTNAME_PREMITIVE" },
                { BlaNeu, "IDS_PARAM_SHORTNAME_PREMITIVE_NEU" },
                { BlaMon, "IDS_PARAM_SHORTNAME_PREMITIVE_MONO" },
                { BlaLym, "IDS_PARAM_SHORTNAME_PREMITIVE_LYM" },
                { BlaImm, "IDS_PARAM_SHORTNAME_PREMITIVE_IMMATURE" },
                { ProLym, "IDS_PARAM_SHORTNAME_IMMATURE_LYM" },
                { ProMon, "IDS_PARAM_SHORTNAME_IMMATURE_MONO" },
                { Pla, "IDS_PARAM_SHORTNAME_PLASMOCYTE" },

                // crp
                { Crp, "IDS_PARAMETER_CRP" },
                { HSCrp, "IDS_PARAMETER_HSCRP" },
                { ConCrp, "IDS_PARAMETER_RTCRP" },
                { DefaultCrp, "IDS_PARAMETER_DEFAULT_FR_CRP"},
                { RawCrp, "FR-CRP(RAW)"},

                //WbcV13.1新增参数
                { WbcO , "IDS_PARAMETER_WBCO" },
                { TncD , "IDS_PARAMETER_TNCD" },
                { ImeCount , "IDS_PARAMETER_IME" },
                { ImePercent , "IDS_PARAMETER_IME_PER" },
                { H_NRPercent , "IDS_PARAMETER_HNR_PER" },
                { L_NRPercent , "IDS_PARAMETER_LNR_PER" },
                { Nlr , "IDS_PARAMETER_NLR" },
                { Plr , "IDS_PARAMETER_PLR" },
                { TncN , "IDS_PARAMETER_TNCN" },
                { Rpi , "IDS_PARAMETER_RPI" },
                { H_Ipf , "IDS_PARAMETER_HIPF" },
                { IpfCount , "IDS_PARAMETER_IPFC" },

                //RbcVX1.0新增参数
                { FrcCount , "IDS_PARAMETER_FRC" },
                { FrcPercent , "IDS_PARAMETER_FRC_PER" },
                { NeuX , "IDS_PARAMETER_NEUX" },
                { NeuY , "IDS_PARAMETER_NEUY" },
                { NeuZ , "IDS_PARAMETER_NEUZ" },
                { LymX , "IDS_PARAMETER_LYMX" },
                { LymY , "IDS_PARAMETER_LYMY" },
                { LymZ , "IDS_PARAMETER_LYMZ" },
                { MonX , "IDS_PARAMETER_MONX" },
                { MonY , "IDS_PARAMETER_MONY" },
                { MonZ , "IDS_PARAMETER_MONZ" },
                { Srbc , "IDS_PARAMETER_SRBC" },
                { Lrbc , "IDS_PARAMETER_LRBC" },
                { Smcv , "IDS_PARAMETER_SMCV" },
                { Lmcv , "IDS_PARAMETER_LMCV" },
                { Mchr , "IDS_PARAMETER_MCHR" },
                { Hdw , "IDS_PARAMETER_HDW" },
                { Mpc , "IDS_PARAMETER_MPC" },
                { Mpm , "IDS_PARAMETER_MPM" },
                { HyperPercent , "IDS_PARAMETER_HYPER_PER" },
                { HypoPercent , "IDS_PARAMETER_HYPO_PER" },
                { TncB , "IDS_PARAMETER_TNCB" },
                { SAA, "IDS_PARAMETER_SAA"},
                { SAACRP, "IDS_PARAMETER_SAA_CRP"},

                { Hba1cIfcc, "IDS_PARAMETER_HBA1C"},
                {Hba1cNgsp , "IDS_PARAMETER_HBA1C"},
                {Hba1cMonos , "IDS_PARAMETER_HBA1C"},
                {Hbf , "IDS_PARAMETER_HBF"},
                {Hba1 , "IDS_PARAMETER_HBA1"},
                {Eag , "IDS_PARAMETER_EAG"},
            };
        }
        #endregion
    }
}
