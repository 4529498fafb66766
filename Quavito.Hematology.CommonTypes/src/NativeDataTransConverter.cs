/*
 * Converts between the program's hematology domain objects and the native data-transfer structures
 * in both directions: worksheet queries and responses, patient and sample info, and count, QC,
 * CRP, SAA, A1c and smear results. The enum conversions scan static maps that are read once from
 * attributes on enum members and on ParaNameWords. The result builders follow one pattern: copy
 * the native sub-structures, run FillSampleInfo, FillAnalyzeInfo, FillParameters and FillAlarm(s)
 * into fresh domain objects, then wrap them in a result type. Numeric sentinel values from the
 * native side are turned into display texts, nulls or empty limits along the way. For the
 * multi-mode path, the blood-routine, SAA and CRP builders each run on the same event, and their
 * analyse modes are joined afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.XpertOperation;
using NativeDateTime = Quavito.Hematology.Libcommport.CommportGenericNativeDefine.NativeDateTime;
using System.Globalization;
using System.Text.RegularExpressions;
namespace Quavito.Hematology.CommonTypes
{
    public static class NativeDataTransConverter
    {
        #region intialze converters
        /// <summary>
        /// Each map is built once, when the class is first used, by reading one attribute per key
        /// from the static members of the given type. If ReflectionHelper throws here, the runtime
        /// wraps the error in a TypeInitializationException, and every later call into this class
        /// fails with it. All lookups below search these maps linearly. When two keys carry the
        /// same native value, the key that comes first in dictionary enumeration order wins.
        /// </summary>
        static Dictionary<AgeType, NativeDataTransConvertAgeUnitAttribute> ageUnitMap
          = ReflectionHelper.ReadStaticAttributes<AgeType, NativeDataTransConvertAgeUnitAttribute>(typeof(AgeType));
        static Dictionary<InstrumentType, NativeDataTransInstrumentTypeAttribute> instrumentTypeMap
          = ReflectionHelper.ReadStaticAttributes<InstrumentType, NativeDataTransInstrumentTypeAttribute>(typeof(InstrumentType));
        static Dictionary<BloodMode, NativeDataTransConvertBloodModeAttribute> bloodModeMap
          = ReflectionHelper.ReadStaticAttributes<BloodMode, NativeDataTransConvertBloodModeAttribute>(typeof(BloodMode));
        static Dictionary<SampleMode, NativeDataTransConvertSampleModeAttribute> sampleModeMap
          = ReflectionHelper.ReadStaticAttributes<SampleMode, NativeDataTransConvertSampleModeAttribute>(typeof(SampleMode));
        /// <summary>
        /// Keyed by parameter name rather than by enum value. FillParameters for the blood event
        /// uses this map to find which native struct field holds each named parameter for a given
        /// group.
        /// </summary>
        static Dictionary<string, NativeDataTransConvertParameterAttribute> paramMap
          = ReflectionHelper.ReadStaticAttributes<string, NativeDataTransConvertParameterAttribute>(typeof(ParaNameWords));
        /// <summary>
        /// Read from the same ParaNameWords source as paramMap but with a different attribute.
        /// GetNativeHCPParamName is the only reader, and it returns the attribute's NativeParam
        /// text.
        /// </summary>
        static Dictionary<string, NativeHCPConvertParameterAttribute> hcpParamMap
            = ReflectionHelper.ReadStaticAttributes<string, NativeHCPConvertParameterAttribute>(typeof(ParaNameWords));
        static Dictionary<QCType, NativeDataTransConvertQcTypeAttribute> qctypeMap
          = ReflectionHelper.ReadStaticAttributes<QCType, NativeDataTransConvertQcTypeAttribute>(typeof(QCType));
        /// <summary>
        /// Maps parameter names to the native query-parameter type. ToParamId searches it in
        /// reverse, from native type to name.
        /// </summary>
        static Dictionary<string, NativeDataTransConvertQueryParamTypeAttribute> queryParamMap
          = ReflectionHelper.ReadStaticAttributes<string, NativeDataTransConvertQueryParamTypeAttribute>(typeof(ParaNameWords));
        static Dictionary<ParaVersion, NativeDataTransConvertSampleConfigTypeAttribute> paraVersionMap
          = ReflectionHelper.ReadStaticAttributes<ParaVersion, NativeDataTransConvertSampleConfigTypeAttribute>(typeof(ParaVersion));
        /// <summary>
        /// alertMap supplies, for each alert, the list of native CRP alert indices that raise it.
        /// Both GetAbnormalAlarm and ToAlarm read it. commonAlertsMap below answers the reverse
        /// question, which alert a single native AbnormalType stands for.
        /// </summary>
        static Dictionary<AbnormalAlert, NativeDataTransConvertAlertAttribute> alertMap
          = ReflectionHelper.ReadStaticAttributes<AbnormalAlert, NativeDataTransConvertAlertAttribute>(typeof(AbnormalAlert));
        static Dictionary<ReagentType, NativeDataTransConvertReagentTypeAttribute> reagentTypeMap
          = ReflectionHelper.ReadStaticAttributes<ReagentType, NativeDataTransConvertReagentTypeAttribute>(typeof(ReagentType));
        static Dictionary<ParamFlag, NativeCommportConvertParamFlagAttribute> paramFlagMap
          = ReflectionHelper.ReadStaticAttributes<ParamFlag, NativeCommportConvertParamFlagAttribute>(typeof(ParamFlag));
        static Dictionary<AbnormalAlert, NativeDataTransCommonAlertAttribute> commonAlertsMap
          = ReflectionHelper.ReadStaticAttributes<AbnormalAlert, NativeDataTransCommonAlertAttribute>(typeof(AbnormalAlert));
        static Dictionary<DimensionType, NativeDataTransConvertDimessionAttribute> dimensionMap
            = ReflectionHelper.ReadStaticAttributes<DimensionType, NativeDataTransConvertDimessionAttribute>(typeof(DimensionType));
        static Dictionary<ChromatoPeakType, NativeDataTransChromatoPeekTypeAttribute> chromatoGraphMap
            = ReflectionHelper.ReadStaticAttributes<ChromatoPeakType, NativeDataTransChromatoPeekTypeAttribute>(typeof(ChromatoPeakType));
        #endregion

        #region initialize nonStatic field and converters
        /// <summary>
        /// Display texts that ConvertParamValue returns in place of numeric sentinels. Every
        /// parameter builder in this class produces them, so a consumer compares against these
        /// constants rather than against the raw numbers.
        /// </summary>
        public const string InvalidParamValueText = "****";
        public const String highLinearityParamValueText = "++++";
        public const String lowLinearityParamValueText = "----";

        /// <summary>
        /// The list order decides which channel FillAnalyzeInfo reports when several are set. It
        /// scans from CHANNEL1 to CHANNEL4 and takes the first one present. saaCountChannels below
        /// does the same for the two SAA channels.
        /// </summary>
        static List<DataTransNativeMethods.ChannelType> crpCountChannels = new List<DataTransNativeMethods.ChannelType> { DataTransNativeMethods.ChannelType.CHANNEL1, DataTransNativeMethods.ChannelType.CHANNEL2,  DataTransNativeMethods.ChannelType.CHANNEL3, DataTransNativeMethods.ChannelType.CHANNEL4};
        static List<DataTransNativeMethods.ChannelType> saaCountChannels = new List<DataTransNativeMethods.ChannelType> { DataTransNativeMethods.ChannelType.SAACHANNEL1, DataTransNativeMethods.ChannelType.SAACHANNEL2};
        #endregion
        #region convert common alert
        /// <summary>
        /// Reverse lookup over commonAlertsMap. An unmapped native alert yields
        /// AbnormalAlert.Invalid, and FillAlarm, FillAlarms, FillA1cAlarms and ToQflag all filter
        /// that value out.
        /// </summary>
        public static AbnormalAlert ToAbnormalAlert(this DataTransNativeMethods.AbnormalType nativeAlert)
        {
            foreach (AbnormalAlert alert in commonAlertsMap.Keys)
            {
                if (commonAlertsMap[alert].NativeAlert == nativeAlert)
                    return alert;
            }
            return AbnormalAlert.Invalid;
        }
        #endregion

        #region convert param version
        /// <summary>
        /// An unmatched native config type falls back to a fixed default version without logging.
        /// FillAnalyzeInfo for the blood event then derives the instrument type from that version,
        /// so a wrong native value shows up as a plausible but wrong instrument rather than an
        /// error.
        /// </summary>
        public static ParaVersion ToParaVersion(DataTransNativeMethods.SampleConfigType nativeType)
        {
            foreach (ParaVersion type in paraVersionMap.Keys)
            {
                if (paraVersionMap[type].NativeType == nativeType)
                    return type;
            }
            return ParaVersion.BC6800ParaV1;
        }
        #endregion

        #region convert param to native param id
        /// <summary>
        /// Returns the parameter name whose attribute carries this native query type. An unmapped
        /// type is logged and returns string.Empty, so callers have to check for an empty name.
        /// </summary>
        public static string ToParamId(DataTransNativeMethods.IvdQueryParamType type)
        {
            foreach (string paramName in queryParamMap.Keys)
            {
                if (queryParamMap[paramName].NativeType == type)
                    return paramName;
            }
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConverter.ToParamId:fail, type is {0}.",type);
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Unlike the other lookups, this one has no fallback value: an unmatched native QC type
        /// throws InvalidOperationException. FillQualityInfo and the CRP QC converter both call it.
        /// Only the CRP converter catches the exception.
        /// </summary>
        public static QCType ToQCType(DataTransNativeMethods.QcType type)
        {
            foreach (QCType qcType in qctypeMap.Keys)
            {
                if (qctypeMap[qcType].NativeQCType == type)
                    return qcType;
            }
            throw new InvalidOperationException("Failed to match qc type.");
        }
        #region convert age type

        /// <summary>
        /// Maps a domain age unit to the native unit through ageUnitMap. A unit with no entry is
        /// logged and returns default(AgeUnit), the enum's zero value, so the caller gets a
        /// valid-looking unit instead of an error. ToWorksheetInfoEx and ToNativePatientInfo both
        /// rely on this.
        /// </summary>
        public static DataTransNativeMethods.AgeUnit ToNativeAgeUnit(AgeType unit)
        {
            bool containsMatchingKey = ageUnitMap.ContainsKey(unit);
            NativeDataTransConvertAgeUnitAttribute attribute = containsMatchingKey ? ageUnitMap[unit] : null;
            if (attribute == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToNativeAgeUnit:error, failed to find map entry, unit is {0}, containsAttribute is {1}, attribute is {2}.",unit, containsMatchingKey, attribute);
                return default(DataTransNativeMethods.AgeUnit);
            }

            return attribute.NativeUnit;
        }

        /// <summary>
        /// ContainsValue relies on Attribute equality, which compares field values, so a freshly
        /// built attribute matches the mapped one. An unmapped unit is logged and becomes
        /// AgeType.None.
        /// </summary>
        public static AgeType ToAgeType(this DataTransNativeMethods.AgeUnit unit)
        {
            bool containsMatchingValue = ageUnitMap.ContainsValue(new NativeDataTransConvertAgeUnitAttribute(unit));
            if (!containsMatchingValue)
            {
                GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToAgeType:error, failed to find map entry, unit is {0}", unit);
            }

            AgeType ageType = containsMatchingValue ? ageUnitMap.First(a => a.Value.NativeUnit == unit).Key : AgeType.None;
            return ageType;
        }
        #endregion

        /// <summary>
        /// Linear search of instrumentTypeMap. InstrumentType.None, after a log line, stands for an
        /// unknown instrument. ToMulModeResult, ToResult and ToAnalyzerA1cResult then fail every
        /// serial-group test for that value and return null.
        /// </summary>
        public static InstrumentType ToInstrumentType(this DataTransNativeMethods.InstrumentType nativeType)
        {
            foreach (InstrumentType type in instrumentTypeMap.Keys)
            {
                if (instrumentTypeMap[type].NativeType == nativeType)
                    return type;
            }

            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConverter.ToInstrumentType:error, nativeType is {0}.", nativeType);
            return InstrumentType.None;
        }

        /// <summary>
        /// Same search-and-fallback pattern as ToInstrumentType. An unmapped native sample mode is
        /// logged and becomes SampleMode.None.
        /// </summary>
        public static SampleMode ToSampleMode(this DataTransNativeMethods.SampleMode nativeMode)
        {
            foreach (SampleMode mode in sampleModeMap.Keys)
            {
                if (sampleModeMap[mode].NativeMode == nativeMode)
                    return mode;
            }

            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvert.ToSampleMode:error, nativeMode is {0}.", nativeMode);
            return SampleMode.None;
        }

        /// <summary>
        /// Map-based blood-mode conversion used by the FillAnalyzeInfo methods. ToInnerBloodMode
        /// below does the same job with a hard-coded switch and does not log.
        /// </summary>
        public static BloodMode ToBloodMode(this DataTransNativeMethods.BloodMode nativeMode)
        {
            foreach (BloodMode mode in bloodModeMap.Keys)
            {
                if (bloodModeMap[mode].NativeMode == nativeMode)
                    return mode;
            }

            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConverter.ToBloodMode:error, failed to find map entry, nativeMode is {0}.", nativeMode);
            return BloodMode.None;
        }
        /// <summary>
        /// Returns ReagentType.REAGENTTYPE_INVALID for unmapped native types. ToReagent uses that
        /// value to drop the reagent entirely.
        /// </summary>
        public static ReagentType ToReagentType(this DataTransNativeMethods.ReagentType nativeType)
        {
            foreach (ReagentType type in reagentTypeMap.Keys)
            {
                if (reagentTypeMap[type].NativeType == nativeType)
                    return type;
            }

            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvert.ToReagentType:error, nativeType is {0}.", nativeType);
            return ReagentType.REAGENTTYPE_INVALID;
        }
        /// <summary>
        /// Converts one scatter axis type. ToScatter calls it for every dimension of a scattergram,
        /// and unknown axes become DimensionType.Invalid.
        /// </summary>
        public static DimensionType ToDimensionType(this DataTransNativeMethods.SCATTER_DIMENSION_TYPE nativeDimension)
        {
            foreach (DimensionType dimension in dimensionMap.Keys)
            {
                if (dimensionMap[dimension].NativeDimension == nativeDimension)
                    return dimension;
            }

            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvert.ToDimensionType:error, nativeDimension is {0}.", nativeDimension);
            return DimensionType.Invalid;
        }
        /// <summary>
        /// Converts the peak type of one chromatogram peak for ToChromato. Unmapped types are
        /// logged and become ChromatoPeakType.Invalid, but the peak itself is still kept.
        /// </summary>
        public static ChromatoPeakType ToChromatoPeekType(this DataTransNativeMethods.ChromatoPeekType nativeType)
        {
            foreach (ChromatoPeakType type in chromatoGraphMap.Keys)
            {
                if (chromatoGraphMap[type].NativeType == nativeType)
                    return type;
            }

            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvert.ToChromatoPeekType:error, nativeType is {0}.", nativeType);
            return ChromatoPeakType.Invalid;
        }

        #region common native data trans convert
        /// <summary>
        /// Builds the domain query for a native worksheet query. Both arguments are required. Tube
        /// position values outside the accepted ranges become null, so later code can tell "no
        /// position" apart from a real slot.
        /// </summary>
        public static AnalyzerQuery ToAnalyzerQuery(this DataCenterHandleQueryWorkSheetRequest request, String instrumentName)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (instrumentName == null)
            {
                throw new ArgumentNullException("instrumentName");
            }

            ItemType sampleItemType = request.SampleItemType.ToItemType();
            CommportGenericNativeDefine.TubePosition position = request.Position;
            // Shelf 0 is a real shelf, while tube 0 means no tube. For example, Shelfno 0 with
            // Tubeno 0 gives ShelfNo 0 and TubeNo null, and Shelfno -1 with Tubeno 3 gives ShelfNo
            // null and TubeNo 3.
            AnalyzerQuery query = new AnalyzerQuery(request.SampleId, null, sampleItemType, request.SerialNo, instrumentName)
            {
                ShelfNo = position.Shelfno >= 0 ? (int?)position.Shelfno : null,
                TubeNo = position.Tubeno > 0 ? (int?)position.Tubeno : null,
                ShelfCode = position.ShelfCode,
                RackIdentifier = position.RackIdentifier,
                QueryByTubePosition = request.ByTubePosition
            };

            return query;
        }

        /// <summary>
        /// Builds the native reply to a worksheet query. Every reference argument must be non-null,
        /// even when isOk is false. The identity fields, SerialNo, Position, Extra1 and Extra2, are
        /// always echoed from the request so the native side can match reply to query.
        /// </summary>
        public static DataCenterHandleWorkSheetResponse ToNativeResponse(DataCenterHandleQueryWorkSheetRequest request, string sampleID, bool isOk,  string analyzeMode, bool needDilute, bool multiQuantity, SampleInfo sampleInfo, PatientInfo patientInfo)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (sampleID == null)
            {
                throw new ArgumentNullException("sampleID");
            }

            if (analyzeMode == null)
            {
                throw new ArgumentNullException("analyzeMode");
            }

            if (sampleInfo == null)
            {
                throw new ArgumentNullException("sampleInfo");
            }

            if (patientInfo == null)
            {
                throw new ArgumentNullException("patientInfo");
            }

            DataCenterHandleWorkSheetResponse response = new DataCenterHandleWorkSheetResponse();
            response.SampleId = sampleID;
            response.SerialNo = request.SerialNo;
            // The status is the only field that separates success from failure. A failed reply
            // still carries the sample id and tube position.
            response.St = isOk ? CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK : CommportGenericNativeDefine.CommonValue.COMMONVALUE_FAIL;
            response.TubePosition = request.Position;
            response.QueryExtra1 = request.Extra1;
            response.InnerID = request.Extra2;

            // Analyze mode, dilution, patient info and order details are filled only on success. A
            // FAIL reply leaves them at the response's defaults.
            if (isOk)
            {
                response.AnalyzeMode = analyzeMode.ToNativeAnalyzeMode();
                response.NeedDilute = needDilute;
                response.MultiQuantity = multiQuantity;

                DataTransNativeMethods.PatientInfo pi = ToNativePatientInfo(sampleInfo, patientInfo);
                // The create time is copied field by field from the sample's DateTime. Anything
                // below whole seconds is dropped, and the result overwrites the CreateTime that
                // ToNativePatientInfo left in pi.
                NativeDateTime commportCreateTime = new NativeDateTime();
                commportCreateTime.day = sampleInfo.CreateTime.Day;
                commportCreateTime.hour = sampleInfo.CreateTime.Hour;
                commportCreateTime.minute = sampleInfo.CreateTime.Minute;
                commportCreateTime.second = sampleInfo.CreateTime.Second;
                commportCreateTime.month = sampleInfo.CreateTime.Month;
                commportCreateTime.year = sampleInfo.CreateTime.Year;
                pi.CreateTime = commportCreateTime;

                response.PatientInfo = pi;
                response.SampleOrderNo = sampleInfo.SerialNumber;
                response.SampleEmergencyState = sampleInfo.EmergencyState.ToNativeEmergencyState();
            }

            return response;
        }

        /// <summary>
        /// Switch-based mapping of the four native blood modes. Any other native value returns
        /// BloodMode.None. ToTubeOrderData uses this instead of the map-based ToBloodMode.
        /// </summary>
        public static BloodMode ToInnerBloodMode(DataTransNativeMethods.BloodMode bloodMode)
        {
            var retMode = BloodMode.None;
            switch (bloodMode)
            {
                case DataTransNativeMethods.BloodMode.BLOODMODE_WB:
                    retMode = BloodMode.WholeBlood;
                    break;
                case DataTransNativeMethods.BloodMode.BLOODMODE_PD:
                    retMode = BloodMode.Prediluent;
                    break;
                case DataTransNativeMethods.BloodMode.BLOODMODE_BD:
                    retMode = BloodMode.BodyFluid;
                    break;
                case DataTransNativeMethods.BloodMode.BLOODMODE_MICROWB:
                    retMode = BloodMode.TinyWholeBlood;
                    break;

            }
            return retMode;
        }

        /// <summary>
        /// Inverse of ToInnerBloodMode. A domain mode outside the four listed, such as
        /// BloodMode.None, is returned as the native enum cast from -1, which the native side
        /// receives as a raw number.
        /// </summary>
        public static DataTransNativeMethods.BloodMode ToNetTransBloodMode(BloodMode bloodMode)
        {
            var retMode = (DataTransNativeMethods.BloodMode)(-1);
            switch (bloodMode)
            {
                case BloodMode.WholeBlood:
                    retMode = DataTransNativeMethods.BloodMode.BLOODMODE_WB;
                    break;
                case BloodMode.Prediluent:
                    retMode = DataTransNativeMethods.BloodMode.BLOODMODE_PD;
                    break;
                case BloodMode.BodyFluid:
                    retMode = DataTransNativeMethods.BloodMode.BLOODMODE_BD;
                    break;
                case BloodMode.TinyWholeBlood:
                    retMode = DataTransNativeMethods.BloodMode.BLOODMODE_MICROWB;
                    break;
            }
            return retMode;
        }

        /// <summary>
        /// Fills a native worksheet entry from tube order data. Optional domain values become
        /// native sentinels: a null age becomes -100000, null rack or tube numbers become -1, and a
        /// DateTime.MinValue create time becomes NativeDateTime.Empty. ToTubeOrderData reverses
        /// each of these.
        /// </summary>
        public static DataTransNativeMethods.WorksheetInfoEx ToWorksheetInfoEx(DataCenterHandleQueryWorkSheetMultiRequest request, TubeOrderData data)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            var worksheetInfoEx = new DataTransNativeMethods.WorksheetInfoEx();
            // The entry starts from the request's WorksheetCondition, so any native field not
            // assigned below keeps that value. The new instance created on the line before is
            // immediately replaced.
            worksheetInfoEx = request.WorksheetCondition;
            worksheetInfoEx.AnalyzeMode = data.AnalyseItems.ToNativeAnalyzeMode();
            worksheetInfoEx.BloodMode = ToNetTransBloodMode(data.BloodMode);
            worksheetInfoEx.CreateUser = data.CreateUser;
            worksheetInfoEx.Identifier = data.Identifier;
            worksheetInfoEx.OwnerName = data.PatientInfo.OwnerName;
            worksheetInfoEx.AnimalName = data.PatientInfo.PatientName;
            // Example of the round trip: Age null is written as -100000f. ToTubeOrderData then
            // sees a value below 0 and restores null, while an age of 2.5 travels as 2.5f in both
            // directions.
            worksheetInfoEx.Age = data.PatientInfo.Age == null ? -100000 : (float)data.PatientInfo.Age.Value;
            worksheetInfoEx.AgeType = ToNativeAgeUnit(data.PatientInfo.AgeType);
            worksheetInfoEx.Gender = data.PatientInfo.Gender;
            worksheetInfoEx.PatientSeriousNo = data.PatientInfo.PatientID;
            worksheetInfoEx.PatientType = data.PatientInfo.AnimalType;
            worksheetInfoEx.PatientSpecies = data.PatientInfo.AnimalSpecies;
            worksheetInfoEx.RackNO = data.RackNO == null ? -1 : data.RackNO.Value;
            worksheetInfoEx.TubeNO = data.TubeNO == null ? -1 : data.TubeNO.Value;
            worksheetInfoEx.SampleId = data.SampleID;
            worksheetInfoEx.CreateTime = data.CreateTime == DateTime.MinValue ? NativeDateTime.Empty : data.CreateTime.ToCommportNativeDateTime();
            worksheetInfoEx.DrawTime = data.SampleTime.ToCommportNativeDateTime();
            worksheetInfoEx.SendTime = data.SubmissionTime.ToCommportNativeDateTime();
            worksheetInfoEx.Sender = data.Submiter;
            // The state is cast by its numeric value, so the two TubeOrderState enums must keep
            // matching numbers. ToTubeOrderData casts back the same way.
            worksheetInfoEx.TubeOrderState = (DataTransNativeMethods.TubeOrderState)data.TubeOrderState;
            return worksheetInfoEx;
        }

        /// <summary>
        /// Reverse of ToWorksheetInfoEx. Native "*" placeholders become empty strings, and negative
        /// age, rack and tube values become null. AnalyzeMode goes through a ToNativeAnalyzeMode
        /// extension whose behaviour is not shown in this file.
        /// </summary>
        public static TubeOrderData ToTubeOrderData(DataTransNativeMethods.WorksheetInfoEx data)
        {
            var tubeOrderData = new TubeOrderData(data.Identifier);
            tubeOrderData.AnalyseItems = data.AnalyzeMode.ToNativeAnalyzeMode();
            GenericLogger<TraceLogger>.RecordInfo("ToTubeOrderData:data.BloodMode-{0}, value:{1}", data.BloodMode, (int)data.BloodMode);
            tubeOrderData.BloodMode = ToInnerBloodMode(data.BloodMode);
            // Only the exact text "*" is treated as empty. Any other text, including whitespace,
            // is kept as it stands. This check is applied to CreateUser, OwnerName, AnimalName,
            // Gender, SampleId and Sender, but not to the species, type or patient number fields.
            tubeOrderData.CreateUser = data.CreateUser == "*" ? string.Empty : data.CreateUser;
            tubeOrderData.PatientInfo = new PatientBasicInfo();
            tubeOrderData.PatientInfo.OwnerName = data.OwnerName == "*" ? string.Empty : data.OwnerName;
            tubeOrderData.PatientInfo.PatientName = data.AnimalName == "*" ? string.Empty : data.AnimalName;
            // Any negative age counts as missing, not only the -100000 sentinel. For example, -1
            // also becomes null, and 0 stays 0.
            tubeOrderData.PatientInfo.Age = data.Age < 0 ? null : (double?)data.Age;
            tubeOrderData.PatientInfo.AgeType = data.AgeType.ToAgeType();
            tubeOrderData.PatientInfo.Gender = data.Gender == "*" ? string.Empty : data.Gender;
            tubeOrderData.PatientInfo.AnimalSpecies = data.PatientSpecies;
            tubeOrderData.PatientInfo.AnimalType = data.PatientType;
            tubeOrderData.PatientInfo.PatientID = data.PatientSeriousNo;
            tubeOrderData.RackNO = data.RackNO < 0 ? null : (int?)data.RackNO;
            tubeOrderData.TubeNO = data.TubeNO < 0 ? null : (int?)data.TubeNO;
            tubeOrderData.SampleID = data.SampleId == "*" ? string.Empty : data.SampleId;
            // NativeDateTime.Empty is mapped back to DateTime.MinValue, the same marker
            // ToWorksheetInfoEx reads for "no create time". The two other times go through
            // ToNullableDateTime instead.
            tubeOrderData.CreateTime = data.CreateTime == NativeDateTime.Empty ? DateTime.MinValue : data.CreateTime.ToDateTime();
            tubeOrderData.SampleTime = data.DrawTime.ToNullableDateTime();
            tubeOrderData.SubmissionTime = data.SendTime.ToNullableDateTime();
            tubeOrderData.Submiter = data.Sender == "*" ? string.Empty : data.Sender;
            tubeOrderData.TubeOrderState = (TubeOrderState)data.TubeOrderState;
            return tubeOrderData;
        }


        /// <summary>
        /// Builds the acknowledgement for a parameter query. ParamCount is set from the same list
        /// that becomes ParamArray, so the two always agree. results must not be null, and request
        /// is copied field by field.
        /// </summary>
        public static DataTransNativeMethods.AckQueryparam ToNativeAckQueryparam(DataTransNativeMethods.CmdQueryparamresult request, List<DataTransNativeMethods.QueryCtrParam> results, bool isOk)
        {
            if (results == null)
            {
                throw new ArgumentNullException("results");
            }
            DataTransNativeMethods.AckQueryparam analyzeData = DataTransNativeMethods.AckQueryparam.Empty;
            analyzeData.CtrlName = request.CtrlName;
            analyzeData.SampleId = request.SampleId;
            analyzeData.Serialno = request.Serialno;
            analyzeData.ParamCount = results.Count;
            analyzeData.ParamArray = results.ToArray();
            analyzeData.St = isOk ? CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK : CommportGenericNativeDefine.CommonValue.COMMONVALUE_FAIL;

            return analyzeData;
        }

        /// <summary>
        /// Packs domain sample and patient info into the native patient struct, starting from
        /// PatientInfo.Empty so unassigned fields keep their empty values. Both arguments are
        /// required. ToNativeResponse then overwrites CreateTime on the returned value.
        /// </summary>
        public static DataTransNativeMethods.PatientInfo ToNativePatientInfo(SampleInfo si, PatientInfo pi)
        {
            if (si == null)
            {
                throw new ArgumentNullException("si");
            }

            if (pi == null)
            {
                throw new ArgumentNullException("pi");
            }

            DataTransNativeMethods.PatientInfo nativePi = DataTransNativeMethods.PatientInfo.Empty;

            nativePi.PatientType = pi.PatientType;
            nativePi.PatientSeriousNo = pi.PatientID;
            nativePi.PatientName = pi.PatientName;
            nativePi.PatientLastName = pi.PatientLastName;
            nativePi.SexType = pi.Gender;
            nativePi.Birthday = pi.Birthday.ToCommportNativeDateTime();
            // A null age is sent as the -100000 sentinel that ToPatientInfo recognises on the way
            // back.
            nativePi.Age = (float)(pi.Age ?? -100000);
            nativePi.AgeType = ToNativeAgeUnit(pi.AgeType);
            nativePi.ReferenceGropup = si.RefGroup;
            nativePi.ChargeType = pi.ChargeType;
            nativePi.Department = pi.Department;
            nativePi.BedNo = pi.BedNo;
            nativePi.SampleType = si.ItemType.ToNativeItemType();
            nativePi.DrawTime = si.SampleTime.ToCommportNativeDateTime();
            nativePi.SendTime = si.SubmissionTime.ToCommportNativeDateTime();
            nativePi.Sender = si.Submiter;
            nativePi.OwnerName = pi.OwnerName;
            nativePi.AnimalType = pi.AnimalType;
            nativePi.AnimalSpecies = pi.AnimalSpecies;
            // A missing animal type index is sent as 0.
            nativePi.AnimalSpeciesIndex = pi.AnimalTypeIndex.GetValueOrDefault();
            nativePi.GenderIDSName = pi.GenderIDSName;

            return nativePi;
        }

        /// <summary>
        /// Unpacks the native patient struct into existing sample and patient objects. si must be
        /// non-null. The ref parameters are assigned through, not replaced. In ToResult,
        /// FillSampleInfo runs afterwards and overwrites some of the sample fields set here.
        /// </summary>
        public static void ToPatientInfo(this DataTransNativeMethods.PatientInfo nativePatientInfo, ref SampleInfo si, ref PatientInfo patientInfo)
        {
            if (si == null)
            {
                throw new ArgumentNullException("si");
            }

            patientInfo.PatientType = nativePatientInfo.PatientType;
            patientInfo.PatientID = nativePatientInfo.PatientSeriousNo;
            patientInfo.PatientName = nativePatientInfo.PatientName;
            patientInfo.PatientLastName = nativePatientInfo.PatientLastName;
            patientInfo.Gender = nativePatientInfo.SexType;
            patientInfo.Birthday = nativePatientInfo.Birthday.ToNullableDateTime();
            // Floats cannot be compared exactly, so the age counts as the -100000 sentinel when it
            // lies within 1e-6 of it. That case yields null, and every other value is widened to
            // double.
            patientInfo.Age = Math.Abs(nativePatientInfo.Age - (-100000)) < 1e-6 ? (double?)null : nativePatientInfo.Age;
            patientInfo.AgeType = nativePatientInfo.AgeType.ToAgeType();
            patientInfo.ChargeType = nativePatientInfo.ChargeType;
            patientInfo.Department = nativePatientInfo.Department;
            patientInfo.BedNo = nativePatientInfo.BedNo;
            patientInfo.OwnerName = nativePatientInfo.OwnerName;
            // The native animal type can carry an index after a caret. For example, "X^3" gives
            // AnimalType "X" and AnimalTypeIndex 3. With no caret, the index is left untouched. A
            // non-numeric suffix makes Convert.ToInt32 throw FormatException.
            var splitedValue = nativePatientInfo.AnimalType.Split('^');
            patientInfo.AnimalType = splitedValue[0];
            if(splitedValue.Length > 1)
            {
                patientInfo.AnimalTypeIndex = Convert.ToInt32(splitedValue[1]);
            }
            patientInfo.AnimalSpecies = nativePatientInfo.AnimalSpecies;

            // Same caret convention for the reference group, giving RefGroup and RefGroupIndex.
            splitedValue = nativePatientInfo.ReferenceGropup.Split('^');
            si.RefGroup = splitedValue[0];
            if (splitedValue.Length > 1)
            {
                si.RefGroupIndex = Convert.ToInt32(splitedValue[1]);
            }
            si.ItemType = nativePatientInfo.SampleType.ToItemType();
            si.SampleTime = nativePatientInfo.DrawTime.ToNullableDateTime();
            si.SubmissionTime = nativePatientInfo.SendTime.ToNullableDateTime();
            si.Submiter = nativePatientInfo.Sender;
        }
        
        /// <summary>
        /// Builds a full AnalyzerResult from the older blood count event. Patient, audit and
        /// formatting objects stay empty, and only sample, analyse, parameter, alarm and graph data
        /// come from the event. Each native sub-struct is copied to a local first so it can be
        /// passed by ref.
        /// </summary>
        public static AnalyzerResult ToAnalyzerResult(this DataTransNativeMethods.EvtBloodCtr ctr)
        {
            AnalyseInfo aiInfo = new AnalyseInfo();
            SampleInfo si = new SampleInfo();
            PatientInfo pi = new PatientInfo();
            ReportAuditInfo ra = new ReportAuditInfo();
            Parameters ps = new Parameters();
            AbnormalAlarm alarm = new AbnormalAlarm();
            GraphData gd = new GraphData();
            AnalyzerResultFormattingParam fp = new AnalyzerResultFormattingParam();
            DataTransNativeMethods.CtrInfo ctrInfo = ctr.info;
            DataTransNativeMethods.CtrAlert ctrAlerts = ctr.alerts;
            DataTransNativeMethods.CtrGraph rbcHist = ctr.rbcHistoData;
            DataTransNativeMethods.CtrGraph pltHist = ctr.pltHistoData;
            DataTransNativeMethods.AlgoScatterData diffScatter = ctr.diffScatter;
            DataTransNativeMethods.AlgoScatterData basoScatter = ctr.basoScatter;
            DataTransNativeMethods.AlgoScatterData nrbcScatter = ctr.nrbcScatter;
            DataTransNativeMethods.AlgoScatterData retScatter = ctr.retScatter;
            DataTransNativeMethods.CtrOther other = ctr.other;

            FillSampleInfo(si, ref ctrInfo);
            FillAnalyzeInfo(aiInfo, ref ctr);
            // Reagent-overdue and temperature-alarm states apply to the whole run, so they are
            // computed once here and ORed into every parameter's flag below.
            ParamFlag overallFlag = GetOverallParamFlag(ref ctrInfo);

            // The order of the four groups matters. FillParameters skips a name that is already
            // present, so a parameter found in both the report and research groups keeps its
            // report value.
            FillParameters(ps, NativeDataTransConvertParameterGroup.CtrReport, ctr.reportParas, overallFlag);
            FillParameters(ps, NativeDataTransConvertParameterGroup.CtrResearch, ctr.researchParas, overallFlag);
            FillParameters(ps, NativeDataTransConvertParameterGroup.CtrBfReport, ctr.bfreportParas, overallFlag);
            FillParameters(ps, NativeDataTransConvertParameterGroup.CtrBfResearch, ctr.bfresearchParas, overallFlag);

            FillAlarm(alarm, ref ctrAlerts);

            gd.RbcHist = ToRbcHistogram(ref rbcHist, ref other);
            gd.PltHist = ToPltHistogram(ref pltHist, ref other);
            gd.DiffScatter = ToScattergram(ref diffScatter);
            gd.BasoScatter = ToScattergram(ref basoScatter);
            gd.NrbcScatter = ToScattergram(ref nrbcScatter);
            gd.RetScatter = ToScattergram(ref retScatter);
            // The flags are cloned, so the graph data does not share the array held in the native
            // struct.
            gd.ScatterHiddenFlags = (byte[])other.Flags.Clone();

            return new AnalyzerResult(aiInfo, si, pi, ra, ps, alarm, gd, fp, new SampleExpandInfo());
        }
        /// <summary>
        /// Dispatches a common count event by instrument serial group. The first set of groups gets
        /// a single AnalyzerResult from ToResult. The BC75 serial group gets an AnalyzerResults
        /// combining blood, SAA and CRP parts. Any other instrument is logged and gives null, so
        /// callers have to handle three return shapes.
        /// </summary>
        public static object ToMulModeResult(this DataTransNativeMethods.EvtCommonCtr ctr)
        {
            DataTransNativeMethods.InstrumentType nativeInstrumentType = ctr.Info.IvdType;
            var instrumentType = nativeInstrumentType.ToInstrumentType();
            if (InstrumentSerials.BC60Serial.HasInstrument(instrumentType)
                || InstrumentSerials.BC60RVetSerial.HasInstrument(instrumentType)
                || InstrumentSerials.BC68PlusSerial.HasInstrument(instrumentType)
                || InstrumentSerials.BC5000VetSerial.HasInstrument(instrumentType)
                || InstrumentSerials.BC75RVetSerial.HasInstrument(instrumentType)
                )
            {
                return ctr.ToResult();
            }
                
            // In the combined path, each part is added only if it produced at least one parameter.
            // An event without SAA parameters therefore yields no SAA entry. CreateMulModeResult
            // adds the CRP part the same way.
            if (InstrumentSerials.BC75Serial.HasInstrument(instrumentType))
            {
                var mulModeResults = new List<AnalyzerResultBase>();
                var bloodResult = (AnalyzerResult)ctr.ToResult();
                if (bloodResult.TestParameters.Count != 0)
                {
                    mulModeResults.Add(bloodResult);
                }
                var saaResult = (AnalyzerSaaResult)ctr.ToSaaResult();
                if (saaResult.Parameters.Count != 0)
                {
                    mulModeResults.Add(saaResult);
                }
                AnalyzerResults results = ctr.CreateMulModeResult(mulModeResults, instrumentType);
                return results;
            }
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToMulModeResult:unsupported instrument, nativeInstrumentType is {0}.", nativeInstrumentType);
            return null;
        }

        /// <summary>
        /// Adds the CRP part to the list when it has parameters, then builds the combined result.
        /// Time, serial number, instrument name and tube position all come from the CRP analyse
        /// info, even when the CRP part itself was left out. The patient info is a fresh empty
        /// object. A null list is replaced with an empty one.
        /// </summary>
        private static AnalyzerResults CreateMulModeResult(this DataTransNativeMethods.EvtCommonCtr ctr, List<AnalyzerResultBase> mulModeResults, InstrumentType instrumentType)
        {
            if (mulModeResults == null)
            {
                mulModeResults = new List<AnalyzerResultBase>();
            }
            DataTransNativeMethods.CommonCtrInfo ctrInfo = ctr.Info;
            DataTransNativeMethods.CommonCtrReagentInfo ctrReagentInfo = ctr.Reagent;
            DataTransNativeMethods.CommonCtrParam ctrParam = ctr.Param;
            DataTransNativeMethods.CommonCtrAlert ctrAlert = ctr.Alert;
            DataTransNativeMethods.CommonCtrQFlag ctrFlag = ctr.Flag;
            SampleInfo sampleInfo = new SampleInfo();
            Parameters testParameters = new Parameters();
            CrpAnalyseInfo crpAnalyseInfo = new CrpAnalyseInfo();
            AbnormalAlarm abnormalAlarm = new AbnormalAlarm();

            FillSampleInfo(sampleInfo, ref ctrInfo);
            FillAnalyzeInfo(crpAnalyseInfo, ref ctrInfo, ref ctrReagentInfo, FillResultType.CRP);
            FillParameters(testParameters, ref ctrParam, FillResultType.CRP);
            FillAlarms(abnormalAlarm, ref ctrAlert, ref ctrFlag, FillResultType.CRP);
            AnalyzerCrpResult analyzerCrpResult = new AnalyzerCrpResult(sampleInfo, testParameters, abnormalAlarm, crpAnalyseInfo);
            if (analyzerCrpResult.Parameters.Count != 0)
            {
                mulModeResults.Add(analyzerCrpResult);
            }
            // The joined mode string is taken from whichever parts ended up in the list, so it has
            // to be computed after the CRP part has been added.
            String analyzeMode = FillMulModeResultMode(mulModeResults);

            AnalyzerResults results = new AnalyzerResults(mulModeResults, sampleInfo, new PatientInfo(), crpAnalyseInfo.AnalyseTime, 
                crpAnalyseInfo.InstrumentSerialNo, instrumentType, analyzeMode, crpAnalyseInfo.InstrumentName, crpAnalyseInfo.TubePosition);

            return results;
        }

        /// <summary>
        /// Builds a blood-routine AnalyzerResult from the common count event. Only instruments in
        /// BloodRoutineSerial are handled, and others are logged and give null. isBC68PlusResult is
        /// passed on as the hasGrid switch for scattergram construction.
        /// </summary>
        public static object ToResult(this DataTransNativeMethods.EvtCommonCtr ctr)
        {
            DataTransNativeMethods.CommonCtrInfo ctrInfo = ctr.Info;
            DataTransNativeMethods.CommonCtrReagentInfo ctrReagentInfo = ctr.Reagent;
            DataTransNativeMethods.CommonCtrParam ctrParam = ctr.Param;
            DataTransNativeMethods.CommonCtrAlert ctrAlert = ctr.Alert;
            DataTransNativeMethods.CommonCtrQFlag ctrFlag = ctr.Flag;
            DataTransNativeMethods.CommonCtrHisto ctrHisto = ctr.Histo;
            DataTransNativeMethods.CommonCtrScatterInfo ctrScatters = ctr.Scatter;
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToResult:CommonCtrAlert： count={0} alert={1}.", ctrAlert.ValidCount, ctrAlert.Flags);
            DataTransNativeMethods.InstrumentType nativeInstrumentType = ctrInfo.IvdType;
            var instrumentType = nativeInstrumentType.ToInstrumentType();
            var isBC68PlusResult = InstrumentSerials.BC68PlusSerial.HasInstrument(instrumentType);

            if (InstrumentSerials.BloodRoutineSerial.HasInstrument(instrumentType))
            {
                SampleInfo sampleInfo = new SampleInfo();
                AnalyseInfo analyzeInfo = new AnalyseInfo();
                Parameters testParameters = new Parameters();
                AbnormalAlarm abnormalAlarm = new AbnormalAlarm();
                GraphData graphData = new GraphData();
                PatientInfo patientInfo = new PatientInfo();

                // Patient info is unpacked only when the native flag is exactly 1. Otherwise
                // sample and patient start empty.
                if (ctr.PatientInfoFlag == 1)
                {
                    ctr.PatientInfo.ToPatientInfo(ref sampleInfo, ref patientInfo);
                }

                // Runs after ToPatientInfo on purpose. FillSampleInfo overwrites SampleID,
                // ItemType, RefGroup and CreateTime, so the RefGroup split from the patient struct
                // is replaced while the RefGroupIndex it set survives.
                FillSampleInfo(sampleInfo, ref ctrInfo);
                FillAnalyzeInfo(analyzeInfo, ref ctrInfo, ref ctrReagentInfo, FillResultType.BloodRoutine);
                FillParameters(testParameters, ref ctrParam, FillResultType.BloodRoutine);
                FillAlarms(abnormalAlarm, ref ctrAlert, ref ctrFlag, FillResultType.BloodRoutine);
                FillGraph(graphData, ref ctrHisto, ref ctrScatters, isBC68PlusResult);
                return new AnalyzerResult{ SampleInfo = sampleInfo, PatientInfo = patientInfo, AnalyzeInfo = analyzeInfo, TestParameters = testParameters,
                    Alarms = abnormalAlarm, GraphData = graphData};
            }
            
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToResult:unsupported instrument, nativeInstrumentType is {0}.", nativeInstrumentType);
            return null;
        }
        
        /// <summary>
        /// Builds the SAA part from the same common event as ToResult. Unlike ToResult, it does no
        /// instrument check. Parameters, alarms and the count channel are filtered to the SAA group
        /// by the shared Fill methods.
        /// </summary>
        public static object ToSaaResult(this DataTransNativeMethods.EvtCommonCtr ctr)
        {
            DataTransNativeMethods.CommonCtrInfo ctrInfo = ctr.Info;
            DataTransNativeMethods.CommonCtrReagentInfo ctrReagentInfo = ctr.Reagent;
            DataTransNativeMethods.CommonCtrParam ctrParam = ctr.Param;
            DataTransNativeMethods.CommonCtrAlert ctrAlert = ctr.Alert;
            DataTransNativeMethods.CommonCtrQFlag ctrFlag = ctr.Flag;
            SampleInfo sampleInfo = new SampleInfo();
            Parameters testParameters = new Parameters();
            AnalyseInfo analyzeInfo = new AnalyseInfo();
            AbnormalAlarm abnormalAlarm = new AbnormalAlarm();

            FillSampleInfo(sampleInfo, ref ctrInfo);
            FillAnalyzeInfo(analyzeInfo, ref ctrInfo, ref ctrReagentInfo, FillResultType.SAA);
            FillParameters(testParameters, ref ctrParam, FillResultType.SAA);
            FillAlarms(abnormalAlarm, ref ctrAlert, ref ctrFlag, FillResultType.SAA);

            AnalyzerSaaResult result = new AnalyzerSaaResult(sampleInfo, testParameters, abnormalAlarm, analyzeInfo);

            return result;
        }

        /// <summary>
        /// QC result for the common QC event. It returns one QCResultInfo per native channel, keyed
        /// by count channel. The return type is object, unlike the blood QC overload.
        /// </summary>
        public static object ToAnalyzerQCResult(this DataTransNativeMethods.EvtCommonQcr qcr)
        {
            DataTransNativeMethods.CommonQcrInfo ctrInfo = qcr.Info;
            DataTransNativeMethods.CommonChannelsQcr ctrResult = qcr.Result;

            QualityInfo info = new QualityInfo();
            FillQualityInfo(info, ref ctrInfo);

            Dictionary<CountChannelType, QCResultInfo> resultDict = new Dictionary<CountChannelType, QCResultInfo>();
            FillParameters(resultDict, ctrInfo, ctrResult);
 
            AnalyzerResultFormattingParam fp = new AnalyzerResultFormattingParam();

            return new AnalyzerQCResult(info, resultDict, fp);
        }

        /// <summary>
        /// QC result for the older blood QC event. overallFlag stays None here, so each parameter
        /// carries only the flags parsed from its own native flag text. As in ToAnalyzerResult, the
        /// report group is filled first and wins on duplicate names.
        /// </summary>
        public static AnalyzerQCResult ToAnalyzerQCResult(this DataTransNativeMethods.EvtBloodQcr qcr)
        {
            DataTransNativeMethods.QcrInfo ctrInfo = qcr.Info;
            DataTransNativeMethods.QcrPara ctrResult = qcr.Result;

            QualityInfo info = new QualityInfo{ InstrumentQCChannelType =  InstrumentQCChannelType.BloodRoutine};
            QCResultInfo testResult = new QCResultInfo();
            Parameters reportParameters = new Parameters();
            AnalyzerResultFormattingParam fp = new AnalyzerResultFormattingParam();

            FillQualityInfo(info, ref ctrInfo);
            FillQCResultInfo(testResult, ref ctrInfo);
            ParamFlag overallFlag = ParamFlag.None;
            FillParameters(reportParameters, NativeDataTransConvertParameterGroup.CtrReport, ctrResult.reportParas , overallFlag);
            FillParameters(reportParameters, NativeDataTransConvertParameterGroup.CtrResearch, ctrResult.researchParas, overallFlag);
            FillParameters(reportParameters, NativeDataTransConvertParameterGroup.CtrBfReport, ctrResult.bfReportParas, overallFlag);
            FillParameters(reportParameters, NativeDataTransConvertParameterGroup.CtrBfResearch, ctrResult.bfResearchpara, overallFlag);

            return new AnalyzerQCResult(info, testResult, reportParameters, fp);
        }

        /// <summary>
        /// QC result for a CRP QC event. Any exception that ExceptionHelper does not class as
        /// critical is logged and turned into a null return. An unmatched QC type, which makes
        /// ToQCType throw, ends as null here instead of propagating.
        /// </summary>
        public static AnalyzerQCResult ToAnalyzerQCResult(DataTransNativeMethods.EvtQcCrpr qcr)
        {
            try
            {
                DataTransNativeMethods.QcCrpInfo ctrInfo = qcr.info;
                DataTransNativeMethods.QcCrpData ctrResult = qcr.result;

                AnalyzerResultFormattingParam fp = new AnalyzerResultFormattingParam();
                QualityInfo info = new QualityInfo{ InstrumentQCChannelType = InstrumentQCChannelType.CRP };
                info.InstrumentSerialNo = ctrInfo.Serialno;
                info.FileNo = string.Format(CultureInfo.CurrentCulture, "{0}", ctrInfo.FileNo);
                info.LotNo = ctrInfo.LotNo;
                info.QCType = ToQCType(ctrInfo.Type);

                Dictionary<CountChannelType, QCResultInfo> tests = new Dictionary<CountChannelType, QCResultInfo>();
                FillCrpTests(ref ctrInfo, ref ctrResult, tests);

                return new AnalyzerQCResult(info, tests, fp);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a CRP result from the dedicated CRP event. Item type, blood mode, sample mode and
        /// analyse mode are fixed values, not read from the event. Rack and tube follow the same
        /// range rules as ToAnalyzerQuery.
        /// </summary>
        public static AnalyzerCrpResult ToAnalyzerCrpResult(this DataTransNativeMethods.CtrCRP crp)
        {
            DataTransNativeMethods.CrpInfo info = crp.CrpInfo;
            CommportGenericNativeDefine.TubePosition position = info.Position;
            
            #region fill SampleInfo class
            SampleInfo samInfo = new SampleInfo();
            samInfo.SampleID = info.SampleId;
            samInfo.ItemType = ItemType.Blood;
            #endregion

            #region fill CrpAnalyzeInfo
            CrpAnalyseInfo crpInfo = new CrpAnalyseInfo();
            crpInfo.InstrumentSerialNo = info.Serialno;
            crpInfo.InstrumentType = InstrumentType.CRP;
            crpInfo.BloodMode = BloodMode.WholeBlood;
            crpInfo.SampleMode = SampleMode.Auto;
            crpInfo.AnalyseMode = "CRP";
            crpInfo.AnalyseTime = info.AnalyzeDateTime.ToDateTime();
            crpInfo.RackID = position.Shelfno >= 0 ? (int?)position.Shelfno : null;
            crpInfo.TubeID = position.Tubeno > 0 ? (int?)position.Tubeno : null;
            crpInfo.RackCode = position.ShelfCode;
            crpInfo.RackIdentifier = position.RackIdentifier;
            crpInfo.CountChannel = info.ChannelType.ToCountChannelType();
            // Each of the four reagent slots is added only when its batch number is non-empty (see
            // FillReagentInfo).
            FillReagentInfo(crpInfo.Reagents, crp.DsDiluent);
            FillReagentInfo(crpInfo.Reagents, crp.LcHemolysin);
            FillReagentInfo(crpInfo.Reagents, crp.Latex);
            FillReagentInfo(crpInfo.Reagents, crp.Cleanwater);
            #endregion

            #region fill CrpTestResult
            // The four parameters are built with fixed names. Any builder that returns null is
            // left out of the Parameters list, which can therefore hold fewer than four entries.
            var tests = new[]
            {
                crp.CrpParam.ToParamObject("Crp"),
                crp.HsCrp.ToParamObject("HSCrp"),
                crp.NormalCrp.ToParamObject("ConCrp"),
                crp.DefaultCrp.ToParamObject("DefaultCrp")
            };
            var parameters = new Parameters();
            parameters.AddRange(tests.Where(p => p != null));
            #endregion

            return new AnalyzerCrpResult(samInfo, parameters, crp.CrpAlert.ToAlarm(), crpInfo);
        }

        public static AnalyzerSmearResult ToAnalyzerSmearResult(this DataTransNativeMethods.EvtSmearResult smear)
        {
            // Smear results carry no parameters. Only identity, position, finish time and the
            // made/failed state are converted, with the same rack and tube rules as the other
            // builders.
            CommportGenericNativeDefine.TubePosition position = smear.Position;
            var sampleInfo = new SampleInfo();
            sampleInfo.SampleID = smear.SampleId;
            sampleInfo.ItemType = ItemType.Blood;

            var extraInfo = new SmearAnalyseInfo();
            extraInfo.InstrumentSerialNo = smear.Serialno;
            extraInfo.InstrumentType = InstrumentType.Smear;
            extraInfo.AnalyseMode = "SMST";
            extraInfo.AnalyseTime = smear.SmearFinishTime.ToDateTime();
            extraInfo.RackID = position.Shelfno >= 0 ? (int?)position.Shelfno : null;
            extraInfo.TubeID = position.Tubeno > 0 ? (int?)position.Tubeno : null;
            extraInfo.RackCode = position.ShelfCode;
            extraInfo.RackIdentifier = position.RackIdentifier;

            // Only COMMONVALUE_OK counts as a made smear; every other status maps to Fail.
            var state = smear.St == CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK ? SmearResult.Succeed : SmearResult.Fail;
            var smearResult = new AnalyzerSmearResult(sampleInfo, state, extraInfo, ItemSource.Default);
            return smearResult;
        }
         
        #region native data trans convert

        /// <summary>
        /// Builds an A1c result from the A1c event, but only for instruments in A1cSerial; all
        /// others are logged and give null. Alarms are filtered to the A1c group, parameters are
        /// taken as listed without a group filter, and the chromatogram is rebuilt from the native
        /// peaks and waves.
        /// </summary>
        public static AnalyzerA1cResult ToAnalyzerA1cResult(this DataTransNativeMethods.EvtA1cCtr ctr)
        {
            DataTransNativeMethods.CommonCtrInfo ctrInfo = ctr.Info;
            DataTransNativeMethods.A1cCtrPara ctrParam = ctr.Param;
            DataTransNativeMethods.CommonCtrAlert ctrAlert = ctr.Alert;
            DataTransNativeMethods.A1cCtrChromato ctrChromato = ctr.Chromato;
            var nativeInstrumentType = ctrInfo.IvdType;
            DataTransNativeMethods.CommonCtrReagentInfo reagentInfo = ctr.Reagent;
            var instrumentType = nativeInstrumentType.ToInstrumentType();

            if (InstrumentSerials.A1cSerial.HasInstrument(instrumentType))
            {
                SampleInfo sampleInfo = new SampleInfo();
                Parameters testParameters = new Parameters();
                AbnormalAlarm abnormalAlarm = new AbnormalAlarm();
                GraphData graphData = new GraphData();
                AnalyseInfo analyzeInfo = new AnalyseInfo();

                FillSampleInfo(sampleInfo, ref ctrInfo);
                FillAnalyzeInfo(analyzeInfo, ref ctrInfo, ref reagentInfo, FillResultType.A1c);
                FillA1cAlarms(abnormalAlarm, ref ctrAlert);
                FillParameters(testParameters, ref ctrParam);
                graphData.Chromato = ToChromato(ref ctrChromato);

                return new AnalyzerA1cResult { SampleInfo = sampleInfo, AnalyseInfo = analyzeInfo, Parameters = testParameters, Alaram = abnormalAlarm, GraphData = graphData };
            }
            
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToAnalyzerResult:unsupported instrument, nativeInstrumentType is {0}.", nativeInstrumentType);
            return null;
        }
        /// <summary>
        /// The three ToErrorCountResult overloads pull the same four identity fields from the
        /// different event shapes. Only the blood event stores InnerID as a number, which is
        /// formatted with the invariant culture so the text does not vary with locale.
        /// </summary>
        public static ErrorCountResult ToErrorCountResult(this DataTransNativeMethods.EvtA1cCtr ctr)
        {
            DataTransNativeMethods.CommonCtrInfo ctrInfo = ctr.Info;
            return new ErrorCountResult
            {
                AnalyseTime = ctrInfo.AnalyzeDateTime.ToNullableDateTime(),
                InnerID = ctrInfo.SampleInnerID,
                SampleID = ctrInfo.SampleId,
                InstrumentSerialNo = ctrInfo.SerialNo,
            };
        }

        public static ErrorCountResult ToErrorCountResult(this DataTransNativeMethods.EvtBloodCtr ctr)
        {
            DataTransNativeMethods.CtrInfo ctrInfo = ctr.info;
            return new ErrorCountResult
            {
                AnalyseTime = ctrInfo.AnalyzeDateTime.ToNullableDateTime(),
                InnerID = ctrInfo.InnerID.ToString(CultureInfo.InvariantCulture),
                SampleID = ctrInfo.SampleId,
                InstrumentSerialNo = ctrInfo.Serialno,
            };
        }

        public static ErrorCountResult ToErrorCountResult(this DataTransNativeMethods.EvtCommonCtr ctr)
        {
            DataTransNativeMethods.CommonCtrInfo ctrInfo = ctr.Info;
            return new ErrorCountResult
            {
                AnalyseTime = ctrInfo.AnalyzeDateTime.ToNullableDateTime(),
                InnerID = ctrInfo.SampleInnerID,
                SampleID = ctrInfo.SampleId,
                InstrumentSerialNo = ctrInfo.SerialNo,
            };
        }
        
        /// <summary>
        /// Builds a CRP parameter from a native float value. The display value becomes "****" when
        /// the native flag equals DISP_MASK exactly. Otherwise, and in the unhidden copy, the
        /// sentinel rules of ConvertParamValue apply. Unlike the CtrParam builder, a missing value
        /// still produces a ParamObject, with a null value.
        /// </summary>
        public static ParamObject ToParamObject(this DataTransNativeMethods.CrpParam param, string paramName)
        {
            var dValue = ToDoublePrecisely(param.FCrp);
            var val = ConvertParamValue(paramName, dValue, param.CrpFlag == DataTransNativeMethods.CRPFlag.DISP_MASK, param.Unit);
            var originVal = ConvertParamValue(paramName,dValue, false, param.Unit);
            var unit = param.Unit;
            var low = ConvertParamLimit(ToDoublePrecisely(param.Low));
            var high = ConvertParamLimit(ToDoublePrecisely(param.High));
            var flag = ParamFlag.None;
            flag = param.CrpFlag.ToParamFlag();
            // The modify-type slot gets the same flags with HideFlag cleared. For example,
            // Dubitable|HideFlag becomes Dubitable there, while the two flag slots keep HideFlag.
            var modifyType = flag & (~ParamFlag.HideFlag);
            return new ParamObject(paramName, paramName, val, val, originVal, unit, flag, flag, modifyType, high, low);
        }

        /// <summary>
        /// Builds a CRP parameter whose result arrives as text. An empty or null result gives null,
        /// which the caller drops. The value is kept as a number when it parses with the invariant
        /// culture and as raw text otherwise. For example, "1.5" becomes 1.5, while "&gt;200" stays
        /// the string "&gt;200".
        /// </summary>
        public static ParamObject ToParamObject(this DataTransNativeMethods.CrpSpecialParam param, string paramName)
        {
            if (string.IsNullOrEmpty(param.Result))
            {
                return null;
            }
            var stringValue = param.Result;
            var number = 0.0;
            var numberParsed = Double.TryParse(stringValue, NumberStyles.Any,
                CultureInfo.InvariantCulture, out number);
            var val = numberParsed ? (object)number : stringValue;
            var unit = param.Unit;
            var low = ConvertParamLimit(ToDoublePrecisely(param.Low));
            var high = ConvertParamLimit(ToDoublePrecisely(param.High));
            var flag = param.ShowFlag.ToParamFlag();
            return new ParamObject(paramName, paramName, val, val, val, unit, flag, flag, flag, high, low);
        }
        /// <summary>
        /// Each native bit is tested on its own, and both the linear and non-linear bits map to
        /// ParamFlag.OverLimit.
        /// </summary>
        public static ParamFlag ToParamFlag(this DataTransNativeMethods.CRPFlag nativeFlag)
        {
            // For example, a native flag of DISP_DOUBT|DISP_MASK yields Dubitable|HideFlag, while
            // DISP_UNDER_LINE alone yields OverLimit.
            var flag = ParamFlag.None;
            flag |= ((nativeFlag & DataTransNativeMethods.CRPFlag.DISP_DOUBT) == DataTransNativeMethods.CRPFlag.DISP_DOUBT ? ParamFlag.Dubitable : ParamFlag.None);
            flag |= ((nativeFlag & DataTransNativeMethods.CRPFlag.DISP_TEMPALARM) == DataTransNativeMethods.CRPFlag.DISP_TEMPALARM ? ParamFlag.TempAlarm : ParamFlag.None);
            flag |= ((nativeFlag & DataTransNativeMethods.CRPFlag.DISP_BEYOUNDSHOW) == DataTransNativeMethods.CRPFlag.DISP_BEYOUNDSHOW ? ParamFlag.OverLimit : ParamFlag.None);
            flag |= ((nativeFlag & DataTransNativeMethods.CRPFlag.DISP_ABOVE_LINE) == DataTransNativeMethods.CRPFlag.DISP_ABOVE_LINE || (nativeFlag & DataTransNativeMethods.CRPFlag.DISP_UNDER_LINE) == DataTransNativeMethods.CRPFlag.DISP_UNDER_LINE? ParamFlag.OverLimit : ParamFlag.None);
            flag |= ((nativeFlag & DataTransNativeMethods.CRPFlag.DISP_MASK) == DataTransNativeMethods.CRPFlag.DISP_MASK ? ParamFlag.HideFlag : ParamFlag.None);
            return flag;
        }

        /// <summary>
        /// Rewrites a flat Q-flag array in place. Every third element, at index 0, 3, 6 and so on,
        /// holds a native QFlagItem id that is replaced with the matching AbnormalAlert value. The
        /// elements between are left untouched. A null array is ignored.
        /// </summary>
        public static void CorrectQFlags(int[] flagAlarms)
        {
            if (flagAlarms == null)
            {
                return;
            }
            
            for(int i = 0; i<flagAlarms.Length; i+=3)
            {
                var alert = AbnormalAlert.Invalid;
                DataTransNativeMethods.QFlagItem item = (DataTransNativeMethods.QFlagItem)(-1);
                // Enum.TryParse also succeeds for numbers that name no QFlagItem. Such ids, like
                // ids the switch does not list, end as AbnormalAlert.Invalid, so every processed
                // slot always holds a domain alert value afterwards.
                if(Enum.TryParse(flagAlarms[i].ToString(), out item))
                {
                    switch (item)
                    {
                        case DataTransNativeMethods.QFlagItem.WbcAlterBlasts:
                            alert = AbnormalAlert.Blasts;
                            break;
                        case DataTransNativeMethods.QFlagItem.WbcAlterLeftShift:
                            alert = AbnormalAlert.LeftShift;
                            break;
                        case DataTransNativeMethods.QFlagItem.WbcAlterIg:
                            alert = AbnormalAlert.ImmatureGran;
                            break;
                        case DataTransNativeMethods.QFlagItem.WbcAlterAtl:
                            alert = AbnormalAlert.AtypicalLym;
                            break;
                        case DataTransNativeMethods.QFlagItem.WbcAlterLyseResistance:
                            alert = AbnormalAlert.RbcLyseResist;
                            break;
                        case DataTransNativeMethods.QFlagItem.WbcAlterNrbc:
                            alert = AbnormalAlert.AbnNrbc;
                            break;
                        case DataTransNativeMethods.QFlagItem.WbcAlterAtlBlasts:
                            alert = AbnormalAlert.LymphoBlasts;
                            break;
                        case DataTransNativeMethods.QFlagItem.RbcAlterRbcAggulutination:
                            alert = AbnormalAlert.RbcAgglutination;
                            break;
                        case DataTransNativeMethods.QFlagItem.RbcAlterHgbInterference:
                            alert = AbnormalAlert.HgbInterfere;
                            break;
                        case DataTransNativeMethods.QFlagItem.RbcAlterIronDeficiency:
                            alert = AbnormalAlert.IronDeficiency;
                            break;
                        case DataTransNativeMethods.QFlagItem.RbcAlterFragment:
                            alert = AbnormalAlert.Fragments;
                            break;
                        case DataTransNativeMethods.QFlagItem.RbcAlterPltiClumps:
                            alert = AbnormalAlert.PltClump;
                            break;
                        case DataTransNativeMethods.QFlagItem.RbcAlterInfectedrbc:
                            alert = AbnormalAlert.InfectedRbc;
                            break;
                        case DataTransNativeMethods.QFlagItem.wbcAlterLipidparticlesBaso:
                            alert = AbnormalAlert.LipidParticles;
                            break;
                    }
                }
                flagAlarms[i] = (int)alert;
            }
        }

        /// <summary>
        /// Maps a domain instrument type to the native IVD family. Several instrument types share
        /// one family. A type not listed in the switch gets default(IvdType), the enum's zero
        /// value, with no log.
        /// </summary>
        public static CommportGenericNativeDefine.IvdType ToNativeIvdType(this InstrumentType type)
        {
            CommportGenericNativeDefine.IvdType newType = default(CommportGenericNativeDefine.IvdType);
            switch (type)
            {
                case InstrumentType.None: newType = CommportGenericNativeDefine.IvdType.NONE; break;
                case InstrumentType.InternalBC6800:
                case InstrumentType.InternationalBC6800:
                case InstrumentType.BC6900:
                    newType = CommportGenericNativeDefine.IvdType.COMMON_BLOOD; break;
                case InstrumentType.CRP: newType = CommportGenericNativeDefine.IvdType.CRP; break;
                case InstrumentType.Smear: newType = CommportGenericNativeDefine.IvdType.SMEAR; break;
                case InstrumentType.BC60R_VET:
                case InstrumentType.BC5000_VET:
                    newType = CommportGenericNativeDefine.IvdType.VET_BLOOD_BC6000; break;
                case InstrumentType.BC75R_VET: newType = CommportGenericNativeDefine.IvdType.VET_BLOOD_BC7500; break;
                case InstrumentType.BC6000:
                case InstrumentType.BC6000Plus:
                case InstrumentType.BC6100:
                case InstrumentType.BC6100Plus:
                case InstrumentType.BC6200:
                    newType = CommportGenericNativeDefine.IvdType.COMMON_BLOOD_BC6000; break;
                case InstrumentType.BC6800Plus: newType = CommportGenericNativeDefine.IvdType.COMMON_BLOOD; break;
                case InstrumentType.BC7500B:
                case InstrumentType.BC7500N:
                case InstrumentType.BC7500R:
                case InstrumentType.BC7500NR:
                case InstrumentType.BC7500CRP:
                case InstrumentType.BC7500NCRP:
                case InstrumentType.BC7500RCRP:
                case InstrumentType.BC7500NRCRP:
                case InstrumentType.BC7500BCS:
                case InstrumentType.BC7500NCS:
                case InstrumentType.BC7500RCS:
                case InstrumentType.BC7500NRCS:
                case InstrumentType.BC7300BCRP:
                case InstrumentType.BC7300NCRP:
                case InstrumentType.BC7300RCRP:
                case InstrumentType.BC7300NRCRP:
                case InstrumentType.BC7300NCS:
                case InstrumentType.BC7300NRCS:
                case InstrumentType.BC7600NCS:
                case InstrumentType.BC7600NRCS:
                    newType = CommportGenericNativeDefine.IvdType.COMMON_BLOOD_BC75_SERIAL; break;
                case InstrumentType.H50: newType = CommportGenericNativeDefine.IvdType.HBA; break;
            }

            return newType;
        }
        //use is response to machine 
        public static PatientInfo ToNativeResponsePatient(PatientBasicInfo info)
        {
            // Each resource id in this list is looked up through ResManager, and the first one
            // whose text equals the patient's gender becomes GenderIDSName. If none match, for
            // example with a free-text gender, GenderIDSName keeps its default.
            var resGender = new List<string> { 
                "IDS_SAMPLE_INFO_MALE", 
                "IDS_SAMPLE_INFO_FEMALE", 
                "IDS_SAMPLE_INFO_GENDER_UNKNOWN" 
            };
            // A null input gives an empty PatientInfo rather than null, so a response can always
            // carry a patient object. PatientType is filled from AnimalType, and the animal type
            // index is looked up from the species through InstrumentMapAnimalConfig.
            var newPatientInfo = new PatientInfo();
            if (info == null)
            {
                return newPatientInfo;
            }
            newPatientInfo.Age = info.Age;
            newPatientInfo.AgeType = info.AgeType;
            newPatientInfo.AnimalType = info.AnimalType;
            newPatientInfo.PatientType = info.AnimalType;
            newPatientInfo.PatientName = info.PatientName;
            newPatientInfo.AnimalSpecies = info.AnimalSpecies;
            newPatientInfo.OwnerName = info.OwnerName;
            newPatientInfo.AnimalTypeIndex = InstrumentMapAnimalConfig.GetIndexByUseAnimalTypeIDS(info.AnimalSpecies);
            newPatientInfo.PatientID = info.PatientID;
            newPatientInfo.PatientLastName = info.PatientLastName;
            newPatientInfo.Gender = info.Gender;
            foreach (var item in resGender)
            {
                if (ResManager.GetStrOrId(item) == info.Gender)
                {
                    newPatientInfo.GenderIDSName = item;
                    break;
                }
            }
            return newPatientInfo;
        }
        /// <summary>
        /// Copies the identity and timing fields of tube order data into a new SampleInfo for a
        /// response. Fields not listed keep the defaults of a new SampleInfo.
        /// </summary>
        public static SampleInfo ToNativeResponseSampleInfo(TubeOrderData data)
        {
            var info = new SampleInfo();
            info.CreateTime = data.CreateTime;
            info.SampleID = data.SampleID;
            info.SampleTime = data.SampleTime;
            info.SubmissionTime = data.SubmissionTime;
            info.SampleTime = data.SampleTime;
            info.Submiter = data.Submiter;
            return info;
        }

        /// <summary>
        /// Maps a single native flag character through paramFlagMap. An unknown character gives
        /// ParamFlag.None, so ConvertParamFlag can OR any text through it safely.
        /// </summary>
        internal static ParamFlag ToParamFlag(char nativeFlag)
        {
            foreach (ParamFlag flag in paramFlagMap.Keys)
            {
                if (paramFlagMap[flag].NativeFlag == nativeFlag)
                    return flag;
            }
            return ParamFlag.None;
        }
        #endregion

        #region ToChannelType
        /// <summary>
        /// Maps one native channel value to a count channel. Combined or unknown values fall to
        /// CountChannelType.Default. Callers holding a bitmask should use ToCountChannelTypes or
        /// ToSepearateCountChannel instead.
        /// </summary>
        internal static CountChannelType ToCountChannelType(this DataTransNativeMethods.ChannelType channelType)
        {
            switch (channelType)
            {
                case DataTransNativeMethods.ChannelType.DEFAULT:
                    return CountChannelType.Default;

                case DataTransNativeMethods.ChannelType.CHANNEL1:
                    return CountChannelType.Crp1;

                case DataTransNativeMethods.ChannelType.CHANNEL2:
                    return CountChannelType.Crp2;

                case DataTransNativeMethods.ChannelType.CHANNEL3:
                    return CountChannelType.Crp3;

                case DataTransNativeMethods.ChannelType.CHANNEL4:
                    return CountChannelType.Crp4;

                case DataTransNativeMethods.ChannelType.SAACHANNEL1:
                    return CountChannelType.Saa1;

                case DataTransNativeMethods.ChannelType.SAACHANNEL2:
                    return CountChannelType.Saa2;
                default:
                    return CountChannelType.Default;
            }
        }

        /// <summary>
        /// Expands a native channel bitmask into the list of count channels it contains, in the
        /// order Enum.GetValues returns them. For example, CHANNEL1|SAACHANNEL2 gives Crp1 and
        /// Saa2. The result is never empty: with no matching channel it holds the single entry
        /// Default.
        /// </summary>
        public static List<CountChannelType> ToCountChannelTypes(this DataTransNativeMethods.ChannelType channelType)
        {
            var countChannels = new List<CountChannelType>();
            foreach (var enumChannel in Enum.GetValues(typeof(DataTransNativeMethods.ChannelType)))
            {
                // DEFAULT is excluded by value, because HasFlag reports a zero-valued member as
                // present in every mask.
                if (channelType.HasFlag((Enum)enumChannel) && (DataTransNativeMethods.ChannelType)enumChannel != DataTransNativeMethods.ChannelType.DEFAULT)
                {
                    countChannels.Add(((DataTransNativeMethods.ChannelType)enumChannel).ToCountChannelType());
                }
            }

            if(countChannels.Count == 0)
            {
                countChannels.Add(CountChannelType.Default);
            }

            return countChannels;
        }
        #endregion

        /// <summary>
        /// Converts native QC reference/limit tables into per-channel lists. Only the first
        /// validCount channels and, within each, the first ValidCount limits are read, because the
        /// native arrays have fixed length and trailing entries are unused. Dictionary.Add throws
        /// if two read channels map to the same CountChannelType.
        /// </summary>
        public static Dictionary<CountChannelType, IList<QCParamRefLimit>> ToChannelLimitInfo(this DataTransNativeMethods.CommonQcChannelLimitInfo[] refLimits, int validCount)
        {
            var results = new Dictionary<CountChannelType, IList<QCParamRefLimit>>();
            //get limitValue and ref from the original original native object array;
            int channelCounter = 0;
            CountChannelType channelType;
            List<QCParamRefLimit> paramLimits;
            int paramCounter;
            QCParamRefLimit paramLimit;
           
            foreach (var channelLimitInfo in refLimits)
            {
                // The counter is incremented before the check, so validCount 2 processes elements
                // 0 and 1 and stops on the third. A validCount of 0 or less gives an empty
                // dictionary.
                if (++channelCounter > validCount)
                {
                    break;
                }

                channelType = channelLimitInfo.ChannelType.ToCountChannelType();
                paramLimits = new List<QCParamRefLimit>();
                paramCounter = 0;

                foreach (var paramLimitInfo in channelLimitInfo.Limits)
                {
                    if (++paramCounter > channelLimitInfo.ValidCount)
                    {
                        break;
                    }

                    paramLimit = new QCParamRefLimit();
                    paramLimit.ParamName = paramLimitInfo.Param.ToParamName();
                    paramLimit.Unit = paramLimitInfo.Unit;
                    
                    // An empty or unparsable reference becomes null, and so does the limit below.
                    // For example, "12.5" becomes 12.5, and "" or "n/a" becomes null. Parsing uses
                    // the invariant culture, so a comma decimal is not read as one.
                    if(paramLimitInfo.RefValue == string.Empty)
                    {
                        paramLimit.RefValue = null;
                    }
                    else
                    {
                        var convertedFloat = 0.0;
                        if(Double.TryParse(paramLimitInfo.RefValue, NumberStyles.Any, CultureInfo.InvariantCulture, out convertedFloat))
                        {
                            paramLimit.RefValue = convertedFloat;
                        }
                        else
                        {
                            paramLimit.RefValue = null;
                        }
                    }

                    if (paramLimitInfo.LimitValue == string.Empty)
                    {
                        paramLimit.Limit = null;
                    }
                    else
                    {
                        var convertedFloat = 0.0;
                        if (Double.TryParse(paramLimitInfo.LimitValue, NumberStyles.Any, CultureInfo.InvariantCulture, out convertedFloat))
                        {
                            paramLimit.Limit = convertedFloat;
                        }
                        else
                        {
                            paramLimit.Limit = null;
                        }
                    }

                    // The two edit bits are independent. A limit can be marked Modified for its
                    // reference, its limit, or both. When a bit is clear, the status keeps the
                    // default of a new QCParamRefLimit.
                    if (paramLimitInfo.EditFlag.HasFlag(DataTransNativeMethods.RefLimitFlag.Reference))
                    {
                        paramLimit.RefStatus = QCParamRefLimitStatus.Modified;
                    }

                    if (paramLimitInfo.EditFlag.HasFlag(DataTransNativeMethods.RefLimitFlag.Limit))
                    {
                        paramLimit.LimitStatus = QCParamRefLimitStatus.Modified;
                    }

                    GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConverter.ToChannelLimitInfo: converted param={0}, org.RefValue={1}, org.Limit={2}.", paramLimit.ToString(), paramLimit.RefValue, paramLimit.Limit);
                    paramLimits.Add(paramLimit);
                }

                results.Add(channelType, paramLimits);
            }

            return results;
        }
        #region internal methods

        /// <summary>
        /// Adds a reagent only when it has a batch number, which is what separates used native
        /// slots from empty ones. Its three dates go through GetDateTime, so unparsable dates
        /// become null rather than failing the conversion.
        /// </summary>
        private static void FillReagentInfo(List<ReagentObject> list, DataTransNativeMethods.Reagentinfo info)
        {
            if (!string.IsNullOrEmpty(info.Batchno))
            {
                var reagent = new ReagentObject();
                reagent.ReagentType = info.Reagenttype.ToReagentType();
                reagent.Batchno = info.Batchno;
                reagent.Invaliddate = GetDateTime(info.Invaliddate);
                reagent.Opendate = GetDateTime(info.Opendate);
                reagent.Operator = info.Operator;
                reagent.Validdate = GetDateTime(info.Validdate);
                reagent.Validdays = info.Validdays;
                reagent.Volumn = info.Volumn;
                list.Add(reagent);
            }
        }

        /// <summary>
        /// Wrapper over DateTimeHelper.TryParse that gives null for anything it cannot parse, so
        /// reagent dates never throw.
        /// </summary>
        public static DateTime? GetDateTime(string value)
        {
            DateTime result;
            if (!DateTimeHelper.TryParse(value, out result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Returns the native HCP name of a parameter, or string.Empty for a null, empty or
        /// unmapped name.
        /// </summary>
        public static string GetNativeHCPParamName(string paramName)
        {
            if (string.IsNullOrEmpty(paramName) || !hcpParamMap.Keys.Contains(paramName))
            {
                return string.Empty;
            }
            return hcpParamMap[paramName].NativeParam;
        }

        /// <summary>
        /// Builds a 128-bit alarm mask from native CRP alarm values. For each alert in alertMap,
        /// its bit is set when any of its mapped native indices holds COMMONVALUE_YES. Each alert
        /// value must be below 128, and alarms must be long enough for every mapped index, or the
        /// indexing throws.
        /// </summary>
        public static AbnormalAlarm GetAbnormalAlarm(CommportGenericNativeDefine.CommonValue[] alarms)
        {
            var bits = new BitArray(new byte[16]);

            foreach (var alert in alertMap.Keys)
            {
                var attribute = alertMap[alert];
                // Every alert in alertMap writes its bit, set or clear, so the mask is fully
                // defined even though BitArray already starts cleared.
                var hasAlarm = attribute.NativeCrpAlerts.Any(a => alarms[(int)a] == CommportGenericNativeDefine.CommonValue.COMMONVALUE_YES);
                bits.Set((int)alert, hasAlarm);
            }

            var bytes = new byte[16];
            bits.CopyTo(bytes, 0);
            var result = new AbnormalAlarm();
            result.SetAlarms(bytes);
            return result;
        }

        /// <summary>
        /// Combines the two run-wide conditions into one flag. For example, overdue reagent with no
        /// temperature alarm gives ReagentOverdue, and both give ReagentOverdue|TempAlarm.
        /// </summary>
        private static ParamFlag GetOverallParamFlag(ref DataTransNativeMethods.CtrInfo info)
        {
            var overallFlag = ParamFlag.None;

            overallFlag |= (info.Reagentdueflag == CommportGenericNativeDefine.CommonValue.COMMONVALUE_YES ? ParamFlag.ReagentOverdue : ParamFlag.None);
            overallFlag |= (info.HasTempAlarm == CommportGenericNativeDefine.CommonValue.COMMONVALUE_YES ? ParamFlag.TempAlarm : ParamFlag.None);

            return overallFlag;
        }

        /// <summary>
        /// Resets the descriptive QC fields to null or empty and fills serial number, file number,
        /// lot and QC type from the native info. ToQCType throws on an unknown type. The two
        /// overloads differ only in which native field supplies the QC channel type.
        /// </summary>
        private static void FillQualityInfo(QualityInfo info, ref DataTransNativeMethods.QcrInfo qcrInfo)
        {
            info.InstrumentSerialNo = qcrInfo.Serialno;
            info.InstrumentId = string.Empty;
            info.FileNo = string.Format(CultureInfo.CurrentCulture, "{0}", qcrInfo.FileNo);
            info.LotNo = qcrInfo.LotNo;
            info.ValidDateTime = null;
            info.SampleMode = null;
            info.BloodMode = null;
            info.AnalyseMode = string.Empty;
            info.Level = null;
            info.QCType = ToQCType(qcrInfo.Type);
            info.InstrumentQCChannelType = qcrInfo.IVDQcChannelType.ToInstrumentQCChannelType();
        }
        private static void FillQualityInfo(QualityInfo info, ref DataTransNativeMethods.CommonQcrInfo qcrInfo)
        {
            info.InstrumentSerialNo = qcrInfo.Serialno;
            info.InstrumentId = string.Empty;
            info.FileNo = string.Format(CultureInfo.CurrentCulture, "{0}", qcrInfo.FileNo);
            info.LotNo = qcrInfo.LotNo;
            info.ValidDateTime = null;
            info.SampleMode = null;
            info.BloodMode = null;
            info.AnalyseMode = string.Empty;
            info.Level = null;
            info.QCType = ToQCType(qcrInfo.Type);
            info.InstrumentQCChannelType = qcrInfo.QcChannelType.ToInstrumentQCChannelType();
        }

        /// <summary>
        /// Sets test time and tester and clears both edited markers. This overload reads
        /// TestDateTime1, the common QC overload below reads TestDateTime.
        /// </summary>
        private static void FillQCResultInfo(QCResultInfo info, ref DataTransNativeMethods.QcrInfo qcrInfo)
        {
            info.TestTime = qcrInfo.TestDateTime1.ToNullableDateTime();
            info.Tester = qcrInfo.Tester;
            info.IsTestDateActiveEdited = false;
            info.IsTestTimeActiveEdited = false;
        }

        private static void FillQCResultInfo(QCResultInfo info, ref DataTransNativeMethods.CommonQcrInfo qcrInfo)
        {
            info.TestTime = qcrInfo.TestDateTime.ToNullableDateTime();
            info.Tester = qcrInfo.Tester;
            info.IsTestDateActiveEdited = false;
            info.IsTestTimeActiveEdited = false;
        }


        #region CtrResult
        /// <summary>
        /// Wraps a native histogram buffer. A null buffer becomes empty, so the bin count passed as
        /// buffer.Length is 0 rather than a crash. Total, unit height and the left and right lines
        /// come from CtrOther. ToPltHistogram is identical except for the PLT fields.
        /// </summary>
        private static Histogram ToRbcHistogram(ref DataTransNativeMethods.CtrGraph graph, ref DataTransNativeMethods.CtrOther other)
        {
            var buffer = graph.ToBytes();
            buffer = buffer == null ? new byte[0] : buffer;
            var hist = new Histogram(other.RbcHistoTotal,
                buffer.Length,
                other.RbcHistoUnitaryHeight,
                other.RbcHistoLeft,
                other.RbcHistoRight,
                buffer);
            return hist;
        }

        private static Histogram ToPltHistogram(ref DataTransNativeMethods.CtrGraph graph, ref DataTransNativeMethods.CtrOther other)
        {
            var buffer = graph.ToBytes();
            buffer = buffer == null ? new byte[0] : buffer;
            var hist = new Histogram(other.PltHistoTotal,
                buffer.Length,
                other.PltHistoUnitaryHeight,
                other.PltHistoLeft,
                other.PltHistoRight,
                buffer);
            return hist;
        }

        /// <summary>
        /// Scattergrams from the older blood event carry no multiple type, no grid bytes and no
        /// grid list. Only the four native dimension values and the point buffer are used.
        /// </summary>
        private static Scattergram ToScattergram(ref DataTransNativeMethods.AlgoScatterData scatter)
        {
            var buffer = scatter.GetScatterBytes();
            buffer = buffer == null ? new byte[0] : buffer;

            var dimensions = Scattergram.CreateDefaultDimension(scatter.FscDimension, scatter.SscDimension, scatter.FlDimension, scatter.FsclogDimension);

            var scattergram = new Scattergram(dimensions, buffer, MultipleType.None, 0, 0, 0, 0, new List<byte[]>(), false);
            return scattergram;
        }
        #endregion

        #region A1cResult
        
        /// <summary>
        /// Rebuilds a chromatogram from the native A1c data. Peaks are read up to PeakCount, each
        /// with its converted type. The wave array is cut to ValidWaveCount so that unused tail
        /// entries of the fixed native array are not drawn.
        /// </summary>
        private static Chromatogram ToChromato(ref DataTransNativeMethods.A1cCtrChromato chromato)
        {
            var peaks = new List<ChromatoPeak>();
            for (int index = 0; index < chromato.PeakCount; index++)
            {
                DataTransNativeMethods.ChromatoGramPeakData peakData = chromato.Peaks[index];
                peaks.Add(new ChromatoPeak(peakData.Type.ToChromatoPeekType(), peakData.RTime, peakData.Area,
                    peakData.AreaPercent, peakData.StartTime, peakData.EndTime));
            }

            var waves = new float[chromato.ValidWaveCount];
            Array.Copy(chromato.Wave, waves, chromato.ValidWaveCount);
            var baseLines = new float[chromato.ValidWaveCount];
            Array.Copy(chromato.BaseLine, baseLines, chromato.ValidBaseLineCount);
            Chromatogram newChromato = new Chromatogram(chromato.MaxAxisX, chromato.MaxAxisY, waves.ToList(), baseLines.ToList(), chromato.TotalArea, peaks);

            return newChromato;
        }

        #endregion
        /// <summary>
        /// Widens a float through its invariant text form, so the double matches the printed value.
        /// For example, 0.1f becomes 0.1 rather than 0.10000000149011612. The sentinel comparisons
        /// in ConvertParamValue rely on getting the exact integer back.
        /// </summary>
        private static double ToDoublePrecisely(float val)
        {
            string val4F = val.ToString(CultureInfo.InvariantCulture);
            return double.Parse(val4F, NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        #region CtrParam

        /// <summary>
        /// Builds a parameter from one native field of the older blood or QC structs. The native
        /// value -100001 means the parameter does not exist and gives null. The shown value obeys
        /// the hide flag, while orgVal always keeps the unhidden conversion.
        /// </summary>
        private static ParamObject ToParamObject(
            this DataTransNativeMethods.CtrParam nativeParam, string paramName, ParamFlag overallFlag)
        {
            var unit = nativeParam.Unit;
            var hidden = nativeParam.Hideflag == CommportGenericNativeDefine.CommonValue.COMMONVALUE_YES;

            var originVal = ToDoublePrecisely(nativeParam.Val);
            var high = ToDoublePrecisely(nativeParam.High);
            var low = ToDoublePrecisely(nativeParam.Low);

            var val = ConvertParamValue(paramName, originVal, hidden, nativeParam.Unit);
            if (val == null)
            {
                return null;
            }

            var orgVal = ConvertParamValue(paramName,originVal, false, nativeParam.Unit);
            var flags = nativeParam.Flag;

            // The run-wide flag is merged with flags parsed from the native flag text. For
            // example, overallFlag TempAlarm with text "R@" gives TempAlarm|Dubitable|OverLimit.
            // The same combined flag fills all three flag slots.
            var paramFlag = overallFlag;
            paramFlag |= (flags.Contains('R') ? ParamFlag.Dubitable : ParamFlag.None);
            paramFlag |= (flags.Contains('&') ? ParamFlag.Corrected : ParamFlag.None);
            paramFlag |= (flags.Contains('@') ? ParamFlag.OverLimit  : ParamFlag.None);

            var upperLimit = ConvertParamLimit(high);
            var lowerLimit = ConvertParamLimit(low);
            return new ParamObject(paramName, paramName, val, val, orgVal, unit, paramFlag, paramFlag, paramFlag, upperLimit, lowerLimit);
        }

        private static object ConvertParamValue(string paramName, double val, bool isHidden, string unit)
        {
            if (val == -100001) //the value does not exsit
            {
                return null;
            }

            // Order of checks: the "does not exist" sentinel comes first and returns null, then
            // invalid-or-hidden returns "****", then the two linearity sentinels. A hidden
            // parameter that does not exist is still dropped, not shown as "****".
            if (val == -100000 || isHidden) //the value is invalid
            {
                return InvalidParamValueText;
            }

            if (val == (-100002))
            {
                return highLinearityParamValueText;
            }

            if (val == (-100003))
            {
                return lowLinearityParamValueText;
            }

            //to support "<0.2mg/L"、"<0.02mg/dL", '-100004' is indicate that value to be convert
            if (val == (-100004))
            {
                // With unit "mg/L", the -100004 sentinel is shown as "< 0.20". With "mg/dL" it is
                // shown as "< 0.020". The number is formatted with the current culture, so the
                // decimal mark follows the locale. For any other unit, control falls through and
                // the raw number is returned.
                if (unit == "mg/L")
                {
                    return "< " + 0.2.ToString("F2", CultureInfo.CurrentCulture);
                }
                if (unit == "mg/dL")
                {
                    return "< " + 0.02.ToString("F3", CultureInfo.CurrentCulture);
                }
            }
            return val;
        }

        /// <summary>
        /// Turns the "does not exist" sentinel into the shared empty-parameter value for limits.
        /// Every other number, including the other sentinels, is returned unchanged.
        /// </summary>
        private static double ConvertParamLimit(double nativeVal)
        {
            if (nativeVal == -100001)
            {
                //empty param value constant.
                return ParamConstValues.Instance.EmptyParamValue;
            }

            return nativeVal;
        }

        /// <summary>
        /// Converts each valid channel of a common QC result into its own QCResultInfo with that
        /// channel's parameters. The dictionary is assigned through the indexer, so if two channels
        /// map to the same CountChannelType, the later one replaces the earlier.
        /// </summary>
        public static void FillParameters(Dictionary<CountChannelType, QCResultInfo> resultDict, DataTransNativeMethods.CommonQcrInfo qcrInfo, DataTransNativeMethods.CommonChannelsQcr qcrpara)
        {
            if (qcrpara.ValidCount <= 0)
            {
                return;
            }

            for (int i = 0; i < qcrpara.ValidCount; i++)
            {
                var channel = qcrpara.ChannelsParam[i];
                var param = channel.ChannelParam;
                var testInfo = new QCResultInfo();
                FillQCResultInfo(testInfo, ref qcrInfo);
                var parameters = new Parameters();
                if (param.ValidCount > 0)
                {
                    for (var p = 0; p < param.ValidCount; p++)
                    {
                        ParamObject paramObject = param.Result[p].ToParam();
                        if (null != paramObject)
                        {
                            parameters.Add(paramObject); 
                        }
                    }
                }
                testInfo.TestParameters = parameters;
                resultDict[channel.ChannelType.ToCountChannelType()] = testInfo;
            }
        }

        /// <summary>
        /// Fills parameters from an older native parameter struct passed as object, using
        /// reflection. For each name in paramMap whose attribute belongs to the group, the
        /// attribute names the struct field to read. Missing fields are logged and skipped, and a
        /// name already in the list is never added twice.
        /// </summary>
        static void FillParameters(Parameters parameters, NativeDataTransConvertParameterGroup group, object nativeParameters, ParamFlag overallFlag)
        {
            Type type = nativeParameters.GetType();
            foreach (string name in paramMap.Keys)
            {
                NativeDataTransConvertParameterAttribute attribute = paramMap[name];
                if ((attribute.Group & group) == NativeDataTransConvertParameterGroup.None)
                    continue;
                // Type.GetField without binding flags finds only public fields, so the native
                // struct has to expose each mapped parameter as a public field. The value read
                // from it must be a CtrParam, or the cast below throws.
                var nativeField = type.GetField(attribute.GetsNativeFieldName(group));
                if (nativeField == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.FillParameters:error, failed to get field info, p is {0}, attribute is {1}.", name, attribute);
                    continue;
                }

                DataTransNativeMethods.CtrParam nativeParam = (DataTransNativeMethods.CtrParam)nativeField.GetValue(nativeParameters);
                ParamObject param = nativeParam.ToParamObject(name, overallFlag);
                // The existing list is searched on every add, so the first group filled decides a
                // duplicate name's value. Callers pass the report group before the research group.
                if ((param != null) && (!parameters.Any(ptemp => ptemp.Name == param.Name)))
                    parameters.Add(param);
            }
        }
        
        /// <summary>
        /// Takes the first ValidCount A1c results and keeps each one that ToParam can build. There
        /// is no group filter, unlike the common-event overload.
        /// </summary>
        static void FillParameters(Parameters parameters, ref DataTransNativeMethods.A1cCtrPara nativeParameters)
        {
            var paramCount = nativeParameters.ValidCount;
            for (int j = 0; j < paramCount; j++)
            {
                ParamObject param = nativeParameters.Result[j].ToParam();
                if (param != null)
                    parameters.Add(param);
            }
        }

        #endregion
        
        /// <summary>
        /// Adds one QC entry for each CRP channel bit set in the native info. For example,
        /// CHANNEL1|CHANNEL3 gives Crp1 and Crp3. All entries share the same test time and tester.
        /// </summary>
        private static void FillCrpTests(ref DataTransNativeMethods.QcCrpInfo qcrInfo, ref DataTransNativeMethods.QcCrpData qcrpara, Dictionary<CountChannelType, QCResultInfo> tests)
        {
            if ((qcrInfo.ChannelType & DataTransNativeMethods.ChannelType.CHANNEL1) == DataTransNativeMethods.ChannelType.CHANNEL1)
            {
                tests.Add(CountChannelType.Crp1, CreateCrpQCResultInfo(qcrpara.testDateTime.ToNullableDateTime(), qcrInfo.Tester, qcrpara.crp1));
            }

            if ((qcrInfo.ChannelType & DataTransNativeMethods.ChannelType.CHANNEL2) == DataTransNativeMethods.ChannelType.CHANNEL2)
            {
                tests.Add(CountChannelType.Crp2, CreateCrpQCResultInfo(qcrpara.testDateTime.ToNullableDateTime(), qcrInfo.Tester, qcrpara.crp2));
            }

            if ((qcrInfo.ChannelType & DataTransNativeMethods.ChannelType.CHANNEL3) == DataTransNativeMethods.ChannelType.CHANNEL3)
            {
                tests.Add(CountChannelType.Crp3, CreateCrpQCResultInfo(qcrpara.testDateTime.ToNullableDateTime(), qcrInfo.Tester, qcrpara.crp3));
            }

            if ((qcrInfo.ChannelType & DataTransNativeMethods.ChannelType.CHANNEL4) == DataTransNativeMethods.ChannelType.CHANNEL4)
            {
                tests.Add(CountChannelType.Crp4, CreateCrpQCResultInfo(qcrpara.testDateTime.ToNullableDateTime(), qcrInfo.Tester, qcrpara.crp4));
            }

        }

        /// <summary>
        /// Each CRP QC entry holds at most one parameter named "Crp", built with no run-wide flag.
        /// When the native value is the "does not exist" sentinel, the entry has an empty parameter
        /// list.
        /// </summary>
        private static QCResultInfo CreateCrpQCResultInfo(DateTime? dateTime, string tester, DataTransNativeMethods.CtrParam ctrParam)
        {
            QCResultInfo testInfo = new QCResultInfo();
            testInfo.TestTime = dateTime;
            testInfo.Tester = tester;
            testInfo.IsTestDateActiveEdited = false;
            testInfo.IsTestTimeActiveEdited = false;
            Parameters parameters = new Parameters();
            ParamObject paramObject = ctrParam.ToParamObject("Crp", ParamFlag.None);

            if (paramObject != null)
            {
                parameters.Add(paramObject);
            }

            testInfo.TestParameters = parameters;
            return testInfo;
        }

        #region FillAnalyzeInfo


        /// <summary>
        /// Fills analyse info from the older blood event. The instrument type comes from the
        /// parameter version, not from an instrument field. Rack and tube use the shared range
        /// rules. All nine reagent slots are offered, and empty ones are skipped.
        /// </summary>
        private static void FillAnalyzeInfo(AnalyseInfo ai, ref DataTransNativeMethods.EvtBloodCtr ctr)
        {
            DataTransNativeMethods.CtrInfo info = ctr.info;
            var position = info.Position;
            ai.InstrumentSerialNo = info.Serialno;
            ai.ParaVersion = ToParaVersion(info.SampleConfigType);
            ai.InstrumentType = AnalyseInfoHelper.GetsInstrumentType(ai.ParaVersion);
            ai.Tester = info.Tester;
            ai.AnalyseTime = info.AnalyzeDateTime.ToNullableDateTime();
            ai.BloodMode = info.Bm.ToBloodMode();
            ai.SampleMode = info.Sm.ToSampleMode();
            ai.AnalyseMode = info.AnalyzeMode.ToAnalyzeMode();
            ai.RackID = position.Shelfno >= 0 ? (int?)position.Shelfno : null;
            ai.TubeID = position.Tubeno > 0 ? (int?)position.Tubeno : null;
            ai.RackCode = position.ShelfCode;
            ai.RackIdentifier = position.RackIdentifier;

            FillReagentInfo(ai.Reagents, ctr.drDiluent);
            FillReagentInfo(ai.Reagents, ctr.dsDiluent);
            FillReagentInfo(ai.Reagents, ctr.lbHemolysin);
            FillReagentInfo(ai.Reagents, ctr.ldHemolysin);
            FillReagentInfo(ai.Reagents, ctr.lhHemolysin);
            FillReagentInfo(ai.Reagents, ctr.lnHemolysin);
            FillReagentInfo(ai.Reagents, ctr.fdColoration);
            FillReagentInfo(ai.Reagents, ctr.fnColoration);
            FillReagentInfo(ai.Reagents, ctr.frColoration);
        }

        /// <summary>
        /// SerialNumber is explicitly cleared, so a reused SampleInfo does not keep an old value.
        /// </summary>
        private static void FillSampleInfo(SampleInfo si, ref DataTransNativeMethods.CtrInfo info)
        {
            si.SampleID = info.SampleId;
            si.SerialNumber = string.Empty;
            si.ItemType = info.SampleItemType.ToItemType();
            si.RefGroup = info.ReferenceGropup;
        }

        /// <summary>
        /// Converts native alerts, dropping Invalid ones and duplicates, then hands over the Q-flag
        /// array after CorrectQFlags has rewritten its alert ids in place. SetQflagsAlarms
        /// therefore receives domain alert values in every third slot.
        /// </summary>
        private static void FillAlarm(AbnormalAlarm alarm, ref DataTransNativeMethods.CtrAlert nativeAlarm)
        {
            var alarms = new List<AbnormalAlert>();
            for (int i = 0; i < nativeAlarm.ValidCount; i++)
            {
                var nativeAlert = nativeAlarm.Flags[i];
                var convertedAlert = nativeAlert.ToAbnormalAlert();
                if (convertedAlert != AbnormalAlert.Invalid && !alarms.Contains(convertedAlert))
                {
                    alarms.Add(convertedAlert);
                }
            }
            alarm.SetAbnormalAlerts(alarms.ToArray());

            // fill q flags into alarm
            var originQFlags = nativeAlarm.Qflags.GetIntArray();
            CorrectQFlags(originQFlags);
            alarm.SetQflagsAlarms(originQFlags);
        }

        /// <summary>
        /// Like GetAbnormalAlarm, but the native CRP alarms arrive as bits. An alert is set when
        /// any of its mapped native bit positions is set. Mapped positions must lie inside the
        /// native bit array.
        /// </summary>
        private static AbnormalAlarm ToAlarm(this DataTransNativeMethods.CrpAlert nativeAlarm)
        {
            var bits = new BitArray(new byte[16]);
            var nativeAlerts = new BitArray(nativeAlarm.CrpAlarm);
            foreach (var alert in alertMap.Keys)
            {
                var attribute = alertMap[alert];
                var hasAlarm = attribute.NativeCrpAlerts.Any(a => nativeAlerts[(int)a]);
                bits.Set((int)alert, hasAlarm);
            }
            var bytes = new byte[16];
            bits.CopyTo(bytes, 0);
            var result = new AbnormalAlarm();
            result.SetAlarms(bytes);
            return result;
        }
        #endregion

        #region FillMulModeResultMode
        /// <summary>
        /// Joins the analyse modes of the first blood, CRP and SAA parts in that fixed order. A
        /// missing part contributes an empty string, so the positions stay stable for
        /// AnalyzeModeWords.JoinMode.
        /// </summary>
        private static string FillMulModeResultMode(List<AnalyzerResultBase> mulModeResults)
        {
            var bloodResult = (AnalyzerResult)mulModeResults.FirstOrDefault(r => r is AnalyzerResult);
            var bloodAnalyseMode = bloodResult != null ? bloodResult.AnalyzeInfo.AnalyseMode : String.Empty;

            var crpResult = (AnalyzerCrpResult)mulModeResults.FirstOrDefault(r => r is AnalyzerCrpResult);
            var crpAnalyseMode = crpResult != null? crpResult.AnalyzeInfo.AnalyseMode: String.Empty;

            var saaResult = (AnalyzerSaaResult)mulModeResults.FirstOrDefault(p => p is AnalyzerSaaResult);
            var saaAnalyseMode = saaResult != null ? saaResult.AnalyzeInfo.AnalyseMode : String.Empty;

            return AnalyzeModeWords.JoinMode(new string[] { bloodAnalyseMode, crpAnalyseMode, saaAnalyseMode });
        }
        #endregion

        #region CA62E FillAnalyzeInfo
        /// <summary>
        /// For the common event, the sample's CreateTime is set to the analysis time.
        /// </summary>
        private static void FillSampleInfo(SampleInfo si, ref DataTransNativeMethods.CommonCtrInfo ctrinfo)
        {
            si.SampleID = ctrinfo.SampleId;
            si.ItemType = ctrinfo.SampleItemType.ToItemType();
            si.RefGroup = ctrinfo.ReferenceGroup;
            si.CreateTime = ctrinfo.AnalyzeDateTime.ToDateTime();
        }

        /// <summary>
        /// Fills analyse info for one part of a common count event. The analyse mode, the reagent
        /// list and the count channel are all narrowed to the group given by fillResultType, so the
        /// blood, CRP and SAA parts built from one event each get only their own share.
        /// </summary>
        private static void FillAnalyzeInfo(AnalyseInfoBase ai, ref DataTransNativeMethods.CommonCtrInfo ctrinfo, ref DataTransNativeMethods.CommonCtrReagentInfo ctrreagents, FillResultType fillResultType)
        {
            InstrumentType instrumentType = ctrinfo.IvdType.ToInstrumentType();
            // The parameter version is set only when ai is an AnalyseInfo. For other
            // AnalyseInfoBase types it is left alone.
            AnalyseInfo aiInfo = ai as AnalyseInfo;
            if (null != aiInfo)
            {
                aiInfo.ParaVersion = InstrumentTypeHelper.GetParaVersion(instrumentType);
            }
            // fill mode
            var analyzeMode = ctrinfo.AnalyzeMode.ToAnalyzeMode();
            // Cleared first, so a fillResultType missing from the switch ends with an empty mode
            // rather than a stale one.
            ai.AnalyseMode = string.Empty;
            switch (fillResultType)
            {
                case FillResultType.BloodRoutine:
                    ai.AnalyseMode = AnalyzeModeWords.GetMode(analyzeMode, AnalyzeModeGroup.BloodRoutine);
                    break;
                case FillResultType.CRP:
                    ai.AnalyseMode = AnalyzeModeWords.GetMode(analyzeMode, AnalyzeModeGroup.Crp);
                    break;
                case FillResultType.A1c:
                    ai.AnalyseMode = AnalyzeModeWords.GetMode(analyzeMode, AnalyzeModeGroup.A1c);
                    break;
                case FillResultType.SAA:
                    ai.AnalyseMode = AnalyzeModeWords.GetMode(analyzeMode, AnalyzeModeGroup.Saa);
                    break;
            }
  
            // fill other info
            ai.AnalyseTime = ctrinfo.AnalyzeDateTime.ToDateTime();
            ai.InstrumentType = instrumentType;
            ai.InstrumentSerialNo = ctrinfo.SerialNo;
            ai.Tester = ctrinfo.Tester;
            ai.BloodMode = ctrinfo.BloodMode.ToBloodMode();
            ai.SampleMode = ctrinfo.SampleMode.ToSampleMode();
            // Reagents are read up to ValidCount. Invalid types are dropped by ToReagent, and a
            // reagent is kept only if the group's reagent list contains its type. The list
            // replaces ai.Reagents rather than being appended.
            var reagents = new List<ReagentObject>();
            for (int index = 0; index < ctrreagents.ValidCount; index++)
            {
                ReagentObject aReagent = ctrreagents.Reagents[index].ToReagent();
                if (aReagent != null)
                {
                    bool isContain = false;
                    switch (fillResultType)
                    {
                        case FillResultType.BloodRoutine:
                            isContain = ReagentHelper.GetReagentTypes(Group.BloodRoutine).Contains(aReagent.ReagentType);
                            break;
                        case FillResultType.CRP:
                            isContain = ReagentHelper.GetReagentTypes(Group.Crp).Contains(aReagent.ReagentType);
                            break;
                        case FillResultType.A1c:
                            isContain = ReagentHelper.GetReagentTypes(Group.A1c).Contains(aReagent.ReagentType);
                            break;
                        case FillResultType.SAA:
                            isContain = ReagentHelper.GetReagentTypes(Group.SAA).Contains(aReagent.ReagentType);
                            break;
                    }
                    if (isContain)
                    {
                        reagents.Add(aReagent);
                    }
                }
            }
            ai.Reagents = reagents;
            ai.RackID = ctrinfo.ShelfNo >= 0 ? (int?)ctrinfo.ShelfNo : null;
            ai.TubeID = ctrinfo.TubeNo > 0 ? (int?)ctrinfo.TubeNo : null;
            ai.RackCode = ctrinfo.ShelfCode;
            ai.RackIdentifier = ctrinfo.RackIdentifier;

            // Blood-routine and A1c parts always report Default. CRP and SAA report the first of
            // their channels set in the native mask, scanning the channel lists in their fixed
            // order. For example, CHANNEL2|CHANNEL3 reports Crp2, and a mask with no CRP bit
            // reports Default.
            if( fillResultType == FillResultType.BloodRoutine || fillResultType == FillResultType.A1c)
            {
                ai.CountChannel = CountChannelType.Default;
            }
            else if (fillResultType == FillResultType.CRP)
            {
                var reportChannel = CountChannelType.Default;
                foreach (var countChannelType in crpCountChannels)
                {
                    var seperateCountChannelType = ToSepearateCountChannel(ctrinfo.ChannelType, countChannelType);
                    if (seperateCountChannelType != CountChannelType.Default)
                    {
                        reportChannel = seperateCountChannelType;
                        break;
                    }
                }
                ai.CountChannel = reportChannel;
            }
            else if (fillResultType == FillResultType.SAA)
            {
                var reportChannel = CountChannelType.Default;
                foreach (var countChannelType in saaCountChannels)
                {
                    var seperateCountChannelType = ToSepearateCountChannel(ctrinfo.ChannelType, countChannelType);
                    if (seperateCountChannelType != CountChannelType.Default)
                    {
                        reportChannel = seperateCountChannelType;
                        break;
                    }
                }
                ai.CountChannel = reportChannel;
            }
             
           
            FillAnalyseFlags(ai, ctrinfo, fillResultType);
        }

        /// <summary>
        /// Returns the count channel for seperateCountChannel when every one of its bits is set in
        /// the combined mask, and Default otherwise.
        /// </summary>
        private static CountChannelType ToSepearateCountChannel(DataTransNativeMethods.ChannelType combineChannel, DataTransNativeMethods.ChannelType seperateCountChannel)
        {
            if ((combineChannel & seperateCountChannel) == seperateCountChannel)
                return ToCountChannelType(seperateCountChannel);
            else
            {
                return CountChannelType.Default;
            }
        }
        
        /// <summary>
        /// Only blood-routine parts can get analyse flags, currently the "6D" marker. Other groups
        /// always receive the joined result of an empty list.
        /// </summary>
        private static void FillAnalyseFlags(AnalyseInfoBase ai, DataTransNativeMethods.CommonCtrInfo ctrinfo,FillResultType fillResultType)
        {
            var flags = new List<string>();
            switch (fillResultType)
            {
                case FillResultType.BloodRoutine:
                    FillDiffFlags(ctrinfo, flags);
                    break;
            }
           
            ai.AnalyseFlags = AnalyzeFlagsConsts.JoinAnalyseFlag(flags.ToArray());
        }

        private static void FillDiffFlags(DataTransNativeMethods.CommonCtrInfo ctrInfo, List<string> flags)
        {
            if (ctrInfo.Reserve2 == "6D")
                flags.Add("6D");
        }
        /// <summary>
        /// Returns null for reagent types that do not map, so the caller can drop them. Dates go
        /// through GetDateTime and become null when unparsable.
        /// </summary>
        private static ReagentObject ToReagent(this DataTransNativeMethods.CommonReagent nativeReagent)
        {
            var reagentType = nativeReagent.Reagenttype.ToReagentType();
            if (reagentType == ReagentType.REAGENTTYPE_INVALID)
                return null;
            return new ReagentObject
            {
                ReagentType = reagentType,
                Batchno = nativeReagent.Batchno,
                Validdate = GetDateTime(nativeReagent.Validdate),
                Opendate = GetDateTime(nativeReagent.Opendate),
                Invaliddate = GetDateTime(nativeReagent.Invaliddate),
                Operator = nativeReagent.Operator,
                Volumn = nativeReagent.Volumn,
                Validdays = nativeReagent.Validdays,
            };
        }
        #endregion

        /// <summary>
        /// Takes the first ValidCount native parameters, builds each with ToParam, and keeps only
        /// names listed in ParaNameWords.TestParametersMap for the part's test type. If the map has
        /// no entry for that type, the part gets no parameters at all.
        /// </summary>
        private static void FillParameters(Parameters parameters, ref DataTransNativeMethods.CommonCtrParam nativeParameters, FillResultType fillResultType)
        {
            var paramCount = nativeParameters.ValidCount;
            for (int j = 0; j < paramCount; j++)
            {
                ParamObject param = nativeParameters.Result[j].ToParam();
                if (param != null)
                {
                    bool isContains = false;
                    switch (fillResultType)
                    {
                        case FillResultType.CRP:
                            isContains = ParaNameWords.TestParametersMap.ContainsKey(TestType.Crp) ? ParaNameWords.TestParametersMap[TestType.Crp].Contains(param.Name) : false;
                            break;
                        case FillResultType.SAA:
                            isContains = ParaNameWords.TestParametersMap.ContainsKey(TestType.SAA) ? ParaNameWords.TestParametersMap[TestType.SAA].Contains(param.Name) : false;
                            break;
                        case FillResultType.BloodRoutine:
                            isContains = ParaNameWords.TestParametersMap.ContainsKey(TestType.BloodRoutine) ? ParaNameWords.TestParametersMap[TestType.BloodRoutine].Contains(param.Name) : false;
                            break;
                        case FillResultType.A1c:
                            isContains = ParaNameWords.TestParametersMap.ContainsKey(TestType.HbA1c) ? ParaNameWords.TestParametersMap[TestType.HbA1c].Contains(param.Name) : false;
                            break;
                        default:
                            isContains = false;
                            break;
                    }
                    if (isContains)
                    {
                        parameters.Add(param);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a parameter from a common-event entry whose values arrive as text. An unknown
        /// name or an empty report value gives null, which callers drop. The reference value is
        /// converted the same way and may be null.
        /// </summary>
        private static ParamObject ToParam(this DataTransNativeMethods.CommonParam nativeParam)
        {
            var paramName = nativeParam.ParamName.ToParamName();
            if(string.IsNullOrEmpty(paramName))
            {
                return null;
            }
            var unit = nativeParam.Unit;
            object orgVal = ConvertCommonCtrParamValue(paramName, nativeParam.ReportValue, unit);
            if (orgVal == null)
            {
                return null;
            }
            var refVal = ConvertCommonCtrParamValue(paramName, nativeParam.ReferenceValue, unit);

            var convertFlag = ConvertParamFlag(nativeParam.Flag);
            double high = ConvertCommonCtrParamLimit(nativeParam.High);
            double low = ConvertCommonCtrParamLimit(nativeParam.Low);
            
            return new ParamObject(paramName, paramName, orgVal, orgVal, refVal, unit, convertFlag, convertFlag, convertFlag, high, low);
        }

        /// <summary>
        /// Tries three readings in order. For example, "12.5" becomes the double 12.5. For a CRP or
        /// SAA parameter, "&lt; 0.5" becomes "&lt; 0.50" when the unit's precision is two digits.
        /// Anything else, such as "abc", is returned as the original text. Null or empty input
        /// gives null.
        /// </summary>
        static object ConvertCommonCtrParamValue(string paramName, string nativeValue, string unit)
        {
            if (string.IsNullOrEmpty(nativeValue))
            {
                return null;
            }

            double dValue = 0.0;
            var convertResult = nativeValue;
            if (Double.TryParse(nativeValue, NumberStyles.Any, CultureInfo.InvariantCulture, out dValue))
            {
                return dValue;
            }
            else if(TryConvertCommonParamValueWithGreaterThanSignOrLessThanSign(paramName, nativeValue, unit, out convertResult))
            {
                return convertResult;
            }
            else
            {
                return nativeValue;
            }
        }

        /// <summary>
        /// Limits that are missing or not plain numbers become the shared empty-parameter value.
        /// Double.TryParse returns false for null.
        /// </summary>
        static double ConvertCommonCtrParamLimit(string nativeValue)
        {
            double dValue = 0.0;
           
            if (Double.TryParse(nativeValue, NumberStyles.Any, CultureInfo.InvariantCulture, out dValue))
            {
                return dValue;
            }
            else
            {
                return ParamConstValues.Instance.EmptyParamValue;
            }
        }

        /// <summary>
        /// ORs the flag of every character. For example, a text with two mapped characters gives
        /// the union of their flags. Unknown characters add nothing, and an empty string gives
        /// None.
        /// </summary>
        static ParamFlag ConvertParamFlag(string nativeFlag)
        {
            ParamFlag flag = ParamFlag.None;
            foreach (char chr in nativeFlag)
            {
                flag |= ToParamFlag(chr);
            }

            return flag;
        }

        /// <summary>
        /// Builds alerts and Q-flags for one part of a common event. Each native alert is kept once
        /// if it converts to a non-Invalid value that the part's group contains. Q-flags are kept
        /// once per alert value. The blood-routine part checks them against the BloodRoutine group,
        /// and every other part against the Crp group.
        /// </summary>
        private static void FillAlarms(AbnormalAlarm alarms, ref DataTransNativeMethods.CommonCtrAlert ctralerts, ref DataTransNativeMethods.CommonCtrQFlag ctrqflags, FillResultType fillResultType)
        {
            var newAlerts = new List<AbnormalAlert>();
            for (int i = 0; i < ctralerts.ValidCount; i++)
            {
                var nativeAlert = ctralerts.Flags[i];
                var convertedAlert = nativeAlert.ToAbnormalAlert();
                var match = false; 
                switch (fillResultType)
                {
                    case FillResultType.BloodRoutine:
                        match = AbnormalAlertHelper.GetAlerts(Group.BloodRoutine).Contains(convertedAlert);
                        break;
                    case FillResultType.CRP:
                        match = AbnormalAlertHelper.GetAlerts(Group.Crp).Contains(convertedAlert);
                        break;
                    case FillResultType.SAA:
                        match = AbnormalAlertHelper.GetAlerts(Group.SAA).Contains(convertedAlert);
                        break;
                }
                // The duplicate check runs on the accepted list, so a repeated native alert adds
                // nothing. For an A1c part, match stays false here and no alerts are kept.
                if (convertedAlert != AbnormalAlert.Invalid && !newAlerts.Contains(convertedAlert))
                {
                    if (match)
                    {
                        newAlerts.Add(convertedAlert);
                    }
                }
            }

            var newQflags = new List<QFlagValue>();
            for (int i = 0; i < ctrqflags.ValidCount; i++)
            {
                var qflag = ctrqflags.Flags[i].ToQflag();
                if (qflag != null)
                {
                    bool match = fillResultType == FillResultType.BloodRoutine ? AbnormalAlertHelper.GetAlerts(Group.BloodRoutine).Contains(qflag.Alert) : AbnormalAlertHelper.GetAlerts(Group.Crp).Contains(qflag.Alert); 
                    if (!newQflags.Any(f => f.Alert == qflag.Alert))
                    {
                        if (match)
                        {
                            newQflags.Add(qflag);
                        }
                    }
                }
            }

            alarms.SetAbnormalAlerts(newAlerts.ToArray());
            alarms.SetQflagsAlarms(newQflags.ToArray());
        }

        /// <summary>
        /// Same filtering as FillAlarms but against the A1c alert group. No Q-flags are set for A1c
        /// results.
        /// </summary>
        private static void FillA1cAlarms(AbnormalAlarm alarms, ref DataTransNativeMethods.CommonCtrAlert ctralerts)
        {
            var newAlerts = new List<AbnormalAlert>();
            for (int i = 0; i < ctralerts.ValidCount; i++)
            {
                var nativeAlert = ctralerts.Flags[i];
                var convertedAlert = nativeAlert.ToAbnormalAlert();

                var match = AbnormalAlertHelper.GetAlerts(Group.A1c).Contains(convertedAlert);
                if (convertedAlert != AbnormalAlert.Invalid && !newAlerts.Contains(convertedAlert))
                {
                    if (match)
                    {
                        newAlerts.Add(convertedAlert);
                    }
                }
            }
           
            alarms.SetAbnormalAlerts(newAlerts.ToArray());
        }

        /// <summary>
        /// A Q-flag whose type does not map to an alert gives null and is skipped by FillAlarms.
        /// </summary>
        private static QFlagValue ToQflag(this DataTransNativeMethods.CommonQFlag nativeFlag)
        {
            var alert = nativeFlag.FlagType.ToAbnormalAlert();
            if (alert == AbnormalAlert.Invalid)
            {
                return null;
            }
            return new QFlagValue(alert, nativeFlag.Threshold, nativeFlag.FlagValue);
        }

        /// <summary>
        /// Assigns each valid native histogram and scattergram to its slot in the graph by type.
        /// Unknown types are ignored, and a later entry of the same type replaces an earlier one.
        /// hasGrid is passed to ToScatter, which uses it only for the ERP scattergram.
        /// </summary>
        private static void FillGraph(GraphData graph, ref DataTransNativeMethods.CommonCtrHisto ctrhists, ref DataTransNativeMethods.CommonCtrScatterInfo ctrscatters, Boolean hasGrid)
        {
            for (int i = 0; i < ctrhists.ValidCount; i++)
            {
                var nativeHist = ctrhists.Histo[i];
                switch (nativeHist.HistoType)
                {
                    case DataTransNativeMethods.HistoType.HISTO_WBC:
                        graph.WbcHist = ToHist(ref nativeHist);
                        break;
                    case DataTransNativeMethods.HistoType.HISTO_RBC:
                        graph.RbcHist = ToHist(ref nativeHist);
                        break;
                    case DataTransNativeMethods.HistoType.HISTO_PLT:
                        graph.PltHist = ToHist(ref nativeHist);
                        break;
                }
            }

            for (int i = 0; i < ctrscatters.ValidCount; i++)
            {
                var nativeScatter = ctrscatters.Scatter[i];
                switch (nativeScatter.Type)
                {
                    case DataTransNativeMethods.ScatterType.SCATTER_BASO:
                        graph.BasoScatter = ToScatter(ref nativeScatter, hasGrid);
                        break;
                    case DataTransNativeMethods.ScatterType.SCATTER_DIFF:
                        graph.DiffScatter = ToScatter(ref nativeScatter, hasGrid);
                        break;
                    case DataTransNativeMethods.ScatterType.SCATTER_NRBC:
                        graph.NrbcScatter = ToScatter(ref nativeScatter, hasGrid);
                        break;
                    case DataTransNativeMethods.ScatterType.SCATTER_RET:
                        graph.RetScatter = ToScatter(ref nativeScatter, hasGrid);
                        break;
                    case DataTransNativeMethods.ScatterType.SCATTER_WNB:
                        graph.WnbScatter = ToScatter(ref nativeScatter, hasGrid);
                        break;
                    case DataTransNativeMethods.ScatterType.SCATTER_PLTO:
                        graph.PltOScatter = ToScatter(ref nativeScatter, hasGrid);
                        break;
                    case DataTransNativeMethods.ScatterType.SCATTER_ERP:
                        graph.RbcScatter = ToScatter(ref nativeScatter, hasGrid);
                        break;
                }
            }

            // Hidden-cell flags are cast by numeric value to DiffCellType, so the two enums must
            // share numbering. When there are none, SetHiddenFlags is not called and the graph
            // keeps its defaults.
            DataTransNativeMethods.ScatterCellType[] hiddenFlagArray = ctrscatters.GetValidHiddenFlags();

            if (hiddenFlagArray != null && hiddenFlagArray.Length >= 1)
            {
                var hiddenFlags = hiddenFlagArray.Select(c => (DiffCellType)c).ToList();
                graph.SetHiddenFlags(hiddenFlags);
            }
        }

        /// <summary>
        /// Wraps a common-event histogram. The first two valid lines become left and right, and
        /// missing lines become 0 through ElementAtOrDefault. A null buffer becomes empty. Reserve1
        /// equal to "bmp" sets the histogram's last constructor flag.
        /// </summary>
        private static Histogram ToHist(ref DataTransNativeMethods.CommonHistoInfo nativeHist)
        {
            var buffer = nativeHist.Data.ToBytes();
            buffer = buffer == null ? new byte[0] : buffer;

            var validLines = nativeHist.GetValidLines();
            validLines = validLines == null ? new int[0] : validLines;

            var hist = new Histogram(nativeHist.Total,
                buffer.Length,
                nativeHist.UnitaryHeight,
                validLines.ElementAtOrDefault(0),
                validLines.ElementAtOrDefault(1),
                buffer,
                nativeHist.MaxWidth,
                nativeHist.Reserve1 == "bmp");
            return hist;
        }

        /// <summary>
        /// Builds a common-event scattergram. Dimensions come from the native dimension list, the
        /// multiple type from the Reserve1 text, and Reserve1 equal to "bmp" sets the
        /// isHemaSlideScanner flag. Only the ERP type can get grid values.
        /// </summary>
        private static Scattergram ToScatter(
            ref DataTransNativeMethods.CommonCtrScatter nativeScatter, Boolean hasGrid)
        {
            var buffer = nativeScatter.Data.ToBytes();
            buffer = buffer == null ? new byte[0] : buffer;

            var dimensionTypeList = nativeScatter.GetDimensions();
            var dimensions = dimensionTypeList.Select(
                d => new ScatterDimension(d.Type.ToDimensionType(), d.Max)).ToList();
            var multiType = GetMultipleType(nativeScatter.Reserve1);
            var isHemaSlideScanner = nativeScatter.Reserve1 == "bmp";

            switch (nativeScatter.Type)
            {
                case DataTransNativeMethods.ScatterType.SCATTER_DIFF:
                case DataTransNativeMethods.ScatterType.SCATTER_BASO:
                case DataTransNativeMethods.ScatterType.SCATTER_NRBC:
                case DataTransNativeMethods.ScatterType.SCATTER_RET:
                case DataTransNativeMethods.ScatterType.SCATTER_WNB:
                    return new Scattergram(dimensions, buffer, multiType, 0, 0, 0, 0, new List<byte[]>(), isHemaSlideScanner);
                // With hasGrid, the ERP scattergram gets four fixed byte values and the shared
                // RbcSctGrid list. Without it, it gets zeros and an empty list like the other
                // types.
                case DataTransNativeMethods.ScatterType.SCATTER_ERP:
                    return new Scattergram(dimensions, buffer, multiType, 
                        hasGrid ? (byte)59 : (byte)0,
                        hasGrid ? (byte)87 : (byte)0,
                        hasGrid ? (byte)67 : (byte)0,
                        hasGrid ? (byte)33 : (byte)0,
                        hasGrid ? CommportGenericNativeDefine.RbcSctGrid : new List<byte[]>(),
                        isHemaSlideScanner);
                case DataTransNativeMethods.ScatterType.SCATTER_PLTO:
                default:
                    return new Scattergram(dimensions, buffer, multiType, 0, 0, 0, 0, new List<byte[]>(), isHemaSlideScanner);
            }
        }

        /// <summary>
        /// Reads the multiple type from a marker text. "A" is checked first, so a text containing
        /// both "A" and "B" gives Three. Null, empty or unmarked text gives None.
        /// </summary>
        private static MultipleType GetMultipleType(string multipleType)
        {
            if (string.IsNullOrEmpty(multipleType))
            {
                return MultipleType.None;
            }
            try
            {
                if (multipleType.Contains("A"))
                {
                    return MultipleType.Three;
                }
                else if (multipleType.Contains("B"))
                {
                    return MultipleType.Eight;
                }
                else
                {
                    return MultipleType.None;
                }
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return MultipleType.None;
            }
        }

        /// <summary>
        /// Reformats a CRP or SAA value written with a leading comparison sign to the precision of
        /// the parameter's unit. Example: "&lt;0.5" with a unit of two digits gives "&lt;0.50", and
        /// "&lt; 0.5" keeps its space. Without a unit entry the text is returned unchanged and the
        /// method reports failure.
        /// </summary>
        static bool TryConvertCommonParamValueWithGreaterThanSignOrLessThanSign(string paramName, string nativeParamValue, string unit, out string convertParamValue)
        {
            convertParamValue = nativeParamValue;
            if (string.IsNullOrEmpty(nativeParamValue))
            {
                return false;
            }

            double dValue = ParamConstValues.Instance.EmptyParamValue;
            string sign = string.Empty;
            bool hasMarkValueSeperator = false;
            bool convertParamValueSuccess = TryConvertParamValueWithGreaterThanSignOrLessThanSign(paramName, nativeParamValue, out dValue, out sign, out hasMarkValueSeperator);

            if (convertParamValueSuccess)
            {
                //根据参数结果值单位获取精度
                UnitConvertInfo info = UnitConvertInfoCollection.Instance.GetConvertInfo(paramName, unit); //因为参数结果值单位就是报告单位
                if (info == null)
                {
                    convertParamValue = nativeParamValue;
                    return false;
                }
                string format = string.Format(CultureInfo.InvariantCulture, "F{0}", info.Digit);
                // The digits after the sign are rebuilt from the parsed number, so precision
                // follows the unit, not the native text. ToString(format) uses the current culture
                // for the decimal mark.
                convertParamValue = sign+(hasMarkValueSeperator?" ":string.Empty) + dValue.ToString(format);
            }
            else
            {
                convertParamValue = nativeParamValue;
            }
            return convertParamValueSuccess;
        }

        /// <summary>
        /// A parameter qualifies when ParaNameWords.CrpParameters lists it or its name is exactly
        /// "SAA".
        /// </summary>
        static bool IsCrpOrSaaParameter(string paramName)
        {
            if(string.IsNullOrEmpty(paramName))
            {
                return false;
            }
            return ParaNameWords.CrpParameters.Contains(paramName) || paramName == "SAA";
        }

        /// <summary>
        /// Splits a signed value into sign, optional separating space and number. It succeeds only
        /// for CRP or SAA parameters whose text matches the pattern, so for any other parameter it
        /// returns false without parsing. Non-critical exceptions are logged and also give false.
        /// </summary>
        static bool TryConvertParamValueWithGreaterThanSignOrLessThanSign(string paramName, string paramValue, 
            out double convertValue, out string sign, out bool hasMarkValueSeperator)
        {
            convertValue = ParamConstValues.Instance.EmptyParamValue;
            sign = string.Empty;
            hasMarkValueSeperator = false;

            if (string.IsNullOrEmpty(paramName) || string.IsNullOrEmpty(paramValue))
            {
                return false;
            }

            try
            {
                // The pattern needs one leading sign character, at most one space, at least one
                // digit and an optional decimal part. For example, "<0.5", "> 12" and "<3." match,
                // while "<-1" and "< 1e3" do not.
                string reg = @"^[<|>] ?[\d]+\.?[\d]*$";
                Regex rg = new Regex(reg);
                bool valueIsVaild = rg.IsMatch(paramValue);

                if (IsCrpOrSaaParameter(paramName))
                {
                    if (valueIsVaild)
                    {
                        sign = paramValue.Substring(0, 1);
                        // Safe to index position 1, because the pattern guarantees at least two
                        // characters. A space there is recorded so the reformatted text can keep
                        // it. For example, "> 12" gives sign ">", separator true and number 12.
                        hasMarkValueSeperator = paramValue.Substring(1, 1) == " ";
                        string paramValueWithoutSign = paramValue.Substring(1, paramValue.Length - 1).Trim(); //去掉小于号和大于号
                        double number=0.0;
                        bool ret = Double.TryParse(paramValueWithoutSign, NumberStyles.Any, CultureInfo.InvariantCulture, out number);
                        if(ret)
                        {
                            convertValue = number;
                        }

                        // A successful return means both the pattern and the invariant parse
                        // succeeded. convertValue is the parsed number then, and otherwise stays
                        // at the shared empty-parameter value.
                        return ret;
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return false;
            }
        }
        #endregion
        #endregion
    }
}
