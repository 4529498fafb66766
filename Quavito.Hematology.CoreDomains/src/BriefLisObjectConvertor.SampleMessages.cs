/*
 * Converts between lists of LIS message segments and the analyzer's domain objects. A query
 * segment becomes an AnalyzerQuery, an AnalyzerResponse is written to or read from one response
 * segment, and an AnalyzerResult is written as an ordered series of segments with sample data,
 * parameter groups, alerts, histograms, scattergrams and WBC images. Enum values travel as text
 * through the base class's lookup tables, read with TryGetKey and written with TryGetValue. Each
 * converter sets a result flag just before a successful return, and its finally block logs a
 * failure while the flag is false. Optional fields and segments are emitted only when
 * IsCurProtocolVerIncludeField finds them in the configured protocolVersion.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LisServicePlatform;
using System.Globalization;
using Quavito.Hematology.Utility;
using System.Diagnostics.CodeAnalysis;

namespace Quavito.Hematology.CoreDomains
{
    public partial class BriefLisObjectConvertor : LisObjectConvertorBase
    {
        /// <summary>
        /// Finds the first segment whose type field equals SegmentTypeQuery and builds an
        /// AnalyzerQuery from its sample ID and item type; all other segments are ignored. Returns
        /// null when no such segment exists, and because result is still false then, the finally
        /// block logs that case as a failure too.
        /// </summary>
        private object ToObjectAnalyzerQuery(List<IDictionary<string, object>> segments)
        {
            IDictionary<string, object> querySegment = null;
            string sampleID = string.Empty;
            string itemTypeText = string.Empty;

            bool result = false;
            try
            {
                // FirstOrDefault returns the first match, so if several query segments arrive only
                // the earliest one is used.
                querySegment = segments.FirstOrDefault<IDictionary<string, object>>(
                    delegate(IDictionary<string, object> s)
                    {
                        return BriefLisObjectConvertor.SegmentTypeQuery == GetStringField(s, BriefLisObjectConvertor.FieldType);
                    }
                    );
                if (querySegment == null)
                {
                    return null;
                }

                sampleID = GetStringField(querySegment, BriefLisObjectConvertor.FieldSampleID);
                itemTypeText = GetStringField(querySegment, BriefLisObjectConvertor.FieldTestItemType);
                // Item type text is mapped back to the ItemType enum through projectTypeConsts,
                // with ItemType.Blood passed as the fallback for text that is absent or not in the
                // table.
                ItemType itemType = BriefLisObjectConvertor.TryGetKey(LisObjectConvertorBase.projectTypeConsts, itemTypeText, ItemType.Blood);

                AnalyzerQuery analyzerQuery = new AnalyzerQuery(sampleID, null, itemType, string.Empty, string.Empty);
                // Set just before returning so that an exception from any step above leaves result
                // false and triggers the log in finally.
                result = true;
                return analyzerQuery;
            }
            finally
            {
                // Logs only on failure; the query segment and the two extracted strings show how
                // far parsing got, since they keep their initial null or empty values if an
                // earlier step threw.
                LisRecorder.RecordInfoIf(!result, this.Logger,
                    "BriefLibObjectConvertor.ToObjectAnalyzer:fail, query is {0}, sampleID is {1}, itemTypeText is {2}.", 
                    querySegment, sampleID, itemTypeText);
            }
        }

        /// <summary>
        /// Writes one response segment for an AnalyzerResponse into message and returns what
        /// SetSegments returns. The value is expected to be an AnalyzerResponse whose SampleInfo,
        /// ObservationInfo, PatientInfo and AnalyzeInfo are all set, because each is read without a
        /// check.
        /// </summary>
        private bool ToMessageAnalyzerResponse(object value, LisMessage message)
        {
            AnalyzerResponse response = value as AnalyzerResponse;

            bool isSetSegmentsOk = false;

            bool result = false;
            try
            {
                SampleInfo sampleInfo = response.SampleInfo;
                ReportObservationInfo reportObservationInfo = response.ObservationInfo;
                PatientInfo patientInfo = response.PatientInfo;
                AnalyseInfo analyzeInfo = response.AnalyzeInfo;

                // Chooses the ack code: IsOk with IsSkip gives AckCodeAS, IsOk alone gives
                // AckCodeAA, and a false IsOk gives AckCodeAE whatever IsSkip holds.
                // ToObjectAnalyzerResponse reads these codes back, mapping AS to HasASResponse.
                string ackCode = response.IsOk ? (response.IsSkip ? BriefLisObjectConvertor.AckCodeAS : BriefLisObjectConvertor.AckCodeAA) : BriefLisObjectConvertor.AckCodeAE;

                // Age is sent only if it has a value and its AgeType has a text unit in
                // ageUnitConsts; otherwise neither the Age nor the unit field is written, so a
                // receiver never gets a number without a unit or a unit without a number.
                bool isAgeValid =
                    patientInfo.Age.HasValue &&
                    LisObjectConvertorBase.ageUnitConsts.ContainsKey(patientInfo.AgeType);
                BriefLisSegment responseSegment = new BriefLisSegment();
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldType, BriefLisObjectConvertor.SegmentTypeResponse);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldSampleID, sampleInfo.SampleID);
                // ItemType goes out as its text from projectTypeConsts, with an empty string when
                // the enum value has no entry.
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldTestItemType, BriefLisObjectConvertor.TryGetValue(LisObjectConvertorBase.projectTypeConsts, sampleInfo.ItemType, string.Empty));
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldAckCode, ackCode);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldAnalyzeMode,
                    LisObjectConvertorBase.ToMessageAnalyzeMode(analyzeInfo.AnalyseMode));
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldLisSerialNumber, sampleInfo.SerialNumber);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldSpecimenType, sampleInfo.SpecimenType);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldSamplingTime, LisObjectConvertorBase.ToDateTimeText(sampleInfo.SampleTime));
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldSubmittingTime, LisObjectConvertorBase.ToDateTimeText(sampleInfo.SubmissionTime));
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldSubmitter, sampleInfo.Submiter);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldDiagnosis, patientInfo.Diagnosis);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldReferenceGroup, sampleInfo.RefGroup);
                // Literal field names such as "Remark", "Age", "PatientType" and "PatientArea" are
                // read back by the same literals in ToObjectAnalyzerResponse; renaming one side
                // alone breaks the round trip.
                CheckAddField(responseSegment, "Remark", reportObservationInfo.Remark);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldMedicalRecordID, patientInfo.PatientID);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldPatientName, patientInfo.PatientName);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldPatientLastName, patientInfo.PatientLastName);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldBirthday, LisObjectConvertorBase.ToDateTimeText(patientInfo.Birthday));
                if (isAgeValid)
                {
                    // Formats with CultureInfo.CurrentCulture, so a fractional age such as 2.5 is
                    // written with the decimal separator of the machine's regional settings.
                    CheckAddField(responseSegment, "Age",
                        patientInfo.Age.Value.ToString(CultureInfo.CurrentCulture));
                    CheckAddField(responseSegment, BriefLisObjectConvertor.FieldAgeUnit,
                        LisObjectConvertorBase.ageUnitConsts[patientInfo.AgeType]);
                }
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldGender, patientInfo.Gender);
                CheckAddField(responseSegment, "PatientType", patientInfo.PatientType);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldDepartment, patientInfo.Department);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldBedNo, patientInfo.BedNo);
                CheckAddField(responseSegment, "PatientArea", patientInfo.PatientArea);
                CheckAddField(responseSegment, BriefLisObjectConvertor.FieldChargeType, patientInfo.ChargeType);


                // The single segment is handed over as a one-element array; the method's result is
                // exactly the bool SetSegments returns, so a false from it is logged below as
                // well.
                isSetSegmentsOk = this.SetSegments(message, new BriefLisSegment[] { responseSegment });
                result = isSetSegmentsOk;

                return result;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!result, this.Logger,
                    "BriefLisObjectConvertor.ToMessageAnalyzerResponse:fail, value is {0}, setSegmentsRes is {1}.", value, isSetSegmentsOk);
            }
        }


        /// <summary>
        /// Reverse of ToMessageAnalyzerResponse: finds the first segment typed SegmentTypeResponse
        /// and fills a new AnalyzerResponse's sample, patient, analyze and observation parts from
        /// its fields. Returns null, and logs a failure, when no response segment is present.
        /// </summary>
        private object ToObjectAnalyzerResponse(List<IDictionary<string, object>> segments)
        {
            IDictionary<string, object> response = null;

            bool result = false;
            try
            {
                response = segments.FirstOrDefault<IDictionary<string, object>>(
                    delegate(IDictionary<string, object> s)
                    {
                        return BriefLisObjectConvertor.SegmentTypeResponse == GetStringField(s, BriefLisObjectConvertor.FieldType);
                    }
                    );
                if (response == null)
                {
                    return null;
                }

                AnalyzerResponse analyzerResponse = new AnalyzerResponse();
                SampleInfo sampleInfo = analyzerResponse.SampleInfo;
                PatientInfo patientInfo = analyzerResponse.PatientInfo;
                AnalyseInfo analyzeInfo = analyzerResponse.AnalyzeInfo;
                ReportObservationInfo reportObservationInfo = analyzerResponse.ObservationInfo;

                string ackCode = GetStringField(response, BriefLisObjectConvertor.FieldAckCode);
                // A missing or empty ack code counts as AckCodeAA, so a reply without that field
                // is accepted as OK.
                ackCode = string.IsNullOrEmpty(ackCode) ? BriefLisObjectConvertor.AckCodeAA : ackCode;
                // Example: AckCodeAS sets both IsOk and HasASResponse, while AckCodeAE or any
                // unknown code sets IsOk false and leaves HasASResponse as the constructor left
                // it.
                switch (ackCode)
                {
                    case AckCodeAA:
                        analyzerResponse.IsOk = true;
                        break;
                    case AckCodeAS:
                        analyzerResponse.IsOk = true;
                        analyzerResponse.HasASResponse = true;
                        break;
                    default:
                        analyzerResponse.IsOk = false;
                        break;
                }

                sampleInfo.SampleID = GetStringField(response, BriefLisObjectConvertor.FieldSampleID);
                string itemTypeText = GetStringField(response, BriefLisObjectConvertor.FieldTestItemType);
                // Unknown or absent item type text falls back to ItemType.Blood, the same fallback
                // the query path uses.
                sampleInfo.ItemType = BriefLisObjectConvertor.TryGetKey(LisObjectConvertorBase.projectTypeConsts, itemTypeText, ItemType.Blood);
                sampleInfo.SerialNumber = GetStringField(response, BriefLisObjectConvertor.FieldLisSerialNumber);
                sampleInfo.SpecimenType = GetStringField(response, BriefLisObjectConvertor.FieldSpecimenType);
                sampleInfo.SampleTime = LisObjectConvertorBase.ToDateTime(GetStringField(response, BriefLisObjectConvertor.FieldSamplingTime));
                sampleInfo.SubmissionTime = LisObjectConvertorBase.ToDateTime(GetStringField(response, BriefLisObjectConvertor.FieldSubmittingTime));
                sampleInfo.Submiter = GetStringField(response, BriefLisObjectConvertor.FieldSubmitter);
                sampleInfo.RefGroup = GetStringField(response, BriefLisObjectConvertor.FieldReferenceGroup);
                // Priority text is turned into the internal emergency state by
                // ToInternalEmergencyState; ToMessageAnalyzerResult writes this field through
                // ToProtocolEmergencyState.
                sampleInfo.EmergencyState = LisObjectConvertorBase.ToInternalEmergencyState(GetStringField(response, BriefLisObjectConvertor.FieldPriority));

                reportObservationInfo.Remark = GetStringField(response, "Remark");
                string ageText = GetStringField(response, "Age");
                string ageUnitText = GetStringField(response, BriefLisObjectConvertor.FieldAgeUnit);
                double? age = LisObjectConvertorBase.ToDouble(ageText);
                // The unit is resolved even when no age parsed, but it is applied only inside the
                // age check below; unit text not found in ageUnitConsts is passed AgeType.Year as
                // the fallback.
                AgeType ageType = BriefLisObjectConvertor.TryGetKey(LisObjectConvertorBase.ageUnitConsts, ageUnitText, AgeType.Year);

                patientInfo.Diagnosis = GetStringField(response, BriefLisObjectConvertor.FieldDiagnosis);
                patientInfo.PatientID = GetStringField(response, BriefLisObjectConvertor.FieldMedicalRecordID);
                patientInfo.PatientName = GetStringField(response, BriefLisObjectConvertor.FieldPatientName);
                patientInfo.PatientLastName = GetStringField(response, BriefLisObjectConvertor.FieldPatientLastName);
                patientInfo.Birthday = LisObjectConvertorBase.ToDateTime(GetStringField(response, BriefLisObjectConvertor.FieldBirthday));
                patientInfo.Gender = GetStringField(response, BriefLisObjectConvertor.FieldGender);
                patientInfo.PatientType = GetStringField(response, "PatientType");
                patientInfo.Department = GetStringField(response, BriefLisObjectConvertor.FieldDepartment);
                patientInfo.BedNo = GetStringField(response, BriefLisObjectConvertor.FieldBedNo);
                patientInfo.PatientArea = GetStringField(response, "PatientArea");
                patientInfo.ChargeType = GetStringField(response, BriefLisObjectConvertor.FieldChargeType);

                // Age and unit are copied only together, and only when a number parsed. Otherwise
                // both keep the values the new PatientInfo started with.
                if (age.HasValue)
                {
                    patientInfo.Age = age;
                    patientInfo.AgeType = ageType;
                }
                analyzeInfo.AnalyseMode = LisObjectConvertorBase.ToAnalyzeMode(
                    GetStringField(response, BriefLisObjectConvertor.FieldAnalyzeMode), LisObjectConvertorBase.IsNeedAdjustLisAnalyzeMode());

                result = true;
                return analyzerResponse;
            }
            finally
            {
                // Logs the raw response segment on failure, including the no-segment case where it
                // is still null.
                LisRecorder.RecordInfoIf(!result, this.Logger,
                    "BriefLisObjectConvertor.ToObjectAnalyzerResponse:fail, response is {0}.", response);
            }
        }

        /// <summary>
        /// Builds the full segment list for an AnalyzerResult and returns what SetSegments returns.
        /// Segment order is fixed: sample result info, report parameters, research, other and
        /// custom parameters, alerts, RBC and PLT histograms, scattergrams, chromatogram, then WBC
        /// scan images. Research, other and alert segments are dropped when they carry nothing,
        /// while the report parameter segment is always sent, even holding only its type field.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        private bool ToMessageAnalyzerResult(object value, LisMessage message)
        {
            AnalyzerResult analyzerResult = value as AnalyzerResult;
            bool isSetSegmentsOk = false;
            bool result = false;
            try
            {
                SampleInfo sampleInfo = analyzerResult.SampleInfo;
                AnalyseInfo analyzeInfo = analyzerResult.AnalyzeInfo;
                ReportObservationInfo observationInfo = analyzerResult.ObservationInfo;
                ReportAuditInfo auditInfo = analyzerResult.AuditInfo;
                SampleExpandInfo sampleExpandInfo = analyzerResult.SampleExpandInfo;
                Parameters parameters = analyzerResult.TestParameters;
                GraphData graphData = analyzerResult.GraphData;
                SampleExpandInfo extraInfo = analyzerResult.SampleExpandInfo;
                // The alarm bits pass through CorrectAlerts before any alert is read, and each
                // alert is later looked up by its enum value as a bit index, so every
                // AbnormalAlert value with an included field name must lie below the array's
                // length or BitArray.Get throws.
                BitArray alarms = new BitArray(analyzerResult.Alarms.GetAlarms());
                alarms = LisObjectConvertorBase.CorrectAlerts(alarms);
                // Covers every declared AbnormalAlert value, so a new enum member produces an
                // alert field once GetAlertFieldName returns a name for it and the protocol
                // version includes that name.
                IEnumerable<AbnormalAlert> allAlerts =
                    Enum.GetValues(typeof(AbnormalAlert)).Cast<AbnormalAlert>();

                // The same formatting settings are applied to report, research and other
                // parameters alike.
                var formattingParam = analyzerResult.FormattingParam;

                var segments = new List<BriefLisSegment>();
                var resultSegment = new BriefLisSegment();
                CheckAddField(resultSegment, FieldType, SegmentTypeSampleResultInfo);
                CheckAddField(resultSegment, FieldSampleID, sampleInfo.SampleID);
                CheckAddField(resultSegment, FieldTestItemType, TryGetValue(LisObjectConvertorBase.projectTypeConsts, sampleInfo.ItemType, string.Empty));
                CheckAddField(resultSegment, "Remark", observationInfo.Remark);
                // The recheck field is written only when extraInfo.IsTransmitRecheckResult is
                // true; its value is then "T" for a suggested recheck and an empty string
                // otherwise.
                if (extraInfo.IsTransmitRecheckResult)
                {
                    CheckAddField(resultSegment, FieldSuggestRecheck, sampleInfo.IsSuggestRecheck ? "T" : string.Empty);
                }

                CheckAddField(resultSegment, FieldAnalyzeTime, LisObjectConvertorBase.ToDateTimeText(analyzeInfo.AnalyseTime));
                CheckAddField(resultSegment, FieldInstrumentName, analyzeInfo.InstrumentName);
                // Count channels are written as text from countChannelConsts, empty when the enum
                // value has no entry.
                CheckAddField(resultSegment, "CountChannel", TryGetValue(countChannelConsts, analyzeInfo.CountChannel, string.Empty));
                if (extraInfo != null)
                {
                    CheckAddField(resultSegment, "SAACountChannel",
                        TryGetValue(countChannelConsts, extraInfo.SAACountChannel, string.Empty));
                }
                CheckAddField(resultSegment, FieldAnalyzeMode,
                    LisObjectConvertorBase.ToMessageAnalyzeMode(analyzeInfo.AnalyseMode));
                CheckAddField(resultSegment, FieldRackNo, analyzeInfo.GetRackString());
                CheckAddField(resultSegment, "TubeNo", LisObjectConvertorBase.ToIntText(analyzeInfo.TubeID));
                CheckAddField(resultSegment, FieldIsValidated, GetValidatedMessageText(extraInfo.IsValidated));
                CheckAddField(resultSegment, FieldTester, analyzeInfo.Tester);
                CheckAddField(resultSegment, FieldAuditer, auditInfo.Auditer);
                CheckAddField(resultSegment, FieldAuditTime, LisObjectConvertorBase.ToDateTimeText(auditInfo.AuditTime));
                CheckAddField(resultSegment, FieldAutoAuditResult, extraInfo.RouteResult);
                string autoAuditMessages = string.Empty;
                // The auto-audit messages field is added only when GetFullAuditMessages returns
                // true.
                bool fullAuditMesssages = GetFullAuditMessages(extraInfo.AutoAuditMessages, out autoAuditMessages);
                if (fullAuditMesssages)
                {
                    CheckAddField(resultSegment, FieldAutoAuditMessages, extraInfo.AutoAuditMessages);
                }
                string specialistMessages = string.Empty;
                // Specialist prompt messages follow the same rule, gated by GetFullMessages.
                if (GetFullMessages(extraInfo.SpecialistPromptMessages, out specialistMessages))
                {
                    CheckAddField(resultSegment, "SpecialistMessages", extraInfo.SpecialistPromptMessages);
                }
                CheckAddField(resultSegment, "LisTestID", extraInfo.LisTestID);
                CheckAddField(resultSegment, FieldPriority, LisObjectConvertorBase.ToProtocolEmergencyState(sampleInfo.EmergencyState));
                segments.Add(resultSegment);

                // Add PrimaryParameters
                var prmResultSeg = new BriefLisSegment();
                CheckAddField(prmResultSeg, FieldType, SegmentTypeReportParameters);
                // Each report parameter name is matched to the first ParamObject of that name and
                // to its value and flags field names; a name with no ParamObject or no field
                // mapping is skipped without a log.
                foreach (var paramName in extraInfo.ReportParameters)
                {
                    ParamObject param = parameters.FirstOrDefault(p => p.Name == paramName);
                    string fieldName = GetParameterFieldName(paramName);
                    string flagsName = GetParameterFlagsFieldName(paramName);

                    if (param != null && !string.IsNullOrEmpty(fieldName) && !string.IsNullOrEmpty(flagsName))
                    {
                        // The unit conversion entry must match both the parameter name and the
                        // unit the value currently has; when none matches it is null, and
                        // GetFormattedParamValue receives it either way.
                        UnitConvertInfo unitInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(
                            (i) => i.ParamName == paramName && i.Unit == param.Unit);
                        
                        string paramValue = GetFormattedParamValue(unitInfo,param, formattingParam);
                        string flags = GenerateFlags(param);

                        CheckAddField(prmResultSeg, fieldName, paramValue);
                        CheckAddField(prmResultSeg, flagsName, flags);
                    }
                }
                // Added unconditionally, unlike the research, other and alert segments below.
                segments.Add(prmResultSeg);

                // Add ResearchParameters
                bool hasReseachParams = false;
                var resEchResultSeg = new BriefLisSegment();
                CheckAddField(resEchResultSeg, FieldType, SegmentTypeResearchParameters);
                foreach (var paramName in extraInfo.ResearchParameters)
                {
                    ParamObject researchParam = parameters.FirstOrDefault(p => p.Name == paramName);
                    string fieldName = GetParameterFieldName(paramName);
                    string flagsName = GetParameterFlagsFieldName(paramName);

                    if (researchParam != null && !string.IsNullOrEmpty(fieldName) && !string.IsNullOrEmpty(flagsName))
                    {
                        // Marked as soon as a parameter matches, whether or not CheckAddField then
                        // adds its fields.
                        hasReseachParams = true;
                        UnitConvertInfo unitInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(
                            (i) => i.ParamName == paramName && i.Unit == researchParam.Unit);

                        string paramValue = GetFormattedParamValue(unitInfo,researchParam, formattingParam);
                        string flags = GenerateFlags(researchParam);

                        CheckAddField(resEchResultSeg, fieldName, paramValue);
                        CheckAddField(resEchResultSeg, flagsName, flags);
                    }
                }
                if (hasReseachParams)
                {
                    segments.Add(resEchResultSeg);
                }

                bool hasOtherParameters = false;
                var otherResultSeg = new BriefLisSegment();
                CheckAddField(otherResultSeg, FieldType, SegmentTypeOtherParameters);
                foreach (var paramName in extraInfo.OtherParameters)
                {
                    ParamObject param = parameters.FirstOrDefault(p => p.Name == paramName);
                    string fieldName = GetParameterFieldName(paramName);
                    string flagsName = GetParameterFlagsFieldName(paramName);

                    if (param != null && !string.IsNullOrEmpty(fieldName) && !string.IsNullOrEmpty(flagsName))
                    {
                        UnitConvertInfo unitInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(
                            (i) => i.ParamName == paramName && i.Unit == param.Unit);
                        
                        string paramValue = GetFormattedParamValue(unitInfo,param, formattingParam);
                        string flags = GenerateFlags(param);

                        // Here only a field that CheckAddField reports as added counts, and once
                        // true the flag stays true; the other parameter segment is sent only if at
                        // least one field went in.
                        hasOtherParameters = CheckAddField(otherResultSeg, fieldName, paramValue) ? true : hasOtherParameters;
                        hasOtherParameters = CheckAddField(otherResultSeg, flagsName, flags) ? true : hasOtherParameters;
                    }
                }
                if (hasOtherParameters)
                {
                    segments.Add(otherResultSeg);
                }

                // Custom parameters are sent only when the protocol version includes the "Custom"
                // field; when it does, the segment is added even if no custom parameter qualifies.
                if (CheckCustomParamFieldsVersion())
                {
                    // Add CustomParameters.
                    var custResultSeg = new BriefLisSegment();
                    CheckAddField(custResultSeg, FieldType, SegmentTypeCustomParameters);
                    foreach (var customParam in extraInfo.CustomParameters)
                    {
                        string paramName = customParam.ParamName;
                        string flagsName = customParam.ParamName;

                        if (customParam != null && !string.IsNullOrEmpty(paramName) && !string.IsNullOrEmpty(flagsName))
                        {
                            // The value is formatted with the custom parameter's own precision
                            // rather than through unit conversion.
                            string paramValue = CustomParamObject.FormatParamValue(customParam.Result, customParam.Precision);
                            string[] generatedFlags = LisObjectConvertorBase.GenerateFlags(customParam);
                            // Only the first generated flag is sent; a null or empty flag array
                            // yields an empty string.
                            string firstFlag = (null == generatedFlags || generatedFlags.Length <= 0) ? string.Empty : generatedFlags[0];

                            // Value and flag both go through CheckAddVariantField with the
                            // "Custom" variant, keyed by the parameter name.
                            CheckAddVariantField(custResultSeg, "Custom", "Custom", paramName, paramValue);
                            CheckAddVariantField(custResultSeg, FieldParameterFlagCustom, "Custom", flagsName, firstFlag);
                        }
                    }
                    segments.Add(custResultSeg);
                }


                // Add Alert.
                var alertSeg = new BriefLisSegment();
                bool isAnyAlert = false;
                List<string> alertFieldNames = new List<string>();
                CheckAddField(alertSeg, FieldType, SegmentTypeAlerts);
                // An alert is considered only if it has a field name and the current protocol
                // version includes that field; each such alert whose bit is set contributes its
                // field name.
                foreach (AbnormalAlert alert in allAlerts)
                {
                    string fieldName = GetAlertFieldName(alert);
                    if (!string.IsNullOrEmpty(fieldName) && IsCurProtocolVerIncludeField(fieldName))
                    {
                        bool isAlertOn = alarms.Get((int)alert);
                        // Once any eligible alert is on, the flag stays true for the rest of the
                        // loop.
                        isAnyAlert = isAnyAlert ? true : isAlertOn;
                        if (isAlertOn)
                        {
                            alertFieldNames.Add(fieldName);
                        }
                    }
                }
                // All active alert field names travel together as one list in a single field
                // rather than one field per alert.
                CheckAddField(alertSeg, FieldAlertValues, alertFieldNames);
                // Example: with two eligible alerts on, the list holds two names and the segment
                // is sent; with none on, the segment is dropped.
                if (isAnyAlert)
                {
                    segments.Add(alertSeg);
                }

                //other graph
                AddHistogramSegment(segments, graphData.GetHistogram(GraphDataType.Rbc), HistType.Rbc, "RBC");
                AddHistogramSegment(segments, graphData.GetHistogram(GraphDataType.Plt), HistType.Plt, "PLT");

                // The parameter sequence version and gray cell list are computed once and shared
                // by every scattergram below.
                ParaSeqVer cfgVersion = LisObjectConvertorBase.GetsParaSeqVer(analyzeInfo);
                CellType[] grayCells = GetsGrayCells(graphData);
                Scattergram graph = graphData.GetScattergram(GraphDataType.Diff);
                AddScatterSegment(segments, graph, DataName.Diff, grayCells, cfgVersion, ScatterSubTypeDiff);
                graph = graphData.GetScattergram(GraphDataType.Baso);
                AddScatterSegment(segments, graph, DataName.Baso, grayCells, cfgVersion, ScatterSubTypeBaso);
                graph = graphData.GetScattergram(GraphDataType.Ret);
                AddScatterSegment(segments, graph, DataName.Ret, grayCells, cfgVersion, ScatterSubTypeRet);
                // The RetExt subtype is built from the same Ret scattergram as the line before.
                AddScatterSegment(segments, graph, DataName.RetExt, grayCells, cfgVersion, ScatterSubTypeRetExt);
                // RBC VHF and RBC SCT segments, both drawn from the RbcVhf scattergram, are added
                // only when GetRbcVhfAndRbcSctFlag accepts the sample's graph data type.
                if (GetRbcVhfAndRbcSctFlag(analyzerResult.SampleExpandInfo.GraphDataType))
                {
                    graph = graphData.GetScattergram(GraphDataType.RbcVhf);
                    AddScatterSegment(segments, graph, DataName.RbcVhf, grayCells, cfgVersion, ScatterRbcVhf);
                    AddScatterSegment(segments, graph, DataName.RbcSct, grayCells, cfgVersion, ScatterRbcSct);
                }

                graph = graphData.GetScattergram(GraphDataType.PltO);
                AddScatterSegment(segments, graph, DataName.PltO, grayCells, cfgVersion, "PLT-O");
                graph = graphData.GetScattergram(GraphDataType.Nrbc);
                AddScatterSegment(segments, graph, DataName.Nrbc, grayCells, cfgVersion, ScatterSubTypeNrbc);
                graph = graphData.GetScattergram(GraphDataType.Wnb);
                AddScatterSegment(segments, graph, DataName.Wnb, grayCells, cfgVersion, ScatterSubTypeWnb);
                AddChromatoSegment(segments, graphData.Chromato);

                if (extraInfo != null)
                {
                    List<HemaGraphData> graphDatas = extraInfo.HemaSelectedWbcGraphs;
                    if (graphDatas != null)
                    {
                        // The counter starts at zero and AddHemaWbcGraphSegment raises it only for
                        // images that pass its checks, so graph numbers run 1, 2, 3 without gaps
                        // even when entries are skipped.
                        int graphIndex = 0;
                        for (int index = 0; index < graphDatas.Count; index++)
                        {
                            this.AddHemaWbcGraphSegment(segments, graphDatas[index], ref graphIndex);
                        }
                    }
                }

                // Segments go out in the order they were added to the list.
                isSetSegmentsOk = this.SetSegments(message, segments.ToArray());
                result = isSetSegmentsOk;
                return result;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!result, this.Logger,
                    "BriefLisObjectConvertor.ToMessageAnalyzerResult:fail, value is {0}, setSegmentsRes is {1}.", value, isSetSegmentsOk);
            }
        }

        /// <summary>
        /// True when the current protocol version includes the "Custom" field, which decides
        /// whether the custom parameter segment is built.
        /// </summary>
        private bool CheckCustomParamFieldsVersion()
        {
            return IsCurProtocolVerIncludeField("Custom");
        }

        /// <summary>
        /// Appends one WBC scan image segment holding the cell category, a running graph number and
        /// the image bytes as Base64. Returns without adding anything when the graph, its frame
        /// image or its bytes are null, or when the protocol version lacks any of the four fields;
        /// only the null frame image and null bytes cases are logged.
        /// </summary>
        private void AddHemaWbcGraphSegment(List<BriefLisSegment> segments, HemaGraphData graphData, ref int graphIndex)
        {
            if (graphData == null)
            {
                return;
            }

            ThirdPartyScanningFrameImage frameImage = graphData.FrameImage;
            if(frameImage==null)
            {
                LisRecorder.RecordInfo(this.Logger, "BriefLisObjectConvertor.AddHemaWbcGraphSegment: null == frameImage");
                return;
            }

            byte[] data = frameImage.Value;
            if (data == null)
            {
                LisRecorder.RecordInfo(this.Logger, "BriefLisObjectConvertor.AddHemaWbcGraphSegment: null == data");
                return;
            }

            if (!this.CheckHemaFieldsVersion())
            {
                return;
            }

            // The number is taken before the segment is built, so an exception below still uses it
            // up. Example: graphs [A, null, B] with the fields supported give A the number 1 and B
            // the number 2.
            graphIndex = graphIndex + 1;
            bool result = false;
            try
            {
                BriefLisSegment segment = new BriefLisSegment();
                CheckAddField(segment, FieldType, HemaScanningWbcGraph);
                CheckAddField(segment, CellCategoryType, graphData.GraphCellType);
                CheckAddField(segment, GraphNo, graphIndex.ToString());
                // Convert.ToBase64String turns the raw image bytes into text; an empty byte array
                // gives an empty string.
                CheckAddField(segment, FieldData, Convert.ToBase64String(data));
                segments.Add(segment);
                result = true;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!result, this.Logger,
                    "BriefLisObjectConvertor.AddHemaWbcGraphSegment:fail, hemaWbcCellType is {0}, hemaGraphNo is {1}.", CellCategoryType, GraphNo);
            }
        }

        /// <summary>
        /// True when field has an entry in fieldAttributes and LisProtocolWords.IsVersionAbove
        /// holds for the configured protocolVersion against at least one of the entry's
        /// ProtocolVersions. A field missing from fieldAttributes counts as not included, so
        /// callers skip it.
        /// </summary>
        private bool IsCurProtocolVerIncludeField(string field)
        {
            return fieldAttributes.ContainsKey(field)
                && fieldAttributes[field].ProtocolVersions.Any(v => LisProtocolWords.IsVersionAbove(protocolVersion, v));
        }

        /// <summary>
        /// All four fields of a WBC image segment must be included by the protocol version; if any
        /// one is missing, no image segment is written.
        /// </summary>
        private bool CheckHemaFieldsVersion()
        {
            return IsCurProtocolVerIncludeField(FieldType)
                && IsCurProtocolVerIncludeField(CellCategoryType)
                && IsCurProtocolVerIncludeField(GraphNo)
                && IsCurProtocolVerIncludeField(FieldData);
        }
    }
}
