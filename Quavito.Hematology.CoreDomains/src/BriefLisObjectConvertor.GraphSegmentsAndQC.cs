/*
 * Converts between result objects and brief LIS segments, each a flat name/value collection tagged
 * by its type field. Going out, histograms, scattergrams and chromatograms are drawn to bitmap
 * bytes and sent as Base64 text, and a QC result is split into an info segment and a parameters
 * segment that are handed to SetSegments. Coming in, the first segment of each expected type is
 * located, its text fields are mapped back to enums, dates and numbers, and parameter fields are
 * routed through FillParameter by name. Except for FillParameter, each method keeps a success flag
 * so that its finally block logs only when the method did not reach its end, through an early
 * return inside the try or an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LisServicePlatform;

namespace Quavito.Hematology.CoreDomains
{
    public partial class BriefLisObjectConvertor : LisObjectConvertorBase
    {
        /// <summary>
        /// Appends at most one histogram image segment. It returns quietly when there is no
        /// histogram, when the histogram output setting is not an image, or when the raw data is
        /// empty. A null bitmap from DrawHistBmp also adds nothing but still counts as success, so
        /// only an exception reaches the failure log.
        /// </summary>
        private void AddHistogramSegment(List<BriefLisSegment> segments, Histogram hist, HistType type, string subType)
        {
            if (hist == null)
            {
                return;
            }

            // The gate reads the histGraph setting rather than anything on hist, so one setting
            // turns images on or off for every histogram type.
            if (!CommunicationGraphDataHelper.IsImage(histGraph))
            {
                return;
            }

            // The data is only tested for presence here; the drawer reads the histogram itself.
            byte[] temp = hist.GetData();
            if (temp == null || temp.Length <= 0)
            {
                return;
            }

            bool success = false;
            try
            {
                byte[] bmpData = null;
                // Both flags come from the same graph setting and are passed to the drawer to
                // choose how the bitmap is produced.
                bool isPrintImage = CommunicationCatalogs.Instance.IsPrintImage(histGraph);
                bool isPngImage = CommunicationCatalogs.Instance.IsPngImage(histGraph);
                bmpData = DrawHistBmp(this.Logger, type, hist, isPrintImage, isPngImage);
                if (bmpData != null)
                {
                    BriefLisSegment segment = new BriefLisSegment();
                    CheckAddField(segment, FieldType, SegmentTypeHisto);
                    CheckAddField(segment, FieldSubType, subType);
                    // The image bytes travel as Base64 text, so every field of the segment is a
                    // string.
                    CheckAddField(segment, FieldData, Convert.ToBase64String(bmpData));
                    segments.Add(segment);
                }

                success = true;
            }
            finally
            {
                // This also runs when an exception escapes: the failure is logged and the
                // exception still propagates, because nothing catches it.
                LisRecorder.RecordInfoIf(!success, this.Logger, "BriefLisObjectConvertor.AddHistogramSegment:fail, type is {0}, subType is {1}.", type, subType);
            }
        }

        /// <summary>
        /// Follows the same flow as AddHistogramSegment, but the raw buffer checked is DataBuf, and
        /// drawing also needs the parameter sequence version and the cell types to grey out.
        /// </summary>
        private void AddScatterSegment(IList<BriefLisSegment> segments, Scattergram scatter, DataName type, CellType[] grayCells, ParaSeqVer ver, string subType)
        {
            if (scatter == null)
            {
                return;
            }

            if (!CommunicationGraphDataHelper.IsImage(scatterGraph))
            {
                return;
            }

            byte[] temp = scatter.DataBuf;
            if (temp == null || temp.Length <= 0)
            {
                return;
            }

            bool success = false;
            try
            {
                byte[] bmpData = null;
                bool isPrintImage = CommunicationCatalogs.Instance.IsPrintImage(scatterGraph);
                bool isPngImage = CommunicationCatalogs.Instance.IsPngImage(scatterGraph);
                bmpData = DrawScatterBmp(this.Logger, type, ver, grayCells, scatter, isPrintImage, isPngImage);
                if (bmpData != null)
                {
                    BriefLisSegment segment = new BriefLisSegment();
                    CheckAddField(segment, FieldType, SegmentTypeScatter);
                    CheckAddField(segment, FieldSubType, subType);
                    CheckAddField(segment, FieldData, Convert.ToBase64String(bmpData));
                    segments.Add(segment);
                }
                success = true;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!success, this.Logger, "BriefLisObjectConvertor.AddScatterSegment:fail, type is {0}, ver is {1}, subType is {2}.", type, ver, subType);
            }
        }


        /// <summary>
        /// Adds up to two segments: an optional chromatogram image and a peak table, which is built
        /// even when the image is null. Unlike the other graph methods, it has no check for empty
        /// raw data. When the chroma graph setting is not an image, it returns before the peak
        /// table is built as well.
        /// </summary>
        private void AddChromatoSegment(IList<BriefLisSegment> segments, Chromatogram chromatogram)
        {
            if (chromatogram == null)
            {
                return;
            }

            if (!CommunicationGraphDataHelper.IsImage(chromaGraph))
            {
                return;
            }


            bool success = false;
            try
            {
                byte[] bmpData = null;
                bool isPrintImage = CommunicationCatalogs.Instance.IsPrintImage(chromaGraph);
                bool isPngImage = CommunicationCatalogs.Instance.IsPngImage(chromaGraph);
                bmpData = DrawChromaBmp(this.Logger, chromatogram, isPrintImage, isPngImage);
                if (bmpData != null)
                {
                    BriefLisSegment segment = new BriefLisSegment();
                    CheckAddField(segment, FieldType, SegmentTypeChromatoGraph);
                    CheckAddField(segment, FieldData, Convert.ToBase64String(bmpData));

                    segments.Add(segment);
                }

                // A negative measurement is sent as this placeholder instead of a number. For
                // example, a TotalArea of -1 becomes "****", while 1234.567 becomes "1234.57",
                // using two decimals and the current culture's separator.
                string invalidEvidence = "****";
                BriefLisSegment peaksSegment = new BriefLisSegment();
                CheckAddField(peaksSegment, FieldType, SegmentTypeChromatoPeak);
                CheckAddField(peaksSegment, FieldChromaTotalArea, chromatogram.TotalArea < 0 ? invalidEvidence : chromatogram.TotalArea.ToString("F2", CultureInfo.CurrentCulture));
                // Each peak adds three fields, whose names come from chromaPeakFieldDict keyed
                // first by peak type and then by info kind. Retention time and area percent get
                // one decimal, and area gets two.
                foreach (ChromatoPeak peak in chromatogram.Peaks)
                {
                    CheckAddField(peaksSegment, chromaPeakFieldDict[peak.Type][ChromaPeakInfoField.RTime], peak.RTime < 0 ? invalidEvidence : peak.RTime.ToString("F1", CultureInfo.CurrentCulture));
                    CheckAddField(peaksSegment, chromaPeakFieldDict[peak.Type][ChromaPeakInfoField.Area], peak.Area < 0 ? invalidEvidence : peak.Area.ToString("F2", CultureInfo.CurrentCulture));
                    CheckAddField(peaksSegment, chromaPeakFieldDict[peak.Type][ChromaPeakInfoField.AreaPer], peak.AreaPercent < 0 ? invalidEvidence : peak.AreaPercent.ToString("F1", CultureInfo.CurrentCulture));
                }

                segments.Add(peaksSegment);
                success = true;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!success, this.Logger, "BriefLisObjectConvertor.AddChromatoSegment:fail, segments is {0}, chromatogram is {1}.", segments, chromatogram);
            }
        }

        /// <summary>
        /// Folds one incoming field into the parameter collection. The parameter is found by exact
        /// name; if it is absent, it is created with the empty-parameter value and no flags, then
        /// appended. This happens even when the group is neither Parameter nor ParameterFlags, or
        /// when the value is not a string, and in those cases the parameter keeps its initial
        /// values. An empty paramName means the field maps to no parameter, so it is dropped.
        /// </summary>
        private static void FillParameter(Parameters parameters, string paramName, BriefFieldGroup group, object value)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return;
            }

            double initValue = ParamConstValues.Instance.EmptyParamValue;
            ParamObject param = parameters.FirstOrDefault(p => p.Name == paramName);
            if (param == null)
            {
                param = new ParamObject(paramName, paramName, string.Empty, string.Empty, string.Empty, string.Empty, ParamFlag.None, ParamFlag.None, ParamFlag.None, initValue, initValue, string.Empty, ParamObjectStatus.None);
                parameters.Add(param);
            }

            switch (group)
            {
                case BriefFieldGroup.Parameter:
                    if (value is string)
                    {
                        // Text is parsed with the invariant culture, and when it yields no number
                        // the original string is kept. So "12.5" is stored as a double, while text
                        // that does not parse, such as an empty string, stays a string for the
                        // caller's RemoveAll to drop. Result, OrgResult and RefResult all get the
                        // same value.
                        double? resultForFilling = ToDoubleWithInvariantCulture((string)value);
                        object resActual = resultForFilling.HasValue ? (object)resultForFilling.Value : value;
                        param.Result = resActual;
                        param.OrgResult = resActual;
                        param.RefResult = resActual;
                    }
                    break;
                case BriefFieldGroup.ParameterFlags:
                    if (value is string)
                    {
                        // The flag text is mapped once and copied into all three flag slots, so
                        // the current, original and reference flags agree.
                        ParamFlag flag = GetParamFlagValue((string)value);
                        param.Flag = flag;
                        param.OrgFlag = flag;
                        param.RefFlag = flag;
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds an AnalyzerResult from received segments. The sample-result-info segment is
        /// required: without it null is returned, and because success is still false the finally
        /// block logs a failure. The other segments are optional, and where several share a type
        /// only the first one is read.
        /// </summary>
        private object ToObjectAnalyzerResult(List<IDictionary<string, object>> segments)
        {
            IDictionary<string, object> sampleResultInfo = null;
            bool success = false;
            try
            {
                sampleResultInfo = segments.FirstOrDefault(s => GetStringField(s, FieldType) == SegmentTypeSampleResultInfo);
                if (sampleResultInfo == null)
                {
                    return null;
                }

                AnalyzerResult result = new AnalyzerResult();
                SampleInfo sampleInfo = result.SampleInfo;
                ReportObservationInfo observation = result.ObservationInfo;
                ReportAuditInfo audit = result.AuditInfo;
                AnalyseInfo analyse = result.AnalyzeInfo;
                SampleExpandInfo expand = result.SampleExpandInfo;
                Parameters param = result.TestParameters;
                AbnormalAlarm abnormalAlarm = result.Alarms;

                sampleInfo.SampleID = GetStringField(sampleResultInfo, FieldSampleID);
                // The text is mapped back to an enum through projectTypeConsts, and the last
                // argument is the value used when no entry matches.
                sampleInfo.ItemType = TryGetKey(projectTypeConsts, GetStringField(sampleResultInfo, FieldTestItemType), ItemType.Blood);
                observation.Remark = GetStringField(sampleResultInfo, "Remark");
                // Only the exact text "T" marks a recheck; "t", "true" or a missing field all give
                // false.
                sampleInfo.IsSuggestRecheck = @"T" == GetStringField(sampleResultInfo, FieldSuggestRecheck);

                analyse.AnalyseTime = ToDateTime(GetStringField(sampleResultInfo, FieldAnalyzeTime));
                analyse.InstrumentName = GetStringField(sampleResultInfo, FieldInstrumentName);
                analyse.CountChannel = TryGetKey(countChannelConsts, GetStringField(sampleResultInfo, "CountChannel"), CountChannelType.Default);
                expand.SAACountChannel = TryGetKey(countChannelConsts, GetStringField(sampleResultInfo, "SAACountChannel"), CountChannelType.Default);
                analyse.AnalyseMode = ToAnalyzeMode(GetStringField(sampleResultInfo, FieldAnalyzeMode), IsNeedAdjustLisAnalyzeMode());
                analyse.RackID = ToInt(GetStringField(sampleResultInfo, FieldRackNo));
                analyse.TubeID = ToInt(GetStringField(sampleResultInfo, "TubeNo"));
                expand.IsValidated = GetValidated(GetStringField(sampleResultInfo, FieldIsValidated));
                analyse.Tester = GetStringField(sampleResultInfo, FieldTester);

                audit.Auditer = GetStringField(sampleResultInfo, FieldAuditer);
                audit.AuditTime = ToDateTime(GetStringField(sampleResultInfo, FieldAuditTime));

                expand.RouteResult = GetStringField(sampleResultInfo, FieldAutoAuditResult);
                expand.LisTestID = GetStringField(sampleResultInfo, "LisTestID");
                expand.AutoAuditMessages = GetStringArrayField(sampleResultInfo, FieldAutoAuditMessages);
                expand.SpecialistPromptMessages = GetStringArrayField(sampleResultInfo, "SpecialistMessages");

                // Report, research and other parameter segments are read in that order into one
                // collection. A name that appears in more than one segment updates the parameter
                // FillParameter already created instead of adding a second one, so the later
                // segment's value wins.
                IDictionary<string, object> plainParameters = segments.FirstOrDefault(s => GetStringField(s, FieldType) == SegmentTypeReportParameters);
                if (plainParameters != null)
                {
                    foreach (string name in plainParameters.Keys)
                    {
                        BriefFieldGroup group = BriefFieldGroup.BasicInfo; // 欺骗编译器
                        string paramName = GetParamName(name, out group);
                        FillParameter(param, paramName, group, plainParameters[name]);
                    }
                }

                IDictionary<string, object> researchParameters = segments.FirstOrDefault(s => GetStringField(s, FieldType) == SegmentTypeResearchParameters);
                if (researchParameters != null)
                {
                    foreach (string name in researchParameters.Keys)
                    {
                        BriefFieldGroup group = BriefFieldGroup.BasicInfo; // 欺骗编译器
                        string paramName = GetParamName(name, out group);
                        FillParameter(param, paramName, group, researchParameters[name]);
                    }
                }

                IDictionary<string, object> otherParameters = segments.FirstOrDefault(s => GetStringField(s, FieldType) == SegmentTypeOtherParameters);
                if (otherParameters != null)
                {
                    foreach (string name in otherParameters.Keys)
                    {
                        BriefFieldGroup group = BriefFieldGroup.BasicInfo; // 欺骗编译器
                        string paramName = GetParamName(name, out group);
                        FillParameter(param, paramName, group, otherParameters[name]);
                    }
                }

                // Runs after all three segments have been applied, so a parameter whose result
                // text was empty is dropped. Parameters that hold a number or unparsed text
                // remain, and so do flag-only parameters still at their initial value.
                param.RemoveAll(p => p.Result is string && (string)p.Result == string.Empty);

                // Each recognised alert name sets the bit at its enum value, and names without an
                // entry give the -1 sentinel and are skipped. SetAlerts is called only when the
                // alerts segment supplies a value list, so without one the Alarms keep their
                // defaults.
                BitArray bits = CreateAlertBitArray();
                IDictionary<string, object> alerts = segments.FirstOrDefault(s => GetStringField(s, FieldType) == SegmentTypeAlerts);
                List<string> alertValue = alerts == null ? null : GetStringArrayField(alerts, FieldAlertValues);
                if (alertValue != null)
                {
                    foreach (string field in alertValue)
                    {
                        AbnormalAlert alert = TryGetKey(alertToFieldName, field, (AbnormalAlert)(-1));
                        if (alert != (AbnormalAlert)(-1))
                        {
                            bits.Set((int)alert, true);
                        }
                    }

                    SetAlerts(abnormalAlarm, bits);
                }

                success = true;
                return result;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!success, this.Logger, "BriefObjectConvertor.ToObjectAnalyzerResult:fail, sampleResultInfo is {0}.", sampleResultInfo);
            }
        }

        /// <summary>
        /// Serialises a LisQCResult into a QC info segment followed by a QC parameters segment. It
        /// reports whatever SetSegments returns, so a false result from SetSegments is logged as a
        /// failure just like an exception.
        /// </summary>
        private bool ToMessageQCResult(object value, LisMessage message)
        {
            LisQCResult qcResult = value as LisQCResult;
            bool setSegmentsRes = false;
            bool success = false;
            try
            {
                QualityInfo qcInfo = qcResult.QualityInfo;
                QCResultInfo qcResultInfo = qcResult.ResultInfo;
                Parameters parameters = qcResultInfo.TestParameters;
                AnalyzerResultFormattingParam param = qcResult.FormattingParam;

                List<BriefLisSegment> segments = new List<BriefLisSegment>(); // 构建段列表，准备通信

                BriefLisSegment qcResultInfoSegment = new BriefLisSegment();
                CheckAddField(qcResultInfoSegment, FieldType, SegmentTypeQCResultInfo);
                CheckAddField(qcResultInfoSegment, FieldQCType, TryGetValue(qctypeConsts, qcInfo.QCType, string.Empty));
                CheckAddField(qcResultInfoSegment, FieldFileNo, qcInfo.FileNo);
                CheckAddField(qcResultInfoSegment, FieldLotNo, qcInfo.LotNo);
                // Level, sample mode and blood mode are nullable and are written only when they
                // hold a value.
                if (qcInfo.Level != null)
                {
                    CheckAddField(qcResultInfoSegment, FieldLevel, TryGetValue(qcmaterialLevelConsts, qcInfo.Level.Value, string.Empty));
                }

                // The valid date is sent as a date only, while the test time includes the time of
                // day; on receipt both go through ToDateTime.
                CheckAddField(qcResultInfoSegment, FieldValidDate, ToDateText(qcInfo.ValidDateTime));
                CheckAddField(qcResultInfoSegment, FieldAnalyzeTime, ToDateTimeText(qcResultInfo.TestTime));
                CheckAddField(qcResultInfoSegment, FieldTester, qcResultInfo.Tester);
                CheckAddField(qcResultInfoSegment, FieldInstrumentName, qcInfo.InstrumentId);

                if (qcInfo.SampleMode != null)
                {
                    CheckAddField(qcResultInfoSegment, FieldSamplingMode, TryGetValue(sampleModeConsts, qcInfo.SampleMode.Value, string.Empty));
                }

                if (qcInfo.BloodMode != null)
                {
                    CheckAddField(qcResultInfoSegment, "BloodMode", TryGetValue(bloodModeConsts, qcInfo.BloodMode.Value, string.Empty));
                }

                CheckAddField(qcResultInfoSegment, FieldAnalyzeMode, ToMessageAnalyzeMode(qcInfo.AnalyseMode));

                // CRP channels are written as CountChannel and SAA channels as SAACountChannel;
                // any other channel is not written. ToObjectQCResult reads either back.
                if (crpCountChannelTypes.Contains(qcResult.Channel))
                {
                    CheckAddField(qcResultInfoSegment, "CountChannel", TryGetValue(countChannelConsts, qcResult.Channel, string.Empty));
                }
                else if (saaCountChannelTypes.Contains(qcResult.Channel))
                {
                    CheckAddField(qcResultInfoSegment, "SAACountChannel", TryGetValue(countChannelConsts, qcResult.Channel, string.Empty));
                }

                segments.Add(qcResultInfoSegment);

                BriefLisSegment parametersSegment = new BriefLisSegment();
                CheckAddField(parametersSegment, FieldType, SegmentTypeQCParameters);
                // Only parameters that have a brief field name are sent; the others are skipped
                // without any error.
                foreach (ParamObject param1 in parameters)
                {
                    string paramName = param1.Name;
                    var fieldName = GetParameterFieldName(paramName);
                    if (!string.IsNullOrEmpty(fieldName))
                    {
                        // The unit conversion entry must match both the parameter name and its
                        // current unit, and it is null when none matches. It is passed to
                        // GetFormattedParamValue together with the result's formatting settings.
                        UnitConvertInfo conv = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(i => i.ParamName == paramName && i.Unit == param1.Unit);
                        string resultString = GetFormattedParamValue(conv, param1, param);

                        CheckAddField(parametersSegment, fieldName, resultString);
                    }
                }

                segments.Add(parametersSegment);

                // The segments go out in the order they were built: info first, then parameters.
                setSegmentsRes = SetSegments(message, segments.ToArray());
                success = setSegmentsRes;
                return success;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!success, this.Logger, "BriefLisObjectConvertor.ToMessageAnalyzerQCResult:fail, value is {0}, setSegmentsRes is {1}.", value, setSegmentsRes);
            }
        }

        /// <summary>
        /// Reverses ToMessageQCResult. The QC result info segment is required: without it null is
        /// returned and a failure is logged. QC type text that matches no entry falls back to XB.
        /// </summary>
        private object ToObjectQCResult(List<IDictionary<string, object>> segments)
        {
            IDictionary<string, object> info = null;
            bool success = false;
            try
            {
                info = segments.FirstOrDefault(s => GetStringField(s, FieldType) == SegmentTypeQCResultInfo);
                if (info == null)
                {
                    return null;
                }

                LisQCResult result = new LisQCResult();
                QualityInfo qualityInfo = result.QualityInfo;
                QCResultInfo resultInfo = result.ResultInfo;
                Parameters parameters = resultInfo.TestParameters;

                // Fill.
                qualityInfo.QCType = TryGetKey(qctypeConsts, GetStringField(info, FieldQCType), QCType.XB);
                qualityInfo.FileNo = GetStringField(info, FieldFileNo);
                qualityInfo.LotNo = GetStringField(info, FieldLotNo);
                // None, Manual and WholeBlood serve as both the fallback and "not set", and each
                // is turned into null. So a received Manual or WholeBlood comes back the same as a
                // missing field.
                QCMaterialLevel level = TryGetKey(qcmaterialLevelConsts, GetStringField(info, FieldLevel), QCMaterialLevel.None);
                qualityInfo.Level = level == QCMaterialLevel.None ? (QCMaterialLevel?)null : level;
                qualityInfo.ValidDateTime = ToDateTime(GetStringField(info, FieldValidDate));
                resultInfo.TestTime = ToDateTime(GetStringField(info, FieldAnalyzeTime));
                resultInfo.Tester = GetStringField(info, FieldTester);
                qualityInfo.InstrumentId = GetStringField(info, FieldInstrumentName);
                SampleMode sample = TryGetKey(sampleModeConsts, GetStringField(info, FieldSamplingMode), SampleMode.Manual);
                qualityInfo.SampleMode = sample == SampleMode.Manual ? (SampleMode?)null : sample;
                BloodMode blood = TryGetKey(bloodModeConsts, GetStringField(info, "BloodMode"), BloodMode.WholeBlood);
                qualityInfo.BloodMode = blood == BloodMode.WholeBlood ? (BloodMode?)null : blood;
                qualityInfo.AnalyseMode = ToAnalyzeMode(GetStringField(info, FieldAnalyzeMode), IsNeedAdjustLisAnalyzeMode());
                // A matching CountChannel wins; otherwise SAACountChannel is tried, and otherwise
                // Default is used. The inner lookup always runs, because it is the outer call's
                // fallback argument.
                result.Channel = TryGetKey(countChannelConsts, GetStringField(info, "CountChannel"), TryGetKey(countChannelConsts, GetStringField(info, "SAACountChannel"), CountChannelType.Default));

                IDictionary<string, object> parameter = segments.FirstOrDefault(s => GetStringField(s, FieldType) == SegmentTypeQCParameters);
                if (parameter != null)
                {
                    foreach (string name in parameter.Keys)
                    {
                        BriefFieldGroup group = BriefFieldGroup.BasicInfo; // 欺骗编译器
                        string paramName = GetParamName(name, out group);
                        FillParameter(parameters, paramName, group, parameter[name]);
                    }
                }

                // A parameter whose result came as an empty string is removed after all fields are
                // applied. TestParameters gives a copy, so the filled one is set back.
                parameters.RemoveAll(p => p.Result is string && (string)p.Result == string.Empty);
                resultInfo.TestParameters = parameters;

                success = true;
                return result;
            }
            finally
            {
                LisRecorder.RecordInfoIf(!success, this.Logger, "BriefLisObjectConvertor.ToObjectQCResult:fail, info is {0}.", info);
            }
        }
    }

}
