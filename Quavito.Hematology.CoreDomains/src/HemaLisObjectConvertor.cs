/*
 * Converts between hematology scanning objects and HL7 v2 style LIS messages built from MSH, MSA,
 * ERR, QRD, QRF, PID, PV1, ORC, OBR and OBX segments. Inbound, ToObject gets the message's
 * segments, picks a parser from the message type in the first MSH segment, and returns either
 * scanning queries read from the QRD segment or scanning results, one for each PID/PV1/OBR/OBX
 * group. The OBX values of a result are routed through five static lookup tables, which the static
 * constructor fills once by reflection from the attributed name constants at the end of the class.
 * Outbound, ToMessage turns a list of scanning responses into an MSH/MSA reply and, when a
 * response is OK, adds QRD, QRF and per-sample PID, ORC, OBR and OBX segments for parameters,
 * alerts, histograms and scattergrams. Most steps log their inputs through LisRecorder whenever
 * they finish without setting their success flag.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CustomControls;
    using Quavito.Hematology.LisServicePlatform;
    using Quavito.Hematology.Utility;
    using DimensionType = Quavito.Hematology.CommonTypes.DimensionType;

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed.")]
    public class HemaLisObjectConvertor : LisObjectConvertorBase
    {
        /// <summary>
        /// Passes the protocol version and fixed graph settings to the base class, which keeps
        /// them. AddHistogramOBXSegments later reads the base's histGraph setting and only writes
        /// histogram pixel data when that setting is DisplayBmp, so these arguments decide whether
        /// outbound histograms carry a data OBX.
        /// </summary>
        public HemaLisObjectConvertor(string srcProtocolVersion)
            : base(srcProtocolVersion, false, CommunicationGraphData.DisplayBmp, CommunicationGraphData.DisplayBmp, CommunicationGraphData.None)
        {
        }

        /// <summary>
        /// Copy constructor used by Clone; all copying of state is left to the base copy
        /// constructor, because this class adds no instance fields of its own that need copying.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Reviewed.")]
        public HemaLisObjectConvertor(HemaLisObjectConvertor src)
            : base(src)
        {
        }

        public override object Clone()
        {
            return new HemaLisObjectConvertor(this);
        }

        /// <summary>
        /// The argument is cast with "as", so a convertor of any other type reaches the base
        /// comparison as null; what the result is then depends on how the base Equals treats a null
        /// argument.
        /// </summary>
        public override bool Equals(ILisObjectConvertor other)
        {
            return base.Equals(other as HemaLisObjectConvertor);
        }

        /// <summary>
        /// Entry point for outbound conversion. GetsToMessage picks an encoder from the runtime
        /// type of value, and the encoder writes into msg. The result is false when no encoder fits
        /// or the encoder reports failure. Exceptions from the encoder are not caught here; they
        /// still pass through the finally block, which logs the call because isSuccess was never
        /// set.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        public override bool ToMessage(object value, LisMessage msg)
        {
            // The delegate and both flags are declared outside the try so the finally block can
            // log how far the call got, whichever return path or exception ended it.
            Func<object, LisMessage, bool> toMessage = null;
            bool toMessageRes = false;
            bool isSuccess = false;

            try
            {
                // Only a List<AnalyzerThirdPartyScanningResponse> has an encoder; any other
                // object, including null, gives null here and the method returns false after
                // logging.
                toMessage = GetsToMessage(value);
                if (toMessage == null)
                {
                    return false;
                }

                toMessageRes = toMessage(value, msg);
                if (!toMessageRes)
                {
                    return false;
                }

                isSuccess = true;

                return true;
            }
            finally
            {
                // Logging happens for every path that did not reach isSuccess = true: no encoder,
                // an encoder returning false, or an exception.
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7HemaLisObjectConvertor.ToMessage:fail, value is {0}, msg is {1}, func is {2}, toMessageRes is {3}, isSuccess is {4}.",
                        value,
                        msg,
                        toMessage,
                        toMessageRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Entry point for inbound conversion. The message is split into segments by the base
        /// GetsSegments, GetsToObject chooses a parser from the MSH segment, and the parser builds
        /// the object. The reserve argument is handed to the parser unchanged; the result parser
        /// treats a string in it as the path of the received LIS file and uses it to find images. A
        /// null msg throws before anything is logged.
        /// </summary>
        public override object ToObject(LisMessage msg, object reserve = null)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            List<ILisMsgSegment> segments = null;
            Func<IList<ILisMsgSegment>, object, object> toObject = null;
            object ret = null;
            bool isSuccess = false;

            try
            {
                // GetsSegments comes from the base class; a null list means the message could not
                // be split, and no parser is tried.
                segments = GetsSegments(msg);
                if (segments == null)
                {
                    return null;
                }

                toObject = GetsToObject(segments);
                if (toObject == null)
                {
                    return null;
                }

                ret = toObject(segments, reserve);
                // Success only means the parser returned a non-null object; an empty list of
                // queries or results still counts as success and is not logged.
                isSuccess = ret != null;
                return ret;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7HemaLisObjectConvertor.ToObject:fail, msg is {0}, segments is {1}, func is {2}, ret is {3}, isSuccess is {4}.",
                        msg,
                        segments,
                        toObject,
                        ret,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Builds the MSH header segment for an outbound message: sending side in field 3,
        /// receiving side in field 5, message type components in field 9 and message control ID in
        /// field 10, plus creation time, processing ID and the Version constant. A null msg or
        /// msgType, or an empty processing ID, throws before the try. Returns null, after logging,
        /// only when field 9 cannot be added.
        /// </summary>
        private HemaMsh EncodeMsh(LisMessage msg, string msgCtrlID, string src, string dst, string[] msgType, string msgProcessingID)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            if (msgType == null)
            {
                throw new ArgumentNullException("msgType");
            }

            if (string.IsNullOrEmpty(msgProcessingID))
            {
                throw new ArgumentNullException("msgProcessingID");
            }

            bool addMsgTypeRes = false;
            bool isSuccess = false;

            try
            {
                HemaMsh msh = new HemaMsh(msg);
                // The AddField results for fields 3, 5 and 10 are ignored; only the message type
                // in field 9 decides whether the header is usable.
                msh.AddField(3, src);
                msh.AddField(5, dst);
                // Creation time is the local time from DateTimeHelper, whereas the control ID
                // passed in by ToMessageAnalyzerResponse is formatted from UTC.
                msh.CreateTime = DateTimeHelper.Now;
                addMsgTypeRes = msh.AddField(9, msgType);
                if (!addMsgTypeRes)
                {
                    return null;
                }

                msh.AddField(10, msgCtrlID);
                msh.ProcessingId = msgProcessingID;
                msh.Version = Version;
                isSuccess = true;
                return msh;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7HemaLisObjectConvertor.EncodeMsh:fail, msg is {0}, msgCtrlID is {1}, msgType is {2}, msgProcessingID is {3}, addMsgTypeRes is {4}, isSuccess is {5}.",
                        msg,
                        msgCtrlID,
                        msgType,
                        msgProcessingID,
                        addMsgTypeRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Builds the QRD segment of a query reply. Field 1 is the query time text, field 4 the
        /// control ID of the message being answered, field 8 the patient IDs joined with '~', field
        /// 9 the request info joined with '~', field 10 the empty marker and field 11 the
        /// sample/mode pairs joined with '~'. For example sample pairs "S1&amp;CBC" and
        /// "S2&amp;CBC" give field 11 "S1&amp;CBC~S2&amp;CBC", the same layout ParseQrd reads back.
        /// Null patientIds or sampleIds make ToArray throw inside the try, so the call is logged
        /// before the exception leaves.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "tryRes", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "errorCodeFieldConfig", Justification = "Reviewed.")]
        private HemaQrd EncodeQrd(LisMessage msg, string querytime, string msgMsgId, IEnumerable<string> patientIds, string[] requestinfo, IEnumerable<string> sampleIds, string empty)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            bool isSuccess = false;
            try
            {
                HemaQrd qrd = new HemaQrd(msg);

                qrd.AddField(1, querytime);
                qrd.AddField(4, msgMsgId);
                // AddFixedField is used for the joined lists so their '~' and '&' separators stay
                // inside one field value as written here.
                qrd.AddFixedField(8, JoinStrings('~', patientIds.ToArray()));
                qrd.AddFixedField(9, JoinStrings('~', requestinfo));
                qrd.AddField(10, empty);
                qrd.AddFixedField(11, JoinStrings('~', sampleIds.ToArray()));
                isSuccess = true;
                return qrd;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HemaLisObjectConvertor.EncodeQrd:fail, msg is {0}, querytime is {1}, msgMsgId is {2}, patientIds is {3}, requestinfo is {4}, sampleIds is {5}, isSuccess is {6}.",
                        msg,
                        querytime,
                        msgMsgId,
                        patientIds,
                        requestinfo,
                        sampleIds,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Builds the QRF segment with "LIS" in field 1; it follows the QRD segment in a positive
        /// query reply.
        /// </summary>
        private HemaQrf EncodeQrf(LisMessage msg)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            HemaQrf qrf = new HemaQrf(msg);
            qrf.AddField(1, "LIS");
            return qrf;
        }

        /// <summary>
        /// Builds the ERR segment added to a reply when no response is OK. Field 1 holds three
        /// empty components and then a fourth component that carries the fixed error code and text
        /// literal with '&amp;' sub-separators, so the joined value starts with three '^'
        /// characters.
        /// </summary>
        private HemaErr EncodeDefaultHemaErr(LisMessage msg)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            HemaErr err = new HemaErr(msg);
            err.AddFixedField(1,
                JoinStrings('^', string.Empty, string.Empty, string.Empty, "207&&hl70357&&No records found for given query."));
            return err;
        }

        /// <summary>
        /// Joins components with one separator character. A null or empty components array gives an
        /// empty string instead of throwing. For example JoinStrings('&amp;', "S1", "CBC") gives
        /// "S1&amp;CBC", and JoinStrings('~', new string[0]) gives "".
        /// </summary>
        private static string JoinStrings(char separator, params string[] components)
        {
            if (components == null || components.Length <= 0)
            {
                return string.Empty;
            }

            return string.Join(separator.ToString(), components);
        }

        /// <summary>
        /// Fills the five static lookup tables that route inbound OBX names to WBC parameters, RBC
        /// attributes, RBC parameters, PLT attributes and PLT parameters. Each static field that
        /// ReflectionHelper returns with a HemaProtocolParamAttribute is read with GetValue(null),
        /// and its string value, such as "M_WBC_LYM%", becomes the key, while the attribute itself
        /// becomes the value. It runs from the static constructor, after the inline field
        /// initializers, and replaces the dictionaries those initializers created.
        /// </summary>
        private static void InitParameters()
        {
            wbcParameters = new Dictionary<string, HemaProtocolParamAttribute>();
            rbcAttributes = new Dictionary<string, HemaProtocolParamAttribute>();
            rbcParameters = new Dictionary<string, HemaProtocolParamAttribute>();
            pltAttributes = new Dictionary<string, HemaProtocolParamAttribute>();
            pltParameters = new Dictionary<string, HemaProtocolParamAttribute>();
            // Dictionary.Add throws on a repeated key, so two attributed constants with the same
            // string value in one category would make the static constructor fail and leave the
            // whole type unusable.
            var objs = ReflectionHelper.ReadStaticFieldAttributes<HemaProtocolParamAttribute>(typeof(HemaLisObjectConvertor));
            foreach (var item in objs)
            {
                // The attribute's Category string selects the table; an attribute whose category
                // matches none of the five constants is skipped by the default branch.
                switch (item.Value.Category)
                {
                    case WbcCategory:
                        wbcParameters.Add((string)item.Key.GetValue(null), item.Value);
                        break;
                    case RbcAttribute:
                        rbcAttributes.Add((string)item.Key.GetValue(null), item.Value);
                        break;
                    case RbcCategory:
                        rbcParameters.Add((string)item.Key.GetValue(null), item.Value);
                        break;
                    case PltAttribute:
                        pltAttributes.Add((string)item.Key.GetValue(null), item.Value);
                        break;
                    case PltCategory:
                        pltParameters.Add((string)item.Key.GetValue(null), item.Value);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the ORC segment with the order control code in field 1; ToMessageAnalyzerResponse
        /// passes the UpdateSample code. Returns null, after logging, when that field cannot be
        /// added, and the caller then abandons the whole message.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "tryRes", Justification = "Reviewed.")]
        private HemaOrc EncodeOrc(LisMessage msg, string orderCtrlID)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            bool tryRes = false;
            bool isSuccess = false;
            try
            {
                HemaOrc obr = new HemaOrc(msg);
                tryRes = obr.AddField(1, orderCtrlID);
                if (!tryRes)
                {
                    return null;
                }

                isSuccess = true;
                return obr;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7HemaLisObjectConvertor.EncodeOrc:fail, msg is {0}, orderCtrlID is {1}.",
                        msg,
                        orderCtrlID);
                }
            }
        }

        /// <summary>
        /// Builds a PID segment from patient data: set ID in field 1, patient ID in field 3, last
        /// name and first name as two components of field 5, birthday as a short date in field 7
        /// and gender in field 8. ParsePid reads the same positions back, so the two must change
        /// together.
        /// </summary>
        private static HemaPid EncodePid(LisMessage msg, int setID, PatientInfo patientInfo)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            if (patientInfo == null)
            {
                throw new ArgumentNullException("patientInfo");
            }

            HemaPid pid = new HemaPid(msg);
            pid.AddField(1, setID);
            pid.AddField(3, patientInfo.PatientID);

            // Field 5 is left out only when both name parts are null or empty; one empty part
            // still writes the field with an empty component in its place.
            if (!string.IsNullOrEmpty(patientInfo.PatientLastName) || !string.IsNullOrEmpty(patientInfo.PatientName))
            {
                pid.AddField(5, patientInfo.PatientLastName, patientInfo.PatientName);
            }

            // Birthday is nullable; without a value field 7 is not written at all, and ParsePid
            // then returns a null birthday for it.
            if (patientInfo.Birthday != null)
            {
                pid.AddShortDateTimeField(7, patientInfo.Birthday.Value);
            }

            pid.AddField(8, patientInfo.Gender);
            return pid;
        }

        /// <summary>
        /// Builds one OBX segment, or returns null when no code element is given, which is how
        /// AddOBXSegment skips parameters that have no configured code. Field 2 holds the data
        /// type, field 3 the code element as components, field 5 the value components, field 6 the
        /// unit and field 7 the range. Optional fields 8, 11 and 13 are written only when they have
        /// content. The flag arrays must not be null, because Where is called on them directly.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "userflags", Justification = "Reviewed.")]
        private static HemaObx EncodeOBX(
            LisMessage msg, 
            int setID, 
            string datatype,
            LisCodeElement code,
            string[] value,
            string unit,
            string range,
            string[] flags,
            string[] userflags,
            string obxStatusFinal)
        {
            if (code == null)
            {
                return null;
            }

            HemaObx obx = new HemaObx(msg);

            // SegNo carries the running OBX set ID; the caller advances it only when the segment
            // is actually kept.
            obx.SegNo = setID;
            obx.AddField(2, datatype);
            // The code name is placed as the last of four components, and ParseOBX reads the name
            // from the last component of field 3, so both sides agree on the position.
            obx.AddField(3, EncodeElementToComponents(code));
            obx.AddField(5, value);
            obx.AddField(6, unit);
            obx.AddField(7, range);

            // Empty flags are dropped before joining with '~'; for example { "H", "", "A" } gives
            // "H~A", and an all-empty array leaves field 8 absent.
            var validFlags = flags.Where(f => !string.IsNullOrEmpty(f));
            if (validFlags.Any())
            {
                obx.AddFixedField(8, string.Join(FlagsSeperator.ToString(), validFlags));
            }

            if (!string.IsNullOrEmpty(obxStatusFinal))
            {
                obx.AddField(11, obxStatusFinal);
            }

            var validUserFlags = userflags.Where(f => !string.IsNullOrEmpty(f));
            if (validUserFlags.Any())
            {
                obx.AddFixedField(13, string.Join(FlagsSeperator.ToString(), validUserFlags));
            }

            return obx;
        }

        /// <summary>
        /// Copies patient ID, last name, first name, birthday and gender from a PID segment into
        /// patientInfo. A null segment or target leaves patientInfo unchanged. A field that cannot
        /// be read, or has too few components, yields an empty string, or a null birthday, so
        /// earlier values in patientInfo are always overwritten.
        /// </summary>
        private static void ParsePid(HemaPid pid, PatientInfo patientInfo)
        {
            if (pid == null || patientInfo == null)
            {
                return;
            }

            string[] patientIdComponents = null;
            string[] patientNameComponents = null;
            string[] administrativeSexrComponents = null;
            DateTime birthday = DateTime.MinValue;

            bool idTryRes = pid.TryGetField(3, out patientIdComponents);
            bool nameTryRes = pid.TryGetField(5, out patientNameComponents);
            bool birthdayTryRes = pid.TryGetField(7, out birthday);
            bool administrativeSexTryRes = pid.TryGetField(8, out administrativeSexrComponents);

            patientInfo.PatientID = idTryRes && patientIdComponents != null && patientIdComponents.Length > 0 ? patientIdComponents[0] : string.Empty;
            // Field 5 is split as component 0 for the last name and component 1 for the first
            // name, mirroring EncodePid; a field with one component gives an empty first name.
            patientInfo.PatientLastName = nameTryRes && patientNameComponents != null && patientNameComponents.Length > 0 ? patientNameComponents[0] : string.Empty;
            patientInfo.PatientName = nameTryRes && patientNameComponents != null && patientNameComponents.Length > 1 ? patientNameComponents[1] : string.Empty;
            patientInfo.Birthday = birthdayTryRes ? birthday : (DateTime?)null;
            patientInfo.Gender = administrativeSexTryRes && administrativeSexrComponents != null && administrativeSexrComponents.Length > 0 ? administrativeSexrComponents[0] : string.Empty;
        }

        /// <summary>
        /// Copies patient type from PV1 field 2, department from component 0 of field 3, bed number
        /// from component 2 of field 3 and charge type from component 0 of field 20. Missing fields
        /// or components give empty strings; a null segment or target changes nothing.
        /// </summary>
        private static void ParsePv1(HemaPv1 pv1, PatientInfo patientInfo)
        {
            if (pv1 == null || patientInfo == null)
            {
                return;
            }

            string[] patientTypeComponents = null;
            string[] attendingDoctorComponents = null;
            string[] chargeTypeComponents = null;

            bool patientTypeTryRes = pv1.TryGetField(2, out patientTypeComponents);
            bool departmentTryRes = pv1.TryGetField(3, out attendingDoctorComponents);
            bool chargeTypeTryRes = pv1.TryGetField(20, out chargeTypeComponents);

            patientInfo.PatientType = patientTypeTryRes && patientTypeComponents != null && patientTypeComponents.Length > 0 ? patientTypeComponents[0] : string.Empty;
            patientInfo.Department = departmentTryRes && attendingDoctorComponents != null && attendingDoctorComponents.Length > 0 ? attendingDoctorComponents[0] : string.Empty;
            // Bed number needs at least three components in field 3; with only "WARD^ROOM" the
            // length is 2 and the bed number becomes empty.
            patientInfo.BedNo = departmentTryRes && attendingDoctorComponents != null && attendingDoctorComponents.Length > 2 ? attendingDoctorComponents[2] : string.Empty;
            patientInfo.ChargeType = chargeTypeTryRes && chargeTypeComponents != null && chargeTypeComponents.Length > 0 ? chargeTypeComponents[0] : string.Empty;
        }

        /// <summary>
        /// Reads the query time and the requested sample/mode pairs from a QRD segment. Field 11 is
        /// a '~' list whose entries split on '&amp;' or '^' into exactly two parts: sample ID and
        /// scanning mode. For example "S1&amp;CBC~S2^CBC~bad" gives { S1: CBC, S2: CBC }, because
        /// "bad" has one part and is dropped. A repeated sample ID keeps the mode of its last
        /// entry.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "patientid", Justification = "Reviewed.")]
        private static void ParseQrd(HemaQrd qrd, out DateTime queryTime, out Dictionary<string, string> idClassPair)
        {
            if (qrd == null)
            {
                throw new ArgumentNullException("qrd");
            }

            idClassPair = new Dictionary<string, string>();
            string patientIdFieldValue = string.Empty;
            // When field 1 cannot be read as a date, the current time is used, so queryTime is
            // always set.
            if (!qrd.TryGetField(1, out queryTime))
            {
                queryTime = DateTimeHelper.Now;
            }

            if (qrd.TryGetFixedField(11, out patientIdFieldValue))
            {
                var sigleRequestes = patientIdFieldValue.Split(new char[] { '~' });
                foreach (var sigleReq in sigleRequestes)
                {
                    // Both '&' and '^' are accepted as the pair separator; an entry with three or
                    // more parts, such as "S1&CBC&X", is ignored rather than truncated.
                    var idClass = sigleReq.Split(new char[] { '&', '^' });
                    if (idClass.Length == 2)
                    {
                        idClassPair[idClass[0]] = idClass[1];
                    }
                }
            }
        }

        /// <summary>
        /// Reads the sending side (field 3), receiving side (field 5) and control ID (field 10) of
        /// an MSH segment as whole field strings. Each output starts empty and keeps that value
        /// when its field cannot be read.
        /// </summary>
        private static void ParseMsh(HemaMsh msh, out string src, out string dst, out string ctrid)
        {
            if (msh == null)
            {
                throw new ArgumentNullException("qrd");
            }

            src = string.Empty;
            dst = string.Empty;
            ctrid = string.Empty;

            string value = string.Empty;
            // The same value variable is reused for all three reads; an output is assigned only
            // inside its own successful TryGetFixedField, so a failed read never copies an earlier
            // field's value.
            if (msh.TryGetFixedField(3, out value))
            {
                src = value;
            }

            if (msh.TryGetFixedField(5, out value))
            {
                dst = value;
            }

            if (msh.TryGetFixedField(10, out value))
            {
                ctrid = value;
            }
        }

        /// <summary>
        /// Copies sample ID and analyse mode from the OBR field at sampleIDIndex, sample time from
        /// field 7 and analyse time from field 22 into the result. Nothing happens when the segment
        /// or any of the three info objects is null, leaving the defaults from a new
        /// AnalyzerThirdPartyScanningResult.
        /// </summary>
        private static void ParseObr(HemaObr obr, int sampleIDIndex, AnalyzerThirdPartyScanningResult result)
        {
            AnalyseInfo analyseInfo = result.AnalyseInfo;
            SampleInfo sampleInfo = result.SampleInfo;
            PatientInfo patientInfo = result.PatientInfo;
            if (obr == null || analyseInfo == null || sampleInfo == null || patientInfo == null)
            {
                return;
            }

            string[] sampleIDComponents = null;
            DateTime sampleTime = DateTime.MinValue;
            DateTime analyseTime = DateTime.MinValue;

            bool sampleIDTryRes = obr.TryGetField(sampleIDIndex, out sampleIDComponents);
            bool sampleTimeTryRes = obr.TryGetField(7, out sampleTime);
            bool analyseTimeTryRes = obr.TryGetField(22, out analyseTime);

            sampleInfo.SampleID = sampleIDTryRes && sampleIDComponents != null && sampleIDComponents.Length > 0 ? sampleIDComponents[0] : string.Empty;
            // Component 1 of the sample ID field is the protocol mode; "CBC" becomes "HemaC" and
            // anything else, or a missing component, becomes empty.
            analyseInfo.AnalyseMode = ToNativeHemaAnalyzeMode(sampleIDTryRes && sampleIDComponents != null && sampleIDComponents.Length > 1 ? sampleIDComponents[1] : string.Empty);
            // Times that cannot be read become null rather than DateTime.MinValue, so callers can
            // tell absent times apart.
            sampleInfo.SampleTime = sampleTimeTryRes ? sampleTime : (DateTime?)null;
            analyseInfo.AnalyseTime = analyseTimeTryRes ? analyseTime : (DateTime?)null;
        }

        /// <summary>
        /// Places the element's code name in the fourth of four components, with the first three
        /// left empty. This is the layout ParseOBX expects when it takes the name from the last
        /// component of OBX field 3.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Matched with the original code style.")]
        private static string[] EncodeElementToComponents(LisCodeElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            return new string[] { string.Empty, string.Empty, string.Empty, element.CodeName };
        }

        /// <summary>
        /// Rewrites a display unit into the unit text sent in OBX field 6. Only the first matching
        /// rule applies. A "10^n/" unit has "/L" replaced, so "10^9/L" becomes "10^9 cells/l";
        /// otherwise "fL" becomes "fl", otherwise "g/L" becomes "g/l"; any other unit, such as "%",
        /// is returned unchanged. A null unit makes Regex.IsMatch throw ArgumentNullException.
        /// </summary>
        private static string ToProtocolUnit(string unit)
        {
            var regex = new Regex(@"10\^[\d]*/");
            if (regex.IsMatch(unit))
            {
                var protocolUnit = unit.Replace("/L", " cells/l");
                return protocolUnit;
            }

            if (unit.Contains("fL"))
            {
                var protocolUnit = unit.Replace("fL", "fl");
                return protocolUnit;
            }

            if (unit.Contains("g/L"))
            {
                var protocolUnit = unit.Replace("g/L", "g/l");
                return protocolUnit;
            }

            return unit;
        }

        /// <summary>
        /// Maps the protocol analyse mode to the native one: "CBC" gives "HemaC"; null, empty or
        /// any other text gives an empty string.
        /// </summary>
        private static string ToNativeHemaAnalyzeMode(string mode)
        {
            if (string.IsNullOrEmpty(mode))
            {
                return string.Empty;
            }

            if (HemaProtocolAnalyzeMode == mode)
            {
                return "HemaC";
            }

            return string.Empty;
        }

        /// <summary>
        /// Inverse of ToNativeHemaAnalyzeMode: "HemaC" gives "CBC", and any other mode gives an
        /// empty string. CombineImgToAnalyzerScanningResult uses it to rebuild the image folder
        /// name.
        /// </summary>
        private static string ToProtocolHemaAnalyzeMode(string mode)
        {
            if (string.IsNullOrEmpty(mode))
            {
                return string.Empty;
            }

            if ("HemaC" == mode)
            {
                return HemaProtocolAnalyzeMode;
            }

            return string.Empty;
        }

        /// <summary>
        /// Adds one OBX segment to segments unless there is nothing to send, and advances setID
        /// only when a segment was added. A value array that is null or holds only null or empty
        /// strings is skipped, and so is a null code element, because EncodeOBX then returns null.
        /// For example, three parameters where the second is empty get set IDs 1 and 2, with no
        /// gap.
        /// </summary>
        private static void AddOBXSegment(LisMessage msg, List<ILisMsgSegment> segments, ref int setID, string datatype, LisCodeElement code, string[] value, string unit, string range, string[] flags, string[] userflags)
        {
            bool hasValue = false;
            if (value != null) 
            {
                foreach (var item in value) 
                {
                    if (!string.IsNullOrEmpty(item)) 
                    {
                        hasValue = true;
                        break;
                    }
                }
            }

            if (!hasValue) 
            {
                return;
            }

            HemaObx obx = EncodeOBX(msg, setID, datatype, code, value, unit, range, flags, userflags, string.Empty);
            if (obx == null)
            {
                return;
            }

            segments.Add(obx);
            // setID is passed by ref and shared across all OBX segments of one message, so
            // histograms and scattergrams continue the numbering that the parameter OBX segments
            // started.
            setID++;
        }

        /// <summary>
        /// Chooses the outbound encoder from the runtime type of value; a
        /// List&lt;AnalyzerThirdPartyScanningResponse&gt; is the only type with an encoder, and
        /// every other value gives null.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "tryRes", Justification = "Reviewed.")]
        private Func<object, LisMessage, bool> GetsToMessage(object value)
        {
            if (value is List<AnalyzerThirdPartyScanningResponse>)
            {
                return ToMessageAnalyzerResponse;
            }

            return null;
        }

        /// <summary>
        /// Appends the OBX segments describing one histogram: ID, x-axis maximum, y-axis height,
        /// peak markers and, when histGraph is DisplayBmp, base64 pixel data. The five attribute
        /// strings are split by the base GenerateGraphAttributeName into a category and an element
        /// name, and the category selects the element set in encodeSys. A null or empty msg or
        /// segments list throws; a null histogram or one whose Total is 0 adds nothing. setID
        /// numbering continues through obxSetID.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "yaxis", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "xaxis", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", MessageId = "stream", Justification = "Stream is disposed when method scope is finished.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Validated by LisRecorder.")]
        private void AddHistogramOBXSegments(
            Histogram hist,
            HistType histType,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int obxSetID,
            string idAttribute,
            string xaxisAttribute,
            string yaxisAttribute,
            string markersAttribute,
            string binaryDataAttribute)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }

            // A histogram with Total equal to 0 is treated as absent, so no ID or axis OBX
            // segments are written for it either.
            if (hist == null || hist.Total == 0)
            {
                return;
            }

            bool isSuccess = false;
            try
            {
                bool tryRes = false;
                EncodeElements encodeElements = null;
                string category = string.Empty;
                string idName = string.Empty;
                string xaxisName = string.Empty;
                string yaxisName = string.Empty;
                string markerName = string.Empty;
                string dataName = string.Empty;
                // Every call overwrites category, so the value passed to TryGetHist is the one
                // taken from binaryDataAttribute; the element names come from each call
                // separately.
                GenerateGraphAttributeName(idAttribute, out category, out idName);
                GenerateGraphAttributeName(xaxisAttribute, out category, out xaxisName);
                GenerateGraphAttributeName(yaxisAttribute, out category, out yaxisName);
                GenerateGraphAttributeName(markersAttribute, out category, out markerName);
                GenerateGraphAttributeName(binaryDataAttribute, out category, out dataName);
                // When encodeSys has no element set for the category, the method returns quietly
                // after setting no segments, and the finally block logs it because isSuccess is
                // still false.
                tryRes = encodeSys.TryGetHist(category, out encodeElements);
                if (!tryRes || encodeElements == null)
                {
                    return;
                }

                string[] emptyCompoments = new string[0];
                // The x-axis maximum is 320 for RBC histograms and 40 for any other type; it is
                // also the scale the marker positions are mapped onto.
                float axisIndexMax = histType == HistType.Rbc ? 320 : 40;

                // Each element lookup may give null; AddOBXSegment then skips that one OBX without
                // affecting the others.
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, encodeElements[idName], new string[] { "1" }, string.Empty, string.Empty, emptyCompoments, emptyCompoments);
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, encodeElements[xaxisName], new string[] { axisIndexMax.ToString(CultureInfo.InvariantCulture) }, string.Empty, string.Empty, emptyCompoments, emptyCompoments);
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, encodeElements[yaxisName], new string[] { hist.UnitaryHeight.ToString(CultureInfo.InvariantCulture) }, string.Empty, string.Empty, emptyCompoments, emptyCompoments);
                // Markers are rescaled from histogram bins to the axis maximum. For an RBC
                // histogram with HistLen 256, Left 64 and Right 192, the values are 64 × 320 / 256
                // = 80 and 192 × 320 / 256 = 240, sent as "80.0;240.0". A HistLen of 0 gives
                // "0.0;0.0" instead of dividing by zero.
                var peakLeft = hist.HistLen == 0 ? 0f : hist.Left * axisIndexMax / hist.HistLen;
                var peakRignt = hist.HistLen == 0 ? 0f : hist.Right * axisIndexMax / hist.HistLen;
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, encodeElements[markerName], new string[] { string.Format("{0};{1}", peakLeft.ToString("F1", CultureInfo.InvariantCulture), peakRignt.ToString("F1", CultureInfo.InvariantCulture)) }, string.Empty, string.Empty, emptyCompoments, emptyCompoments);

                LisCodeElement dataCode = null;
                byte[] data = null;
                string[] message = null;
                // Only DisplayBmp produces pixel data; for any other histGraph value data stays
                // null and the data OBX is not written.
                switch (histGraph)
                {
                    case CommunicationGraphData.DisplayBmp:
                        dataCode = encodeElements[dataName];
                        data = GetsHistData(hist);
                        message = data == null ? null : new string[] { Convert.ToBase64String(data) };
                        break;
                    default:
                        break;
                }

                // An empty or null byte array from GetsHistData also suppresses the data OBX, so
                // its element never receives an empty base64 string.
                if (data != null && data.Length > 0)
                {
                    AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, dataCode, message, string.Empty, string.Empty, emptyCompoments, emptyCompoments);
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HemaLisObjectConvertor.AddHistogramOBXSegments:fail, hist is {0}, histType is {1},msg is {2}, segments is {3}, obxSetID is {4}, idAttribute is {5}, xaxisAttribute is {6}, yaxisAttribute is {7}, markersAttribute is {8}, binaryDataAttribute is {9}, isSuccess is {10}.",
                        hist,
                        histType,
                        msg,
                        segments,
                        obxSetID,
                        idAttribute,
                        xaxisAttribute,
                        yaxisAttribute,
                        markersAttribute,
                        binaryDataAttribute,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Appends the OBX segments describing one scattergram: ID, axis names, one "0;max" range
        /// per requested dimension, the list of point group names, and one base64 point block per
        /// named cell group. Element names come from GenerateGraphAttributeName, and the category
        /// left by the last call, from attributeScatterPt, selects the element set through
        /// TryGetScatter. A null msg or segments list throws; a null scattergram or an empty
        /// DataBuf adds nothing. scatterType is only used in the failure log.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reqiewed.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Reviewed.")]
        private void AddScatterOBXSegments(
            Scattergram scatter,
            DimensionType[] dimensionTypes,
            DataName scatterType,
            LisMessage msg,
            List<ILisMsgSegment> segments,
            ref int obxSetID,
            string attributeScatterId,
            string attributeScatterAx,
            string attributeScatterFsc,
            string attributeScatterSsc,
            string attributeScatterFL,
            string attributeScatterFLog,
            string attributeScatterPt)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }

            if (scatter == null || scatter.DataBuf == null || scatter.DataBuf.Length == 0)
            {
                return;
            }

            bool tryRes = false;
            EncodeElements hemaScatter = null;
            bool isSuccess = false;
            try
            {
                string category = string.Empty;
                string idName = string.Empty;
                string axisName = string.Empty;                
                string fscName = string.Empty;
                string sscName = string.Empty;
                string flName = string.Empty;
                string fscBogName = string.Empty;
                string ptName = string.Empty;
                GenerateGraphAttributeName(attributeScatterId, out category, out idName);
                GenerateGraphAttributeName(attributeScatterAx, out category, out axisName);
                GenerateGraphAttributeName(attributeScatterFsc, out category, out fscName);
                GenerateGraphAttributeName(attributeScatterSsc, out category, out sscName);
                GenerateGraphAttributeName(attributeScatterFL, out category, out flName);
                GenerateGraphAttributeName(attributeScatterFLog, out category, out fscBogName);
                GenerateGraphAttributeName(attributeScatterPt, out category, out ptName);
                tryRes = encodeSys.TryGetScatter(category, out hemaScatter);
                if (!tryRes || hemaScatter == null)
                {
                    return;
                }

                string[] emptyCompoments = new string[0];
                // Point data is grouped and encoded before any OBX is written, so the point name
                // list and the per-group data OBX segments below come from the same dictionary.
                var scatterByteData = GetScatterByteDataCatagory(scatter, dimensionTypes);

                // The scattergram ID OBX carries the fixed value "1.1"; the histogram ID OBX uses
                // "1".
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, hemaScatter[idName], new string[] { "1.1" }, string.Empty, string.Empty, emptyCompoments, emptyCompoments);
                // The axis OBX lists the dimension names in the order given; the callers pass Fsc,
                // Ssc, Fl, which gives "Fsc;Ssc;FL".
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, hemaScatter[axisName], new string[] { GetDimensionStr(dimensionTypes) }, string.Empty, string.Empty, emptyCompoments, emptyCompoments);

                // One range OBX is added for each requested dimension, in the order of
                // dimensionTypes; a dimension type without a case adds nothing.
                foreach (var dimensionType in dimensionTypes)
                {
                    switch (dimensionType)
                    {
                        case DimensionType.Fsc:
                            AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, hemaScatter[fscName], new string[] { GetAxStringValue(scatter, dimensionType) }, string.Empty, string.Empty, emptyCompoments, emptyCompoments);
                            break;
                        case DimensionType.Fl:
                            AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, hemaScatter[flName], new string[] { GetAxStringValue(scatter, dimensionType) }, string.Empty, string.Empty, emptyCompoments, emptyCompoments);
                            break;
                        case DimensionType.Ssc:
                            AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, hemaScatter[sscName], new string[] { GetAxStringValue(scatter, dimensionType) }, string.Empty, string.Empty, emptyCompoments, emptyCompoments); 
                            break;
                        case DimensionType.FscLog:
                            AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, hemaScatter[fscBogName], new string[] { GetAxStringValue(scatter, dimensionType) }, string.Empty, string.Empty, emptyCompoments, emptyCompoments); 
                            break;
                        default:
                            break;
                    }
                }

                // The point-name OBX lists the dictionary keys joined with ';', for example
                // "LYM;MON;NEU", and the loop below adds the matching data OBX for each key in the
                // same enumeration.
                AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, hemaScatter[ptName], new string[] { string.Join(";", scatterByteData.Keys) }, string.Empty, string.Empty, emptyCompoments, emptyCompoments);
                foreach (var item in scatterByteData)
                {
                    // Each group's data element is looked up under "ID_" plus the cell type name;
                    // GetCellIds always returns a non-empty string, so the emptiness check never
                    // skips a group.
                    var id = GetCellIds(item.Key);
                    if (!string.IsNullOrEmpty(id))
                    {
                        AddOBXSegment(msg, segments, ref obxSetID, DataTypeST, hemaScatter[id], new string[] { item.Value }, string.Empty, string.Empty, emptyCompoments, emptyCompoments);
                    }
                }

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HemaLisObjectConvertor.AddScatterOBXSegments:fail, scatter is {0}, dimensionTypes is {1},scatterType is {2}, msg is {3}, segments is {4}, obxSetID is {5}, attributeScatterId is {6}, attributeScatterAx is {7}, attributeScatterFsc is {8}, attributeScatterSsc is {9}, attributeScatterFL is {10}, attributeScatterFLog is {11}, attributeScatterPt is {12},isSuccess is {13}.",
                        scatter,
                        dimensionTypes,
                        scatterType,
                        msg,
                        segments,
                        obxSetID,
                        attributeScatterId,
                        attributeScatterAx,
                        attributeScatterFsc,
                        attributeScatterSsc,
                        attributeScatterFL,
                        attributeScatterFLog,
                        attributeScatterPt,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Builds the axis list text by mapping each dimension type to its protocol name and
        /// joining with ';'. For { Fsc, Ssc, Fl } the result is "Fsc;Ssc;FL"; dimension types
        /// without a case are left out, and an empty array gives "".
        /// </summary>
        private string GetDimensionStr(DimensionType[] dimensionTypes)
        {
            var dimensions = new List<string>();
            foreach (var dimType in dimensionTypes)
            {
                switch (dimType)
                {
                    case DimensionType.Fsc:
                        dimensions.Add("Fsc");
                        break;
                    case DimensionType.Fl:
                        dimensions.Add("FL");
                        break;
                    case DimensionType.Ssc:
                        dimensions.Add("Ssc");
                        break;
                    case DimensionType.FscLog:
                        dimensions.Add("FscLog");
                        break;
                    default:
                        break;
                }
            }

            return string.Join(";", dimensions);
        }

        /// <summary>
        /// Prefixes a cell group name with "ID_", so "LYM" becomes "ID_LYM", the element name under
        /// which that group's point data is sent.
        /// </summary>
        private string GetCellIds(string key)
        {
            return string.Format("ID_{0}", key);
        }

        /// <summary>
        /// Returns the range of one scattergram axis as "start;end", where start is always 0 and
        /// end is the scattergram's value for that dimension; for a dimension value of 255 the text
        /// is "0;255". A null scattergram gives an empty string.
        /// </summary>
        private static string GetAxStringValue(Scattergram scatter, DimensionType type)
        {
            if (scatter == null)
            {
                return string.Empty;
            }

            var scatterAxStart = 0;
            var scatterAxEnd = scatter.GetDimensionValue(type);
            return string.Format("{0};{1}", scatterAxStart, scatterAxEnd);
        }

        /// <summary>
        /// Groups the scattergram's points by cell type and encodes each named group as base64
        /// bytes. DataBuf is decoded by Translator using the scattergram's own dimension list;
        /// then, for each point of a group, one byte is written per requested dimension in the
        /// order of dimensions. Two points with Fsc, Ssc and Fl give 6 bytes: point 1 Fsc, Ssc, Fl,
        /// then point 2 Fsc, Ssc, Fl. Cell types without a name are dropped. A null scattergram
        /// returns null.
        /// </summary>
        private static Dictionary<string, string> GetScatterByteDataCatagory(Scattergram scatter, DimensionType[] dimensions)
        {
            if (scatter == null)
            {
                return null;
            }

            // The decoding uses scatter.Dimensions, while the byte layout below uses the caller's
            // dimension list, so each requested dimension must be readable from the decoded points
            // by its indexer.
            ScatterData[] scatterDatas = Translator.ConvertToScatterData(scatter.DataBuf, scatter.Dimensions.Select(n => LisObjectConvertorBase.GetsDimensionType(n.Type)).ToArray());
            Dictionary<CellType, List<ScatterData>> scatterDatasDic = new Dictionary<CellType, List<ScatterData>>();
            foreach (var item in scatterDatas)
            {
                // The point's numeric Type is cast straight to CellType, so a type value outside
                // the enum still forms a group, and GetCellTypeName then drops it with an empty
                // name.
                var catagory = (CellType)item.Type;
                if (!scatterDatasDic.ContainsKey(catagory))
                {
                    scatterDatasDic[catagory] = new List<ScatterData>();
                }

                scatterDatasDic[catagory].Add(item);
            }

            Dictionary<string, string> scatterByteDatas = new Dictionary<string, string>();
            foreach (var item in scatterDatasDic)
            {
                var key = GetCellTypeName(item.Key);
                if (!string.IsNullOrEmpty(key))
                {
                    var scatterValueCount = item.Value.Count;
                    // The buffer holds exactly one byte per point per requested dimension; with
                    // 100 points and 3 dimensions it is 300 bytes, before base64 encoding.
                    var scatterValueBytes = new byte[scatterValueCount * dimensions.Length];
                    var index = 0;
                    foreach (var scatterData in item.Value)
                    {
                        foreach (var dim in dimensions)
                        {
                            scatterValueBytes[index++] = scatterData[GetsDimensionType(dim)];
                        }
                    }

                    var data = Convert.ToBase64String(scatterValueBytes);
                    // Several cell types share a name, for example more than one maps to "GHOST"
                    // or "WBC"; each group is written under its name, so a later group with the
                    // same name replaces the data of an earlier one.
                    scatterByteDatas[key] = data;
                }
            }

            return scatterByteDatas;
        }

        /// <summary>
        /// Maps a cell type to the group name used in the point-name OBX and in the "ID_" data
        /// element name. Any cell type without a case returns an empty string, and
        /// GetScatterByteDataCatagory then leaves that group out.
        /// </summary>
        private static string GetCellTypeName(CellType key)
        {
            switch (key)
            {
                case CellType.BasoGhost:
                    return "GHOST";
                case CellType.Baso:
                    return "BAS";
                case CellType.BasoWbc:
                    return "WBC";
                case CellType.DiffGhost:
                    return "GHOST";
                case CellType.DiffLym:
                    return "LYM";
                case CellType.DiffMon:
                    return "MON";
                case CellType.DiffEos:
                    return "EOS";
                case CellType.DiffNeu:
                    return "NEU";
                case CellType.DiffAly:
                    return "ALY";
                case CellType.DiffImm:
                    return "IMM";
                case CellType.RetRbc:
                    return "RBC";
                case CellType.RetLfr:
                    return "LFR";
                case CellType.RetMfr:
                    return "MFR";
                case CellType.RetHfr:
                    return "HFR";
                case CellType.RetWbc:
                    return "WBC";
                case CellType.RetPlt:
                    return "PLT";
                case CellType.RetIpf:
                    return "IPF";
                case CellType.RetHipf:
                    return "HIPF";
                case CellType.Nrbc:
                    return "NRBC";
                case CellType.WnbGhost:
                    return "GHOST";
                case CellType.WnbWbc:
                    return "WBC";
                case CellType.WnbNrbc:
                    return "WBC";
                case CellType.WnbBaso:
                    return "GHOST";
                case CellType.WnbLym:
                    return "BAS";
                case CellType.NrbcWbc:
                    return "NRBC";
                case CellType.Notype:
                    return "NOTYPE";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Chooses the inbound parser from the first segment, which must be an MSH segment. Both
        /// field 9 (message type) and field 11 (processing ID) must be readable, even for a query.
        /// A type matching analyzerQueryMsgType selects the query parser; a type matching
        /// analyzerResultMsgType together with processing ID "P" selects the result parser. Any
        /// other combination returns null and is logged. A null segments list throws.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "tryRes", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "segmentCount", Justification = "Reviewed.")]
        private Func<IList<ILisMsgSegment>, object, object> GetsToObject(IList<ILisMsgSegment> segments)
        {
            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }

            int segmentCount = 0;
            ILisMsgSegment firstSegment = null;
            ILisMsgSegment msh = null;
            bool tryGetMsgTypeRes = false;
            bool tryGetProcessingIDRes = false;
            Func<IList<ILisMsgSegment>, object, object> ret = null;
            bool isSuccess = false;
            try
            {
                segmentCount = segments.Count;
                // An empty segment list gives a null first segment and so no parser, without an
                // index exception.
                firstSegment = segmentCount <= 0 ? null : segments[0];
                msh = firstSegment as HemaMsh;
                if (msh == null)
                {
                    return null;
                }

                string[] msgTypeComponents = null;
                string[] procIDComponents = null;
                tryGetMsgTypeRes = msh.TryGetField(9, out msgTypeComponents);
                tryGetProcessingIDRes = msh.TryGetField(11, out procIDComponents);
                if (!tryGetMsgTypeRes || !tryGetProcessingIDRes)
                {
                    return null;
                }

                // Comparison uses CollectionAdditory.OrderedEquals against the static type arrays,
                // with the query type checked before the result type.
                if (CollectionAdditory.OrderedEquals(msgTypeComponents, analyzerQueryMsgType))
                {
                    ret = ToObjectAnalyzerScanningQuery;
                }
                else if (CollectionAdditory.OrderedEquals(msgTypeComponents, analyzerResultMsgType) && CollectionAdditory.OrderedEquals(procIDComponents, new string[] { "P" }))
                {
                    // A result message with a processing ID other than "P" is rejected here even
                    // though its message type matches.
                    ret = ToObjectAnalyzerScanningResult;
                }

                isSuccess = ret != null;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger, 
                        "HL7HemaLisObjectConvertor.GetToObject:fail, segments is {0}, segmentCount is {1}, firstSegment is {2}, msh is {3}, tryGetMsgTypeRes is {4}, tryGetProcessingIDRes is {5}, ret is {6}, isSuccess is {7}.",
                        segments,
                        segmentCount,
                        firstSegment,
                        msh,
                        tryGetMsgTypeRes,
                        tryGetProcessingIDRes,
                        ret,
                        isSuccess);
                }
            }

            return ret;
        }

        /// <summary>
        /// Builds an OBR segment: set ID in field 1, sample ID and sample class as the two
        /// components of field 4, collection time in field 7 and result time in field 22 when
        /// given, and the fixed "I" in field 25. ParseObr reads the same layout, with the sample
        /// class read back as the analyse mode. An empty sample ID or a null sample class throws.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "preputtime", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "obrstatus", Justification = "Reviewed.")]
        private HemaObr EncodeObr(LisMessage msg, int setId, string sampleId, string sampleClass, string sampleCollectionDate, string resultTime)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            if (string.IsNullOrEmpty(sampleId))
            {
                throw new ArgumentNullException("sampleId");
            }

            if (sampleClass == null)
            {
                throw new ArgumentNullException("sampleClass");
            }

            HemaObr obr = new HemaObr(msg);
            obr.AddField(1, setId);
            // ToMessageAnalyzerResponse passes the scanning mode as sampleClass, so field 4 looks
            // like "S1^CBC", and an empty mode still writes an empty second component.
            obr.AddField(4, sampleId, sampleClass);

            if (!string.IsNullOrEmpty(sampleCollectionDate))
            {
                obr.AddField(7, sampleCollectionDate);
            }

            if (!string.IsNullOrEmpty(resultTime))
            {
                obr.AddField(22, resultTime);
            }

            obr.AddField(25, "I");
            return obr;
        }

        /// <summary>
        /// Reads one OBX segment into name, value, unit, range and flag strings; typeofrange is
        /// always returned empty. Field 3 gives the name, field 5 the value, field 6 the unit,
        /// field 7 the range and field 8 the flag. An unreadable field, or one without components,
        /// gives an empty string. A missing name is logged with every raw component array, and the
        /// caller then matches the empty name against no table. A null segment throws.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Double.TryParse(System.String,System.Globalization.NumberStyles,System.IFormatProvider,System.Double@)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2200:RethrowToPreserveStackDetails", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "tryRes", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed.")]
        private void ParseOBX(HemaObx obx, out string name, out string value, out string unit, out string range, out string flag, out string typeofrange)
        {
            if (obx == null)
            {
                throw new ArgumentNullException("obx");
            }

            name = string.Empty;
            value = string.Empty;
            unit = string.Empty;
            range = string.Empty;
            flag = string.Empty;
            typeofrange = string.Empty;
            string observationIdentifier = string.Empty;
            string[] typeComponents = null;
            string[] encodeComponents = null;
            string[] valueComponents = null;
            string[] unitComponents = null;
            string[] rangeComponents = null;
            string[] flagComponents = null;
            string[] rangeTypeComponents = null;
            string[] userComponents = null;
            bool getTypeRes = false;
            bool getValueRes = false;
            bool getUnitRes = false;
            bool getRangeRes = false;
            bool getFlagRes = false;
            bool getRangeTypeRes = false;
            bool getUserRes = false;
            bool getCodeRes = false;
            string abnormalFlag = string.Empty;
            string accessCheck = string.Empty;
            bool hasError = false;
            try
            {
                getTypeRes = obx.TryGetField(2, out typeComponents);
                getCodeRes = obx.TryGetField(3, out encodeComponents);
                getValueRes = obx.TryGetField(5, out valueComponents);
                getUnitRes = obx.TryGetField(6, out unitComponents);
                getRangeRes = obx.TryGetField(7, out rangeComponents);
                getFlagRes = obx.TryGetField(8, out flagComponents);
                getRangeTypeRes = obx.TryGetField(10, out rangeTypeComponents);
                getUserRes = obx.TryGetField(16, out userComponents);

                observationIdentifier = getTypeRes && typeComponents != null && typeComponents.Length > 0 ? typeComponents[0] : string.Empty;
                // The value is taken from the last component of field 5, so a value sent as
                // "X^12.5" yields "12.5".
                value = getValueRes && valueComponents != null && valueComponents.Length > 0 ? valueComponents[valueComponents.Length - 1] : string.Empty;
                unit = getUnitRes && unitComponents != null && unitComponents.Length > 0 ? unitComponents[0] : string.Empty;
                range = getRangeRes && rangeComponents != null && rangeComponents.Length > 0 ? rangeComponents[0] : string.Empty;
                flag = getFlagRes && flagComponents != null && flagComponents.Length > 0 ? flagComponents[0] : string.Empty;
                abnormalFlag = getRangeTypeRes && rangeTypeComponents != null && rangeTypeComponents.Length > 0 ? rangeTypeComponents[0] : string.Empty;
                accessCheck = getUserRes && userComponents != null && userComponents.Length > 0 ? userComponents[0] : string.Empty;
                // The name is taken from the last component of field 3, the slot where
                // EncodeElementToComponents places the code name; with "^^^M_WBC_LYM%" the name is
                // "M_WBC_LYM%".
                name = getCodeRes && encodeComponents != null && encodeComponents.Length > 0 ? encodeComponents[encodeComponents.Length - 1] : string.Empty;
                if (string.IsNullOrEmpty(name))
                {
                    hasError = true;
                }
            }
            finally
            {
                if (hasError)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7HemaLisObjectConvertor.ParseOBX:fail, obx is {0}, name is {1}, value is {2}, unit is {3}, range is {4}, flag is {5}, typeofrange is {6}, typeComponents is {7}, encodeComponents is {8}, valueComponents is {9}, unitComponents is {10}, rangeComponents is {11}, flagComponents is {12}, rangeTypeComponents is {13}, userComponents is {14},getTypeRes is {15}, getValueRes is {16}, getUnitRes is {17}, getRangeRes is {18}, getFlagRes is {19}, getRangeTypeRes is {20}, getUserRes is {21}, getCodeRes, is {22} hasError is {23}.",
                        obx,
                        name,
                        value,
                        unit,
                        range,
                        flag,
                        typeofrange,
                        typeComponents,
                        encodeComponents,
                        valueComponents,
                        unitComponents,
                        rangeComponents,
                        flagComponents,
                        rangeTypeComponents,
                        userComponents,
                        getTypeRes,
                        getValueRes,
                        getUnitRes,
                        getRangeRes,
                        getFlagRes,
                        getRangeTypeRes,
                        getUserRes,
                        getCodeRes,
                        hasError);
                }
            }
        }

        /// <summary>
        /// Turns a query message into a list of AnalyzerThirdPartyScanningQuery objects, one per
        /// sample/mode pair in QRD field 11. The first MSH and the first QRD segment anywhere in
        /// the list are used; without either the method returns null and logs. MSH gives the names
        /// and control ID, and QRD gives the query time and pairs, which every query in the list
        /// shares. A QRD with no valid pairs gives an empty list, which still counts as success.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Matched with the original code style.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Matched with the original code style.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed.")]
        private object ToObjectAnalyzerScanningQuery(IList<ILisMsgSegment> segments, object reserve)
        {
            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }

            HemaMsh hemaMsh = null;
            HemaQrd hemaQrd = null;
            var query = new List<AnalyzerThirdPartyScanningQuery>();
            bool isSuccess = false;
            try
            {
                hemaMsh = segments.FirstOrDefault(seg => seg is HemaMsh) as HemaMsh;
                hemaQrd = segments.FirstOrDefault(seg => seg is HemaQrd) as HemaQrd;
                if (hemaMsh == null || hemaQrd == null)
                {
                    return null;
                }

                string lisName = string.Empty;
                string instrumentName = string.Empty;
                string ctrlID = string.Empty;
                ParseMsh(hemaMsh, out lisName, out instrumentName, out ctrlID);
                Dictionary<string, string> sampleScanPair = null;
                DateTime queryTime;
                ParseQrd(hemaQrd, out queryTime, out sampleScanPair);
                // Pairs come from a dictionary, so each sample ID appears at most once in the
                // result, with the mode of its last entry in the QRD field.
                foreach (var pair in sampleScanPair)
                {
                    query.Add(new AnalyzerThirdPartyScanningQuery { SampleID = pair.Key, InstrumentName = lisName, LisName = instrumentName, CtrlID = ctrlID, ScanningMode = pair.Value, QueryTime = queryTime });
                }

                isSuccess = true;
                return query;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7HemaLisObjectConvertor.ToObjectAnalyzerQuery:fail, segments is {0}, msh is {1}, qrd is {2}, ret is {3}, reserve is {4}, isSuccess is {5}.",
                        segments,
                        hemaMsh,
                        hemaQrd,
                        query,
                        reserve,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Decides whether currrentSeg starts a new sample group. MSH, PID, PV1, OBR and OBX are
        /// ranked 0 to 4, and a new group starts when both segments are ranked and the current rank
        /// is not higher than the previous one. For example OBX followed by PID (4 then 1) starts a
        /// group, PID followed by PV1 (1 then 2) does not, and OBR followed by OBR (3 then 3) does.
        /// Any unranked segment type, or a null segment, gives false.
        /// </summary>
        private bool IsNeedCreateNewSegChunk(ILisMsgSegment previousSeg, ILisMsgSegment currrentSeg)
        {
            if (previousSeg == null || currrentSeg == null)
            {
                return false;
            }

            Dictionary<string, int> segTypeIndex = new Dictionary<string, int>()
            {
                { "MSH", 0 },
                { "PID", 1 },
                { "PV1", 2 },
                { "OBR", 3 },
                { "OBX", 4 }
            };

            var currentIndex = segTypeIndex.ContainsKey(currrentSeg.SegType) ? segTypeIndex[currrentSeg.SegType] : -1;
            var previousIndex = segTypeIndex.ContainsKey(previousSeg.SegType) ? segTypeIndex[previousSeg.SegType] : -1;

            // Equal ranks also start a new group, so two consecutive OBR segments produce two
            // separate results.
            return (currentIndex != -1) && (previousIndex != -1) && !(currentIndex > previousIndex);
        }

        // Append a segment to the last chunk, if no chunk created before, a last chunk will be created and be added to the chunk list.
        private void AppendSegment(List<List<ILisMsgSegment>> chunks, ILisMsgSegment segment)
        {
            if (chunks == null || segment == null)
            {
                return;
            }

            List<ILisMsgSegment> chunkToAppend = PrepareLastChunk(chunks);
            chunkToAppend.Add(segment);
        }

        // Get the last chunk of this chunk list. if no chunk created before, an new empty chunk will be created and returned.
        private List<ILisMsgSegment> PrepareLastChunk(List<List<ILisMsgSegment>> chunks)
        {
            // With a null list the new chunk is not stored anywhere, so a segment appended to it
            // through AppendSegment is lost; the callers in this class always pass a list.
            if (chunks == null)
            {
                return new List<ILisMsgSegment>();
            }

            if (chunks.Count <= 0)
            {
                var defaultLastChunk = new List<ILisMsgSegment>();
                chunks.Add(defaultLastChunk);
            }

            return chunks[chunks.Count - 1];
        }

        // Create a new chunk in this chunk list and add a segment to it.
        private void NewChunk(List<List<ILisMsgSegment>> chunks, ILisMsgSegment segment)
        {
            if (chunks == null || segment == null)
            {
                return;
            }

            // The empty list is added first so that AppendSegment, which always targets the last
            // list, puts the segment into this new group.
            chunks.Add(new List<ILisMsgSegment>());
            AppendSegment(chunks, segment);
        }

        /// <summary>
        /// Splits a result message into one segment list per sample. MSH segments are dropped, and
        /// PID, PV1 and OBR decide through IsNeedCreateNewSegChunk whether a new list starts; every
        /// other segment joins the current last list. For example MSH, PID, PV1, OBR, OBX, OBX,
        /// PID, OBR, OBX gives two lists: PID, PV1, OBR, OBX, OBX and PID, OBR, OBX. A null input
        /// gives an empty list of lists.
        /// </summary>
        private List<List<ILisMsgSegment>> GetHemaResultMsgSegmentsLists(IList<ILisMsgSegment> segments)
        {
            if (segments == null)
            {
                return new List<List<ILisMsgSegment>>();
            }

            List<List<ILisMsgSegment>> lists = new List<List<ILisMsgSegment>>();
            for (int i = 0; i < segments.Count; i++)
            {
                var s = segments[i];

                // MSH is skipped but still serves as the previous segment of the one after it; a
                // PID right after MSH has a higher rank, so it joins the first list, which
                // PrepareLastChunk creates on demand.
                if (s is HemaMsh)
                {
                    continue;
                }

                if (s is HemaPid || s is HemaPv1 || s is HemaObr)
                {
                    // The previous segment is the one just before in the full list, not the last
                    // one kept, so segments of other types between two OBR segments prevent the
                    // second OBR from starting a new group, because unranked types give false.
                    var previousSeg = i <= 0 ? null : segments[i - 1];
                    if (IsNeedCreateNewSegChunk(previousSeg, s))
                    {
                        NewChunk(lists, s);
                    }
                    else
                    {
                        AppendSegment(lists, s);
                    }
                    
                    continue;
                }

                // Segments other than PID, PV1 and OBR, including OBX and any segment before the
                // first PID, go into the current last list, which is created if none exists yet.
                AppendSegment(lists, s);
            }

            return lists;
        }

        /// <summary>
        /// Turns a result message into a list of AnalyzerThirdPartyScanningResult, one per segment
        /// group from GetHemaResultMsgSegmentsLists. Each result gets patient data from its first
        /// PID and PV1, sample data from its first OBR, and measurements from all its OBX segments.
        /// When reserve is a non-empty path string, image files found next to that path are
        /// attached. A null segments list throws; an exception from a step is logged by the finally
        /// block before it leaves.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "anisoo#034", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "hfr#034", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "lfr#034", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "ri#034", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "mfr#034", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2200:RethrowToPreserveStackDetails", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "hipf#034", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2222:DoNotDecreaseInheritedMemberVisibility", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.TryParse(System.String,System.Globalization.NumberStyles,System.IFormatProvider,System.Int32@)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", MessageId = "resultAnalyzer", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "ipf#034", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed.")]
        private object ToObjectAnalyzerScanningResult(IList<ILisMsgSegment> segments, object reserve)
        {
            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }

            bool isSuccess = false;
            try
            {
                List<AnalyzerThirdPartyScanningResult> results = new List<AnalyzerThirdPartyScanningResult>();
                var listsToParse = GetHemaResultMsgSegmentsLists(segments);
                foreach (var list in listsToParse)
                {
                    // Each group gets a fresh result marked as blood; a group without PID, PV1 or
                    // OBR keeps the defaults of a new result for those parts, because the parsers
                    // ignore a null segment.
                    AnalyzerThirdPartyScanningResult result = new AnalyzerThirdPartyScanningResult();
                    result.SampleInfo.ItemType = ItemType.Blood;
                    ParsePid(list.FirstOrDefault(s => s is HemaPid) as HemaPid, result.PatientInfo);
                    ParsePv1(list.FirstOrDefault(s => s is HemaPv1) as HemaPv1, result.PatientInfo);
                    // The sample ID is read from OBR field 4, the same field EncodeObr writes.
                    ParseObr(list.FirstOrDefault(s => s is HemaObr) as HemaObr, 4, result);
                    var obxs = list.OfType<HemaObx>();
                    // The four result containers are replaced with new instances before any OBX is
                    // read, so the Read methods below always find non-null targets.
                    result.ThirdPartyScanningWbcResult = new AnalyzerThirdPartyScanningWbcResult();
                    result.ThirdPartyScanningRbcResult = new AnalyzerThirdPartyScanningRbcResult();
                    result.ThirdPartyScanningPltResult = new AnalyzerThirdPartyScanningPltResult();
                    result.ThirdPartyScanningOtherResult = new AnalyzerThirdPartyScanningOtherResult();
                    foreach (var obx in obxs)
                    {
                        var name = string.Empty;
                        var value = string.Empty;
                        var unit = string.Empty;
                        var range = string.Empty;
                        var flag = string.Empty;
                        var typeofrange = string.Empty;

                        ParseOBX(obx, out name, out value, out unit, out range, out flag, out typeofrange);
                        // Each OBX name is offered to the tables in a fixed order: WBC parameters,
                        // RBC attributes, RBC parameters, PLT attributes, PLT parameters. The
                        // first reader that returns true stops the chain, and a name found in no
                        // table is ignored.
                        if (!ReadWbcParaOBX(result.ThirdPartyScanningWbcResult, name, value, unit))
                        {
                            if (!ReadRbcAttrOBX(result.ThirdPartyScanningRbcResult, name, value, unit))
                            {
                                if (!ReadRbcParaOBX(result.ThirdPartyScanningRbcResult, name, value, unit))
                                {
                                    if (!ReadPltAttrOBX(result.ThirdPartyScanningPltResult, name, value, unit))
                                    {
                                        ReadPltParaOBX(result.ThirdPartyScanningPltResult, name, value, unit);
                                    }
                                }
                            }
                        }
                    }

                    // The image search runs after all OBX segments, because images are only
                    // attached to WBC categories that an OBX has already created.
                    var resultNativeImagePath = reserve as string;
                    if (!string.IsNullOrEmpty(resultNativeImagePath))
                    {
                        CombineImgToAnalyzerScanningResult(result, resultNativeImagePath);
                    }

                    results.Add(result);
                }

                isSuccess = true;
                return results;
            }
            finally
            {
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(
                        Logger,
                        "HL7LisObjectConvertor.ToObjectAnalyzerResult:fail, segments is {0}, isSuccess is {1}.",
                        segments,
                        isSuccess);
                }
            }
        }

        private static void CurrectSegmentsList(List<List<ILisMsgSegment>> lists, List<ILisMsgSegment> list, HemaPid hemaPid, HemaPv1 hemaPv1)
        {
            if (lists == null || list == null || hemaPid == null)
            {
                return;
            }

            if (!list.Any(n => n is HemaPid))
            {
                list.Add(hemaPid);
            }

            if (!list.Any(n => n is HemaPv1) && hemaPv1 != null)
            {
                list.Add(hemaPv1);
            }

            lists.Add(list);
        }

        /// <summary>
        /// Stores one platelet morphology value. The name's attribute supplies a morphology Type
        /// and a ValueType, and the morphology entry with that Type is found or created in
        /// pltResult. Count is parsed with ToInt and stored only when it parses, Percent is parsed
        /// as an invariant-culture double, Abs keeps the raw value and unit, and Flag keeps the raw
        /// value. Returns false only when the name is not in the PLT parameter table.
        /// </summary>
        private bool ReadPltParaOBX(AnalyzerThirdPartyScanningPltResult pltResult, string name, string value, string unit)
        {
            if (!pltParameters.ContainsKey(name))
            {
                return false;
            }

            var paraAttribute = pltParameters[name];
            // Entries are shared by Type, so "M_PLT_MICRO_C", "M_PLT_MICRO%" and "M_PLT_MICRO_ABS"
            // all fill one MicroPlatelets entry.
            var plateletMophorlogy = pltResult.Mophologies.FirstOrDefault(n => n.Type == paraAttribute.Type);
            if (null == plateletMophorlogy)
            {
                plateletMophorlogy = new ThirdPartyScanningMophology();
                plateletMophorlogy.Type = paraAttribute.Type;
                pltResult.Mophologies.Add(plateletMophorlogy);
            }

            switch (paraAttribute.ValueType)
            {
                case "Count":
                    var count = ToInt(value);
                    if (count.HasValue)
                    {
                        plateletMophorlogy.Count = count.Value;
                    }
                    
                    break;
                case PercentType:
                    plateletMophorlogy.Percentage = ToDoubleWithInvariantCulture(value);
                    break;
                case AbsType:
                    plateletMophorlogy.AbsoluteValue = value;
                    plateletMophorlogy.AbsoluteUnit = unit;
                    break;
                case FlagType:
                    plateletMophorlogy.Flag = value;
                    break;
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Stores one platelet attribute in pltResult.BasicInfo. Unlike the parameter readers, the
        /// switch is on the attribute's Type, not its ValueType, since all four PLT attribute
        /// constants share the Count value type. PltCount is parsed as an int, PltPHpf is parsed
        /// with ToInt and then stored as a double, PltRbcRatio is parsed as an invariant-culture
        /// double, and PltAbs keeps the raw value and unit. A name not in the table returns false.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Double.TryParse(System.String,System.IFormatProvider,System.Double@)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Double.TryParse(System.String,System.Double@)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed.")]
        private bool ReadPltAttrOBX(AnalyzerThirdPartyScanningPltResult pltResult, string name, string value, string unit)
        {
            if (!pltAttributes.ContainsKey(name))
            {
                return false;
            }

            var paraAttribute = pltAttributes[name];
            var pltAttributeResult = pltResult.BasicInfo;
            switch (paraAttribute.Type)
            {
                case PltCount:
                    var count = ToInt(value);
                    if (count.HasValue)
                    {
                        pltAttributeResult.Count = count.Value;
                    }

                    break;
                case PltPHpf:
                    var countPerHpf = ToInt(value);
                    if (countPerHpf.HasValue)
                    {
                        pltAttributeResult.CountPerHPF = Convert.ToDouble(countPerHpf.Value);
                    }

                    break;
                case PltRbcRatio:
                    pltAttributeResult.PltRbcRatio = ToDoubleWithInvariantCulture(value);
                    break;
                case PltAbs:
                    pltAttributeResult.Concentration = value;
                    pltAttributeResult.ConcentrationUnit = unit;
                    break;
                // An attribute Type without a case returns false, so the OBX is offered to the
                // next reader in the chain instead of being treated as handled.
                default:                    
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Stores one red-cell morphology value in the same way ReadPltParaOBX does for platelets:
        /// the entry keyed by the attribute's Type is found or created in rbcResult, and the value
        /// is stored by ValueType. For example "M_RBC_ANISO%" with "12.5" sets the Anisocytosis
        /// entry's Percentage from the parsed value. Returns false only for names outside the RBC
        /// parameter table.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.TryParse(System.String,System.Int32@)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Double.TryParse(System.String,System.IFormatProvider,System.Double@)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Double.TryParse(System.String,System.Double@)", Justification = "Reviewed.")]
        private bool ReadRbcParaOBX(AnalyzerThirdPartyScanningRbcResult rbcResult, string name, string value, string unit)
        {
            if (!rbcParameters.ContainsKey(name))
            {
                return false;
            }

            var paraAttribute = rbcParameters[name];
            var rbcMophorlogy = rbcResult.Mophologies.FirstOrDefault(n => n.Type == paraAttribute.Type);
            if (null == rbcMophorlogy)
            {
                rbcMophorlogy = new ThirdPartyScanningMophology();
                rbcMophorlogy.Type = paraAttribute.Type;
                rbcResult.Mophologies.Add(rbcMophorlogy);
            }

            switch (paraAttribute.ValueType)
            {
                case "Count":
                    var count = ToInt(value);
                    if (count.HasValue)
                    {
                        rbcMophorlogy.Count = count.Value;
                    }

                    break;
                case PercentType:
                    rbcMophorlogy.Percentage = ToDoubleWithInvariantCulture(value);
                    break;
                case AbsType:
                    rbcMophorlogy.AbsoluteValue = value;
                    rbcMophorlogy.AbsoluteUnit = unit;
                    break;
                case FlagType:
                    rbcMophorlogy.Flag = value;
                    break;
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Stores one red-cell attribute in rbcResult.BasicInfo, switched on the attribute's Type.
        /// RbcCount is parsed with ToInt and stored only when it parses. RbcPj is accepted and
        /// counted as handled, but no value is stored. Any other Type returns false so the next
        /// reader can try the name.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.TryParse(System.String,System.Int32@)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Double.TryParse(System.String,System.IFormatProvider,System.Double@)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Double.TryParse(System.String,System.Double@)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "fraction", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "absolutecoefficientvalue", Justification = "Reviewed.")]
        private bool ReadRbcAttrOBX(AnalyzerThirdPartyScanningRbcResult rbcResult, string name, string value, string unit)
        {
            if (!rbcAttributes.ContainsKey(name))
            {
                return false;
            }

            var paraAttribute = rbcAttributes[name];
            var rbcAttributesResults = rbcResult.BasicInfo;

            switch (paraAttribute.Type)
            {
                case RbcPj:
                    break;
                case RbcCount:
                    var count = ToInt(value);
                    if (count.HasValue)
                    {
                        rbcAttributesResults.Count = count.Value;
                    }

                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Stores one white-cell category value. The category with the attribute's Type is found or
        /// created in wbcResult, and the value is stored by ValueType: Count keeps the raw string
        /// without parsing, Percent is parsed as an invariant-culture double, and Abs keeps the raw
        /// value and unit. Returns false only for names outside the WBC table. The categories
        /// created here are also the ones CombineImgToAnalyzerScanningResult attaches images to.
        /// </summary>
        private bool ReadWbcParaOBX(AnalyzerThirdPartyScanningWbcResult wbcResult, string name, string value, string unit)
        {
            if (!wbcParameters.ContainsKey(name))
            {
                return false;
            }

            var paraAttribute = wbcParameters[name];
            var nameResults = wbcResult.Categories.FirstOrDefault(n => n.Type == paraAttribute.Type);
            if (nameResults == null)
            {
                nameResults = new AnalyzerThirdPartyScanningCellCategory();
                nameResults.Type = paraAttribute.Type;
                wbcResult.Categories.Add(nameResults);
            }

            switch (paraAttribute.ValueType)
            {
                // A Flag value creates the category if needed but stores nothing, and the name
                // still counts as handled.
                case FlagType:
                    break;
                case "Count":
                    nameResults.Measurement.Count = value;
                    break;
                case PercentType:
                    nameResults.Measurement.Percentage = ToDoubleWithInvariantCulture(value);
                    break;
                case AbsType:
                    nameResults.Measurement.Abs = value;
                    nameResults.Measurement.AbsUnit = unit;
                    break;
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Encodes the reply to a list of scanning responses into msg. It writes MSH and MSA, then
        /// either ERR when no response is OK, or QRD and QRF followed, for each OK response, by
        /// PID, ORC, OBR and OBX segments for parameters, alerts, histograms and scattergrams. All
        /// segments are collected in a local list and handed to TryAddSegments only after every one
        /// is built, so an early false return leaves that list unsent. A value that is not a
        /// response list, or a null msg, throws ArgumentNullException.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.StartsWith(System.String)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormattingMethods", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Double.TryParse(System.String,System.Globalization.NumberStyles,System.IFormatProvider,System.Double@)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "tryRes", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "ctrlId", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = "msgCtrlId", Justification = "Reviewed.")]
        private bool ToMessageAnalyzerResponse(object value, LisMessage msg)
        {
            var responses = value as List<AnalyzerThirdPartyScanningResponse>;
            if (responses == null)
            {
                throw new ArgumentNullException("value");
            }

            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            // The first response supplies the acknowledged control ID, the query time and both
            // side names for the whole reply. An empty list makes this indexer throw, and a null
            // first entry throws ArgumentException.
            var responsefirst = responses[0];
            if (responsefirst == null)
            {
                throw new ArgumentException("responsefirst");
            }

            bool isSuccess = false;
            // The reply is positive when at least one response is OK; the remaining responses that
            // are not OK are then only left out of the per-sample part.
            bool isAllOk = responses.Any(n => n.IsOK);
            HemaMsh msh = null;
            HemaQrd qrd = null;
            HemaQrf qrf = null;
            bool tryRes = false;
            HemaPid pid = null;
            HemaObr obr = null;
            try
            {
                string ackCtrlId = responsefirst.AckCtrlID;
                var queryTime = responsefirst.QueryTime;
                var now = DateTimeHelper.Now;
                var nowUTC = now.ToUniversalTime();
                // The new control ID is built from the current time converted to UTC with
                // msgCtrlIdFormat, so two replies within the same millisecond get the same ID.
                string msgCtrlId = nowUTC.ToString(msgCtrlIdFormat);
                List<ILisMsgSegment> segments = new List<ILisMsgSegment>();
                // A positive reply uses the ORF/R04 message type and a negative one uses ACK/R02;
                // both are sent with processing ID "P".
                string[] msgType = isAllOk ? analyzerResponseMsgType : analyzerAckMsgType;
                msh = EncodeMsh(msg, msgCtrlId, responsefirst.LisName, responsefirst.InstrumentName, msgType, "P");
                if (msh == null)
                {
                    return false;
                }

                segments.Add(msh);

                // The MSA segment echoes the control ID of the query being answered, with
                // AckCodeAA for a positive reply and AckCodeAR for a negative one.
                var msa = new HemaMsgAck(msg);
                msa.AckCode = isAllOk ? AckCodeAA : AckCodeAR;
                msa.MsgId = ackCtrlId;
                segments.Add(msa);
                if (!isAllOk)
                {
                    HemaErr err = EncodeDefaultHemaErr(msg);
                    segments.Add(err);
                }
                else
                {
                    // The QRD patient list includes every response, OK or not; an empty patient ID
                    // is sent as the quoted empty marker so the position in the '~' list is kept.
                    var sampleIds = responses.Select(n => string.IsNullOrEmpty(n.PatientInfo.PatientID) ? SampleMessageEmpty : n.PatientInfo.PatientID);
                    // Each sample is sent as "SampleID&ScanningMode", for example "S1&CBC", which
                    // is the entry layout ParseQrd splits on '&' or '^'.
                    var scanningPair = responses.Select(n => JoinStrings('&', n.SampleInfo.SampleID, n.ScanningMode));
                    var queryTimeString = queryTime.ToString(dateTimeFormat);
                    // The query time is written with dateTimeFormat, fourteen digits from year to
                    // second, and the quoted empty marker fills QRD field 10.
                    qrd = EncodeQrd(msg, queryTimeString, ackCtrlId, sampleIds, SampleMessageRequestInfo, scanningPair, SampleMessageEmpty);
                    if (qrd == null)
                    {
                        return false;
                    }

                    segments.Add(qrd);
                    qrf = EncodeQrf(msg);
                    if (qrf == null)
                    {
                        return false;
                    }

                    segments.Add(qrf);

                    // PID and OBR share setIDPid, which counts OK responses from 1; setIDObx
                    // counts OBX segments across the whole message and is never reset per sample.
                    var setIDPid = 1;
                    var setIDObx = 1;
                    foreach (var response in responses)
                    {
                        // Responses that are not OK get no PID, ORC, OBR or OBX segments, and
                        // setIDPid is not advanced for them.
                        if (response.IsOK)
                        {
                            var patientInfo = response.PatientInfo;
                            pid = EncodePid(msg, setIDPid, patientInfo);
                            if (pid == null)
                            {
                                return false;
                            }

                            segments.Add(pid);

                            // Every ORC carries the UpdateSample order control code; CreateSample
                            // is not used in this path.
                            var orc = EncodeOrc(msg, UpdateSample);
                            if (orc == null)
                            {
                                return false;
                            }

                            segments.Add(orc);

                            // Despite the variable name, the value is the sample time, written
                            // into OBR field 7 with dateTimeFormat, or left out when the sample
                            // has no time.
                            var patientClass = response.SampleInfo.SampleTime;
                            var patientClassString = patientClass == null ? string.Empty : patientClass.Value.ToString(dateTimeFormat);
                            obr = EncodeObr(msg, setIDPid, response.SampleInfo.SampleID, response.ScanningMode, patientClassString, string.Empty);
                            if (obr == null)
                            {
                                return false;
                            }

                            segments.Add(obr);

                            foreach (var param in response.Parameters)
                            {
                                var defKey = param.Name;
                                // CheckAndGetParamCodes comes from the base class and may return
                                // several code elements for one parameter; each gets its own OBX
                                // with the same value and unit.
                                var codeElements = CheckAndGetParamCodes(defKey);
                                var unitInfo = UnitConvertInfoCollection.Instance.GetConvertInfo(defKey, param.Unit);
                                // Values are formatted with invariant culture using the unit
                                // conversion info for the parameter name and unit, so decimal
                                // separators do not depend on the machine's locale.
                                var presentationvalue = ParamObject.FormatParamValueWithInvariantCulture(unitInfo, param.Result);
                                var presentationlow = ParamObject.FormatParamValueWithInvariantCulture(unitInfo, param.Low);
                                var presentationhigh = ParamObject.FormatParamValueWithInvariantCulture(unitInfo, param.High);

                                foreach (var element in codeElements)
                                {
                                    // The unit goes through ToProtocolUnit, so a parameter unit of
                                    // "10^9/L" is sent as "10^9 cells/l"; a null unit would throw
                                    // there.
                                    AddOBXSegment(msg, segments, ref setIDObx, DataTypeST, element, new string[] { presentationvalue }, ToProtocolUnit(param.Unit), string.Empty, new string[0], new string[0]);
                                }
                            }

                            // The alert OBX is written only when encodeSys defines an element
                            // under "WARNINGS" and the response has expand info; its value is the
                            // newline-separated alert text from GetAlertString.
                            if (encodeSys.Alerts[warnings] != null && response.ThirdPartyScanningExpandInfo != null)
                            {
                                AddOBXSegment(msg, segments, ref setIDObx, DataTypeST, encodeSys.Alerts[warnings], new string[] { GetAlertString(response.ThirdPartyScanningExpandInfo.OrderedFlagAlerts) }, string.Empty, string.Empty, new string[0], new string[0]);
                            }

                            // Graph OBX segments follow the parameters in a fixed order: RBC
                            // histogram, PLT histogram, then the Diff, Baso, Ret, Nrbc and Wnb
                            // scattergrams. Each is skipped when its data is missing.
                            var graph = response.Graph;
                            AddHistogramOBXSegments(graph.RbcHist, HistType.Rbc, msg, segments, ref setIDObx, 
                                attributeHistRbcHemaId, attributeHistRbcHemaXaxis, attributeHistRbcHemaYaxis, attributeHistRbcHemaMarkers, attributeHistRbcHemaData);
                            AddHistogramOBXSegments(graph.PltHist, HistType.Plt, msg, segments, ref setIDObx,
                                attributeHistPltHemaId, attributeHistPltHemaXaxis, attributeHistPltHemaYaxis, attributeHistPltHemaMarkers, attributeHistPltHemaData);
                            var diffScatter = graph.DiffScatter;
                            // Every scattergram is sent with the same Fsc, Ssc, Fl dimension list,
                            // which fixes both the axis OBX text and the byte order within each
                            // point.
                            AddScatterOBXSegments(diffScatter, new DimensionType[] { DimensionType.Fsc, DimensionType.Ssc, DimensionType.Fl }, DataName.Diff, msg, segments, ref setIDObx, 
                                attributeDiffScatterId, attributeDiffScatterAx, attributeDiffScatterFsc, attributeDiffScatterSsc, attributeDiffScatterFL, attributeDiffScatterFLog, attributeDiffScatterPt);
                            var basoScatter = graph.BasoScatter;
                            AddScatterOBXSegments(basoScatter, new DimensionType[] { DimensionType.Fsc, DimensionType.Ssc, DimensionType.Fl }, DataName.Baso, msg, segments, ref setIDObx,
                                attributeBasoScatterId, attributeBasoScatterAx, attributeBasoScatterFsc, attributeBasoScatterSsc, attributeBasoScatterFL, attributeBasoScatterFLog, attributeBasoScatterPt);
                            var retScatter = graph.RetScatter;
                            AddScatterOBXSegments(retScatter, new DimensionType[] { DimensionType.Fsc, DimensionType.Ssc, DimensionType.Fl }, DataName.Ret, msg, segments, ref setIDObx,
                                attributeRetScatterId, attributeRetScatterAx, attributeRetScatterFsc, attributeRetScatterSsc, attributeRetScatterFL, attributeRetScatterFLog, attributeRetScatterPt);
                            var nrbcScatter = graph.NrbcScatter;
                            AddScatterOBXSegments(nrbcScatter, new DimensionType[] { DimensionType.Fsc, DimensionType.Ssc, DimensionType.Fl }, DataName.Nrbc, msg, segments, ref setIDObx, 
                                attributeNrbcScatterId, attributeNrbcScatterAx, attributeNrbcScatterFsc, attributeNrbcScatterSsc, attributeNrbcScatterFL, attributeNrbcScatterFLog, attributeNrbcScatterPt);
                            var wnbScatter = graph.WnbScatter;
                            AddScatterOBXSegments(wnbScatter, new DimensionType[] { DimensionType.Fsc, DimensionType.Ssc, DimensionType.Fl }, DataName.Wnb, msg, segments, ref setIDObx, 
                                attributeWnbScatterId, attributeWnbScatterAx, attributeWnbScatterFsc, attributeWnbScatterSsc, attributeWnbScatterFL, attributeWnbScatterFLog, attributeWnbScatterPt);

                            setIDPid++;
                        }
                    }
                }

                // TryAddSegments is a base class method; when it fails, the reply is logged and
                // false is returned even though all segments were built.
                tryRes = TryAddSegments(msg, segments);
                if (!tryRes)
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
                        Logger,
                        "HL7HemaLisObjectConvertor.ToMessageAnalyzerResponse:fail, value is {0}, msg is {1}, msh is {2}, addSegmentRes is {3}, isSuccess is {4}.",
                        value,
                        msg,
                        msh,
                        tryRes,
                        isSuccess);
                }
            }
        }

        /// <summary>
        /// Builds one text from a list of alerts, with duplicates removed by Distinct and each
        /// alert turned into its resource text through AbnormalAlertHelper and ResManager. Texts
        /// are separated by Environment.NewLine. A null list gives an empty string, and alerts
        /// whose text is empty are left out.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", MessageId = "int", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed.")]
        public string GetAlertString(List<AbnormalAlert> alerts)
        {
            if (alerts == null)
            {
                return string.Empty;
            }
            
            var alertStrBuilder = new StringBuilder();
            var newAlerts = alerts.Distinct().ToList();
            for (int i = 0; i < newAlerts.Count(); i++)
            {
                var alert = newAlerts[i];
                var strAlert = ResManager.GetStrOrId(AbnormalAlertHelper.GetIds(alert));
                if (!string.IsNullOrEmpty(strAlert))
                {
                    alertStrBuilder.Append(strAlert);
                    // The newline is appended after every non-empty text except the one at the
                    // last index of the distinct list, so the separator depends on the position in
                    // the list and not on whether later texts are empty.
                    if (i != newAlerts.Count - 1)
                    {
                        alertStrBuilder.Append(Environment.NewLine);
                    }
                }
            }

            return alertStrBuilder.ToString();
        }

        /// <summary>
        /// Attaches image files stored next to a received LIS file to a parsed result. The folder
        /// is "ImDt", then the LIS file's name without extension, then the sample ID and protocol
        /// mode joined by '^'. Top-level "*.jpeg" files there are sorted by the part of the file
        /// name before the first '#'. The method returns quietly when the result is null, or the
        /// file, the folder or any image is missing.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.IO.File.Exists(System.String)", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        [SuppressMessage("Microsoft.Design", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Reviewed.")]
        private void CombineImgToAnalyzerScanningResult(
            AnalyzerThirdPartyScanningResult result,
            string lisfilepath)
        {
            if (result == null)
            {
                return;
            }

            // File.Exists returns false for a null or empty path, so the caller's own emptiness
            // check is not the only guard.
            if (!File.Exists(lisfilepath))
            {
                return;
            }

            var lisfileinfo = new FileInfo(lisfilepath);
            var lisfilenamewithoutextension = Path.GetFileNameWithoutExtension(lisfileinfo.Name);
            string imageRootPath = Path.Combine(lisfileinfo.DirectoryName, "ImDt", lisfilenamewithoutextension);
            // For a LIS file "C:\lis\R1.hl7", sample "S12" and sample mode "HemaC", the folder
            // searched is "C:\lis\ImDt\R1\S12^CBC"; any other sample mode gives an empty mode
            // part, "S12^".
            string resultImageRootPath = Path.Combine(imageRootPath, string.Format("{0}{1}{2}", result.SampleInfo.SampleID, '^', ToProtocolHemaAnalyzeMode(result.ThirdPartyScanningSampleMode)));
            if (!Directory.Exists(resultImageRootPath))
            {
                return;
            }

            var datas = Directory.GetFiles(resultImageRootPath, string.Format("*.{0}", "jpeg"), SearchOption.TopDirectoryOnly);
            if (datas.Length == 0)
            {
                return;
            }

            foreach (var item in datas)
            {
                try
                {
                    var fileInfo = new FileInfo(item);
                    // Only the text before the first '#' identifies the image, so
                    // "M_WBC_LYM#3.jpeg" gives "M_WBC_LYM", while a name without '#', such as
                    // "F_FR.jpeg", keeps its extension and matches nothing.
                    var autualFileName = fileInfo.Name.Split(new char[] { ImgSplitChar }).FirstOrDefault();
                    // A WBC parameter name attaches the image to the category with that
                    // parameter's Type; when no OBX created that category, the image is dropped.
                    if (!string.IsNullOrEmpty(autualFileName) && wbcParameters.ContainsKey(autualFileName))
                    {
                        var paramAttribute = wbcParameters[autualFileName];
                        var wbcmophology = result.ThirdPartyScanningWbcResult.Categories.FirstOrDefault(n => n.Type == paramAttribute.Type);
                        if (wbcmophology != null)
                        {
                            wbcmophology.Images.Add(new ThirdPartyScanningFrameImage(fileInfo.DirectoryName, item));
                        }                        
                    }
                    else if (autualFileName == RbcPltImgId)
                    {
                        result.ThirdPartyScanningRbcpltResultImages.Add(new ThirdPartyScanningFrameImage(fileInfo.DirectoryName, item));
                    }
                    else if (autualFileName == OtherImgId)
                    {
                        result.ThirdPartyScanningOtherResultImages.Add(new ThirdPartyScanningFrameImage(fileInfo.DirectoryName, item));
                    }
                }
                catch (Exception e)
                {
                    // A failure on one file is logged and the loop continues with the next file;
                    // only exceptions that ExceptionHelper marks as critical are rethrown.
                    Quavito.Hematology.Logger.GenericLogger<Quavito.Hematology.Logger.ExceptionLogger>.RecordInfo(e);
                    if (ExceptionHelper.IsCritialException(e))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Request info written into QRD field 9 of a positive reply, joined as "ORD~DEM".
        /// </summary>
        private readonly string[] SampleMessageRequestInfo = new string[] { "ORD", "DEM" };
        private const string WbcCategory = "WbcCategory";
        private const string CountType = "Count";
        private const string PercentType = "Percent";
        private const string AbsType = "Abs";
        private const string FlagType = "Flag";
        /// <summary>
        /// Graph attribute strings for each scattergram type, built by the base
        /// GenerateInternalGraphAttributeName from a graph prefix and an element name;
        /// GenerateGraphAttributeName later splits them back into the category used for the
        /// encodeSys lookup and the element name. The element names of the form "ID_..." sit in the
        /// same element set as the "ID_" plus cell group names used for point data.
        /// </summary>
        protected static string attributeDiffScatterId = LisObjectConvertorBase.GenerateInternalGraphAttributeName("Diff", "Id");
        protected static string attributeDiffScatterAx = LisObjectConvertorBase.GenerateInternalGraphAttributeName("Diff", "ID_AXS");
        protected static string attributeDiffScatterFsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("Diff", "ID_AX_FSC");
        protected static string attributeDiffScatterSsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("Diff", "ID_AX_SSC");
        protected static string attributeDiffScatterFL = LisObjectConvertorBase.GenerateInternalGraphAttributeName("Diff", "ID_AX_FL");
        protected static string attributeDiffScatterFLog = LisObjectConvertorBase.GenerateInternalGraphAttributeName("Diff", "ID_AX_FSCLOG");
        protected static string attributeDiffScatterPt = LisObjectConvertorBase.GenerateInternalGraphAttributeName("Diff", "ID_PT");
        protected static string attributeBasoScatterId = LisObjectConvertorBase.GenerateInternalGraphAttributeName("BASO", "Id");
        protected static string attributeBasoScatterAx = LisObjectConvertorBase.GenerateInternalGraphAttributeName("BASO", "ID_AXS");
        protected static string attributeBasoScatterFsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("BASO", "ID_AX_FSC");
        protected static string attributeBasoScatterSsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("BASO", "ID_AX_SSC");
        protected static string attributeBasoScatterFL = LisObjectConvertorBase.GenerateInternalGraphAttributeName("BASO", "ID_AX_FL");
        protected static string attributeBasoScatterFLog = LisObjectConvertorBase.GenerateInternalGraphAttributeName("BASO", "ID_AX_FSCLOG");
        protected static string attributeBasoScatterPt = LisObjectConvertorBase.GenerateInternalGraphAttributeName("BASO", "ID_PT");
        protected static string attributeRetScatterId = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RET", "Id");
        protected static string attributeRetScatterAx = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RET", "ID_AXS");
        protected static string attributeRetScatterFsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RET", "ID_AX_FSC");
        protected static string attributeRetScatterSsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RET", "ID_AX_SSC");
        protected static string attributeRetScatterFL = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RET", "ID_AX_FL");
        protected static string attributeRetScatterFLog = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RET", "ID_AX_FSCLOG");
        protected static string attributeRetScatterPt = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RET", "ID_PT");
        protected static string attributeNrbcScatterId = LisObjectConvertorBase.GenerateInternalGraphAttributeName("NRBC", "Id");
        protected static string attributeNrbcScatterAx = LisObjectConvertorBase.GenerateInternalGraphAttributeName("NRBC", "ID_AXS");
        protected static string attributeNrbcScatterFsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("NRBC", "ID_AX_FSC");
        protected static string attributeNrbcScatterSsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("NRBC", "ID_AX_SSC");
        protected static string attributeNrbcScatterFL = LisObjectConvertorBase.GenerateInternalGraphAttributeName("NRBC", "ID_AX_FL");
        protected static string attributeNrbcScatterFLog = LisObjectConvertorBase.GenerateInternalGraphAttributeName("NRBC", "ID_AX_FSCLOG");
        protected static string attributeNrbcScatterPt = LisObjectConvertorBase.GenerateInternalGraphAttributeName("NRBC", "ID_PT");
        protected static string attributePltOScatterId = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PltO", "Id");
        protected static string attributePltOScatterAx = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PltO", "ID_AXS");
        protected static string attributePltOScatterFsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PltO", "ID_AX_FSC");
        protected static string attributePltOScatterSsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PltO", "ID_AX_SSC");
        protected static string attributePltOScatterFL = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PltO", "ID_AX_FL");
        protected static string attributePltOScatterFLog = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PltO", "ID_AX_FSCLOG");
        protected static string attributePltOScatterPt = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PltO", "ID_PT");
        protected static string attributeWnbScatterId = LisObjectConvertorBase.GenerateInternalGraphAttributeName("WNB", "Id");
        protected static string attributeWnbScatterAx = LisObjectConvertorBase.GenerateInternalGraphAttributeName("WNB", "ID_AXS");
        protected static string attributeWnbScatterFsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("WNB", "ID_AX_FSC");
        protected static string attributeWnbScatterSsc = LisObjectConvertorBase.GenerateInternalGraphAttributeName("WNB", "ID_AX_SSC");
        protected static string attributeWnbScatterFL = LisObjectConvertorBase.GenerateInternalGraphAttributeName("WNB", "ID_AX_FL");
        protected static string attributeWnbScatterFLog = LisObjectConvertorBase.GenerateInternalGraphAttributeName("WNB", "ID_AX_FSCLOG");
        protected static string attributeWnbScatterPt = LisObjectConvertorBase.GenerateInternalGraphAttributeName("WNB", "ID_PT");
        /// <summary>
        /// Graph attribute strings for the RBC and PLT histograms, in the order
        /// AddHistogramOBXSegments uses them: ID, x axis, y axis, markers and pixel data.
        /// </summary>
        protected static string attributeHistRbcHemaId = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RBC", "Id");
        protected static string attributeHistRbcHemaXaxis = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RBC", "Xaxis");
        protected static string attributeHistRbcHemaYaxis = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RBC", "Yaxis");
        protected static string attributeHistRbcHemaMarkers = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RBC", "Markers");
        protected static string attributeHistRbcHemaData = LisObjectConvertorBase.GenerateInternalGraphAttributeName("RBC", "Data");
        protected static string attributeHistPltHemaId = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PLT", "Id");
        protected static string attributeHistPltHemaXaxis = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PLT", "Xaxis");
        protected static string attributeHistPltHemaYaxis = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PLT", "Yaxis");
        protected static string attributeHistPltHemaMarkers = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PLT", "Markers");
        protected static string attributeHistPltHemaData = LisObjectConvertorBase.GenerateInternalGraphAttributeName("PLT", "Data");
        /// <summary>
        /// Each attributed constant below is one inbound OBX name; its string value is the table
        /// key built by InitParameters, Category chooses the table, Type names the category or
        /// morphology entry it fills, and ValueType tells the reader which property gets the value.
        /// Adding a constant with this attribute is enough to make a new name readable.
        /// </summary>
        [HemaProtocolParam(Category = WbcCategory, Type = "Leukocytes", ValueType = CountType)]
        private const string M_WBC = "M_WBC";
        [HemaProtocolParam(Category = WbcCategory, Type = "Leukocytes", ValueType = PercentType)]
        private const string M_WBC_Percent = "M_WBC%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Leukocytes", ValueType = AbsType)]
        private const string M_WBC_ABS = "M_WBC_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Basophils", ValueType = CountType)]
        private const string M_WBC_BAS = "M_WBC_BAS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Basophils", ValueType = PercentType)]
        private const string M_WBC_BAS_Percent = "M_WBC_BAS%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Basophils", ValueType = AbsType)]
        private const string M_WBC_BAS_ABS = "M_WBC_BAS_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Eosinophils", ValueType = CountType)]
        private const string M_WBC_EOS = "M_WBC_EOS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Eosinophils", ValueType = PercentType)]
        private const string M_WBC_EOS_Percent = "M_WBC_EOS%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Eosinophils", ValueType = AbsType)]
        private const string M_WBC_EOS_ABS = "M_WBC_EOS_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Promyelocytes", ValueType = CountType)]
        private const string M_WBC_PROMYEL = "M_WBC_PROMYEL";
        [HemaProtocolParam(Category = WbcCategory, Type = "Promyelocytes", ValueType = PercentType)]
        private const string M_WBC_PROMYEL_Percent = "M_WBC_PROMYEL%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Promyelocytes", ValueType = AbsType)]
        private const string M_WBC_PROMYEL_ABS = "M_WBC_PROMYEL_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Myelocytes", ValueType = CountType)]
        private const string M_WBC_MYEL = "M_WBC_MYEL";
        [HemaProtocolParam(Category = WbcCategory, Type = "Myelocytes", ValueType = PercentType)]
        private const string M_WBC_MYEL_Percent = "M_WBC_MYEL%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Myelocytes", ValueType = AbsType)]
        private const string M_WBC_MYEL_ABS = "M_WBC_MYEL_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Metamyelocytes", ValueType = CountType)]
        private const string M_WBC_METAMYEL = "M_WBC_METAMYEL";
        [HemaProtocolParam(Category = WbcCategory, Type = "Metamyelocytes", ValueType = PercentType)]
        private const string M_WBC_METAMYEL_Percent = "M_WBC_METAMYEL%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Metamyelocytes", ValueType = AbsType)]
        private const string M_WBC_METAMYEL_ABS = "M_WBC_METAMYEL_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "BandNeutrophils", ValueType = CountType)]
        private const string M_WBC_BANDNEU = "M_WBC_BANDNEU";
        [HemaProtocolParam(Category = WbcCategory, Type = "BandNeutrophils", ValueType = PercentType)]
        private const string M_WBC_BANDNEU_Percent = "M_WBC_BANDNEU%";
        [HemaProtocolParam(Category = WbcCategory, Type = "BandNeutrophils", ValueType = AbsType)]
        private const string M_WBC_BANDNEU_ABS = "M_WBC_BANDNEU_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "SegmentedNeutrophils", ValueType = CountType)]
        private const string M_WBC_SEGNEU = "M_WBC_SEGNEU";
        [HemaProtocolParam(Category = WbcCategory, Type = "SegmentedNeutrophils", ValueType = PercentType)]
        private const string M_WBC_SEGNEU_Percent = "M_WBC_SEGNEU%";
        [HemaProtocolParam(Category = WbcCategory, Type = "SegmentedNeutrophils", ValueType = AbsType)]
        private const string M_WBC_SEGNEU_ABS = "M_WBC_SEGNEU_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Lymphocytes", ValueType = CountType)]
        private const string M_WBC_LYM = "M_WBC_LYM";
        [HemaProtocolParam(Category = WbcCategory, Type = "Lymphocytes", ValueType = PercentType)]
        private const string M_WBC_LYM_Percent = "M_WBC_LYM%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Lymphocytes", ValueType = AbsType)]
        private const string M_WBC_LYM_ABS = "M_WBC_LYM_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Monocytes", ValueType = CountType)]
        private const string M_WBC_MON = "M_WBC_MON";
        [HemaProtocolParam(Category = WbcCategory, Type = "Monocytes", ValueType = PercentType)]
        private const string M_WBC_MON_Percent = "M_WBC_MON%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Monocytes", ValueType = AbsType)]
        private const string M_WBC_MON_ABS = "M_WBC_MON_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "PlasmaCells", ValueType = CountType)]
        private const string M_WBC_PLASM = "M_WBC_PLASM";
        [HemaProtocolParam(Category = WbcCategory, Type = "PlasmaCells", ValueType = PercentType)]
        private const string M_WBC_PLASM_Percent = "M_WBC_PLASM%";
        [HemaProtocolParam(Category = WbcCategory, Type = "PlasmaCells", ValueType = AbsType)]
        private const string M_WBC_PLASM_ABS = "M_WBC_PLASM_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "ReactiveLymphocytes", ValueType = CountType)]
        private const string M_WBC_REACTLYM = "M_WBC_REACTLYM";
        [HemaProtocolParam(Category = WbcCategory, Type = "ReactiveLymphocytes", ValueType = PercentType)]
        private const string M_WBC_REACTLYM_Percent = "M_WBC_REACTLYM%";
        [HemaProtocolParam(Category = WbcCategory, Type = "ReactiveLymphocytes", ValueType = AbsType)]
        private const string M_WBC_REACTLYM_ABS = "M_WBC_REACTLYM_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "LargeGranularLymphocytes", ValueType = CountType)]
        private const string M_WBC_GRANLYM = "M_WBC_GRANLYM";
        [HemaProtocolParam(Category = WbcCategory, Type = "LargeGranularLymphocytes", ValueType = PercentType)]
        private const string M_WBC_GRANLYM_Percent = "M_WBC_GRANLYM%";
        [HemaProtocolParam(Category = WbcCategory, Type = "LargeGranularLymphocytes", ValueType = AbsType)]
        private const string M_WBC_GRANLYM_ABS = "M_WBC_GRANLYM_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Prolymphocytes", ValueType = CountType)]
        private const string M_WBC_PROLYM = "M_WBC_PROLYM";
        [HemaProtocolParam(Category = WbcCategory, Type = "Prolymphocytes", ValueType = PercentType)]
        private const string M_WBC_PROLYM_Percent = "M_WBC_PROLYM%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Prolymphocytes", ValueType = AbsType)]
        private const string M_WBC_PROLYM_ABS = "M_WBC_PROLYM_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "AtypicalLymphocytes", ValueType = CountType)]
        private const string M_WBC_ALYM = "M_WBC_ALYM";
        [HemaProtocolParam(Category = WbcCategory, Type = "AtypicalLymphocytes", ValueType = PercentType)]
        private const string M_WBC_ALYM_Percent = "M_WBC_ALYM%";
        [HemaProtocolParam(Category = WbcCategory, Type = "AtypicalLymphocytes", ValueType = AbsType)]
        private const string M_WBC_ALYM_ABS = "M_WBC_ALYM_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Blasts", ValueType = CountType)]
        private const string M_WBC_BLAST = "M_WBC_BLAST";
        [HemaProtocolParam(Category = WbcCategory, Type = "Blasts", ValueType = PercentType)]
        private const string M_WBC_BLAST_Percent = "M_WBC_BLAST%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Blasts", ValueType = AbsType)]
        private const string M_WBC_BLAST_ABS = "M_WBC_BLAST_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "SezaryCells", ValueType = CountType)]
        private const string M_WBC_SEZ = "M_WBC_SEZ";
        [HemaProtocolParam(Category = WbcCategory, Type = "SezaryCells", ValueType = PercentType)]
        private const string M_WBC_SEZ_Percent = "M_WBC_SEZ%";
        [HemaProtocolParam(Category = WbcCategory, Type = "SezaryCells", ValueType = AbsType)]
        private const string M_WBC_SEZ_ABS = "M_WBC_SEZ_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "HairyCells", ValueType = CountType)]
        private const string M_WBC_HAIR = "M_WBC_HAIR";
        [HemaProtocolParam(Category = WbcCategory, Type = "HairyCells", ValueType = PercentType)]
        private const string M_WBC_HAIR_Percent = "M_WBC_HAIR%";
        [HemaProtocolParam(Category = WbcCategory, Type = "HairyCells", ValueType = AbsType)]
        private const string M_WBC_HAIR_ABS = "M_WBC_HAIR_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "WbcUnknown", ValueType = CountType)]
        private const string M_WBC_UNK = "M_WBC_UNK";
        [HemaProtocolParam(Category = WbcCategory, Type = "WbcUnknown", ValueType = PercentType)]
        private const string M_WBC_UNK_Percent = "M_WBC_UNK%";
        [HemaProtocolParam(Category = WbcCategory, Type = "WbcUnknown", ValueType = AbsType)]
        private const string M_WBC_UNK_ABS = "M_WBC_UNK_ABS";
        /// <summary>
        /// Artefacts, smudge cells, erythroblasts and the platelet-related entries below are in the
        /// WBC table, so their values land in WBC categories and their images attach there too.
        /// </summary>
        [HemaProtocolParam(Category = WbcCategory, Type = "Artefacts", ValueType = CountType)]
        private const string M_ARTEFACTS = "M_ARTEFACTS";
        [HemaProtocolParam(Category = WbcCategory, Type = "Artefacts", ValueType = PercentType)]
        private const string M_ARTEFACTS_Percent = "M_ARTEFACTS%";
        [HemaProtocolParam(Category = WbcCategory, Type = "SmudgeCells", ValueType = CountType)]
        private const string M_SMUDGECELLS = "M_SMUDGECELLS";
        [HemaProtocolParam(Category = WbcCategory, Type = "SmudgeCells", ValueType = PercentType)]
        private const string M_SMUDGECELLS_Percent = "M_SMUDGECELLS%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Erythroblasts", ValueType = CountType)]
        private const string M_NRBC = "M_NRBC";
        [HemaProtocolParam(Category = WbcCategory, Type = "Erythroblasts", ValueType = PercentType)]
        private const string M_NRBC_Percent = "M_NRBC%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Erythroblasts", ValueType = AbsType)]
        private const string M_NRBC_ABS = "M_NRBC_ABS";
        [HemaProtocolParam(Category = WbcCategory, Type = "GiantPlatelets", ValueType = CountType)]
        private const string M_GIANTPLT = "M_GIANTPLT";
        [HemaProtocolParam(Category = WbcCategory, Type = "GiantPlatelets", ValueType = PercentType)]
        private const string M_GIANTPLT_Percent = "M_GIANTPLT%";
        [HemaProtocolParam(Category = WbcCategory, Type = "PlateletsAggregations", ValueType = CountType)]
        private const string M_PLTAGGR = "M_PLTAGGR";
        [HemaProtocolParam(Category = WbcCategory, Type = "PlateletsAggregations", ValueType = PercentType)]
        private const string M_PLTAGGR_Percent = "M_PLTAGGR%";
        [HemaProtocolParam(Category = WbcCategory, Type = "Megakaryocytes", ValueType = CountType)]
        private const string M_MEGAKARYO = "M_MEGAKARYO";
        [HemaProtocolParam(Category = WbcCategory, Type = "Megakaryocytes", ValueType = PercentType)]
        private const string M_MEGAKARYO_Percent = "M_MEGAKARYO%";
        /// <summary>
        /// Category and Type names for the RBC attribute table; ReadRbcAttrOBX switches on RbcCount
        /// and RbcPj, so these constants and the switch cases must stay equal.
        /// </summary>
        private const string RbcAttribute = "RbcAttribute";
        private const string RbcCategory = "RbcCategory";
        private const string RbcCount = "RbcCount";
        private const string RbcPj = "RbcPj";
        [HemaProtocolParam(Category = RbcAttribute, Type = RbcCount, ValueType = CountType)]
        private const string M_RBC = "M_RBC";
        [HemaProtocolParam(Category = RbcAttribute, Type = RbcPj, ValueType = CountType)]
        private const string M_RBC_PJ = "M_RBC_PJ";
        /// <summary>
        /// RBC morphology names; the _C, % and _F suffixes select the Count, Percent and Flag
        /// values of one morphology entry.
        /// </summary>
        [HemaProtocolParam(Category = RbcCategory, Type = "Anisocytosis", ValueType = CountType)]
        private const string M_RBC_ANISO_C = "M_RBC_ANISO_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Anisocytosis", ValueType = PercentType)]
        private const string M_RBC_ANISO_Percent = "M_RBC_ANISO%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Anisocytosis", ValueType = FlagType)]
        private const string M_RBC_ANISO_F = "M_RBC_ANISO_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Microcytosis", ValueType = CountType)]
        private const string M_RBC_MICRO_C = "M_RBC_MICRO_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Microcytosis", ValueType = PercentType)]
        private const string M_RBC_MICRO_Percent = "M_RBC_MICRO%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Microcytosis", ValueType = FlagType)]
        private const string M_RBC_MICRO_F = "M_RBC_MICRO_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Macrocytosis", ValueType = CountType)]
        private const string M_RBC_MACRO_C = "M_RBC_MACRO_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Macrocytosis", ValueType = PercentType)]
        private const string M_RBC_MACRO_Percent = "M_RBC_MACRO%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Macrocytosis", ValueType = FlagType)]
        private const string M_RBC_MACRO_F = "M_RBC_MACRO_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "RBCNormalSize", ValueType = CountType)]
        private const string M_RBC_SZ_NORM_C = "M_RBC_SZ_NORM_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "RBCNormalSize", ValueType = PercentType)]
        private const string M_RBC_SZ_NORM_Percent = "M_RBC_SZ_NORM%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Polychromasia", ValueType = CountType)]
        private const string M_RBC_POLY_C = "M_RBC_POLY_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Polychromasia", ValueType = PercentType)]
        private const string M_RBC_POLY_Percent = "M_RBC_POLY%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Polychromasia", ValueType = FlagType)]
        private const string M_RBC_POLY_F = "M_RBC_POLY_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Hypochromasia", ValueType = CountType)]
        private const string M_RBC_HYPO_C = "M_RBC_HYPO_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Hypochromasia", ValueType = PercentType)]
        private const string M_RBC_HYPO_Percent = "M_RBC_HYPO%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Hypochromasia", ValueType = FlagType)]
        private const string M_RBC_HYPO_F = "M_RBC_HYPO_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Hyperchromasia", ValueType = CountType)]
        private const string M_RBC_HYPER_C = "M_RBC_HYPER_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Hyperchromasia", ValueType = PercentType)]
        private const string M_RBC_HYPER_Percent = "M_RBC_HYPER%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Hyperchromasia", ValueType = FlagType)]
        private const string M_RBC_HYPER_F = "M_RBC_HYPER_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "RBCNormochromic", ValueType = CountType)]
        private const string M_RBC_CLR_NORM_C = "M_RBC_CLR_NORM_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "RBCNormochromic", ValueType = PercentType)]
        private const string M_RBC_CLR_NORM_Percent = "M_RBC_CLR_NORM%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Poikilocytes", ValueType = CountType)]
        private const string M_RBC_POIKIL_C = "M_RBC_POIKIL_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Poikilocytes", ValueType = PercentType)]
        private const string M_RBC_POIKIL_Percent = "M_RBC_POIKIL%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Poikilocytes", ValueType = FlagType)]
        private const string M_RBC_POIKIL_F = "M_RBC_POIKIL_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "TargetCells", ValueType = CountType)]
        private const string M_RBC_TARGET_C = "M_RBC_TARGET_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "TargetCells", ValueType = PercentType)]
        private const string M_RBC_TARGET_Percent = "M_RBC_TARGET%";
        [HemaProtocolParam(Category = RbcCategory, Type = "TargetCells", ValueType = FlagType)]
        private const string M_RBC_TARGET_F = "M_RBC_TARGET_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Schistocytes", ValueType = CountType)]
        private const string M_RBC_SCHIST_C = "M_RBC_SCHIST_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Schistocytes", ValueType = PercentType)]
        private const string M_RBC_SCHIST_Percent = "M_RBC_SCHIST%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Schistocytes", ValueType = FlagType)]
        private const string M_RBC_SCHIST_F = "M_RBC_SCHIST_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "HelmetCells", ValueType = CountType)]
        private const string M_RBC_HELMET_C = "M_RBC_HELMET_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "HelmetCells", ValueType = PercentType)]
        private const string M_RBC_HELMET_Percent = "M_RBC_HELMET%";
        [HemaProtocolParam(Category = RbcCategory, Type = "HelmetCells", ValueType = FlagType)]
        private const string M_RBC_HELMET_F = "M_RBC_HELMET_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "SickleCells", ValueType = CountType)]
        private const string M_RBC_SICKLE_C = "M_RBC_SICKLE_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "SickleCells", ValueType = PercentType)]
        private const string M_RBC_SICKLE_Percent = "M_RBC_SICKLE%";
        [HemaProtocolParam(Category = RbcCategory, Type = "SickleCells", ValueType = FlagType)]
        private const string M_RBC_SICKLE_F = "M_RBC_SICKLE_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Spherocytes", ValueType = CountType)]
        private const string M_RBC_SPHER_C = "M_RBC_SPHER_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Spherocytes", ValueType = PercentType)]
        private const string M_RBC_SPHER_Percent = "M_RBC_SPHER%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Spherocytes", ValueType = FlagType)]
        private const string M_RBC_SPHER_F = "M_RBC_SPHER_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Elliptocytes", ValueType = CountType)]
        private const string M_RBC_ELLIPT_C = "M_RBC_ELLIPT_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Elliptocytes", ValueType = PercentType)]
        private const string M_RBC_ELLIPT_Percent = "M_RBC_ELLIPT%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Elliptocytes", ValueType = FlagType)]
        private const string M_RBC_ELLIPT_F = "M_RBC_ELLIPT_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Ovalocytes", ValueType = CountType)]
        private const string M_RBC_OVAL_C = "M_RBC_OVAL_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Ovalocytes", ValueType = PercentType)]
        private const string M_RBC_OVAL_Percent = "M_RBC_OVAL%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Ovalocytes", ValueType = FlagType)]
        private const string M_RBC_OVAL_F = "M_RBC_OVAL_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "TeardropCells", ValueType = CountType)]
        private const string M_RBC_TEARDROP_C = "M_RBC_TEARDROP_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "TeardropCells", ValueType = PercentType)]
        private const string M_RBC_TEARDROP_Percent = "M_RBC_TEARDROP%";
        [HemaProtocolParam(Category = RbcCategory, Type = "TeardropCells", ValueType = FlagType)]
        private const string M_RBC_TEARDROP_F = "M_RBC_TEARDROP_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Stomatocytes", ValueType = CountType)]
        private const string M_RBC_STOMAT_C = "M_RBC_STOMAT_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Stomatocytes", ValueType = PercentType)]
        private const string M_RBC_STOMAT_Percent = "M_RBC_STOMAT%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Stomatocytes", ValueType = FlagType)]
        private const string M_RBC_STOMAT_F = "M_RBC_STOMAT_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Acanthocytes", ValueType = CountType)]
        private const string M_RBC_ACANTH_C = "M_RBC_ACANTH_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Acanthocytes", ValueType = PercentType)]
        private const string M_RBC_ACANTH_Percent = "M_RBC_ACANTH%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Acanthocytes", ValueType = FlagType)]
        private const string M_RBC_ACANTH_F = "M_RBC_ACANTH_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Echinocytes", ValueType = CountType)]
        private const string M_RBC_ECHIN_C = "M_RBC_ECHIN_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Echinocytes", ValueType = PercentType)]
        private const string M_RBC_ECHIN_Percent = "M_RBC_ECHIN%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Echinocytes", ValueType = FlagType)]
        private const string M_RBC_ECHIN_F = "M_RBC_ECHIN_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "RBCNormalShape", ValueType = CountType)]
        private const string M_RBC_SHP_NORM_C = "M_RBC_SHP_NORM_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "RBCNormalShape", ValueType = PercentType)]
        private const string M_RBC_SHP_NORM_Percent = "M_RBC_SHP_NORM%";
        [HemaProtocolParam(Category = RbcCategory, Type = "CabotRings", ValueType = CountType)]
        private const string M_RBC_CABOT_C = "M_RBC_CABOT_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "CabotRings", ValueType = PercentType)]
        private const string M_RBC_CABOT_Percent = "M_RBC_CABOT%";
        [HemaProtocolParam(Category = RbcCategory, Type = "CabotRings", ValueType = FlagType)]
        private const string M_RBC_CABOT_F = "M_RBC_CABOT_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "HowellJolly", ValueType = CountType)]
        private const string M_RBC_HJB_C = "M_RBC_HJB_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "HowellJolly", ValueType = PercentType)]
        private const string M_RBC_HJB_Percent = "M_RBC_HJB%";
        [HemaProtocolParam(Category = RbcCategory, Type = "HowellJolly", ValueType = FlagType)]
        private const string M_RBC_HJB_F = "M_RBC_HJB_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Pappenheimer", ValueType = CountType)]
        private const string M_RBC_PNH_C = "M_RBC_PNH_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Pappenheimer", ValueType = PercentType)]
        private const string M_RBC_PNH_Percent = "M_RBC_PNH%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Pappenheimer", ValueType = FlagType)]
        private const string M_RBC_PNH_F = "M_RBC_PNH_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "BasophilicStippling", ValueType = CountType)]
        private const string M_RBC_BASSTIPPL_C = "M_RBC_BASSTIPPL_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "BasophilicStippling", ValueType = PercentType)]
        private const string M_RBC_BASSTIPPL_Percent = "M_RBC_BASSTIPPL%";
        [HemaProtocolParam(Category = RbcCategory, Type = "BasophilicStippling", ValueType = FlagType)]
        private const string M_RBC_BASSTIPPL_F = "M_RBC_BASSTIPPL_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "Parasites", ValueType = CountType)]
        private const string M_RBC_PARAS_C = "M_RBC_PARAS_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "Parasites", ValueType = PercentType)]
        private const string M_RBC_PARAS_Percent = "M_RBC_PARAS%";
        [HemaProtocolParam(Category = RbcCategory, Type = "Parasites", ValueType = FlagType)]
        private const string M_RBC_PARAS_F = "M_RBC_PARAS_F";
        [HemaProtocolParam(Category = RbcCategory, Type = "RBCWithoutInclusions", ValueType = CountType)]
        private const string M_RBC_WOINCL_C = "M_RBC_WOINCL_C";
        [HemaProtocolParam(Category = RbcCategory, Type = "RBCWithoutInclusions", ValueType = PercentType)]
        private const string M_RBC_WOINCL_Percent = "M_RBC_WOINCL%";
        /// <summary>
        /// Category and Type names for the PLT attribute table; ReadPltAttrOBX switches on these
        /// four Type values, not on ValueType.
        /// </summary>
        private const string PltAttribute = "PltAttribute";
        private const string PltCategory = "PltCategory";
        private const string PltCount = "PltCount";
        private const string PltPHpf = "PltPHpf";
        private const string PltRbcRatio = "PltRbcRatio";
        private const string PltAbs = "PltAbs";
        [HemaProtocolParam(Category = PltAttribute, Type = PltCount, ValueType = CountType)]
        private const string M_PLT = "M_PLT";
        [HemaProtocolParam(Category = PltAttribute, Type = PltPHpf, ValueType = CountType)]
        private const string M_PLTHPF = "M_PLTHPF";
        [HemaProtocolParam(Category = PltAttribute, Type = PltRbcRatio, ValueType = CountType)]
        private const string M_PLTRBCRATIO = "M_PLTRBCRATIO";
        [HemaProtocolParam(Category = PltAttribute, Type = PltAbs, ValueType = CountType)]
        private const string M_PLT_ABS = "M_PLT_ABS";
        /// <summary>
        /// PLT morphology names, read by ReadPltParaOBX into entries keyed by Type; the suffix
        /// decides which value of the entry is set.
        /// </summary>
        [HemaProtocolParam(Category = PltCategory, Type = "MicroPlatelets", ValueType = CountType)]
        private const string M_PLT_MICRO_C = "M_PLT_MICRO_C";
        [HemaProtocolParam(Category = PltCategory, Type = "MicroPlatelets", ValueType = PercentType)]
        private const string M_PLT_MICRO_Percent = "M_PLT_MICRO%";
        [HemaProtocolParam(Category = PltCategory, Type = "MicroPlatelets", ValueType = FlagType)]
        private const string M_PLT_MICRO_F = "M_PLT_MICRO_F";
        [HemaProtocolParam(Category = PltCategory, Type = "MicroPlatelets", ValueType = AbsType)]
        private const string M_PLT_MICRO_ABS = "M_PLT_MICRO_ABS";
        [HemaProtocolParam(Category = PltCategory, Type = "MacroPlatelets", ValueType = CountType)]
        private const string M_PLT_MACRO_C = "M_PLT_MACRO_C";
        [HemaProtocolParam(Category = PltCategory, Type = "MacroPlatelets", ValueType = PercentType)]
        private const string M_PLT_MACRO_Percent = "M_PLT_MACRO%";
        [HemaProtocolParam(Category = PltCategory, Type = "MacroPlatelets", ValueType = FlagType)]
        private const string M_PLT_MACRO_F = "M_PLT_MACRO_F";
        [HemaProtocolParam(Category = PltCategory, Type = "MacroPlatelets", ValueType = AbsType)]
        private const string M_PLT_MACRO_ABS = "M_PLT_MACRO_ABS";
        [HemaProtocolParam(Category = PltCategory, Type = "PLTNormalSize", ValueType = CountType)]
        private const string M_PLT_NORMAL_C = "M_PLT_NORMAL_C";
        [HemaProtocolParam(Category = PltCategory, Type = "PLTNormalSize", ValueType = PercentType)]
        private const string M_PLT_NORMAL_Percent = "M_PLT_NORMAL%";
        [HemaProtocolParam(Category = PltCategory, Type = "PLTNormalSize", ValueType = AbsType)]
        private const string M_PLT_NORMAL_ABS = "M_PLT_NORMAL_ABS";
        private const string DataTypeIS = "IS";
        /// <summary>
        /// Data type written into OBX field 2 of every outbound OBX segment.
        /// </summary>
        private const string DataTypeST = "ST";
        private const string DataTypeNM = "NM";
        private const string DataTypeEd = "ED";
        private const string AckCodeAR = "AR";
        /// <summary>
        /// Version string written into every outbound MSH segment by EncodeMsh.
        /// </summary>
        private const string Version = "2.3.1";
        private const string CharacterSet = "UNICODE";
        private const string SampleMessageProcessingID = "P";
        private const string SampleMessageFormatCode = "R";
        private const string SampleMessagePriority = "I";
        private const string SampleMessageQuantityLimit = "RD";
        /// <summary>
        /// Two double-quote characters, sent in place of an empty patient ID and in QRD field 10.
        /// </summary>
        private const string SampleMessageEmpty = "\"\"";
        /// <summary>
        /// Order control code written into ORC field 1 for each OK response.
        /// </summary>
        private const string UpdateSample = "XO";
        private const string CreateSample = "NW";
        private const string SampleTypeHM = "HM";
        private const string ObxStatusFinal = "F";
        /// <summary>
        /// Separator for the joined flag lists in OBX fields 8 and 13.
        /// </summary>
        private const char FlagsSeperator = '~';
        private const string StreamEncodingBase64 = "Base64";
        private const string StreamTypeImage = "Image";
        private const string StreamTypeApplication = "Application";
        private const string StreamSubTypeBmp = "BMP";
        private const string StreamSubTypeOcter = "Octer-stream";
        /// <summary>
        /// Fourteen-digit timestamp format from year to second, used for QRD query time and OBR
        /// sample time.
        /// </summary>
        private const string dateTimeFormat = "yyyyMMddHHmmss";
        private const string msgCtrlIdFormat = "yyyyMMddThhmmss.fff";
        /// <summary>
        /// Image ID prefixes before the '#' in an image file name: OtherImgId files go to the
        /// other-result images, RbcPltImgId files to the RBC/PLT images.
        /// </summary>
        private const string OtherImgId = "F_FR";
        private const string RbcPltImgId = "RBCPLT_FR";
        private const char ImgSplitChar = '#';
        /// <summary>
        /// Key of the alert element in encodeSys.Alerts; no alert OBX is written when it is not
        /// configured.
        /// </summary>
        private const string warnings = "WARNINGS";
        /// <summary>
        /// Protocol form of the native "HemaC" analyse mode, used in OBR field 4 and in image
        /// folder names.
        /// </summary>
        private const string HemaProtocolAnalyzeMode = "CBC";
        /// <summary>
        /// Message type components compared with MSH field 9: a QRY/R02 message is a query, an
        /// ORU/R01 message with processing ID "P" is a result, and replies are sent as ORF/R04 or,
        /// when negative, ACK/R02.
        /// </summary>
        private static string[] analyzerQueryMsgType = new string[] { "QRY", "R02" };
        private static string[] analyzerResponseMsgType = new string[] { "ORF", "R04" };
        private static string[] analyzerResultMsgType = new string[] { "ORU", "R01" };
        private static string[] analyzerAckMsgType = new string[] { "ACK", "R02" };
        private static string[] serviceAttributes = new string[] { "Count" };
        private static Dictionary<AgeType, string> ageUnitConsts = CollectionAdditory.CreateDictionary(
            new List<AgeType> { AgeType.Day, AgeType.Hour, AgeType.Month, AgeType.Week, AgeType.Year },
            new List<string> { "d", "hr", "mo", "wk", "yr" });

        /// <summary>
        /// OBX name tables keyed by the constant string values; InitParameters replaces these
        /// instances when the static constructor runs, and the Read methods and image matching only
        /// look names up afterwards.
        /// </summary>
        private static Dictionary<string, HemaProtocolParamAttribute> wbcParameters = new Dictionary<string,HemaProtocolParamAttribute>();
        private static Dictionary<string, HemaProtocolParamAttribute> rbcAttributes = new Dictionary<string, HemaProtocolParamAttribute>();
        private static Dictionary<string, HemaProtocolParamAttribute> rbcParameters = new Dictionary<string, HemaProtocolParamAttribute>();
        private static Dictionary<string, HemaProtocolParamAttribute> pltAttributes = new Dictionary<string, HemaProtocolParamAttribute>();
        private static Dictionary<string, HemaProtocolParamAttribute> pltParameters = new Dictionary<string, HemaProtocolParamAttribute>();

        /// <summary>
        /// Runs after all static field initializers, so the attribute name fields and the tables
        /// already exist when InitParameters reads the attributed constants; a failure here makes
        /// every later use of the type throw TypeInitializationException.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2207:InitializeValueTypeStaticFieldsInline", Justification = "Reviewed.")]
        static HemaLisObjectConvertor()
        {
            InitParameters();
        }
        
    } 
}
