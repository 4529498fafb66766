/*
 * Converts between the analyzer's domain objects and ASTM LIS2-A2 style messages. The domain
 * objects are a sample query, a query response, a count result and a QC result. The messages are
 * built from header, patient, order, result, comment and terminator records. On the way out,
 * ToMessage uses GetsToMessage to pick an encoder by the runtime type of the value; the encoder
 * builds a header with EncodeMsh, then the records its object needs, then a terminator, and
 * attaches the list to msg in one TryAddSegments call. On the way in, ToObject gets the segment
 * list from the base class, GetsToObject reads the service code from header field 11 to choose a
 * reader, and the readers pull values back with ReadPatientInfo, ReadOrderInfo and
 * ParseResultRecord, so field positions on both sides must stay in step. Codes, protocol version
 * and graph formats come from base-class state, set numbers travel by ref through the Add helpers,
 * and most failures are logged in finally blocks and returned as false or null.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CustomControls;
    using Quavito.Hematology.LisServicePlatform;
    using Quavito.Hematology.Utility;
    using DimensionType = Quavito.Hematology.CommonTypes.DimensionType;

    /// <summary>
    /// Adds no instance state of its own. The code tables, protocol version, graph formats and
    /// logger it uses all come from the base class. Its only static data is the age unit map and
    /// the record type and status letters declared below.
    /// </summary>
    public class AstmLisObjectConvertor :　LisObjectConvertorBase
    {
        /// <summary>
        /// Record type letters compared with each segment's SegType when a reader looks for its
        /// records. Only H, Q, P, O and R are searched for, so the comment records that AddMsc
        /// writes are never read back by this class.
        /// </summary>
        private const string RecordTypeHeader = "H";
        private const string RecordTypeQuery = "Q";
        private const string RecordTypePatient = "P";
        private const string RecordTypeOrder = "O";
        private const string RecordTypeResult = "R";

        /// <summary>
        /// EncodeMsh writes this text into header field 13 of every outgoing message. Incoming
        /// headers are not compared with it, so a message that carries another version text is
        /// still read.
        /// </summary>
        private const string AstmVersion = "LIS2-A2";

        /// <summary>
        /// Values of the order status field: Q and X are read as a successful query response, Y as
        /// a failed one, F marks a final result.
        /// </summary>
        public const string QueryResultOk = "Q";
        public const string QueryResultFail = "Y";
        public const string QueryResultSkip = "X";
        public const string FinalResult = "F";
        /// <summary>
        /// Fixed values for fields 3 and 5 of every comment record that EncodeMsc builds; the
        /// comment text goes in field 4, between them.
        /// </summary>
        private const string CStatusSourceOfComment = "P";
        private const string CStatusCommentType = "G";

        /// <summary>
        /// Unit letters line up with the AgeType list by position; keep both lists in step, since
        /// the same map is used to write and read the age unit.
        /// </summary>
        private static Dictionary<AgeType, string> ageUnitMap = CollectionAdditory.CreateDictionary(new List<AgeType> 
        {
            AgeType.Year, AgeType.Month, AgeType.Day, AgeType.Hour, AgeType.Week 
        }, new List<String> 
        { 
            "Y", "M", "D", "H", "W" 
        });

        /// <summary>
        /// Every argument goes straight to the base class. The chromatogram format defaults to None
        /// here, and AddChromaMsrs writes nothing when the configured chromatogram format is None.
        /// </summary>
        public AstmLisObjectConvertor(
            string srcProtocolVersion,
            bool withCrp,
            CommunicationGraphData srcHistGraph,
            CommunicationGraphData srcScatterGraph,
            CommunicationGraphData srcChromGraph = CommunicationGraphData.None)
            : base(srcProtocolVersion, withCrp, srcHistGraph, srcScatterGraph, srcChromGraph)
        {
        }

        /// <summary>
        /// Clone uses this constructor. Everything copied is base-class state, because this class
        /// declares no fields of its own.
        /// </summary>
        public AstmLisObjectConvertor(AstmLisObjectConvertor src)
            : base(src)
        {
        }

        public override bool Equals(ILisObjectConvertor other)
        {
            return this.Equals(other as AstmLisObjectConvertor);
        }

        public override object Clone()
        {
            // The clone is built through the copy constructor, so it carries the same protocol
            // version and graph formats as this instance.
            return new AstmLisObjectConvertor(this);
        }

        /// <summary>
        /// A null value or msg throws at once, before the try block, so those cases are not logged.
        /// Every other failure comes back as false and is logged. Each encoder attaches its
        /// finished segment list to msg in a single TryAddSegments call at its end, so a failure in
        /// an earlier step returns before that call is made.
        /// </summary>
        public override bool ToMessage(object value, LisMessage msg)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            // Declared before the try block so the finally block can log them. A null func in the
            // log means the value was of an unsupported type. A set func with res false means the
            // chosen encoder failed.
            var func = default(Func<object, LisMessage, bool>);
            var res = false;
            var isSuccess = false;

            try
            {
                // Unsupported value types give no converter and return false; this, a false result
                // and any exception are all logged by the finally block before the caller sees
                // them.
                func = this.GetsToMessage(value);
                if (func == null)
                {
                    return false;
                }

                // If the encoder throws, isSuccess is still false, so the finally block logs the
                // state before the exception reaches the caller.
                res = func(value, msg);
                isSuccess = res;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger, 
                        "AstmLisObjectConvertor.ToMessage:fail, value is {0}, msg is {1}, func is {2}, " +
                        "res is {3}, isSuccess is {4}.", 
                        value,
                        msg,
                        func,
                        res,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Only a null msg throws here. A message whose segments cannot be obtained, whose service
        /// code is unknown, or whose reader gives null yields null, and that case is logged.
        /// </summary>
        public override object ToObject(LisMessage msg, object reserve = null)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            // Kept outside the try block so the failure log shows how far conversion got. A null
            // segments, a null func and a null ret each point to a different stage.
            var segments = default(List<ILisMsgSegment>);
            var func = default(Func<List<ILisMsgSegment>, object>);
            var ret = default(object);
            var isSuccess = false;

            try
            {
                // A null at any stage (segments, converter or converted object) returns null and
                // is logged.
                segments = this.GetsSegments(msg);
                if (segments == null)
                {
                    return null;
                }

                func = GetsToObject(segments);
                if (func == null)
                {
                    return null;
                }

                // The reader receives the whole segment list, including the header, and looks up
                // its own records by type letter.
                ret = func(segments);
                if (ret == null)
                {
                    return null;
                }

                isSuccess = true;
                return ret;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger, 
                        "AstmLisObjectConvertor.ToObject:fail, " +
                        "msg is {0}, " +
                        "segments is {1}, " +
                        "func is {2}, " +
                        "ret is {3}, " +
                        "isSuccess is {4}.",
                        msg,
                        segments,
                        func,
                        ret,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// The response encoder uses this check for the sample serial number. It shares its version
        /// test with NeedTransmitInstrumentName, so both values are switched on for the same
        /// protocol versions. For example, a matching version with an empty serial number still
        /// sends no serial number record.
        /// </summary>
        private static bool NeedTransmitSerialNumber(string protocolVersion, string serialNumber)
        {
            // Serial number and instrument name are sent only for LabXpert versions, versions
            // above BC6800AstmV6 and BC6000 versions, and only when the value is non-empty.
            var res = LisProtocolWords.IsLabXpertVersion(protocolVersion)
                || LisProtocolWords.IsVersionAbove(protocolVersion, "BC6800AstmV6")
                || LisProtocolWords.IsBC6000Version(protocolVersion);
            return res && !String.IsNullOrEmpty(serialNumber);
        }

        /// <summary>
        /// The result and QC encoders use this check for the instrument name attribute. Apart from
        /// the value it tests, its logic is the same as NeedTransmitSerialNumber.
        /// </summary>
        private static bool NeedTransmitInstrumentName(string protocolVersion, string instrumentName)
        {
            var res = LisProtocolWords.IsLabXpertVersion(protocolVersion)
                || LisProtocolWords.IsVersionAbove(protocolVersion, "BC6800AstmV6")
                || LisProtocolWords.IsBC6000Version(protocolVersion);
            return res && !String.IsNullOrEmpty(instrumentName);
        }

        /// <summary>
        /// Fills pi from a patient record. A null record returns at once and leaves pi as the
        /// caller made it. Otherwise every property below is assigned. A field missing from the
        /// record therefore overwrites an earlier value with an empty string or a null date or age,
        /// rather than keeping it.
        /// </summary>
        private static void ReadPatientInfo(ILisMsgSegment patientRecord, PatientInfo pi)
        {
            if (patientRecord == null)
            {
                return;
            }

            // 患者编号
            string[] fields = null;
            // Field indices match EncodeMsp: 5 id, 6 name and last name, 8 birthday, age and unit,
            // 9 gender, 25 department, 26 area and bed.
            var getID = patientRecord.TryGetField(5, out fields);
            // Each read checks the success flag, a null array and the component count before
            // indexing. An absent or short field therefore gives an empty value rather than an
            // index exception.
            pi.PatientID = getID && fields != null && fields.Length > 0 ? fields[0] : string.Empty;

            // 患者姓名，姓，名，中间名，前缀，后缀，字典表码
            fields = null;
            var getName = patientRecord.TryGetField(6, out fields);
            pi.PatientName = getName && fields != null && fields.Length > 0 ? fields[0] : string.Empty;
            // The last name is the second component of field 6. This matches the two-component
            // field that EncodeMsp writes from PatientName and PatientLastName.
            pi.PatientLastName = getName && fields != null && fields.Length > 1 ? fields[1] : string.Empty;

            // 出生日期，年龄，年龄单位
            fields = null;
            var getBirth = patientRecord.TryGetField(8, out fields);
            pi.Birthday = getBirth && fields != null && fields.Length > 0 ? LisObjectConvertorBase.ToDateTime(fields[0]) : default(DateTime?);
            pi.Age = getBirth && fields != null && fields.Length > 1 ? LisObjectConvertorBase.ToDouble(fields[1]) : default(Double?);
            // An age unit missing from ageUnitMap, or an absent third component, leaves the
            // default AgeType.
            pi.AgeType = getBirth && fields != null && fields.Length > 2 
                ? LisObjectConvertorBase.TryGetKey<AgeType, String>(ageUnitMap, fields[2], default(AgeType))
                : default(AgeType);

            // 性别
            fields = null;
            var getGender = patientRecord.TryGetField(9, out fields);
            // Gender is kept as the raw protocol text with no mapping, the same text EncodeMsp
            // sends back out.
            pi.Gender = getGender && fields != null && fields.Length > 0 ? fields[0] : String.Empty;

            // 科室
            fields = null;
            var getDepartment = patientRecord.TryGetField(25, out fields);
            // The department is read from field 25, the same position EncodeMsp writes it to.
            pi.Department = getDepartment && fields != null && fields.Length > 0 ? fields[0] : string.Empty;

            // 床位
            fields = null;
            var getBedNo = patientRecord.TryGetField(26, out fields);
            // Field 26 carries the area first and the bed second, as EncodeMsp writes them. A
            // field with one component sets the area and leaves BedNo empty.
            pi.PatientArea = getBedNo && fields != null && fields.Length > 0 ? fields[0] : String.Empty;
            pi.BedNo = getBedNo && fields != null && fields.Length > 1 ? fields[1] : string.Empty;
        }

        /// <summary>
        /// Fills analysis, sample and patient data from a sample order record and, for responses,
        /// decodes the query status. Both out values start as false, so every early return leaves
        /// them defined. When isResponseOrder is false the status field is read but not tested. A
        /// result order with status F, or with any other status, therefore has all its fields read.
        /// </summary>
        private static void ReadOrderInfo(
            ILisMsgSegment orderRecord,
            bool isResponseOrder,
            AnalyseInfo ai,
            SampleInfo si,
            PatientInfo pi,
            out bool queryOk,
            out bool hasASResponse)
        {
            queryOk = false;
            hasASResponse = false;
            if (orderRecord == null)
            {
                return;
            }

            // 记录状态
            string[] fields = null;
            // Field 26 carries the record status; a missing field gives an empty status, which a
            // response treats as a failed query.
            var getStatusRes = orderRecord.TryGetField(26, out fields);
            var status = getStatusRes && fields != null && fields.Length > 0 ? fields[0] : string.Empty;

            // response中,状态为"Q"或"X"表示确认成功,状态为"Y"表示确认失败
            if (isResponseOrder)
            {
                // In a response, "Q" is accepted and the order fields are read; "X" is accepted
                // but flagged as an AS response and returns before any sample or patient field is
                // read; "Y" and any other value leave queryOk false and also read nothing.
                switch (status)
                {
                    case QueryResultOk:
                    {
                        // Only the Q case falls out of the switch and goes on to read the order
                        // fields. Those fields then fill ai, si and pi just as for a result order.
                        queryOk = true;
                        break;
                    }
                    case QueryResultSkip:
                    {
                        queryOk = true;
                        hasASResponse = true;
                        // queryOk is true here, but the sample, patient and analysis objects stay
                        // as the caller created them.
                        return;
                    }
                    default:
                    {
                        return;
                    }
                }
            }

            // 样本编号
            fields = null;
            // Order field indices match the sample order written by EncodeMso.
            var getIDRes = orderRecord.TryGetField(3, out fields);
            // Stored exactly as sent. The result reader later passes it through CorrectSampleId,
            // while the response reader keeps it unchanged.
            si.SampleID = getIDRes && fields != null && fields.Length > 0 ? fields[0] : string.Empty;

            // 急诊状态
            fields = null;
            var getEmergencyStateRes = orderRecord.TryGetField(6, out fields);
            var emergencyState = getEmergencyStateRes && fields != null && fields.Length > 0 ? fields[0] : string.Empty;
            // The raw text is empty when the field is missing. It goes through
            // ToInternalEmergencyState, the reading counterpart of the ToProtocolEmergencyState
            // call that EncodeMso makes for field 6.
            si.EmergencyState = ToInternalEmergencyState(emergencyState);

            // 检验时间
            fields = null;
            var getAnalyseDateRes = orderRecord.TryGetField(7, out fields);
            // The test time goes to the analysis info, while the sampling and submission times
            // read below go to the sample info. EncodeMso reads these values from the same objects
            // when writing.
            ai.AnalyseTime = getAnalyseDateRes && fields != null && fields.Length > 0 ? LisObjectConvertorBase.ToDateTime(fields[0]) : default(DateTime?);

            // 采样时间
            fields = null;
            var getSampleDateRes = orderRecord.TryGetField(8, out fields);
            si.SampleTime = getSampleDateRes && fields != null && fields.Length > 0 ? LisObjectConvertorBase.ToDateTime(fields[0]) : default(DateTime?);

            // 提交人
            fields = null;
            var getSubmitterRes = orderRecord.TryGetField(11, out fields);
            si.Submiter = getSubmitterRes && fields != null && fields.Length > 0 ? fields[0] : String.Empty;

            // 疑似病种备注
            fields = null;
            var getDiagnosisRes = orderRecord.TryGetField(14, out fields);
            // Field 14 of the order record carries the patient's diagnosis, so pi is updated here
            // as well as in ReadPatientInfo.
            pi.Diagnosis = getDiagnosisRes && fields != null && fields.Length > 0 ? fields[0] : string.Empty;

            // 提交时间
            fields = null;
            var getSubmitDateRes = orderRecord.TryGetField(15, out fields);
            si.SubmissionTime = getSubmitDateRes && fields != null && fields.Length > 0 ? LisObjectConvertorBase.ToDateTime(fields[0]) : default(DateTime?);

            // 标本类型
            fields = null;
            var getSampleTypeRes = orderRecord.TryGetField(16, out fields);
            // Only the first component is kept. EncodeMso writes field 16 with a second, empty
            // component that is not read back.
            si.SpecimenType = getSampleTypeRes && fields != null && fields.Length > 0 ? fields[0] : String.Empty;

            // 检验员
            fields = null;
            var getTesterRes = orderRecord.TryGetField(17, out fields);
            // The tester goes into the analysis info, the same object EncodeMso takes it from when
            // writing field 17.
            ai.Tester = getTesterRes && fields != null && fields.Length > 0 ? fields[0] : String.Empty;
        }

        /// <summary>
        /// A QC order carries no sample or patient data. Only the test time in field 7 and the
        /// tester in field 17 are read, the two fields of the QC EncodeMso whose values are not
        /// fixed. A null record leaves result untouched.
        /// </summary>
        private static void ReadOrderInfo(ILisMsgSegment orderRecord, LisQCResult result)
        {
            if (orderRecord == null)
            {
                return;
            }

            // 检验时间
            string[] fields = null;
            var getAnalyseDateRes = orderRecord.TryGetField(7, out fields);
            result.ResultInfo.TestTime = getAnalyseDateRes && fields != null && fields.Length > 0 ? LisObjectConvertorBase.ToDateTime(fields[0]) : default(DateTime?);

            // 检验员
            fields = null;
            var getTesterRes = orderRecord.TryGetField(17, out fields);
            result.ResultInfo.Tester = getTesterRes && fields != null && fields.Length > 0 ? fields[0] : String.Empty;
        }

        /// <summary>
        /// In both readers this runs only after the base ReadCommonAttributes has declined the id,
        /// so it only catches ids the base reader does not handle. The value is stored as raw text
        /// with no mapping.
        /// </summary>
        private static bool ReadCommonAttributeResultRecord(PatientInfo pi, string id, string value)
        {
            // Only charge type and patient type are handled here; every other id returns false.
            switch (id)
            {
                case AttributeChargeType:
                {
                    pi.ChargeType = value;
                    return true;
                }

                case AttributePatientType:
                {
                    pi.PatientType = value;
                    return true;
                }

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Turns one result record into a parameter and adds it to parameters. For example, take an
        /// id found in paramAttributes, unit "g/L", lower "110", upper "160" and a flag field. This
        /// yields a ParamObject with unit "g/L", Low parsed from "110", High parsed from "160", and
        /// the flag derived from the whole flag field.
        /// </summary>
        private static bool ReadParametersResultRecord(
            ILisLogger logger,
            Parameters parameters, 
            string id, 
            string value,
            string unit,
            string lower,
            string upper,
            string[] flags)
        {
            // Unknown ids return false so the caller can try the alert and graph readers next.
            if (!LisObjectConvertorBase.paramAttributes.ContainsKey(id))
            {
                return false;
            }

            // Result, original and reference result get the same parsed value, and the three flag
            // properties the same flag, so an imported parameter starts unedited.
            var attribute = LisObjectConvertorBase.paramAttributes[id];
            // A new ParamObject is made for every accepted record. Its Name comes from the
            // attribute table rather than from the protocol code, so the internal parameter name
            // is used whatever code the message carried.
            var param = new ParamObject();
            param.Name = attribute.ParamName;
            var paramValue = LisObjectConvertorBase.ToParamResult(value);
            param.Result = paramValue;
            param.OrgResult = paramValue;
            param.RefResult = paramValue;
            param.Unit = unit;
            // ToParamFlag receives the whole field 7 array. ParseResultRecord makes sure this
            // array is at least empty and never null.
            var flag = LisObjectConvertorBase.ToParamFlag(flags);
            param.Flag = flag;
            param.OrgFlag = flag;
            param.RefFlag = flag;
            // Upper goes to High and lower to Low because field 6 carries the lower limit first
            // and the upper limit second, the order EncodeMsr writes them.
            param.High = LisObjectConvertorBase.ToParamRange(upper);
            param.Low = LisObjectConvertorBase.ToParamRange(lower);
            LisObjectConvertorBase.AddParameter(logger, parameters, param);
            return true;
        }

        /// <summary>
        /// Splits a result record into id, value, unit, limits and flags, and resolves the protocol
        /// code back to an internal attribute id. Every out value gets a default before the try
        /// block, so the caller always receives defined values; id stays empty when no table
        /// matches. It is an instance method because the lookups go through this convertor's
        /// encodeSys tables.
        /// </summary>
        private void ParseResultRecord(
            ILisMsgSegment resultRecord, 
            out string id,
            out string value,
            out string unit,
            out string lower,
            out string upper,
            out string[] flags)
        {
            // One empty array serves as the default for flags, both before field 7 is read and
            // when reading it fails.
            var flagDefault = new string[] { };
            id = String.Empty;
            value = String.Empty;
            unit = String.Empty;
            lower = String.Empty;
            upper = String.Empty;
            flags = flagDefault;
            var getidcomponentRes = false;
            string[] idcomponent = null;
            // The length variables start at 0 and are recalculated after each field is read, so
            // the failure log shows the real component counts.
            var idcomponentLength = idcomponent == null ? 0 : idcomponent.Length;
            var protocolId = string.Empty;
            var getValueComponentRes = false;
            string[] valueComponent = null;
            var valueComponentLength = valueComponent == null ? 0 : valueComponent.Length;
            var getUnitComponentRes = false;
            string[] unitComponent = null;
            var unitComponentLength = unitComponent == null ? 0 : unitComponent.Length;
            var getRangeComponentRes = false;
            string[] rangeComponent = null;
            var rangeComponentLength = rangeComponent == null ? 0 : rangeComponent.Length;
            var getFlagRes = false;
            var attributeId = string.Empty;
            var paramID = string.Empty;
            var alertID = string.Empty;
            var histID = string.Empty;
            var scatterID = string.Empty;
            // Set only when no lookup table matched. The finally block logs the full parse state
            // for that case alone.
            var hasError = false;

            try
            {
                getidcomponentRes = resultRecord.TryGetField(3, out idcomponent);
                idcomponentLength = idcomponent == null ? 0 : idcomponent.Length;
                // The protocol id is component 3 of field 3 because EncodeMsr writes that field as
                // empty, code name, empty, code id; reading any other component would match names
                // instead of ids and nothing would resolve.
                protocolId = getidcomponentRes && idcomponent != null && idcomponentLength > 3 ? idcomponent[3] : string.Empty;
                getValueComponentRes = resultRecord.TryGetField(4, out valueComponent);
                valueComponentLength = valueComponent == null ? 0 : valueComponent.Length;
                // Only the first component of field 4 is taken, the single component EncodeMsr
                // writes for a value.
                value = getValueComponentRes && valueComponent != null && valueComponentLength > 0 ? valueComponent[0] : String.Empty;
                getUnitComponentRes = resultRecord.TryGetField(5, out unitComponent);
                unitComponentLength = unitComponent == null ? 0 : unitComponent.Length;
                unit = getUnitComponentRes && unitComponent != null && unitComponentLength > 0 ? unitComponent[0] : String.Empty;
                getRangeComponentRes = resultRecord.TryGetField(6, out rangeComponent);
                rangeComponentLength = rangeComponent == null ? 0 : rangeComponent.Length;
                // The lower limit is component 0 and the upper limit is component 1 of field 6. A
                // field with one component gives a lower limit and an empty upper limit.
                lower = getRangeComponentRes && rangeComponent != null && rangeComponentLength > 0 ? rangeComponent[0] : string.Empty;
                upper = getRangeComponentRes && rangeComponent != null && rangeComponentLength > 1 ? rangeComponent[1] : String.Empty;
                // A missing field 7 leaves flags as an empty array rather than null, so readers of
                // the flags can index-check without a null test.
                getFlagRes = resultRecord.TryGetField(7, out flags);
                flags = getFlagRes ? flags : flagDefault;

                // Lookups run in a fixed order (common attributes, parameters, alerts, histogram,
                // scattergram) and the first match wins, so a code id shared by two tables always
                // resolves to the earlier one.
                attributeId = LisObjectConvertorBase.commonAttributes
                    .FirstOrDefault(a => this.IsCodeMatch(protocolId, this.encodeSys.Attributes[a]));
                // FirstOrDefault over attribute names gives null when nothing matches, so a null
                // here means the search moves on to the next table.
                if (attributeId != null)
                {
                    id = attributeId;
                    return;
                }

                // Parameter ids are the keys of paramAttributes. ReadParametersResultRecord later
                // indexes paramAttributes with the same key to get the parameter name.
                paramID = LisObjectConvertorBase.paramAttributes.Keys
                    .FirstOrDefault(p => this.IsCodeMatch(protocolId, this.encodeSys.Parameters[p]));
                if (paramID != null)
                {
                    id = paramID;
                    return;
                }

                // Alert ids are the keys of alertAttributes, resolved through the Alerts table of
                // encodeSys.
                alertID = LisObjectConvertorBase.alertAttributes.Keys
                    .FirstOrDefault(a => this.IsCodeMatch(protocolId, this.encodeSys.Alerts[a]));
                if (alertID != null)
                {
                    id = alertID;
                    return;
                }

                // Histogram and scattergram ids are resolved through GetHistCode and
                // GetScatterCode rather than a direct encodeSys table index. These are the same
                // lookups the graph writers use when sending.
                histID = LisObjectConvertorBase.histAttributes
                    .FirstOrDefault(a => this.IsCodeMatch(protocolId, this.GetHistCode(a)));
                if (histID != null)
                {
                    id = histID;
                    return;
                }

                scatterID = LisObjectConvertorBase.scatterAttributes
                    .FirstOrDefault(a => this.IsCodeMatch(protocolId, this.GetScatterCode(a)));
                if (scatterID != null)
                {
                    id = scatterID;
                    return;
                }

                // Only reached when the protocol id matched no table, including a blank id; id
                // stays empty and the caller's dispatch sends it on as an unknown record.
                hasError = true;
            }
            finally
            {
                // Logs every intermediate value, so an unmatched record shows which field was
                // missing or which protocol id failed to resolve.
                if (hasError)
                {
                    LisRecorder.RecordInfo(
                        this.Logger, 
                        "AstmLisObjectConvertor.ParseResultRecord:fail, resultRecord is {0}, id is {1}, " +
                        "value is {2}, unit is {3}, lower is {4}, upper is {5}, flags is {6}, " +
                        "getidcomponentRes is {7}, idcomponent is {8}, idcomponentLength is {9}, " +
                        "protocolId is {10}, getValueComponentRes is {11}, valueComponent is {12}, " +
                        "valueComponentLength is {13}, getUnitComponentRes is {14}, " +
                        "unitComponent is {15}, unitComponentLength is {16}, " +
                        "getRangeComponentRes is {17}, rangeComponent is {18}, " +
                        "rangeComponentLength is {19}, getFlagRes is {20}, attributeId is {21}, " +
                        "paramID is {22}, alertID is {23}, histID is {24}, scatterID is {25}, " +
                        "hasError is {26}.",
                        resultRecord,
                        id,
                        value,
                        unit,
                        lower,
                        upper,
                        flags,
                        getidcomponentRes,
                        idcomponent,
                        idcomponentLength,
                        protocolId,
                        getValueComponentRes,
                        valueComponent,
                        valueComponentLength,
                        getUnitComponentRes,
                        unitComponent,
                        unitComponentLength,
                        getRangeComponentRes,
                        rangeComponent,
                        rangeComponentLength,
                        getFlagRes,
                        attributeId,
                        paramID,
                        alertID,
                        histID,
                        scatterID,
                        hasError);
                }
            }
        }

        /// <summary>
        /// Used both by the service dispatch in GetsToObject and by the attribute lookups in
        /// ParseResultRecord. A blank id is logged on every call. A result record with no protocol
        /// id therefore writes one log entry for each candidate code it is compared with, across
        /// all five tables.
        /// </summary>
        private bool IsCodeMatch(string id, LisCodeElement code)
        {
            var hasError = false;

            try
            {
                // A blank id or a null code never matches and is logged, so an empty protocol id
                // matches no attribute.
                if (String.IsNullOrEmpty(id))
                {
                    hasError = true;
                    return false;
                }

                if (code == null)
                {
                    hasError = true;
                    return false;
                }

                // Comparison is ordinal and case-sensitive on the code id only; code names are
                // ignored.
                return id == code.CodeId;
            }
            finally
            {
                if (hasError)
                {
                    LisRecorder.RecordInfo(
                        this.Logger, 
                        "AstmLisObjectConvertor.IsCodeMatch:fail, id is {0}, code is {1}, hasError is {2}.",
                        id,
                        code,
                        hasError);
                }
            }
        }

        /// <summary>
        /// Finds the first header record, reads its service code and returns the matching reader as
        /// a delegate bound to this instance. The four services are tested in a fixed order, so a
        /// code id shared by two services resolves to the one tested first.
        /// </summary>
        private Func<List<ILisMsgSegment>, object> GetsToObject(
            List<ILisMsgSegment> segments)
        {
            var header = default(ILisMsgSegment);
            var tryGetMsgidRes = default(bool);
            var msgids = default(string[]);
            var msgidsLength = default(int);
            var id = String.Empty;
            var isSuccess = false;

            try
            {
                // Only the first H record counts; any later header records in the list are
                // ignored.
                header = segments.FirstOrDefault(s => s.SegType == RecordTypeHeader);
                if (header == null)
                {
                    return null;
                }

                // The success flag from TryGetField is kept only for the log. The id is taken
                // whenever msgids has at least two components, whatever the flag said.
                tryGetMsgidRes = header.TryGetField(11, out msgids);
                msgidsLength = msgids == null ? 0 : msgids.Length;
                // The service code id is component 1 of header field 11, matching EncodeMsh, which
                // writes the code name first and the code id second.
                id = msgids == null || msgidsLength < 2 ? String.Empty : msgids[1];

                // The service code alone picks the reader; an unknown or missing code returns
                // null, which makes ToObject return null and log.
                if (this.IsCodeMatch(id, this.encodeSys.Services[ServiceAttributeWorkSheetQuery]))
                {
                    isSuccess = true;
                    return this.ToObjectAnalyzerQuery;
                }

                if (this.IsCodeMatch(id, this.encodeSys.Services[ServiceAttributeWorkSheetResponse]))
                {
                    isSuccess = true;
                    return this.ToObjectAnalyzerResponse;
                }

                if (this.IsCodeMatch(id, this.encodeSys.Services[ServiceAttributeCount]))
                {
                    isSuccess = true;
                    return this.ToObjectAnalyzerResult;
                }

                if (this.IsCodeMatch(id, this.encodeSys.Services[ServiceAttributeLJ]))
                {
                    isSuccess = true;
                    return this.ToObjectAnalyzerQCResult;
                }

                // A header whose code matches none of the four services ends here with isSuccess
                // still false, so it is logged together with the id that was read.
                return null;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.GetsToObject:fail, segments is {0}, header is {1}, tryGetMsgidRes is {2}, " +
                        "msgids is {3}, msgidsLength is {4}, id is {5}, isSuccess is {6}.",
                        segments,
                        header,
                        tryGetMsgidRes,
                        msgids,
                        msgidsLength,
                        id,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Returns a method group bound to this instance. ToMessage has already rejected a null
        /// value, and a value of any other type returns null, so ToMessage reports false.
        /// </summary>
        private Func<object, LisMessage, bool> GetsToMessage(object value)
        {
            // Types are tested in this order and the first match wins.
            if (value is AnalyzerQuery)
            {
                return this.ToMessageAnalyzerQuery;
            }

            if (value is AnalyzerResponse)
            {
                return this.ToMessageAnalyzerResponse;
            }

            if (value is AnalyzerResult)
            {
                return this.ToMessageAnalyzerResult;
            }

            if (value is LisQCResult)
            {
                return this.ToMessageAnalyzerQCResult;
            }

            return null;
        }

        /// <summary>
        /// 编码消息头段
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="serviceCode">服务码</param>
        /// <returns>消息头段编码结果</returns>
        private AstmMsh EncodeMsh(LisMessage msg, LisCodeElement serviceCode)
        {
            // Builds the header shared by every outgoing message: message id, sending facility and
            // application, service code name and id, the fixed processing state "P", and the
            // protocol version. The service code is the only part that differs between message
            // kinds. GetsToObject reads component 1 of field 11 to recover it.
            var isSuccess = false;

            try
            {
                // A null code means the service is not configured. The encoders treat the
                // resulting null header as failure and return false before any segment reaches
                // msg; this path is also logged here.
                if (serviceCode == null)
                {
                    return null;
                }

                var headerSeg = default(AstmMsh);

                // MSH消息头段
                headerSeg = new AstmMsh(msg);

                // 消息号
                headerSeg.AddField(3, msg.MsgId);

                // 发送者名字
                headerSeg.AddField(5, new string[] { SendingFacility, SendingApp, String.Empty });

                // 服务码
                headerSeg.AddField(11, new string[] { serviceCode.CodeName, serviceCode.CodeId });

                // 处理状态
                headerSeg.AddField(12, new string[] { "P" });

                // 协议版本号
                headerSeg.AddField(13, new string[] { AstmVersion });

                // 息创建时间
                headerSeg.CreateTime = DateTimeHelper.Now;

                // The creation time set just above comes from DateTimeHelper.Now at encode time,
                // not from the domain object.
                isSuccess = true;
                return headerSeg;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.EncodeMsh:fail, msg is {0}, serviceCode is {1}, isSuccess is {2}.",
                        msg,
                        serviceCode,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 编码病人信息段
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="pi">病人信息</param>
        /// <returns>病人信息段编码结果</returns>
        private AstmMsp EncodeMsp(LisMessage msg, PatientInfo pi)
        {
            // A null pi throws NullReferenceException on the first field read. isSuccess stays
            // false, so the finally block logs before the exception propagates to the encoder and
            // then to ToMessage.
            var isSuccess = false;

            try
            {
                AstmMsp patientRecord = new AstmMsp(msg);
                patientRecord.AddField(5, new string[] { pi.PatientID });
                patientRecord.AddField(6, new string[] { pi.PatientName, pi.PatientLastName });
                // The age unit letter comes from ageUnitMap by AgeType; for example, AgeType.Week
                // is written as "W". A type missing from the map gives an empty third component,
                // which ReadPatientInfo reads back as the default AgeType.
                patientRecord.AddField(
                    8, 
                    new string[] 
                    {
                        LisObjectConvertorBase.ToDateTimeText(pi.Birthday),
                        LisObjectConvertorBase.ToDoubleText(pi.Age),
                        LisObjectConvertorBase.TryGetValue(ageUnitMap, pi.AgeType, String.Empty)
                    });
                patientRecord.AddField(9, new string[] { pi.Gender });
                patientRecord.AddField(25, new string[] { pi.Department });
                patientRecord.AddField(26, new string[] { pi.PatientArea, pi.BedNo });

                isSuccess = true;
                return patientRecord;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger, 
                        "AstmLisObjectConvertor.EncodeMsp:fail, msg is {0}, pi is {1}, isSuccess is {2}.",
                        msg,
                        pi,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 编码检验结果段
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="isResponse">是否为响应,true:响应,false 非响应</param>
        /// <param name="queryOk">是否可检,true:可检 false:申请空</param>
        /// <param name="ai">检验信息</param>
        /// <param name="si">样本信息</param>
        /// <param name="pi">病人信息</param>
        /// <param name="rai">审核信息</param>
        /// <param name="expandInfo">样本扩展信息</param>
        /// <param name="isSkip">是否是预设</param>
        /// <returns>检验结果段编码结果</returns>
        private AstmMso EncodeMso(
            LisMessage msg,
            bool isResponse,
            bool queryOk,
            AnalyseInfo ai,
            SampleInfo si,
            PatientInfo pi,
            ReportAuditInfo rai,
            SampleExpandInfo expandInfo,
            bool isSkip = false)
        {
            // Outside a response the order fields are always written; in a response they are
            // written only when the query succeeded, so a failed response carries just the status
            // field.
            var isOk = !isResponse ? true : queryOk;
            // Stays false until the record is complete. An exception while reading si, pi, ai or
            // rai is therefore logged on its way out.
            var isSuccess = false;

            try
            {
                // The record is always created, even when isOk is false, because field 26 below
                // must still carry the response status.
                var resultRecord = new AstmMso(msg);

                if (isOk)
                {
                    // 样本编号
                    resultRecord.AddField(3, new string[] { si.SampleID });

                    // 急诊状态
                    resultRecord.AddField(6, new string[] { LisObjectConvertorBase.ToProtocolEmergencyState(si.EmergencyState) });

                    // 检验时间
                    resultRecord.AddField(7, new string[] { LisObjectConvertorBase.ToDateTimeText(ai.AnalyseTime) });

                    // 采样时间
                    resultRecord.AddField(8, new string[] { LisObjectConvertorBase.ToDateTimeText(si.SampleTime) });

                    // 提交人
                    resultRecord.AddField(11, new string[] { si.Submiter });

                    // 疑似病种备注
                    resultRecord.AddField(14, new string[] { pi.Diagnosis });

                    // 提交时间
                    resultRecord.AddField(15, new string[] { LisObjectConvertorBase.ToDateTimeText(si.SubmissionTime) });

                    // 标本类型
                    resultRecord.AddField(16, new string[] { si.SpecimenType, String.Empty });

                    // 检验员
                    resultRecord.AddField(17, new string[] { ai.Tester });

                    // 审核员
                    resultRecord.AddField(19, new string[] { rai.Auditer });

                    // 审核时间
                    resultRecord.AddField(20, new string[] { LisObjectConvertorBase.ToDateTimeText(rai.AuditTime) });

                    // Field 21 is present only when expand info is given; responses pass null and
                    // so never carry it.
                    if (expandInfo != null)
                    {
                        // Validated and NotValidated are base-class constants. Among the encoders,
                        // only the result encoder passes expand info, so only result messages get
                        // this field.
                        resultRecord.AddField(21, new string[] { expandInfo.IsValidated ? LisObjectConvertorBase.Validated : LisObjectConvertorBase.NotValidated });
                    }
                }

                if (isResponse)
                {
                    // Status codes: a failed query sends "Y", a successful skipped one "X", a
                    // plain success "Q"; these are the same values ReadOrderInfo tests for on the
                    // way back in.
                    var state = !queryOk ? QueryResultFail : (isSkip ? QueryResultSkip : QueryResultOk);
                    // For example, a response with IsOk true and IsSkip true writes "X".
                    // ReadOrderInfo reads "X" as queryOk with hasASResponse set. A response with
                    // IsOk false writes "Y" whatever IsSkip says.
                    resultRecord.AddField(26, new string[] { state });
                }
                else
                {
                    // Non-response orders (results and QC) always carry the final-result status.
                    resultRecord.AddField(26, new string[] { FinalResult });
                }

                isSuccess = true;
                return resultRecord;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger, 
                        "AstmLisObjectConvertor.EncodeMso:fail, msg is {0}, queryOk is {1}, si is {2}, pi is {3}, isSuccess is {4}.",
                        msg,
                        queryOk,
                        si,
                        pi,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 编码质控结果段
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="info">质控检验信息</param>
        /// <returns>质控结果段编码结果</returns>
        private AstmMso EncodeMso(
            LisMessage msg,
            QCResultInfo info)
        {
            var isSuccess = false;

            try
            {
                // A QC order has no sample id, patient or audit fields. Field 16 is written as two
                // empty components, keeping the same two-component shape as the specimen type of a
                // sample order.
                var resultRecord = new AstmMso(msg);

                // 检验时间
                resultRecord.AddField(7, new string[] { ToDateTimeText(info.TestTime) });

                // 标本类型
                resultRecord.AddField(16, new string[] {string.Empty, string.Empty});

                // 检验员
                resultRecord.AddField(17, new string[] { info.Tester });

                // 状态记录领域
                resultRecord.AddField(26, new string[] { FinalResult });

                isSuccess = true;
                return resultRecord;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger, 
                        "AstmLisObjectConvertor.EncodeMso:fail, msg is {0}, result is {1}, isSuccess is {2}.",
                        msg,
                        info,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 编码样本信息段
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="sampleId">样本编号</param>
        /// <param name="projectType">项目类型</param>
        /// <returns>样本信息段编码结果</returns>
        private AstmMsq EncodeMsq(LisMessage msg, string sampleId, ItemType projectType)
        {
            // The protocol version is copied into a local so the failure log shows the exact value
            // the project type decision used.
            var protocolVersionTemp = this.protocolVersion;
            var needEncodeProjectType = default(bool);
            var isSuccess = false;

            try
            {
                // The query record carries the sample id in field 3 and the current time in field
                // 7. ToObjectAnalyzerQuery reads field 3 back, and field 11 when it is present.
                var sampleInfo = new AstmMsq(msg);

                // 样本编号
                sampleInfo.AddField(3, new string[] { sampleId });

                // 时间戳
                sampleInfo.AddField(7, DateTimeHelper.Now);

                // Project type is sent for versions above BC6800AstmV3 or BC6000AstmV1; older
                // versions get no field 11 and the reader then assumes blood.
                needEncodeProjectType = LisProtocolWords.IsVersionAbove(protocolVersionTemp, "BC6800AstmV3")
                    || LisProtocolWords.IsVersionAbove(protocolVersionTemp, "BC6000AstmV1");
                if (needEncodeProjectType)
                {
                    // Project Type
                    sampleInfo.AddField(11, new string[] { LisObjectConvertorBase.TryGetValue(LisObjectConvertorBase.projectTypeConsts, projectType, String.Empty) });
                }

                isSuccess = true;
                return sampleInfo;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger, 
                        "AstmLisObjectConvertor.EncodeMsq:fail, msg is {0}, sampleId is {1}, projectType is {2}, protocolVersionTemp is {3}, " +
                        "needEncodeProjectType is {4}, isSuccess is {5}.",
                        msg,
                        sampleId,
                        projectType,
                        protocolVersionTemp,
                        needEncodeProjectType,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Writes scatter dimension records and, in binary mode, the raw data. The order is meta
        /// length "1", then the Fsc, Ssc, Fl and FscLog dimensions, then the Base64 buffer, and rsn
        /// advances only for records whose code resolved. Used for the Diff, Baso, Ret, Nrbc and
        /// Wnb graphs; AddScatterBmpMsrs writes the picture for the same graph separately.
        /// </summary>
        private void AddScatterMsrs(
            Scattergram scatter,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int rsn,
            string fscattribute,
            string sscattribute,
            string flattribute,
            string fsclogattribute,
            string metaDataLenAttribute,
            string binaryDataAttribute)
        {
            if (scatter == null)
            {
                return;
            }

            // The buffer is read once. Both the version guard and the binary record use this same
            // reference.
            var databuf = scatter.DataBuf;
            // From LabXpertAstmV4 on, dimension and data records need a binary scatter format and
            // a non-empty buffer; older versions send the dimensions even when no binary data
            // follows.
            if (LisProtocolWords.IsVersionAbove(this.protocolVersion, "LabXpertAstmV4"))
            {
                if (!CommunicationGraphDataHelper.IsBinary(this.scatterGraph))
                {
                    return;
                }

                if (databuf == null || databuf.Length <= 0)
                {
                    return;
                }   
            }

            // Declared before the try block so the failure log shows which codes resolved. A null
            // code makes AddMsr skip that record without using a set number.
            var fsccode = default(LisCodeElement);
            var ssccode = default(LisCodeElement);
            var flcode = default(LisCodeElement);
            var fsclogcode = default(LisCodeElement);
            var metaDataLenCode = default(LisCodeElement);
            var binaryDataCode = default(LisCodeElement);
            var isSuccess = false;

            try
            {
                fsccode = this.GetScatterCode(fscattribute);
                ssccode = this.GetScatterCode(sscattribute);
                flcode = this.GetScatterCode(flattribute);
                fsclogcode = GetScatterCode(fsclogattribute);
                metaDataLenCode = GetScatterCode(metaDataLenAttribute);
                binaryDataCode = GetScatterCode(binaryDataAttribute);

                // The same seven empty flags go into every record of this graph, so field 7 keeps
                // the usual shape even though dimension values carry no flags.
                var flags = this.CreateEmptyFlags();
                var signOperaror = string.Empty;
                var signTime = default(DateTime?);

                // meta data length
                this.AddMsr(msg, segments, metaDataLenCode, ref rsn, 1.ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);

                // fsc
                this.AddMsr(msg, segments, fsccode, ref rsn, scatter.GetDimensionValue(DimensionType.Fsc).ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);

                // ssc
                this.AddMsr(msg, segments, ssccode, ref rsn, scatter.GetDimensionValue(DimensionType.Ssc).ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);

                // fl
                this.AddMsr(msg, segments, flcode, ref rsn, scatter.GetDimensionValue(DimensionType.Fl).ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);

                // fsclog
                this.AddMsr(msg, segments, fsclogcode, ref rsn, scatter.GetDimensionValue(DimensionType.FscLog).ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);

                // binary data
                if (this.scatterGraph == CommunicationGraphData.Binary && databuf != null && databuf.Length > 0)
                {
                    // This test names CommunicationGraphData.Binary directly, while the version
                    // guard above asks IsBinary. Under older versions, where the guard does not
                    // run, this check alone keeps an empty buffer from being sent.
                    AddMsr(msg, segments, binaryDataCode, ref rsn, Convert.ToBase64String(databuf), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.AddScatterMsrs:fail, scatter is {0}, msg is {1}, segments is {2}, rsn is {3}, " +
                        "fscattribute is {4}, sscattribute is {5}, flattribute is {6}, fsclogattribute is {7}, " +
                        "metaDataLenAttribute is {8}, binaryDataAttribute is {9}, fsccode is {10}, ssccode is {11}, " +
                        "flcode is {12}, fsclogcode is {13}, metaDataLenCode is {14}, binaryDataCode is {15}, " +
                        "isSuccess is {16}.",
                        scatter,
                        msg,
                        segments,
                        rsn,
                        fscattribute,
                        sscattribute,
                        flattribute,
                        fsclogattribute,
                        metaDataLenAttribute,
                        binaryDataAttribute,
                        fsccode,
                        ssccode,
                        flcode,
                        fsclogcode,
                        metaDataLenCode,
                        binaryDataCode,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Writes a single dimension value under one code. The RBC VHF and SCT graphs use it to
        /// send only the dimensions they have, such as Hc and Vol, instead of the fixed Fsc, Ssc,
        /// Fl and FscLog set that AddScatterMsrs writes.
        /// </summary>
        private void AddScatterDimensionMsrs(
            Scattergram scatter,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int rsn,
            string dimensionattribute,
            DimensionType dimensionattributeType)
        {
            if (scatter == null)
            {
                return;
            }

            // Same version and format guard as AddScatterMsrs. Under newer versions a non-binary
            // format or an empty buffer sends nothing.
            var databuf = scatter.DataBuf;
            if (LisProtocolWords.IsVersionAbove(this.protocolVersion, "LabXpertAstmV4"))
            {
                if (!CommunicationGraphDataHelper.IsBinary(this.scatterGraph))
                {
                    return;
                }

                if (databuf == null || databuf.Length <= 0)
                {
                    return;
                }   
            }

            var dimensioncode = default(LisCodeElement);
            var isSuccess = false;

            try
            {
                dimensioncode = this.GetScatterCode(dimensionattribute);

                var flags = this.CreateEmptyFlags();
                var signOperaror = string.Empty;
                var signTime = default(DateTime?);

                // dimension
                this.AddMsr(msg, segments, dimensioncode, ref rsn, scatter.GetDimensionValue(dimensionattributeType).ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.AddScatterDimensionMsrs:fail, scatter is {0}, msg is {1}, segments is {2}, rsn is {3}, dimensionattribute is {4}, dimensionattributeType is {5}",
                        scatter,
                        msg,
                        segments,
                        rsn,
                        dimensionattribute,
                        dimensionattributeType);
                }
            }
        }

        /// <summary>
        /// Sends the multiple-type text the caller took from scatterMultipleType. The caller passes
        /// an empty text when the scattergram's multiple is not a key there, and that empty text is
        /// still sent as a record; a null scattergram sends nothing.
        /// </summary>
        private void AddScatterMultipleTypeMsrs(
            Scattergram scatter,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int rsn,
            string multipleTypeAttribute,
            string multipleType)
        {
            if (scatter == null)
            {
                return;
            }

            // Same guard as the other scatter writers, so the multiple type record is tied to the
            // presence of binary data under newer versions.
            var databuf = scatter.DataBuf;
            if (LisProtocolWords.IsVersionAbove(this.protocolVersion, "LabXpertAstmV4"))
            {
                if (!CommunicationGraphDataHelper.IsBinary(this.scatterGraph))
                {
                    return;
                }

                if (databuf == null || databuf.Length <= 0)
                {
                    return;
                }   
            }

            var multipleTypeCode = default(LisCodeElement);
            var isSuccess = false;

            try
            {
                multipleTypeCode = this.GetScatterCode(multipleTypeAttribute);
                // A missing code returns early; isSuccess stays false, so the finally block logs
                // it as a failure.
                if (multipleTypeCode == null)
                {
                    return;
                }

                var flags = this.CreateEmptyFlags();
                var signOperaror = string.Empty;

                // multiple type
                AddMsr(msg, segments, multipleTypeCode, ref rsn, multipleType.ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.AddScatterMultipleTypeMsrs:fail, scatter is {0}, msg is {1}, segments is {2}, rsn is {3}, multipleTypeAttribute is {4}, multipleType is {5}",
                        scatter,
                        msg,
                        segments,
                        rsn,
                        multipleTypeAttribute,
                        multipleType);
                }
            }
        }

        /// <summary>
        /// Sends the meta length and the binary data only, with no dimension records. Used for the
        /// PLT-O graph and for the RBC VHF and SCT graphs; the VHF and SCT dimensions are sent by
        /// AddScatterDimensionMsrs.
        /// </summary>
        private void AddScatterBinaryDataMsrs(
            Scattergram scatter,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int rsn,
            string metaDataLenAttribute,
            string binaryDataAttribute)
        {
            if (scatter == null)
            {
                return;
            }

            // Same guard as AddScatterMsrs; under older versions the meta length record is sent
            // even when no binary data follows.
            var databuf = scatter.DataBuf;
            if (LisProtocolWords.IsVersionAbove(this.protocolVersion, "LabXpertAstmV4"))
            {
                if (!CommunicationGraphDataHelper.IsBinary(this.scatterGraph))
                {
                    return;
                }

                if (databuf == null || databuf.Length <= 0)
                {
                    return;
                }   
            }

            var metaDataLenCode = default(LisCodeElement);
            var binaryDataCode = default(LisCodeElement);

            var isSuccess = false;

            try
            {
                metaDataLenCode = this.GetScatterCode(metaDataLenAttribute);
                binaryDataCode = this.GetScatterCode(binaryDataAttribute);

                var flags = this.CreateEmptyFlags();
                var signOperaror = string.Empty;
                var signTime = default(DateTime?);

                // meta data length
                AddMsr(msg, segments, metaDataLenCode, ref rsn, 1.ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);

                // binary data
                if (this.scatterGraph == CommunicationGraphData.Binary && databuf != null && databuf.Length > 0)
                {
                    AddMsr(msg, segments, binaryDataCode, ref rsn, Convert.ToBase64String(databuf), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.AddScatterBinaryDataMsrs:fail, scatter is {0}, msg is {1}, segments is {2}, rsn is {3}, " +
                        " metaDataLenAttribute is {4}, binaryDataAttribute is {5}, isSuccess is {6}.",
                        scatter,
                        msg,
                        segments,
                        rsn,
                        metaDataLenAttribute,
                        binaryDataAttribute,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Draws one scatter picture for the given DataName and sends it Base64 encoded. Several
        /// pictures can come from one scattergram, as the RET calls show, so the caller chooses
        /// both the data name and the attribute whose code carries the picture. The gray cells and
        /// parameter sequence version are passed through to the drawing routine unchanged.
        /// </summary>
        private void AddScatterBmpMsrs(DataName type,
            ParaSeqVer ver,
            CellType[] grayCells,
            Scattergram scatter,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int rsn,
            string bmpDataAttribute)
        {
            if (scatter == null)
            {
                return;
            }

            // Bitmaps are drawn only for image formats; the version check below only adds the
            // empty-buffer guard.
            if (!CommunicationGraphDataHelper.IsImage(this.scatterGraph))
            {
                return;
            }

            var databuf = scatter.DataBuf;
            if (LisProtocolWords.IsVersionAbove(this.protocolVersion, "LabXpertAstmV4"))
            {
                if (databuf == null || databuf.Length <= 0)
                {
                    return;
                }   
            }

            var code = default(LisCodeElement);
            var isSuccess = false;

            try
            {
                // A missing picture code returns before anything is drawn. isSuccess stays false,
                // so this case is logged.
                code = this.GetScatterCode(bmpDataAttribute);
                if (code == null)
                {
                    return;
                }

                byte[] bmpBuffer = null;
                // This record carries a field 7 with no components, unlike the seven empty flags
                // used by the other graph records.
                var flags = new String[] { };
                var signOperaror = string.Empty;
                var signTime = default(DateTime?);

                // Both choices, print versus display and PNG versus BMP, come from the configured
                // scatter format and reach the drawing routine as two flags.
                bool isPrintImage = CommunicationCatalogs.Instance.IsPrintImage(this.scatterGraph);
                bool isPngImage = CommunicationCatalogs.Instance.IsPngImage(this.scatterGraph);
                bmpBuffer = LisObjectConvertorBase.DrawScatterBmp(this.Logger,type, ver, grayCells, scatter, isPrintImage, isPngImage);

                // Drawing can yield no image, in which case no record is written and the set
                // number stays as it was.
                if (bmpBuffer != null && bmpBuffer.Length > 0)
                {
                    AddMsr(msg, segments, code, ref rsn, Convert.ToBase64String(bmpBuffer), String.Empty, String.Empty, String.Empty, flags, signOperaror, signTime);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.AddScatterBmpOBXSegments:fail, type is {0}, scatter is {1}, msg is {2}, " +
                        "segments is {3}, rsn is {4}, bmpDataAttribute is {5}, code is {6}, isSuccess is {7}.",
                        type,
                        scatter,
                        msg,
                        segments,
                        rsn,
                        bmpDataAttribute,
                        code,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Sends one histogram: the left and right lines, the meta length "1" and the total, then
        /// either a drawn picture or the raw data, depending on the histogram format. The caller
        /// passes the RBC or PLT attribute names. histType tells the drawing routine which
        /// histogram it is drawing.
        /// </summary>
        private void AddHistogramMsrs(
            Histogram hist,
            HistType histType,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int rsn,
            string leftLineAttribute,
            string rightLineAttribute,
            string metaDataLenAttribute,
            string totalAttribute,
            string binaryDataAttribute,
            string bmpDataAttribute)
        {
            if (hist == null)
            {
                return;
            }

            // Range lines, meta length and total are sent unless a newer LabXpert protocol is
            // configured for a non-binary histogram format; an image can still follow.
            bool transmitMetaDataAndRange = true;
            // This buffer is used only for the version guard. The binary payload itself comes from
            // GetsHistData further down.
            var databuf = hist.GetData();
            // From LabXpertAstmV4 on, an empty histogram data buffer suppresses every record for
            // this graph; older versions still send the range values.
            if (LisProtocolWords.IsVersionAbove(this.protocolVersion, "LabXpertAstmV4"))
            {
                if (!CommunicationGraphDataHelper.IsBinary(this.histGraph))
                {
                    transmitMetaDataAndRange = false;
                }

                if (databuf == null || databuf.Length <= 0)
                {
                    return;
                }
            }

            var leftLineCode = default(LisCodeElement);
            var rightLineCode = default(LisCodeElement);
            var metaDataLenCode = default(LisCodeElement);
            var totalCode = default(LisCodeElement);
            var binaryDataCode = default(LisCodeElement);
            var bmpDataCode = default(LisCodeElement);
            var dataCode = default(LisCodeElement);
            var isSuccess = false;

            try
            {
                leftLineCode = GetHistCode(leftLineAttribute);
                rightLineCode = GetHistCode(rightLineAttribute);
                metaDataLenCode = GetHistCode(metaDataLenAttribute);
                totalCode = GetHistCode(totalAttribute);
                binaryDataCode = GetHistCode(binaryDataAttribute);
                bmpDataCode = GetHistCode(bmpDataAttribute);

                // Stays null unless the format selects a picture or raw data. The switch below
                // sets both the buffer and the code it is sent under.
                var buffer = default(byte[]);

                // Only image formats and Binary select a buffer; with any other format dataCode
                // stays null and no data record is sent.
                switch (this.histGraph)
                {
                    case CommunicationGraphData.DisplayBmp:
                    case CommunicationGraphData.PrintBmp:
                    case CommunicationGraphData.DisplayPng:
                    case CommunicationGraphData.PrintPng:
                    {
                        dataCode = bmpDataCode;
                        bool isPrintImage = CommunicationCatalogs.Instance.IsPrintImage(this.histGraph);
                        bool isPngImage = CommunicationCatalogs.Instance.IsPngImage(this.histGraph);

                        buffer = LisObjectConvertorBase.DrawHistBmp(this.Logger,histType, hist, isPrintImage, isPngImage);
                        break;
                    }

                    case CommunicationGraphData.Binary:
                    {
                        dataCode = binaryDataCode;
                        // In binary mode the payload comes from GetsHistData, not from the GetData
                        // buffer tested by the guard.
                        buffer = LisObjectConvertorBase.GetsHistData(hist);
                        break;
                    }
                }

                var flags = this.CreateEmptyFlags();
                var signOperaror = string.Empty;
                var signTime = default(DateTime?);

                if (transmitMetaDataAndRange)
                {
                    // left line
                    AddMsr(msg, segments, leftLineCode, ref rsn, hist.Left.ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);

                    // right line
                    AddMsr(msg, segments, rightLineCode, ref rsn, hist.Right.ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);
                    
                    // meta data length
                    AddMsr(msg, segments, metaDataLenCode, ref rsn, 1.ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);

                    // total
                    AddMsr(msg, segments, totalCode, ref rsn, hist.Total.ToString(CultureInfo.CurrentCulture), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);
                }

                // A failed drawing, or a format with no data, leaves the buffer null or empty, and
                // then no data record is written. The range and total records above are still
                // sent.
                if (buffer != null && buffer.Length > 0)
                {
                    AddMsr(msg, segments, dataCode, ref rsn, Convert.ToBase64String(buffer), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.AddHistogramMsr:fail, hist is {0}, histType is {1}, msg is {2}, segments is {3}, " +
                        "rsn is {4}, leftLineAttribute is {5}, rightLineAttribute is {6}, metaDataLenAttribute is {7}, " +
                        "totalAttribute is {8}, binaryDataAttribute is {9}, bmpDataAttribute is {10}, " +
                        "leftLineCode is {11}, rightLineCode is {12}, metaDataLenCode is {13}, totalCode is {14}, " +
                        "binaryDataCode is {15}, bmpDataCode is {16}, dataCode is {17}, isSuccess is {18}.",
                        hist,
                        histType,
                        msg,
                        segments,
                        rsn,
                        leftLineAttribute,
                        rightLineAttribute,
                        metaDataLenAttribute,
                        totalAttribute,
                        binaryDataAttribute,
                        bmpDataAttribute,
                        leftLineCode,
                        rightLineCode,
                        metaDataLenCode,
                        totalCode,
                        binaryDataCode,
                        bmpDataCode,
                        dataCode,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Sends chromatogram results. In binary mode it first sends two meta lengths and the axis
        /// maxima. It then sends the total area and, for each peak, the retention time, area and
        /// percentage, plus start and end times in binary mode. Last come the wave and baseline
        /// data or one drawn picture. Codes come from the chromatogram element set of encodeSys,
        /// not from the Attributes table.
        /// </summary>
        private void AddChromaMsrs(Chromatogram chroma, LisMessage msg, List<ILisMsgSegment> segments, ref int rsn)
        {
            if (null == chroma)
            {
                return;
            }

            // With no chromatogram format configured nothing is sent, not even the area and peak
            // values.
            if (this.chromaGraph == CommunicationGraphData.None)
            {
                return;
            }

            var getElementsRes = false;
            var codes = default(EncodeElements);
            var isSuccess = false;

            try
            {
                // Without a chromatogram element set nothing is sent, and the case is logged
                // because isSuccess is still false when the method returns.
                getElementsRes = this.encodeSys.TryGetChroma(out codes);
                if (!getElementsRes || codes == null)
                {
                    return;
                }

                var flags = this.CreateEmptyFlags();
                var signOperaror = string.Empty;
                var signTime = default(DateTime?);

                // A float is 4 bytes, so both meta length records carry "4", the byte width of
                // each wave and baseline sample sent later as Base64.
                var byteLength = BitConverter.GetBytes(1.0f).Length;
                // Any negative total area, retention time, area, percentage, start or end time is
                // sent as this marker instead of a number.
                var invalidResult = "****";

                // Binary mode first sends the sample width of the wave and baseline arrays and the
                // two axis maxima, ahead of every result value.
                if (this.chromaGraph == CommunicationGraphData.Binary)
                {
                    AddMsr(
                        msg, 
                        segments, 
                        codes[LisObjectConvertorBase.attributeChromaWaveDataMetaLen], 
                        ref rsn, 
                        byteLength.ToString(CultureInfo.CurrentCulture), 
                        string.Empty, 
                        string.Empty,
                        string.Empty, 
                        flags, 
                        signOperaror, 
                        signTime);
                    
                    AddMsr(
                        msg, 
                        segments, 
                        codes[LisObjectConvertorBase.attributeChromaBaseLineDataMetaLen], 
                        ref rsn, 
                        byteLength.ToString(CultureInfo.CurrentCulture), 
                        string.Empty, 
                        string.Empty, 
                        string.Empty,
                        flags, 
                        signOperaror, 
                        signTime);
                    
                    AddMsr(
                        msg, 
                        segments, 
                        codes[LisObjectConvertorBase.attributeChromaMaxAxisX], 
                        ref rsn, 
                        chroma.MaxAxisX.ToString(CultureInfo.CurrentCulture), 
                        string.Empty, 
                        string.Empty, 
                        string.Empty,
                        flags, 
                        signOperaror, 
                        signTime);
                    
                    AddMsr(
                        msg, 
                        segments, 
                        codes[LisObjectConvertorBase.attributeChromaMaxAxisY], 
                        ref rsn, 
                        chroma.MaxAxisY.ToString(CultureInfo.CurrentCulture), 
                        string.Empty, 
                        string.Empty, 
                        string.Empty,
                        flags, 
                        signOperaror, 
                        signTime);
                }

                // Total area and each peak's retention time, area and percentage are sent whatever
                // the graph format; e.g. an area of 12.345 is sent as "12.35" and a retention time
                // of 3.26 as "3.3", with the decimal separator of the current culture.
                AddMsr(
                    msg, 
                    segments, 
                    codes[LisObjectConvertorBase.attributeChromaTotalArea], 
                    ref rsn, 
                    chroma.TotalArea < 0 ? invalidResult : chroma.TotalArea.ToString("F2", CultureInfo.CurrentCulture), 
                    string.Empty, 
                    string.Empty,
                    string.Empty,
                    flags, 
                    signOperaror, 
                    signTime);
                
                // Peak codes are looked up by peak type and then by field; a peak type or field
                // absent from chromaPeakAttributeDict throws here and ends the whole result
                // conversion.
                foreach (var peak in chroma.Peaks)
                {
                    // Every peak sends its records in the same order: retention time, area and
                    // percentage, then start and end time in binary mode. The number of records
                    // per peak is therefore fixed for a given format.
                    AddMsr(
                        msg, 
                        segments, 
                        codes[this.chromaPeakAttributeDict[peak.Type][ChromaPeakInfoField.RTime]], 
                        ref rsn, 
                        peak.RTime < 0 ? invalidResult : peak.RTime.ToString("F1", CultureInfo.CurrentCulture), 
                        string.Empty, 
                        string.Empty, 
                        string.Empty,
                        flags, 
                        signOperaror, 
                        signTime);
                    
                    AddMsr(
                        msg, 
                        segments, 
                        codes[this.chromaPeakAttributeDict[peak.Type][ChromaPeakInfoField.Area]], 
                        ref rsn, 
                        peak.Area < 0 ? invalidResult : peak.Area.ToString("F2", CultureInfo.CurrentCulture), 
                        string.Empty, 
                        string.Empty, 
                        string.Empty,
                        flags, 
                        signOperaror, 
                        signTime);
                    
                    AddMsr(
                        msg, 
                        segments, 
                        codes[this.chromaPeakAttributeDict[peak.Type][ChromaPeakInfoField.AreaPer]], 
                        ref rsn, 
                        peak.AreaPercent < 0 ? invalidResult : peak.AreaPercent.ToString("F1", CultureInfo.CurrentCulture), 
                        string.Empty, 
                        string.Empty, 
                        string.Empty,
                        flags, 
                        signOperaror, 
                        signTime);

                    // Start and end times are only meaningful next to the binary wave data, so
                    // they are sent only in binary mode.
                    if (this.chromaGraph == CommunicationGraphData.Binary)
                    {
                        AddMsr(
                            msg, 
                            segments, 
                            codes[this.chromaPeakAttributeDict[peak.Type][ChromaPeakInfoField.STime]], 
                            ref rsn, 
                            peak.StartTime < 0 ? invalidResult : peak.StartTime.ToString(CultureInfo.CurrentCulture), 
                            string.Empty, 
                            string.Empty, 
                            string.Empty,
                            flags, 
                            signOperaror, 
                            signTime);
                        
                        AddMsr(
                            msg, 
                            segments, 
                            codes[this.chromaPeakAttributeDict[peak.Type][ChromaPeakInfoField.ETime]], 
                            ref rsn, 
                            peak.EndTime < 0 ? invalidResult : peak.EndTime.ToString(CultureInfo.CurrentCulture), 
                            string.Empty, 
                            string.Empty, 
                            string.Empty,
                            flags, 
                            signOperaror, 
                            signTime);
                    }
                }

                {
                    // The inner block scopes buffer to the curve data, which is sent after all
                    // peak records.
                    byte[] buffer = null;

                    // Binary mode sends the raw wave and baseline, image modes send one drawn
                    // picture; any other mode sends no curve data.
                    switch (this.chromaGraph)
                    {
                        case CommunicationGraphData.Binary:
                        {
                            // AddMsr Wave Data
                            buffer = LisObjectConvertorBase.ToByteArray(chroma.Wave);
                            // The wave and baseline records are each skipped on their own when
                            // their conversion yields no bytes.
                            if (buffer != null && buffer.Length > 0)
                            {
                                AddMsr(
                                    msg, 
                                    segments, 
                                    codes[LisObjectConvertorBase.attributeChromaWaveData], 
                                    ref rsn, 
                                    Convert.ToBase64String(buffer), 
                                    string.Empty, 
                                    string.Empty,
                                    string.Empty, 
                                    flags, 
                                    signOperaror, 
                                    signTime);
                            }

                            // AddMsr BaseLine Data
                            buffer = LisObjectConvertorBase.ToByteArray(chroma.BaseLine);
                            if (buffer != null && buffer.Length > 0)
                            {
                                AddMsr(
                                    msg, 
                                    segments, 
                                    codes[LisObjectConvertorBase.attributeChromaBaseLineData], 
                                    ref rsn, 
                                    Convert.ToBase64String(buffer), 
                                    string.Empty, 
                                    string.Empty,
                                    string.Empty, 
                                    flags, 
                                    signOperaror, 
                                    signTime);
                            }

                            break;
                        }

                        case CommunicationGraphData.PrintBmp:
                        case CommunicationGraphData.PrintPng:
                        case CommunicationGraphData.DisplayPng:
                        case CommunicationGraphData.DisplayBmp:
                        {
                            // AddMsr Bmp Data
                            var type = this.chromaGraph;

                            bool isPrintImage = CommunicationCatalogs.Instance.IsPrintImage(type);
                            bool isPngImage = CommunicationCatalogs.Instance.IsPngImage(type);
                            // The configured chromatogram format gives both the print-or-display
                            // choice and the PNG-or-BMP choice for the single drawn picture.
                            buffer = LisObjectConvertorBase.DrawChromaBmp(this.Logger, chroma, isPrintImage, isPngImage);
                            if (buffer != null && buffer.Length > 0)
                            {
                                AddMsr(
                                    msg, 
                                    segments, 
                                    codes[LisObjectConvertorBase.attributeChromaBmpData], 
                                    ref rsn, 
                                    Convert.ToBase64String(buffer), 
                                    string.Empty, 
                                    string.Empty,
                                    string.Empty, 
                                    flags, 
                                    signOperaror, 
                                    signTime);
                            }

                            break;
                        }
                    }
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.AddChromaMsrs:fail, chroma is {0}, msg is {1}, segments is {2}, " +
                        "rsn is {3}, getElementsRes is {4}, codes is {5}, isSuccess is {6}.",
                        chroma,
                        msg,
                        segments,
                        rsn,
                        getElementsRes,
                        codes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Sends one selected WBC image and its cell type as a pair of records that share a
        /// graphIndex tag. A null graph, a null frame, a failed code lookup or null image bytes
        /// each logs a message and returns without changing rsn or graphIndex.
        /// </summary>
        private void AddHemaWbcGraphMsrs(
            HemaGraphData hemaGraph, 
            LisMessage msg, 
            List<ILisMsgSegment> segments,
            ref int rsn,
            ref int graphIndex)
        {
            if (null == hemaGraph)
            {
                LisRecorder.RecordInfo(this.Logger, "AstmLisObjectConvertor.AddHemaWbcGraphMsrs: null == hemaGraph");
                return;
            }

            var frameImage = hemaGraph.FrameImage;
            if (null == frameImage)
            {
                LisRecorder.RecordInfo(this.Logger, "AstmLisObjectConvertor.AddHemaWbcGraphMsrs: null == frameImage");
                return;
            }

            var getElementsRes = false;
            var codes = default(EncodeElements);
            var isSuccess = false;

            try
            {
                var baseFieldStartAttribute = string.Empty;
                var baseFieldTypeAttribute = string.Empty;
                var baseFieldReasonAttribute = string.Empty;
                var baseFields = new string[] { };
                var signOperaror = string.Empty;
                var signTime = default(DateTime?);

                GenerateGraphAttributeName(LisObjectConvertorBase.attributehemaWbcGraphData, out baseFieldStartAttribute, out baseFieldTypeAttribute);
                GenerateGraphAttributeName(LisObjectConvertorBase.attributehemaWbcGraphCellType, out baseFieldStartAttribute, out baseFieldReasonAttribute);
                // The encode elements come from the hema table, keyed by the start attribute name
                // that the calls above produced. The type and reason names then pick the image
                // code and the cell type code out of that element set.
                getElementsRes = encodeSys.TryGetHemaEncodeElement(baseFieldStartAttribute, out codes);
                if (!getElementsRes || codes == null)
                {
                    LisRecorder.RecordInfo(this.Logger, "AstmLisObjectConvertor.AddHemaWbcGraphMsrs: getElementsRes = {0}", getElementsRes);
                    return;
                }

                var flags = this.CreateEmptyFlags();

                var graphData = frameImage.Value;
                // A frame without image bytes is skipped before the index advances, so graph tags
                // stay consecutive across skipped frames.
                if(graphData == null)
                {
                    LisRecorder.RecordInfo(this.Logger, "AstmLisObjectConvertor.AddHemaWbcGraphMsrs: null == graphData");
                    return;
                }

                // The index is advanced before use, so with the caller starting at 0 the first
                // graph is tagged "1", the second "2", and so on.
                ++graphIndex;
                var setIdName = graphIndex.ToString();
                // A missing image code skips the image record, but the cell type record can still
                // be written under the same tag.
                var dataCode = codes[baseFieldTypeAttribute];
                // The graph index is written into both id and name of the code variant, so each
                // graph and its cell type share one tag and stay paired.
                var dataCodeVariant = (dataCode == null) ? null : dataCode.GenerateExtraIdNameVariant(setIdName, setIdName);

                if (dataCodeVariant != null)
                {
                    AddMsr(msg, segments, dataCodeVariant, ref rsn, Convert.ToBase64String(graphData), string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);
                }

                // add cell type
                var cellTypeCode = codes[baseFieldReasonAttribute];
                var cellTypeCodeVariant = (cellTypeCode == null) ? null : cellTypeCode.GenerateExtraIdNameVariant(setIdName, setIdName);

                if (cellTypeCodeVariant != null)
                {
                    // The cell type record passes an empty flag array rather than the seven empty
                    // flags used for the image record.
                    AddMsr(msg, segments, cellTypeCodeVariant, ref rsn, hemaGraph.GraphCellType, string.Empty, string.Empty, string.Empty, baseFields, signOperaror, signTime);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.AddHemaWbcGraphMsrs:fail, hemaGraphCellType is {0}, msg is {1}, segments is {2}, " +
                        "obxSetID is {3}, getElementsRes is {4}, originalBaseCodes is {5}, isSuccess is {6}",
                        hemaGraph.GraphCellType,
                        msg,
                        segments,
                        rsn,
                        getElementsRes,
                        codes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Builds one result record with EncodeMsr and appends it to segments. Records are appended
        /// at the end, so the order of AddMsr calls is the order of records in the message.
        /// segments is an IList, so any list the encoders build can be passed in.
        /// </summary>
        private void AddMsr(
            LisMessage msg,
            IList<ILisMsgSegment> segments,
            LisCodeElement code,
            ref int sn, 
            string value, 
            string unit, 
            string lower,
            string upper, 
            string[] flags,
            string resultSignOperaror,
            DateTime? resultSignTime)
        {
            // EncodeMsr returns null for a null code, so callers can pass codes straight from
            // lookup tables without checking them first; empty values are still sent, unlike
            // CheckAndAddNonEmptyMsr.
            var rsr = this.EncodeMsr(msg, code, sn, value, unit, lower, upper, flags, resultSignOperaror, resultSignTime);
            if (rsr == null)
            {
                return;
            }

            // The set number advances only after a record was built, so a null code skips the
            // record without leaving a gap in the numbering; e.g. with sn at 4 and a missing code,
            // the next record still gets 4.
            ++sn;
            segments.Add(rsr);
        }

        /// <summary>
        /// Static because a comment record needs no code table. The set number passed in is the
        /// separate comment counter, not the result counter.
        /// </summary>
        private static void AddMsc(LisMessage msg, List<ILisMsgSegment> segments, ref int setID, string comment)
        {
            if (string.IsNullOrEmpty(comment))
            {
                return;
            }

            // Comments are numbered separately from result records, and an empty comment neither
            // adds a record nor advances the number.
            var rsr = EncodeMsc(msg, setID, comment);
            if (rsr == null)
            {
                return;
            }

            segments.Add(rsr);
            ++setID;
        }

        /// <summary>
        /// Same as AddMsr, except that records with empty values are dropped and no sign operator
        /// or sign time is ever set. For example, with segmentSetID at 12 and an empty LisTestID,
        /// nothing is added and the next record still gets 12.
        /// </summary>
        private void CheckAndAddNonEmptyMsr(
            LisMessage msg, 
            IList<ILisMsgSegment> segments,
            LisCodeElement code, 
            ref int sn, 
            string value, 
            string unit, 
            string lower,
            string upper, 
            string[] flags)
        {
            // An empty or null value emits nothing and keeps the set number unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            var signOperaror = string.Empty;
            var rsr = this.EncodeMsr(msg, code, sn, value, unit, lower, upper, flags, signOperaror, null);
            if (rsr == null)
            {
                return;
            }

            ++sn;
            segments.Add(rsr);            
        }

        /// <summary>
        /// Builds one result record. It holds the set number, the code in field 3, the value in
        /// field 4, the unit in field 5, the limits in field 6 and the flags in field 7, with sign
        /// data in fields 11 and 13 when given. ParseResultRecord reads the same positions back.
        /// </summary>
        private AstmMsr EncodeMsr(
            LisMessage msg,
            LisCodeElement code,
            int sn,
            string value,
            string unit,
            string lower,
            string upper,
            string[] flags,
            string resultSignOperaror,
            DateTime? resultSignTime)
        {
            var isSuccess = false;

            try
            {
                // A null code is the normal "not configured" case and yields no record; it is
                // logged because isSuccess stays false.
                if (code == null)
                {
                    return null;
                }

                // sn is written into SegNo as given. Advancing the counter is left to the callers,
                // who do it once they know a record exists.
                var resultRecord = new AstmMsr(msg);

                // 序号
                resultRecord.SegNo = sn;

                // 检验项名称，检验项Id，ISO/LIS2-A2标准
                resultRecord.AddField(3, new string[] { String.Empty, code.CodeName, String.Empty, code.CodeId });

                // 值
                resultRecord.AddField(4, new string[] { value });

                // 单位
                resultRecord.AddField(5, new string[] { unit });

                // 下值
                resultRecord.AddField(6, new string[] { lower, upper });

                // 标识
                resultRecord.AddField(7, flags);

                // Field 11 and field 13 are added only when a sign operator or sign time is
                // supplied, so most records omit them.
                if (!string.IsNullOrEmpty(resultSignOperaror))
                {
                    // Sign operator
                    resultRecord.AddField(11, new string[] { string.Empty, resultSignOperaror });
                }

                // The sign time is added as a DateTime, leaving its text form to the AddField
                // overload of the segment.
                if (resultSignTime != null)
                {
                    // Sign Date Time
                    resultRecord.AddField(13, resultSignTime.Value);
                }

                isSuccess = true;
                return resultRecord;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.EncodeMsr:fail, msg is {0}, code is {1}, sn is {2}, value is {3}, unit is {4}, lower is {5}, " + 
                        "upper is {6}, flags is {7}, resultSignTime is {8}, resultSignOperaror is {9}, isSuccess is {10}.",
                        msg,
                        code,
                        sn,
                        value,
                        unit,
                        lower,
                        upper,
                        flags,
                        resultSignTime,
                        resultSignOperaror,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Builds a comment record with the set number in field 2 and the fixed source and type
        /// letters around the comment text. The record is built on msg seen as a LisAstmMessage.
        /// </summary>
        private static AstmMSC EncodeMsc(LisMessage msg, int setID, string comment)
        {
            var ret = new AstmMSC(msg as LisAstmMessage);
            
            ret.AddField(2, setID);

            // Source of Comment
            ret.AddField(3, new string[] { CStatusSourceOfComment });
            
            // Comment
            ret.AddField(4, new string[] { comment });

            // Comment Type
            ret.AddField(5, new string[] { CStatusCommentType });

            return ret;
        }

        /// <summary>
        /// A new array is made on each call, so every caller gets its own seven-component array.
        /// </summary>
        private string[] CreateEmptyFlags()
        {
            // Seven empty components, one per flag slot of a parameter record (high/low, edit,
            // doubt, no-correct, skipped, invalid or ABN, reanalysis), so non-parameter records
            // keep the same field 7 shape.
            return new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        }

        /// <summary>
        /// 转换样本查询信息
        /// </summary>
        /// <param name="value">样本查询信息号</param>
        /// <param name="msg">转换出的消息</param>
        /// <returns>若转换成功，则返回true，否则返回false</returns>
        private bool ToMessageAnalyzerQuery(
            object value,
            LisMessage msg)
        {
            // GetsToMessage selects this method only for an AnalyzerQuery, so when called through
            // ToMessage the cast gives a non-null query.
            var query = value as AnalyzerQuery;
            var headerSeg = default(ILisMsgSegment);
            var sampleInfoSeg = default(ILisMsgSegment);
            var isSuccess = false;
            var addSegmentsRes = false;

            try
            {
                // A query message holds just the header, the query record and the terminator. No
                // patient or order record is sent.
                var segments = new List<ILisMsgSegment>();
                
                // Header Segment
                headerSeg = this.EncodeMsh(msg, this.encodeSys.Services[ServiceAttributeWorkSheetQuery]);
                // Each step must succeed in turn; a null segment ends the conversion with false
                // and nothing is added to msg.
                if (headerSeg == null)
                {
                    return false;
                }
                segments.Add(headerSeg);

                // Sample Information Segment
                sampleInfoSeg = this.EncodeMsq(msg, query.SampleID, query.ProjectType);
                if (sampleInfoSeg == null)
                {
                    return false;
                }
                segments.Add(sampleInfoSeg);

                // Message Terminator Segment
                segments.Add(new AstmMst(msg));

                // 增加消息段
                addSegmentsRes = this.TryAddSegments(msg, segments);
                // If msg refuses the segments, the false result is logged together with the header
                // and query segments already built.
                if (!addSegmentsRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.ToMessageAnalyzerQuery:fail, value is {0}, msg is {1}, msh is {2}, msq is {3}, " +
                        "addSegmentsRes is {4}, isSuccess is {5}.",
                        value,
                        msg,
                        headerSeg,
                        sampleInfoSeg,
                        addSegmentsRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 转换样本查询响应信息
        /// </summary>
        /// <param name="value">样本号查询响应信息</param>
        /// <param name="msg">转换出的消息</param>
        /// <returns>若转换成功，则返回true，否则返回false</returns>
        private bool ToMessageAnalyzerResponse(
            object value,
            LisMessage msg)
        {
            // A response carries the query status in its order record plus a short list of
            // attributes. It holds no parameters, alerts or graphs.
            var response = value as AnalyzerResponse;
            var headerSeg = default(ILisMsgSegment);
            var patientSeg = default(ILisMsgSegment);
            var orderSeg = default(ILisMsgSegment);
            var isSuccess = false;
            var addSegmentsRes = false;

            try
            {
                // Result set numbers start at 1 and run in the order the attributes are added
                // below.
                var rsn = 1;
                // IsOk and IsSkip together pick the status letter that EncodeMso writes in field
                // 26.
                var queryOk = response.IsOk;
                var queryStateIsSkip = response.IsSkip;
                var ai = response.AnalyzeInfo;
                var si = response.SampleInfo;
                var roi = response.ObservationInfo;
                var pi = response.PatientInfo;
                // A response has no audit data, so an empty audit info fills the audit fields of
                // the order record.
                var rai = new ReportAuditInfo();

                var analyzeMode = ai.AnalyseMode;

                var segments = new List<ILisMsgSegment>();

                // Header Segment
                headerSeg = this.EncodeMsh(msg, this.encodeSys.Services[ServiceAttributeWorkSheetResponse]);
                if (headerSeg == null)
                {
                    return false;
                }
                segments.Add(headerSeg);

                // Patient Information Segment
                patientSeg = EncodeMsp(msg, pi);
                if (patientSeg == null)
                {
                    return false;
                }
                segments.Add(patientSeg);

                // Request Order Segment
                orderSeg = this.EncodeMso(msg, true, queryOk, ai, si, pi, rai, null, queryStateIsSkip);
                if (orderSeg == null)
                {
                    return false;
                }
                
                segments.Add(orderSeg);

                // Sample Mode
                var flags = this.CreateEmptyFlags();
                var signOperaror = string.Empty;

                // Each attribute below is sent even when its value is empty, because AddMsr skips
                // a record only when its code is missing. A sample mode not found in
                // sampleModeConsts is sent as an empty value.
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeTakeMode], ref rsn, TryGetValue(sampleModeConsts, ai.SampleMode, string.Empty), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Blood Mode
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeBloodMode], ref rsn, TryGetValue(bloodModeConsts, ai.BloodMode, string.Empty), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Analyze Mode
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeAnalyzeMode], ref rsn, ToMessageAnalyzeMode(analyzeMode), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                
                // Reference Group
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeRefgroup], ref rsn, si.RefGroup, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // 报告备注
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeRemark], ref rsn, roi.Remark, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Charge Type
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeChargeType], ref rsn, pi.ChargeType, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Patient Type
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributePatientType], ref rsn, pi.PatientType, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // 项目类型
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeProjectType], ref rsn, TryGetValue(projectTypeConsts, si.ItemType, String.Empty), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                var serialNumber = si.SerialNumber;
                // Serial number is added only for protocol versions that accept it and only when
                // it is non-empty.
                if (NeedTransmitSerialNumber(this.protocolVersion, serialNumber))
                {
                    AddMsr(msg, segments, this.encodeSys.Attributes[AttributeSerialNumber], ref rsn, serialNumber, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                }

                // Message Terminator Segment
                segments.Add(new AstmMst(msg));

                // 增加消息段
                addSegmentsRes = this.TryAddSegments(msg, segments);
                if (!addSegmentsRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmListObejctConvertor.ToMessageAnalyzerResponse:fail, value is {0}, msg is {1}, msh is {2}, " +
                        "msp is {3}, mso is {4}, addSegmentRes is {5}, isSuccess is {6}.",
                        value,
                        msg,
                        headerSeg,
                        patientSeg,
                        orderSeg,
                        addSegmentsRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 转换化验结果
        /// </summary>
        /// <param name="value">化验结果</param>
        /// <param name="msg">转换出的消息</param>
        /// <returns>若转换成功，则返回true，否则返回false</returns>
        private bool ToMessageAnalyzerResult(
            object value,
            LisMessage msg)
        {
            // Builds the full count result message. After the header, patient and order records
            // come the attributes, parameters, custom parameters and scanning data. Then come the
            // alerts, histograms, scattergrams, chromatogram and WBC images, closed by a
            // terminator. ToObjectAnalyzerResult reads these back by code, not by position.
            var res = value as AnalyzerResult;
            var headerSeg = default(ILisMsgSegment);
            var patientSeg = default(ILisMsgSegment);
            var orderSeg = default(ILisMsgSegment);
            var isSuccess = false;
            var addSegmentsRes = false;

            try
            {
                // Result records and comment records are numbered separately; each counter starts
                // at 1 and advances only when its own kind of record is added.
                var segmentSetID = 1;
                var msgSetID = 1;

                var ai = res.AnalyzeInfo;
                var si = res.SampleInfo;
                var roi = res.ObservationInfo;
                var pi = res.PatientInfo;
                var rai = res.AuditInfo;
                var paras = res.TestParameters;
                var gd = res.GraphData;
                var rp = res.SampleExpandInfo;
                var af = res.FormattingParam;

                var analyzeMode = ai.AnalyseMode;

                var segments = new List<ILisMsgSegment>();

                // Header Segment
                headerSeg = this.EncodeMsh(msg, this.encodeSys.Services[ServiceAttributeCount]);
                if (headerSeg == null)
                {
                    return false;
                }
                segments.Add(headerSeg);
                
                // Patient Information Segment
                patientSeg = EncodeMsp(msg, pi);
                if (patientSeg == null)
                {
                    return false;
                }
                segments.Add(patientSeg);

                // Request Order Segment
                orderSeg = this.EncodeMso(msg, false, false, ai, si, pi, rai, rp, false);
                if (orderSeg == null)
                {
                    return false;
                }

                segments.Add(orderSeg);

                // 扫描相关信息
                if (rp != null && rp.ThirdPartyScanningCommInfo != null)
                {
                    // When the joined scanning remarks are non-empty they become comment record 1,
                    // placed right after the order record and before any result record.
                    AddMsc(msg, segments, ref msgSetID, LisObjectConvertorBase.JoinProtocolScanningRemarks(rp.ThirdPartyScanningCommInfo));
                }

                // These empty flags and the empty sign data are shared by the attribute records.
                // Parameter records build their own flags below.
                var flags = this.CreateEmptyFlags();
                var signOperaror = string.Empty;
                var signTime = default(DateTime?);

                // Sample Mode
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeTakeMode], ref segmentSetID, TryGetValue(sampleModeConsts, ai.SampleMode, string.Empty), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Blood Mode
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeBloodMode], ref segmentSetID, TryGetValue(bloodModeConsts, ai.BloodMode, string.Empty), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Analyze Mode
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeAnalyzeMode], ref segmentSetID, ToMessageAnalyzeMode(analyzeMode), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Reference Group
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeRefgroup], ref segmentSetID, si.RefGroup, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // 报告备注
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeRemark], ref segmentSetID, roi.Remark, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                
                // 再检建议
                if (rp != null && rp.IsTransmitRecheckResult)
                {
                    // The recheck suggestion is sent as "T" or "F" and only when the expand info
                    // asks for it.
                    AddMsr(msg, segments, this.encodeSys.Attributes[AttributeRecheckFlag], ref segmentSetID, si.IsSuggestRecheck ? "T" : "F", string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                }

                // Rack Number
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeShelfNo], ref segmentSetID, ai.GetRackString(), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Tube Number
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeTubeNo], ref segmentSetID, ToIntText(ai.TubeID), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Charge Type
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributeChargeType], ref segmentSetID, pi.ChargeType, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Patient Type
                AddMsr(msg, segments, this.encodeSys.Attributes[AttributePatientType], ref segmentSetID, pi.PatientType, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Instrument Name
                var name = ai.InstrumentName;
                // Unlike the instrument name, the instrument serial number below has no version
                // test and is sent whenever it is non-empty.
                if (NeedTransmitInstrumentName(this.protocolVersion, name))
                {
                    AddMsr(msg, segments, this.encodeSys.Attributes[AttributeInstrumentName], ref segmentSetID, name, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                }

                // Instrument 序列号
                var instrumentSerialNo = ai.InstrumentSerialNo;
                if (!string.IsNullOrEmpty(instrumentSerialNo))
                {                    
                    AddMsr(msg, segments, this.encodeSys.Attributes[AttributeInstrumentSN], ref segmentSetID, instrumentSerialNo, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                }

                // 实验室名称
                var laboratoryName = ai.LaboratoryName;
                if (!string.IsNullOrEmpty(laboratoryName))
                {                    
                    // The laboratory name code comes from the ScanningCommentAttributes table, not
                    // from Attributes.
                    AddMsr(msg, segments, this.encodeSys.ScanningCommentAttributes[AttributeSenderFacility], ref segmentSetID, laboratoryName, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                }

                // 细胞模式分类
                if (rp != null && rp.ThirdPartyScanningCommInfo != null)
                {
                    // The WBC count mode is sent only when third-party scanning info exists and
                    // carries a value. The value is formatted with the current culture.
                    var iscWBCCountMode = rp.ThirdPartyScanningCommInfo.ScanningModeExtraNumber;
                    if (iscWBCCountMode != null)
                    {
                        var isciscWBCCountModeTemp = iscWBCCountMode.Value.ToString(CultureInfo.CurrentCulture);
                        AddMsr(msg, segments, this.encodeSys.ScanningCommentAttributes[AttributeWBCCount], ref segmentSetID, isciscWBCCountModeTemp, string.Empty, string.Empty, string.Empty, flags, signOperaror, null); 
                    }
                }

                // 总计通道
                if (ai.CountChannel != CountChannelType.Default)
                {
                    // A Default channel is not sent. Any other channel is turned into protocol
                    // text by GetCountChannelStr.
                    var countChannel = GetCountChannelStr(ai.CountChannel);

                    AddMsr(msg, segments, this.encodeSys.Attributes[AttributeCountChannel], ref segmentSetID, countChannel, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                }

                // Expand info is optional. Without it, the SAA channel, audit, LIS test id and
                // message records are all left out.
                if (rp != null)
                {
                    // SAA类的总计通道
                    if (rp.SAACountChannel != CountChannelType.Default)
                    {
                        var countChannel = GetCountChannelStr(rp.SAACountChannel);

                        AddMsr(msg, segments, this.encodeSys.Attributes[AttributeSAACountChannel], ref segmentSetID, countChannel, string.Empty, string.Empty, string.Empty, flags, signOperaror, null); 
                    }

                    // LIS2的结果条码
                    var resultBarcode = string.Empty;
                    // Audit, LIS test id and message records are skipped when empty, while most
                    // attributes above are sent even with an empty value.
                    CheckAndAddNonEmptyMsr(msg, segments, this.encodeSys.Attributes[AttributeAuditResult], ref segmentSetID, rp.RouteResult, string.Empty, string.Empty, string.Empty, flags);
                    CheckAndAddNonEmptyMsr(msg, segments, this.encodeSys.Attributes[AttributeLisTestID], ref segmentSetID, rp.LisTestID, string.Empty, string.Empty, string.Empty, flags);

                    // 预审结果
                    if (GetFullAuditMessages(rp.AutoAuditMessages, out resultBarcode))
                    {
                        // The joined audit messages are sent only when GetFullAuditMessages
                        // reports success and the joined text is non-empty.
                        CheckAndAddNonEmptyMsr(msg, segments, this.encodeSys.Attributes[AttributeAuditMessages], ref segmentSetID, resultBarcode, string.Empty, string.Empty, string.Empty, flags);
                    }
                    
                    // 复审结果
                    var rerresource = string.Empty;
                    // Specialist messages follow the same rule as the audit messages, through
                    // GetFullMessages.
                    if (GetFullMessages(rp.SpecialistPromptMessages, out rerresource))
                    {
                        CheckAndAddNonEmptyMsr(msg, segments, this.encodeSys.Attributes[AttributeSpecialistMessages], ref segmentSetID, rerresource, string.Empty, string.Empty, string.Empty, flags);
                    }
                }

                // 项目类型
                if (this.IsSupportProjectType())
                {
                    // Here the project type is sent only when IsSupportProjectType allows it,
                    // while the response message sends it with no such test.
                    AddMsr(msg, segments, this.encodeSys.Attributes[AttributeProjectType], ref segmentSetID, TryGetValue(projectTypeConsts, si.ItemType, String.Empty), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                }

                // AddMsr Parameter Segment
                foreach (ParamObject para in paras)
                {
                    // Parameters are sent in the order of TestParameters, each with its formatted
                    // value, unit, limits and seven flags.
                    var paraType = para.Name;
                    var paraCodes = this.CheckAndGetParamCodes(paraType);
                    // The unit conversion entry must match both parameter name and current unit;
                    // with no match the value and limits are formatted without it.
                    var convertInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(i => i.ParamName == paraType && i.Unit == para.Unit);

                    var paraResult = LisObjectConvertorBase.GetFormattedParamValue(convertInfo, para, af);
                    var paraLow = ParamObject.FormatParamValue(convertInfo, para.Low);
                    var paraHigh = ParamObject.FormatParamValue(convertInfo, para.High);
                    // The seven flag components are built from the parameter: high or low, edit
                    // and doubt, then the Corrected, HideFlag, Dubitable and Modified flags, in
                    // that order.
                    var paraFlags = new string[] 
                    {
                        LisObjectConvertorBase.GetParamHighLowFlag(para),
                        LisObjectConvertorBase.GetParamEditFlag(para),
                        LisObjectConvertorBase.GetParamDoubtFlag(para),
                        LisObjectConvertorBase.GetParamFlag(para, ParamFlag.Corrected),
                        LisObjectConvertorBase.GetParamFlag(para, ParamFlag.HideFlag),
                        LisObjectConvertorBase.GetParamFlag(para, ParamFlag.Dubitable),
                        LisObjectConvertorBase.GetParamFlag(para, ParamFlag.Modified),
                    };
                    
                    // A parameter can map to several codes, and each code gets its own record with
                    // identical data. For example, with segmentSetID at 20 and two codes, the
                    // records get 20 and 21 and the next record gets 22.
                    foreach (var code in paraCodes)
                    {
                        AddMsr(msg, segments, code, ref segmentSetID, paraResult, para.Unit, paraLow, paraHigh, paraFlags, signOperaror, signTime);
                    }
                }

                if (rp != null)
                {
                    // Custom parameters come after the standard parameters and use the same result
                    // counter.
                    AddCustomParamMsr(rp.CustomParameters, msg, segments, ref segmentSetID);
                }

                if (rp != null)
                {
                    // Scanning results take both counters because they can add result records as
                    // well as comment records.
                    this.AddThirdPartyScanningParamsCommInfoIsoImpl(rp.ThirdPartyScanningCommInfo, msg, segments, ref segmentSetID, ref msgSetID);
                }

                // AddMsr Alert Segment 
                var alarms = new BitArray(res.Alarms.GetAlarms());
                // Alarms are corrected before sending, so what is sent can differ from the raw
                // alarm bits.
                alarms = LisObjectConvertorBase.CorrectAlerts(alarms); 

                // Type.GetEnumValues returns the alert values sorted by value, so alert records
                // appear in ascending enum order.
                var alarmValues = typeof(AbnormalAlert).GetEnumValues().Cast<AbnormalAlert>();
                foreach (var alert in alarmValues)
                {
                    var alertCode = CheckAndGetAlertCode(alert);

                    // Bit positions are the enum values; e.g. an alert with value 5 is sent as "T"
                    // when bit 5 is set and it has a code, and absent alerts are not sent at all.
                    if (alertCode != null && alarms.Get((int)alert))
                    {
                        AddMsr(msg, segments, alertCode, ref segmentSetID, "T", string.Empty, string.Empty, string.Empty, flags, signOperaror, signTime);
                    }

                }

                // RBC is sent before PLT. Either call may add nothing when the format and version
                // leave nothing to send.
                var hist = gd.GetHistogram(GraphDataType.Rbc);
                this.AddHistogramMsrs(hist, HistType.Rbc, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeHistRbcLeft, LisObjectConvertorBase.attributeHistRbcRight, LisObjectConvertorBase.attributeHistRbcMetaLen, LisObjectConvertorBase.attributeHistRbcTotal, LisObjectConvertorBase.attributeHistRbcData, LisObjectConvertorBase.attributeHistRbcBmpData);
                hist = gd.GetHistogram(GraphDataType.Plt);
                this.AddHistogramMsrs(hist, HistType.Plt, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeHistPltLeft, LisObjectConvertorBase.attributeHistPltRight, LisObjectConvertorBase.attributeHistPltMetaLen, LisObjectConvertorBase.attributeHistPltTotal, LisObjectConvertorBase.attributeHistPltData, LisObjectConvertorBase.attributeHistPltBmpData);

                // The parameter sequence version and gray cells feed every scatter drawing below,
                // so they are read once.
                var parVer = LisObjectConvertorBase.GetsParaSeqVer(ai);
                var grayCells = LisObjectConvertorBase.GetsGrayCells(gd);
                {
                    // For each scattergram the picture records come first and the dimension and
                    // binary records follow, all on the same result counter.
                    var scat = gd.GetScattergram(GraphDataType.Diff);
                    this.AddScatterBmpMsrs(DataName.Diff, parVer, grayCells, scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterDiffBmpData);
                    this.AddScatterMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterDiffFscDimension, LisObjectConvertorBase.attributeScatterDiffSscDimension, LisObjectConvertorBase.attributeScatterDiffFlDimension, LisObjectConvertorBase.attributeScatterDiffFsclogDimension, LisObjectConvertorBase.attributeScatterDiffMetaLen, LisObjectConvertorBase.attributeScatterDiffBinData);
                    // The multiple-type record carries the text from scatterMultipleType. The text
                    // is empty when the scattergram is missing or its multiple is not a key there.
                    this.AddScatterMultipleTypeMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterDiffMultipleType, scat == null || !LisObjectConvertorBase.scatterMultipleType.Keys.Contains(scat.Multiple) ? string.Empty : LisObjectConvertorBase.scatterMultipleType[scat.Multiple]);

                    scat = gd.GetScattergram(GraphDataType.Wnb);
                    // The Baso picture and dimension records use the scattergram stored under
                    // GraphDataType.Wnb. The Wnb graph below reads that same scattergram again.
                    this.AddScatterBmpMsrs(DataName.Baso, parVer, grayCells, scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterBasoBmpData);
                    this.AddScatterMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterBasoFscDimension, LisObjectConvertorBase.attributeScatterBasoSscDimension, LisObjectConvertorBase.attributeScatterBasoFLDimension, LisObjectConvertorBase.attributeScatterBasoFsclogDimension, LisObjectConvertorBase.attributeScatterBasoMetaLen, LisObjectConvertorBase.attributeScatterBasoBinData);
                    
                    scat = gd.GetScattergram(GraphDataType.Ret);
                    this.AddScatterBmpMsrs(DataName.Ret, parVer, grayCells, scat, msg, segments, ref segmentSetID,  LisObjectConvertorBase.attributeScatterRetBmpData);
                    // The PLT and RET picture is drawn from the PltRet scattergram, while the RET
                    // pictures around it use the RET one.
                    this.AddScatterBmpMsrs(DataName.PltO, parVer, grayCells, gd.GetScattergram(GraphDataType.PltO), msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterRetPltoBmpData);
                    this.AddScatterBmpMsrs(DataName.RetExt, parVer, grayCells, scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterRetRetExtBmpData);
                    this.AddScatterMsrs(scat, msg, segments, ref segmentSetID,  LisObjectConvertorBase.attributeScatterRetFscDimension, LisObjectConvertorBase.attributeScatterRetSscDimension, LisObjectConvertorBase.attributeScatterRetFLDimension, LisObjectConvertorBase.attributeScatterRetFsclogDimension, LisObjectConvertorBase.attributeScatterRetMetaLen, LisObjectConvertorBase.attributeScatterRetBinData);

                    // The PLT-O graph sends its multiple type and binary data but no dimension
                    // records.
                    scat = gd.GetScattergram(GraphDataType.PltO);
                    this.AddScatterMultipleTypeMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterPLTOMultipleType, scat == null || !LisObjectConvertorBase.scatterMultipleType.Keys.Contains(scat.Multiple) ? string.Empty : LisObjectConvertorBase.scatterMultipleType[scat.Multiple]);
                    this.AddScatterBinaryDataMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterPLTOMetaLen, LisObjectConvertorBase.attributeScatterPLTOBinData);

                    scat = gd.GetScattergram(GraphDataType.Nrbc);
                    this.AddScatterBmpMsrs(DataName.Nrbc, parVer, grayCells,scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterNrbcBmpData);
                    this.AddScatterMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterNrbcFscDimension, LisObjectConvertorBase.attributeScatterNrbcSscDimension, LisObjectConvertorBase.attributeScatterNrbcFLDimension, LisObjectConvertorBase.attributeScatterNrbcFsclogDimension, LisObjectConvertorBase.attributeScatterNrbcMetaLen, LisObjectConvertorBase.attributeScatterNrbcBinData);

                    scat = gd.GetScattergram(GraphDataType.Wnb);
                    this.AddScatterBmpMsrs(DataName.Wnb, parVer, grayCells, scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterWnbBmpData);
                    this.AddScatterMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterWnbFscDimension, LisObjectConvertorBase.attributeScatterWnbSscDimension, LisObjectConvertorBase.attributeScatterWnbFLDimension, LisObjectConvertorBase.attributeScatterWnbFsclogDimension, LisObjectConvertorBase.attributeScatterWnbMetaLen, LisObjectConvertorBase.attributeScatterWnbBinData);

                    // RBC VHF and SCT graphs are sent only when expand info exists and its graph
                    // data type asks for them; both come from the RbcSctVHF scattergram.
                    if (rp != null && GetRbcVhfAndRbcSctFlag(res.SampleExpandInfo.GraphDataType))
                    {
                        // Both the VHF and the SCT records below come from GraphDataType.RbcSct.
                        // VHF sends the Hc and Vol dimensions, and SCT sends FscLog and Ssc.
                        scat = gd.GetScattergram(GraphDataType.RbcSct);
                        this.AddScatterBmpMsrs(DataName.RbcVhf, parVer, grayCells, scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterRBCVHFBmpData);
                        this.AddScatterBinaryDataMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterRBCVHFMetaLen, LisObjectConvertorBase.attributeScatterRBCVHFBinData);
                        this.AddScatterDimensionMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterRBCVHFHCDimension, DimensionType.Hc);
                        this.AddScatterDimensionMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterRBCVHFVOLDimension, DimensionType.Vol);
                        this.AddScatterBmpMsrs(DataName.RbcSct, parVer, grayCells, scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterRBCSCTBmpData);
                        this.AddScatterBinaryDataMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterRBCSCTMetaLen, LisObjectConvertorBase.attributeScatterRBCSCTBinData);
                        this.AddScatterDimensionMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterRBCSCTFSDimension, DimensionType.FscLog);
                        this.AddScatterDimensionMsrs(scat, msg, segments, ref segmentSetID, LisObjectConvertorBase.attributeScatterRBCSCTSSDimension, DimensionType.Ssc);
                    }
                }

                // The chromatogram follows every histogram and scattergram record.
                this.AddChromaMsrs(gd.Chromato, msg, segments, ref segmentSetID);

                // DiffWBCGraph 
                if (rp != null)
                {
                    // Selected WBC images come last, just before the terminator. Each image adds
                    // up to two result records.
                    var hemaWbcGraphs = rp.HemaSelectedWbcGraphs;
                    if(hemaWbcGraphs != null)
                    {
                        // Graph tags count from 0 here and AddHemaWbcGraphMsrs advances the
                        // counter before use.
                        var obxSetID1 = 0;
                        for (var i = 0; i < hemaWbcGraphs.Count; i ++)
                        {
                            AddHemaWbcGraphMsrs(
                                hemaWbcGraphs[i],
                                msg,
                                segments,
                                ref segmentSetID,
                                ref obxSetID1);
                        }
                    }
                }

                // Message Terminator Segment
                segments.Add(new AstmMst(msg));

                // 增加消息段
                addSegmentsRes = this.TryAddSegments(msg, segments);
                if (!addSegmentsRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.ToMessageAnalyzerResult:fail, value is {0}, msg is {1}, msh is {2}, " +
                        "msp is {3}, mso is {4}, addSegmentsRes is {5}, isSuccess is {6}.",
                        value,
                        msg,
                        headerSeg,
                        patientSeg,
                        orderSeg,
                        addSegmentsRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Sends each custom parameter under the one shared custom code. Value and limits are
        /// formatted to the parameter's own precision, and the flags come from GenerateFlags. A
        /// null list sends nothing.
        /// </summary>
        private void AddCustomParamMsr(List<CustomParamObject> customParameters, LisMessage msg, IList<ILisMsgSegment> segments, ref int sn)
        {
            if(null == customParameters)
            {
                return;
            }

            var customParamCode = this.encodeSys.Parameters[CustomParam];

            // No configured custom parameter code means no custom parameter is sent.
            if (null == customParamCode)
            {
                return;
            }

            var signOperaror = string.Empty;
            var signTime = default(DateTime?);

            foreach (var customParam in customParameters)
            {
                // The value, low limit and high limit all use the same precision. The user's
                // parameter name becomes the extra id and name of the code variant, so each custom
                // record carries its own name.
                var customCompleteResultValue = CustomParamObject.FormatParamValue(customParam.Result, customParam.Precision);
                var customParamLow = CustomParamObject.FormatParamValue(customParam.LowLimit, customParam.Precision);
                var customParamUp = CustomParamObject.FormatParamValue(customParam.HighLimit, customParam.Precision);

                // Each custom parameter gets its own code variant named after the user's parameter
                // name, based on the single custom parameter code.
                var customRecord = this.EncodeMsr(msg, customParamCode.GenerateExtraIdWithUserCodeNameVariant(customParam.ParamName, customParam.ParamName), sn, customCompleteResultValue, customParam.Unit, customParamLow, customParamUp, GenerateFlags(customParam), signOperaror, signTime);
                if (customRecord != null)
                {
                    // Custom parameters use the same set-number rule as AddMsr: the number moves
                    // only when a record was built.
                    sn = sn + 1;
                    segments.Add(customRecord);
                }
            }
        }

        /// <summary>
        /// 转换质控结果
        /// </summary>
        /// <param name="value">质控检验结果</param>
        /// <param name="msg">转换出的消息</param>
        /// <returns>若转换成功，则返回true，否则返回false</returns>
        private bool ToMessageAnalyzerQCResult(
            object value,
            LisMessage msg)
        {
            // Builds a QC message: header, QC order record, QC attributes and test parameters. No
            // patient record is written.
            var res = value as LisQCResult;
            var headerSeg = default(ILisMsgSegment);
            var orderSeg = default(ILisMsgSegment);
            var isSuccess = false;
            var addSegmentsRes = false;

            try
            {
                var segmentSetID = 1;

                // The formatting parameters of the QC result shape only the parameter values
                // below.
                var af = res.FormattingParam;

                var segments = new List<ILisMsgSegment>();

                // Header Segment
                headerSeg = this.EncodeMsh(msg, this.encodeSys.Services[ServiceAttributeLJ]);
                if (headerSeg == null)
                {
                    return false;
                }
                segments.Add(headerSeg);

                // Request Order Segment
                orderSeg = this.EncodeMso(msg, res.ResultInfo);
                if (orderSeg == null)
                {
                    return false;
                }
                segments.Add(orderSeg);

                var qi = res.QualityInfo;
                // Sample Mode, Blood Mode, Analyze Mode
                var instrument = qi.InstrumentId;
                var sampleModeRaw = qi.SampleMode;
                // Unset sample mode, blood mode and level are sent as empty values, as are values
                // missing from their maps.
                var sampleMode = (sampleModeRaw == null) ? string.Empty : TryGetValue(sampleModeConsts, qi.SampleMode.Value, string.Empty);
                var bloodModeRaw = qi.BloodMode;
                var bloodMode = (bloodModeRaw == null) ? string.Empty : TryGetValue(bloodModeConsts, qi.BloodMode.Value, string.Empty);
                var qcLevelRaw = qi.Level;
                var qcLevelString = (qcLevelRaw == null) ? string.Empty : TryGetValue(LisObjectConvertorBase.materialLevel, qi.Level.Value, string.Empty);
                
                // Edited test date and time are marked "E"; otherwise the value is empty but the
                // record is still sent.
                var testTimeModifiedFlag = res.ResultInfo.IsTestDateActiveEdited ? "E" : string.Empty;
                var setupTimeModifiedFlag = res.ResultInfo.IsTestTimeActiveEdited ? "E" : string.Empty;
                var flags = this.CreateEmptyFlags();
                var signOperaror = string.Empty;
                
                // The QC attributes go out in this fixed order, and each one is sent even when its
                // value is empty.
                this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeTakeMode], ref segmentSetID, sampleMode, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeBloodMode], ref segmentSetID, bloodMode, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeAnalyzeMode], ref segmentSetID, ToMessageAnalyzeMode(qi.AnalyseMode), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeQcLevel], ref segmentSetID, qcLevelString, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeQcTestDateModifyFlag], ref segmentSetID, testTimeModifiedFlag, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeQcTestTimeModifyFlag], ref segmentSetID, setupTimeModifiedFlag, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeQcValidDate], ref segmentSetID, ToDateTimeText(qi.ValidDateTime), string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeQcFileNo], ref segmentSetID, qi.FileNo, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeQcLotNo], ref segmentSetID, qi.LotNo, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);

                // Instrument Name
                if (NeedTransmitInstrumentName(this.protocolVersion, instrument))
                {
                    this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeInstrumentName], ref segmentSetID, instrument, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                }

                // 总计通道
                var channel = LisObjectConvertorBase.countChannelStrMap.ContainsKey(res.Channel) 
                    ? LisObjectConvertorBase.countChannelStrMap[res.Channel] 
                    : "0";
                
                // CRP channels go under the count channel attribute and SAA channels under their
                // own; a channel in neither set is not sent.
                if (LisObjectConvertorBase.crpCountChannelTypes.Contains(res.Channel))
                {
                    // The channel text falls back to "0" when countChannelStrMap has no entry. A
                    // CRP or SAA channel is still sent, carrying that fallback.
                    this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeCountChannel], ref segmentSetID, channel, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                }
                else if (LisObjectConvertorBase.saaCountChannelTypes.Contains(res.Channel))
                {
                    this.AddMsr(msg, segments, this.encodeSys.Attributes[AttributeSAACountChannel], ref segmentSetID, channel, string.Empty, string.Empty, string.Empty, flags, signOperaror, null);
                }

                // QC parameters are formatted the same way as result parameters but carry no sign
                // time.
                var paras = res.ResultInfo.TestParameters;

                // AddMsr Parameter Segment
                foreach (ParamObject para in paras)
                {
                    var paraType = para.Name;
                    var paraCodes = this.CheckAndGetParamCodes(paraType);
                    var convertInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(i => i.ParamName == paraType && i.Unit == para.Unit);
                    
                    var paraResult = LisObjectConvertorBase.GetFormattedParamValue(convertInfo, para, af);
                    var paraLow = ParamObject.FormatParamValue(convertInfo, para.Low);
                    var paraHigh = ParamObject.FormatParamValue(convertInfo, para.High);
                    var paraFlags = new string[] 
                    {
                        LisObjectConvertorBase.GetParamHighLowFlag(para),
                        LisObjectConvertorBase.GetParamEditFlag(para),
                        LisObjectConvertorBase.GetParamDoubtFlag(para),
                        LisObjectConvertorBase.GetParamFlag(para, ParamFlag.Corrected),
                        LisObjectConvertorBase.GetParamFlag(para, ParamFlag.HideFlag),
                        LisObjectConvertorBase.GetParamFlag(para, ParamFlag.Dubitable),
                        LisObjectConvertorBase.GetParamFlag(para, ParamFlag.Modified),
                    };

                    foreach (var code in paraCodes)
                    {
                        this.AddMsr(msg, segments, code, ref segmentSetID, paraResult, para.Unit, paraLow, paraHigh, paraFlags, signOperaror, null);
                    }
                }

                // Message Terminator Segment
                segments.Add(new AstmMst(msg));

                // 增加消息段
                addSegmentsRes = this.TryAddSegments(msg, segments);
                if (!addSegmentsRes)
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.ToMessageAnalyzerQCResult:fail, value is {0}, msg is {1}, msh is {2},  mso is {3}, " +
                        "addSegmentsRes is {4}, isSuccess is {5}.",
                        value,
                        msg,
                        headerSeg,
                        orderSeg,
                        addSegmentsRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 转换样本查询信息
        /// </summary>
        /// <param name="segments">消息</param>
        /// <returns>若转换成功，则返回材料对象或转换出的样本查询信息，否则返材null</returns>
        private object ToObjectAnalyzerQuery(List<ILisMsgSegment> segments)
        {
            var sampleInfo = default(ILisMsgSegment);
            var getSampleIDFieldsRes = false;
            var sampleIDFields = default(String[]);
            var sampleIDFieldsLength = default(int);
            var getProjectTypeFieldsRes = false;
            var projectTypeFields = default(string[]);
            var projectTypeFieldsLength = default(int);
            var projectType = String.Empty;
            var sampleID = String.Empty;
            var isSuccess = false;

            try
            {
                // Only the first query record is read; with none the message yields null.
                sampleInfo = segments.FirstOrDefault(s => s.SegType == RecordTypeQuery);
                if (sampleInfo == null)
                {
                    return null;
                }

                // 样本号
                getSampleIDFieldsRes = sampleInfo.TryGetField(3, out sampleIDFields);
                sampleIDFieldsLength = sampleIDFields == null ? 0 : sampleIDFields.Length;
                // A missing sample id field gives an empty id, and an AnalyzerQuery is still built
                // from it.
                sampleID = getSampleIDFieldsRes && sampleIDFields != null && sampleIDFieldsLength >= 1
                    ? sampleIDFields[0]
                    : string.Empty;

                // 项目类型
                getProjectTypeFieldsRes = sampleInfo.TryGetField(11, out projectTypeFields);
                projectTypeFieldsLength = projectTypeFields == null ? 0 : projectTypeFields.Length;
                projectType = getProjectTypeFieldsRes && projectTypeFields != null && projectTypeFieldsLength >= 1
                    ? projectTypeFields[0]
                    : String.Empty;

                // A missing or unknown project type is read as Blood.
                var ret = new AnalyzerQuery(
                    sampleID,
                    sampleInfo.Owner.MsgId,
                    TryGetKey(projectTypeConsts, projectType, ItemType.Blood),
                    string.Empty,
                    string.Empty);
                
                isSuccess = true;
                return ret;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.ToObject:fail, segments is {0}, query is {1}, getSampleIDFieldsRes is {2}, sampleIDFields is {3}, sampleIDFieldsLength is {4}, " +
                        "getProjectTypeFieldsRes is {5}, projectTypeFields is {6}, projectTypeFieldsLength is {7}, projectType is {8}, sampleID is {9}, isSuccess is {10}.",
                        segments,
                        sampleInfo,
                        getSampleIDFieldsRes,
                        sampleIDFields,
                        sampleIDFieldsLength,
                        getProjectTypeFieldsRes,
                        projectTypeFields,
                        projectTypeFieldsLength,
                        projectType,
                        sampleID,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 转换响应样本号查询响应信息
        /// </summary>
        /// <param name="segments">消息</param>
        /// <returns>若转换成功，则返回材料对象或转换出的样本号查询响应信息，否则返材null</returns>
        private object ToObjectAnalyzerResponse(List<ILisMsgSegment> segments)
        {
            // Rebuilds a query response from the header, patient, order and result records. The
            // message id comes from the Owner of the header, and the query status from the order
            // record.
            var headerSeg = default(ILisMsgSegment);
            var patientSeg = default(ILisMsgSegment);
            var orderSeg = default(ILisMsgSegment);
            var isSuccess = false;

            try
            {
                headerSeg = segments.FirstOrDefault(s => s.SegType == RecordTypeHeader);
                if (headerSeg == null)
                {
                    return null;
                }

                var queryOk = false;
                var hasASResponse = false;
                // These objects start fresh. Values with no matching record keep their defaults.
                var ai = new AnalyseInfo();
                var si = new SampleInfo();
                var pi = new PatientInfo();
                var rp = new SampleExpandInfo();
                
                // Patient Information Segment
                patientSeg = segments.FirstOrDefault(s => s.SegType == RecordTypePatient);
                // A missing patient record leaves pi at its defaults, because ReadPatientInfo
                // returns at once on null.
                ReadPatientInfo(patientSeg, pi);

                // Order Information Segment
                orderSeg = segments.FirstOrDefault(s => s.SegType == RecordTypeOrder);
                // The response status in the order record decides queryOk and hasASResponse.
                ReadOrderInfo(orderSeg, true, ai, si, pi, out queryOk, out hasASResponse);
                
                // Result Information Segment
                var resultRecords = from s in segments where s.SegType == RecordTypeResult select s;
                // Observation data read from the result records goes into ro, which is attached to
                // the response as ObservationInfo.
                var ro = new ReportObservationInfo();
                foreach (var resultRecord in resultRecords)
                {
                    // id, value, unit, lower, upper, flag
                    var id = string.Empty;
                    var value = string.Empty;
                    var unit = string.Empty;
                    var lower = string.Empty;
                    var upper = string.Empty;
                    var flags = default(string[]);
                    // Response records are offered only to the two common attribute readers. An id
                    // neither accepts is ignored, and no parameters, alerts or graphs are read
                    // from a response.
                    this.ParseResultRecord(resultRecord, out id, out value, out unit, out lower, out upper, out flags);

                    // Common Attribute
                    if (LisObjectConvertorBase.ReadCommonAttributes(ai, si, ro, pi, rp, id, value))
                    {
                        // Nothing
                    }
                    else if (ReadCommonAttributeResultRecord(pi, id, value))
                    {
                    }
                }

                var response = new AnalyzerResponse(queryOk, headerSeg.Owner.MsgId, ai, si, pi)
                {
                    HasASResponse = hasASResponse,
                    ObservationInfo = ro
                };

                isSuccess = true;
                return response;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.ToObjectAnalyzerResponse:fail, segments is {0}, header is {1}, patientRecord is {2}, orderRecord is {3}, isSuccess is {4}.",
                        segments,
                        headerSeg,
                        patientSeg,
                        orderSeg,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 转换化验结果
        /// </summary>
        /// <param name="segments">消息</param>
        /// <returns>若转换成功，则返回材料对象或转换出的化验结果，否则返材null</returns>
        private object ToObjectAnalyzerResult(List<ILisMsgSegment> segments)
        {
            // Reads a count result. The patient and order records come first. Then each result
            // record is offered in turn to the common, patient, parameter and alert readers, with
            // the graph reader as the last resort; the first reader that accepts an id ends that
            // record's dispatch.
            var patientRecord = default(ILisMsgSegment);
            var orderRecord = default(ILisMsgSegment);
            var isSuccess = false;

            try
            {
                var ai = new AnalyseInfo();
                var si = new SampleInfo();
                var ro = new ReportObservationInfo();
                var pi = new PatientInfo();
                var rai = new ReportAuditInfo();
                var paras = new Parameters();
                // Alerts are gathered as a bit array and turned into an AbnormalAlarm only after
                // all records are read.
                var alarms = LisObjectConvertorBase.CreateAlertBitArray();
                var gd = new GraphData();
                var rp = new SampleExpandInfo();
                // Graph values are buffered by id and turned into graph data only after all
                // records are read, because one graph is spread over several records.
                var graphs = new Dictionary<string, string>();

                // Patient Information Segment
                patientRecord = segments.FirstOrDefault(s => s.SegType == RecordTypePatient);
                ReadPatientInfo(patientRecord, pi);

                // Order Information Segment
                orderRecord = segments.FirstOrDefault(s => s.SegType == RecordTypeOrder);
                var res = false;
                var has = false;
                // A result order passes false, so the status in field 26 is not tested here.
                ReadOrderInfo(orderRecord, false, ai, si, pi, out res, out has);
                
                // Result Information Segment
                var resultRecords = from s in segments where s.SegType == RecordTypeResult select s;

                foreach (var resultRecord in resultRecords)
                {
                    // id, value, unit, lower, upper, flag
                    var id = string.Empty;
                    var value = string.Empty;
                    var unit = string.Empty;
                    var lower = string.Empty;
                    var upper = string.Empty;
                    var flags = default(string[]);
                    this.ParseResultRecord(resultRecord, out id, out value, out unit, out lower, out upper, out flags);
                    
                    // Common Attribute
                    if (LisObjectConvertorBase.ReadCommonAttributes(ai, si, ro, pi, rp, id, value))
                    {
                        // Nothing
                    }
                    else if (ReadCommonAttributeResultRecord(pi, id, value))
                    {
                    }

                    // Parameter Attribute
                    else if (ReadParametersResultRecord(this.Logger, paras, id, value, unit, lower, upper, flags))
                    {
                    }

                    // Alert Attribute
                    else if (LisObjectConvertorBase.ReadAlert(alarms, id, value))
                    {
                    }

                    // Graph Attribute
                    else 
                    {
                        // Any id that no earlier reader accepted is handed to ReadGraph.
                        LisObjectConvertorBase.ReadGraph(graphs, id, value);
                    }
                }

                var alarm = new AbnormalAlarm();
                LisObjectConvertorBase.SetAlerts(alarm, alarms);
                // FillGraphData also receives ai, so the analysis info read from the records above
                // is passed along when the graphs are built.
                LisObjectConvertorBase.FillGraphData(this.Logger, graphs, ai, gd);
                // The sample id read from the order record is corrected only after all records are
                // read.
                si.SampleID = CorrectSampleId(si.SampleID);

                // The result is built with a fresh expand info, so expand attributes read into rp
                // are not returned.
                var ret = new AnalyzerResult(ai, si, pi, rai, paras, alarm, gd, new AnalyzerResultFormattingParam(), new SampleExpandInfo())
                {
                    ObservationInfo = ro
                };

                isSuccess = true;
                return ret;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.ToObjectAnalyzerResult:fail, segments is {0}, patientRecord is {1}, orderRecord is {2}, isSuccess is {3}.",
                        segments,
                        patientRecord,
                        orderRecord,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// 转换化验结果
        /// </summary>
        /// <param name="segments">消息</param>
        /// <returns>若转换成功，则返回材料对象或转换出的化验结果，否则返材null</returns>
        private object ToObjectAnalyzerQCResult(List<ILisMsgSegment> segments)
        {
            var orderRecord = default(ILisMsgSegment);
            var isSuccess = false;

            try
            {
                // Reads a QC message. It has no patient record, and only the first order record is
                // looked at.
                var qr = new LisQCResult();
                // QC results read from a message always cover all channels.
                qr.QualityInfo.InstrumentQCChannelType = InstrumentQCChannelType.A1cSetGroupChannels;

                // Order Information Segment
                orderRecord = segments.FirstOrDefault(s => s.SegType == RecordTypeOrder);
                // Only the test time and tester are read from a QC order record.
                ReadOrderInfo(orderRecord, qr);
                
                // Result Information Segment
                var resultRecords = from s in segments where s.SegType == RecordTypeResult select s;
                // TestParameters gives a copy: it is filled here and set back after the records.
                var parameters = qr.ResultInfo.TestParameters;

                foreach (var resultRecord in resultRecords)
                {
                    // id, value, unit, lower, upper, flag
                    var id = string.Empty;
                    var value = string.Empty;
                    var unit = string.Empty;
                    var lower = string.Empty;
                    var upper = string.Empty;
                    var flags = default(string[]);
                    // Each record goes first to ReadQCCommonAttributes, which also gets the raw
                    // record. Ids it declines are tried as parameters, and anything else is
                    // ignored.
                    this.ParseResultRecord(resultRecord, out id, out value, out unit, out lower, out upper, out flags);

                    // Common Atribute
                    if (ReadQCCommonAttributes(qr, id, value, resultRecord))
                    {
                        // Nothing
                    }

                    // Parameter Attribute
                    else if (ReadParametersResultRecord(this.Logger, parameters, id, value, unit, lower, upper, flags))
                    {
                    }
                }
                qr.ResultInfo.TestParameters = parameters;

                isSuccess = true;
                return qr;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        this.Logger,
                        "AstmLisObjectConvertor.ToObjectAnalyzerQCResult:fail, segments is {0}, orderRecord is {1}, isSuccess is {2}.",
                        segments,
                        orderRecord,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Sends the count and the percentage of one scanned cell category, each under a code
        /// looked up by category and measure type, then an optional remark comment. rsnSetID
        /// numbers the result records and csnSetID numbers the comment records.
        /// </summary>
        protected override void AddThirdPartyScanningCellCategorySegmentIsoImpl(
            string cellCategoryType,
            ThirdPartyScanningCellCategoryMeasurement measurement,
            string signOperaror,
            DateTime? signTime,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int rsnSetID,
            ref int csnSetID)
        {
            var getProjectTypeFieldsRes = false;
            var resultFields = this.CreateEmptyFlags();

            var resultRecord = default(LisCodeElement);

            // The count record carries its low and high limits in field 6 and no unit.
            resultRecord = this.GetScanningParamCodes(cellCategoryType, ThirdPartyScanningResultMeasureType.Count);
            // The count is sent only when the code exists and a count is present; its limits are
            // formatted the same way.
            if (resultRecord != null && measurement.Count != null)
            {
                getProjectTypeFieldsRes = true;
                var iscTemp = ThirdPartyScanningCellCategoryMeasurement.FormatCellCategoryCountValue(measurement.Count);
                var clTemp = ThirdPartyScanningCellCategoryMeasurement.FormatCellCategoryCountValue(measurement.CountLowLimit);
                var cuTemp = ThirdPartyScanningCellCategoryMeasurement.FormatCellCategoryCountValue(measurement.CountHighLimit);
                this.AddMsr(msg, segments, resultRecord, ref rsnSetID, iscTemp, string.Empty, clTemp, cuTemp, resultFields, signOperaror, signTime);
            }

            // The percentage record is sent with unit "%". A missing percentage skips the record
            // even when its code exists.
            resultRecord = this.GetScanningParamCodes(cellCategoryType, ThirdPartyScanningResultMeasureType.Percentage);
            if (resultRecord != null)
            {
                if (measurement.Percentage.HasValue)
                {
                    getProjectTypeFieldsRes = true;
                    var iscTemp = ThirdPartyScanningResultHelper.FormatPercentageValue(measurement.Percentage, 1);
                    // Percentage limits are sent with no decimals while the percentage itself uses
                    // the default format.
                    var clTemp = ThirdPartyScanningResultHelper.FormatPercentageValue(measurement.PercentageLowLimit, 0);
                    var cuTemp = ThirdPartyScanningResultHelper.FormatPercentageValue(measurement.PercentageHighLimit, 0);
                    this.AddMsr(msg, segments, resultRecord, ref rsnSetID, iscTemp, "%", clTemp, cuTemp, resultFields, signOperaror, signTime);
                }
            }

            // A remark comment follows only when at least one count or percentage record was sent
            // for this category.
            if (getProjectTypeFieldsRes)
            {
                AddMsc(msg, segments, ref csnSetID, LisObjectConvertorBase.ToProtocolScanningRemark(cellCategoryType, measurement.CellCategoryRemark));
            }
        }

        /// <summary>
        /// Sends a single confirmation record named by attributeConfirmedName. It has an empty
        /// value and limits but carries the sign operator and sign time passed in.
        /// </summary>
        protected override void AddThirdPartyScanningResultConfirmedSegmentIsoImpl(
            string attributeConfirmedName,
            string signOperaror,
            DateTime? signTime,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int rsnSetID)
        {
            var resultRecord = default(LisCodeElement);

            resultRecord = this.GetScanningAttributeCode(attributeConfirmedName);
            // The confirmed record carries an empty value; a missing code means nothing is sent.
            AddMsr(msg, segments, resultRecord, ref rsnSetID, String.Empty, String.Empty, String.Empty, String.Empty, this.CreateEmptyFlags(), signOperaror, signTime);
        }

        /// <summary>
        /// Sends the degree and the percentage of one morphology item, each under its own code
        /// looked up by morphology type and measure type.
        /// </summary>
        protected override void AddThirdPartyScanningMophologySegmentIsoImpl(
            string mophologyType,
            ThirdPartyScanningMophology mophology,
            string signOperaror,
            DateTime? signTime,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int rsnSetID)
        {
            var resultRecord = default(LisCodeElement);
            var resultFields = this.CreateEmptyFlags();

            resultRecord = this.GetScanningParamCodes(mophologyType, ThirdPartyScanningResultMeasureType.Degree);
            var formattedFlag = LisObjectConvertorBase.TryGetValue(LisObjectConvertorBase.toProtocolMophologyDegreeMap, mophology.Flag, string.Empty);
            // The degree record is sent only when the flag maps to a non-empty protocol value.
            if ((resultRecord != null) && !string.IsNullOrEmpty(formattedFlag))
            {
                AddMsr(msg, segments, resultRecord, ref rsnSetID, formattedFlag, string.Empty, string.Empty, string.Empty, resultFields, signOperaror, signTime);
            }

            resultRecord = this.GetScanningParamCodes(mophologyType, ThirdPartyScanningResultMeasureType.Percentage);
            if (resultRecord != null)
            {
                var formattedPercentage = string.Empty;

                // The percentage goes out with unit "%" and no limits. Without a value no record
                // is sent.
                if (mophology.Percentage.HasValue)
                {
                    formattedPercentage = ThirdPartyScanningResultHelper.FormatPercentageValue(mophology.Percentage, 1);

                    AddMsr(msg, segments, resultRecord, ref rsnSetID, formattedPercentage, "%", string.Empty, string.Empty, resultFields, signOperaror, signTime);
                }
            }
        }

        /// <summary>
        /// Sends the basic PLT morphology values: count per HPF, concentration with its unit, and
        /// concentration level. Each goes under its own scanning attribute code, and all share the
        /// result counter.
        /// </summary>
        protected override void AddThirdPartyScanningPLTBaicInfoSegmentIsoImpl(
            ThirdPartyScanningPLTMophologyBasicInfo pLTMophologyBasicInfo,
            string signOperaror,
            DateTime? signTime,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int setID)
        {
            string formattedValue = string.Empty;
            var resultFields = this.CreateEmptyFlags();

            // 计数
            formattedValue = ThirdPartyScanningPLTMophologyBasicInfo.FormatPLTMophologyBasicInfoValue(pLTMophologyBasicInfo.CountPerHPF, 1);
            // Each PLT value is sent only when its formatted text is non-empty, so absent values
            // add no record.
            if (!String.IsNullOrEmpty(formattedValue))
            {
                AddMsr(msg, segments, this.GetScanningAttributeCode(AttributeAveragePLTHPF), ref setID, formattedValue, string.Empty, string.Empty, string.Empty, resultFields, signOperaror, signTime);
            }

            // 浓度
            formattedValue = ThirdPartyScanningPLTMophologyBasicInfo.FormatPLTMophologyBasicInfoValue(pLTMophologyBasicInfo.Concentration, 1);
            if (!String.IsNullOrEmpty(formattedValue))
            {
                // ToProtocolUnit turns the concentration unit into protocol text. The value itself
                // is formatted to one decimal place by the formatting call above.
                AddMsr(msg, segments, this.GetScanningAttributeCode(AttributeConcentrationEST), ref setID, formattedValue, LisObjectConvertorBase.ToProtocolUnit(pLTMophologyBasicInfo.ConcentrationUnit), string.Empty, string.Empty, resultFields, signOperaror, signTime);
            }

            // 等级
            formattedValue = LisObjectConvertorBase.ToProtocolScanningPLTConcentrationLVL(pLTMophologyBasicInfo.ConcentrationLVL);
            if (!String.IsNullOrEmpty(formattedValue))
            {
                AddMsr(msg, segments, this.GetScanningAttributeCode(AttributeConcentrationLVL), ref setID, formattedValue, string.Empty, string.Empty, string.Empty, resultFields, signOperaror, signTime);
            }
        }
    }
}
