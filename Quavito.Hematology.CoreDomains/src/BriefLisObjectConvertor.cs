/*
 * Declares, as part of the partial BriefLisObjectConvertor, the key texts of a hematology result
 * message protocol. Most members are string keys tagged with a BriefField attribute, which gives
 * the key's group (basic info, parameter, parameter flags, alert or chromatogram) and the protocol
 * version that brought it in. Parameter and flag keys name a result parameter through ParamName,
 * alert keys name an AbnormalAlert, and chromatogram peak keys add a ProtocolChromaPeak attribute
 * naming the peak and which of its three values they hold. Static maps turn QC types, QC material
 * levels, high/low alarm levels and parameter flags into protocol text or single characters.
 * fieldAttributes is filled by Quavito.Hematology.Utility.ReflectionHelper.ReadStaticAttributes
 * over this type when the class is first initialised, while the other lookup maps declared after
 * it start empty here. Segment type names, graph subtypes and the separator characters for
 * segments, JSON objects and strings close the declaration.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Newtonsoft.Json;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>   Brief lis object convertor. </summary>
    ///
    /// <seealso cref="T:Quavito.Hematology.CoreDomains.LisObjectConvertorBase"/>

    public partial class BriefLisObjectConvertor : LisObjectConvertorBase
    {
        #region Fields

        //basic
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldType = "Type"; // Data type¡­included<Sample Result Info> <Report parameters> <Histogram> <Scatergram>

        /// <summary>
        /// The string value of each constant, not the constant name, is the field's key text. The
        /// BriefField attribute places the field in a group and names the protocol version that
        /// introduced it. ProtocolVersions is an array, but every field here lists exactly one
        /// version. A field added in a later protocol revision carries that revision's name, e.g.
        /// SAACountChannel carries LabXpertBriefV5.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldSampleID = "SampleID";

        /// <summary> CBC* CBC+DIFF* CBC+WNB* CBC-RET CBC-NRBC* CBC-LY-BF* CBC-MO-BF* CBC-NE-BF* CBC-TC-BF*</summary> 
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldTestItemType = "TestItemType";

        /// <summary>
        /// Every BasicInfo key from Type through CountChannel is tagged LabXpertBriefV1;
        /// SAACountChannel is the first key in this group with a later tag.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAckCode = "AckCode";

        /// <summary>
        /// AnalyzeMode is its own key, separate from the SamplingMode and BloodMode keys declared
        /// under the CBC+DIFF marker further down.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAnalyzeMode = "AnalyzeMode";

        /// <summary>
        /// LisSerialNumber is private and tagged V1, while LisTestID further down is protected and
        /// tagged V2; they are two distinct keys.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldLisSerialNumber = "LisSerialNumber";

        /// <summary>
        /// SpecimenType is a separate key from TestItemType above, whose summary lists the test
        /// item codes.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldSpecimenType = "SpecimenType";

        /// <summary>
        /// SamplingTime, SubmittingTime, AnalyzeTime, AuditTime and ValidDate are separate keys;
        /// only some of them carry a date-time note.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldSamplingTime = "SamplingTime";

        /// <summary>
        /// SubmittingTime and Submitter below share the Submit stem but are two keys, each matched
        /// by its full text.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldSubmittingTime = "SubmittingTime"; // date time

        /// <summary>
        /// Submitter, Tester and Auditer are three distinct keys ending in -er; each is matched
        /// only by its exact text.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldSubmitter = "Submitter";

        /// <summary>
        /// BasicInfo attributes carry only a group and ProtocolVersions, with no ParamName or
        /// Alert, so Diagnosis is linked to nothing beyond its own text.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldDiagnosis = "Diagnosis";

        /// <summary>
        /// ReferenceGroup is a BasicInfo key separate from PatientType and Department below.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldReferenceGroup = "ReferenceGroup";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldRemark = "Remark";

        /// <summary>
        /// The key ends in upper-case ID, as SampleID and LisTestID do; the text must be written
        /// with that case.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldMedicalRecordID = "MedicalRecordID";

        /// <summary>
        /// PatientName and PatientLastName are separate keys; neither text is a prefix of the
        /// other.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldPatientName = "PatientName";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldPatientLastName = "PatientLastName";

        /// <summary>
        /// The key text is "Birth", not the constant name. BedNumber and Charge below likewise
        /// differ from FieldBedNo and FieldChargeType.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldBirthday = "Birth";

        /// <summary>
        /// "Age" is a prefix of "AgeUnit" below, so any matching of these keys has to compare whole
        /// texts, not prefixes.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAge = "Age";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAgeUnit = "AgeUnit";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldGender = "Gender";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldPatientType = "PatientType";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldDepartment = "Department";

        /// <summary>
        /// Look this field up through FieldBedNo or the text "BedNumber"; a key built from the
        /// constant name would not match.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldBedNo = "BedNumber";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldPatientArea = "PatientArea";

        /// <summary>
        /// Look this field up through FieldChargeType or the text "Charge"; "ChargeType" is not a
        /// key in this class.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldChargeType = "Charge";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldSuggestRecheck = "SuggestRecheck";

        /// <summary>
        /// AnalyzeTime and AnalyzeMode share the Analyze prefix but are two keys.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAnalyzeTime = "AnalyzeTime"; // date time

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldInstrumentName = "InstrumentName";

        /// <summary>
        /// "CountChannel" is the ending of "SAACountChannel" below, so the two keys can only be
        /// told apart by comparing whole texts.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldCountChannel = "CountChannel";

        /// <summary>
        /// Tagged LabXpertBriefV5 like the SAA parameters, while CountChannel above is V1.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV5" })]
        private const string FieldSaaCountChannel = "SAACountChannel";

        /// <summary>
        /// RackNo and TubeNo keep the short No ending in their key texts, unlike BedNumber above.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldRackNo = "RackNo";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldTubeNo = "TubeNo";

        /// <summary>
        /// The key keeps its Is prefix, so a lookup by "Validated" would not find it.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldIsValidated = "IsValidated";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldTester = "Tester";

        /// <summary>
        /// The key text is spelled "Auditer", while AuditTime below uses "Audit"; both must be
        /// written exactly as shown.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAuditer = "Auditer";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAuditTime = "AuditTime";

        /// <summary>
        /// AutoAuditResult and AutoAuditMessages below share the AutoAudit prefix but are separate
        /// keys.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAutoAuditResult = "AutoAuditResult";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAutoAuditMessages = "AutoAuditMessages";

        /// <summary>
        /// AlertValues is a BasicInfo key; its attribute carries no AbnormalAlert, so it is not one
        /// of the Alert-group fields further down.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertValues = "AlertValues";

        /// <summary>
        /// The subtype texts named in the trailing note match the HistSubType and ScatterSubType
        /// constants declared at the end of this class.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldSubType = "SubType"; // ¡°WBC¡±¡¢¡°RBC¡±¡¢¡°PLT¡± | ¡°DIFF¡±¡¢¡°BASO¡±¡¢¡°RET¡±¡¢¡°RET-EXT¡±¡¢¡°PLT-O¡±¡¢¡°NRBC¡±

        /// <summary>
        /// This constant has no Field prefix, but the BriefField attribute still makes it a
        /// protocol field, introduced in LabXpertBriefV4. The same holds for GraphNo below.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV4" })]
        private const string CellCategoryType = "CellCategoryType"; // WBC/RBC/PLT

        /// <summary>
        /// GraphNo and CellCategoryType are the only V4 keys in the basic group before
        /// SpecialistMessages and Priority.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV4" })]
        private const string GraphNo = "GraphNo"; // graph no

        /// <summary>
        /// "Data" is matched as the exact four-letter key; the chromatogram key "BmpData", which
        /// ends in the same letters, is a different field.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldData = "Data"; // hex string coded png image data; null if AckCode not 0

        //basic¡ªsegment of QC
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldQCType = "QCType"; // Standard/Sample/Xb/Range

        /// <summary>
        /// FileNo, LotNo, Level and ValidDate sit under the QC marker; LisTestID, declared among
        /// them, is the one tagged V2.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldFileNo = "FileNo"; // Could be null

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldLotNo = "LotNo"; // could be null

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldLevel = "Level"; // could be null

        /// <summary>
        /// Protected rather than private, so derived convertors can use this key. Introduced in
        /// LabXpertBriefV2.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV2" })]
        protected const string FieldLisTestID = "LisTestID";

        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldValidDate = "ValidDate"; // datetime, could be null

        //basic¡ªsegment of CBC+DIFF
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldSamplingMode = "SamplingMode"; // Modes¡ªAuto/Manual

        /// <summary>
        /// BloodMode and SamplingMode above are the two keys under the CBC+DIFF marker, and both
        /// are V1.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldBloodMode = "BloodMode"; // blood/prediluted blood

        //basic¡ªsegment of CBC+DIFF¡ªsegment of Comments on the message
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV4" })]
        private const string FieldSpecialistMessages = "SpecialistMessages";

        /// <summary>
        /// Introduced in LabXpertBriefV4 together with SpecialistMessages.
        /// </summary>
        [BriefField(BriefFieldGroup.BasicInfo, ProtocolVersions = new string[] { "LabXpertBriefV4" })]
        private const string FieldPriority = "Priority";

        //parameter
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Wbc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterWbc = "WBC";

        /// <summary>
        /// ParamName links a key text to a result parameter. "Bas#" is BasCount and "Bas%" is
        /// BasPercent, so in the key '#' marks a count and '%' a percentage. Key texts may hold
        /// '#', '%', '/', '-' and parentheses, which ParamName values leave out.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "BasCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterBasCount = "Bas#";

        /// <summary>
        /// Pairs with the count key "Bas#" just above; the flag key "Bas%_Flags" carries the same
        /// ParamName BasPercent.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "BasPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterBasPercent = "Bas%";

        /// <summary>
        /// "Neu#" is separate from "Neu-BF#", whose ParamName is NeuCountbf.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuCount = "Neu#";

        /// <summary>
        /// "Neu%" is distinct from "Neu-BF%" (NeuPerbf) and from the NeuSN and NeuBN keys "Seg%"
        /// and "Band%".
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuPercent = "Neu%";

        /// <summary>
        /// "Eos#" and "Eos-BF#" are separate keys with ParamNames EosCount and EosbfCount.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "EosCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterEosCount = "Eos#";

        /// <summary>
        /// The flag key "Eos%_Flags" carries the same ParamName EosPercent.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "EosPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterEosPercent = "Eos%";

        /// <summary>
        /// "Lym#" differs from "LY-BF#", whose ParamName is LybfCount, in both spelling and case.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "LymCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterLymCount = "Lym#";

        /// <summary>
        /// "Lym" also starts keys such as "Lym-X" and "Lym-blast%", so lookups must use the whole
        /// text.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "LymPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterLymPercent = "Lym%";

        /// <summary>
        /// "Mon#" and "MO-BF#" (MobfCount) are separate keys with different spelling and case.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "MonCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMonCount = "Mon#";

        /// <summary>
        /// "Mon%" is distinct from "Mon-Aly%", "Mon-blast%" and "Pro-Mon%", which each have their
        /// own ParamName.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "MonPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMonPercent = "Mon%";

        /// <summary>
        /// Declared before "RET#", reversing the count-then-percent order used for Bas, Neu, Eos,
        /// Lym and Mon; the key texts are the same either way.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "RetPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterRetPercent = "RET%";

        /// <summary>
        /// "RET#" pairs with "RET#_Flags" under ParamName RetCount; "RET" alone is the
        /// ScatterSubTypeRet text, not this key.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "RetCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterRetCount = "RET#";

        /// <summary>
        /// IRF, LFR, MFR and HFR are four consecutive three-letter keys whose ParamNames are the
        /// same letters in mixed case.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Irf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterIrf = "IRF";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Lfr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterLfr = "LFR";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Mfr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMfr = "MFR";

        /// <summary>
        /// HFR and HFC# are different keys; HFR's ParamName is Hfr while HFC# uses HfcCount.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Hfr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHfr = "HFR";

        /// <summary>
        /// "RBC" is also the text of HistSubTypeRbc at the end of the class, so the text alone does
        /// not say whether it is this key or a histogram subtype.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Rbc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterRbc = "RBC";

        /// <summary>
        /// HGB also appears inside the alert keys "HGB Analysis Abn." and "Turbidity/HGB
        /// Interference?", which are separate fields.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Hgb", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHgb = "HGB";

        /// <summary>
        /// MCV is distinct from SMCV and LMCV further down, which end in the same letters.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Mcv", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMcv = "MCV";

        /// <summary>
        /// "MCH" is a prefix of "MCHC" and "MCHr", so key matching must compare whole texts.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Mch", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMch = "MCH";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Mchc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMchc = "MCHC";

        /// <summary>
        /// The key keeps the hyphen of "RDW-CV", while ParamName RdwCV drops it and keeps the
        /// upper-case CV.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "RdwCV", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterRdwCV = "RDW-CV";

        /// <summary>
        /// RDW-SD and PDW-SD both end in -SD; their ParamNames are RdwSD and PdwSD.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "RdwSD", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterRdwSD = "RDW-SD";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Hct", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHct = "HCT";

        /// <summary>
        /// "NRBC" without '#' is the text of ScatterSubTypeNrbc, not this key.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "NrbcCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNrbcCount = "NRBC#";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "NrbcPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNrbcPercent = "NRBC%";

        /// <summary>
        /// "PLT" is also the text of HistSubTypePlt; PLT-I and PLT-O are separate parameter keys.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Plt", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPlt = "PLT";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Mpv", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMpv = "MPV";

        /// <summary>
        /// PDW and PDW-SD are separate parameters; in the flag list, TNC-B_Flags sits between
        /// PDW_Flags and PCT_Flags.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Pdw", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPdw = "PDW";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Pct", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPct = "PCT";

        /// <summary>
        /// ParamName Plcr drops the hyphen of "P-LCR"; "P-LCC" below follows the same rule.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Plcr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPlcr = "P-LCR";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Plcc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPlcc = "P-LCC";

        /// <summary>
        /// "PLT-I" maps to ParamName PltI, keeping the suffix letter upper-case.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "PltI", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPltI = "PLT-I";

        /// <summary>
        /// One of several WBC-suffix keys (WBC-D, WBC-B, WBC-R, WBC-N, WBC-O, WBC-BF), each with
        /// its own ParamName and flag key.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "WbcD", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterWbcD = "WBC-D";

        /// <summary>
        /// "IMG#" and "IME#" further down differ by one letter and are separate parameters.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "ImgCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterImgCount = "IMG#"; // Immature granulocytes¡¯ count for 5diff

        [BriefField(BriefFieldGroup.Parameter, ParamName = "ImgPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterImgPercent = "IMG%"; // Immature granulocytes¡¯ rate for 5diff

        /// <summary>
        /// "HFC#" has ParamName HfcCount, while "HF-BF#" uses HfbfCount; the hyphen is what
        /// separates the two texts.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "HfcCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHfcCount = "HFC#"; // High Fluorescence Cell count

        [BriefField(BriefFieldGroup.Parameter, ParamName = "HfcPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHfcPercent = "HFC%"; // High Fluorescence Cell rate

        /// <summary>
        /// WBC-B is tagged V1, unlike TNC-B further down, which is V2.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "WbcB", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterWbcB = "WBC-B";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "WbcR", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterWbcR = "WBC-R"; // WBCbaso + WBCdistributed + platelet

        /// <summary>
        /// RBC-O, PLT-O and WBC-O are the -O keys; the PLT-O text is also ScatterSubTypePlto.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "RbcO", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterRbcO = "RBC-O";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "PltO", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPltO = "PLT-O";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "WbcN", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterWbcN = "WBC-N"; // Leukocyte count by Flow Cytometry of reporting in DIFF Mode( Excluding NRBC)

        /// <summary>
        /// Declared after WBC-N rather than next to PDW; its flag key follows the same placement.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "PdwSD", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPdwSD = "PDW-SD";

        /// <summary>
        /// The first V2 parameter key; TNC-D and TNC-N further down stay V1, and its flag key
        /// TNC-B_Flags is V2 as well.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "TncB", ProtocolVersions = new string[] { "LabXpertBriefV2" })]
        private const string FieldParameterTncB = "TNC-B";

        /// <summary>   inr# count. </summary>

        [BriefField(BriefFieldGroup.Parameter, ParamName = "InRCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterInRCount = "InR#"; // immature erythrocyte fraction count

        /// <summary>   percent of inrpermilli. </summary>

        [BriefField(BriefFieldGroup.Parameter, ParamName = "InRPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterInRPercent = "InRPerMilli"; // immature erythrocyte fraction percent per cent

        /// <summary>
        /// WBC-BF and RBC-BF are the plain -BF keys; RBC-BF(R) is a third, separate key.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "WbcBf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterWbcBf = "WBC-BF";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "RbcBf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterRbcBf = "RBC-BF";

        /// <summary>
        /// "MN#" and "PMN#" differ only by the leading P, as do "MN%" and "PMN%"; exact matching
        /// keeps them apart.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "MnCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMnCount = "MN#";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "PmnCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPmnCount = "PMN#";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "MnPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMnPercent = "MN%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "PmnPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPmnPercent = "PMN%";

        /// <summary>
        /// The key "TC-BF#" does not contain TNC, though ParamName TncbfCount does; there is a
        /// count key but no "TC-BF%" key.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "TncbfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterTncbfCount = "TC-BF#";

        /// <summary>
        /// "Eos-BF#" keeps the mixed-case Eos, while "LY-BF#" and "MO-BF#" are upper-case.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "EosbfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterEosbfCount = "Eos-BF#";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "EosbfPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterEosbfPercent = "Eos-BF%";

        /// <summary>
        /// "HF-BF#" and "HF-BF%" pair with ParamNames HfbfCount and HfbfPercent.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "HfbfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHfbfCount = "HF-BF#";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "HfbfPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHfbfPercent = "HF-BF%";

        /// <summary>
        /// The key keeps the parentheses of "RBC-BF(R)", while ParamName is plain RbcbfR.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "RbcbfR", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterRbcbfR = "RBC-BF(R)";

        /// <summary>
        /// IPF, IPF# and H-IPF are three distinct keys with ParamNames Ipf, IpfCount and H_Ipf.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Ipf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterIpf = "IPF";

        /// <summary>
        /// The key is "Micro#" while ParamName is MicCount; "Macro#" and MacCount shorten the same
        /// way.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "MicCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMicCount = "Micro#";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "MicPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMicPercent = "Micro%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "MacCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMacCount = "Macro#";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "MacPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMacPercent = "Macro%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Mrv", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMrv = "MRV";

        /// <summary>
        /// ParamName NeuCountbf puts bf after Count, unlike EosbfCount and HfbfCount, which put it
        /// before; copy the text exactly.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuCountbf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuCountbf = "Neu-BF#";

        /// <summary>
        /// ParamName NeuPerbf uses Per, not Percent, unlike the other percentage parameters.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuPerbf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuPerbf = "Neu-BF%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Rhe", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterRhe = "RHE";

        /// <summary>
        /// The key "Seg%" shares no text with ParamName NeuSN; only the attribute links them.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuSN", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuSN = "Seg%";

        /// <summary>
        /// "Band%" maps to NeuBN; the alert "Band neutrophils suspected" is a separate Alert-group
        /// field.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuBN", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuBN = "Band%";

        /// <summary>
        /// "ALY%" is upper-case, while the four keys below that share it spell it "Aly".
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "ALym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterALym = "ALY%";

        /// <summary>
        /// "Pla-Aly%" has ParamName PlaALym and is a different parameter from "Plsm-cell%", whose
        /// ParamName is Pla.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "PlaALym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPlaALym = "Pla-Aly%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "MonALym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMonALym = "Mon-Aly%";

        /// <summary>
        /// The key prefix Imm- maps to ParamName InfALym, so the ParamName cannot be derived from
        /// the key.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "InfALym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterInfALym = "Imm-Aly%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "OtherALym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterOtherALym = "Other-Aly%";

        /// <summary>
        /// "Meta%" and "Myelo%" below are short key forms of ParamNames NeuMetGran and NeuMyeGran.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuMetGran", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuMetGran = "Meta%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuMyeGran", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuMyeGran = "Myelo%";

        /// <summary>
        /// "Pro-Mye%" maps to ProGran, while "Pro-Lym%" and "Pro-Mon%" below map to ProLym and
        /// ProMon.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "ProGran", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterProGran = "Pro-Mye%";

        /// <summary>
        /// "Imm-Eos%" and "Imm-Bas%" take ParamNames EosProGran and BasProGran.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "EosProGran", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterEosProGran = "Imm-Eos%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "BasProGran", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterBasProGran = "Imm-Bas%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "ProLym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterProLym = "Pro-Lym%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "ProMon", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterProMon = "Pro-Mon%";

        /// <summary>
        /// "Blast%" has the plural ParamName Blasts and is separate from the alert key "Blasts?".
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Blasts", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterBlasts = "Blast%";

        /// <summary>
        /// "Mye-Blast%" uses a capital B, while "Mon-blast%" and "Lym-blast%" below use a
        /// lower-case b; each must be written as shown.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "BlaNeu", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterBlaNeu = "Mye-Blast%"; // Myeloblast Percent

        [BriefField(BriefFieldGroup.Parameter, ParamName = "BlaMon", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterBlaMon = "Mon-blast%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "BlaLym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterBlaLym = "Lym-blast%";

        /// <summary>
        /// The key "IMG/Blast%" contains a slash, while its ParamName is BlaImm.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "BlaImm", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterBlaImm = "IMG/Blast%";

        /// <summary>
        /// The key is "Plsm-cell%"; its ParamName Pla is also the stem of PlaALym above.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Pla", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPla = "Plsm-cell%";

        /// <summary>
        /// "FR-CRP" takes ParamName Crp, while the plain key "CRP" below takes ConCrp; the
        /// ParamNames do not follow the key texts.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Crp", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterCrp = "FR-CRP"; // Fast-reaction CRP

        /// <summary>
        /// The key starts with a lower-case hs, and ParamName HSCrp upper-cases it.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "HSCrp", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHSCrp = "hs-CRP";

        /// <summary>
        /// "CRP" is also the ending of "FR-CRP" and "hs-CRP" and part of "SAA/CRP", so only
        /// whole-text comparison separates these keys.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "ConCrp", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterConCrp = "CRP"; // Ordinary CRP

        /// <summary>
        /// Unlike the other CRP keys, this key text is identical to its ParamName. Introduced in
        /// LabXpertBriefV2.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "DefaultCrp", ProtocolVersions = new string[] { "LabXpertBriefV2" })]
        private const string FieldParameterDefaultCrp = "DefaultCrp";

        /// <summary>
        /// WBC-O is declared among the later V1 parameters, apart from RBC-O and PLT-O.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "WbcO", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterWbcO = "WBC-O";

        /// <summary>
        /// TNC-D and TNC-N are V1, while TNC-B is V2.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "TncD", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterTncD = "TNC-D";

        /// <summary>
        /// "IME#" and "IMG#" differ by one letter and are separate parameters.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "ImeCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterImeCount = "IME#"; // PMN No. of immature erythrocyte (count)

        [BriefField(BriefFieldGroup.Parameter, ParamName = "ImePercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterImePercent = "IME%"; // PMN No. of immature erythrocyte (percent)

        /// <summary>
        /// ParamName H_NRPercent swaps the key's hyphen for an underscore; "L-NR%" below follows
        /// the same rule.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "H_NRPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterH_NRPercent = "H-NR%"; // Highly Fluorescence Nucleated Red Blood Cell Rate

        [BriefField(BriefFieldGroup.Parameter, ParamName = "L_NRPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterL_NRPercent = "L-NR%"; // Low IFL Nucleated Red Blood Cell Rate

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Nlr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNlr = "NLR"; // Neutrophil To Lymphocyte Ratio

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Plr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterPlr = "PLR"; // Platelet to Lymphocyte Ratio

        [BriefField(BriefFieldGroup.Parameter, ParamName = "TncN", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterTncN = "TNC-N"; // Total Number of Nucleated Cells

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Rpi", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterRpi = "RPI"; // Reticulocyte Production Index

        /// <summary>
        /// "H-IPF" becomes H_Ipf, again replacing the hyphen with an underscore.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "H_Ipf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterH_Ipf = "H-IPF"; // Immature Platelet Fraction

        /// <summary>
        /// "IPF#" pairs with "IPF#_Flags"; the plain "IPF" key is a different parameter.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "IpfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterIpfCount = "IPF#";  // IMMATURE PLATELET COUNT

        /// <summary>
        /// "LY-BF#" and "LY-BF%" are upper-case, while "Eos-BF#" and "Neu-BF#" are mixed-case.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "LybfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterLybfCount = "LY-BF#";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "LybfPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterLybfPercent = "LY-BF%";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "MobfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMobfCount = "MO-BF#";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "MobfPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMobfPercent = "MO-BF%";

        /// <summary>
        /// "FRC#" and "FRC%" follow the usual count and percent pattern with ParamNames FrcCount
        /// and FrcPercent.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "FrcCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFrcCount = "FRC#";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "FrcPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFrcPercent = "FRC%";

        /// <summary>
        /// Neu-X, Neu-Y and Neu-Z are three separate parameters, one per letter; the Lym and Mon
        /// sets below follow the same pattern.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuX", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuX = "Neu-X";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuY", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuY = "Neu-Y";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "NeuZ", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterNeuZ = "Neu-Z";

        /// <summary>
        /// Lym-X, Lym-Y and Lym-Z mirror the Neu set with ParamNames LymX, LymY and LymZ.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "LymX", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterLymX = "Lym-X";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "LymY", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterLymY = "Lym-Y";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "LymZ", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterLymZ = "Lym-Z";

        /// <summary>
        /// Mon-X, Mon-Y and Mon-Z complete the nine X/Y/Z keys, each with its own flag key.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "MonX", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMonX = "Mon-X";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "MonY", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMonY = "Mon-Y";

        [BriefField(BriefFieldGroup.Parameter, ParamName = "MonZ", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMonZ = "Mon-Z";

        /// <summary>
        /// SRBC and LRBC carry the S and L prefixes that SMCV and LMCV below put on MCV.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Srbc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterSrbc = "SRBC"; // Mean Sphered Red Blood Cell Volume

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Lrbc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterLrbc = "LRBC"; // Large Red Blood Cell

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Smcv", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterSmcv = "SMCV"; // Sphered Mean Corpuscular Volume

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Lmcv", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterLmcv = "LMCV"; // Large Mean Corpuscular Volume

        /// <summary>
        /// The key "MCHr" ends in a lower-case r, and ParamName Mchr keeps only the first letter
        /// upper-case.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Mchr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMchr = "MCHr"; // Mean Corpuscular Hemoglobin Concentration

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Hdw", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHdw = "HDW"; // Erythrocyte Hemoglobin Content Distribution

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Mpc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMpc = "MPC"; // Mean Platelet Component Concentration

        [BriefField(BriefFieldGroup.Parameter, ParamName = "Mpm", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterMpm = "MPM"; // Mean Platelet Mass

        /// <summary>
        /// "HYPER%" and "HYPO%" are upper-case keys whose ParamNames end in Percent.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "HyperPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHyperPercent = "HYPER%"; // Hyperchromic Ery. Rate

        [BriefField(BriefFieldGroup.Parameter, ParamName = "HypoPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterHypoPercent = "HYPO%"; // Hypochromic Ery. Rate

        /// <summary>
        /// The HbA1c, HbF, HbA1 and eAG parameters and their flags are all tagged LabXpertBriefV3.
        /// ParamName "Hba1cNgsp" differs in case from the constant name FieldParameterHbA1cNgsp;
        /// the attribute text, not the constant name, names the parameter.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Hba1cNgsp", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterHbA1cNgsp = "HbA1c_NGSP";

        /// <summary>
        /// ParamName Hba1cMonos ends in a lower-case s, while the key "HbA1c_MonoS" ends in an
        /// upper-case S.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Hba1cMonos", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterHbA1cMonoS = "HbA1c_MonoS";

        /// <summary>
        /// The HbA1c keys keep their underscore, as in "HbA1c_IFCC", while ParamName Hba1cIfcc
        /// drops it.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Hba1cIfcc", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterHbA1cIfcc = "HbA1c_IFCC";

        /// <summary>
        /// "HbF" keeps mixed case and has ParamName Hbf; the F chromatogram peak fields are
        /// separate Chromato-group keys.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Hbf", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterHbf = "HbF";

        /// <summary>
        /// ParamName "Hba1" and key text "HbA1" have no trailing c, which sets them apart from the
        /// three HbA1c fields above.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Hba1", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterHba = "HbA1";

        /// <summary>
        /// The key "eAG" starts with a lower-case e, and ParamName Eag capitalises it.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Eag", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterEag = "eAG";

        /// <summary>
        /// Introduced in LabXpertBriefV4, the same version as its flag field Custom_Flags.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "Custom", ProtocolVersions = new string[] { "LabXpertBriefV4" })]
        private const string FieldParameterCustom = "Custom";

        /// <summary>
        /// SAA is tagged V5, the same as SAACountChannel and the "SAA analysis error" alert.
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "SAA", ProtocolVersions = new string[] { "LabXpertBriefV5" })]
        private const string FieldParameterSAA = "SAA";

        /// <summary>
        /// ParamName SAACRP drops the slash that the key text "SAA/CRP" keeps. Its flag key is
        /// "SAA/CRP_Flags".
        /// </summary>
        [BriefField(BriefFieldGroup.Parameter, ParamName = "SAACRP", ProtocolVersions = new string[] { "LabXpertBriefV5" })]
        private const string FieldParameterSAACRP = "SAA/CRP";


        //parameter flags
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Wbc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsWbc = "WBC_Flags";

        /// <summary>
        /// Each flag field repeats the ParamName of its value field. Its key text is the value key
        /// with "_Flags" appended, e.g. "Bas#" and "Bas#_Flags". Every pair here carries the same
        /// protocol version on both fields, as TNC-B, DefaultCrp, the HbA1c group, Custom and SAA
        /// show.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "BasCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsBasCount = "Bas#_Flags";

        /// <summary>
        /// Pairs with the "Bas%" value key; both carry ParamName BasPercent and V1.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "BasPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsBasPercent = "Bas%_Flags";

        /// <summary>
        /// The -BF variant has its own flag key, "Neu-BF#_Flags", with ParamName NeuCountbf.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuCount = "Neu#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuPercent = "Neu%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "EosCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsEosCount = "Eos#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "EosPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsEosPercent = "Eos%_Flags";

        /// <summary>
        /// "Lym#_Flags" and "LY-BF#_Flags" are different flag keys despite the shared stem.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "LymCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsLymCount = "Lym#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "LymPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsLymPercent = "Lym%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MonCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMonCount = "Mon#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MonPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMonPercent = "Mon%_Flags";

        /// <summary>
        /// Declared before "RET#_Flags", in the same order as the value fields.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "RetPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsRetPercent = "RET%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "RetCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsRetCount = "RET#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Irf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsIrf = "IRF_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Lfr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsLfr = "LFR_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Mfr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMfr = "MFR_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Hfr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHfr = "HFR_Flags";

        /// <summary>
        /// RBC-O_Flags, RBC-BF_Flags and RBC-BF(R)_Flags are separate keys, so this one matches
        /// only the plain RBC flags.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Rbc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsRbc = "RBC_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Hgb", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHgb = "HGB_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Mcv", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMcv = "MCV_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Mch", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMch = "MCH_Flags";

        /// <summary>
        /// "MCH_Flags" and "MCHC_Flags" differ by one letter before the suffix.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Mchc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMchc = "MCHC_Flags";

        /// <summary>
        /// The suffix is appended after the hyphenated key, giving "RDW-CV_Flags".
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "RdwCV", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsRdwCV = "RDW-CV_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "RdwSD", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsRdwSD = "RDW-SD_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Hct", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHct = "HCT_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NrbcCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNrbcCount = "NRBC#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NrbcPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNrbcPercent = "NRBC%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Plt", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPlt = "PLT_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Mpv", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMpv = "MPV_Flags";

        /// <summary>
        /// Followed by TNC-B_Flags rather than PDW-SD_Flags, which appears after WBC-N_Flags.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Pdw", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPdw = "PDW_Flags";

        /// <summary>
        /// Tagged LabXpertBriefV2 like its value field TNC-B, while the flag fields around it are
        /// V1.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "TncB", ProtocolVersions = new string[] { "LabXpertBriefV2" })]
        private const string FieldParameterFlagsTncB = "TNC-B_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Pct", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPct = "PCT_Flags";

        /// <summary>
        /// "P-LCR_Flags" and "P-LCC_Flags" differ only in their last letter before the suffix.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Plcr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPlcr = "P-LCR_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Plcc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPlcc = "P-LCC_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "PltI", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPltI = "PLT-I_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "WbcD", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsWbcD = "WBC-D_Flags";

        /// <summary>
        /// "IMG#_Flags" and "IME#_Flags" differ by one letter.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "ImgCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsImgCount = "IMG#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "ImgPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsImgPercent = "IMG%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "HfcCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHfcCount = "HFC#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "HfcPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHfcPercent = "HFC%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "WbcB", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsWbcB = "WBC-B_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "WbcR", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsWbcR = "WBC-R_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "RbcO", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsRbcO = "RBC-O_Flags";

        /// <summary>
        /// The flag key extends the PLT-O text, which is also the ScatterSubTypePlto text.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "PltO", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPltO = "PLT-O_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "WbcN", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsWbcN = "WBC-N_Flags"; // Leukocyte count by Flow Cytometry of reporting in DIFF Mode( Excluding NRBC)

        /// <summary>
        /// Declared after WBC-N_Flags, apart from PDW_Flags, in the same position its value field
        /// holds.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "PdwSD", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPdwSD = "PDW-SD_Flags";

        /// <summary>   Inr# count flags. </summary>

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "InRCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsInRCount = "InR#_Flags";

        /// <summary>
        /// The flag key is built from the value key, not from ParamName: ParamName InRPercent gives
        /// "InRPerMilli_Flags", not "InRPercent_Flags".
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "InRPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsInRPercent = "InRPerMilli_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "WbcBf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsWbcBf = "WBC-BF_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "RbcBf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsRbcBf = "RBC-BF_Flags";

        /// <summary>
        /// "MN#_Flags" and "PMN#_Flags" differ only by the leading P.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MnCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMnCount = "MN#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "PmnCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPmnCount = "PMN#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MnPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMnPercent = "MN%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "PmnPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPmnPercent = "PMN%_Flags";

        /// <summary>
        /// Only a count flag exists for TC-BF, matching the single "TC-BF#" value key.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "TncbfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsTncbfCount = "TC-BF#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "EosbfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsEosbfCount = "Eos-BF#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "EosbfPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsEosbfPercent = "Eos-BF%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "HfbfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHfbfCount = "HF-BF#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "HfbfPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHfbfPercent = "HF-BF%_Flags";

        /// <summary>
        /// The parentheses stay inside the key, before the _Flags suffix.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "RbcbfR", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsRbcbfR = "RBC-BF(R)_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Ipf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsIpf = "IPF_Flags";

        /// <summary>
        /// Built on the key text "Micro#", not on ParamName MicCount.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MicCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMicCount = "Micro#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MicPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMicPercent = "Micro%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MacCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMacCount = "Macro#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MacPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMacPercent = "Macro%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Mrv", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMrv = "MRV_Flags";

        /// <summary>
        /// Carries ParamName NeuCountbf, with the same bf placement as its value field.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuCountbf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuCountbf = "Neu-BF#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuPerbf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuPerbf = "Neu-BF%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Rhe", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsRhe = "RHE_Flags";

        /// <summary>
        /// ParamName NeuSN is the only link between this key and the "Seg%" value.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuSN", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuSN = "Seg%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuBN", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuBN = "Band%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "ALym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsALym = "ALY%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "PlaALym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPlaALym = "Pla-Aly%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MonALym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMonALym = "Mon-Aly%_Flags";

        /// <summary>
        /// Carries ParamName InfALym like its value key "Imm-Aly%".
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "InfALym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsInfALym = "Imm-Aly%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "OtherALym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsOtherALym = "Other-Aly%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuMetGran", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuMetGran = "Meta%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuMyeGran", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuMyeGran = "Myelo%_Flags";

        /// <summary>
        /// Flag key for ParamName ProGran, built on the "Pro-Mye%" text.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "ProGran", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsProGran = "Pro-Mye%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "EosProGran", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsEosProGran = "Imm-Eos%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "BasProGran", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsBasProGran = "Imm-Bas%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "ProLym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsProLym = "Pro-Lym%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "ProMon", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsProMon = "Pro-Mon%_Flags";

        /// <summary>
        /// Flag for "Blast%", unrelated to the alert key "Blasts?".
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Blasts", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsBlasts = "Blast%_Flags";

        /// <summary>
        /// Keeps the capital B of "Mye-Blast%"; the Mon-blast and Lym-blast flag keys keep a
        /// lower-case b.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "BlaNeu", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsBlaNeu = "Mye-Blast%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "BlaMon", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsBlaMon = "Mon-blast%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "BlaLym", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsBlaLym = "Lym-blast%_Flags";

        /// <summary>
        /// The slash of "IMG/Blast%" stays in the flag key.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "BlaImm", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsBlaImm = "IMG/Blast%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Pla", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPla = "Plsm-cell%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Crp", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsCrp = "FR-CRP_Flags"; // Fast-reaction CRP

        /// <summary>
        /// Keeps the lower-case hs prefix of its value key.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "HSCrp", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHSCrp = "hs-CRP_Flags";

        /// <summary>
        /// "CRP_Flags" carries ParamName ConCrp, the same as the plain "CRP" key, not Crp.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "ConCrp", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsConCrp = "CRP_Flags"; // Ordinary CRP

        /// <summary>
        /// The only CRP flag tagged V2, matching its value key DefaultCrp.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "DefaultCrp", ProtocolVersions = new string[] { "LabXpertBriefV2" })]
        private const string FieldParameterFlagsDefaultCrp = "DefaultCrp_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "WbcO", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsWbcO = "WBC-O_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "TncD", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsTncD = "TNC-D_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "ImeCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsImeCount = "IME#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "ImePercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsImePercent = "IME%_Flags";

        /// <summary>
        /// The hyphen stays in the flag key even though ParamName H_NRPercent uses an underscore.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "H_NRPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsH_NRPercent = "H-NR%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "L_NRPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsL_NRPercent = "L-NR%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Nlr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNlr = "NLR_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Plr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsPlr = "PLR_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "TncN", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsTncN = "TNC-N_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Rpi", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsRpi = "RPI_Flags";

        /// <summary>
        /// Keeps the hyphen of "H-IPF", while ParamName H_Ipf uses an underscore.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "H_Ipf", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsH_Ipf = "H-IPF_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "IpfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsIpfCount = "IPF#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "LybfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsLybfCount = "LY-BF#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "LybfPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsLybfPercent = "LY-BF%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MobfCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMobfCount = "MO-BF#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MobfPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMobfPercent = "MO-BF%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "FrcCount", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsFrcCount = "FRC#_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "FrcPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsFrcPercent = "FRC%_Flags";

        /// <summary>
        /// Each of the nine X/Y/Z keys for Neu, Lym and Mon has its own flag key like this one.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuX", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuX = "Neu-X_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuY", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuY = "Neu-Y_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "NeuZ", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsNeuZ = "Neu-Z_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "LymX", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsLymX = "Lym-X_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "LymY", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsLymY = "Lym-Y_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "LymZ", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsLymZ = "Lym-Z_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MonX", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMonX = "Mon-X_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MonY", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMonY = "Mon-Y_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "MonZ", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMonZ = "Mon-Z_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Srbc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsSrbc = "SRBC_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Lrbc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsLrbc = "LRBC_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Smcv", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsSmcv = "SMCV_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Lmcv", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsLmcv = "LMCV_Flags";

        /// <summary>
        /// Keeps the lower-case r of "MCHr".
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Mchr", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMchr = "MCHr_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Hdw", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHdw = "HDW_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Mpc", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMpc = "MPC_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Mpm", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsMpm = "MPM_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "HyperPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHyperPercent = "HYPER%_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "HypoPercent", ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldParameterFlagsHypoPercent = "HYPO%_Flags";

        /// <summary>
        /// The constant names in this run use "Flag" instead of "Flags", but the key texts still
        /// end in "_Flags".
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Hba1cNgsp", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterFlagHbA1cNgsp = "HbA1c_NGSP_Flags";

        /// <summary>
        /// The key keeps an upper-case S while ParamName Hba1cMonos uses a lower-case s.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Hba1cMonos", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterFlagHbA1cMonoS = "HbA1c_MonoS_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Hba1cIfcc", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterFlagHbA1cIfcc = "HbA1c_IFCC_Flags";

        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Hbf", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterFlagHbf = "HbF_Flags";

        /// <summary>
        /// Set apart from the three HbA1c flag keys by the missing c.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Hba1", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterFlagHba = "HbA1_Flags";

        /// <summary>
        /// Keeps the lower-case e of "eAG".
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Eag", ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        private const string FieldParameterFlagEag = "eAG_Flags";

        /// <summary>
        /// Tagged V4, the same as its value key Custom.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "Custom", ProtocolVersions = new string[] { "LabXpertBriefV4" })]
        private const string FieldParameterFlagCustom = "Custom_Flags";

        /// <summary>
        /// "SAA_Flags" shares its start with "SAA/CRP_Flags" below, so the two must be matched
        /// whole.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "SAA", ProtocolVersions = new string[] { "LabXpertBriefV5" })]
        private const string FieldParameterFlagSAA = "SAA_Flags";

        /// <summary>
        /// The slash stays in the key before _Flags, while ParamName SAACRP drops it.
        /// </summary>
        [BriefField(BriefFieldGroup.ParameterFlags, ParamName = "SAACRP", ProtocolVersions = new string[] { "LabXpertBriefV5" })]
        private const string FieldParameterFlagSAACRP = "SAA/CRP_Flags";

        //alert
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.WbcScatterAbnormal, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertWbcScatterAbnormal = "WBC Scattergram Abn.";

        /// <summary>
        /// Alert fields carry an AbnormalAlert instead of a ParamName. The key is the display text
        /// exactly as written, including spaces, question marks and trailing periods, so "Left
        /// Shift?" and "Left Shift" are different keys.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.WbcfLeukocytosis, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertWbcfLeukocytosis = "Leucocytosis";

        /// <summary>
        /// The key is spelled "Leucopenia" while the enum value is WbcLeukocypenia; the key text is
        /// what has to be matched.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.WbcLeukocypenia, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertWbcLeukocypenia = "Leucopenia";

        /// <summary>
        /// Neutrophilia and Neutropenia below are separate alerts whose keys share the Neutro stem.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Neutrophilia, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertNeutrophilia = "Neutrophilia";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Neutropenia, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertNeutropenia = "Neutropenia";

        /// <summary>
        /// Lymphocytosis and Lymphopenia below pair the same way as the neutrophil alerts.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Lymphocytosis, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertLymphocytosis = "Lymphocytosis";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Lymphopenia, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertLymphopenia = "Lymphopenia";

        /// <summary>
        /// No Monocytopenia key exists here, unlike Neutropenia and Lymphopenia.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Monocytosis, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertMonocytosis = "Monocytosis";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Eosinophilia, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertEosinophilia = "Eosinophilia";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Basophilia, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertBasophilia = "Basophilia";

        /// <summary>
        /// The key ends in a question mark, as several alerts below do, and the mark is part of the
        /// text.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.LeftShift, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertLeftShift = "Left Shift?";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.ImmatureGran, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertImmatureGran = "Immature Gran?";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.AtypicalLym, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertAtypicalLym = "Atypical Lymph?";

        /// <summary>
        /// Spaces and the trailing question mark are part of the key "RBC Lyse Resistance?".
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.RbcLyseResist, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertRbcLyseResist = "RBC Lyse Resistance?";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Erythrocytosis, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertErythrocytosis = "Erythrocytosis";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Anisocytosis, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertAnisocytosis = "Anisocytosis";

        /// <summary>
        /// Macrocytosis and Microcytosis differ in one letter, so they must be matched exactly.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Macrocytosis, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertMacrocytosis = "Macrocytosis";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Microcytosis, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertMicrocytosis = "Microcytosis";

        /// <summary>
        /// The key "Dimorphic Population" differs from the enum name Dimorphologic; only the
        /// attribute links them.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Dimorphologic, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertDimorphologic = "Dimorphic Population";

        //sc
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Anemia, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertAnemia = "Anemia";

        /// <summary>
        /// Hypochromia is an alert key, separate from the "HYPO%" parameter.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Hypochromia, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHypochromia = "Hypochromia";

        /// <summary>
        /// The slash and the question mark are both part of the key text.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.HgbInterfere, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHgbInterfere = "Turbidity/HGB Interference?";

        /// <summary>
        /// Thrombocytosis keeps the long form, while FieldAlertThrombocytopenia below uses the
        /// shorter "Thrombopenia".
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Thrombocytosis, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertThrombocytosis = "Thrombocytosis";

        /// <summary>
        /// The key "Thrombopenia" does not match the constant name. The AbnormalAlert value PLT_LOW
        /// is what ties it to the alert.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Thrombocytopenia, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertThrombocytopenia = "Thrombopenia";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.PltClump, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertPltClump = "PLT Clump?";

        /// <summary>
        /// One of the "&lt;channel&gt; Analysis Abn." keys; each channel has its own enum value and
        /// its own key.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.DiffChannelError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertDiffChannelError = "DIFF Analysis Abn.";

        /// <summary>
        /// Separate from the "Blast%" parameter and from the "Abn. Lymph/blast?" alert.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Blasts, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertBlasts = "Blasts?";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.RbcAgglutination, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertRbcAgglutination = "RBC Agglutination?";

        /// <summary>
        /// The enum name IR_EXCEED and the key text share no words. Only this attribute pairs them.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.IronDeficiency, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertIronDeficiency = "Iron Deficiency?";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.PltChannelError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertPltChannelError = "PLT Analysis Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.BasoChannelError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertBasoChannelError = "BASO Analysis Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.RetChannelError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertRetChannelError = "RET Analysis Abn.";

        /// <summary>
        /// "Scattergram Abn." keys exist for WBC, RET, NRBC and PLT; the WNB key uses a different
        /// word order.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.RetScatterAbnormal, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertRetScatterAbnormal = "RET Scattergram Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Reticulocytosis, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertReticulocytosis = "Reticulocytosis";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.NrbcChannelError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertNrbcChannelError = "NRBC Analysis Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.NrbcScatterAbnormal, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertNrbcScatterAbnormal = "NRBC Scattergram Abn.";

        /// <summary>
        /// "NRBC Present" and "NRBC?" below are distinct alerts with enum values NrbcPresent and
        /// AbnNrbc.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.NrbcPresent, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertNrbcPresent = "NRBC Present";

        /// <summary>
        /// This key starts with "Abn." rather than ending with it, and contains a slash.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.LymphoBlasts, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertLymphoBlasts = "Abn. Lymph/blast?";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.AbnNrbc, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertAbnNrbc = "NRBC?";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.LipidParticles, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertLipidParticles = "Lipid Particles?";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.InfectedRbc, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertInfectedRbc = "Infected RBC?";

        /// <summary>
        /// A single-word key with no punctuation.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Clog, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertClog = "Clog";

        /// <summary>
        /// Enum RbcCHError names this alert, while the key follows the "Analysis Abn." pattern.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.RbcCHError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertRbcCHError = "RBC Analysis Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.HgbCHError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHgbCHError = "HGB Analysis Abn.";

        /// <summary>
        /// "Fragments?" is the ending of "WBC Fragments?", a separate alert, so keys must be
        /// matched whole.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Fragments, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertFragments = "Fragments?";

        /// <summary>
        /// RBC and PLT have "Histogram Abn." keys; there is none for WBC in this list.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.RbcHist, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertRbcHist = "RBC Histogram Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.PltoCHError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertPltoCHError = "PLT-O Analysis Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.PltHist, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertPltHist = "PLT Histogram Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.PltScatter, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertPltScatter = "PLT Scattergram Abn.";

        /// <summary>
        /// Enum PltMicro pairs with the key "Small Platelet"; Large and Giant follow with PltLarge
        /// and PltGiant.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.PltMicro, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertPltMicro = "Small Platelet";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.PltLarge, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertPltLarge = "Large Platelet";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.PltGiant, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertPltGiant = "Giant Platelet";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.SystError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertSystError = "System Error";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.StatusAbn, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertStatusAbn = "Status Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.Pancytopenia, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertPancytopenia = "Pancytopenia";

        /// <summary>
        /// This constant has no FieldAlert prefix, but BriefFieldGroup.Alert still makes it an
        /// alert field like the rest.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.BandNeuSuspected, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldBandNeuSuspected = "Band neutrophils suspected";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.AspirationLack, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertAspirationLack = "Insufficient aspiration";

        /// <summary>
        /// This key contains a slash. It also starts with the same words as "Insufficient
        /// aspiration" (LACK_OF_ASPIRATION), so a prefix match on the text would hit both.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.AspirationError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertAspirationError = "Insufficient aspiration/Sample abnormal";

        /// <summary>
        /// The CRP aspiration and analysis keys are lower-case after their first word, unlike most
        /// alerts.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.CrpAspirationLack, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertCrpAspirationLack = "CRP sample aspiration abnormal";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.CrpCHError, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertCrpCHError = "CRP sample analysis abnormal";

        /// <summary>
        /// As with IR_EXCEED, only this attribute pairs CRP_HCT_INPUT with the text "BCV abnormal".
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.CrpHctInput, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertCrpHctInput = "BCV abnormal";

        /// <summary>
        /// The comma and the space after it are part of the key text.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.CrpNeedCali, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertCrpNeedCali = "New latex, no calibrate";

        /// <summary>
        /// No trailing period, unlike "DIFF Analysis Abn.", and the next key puts its words in a
        /// different order ("WNB Abn Scattergram" vs "WBC Scattergram Abn."). These keys must be
        /// written exactly as they appear here.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.WnbAnalysisAbn, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertWnbAnalysisAbn = "WNB Analysis Abn";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.WnbScatterAbnormal, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertWnbScatterAbnormal = "WNB Abn Scattergram";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.WbcFragments, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertWbcFragments = "WBC Fragments?";

        /// <summary>
        /// Differs from "Insufficient aspiration/Sample abnormal" above and has its own enum value
        /// AspirationAbnormal.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.AspirationAbnormal, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertAspirationAbnormal = "Sample aspiration is abnormal";

        /// <summary>
        /// The A1c alerts from here down are tagged V1, while the HbA1c parameters are tagged V3.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cChroHighArea, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHighArea = "High Area";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cChroLowArea, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertLowArea = "Low Area";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cSa1cPeak, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertSA1cPeak = "SA1c Peak not properly separated";

        /// <summary>
        /// No attribute ties this alert to the A0 chromatogram peak fields; they are separate
        /// fields.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cHba0Peak, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHbA0Peak = "HbA0 Peak Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cPeakNum, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertPeakNum = "Peak Num Abn.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cChroAbn, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertChroAbn = "Chro. Abn.";

        /// <summary>
        /// The RTime. alerts come in Early and Late pairs for SA1c and HbA0, four keys in all, each
        /// ending in a period.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cSa1cEarly, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertSA1cEarly = "Early SA1c RTime.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cSa1cLate, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertSA1cLate = "Late SA1c RTime.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cHba0Early, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHbA0Early = "Early HbA0 RTime.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cHba0Late, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHbA0Late = "Late HbA0 RTime.";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cAnalysisAbn, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertAnalysisAbn = "Analysis not completed"; // CHRO_ABN/SIGNAL_ABN/PEAK_NUM/HBA0_PEAK¡£

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cSignalAbn, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertSignalAbn = "Signal Abn.";

        /// <summary>
        /// "Suspected" comes first in the HbE, HbD and variant keys, while the HbS and HbC keys put
        /// "detected" last.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cHbeSuspected, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHbeSuspected = "Suspected HbE";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cHbdSuspected, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHbdSuspected = "Suspected HbD";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cHbsDetected, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHbsDetected = "HbS detected";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cHbcDetected, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertHbcDetected = "HbC detected";

        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.A1cHbVarSuspected, ProtocolVersions = new string[] { "LabXpertBriefV1" })]
        private const string FieldAlertVariantSuspected = "Suspected Hb Variant";

        /// <summary>
        /// Tagged LabXpertBriefV5 like the SAA parameters, while every other alert field here is
        /// V1.
        /// </summary>
        [BriefField(BriefFieldGroup.Alert, Alert = AbnormalAlert.SaaCHError, ProtocolVersions = new string[] { "LabXpertBriefV5" })]
        private const string FieldAlertAnalysisError = "SAA analysis error";
        #endregion

        /// <summary>
        /// The protocol text of each QC type. An enum value that is not in this map has no text
        /// here.
        /// </summary>
        private static Dictionary<QCType, string> qctypeConsts = new Dictionary<QCType, string>
        {
            { QCType.LJ, "STANDARD" },
            { QCType.XMean, "PRECISION" },
            { QCType.XR, "BACKGROUND" },
            { QCType.XBatMean, "SAMPLE" },
            { QCType.XB, "XB" },
        };

        /// <summary>
        /// The texts follow no single pattern. Normal gives "LevelNormal", Low gives plain "Low" and
        /// Crl1 gives "LowControl". Read the text from this map rather than building it from the
        /// enum name.
        /// </summary>
        private static Dictionary<QCMaterialLevel, string> qcmaterialLevelConsts = new Dictionary<QCMaterialLevel, string>
        {
            { QCMaterialLevel.Normal, "LevelNormal" },
            { QCMaterialLevel.Abnormal, "LevelAbnormalL" },
            { QCMaterialLevel.Low, "Low" },
            { QCMaterialLevel.Middle, "Medium" },
            { QCMaterialLevel.High, "High" },
            { QCMaterialLevel.None, "Control" },
            { QCMaterialLevel.Crl1, "LowControl" },
            { QCMaterialLevel.Crl2, "HighControl" },
        };

        #region ChromatoGraph Parse
        /// <summary>
        /// The chromatogram fields are protected static strings, not const. Their values are read
        /// at run time instead of being copied into callers at compile time, and derived convertors
        /// can see them. BmpData has no ProtocolChromaPeak attribute, so it belongs to the graph as
        /// a whole and not to any one peak.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        protected static string FieldChromaBmpData = "BmpData";

        /// <summary>
        /// Each peak has three fields, one per ChromaPeakInfoField: RTime, Area and AreaPer, with
        /// key texts &lt;peak&gt;_RTime, &lt;peak&gt;_Area and &lt;peak&gt;_Area_PER. There are 6
        /// named peaks, P_00 to P_15, and HBD, HBS, HBC and Variant, which makes 26 peaks and 78
        /// peak fields. With BmpData and TotalArea this region holds 80 fields.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1a, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaA1a_RTime = "A1a_RTime";

        /// <summary>
        /// The Area and AreaPer keys of a peak differ only by the _PER suffix, so "A1a_Area" is a
        /// prefix of "A1a_Area_PER".
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1a, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaA1a_Area = "A1a_Area";

        /// <summary>
        /// AreaPer maps to a key ending in _Area_PER, not _AreaPer.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1a, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaA1a_Area_PER = "A1a_Area_PER";

        /// <summary>
        /// A1b follows the A1a pattern with its own ChromatoPeakType member.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1b, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaA1b_RTime = "A1b_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1b, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaA1b_Area = "A1b_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A1b, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaA1b_Area_PER = "A1b_Area_PER";

        /// <summary>
        /// F peak fields; the HbF parameter and its flag are separate Parameter-group keys.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.F, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaF_RTime = "F_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.F, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaF_Area = "F_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.F, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaF_Area_PER = "F_Area_PER";

        /// <summary>
        /// The key prefix L_A1c differs from the peak type name LabileA1c. Only the
        /// ProtocolChromaPeak attribute ties the field to that peak; the text does not.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.La1c, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaL_A1c_RTime = "L_A1c_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.La1c, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaL_A1c_Area = "L_A1c_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.La1c, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaL_A1c_Area_PER = "L_A1c_Area_PER";

        /// <summary>
        /// ChromatoPeakType.Sa1c and the key prefix S_A1c name the same peak with different
        /// spelling.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Sa1c, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaS_A1c_RTime = "S_A1c_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Sa1c, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaS_A1c_Area = "S_A1c_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Sa1c, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaS_A1c_Area_PER = "S_A1c_Area_PER";

        /// <summary>
        /// A0 is the last named peak before TotalArea and the numbered peaks.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A0, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaA0_RTime = "A0_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A0, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaA0_Area = "A0_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.A0, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaA0_Area_PER = "A0_Area_PER";

        /// <summary>
        /// Like BmpData, TotalArea has no ProtocolChromaPeak attribute, so it is one value per
        /// chromatogram rather than per peak.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        protected static string FieldChromaTotalArea = "TotalArea";

        /// <summary>
        /// The numbered peaks run from P_00 to P_15, sixteen in all. A further numbered peak needs
        /// three new fields, one per ChromaPeakInfoField, plus a matching ChromatoPeakType member
        /// for the attribute to name.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P00, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP00_RTime = "P_00_RTime";

        /// <summary>
        /// Numbered peak keys keep two digits with a leading zero, P_00 rather than P_0.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P00, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP00_Area = "P_00_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P00, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP00_Area_PER = "P_00_Area_PER";

        /// <summary>
        /// The enum member is P01 without an underscore, while the key prefix is P_01.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P01, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP01_RTime = "P_01_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P01, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP01_Area = "P_01_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P01, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP01_Area_PER = "P_01_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P02, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP02_RTime = "P_02_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P02, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP02_Area = "P_02_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P02, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP02_Area_PER = "P_02_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P03, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP03_RTime = "P_03_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P03, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP03_Area = "P_03_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P03, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP03_Area_PER = "P_03_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P04, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP04_RTime = "P_04_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P04, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP04_Area = "P_04_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P04, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP04_Area_PER = "P_04_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P05, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP05_RTime = "P_05_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P05, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP05_Area = "P_05_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P05, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP05_Area_PER = "P_05_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P06, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP06_RTime = "P_06_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P06, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP06_Area = "P_06_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P06, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP06_Area_PER = "P_06_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P07, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP07_RTime = "P_07_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P07, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP07_Area = "P_07_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P07, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP07_Area_PER = "P_07_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P08, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP08_RTime = "P_08_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P08, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP08_Area = "P_08_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P08, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP08_Area_PER = "P_08_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P09, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP09_RTime = "P_09_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P09, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP09_Area = "P_09_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P09, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP09_Area_PER = "P_09_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P10, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP10_RTime = "P_10_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P10, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP10_Area = "P_10_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P10, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP10_Area_PER = "P_10_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P11, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP11_RTime = "P_11_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P11, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP11_Area = "P_11_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P11, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP11_Area_PER = "P_11_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P12, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP12_RTime = "P_12_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P12, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP12_Area = "P_12_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P12, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP12_Area_PER = "P_12_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P13, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP13_RTime = "P_13_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P13, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP13_Area = "P_13_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P13, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP13_Area_PER = "P_13_Area_PER";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P14, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP14_RTime = "P_14_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P14, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP14_Area = "P_14_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P14, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP14_Area_PER = "P_14_Area_PER";

        /// <summary>
        /// P_15 is the last numbered peak; its three fields close the numbered run.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P15, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaP15_RTime = "P_15_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P15, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaP15_Area = "P_15_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.P15, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaP15_Area_PER = "P_15_Area_PER";

        /// <summary>
        /// HBD, HBS, HBC and Variant follow the same three-field pattern. ChromatoPeakType.S
        /// belongs to a different enum from AbnormalAlert.A1cHbsDetected, which tags the "HbS detected" alert;
        /// the two only share a name.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.D, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaHBD_RTime = "HBD_RTime";

        /// <summary>
        /// The key prefix HBD is longer than its enum member D.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.D, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaHBD_Area = "HBD_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.D, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaHBD_Area_PER = "HBD_Area_PER";

        /// <summary>
        /// Enum member S pairs with the key prefix HBS.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.S, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaHBS_RTime = "HBS_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.S, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaHBS_Area = "HBS_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.S, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaHBS_Area_PER = "HBS_Area_PER";

        /// <summary>
        /// Enum member C pairs with the key prefix HBC.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.C, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaHBC_RTime = "HBC_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.C, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaHBC_Area = "HBC_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.C, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaHBC_Area_PER = "HBC_Area_PER";

        /// <summary>
        /// Variant keeps the same name in enum member and key prefix.
        /// </summary>
        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Variant, PeakField = ChromaPeakInfoField.RTime)]
        protected static string FieldChromaVariant_RTime = "Variant_RTime";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Variant, PeakField = ChromaPeakInfoField.Area)]
        protected static string FieldChromaVariant_Area = "Variant_Area";

        [BriefField(BriefFieldGroup.Chromato, ProtocolVersions = new string[] { "LabXpertBriefV3" })]
        [ProtocolChromaPeak(PeakType = ChromatoPeakType.Variant, PeakField = ChromaPeakInfoField.AreaPer)]
        protected static string FieldChromaVariant_Area_PER = "Variant_Area_PER";

        #endregion

        /// <summary>
        /// Maps a count channel to its protocol text. A channel that is not in this map has no text
        /// here.
        /// </summary>
        private static Dictionary<CountChannelType, string> countChannelConsts = new Dictionary<CountChannelType, string>()
        {
        };

        /// <summary>
        /// Every level has its own letter, so the character alone identifies the level. A new level
        /// needs a letter that is not yet used in this map.
        /// </summary>
        private static Dictionary<HighLowAlaram, char> highlowAlarmConsts = new Dictionary<HighLowAlaram, char>()
        {
            {HighLowAlaram.None,'N' },
            {HighLowAlaram.High,'H' },
            {HighLowAlaram.Low,'L' },
        };

        /// <summary>
        /// Each ParamFlag value has its own character. OverLimit is 'E' and Modify is 'e', so these
        /// two differ only by letter case, and any match on the character has to be case-sensitive.
        /// None is the digit '0', not the letter O. A flag character can only be read together with
        /// the map it came from.
        /// </summary>
        private static Dictionary<ParamFlag, char> paramFlagConsts = new Dictionary<ParamFlag, char>()
        {
            {ParamFlag.None, '0'},
            {ParamFlag.OverLimit, 'E'},
            {ParamFlag.Dubitable, '*'},
            {ParamFlag.Corrected, 'D'},
            {ParamFlag.ReagentOverdue,'R'},
            {ParamFlag.Modify,'e'},
            {ParamFlag.TempAlarm,'F'}
        };

        /// <summary>
        /// Built from the BriefField attributes of the fields declared above it, keyed by each
        /// field's value.
        /// </summary>
        private static Dictionary<string, BriefFieldAttribute> fieldAttributes = Quavito.Hematology.Utility.ReflectionHelper.ReadStaticAttributes<string, BriefFieldAttribute>(typeof(BriefLisObjectConvertor));  // field name to attribute map

        /// <summary>
        /// Keys are lower-cased names. Two field names that differ only in letter case would land
        /// on the same key, and a Dictionary holds one value per key. Field names added to this
        /// class must therefore stay distinct when case is ignored; for example, "Mon-blast%" and a
        /// new "MON-BLAST%" would collide.
        /// </summary>
        private static Dictionary<string, string> lowerFieldMap = new Dictionary<string, string>();  // lower case field name to actual field name map

        /// <summary>
        /// Keyed by ParamName, so each ParamName can stand for only one entry here. The value field
        /// and the flag field of one parameter share a ParamName, so both cannot live in one map
        /// keyed by that name; flags have their own map below.
        /// </summary>
        private static Dictionary<string, string> parameterNameToFieldName = new Dictionary<string, string>();  // parameter name to field name map

        /// <summary>
        /// Uses the same keys as parameterNameToFieldName. For ParamName "InRPercent" the value
        /// field is "InRPerMilli" and the flag field is "InRPerMilli_Flags".
        /// </summary>
        private static Dictionary<string, string> parameterNameToFlagFieldName = new Dictionary<string, string>(); // parameter name to field flag name map

        /// <summary>
        /// Keyed by AbnormalAlert, so each alert value can name only one field. Two alert fields
        /// tagged with the same AbnormalAlert cannot both be held under that key.
        /// </summary>
        private static Dictionary<AbnormalAlert, string> alertToFieldName = new Dictionary<AbnormalAlert, string>(); // alert to field name map
        
        #region
        /// <summary>
        /// Segment type names. They are internal, so other types in this assembly can use them, and
        /// as const strings their values are copied into each caller at compile time.
        /// </summary>
        internal const string SegmentTypeQuery = "Query";
        /// <summary>
        /// Query and Response are separate segment type texts, both internal like the rest.
        /// </summary>
        internal const string SegmentTypeResponse = "Response";
        /// <summary>
        /// SampleResultInfo and QCResultInfo below both end in ResultInfo.
        /// </summary>
        internal const string SegmentTypeSampleResultInfo = "SampleResultInfo";
        /// <summary>
        /// ReportParameters, ResearchParameters, OtherParameters, CustomParameters and QCParameters
        /// all end in Parameters; comparing whole texts keeps them apart.
        /// </summary>
        internal const string SegmentTypeReportParameters = "ReportParameters";
        internal const string SegmentTypeResearchParameters = "ResearchParameters";
        internal const string SegmentTypeOtherParameters = "OtherParameters";
        internal const string SegmentTypeCustomParameters = "CustomParameters";
        /// <summary>
        /// The segment text "Alerts" differs from the BasicInfo key "AlertValues".
        /// </summary>
        internal const string SegmentTypeAlerts = "Alerts";
        /// <summary>
        /// The segment text is "Histo", not "Histogram" or "Hist".
        /// </summary>
        internal const string SegmentTypeHisto = "Histo";
        internal const string SegmentTypeScatter = "Scatter";
        /// <summary>
        /// QC results use their own pair of segments, QCResultInfo and QCParameters, in parallel
        /// with SampleResultInfo and ReportParameters for samples.
        /// </summary>
        internal const string SegmentTypeQCResultInfo = "QCResultInfo";
        internal const string SegmentTypeQCParameters = "QCParameters";
        /// <summary>
        /// ChromatoGraph has a capital G, and ChromatoPeak below is a separate segment text.
        /// </summary>
        internal const string SegmentTypeChromatoGraph = "ChromatoGraph";
        internal const string SegmentTypeChromatoPeak = "ChromatoPeak";  
        #endregion

        /// <summary>   Hema scanning wbc graph. </summary>

        internal const string HemaScanningWbcGraph = "HemaScanningWbcGraph";

        /// <summary>
        /// The segment separator is a single carriage return, not a CR LF pair. Wherever text is
        /// split on it, a value that itself contains '\r' would break its segment in two.
        /// </summary>
        private const char SegmentSeperator = '\r';
        /// <summary>
        /// The opening brace, where a JSON object begins.
        /// </summary>
        private static char[] jsonObjectStart = { '{' };
        /// <summary>
        /// The quote and the two braces, the characters that bound strings and objects inside an
        /// object.
        /// </summary>
        private static char[] jsongBoundSeperators = { '"', '{', '}' };
        /// <summary>
        /// A one-element array holding the double quote, in the char-array form that string.Split
        /// and IndexOfAny accept.
        /// </summary>
        private static char[] stringSeperator = { '"' };       

        /// <summary>
        /// One histogram subtype per cell line. "WBC" is also the key text of the WBC parameter
        /// field, so the text alone does not tell a histogram subtype from a parameter key.
        /// </summary>
        private const string HistSubTypeWbc = "WBC";
        /// <summary>
        /// The histogram subtype texts WBC, RBC and PLT are also the key texts of the WBC, RBC and
        /// PLT parameters.
        /// </summary>
        private const string HistSubTypeRbc = "RBC";
        private const string HistSubTypePlt = "PLT";

        /// <summary>
        /// "RET-EXT" is the same text that follows the slash in count channel texts such as
        /// "WBC/RET-EXT". "PLT-O" is also the key text of the PLT-O parameter.
        /// </summary>
        private const string ScatterSubTypeDiff = "DIFF";
        /// <summary>
        /// BASO also appears in the alert key "BASO Analysis Abn.".
        /// </summary>
        private const string ScatterSubTypeBaso = "BASO";
        /// <summary>
        /// "RET" is a prefix of "RET-EXT", so the two subtypes must be compared whole.
        /// </summary>
        private const string ScatterSubTypeRet = "RET";
        private const string ScatterSubTypeRetExt = "RET-EXT";
        private const string ScatterSubTypePlto = "PLT-O";
        /// <summary>
        /// NRBC is also the stem of the "NRBC#" and "NRBC%" parameter keys.
        /// </summary>
        private const string ScatterSubTypeNrbc = "NRBC";
        /// <summary>
        /// Besides the six subtypes above, WNB, RBC-VHF and RBC-SCT are also scatter subtype texts.
        /// </summary>
        private const string ScatterSubTypeWnb = "WNB";
        /// <summary>
        /// Both RBC scatter texts start with "RBC-", like the RBC-O and RBC-BF parameter keys, so
        /// matching must compare whole texts.
        /// </summary>
        private const string ScatterRbcVhf = "RBC-VHF";
        private const string ScatterRbcSct = "RBC-SCT";
    }
}
