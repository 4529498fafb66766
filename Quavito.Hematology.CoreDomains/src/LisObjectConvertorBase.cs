/*
 * Declares the vocabulary LisObjectConvertorBase uses between its own objects and LIS messages:
 * constant field keys, flag and alert codes and fixed protocol values. Most of these are tagged
 * with attributes that pair a key with a parameter name, flag, alert, scanning measure or
 * chromatogram peak, and often with a list of protocol version identifiers. Static string fields
 * name the chromatogram, histogram and scatter graph attributes, and static dictionaries and
 * arrays are typed as lookup tables over those attribute classes and enums. No static field has an
 * initializer here, so each is null until assigned and is shared by every instance and subclass.
 * Each instance holds an encode/decode system, three graph holders and a logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.LisServicePlatform;
using Quavito.Hematology.CustomControls;
using Newtonsoft.Json;
namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Data conversion between the object supported by LI and the custom object.
    /// </summary>
    public partial class LisObjectConvertorBase : ILisObjectConvertor, IEquatable<ILisObjectConvertor>, ICloneable, IEquatable<LisObjectConvertorBase>
    {
        #region Service Attribute

        /// <summary>
        /// Service attribute count.
        /// </summary>
        protected const string ServiceAttributeCount = "Count";

        /// <summary>
        /// Service Attribute LJ.
        /// </summary>
        protected const string ServiceAttributeLJ = "LJ_QCR";

        /// <summary>
        /// Service Attribute WorkSheet Query.
        /// </summary>
        protected const string ServiceAttributeWorkSheetQuery = "WorksheetReq";

        /// <summary>
        /// Service Attribute WorkSheet Response.
        /// </summary>
        protected const string ServiceAttributeWorkSheetResponse = "WorksheetRes";

        #endregion

        #region Common service function parameter
        /// <summary>
        /// Take mode.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeTakeMode = "TakeMode";

        /// <summary>
        /// Attribute runmode.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeBloodMode = "BloodMode";

        /// <summary>
        /// Analyze mode.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeAnalyzeMode = "TestMode";

        /// <summary>
        /// Attribute age.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeAge = "Age";

        /// <summary>
        /// Attribute patient area.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributePatientArea = "PatientArea";

        /// <summary>
        /// Attribute sampletype.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeSampleType = "SampleType";

        /// <summary>
        /// Attribute remark.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeRemark = "Remark";

        /// <summary>
        /// Attribute reference group.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeRefgroup = "RefGroup";

        /// <summary>
        /// Species attribute.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeSpecies = "AnimalType";

        /// <summary>
        /// Attribute custom.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeCustom1 = "Custom1";

        /// <summary>
        /// Attribute custom.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeCustom2 = "Custom2";

        /// <summary>
        /// Attribute custom.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeCustom3 = "Custom3";

        /// <summary>
        /// Attribute report time.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeReportTime = "ReportTime";

        /// <summary>
        /// Attribute projecttype.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeProjectType = "ProjectType";

        /// <summary>
        /// Attribute shelfno.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeShelfNo = "ShelfNo";

        /// <summary>
        /// Attribute tube no.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeTubeNo = "TubeNo";

        /// <summary>
        /// Attribute chargetype.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeChargeType = "ChargeType";

        /// <summary>
        /// Attribute patienttype.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributePatientType = "PatientType";

        /// <summary>
        /// Attribute serialnumber.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeSerialNumber = "SerialNumber";

        /// <summary>
        /// Attribute instrumentname.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeInstrumentName = "Analyzer";

        /// <summary>
        /// Attribute count channel.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeCountChannel = "CountChannel";

        /// <summary>
        /// Attribute SAAcount channel.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeSAACountChannel = "SAACountChannel";

        /// <summary>
        /// Attribute audit result.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeAuditResult = "AuditResult";

        /// <summary>
        /// Attribute audit messages.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeAuditMessages = "AuditMessages";

        /// <summary>
        /// Attribute specialist audit messages.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeSpecialistMessages = "SpecialistMessages";

        /// <summary>
        /// Attribute lis test id
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeLisTestID = "LisTestID";

        /// <summary>
        /// Attribute re-check flag.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeRecheckFlag = "RecheckFlag";

        /// <summary>
        /// Attribute QC level.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeQcLevel = "QcLevel";

        /// <summary>
        /// Attribute QC file no.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeQcFileNo = "QcFileNo";

        /// <summary>
        /// Attribute QC lot no.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeQcLotNo = "QcLotNo";

        /// <summary>
        /// Attribute QC test date modify flag.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeQcTestDateModifyFlag = "QCTestDateModifyFlag";

        /// <summary>
        /// Attribute QC test time modify flag.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeQcTestTimeModifyFlag = "QCTestTimeModifyFlag";

        /// <summary>
        /// Attribute QC valid date.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeQcValidDate = "QcValidDateTime";

        /// <summary>
        /// Attribute instrument SN.
        /// </summary>
        [ProtocolCommonField]
        protected const string AttributeInstrumentSN = "InstrumentSN";

        #endregion

        #region Common parameter

        /// <summary>
        /// Custom param. 
        /// </summary>
        [ProtocolCommonField]
        protected const string CustomParam = "Custom";

        /// <summary>
        /// Count attribute.
        /// </summary>
        [ProtocolParam(
            ParamName = "Wbc",
            ProtocolVersions = new [] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamWbc = "WBC";

        /// <summary>
        /// BAS.
        /// </summary>
        [ProtocolParam(
            ParamName = "BasCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamBas = "BAS";

        /// <summary>
        /// BAS%.
        /// </summary>
        [ProtocolParam(
            ParamName = "BasPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamBasPer = "BAS_PER";

        /// <summary>
        /// Neu.
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamNeu = "NEU";

        /// <summary>
        /// Neu%.
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamNeuPer = "NEU_PER";

        /// <summary>
        /// Eos.
        /// </summary>
        [ProtocolParam(
            ParamName = "EosCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamEos = "EOS";

        /// <summary>
        /// Eos%.
        /// </summary>
        [ProtocolParam(
            ParamName = "EosPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamEosPer = "EOS_PER";

        /// <summary>
        /// Lym.
        /// </summary>
        [ProtocolParam(
            ParamName = "LymCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamLym = "LYM";

        /// <summary>
        /// Lym%.
        /// </summary>
        [ProtocolParam(
            ParamName = "LymPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamLymPer = "LYM_PER";

        /// <summary>
        /// Mon.
        /// </summary>
        [ProtocolParam(
            ParamName = "MonCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMon = "MON";

        /// <summary>
        /// Mon%.
        /// </summary>
        [ProtocolParam(
            ParamName = "MonPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMonPer = "MON_PER";

        /// <summary>
        /// Rbc.
        /// </summary>
        [ProtocolParam(
            ParamName = "Rbc",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamRbc = "RBC";

        /// <summary>
        /// Hgb.
        /// </summary>
        [ProtocolParam(
            ParamName = "Hgb",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamHgb = "HGB";

        /// <summary>
        /// Hct.
        /// </summary>
        [ProtocolParam(
            ParamName = "Hct",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamHct = "HCT";

        /// <summary>
        /// Mcv.
        /// </summary>
        [ProtocolParam(
            ParamName = "Mcv",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMcv = "MCV";

        /// <summary>
        /// Mch.
        /// </summary>
        [ProtocolParam(
            ParamName = "Mch",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMch = "MCH";

        /// <summary>
        /// Mchc.
        /// </summary>
        [ProtocolParam(
            ParamName = "Mchc",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMchc = "MCHC";

        /// <summary>
        /// RdwCV.
        /// </summary>
        [ProtocolParam(
            ParamName = "RdwCV",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamRdwcv = "RDW_CV";

        /// <summary>
        /// RdwSD.
        /// </summary>
        [ProtocolParam(
            ParamName = "RdwSD",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamRdwsd = "RDW_SD";

        /// <summary>
        /// Plt.
        /// </summary>
        [ProtocolParam(
            ParamName = "Plt",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPlt = "PLT";

        /// <summary>
        /// Mpv.
        /// </summary>
        [ProtocolParam(
            ParamName = "Mpv",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMpv = "MPV";

        /// <summary>
        /// Pdw.
        /// </summary>
        [ProtocolParam(
            ParamName = "Pdw",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPdw = "PDW";

        /// <summary>
        /// Pct.
        /// </summary>
        [ProtocolParam(
            ParamName = "Pct",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPct = "PCT";

        /// <summary>
        /// Plcc.
        /// </summary>
        [ProtocolParam(
            ParamName = "Plcc",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPlcc = "PLCC";

        /// <summary>
        /// Plcr.
        /// </summary>
        [ProtocolParam(
            ParamName = "Plcr",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPlcr = "PLCR";

        /// <summary>
        /// Ret count.
        /// </summary>
        [ProtocolParam(
            ParamName = "RetCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttrubuteParamRet = "RET";

        /// <summary>
        /// Ret%.
        /// </summary>
        [ProtocolParam(
            ParamName = "RetPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamRetPer = "RET_PER";

        /// <summary>
        /// Irf.
        /// </summary>
        [ProtocolParam(
            ParamName = "Irf",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamIrf = "IRF";

        /// <summary>
        /// Lfr.
        /// </summary>
        [ProtocolParam(
            ParamName = "Lfr",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamLfr = "LFR";

        /// <summary>
        /// Mfr.
        /// </summary>
        [ProtocolParam(
            ParamName = "Mfr",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMfr = "MFR";

        /// <summary>
        /// Hfr.
        /// </summary>
        [ProtocolParam(
            ParamName = "Hfr",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamHfr = "HFR";

        /// <summary>
        /// Nrbc count.
        /// </summary>
        [ProtocolParam(
            ParamName = "NrbcCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamNrbc = "NRBC";

        /// <summary>
        /// Nrbc%.
        /// </summary>
        [ProtocolParam(
            ParamName = "NrbcPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamNrbcPer = "NRBC_PER";

        /// <summary>
        /// Img count.
        /// </summary>
        [ProtocolParam(
            ParamName = "ImgCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamImg = "IMG";

        /// <summary>
        /// Img%.
        /// </summary>
        [ProtocolParam(
            ParamName = "ImgPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamImgPer = "IMG_PER";

        /// <summary>
        /// RBC_O.
        /// </summary>
        [ProtocolParam(
            ParamName="RbcO",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamRbco = "RBC_O";

        /// <summary>
        /// PLT_O.
        /// </summary>
        [ProtocolParam(
            ParamName="PltO",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPlto = "PLT_O";

        /// <summary>
        /// Hfc.
        /// </summary>
        [ProtocolParam(
            ParamName = "HfcCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamHfc = "HFC";

        /// <summary>
        /// Hfc%.
        /// </summary>
        [ProtocolParam(
            ParamName = "HfcPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamHfcPer = "HFC_PER";

        /// <summary>
        /// PLT_I.
        /// </summary>
        [ProtocolParam(
            ParamName = "PltI",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AtributeParamPlti = "PLT_I";

        /// <summary>
        /// WBC-R count.
        /// </summary>
        [ProtocolParam(
            ParamName="WbcR",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamWbcr = "WBC_R";

        /// <summary>
        /// WBC-D count.
        /// </summary>
        [ProtocolParam(
            ParamName="WbcD",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamWbcd = "WBC_D";

        /// <summary>
        /// WBC-B count.
        /// </summary>
        [ProtocolParam(
            ParamName="WbcB",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamWbcb = "WBC_B";

        /// <summary>
        /// Pairs the wire key "TNC_B" with the parameter name "TncB", as the WBC_B and WBC_N
        /// entries around it pair theirs. Its version list holds two identifiers where theirs hold
        /// six, so any lookup that filters on version finds this key under fewer versions. Being
        /// private, it can be named only inside this class, in any of its partial declarations. The
        /// attribute on it stays readable through reflection whatever the access level. It has no
        /// summary of its own; the summary that follows belongs to the WBC_N key.
        /// </summary>
        [ProtocolParam(
            ParamName = "TncB",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV7"
            })]
        private const string AttributeParamTncb = "TNC_B";
        /// <summary>
        /// WBC-N count.
        /// </summary>
        [ProtocolParam(
            ParamName="WbcN",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamWbcn = "WBC_N";

        /// <summary>
        /// PDW_SD.
        /// </summary>
        [ProtocolParam(
            ParamName="PdwSD",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPdwsd = "PDW_SD";

        /// <summary>
        /// INR count.
        /// </summary>
        [ProtocolParam(
            ParamName="InRCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamInr = "INR";

        /// <summary>
        /// INR %.
        /// </summary>
        [ProtocolParam(
            ParamName="InRPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamInrPer = "INR_PER";
        /// <summary>
        /// WBCCorrected
        /// </summary>
        [ProtocolParam(
            ParamName = "WBCCorrected",
            ProtocolVersions = new string[] {
                "BC6800HL7V2",
                "BC6800AstmV2",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1" })]
        private const string AttributeParamWbcCorrected = "WBC_CORRECT";

        /// <summary>
        /// WBC_BF
        /// </summary>
        [ProtocolParam(
            ParamName = "WbcBf",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamWbcBf = "WBC_BF";

        /// <summary>
        /// RBC_BF
        /// </summary>
        [ProtocolParam(
            ParamName = "RbcBf",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamRbcBf = "RBC_BF";

        /// <summary>
        /// MN_BF
        /// </summary>
        [ProtocolParam(
            ParamName = "MnCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMnBf = "MN_BF";

        /// <summary>
        /// MN_BF_PER
        /// </summary>
        [ProtocolParam(
            ParamName = "MnPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMnBfPer = "MN_BF_PER";

        /// <summary>
        /// PMN_BF
        /// </summary>
        [ProtocolParam(
            ParamName = "PmnCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPmnBf = "PMN_BF";

        /// <summary>
        /// PMN_BF_PER
        /// </summary>
        [ProtocolParam(
            ParamName = "PmnPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPmnBfPer = "PMN_BF_PER";

        /// <summary>
        /// TNC_BF
        /// </summary>
        [ProtocolParam(
            ParamName = "TncbfCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamTncBf = "TNC_BF";

        /// <summary>
        /// EOS_BF
        /// </summary>
        [ProtocolParam(
            ParamName = "EosbfCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamEosBf = "EOS_BF";

        /// <summary>
        /// EOS_BF_PER
        /// </summary>
        [ProtocolParam(
            ParamName = "EosbfPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamEosBfPer = "EOS_BF_PER";

        /// <summary>
        /// HF_BF
        /// </summary>
        [ProtocolParam(
            ParamName = "HfbfCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamHfBf = "HF_BF";

        /// <summary>
        /// HF_BF_PER
        /// </summary>
        [ProtocolParam(
            ParamName = "HfbfPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamHfBfPer = "HF_BF_PER";

        /// <summary>
        /// RBC_BF_R
        /// </summary>
        [ProtocolParam(
            ParamName = "RbcbfR",
            ProtocolVersions = new string[] {
                "BC6800HL7V3",
                "BC6800AstmV3",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamRbcBfR = "RBC_BF_R";

        /// <summary>
        /// IMG_NP
        /// </summary>
        [ProtocolParam(
            ParamName = "ImgCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamImgNP = "IMG_NP";

        /// <summary>
        /// IMG_NP_PER
        /// </summary>
        [ProtocolParam(
            ParamName = "ImgPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamImgNPPer = "IMG_NP_PER";

        /// <summary>
        /// IPF
        /// </summary>
        [ProtocolParam(
            ParamName = "Ipf",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamIpfNP = "IPF";

        /// <summary>
        /// MIC_NP
        /// </summary>
        [ProtocolParam(
            ParamName = "MicCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMicNP = "MIC_NP";

        /// <summary>
        /// MIC_NP_PER
        /// </summary>
        [ProtocolParam(
            ParamName = "MicPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMicNPPer = "MIC_NP_PER";

        /// <summary>
        /// MAC_NP
        /// </summary>
        [ProtocolParam(
            ParamName = "MacCount",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMacNP = "MAC_NP";

        /// <summary>
        /// MAC_NP_PER
        /// </summary>
        [ProtocolParam(
            ParamName = "MacPercent",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMacNPPer = "MAC_NP_PER";

        /// <summary>
        /// MRV_NP
        /// </summary>
        [ProtocolParam(
            ParamName = "Mrv",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMrvNP = "MRV_NP";

        /// <summary>
        /// Neu_BF
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuCountbf",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamNeuBf = "NEU_BF";

        /// <summary>
        /// NEU_BF_PER
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuPerbf",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamNeuBfPer = "NEU_BF_PER";

        /// <summary>
        /// RHE
        /// </summary>
        [ProtocolParam(
            ParamName = "Rhe",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamRheNP = "RHE_NP";

        /// <summary>
        /// RHE
        /// </summary>
        [ProtocolParam(
            ParamName = "Rhe",
            ProtocolVersions = new string[] {
                "BC6800HL7V4",
                "BC6800AstmV4",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamRheRP = "RHE_RP";

        /// <summary>
        /// NeuBN.
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuBN",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamNeuBN = "BandFormNeut";

        /// <summary>
        /// NeuSN.
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuSN",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamNeuSN = "SegmentNeut";

        /// <summary>
        /// ALym.
        /// </summary>
        [ProtocolParam(
            ParamName = "ALym",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamALym = "AbnLymph";

        /// <summary>
        /// PlaALym.
        /// </summary>
        [ProtocolParam(
            ParamName = "PlaALym",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPlaALym = "PLA_ALY_PER";

        /// <summary>
        /// MonALym.
        /// </summary>
        [ProtocolParam(
            ParamName = "MonALym",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamMonALym = "MON_ALY_PER";

        /// <summary>
        /// InfALym.
        /// </summary>
        [ProtocolParam(
            ParamName = "InfALym",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamInfALym = "IMM_ALY_PER";

        /// <summary>
        /// OtherALym.
        /// </summary>
        [ProtocolParam(
            ParamName = "OtherALym",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamOtherALym = "OTHER_ALY_PER";

        /// <summary>
        /// NeuMetGran.
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuMetGran",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamNeuMetGran = "MetaMyelocyte";

        /// <summary>
        /// NeuMyeGran.
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuMyeGran",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamNeuMyeGran = "Myelocyte";

        /// <summary>
        /// ProGran.
        /// </summary>
        [ProtocolParam(
            ParamName = "ProGran",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamProGran = "Promyelocyte";

        /// <summary>
        /// EosProGran.
        /// </summary>
        [ProtocolParam(
            ParamName = "EosProGran",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamEosProGran = "IMM_EOS_PER";

        /// <summary>
        /// BasProGran.
        /// </summary>
        [ProtocolParam(
            ParamName = "BasProGran",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamBasProGran = "IMM_BAS_PER";

        /// <summary>
        /// Blasts.
        /// </summary>
        [ProtocolParam(
            ParamName = "Blasts",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamBlasts = "BLAST_PER";

        /// <summary>
        /// BlaNeu.
        /// </summary>
        [ProtocolParam(
            ParamName = "BlaNeu",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamBlaNeu = "Myeloblast";

        /// <summary>
        /// BlaMon.
        /// </summary>
        [ProtocolParam(
            ParamName = "BlaMon",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamBlaMon = "Monoblast";

        /// <summary>
        /// BlaLym.
        /// </summary>
        [ProtocolParam(
            ParamName = "BlaLym",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamBlaLym = "Lymphoblast";

        /// <summary>
        /// BlaImm.
        /// </summary>
        [ProtocolParam(
            ParamName = "BlaImm",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamBlaImm = "IMG_BLAST_PER";

        /// <summary>
        /// ProLym.
        /// </summary>
        [ProtocolParam(
            ParamName = "ProLym",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamProLym = "Prolymphocytes";

        /// <summary>
        /// ProMon.
        /// </summary>
        [ProtocolParam(
            ParamName = "ProMon",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamProMon = "Promonocytes";

        /// <summary>
        /// Pla.
        /// </summary>
        [ProtocolParam(
            ParamName = "Pla",
            ProtocolVersions = new string[] {
                "BC6800HL7V8",
                "BC6800AstmV8",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamPla = "PLA_SMA_PER";

        #endregion

        #region Test Result

        #region CRP test Result

        /// <summary>
        /// Crp.
        /// </summary>
        [ProtocolParam(
            ParamName = "Crp",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamCrp = "CRP";

        /// <summary>
        /// DefaultCrp.
        /// </summary>
        [ProtocolParam(
            ParamName = "DefaultCrp",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV6"
            })]
        private const string AttributeParamDefaultCrp = "CRP_DEFAULT_CORRECTED";

        /// <summary>
        /// HSCrp.
        /// </summary>
        [ProtocolParam(
            ParamName = "HSCrp",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamHsCrp = "HSCRP";

        /// <summary>
        /// ConCrp.
        /// </summary>
        [ProtocolParam(
            ParamName = "ConCrp",
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeParamConCrp = "RTCRP";

        #endregion

        /// <summary>
        /// WBC_O.
        /// </summary>
        [ProtocolParam(
            ParamName = "WbcO",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamWbco = "WBC_O";

        /// <summary>
        /// TNC_D.
        /// </summary>
        [ProtocolParam(
            ParamName = "TncD",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamTncd = "TNC_D";

        /// <summary>
        /// IME.
        /// </summary>
        [ProtocolParam(
            ParamName = "ImeCount",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamIme = "IME";

        /// <summary>
        /// IME_PER.
        /// </summary>
        [ProtocolParam(
            ParamName = "ImePercent",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamImePer = "IME_PER";

        /// <summary>
        /// H_NR_PER.
        /// </summary>
        [ProtocolParam(
            ParamName = "H_NRPercent",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamHnrPer = "H_NR_PER";

        /// <summary>
        /// L_NR_PER.
        /// </summary>
        [ProtocolParam(
            ParamName = "L_NRPercent",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamLnrPer = "L_NR_PER";

        /// <summary>
        /// NLR.
        /// </summary>
        [ProtocolParam(
            ParamName = "Nlr",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamNlr = "NLR";

        /// <summary>
        /// PLR.
        /// </summary>
        [ProtocolParam(
            ParamName = "Plr",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamPlr = "PLR";

        /// <summary>
        /// TNC_N.
        /// </summary>
        [ProtocolParam(
            ParamName = "TncN",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamTncn = "TNC_N";

        /// <summary>
        /// RPI.
        /// </summary>
        [ProtocolParam(
            ParamName = "Rpi",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamRpi = "RPI";

        /// <summary>
        /// HIPF.
        /// </summary>
        [ProtocolParam(
            ParamName = "H_Ipf",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamHipf = "H_IPF";

        /// <summary>
        /// IPF.
        /// </summary>
        [ProtocolParam(
            ParamName = "IpfCount",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamIpfCount = "IPF_R";

        /// <summary>
        /// LY_BF.
        /// </summary>
        [ProtocolParam(
            ParamName = "LybfCount",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamLybf = "LY_BF";

        /// <summary>
        /// LY_BF_PER.
        /// </summary>
        [ProtocolParam(
            ParamName = "LybfPercent",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamLybfPer = "LY_BF_PER";

        /// <summary>
        /// MO_BF.
        /// </summary>
        [ProtocolParam(
            ParamName = "MobfCount",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamMobf = "MO_BF";

        /// <summary>
        /// MO_BF _PER.
        /// </summary>
        [ProtocolParam(
            ParamName = "MobfPercent",
            ProtocolVersions = new string[] {
                "BC6000HL7V1",
                "BC6000AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamMobfPer = "MO_BF_PER";

        /// <summary>
        /// Frc abnormall RBC count.
        /// </summary>
        [ProtocolParam(
            ParamName = "FrcCount",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamFrcCount = "FRC";

        /// <summary>
        /// Frc abnormall RBC percent.
        /// </summary>
        [ProtocolParam(
            ParamName = "FrcPercent",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamFrcPer = "FRC_PER";

        /// <summary>
        /// Neu_X.
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuX",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamNeux = "NEU_X";

        /// <summary>
        /// Neu_Y.
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuY",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamNeuy = "NEU_Y";

        /// <summary>
        /// Neu_Z.
        /// </summary>
        [ProtocolParam(
            ParamName = "NeuZ",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamNeuz = "NEU_Z";

        /// <summary>
        /// Lym_X.
        /// </summary>
        [ProtocolParam(
            ParamName = "LymX",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamLymx = "LYM_X";

        /// <summary>
        /// Lym_Y.
        /// </summary>
        [ProtocolParam(
            ParamName = "LymY",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamLymy = "LYM_Y";

        /// <summary>
        /// Lym_Z.
        /// </summary>
        [ProtocolParam(
            ParamName = "LymZ",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamLymz = "LYM_Z";

        /// <summary>
        /// Mon_X.
        /// </summary>
        [ProtocolParam(
            ParamName = "MonX",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamMonx = "MON_X";

        /// <summary>
        /// Mon_Y.
        /// </summary>
        [ProtocolParam(
            ParamName = "MonY",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamMony = "MON_Y";

        /// <summary>
        /// Mon_Z.
        /// </summary>
        [ProtocolParam(
            ParamName = "MonZ",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamMonz = "MON_Z";

        /// <summary>
        /// SRBC.
        /// </summary>
        [ProtocolParam(
            ParamName = "Srbc",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamSrbc = "SRBC";

        /// <summary>
        /// LRBC.
        /// </summary>
        [ProtocolParam(
            ParamName = "Lrbc",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamLrbc = "LRBC";

        /// <summary>
        /// SMCV.
        /// </summary>
        [ProtocolParam(
            ParamName = "Smcv",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamSmcv = "SMCV";

        /// <summary>
        /// LMCV.
        /// </summary>
        [ProtocolParam(
            ParamName = "Lmcv",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV2"
            })]
        private const string AttributeParamLmcv = "LMCV";

        /// <summary>
        /// MCHR.
        /// </summary>
        [ProtocolParam(
            ParamName = "Mchr",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV4"
            })]
        private const string AttributeParamMchr = "MCHR";

        /// <summary>
        /// HDW.
        /// </summary>
        [ProtocolParam(
            ParamName = "Hdw",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV4"
            })]
        private const string AttributeParamHdw = "HDW";

        /// <summary>
        /// MPC.
        /// </summary>
        [ProtocolParam(
            ParamName = "Mpc",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV4"
            })]
        private const string AttributeParamMpc = "MPC";

        /// <summary>
        /// MPM.
        /// </summary>
        [ProtocolParam(
            ParamName = "Mpm",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV4"
            })]
        private const string AttributeParamMpm = "MPM";

        /// <summary>
        /// Hyper percent.
        /// </summary>
        [ProtocolParam(
            ParamName = "HyperPercent",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV4"
            })]
        private const string AttributeParamHyperPercent = "HYPERPER";

        /// <summary>
        /// Hypo percent.
        /// </summary>
        [ProtocolParam(
            ParamName = "HypoPercent",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV4"
            })]
        private const string AttributeParamHypoPercent = "HYPO";

        /// <summary>
        /// Hba1c_NGSP
        /// </summary>
        [ProtocolParam(
            ParamName = "Hba1cNgsp",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV8"
            })]
        private const string AttributeHbA1cNgsp = "HBA1C_PER";

        /// <summary>
        /// Hba1c_MONO-S
        /// </summary>
        [ProtocolParam(
            ParamName = "Hba1cMonos",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV8"
            })]
        private const string AttributeHbA1cMonoS = "HBA1C_MONO-S";

        /// <summary>
        /// Hba1c_IFCC
        /// </summary>
        [ProtocolParam(
            ParamName = "Hba1cIfcc",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV8"
            })]
        private const string AttributeHbA1cIfcc = "HBA1C_IFCC";

        /// <summary>
        /// Hbf
        /// </summary>
        [ProtocolParam(
            ParamName = "Hbf",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV8"
            })]
        private const string AttributeHbf = "HBF";

        /// <summary>
        /// Hba1
        /// </summary>
        [ProtocolParam(
            ParamName = "Hba1",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV8"
            })]
        private const string AttributeHba = "HBA1";

        /// <summary>
        /// Eag
        /// </summary>
        [ProtocolParam(
            ParamName = "Eag",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV8"
            })]
        private const string AttributeEag = "EAG";

        /// <summary>
        /// Custom parameter.
        /// </summary>
        [ProtocolParam(
            ParamName = "Custom",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV9"
            })]
        private const string AttributeCustom = "CUSTOM";

        /// <summary>
        /// SAA.
        /// </summary>
        [ProtocolParam(
            ParamName = "SAA",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV11"
            })]
        private const string AttributeSAA = "SAA";

        /// <summary>
        /// SAACRP.
        /// </summary>
        [ProtocolParam(
            ParamName = "SAACRP",
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV11"
            })]
        private const string AttributeSAACRP = "SAACRP";
        #endregion

        #region Scanning Test Result

        /// <summary>
        ///  SegmentedNeutrophils Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "SegmentedNeutrophils",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeSegmentedNeutrophilsC = "SegmentedNeutrophils_C";

        /// <summary>
        /// SegmentedNeutrophils Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "SegmentedNeutrophils",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeSegmentedNeutrophilsP = "SegmentedNeutrophils_P";

        /// <summary>
        ///  Eosinophil Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Eosinophils",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeEosinophil_C = "Eosinophil_C";

        /// <summary>
        /// Eosinophil Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Eosinophils",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeEosinophil_P = "Eosinophil_P";

        /// <summary>
        ///  Basophils Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Basophils",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeBasophil_C = "Basophil_C";

        /// <summary>
        /// Basophils Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Basophils",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeBasophil_P = "Basophil_P";

        /// <summary>
        ///  Lymphocyte Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Lymphocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeLymphocyte_C = "Lymphocyte_C";

        /// <summary>
        /// Lymphocyte Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Lymphocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeLymphocyte_P = "Lymphocyte_P";

        /// <summary>
        ///  Monocyte Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Monocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeMonocyte_C = "Monocyte_C";

        /// <summary>
        /// Monocyte Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Monocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeMonocyte_P = "Monocyte_P";

        /// <summary>
        ///  BandNeutrophils Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "BandNeutrophils",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeBandNeutrophil_C = "BandNeutrophil_C";

        /// <summary>
        /// BandNeutrophils Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "BandNeutrophils",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeBandNeutrophil_P = "BandNeutrophil_P";

        /// <summary>
        ///  VariantLymphocyte Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "VariantLymphocyte",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeVariant_lymphocyte_C = "Variant_lymphocyte_C";

        /// <summary>
        /// VariantLymphocyte Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "VariantLymphocyte",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeVariant_lymphocyte_P = "Variant_lymphocyte_P";

        /// <summary>
        ///  ReactiveLymphocyte Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "ReactiveLymphocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeReactive_lymphocyte_C = "Reactive_lymphocyte_C";

        /// <summary>
        /// ReactiveLymphocyte Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "ReactiveLymphocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeReactive_lymphocyte_P = "Reactive_lymphocyte_P";

        /// <summary>
        ///  AbnormalLymphocyte Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "AbnormalLymphocyte",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeAbnormal_lymphocyte_C = "Abnormal_lymphocyte_C";

        /// <summary>
        /// AbnormalLymphocyte Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "AbnormalLymphocyte",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeAbnormal_lymphocyte_P = "Abnormal_lymphocyte_P";

        /// <summary>
        ///  Promyelocytes Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Promyelocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributePromyelocyte_C = "Promyelocyte_C";

        /// <summary>
        /// Promyelocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Promyelocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributePromyelocyte_P = "Promyelocyte_P";

        /// <summary>
        ///  Myelocytes Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Myelocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeMyelocyte_C = "Myelocyte_C";

        /// <summary>
        /// Myelocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Myelocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeMyelocyte_P = "Myelocyte_P";

        /// <summary>
        ///  Metamyelocytes Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Metamyelocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeMetamyelocyte_C = "Metamyelocyte_C";

        /// <summary>
        /// Metamyelocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Metamyelocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeMetamyelocyte_P = "Metamyelocyte_P";

        /// <summary>
        ///  Blasts Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Blasts",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeBlast_cell_C = "Blast_cell_C";

        /// <summary>
        /// Blasts Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Blasts",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeBlast_cell_P = "Blast_cell_P";

        /// <summary>
        ///  Prolymphocytes Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Prolymphocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeProlymphocyte_C = "Prolymphocyte_C";

        /// <summary>
        /// Prolymphocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Prolymphocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeProlymphocyte_P = "Prolymphocyte_P";

        /// <summary>
        ///  PlasmaCells Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "PlasmaCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributePlasma_cell_C = "Plasma_cell_C";

        /// <summary>
        /// PlasmaCells Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "PlasmaCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributePlasma_cell_P = "Plasma_cell_P";

        /// <summary>
        ///  LargeGranularLymphocytes Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "LargeGranularLymphocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeLarge_granular_lymphocyte_C = "Large_granular_lymphocyte_C";

        /// <summary>
        /// LargeGranularLymphocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "LargeGranularLymphocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeLarge_granular_lymphocyte_P = "Large_granular_lymphocyte_P";

        /// <summary>
        ///  ImmatureBasophil Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "ImmatureBasophil",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeImmature_basophil_C = "Immature_basophil_C";

        /// <summary>
        /// ImmatureBasophil Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "ImmatureBasophil",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeImmature_basophil_P = "Immature_basophil_P";

        /// <summary>
        ///  ImmatureEosinophil Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "ImmatureEosinophil",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeImmature_eosinophil_C = "Immature_eosinophil_C";

        /// <summary>
        /// ImmatureEosinophil Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "ImmatureEosinophil",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeImmature_eosinophil_P = "Immature_eosinophil_P";

        /// <summary>
        ///  HairyCells Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "HairyCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeHairy_cell_C = "Hairy_cell_C";

        /// <summary>
        /// HairyCells Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "HairyCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeHairy_cell_P = "Hairy_cell_P";

        /// <summary>
        ///  SezaryCells Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "SezaryCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeSezary_cell_C = "Sezary_cell_C";

        /// <summary>
        /// SezaryCells Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "SezaryCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeSezary_cell_P = "Sezary_cell_P";

        /// <summary>
        ///  Promonocyte Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Promonocyte",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributePromonocyte_C = "Promonocyte_C";

        /// <summary>
        /// Promonocyte Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Promonocyte",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributePromonocyte_P = "Promonocyte_P";

        /// <summary>
        ///  SmudgeCells Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "SmudgeCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeSmudge_cell_C = "Smudge_cell_C";

        /// <summary>
        ///  SmudgeCells Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "SmudgeCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeSmudge_cell_P = "Smudge_cell_P";

        /// <summary>
        ///  Erythroblasts Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Erythroblasts",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeErythroblasts_C = "Erythroblasts_C";

        /// <summary>
        /// Erythroblasts Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Erythroblasts",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeErythroblasts_P = "Erythroblasts_P";

        /// <summary>
        ///  Artefacts Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Artefacts",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeArtefact_C = "Artefact_C";

        /// <summary>
        /// Artefacts Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Artefacts",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeArtefact_P = "Artefact_P";

        /// <summary>
        ///  GiantPlatelets Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "GiantPlatelets",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeGiant_thrombocyte_C = "Giant_thrombocyte_C";

        /// <summary>
        /// GiantPlatelets Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "GiantPlatelets",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeGiant_thrombocyte_P = "Giant_thrombocyte_P";

        /// <summary>
        ///  Megakaryocytes Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Megakaryocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeMegakaryocyte_C = "Megakaryocyte_C";

        /// <summary>
        /// Megakaryocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Megakaryocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeMegakaryocyte_P = "Megakaryocyte_P";

        /// <summary>
        ///  NotClassed Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "NotClassed",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeNot_classed_C = "Not_classed_C";

        /// <summary>
        /// NotClassed Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "NotClassed",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeNot_classed_P = "Not_classed_P";

        /// <summary>
        ///  PlateletsAggregations Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "PlateletsAggregations",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeThrombocyte_aggregate_C = "Thrombocyte_aggregate_C";

        /// <summary>
        /// PlateletsAggregations Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "PlateletsAggregations",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeThrombocyte_aggregate_P = "Thrombocyte_aggregate_P";

        /// <summary>
        ///  Other Count
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Other",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Count)]
        protected const string AttributeOther_C = "Other_C";

        /// <summary>
        /// Other Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Other",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeOther_P = "Other_P";

        /// <summary>
        ///  Poikilocytes Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Poikilocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributePoikilocytosis_D = "Poikilocytosis_D";

        /// <summary>
        /// Poikilocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Poikilocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributePoikilocytosis_P = "Poikilocytosis_P";

        /// <summary>
        ///  TeardropCells Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "TeardropCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeTeardrop_cells_D = "Teardrop_cells_D";

        /// <summary>
        /// TeardropCells Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "TeardropCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeTeardrop_cells_P = "Teardrop_cells_P";

        /// <summary>
        ///  Elliptocytes Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Elliptocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeElliptocytes_D = "Elliptocytes_D";

        /// <summary>
        /// Elliptocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Elliptocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeElliptocytes_P = "Elliptocytes_P";

        /// <summary>
        ///  Ovalocytes Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Ovalocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeOvalocytes_D = "Ovalocytes_D";

        /// <summary>
        /// Ovalocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Ovalocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeOvalocytes_P = "Ovalocytes_P";

        /// <summary>
        ///  SickleCells Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "SickleCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeSickle_cells_D = "Sickle_cells_D";

        /// <summary>
        /// SickleCells Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "SickleCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeSickle_cells_P = "Sickle_cells_P";

        /// <summary>
        ///  Schistocytes Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Schistocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeSchistocytes_D = "Schistocytes_D";

        /// <summary>
        /// Schistocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Schistocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeSchistocytes_P = "Schistocytes_P";

        /// <summary>
        ///  HelmetCells Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "HelmetCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeHelmet_cells_D = "Helmet_cells_D";

        /// <summary>
        /// HelmetCells Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "HelmetCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeHelmet_cells_P = "Helmet_cells_P";

        /// <summary>
        ///  Acanthocytes Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Acanthocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeAcanthocytes_D = "Acanthocytes_D";

        /// <summary>
        /// Acanthocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Acanthocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeAcanthocytes_P = "Acanthocytes_P";

        /// <summary>
        ///  Echinocytes Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Echinocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeEchinocytes_D = "Echinocytes_D";

        /// <summary>
        /// Echinocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Echinocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeEchinocytes_P = "Echinocytes_P";

        /// <summary>
        ///  Stomatocytes Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Stomatocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeStomatocytes_D = "Stomatocytes_D";

        /// <summary>
        /// Stomatocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Stomatocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeStomatocytes_P = "Stomatocytes_P";

        /// <summary>
        ///  TargetCells Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "TargetCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeTarget_cells_D = "Target_cells_D";

        /// <summary>
        /// TargetCells Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "TargetCells",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeTarget_cells_P = "Target_cells_P";

        /// <summary>
        ///  Spherocytes Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Spherocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeSpherocytes_D = "Spherocytes_D";

        /// <summary>
        /// Spherocytes Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Spherocytes",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeSpherocytes_P = "Spherocytes_P";

        /// <summary>
        ///  BasophilicStippling Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "BasophilicStippling",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeBasophilic_stippling_D = "Basophilic_stippling_D";

        /// <summary>
        /// BasophilicStippling Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "BasophilicStippling",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeBasophilic_stippling_P = "Basophilic_stippling_P";

        /// <summary>
        ///  Pappenheimer Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Pappenheimer",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributePappenheimer_bodies_D = "Pappenheimer_bodies_D";

        /// <summary>
        /// Pappenheimer Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Pappenheimer",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributePappenheimer_bodies_P = "Pappenheimer_bodies_P";

        /// <summary>
        ///  HowellJolly Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "HowellJolly",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeHowell_Jolly_bodies_D = "Howell_Jolly_bodies_D";

        /// <summary>
        /// HowellJolly Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "HowellJolly",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeHowell_Jolly_bodies_P = "Howell_Jolly_bodies_P";

        /// <summary>
        ///  Parasites Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Parasites",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeParasites_D = "Parasites_D";

        /// <summary>
        /// Parasites Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Parasites",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeParasites_P = "Parasites_P";

        /// <summary>
        ///  Hypochromasia Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Hypochromasia",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeHypochromatic_cells_D = "Hypochromatic_cells_D";

        /// <summary>
        /// Hypochromasia Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Hypochromasia",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeHypochromatic_cells_P = "Hypochromatic_cells_P";

        /// <summary>
        ///  Polychromasia Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Polychromasia",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributePolychromatic_cells_D = "Polychromatic_cells_D";

        /// <summary>
        /// Polychromasia Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Polychromasia",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributePolychromatic_cells_P = "Polychromatic_cells_P";

        /// <summary>
        ///  Anisocytosis Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Anisocytosis",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeAnisocytosis_D = "Anisocytosis_D";

        /// <summary>
        /// Anisocytosis Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Anisocytosis",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeAnisocytosis_P = "Anisocytosis_P";

        /// <summary>
        ///  Microcytosis Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Microcytosis",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeMicrocytes_D = "Microcytes_D";

        /// <summary>
        /// Microcytosis Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Microcytosis",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeMicrocytes_P = "Microcytes_P";

        /// <summary>
        ///  Macrocytosis Degree
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Macrocytosis",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Degree)]
        protected const string AttributeMacrocytes_D = "Macrocytes_D";

        /// <summary>
        /// Macrocytosis Perent
        /// </summary>
        [ProtocolScanningParams(
                ScanningParamName = "Macrocytosis",
                ScanningResultMeasureType = ThirdPartyScanningResultMeasureType.Percentage)]
        protected const string AttributeMacrocytes_P = "Macrocytes_P";

        /// <summary>
        /// Scanning key "Scanning_Sender_Facility". Unlike the keys above it in this region, it
        /// carries no ProtocolScanningParams tag, so it is paired with no scanning parameter name
        /// and no Count, Percentage or Degree measure type. As a protected const, its text is
        /// copied into every referencing assembly when that assembly compiles. Changing the string
        /// here therefore means rebuilding any subclasses that live in other assemblies, or they
        /// keep the old text.
        /// </summary>
        protected const string AttributeSenderFacility = "Scanning_Sender_Facility";
        /// <summary>
        /// Key "Average_PLT_HPF", another untagged key in the scanning region. It does not follow
        /// the _C, _P and _D suffix scheme of the tagged cell keys above, so code that sorts keys
        /// by their final suffix would place it in no measure group. String equality in .NET is
        /// ordinal by default, so case and underscores matter whenever this key is compared with
        /// ==.
        /// </summary>
        protected const string AttributeAveragePLTHPF = "Average_PLT_HPF";
        /// <summary>
        /// Key "ConcentrationEST". It shares its stem with the next key and differs only in its
        /// last three letters, so the two must not be shortened or merged when keys are built or
        /// compared. It carries no tag, so no parameter name, measure type or version list is
        /// attached to it.
        /// </summary>
        protected const string AttributeConcentrationEST = "ConcentrationEST";
        /// <summary>
        /// Key "ConcentrationLVL", the partner of the EST key above. Both are protected constants,
        /// so subclasses can use them directly without going through any lookup table. Because they
        /// are const, they can also serve as case labels in a switch over key strings.
        /// </summary>
        protected const string AttributeConcentrationLVL = "ConcentrationLVL";
        /// <summary>
        /// Key "WBCCount". Its text differs both from the tagged "WBC" parameter key and from the
        /// *_C count keys of the scanning cell entries. A value sent under this key is therefore
        /// not matched by a comparison against either of those.
        /// </summary>
        protected const string AttributeWBCCount = "WBCCount";

        /// <summary>
        /// First of three confirmation keys, "WBCCONFIRM". Unlike most keys in this file, all three
        /// are upper case with no separator, so the exact spelling must be kept. Under the default
        /// ordinal string equality, "WbcConfirm" would be a different key.
        /// </summary>
        protected const string AttributeWBCConfirm = "WBCCONFIRM";
        /// <summary>
        /// Key "RBCCONFIRM", built like the key before it: a cell-type prefix followed by CONFIRM.
        /// None of the three confirmation keys carries a tag, so none is paired with a protocol
        /// version list.
        /// </summary>
        protected const string AttributeRBCConfirm = "RBCCONFIRM";
        /// <summary>
        /// Key "PLTCONFIRM", the last of the three confirmation keys. As a const it is resolved at
        /// compile time, and subclasses in other assemblies hold their own copy of the text.
        /// </summary>
        protected const string AttributePLTConfirm = "PLTCONFIRM";

        #endregion

        #region Flag Attribute

        /// <summary>
        /// None.
        /// </summary>
        [ProtocolParamFlag(
            Flag = ParamFlag.None,
            IsCustomFlag = false,
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        protected const string FlagNormal = "N";

        /// <summary>
        /// Abmormal.
        /// </summary>
        [ProtocolParamFlag(
            Flag = ParamFlag.Dubitable,
            IsCustomFlag = false,
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        protected const string FlagAbnormal = "A";

        /// <summary>
        /// Flag rgent reagent.
        /// </summary>
        [ProtocolParamFlag(
            Flag = ParamFlag.ReagentOverdue,
            IsCustomFlag = true,
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        protected const string FlagRegeant = "O";

        /// <summary>
        /// Flag active edit.
        /// </summary>
        [ProtocolParamFlag(
            Flag = ParamFlag.Modify,
            IsCustomFlag = true,
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        protected const string FlagActiveEdit = "E";

        /// <summary>
        /// Flag passive edit.
        /// </summary>
        [ProtocolParamFlag(
            Flag = ParamFlag.Modified,
            IsCustomFlag = true,
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        protected const string FlagPassiveEdit = "e";

        /// <summary>
        /// Flag corrected
        /// </summary>
        [ProtocolParamFlag(
            Flag = ParamFlag.Corrected,
            IsCustomFlag = true,
            ProtocolVersions = new string[] {
                "BC6800HL7V2",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        protected const string FlagCorrected = "C";

        /// <summary>
        /// Flag overlimit
        /// </summary>
        [ProtocolParamFlag(
            Flag = ParamFlag.OverLimit,
            IsCustomFlag = true,
            ProtocolVersions = new string[] {
                "BC6800HL7V2",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        protected const string FlagOverLimit = "V";

        /// <summary>
        /// Flag temp
        /// </summary>
        [ProtocolParamFlag(
            Flag = ParamFlag.TempAlarm,
            IsCustomFlag = true,
            ProtocolVersions = new string[] {
                "BC6800HL7V2",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        protected const string FlagTemp = "T";

        /// <summary>
        /// Flag Low
        /// </summary>
        [ProtocolParamFlag(
            Flag = ParamFlag.None,
            IsCustomFlag = false,
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        protected const string FlagLow = "L";

        /// <summary>
        /// Flag High
        /// </summary>
        [ProtocolParamFlag(
            Flag = ParamFlag.None,
            IsCustomFlag = false,
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        protected const string FlagHigh = "H";

        /// <summary>
        /// Alert wbc sct.
        /// </summary>
        [ProtocolAbnormalAlert(
            Alert = AbnormalAlert.WbcScatterAbnormal,
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
            })]
        private const string AttributeAlertWbcSct = "ABN_WBC_SCT";

        /// <summary>
        /// Alert wbc Hist.
        /// </summary>
        private const string AttributeAlertWbcHist = "ABN_WBC_HIST";

        /// <summary>
        /// Alert wbc Increase.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.WbcfLeukocytosis,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertWbcIncrease = "ABN_WBC_INCREASE";

        /// <summary>
        /// Alert wbc Decrease.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.WbcLeukocypenia,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertWbcDecrease = "ABN_WBC_DECREASE";

        /// <summary>
        /// Alert neu Increase.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Neutrophilia,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertNeuIncrease = "ABN_NEU_INCREASE";

        /// <summary>
        /// Alert neu Decrease.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Neutropenia,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertNeuDecrease = "ABN_NEU_DECREASE";

        /// <summary>
        /// Alert Lym increase.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Lymphocytosis,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertLymIncrease = "ABN_LYM_INCREASE";

        /// <summary>
        /// Alert Lym decrease.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Lymphopenia,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertLymDecrease = "ABN_LYM_DECREASE";

        /// <summary>
        /// Alert Mon increase.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Monocytosis,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertMonIncrease = "ABN_MON_INCREASE";

        /// <summary>
        /// Alert Eos increase.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Eosinophilia,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertEosIncrease = "ABN_EOS_INCREASE";

        /// <summary>
        /// Alert Baso increase.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Basophilia,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertBasoIncrease = "ABN_BASO_INCREASE";

        /// <summary>
        /// Alert key "ABN_WBC", declared with neither a summary nor a ProtocolAbnormalAlert tag.
        /// Unlike the tagged alert keys around it, it is bound to no AbnormalAlert value and no
        /// version list. Its text is the leading part of other keys such as ABN_WBC_SCT,
        /// ABN_WBC_INCREASE and ABN_WBC_FRG, so a StartsWith test on "ABN_WBC" matches all of them.
        /// Only a whole-string comparison tells this key apart.
        /// </summary>
        private const string AttributeAlertWbc = "ABN_WBC";

        /// <summary>
        /// Alert left shift.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.LeftShift,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertLeftShift = "ABN_LEFT_SHIFT";

        /// <summary>
        /// Alert Imm.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.ImmatureGran,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertImm = "ABN_IMM";

        /// <summary>
        /// Alert ATY Lym.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.AtypicalLym,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertAtyLym = "ABN_ATY_LYM";

        /// <summary>
        /// Alert Lyse resist.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.RbcLyseResist,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertLyseResist = "ABN_LYSE_RESIST";

        /// <summary>
        /// Alert Rbc Increase.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Erythrocytosis,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertRbcIncrease = "ABN_RBC_INCREASE";

        /// <summary>
        /// Alert Rbc Hist.
        /// </summary>
        private const string AttributeAlertRbcHist = "ABN_RBC_HIST";

        /// <summary>
        /// Alert Aniso.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Anisocytosis,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertAniso = "ABN_ANISO";

        /// <summary>
        /// Alert MacroRbc.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Macrocytosis,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertMacroRbc = "ABN_MACRO_RBC";

        /// <summary>
        /// Alert MicroRbc.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Microcytosis,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertMicroRbc = "ABN_MICRO_RBC";

        /// <summary>
        /// Alert Rbc dimph.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Dimorphologic,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertRbcDimph = "ABN_RBC_DIMPH";

        /// <summary>
        /// Alert Anemia.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Anemia,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertAnemia = "ABN_ANEMIA";

        /// <summary>
        /// Alert Hypochromia.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Hypochromia,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertHypochromia = "ABN_HYPOCHROMIA";

        /// <summary>
        /// Alert Hgb Interfere.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.HgbInterfere,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertHgbInterfere = "ABN_HGB_INTERFERE";

        /// <summary>
        /// Alert Plt Hist.
        /// </summary>
        private const string AttributeAlertPltHist = "ABN_PLT_HIST";

        /// <summary>
        /// Alert Plt Increase.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Thrombocytosis,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltIncrease = "ABN_PLT_INCREASE";

        /// <summary>
        /// Alert Plt Decrease.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Thrombocytopenia,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltDecrease = "ABN_PLT_DECREASE";

        /// <summary>
        /// Alert Plt Clump.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.PltClump,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltClump = "ABN_PLT_CLUMP";

        /// <summary>
        /// Alert key "ABN_RBCHGB", untagged. It lacks the underscore between RBC and HGB that
        /// ABN_RBC_HGB_ABNORMAL and ABN_RBC_HGB_DOUBT below have. These are three distinct strings,
        /// and a search for any one of them does not find the others.
        /// </summary>
        private const string AttributeAlertRbcHgb = "ABN_RBCHGB";

        /// <summary>
        /// Alert right shift.
        /// </summary>
        private const string AttributeAlertRightShift = "ABN_RIGHT_SHIFT";

        /// <summary>
        /// Alert Sample Abnormal
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.AspirationError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V2",
                    "BC6800AstmV2",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertSampleAbnormal = "ABN_SAMPLE_ABNORMAL";

        /// <summary>
        /// Alert Aspiration Abnormall
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.AspirationAbnormal,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV2",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertAspirationAbnormall = "ABN_ASPIRATION_ABNORMAL";

        /// <summary>
        /// Alert Rbc Clump.
        /// </summary>
        private const string AttributeAlertRbcClump = "ABN_RBC_CLUMP";

        /// <summary>
        /// Alert Micro Plt.
        /// </summary>
        [ProtocolAbnormalAlert(
            Alert = AbnormalAlert.PltMicro,
            ProtocolVersions = new string[] {
                "BC6800HL7V1",
                "BC6800AstmV1",
                "vetXpertHL7V1",
                "LabXpertAstmV1",
                "BC6000HL7V1",
                "BC6000AstmV1"
                })]
        private const string AttributeAlertMicroPlt = "ABN_MICRO_PLT";

        /// <summary>
        /// Alert key "ABN_RBC_HGB_ABNORMAL", with no summary and no ProtocolAbnormalAlert tag, so
        /// no AbnormalAlert value or version list is attached. Being private, it is visible to
        /// every partial declaration of this class but not to subclasses, unlike the protected keys
        /// earlier in the file.
        /// </summary>
        private const string AttributeAlertRbcHgbAbnormal = "ABN_RBC_HGB_ABNORMAL";

        /// <summary>
        /// Alert Iron Def.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.IronDeficiency,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertIronDef = "ABN_IRON_DEF";

        /// <summary>
        /// Alert key whose text is "ABN_RBC_HGB_DOUBT". The constant is named
        /// AttributeAlertRbcHgbDout, and code must refer to it by that name. It shares the
        /// ABN_RBC_HGB_ prefix with the ABNORMAL key above, and neither carries a tag.
        /// </summary>
        private const string AttributeAlertRbcHgbDout = "ABN_RBC_HGB_DOUBT";

        /// <summary>
        /// Alert key "ABN_DIFF_SAMPLING_ERROR", untagged, while the ABN_DIFF_CHANNEL_ERROR key
        /// right after it is tagged with AbnormalAlert.DiffChannelError. The same split recurs
        /// below. Each *_SAMPLING_ERROR key shown (RBC, PLT, BASO, RET and NRBC) is untagged, and
        /// its *_CHANNEL_ERROR partner is tagged.
        /// </summary>
        private const string AttributeAlertDiffSamplingError = "ABN_DIFF_SAMPLING_ERROR";

        /// <summary>
        /// Alert Diff Channel Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.DiffChannelError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertDiffChannelError = "ABN_DIFF_CHANNEL_ERROR";

        /// <summary>
        /// Alert Blast.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Blasts,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertBlasts = "ABN_BLASTS";

        /// <summary>
        /// Alert key "ABN_NRBC_PLT_CLUMP", untagged. Its text contains PLT_CLUMP, so a substring
        /// search for "PLT_CLUMP" returns it as well as the tagged ABN_PLT_CLUMP key. Only a
        /// whole-string comparison keeps the two apart.
        /// </summary>
        private const string AttributeAlertNrbcPltClump = "ABN_NRBC_PLT_CLUMP";

        /// <summary>
        /// Alert key "ABN_RBC_SAMPLING_ERROR", untagged, paired by name with the tagged
        /// ABN_RBC_CHANNEL_ERROR key that follows. As a private const it is folded into each use at
        /// compile time. Renaming the field changes no message text, while changing the string
        /// does.
        /// </summary>
        private const string AttributeAlertRbcSamplingError = "ABN_RBC_SAMPLING_ERROR";

        /// <summary>
        /// Alert Rbc Channel Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.RbcChannelError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertRbcChannelError = "ABN_RBC_CHANNEL_ERROR";

        /// <summary>
        /// Alert Rbc Agglutation.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.RbcAgglutination,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertRbcAgglutination = "ABN_RBC_AGGLUTINATION";

        /// <summary>
        /// Alert key "ABN_HGB_DEFECT", untagged. Other keys share the ABN_HGB_ start (INTERFERE,
        /// ERROR, CH_ERROR), so a prefix match on "ABN_HGB_" collects them all. The tagged ones
        /// among them map to distinct AbnormalAlert values; this one maps to none.
        /// </summary>
        private const string AttributeAlertHgbDefect = "ABN_HGB_DEFECT";

        /// <summary>
        /// Alert key "ABN_PLT_SAMPLING_ERROR", untagged, followed by the tagged PLT channel-error
        /// key. With no ProtocolAbnormalAlert tag, nothing on it names an AbnormalAlert value or
        /// the protocol versions in which it applies.
        /// </summary>
        private const string AttributeAlertPltSamplingError = "ABN_PLT_SAMPLING_ERROR";

        /// <summary>
        /// Alert Plt Channel Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.PltChannelError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltChannelError = "ABN_PLT_CHANNEL_ERROR";

        /// <summary>
        /// Alert key "ABN_BASO_SAMPLING_ERROR", untagged. The BASO channel-error key that follows
        /// is tagged with AbnormalAlert.BasoChannelError; this sampling key is bound to no enum
        /// value.
        /// </summary>
        private const string AttributeAlertBasoSamplingError = "ABN_BASO_SAMPLING_ERROR";

        /// <summary>
        /// Alert Baso Channel Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.BasoChannelError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertBasoChannelError = "ABN_BASO_CHANNEL_ERROR";

        /// <summary>
        /// Alert key "ABN_BASO_LEUKOCYTOSIS", untagged. It is a separate string from
        /// ABN_WBC_INCREASE, which is tagged with AbnormalAlert.WbcfLeukocytosis. The two are
        /// distinct keys even though both names mention leukocytosis.
        /// </summary>
        private const string AttributeAlertBasoLeukocytosis = "ABN_BASO_LEUKOCYTOSIS";

        /// <summary>
        /// Alert key "ABN_BASO_LEUKOCYPENIA". The constant name AttributeAlertLeukocypenia leaves
        /// out the BASO part that the text carries, so the name alone does not show which key it
        /// holds. It is distinct from ABN_WBC_DECREASE, the key tagged with
        /// AbnormalAlert.WbcLeukocypenia.
        /// </summary>
        private const string AttributeAlertLeukocypenia = "ABN_BASO_LEUKOCYPENIA";

        /// <summary>
        /// Alert key "ABN_RET_SAMPLING_ERROR", untagged. The keys that follow tag the RET
        /// channel-error, RET scatter and reticulocytosis entries, so among the RET keys shown this
        /// is the only one without a tag.
        /// </summary>
        private const string AttributeAlertRetSamplingError = "ABN_RET_SAMPLING_ERROR";

        /// <summary>
        /// Alert Ret Channel Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.RetChannelError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertRetChannelError = "ABN_RET_CHANNEL_ERROR";

        /// <summary>
        /// Alert Ret Scatter Abnormal
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.RetScatterAbnormal,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertRetScatterAbnormal = "ABN_RET_SCATTER_ABNORMAL";

        /// <summary>
        /// Alert Reticulocytosis.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Reticulocytosis,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertReticulocytosis = "ABN_RETICULOCYTOSIS";

        /// <summary>
        /// Alert key "ABN_NRBC_SAMPLING_ERROR", untagged. It heads the NRBC block, whose
        /// channel-error, scatter, present and plain ABN_NRBC keys are tagged. The shorter ABN_NRBC
        /// key is a prefix of this text, so only an exact comparison separates them.
        /// </summary>
        private const string AttributeAlertNrbcSamplingError = "ABN_NRBC_SAMPLING_ERROR";

        /// <summary>
        /// Alert Nrbc Channel Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.NrbcChannelError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertNrbcChannelError = "ABN_NRBC_CHANNEL_ERROR";

        /// <summary>
        /// Alert Nrbc Scatter Abnormal.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.NrbcScatterAbnormal,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertNrbcSactterAbnormal = "ABN_NRBC_SCATTER_ABNORMAL";

        /// <summary>
        /// Alert Nrbc Present.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.NrbcPresent,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertNrbcPresent = "ABN_NRBC_PRESENT";

        /// <summary>
        /// Alert Lympho Blasta.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.LymphoBlasts,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertLymphoBlasta = "ABN_LYMPHO_BLASTA";

        /// <summary>
        /// Alert Nrbc.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.AbnNrbc,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertNrbc = "ABN_NRBC";

        /// <summary>
        /// Alert Lipid Particles.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.LipidParticles,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertLipidParticles = "ABN_LIPID_PARTICLES";

        /// <summary>
        /// Alert InfectedRbc.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.InfectedRbc,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertInfectedRbc = "ABN_INFECTED_RBC";

        /// <summary>
        /// Alert Rbc Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.RbcError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertRbcError = "ABN_RBC_ERROR";

        /// <summary>
        /// Alert Clog.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Clog,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertClog = "ABN_CLOG";

        /// <summary>
        /// Alert Hgb Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.HgbError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertHgbError = "ABN_HGB_ERROR";

        /// <summary>
        /// Alert Ret Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.RetError,
                ProtocolVersions = new string[]{
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"})]
        private const string AttributeAlertRetError = "ABN_RET_ERROR";

        /// <summary>
        /// Alert Hgb Ch Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.HgbCHError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertHgbChError = "ABN_HGB_CH_ERROR";

        /// <summary>
        /// Alert Fragments.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Fragments,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertFragments = "ABN_FRAGMENTS";

        /// <summary>
        /// Alert Rbc Hist Abn.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.RbcHist,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertRbcHistAbn = "ABN_RBC_HIST_ABN";

        /// <summary>
        /// Alert Plt Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.PltError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltError = "ABN_PLT_ERROR";

        /// <summary>
        /// Alert Plt O Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.PltoError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltoError = "ABN_PLTO_ERROR";

        /// <summary>
        /// Alert Plt O Ch Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.PltoCHError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltoChError = "ABN_PLTO_CH_ERROR";

        /// <summary>
        /// Alert Plt Hist Abn.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.PltHist,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltHistAbn = "ABN_PLT_HIST_ABN";

        /// <summary>
        /// Alert Plt Sct.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.PltScatter,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltSct = "ABN_PLT_SCT";

        /// <summary>
        /// Alert Plt Large.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.PltLarge,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltLarge = "ABN_PLT_LARGE";

        /// <summary>
        /// Alert Plt Giant.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.PltGiant,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPltGiant = "ABN_PLT_GIANT";

        /// <summary>
        /// Alert Sys Error.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.SystError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertSysError = "ABN_SYS_ERROR";

        /// <summary>
        /// Alert Status Abn.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.StatusAbn,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertStatusAbn = "ABN_STATUS_ABN";

        /// <summary>
        /// Alert Pancytopenia.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.Pancytopenia,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertPancytopenia = "ABN_PANCYTOPENIA";

        /// <summary>
        /// Alert CrpAspirationLack.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert=AbnormalAlert.CrpAspirationLack,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertCrpAspirationLack = "ABN_CrpAspirationLack";

        /// <summary>
        /// Alert CrpCHError.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.CrpCHError,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertCrpCHError = "ABN_CrpCHError";

        /// <summary>
        /// Alert CrpHctInput.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.CrpHctInput,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertCrpHctInput = "ABN_CrpHctInput";

        /// <summary>
        /// Alert CrpNeedCali.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert=AbnormalAlert.CrpNeedCali,
                ProtocolVersions = new string[] {
                    "BC6800HL7V1",
                    "BC6800AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV1",
                    "BC6000HL7V1",
                    "BC6000AstmV1"
            })]
        private const string AttributeAlertCrpNeedCali = "ABN_CrpNeedCali";

        /// <summary>
        /// Alert Aspiration Lack.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.AspirationLack,
                ProtocolVersions = new string[] {"BC6000HL7V1",
                    "BC6000AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV2"
            })]
        private const string AttributeAlertAspirationLack = "ABN_ASP";

        /// <summary>
        /// Alert E ALARM_W
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.WnbAnalysisAbn,
                ProtocolVersions = new string[] {
                    "BC6000HL7V1",
                    "BC6000AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV2"
            })]
        private const string AttributeAlertWnbAnalysisAbn = "ABN_WNB_ANA";

        /// <summary>
        /// Alert F ALARM_W
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.WnbScatterAbnormal,
                ProtocolVersions = new string[] {
                    "BC6000HL7V1",
                    "BC6000AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV2"
            })]
        private const string AttributeAlertWnbScatterAbnormal = "ABN_WNB_SCATTER";

        /// <summary>
        /// Alert B ALARM_W
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.WbcFragments,
                ProtocolVersions = new string[] {
                    "BC6000HL7V1",
                    "BC6000AstmV1",
                    "vetXpertHL7V1",
                    "LabXpertAstmV2"
            })]
        private const string AttributeAlertWbcFragments = "ABN_WBC_FRG";

        /// <summary>
        /// Alert High Area.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cChroHighArea,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
                })]
        private const string AttributeHighArea = "ABN_CHRO_HIGH_AREA";

        /// <summary>
        /// Alert Low Area.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cChroLowArea,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
                })]
        private const string AttributeLowArea = "ABN_CHRO_LOW_AREA";

        /// <summary>
        /// Alert S_A1c Peak
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cSa1cPeak,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeSA1cPeak = "ABN_SA1C_PEAK";

        /// <summary>
        /// Alert Hba0 Peak
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cHba0Peak,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeHbA0Peak = "ABN_HBA0_PEAK";

        /// <summary>
        /// Alert Peak Number
        /// </summary>
        [ProtocolAbnormalAlert(
            Alert = AbnormalAlert.A1cPeakNum,
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV8"
        })]
        private const string AttributePeakNum = "ABN_PEAK_NUM";

        /// <summary>
        /// Alert Chro Abn
        /// </summary>
        [ProtocolAbnormalAlert(
            Alert = AbnormalAlert.A1cChroAbn,
            ProtocolVersions = new string[] {
                "vetXpertHL7V1",
                "LabXpertAstmV8"
        })]
        private const string AttributeChroAbn = "ABN_CHRO_ABN";

        /// <summary>
        /// Alert S_A1c Early
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cSa1cEarly,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeSA1cEarly = "ABN_SA1C_EARLY";

        /// <summary>
        /// Alert S_A1c Late
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cSa1cLate,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeSA1cLate = "ABN_SA1C_LATE";

        /// <summary>
        /// Alert Hba0 Early
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cHba0Early,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeHbA0Early = "ABN_HBA0_EARLY";

        /// <summary>
        /// Alert Hba0 Late
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cHba0Late,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeHbA0Late = "ABN_HBA0_LATE";

        /// <summary>
        /// Alert Analysis Abn
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cAnalysisAbn,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeAnalysisAbn = "ABN_ANALYSIS_ABN";

        /// <summary>
        /// Alert Signal Abn
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cSignalAbn,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeSignalAbn = "ABN_SIGNAL_ABN";

        /// <summary>
        /// Alert Hbe Suspected
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cHbeSuspected,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeHbeSuspected = "ABN_HBE_SUSPECTED";

        /// <summary>
        /// Alert Hbd Suspected
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cHbdSuspected,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeHbdSuspected = "ABN_HBD_SUSPECTED";

        /// <summary>
        /// Alert Hbs Detected
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cHbsDetected,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeHbsDetected = "ABN_HBS_DETECTED";

        /// <summary>
        /// Alert Hbc Detected
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cHbcDetected,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeHbcDetected = "ABN_HBC_DETECTED";

        /// <summary>
        /// Alert Variant Suspected
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.A1cHbVarSuspected,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV8"
            })]
        private const string AttributeVariantSuspected = "ABN_HB_VARIANT_SUSPECTED";

        /// <summary>
        /// Alert SaaAnalysisError.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.SaaCHError,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1",
                    "LabXpertAstmV11"
            })]
        private const string AttributeSaaAnalysisError = "ABN_SAA_ANALYSIS_ERROR";

        /// <summary>
        /// Alert RBC high MCHC.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.RbcHighMCHC,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1"
                })]
        private const string AttributeRbcHighMCHC = "ABN_HIGH_MCHC";

        /// <summary>
        /// Alert RBC low MCHC.
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.RbcLowMCHC,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1"
            })]
        private const string AttributeRbcLowMCHC = "ABN_LOW_MCHC";

        /// <summary>
        /// Alert BandNeuSuspected 
        /// </summary>
        [ProtocolAbnormalAlert(
                Alert = AbnormalAlert.BandNeuSuspected,
                ProtocolVersions = new string[] {
                    "vetXpertHL7V1"
            })]
        private const string AttributeBandNeuSuspected = "ABN_BAND_NEU_SUSPECTED";
        #endregion

        #region Protocol Value

        /// <summary>
        /// True.
        /// </summary>
        protected const string BoolTrue = "T";

        /// <summary>
        /// False.
        /// </summary>
        protected const string BoolFalse = "F";

        /// <summary>
        /// Ack AA.
        /// </summary>
        protected const string AckCodeAA = "AA";

        /// <summary>
        /// Ack AE.
        /// </summary>
        protected const string AckCodeAE = "AE";

        /// <summary>
        /// Ack AS
        /// </summary>
        protected const string AckCodeAS = "AS";

        /// <summary>
        /// Sending application.
        /// </summary>
        protected const string SendingApp = "vetXpert";

        /// <summary>
        /// Sending facility.
        /// </summary>
        protected const string SendingFacility = "Quavito";

        /// <summary>
        /// Validated.
        /// </summary>
        protected const string Validated = "Validated";

        /// <summary>
        /// Not validated.
        /// </summary>
        protected const string NotValidated = "NotValidated";

        /// <summary>
        /// Histogram meta data length.
        /// </summary>
        protected const int HistMetaDataLen = 1;

        /// <summary>
        /// Scatter meta data length.
        /// </summary>
        protected const int ScatterMetaDataLen = 1;

        /// <summary>
        /// Histogram unitary height.
        /// </summary>
        private const int HistUnitaryHeight = 150;

        /// <summary>
        /// Rbc histogram valid length.
        /// </summary>
        private const int HistRbcValidLen = 256;

        /// <summary>
        /// Plt histogram valid length.
        /// </summary>
        private const int HistPltValidLen = 64;

        /// <summary>
        /// Sample id prefix of QC samples.
        /// </summary>
        private const string CorrectSampleIdFlag = "qc_";

        /// <summary>
        /// Emergency state. These values are to be compared.
        /// </summary>
        protected const string ProtocolEmergencyNone = "";

        /// <summary>
        /// Emergency state. These values are to be compared.
        /// </summary>
        protected const string ProtocolEmergencySTAT = "S";

        /// <summary>
        /// Emergency state. These values are to be compared.
        /// </summary>
        protected const string ProtocolEmergencyASAP = "A";

        /// <summary>
        /// Emergency state. These values are to be compared.
        /// </summary>
        protected const string ProtocolEmergencyRoutine = "R";

        /// <summary>
        /// Analyze mode separator.
        /// </summary>
        protected const string analyzeModeSeperator = "+";
        #endregion

        #region Graph

        #region Chroma

        /// <summary>
        /// Attribute ChromaWaveData. 
        /// </summary>
        protected static string attributeChromaWaveData;
        /// <summary>
        /// MetaData Length. 
        /// </summary>
        protected static string attributeChromaWaveDataMetaLen;

        /// <summary>
        /// Attribute ChromaBaseLineData. 
        /// </summary>
        protected static string attributeChromaBaseLineData;
        /// <summary>
        /// MetaData Length. 
        /// </summary>
        protected static string attributeChromaBaseLineDataMetaLen;

        /// <summary>
        /// Attribute Chroma maximum X value. 
        /// </summary>
        protected static string attributeChromaMaxAxisX;
        /// <summary>
        /// Attribute Chroma maximum Y value. 
        /// </summary>
        protected static string attributeChromaMaxAxisY;
        /// <summary>
        /// Attribute Chroma bmp data. 
        /// </summary>
        protected static string attributeChromaBmpData;
        /// <summary>
        /// Attribute descend time point of A1a
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1a,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaA1a_RTime;
        /// <summary>
        /// Attribute area of A1a
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1a,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaA1a_Area;
        /// <summary>
        /// Attribute area percent of A1a
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1a,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaA1a_Area_PER;
        /// <summary>
        /// Attribute start time point of A1a
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1a,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaA1a_STime;
        /// <summary>
        /// Attribute end time point of A1a
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1a,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaA1a_ETime;
        /// <summary>
        /// Attribute descend time point of A1b
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1b,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaA1b_RTime;
        /// <summary>
        /// Attribute area of A1b
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1b,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaA1b_Area;
        /// <summary>
        /// Attribute area percent of A1b
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1b,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaA1b_Area_PER;
        /// <summary>
        /// Attribute start time point of A1b
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1b,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaA1b_STime;
        /// <summary>
        /// Attribute end time point of A1b
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1b,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaA1b_ETime;
        /// <summary>
        /// Attribute descend time point of F
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.F,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaF_RTime;
        /// <summary>
        /// Attribute area of F
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.F,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaF_Area;
        /// <summary>
        /// Attribute area percent of F
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.F,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaF_Area_PER;
        /// <summary>
        /// Attribute start time point of F
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.F,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaF_STime;
        /// <summary>
        /// Attribute end time point of F
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.F,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaF_ETime;
        /// <summary>
        /// Attribute descend time point of L-A1c
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.La1c,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaL_A1c_RTime;
        /// <summary>
        /// Attribute area of L-A1c
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.La1c,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaL_A1c_Area;
        /// <summary>
        /// Attribute area percent of L-A1c
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.La1c,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaL_A1c_Area_PER;
        /// <summary>
        /// Attribute start time point of L-A1c
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.La1c,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaLA1c_STime;
        /// <summary>
        /// Attribute end time point of L-A1c
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.La1c,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaLA1c_ETime;
        /// <summary>
        /// Attribute descend time point of S-A1c
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Sa1c,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaS_A1c_RTime;
        /// <summary>
        /// Attribute area of S-A1c
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Sa1c,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaS_A1c_Area;
        /// <summary>
        /// Attribute area percent of S-A1c
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Sa1c,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaS_A1c_Area_PER;
        /// <summary>
        /// Attribute start time point of S-A1c
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Sa1c,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaSA1c_STime;
        /// <summary>
        /// Attribute end time point of S-A1c
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Sa1c,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaSA1c_ETime;
        /// <summary>
        /// Attribute descend time point of A0
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A0,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaA0_RTime;
        /// <summary>
        /// Attribute area of A0
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A0,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaA0_Area;
        /// <summary>
        /// Attribute area percent of A0
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A0,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaA0_Area_PER;
        /// <summary>
        /// Attribute start time point of A0
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A0,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaA0_STime;
        /// <summary>
        /// Attribute end time point of A0
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A0,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaA0_ETime;
        /// <summary>
        /// Attribute total area
        /// </summary>
        protected static string attributeChromaTotalArea;
        /// <summary>
        /// Attribute descend time point of P00
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P00,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP00_RTime;
        /// <summary>
        /// Attribute area of P00
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P00,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP00_Area;
        /// <summary>
        /// Attribute area percent of P00
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P00,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP00_Area_PER;
        /// <summary>
        /// Attribute start time point of P00
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P00,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP00_STime;
        /// <summary>
        /// Attribute end time point of P00
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P00,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP00_ETime;
        /// <summary>
        /// Attribute descend time point of P01
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P01,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP01_RTime;
        /// <summary>
        /// Attribute area of P01
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P01,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP01_Area;
        /// <summary>
        /// Attribute area percent of P01
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P01,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP01_Area_PER;
        /// <summary>
        /// Attribute start time point of P01
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P01,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP01_STime;
        /// <summary>
        /// Attribute end time point of P01
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P01,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP01_ETime;
        /// <summary>
        /// Attribute descend time point of P02
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P02,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP02_RTime;
        /// <summary>
        /// Attribute area of P02
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P02,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP02_Area;
        /// <summary>
        /// Attribute area percent of P02
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P02,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP02_Area_PER;
        /// <summary>
        /// Attribute start time point of P02
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P02,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP02_STime;
        /// <summary>
        /// Attribute end time point of P02
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P02,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP02_ETime;
        /// <summary>
        /// Attribute descend time point of P03
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P03,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP03_RTime;
        /// <summary>
        /// Attribute area of P03
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P03,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP03_Area;
        /// <summary>
        /// Attribute area percent of P03
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P03,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP03_Area_PER;
        /// <summary>
        /// Attribute start time point of P03
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P03,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP03_STime;
        /// <summary>
        /// Attribute end time point of P03
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P03,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP03_ETime;
        /// <summary>
        /// Attribute descend time point of P04
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P04,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP04_RTime;
        /// <summary>
        /// Attribute area of P04
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P04,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP04_Area;
        /// <summary>
        /// Attribute area percent of P04
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P04,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP04_Area_PER;
        /// <summary>
        /// Attribute start time point of P04
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P04,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP04_STime;
        /// <summary>
        /// Attribute end time point of P04
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P04,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP04_ETime;
        /// <summary>
        /// Attribute descend time point of P05
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P05,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP05_RTime;
        /// <summary>
        /// Attribute area of P05
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P05,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP05_Area;
        /// <summary>
        /// Attribute area percent of P05
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P05,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP05_Area_PER;
        /// <summary>
        /// Attribute start time point of P05
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P05,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP05_STime;
        /// <summary>
        /// Attribute end time point of P05
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P05,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP05_ETime;
        /// <summary>
        /// Attribute descend time point of P06
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P06,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP06_RTime;
        /// <summary>
        /// Attribute area of P06
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P06,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP06_Area;
        /// <summary>
        /// Attribute area percent of P06
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P06,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP06_Area_PER;
        /// <summary>
        /// Attribute start time point of P06
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P06,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP06_STime;
        /// <summary>
        /// Attribute end time point of P06
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P06,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP06_ETime;
        /// <summary>
        /// Attribute descend time point of P07
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P07,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP07_RTime;
        /// <summary>
        /// Attribute area of P07
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P07,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP07_Area;
        /// <summary>
        /// Attribute area percent of P07
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P07,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP07_Area_PER;
        /// <summary>
        /// Attribute start time point of P07
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P07,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP07_STime;
        /// <summary>
        /// Attribute end time point of P07
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P07,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP07_ETime;
        /// <summary>
        /// Attribute descend time point of P08
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P08,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP08_RTime;
        /// <summary>
        /// Attribute area of P08
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P08,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP08_Area;
        /// <summary>
        /// Attribute area percent of P08
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P08,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP08_Area_PER;
        /// <summary>
        /// Attribute start time point of P08
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P08,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP08_STime;
        /// <summary>
        /// Attribute end time point of P08
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P08,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP08_ETime;
        /// <summary>
        /// Attribute descend time point of P09
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P09,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP09_RTime;
        /// <summary>
        /// Attribute area of P09
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P09,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP09_Area;
        /// <summary>
        /// Attribute area percent of P09
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P09,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP09_Area_PER;
        /// <summary>
        /// Attribute start time point of P09
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P09,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP09_STime;
        /// <summary>
        /// Attribute end time point of P09
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P09,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP09_ETime;
        /// <summary>
        /// Attribute descend time point of P10
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P10,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP10_RTime;
        /// <summary>
        /// Attribute area of P10
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P10,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP10_Area;
        /// <summary>
        /// Attribute area percent of P10
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P10,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP10_Area_PER;
        /// <summary>
        /// Attribute start time point of P10
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P10,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP10_STime;
        /// <summary>
        /// Attribute end time point of P10
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P10,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP10_ETime;
        /// <summary>
        /// Attribute descend time point of P11
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P11,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP11_RTime;
        /// <summary>
        /// Attribute area of P11
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P11,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP11_Area;
        /// <summary>
        /// Attribute area percent of P11
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P11,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP11_Area_PER;
        /// <summary>
        /// Attribute start time point of P11
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P11,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP11_STime;
        /// <summary>
        /// Attribute end time point of P11
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P11,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP11_ETime;
        /// <summary>
        /// Attribute descend time point of P12
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P12,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP12_RTime;
        /// <summary>
        /// Attribute area of P12
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P12,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP12_Area;
        /// <summary>
        /// Attribute area percent of P12
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P12,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP12_Area_PER;
        /// <summary>
        /// Attribute start time point of P12
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P12,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP12_STime;
        /// <summary>
        /// Attribute end time point of P12
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P12,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP12_ETime;
        /// <summary>
        /// Attribute descend time point of P13
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P13,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP13_RTime;
        /// <summary>
        /// Attribute area of P13
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P13,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP13_Area;
        /// <summary>
        /// Attribute area percent of P13
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P13,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP13_Area_PER;
        /// <summary>
        /// Attribute start time point of P13
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P13,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP13_STime;
        /// <summary>
        /// Attribute end time point of P13
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P13,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP13_ETime;
        /// <summary>
        /// Attribute descend time point of P14
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P14,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP14_RTime;
        /// <summary>
        /// Attribute area of P14
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P14,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP14_Area;
        /// <summary>
        /// Attribute area percent of P14
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P14,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP14_Area_PER;
        /// <summary>
        /// Attribute start time point of P14
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P14,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP14_STime;
        /// <summary>
        /// Attribute end time point of P14
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P14,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP14_ETime;
        /// <summary>
        /// Attribute descend time point of P15
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P15,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaP15_RTime;
        /// <summary>
        /// Attribute area of P15
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P15,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaP15_Area;
        /// <summary>
        /// Attribute area percent of P15
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P15,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaP15_Area_PER;
        /// <summary>
        /// Attribute start time point of P15
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P15,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaP15_STime;
        /// <summary>
        /// Attribute end time point of P15
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P15,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaP15_ETime;
        /// <summary>
        /// Attribute descend time point of HBD
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.D,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaHBD_RTime;
        /// <summary>
        /// Attribute area of HBD
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.D,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaHBD_Area;
        /// <summary>
        /// Attribute area percent of HBD
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.D,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaHBD_Area_PER;
        /// <summary>
        /// Attribute start time point of HBD
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.D,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaHBD_STime;
        /// <summary>
        /// Attribute end time point of HBD
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.D,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaHBD_ETime;
        /// <summary>
        /// Attribute descend time point of HBS
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.S,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaHBS_RTime;
        /// <summary>
        /// Attribute area of HBS
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.S,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaHBS_Area;
        /// <summary>
        /// Attribute area percent of HBS
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.S,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaHBS_Area_PER;
        /// <summary>
        /// Attribute start time point of HBS
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.S,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaHBS_STime;
        /// <summary>
        /// Attribute end time point of HBS
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.S,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaHBS_ETime;
        /// <summary>
        /// Attribute descend time point of HBC
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.C,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaHBC_RTime;
        /// <summary>
        /// Attribute area of HBC
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.C,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaHBC_Area;
        /// <summary>
        /// Attribute area percent of HBC
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.C,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaHBC_Area_PER;
        /// <summary>
        /// Attribute start time point of HBC
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.C,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaHBC_STime;
        /// <summary>
        /// Attribute end time point of HBC
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.C,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaHBC_ETime;
        /// <summary>
        /// Attribute descend time point of Variant
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Variant,
            PeakField = ChromaPeakInfoField.RTime)]
        protected static string attributeChromaVariant_RTime;
        /// <summary>
        /// Attribute area of Variant
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Variant,
            PeakField = ChromaPeakInfoField.Area)]
        protected static string attributeChromaVariant_Area;
        /// <summary>
        /// Attribute area percent of Variant
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Variant,
            PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string attributeChromaVariant_Area_PER;
        /// <summary>
        /// Attribute start time point of Variant
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Variant,
            PeakField = ChromaPeakInfoField.STime)]
        protected static string attributeChromaVariant_STime;
        /// <summary>
        /// Attribute end time point of Variant
        /// </summary>
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Variant,
            PeakField = ChromaPeakInfoField.ETime)]
        protected static string attributeChromaVariant_ETime;

        #endregion

        #region Hist

        /// <summary>
        /// Attribute Wbc. 
        /// </summary>
        protected static string attributeHistWbcData;
        /// <summary>
        /// Attribute left. 
        /// </summary>
        protected static string attributeHistWbcLeft;
        /// <summary>
        /// Attribute right. 
        /// </summary>
        protected static string attributeHistWbcRight;
        /// <summary>
        /// Attribute mid. 
        /// </summary>
        protected static string attributeHistWbcMid;
        /// <summary>
        /// Attribute meta len. 
        /// </summary>
        protected static string attributeHistWbcMetaLen;
        /// <summary>
        /// Attribute Wbc Left Adjust. 
        /// </summary>
        protected static string attributeHistWbcLeftAdj;
        /// <summary>
        /// Attribute Wbc Right Adjust. 
        /// </summary>
        protected static string attributeHistWbcRightAdj;
        /// <summary>
        /// Attribute Wbc Mid Adjust. 
        /// </summary>
        protected static string attributeHistWbcMidAdj;
        /// <summary>
        /// Attribute Wbc bmp data. 
        /// </summary>
        protected static string attributeHistWbcBmpData;
        /// <summary>
        /// Attribute Wbc Total. 
        /// </summary>
        protected static string attributeHistWbcTotal;
        /// <summary>
        /// Attribute Rbc. 
        /// </summary>
        protected static string attributeHistRbcData;
        /// <summary>
        /// Attribute Rbc left. 
        /// </summary>
        protected static string attributeHistRbcLeft;
        /// <summary>
        /// Attribute Rbc right. 
        /// </summary>
        protected static string attributeHistRbcRight;
        /// <summary>
        /// Attribute Rbc meta len. 
        /// </summary>
        protected static string attributeHistRbcMetaLen;
        /// <summary>
        /// Attribute Rbc Left Adjust. 
        /// </summary>
        protected static string attributeHistRbcLeftAdj;
        /// <summary>
        /// Attribute Rbc Right Adjust. 
        /// </summary>
        protected static string attributeHistRbcRightAdj;
        /// <summary>
        /// Attribute Rbc bmp data. 
        /// </summary>
        protected static string attributeHistRbcBmpData;
        /// <summary>
        /// Attribute Rbc Total. 
        /// </summary>
        protected static string attributeHistRbcTotal;
        /// <summary>
        /// Attribute Plt. 
        /// </summary>
        protected static string attributeHistPltData;
        /// <summary>
        /// Attribute Plt left. 
        /// </summary>
        protected static string attributeHistPltLeft;
        /// <summary>
        /// Attribute Plt right. 
        /// </summary>
        protected static string attributeHistPltRight;
        /// <summary>
        /// Attribute Plt meta len. 
        /// </summary>
        protected static string attributeHistPltMetaLen;
        /// <summary>
        /// Attribute Plt Left Adjust. 
        /// </summary>
        protected static string attributeHistPltLeftAdj;
        /// <summary>
        /// Attribute Plt Right Adjust. 
        /// </summary>
        protected static string attributeHistPltRightAdj;
        /// <summary>
        /// Attribute Plt bmp data. 
        /// </summary>
        protected static string attributeHistPltBmpData;
        /// <summary>
        /// Attribute Plt Total. 
        /// </summary>
        protected static string attributeHistPltTotal;
        /// <summary>
        /// Histogram attributes. 
        /// </summary>
        protected static string[] histAttributes;

        #region HemaWbcGraph

        /// <summary>
        /// Attribute data.
        /// </summary>
        protected static string attributehemaWbcGraphData;
        /// <summary>
        /// Attribute hematology wbc graph cell type.
        /// </summary>
        protected static string attributehemaWbcGraphCellType;
        #endregion

        #endregion

        #region Scatter

        /// <summary>
        /// Static field for the common scatter ParaVer attribute name. It is declared without an
        /// initializer, so it is null until assigned. Being static, it is one value shared by every
        /// converter instance and every subclass.
        /// </summary>
        protected static string attributeScatterCommonParaVer;
        /// <summary>
        /// Companion to the ParaVer field, for the common GraphicFlags attribute name. These two
        /// are named Common, unlike every other field in this region, which carries a channel
        /// prefix such as Diff, Baso, Ret, Nrbc, Wnb, PLTO, RBCVHF or RBCSCT. Until assigned it is
        /// null, and passing a null key to a Dictionary lookup throws ArgumentNullException.
        /// </summary>
        protected static string attributeScatterCommonGraphicFlags;


        /// <summary>
        /// Attribute scatter diff bmp data. 
        /// </summary>
        protected static string attributeScatterDiffBmpData;
        /// <summary>
        /// Attribute scatter diff bin data.
        /// </summary>
        protected static string attributeScatterDiffBinData;
        /// <summary>
        /// Attribute scatter diff bin type data. 
        /// </summary>
        protected static string attributeScatterDiffBinTypeData;
        /// <summary>
        /// Attribute diff meta data len. 
        /// </summary>
        protected static string attributeScatterDiffMetaLen;
        /// <summary>
        /// Attribute scatter diff meta count.
        /// </summary>
        protected static string attributeScatterDiffMetaCount;
        /// <summary>
        /// Attribute scatter diff FSC dimension. 
        /// </summary>
        protected static string attributeScatterDiffFscDimension;
        /// <summary>
        /// Attribute scatter diff SSC dimension. 
        /// </summary>
        protected static string attributeScatterDiffSscDimension;
        /// <summary>
        /// Attribute scatter diff FL dimension. 
        /// </summary>
        protected static string attributeScatterDiffFlDimension;
        /// <summary>
        /// Atrribute scatter diff fsc log dimension.
        /// </summary>
        protected static string attributeScatterDiffFsclogDimension;
        /// <summary>
        /// Atrribute scatter diff multiple type.
        /// </summary>
        protected static string attributeScatterDiffMultipleType;
        /// <summary>
        /// Atrribute scatter basophil bmp data.
        /// </summary>
        protected static string attributeScatterBasoBmpData;
        /// <summary>
        /// Atrribute scatter basophil bin data.
        /// </summary>
        protected static string attributeScatterBasoBinData;
        /// <summary>
        /// Atrribute scatter basophil bin type data.
        /// </summary>
        protected static string attributeScatterBasoBinTypeData;
        /// <summary>
        /// Atrribute scatter baso metadata len.
        /// </summary>
        protected static string attributeScatterBasoMetaLen;

        /// <summary>
        /// Attribute name for the Baso scatter meta count, the counterpart of
        /// attributeScatterDiffMetaCount. Diff and Baso are the only scatter groups here with both
        /// a MetaCount field and a BinTypeData field. The Ret, Nrbc, Wnb, PLTO, RetExt, RBCVHF and
        /// RBCSCT groups have bin data and a meta length but neither of these.
        /// </summary>
        protected static string attributeScatterBasoMetaCount;
        /// <summary>
        /// Atrribute scatter baso fsc dimension.
        /// </summary>
        protected static string attributeScatterBasoFscDimension;
        /// <summary>
        /// Atrribute scatter baso ssc dimension.
        /// </summary>
        protected static string attributeScatterBasoSscDimension;
        /// <summary>
        /// Atrribute scatter baso fl dimension.
        /// </summary>
        protected static string attributeScatterBasoFLDimension;
        /// <summary>
        /// Atrribute scatter baso fsc log dimension.
        /// </summary>
        protected static string attributeScatterBasoFsclogDimension;

        /// <summary>
        /// Attribute name for the Ret scatter bmp data. The Ret group is declared in pieces: this
        /// bmp field here, then its Fsc, Ssc and FL dimensions below the RetExt block, then its bin
        /// data, meta length and fsc log dimension. Together these give the same seven roles that
        /// the Nrbc and Wnb groups declare in one block.
        /// </summary>
        protected static string attributeScatterRetBmpData;
        /// <summary>
        /// Attribute name for a bmp field whose name joins Ret and Plto. The PLTO fields that
        /// follow declare bin data, multiple type, meta length and two dimensions, but no bmp field
        /// of their own. This field's name is used as it stands.
        /// </summary>
        protected static string attributeScatterRetPltoBmpData;

        /// <summary>
        /// Attribute name for the PLTO scatter bin data. Like every field in this region, it is a
        /// static string with no initializer, so reading it before assignment yields null. In C#,
        /// concatenating a string with null yields just the other operand, so a null here can
        /// silently produce a wrong key rather than an exception.
        /// </summary>
        protected static string attributeScatterPLTOBinData;
        /// <summary>
        /// Attribute name for the PLTO multiple type. Only the Diff and PLTO groups declare a
        /// MultipleType field. The scatterMultipleType table below is typed from the MultipleType
        /// enum to string.
        /// </summary>
        protected static string attributeScatterPLTOMultipleType;
        /// <summary>
        /// Attribute name for the PLTO meta length. The MetaLen fields hold attribute names as
        /// strings. The numeric ScatterMetaDataLen constant, 1, is a separate int declared among
        /// the protocol values.
        /// </summary>
        protected static string attributeScatterPLTOMetaLen;

        /// <summary>
        /// Attribute name for the PLTO Fsc dimension. PLTO has two dimension fields, Fsc and FL.
        /// Diff, Baso, Ret, Nrbc and Wnb each have four: Fsc, Ssc, FL and Fsclog.
        /// </summary>
        protected static string attributeScatterPLTOFscDimension;
        /// <summary>
        /// Attribute name for the PLTO FL dimension, the second of its two axes. The casing of FL
        /// varies between groups (Diff uses Fl, the others FL), so field names must be typed
        /// exactly. The compiler rejects a misspelled field name.
        /// </summary>
        protected static string attributeScatterPLTOFLDimension;

        /// <summary>
        /// Attribute name for the RetExt scatter bmp data; the field name repeats Ret (RetRetExt)
        /// and is used as written. The RetExt group has bmp, bin data, meta length and the two
        /// dimensions Fsc and FL. It has the same five-field shape as PLTO, except that PLTO has a
        /// multiple type where RetExt has a bmp field.
        /// </summary>
        protected static string attributeScatterRetRetExtBmpData;
        /// <summary>
        /// Attribute name for the RetExt bin data. As a protected static field it can be read and
        /// written from any subclass. An assignment anywhere changes the value that every converter
        /// sees.
        /// </summary>
        protected static string attributeScatterRetExtBinData;
        /// <summary>
        /// Attribute name for the RetExt meta length. Like the other MetaLen fields, it is a string
        /// name, not a count. Count fields exist only as the MetaCount fields of the Diff and Baso
        /// groups.
        /// </summary>
        protected static string attributeScatterRetExtMetaLen;

        /// <summary>
        /// Attribute name for the RetExt Fsc dimension. It and the FL field below give RetExt two
        /// axes, the same pair that PLTO has, with no Ssc or fsc log field.
        /// </summary>
        protected static string attributeScatterRetExtFscDimension;
        /// <summary>
        /// Attribute name for the RetExt FL dimension, the second of RetExt's two axes. It shares
        /// the FL spelling with the PLTO, Baso, Ret, Nrbc and Wnb groups, not the Fl spelling of
        /// the Diff group.
        /// </summary>
        protected static string attributeScatterRetExtFLDimension;

        /// <summary>
        /// Attribute name for the Ret Fsc dimension, the first of the three Ret axes declared
        /// together. The fourth Ret axis, Fsclog, is declared after the Ret bin data and meta
        /// length.
        /// </summary>
        protected static string attributeScatterRetFscDimension;
        /// <summary>
        /// Attribute name for the Ret Ssc dimension. RetExt has no Ssc field, so the Ret and RetExt
        /// groups do not share the same set of axes despite their shared prefix.
        /// </summary>
        protected static string attributeScatterRetSscDimension;
        /// <summary>
        /// Attribute name for the Ret FL dimension, the last of the three Ret axes declared
        /// together. Like its neighbours, it is null until assigned and shared by every instance.
        /// </summary>
        protected static string attributeScatterRetFLDimension;

        /// <summary>
        /// Attribute name for the Ret bin data. The PLTO and RetExt blocks separate it from the Ret
        /// bmp field, so only the field names, not their positions, show which fields belong to the
        /// Ret group.
        /// </summary>
        protected static string attributeScatterRetBinData;
        /// <summary>
        /// Attribute name for the Ret meta length. As in the other groups, the field holds a name
        /// rather than a length value, and it is null until something assigns it.
        /// </summary>
        protected static string attributeScatterRetMetaLen;
        /// <summary>
        /// Attribute name for the Ret fsc log dimension, completing the Ret group's seven fields:
        /// bmp, Fsc, Ssc, FL, bin data, meta length and fsc log.
        /// </summary>
        protected static string attributeScatterRetFsclogDimension;

        /// <summary>
        /// Attribute name for the Nrbc scatter bmp data, the first of the Nrbc group's seven
        /// fields. The group is declared in one block in the order bmp, Fsc, Ssc, FL, bin data,
        /// meta length, fsc log, and the Wnb group below uses the same order.
        /// </summary>
        protected static string attributeScatterNrbcBmpData;
        /// <summary>
        /// Attribute name for the Nrbc Fsc dimension. Until assigned it is null: passing it as a
        /// Dictionary key throws, while comparing it with == simply gives false.
        /// </summary>
        protected static string attributeScatterNrbcFscDimension;
        /// <summary>
        /// Attribute name for the Nrbc Ssc dimension, the second Nrbc axis. Nrbc, like Diff, Baso,
        /// Ret and Wnb, has an Ssc axis, which the PLTO and RetExt groups lack.
        /// </summary>
        protected static string attributeScatterNrbcSscDimension;
        /// <summary>
        /// Attribute name for the Nrbc FL dimension, spelled FL as in most groups rather than Fl as
        /// in the Diff group.
        /// </summary>
        protected static string attributeScatterNrbcFLDimension;
        /// <summary>
        /// Attribute name for the Nrbc bin data. There is no BinTypeData field beside it; only Diff
        /// and Baso declare one.
        /// </summary>
        protected static string attributeScatterNrbcBinData;
        /// <summary>
        /// Attribute name for the Nrbc meta length, a string name like every MetaLen field, with no
        /// MetaCount partner in this group.
        /// </summary>
        protected static string attributeScatterNrbcMetaLen;
        /// <summary>
        /// Attribute name for the Nrbc fsc log dimension, the last of the Nrbc group's four axes
        /// and seven fields.
        /// </summary>
        protected static string attributeScatterNrbcFsclogDimension;

        /// <summary>
        /// Attribute name for the Wnb scatter bmp data, the first of the Wnb group's seven fields.
        /// They are declared in the same order as the Nrbc group above: bmp, Fsc, Ssc, FL, bin
        /// data, meta length, fsc log.
        /// </summary>
        protected static string attributeScatterWnbBmpData;
        /// <summary>
        /// Attribute name for the Wnb Fsc dimension. As a protected static field, it can be
        /// reassigned from any subclass, and the new value is seen by every instance.
        /// </summary>
        protected static string attributeScatterWnbFscDimension;
        /// <summary>
        /// Attribute name for the Wnb Ssc dimension, the second of the group's four axes.
        /// </summary>
        protected static string attributeScatterWnbSscDimension;
        /// <summary>
        /// Attribute name for the Wnb FL dimension, spelled FL to match the Nrbc, Ret, Baso, PLTO
        /// and RetExt groups.
        /// </summary>
        protected static string attributeScatterWnbFLDimension;
        /// <summary>
        /// Attribute name for the Wnb bin data. There is no bin type or multiple type field beside
        /// it, so the Wnb group carries only bin data and meta length for its binned content.
        /// </summary>
        protected static string attributeScatterWnbBinData;
        /// <summary>
        /// Attribute name for the Wnb meta length, a string name with no MetaCount partner, as in
        /// the Ret and Nrbc groups.
        /// </summary>
        protected static string attributeScatterWnbMetaLen;
        /// <summary>
        /// Attribute name for the Wnb fsc log dimension, completing the Wnb group's seven fields.
        /// </summary>
        protected static string attributeScatterWnbFsclogDimension;

        /// <summary>
        /// Attribute name for the RBCVHF scatter bmp data. The RBCVHF group has five fields: bmp,
        /// bin data, meta length and two axes named HC and VOL rather than the Fsc, Ssc and FL
        /// names of the other groups.
        /// </summary>
        protected static string attributeScatterRBCVHFBmpData;
        /// <summary>
        /// Attribute name for the RBCVHF bin data. Like every static field in this region, it has
        /// no initializer and reads as null before assignment.
        /// </summary>
        protected static string attributeScatterRBCVHFBinData;
        /// <summary>
        /// Attribute name for the RBCVHF meta length; like the other MetaLen fields, it is a name
        /// stored as a string.
        /// </summary>
        protected static string attributeScatterRBCVHFMetaLen;

        /// <summary>
        /// Attribute name for the RBCVHF HC dimension, the first of this group's two axes. It uses
        /// its own axis name instead of the Fsc/Ssc/FL scheme.
        /// </summary>
        protected static string attributeScatterRBCVHFHCDimension;
        /// <summary>
        /// Attribute name for the RBCVHF VOL dimension, the second of its two axes. Code that walks
        /// the scatter groups by the Fsc/Ssc/FL names finds no RBCVHF axis.
        /// </summary>
        protected static string attributeScatterRBCVHFVOLDimension;


        /// <summary>
        /// Attribute name for the RBCSCT scatter bmp data. The RBCSCT group has the same five-field
        /// shape as RBCVHF: bmp, bin data, meta length and two axes, here named FS and SS.
        /// </summary>
        protected static string attributeScatterRBCSCTBmpData;
        /// <summary>
        /// Attribute name for the RBCSCT bin data. As a protected static field, it is shared by
        /// every converter instance and subclass, so an assignment anywhere changes it for all of
        /// them.
        /// </summary>
        protected static string attributeScatterRBCSCTBinData;
        /// <summary>
        /// Attribute name for the RBCSCT meta length, a string name like the other MetaLen fields,
        /// null until assigned.
        /// </summary>
        protected static string attributeScatterRBCSCTMetaLen;

        /// <summary>
        /// Attribute name for the RBCSCT FS dimension. The axis is spelled FS, not Fsc as in the
        /// Diff, Baso, Ret, Nrbc, Wnb, PLTO and RetExt groups, so the field names do not line up
        /// across groups.
        /// </summary>
        protected static string attributeScatterRBCSCTFSDimension;
        /// <summary>
        /// Attribute name for the RBCSCT SS dimension, the second RBCSCT axis, spelled SS rather
        /// than Ssc.
        /// </summary>
        protected static string attributeScatterRBCSCTSSDimension;
        /// <summary>
        /// Scatter attributes.
        /// </summary>
        protected static string[] scatterAttributes;
        /// <summary>
        /// Save the map from Quavito multiple type to protocol multiple type.
        /// </summary>
        protected static Dictionary<MultipleType, string> scatterMultipleType;
        #endregion

        #endregion

        #region Protocol Attribute Consts Save

        /// <summary>
        /// Age unit consts.
        /// </summary>
        protected static Dictionary<AgeType, string> ageUnitConsts;
        /// <summary>
        /// Param attributes.
        /// </summary>
        protected static Dictionary<string, ProtocolParamAttribute> paramAttributes;
        /// <summary>
        /// Scanning param attributes.
        /// </summary>
        protected static Dictionary<string, ProtocolScanningParamsAttribute> scanningParamAttributes;
        /// <summary>
        /// Sample mode consts.
        /// </summary>
        protected static Dictionary<SampleMode, string> sampleModeConsts;
        /// <summary>
        /// Blood mode consts.
        /// </summary>
        protected static Dictionary<BloodMode, string> bloodModeConsts;
        /// <summary>
        /// QC level consts.
        /// </summary>
        protected static Dictionary<QCLevel, string> qcLevelConsts;
        /// <summary>
        /// QC Material Level Consts.
        /// </summary>
        protected static Dictionary<QCMaterialLevel, string> materialLevel;
        /// <summary>
        /// QC type consts.
        /// </summary>
        protected static Dictionary<QCType, string> qcTypeConsts;

        /// <summary>
        /// Static table typed from string to string, unlike its enum-keyed neighbours such as
        /// sampleModeConsts and qcLevelConsts. It has no initializer, so it is null until assigned,
        /// and indexing a null reference throws NullReferenceException. Once built, reading it with
        /// the indexer throws KeyNotFoundException for an absent key, while TryGetValue returns
        /// false instead. If it is built with the default comparer, string keys are matched
        /// ordinally, so case matters.
        /// </summary>
        protected static Dictionary<string, string> toProtocolMophologyDegreeMap;
        /// <summary>
        /// Analyze Mode 的值是一个组合，这个数组规定了组合之间的解析顺序。不在这个数组里的值不会被解析。
        /// </summary>
        protected static string[] analyzeModeParseOrder;
        /// <summary>
        /// Analyze mode consts.
        /// </summary>
        protected static Dictionary<string, string[]> analyzeModeConsts;
        /// <summary>
        /// Emergency state consts.
        /// </summary>
        private static Dictionary<string, List<string>> emergencyState2ProtocolMap;
        /// <summary>
        /// Project types map.
        /// </summary>
        protected static Dictionary<ItemType, string> projectTypeConsts;
        /// <summary>
        /// Para version consts.
        /// </summary>
        protected static Dictionary<ParaVersion, string> ParaVersionConsts;
        /// <summary>
        /// Chromatograph peak type consts.
        /// </summary>
        protected static Dictionary<ChromatoPeakType, ChromatoGraphPeakType> PeakTypeMap;
        /// <summary>
        /// Save common attribute name.
        /// </summary>
        protected static string[] commonAttributes;
        /// <summary>
        /// Param flag attributes.
        /// </summary>
        protected static Dictionary<string, ProtocolParamFlagAttribute> paramFlagAttributes;
        /// <summary>
        /// Alert attributes.
        /// </summary>
        protected static Dictionary<string, ProtocolAbnormalAlertAttribute> alertAttributes; 
        /// <summary>
        /// Crp count channel types
        /// </summary>
        protected static List<CountChannelType> crpCountChannelTypes;
        /// <summary>
        /// Saa count channel types
        /// </summary>
        protected static List<CountChannelType> saaCountChannelTypes;
        /// <summary>
        /// Count channel type to protocol string map.
        /// </summary>
        protected static Dictionary<CountChannelType, string> countChannelStrMap; 
        #endregion

        #region Protected members

        /// <summary>
        /// Encode/Decode.
        /// </summary>
        protected LisEncodeSystem encodeSys;

        /// <summary>
        /// Histogram graph.
        /// </summary>
        protected CommunicationGraphData histGraph;

        /// <summary>
        /// Scatter graph.
        /// </summary>
        protected CommunicationGraphData scatterGraph;

        /// <summary>
        /// Chromatograph graph.
        /// </summary>
        protected CommunicationGraphData chromaGraph;

        /// <summary>
        /// Logger.
        /// </summary>
        private ILisLogger logger;

        #endregion
    }
}
