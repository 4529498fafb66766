/*
 * Fills the static lookup tables of LisObjectConvertorBase once, before the type is first used. It
 * sets attribute-name strings for chromatogram, histogram and scatter graph data, and builds
 * dictionaries that turn enum values and internal codes into short protocol strings. Graph names
 * are assigned first and then gathered into histAttributes and scatterAttributes. Those arrays
 * copy the string values the fields hold at that moment, so each name must be assigned above the
 * array that lists it. Several tables come from factory methods that run in the order called here.
 * An exception anywhere in this body fails type initialization, and every later use of the class
 * then throws TypeInitializationException.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CoreDomains
{
    public partial class LisObjectConvertorBase : ILisObjectConvertor, IEquatable<ILisObjectConvertor>, ICloneable, IEquatable<LisObjectConvertorBase>
    {
        /// <summary>
        /// The runtime runs this once per application domain, before the first instance is created
        /// or any static member is used. Assignments run top to bottom, so a table built here can
        /// only rely on fields this body has already set above it.
        /// </summary>
        static LisObjectConvertorBase()
        {
            #region 常量构建

            //色谱趋势图
            attributeChromaWaveData = "WaveData";
            // The wave series is named by two keys, one for the data and one for its meta length.
            // The baseline keys below follow the same data and MetaLen pairing.
            attributeChromaWaveDataMetaLen = "WaveDataMetaLen";
            attributeChromaBaseLineData = "BaseLineData";
            attributeChromaBaseLineDataMetaLen = "BaseLineDataMetaLen";
            // Axis maxima and bitmap keys are plain literals with no peak label, unlike the
            // per-peak groups that follow.
            attributeChromaMaxAxisX = "MaxAxisX";
            attributeChromaMaxAxisY = "MaxAxisY";
            attributeChromaBmpData = "BmpData";
            // Each named peak gets five keys made of the peak label plus _RTime, _Area, _Area_PER,
            // _STime and _ETime. For example, A1a yields A1a_RTime through A1a_ETime. The literals
            // are the keys themselves: renaming a field leaves the key unchanged, while editing a
            // string changes it.
            attributeChromaA1a_RTime = "A1a_RTime";
            attributeChromaA1a_Area = "A1a_Area";
            attributeChromaA1a_Area_PER = "A1a_Area_PER";
            attributeChromaA1a_STime = "A1a_STime";
            attributeChromaA1a_ETime = "A1a_ETime";
            attributeChromaA1b_RTime = "A1b_RTime";
            attributeChromaA1b_Area = "A1b_Area";
            attributeChromaA1b_Area_PER = "A1b_Area_PER";
            attributeChromaA1b_STime = "A1b_STime";
            attributeChromaA1b_ETime = "A1b_ETime";
            attributeChromaF_RTime = "F_RTime";
            attributeChromaF_Area = "F_Area";
            attributeChromaF_Area_PER = "F_Area_PER";
            attributeChromaF_STime = "F_STime";
            attributeChromaF_ETime = "F_ETime";
            // For L-A1c, the retention time, area and area percent keys keep the hyphen
            // (L-A1c_RTime), while the start and end keys are spelled LA1c_STime and LA1c_ETime.
            // The S-A1c group below is laid out the same way, so lookups must use these exact
            // spellings.
            attributeChromaL_A1c_RTime = "L-A1c_RTime";
            attributeChromaL_A1c_Area = "L-A1c_Area";
            attributeChromaL_A1c_Area_PER = "L-A1c_Area_PER";
            attributeChromaLA1c_STime = "LA1c_STime";
            attributeChromaLA1c_ETime = "LA1c_ETime";
            attributeChromaS_A1c_RTime = "S-A1c_RTime";
            attributeChromaS_A1c_Area = "S-A1c_Area";
            attributeChromaS_A1c_Area_PER = "S-A1c_Area_PER";
            attributeChromaSA1c_STime = "SA1c_STime";
            attributeChromaSA1c_ETime = "SA1c_ETime";
            attributeChromaA0_RTime = "A0_RTime";
            attributeChromaA0_Area = "A0_Area";
            attributeChromaA0_Area_PER = "A0_Area_PER";
            attributeChromaA0_STime = "A0_STime";
            attributeChromaA0_ETime = "A0_ETime";
            // TotalArea has no peak label or suffix. It sits between the A0 group and the numbered
            // peaks.
            attributeChromaTotalArea = "TotalArea";
            // Sixteen numbered peaks, P00 through P15, use the same five-suffix layout, giving 80
            // keys. Adding a numbered peak means writing all five keys in this pattern.
            attributeChromaP00_RTime = "P00_RTime";
            attributeChromaP00_Area = "P00_Area";
            attributeChromaP00_Area_PER = "P00_Area_PER";
            attributeChromaP00_STime = "P00_STime";
            attributeChromaP00_ETime = "P00_ETime";
            attributeChromaP01_RTime = "P01_RTime";
            attributeChromaP01_Area = "P01_Area";
            attributeChromaP01_Area_PER = "P01_Area_PER";
            attributeChromaP01_STime = "P01_STime";
            attributeChromaP01_ETime = "P01_ETime";
            attributeChromaP02_RTime = "P02_RTime";
            attributeChromaP02_Area = "P02_Area";
            attributeChromaP02_Area_PER = "P02_Area_PER";
            attributeChromaP02_STime = "P02_STime";
            attributeChromaP02_ETime = "P02_ETime";
            attributeChromaP03_RTime = "P03_RTime";
            attributeChromaP03_Area = "P03_Area";
            attributeChromaP03_Area_PER = "P03_Area_PER";
            attributeChromaP03_STime = "P03_STime";
            attributeChromaP03_ETime = "P03_ETime";
            attributeChromaP04_RTime = "P04_RTime";
            attributeChromaP04_Area = "P04_Area";
            attributeChromaP04_Area_PER = "P04_Area_PER";
            attributeChromaP04_STime = "P04_STime";
            attributeChromaP04_ETime = "P04_ETime";
            attributeChromaP05_RTime = "P05_RTime";
            attributeChromaP05_Area = "P05_Area";
            attributeChromaP05_Area_PER = "P05_Area_PER";
            attributeChromaP05_STime = "P05_STime";
            attributeChromaP05_ETime = "P05_ETime";
            attributeChromaP06_RTime = "P06_RTime";
            attributeChromaP06_Area = "P06_Area";
            attributeChromaP06_Area_PER = "P06_Area_PER";
            attributeChromaP06_STime = "P06_STime";
            attributeChromaP06_ETime = "P06_ETime";
            attributeChromaP07_RTime = "P07_RTime";
            attributeChromaP07_Area = "P07_Area";
            attributeChromaP07_Area_PER = "P07_Area_PER";
            attributeChromaP07_STime = "P07_STime";
            attributeChromaP07_ETime = "P07_ETime";
            attributeChromaP08_RTime = "P08_RTime";
            attributeChromaP08_Area = "P08_Area";
            attributeChromaP08_Area_PER = "P08_Area_PER";
            attributeChromaP08_STime = "P08_STime";
            attributeChromaP08_ETime = "P08_ETime";
            attributeChromaP09_RTime = "P09_RTime";
            attributeChromaP09_Area = "P09_Area";
            attributeChromaP09_Area_PER = "P09_Area_PER";
            attributeChromaP09_STime = "P09_STime";
            attributeChromaP09_ETime = "P09_ETime";
            attributeChromaP10_RTime = "P10_RTime";
            attributeChromaP10_Area = "P10_Area";
            attributeChromaP10_Area_PER = "P10_Area_PER";
            attributeChromaP10_STime = "P10_STime";
            attributeChromaP10_ETime = "P10_ETime";
            attributeChromaP11_RTime = "P11_RTime";
            attributeChromaP11_Area = "P11_Area";
            attributeChromaP11_Area_PER = "P11_Area_PER";
            attributeChromaP11_STime = "P11_STime";
            attributeChromaP11_ETime = "P11_ETime";
            attributeChromaP12_RTime = "P12_RTime";
            attributeChromaP12_Area = "P12_Area";
            attributeChromaP12_Area_PER = "P12_Area_PER";
            attributeChromaP12_STime = "P12_STime";
            attributeChromaP12_ETime = "P12_ETime";
            attributeChromaP13_RTime = "P13_RTime";
            attributeChromaP13_Area = "P13_Area";
            attributeChromaP13_Area_PER = "P13_Area_PER";
            attributeChromaP13_STime = "P13_STime";
            attributeChromaP13_ETime = "P13_ETime";
            attributeChromaP14_RTime = "P14_RTime";
            attributeChromaP14_Area = "P14_Area";
            attributeChromaP14_Area_PER = "P14_Area_PER";
            attributeChromaP14_STime = "P14_STime";
            attributeChromaP14_ETime = "P14_ETime";
            attributeChromaP15_RTime = "P15_RTime";
            attributeChromaP15_Area = "P15_Area";
            attributeChromaP15_Area_PER = "P15_Area_PER";
            attributeChromaP15_STime = "P15_STime";
            attributeChromaP15_ETime = "P15_ETime";
            // The HBD, HBS, HBC and Variant groups reuse the five-suffix layout with their own
            // labels.
            attributeChromaHBD_RTime = "HBD_RTime";
            attributeChromaHBD_Area = "HBD_Area";
            attributeChromaHBD_Area_PER = "HBD_Area_PER";
            attributeChromaHBD_STime = "HBD_STime";
            attributeChromaHBD_ETime = "HBD_ETime";
            attributeChromaHBS_RTime = "HBS_RTime";
            attributeChromaHBS_Area = "HBS_Area";
            attributeChromaHBS_Area_PER = "HBS_Area_PER";
            attributeChromaHBS_STime = "HBS_STime";
            attributeChromaHBS_ETime = "HBS_ETime";
            attributeChromaHBC_RTime = "HBC_RTime";
            attributeChromaHBC_Area = "HBC_Area";
            attributeChromaHBC_Area_PER = "HBC_Area_PER";
            attributeChromaHBC_STime = "HBC_STime";
            attributeChromaHBC_ETime = "HBC_ETime";
            attributeChromaVariant_RTime = "Variant_RTime";
            attributeChromaVariant_Area = "Variant_Area";
            attributeChromaVariant_Area_PER = "Variant_Area_PER";
            attributeChromaVariant_STime = "Variant_STime";
            attributeChromaVariant_ETime = "Variant_ETime";

            //直方图
            attributeHistWbcData = GenerateInternalGraphAttributeName(AttributeParamWbc, "Data");
            // Histogram keys come from GenerateInternalGraphAttributeName, taking a channel prefix
            // (the WBC, RBC or PLT parameter constant) and a fixed suffix. Changing one of those
            // prefix constants therefore renames every key of that channel at once.
            attributeHistWbcLeft = GenerateInternalGraphAttributeName(AttributeParamWbc, "Left");
            attributeHistWbcRight = GenerateInternalGraphAttributeName(AttributeParamWbc, "Right");
            // Only the WBC channel has Mid and MidAdj keys. WBC ends up with ten histogram keys;
            // RBC and PLT have eight each.
            attributeHistWbcMid = GenerateInternalGraphAttributeName(AttributeParamWbc, "Mid");
            attributeHistWbcMetaLen = GenerateInternalGraphAttributeName(AttributeParamWbc, "MetaLen");
            // The Adj suffixes give each boundary key (Left, Right and, for WBC, Mid) a second
            // name alongside the plain one.
            attributeHistWbcLeftAdj = GenerateInternalGraphAttributeName(AttributeParamWbc, "LeftAdj");
            attributeHistWbcRightAdj = GenerateInternalGraphAttributeName(AttributeParamWbc, "RightAdj");
            attributeHistWbcMidAdj = GenerateInternalGraphAttributeName(AttributeParamWbc, "MidAdj");
            attributeHistWbcBmpData = GenerateInternalGraphAttributeName(AttributeParamWbc, "BmpData");
            attributeHistWbcTotal = GenerateInternalGraphAttributeName(AttributeParamWbc, "Total");
            // The RBC block uses the WBC suffixes without Mid and MidAdj. The PLT block below
            // repeats that same eight-key set.
            attributeHistRbcData = GenerateInternalGraphAttributeName(AttributeParamRbc, "Data");
            attributeHistRbcLeft = GenerateInternalGraphAttributeName(AttributeParamRbc, "Left");
            attributeHistRbcRight = GenerateInternalGraphAttributeName(AttributeParamRbc, "Right");
            attributeHistRbcMetaLen = GenerateInternalGraphAttributeName(AttributeParamRbc, "MetaLen");
            attributeHistRbcLeftAdj = GenerateInternalGraphAttributeName(AttributeParamRbc, "LeftAdj");
            attributeHistRbcRightAdj = GenerateInternalGraphAttributeName(AttributeParamRbc, "RightAdj");
            attributeHistRbcBmpData = GenerateInternalGraphAttributeName(AttributeParamRbc, "BmpData");
            attributeHistRbcTotal = GenerateInternalGraphAttributeName(AttributeParamRbc, "Total");
            attributeHistPltData = GenerateInternalGraphAttributeName(AttributeParamPlt, "Data");
            attributeHistPltLeft = GenerateInternalGraphAttributeName(AttributeParamPlt, "Left");
            attributeHistPltRight = GenerateInternalGraphAttributeName(AttributeParamPlt, "Right");
            attributeHistPltMetaLen = GenerateInternalGraphAttributeName(AttributeParamPlt, "MetaLen");
            attributeHistPltLeftAdj = GenerateInternalGraphAttributeName(AttributeParamPlt, "LeftAdj");
            attributeHistPltRightAdj = GenerateInternalGraphAttributeName(AttributeParamPlt, "RightAdj");
            attributeHistPltBmpData = GenerateInternalGraphAttributeName(AttributeParamPlt, "BmpData");
            attributeHistPltTotal = GenerateInternalGraphAttributeName(AttributeParamPlt, "Total");
            // Collects all 26 histogram keys: 10 WBC, 8 RBC and 8 PLT. The array takes the string
            // values present right now, so moving it above the assignments would capture whatever
            // those fields held before them. A new histogram key needs both an assignment above
            // and an entry here.
            histAttributes = new string[]{
				attributeHistWbcData, attributeHistWbcLeft, attributeHistWbcRight, attributeHistWbcMid, attributeHistWbcMetaLen, 
				attributeHistWbcLeftAdj, attributeHistWbcRightAdj, attributeHistWbcMidAdj, attributeHistWbcBmpData, attributeHistWbcTotal,
				attributeHistRbcData, attributeHistRbcLeft, attributeHistRbcRight, attributeHistRbcMetaLen, 
				attributeHistRbcLeftAdj, attributeHistRbcRightAdj, attributeHistRbcBmpData, attributeHistRbcTotal,
				attributeHistPltData, attributeHistPltLeft, attributeHistPltRight, attributeHistPltMetaLen, 
				attributeHistPltLeftAdj, attributeHistPltRightAdj, attributeHistPltBmpData, attributeHistPltTotal
			};
            //四大线
            attributehemaWbcGraphData = GenerateInternalGraphAttributeName("HEMAWBC", "HemaScanningWbcGraph");
            // Both HEMAWBC keys use a literal prefix rather than a parameter constant. They differ
            // only in their suffix.
            attributehemaWbcGraphCellType = GenerateInternalGraphAttributeName("HEMAWBC", "HemaScanningWbcCellType");

            //散点图
            attributeScatterCommonParaVer = GenerateInternalGraphAttributeName("ScatterCommon", "ScattergramParaVer");
            // These two keys use the ScatterCommon prefix instead of a channel name. The keys that
            // follow use a channel prefix: Diff, Baso, Ret, the Nrbc constant, WNB, RBCVHF or
            // RBCSCT.
            attributeScatterCommonGraphicFlags = GenerateInternalGraphAttributeName("ScatterCommon", "ScattergramGraphicFlags");
            // The Diff group names a bitmap, bin data, bin type data, meta length and meta count.
            // It also has one dimension key per axis: Fsc, Ssc, FL and Fsclog. Baso repeats this
            // same set.
            attributeScatterDiffBmpData = GenerateInternalGraphAttributeName("Diff", "BmpData");
            attributeScatterDiffBinData = GenerateInternalGraphAttributeName("Diff", "BinData");
            attributeScatterDiffBinTypeData = GenerateInternalGraphAttributeName("Diff", "BinTypeData");
            attributeScatterDiffMetaLen = GenerateInternalGraphAttributeName("Diff", "MetaLen");
            attributeScatterDiffMetaCount = GenerateInternalGraphAttributeName("Diff", "MetaCount");
            attributeScatterDiffFscDimension = GenerateInternalGraphAttributeName("Diff", "FscDimension");
            attributeScatterDiffSscDimension = GenerateInternalGraphAttributeName("Diff", "SscDimension");
            attributeScatterDiffFlDimension = GenerateInternalGraphAttributeName("Diff", "FLDimension");
            attributeScatterDiffFsclogDimension = GenerateInternalGraphAttributeName("Diff", "FsclogDimension");
            // The Diff multiple-type key is assigned with its group but is placed later in
            // scatterAttributes, after the WNB entries.
            attributeScatterDiffMultipleType = GenerateInternalGraphAttributeName("Diff", "DiffMultipleType");
            attributeScatterBasoBmpData = GenerateInternalGraphAttributeName("Baso", "BmpData");
            attributeScatterBasoBinData = GenerateInternalGraphAttributeName("Baso", "BinData");
            attributeScatterBasoBinTypeData = GenerateInternalGraphAttributeName("Baso", "BinTypeData");
            attributeScatterBasoMetaLen = GenerateInternalGraphAttributeName("Baso", "MetaLen");
            attributeScatterBasoMetaCount = GenerateInternalGraphAttributeName("Baso", "MetaCount");
            attributeScatterBasoFscDimension = GenerateInternalGraphAttributeName("Baso", "FscDimension");
            attributeScatterBasoSscDimension = GenerateInternalGraphAttributeName("Baso", "SscDimension");
            attributeScatterBasoFLDimension = GenerateInternalGraphAttributeName("Baso", "FLDimension");
            attributeScatterBasoFsclogDimension = GenerateInternalGraphAttributeName("Baso", "FsclogDimension");
            // The Ret prefix covers three sub-groups: plain Ret keys, PLT-O keys with suffixes
            // starting PltO or PLTO, and extended keys starting RetExt or Ext. Suffix casing
            // differs between PltOBmpData and PLTOBinData and must be kept as written.
            attributeScatterRetBmpData = GenerateInternalGraphAttributeName("Ret", "BmpData");
            attributeScatterRetPltoBmpData = GenerateInternalGraphAttributeName("Ret", "PltOBmpData");
            attributeScatterPLTOBinData = GenerateInternalGraphAttributeName("Ret", "PLTOBinData");
            attributeScatterPLTOMultipleType = GenerateInternalGraphAttributeName("Ret", "PLTOMultipleType");
            attributeScatterPLTOMetaLen = GenerateInternalGraphAttributeName("Ret", "PLTOMetaLen");
            attributeScatterPLTOFscDimension = GenerateInternalGraphAttributeName("Ret", "PLTOFscDimension");
            attributeScatterPLTOFLDimension = GenerateInternalGraphAttributeName("Ret", "PLTOFLDimension");
            // The extended Ret keys use the suffix prefix Ext for their dimensions but RetExt for
            // bitmap, bin data and meta length.
            attributeScatterRetRetExtBmpData = GenerateInternalGraphAttributeName("Ret", "RetExtBmpData");
            attributeScatterRetExtBinData = GenerateInternalGraphAttributeName("Ret", "RetExtBinData");
            attributeScatterRetExtMetaLen = GenerateInternalGraphAttributeName("Ret", "RetExtMetaLen");
            attributeScatterRetExtFscDimension = GenerateInternalGraphAttributeName("Ret", "ExtFscDimension");
            attributeScatterRetExtFLDimension = GenerateInternalGraphAttributeName("Ret", "ExtFLDimension");
            attributeScatterRetFscDimension = GenerateInternalGraphAttributeName("Ret", "FscDimension");
            attributeScatterRetSscDimension = GenerateInternalGraphAttributeName("Ret", "SscDimension");
            attributeScatterRetFLDimension = GenerateInternalGraphAttributeName("Ret", "FLDimension");
            attributeScatterRetBinData = GenerateInternalGraphAttributeName("Ret", "BinData");
            attributeScatterRetMetaLen = GenerateInternalGraphAttributeName("Ret", "MetaLen");
            attributeScatterRetFsclogDimension = GenerateInternalGraphAttributeName("Ret", "FsclogDimension");
            // The Nrbc group takes its prefix from the shared parameter constant, as the histogram
            // groups do. WNB, RBCVHF and RBCSCT use literal prefixes.
            attributeScatterNrbcBmpData = GenerateInternalGraphAttributeName(AttributeParamNrbc, "BmpData");
            attributeScatterNrbcFscDimension = GenerateInternalGraphAttributeName(AttributeParamNrbc, "FscDimension");
            attributeScatterNrbcSscDimension = GenerateInternalGraphAttributeName(AttributeParamNrbc, "SscDimension");
            attributeScatterNrbcFLDimension = GenerateInternalGraphAttributeName(AttributeParamNrbc, "FLDimension");
            attributeScatterNrbcBinData = GenerateInternalGraphAttributeName(AttributeParamNrbc, "BinData");
            attributeScatterNrbcMetaLen = GenerateInternalGraphAttributeName(AttributeParamNrbc, "MetaLen");
            attributeScatterNrbcFsclogDimension = GenerateInternalGraphAttributeName(AttributeParamNrbc, "FsclogDimension");
            attributeScatterWnbBmpData = GenerateInternalGraphAttributeName("WNB", "BmpData");
            attributeScatterWnbFscDimension = GenerateInternalGraphAttributeName("WNB", "FscDimension");
            attributeScatterWnbSscDimension = GenerateInternalGraphAttributeName("WNB", "SscDimension");
            attributeScatterWnbFLDimension = GenerateInternalGraphAttributeName("WNB", "FLDimension");
            attributeScatterWnbBinData = GenerateInternalGraphAttributeName("WNB", "BinData");
            attributeScatterWnbMetaLen = GenerateInternalGraphAttributeName("WNB", "MetaLen");
            attributeScatterWnbFsclogDimension = GenerateInternalGraphAttributeName("WNB", "FsclogDimension");
            // RBCVHF and RBCSCT define their own axes, HC and VOL for the first and FS and SSL for
            // the second, instead of the Fsc, Ssc and FL set. Each has five keys.
            attributeScatterRBCVHFBmpData = GenerateInternalGraphAttributeName("RBCVHF", "BmpData");
            attributeScatterRBCVHFBinData = GenerateInternalGraphAttributeName("RBCVHF", "BinData");
            attributeScatterRBCVHFMetaLen = GenerateInternalGraphAttributeName("RBCVHF", "MetaLen");
            attributeScatterRBCVHFHCDimension = GenerateInternalGraphAttributeName("RBCVHF", "HCDimension");
            attributeScatterRBCVHFVOLDimension = GenerateInternalGraphAttributeName("RBCVHF", "VOLDimension");
            attributeScatterRBCSCTBmpData = GenerateInternalGraphAttributeName("RBCSCT", "BmpData");
            attributeScatterRBCSCTBinData = GenerateInternalGraphAttributeName("RBCSCT", "BinData");
            attributeScatterRBCSCTMetaLen = GenerateInternalGraphAttributeName("RBCSCT", "MetaLen");
            attributeScatterRBCSCTFSDimension = GenerateInternalGraphAttributeName("RBCSCT", "FSDimension");
            attributeScatterRBCSCTSSDimension = GenerateInternalGraphAttributeName("RBCSCT", "SSLDimension");
            // Collects 61 scatter keys in the order listed. Every name it references must already
            // be assigned above. Adding a scatter key means assigning it above and placing it in
            // this list.
            scatterAttributes = new string[]{attributeScatterCommonParaVer
                ,attributeScatterCommonGraphicFlags
                ,attributeScatterDiffBmpData
			    ,attributeScatterDiffBinData
			    ,attributeScatterDiffBinTypeData
			    ,attributeScatterDiffMetaLen
			    ,attributeScatterDiffMetaCount
			    ,attributeScatterDiffFscDimension
			    ,attributeScatterDiffSscDimension
			    ,attributeScatterDiffFlDimension
				,attributeScatterDiffFsclogDimension
			    ,attributeScatterBasoBmpData
			    ,attributeScatterBasoBinData
                ,attributeScatterBasoBinTypeData
			    ,attributeScatterBasoMetaLen
                ,attributeScatterBasoMetaCount
			    ,attributeScatterBasoFscDimension
			    ,attributeScatterBasoSscDimension
			    ,attributeScatterBasoFLDimension
				,attributeScatterBasoFsclogDimension
			    ,attributeScatterRetBmpData
                ,attributeScatterRetPltoBmpData
				,attributeScatterRetRetExtBmpData
            	,attributeScatterRetExtBinData
			    ,attributeScatterRetExtMetaLen
			    ,attributeScatterRetExtFscDimension
			    ,attributeScatterRetExtFLDimension
			    ,attributeScatterRetFscDimension
			    ,attributeScatterRetSscDimension
			    ,attributeScatterRetFLDimension
			    ,attributeScatterRetBinData
			    ,attributeScatterRetMetaLen
				,attributeScatterRetFsclogDimension
			    ,attributeScatterNrbcBmpData
			    ,attributeScatterNrbcFscDimension
			    ,attributeScatterNrbcSscDimension
			    ,attributeScatterNrbcFLDimension
			    ,attributeScatterNrbcBinData
			    ,attributeScatterNrbcMetaLen
				,attributeScatterNrbcFsclogDimension
                ,attributeScatterWnbBmpData
			    ,attributeScatterWnbFscDimension
			    ,attributeScatterWnbSscDimension
			    ,attributeScatterWnbFLDimension
			    ,attributeScatterWnbBinData
			    ,attributeScatterWnbMetaLen
				,attributeScatterWnbFsclogDimension
                ,attributeScatterDiffMultipleType
                ,attributeScatterRBCVHFBmpData
                ,attributeScatterRBCVHFBinData
                ,attributeScatterRBCVHFMetaLen
                ,attributeScatterRBCVHFHCDimension
                ,attributeScatterRBCVHFVOLDimension
                ,attributeScatterRBCSCTBmpData
                ,attributeScatterRBCSCTBinData
                ,attributeScatterRBCSCTMetaLen
                ,attributeScatterRBCSCTFSDimension
                ,attributeScatterRBCSCTSSDimension
                ,attributeScatterPLTOBinData
                ,attributeScatterPLTOMultipleType
                ,attributeScatterPLTOMetaLen 
            };
            // Maps scatter multiple types to text: None to an empty string, Three to "3", Eight to
            // "8". Keys and values are given as two arrays matched by position, so reordering one
            // array without the other swaps the mappings.
            scatterMultipleType = CollectionAdditory.CreateDictionary(new MultipleType[] { 
               MultipleType.None,MultipleType.Three,MultipleType.Eight
            }, new string[]{ 
               string.Empty,"3","8"
            });
            // Age units by position: Day gives d, Hour hr, Month mo, Week wk and Year yr; for
            // example, AgeType.Week yields "wk". The enum order here does not follow unit size, so
            // a new pair must go in at the same index in both arrays.
            ageUnitConsts = CollectionAdditory.CreateDictionary(new AgeType[] { AgeType.Day, AgeType.Hour, AgeType.Month, AgeType.Week, AgeType.Year }
                , new string[] { "d", "hr", "mo", "wk", "yr" });
            // These tables come from factory methods called at this point in the sequence. While
            // they run, tables this constructor assigns further down, such as sampleModeConsts,
            // have not yet been set by it.
            paramAttributes = CreateParamAttributes();
            scanningParamAttributes = CreateScanningParamAttributes();
			// Sample mode codes do not follow the first letter of the enum name. Auto maps to O,
			// Manual to A and Close to C, so SampleMode.Manual yields "A".
			sampleModeConsts = CollectionAdditory.CreateDictionary(new SampleMode[] { SampleMode.Auto, SampleMode.Manual, SampleMode.Close }
				, new string[] { "O", "A", "C" });
			// Blood modes map to single letters. WholeBlood gives W, Prediluent P, BodyFluid B and
			// TinyWholeBlood M.
			bloodModeConsts = CollectionAdditory.CreateDictionary(new BloodMode[] { BloodMode.WholeBlood, BloodMode.Prediluent, BloodMode.BodyFluid, BloodMode.TinyWholeBlood }, new string[] { "W", "P", "B", "M" });
			// QC levels map to H, M and L. The enum member for the high level is spelled Hight.
			qcLevelConsts = CollectionAdditory.CreateDictionary(new QCLevel[] { QCLevel.Hight, QCLevel.Mid, QCLevel.Low }, new string[] { "H", "M", "L" });
			// Seven material levels map to codes of different lengths: High H, Middle M, Low L,
			// Normal N, Abnormal P, Crl1 CRL-1 and Crl2 CRL-2. The H, M and L letters repeat those
			// of qcLevelConsts, but this table is keyed by a different enum.
			materialLevel = CollectionAdditory.CreateDictionary(new QCMaterialLevel[] {
				QCMaterialLevel.High,
				QCMaterialLevel.Middle,
				QCMaterialLevel.Low,
				QCMaterialLevel.Normal,
				QCMaterialLevel.Abnormal,
                QCMaterialLevel.Crl1,
                QCMaterialLevel.Crl2
			}, new string[] { "H", "M", "L", "N", "P", "CRL-1", "CRL-2" });
			// QC types map to five-digit strings, kept as text so the leading zeros survive. The
			// listing is not in numeric order (LJ 00003, XB 00005, XMean 00009, XR 00007, XBatMean
			// 00006), so each pair is matched only by position.
			qcTypeConsts = CollectionAdditory.CreateDictionary(new QCType[] { 
				QCType.LJ, QCType.XB, QCType.XMean, QCType.XR, QCType.XBatMean
			}, new string[] { "00003", "00005", "00009", "00007", "00006"});

			// The flat array alternates key then value: empty maps to "0", "1+" to "1", "2+" to
			// "2" and "3+" to "3". So a degree of "2+" becomes "2". Inserting a single item
			// instead of a pair would shift every later key into a value slot.
			toProtocolMophologyDegreeMap = CollectionAdditory.CreateDictionary<string, string>(new object[]{"", "0", "1+", "1", "2+", "2", "3+", "3"});
            // Holds fifteen analyze-mode codes in a fixed order, each also a key of
            // analyzeModeConsts. That map's keys A1C_S, A1C_E, A1C_V, CVWBC, CVRBC and CVPLT are
            // not in this list. Adding a map entry does not add it here.
            analyzeModeParseOrder = new string[] { "CDNR", "CDN", "CDR", "CD", "CN", "CR", "C", "R", AttributeParamCrp, "SMST", "CR8X", "CDR8X", "A1C", AttributeSAA, "SAAD" };
			// The flat array alternates a mode code with its list of names. For example, CDNR
			// expands to CBC, DIFF, the Ret constant and the Nrbc constant in that order, while
			// CDN gives CBC, DIFF and the Nrbc constant. CR8X and CDR8X each map to one combined
			// name rather than separate items.
			analyzeModeConsts = CollectionAdditory.CreateDictionary<string, string[]>(new object[]{
					"C", new string[] { "CBC" },
					"CD", new string[] { "CBC", "DIFF" },
					"CDN", new string[] { "CBC", "DIFF", AttributeParamNrbc },
					"CDR", new string[] { "CBC", "DIFF", AttrubuteParamRet },
					"CDNR", new string[] { "CBC", "DIFF", AttrubuteParamRet, AttributeParamNrbc },
					"CN", new string[] { "CBC", AttributeParamNrbc },
					"CR", new string[] { "CBC", AttrubuteParamRet },
					"R", new string[] { AttrubuteParamRet },
                    AttributeParamCrp,new string[] { AttributeParamCrp },
                    "SMST", new string[] { "SMST" },
                    "CR8X", new string[] { "CR/PLT-8X" },
                    "CDR8X", new string[] { "CDR/PLT-8X" },

                    "A1C", new string[] { "A1C" },
                    "A1C_S", new string[] { "STANDARD" },
                    "A1C_E", new string[] { "EXTENDED" },
                    "A1C_V", new string[] { "VARIANT" },
                    "CVWBC", new string[]{AttributeParamWbc},
                    "CVRBC",new string[]{AttributeParamRbc},
                    "CVPLT",new string[]{AttributeParamPlt},
                    AttributeSAA,new string[]{AttributeSAA},
                    "SAAD",new string[]{"SAA-D"}
			});
            // Maps emergency state text to protocol letters, each value a one-item list: STAT to
            // S, ASAP to A, Routine to R. The empty string maps to a list holding one empty
            // string, so an empty state still has an entry.
            emergencyState2ProtocolMap = CollectionAdditory.CreateDictionary<string, List<string>>(new object[] { "", new List<string> { "" }
                                , "STAT", new List<string> { "S" }
                                , "ASAP", new List<string> { "A" }
                                , "Routine", new List<string> { "R" }
                                });
			// Two item types map to two-letter codes: Blood to BL and BodyFluid to BF.
			projectTypeConsts = CollectionAdditory.CreateDictionary(new ItemType[] { ItemType.Blood, ItemType.BodyFluid}, new string[] { "BL", "BF" });
			// The three BC6800 parameter versions map by position to V1, V2 and V3.
			ParaVersionConsts = CollectionAdditory.CreateDictionary(new ParaVersion[] { ParaVersion.BC6800ParaV1, ParaVersion.BC6800ParaV2, ParaVersion.BC6800ParaV3 }, new string[]{ "V1", "V2", "V3"});
            // Translates between two peak enums whose members share names. It has 27 entries: ten
            // named peaks, P00 to P15, and Invalid. Because it uses a collection initializer, a
            // repeated key throws ArgumentException during type initialization. Reading an
            // unlisted member with the indexer throws KeyNotFoundException.
            PeakTypeMap = new Dictionary<ChromatoPeakType, ChromatoGraphPeakType>()
                              {
                                  { ChromatoPeakType.A1a,ChromatoGraphPeakType.A1a},
                                  { ChromatoPeakType.A1b,ChromatoGraphPeakType.A1b},
                                  { ChromatoPeakType.La1c,ChromatoGraphPeakType.La1c},
                                  { ChromatoPeakType.Sa1c,ChromatoGraphPeakType.Sa1c},
                                  { ChromatoPeakType.A0,ChromatoGraphPeakType.A0},
                                  { ChromatoPeakType.F,ChromatoGraphPeakType.F},
                                  { ChromatoPeakType.D,ChromatoGraphPeakType.D},
                                  { ChromatoPeakType.S,ChromatoGraphPeakType.S},
                                  { ChromatoPeakType.C,ChromatoGraphPeakType.C},
                                  { ChromatoPeakType.Variant,ChromatoGraphPeakType.Variant},
                                  { ChromatoPeakType.P00,ChromatoGraphPeakType.P00},
                                  { ChromatoPeakType.P01,ChromatoGraphPeakType.P01},
                                  { ChromatoPeakType.P02,ChromatoGraphPeakType.P02},
                                  { ChromatoPeakType.P03,ChromatoGraphPeakType.P03},
                                  { ChromatoPeakType.P04,ChromatoGraphPeakType.P04},
                                  { ChromatoPeakType.P05,ChromatoGraphPeakType.P05},
                                  { ChromatoPeakType.P06,ChromatoGraphPeakType.P06},
                                  { ChromatoPeakType.P07,ChromatoGraphPeakType.P07},
                                  { ChromatoPeakType.P08,ChromatoGraphPeakType.P08},
                                  { ChromatoPeakType.P09,ChromatoGraphPeakType.P09},
                                  { ChromatoPeakType.P10,ChromatoGraphPeakType.P10},
                                  { ChromatoPeakType.P11,ChromatoGraphPeakType.P11},
                                  { ChromatoPeakType.P12,ChromatoGraphPeakType.P12},
                                  { ChromatoPeakType.P13,ChromatoGraphPeakType.P13},
                                  { ChromatoPeakType.P14,ChromatoGraphPeakType.P14},
                                  { ChromatoPeakType.P15,ChromatoGraphPeakType.P15},
                                  { ChromatoPeakType.Invalid,ChromatoGraphPeakType.Invalid},
                              };
			// Three more factory-built tables, created after every mapping above exists. As with
			// the earlier factories, anything assigned below them is still unset by this
			// constructor while they run.
			commonAttributes = CreateCommonAttributeCollection();
			paramFlagAttributes = CreateParamFlagAttributes();
			alertAttributes = CreateAlertAttributes();
            // Lists the four CRP count channels in order, Crp1 through Crp4.
            crpCountChannelTypes = new List<CountChannelType>()
                                                  {
                                                      CountChannelType.Crp1,
                                                      CountChannelType.Crp2,
                                                       CountChannelType.Crp3,
                                                       CountChannelType.Crp4
                                                  };
            // Lists the two SAA count channels, Saa1 and Saa2.
            saaCountChannelTypes = new List<CountChannelType>()
                                                  {
                                                      CountChannelType.Saa1,
                                                      CountChannelType.Saa2
                                                  };
            // Maps each channel to its number text. CRP channels give "1" to "4" and SAA channels
            // give "1" and "2", so the string alone does not tell Crp1 from Saa1; the channel type
            // carries that difference. A repeated key here would throw during type initialization.
            countChannelStrMap = new Dictionary<CountChannelType, string>()
                                     {
                                         {CountChannelType.Crp1, "1"},
                                         {CountChannelType.Crp2, "2"},
                                         {CountChannelType.Crp3, "3"},
                                         {CountChannelType.Crp4, "4"},

                                         {CountChannelType.Saa1, "1"},
                                         {CountChannelType.Saa2, "2"},
                                     };

            #endregion
        }
    }
}
